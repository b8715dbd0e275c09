/*
 * Lets the user choose Payment Cloud or TORDALOR for e-invoicing, with one panel per provider.
 * OnLoad fills all text from resources, points each info picture at a path under the Payment Cloud
 * web UI base, and hides whichever panel PaymentModel says is unavailable. The button handlers
 * start onboarding or update the provider and close the dialog only when that step reports
 * success. The Learn More links open resource URLs.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Sage.Zenvato.Common;
using Sage.Zenvato.UI;
using Sage.Zenvato.UI.Controls;
using Sage.Zenvato.UI.CreditCard;
using Sage.Zenvato.BusinessLogic.CreditCard;

namespace Sage.Zenvato.CloudServices.PaymentCloud
{
    public class CloudInvoicingDialog : ZenvatoDialog
    {
        private IContainer components;
        private Panel m_paymentCloudPanel;
        private MetroButton m_paymentCloudButton;
        private Panel m_tordalorPanel;
        private MetroButton m_tordalorButton;
        private Label m_headerLabel;
        private Label m_informationLabel;
        private PictureBox m_imagePCInfo;
        private PictureBox m_imageTORDALORInfo;
        private MetroLinkLabel m_linkLabelPCLearnMore;
        private MetroLinkLabel m_linkLabelTORDALORLearnMore;

        public CloudInvoicingDialog()
        {
            InitializeComponent();

            // Called after InitializeComponent so the styling reaches child controls that already
            // exist.
            MetroUIExtensions.ApplyMetroStyleToChildren(this);
        }

        protected override void OnLoad(EventArgs e)
        {
            Cursor cursor = Cursor.Current;
            // Kept until load finishes, because both pictures have WaitOnLoad set and fetch their
            // images synchronously when their location is assigned.
            Cursor.Current = Cursors.WaitCursor;
            try
            {
                base.OnLoad(e);

                BackColor = Color.White;

                // Set buttons appearance
                m_paymentCloudButton.SetActionButtonPreferences();
                m_tordalorButton.SetActionButtonPreferences();

                // Set panels appearance
                m_paymentCloudPanel.BackColor = Color.FromArgb(235, 236, 237);
                m_tordalorPanel.BackColor = Color.FromArgb(235, 236, 237);

                // Set label text.
                Text = ResourceManager.Instance.GetString("PaymentCloud.CloudInvoicingDialog.Title");
                m_headerLabel.Text = ResourceManager.Instance.GetString("PaymentCloud.CloudInvoicingDialog.Heading");
                m_informationLabel.Text = ResourceManager.Instance.GetString("PaymentCloud.CloudInvoicingDialog.Information");
                m_tordalorButton.Text = String.Format(ResourceManager.Instance.GetString("PaymentCloud.CloudInvoicingDialog.TORDALORButton"), ResourceManager.Instance.GetString("PaymentCloud.PaymentProvider.TORDALOR"));

                // A failed image URL or fetch is logged and the dialog still opens without the
                // picture.
                try
                {
                    this.m_imagePCInfo.ImageLocation = PaymentCloudManager.PCWebUIBaseUrl + ResourceManager.Instance.GetString("PaymentCloud.CloudInvoicingDialog.PCInfoLocation");
                    this.m_imageTORDALORInfo.ImageLocation = PaymentCloudManager.PCWebUIBaseUrl + ResourceManager.Instance.GetString("PaymentCloud.CloudInvoicingDialog.TORDALORInfoLocation");
                }
                catch (Exception ex)
                {
                    CloudServiceLogger logger = new CloudServiceLogger();
                    logger.Error("e-Invoicing images did not load...Check the urls: \n " + ex.Message);
                }

                // Users who are not entitled see a different caption, and the click handler then
                // sends them to the how-to page.
                if (PaymentModel.PaymentCloudEntitled)
                {
                    m_paymentCloudButton.Text = String.Format(ResourceManager.Instance.GetString("PaymentCloud.CloudInvoicingDialog.PaymentCloudButton"), ResourceManager.Instance.GetString("PaymentCloud.CompanyName"));
                }
                else
                {
                    m_paymentCloudButton.Text = String.Format(ResourceManager.Instance.GetString("PaymentCloud.CloudInvoicingDialog.PaymentCloudEntitlementButton"), ResourceManager.Instance.GetString("PaymentCloud.PaymentProvider.PaymentCloud"));
                }
                m_headerLabel.Font = MetroResources.LARGE_BOLD_FONT;

                // After Payment Cloud was onboarded and then made un-entitled or either missing its webUi configuration
                // we should display only option to onboard TORDALOR.
                if (!PaymentModel.PaymentCloudAccessible || PaymentModel.PaymentCloudObsolete)
                {
                    m_paymentCloudPanel.Visible = false;
                    // Both panels are 270 wide, so the remaining panel's left edge is placed at
                    // half the form width minus 135, which centres it.
                    m_tordalorPanel.Left = Width / 2 - m_paymentCloudPanel.Width / 2;
                }
                else if (!PaymentModel.ClickToPayAvailable)
                {
                    m_tordalorPanel.Visible = false;
                    m_paymentCloudPanel.Left = Width / 2 - m_tordalorPanel.Width / 2;
                }
            }
            finally
            {
                Cursor.Current = cursor;
            }
        }

        private void m_tordalorButton_Click(object sender, EventArgs e)
        {
            // The dialog stays open if onboarding reports failure, so the user can choose again.
            if (TORDALORCreditCardController.OnBoardTORDALORForEInvoicing(this))
            {
                Close();
            }
        }

        private void m_paymentCloudButton_Click(object sender, EventArgs e)
        {
            // Uses the form's own Cursor, not Cursor.Current as OnLoad does, and restores it in
            // finally.
            Cursor cursor = Cursor;
            try
            {
                Cursor = Cursors.WaitCursor;
                PaymentModel paymentModel = new PaymentModel();
                if (!paymentModel.PaymentCloudOnboarded)
                {
                    if (!PaymentModel.PaymentCloudEntitled)
                    {
                        WebUtility.LaunchURL(ResourceManager.Instance.GetString("PaymentCloud.CloudInvoicingDialog.PaymentCloudEntitlementHowTo"));
                        Close();
                        return;
                    }
                    else
                    {
                        // A false result keeps the dialog open.
                        if (PaymentCloudManager.ShowSetupCloudServices())
                        {
                            Close();
                            return;
                        }
                    }
                }
                else
                {
                    // When already onboarded, the button updates the provider instead of running
                    // setup.
                    if (PaymentCloudManager.UpdateProvider())
                    {
                        Close();
                    }
                }
            }
            finally
            {
                Cursor = cursor;
            }

        }

        private void m_linkLabelPCLearnMore_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // Only a left-button click opens the page.
            if (e.Button == MouseButtons.Left)
            {
                WebUtility.LaunchURL(ResourceManager.Instance.GetString("PaymentCloud.CloudInvoicingDialog.PaymentCloudLearnMoreUrl"));
            }
        }

        private void m_linkLabelTORDALORLearnMore_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                WebUtility.LaunchURL(ResourceManager.Instance.GetString("PaymentCloud.CloudInvoicingDialog.TORDALORLearnMoreUrl"));
            }
        }

        /// <summary>
        /// Builds the fixed layout: two 270 by 340 panels at x 12 and x 301, each holding a 270 by
        /// 238 picture, a Learn More link and an action button. The placeholder captions are
        /// replaced in OnLoad, and SetChildIndex calls bring the later-indexed controls to the
        /// front.
        /// </summary>
        private void InitializeComponent()
        {
            this.m_paymentCloudPanel = new Panel();
            this.m_linkLabelPCLearnMore = new MetroLinkLabel();
            this.m_imagePCInfo = new PictureBox();
            this.m_paymentCloudButton = new MetroButton();
            this.m_tordalorPanel = new Panel();
            this.m_linkLabelTORDALORLearnMore = new MetroLinkLabel();
            this.m_imageTORDALORInfo = new PictureBox();
            this.m_tordalorButton = new MetroButton();
            this.m_headerLabel = new Label();
            this.m_informationLabel = new Label();
            this.m_paymentCloudPanel.SuspendLayout();
            ((ISupportInitialize)(this.m_imagePCInfo)).BeginInit();
            this.m_tordalorPanel.SuspendLayout();
            ((ISupportInitialize)(this.m_imageTORDALORInfo)).BeginInit();
            this.SuspendLayout();
            // 
            // m_advisorNotificationIcon
            // 
            this.m_advisorNotificationIcon.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.m_advisorNotificationIcon.Location = new Point(439, 21);
            this.m_advisorNotificationIcon.Margin = new Padding(6, 8, 6, 8);
            // 
            // m_paymentCloudPanel
            // 
            this.m_paymentCloudPanel.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left;
            this.m_paymentCloudPanel.Controls.Add(this.m_linkLabelPCLearnMore);
            this.m_paymentCloudPanel.Controls.Add(this.m_imagePCInfo);
            this.m_paymentCloudPanel.Controls.Add(this.m_paymentCloudButton);
            this.m_paymentCloudPanel.Location = new Point(12, 94);
            this.m_paymentCloudPanel.Name = "m_paymentCloudPanel";
            this.m_paymentCloudPanel.Size = new Size(270, 340);
            this.m_paymentCloudPanel.TabIndex = 1;
            // 
            // m_linkLabelPCLearnMore
            // 
            this.m_linkLabelPCLearnMore.AutoSize = true;
            this.m_linkLabelPCLearnMore.Location = new Point(20, 254);
            this.m_linkLabelPCLearnMore.Name = "m_linkLabelPCLearnMore";
            this.m_linkLabelPCLearnMore.Size = new Size(67, 15);
            this.m_linkLabelPCLearnMore.TabIndex = 6;
            this.m_linkLabelPCLearnMore.TabStop = true;
            this.m_linkLabelPCLearnMore.Text = "Learn More";
            this.m_linkLabelPCLearnMore.LinkClicked += new LinkLabelLinkClickedEventHandler(this.m_linkLabelPCLearnMore_LinkClicked);
            // 
            // m_imagePCInfo
            // 
            this.m_imagePCInfo.ErrorImage = null;
            this.m_imagePCInfo.ImageLocation = "";
            this.m_imagePCInfo.InitialImage = null;
            this.m_imagePCInfo.Location = new Point(0, 0);
            this.m_imagePCInfo.Name = "m_imagePCInfo";
            this.m_imagePCInfo.Size = new Size(270, 238);
            this.m_imagePCInfo.TabIndex = 5;
            this.m_imagePCInfo.TabStop = false;
            this.m_imagePCInfo.WaitOnLoad = true;
            // 
            // m_paymentCloudButton
            // 
            this.m_paymentCloudButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.m_paymentCloudButton.BackColor = SystemColors.Control;
            this.m_paymentCloudButton.FlatAppearance.BorderSize = 0;
            this.m_paymentCloudButton.FlatStyle = FlatStyle.Flat;
            this.m_paymentCloudButton.ForeColor = Color.Black;
            this.m_paymentCloudButton.Location = new Point(43, 289);
            this.m_paymentCloudButton.Name = "m_paymentCloudButton";
            this.m_paymentCloudButton.Size = new Size(184, 32);
            this.m_paymentCloudButton.TabIndex = 2;
            this.m_paymentCloudButton.Text = "Some Text";
            this.m_paymentCloudButton.UseVisualStyleBackColor = false;
            this.m_paymentCloudButton.Click += new EventHandler(this.m_paymentCloudButton_Click);
            // 
            // m_tordalorPanel
            // 
            this.m_tordalorPanel.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Right;
            this.m_tordalorPanel.Controls.Add(this.m_linkLabelTORDALORLearnMore);
            this.m_tordalorPanel.Controls.Add(this.m_imageTORDALORInfo);
            this.m_tordalorPanel.Controls.Add(this.m_tordalorButton);
            this.m_tordalorPanel.Location = new Point(301, 94);
            this.m_tordalorPanel.Name = "m_tordalorPanel";
            this.m_tordalorPanel.Size = new Size(270, 340);
            this.m_tordalorPanel.TabIndex = 2;
            // 
            // m_linkLabelTORDALORLearnMore
            // 
            this.m_linkLabelTORDALORLearnMore.AutoSize = true;
            this.m_linkLabelTORDALORLearnMore.Location = new Point(20, 254);
            this.m_linkLabelTORDALORLearnMore.Name = "m_linkLabelTORDALORLearnMore";
            this.m_linkLabelTORDALORLearnMore.Size = new Size(67, 15);
            this.m_linkLabelTORDALORLearnMore.TabIndex = 7;
            this.m_linkLabelTORDALORLearnMore.TabStop = true;
            this.m_linkLabelTORDALORLearnMore.Text = "Learn More";
            this.m_linkLabelTORDALORLearnMore.LinkClicked += new LinkLabelLinkClickedEventHandler(this.m_linkLabelTORDALORLearnMore_LinkClicked);
            // 
            // m_imageTORDALORInfo
            // 
            this.m_imageTORDALORInfo.ErrorImage = null;
            this.m_imageTORDALORInfo.ImageLocation = "";
            this.m_imageTORDALORInfo.InitialImage = null;
            this.m_imageTORDALORInfo.Location = new Point(0, 0);
            this.m_imageTORDALORInfo.Name = "m_imageTORDALORInfo";
            this.m_imageTORDALORInfo.Size = new Size(270, 238);
            this.m_imageTORDALORInfo.TabIndex = 4;
            this.m_imageTORDALORInfo.TabStop = false;
            this.m_imageTORDALORInfo.WaitOnLoad = true;
            // 
            // m_tordalorButton
            // 
            this.m_tordalorButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.m_tordalorButton.BackColor = SystemColors.Control;
            this.m_tordalorButton.FlatAppearance.BorderSize = 0;
            this.m_tordalorButton.FlatStyle = FlatStyle.Flat;
            this.m_tordalorButton.ForeColor = Color.Black;
            this.m_tordalorButton.Location = new Point(44, 289);
            this.m_tordalorButton.Name = "m_tordalorButton";
            this.m_tordalorButton.Size = new Size(184, 32);
            this.m_tordalorButton.TabIndex = 3;
            this.m_tordalorButton.Text = "Some Text";
            this.m_tordalorButton.UseVisualStyleBackColor = false;
            this.m_tordalorButton.Click += new EventHandler(this.m_tordalorButton_Click);
            // 
            // m_headerLabel
            // 
            this.m_headerLabel.AutoSize = true;
            this.m_headerLabel.BackColor = Color.White;
            this.m_headerLabel.Font = new Font("Segoe UI", 12F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.m_headerLabel.Location = new Point(15, 10);
            this.m_headerLabel.Name = "m_headerLabel";
            this.m_headerLabel.Size = new Size(122, 21);
            this.m_headerLabel.TabIndex = 4;
            this.m_headerLabel.Text = "Some Heading";
            // 
            // m_informationLabel
            // 
            this.m_informationLabel.Location = new Point(16, 41);
            this.m_informationLabel.Name = "m_informationLabel";
            this.m_informationLabel.Size = new Size(555, 50);
            this.m_informationLabel.TabIndex = 5;
            this.m_informationLabel.Text = "Some Text";
            // 
            // CloudInvoicingDialog
            // 
            this.AutoScaleDimensions = new SizeF(96F, 96F);
            this.BackColor = Color.White;
            this.BackgroundImageLayout = ImageLayout.None;
            this.ClientSize = new Size(584, 452);
            this.Controls.Add(this.m_informationLabel);
            this.Controls.Add(this.m_headerLabel);
            this.Controls.Add(this.m_tordalorPanel);
            this.Controls.Add(this.m_paymentCloudPanel);
            this.Font = new Font("Segoe UI", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.Margin = new Padding(4, 4, 4, 4);
            this.Name = "CloudInvoicingDialog";
            this.Text = "Some Title";
            this.Controls.SetChildIndex(this.m_paymentCloudPanel, 0);
            this.Controls.SetChildIndex(this.m_tordalorPanel, 0);
            this.Controls.SetChildIndex(this.m_headerLabel, 0);
            this.Controls.SetChildIndex(this.m_informationLabel, 0);
            this.Controls.SetChildIndex(this.m_advisorNotificationIcon, 0);
            this.m_paymentCloudPanel.ResumeLayout(false);
            this.m_paymentCloudPanel.PerformLayout();
            ((ISupportInitialize)(this.m_imagePCInfo)).EndInit();
            this.m_tordalorPanel.ResumeLayout(false);
            this.m_tordalorPanel.PerformLayout();
            ((ISupportInitialize)(this.m_imageTORDALORInfo)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// The components container is disposed only on an explicit dispose, and the base dialog is
        /// then left to release its own resources.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
