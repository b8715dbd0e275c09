namespace Sage.Zenvato.UI.SageOverDrive
{
    /// <summary>
    /// The program's side of the cloud backup and Office 365 sync program: the operations that
    /// program is started for (passed by name as its Operation argument, see CloudBackupArguments).
    /// </summary>
    public static partial class OverDriveInterface
    {
        public enum ProcessOperation
        {
            CONFIGURE_BACKUP_SCHEDULED_TASK,
            RUN_BACKUP_SCHEDULED_TASK,
            DISABLE_BACKUP_SCHEDULED_TASK,
            RESUME_BACKUP_SCHEDULED_TASK,
            FIX_OVERDRIVE_FILE_PERMISSIONS,
            SCHEDULE_CLEANUP,
            RUN_ON_DEMAND_OFFICE365_SYNC,
            INITIAL_OFFICE365_SYNC_START,
            OFFICE365_ONBOARD,
            DISCONNECT_OFFICE365_SYNC,
            OPEN_OFFICE365_LOG,
            DIFFERENTIAL_SYNC_NOW,
            FULL_TO_DIFF_SYNC_NOW,
        }
    }
}
