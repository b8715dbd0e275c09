using System;
using System.IO;
using System.Text;
using System.Diagnostics;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Security;
using System.Timers;
using System.Web;
using System.Windows.Forms;
using Sage.Collaboration;
using Sage.Zenvato.BusinessLogic;
using Sage.Zenvato.BusinessLogic.ApplicationLogic;
using Sage.Zenvato.Common;
using static Sage.Zenvato.Common.MessageHelp;
using Sage.Zenvato.Common.Win32;
using static Sage.Zenvato.Common.WebHelp;
using Sage.Zenvato.DataAccess;
using Sage.Zenvato.DataTypes;
using Sage.Zenvato.InterOp.Managed;
using Sage.DALRONO.RALNONO.Framework.BusinessLogic;
using Sage.DALRONO.RALNONO.Framework.DataAccess;
using Sage.DALRONO.RALNONO.Framework.Common;
using Sage.Zenvato.Collaboration;
using System.Windows.Forms.VisualStyles;

namespace ZenvatoBackup
{
    /// <summary>
    /// The BackupController class entry point for the Zenvato application backup program.  This class is used to control the entire backup process.
    /// </summary>
    /// <version>1.0</version>
    ///	 
    public partial class BackupController
    {
        #region "Private Members"
        /// <summary>
        /// Filename hold the .ptc - Zenvato Configuration File
        /// </summary>
        private string m_configFileName;
        /// <summary>
        /// Logfilename for backup job
        /// </summary>
        private string m_logFileName;
        /// <summary>
        /// Configuration object for backup
        /// </summary>
        private BackupConfig m_backupConfig;
        /// <summary>
        /// Lock Lock Timer
        /// </summary>
        private bool m_lockTimerRunning;

        uint sageDriveStatus;
        bool SageDriveDeactivated;

        #endregion

        #region "Public Constants"

        public const string PROGRAM_TITLE = "Sage 50 Automatic Backup";

        /// <summary>
        /// Default file name when none is specified
        /// </summary>
        public const string DEFAULT_CONFIG_FILENAME = "New backup configuration";
        /// <summary>
        /// Defaulf Zenvato Configuration Extension
        /// </summary>
        private const string DEFAULT_CONFIG_EXTENSION = ".ptc";

        /// <summary>
        /// Default Log FileName Extension
        /// </summary>
        private const string DEFAULT_LOG_EXTENSION = ".log";
        /// <summary>
        /// P&D-specific Zenvato configuration file
        /// </summary>
        private const string ZENVATO_CONFIG_INI = "Config.ini";
        /// <summary>
        /// Name of the file holding the company path
        /// </summary>
        private const string ZENVATO_COMPANY_DAT = "COMPANY.DAT";

        /// <summary>
        /// Name of the file holding DBN data
        /// </summary>
        private const string ZENVATO_COSESS_DAT = "COSESS.DAT";

        /// <summary>
        /// INI Section of the PEP data
        /// </summary>
        private const string INI_PEP_SECTION = "PEP";

        /// <summary>
        /// Is PEP data collection enabled?
        /// </summary>
        private const string INI_COLLECT_PEP_DATA = "CollectPEPData";

        /// <summary>
        /// Pervasive locator file holding the server name
        /// </summary>
        private const string PERVASIVE_LOCATOR_FILENAME = "~PVSW~.LOC";

        /// <summary>
        /// Audit description
        /// </summary>
        private const string ZENVATO_AUDIT_DESCRIPTION = "Backup Company Data Files";

        // used for logging purposes
        private const string BACKUP_BEGIN_TEXT = "Backup started at ";
        private const string BACKUP_END_TEXT = "Backup exiting at ";
        private const string HORIZONTAL_LINE = "----------------------------------------------------------------------";

        // logging out messages
        private const string AUTO_LOGOUT_MESSAGE = "You are being logged out automatically by the backup process.";

        private const string EVENT_LOG_ERROR_MESSAGE = "An error has occured writing to the Application event log";

        private const short P_OK = 0;

        private const short MAX_TIMER_WAIT_MINUTES = 5;
        /// <summary>
        /// Max number of lock verifictions before exiting the timer
        /// </summary>
        private const short MAX_TIMER_INTERVALS = 15;
        #endregion

        private static ArrayList m_PeachProcessList = null;
        private static int EnumWindowsProc(int hWnd, int lParam)
        {
            // Only top-level windows that would appear on the taskbar are inspected.
            if (IsTaskbarWindow(hWnd))
            {
                StringBuilder title = new StringBuilder(255);
                StringBuilder className = new StringBuilder(255);
                Win32.GetClassName(hWnd, className, className.Capacity);
                Win32.GetWindowText(hWnd, title, title.Capacity);

                // Keeps only windows whose class is exactly "WELVIVIO", recording the title, handle
                // and owning process id.
                if (className.Length > 0 && className.ToString() == MAIN_WELVIVIO_CLASS)
                {
                    int procId = 0;
                    Win32.GetWindowThreadProcessId(hWnd, ref procId);
                    m_PeachProcessList.Add(new PeachProcess(title.ToString(), hWnd, procId));
                }
            }
            // A non-zero return tells EnumWindows to continue to the next window.
            return 1; // Return 1 in oder to continue enumeration
        }
        private const string MAIN_WELVIVIO_CLASS = "WELVIVIO";

        public BackupController()
        {

        }

