namespace Sage.Zenvato.Advisor.Hook.HookThreading
{
    using System;
    using System.Threading;

    /// <summary>
    /// Holds the wait and execution queues behind one recursive reader/writer lock. After Shutdown,
    /// adds and removals are ignored and polls return null.
    /// </summary>
    internal class QueIO : IDisposable
    {
        private JobExecutionQue _jobExec = new JobExecutionQue();
        private JobWaitQue _jobWaiting = new JobWaitQue();
        /// <summary>
        /// Recursion is allowed because the completion path can reach RemoveFromJobQue, which takes
        /// the write lock, while the lock may already be held.
        /// </summary>
        protected ReaderWriterLockSlim _rwLock = new ReaderWriterLockSlim(LockRecursionPolicy.SupportsRecursion);
        protected bool _disposed;
        protected bool _shutdown;

        //This number is arbitrary but we need a number to wait for before a timeout.
        private static int WAIT_TIME_FOR_QUEUE = 1000;

        /// <summary>
        /// This method is called to let the class know that the owner of this class doesnt want it to do any processing.  
        /// This results in the class freeing it allocated resources. 
        /// </summary>
        internal void Shutdown()
        {
            // If the write lock is not acquired within the timeout, shutdown is silently skipped
            // and the queues stay live.
            if (_rwLock.TryEnterWriteLock(WAIT_TIME_FOR_QUEUE))
            {
                try
                {
                    _jobExec.RemoveAll();
                    _jobWaiting.RemoveAll();
                    _shutdown = true;
                }
                finally
                {
                    _rwLock.ExitWriteLock();
                }
            }
        }

        /// <summary>
        /// Wait que count can be use to know if any jobs are in wait que.  This could be use by ThreadManager to 
        /// determine if it should create new thread in attempt to complete work faster.  
        /// </summary>
        public int WaitQueCount()
        {
            // Read without the lock, so the count may be stale.
            return _jobWaiting.WaitCount;
        }

        /// <summary>
        /// Add the Job to the Wait Queue
        /// </summary>
        /// <param name="job"></param>
        internal void AddToWaitQue(ThreadJob job)
        {
            // A write lock is needed because adding mutates the wait list and category map.
            if (_rwLock.TryEnterWriteLock(WAIT_TIME_FOR_QUEUE))
            {
                try
                {
                    // After shutdown the job is dropped without an exception.
                    if (_shutdown)
                    {
                        return;
                    }

                    _jobWaiting.AddToWait(job);
                }
                finally
                {
                    _rwLock.ExitWriteLock();
                }
            }
            else
            {
                throw new TimeoutException("QueIO> AddToWaitQue()> Timeout accessing Job Wait Queue.");
            }
        }

        /// <summary>
        /// This retrieves the job from the Wait Que and Places it in the Execution Queue 
        /// </summary>
        /// <param name="threadStateType"></param>
        internal ThreadJob GetJobForExecution(ApartmentState threadStateType)
        {
            
            // A write lock is needed because taking a job mutates both queues and the category
            // map.
            if (_rwLock.TryEnterWriteLock(WAIT_TIME_FOR_QUEUE))
            {
                ThreadJob job = null;
                try
                {
                    if (_shutdown)
                    {
                        return null;
                    }
                    job = _jobWaiting.GetJobPutInExecutionState(threadStateType);
                    if (job != null)
                    {
                        //Put the job in execution state by put it on the JobsBeingExecuted Queue.
                        _jobExec.Add(job);
                        // Completion is wired here so the job's category is released when Execute
                        // finishes, even on exception.
                        job.JobCompletedEvent += new ThreadJob.JobCompletedHandler(job_JobCompletedEvent);
                    }
                }
                finally
                {
                    _rwLock.ExitWriteLock();
                }

                return job;
            }
            // A timeout reaches ThreadProc and ends the calling thread.
            throw new TimeoutException("QueIO> GetJobForExecution()> Timeout accessing Job Wait Queue.");
        }

        internal void RemoveFromJobQue(ThreadJob job)
        {
            if (job != null)
            {
                if (_rwLock.TryEnterWriteLock(WAIT_TIME_FOR_QUEUE))
                {
                    try
                    {
                        if (_shutdown)
                        {
                            return;
                        }

                        // Releases the job's category so other waiting jobs of that category
                        // become eligible.
                        _jobWaiting.RemoveJobFromExecutionState(job);
                        _jobExec.Remove(job);
                    }
                    finally
                    {
                        _rwLock.ExitWriteLock();
                    }
                }
                else
                {
                    throw new TimeoutException("QueIO> RemoveFromJobQue()> Timeout accessing Job Wait Queue.");
                }
            }
        }

        /// <summary>
        /// This method can be called by the ThreadJob's event JobCompletedEvent or by the abort thread job method.
        /// </summary>
        /// <param name="job"></param>
        protected void MoveJobToCompletedState(ThreadJob job)
        {
            // After shutdown, completed jobs keep their handler, because the queues were already
            // cleared.
            if (!_shutdown)
            {
                if (job != null)
                {
                    RemoveFromJobQue(job);
                    // unregister event
                    job.JobCompletedEvent -= new ThreadJob.JobCompletedHandler(job_JobCompletedEvent);
                }
            }
        }

        internal void AbortJob(ThreadJob job)
        {
            MoveJobToCompletedState(job);
        }

        private void job_JobCompletedEvent(ThreadJob job)
        {
            MoveJobToCompletedState(job);
        }

        //Dispose event
        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (!_disposed)
            {
                if (disposing)
                { 
                    _rwLock.Dispose();                              
                }
                // The fields are nulled even when not disposing. Any later call throws
                // NullReferenceException.
                _rwLock = null;
                _jobExec = null;
                _jobWaiting = null;
                _disposed = true;
            }
        }

    }
}
