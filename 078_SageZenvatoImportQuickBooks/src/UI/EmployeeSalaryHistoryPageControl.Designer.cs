namespace Sage.Zenvato.Import.QuickBooks.UI
{
    partial class EmployeeSalaryHistoryPageControl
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
            Sage.Zenvato.UI.Controls.EmbeddedHelpTextProvider embeddedHelpTextProvider1 = new Sage.Zenvato.UI.Controls.EmbeddedHelpTextProvider();
            Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo hotSpotInfo1 = new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo();
            Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo hotSpotInfo2 = new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo();
            Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo hotSpotInfo3 = new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo();
            Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo hotSpotInfo4 = new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo();
            this.rdoEmpSalaryHistory3 = new System.Windows.Forms.RadioButton();
            this.rdoEmpSalaryHistory2 = new System.Windows.Forms.RadioButton();
            this.rdoEmpSalaryHistory1 = new System.Windows.Forms.RadioButton();
            this.zenvatoLabel1 = new Sage.Zenvato.UI.Controls.ZenvatoLabel();
            this.zenvatoLabel2 = new Sage.Zenvato.UI.Controls.ZenvatoLabel();
            this.zenvatoLabel3 = new Sage.Zenvato.UI.Controls.ZenvatoLabel();
            this.zenvatoLabel4 = new Sage.Zenvato.UI.Controls.ZenvatoLabel();
            this.SuspendLayout();
            // 
            // m_toolTipCtrlrEmbeddedHelp
            // 
            this.m_toolTipCtrlrEmbeddedHelp.ContentProvider = embeddedHelpTextProvider1;
            this.m_toolTipCtrlrEmbeddedHelp.Parent = this;
            // 
            // rdoEmpSalaryHistory3
            // 
            this.rdoEmpSalaryHistory3.AutoSize = true;
            this.rdoEmpSalaryHistory3.Location = new System.Drawing.Point(66, 224);
            this.rdoEmpSalaryHistory3.Name = "rdoEmpSalaryHistory3";
            this.rdoEmpSalaryHistory3.Size = new System.Drawing.Size(38, 17);
            this.rdoEmpSalaryHistory3.TabIndex = 30;
            this.rdoEmpSalaryHistory3.Text = "No";
            this.m_toolTipCtrlrEmbeddedHelp.SetToolTipKey(this.rdoEmpSalaryHistory3, null);
            this.rdoEmpSalaryHistory3.UseVisualStyleBackColor = true;
            // 
            // rdoEmpSalaryHistory2
            // 
            this.rdoEmpSalaryHistory2.AutoSize = true;
            this.rdoEmpSalaryHistory2.Location = new System.Drawing.Point(66, 207);
            this.rdoEmpSalaryHistory2.Name = "rdoEmpSalaryHistory2";
            this.rdoEmpSalaryHistory2.Size = new System.Drawing.Size(193, 17);
            this.rdoEmpSalaryHistory2.TabIndex = 29;
            this.rdoEmpSalaryHistory2.Text = "Yes, but I want to skip this for now";
            this.m_toolTipCtrlrEmbeddedHelp.SetToolTipKey(this.rdoEmpSalaryHistory2, null);
            this.rdoEmpSalaryHistory2.UseVisualStyleBackColor = true;
            // 
            // rdoEmpSalaryHistory1
            // 
            this.rdoEmpSalaryHistory1.AutoSize = true;
            this.rdoEmpSalaryHistory1.Checked = true;
            this.rdoEmpSalaryHistory1.Location = new System.Drawing.Point(66, 190);
            this.rdoEmpSalaryHistory1.Name = "rdoEmpSalaryHistory1";
            this.rdoEmpSalaryHistory1.Size = new System.Drawing.Size(42, 17);
            this.rdoEmpSalaryHistory1.TabIndex = 28;
            this.rdoEmpSalaryHistory1.TabStop = true;
            this.rdoEmpSalaryHistory1.Text = "Yes";
            this.m_toolTipCtrlrEmbeddedHelp.SetToolTipKey(this.rdoEmpSalaryHistory1, null);
            this.rdoEmpSalaryHistory1.UseVisualStyleBackColor = true;
            // 
            // zenvatoLabel1
            // 
            this.zenvatoLabel1.BackColor = System.Drawing.Color.Transparent;
            hotSpotInfo1.Color = null;
            hotSpotInfo1.HelpId = null;
            hotSpotInfo1.HoverColor = null;
            hotSpotInfo1.ID = null;
            hotSpotInfo1.Type = Sage.DALRONO.RALNONO.Framework.UI.Controls.Enum_HotSpotType.Text;
            hotSpotInfo1.Value = "If you are converting to Sage 50 in the middle of the year and have already paid em" +
                "ployees, you can enter their salary history.";
            this.zenvatoLabel1.HotSpots = new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo[] {
        hotSpotInfo1};
            this.zenvatoLabel1.Location = new System.Drawing.Point(13, 18);
            this.zenvatoLabel1.Name = "zenvatoLabel1";
            this.zenvatoLabel1.Size = new System.Drawing.Size(594, 37);
            this.zenvatoLabel1.StatusString = null;
            this.zenvatoLabel1.TabIndex = 31;
            this.m_toolTipCtrlrEmbeddedHelp.SetToolTipKey(this.zenvatoLabel1, null);
            // 
            // zenvatoLabel2
            // 
            this.zenvatoLabel2.BackColor = System.Drawing.Color.Transparent;
            hotSpotInfo2.Color = null;
            hotSpotInfo2.HelpId = null;
            hotSpotInfo2.HoverColor = null;
            hotSpotInfo2.ID = null;
            hotSpotInfo2.Type = Sage.DALRONO.RALNONO.Framework.UI.Controls.Enum_HotSpotType.Text;
            hotSpotInfo2.Value = "Entering salary history helps to ensure that your payroll reports and end-of-year t" +
                "ax filings reflect what you have done for the entire year.";
            this.zenvatoLabel2.HotSpots = new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo[] {
        hotSpotInfo2};
            this.zenvatoLabel2.Location = new System.Drawing.Point(13, 61);
            this.zenvatoLabel2.Name = "zenvatoLabel2";
            this.zenvatoLabel2.Size = new System.Drawing.Size(594, 43);
            this.zenvatoLabel2.StatusString = null;
            this.zenvatoLabel2.TabIndex = 32;
            this.m_toolTipCtrlrEmbeddedHelp.SetToolTipKey(this.zenvatoLabel2, null);
            // 
            // zenvatoLabel3
            // 
            this.zenvatoLabel3.BackColor = System.Drawing.Color.Transparent;
            hotSpotInfo3.Color = null;
            hotSpotInfo3.HelpId = null;
            hotSpotInfo3.HoverColor = null;
            hotSpotInfo3.ID = null;
            hotSpotInfo3.Type = Sage.DALRONO.RALNONO.Framework.UI.Controls.Enum_HotSpotType.Text;
            hotSpotInfo3.Value = "You can enter salary history later, but we recommend you enter salary history befor" +
                "e running your first payroll in Sage 50.";
            this.zenvatoLabel3.HotSpots = new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo[] {
        hotSpotInfo3};
            this.zenvatoLabel3.Location = new System.Drawing.Point(13, 110);
            this.zenvatoLabel3.Name = "zenvatoLabel3";
            this.zenvatoLabel3.Size = new System.Drawing.Size(611, 33);
            this.zenvatoLabel3.StatusString = null;
            this.zenvatoLabel3.TabIndex = 33;
            this.m_toolTipCtrlrEmbeddedHelp.SetToolTipKey(this.zenvatoLabel3, null);
            // 
            // zenvatoLabel4
            // 
            this.zenvatoLabel4.BackColor = System.Drawing.Color.Transparent;
            hotSpotInfo4.Color = null;
            hotSpotInfo4.HelpId = null;
            hotSpotInfo4.HoverColor = null;
            hotSpotInfo4.ID = null;
            hotSpotInfo4.Type = Sage.DALRONO.RALNONO.Framework.UI.Controls.Enum_HotSpotType.Text;
            hotSpotInfo4.Value = "Do you have any employees for whom you need to enter salary history?";
            this.zenvatoLabel4.HotSpots = new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo[] {
        hotSpotInfo4};
            this.zenvatoLabel4.Location = new System.Drawing.Point(38, 162);
            this.zenvatoLabel4.Name = "zenvatoLabel4";
            this.zenvatoLabel4.Size = new System.Drawing.Size(387, 23);
            this.zenvatoLabel4.StatusString = null;
            this.zenvatoLabel4.TabIndex = 34;
            this.m_toolTipCtrlrEmbeddedHelp.SetToolTipKey(this.zenvatoLabel4, null);
            // 
            // EmployeeSalaryHistoryPageControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.Controls.Add(this.zenvatoLabel4);
            this.Controls.Add(this.zenvatoLabel3);
            this.Controls.Add(this.zenvatoLabel2);
            this.Controls.Add(this.zenvatoLabel1);
            this.Controls.Add(this.rdoEmpSalaryHistory3);
            this.Controls.Add(this.rdoEmpSalaryHistory2);
            this.Controls.Add(this.rdoEmpSalaryHistory1);
            this.Name = "EmployeeSalaryHistoryPageControl";
            this.m_toolTipCtrlrEmbeddedHelp.SetToolTipKey(this, null);
            this.Controls.SetChildIndex(this.rdoEmpSalaryHistory1, 0);
            this.Controls.SetChildIndex(this.rdoEmpSalaryHistory2, 0);
            this.Controls.SetChildIndex(this.rdoEmpSalaryHistory3, 0);
            this.Controls.SetChildIndex(this.zenvatoLabel1, 0);
            this.Controls.SetChildIndex(this.zenvatoLabel2, 0);
            this.Controls.SetChildIndex(this.zenvatoLabel3, 0);
            this.Controls.SetChildIndex(this.zenvatoLabel4, 0);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.RadioButton rdoEmpSalaryHistory3;
        private System.Windows.Forms.RadioButton rdoEmpSalaryHistory2;
        private System.Windows.Forms.RadioButton rdoEmpSalaryHistory1;
        private Sage.Zenvato.UI.Controls.ZenvatoLabel zenvatoLabel1;
        private Sage.Zenvato.UI.Controls.ZenvatoLabel zenvatoLabel3;
        private Sage.Zenvato.UI.Controls.ZenvatoLabel zenvatoLabel2;
        private Sage.Zenvato.UI.Controls.ZenvatoLabel zenvatoLabel4;
    }
}
