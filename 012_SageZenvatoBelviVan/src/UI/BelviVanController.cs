using System;
using System.ComponentModel;
using System.Net;
using System.Windows.Forms;
using Sage.Zenvato.BusinessLogic;
using Sage.Zenvato.Common;
using Sage.Zenvato.DataTypes;
using Sage.Zenvato.DataAccess;
using Sage.Zenvato.Domain;
using Sage.Zenvato.InterOp.Managed;
using Sage.Zenvato.BelviVan.BusinessLogic;
using Sage.Zenvato.UI;
using Sage.DALRONO.RALNONO.Framework.Common;
using Sage.DALRONO.RALNONO.Framework.UI;
using Sage.DALRONO.RALNONO.Framework.BusinessLogic;
using Sage.DALRONO.RALNONO.Framework.UI.Controls;
using CompanyContext = Sage.Zenvato.BusinessLogic.CompanyContext;
using GLPeriods = Sage.Zenvato.BusinessLogic.GLPeriods;
using Win32 = Sage.DALRONO.RALNONO.Framework.Common.Win32;

namespace Sage.Zenvato.BelviVan.UI
{
    /// <summary>
    /// Entry point for the online accounting link: one instance per call to ShowBelviVanUI holds
    /// the connecting form, the worker that loads the company list and the exclusive-access lock.
    /// </summary>
    public class BelviVanController
    {
        /// <summary>
        /// Selects what ShowBelviVanUI opens once the prerequisites and sign-in succeed.
        /// </summary>
        public enum BelviVanWindowID
        {
            SetupWizard,
            Download,
            Upload,
        }

        /// <summary>
        /// View Help ID
        /// </summary>
        private const int NO_ACCESS_HELP_ID = 17781;

        /// <summary>
        /// Initializes a new instance of the <see cref="BelviVanController"/> class
        /// </summary>
        protected BelviVanController()
        {
        }

        /// <summary>
        /// Gets the window that owns this dialog
        /// </summary>
        private IWin32Window OwnerWindow => new NativeWindowWrapper(Win32.GetActiveWindow());

        /// <summary>
        /// Gets or sets the BelviVan setup wizard controller
        /// </summary>
        private SetupBelviVanController WizardController { get; set; }

        /// <summary>
        /// Gets or sets the connecting to belvivan form
        /// </summary>
        private BaseZenvatoForm Connecting { get; set; }

        /// <summary>
        /// Gets the background worker that loads the company list
        /// </summary>
        private BackgroundWorker BackgroundWorker
        {
            get
            {
                // Created on first use so the DoWork and RunWorkerCompleted handlers are attached
                // only once, even when the wizard is launched again from the download dialog.
                if (m_backgroundWorker == null)
                {
                    m_backgroundWorker = new BackgroundWorker();
                    m_backgroundWorker.DoWork += new DoWorkEventHandler(this.backgroundWorker_DoWork);
                    m_backgroundWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(this.backgroundWorker_RunWorkerCompleted);
                }
                return m_backgroundWorker;
            }
        }

