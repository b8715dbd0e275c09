namespace Sage.Zenvato.CloudServices.PaymentCloud
{
	partial class ManageCloudInvoicingDialog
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

		private void InitializeComponent()
		{
			this.m_infoLabel = new System.Windows.Forms.Label();
			this.m_divider = new System.Windows.Forms.Label();
			this.m_viewDetailsLinkLabel = new Sage.Zenvato.UI.Controls.MetroLinkLabel();
			this.m_modifyAcctLink = new Sage.Zenvato.UI.Controls.MetroLinkLabel();
			this.m_closeButton = new Sage.Zenvato.UI.Controls.MetroButton();
			this.m_disconnectLink = new Sage.Zenvato.UI.Controls.MetroLinkLabel();
			this.m_switchServiceLink = new Sage.Zenvato.UI.Controls.MetroLinkLabel();
			this.m_servicePanel = new Sage.Zenvato.UI.Controls.ZenvatoPanel();
			this.m_glAccountName = new System.Windows.Forms.Label();
			this.m_glAccountLabel = new System.Windows.Forms.Label();
			this.m_manageServiceButton = new Sage.Zenvato.UI.Controls.MetroButton();
			this.m_statusType = new System.Windows.Forms.Label();
			this.m_statusLabel = new System.Windows.Forms.Label();
			this.m_serviceType = new System.Windows.Forms.Label();
			this.m_serviceLabel = new System.Windows.Forms.Label();
			this.m_servicePanel.SuspendLayout();
			this.SuspendLayout();
			// 
			// m_advisorNotificationIcon
			// 
			this.m_advisorNotificationIcon.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.m_advisorNotificationIcon.Location = new System.Drawing.Point(283, 31);
			this.m_advisorNotificationIcon.Size = new System.Drawing.Size(19, 18);
			// 
			// m_infoLabel
			// 
			this.m_infoLabel.Location = new System.Drawing.Point(12, 9);
			this.m_infoLabel.Name = "m_infoLabel";
			this.m_infoLabel.Size = new System.Drawing.Size(473, 19);
			this.m_infoLabel.TabIndex = 1;
			this.m_infoLabel.Text = "Some Text";
			// 
			// m_divider
			// 
			this.m_divider.Location = new System.Drawing.Point(0, 225);
			this.m_divider.Name = "m_divider";
			this.m_divider.Size = new System.Drawing.Size(511, 1);
			this.m_divider.TabIndex = 9;
			// 
			// m_viewDetailsLinkLabel
			// 
			this.m_viewDetailsLinkLabel.AutoSize = true;
			this.m_viewDetailsLinkLabel.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
			this.m_viewDetailsLinkLabel.Location = new System.Drawing.Point(15, 242);
			this.m_viewDetailsLinkLabel.Name = "m_viewDetailsLinkLabel";
			this.m_viewDetailsLinkLabel.Size = new System.Drawing.Size(75, 15);
			this.m_viewDetailsLinkLabel.TabIndex = 6;
			this.m_viewDetailsLinkLabel.TabStop = true;
			this.m_viewDetailsLinkLabel.Text = "Manual Sync";
			this.m_viewDetailsLinkLabel.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.m_viewDetailsLinkLabel_LinkClicked);
			// 
			// m_modifyAcctLink
			// 
			this.m_modifyAcctLink.AutoSize = true;
			this.m_modifyAcctLink.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
			this.m_modifyAcctLink.Location = new System.Drawing.Point(15, 198);
			this.m_modifyAcctLink.Name = "m_modifyAcctLink";
			this.m_modifyAcctLink.Size = new System.Drawing.Size(61, 15);
			this.m_modifyAcctLink.TabIndex = 11;
			this.m_modifyAcctLink.TabStop = true;
			this.m_modifyAcctLink.Text = "Some Text";
			this.m_modifyAcctLink.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.m_modifyAcctLink_LinkClicked);
			// 
			// m_closeButton
			// 
			this.m_closeButton.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.m_closeButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.m_closeButton.Location = new System.Drawing.Point(398, 238);
			this.m_closeButton.Name = "m_closeButton";
			this.m_closeButton.Size = new System.Drawing.Size(87, 26);
			this.m_closeButton.TabIndex = 10;
			this.m_closeButton.Text = "Some Text";
			this.m_closeButton.UseVisualStyleBackColor = true;
			// 
			// m_disconnectLink
			// 
			this.m_disconnectLink.AutoSize = true;
			this.m_disconnectLink.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
			this.m_disconnectLink.Location = new System.Drawing.Point(395, 198);
			this.m_disconnectLink.Name = "m_disconnectLink";
			this.m_disconnectLink.Size = new System.Drawing.Size(61, 15);
			this.m_disconnectLink.TabIndex = 8;
			this.m_disconnectLink.TabStop = true;
			this.m_disconnectLink.Text = "Some Text";
			this.m_disconnectLink.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.m_disconnectLink_LinkClicked);
			// 
			// m_switchServiceLink
			// 
			this.m_switchServiceLink.AutoSize = true;
			this.m_switchServiceLink.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
			this.m_switchServiceLink.Location = new System.Drawing.Point(201, 198);
			this.m_switchServiceLink.Name = "m_switchServiceLink";
			this.m_switchServiceLink.Size = new System.Drawing.Size(61, 15);
			this.m_switchServiceLink.TabIndex = 7;
			this.m_switchServiceLink.TabStop = true;
			this.m_switchServiceLink.Text = "Some Text";
			this.m_switchServiceLink.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.m_switchServiceLink_LinkClicked);
			// 
			// m_servicePanel
			// 
			this.m_servicePanel.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(172)))), ((int)(((byte)(175)))), ((int)(((byte)(146)))));
			this.m_servicePanel.Controls.Add(this.m_glAccountName);
			this.m_servicePanel.Controls.Add(this.m_glAccountLabel);
			this.m_servicePanel.Controls.Add(this.m_manageServiceButton);
			this.m_servicePanel.Controls.Add(this.m_statusType);
			this.m_servicePanel.Controls.Add(this.m_statusLabel);
			this.m_servicePanel.Controls.Add(this.m_serviceType);
			this.m_servicePanel.Controls.Add(this.m_serviceLabel);
			this.m_servicePanel.Location = new System.Drawing.Point(18, 45);
			this.m_servicePanel.Name = "m_servicePanel";
			this.m_servicePanel.Size = new System.Drawing.Size(467, 145);
			this.m_servicePanel.TabIndex = 2;
			// 
			// m_glAccountName
			// 
			this.m_glAccountName.AutoSize = true;
			this.m_glAccountName.Location = new System.Drawing.Point(114, 62);
			this.m_glAccountName.Name = "m_glAccountName";
			this.m_glAccountName.Size = new System.Drawing.Size(61, 15);
			this.m_glAccountName.TabIndex = 9;
			this.m_glAccountName.Text = "Some Text";
			// 
			// m_glAccountLabel
			// 
			this.m_glAccountLabel.AutoSize = true;
			this.m_glAccountLabel.Location = new System.Drawing.Point(12, 62);
			this.m_glAccountLabel.Name = "m_glAccountLabel";
			this.m_glAccountLabel.Size = new System.Drawing.Size(61, 15);
			this.m_glAccountLabel.TabIndex = 8;
			this.m_glAccountLabel.Text = "Some Text";
			// 
			// m_manageServiceButton
			// 
			this.m_manageServiceButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.m_manageServiceButton.Location = new System.Drawing.Point(17, 90);
			this.m_manageServiceButton.Name = "m_manageServiceButton";
			this.m_manageServiceButton.Size = new System.Drawing.Size(190, 34);
			this.m_manageServiceButton.TabIndex = 7;
			this.m_manageServiceButton.Text = "Some Text";
			this.m_manageServiceButton.UseVisualStyleBackColor = true;
			this.m_manageServiceButton.Click += new System.EventHandler(this.m_manageServiceButton_Click);
			// 
			// m_statusType
			// 
			this.m_statusType.AutoSize = true;
			this.m_statusType.Location = new System.Drawing.Point(114, 35);
			this.m_statusType.Name = "m_statusType";
			this.m_statusType.Size = new System.Drawing.Size(61, 15);
			this.m_statusType.TabIndex = 5;
			this.m_statusType.Text = "Some Text";
			// 
			// m_statusLabel
			// 
			this.m_statusLabel.AutoSize = true;
			this.m_statusLabel.Location = new System.Drawing.Point(12, 35);
			this.m_statusLabel.Name = "m_statusLabel";
			this.m_statusLabel.Size = new System.Drawing.Size(61, 15);
			this.m_statusLabel.TabIndex = 4;
			this.m_statusLabel.Text = "Some Text";
			// 
			// m_serviceType
			// 
			this.m_serviceType.AutoSize = true;
			this.m_serviceType.Location = new System.Drawing.Point(114, 10);
			this.m_serviceType.Name = "m_serviceType";
			this.m_serviceType.Size = new System.Drawing.Size(61, 15);
			this.m_serviceType.TabIndex = 3;
			this.m_serviceType.Text = "Some Text";
			// 
			// m_serviceLabel
			// 
			this.m_serviceLabel.AutoSize = true;
			this.m_serviceLabel.Location = new System.Drawing.Point(12, 10);
			this.m_serviceLabel.Name = "m_serviceLabel";
			this.m_serviceLabel.Size = new System.Drawing.Size(61, 15);
			this.m_serviceLabel.TabIndex = 2;
			this.m_serviceLabel.Text = "Some Text";
			// 
			// ManageCloudInvoicingDialog
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.Color.White;
			this.ClientSize = new System.Drawing.Size(507, 291);
			this.Controls.Add(this.m_viewDetailsLinkLabel);
			this.Controls.Add(this.m_modifyAcctLink);
			this.Controls.Add(this.m_closeButton);
			this.Controls.Add(this.m_divider);
			this.Controls.Add(this.m_disconnectLink);
			this.Controls.Add(this.m_switchServiceLink);
			this.Controls.Add(this.m_servicePanel);
			this.Controls.Add(this.m_infoLabel);
			this.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.Name = "ManageCloudInvoicingDialog";
			this.Text = "Some Text";
			this.Controls.SetChildIndex(this.m_infoLabel, 0);
			this.Controls.SetChildIndex(this.m_servicePanel, 0);
			this.Controls.SetChildIndex(this.m_switchServiceLink, 0);
			this.Controls.SetChildIndex(this.m_disconnectLink, 0);
			this.Controls.SetChildIndex(this.m_divider, 0);
			this.Controls.SetChildIndex(this.m_closeButton, 0);
			this.Controls.SetChildIndex(this.m_modifyAcctLink, 0);
			this.Controls.SetChildIndex(this.m_viewDetailsLinkLabel, 0);
			this.Controls.SetChildIndex(this.m_advisorNotificationIcon, 0);
			this.m_servicePanel.ResumeLayout(false);
			this.m_servicePanel.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		private System.Windows.Forms.Label m_infoLabel;
		private Sage.Zenvato.UI.Controls.ZenvatoPanel m_servicePanel;
		private Sage.Zenvato.UI.Controls.MetroButton m_manageServiceButton;
		private Sage.Zenvato.UI.Controls.MetroLinkLabel m_viewDetailsLinkLabel;
		private System.Windows.Forms.Label m_statusType;
		private System.Windows.Forms.Label m_statusLabel;
		private System.Windows.Forms.Label m_serviceType;
		private System.Windows.Forms.Label m_serviceLabel;
		private Sage.Zenvato.UI.Controls.MetroLinkLabel m_switchServiceLink;
		private Sage.Zenvato.UI.Controls.MetroLinkLabel m_disconnectLink;
		private System.Windows.Forms.Label m_divider;
		private Sage.Zenvato.UI.Controls.MetroButton m_closeButton;
		private Sage.Zenvato.UI.Controls.MetroLinkLabel m_modifyAcctLink;
		private System.Windows.Forms.Label m_glAccountName;
		private System.Windows.Forms.Label m_glAccountLabel;
	}
}
