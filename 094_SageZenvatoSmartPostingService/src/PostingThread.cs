/*
 * Runs the posting worker for a shared PostingContext. The constructor registers itself in the
 * context. Its STA background thread starts the native posting library and the global database,
 * then sets PAWInitializedEvent. After that it waits on StartPostingEvent and
 * TerminatePostingThreadEvent. Each start signal opens the company at the context path, posts,
 * closes the company and sets PostingFinishedEvent so the dispatcher can read PostingInfo.
 */
using System;
using System.Threading;

using Sage.Zenvato.SmartPostingInterop;
using Sage.Zenvato.Common;

namespace Sage.Zenvato.SmartPostingService
{
	/// <summary>
	/// Summary description for PostingThread.
	/// </summary>
	class PostingThread
	{
		public PostingThread( PostingContext context )
		{
			m_context = context;
			m_thread = new Thread( new ThreadStart( PostingThreadProc ) );
			// As a background thread, it does not keep the process alive on its own.
			m_thread.IsBackground = true;
			m_thread.Name = "Posting Thread";
			m_thread.SetApartmentState( ApartmentState.STA );
			// The context keeps this reference and uses it for StartPostingThread and StopPosting,
			// so the object must exist before the context is started.
			m_context.PostingThread = this;
		}

		public Thread TheThread { get { return m_thread; } }

		public void StopPosting()
		{
			SmartPostingInterop.SmartPostingInterop.StopPosting();
		}

		protected void PostingThreadProc()
		{
			try
			{
				try
				{
					Program.Log( "Posting thread started." );

					UIHandler.InstallPostingHook();
					SmartPostingInterop.SmartPostingInterop.SetDBEngineThreadData();

					if ( SmartPostingInterop.SmartPostingInterop.InitializePAW() )
					{
						if ( SmartPostingInterop.SmartPostingInterop.InitializeGlobalDB() )
						{
							m_context.IsPAWInitialized = true;
							// The flag is set before the event, so the waiter in Dispatcher.Start
							// sees true when it wakes.
							m_context.PAWInitializedEvent.Set();

							// endless loop until the terminate event is set
							// postingThread will take whatever work comes up.
							WaitHandle[] waitHandles = new WaitHandle[] 
						{ 
							m_context.StartPostingEvent, 
							m_context.TerminatePostingThreadEvent 
						};
							bool end = false;
							do
							{
								// wake up whenever either event sets
								int nResult = WaitHandle.WaitAny( waitHandles );
								// WaitAny returns the array index of a signalled handle, lowest
								// index first. If both are set, a pending start is handled before
								// termination.
								switch ( nResult )
								{
									case 0:
										DoPosting();
										break;

									case 1:
										end = true;
										break;
								}
							}
							while ( !end );
						}
						else
						{
							Program.LogError( "Can't initialize SmartPosting's Global database" );
					}
					}
					else
					{
						// On failure the event is still set and IsPAWInitialized stays false, so
						// Start does not wait forever and returns false.
						m_context.PAWInitializedEvent.Set();
					}
				}
				catch ( Exception oe )
				{
					Program.LogError( "Unhandled exception in posting thread: {0}.", oe.ToString() );
					throw;
				}
			}
			finally
			{
				Program.Log( "Posting thread was terminated." );
			}
		}

		protected void DoPosting()
		{
			bool openCompany = false;
			try
			{
				openCompany = SmartPostingInterop.SmartPostingInterop.OpenCompany( m_context.CompanyPath );
				if (openCompany)
				{
					Program.Log("Company opened successfully.");
				}
				else
				{
					Program.LogError("Company failed to open at - {0} !!!!!!!!!", m_context.CompanyPath);
				}
				if (openCompany)
				{
					SmartPostingInterop.SmartPostingInterop.PostAll( m_context.PostingInfo );
				}
				else
				{
					// The reason is stored in PostingInfo, which the dispatcher reads once
					// PostingFinishedEvent is set.
					m_context.PostingInfo.ReasonForFinish = PostingInfo.ReasonForFinishEnum.kOpenCompanyFailed;
				}
			}
			catch ( Exception oe ) 
			{
				Program.LogError( "Handled exception in posting thread: {0}.", oe.ToString() );
				m_context.PostingInfo.ReasonForFinish = PostingInfo.ReasonForFinishEnum.kPostingError;
			}
			finally
			{
				if ( openCompany )
				{
					Program.Log( "Posting finished with reason: {0}, PostCount: {1}.", 
						m_context.PostingInfo.ReasonForFinish,
						m_context.PostingInfo.PostedCount);

					try
					{
						// Errors here are logged and swallowed so that CloseCompany still runs.
						CollectDataInteropHelper.EndSanCollectDataSession();
					}
					catch ( Exception oe )
					{
						Program.LogError( "Handled exception in posting Data Collection: {0}.", oe.ToString() );
					}
					
					bool closedCompany = SmartPostingInterop.SmartPostingInterop.CloseCompany();
					if (closedCompany)
					{
						Program.Log("Company closed successfully.");
					}
					else
					{
						Program.LogError("Company failed to close !!!!!!!!");
					}
				}
			}
			// The catch above swallows posting errors, so this line is reached after a success, a
			// failed open or a posting exception. The dispatcher's wait loop finishes only after
			// this is set.
			m_context.PostingFinishedEvent.Set();
		}

		// attributes
		protected PostingContext m_context;
		protected Thread m_thread;
	}
}
