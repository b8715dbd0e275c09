namespace Sage.Zenvato.UI.Users.UserControls
{
    partial class CloudCollaborationPausedControl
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
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CloudCollaborationPausedControl));
            this.ResumeStopPanel = new System.Windows.Forms.Panel();
            this.ResumePlayIcon = new System.Windows.Forms.PictureBox();
            this.StopShareLink = new System.Windows.Forms.LinkLabel();
            this.ResumeShareLink = new System.Windows.Forms.LinkLabel();
            this.ResumeTip = new System.Windows.Forms.ToolTip(this.components);
            this.StopTip = new System.Windows.Forms.ToolTip(this.components);
            this.ResumeStopPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ResumePlayIcon)).BeginInit();
            this.SuspendLayout();
            // 
            // ResumeStopPanel
            // 
            this.ResumeStopPanel.Controls.Add(this.ResumePlayIcon);
            this.ResumeStopPanel.Controls.Add(this.StopShareLink);
            this.ResumeStopPanel.Controls.Add(this.ResumeShareLink);
            this.ResumeStopPanel.Location = new System.Drawing.Point(3, 6);
            this.ResumeStopPanel.Name = "ResumeStopPanel";
            this.ResumeStopPanel.Size = new System.Drawing.Size(296, 49);
            this.ResumeStopPanel.TabIndex = 0;
            // 
            // ResumePlayIcon
            // 
            this.ResumePlayIcon.Image = ((System.Drawing.Image)(resources.GetObject("ResumePlayIcon.Image")));
            this.ResumePlayIcon.Location = new System.Drawing.Point(5, 24);
            this.ResumePlayIcon.Name = "ResumePlayIcon";
            this.ResumePlayIcon.Size = new System.Drawing.Size(26, 26);
            this.ResumePlayIcon.TabIndex = 2;
            this.ResumePlayIcon.TabStop = false;
            // 
            // StopShareLink
            // 
            this.StopShareLink.ActiveLinkColor = System.Drawing.Color.FromArgb(0,128,93);
            this.StopShareLink.AutoSize = true;
            this.StopShareLink.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.StopShareLink.LinkColor = System.Drawing.Color.FromArgb(0, 128, 93);
            this.StopShareLink.Location = new System.Drawing.Point(176, 23);
            this.StopShareLink.Name = "StopShareLink";
            this.StopShareLink.Size = new System.Drawing.Size(114, 25);
            this.StopShareLink.TabIndex = 1;
            this.StopShareLink.TabStop = true;
            this.StopShareLink.Text = "Stop Sharing";
            this.StopTip.SetToolTip(this.StopShareLink, "Stop sharing to remove\r\nremote access to the\r\ncompany. Other users will no\r\nlon" +
        "ger be able to connect to\r\nor download company data.");
            this.StopShareLink.VisitedLinkColor = System.Drawing.Color.FromArgb(0, 128, 93);
            this.StopShareLink.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.StopShareLink_LinkClicked);
            // 
            // ResumeShareLink
            // 
            this.ResumeShareLink.ActiveLinkColor = System.Drawing.Color.FromArgb(0, 128, 93);
            this.ResumeShareLink.AutoSize = true;
            this.ResumeShareLink.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ResumeShareLink.LinkColor = System.Drawing.Color.FromArgb(0, 128, 93);
            this.ResumeShareLink.Location = new System.Drawing.Point(33, 23);
            this.ResumeShareLink.Name = "ResumeShareLink";
            this.ResumeShareLink.Size = new System.Drawing.Size(139, 25);
            this.ResumeShareLink.TabIndex = 0;
            this.ResumeShareLink.TabStop = true;
            this.ResumeShareLink.Text = "Resume Sharing";
            this.ResumeTip.SetToolTip(this.ResumeShareLink, "Resume sharing to \r\nallow remote access \r\nto the company. ");
            this.ResumeShareLink.VisitedLinkColor = System.Drawing.Color.FromArgb(0, 128, 93);
            this.ResumeShareLink.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.ResumeShareLink_LinkClicked);
            // 
            // CloudCollaborationPausedControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(9F, 20F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.ResumeStopPanel);
            this.Name = "CloudCollaborationPausedControl";
            this.Size = new System.Drawing.Size(714, 52);
            this.ResumeStopPanel.ResumeLayout(false);
            this.ResumeStopPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ResumePlayIcon)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Panel ResumeStopPanel;
        private System.Windows.Forms.LinkLabel StopShareLink;
        private System.Windows.Forms.LinkLabel ResumeShareLink;
        private System.Windows.Forms.PictureBox ResumePlayIcon;
        private System.Windows.Forms.ToolTip StopTip;
        private System.Windows.Forms.ToolTip ResumeTip;
    }
}
