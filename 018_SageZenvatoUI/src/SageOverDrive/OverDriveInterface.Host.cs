// The program's starts of the cloud backup program (059, beside the program) for the open company,
// as the main program's native side asks for them through its host image (071).
using System;
using System.Diagnostics;
using System.IO;
using Sage.Zenvato.BusinessLogic;
using Sage.Zenvato.Common;

namespace Sage.Zenvato.UI.SageOverDrive
{
    public static partial class OverDriveInterface
    {
        public const string CLOUD_BACKUP_PROGRAM = "Sage.OverDrive.CloudBackup.exe";

        private static Process s_process;

        /// <summary>Starts the cloud backup program with the operation for the open company.</summary>
        public static void Launch(ProcessOperation operation)
        {
            Company company = Company.Instance;
            string arguments = CloudBackupArguments.GetArguments(operation, company.Guid.ToString(), company.CompanyName,
                CompanyContext.Instance.CompanyDataPath, company.DBNServer, company.DBN, string.Empty, CompanyContext.Instance.CurrentUser.UserID,
                FlavorManager.GetFlavorShortName(), string.Empty, string.Empty, company.IsSageDrivePaused);
            DestroyInstance();
            s_process = Process.Start(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, CLOUD_BACKUP_PROGRAM), arguments);
        }

        /// <summary>Turns off the company's scheduled backups and syncs.</summary>
        public static void DisableAllSchedules() { Launch(ProcessOperation.DISABLE_BACKUP_SCHEDULED_TASK); }

        /// <summary>Asks for the cloud sign-in again when scheduled backups need it (its token ran out).</summary>
        public static void PromptForLoginIfTokenExpired() { Launch(ProcessOperation.RESUME_BACKUP_SCHEDULED_TASK); }

        /// <summary>Resets the Office 365 workbooks: a full sync now, differential afterwards.</summary>
        public static void OnDemandOffice365SyncReset(bool showSuccessMessage) { Launch(ProcessOperation.FULL_TO_DIFF_SYNC_NOW); }

        /// <summary>Lets go of the cloud backup program started last.</summary>
        public static void DestroyInstance()
        {
            if (s_process != null)
            {
                s_process.Dispose();
                s_process = null;
            }
        }
    }
}
