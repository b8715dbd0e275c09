namespace Sage.Zenvato.SageNetwork.UI.SetupWizard
{
    partial class SyncDataInfo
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
            this.m_SyncDataInfoTitleLabel = new System.Windows.Forms.Label();
            this.m_BodyPanel = new System.Windows.Forms.Panel();
            this.m_PanelInfo = new System.Windows.Forms.Panel();
            this.m_PanelImage = new System.Windows.Forms.Panel();
            this.m_PanelDetail = new System.Windows.Forms.Panel();
            this.m_CompanyCopiesLabel = new System.Windows.Forms.Label();
            this.m_DescriptionRichTextbox = new System.Windows.Forms.RichTextBox();
            this.m_CancelButton = new Sage.Zenvato.UI.Controls.CloudOnboarding.SolidCloudButton();
            this.m_ContinueButton = new Sage.Zenvato.UI.Controls.CloudOnboarding.SolidCloudButton();
            this.m_PanelDetail.SuspendLayout();
            this.m_PanelInfo.SuspendLayout();
            this.m_BodyPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_SyncDataInfoTitleLabel
            // 
            this.m_SyncDataInfoTitleLabel.BackColor = System.Drawing.Color.Transparent;
            this.m_SyncDataInfoTitleLabel.Font = new System.Drawing.Font("Segoe UI", 17.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_SyncDataInfoTitleLabel.Location = new System.Drawing.Point(30, 20);
            this.m_SyncDataInfoTitleLabel.Name = "m_SyncDataInfoTitleLabel";
            this.m_SyncDataInfoTitleLabel.Size = new System.Drawing.Size(723, 39);
            this.m_SyncDataInfoTitleLabel.TabIndex = 0;
            this.m_SyncDataInfoTitleLabel.Text = "Sync Data";
            // 
            // m_BodyPanel
            // 
            this.m_BodyPanel.BackColor = System.Drawing.Color.White;
            this.m_BodyPanel.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.m_BodyPanel.Controls.Add(this.m_ContinueButton);
            this.m_BodyPanel.Controls.Add(this.m_CancelButton);
            this.m_BodyPanel.Controls.Add(this.m_PanelInfo);
            this.m_BodyPanel.Controls.Add(this.m_DescriptionRichTextbox);
            this.m_BodyPanel.Location = new System.Drawing.Point(33, 76);
            this.m_BodyPanel.Name = "m_BodyPanel";
            this.m_BodyPanel.Size = new System.Drawing.Size(720, 515);
            this.m_BodyPanel.TabIndex = 0;
            // 
            // m_DescriptionRichTextbox
            // 
            this.m_DescriptionRichTextbox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_DescriptionRichTextbox.BackColor = System.Drawing.Color.White;
            this.m_DescriptionRichTextbox.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.m_DescriptionRichTextbox.Cursor = System.Windows.Forms.Cursors.Default;
            this.m_DescriptionRichTextbox.ReadOnly = true;
            this.m_DescriptionRichTextbox.Font = new System.Drawing.Font("Segoe UI", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_DescriptionRichTextbox.Location = new System.Drawing.Point(36, 30);
            this.m_DescriptionRichTextbox.Name = "m_DescriptionRichTextbox";
            this.m_DescriptionRichTextbox.Size = new System.Drawing.Size(644, 350);
            this.m_DescriptionRichTextbox.TabIndex = 0;
            this.m_DescriptionRichTextbox.TabStop = false;
            this.m_DescriptionRichTextbox.Text = "";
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
            this.m_CancelButton.TabIndex = 2;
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
            this.m_ContinueButton.Location = new System.Drawing.Point(440, 450);
            this.m_ContinueButton.Name = "m_ContinueButton";
            this.m_ContinueButton.Size = new System.Drawing.Size(120, 45);
            this.m_ContinueButton.TabIndex = 1;
            this.m_ContinueButton.Text = "Next";
            this.m_ContinueButton.UseVisualStyleBackColor = false;
            this.m_ContinueButton.Click += new System.EventHandler(this.m_ContinueButton_Click);
            // 
            // m_PanelInfo
            // 
            this.m_PanelInfo.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(119)))), ((int)(((byte)(200)))));
            this.m_PanelInfo.Controls.Add(this.m_PanelDetail);
            this.m_PanelInfo.Controls.Add(this.m_PanelImage);
            this.m_PanelInfo.Location = new System.Drawing.Point(36, 330);
            this.m_PanelInfo.Name = "m_PanelInfo";
            this.m_PanelInfo.Size = new System.Drawing.Size(643, 50);
            this.m_PanelInfo.TabIndex = 0;
            // 
            // m_PanelImage
            // 
            this.m_PanelImage.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(119)))), ((int)(((byte)(200)))));
            this.m_PanelImage.BackgroundImage = Sage.Zenvato.Common.ResourceManager.Instance.GetImage("icon-info-sm-white", false);
            this.m_PanelImage.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.m_PanelImage.ForeColor = System.Drawing.SystemColors.ControlText;
            this.m_PanelImage.Location = new System.Drawing.Point(0, 0);
            this.m_PanelImage.Margin = new System.Windows.Forms.Padding(6);
            this.m_PanelImage.Name = "m_PanelImage";
            this.m_PanelImage.Size = new System.Drawing.Size(56, 50);
            this.m_PanelImage.TabIndex = 0;
            // 
            // m_PanelDetail
            // 
            this.m_PanelDetail.BackColor = System.Drawing.Color.White;
            this.m_PanelDetail.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.m_PanelDetail.Controls.Add(this.m_CompanyCopiesLabel);
            this.m_PanelDetail.Location = new System.Drawing.Point(56, 4);
            this.m_PanelDetail.Margin = new System.Windows.Forms.Padding(6);
            this.m_PanelDetail.Name = "m_PanelDetail";
            this.m_PanelDetail.Size = new System.Drawing.Size(581, 42);
            this.m_PanelDetail.TabIndex = 0;
            // 
            // m_CompanyCopiesLabel
            // 
            this.m_CompanyCopiesLabel.BackColor = System.Drawing.Color.Transparent;
            this.m_CompanyCopiesLabel.Font = new System.Drawing.Font("Segoe UI", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_CompanyCopiesLabel.Location = new System.Drawing.Point(0, 0);
            this.m_CompanyCopiesLabel.Name = "m_CompanyCopiesLabel";
            this.m_CompanyCopiesLabel.Padding = new System.Windows.Forms.Padding(6, 0, 6, 0);
            this.m_CompanyCopiesLabel.Size = new System.Drawing.Size(585, 42);
            this.m_CompanyCopiesLabel.TabIndex = 0;
            this.m_CompanyCopiesLabel.Text = "Label info";
            // 
            // SyncDataInfo
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.m_BodyPanel);
            this.Controls.Add(this.m_SyncDataInfoTitleLabel);
            this.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Name = "SyncDataInfo";
            this.Size = new System.Drawing.Size(784, 639);
            this.m_PanelDetail.ResumeLayout(false);
            this.m_PanelInfo.ResumeLayout(false);
            this.m_BodyPanel.ResumeLayout(false);
            this.m_BodyPanel.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label m_SyncDataInfoTitleLabel;
        private System.Windows.Forms.Panel m_BodyPanel;
        private System.Windows.Forms.Panel m_PanelInfo;
        private System.Windows.Forms.Panel m_PanelImage;
        private System.Windows.Forms.Panel m_PanelDetail;
        private System.Windows.Forms.Label m_CompanyCopiesLabel;
        private System.Windows.Forms.RichTextBox m_DescriptionRichTextbox;
        private Sage.Zenvato.UI.Controls.CloudOnboarding.SolidCloudButton m_CancelButton;
        private Sage.Zenvato.UI.Controls.CloudOnboarding.SolidCloudButton m_ContinueButton;
    }
}
