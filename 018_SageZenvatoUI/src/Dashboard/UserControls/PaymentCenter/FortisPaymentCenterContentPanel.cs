/*
 * Dashboard content panel that hosts a single FortisHtmlModule inside a scrolling balanced layout.
 * The constructor builds the layout, records the module type, then creates the module and
 * registers it with the base class under that type key. The HtmlModule property fetches the module
 * back by the same key. LoadPanelConfig rebuilds the layout so the module is shown only when it
 * grants access, and Browser and HasAccess delegate to the module.
 */
using System;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using System.ComponentModel;

using Sage.Zenvato.Common;
using Sage.Zenvato.UI.Controls;
using Sage.Zenvato.UI.CreditCard;
using Sage.Zenvato.UI.Dashboard.UserControls;
using Sage.Zenvato.BusinessLogic;

namespace Sage.Zenvato.UI.Dashboard.UserControls.PaymentCenter
{
    [DesignTimeVisible(false)]
    public class FortisPaymentCenterContentPanel : SimpleNavWebViewContentPanel
    {
        #region Private Fields
        public static readonly Guid DefaultPanelGuid = DashboardDefaultModules.FORTIS_PAYMENT_CENTER_PANEL_GUID;
        private System.ComponentModel.IContainer components;
        private readonly int m_moduleType;        
        #endregion

        #region Properties

        /// <summary>
        /// Returns the one and only html module in this panel
        /// </summary>
        private FortisHtmlModule HtmlModule
        {
            get
            {
                // The as cast yields null when nothing of type FortisHtmlModule is registered
                // under m_moduleType.
                return GetAvailableModule(m_moduleType) as FortisHtmlModule;
            }
        }

        /// <summary>
        /// Remove the dependency on WebBrowser
        /// </summary>
        public override ZenvatoWebViewBrowser Browser => HtmlModule.Browser;
        #endregion

        #region Construction
        public FortisPaymentCenterContentPanel(NavMgr.PanelIds panelId, ZenvatoThreadPool.ThreadPoolGroupIds TargetPoolId,
                                                            string strName, Color clrSelBk, Color clrSelText, int moduleType)
                                                            : base(panelId, DefaultPanelGuid, TargetPoolId, strName, clrSelBk, clrSelText, false)
        {
            InitializeComponent();            

            // Must be assigned before CreateModules, which registers the module under this key;
            // HtmlModule reads it back with the same key.
            m_moduleType = moduleType;
            CreateModules();
        }
        #endregion
        #region Dispose
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                components?.Dispose();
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

            this.Name = "FortisPaymentCenterContentPanel";
            this.Size = new System.Drawing.Size(976, 568);
            this.ResumeLayout(false);
        }

        protected override void LoadPanelConfig()
        {
            base.LoadPanelConfig();
            // Layout is suspended while the child list is cleared and refilled, so the manager
            // lays out once at ResumeLayout.
            moduleManager.SuspendLayout();

            //remove module to make sure it's not in the layout
            moduleManager.Controls.Clear();

            // Add the Fortis payment center html module
            if (HtmlModule.HasAccess())
            {
                // Because the module is added only when access is granted, a panel reloaded after
                // access is lost shows an empty layout.
                moduleManager.Controls.Add(HtmlModule);
            }

            moduleManager.ResumeLayout();
        }

        public override bool HasAccess()
        {
            return HtmlModule.HasAccess();
        }

        private void CreateModules()
        {
            // Create the Fortis payment center html module
            FortisHtmlModule module = new FortisHtmlModule()
            {
                ModuleTitle = ResourceManager.Instance.GetString("MenuSystem.FortisPaymentCenter.Title"),
                TabIndex = 0
            };
            // The module's initial size becomes its minimum size.
            module.MinModuleSize = module.Size;
            AddAvailableModule(m_moduleType, module);
        }
        #endregion
    }
}
