/*
 * Shows an information page in the setup wizard about syncing data. When the page loads, its
 * title, description, info line and button captions are read from resources and replace the
 * designer's placeholder text. Continue moves the wizard to the next page, and Cancel cancels the
 * wizard.
 */
using System;
using System.Windows.Forms;
using Sage.Zenvato.Common;
using Sage.Zenvato.UI.Controls;
using Sage.Zenvato.UI.Controls.CloudOnboarding;

namespace Sage.Zenvato.SageNetwork.UI.SetupWizard
{
    public partial class SyncDataInfo : SimpleCloudWizardPage
    {
        #region Constructor

        public SyncDataInfo()
        {
            InitializeComponent();
        }
        #endregion

        #region Protected Methods
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            InitializeTextResources();
        }

        #endregion

        #region Private methods

        private void InitializeTextResources()
        {
            m_SyncDataInfoTitleLabel.Text = Zenvato.Common.ResourceManager.Instance.GetString("SageNetworkOnboarding.SyncDataInfo.Title");
            m_DescriptionRichTextbox.Text = Zenvato.Common.ResourceManager.Instance.GetString("SageNetworkOnboarding.SyncDataInfo.BodyPanel.Description");
            m_CompanyCopiesLabel.Text = Zenvato.Common.ResourceManager.Instance.GetString("SageNetworkOnboarding.SyncDataInfo.BodyPanel.Info");
            // The two button captions use resource keys from other screens' sections instead of
            // SyncDataInfo keys.
            m_ContinueButton.Text = Zenvato.Common.ResourceManager.Instance.GetString("PriteBex.Settings.Continue");
            m_CancelButton.Text = Zenvato.Common.ResourceManager.Instance.GetString("SageDrive.RebaseUploadWarning.CancelButton");
        }

        private void m_ContinueButton_Click(object sender, EventArgs e)
        {
            Next();
        }
        #endregion

        private void m_CancelButton_Click(object sender, EventArgs e)
        {
            // Passes true, while the connect page passes false in each of its cancellations.
            CancelWizard(true);
        }
    }
}