        public BackupStatus RunBackup(string target)
        {
            // just in case something goes
            BackupStatus bStatus = BackupStatus.STATUS_ERR_GENERAL;

            // Validate the target property exists and is valid.
            if (File.Exists(target))
            {
                // Set the private member of the class
                m_configFileName = target;

                FileInfo fileInfo = new FileInfo(m_configFileName);

                // Initialize the log filename
                m_logFileName = Path.Combine(fileInfo.DirectoryName, Path.ChangeExtension(fileInfo.Name, DEFAULT_LOG_EXTENSION));

                StringBuilder statusDetail = new StringBuilder();
                bool bIsAdmin = false;
                bool bHasBackupFlag = false;
                bool bConnectionSucceeded = false;
                bool bProceed = true;
                bool bProceedForFileSize = true;
                bool overwriteFile = false;
                bool existingfile = false;
                // logon is cleared if either the server or the DBN cannot be resolved. The lock
                // and backup steps are then skipped, and bStatus keeps that error.
                bool logon = true;

                try
                {
                    // start the log
                    LogOutput(BACKUP_BEGIN_TEXT + DateTime.Now.ToString());

                    // Write an event to the application event log that the backup has started
                    WriteApplicationEventLog(BackupStatus.STATUS_OK, "Backup Started.");

                    // Read configuration settings
                    m_backupConfig = new BackupConfig(m_configFileName);
                    // If we don't have a DBNServer, get it from the server name in the config or the data on this machine
                    m_backupConfig.DBNServer = GetDBNServer(m_backupConfig.CompanyPath);

                    if (String.IsNullOrEmpty(m_backupConfig.DBNServer))
                    {
                        logon = false;
                        bStatus = BackupStatus.STATUS_ERR_DBSERVER_NOT_FOUND;
                        LogOutput(bStatus);
                    }
                    m_backupConfig.DBN = GetDBNFromPath(m_backupConfig.DBNServer, m_backupConfig.CompanyPath);


                    if (String.IsNullOrEmpty(m_backupConfig.DBN))
                    {
                        logon = false;
                        bStatus = BackupStatus.STATUS_ERR_DATABASEPATH_NOT_ON_SERVER;
                        LogOutput(bStatus);
                    }

                    if (logon)
                    {
                        // The single-user access object is disposed on leaving this block,
                        // whatever the outcome of the backup.
                        using (SingleUserAccess sua = new SingleUserAccess(SingleUserAccess.Area.Button))
                        {
                            if (GetLock(sua, m_backupConfig.LogoutBeforeBackup))
                            {
                                //
                                // Login as an external user
                                //
                                bConnectionSucceeded = CompanyContext.Instance.LoginExternalUser(m_backupConfig.DBNServer, m_backupConfig.DBN, 
                                    m_backupConfig.UserId, m_backupConfig.Password, m_backupConfig.CompanyPath);

                                if (bConnectionSucceeded)
                                {
                                    // update the PEP file if needed
                                    UpdatePEP();

                                    //
                                    // Get the Company name and guid
                                    //
                                    m_backupConfig.CompanyName = Company.Instance.CompanyName;
                                    // Format "B" gives the GUID wrapped in braces; it is then
                                    // upper-cased, for example "{0A1B…}".
                                    m_backupConfig.CompanyGuid = Company.Instance.Guid.ToString("B").ToUpper();

                                    // no credentails passed, check if admin
                                    // Has the "Guest" user backup permission?
                                    if (String.IsNullOrEmpty(m_backupConfig.UserId) && String.IsNullOrEmpty(m_backupConfig.Password))
                                    {
                                        bIsAdmin = bHasBackupFlag = true;
                                    }
                                    else
                                    {
                                        User user = new User();
                                        if (user.LoadUserBasedOnCredentials(m_backupConfig.UserId, m_backupConfig.Password))
                                        {
                                            // Check if the user has correct permissions
                                            bIsAdmin = (user.GetAccessLevel(PermissionType.IsAdmin) == AccessLevel.Full);
                                            // This flag lets a non-admin user back up even when
                                            // logging users out is required. See the condition
                                            // below.
                                            bHasBackupFlag = (user.GetAccessLevel(PermissionType.FileBackup) == AccessLevel.Full);
                                        }
                                    }

                                    // Sage Drive is turned off for the backup. The previous status
                                    // is saved in sageDriveStatus so the finally block can restore
                                    // it.
                                    if (Sage.Zenvato.BusinessLogic.Company.Instance.IsSageDriveInUse)
                                    {
                                        Sage.Collaboration.CollaborationUtil.Instance.SetupCloudCompanyProperties(true, false);
                                        Sage.Collaboration.CollaborationUtil.Instance.StartPayloadCollection();
                                        
                                        sageDriveStatus = Sage.Zenvato.BusinessLogic.Company.Instance.LiveSageDriveStatus;
                                        SageDriveDeactivated = Sage.Zenvato.Collaboration.CollaborationBackOffice.ChangeCompanyStatusToNonSageDrive();
                                    }

                                    // Log out of the company
                                    CompanyContext.Instance.LogoutExternalUser();

                                    // Check user's permission
                                    if (bIsAdmin)
                                    {
                                        // Proceeds unless the "Log Out Users" feature is on,
                                        // logout is configured, and the user lacks the backup
                                        // flag.
                                        if (!FlavorManager.FeatureEnabled("Log Out Users") || !m_backupConfig.LogoutBeforeBackup || bHasBackupFlag)
                                        {

                                            DirectoryInfo destDir = new DirectoryInfo(m_backupConfig.BackupPath);

                                            // The write test runs only when the folder exists. For
                                            // a missing folder bProceed stays true and the backup
                                            // itself must handle the path.
                                            if (destDir.Exists)
                                            {
                                                // test the file system for the device
                                                // to insure we can write to it
                                                bProceed = TestCreateTempDestFile(destDir);
                                            }

                                            // keep going
                                            if (bProceed)
                                            {
                                                ZenvatoBackup backup = new ZenvatoBackup(m_backupConfig);

                                                // calculate the estimated file size
                                                double estimatedBackupSize = backup.EstimateBackupSizeDouble(m_backupConfig.BackupPath);

                                                // test to see if the UNC path if we know, check if there's enough space
                                                if (!(Win32UNC.IsUNCPath(m_backupConfig.BackupPath)) && (estimatedBackupSize > GetAvailableSpace(m_backupConfig.BackupPath)))
                                                {
                                                    // too big, set the required flag
                                                    bProceedForFileSize = false;
                                                }

                                                if (bProceedForFileSize)
                                                {
                                                    //  Save the filename so you can do checks to see if the file exists
                                                    string newfile = backup.BuildBackupFileName(m_backupConfig.BackupPath, m_backupConfig.CompanyName, string.Empty);
                                                    
                                                    // check to see if file exists
                                                    existingfile = File.Exists(m_backupConfig.BackupPath + newfile);
                                                    if (existingfile)
                                                    {
                                                        // if the overwrite option is selected, first delete
                                                        // the file and then call the StarBackup method, which
                                                        // then creates a new file.
                                                        if (m_backupConfig.BackupExistMode == BackupExistModeEnum.Overwrite)
                                                        {
                                                            // Delete the old file if exists
                                                            File.Delete(m_backupConfig.BackupPath + newfile);

                                                            // trun on overwrite flag
                                                            overwriteFile = true;

                                                            LogOutput(BackupStatus.STATUS_INFO_FILE_EXISTS_OVERWRITE);
                                                        }

                                                        // if renaming, then increment the suffix
                                                        else if (m_backupConfig.BackupExistMode == BackupExistModeEnum.Rename)
                                                        {
                                                            // we want to start at the value 1
                                                            int value = 1;

                                                            // on each iteration, increment the value
                                                            // if the suffix file still exists, try again
                                                            // we've incremented the value already, so the next
                                                            // may not exist, but we'll get to it on the next
                                                            // pass through this loop.
                                                            string newSuffix = string.Empty;
                                                            do
                                                            {
                                                                // Post-increment, so the suffixes tried are "-1",
                                                                // "-2", and so on, until a name that does not yet
                                                                // exist is found.
                                                                newSuffix = String.Format("-{0}", value++);
                                                                newfile = backup.BuildBackupFileName(m_backupConfig.BackupPath, m_backupConfig.CompanyName, newSuffix);
                                                            }
                                                            while (File.Exists(m_backupConfig.BackupPath + newfile));

                                                            // so as not to change config object, we want to pass the send unique name to the backup
                                                            m_backupConfig.Suffix = newSuffix; 

                                                            // better set the bool on this so we don't have problems
                                                            existingfile = false;

                                                            LogOutput(BackupStatus.STATUS_INFO_FILE_EXISTS_RENAME);

                                                        }
                                                        else
                                                        {
                                                            // if neither of the above are true, then then the
                                                            // file is there and the overwrite option is not selected
                                                            overwriteFile = false;
                                                            bStatus = BackupStatus.STATUS_ERR_BACKUP_FILE_EXISTS;
                                                            LogOutput(bStatus);
                                                        }
                                                    }


                                                    //
                                                    // if no exist file, OR if the overwrite file flag is on (deleted above)
                                                    // then create the backup
                                                    //
                                                    if (!existingfile | overwriteFile)
                                                    {
                                                        // a List<string> of the resulting files
                                                        List<string> resultFileList = new List<string>();

                                                        if (backup.StartBackup(resultFileList))
                                                        {
                                                            statusDetail.Append("Performing backup using following details:");
                                                            statusDetail.Append(Environment.NewLine);
                                                            statusDetail.Append("  Company: ");
                                                            statusDetail.Append(m_backupConfig.CompanyName);
                                                            statusDetail.Append(Environment.NewLine);
                                                            statusDetail.Append("  Company Path: ");
                                                            statusDetail.Append(m_backupConfig.CompanyPath);
                                                            statusDetail.Append(Environment.NewLine);
                                                            statusDetail.AppendFormat("  Backup file{0} created:", resultFileList.Count > 1 ? "s" : string.Empty);
                                                            statusDetail.Append(Environment.NewLine);
                                                            foreach (string resultFile in resultFileList)
                                                            {
                                                                statusDetail.Append("    ");
                                                                statusDetail.Append(resultFile);
                                                                statusDetail.Append(Environment.NewLine);
                                                            }
                                                            LogOutput(statusDetail.ToString());
                                                            bStatus = BackupStatus.STATUS_OK;

                                                            // save the options for next time
                                                            backup.UpdateDetailsINI(m_backupConfig.IncludeArchives, m_backupConfig.IncludeAttachments);
                                                        }
                                                        else
                                                        {
                                                            // Bad exiting file in zip
                                                            throw new BackupZipException();
                                                        }
                                                    }                                                
                                                }
                                                else
                                                {
                                                    // Reached only when the estimated size exceeds the
                                                    // free space. It maps to
                                                    // STATUS_ERR_TARGET_INSUFFICIENT_SPACE.
                                                    throw new ZipUtilityIOException();
                                                }
                                            }
                                            else
                                            {
                                                // insufficient filesystem permissions to the destination folder
                                                throw new BackupFilesystemPermissionException();
                                                
                                            }

                                        }
                                        else
                                        {
                                                bStatus = BackupStatus.STATUS_ERR_ZENVATO_NO_LOGOUT_PERMISSION;
                                                LogOutput(bStatus);
                                        }
                                    }
                                    else
                                    {
                                        bStatus = BackupStatus.STATUS_ERR_ZENVATO_NO_BACKUP_PERMISSION;
                                        LogOutput(bStatus);
                                    }
                                }
                                else
                                {
                                    bStatus = BackupStatus.STATUS_ERR_INVALID_LOGIN;
                                    LogOutput(bStatus);
                                }
                            }
                            else
                            {
                                // Not getting the lock is raised as an exception so that the catch
                                // below can tell whether the company is open on this machine.
                                throw new BackupExclusiveLockFailedException();
                            }
                        }
                    }
                }
                catch (BackupUpdateIniFailedException)
                {
                    LogOutput(EnumDescriptions.GetDescription(BackupStatus.STATUS_ERR_UPDATE_INI));
                }
                catch (BackupFilesystemPermissionException)
                {
                    bStatus = BackupStatus.STATUS_ERR_TARGET_PERMISSION_DENIED;
                    LogOutput(bStatus);
                }
                catch (BackupExclusiveLockFailedException)
                {
                    // Both branches give STATUS_ERR_NO_EXCLUSIVE_ACCESS. Only the second branch
                    // goes on to look for the company in a local window.
                    if (!FlavorManager.FeatureEnabled("Log Out Users") && m_backupConfig.LogoutBeforeBackup)
                    {
                        bStatus = BackupStatus.STATUS_ERR_NO_EXCLUSIVE_ACCESS;
                    }
                    else
                    {
                        bStatus = BackupStatus.STATUS_ERR_NO_EXCLUSIVE_ACCESS;

                        // tell the user if the company is open in a program on this machine
                        if (IsCompanyOpenOnThisComputer(m_backupConfig))
                        {
                            bStatus = BackupStatus.STATUS_ERR_COMPANY_OPEN_THIS_COMPUTER;
                        }
                    }
                    LogOutput(bStatus);
                }
                catch (ZipUtilityIOException)
                {
                    bStatus = BackupStatus.STATUS_ERR_TARGET_INSUFFICIENT_SPACE;
                    LogOutput(bStatus);
                }
                catch (BackupZipException)
                {
                    bStatus = BackupStatus.STATUS_ERR_ZIP_UNKNOWN;
                    LogOutput(bStatus);
                }
                catch (BackupLogException)
                {
                    // the log file can't be written, so only use the console
                    bStatus = BackupStatus.STATUS_ERR_SAVE_LOG_FILE;
                    Console.WriteLine(EnumDescriptions.GetDescription(bStatus));
                }
                catch (Exception ex)
                {
                    // The description is a format string: {0} receives a newline and {1} receives
                    // the exception message.
                    LogOutput(String.Format(EnumDescriptions.GetDescription(BackupStatus.STATUS_ERR_EXCEPTION), Environment.NewLine, ex.Message));
                    bStatus = BackupStatus.STATUS_ERR_GENERAL;
                }
                finally
                {
                    // restore the cloud status of the company if we switched it off
                    if (SageDriveDeactivated)
                    {
                        try
                        {
                            bConnectionSucceeded = CompanyContext.Instance.LoginExternalUser(m_backupConfig.DBNServer, m_backupConfig.DBN, m_backupConfig.UserId, m_backupConfig.Password, m_backupConfig.CompanyPath);

                            if (bConnectionSucceeded)
                            {
                                Sage.Zenvato.Collaboration.CollaborationBackOffice.ChangeCompanyStatusToSageDrive(sageDriveStatus);
                            }
                        }
                        finally
                        {
                            // Payload uploads are completed and locks released even if logging
                            // back in, or restoring the status, throws.
                            Sage.Collaboration.CollaborationUtil.Instance.CompletePayloadUploads();
                            Sage.Collaboration.CollaborationUtil.Instance.ReleaseAllLocks(1, (Sage.Collaboration.Common.CollaborationLockLayer)1);

                            if (bConnectionSucceeded)
                            {
                                CompanyContext.Instance.LogoutExternalUser();
                            }
                        }
                    }

                    // write the audit trail only when we got as far as the company
                    if (bStatus != BackupStatus.STATUS_ERR_DATABASEPATH_NOT_ON_SERVER &&
                        bStatus != BackupStatus.STATUS_ERR_DBSERVER_NOT_FOUND &&
                        bStatus != BackupStatus.STATUS_ERR_BAD_CONFIG_FILE &&
                        bStatus != BackupStatus.STATUS_ERR_SAVE_LOG_FILE &&
                        bStatus != BackupStatus.STATUS_ERR_SAVE_CONFIG_GENERAL &&
                        bStatus != BackupStatus.STATUS_ERR_SAVE_CONFIG_PERMISSION &&
                        bStatus != BackupStatus.STATUS_ERR_NO_EXCLUSIVE_ACCESS &&
                        bStatus != BackupStatus.STATUS_ERR_GENERAL &&
                        bStatus != BackupStatus.STATUS_ERR_EXCEPTION &&
                        !SageDriveDeactivated)
                    {
                        UpdateAuditTrail(bStatus == BackupStatus.STATUS_OK);
                    }

                    // Write an event to the application event log with the result
                    WriteApplicationEventLog(bStatus, statusDetail.ToString());

                    string endText = String.Format("{0}{1}{2}{3}", BACKUP_END_TEXT, DateTime.Now.ToString(), Environment.NewLine, HORIZONTAL_LINE);

                    // For these statuses the end line goes to the console only. For every other
                    // status it also goes to the log file.
                    if (bStatus == BackupStatus.STATUS_ERR_BAD_CONFIG_FILE ||
                        bStatus == BackupStatus.STATUS_ERR_SAVE_LOG_FILE ||
                        bStatus == BackupStatus.STATUS_ERR_SAVE_CONFIG_GENERAL ||
                        bStatus == BackupStatus.STATUS_ERR_SAVE_CONFIG_PERMISSION ||
                        bStatus == BackupStatus.STATUS_ERR_NO_EXCLUSIVE_ACCESS ||
                        bStatus == BackupStatus.STATUS_ERR_GENERAL ||
                        bStatus == BackupStatus.STATUS_ERR_EXCEPTION)
                    {
                        Console.WriteLine(endText);
                    }
                    else
                    {
                        LogOutput(endText);
                    }
                }
            }
            else
            {
                // A missing config file means no log file name exists yet, so only the console is
                // used. The method returns STATUS_ERR_GENERAL.
                Console.WriteLine(EnumDescriptions.GetDescription(BackupStatus.STATUS_ERR_BAD_CONFIG_FILE));
            }

            return bStatus;
        }

        

