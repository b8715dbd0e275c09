/*
 * Runs a Windows Forms wizard that connects the company to cloud services, or migrates it, by
 * stepping through a page list chosen from the constructor flags and the company's SAL
 * eligibility. The pages and their list are built lazily on first read of Pages, so the flags must
 * already be set by then. When Sage Drive was shared at construction, OnLoad takes a collaboration
 * lock, and OnClosing later either resumes sharing or releases that lock. The Continue handler
 * moves between pages: it creates an admin or validates an email, locks the close box before the
 * progress page and may skip past the user migration page. OnClosing blocks closing on the
 * progress and finish pages unless an auto-logout message has arrived.
 */
using Sage.Collaboration;
using Sage.Collaboration.Common;
using Sage.Zenvato.BusinessLogic;
using Sage.Zenvato.Collaboration;
using Sage.Zenvato.Common;
using Sage.Zenvato.DataAccess;
using Sage.Zenvato.DataTypes;
using Sage.Zenvato.UI.Controls.CloudOnboarding;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace Sage.Zenvato.UI.CloudOnboarding
{
    public class CloudOnboardingWizard : SimpleCloudWizard
    {
        /// <summary>
        /// Custom window message; WndProc records it as a pending auto-logout but still passes it
        /// to the base handler.
        /// </summary>
        private const int WM_SESSIONEXPIRED = 5040;

        /// <summary>
        /// Custom window message that WndProc answers itself with 1 or 0 for the form's Modal
        /// state.
        /// </summary>
        private const int WM_QUERYMODALSTATE = 5029;

        /// <summary>
        /// Set in OnClosing when the current page is FinishPage, and it alone decides the final OK
        /// or Cancel result.
        /// </summary>
        private bool m_CompletedOnboarding = false;

        /// <summary>
        /// Snapshot taken in the constructor; it is passed to FinishPage and decides both the lock
        /// request and the resume on close.
        /// </summary>
        private bool m_WasSageDriveActive = false;

        /// <summary>
        /// True only if OnLoad asked for and got the lock, which can only happen when Sage Drive
        /// was shared at construction.
        /// </summary>
        private bool m_LockRequested = false;

        private bool ShouldConnectForMigration { get; set; } = false;

        /// <summary>
        /// Stays -1 only until the constructor assigns it, so the pages built from it must not be
        /// created before that.
        /// </summary>
        private int ServiceType { get; set; } = -1;

        private bool SetupSageAccountOnly { get; set; } = false;

        /// <summary>
        /// Once set, OnClosing skips all three of its cancel guards so the form can close for the
        /// expired session.
        /// </summary>
        private bool m_IsAutoLogoutPending = false;

        private List<SimpleCloudWizardPage> m_Pages;

        /// <summary>
        /// Set only when the company had no users at the AreYouTheRightPerson step; it stays null
        /// otherwise, and CreatedUser != null is the flag passed to FinishPage.
        /// </summary>
        private User CreatedUser;

        private IContainer components = null;

        public bool IsAutoLogoutPending => m_IsAutoLogoutPending;

        #region Pages

        private Welcome WelcomePage;
        private AreYouTheRightPerson AreYouTheRightPersonPage;
        private CompanyInformation CompanyInfoPage;
        private ServiceProgressWindow ServiceProgressPage;
        private MigrateUsers MigrateUsersPage;
        private SetupSageAccounts SetupSageAccountsPage;
        private UseSageAccountLogin UseSageAccountLoginPage;
        private Finish FinishPage;
        private MigrateCompany MigrateCompanyPage;

        #endregion Pages

        /// <summary>
        /// Creates all nine page instances even when the chosen list holds only some of them,
        /// because the handlers compare Pages[m_CurrentPage] against these fields by reference.
        /// </summary>
        protected override List<SimpleCloudWizardPage> Pages
        {
            get
            {
                if (m_Pages == null)
                {
                    WelcomePage                    = new Welcome(ServiceType);
                    AreYouTheRightPersonPage          = new AreYouTheRightPerson(ShouldConnectForMigration);
                    CompanyInfoPage          = new CompanyInformation();
                    ServiceProgressPage             = new ServiceProgressWindow(ShouldConnectForMigration);
                    MigrateUsersPage           = new MigrateUsers();
                    SetupSageAccountsPage    = new SetupSageAccounts(SetupSageAccountOnly);
                    UseSageAccountLoginPage       = new UseSageAccountLogin();
                    FinishPage                        = new Finish(m_WasSageDriveActive, ServiceType);
                    MigrateCompanyPage       = new MigrateCompany(ServiceType);

                    m_Pages = GetPagesForCloudOnboarding();
                }

                return m_Pages;
            }
        }

        /// <summary>
        /// Picks one of five lists. For example, a migration without the SAL feature gives
        /// MigrateCompany, AreYouTheRightPerson, ServiceProgress, Finish, so FinishPage sits at
        /// index 3.
        /// </summary>
        private List<SimpleCloudWizardPage> GetPagesForCloudOnboarding()
        {
            // Read even on the account-only path, where the result is not used.
            bool userHasSALFeature = BusinessLogic.Company.IsEligibleForSALFeature();

            if (SetupSageAccountOnly)
            {
                // Lighter path used from the migrate page - only the account setup page.
                return new List<SimpleCloudWizardPage>
                {
                    SetupSageAccountsPage,
                };
            }
            else if (ShouldConnectForMigration)
            {
                // Migrate flow needs MigrateCompanyPage first
                if (!userHasSALFeature)
                {
                    return new List<SimpleCloudWizardPage>
                    {
                        MigrateCompanyPage,
                        AreYouTheRightPersonPage,
                        ServiceProgressPage,
                        FinishPage
                    };
                }

                return new List<SimpleCloudWizardPage>()
                {
                    MigrateCompanyPage,
                    AreYouTheRightPersonPage,
                    ServiceProgressPage,                    
                    SetupSageAccountsPage,
                    UseSageAccountLoginPage,
                    FinishPage,
                };
            }


            // Standard onboarding: only companies eligible for SAL get the two Sage account pages
            // between MigrateUsers and Finish.
            if (!userHasSALFeature)
            {
                return new List<SimpleCloudWizardPage>()
                {
                    WelcomePage,
                    AreYouTheRightPersonPage,
                    CompanyInfoPage,
                    ServiceProgressPage,
                    MigrateUsersPage,
                    FinishPage
                };
            }


            return new List<SimpleCloudWizardPage>
            {
                WelcomePage,
                AreYouTheRightPersonPage,
                CompanyInfoPage,
                ServiceProgressPage,
                MigrateUsersPage,
                SetupSageAccountsPage,
                UseSageAccountLoginPage,
                FinishPage
            };
        }

        /// <summary>
        /// InitializeComponent runs first, and the flags are assigned afterwards; this works
        /// because Pages is not built until first read.
        /// </summary>
        public CloudOnboardingWizard(bool shouldConnectForMigration = false, int serviceType = 0, bool setupSageAccountOnly = false)
        {
            InitializeComponent();

            ShouldConnectForMigration = shouldConnectForMigration;

            ServiceType = serviceType;

            SetupSageAccountOnly = setupSageAccountOnly;

            // Captured before any page can change the sharing state, so OnClosing can compare the
            // state before and after.
            m_WasSageDriveActive = BusinessLogic.Company.Instance.IsSageDriveShared;
        }

        /// <summary>Opens the wizard at a page of the onboarding: at UseSageAccountLogin only the account setup is shown.</summary>
        public CloudOnboardingWizard(bool beginInExpressSetup, Sage.Zenvato.InterOp.Managed.OnboardingPageType pageType)
            : this(false, 0, pageType == Sage.Zenvato.InterOp.Managed.OnboardingPageType.UseSageAccountLogin)
        {
        }

        /// <summary>
        /// If the lock cannot be taken, Close() runs straight away; it still goes through OnClosing
        /// and its guards.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            if (m_WasSageDriveActive)
            {
                // Request a lock on the current company for the duration of the Wizard.
                m_LockRequested = Sage.Collaboration.CollaborationUtil.Instance.RequestLock(1, CollaborationLockLayer.REPO_DATA_ACCESS, false);

                if (!m_LockRequested)
                {
                    Close();
                }
            }

            if (SetupSageAccountOnly)
            {
                // If this is being used on the migrate page, we can't allow users to close the dialog without completing it.
                ControlBox = false;
            }

            // Replaces the designer caption with the localized one.
            InitializeTextResources();
        }

        /// <summary>
        /// To let POP know the session was closed through and
        /// auto log-off rather than a user opening the Log-off feature.
        /// </summary>
        protected override void WndProc(ref Message m)
        {
            // No return here: the message still reaches the base handler after the flag is set.
            if (m.Msg == WM_SESSIONEXPIRED)
            {
                m_IsAutoLogoutPending = true;
            }

            if (m.Msg == WM_QUERYMODALSTATE)
            {
                // Returns before base.WndProc, so the default handler never sees this message.
                m.Result = new IntPtr(Modal ? 1 : 0);
                return;
            }

            base.WndProc(ref m);
        }

        private void InitializeTextResources()
        {
            Text = ResourceManager.Instance.GetString(@"CloudOnboarding.Wizard.Caption");
        }

        /// <summary>
        /// base.OnClosing raises the Closing event before the guards below, so subscribers see the
        /// close before any cancellation set here.
        /// </summary>
        protected override void OnClosing(CancelEventArgs e)
        {
            base.OnClosing(e);

            // On the finish page only an OK result may close, which is the result set by Continue
            // there.
            if (!IsAutoLogoutPending && Pages[m_CurrentPage] == FinishPage && DialogResult != DialogResult.OK)
            {
                e.Cancel = true;
                return;
            }

            // Once migration has started, only Abort closes the form from the progress page.
            if (!IsAutoLogoutPending && Pages[m_CurrentPage] == ServiceProgressPage && DialogResult != DialogResult.Abort)
            {
                e.Cancel = true;
                return;
            }

            // Only Cancel prompts; Abort from SimpleWizardPage_CancelClick has already been
            // confirmed there and skips this second warning.
            if (!IsAutoLogoutPending && DialogResult == DialogResult.Cancel && Pages[m_CurrentPage] != FinishPage && !CloudConnect.ShowCancelOnboardingWarning())
            {
                e.Cancel = true;
                return;
            }

            // Reaching the finish page counts as completion even when the close comes from an
            // auto-logout.
            if (Pages[m_CurrentPage] == FinishPage)
            {
                m_CompletedOnboarding = true;
            }

            // If the Sage Drive features as shared before opening the Wizard AND is still paused after closing the Wizard, automatically resume sharing of the
            // Sage Drive features of the company. If the Sage Drive was connected during the Onboarding process, it is counted as paused after the Wizard is closed and
            // will be resumed if appropriate.
            if (m_WasSageDriveActive && BusinessLogic.Company.Instance.IsSageDrivePaused)
            {
                // FinishPage can ask that the company stay paused; in that case sharing is left
                // alone.
                if (!FinishPage.SkipResumeCompany)
                    CloudConnect.ResumeSharing();
            }
            // We only need to release the lock if the Sage Drive was not shared before opening the Wizard.
            // We do not need to worry with the Sage Drive shown as paused after closing the Wizard because it was not shared before opening the Wizard at all, so we released the lock.
            else if (m_LockRequested)
            {
                // Runs only when the resume branch above was not taken, releasing the lock taken
                // in OnLoad.
                Sage.Collaboration.CollaborationUtil.Instance.ReleaseLock(1, CollaborationLockLayer.REPO_DATA_ACCESS);
            }

            // Overwrites any Abort, so callers only ever see OK (finish reached) or Cancel.
            DialogResult = m_CompletedOnboarding ? DialogResult.OK : DialogResult.Cancel;
        }

        #region CWizardPageLoadable methods
        /// <summary>
        /// Continue order matters: the AreYouTheRightPerson step can stop progress with a bare
        /// return before the later checks run.
        /// </summary>
        protected override void SimpleWizardPage_ContinueClickEvent()
        {
            if (Pages[m_CurrentPage] == FinishPage)
            {
                // Note, this will close the wizard for Migration
                DialogResult = DialogResult.OK;
                // Setting DialogResult on the modal form starts the close, and OnClosing lets OK
                // through on this page.
                return;
            }
            // Creates new user if its the start of sign up.
            else if (Pages[m_CurrentPage] == AreYouTheRightPersonPage)
            {
                if (!Company.HasUsers)
                {
                    // Returns null when creation fails, and the return below keeps the user on
                    // this page.
                    CreatedUser = CloudConnect.CreateAdminForCloudOnboarding(this);

                    // If the user fails to create they won't be moving on to the next page.
                    if (CreatedUser == null)
                        return;


                    CompanyInfoPage.SageIDEmail = CreatedUser.Email;
                }
                // If there are users in the company we want to know the login and will skip creating a user.
                else
                {
                    // With existing users no account is created; the validated email goes to
                    // CompanyInfoPage instead, and a failed check keeps the user here.
                    if (CloudConnect.ValidateEmailForCloudId(out string sageIDEmail))
                    {
                        CompanyInfoPage.SageIDEmail = sageIDEmail;
                    }
                    else
                    {
                        return;
                    }
                }
            }

            // Runs just before moving onto the progress page: the finish page flags are fixed
            // here, and the close box is hidden so OnClosing's progress-page guard cannot be
            // reached from the title bar.
            if (Pages[m_CurrentPage + 1] == ServiceProgressPage)
            {
                FinishPage.SetPageFlags(Sage.Collaboration.CollaborationUtil.Instance.LastUserLogin, Company.Instance.CompanyName, CreatedUser != null);
                //prevent user from cancelling data migration once kicked off
                ControlBox = false;
            }

            if (Pages[m_CurrentPage] == ServiceProgressPage)
            {
                // Completes creation of the account with the cloud user id produced on the
                // progress page.
                CloudConnect.FinishCloudOnboardingUserCreation(this, CreatedUser, Sage.Collaboration.CollaborationUtil.Instance.LastUserLogin, ServiceProgressPage.CloudUserId);

                // With Sage Drive in use and at least one cloud id authorized, the next page is
                // MigrateUsers, so users can be migrated.
                if (Company.Instance.IsSageDriveInUse && CloudConnect.GetCloudIdsAuthorizedForCompanyCollaborationAccess(true).Count != 0)
                {
                    NextPage();
                }
                else
                {
                    // MigrateUsersPage is absent from migration lists, so IndexOf would give -1
                    // and the skip below would jump to index 0; migration therefore just steps
                    // forward.
                    if (ShouldConnectForMigration)
                    {
                        NextPage();
                        return;
                    }
                    else
                    {
                        // Skips MigrateUsers. In the standard non-SAL list it sits at index 4, so
                        // this jumps to index 5, FinishPage; with SAL it jumps to
                        // SetupSageAccounts.
                        NextPage(m_Pages.IndexOf(MigrateUsersPage) + 1);
                    }
                    
                }
            }
            else
            {
                NextPage();
            }
        }


        protected override void SimpleWizardPage_BackClickEvent()
        {
            // On the first page Back closes the wizard, and OnClosing then decides whether the
            // close goes ahead.
            if (m_CurrentPage - 1 < 0)
                Close();
            else
                PreviousPage();
        }

        protected override void SimpleWizardPage_CancelClick(bool confirm)
        {
            // When confirm is true and the user declines the warning, nothing changes.
            if (confirm && !CloudConnect.ShowCancelOnboardingWarning())
                return;

            // Abort is the one result the progress-page guard lets through; on the finish page
            // OnClosing still blocks it.
            DialogResult = DialogResult.Abort;
        }

        protected override void SimpleWizardPage_AbortClickEvent()
        {
            // Same as a confirmed cancel, but without the warning prompt.
            DialogResult = DialogResult.Abort;
        }
        #endregion

        /// <summary>
        /// Gives an empty string for values not defined in CloudServiceType and for defined values
        /// that have no case below.
        /// </summary>
        public static string GetServiceName(int type)
        {
            string serviceName = string.Empty;
            if (Enum.IsDefined(typeof(CloudServiceType), type))
            {
                switch ((CloudServiceType)type)
                {
                    case CloudServiceType.BANKFEEDS:
                        serviceName = ResourceManager.Instance.GetString("CloudOnboarding.Service.BankFeeds");
                        break;
                    case CloudServiceType.BILLPAY:
                        serviceName = ResourceManager.Instance.GetString("CloudOnboarding.Service.InvoicePayments");
                        break;
                    case CloudServiceType.BACKUP:
                        serviceName = ResourceManager.Instance.GetString("CloudOnboarding.Service.SageDrive");
                        break;
                    case CloudServiceType.GATEWAY:
                        serviceName = ResourceManager.Instance.GetString("CloudOnboarding.Service.PriteBex");
                        break;
                    case CloudServiceType.SAGEBUSINESSCLOUD:
                        serviceName = ResourceManager.Instance.GetString("CloudOnboarding.Service.SageNetwork");
                        break;
                    case CloudServiceType.DOCAI:
                        serviceName = ResourceManager.Instance.GetString("CloudOnboarding.Service.AIDocCapture");
                        break;
                    default:
                        serviceName = string.Empty;
                        break;
                }
            }

            return serviceName;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout with a fixed-size window without maximize or minimize; the Text set here
        /// is replaced in OnLoad.
        /// </summary>
        private void InitializeComponent()
        {
            SuspendLayout();
            // 
            // CloudOnboardingWizard
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(242)))), ((int)(((byte)(245)))), ((int)(((byte)(246)))));
            ClientSize = new Size(829, 736);
            FormBorderStyle = FormBorderStyle.FixedSingle;
            KeyPreview = true;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "CloudOnboardingWizard";
            ShowIcon = false;
            StartPosition = FormStartPosition.CenterScreen;
            Text = "Connect Company";
            ResumeLayout(false);
        }
    }
}
