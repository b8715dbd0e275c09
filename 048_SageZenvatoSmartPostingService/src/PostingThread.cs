/*
 * Runs SmartPosting work on a dedicated background STA thread. The thread first adopts the
 * database-engine thread data stored by the dispatcher, initialises SmartPosting and its global
 * database, and reports the result through PAWInitializedEvent. It then waits on the context's
 * events: each start signal opens the context's company, posts everything, ends the
 * data-collection session, closes the company and sets PostingFinishedEvent; the terminate signal
 * ends the thread.
 */
using System;
using System.Threading;
using Sage.Zenvato.BusinessLogic.Diagnostic;
using Sage.Zenvato.Common;

using Sage.Zenvato.SmartPostingInterop;
using Sage.Zenvato.InterOp.Managed;

namespace Sage.Zenvato.SmartPostingService
{
    internal class PostingThread
    {
        protected PostingContext m_context;
        protected Thread m_thread;

        #region public members

        /// <summary>
        /// Registers itself as the context's posting thread; the thread is started later through
        /// PostingContext.StartPostingThread.
        /// </summary>
        public PostingThread(PostingContext context)
        {
            m_context = context;
            m_thread = new Thread(new ThreadStart(PostingThreadProc));
            // As a background thread it does not keep the process alive on its own.
            m_thread.IsBackground = true;
            m_thread.Name = "Posting Thread";
            m_thread.SetApartmentState(ApartmentState.STA);
            m_context.PostingThread = this;
        }

        public Thread TheThread
        {
            get { return m_thread; }
        }

        /// <summary>
        /// Asks SmartPosting to stop posting; DoPosting then returns from PostAll and reports
        /// through PostingFinishedEvent.
        /// </summary>
        public void StopPosting()
        {
            SmartPostingInterop.SmartPostingInterop.StopPosting();
        }

        #endregion





        #region protected methods

        protected void PostingThreadProc()
        {
            try
            {
                Program.Log("Posting thread started.");
                UIHandler.InstallPostingHook();
 
                // The order of thread creation and initialization is 
                // very important! DO NOT MODIFY!

                // In order to pass the same context (the main thread context)
                // to the other threads, we need to 
                // call SmartPostingInterop.SmartPostingInterop.SetDBEngineThreadData(),
                // which will relay all the DBOFactory in the Posting/Stop Threads back to
                // the main thread dbOperationContext.
                SmartPostingInterop.SmartPostingInterop.SetDBEngineThreadData();
                // Global database setup is attempted only after SmartPosting initialises; either
                // failure leaves IsPAWInitialized false.
                if (SmartPostingInterop.SmartPostingInterop.InitializePAW())
                {
                    if (SmartPostingInterop.SmartPostingInterop.InitializeGlobalDB())
                    {
                        m_context.IsPAWInitialized = true;
                        // IsPAWInitialized is set before the event so that Start, once woken,
                        // reads true.
                        m_context.PAWInitializedEvent.Set();
                    
                        //	Wait for*Event and terminateThreadEvent
                        WaitHandle[] waitHandles = {m_context.StartPostingEvent,
                                                    m_context.TerminatePostingThreadEvent};

                        bool bDone = false;
                        do
                        {
                            // WaitAny returns the lowest signalled index, so a pending start
                            // signal is handled before a terminate signal set at the same time.
                            switch (WaitHandle.WaitAny(waitHandles))
                            {
                                case 0: // startPostingEvent
                                    // Start posting
                                    DoPosting();
                                    break;

                                case 1:  // terminateThreadEvent
                                    bDone = true;
                                    break;
                            }
                        } while (!bDone);
                    }
                    else
                    {
                        Program.LogError("Can't initialize SmartPosting's Global database");
                        // Setting the event on failure lets Start stop waiting; it then sees
                        // IsPAWInitialized still false.
                        m_context.PAWInitializedEvent.Set();
                    }
                }
                else
                {
                    m_context.PAWInitializedEvent.Set();
                }
            }
            catch (Exception e)
            {
                Program.LogError("Unhandled exception in posting thread: {0}.", e.ToString());
                throw;
            }
            finally
            {
                Program.Log("Posting thread was terminated.");
            } // try loop
        }

        /// <summary>
        /// Runs once per start signal for the company path set by the dispatcher. A company that
        /// fails to open is reported with the in-use-exclusively reason, and an exception is
        /// reported with the Unknown reason. Both leave the posted count as it was.
        /// </summary>
        protected  void  DoPosting()
        {
            bool bCompanyOpened = false;

            try
            {
                // Open company
                bCompanyOpened = SmartPostingInterop.SmartPostingInterop.OpenCompany(m_context.CompanyPath);
                if (bCompanyOpened)
                {
                    Program.Log("Company opened successfully.");
                }
                else
                {
                    Program.LogError( "Company failed to open at - {0} !!!!!!!!!", m_context.CompanyPath);
                }

                if (bCompanyOpened)
                {
                    // POST BABY, POST!!!
                    SmartPostingInterop.SmartPostingInterop.PostAll(m_context.PostingInfo);
                }
                else
                {
                    // Without an open company nothing is posted, and UpdateProgress only records
                    // the posted count for this reason.
                    m_context.PostingInfo.ReasonForFinish = PostingInfo.ReasonForFinishEnum.CantOpenCompany_InUseExclusively;
                }
            }
            catch (Exception e)
            {
                Program.LogError("Handled exception in posting thread: {0}.", e.ToString());
                m_context.PostingInfo.ReasonForFinish = PostingInfo.ReasonForFinishEnum.Unknown;
            }
            finally
            {
 
                // When done (if company was opened), close company,
                // update progress in the DB etc.
                if (bCompanyOpened)
                {
                    Program.Log("Posting finished with reason: {0}, PostCount: {1}.", m_context.PostingInfo.ReasonForFinish, m_context.PostingInfo.PostedCount);

                    //
                    // Flush data collection prior to session close:
                    // Calling EndSanCollectDataSession closes the SPArap/SPApap sessions, which automatically flushes (serially) the appropriate pending data collection record to translocn

                    try
                    {
                        // A failure here is logged but does not prevent the company from being
                        // closed.
                        CollectDataInteropHelper.EndSanCollectDataSession();
                    }
                    catch (Exception e)
                    {
                        Program.LogError("Handled exception in posting Data Collection: {0}.", e.ToString());
                        
                    }

                    if (SmartPostingInterop.SmartPostingInterop.CloseCompany())
                    {
                        Program.Log("Company closed successfully.");
                    }
                    else
                    {
                        Program.LogError( "Company failed to close !!!!!!!!");
                    }


                }
            }
            
            // Reached after a normal run or a caught exception; the dispatcher's zero-timeout poll
            // and StopCompany's 10 s wait both look at this event.
            m_context.PostingFinishedEvent.Set();
        }
        #endregion
    }
}
