using System;
using System.IO;
using System.Threading;
using System.Collections.Generic;

using MelmeNex.Old.Utilities;

namespace Sage.Zenvato.Advisor.Hook.HookThreading
{
    /// <summary>
    /// Pool of worker threads that pull jobs from a shared wait queue; the thread set is guarded by
    /// _threadQueCollectLock and every abort path removes threads under that lock but aborts them
    /// only after releasing it.
    /// </summary>
    internal class ThreadManager : IDisposable
    {
        #region static settings

        /// <summary>
        /// With 3 STA and 0 non-STA threads the pool never exceeds 3 threads, and only STA threads
        /// are ever created.
        /// </summary>
        static int NBR_STA_THREADS = 3;
        static int NBR_NON_STA_THREADS = 0;
        /// <summary>
        /// A new thread is requested only once more than 3 jobs are waiting, so short bursts are
        /// served by the existing threads.
        /// </summary>
        static int NBR_WAIT_JOBS_BEFORE_NEW_THREAD = 3;
        /// <summary>
        /// Reaching this many timed-out threads in one check is logged as an error; it does not
        /// limit anything.
        /// </summary>
        static int MAX_TIMEOUT_THREADS = 2;

        /// <summary>
        /// Above 100 waiting jobs QueAvailable turns false and AddToQue rejects new work.
        /// </summary>
        static int MAX_NBR_SIZE_JOB_WAIT_QUEUE = 100;
        static int WAIT_TIME_FOR_QUEUE = 3000;
        static int WAIT_TIME_FOR_QUEUE_FOR_ABORT = 6000;

        #endregion

        #region private fields

        private QueIO _queIO = new QueIO();
        private HashSet<ThreadObj> _threadCollect = new HashSet<ThreadObj>();

        #endregion

        #region properties

        /// <summary>
        /// Lock waits scale with the pool size: 3000 ms times 3 threads gives 9000 ms here.
        /// </summary>
        private int General_QueWaitTime { get { return WAIT_TIME_FOR_QUEUE * (NBR_STA_THREADS + NBR_NON_STA_THREADS); } }
        /// <summary>
        /// Thread-end handling waits twice as long, 18000 ms with 3 threads, so a thread ending
        /// itself is rarely left in the collection.
        /// </summary>
        private int QueWaitTimeForEndThreadProcessing { get { return WAIT_TIME_FOR_QUEUE * 2 * (NBR_STA_THREADS + NBR_NON_STA_THREADS); } }
        /// <summary>
        /// Abort paths wait 6000 ms per thread, 18000 ms with 3 threads.
        /// </summary>
        private int AbortProcessing_QueWaitTime { get { return WAIT_TIME_FOR_QUEUE_FOR_ABORT * (NBR_STA_THREADS + NBR_NON_STA_THREADS); } }

        /// <summary>
        /// False once disposed, once shutdown has begun, or when the wait queue holds more than 100
        /// jobs; exactly 100 is still accepted.
        /// </summary>
        public bool QueAvailable { get { return !_disposed && !ThreadsStopped && !(_queIO.WaitQueCount() > MAX_NBR_SIZE_JOB_WAIT_QUEUE); } }

        protected bool ThreadsStopped { get; set; }

        #endregion

        /// <summary>
        /// Separate signals let STA and non-STA workers be woken independently for jobs of their
        /// apartment type.
        /// </summary>
        internal AutoResetEvent STAThreadEvent = new AutoResetEvent(false);
        internal AutoResetEvent ThreadEvent = new AutoResetEvent(false);

        #region construction/destruction

        internal ThreadManager()
        {
            CreateStartupThread();
        }

        #endregion

        #region IDisposable members

        protected bool _disposed;

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            // Dispose runs once; _queIO is null afterwards, so calls that use the queue must not
            // come after Dispose.
            if (!_disposed)
            {
                if (disposing)
                {
                    _queIO.Dispose();
                }
                _queIO = null;
                _disposed = true;
            }
        }
        #endregion

        #region private/protected members

        private object _threadQueCollectLock = new object();       

