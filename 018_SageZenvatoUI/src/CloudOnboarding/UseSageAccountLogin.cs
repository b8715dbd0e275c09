/*
 * Shows a wizard page with one on/off toggle that controls whether Sage account login is used,
 * persisted through CloudOnboardingSystemPreferences. On load it fills the labels and button
 * captions from ResourceManager, sets the toggle from a freshly created preferences object, and
 * repaints. Continue and Back both copy the toggle state into a new preferences object and call
 * Save before the wizard moves. The choice is therefore stored whichever way the user leaves the
 * page. A Load handler reports the page view to PendoTracking.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using Sage.Zenvato.Common;
using Sage.Zenvato.BusinessLogic;
using Sage.Zenvato.BusinessLogic.Pendo;
using Sage.Zenvato.UI.Controls;
using Sage.Zenvato.UI.Controls.CloudOnboarding;
using Sage.DALRONO.RALNONO.Framework.UI.Controls;

namespace Sage.Zenvato.UI.CloudOnboarding
{
    /// <summary>
    /// Class used to represent the UseSageAccountLogin Page
    /// </summary>
    public class UseSageAccountLogin : SimpleCloudWizardPage
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="UseSageAccountLogin"/> class.
        /// </summary>
        public UseSageAccountLogin()
        {
            InitializeComponent();
        }

        /// <summary>
        /// There is no backing field; the value is read from and written to the toggle control, so
        /// it is whatever the control shows at that moment.
        /// </summary>
        public bool UseSageAccountLoginToggleState
        {
            get { return this.m_UseSageAccountLogin.IsButtonTurnedOn; }
            set { this.m_UseSageAccountLogin.IsButtonTurnedOn = value; }
        }
        #endregion

        #region Event Handlers

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            InitializeTextResources();
            // Runs after the text setup and replaces the designer default of off with the stored
            // preference.
            InitializeLayoutToggle();
            // A single repaint after both steps, so the new text and the toggle position appear
            // together.
            Refresh();
        }

        #endregion

        #region Methods

        private void InitializeTextResources()
        {
            m_PageTitleLabel.Text = ResourceManager.Instance.GetString("CloudOnboarding.UseSageAccountLogin.PageTitle");
            m_DescriptionLabel.Text = ResourceManager.Instance.GetString("CloudOnboarding.UseSageAccountLogin.Description");
            m_ToggleDescriptionLabel.Text = ResourceManager.Instance.GetString("CloudOnboarding.UseSageAccountLogin.ToggleDescription");
            m_ContinueButton.Text = ResourceManager.Instance.GetString("PriteBex.Settings.Continue");
            m_BackButton.Text = ResourceManager.Instance.GetString("PriteBex.Settings.Back");
        }
        private void InitializeLayoutToggle()
        {
            var cloudOnboardingSystemPreferences = new CloudOnboardingSystemPreferences();
            UseSageAccountLoginToggleState = cloudOnboardingSystemPreferences.UseSageAccountLogin;
        }


        private void SaveUseSageAccountLogin()
        {
            // Built fresh from the current toggle state rather than reusing the object read in
            // InitializeLayoutToggle; only UseSageAccountLogin is set before Save.
            var cloudOnboardingSystemPreferences = new CloudOnboardingSystemPreferences()
            {
                UseSageAccountLogin = UseSageAccountLoginToggleState,
            };

            cloudOnboardingSystemPreferences.Save();
        }
        #endregion

        #region UI Event Handlers

        private void m_ContinueButton_Click(object sender, EventArgs e)
        {
            // Saving before Next stores the choice before the wizard leaves this page.
            SaveUseSageAccountLogin();
            Next();
        }

        private void m_BackButton_Click(object sender, EventArgs e)
        {
            // Back also saves, so a toggle change is kept even when the user returns to the
            // previous page.
            SaveUseSageAccountLogin();
            GoBack();
        }

        #endregion
        #region Dispose & InitializeComponent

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

        private IContainer components = null;
        private System.Windows.Forms.Label m_PageTitleLabel;
        private System.Windows.Forms.Label m_DescriptionLabel;
        private System.Windows.Forms.Panel m_BodyPanel;
        private OnOffCloudButton m_UseSageAccountLogin;
        private System.Windows.Forms.Label m_ToggleDescriptionLabel;
        private System.Windows.Forms.Label m_SeparatorLabel;
        private SolidCloudButton m_ContinueButton;
        private BorderedCloudButton m_BackButton;
        #region Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UseSageAccountLogin));
            this.m_PageTitleLabel = new System.Windows.Forms.Label();
            this.m_DescriptionLabel = new System.Windows.Forms.Label();
            this.m_BodyPanel = new System.Windows.Forms.Panel();
            this.m_UseSageAccountLogin = new OnOffCloudButton();
            this.m_ToggleDescriptionLabel = new System.Windows.Forms.Label();
            this.m_SeparatorLabel = new System.Windows.Forms.Label();
            this.m_ContinueButton = new SolidCloudButton();
            this.m_BackButton = new BorderedCloudButton();
            this.m_BodyPanel.SuspendLayout();
            this.SuspendLayout();
            //
    // m_PageTitleLabel
    //
    this.m_PageTitleLabel.BackColor = System.Drawing.Color.Transparent;
    this.m_PageTitleLabel.Font = new System.Drawing.Font("Segoe UI", 17.25f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
    this.m_PageTitleLabel.Location = new System.Drawing.Point(47, 30);
    this.m_PageTitleLabel.Name = "m_PageTitleLabel";
    this.m_PageTitleLabel.Size = new System.Drawing.Size(340, 31);
    this.m_PageTitleLabel.TabIndex = 0;
    this.m_PageTitleLabel.Text = "Turn on Sage account login";
    //
    // m_DescriptionLabel
    //
    this.m_DescriptionLabel.BackColor = System.Drawing.Color.Transparent;
    this.m_DescriptionLabel.Font = new System.Drawing.Font("Segoe UI", 11.25f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
    this.m_DescriptionLabel.Location = new System.Drawing.Point(47, 70);
    this.m_DescriptionLabel.Name = "m_DescriptionLabel";
    this.m_DescriptionLabel.Size = new System.Drawing.Size(744, 30);
    this.m_DescriptionLabel.TabIndex = 0;
    this.m_DescriptionLabel.Text = "Provide users with a secure login experience that\'s consistent across Sage produc" +
        "ts and connected services.";
    //
    // m_BodyPanel
    //
    this.m_BodyPanel.BackColor = System.Drawing.Color.White;
    this.m_BodyPanel.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
    this.m_BodyPanel.Controls.Add(this.m_UseSageAccountLogin);
    this.m_BodyPanel.Controls.Add(this.m_ToggleDescriptionLabel);
    this.m_BodyPanel.Controls.Add(this.m_SeparatorLabel);
    this.m_BodyPanel.Controls.Add(this.m_ContinueButton);
    this.m_BodyPanel.Controls.Add(this.m_BackButton);
    this.m_BodyPanel.Location = new System.Drawing.Point(43, 111);
    this.m_BodyPanel.Name = "m_BodyPanel";
    this.m_BodyPanel.Size = new System.Drawing.Size(745, 500);
    this.m_BodyPanel.TabIndex = 0;
    //
    // m_UseSageAccountLogin
    //
    this.m_UseSageAccountLogin.BackColor = System.Drawing.Color.White;
    this.m_UseSageAccountLogin.Cursor = System.Windows.Forms.Cursors.Hand;
    this.m_UseSageAccountLogin.IsButtonTurnedOn = false;
    this.m_UseSageAccountLogin.Location = new System.Drawing.Point(38, 28);
    this.m_UseSageAccountLogin.Margin = new System.Windows.Forms.Padding(0);
    this.m_UseSageAccountLogin.Name = "m_UseSageAccountLogin";
    this.m_UseSageAccountLogin.Size = new System.Drawing.Size(58, 31);
    this.m_UseSageAccountLogin.TabIndex = 1;
    //
    // m_ToggleDescriptionLabel
    //
    this.m_ToggleDescriptionLabel.BackColor = System.Drawing.Color.White;
    this.m_ToggleDescriptionLabel.Font = new System.Drawing.Font("Segoe UI", 11.25f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
    this.m_ToggleDescriptionLabel.Location = new System.Drawing.Point(38, 74);
    this.m_ToggleDescriptionLabel.Name = "m_ToggleDescriptionLabel";
    this.m_ToggleDescriptionLabel.Size = new System.Drawing.Size(678, 60);
    this.m_ToggleDescriptionLabel.TabIndex = 0;
    this.m_ToggleDescriptionLabel.Text = "Turn on Sage account login to allow users to log in to Sage 50 using their Sage a" +
        "ccount. Users without a Sage account can log in using their local credentials, b" +
        "ut they won\'t be able to access connected services.";
    //
    // m_SeparatorLabel
    //
    this.m_SeparatorLabel.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
    this.m_SeparatorLabel.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
    this.m_SeparatorLabel.Location = new System.Drawing.Point(42, 155);
    this.m_SeparatorLabel.Name = "m_SeparatorLabel";
    this.m_SeparatorLabel.Size = new System.Drawing.Size(674, 2);
    this.m_SeparatorLabel.TabIndex = 0;
    //
    // m_ContinueButton
    //
    this.m_ContinueButton.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
    this.m_ContinueButton.BackColor = System.Drawing.Color.FromArgb(0, 128, 93);
    this.m_ContinueButton.Cursor = System.Windows.Forms.Cursors.Hand;
    this.m_ContinueButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
    this.m_ContinueButton.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
    this.m_ContinueButton.ForeColor = System.Drawing.Color.White;
    this.m_ContinueButton.Location = new System.Drawing.Point(600, 435);
    this.m_ContinueButton.Name = "m_ContinueButton";
    this.m_ContinueButton.Size = new System.Drawing.Size(116, 45);
    this.m_ContinueButton.TabIndex = 2;
    this.m_ContinueButton.Text = "Next";
    this.m_ContinueButton.UseVisualStyleBackColor = false;
    this.m_ContinueButton.Click += new System.EventHandler(this.m_ContinueButton_Click);
    //
    // m_BackButton
    //
    this.m_BackButton.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
    this.m_BackButton.BackColor = System.Drawing.Color.Transparent;
    this.m_BackButton.Cursor = System.Windows.Forms.Cursors.Hand;
    this.m_BackButton.FlatAppearance.BorderSize = 2;
    this.m_BackButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
    this.m_BackButton.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
    this.m_BackButton.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(128)))), ((int)(((byte)(93)))));
    this.m_BackButton.Location = new System.Drawing.Point(38, 435);
    this.m_BackButton.Name = "m_BackButton";
    this.m_BackButton.Size = new System.Drawing.Size(96, 45);
    this.m_BackButton.TabIndex = 4;
    this.m_BackButton.Text = "Back";
    this.m_BackButton.UseVisualStyleBackColor = false;
    this.m_BackButton.Click += new System.EventHandler(this.m_BackButton_Click);
    //
    // UseSageAccountLogin
    //
    this.AutoScaleDimensions = new System.Drawing.SizeF(6.0F, 13.0F);
    this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
    this.Controls.Add(this.m_BodyPanel);
    this.Controls.Add(this.m_DescriptionLabel);
    this.Controls.Add(this.m_PageTitleLabel);
    this.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
    this.Name = "UseSageAccountLogin";
    this.Size = new System.Drawing.Size(825, 757);
    this.Load += new System.EventHandler(this.UseSageAccountLogin_Load);
    this.m_BodyPanel.ResumeLayout(false);
    this.ResumeLayout(false);
    this.PerformLayout();
}

#endregion
        #endregion

        void UseSageAccountLogin_Load(object sender, EventArgs e
            )
        {
            // Wired to Load in InitializeComponent. Because base.OnLoad raises Load, this tracking
            // call runs before the text and toggle are set.
            PendoTracking.Interact("CloudOnboardingUseSageAccountLoginPage");
        }
    }
}
