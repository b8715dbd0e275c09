namespace Sage.Zenvato.SageNetwork.UI.SetupWizard
{
    partial class ConnectingProgressWindow
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.m_ProgressSquares = new System.Windows.Forms.Panel();
            this.cloudWait1 = new Sage.Zenvato.UI.Controls.CloudOnboarding.CloudWait();
            this.m_ConnectTitleLabel = new System.Windows.Forms.Label();
            this.m_ProgressSquares.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_ProgressSquares
            // 
            this.m_ProgressSquares.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_ProgressSquares.BackColor = System.Drawing.Color.White;
            this.m_ProgressSquares.Controls.Add(this.cloudWait1);
            this.m_ProgressSquares.Controls.Add(this.m_ConnectTitleLabel);
            this.m_ProgressSquares.Location = new System.Drawing.Point(33, 40);
            this.m_ProgressSquares.Name = "m_ProgressSquares";
            this.m_ProgressSquares.Size = new System.Drawing.Size(720, 555);
            this.m_ProgressSquares.TabIndex = 0;
            // 
            // cloudWait1
            // 
            this.cloudWait1.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.cloudWait1.BackColor = System.Drawing.Color.Transparent;
            this.cloudWait1.Location = new System.Drawing.Point(339, 171);
            this.cloudWait1.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.cloudWait1.Name = "cloudWait1";
            this.cloudWait1.Size = new System.Drawing.Size(48, 18);
            this.cloudWait1.TabIndex = 14;
            // 
            // m_ConnectTitleLabel
            // 
            this.m_ConnectTitleLabel.AutoSize = true;
            this.m_ConnectTitleLabel.BackColor = System.Drawing.Color.Transparent;
            this.m_ConnectTitleLabel.Font = new System.Drawing.Font("Segoe UI", 14.25F, System.Drawing.FontStyle.Bold);
            this.m_ConnectTitleLabel.Location = new System.Drawing.Point(30, 35);
            this.m_ConnectTitleLabel.Name = "m_ConnectTitleLabel";
            this.m_ConnectTitleLabel.Size = new System.Drawing.Size(411, 25);
            this.m_ConnectTitleLabel.TabIndex = 12;
            this.m_ConnectTitleLabel.Text = "Connecting company, you may need to log in to your Sage account...";
            // 
            // ConnectingProgressWindow
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.m_ProgressSquares);
            this.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Name = "ConnectingProgressWindow";
            this.Size = new System.Drawing.Size(784, 639);
            this.m_ProgressSquares.ResumeLayout(false);
            this.m_ProgressSquares.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Panel m_ProgressSquares;
        private System.Windows.Forms.Label m_ConnectTitleLabel;
        private Sage.Zenvato.UI.Controls.CloudOnboarding.CloudWait cloudWait1;
    }
}
