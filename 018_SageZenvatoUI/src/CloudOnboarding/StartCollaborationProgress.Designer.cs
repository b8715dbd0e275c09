namespace Sage.Zenvato.UI.CloudOnboarding
{
    partial class StartCollaborationProgress
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose( bool disposing )
        {
            if ( disposing && (components != null) )
            {
                components.Dispose();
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
            this.label1 = new System.Windows.Forms.Label();
            this.progressBar1 = new System.Windows.Forms.ProgressBar();
            this.m_ProcessingLabel = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // m_advisorNotificationIcon
            // 
            this.m_advisorNotificationIcon.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.m_advisorNotificationIcon.Location = new System.Drawing.Point( 315, 31 );
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point( 92, 31 );
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size( 353, 17 );
            this.label1.TabIndex = 0;
            this.label1.Text = "Please wait while we setup your company for collaboration.";
            // 
            // progressBar1
            // 
            this.progressBar1.Location = new System.Drawing.Point( 95, 98 );
            this.progressBar1.Margin = new System.Windows.Forms.Padding( 3, 4, 3, 4 );
            this.progressBar1.Name = "progressBar1";
            this.progressBar1.Size = new System.Drawing.Size( 351, 30 );
            this.progressBar1.Style = System.Windows.Forms.ProgressBarStyle.Marquee;
            this.progressBar1.TabIndex = 1;
            // 
            // m_ProcessingLabel
            // 
            this.m_ProcessingLabel.AutoSize = true;
            this.m_ProcessingLabel.Location = new System.Drawing.Point( 140, 140 );
            this.m_ProcessingLabel.Name = "m_ProcessingLabel";
            this.m_ProcessingLabel.Size = new System.Drawing.Size( 0, 17 );
            this.m_ProcessingLabel.TabIndex = 2;
            // 
            // StartCollaborationProgress
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF( 7F, 17F );
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb( ((int)(((byte)(242)))), ((int)(((byte)(245)))), ((int)(((byte)(246)))) );
            this.ClientSize = new System.Drawing.Size( 539, 166 );
            this.ControlBox = false;
            this.Controls.Add( this.m_ProcessingLabel );
            this.Controls.Add( this.progressBar1 );
            this.Controls.Add( this.label1 );
            this.Font = new System.Drawing.Font( "Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)) );
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Margin = new System.Windows.Forms.Padding( 3, 4, 3, 4 );
            this.Name = "StartCollaborationProgress";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Processing Collaboration";
            this.Controls.SetChildIndex(this.label1, 0);
            this.Controls.SetChildIndex(this.progressBar1, 0);
            this.Controls.SetChildIndex(this.m_ProcessingLabel, 0);
            this.Controls.SetChildIndex(this.m_advisorNotificationIcon, 0);
            this.ResumeLayout( false );
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ProgressBar progressBar1;
        private System.Windows.Forms.Label m_ProcessingLabel;
    }
}
