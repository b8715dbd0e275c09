/*
 * A modal dialog that introduces Intelligence Reporting and changes its layout based on the "Trial
 * Version" feature flag and two caller-supplied flags. LaunchDialog builds the form. The
 * constructor first runs the designer layout, then fills in the training link, then applies the
 * yes/no and training-panel rules. Hotspot clicks either open a help topic by numeric id or open a
 * URL with the shell. The returned DialogResult comes from the button's designer setting: Yes from
 * btnOk and No from btnCancel, even when btnCancel reads "Close".
 */
using Sage.Zenvato.BI.Properties;
using Sage.Zenvato.Common;
using Sage.Zenvato.DataTypes;
using Sage.Zenvato.InterOp.Managed;
using Sage.Zenvato.UI;
using Sage.DALRONO.RALNONO.Framework.UI.Controls;
using System;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;

namespace Sage.Zenvato.BI.UI
{
	/// <summary>
	/// Shows the splash screen for BI
	/// </summary>
	[Dialog(DialogID.TrialSplashScreen)]
	public class TrialSplashScreen : ZenvatoDialog
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		public TrialSplashScreen(bool isTrialInitialized, bool isFullVersionActivated)
		{
			// InitializeComponent must run first, because the following lines index HotSpots[1]:
			// the second (Link) entry the designer puts on m_labelHowToUseBI.
			InitializeComponent();

			((CT_HotSpot)m_labelHowToUseBI.HotSpots[1]).Value = WebUtility.BuildProductPrimaryDomainURL(Zenvato.Common.ResourceManager.Instance.GetString("TrialSplashScreen.URL.BITraining"), true);
			// Refresh repaints the label so the link text just replaced in HotSpots[1] is drawn
			// instead of the designer value.
			m_labelHowToUseBI.Refresh();

			// Both layout steps read FlavorManager's "Trial Version" feature independently, so
			// their order does not change the result.
			HideShowYesNoControls(isTrialInitialized);
			ShowControlsInFullActivatedVersion(isFullVersionActivated);
		}

		#region Access HotSpot Method
		private void m_lblWhatReportsAreAvailable_HotSpotClicked(object sender, HotSpotMouseEventArgs e)
		{
			// Each help handler passes this dialog's window handle and a fixed topic id; the four
			// handlers differ only in that id.
			ShowOurHelp(Handle.ToInt32(), 17897);
		}

		private void m_lblHowCreateNewReports_HotSpotClicked(object sender, HotSpotMouseEventArgs e)
		{
			ShowOurHelp(Handle.ToInt32(), 17898);
		}

		private void m_lblWhatIsConnector_HotSpotClicked(object sender, HotSpotMouseEventArgs e)
		{
			ShowOurHelp(Handle.ToInt32(), 17899);
		}

		private void m_lblLearMoreAboutSecurityBI_HotSpotClicked(object sender, HotSpotMouseEventArgs e)
		{
			ShowOurHelp(Handle.ToInt32(), 17900);
		}

		private void m_labelHowToLine2_HotSpotClicked(object sender, HotSpotMouseEventArgs e)
		{
			// Uses the same resource key as the constructor, but with false as the second
			// argument.
			string strLink = WebUtility.BuildProductPrimaryDomainURL(Zenvato.Common.ResourceManager.Instance.GetString("TrialSplashScreen.URL.BITraining"), false);
			// An empty result skips the launch; otherwise Process.Start hands the URL to the
			// shell.
			if (strLink != string.Empty)
			{
				System.Diagnostics.Process.Start(strLink);
			}
		}
		private void m_lblLearnMoreTrial_HotSpotClicked(object sender, HotSpotMouseEventArgs e)
		{
			string strLink = WebUtility.BuildProductPrimaryDomainURL(Resources.Registration_Learn_More_Link, true);
			if (strLink != string.Empty)
			{
				System.Diagnostics.Process.Start(strLink);
			}
		}
		#endregion Access HotSpot Method

		#region Private Methods
		/// <summary>
		/// In the trial flavor, isTrialInitialized is ignored and the layout is fixed; otherwise
		/// that flag alone decides whether the Yes/No question appears.
		/// </summary>
		private void HideShowYesNoControls(bool isTrialInitialized)
		{
			//When in Trial Mode
			if (FlavorManager.FeatureEnabled("Trial Version"))
			{
				//Hide controls related to YES and NO buttons
				btnCancel.Text = "&Close";
				// btnCancel keeps DialogResult.No, so closing from this layout still returns No.
				btnOk.Enabled = false;
				btnOk.Visible = false;

				m_lblInitializeQuestion.Enabled = false;
				m_lblInitializeQuestion.Visible = false;

				m_panelZenvatoTrialAbout.Visible = true;
				m_panelZenvatoTrialAbout.Enabled = true;

                //Update the Text for the Bullets in the content panel
                m_lblUseConnectorToDesign1.Text = Resources.Splash_Trial_ConnectorBullet;
                m_lblUseConnectorToDesign2.Visible = false;
                m_lblUseConnectorToDesign2.Enabled = false;
                Point pSecurityPanel = new Point(m_panelSecurity.Location.X, m_panelSecurity.Location.Y - Math.Abs((m_lblWhatIsConnector.Location.Y - m_lblUseConnectorToDesign2.Location.Y)));
				m_panelSecurity.Location = pSecurityPanel;

				// The connector link takes the Y (269) of the label hidden above; only X is kept.
				Point pLblHowCreateNewReports = new Point(m_lblWhatIsConnector.Location.X, m_lblUseConnectorToDesign2.Location.Y);
				m_lblWhatIsConnector.Location = pLblHowCreateNewReports;
			}
			else
			{
				m_panelZenvatoTrialAbout.Visible = false;
				m_panelZenvatoTrialAbout.Enabled = false;

				//Setting the texts and visibility according to
				//whether the company is trial or full version
				bool isTrialVersion = !isTrialInitialized;

				// For example, isTrialInitialized false gives "&No" plus a visible Yes button and
				// question; true leaves only a Close button.
				btnCancel.Text = (isTrialVersion) ? "&No" : "&Close";
				btnOk.Enabled = isTrialVersion;
				btnOk.Visible = isTrialVersion;

				m_lblInitializeQuestion.Enabled = isTrialVersion;
				m_lblInitializeQuestion.Visible = isTrialVersion;
			}
		}

