/*
 * Shows the Sage Drive welcome screen, with links to online help and the management centre, and
 * remembers for each user whether it should appear on startup. ShowOnStartup reads and writes a
 * user preference that stores the opposite flag, "don't show". The constructor loads that setting
 * into the checkbox. The Closed handler writes the checkbox back, so every close saves it.
 */
using System;
using System.Windows.Forms;
using Sage.Zenvato.UI.Controls;
using Sage.Zenvato.UI.ArmonyeControls;
using Sage.Zenvato.Collaboration;
using Sage.Zenvato.Common;
using Sage.Zenvato.BusinessLogic;

namespace Sage.Zenvato.UI.SageDriveSetup
{
    public class SageDriveWelcomeDialog : ZenvatoDialog
    {
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.PictureBox welcomeBanner;
        private System.Windows.Forms.PictureBox welcomeLogo;
        private System.Windows.Forms.PictureBox bottomBanner;
        private ZenvatoLabel zenvatoLabel1;
        private System.Windows.Forms.Label label1;
        private ZenvatoLabel m_labelNoInternet;
        private ZenvatoLabel zenvatoLabel2;
        private ZenvatoLabel zenvatoLabel3;
        private ZenvatoLabel zenvatoLabel4;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.CheckBox chkDontShowAgain;

        /// <summary>
        /// Category and id of the per-user preference that ShowOnStartup reads and writes.
        /// </summary>
        static readonly string WELCOME_PAGE_DONT_SHOW_CATEGORY = "WelcomePage";
        static readonly string WELCOME_PAGE_DONT_SHOW_ID = "AutoShowWelcomePage";

        public static Boolean ShowOnStartup
        {
            get
            {
                Boolean show = true;          
                BoolUserPreference welcomePageDontShow = new BoolUserPreference(WELCOME_PAGE_DONT_SHOW_CATEGORY, CompanyContext.Instance.CurrentUser.Name, WELCOME_PAGE_DONT_SHOW_ID);
                // A stored true means don't show, and with no stored value the flag starts false;
                // for example, a new user of an active company gets true back.
                if (welcomePageDontShow.StoredPreferenceExists)
                {
                    show = welcomePageDontShow.UserPreferenceValue;
                }
                else
                {
                    show = false;
                }

                // An archived or expired company forces the flag on, so ShowOnStartup returns
                // false whatever was stored.
                if (!show)
                {
                    show = Company.Instance.IsArchivedCoOrExpired;
                }

                return !show;
            }
            set
            {
                BoolUserPreference welcomePageDontShow = new BoolUserPreference(WELCOME_PAGE_DONT_SHOW_CATEGORY, CompanyContext.Instance.CurrentUser.Name, WELCOME_PAGE_DONT_SHOW_ID);

                // Stores the inverse, which keeps the stored value a don't-show flag.
                welcomePageDontShow.UserPreferenceValue = !value;
                welcomePageDontShow.Save();
            }
        }

        public SageDriveWelcomeDialog()
        {
            InitializeComponent();
            // For an archived or expired company this starts checked, so closing without
            // unchecking it saves the don't-show flag.
            chkDontShowAgain.Checked = !ShowOnStartup;
        }


        /// <summary>
        /// Both the green block label and the OK text label on it call this, so together they act
        /// as the dialog's OK button.
        /// </summary>
        private void ok_Clicked(object sender, EventArgs e)
        {
            DialogResult = DialogResult.OK;
            Close();
        }
        private void help_Clicked(object sender, EventArgs e)
        {
            string helpLink = ResourceManager.Instance.GetString("SageDrive.Help");

            WebUtility.LaunchURL(helpLink);
        }
        private void managementCenter_Clicked(object sender, EventArgs e)
        {
            string url = CollaborationBackOffice.SageDriveManagementCenterUrl;

            WebUtility.LaunchURL(url);
        }

