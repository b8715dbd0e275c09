using System;
using System.Threading;
using System.Diagnostics;
using System.ServiceProcess;
using System.Text.RegularExpressions;
using System.Net;

using Sage.Zenvato.BusinessLogic.SmartPosting;
using Sage.Zenvato.SmartPostingInterop;
using Sage.Zenvato.Common;
using Sage.Zenvato.BusinessLogic;
using Sage.Zenvato.DataAccess;

using Sage.DALRONO.RALNONO.Framework.DataAccess;
using Sage.DALRONO.RALNONO.Framework.DataTypes;
using System.IO;

using ThreadState = System.Threading.ThreadState;

namespace Sage.Zenvato.SmartPostingService
{
	/// <summary>
	/// Summary description for Dispatcher.
	/// </summary>
	class Dispatcher
	{
		const int INTERVAL_UNIT = 100;
		const int CYCLE_INTERVAL = 3; // seconds;
		const int ERROR_TIMEOUT_INTERVAL = 30; // seconds

		#region Dispatcher Members

		public Dispatcher()
		{
			m_dispatcherThread = new Thread( new ThreadStart( ThreadProc ) );
			m_dispatcherThread.Name = "Dispacther Thread";
			m_context = new PostingContext();


			// The constructor registers itself in m_context.PostingThread, so the instance does
			// not need to be kept here.
			new PostingThread( m_context );

			// Runs on the thread that creates the Dispatcher; the posting thread later calls
			// SetDBEngineThreadData to adopt this data.
			SmartPostingInterop.SmartPostingInterop.StoreDBEngineThreadData();
		}
		
		static public Dispatcher Instance
		{
			get
			{
				// The lazy creation is not locked, so Instance must first be touched from a single
				// thread.
				if ( ms_instance == null )
				{
					ms_instance = new Dispatcher();
				}
				return ms_instance;
			}
		}

		static public DbOperationContext GlobalDBOContext
		{
			get
			{
				return ms_globalDBOContext;
			}
		}

		public bool Start()
		{
			bool ok = false;
			try
			{
			    UIHandler.InstallHook("Service");
			    // Backdating by a day makes the next GenerateHeartBeat write at once, whatever the
			    // interval.
			    m_lastHeartBeat = DateTime.Now.AddDays(-1);
			    m_context.IsPAWInitialized = false;

			    //	Posting thread (to initialize PAW) and dispatcher thread share same PostingContext.
			    m_context.StartPostingThread();

			    //	Wait only for PAW to be initialized.
			    m_context.PAWInitializedEvent.WaitOne();

			    if ( m_context.IsPAWInitialized)
			    {
			        //	Get the settings in.
			        m_heartbeatInterval = Program.GetAppSettingInt("ServerHeartbeatInterval", 9800);

			        //	Client polls for heartbeat consistently - it helps make sure that lost updates do not cause problems.
			        m_clientHBInterval = Program.GetAppSettingInt("ClientHeartbeatInterval", 10000);
			        WriteClientHBInterval(m_clientHBInterval);

			        // The stop-request and dispatcher threads both use this context, so it must be
			        // set before either of them starts.
			        ms_globalDBOContext = GetGlobalDBOContext( );

			        StopRequestThread oStopRequestThread = new StopRequestThread( m_context );
			        m_context.StopRequestThread = oStopRequestThread;

			        oStopRequestThread.TheThread.Start();

				m_dispatcherThread.Start();
			        GenerateHeartBeat();

			        // If a UI window was intercepted during start-up, Start returns false even
			        // though the threads are already running.
			        if ( !UIHandler.CaughtUI )
			        {
			            Program.Log("Service started.");
			            ok = true;
			        }
			    }
			}
			catch ( Exception oe )
			{
				Program.LogError( "Unhandled exception in starting service: {0}.", oe.ToString() );
				throw;
			}
			return ok;
		}