        #endregion

        #region private methods

        /// <summary>
        /// Only one thread of each kind is started up front; the rest are added on demand by
        /// StartNewThread.
        /// </summary>
        private void CreateStartupThread()
        {
            // Create the initial non STA thread....
            if (NBR_NON_STA_THREADS > 0)
            {
                ThreadObj newThread = ThreadObj.Create(false);
                newThread.Mgr = this;

                newThread.ThreadEndEvent += newThread_ThreadEndEvent;

                AddThreadObjToCollect(newThread);

                newThread.StartThread();
            }

            //....and then create the initial STA thread.
            if (NBR_STA_THREADS > 0)
            {
                ThreadObj newThread = ThreadObj.Create(true);
                newThread.Mgr = this;

                newThread.ThreadEndEvent += newThread_ThreadEndEvent;

                AddThreadObjToCollect(newThread);

                newThread.StartThread();
            }
        }

        /// <summary>
        /// Stage one of shutdown: flags every thread to stop but aborts only idle waiting threads,
        /// letting running jobs finish.
        /// </summary>
        protected void StopWaitingThreads()
        {
            // Set before taking the lock so QueAvailable refuses new jobs even if the lock cannot
            // be obtained.
            ThreadsStopped = true;
            
            // Get lock for the collection in case one of the threads is ending on its own at the same time and removing itself.
            if (Monitor.TryEnter(_threadQueCollectLock, AbortProcessing_QueWaitTime))
            {            
                var waitingThreads = new List<ThreadObj>(2);

                try
                {
                    foreach (var thread in _threadCollect)
                    {
                        thread.Stop = true;

                        if (thread.StateOfThread == ThreadObj.States.Waiting)
                        {
                            waitingThreads.Add(thread);
                        }
                    }

                    foreach (var thread in waitingThreads)
                    {
                        //Remove the thread from the collection and then abort the thread when no lock is held
                        RemoveThreadObjFromCollect(thread);
                    }
                }
                finally
                {
                    Monitor.Exit(_threadQueCollectLock);

                    // Abort runs after the lock is released so a thread unwinding from the abort
                    // can never block on the collection lock.
                    foreach (var thread in waitingThreads)
                    {
                        thread.InternalThread.Abort();
                    }
                }
            }
            else
            {
                IPALogger.Instance.WriteEvent(LogFile.RecordType.Error, string.Format("THREAD_MGR> TryStopAllThreads()> Failed to get lock on dictionary."));
            }
        }

        /// <summary>
        /// Stage two of shutdown: every remaining thread is aborted whatever its state, after its
        /// current job is aborted in the queue and its events detached.
        /// </summary>
        protected void AbortAllThreads()
        {
            ThreadsStopped = true;

            // Get lock for the collection in case one of the threads is ending on its own at the same time and removing itself.
            if (Monitor.TryEnter(_threadQueCollectLock, AbortProcessing_QueWaitTime))
            {
                var stoppedThreads = new List<ThreadObj>(4); // default if no abort sequence declared.

                try
                {
                    foreach (var thread in _threadCollect)
                    {
                        thread.Stop = true;
                        stoppedThreads.Add(thread);
                    }

                    foreach (var thread in stoppedThreads)
                    {
                        //Remove the thread from the collection and then abort the thread when no lock is held
                        RemoveThreadObjFromCollect(thread);
                    }
                }
                finally
                {
                    Monitor.Exit(_threadQueCollectLock);

                    foreach (var thread in stoppedThreads)
                    {
                        DetachAllForThreadAbort(thread);
                        thread.InternalThread.Abort();
                    }
                }
            }
            else
            {
                IPALogger.Instance.WriteEvent(LogFile.RecordType.Error, string.Format("THREAD_MGR> StopAllThreads()> Failed to get lock on dictionary."));
            }
        }

