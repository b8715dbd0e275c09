namespace Sage.Zenvato.Import.QuickBooks.UI
{
    partial class AccountingPeriodStructurePageControl
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.lblContent23 = new System.Windows.Forms.Label();
            this.rdoOtherAcctPeriod = new System.Windows.Forms.RadioButton();
            this.rdoMonthlyAcctPeriod = new System.Windows.Forms.RadioButton();
            this.lblContent22 = new System.Windows.Forms.Label();
            this.m_toolTipCtrlrEmbeddedHelp.ContentProvider = new Sage.Zenvato.UI.Controls.EmbeddedHelpTextProvider();
            this.m_toolTipCtrlrEmbeddedHelp.Parent = this;
            this.SuspendLayout();
            // 
            // lblContent23
            // 
            this.lblContent23.AutoSize = true;
            this.lblContent23.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblContent23.Location = new System.Drawing.Point(302, 49);
            this.lblContent23.Name = "lblContent23";
            this.lblContent23.Size = new System.Drawing.Size(177, 13);
            this.lblContent23.TabIndex = 27;
            this.lblContent23.Text = "(most companies choose this)";
            this.m_toolTipCtrlrEmbeddedHelp.SetToolTipKey(this.lblContent23, null);
            // 
            // rdoOtherAcctPeriod
            // 
            this.rdoOtherAcctPeriod.AutoSize = true;
            this.rdoOtherAcctPeriod.Location = new System.Drawing.Point(92, 76);
            this.rdoOtherAcctPeriod.Name = "rdoOtherAcctPeriod";
            this.rdoOtherAcctPeriod.Size = new System.Drawing.Size(306, 17);
            this.rdoOtherAcctPeriod.TabIndex = 55;
            this.rdoOtherAcctPeriod.TabStop = false;
            this.rdoOtherAcctPeriod.Text = "Accounting periods that do not match the calendar months";
            this.m_toolTipCtrlrEmbeddedHelp.SetToolTipKey(this.rdoOtherAcctPeriod, null);
            this.rdoOtherAcctPeriod.UseVisualStyleBackColor = true;
            // 
            // rdoMonthlyAcctPeriod
            // 
            this.rdoMonthlyAcctPeriod.AutoSize = true;
            this.rdoMonthlyAcctPeriod.Checked = true;
            this.rdoMonthlyAcctPeriod.Location = new System.Drawing.Point(92, 47);
            this.rdoMonthlyAcctPeriod.Name = "rdoMonthlyAcctPeriod";
            this.rdoMonthlyAcctPeriod.Size = new System.Drawing.Size(215, 17);
            this.rdoMonthlyAcctPeriod.TabIndex = 0;
            this.rdoMonthlyAcctPeriod.TabStop = true;
            this.rdoMonthlyAcctPeriod.Text = "12 monthly accounting periods per year";
            this.m_toolTipCtrlrEmbeddedHelp.SetToolTipKey(this.rdoMonthlyAcctPeriod, null);
            this.rdoMonthlyAcctPeriod.UseVisualStyleBackColor = true;
            // 
            // lblContent22
            // 
            this.lblContent22.AutoSize = true;
            this.lblContent22.Location = new System.Drawing.Point(7, 15);
            this.lblContent22.Name = "lblContent22";
            this.lblContent22.Size = new System.Drawing.Size(425, 13);
            this.lblContent22.TabIndex = 24;
            this.lblContent22.Text = "Accounting periods are units of time that divide your fiscal year for reporting p" +
    "urposes.";
            this.m_toolTipCtrlrEmbeddedHelp.SetToolTipKey(this.lblContent22, null);
            // 
            // AccountingPeriodStructurePageControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.Controls.Add(this.lblContent23);
            this.Controls.Add(this.rdoOtherAcctPeriod);
            this.Controls.Add(this.rdoMonthlyAcctPeriod);
            this.Controls.Add(this.lblContent22);
            this.Name = "AccountingPeriodStructurePageControl";
            this.m_toolTipCtrlrEmbeddedHelp.SetToolTipKey(this, null);
            this.Controls.SetChildIndex(this.lblContent22, 0);
            this.Controls.SetChildIndex(this.rdoMonthlyAcctPeriod, 0);
            this.Controls.SetChildIndex(this.rdoOtherAcctPeriod, 0);
            this.Controls.SetChildIndex(this.lblContent23, 0);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label lblContent23;
        private System.Windows.Forms.RadioButton rdoOtherAcctPeriod;
        private System.Windows.Forms.RadioButton rdoMonthlyAcctPeriod;
        private System.Windows.Forms.Label lblContent22;
    }
}
