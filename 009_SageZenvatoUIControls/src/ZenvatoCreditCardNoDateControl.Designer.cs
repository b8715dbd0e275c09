using Sage.DALRONO.RALNONO.Framework.UI.Controls;

namespace Sage.Zenvato.UI.Controls
{
    partial class ZenvatoCreditCardNoDateControl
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

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support.
        /// </summary>
        private void InitializeComponent()
        {
            HotSpotInfo hotSpotInfo1 = new HotSpotInfo();
            HotSpotInfo hotSpotInfo2 = new HotSpotInfo();
            HotSpotInfo hotSpotInfo3 = new HotSpotInfo();
            HotSpotInfo hotSpotInfo4 = new HotSpotInfo();
            HotSpotInfo hotSpotInfo5 = new HotSpotInfo();
            this.m_btnDeleteCCRecord = new System.Windows.Forms.Button();
            this.lblCcNumber = new ZenvatoLabel();
            this.lblCcExpireDateLabel = new ZenvatoLabel();
            this.lblCcExpireDate = new ZenvatoLabel();
            this.lnkUpdate = new ZenvatoLabel();
            this.lblCcNumberLabel = new ZenvatoLabel();
            this.SuspendLayout();
            // 
            // m_btnDeleteCCRecord
            // 
            this.m_btnDeleteCCRecord.Location = new System.Drawing.Point(242, 18);
            this.m_btnDeleteCCRecord.Name = "m_btnDeleteCCRecord";
            this.m_btnDeleteCCRecord.Size = new System.Drawing.Size(75, 23);
            this.m_btnDeleteCCRecord.TabIndex = 12;
            this.m_btnDeleteCCRecord.Text = "Delete";
            this.m_btnDeleteCCRecord.UseVisualStyleBackColor = true;
            this.m_btnDeleteCCRecord.Click += new System.EventHandler(this.m_btnDeleteCCRecord_Click);
            // 
            // lblCcNumber
            // 
            this.lblCcNumber.AutoSize = true;
            this.lblCcNumber.BackColor = System.Drawing.Color.Transparent;
            hotSpotInfo1.Color = null;
            hotSpotInfo1.HelpId = null;
            hotSpotInfo1.HoverColor = null;
            hotSpotInfo1.ID = null;
            hotSpotInfo1.Type = Enum_HotSpotType.Text;
            hotSpotInfo1.Value = "****XXXX";
            this.lblCcNumber.HotSpots = new HotSpotInfo[] {
        hotSpotInfo1};
            this.lblCcNumber.Location = new System.Drawing.Point(112, 10);
            this.lblCcNumber.Name = "lblCcNumber";
            this.lblCcNumber.Size = new System.Drawing.Size(51, 13);
            this.lblCcNumber.StatusString = null;
            this.lblCcNumber.TabIndex = 10;
            this.lblCcNumber.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblCcExpireDateLabel
            // 
            this.lblCcExpireDateLabel.BackColor = System.Drawing.Color.Transparent;
            hotSpotInfo2.Color = null;
            hotSpotInfo2.HelpId = null;
            hotSpotInfo2.HoverColor = null;
            hotSpotInfo2.ID = null;
            hotSpotInfo2.Type = Enum_HotSpotType.Text;
            hotSpotInfo2.Value = "Expiration date:";
            this.lblCcExpireDateLabel.HotSpots = new HotSpotInfo[] {
        hotSpotInfo2};
            this.lblCcExpireDateLabel.Location = new System.Drawing.Point(-1, 32);
            this.lblCcExpireDateLabel.Name = "lblCcExpireDateLabel";
            this.lblCcExpireDateLabel.Size = new System.Drawing.Size(105, 13);
            this.lblCcExpireDateLabel.StatusString = null;
            this.lblCcExpireDateLabel.TabIndex = 9;
            this.lblCcExpireDateLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lblCcExpireDate
            // 
            this.lblCcExpireDate.AutoSize = true;
            this.lblCcExpireDate.BackColor = System.Drawing.Color.Transparent;
            hotSpotInfo3.Color = null;
            hotSpotInfo3.HelpId = null;
            hotSpotInfo3.HoverColor = null;
            hotSpotInfo3.ID = null;
            hotSpotInfo3.Type = Enum_HotSpotType.Text;
            hotSpotInfo3.Value = "XX/XX";
            this.lblCcExpireDate.HotSpots = new HotSpotInfo[] {
        hotSpotInfo3};
            this.lblCcExpireDate.Location = new System.Drawing.Point(112, 32);
            this.lblCcExpireDate.Name = "lblCcExpireDate";
            this.lblCcExpireDate.Size = new System.Drawing.Size(40, 13);
            this.lblCcExpireDate.StatusString = null;
            this.lblCcExpireDate.TabIndex = 11;
            this.lblCcExpireDate.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lnkUpdate
            // 
            this.lnkUpdate.AutoSize = true;
            this.lnkUpdate.BackColor = System.Drawing.Color.Transparent;
            hotSpotInfo4.Color = null;
            hotSpotInfo4.HelpId = null;
            hotSpotInfo4.HoverColor = null;
            hotSpotInfo4.ID = null;
            hotSpotInfo4.Type = Enum_HotSpotType.SolidUnderline;
            hotSpotInfo4.Value = "View/edit credit card details";
            this.lnkUpdate.HotSpots = new HotSpotInfo[] {
        hotSpotInfo4};
            this.lnkUpdate.Location = new System.Drawing.Point(112, 51);
            this.lnkUpdate.Name = "lnkUpdate";
            this.lnkUpdate.Size = new System.Drawing.Size(138, 13);
            this.lnkUpdate.StatusString = null;
            this.lnkUpdate.TabIndex = 13;
            this.lnkUpdate.TabStop = true;
            this.lnkUpdate.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lnkUpdate.HotSpotClicked += new HotSpotEventHandler(this.OnUpdateLinkClicked);
            // 
            // lblCcNumberLabel
            // 
            this.lblCcNumberLabel.BackColor = System.Drawing.Color.Transparent;
            hotSpotInfo5.Color = null;
            hotSpotInfo5.HelpId = null;
            hotSpotInfo5.HoverColor = null;
            hotSpotInfo5.ID = null;
            hotSpotInfo5.Type = Enum_HotSpotType.Text;
            hotSpotInfo5.Value = "Credit card number:";
            this.lblCcNumberLabel.HotSpots = new HotSpotInfo[] {
        hotSpotInfo5};
            this.lblCcNumberLabel.Location = new System.Drawing.Point(-1, 10);
            this.lblCcNumberLabel.Name = "lblCcNumberLabel";
            this.lblCcNumberLabel.Size = new System.Drawing.Size(105, 13);
            this.lblCcNumberLabel.StatusString = null;
            this.lblCcNumberLabel.TabIndex = 5;
            this.lblCcNumberLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // ZenvatoCreditCardNoDateControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.m_btnDeleteCCRecord);
            this.Controls.Add(this.lblCcNumber);
            this.Controls.Add(this.lblCcExpireDateLabel);
            this.Controls.Add(this.lblCcExpireDate);
            this.Controls.Add(this.lnkUpdate);
            this.Controls.Add(this.lblCcNumberLabel);
            this.Name = "ZenvatoCreditCardNoDateControl";
            this.Size = new System.Drawing.Size(320, 73);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private ZenvatoLabel lblCcNumber;
        private ZenvatoLabel lblCcExpireDateLabel;
        private ZenvatoLabel lblCcExpireDate;
        private ZenvatoLabel lnkUpdate;
        private ZenvatoLabel lblCcNumberLabel;
        private System.Windows.Forms.Button m_btnDeleteCCRecord;
    }
}