        /// <summary>
        /// Aborts only threads whose current job belongs to the given sequence category; the
        /// comparison is case-sensitive and threads with no category are never matched.
        /// </summary>
        public void AbortSequencedThreads(string sequenceCategory)
        {
            // Get lock for the collection in case one of the threads is ending on its own at the same time and removing itself.
            if (Monitor.TryEnter(_threadQueCollectLock, AbortProcessing_QueWaitTime))
            {
                var stoppedThreads = new List<ThreadObj>(4); // default if no abort sequence declared.

                try
                {
                    foreach (var thread in _threadCollect)
                    {
                        if (thread.CurrentJob != null)
                        {
                            string jobSequenceCategory = thread.GetSequenceCategoryFromJob();

                            // CurrentJob is read again because the owning thread may clear it
                            // between the two reads; the log line uses that same read.
                            ThreadJob currentJob = thread.CurrentJob;
                            if (currentJob != null && !string.IsNullOrEmpty(jobSequenceCategory) && string.Compare(jobSequenceCategory, sequenceCategory) == 0 )
                            {
                                IPALogger.Instance.WriteEvent(LogFile.RecordType.Informational, string.Format("THREAD_MGR> AbortSequencedThreads()> Aborting Sequence: {0}> Executing Method: {1}", sequenceCategory, currentJob.Command.CurrentMethodExecName));
                                thread.Stop = true;
                                stoppedThreads.Add(thread);
                            }
                        }
                    }

                    foreach (var thread in stoppedThreads)
                    {
                        //Remove the thread from the collection and then abort the thread when no lock is held
                        RemoveThreadObjFromCollect(thread);
                    }
                }
                finally
                {
                    Monitor.Exit(_threadQueCollectLock);

                    foreach (var thread in stoppedThreads)
                    {
                        DetachAllForThreadAbort(thread);
                        thread.InternalThread.Abort();
                    }
                }
            }
            else
            {
                IPALogger.Instance.WriteEvent(LogFile.RecordType.Error, string.Format("THREAD_MGR> AbortSequencedThreads()> Failed to get lock on dictionary."));
            }
        }

        /// <summary>
        /// Returns false without queuing when the manager is overloaded or shutting down; true
        /// means the job was queued, not that it ran.
        /// </summary>
        public bool AddToQue(ThreadCommand command)
        {
            // If we are overloaded return immediately without accepting the job.
            if (!QueAvailable)
            {
                return false;
            }

            ThreadJob newJob = new ThreadJob(command);

            // The job is queued before the event is set so that a woken worker finds it.
            _queIO.AddToWaitQue(newJob);

            if (newJob.RunAsSTA)
            {
                STAThreadEvent.Set();
            }
            else
            {
                ThreadEvent.Set();
            }

            try
            {
                int nbrWaitQueJobs = _queIO.WaitQueCount();

                // The count is read after the enqueue, so the fifth waiting job (count 4 > 3) is
                // the first to trigger growth.
                if (nbrWaitQueJobs > NBR_WAIT_JOBS_BEFORE_NEW_THREAD)
                {
                    StartNewThread();
                }
            }
            catch (TimeoutException)
            {
            }

            return true;
        }

