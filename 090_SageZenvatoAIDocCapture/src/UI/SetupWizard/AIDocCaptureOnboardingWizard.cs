using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Sage.Zenvato.BusinessLogic.AIDocCapture;
using Sage.Zenvato.Common;
using Sage.Zenvato.UI;
using Sage.Zenvato.UI.Controls.CloudOnboarding;

namespace Sage.Zenvato.AIDocCapture.UI.SetupWizard
{

    /// <summary>
    /// Two-page onboarding wizard: a welcome page, then a connecting page that provisions the
    /// service and closes the wizard itself.
    /// </summary>
    public class AIDocCaptureOnboardingWizard : SimpleCloudWizard
    {
        #region Fields
        // Page Selection Enumerations
        public enum PageSelections
        {
            /// <summary>
            /// The enum values double as indexes into Pages, so their order must match the page
            /// list.
            /// </summary>
            Welcome,
            Connecting
        };

        /// <summary>
        /// Pages on which a user-initiated cancel must be confirmed before the wizard closes.
        /// </summary>
        private static List<PageSelections> ConfirmationRequiredBeforeClosingForPages = new List<PageSelections>
        {
            PageSelections.Welcome,
            PageSelections.Connecting
        };

        private IContainer components;
        #endregion Fields

        #region Properties
        private Welcome WelcomePage;

        private Connecting ConnectingPage;

        private List<SimpleCloudWizardPage> m_wizardPages;

        /// <summary>
        /// Pages are created lazily on first access, which also assigns WelcomePage and
        /// ConnectingPage used in the continue handler.
        /// </summary>
        protected override List<SimpleCloudWizardPage> Pages
        {
            get
            {
                if (m_wizardPages == null)
                {
                    WelcomePage = new Welcome();
                    ConnectingPage = new Connecting();

                    // Add any additional pages to the end of this list to be included in this wizard flow
                    m_wizardPages = new List<SimpleCloudWizardPage>()
                    {
                        WelcomePage,
                        ConnectingPage
                    };
                }

                return m_wizardPages;
            }
        }

        /// <summary>
        /// Gets the next wizard page to be shown or null if no more pages exist.
        /// </summary>
        private SimpleCloudWizardPage NextWizardPage
        {
            get
            {
                // With two pages, from index 0 this returns the connecting page; from index 1 it
                // returns null.
                return m_CurrentPage + 1 < Pages.Count ? Pages[m_CurrentPage + 1] : null;
            }
        }
        #endregion Properties

        #region Constructors

        public AIDocCaptureOnboardingWizard()
        {
            InitializeComponent();
            InitializeFirstPage();
        }
        #endregion Constructors

        #region Methods

        // When the window is first about to load and appear visually on the screen.
        protected override void OnLoad(System.EventArgs e)
        {
            base.OnLoad(e);

            InitializeTextResources();
        }

        private void InitializeFirstPage()
        {
            // Relies on Welcome being enum value 0 and also the first entry in Pages.
            m_CurrentPage = (int)PageSelections.Welcome;
        }

        #region Form and Control Events

        private void InitializeTextResources()
        {
            Text = ResourceManager.Instance.GetString("AIDocCapture.Onboarding.Wizard.Caption");
        }

        private DialogResult ShowCancelConfirmationDialog()
        {
            return ZenvatoMessageBox.Show(AIDocCaptureController.OwnerWindow,
                0L,
                ResourceManager.Instance.GetString("AIDocCapture.Onboarding.Wizard.Cancel.Message"),
                MessageBoxIcon.Question,
                MessageBoxExButtons.YesNo);
        }

        private bool ConfirmCancellation()
        {
            return DialogResult.Yes == ShowCancelConfirmationDialog();
        }

        #region Simple Wizard Page Events
        // Event to signal that user has reach continue and to trigger action for next page.
        protected override void SimpleWizardPage_ContinueClickEvent()
        {
            // Lock the wizard if the next page is the indeterminate animation page.
            if (NextWizardPage == ConnectingPage)
            {
                // Hiding the control box while provisioning runs keeps the user from closing the
                // window in the middle of it.
                ControlBox = false;
            }
            // Free the wizard if the next page returns to user data entry.
            else if (NextWizardPage != null)
            {
                ControlBox = true;
            }

            // ControlBox is changed before moving on so the lock is already in place when the
            // connecting page starts its work.
            NextPage();
        }
        // Event to signal that user has clicked Cancel in an inner page.
        protected override void SimpleWizardPage_CancelClick(bool getConfirmationFirst)
        {
            var confirmed = true;

            // Only ask for confirmation if user is on a page that would represent a complete change.
            if (getConfirmationFirst && ConfirmationRequiredBeforeClosingForPages.Any(p => (int)p == m_CurrentPage))
            {
                confirmed = ConfirmCancellation();
            }

            if (confirmed)
            {
                // Abort rather than Cancel, so the FormClosing handler does not ask for
                // confirmation a second time.
                DialogResult = DialogResult.Abort;
            }
        }
        // Event to signal that user has clicked Abort or other interactive close that does not get intercepted.
        protected override void SimpleWizardPage_AbortClickEvent()
        {
            DialogResult = DialogResult.Abort;
        }
        #endregion Simple Wizard Page Events

        // Event to signal that winforms has attempted to close the window. This could be user interaction or it could come from the simple wizard control we inherit from
        // attempting to close us programmatically when the Abort event was triggered.
        private void SettingsWizard_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Defaults to allowing the close; only a Cancel result on a known page can block it.
            e.Cancel = false;

            // An attempt to close via the window boundary control box has been caught
            // raised only when pre-empting a clean close.
            if (DialogResult == DialogResult.Cancel && Enum.IsDefined(typeof(PageSelections), m_CurrentPage))
            {   // Ask about cancelling only if user is on a page that would require confirmation.
                // Cancel here means the close came from the window frame or Esc rather than from a
                // page button, which set Abort.
                switch ((PageSelections)m_CurrentPage)
                {
                    case PageSelections.Welcome:
                        e.Cancel = !ConfirmCancellation();
                        break;

                    case PageSelections.Connecting:
                        // Closing is always refused while provisioning runs, so the connecting
                        // page's own CancelWizard call is what ends it.
                        e.Cancel = true;
                        break;
                }
            }

            // Listeners are told about onboarding only when the window is really closing and
            // onboarding has finished.
            if (!e.Cancel && AIDocCaptureModel.IsAIDocCaptureOnboarded())
            {
                AIDocCaptureModel.RaiseAIDCOnboardingUpdated();
            }
        }
        # endregion Form and Control Events

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            SuspendLayout();
            //
            // AIDocCaptureOnboardingWizard
            //
            AutoScaleDimensions = new SizeF(6f, 13f);
            AutoScaleMode = AutoScaleMode.Font;
            BackColor = Color.White;
            ClientSize = new Size(783, 641);
            FormBorderStyle = FormBorderStyle.FixedSingle;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "AIDocCaptureOnboardingWizard";
            ShowIcon = false;
            SizeGripStyle = SizeGripStyle.Hide;
            StartPosition = FormStartPosition.CenterScreen;
            Text = "<Text>";
            FormClosing += new FormClosingEventHandler(SettingsWizard_FormClosing);
            ResumeLayout(false);
        }

        #endregion Methods
    }
}
