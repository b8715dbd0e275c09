/*
 * Asks a Yes/No question about installing an update, using the buttons' DialogResult values, and
 * offers an optional link. The link passes InfoUrl to Process.Start. When loading, if InfoUrl is
 * blank the link is hidden and the form is shortened to close the gap.
 */
using Sage.Zenvato.UI;
using Sage.DALRONO.RALNONO.Framework.Common;
using System;
using System.Windows.Forms;

namespace Sage.Zenvato.ClientSync.UI
{
    public class InstallDialog : ZenvatoDialog
    {
        private System.ComponentModel.IContainer components;
        private Label m_messageText;
        private Button m_buttonUpgrade;
        private Button Cancel;
        private LinkLabel m_linkLabelMoreInfo;

        public InstallDialog()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Must be set before the form loads, because OnLoad checks it only once.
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
                // With the designer positions the button Top is 104 and the link Bottom is 73 + 13
                // = 86, so the form shrinks by 18 pixels, and the bottom-anchored buttons move up
                // with it.
                this.Size = new System.Drawing.Size(this.Size.Width, this.Size.Height - (m_buttonUpgrade.Top - m_linkLabelMoreInfo.Bottom));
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
            this.Cancel = new Button();
            this.m_linkLabelMoreInfo = new LinkLabel();
            this.SuspendLayout();
            // 
            // m_messageText
            // 
            this.m_messageText.BackColor = System.Drawing.Color.Transparent;
            this.m_messageText.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.m_messageText.Location = new System.Drawing.Point(22, 19);
            this.m_messageText.Name = "m_messageText";
            this.m_messageText.Size = new System.Drawing.Size(329, 53);
            this.m_messageText.TabIndex = 7;
            this.m_messageText.Text = "A new version of the Sage 50 Payroll Sync Wizard is available. You must install this update to continue processing Payroll.  Would you like to install it now?";
            // 
            // m_buttonUpgrade
            // 
            this.m_buttonUpgrade.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Left)));
            this.m_buttonUpgrade.DialogResult = DialogResult.Yes;
            this.m_buttonUpgrade.Location = new System.Drawing.Point(115, 104);
            this.m_buttonUpgrade.Name = "m_buttonUpgrade";
            this.m_buttonUpgrade.Size = new System.Drawing.Size(65, 23);
            this.m_buttonUpgrade.TabIndex = 8;
            this.m_buttonUpgrade.Text = "Yes";
            this.m_buttonUpgrade.UseVisualStyleBackColor = true;
            // 
            // Cancel
            // 
            this.Cancel.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Left)));
            this.Cancel.DialogResult = DialogResult.No;
            this.Cancel.Location = new System.Drawing.Point(186, 104);
            this.Cancel.Name = "Cancel";
            this.Cancel.Size = new System.Drawing.Size(65, 23);
            this.Cancel.TabIndex = 9;
            this.Cancel.Text = "No";
            this.Cancel.UseVisualStyleBackColor = true;
            // 
            // m_linkLabelMoreInfo
            // 
            this.m_linkLabelMoreInfo.AutoSize = true;
            this.m_linkLabelMoreInfo.Location = new System.Drawing.Point(22, 73);
            this.m_linkLabelMoreInfo.Name = "m_linkLabelMoreInfo";
            this.m_linkLabelMoreInfo.Size = new System.Drawing.Size(67, 13);
            this.m_linkLabelMoreInfo.TabIndex = 11;
            this.m_linkLabelMoreInfo.TabStop = true;
            this.m_linkLabelMoreInfo.Text = "Tell me more";
            this.m_linkLabelMoreInfo.LinkClicked += new LinkLabelLinkClickedEventHandler(this.m_linkLabelMoreInfo_LinkClicked);
            // 
            // InstallDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(366, 140);
            this.ControlBox = false;
            this.Controls.Add(this.m_linkLabelMoreInfo);
            this.Controls.Add(this.Cancel);
            this.Controls.Add(this.m_buttonUpgrade);
            this.Controls.Add(this.m_messageText);
            this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Name = "InstallDialog";
            this.Text = "Sage 50 Payroll Sync Wizard";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
