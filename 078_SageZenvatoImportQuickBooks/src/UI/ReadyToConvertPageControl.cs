/*
 * Shows a read-only summary of company settings and record counts, plus a choice between starting
 * the conversion now or reviewing lists first. The value labels are created with no text and
 * exposed through getter properties, so outside code fills them in after construction. The two
 * radio buttons are exposed the same way so callers can read which option the user picked. All
 * layout and tooltip wiring happens in InitializeComponent, which the constructor runs.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;
using Sage.Zenvato.UI.Controls;



namespace Sage.Zenvato.Import.QuickBooks.UI
{
    /// <summary>
    /// Hides the control from designer toolbox listings.
    /// </summary>
    [DesignTimeVisible(false)]
    public class ReadyToConvertPageControl : BasePageControl
    {
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.GroupBox grpStartConversion;
        /// <summary>
        /// Value labels start with no text, sit at x=169 beside their captions at x=8, and
        /// auto-size to whatever text callers assign.
        /// </summary>
        private System.Windows.Forms.Label lblNoOfInventoryItems;
        private System.Windows.Forms.Label lblNoOfEmps;
        private System.Windows.Forms.Label lblNoOfVendors;
        private Label lblNoOfCustomers;
        private System.Windows.Forms.Label lblNoOfAccounts;
        /// <summary>
        /// Caption labels with fixed text; only the list-count captions (96 to 100) are exposed as
        /// properties.
        /// </summary>
        private System.Windows.Forms.Label lblContent100;
        private System.Windows.Forms.Label lblContent99;
        private System.Windows.Forms.Label lblContent98;
        private System.Windows.Forms.Label lblContent97;
        private System.Windows.Forms.Label lblContent96;
        private System.Windows.Forms.Label lblContent95;
        private System.Windows.Forms.Label lblContent103;
        private System.Windows.Forms.Label lblContent102;
        private System.Windows.Forms.Label lblInvCostingMethod;
        private System.Windows.Forms.Label lblDefaultSalesAcct;
        private System.Windows.Forms.Label lblDefaultExpenseAcct;
        private System.Windows.Forms.Label lblFirstPeriod;
        private System.Windows.Forms.Label lblAcctPeriods;
        private System.Windows.Forms.Label lblAcctMethod;
        private System.Windows.Forms.Label lblFile;
        private System.Windows.Forms.Label lblContent45;
        private System.Windows.Forms.Label lblContent44;
        private System.Windows.Forms.Label lblContent43;
        private System.Windows.Forms.Label lblContent42;
        private System.Windows.Forms.Label lblContent41;
        private System.Windows.Forms.Label lblContent40;
        private System.Windows.Forms.Label lblContent39;
        /// <summary>
        /// Checked by default. Both radio buttons sit directly on this control, so WinForms keeps
        /// them mutually exclusive.
        /// </summary>
        private System.Windows.Forms.RadioButton rdoStartConversion;
        private System.Windows.Forms.Label lblContent104;
        private System.Windows.Forms.RadioButton rdoReviewLists;
        private ZenvatoLabel zenvatoLabel1;

        public ReadyToConvertPageControl()
        {
            // Every field and property below is null until this call has run.
            InitializeComponent();
        }

        /// <summary>
        /// Each property hands out the live control, so callers set Text on it directly with no
        /// checks.
        /// </summary>
        public Label AccountingMethodLabel
        {
            get { return lblAcctMethod; }
        }

        public Label AccountingPeriodsLabel
        {
            get { return lblAcctPeriods; }
        }

        /// <summary>
        /// Returns the "Accounts:" caption, not the count; the count is shown by
        /// NumberOfAccountsLabel.
        /// </summary>
        public Label AccountsLabel
        {
            get { return lblContent96; }
        }

        public Label CustomersJobsLabel
        {
            get { return lblContent97; }
        }

        public Label DefaultSalesAccountLabel
        {
            get { return lblDefaultSalesAcct; }
        }

        public Label DefaultExpenseAccountLabel
        {
            get { return lblDefaultExpenseAcct; }
        }

        public Label EmployeesSalesRepsLabel
        {
            get { return lblContent99; }
        }

        public Label FileLabel
        {
            get { return lblFile; }
        }

        public Label FirstPeriodLabel
        {
            get { return lblFirstPeriod; }
        }

        public Label InventoryCostingMethodLabel
        {
            get { return lblInvCostingMethod; }
        }

        public Label InventoryItemsLabel
        {
            get { return lblContent100; }
        }

        public Label NumberOfAccountsLabel
        {
            get { return lblNoOfAccounts; }
        }

        public Label NumberOfCustomersJobsLabel
        {
            get { return lblNoOfCustomers; }
        }

        public Label NumberOfEmployeesSalesRepsLabel
        {
            get { return lblNoOfEmps; }
        }

        public Label NumberOfInventoryItemsLabel
        {
            get { return lblNoOfInventoryItems; }
        }

        public Label NumberOfVendorsLabel
        {
            get { return lblNoOfVendors; }
        }

        /// <summary>
        /// Read Checked here and on StartConversionRadioButton to learn the user's choice.
        /// </summary>
        public RadioButton ReviewListRadioButton
        {
            get { return rdoReviewLists; }
        }

        public RadioButton StartConversionRadioButton
        {
            get { return rdoStartConversion; }
        }

        public Label VendorsLabel
        {
            get { return lblContent98; }
        }


        protected override void Dispose( bool disposing )
        {
            // Only disposes the container when called from Dispose() and the container exists.
            if( disposing && (components != null) )
            {
                components.Dispose();
            }

            // Runs in every case, so the base class can release its own resources.
            base.Dispose( disposing );
        }

        /// <summary>
        /// Layout is suspended on the group box and the page while children are added, then
        /// resumed. The chain of SetChildIndex(…, 0) calls leaves zenvatoLabel1 frontmost. Its hot
        /// spot text is loaded from resources.
        /// </summary>
        private void InitializeComponent()
        {
            Sage.Zenvato.UI.Controls.EmbeddedHelpTextProvider embeddedHelpTextProvider1 = new Sage.Zenvato.UI.Controls.EmbeddedHelpTextProvider();
            Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo hotSpotInfo1 = new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ReadyToConvertPageControl));
            this.grpStartConversion = new System.Windows.Forms.GroupBox();
            this.lblNoOfInventoryItems = new System.Windows.Forms.Label();
            this.lblNoOfEmps = new System.Windows.Forms.Label();
            this.lblNoOfVendors = new System.Windows.Forms.Label();
            this.lblNoOfCustomers = new System.Windows.Forms.Label();
            this.lblNoOfAccounts = new System.Windows.Forms.Label();
            this.lblContent100 = new System.Windows.Forms.Label();
            this.lblContent99 = new System.Windows.Forms.Label();
            this.lblContent98 = new System.Windows.Forms.Label();
            this.lblContent97 = new System.Windows.Forms.Label();
            this.lblContent96 = new System.Windows.Forms.Label();
            this.lblContent95 = new System.Windows.Forms.Label();
            this.lblContent103 = new System.Windows.Forms.Label();
            this.lblContent102 = new System.Windows.Forms.Label();
            this.lblInvCostingMethod = new System.Windows.Forms.Label();
            this.lblDefaultSalesAcct = new System.Windows.Forms.Label();
            this.lblDefaultExpenseAcct = new System.Windows.Forms.Label();
            this.lblFirstPeriod = new System.Windows.Forms.Label();
            this.lblAcctPeriods = new System.Windows.Forms.Label();
            this.lblAcctMethod = new System.Windows.Forms.Label();
            this.lblFile = new System.Windows.Forms.Label();
            this.lblContent45 = new System.Windows.Forms.Label();
            this.lblContent44 = new System.Windows.Forms.Label();
            this.lblContent43 = new System.Windows.Forms.Label();
            this.lblContent42 = new System.Windows.Forms.Label();
            this.lblContent41 = new System.Windows.Forms.Label();
            this.lblContent40 = new System.Windows.Forms.Label();
            this.lblContent39 = new System.Windows.Forms.Label();
            this.rdoStartConversion = new System.Windows.Forms.RadioButton();
            this.lblContent104 = new System.Windows.Forms.Label();
            this.rdoReviewLists = new System.Windows.Forms.RadioButton();
            this.zenvatoLabel1 = new Sage.Zenvato.UI.Controls.ZenvatoLabel();
            this.grpStartConversion.SuspendLayout();
            this.SuspendLayout();
            // m_toolTipCtrlrEmbeddedHelp
            this.m_toolTipCtrlrEmbeddedHelp.ContentProvider = embeddedHelpTextProvider1;
            this.m_toolTipCtrlrEmbeddedHelp.Parent = this;
            // grpStartConversion
            this.grpStartConversion.BackColor = System.Drawing.Color.Transparent;
            this.grpStartConversion.Controls.Add( this.lblNoOfInventoryItems );
            this.grpStartConversion.Controls.Add( this.lblNoOfEmps );
            this.grpStartConversion.Controls.Add( this.lblNoOfVendors );
            this.grpStartConversion.Controls.Add( this.lblNoOfCustomers );
            this.grpStartConversion.Controls.Add( this.lblNoOfAccounts );
            this.grpStartConversion.Controls.Add( this.lblContent100 );
            this.grpStartConversion.Controls.Add( this.lblContent99 );
            this.grpStartConversion.Controls.Add( this.lblContent98 );
            this.grpStartConversion.Controls.Add( this.lblContent97 );
            this.grpStartConversion.Controls.Add( this.lblContent96 );
            this.grpStartConversion.Controls.Add( this.lblContent95 );
            this.grpStartConversion.Controls.Add( this.lblContent103 );
            this.grpStartConversion.Controls.Add( this.lblContent102 );
            this.grpStartConversion.Controls.Add( this.lblInvCostingMethod );
            this.grpStartConversion.Controls.Add( this.lblDefaultSalesAcct );
            this.grpStartConversion.Controls.Add( this.lblDefaultExpenseAcct );
            this.grpStartConversion.Controls.Add( this.lblFirstPeriod );
            this.grpStartConversion.Controls.Add( this.lblAcctPeriods );
            this.grpStartConversion.Controls.Add( this.lblAcctMethod );
            this.grpStartConversion.Controls.Add( this.lblFile );
            this.grpStartConversion.Controls.Add( this.lblContent45 );
            this.grpStartConversion.Controls.Add( this.lblContent44 );
            this.grpStartConversion.Controls.Add( this.lblContent43 );
            this.grpStartConversion.Controls.Add( this.lblContent42 );
            this.grpStartConversion.Controls.Add( this.lblContent41 );
            this.grpStartConversion.Controls.Add( this.lblContent40 );
            this.grpStartConversion.Controls.Add( this.lblContent39 );
            this.grpStartConversion.Location = new System.Drawing.Point( 64, 53 );
            this.grpStartConversion.Name = "grpStartConversion";
            this.grpStartConversion.Size = new System.Drawing.Size( 516, 260 );
            this.grpStartConversion.TabIndex = 55;
            this.grpStartConversion.TabStop = false;
            this.grpStartConversion.Text = "Summary";
            this.m_toolTipCtrlrEmbeddedHelp.SetToolTipKey( this.grpStartConversion, null);                  


            // lblNoOfInventoryItems
            this.lblNoOfInventoryItems.AutoSize = true;
            this.lblNoOfInventoryItems.Location = new System.Drawing.Point( 169, 232 );
            this.lblNoOfInventoryItems.Name = "lblNoOfInventoryItems";
            this.lblNoOfInventoryItems.Size = new System.Drawing.Size( 0, 13 );
            this.lblNoOfInventoryItems.TabIndex = 30;            
            this.m_toolTipCtrlrEmbeddedHelp.SetToolTipKey( this.lblNoOfInventoryItems, null);                  

            // lblNoOfEmps
            this.lblNoOfEmps.AutoSize = true;
            this.lblNoOfEmps.Location = new System.Drawing.Point( 169, 216 );
            this.lblNoOfEmps.Name = "lblNoOfEmps";
            this.lblNoOfEmps.Size = new System.Drawing.Size( 0, 13 );
            this.lblNoOfEmps.TabIndex = 29;            
            this.m_toolTipCtrlrEmbeddedHelp.SetToolTipKey( this.lblNoOfEmps, null);                  

            // lblNoOfVendors
            this.lblNoOfVendors.AutoSize = true;
            this.lblNoOfVendors.Location = new System.Drawing.Point( 169, 199 );
            this.lblNoOfVendors.Name = "lblNoOfVendors";
            this.lblNoOfVendors.Size = new System.Drawing.Size( 0, 13 );
            this.lblNoOfVendors.TabIndex = 28;            
            this.m_toolTipCtrlrEmbeddedHelp.SetToolTipKey( this.lblNoOfVendors, null);                  

            // lblNoOfCustomers
            this.lblNoOfCustomers.AutoSize = true;
            this.lblNoOfCustomers.Location = new System.Drawing.Point( 169, 183 );
            this.lblNoOfCustomers.Name = "lblNoOfCustomers";
            this.lblNoOfCustomers.Size = new System.Drawing.Size( 0, 13 );
            this.lblNoOfCustomers.TabIndex = 76;            
            this.m_toolTipCtrlrEmbeddedHelp.SetToolTipKey( this.lblNoOfCustomers, null);                  

            // lblNoOfAccounts
            this.lblNoOfAccounts.AutoSize = true;
            this.lblNoOfAccounts.Location = new System.Drawing.Point( 169, 168 );
            this.lblNoOfAccounts.Name = "lblNoOfAccounts";
            this.lblNoOfAccounts.Size = new System.Drawing.Size( 0, 13 );
            this.lblNoOfAccounts.TabIndex = 75;            
            this.m_toolTipCtrlrEmbeddedHelp.SetToolTipKey( this.lblNoOfAccounts, null);                  

            // lblContent100
            this.lblContent100.AutoSize = true;
            this.lblContent100.Location = new System.Drawing.Point( 8, 233 );
            this.lblContent100.Name = "lblContent100";
            this.lblContent100.Size = new System.Drawing.Size( 89, 13 );
            this.lblContent100.TabIndex = 74;
            this.lblContent100.Text = "Inventory Items:";
            this.m_toolTipCtrlrEmbeddedHelp.SetToolTipKey( this.lblContent100, null);                  

            // lblContent99
            this.lblContent99.AutoSize = true;
            this.lblContent99.Location = new System.Drawing.Point( 8, 216 );
            this.lblContent99.Name = "lblContent99";
            this.lblContent99.Size = new System.Drawing.Size( 118, 13 );
            this.lblContent99.TabIndex = 73;
            this.lblContent99.Text = "Employees/Sales Reps:";
            this.m_toolTipCtrlrEmbeddedHelp.SetToolTipKey( this.lblContent99, null);                  

            // lblContent98
            this.lblContent98.AutoSize = true;
            this.lblContent98.Location = new System.Drawing.Point( 8, 200 );
            this.lblContent98.Name = "lblContent98";
            this.lblContent98.Size = new System.Drawing.Size( 50, 13 );
            this.lblContent98.TabIndex = 72;
            this.lblContent98.Text = "Vendors:";
            this.m_toolTipCtrlrEmbeddedHelp.SetToolTipKey( this.lblContent98, null);                  

            // lblContent97
            this.lblContent97.AutoSize = true;
            this.lblContent97.Location = new System.Drawing.Point( 8, 183 );
            this.lblContent97.Name = "lblContent97";
            this.lblContent97.Size = new System.Drawing.Size( 88, 13 );
            this.lblContent97.TabIndex = 71;
            this.lblContent97.Text = "Customers/Jobs:";
            this.m_toolTipCtrlrEmbeddedHelp.SetToolTipKey( this.lblContent97, null);                  

            // lblContent96
            this.lblContent96.AutoSize = true;
            this.lblContent96.Location = new System.Drawing.Point( 8, 167 );
            this.lblContent96.Name = "lblContent96";
            this.lblContent96.Size = new System.Drawing.Size( 55, 13 );
            this.lblContent96.TabIndex = 70;
            this.lblContent96.Text = "Accounts:";
            this.m_toolTipCtrlrEmbeddedHelp.SetToolTipKey( this.lblContent96, null);                  

            // lblContent95
            this.lblContent95.AutoSize = true;
            this.lblContent95.Location = new System.Drawing.Point( 106, 151 );
            this.lblContent95.Name = "lblContent95";
            this.lblContent95.Size = new System.Drawing.Size( 369, 13 );
            this.lblContent95.TabIndex = 68;
            this.lblContent95.Text = "- This list details the number of records that will be converted to Sage 50:";
            this.m_toolTipCtrlrEmbeddedHelp.SetToolTipKey( this.lblContent95, null);                  

            // lblContent103
            this.lblContent103.AutoSize = true;
            this.lblContent103.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblContent103.Location = new System.Drawing.Point( 8, 151 );
            this.lblContent103.Name = "lblContent103";
            this.lblContent103.Size = new System.Drawing.Size( 98, 13 );
            this.lblContent103.TabIndex = 67;
            this.lblContent103.Text = "List Information";
            this.m_toolTipCtrlrEmbeddedHelp.SetToolTipKey( this.lblContent103, null);                  

            // lblContent102
            this.lblContent102.AutoSize = true;
            this.lblContent102.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblContent102.Location = new System.Drawing.Point( 8, 20 );
            this.lblContent102.Name = "lblContent102";
            this.lblContent102.Size = new System.Drawing.Size( 131, 13 );
            this.lblContent102.TabIndex = 66;
            this.lblContent102.Text = "Company Information";
            this.m_toolTipCtrlrEmbeddedHelp.SetToolTipKey( this.lblContent102, null);                  

            // lblInvCostingMethod
            this.lblInvCostingMethod.AutoSize = true;
            this.lblInvCostingMethod.Location = new System.Drawing.Point( 169, 126 );
            this.lblInvCostingMethod.Name = "lblInvCostingMethod";
            this.lblInvCostingMethod.Size = new System.Drawing.Size( 0, 13 );
            this.lblInvCostingMethod.TabIndex = 63;            
            this.m_toolTipCtrlrEmbeddedHelp.SetToolTipKey( this.lblInvCostingMethod, null);                  

            // lblDefaultSalesAcct
            this.lblDefaultSalesAcct.AutoSize = true;
            this.lblDefaultSalesAcct.Location = new System.Drawing.Point( 169, 111 );
            this.lblDefaultSalesAcct.Name = "lblDefaultSalesAcct";
            this.lblDefaultSalesAcct.Size = new System.Drawing.Size( 0, 13 );
            this.lblDefaultSalesAcct.TabIndex = 62;            
            this.m_toolTipCtrlrEmbeddedHelp.SetToolTipKey( this.lblDefaultSalesAcct, null);                  

            // lblDefaultExpenseAcct
            this.lblDefaultExpenseAcct.AutoSize = true;
            this.lblDefaultExpenseAcct.Location = new System.Drawing.Point( 169, 95 );
            this.lblDefaultExpenseAcct.Name = "lblDefaultExpenseAcct";
            this.lblDefaultExpenseAcct.Size = new System.Drawing.Size( 0, 13 );
            this.lblDefaultExpenseAcct.TabIndex = 61;            
            this.m_toolTipCtrlrEmbeddedHelp.SetToolTipKey( this.lblDefaultExpenseAcct, null);                  

            // lblFirstPeriod
            this.lblFirstPeriod.AutoSize = true;
            this.lblFirstPeriod.Location = new System.Drawing.Point( 169, 77 );
            this.lblFirstPeriod.Name = "lblFirstPeriod";
            this.lblFirstPeriod.Size = new System.Drawing.Size( 0, 13 );
            this.lblFirstPeriod.TabIndex = 60;            
            this.m_toolTipCtrlrEmbeddedHelp.SetToolTipKey( this.lblFirstPeriod, null);                  

            // lblAcctPeriods
            this.lblAcctPeriods.AutoSize = true;
            this.lblAcctPeriods.Location = new System.Drawing.Point( 169, 62 );
            this.lblAcctPeriods.Name = "lblAcctPeriods";
            this.lblAcctPeriods.Size = new System.Drawing.Size( 0, 13 );
            this.lblAcctPeriods.TabIndex = 59;            
            this.m_toolTipCtrlrEmbeddedHelp.SetToolTipKey( this.lblAcctPeriods, null);                  

            // lblAcctMethod
            this.lblAcctMethod.AutoSize = true;
            this.lblAcctMethod.Location = new System.Drawing.Point( 169, 48 );
            this.lblAcctMethod.Name = "lblAcctMethod";
            this.lblAcctMethod.Size = new System.Drawing.Size( 0, 13 );
            this.lblAcctMethod.TabIndex = 58;            
            this.m_toolTipCtrlrEmbeddedHelp.SetToolTipKey( this.lblAcctMethod, null);                  

            // lblFile
            this.lblFile.AutoSize = true;
            this.lblFile.Location = new System.Drawing.Point( 169, 35 );
            this.lblFile.Name = "lblFile";
            this.lblFile.Size = new System.Drawing.Size( 0, 13 );
            this.lblFile.TabIndex = 57;            
            this.m_toolTipCtrlrEmbeddedHelp.SetToolTipKey( this.lblFile, null);                  

            // lblContent45
            this.lblContent45.AutoSize = true;
            this.lblContent45.Location = new System.Drawing.Point( 8, 126 );
            this.lblContent45.Name = "lblContent45";
            this.lblContent45.Size = new System.Drawing.Size( 137, 13 );
            this.lblContent45.TabIndex = 56;
            this.lblContent45.Text = "Inventory Costing Method:";
            this.m_toolTipCtrlrEmbeddedHelp.SetToolTipKey( this.lblContent45, null);                  

            // lblContent44
            this.lblContent44.AutoSize = true;
            this.lblContent44.Location = new System.Drawing.Point( 8, 111 );
            this.lblContent44.Name = "lblContent44";
            this.lblContent44.Size = new System.Drawing.Size( 116, 13 );
            this.lblContent44.TabIndex = 55;
            this.lblContent44.Text = "Default Sales Account:";
            this.m_toolTipCtrlrEmbeddedHelp.SetToolTipKey( this.lblContent44, null);                  

            // lblContent43
            this.lblContent43.AutoSize = true;
            this.lblContent43.Location = new System.Drawing.Point( 8, 95 );
            this.lblContent43.Name = "lblContent43";
            this.lblContent43.Size = new System.Drawing.Size( 132, 13 );
            this.lblContent43.TabIndex = 54;
            this.lblContent43.Text = "Default Expense Account:";
            this.m_toolTipCtrlrEmbeddedHelp.SetToolTipKey( this.lblContent43, null);                  

            // lblContent42
            this.lblContent42.AutoSize = true;
            this.lblContent42.Location = new System.Drawing.Point( 8, 80 );
            this.lblContent42.Name = "lblContent42";
            this.lblContent42.Size = new System.Drawing.Size( 65, 13 );
            this.lblContent42.TabIndex = 53;
            this.lblContent42.Text = "First Period:";
            this.m_toolTipCtrlrEmbeddedHelp.SetToolTipKey( this.lblContent42, null);                  

            // lblContent41
            this.lblContent41.AutoSize = true;
            this.lblContent41.Location = new System.Drawing.Point( 8, 64 );
            this.lblContent41.Name = "lblContent41";
            this.lblContent41.Size = new System.Drawing.Size( 155, 13 );
            this.lblContent41.TabIndex = 52;
            this.lblContent41.Text = "Number of Accounting Periods:";
            this.m_toolTipCtrlrEmbeddedHelp.SetToolTipKey( this.lblContent41, null);                  

            // lblContent40
            this.lblContent40.AutoSize = true;
            this.lblContent40.Location = new System.Drawing.Point( 8, 48 );
            this.lblContent40.Name = "lblContent40";
            this.lblContent40.Size = new System.Drawing.Size( 103, 13 );
            this.lblContent40.TabIndex = 51;
            this.lblContent40.Text = "Accounting Method:";
            this.m_toolTipCtrlrEmbeddedHelp.SetToolTipKey( this.lblContent40, null);                  

            // lblContent39
            this.lblContent39.AutoSize = true;
            this.lblContent39.Location = new System.Drawing.Point( 8, 35 );
            this.lblContent39.Name = "lblContent39";
            this.lblContent39.Size = new System.Drawing.Size( 56, 13 );
            this.lblContent39.TabIndex = 50;
            this.lblContent39.Text = "Company:";
            this.m_toolTipCtrlrEmbeddedHelp.SetToolTipKey( this.lblContent39, null);                  

            // rdoStartConversion
            this.rdoStartConversion.AutoSize = true;
            this.rdoStartConversion.Checked = true;
            this.rdoStartConversion.Location = new System.Drawing.Point( 376, 328 );
            this.rdoStartConversion.Name = "rdoStartConversion";
            this.rdoStartConversion.Size = new System.Drawing.Size( 125, 17 );
            this.rdoStartConversion.TabIndex = 27;
            this.rdoStartConversion.TabStop = false;
            this.rdoStartConversion.Text = "Start the Conversion";
            this.m_toolTipCtrlrEmbeddedHelp.SetToolTipKey( this.rdoStartConversion, null);                  
            this.rdoStartConversion.UseVisualStyleBackColor = true;            

            // lblContent104
            this.lblContent104.AutoSize = true;
            this.lblContent104.Location = new System.Drawing.Point( 234, 328 );
            this.lblContent104.Name = "lblContent104";
            this.lblContent104.Size = new System.Drawing.Size( 136, 13 );
            this.lblContent104.TabIndex = 26;
            this.lblContent104.Text = "What would you like to do?";
            this.m_toolTipCtrlrEmbeddedHelp.SetToolTipKey( this.lblContent104, null);  

            
            // rdoReviewLists
            this.rdoReviewLists.AutoSize = true;
            this.rdoReviewLists.Location = new System.Drawing.Point( 376, 344 );
            this.rdoReviewLists.Name = "rdoReviewLists";
            this.rdoReviewLists.Size = new System.Drawing.Size( 230, 17 );
            this.rdoReviewLists.TabIndex = 28;
            this.rdoReviewLists.TabStop = false;
            this.rdoReviewLists.Text = "Review lists before starting the conversion";
            this.m_toolTipCtrlrEmbeddedHelp.SetToolTipKey( this.rdoReviewLists, null);                  
            this.rdoReviewLists.UseVisualStyleBackColor = true;            

            // zenvatoLabel1
            this.zenvatoLabel1.BackColor = System.Drawing.Color.Transparent;
            hotSpotInfo1.Color = null;
            hotSpotInfo1.HelpId = null;
            hotSpotInfo1.HoverColor = null;
            hotSpotInfo1.ID = null;
            hotSpotInfo1.Type = default(Sage.DALRONO.RALNONO.Framework.UI.Controls.Enum_HotSpotType);
            hotSpotInfo1.Value = resources.GetString("hotSpotInfo1.Value");
            this.zenvatoLabel1.HotSpots = new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo[] {
        hotSpotInfo1};
            this.zenvatoLabel1.Location = new System.Drawing.Point( 13, 13 );
            this.zenvatoLabel1.Name = "zenvatoLabel1";
            this.zenvatoLabel1.Size = new System.Drawing.Size( 594, 37 );
            this.zenvatoLabel1.StatusString = null;
            this.zenvatoLabel1.TabIndex = 29;
            this.m_toolTipCtrlrEmbeddedHelp.SetToolTipKey( this.zenvatoLabel1, null);                  

            // ReadyToConvertPageControl
            this.AutoScaleDimensions = new System.Drawing.SizeF( 96F, 96F );
            this.Controls.Add( this.zenvatoLabel1 );
            this.Controls.Add( this.rdoReviewLists );
            this.Controls.Add( this.rdoStartConversion );
            this.Controls.Add( this.lblContent104 );
            this.Controls.Add( this.grpStartConversion );
            this.Name = "ReadyToConvertPageControl";
            this.m_toolTipCtrlrEmbeddedHelp.SetToolTipKey( this, null);                  
            this.Controls.SetChildIndex( this.grpStartConversion, 0 );
            this.Controls.SetChildIndex( this.lblContent104, 0 );
            this.Controls.SetChildIndex( this.rdoStartConversion, 0 );
            this.Controls.SetChildIndex( this.rdoReviewLists, 0 );
            this.Controls.SetChildIndex( this.zenvatoLabel1, 0 );
            this.grpStartConversion.ResumeLayout( false );
            this.grpStartConversion.PerformLayout();
            this.ResumeLayout( false );
            this.PerformLayout();

        }
    }
}
