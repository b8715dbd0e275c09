using System.Threading;

using Sage.Zenvato.SmartPostingInterop;
using Sage.Zenvato.InterOp.Managed;

namespace Sage.Zenvato.SmartPostingService
{
	/// <summary>
	/// Summary description for PostingContext.
	/// </summary>
	class PostingContext
	{
		/// <summary>
		/// Holds everything the dispatcher and the posting thread share: the handshake events, the
		/// current company, posting results and the heartbeat counters.
		/// </summary>
		public PostingContext()
		{
			// Auto-reset events release exactly one wait and then clear themselves; the two
			// manual-reset events stay signalled until they are reset explicitly.
			m_eventPAWInitialized = new AutoResetEvent( false );
			m_eventStartPosting = new AutoResetEvent( false );
			m_eventTerminatePostingThread = new ManualResetEvent( false );
			m_eventPostingFinished = new ManualResetEvent( false );
			m_sua = new SingleUserAccess(SingleUserAccess.Area.SmartPosting);
			m_postingInfo = new PostingInfo();
            m_postingInfo.ThrottleLimit = Program.GetAppSettingInt("ThrottleLimit",1);           
			// The break point defaults to twice the throttle limit, so with no settings the values
			// are limit 1 and break point 2.
			m_postingInfo.ThrottleBreakPoint = Program.GetAppSettingInt("ThrottleBreakPoint", 
				2 * m_postingInfo.ThrottleLimit);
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

		/// <summary>
		/// Set by PostingThread right after PAW is successfully initialized.
		/// Reset by Dispatcher is going to call PAW.
		/// </summary>
		public AutoResetEvent PAWInitializedEvent
		{
			get { return m_eventPAWInitialized; }
		}


		/// <summary>
		/// Set by Dispatcher to tell the PostingThread that it's time to
		/// open a company and post.
		/// Reset by the PostingThread right after detecting this event.
		/// </summary>
		public AutoResetEvent StartPostingEvent
		{
			get { return m_eventStartPosting; }
		}

		/// <summary>
		/// Set by Dispatcher to tell the PostingThread that it should terminate
		/// the posting thread and do cleanups.
		/// Reset by Dispatcher after the PostingThread is terminated.
		/// </summary>
		public ManualResetEvent TerminatePostingThreadEvent
		{
			get { return m_eventTerminatePostingThread; }
		}

		/// <summary>
		/// Set by PostingThread after posting is finished, or if an error happens
		///  and no posting thread trys to post.
		/// Reset by Dispatcher before it asks posting thread to post.
		/// </summary>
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
			get { return m_postingInfo; }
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

		/// <summary>
		/// The number is written in the status file periodically by
		/// Dispatcher thread to let GUI side know that service is alive.
		/// </summary>
		public int DispatcherHeartbeat
		{
			get { return m_dispatcherHeartbeat; }
		}
		public int StopRequestHeartbeat
		{
			get { return m_stopRequestHeartbeat; }
		}

		/// <summary>
		/// The PostingThread must be assigned before this is called, which the Dispatcher
		/// constructor does through the PostingThread constructor.
		/// </summary>
		public void StartPostingThread()
		{
			m_oPostingThread.TheThread.Start();
		}
		public void StopPosting()
		{
			PostingThread.StopPosting();
		}
		/// <summary>
		/// Counters only grow while running; a value of 0 is what the stop methods write to signal
		/// that the service is not alive.
		/// </summary>
		public void GenerateDispatcherHeartbeat()
		{
			++m_dispatcherHeartbeat;
		}
		public void GenerateStopRequestHeartbeat()
		{
			++m_stopRequestHeartbeat;
		}
		public void StopDispatcherHeartbeat()
		{
			m_dispatcherHeartbeat = 0;
		}
		public void StopStopRequestHeartbeat()
		{
			m_stopRequestHeartbeat = 0;
		}

		// attributes
		protected int m_recordNumber;
		protected string m_companyPath;
		protected AutoResetEvent m_eventStartPosting;
		protected ManualResetEvent m_eventTerminatePostingThread;
		protected ManualResetEvent m_eventPostingFinished;
		protected PostingThread m_oPostingThread;
		PostingInfo m_postingInfo;
		protected AutoResetEvent m_eventPAWInitialized;
		protected uint m_lastInsertTime;
		protected StopRequestThread m_oStopRequestThread;
		protected SingleUserAccess m_sua;
		protected int m_dispatcherHeartbeat;
		protected int m_stopRequestHeartbeat;
		protected bool m_PAWInitialized;
	}
}