        /// <summary>
        /// Shows the BelviVan UI
        /// </summary>
        public static void ShowBelviVanUI(BelviVanController.BelviVanWindowID id)
        {
            BelviVanController controller = new BelviVanController();
            try
            {
                // Each check shows its own message before returning false, so a failed check needs
                // no further message here.
                if (controller.CheckPrerequisites())
                {
                    // Stays true when the user is already authorized, so the dialog is skipped and
                    // the requested window opens directly.
                    bool dialogResult = true;

                    // Create the BelviVan OAuth object
                    BelviVanOAuth oauth = new BelviVanOAuth();

                    // Authorize User
                    if (!oauth.IsAuthorized())
                    {
                        using (BelviVanAuthorizeDialog authorizeDialog = new BelviVanAuthorizeDialog(oauth))
                        {
                            DialogResult drAuthDialog = authorizeDialog.ShowDialog(controller.OwnerWindow);
                            dialogResult = (drAuthDialog == DialogResult.OK);
                            // Abort comes from the dialog's NotAuthorized handler; a plain close
                            // or cancel returns neither OK nor Abort and ends quietly with no
                            // message.
                            if (drAuthDialog == DialogResult.Abort)
                            {
                                ZenvatoMessageBox.Show(controller.OwnerWindow, 0, ResourceManager.Instance.GetString("BelviVan.DeniedAccess"), MessageBoxIcon.Error);
                                return;
                            }
                        }
                    }

                    if (dialogResult)
                    {
                        switch (id)
                        {
                            // Launch Setup Wizard
                            case BelviVanController.BelviVanWindowID.SetupWizard:
                                // Caught here so that a failure shows the generic web error and
                                // the connecting form is still disposed in finally.
                                try
                                {
                                    LaunchBelviVanSetupWizard(controller, oauth);
                                }
                                catch (Exception ex)
                                {
                                    ZenvatoMessageBox.Show(controller.OwnerWindow, 0, ResourceManager.Instance.GetString("BelviVan.DownloadSummary.Status.WebExceptionError.Default"), MessageBoxIcon.Error);
                                    ZenvatoLogFile.Instance.ErrorFormat(ZenvatoLogFile.LogCategory.BL, string.Format("BelviVan.ShowBelviVanUI error launching setup wizard: \n{0}", ex.ToString()));
                                }
                                finally
                                {
                                    // Connecting is assigned before anything in the wizard launch
                                    // can throw, so it is not null here.
                                    controller.Connecting.Dispose();
                                }
                                break;

                            // Launch Download Transactions
                            case BelviVanController.BelviVanWindowID.Download:
                                ShowDownloadTransactions(controller, oauth, false);
                                break;

                            // Launch Export Data
                            case BelviVanController.BelviVanWindowID.Upload:
                                ShowDownloadTransactions(controller, oauth, true);
                                break;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                ZenvatoMessageBox.Show(controller.OwnerWindow, 0, ResourceManager.Instance.GetString("BelviVan.DownloadSummary.Status.WebExceptionError.Default"), MessageBoxIcon.Error);
                ZenvatoLogFile.Instance.ErrorFormat(ZenvatoLogFile.LogCategory.BL, string.Format("BelviVan Entry Point Exception: \n{0}", ex.ToString()));
                return;
            }
            finally
            {
                // The lock is taken only when CheckPrerequisites reaches that step; releasing it
                // here covers every exit, including early returns and exceptions.
                if (controller.m_BelviVanSyncSUA_Area != null)
                {
                    controller.m_BelviVanSyncSUA_Area.End();
                }
            }
        }

        /// <summary>
        /// Sets the visibility of the download transactions menu item
        /// </summary>
        /// <returns>True, when the Menu Item should be shown</returns>
        public static bool ShowDownloadTransactionsMenuItem()
        {
            // The menu item appears only after the wizard's finish page has saved WizardCompleted.
            BelviVanSystemPreferences sosPrefs = new BelviVanSystemPreferences();
            return sosPrefs.WizardCompleted;
        }

        #region Helper Functions

        /// <summary>
        /// Shows the Download Transactions dialog
        /// </summary>
        /// <param name="controller">Current controller</param>
        /// <param name="oauth">BelviVan OAuth object</param>
        /// <param name="bExecForRecordSync">Determines whether it is called for record synchronization  </param>
        private static void ShowDownloadTransactions(BelviVanController controller, BelviVanOAuth oauth, bool bExecForRecordSync)
        {
            // With bExecForRecordSync true the same page runs the upload rather than the download.
            using (DownloadSummaryPage downloadSummary = new DownloadSummaryPage(bExecForRecordSync))
            {
                downloadSummary.OAuth = oauth;
                downloadSummary.ShowDialog(controller.OwnerWindow);

                // If the setup wizard was selected from the download dialog, launch the wizard
                if (downloadSummary.WizardSelected)
                {
                    // Runs after the download dialog has closed; a download picked at the end of
                    // that wizard opens this dialog again, nested inside the call.
                    LaunchBelviVanSetupWizard(controller, oauth);
                }
            }
        }

        /// <summary>
        /// Shows the BelviVan wizard function
        /// </summary>
        /// <param name="controller">Current controller</param>
        /// <param name="oauth">BelviVan OAuth object</param>
        private static void LaunchBelviVanSetupWizard(BelviVanController controller, BelviVanOAuth oauth)
        {
            // Show our popup loading dialog
            controller.WizardController = new SetupBelviVanController(oauth);
            // The connecting form is shown modally, and its Shown handler starts the company list
            // load; the wizard opens only if the load closes the form with OK.
            controller.Connecting = new ConnectingUI();
            controller.Connecting.Shown += new System.EventHandler(controller.connecting_Shown);
            // Shown unowned, unlike the other dialogs, which are owned by the active window.
            if (controller.Connecting.ShowDialog() == DialogResult.OK)
            {
                // Launch the wizard now that we have the company list
                using (SetupBelviVanWizard wizard = new SetupBelviVanWizard(controller.WizardController))
                {
                    wizard.ShowDialog(controller.OwnerWindow);

                    if (wizard.DownloadSelectedAndFinished)
                    {
                        ShowDownloadTransactions(controller, oauth, false);
                    }
                }
            }
        }

        /// <summary>
        /// Handles the Shown event of the connection prompt control
        /// </summary>
        /// <param name="sender">The sender object</param>
        /// <param name="e">The event</param>
        private void connecting_Shown(object sender, System.EventArgs e)
        {
            // Started from Shown rather than before ShowDialog, so the completion handler cannot
            // close the form before it is on screen.
            BackgroundWorker.RunWorkerAsync();
        }

        /// <summary>
        /// Handles the DoWork event of the background worker.
        /// </summary>
        /// <param name="sender">The sender object</param>
        /// <param name="e">The event</param>
        private void backgroundWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            // Runs on a worker thread; any exception ends up in e.Error of the completion handler.
            WizardController.LoadCompanyList();
        }

        /// <summary>
        /// Handles the RunWorkerCompleted event of the background worker.
        /// </summary>
        /// <param name="sender">The sender object</param>
        /// <param name="e">The event</param>
        private void backgroundWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Only a WebException aborts the wizard; any other error still closes the form with OK
            // and the wizard opens.
            if (e.Error is WebException)
            {
                Connecting.DialogResult = DialogResult.Abort;
                Connecting.Close();
                ZenvatoMessageBox.Show(OwnerWindow, 0, ResourceManager.Instance.GetString("BelviVan.DownloadSummary.Status.WebExceptionError.Default"), MessageBoxIcon.Error);
            }
            else
            {
                Connecting.DialogResult = DialogResult.OK;
                Connecting.Close();
            }
        }

        /// <summary>
        /// Checks to see if we have the necessary privileges to run the BelviVan Setup Wizard
        /// </summary>
        /// <returns>true if we can start the wizard, false otherwise</returns>
        private bool CheckPrerequisites()
        {
            // Evaluated left to right with short-circuiting, so only the first failing check shows
            // its message.
            bool canStart = HasInternetConnection() && !HasAccountSegments() && HasBelviVanWizardAccessWithMsg(OwnerWindow);

            if (canStart)
            {
                // All other windows must close before exclusive access is taken; if one refuses to
                // close, setup stops here.
                canStart = GeneralInterop.CloseAllWindows();

                if (canStart)
                {
                    m_BelviVanSyncSUA_Area = new SingleUserAccess(SingleUserAccess.Area.AccountingConnect);
                    // Start returning false means another user holds this area; the object is
                    // still stored and End is still called in the entry point's finally block.
                    if (m_BelviVanSyncSUA_Area.Start() == false)
                    {
                        ZenvatoMessageBox.Show(OwnerWindow, 0, ResourceManager.Instance.GetString("BelviVan.Setup.SingleUserAccess"), MessageBoxIcon.Warning);
                        canStart = false;
                    }
                }
            }
            return canStart;
        }

        /// <summary>
        /// Determines if the machine has an internet connection
        /// </summary>
        /// <returns>true if connected, false otherwise</returns>
        private bool HasInternetConnection()
        {
            bool result = false;
            if (Win32.IsInternetConnected())
            {
                result = true;
            }
            else
            {
                ZenvatoMessageBox.Show(OwnerWindow, 0, ResourceManager.Instance.GetString("BelviVan.NoInternetConnection"), MessageBoxIcon.Error);
            }
            return result;
        }

        /// <summary>
        /// Checks if the current company has account segments
        /// </summary>
        /// <returns>True if it does, false if none</returns>
        private bool HasAccountSegments()
        {
            bool result = false;
            // Companies with account segments in use are refused, and the message is shown from
            // inside this check.
            if (GLPeriods.Instance.AccountSegmentsInUse())
            {
                result = true;
                ZenvatoMessageBox.Show(OwnerWindow, 0, ResourceManager.Instance.GetString("BelviVan.AcctSegmentsNotSupported"), MessageBoxIcon.Error);
            }
            return result;
        }

        /// <summary>
        /// Checks to see if we have the necessary privileges to run the Setup BelviVan Wizard
        /// </summary>
        /// <returns>true if we can start the wizard, false otherwise</returns>
        private bool HasBelviVanWizardAccess()
        {
            // Checks to see if the current user has access to the resources needed to run the BelviVan Setup wizard
            return
            (false == Company.HasUsers ||
            (CompanyContext.Instance.CurrentUser.CanEdit(PermissionType.AccountReceivable) &&
            CompanyContext.Instance.CurrentUser.CanEdit(PermissionType.AccountingConnect) &&
            CompanyContext.Instance.CurrentUser.CanEdit(PermissionType.AccountPayable) &&
            CompanyContext.Instance.CurrentUser.CanEdit(PermissionType.GlAccount) &&
            CompanyContext.Instance.CurrentUser.CanEdit(PermissionType.AccountReceivable) &&
            CompanyContext.Instance.CurrentUser.CanEdit(PermissionType.GlSetUp)));
        }

        /// <summary>
        /// Show a message box explaining that we dont have access if we dont have access
        /// </summary>
        /// <param name="owner">The owner of the message box</param>
        /// <returns>True if we have access, false if none</returns>
        private bool HasBelviVanWizardAccessWithMsg(IWin32Window owner)
        {
            bool hasAccess = HasBelviVanWizardAccess();

            if (!hasAccess)
            {
               // NO_ACCESS_HELP_ID ties the Help button on this message to its help topic.
               ZenvatoMessageBox.Show(owner, NO_ACCESS_HELP_ID, ResourceManager.Instance.GetString("BelviVan.SetupWizard.NoAccessMessage"), MessageBoxIcon.Warning, MessageBoxExButtons.OK | MessageBoxExButtons.Help);
            }

            return hasAccess;
        }
        #endregion

        #region Instance Variables

        private BackgroundWorker m_backgroundWorker;
        private SingleUserAccess m_BelviVanSyncSUA_Area;
        #endregion
    }
}
