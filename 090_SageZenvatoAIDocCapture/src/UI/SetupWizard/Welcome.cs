/*
 * Provides the first page of the setup wizard. On load it fills in localized title, description,
 * link and button text. The learn-more hotspot opens a URL read from resources, Connect moves to
 * the next page, and Close cancels the whole wizard.
 */
using System;
using System.Windows.Forms;
using Sage.Zenvato.UI.Controls.CloudOnboarding;
using Sage.Zenvato.Common;
using Sage.DALRONO.RALNONO.Framework.UI.Controls;

namespace Sage.Zenvato.AIDocCapture.UI.SetupWizard
{
    public partial class Welcome : SimpleCloudWizardPage
    {
        public Welcome()
        {
            InitializeComponent();
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // Text is set on load, after the base handler, not in the constructor.
            InitializeTextResources();
        }

        /// <summary>
        /// Initializes text for all text objects in the class
        /// </summary>
        private void InitializeTextResources()
        {
            m_WelcomePageTitleLabel.Text = ResourceManager.Instance.GetString("AIDocCapture.Onboarding.Welcome.Title");
            m_DescriptionRichTextbox.Text = ResourceManager.Instance.GetString("AIDocCapture.Onboarding.Welcome.Description");

            // The designer creates exactly one hotspot, so index 0 is the learn-more link whose ID
            // the click handler checks.
            m_LearnMoreLinkLabel.HotSpots[0].Value = ResourceManager.Instance.GetString("AIDocCapture.Onboarding.Welcome.LearnMoreLink.Text");
            // Grows the label by one pixel each way; the designer's 276×20 becomes 277×21. This
            // happens on every load.
            m_LearnMoreLinkLabel.Size = new System.Drawing.Size(m_LearnMoreLinkLabel.Size.Width + 1, m_LearnMoreLinkLabel.Size.Height + 1);
            
            m_LearnMoreLinkLabel.Refresh();

            m_ConnectButton.Text = ResourceManager.Instance.GetString("AIDocCapture.Onboarding.Welcome.Button.Connect");
            m_CloseButton.Text = ResourceManager.Instance.GetString("AIDocCapture.Onboarding.Welcome.Button.Close");
            Refresh();

        }

        private void m_LearnMoreLinkLabel_Click(object sender, HotSpotMouseEventArgs e)
        {
            // Only the learn-more hotspot opens a page. The URL is read from resources at click
            // time.
            if (e.HotSpotId == AI_DOC_CAPTURE_LEARN_MORE_LINK)
            {
                WebUtility.LaunchURL(ResourceManager.Instance.GetString("AIDocCapture.Onboarding.Welcome.LearnMoreLink.URL"));
            }
        }

        private void m_ConnectButton_Click(object sender, EventArgs e)
        {
            Next();
        }

        private void m_CloseButton_Click(object sender, EventArgs e)
        {
            // Cancels the whole wizard rather than just closing this page.
            CancelWizard(true);
        }

    }
}
