using System;
using System.Drawing;
using System.Windows.Forms;
using Sage.Zenvato.UI.Controls;

namespace Sage.Zenvato.UI.Dashboard.UserControls
{
    /// <summary>
    /// A dashboard module that shows a web page (the Services Center page's services page): the program's web
    /// view (ZenvatoWebViewBrowser) fills the module's content; loading the module starts the web view and opens
    /// the page's address, a refresh opens it again, stopping the module stops the page loading, unloading the
    /// module ends the web view's page. An address that is not an absolute one (none set) opens nothing.
    /// </summary>
    public class HtmlModule : DashboardModule
    {
        private readonly ZenvatoWebViewBrowser m_browser = new ZenvatoWebViewBrowser();

        public HtmlModule()
            : this(null)
        {
        }

        public HtmlModule(string url)
        {
            Url = url;
            IsDataModule = true;
            Name = "HtmlModule";
            Size = new Size(960, 540);
            m_browser.BrowserControl.Dock = DockStyle.Fill;
            m_browser.BrowserControl.Name = "browser";
            panelContent.Controls.Add(m_browser.BrowserControl);
        }

        /// <summary>The address of the module's page.</summary>
        public string Url { get; set; }

        public ZenvatoWebViewBrowser Browser
        {
            get { return m_browser; }
        }

        public override void LoadModuleInternal()
        {
            Uri page;
            if (!Uri.TryCreate(Url, UriKind.Absolute, out page))
                return;
            m_browser.Initialize(page);
            m_browser.NavigateTo(page);
        }

        protected override void RefreshModuleInternal()
        {
            m_browser.Reload();
        }

        public override void UnloadModuleInternal()
        {
            m_browser.Stop();
        }

        /// <summary>Stops the page loading (its page is left).</summary>
        public void StopModule()
        {
            m_browser.Stop();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                m_browser.Shutdown();
            base.Dispose(disposing);
        }
    }
}
