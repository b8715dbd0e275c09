/*
 * Runs a long sync job on a worker thread and reports its progress to a status listener on the UI
 * thread. Syncronize starts StatusThread asynchronously and pumps window messages until it ends.
 * StatusThread starts SyncThread, which runs Init_Globals, Syncronize_Internal and Release_Globals
 * in that order, and publishes the shared progress fields every 50 to 100 ms through StatusUpdate.
 * The sync thread writes those fields through UpdateMinorStatus, UpdateMajorStatus and the HTTP
 * transfer callbacks. SyncWizSync adds a per-company log file, message counters, string-typed
 * flags and the login read from user preferences.
 */
namespace Sage.Zenvato.InternetProducts.Sync
{
	using System;
	using System.ComponentModel;
	using System.Windows.Forms;
	using SyncUtils;
	using PIM;
	using System.IO;
	using System.Web;

	public abstract class SyncWizSyncBase : ActiveXControlBase
	{
		protected Interop.PTWeb.TxSourceApplication	m_TxApp;
		protected PawWebLib.HostAppClass     m_oPAW;

        // Register the delegate.
		public event StatusUpdateDelegate StatusUpdate;

		/// <summary>
		/// Progress fields written by the sync thread and read by the status thread; they are
		/// shared without locking.
		/// </summary>
		protected int					m_nMajorPercent;
		private string					m_sCurrentMinorStatus = string.Empty;
		protected int					m_nMinorPercent;
		/// <summary>
		/// When true the minor percent is not real progress but is advanced by the status loop at
		/// m_nTimerInterval.
		/// </summary>
		private bool                    m_bMinorPercentOnTimer = false;
		private int                     m_nTimerInterval = 50;
		private bool                    bCanceled;

		protected abstract string c_ServiceName { get; }

		protected long m_lTotalBytesToTransfer;

		protected CHttpTransfer m_oHttp;

		public SyncWizSyncBase()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
		}

		/// <summary>
		/// Marshals itself onto the control's thread with Invoke, then calls the handlers through a
		/// local copy of the event so a handler removed meanwhile cannot leave a null to call.
		/// </summary>
		private void OnUpdateStatus()
		{
			if(this.InvokeRequired)
			{
				Invoke(new MethodInvoker( OnUpdateStatus ));
				return;
			}

			try
			{
				StatusUpdateDelegate oUpdate = StatusUpdate;
				if(oUpdate != null)
				{
					oUpdate( c_ServiceName,m_nMajorPercent,m_sCurrentMinorStatus,m_nMinorPercent,CanCancel() ); 
				}
			}
			catch(Exception){}//eat error just in case forms are closed 
		}
		/// <summary>
		/// Reference holder so the worker thread can hand its boolean back to Syncronize through
		/// the same object.
		/// </summary>
		class SyncResult
		{
			public bool result;
		};
		delegate void SyncThreadDelegate( SyncResult result );

		//this is the main thread that will monitor the sync thread to update the status ui 
		private void StatusThread(SyncResult result)
		{
			try
			{
				// Completion is detected by polling state.Completed, not by waiting on the async
				// handle; if the call has already finished, the loop is skipped.
				ThreadState state = new ThreadState();
				AsyncCallback callback = new AsyncCallback(ThreadState.ThreadState_Callback);

				SyncThreadDelegate del = new SyncThreadDelegate(SyncThread);
				IAsyncResult res = del.BeginInvoke(result, callback, state);
				//wait for thread to return 
				if(!res.IsCompleted)
				{
                    while(!state.Completed)
					{
                        if (m_bMinorPercentOnTimer == true)
                        {
                            // Timer mode steps 1 per tick and wraps: 100 goes to 101, which is
                            // reset to 1, so the bar keeps cycling.
                            m_nMinorPercent++;
                        }
                        if (m_nMinorPercent > 100)
                        {
                            m_nMinorPercent = 1;
                        }
						OnUpdateStatus();

                        // The sleep is clamped to 50..100 ms: an interval of 10 sleeps 50, 80
                        // sleeps 80 and 200 sleeps 100.
                        System.Threading.Thread.Sleep(Math.Min(Math.Max(50, m_nTimerInterval), 100));
					}
				}
			}
			catch(Exception){}
		}

