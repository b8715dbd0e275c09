namespace Sage.QUATATRA.Notifications.Client.WinForms
{
    partial class NotificationPopup
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.pnContent = new System.Windows.Forms.Panel();
            this.pbContextMenu = new System.Windows.Forms.PictureBox();
            this.pbClose = new System.Windows.Forms.PictureBox();
            this.lbText = new System.Windows.Forms.Label();
            this.lbSubject = new System.Windows.Forms.Label();
            this.llbLearnMore = new System.Windows.Forms.LinkLabel();
            this.pnColor = new System.Windows.Forms.Panel();
            this.pbIcon = new System.Windows.Forms.PictureBox();
            this.pnContent.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbContextMenu)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbClose)).BeginInit();
            this.pnColor.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbIcon)).BeginInit();
            this.SuspendLayout();
            // 
            // pnContent
            // 
            this.pnContent.AllowDrop = true;
            this.pnContent.BackColor = System.Drawing.SystemColors.Control;
            this.pnContent.Controls.Add(this.pbContextMenu);
            this.pnContent.Controls.Add(this.pbClose);
            this.pnContent.Controls.Add(this.lbText);
            this.pnContent.Controls.Add(this.lbSubject);
            this.pnContent.Controls.Add(this.llbLearnMore);
            this.pnContent.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnContent.Location = new System.Drawing.Point(2, 2);
            this.pnContent.Name = "pnContent";
            this.pnContent.Padding = new System.Windows.Forms.Padding(2);
            this.pnContent.Size = new System.Drawing.Size(656, 91);
            this.pnContent.TabIndex = 0;
            // 
            // pbContextMenu
            // 
            this.pbContextMenu.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.pbContextMenu.Cursor = System.Windows.Forms.Cursors.Hand;
            this.pbContextMenu.Location = new System.Drawing.Point(628, 71);
            this.pbContextMenu.Name = "pbContextMenu";
            this.pbContextMenu.Size = new System.Drawing.Size(19, 6);
            this.pbContextMenu.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.pbContextMenu.TabIndex = 6;
            this.pbContextMenu.TabStop = false;
            this.pbContextMenu.Click += new System.EventHandler(this.pbContextMenu_Click);
            // 
            // pbClose
            // 
            this.pbClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.pbClose.BackColor = System.Drawing.SystemColors.Control;
            this.pbClose.Cursor = System.Windows.Forms.Cursors.Hand;
            this.pbClose.Location = new System.Drawing.Point(628, 12);
            this.pbClose.Name = "pbClose";
            this.pbClose.Size = new System.Drawing.Size(12, 12);
            this.pbClose.TabIndex = 5;
            this.pbClose.TabStop = false;
            this.pbClose.Click += new System.EventHandler(this.pbClose_Click);
            // 
            // lbText
            // 
            this.lbText.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lbText.AutoSize = true;
            this.lbText.Location = new System.Drawing.Point(51, 30);
            this.lbText.Name = "lbText";
            this.lbText.Size = new System.Drawing.Size(181, 13);
            this.lbText.TabIndex = 3;
            this.lbText.Text = "This is where the message text goes.";
            // 
            // lbSubject
            // 
            this.lbSubject.AutoSize = true;
            this.lbSubject.Location = new System.Drawing.Point(51, 11);
            this.lbSubject.Name = "lbSubject";
            this.lbSubject.Size = new System.Drawing.Size(43, 13);
            this.lbSubject.TabIndex = 2;
            this.lbSubject.Text = "Subject";
            // 
            // llbLearnMore
            // 
            this.llbLearnMore.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.llbLearnMore.AutoSize = true;
            this.llbLearnMore.LinkColor = System.Drawing.Color.FromArgb(255, 128, 0);
            this.llbLearnMore.Location = new System.Drawing.Point(51, 52);
            this.llbLearnMore.Name = "llbLearnMore";
            this.llbLearnMore.Size = new System.Drawing.Size(60, 13);
            this.llbLearnMore.TabIndex = 1;
            this.llbLearnMore.TabStop = true;
            this.llbLearnMore.Text = "Learn more";
            this.llbLearnMore.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.llbLearnMore_LinkClicked);
            // 
            // pnColor
            // 
            this.pnColor.BackColor = System.Drawing.SystemColors.GrayText;
            this.pnColor.Controls.Add(this.pbIcon);
            this.pnColor.Dock = System.Windows.Forms.DockStyle.Left;
            this.pnColor.Location = new System.Drawing.Point(2, 2);
            this.pnColor.Name = "pnColor";
            this.pnColor.Size = new System.Drawing.Size(35, 91);
            this.pnColor.TabIndex = 0;
            // 
            // pbIcon
            // 
            this.pbIcon.BackColor = System.Drawing.SystemColors.Control;
            this.pbIcon.Location = new System.Drawing.Point(5, 30);
            this.pbIcon.Name = "pbIcon";
            this.pbIcon.Size = new System.Drawing.Size(24, 24);
            this.pbIcon.TabIndex = 0;
            this.pbIcon.TabStop = false;
            // 
            // NotificationPopup
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.SystemColors.GrayText;
            this.Controls.Add(this.pnColor);
            this.Controls.Add(this.pnContent);
            this.Name = "NotificationPopup";
            this.Padding = new System.Windows.Forms.Padding(2);
            this.Size = new System.Drawing.Size(660, 95);
            this.pnContent.ResumeLayout(false);
            this.pnContent.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbContextMenu)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbClose)).EndInit();
            this.pnColor.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pbIcon)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Panel pnContent;
        private System.Windows.Forms.Panel pnColor;
        private System.Windows.Forms.PictureBox pbIcon;
        private System.Windows.Forms.LinkLabel llbLearnMore;
        private System.Windows.Forms.Label lbSubject;
        private System.Windows.Forms.Label lbText;
        private System.Windows.Forms.PictureBox pbClose;
        private System.Windows.Forms.PictureBox pbContextMenu;
    }
}
