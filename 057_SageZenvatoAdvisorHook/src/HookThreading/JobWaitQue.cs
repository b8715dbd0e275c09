namespace Sage.Zenvato.Advisor.Hook.HookThreading
{
    using System.Collections.Generic;
    using System.Threading;

    /// <summary>
    /// Collection of jobs that have been submitted but haven't been scheudled to be run on a thread managed by Thread Manger.
    /// </summary>
    internal class JobWaitQue
    {
        /// <summary>
        /// Waiting jobs are kept in submission order. Scanning from the front gives FIFO order
        /// among the jobs that are eligible.
        /// </summary>
        private List<ThreadJob> _jobsWaiting = new List<ThreadJob>(6);
        /// <summary>
        /// Maps each sequence category to the one job of that category now executing. Null
        /// categories are never stored.
        /// </summary>
        private Dictionary<string, ThreadJob> _executingSequences = new Dictionary<string, ThreadJob>(3);

        internal void RemoveAll()
        {
            _executingSequences.Clear();
            _jobsWaiting.Clear();
        }

        internal int WaitCount
        {
            get
            {
                return _jobsWaiting.Count;
            }
        }

        /// <summary>
        /// Add to Jobs that are in wait. 
        /// </summary>
        /// <param name="job"></param>
        internal void AddToWait(ThreadJob job)
        {   
            //Note:-
            //Since we are a simple List<ThreadJob> and no particular sorting is need.  Items are just appended to the end of the list 
            _jobsWaiting.Add(job);        
        }

        /// <summary>
        /// This method removes the job's sequence from the execution state.
        /// 
        /// If there is a SequenceCategory associated with the Job then there can be no more than 1 pending Wait or Execute Job.  
        /// 
        /// SequenceCategory in the context of the UIA can be used to control flow of threads.  This would be in the case where 
        /// multiple jobs use the same out-proc component that cannot handle multiple calls at once.
        /// </summary>
        /// <param name="job"></param>
        internal void RemoveJobFromExecutionState(ThreadJob job)
        {
            if (job.SequenceCategory != null)
            {
                // Removing by category releases the category whichever job of that category is
                // passed in.
                if (_executingSequences.ContainsKey(job.SequenceCategory))
                {    
                    _executingSequences.Remove(job.SequenceCategory);
                }
            }
        }

        /// <summary>
        /// This method puts the job's sequence in the execution state.
        /// 
        /// If there is a SequenceCategory associated with the Job then there can be no more than 1 pending Wait or Execute Job.  
        /// 
        /// SequenceCategory in the context of the UIA can be used to control flow of threads.  This would be in the case where 
        /// multiple jobs use the same out-proc component that cannot handle multiple calls at once.
        /// </summary>
        /// <param name="job"></param>
        internal void PutJobInExecutionState(ThreadJob job)
        {
            if (job.SequenceCategory != null)
            {
                // The first job wins. A second job of the same category is not recorded, so the
                // dictionary still points to the first.
                if (!_executingSequences.ContainsKey(job.SequenceCategory))
                {
                    _executingSequences.Add(job.SequenceCategory, job);
                }                
            }
        }

        /// <summary>
        /// Only jobs whose SequenceCategory is not in _ExecutingSequences are considered.
        /// 
        /// An MTA thread takes the first such job that is not RunAsSTA.
        /// An STA thread takes the first such job that is RunAsSTA; if there is none it takes the first such job.
        /// The job taken is removed from the wait queue and its sequence is placed in the execution state.
        /// </summary>
        /// <param name="threadStateType"></param>
        /// <returns></returns>
        internal ThreadJob GetJobPutInExecutionState(ApartmentState threadStateType )
        {
            ThreadJob candJob = null;
            // Jobs whose category is already executing are skipped but stay queued until the
            // category is released.
            foreach (var job in _jobsWaiting)
            {
                if (job.SequenceCategory == null || !_executingSequences.ContainsKey(job.SequenceCategory))
                {
                    //Check if the Thread Type match the thread's STA value
                    if (threadStateType == ApartmentState.STA)
                    {
                        //At this point this is an STA thread. An STA thread can also perform an MTA job
                        if (candJob == null && !job.RunAsSTA)
                        {
                            candJob = job;
                        }
                        else if (job.RunAsSTA)
                        {
                            candJob = job;
                            break;
                        }
                    }
                    else
                    {
                        //At this point this is an MTA thread
                        if (job.RunAsSTA == false)
                        {
                            candJob = job;
                            break;
                        }
                    }
                }
            }

            //Take It off the Jobs waiting Queue and apply what ever rules we may need to place job in Execution sequence.
            if (candJob != null)
            {
                // Removal and category reservation happen together, so a second poll cannot pick
                // another job of the same category.
                _jobsWaiting.Remove(candJob);
                PutJobInExecutionState(candJob);
            }

            return candJob;
        }
    }
}
