using System;
using System.IO;
using System.Security.AccessControl;
using System.Security.Principal;
using System.Threading.Tasks;
using System.Windows.Forms;
using Sage.DALRONO.RALNONO.Framework.Common;
using Sage.OverDrive.Engine;
using Sage.Zenvato.Common;
using Sage.Zenvato.UI;

namespace Sage.OverDrive.CloudBackup
{
    /// <summary>
    /// The operations this program is started for (Program dispatches each ProcessOperation to one of
    /// them) and the cloud sign-in state the dialogs share: who is signed in, sign-in and account
    /// look-up that end in the two events, and the saves and backup runs the dialogs ask for. Every
    /// operation works on the company configuration that CloudBackupStartInfo loaded.
    /// </summary>
    public static class CloudBackupConfigController
    {
        private static OverDriveAuthModel _AuthModel;

        /// <summary>Raised when a sign-in ends, whether it succeeded or not.</summary>
        public static event EventHandler AuthenticationFinished;

        /// <summary>Raised when the look-up of the signed-in account ends (SignedIn and SignedInAccount are set).</summary>
        public static event EventHandler GetSignInAccountFinished;

        private static OverDriveAuthModel AuthModel
        {
            get
            {
                if (_AuthModel == null)
                {
                    _AuthModel = new OverDriveAuthModel();
                }
                return _AuthModel;
            }
        }

        private static CloudBackupStartInfo StartInfo
        {
            get { return CloudBackupStartInfo.Instance; }
        }

        public static bool SignedIn { get; private set; }

        public static string SignedInAccount { get; private set; }

        /// <summary>Where the company's backups go in the signed-in account's cloud drive (empty when signed out).</summary>
        public static string BackupLocation
        {
            get
            {
                if (!SignedIn || string.IsNullOrEmpty(SignedInAccount))
                {
                    return string.Empty;
                }
                return SignedInAccount + " > " + OverDriveEngine.GetDataSourceIdentifier(StartInfo.CompanyGuid, StartInfo.CompanyPath);
            }
        }

        /// <summary>
        /// The number to call to subscribe (the on-demand dialog's "subscription required" text): the
        /// toll-free sales number of contact.ini. (018's CloudConnect.RegistrationPhoneNumber names a
        /// "Phone" key that ContactIni doesn't map.)
        /// </summary>
        public static string RegistrationPhoneNumber
        {
            get { return ContactIni.ReadValue(ContactIni.ContactIniKeyEnum.ContactInfoTollFreeSales); }
        }

        #region Sign-in

        /// <summary>
        /// Signs in to the cloud drive (always asking the user), then looks up the account. A refused
        /// sign-in is logged; AuthenticationFinished is raised either way.
        /// </summary>
        public static async Task SignIn()
        {
            try
            {
                await AuthModel.Authenticate(true, StartInfo.IsSageDriveInUse).ConfigureAwait(false);
            }
            catch (Exception ex)
            {
                OverDriveAuthModel.WriteLogError(ex.Message);
            }

            await GetSignInAccount().ConfigureAwait(false);
            AuthenticationFinished?.Invoke(null, EventArgs.Empty);
        }

        /// <summary>Looks up the signed-in account without prompting; raises GetSignInAccountFinished.</summary>
        public static async Task GetSignInAccount()
        {
            string account;
            try
            {
                account = await AuthModel.GetCurrentUser().ConfigureAwait(false);
            }
            catch (Exception ex)
            {
                OverDriveAuthModel.WriteLogError(ex.Message);
                account = string.Empty;
            }

            SignedInAccount = account;
            SignedIn = !string.IsNullOrEmpty(account);
            GetSignInAccountFinished?.Invoke(null, EventArgs.Empty);
        }

        /// <summary>
        /// Before another account signs in: the company's scheduled backups and data sync belong to the
        /// current account, so when there are any the user is asked to remove them. False when the user
        /// declines; otherwise the schedules are disabled, the kept sign-in is cleared and true returned.
        /// </summary>
        public static bool PromptAndRemoveScheduledTasks(IWin32Window owner)
        {
            OverDriveConfiguration config = StartInfo.ODConfig;
            if (config != null && config.AnyScheduledTasks())
            {
                DialogResult answer = ZenvatoMessageBox.Show(owner, 0,
                    ResourceManager.Instance.GetString("CloudBackup.SwitchAccount.RemoveScheduledTasks"),
                    ResourceManager.Instance.GetString("Sage.Zenvato.UI.GenericCaption"),
                    MessageBoxExButtons.YesNo, MessageBoxIcon.Question);
                if (answer != DialogResult.Yes)
                {
                    return false;
                }
                config.DisableAllSchedules(true, owner as Form);
            }

            AuthModel.ClearToken();
            SignedIn = false;
            SignedInAccount = string.Empty;
            return true;
        }

        #endregion

        #region Saving and running

        /// <summary>Asks for the Windows credentials the scheduled tasks run under; false when cancelled.</summary>
        public static bool PromptAndSetCredentials()
        {
            return OverDriveConfiguration.SetAllScheduledTasksToCurrentUser(Form.ActiveForm, null);
        }

        /// <summary>Saves the company configuration (credentials were set before); false when the save fails.</summary>
        public static bool SaveOverdriveConfiguration(Form owner)
        {
            try
            {
                StartInfo.ODConfig.SaveConfiguration(owner, true);
                return true;
            }
            catch (Exception ex)
            {
                OverDriveAuthModel.WriteLogError(ex.Message);
                return false;
            }
        }

