namespace Sage.OverDrive.CloudBackup
{
    public partial class CloudBackupStartInfo
    {
        /// <summary>
        /// What the user chose, written with SetFlag to the configuration map (MMFName) for the
        /// program that started this one: it then backs the company up locally, or knows the Office 365
        /// sync was disconnected.
        /// </summary>
        public static class StartFlag
        {
            public const int BackupLocally = 1;
            public const int O365Disconnect = 2;
        }

        /// <summary>Flags written the same way when a window of this program asks the starter to act.</summary>
        public static class ActionFlags
        {
            public const int CloseWizard = 4;
        }
    }
}
