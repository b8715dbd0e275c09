/*
 * Sign-out browser that gives its base a factory for a plain Form, minimized and kept off the
 * taskbar by default, so sign-out runs out of view.
 */
using System.Windows.Forms;
using Auth0.OidcClient;

namespace Sage.CloudID.OAuthClient.WinForms
{
    public class SignOutWebBrowser : WebBrowserBrowser
    {
        public SignOutWebBrowser(FormWindowState windowState = FormWindowState.Minimized,
                                 bool showInTaskbar = false) : base(() => new Form
        {
            Name = "WebAuthentication",
            WindowState = windowState,
            ShowInTaskbar = showInTaskbar
        })
        { }
    }
}
