/*
 * Checks preconditions and opens the HR-related windows of the cloud service feature. ShowSageHRUI
 * is the entry point: it sends an un-onboarded company to the setup wizard, runs
 * CheckPrerequisites, and only then opens the chosen window. CheckPrerequisites checks for a
 * sample company, internet, entitlement, cloud onboarding and sign-in, and, for some windows,
 * takes single-user access. That lock lives in the per-instance SageHRSUA property, so StartSUA
 * and EndSUA must be called on the same controller, and both entry points end it in a finally
 * block. ShowSyncEmployeeUI wraps a sync progress dialog in the same lock pattern, and static
 * helpers show the warning and error boxes used along the way.
 */
using System;
using System.Drawing;
using System.Security.AccessControl;
using System.Text;
using System.Windows.Forms;
using Sage.Collaboration;
using Sage.Zenvato.BusinessLogic;
using Sage.Zenvato.BusinessLogic.CloudService;
using Sage.Zenvato.BusinessLogic.PriteBex;
using Sage.Zenvato.Common;
using Sage.Zenvato.DataTypes;
using Sage.Zenvato.InterOp.Managed;
using Sage.Zenvato.PriteBex.Sync;
using Sage.Zenvato.UI;
using Sage.Zenvato.UI.CloudOnboarding;
using Sage.Zenvato.UI.Controls.CloudOnboarding;
using Sage.DALRONO.RALNONO.Framework.Common;
using Sage.DALRONO.RALNONO.Framework.DataTypes;
using Sage.DALRONO.RALNONO.Framework.UI;

namespace Sage.Zenvato.PriteBex.UI
{
    public class PriteBexController
    {
        public static PriteBexSyncSummary summary = null;
        /// <summary>
        /// Protected, so instances come only from this class or a subclass; each static entry point
        /// makes its own instance, so calls never share a SageHRSUA lock.
        /// </summary>
        protected PriteBexController()
        {
        }
        /// <summary>
        /// No explicit values are given, so the members number from 0 (SetupWizard) to 6
        /// (SyncEmployees) in declaration order.
        /// </summary>
        public enum PriteBexWindowID : int
        {
            SetupWizard,
            Upload,
            ManageAccess,
            ManageDelivery,
            Disconnect,
            ManageSettings,
            SyncEmployees,
        }

        /// <summary>
        /// A new wrapper is built on each read, so every message box is parented to whatever window
        /// is active at the moment it is shown.
        /// </summary>
        static private IWin32Window OwnerWindow
        {
            get
            {
                return new NativeWindowWrapper(Win32.GetActiveWindow());
            }
        }

        /// <summary>
        /// Holds the lock taken by StartSUA; it is null when no lock was taken or Start failed, and
        /// EndSUA hands it to EndSUAExternal, which skips null.
        /// </summary>
        private SingleUserAccess SageHRSUA { get; set; }
        
        /// <summary>
        /// Each stage runs only if every earlier stage passed, and most failing stages show their
        /// own message. For example, in a sample company the warning is shown, check becomes false,
        /// and the internet, plan and sign-in checks are all skipped. Returns true only when every
        /// stage passed.
        /// </summary>
        private bool CheckPrerequisites(bool requireSUA, PriteBexWindowID id)
        {
            bool check = !CompanyHelper.IsSampleCompany();

            if(!check)
            {
                ZenvatoMessageBox.Show(OwnerWindow, 0, ResourceManager.Instance.GetString("PriteBex.SampleCompany"), MessageBoxIcon.Warning);
            }
            else
            {
                // HasInternetConnection shows its own error box when offline, so no message is
                // needed here.
                check = PriteBexController.HasInternetConnection();
            }

            if (check)
            {
                check = PriteBexModel.IsEntitled();
                if (!check)
                {
                    PriteBexController.ShowNoPlanMessage();
                }
            }

            if (check)
            {
                // When the company is not cloud-onboarded and online, this method fails without
                // showing any message of its own.
                if (!CloudConnect.IsCloudOnboardedAndOnline(CompanyAppRegistration.ArEntities))
                {
                    check = false;
                }
                else if (id == PriteBexWindowID.SetupWizard && CloudServiceModel.AccountProvisionedWithV3())
                {
                    check = CheckPrerequisitesForV3Setup();
                }
                else
                {
                    check = SignInHelper(id);
                }
            }
            // The lock is taken last, so it is never held when an earlier check fails; StartSUA
            // closes all windows first by default.
            if (check && requireSUA)
            {
                check = StartSUA();
            }

            return check;                
        }
        
