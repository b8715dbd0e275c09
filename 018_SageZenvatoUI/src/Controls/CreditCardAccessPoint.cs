/*
 * User control showing a clickable credit card image above a one-pixel divider; clicking the image
 * launches the merchant account window through the unmanaged launcher when the payment center
 * access check passes.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using Sage.Zenvato.Common;
using Sage.Zenvato.DataTypes;
using Sage.Zenvato.InterOp.Managed;
using Sage.Zenvato.UI.CreditCard;

namespace Sage.Zenvato.UI.Controls
{
	/// <summary>
	/// Clickable image that opens the credit card merchant account window.
	/// </summary>
	[ToolboxItem(true), DesignTimeVisible(true)]
	public class CreditCardAccessPoint : System.Windows.Forms.UserControl
	{
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.PictureBox m_accessPointImage;
        private PictureBox m_pbDivider;

		public CreditCardAccessPoint()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

            // Set after InitializeComponent, which is where the picture box is created.
            m_accessPointImage.Image = ResourceManager.Instance.GetImage("CreditCardAccessPoint");
		}


        private void m_accessPointImage_MouseClick(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            // Any exception from the check or the launch is swallowed, so the click handler never
            // throws into the form.
            try
            {
                // The window is launched only when this check returns true; otherwise the click
                // does nothing further.
                if (TORDALORCreditCardController.HasPaymentCenterAccessWithMsg(this))
                {
                    // AccessPoints = 30386;
                    // CreditCardMerchantAccount = 2
                    LaunchUnmanagedWindow.LaunchMessage((uint)DialogID.AccessPoints, (uint)DialogID.CreditCardMerchantAccount, 0);
                }
            }
            catch {}
        }

        private void m_accessPointImage_MouseEnter(object sender, System.EventArgs e)
        {
            // Hand cursor while the pointer is over the image; MouseLeave restores the default,
            // and both repaint the control.
            this.Cursor = Cursors.Hand;
            this.Invalidate();
        }

        private void m_accessPointImage_MouseLeave(object sender, System.EventArgs e)
        {
            this.Cursor = Cursors.Default;
            this.Invalidate();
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CreditCardAccessPoint));
            m_accessPointImage = new System.Windows.Forms.PictureBox();
            m_pbDivider = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(m_accessPointImage)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(m_pbDivider)).BeginInit();
            this.SuspendLayout();
            // 
            // m_accessPointImage
            // 
            m_accessPointImage.Location = new System.Drawing.Point(3, 14);
            m_accessPointImage.Name = "m_accessPointImage";
            m_accessPointImage.Size = new System.Drawing.Size(184, 67);
            m_accessPointImage.TabIndex = 0;
            m_accessPointImage.TabStop = false;
            m_accessPointImage.MouseLeave += new System.EventHandler(this.m_accessPointImage_MouseLeave);
            m_accessPointImage.MouseClick += new System.Windows.Forms.MouseEventHandler(this.m_accessPointImage_MouseClick);
            m_accessPointImage.MouseEnter += new System.EventHandler(this.m_accessPointImage_MouseEnter);
            // 
            // m_pbDivider
            // 
            m_pbDivider.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            m_pbDivider.Image = ((System.Drawing.Image)(resources.GetObject("m_pbDivider.Image")));
            m_pbDivider.Location = new System.Drawing.Point(-1, 4);
            m_pbDivider.Name = "m_pbDivider";
            m_pbDivider.Size = new System.Drawing.Size(199, 1);
            m_pbDivider.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            m_pbDivider.TabIndex = 11;
            m_pbDivider.TabStop = false;
            // 
            // CreditCardAccessPoint
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(m_pbDivider);
            this.Controls.Add(m_accessPointImage);
            this.Name = "CreditCardAccessPoint";
            this.Size = new System.Drawing.Size(196, 92);
            ((System.ComponentModel.ISupportInitialize)(m_accessPointImage)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(m_pbDivider)).EndInit();
            this.ResumeLayout(false);

        }
    }
}