        /// <summary>
        /// Adds at most one STA and one non-STA thread per call and never grows the pool past
        /// NBR_STA_THREADS + NBR_NON_STA_THREADS.
        /// </summary>
        internal virtual void StartNewThread()
        {
            if (Monitor.TryEnter(_threadQueCollectLock, General_QueWaitTime))
            {
                try
                {
                    //If we have more threads than our max, don't start anymore
                    if (_threadCollect.Count >= NBR_STA_THREADS + NBR_NON_STA_THREADS)
                    {
                        return;
                    }

                    int staCount = 0;

                    // Determine existing STA thread count.
                    foreach (var thread in _threadCollect)
                    {
                        if (thread.InternalThread.GetApartmentState() == ApartmentState.STA)
                        {
                            staCount++;
                        }
                    }
                    
                    // If the existing STA thread count is less than the max, start another STA thread.
                    if (staCount < NBR_STA_THREADS)
                    {
                        ThreadObj staNewThread = ThreadObj.Create(true);
                        staNewThread.Mgr = this;

                        staNewThread.ThreadEndEvent += newThread_ThreadEndEvent;

                        AddThreadObjToCollect(staNewThread);

                        staNewThread.StartThread();
                        staCount++;

                        IPALogger.Instance.WriteEvent(LogFile.RecordType.Informational, string.Format("THREAD_MGR> StartNewThread> Created New STA Thread. ThreadId: {0}.", staNewThread.InternalThread.ManagedThreadId));
                    } 

                    // If the current non-STA count is less than the max, start a non-STA thread....
                    if (_threadCollect.Count - staCount < NBR_NON_STA_THREADS)
                    {
                        ThreadObj nonStaNewThread = ThreadObj.Create(false);
                        nonStaNewThread.Mgr = this;

                        nonStaNewThread.ThreadEndEvent += newThread_ThreadEndEvent;

                        AddThreadObjToCollect(nonStaNewThread);

                        nonStaNewThread.StartThread();

                        IPALogger.Instance.WriteEvent(LogFile.RecordType.Informational, string.Format("THREAD_MGR> StartNewThread> Created New Non-STA Thread. ThreadId: {0}.", nonStaNewThread.InternalThread.ManagedThreadId));
                    }

                    IPALogger.Instance.WriteEvent(LogFile.RecordType.Informational, string.Format("THREAD_MGR> StartNewThread> Nbr Available Threads: {0}.", _threadCollect.Count));
                }
                finally
                {
                    Monitor.Exit(_threadQueCollectLock);
                }
            }
            else
            {
                IPALogger.Instance.WriteEvent(LogFile.RecordType.Error, string.Format("THREAD_MGR> StartNewThread()> Failed to get lock on dictionary."));
            }
        }

        /// <summary>
        /// Hands the worker a job for its apartment type and hooks completion so finishing one job
        /// wakes the pool for the next.
        /// </summary>
        internal ThreadJob GetNextExecJob(ApartmentState apartState)
        {
            ThreadJob job = _queIO.GetJobForExecution(apartState);

            if (job != null)
            {
                job.JobCompletedEvent += job_JobCompletedEvent;
            }

            return job;
        }
        
        /// <summary>
        /// Aborts running threads whose abortable job has run past its TimeOutInterval; jobs with
        /// no recorded start time are skipped.
        /// </summary>
        internal void CheckForThreadTimeoutx()
        {
            if (Monitor.TryEnter(_threadQueCollectLock, General_QueWaitTime))
            {
                List<ThreadObj> listTimedoutThreads = new List<ThreadObj>();
                try
                {
                    foreach (ThreadObj thread in _threadCollect)
                    {
                        if (thread.StateOfThread == ThreadObj.States.Running)
                        {
                            // Check for timeout if there is a job - only the owner of the thread can set and reset
                            // the CurrentJob property as it is not synchronous.
                            // and if there is a starting time.
                            ThreadJob job = thread.CurrentJob;

                            if (job != null && job.CanAbortForTimeout && !(job.StartTime.Ticks == DateTime.MinValue.Ticks))
                            {
                                // For example, a start of 10:00:00.000 with a 5000 ms interval
                                // gives a limit of 10:00:05.000.
                                long limiterTicks = job.StartTime.AddMilliseconds(job.TimeOutInterval).Ticks;

                                //If we are beyond the timeout threshold, this thread has timed-out
                                if (DateTime.Now.Ticks > limiterTicks)
                                {
                                    thread.Stop = true;
                                    listTimedoutThreads.Add(thread);
                                }
                            }
                        }
                    }

                    foreach (ThreadObj thread in listTimedoutThreads)
                    {
                        //Remove the thread from the collection and then abort the thread when no lock is held
                        RemoveThreadObjFromCollect(thread);
                    }

                    // If we have a lot of timedobut threads, policy is to log an error.
                    if (listTimedoutThreads.Count >= MAX_TIMEOUT_THREADS)
                    {
                        IPALogger.Instance.WriteEvent(LogFile.RecordType.Error, string.Format("THREAD_MGR> CheckForThreadTimeout()> Large number of threads on timeout queue."));
                    }
                }
                finally
                {
                    Monitor.Exit(_threadQueCollectLock);

                    foreach (ThreadObj thread in listTimedoutThreads)
                    {
                        // The threads are out of the collection but not yet aborted; CurrentJob may
                        // already have been cleared by a thread that finished its job.
                        ThreadJob currentJob = thread.CurrentJob;
                        IPALogger.Instance.WriteEvent(LogFile.RecordType.Informational, string.Format("THREAD_MGR> CheckForThreadTimeout()> Aborting thread. ThreadId: {0}, Executing: {1}.", thread.InternalThread.ManagedThreadId, currentJob != null ? currentJob.Command.CurrentMethodExecName : string.Empty));
                        DetachAllForThreadAbort(thread);
                        thread.InternalThread.Abort();
                    }
                }
            }
            else
            {
                IPALogger.Instance.WriteEvent(LogFile.RecordType.Error, string.Format("ThreadManager> CheckForThreadTimeout()> Failed to get lock on dictionary."));
            }
        }

