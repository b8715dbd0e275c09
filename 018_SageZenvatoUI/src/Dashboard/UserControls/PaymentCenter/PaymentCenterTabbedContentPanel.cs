/*
 * Tabbed payment center panel that holds two content panels, Fortis first and Paya second. Each is
 * built with its own thread pool group and a module type taken from a private enum. Location
 * changes are forwarded to every held panel. The default tab comes from a saved DefaultMenu
 * setting when it names a selectable panel, otherwise from the payment provider panel reported by
 * TORDALORCreditCardController. That same provider panel id decides whether this panel counts as
 * selected when asked by its own guid.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using System.ComponentModel;

using Sage.Zenvato.Common;
using Sage.Zenvato.UI.Controls;
using Sage.Zenvato.UI.CreditCard;
using Sage.Zenvato.UI.Dashboard.Common;
using Sage.Zenvato.UI.Dashboard.UserControls;
using Sage.Zenvato.BusinessLogic;
using Sage.Zenvato.UI.ListView;

namespace Sage.Zenvato.UI.Dashboard.UserControls.PaymentCenter
{
    [DesignTimeVisible(false)]
    public class PaymentCenterTabbedContentPanel : TabbedNavContentPanel
    {
        public static Guid DefaultPanelGuid = DashboardDefaultModules.PAYMENT_CENTER_PANEL_GUID;

        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Values 0 and 1 are cast to int and passed to the content panels as the keys their html
        /// modules are stored under.
        /// </summary>
        private enum ModuleTypes
        {
            FortisHtmlModule,
            TORDALORHtmlModule
        }

        #region Construction
        public PaymentCenterTabbedContentPanel(NavMgr.PanelIds panelId, string strName, Color clrSelBk, Color clrSelText)
            : base(panelId, DefaultPanelGuid, strName, clrSelBk, clrSelText)
        {
            AddAvailableContentPanels();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

        #region Public and Protected methods

		public override void SetLocation(int location)
		{
			// Pass through to content panels
			foreach (NavContentPanel panel in AvailableContentPanels)
				panel.SetLocation(location);
		}

        public override bool IsSelectedPanel(Guid panelGuid)
        {
            // A query for this tabbed panel's own guid is answered by checking the current tab
            // instead of by base matching.
            if (panelGuid == PaymentCenterTabbedContentPanel.DefaultPanelGuid)
            {
                // if the default panel is selected, check against the verified payment provider panel id
                NavMgr.PanelIds TORDALORPanelId = TORDALORCreditCardController.GetPaymentProviderPanelId();
                // False when no tab is current yet.
                return CurrentContentPanel != null && CurrentContentPanel.PanelId == TORDALORPanelId;
            }
            else
            {
                return base.IsSelectedPanel(panelGuid);
            }
        }
        #endregion

        #region Private Methods

        protected override void SetDefaultPanel()
        {
            Guid defaultMenuGuid = Guid.Empty;
            Hashtable properties = Config.LoadSettings();
            if (properties.ContainsKey("DefaultMenu"))
                Guid.TryParse(properties["DefaultMenu"].ToString(), out defaultMenuGuid);

            // Short-circuit order keeps SelectPanelByGuid from being called with Guid.Empty; a
            // false result from it also triggers the fallback.
            if (defaultMenuGuid == Guid.Empty || !SelectPanelByGuid(defaultMenuGuid))
            {
                // if no default menu set or one that's not available, set the available payment provider home page as default
                SelectPanelByID(TORDALORCreditCardController.GetPaymentProviderPanelId());
            }
        }
        

        private void AddAvailableContentPanels()
        {
            FortisPaymentCenterContentPanel FortisPanel = new FortisPaymentCenterContentPanel(
                NavMgr.PanelIds.FortisPaymentCenter, ZenvatoThreadPoolGroupIds.cZenvatoThreadPoolGroupIdTORDALORFortisCreditCardPaymentCenter,
                ResourceManager.Instance.GetString("MenuSystem.FortisPaymentCenter.Title"),
                Color.White,
                Color.Black, (int)ModuleTypes.FortisHtmlModule);

            // Added in this order, so the Fortis panel precedes the Paya panel in
            // AvailableContentPanels.
            AvailableContentPanels.Add(FortisPanel);

            PayaPaymentCenterContentPanel panel = new PayaPaymentCenterContentPanel(
                NavMgr.PanelIds.PayaPaymentCenter, ZenvatoThreadPoolGroupIds.cZenvatoThreadPoolGroupIdTORDALORPayaCreditCardPaymentCenter,
                ResourceManager.Instance.GetString("MenuSystem.PayaPaymentCenter.Title"),
                Color.White,
                Color.Black, (int)ModuleTypes.TORDALORHtmlModule);

            AvailableContentPanels.Add(panel);
        }
        #endregion
    }
}
