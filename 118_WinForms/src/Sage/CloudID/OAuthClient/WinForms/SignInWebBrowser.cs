/*
 * Sign-in browser: a WebBrowserBrowser with a default title and a 1024 by 768 size, each
 * overridable.
 */
using Auth0.OidcClient;

namespace Sage.CloudID.OAuthClient.WinForms
{
    public class SignInWebBrowser : WebBrowserBrowser
    {
        public SignInWebBrowser(string title = "Sign in with Sage ID",
                                int width = 1024,
                                int height = 768) : base(title, width, height)
        {
        }
    }
}
