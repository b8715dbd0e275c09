/*
 * Holds the state shared by the dispatcher, the posting thread and the stop-request thread for the
 * company being posted. Wait handles carry the hand-offs: initialisation done, start posting,
 * posting finished and terminate. Plain fields carry the company path, the record number, the
 * posting info and the two heartbeat counters that the dispatcher writes to the state file. Only
 * one company is held at a time.
 */
using System.Threading;
using Sage.Zenvato.InterOp.Managed;
using Sage.Zenvato.SmartPostingInterop;

namespace Sage.Zenvato.SmartPostingService
{
    internal class PostingContext
    {
        #region public members

        public PostingContext()
        {
            // Auto-reset events release one waiter per Set; the terminate and finished events are
            // manual-reset and stay set until reset.
            m_eventPAWInitialized = new AutoResetEvent(false);
            m_eventStartPosting = new AutoResetEvent(false);
            m_eventTerminatePostingThread = new ManualResetEvent(false);
            // Reset by the dispatcher in InitPostingContext and set by DoPosting when a run ends.
            m_eventPostingFinished = new ManualResetEvent(false);
            m_sua = new SingleUserAccess(SingleUserAccess.Area.Service);
            m_postingInfo = new PostingInfo();
            m_postingInfo.ThrottleLimit = Program.GetAppSettingInt(THROTTLE_LIMIT_KEY, DEFAULT_THROTTLELIMIT);
            // The break point defaults to twice the limit, so the default limit of 1 gives 2 and a
            // configured limit of 5 gives 10.
            m_postingInfo.ThrottleBreakPoint = Program.GetAppSettingInt(THROTTLE_BREAKPOINT_KEY, 2 * m_postingInfo.ThrottleLimit);
        }

        public bool IsPAWInitialized
        {
            get { return m_PAWInitialized; }
            set { m_PAWInitialized = value; }
        }

        public int RecordNumber
        {
            get { return m_recordNumber; }
            set { m_recordNumber = value; }
        }

        public string CompanyPath
        {
            get { return m_companyPath; }
            set { m_companyPath = value; }
        }
        public AutoResetEvent PAWInitializedEvent
        {
            get { return m_eventPAWInitialized; }
        }

        public AutoResetEvent StartPostingEvent
        {
            get { return m_eventStartPosting; }
        }

        public ManualResetEvent TerminatePostingThreadEvent
        {
            get { return m_eventTerminatePostingThread; }
        }

        public ManualResetEvent PostingFinishedEvent
        {
            get { return m_eventPostingFinished; }
        }

        public PostingThread PostingThread
        {
            get { return m_oPostingThread; }
            set { m_oPostingThread = value; }
        }

        public PostingInfo PostingInfo
        {
            get { return  m_postingInfo; }
        }

        public uint LastInsertTime
        {
            get { return m_lastInsertTime; }
            set { m_lastInsertTime = value; }
        }

        public StopRequestThread StopRequestThread
        {
            get { return m_oStopRequestThread; }
            set { m_oStopRequestThread = value; }
        }

        public SingleUserAccess SUA
        {
            get { return m_sua; }
        }

        public int DispatcherHeartbeat
        {
            get { return m_dispatcherHeartbeat; }
        }

        public int StopRequestHeartbeat
        {
            get { return m_stopRequestHeartbeat; }
        }

        public void StartPostingThread()
        {
            m_oPostingThread.TheThread.Start();
        }

        /// <summary>
        /// Delegates to the posting thread, which asks SmartPosting to stop; the finish is reported
        /// later through PostingFinishedEvent.
        /// </summary>
        public void StopPosting()
        {
            PostingThread.StopPosting();
        }

        public void GenerateDispatcherHeartbeat()
        {
            // Counters only increase; the heartbeat writers treat a change in the value as a sign
            // of life.
            ++m_dispatcherHeartbeat;
        }

        public void GenerateStopRequestHeartbeat()
        {
            ++m_stopRequestHeartbeat;
        }

        public void StopDispatcherHeartbeat()
        {
            // HEARTBEAT_STOP (0) marks the heartbeat as stopped for readers of the state file.
            m_dispatcherHeartbeat = HEARTBEAT_STOP;
        }

        public void StopStopRequestHeartbeat()
        {
            m_stopRequestHeartbeat = HEARTBEAT_STOP;
        }

        #endregion





        #region protected members

        private const string THROTTLE_LIMIT_KEY = "ThrottleLimit";
        private const string THROTTLE_BREAKPOINT_KEY = "ThrottleBreakPoint";
        private const int DEFAULT_THROTTLELIMIT = 1;
        private const int HEARTBEAT_STOP = 0;

        protected int m_recordNumber;
        protected string m_companyPath;
        protected AutoResetEvent m_eventStartPosting;
        protected ManualResetEvent m_eventTerminatePostingThread;
        protected ManualResetEvent m_eventPostingFinished;
        /// <summary>
        /// Set by the PostingThread constructor; StartPostingThread and StopPosting need it to be
        /// non-null.
        /// </summary>
        protected PostingThread m_oPostingThread;
        private PostingInfo m_postingInfo;

        protected AutoResetEvent m_eventPAWInitialized;
        protected uint m_lastInsertTime;
        protected StopRequestThread m_oStopRequestThread;
        protected SingleUserAccess m_sua;
        protected int m_dispatcherHeartbeat;
        protected int m_stopRequestHeartbeat;
        protected bool m_PAWInitialized;
        #endregion
    }
}
