using System;
using System.IO;
using System.Windows.Forms;
using System.Collections;
using System.Diagnostics;
using System.Runtime.InteropServices;

namespace Sage.Zenvato.UI
{
    using Sage.Zenvato.BusinessLogic;
    using Sage.Zenvato.BusinessLogic.SmartPosting;
    using Sage.Zenvato.Common;
    using Sage.Zenvato.DataAccess;
    using Sage.Zenvato.DataTypes;
    using Sage.Zenvato.InterOp.Managed;
    using Sage.DALRONO.RALNONO.Framework.BusinessLogic;
    using Sage.DALRONO.RALNONO.Framework.Common;
    using Sage.DALRONO.RALNONO.Framework.DataTypes;
    using Sage.DALRONO.RALNONO.Framework.UI;
    using Win32 = Sage.DALRONO.RALNONO.Framework.Common.Win32;

    /// <summary>
    /// Static-only session hub: startup setup, posting close/refresh requests to the main window,
    /// waiting for database connections to close, and database access checks that can rebuild the
    /// system databases once.
    /// </summary>
    public class ApplicationSession
    {
        #region Members
        public static APP_TYPE_ENUM AppType => s_appType;
        /// <summary>
        /// Seconds added to the wait each time the close-files progress bar fills while connections
        /// are still open.
        /// </summary>
        private const int RELEASE_CONNECTIONS_DELAY_INCREASE = 3;
        private const int RELEASE_CONNECTIONS_PROGRESS_MAXIMUM = 30;
        private const int RELEASE_CONNECTIONS_INVISIBLE_MAXIMUM = 30;
        /// <summary>
        /// 3600 seconds: the overall cap on the wait, and the limit the progress handler extends up
        /// to.
        /// </summary>
        private const int RELEASE_CONNECTIONS_DELAY_MAXIMUM = 1 /*hr*/ * 3600;
        /// <summary>
        /// 600 seconds: the cap used when the user cannot cancel the wait.
        /// </summary>
        private const int RELEASE_CONNECTIONS_UNCANCELABLE_DELAY_MAXIMUM = 10 /*min*/ * 60;
        private static IWin32Window s_mainWindow = null;
        /// <summary>
        /// Counts idle events between cleanups of dead static event handlers; see
        /// IdleTaskApplicationIdle.
        /// </summary>
        private static int m_DeadHandlersCounter = 0;

        // Window messages posted to the main window
        private const int WM_CLOSE = 16;
        private const int ID_CLOSE_COMPANY = 5030;
        private const int ID_CLOSE_OPEN_COMPANY = 5057;
        private const int ID_REFRESH_DASHBOARD = 5062;

        //WinXP/2003 & Vista/2008 DB file paths for DB Recreation script
        private const string RECREATEDB_FILE_PATH = "\\Actian\\PSQL\\RecreateSystemDBs.bat";

        private static ArrayList startupParameters = null;

        /// <summary>
        /// Seconds. Used both as the minimum gap between close checks and as the width of the close
        /// window.
        /// </summary>
        private const uint CLOSE_APP_CHECK_WINDOW = 60;
        private const string LOGOUT_ENVSETTING_CATEGORY = "Logout";
        const string APPCLOSETIME_ENVSETTING_KEY = "AppCloseDateTime";
        /// <summary>
        /// MinValue makes the first idle check run at once instead of waiting a minute.
        /// </summary>
        private static System.DateTime m_lastCheckRefresh = System.DateTime.MinValue;

        #endregion Members

        #region Constructors

        /// <summary>
        /// Normal constructor for ApplicationSession
        /// </summary>
        private ApplicationSession()
        {
        }
        #endregion

        #region Initialize