        /// <summary>
        /// Obtains the lock needed to do the backup AND optionally logins the user out of the company
        /// </summary>
        /// <param name="sua"></param>
        /// <param name="logoutBeforeBackup"></param>
        /// <returns></returns>
        private bool GetLock(SingleUserAccess sua, bool logoutBeforeBackup)
        {
            bool lockSucceeded = false;

            try
            {
                // Try to get the lock
                lockSucceeded = sua.StartExternal(SingleUserAccess.LockType.Unspecified, SingleUserAccess.LockMode.BlockUsers, m_backupConfig.CompanyPath);

                // Now if we need to, logout the users
                if (!lockSucceeded)
                {
                    string companyName = string.Empty;
                    // A true result means a login with empty credentials failed, so the company
                    // requires a user. When that is false, the permission check below is skipped
                    // and users are logged out without it.
                    bool logoutRequired = IsSecurityEnabled(m_backupConfig.DBN, m_backupConfig.DBNServer, m_backupConfig.CompanyPath, ref companyName);

                    // only continue if we are going to logout
                    if (logoutBeforeBackup)
                    {
                        bool adminLoggedInSuccessfully = CompanyContext.Instance.LoginExternalUser(m_backupConfig.DBNServer, m_backupConfig.DBN, m_backupConfig.UserId, m_backupConfig.Password, m_backupConfig.CompanyPath);

                        if (adminLoggedInSuccessfully)
                        {
                            // Users are logged out only if the configured user holds authorized
                            // processing-management access, or if the company has no security at
                            // all.
                            if (HasRequestedAccess(m_backupConfig.DBN, m_backupConfig.DBNServer, m_backupConfig.UserId, m_backupConfig.Password, m_backupConfig.CompanyPath, PermissionType.IsAdmin, AccessLevel.Full) || logoutRequired == false)
                            {
                                
                                if (Sage.Zenvato.BusinessLogic.Company.Instance.IsSageDriveInUse)
                                {
                                    sageDriveStatus = Sage.Zenvato.BusinessLogic.Company.Instance.LiveSageDriveStatus;
                                    // Sage Drive is switched off before users are logged out. It
                                    // is switched back on right below, once the logout has
                                    // happened.
                                    SageDriveDeactivated = Sage.Zenvato.Collaboration.CollaborationBackOffice.ChangeCompanyStatusToNonSageDrive();
                                }
                                
                                // logout users
                                CompanyContext.Instance.LogoutAllUsers(1, AUTO_LOGOUT_MESSAGE);
                                // logout our backup user so we have exclusive lock
                                CompanyContext.Instance.LogoutExternalUser();
                                
                                //We need to be able to login as a user even if the username and password received is invalid or case insensitive matches an existing user
                                if (SageDriveDeactivated)
                                {
                                    try
                                    {
                                        adminLoggedInSuccessfully = CompanyContext.Instance.LoginExternalUser(m_backupConfig.DBNServer, m_backupConfig.DBN, m_backupConfig.UserId, m_backupConfig.Password, m_backupConfig.CompanyPath);

                                        if (adminLoggedInSuccessfully)
                                        {
                                            Sage.Zenvato.Collaboration.CollaborationBackOffice.ChangeCompanyStatusToSageDrive(sageDriveStatus);
                                        }
                                    }
                                    finally
                                    {
                                        if (adminLoggedInSuccessfully)
                                        {
                                            CompanyContext.Instance.LogoutExternalUser();
                                        }
                                    }
                                }
                                
                                // now with this thread having the exclusive lock, try to open the company again
                                TimeSpan totalWaitTime = TimeSpan.FromMinutes(MAX_TIMER_WAIT_MINUTES);
                                // don't await the required lock interval as we need to start the timer,
                                // do other things at the designated interval, then recheck at the end
                                // we are looking for a fairly short time, e.g., 5 minutes, this will allow
                                // the user(s) to log back out of the company if they've been affected by
                                // a block users/logout all command from ACD.  So, we are going to have
                                // to check for the timer and see if it's complete and then recheck if the
                                // window has been closed, or we're lost a lock, which affects the other
                                // zenvato type processes.

                                // the dividers will need to the result of the total time divided and multiplied
                                // by some constants to result in the correct result.
                                using (System.Timers.Timer lockTimer = new System.Timers.Timer(totalWaitTime.Ticks / MAX_TIMER_INTERVALS / TimeSpan.TicksPerMillisecond))
                                {
                                    // We expect the company lock to be broadcast to the majority of programs
                                    // in less than 60 seconds.
                                    
                                    // add a timer to check the lock count
                                    lockTimer.Elapsed += new ElapsedEventHandler(lockTimer_Elapsed);

                                    try
                                    {
                                        // The loop runs while ndx is 0 through MAX_TIMER_INTERVALS
                                        // inclusive, so it makes up to 16 retries (16 × 20 s,
                                        // about 320 s). It stops at the first retry that obtains
                                        // the lock.
                                        for (int ndx = 0; lockSucceeded == false && ndx <= MAX_TIMER_INTERVALS; ndx++)
                                        {
                                            // initial the time timer to running
                                            m_lockTimerRunning = true;

                                            // start the timer
                                            lockTimer.Start();

                                            // spin till timer is elapsed
                                            while (m_lockTimerRunning)
                                            {
                                                Application.DoEvents();
                                                Cursor.Current = Cursors.WaitCursor;
                                            }
                                            // This retry uses the same lock type, mode and company
                                            // path as the first attempt, so a success here means
                                            // the same thing as a success at the top of the
                                            // method.
                                            lockSucceeded = sua.StartExternal(SingleUserAccess.LockType.Unspecified, SingleUserAccess.LockMode.BlockUsers, m_backupConfig.CompanyPath);
                                        }
                                    }
                                    finally
                                    {
                                        // make sure we remove the event handler if we somehow excape early
                                        lockTimer.Elapsed -= new ElapsedEventHandler(lockTimer_Elapsed);
                                    }
                                }
                            }
                        }
                    }
                }
            }
            finally
            {
                // This runs on every path out of the method, including exceptions. The backup
                // user's external session is always ended here, whether or not the lock was
                // obtained.
                CompanyContext.Instance.LogoutExternalUser();
            }


            return lockSucceeded;
        }

