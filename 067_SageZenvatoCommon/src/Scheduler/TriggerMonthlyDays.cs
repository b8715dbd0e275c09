/*
 * Builds and edits a Task Scheduler trigger that fires on chosen weekdays of chosen weeks in
 * chosen months. Every value lives in the monthlyDOW part of the inherited m_taskTrigger
 * structure, and each property setter calls SyncTrigger after writing, so the change is passed on
 * from that structure rather than kept only in it.
 */
namespace Sage.Zenvato.Common.Scheduler
{
    public class TriggerMonthlyDays : Trigger
    {
        public TriggerMonthlyDays(short hour, short minutes, DaysOfTheWeek daysOfTheWeek, WhichWeek whichWeeks, MonthsOfTheYear months)
        {
            SetStartTime((ushort)hour, (ushort)minutes);
            m_taskTrigger.Type = TaskSchedulerInterop.TaskTriggerType.TIME_TRIGGER_MONTHLYDOW;
            // The flag enums go through short to ushort because the structure fields take unsigned
            // 16-bit values; the casts keep the bit pattern as it is.
            m_taskTrigger.Data.monthlyDOW.WhichWeek = (ushort)(short)whichWeeks;
            m_taskTrigger.Data.monthlyDOW.DaysOfTheWeek = (ushort)(short)daysOfTheWeek;
            m_taskTrigger.Data.monthlyDOW.Months = (ushort)(short)months;
        }

        /// <summary>
        /// Defaults to every month by OR-ing all twelve MonthsOfTheYear flags together.
        /// </summary>
        public TriggerMonthlyDays(short hour, short minutes, DaysOfTheWeek daysOfTheWeek, WhichWeek whichWeeks) 
            : this(hour, minutes, daysOfTheWeek, whichWeeks, MonthsOfTheYear.January | MonthsOfTheYear.February | MonthsOfTheYear.March | MonthsOfTheYear.April | MonthsOfTheYear.May | MonthsOfTheYear.June | MonthsOfTheYear.July | MonthsOfTheYear.August | MonthsOfTheYear.September | MonthsOfTheYear.October | MonthsOfTheYear.November | MonthsOfTheYear.December)
        {
        }

        /// <summary>
        /// Wraps an existing native trigger through the base constructor, so no type or schedule
        /// data is set here.
        /// </summary>
        internal TriggerMonthlyDays(TaskSchedulerInterop.ITaskTrigger iTrigger) : base(iTrigger)
        {
        }

        /// <summary>
        /// Exposed as a raw short rather than WhichWeek, so callers read and write the flag bits
        /// directly.
        /// </summary>
        public short WhichWeeks
        {
            get { return (short)m_taskTrigger.Data.monthlyDOW.WhichWeek; }
            set
            {
                m_taskTrigger.Data.monthlyDOW.WhichWeek = (ushort)value;
                SyncTrigger();
            }
        }

        public DaysOfTheWeek WeekDays
        {
            get { return (DaysOfTheWeek)(short)m_taskTrigger.Data.monthlyDOW.DaysOfTheWeek; }
            set
            {
                m_taskTrigger.Data.monthlyDOW.DaysOfTheWeek = (ushort)(short)value;
                SyncTrigger();
            }
        }

        public MonthsOfTheYear Months
        {
            get { return (MonthsOfTheYear)(short)m_taskTrigger.Data.monthlyDOW.Months; }
            set
            {
                m_taskTrigger.Data.monthlyDOW.Months = (ushort)(short)value;
                SyncTrigger();
            }
        }
    }
}
