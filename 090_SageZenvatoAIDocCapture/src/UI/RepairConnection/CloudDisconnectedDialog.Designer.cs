using Sage.Zenvato.UI.Controls;

namespace Sage.Zenvato.AIDocCapture.UI.RepairConnection
{
    partial class CloudDisconnectedDialog
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private System.Windows.Forms.Button m_btnReconnect;
        private System.Windows.Forms.Button m_btnCancel;
        private System.Windows.Forms.Label lbl_message;
        private Sage.DALRONO.RALNONO.Framework.UI.Controls.SageLabel lnk_support;
        private ZenvatoImageLabel m_messageIcon;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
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
            this.m_btnReconnect = new System.Windows.Forms.Button();
            this.m_btnCancel = new System.Windows.Forms.Button();
            this.lbl_message = new System.Windows.Forms.Label();
            this.lnk_support = new Sage.DALRONO.RALNONO.Framework.UI.Controls.SageLabel();
            this.m_messageIcon = new Sage.Zenvato.UI.Controls.ZenvatoImageLabel();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.tableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_advisorNotificationIcon
            // 
            this.m_advisorNotificationIcon.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.m_advisorNotificationIcon.Location = new System.Drawing.Point(330, 31);
            this.m_advisorNotificationIcon.Margin = new System.Windows.Forms.Padding(6);
            // 
            // m_btnReconnect
            // 
            this.m_btnReconnect.BackColor = System.Drawing.SystemColors.Control;
            this.m_btnReconnect.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.m_btnReconnect.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_btnReconnect.Location = new System.Drawing.Point(309, 143);
            this.m_btnReconnect.Margin = new System.Windows.Forms.Padding(4);
            this.m_btnReconnect.Name = "m_btnReconnect";
            this.m_btnReconnect.Size = new System.Drawing.Size(94, 29);
            this.m_btnReconnect.TabIndex = 0;
            this.m_btnReconnect.Text = "Reconnect";
            this.m_btnReconnect.UseVisualStyleBackColor = true;
            this.m_btnReconnect.MouseClick += new System.Windows.Forms.MouseEventHandler(this.m_btnReconnect_MouseClick);
            // 
            // m_btnCancel
            // 
            this.m_btnCancel.BackColor = System.Drawing.SystemColors.Control;
            this.m_btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.m_btnCancel.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_btnCancel.Location = new System.Drawing.Point(423, 143);
            this.m_btnCancel.Margin = new System.Windows.Forms.Padding(4);
            this.m_btnCancel.Name = "m_btnCancel";
            this.m_btnCancel.Size = new System.Drawing.Size(94, 29);
            this.m_btnCancel.TabIndex = 1;
            this.m_btnCancel.Text = "Cancel";
            this.m_btnCancel.UseVisualStyleBackColor = true;
            this.m_btnCancel.MouseClick += new System.Windows.Forms.MouseEventHandler(this.m_btnCancel_MouseClick);
            // 
            // lbl_message
            // 
            this.lbl_message.Location = new System.Drawing.Point(81, 0);
            this.lbl_message.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lbl_message.Name = "lbl_message";
            this.lbl_message.Size = new System.Drawing.Size(431, 57);
            this.lbl_message.TabIndex = 8;
            this.lbl_message.Text = "<lbl_message>";
            this.lbl_message.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lnk_support
            // 
            this.lnk_support.BackColor = System.Drawing.Color.Transparent;
            this.lnk_support.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lnk_support.HotSpots = new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo[] {
            new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo {
                Color = null,
                HelpId = null,
                HoverColor = null,
                ID = null,
                Type = Sage.DALRONO.RALNONO.Framework.UI.Controls.Enum_HotSpotType.HOTSPOT_TEXT,
                Value = "<lnk_support>" }};
            this.lnk_support.Location = new System.Drawing.Point(81, 57);
            this.lnk_support.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lnk_support.Name = "lnk_support";
            this.lnk_support.Size = new System.Drawing.Size(431, 70);
            this.lnk_support.StatusString = null;
            this.lnk_support.TabIndex = 9;
            this.lnk_support.HotSpotClicked += new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotEventHandler(this.lnk_support_HotSpotClicked);
            // 
            // m_messageIcon
            // 
            this.m_messageIcon.BackColor = System.Drawing.Color.Transparent;
            this.m_messageIcon.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.m_messageIcon.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_messageIcon.Location = new System.Drawing.Point(5, 5);
            this.m_messageIcon.Margin = new System.Windows.Forms.Padding(5);
            this.m_messageIcon.Name = "m_messageIcon";
            this.m_messageIcon.Size = new System.Drawing.Size(67, 47);
            this.m_messageIcon.TabIndex = 12;
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 2;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 15F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 85F));
            this.tableLayoutPanel1.Controls.Add(this.m_messageIcon, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.lnk_support, 1, 1);
            this.tableLayoutPanel1.Controls.Add(this.lbl_message, 1, 0);
            this.tableLayoutPanel1.Location = new System.Drawing.Point(24, 9);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 2;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 44.92754F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 55.07246F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(516, 127);
            this.tableLayoutPanel1.TabIndex = 13;
            // 
            // CloudDisconnectedDialog
            // 
            this.AcceptButton = this.m_btnReconnect;
            this.AutoScaleDimensions = new System.Drawing.SizeF(120F, 120F);
            this.BackColor = System.Drawing.SystemColors.Control;
            this.CancelButton = this.m_btnCancel;
            this.ClientSize = new System.Drawing.Size(552, 181);
            this.Controls.Add(this.m_btnCancel);
            this.Controls.Add(this.m_btnReconnect);
            this.Controls.Add(this.tableLayoutPanel1);
            this.Margin = new System.Windows.Forms.Padding(5);
            this.Name = "CloudDisconnectedDialog";
            this.ShowIcon = false;
            this.Text = "CloudDisconnectedDialog";
            this.Controls.SetChildIndex(this.tableLayoutPanel1, 0);
            this.Controls.SetChildIndex(this.m_btnReconnect, 0);
            this.Controls.SetChildIndex(this.m_btnCancel, 0);
            this.Controls.SetChildIndex(this.m_advisorNotificationIcon, 0);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