		public void UIAbort( string name, IntPtr problemWindow )
		{
			m_context.PostingInfo.ErrorJournal = SmartPostingInterop.SmartPostingInterop.GetErrorJournal();
			string errorLogmessage;
			// A non-negative error journal together with the posting hook identifies a posting
			// failure that can be blamed on a company.
			if ( name == "Posting" && m_context.PostingInfo.ErrorJournal >= 0 )
			{
				errorLogmessage =
					   "\r\n\r\nThe SmartPosting service encountered an error while posting transactions for the last opened company. \r\n"
					+  "The service is stopping and will restart again automatically; however, SmartPosting will remain stopped for the company that caused the error.\r\n"
					+  "Please post all pending transactions manually for the company that caused the error and restart SmartPosting.\r\n"
					+  "You may see one or more errors after this message until the service is restarted. You can ignore these messages.\r\n\r\n";
			}
			else
			{
				errorLogmessage =
					  "\r\n\r\nThe SmartPosting service encountered an error. \r\n"
					+ "The service is stopping and will restart again automatically.\r\n"
					+ "You may see one or more errors after this message until the service is restarted. You can ignore these messages.\r\n\r\n";
			}
			Program.LogError(errorLogmessage);

			StopHeartBeat();

			// Service name would be unknown at this point if it is still initializing
			// In this case - killing the process will probably end up restarting the service
			// Otherwise - stopping the service normally will restart the service administratively (no fail option)
			try
			{
				if ( m_context.RecordNumber > 0 && m_context.PostingInfo.ErrorJournal >= 0 )
				{
					Program.LogError( "Posting error encountered!");
					Program.LogError( "Company Path: {0}", m_context.CompanyPath );
					Program.LogError( "Error Journal: {0}", m_context.PostingInfo.ErrorJournal );
					SmartPostingStatus.UpdateErrorInfo( GlobalDBOContext, m_context.RecordNumber, m_context.PostingInfo.ErrorJournal );
				}
			}
			catch ( Exception ex )
			{
				Program.LogError("Error updating status file - {0}", ex.Message);
			}

			int count = 0;
			// While the service is still starting, its name is not yet usable, so this waits up to
			// 60 seconds for the start to finish and otherwise kills the process.
			while ( SmartPostingService.Instance.Starting && count < 60 )
			{
				System.Threading.Thread.Sleep( 1000 );
				count++;
			}
			if ( SmartPostingService.Instance.Starting )
			{
				Process.GetCurrentProcess().Kill();
			}
			else
			{
				ServiceController sc = new ServiceController( SmartPostingService.Instance.ServiceName );
				sc.Stop();
			}

			// wait to die
			count = 0;
			// This sleeps for about 30 seconds so that this thread stays inside the hook while the
			// stop or kill takes effect.
			while ( count < 60 )
			{
				System.Threading.Thread.Sleep( 500 );
				count++;
			}
		}
		
		/// <summary>
		/// Stop the service.
		/// </summary>
		public void Stop()
		{
			try
			{
				Program.Log( "Service is stopping..." );
				Instance.m_stopService = true;

				// Join is only called for states in which the thread has been started; Unstarted
				// and Stopped are skipped because joining them is useless or would block.
				ThreadState nState = m_dispatcherThread.ThreadState;
				switch ( nState )
				{
					case ThreadState.Running:
					case ThreadState.StopRequested:
					case ThreadState.SuspendRequested:
					case ThreadState.Background:
					case ThreadState.Suspended:
					case ThreadState.WaitSleepJoin:
					case ThreadState.AbortRequested:
						m_dispatcherThread.Join();
						break;
				}
				StopHeartBeat();
				if ( GlobalDBOContext != null )
				{
					GlobalDBOContext.Close();
				}
			}
			catch ( Exception oe )
			{
				Program.LogError( "Unhandled exception in stopping service: {0}.", oe.ToString() );
				throw;
			}
			finally {
				Program.Log( "####### Service stopped. #######" );
			}
		}

