/*
 * Lays out the user-matching wizard page: a title above a white body panel holding the
 * description, two column headings, the user card list and the Continue button. The button's Click
 * and the page's Load are wired to handlers in the other half of this partial class.
 */
namespace Sage.Zenvato.UI.CloudOnboarding
{
    partial class MigrateUsers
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
            // Designer components are released only on explicit disposal, and the container may be
            // null when none were added.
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
            this.m_ConnectTitleLabel = new System.Windows.Forms.Label();
            this.m_ExistingServicesDescriptionLabel = new System.Windows.Forms.Label();
            this.m_ContinueButton = new Sage.Zenvato.UI.Controls.CloudOnboarding.SolidCloudButton();
            this.m_BodyPanel = new System.Windows.Forms.Panel();
            this.m_UserProfilesLabel = new System.Windows.Forms.Label();
            this.m_EmailAddressLabel = new System.Windows.Forms.Label();
            this.m_UserCardListPanel = new Sage.Zenvato.UI.CloudOnboarding.MigrationComponents.UserCardListPanel();
            this.m_BodyPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_ConnectTitleLabel
            // 
            this.m_ConnectTitleLabel.AutoSize = true;
            this.m_ConnectTitleLabel.BackColor = System.Drawing.Color.Transparent;
            this.m_ConnectTitleLabel.Font = new System.Drawing.Font("Segoe UI", 17.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_ConnectTitleLabel.Location = new System.Drawing.Point(34, 33);
            this.m_ConnectTitleLabel.Name = "m_ConnectTitleLabel";
            this.m_ConnectTitleLabel.Size = new System.Drawing.Size(637, 31);
            this.m_ConnectTitleLabel.TabIndex = 4;
            this.m_ConnectTitleLabel.Text = "Match Sage 50 users with their Remote Data Access email addresses";
            // 
            // m_ExistingServicesDescriptionLabel
            // 
            this.m_ExistingServicesDescriptionLabel.BackColor = System.Drawing.Color.Transparent;
            this.m_ExistingServicesDescriptionLabel.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_ExistingServicesDescriptionLabel.Location = new System.Drawing.Point(36, 38);
            this.m_ExistingServicesDescriptionLabel.Name = "m_ExistingServicesDescriptionLabel";
            this.m_ExistingServicesDescriptionLabel.Size = new System.Drawing.Size(673, 77);
            this.m_ExistingServicesDescriptionLabel.TabIndex = 8;
            this.m_ExistingServicesDescriptionLabel.Text = "Match existing Sage 50 users with their email addresses that they used to access " +
    "companies through Remote Data Access. You can remove email addresses for users w" +
    "ho no longer require access to company data.";
            // 
            // m_ContinueButton
            // 
            this.m_ContinueButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom)));
            this.m_ContinueButton.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(128)))), ((int)(((byte)(93)))));
            this.m_ContinueButton.Cursor = System.Windows.Forms.Cursors.Hand;
            this.m_ContinueButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.m_ContinueButton.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_ContinueButton.ForeColor = System.Drawing.Color.White;
            this.m_ContinueButton.Location = new System.Drawing.Point(588, 510);
            this.m_ContinueButton.Name = "m_ContinueButton";
            this.m_ContinueButton.Size = new System.Drawing.Size(121, 48);
            this.m_ContinueButton.TabIndex = 2;
            this.m_ContinueButton.Text = "Continue";
            this.m_ContinueButton.UseVisualStyleBackColor = false;
            this.m_ContinueButton.Click += new System.EventHandler(this.m_ContinueButton_Click);
            // 
            // m_BodyPanel
            // 
            this.m_BodyPanel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_BodyPanel.BackColor = System.Drawing.Color.White;
            this.m_BodyPanel.Controls.Add(this.m_UserProfilesLabel);
            this.m_BodyPanel.Controls.Add(this.m_EmailAddressLabel);
            this.m_BodyPanel.Controls.Add(this.m_UserCardListPanel);
            this.m_BodyPanel.Controls.Add(this.m_ContinueButton);
            this.m_BodyPanel.Controls.Add(this.m_ExistingServicesDescriptionLabel);
            this.m_BodyPanel.Location = new System.Drawing.Point(40, 96);
            this.m_BodyPanel.Name = "m_BodyPanel";
            this.m_BodyPanel.Size = new System.Drawing.Size(745, 599);
            this.m_BodyPanel.TabIndex = 5;
            // 
            // m_UserProfilesLabel
            // 
            this.m_UserProfilesLabel.AutoSize = true;
            this.m_UserProfilesLabel.Font = new System.Drawing.Font("Segoe UI Semibold", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_UserProfilesLabel.Location = new System.Drawing.Point(438, 150);
            this.m_UserProfilesLabel.Name = "m_UserProfilesLabel";
            this.m_UserProfilesLabel.Size = new System.Drawing.Size(163, 21);
            this.m_UserProfilesLabel.TabIndex = 12;
            this.m_UserProfilesLabel.Text = "Sage 50 user profiles";
            // 
            // m_EmailAddressLabel
            // 
            this.m_EmailAddressLabel.AutoSize = true;
            this.m_EmailAddressLabel.Font = new System.Drawing.Font("Segoe UI Semibold", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_EmailAddressLabel.Location = new System.Drawing.Point(59, 150);
            this.m_EmailAddressLabel.Name = "m_EmailAddressLabel";
            this.m_EmailAddressLabel.Size = new System.Drawing.Size(125, 21);
            this.m_EmailAddressLabel.TabIndex = 11;
            this.m_EmailAddressLabel.Text = "Email addresses";
            // 
            // m_UserCardListPanel
            // 
            this.m_UserCardListPanel.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_UserCardListPanel.Location = new System.Drawing.Point(33, 184);
            this.m_UserCardListPanel.Name = "m_UserCardListPanel";
            this.m_UserCardListPanel.Size = new System.Drawing.Size(699, 309);
            this.m_UserCardListPanel.TabIndex = 10;
            // 
            // MigrateUsers
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(242)))), ((int)(((byte)(245)))), ((int)(((byte)(246)))));
            this.Controls.Add(this.m_BodyPanel);
            this.Controls.Add(this.m_ConnectTitleLabel);
            this.Font = new System.Drawing.Font("Segoe UI", 8.25F);
            this.Name = "MigrateUsers";
            this.Size = new System.Drawing.Size(825, 757);
            this.Load += new System.EventHandler(this.MigrateUsers_Load);
            this.m_BodyPanel.ResumeLayout(false);
            this.m_BodyPanel.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        private System.Windows.Forms.Label m_ConnectTitleLabel;
        private System.Windows.Forms.Label m_ExistingServicesDescriptionLabel;
        private Sage.Zenvato.UI.Controls.CloudOnboarding.SolidCloudButton m_ContinueButton;
        private System.Windows.Forms.Panel m_BodyPanel;
        /// <summary>
        /// Filled in OnLoad; the Continue handler pairs each selection here with the cloud ID at
        /// the same index.
        /// </summary>
        private MigrationComponents.UserCardListPanel m_UserCardListPanel;
        private System.Windows.Forms.Label m_UserProfilesLabel;
        private System.Windows.Forms.Label m_EmailAddressLabel;
    }
}
