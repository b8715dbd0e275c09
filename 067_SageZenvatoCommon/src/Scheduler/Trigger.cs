using System;
using System.Runtime.InteropServices;
using Sage.Zenvato.Common.Scheduler.TaskSchedulerInterop;

namespace Sage.Zenvato.Common.Scheduler
{
    /// <summary>
    /// Days for weekly and monthly triggers; the values are the Task Scheduler TASK_SUNDAY.. flags.
    /// </summary>
    [Flags]
    public enum DaysOfTheWeek : short
    {
        Sunday = 0x1,
        Monday = 0x2,
        Tuesday = 0x4,
        Wednesday = 0x8,
        Thursday = 0x10,
        Friday = 0x20,
        Saturday = 0x40
    }

    /// <summary>
    /// Months for monthly triggers; the values are the Task Scheduler TASK_JANUARY.. flags.
    /// </summary>
    [Flags]
    public enum MonthsOfTheYear : short
    {
        January = 0x1,
        February = 0x2,
        March = 0x4,
        April = 0x8,
        May = 0x10,
        June = 0x20,
        July = 0x40,
        August = 0x80,
        September = 0x100,
        October = 0x200,
        November = 0x400,
        December = 0x800
    }

    /// <summary>
    /// One trigger of a scheduled task: the TASK_TRIGGER data, and the task's ITaskTrigger when the
    /// trigger belongs to a saved task, which SyncTrigger writes the data back to.
    /// </summary>
    public abstract class Trigger
    {
        internal TaskTrigger m_taskTrigger;
        internal ITaskTrigger m_iTaskTrigger;

        /// <summary>
        /// A new trigger, starting today.
        /// </summary>
        protected Trigger()
        {
            DateTime today = DateTime.Today;
            m_taskTrigger.TriggerSize = (ushort)Marshal.SizeOf(typeof(TaskTrigger));
            m_taskTrigger.BeginYear = (ushort)today.Year;
            m_taskTrigger.BeginMonth = (ushort)today.Month;
            m_taskTrigger.BeginDay = (ushort)today.Day;
        }

        /// <summary>
        /// A trigger read from a task.
        /// </summary>
        internal Trigger(ITaskTrigger iTrigger)
        {
            if (iTrigger == null)
                throw new ArgumentNullException("iTrigger");
            m_iTaskTrigger = iTrigger;
            m_taskTrigger.TriggerSize = (ushort)Marshal.SizeOf(typeof(TaskTrigger));
            iTrigger.GetTrigger(ref m_taskTrigger);
        }

        protected void SetStartTime(ushort hour, ushort minutes)
        {
            m_taskTrigger.StartHour = hour;
            m_taskTrigger.StartMinute = minutes;
            SyncTrigger();
        }

        /// <summary>
        /// Moves the start date and time by the given conversion and writes it to the task.
        /// </summary>
        internal void ShiftStart(Func<DateTime, DateTime> convert)
        {
            DateTime start = convert(new DateTime(m_taskTrigger.BeginYear, m_taskTrigger.BeginMonth, m_taskTrigger.BeginDay,
                m_taskTrigger.StartHour, m_taskTrigger.StartMinute, 0));
            m_taskTrigger.BeginYear = (ushort)start.Year;
            m_taskTrigger.BeginMonth = (ushort)start.Month;
            m_taskTrigger.BeginDay = (ushort)start.Day;
            m_taskTrigger.StartHour = (ushort)start.Hour;
            m_taskTrigger.StartMinute = (ushort)start.Minute;
            SyncTrigger();
        }

        /// <summary>
        /// Writes the data to the task's trigger, when the trigger belongs to a task.
        /// </summary>
        protected void SyncTrigger()
        {
            if (m_iTaskTrigger != null)
            {
                m_iTaskTrigger.SetTrigger(ref m_taskTrigger);
            }
        }
    }
}
