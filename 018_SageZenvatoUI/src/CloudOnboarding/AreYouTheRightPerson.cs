using System;
using System.Windows.Forms;
using Sage.Zenvato.BusinessLogic;
using Sage.Zenvato.Common;
using Sage.Zenvato.BusinessLogic.CloudService;
using Sage.Zenvato.UI.Controls.CloudOnboarding;
using Sage.Zenvato.BusinessLogic.Pendo;

namespace Sage.Zenvato.UI.CloudOnboarding
{
    /// <summary>
    /// View for Are You Right person.
    /// </summary>
    public partial class AreYouTheRightPerson : SimpleCloudWizardPage
    {
        /// <summary>
        /// Short name passed to the admin-task email lookup in ExecuteCloudOnboardingFlow.
        /// </summary>
        private const string INTERNAL_SHORTNAME_MIGRATION = "MigFour";

        /// <summary>
        /// Set only in the constructor. Default false means Continue skips the cloud identity
        /// check.
        /// </summary>
        private bool ShouldConnectForMigration { get; set; } = false;

        /// <summary>
        /// Creates a <see cref="AreYouTheRightPerson"/>.
        /// </summary>
        ///  <param name="shouldConnectForMigration">Boolean to indicate whether connect for sage drive flow should be started or not.</param>
        public AreYouTheRightPerson(bool shouldConnectForMigration = false)
        {
            this.InitializeComponent();
            // Initialize runs before the flag is assigned, so it must not read
            // ShouldConnectForMigration, which is still false at this point.
            Initialize();
            this.ShouldConnectForMigration = shouldConnectForMigration;
        }

        #region UI Events

        /// <summary>
        /// Set the work flow in motion when the continue button is clicked.
        /// </summary>
        private void m_ContinueButton_Click(object sender, EventArgs e)
        {
            // Only the migration flow checks the cloud identity before advancing. The ordinary
            // flow moves straight to the next page.
            if (this.ShouldConnectForMigration)
            {
                ExecuteCloudOnboardingFlow();
            }
            else
            {
                Next();
            }
        }

        /// <summary>
        /// handle back button
        /// </summary>
        private void m_BackButton_Click(object sender, EventArgs e)
        {
            GoBack();
        }

        /// <summary>
        /// handle cancel button
        /// </summary>
        private void m_CancelButton_Click(object sender, EventArgs e)
        {
            CancelWizard(shouldDelete: true);
        }

        /// <summary>
        /// Learn more link.
        /// </summary>
        private void m_LearnMoreLinkClicked(object sender, EventArgs e)
        {
            WebUtility.LaunchURL(ResourceManager.Instance.GetString("CloudOnboarding.AreYouTheRightPerson.LearnMoreAboutDataAndAccountOwnersURL"));
        }

        /// <summary>
        /// initialize ui
        /// </summary>
        private void Initialize()
        {
            m_ConnectTitleLabel.Text = ResourceManager.Instance.GetString("CloudOnboarding.Wizard.PageTitle");
            m_AreYouTheRightPersonTitleLabel.Text = ResourceManager.Instance.GetString("CloudOnboarding.AreYouTheRightPerson.BodyPanel.Title");
            m_LinkLblLearnMore.Text = ResourceManager.Instance.GetString("CloudOnboarding.AreYouTheRightPerson.BodyPanel.LearnMoreAboutDataAndAccountOwners");
            this.lblInfo.Text = ResourceManager.Instance.GetString("CloudOnboarding.AreYouTheRightPerson.BodyPanel.Info");
            // SelectedText inserts at the caret of the empty box the designer leaves, so a second
            // call to Initialize would append the description again.
            m_DescriptionRichTextBox.SelectedText = ResourceManager.Instance.GetString("CloudOnboarding.AreYouTheRightPerson.BodyPanel.Description");

            m_ContinueButton.Text = ResourceManager.Instance.GetString("CloudOnboarding.AreYouTheRightPerson.ContinueButton");
            m_CancelButton.Text = ResourceManager.Instance.GetString("SageDrive.RebaseUploadWarning.CancelButton");
            m_BackButton.Text = ResourceManager.Instance.GetString("ServicesPage.BrowserToolbar.Back");
        }

        /// <summary>
        /// Gets the email required for the migration admin task and authorizes the cloud id.
        /// On success moves to the next page, otherwise handles the cloud id errors.
        /// </summary>
        private void ExecuteCloudOnboardingFlow()
        {
            string emailAddress = CloudServiceModel.GetRequiredEmailForAdminTask(INTERNAL_SHORTNAME_MIGRATION);

            // On false the wizard stays on this page, and the error handling decides what the user
            // sees.
            if (CloudConnect.AuthorizeCloudIdAndPauseIfActive(this, emailAddress))
            {
                this.Next();
            }
            else
            {
                HandleCloudIdErrors();
            }
        }

        #endregion

        private void AreYouTheRightPerson_Load(object sender, EventArgs e)
        {
            // Chooses the tracking event from the company's Sage Drive state, not from
            // ShouldConnectForMigration, so the two can disagree.
            if (Company.Instance.IsSageDriveInUse)
            {
                PendoTracking.Interact("MigrationAreYouTheRightPersonPage");
                return;
            }

            PendoTracking.Interact("CloudOnboardingAreYouTheRightPersonPage");
        }
    }
}
