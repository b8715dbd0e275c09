/*
 * Shows a fixed-size, screen-centred wait window whose only content is a label saying a Sage Drive
 * company is opening. It has no buttons and no control box, so the user has no button to dismiss
 * it and closing it is left to the code that shows it.
 */
using System.Windows.Forms;

namespace Sage.Zenvato.UI.SageDrive
{
    public class DownloadFromSageDriveMessage : Form
    {
        private System.ComponentModel.IContainer components;
        private Label DownloadingMessageLabel;

        public DownloadFromSageDriveMessage()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Components are released only on an explicit dispose; a finalizer call (disposing
            // false) goes straight to the base.
            if (disposing)
            {   
                if (components != null)
                {
                    components.Dispose();
                }
            }

            base.Dispose( disposing );
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.DownloadingMessageLabel = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // DownloadingMessageLabel
            // 
            this.DownloadingMessageLabel.AutoSize = true;
            this.DownloadingMessageLabel.Font = new System.Drawing.Font("Tahoma", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.DownloadingMessageLabel.Location = new System.Drawing.Point(43, 34);
            this.DownloadingMessageLabel.Name = "DownloadingMessageLabel";
            this.DownloadingMessageLabel.Size = new System.Drawing.Size(300, 18);
            this.DownloadingMessageLabel.TabIndex = 0;
            this.DownloadingMessageLabel.Text = "Opening a Sage Drive company. Please wait.";
            // 
            // DownloadFromSageDriveMessage
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(390, 98);
            this.ControlBox = false;
            this.Controls.Add(this.DownloadingMessageLabel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Name = "DownloadFromSageDriveMessage";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Sage 50";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
