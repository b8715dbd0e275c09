/*
 * A wizard page where the user chooses which QuickBooks lists to convert, exposing its five list
 * check boxes through ISpecifyQBData and always reporting a lists-only selection. The
 * CheckedChanged handlers keep the "All lists" box in step with the five individual boxes, and
 * keep Jobs from being selected without Customers. The Load handler starts the page with every
 * list selected by checking "All lists" and letting the handlers cascade.
 */
using System;
using System.ComponentModel;
using Sage.Zenvato.UI.Controls;
using System.Windows.Forms;
using Sage.DALRONO.RALNONO.Framework.UI;

namespace Sage.Zenvato.Import.QuickBooks.UI
{
    /// <summary>
    /// Page control for specifying data (Lists only case).
    /// </summary>
    [DesignTimeVisible(false)]
    public class SpecifyQBListDataPageControl : BasePageControl, ISpecifyQBData
    {
        /// <summary>
        /// Public constructor of page control.
        /// </summary>
        public SpecifyQBListDataPageControl()
        {
            InitializeComponent();
        }


        #region ISpecifyQBData Members

        /// <summary>
        /// QuickBooks Data Selection
        /// </summary>
        public ConversionWizard.QBDataSelection DataSelected
        {
            // Fixed value: this page only offers lists, so the selection never depends on which
            // boxes are checked.
            get { return ConversionWizard.QBDataSelection.ListsOnly; }
        }
        
        /// <summary>
        /// Get the CustomerCheckBox associated with this instance
        /// </summary>
        public CheckBox CustomersCheckBox
        {
            get { return this.chkCustomers; }
        }

        /// <summary>
        /// Get the VendorsCheckBox associated with this instance
        /// </summary>
        public CheckBox VendorsCheckBox
        {
            get { return this.chkVendors; }
        }

        /// <summary>
        /// Get the EmployeesCheckBox associated with this instance
        /// </summary>
        public CheckBox EmployeesCheckBox
        {
            get { return this.chkEmployees; }
        }

        /// <summary>
        /// Get the Inventory Items CheckBox associated with this instance
        /// </summary>
        public CheckBox InventoryItemsCheckBox
        {
            get { return this.chkInventory; }
        }

        /// <summary>
        /// Get the Jobs CheckBox associated with this instance
        /// </summary>
        public CheckBox JobsCheckBox
        {
            get { return this.chkJobs; }
        }

        #endregion
	
        #region Event Handlers
        /// <summary>
        /// All Lists Checked Changed
        /// </summary>
        private void chkAllLists_CheckedChanged(object sender, EventArgs e)
        {
            // Only checking acts here; unchecking "All lists" leaves the five boxes as they are.
            // Each assignment that changes a box raises that box's handler, which re-evaluates
            // "All lists" in turn.
            if (this.chkAllLists.Checked)
            {
                this.chkCustomers.Checked = true;
                this.chkEmployees.Checked = true;
                this.chkInventory.Checked = true;
                this.chkJobs.Checked = true;
                this.chkVendors.Checked = true;
            }
        }
        
        /// <summary>
        /// Jobs Checked Changed
        /// </summary>
        private void chkJobs_CheckedChanged(object sender, EventArgs e)
        {
            // Jobs cannot be converted without Customers, so checking Jobs forces Customers on;
            // that raises the Customers handler before this method continues.
            if (this.chkJobs.Checked)
            {
                this.chkCustomers.Checked = true;
            }
            // "All lists" is checked only when all five boxes are checked. Any other combination
            // clears it, and clearing raises chkAllLists_CheckedChanged, which does nothing on
            // uncheck.
            if (this.chkVendors.Checked && this.chkCustomers.Checked &&
                this.chkEmployees.Checked && this.chkInventory.Checked &&
                this.chkJobs.Checked)
            {
                    this.chkAllLists.Checked = true;
            }
            else
                this.chkAllLists.Checked = false;

        }
        
        /// <summary>
        ///  Customers Checked Changed
        /// </summary>
        private void chkCustomers_CheckedChanged(object sender, EventArgs e)
        {
            // This mirrors the Jobs rule: unchecking Customers also unchecks Jobs, whose handler
            // then sees Customers off and leaves it off.
            if (this.chkJobs.Checked && !this.chkCustomers.Checked)
            {
                this.chkJobs.Checked = false;
            }
            if (this.chkVendors.Checked && this.chkCustomers.Checked &&
                this.chkEmployees.Checked && this.chkInventory.Checked && 
                this.chkJobs.Checked)
            {
                    this.chkAllLists.Checked = true;
            }
            else
                this.chkAllLists.Checked = false;
        }

        
        /// <summary>
        /// Vendors Checked Changed
        /// </summary>
        private void chkVendors_CheckedChanged(object sender, EventArgs e)
        {
            // Same all-five test as the other handlers, so toggling any single box brings "All
            // lists" back in line.
            if (this.chkVendors.Checked && this.chkCustomers.Checked &&
                this.chkEmployees.Checked && this.chkInventory.Checked && 
                this.chkJobs.Checked)
            {
                    this.chkAllLists.Checked = true;
            }
            else
                this.chkAllLists.Checked = false;
        }

        
        /// <summary>
        /// Employees Checked Changed
        /// </summary>
        private void chkEmployees_CheckedChanged(object sender, EventArgs e)
        {
            if (this.chkVendors.Checked && this.chkCustomers.Checked &&
                this.chkEmployees.Checked && this.chkInventory.Checked && 
                this.chkJobs.Checked)
            {
                    this.chkAllLists.Checked = true;
            }
            else
                this.chkAllLists.Checked = false;
        }
        
