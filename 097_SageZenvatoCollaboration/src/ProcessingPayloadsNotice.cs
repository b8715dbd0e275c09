/*
 * Shows a fixed notice that a sync is in progress and that the company will be closed once it
 * finishes; with no control box, minimize or maximize button, it offers no title-bar button to
 * close it.
 */
using Sage.Zenvato.Common;
using System.ComponentModel;
using System.Drawing;
using System.Security.Principal;
using System.Windows.Forms;

namespace Sage.Zenvato.Collaboration
{
    public class ProcessingPayloadsNotice : System.Windows.Forms.Form
    {
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.PictureBox infoIcon;
        private System.Windows.Forms.Panel controlButtonPanel;
        private System.Windows.Forms.Label processingPayloadsText;

        public ProcessingPayloadsNotice()
        {
            InitializeComponent();

            // The system information icon is drawn at 32 by 32 and turned into a bitmap so the
            // picture box can show it.
            System.Drawing.Icon p = new Icon(SystemIcons.Information, 32, 32);
            infoIcon.Image = Bitmap.FromHicon(p.Handle);

            this.Icon = ResourceManager.Instance.GetIcon("PEACH.ICO");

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
            this.infoIcon = new System.Windows.Forms.PictureBox();
            this.controlButtonPanel = new System.Windows.Forms.Panel();
            this.processingPayloadsText = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.infoIcon)).BeginInit();
            this.SuspendLayout();
            // 
            // infoIcon
            // 
            this.infoIcon.Location = new System.Drawing.Point(49, 40);
            this.infoIcon.Name = "infoIcon";
            this.infoIcon.Size = new System.Drawing.Size(32, 32);
            this.infoIcon.TabIndex = 0;
            this.infoIcon.TabStop = false;
            // 
            // controlButtonPanel
            // 
            this.controlButtonPanel.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.controlButtonPanel.BackColor = System.Drawing.SystemColors.ControlLight;
            this.controlButtonPanel.Location = new System.Drawing.Point(-55, 125);
            this.controlButtonPanel.Name = "controlButtonPanel";
            this.controlButtonPanel.Size = new System.Drawing.Size(601, 68);
            this.controlButtonPanel.TabIndex = 1;
            // 
            // processingPayloadsText
            // 
            this.processingPayloadsText.BackColor = System.Drawing.SystemColors.Control;
            this.processingPayloadsText.CausesValidation = false;
            this.processingPayloadsText.Location = new System.Drawing.Point(104, 40);
            this.processingPayloadsText.Name = "processingPayloadsText";
            this.processingPayloadsText.Size = new System.Drawing.Size(357, 64);
            this.processingPayloadsText.TabIndex = 2;
            this.processingPayloadsText.Text = "Remote Data Access is syncing your local copy and cannot close.\r\n\r\nRemote Data Access will close the company for you when syncing is complete.";
            this.processingPayloadsText.UseWaitCursor = true;
            // 
            // ProcessingPayloadsNotice
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(546, 193);
            this.ControlBox = false;
            this.Controls.Add(this.processingPayloadsText);
            this.Controls.Add(this.controlButtonPanel);
            this.Controls.Add(this.infoIcon);
            this.ImeMode = System.Windows.Forms.ImeMode.On;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ProcessingPayloadsNotice";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Sage 50 Accounting";
            ((System.ComponentModel.ISupportInitialize)(this.infoIcon)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
