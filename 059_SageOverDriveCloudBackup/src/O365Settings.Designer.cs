namespace Sage.OverDrive.CloudBackup
{
	partial class O365Settings
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		private Sage.DALRONO.RALNONO.Framework.UI.Controls.SageToolTipController ToolTipController;

		private void InitializeComponent()
		{
			this.buttonSave = new System.Windows.Forms.Button();
			this.buttonCancel = new System.Windows.Forms.Button();
			this.m_TabControl = new Sage.Zenvato.UI.Controls.MetroTabControl();
			this.m_GeneralTab = new System.Windows.Forms.TabPage();
			this.groupBox4 = new System.Windows.Forms.GroupBox();
			this.pictureBoxWinLogo = new System.Windows.Forms.PictureBox();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.linkLabelSwitchAccount = new System.Windows.Forms.LinkLabel();
			this.label2 = new System.Windows.Forms.Label();
			this.labelUserId = new System.Windows.Forms.Label();
			this.label1 = new System.Windows.Forms.Label();
			this.groupBox2 = new System.Windows.Forms.GroupBox();
			this.comboBoxSyncInterval = new System.Windows.Forms.ComboBox();
			this.labelLastSynced = new System.Windows.Forms.Label();
			this.label5 = new System.Windows.Forms.Label();
			this.label3 = new System.Windows.Forms.Label();
			this.groupBox3 = new System.Windows.Forms.GroupBox();
			this.buttonSageBusCenter = new System.Windows.Forms.Button();
			this.label7 = new System.Windows.Forms.Label();
			this.m_DashboardTab = new System.Windows.Forms.TabPage();
			this.o365DashboardsPanel1 = new Sage.OverDrive.CloudBackup.O365DashboardsPanel();
			this.m_TabControl.SuspendLayout();
			this.m_GeneralTab.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.pictureBoxWinLogo)).BeginInit();
			this.groupBox1.SuspendLayout();
			this.groupBox2.SuspendLayout();
			this.groupBox3.SuspendLayout();
			this.m_DashboardTab.SuspendLayout();
			this.SuspendLayout();
			// 
			// buttonSave
			// 
			this.buttonSave.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.buttonSave.Location = new System.Drawing.Point(472, 583);
			this.buttonSave.Name = "buttonSave";
			this.buttonSave.Size = new System.Drawing.Size(75, 23);
			this.buttonSave.TabIndex = 4;
			this.buttonSave.Text = "Save";
			this.buttonSave.UseVisualStyleBackColor = true;
			this.buttonSave.Click += new System.EventHandler(this.buttonSave_Click);
			// 
			// buttonCancel
			// 
			this.buttonCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buttonCancel.Location = new System.Drawing.Point(563, 583);
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.Size = new System.Drawing.Size(75, 23);
			this.buttonCancel.TabIndex = 5;
			this.buttonCancel.Text = "Cancel";
			this.buttonCancel.UseVisualStyleBackColor = true;
			// 
			// m_TabControl
			// 
			this.m_TabControl.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
						| System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.m_TabControl.Controls.Add(this.m_GeneralTab);
			this.m_TabControl.Controls.Add(this.m_DashboardTab);
			this.m_TabControl.Font = new System.Drawing.Font("Segoe UI", 9F);
			this.m_TabControl.ItemSize = new System.Drawing.Size(1, 36);
			this.m_TabControl.Location = new System.Drawing.Point(1, 0);
			this.m_TabControl.Name = "m_TabControl";
			this.m_TabControl.SelectedIndex = 0;
			this.m_TabControl.Size = new System.Drawing.Size(788, 540);
			this.m_TabControl.TabIndex = 8;
			// 
			// m_GeneralTab
			// 
			this.m_GeneralTab.Controls.Add(this.groupBox4);
			this.m_GeneralTab.Controls.Add(this.pictureBoxWinLogo);
			this.m_GeneralTab.Controls.Add(this.groupBox1);
			this.m_GeneralTab.Controls.Add(this.groupBox2);
			this.m_GeneralTab.Controls.Add(this.groupBox3);
			this.m_GeneralTab.Location = new System.Drawing.Point(4, 40);
			this.m_GeneralTab.Name = "m_GeneralTab";
			this.m_GeneralTab.Padding = new System.Windows.Forms.Padding(3);
			this.m_GeneralTab.Size = new System.Drawing.Size(780, 496);
			this.m_GeneralTab.TabIndex = 0;
			this.m_GeneralTab.Text = "General";
			this.m_GeneralTab.UseVisualStyleBackColor = true;
			// 
			// groupBox4
			// 
			this.groupBox4.Location = new System.Drawing.Point(30, 442);
			this.groupBox4.Name = "groupBox4";
			this.groupBox4.Size = new System.Drawing.Size(501, 10);
			this.groupBox4.TabIndex = 10;
			this.groupBox4.TabStop = false;
			// 
			// pictureBoxWinLogo
			// 
			this.pictureBoxWinLogo.Location = new System.Drawing.Point(30, 19);
			this.pictureBoxWinLogo.Name = "pictureBoxWinLogo";
			this.pictureBoxWinLogo.Size = new System.Drawing.Size(100, 50);
			this.pictureBoxWinLogo.TabIndex = 11;
			this.pictureBoxWinLogo.TabStop = false;
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.linkLabelSwitchAccount);
			this.groupBox1.Controls.Add(this.label2);
			this.groupBox1.Controls.Add(this.labelUserId);
			this.groupBox1.Controls.Add(this.label1);
			this.groupBox1.Location = new System.Drawing.Point(30, 75);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(662, 100);
			this.groupBox1.TabIndex = 7;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "User";
			// 
			// linkLabelSwitchAccount
			// 
			this.linkLabelSwitchAccount.AutoSize = true;
			this.linkLabelSwitchAccount.Location = new System.Drawing.Point(143, 69);
			this.linkLabelSwitchAccount.Name = "linkLabelSwitchAccount";
			this.linkLabelSwitchAccount.Size = new System.Drawing.Size(90, 15);
			this.linkLabelSwitchAccount.TabIndex = 3;
			this.linkLabelSwitchAccount.TabStop = true;
			this.linkLabelSwitchAccount.Text = "Switch Account";
			this.linkLabelSwitchAccount.Click += new System.EventHandler(this.linkLabelSwitchAccount_LinkClicked);
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(10, 69);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(138, 15);
			this.label2.TabIndex = 2;
			this.label2.Text = "Not the correct account?";
			// 
			// labelUserId
			// 
			this.labelUserId.AutoSize = true;
			this.labelUserId.Location = new System.Drawing.Point(10, 37);
			this.labelUserId.Name = "labelUserId";
			this.labelUserId.Size = new System.Drawing.Size(211, 15);
			this.labelUserId.TabIndex = 1;
			this.labelUserId.Text = "user@tenant.example";
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(7, 20);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(73, 15);
			this.label1.TabIndex = 0;
			this.label1.Text = "Signed in as:";
			// 
			// groupBox2
			// 
			this.groupBox2.Controls.Add(this.comboBoxSyncInterval);
			this.groupBox2.Controls.Add(this.labelLastSynced);
			this.groupBox2.Controls.Add(this.label5);
			this.groupBox2.Controls.Add(this.label3);
			this.groupBox2.Location = new System.Drawing.Point(30, 191);
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.Size = new System.Drawing.Size(662, 100);
			this.groupBox2.TabIndex = 8;
			this.groupBox2.TabStop = false;
			this.groupBox2.Text = "Syncing Settings";
			// 
			// comboBoxSyncInterval
			// 
			this.comboBoxSyncInterval.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxSyncInterval.FormatString = "N0";
			this.comboBoxSyncInterval.FormattingEnabled = true;
			this.comboBoxSyncInterval.Location = new System.Drawing.Point(190, 26);
			this.comboBoxSyncInterval.Name = "comboBoxSyncInterval";
			this.comboBoxSyncInterval.Size = new System.Drawing.Size(145, 23);
			this.comboBoxSyncInterval.TabIndex = 6;
			// 
			// labelLastSynced
			// 
			this.labelLastSynced.AutoSize = true;
			this.labelLastSynced.Location = new System.Drawing.Point(236, 69);
			this.labelLastSynced.Name = "labelLastSynced";
			this.labelLastSynced.Size = new System.Drawing.Size(110, 15);
			this.labelLastSynced.TabIndex = 5;
			this.labelLastSynced.Text = "11:11:11 12/12/2017";
			// 
			// label5
			// 
			this.label5.AutoSize = true;
			this.label5.Location = new System.Drawing.Point(10, 69);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(223, 15);
			this.label5.TabIndex = 4;
			this.label5.Text = "Your data was last synced with Office on:";
			// 
			// label3
			// 
			this.label3.AutoSize = true;
			this.label3.Location = new System.Drawing.Point(10, 29);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(174, 15);
			this.label3.TabIndex = 1;
			this.label3.Text = "Sync data with Office 365 every:";
			// 
			// groupBox3
			// 
			this.groupBox3.Controls.Add(this.buttonSageBusCenter);
			this.groupBox3.Controls.Add(this.label7);
			this.groupBox3.Location = new System.Drawing.Point(30, 311);
			this.groupBox3.Name = "groupBox3";
			this.groupBox3.Size = new System.Drawing.Size(662, 100);
			this.groupBox3.TabIndex = 9;
			this.groupBox3.TabStop = false;
			this.groupBox3.Text = "Manage Users";
			// 
			// buttonSageBusCenter
			// 
			this.buttonSageBusCenter.Location = new System.Drawing.Point(355, 35);
			this.buttonSageBusCenter.Name = "buttonSageBusCenter";
			this.buttonSageBusCenter.Size = new System.Drawing.Size(186, 23);
			this.buttonSageBusCenter.TabIndex = 1;
			this.buttonSageBusCenter.Text = "Open Sage Business Center";
			this.buttonSageBusCenter.UseVisualStyleBackColor = true;
			this.buttonSageBusCenter.Click += new System.EventHandler(this.buttonSageBusCenter_Click);
			// 
			// label7
			// 
			this.label7.AutoSize = true;
			this.label7.Location = new System.Drawing.Point(10, 35);
			this.label7.Name = "label7";
			this.label7.Size = new System.Drawing.Size(250, 30);
			this.label7.TabIndex = 0;
			this.label7.Text = "To manage other user access to the Office 365\r\nIntegration, visit Sage Business C" +
    "enter.";
			// 
			// m_DashboardTab
			// 
			this.m_DashboardTab.Controls.Add(this.o365DashboardsPanel1);
			this.m_DashboardTab.Location = new System.Drawing.Point(4, 40);
			this.m_DashboardTab.Name = "m_DashboardTab";
			this.m_DashboardTab.Padding = new System.Windows.Forms.Padding(3);
			this.m_DashboardTab.Size = new System.Drawing.Size(780, 496);
			this.m_DashboardTab.TabIndex = 1;
			this.m_DashboardTab.Text = "Dashboard Settings";
			this.m_DashboardTab.UseVisualStyleBackColor = true;
			// 
			// o365DashboardsPanel1
			// 
			this.o365DashboardsPanel1.Location = new System.Drawing.Point(-1, 0);
			this.o365DashboardsPanel1.Name = "o365DashboardsPanel1";
			this.o365DashboardsPanel1.Size = new System.Drawing.Size(830, 503);
			this.o365DashboardsPanel1.TabIndex = 1;
			// 
			// O365Settings
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.SystemColors.Window;
			this.ClientSize = new System.Drawing.Size(812, 613);
			this.ControlBox = false;
			this.Controls.Add(this.m_TabControl);
			this.Controls.Add(this.buttonCancel);
			this.Controls.Add(this.buttonSave);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "O365Settings";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Settings for Office 365 Integration";
			this.m_TabControl.ResumeLayout(false);
			this.m_GeneralTab.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.pictureBoxWinLogo)).EndInit();
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			this.groupBox2.ResumeLayout(false);
			this.groupBox2.PerformLayout();
			this.groupBox3.ResumeLayout(false);
			this.groupBox3.PerformLayout();
			this.m_DashboardTab.ResumeLayout(false);
			this.ResumeLayout(false);

		}

		private System.Windows.Forms.Button buttonSave;
		private System.Windows.Forms.Button buttonCancel;
		private Zenvato.UI.Controls.MetroTabControl m_TabControl;
		private System.Windows.Forms.TabPage m_GeneralTab;
		private System.Windows.Forms.TabPage m_DashboardTab;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label labelUserId;
		private System.Windows.Forms.LinkLabel linkLabelSwitchAccount;
		private System.Windows.Forms.GroupBox groupBox2;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.ComboBox comboBoxSyncInterval;
		private System.Windows.Forms.Label labelLastSynced;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.GroupBox groupBox3;
		private System.Windows.Forms.Button buttonSageBusCenter;
		private System.Windows.Forms.Label label7;
		private System.Windows.Forms.PictureBox pictureBoxWinLogo;
		private System.Windows.Forms.GroupBox groupBox4;
		private O365DashboardsPanel o365DashboardsPanel1;
	}
}