		/// <summary>
		/// The main working loop of the dispatch thread.
		/// </summary>
		protected void ThreadProc()
		{
			try
			{
				try
				{
					Program.Log( "Dispatcher thread started." );
					UIHandler.InstallHook( "Dispatcher" );

					GenerateHeartBeat();

					SmartPostingStatusDHO dho = new SmartPostingStatusDHO();
					// The setting is in milliseconds and is passed on in whole seconds, for
					// example 1000 becomes 1 and 1500 becomes 1.
					int throttleSleep = Program.GetAppSettingInt("ThrottleSleep",1000) / 1000;

					do
					{
						try
						{
							if ( this.GetNextCompany( ref dho, throttleSleep ) ) 
							{
								Program.Log("Found a company. Path={0}.", dho.CompanyPath);

								SmartPostingStatus.UpdateLastScanTime( GlobalDBOContext, dho.RecordNumber );
								InitPostingContext( m_context, dho );
								StartPosting( m_context );

								bool ok = false;
								// Polls about every 300 ms (3 × 100 ms) until the posting thread
								// sets PostingFinishedEvent, and on each pass it checks whether
								// the company has been asked to stop.
								while ( !ok ) 
								{
									// wait and monitor the status
									bool stopCompany = CheckStopCompany( m_context.RecordNumber );
									if ( stopCompany )
									{
										StopCompany( m_context );
									}
									else
									{
										for ( int i=0; i < CYCLE_INTERVAL; ++i )
										{
											System.Threading.Thread.Sleep( INTERVAL_UNIT );
											// stay alive throughout ticks
											GenerateHeartBeat();
										}
									}
									// A timeout of 0 only tests the event and does not block.
									ok = WaitForPostingFinished( m_context, 0 );

								} 

								m_context.StopRequestThread.IdCompanyInprocess = 0;
								UpdateProgress( m_context );
							} 
							else
							{
								SleepWHeartbeat( 3 );
							}
						}
						catch ( Exception oe )
						{
							Program.LogError( "Handled exception in dispatcher thread: {0}.", oe.ToString() );
							// ERROR_TIMEOUT_INTERVAL counts 100 ms ticks, so this is 30 ticks,
							// about 3 seconds, not the 30 seconds its comment gives.
							SleepWHeartbeat( ERROR_TIMEOUT_INTERVAL );

							// Only the base DatabaseException type is fatal and restarts the
							// service; derived types only lead to the 30-tick back-off.
							Exception translated = DbManager.Instance.TranslateDatabaseException( oe );
							if ( translated.GetType() == typeof( DatabaseException ) )
							{
								Program.LogError( "Pervasive error detected - shutting down service." );
								Process.GetCurrentProcess().Kill();
							}
						}

					} while ( !m_stopService );
				}
				catch ( Exception oe )
				{
					ThreadAbortException abortException = oe as ThreadAbortException;
					if ( abortException == null && !UIHandler.CaughtUI )
					{
						Program.LogError( "Unhandled exception in dispatcher service: {0}.", oe.ToString() );
					}
					throw;
				}
            }
            finally
            {
				// This releases the posting thread's WaitAny, and both worker threads are joined
				// so that the dispatcher ends only after they do.
				m_context.TerminatePostingThreadEvent.Set();
				
				m_context.StopRequestThread.TerminateThread = true;
				
				m_context.StopRequestThread.TheThread.Join();
				m_context.PostingThread.TheThread.Join();

				Program.Log( "Dispatcher thread was terminated." );
			}
		}

		protected static bool WaitForPostingFinished( PostingContext context, int msTimeout )
		{
			return context.PostingFinishedEvent.WaitOne( msTimeout, false );
		}

		protected static void StopCompany( PostingContext context )
		{
			context.StopPosting();
			// If posting does not finish within 10 seconds, the status is left unchanged and the
			// outer loop keeps waiting.
			bool ok = WaitForPostingFinished( context, 10000 );

			if ( ok ) 
			{
				SmartPostingStatus.UpdateStoppedStatus( GlobalDBOContext, context.RecordNumber );
			}
		}

