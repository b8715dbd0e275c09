using System.Threading;
using Sage.Zenvato.DataAccess;

namespace Sage.Zenvato.SmartPostingService
{
    /// <summary>
    /// Answers the stop requests ('RS', 'RHS') of every queued company but the one being posted, which the
    /// dispatcher stops itself, and keeps its own heartbeat. SyncLock is held while it works, so the
    /// dispatcher can pick a company and record it in IdCompanyInprocess without it acting in between.
    /// </summary>
    internal class StopRequestThread
    {
        private const int INTERVAL = 1000;
        private readonly PostingContext m_context;
        private readonly Thread m_thread;
        private readonly object m_syncLock = new object();

        public StopRequestThread(PostingContext context)
        {
            m_context = context;
            m_thread = new Thread(new ThreadStart(ThreadProc));
            m_thread.IsBackground = true;
            m_thread.Name = "Stop Request Thread";
        }

        public object SyncLock
        {
            get { return m_syncLock; }
        }

        public Thread TheThread
        {
            get { return m_thread; }
        }

        public volatile int IdCompanyInprocess;

        public volatile bool TerminateThread;

        private void ThreadProc()
        {
            Program.Log("Stop request thread started.");
            try
            {
                while (!TerminateThread)
                {
                    try
                    {
                        lock (m_syncLock)
                        {
                            SmartPostingAccess.AnswerStopRequests(Dispatcher.GlobalDBOContext, IdCompanyInprocess);
                        }
                    }
                    catch (System.Exception e)
                    {
                        Program.LogError("Handled exception in stop request thread: {0}.", e.Message);
                    }
                    m_context.GenerateStopRequestHeartbeat();
                    Thread.Sleep(INTERVAL);
                }
            }
            finally
            {
                m_context.StopStopRequestHeartbeat();
                Program.Log("Stop request thread was terminated.");
            }
        }
    }
}
