#region Using directives

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using System.Drawing;

using FarPoint.Win.Spread;
using FarPoint.Win.Spread.CellType;

using Sage.Zenvato.Common;
using Sage.Zenvato.DataTypes;
using Sage.Zenvato.BusinessLogic;
using PT = Sage.Zenvato.BusinessLogic;
using Sage.Zenvato.UI;
using Sage.Zenvato.UI.Controls;
using Sage.Zenvato.UI.CreditCard;
using Sage.Zenvato.UI.Dashboard.Common;
using Sage.Zenvato.UI.ListView;
#endregion

namespace Sage.Zenvato.UI.Dashboard.UserControls
{
    [DesignTimeVisible(true),
    ModuleSecurity("Vendors to Pay", PermissionTypeGroup.FinancialStatementsRight, "HasAccess")]
    public class VendorsToPayModule : DashboardModule, IModuleCanPrint
    {
        #region Private Member Variables
        private Controllers.VendorsToPayGridController m_controller;
        private Sage.Zenvato.UI.Controls.ControlledGrid m_grid;
        private Sage.Zenvato.UI.Dashboard.CustomControls.DashboardMetroLinkLabel m_linkMultiplePayments;
        private Sage.Zenvato.UI.Dashboard.CustomControls.DashboardMetroLinkLabel m_linkPurchaseList;
        private Sage.Zenvato.UI.Dashboard.CustomControls.DashboardMetroLinkLabel m_lnkMakePayment;
        private Sage.Zenvato.UI.Dashboard.CustomControls.DashboardMetroLinkLabel m_linkMaintainVendors;
        private System.ComponentModel.IContainer components;
        #endregion