		protected bool CheckStopCompany( int recordNumber )
		{
			
			bool ok = false;
			if ( !m_stopService )
			{
				SmartPostingStatus.StatusEnum status =
				SmartPostingStatus.GetStatus( GlobalDBOContext, recordNumber );

				if ( status == SmartPostingStatus.StatusEnum.kStopped 
					|| status == SmartPostingStatus.StatusEnum.kRequestStop 
					|| status == SmartPostingStatus.StatusEnum.kError
					|| status == SmartPostingStatus.StatusEnum.kPAWError )
				{
					ok = true;
				}
			}
			else
			{
				ok = true;
			}
			return ok;
		}

		protected void InitPostingContext( PostingContext context, SmartPostingStatusDHO dho )
		{
			string path = UNCPathToLocalPath( dho.CompanyPath );
			Program.Log( "Local path for company is: {0}", path );
			context.CompanyPath = path;
			context.RecordNumber = dho.RecordNumber;
			context.LastInsertTime = dho.InsertTime;

			// Must be reset before StartPosting; otherwise the finish signal from the previous
			// company would end the wait at once.
			context.PostingFinishedEvent.Reset();
		}

		protected string ReplaceServerName( string targetPath, string serverName )
		{
			string result = targetPath;
			// A trailing backslash is added so that the share-prefix match below compares whole
			// path segments. An empty targetPath makes Substring throw.
			if ( result.Substring( result.Length - 1 ) != "\\" )
			{
				result = result + "\\";
			}
			string validString = System.Text.RegularExpressions.Regex.Replace(
				result, @"^\s*\\\\[^\\]*\\", @"\\" +
				serverName + "\\",
				System.Text.RegularExpressions.RegexOptions.IgnoreCase );
			return validString;
		}

		protected string UNCPathToLocalPathIgnoringServerName( string uncPath )
		{
			string sLocalPath = string.Empty;

			// Get the local machine name
			string sLocalServerName = System.Net.Dns.GetHostName();
			
			// The uncPath that comes in will have its server name replaced with the local machine name
			// This is done to save the user from mapping every single company on every machine as the same drive letter.
			// This function will make the uncPath match an entry in the ShareCollection even if it came from another server.
			string sIntermediatePath = ReplaceServerName( uncPath, sLocalServerName);

			// Get the file system shares off of this machien.
			// Converting the reported path to an actual file path that can be opened for writing
			ShareCollection shares = new ShareCollection();
			// No break: when several shares match, the last matching share in enumeration order
			// wins.
			foreach ( Share share in shares ) 
			{
				if ( share.IsFileSystem ) 
				{
					string sPath = ReplaceServerName( share.ToString(), sLocalServerName);
					sPath = Regex.Escape( sPath );
					if ( Regex.IsMatch( sIntermediatePath, sPath, RegexOptions.IgnoreCase ) ) 
					{
						string sNewPath = share.Path;
						if ( !sNewPath.EndsWith( "\\" ) ) 
						{
							sNewPath = sNewPath + "\\";
						}
						sLocalPath = Regex.Replace( sIntermediatePath, sPath, sNewPath, RegexOptions.IgnoreCase );
					}
				}
			}
			return sLocalPath;
		}

		protected string UNCPathToLocalPath( string uncPath )
		{
			if ( uncPath == null || uncPath.Length == 0 )
			{
				throw new ApplicationException( "Invalid company path: " + uncPath );
			}

			// Any drive-letter pattern anywhere in the string counts as a local path and is
			// returned unchanged.
			if ( System.Text.RegularExpressions.Regex.IsMatch( uncPath, @"[a-zA-Z]:" ) )
			{
				return uncPath;
			}

			string sLocalPath = string.Empty;
			ShareCollection shares = new ShareCollection();
			foreach ( Share share in shares ) 
			{
				if ( share.IsFileSystem ) 
				{
					string sPath = share.ToString() + "\\";
					sPath = Regex.Escape( sPath );
					if ( Regex.IsMatch( uncPath, sPath, RegexOptions.IgnoreCase ) ) 
					{
						string sNewPath = share.Path;
						if ( !sNewPath.EndsWith( "\\" ) ) 
						{
							sNewPath = sNewPath + "\\";
						}
						sLocalPath = Regex.Replace( uncPath, sPath, sNewPath, RegexOptions.IgnoreCase );
					}
				}
			}

			// still not matched???
			if ( sLocalPath == string.Empty )
			{
				sLocalPath = UNCPathToLocalPathIgnoringServerName( uncPath );
			}
			return sLocalPath;
		}