		//do the actual syncing tasks 
		private void SyncThread(SyncResult result)
		{
			// Stays false if Init_Globals or Syncronize_Internal throws, since their exceptions
			// are swallowed.
			bool bResult = false;
			try
			{
				Init_Globals();
                bResult = Syncronize_Internal();
			}
			catch(Exception){
			}
			finally
			{
				try
				{
					// Runs even when Init_Globals threw, so release must cope with partly
					// initialized fields; m_oPAW is still null if a company check failed.
					Release_Globals();
				}
				catch(Exception){
				
				}
				// Set in finally so Syncronize reads a value on every path.
				result.result = bResult;
			}
		}

		private void CloseConnection()
		{
            if (m_oHttp != null)
            {
                // Handlers are detached before the COM release so no callback reaches this control
                // afterwards.
                AttachStatusEvents(m_oHttp, false);
                utils.SafeComRelease(m_oHttp);
                m_oHttp = null;
            }
		}

		private void InitializeComponent()
		{
			// 
			// SyncWizSyncBase
			//
		    SuspendLayout();

            Name = "SyncWizSyncBase";

            ResumeLayout(false);
		}


		private void AttachStatusEvents(CHttpTransfer oHttp, bool attach)
		{
			if( oHttp != null ) 
			{
				if ( attach )
				{
					oHttp.HttpDownloadData += new IntDelegate( OnHttpDownloadData );
					oHttp.HttpDownloadStart += new LongDelegate( OnHttpDownloadStart );
					oHttp.HttpUploadData += new IntDelegate( OnHttpUploadData );
					oHttp.HttpUploadStart += new IntDelegate( OnHttpUploadStart );
					oHttp.HttpUploadComplete += new VoidDelegate( OnHttpUploadComplete );
				}
				else
				{
					// Removing new delegate instances works because delegates compare equal by
					// target and method.
					oHttp.HttpDownloadData -= new IntDelegate( OnHttpDownloadData );
					oHttp.HttpDownloadStart -= new LongDelegate( OnHttpDownloadStart );
					oHttp.HttpUploadData -= new IntDelegate( OnHttpUploadData );
					oHttp.HttpUploadStart -= new IntDelegate( OnHttpUploadStart );
					oHttp.HttpUploadComplete -= new VoidDelegate( OnHttpUploadComplete );

				}
			}
		}

		/// <summary>
		/// A negative value means no measurable progress: -80 turns timer mode on with an 80 ms
		/// interval and starts at 0, while 40 shows 40 percent and resets the interval to 50.
		/// </summary>
		protected void UpdateMinorStatusPercent(int nPercent )
		{
            m_bMinorPercentOnTimer = nPercent < 0;
            if (nPercent < 0)
            {
                m_nTimerInterval = Math.Abs(nPercent);
                m_nMinorPercent = 0;
            }
            else
            {
                m_nTimerInterval = 50;
                m_nMinorPercent = Math.Abs(nPercent);
            }
            
		}
		protected void UpdateMinorStatus( string sStatus,int nPercent)
		{
			m_sCurrentMinorStatus = sStatus;
			UpdateMinorStatusPercent(nPercent);
		}

		protected void UpdateMajorStatus(int nPercent)
		{
			m_nMajorPercent = nPercent;
		}

		virtual protected void Init_Globals()
		{

			m_nMajorPercent = 0;
			m_sCurrentMinorStatus = "Initializing";

			// Created before the company checks, so it exists even when those checks throw.
			m_TxApp = new Interop.PTWeb.TxSourceApplicationClass();
			bCanceled = false;
            // Both checks throw before m_oPAW is created; the message becomes the failure, and
            // Syncronize returns false.
            if (!ZenvatoApp.Instance.CompanyIsOpen)
            {
                Exception exStart = new Exception("You must be in a company to use the Syncronize Tool");
                exStart.Source = this.GetType().ToString();
                throw exStart;
            }
            else if (txStoreAdapter.Instance == null)
            {
                Exception exStart = new Exception("Insufficient PAW Security Rights");
                exStart.Source = this.GetType().ToString();
                throw exStart;
            }
            m_oPAW = new PawWebLib.HostAppClass();
		}

		virtual protected void Release_Globals()
		{
			CloseConnection();
 			// Reports 100 percent whether or not the sync succeeded.
 			UpdateMinorStatus("Complete",100);
			UpdateMajorStatus(100);
			
			utils.SafeComRelease(m_TxApp);
			utils.SafeComRelease(m_oPAW);

			//always wait till we finish before closing 
			m_TxApp = null;
			m_oPAW = null;
		}
		protected abstract bool Syncronize_Internal();

