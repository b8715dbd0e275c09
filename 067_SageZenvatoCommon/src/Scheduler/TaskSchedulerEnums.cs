namespace Sage.Zenvato.Common.Scheduler
{
    /// <summary>
    /// Values 0 to 7 follow the Task Scheduler 1.0 trigger-type order, so they must not be
    /// renumbered.
    /// </summary>
    enum TriggerType
    {
        /// <summary>
        /// Run once
        /// </summary>
        RunOnce = 0,

        /// <summary>
        ///run every N days
        /// </summary>
        RunDaily = 1,

        /// <summary>
        /// run every N weeks
        /// </summary>
        RunWeekly = 2,

        /// <summary>
        /// every N months
        /// </summary>
        RunMonthly = 3,

        /// <summary>
        /// every day N of every M month
        /// </summary>
        RunMonthlyDays = 4,

        /// <summary>
        /// Machine is idle
        /// </summary>
        OnIdle = 5,
        OnSystemStart = 6,
        OnLogon = 7
    }

    /// <summary>
    /// Values 1 to 5 match TASK_FIRST_WEEK through TASK_LAST_WEEK. The short base type matches the
    /// native 16-bit week field.
    /// </summary>
    public enum WhichWeek : short
    {
        FirstWeek = 1,
        SecondWeek = 2,
        ThirdWeek = 3,
        FourthWeek = 4,
        LastWeek = 5
    }

    /// <summary>
    /// Values are Task Scheduler SCHED_S_ status codes. As success HRESULTs they pass a SUCCEEDED
    /// check, so compare against them explicitly.
    /// </summary>
    public enum TaskStatus
    {
        /// <summary>
        ///Task will run at specified time/day
        /// </summary>
        Ready = 0x41300,

        Running = 0x41301,
        /// <summary>
        ///no time/day specified - On Idle
        /// </summary>
        NotScheduled = 0x41305,

        /// <summary>
        ///never been run - On Logon
        /// </summary>
        NeverRun = 0x41303,
        Disabled = 0x41302, //update task to run
        NoMoreRuns = 0x41304,  //All done - not scheduled to run again
        Terminated = 0x41306,
        NoTriggers = 0x41307,
        NoTriggerTime = 0x41308
    }
}
