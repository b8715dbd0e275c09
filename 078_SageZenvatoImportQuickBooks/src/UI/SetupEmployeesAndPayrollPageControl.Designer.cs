namespace Sage.Zenvato.Import.QuickBooks.UI
{
    partial class SetupEmployeesAndPayrollPageControl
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
            Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo hotSpotInfo1 = new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo();
            Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo hotSpotInfo2 = new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo();
            Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo hotSpotInfo3 = new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo();
            Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo hotSpotInfo4 = new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo();
            Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo hotSpotInfo5 = new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo();
            Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo hotSpotInfo6 = new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SetupEmployeesAndPayrollPageControl));
            this.m_toolTipCtrlrEmbeddedHelp.ContentProvider = new Sage.Zenvato.UI.Controls.EmbeddedHelpTextProvider();
            this.m_toolTipCtrlrEmbeddedHelp.Parent = this;
            this.lblContent78 = new System.Windows.Forms.Label();
            this.zenvatoLabel1 = new Sage.Zenvato.UI.Controls.ZenvatoLabel();
            this.zenvatoLabel2 = new Sage.Zenvato.UI.Controls.ZenvatoLabel();
            this.btnSetupEmpsPayroll = new Sage.Zenvato.UI.Controls.ZenvatoButton();
            this.pboReviewEmployeeNote = new System.Windows.Forms.PictureBox();
            this.lblReviewEmployeeNote = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.pboReviewEmployeeNote)).BeginInit();
            this.SuspendLayout();            
            // 
            // lblContent78
            // 
            this.m_toolTipCtrlrEmbeddedHelp.SetToolTipKey(this.lblContent78, null);
            this.lblContent78.AutoSize = true;
            this.lblContent78.Location = new System.Drawing.Point(7, 59);
            this.lblContent78.Name = "lblContent78";
            this.lblContent78.Size = new System.Drawing.Size(582, 26);
            this.lblContent78.TabIndex = 26;
            this.lblContent78.Text = "You do not have to run the wizard now, but you will be prompted to run the wizard" +
                " when you enter or edit employees in\r\nSage 50.";
            // 
            // zenvatoLabel1
            // 
            this.m_toolTipCtrlrEmbeddedHelp.SetToolTipKey(this.zenvatoLabel1, null);
            this.zenvatoLabel1.BackColor = System.Drawing.Color.Transparent;
            hotSpotInfo1.Color = null;
            hotSpotInfo1.HelpId = null;
            hotSpotInfo1.HoverColor = null;
            hotSpotInfo1.ID = null;
            hotSpotInfo1.Type = Sage.DALRONO.RALNONO.Framework.UI.Controls.Enum_HotSpotType.Text;
            hotSpotInfo1.Value = "Before you begin using payroll in Sage 50, we recommend that you run the Payroll" +
                " Setup Wizard. This wizard helps you set up vacation time, sick time, and defaul" +
                "t general ledger accounts.";
            this.zenvatoLabel1.HotSpots = new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo[] {
        hotSpotInfo1};
            this.zenvatoLabel1.Location = new System.Drawing.Point(9, 18);
            this.zenvatoLabel1.Name = "zenvatoLabel1";
            this.zenvatoLabel1.Size = new System.Drawing.Size(598, 41);
            this.zenvatoLabel1.StatusString = null;
            this.zenvatoLabel1.TabIndex = 32;
            // 
            // zenvatoLabel2
            // 
            this.m_toolTipCtrlrEmbeddedHelp.SetToolTipKey(this.zenvatoLabel2, null);
            this.zenvatoLabel2.BackColor = System.Drawing.Color.Transparent;
            hotSpotInfo2.Color = null;
            hotSpotInfo2.HelpId = null;
            hotSpotInfo2.HoverColor = null;
            hotSpotInfo2.ID = null;
            hotSpotInfo2.Type = Sage.DALRONO.RALNONO.Framework.UI.Controls.Enum_HotSpotType.Text;
            hotSpotInfo2.Value = "Click";
            hotSpotInfo3.Bold = true;
            hotSpotInfo3.Color = null;
            hotSpotInfo3.HelpId = null;
            hotSpotInfo3.HoverColor = null;
            hotSpotInfo3.ID = null;
            hotSpotInfo3.Type = Sage.DALRONO.RALNONO.Framework.UI.Controls.Enum_HotSpotType.Text;
            hotSpotInfo3.Value = " Run Payroll Setup Wizard ";
            hotSpotInfo4.Color = null;
            hotSpotInfo4.HelpId = null;
            hotSpotInfo4.HoverColor = null;
            hotSpotInfo4.ID = null;
            hotSpotInfo4.Type = Sage.DALRONO.RALNONO.Framework.UI.Controls.Enum_HotSpotType.Text;
            hotSpotInfo4.Value = "to start the wizard now. To skip this for now, click";
            hotSpotInfo5.Bold = true;
            hotSpotInfo5.Color = null;
            hotSpotInfo5.HelpId = null;
            hotSpotInfo5.HoverColor = null;
            hotSpotInfo5.ID = null;
            hotSpotInfo5.Type = Sage.DALRONO.RALNONO.Framework.UI.Controls.Enum_HotSpotType.Text;
            hotSpotInfo5.Value = " Next";
            hotSpotInfo6.Color = null;
            hotSpotInfo6.HelpId = null;
            hotSpotInfo6.HoverColor = null;
            hotSpotInfo6.ID = null;
            hotSpotInfo6.Type = Sage.DALRONO.RALNONO.Framework.UI.Controls.Enum_HotSpotType.Text;
            hotSpotInfo6.Value = " .";
            this.zenvatoLabel2.HotSpots = new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo[] {
        hotSpotInfo2,
        hotSpotInfo3,
        hotSpotInfo4,
        hotSpotInfo5,
        hotSpotInfo6};
            this.zenvatoLabel2.Location = new System.Drawing.Point(9, 110);
            this.zenvatoLabel2.Name = "zenvatoLabel2";
            this.zenvatoLabel2.Size = new System.Drawing.Size(533, 23);
            this.zenvatoLabel2.StatusString = null;
            this.zenvatoLabel2.TabIndex = 33;
            // 
            // btnSetupEmpsPayroll
            // 
            this.m_toolTipCtrlrEmbeddedHelp.SetToolTipKey(this.btnSetupEmpsPayroll, null);
            this.btnSetupEmpsPayroll.Location = new System.Drawing.Point(12, 148);
            this.btnSetupEmpsPayroll.Name = "btnSetupEmpsPayroll";
            this.btnSetupEmpsPayroll.Size = new System.Drawing.Size(153, 23);
            this.btnSetupEmpsPayroll.TabIndex = 34;
            this.btnSetupEmpsPayroll.Text = "Run Payroll Setup Wizard";
            this.btnSetupEmpsPayroll.UseVisualStyleBackColor = true;
            this.btnSetupEmpsPayroll.Click += new System.EventHandler(this.btnSetupEmpsPayroll_Click);
            // 
            // pboReviewEmployeeNote
            // 
            this.m_toolTipCtrlrEmbeddedHelp.SetToolTipKey(this.pboReviewEmployeeNote, null);
            this.pboReviewEmployeeNote.Image = ((System.Drawing.Image)(resources.GetObject("pboReviewEmployeeNote.Image")));
            this.pboReviewEmployeeNote.Location = new System.Drawing.Point(41, 316);
            this.pboReviewEmployeeNote.Name = "pboReviewEmployeeNote";
            this.pboReviewEmployeeNote.Size = new System.Drawing.Size(16, 16);
            this.pboReviewEmployeeNote.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pboReviewEmployeeNote.TabIndex = 35;
            this.pboReviewEmployeeNote.TabStop = false;
            // 
            // lblReviewEmployeeNote
            // 
            this.m_toolTipCtrlrEmbeddedHelp.SetToolTipKey(this.lblReviewEmployeeNote, null);
            this.lblReviewEmployeeNote.AutoSize = true;
            this.lblReviewEmployeeNote.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblReviewEmployeeNote.Location = new System.Drawing.Point(61, 318);
            this.lblReviewEmployeeNote.Name = "lblReviewEmployeeNote";
            this.lblReviewEmployeeNote.Size = new System.Drawing.Size(527, 13);
            this.lblReviewEmployeeNote.TabIndex = 36;
            this.lblReviewEmployeeNote.Text = "We recommend that you review and verify all employee allowances before you proces" +
                "s payroll in Sage 50.";
            // 
            // SetupEmployeesAndPayrollPageControl
            // 
            this.m_toolTipCtrlrEmbeddedHelp.SetToolTipKey(this, null);
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.Controls.Add(this.lblReviewEmployeeNote);
            this.Controls.Add(this.pboReviewEmployeeNote);
            this.Controls.Add(this.btnSetupEmpsPayroll);
            this.Controls.Add(this.zenvatoLabel2);
            this.Controls.Add(this.zenvatoLabel1);
            this.Controls.Add(this.lblContent78);
            this.Name = "SetupEmployeesAndPayrollPageControl";
            this.Controls.SetChildIndex(this.lblContent78, 0);
            this.Controls.SetChildIndex(this.zenvatoLabel1, 0);
            this.Controls.SetChildIndex(this.zenvatoLabel2, 0);
            this.Controls.SetChildIndex(this.btnSetupEmpsPayroll, 0);
            this.Controls.SetChildIndex(this.pboReviewEmployeeNote, 0);
            this.Controls.SetChildIndex(this.lblReviewEmployeeNote, 0);
            ((System.ComponentModel.ISupportInitialize)(this.pboReviewEmployeeNote)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }        

        #endregion

        private System.Windows.Forms.Label lblContent78;
        private Sage.Zenvato.UI.Controls.ZenvatoLabel zenvatoLabel1;
        private Sage.Zenvato.UI.Controls.ZenvatoLabel zenvatoLabel2;
        private Sage.Zenvato.UI.Controls.ZenvatoButton btnSetupEmpsPayroll;
        private System.Windows.Forms.PictureBox pboReviewEmployeeNote;
        private System.Windows.Forms.Label lblReviewEmployeeNote;
    }
}
