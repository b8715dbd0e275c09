/*
 * Shows a wizard page asking the user to reconnect a company to their account, worded for a given
 * service type. The constructor stores the service type. OnLoad first runs the base load, which
 * raises Load and records the page view with PendoTracking. It then fills the title, the
 * three-part description and the button captions from ResourceManager. Continue advances the
 * wizard with Next, and Cancel calls CancelWizard(true).
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using Sage.Zenvato.BusinessLogic;
using Sage.Zenvato.BusinessLogic.Pendo;
using Sage.Zenvato.Common;
using Sage.Zenvato.UI.Controls;
using Sage.Zenvato.UI.Controls.CloudOnboarding;
using Sage.DALRONO.RALNONO.Framework.UI.Controls;

namespace Sage.Zenvato.UI.CloudOnboarding
{
	/// <summary>
	/// Class used to represent the migrate company page which is a first step towards reconnecting the company to the user's account.
	/// </summary>
	public class MigrateCompany : SimpleCloudWizardPage
	{
		#region Member variables

		private System.ComponentModel.IContainer components = null;
		private const string LINK_DATAPROTECTION_ID = "m_linkDataProtection";

		#endregion

		#region Constructor

		/// <summary>
		/// serviceType is only stored here; it is turned into a display name later, in
		/// InitializeTextResources during OnLoad.
		/// </summary>
		public MigrateCompany(int serviceType)
		{
			InitializeComponent();
			this.ServiceType = serviceType;
		}

		#endregion

		#region UI Event handlers

		private void m_CancelButton_Click(object sender, System.EventArgs e)
		{
			CancelWizard(true);
		}

		private void m_ContinueButton_Click(object sender, System.EventArgs e)
		{
			this.Next();
		}

		#endregion

		#region Form Events

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			InitializeTextResources();
		}

		#endregion

		#region Methods

		private void InitializeTextResources()
		{
			m_MigrateCompanyPageTitleLabel.Text = ResourceManager.Instance.GetString("CloudOnboarding.MigrateCompany.PageTitle");

			// A null, empty or whitespace-only name falls through to the single-sentence wording
			// in the else branch.
			var serviceName = CloudOnboardingWizard.GetServiceName(this.ServiceType);

			if (!String.IsNullOrWhiteSpace(serviceName))
			{
				// The three hotspots hold the opening text, the service name (bold in the
				// designer) and the closing text. With a name such as "Payroll", the label reads
				// opening + "Payroll" + closing. The designer builds exactly three hotspots, and
				// indices 0 to 2 rely on that.
				m_MigrateCompanyDescriptionLabel.HotSpots[0].Value =
					ResourceManager.Instance.GetString("CloudOnboarding.MigrateCompany.BodyPanel.DescriptionWithServiceOpening");
				m_MigrateCompanyDescriptionLabel.HotSpots[1].Value = serviceName;
				m_MigrateCompanyDescriptionLabel.HotSpots[2].Value =
					ResourceManager.Instance.GetString("CloudOnboarding.MigrateCompany.BodyPanel.DescriptionWithServiceClosing");
			}
			else
			{
				// Service type not provided, so do not use the service name, and clear out the remaining hotspots:
				m_MigrateCompanyDescriptionLabel.HotSpots[0].Value =
					ResourceManager.Instance.GetString("CloudOnboarding.MigrateCompany.BodyPanel.DescriptionWithoutService");
				// Blanking these stops the designer placeholder and the closing sentence from
				// being drawn after the single-sentence text.
				m_MigrateCompanyDescriptionLabel.HotSpots[1].Value = "";
				m_MigrateCompanyDescriptionLabel.HotSpots[2].Value = "";
			}

			// Resizing the label forces it to redraw the updated hotspot text.
			m_MigrateCompanyDescriptionLabel.Size = new Size(m_MigrateCompanyDescriptionLabel.Size.Width + 1, m_MigrateCompanyDescriptionLabel.Size.Height + 1);
			m_MigrateCompanyDescriptionLabel.Refresh();

			m_ContinueButton.Text = ResourceManager.Instance.GetString("SageDrive.RebaseUploadWarning.ContinueButton");
			m_CancelButton.Text = ResourceManager.Instance.GetString("SageDrive.RebaseUploadWarning.CancelButton");
			this.Refresh();
		}

		#endregion

		#region Overridden methods

		private void m_BodyPanel_Paint(object sender, PaintEventArgs e)
		{
			DrawBorderForRectangle(e, m_BodyPanel.ClientRectangle, BORDER_COLOR, 1, ButtonBorderStyle.Solid);
		}

		#endregion + Methods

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

		#region Component Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			HotSpotInfo hotSpotInfo1 = new HotSpotInfo();
			HotSpotInfo hotSpotInfo2 = new HotSpotInfo();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MigrateCompany));
			this.m_BodyPanel = new System.Windows.Forms.Panel();
			this.m_MigrateCompanyDescriptionLabel = new Sage.Zenvato.UI.Controls.ZenvatoLabel();
			HotSpotInfo hotSpotInfo3 = new HotSpotInfo();
			HotSpotInfo hotSpotInfo4 = new HotSpotInfo();
			HotSpotInfo hotSpotInfo5 = new HotSpotInfo();
			this.m_MigrateCompanyPageTitleLabel = new System.Windows.Forms.Label();
			this.m_CancelButton = new Sage.Zenvato.UI.Controls.CloudOnboarding.SolidCloudButton();
			this.m_ContinueButton = new Sage.Zenvato.UI.Controls.CloudOnboarding.SolidCloudButton();
			this.m_BodyPanel.SuspendLayout();
			this.SuspendLayout();
			// 
			// m_BodyPanel
			// 
			this.m_BodyPanel.BackColor = System.Drawing.Color.White;
			this.m_BodyPanel.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
			this.m_BodyPanel.Controls.Add(this.m_ContinueButton);
			this.m_BodyPanel.Controls.Add(this.m_CancelButton);
			this.m_BodyPanel.Controls.Add(this.m_MigrateCompanyDescriptionLabel);
			this.m_BodyPanel.Location = new System.Drawing.Point(43, 111);
			this.m_BodyPanel.Name = "m_BodyPanel";
			this.m_BodyPanel.Size = new System.Drawing.Size(745, 500);
			this.m_BodyPanel.TabIndex = 0;
			// 
			// m_MigrateCompanyDescriptionLabel
			// 
			this.m_MigrateCompanyDescriptionLabel.BackColor = System.Drawing.Color.Transparent;
			this.m_MigrateCompanyDescriptionLabel.Font = new System.Drawing.Font("Segoe UI", 11.25F);
			hotSpotInfo1.Color = null;
			hotSpotInfo1.Bold = false;
			hotSpotInfo1.HelpId = null;
			hotSpotInfo1.HoverColor = null;
			hotSpotInfo1.ID = null;
			hotSpotInfo1.Type = Sage.DALRONO.RALNONO.Framework.UI.Controls.Enum_HotSpotType.None;
			hotSpotInfo1.Value = "An upgrade is available to improve your experience accessing connected services in Sage 50 and is required t" +
				"o connect to ";
			hotSpotInfo2.Bold = true;
			hotSpotInfo2.Color = null;
			hotSpotInfo2.HelpId = null;
			hotSpotInfo2.HoverColor = null;
			hotSpotInfo2.ID = null;
			hotSpotInfo2.Type = Sage.DALRONO.RALNONO.Framework.UI.Controls.Enum_HotSpotType.None;
			hotSpotInfo2.Value = "<Service name>";
			hotSpotInfo3.Color = null;
			hotSpotInfo3.HelpId = null;
			hotSpotInfo3.HoverColor = null;
			hotSpotInfo3.ID = null;
			hotSpotInfo3.Type = Sage.DALRONO.RALNONO.Framework.UI.Controls.Enum_HotSpotType.None;
			hotSpotInfo3.Value = ". To upgrade, you\'ll reconnect the company to your Sage account.";
			this.m_MigrateCompanyDescriptionLabel.HotSpots = new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo[] {
        hotSpotInfo1,
        hotSpotInfo2,
        hotSpotInfo3};
			this.m_MigrateCompanyDescriptionLabel.Location = new System.Drawing.Point(38, 25);
			this.m_MigrateCompanyDescriptionLabel.Name = "m_MigrateCompanyDescriptionLabel";
			this.m_MigrateCompanyDescriptionLabel.Size = new System.Drawing.Size(677, 60);
			this.m_MigrateCompanyDescriptionLabel.StatusString = null;
			this.m_MigrateCompanyDescriptionLabel.TabIndex = 0;
			// 
			// m_MigrateCompanyPageTitleLabel
			// 
			this.m_MigrateCompanyPageTitleLabel.AutoSize = true;
			this.m_MigrateCompanyPageTitleLabel.BackColor = System.Drawing.Color.Transparent;
			this.m_MigrateCompanyPageTitleLabel.Font = new System.Drawing.Font("Segoe UI", 17.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.m_MigrateCompanyPageTitleLabel.Location = new System.Drawing.Point(37, 28);
			this.m_MigrateCompanyPageTitleLabel.Name = "m_MigrateCompanyPageTitleLabel";
			this.m_MigrateCompanyPageTitleLabel.Size = new System.Drawing.Size(445, 31);
			this.m_MigrateCompanyPageTitleLabel.TabIndex = 0;
			this.m_MigrateCompanyPageTitleLabel.Text = "Connect Company to Your Sage Account";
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
			// MigrateCompany
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(242)))), ((int)(((byte)(245)))), ((int)(((byte)(246)))));
			this.Controls.Add(this.m_MigrateCompanyPageTitleLabel);
			this.Controls.Add(this.m_BodyPanel);
			this.Name = "Migrate Company";
			this.Size = new System.Drawing.Size(825, 757);
			this.Load += new System.EventHandler(this.MigrateCompany_Load);
			this.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.m_BodyPanel.ResumeLayout(false);
			this.m_BodyPanel.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		#endregion
		private System.Windows.Forms.Panel m_BodyPanel;
		private ZenvatoLabel m_MigrateCompanyDescriptionLabel;
		private System.Windows.Forms.Label m_MigrateCompanyPageTitleLabel;
		private SolidCloudButton m_CancelButton;
		private SolidCloudButton m_ContinueButton;
		/// <summary>
		/// Set once by the constructor and read only in InitializeTextResources.
		/// </summary>
		private int ServiceType { get; set; }

		void MigrateCompany_Load(object sender, EventArgs e
			)
		{
			// Wired to Load in InitializeComponent. Because base.OnLoad raises Load, this tracking
			// call runs before the page text is filled in.
			PendoTracking.Interact("CloudOnboardingMigrateCompanyPage");
		}

	}
}