        /// <summary>
        /// Once the feature is onboarded, a Setup request is redirected to the Created page; other
        /// pages pass through unchanged. The wizard opens only if exclusive access is granted, and
        /// a refusal shows nothing.
        /// </summary>
        private void LaunchPriteBexSetupWizard(SettingsWizard.PageSelections page)
        {
            if (PriteBexModel.IsPriteBexOnboarded() && page == SettingsWizard.PageSelections.Setup)
            {
                page = SettingsWizard.PageSelections.Created;
            }
            
            try
            {
                if (GeneralInterop.StartExclusiveAccess(true))
                {
                    using (SettingsWizard wizard = new SettingsWizard(page))
                    {
                        wizard.ShowDialog();
                    }
                }
            }
            catch (Exception ex)
            {
                ZenvatoMessageBox.Show(OwnerWindow,
                    0,
                    ResourceManager.Instance.GetString("PriteBex.ShowSageHRUI.OnboardingException"),
                    MessageBoxIcon.Error);

                ZenvatoLogFile.Instance.ErrorFormat(LogFile.LogCategory.UserInterface, string.Format("error launching setup wizard: \n{0}", ex.ToString()));
            }
            finally
            {
                // Runs after a refused start, a normal close or an exception, and ends exclusive
                // access only when the company is actually in it.
                if (GeneralInterop.IsCompanyInExclusiveAccess())
                {
                    GeneralInterop.EndExclusiveAccess();
                }                
            }
        }

        /// <summary>
        /// SetupWizard and Disconnect pass true as the second authorization argument, while the
        /// other windows pass false. Every enum member is listed, so false is returned only for a
        /// value outside the enum.
        /// </summary>
        private bool SignInHelper(PriteBexWindowID windowId)
        {
            bool success = false;
            switch (windowId)
            {
                case PriteBexWindowID.SetupWizard:
                case PriteBexWindowID.Disconnect:
                    success = CloudConnect.AuthorizeCloudIdForService(PriteBexModel.INTERNAL_SHORTNAME_HR, true, null);
                    break;
                case PriteBexWindowID.Upload:
                case PriteBexWindowID.ManageAccess:
                case PriteBexWindowID.ManageDelivery:
                case PriteBexWindowID.ManageSettings:
                case PriteBexWindowID.SyncEmployees:
                    success = CloudConnect.AuthorizeCloudIdForService(PriteBexModel.INTERNAL_SHORTNAME_HR, false, null);
                    break;
            }

            return success;
        }

        /// <summary>
        /// Only ManageAccess and Disconnect need single-user access; an integer outside the enum
        /// also falls through to the true default.
        /// </summary>
        private static bool WindowRequiresSUA(PriteBexWindowID id)
        {
            bool requiresSUA = true; 
            switch (id)
            {                
                case PriteBexWindowID.SetupWizard:
                case PriteBexWindowID.Upload:
                case PriteBexWindowID.ManageDelivery:
                case PriteBexWindowID.ManageSettings:
                case PriteBexWindowID.SyncEmployees:
                    requiresSUA = false;
                    break;
                case PriteBexWindowID.ManageAccess:
                case PriteBexWindowID.Disconnect:
                    requiresSUA = true;
                    break;    
            }
            return requiresSUA;
        }

        /// <summary>
        /// Overwrites SageHRSUA with the new lock, or with null on failure. showMessage is passed
        /// as true, so a failure already shows the single-user warning.
        /// </summary>
        private bool StartSUA(bool closeAllWindows = true)
        {
            bool ret = false;
            SageHRSUA = StartSUAExternal(closeAllWindows, true);
            if (SageHRSUA != null)
            {
                ret = true;
            }
            return ret;
        }

