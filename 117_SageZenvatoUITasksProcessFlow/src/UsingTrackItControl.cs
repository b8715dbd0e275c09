/*
 * A small transparent user control that shows an icon docked left of an underlined link; clicking
 * either the icon or the link opens a help topic. The icon image is not set up in
 * InitializeComponent but is loaded from the resource manager when the Load event fires.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using Sage.Zenvato.Common;
using Sage.Zenvato.InterOp.Managed;
using Sage.Zenvato.UI.Dashboard.CustomControls;

namespace Sage.Zenvato.UI.Tasks.ProcessFlow
{
    public class  UsingTrackItControl : UserControl
    {
        public UsingTrackItControl()
        {
            InitializeComponent();
        }

        private void UsingTrackItControl_Load(
            object sender, System.EventArgs e)
        {
            // Wraps the resource image in a new Bitmap before it is assigned to the picture box.
            Bitmap bmp = new Bitmap(ResourceManager.Instance.GetImage(
                "TrackItPanel.Images.Using"));

            this.m_imageTrackItUsing.Image = bmp;
        }

        private void m_linkUsingTrackIt_Click(
            object sender, System.EventArgs e)
        {
            // Both the link and the picture box Click events are wired to this handler, so either
            // one opens the same help topic.
            PAWHelp.ShowOurHelp(0, 17781);
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.SetStyle(ControlStyles.SupportsTransparentBackColor, true);
            this.m_linkUsingTrackIt = new OLDShortcutLink();
            this.m_imageTrackItUsing = new PictureBox();

            ((System.ComponentModel.ISupportInitialize)(
                this.m_imageTrackItUsing)).BeginInit();
            
            this.SuspendLayout();

            // 
            // m_linkUsingTrackIt
            // 
            this.m_linkUsingTrackIt.AutoSize = true;
            this.m_linkUsingTrackIt.BackColor = Color.Transparent;
            this.m_linkUsingTrackIt.Cursor = Cursors.Hand;
            this.m_linkUsingTrackIt.Dock = DockStyle.Fill;
            this.m_linkUsingTrackIt.Font = new Font("Tahoma", 8.0F, 
                FontStyle.Underline);
            this.m_linkUsingTrackIt.ForeColor = Color.Blue;
            this.m_linkUsingTrackIt.HoverBG = true;
            this.m_linkUsingTrackIt.HoverBGColor = Color.Transparent;
            this.m_linkUsingTrackIt.HoverColor = Color.Transparent;
            this.m_linkUsingTrackIt.HoverFGColor = Color.Orange;
            this.m_linkUsingTrackIt.Location = new Point(13, 0);
            this.m_linkUsingTrackIt.Margin = new Padding(3, 0, 0, 0);
            this.m_linkUsingTrackIt.Name = "m_linkUsingTrackIt";
            this.m_linkUsingTrackIt.OriginalBGColor = Color.Transparent;
            this.m_linkUsingTrackIt.OriginalFGColor = Color.Blue;
            this.m_linkUsingTrackIt.Size = new Size(73, 13);
            this.m_linkUsingTrackIt.TabIndex = 0;
            this.m_linkUsingTrackIt.Text = "Using Track It";
            this.m_linkUsingTrackIt.Click += new EventHandler(
                this.m_linkUsingTrackIt_Click);

            // 
            // m_imageTrackItUsing
            // 
            this.m_imageTrackItUsing.Cursor = Cursors.Hand;
            this.m_imageTrackItUsing.Dock = DockStyle.Left;
            this.m_imageTrackItUsing.Location = new Point(0, 0);
            this.m_imageTrackItUsing.Margin = new Padding(0);
            this.m_imageTrackItUsing.Name = "m_imageTrackItUsing";
            this.m_imageTrackItUsing.Size = new Size(13, 13);
            this.m_imageTrackItUsing.TabIndex = 0;
            this.m_imageTrackItUsing.Click += new EventHandler(
                this.m_linkUsingTrackIt_Click);
            
            // 
            // UsingTrackItControl
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.AutoSize = false;
            this.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this.BackColor = Color.Transparent;
            this.Controls.Add(this.m_linkUsingTrackIt);
            this.Controls.Add(this.m_imageTrackItUsing);
            this.Margin = new Padding(0);
            this.Name = "UsingTrackItControl";
            this.Size = new Size(86, 13);
            this.Load += new EventHandler(UsingTrackItControl_Load);

            ((System.ComponentModel.ISupportInitialize)(
                this.m_imageTrackItUsing)).EndInit();
            
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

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

        private OLDShortcutLink m_linkUsingTrackIt = null;
        private System.ComponentModel.IContainer components = null;
        private PictureBox m_imageTrackItUsing = null;
    } // class UsingTrackItControl
} // namespace Sage.Zenvato.UI.Tasks.ProcessFlow
