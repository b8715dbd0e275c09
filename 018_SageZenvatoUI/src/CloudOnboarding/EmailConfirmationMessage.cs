using System;
using System.Windows.Forms;

using Sage.Zenvato.BusinessLogic.Pendo;

namespace Sage.Zenvato.UI.CloudOnboarding
{
    /// <summary>
    /// Confirmation message window shown once a company has been shared successfully.
    /// </summary>
    public partial class EmailConfirmationMessage : Form
    {
        #region Construction

        /// <summary>
        /// Creates an EmailConfirmationMessage.
        /// </summary>
		public EmailConfirmationMessage()
        {
            InitializeComponent();
        }
	    #endregion

        #region Event Handlers

        /// <summary>
        /// The user clicked the OK button. Close dialog.
        /// </summary>
        private void OKButton_Click(object sender, EventArgs e)
        {
            this.Close();
        }
        #endregion

        /// <summary>
        /// Load fires once, before the form is first displayed, so the confirmation page is tracked
        /// once per dialog instance.
        /// </summary>
        private void EmailConfirmationMessage_Load(object sender, EventArgs e)
        {
            // The event name must stay as written so it matches the name already recorded by the
            // tracking service.
            PendoTracking.Interact("UserManagmentCloudOnboardingConfirmationPage");
        }
    }
}