		protected static void StartPosting( PostingContext context )
		{
			context.StartPostingEvent.Set();
		}

		protected void UpdateProgress( PostingContext context )
		{
			// since this is called in initial loop we can't rely on m_context attribute
			SmartPostingStatus.UpdatePostedCount( GlobalDBOContext, context.RecordNumber,
				context.PostingInfo.PostedCount );

			switch ( context.PostingInfo.ReasonForFinish )
			{
				case PostingInfo.ReasonForFinishEnum.kAllFinished:
					//
					// Database error (in this case they are usually corruption) result
					// in repeated attempts to post.  Writing the most recent insert time even
					// if no transactions were posted ensures that we don't get stuck in this loop.
					SmartPostingStatus.UpdateInsertTime( GlobalDBOContext, context.SUA, context.RecordNumber, DateTime.MinValue, context.LastInsertTime );
					break;

				case PostingInfo.ReasonForFinishEnum.kPostingError:
					Program.LogError("Posting error encountered!");
					Program.LogError("Company Path: {0}", context.CompanyPath);
					Program.LogError("Error Journal: {0}", context.PostingInfo.ErrorJournal);
					SmartPostingStatus.UpdateErrorInfo( GlobalDBOContext, context.RecordNumber, context.PostingInfo.ErrorJournal );
					break;

				case PostingInfo.ReasonForFinishEnum.kCompanyClosed:
					// This is a permanent removal of the SmartPosting row when company is closed
					// In other words - this gets run if you go to a company normally, then another company
					// Then service detects that company normally and removes it at a later time.
					// NOTE: It does take a while for the service to actually notice that you left this company.
					// At this time, the record for SmartPosting is removed. This is permanent till User opens the company again.

					Program.Log( "Removed orphan record: {0} (Company no longer using SmartPosting)", context.CompanyPath );
					SmartPostingStatus.DeleteSPRecord( GlobalDBOContext, context.RecordNumber );
					break;

				case PostingInfo.ReasonForFinishEnum.kPostingStopRequested:
				case PostingInfo.ReasonForFinishEnum.kPostingDisabled:
				default:
					// Do not do anything
					break;
			}
		}

		protected bool IsOrphan( ref SmartPostingStatusDHO dho )
		{
			bool result = false;

			// The company counts as an orphan if its folder is missing or has been recreated, that
			// is, if its creation time (UTC, seconds) differs from the recorded one.
			string localPath = UNCPathToLocalPath( dho.CompanyPath );
			DirectoryInfo dirInfo = new DirectoryInfo( localPath );

			if ( dirInfo.Exists )
			{
				uint created = TimeUtility.DateTime2time32_t( dirInfo.CreationTimeUtc );
				if ( created != dho.FolderCreationTime ) 
				{
					result = true;
				}
			}
			else
			{
				result = true;
			}
			return result;
		}

		/// <returns>true if A company is chosen for posting.</returns>
		protected bool GetNextCompany( ref SmartPostingStatusDHO dho, int throttleSleep )
		{
			bool ok = false;
			bool lockTaken = false;
			object syncLock = null;
			try
			{
				syncLock = m_context.StopRequestThread.SyncLock;
				// This holds the stop-request thread's lock, so that selecting a company and
				// publishing IdCompanyInprocess happen as one step as far as that thread is
				// concerned.
				Monitor.Enter( syncLock, ref lockTaken );

				// If someone clicked Start at the SmartPosting GUI, this function will
				// set RecordNumber to -1 for that company.
				SmartPostingStatus.GetNextCompanyForPosting( GlobalDBOContext, ref dho,throttleSleep );

				// is it orphan
				if ( dho.RecordNumber > 0 && IsOrphan( ref dho ) ) 
				{
					SmartPostingStatus.DeleteSPRecord( GlobalDBOContext, dho.RecordNumber );
					Program.Log( "Removed orphan record: {0}", dho.CompanyPath );
					// Zero means that no company was chosen, so the caller sleeps instead of
					// posting.
					dho.RecordNumber = 0;
				}
				m_context.StopRequestThread.IdCompanyInprocess = dho.RecordNumber;
				ok = dho.RecordNumber > 0;
			}
			finally
			{
				if ( lockTaken )
				{
					Monitor.Exit( syncLock );
				}
			}
			
			return ok;
		}

