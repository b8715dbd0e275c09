// Stand-in for Auth0.OidcClient.WebBrowserBrowser of the Auth0 OIDC client for WinForms (not served
// by any registry here): shows the sign-in page in a WinForms WebBrowser on a form and completes
// when the browser is sent to the end URL, or when the user closes the form.
using System;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using IdentityModel.OidcClient.Browser;

namespace Auth0.OidcClient
{
    public class WebBrowserBrowser : IBrowser
    {
        private readonly Func<Form> _formFactory;

        public WebBrowserBrowser(Func<Form> formFactory)
        {
            _formFactory = formFactory;
        }

        public WebBrowserBrowser(string title = "Authenticating...", int width = 1024, int height = 768)
            : this(() => new Form { Name = "WebAuthentication", Text = title, Width = width, Height = height })
        {
        }

        public Task<BrowserResult> InvokeAsync(BrowserOptions options, CancellationToken cancellationToken = default)
        {
            var tcs = new TaskCompletionSource<BrowserResult>();
            var form = _formFactory();
            var browser = new WebBrowser { Dock = DockStyle.Fill };
            browser.Navigating += (s, e) =>
            {
                if (e.Url.AbsoluteUri.StartsWith(options.EndUrl, StringComparison.OrdinalIgnoreCase))
                {
                    e.Cancel = true;
                    tcs.TrySetResult(new BrowserResult { ResultType = BrowserResultType.Success, Response = e.Url.AbsoluteUri });
                    form.Close();
                }
            };
            form.FormClosed += (s, e) => tcs.TrySetResult(new BrowserResult { ResultType = BrowserResultType.UserCancel });
            cancellationToken.Register(() => form.BeginInvoke(new Action(form.Close)));
            form.Controls.Add(browser);
            form.Show();
            browser.Navigate(options.StartUrl);
            return tcs.Task;
        }
    }
}
