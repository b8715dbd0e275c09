/*
 * Builds the welcome page of the cloud onboarding wizard and fills its text when it loads. The
 * description label has three parts; the middle one is bold and holds the service name when the
 * service type passed to the constructor maps to one. Otherwise a single generic sentence is shown
 * instead. Continue moves the wizard on, Cancel cancels it, and the Load event records a page
 * interaction through PendoTracking.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using Sage.Zenvato.Common;
using Sage.DALRONO.RALNONO.Framework.UI.Controls;
using Sage.Zenvato.UI.Controls;
using Sage.Zenvato.UI.Controls.CloudOnboarding;
using Sage.Zenvato.BusinessLogic.Pendo;

namespace Sage.Zenvato.UI.CloudOnboarding
{
    public class Welcome : SimpleCloudWizardPage
    {
        private const string LINK_DATAPROTECTIONADDENDUM_ID = "m_linkDataProtectionAddendum";
        private System.ComponentModel.IContainer components;

        // UI Components
        private System.Windows.Forms.Panel m_BodyPanel;
        private ZenvatoLabel m_WelcomeDescriptionLabel;
        private System.Windows.Forms.Label m_WelcomeAllowedServicesLabel;
        private System.Windows.Forms.Label m_WelcomePageTitleLabel;
        private SolidCloudButton m_CancelButton;
        private SolidCloudButton m_ContinueButton;

        /// <summary>
        /// Set once by the constructor and read on load to look up the service name shown in the
        /// description.
        /// </summary>
        int ServiceType { get; set; }

        #region Constructors and Destructors
        public Welcome(int serviceType)
        {
            InitializeComponent();
            this.ServiceType = serviceType;
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // base.OnLoad raises the Load event first, so Welcome_Load runs before the resource
            // texts replace the designer placeholders.
            InitializeTextResources();
        }

        private void InitializeTextResources()
        {
            this.m_WelcomePageTitleLabel.Text = ResourceManager.Instance.GetString("CloudOnboarding.Wizard.PageTitle");

            string serviceName = CloudOnboardingWizard.GetServiceName(ServiceType);
            // When the lookup gives null, empty or whitespace, parts 1 and 2 are cleared so that
            // only the generic sentence in part 0 appears.
            if (!string.IsNullOrWhiteSpace(serviceName))
            {
                // Indexes 0 to 2 rely on the three hot spots created in InitializeComponent, where
                // part 1 is bold.
                this.m_WelcomeDescriptionLabel.HotSpots[0].Value = ResourceManager.Instance.GetString("CloudOnboarding.Welcome.BodyPanel.DescriptionWithServiceOpening");
                this.m_WelcomeDescriptionLabel.HotSpots[1].Value = serviceName;
                this.m_WelcomeDescriptionLabel.HotSpots[2].Value = ResourceManager.Instance.GetString("CloudOnboarding.Welcome.BodyPanel.DescriptionWithServiceEnding");
            }
            else
            {
                this.m_WelcomeDescriptionLabel.HotSpots[0].Value = ResourceManager.Instance.GetString("CloudOnboarding.Welcome.BodyPanel.DescriptionWithoutService");
                this.m_WelcomeDescriptionLabel.HotSpots[1].Value = "";
                this.m_WelcomeDescriptionLabel.HotSpots[2].Value = "";
            }

            // Resize control for text to properly wrap.
            this.m_WelcomeDescriptionLabel.Size = new Size(this.m_WelcomeDescriptionLabel.Size.Width + 1, this.m_WelcomeDescriptionLabel.Size.Height + 1);
            this.m_WelcomeDescriptionLabel.Refresh();

            this.m_WelcomeAllowedServicesLabel.Text = ResourceManager.Instance.GetString("CloudOnboarding.Welcome.BodyPanel.AllowedServices");

            this.m_ContinueButton.Text = ResourceManager.Instance.GetString("SageDrive.RebaseUploadWarning.ContinueButton");
            this.m_CancelButton.Text = ResourceManager.Instance.GetString("SageDrive.RebaseUploadWarning.CancelButton");

            Refresh();
        }

        private void m_CancelButton_Click(object sender, EventArgs e)
        {
            CancelWizard(true);
        }

        private void m_ContinueButton_Click(object sender, EventArgs e)
        {
            Next();
        }

        #endregion

        #region Component Designer generated code

        private void Welcome_Load(object sender, EventArgs e)
        {
            // Wired to Load in InitializeComponent.
            PendoTracking.Interact("CloudOnboardingWelcomePage");
        }

        #region IDisposable Support
        /// <summary>
        /// The designer container is disposed only on an explicit dispose, not from a finalizer,
        /// before the base class releases its own resources.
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
        #endregion

        /// <summary>
        /// The title sits directly on the page, while the other controls sit in the white body
        /// panel. Layout stays suspended until every property is set.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources =
                new System.ComponentModel.ComponentResourceManager(typeof(Welcome));

            this.m_BodyPanel = new System.Windows.Forms.Panel();
            this.m_WelcomeDescriptionLabel = new ZenvatoLabel();
            HotSpotInfo hotSpotInfo1 = new HotSpotInfo();
            HotSpotInfo hotSpotInfo2 = new HotSpotInfo();
            HotSpotInfo hotSpotInfo3 = new HotSpotInfo();
            this.m_WelcomeAllowedServicesLabel = new System.Windows.Forms.Label();
            this.m_WelcomePageTitleLabel = new System.Windows.Forms.Label();
            this.m_CancelButton = new SolidCloudButton();
            this.m_ContinueButton = new SolidCloudButton();
            this.m_BodyPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_BodyPanel
            // 
            this.m_BodyPanel.BackColor = System.Drawing.Color.White;
            this.m_BodyPanel.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.m_BodyPanel.Controls.Add(this.m_ContinueButton);
            this.m_BodyPanel.Controls.Add(this.m_CancelButton);
            this.m_BodyPanel.Controls.Add(this.m_WelcomeDescriptionLabel);
            this.m_BodyPanel.Controls.Add(this.m_WelcomeAllowedServicesLabel);
            this.m_BodyPanel.Location = new System.Drawing.Point(43, 111);
            this.m_BodyPanel.Name = "m_BodyPanel";
            this.m_BodyPanel.Size = new System.Drawing.Size(745, 500);
            this.m_BodyPanel.TabIndex = 0;
            // 
            // m_WelcomeDescriptionLabel
            // 
            this.m_WelcomeDescriptionLabel.BackColor = System.Drawing.Color.Transparent;
            this.m_WelcomeDescriptionLabel.Font = new System.Drawing.Font("Segoe UI", 11.25F);
            hotSpotInfo1.Bold = false;
            hotSpotInfo1.Color = null;
            hotSpotInfo1.HelpId = null;
            hotSpotInfo1.HoverColor = null;
            hotSpotInfo1.ID = null;
            hotSpotInfo1.Type = default(Enum_HotSpotType);
            hotSpotInfo1.Value = "Before you can use ";
            hotSpotInfo2.Bold = true;
            hotSpotInfo2.Color = null;
            hotSpotInfo2.HelpId = null;
            hotSpotInfo2.HoverColor = null;
            hotSpotInfo2.ID = null;
            hotSpotInfo2.Type = default(Enum_HotSpotType);
            hotSpotInfo2.Value = "<Service name>";
            hotSpotInfo3.Color = null;
            hotSpotInfo3.HelpId = null;
            hotSpotInfo3.HoverColor = null;
            hotSpotInfo3.ID = null;
            hotSpotInfo3.Type = default(Enum_HotSpotType);
            hotSpotInfo3.Value = ", you need to connect this company to your Sage account. Connecting your company allows you to:";
            this.m_WelcomeDescriptionLabel.HotSpots = new HotSpotInfo[] {
            hotSpotInfo1,
            hotSpotInfo2,
            hotSpotInfo3};
            this.m_WelcomeDescriptionLabel.Location = new System.Drawing.Point(38, 25);
            this.m_WelcomeDescriptionLabel.Name = "m_WelcomeDescriptionLabel";
            this.m_WelcomeDescriptionLabel.Size = new System.Drawing.Size(677, 45);
            this.m_WelcomeDescriptionLabel.StatusString = null;
            this.m_WelcomeDescriptionLabel.TabIndex = 0;
            // 
            // m_WelcomeAllowedServicesLabel
            // 
            this.m_WelcomeAllowedServicesLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.m_WelcomeAllowedServicesLabel.BackColor = System.Drawing.Color.Transparent;
            this.m_WelcomeAllowedServicesLabel.Font = new System.Drawing.Font("Segoe UI", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_WelcomeAllowedServicesLabel.Location = new System.Drawing.Point(38, 80);
            this.m_WelcomeAllowedServicesLabel.Name = "m_WelcomeAllowedServicesLabel";
            this.m_WelcomeAllowedServicesLabel.Size = new System.Drawing.Size(677, 100);
            this.m_WelcomeAllowedServicesLabel.TabIndex = 0;
            this.m_WelcomeAllowedServicesLabel.Text = "Allowed Services";
            // 
            // m_WelcomePageTitleLabel
            // 
            this.m_WelcomePageTitleLabel.AutoSize = true;
            this.m_WelcomePageTitleLabel.BackColor = System.Drawing.Color.Transparent;
            this.m_WelcomePageTitleLabel.Font = new System.Drawing.Font("Segoe UI", 17.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_WelcomePageTitleLabel.Location = new System.Drawing.Point(37, 28);
            this.m_WelcomePageTitleLabel.Name = "m_WelcomePageTitleLabel";
            this.m_WelcomePageTitleLabel.Size = new System.Drawing.Size(445, 31);
            this.m_WelcomePageTitleLabel.TabIndex = 0;
            this.m_WelcomePageTitleLabel.Text = "Connect Company to Your Sage Account";
            // 
            // m_CancelButton
            // 
            this.m_CancelButton.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.m_CancelButton.BackColor = System.Drawing.Color.Transparent;
            this.m_CancelButton.Cursor = System.Windows.Forms.Cursors.Hand;
            this.m_CancelButton.FlatAppearance.BorderSize = 2;
            this.m_CancelButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.m_CancelButton.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_CancelButton.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(128)))), ((int)(((byte)(93)))));
            this.m_CancelButton.Location = new System.Drawing.Point(600, 435);
            this.m_CancelButton.Name = "m_CancelButton";
            this.m_CancelButton.Size = new System.Drawing.Size(116, 45);
            this.m_CancelButton.TabIndex = 2;
            this.m_CancelButton.Text = "Cancel";
            this.m_CancelButton.UseVisualStyleBackColor = false;
            this.m_CancelButton.Click += new System.EventHandler(this.m_CancelButton_Click);
            // 
            // m_ContinueButton
            // 
            this.m_ContinueButton.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.m_ContinueButton.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(128)))), ((int)(((byte)(93)))));
            this.m_ContinueButton.Cursor = System.Windows.Forms.Cursors.Hand;
            this.m_ContinueButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.m_ContinueButton.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_ContinueButton.ForeColor = System.Drawing.Color.White;
            this.m_ContinueButton.Location = new System.Drawing.Point(467, 435);
            this.m_ContinueButton.Name = "m_ContinueButton";
            this.m_ContinueButton.Size = new System.Drawing.Size(120, 45);
            this.m_ContinueButton.TabIndex = 1;
            this.m_ContinueButton.Text = "Continue";
            this.m_ContinueButton.UseVisualStyleBackColor = false;
            this.m_ContinueButton.Click += new System.EventHandler(this.m_ContinueButton_Click);
            // 
            // Welcome
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(242)))), ((int)(((byte)(245)))), ((int)(((byte)(246)))));
            this.Controls.Add(this.m_WelcomePageTitleLabel);
            this.Controls.Add(this.m_BodyPanel);
            this.Name = "Welcome";
            this.Size = new System.Drawing.Size(825, 757);
            this.Load += new System.EventHandler(this.Welcome_Load);
            this.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_BodyPanel.ResumeLayout(false);
            this.m_BodyPanel.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
