/*
 * Shows a settings panel that switches a saved Sage account login preference between two states.
 * Each state has its own pair of buttons, drawn at the same positions. The constructor reads the
 * preference and shows the matching pair. The turn-on and turn-off clicks ask a subscriber through
 * a bool-returning event. Only when the subscriber returns true are the new value saved and the
 * visible pair swapped. The set-up clicks are simply forwarded to their events.
 */
using System;
using System.Windows.Forms;
using Sage.Zenvato.Common;
using Sage.Zenvato.UI.Controls.CloudOnboarding;

namespace Sage.Zenvato.UI.Users.UserControls
{
    /// <summary>
    /// User control to enable or disable Sage Account Login for admin
    /// </summary>
    public partial class SageAccountLoginUserControl : UserControl
    {
        /// <summary>
        /// The set-up click handlers ignore the bool these delegates return.
        /// </summary>
        public delegate bool SetUpSageAccountsOffClickedStatus();
        public event SetUpSageAccountsOffClickedStatus TriggerSetUpSageAccountsOffClicked;

        public delegate bool TurnOnSALClickedStatus();
        public event TurnOnSALClickedStatus TriggerTurnOnSALClicked;

        public delegate bool SetUpSageAccountsOnClickedStatus();
        public event SetUpSageAccountsOnClickedStatus TriggerSetUpSageAccountsOnClicked;

        public delegate bool TurnOffSALClickedStatus();
        public event TurnOffSALClickedStatus TriggerTurnOffSALClicked;

        /// <summary>
        /// Default Constructor
        /// </summary>
        public SageAccountLoginUserControl()
        {
            InitializeComponent();

            // Runs after InitializeComponent so the resource strings replace the designer's
            // default text.
            InitializeTextResources();

            var systemPreferences = new Sage.Zenvato.BusinessLogic.CloudOnboardingSystemPreferences();
            // The initial visibility follows UseSageAccountLogin on a new preferences instance.
            UpdateButtonStates(systemPreferences.UseSageAccountLogin);
        }

        private void InitializeTextResources()
        {
            m_SALTitleLabel.Text = ResourceManager.Instance.GetString("SageAccountLogin.UserControl.Title");
            m_SALDescriptionLabel.Text = ResourceManager.Instance.GetString("SageAccountLogin.UserControl.Description");
            m_SALOnLabel.Text = ResourceManager.Instance.GetString("SageAccountLogin.UserControl.On");

            m_SetUpSageAccountsOffButton.Text = ResourceManager.Instance.GetString("SageAccountLogin.UserControl.SetUpSageAccounts");

            // The turn-on button takes its text from a cloud onboarding page-title key rather than
            // a SageAccountLogin key.
            m_TurnOnSALButton.Text = ResourceManager.Instance.GetString("CloudOnboarding.UseSageAccountLogin.PageTitle");
            
            m_SetUpSageAccountsOnButton.Text = ResourceManager.Instance.GetString("SageAccountLogin.UserControl.SetUpSageAccounts");

            m_TurnOffSALButton.Text = ResourceManager.Instance.GetString("SageAccountLogin.UserControl.TurnOffSAL");

        }

        /// <summary>
        /// Save the use SAL preference in the system settings
        /// </summary>
        private void UpdateUseSALPreference(bool enableSAL)
        {
            var systemPreferences = new Sage.Zenvato.BusinessLogic.CloudOnboardingSystemPreferences();
            systemPreferences.UseSageAccountLogin = enableSAL;
            systemPreferences.Save();
        }

        /// <summary>
        /// Updates the visibility of "Turn on Sage account login" and
        /// "Set up Sage account" buttons based on the Use SAL preference setting
        /// </summary>
        /// <param name="enableSAL">Enable/Disable SAL setting</param>
        private void UpdateButtonStates(bool enableSAL)
        {
            // The off-state and on-state pairs sit at the same positions (744,10 and 709,53), so
            // only one pair may be visible at a time. For example, enableSAL = true shows the on
            // set-up button, the turn-off button and the On label.
            m_SetUpSageAccountsOffButton.Visible = !enableSAL;
            m_TurnOnSALButton.Visible = !enableSAL;
            m_SetUpSageAccountsOnButton.Visible = enableSAL;
            m_TurnOffSALButton.Visible = enableSAL;
            m_SALOnLabel.Visible = enableSAL;
        }

        private void m_SetUpSageAccountsOffButton_Click(object sender, EventArgs e)
        {
            TriggerSetUpSageAccountsOffClicked?.Invoke();
        }

        private void m_TurnOnSALButton_Click(object sender, EventArgs e)
        {
            // With no subscriber, ?? false makes this false and nothing changes. With several
            // subscribers, only the last one's return value counts.
            bool turnOnSAL = TriggerTurnOnSALClicked?.Invoke() ?? false;

            if (turnOnSAL)
            {
                // The preference is saved before the buttons change, so if Save throws, the
                // visible state stays as it was.
                UpdateUseSALPreference(true);
                UpdateButtonStates(true);
            }
        }

        private void m_SetUpSageAccountsOnButton_Click(object sender, EventArgs e)
        {
            TriggerSetUpSageAccountsOnClicked?.Invoke();
        }

        private void m_TurnOffSALButton_Click(object sender, EventArgs e)
        {
            // Mirrors the turn-on handler: a missing subscriber or a false return leaves both the
            // preference and the buttons unchanged.
            bool turnOffSAL = TriggerTurnOffSALClicked?.Invoke() ?? false;

            if (turnOffSAL)
            {
                UpdateUseSALPreference(false);
                UpdateButtonStates(false);
            }
        }
    }
}