		protected DbOperationContext GetGlobalDBOContext( )
		{
			return DbManager.Instance.GetOperationContext(true, "SYSTEM");
		}
		private void SleepWHeartbeat( int interval )
		{
			for ( int i=0; i < interval; ++i )
			{
				System.Threading.Thread.Sleep( INTERVAL_UNIT );
				// stay alive throughout ticks
				GenerateHeartBeat();
			}
		}

		private void GenerateHeartBeat()
		{
			DateTime now = DateTime.Now;
			// If a write fails, m_lastHeartBeat is not advanced, so the write is retried on every
			// tick until it succeeds. The counter still grows on each attempt.
			if ( (now - m_lastHeartBeat).TotalMilliseconds >= m_heartbeatInterval )
			{
				m_context.GenerateDispatcherHeartbeat();
				if ( WriteHeartbeat() )
				{
					m_lastHeartBeat = now;
				}
			}
		}

		private void StopHeartBeat()
		{
			m_context.StopDispatcherHeartbeat();
			WriteHeartbeat();
		}

		private bool WriteHeartbeat()
		{
			return WriteHeartBeat( m_clientHBInterval, m_context.DispatcherHeartbeat, m_context.PostingInfo.PostedCount,m_context.StopRequestHeartbeat);
		}

		private void WriteClientHBInterval( int clientHBInterval)
		{
			
			try
			{
				/* the other attributes will not be impacted because of flags */			
				SmartPostingServiceStatus hb = new SmartPostingServiceStatus();
				hb.ClientHBInterval = m_clientHBInterval;
				
				// Save the Heartbeat to the status file
				SmartPostingServiceStatusPersister.Save( hb, SmartPostingServiceStatusElements.SPSSE_CLIENT_HB_INTERVAL);
	
			}
			catch ( Exception oe )
			{
			    Program.LogError( 
					"Error updating the client heartbeat interval in SPState.xml: {0}", 
			        oe.Message );
			}
		}

		/// <summary>
		/// Only the first failure and the first recovery after it are logged, so a persistent
		/// failure does not flood the log.
		/// </summary>
		static private bool m_lastSaveSuccessful = true;

		static private bool WriteHeartBeat( int clientHBInterval, int dispatcher, int posting, int stopRequest )
		{
			try
			{
				//This is a wrapper for XML persistance object for Service status
				SmartPostingServiceStatusPersister.SaveHeartbeat( clientHBInterval, dispatcher, posting, stopRequest );
				if(m_lastSaveSuccessful == false)
				{
					//Last time we couldn't save the heartbeat - but now we can.
					//Log the error recovery (only once in a while)
					m_lastSaveSuccessful = true;
					Program.Log("Heartbeat can be saved again.");
				}
				return true;
			}
			catch ( Exception oe )
			{
				if(m_lastSaveSuccessful)
				{
					m_lastSaveSuccessful = false;
					Program.Log( 
						"Heartbeat couldn't be saved.  If the heartbeat can be saved again, there will be another message.  The error encountered is: {0}", 
						oe.Message );
					Program.LogDebug( "Stack Trace :{0}{1}", System.Environment.NewLine, oe.StackTrace );
				}
			}
			return false;
		}

		protected bool m_stopService;
		protected PostingContext m_context;
		protected Thread m_dispatcherThread;
		protected DateTime m_lastHeartBeat;
		protected int m_clientHBInterval;
		private int m_heartbeatInterval = 9800;

		protected static DbOperationContext ms_globalDBOContext = null;
		protected static Dispatcher ms_instance = null;

		#endregion
	}
}
