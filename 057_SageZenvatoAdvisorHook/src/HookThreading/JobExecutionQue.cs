namespace Sage.Zenvato.Advisor.Hook.HookThreading
{
    using System.Collections.Generic;

    /// <summary>
    /// Holds the jobs currently running. It is accessed only under QueIO's lock, and the initial
    /// capacity of 3 is only a hint.
    /// </summary>
    internal class JobExecutionQue
    {
        List<ThreadJob> _executingJobs = new List<ThreadJob>(3);

        /// <summary>
        /// Clears the Job Execution Queue
        /// </summary>
        internal void RemoveAll()
        {
            _executingJobs.Clear();
        }

        /// <summary>
        /// Add the job to the execution queue.
        /// </summary>
        /// <param name="job"></param>
        internal void Add(ThreadJob job)
        {
            _executingJobs.Add(job);
        }

        /// <summary>
        /// Remove the job to the execution queue.
        /// </summary>
        /// <param name="job"></param>
        internal void Remove(ThreadJob job)
        {
            // List.Remove drops only the first matching entry and does nothing if the job is
            // absent.
            _executingJobs.Remove(job);
        }
    }
}
