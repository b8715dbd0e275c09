namespace Sage.Zenvato.BelviVan.UI
{
    partial class AccountMappingDialog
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
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo hotSpotInfo1 = new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo();
            Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo hotSpotInfo2 = new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo();
            this.m_InformationTextBox = new Sage.DALRONO.RALNONO.Framework.UI.Controls.SageTextBox();
            this.m_comboBoxLabel = new Sage.DALRONO.RALNONO.Framework.UI.Controls.SageLabel();
            this.m_SeparatorLine = new Sage.DALRONO.RALNONO.Framework.UI.Controls.SageLabel();
            this.m_MapButton = new Sage.DALRONO.RALNONO.Framework.UI.Controls.SageButton();
            this.m_cancelButton = new Sage.DALRONO.RALNONO.Framework.UI.Controls.SageButton();
            this.m_HelpLink = new System.Windows.Forms.LinkLabel();
            this.m_accountSDEControl = new Sage.Zenvato.UI.Controls.AccountSDEControl();
            this.m_mapAccountImage = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.m_mapAccountImage)).BeginInit();
            this.SuspendLayout();
            // 
            // m_advisorNotificationIcon
            // 
            this.m_advisorNotificationIcon.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.m_advisorNotificationIcon.Location = new System.Drawing.Point(225, 31);
            this.m_advisorNotificationIcon.Size = new System.Drawing.Size(16, 15);
            // 
            // m_InformationTextBox
            // 
            this.m_InformationTextBox.BackColor = System.Drawing.SystemColors.Menu;
            this.m_InformationTextBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.m_InformationTextBox.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.m_InformationTextBox.IsHostModal = false;
            this.m_InformationTextBox.Location = new System.Drawing.Point(36, 13);
            this.m_InformationTextBox.Multiline = true;
            this.m_InformationTextBox.Name = "m_InformationTextBox";
            this.m_InformationTextBox.OverridesAutomationID = "m_InformationTextBox";
            this.m_InformationTextBox.OverridesAutomationName = null;
            this.m_InformationTextBox.PromptColor = System.Drawing.SystemColors.ControlText;
            this.m_InformationTextBox.PromptStyle = Sage.DALRONO.RALNONO.Framework.UI.Controls.PromptVisibilityStyle.Always;
            this.m_InformationTextBox.Size = new System.Drawing.Size(378, 54);
            this.m_InformationTextBox.TabIndex = 0;
            this.m_InformationTextBox.TabStop = false;
            this.m_InformationTextBox.Text = "<Display Ledger Online account ID and error messages xxxxxxxxxxxxxxxx xxxxxxxxxxxxxxxxxxxxxxxx, and ask users to pick a Ledger Desktop account from the dropdown below>";
            // 
            // m_comboBoxLabel
            // 
            this.m_comboBoxLabel.AutoSize = true;
            this.m_comboBoxLabel.BackColor = System.Drawing.Color.Transparent;
            this.m_comboBoxLabel.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            hotSpotInfo1.Color = null;
            hotSpotInfo1.HelpId = null;
            hotSpotInfo1.HoverColor = null;
            hotSpotInfo1.ID = null;
            hotSpotInfo1.Type = Sage.DALRONO.RALNONO.Framework.UI.Controls.Enum_HotSpotType.None;
            hotSpotInfo1.Value = "Ledger Desktop account:";
            this.m_comboBoxLabel.HotSpots = new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo[] { hotSpotInfo1 };
            this.m_comboBoxLabel.Location = new System.Drawing.Point(42, 87);
            this.m_comboBoxLabel.Name = "m_comboBoxLabel";
            this.m_comboBoxLabel.Size = new System.Drawing.Size(108, 16);
            this.m_comboBoxLabel.StatusString = null;
            this.m_comboBoxLabel.TabIndex = 1;
            // 
            // m_SeparatorLine
            // 
            this.m_SeparatorLine.BackColor = System.Drawing.Color.Black;
            this.m_SeparatorLine.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            hotSpotInfo2.Color = null;
            hotSpotInfo2.HelpId = null;
            hotSpotInfo2.HoverColor = null;
            hotSpotInfo2.ID = null;
            hotSpotInfo2.Type = Sage.DALRONO.RALNONO.Framework.UI.Controls.Enum_HotSpotType.None;
            hotSpotInfo2.Value = "";
            this.m_SeparatorLine.HotSpots = new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo[] { hotSpotInfo2 };
            this.m_SeparatorLine.Location = new System.Drawing.Point(0, 141);
            this.m_SeparatorLine.Name = "m_SeparatorLine";
            this.m_SeparatorLine.Size = new System.Drawing.Size(514, 1);
            this.m_SeparatorLine.StatusString = null;
            this.m_SeparatorLine.TabIndex = 3;
            // 
            // m_MapButton
            // 
            this.m_MapButton.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.m_MapButton.Location = new System.Drawing.Point(187, 154);
            this.m_MapButton.Name = "m_MapButton";
            this.m_MapButton.OverridesAutomationID = null;
            this.m_MapButton.OverridesAutomationName = null;
            this.m_MapButton.Size = new System.Drawing.Size(111, 30);
            this.m_MapButton.TabIndex = 5;
            this.m_MapButton.Text = "OK";
            this.m_MapButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.m_MapButton.UseVisualStyleBackColor = true;
            this.m_MapButton.Click += new System.EventHandler(this.m_MapButton_Click);
            // 
            // m_cancelButton
            // 
            this.m_cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.m_cancelButton.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.m_cancelButton.Location = new System.Drawing.Point(307, 154);
            this.m_cancelButton.Name = "m_cancelButton";
            this.m_cancelButton.OverridesAutomationID = null;
            this.m_cancelButton.OverridesAutomationName = null;
            this.m_cancelButton.Size = new System.Drawing.Size(107, 30);
            this.m_cancelButton.TabIndex = 6;
            this.m_cancelButton.Text = "Cancel";
            this.m_cancelButton.UseVisualStyleBackColor = true;
            // 
            // m_HelpLink
            // 
            this.m_HelpLink.AutoSize = true;
            this.m_HelpLink.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.m_HelpLink.Location = new System.Drawing.Point(24, 161);
            this.m_HelpLink.Name = "m_HelpLink";
            this.m_HelpLink.Size = new System.Drawing.Size(33, 16);
            this.m_HelpLink.TabIndex = 7;
            this.m_HelpLink.TabStop = true;
            this.m_HelpLink.Text = "Help";
            this.m_HelpLink.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.m_HelpLink_LinkClicked);
            // 
            // m_accountSDEControl
            // 
            this.m_accountSDEControl.DropBoxSize = new System.Drawing.Size(492, 177);
            this.m_accountSDEControl.EditEnabled = false;
            this.m_accountSDEControl.IsHostModal = false;
            this.m_accountSDEControl.ListSelectionRequired = false;
            this.m_accountSDEControl.Location = new System.Drawing.Point(156, 85);
            this.m_accountSDEControl.MaxLength = 15;
            this.m_accountSDEControl.Name = "m_accountSDEControl";
            this.m_accountSDEControl.OverridesAutomationID = "accountSDEControl1";
            this.m_accountSDEControl.OverridesAutomationName = null;
            this.m_accountSDEControl.PreferredAccountType = null;
            this.m_accountSDEControl.PromptColor = System.Drawing.SystemColors.GrayText;
            this.m_accountSDEControl.ReloadOnLeave = true;
            this.m_accountSDEControl.Size = new System.Drawing.Size(258, 22);
            this.m_accountSDEControl.SortEnabled = false;
            this.m_accountSDEControl.TabIndex = 8;
            this.m_accountSDEControl.ValidateOnKeyPress = true;
            // 
            // m_mapAccountImage
            // 
            this.m_mapAccountImage.Location = new System.Drawing.Point(12, 13);
            this.m_mapAccountImage.Name = "m_mapAccountImage";
            this.m_mapAccountImage.Size = new System.Drawing.Size(18, 21);
            this.m_mapAccountImage.TabIndex = 9;
            this.m_mapAccountImage.TabStop = false;
            // 
            // AccountMappingDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 14F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.ClientSize = new System.Drawing.Size(449, 201);
            this.Controls.Add(this.m_mapAccountImage);
            this.Controls.Add(this.m_accountSDEControl);
            this.Controls.Add(this.m_HelpLink);
            this.Controls.Add(this.m_cancelButton);
            this.Controls.Add(this.m_MapButton);
            this.Controls.Add(this.m_SeparatorLine);
            this.Controls.Add(this.m_comboBoxLabel);
            this.Controls.Add(this.m_InformationTextBox);
            this.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.Name = "AccountMappingDialog";
            this.ShowIcon = false;
            this.Text = "Mobile Invoicing - Account Matching";
            this.Controls.SetChildIndex(this.m_InformationTextBox, 0);
            this.Controls.SetChildIndex(this.m_comboBoxLabel, 0);
            this.Controls.SetChildIndex(this.m_SeparatorLine, 0);
            this.Controls.SetChildIndex(this.m_MapButton, 0);
            this.Controls.SetChildIndex(this.m_cancelButton, 0);
            this.Controls.SetChildIndex(this.m_HelpLink, 0);
            this.Controls.SetChildIndex(this.m_accountSDEControl, 0);
            this.Controls.SetChildIndex(this.m_mapAccountImage, 0);
            this.Controls.SetChildIndex(this.m_advisorNotificationIcon, 0);
            ((System.ComponentModel.ISupportInitialize)(this.m_mapAccountImage)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private Sage.DALRONO.RALNONO.Framework.UI.Controls.SageTextBox m_InformationTextBox;
        private Sage.DALRONO.RALNONO.Framework.UI.Controls.SageLabel m_comboBoxLabel;
        private Sage.DALRONO.RALNONO.Framework.UI.Controls.SageLabel m_SeparatorLine;
        private Sage.DALRONO.RALNONO.Framework.UI.Controls.SageButton m_MapButton;
        private Sage.DALRONO.RALNONO.Framework.UI.Controls.SageButton m_cancelButton;
        private System.Windows.Forms.LinkLabel m_HelpLink;
        private Sage.Zenvato.UI.Controls.AccountSDEControl m_accountSDEControl;
        private System.Windows.Forms.PictureBox m_mapAccountImage;
    }
}
