namespace Privolia.AIDocCapture
{
    public partial class UploadFilesForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        protected Sage.DALRONO.RALNONO.Framework.UI.Controls.SageLabel m_uploadInstructions;
        protected Privolia.UI.Controls.General.GreenButton m_fileUploadButton;
        protected System.Windows.Forms.Panel m_emailUploadPanel;
        private Sage.DALRONO.RALNONO.Framework.UI.Controls.SageLabel m_emailUploadTitle;
        protected System.Windows.Forms.Panel m_directUploadPanel;
        private Sage.DALRONO.RALNONO.Framework.UI.Controls.SageLabel m_directUploadTitle;
        private Sage.DALRONO.RALNONO.Framework.UI.Controls.SageLabel m_emailUploadDescription;
        protected Privolia.UI.Controls.General.GreenButton m_cancelButton;
        protected System.Windows.Forms.FlowLayoutPanel m_actionButtonsPanel;
        protected Privolia.UI.Controls.General.GreenButton m_fileBrowseButton;
        private Sage.DALRONO.RALNONO.Framework.UI.Controls.SageLabel m_emailAddressTextLabel;
        private System.Windows.Forms.Panel m_fileBrowsePanel;
        private Sage.DALRONO.RALNONO.Framework.UI.Controls.SageLabel m_directUploadDescription;
        private System.Windows.Forms.Panel m_copyEmailPanel;
        private System.Windows.Forms.Label m_copyEmail;
        private System.Windows.Forms.PictureBox m_copyIcon;
        protected System.Windows.Forms.FlowLayoutPanel m_selectedFileListPanel;
        private Sage.DALRONO.RALNONO.Framework.UI.Controls.SageLabel m_selectedFileCountLabel;
        protected System.Windows.Forms.TableLayoutPanel m_selectedCountPanel;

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

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support.
        /// </summary>
        private void InitializeComponent()
        {
            Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo hotSpotInfo1 = new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo();
            Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo hotSpotInfo2 = new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo();
            Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo hotSpotInfo3 = new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo();
            Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo hotSpotInfo4 = new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo();
            Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo hotSpotInfo5 = new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo();
            Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo hotSpotInfo6 = new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo();
            Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo hotSpotInfo7 = new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo();
            this.m_uploadInstructions = new Sage.DALRONO.RALNONO.Framework.UI.Controls.SageLabel();
            this.m_fileUploadButton = new Privolia.UI.Controls.General.GreenButton();
            this.m_emailUploadPanel = new System.Windows.Forms.Panel();
            this.m_copyEmailPanel = new System.Windows.Forms.Panel();
            this.m_copyIcon = new System.Windows.Forms.PictureBox();
            this.m_copyEmail = new System.Windows.Forms.Label();
            this.m_emailAddressTextLabel = new Sage.DALRONO.RALNONO.Framework.UI.Controls.SageLabel();
            this.m_emailUploadDescription = new Sage.DALRONO.RALNONO.Framework.UI.Controls.SageLabel();
            this.m_emailUploadTitle = new Sage.DALRONO.RALNONO.Framework.UI.Controls.SageLabel();
            this.m_directUploadPanel = new System.Windows.Forms.Panel();
            this.m_directUploadDescription = new Sage.DALRONO.RALNONO.Framework.UI.Controls.SageLabel();
            this.m_fileBrowsePanel = new System.Windows.Forms.Panel();
            this.m_fileBrowseButton = new Privolia.UI.Controls.General.GreenButton();
            this.m_directUploadTitle = new Sage.DALRONO.RALNONO.Framework.UI.Controls.SageLabel();
            this.m_cancelButton = new Privolia.UI.Controls.General.GreenButton();
            this.m_actionButtonsPanel = new System.Windows.Forms.FlowLayoutPanel();
            this.m_selectedFileListPanel = new System.Windows.Forms.FlowLayoutPanel();
            this.m_selectedFileCountLabel = new Sage.DALRONO.RALNONO.Framework.UI.Controls.SageLabel();
            this.m_selectedCountPanel = new System.Windows.Forms.TableLayoutPanel();
            this.m_emailUploadPanel.SuspendLayout();
            this.m_copyEmailPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_copyIcon)).BeginInit();
            this.m_directUploadPanel.SuspendLayout();
            this.m_fileBrowsePanel.SuspendLayout();
            this.m_actionButtonsPanel.SuspendLayout();
            this.m_selectedCountPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_uploadInstructions
            // 
            this.m_uploadInstructions.AutoEllipsis = true;
            this.m_uploadInstructions.Font = new System.Drawing.Font("Segoe UI", 9.75F);
            hotSpotInfo1.Color = null;
            hotSpotInfo1.HelpId = null;
            hotSpotInfo1.HoverColor = null;
            hotSpotInfo1.ID = null;
            hotSpotInfo1.Type = Sage.DALRONO.RALNONO.Framework.UI.Controls.Enum_HotSpotType.Text;
            hotSpotInfo1.Value = "<m_uploadInstructions_HotSpots[0]>";
            this.m_uploadInstructions.HotSpots = new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo[] { hotSpotInfo1 };
            this.m_uploadInstructions.Location = new System.Drawing.Point(21, 9);
            this.m_uploadInstructions.Name = "m_uploadInstructions";
            this.m_uploadInstructions.Size = new System.Drawing.Size(548, 55);
            this.m_uploadInstructions.StatusString = null;
            this.m_uploadInstructions.TabIndex = 0;
            // 
            // m_fileUploadButton
            // 
            this.m_fileUploadButton.BackColor = System.Drawing.Color.FromArgb(0, 128, 93);
            this.m_fileUploadButton.Enabled = false;
            this.m_fileUploadButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.m_fileUploadButton.Font = new System.Drawing.Font("Segoe UI Semibold", 9.25F);
            this.m_fileUploadButton.ForeColor = System.Drawing.Color.White;
            this.m_fileUploadButton.Location = new System.Drawing.Point(0, 0);
            this.m_fileUploadButton.Margin = new System.Windows.Forms.Padding(0, 0, 8, 0);
            this.m_fileUploadButton.Name = "m_fileUploadButton";
            this.m_fileUploadButton.Size = new System.Drawing.Size(102, 32);
            this.m_fileUploadButton.TabIndex = 1;
            this.m_fileUploadButton.Text = "Upload files";
            this.m_fileUploadButton.UseVisualStyleBackColor = false;
            this.m_fileUploadButton.EnabledChanged += new System.EventHandler(this.m_fileUploadButton_EnabledChanged);
            this.m_fileUploadButton.Click += new System.EventHandler(this.m_fileUploadButton_Click);
            // 
            // m_emailUploadPanel
            // 
            this.m_emailUploadPanel.Controls.Add(this.m_copyEmailPanel);
            this.m_emailUploadPanel.Controls.Add(this.m_emailUploadDescription);
            this.m_emailUploadPanel.Controls.Add(this.m_emailUploadTitle);
            this.m_emailUploadPanel.Location = new System.Drawing.Point(18, 67);
            this.m_emailUploadPanel.Name = "m_emailUploadPanel";
            this.m_emailUploadPanel.Size = new System.Drawing.Size(564, 126);
            this.m_emailUploadPanel.TabIndex = 2;
            // 
            // m_copyEmailPanel
            // 
            this.m_copyEmailPanel.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.m_copyEmailPanel.BackColor = System.Drawing.SystemColors.Control;
            this.m_copyEmailPanel.Controls.Add(this.m_copyIcon);
            this.m_copyEmailPanel.Controls.Add(this.m_copyEmail);
            this.m_copyEmailPanel.Controls.Add(this.m_emailAddressTextLabel);
            this.m_copyEmailPanel.Location = new System.Drawing.Point(4, 55);
            this.m_copyEmailPanel.Margin = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.m_copyEmailPanel.Name = "m_copyEmailPanel";
            this.m_copyEmailPanel.Size = new System.Drawing.Size(547, 69);
            this.m_copyEmailPanel.TabIndex = 7;
            this.m_copyEmailPanel.Paint += new System.Windows.Forms.PaintEventHandler(this.m_copyEmailPanel_Paint);
            // 
            // m_copyIcon
            // 
            this.m_copyIcon.Cursor = System.Windows.Forms.Cursors.Hand;
            this.m_copyIcon.Location = new System.Drawing.Point(6, 34);
            this.m_copyIcon.Name = "m_copyIcon";
            this.m_copyIcon.Size = new System.Drawing.Size(21, 20);
            this.m_copyIcon.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.m_copyIcon.TabIndex = 6;
            this.m_copyIcon.TabStop = false;
            this.m_copyIcon.Click += new System.EventHandler(this.HandleCopyEmailToClipboard);
            this.m_copyIcon.DoubleClick += new System.EventHandler(this.HandleCopyEmailToClipboard);
            // 
            // m_copyEmail
            // 
            this.m_copyEmail.AutoEllipsis = true;
            this.m_copyEmail.AutoSize = true;
            this.m_copyEmail.Cursor = System.Windows.Forms.Cursors.Hand;
            this.m_copyEmail.Font = new System.Drawing.Font("Segoe UI Semibold", 9.75F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Underline))), System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_copyEmail.ForeColor = System.Drawing.Color.Green;
            this.m_copyEmail.Location = new System.Drawing.Point(29, 35);
            this.m_copyEmail.Name = "m_copyEmail";
            this.m_copyEmail.Size = new System.Drawing.Size(126, 17);
            this.m_copyEmail.TabIndex = 5;
            this.m_copyEmail.Text = "Copy email address";
            this.m_copyEmail.Click += new System.EventHandler(this.HandleCopyEmailToClipboard);
            this.m_copyEmail.DoubleClick += new System.EventHandler(this.HandleCopyEmailToClipboard);
            // 
            // m_emailAddressTextLabel
            // 
            this.m_emailAddressTextLabel.AutoEllipsis = true;
            this.m_emailAddressTextLabel.Font = new System.Drawing.Font("Segoe UI Semibold", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            hotSpotInfo2.Color = null;
            hotSpotInfo2.HelpId = null;
            hotSpotInfo2.HoverColor = null;
            hotSpotInfo2.ID = null;
            hotSpotInfo2.Type = Sage.DALRONO.RALNONO.Framework.UI.Controls.Enum_HotSpotType.Text;
            hotSpotInfo2.Value = "<companyname>@ai.example";
            this.m_emailAddressTextLabel.HotSpots = new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo[] { hotSpotInfo2 };
            this.m_emailAddressTextLabel.Location = new System.Drawing.Point(6, 9);
            this.m_emailAddressTextLabel.Name = "m_emailAddressTextLabel";
            this.m_emailAddressTextLabel.Size = new System.Drawing.Size(540, 17);
            this.m_emailAddressTextLabel.StatusString = null;
            this.m_emailAddressTextLabel.TabIndex = 4;
            // 
            // m_emailUploadDescription
            // 
            this.m_emailUploadDescription.AutoEllipsis = true;
            this.m_emailUploadDescription.Font = new System.Drawing.Font("Segoe UI", 9.75F);
            hotSpotInfo3.Color = null;
            hotSpotInfo3.HelpId = null;
            hotSpotInfo3.HoverColor = null;
            hotSpotInfo3.ID = null;
            hotSpotInfo3.Type = Sage.DALRONO.RALNONO.Framework.UI.Controls.Enum_HotSpotType.Text;
            hotSpotInfo3.Value = "Send transactions to:";
            this.m_emailUploadDescription.HotSpots = new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo[] { hotSpotInfo3 };
            this.m_emailUploadDescription.Location = new System.Drawing.Point(4, 28);
            this.m_emailUploadDescription.Name = "m_emailUploadDescription";
            this.m_emailUploadDescription.Size = new System.Drawing.Size(550, 24);
            this.m_emailUploadDescription.StatusString = null;
            this.m_emailUploadDescription.TabIndex = 3;
            // 
            // m_emailUploadTitle
            // 
            this.m_emailUploadTitle.AutoEllipsis = true;
            this.m_emailUploadTitle.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Bold);
            hotSpotInfo4.Color = null;
            hotSpotInfo4.HelpId = null;
            hotSpotInfo4.HoverColor = null;
            hotSpotInfo4.ID = null;
            hotSpotInfo4.Type = Sage.DALRONO.RALNONO.Framework.UI.Controls.Enum_HotSpotType.Text;
            hotSpotInfo4.Value = "Upload files by email";
            this.m_emailUploadTitle.HotSpots = new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo[] { hotSpotInfo4 };
            this.m_emailUploadTitle.Location = new System.Drawing.Point(4, 6);
            this.m_emailUploadTitle.Name = "m_emailUploadTitle";
            this.m_emailUploadTitle.Size = new System.Drawing.Size(551, 17);
            this.m_emailUploadTitle.StatusString = null;
            this.m_emailUploadTitle.TabIndex = 0;
            // 
            // m_directUploadPanel
            // 
            this.m_directUploadPanel.Controls.Add(this.m_directUploadDescription);
            this.m_directUploadPanel.Controls.Add(this.m_fileBrowsePanel);
            this.m_directUploadPanel.Controls.Add(this.m_directUploadTitle);
            this.m_directUploadPanel.Location = new System.Drawing.Point(18, 198);
            this.m_directUploadPanel.Name = "m_directUploadPanel";
            this.m_directUploadPanel.Size = new System.Drawing.Size(564, 148);
            this.m_directUploadPanel.TabIndex = 3;
            // 
            // m_directUploadDescription
            // 
            this.m_directUploadDescription.AutoEllipsis = true;
            this.m_directUploadDescription.Font = new System.Drawing.Font("Segoe UI", 9.75F);
            hotSpotInfo5.Color = null;
            hotSpotInfo5.HelpId = null;
            hotSpotInfo5.HoverColor = null;
            hotSpotInfo5.ID = null;
            hotSpotInfo5.Type = Sage.DALRONO.RALNONO.Framework.UI.Controls.Enum_HotSpotType.Text;
            hotSpotInfo5.Value = "Select transactions from your file explorer:";
            this.m_directUploadDescription.HotSpots = new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo[] { hotSpotInfo5 };
            this.m_directUploadDescription.Location = new System.Drawing.Point(4, 34);
            this.m_directUploadDescription.Name = "m_directUploadDescription";
            this.m_directUploadDescription.Size = new System.Drawing.Size(548, 17);
            this.m_directUploadDescription.StatusString = null;
            this.m_directUploadDescription.TabIndex = 7;
            // 
            // m_fileBrowsePanel
            // 
            this.m_fileBrowsePanel.AllowDrop = true;
            this.m_fileBrowsePanel.AutoSize = true;
            this.m_fileBrowsePanel.BackColor = System.Drawing.Color.White;
            this.m_fileBrowsePanel.Controls.Add(this.m_fileBrowseButton);
            this.m_fileBrowsePanel.Location = new System.Drawing.Point(4, 58);
            this.m_fileBrowsePanel.Name = "m_fileBrowsePanel";
            this.m_fileBrowsePanel.Size = new System.Drawing.Size(547, 89);
            this.m_fileBrowsePanel.TabIndex = 6;
            this.m_fileBrowsePanel.DragEnter += new System.Windows.Forms.DragEventHandler(this.m_fileBrowsePanel_DragEnter);
            this.m_fileBrowsePanel.DragLeave += new System.EventHandler(this.m_fileBrowsePanel_DragLeave);
            this.m_fileBrowsePanel.DragDrop += new System.Windows.Forms.DragEventHandler(this.m_fileBrowsePanel_DragDrop);
            this.m_fileBrowsePanel.Paint += new System.Windows.Forms.PaintEventHandler(this.m_fileBrowsePanel_Paint);
            // 
            // m_fileBrowseButton
            // 
            this.m_fileBrowseButton.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.m_fileBrowseButton.AutoEllipsis = true;
            this.m_fileBrowseButton.BackColor = System.Drawing.Color.FromArgb(0, 128, 93);
            this.m_fileBrowseButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.m_fileBrowseButton.Font = new System.Drawing.Font("Segoe UI Semibold", 9.25F);
            this.m_fileBrowseButton.ForeColor = System.Drawing.Color.White;
            this.m_fileBrowseButton.Location = new System.Drawing.Point(223, 28);
            this.m_fileBrowseButton.Name = "m_fileBrowseButton";
            this.m_fileBrowseButton.Size = new System.Drawing.Size(102, 32);
            this.m_fileBrowseButton.TabIndex = 3;
            this.m_fileBrowseButton.Text = "Browse files";
            this.m_fileBrowseButton.UseVisualStyleBackColor = false;
            this.m_fileBrowseButton.Click += new System.EventHandler(this.m_fileBrowseButton_Click);
            // 
            // m_directUploadTitle
            // 
            this.m_directUploadTitle.AutoEllipsis = true;
            this.m_directUploadTitle.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            hotSpotInfo6.Color = null;
            hotSpotInfo6.HelpId = null;
            hotSpotInfo6.HoverColor = null;
            hotSpotInfo6.ID = null;
            hotSpotInfo6.Type = Sage.DALRONO.RALNONO.Framework.UI.Controls.Enum_HotSpotType.Text;
            hotSpotInfo6.Value = "Upload files directly";
            this.m_directUploadTitle.HotSpots = new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo[] { hotSpotInfo6 };
            this.m_directUploadTitle.Location = new System.Drawing.Point(4, 10);
            this.m_directUploadTitle.Name = "m_directUploadTitle";
            this.m_directUploadTitle.Size = new System.Drawing.Size(551, 22);
            this.m_directUploadTitle.StatusString = null;
            this.m_directUploadTitle.TabIndex = 0;
            // 
            // m_cancelButton
            // 
            this.m_cancelButton.BackColor = System.Drawing.Color.FromArgb(230, 235, 237);
            this.m_cancelButton.FlatAppearance.BorderColor = System.Drawing.Color.Gray;
            this.m_cancelButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.m_cancelButton.Font = new System.Drawing.Font("Segoe UI Semibold", 9.25F);
            this.m_cancelButton.ForeColor = System.Drawing.Color.FromArgb(0, 128, 93);
            this.m_cancelButton.Location = new System.Drawing.Point(110, 0);
            this.m_cancelButton.Margin = new System.Windows.Forms.Padding(0);
            this.m_cancelButton.Name = "m_cancelButton";
            this.m_cancelButton.Size = new System.Drawing.Size(71, 31);
            this.m_cancelButton.TabIndex = 4;
            this.m_cancelButton.Text = "Cancel";
            this.m_cancelButton.UseVisualStyleBackColor = false;
            this.m_cancelButton.Click += new System.EventHandler(this.m_cancelButton_Click);
            // 
            // m_actionButtonsPanel
            // 
            this.m_actionButtonsPanel.AutoSize = true;
            this.m_actionButtonsPanel.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.m_actionButtonsPanel.BackColor = System.Drawing.SystemColors.Control;
            this.m_actionButtonsPanel.Controls.Add(this.m_fileUploadButton);
            this.m_actionButtonsPanel.Controls.Add(this.m_cancelButton);
            this.m_actionButtonsPanel.Location = new System.Drawing.Point(388, 410);
            this.m_actionButtonsPanel.Margin = new System.Windows.Forms.Padding(0);
            this.m_actionButtonsPanel.Name = "m_actionButtonsPanel";
            this.m_actionButtonsPanel.Size = new System.Drawing.Size(181, 32);
            this.m_actionButtonsPanel.TabIndex = 5;
            this.m_actionButtonsPanel.WrapContents = false;
            // 
            // m_selectedFileListPanel
            // 
            this.m_selectedFileListPanel.AutoScroll = true;
            this.m_selectedFileListPanel.AutoSize = true;
            this.m_selectedFileListPanel.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.m_selectedFileListPanel.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
            this.m_selectedFileListPanel.Location = new System.Drawing.Point(18, 370);
            this.m_selectedFileListPanel.Margin = new System.Windows.Forms.Padding(3, 3, 0, 3);
            this.m_selectedFileListPanel.MaximumSize = new System.Drawing.Size(571, 246);
            this.m_selectedFileListPanel.MinimumSize = new System.Drawing.Size(571, 0);
            this.m_selectedFileListPanel.Name = "m_selectedFileListPanel";
            this.m_selectedFileListPanel.Size = new System.Drawing.Size(571, 0);
            this.m_selectedFileListPanel.TabIndex = 6;
            this.m_selectedFileListPanel.Visible = false;
            this.m_selectedFileListPanel.WrapContents = false;
            // 
            // m_selectedFileCountLabel
            // 
            this.m_selectedFileCountLabel.Font = new System.Drawing.Font("Segoe UI", 9.75F);
            hotSpotInfo7.Color = null;
            hotSpotInfo7.HelpId = null;
            hotSpotInfo7.HoverColor = null;
            hotSpotInfo7.ID = null;
            hotSpotInfo7.Type = Sage.DALRONO.RALNONO.Framework.UI.Controls.Enum_HotSpotType.Text;
            hotSpotInfo7.Value = " ";
            this.m_selectedFileCountLabel.HotSpots = new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo[] { hotSpotInfo7 };
            this.m_selectedFileCountLabel.Location = new System.Drawing.Point(3, 0);
            this.m_selectedFileCountLabel.Name = "m_selectedFileCountLabel";
            this.m_selectedFileCountLabel.Size = new System.Drawing.Size(548, 22);
            this.m_selectedFileCountLabel.StatusString = null;
            this.m_selectedFileCountLabel.TabIndex = 7;
            this.m_selectedFileCountLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.m_selectedFileCountLabel.Visible = false;
            // 
            // m_selectedCountPanel
            // 
            this.m_selectedCountPanel.ColumnCount = 2;
            this.m_selectedCountPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.m_selectedCountPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.m_selectedCountPanel.Controls.Add(this.m_selectedFileCountLabel, 1, 0);
            this.m_selectedCountPanel.Location = new System.Drawing.Point(21, 348);
            this.m_selectedCountPanel.Name = "m_selectedCountPanel";
            this.m_selectedCountPanel.RowCount = 1;
            this.m_selectedCountPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.m_selectedCountPanel.Size = new System.Drawing.Size(554, 22);
            this.m_selectedCountPanel.TabIndex = 8;
            // 
            // UploadFilesForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(594, 466);
            this.Controls.Add(this.m_selectedCountPanel);
            this.Controls.Add(this.m_selectedFileListPanel);
            this.Controls.Add(this.m_actionButtonsPanel);
            this.Controls.Add(this.m_directUploadPanel);
            this.Controls.Add(this.m_emailUploadPanel);
            this.Controls.Add(this.m_uploadInstructions);
            this.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "UploadFilesForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Upload Files";
            this.m_emailUploadPanel.ResumeLayout(false);
            this.m_copyEmailPanel.ResumeLayout(false);
            this.m_copyEmailPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_copyIcon)).EndInit();
            this.m_directUploadPanel.ResumeLayout(false);
            this.m_directUploadPanel.PerformLayout();
            this.m_fileBrowsePanel.ResumeLayout(false);
            this.m_actionButtonsPanel.ResumeLayout(false);
            this.m_selectedCountPanel.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
