namespace Sage.Zenvato.Common.Scheduler
{
    /// <summary>
    /// Runs the task when the computer is started.
    /// </summary>
    public class TriggerOnSystemStart : Trigger
    {
        public TriggerOnSystemStart() : base()
        {
            m_taskTrigger.Type = TaskSchedulerInterop.TaskTriggerType.EVENT_TRIGGER_AT_SYSTEMSTART;
        }

        /// <summary>
        /// Wraps an existing trigger; unlike the public constructor, this does not set the type.
        /// </summary>
        internal TriggerOnSystemStart(TaskSchedulerInterop.ITaskTrigger iTrigger)
            : base(iTrigger)
        {
        }
    }
}
