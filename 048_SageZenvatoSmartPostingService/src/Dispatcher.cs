/*
 * Runs the service's scheduling loop. It repeatedly asks the status store for the next company
 * that has work, maps that company's path to a local folder, and hands it to the posting thread
 * through the shared PostingContext. While posting runs, it polls for stop requests, then records
 * the outcome. Start must run on the thread that built the singleton. That thread starts the
 * posting thread, waits for it to finish initialising, opens the global database context, and only
 * then starts the stop-request and dispatcher threads. Heartbeat counters are written to the state
 * file throughout, so other processes can tell the dispatcher is alive.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.ServiceProcess;
using System.Text.RegularExpressions;
using System.Threading;
using System.Xml.Serialization;
using Sage.Zenvato.BusinessLogic;
using Sage.Zenvato.BusinessLogic.Diagnostic;
using Sage.Zenvato.BusinessLogic.SmartPosting;
using Sage.Zenvato.Common;
using Sage.Zenvato.DataAccess;
using Sage.Zenvato.InterOp.Managed;
using Sage.Zenvato.SmartPostingInterop;
using Sage.DALRONO.RALNONO.Framework.DataAccess;
using Sage.DALRONO.RALNONO.Framework.DataTypes;

namespace Sage.Zenvato.SmartPostingService
{
    /// <summary>
    /// Used only through the Instance singleton. Its constructor stores database-engine thread data
    /// that the posting thread reuses, so it must run on the thread that owns the database
    /// workspaces.
    /// </summary>
    internal class Dispatcher
    {



        #region private members
        /// <summary>
        /// Base sleep tick in milliseconds; the other interval constants count ticks of this size,
        /// so CYCLE_INTERVAL 3 gives a 300 ms polling step.
        /// </summary>
        private const int INTERVAL_UNIT = 100;
        private const int CYCLE_INTERVAL = 3;
        /// <summary>
        /// SleepWHeartbeat(30) gives 30 × 100 ms = 3 s after a handled error; UIAbort doubles this
        /// to 60 one-second waits for the service to leave its Starting state.
        /// </summary>
        private const int ERROR_TIMEOUT_INTERVAL = 30; // *100
        /// <summary>
        /// Sixty sleeps of 500 ms each, so UIAbort waits 30 s after asking the service to stop.
        /// </summary>
        private const int WAIT_LOOP = 60;   // for waiting 30 sec
        /// <summary>
        /// Minimum gap in milliseconds between two dispatcher heartbeat increments; Start replaces
        /// it with the ServerHeartbeatInterval setting.
        /// </summary>
        private const int INIT_HEARTBEAT_INTERVAL = 9800;
        private const int CLIENT_HEARTBEAT_DEFAULT_INTERVAL = 10000;
        /// <summary>
        /// Read in milliseconds and divided by 1000 in ThreadProc, so the throttle value passed to
        /// the status query is whole seconds (1000 → 1, 2500 → 2).
        /// </summary>
        private const int THROTTLE_SLEEP_DEFAULT = 1000;
        private const string HEARTBEAT_INTERVAL_KEY = "ServerHeartbeatInterval";
        private const string CLIENT_HEARTBEAT_INTERVAL_KEY = "ClientHeartbeatInterval";
        private const string THROTTLE_SLEEP_KEY = "ThrottleSleep";
        /// <summary>
        /// Compared against the time since m_lastHeartBeat, so a value just under the client's 10 s
        /// default produces a heartbeat before the client's interval runs out.
        /// </summary>
        private int m_heartbeatInterval = INIT_HEARTBEAT_INTERVAL;
        /// <summary>
        /// Static so WriteHeartBeat logs only when save success flips, not on every failed write.
        /// </summary>
        private static bool m_lastSaveSuccessful = true;

        #endregion

        /// <summary>
        /// Set by Stop; ends the dispatcher loop after the current pass and makes CheckStopCompany
        /// stop any company being posted.
        /// </summary>
        protected bool m_stopService;
        protected PostingContext m_context;
        protected Thread m_dispatcherThread;
        /// <summary>
        /// Time of the last heartbeat that was written successfully; GenerateHeartBeat compares it
        /// with m_heartbeatInterval.
        /// </summary>
        protected DateTime m_lastHeartBeat;
        protected int m_clientHBInterval;



        #region public members

        /// <summary>
        /// The dispatcher thread is only created here; Start launches it after the posting thread
        /// has reported initialisation.
        /// </summary>
        public Dispatcher()
        {
            m_dispatcherThread = new Thread(new ThreadStart(ThreadProc));
            m_dispatcherThread.Name = "Dispacther Thread";
            
            // The order of thread creation and initialization is 
            // very important! DO NOT MODIFY!
            m_context = new PostingContext();
            // The instance is not kept here because the PostingThread constructor assigns itself
            // to m_context.PostingThread.
            new PostingThread(m_context);

            // In the current implementation
            // the Dispatcher thread is running in
            // the main thread context (the thread
            // that owns all of the DbWorkspaces from DbManager), and
            // since we are using DHOs  to access the DBOs
            // directly from the context of the
            // call (on the main thread), we needed to store
            // the context of the current (main) thread in TLS
            // for the native DBOFactory; 
            // 
            // Additionally,  since the PostingThread is going to be
            // running SmartPosting,
            // it is also font that this thread share the same context 
            // i.e. let push the same context to SmartPosting code 
            // using the GetDBEngineThreadData()/SetDBEngineThreadData
            // so that SmartPost will not try to get a new context off
            // of the Framework (which will block posting for this case,
            // preventing the serivce to post as soon as it should).

            SmartPostingInterop.SmartPostingInterop.StoreDBEngineThreadData();
        }

        /// <summary>
        /// Created lazily on first access, so the first caller's thread is the one whose
        /// database-engine thread data gets stored.
        /// </summary>
        public static Dispatcher Instance
        {
            get
            {
                if(ms_instance == null)
                {
                    ms_instance = new Dispatcher();
                }
                return ms_instance;
            }
        }
  
        /// <summary>
        /// Null until Start has opened it after successful initialisation; Stop closes it only when
        /// it is non-null.
        /// </summary>
        public static DbOperationContext GlobalDBOContext
        {
            get
            {
                return ms_globalDBOContext;
            }
        }

        /// <summary>
        /// Start the dispatcher thread.
        /// </summary>
        public bool Start()
        {
            // Returns true only when the posting thread initialised and no UI was caught during
            // startup. Exceptions are logged and rethrown, so callers see both a false result and
            // thrown errors.
            bool bStarted = false;

            try
            {
                UIHandler.InstallHook("Service");

                // Set a day back so the first GenerateHeartBeat call is already past any interval
                // and writes at once.
                m_lastHeartBeat = DateTime.Now.AddDays(-1);


                m_context.IsPAWInitialized = false;
                // The posting thread sets PAWInitializedEvent on each init failure branch as well
                // as on success, so this wait returns in those cases. IsPAWInitialized then tells
                // which one happened.
                m_context.StartPostingThread();
                m_context.PAWInitializedEvent.WaitOne();
                if (m_context.IsPAWInitialized)
                {
                    m_heartbeatInterval = Program.GetAppSettingInt(HEARTBEAT_INTERVAL_KEY, INIT_HEARTBEAT_INTERVAL);
                    m_clientHBInterval = Program.GetAppSettingInt(CLIENT_HEARTBEAT_INTERVAL_KEY,CLIENT_HEARTBEAT_DEFAULT_INTERVAL);
                    WriteClientHBInterval(m_clientHBInterval); // first time so that UI can get the HB Interval to use
                    ms_globalDBOContext = GetGlobalDBOContext(); // must happen after DB manager has been initialized
                    // The stop-request thread is attached to the context before the dispatcher
                    // thread starts, because GetNextCompany and ThreadProc's finally block use
                    // m_context.StopRequestThread.
                    StopRequestThread oStopThread = new StopRequestThread(m_context);
                    m_context.StopRequestThread = oStopThread;
                    oStopThread.TheThread.Start();
                    m_dispatcherThread.Start();
                    GenerateHeartBeat();    // start it off 10 sec before
                    // When UI was caught during startup, the threads are already running but Start
                    // still reports false.
                    if (!UIHandler.CaughtUI)
                    {
                        Program.Log("Service started.");
                        bStarted = true;
                    }
                }

            }
            catch (Exception e)
            {
                Program.LogError("Unhandled exception in starting service: {0}.", e.ToString());

                throw;
            }
            return bStarted;
        }


        /// <summary>
        /// Abort the operation, that is, inform the UI
        /// that the operation should be stopped immediatly.
        /// </summary>
        public void UIAbort(string name, IntPtr problemWindow)
        {
            // Called when UI shows up during an operation; name "Posting" selects the
            // company-specific message. Error info is saved only when a company record is set and
            // SmartPosting reports an error journal of 0 or more; negative values mean no journal.
            m_context.PostingInfo.ErrorJournal = SmartPostingInterop.SmartPostingInterop.GetErrorJournal();

            string sLogMessage;
            if (name == "Posting" && m_context.PostingInfo.ErrorJournal >= 0)
            {
                sLogMessage = "\r\n\r\nThe SmartPosting service encountered an error while posting transactions for the last opened company. \r\nThe service is stopping and will restart again automatically; however, SmartPosting will remain stopped for the company that caused the error.\r\nPlease post all pending transactions manually for the company that caused the error and restart SmartPosting.\r\nYou may see one or more errors after this message until the service is restarted. You can ignore these messages.\r\n\r\n";
            }
            else
            {
                sLogMessage = "\r\n\r\nThe SmartPosting service encountered an error. \r\nThe service is stopping and will restart again automatically.\r\nYou may see one or more errors after this message until the service is restarted. You can ignore these messages.\r\n\r\n";
            }

            Program.LogError(sLogMessage);
            // Writes a zero dispatcher heartbeat so readers of the state file see the dispatcher
            // as stopped before the service goes down.
            StopHeartBeat();

            try
            {
                if (m_context.RecordNumber > 0 && m_context.PostingInfo.ErrorJournal >= 0)
                {
                    Program.LogError("Posting error encountered!");
                    Program.LogError("Company Path: {0}", m_context.CompanyPath);
                    Program.LogError("Error Journal: {0}", m_context.PostingInfo.ErrorJournal);

                    SmartPostingStatus.UpdateErrorInfo(GlobalDBOContext, m_context.RecordNumber, m_context.PostingInfo.ErrorJournal);
                }

            }
            catch (Exception ex)
            {
                Program.LogError("Error updating status file - {0}", ex.Message);
            }

            // wait for Starting to be finalized for the next test
            int timer = 0;
            // Polls once a second for up to 60 s while the service is still starting, since
            // stopping it through the service controller in that state is avoided here.
            while (SmartPostingService.Instance != null && SmartPostingService.Instance.Starting && timer < ERROR_TIMEOUT_INTERVAL * 2)
            {
                Thread.Sleep(1000);
                ++timer;
            }

            // If startup never finished, the process is killed; otherwise the service is stopped
            // through the service controller, which runs the normal Stop path.
            if (SmartPostingService.Instance != null && SmartPostingService.Instance.Starting)
            {
                Process.GetCurrentProcess().Kill(); // try to exit as quickly as possible
            }
            else
            {
                ServiceController sc = new ServiceController(SmartPostingService.s_serviceName);
                sc.Stop();
            }

            // wait a bit before publishing the message and allow the service to be shutdown first
            timer = 0;
            // Blocks this thread for 30 s so the shutdown can happen before control returns to the
            // caller.
            while (timer < WAIT_LOOP)
            {
                Thread.Sleep(500);
                ++timer;
            }
        }

        /// <summary>
        /// Stops the dispatcher thread.
        /// </summary>
        public void Stop()
        {
            // Sets the stop flag through Instance, waits for the dispatcher thread to end, writes
            // a zero heartbeat and closes the global context. The final log line is written even
            // when an exception is rethrown.
            try
            {
                Program.Log("Service is stopping...");
                Instance.m_stopService = true;

                // Join happens only when ThreadState equals one of these exact values; for other
                // values, such as an unstarted or finished thread, the join is skipped.
                switch (m_dispatcherThread.ThreadState)
                {
                    case System.Threading.ThreadState.Running:
                    case System.Threading.ThreadState.StopRequested:
                    case System.Threading.ThreadState.SuspendRequested:
                    case System.Threading.ThreadState.Background:
                    case System.Threading.ThreadState.WaitSleepJoin:
                    case System.Threading.ThreadState.Suspended:
                    case System.Threading.ThreadState.AbortRequested:
                        m_dispatcherThread.Join();
                        break;
                }
                StopHeartBeat();
                // Null when Start never reached initialisation, for example when posting-thread
                // setup failed.
                if (GlobalDBOContext != null)
                {
                    GlobalDBOContext.Close();
                }

            }
            catch (Exception e)
            {
                Program.LogError("Unhandled exception in stopping service: {0}.", e.ToString());
                throw;
            }
            finally
            {
                Program.Log("####### Service stopped. #######");
            }
        }

        #endregion





        #region protected virtual methods
        /// <summary>
        /// One pass takes the next company, signals the posting thread, then polls every 300 ms
        /// until PostingFinishedEvent is set. Handled errors pause the loop for 3 s; translated
        /// plain DatabaseException errors kill the process. On exit, the finally block tells the
        /// posting and stop-request threads to end and joins them.
        /// </summary>
        protected void ThreadProc()
        {
           SmartPostingStatusDHO dhoStatus;

            try
            {
                Program.Log("Dispatcher thread started.");
                UIHandler.InstallHook("Dispatcher");

                GenerateHeartBeat();    // start it off 10 sec before
                dhoStatus = new SmartPostingStatusDHO();


                // This is a temporary solution to throttle the service.
                int throttleSleep;

                // Integer division converts the millisecond setting to whole seconds for the
                // status query.
                throttleSleep = Program.GetAppSettingInt(THROTTLE_SLEEP_KEY, THROTTLE_SLEEP_DEFAULT) / 1000;

                do
                {
                    try
                    {
                        // Returns false both when no company has work and when the found record
                        // was deleted as an orphan.
                        if (GetNextCompany(ref dhoStatus, throttleSleep))
                        {
                            Program.Log("Found a company. Path={0}.", dhoStatus.CompanyPath);
                            // Records the scan time before posting so the status store can see the
                            // company was picked up.
                            SmartPostingStatus.UpdateLastScanTime(GlobalDBOContext, dhoStatus.RecordNumber);
                            InitPostingContext(m_context, dhoStatus);
                            StartPosting(m_context);

                            bool bDone = false;

                            do
                            {
                                // While posting runs, each 300 ms step first checks for a stop,
                                // backup, takeover or reset request in the status store, or for a
                                // service stop.
                                if (CheckStopCompany(m_context.RecordNumber))
                                {
                                    StopCompany(m_context);
                                }
                                else
                                {
                                    // Three 100 ms sleeps with a heartbeat check after each, so
                                    // heartbeats keep coming while posting is long.
                                    for (int i = 0; i < CYCLE_INTERVAL; ++i)
                                    {
                                        Thread.Sleep(INTERVAL_UNIT);
                                        GenerateHeartBeat();
                                    }
                                }
                                // A zero timeout makes this a non-blocking check of whether the
                                // posting thread has set PostingFinishedEvent.
                                bDone = WaitForPostingFinished(m_context, 0);
                            } while (!bDone);
                            // Clears the in-process id so the stop-request thread no longer treats
                            // this company as being posted.
                            m_context.StopRequestThread.IdCompanyInprocess = 0;
                            UpdateProgress(m_context);
                        }
                        else
                        {
                            // No company to post; idle for 300 ms with heartbeats before asking
                            // again.
                            SleepWHeartbeat(CYCLE_INTERVAL);
                        }
                    }
                    catch (Exception e)
                    {
                        Program.LogError("Handled exception in dispatcher thread: {0}.", e.ToString());
                        // Pauses 3 s. Then, if the database manager translates the exception to
                        // exactly DatabaseException rather than a subclass, the process is killed.
                        SleepWHeartbeat(ERROR_TIMEOUT_INTERVAL);

                        //If this a PervasiveException, the service should shutdown and restart
                        if (DbManager.Instance.TranslateDatabaseException(e).GetType() == typeof(DatabaseException))
                        {
                            Program.LogError("Pervasive error detected - shutting down service.");
                            Process.GetCurrentProcess().Kill(); // try to exit as quickly as possible
                        }
                    }
                } while (!m_stopService);

            }
            catch (Exception e)
            {
                // Thread aborts and errors after UI was caught are rethrown without the log line.
                if (!(e is ThreadAbortException) && !UIHandler.CaughtUI)
                {
                    Program.LogError("Unhandled exception in dispatcher service: {0}.", e.ToString());
                }

                throw;
            }
            finally
            {
                // The terminate event is manual-reset, so the posting thread sees it on its next
                // wait even if it is busy posting now.
                m_context.TerminatePostingThreadEvent.Set();
                m_context.StopRequestThread.TerminateThread = true;
   
             
                // Both joins wait without a timeout, so this thread ends only after both worker
                // threads have returned.
                m_context.StopRequestThread.TheThread.Join();
                m_context.PostingThread.TheThread.Join();

                Program.Log("Dispatcher thread was terminated.");
            } // try loop
        }

        /// <summary>
        /// Returns true when PostingFinishedEvent is set within msTimeout milliseconds; the event
        /// stays set until InitPostingContext resets it.
        /// </summary>
        protected static bool WaitForPostingFinished(PostingContext context, int msTimeout)
        {
            return context.PostingFinishedEvent.WaitOne(msTimeout, false);
        }

        /// <summary>
        /// Asks SmartPosting to stop, then waits up to 10 s. The stopped status is written only if
        /// posting finished in that time; otherwise the dispatcher's next poll calls this again.
        /// </summary>
        protected static void StopCompany(PostingContext context)
        {
            context.StopPosting();

            //record status in db
            if (WaitForPostingFinished(context, 10*1000))
                SmartPostingStatus.UpdateStoppedStatus(GlobalDBOContext, context.RecordNumber);
        }

        /// <summary>
        /// When the service is not stopping, reads the company's status from the database; the four
        /// request statuses listed are the ones that count as a stop.
        /// </summary>
        protected bool CheckStopCompany(int recordNumber)
        {
            bool bRet = false;

            if (!m_stopService)
            {
                SmartPostingStatus.StatusEnum status = SmartPostingStatus.GetStatus(GlobalDBOContext, recordNumber);

                if (status == SmartPostingStatus.StatusEnum.StopRequested ||
                    status == SmartPostingStatus.StatusEnum.BackupRequested ||
                    status == SmartPostingStatus.StatusEnum.TakeoverRequested ||
                    status == SmartPostingStatus.StatusEnum.DbResetRequested)
                    bRet = true;
            }
            else
            {
                bRet = true; // stop company as well when service is stopping
            }

            return bRet;
        }

        /// <summary>
        /// Must run before StartPosting. It resets PostingFinishedEvent so the dispatcher's polling
        /// cannot see the previous company's finish signal.
        /// </summary>
        protected void InitPostingContext(PostingContext context, SmartPostingStatusDHO dho)
        {
            String sCompanyPath;
            sCompanyPath = UNCPathToLocalPath(dho.CompanyPath);
            Program.Log("Local path for company is: {0}", sCompanyPath);

            context.CompanyPath = sCompanyPath;
            context.RecordNumber = dho.RecordNumber;
            context.LastInsertTime = dho.InsertTime;
            context.PostingFinishedEvent.Reset();
        }

        /// <summary>
        /// Adds a trailing backslash if needed, then replaces a leading "\\server\" with the given
        /// name. For example, "\\OLD\Share" with "NEW" becomes "\\OLD\Share\" and then
        /// "\\NEW\Share\". Paths without a leading double backslash are returned unchanged apart
        /// from the added backslash.
        /// </summary>
        protected string ReplaceServerName(string targetPath, string serverName)
        {
            string tmpPath = targetPath;
            if (tmpPath.Substring(tmpPath.Length - 1) != "\\")
            {
                tmpPath = tmpPath + "\\";
            }
            return Regex.Replace(tmpPath, @"^\s*\\\\[^\\]*\\", @"\\" + serverName + @"\", RegexOptions.IgnoreCase);
        }

        // this is to handle the case where the job was created
        // on one machine and service is running on
        // a different machine with the same share name
        protected string UNCPathToLocalPathIgnoringServerName(string uncPath)
        {
            string result = String.Empty;
            // Both the job's path and each share's string form are rewritten to this machine's
            // host name, so a path recorded on another machine matches a local share of the same
            // name.
            string hostName = Dns.GetHostName();
            string tmpUNCPath = this.ReplaceServerName(uncPath, hostName);

            // Only file-system shares are compared. The loop does not stop on a match, so a later
            // matching share overwrites an earlier result.
            ShareCollection shareCollection = new ShareCollection();
            foreach (Share share in shareCollection)
            {
                if (share.IsFileSystem == true)
                {
                    string tmpPath = ReplaceServerName(share.ToString(), hostName);
                    tmpPath = Regex.Escape(tmpPath);
                    if (Regex.IsMatch(tmpUNCPath, tmpPath, RegexOptions.IgnoreCase))
                    {
                        string localPath = share.Path;
                        if (!localPath.EndsWith(@"\"))
                        {
                            localPath = localPath + @"\";
                        }
                        // Replaces the matched share prefix with the share's local folder plus a
                        // backslash; the result stays empty if no share matched.
                        result = Regex.Replace(tmpUNCPath, tmpPath, localPath, RegexOptions.IgnoreCase);
                    }
                }
            }
            return result;
        }

        protected string UNCPathToLocalPath(string uncPath)
        {
            // A null or empty path is reported as an invalid company path instead of being looked
            // up.
            if (uncPath == null || uncPath.Length == 0)
            {
                throw new ApplicationException("Invalid company path: " + uncPath);
            }

            // Any drive-letter-and-colon sequence anywhere in the string means the path is treated
            // as local and returned as is.
            if (Regex.IsMatch(uncPath, @"[a-zA-Z]:"))
            {
                return uncPath;
            }

            string result;
            result = String.Empty;

            // Each file-system share's string form, plus a backslash, is escaped and searched for
            // without regard to case. The last share that matches gives the result.
            ShareCollection shareCollection = new ShareCollection();
            foreach (Share share in shareCollection)
            {
                if (share.IsFileSystem == true)
                {
                    // make sure the share has a trailing '\' as well.
                    string tmpPath = share.ToString() + @"\";

                    // We must escape the backslashes, since '\' is a
                    // special character in a regular expression.
                    tmpPath = Regex.Escape(tmpPath);
                    if (Regex.IsMatch(uncPath, tmpPath, RegexOptions.IgnoreCase))
                    {
                        string localPath;

                        localPath = share.Path;

                        if (!localPath.EndsWith(@"\"))
                        {
                            localPath = localPath + @"\";
                        }

                        // The matched text is replaced by the share's local folder ending in a
                        // backslash, so the rest of the company path stays attached after it.
                        result = Regex.Replace(uncPath, tmpPath, localPath, RegexOptions.IgnoreCase);

                    }
                }
            }

            // Handle the case where the company comes from a server with a different name typically
            if (String.Empty == result)
            {
                // Falls back to matching with the server name ignored; if that also fails, an
                // empty string is returned.
                result = UNCPathToLocalPathIgnoringServerName(uncPath);
            }

            return result;
        }

        /// <summary>
        /// StartPostingEvent is auto-reset, so each Set releases exactly one DoPosting run on the
        /// posting thread.
        /// </summary>
        protected static void StartPosting(PostingContext context)
        {
            context.StartPostingEvent.Set();
        }

        /// <summary>
        /// Stores the posted count for every finish reason, then acts on the reason. Reasons
        /// without a case here, such as an unopenable company or an unknown error, only get the
        /// count.
        /// </summary>
        protected void UpdateProgress(PostingContext context)
        {
            SmartPostingStatus.UpdatePostedCount(GlobalDBOContext, context.RecordNumber, context.PostingInfo.PostedCount);

            switch (context.PostingInfo.ReasonForFinish)
            {
                default:
                    return;

                case SmartPostingInterop.PostingInfo.ReasonForFinishEnum.PostedAll:
                    {
                        // After a full post, the status store gets the insert time captured when
                        // the company was picked up, together with the context's single-user
                        // access object.
                        SmartPostingStatus.UpdateInsertTime(GlobalDBOContext, context.SUA, context.RecordNumber, System.DateTime.MinValue, context.LastInsertTime);
                    }
                    break;

                case SmartPostingInterop.PostingInfo.ReasonForFinishEnum.ErrorEncountered:
                    Program.LogError("Posting error encountered!");
                    Program.LogError("Company Path: {0}", context.CompanyPath);
                    Program.LogError("Error Journal: {0}", context.PostingInfo.ErrorJournal);

                    SmartPostingStatus.UpdateErrorInfo(GlobalDBOContext, context.RecordNumber, context.PostingInfo.ErrorJournal);

                    break;

                case SmartPostingInterop.PostingInfo.ReasonForFinishEnum.BackupRequested:
                case SmartPostingInterop.PostingInfo.ReasonForFinishEnum.StopRequested:
                    break;

                // A database-reset finish deletes the company's status record.
                case SmartPostingInterop.PostingInfo.ReasonForFinishEnum.DbResetRequested:
                    {
                        Program.Log("Removed orphan record: {0} (Company no longer using SmartPosting)", context.CompanyPath);
                        SmartPostingStatus.DeleteSPRecord(GlobalDBOContext, context.RecordNumber);
                    } break;
            }
        }

        /// <summary>
        /// A company is an orphan when its folder is missing, or when the folder's creation time as
        /// a 32-bit time value differs from the one stored in the record.
        /// </summary>
        protected bool IsOrphan(ref SmartPostingStatusDHO dho)
        {
            bool bOrphan = false;

            DirectoryInfo companyInfo = new DirectoryInfo(UNCPathToLocalPath(dho.CompanyPath));
            if (!companyInfo.Exists)
            {
                // company file doesn't exist. Probably a company on a floppy or
                // in a restored directory.
                bOrphan = true;
            }
            else
            {
                DateTime creationTimeUtc = companyInfo.CreationTimeUtc;
                uint time32 = TimeUtility.DateTime2time32_t(creationTimeUtc);
                if (time32 != dho.FolderCreationTime)
                {
                    // Company has been recreated since we last looked at it.
                    bOrphan = true;
                }
            }
            return bOrphan;
        }

        // In the original version of this code, this meth set the posting status = 'running'. 
        // I believe this was a mistake, and that the UPDATE was removed because
        // SmartPosting code itself updates status=running when it posts the
        // first record. -- this is true for 3.0 target, but still slid of the original status when
        // posting not necessary for backsync
        protected bool GetNextCompany(ref SmartPostingStatusDHO dho, int throttleSleep)
        {
            bool result = false;

            // Holds the stop-request thread's lock so that the pick, the orphan delete and the
            // in-process id change are seen by that thread as a single step.
            lock (m_context.StopRequestThread.SyncLock)
            {
                SmartPostingStatus.GetNextCompanyForPosting(GlobalDBOContext, ref dho, throttleSleep);
                // Record number 0 means the query found no company, so the orphan check runs only
                // for a real record.
                if (dho.RecordNumber > 0 && IsOrphan(ref dho))
                {
                    // delete record and check again
                    SmartPostingStatus.DeleteSPRecord(GlobalDBOContext, dho.RecordNumber);
                    Program.Log("Removed orphan record: {0}", dho.CompanyPath);
                    // Zeroing the record makes this call return false; the next loop pass queries
                    // again.
                    dho.RecordNumber = 0;
                }
                // Also set to 0 when nothing was found, so the stop-request thread never holds a
                // stale company id.
                m_context.StopRequestThread.IdCompanyInprocess = dho.RecordNumber;
                result = dho.RecordNumber > 0;
            }
            return result;
        }

        protected DbOperationContext GetGlobalDBOContext()
        {
            // Must be called after the database manager is initialised; Start calls it only after
            // the posting thread reports success.
            return DbManager.Instance.GetOperationContext(true,"SYSTEM");
        }

        /// <summary>
        /// Sleeps interval ticks of 100 ms with a heartbeat check after each; for example, 30 gives
        /// 3 s.
        /// </summary>
        private void SleepWHeartbeat(int interval)
        {
            for (int i = 0; i < interval; ++i)
            {
                Thread.Sleep(INTERVAL_UNIT);
                GenerateHeartBeat();
            }
        }

        private void GenerateHeartBeat()
        {
            DateTime now = DateTime.Now;
            // Example: with the 9800 ms default and the last write 10 s ago, the counter
            // increments and a write is attempted. Only a successful write moves m_lastHeartBeat,
            // so a failed write is retried on the next call.
            if ((now - m_lastHeartBeat).TotalMilliseconds >= m_heartbeatInterval)
            {
                m_context.GenerateDispatcherHeartbeat();
                if (WriteHeartbeat())
                m_lastHeartBeat = now;
            }
        }

        private void StopHeartBeat() // Stop Dispatcher HB at least
        {
            // Sets the dispatcher counter to 0 and writes it. The save result is ignored because
            // this path is shutting down.
            m_context.StopDispatcherHeartbeat();
            WriteHeartbeat();
        }

        /// <summary>
        /// Writes the client interval, the dispatcher counter, the posted count and the
        /// stop-request counter together.
        /// </summary>
        private bool WriteHeartbeat()
        {
            return WriteHeartBeat(m_clientHBInterval, m_context.DispatcherHeartbeat, m_context.PostingInfo.PostedCount, m_context.StopRequestHeartbeat);
        }

        private void WriteClientHBInterval(int clientHBInterval)
        {
            try
            {
                // Saves only the ClientHBInterval element of the service status, taking the value
                // from the field; a failed save is logged and startup continues.
                SmartPostingServiceStatusPersister.Save(new SmartPostingServiceStatus { ClientHBInterval = m_clientHBInterval },
                                                        SmartPostingServiceStatusElements.ClientHBInterval);
            }
            catch (Exception e)
            {
                Program.LogError("Error updating the client heartbeat interval in SPState.xml: {0}", e.Message);
            }
        }

        /// <summary>
        /// Returns false on a failed save so GenerateHeartBeat keeps its old timestamp. The static
        /// flag makes only the first failure and the first recovery produce log lines.
        /// </summary>
        private static bool WriteHeartBeat(int clientHBInterval, int dispatcher, int posting, int stopRequest)
        {

            try
            {
                SmartPostingServiceStatusPersister.SaveHeartbeat(clientHBInterval, dispatcher, posting, stopRequest);
                if (!m_lastSaveSuccessful)
                {
                    // OK - recovered, provide another message
                    m_lastSaveSuccessful = true;
                    Program.Log("Heartbeat can be saved again.");
                }
            }
            catch (Exception e)
            {
                if (m_lastSaveSuccessful)
                {
                    m_lastSaveSuccessful = false;
                    Program.Log("Heartbeat couldn't be saved.  If the heartbeat can be saved again, there will be another message.  The error encountered is: {0}", e.Message );
                    Program.LogDebug("Stack Trace :{0}{1}", Environment.NewLine, e.StackTrace);
                }

                // don't want to mark the HB delay value
                return false; // will skip updating the last successful save
            }

            return true;
        }
        #endregion

        /// <summary>
        /// Shared through the static GlobalDBOContext property by both static and instance methods.
        /// </summary>
        protected static DbOperationContext ms_globalDBOContext = null;
        protected static Dispatcher ms_instance = null;
    }
}