        /// <summary>
        /// Initialize
        /// </summary>
        public static void Initialize(APP_TYPE_ENUM appType)
        {
            // Stored before anything else so AppType is already correct while the rest of startup
            // runs.
            s_appType = appType;

            if (appType == APP_TYPE_ENUM.SMARTPOSTING_SERVICE)
            {
                // Set before the context is initialized so the local data path is in effect from
                // the start.
                Sage.Zenvato.Common.ZenvatoPaths.UseLocalDataPath();
            }

            // initialize the context
            try
            {
                Sage.Zenvato.BusinessLogic.CompanyContext.Initialize();
            }
            catch (Sage.Zenvato.DataTypes.DatabaseVersionException ex)
            {
                ZenvatoMessageBox.Show(MainWindow, 0L, ResourceManager.Instance.GetString("Pervasive.SqlClient.Version.Error"), MessageBoxIcon.Error, MessageBoxExButtons.OK);
                // The version error is shown here and then rethrown, so callers must still handle
                // it and should not show it again.
                throw ex;
            }

            // The services that 022's CollaborationUtil works through (the shared-company back office,
            // the collaboration web service, the cloud sign-in), set up for the session as 060's backup
            // program sets them up at its start.
            Sage.Zenvato.Collaboration.CollaborationBackOffice backOffice = new Sage.Zenvato.Collaboration.CollaborationBackOffice();
            Sage.Collaboration.CollaborationService collaborationService = new Sage.Collaboration.CollaborationService();
            backOffice.InitializeCloudService(collaborationService);
            Sage.Collaboration.CollaborationUtil.Instance.InitializeInstances(backOffice, collaborationService,
                Sage.Zenvato.BusinessLogic.CloudID.CloudIdAuthClient.Instance.AuthModel);

            //Kick off a smart posting status watcher to keep us informed
            //of transactions waiting to be posted from external applications
            SmartPostingStatusWatcher.Initialize(appType == APP_TYPE_ENUM.ZENVATO);

            // Initialize the PEPDataCollector so it knows whether to use local or remote storage and propagate the current company
            PEPDataCollector.Initialize();

            // Initialize the persistence helpers so we can call the business objects to persist themselves
            Sage.Zenvato.BusinessLogic.ZenvatoBusinessObject.PersistenceHelper = PersistenceHelpers.Instance;

            // Initialize the NotificationsClient
            NotificationsPanel.NotificationsClientConfig.Initialize();

            // Initialize our business operation handler factory
            BusinessOperationHandlerFactory.Instance = new ZenvatoOperationHandlerFactory();
            Application.EnableVisualStyles();

            // set the notification manager to our implementation
            Sage.DALRONO.RALNONO.Framework.UI.Controls.SageControlUserNotificationManager.Instance =
                new Sage.Zenvato.UI.Controls.Support.ZenvatoControlUserNotifier(
                    System.Drawing.SystemColors.Highlight,            // highlight color
                    3,                                                // number of blinks
                    300,                                              // milliseconds between blinks
                    System.Media.SystemSounds.Beep                    // sound to play
                );

            // These handlers are added on every call, so calling Initialize again makes each one
            // fire twice.
            IdleTaskManager.Instance.Idle += new IdleEventHandler(IdleTaskApplicationIdle);
            // Needs CompanyContext.Initialize above to have succeeded, because it goes through
            // CompanyContext.Instance.
            Sage.Zenvato.BusinessLogic.CompanyContext.Instance.SessionTimer.LicenseSessionManagerTimerEvent += new System.EventHandler(HandleSessionTimerEvent);

            // Activate the Zenvato log file
            if (appType == APP_TYPE_ENUM.ZENVATO || appType == APP_TYPE_ENUM.SMARTPOSTING_SERVICE)
            {
                Sage.DALRONO.RALNONO.Framework.Common.ZenvatoLogFile.Instance.Activate();
            }

            //Override Read-Only Message Delegate to show Advisior Phone Number.
            OverrideZenvatoMsgBoxEvent.OverrideMessage += OverrideReadOnlyMsg;
        }

        public static void InitializeInstallationService(bool isProductActivated)
        {
            Sage.Zenvato.BusinessLogic.CompanyContext.InitializeInstallationService(isProductActivated);
        }

        #endregion

        #region Session Management

        /// <summary>
        /// Timer ticks while no company is open are ignored.
        /// </summary>
        private static void HandleSessionTimerEvent(object sender, System.EventArgs e)
        {
            if (Sage.Zenvato.BusinessLogic.CompanyContext.Instance.CompanyIsOpen)
            {
                CheckLogoutInfo();
            }
        }


