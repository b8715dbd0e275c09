namespace Sage.Zenvato.UI.WebEmail
{
    partial class GmailSetupInfoPopup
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

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support.
        /// </summary>
        private void InitializeComponent()
        {
            this.GmailInstructionLinkLabel = new System.Windows.Forms.LinkLabel();
            this.labelLineSeparatorOne = new System.Windows.Forms.Label();
            this.okButton = new System.Windows.Forms.Button();
            this.LabelGmailConfigText = new Sage.Zenvato.UI.Controls.ZenvatoLabel();
            this.SuspendLayout();
            // 
            // m_advisorNotificationIcon
            // 
            this.m_advisorNotificationIcon.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.m_advisorNotificationIcon.Location = new System.Drawing.Point(163, 31);
            // 
            // GmailInstructionLinkLabel
            // 
            this.GmailInstructionLinkLabel.AutoSize = true;
            this.GmailInstructionLinkLabel.BackColor = System.Drawing.Color.Transparent;
            this.GmailInstructionLinkLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Underline, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.GmailInstructionLinkLabel.ForeColor = System.Drawing.Color.Blue;
            this.GmailInstructionLinkLabel.Location = new System.Drawing.Point(12, 60);
            this.GmailInstructionLinkLabel.Name = "GmailInstructionLinkLabel";
            this.GmailInstructionLinkLabel.Size = new System.Drawing.Size(298, 16);
            this.GmailInstructionLinkLabel.TabIndex = 18;
            this.GmailInstructionLinkLabel.TabStop = true;
            this.GmailInstructionLinkLabel.Click += new System.EventHandler(this.GmailInstructionLinkLabel_Click);
            // 
            // labelLineSeparatorOne
            // 
            this.labelLineSeparatorOne.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.labelLineSeparatorOne.Location = new System.Drawing.Point(12, 91);
            this.labelLineSeparatorOne.Name = "labelLineSeparatorOne";
            this.labelLineSeparatorOne.Size = new System.Drawing.Size(361, 2);
            this.labelLineSeparatorOne.TabIndex = 19;
            this.labelLineSeparatorOne.Text = "label1";
            // 
            // okButton
            // 
            this.okButton.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            this.okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.okButton.ImageAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.okButton.Location = new System.Drawing.Point(294, 101);
            this.okButton.Name = "okButton";
            this.okButton.Size = new System.Drawing.Size(75, 23);
            this.okButton.TabIndex = 20;
            this.okButton.Text = "&OK";
            this.okButton.UseVisualStyleBackColor = true;
            // 
            // LabelGmailConfigText
            // 
            this.LabelGmailConfigText.BackColor = System.Drawing.Color.Transparent;
            this.LabelGmailConfigText.Location = new System.Drawing.Point(12, 13);
            this.LabelGmailConfigText.Name = "LabelGmailConfigText";
            this.LabelGmailConfigText.StatusString = null;
            this.LabelGmailConfigText.TabIndex = 21;
            // 
            // GmailSetupInfoPopup
            // 
            this.AcceptButton = this.okButton;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(387, 136);
            this.Controls.Add(this.LabelGmailConfigText);
            this.Controls.Add(this.okButton);
            this.Controls.Add(this.labelLineSeparatorOne);
            this.Controls.Add(this.GmailInstructionLinkLabel);
            this.Name = "GmailSetupInfoPopup";
            this.Text = "Sage 50";
            this.Controls.SetChildIndex(this.GmailInstructionLinkLabel, 0);
            this.Controls.SetChildIndex(this.labelLineSeparatorOne, 0);
            this.Controls.SetChildIndex(this.okButton, 0);
            this.Controls.SetChildIndex(this.LabelGmailConfigText, 0);
            this.Controls.SetChildIndex(this.m_advisorNotificationIcon, 0);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.LinkLabel GmailInstructionLinkLabel;
        private System.Windows.Forms.Label labelLineSeparatorOne;
        private System.Windows.Forms.Button okButton;
        private Sage.Zenvato.UI.Controls.ZenvatoLabel LabelGmailConfigText;
    }
}