		protected bool Canceled
		{
			get{return this.bCanceled;}
			set{this.bCanceled = value;}
		}

		// creates http upload object, also causes all active upload Ps to be terminated
		protected void CreateNewHttpTransfer()
		{
			// Detaches from the previous transfer first so its events no longer update this
			// control's progress.
			AttachStatusEvents(m_oHttp,false);
			utils.SafeComRelease(m_oHttp);
			m_oHttp = null;
			m_oHttp = new CHttpTransfer();
			AttachStatusEvents(m_oHttp,true);
			// this causes all active uploads/downloads to be dropped
		}

		/// <summary>
		/// True until Cancel has run; overrides can also refuse cancelling, which Cancel respects.
		/// </summary>
		virtual protected bool CanCancel()
		{
			return !this.Canceled;
		}
		virtual protected void OnHttpUploadStart(int value)
		{
			if (this.InvokeRequired)
			{
				Invoke(new IntDelegate(OnHttpUploadStart),new Object[]{value});
				return;
			}

			// Upload size arrives as int, download size as long; both share this total.
			m_lTotalBytesToTransfer = value;
		}
		virtual protected void OnHttpUploadComplete()
		{
		}
		virtual protected void OnHttpUploadData(int value)
		{
			if (this.InvokeRequired)
			{
				Invoke(new IntDelegate(OnHttpUploadData),new Object[]{value});
				return;
			}
			// A zero total is skipped to avoid dividing by zero; 512 of 2048 bytes gives 25
			// percent.
			if (m_lTotalBytesToTransfer > 0)
			{
				double dpct = ((double)value/(double)m_lTotalBytesToTransfer)*100.0;
				UpdateMinorStatusPercent((int)dpct);
			}
		}
		virtual protected void OnHttpDownloadStart(long value)
		{
			if (this.InvokeRequired)
			{
				Invoke(new LongDelegate(OnHttpDownloadStart),new Object[]{value});
				return;
			}

			m_lTotalBytesToTransfer = value;
		}
		virtual protected void OnHttpDownloadData(int value)
		{
			if (this.InvokeRequired)
			{
				Invoke(new IntDelegate(OnHttpDownloadData),new Object[]{value});
				return;
			}
			if (m_lTotalBytesToTransfer > 0)
			{
				double dpct = ((double)value/(double)m_lTotalBytesToTransfer)*100.0;
				UpdateMinorStatusPercent((int)dpct);
			}
		}

		virtual protected void LogEvent( string sLine )
		{
		}

		/// <summary>
		/// DoEvents keeps the UI thread pumping, which the status thread's Invoke calls need to
		/// complete while this caller waits.
		/// </summary>
		public bool Syncronize()
		{
			SyncResult result = new SyncResult();
			try
			{
				ThreadState state = new ThreadState();
				AsyncCallback callback = new AsyncCallback(ThreadState.ThreadState_Callback);
			    
				SyncThreadDelegate del = new SyncThreadDelegate(StatusThread);
				IAsyncResult res = del.BeginInvoke(result, callback, state);
				//wait for thread to return 
				if(!res.IsCompleted)
				{
					while(!state.Completed)
					{
						Application.DoEvents();
						System.Threading.Thread.Sleep(10);
					}
				}
			}
			catch(Exception){}

			// False when any step failed or threw, since failures are swallowed.
			return result.result;
		}

