/*
 * Entry point of the cloud backup helper process. It checks the argument count and fills the
 * shared CloudBackupStartInfo instance. It then dispatches on the parsed Operation to one
 * CloudBackupConfigController method, or for schedule cleanup reassigns all scheduled tasks and
 * sets the exit code. Initialize must succeed before the switch, since it supplies Operation and
 * the configuration the controllers use.
 */
using Sage.OverDrive.Engine;
using Sage.Zenvato.Common;
using Sage.Zenvato.UI;
using Sage.Zenvato.UI.SageOverDrive;
using System;
using System.Windows.Forms;
using ProcessOperation = Sage.Zenvato.UI.SageOverDrive.OverDriveInterface.ProcessOperation;

namespace Sage.OverDrive.CloudBackup
{
    class Program
    {
        /// <summary>
        /// Windows Forms dialogs, including the progress dialog shown during Initialize, need the
        /// main thread to be single-threaded apartment.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            // Anything but exactly EXPECTED_ARGUMENT_COUNT arguments ends the process after a
            // message box, before any parsing.
            if (args == null || args.Length != CloudBackupStartInfo.EXPECTED_ARGUMENT_COUNT)
            {
                MessageBox.Show("Parameter count mismatch.");
                return;
            }

            // The wait cursor stays on through Initialize, which may show the progress dialog, and
            // is cleared only when Initialize succeeds.
            Application.UseWaitCursor = true;
            Application.EnableVisualStyles();

            if (!CloudBackupStartInfo.Instance.Initialize(args))
            {
                return;
            }

            Application.UseWaitCursor = false;

            switch (CloudBackupStartInfo.Instance.Operation)
            {
                case ProcessOperation.CONFIGURE_BACKUP_SCHEDULED_TASK:
                    CloudBackupConfigController.ConfigureCloudBackup();
                    break;
                case ProcessOperation.RUN_BACKUP_SCHEDULED_TASK:
                    CloudBackupConfigController.StartOnDemandCloudBackup();
                    break;
                case ProcessOperation.DISABLE_BACKUP_SCHEDULED_TASK:
                    CloudBackupConfigController.DisableAllSchedules();
                    break;
                case ProcessOperation.RESUME_BACKUP_SCHEDULED_TASK:
                    CloudBackupConfigController.PromptForLoginIfAnyScheduledBackups();
                    break;
                case ProcessOperation.FIX_OVERDRIVE_FILE_PERMISSIONS:
                    CloudBackupConfigController.FixOverDriveFilePermissions();
                    break;
                case ProcessOperation.RUN_ON_DEMAND_OFFICE365_SYNC:
                    // The three Office 365 sync operations share this method and differ only in
                    // flags: (false, false) here, (true, false) for DIFFERENTIAL_SYNC_NOW and
                    // (true, true) for FULL_TO_DIFF_SYNC_NOW.
                    CloudBackupConfigController.RunOnDemandOffice365Sync(false, false);
                    break;
                case ProcessOperation.INITIAL_OFFICE365_SYNC_START:
                    CloudBackupConfigController.ConfigureOffice365Sync();
                    break;
                case ProcessOperation.OFFICE365_ONBOARD:
                    CloudBackupConfigController.ConfigureOffice365Settings();
                    break;
                case ProcessOperation.DISCONNECT_OFFICE365_SYNC:
                    CloudBackupConfigController.Disconnect365Sync();
                    break;
                case ProcessOperation.OPEN_OFFICE365_LOG:
                    CloudBackupConfigController.OpenOffice365SyncLog();
                    break;
                case ProcessOperation.DIFFERENTIAL_SYNC_NOW:
                    CloudBackupConfigController.RunOnDemandOffice365Sync(true, false);
                    break;
                case ProcessOperation.FULL_TO_DIFF_SYNC_NOW:
                    CloudBackupConfigController.RunOnDemandOffice365Sync(true, true);
                    break;
                case ProcessOperation.SCHEDULE_CLEANUP:
                    // The only operation that sets the exit code: 0 when every task was
                    // reassigned, -1 otherwise.
                    Environment.ExitCode = OverDriveConfiguration.SetAllScheduledTasksToCurrentUser(null, null)
                        ? 0
                        : -1;
                    break;
                // Operations with no case do nothing, and the process exits with the default code.
                default:
                    break;
            }
        }
    }
}