        private void DetachJobReferences( ThreadJob job )
        {
            if (job != null)
            {
                job.JobCompletedEvent -= job_JobCompletedEvent;
            }
        }

        private void DetachThreadEvents(ThreadObj threadObj)
        {
            threadObj.ThreadEndEvent -= newThread_ThreadEndEvent;
        }

        /// <summary>
        /// The job is aborted in the queue before detaching, and the end event is detached so the
        /// aborted thread does not try to remove itself again.
        /// </summary>
        private void DetachAllForThreadAbort(ThreadObj threadObj)
        {
            _queIO.AbortJob(threadObj.CurrentJob);
            DetachJobReferences(threadObj.CurrentJob);
            DetachThreadEvents(threadObj);
        }
        #endregion

        #region events

        private void job_JobCompletedEvent(ThreadJob job)
        {
            // Wakes workers only while new work is accepted, so no thread is woken during shutdown
            // or overload.
            if (QueAvailable)
            {
                ThreadEvent.Set();
                STAThreadEvent.Set();
            }

            DetachJobReferences(job);
        }

        /// <summary>
        /// Raised by a thread that ends on its own; if the lock cannot be taken the thread stays in
        /// the collection and only an error is logged.
        /// </summary>
        private void newThread_ThreadEndEvent(ThreadObj threadObj)
        {
            // Get lock for the collection in case one of the threads is ending on its own at the same time and removing itself.
            if (Monitor.TryEnter(_threadQueCollectLock, QueWaitTimeForEndThreadProcessing))
            {
                try
                {
                    DetachThreadEvents(threadObj);
                    RemoveThreadObjFromCollect(threadObj);
                }
                finally
                {
                    Monitor.Exit(_threadQueCollectLock);
                }
            }
            else
            {
                IPALogger.Instance.WriteEvent(LogFile.RecordType.Error, string.Format("THREAD_MGR> newThread_ThreadEndEvent()> Failed to get lock on dictionary."));
            }
        }

        #endregion
        
        #region Manage threads
        public void Shutdown_Stage1()
        {
            StopWaitingThreads();
        }

        /// <summary>
        /// Must follow Shutdown_Stage1; it aborts whatever is still running and then shuts the
        /// queue down.
        /// </summary>
        public void Shutdown_Stage2()
        {
            AbortAllThreads();
            _queIO.Shutdown();
        }

        /// <summary>
        /// Callers must hold _threadQueCollectLock, apart from construction; HashSet is not thread
        /// safe.
        /// </summary>
        protected void AddThreadObjToCollect(ThreadObj threadObj)
        {
            if (!_threadCollect.Contains(threadObj))
            {
                _threadCollect.Add(threadObj);
            }
        }

        /// <summary>
        /// Callers must hold _threadQueCollectLock; removing a thread not in the set does nothing.
        /// </summary>
        protected void RemoveThreadObjFromCollect(ThreadObj threadObj)
        {
            _threadCollect.Remove(threadObj);
        }

        #endregion
    }
}