        private void lockTimer_Elapsed(object sender, ElapsedEventArgs e)
        {
            // whatever we need, timer elapsed.
            m_lockTimerRunning = false;
        }

        public void EditConfig(string target)
        {
            AutomaticBackupConfigForm backupConfigForm = new AutomaticBackupConfigForm(target);
            backupConfigForm.ShowDialog();
            // Dispose is skipped if ShowDialog throws.
            backupConfigForm.Dispose();
        }

        public void StartWithPartial(string target)
        {
            AutomaticBackupConfigForm backupConfigForm = new AutomaticBackupConfigForm(DEFAULT_CONFIG_FILENAME, true);
            // The partial configuration arrives HTML-encoded and is decoded before the form uses
            // it.
            backupConfigForm.PartialConfig = HttpUtility.HtmlDecode(target);
            backupConfigForm.ShowDialog();
            backupConfigForm.Dispose();
        }

        /// <summary>
        /// Output enumerated status to the console
        /// </summary>
        /// <param name="status"></param>
        private void LogOutput(BackupStatus status)
        {
            // Newlines in the description are replaced with spaces, so each status takes one log
            // line.
            string statusDesc = EnumDescriptions.GetDescription(status).Replace("\n", " ");
            LogOutput(statusDesc);
        }

        /// <summary>
        /// Log output to the log file and the console
        /// </summary>
        /// <param name="msg"></param>
        private void LogOutput(string msg)
        {
            // Log to the Console
            Console.WriteLine(msg);

            StreamWriter logFile = null;
            try
            {
                // Opened in append mode and closed after each message, so each line is written to
                // disk even if the process ends abruptly. Any failure becomes BackupLogException.
                logFile = new StreamWriter(m_logFileName, true);
                logFile.WriteLine(msg);
                return;
            }
            catch
            {
                throw (new BackupLogException());
            }
            finally
            {
                if (logFile != null)
                {
                    logFile.Close();
                }
            }
        }

