/*
 * Dashboard content panel that hosts a single TORDALORHtmlModule for the Paya payment center. The
 * constructor builds the layout, stores the module type key, then creates the module and registers
 * it with the base class under that key; every member then reaches it through HtmlModule.
 * Selecting the panel refreshes it unless this is the first selection or auto refresh is on.
 * Deselecting stops the module, and SetLocation passes a valid access point through to the module.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.ComponentModel;

using Sage.Zenvato.Common;
using Sage.Zenvato.DataTypes;
using Sage.Zenvato.UI.Controls;
using Sage.Zenvato.UI.CreditCard;
using Sage.Zenvato.UI.Dashboard.UserControls;
using Sage.Zenvato.BusinessLogic;
// The access point the page is gone to from (not the access point control of UI.Controls).
using CreditCardAccessPoint = Sage.Zenvato.DataTypes.CreditCardAccessPoint;

namespace Sage.Zenvato.UI.Dashboard.UserControls.PaymentCenter
{
    [DesignTimeVisible(false)]
    public class PayaPaymentCenterContentPanel : SimpleNavWebViewContentPanel
    {
        #region Private Fields
        public static readonly Guid DefaultPanelGuid = DashboardDefaultModules.PAYA_PAYMENT_CENTER_PANEL_GUID;
        private System.ComponentModel.IContainer components;
        private readonly int _moduleType;

        #endregion
        #region Properties
        /// <summary>
        /// Returns the one and only html module in this panel
        /// </summary>
        private TORDALORHtmlModule HtmlModule
        {
            get
            {
                // This is null if no TORDALORHtmlModule is stored under _moduleType, and the members
                // below use it without a check.
                return GetAvailableModule(_moduleType) as TORDALORHtmlModule;
            }
        }

        /// <summary>
        /// Remove the dependency on WebBrowser
        /// </summary>
        public override ZenvatoWebViewBrowser Browser => HtmlModule.Browser;
        #endregion

        #region Construction
        public PayaPaymentCenterContentPanel(NavMgr.PanelIds panelId, ZenvatoThreadPool.ThreadPoolGroupIds TargetPoolId,
                                                            string strName, Color clrSelBk, Color clrSelText, int moduleType)
                                                            : base(panelId, DefaultPanelGuid, TargetPoolId, strName, clrSelBk, clrSelText, false)
        {
            InitializeComponent();

            // Set before CreateModules because the module is registered, and later looked up,
            // under this value.
            _moduleType = moduleType;
            CreateModules();
        }
        #endregion
        #region Dispose
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }
        #endregion
        #region Private Methods

        private void InitializeComponent()
        {
            this.SuspendLayout();

            this.moduleManager = new BalancedLayoutManager();
            this.moduleManager.AllowScrolling = true;
            this.moduleManager.Dock = System.Windows.Forms.DockStyle.Fill;
            this.moduleManager.Location = new System.Drawing.Point(0, 0);
            this.moduleManager.MaxColumnCount = 2;
            this.moduleManager.Name = "moduleManager";
            this.moduleManager.Size = new System.Drawing.Size(976, 568);
            this.moduleManager.TabIndex = 0;
            this.moduleManager.Text = "moduleManager";

            this.Controls.Add(this.moduleManager);

            this.Name = "PayaPaymentCenterContentPanel";
            this.Size = new System.Drawing.Size(976, 568);
            this.ResumeLayout(false);

        }

        protected override void LoadPanelConfig()
        {
            base.LoadPanelConfig();
            moduleManager.SuspendLayout();

            //remove module to make sure it's not in the layout
            moduleManager.Controls.Clear();

            // With one module, index is 0 when used, so the module is moved to the front of the
            // manager's child collection.
            int index = 0;
            // Add the TORDALOR payment center html module

            if (HtmlModule.HasAccess())
            {
                moduleManager.Controls.Add(HtmlModule);
                moduleManager.Controls.SetChildIndex(HtmlModule, index++);
            }

            moduleManager.ResumeLayout();
        }

        public override bool HasAccess()
        {
            // Access to the panel is exactly the module's access, the same test LoadPanelConfig
            // applies before showing it.
            return HtmlModule.HasAccess();
        }

        public override void OnPanelSelected(bool isFirstTime)
        {
            // Refreshes only when this is not the first selection and NavMgr auto refresh is off;
            // otherwise it returns without doing anything.
            if (!isFirstTime && !NavMgr.Instance.AutoRefresh)       // refresh was called from OnShow() when the first time panel selection was initialized
                RefreshPanel();
        }

        public override void OnPanelDeselected()
        {
            // Leaving the panel stops the hosted module through StopPanel.
            StopPanel();
        }

		public override void SetLocation(int location)
		{
			// Values with no matching CreditCardAccessPoint member are ignored, so the module
			// keeps its previous access point.
			if (Enum.IsDefined(typeof(CreditCardAccessPoint), location))
				HtmlModule.AccessPoint = (CreditCardAccessPoint)location;
		}

        public void StopPanel()
        {
            HtmlModule.StopModule();
        }

        private void CreateModules()
        {
            // Create the TORDALOR payment center html module
            TORDALORHtmlModule module = new TORDALORHtmlModule()
            {
                ModuleTitle = ResourceManager.Instance.GetString("MenuSystem.PayaPaymentCenter.Title"),
                TabIndex = 0
            };
            // The freshly created module's size is kept as the smallest size it may take.
            module.MinModuleSize = module.Size;
            // Registered under _moduleType, the key HtmlModule uses to find it.
            AddAvailableModule(_moduleType, module);
        }
        #endregion
    }
}