        /// <summary>
        /// Returns true only when a logout was started. A message alone returns false, and any
        /// other action does nothing.
        /// </summary>
        public static bool CheckLogoutInfo()
        {
            UserLogoutInfo logoutInfo = Sage.Zenvato.BusinessLogic.CompanyContext.Instance.CurrentUser.GetUserLogoutInfo();
            bool retVal = false;

            switch (logoutInfo.LogoutAction)
            {
                case UserLogoutAction.ShowMessage:
                    ShowLogoutMessage(logoutInfo.LogoutMessage);
                    break;

                case UserLogoutAction.Logout:
                    LogoutCurrentUser();
                    retVal = true;
                    break;
            }

            return retVal;
        }

        private static void ShowLogoutMessage(string logoutMessage)
        {
            // An empty message shows nothing and does not flash the window.
            if (logoutMessage != string.Empty)
            {
                ApplicationSession.FlashWindow();
                // Runs on its own thread so the timer callback is not blocked while the box waits
                // for OK.
                System.Threading.Thread msgThread = new System.Threading.Thread(ApplicationSession.ShowLogoutMessageThreadProc);
                msgThread.Start(logoutMessage);
            }
        }

        private static void LogoutCurrentUser()
        {
            CloseCompany();
        }

        #endregion Session Management

        #region Advisor Setup

        public static CompanyContext CompanyContext
        {
            get { return CompanyContext.Instance; }
        }
        #endregion Advisor Setup
        /// <summary>
        /// The close is posted, not sent, so this returns before the company is closed and runs
        /// when the main window next handles messages. MainWindow must already be set.
        /// </summary>
        public static void CloseCompany()
        {
            //abort any current operations
            GlobalOptions.Instance.StandardOptions.RecordChangedWarning = false;
            // The warning is switched off first so an unsaved-record prompt cannot hold up the
            // queued close.
            Win32.PostMessage(ApplicationSession.MainWindow.Handle, ID_CLOSE_COMPANY, 0, 0);
        }

        public static void ForceCloseOfSageDriveSingleUser()
        {
            CloseCompany();
            // The close is already queued when this box appears, so the company may close while
            // the box is still open.
            ZenvatoMessageBox.Show(ApplicationSession.MainWindow, 0, ResourceManager.Instance.GetString("SageDrive.ForceTimeout.Message"), System.Windows.Forms.MessageBoxIcon.Information, MessageBoxExButtons.OK);
        }

        public static void CloseAndReopenCompany(int postMessageOnCompanyOpen, int postMessageLParam = 0)
        {
            //abort any current operations
            GlobalOptions.Instance.StandardOptions.RecordChangedWarning = false;
            // Both values travel packed into wParam through MakeLong, so each must fit in its
            // half.
            Win32.PostMessage(ApplicationSession.MainWindow.Handle, ID_CLOSE_OPEN_COMPANY, Sage.DALRONO.RALNONO.Framework.UI.Controls.Win32.MakeLong(postMessageLParam, postMessageOnCompanyOpen), 0);
        }

        public static void CloseApplication()
        {
            Win32.PostMessage(ApplicationSession.MainWindow.Handle, WM_CLOSE, 0, 0);
        }

        /// <summary>
        /// Thread entry point for ShowLogoutMessage. The argument must be the message string.
        /// </summary>
        public static void ShowLogoutMessageThreadProc(Object logoutMessage)
        {
            // By default, the main window will be the owning window of the popup message
            IWin32Window owningWindow = MainWindow;

            // Get the threadID of the Zenvato process for the main window
            int iProcessId = 0;
            Win32.GetWindowThreadProcessId((int)MainWindow.Handle, ref iProcessId);

            // Find any modal windows in that process
            IntPtr hwndModalWindow = GeneralInterop.FindModalWindowInProcess();
            // A modal dialog disables the main window, so the message is owned by the dialog
            // instead to keep it on top and usable.
            if (IntPtr.Zero != hwndModalWindow)
            {
                // If there was a modal window, it will disable the main window.  We want our message to be owned by it
                owningWindow = new NativeWindowWrapper(hwndModalWindow);
            }

            ZenvatoMessageBox.Show(owningWindow, 0, (string)logoutMessage, System.Windows.Forms.MessageBoxIcon.Warning, MessageBoxExButtons.OK);
        }

