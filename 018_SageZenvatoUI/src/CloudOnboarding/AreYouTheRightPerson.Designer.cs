namespace Sage.Zenvato.UI.CloudOnboarding
{
    partial class AreYouTheRightPerson
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private System.Windows.Forms.Panel m_BodyPanel;
        private Sage.Zenvato.UI.Controls.CloudOnboarding.SolidCloudButton m_ContinueButton;
        private System.Windows.Forms.Label m_AreYouTheRightPersonTitleLabel;
        private System.Windows.Forms.Label m_ConnectTitleLabel;
        private Sage.Zenvato.UI.Controls.CloudOnboarding.BorderedCloudButton m_CancelButton;
        private System.Windows.Forms.RichTextBox m_DescriptionRichTextBox;
        private System.Windows.Forms.LinkLabel m_LinkLblLearnMore;
        private System.Windows.Forms.Panel m_PanelInfo;
        private System.Windows.Forms.Panel m_PanelImage;
        private System.Windows.Forms.Panel m_PanelDetail;
        private System.Windows.Forms.Label lblInfo;
        private Sage.Zenvato.UI.Controls.CloudOnboarding.BorderedCloudButton m_BackButton;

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
        /// Required method for Designer support.
        /// </summary>
        private void InitializeComponent()
        {
            this.m_BodyPanel = new System.Windows.Forms.Panel();
            this.m_DescriptionRichTextBox = new System.Windows.Forms.RichTextBox();
            this.m_AreYouTheRightPersonTitleLabel = new System.Windows.Forms.Label();
            this.m_CancelButton = new Sage.Zenvato.UI.Controls.CloudOnboarding.BorderedCloudButton();
            this.m_BackButton = new Sage.Zenvato.UI.Controls.CloudOnboarding.BorderedCloudButton();
            this.m_ContinueButton = new Sage.Zenvato.UI.Controls.CloudOnboarding.SolidCloudButton();
            this.m_ConnectTitleLabel = new System.Windows.Forms.Label();
            this.m_LinkLblLearnMore = new System.Windows.Forms.LinkLabel();
            this.m_PanelInfo = new System.Windows.Forms.Panel();
            this.m_PanelImage = new System.Windows.Forms.Panel();
            this.m_PanelDetail = new System.Windows.Forms.Panel();
            this.lblInfo = new System.Windows.Forms.Label();
            this.m_BodyPanel.SuspendLayout();
            this.m_PanelInfo.SuspendLayout();
            this.m_PanelDetail.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_BodyPanel
            // 
            this.m_BodyPanel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_BodyPanel.BackColor = System.Drawing.Color.White;
            this.m_BodyPanel.Controls.Add(this.m_DescriptionRichTextBox);
            this.m_BodyPanel.Controls.Add(this.m_AreYouTheRightPersonTitleLabel);
            this.m_BodyPanel.Controls.Add(this.m_CancelButton);
            this.m_BodyPanel.Controls.Add(this.m_BackButton);
            this.m_BodyPanel.Controls.Add(this.m_ContinueButton);
            this.m_BodyPanel.Controls.Add(this.m_PanelInfo);
            this.m_BodyPanel.Controls.Add(this.m_LinkLblLearnMore);
            this.m_BodyPanel.Location = new System.Drawing.Point(43, 111);
            this.m_BodyPanel.Name = "m_BodyPanel";
            this.m_BodyPanel.Size = new System.Drawing.Size(745, 500);
            this.m_BodyPanel.TabIndex = 1;
            // 
            // m_DescriptionRichTextBox
            // 
            this.m_DescriptionRichTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_DescriptionRichTextBox.BackColor = System.Drawing.Color.White;
            this.m_DescriptionRichTextBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.m_DescriptionRichTextBox.Cursor = System.Windows.Forms.Cursors.Default;
            this.m_DescriptionRichTextBox.Font = new System.Drawing.Font("Segoe UI", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_DescriptionRichTextBox.Location = new System.Drawing.Point(38, 57);
            this.m_DescriptionRichTextBox.Margin = new System.Windows.Forms.Padding(0);
            this.m_DescriptionRichTextBox.Name = "m_DescriptionRichTextBox";
            this.m_DescriptionRichTextBox.ReadOnly = true;
            this.m_DescriptionRichTextBox.Size = new System.Drawing.Size(677, 140);
            this.m_DescriptionRichTextBox.TabIndex = 0;
            this.m_DescriptionRichTextBox.TabStop = false;
            this.m_DescriptionRichTextBox.Text = "";
            // 
            // m_LinkLblLearnMore
            // 
            this.m_LinkLblLearnMore.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_LinkLblLearnMore.ActiveLinkColor = System.Drawing.Color.FromArgb(0, 128, 93);
            this.m_LinkLblLearnMore.AutoSize = true;
            this.m_LinkLblLearnMore.BackColor = System.Drawing.Color.Transparent;
            this.m_LinkLblLearnMore.Cursor = System.Windows.Forms.Cursors.Hand;
            this.m_LinkLblLearnMore.Font = new System.Drawing.Font("Segoe UI", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_LinkLblLearnMore.LinkColor = System.Drawing.Color.FromArgb(0, 128, 93);
            this.m_LinkLblLearnMore.Location = new System.Drawing.Point(38, 200);
            this.m_LinkLblLearnMore.Name = "linkLblLearnMore";
            this.m_LinkLblLearnMore.Size = new System.Drawing.Size(276, 17);
            this.m_LinkLblLearnMore.TabIndex = 5;
            this.m_LinkLblLearnMore.TabStop = true;
            this.m_LinkLblLearnMore.VisitedLinkColor = System.Drawing.Color.FromArgb(0, 128, 93);
            this.m_LinkLblLearnMore.Text = "Learn more about data and account owners";
            this.m_LinkLblLearnMore.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.m_LearnMoreLinkClicked);
            // 
            // m_PanelInfo
            // 
            this.m_PanelInfo.BackColor = System.Drawing.Color.FromArgb(0, 119, 200);
            this.m_PanelInfo.Controls.Add(this.m_PanelDetail);
            this.m_PanelInfo.Controls.Add(this.m_PanelImage);
            this.m_PanelInfo.Location = new System.Drawing.Point(37, 255);
            this.m_PanelInfo.Name = "m_PanelInfo";
            this.m_PanelInfo.Size = new System.Drawing.Size(677, 50);
            this.m_PanelInfo.TabIndex = 7;
            // 
            // m_PanelDetail
            // 
            this.m_PanelDetail.BackColor = System.Drawing.Color.White;
            this.m_PanelDetail.Controls.Add(this.lblInfo);
            this.m_PanelDetail.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.m_PanelDetail.Margin = new System.Windows.Forms.Padding(6);
            this.m_PanelDetail.Location = new System.Drawing.Point(56, 4);
            this.m_PanelDetail.Name = "m_PanelDetail";
            this.m_PanelDetail.Size = new System.Drawing.Size(617, 42);
            this.m_PanelDetail.TabIndex = 1;
            // 
            // m_PanelImage
            // 
            this.m_PanelImage.BackColor = System.Drawing.Color.FromArgb(0, 119, 200);
            this.m_PanelImage.BackgroundImage = Sage.Zenvato.UI.Properties.Resources.icon_info_sm_white;
            this.m_PanelImage.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.m_PanelImage.Location = new System.Drawing.Point(0, 0);
            this.m_PanelImage.ForeColor = System.Drawing.SystemColors.ControlText;
            this.m_PanelImage.Margin = new System.Windows.Forms.Padding(6);
            this.m_PanelImage.Name = "m_PanelImage";
            this.m_PanelImage.Size = new System.Drawing.Size(56, 50);
            this.m_PanelImage.TabIndex = 0;
            // 
            // lblInfo
            // 
            this.lblInfo.BackColor = System.Drawing.Color.Transparent;
            this.lblInfo.Font = new System.Drawing.Font("Segoe UI", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblInfo.Location = new System.Drawing.Point(22, 11);
            this.lblInfo.Padding = new System.Windows.Forms.Padding(6, 0, 6, 0);
            this.lblInfo.Name = "lblDetail";
            this.lblInfo.Size = new System.Drawing.Size(586, 22);
            this.lblInfo.TabIndex = 0;
            this.lblInfo.Text = "Label Info";
            // 
            // m_AreYouTheRightPersonTitleLabel
            // 
            this.m_AreYouTheRightPersonTitleLabel.AutoSize = true;
            this.m_AreYouTheRightPersonTitleLabel.BackColor = System.Drawing.Color.Transparent;
            this.m_AreYouTheRightPersonTitleLabel.Font = new System.Drawing.Font("Segoe UI", 12.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_AreYouTheRightPersonTitleLabel.Location = new System.Drawing.Point(36, 30);
            this.m_AreYouTheRightPersonTitleLabel.Name = "m_AreYouTheRightPersonTitleLabel";
            this.m_AreYouTheRightPersonTitleLabel.Size = new System.Drawing.Size(630, 36);
            this.m_AreYouTheRightPersonTitleLabel.TabIndex = 0;
            this.m_AreYouTheRightPersonTitleLabel.Text = "Are you the right person to connect this company?";
            // 
            // m_CancelButton
            // 
            this.m_CancelButton.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.m_CancelButton.BackColor = System.Drawing.Color.Transparent;
            this.m_CancelButton.Cursor = System.Windows.Forms.Cursors.Hand;
            this.m_CancelButton.FlatAppearance.BorderSize = 2;
            this.m_CancelButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.m_CancelButton.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_CancelButton.ForeColor = System.Drawing.Color.FromArgb(0, 128, 93);
            this.m_CancelButton.Location = new System.Drawing.Point(600, 435);
            this.m_CancelButton.Name = "m_CancelButton";
            this.m_CancelButton.Size = new System.Drawing.Size(116, 45);
            this.m_CancelButton.TabIndex = 11;
            this.m_CancelButton.Text = "Cancel";
            this.m_CancelButton.UseVisualStyleBackColor = false;
            this.m_CancelButton.Click += new System.EventHandler(this.m_CancelButton_Click);
            // 
            // m_BackButton
            // 
            this.m_BackButton.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.m_BackButton.BackColor = System.Drawing.Color.Transparent;
            this.m_BackButton.Cursor = System.Windows.Forms.Cursors.Hand;
            this.m_BackButton.FlatAppearance.BorderSize = 2;
            this.m_BackButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.m_BackButton.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_BackButton.ForeColor = System.Drawing.Color.FromArgb(0, 128, 93);
            this.m_BackButton.Location = new System.Drawing.Point(38, 435);
            this.m_BackButton.Name = "m_BackButton";
            this.m_BackButton.Size = new System.Drawing.Size(96, 45);
            this.m_BackButton.TabIndex = 3;
            this.m_BackButton.Text = "Back";
            this.m_BackButton.UseVisualStyleBackColor = false;
            this.m_BackButton.Click += new System.EventHandler(this.m_BackButton_Click);
            // 
            // m_ContinueButton
            // 
            this.m_ContinueButton.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.m_ContinueButton.BackColor = System.Drawing.Color.FromArgb(0, 128, 93);
            this.m_ContinueButton.Cursor = System.Windows.Forms.Cursors.Hand;
            this.m_ContinueButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.m_ContinueButton.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_ContinueButton.ForeColor = System.Drawing.Color.White;
            this.m_ContinueButton.Location = new System.Drawing.Point(337, 435);
            this.m_ContinueButton.Name = "m_ContinueButton";
            this.m_ContinueButton.Size = new System.Drawing.Size(250, 45);
            this.m_ContinueButton.TabIndex = 2;
            this.m_ContinueButton.Text = "Yes, I am the right person";
            this.m_ContinueButton.UseVisualStyleBackColor = false;
            this.m_ContinueButton.Click += new System.EventHandler(this.m_ContinueButton_Click);
            // 
            // m_ConnectTitleLabel
            // 
            this.m_ConnectTitleLabel.AutoSize = true;
            this.m_ConnectTitleLabel.BackColor = System.Drawing.Color.Transparent;
            this.m_ConnectTitleLabel.Font = new System.Drawing.Font("Segoe UI", 17.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_ConnectTitleLabel.Location = new System.Drawing.Point(37, 28);
            this.m_ConnectTitleLabel.Name = "m_ConnectTitleLabel";
            this.m_ConnectTitleLabel.Size = new System.Drawing.Size(423, 31);
            this.m_ConnectTitleLabel.TabIndex = 3;
            this.m_ConnectTitleLabel.Text = "Connect Company to Your Sage Account";
            // 
            // AreYouTheRightPerson
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(242, 245, 246);
            this.Controls.Add(this.m_BodyPanel);
            this.Controls.Add(this.m_ConnectTitleLabel);
            this.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Name = "AreYouTheRightPerson";
            this.Size = new System.Drawing.Size(825, 757);
            this.Load += new System.EventHandler(this.AreYouTheRightPerson_Load);
            this.m_BodyPanel.ResumeLayout(false);
            this.m_BodyPanel.PerformLayout();
            this.m_PanelInfo.ResumeLayout(false);
            this.m_PanelDetail.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
