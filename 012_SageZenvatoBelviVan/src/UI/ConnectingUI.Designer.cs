namespace Sage.Zenvato.BelviVan.UI
{
    partial class ConnectingUI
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
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.m_messageLabel = new System.Windows.Forms.Label();
            this.m_spinnerPictureBox = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.m_spinnerPictureBox)).BeginInit();
            this.SuspendLayout();
            // 
            // m_advisorNotificationIcon
            // 
            this.m_advisorNotificationIcon.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.m_advisorNotificationIcon.Location = new System.Drawing.Point(319, 31);
            // 
            // m_messageLabel
            // 
            this.m_messageLabel.AutoSize = true;
            this.m_messageLabel.Font = new System.Drawing.Font("Tahoma", 9.75F);
            this.m_messageLabel.Location = new System.Drawing.Point(50, 15);
            this.m_messageLabel.Margin = new System.Windows.Forms.Padding(2);
            this.m_messageLabel.Name = "m_messageLabel";
            this.m_messageLabel.Size = new System.Drawing.Size(482, 16);
            this.m_messageLabel.TabIndex = 3;
            this.m_messageLabel.Text = "Please wait while Ledger Desktop attempts to connect to Ledger Online.";
            // 
            // m_spinnerPictureBox
            // 
            this.m_spinnerPictureBox.ErrorImage = null;
            this.m_spinnerPictureBox.Image = global::Sage.Zenvato.BelviVan.Properties.Images.spinner_green;
            this.m_spinnerPictureBox.InitialImage = null;
            this.m_spinnerPictureBox.Location = new System.Drawing.Point(15, 15);
            this.m_spinnerPictureBox.Margin = new System.Windows.Forms.Padding(2);
            this.m_spinnerPictureBox.Name = "m_spinnerPictureBox";
            this.m_spinnerPictureBox.Size = new System.Drawing.Size(16, 16);
            this.m_spinnerPictureBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.m_spinnerPictureBox.TabIndex = 0;
            this.m_spinnerPictureBox.TabStop = false;
            this.m_spinnerPictureBox.WaitOnLoad = true;
            // 
            // ConnectingUI
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Window;
            this.ClientSize = new System.Drawing.Size(543, 100);
            this.Controls.Add(this.m_messageLabel);
            this.Controls.Add(this.m_spinnerPictureBox);
            this.Font = new System.Drawing.Font("Tahoma", 9.75F);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Margin = new System.Windows.Forms.Padding(2);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ConnectingUI";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Connecting to Ledger Online";
            this.Controls.SetChildIndex(this.m_spinnerPictureBox, 0);
            this.Controls.SetChildIndex(this.m_messageLabel, 0);
            this.Controls.SetChildIndex(this.m_advisorNotificationIcon, 0);
            ((System.ComponentModel.ISupportInitialize)(this.m_spinnerPictureBox)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Label m_messageLabel;
        private System.Windows.Forms.PictureBox m_spinnerPictureBox;
    }
}
