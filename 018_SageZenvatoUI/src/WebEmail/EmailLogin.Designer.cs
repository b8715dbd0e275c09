namespace Sage.Zenvato.UI.WebEmail
{
    partial class EmailLogin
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
            this.m_EnterPasswordLabel = new System.Windows.Forms.Label();
            this.m_EmailAddressLabel = new System.Windows.Forms.Label();
            this.m_PasswordLabel = new System.Windows.Forms.Label();
            this.m_HorizontalDivider = new System.Windows.Forms.Label();
            this.m_OKButton = new System.Windows.Forms.Button();
            this.m_CancelButton = new System.Windows.Forms.Button();
            this.m_UsersEmailAddressText = new System.Windows.Forms.Label();
            this.m_PasswordTextBox = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            // 
            // m_advisorNotificationIcon
            // 
            this.m_advisorNotificationIcon.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.m_advisorNotificationIcon.Location = new System.Drawing.Point(175, 31);
            // 
            // m_EnterPasswordLabel
            // 
            this.m_EnterPasswordLabel.AutoSize = true;
            this.m_EnterPasswordLabel.Location = new System.Drawing.Point(12, 12);
            this.m_EnterPasswordLabel.Name = "m_EnterPasswordLabel";
            this.m_EnterPasswordLabel.Size = new System.Drawing.Size(137, 13);
            this.m_EnterPasswordLabel.TabIndex = 0;
            this.m_EnterPasswordLabel.Text = "Enter your password below.";
            // 
            // m_EmailAddressLabel
            // 
            this.m_EmailAddressLabel.AutoSize = true;
            this.m_EmailAddressLabel.Location = new System.Drawing.Point(26, 43);
            this.m_EmailAddressLabel.Name = "m_EmailAddressLabel";
            this.m_EmailAddressLabel.Size = new System.Drawing.Size(76, 13);
            this.m_EmailAddressLabel.TabIndex = 0;
            this.m_EmailAddressLabel.Text = "Email Address:";
            // 
            // m_PasswordLabel
            // 
            this.m_PasswordLabel.AutoSize = true;
            this.m_PasswordLabel.Location = new System.Drawing.Point(26, 72);
            this.m_PasswordLabel.Name = "m_PasswordLabel";
            this.m_PasswordLabel.Size = new System.Drawing.Size(56, 13);
            this.m_PasswordLabel.TabIndex = 0;
            this.m_PasswordLabel.Text = "Password:";
            // 
            // m_HorizontalDivider
            // 
            this.m_HorizontalDivider.BackColor = System.Drawing.SystemColors.Control;
            this.m_HorizontalDivider.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.m_HorizontalDivider.ForeColor = System.Drawing.SystemColors.Control;
            this.m_HorizontalDivider.Location = new System.Drawing.Point(15, 111);
            this.m_HorizontalDivider.Name = "m_HorizontalDivider";
            this.m_HorizontalDivider.Size = new System.Drawing.Size(375, 2);
            this.m_HorizontalDivider.TabIndex = 0;
            // 
            // m_OKButton
            // 
            this.m_OKButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.m_OKButton.Location = new System.Drawing.Point(231, 120);
            this.m_OKButton.Name = "m_OKButton";
            this.m_OKButton.Size = new System.Drawing.Size(75, 23);
            this.m_OKButton.TabIndex = 2;
            this.m_OKButton.Text = "&OK";
            this.m_OKButton.UseVisualStyleBackColor = true;
            this.m_OKButton.Click += new System.EventHandler(this.m_OKButton_Click);
            // 
            // m_CancelButton
            // 
            this.m_CancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.m_CancelButton.Location = new System.Drawing.Point(312, 120);
            this.m_CancelButton.Name = "m_CancelButton";
            this.m_CancelButton.Size = new System.Drawing.Size(75, 23);
            this.m_CancelButton.TabIndex = 3;
            this.m_CancelButton.Text = "&Cancel";
            this.m_CancelButton.UseVisualStyleBackColor = true;
            // 
            // m_UsersEmailAddressText
            // 
            this.m_UsersEmailAddressText.AutoSize = true;
            this.m_UsersEmailAddressText.Location = new System.Drawing.Point(126, 43);
            this.m_UsersEmailAddressText.Name = "m_UsersEmailAddressText";
            this.m_UsersEmailAddressText.Size = new System.Drawing.Size(85, 13);
            this.m_UsersEmailAddressText.TabIndex = 0;
            this.m_UsersEmailAddressText.Text = "<Email Address>";
            // 
            // m_PasswordTextBox
            // 
            this.m_PasswordTextBox.Location = new System.Drawing.Point(129, 69);
            this.m_PasswordTextBox.MaxLength = 100;
            this.m_PasswordTextBox.Name = "m_PasswordTextBox";
            this.m_PasswordTextBox.PasswordChar = '*';
            this.m_PasswordTextBox.Size = new System.Drawing.Size(258, 20);
            this.m_PasswordTextBox.TabIndex = 1;
            // 
            // EmailLogin
            // 
            this.AcceptButton = this.m_OKButton;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(399, 149);
            this.Controls.Add(this.m_PasswordTextBox);
            this.Controls.Add(this.m_UsersEmailAddressText);
            this.Controls.Add(this.m_CancelButton);
            this.Controls.Add(this.m_OKButton);
            this.Controls.Add(this.m_HorizontalDivider);
            this.Controls.Add(this.m_PasswordLabel);
            this.Controls.Add(this.m_EmailAddressLabel);
            this.Controls.Add(this.m_EnterPasswordLabel);
            this.Name = "EmailLogin";
            this.Text = "Sage 50";
            this.Controls.SetChildIndex(this.m_EnterPasswordLabel, 0);
            this.Controls.SetChildIndex(this.m_EmailAddressLabel, 0);
            this.Controls.SetChildIndex(this.m_PasswordLabel, 0);
            this.Controls.SetChildIndex(this.m_HorizontalDivider, 0);
            this.Controls.SetChildIndex(this.m_OKButton, 0);
            this.Controls.SetChildIndex(this.m_CancelButton, 0);
            this.Controls.SetChildIndex(this.m_UsersEmailAddressText, 0);
            this.Controls.SetChildIndex(this.m_PasswordTextBox, 0);
            this.Controls.SetChildIndex(this.m_advisorNotificationIcon, 0);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Label m_EnterPasswordLabel;
        private System.Windows.Forms.Label m_EmailAddressLabel;
        private System.Windows.Forms.Label m_PasswordLabel;
        private System.Windows.Forms.Label m_HorizontalDivider;
        private System.Windows.Forms.Button m_OKButton;
        private System.Windows.Forms.Button m_CancelButton;
        private System.Windows.Forms.Label m_UsersEmailAddressText;
        private System.Windows.Forms.TextBox m_PasswordTextBox;
    }
}
