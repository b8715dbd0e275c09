using System;
using System.Windows.Forms;
using Sage.Zenvato.BusinessLogic.OAuth;

namespace Sage.Zenvato.UI.OAuth
{
    /// <summary>
    /// The browser that shows a service's sign-in page: Authorize opens the page, and when the
    /// service sends the browser on to the redirect address the code it carries is exchanged
    /// for the tokens (Authorized), or the refusal is reported (NotAuthorized).
    /// </summary>
    public class SageOAuthBrowser : WebBrowser
    {
        private SageOAuth m_oauth;

        public event EventHandler Authorized;
        public event EventHandler NotAuthorized;

        public SageOAuthBrowser(SageOAuth oauth)
        {
            m_oauth = oauth;
            Navigating += OnNavigatingToRedirect;
        }

        public void Authorize()
        {
            Navigate(m_oauth.AuthorizationRequestUrl);
        }

        public void Disconnect()
        {
            Navigating -= OnNavigatingToRedirect;
            m_oauth = null;
        }

        private void OnNavigatingToRedirect(object sender, WebBrowserNavigatingEventArgs e)
        {
            if (m_oauth == null || e.Url == null || !e.Url.AbsoluteUri.StartsWith(m_oauth.RedirectUrl, StringComparison.OrdinalIgnoreCase))
            {
                return;
            }
            e.Cancel = true;

            string code = System.Web.HttpUtility.ParseQueryString(e.Url.Query)["code"];
            bool authorized = !String.IsNullOrEmpty(code) && m_oauth.RequestAccessToken(code);
            EventHandler handler = authorized ? Authorized : NotAuthorized;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }
    }
}