        #region Construction and Finalization
        public VendorsToPayModule() : base()
        {
            IsDataModule = true;
            m_moduleType = (int)ModuleTypes.VendorsToPay;
            InitializeComponent();

            m_linkPurchaseList.Tag = Sage.Zenvato.UI.Dashboard.Common.TaskManager.StockTasks.Commands.ViewPurchasesList;
            m_lnkMakePayment.Tag = Sage.Zenvato.UI.Dashboard.Common.TaskManager.StockTasks.Commands.MakePayment;
            m_linkMultiplePayments.Tag = Sage.Zenvato.UI.Dashboard.Common.TaskManager.StockTasks.Commands.SelectForPayments;
            m_linkMaintainVendors.Tag = Sage.Zenvato.UI.Dashboard.Common.TaskManager.StockTasks.Commands.MaintainVendors;

            m_grid.SpreadSheetCtrl.AutoGenerateColumns = false;
            m_grid.SpreadSheetCtrl.DataAutoSizeColumns = false;
            m_grid.OpMode = OperationMode.ReadOnly;
            m_grid.SelectStyle = SelectionStyles.None;
            m_grid.AllowColumnMove = false;
            m_grid.RowHeight = 16f;
            m_grid.HeaderHeight = 18f;

            m_controller = new Sage.Zenvato.UI.Dashboard.Controllers.VendorsToPayGridController((ZenvatoThreadPool.ThreadPoolGroupIds)ZenvatoThreadPoolGroupIds.cZenvatoThreadPoolGroupIdCompute);

            Size = new Size(400, 197);
            MinModuleSize = new Size(400, 265);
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

        #region Component Designer generated code
        private void InitializeComponent()
        {
			this.m_grid = new Sage.Zenvato.UI.Controls.ControlledGrid();
			this.m_linkMultiplePayments = new Sage.Zenvato.UI.Dashboard.CustomControls.DashboardMetroLinkLabel();
			this.m_linkPurchaseList = new Sage.Zenvato.UI.Dashboard.CustomControls.DashboardMetroLinkLabel();
			this.m_lnkMakePayment = new Sage.Zenvato.UI.Dashboard.CustomControls.DashboardMetroLinkLabel();
			this.m_linkMaintainVendors = new Sage.Zenvato.UI.Dashboard.CustomControls.DashboardMetroLinkLabel();
			this.panelTop.SuspendLayout();
			this.panelBottom.SuspendLayout();
			this.panelBackboard.SuspendLayout();
			this.panelContent.SuspendLayout();
			this.SuspendLayout();
			// 
			// panelTop
			// 
			this.panelTop.Controls.Add(this.m_grid);
			this.panelTop.Size = new System.Drawing.Size(554, 102);
			// 
			// panelBottom
			// 
			this.panelBottom.Controls.Add(this.m_linkMaintainVendors);
			this.panelBottom.Controls.Add(this.m_linkMultiplePayments);
			this.panelBottom.Controls.Add(this.m_linkPurchaseList);
			this.panelBottom.Controls.Add(this.m_lnkMakePayment);
			this.panelBottom.Location = new System.Drawing.Point(0, 102);
			this.panelBottom.Size = new System.Drawing.Size(554, 51);
			this.panelBottom.Controls.SetChildIndex(this.m_labelBottomDivider, 0);
			this.panelBottom.Controls.SetChildIndex(this.m_lnkMakePayment, 0);
			this.panelBottom.Controls.SetChildIndex(this.m_linkPurchaseList, 0);
			this.panelBottom.Controls.SetChildIndex(this.m_linkMultiplePayments, 0);
			this.panelBottom.Controls.SetChildIndex(this.m_linkMaintainVendors, 0);
			// 
			// panelHeading
			// 
			this.panelHeading.Text = "Vendors to Pay";
			// 
			// m_grid
			// 
			this.m_grid.AllowColumnMove = true;
			this.m_grid.AllowDoubleClickDrillDown = true;
			this.m_grid.AllowEnterForDrillDown = true;
			this.m_grid.AutoAddUnBoundRows = false;
			this.m_grid.AutoSort = true;
			this.m_grid.Controller = null;
			this.m_grid.DefaultSortAscending = false;
			this.m_grid.DefaultSortColumn = 0;
			this.m_grid.Dock = System.Windows.Forms.DockStyle.Fill;
			this.m_grid.HeaderHeight = 20F;
			this.m_grid.HorizontalScrollEnabled = false;
			this.m_grid.IsMetroLinkStyle = false;
			this.m_grid.KeepHighlightingWhenDblClicked = false;
			this.m_grid.Location = new System.Drawing.Point(0, 0);
			this.m_grid.MinColumnPercentageWidth = 50;
			this.m_grid.Name = "m_grid";
			this.m_grid.OpMode = FarPoint.Win.Spread.OperationMode.SingleSelect;
			this.m_grid.ResetDefaultColumns = false;
			this.m_grid.RowCount = 500;
			this.m_grid.RowHeight = 16F;
			this.m_grid.SelectStyle = FarPoint.Win.Spread.SelectionStyles.None;
			this.m_grid.Size = new System.Drawing.Size(554, 102);
			this.m_grid.TabIndex = 1;
			// 
			// m_linkMultiplePayments
			// 
			this.m_linkMultiplePayments.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.m_linkMultiplePayments.Location = new System.Drawing.Point(16, 27);
			this.m_linkMultiplePayments.Name = "m_linkMultiplePayments";
			this.m_linkMultiplePayments.Size = new System.Drawing.Size(150, 15);
			this.m_linkMultiplePayments.TabIndex = 16;
			this.m_linkMultiplePayments.TabStop = true;
			this.m_linkMultiplePayments.Text = "Make Multiple Payments";
			this.m_linkMultiplePayments.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.m_linkMultiplePayments.Visible = false;
			// 
			// m_linkPurchaseList
			// 
			this.m_linkPurchaseList.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.m_linkPurchaseList.Location = new System.Drawing.Point(16, 7);
			this.m_linkPurchaseList.Name = "m_linkPurchaseList";
			this.m_linkPurchaseList.Size = new System.Drawing.Size(158, 15);
			this.m_linkPurchaseList.TabIndex = 15;
			this.m_linkPurchaseList.TabStop = true;
			this.m_linkPurchaseList.Text = "View Purchases List";
			this.m_linkPurchaseList.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.m_linkPurchaseList.Visible = false;
			// 
			// m_lnkMakePayment
			// 
			this.m_lnkMakePayment.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.m_lnkMakePayment.Location = new System.Drawing.Point(435, 7);
			this.m_lnkMakePayment.Name = "m_lnkMakePayment";
			this.m_lnkMakePayment.Size = new System.Drawing.Size(100, 15);
			this.m_lnkMakePayment.TabIndex = 13;
			this.m_lnkMakePayment.TabStop = true;
			this.m_lnkMakePayment.Text = "Make a Payment";
			this.m_lnkMakePayment.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.m_lnkMakePayment.Visible = false;
			// 
			// m_linkMaintainVendors
			// 
			this.m_linkMaintainVendors.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.m_linkMaintainVendors.Location = new System.Drawing.Point(16, 7);
			this.m_linkMaintainVendors.Name = "m_linkMaintainVendors";
			this.m_linkMaintainVendors.Size = new System.Drawing.Size(108, 15);
			this.m_linkMaintainVendors.TabIndex = 17;
			this.m_linkMaintainVendors.TabStop = true;
			this.m_linkMaintainVendors.Text = "Set Up Vendors";
			this.m_linkMaintainVendors.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.m_linkMaintainVendors.Visible = false;
			// 
			// VendorsToPayModule
			// 
			this.HandleMouseWheel = true;
			this.ModuleTitle = "Vendors to Pay";
			this.Name = "VendorsToPayModule";
			this.panelTop.ResumeLayout(false);
			this.panelBottom.ResumeLayout(false);
			this.panelBackboard.ResumeLayout(false);
			this.panelContent.ResumeLayout(false);
			this.ResumeLayout(false);

        }
		#endregion

        #region Public and Protected methods
        public override bool HasAccess()
        {
            return CurrentUserHasAccess();
        }

        public override void LoadModuleInternal()
        {
            base.LoadModuleInternal();

            if (m_controller != null)
            {
                m_controller.ThreadPoolID = this.TargetPoolId;
                m_controller.ViewName = this.CacheKey;
                m_controller.LoadSettings();
                m_controller.OnGridControllerUpdate += OnControllerUpdate;

                m_grid.AllowEnterForDrillDown = false;
                m_grid.Controller = m_controller;
                m_controller.Load(); //this starts the async load of this module
            }

            this.DataTimeStamp = NavMgr.Instance.Cache.GetDataTimeStamp(CacheKey, m_controller.Version);
            DataTable dt = NavMgr.Instance.Cache.GetData(CacheKey, m_controller.Version) as DataTable;
            if (dt != null)
            {
                m_controller.LoadDataSet(dt);
            }
            else
            {
                this.DataTimeStamp = DateTime.MinValue;
                m_grid.ClearGridView();
                m_linkPurchaseList.Visible = false;
                m_lnkMakePayment.Visible = false;
                m_linkMultiplePayments.Visible = false;
                m_linkMaintainVendors.Visible = false;
            }

        }

        protected override void RefreshModuleInternal()
        {            
            base.RefreshModuleInternal();
            
            m_controller.Refresh();
        }

        public override void UnloadModuleInternal()
        {
            base.UnloadModuleInternal();

            if (m_controller != null)
            {
                m_controller.Unload();
                m_controller.SaveSettings();

                NavMgr.Instance.Cache.SetData(CacheKey, m_controller.Version, DataTimeStamp, m_controller.DataSource);
            }
        }
        #endregion

        #region Private and internal methods

        private void DisplayData()
        {
            m_grid.ClearListSortIndicator();
            m_grid.LoadDataIntoGrid(false, false);
            m_grid.ShowForVerticalScrollbar();

            DisplayCorrectLinks();
        }

        private void DisplayCorrectLinks()
        {
            bool anyVendorsForPayment = new PT.Collections.VendorList().FullCount > 0;

            m_linkPurchaseList.Visible = anyVendorsForPayment;
            m_lnkMakePayment.Visible = anyVendorsForPayment;
            m_linkMultiplePayments.Visible = anyVendorsForPayment;
            m_linkMaintainVendors.Visible = !anyVendorsForPayment;
        }

        public static bool CurrentUserHasAccess()
        {
            return HasAccess(CompanyContext.Instance.CurrentUser);
        }

        public static new bool HasAccess(IPermissions permissionContext)
        {
            return (!Company.HasUsers && permissionContext is User) ||
                        permissionContext.HasFullRights(PermissionType.TaxesRight) ||
                        permissionContext.HasFullRights(PermissionType.PurchasesRight) ||
                        permissionContext.HasFullRights(PermissionType.RequisitionRight);
        }

        public static bool AvailableInCurrentFlavor()
        {
            return true;
        }

        private void OnControllerUpdate()
        {
            DataTimeStamp = DateTime.Now;

            if (InvokeRequired)
            {
                Invoke((MethodInvoker)delegate { DisplayData(); });
            }
            else
            {
                DisplayData();
            }
        }

		public void Print(Graphics g, ref Rectangle rect)
		{
			DashPrintData[] printData = new DashPrintData[]{	new DashPrintData( 0, 0.2f, StringAlignment.Near ),
		new DashPrintData( 1, 0.4f, StringAlignment.Near ),
		new DashPrintData( 2, 0.2f, StringAlignment.Far ),
		new DashPrintData( 3, 0.2f, StringAlignment.Near ) };

			base.Print(g, ref rect, m_grid, ModuleTitle, printData);
		}

		public int PrintHeight
		{
			get
			{
				return this.panelContent.Height;
			}
		}
		#endregion
    }
}