        /// <summary>
        /// Inventory Checked Changed
        /// </summary>
        private void chkInventory_CheckedChanged(object sender, EventArgs e)
        {
            if (this.chkVendors.Checked && this.chkCustomers.Checked &&
                this.chkEmployees.Checked && this.chkInventory.Checked && 
                this.chkJobs.Checked)
            {
                    this.chkAllLists.Checked = true;
            }
            else
                this.chkAllLists.Checked = false;
        }
        #endregion


		#region resource generated code
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Panel pnlSelectLists;
        private System.Windows.Forms.CheckBox chkJobs;
        private System.Windows.Forms.CheckBox chkInventory;
        private System.Windows.Forms.CheckBox chkEmployees;
        private System.Windows.Forms.CheckBox chkVendors;
        private System.Windows.Forms.CheckBox chkCustomers;
        private System.Windows.Forms.CheckBox chkAllLists;
        private System.Windows.Forms.Label lblContent59;
        private System.Windows.Forms.Label lblContent55;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Only managed disposal releases the designer container; the base class handles the
            // rest.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.m_toolTipCtrlrEmbeddedHelp.ContentProvider = new EmbeddedHelpTextProvider();
            this.m_toolTipCtrlrEmbeddedHelp.Parent = this;
            this.pnlSelectLists = new System.Windows.Forms.Panel();
            this.chkJobs = new System.Windows.Forms.CheckBox();
            this.chkInventory = new System.Windows.Forms.CheckBox();
            this.chkEmployees = new System.Windows.Forms.CheckBox();
            this.chkVendors = new System.Windows.Forms.CheckBox();
            this.chkCustomers = new System.Windows.Forms.CheckBox();
            this.chkAllLists = new System.Windows.Forms.CheckBox();
            this.lblContent59 = new System.Windows.Forms.Label();
            this.lblContent55 = new System.Windows.Forms.Label();
            this.pnlSelectLists.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnlSelectLists
            // 
            this.pnlSelectLists.Controls.Add(this.chkJobs);
            this.pnlSelectLists.Controls.Add(this.chkInventory);
            this.pnlSelectLists.Controls.Add(this.chkEmployees);
            this.pnlSelectLists.Controls.Add(this.chkVendors);
            this.pnlSelectLists.Controls.Add(this.chkCustomers);
            this.pnlSelectLists.Controls.Add(this.chkAllLists);
            this.pnlSelectLists.Controls.Add(this.lblContent59);
            this.pnlSelectLists.Location = new System.Drawing.Point(51, 36);
            this.pnlSelectLists.Name = "pnlSelectLists";
            this.pnlSelectLists.Size = new System.Drawing.Size(427, 152);
            this.pnlSelectLists.TabIndex = 80;
            this.m_toolTipCtrlrEmbeddedHelp.SetToolTipKey(this.pnlSelectLists, null);
            // 
            // chkJobs
            // 
            this.chkJobs.AutoSize = true;
            this.chkJobs.Location = new System.Drawing.Point(213, 63);
            this.chkJobs.Name = "chkJobs";
            this.chkJobs.Size = new System.Drawing.Size(59, 17);
            this.chkJobs.TabIndex = 75;
            this.chkJobs.Text = "Job list";
            this.m_toolTipCtrlrEmbeddedHelp.SetToolTipKey(this.chkJobs, null);
            this.chkJobs.UseVisualStyleBackColor = true;
            this.chkJobs.CheckedChanged += new System.EventHandler(this.chkJobs_CheckedChanged);
            // 
            // chkInventory
            // 
            this.chkInventory.AutoSize = true;
            this.chkInventory.Location = new System.Drawing.Point(91, 84);
            this.chkInventory.Name = "chkInventory";
            this.chkInventory.Size = new System.Drawing.Size(90, 17);
            this.chkInventory.TabIndex = 74;
            this.chkInventory.Text = "Inventory list";
            this.m_toolTipCtrlrEmbeddedHelp.SetToolTipKey(this.chkInventory, null);
            this.chkInventory.UseVisualStyleBackColor = true;
            this.chkInventory.CheckedChanged += new System.EventHandler(chkInventory_CheckedChanged);
            // 
            // chkEmployees
            // 
            this.chkEmployees.AutoSize = true;
            this.chkEmployees.Location = new System.Drawing.Point(91, 63);
            this.chkEmployees.Name = "chkEmployees";
            this.chkEmployees.Size = new System.Drawing.Size(88, 17);
            this.chkEmployees.TabIndex = 72;
            this.chkEmployees.Text = "Employee list";
            this.m_toolTipCtrlrEmbeddedHelp.SetToolTipKey(this.chkEmployees, null);
            this.chkEmployees.UseVisualStyleBackColor = true;
            this.chkEmployees.CheckedChanged += new System.EventHandler(this.chkEmployees_CheckedChanged);
            // 
            // chkVendors
            // 
            this.chkVendors.AutoSize = true;
            this.chkVendors.Location = new System.Drawing.Point(91, 43);
            this.chkVendors.Name = "chkVendors";
            this.chkVendors.Size = new System.Drawing.Size(76, 17);
            this.chkVendors.TabIndex = 71;
            this.chkVendors.Text = "Vendor list";
            this.m_toolTipCtrlrEmbeddedHelp.SetToolTipKey(this.chkVendors, null);
            this.chkVendors.UseVisualStyleBackColor = true;
            this.chkVendors.CheckedChanged += new System.EventHandler(this.chkVendors_CheckedChanged);
            // 
            // chkCustomers
            // 
            this.chkCustomers.AutoSize = true;
            this.chkCustomers.Location = new System.Drawing.Point(199, 43);
            this.chkCustomers.Name = "chkCustomers";
            this.chkCustomers.Size = new System.Drawing.Size(88, 17);
            this.chkCustomers.TabIndex = 70;
            this.chkCustomers.Text = "Customer list";
            this.m_toolTipCtrlrEmbeddedHelp.SetToolTipKey(this.chkCustomers, null);
            this.chkCustomers.UseVisualStyleBackColor = true;
            this.chkCustomers.CheckedChanged += new System.EventHandler(this.chkCustomers_CheckedChanged);
            // 
            // chkAllLists
            // 
            this.chkAllLists.AutoSize = true;
            this.chkAllLists.Location = new System.Drawing.Point(15, 43);
            this.chkAllLists.Name = "chkAllLists";
            this.chkAllLists.Size = new System.Drawing.Size(58, 17);
            this.chkAllLists.TabIndex = 69;
            this.chkAllLists.Text = "All lists";
            this.m_toolTipCtrlrEmbeddedHelp.SetToolTipKey(this.chkAllLists, null);
            this.chkAllLists.UseVisualStyleBackColor = true;
            this.chkAllLists.CheckedChanged += new System.EventHandler(this.chkAllLists_CheckedChanged);
            // 
            // lblContent59
            // 
            this.lblContent59.AutoSize = true;
            this.lblContent59.Location = new System.Drawing.Point(12, 14);
            this.lblContent59.Name = "lblContent59";
            this.lblContent59.Size = new System.Drawing.Size(203, 13);
            this.lblContent59.TabIndex = 68;
            this.lblContent59.Text = "Select the lists you would like to convert:";
            this.m_toolTipCtrlrEmbeddedHelp.SetToolTipKey(this.lblContent59, null);
            // 
            // lblContent55
            // 
            this.lblContent55.AutoSize = true;
            this.lblContent55.Location = new System.Drawing.Point(20, 15);
            this.lblContent55.Name = "lblContent55";
            this.lblContent55.Size = new System.Drawing.Size(256, 13);
            this.lblContent55.TabIndex = 79;
            this.lblContent55.Text = "Specify the data you want to convert to Ledgerworks Accounting.";
            this.m_toolTipCtrlrEmbeddedHelp.SetToolTipKey(this.lblContent55, null);
            // 
            // SpecifyQBListDataPageControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.Controls.Add(this.lblContent55);
            this.Controls.Add(this.pnlSelectLists);
            this.Name = "SpecifyQBListDataPageControl";
            this.m_toolTipCtrlrEmbeddedHelp.SetToolTipKey(this, null);
            this.Load += new System.EventHandler(this.SpecifyQBListDataPageControl_Load);
            this.Controls.SetChildIndex(this.pnlSelectLists, 0);
            this.Controls.SetChildIndex(this.lblContent55, 0);
            this.pnlSelectLists.ResumeLayout(false);
            this.pnlSelectLists.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
		#endregion

        private void SpecifyQBListDataPageControl_Load(object sender, EventArgs e)
        {
            // Checking "All lists" cascades: Customers, Employees, Inventory and Jobs are set
            // first, and each handler clears "All lists" because Vendors is still off. Setting
            // Vendors last makes all five true, so "All lists" ends checked. A box that is already
            // checked raises no event when set to true again.
            chkAllLists.Checked = true;
        }

    }
}