        /// <summary>
        /// Writes entry to the audit trail table. To get to the audit trail, the user needs to log
        /// back into zenvato
        /// </summary>
        /// <param name="bSuccess"></param>
        private void UpdateAuditTrail(bool bSuccess)
        {

            bool bContLogin = true;

            // The method logs in only if no user is current, and logs out only the session it
            // opened itself.
            bool bLogoutReqd = CompanyContext.Instance.CurrentUserIfLoggedIn == null;
            
            try
            {
                
                string success = bSuccess ? "Success" : "Failure";

                if (bLogoutReqd)
                {
                    bContLogin = CompanyContext.Instance.LoginExternalUser(m_backupConfig.DBNServer, m_backupConfig.DBN, m_backupConfig.UserId, m_backupConfig.Password, m_backupConfig.CompanyPath);
                }

                if (bContLogin)
                {
                    // Written under the session's current user, with fixed "Backup Company Data
                    // Files" as the description and the success or failure text.
                    AuditTrail.WriteEntry(null, success, string.Empty, AuditTrailActionType.ACTYPE_Read, AuditTrailType.AUDIT_TRAIL_USER, 0, 0, 0, ZENVATO_AUDIT_DESCRIPTION);
                }
                else
                {
                    string unableToAudit = EnumDescriptions.GetDescription(BackupStatus.STATUS_ERR_AUDIT_TRAIL);
                    // The description is a format string; {0} receives "success" or "failure".
                    LogOutput(String.Format(unableToAudit, success.ToLower()));
                }
            }
            catch (Exception ex)
            {
                LogOutput("Exception in UpdateAuditTrail: \n " + ex.ToString());
            }
            finally
            {
                try
                {
                    // logout out if required
                    if (bLogoutReqd)
                    {
                        if (bContLogin)
                            CompanyContext.Instance.LogoutExternalUser();
                    }
                }
                catch(Exception ex)
                {
                    LogOutput("Exception in UpdateAuditTrail: \n " + ex.ToString());
                }
            }
        }

