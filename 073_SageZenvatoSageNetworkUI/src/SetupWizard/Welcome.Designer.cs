namespace Sage.Zenvato.SageNetwork.UI.SetupWizard
{
    partial class Welcome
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
            this.m_WelcomePageTitleLabel = new System.Windows.Forms.Label();
            this.m_BodyPanel = new System.Windows.Forms.Panel();
            this.m_DescriptionTitleLabel = new System.Windows.Forms.Label();
            this.m_DescriptionRichTextbox = new System.Windows.Forms.RichTextBox();
            this.m_EmailInfoLabel = new Sage.Zenvato.UI.Controls.ZenvatoLabel();
            Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo emailInfoHotSpot = new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo();
            Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo emailValueHotSpot = new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo();
            this.m_AgreeToTermsCheckBox = new System.Windows.Forms.CheckBox();
            this.m_AgreeToTermsLabel = new Sage.Zenvato.UI.Controls.ZenvatoLabel();
            Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo agreeOpeningHotSpot = new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo();
            Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo termsLinkHotSpot = new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo();
            this.m_CancelButton = new Sage.Zenvato.UI.Controls.CloudOnboarding.SolidCloudButton();
            this.m_ContinueButton = new Sage.Zenvato.UI.Controls.CloudOnboarding.SolidCloudButton();
            this.m_BodyPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_WelcomePageTitleLabel
            // 
            this.m_WelcomePageTitleLabel.BackColor = System.Drawing.Color.Transparent;
            this.m_WelcomePageTitleLabel.Font = new System.Drawing.Font("Segoe UI", 17.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_WelcomePageTitleLabel.Location = new System.Drawing.Point(30, 20);
            this.m_WelcomePageTitleLabel.Name = "m_WelcomePageTitleLabel";
            this.m_WelcomePageTitleLabel.Size = new System.Drawing.Size(723, 39);
            this.m_WelcomePageTitleLabel.TabIndex = 0;
            this.m_WelcomePageTitleLabel.Text = "Welcome to AR Automation";
            // 
            // m_BodyPanel
            // 
            this.m_BodyPanel.BackColor = System.Drawing.Color.White;
            this.m_BodyPanel.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.m_BodyPanel.Controls.Add(this.m_ContinueButton);
            this.m_BodyPanel.Controls.Add(this.m_CancelButton);
            this.m_BodyPanel.Controls.Add(this.m_AgreeToTermsLabel);
            this.m_BodyPanel.Controls.Add(this.m_AgreeToTermsCheckBox);
            this.m_BodyPanel.Controls.Add(this.m_EmailInfoLabel);
            this.m_BodyPanel.Controls.Add(this.m_DescriptionRichTextbox);
            this.m_BodyPanel.Controls.Add(this.m_DescriptionTitleLabel);
            this.m_BodyPanel.Location = new System.Drawing.Point(33, 76);
            this.m_BodyPanel.Name = "m_BodyPanel";
            this.m_BodyPanel.Size = new System.Drawing.Size(720, 515);
            this.m_BodyPanel.TabIndex = 0;
            // 
            // m_DescriptionTitleLabel
            // 
            this.m_DescriptionTitleLabel.BackColor = System.Drawing.Color.Transparent;
            this.m_DescriptionTitleLabel.Font = new System.Drawing.Font("Segoe UI", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_DescriptionTitleLabel.Location = new System.Drawing.Point(36, 30);
            this.m_DescriptionTitleLabel.Name = "m_DescriptionTitleLabel";
            this.m_DescriptionTitleLabel.Size = new System.Drawing.Size(195, 40);
            this.m_DescriptionTitleLabel.TabIndex = 0;
            this.m_DescriptionTitleLabel.Text = "AR Automation";
            // 
            // m_DescriptionRichTextbox
            // 
            this.m_DescriptionRichTextbox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.m_DescriptionRichTextbox.BackColor = System.Drawing.Color.White;
            this.m_DescriptionRichTextbox.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.m_DescriptionRichTextbox.Cursor = System.Windows.Forms.Cursors.Default;
            this.m_DescriptionRichTextbox.ReadOnly = true;
            this.m_DescriptionRichTextbox.Font = new System.Drawing.Font("Segoe UI", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_DescriptionRichTextbox.Location = new System.Drawing.Point(38, 92);
            this.m_DescriptionRichTextbox.Name = "m_DescriptionRichTextbox";
            this.m_DescriptionRichTextbox.Size = new System.Drawing.Size(644, 80);
            this.m_DescriptionRichTextbox.TabIndex = 0;
            this.m_DescriptionRichTextbox.TabStop = false;
            this.m_DescriptionRichTextbox.Text = "";
            // 
            // m_EmailInfoLabel
            // 
            this.m_EmailInfoLabel.BackColor = System.Drawing.Color.Transparent;
            this.m_EmailInfoLabel.Font = new System.Drawing.Font("Segoe UI", 11.25F);
            emailInfoHotSpot.Color = null;
            emailInfoHotSpot.HelpId = null;
            emailInfoHotSpot.HoverColor = null;
            emailInfoHotSpot.ID = null;
            emailInfoHotSpot.Type = Sage.DALRONO.RALNONO.Framework.UI.Controls.Enum_HotSpotType.Text;
            emailInfoHotSpot.Value = "If prompted, login using the cloud owner Sage account: ";
            emailValueHotSpot.Bold = true;
            emailValueHotSpot.Color = null;
            emailValueHotSpot.HelpId = null;
            emailValueHotSpot.HoverColor = null;
            emailValueHotSpot.ID = null;
            emailValueHotSpot.Type = Sage.DALRONO.RALNONO.Framework.UI.Controls.Enum_HotSpotType.Text;
            emailValueHotSpot.Value = "<email address>";
            this.m_EmailInfoLabel.HotSpots = new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo[] {
        emailInfoHotSpot,
        emailValueHotSpot};
            this.m_EmailInfoLabel.Location = new System.Drawing.Point(38, 215);
            this.m_EmailInfoLabel.Name = "m_EmailInfoLabel";
            this.m_EmailInfoLabel.Size = new System.Drawing.Size(641, 50);
            this.m_EmailInfoLabel.StatusString = null;
            this.m_EmailInfoLabel.TabIndex = 0;
            // 
            // m_AgreeToTermsCheckBox
            // 
            this.m_AgreeToTermsCheckBox.Font = new System.Drawing.Font("Segoe UI", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_AgreeToTermsCheckBox.Location = new System.Drawing.Point(38, 276);
            this.m_AgreeToTermsCheckBox.Name = "m_AgreeToTermsCheckBox";
            this.m_AgreeToTermsCheckBox.Size = new System.Drawing.Size(15, 16);
            this.m_AgreeToTermsCheckBox.TabIndex = 1;
            this.m_AgreeToTermsCheckBox.UseVisualStyleBackColor = true;
            this.m_AgreeToTermsCheckBox.CheckedChanged += new System.EventHandler(this.m_AgreeToTermsCheckBox_CheckedChanged);
            // 
            // m_AgreeToTermsLabel
            // 
            this.m_AgreeToTermsLabel.BackColor = System.Drawing.Color.Transparent;
            this.m_AgreeToTermsLabel.Font = new System.Drawing.Font("Segoe UI", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            agreeOpeningHotSpot.Color = null;
            agreeOpeningHotSpot.HelpId = null;
            agreeOpeningHotSpot.HoverColor = null;
            agreeOpeningHotSpot.ID = null;
            agreeOpeningHotSpot.Type = Sage.DALRONO.RALNONO.Framework.UI.Controls.Enum_HotSpotType.Text;
            agreeOpeningHotSpot.Value = "I agree to the ";
            termsLinkHotSpot.Color = "SeaGreen";
            termsLinkHotSpot.EnableTextClickEvents = true;
            termsLinkHotSpot.HelpId = null;
            termsLinkHotSpot.HoverColor = null;
            termsLinkHotSpot.ID = LINK_SAGENETWORKTERMSERVICE_ID;
            termsLinkHotSpot.Type = Sage.DALRONO.RALNONO.Framework.UI.Controls.Enum_HotSpotType.Link;
            termsLinkHotSpot.Value = " Sage Network Terms of Service";
            this.m_AgreeToTermsLabel.HotSpots = new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo[] {
        agreeOpeningHotSpot,
        termsLinkHotSpot};
            this.m_AgreeToTermsLabel.Location = new System.Drawing.Point(58, 273);
            this.m_AgreeToTermsLabel.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
            this.m_AgreeToTermsLabel.Name = "m_AgreeToTermsLabel";
            this.m_AgreeToTermsLabel.Size = new System.Drawing.Size(307, 20);
            this.m_AgreeToTermsLabel.TabIndex = 0;
            this.m_AgreeToTermsLabel.StatusString = null;
            this.m_AgreeToTermsLabel.HotSpotClicked += new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotEventHandler(this.m_SageNetworkTermsOfServiceClicked);
            // 
            // m_CancelButton
            // 
            this.m_CancelButton.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.m_CancelButton.BackColor = System.Drawing.Color.Transparent;
            this.m_CancelButton.Cursor = System.Windows.Forms.Cursors.Hand;
            this.m_CancelButton.FlatAppearance.BorderSize = 2;
            this.m_CancelButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.m_CancelButton.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_CancelButton.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(128)))), ((int)(((byte)(93)))));
            this.m_CancelButton.Location = new System.Drawing.Point(574, 450);
            this.m_CancelButton.Name = "m_CancelButton";
            this.m_CancelButton.Size = new System.Drawing.Size(116, 45);
            this.m_CancelButton.TabIndex = 3;
            this.m_CancelButton.Text = "Cancel";
            this.m_CancelButton.UseVisualStyleBackColor = false;
            this.m_CancelButton.Click += new System.EventHandler(this.m_CancelButton_Click);
            // 
            // m_ContinueButton
            // 
            this.m_ContinueButton.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.m_ContinueButton.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(128)))), ((int)(((byte)(93)))));
            this.m_ContinueButton.Cursor = System.Windows.Forms.Cursors.Hand;
            this.m_ContinueButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.m_ContinueButton.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_ContinueButton.ForeColor = System.Drawing.Color.White;
            this.m_ContinueButton.Location = new System.Drawing.Point(428, 450);
            this.m_ContinueButton.Name = "m_ContinueButton";
            this.m_ContinueButton.Size = new System.Drawing.Size(130, 45);
            this.m_ContinueButton.Text = "Get started";
            this.m_ContinueButton.TabIndex = 2;
            this.m_ContinueButton.UseVisualStyleBackColor = false;
            this.m_ContinueButton.Enabled = false;
            this.m_ContinueButton.Click += new System.EventHandler(this.m_ContinueButton_Click);
            // 
            // Welcome
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.m_BodyPanel);
            this.Controls.Add(this.m_WelcomePageTitleLabel);
            this.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Name = "Welcome";
            this.Size = new System.Drawing.Size(784, 639);
            this.m_BodyPanel.ResumeLayout(false);
            this.m_BodyPanel.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.Label m_WelcomePageTitleLabel;
        private System.Windows.Forms.Panel m_BodyPanel;
        private System.Windows.Forms.Label m_DescriptionTitleLabel;
        private System.Windows.Forms.RichTextBox m_DescriptionRichTextbox;
        private Sage.Zenvato.UI.Controls.ZenvatoLabel m_EmailInfoLabel;
        private System.Windows.Forms.CheckBox m_AgreeToTermsCheckBox;
        private Sage.Zenvato.UI.Controls.ZenvatoLabel m_AgreeToTermsLabel;
        private Sage.Zenvato.UI.Controls.CloudOnboarding.SolidCloudButton m_CancelButton;
        private Sage.Zenvato.UI.Controls.CloudOnboarding.SolidCloudButton m_ContinueButton;
    }
}
