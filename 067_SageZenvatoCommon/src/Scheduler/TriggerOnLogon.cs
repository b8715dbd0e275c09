/*
 * Trigger whose type is the logon event; the internal constructor wraps an existing native trigger
 * instead.
 */
namespace Sage.Zenvato.Common.Scheduler
{
    public class TriggerOnLogon : Trigger
    {
        public TriggerOnLogon() : base()
        {
            m_taskTrigger.Type = TaskSchedulerInterop.TaskTriggerType.EVENT_TRIGGER_AT_LOGON;
        }

        internal TriggerOnLogon(TaskSchedulerInterop.ITaskTrigger iTrigger)
            : base(iTrigger)
        {
        }
    }
}