        /// <summary>
        /// determines the available freespace on the supplied path
        /// </summary>
        /// <param name="path"></param>
        /// <returns></returns>
        private double GetAvailableSpace(string path)
        {
            // This placeholder is returned for UNC paths. RunBackup does not call this method for
            // them.
            double retvalue = 99999999;

            if (!Win32UNC.IsUNCPath(path))
            {
                DriveInfo drive = new DriveInfo(path);
                // DriveInfo takes the root of a local path. The free space is what the current
                // user may use, in bytes.
                retvalue = drive.AvailableFreeSpace;
            }
            return retvalue;
        }

        /// <summary>
        /// create a temp file to test filesystem and write permissions
        /// </summary>
        /// <param name="destDir"></param>
        /// <returns></returns>
        private bool TestCreateTempDestFile(DirectoryInfo destDir)
        {
            bool retvalue = true;
            string tempPath = string.Empty;

            // well we can't really test write permission, but we can test the filesystem.  The path provided might be
            // an ftp, or LPT, or some device that is aliased to /dev/null, we need to know
            try
            {
                // A random file name avoids colliding with existing files. The file is deleted in
                // finally whether or not creating it succeeded.
                tempPath = destDir + @"\" + Path.GetRandomFileName();
                new FileStream(tempPath, FileMode.Create, FileAccess.ReadWrite).Close();
            }
            catch (Exception) 
            {
                retvalue = false;
            }
            finally
            {
                // remove the file if exists
                File.Delete(tempPath);
            }

            return retvalue;
        }

