/*
 * Runs the Sage Network onboarding dialog as a list of pages: the full five-page flow, or a single
 * sync settings page when built for settings only. The Pages property builds that list lazily.
 * m_CurrentPage indexes into it and is also cast to and from PageSelections. Continue hides the
 * close box before the connecting and finish pages, and cancel and abort set DialogResult to
 * Abort. FormClosing decides whether a plain close may go ahead.
 */
using System;
using System.Windows.Forms;
using Sage.Zenvato.UI.Controls.CloudOnboarding;
using Sage.Zenvato.Common;
using System.Collections.Generic;
using System.Linq;
using Sage.Zenvato.BusinessLogic.SageNetwork;
using Sage.Zenvato.UI;

namespace Sage.Zenvato.SageNetwork.UI.SetupWizard
{
    public partial class SageNetworkOnboardingWizard : SimpleCloudWizard
    {
        /// <summary>
        /// Values double as page indexes, so their order must match the full list built in
        /// GetPagesForOnboarding, from Welcome 0 to Finish 4.
        /// </summary>
        public enum PageSelections
        {
            Welcome,
            Connecting,
            SyncInfo,
            SyncSettings,
            Finish
        }

        private Welcome WelcomePage;
        private ConnectingProgressWindow ConnectingProgressPage;
        private SyncDataInfo SyncInfoPage;
        private SyncDataSettings SyncSettingsPage;
        private Finish FinishPage;
        private List<SimpleCloudWizardPage> m_wizardPages;
        /// <summary>
        /// Set by the constructor before any page exists, because it picks both the page list and
        /// the SyncDataSettings mode.
        /// </summary>
        private bool SettingsOnly { get; set; }

        protected override List<SimpleCloudWizardPage> Pages
        {
            get
            {
                // The page fields stay null until Pages is first read; later reads return the same
                // list.
                if (m_wizardPages == null)
                { 
                    WelcomePage = new Welcome();
                    ConnectingProgressPage = new ConnectingProgressWindow();
                    SyncInfoPage = new SyncDataInfo();
                    SyncSettingsPage = new SyncDataSettings(SettingsOnly);
                    FinishPage = new Finish();
                    m_wizardPages = GetPagesForOnboarding();
                }
                return m_wizardPages; 
            }
        }

        /// <summary>
        /// Finish is left out, so cancelling there sets Abort without a prompt.
        /// </summary>
        List<PageSelections> ConfirmationRequiredBeforeClosingForPages = new List<PageSelections>
        {
            PageSelections.Welcome,
            PageSelections.Connecting,
            PageSelections.SyncInfo,
            PageSelections.SyncSettings
        };

        public SageNetworkOnboardingWizard(bool isSettingsOnly)
        {
            SettingsOnly = isSettingsOnly;
            InitializeComponent();
            InitializeFirstPage();
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            InitializeTextResources();
        }

        private void InitializeFirstPage()
        {
            m_CurrentPage = (int)PageSelections.Welcome;
        }

        private void InitializeTextResources()
        {
            Text = ResourceManager.Instance.GetString("SageNetworkOnboarding.Wizard.Caption");
        }

        private List<SimpleCloudWizardPage> GetPagesForOnboarding()
        {
            // In settings-only mode index 0 is the sync settings page.
            if (SettingsOnly)
            {
                return new List<SimpleCloudWizardPage>()
                {
                    SyncSettingsPage
                };
            }
            else
            {
                return new List<SimpleCloudWizardPage>()
                {
                    WelcomePage,
                    ConnectingProgressPage,
                    SyncInfoPage,
                    SyncSettingsPage,
                    FinishPage
                };
            }
        }

        private DialogResult ShowCancelConfirmationDialog()
        {
            return ZenvatoMessageBox.Show(SageNetworkController.OwnerWindow,
                                            0,
                                            ResourceManager.Instance.GetString("SageNetworkOnboarding.Cancel.Message"),
                                            MessageBoxIcon.Question,
                                            MessageBoxExButtons.YesNo);
        }

        private bool GetCancelWizardConfirmationResult()
        {
            var result = ShowCancelConfirmationDialog();
            // Any answer other than Yes counts as declining to cancel.
            return (DialogResult.Yes == result);
        }

        #region Event handlers

        protected override void SimpleWizardPage_ContinueClickEvent()
        {
            // Looks at the page about to be shown. For example, continuing from SyncSettings (3)
            // reads Pages[4], the finish page, so ControlBox becomes false. Reading Pages first
            // also ensures the page fields are set before they are compared.
            if (Pages[m_CurrentPage + 1] == ConnectingProgressPage || Pages[m_CurrentPage + 1] == FinishPage)
            {
                ControlBox = false;
            }
            else
            {
                ControlBox = true;
            }
            NextPage();
        }

        protected override void SimpleWizardPage_CancelClick(bool confirm)
        {
            // True means go ahead with aborting; it becomes false only when the prompt is answered
            // No. If confirm is false or the page is not in the list, the wizard aborts without
            // asking.
            bool needsConfirmationForSelectedPage = true;
            if (confirm && ConfirmationRequiredBeforeClosingForPages.Any(p => (int)p == m_CurrentPage))
            {
                needsConfirmationForSelectedPage = GetCancelWizardConfirmationResult();
            }
            if (needsConfirmationForSelectedPage)
            {
                DialogResult = DialogResult.Abort;
            }
        }

        protected override void SimpleWizardPage_AbortClickEvent()
        {
            DialogResult = DialogResult.Abort;
        }

        private void SettingsWizard_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Closing is allowed by default. Only a Cancel result on a defined page index can
            // block it, so an Abort result from the handlers above skips the prompt.
            e.Cancel = false;
            if (DialogResult == DialogResult.Cancel
                && Enum.IsDefined(typeof(PageSelections), m_CurrentPage))
            {
                switch ((PageSelections)m_CurrentPage)
                {
                    case PageSelections.Finish:
                        e.Cancel = false;
                        break;
                    case PageSelections.Connecting:
                        // While connecting, a plain close is refused outright.
                        e.Cancel = true;
                        break;
                    case PageSelections.Welcome:
                    case PageSelections.SyncInfo:
                    case PageSelections.SyncSettings:
                        e.Cancel = !GetCancelWizardConfirmationResult();
                        break;
                }
            }
            // Raised on every pass through this handler, whether or not e.Cancel ended up true.
            SageNetworkModel.RaiseSageNetworkOnboardingEnded();
        }

        #endregion
    }
}