        private void EndSUA()
        {
            EndSUAExternal(SageHRSUA);
        }

        /// <summary>
        /// Always returns false when authorization fails, even if no error text is found. The
        /// collected errors are shown only when they contain non-whitespace text.
        /// </summary>
        private bool CheckPrerequisitesForV3Setup()
        {
            bool success = true;

            if (!CloudConnect.AuthorizeCloudIdForService(PriteBexModel.INTERNAL_SHORTNAME_HR, 
                true,
                CloudServiceModel.GetCloudOwnerEmail()))
            {
                success = false;
                string errors;
                bool forceCheckRemainingErrors;
                (errors, forceCheckRemainingErrors) = Sage.Zenvato.UI.Controls.CloudOnboarding.SimpleCloudWizardPage.ProcessCloudIDErrors();
                if (!string.IsNullOrWhiteSpace(errors))
                {
                    // Show the error message window
                    ShowOkDialog(errors); 
                }
            }

            return success;
        }

        public void ShowOkDialog(string message)
        {
            ZenvatoMessageBox.Show(OwnerWindow, 0, message, MessageBoxIcon.Warning);
        }

        /// <summary>
        /// If closeAllWindows is true and CloseAllWindows returns false, no lock is attempted and
        /// null is returned. A non-null result means Start succeeded, and the caller must later
        /// pass it to EndSUAExternal.
        /// </summary>
        public static SingleUserAccess StartSUAExternal(bool closeAllWindows, bool showMessage)
        {
            SingleUserAccess ret = null;
            // First, see if we need to close all the windows
            if ( !closeAllWindows ||
                  GeneralInterop.CloseAllWindows() )
            {
                ret = new SingleUserAccess(SingleUserAccess.Area.PriteBex);
                if (!ret.Start())
                {
                    ret = null;
                }                
            }

            if (showMessage && ret == null)
            {
                ShowSUAMessage();
            }

            return ret;
        }

        public static void ShowSUAMessage()
        {
            ZenvatoMessageBox.Show(OwnerWindow,
                0,
                ResourceManager.Instance.GetString("PriteBex.SingleUserAccess"),
                MessageBoxIcon.Warning);
        }

        /// <summary>
        /// Tolerates null, so callers can pass the result of a failed StartSUAExternal directly.
        /// </summary>
        public static void EndSUAExternal(SingleUserAccess sua)
        {
            if (sua != null)
            {
                sua.End();
            }
        }

