namespace Sage.QUATATRA.Notifications.Client.WinForms
{
    partial class NotificationPopupContainer
    {
        private System.Windows.Forms.Panel m_contentpanel;

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(NotificationPopupContainer));
            this._IconImageList = new System.Windows.Forms.ImageList(this.components);
            this.m_contentpanel = new System.Windows.Forms.Panel();
            this._IconClose = new System.Windows.Forms.ImageList(this.components);
            this._IconContextMenu = new System.Windows.Forms.ImageList(this.components);
            this.cxtMnuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem2 = new System.Windows.Forms.ToolStripMenuItem();
            this.cxtMnuStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // _IconImageList
            // 
            this._IconImageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("_IconImageList.ImageStream")));
            this._IconImageList.TransparentColor = System.Drawing.Color.Transparent;
            this._IconImageList.Images.SetKeyName(0, "customer.png");
            this._IconImageList.Images.SetKeyName(1, "new_releases.png");
            this._IconImageList.Images.SetKeyName(2, "Newsletters.png");
            this._IconImageList.Images.SetKeyName(3, "promotions.png");
            this._IconImageList.Images.SetKeyName(4, "Renew.png");
            this._IconImageList.Images.SetKeyName(5, "Warning.png");
            // 
            // m_contentpanel
            // 
            this.m_contentpanel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_contentpanel.Location = new System.Drawing.Point(0, 0);
            this.m_contentpanel.Name = "m_contentpanel";
            this.m_contentpanel.Size = new System.Drawing.Size(542, 157);
            this.m_contentpanel.TabIndex = 0;
            this.m_contentpanel.ControlAdded += new System.Windows.Forms.ControlEventHandler(this.ContentPanel_ControlCountChanged);
            this.m_contentpanel.ControlRemoved += new System.Windows.Forms.ControlEventHandler(this.ContentPanel_ControlCountChanged);
            this.m_contentpanel.Layout += new System.Windows.Forms.LayoutEventHandler(this.m_contentpanel_Layout);
            // 
            // _IconClose
            // 
            this._IconClose.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("_IconClose.ImageStream")));
            this._IconClose.TransparentColor = System.Drawing.Color.Transparent;
            this._IconClose.Images.SetKeyName(0, "icon-cross-medium.png");
            // 
            // _IconContextMenu
            // 
            this._IconContextMenu.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("_IconContextMenu.ImageStream")));
            this._IconContextMenu.TransparentColor = System.Drawing.Color.Transparent;
            this._IconContextMenu.Images.SetKeyName(0, "context_menu.png");
            // 
            // cxtMnuStrip1
            // 
            this.cxtMnuStrip1.AllowDrop = true;
            this.cxtMnuStrip1.BackColor = System.Drawing.Color.DarkGreen;
            this.cxtMnuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItem1,
            this.toolStripMenuItem2});
            this.cxtMnuStrip1.Name = "cxtMnuStrip1";
            this.cxtMnuStrip1.ShowImageMargin = false;
            this.cxtMnuStrip1.Size = new System.Drawing.Size(205, 48);
            // 
            // toolStripMenuItem1
            // 
            this.toolStripMenuItem1.BackColor = System.Drawing.Color.DarkGreen;
            this.toolStripMenuItem1.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.toolStripMenuItem1.ForeColor = System.Drawing.Color.White;
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            this.toolStripMenuItem1.Size = new System.Drawing.Size(204, 22);
            this.toolStripMenuItem1.Text = "Turn off category notification";
            this.toolStripMenuItem1.Click += new System.EventHandler(this.contextMenuItem1_Click);
            // 
            // toolStripMenuItem2
            // 
            this.toolStripMenuItem2.BackColor = System.Drawing.Color.DarkGreen;
            this.toolStripMenuItem2.ForeColor = System.Drawing.Color.White;
            this.toolStripMenuItem2.Name = "toolStripMenuItem2";
            this.toolStripMenuItem2.Size = new System.Drawing.Size(204, 22);
            this.toolStripMenuItem2.Text = "View Preference";
            this.toolStripMenuItem2.Click += new System.EventHandler(this.contextMenuItem2_Click);
            // 
            // NotificationPopupContainer
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.m_contentpanel);
            this.Name = "NotificationPopupContainer";
            this.Size = new System.Drawing.Size(542, 157);
            this.cxtMnuStrip1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Control m_lastParent;
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.ImageList _IconImageList;
        private System.Windows.Forms.ImageList _IconClose;
        private System.Windows.Forms.ImageList _IconContextMenu;
        private System.Windows.Forms.ContextMenuStrip cxtMnuStrip1;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem2;
    }
}
