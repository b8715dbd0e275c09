/*
 * Wraps the WebView2 browser control so it can serve as an IBrowserControl, keeping the cookies
 * handed to it and pushing them into the WebView2 cookie manager. SetCookies always records the
 * latest URI and collection. If the control has finished initialising, it writes them at once;
 * otherwise the WebBrowserReady handler hooked in the constructor replays the stored pair when the
 * browser is ready. The IBrowser events keep no subscribers, and several IBrowser methods do
 * nothing.
 */
using System;
using System.Net;
using System.Windows.Forms;
using Microsoft.Web.WebView2.Core;
using Sage.Common.Browser.Interface;
using Sage.Zenvato.UI.Controls;

namespace Sage.Zenvato.CloudServices.PaymentCloud
{
    public class PCWebViewBrowser : ZenvatoWebViewBrowser, IBrowserControl<Control>
    {
        #region Private Members

        /// <summary>
        /// Last collection given to SetCookies, kept so it can be reapplied once the browser is
        /// ready; null until SetCookies is called.
        /// </summary>
        private CookieCollection m_cookies;
        private Uri m_cookiesUri;

        #endregion Private Members

        #region Constructor

        public PCWebViewBrowser() : base()
        {
            WebBrowserReady += PCWebViewBrowser_WebBrowserReady;
        }

        #endregion Constructor

        #region Protected Properties

        protected override string ScriptObjectName => "sageJS";

        #endregion Protected Properties

        #region Protected Methods

        protected void PCWebViewBrowser_WebBrowserReady(object sender, EventArgs e)
        {
            // Replays whatever SetCookies last stored; if it was never called, m_cookies is null
            // and nothing is added.
            SetCookies(m_cookiesUri, m_cookies);
        }

        #endregion Protected Methods

        #region IBrowserControl methods

        public void RegisterScriptCallBack(string name, object objectToBind, bool isAsync)
        {
            // Only the bound object is kept, replacing any earlier one; name and isAsync are
            // ignored.
            m_responseCallback = objectToBind;
        }

        public void SetCookies(Uri url, CookieCollection cookies)
        {
            m_cookies = cookies;
            m_cookiesUri = url;

            if (Initialized == Zenvato.Common.BasicActionStatus.Ended && m_cookies != null)
            {
                foreach (Cookie cookie in m_cookies)
                {
                    if (cookie.Value != null)
                    {
                        // Every cookie with a non-null value is moved to one fixed parent domain
                        // before conversion, so the Domain on the caller's own Cookie objects is
                        // overwritten.
                        cookie.Domain = ".cloudvendor.example";
                        var wcookie = WebBrowserControl?.CoreWebView2?.CookieManager?.CreateCookieWithSystemNetCookie(cookie);
                        WebBrowserControl.CoreWebView2.CookieManager.AddOrUpdateCookie(wcookie);
                    }
                }
            }
        }

        public bool IsBrowserInitialised => Initialized == Zenvato.Common.BasicActionStatus.Ended;
        public void Focus() => WebBrowserControl.Focus();
        #endregion IBrowserControl methods

        #region IBrowser

        bool IBrowser.LegacyBindingEnabled { get => true; set { } }
		/// <summary>
		/// These events accept handlers but store none, so subscribers are never called.
		/// </summary>
		event EventHandler<EventArgs> IBrowser.IsBrowserInitialisedChanged { add { } remove { } }
		void IBrowser.ShowDevTools() { }
        void IDisposable.Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        protected virtual void Dispose(bool disposing)
        {

        }
        event EventHandler<Uri> IBrowser.FrameLoadStart { add { } remove { } }
		event EventHandler<Uri> IBrowser.FrameLoadEnd { add { } remove { } }
		event EventHandler<Uri> IBrowser.LoadingStateChanged { add { } remove { } }
		event EventHandler<LoadErrorEventArgs> IBrowser.LoadError { add { } remove { } }
		void IBrowser.LoadHtml(string html, bool base64Encoded) { }
        /// <summary>
        /// Returns null instead of a task, so no script is evaluated.
        /// </summary>
        System.Threading.Tasks.Task<IJavascriptResponse> IBrowser.EvaluateScriptAsync(string methodName, params object[] args)
        {
            return null;
            
        }
        bool IBrowser.CanExecuteJavascriptInMainFrame => true;
		#endregion IBrowser

	}
}
