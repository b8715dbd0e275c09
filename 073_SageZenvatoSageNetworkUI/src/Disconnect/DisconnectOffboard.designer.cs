using System;
using Sage.Zenvato.Common;
using Sage.Zenvato.UI;
using Sage.Zenvato.UI.Advisor;
using Sage.Zenvato.UI.Controls;

namespace Sage.Zenvato.SageNetwork.UI.Disconnect
{
    public class DisconnectOffboard : ZenvatoDialog
    {
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Button m_btnDisconnect;
        private System.Windows.Forms.Button m_btnCancel;
        private System.Windows.Forms.Label lbl_text;
        private System.Windows.Forms.RadioButton opt_disconnect;
        private System.Windows.Forms.RadioButton opt_offboard;
        private ZenvatoImageLabel m_messageIcon;

        public DisconnectOffboard()
        {
            InitializeComponent();
            CustomizeControls();
        }

        public bool IsOffboard { get { return opt_offboard.Checked; } }

        private void CustomizeControls()
        {
            m_messageIcon.BackgroundImage = ResourceManager.Instance.GetImage("WarningTriangle");

            Text = ResourceManager.Instance.GetString("SageNetwork.DisconnectSageConnectTitle");
            lbl_text.Text = ResourceManager.Instance.GetString("SageNetwork.DisconnectSageConnectSecondWarning");
            opt_disconnect.Text = ResourceManager.Instance.GetString("SageNetwork.DisconnectSageConnectOptionDisconnect");
            opt_disconnect.Checked = true;
            opt_offboard.Text = ResourceManager.Instance.GetString("SageNetwork.DisconnectSageConnectOptionOffboard");
        }

        protected override void OnShown(System.EventArgs e)
        {
            base.OnShown(e);
            BringToFront();
        }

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
            this.m_btnDisconnect = new System.Windows.Forms.Button();
            this.m_btnCancel = new System.Windows.Forms.Button();
            this.lbl_text = new System.Windows.Forms.Label();
            this.opt_disconnect = new System.Windows.Forms.RadioButton();
            this.opt_offboard = new System.Windows.Forms.RadioButton();
            this.m_messageIcon = new Sage.Zenvato.UI.Controls.ZenvatoImageLabel();
            this.SuspendLayout();
            // 
            // m_advisorNotificationIcon
            // 
            this.m_advisorNotificationIcon.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.m_advisorNotificationIcon.Location = new System.Drawing.Point(218, 31);
            // 
            // m_btnDisconnect
            // 
            this.m_btnDisconnect.BackColor = System.Drawing.SystemColors.Control;
            this.m_btnDisconnect.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.m_btnDisconnect.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_btnDisconnect.Location = new System.Drawing.Point(251, 240);
            this.m_btnDisconnect.Name = "m_btnDisconnect";
            this.m_btnDisconnect.Size = new System.Drawing.Size(75, 23);
            this.m_btnDisconnect.TabIndex = 0;
            this.m_btnDisconnect.Text = "&Disconnect";
            this.m_btnDisconnect.UseVisualStyleBackColor = true;
            // 
            // m_btnCancel
            // 
            this.m_btnCancel.BackColor = System.Drawing.SystemColors.Control;
            this.m_btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.m_btnCancel.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_btnCancel.Location = new System.Drawing.Point(342, 240);
            this.m_btnCancel.Name = "m_btnCancel";
            this.m_btnCancel.Size = new System.Drawing.Size(75, 23);
            this.m_btnCancel.TabIndex = 1;
            this.m_btnCancel.Text = "&Cancel";
            this.m_btnCancel.UseVisualStyleBackColor = true;
            // 
            // lbl_text
            // 
            this.lbl_text.Location = new System.Drawing.Point(69, 31);
            this.lbl_text.Name = "lbl_text";
            this.lbl_text.Size = new System.Drawing.Size(348, 123);
            this.lbl_text.TabIndex = 8;
            this.lbl_text.Text = "label1";
            // 
            // opt_disconnect
            // 
            this.opt_disconnect.AutoSize = true;
            this.opt_disconnect.Location = new System.Drawing.Point(72, 167);
            this.opt_disconnect.Name = "opt_disconnect";
            this.opt_disconnect.Size = new System.Drawing.Size(85, 17);
            this.opt_disconnect.TabIndex = 10;
            this.opt_disconnect.TabStop = true;
            this.opt_disconnect.Text = "radioButton1";
            this.opt_disconnect.UseVisualStyleBackColor = true;
            // 
            // opt_offboard
            // 
            this.opt_offboard.AutoSize = true;
            this.opt_offboard.Location = new System.Drawing.Point(72, 198);
            this.opt_offboard.Name = "opt_offboard";
            this.opt_offboard.Size = new System.Drawing.Size(85, 17);
            this.opt_offboard.TabIndex = 11;
            this.opt_offboard.TabStop = true;
            this.opt_offboard.Text = "radioButton2";
            this.opt_offboard.UseVisualStyleBackColor = true;
            // 
            // m_messageIcon
            // 
            this.m_messageIcon.BackColor = System.Drawing.Color.Transparent;
            this.m_messageIcon.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.m_messageIcon.Location = new System.Drawing.Point(12, 23);
            this.m_messageIcon.Name = "m_messageIcon";
            this.m_messageIcon.Size = new System.Drawing.Size(48, 48);
            this.m_messageIcon.TabIndex = 12;
            // 
            // DisconnectOffboard
            // 
            this.AcceptButton = this.m_btnDisconnect;
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.BackColor = System.Drawing.SystemColors.Control;
            this.CancelButton = this.m_btnCancel;
            this.ClientSize = new System.Drawing.Size(442, 274);
            this.Controls.Add(this.m_messageIcon);
            this.Controls.Add(this.opt_offboard);
            this.Controls.Add(this.opt_disconnect);
            this.Controls.Add(this.lbl_text);
            this.Controls.Add(this.m_btnCancel);
            this.Controls.Add(this.m_btnDisconnect);
            this.Name = "DisconnectOffboard";
            this.ShowIcon = false;
            this.Text = "DisconnectOffboard";
            this.Controls.SetChildIndex(this.m_btnDisconnect, 0);
            this.Controls.SetChildIndex(this.m_btnCancel, 0);
            this.Controls.SetChildIndex(this.lbl_text, 0);
            this.Controls.SetChildIndex(this.opt_disconnect, 0);
            this.Controls.SetChildIndex(this.opt_offboard, 0);
            this.Controls.SetChildIndex(this.m_advisorNotificationIcon, 0);
            this.Controls.SetChildIndex(this.m_messageIcon, 0);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
    }
}
