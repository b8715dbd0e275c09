namespace Sage.Zenvato.UI.CloudOnboarding
{
    partial class EmailConfirmationMessage
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private System.Windows.Forms.Panel m_bodyPanel;
        private System.Windows.Forms.Label m_InvitationLabel;
        private Sage.Zenvato.UI.Controls.CloudOnboarding.SolidCloudButton OKButton;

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
            this.m_bodyPanel = new System.Windows.Forms.Panel();
            this.OKButton = new Sage.Zenvato.UI.Controls.CloudOnboarding.SolidCloudButton();
            this.m_InvitationLabel = new System.Windows.Forms.Label();
            this.m_bodyPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_bodyPanel
            // 
            this.m_bodyPanel.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_bodyPanel.BackColor = System.Drawing.SystemColors.Control;
            this.m_bodyPanel.Controls.Add(this.OKButton);
            this.m_bodyPanel.Controls.Add(this.m_InvitationLabel);
            this.m_bodyPanel.Location = new System.Drawing.Point(-1, -1);
            this.m_bodyPanel.Name = "m_bodyPanel";
            this.m_bodyPanel.Size = new System.Drawing.Size(341, 142);
            this.m_bodyPanel.TabIndex = 0;
            // 
            // OKButton
            // 
            this.OKButton.BackColor = System.Drawing.Color.FromArgb(0, 128, 93);
            this.OKButton.Cursor = System.Windows.Forms.Cursors.Hand;
            this.OKButton.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(0, 128, 93);
            this.OKButton.FlatAppearance.BorderSize = 2;
            this.OKButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.OKButton.Font = new System.Drawing.Font("Segoe UI", 8F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.OKButton.ForeColor = System.Drawing.Color.White;
            this.OKButton.Location = new System.Drawing.Point(237, 103);
            this.OKButton.Name = "OKButton";
            this.OKButton.Size = new System.Drawing.Size(75, 23);
            this.OKButton.TabIndex = 2;
            this.OKButton.Text = "OK";
            this.OKButton.UseVisualStyleBackColor = false;
            this.OKButton.Click += new System.EventHandler(this.OKButton_Click);
            // 
            // m_InvitationLabel
            // 
            this.m_InvitationLabel.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_InvitationLabel.Location = new System.Drawing.Point(22, 22);
            this.m_InvitationLabel.Name = "m_InvitationLabel";
            this.m_InvitationLabel.Size = new System.Drawing.Size(481, 78);
            this.m_InvitationLabel.TabIndex = 1;
            this.m_InvitationLabel.Text = "This company is now shared and can be accessed from other\r\nlocations. Any user with access to the shared company will\r\nreceive an email with instructions for connecting and \r\ndownloading the company.";
            // 
            // EmailConfirmationMessage
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(10F, 23F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(339, 138);
            this.Controls.Add(this.m_bodyPanel);
            this.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "EmailConfirmationMessage";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Confirmation";
            this.Load += new System.EventHandler(this.EmailConfirmationMessage_Load);
            this.m_bodyPanel.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