        /// <summary>Runs the company's cloud backup now through the engine, then closes the asking dialog.</summary>
        public static void RunOnDemandBackup(Form owner)
        {
            Cursor previous = owner.Cursor;
            owner.Cursor = Cursors.WaitCursor;
            try
            {
                Task.Run(() => AuthModel.RunBackupTaskAsync(StartInfo.CompanyGuid, StartInfo.CompanyPath)).Wait();
            }
            catch (Exception ex)
            {
                OverDriveAuthModel.WriteLogError(ex.Message);
            }
            finally
            {
                owner.Cursor = previous;
            }
            owner.Close();
        }

        #endregion

        #region Operations (Program)

        /// <summary>CONFIGURE_BACKUP_SCHEDULED_TASK: the backup configuration dialog.</summary>
        public static void ConfigureCloudBackup()
        {
            using (CloudBackupConfig dialog = new CloudBackupConfig())
            {
                dialog.ShowDialog();
            }
        }

        /// <summary>RUN_BACKUP_SCHEDULED_TASK: the on-demand backup dialog (cloud or local).</summary>
        public static void StartOnDemandCloudBackup()
        {
            using (CloudBackUpOnDemandDialog dialog = new CloudBackUpOnDemandDialog())
            {
                dialog.ShowDialog();
            }
        }

        /// <summary>DISABLE_BACKUP_SCHEDULED_TASK: turns off the scheduled backups and data sync.</summary>
        public static void DisableAllSchedules()
        {
            StartInfo.ODConfig.DisableAllSchedules();
        }

        /// <summary>
        /// RESUME_BACKUP_SCHEDULED_TASK: scheduled backups or data sync run under the cloud sign-in;
        /// when there are any and nobody is signed in (or the sign-in is about to expire), the user
        /// is asked to sign in again.
        /// </summary>
        public static void PromptForLoginIfAnyScheduledBackups()
        {
            if (!StartInfo.ODConfig.AnyScheduledTasks())
            {
                return;
            }

            GetSignInAccount().Wait();
            if (SignedIn && !AuthModel.IsTokenExpired())
            {
                return;
            }

            DialogResult answer = ZenvatoMessageBox.Show(null, 0,
                ResourceManager.Instance.GetString("CloudBackup.SignInRequired"),
                ResourceManager.Instance.GetString("Sage.Zenvato.UI.GenericCaption"),
                MessageBoxExButtons.YesNo, MessageBoxIcon.Question);
            if (answer == DialogResult.Yes)
            {
                SignIn().Wait();
            }
        }

        /// <summary>
        /// FIX_OVERDRIVE_FILE_PERMISSIONS: every user of the machine may change the engine's shared
        /// data folder (the scheduled tasks of all users write there).
        /// </summary>
        public static void FixOverDriveFilePermissions()
        {
            try
            {
                DirectoryInfo folder = new DirectoryInfo(OverDriveAuthModel.OVERDRIVE_DATA_PATH);
                if (!folder.Exists)
                {
                    return;
                }
                DirectorySecurity security = folder.GetAccessControl();
                security.AddAccessRule(new FileSystemAccessRule(new SecurityIdentifier(WellKnownSidType.BuiltinUsersSid, null),
                    FileSystemRights.FullControl, InheritanceFlags.ContainerInherit | InheritanceFlags.ObjectInherit,
                    PropagationFlags.None, AccessControlType.Allow));
                folder.SetAccessControl(security);
            }
            catch (Exception ex)
            {
                OverDriveAuthModel.WriteLogError(ex.Message);
            }
        }

        /// <summary>
        /// RUN_ON_DEMAND_OFFICE365_SYNC (false, false), DIFFERENTIAL_SYNC_NOW (true, false),
        /// FULL_TO_DIFF_SYNC_NOW (true, true): syncs the company's data to the cloud workbooks now.
        /// Full-to-differential first marks the workbooks for a full reset; a plain on-demand sync runs
        /// only for a company whose data sync is on.
        /// </summary>
        public static void RunOnDemandOffice365Sync(bool differential, bool fullToDifferential)
        {
            OverDriveConfiguration config = StartInfo.ODConfig;
            if (!differential && !config.DataSyncEnabled)
            {
                return;
            }

            try
            {
                if (fullToDifferential)
                {
                    config.SetWorkbookResetForAllDatasets();
                    config.SaveConfiguration(null, true);
                }
                Task.Run(() => AuthModel.RunDataSyncTaskAsync(StartInfo.CompanyGuid, StartInfo.CompanyPath)).Wait();
            }
            catch (Exception ex)
            {
                OverDriveAuthModel.WriteLogError(ex.Message);
            }
        }

        /// <summary>INITIAL_OFFICE365_SYNC_START: the Office 365 sync set-up wizard.</summary>
        public static void ConfigureOffice365Sync()
        {
            using (Office365SyncWizard wizard = new Office365SyncWizard())
            {
                wizard.ShowDialog();
            }
        }

        /// <summary>OFFICE365_ONBOARD: the Office 365 sync settings (account, interval, dashboards).</summary>
        public static void ConfigureOffice365Settings()
        {
            using (O365Settings settings = new O365Settings())
            {
                settings.ShowDialog();
            }
        }

        /// <summary>DISCONNECT_OFFICE365_SYNC: turns the company's data sync off.</summary>
        public static void Disconnect365Sync()
        {
            using (O365Disconnect dialog = new O365Disconnect())
            {
                dialog.ShowDialog();
            }
        }

        /// <summary>OPEN_OFFICE365_LOG: the engine's log for this company.</summary>
        public static void OpenOffice365SyncLog()
        {
            using (CloudBackupLog log = new CloudBackupLog(StartInfo.CompanyGuid, StartInfo.CompanyPath))
            {
                log.ShowDialog();
            }
        }

        #endregion
    }
}