		public virtual void Cancel()
		{
			//we can only be canceled up until we start committing 
			//after than you can't cancel
			if ( CanCancel() ) 
			{
				this.bCanceled = true;
				// Passing the current percent, which is never negative, also turns timer mode off
				// and resets the interval to 50.
				UpdateMinorStatus("Canceling",m_nMinorPercent);
			}
		}

	}

	public abstract class SyncWizSync : SyncWizSyncBase
	{
		/// <summary>
		/// Filled by LoadLoginInfo from the current user's WebSync preferences on each run.
		/// </summary>
		protected string m_sUserName = string.Empty;
		protected string m_sPassword = string.Empty;

		// how many new messages in inbox
		protected int m_nInboxCount;
		protected int m_nPendingCount;
		protected int m_nProcessedCount;

		abstract protected string LogFileName
		{
			get;
		}

		private string m_sSiteID = string.Empty;
		private string m_sOptions = string.Empty;
		private string s_ServiceName = string.Empty;
		
		private string m_sSyncTypeID = string.Empty;
		private string m_sPackageID = string.Empty;

		private bool m_bisPWAObsolete = false;
		private bool m_bisPDDObsolete = false;
		private bool m_bisPPSObsolete = false;

		private bool m_bisPWARetired = false;
		private bool m_bisPDDRetired = false;
		private bool m_bisPPSRetired = false;

		public string ServiceName { get { return s_ServiceName; } set {s_ServiceName = value;} }
		
		/// <summary>
		/// These flags take and return strings: the getter yields "True" or "False", and text that
		/// Boolean.Parse rejects leaves the old value.
		/// </summary>
		public string isPWAObsolete
		{
			get {return m_bisPWAObsolete.ToString();}
			set
			{
				try
				{
					m_bisPWAObsolete = Boolean.Parse(value);
				}
				catch{}
			}
		}

		public string isPDDObsolete
		{
			get {return m_bisPDDObsolete.ToString();}
			set 
			{
				try
				{
					m_bisPDDObsolete = Boolean.Parse(value);
				}
				catch{}
			}
		}

		public string isPPSObsolete
		{
			get {return m_bisPPSObsolete.ToString();}
			set 
			{
				try
				{
					m_bisPPSObsolete = Boolean.Parse(value);
				}
				catch{}
			}
		}
		
		public string isPWARetired
		{
			get {return m_bisPWARetired.ToString();}
			set
			{
				try
				{
					m_bisPWARetired = Boolean.Parse(value);
				}
				catch{}
			}
		}

		public string isPDDRetired
		{
			get {return m_bisPDDRetired.ToString();}
			set 
			{
				try
				{
					m_bisPDDRetired = Boolean.Parse(value);
				}
				catch{}
			}
		}

		public string isPPSRetired
		{
			get {return m_bisPPSRetired.ToString();}
			set 
			{
				try
				{
					m_bisPPSRetired = Boolean.Parse(value);
				}
				catch{}
			}
		}

		public string SiteID
		{
			get {return this.m_sSiteID;}
			set {this.m_sSiteID = value;}
		}

		public string OPTIONS
		{
			get {return this.m_sOptions;}
			set {this.m_sOptions = value;}
		}

		public string SyncTypeID
		{
			get {return this.m_sSyncTypeID;}
			set {this.m_sSyncTypeID = value;}
		}

		public string PackageID
		{
			get {return this.m_sPackageID;}
			set {this.m_sPackageID = value;}
		}

		protected override void Init_Globals()
		{
			// Base runs first so the company checks pass and m_oPAW exists before LoadLoginInfo
			// uses it.
			base.Init_Globals();

			// clear the log
			try
			{
				// Each run starts a fresh log; a delete failure is ignored.
				System.IO.File.Delete( LogFilePathName );
			}
			catch{ }

			// clear message counts
			m_nInboxCount = 0;
			m_nPendingCount = 0;
			m_nProcessedCount = 0;

			// get login preference
			LoadLoginInfo();
		}
			
		public override void Cancel()
		{
			// The Canceled check makes repeat calls a no-op, so the HTTP transfer is cancelled at
			// most once per run.
			if (!this.Canceled)
			{
				base.Cancel();
				// cancel http upload 
				if ( m_oHttp != null ) m_oHttp.Cancel();
			}
		}
		protected override void LogEvent( string sLine )
		{

			try
			{
				// Each line gets CRLF; write errors are ignored so logging never stops a sync.
				File.AppendAllText( LogFilePathName, sLine + "\r\n" );
			}
			catch{ }
		}

		private string LogFilePathName
		{
			// Plain concatenation adds no path separator between the company path and the file
			// name.
			get{ return( ZenvatoApp.Instance.CompanyPath + LogFileName ); }
		}

		public void ViewLog()
		{
			// show the log in a browser
			System.Diagnostics.Process.Start( LogFilePathName );
		}

		public int InboxCount()
		{
			return( m_nInboxCount );
		}

		public int PendingCount()
		{
			return( m_nPendingCount );
		}

		public int ProcessedCount()
		{
			return( m_nProcessedCount );
		}

		private void LoadLoginInfo()
		{
			// get the login info : use some default prefs if you are not yet logged in.
            m_sUserName = m_oPAW.GetCurrentUserPreference("WebSync", "Email", "").ToString();
            // Both values default to an empty string when the preference is missing.
            m_sPassword = m_oPAW.GetCurrentUserPreference("WebSync", "Password", "").ToString();
		}
	}
}
