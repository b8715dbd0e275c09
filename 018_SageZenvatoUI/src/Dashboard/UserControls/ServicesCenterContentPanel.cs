using System;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using Sage.Zenvato.BusinessLogic;
using Sage.Zenvato.Common;

namespace Sage.Zenvato.UI.Dashboard.UserControls
{
    /// <summary>
    /// The services center dashboard system panel (a specialized non-block navigation aid-based system panel).
    /// </summary>
    [DesignTimeVisible(false)]
    public class ServicesCenterContentPanel : SimpleNavContentPanel
	{
        /// <summary>
        /// Holds designer components; it may stay null, so Dispose checks it first.
        /// </summary>
        private System.ComponentModel.IContainer components;

        #region Public Members
        /// <summary>
        /// The default GUID for creating a new services center panel. 
        /// </summary>
        public static Guid DefaultPanelGuid = DashboardDefaultModules.SERVICES_CENTER_PANEL_GUID;
        #endregion

        /// <summary>
        /// The modules of this system panel are created statically.  For this reason, there is no
        /// user customization or persistence of these modules.
        /// </summary>
        /// <remarks>
        /// This enumeration is only used for the order in which modules are created (and therefore
        /// the order in which the tabbing is done).  If a new module is added to this system panel, it
        /// must be added immediately below the last module added.
        /// </remarks>
        private enum ModuleTypes { ServicesHtmlModule }

        #region Constructors
        /// <summary>
        /// This constructor uses all the default values.
        /// </summary>
        public ServicesCenterContentPanel(NavMgr.PanelIds panelId, ZenvatoThreadPool.ThreadPoolGroupIds TargetPoolId, string strName,
            Color clrSelBk, Color clrSelText)
            : base(panelId, DefaultPanelGuid, TargetPoolId, strName, clrSelBk, clrSelText, false)
        {
            // This call is required by the Windows.Forms Designer.
            InitializeComponent();
           

            // Create all the modules of a system panel statically.
            CreateModules();
        }
        #endregion

        #region Overrides
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (this.components != null)
                    this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // moduleManager
            // 
            this.moduleManager = new Sage.Zenvato.UI.Dashboard.UserControls.BalancedLayoutManager();
            this.moduleManager.AllowScrolling = true;
            this.moduleManager.Dock = System.Windows.Forms.DockStyle.Fill;
            this.moduleManager.Location = new System.Drawing.Point(0, 0);
            this.moduleManager.MaxColumnCount = 2;
            this.moduleManager.Name = "moduleManager";
            this.moduleManager.Size = new System.Drawing.Size(976, 568);
            this.moduleManager.TabIndex = 0;
            this.moduleManager.Text = "moduleManager";
            // 
            // ServicesCenterContentPanel
            // 
            this.Controls.Add(this.moduleManager);
            this.Name = "ServicesCenterContentPanel";
            this.Size = new System.Drawing.Size(976, 568);
            this.ResumeLayout(false);

        }

       
        /// <summary>
        /// Loads the panel settings, then clears the module manager and adds the modules
        /// of this panel in order.
        /// </summary>
        protected override void LoadPanelConfig()
        {
            // Base settings load first; the module list is then rebuilt from scratch, so repeat
            // calls never add the same module twice.
            base.LoadPanelConfig();

            moduleManager.SuspendLayout();
            moduleManager.Controls.Clear();
            // Child index sets the tab order, so modules must be added in ModuleTypes order with
            // iModule going up.
            int iModule = 0; // always start at Zero
            // Gets the module CreateModules registered under the same key; a null result here
            // would be added as a null control.
            HtmlModule pModule = GetAvailableModule((int)ModuleTypes.ServicesHtmlModule) as HtmlModule;
            moduleManager.Controls.Add(pModule);
            moduleManager.Controls.SetChildIndex(pModule, iModule++);
  
            moduleManager.ResumeLayout();
        }
        #endregion

        /// <summary>
        /// This method is called by the dashboard management component of a system panel.  It simply
        /// checks if this module has access to the current user.
        /// </summary>
        /// <returns>Always returns true.</returns>
        public override bool HasAccess()
        {
            // The services panel has no user restriction, so every user can see it.
            return true;
        }

        /// <summary>
        /// Creates a new instance of each known module type and keeps a reference to it in available
        /// modules list next to the type of module so the a module can be recreated if removed later.
        /// </summary>
        private void CreateModules()
        {  
            // URL and title come from resources, so the shown page can change without a code
            // change.
            HtmlModule wModule = new HtmlModule(ResourceManager.Instance.GetString("NavAids.ServicesCenterContentPanel.Url"));
            wModule.ModuleTitle = ResourceManager.Instance.GetString("NavAids.ServicesCenterContentPanel.Title");
            // The current size becomes the minimum, so the layout manager never shrinks the module
            // below its built size.
            wModule.MinModuleSize = wModule.Size;
            wModule.TabIndex = 0;
            AddAvailableModule((int)ModuleTypes.ServicesHtmlModule, wModule);
            
     
        }
    }
}