		/// <summary>
		/// The training panel appears only when the caller reports full activation and the trial
		/// flavor is off; it stays visible by designer default otherwise, so this line sets it
		/// every time.
		/// </summary>
		private void ShowControlsInFullActivatedVersion(bool isFullVersionActivated)
		{
			//Shows when the product is Actived as a Full version and when is not TRIAL
			m_pnlAccessTrainingMaterials.Visible = (isFullVersionActivated && !FlavorManager.FeatureEnabled("Trial Version"));
		}

		#endregion Private Methods


		#region Public Methods

		/// <summary>
		/// Launches the Dialog as a Modal Form
		/// </summary>
		public static DialogResult LaunchDialog(bool isTrialInitialized, bool isFullVersionActivated)
		{
			DialogResult ret = (DialogResult.Ignore);

			// ShowDialog is owned by the window IntegratorHelper reports as active; the using
			// block disposes the form once the modal loop ends.
			using (TrialSplashScreen dlg = new TrialSplashScreen(isTrialInitialized, isFullVersionActivated))
			{
				ret = dlg.ShowDialog(IntegratorHelper.GetActiveWindow());
			}

			return ret;
		}
		#endregion Public Methods

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// Designer components are released only on an explicit Dispose, not from a finalizer.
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
            Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo hotSpotInfo1 = new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo();
            Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo hotSpotInfo2 = new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo();
            Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo hotSpotInfo3 = new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo();
            Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo hotSpotInfo4 = new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TrialSplashScreen));
            Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo hotSpotInfo5 = new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo();
            Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo hotSpotInfo6 = new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo();
            Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo hotSpotInfo7 = new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo();
            Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo hotSpotInfo8 = new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo();
            this.btnOk = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.ContentPanel = new System.Windows.Forms.Panel();
            this.m_panelSecurity = new System.Windows.Forms.Panel();
            this.m_lblLearMoreAboutSecurityBI = new Sage.Zenvato.UI.Controls.ZenvatoLabel();
            this.m_lblManageLicenses = new System.Windows.Forms.Label();
            this.m_lblSetUpSecurity = new System.Windows.Forms.Label();
            this.m_lblControlAccess = new System.Windows.Forms.Label();
            this.m_lblManageAccessSecurity = new System.Windows.Forms.Label();
            this.m_picManageSecurity = new System.Windows.Forms.PictureBox();
            this.m_lblWhatIsConnector = new Sage.Zenvato.UI.Controls.ZenvatoLabel();
            this.m_lblHowCreateNewReports = new Sage.Zenvato.UI.Controls.ZenvatoLabel();
            this.m_lblUseConnectorToDesign2 = new System.Windows.Forms.Label();
            this.m_lblUseConnectorToDesign1 = new System.Windows.Forms.Label();
            this.m_lblCreateCustomReports = new System.Windows.Forms.Label();
            this.m_CreateCtmReportFormMultSrc = new System.Windows.Forms.PictureBox();
            this.m_lblDesignYourOwnReports = new System.Windows.Forms.Label();
            this.m_lblCreateCustomRepTittle = new System.Windows.Forms.Label();
            this.m_picCreateCustomReports = new System.Windows.Forms.PictureBox();
            this.m_lblWhatReportsAreAvailable = new Sage.Zenvato.UI.Controls.ZenvatoLabel();
            this.m_lblRunStandarReport = new System.Windows.Forms.Label();
            this.m_lblRunSdReport = new System.Windows.Forms.Label();
            this.m_lblMainContent = new System.Windows.Forms.Label();
            this.m_picRunStandardReports = new System.Windows.Forms.PictureBox();
            this.m_pnlAccessTrainingMaterials = new System.Windows.Forms.Panel();
            this.m_labelHowToUseBI = new Sage.DALRONO.RALNONO.Framework.UI.Controls.SageLabel();
            this.m_picAccessTrainingMaterials = new System.Windows.Forms.PictureBox();
            this.m_lblAccessTrainingMaterials = new System.Windows.Forms.Label();
            this.m_panelZenvatoTrialAbout = new System.Windows.Forms.Panel();
            this.m_lblLearnMoreTrial = new Sage.Zenvato.UI.Controls.ZenvatoLabel();
            this.zenvatoLabel1 = new Sage.Zenvato.UI.Controls.ZenvatoLabel();
            this.TopPanel = new System.Windows.Forms.Panel();
            this.m_pictureBoxHeading = new System.Windows.Forms.PictureBox();
            this.BottonPanel = new System.Windows.Forms.Panel();
            this.m_lblInitializeQuestion = new System.Windows.Forms.Label();
            this.ContentPanel.SuspendLayout();
            this.m_panelSecurity.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_picManageSecurity)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_CreateCtmReportFormMultSrc)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_picCreateCustomReports)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_picRunStandardReports)).BeginInit();
            this.m_pnlAccessTrainingMaterials.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_picAccessTrainingMaterials)).BeginInit();
            this.m_panelZenvatoTrialAbout.SuspendLayout();
            this.TopPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_pictureBoxHeading)).BeginInit();
            this.BottonPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_advisorNotificationIcon
            // 
            this.m_advisorNotificationIcon.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.m_advisorNotificationIcon.Location = new System.Drawing.Point(539, 31);
            // 
            // btnOk
            // 
            this.btnOk.DialogResult = System.Windows.Forms.DialogResult.Yes;
            this.btnOk.Location = new System.Drawing.Point(584, 12);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(75, 23);
            this.btnOk.TabIndex = 0;
            this.btnOk.Text = "&Yes";
            this.btnOk.UseVisualStyleBackColor = true;
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.No;
            this.btnCancel.Location = new System.Drawing.Point(664, 12);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 1;
            this.btnCancel.Text = "No";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // ContentPanel
            // 
            this.ContentPanel.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.ContentPanel.AutoScroll = true;
            this.ContentPanel.BackColor = System.Drawing.Color.White;
            this.ContentPanel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.ContentPanel.Controls.Add(this.m_panelSecurity);
            this.ContentPanel.Controls.Add(this.m_lblWhatIsConnector);
            this.ContentPanel.Controls.Add(this.m_lblHowCreateNewReports);
            this.ContentPanel.Controls.Add(this.m_lblUseConnectorToDesign2);
            this.ContentPanel.Controls.Add(this.m_lblUseConnectorToDesign1);
            this.ContentPanel.Controls.Add(this.m_lblCreateCustomReports);
            this.ContentPanel.Controls.Add(this.m_CreateCtmReportFormMultSrc);
            this.ContentPanel.Controls.Add(this.m_lblDesignYourOwnReports);
            this.ContentPanel.Controls.Add(this.m_lblCreateCustomRepTittle);
            this.ContentPanel.Controls.Add(this.m_picCreateCustomReports);
            this.ContentPanel.Controls.Add(this.m_lblWhatReportsAreAvailable);
            this.ContentPanel.Controls.Add(this.m_lblRunStandarReport);
            this.ContentPanel.Controls.Add(this.m_lblRunSdReport);
            this.ContentPanel.Controls.Add(this.m_lblMainContent);
            this.ContentPanel.Controls.Add(this.m_picRunStandardReports);
            this.ContentPanel.Controls.Add(this.m_pnlAccessTrainingMaterials);
            this.ContentPanel.Controls.Add(this.m_panelZenvatoTrialAbout);
            this.ContentPanel.Location = new System.Drawing.Point(0, 82);
            this.ContentPanel.Name = "ContentPanel";
            this.ContentPanel.Size = new System.Drawing.Size(773, 500);
            this.ContentPanel.TabIndex = 2;
            // 
            // m_panelSecurity
            // 
            this.m_panelSecurity.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_panelSecurity.Controls.Add(this.m_lblLearMoreAboutSecurityBI);
            this.m_panelSecurity.Controls.Add(this.m_lblManageLicenses);
            this.m_panelSecurity.Controls.Add(this.m_lblSetUpSecurity);
            this.m_panelSecurity.Controls.Add(this.m_lblControlAccess);
            this.m_panelSecurity.Controls.Add(this.m_lblManageAccessSecurity);
            this.m_panelSecurity.Controls.Add(this.m_picManageSecurity);
            this.m_panelSecurity.Location = new System.Drawing.Point(-1, 315);
            this.m_panelSecurity.Name = "m_panelSecurity";
            this.m_panelSecurity.Size = new System.Drawing.Size(769, 100);
            this.m_panelSecurity.TabIndex = 29;
            // 
            // m_lblLearMoreAboutSecurityBI
            // 
            this.m_lblLearMoreAboutSecurityBI.BackColor = System.Drawing.Color.Transparent;
            this.m_lblLearMoreAboutSecurityBI.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            hotSpotInfo1.Color = null;
            hotSpotInfo1.HelpId = null;
            hotSpotInfo1.HoverColor = null;
            hotSpotInfo1.ID = null;
            hotSpotInfo1.Type = Sage.DALRONO.RALNONO.Framework.UI.Controls.Enum_HotSpotType.Link;
            hotSpotInfo1.Value = "Learn more about security for Intelligence Reporting";
            this.m_lblLearMoreAboutSecurityBI.HotSpots = new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo[] {
        hotSpotInfo1};
            this.m_lblLearMoreAboutSecurityBI.Location = new System.Drawing.Point(81, 82);
            this.m_lblLearMoreAboutSecurityBI.Name = "m_lblLearMoreAboutSecurityBI";
            this.m_lblLearMoreAboutSecurityBI.Size = new System.Drawing.Size(254, 17);
            this.m_lblLearMoreAboutSecurityBI.StatusString = null;
            this.m_lblLearMoreAboutSecurityBI.TabIndex = 32;
            this.m_lblLearMoreAboutSecurityBI.HotSpotClicked += new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotEventHandler(this.m_lblLearMoreAboutSecurityBI_HotSpotClicked);
            // 
            // m_lblManageLicenses
            // 
            this.m_lblManageLicenses.AutoSize = true;
            this.m_lblManageLicenses.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_lblManageLicenses.Location = new System.Drawing.Point(67, 65);
            this.m_lblManageLicenses.Name = "m_lblManageLicenses";
            this.m_lblManageLicenses.Size = new System.Drawing.Size(221, 13);
            this.m_lblManageLicenses.TabIndex = 31;
            this.m_lblManageLicenses.Text = "•  Manage licenses for Intelligence Reporting";
            // 
            // m_lblSetUpSecurity
            // 
            this.m_lblSetUpSecurity.AutoSize = true;
            this.m_lblSetUpSecurity.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_lblSetUpSecurity.Location = new System.Drawing.Point(67, 49);
            this.m_lblSetUpSecurity.Name = "m_lblSetUpSecurity";
            this.m_lblSetUpSecurity.Size = new System.Drawing.Size(272, 13);
            this.m_lblSetUpSecurity.TabIndex = 30;
            this.m_lblSetUpSecurity.Text = "•  Set up security to Intelligence Reporting components";
            // 
            // m_lblControlAccess
            // 
            this.m_lblControlAccess.AutoSize = true;
            this.m_lblControlAccess.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_lblControlAccess.Location = new System.Drawing.Point(67, 32);
            this.m_lblControlAccess.Name = "m_lblControlAccess";
            this.m_lblControlAccess.Size = new System.Drawing.Size(294, 13);
            this.m_lblControlAccess.TabIndex = 29;
            this.m_lblControlAccess.Text = "•  Control access to individual Intelligence Reporting reports";
            // 
            // m_lblManageAccessSecurity
            // 
            this.m_lblManageAccessSecurity.AutoSize = true;
            this.m_lblManageAccessSecurity.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_lblManageAccessSecurity.Location = new System.Drawing.Point(67, 8);
            this.m_lblManageAccessSecurity.Name = "m_lblManageAccessSecurity";
            this.m_lblManageAccessSecurity.Size = new System.Drawing.Size(269, 17);
            this.m_lblManageAccessSecurity.TabIndex = 28;
            this.m_lblManageAccessSecurity.Text = "Manage access and additional security";
            // 
            // m_picManageSecurity
            // 
            this.m_picManageSecurity.Image = global::Sage.Zenvato.BI.Properties.Resources.ManageAccess;
            this.m_picManageSecurity.Location = new System.Drawing.Point(20, 13);
            this.m_picManageSecurity.Name = "m_picManageSecurity";
            this.m_picManageSecurity.Size = new System.Drawing.Size(32, 32);
            this.m_picManageSecurity.TabIndex = 27;
            this.m_picManageSecurity.TabStop = false;
            // 
            // m_lblWhatIsConnector
            // 
            this.m_lblWhatIsConnector.BackColor = System.Drawing.Color.Transparent;
            this.m_lblWhatIsConnector.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            hotSpotInfo2.Color = null;
            hotSpotInfo2.HelpId = null;
            hotSpotInfo2.HoverColor = null;
            hotSpotInfo2.ID = null;
            hotSpotInfo2.Type = Sage.DALRONO.RALNONO.Framework.UI.Controls.Enum_HotSpotType.Link;
            hotSpotInfo2.Value = "What is the Connector?";
            this.m_lblWhatIsConnector.HotSpots = new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo[] {
        hotSpotInfo2};
            this.m_lblWhatIsConnector.Location = new System.Drawing.Point(80, 287);
            this.m_lblWhatIsConnector.Name = "m_lblWhatIsConnector";
            this.m_lblWhatIsConnector.Size = new System.Drawing.Size(115, 17);
            this.m_lblWhatIsConnector.StatusString = null;
            this.m_lblWhatIsConnector.TabIndex = 25;
            this.m_lblWhatIsConnector.HotSpotClicked += new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotEventHandler(this.m_lblWhatIsConnector_HotSpotClicked);
            // 
            // m_lblHowCreateNewReports
            // 
            this.m_lblHowCreateNewReports.BackColor = System.Drawing.Color.Transparent;
            this.m_lblHowCreateNewReports.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            hotSpotInfo3.Color = null;
            hotSpotInfo3.HelpId = null;
            hotSpotInfo3.HoverColor = null;
            hotSpotInfo3.ID = null;
            hotSpotInfo3.Type = Sage.DALRONO.RALNONO.Framework.UI.Controls.Enum_HotSpotType.Link;
            hotSpotInfo3.Value = "How do I create new reports or customize existing reports?";
            this.m_lblHowCreateNewReports.HotSpots = new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo[] {
        hotSpotInfo3};
            this.m_lblHowCreateNewReports.Location = new System.Drawing.Point(80, 191);
            this.m_lblHowCreateNewReports.Name = "m_lblHowCreateNewReports";
            this.m_lblHowCreateNewReports.Size = new System.Drawing.Size(288, 17);
            this.m_lblHowCreateNewReports.StatusString = null;
            this.m_lblHowCreateNewReports.TabIndex = 24;
            this.m_lblHowCreateNewReports.HotSpotClicked += new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotEventHandler(this.m_lblHowCreateNewReports_HotSpotClicked);
            // 
            // m_lblUseConnectorToDesign2
            // 
            this.m_lblUseConnectorToDesign2.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_lblUseConnectorToDesign2.Location = new System.Drawing.Point(66, 269);
            this.m_lblUseConnectorToDesign2.Name = "m_lblUseConnectorToDesign2";
            this.m_lblUseConnectorToDesign2.Size = new System.Drawing.Size(674, 18);
            this.m_lblUseConnectorToDesign2.TabIndex = 17;
            this.m_lblUseConnectorToDesign2.Text = "   available in Trial version)";
            // 
            // m_lblUseConnectorToDesign1
            // 
            this.m_lblUseConnectorToDesign1.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_lblUseConnectorToDesign1.Location = new System.Drawing.Point(66, 253);
            this.m_lblUseConnectorToDesign1.Name = "m_lblUseConnectorToDesign1";
            this.m_lblUseConnectorToDesign1.Size = new System.Drawing.Size(702, 20);
            this.m_lblUseConnectorToDesign1.TabIndex = 11;
            this.m_lblUseConnectorToDesign1.Text = "•  Use the Connector to design advanced reports that combine information from multi" +
    "ple companies or other databases (not";
            // 
            // m_lblCreateCustomReports
            // 
            this.m_lblCreateCustomReports.AutoSize = true;
            this.m_lblCreateCustomReports.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_lblCreateCustomReports.Location = new System.Drawing.Point(66, 229);
            this.m_lblCreateCustomReports.Name = "m_lblCreateCustomReports";
            this.m_lblCreateCustomReports.Size = new System.Drawing.Size(351, 17);
            this.m_lblCreateCustomReports.TabIndex = 10;
            this.m_lblCreateCustomReports.Text = "Create custom reports from multiple data sources";
            // 
            // m_CreateCtmReportFormMultSrc
            // 
            this.m_CreateCtmReportFormMultSrc.Image = global::Sage.Zenvato.BI.Properties.Resources.CreateCstmReportMultipleDtaSource;
            this.m_CreateCtmReportFormMultSrc.Location = new System.Drawing.Point(19, 234);
            this.m_CreateCtmReportFormMultSrc.Name = "m_CreateCtmReportFormMultSrc";
            this.m_CreateCtmReportFormMultSrc.Size = new System.Drawing.Size(32, 32);
            this.m_CreateCtmReportFormMultSrc.TabIndex = 9;
            this.m_CreateCtmReportFormMultSrc.TabStop = false;
            // 
            // m_lblDesignYourOwnReports
            // 
            this.m_lblDesignYourOwnReports.AutoSize = true;
            this.m_lblDesignYourOwnReports.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_lblDesignYourOwnReports.Location = new System.Drawing.Point(66, 175);
            this.m_lblDesignYourOwnReports.Name = "m_lblDesignYourOwnReports";
            this.m_lblDesignYourOwnReports.Size = new System.Drawing.Size(260, 13);
            this.m_lblDesignYourOwnReports.TabIndex = 7;
            this.m_lblDesignYourOwnReports.Text = "•  Design your own reports and financial statements.";
            // 
            // m_lblCreateCustomRepTittle
            // 
            this.m_lblCreateCustomRepTittle.AutoSize = true;
            this.m_lblCreateCustomRepTittle.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_lblCreateCustomRepTittle.Location = new System.Drawing.Point(66, 151);
            this.m_lblCreateCustomRepTittle.Name = "m_lblCreateCustomRepTittle";
            this.m_lblCreateCustomRepTittle.Size = new System.Drawing.Size(171, 17);
            this.m_lblCreateCustomRepTittle.TabIndex = 6;
            this.m_lblCreateCustomRepTittle.Text = "Create Custom Reports";
            // 
            // m_picCreateCustomReports
            // 
            this.m_picCreateCustomReports.Image = global::Sage.Zenvato.BI.Properties.Resources.CreateCustomReport;
            this.m_picCreateCustomReports.Location = new System.Drawing.Point(19, 156);
            this.m_picCreateCustomReports.Name = "m_picCreateCustomReports";
            this.m_picCreateCustomReports.Size = new System.Drawing.Size(32, 32);
            this.m_picCreateCustomReports.TabIndex = 5;
            this.m_picCreateCustomReports.TabStop = false;
            // 
            // m_lblWhatReportsAreAvailable
            // 
            this.m_lblWhatReportsAreAvailable.BackColor = System.Drawing.Color.Transparent;
            this.m_lblWhatReportsAreAvailable.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            hotSpotInfo4.Color = null;
            hotSpotInfo4.HelpId = null;
            hotSpotInfo4.HoverColor = null;
            hotSpotInfo4.ID = null;
            hotSpotInfo4.Type = Sage.DALRONO.RALNONO.Framework.UI.Controls.Enum_HotSpotType.Link;
            hotSpotInfo4.Value = "What standard reports are available?";
            this.m_lblWhatReportsAreAvailable.HotSpots = new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo[] {
        hotSpotInfo4};
            this.m_lblWhatReportsAreAvailable.Location = new System.Drawing.Point(80, 112);
            this.m_lblWhatReportsAreAvailable.Name = "m_lblWhatReportsAreAvailable";
            this.m_lblWhatReportsAreAvailable.Size = new System.Drawing.Size(183, 17);
            this.m_lblWhatReportsAreAvailable.StatusString = null;
            this.m_lblWhatReportsAreAvailable.TabIndex = 4;
            this.m_lblWhatReportsAreAvailable.HotSpotClicked += new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotEventHandler(this.m_lblWhatReportsAreAvailable_HotSpotClicked);
            // 
            // m_lblRunStandarReport
            // 
            this.m_lblRunStandarReport.AutoSize = true;
            this.m_lblRunStandarReport.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_lblRunStandarReport.Location = new System.Drawing.Point(66, 95);
            this.m_lblRunStandarReport.Name = "m_lblRunStandarReport";
            this.m_lblRunStandarReport.Size = new System.Drawing.Size(237, 13);
            this.m_lblRunStandarReport.TabIndex = 3;
            this.m_lblRunStandarReport.Text = "•  Filter, sort, import or schedule reports to run.";
            // 
            // m_lblRunSdReport
            // 
            this.m_lblRunSdReport.AutoSize = true;
            this.m_lblRunSdReport.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_lblRunSdReport.Location = new System.Drawing.Point(66, 71);
            this.m_lblRunSdReport.Name = "m_lblRunSdReport";
            this.m_lblRunSdReport.Size = new System.Drawing.Size(157, 17);
            this.m_lblRunSdReport.TabIndex = 2;
            this.m_lblRunSdReport.Text = "Run standard reports";
            // 
            // m_lblMainContent
            // 
            this.m_lblMainContent.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_lblMainContent.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_lblMainContent.Location = new System.Drawing.Point(16, 11);
            this.m_lblMainContent.Name = "m_lblMainContent";
            this.m_lblMainContent.Size = new System.Drawing.Size(722, 43);
            this.m_lblMainContent.TabIndex = 1;
            this.m_lblMainContent.Text = resources.GetString("m_lblMainContent.Text");
            // 
            // m_picRunStandardReports
            // 
            this.m_picRunStandardReports.Image = global::Sage.Zenvato.BI.Properties.Resources.RunStandardReport;
            this.m_picRunStandardReports.Location = new System.Drawing.Point(19, 76);
            this.m_picRunStandardReports.Name = "m_picRunStandardReports";
            this.m_picRunStandardReports.Size = new System.Drawing.Size(32, 32);
            this.m_picRunStandardReports.TabIndex = 0;
            this.m_picRunStandardReports.TabStop = false;
            // 
            // m_pnlAccessTrainingMaterials
            // 
            this.m_pnlAccessTrainingMaterials.Controls.Add(this.m_labelHowToUseBI);
            this.m_pnlAccessTrainingMaterials.Controls.Add(this.m_picAccessTrainingMaterials);
            this.m_pnlAccessTrainingMaterials.Controls.Add(this.m_lblAccessTrainingMaterials);
            this.m_pnlAccessTrainingMaterials.Location = new System.Drawing.Point(-1, 427);
            this.m_pnlAccessTrainingMaterials.Name = "m_pnlAccessTrainingMaterials";
            this.m_pnlAccessTrainingMaterials.Size = new System.Drawing.Size(769, 70);
            this.m_pnlAccessTrainingMaterials.TabIndex = 28;
            // 
            // m_labelHowToUseBI
            // 
            this.m_labelHowToUseBI.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_labelHowToUseBI.BackColor = System.Drawing.Color.Transparent;
            this.m_labelHowToUseBI.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            hotSpotInfo5.Color = null;
            hotSpotInfo5.HelpId = null;
            hotSpotInfo5.HoverColor = null;
            hotSpotInfo5.ID = null;
            hotSpotInfo5.Type = Sage.DALRONO.RALNONO.Framework.UI.Controls.Enum_HotSpotType.Text;
            hotSpotInfo5.Value = "•  To learn how to use Intelligence Reporting features more effectively, visit our" +
    " training website at \n    ";
            hotSpotInfo6.Color = null;
            hotSpotInfo6.HelpId = null;
            hotSpotInfo6.HoverColor = null;
            hotSpotInfo6.ID = null;
            hotSpotInfo6.Type = Sage.DALRONO.RALNONO.Framework.UI.Controls.Enum_HotSpotType.Link;
            hotSpotInfo6.Value = "url placeholder";
            this.m_labelHowToUseBI.HotSpots = new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo[] {
        hotSpotInfo5,
        hotSpotInfo6};
            this.m_labelHowToUseBI.Location = new System.Drawing.Point(67, 30);
            this.m_labelHowToUseBI.Name = "m_labelHowToUseBI";
            this.m_labelHowToUseBI.Size = new System.Drawing.Size(625, 27);
            this.m_labelHowToUseBI.StatusString = null;
            this.m_labelHowToUseBI.TabIndex = 27;
            this.m_labelHowToUseBI.HotSpotClicked += new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotEventHandler(this.m_labelHowToLine2_HotSpotClicked);
            // 
            // m_picAccessTrainingMaterials
            // 
            this.m_picAccessTrainingMaterials.Image = global::Sage.Zenvato.BI.Properties.Resources.AccessTrainingMaterials;
            this.m_picAccessTrainingMaterials.Location = new System.Drawing.Point(20, 9);
            this.m_picAccessTrainingMaterials.Name = "m_picAccessTrainingMaterials";
            this.m_picAccessTrainingMaterials.Size = new System.Drawing.Size(32, 32);
            this.m_picAccessTrainingMaterials.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.m_picAccessTrainingMaterials.TabIndex = 20;
            this.m_picAccessTrainingMaterials.TabStop = false;
            // 
            // m_lblAccessTrainingMaterials
            // 
            this.m_lblAccessTrainingMaterials.AutoSize = true;
            this.m_lblAccessTrainingMaterials.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_lblAccessTrainingMaterials.Location = new System.Drawing.Point(67, 4);
            this.m_lblAccessTrainingMaterials.Name = "m_lblAccessTrainingMaterials";
            this.m_lblAccessTrainingMaterials.Size = new System.Drawing.Size(177, 17);
            this.m_lblAccessTrainingMaterials.TabIndex = 21;
            this.m_lblAccessTrainingMaterials.Text = "Access training materials";
            // 
            // m_panelZenvatoTrialAbout
            // 
            this.m_panelZenvatoTrialAbout.Controls.Add(this.m_lblLearnMoreTrial);
            this.m_panelZenvatoTrialAbout.Controls.Add(this.zenvatoLabel1);
            this.m_panelZenvatoTrialAbout.Enabled = false;
            this.m_panelZenvatoTrialAbout.Location = new System.Drawing.Point(57, 417);
            this.m_panelZenvatoTrialAbout.Name = "m_panelZenvatoTrialAbout";
            this.m_panelZenvatoTrialAbout.Size = new System.Drawing.Size(711, 67);
            this.m_panelZenvatoTrialAbout.TabIndex = 31;
            this.m_panelZenvatoTrialAbout.Visible = false;
            // 
            // m_lblLearnMoreTrial
            // 
            this.m_lblLearnMoreTrial.BackColor = System.Drawing.Color.Transparent;
            this.m_lblLearnMoreTrial.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            hotSpotInfo7.Color = null;
            hotSpotInfo7.HelpId = null;
            hotSpotInfo7.HoverColor = null;
            hotSpotInfo7.ID = "FindOutMore";
            hotSpotInfo7.Type = Sage.DALRONO.RALNONO.Framework.UI.Controls.Enum_HotSpotType.Link;
            hotSpotInfo7.Value = "Learn more on our website";
            this.m_lblLearnMoreTrial.HotSpots = new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo[] {
        hotSpotInfo7};
            this.m_lblLearnMoreTrial.Location = new System.Drawing.Point(12, 40);
            this.m_lblLearnMoreTrial.Name = "m_lblLearnMoreTrial";
            this.m_lblLearnMoreTrial.Size = new System.Drawing.Size(173, 18);
            this.m_lblLearnMoreTrial.StatusString = null;
            this.m_lblLearnMoreTrial.TabIndex = 32;
            this.m_lblLearnMoreTrial.HotSpotClicked += new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotEventHandler(this.m_lblLearnMoreTrial_HotSpotClicked);
            // 
            // zenvatoLabel1
            // 
            this.zenvatoLabel1.BackColor = System.Drawing.Color.Transparent;
            this.zenvatoLabel1.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            hotSpotInfo8.Color = null;
            hotSpotInfo8.HelpId = null;
            hotSpotInfo8.HoverColor = null;
            hotSpotInfo8.ID = null;
            hotSpotInfo8.Type = Sage.DALRONO.RALNONO.Framework.UI.Controls.Enum_HotSpotType.Text;
            hotSpotInfo8.Value = "Sage 50 Intelligence Reporting is an integrated, advanced reporting solution available" +
    " only for fully licensed versions of Sage 50 Accounting (excluding Sage 50 Pro Accounting).";
            this.zenvatoLabel1.HotSpots = new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo[] {
        hotSpotInfo8};
            this.zenvatoLabel1.Location = new System.Drawing.Point(12, 10);
            this.zenvatoLabel1.Name = "zenvatoLabel1";
            this.zenvatoLabel1.Size = new System.Drawing.Size(648, 34);
            this.zenvatoLabel1.StatusString = null;
            this.zenvatoLabel1.TabIndex = 31;
            // 
            // TopPanel
            // 
            this.TopPanel.Controls.Add(this.m_pictureBoxHeading);
            this.TopPanel.Dock = System.Windows.Forms.DockStyle.Top;
            this.TopPanel.Location = new System.Drawing.Point(0, 0);
            this.TopPanel.Name = "TopPanel";
            this.TopPanel.Size = new System.Drawing.Size(773, 82);
            this.TopPanel.TabIndex = 3;
            // 
            // m_pictureBoxHeading
            // 
            this.m_pictureBoxHeading.BackColor = System.Drawing.Color.White;
            this.m_pictureBoxHeading.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_pictureBoxHeading.Image = global::Sage.Zenvato.BI.Properties.Resources.Splash_Heading_Trial;
            this.m_pictureBoxHeading.Location = new System.Drawing.Point(0, 0);
            this.m_pictureBoxHeading.Name = "m_pictureBoxHeading";
            this.m_pictureBoxHeading.Size = new System.Drawing.Size(773, 82);
            this.m_pictureBoxHeading.TabIndex = 1;
            this.m_pictureBoxHeading.TabStop = false;
            // 
            // BottonPanel
            // 
            this.BottonPanel.BackColor = System.Drawing.Color.White;
            this.BottonPanel.Controls.Add(this.m_lblInitializeQuestion);
            this.BottonPanel.Controls.Add(this.btnOk);
            this.BottonPanel.Controls.Add(this.btnCancel);
            this.BottonPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.BottonPanel.Location = new System.Drawing.Point(0, 583);
            this.BottonPanel.Name = "BottonPanel";
            this.BottonPanel.Size = new System.Drawing.Size(773, 46);
            this.BottonPanel.TabIndex = 0;
            // 
            // m_lblInitializeQuestion
            // 
            this.m_lblInitializeQuestion.Location = new System.Drawing.Point(238, 20);
            this.m_lblInitializeQuestion.Name = "m_lblInitializeQuestion";
            this.m_lblInitializeQuestion.Size = new System.Drawing.Size(332, 13);
            this.m_lblInitializeQuestion.TabIndex = 2;
            this.m_lblInitializeQuestion.Text = "Do you want to start your Intelligence Reporting trial now?";
            this.m_lblInitializeQuestion.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // TrialSplashScreen
            // 
            this.AcceptButton = this.btnOk;
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(773, 629);
            this.Controls.Add(this.BottonPanel);
            this.Controls.Add(this.TopPanel);
            this.Controls.Add(this.ContentPanel);
            this.Icon = global::Sage.Zenvato.BI.Properties.Resources.PEACH;
            this.MaximumSize = new System.Drawing.Size(779, 657);
            this.MinimumSize = new System.Drawing.Size(779, 657);
            this.Name = "TrialSplashScreen";
            this.Text = "Sage 50 Intelligence Reporting";
            this.Controls.SetChildIndex(this.ContentPanel, 0);
            this.Controls.SetChildIndex(this.TopPanel, 0);
            this.Controls.SetChildIndex(this.BottonPanel, 0);
            this.Controls.SetChildIndex(this.m_advisorNotificationIcon, 0);
            this.ContentPanel.ResumeLayout(false);
            this.ContentPanel.PerformLayout();
            this.m_panelSecurity.ResumeLayout(false);
            this.m_panelSecurity.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_picManageSecurity)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_CreateCtmReportFormMultSrc)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_picCreateCustomReports)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_picRunStandardReports)).EndInit();
            this.m_pnlAccessTrainingMaterials.ResumeLayout(false);
            this.m_pnlAccessTrainingMaterials.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_picAccessTrainingMaterials)).EndInit();
            this.m_panelZenvatoTrialAbout.ResumeLayout(false);
            this.TopPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.m_pictureBoxHeading)).EndInit();
            this.BottonPanel.ResumeLayout(false);
            this.ResumeLayout(false);

		}
		#endregion

		private System.Windows.Forms.Button btnOk;
		private System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.Panel ContentPanel;
		private System.Windows.Forms.Panel TopPanel;
		private System.Windows.Forms.Panel BottonPanel;
		private System.Windows.Forms.PictureBox m_pictureBoxHeading;
		private System.Windows.Forms.Label m_lblInitializeQuestion;
		private System.Windows.Forms.Label m_lblMainContent;
		private System.Windows.Forms.PictureBox m_picRunStandardReports;
		private System.Windows.Forms.Label m_lblRunStandarReport;
		private System.Windows.Forms.Label m_lblRunSdReport;
		private Sage.Zenvato.UI.Controls.ZenvatoLabel m_lblWhatReportsAreAvailable;
		private System.Windows.Forms.Label m_lblDesignYourOwnReports;
		private System.Windows.Forms.Label m_lblCreateCustomRepTittle;
		private System.Windows.Forms.PictureBox m_picCreateCustomReports;
		private System.Windows.Forms.Label m_lblUseConnectorToDesign1;
		private System.Windows.Forms.Label m_lblCreateCustomReports;
		private System.Windows.Forms.PictureBox m_CreateCtmReportFormMultSrc;
		/// <summary>
		/// Hidden in the trial flavor, but its Location still serves as the target row for moving
		/// the connector link.
		/// </summary>
		private System.Windows.Forms.Label m_lblUseConnectorToDesign2;
		private System.Windows.Forms.Label m_lblAccessTrainingMaterials;
		private System.Windows.Forms.PictureBox m_picAccessTrainingMaterials;
		private Sage.Zenvato.UI.Controls.ZenvatoLabel m_lblHowCreateNewReports;
		private Sage.Zenvato.UI.Controls.ZenvatoLabel m_lblWhatIsConnector;
		/// <summary>
		/// Its second hotspot's Value is overwritten in the constructor with a built URL; clicking
		/// any hotspot on it runs m_labelHowToLine2_HotSpotClicked.
		/// </summary>
		private Sage.DALRONO.RALNONO.Framework.UI.Controls.SageLabel m_labelHowToUseBI;
		private System.Windows.Forms.Panel m_pnlAccessTrainingMaterials;
		private System.Windows.Forms.Panel m_panelSecurity;
		private Sage.Zenvato.UI.Controls.ZenvatoLabel m_lblLearMoreAboutSecurityBI;
		private System.Windows.Forms.Label m_lblManageLicenses;
		private System.Windows.Forms.Label m_lblSetUpSecurity;
		private System.Windows.Forms.Label m_lblControlAccess;
		private System.Windows.Forms.Label m_lblManageAccessSecurity;
		private System.Windows.Forms.PictureBox m_picManageSecurity;
		/// <summary>
		/// Hidden and disabled in the designer; only the trial-flavor branch of
		/// HideShowYesNoControls shows it.
		/// </summary>
		private System.Windows.Forms.Panel m_panelZenvatoTrialAbout;
		private Sage.Zenvato.UI.Controls.ZenvatoLabel zenvatoLabel1;
		private Sage.Zenvato.UI.Controls.ZenvatoLabel m_lblLearnMoreTrial;
	}
}