        private void UpdatePEP()
        {
            try
            {
                // read the config file for zenvato
                IniFile zenvatoIni = new IniFile(ZenvatoPaths.DataPath + ZENVATO_CONFIG_INI);

                // we don't really care about what the config file has, but it's there anyway,
                // so, do the intelligent thing and see if we are with it.
                string backupPEP = zenvatoIni.ReadValue(INI_PEP_SECTION, INI_COLLECT_PEP_DATA, "false");

                // if we were able to parse the response, fine, if not, it doesn't matter
                bool pepBool = false;
                // bool.TryParse accepts "true" or "false" in any case. Anything else, including a
                // missing key (default "false"), leaves PEP collection off.
                if (!bool.TryParse(backupPEP, out pepBool))
                {
                    pepBool = false;
                }
                if (pepBool)
                {
                    // Write the entry into the PEP table
                    PEPUsage pep = new PEPUsage();
                    pep.UserId = Environment.UserName;
                    pep.UsageDate = DateTime.Now;
                    pep.TrackingType = 5;
                    pep.TrackingId = "Automatic Backup";
                    pep.MachineId = Environment.MachineName;
                    pep.ActivationCount = 1;
                    pep.Save();
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Writes an event to the server's event log system
        /// </summary>
        /// <param name="status"></param>
        /// <param name="details"></param>
        private void WriteApplicationEventLog(BackupStatus status, string details)
        {
            string logMessage = string.Empty;
            EventLogEntryType entryType = EventLogEntryType.Information;
            // Success entries include the detail text, such as the company and file list. Errors
            // log only the status description.
            if (status == BackupStatus.STATUS_OK)
            {
                entryType = EventLogEntryType.Information;
                logMessage = String.Format("{0}{1}{2}", EnumDescriptions.GetDescription(status), Environment.NewLine, details);
            }
            else
            {
                entryType = EventLogEntryType.Error;
                logMessage = EnumDescriptions.GetDescription(status);
            }

            try
            {
                WriteApplicationEventLog(logMessage, entryType);
            }
            catch (Exception ex)
            {
                // Failures here are written to the backup log file instead. If that also fails,
                // BackupLogException reaches the caller.
                string message = String.Format("{0}{1}{2}", EVENT_LOG_ERROR_MESSAGE, Environment.NewLine, ex.Message);
                LogOutput(message);
            }
        }

        /// <summary>
        /// Inserts a specified message into the application event log
        /// </summary>
        /// <param name="logMessage">The message to insert into the application event log.</param>
        public static void WriteApplicationEventLog(string logMessage)
        {
            WriteApplicationEventLog(logMessage, EventLogEntryType.Information);
        }

        /// <summary>
        /// Inserts a specified message and event type into the application event log
        /// </summary>
        /// <param name="logMessage">The message to insert into the application event log.</param>
        /// <param name="entryType">The event type</param>
        public static void WriteApplicationEventLog(string logMessage, EventLogEntryType entryType)
        {
            try
            {
                // PROGRAM_TITLE is used as the event source name.
                EventLog.WriteEntry(PROGRAM_TITLE, logMessage, entryType);
            }
            catch (ArgumentException)
            {
                // Do nothing
                // An exception is thrown here when the source cannot be found, or the event log does not exist, or the log name is invalid.
                // There is really nothing that can be done
            }
            catch (SecurityException)
            {
                // Do nothing
                // An exception is thrown here when Write access is denied for the current user.
                // There is really nothing that can be done
            }
        }

        /// <summary>
        /// Is the legacy zenvato map to this company?
        /// </summary>
        private bool IsCompanyOpenOnThisComputer(BackupConfig backupConfig)
        {
            // The static list is filled by EnumWindowsProc during EnumWindows and cleared
            // afterwards. The callback therefore depends on it being allocated first.
            m_PeachProcessList = new ArrayList();
            // Start enumerating all the windows
            Win32.EnumWindows(new Win32.EnumWindowsProcDelegate(BackupController.EnumWindowsProc), 0);

            // Matches the configured company name against the titles of the windows collected in
            // the list.
            bool foundIt = QueryCompanyAlreadyOpen(backupConfig.CompanyName);

            m_PeachProcessList.Clear();

            return foundIt;
        }



        public static void DisplayAbout()
        {
            AboutDlg aboutDlg = new AboutDlg();
            aboutDlg.ShowDialog();
            aboutDlg.Dispose();
        }




        /// <summary>
        /// Show the help file if it's available
        /// </summary>
        /// <param name="topicId">The enum in the help window to show</param>
        public static void ShowHelp(Sage.Zenvato.Common.MessageHelp.HelpID topicId)
        {
            string productId = Sage.Zenvato.Common.FlavorManager.GetProductID();
            string helpFile = string.Empty;
            Sage.Zenvato.Common.WebHelp.AliasHelpFile cshAliasFile = AliasHelpFile.PTXHelpSystem;

            switch (productId)
            {
                case "PFA":
                    helpFile = Properties.Resources.PFA_HelpFile;
                    cshAliasFile = AliasHelpFile.ZenvatoHelpSystem;
                    break;
                case "PPAC":
                    helpFile = Properties.Resources.PPAC_HelpFile;
                    cshAliasFile = AliasHelpFile.ZenvatoHelpSystem;
                    break;
                case "PPAD":
                    helpFile = Properties.Resources.PPAD_HelpFile;
                    cshAliasFile = AliasHelpFile.ZenvatoHelpSystem;
                    break;
                case "PPAM":
                    helpFile = Properties.Resources.PPAM_HelpFile;
                    cshAliasFile = AliasHelpFile.ZenvatoHelpSystem;
                    break;
                case "PPAN":
                    helpFile = Properties.Resources.PPAN_HelpFile;
                    cshAliasFile = AliasHelpFile.ZenvatoHelpSystem;
                    break;

                case "PTX":
                    helpFile = Properties.Resources.PTX_HelpFile;
                    cshAliasFile = AliasHelpFile.PTXHelpSystem;
                    break;
                case "PTXA":
                    helpFile = Properties.Resources.PTX_HelpFile;
                    cshAliasFile = AliasHelpFile.PTXHelpSystem;
                    break;
                case "PTXT":
                    helpFile = Properties.Resources.PTX_HelpFile;
                    cshAliasFile = AliasHelpFile.PTXHelpSystem;
                    break;

                // fall back to the default help file for unknown products
                default:
                    helpFile = Properties.Resources.Default_HelpFile;
                    cshAliasFile = AliasHelpFile.ZenvatoHelpSystem;
                    break;
            }

            // if we are able to get the help online, lets do that by default
            if (!WebHelp.DoOnlineHelp(cshAliasFile, (long)topicId))
            {
                // Offline help takes the topic id as its decimal string.
                string topic = ((int)topicId).ToString();

                // for offline help, we'll show the c:\drive and the actual topic id
                string offLineHelpPath = ZenvatoPaths.HelpPath + helpFile;

                // displayed the topic.
                System.Windows.Forms.Help.ShowHelp(null, offLineHelpPath, HelpNavigator.TopicId, topic);
            }
        }

        /// <summary>
        /// Verifies that there are no users and sets home company in memory
        /// </summary>
        /// <param name="DBN" >ODBC DBN</param>
        /// <param name="DBNServer">Server.</param>
        /// <param name="companyPath">Company Path</param>
        /// <param name="companyName">Returns Company Name</param>
        public static bool IsSecurityEnabled(string DBN, string DBNServer, string companyPath, ref string companyName)
        {
            bool testConnectionSuccessful = false;

            try
            {
                // Logs in with empty user and password. Success means the company has no user
                // security.
                testConnectionSuccessful = CompanyContext.Instance.LoginExternalUser(DBNServer, DBN, string.Empty, string.Empty, companyPath);
                if (testConnectionSuccessful)
                {
                    companyName = Company.Instance.CompanyName;
                }
            }
            finally
            {
                if (testConnectionSuccessful)
                {
                    CompanyContext.Instance.LogoutExternalUser();
                }
            }
            // we want to return the opposite so it's clear to the caller.
            return !testConnectionSuccessful;
        }

        /// <summary>
        /// Verifies that zenvato company path exists and logs in user
        /// </summary>
        /// <param name="DBN" >ODBC DBN</param>
        /// <param name="DBNServer">Server.</param>
        /// <param name="userName">User Name</param>
        /// <param name="password">Password</param>
        /// <param name="companyPath">Company Path</param>
        /// <param name="companyName">Returns Company Name</param>
        public static bool TestConnection(string DBN, string DBNServer, string userName, string password, string companyPath, ref string companyName)
        {
            bool testConnectionSuccessful = true;

            // Logs in and out only when no user is already current. An existing session is reused
            // and left open for its owner.
            bool needToLogout = CompanyContext.Instance.CurrentUserIfLoggedIn == null;

            try
            {
                if (needToLogout)
                {
                    testConnectionSuccessful = CompanyContext.Instance.LoginExternalUser(DBNServer, DBN, userName, password, companyPath);
                }
                if (testConnectionSuccessful)
                {
                    companyName = Company.Instance.CompanyName;
                }
            }
            finally
            {
                if (needToLogout)
                {
                    if (testConnectionSuccessful)
                        CompanyContext.Instance.LogoutExternalUser();
                }
            }

            return testConnectionSuccessful;
        }

        /// <summary>
        /// returns wether a username and password has access to a permission, currently backup is the biggie
        /// </summary>
        /// <param name="DBN" >ODBC DBN</param>
        /// <param name="DBNServer">Server.</param>
        /// <param name="userName">User Name</param>
        /// <param name="password">Password</param>
        /// <param name="companyPath">Company Path</param>
        /// <param name="requestedPermission"></param>
        /// <param name="requestedAccessLevel"></param>
        /// <returns></returns>
        public static bool HasRequestedAccess(string DBN, string DBNServer, string userName, string password, string companyPath,
            Sage.Zenvato.DataTypes.PermissionType requestedPermission,
            Sage.Zenvato.DataTypes.AccessLevel requestedAccessLevel)
        {
            bool testConnectionSuccessful = true;
            bool returnHasAccess = false;

            // As in TestConnection, an existing session is reused and not closed here; only a
            // login made by this method is undone.
            bool needToLogout = CompanyContext.Instance.CurrentUserIfLoggedIn == null;

            try
            {
                if (needToLogout)
                {
                    testConnectionSuccessful = CompanyContext.Instance.LoginExternalUser(DBNServer, DBN, userName, password, companyPath);
                }

                if (testConnectionSuccessful)
                {
                    User user = new User();
                    if (user.LoadUserBasedOnCredentials(userName, password))
                    {
                        // Requires an exact match with the requested level, not "at least" that
                        // level.
                        returnHasAccess = (user.GetAccessLevel(requestedPermission) == requestedAccessLevel);
                    }
                }
            }
            finally
            {
                if (needToLogout)
                {
                    if (testConnectionSuccessful)
                        CompanyContext.Instance.LogoutExternalUser();
                }
            }

            return returnHasAccess;
        }

        /// <summary>
        /// get local DBNName from companyPath
        /// </summary>
        /// <param name="dbnServer"></param>
        /// <param name="companyPath"></param>
        /// <returns></returns>
        public static string GetDBNFromPath(string dbnServer, string companyPath)
        {
            string retValue = string.Empty;

            using (PervasiveDTISession conn = new PervasiveDTISession())
            {
                conn.Connect(dbnServer);

                // Both COMPANY.DAT and COSESS.DAT must exist in the company folder. If either is
                // missing, an empty DBN is returned and the caller reports
                // STATUS_ERR_DATABASEPATH_NOT_ON_SERVER.
                string companyFilePath = Path.Combine(companyPath, ZENVATO_COMPANY_DAT);
                string cossessFilePath = Path.Combine(companyPath, ZENVATO_COSESS_DAT);

                if (!File.Exists(companyFilePath) || !File.Exists(cossessFilePath))
                {
                    retValue = string.Empty;
                    return retValue;
                }

                // The company path is converted to UNC form and lower-cased so it can match the
                // server's data paths, which are stored lower-cased as dictionary keys below.
                string convertedPath = Win32UNC.GetUNCPath(companyPath).ToLower();

                //Fill Dictionary with DBNames and their respective Paths
                Dictionary<string, string> dbnsDictionary = new Dictionary<string, string>();
                foreach (string dbName in conn.DBNames)
                {
                    string dbPath = conn.GetDbDataPath(dbName);
                    // Keyed by lower-cased data path. If two DBNs point at the same path, the one
                    // enumerated last wins.
                    dbnsDictionary[dbPath.ToString().ToLower()] = dbName.ToString().ToLower();
                }

                if (dbnsDictionary.ContainsKey(convertedPath))
                {
                    retValue = dbnsDictionary[convertedPath];
                }

                // if it turns out we are configuring a new company, create a new
                // DBN and return it
                if (retValue == string.Empty)
                {
                    // Tries names "ptautobackup01" through "ptautobackup99" ({0:00} pads to two
                    // digits) and takes the first one not already used on the server.
                    for (int i = 1; i < 100; i++)
                    {
                        string dbnName = String.Format("ptautobackup{0:00}", i);
                        if (!dbnsDictionary.ContainsValue(dbnName))
                        {
                            retValue = dbnName;
                            break;
                        }                        
                    }

                    // Registers the chosen name for the company path on the server, so the next
                    // run finds it through the dictionary lookup instead of creating another.
                    conn.CreateDBName(retValue, convertedPath);
                }
            }


            return retValue;
        }

        /// <summary>
        /// Get the ODBC data source DBNServerName for a location.
        /// </summary>
        /// <param name="companyPath">The location which we want to connect to.</param>
        /// <returns>The server name; the local machine name if none is found.</returns>
        public static string GetDBNServer(string companyPath)
        {
            string retValue = string.Empty;
            string UNCPath = Win32UNC.GetUNCPath(companyPath);
            if (Win32UNC.IsUNCPath(UNCPath))
            {
                //Slap off the "\\" in the beginning before referencing indexes.
                //Example:
                //  Orig: \\SERVER\ptdemodata\4.20a\
                //  Mod:   SERVER\ptdemodata\4.20a\
                string stripLeadingUNC = UNCPath.Substring(2, UNCPath.Length - 2);

                // Takes the text before the first backslash, which is the server name.
                retValue = stripLeadingUNC.Substring(0, stripLeadingUNC.IndexOf('\\'));
            }
            else
            {
                // If our location is a path, then we can try to extract the server from the pervasive locator file
                retValue = GetDBNServerFromLocatorFile(companyPath);
                if (String.IsNullOrEmpty(retValue))
                {
                    // If the company is NOT found then use the local machine name
                    retValue = SystemInformation.ComputerName;
                }
            }

            return retValue;
        }

        /// <summary>
        /// Get the local server name previously resolved from the Pervasive Shared Memory local lookup file
        /// </summary>
        /// <param name="companyPath"></param>
        /// <returns></returns>
        private static string GetDBNServerFromLocatorFile(string companyPath)
        {
            string retValue = string.Empty;

            // The locator file name is appended directly to companyPath, so the path is expected
            // to end with a separator.
            string pervasiveLocatorFile = companyPath + PERVASIVE_LOCATOR_FILENAME;
            if (File.Exists(pervasiveLocatorFile))
            {
                StreamReader locatorFile = File.OpenText(pervasiveLocatorFile);

                // Only the first line of the locator file is read; it is taken as the server name.
                retValue = locatorFile.ReadLine();

                locatorFile.Close();
            }

            return retValue;
        }

        /// <summary>
        /// Should this window be in our list of windows to process?
        /// </summary>
        /// <param name="hWnd"></param>
        /// <returns></returns>
        private static bool IsTaskbarWindow(int hWnd)
        {
            int exStyle = Win32.GetWindowLongPtr(hWnd, Win32.GWL_EXSTYLE);
            int owner = Win32.GetParent(hWnd);

            // The tool window style is used to hide a window from the taskbar.
            //
            bool isTaskBarWindow = (Win32.IsWindowVisible(hWnd) != 0 &
                                    Win32.GetWindow(hWnd, Win32.GW_OWNER) == 0 &
                                    (owner == 0 | owner == Win32.GetDesktopWindow()));
            // Order matters here: the tool-window style removes a window from the taskbar, but the
            // app-window style checked after it puts it back, so app-window wins when both are
            // set.
            if ((exStyle & Win32.WS_EX_TOOLWINDOW) == Win32.WS_EX_TOOLWINDOW)
                isTaskBarWindow = false;
            // The app window style is used to place an icon in the taskbar for a window.
            //
            if ((exStyle & Win32.WS_EX_APPWINDOW) == Win32.WS_EX_APPWINDOW)
                isTaskBarWindow = true;


            return isTaskBarWindow;
        }

        /// <summary>
        /// True when one of the program windows that EnumWindowsProc collected shows the company:
        /// the main window's title holds the open company's name.
        /// </summary>
        private static bool QueryCompanyAlreadyOpen(string companyName)
        {
            if (string.IsNullOrEmpty(companyName))
            {
                return false;
            }
            foreach (PeachProcess process in m_PeachProcessList)
            {
                if (process.windowName != null &&
                    process.windowName.IndexOf(companyName, StringComparison.OrdinalIgnoreCase) >= 0)
                {
                    return true;
                }
            }
            return false;
        }
 
    }
}
