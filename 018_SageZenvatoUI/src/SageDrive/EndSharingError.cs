/*
 * Shows a caller-supplied error message in a fixed window centred on its parent. When shown with
 * ShowDialog, the OK button closes it and returns DialogResult.OK. The designer sets a check-mark
 * image, which the constructor replaces with the system error icon.
 */
using Sage.Zenvato.UI.Properties;
using System.Windows.Forms;

namespace Sage.Zenvato.UI.SageDrive
{
    public class EndSharingError : Form
    {
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Button OK;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.Label StopSharingText;
        private System.Windows.Forms.Panel panel1;

        public EndSharingError(string message)
        {
            InitializeComponent();
            // The error icon is taken at 16x16 and turned into a bitmap through its handle; the
            // 32x32 picture box stretches it, so it shows scaled up.
            System.Drawing.Icon temp = new System.Drawing.Icon(System.Drawing.SystemIcons.Error, 16, 16);
            pictureBox1.Image = System.Drawing.Bitmap.FromHicon(temp.Handle);
            // Set after InitializeComponent so the caller's message replaces the designer's
            // placeholder text.
            StopSharingText.Text = message;
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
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
            this.OK = new System.Windows.Forms.Button();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.StopSharingText = new System.Windows.Forms.Label();
            this.panel1 = new System.Windows.Forms.Panel();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // OK
            // 
            this.OK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.OK.ImageAlign = System.Drawing.ContentAlignment.BottomRight;
            this.OK.Location = new System.Drawing.Point(382, 17);
            this.OK.Name = "OK";
            this.OK.Size = new System.Drawing.Size(75, 23);
            this.OK.TabIndex = 2;
            this.OK.Text = "Ok";
            this.OK.UseVisualStyleBackColor = true;
            // 
            // pictureBox1
            // 
            this.pictureBox1.Image = Resources.check_mark;
            this.pictureBox1.Location = new System.Drawing.Point(31, 41);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(32, 32);
            this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBox1.TabIndex = 6;
            this.pictureBox1.TabStop = false;
            // 
            // StopSharingText
            // 
            this.StopSharingText.Location = new System.Drawing.Point(69, 41);
            this.StopSharingText.Name = "StopSharingText";
            this.StopSharingText.Size = new System.Drawing.Size(387, 77);
            this.StopSharingText.TabIndex = 7;
            this.StopSharingText.Text = "The company is no longer shared.";
            // 
            // panel1
            // 
            this.panel1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.panel1.BackColor = System.Drawing.SystemColors.Control;
            this.panel1.Controls.Add(this.OK);
            this.panel1.Location = new System.Drawing.Point(-1, 144);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(506, 54);
            this.panel1.TabIndex = 8;
            // 
            // EndSharingError
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Window;
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.ClientSize = new System.Drawing.Size(502, 196);
            this.ControlBox = false;
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.StopSharingText);
            this.Controls.Add(this.pictureBox1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Name = "EndSharingError";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Sage 50 Accounting";
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