        /// <summary>
        /// Entry point for every window in PriteBexWindowID. For example, an Upload request before
        /// onboarding becomes SetupWizard, which needs no single-user access, so CheckPrerequisites
        /// gets false for requireSUA.
        /// </summary>
        public static void ShowSageHRUI(PriteBexWindowID id)
        {
            PriteBexController controller = new PriteBexController();

            try
            {

                if (!PriteBexModel.IsPriteBexOnboarded() && PriteBexWindowID.Disconnect != id)
                {
                    id = PriteBexWindowID.SetupWizard;
                }

                // The prerequisite check shows its own messages, so a false result just ends the
                // call with nothing opened.
                if (controller.CheckPrerequisites(WindowRequiresSUA(id), id))
                {
                    switch (id)
                    {
                        case PriteBexWindowID.SetupWizard:
                            controller.LaunchPriteBexSetupWizard(SettingsWizard.PageSelections.Setup);
                            break;
                        case PriteBexWindowID.ManageAccess:
                            using (ManageEmployeeAccess employeeAccess = new ManageEmployeeAccess())
                            {
                                employeeAccess.ShowDialog();
                            }
                            break;
                        case PriteBexWindowID.ManageDelivery:
                            controller.LaunchPriteBexSetupWizard(SettingsWizard.PageSelections.Delivery);
                            break;
                        case PriteBexWindowID.Disconnect:
                            DisconnectFromPriteBex();
                            break;
                        case PriteBexWindowID.ManageSettings:
                            controller.LaunchPriteBexSetupWizard(SettingsWizard.PageSelections.EmployeeSync);
                            break;
                        case PriteBexWindowID.Upload:
                        case PriteBexWindowID.SyncEmployees:
                            // Upload and SyncEmployees open the same dialog, which is told through
                            // a flag that is true for Upload and false for SyncEmployees. All
                            // other windows must close first, or a warning is shown instead.
                            if (GeneralInterop.CloseAllWindows())
                            {
                                ZenvatoWindowManager.LaunchWindow(DialogID.PriteBexUpload, new object[] { id == PriteBexWindowID.Upload });
                            }
                            else
                            {
                                ZenvatoMessageBox.Show(OwnerWindow,
                                    0,
                                    ResourceManager.Instance.GetString("Sage.CloseAllWindows.Compex_OtherWindows"),
                                    MessageBoxIcon.Warning);
                            }
                                
                            break;
                        default:
                            break;
                    }
                    
                }
            }
            catch (Exception ex)
            {
                // Any exception from the checks or windows, including one passed up from
                // DisconnectFromPriteBex, ends here with a generic error box and a log entry.
                ZenvatoMessageBox.Show(OwnerWindow,
                    0,
                    ResourceManager.Instance.GetString("PriteBex.ShowSageHRUI.ShowUIException"),
                    MessageBoxIcon.Error);
                ZenvatoLogFile.Instance.ErrorFormat(LogFile.LogCategory.UserInterface, string.Format("PriteBex Entry Point Exception: \n{0}", ex.ToString()));
            }
            finally {
                // Runs whether or not a lock was taken; with no lock SageHRSUA is null and
                // EndSUAExternal does nothing.
                controller.EndSUA();
            }
        }

        // Disconnect from PriteBex
        private static void DisconnectFromPriteBex()
        {
            // Disconnecting needs administrative permission and a Yes answer to the confirmation.
            // It then deletes the tenant ID and the product instance ID from the system
            // preferences.
            if (PriteBexModel.AdministrativeTaskAllowed())
            {
                if (ZenvatoMessageBox.Show(OwnerWindow,
                    0,
                    ResourceManager.Instance.GetString("PriteBex.ShowSageHRUI.DisconnectMessage"),
                    MessageBoxIcon.Information,
                    MessageBoxExButtons.YesNo) == DialogResult.Yes)
                {
                    bool lockAcquired = false;
                    try
                    {
                        // Lets go ahead and acquire a collab lock if we can since we are about to make a big change...

                        if (CollaborationUtil.Instance.IsCompanyInCollaboration())
                        {
                            // In collaboration mode a user lock is taken before the preferences
                            // change; outside collaboration lockAcquired stays false and no lock
                            // is used.
                            lockAcquired = CollaborationUtil.Instance.RequestLock(
                                1,
                                Sage.Collaboration.Common.CollaborationLockLayer.UserLock,
                                false);

                            if (!lockAcquired)
                            {
                                // Thrown with a TableLockedException inside so that the filtered
                                // catch below handles it, ending the disconnect before anything is
                                // deleted.
                                throw new ConcurrencyException("Unable to obtain Remote Data Access lock.", new TableLockedException("Unable to obtain Remote Data Access lock."));
                            }
                        }

                        // Delete the system preferences
                        PriteBexSystemPreferences.DeleteTenantID();

                        // Delete product instance distinct ID
                        PriteBexSystemPreferences.DeleteProductInstanceID();
                    }
                    catch (ConcurrencyException ex) when (ex.InnerException is TableLockedException)
                    {
                        // Only the lock failure is handled here, and it returns without showing a
                        // message. Other exceptions pass up to ShowSageHRUI's catch.
                        return;
                    }
                    finally
                    {
                        if (lockAcquired)
                        {
                            // Released only when this method acquired the lock, after a successful
                            // delete or a thrown exception alike.
                            CollaborationUtil.Instance.ReleaseLock(
                                1,
                                Sage.Collaboration.Common.CollaborationLockLayer.UserLock);
                        }
                    }                    
                }
            }
            else
            {
                ZenvatoMessageBox.Show(OwnerWindow, 0, ResourceManager.Instance.GetString("PriteBex.CSJ.UnauthorizedDisconnect"), MessageBoxIcon.Error);
            }
        }
        
