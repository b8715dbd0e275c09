/*
 * Offers an optional update with "Download new version", which returns OK, or "Use current
 * version", which returns Cancel. A link opens InfoUrl through Process.Start. When loading, if
 * InfoUrl is blank the link is hidden and disabled and the form is shortened by the space the link
 * used.
 */
using Sage.Zenvato.Common;
using Sage.Zenvato.UI;
using Sage.DALRONO.RALNONO.Framework.Common;
using System;
using System.Windows.Forms;

namespace Sage.Zenvato.ClientSync.UI
{
    public class UpgradeAvailableDialog : ZenvatoDialog
    {
        private System.ComponentModel.IContainer components;
        private Label m_messageText;
        private Button m_buttonUpgrade;
        private Button m_buttonCancel;
        private LinkLabel m_linkLabelMoreInfo;

        public UpgradeAvailableDialog()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Read once in OnLoad and again on each link click, so it should be assigned before the
        /// dialog is shown.
        /// </summary>
        public string InfoUrl { get; set; }

        private void m_linkLabelMoreInfo_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            if (!string.IsNullOrWhiteSpace(InfoUrl))
            {
                System.Diagnostics.Process.Start(InfoUrl);
            }
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            if (string.IsNullOrWhiteSpace(InfoUrl))
            {
                m_linkLabelMoreInfo.Enabled = false;
                m_linkLabelMoreInfo.Visible = false;
                // With the designer layout the button Top is 101 and the link Bottom is 70 + 13 =
                // 83, so the height drops by 18 pixels, and the bottom-anchored buttons move up to
                // match.
                this.Size = new System.Drawing.Size(this.Size.Width, this.Size.Height - (m_buttonUpgrade.Top- m_linkLabelMoreInfo.Bottom));
            }
        }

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
            this.m_messageText = new Label();
            this.m_buttonUpgrade = new Button();
            this.m_buttonCancel = new Button();
            this.m_linkLabelMoreInfo = new LinkLabel();
            this.SuspendLayout();
            // 
            // m_messageText
            // 
            this.m_messageText.BackColor = System.Drawing.Color.Transparent;
            this.m_messageText.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_messageText.Location = new System.Drawing.Point(22, 19);
            this.m_messageText.Name = "m_messageText";
            this.m_messageText.Size = new System.Drawing.Size(370, 51);
            this.m_messageText.TabIndex = 7;
            this.m_messageText.Text = "A new version of the Sage 50 Payroll Sync Wizard is available. For optimal performance, we recommend that you download the new version.";
            // 
            // m_buttonUpgrade
            // 
            this.m_buttonUpgrade.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Left)));
            this.m_buttonUpgrade.DialogResult = DialogResult.OK;
            this.m_buttonUpgrade.Location = new System.Drawing.Point(68, 101);
            this.m_buttonUpgrade.Name = "m_buttonUpgrade";
            this.m_buttonUpgrade.Size = new System.Drawing.Size(126, 23);
            this.m_buttonUpgrade.TabIndex = 8;
            this.m_buttonUpgrade.Text = "Download new version";
            this.m_buttonUpgrade.UseVisualStyleBackColor = true;
            // 
            // m_buttonCancel
            // 
            this.m_buttonCancel.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Left)));
            this.m_buttonCancel.DialogResult = DialogResult.Cancel;
            this.m_buttonCancel.Location = new System.Drawing.Point(210, 101);
            this.m_buttonCancel.Name = "m_buttonCancel";
            this.m_buttonCancel.Size = new System.Drawing.Size(126, 23);
            this.m_buttonCancel.TabIndex = 9;
            this.m_buttonCancel.Text = "Use current version";
            this.m_buttonCancel.UseVisualStyleBackColor = true;
            // 
            // m_linkLabelMoreInfo
            // 
            this.m_linkLabelMoreInfo.AutoSize = true;
            this.m_linkLabelMoreInfo.Location = new System.Drawing.Point(22, 70);
            this.m_linkLabelMoreInfo.Name = "m_linkLabelMoreInfo";
            this.m_linkLabelMoreInfo.Size = new System.Drawing.Size(111, 13);
            this.m_linkLabelMoreInfo.TabIndex = 10;
            this.m_linkLabelMoreInfo.TabStop = true;
            this.m_linkLabelMoreInfo.Text = "Should I update now?";
            this.m_linkLabelMoreInfo.LinkClicked += new LinkLabelLinkClickedEventHandler(this.m_linkLabelMoreInfo_LinkClicked);
            // 
            // UpgradeAvailableDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(404, 143);
            this.ControlBox = false;
            this.Controls.Add(this.m_linkLabelMoreInfo);
            this.Controls.Add(this.m_buttonCancel);
            this.Controls.Add(this.m_buttonUpgrade);
            this.Controls.Add(this.m_messageText);
            this.Name = "UpgradeAvailableDialog";
            this.Text = "Sage 50 Payroll Sync Wizard";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
