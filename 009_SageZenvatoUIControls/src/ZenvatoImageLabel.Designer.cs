using System.Windows.Forms;

namespace Sage.Zenvato.UI.Controls
{
    public class ZenvatoImageLabel : UserControl
    {
        #region Private Members

        private System.ComponentModel.IContainer components;

        #endregion

        public PictureBox PictureBox;
        public Label Label;

        public ZenvatoImageLabel()
        {
            InitializeComponent();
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
            PictureBox = new PictureBox();
            Label = new Label();
            ((System.ComponentModel.ISupportInitialize)(PictureBox)).BeginInit();
            SuspendLayout();
            // 
            // PictureBox
            // 
            PictureBox.Dock = DockStyle.Left;
            PictureBox.ImageLocation = "";
            PictureBox.Location = new System.Drawing.Point(0, 0);
            PictureBox.Name = "PictureBox";
            PictureBox.Size = new System.Drawing.Size(36, 23);
            PictureBox.SizeMode = PictureBoxSizeMode.CenterImage;
            PictureBox.TabIndex = 1;
            PictureBox.TabStop = false;
            // 
            // Label
            // 
            Label.Dock = DockStyle.Fill;
            Label.Location = new System.Drawing.Point(36, 0);
            Label.Name = "Label";
            Label.Size = new System.Drawing.Size(78, 23);
            Label.Padding = new Padding(3, 0, 0, 0);
            Label.TabIndex = 2;
            Label.UseMnemonic = false;
            // 
            // ZenvatoImageLabel
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            Controls.Add(Label);
            Controls.Add(PictureBox);
            Name = "ZenvatoImageLabel";
            Size = new System.Drawing.Size(114, 23);
            ((System.ComponentModel.ISupportInitialize)(PictureBox)).EndInit();
            ResumeLayout(false);
        }
    }
}