        /// <summary>
        /// Shows an error box when offline, so callers need not report the failure themselves.
        /// </summary>
        public static bool HasInternetConnection()
        {
            bool ret = false;
            if (Win32.IsInternetConnected())
            {
                ret = true;
            }
            else
            {
                ZenvatoMessageBox.Show(OwnerWindow, 0, ResourceManager.Instance.GetString("PriteBex.NoInternetConnection"), MessageBoxIcon.Error);
            }
            return ret;
        }
        
        public static void ShowNoPlanMessage()
        {
            // The message joins three resource strings, the third formatted with the support
            // contact value from ContactIni. It is shown with a learn-more link and a single OK
            // button.
            using (ZenvatoMessageBoxWithLink messageBoxWithLink = new ZenvatoMessageBoxWithLink())
            {
                string supportPhone = Sage.Zenvato.Common.ContactIni.ReadValue(Sage.Zenvato.Common.ContactIni.ContactIniKeyEnum.ContactGeneralInfo);
                string url = ResourceManager.Instance.GetString("PriteBex.NoPayrollPlan.LearnMoreURL");
                string text = ResourceManager.Instance.GetString("PriteBex.NoPayrollPlan.Message1");
                text += ResourceManager.Instance.GetString("PriteBex.NoPayrollPlan.Message2");
                text += string.Format(ResourceManager.Instance.GetString("PriteBex.NoPayrollPlan.Message3"), supportPhone);
                string hyperLink = ResourceManager.Instance.GetString("PriteBex.NoPayrollPlan.LearnMoreLink");
                messageBoxWithLink.Show(null,
                    ResourceManager.Instance.GetString("MessageBoxDefaultCaption"),
                    text,
                    hyperLink,
                    Environment.NewLine,
                    url,
                    MessageBoxIcon.Warning,
                    MessageBoxButtons.OK
                    );
            }
        }

        /// <summary>
        /// Returns true only when the SyncProgress dialog closes with OK; result starts as Cancel,
        /// so a missing lock gives false.
        /// </summary>
        public static bool ShowSyncEmployeeUI(Employee emp, SyncAction action, bool showError)
        {
            DialogResult result = DialogResult.Cancel;

            bool isDelete = SyncAction.Inactivate == action || SyncAction.Unlink == action || SyncAction.Delete == action;
            // Inactivate, Unlink and Delete also require access to connected services; without it
            // a message is shown and false is returned before any lock is attempted.
            if (isDelete && CloudServiceModel.HasAccessToConnectedServices(null) == false)
            {
                CloudConnect.ShowNoAccessToConnectedServicesMessage();
                return false;
            }

            PriteBexController controller = new PriteBexController();
            try
            {
                // An existing lock for the area is reused and leaves SageHRSUA null, so EndSUA
                // later does not end a lock this call did not start. Otherwise a lock is started
                // without closing other windows.
                if (SingleUserAccess.ExistingLockForArea(SingleUserAccess.Area.PriteBex) || controller.StartSUA(false))
                {
                    if (isDelete)
                    {
                        PriteBexController.HasInternetConnection();
                    }

                    // Lets ask if they want to update their login credentials and return the result
                    UIHelper.CallWithWaitCursor(() => CollaborationUtil.Instance.IsUserLoggedIn(true, null));

                    // Wait for sync progress window to finish and capture dialog result
                    using (SyncProgress syncProg = new SyncProgress(emp, action, showError))
                    {
                        result = syncProg.ShowDialog();
                    }
                }
            }
            finally
            {
                // Ends only a lock this call started, even if the dialog throws; the exception
                // itself still propagates to the caller.
                controller.EndSUA();
            }

            return result == DialogResult.OK;
        }
    }
}
