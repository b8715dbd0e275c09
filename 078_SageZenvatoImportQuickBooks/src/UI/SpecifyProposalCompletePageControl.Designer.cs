namespace Sage.Zenvato.Import.QuickBooks.UI
{
    partial class SpecifyProposalCompletePageControl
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SpecifyProposalCompletePageControl));
            this.m_toolTipCtrlrEmbeddedHelp.ContentProvider = new Sage.Zenvato.UI.Controls.EmbeddedHelpTextProvider();
            this.m_toolTipCtrlrEmbeddedHelp.Parent = this;
            this.m_textProposalDays = new Sage.Zenvato.UI.Controls.ZenvatoTextBox();
            this.lblContent3 = new System.Windows.Forms.Label();
            this.lblContent2 = new System.Windows.Forms.Label();
            this.lblContent1 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // m_textProposalDays
            // 
            this.m_toolTipCtrlrEmbeddedHelp.SetToolTipKey(this.m_textProposalDays, null);
            this.m_textProposalDays.IsHostModal = false;
            this.m_textProposalDays.Location = new System.Drawing.Point(371, 136);
            this.m_textProposalDays.MaxLength = 3;
            this.m_textProposalDays.Name = "m_textProposalDays";
            this.m_textProposalDays.NumericOnly = true;
            this.m_textProposalDays.OverridesAutomationID = "m_textProposalDays";
            this.m_textProposalDays.OverridesAutomationName = null;
            this.m_textProposalDays.PromptColor = System.Drawing.SystemColors.GrayText;
            this.m_textProposalDays.Size = new System.Drawing.Size(25, 21);
            this.m_textProposalDays.TabIndex = 31;
            // 
            // lblContent3
            // 
            this.m_toolTipCtrlrEmbeddedHelp.SetToolTipKey(this.lblContent3, null);
            this.lblContent3.AutoSize = true;
            this.lblContent3.Location = new System.Drawing.Point(7, 139);
            this.lblContent3.Name = "lblContent3";
            this.lblContent3.Size = new System.Drawing.Size(347, 13);
            this.lblContent3.TabIndex = 30;
            this.lblContent3.Text = "How many days after the proposal date should proposals be complete?";
            // 
            // lblContent2
            // 
            this.m_toolTipCtrlrEmbeddedHelp.SetToolTipKey(this.lblContent2, null);
            this.lblContent2.AutoSize = true;
            this.lblContent2.Location = new System.Drawing.Point(7, 70);
            this.lblContent2.Name = "lblContent2";
            this.lblContent2.Size = new System.Drawing.Size(565, 26);
            this.lblContent2.TabIndex = 29;
            this.lblContent2.Text = "The guidelines that you set here will be applied to all proposals that are conver" +
                "ted from QuickBooks. You can change\r\nthe complete-by date on individual proposal" +
                "s after the conversion.";
            // 
            // lblContent1
            // 
            this.m_toolTipCtrlrEmbeddedHelp.SetToolTipKey(this.lblContent1, null);
            this.lblContent1.AutoSize = true;
            this.lblContent1.Location = new System.Drawing.Point(7, 15);
            this.lblContent1.Name = "lblContent1";
            this.lblContent1.Size = new System.Drawing.Size(541, 39);
            this.lblContent1.TabIndex = 28;
            this.lblContent1.Text = resources.GetString("lblContent1.Text");
            // 
            // SpecifyProposalCompletePageControl
            // 
            this.m_toolTipCtrlrEmbeddedHelp.SetToolTipKey(this, null);
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.Controls.Add(this.m_textProposalDays);
            this.Controls.Add(this.lblContent3);
            this.Controls.Add(this.lblContent2);
            this.Controls.Add(this.lblContent1);
            this.Name = "SpecifyProposalCompletePageControl";
            this.Controls.SetChildIndex(this.lblContent1, 0);
            this.Controls.SetChildIndex(this.lblContent2, 0);
            this.Controls.SetChildIndex(this.lblContent3, 0);
            this.Controls.SetChildIndex(this.m_textProposalDays, 0);
            this.ResumeLayout(false);
            this.PerformLayout();
        }        

        #endregion

        private Sage.Zenvato.UI.Controls.ZenvatoTextBox m_textProposalDays;
        private System.Windows.Forms.Label lblContent3;
        private System.Windows.Forms.Label lblContent2;
        private System.Windows.Forms.Label lblContent1;
    }
}