        //Get the focus on desktop and flash the main window until it appears or for a max of 3 seconds in order to ensure
        //the message doesn't appear out of context like right after a company closes or a Post process is completed.
        public static void FlashWindow()
        {
            // Nothing is flashed when the main window already has the foreground.
            if (Win32.GetForegroundWindow() != MainWindow.Handle)
            {
                Win32.FLASHWINFO flashInfo = new Win32.FLASHWINFO();

                flashInfo.cbSize = System.Convert.ToUInt32(Marshal.SizeOf(flashInfo));
                flashInfo.hwnd = MainWindow.Handle;
                flashInfo.dwFlags = Win32.FLASHW_ALL;
                // Three flashes, then the flashing stops by itself.
                flashInfo.uCount = 3;
                flashInfo.dwTimeout = 0;  // Use default cursor blink rate
                Win32.FlashWindowEx(ref flashInfo);
            }
        }

        public static void RefreshDashboard()
        {
            Win32.PostMessage(ApplicationSession.MainWindow.Handle, ID_REFRESH_DASHBOARD, 0, 0);
        }

        private static void IdleTaskApplicationIdle(object sender, IdleEventArgs e)
        {
            //at idle, periodically clean up
            if (m_DeadHandlersCounter == 10)
            {
                m_DeadHandlersCounter = 0;
                Sage.DALRONO.RALNONO.Framework.BusinessLogic.Entity.RemoveDeadStaticEventHandlers();
            }
            m_DeadHandlersCounter++;

            if (ShouldCloseApplication())
            {
                CloseApplication();
            }

            // Stays subscribed so the periodic checks keep running on later idle events.
            e.ContinueReceivingIdleEvents = true;
        }

        public static void OnApplicationIdle()
        {
            IdleTaskManager.Instance.OnIdle(null, null);
        }

        /// <summary>
        /// Returns true when the connections are already released or when the wait ends with them
        /// closed. Returns false if the user cancels or the time runs out.
        /// </summary>
        public static bool ReleaseDatabaseFiles(bool enforceDelay, bool showProgressDialog, bool allowCancel)
        {
            bool success = true;
            Sage.Zenvato.BusinessLogic.CompanyContext.ClearCachedConnections();

            // Now if connections are to be enforced to close and show progress, see if we need to wait
            if (enforceDelay && !Sage.Zenvato.BusinessLogic.CompanyContext.ConnectionsAreReleased)
            {
                success = false;

                // Collect, run finalizers, then collect again, so connection objects that are only
                // waiting for finalization let go of their handles before the wait starts.
                System.GC.Collect();
                System.GC.WaitForPendingFinalizers();
                System.GC.Collect();

                // Waits out what is left of the pooled connection lifetime. With a lifetime of 60
                // and 45 seconds since the last close, it waits 15. If 70 seconds have passed, it
                // falls back to 3.
                int delaySeconds = DbDefaults.POOLED_CONNECTION_LIFETIME - Sage.Zenvato.BusinessLogic.CompanyContext.SecondsSinceClosedADatabaseConnection;
                delaySeconds = (delaySeconds <= 0) ? RELEASE_CONNECTIONS_DELAY_INCREASE : delaySeconds;
                using (CloseDatabaseFilesWait closeFilesWaitDlg = new CloseDatabaseFilesWait())
                {
                    closeFilesWaitDlg.DelaySeconds = delaySeconds;

                    closeFilesWaitDlg.Cancelable = allowCancel;
                    if (allowCancel)
                    {
                        closeFilesWaitDlg.MaximumDelaySeconds = RELEASE_CONNECTIONS_DELAY_MAXIMUM;
                    }
                    else
                    {
                        closeFilesWaitDlg.MaximumDelaySeconds = RELEASE_CONNECTIONS_UNCANCELABLE_DELAY_MAXIMUM;
                    }

                    closeFilesWaitDlg.ProgressCompleted += new ProgressCompletedEventHandler(CompanyClosing_OnProgressCompleted);
                    closeFilesWaitDlg.TestDatabaseFilesClosed += new TestDatabaseFilesClosedEventHandler(CompanyClosing_TestDatabaseFiles);
                    closeFilesWaitDlg.HighProgressValue = RELEASE_CONNECTIONS_PROGRESS_MAXIMUM;
                    if (showProgressDialog)
                    {
                        success = ((closeFilesWaitDlg.ShowDialog(MainWindow)) == DialogResult.OK) ? true : false;
                        closeFilesWaitDlg.Close();
                        closeFilesWaitDlg.Dispose();
                    }
                    else
                    {
                        // Overrides the maximum set above: the hidden wait is always capped at 30
                        // seconds, whether or not it can be cancelled.
                        closeFilesWaitDlg.MaximumDelaySeconds = RELEASE_CONNECTIONS_INVISIBLE_MAXIMUM;
                        success = closeFilesWaitDlg.PerformHiddenDelay();
                    }
                }
            }

            return success;
        }

