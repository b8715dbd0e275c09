namespace Sage.Zenvato.Import.QuickBooks.UI
{
    partial class AccountingMethodPageControl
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AccountingMethodPageControl));
            this.lblContent15 = new System.Windows.Forms.Label();
            this.lblContent18 = new System.Windows.Forms.Label();
            this.pboAcctMethodNote = new System.Windows.Forms.PictureBox();
            this.lblContent17 = new System.Windows.Forms.Label();
            this.rdoCash = new System.Windows.Forms.RadioButton();
            this.rdoAccrual = new System.Windows.Forms.RadioButton();
            this.lblContent14 = new System.Windows.Forms.Label();
            this.zenvatoLabel1 = new Sage.Zenvato.UI.Controls.ZenvatoLabel();
            this.m_toolTipCtrlrEmbeddedHelp.ContentProvider = new Sage.Zenvato.UI.Controls.EmbeddedHelpTextProvider();
            this.m_toolTipCtrlrEmbeddedHelp.Parent = this;
            ((System.ComponentModel.ISupportInitialize)(this.pboAcctMethodNote)).BeginInit();
            this.SuspendLayout();
            // 
            // lblContent15
            // 
            this.lblContent15.AutoSize = true;
            this.lblContent15.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblContent15.Location = new System.Drawing.Point(80, 42);
            this.lblContent15.Name = "lblContent15";
            this.lblContent15.Size = new System.Drawing.Size(177, 13);
            this.lblContent15.TabIndex = 31;
            this.lblContent15.Text = "(most companies choose this)";
            this.m_toolTipCtrlrEmbeddedHelp.SetToolTipKey(this.lblContent15, null);
            // 
            // lblContent18
            // 
            this.lblContent18.AutoSize = true;
            this.lblContent18.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblContent18.Location = new System.Drawing.Point(54, 325);
            this.lblContent18.Name = "lblContent18";
            this.lblContent18.Size = new System.Drawing.Size(369, 13);
            this.lblContent18.TabIndex = 30;
            this.lblContent18.Text = " The accounting method cannot be changed after your company is created.";
            this.m_toolTipCtrlrEmbeddedHelp.SetToolTipKey(this.lblContent18, null);
            // 
            // pboAcctMethodNote
            // 
            this.pboAcctMethodNote.BackColor = System.Drawing.Color.Transparent;
            this.pboAcctMethodNote.Image = ((System.Drawing.Image)(resources.GetObject("pboAcctMethodNote.Image")));
            this.pboAcctMethodNote.Location = new System.Drawing.Point(36, 323);
            this.pboAcctMethodNote.Name = "pboAcctMethodNote";
            this.pboAcctMethodNote.Size = new System.Drawing.Size(16, 16);
            this.pboAcctMethodNote.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pboAcctMethodNote.TabIndex = 29;
            this.pboAcctMethodNote.TabStop = false;
            this.m_toolTipCtrlrEmbeddedHelp.SetToolTipKey(this.pboAcctMethodNote, null);
            // 
            // lblContent17
            // 
            this.lblContent17.AutoSize = true;
            this.lblContent17.Location = new System.Drawing.Point(39, 145);
            this.lblContent17.Name = "lblContent17";
            this.lblContent17.Size = new System.Drawing.Size(472, 13);
            this.lblContent17.TabIndex = 28;
            this.lblContent17.Text = "Income is recorded when you receive the money. Expenses are recorded when you pay" +
    " the bills.";
            this.m_toolTipCtrlrEmbeddedHelp.SetToolTipKey(this.lblContent17, null);
            // 
            // rdoCash
            // 
            this.rdoCash.AutoSize = true;
            this.rdoCash.Location = new System.Drawing.Point(23, 117);
            this.rdoCash.Name = "rdoCash";
            this.rdoCash.Size = new System.Drawing.Size(49, 17);
            this.rdoCash.TabIndex = 27;
            this.rdoCash.Text = "Cash";
            this.m_toolTipCtrlrEmbeddedHelp.SetToolTipKey(this.rdoCash, null);
            this.rdoCash.UseVisualStyleBackColor = true;
            // 
            // rdoAccrual
            // 
            this.rdoAccrual.AutoSize = true;
            this.rdoAccrual.Checked = true;
            this.rdoAccrual.Location = new System.Drawing.Point(23, 40);
            this.rdoAccrual.Name = "rdoAccrual";
            this.rdoAccrual.Size = new System.Drawing.Size(60, 17);
            this.rdoAccrual.TabIndex = 25;
            this.rdoAccrual.TabStop = true;
            this.rdoAccrual.Text = "Accrual";
            this.m_toolTipCtrlrEmbeddedHelp.SetToolTipKey(this.rdoAccrual, null);
            this.rdoAccrual.UseVisualStyleBackColor = true;
            // 
            // lblContent14
            // 
            this.lblContent14.AutoSize = true;
            this.lblContent14.Location = new System.Drawing.Point(7, 15);
            this.lblContent14.Name = "lblContent14";
            this.lblContent14.Size = new System.Drawing.Size(422, 13);
            this.lblContent14.TabIndex = 24;
            this.lblContent14.Text = "The accounting method defines when you record income and expenses on your books.";
            this.m_toolTipCtrlrEmbeddedHelp.SetToolTipKey(this.lblContent14, null);
            // 
            // zenvatoLabel1
            // 
            this.zenvatoLabel1.BackColor = System.Drawing.Color.Transparent;
            this.zenvatoLabel1.HotSpots = new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo[] {
        new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo() { Color = null, HelpId = null, HoverColor = null, ID = null, Type = Sage.DALRONO.RALNONO.Framework.UI.Controls.Enum_HotSpotType.Text, Value = resources.GetString("hotSpotInfo1.Value") }};
            this.zenvatoLabel1.Location = new System.Drawing.Point(38, 64);
            this.zenvatoLabel1.Name = "zenvatoLabel1";
            this.zenvatoLabel1.Size = new System.Drawing.Size(572, 49);
            this.zenvatoLabel1.StatusString = null;
            this.zenvatoLabel1.TabIndex = 32;
            this.m_toolTipCtrlrEmbeddedHelp.SetToolTipKey(this.zenvatoLabel1, null);
            // 
            // AccountingMethodPageControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.Controls.Add(this.zenvatoLabel1);
            this.Controls.Add(this.lblContent15);
            this.Controls.Add(this.lblContent18);
            this.Controls.Add(this.pboAcctMethodNote);
            this.Controls.Add(this.lblContent17);
            this.Controls.Add(this.rdoCash);
            this.Controls.Add(this.rdoAccrual);
            this.Controls.Add(this.lblContent14);
            this.Name = "AccountingMethodPageControl";
            this.m_toolTipCtrlrEmbeddedHelp.SetToolTipKey(this, null);
            this.Controls.SetChildIndex(this.lblContent14, 0);
            this.Controls.SetChildIndex(this.rdoAccrual, 0);
            this.Controls.SetChildIndex(this.rdoCash, 0);
            this.Controls.SetChildIndex(this.lblContent17, 0);
            this.Controls.SetChildIndex(this.pboAcctMethodNote, 0);
            this.Controls.SetChildIndex(this.lblContent18, 0);
            this.Controls.SetChildIndex(this.lblContent15, 0);
            this.Controls.SetChildIndex(this.zenvatoLabel1, 0);
            ((System.ComponentModel.ISupportInitialize)(this.pboAcctMethodNote)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label lblContent15;
        private System.Windows.Forms.Label lblContent18;
        private System.Windows.Forms.PictureBox pboAcctMethodNote;
        private System.Windows.Forms.Label lblContent17;
        private System.Windows.Forms.RadioButton rdoCash;
        private System.Windows.Forms.RadioButton rdoAccrual;
        private System.Windows.Forms.Label lblContent14;
        private Sage.Zenvato.UI.Controls.ZenvatoLabel zenvatoLabel1;
    }
}
