namespace Sage.Zenvato.Import.QuickBooks.UI
{
    partial class SpecifyQuoteGoodPageControl
    {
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Sage.Zenvato.Import.QuickBooks.UI.SpecifyQuoteGoodPageControl));
            this.lblContent1 = new System.Windows.Forms.Label();
            this.lblContent2 = new System.Windows.Forms.Label();
            this.lblContent3 = new System.Windows.Forms.Label();
            this.m_textQuoteDays = new Sage.Zenvato.UI.Controls.ZenvatoTextBox();
            this.SuspendLayout();
            // 
            // m_toolTipCtrlrEmbeddedHelp
            // 
            this.m_toolTipCtrlrEmbeddedHelp.ContentProvider = new Sage.Zenvato.UI.Controls.EmbeddedHelpTextProvider();
            this.m_toolTipCtrlrEmbeddedHelp.Parent = this;
            // 
            // lblContent1
            // 
            this.lblContent1.AutoSize = true;
            this.lblContent1.Location = new System.Drawing.Point(7, 15);
            this.lblContent1.Name = "lblContent1";
            this.lblContent1.Size = new System.Drawing.Size(583, 26);
            this.lblContent1.TabIndex = 24;
            this.lblContent1.Text = resources.GetString("lblContent1.Text");
            this.m_toolTipCtrlrEmbeddedHelp.SetToolTipKey(this.lblContent1, null);
            // 
            // lblContent2
            // 
            this.lblContent2.AutoSize = true;
            this.lblContent2.Location = new System.Drawing.Point(7, 64);
            this.lblContent2.Name = "lblContent2";
            this.lblContent2.Size = new System.Drawing.Size(571, 26);
            this.lblContent2.TabIndex = 25;
            this.lblContent2.Text = "The guidelines that you set here will be applied to all quotes that are converted" +
    " from QuickBooks. You can change the\r\ngood-through date on individual quotes af" +
    "ter the conversion.";
            this.m_toolTipCtrlrEmbeddedHelp.SetToolTipKey(this.lblContent2, null);
            // 
            // lblContent3
            // 
            this.lblContent3.AutoSize = true;
            this.lblContent3.Location = new System.Drawing.Point(7, 132);
            this.lblContent3.Name = "lblContent3";
            this.lblContent3.Size = new System.Drawing.Size(300, 13);
            this.lblContent3.TabIndex = 26;
            this.lblContent3.Text = "How many days after the quote date should quotes be valid?";
            this.m_toolTipCtrlrEmbeddedHelp.SetToolTipKey(this.lblContent3, null);
            // 
            // m_textQuoteDays
            // 
            this.m_textQuoteDays.Location = new System.Drawing.Point(311, 129);
            this.m_textQuoteDays.MaxLength = 3;
            this.m_textQuoteDays.Name = "m_textQuoteDays";
            this.m_textQuoteDays.NumericOnly = true;
            this.m_textQuoteDays.PromptColor = System.Drawing.SystemColors.GrayText;
            this.m_textQuoteDays.Size = new System.Drawing.Size(25, 21);
            this.m_textQuoteDays.TabIndex = 27;
            this.m_toolTipCtrlrEmbeddedHelp.SetToolTipKey(this.m_textQuoteDays, null);
            // 
            // SpecifyQuoteGoodPageControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.Controls.Add(this.m_textQuoteDays);
            this.Controls.Add(this.lblContent3);
            this.Controls.Add(this.lblContent2);
            this.Controls.Add(this.lblContent1);
            this.Name = "SpecifyQuoteGoodPageControl";
            this.m_toolTipCtrlrEmbeddedHelp.SetToolTipKey(this, null);
            this.Controls.SetChildIndex(this.lblContent1, 0);
            this.Controls.SetChildIndex(this.lblContent2, 0);
            this.Controls.SetChildIndex(this.lblContent3, 0);
            this.Controls.SetChildIndex(this.m_textQuoteDays, 0);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Label lblContent1;
        private System.Windows.Forms.Label lblContent2;
        private System.Windows.Forms.Label lblContent3;
        private Sage.Zenvato.UI.Controls.ZenvatoTextBox m_textQuoteDays;


    }
}