        public static void WaitForNonCancelableThreadTasks()
        {
            // Show indeterminate wait dialog box while the non-cancelable thread tasks finish
            if (ZenvatoThreadPool.Instance.HasNonCancelableThreadTasks)
            {
                using (IndeterminateWaitForProcesses progressDlg = new IndeterminateWaitForProcesses())
                {
                    progressDlg.IsProgressCompleted += new IsProgressCompletedEventHandler(CompanyCloseWaitDlg_IsProgressCompleted);
                    progressDlg.ShowDialog(MainWindow);
                }
            }
        }

        /// <summary>
        /// Polled by the wait dialog. It reports completion only when no non-cancelable tasks are
        /// left.
        /// </summary>
        private static void CompanyCloseWaitDlg_IsProgressCompleted(object sender, IsProgressCompletedEventArgs e)
        {
            if (!ZenvatoThreadPool.Instance.HasNonCancelableThreadTasks)
            {
                e.Completed = true;
            }
        }

        public static void SetMainWindowHandle(int handle)
        {
            s_mainWindow = new NativeWindowWrapper((IntPtr)handle);
        }

        /// <summary>
        /// Null until SetMainWindowHandle is called. The posting and flashing methods read its
        /// Handle, so they need it set first.
        /// </summary>
        public static System.Windows.Forms.IWin32Window MainWindow
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return s_mainWindow;}
        }

        /// <summary>
        /// Built on first use. The first element is the executable path, as returned by
        /// GetCommandLineArgs.
        /// </summary>
        public static ArrayList StartupParameters
        {
            get
            {
                if (startupParameters == null)
                {
                    startupParameters = new ArrayList(System.Environment.GetCommandLineArgs());
                }

                return startupParameters;
            }
        }

        private static void CompanyClosing_OnProgressCompleted(object sender, ProgressCompletedEventArgs e)
        {
            // The default is no extension, so the wait ends unless the check below grants more
            // time.
            e.IncreaseDelaySeconds = 0;

            // Can only increase the progress up to the TRUE maximum
            if (!Sage.Zenvato.BusinessLogic.CompanyContext.ConnectionsAreReleased
                && e.TotalElapsedDelay < RELEASE_CONNECTIONS_DELAY_MAXIMUM)
            {
                e.IncreaseDelaySeconds = RELEASE_CONNECTIONS_DELAY_INCREASE;
                e.Cancel = false;
            }
        }

        private static void CompanyClosing_TestDatabaseFiles(object sender, DatabaseFilesClosedEventArgs e)
        {
            e.DatabaseFilesClosed = Sage.Zenvato.BusinessLogic.CompanyContext.ConnectionsAreReleased;
        }

        /// <summary>
        /// Loops while a handler asks to retry. A general failure rebuilds the system databases at
        /// most once per call, because the helper clears recreateDB through ref.
        /// </summary>
        public static bool EnableDatabaseSecurity(string server, string dbn, string newPassword, string crystalUserId, string crystalPassword, string oldPassword)
        {
            bool retVal = false;
            bool retry = true;
            bool recreateDB = true;
            while (retry)
            {
                retry = false;

                try
                {
                    retVal = Sage.Zenvato.BusinessLogic.CompanyContext.Instance.GrantADOWriteAccess(server, dbn, newPassword, crystalUserId, crystalPassword, oldPassword);
                }
                catch (ConnectionRefusedException e)
                {
                    retry = ShowConnectionRefusedError(e, server, recreateDB);
                    if (e.Message.IndexOf("actively refused") <= 0) recreateDB = false;
                    if( !retry )
                    {
                        retVal = false;
                    }
                }
                catch (TableNotFoundException)
                {
                    retVal = false;
                }
                catch (Exception e)
                {
                    ConnectionRefusedHelper(ref recreateDB, ref retry, 0L, e.Message);
                    retVal = false;
                }
            }
            return retVal;
        }

        // Return 0 if the connection was valid
        // Return 2 if the user wants to blow out their local data
        public static int ValidateDatabaseConnection( string testGUID, string server, string dbn, string password, string keyTableName)
        {
            int returnValue = 0;
            bool retry = true;
            bool recreateDB = true;

            while (retry)
            {
                retry = false;

                try
                {
                    returnValue = Sage.Zenvato.BusinessLogic.CompanyContext.Instance.ValidateDBN( testGUID, server, dbn, password, keyTableName);
                }
                catch (ConnectionRefusedException e)
                {
                    retry = ShowConnectionRefusedError(e, server, recreateDB);
                    if (e.Message.IndexOf("actively refused") <= 0) recreateDB = false;
                    if (!retry)
                    {
                        returnValue = 2;
                    }
                }
                catch (TableNotFoundException)
                {
                    returnValue = 0;
                }
                catch (InvalidConnectionPasswordException)
                {
                    returnValue = 0;
                }
                catch (InvalidDNSException ) //DNS is invalid!
                {
                    returnValue = 0;
                }
                catch (Exception e)
                {
                    // The first general failure returns 0 with retry set if the rebuild succeeded.
                    // A later one returns 2.
                    returnValue = ConnectionRefusedHelper(ref recreateDB, ref retry, 0L, e.Message);
                }
            }

            return returnValue;
        }

        // return: True if the server connection should be retried
        //      False if we should nto retry the logon
        private static bool ShowConnectionRefusedError(ConnectionRefusedException e, string serverName, bool recreateDB)
        {
            bool retVal = false;
            if (e.Message.IndexOf("actively refused") > 0)
            {
                string msg = string.Format(ResourceManager.Instance.GetString("ConnectionRefusedByFirewallHelp"), serverName);
                DialogResult result = ZenvatoErrorBox.Show(null, 29902L, msg, System.Windows.Forms.MessageBoxIcon.Warning, MessageBoxExButtons.OKCancel | MessageBoxExButtons.YesNo | MessageBoxExButtons.Help);
                
                if (result == DialogResult.Retry)
                {
                    retVal = true;
                }
            }
            else
            {
                ConnectionRefusedHelper(ref recreateDB, ref retVal, 29901L, string.Empty);
            }
            return retVal;
        }

        /// <summary>
        /// Returns 0 after a rebuild attempt, with retry showing whether the rebuild ran. Returns 2
        /// once the rebuild has already been tried, after logging and showing help.
        /// </summary>
        private static int ConnectionRefusedHelper(ref bool recreateDB, ref bool retry, long helpID, string exceptionDetails)
        {
            int returnValue = 0;
            if (recreateDB)
            {
                bool recreateResult = false;
                // Blocks the UI thread until the batch file exits, so it runs under a wait cursor.
                recreateResult = UIHelper.CallWithWaitCursor(new Func<bool>(() => { return RecreateSystemDBs(); }));

                recreateDB = false;
                retry = recreateResult;
                // Don't retry the ConnectionRefused help: It will spawn a help loop!
            }
            else
            {
                Sage.DALRONO.RALNONO.Framework.Common.ZenvatoLogFile.Instance.Error(LogFile.LogCategory.General, ResourceManager.Instance.GetString("ConnectionRefusedHelp") + "\n" + exceptionDetails);

                ZenvatoErrorBox.Show(null, helpID, ResourceManager.Instance.GetString("ConnectionRefusedHelp"), MessageBoxIcon.Warning, MessageBoxExButtons.Help);
                returnValue = 2; // Allow the user to blow out their DB
            }
            return returnValue;
        }

        private static bool RecreateSystemDBs()
        {
            bool retVal = false;
            Process recreateDBService = null;
            try
            {
                ProcessStartInfo processStartInfo = new ProcessStartInfo();

                //NOTE on the Windows .BAT scheme
                //        Windows .BAT processes need to be run as going thru the Windows Command Interpreter
                //        The solution is to call the system Windows interpreter Process named 'CMD.EXE' with the .BAT path as the input filename.
                //          Process arguement "/c" tells CMD.exe to shortcut out the whole BAT file after completing
                //        BAT files and argument paths MUST be enclosed with quotes
                // NOTE: UseShellExecute MUST be FALSE to allow Input and Output REDIRECTION

                // Pickup common application data from environment in case it was moved to a different drive
                string filePath = System.Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + RECREATEDB_FILE_PATH;
                processStartInfo.FileName = "cmd.exe";
                processStartInfo.Arguments = "/c " + "\"" + filePath + "\"";
                processStartInfo.CreateNoWindow = true;
                processStartInfo.Verb = "runas";

                processStartInfo.UseShellExecute = false;
                processStartInfo.RedirectStandardInput = true;

                // command execute section
                recreateDBService = Process.Start(processStartInfo);

                // Closing stdin right away means any prompt in the batch file reads end of input
                // instead of waiting forever.
                recreateDBService.StandardInput.Close();
                recreateDBService.WaitForExit();

                // Success means the batch file ran to exit. Its exit code is not checked.
                retVal = true;
            }
            catch (Exception e)
            {
                Sage.DALRONO.RALNONO.Framework.Common.ZenvatoLogFile.Instance.Error(LogFile.LogCategory.General, "Error attempting to recreate the system DB: \n" + e.Message);
            }
            finally
            {
                if (recreateDBService != null)
                {
                    recreateDBService.Close();
                }
            }

            return retVal;
        }

        /// <summary>
        /// Loads each listed assembly from the executing assembly's folder and calls GetTypes to
        /// force its types to load. Each failure is ignored on its own, so one missing file does
        /// not stop the others.
        /// </summary>
        private static void LoadAssemblies()
        {
            string[] filenames =
            {
                "Sage.Zenvato.BusinessLogic.dll",
                "Sage.Zenvato.Common.dll",
                "Sage.Zenvato.DataAccess.dll",
                "Sage.Zenvato.DataTypes.dll",
                "Sage.Zenvato.UI.Controls.dll",
                "Sage.Zenvato.UI.dll",
                "Sage.SBD.ACS.Framework.BusinessLogic.dll",
                "Sage.SBD.ACS.Framework.Common.dll",
                "Sage.SBD.ACS.Framework.DataAccess.dll",
                "Sage.SBD.ACS.Framework.DataTypes.dll",
                "Sage.SBD.ACS.Framework.UI.Controls.dll",
                "Sage.SBD.ACS.Framework.UI.dll",
                "FarPoint.CalcEngine.dll",
                "FarPoint.Excel.dll",
                "FarPoint.PluginCalendar.WinForms.dll",
                "FarPoint.Win.dll",
                "FarPoint.Win.Spread.dll",
                "Pervasive.Data.SqlClient.dll",
                "Sage.Zenvato.UI.XmlSerializers.dll",
				"Sage.Zenvato.Domain.dll",
				"Sage.Zenvato.Syek.dll"
            };
            try
            {
                FileInfo fi = new FileInfo(System.Reflection.Assembly.GetExecutingAssembly().Location);
                String path = fi.DirectoryName;
                for (int i = 0; i < filenames.Length; i++)
                {
                    try
                    {
                        System.Reflection.Assembly.LoadFile(path + @"\" + filenames[i]).GetTypes();
                    }
                    catch (Exception)
                    {
                        //ignore exceptions
                    }
                }
            }
            catch (Exception)
            {
                //ignore exceptions
            }
        }

        /// <summary>
        /// Runs steps 1 through 7 once each, in order. Each step swallows its own exceptions so the
        /// later steps still run. Steps 3 to 5 do nothing, and step 8 sets flag to -1, which ends
        /// the loop.
        /// </summary>
        public static void LaunchWarmStart()
        {
            int flag = 0;
            while (flag >= 0)
            {
                flag++;
                try
                {
                    switch (flag)
                    {
                        case 1:
                            LoadAssemblies();
                            break;

                        case 2:
                            Sage.Zenvato.DataAccess.PervasiveDbManager.LaunchWarmStart();
                            break;

                        case 6:
                            // These are created only for the side effect of loading and
                            // initializing their types. The instances are thrown away.
                            new Form();
                            break;

                        case 7:
                            new FarPoint.Win.Spread.SpreadView();
                            break;

                        case 3:
                        case 4:
                        case 5:
                            break;

                        default:
                            flag = -1;
                            break;

                    }
                }
                catch (Exception)
                {
                    //ignore exceptions
                }
            }
        }

        #region Application Type Concerns - eg. System vs. Dealer vs. Company
        public static void OverrideReadOnlyMsg(object sender, OverrideZenvatoMsgBoxEventArgs e)
        {
            bool internalHelp = e.ShowHelp;
            e.Message = OverrideReadOnlyMsg(e.Message, ref internalHelp);
            e.ShowHelp = internalHelp;
        }

        /// <summary>
        /// Only the stored read-only resource message is replaced. The leading "|" is removed for
        /// the case-insensitive comparison only, and a message that does not match is returned
        /// exactly as passed in.
        /// </summary>
        public static string OverrideReadOnlyMsg(string currentMsg, ref bool showHelp)
        {
            var message = currentMsg;
            //If company is opened as read-only then override the message box that says "Compmay has been opened as read-only..."
            if (CompanyContext.CompanyIsOpen && Sage.Zenvato.BusinessLogic.Company.UserOpenedReadOnly)
            {
                if (currentMsg.StartsWith("|"))
                {
                    currentMsg = currentMsg.Substring(1);
                }

                string readOnlyMessageFromResources = ResourceManager.Instance.GetString("17780");
                if (string.Equals(currentMsg, readOnlyMessageFromResources, StringComparison.InvariantCultureIgnoreCase))
                {
                    string advisorPhoneNumber = ContactIni.ReadValue(ContactIni.ContactIniKeyEnum.ContactInfoTollFreeSupport);
                    message = string.Format(
                        ResourceManager.Instance.GetString("Company.Generic.ReadOnlyMessage"),
                        advisorPhoneNumber);
                    //suppress "More About Errors in Zenvato" when showing customized message
                    showHelp = false;
                }
            }
            return message;
        }

        private static bool ShouldCloseApplication()
        {
            bool toClose = false;
            try
            {
                //Note: If company opened then Logout action is handled in main window.
                //      It must wait until modal msgbox/dlg closed

                //Check to close application only when company opened is not open.
                bool bCompanyOpened = Sage.Zenvato.BusinessLogic.CompanyContext.Instance.CompanyIsOpen;
                // Only cloud-hosted sessions with no open company are closed from here. With a
                // company open, the main window handles logout.
                bool bCloudHosted = Sage.Zenvato.Common.FlavorManager.FeatureEnabled("Cloud Hosted");

                //Check to close application at most once every minute.
                bool bCheckOK = (Math.Abs((System.DateTime.Now - m_lastCheckRefresh).TotalSeconds) >= CLOSE_APP_CHECK_WINDOW);

                if (bCloudHosted && !bCompanyOpened && bCheckOK)
                {
                    // Updated before the setting is read, so a failing read is also retried only
                    // after a minute.
                    m_lastCheckRefresh = System.DateTime.Now;

                    //Check the window to close application or show close notification
                    EnvironmentSetting envSetting = new EnvironmentSetting(LOGOUT_ENVSETTING_CATEGORY, APPCLOSETIME_ENVSETTING_KEY);
                    if (envSetting.DateTimeValue != null)
                    {
                        var lastValidLogoutTime = (System.DateTime)envSetting.DateTimeValue;
                        //Check window opens after date lastLogoutTime.
                        if (lastValidLogoutTime != System.DateTime.MinValue)
                        {
                            // The window starts 60 seconds early. A stored time of 10:05:00 is
                            // tested from 10:04:00, with a 60-second action timeout.
                            lastValidLogoutTime = lastValidLogoutTime.AddSeconds(-CLOSE_APP_CHECK_WINDOW);
                        }
                        //Close action expires in 60 secs after the message displayed.
                        uint actionTimeout = CLOSE_APP_CHECK_WINDOW;

                        //Check Now to see if close window time elapsed or not
                        toClose = DatabaseContextDLO.TimeWindowHitTest(DatabaseContextDLO.GlobalServerLocalDateTimeExtrapolated, lastValidLogoutTime, actionTimeout);
                    }
                }
            }
            catch (Exception e)
            {
                Sage.DALRONO.RALNONO.Framework.Common.ZenvatoLogFile.Instance.Error(LogFile.LogCategory.Session, "Error attempting to check whether the application should be closed: \n" + e.Message);
            }
            return toClose;
        }

        private static APP_TYPE_ENUM s_appType = APP_TYPE_ENUM.ZENVATO;
        #endregion Application Type Concerns - eg. System vs. Dealer vs. Company
    }
}
