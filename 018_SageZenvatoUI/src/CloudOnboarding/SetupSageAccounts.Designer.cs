namespace Sage.Zenvato.UI.CloudOnboarding
{
	partial class SetupSageAccounts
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
			Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo hotSpotInfo1 = new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo();
			Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo hotSpotInfo2 = new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo();
			Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo hotSpotInfo3 = new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo();
			Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo hotSpotInfo4 = new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
			Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo hotSpotInfo5 = new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo();
			Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo hotSpotInfo6 = new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo();
			Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo hotSpotInfo7 = new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
			Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo hotSpotInfo8 = new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo();
			Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo hotSpotInfo9 = new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo();
			this.m_titleLabel = new Sage.DALRONO.RALNONO.Framework.UI.Controls.SageLabel();
			this.m_metroTabControlManageAccess = new Sage.Zenvato.UI.Controls.MetroTabControl();
			this.m_tabPageUsersWithoutSageAccount = new System.Windows.Forms.TabPage();
			this.m_labelAllUserHaveSageAccount = new Sage.DALRONO.RALNONO.Framework.UI.Controls.SageLabel();
			this.m_labelExplanation2Pre = new Sage.DALRONO.RALNONO.Framework.UI.Controls.SageLabel();
			this.m_AddUserButton = new Sage.Zenvato.UI.Controls.CloudOnboarding.BorderedCloudButton();
			this.m_SendInvitationsButton = new Sage.Zenvato.UI.Controls.CloudOnboarding.SolidCloudButton();
			this.m_NextButton = new Sage.Zenvato.UI.Controls.CloudOnboarding.SolidCloudButton();
			this.m_PanelImage = new System.Windows.Forms.Panel();
			this.m_PanelInfo = new System.Windows.Forms.Panel();
			this.m_PanelDetail = new System.Windows.Forms.Panel();
			this.m_InfoLabel = new System.Windows.Forms.Label();
			this.m_labelExplanation2 = new Sage.DALRONO.RALNONO.Framework.UI.Controls.SageLabel();
			this.m_dataGridViewUsersWithoutSageIDAccount = new System.Windows.Forms.DataGridView();
			this.m_sageLabelLine = new Sage.DALRONO.RALNONO.Framework.UI.Controls.SageLabel();
			this.m_labelExplanation1 = new Sage.DALRONO.RALNONO.Framework.UI.Controls.SageLabel();
			this.m_tabPageUsersWithSageAccount = new System.Windows.Forms.TabPage();
			this.m_labelTab2Explanation = new Sage.DALRONO.RALNONO.Framework.UI.Controls.SageLabel();
			this.m_dataGridViewUsersWithSageIDAccount = new System.Windows.Forms.DataGridView();
			this.m_sageLabelLine2 = new Sage.DALRONO.RALNONO.Framework.UI.Controls.SageLabel();
			this.m_labelSubTitle = new Sage.DALRONO.RALNONO.Framework.UI.Controls.SageLabel();
			this.m_metroTabControlManageAccess.SuspendLayout();
			this.m_tabPageUsersWithoutSageAccount.SuspendLayout();
			this.m_PanelInfo.SuspendLayout();
			this.m_PanelDetail.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.m_dataGridViewUsersWithoutSageIDAccount)).BeginInit();
			this.m_tabPageUsersWithSageAccount.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.m_dataGridViewUsersWithSageIDAccount)).BeginInit();
			this.SuspendLayout();
			// 
			// m_titleLabel
			// 
			this.m_titleLabel.BackColor = System.Drawing.Color.Transparent;
			this.m_titleLabel.Font = new System.Drawing.Font("Segoe UI", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.m_titleLabel.ForeColor = System.Drawing.SystemColors.ControlText;
			hotSpotInfo1.Color = null;
			hotSpotInfo1.HelpId = null;
			hotSpotInfo1.HoverColor = null;
			hotSpotInfo1.ID = null;
			hotSpotInfo1.Type = default(Sage.DALRONO.RALNONO.Framework.UI.Controls.Enum_HotSpotType);
			hotSpotInfo1.Value = "Set up Sage accounts";
			this.m_titleLabel.HotSpots = new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo[] {
		hotSpotInfo1};
			this.m_titleLabel.Location = new System.Drawing.Point(32, 20);
			this.m_titleLabel.Name = "m_titleLabel";
			this.m_titleLabel.Size = new System.Drawing.Size(717, 30);
			this.m_titleLabel.StatusString = null;
			this.m_titleLabel.TabIndex = 100;
			// 
			// m_metroTabControlManageAccess
			// 
			this.m_metroTabControlManageAccess.Controls.Add(this.m_tabPageUsersWithoutSageAccount);
			this.m_metroTabControlManageAccess.Controls.Add(this.m_tabPageUsersWithSageAccount);
			this.m_metroTabControlManageAccess.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.m_metroTabControlManageAccess.ItemSize = new System.Drawing.Size(1, 36);
			this.m_metroTabControlManageAccess.Location = new System.Drawing.Point(32, 75);
			this.m_metroTabControlManageAccess.Margin = new System.Windows.Forms.Padding(0);
			this.m_metroTabControlManageAccess.Name = "m_metroTabControlManageAccess";
			this.m_metroTabControlManageAccess.Padding = new System.Drawing.Point(0, 0);
			this.m_metroTabControlManageAccess.SelectedIndex = 0;
			this.m_metroTabControlManageAccess.Size = new System.Drawing.Size(712, 545);
			this.m_metroTabControlManageAccess.TabIndex = 0;
			// 
			// m_tabPageUsersWithoutSageAccount
			// 
			this.m_tabPageUsersWithoutSageAccount.BackColor = System.Drawing.Color.White;
			this.m_tabPageUsersWithoutSageAccount.Controls.Add(this.m_labelAllUserHaveSageAccount);
			this.m_tabPageUsersWithoutSageAccount.Controls.Add(this.m_labelExplanation2Pre);
			this.m_tabPageUsersWithoutSageAccount.Controls.Add(this.m_AddUserButton);
			this.m_tabPageUsersWithoutSageAccount.Controls.Add(this.m_SendInvitationsButton);
			this.m_tabPageUsersWithoutSageAccount.Controls.Add(this.m_NextButton);
			this.m_tabPageUsersWithoutSageAccount.Controls.Add(this.m_PanelImage);
			this.m_tabPageUsersWithoutSageAccount.Controls.Add(this.m_PanelInfo);
			this.m_tabPageUsersWithoutSageAccount.Controls.Add(this.m_labelExplanation2);
			this.m_tabPageUsersWithoutSageAccount.Controls.Add(this.m_dataGridViewUsersWithoutSageIDAccount);
			this.m_tabPageUsersWithoutSageAccount.Controls.Add(this.m_sageLabelLine);
			this.m_tabPageUsersWithoutSageAccount.Controls.Add(this.m_labelExplanation1);
			this.m_tabPageUsersWithoutSageAccount.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.m_tabPageUsersWithoutSageAccount.Location = new System.Drawing.Point(4, 40);
			this.m_tabPageUsersWithoutSageAccount.Margin = new System.Windows.Forms.Padding(0);
			this.m_tabPageUsersWithoutSageAccount.Name = "m_tabPageUsersWithoutSageAccount";
			this.m_tabPageUsersWithoutSageAccount.Size = new System.Drawing.Size(704, 501);
			this.m_tabPageUsersWithoutSageAccount.TabIndex = 0;
			this.m_tabPageUsersWithoutSageAccount.Text = "Users without a Sage account(X)";
			// 
			// m_labelAllUserHaveSageAccount
			// 
			this.m_labelAllUserHaveSageAccount.BackColor = System.Drawing.Color.Transparent;
			this.m_labelAllUserHaveSageAccount.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			hotSpotInfo2.Color = null;
			hotSpotInfo2.HelpId = null;
			hotSpotInfo2.HoverColor = null;
			hotSpotInfo2.ID = null;
			hotSpotInfo2.Type = default(Sage.DALRONO.RALNONO.Framework.UI.Controls.Enum_HotSpotType);
			hotSpotInfo2.Value = "All users have a Sage account";
			this.m_labelAllUserHaveSageAccount.HotSpots = new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo[] {
		hotSpotInfo2};
			this.m_labelAllUserHaveSageAccount.Location = new System.Drawing.Point(216, 190);
			this.m_labelAllUserHaveSageAccount.Name = "m_labelAllUserHaveSageAccount";
			this.m_labelAllUserHaveSageAccount.Size = new System.Drawing.Size(253, 21);
			this.m_labelAllUserHaveSageAccount.StatusString = null;
			this.m_labelAllUserHaveSageAccount.TabIndex = 117;
			this.m_labelAllUserHaveSageAccount.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			this.m_labelAllUserHaveSageAccount.Visible = false;
			// 
			// m_labelExplanation2Pre
			// 
			this.m_labelExplanation2Pre.BackColor = System.Drawing.Color.Transparent;
			this.m_labelExplanation2Pre.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			hotSpotInfo3.Color = null;
			hotSpotInfo3.HelpId = null;
			hotSpotInfo3.HoverColor = null;
			hotSpotInfo3.ID = null;
			hotSpotInfo3.Type = default(Sage.DALRONO.RALNONO.Framework.UI.Controls.Enum_HotSpotType);
			hotSpotInfo3.Value = "Note: ";
			this.m_labelExplanation2Pre.HotSpots = new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo[] {
		hotSpotInfo3};
			this.m_labelExplanation2Pre.Location = new System.Drawing.Point(26, 50);
			this.m_labelExplanation2Pre.Name = "m_labelExplanation2Pre";
			this.m_labelExplanation2Pre.Size = new System.Drawing.Size(33, 20);
			this.m_labelExplanation2Pre.StatusString = null;
			this.m_labelExplanation2Pre.TabIndex = 115;
			// 
			// m_AddUserButton
			// 
			this.m_AddUserButton.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
			this.m_AddUserButton.BackColor = System.Drawing.Color.Transparent;
			this.m_AddUserButton.Cursor = System.Windows.Forms.Cursors.Hand;
			this.m_AddUserButton.FlatAppearance.BorderSize = 2;
			this.m_AddUserButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.m_AddUserButton.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.m_AddUserButton.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(128)))), ((int)(((byte)(93)))));
			this.m_AddUserButton.Location = new System.Drawing.Point(219, 333);
			this.m_AddUserButton.Margin = new System.Windows.Forms.Padding(2);
			this.m_AddUserButton.Name = "m_AddUserButton";
			this.m_AddUserButton.Size = new System.Drawing.Size(87, 37);
			this.m_AddUserButton.TabIndex = 114;
			this.m_AddUserButton.Text = "Add user";
			this.m_AddUserButton.UseVisualStyleBackColor = false;
			this.m_AddUserButton.Click += new System.EventHandler(this.m_AddUserButton_Click);
			// 
			// m_SendInvitationsButton
			// 
			this.m_SendInvitationsButton.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
			this.m_SendInvitationsButton.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(128)))), ((int)(((byte)(93)))));
			this.m_SendInvitationsButton.Cursor = System.Windows.Forms.Cursors.Hand;
			this.m_SendInvitationsButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.m_SendInvitationsButton.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.m_SendInvitationsButton.ForeColor = System.Drawing.Color.White;
			this.m_SendInvitationsButton.Location = new System.Drawing.Point(25, 333);
			this.m_SendInvitationsButton.Margin = new System.Windows.Forms.Padding(2);
			this.m_SendInvitationsButton.Name = "m_SendInvitationsButton";
			this.m_SendInvitationsButton.Size = new System.Drawing.Size(190, 37);
			this.m_SendInvitationsButton.TabIndex = 111;
			this.m_SendInvitationsButton.Text = "Send invitations";
			this.m_SendInvitationsButton.UseVisualStyleBackColor = false;
			this.m_SendInvitationsButton.Click += new System.EventHandler(this.m_SendInvitationsButton_Click);
			// 
			// m_NextButton
			// 
			this.m_NextButton.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
			this.m_NextButton.BackColor = System.Drawing.Color.Transparent;
			this.m_NextButton.Cursor = System.Windows.Forms.Cursors.Hand;
			this.m_NextButton.FlatAppearance.BorderSize = 2;
			this.m_NextButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.m_NextButton.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.m_NextButton.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(128)))), ((int)(((byte)(93)))));
			this.m_NextButton.Location = new System.Drawing.Point(594, 447);
			this.m_NextButton.Margin = new System.Windows.Forms.Padding(2);
			this.m_NextButton.Name = "m_NextButton";
			this.m_NextButton.Size = new System.Drawing.Size(87, 37);
			this.m_NextButton.TabIndex = 110;
			this.m_NextButton.Text = "Next";
			this.m_NextButton.UseVisualStyleBackColor = false;
			this.m_NextButton.Click += new System.EventHandler(this.m_NextButton_Click);
			// 
			// m_PanelImage
			// 
			this.m_PanelImage.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(250)))), ((int)(((byte)(100)))), ((int)(((byte)(0)))));
			this.m_PanelImage.BackgroundImage = global::Sage.Zenvato.UI.Properties.Resources.icon_warning;
			this.m_PanelImage.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
			this.m_PanelImage.ForeColor = System.Drawing.SystemColors.ControlText;
			this.m_PanelImage.Location = new System.Drawing.Point(25, 386);
			this.m_PanelImage.Name = "m_PanelImage";
			this.m_PanelImage.Size = new System.Drawing.Size(33, 35);
			this.m_PanelImage.TabIndex = 106;
			this.m_PanelImage.Visible = false;
			// 
			// m_PanelInfo
			// 
			this.m_PanelInfo.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(250)))), ((int)(((byte)(100)))), ((int)(((byte)(0)))));
			this.m_PanelInfo.Controls.Add(this.m_PanelDetail);
			this.m_PanelInfo.Location = new System.Drawing.Point(25, 386);
			this.m_PanelInfo.Name = "m_PanelInfo";
			this.m_PanelInfo.Size = new System.Drawing.Size(545, 36);
			this.m_PanelInfo.TabIndex = 107;
			this.m_PanelInfo.Visible = false;
			// 
			// m_PanelDetail
			// 
			this.m_PanelDetail.BackColor = System.Drawing.Color.White;
			this.m_PanelDetail.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
			this.m_PanelDetail.Controls.Add(this.m_InfoLabel);
			this.m_PanelDetail.Location = new System.Drawing.Point(34, 2);
			this.m_PanelDetail.Name = "m_PanelDetail";
			this.m_PanelDetail.Size = new System.Drawing.Size(509, 32);
			this.m_PanelDetail.TabIndex = 23;
			this.m_PanelDetail.Visible = false;
			// 
			// m_InfoLabel
			// 
			this.m_InfoLabel.BackColor = System.Drawing.Color.Transparent;
			this.m_InfoLabel.Font = new System.Drawing.Font("Segoe UI", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.m_InfoLabel.Location = new System.Drawing.Point(3, 7);
			this.m_InfoLabel.Name = "m_InfoLabel";
			this.m_InfoLabel.Size = new System.Drawing.Size(493, 18);
			this.m_InfoLabel.TabIndex = 24;
			this.m_InfoLabel.Text = "A unique email address is required to set up a Sage account.";
			this.m_InfoLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.m_InfoLabel.Visible = false;
			// 
			// m_labelExplanation2
			// 
			this.m_labelExplanation2.BackColor = System.Drawing.Color.Transparent;
			this.m_labelExplanation2.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			hotSpotInfo4.Color = null;
			hotSpotInfo4.HelpId = null;
			hotSpotInfo4.HoverColor = null;
			hotSpotInfo4.ID = null;
			hotSpotInfo4.Type = default(Sage.DALRONO.RALNONO.Framework.UI.Controls.Enum_HotSpotType);
			hotSpotInfo4.Value = "Third-party and SDK users do not need to set up Sage account and should be deselected";
			this.m_labelExplanation2.HotSpots = new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo[] {
		hotSpotInfo4};
			this.m_labelExplanation2.Location = new System.Drawing.Point(65, 50);
			this.m_labelExplanation2.Name = "m_labelExplanation2";
			this.m_labelExplanation2.Size = new System.Drawing.Size(617, 16);
			this.m_labelExplanation2.StatusString = null;
			this.m_labelExplanation2.TabIndex = 104;
			// 
			// m_dataGridViewUsersWithoutSageIDAccount
			// 
			this.m_dataGridViewUsersWithoutSageIDAccount.AllowUserToAddRows = false;
			this.m_dataGridViewUsersWithoutSageIDAccount.AllowUserToDeleteRows = false;
			this.m_dataGridViewUsersWithoutSageIDAccount.AllowUserToResizeColumns = false;
			this.m_dataGridViewUsersWithoutSageIDAccount.AllowUserToResizeRows = false;
			this.m_dataGridViewUsersWithoutSageIDAccount.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.None;
			dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
			dataGridViewCellStyle1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(92)))), ((int)(((byte)(109)))));
			dataGridViewCellStyle1.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			dataGridViewCellStyle1.ForeColor = System.Drawing.Color.White;
			dataGridViewCellStyle1.SelectionBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(92)))), ((int)(((byte)(109)))));
			dataGridViewCellStyle1.SelectionForeColor = System.Drawing.Color.White;
			dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
			this.m_dataGridViewUsersWithoutSageIDAccount.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
			this.m_dataGridViewUsersWithoutSageIDAccount.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			this.m_dataGridViewUsersWithoutSageIDAccount.EnableHeadersVisualStyles = false;
			this.m_dataGridViewUsersWithoutSageIDAccount.Location = new System.Drawing.Point(26, 80);
			this.m_dataGridViewUsersWithoutSageIDAccount.Margin = new System.Windows.Forms.Padding(0);
			this.m_dataGridViewUsersWithoutSageIDAccount.Name = "m_dataGridViewUsersWithoutSageIDAccount";
			this.m_dataGridViewUsersWithoutSageIDAccount.RowHeadersWidth = 62;
			this.m_dataGridViewUsersWithoutSageIDAccount.Size = new System.Drawing.Size(656, 247);
			this.m_dataGridViewUsersWithoutSageIDAccount.TabIndex = 5;
			// 
			// m_sageLabelLine
			// 
			this.m_sageLabelLine.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(179)))), ((int)(((byte)(194)))), ((int)(((byte)(200)))));
			this.m_sageLabelLine.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(179)))), ((int)(((byte)(194)))), ((int)(((byte)(200)))));
			hotSpotInfo5.Color = null;
			hotSpotInfo5.HelpId = null;
			hotSpotInfo5.HoverColor = null;
			hotSpotInfo5.ID = null;
			hotSpotInfo5.Type = default(Sage.DALRONO.RALNONO.Framework.UI.Controls.Enum_HotSpotType);
			hotSpotInfo5.Value = "";
			this.m_sageLabelLine.HotSpots = new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo[] {
		hotSpotInfo5};
			this.m_sageLabelLine.Location = new System.Drawing.Point(26, 430);
			this.m_sageLabelLine.MaximumSize = new System.Drawing.Size(669, 1);
			this.m_sageLabelLine.Name = "m_sageLabelLine";
			this.m_sageLabelLine.Size = new System.Drawing.Size(656, 1);
			this.m_sageLabelLine.StatusString = null;
			this.m_sageLabelLine.TabIndex = 8;
			// 
			// m_labelExplanation1
			// 
			this.m_labelExplanation1.BackColor = System.Drawing.Color.Transparent;
			this.m_labelExplanation1.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			hotSpotInfo6.Color = null;
			hotSpotInfo6.HelpId = null;
			hotSpotInfo6.HoverColor = null;
			hotSpotInfo6.ID = null;
			hotSpotInfo6.Type = default(Sage.DALRONO.RALNONO.Framework.UI.Controls.Enum_HotSpotType);
			hotSpotInfo6.Value = "Select users who need a Sage account, enter an email address for each, and click Send invitations. An invitation to set up a Sage account will be sent to each user.";
			this.m_labelExplanation1.HotSpots = new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo[] {
		hotSpotInfo6};
			this.m_labelExplanation1.Location = new System.Drawing.Point(26, 11);
			this.m_labelExplanation1.Name = "m_labelExplanation1";
			this.m_labelExplanation1.Size = new System.Drawing.Size(656, 39);
			this.m_labelExplanation1.StatusString = null;
			this.m_labelExplanation1.TabIndex = 0;
			this.m_labelExplanation1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// m_tabPageUsersWithSageAccount
			// 
			this.m_tabPageUsersWithSageAccount.BackColor = System.Drawing.Color.White;
			this.m_tabPageUsersWithSageAccount.Controls.Add(this.m_labelTab2Explanation);
			this.m_tabPageUsersWithSageAccount.Controls.Add(this.m_dataGridViewUsersWithSageIDAccount);
			this.m_tabPageUsersWithSageAccount.Controls.Add(this.m_sageLabelLine2);
			this.m_tabPageUsersWithSageAccount.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold);
			this.m_tabPageUsersWithSageAccount.Location = new System.Drawing.Point(4, 40);
			this.m_tabPageUsersWithSageAccount.Margin = new System.Windows.Forms.Padding(0);
			this.m_tabPageUsersWithSageAccount.Name = "m_tabPageUsersWithSageAccount";
			this.m_tabPageUsersWithSageAccount.Size = new System.Drawing.Size(704, 501);
			this.m_tabPageUsersWithSageAccount.TabIndex = 1;
			this.m_tabPageUsersWithSageAccount.Text = "Users with a Sage account(X)";
			// 
			// m_labelTab2Explanation
			// 
			this.m_labelTab2Explanation.BackColor = System.Drawing.Color.Transparent;
			this.m_labelTab2Explanation.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			hotSpotInfo7.Color = null;
			hotSpotInfo7.HelpId = null;
			hotSpotInfo7.HoverColor = null;
			hotSpotInfo7.ID = null;
			hotSpotInfo7.Type = default(Sage.DALRONO.RALNONO.Framework.UI.Controls.Enum_HotSpotType);
			hotSpotInfo7.Value = "Resend Sage account invitations and edit emails as needed";
			this.m_labelTab2Explanation.HotSpots = new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo[] {
		hotSpotInfo7};
			this.m_labelTab2Explanation.Location = new System.Drawing.Point(26, 30);
			this.m_labelTab2Explanation.Name = "m_labelTab2Explanation";
			this.m_labelTab2Explanation.Size = new System.Drawing.Size(346, 16);
			this.m_labelTab2Explanation.StatusString = null;
			this.m_labelTab2Explanation.TabIndex = 105;
			// 
			// m_dataGridViewUsersWithSageIDAccount
			// 
			this.m_dataGridViewUsersWithSageIDAccount.AllowUserToAddRows = false;
			this.m_dataGridViewUsersWithSageIDAccount.AllowUserToDeleteRows = false;
			this.m_dataGridViewUsersWithSageIDAccount.AllowUserToResizeColumns = false;
			this.m_dataGridViewUsersWithSageIDAccount.AllowUserToResizeRows = false;
			this.m_dataGridViewUsersWithSageIDAccount.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.None;
			dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
			dataGridViewCellStyle2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(92)))), ((int)(((byte)(109)))));
			dataGridViewCellStyle2.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold);
			dataGridViewCellStyle2.ForeColor = System.Drawing.Color.White;
			dataGridViewCellStyle2.SelectionBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(92)))), ((int)(((byte)(109)))));
			dataGridViewCellStyle2.SelectionForeColor = System.Drawing.Color.White;
			dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
			this.m_dataGridViewUsersWithSageIDAccount.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle2;
			this.m_dataGridViewUsersWithSageIDAccount.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			this.m_dataGridViewUsersWithSageIDAccount.EnableHeadersVisualStyles = false;
			this.m_dataGridViewUsersWithSageIDAccount.Location = new System.Drawing.Point(26, 80);
			this.m_dataGridViewUsersWithSageIDAccount.Margin = new System.Windows.Forms.Padding(0);
			this.m_dataGridViewUsersWithSageIDAccount.Name = "m_dataGridViewUsersWithSageIDAccount";
			this.m_dataGridViewUsersWithSageIDAccount.RowHeadersWidth = 62;
			this.m_dataGridViewUsersWithSageIDAccount.Size = new System.Drawing.Size(656, 287);
			this.m_dataGridViewUsersWithSageIDAccount.TabIndex = 19;
			// 
			// m_sageLabelLine2
			// 
			this.m_sageLabelLine2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(179)))), ((int)(((byte)(194)))), ((int)(((byte)(200)))));
			this.m_sageLabelLine2.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(179)))), ((int)(((byte)(194)))), ((int)(((byte)(200)))));
			hotSpotInfo8.Color = null;
			hotSpotInfo8.HelpId = null;
			hotSpotInfo8.HoverColor = null;
			hotSpotInfo8.ID = null;
			hotSpotInfo8.Type = default(Sage.DALRONO.RALNONO.Framework.UI.Controls.Enum_HotSpotType);
			hotSpotInfo8.Value = "";
			this.m_sageLabelLine2.HotSpots = new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo[] {
		hotSpotInfo8};
			this.m_sageLabelLine2.Location = new System.Drawing.Point(26, 430);
			this.m_sageLabelLine2.MaximumSize = new System.Drawing.Size(669, 1);
			this.m_sageLabelLine2.Name = "m_sageLabelLine2";
			this.m_sageLabelLine2.Size = new System.Drawing.Size(656, 1);
			this.m_sageLabelLine2.StatusString = null;
			this.m_sageLabelLine2.TabIndex = 14;
			// 
			// m_labelSubTitle
			// 
			this.m_labelSubTitle.BackColor = System.Drawing.Color.Transparent;
			this.m_labelSubTitle.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			hotSpotInfo9.Color = null;
			hotSpotInfo9.HelpId = null;
			hotSpotInfo9.HoverColor = null;
			hotSpotInfo9.ID = null;
			hotSpotInfo9.Type = default(Sage.DALRONO.RALNONO.Framework.UI.Controls.Enum_HotSpotType);
			hotSpotInfo9.Value = "A Sage account provides one login across Sage products and is required to use connected services, such as PriteBex and Bank Feeds.";
			this.m_labelSubTitle.HotSpots = new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo[] {
		hotSpotInfo9};
			this.m_labelSubTitle.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.m_labelSubTitle.Location = new System.Drawing.Point(35, 47);
			this.m_labelSubTitle.Name = "m_labelSubTitle";
			this.m_labelSubTitle.Size = new System.Drawing.Size(702, 28);
			this.m_labelSubTitle.StatusString = null;
			this.m_labelSubTitle.TabIndex = 105;
			this.m_labelSubTitle.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// SetupSageAccounts
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.SystemColors.Control;
			this.Controls.Add(this.m_titleLabel);
			this.Controls.Add(this.m_labelSubTitle);
			this.Controls.Add(this.m_metroTabControlManageAccess);
			this.Name = "SetupSageAccounts";
			this.Size = new System.Drawing.Size(757, 634);
			this.m_metroTabControlManageAccess.ResumeLayout(false);
			this.m_tabPageUsersWithoutSageAccount.ResumeLayout(false);
			this.m_PanelInfo.ResumeLayout(false);
			this.m_PanelDetail.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.m_dataGridViewUsersWithoutSageIDAccount)).EndInit();
			this.m_tabPageUsersWithSageAccount.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.m_dataGridViewUsersWithSageIDAccount)).EndInit();
			this.ResumeLayout(false);

		}

		#endregion

		private Sage.DALRONO.RALNONO.Framework.UI.Controls.SageLabel m_titleLabel;
		private Sage.Zenvato.UI.Controls.MetroTabControl m_metroTabControlManageAccess;
		private System.Windows.Forms.TabPage m_tabPageUsersWithoutSageAccount;
		private Sage.DALRONO.RALNONO.Framework.UI.Controls.SageLabel m_labelExplanation1;
		private System.Windows.Forms.TabPage m_tabPageUsersWithSageAccount;
		private Sage.DALRONO.RALNONO.Framework.UI.Controls.SageLabel m_sageLabelLine;
		private Sage.DALRONO.RALNONO.Framework.UI.Controls.SageLabel m_sageLabelLine2;
		private System.Windows.Forms.DataGridView m_dataGridViewUsersWithoutSageIDAccount;
		private System.Windows.Forms.DataGridView m_dataGridViewUsersWithSageIDAccount;
		private Sage.DALRONO.RALNONO.Framework.UI.Controls.SageLabel m_labelSubTitle;
		private Sage.DALRONO.RALNONO.Framework.UI.Controls.SageLabel m_labelExplanation2;
		private System.Windows.Forms.Panel m_PanelImage;
		private System.Windows.Forms.Panel m_PanelInfo;
		private System.Windows.Forms.Panel m_PanelDetail;
		private System.Windows.Forms.Label m_InfoLabel;
		private Sage.Zenvato.UI.Controls.CloudOnboarding.SolidCloudButton m_SendInvitationsButton;
		private Sage.DALRONO.RALNONO.Framework.UI.Controls.SageLabel m_labelExplanation2Pre;
		private Sage.Zenvato.UI.Controls.CloudOnboarding.SolidCloudButton m_NextButton;
		private Sage.DALRONO.RALNONO.Framework.UI.Controls.SageLabel m_labelTab2Explanation;
		private Sage.Zenvato.UI.Controls.CloudOnboarding.BorderedCloudButton m_AddUserButton;
		private Sage.DALRONO.RALNONO.Framework.UI.Controls.SageLabel m_labelAllUserHaveSageAccount;
	}
}
