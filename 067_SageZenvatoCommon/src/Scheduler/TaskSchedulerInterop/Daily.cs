/*
 * Holds the interval in days for a daily trigger.
 */
namespace Sage.Zenvato.Common.Scheduler.TaskSchedulerInterop
{
    struct Daily
    {
        public ushort DaysInterval;
    }
}
