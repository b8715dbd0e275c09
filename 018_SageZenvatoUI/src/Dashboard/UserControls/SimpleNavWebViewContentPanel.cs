using System;
using System.Drawing;
using Sage.Zenvato.Common;
using Sage.Zenvato.UI.Controls;

namespace Sage.Zenvato.UI.Dashboard.UserControls
{
    /// <summary>
    /// A dashboard page whose content is a web page (the payment pages): the derived page names the web view
    /// that shows it (Browser); the page prints what that web view shows.
    /// </summary>
    public abstract class SimpleNavWebViewContentPanel : SimpleNavContentPanel
    {
        protected SimpleNavWebViewContentPanel(NavMgr.PanelIds panelId, Guid panelGuid, ZenvatoThreadPool.ThreadPoolGroupIds TargetPoolId, string strName,
            Color clrSelBk, Color clrSelText, bool createLayoutManager)
            : base(panelId, panelGuid, TargetPoolId, strName, clrSelBk, clrSelText, createLayoutManager)
        {
        }

        /// <summary>The web view of the page's content.</summary>
        public abstract ZenvatoWebViewBrowser Browser { get; }

        public override bool CanPrint
        {
            get { return Browser != null; }
        }

        /// <summary>The web view prints its page (its own print dialog, which also offers the preview and PDF).</summary>
        public override void PrintPanel(bool bPreview, bool b2PDF)
        {
            Browser?.Print();
        }
    }
}