        /// <summary>
        /// Runs on every close, whatever the dialog result, so the checkbox state is persisted each
        /// time.
        /// </summary>
        void OnClosed(object sender, EventArgs e)
        {
            ShowOnStartup = !chkDontShowAgain.Checked;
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
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SageDriveWelcomeDialog));
            Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo hotSpotInfo1 = new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo();
            Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo hotSpotInfo2 = new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo();
            Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo hotSpotInfo3 = new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo();
            Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo hotSpotInfo4 = new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo();
            Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo hotSpotInfo5 = new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo();
            Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo hotSpotInfo6 = new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo();
            Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo hotSpotInfo7 = new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo();
            this.welcomeBanner = new System.Windows.Forms.PictureBox();
            this.welcomeLogo = new System.Windows.Forms.PictureBox();
            this.bottomBanner = new System.Windows.Forms.PictureBox();
            this.label1 = new System.Windows.Forms.Label();
            this.zenvatoLabel4 = new Sage.Zenvato.UI.Controls.ZenvatoLabel();
            this.zenvatoLabel3 = new Sage.Zenvato.UI.Controls.ZenvatoLabel();
            this.zenvatoLabel2 = new Sage.Zenvato.UI.Controls.ZenvatoLabel();
            this.m_labelNoInternet = new Sage.Zenvato.UI.Controls.ZenvatoLabel();
            this.zenvatoLabel1 = new Sage.Zenvato.UI.Controls.ZenvatoLabel();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.chkDontShowAgain = new System.Windows.Forms.CheckBox();
            ((System.ComponentModel.ISupportInitialize)(this.welcomeBanner)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.welcomeLogo)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.bottomBanner)).BeginInit();
            this.SuspendLayout();
            // 
            // m_advisorNotificationIcon
            // 
            this.m_advisorNotificationIcon.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.m_advisorNotificationIcon.Location = new System.Drawing.Point(387, 31);
            // 
            // welcomeBanner
            // 
            this.welcomeBanner.Image = ((System.Drawing.Image)(resources.GetObject("welcomeBanner.Image")));
            this.welcomeBanner.Location = new System.Drawing.Point(41, 32);
            this.welcomeBanner.Name = "welcomeBanner";
            this.welcomeBanner.Size = new System.Drawing.Size(131, 47);
            this.welcomeBanner.TabIndex = 39;
            this.welcomeBanner.TabStop = false;
            // 
            // welcomeLogo
            // 
            this.welcomeLogo.Image = ((System.Drawing.Image)(resources.GetObject("welcomeLogo.Image")));
            this.welcomeLogo.Location = new System.Drawing.Point(445, 32);
            this.welcomeLogo.Name = "welcomeLogo";
            this.welcomeLogo.Size = new System.Drawing.Size(109, 109);
            this.welcomeLogo.TabIndex = 40;
            this.welcomeLogo.TabStop = false;
            // 
            // bottomBanner
            // 
            this.bottomBanner.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.bottomBanner.Image = ((System.Drawing.Image)(resources.GetObject("bottomBanner.Image")));
            this.bottomBanner.Location = new System.Drawing.Point(0, 412);
            this.bottomBanner.Name = "bottomBanner";
            this.bottomBanner.Size = new System.Drawing.Size(611, 51);
            this.bottomBanner.TabIndex = 41;
            this.bottomBanner.TabStop = false;
            // 
            // label1
            // 
            this.label1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.label1.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.Location = new System.Drawing.Point(38, 175);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(508, 37);
            this.label1.TabIndex = 44;
            this.label1.Text = "Your company is now shared. You can access your data from anywhere you have Sage " +
                "50 installed or invite your accountant or bookkeeper to collaborate with you usi" +
                "ng Sage Drive.";
            // 
            // zenvatoLabel4
            // 
            this.zenvatoLabel4.BackColor = System.Drawing.Color.Transparent;
            this.zenvatoLabel4.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            hotSpotInfo1.Color = null;
            hotSpotInfo1.HelpId = null;
            hotSpotInfo1.HoverColor = null;
            hotSpotInfo1.ID = null;
            hotSpotInfo1.Type = Sage.DALRONO.RALNONO.Framework.UI.Controls.Enum_HotSpotType.LINK;
            hotSpotInfo1.Value = "Learn more about Sage Drive";
            this.zenvatoLabel4.HotSpots = new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo[] {
        hotSpotInfo1};
            this.zenvatoLabel4.Location = new System.Drawing.Point(38, 324);
            this.zenvatoLabel4.Name = "zenvatoLabel4";
            this.zenvatoLabel4.Size = new System.Drawing.Size(149, 21);
            this.zenvatoLabel4.StatusString = null;
            this.zenvatoLabel4.TabIndex = 49;
            this.zenvatoLabel4.HotSpotClicked += new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotEventHandler(this.help_Clicked);
            // 
            // zenvatoLabel3
            // 
            this.zenvatoLabel3.BackColor = System.Drawing.Color.Transparent;
            this.zenvatoLabel3.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            hotSpotInfo2.Color = null;
            hotSpotInfo2.HelpId = null;
            hotSpotInfo2.HoverColor = null;
            hotSpotInfo2.ID = null;
            hotSpotInfo2.Type = Sage.DALRONO.RALNONO.Framework.UI.Controls.Enum_HotSpotType.TEXT;
            hotSpotInfo2.Value = "Next, open the ";
            hotSpotInfo3.Color = null;
            hotSpotInfo3.HelpId = null;
            hotSpotInfo3.HoverColor = null;
            hotSpotInfo3.ID = null;
            hotSpotInfo3.Type = Sage.DALRONO.RALNONO.Framework.UI.Controls.Enum_HotSpotType.LINK;
            hotSpotInfo3.Value = "Sage Drive Management Center";
            hotSpotInfo4.Color = null;
            hotSpotInfo4.HelpId = null;
            hotSpotInfo4.HoverColor = null;
            hotSpotInfo4.ID = null;
            hotSpotInfo4.Type = Sage.DALRONO.RALNONO.Framework.UI.Controls.Enum_HotSpotType.TEXT;
            hotSpotInfo4.Value = " and give access to other users. Only one person can work in the Sage Drive company" +
                " at a time.";
            this.zenvatoLabel3.HotSpots = new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo[] {
        hotSpotInfo2,
        hotSpotInfo3,
        hotSpotInfo4};
            this.zenvatoLabel3.Location = new System.Drawing.Point(38, 221);
            this.zenvatoLabel3.Name = "zenvatoLabel3";
            this.zenvatoLabel3.Size = new System.Drawing.Size(516, 34);
            this.zenvatoLabel3.StatusString = null;
            this.zenvatoLabel3.TabIndex = 48;
            this.zenvatoLabel3.HotSpotClicked += new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotEventHandler(this.managementCenter_Clicked);
            // 
            // zenvatoLabel2
            // 
            this.zenvatoLabel2.BackColor = System.Drawing.Color.Transparent;
            this.zenvatoLabel2.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            hotSpotInfo5.Color = null;
            hotSpotInfo5.HelpId = null;
            hotSpotInfo5.HoverColor = null;
            hotSpotInfo5.ID = null;
            hotSpotInfo5.Type = Sage.DALRONO.RALNONO.Framework.UI.Controls.Enum_HotSpotType.TEXT;
            hotSpotInfo5.Value = "Open Sage 50 on your second computer. Click File > Sage Drive > Download a Sage D" +
                "rive Company and begin working. Your changes are automatically synced with the o" +
                "riginal in real time.";
            this.zenvatoLabel2.HotSpots = new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo[] {
        hotSpotInfo5};
            this.zenvatoLabel2.Location = new System.Drawing.Point(38, 255);
            this.zenvatoLabel2.Name = "zenvatoLabel2";
            this.zenvatoLabel2.Size = new System.Drawing.Size(516, 30);
            this.zenvatoLabel2.StatusString = null;
            this.zenvatoLabel2.TabIndex = 47;
            // 
            // m_labelNoInternet
            // 
            this.m_labelNoInternet.BackColor = System.Drawing.Color.Transparent;
            this.m_labelNoInternet.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            hotSpotInfo6.Color = null;
            hotSpotInfo6.HelpId = null;
            hotSpotInfo6.HoverColor = null;
            hotSpotInfo6.ID = null;
            hotSpotInfo6.Type = Sage.DALRONO.RALNONO.Framework.UI.Controls.Enum_HotSpotType.TEXT;
            hotSpotInfo6.Value = "Internet connections are required to share data through Sage Drive.";
            this.m_labelNoInternet.HotSpots = new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo[] {
        hotSpotInfo6};
            this.m_labelNoInternet.Location = new System.Drawing.Point(38, 294);
            this.m_labelNoInternet.Name = "m_labelNoInternet";
            this.m_labelNoInternet.Size = new System.Drawing.Size(516, 21);
            this.m_labelNoInternet.StatusString = null;
            this.m_labelNoInternet.TabIndex = 46;
            // 
            // zenvatoLabel1
            // 
            this.zenvatoLabel1.AutoSize = true;
            this.zenvatoLabel1.BackColor = System.Drawing.Color.Transparent;
            this.zenvatoLabel1.Font = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.zenvatoLabel1.ForeColor = Sage.Zenvato.UI.ArmonyeControls.ArmonyeColor.MidGreen;
            hotSpotInfo7.Color = null;
            hotSpotInfo7.HelpId = null;
            hotSpotInfo7.HoverColor = null;
            hotSpotInfo7.ID = null;
            hotSpotInfo7.Type = Sage.DALRONO.RALNONO.Framework.UI.Controls.Enum_HotSpotType.TEXT;
            hotSpotInfo7.Value = "Access your latest data from anywhere";
            this.zenvatoLabel1.HotSpots = new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo[] {
        hotSpotInfo7};
            this.zenvatoLabel1.Location = new System.Drawing.Point(37, 117);
            this.zenvatoLabel1.Name = "zenvatoLabel1";
            this.zenvatoLabel1.Size = new System.Drawing.Size(335, 22);
            this.zenvatoLabel1.StatusString = null;
            this.zenvatoLabel1.TabIndex = 42;
            // 
            // label2
            // 
            this.label2.BackColor = Sage.Zenvato.UI.ArmonyeControls.ArmonyeColor.MidGreen;
            this.label2.Location = new System.Drawing.Point(431, 349);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(123, 35);
            this.label2.TabIndex = 50;
            this.label2.Click += new System.EventHandler(this.ok_Clicked);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(192)))), ((int)(((byte)(0)))));
            this.label3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label3.ForeColor = System.Drawing.Color.White;
            this.label3.Location = new System.Drawing.Point(481, 360);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(24, 13);
            this.label3.TabIndex = 51;
            this.label3.Text = "OK";
            this.label3.Click += new System.EventHandler(this.ok_Clicked);
            // 
            // chkDontShowAgain
            // 
            this.chkDontShowAgain.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.chkDontShowAgain.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.chkDontShowAgain.Location = new System.Drawing.Point(41, 363);
            this.chkDontShowAgain.Name = "chkDontShowAgain";
            this.chkDontShowAgain.Size = new System.Drawing.Size(184, 21);
            this.chkDontShowAgain.TabIndex = 52;
            this.chkDontShowAgain.Text = "Don\'t show this screen again.";
            // 
            // SageDriveWelcomeDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Window;
            this.ClientSize = new System.Drawing.Size(611, 463);
            this.Controls.Add(this.chkDontShowAgain);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.zenvatoLabel4);
            this.Controls.Add(this.zenvatoLabel3);
            this.Controls.Add(this.zenvatoLabel2);
            this.Controls.Add(this.m_labelNoInternet);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.zenvatoLabel1);
            this.Controls.Add(this.bottomBanner);
            this.Controls.Add(this.welcomeLogo);
            this.Controls.Add(this.welcomeBanner);
            this.Name = "SageDriveWelcomeDialog";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Welcome to Sage Drive";
            this.Closed += new System.EventHandler(this.OnClosed);
            this.Controls.SetChildIndex(this.welcomeBanner, 0);
            this.Controls.SetChildIndex(this.welcomeLogo, 0);
            this.Controls.SetChildIndex(this.bottomBanner, 0);
            this.Controls.SetChildIndex(this.zenvatoLabel1, 0);
            this.Controls.SetChildIndex(this.label1, 0);
            this.Controls.SetChildIndex(this.m_labelNoInternet, 0);
            this.Controls.SetChildIndex(this.zenvatoLabel2, 0);
            this.Controls.SetChildIndex(this.zenvatoLabel3, 0);
            this.Controls.SetChildIndex(this.zenvatoLabel4, 0);
            this.Controls.SetChildIndex(this.label2, 0);
            this.Controls.SetChildIndex(this.label3, 0);
            this.Controls.SetChildIndex(this.chkDontShowAgain, 0);
            this.Controls.SetChildIndex(this.m_advisorNotificationIcon, 0);
            ((System.ComponentModel.ISupportInitialize)(this.welcomeBanner)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.welcomeLogo)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.bottomBanner)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
