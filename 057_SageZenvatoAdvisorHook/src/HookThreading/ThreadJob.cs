namespace Sage.Zenvato.Advisor.Hook.HookThreading
{
    using System;

    /// <summary>
    /// This class brokers the work needing to be done.
    /// </summary>
    internal class ThreadJob
    {
        /// <summary>
        /// Event handler delcaration
        /// </summary>
        /// <param name="job"></param>
        internal delegate void JobCompletedHandler(ThreadJob job);

        /// <summary>
        /// The default timeout, used when the command gives none.
        /// </summary>
        private volatile int _timeOut = 50000;
        
        /// <summary>
        /// The time at which this job started execution.     
        /// 
        /// MinValue indicates no execution yet!  
        /// </summary>
        public DateTime StartTime { get; private set; }

        /// <summary>
        /// Actual command 
        /// </summary>
        internal ThreadCommand Command { get; private set; }
        /// <summary>
        /// RunAsSTA
        /// </summary>
        internal bool RunAsSTA
        {
            get
            {
                return Command.RunAsSTA;
            }
        }

        /// <summary>
        /// Sequence category
        /// </summary>
        internal string SequenceCategory
        {
            get
            {
                return Command.SequenceCategory;
            }
        }

        /// <summary>
        /// TimoutInterval
        /// </summary>
        internal int TimeOutInterval
        {
            get
            {
                if (Command.TimeOutInterval > 0)
                {
                    return Command.TimeOutInterval;
                }
                
                return _timeOut;
            }
        }

        /// <summary>
        /// CanAbortForTimeout
        /// </summary>
        public bool CanAbortForTimeout
        {
            get
            {
                return Command.CanAbortForTimeout;
            }
        }

        internal event JobCompletedHandler JobCompletedEvent;
        
        internal ThreadJob(ThreadCommand cmd)
        {
            Command = cmd;            
            //use MinValue to indicate not running yet
            StartTime = DateTime.MinValue;
        }

        internal void Execute()
        {
            try
            {
                // Set just before running, so the elapsed time covers only execution, not queue
                // wait.
                StartTime = DateTime.Now;
                Command.Execute();
            }
            finally
            {
                // The completion event fires even on exception, so QueIO always releases the job's
                // sequence category. The exception still propagates to ThreadProc and ends that
                // thread.
                OnJobCompleted();
            }
        }

        protected void OnJobCompleted()
        {
            // The delegate is copied to a local so an unsubscribe during the call cannot null it
            // after the check.
            JobCompletedHandler jobCompletedDelegate = JobCompletedEvent;
            
            if (jobCompletedDelegate != null)
            {
                jobCompletedDelegate(this);
            }
        }
    }
}
