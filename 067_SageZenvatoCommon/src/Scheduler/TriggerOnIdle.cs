/*
 * Trigger whose type is the idle event; the internal constructor wraps an existing native trigger
 * instead.
 */
namespace Sage.Zenvato.Common.Scheduler
{
    public class TriggerOnIdle : Trigger
    {
        public TriggerOnIdle() : base()
        {
            m_taskTrigger.Type = TaskSchedulerInterop.TaskTriggerType.EVENT_TRIGGER_ON_IDLE;
        }

        internal TriggerOnIdle(TaskSchedulerInterop.ITaskTrigger iTrigger)
            : base(iTrigger)
        {
        }
    }
}
