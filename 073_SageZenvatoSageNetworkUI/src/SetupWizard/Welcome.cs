/*
 * Shows the first onboarding page. It fills its labels from text resources, names the account
 * e-mail to log in with, and keeps the continue button disabled until the terms checkbox is
 * ticked. When the model reports the service is not yet onboarded, continuing runs the cloud ID
 * authorization and moves on only if it succeeds. Otherwise it moves on directly. The terms link
 * opens an address read from resources.
 */
using Sage.Zenvato.BusinessLogic.SageNetwork;
using Sage.Zenvato.UI.CloudOnboarding;
using System;
using System.Windows.Forms;
using Sage.DALRONO.RALNONO.Framework.UI.Controls;
using Sage.Zenvato.UI.Controls.CloudOnboarding;
using Sage.Zenvato.Common;
using Sage.Zenvato.BusinessLogic;
using System.Drawing;

namespace Sage.Zenvato.SageNetwork.UI.SetupWizard
{
    public partial class Welcome : SimpleCloudWizardPage
    {
        /// <summary>
        /// Must equal the ID given to the terms link hot spot in the designer, because the click
        /// handler matches on it.
        /// </summary>
        private const string LINK_SAGENETWORKTERMSERVICE_ID = "m_linkSageNetworkTermService";

        public Welcome()
        {
            InitializeComponent();
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            InitializeTextResources();
        }

        private void InitializeTextResources()
        {
            m_WelcomePageTitleLabel.Text = ResourceManager.Instance.GetString("SageNetworkOnboarding.Welcome.Title");
            m_DescriptionTitleLabel.Text = ResourceManager.Instance.GetString("CloudOnboarding.Service.SageNetwork");
            m_DescriptionRichTextbox.Text = ResourceManager.Instance.GetString("SageNetworkOnboarding.Welcome.Description");
            // Hot spot indexes follow the designer arrays: 0 is the lead-in text and 1 the value
            // shown after it.
            m_EmailInfoLabel.HotSpots[0].Value = ResourceManager.Instance.GetString("SageNetworkOnboarding.Welcome.EmailInfo");
            var emailInfo = SageNetworkModel.AdministrativeTaskRequiredEmail();
            // Falls back to the current user's e-mail when the model returns none. If there is no
            // current user, the value becomes null.
            if (String.IsNullOrWhiteSpace(emailInfo))
            {
                emailInfo = User.GetFullCurrentUser()?.Email;
            }
            m_EmailInfoLabel.HotSpots[1].Value = emailInfo;
            m_EmailInfoLabel.Size = new Size(m_EmailInfoLabel.Size.Width + 1, m_EmailInfoLabel.Size.Height + 1);
            m_EmailInfoLabel.Refresh();

            m_AgreeToTermsLabel.HotSpots[0].Value = ResourceManager.Instance.GetString("SageNetworkOnboarding.Welcome.AgreeToTermsOpening");
            m_AgreeToTermsLabel.HotSpots[1].Value = ResourceManager.Instance.GetString("SageNetworkOnboarding.Welcome.AgreeToTermsEnding");
            m_AgreeToTermsLabel.Size = new Size(m_AgreeToTermsLabel.Size.Width + 1, m_AgreeToTermsLabel.Size.Height + 1);
            m_AgreeToTermsLabel.Refresh();

            m_ContinueButton.Text = ResourceManager.Instance.GetString("SageNetworkOnboarding.Welcome.ContinueButton");
            m_CancelButton.Text = ResourceManager.Instance.GetString("SageDrive.RebaseUploadWarning.CancelButton");
            Refresh();
        }
        
        private void ExecuteSageIdAuthorizationFlow()
        {
            if (TryAuthorizeCloudId())
            {
                Next();
            }
        }

        private bool TryAuthorizeCloudId()
        {
            bool success = CloudConnect.AuthorizeCloudIdForService(SageNetworkModel.INTERNAL_SHORTNAME_NETWORK, true, null);
            // On failure the error handling runs and the page stays where it is.
            if (!success)
            {
                HandleCloudIdErrors();
            }
            return success;
        }

        #region Event Handlers

        /// <summary>
        /// Opens the terms of service when the terms link is clicked
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void m_SageNetworkTermsOfServiceClicked(object sender, HotSpotMouseEventArgs e)
        {
            // Clicks on other hot spots are ignored.
            if (e.HotSpotId == LINK_SAGENETWORKTERMSERVICE_ID)
            {
                WebUtility.LaunchURL(ResourceManager.Instance.GetString("SageNetworkOnboarding.Welcome.SageNetworkTermServiceLink"));
            }
        }
        private void m_ContinueButton_Click(object sender, EventArgs e)
        {
            // Authorization runs only before onboarding. The return keeps Next from running a
            // second time after the flow has already advanced or failed.
            if (!SageNetworkModel.IsSageNetworkOnboarded())
            {
                ExecuteSageIdAuthorizationFlow();
                return;
            }
            Next();
        }

        private void m_CancelButton_Click(object sender, EventArgs e)
        {
            CancelWizard(true);
        }

        private void m_AgreeToTermsCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            // Enabled exactly while the box is ticked; the designer starts the button disabled.
            m_ContinueButton.Enabled = m_AgreeToTermsCheckBox.Checked ? true : false;
        }
        #endregion
    }
}
