/*
 * Reads "Name:Value" launch arguments into one shared instance that holds company, database, user
 * and flavor details, a read-write memory map and dashboard data. It then builds the
 * OverDriveConfiguration. Initialize must run before any property is read. For certain operations,
 * and only when a local data path exists, the configuration is built on a BackgroundWorker while a
 * modal progress dialog blocks the main thread. The worker's completion handler closes that dialog
 * through Invoke, and its DialogResult plus ODConfig decide whether Initialize reports success.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO.MemoryMappedFiles;
using System.ComponentModel;
using System.Windows.Forms;
using Sage.Zenvato.Common;
using Sage.Zenvato.UI.SageOverDrive;
using Sage.OverDrive.Engine;
using ProcessOperation = Sage.Zenvato.UI.SageOverDrive.OverDriveInterface.ProcessOperation;

namespace Sage.OverDrive.CloudBackup
{
    public partial class CloudBackupStartInfo
    {
        /// <summary>
        /// Program.Main rejects any other count before parsing, yet ParseArguments looks values up
        /// by key, so each of the 14 must be a distinct "Key:Value" pair.
        /// </summary>
        public const int EXPECTED_ARGUMENT_COUNT = 14;

        // in the map we use 0 to store the current flags value
        private const int CONFIGURATION_MEMORY_MAP_ENTRY = 0;

        /// <summary>
        /// Created on the first read of Instance and kept for the life of the process.
        /// </summary>
        private static CloudBackupStartInfo _Instance = null;

        /// <summary>
        /// This field and MyBackgroundWorker are set only on the progress path and are nulled once
        /// that path finishes.
        /// </summary>
        private OverDriveProgressBar MyProgressBar;
        private BackgroundWorker MyBackgroundWorker;

        #region Properties

        public ProcessOperation Operation { get; private set; }
        public string CompanyGuid { get; private set; }
        public string CompanyName { get; private set; }
        public string CompanyPath { get; private set; }
        public string DbServer { get; private set; }
        public string DbName { get; private set; }
        public string CurrentUsername { get; private set; }
        public string CustomerId { get; private set; }
        public string ProductLine { get; private set; }
        public bool IsSageDriveInUse { get; private set; }
        public MemoryMappedFile MMF { get; private set; }
        public DashboardObject DashboardInfo { get; private set; }
        public FlavorManager.WelvivioProductTypeCode FlavorCode { get; private set; }
        public OverDriveConfiguration ODConfig { get; private set; }

        #endregion


        public static CloudBackupStartInfo Instance
        {
            get
            {
                if (_Instance == null)
                {
                    _Instance = new CloudBackupStartInfo();
                }
                return _Instance;
            }
        }

        private CloudBackupStartInfo()
        {
        }

        /// <summary>
        /// Returns false only when the progress dialog was cancelled or no configuration was built;
        /// parse errors surface as exceptions, not as false.
        /// </summary>
        public bool Initialize(string[] args)
        {
            return ParseArguments(args);
        }

        /// <summary>
        /// Writes the value as four bytes at offset 0 of the shared map. It relies on MMF having
        /// been opened from a non-empty MMFName argument.
        /// </summary>
        public void SetFlag(int value)
        {
            //the value must be in int32 range which is 4 bytes
            MMF.CreateViewAccessor().Write(CONFIGURATION_MEMORY_MAP_ENTRY, value);
        }

        private bool ParseArguments(string[] args)
        {
            // Splits on the first colon only, so "CompanyPath:C:\Data" yields key "CompanyPath"
            // and value "C:\Data". An argument with no colon makes x[1] throw
            // IndexOutOfRangeException, and a repeated key makes ToDictionary throw
            // ArgumentException.
            Dictionary<string, string> ArgumentValues = args.Select(s => s.Split(new char[] { ':' }, 2)).ToDictionary(x => x[0], x => x[1]);

            // A missing "Operation" key throws KeyNotFoundException; text that does not parse
            // leaves the enum's zero value.
            Enum.TryParse(ArgumentValues["Operation"], out ProcessOperation operationResult);
            Operation = operationResult;

            // Schedule cleanup and file permission fix do not require any additional arguments
            if (Operation == ProcessOperation.SCHEDULE_CLEANUP || Operation == ProcessOperation.FIX_OVERDRIVE_FILE_PERMISSIONS)
            {
                return true;
            }

            // Every lookup below throws KeyNotFoundException when its key is absent, so each key
            // must be passed even when its value is empty.
            CompanyGuid = ArgumentValues["CompanyGuid"];
            CompanyName = ArgumentValues["CompanyName"];
            CompanyPath = ArgumentValues["CompanyPath"];
            DbServer = ArgumentValues["ServerName"];
            DbName = ArgumentValues["DatabaseName"];
            CurrentUsername = ArgumentValues["CurrentUserName"];
            // An empty value leaves FlavorCode at its default; non-numeric text makes Int32.Parse
            // throw FormatException.
            if (!String.IsNullOrEmpty(ArgumentValues["FlavorCode"]))
            {
                FlavorCode = (FlavorManager.WelvivioProductTypeCode)Int32.Parse(ArgumentValues["FlavorCode"]);
            }

            CustomerId = ArgumentValues["CustomerId"];
            ProductLine = ArgumentValues["ProductLine"];

            // Accepts "true" or "false" in any case; any other text, including an empty value,
            // throws FormatException.
            IsSageDriveInUse = Convert.ToBoolean(ArgumentValues["IsSageDriveInUse"]);

            string mmfName = ArgumentValues["MMFName"];
            if (!String.IsNullOrEmpty(mmfName))
            {
                // Kept open on the MMF property so SetFlag can write to it later.
                MMF = MemoryMappedFile.OpenExisting(mmfName, MemoryMappedFileRights.ReadWrite);
            }

            string DashboardMMFName = ArgumentValues["DashboardMMF"];
            if (!String.IsNullOrEmpty(DashboardMMFName))
            {
                // DashboardSize gives the byte count, and the view is sized to exactly that many
                // bytes from offset 0.
                Int32 dataSize = Convert.ToInt32(ArgumentValues["DashboardSize"]);
                using (var dashboardMMF = MemoryMappedFile.OpenExisting(DashboardMMFName, MemoryMappedFileRights.Read))
                {
                    using (var dashboardMMFVA = dashboardMMF.CreateViewAccessor(0, dataSize, MemoryMappedFileAccess.Read))
                    {

                        // Copying into a local array lets both using blocks release the shared map
                        // before DashboardInfo is used.
                        byte[] array = new byte[dataSize];
                        dashboardMMFVA.ReadArray(0, array, 0, dataSize);

                        DashboardInfo = DashboardsMemoryMapHelper.Deserialize(array);
                    }
                }
            }

            // The worker starts once the dialog is shown. ShowDialog blocks this thread until the
            // completion handler closes the dialog with OK or the user cancels.
            if (ShouldShowProgress())
            {
                //initiate progress 
                MyBackgroundWorker = new BackgroundWorker();
                MyBackgroundWorker.RunWorkerCompleted += myBackgroundWorker_RunWorkerCompleted;
                MyBackgroundWorker.DoWork += myBackgroundWorker_DoWork;

                MyProgressBar = new OverDriveProgressBar();
                // Starting the worker from Shown ensures the dialog has a window handle before the
                // completion handler calls Invoke on it.
                MyProgressBar.Shown += (s, ev) => MyBackgroundWorker.RunWorkerAsync();
                MyProgressBar.ShowDialog();

                //this is the dialog result come from Login and Progress form.
                var dialogResult = MyProgressBar.DialogResult;

                // DialogResult is read first because the form is disposed here.
                MyProgressBar.Dispose();
                MyProgressBar = null;

                // A Cancel result or a configuration that failed to load aborts, and Main then exits
                // without running the operation. Otherwise it continues.
                return dialogResult != DialogResult.Cancel && ODConfig != null;
            }
            else
            {
                // Runs on the calling thread. A failure here propagates as an exception rather
                // than being checked like ODConfig is on the progress path.
                GetOverDriveConfiguration();
                return true;
            }
        }

        private void GetOverDriveConfiguration()
        {
            // Only reached after the company and database fields are filled; the early return for
            // cleanup and permission fixes skips it.
            ODConfig = new OverDriveConfiguration(CompanyGuid, CompanyName, CompanyPath, DbName, DbServer);
        }

        /// <summary> 
        /// Background operate works
        /// </summary>
        void myBackgroundWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            GetOverDriveConfiguration();
            // Detaches itself after one run; the completion handler then disposes the worker.
            MyBackgroundWorker.DoWork -= myBackgroundWorker_DoWork;
            return;
        }

        /// <summary> 
        /// Background operate works completed event.
        /// </summary>
        void myBackgroundWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // The null check makes the detach and dispose happen once, even if the handler is
            // raised again.
            if (MyBackgroundWorker != null)
            {
                MyBackgroundWorker.RunWorkerCompleted -= myBackgroundWorker_RunWorkerCompleted;
                MyBackgroundWorker.Dispose();
                MyBackgroundWorker = null;
            }

            // Invoke runs CloseProgressBar on the dialog's thread, and the null-conditional skips
            // the call once the dialog is gone.
            MyProgressBar?.Invoke(new Action(CloseProgressBar));
        }

        private void CloseProgressBar()
        {
            // Setting OK before Close makes ParseArguments see a non-Cancel result, so the
            // operation proceeds.
            MyProgressBar.DialogResult = System.Windows.Forms.DialogResult.OK;
            MyProgressBar.Close();
        }

        /// <summary>
        /// Determines if the progress bar and background worker should show.
        /// </summary>
        /// <returns>true if we need to show progress bar</returns>
        private bool ShouldShowProgress()
        {
            // if NOT used sage drive dont show progress
            if (!OverDriveAuthModel.HasLocalDataPath)
            {
                return false;
            }

            // show progress for these operations when you're using sage drive.
            switch (Operation)
            {
                // Operations not listed, such as DISABLE_BACKUP_SCHEDULED_TASK, fall through to
                // false and build the configuration synchronously.
                case ProcessOperation.CONFIGURE_BACKUP_SCHEDULED_TASK:
                case ProcessOperation.RUN_BACKUP_SCHEDULED_TASK:
                case ProcessOperation.RESUME_BACKUP_SCHEDULED_TASK:
                case ProcessOperation.RUN_ON_DEMAND_OFFICE365_SYNC:
                case ProcessOperation.INITIAL_OFFICE365_SYNC_START:
                case ProcessOperation.OFFICE365_ONBOARD:
                case ProcessOperation.DISCONNECT_OFFICE365_SYNC:
                case ProcessOperation.OPEN_OFFICE365_LOG:
                case ProcessOperation.DIFFERENTIAL_SYNC_NOW:
                case ProcessOperation.FULL_TO_DIFF_SYNC_NOW:
                    return true;
            }
            return false;
        }
    }
}
