using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;
using Sage.Zenvato.Common.Scheduler.TaskSchedulerInterop;

namespace Sage.Zenvato.Common.Scheduler
{
    /// <summary>
    /// Work item flags of Task Scheduler 1.0 (TASK_FLAG_..., mstask.h).
    /// </summary>
    [Flags]
    public enum TaskFlags
    {
        None = 0,
        Interactive = 0x1,
        DeleteWhenDone = 0x2,
        Disabled = 0x4,
        StartOnlyIfIdle = 0x10,
        KillOnIdleEnd = 0x20,
        DontStartIfOnBatteries = 0x40,
        KillIfGoingOnBatteries = 0x80,
        RunOnlyIfDocked = 0x100,
        Hidden = 0x200,
        RunIfConnectedToInternet = 0x400,
        RestartOnIdleResume = 0x800,
        SystemRequired = 0x1000,
        TASK_FLAG_RUN_ONLY_IF_LOGGED_ON = 0x2000
    }

    /// <summary>
    /// Runs every DaysInterval days at the start time.
    /// </summary>
    public class TriggerDaily : Trigger
    {
        public TriggerDaily(short hour, short minutes, short daysInterval)
        {
            SetStartTime((ushort)hour, (ushort)minutes);
            m_taskTrigger.Type = TaskTriggerType.TIME_TRIGGER_DAILY;
            m_taskTrigger.Data.daily.DaysInterval = (ushort)daysInterval;
        }

        internal TriggerDaily(ITaskTrigger iTrigger) : base(iTrigger)
        {
        }

        public short DaysInterval
        {
            get { return (short)m_taskTrigger.Data.daily.DaysInterval; }
        }
    }

    /// <summary>
    /// The triggers of a task. Triggers added here are created in the task at once.
    /// </summary>
    public class TriggerList : IEnumerable
    {
        private readonly ITask m_task;
        private readonly List<Trigger> m_triggers = new List<Trigger>();

        // A trigger of a type no class here stands for (once, weekly, monthly by date).
        private class OtherTrigger : Trigger
        {
            internal OtherTrigger(ITaskTrigger iTrigger) : base(iTrigger) { }
        }

        internal TriggerList(ITask task)
        {
            m_task = task;
            Refresh();
        }

        public int Count
        {
            get { return m_triggers.Count; }
        }

        public void Add(Trigger trigger)
        {
            ushort index;
            ITaskTrigger iTrigger;
            m_task.CreateTrigger(out index, out iTrigger);
            trigger.m_iTaskTrigger = iTrigger;
            iTrigger.SetTrigger(ref trigger.m_taskTrigger);
            m_triggers.Add(trigger);
        }

        /// <summary>
        /// Reads the triggers again from the task.
        /// </summary>
        public void Refresh()
        {
            m_triggers.Clear();
            ushort count;
            m_task.GetTriggerCount(out count);
            for (ushort i = 0; i < count; i++)
            {
                ITaskTrigger iTrigger;
                m_task.GetTrigger(i, out iTrigger);
                TaskTrigger data = new TaskTrigger();
                data.TriggerSize = (ushort)Marshal.SizeOf(typeof(TaskTrigger));
                iTrigger.GetTrigger(ref data);
                switch (data.Type)
                {
                    case TaskTriggerType.TIME_TRIGGER_DAILY: m_triggers.Add(new TriggerDaily(iTrigger)); break;
                    case TaskTriggerType.TIME_TRIGGER_MONTHLYDOW: m_triggers.Add(new TriggerMonthlyDays(iTrigger)); break;
                    case TaskTriggerType.EVENT_TRIGGER_ON_IDLE: m_triggers.Add(new TriggerOnIdle(iTrigger)); break;
                    case TaskTriggerType.EVENT_TRIGGER_AT_SYSTEMSTART: m_triggers.Add(new TriggerOnSystemStart(iTrigger)); break;
                    case TaskTriggerType.EVENT_TRIGGER_AT_LOGON: m_triggers.Add(new TriggerOnLogon(iTrigger)); break;
                    default: m_triggers.Add(new OtherTrigger(iTrigger)); break;
                }
            }
        }

        /// <summary>
        /// Moves each trigger's start from local time to UTC.
        /// </summary>
        public void ConvertTriggerTimeToUTC()
        {
            foreach (Trigger trigger in m_triggers)
                trigger.ShiftStart(t => DateTime.SpecifyKind(t, DateTimeKind.Local).ToUniversalTime());
        }

        /// <summary>
        /// Moves each trigger's start from UTC back to local time.
        /// </summary>
        public void ConvertTriggerTimeToLocal()
        {
            foreach (Trigger trigger in m_triggers)
                trigger.ShiftStart(t => DateTime.SpecifyKind(t, DateTimeKind.Utc).ToLocalTime());
        }

        public IEnumerator GetEnumerator()
        {
            return m_triggers.GetEnumerator();
        }
    }

    /// <summary>
    /// One task of the Windows Task Scheduler (1.0): the program it runs, its account, flags and
    /// triggers. Changes are kept by SaveEx.
    /// </summary>
    public class ScheduledTask : IDisposable
    {
        /// <summary>
        /// The property page to show (TASKPAGE: task, schedule, settings).
        /// </summary>
        public enum PropPages
        {
            PPM_TASK = 0,
            PPM_TRIGGER = 1,
            PPM_SETTINGS = 2
        }

        private ITask m_task;
        private TriggerList m_triggerList;

        internal ScheduledTask(ITask task)
        {
            m_task = task;
        }

        public string ApplicationName
        {
            get { IntPtr p; m_task.GetApplicationName(out p); return TakeString(p); }
            set { m_task.SetApplicationName(value); }
        }

        public string Parameters
        {
            get { IntPtr p; m_task.GetParameters(out p); return TakeString(p); }
            set { m_task.SetParameters(value); }
        }

        public string WorkingDirectory
        {
            get { IntPtr p; m_task.GetWorkingDirectory(out p); return TakeString(p); }
            set { m_task.SetWorkingDirectory(value); }
        }

        public TaskFlags Flags
        {
            get { uint flags; m_task.GetFlags(out flags); return (TaskFlags)flags; }
            set { m_task.SetFlags((uint)value); }
        }

        public TimeSpan MaxRunTime
        {
            get { uint ms; m_task.GetMaxRunTime(out ms); return TimeSpan.FromMilliseconds(ms); }
            set { m_task.SetMaxRunTime((uint)value.TotalMilliseconds); }
        }

        public string AccountName
        {
            get { IntPtr p; m_task.GetAccountInformation(out p); return TakeString(p); }
        }

        public TriggerList TriggerList
        {
            get { return m_triggerList ?? (m_triggerList = new TriggerList(m_task)); }
        }

        /// <summary>
        /// Sets the account the task runs as; a null password runs it only while that user is
        /// logged on.
        /// </summary>
        public void SetAccountInformation(string accountName, string password)
        {
            IntPtr p = password == null ? IntPtr.Zero : Marshal.StringToCoTaskMemUni(password);
            try
            {
                m_task.SetAccountInformation(accountName, p);
            }
            finally
            {
                if (p != IntPtr.Zero)
                    Marshal.ZeroFreeCoTaskMemUnicode(p);
            }
        }

        /// <summary>
        /// Shows one property page of the task; true when the user closed it with OK.
        /// </summary>
        public bool DisplayPropertySheet(IntPtr owner, PropPages page, string caption)
        {
            IntPtr hPage;
            int hr = ((IProvideTaskPage)m_task).GetPage((int)page, false, out hPage);
            if (hr < 0)
                Marshal.ThrowExceptionForHR(hr);

            IntPtr pages = Marshal.AllocHGlobal(IntPtr.Size);
            try
            {
                Marshal.WriteIntPtr(pages, hPage);
                PropSheetHeader header = new PropSheetHeader();
                header.dwSize = Marshal.SizeOf(typeof(PropSheetHeader));
                header.dwFlags = 0;
                header.hwndParent = owner;
                header.pszCaption = caption;
                header.nPages = 1;
                header.phpage = pages;
                return PropertySheetDisplay.PropertySheet(ref header) > 0;
            }
            finally
            {
                Marshal.FreeHGlobal(pages);
            }
        }

        /// <summary>
        /// Writes the task to the scheduler's folder.
        /// </summary>
        public void SaveEx()
        {
            ((IPersistFile)m_task).Save(null, true);
        }

        public void Dispose()
        {
            if (m_task != null)
            {
                Marshal.ReleaseComObject(m_task);
                m_task = null;
            }
        }

        internal static string TakeString(IntPtr p)
        {
            if (p == IntPtr.Zero)
                return null;
            string s = Marshal.PtrToStringUni(p);
            Marshal.FreeCoTaskMem(p);
            return s;
        }
    }

    /// <summary>
    /// The tasks of the Windows Task Scheduler (1.0) on this computer.
    /// </summary>
    public class ScheduledTaskList : IDisposable
    {
        private ITaskScheduler m_scheduler;

        /// <summary>
        /// Throws COMException where the scheduler cannot be created.
        /// </summary>
        public ScheduledTaskList()
        {
            // No Task Scheduler under Mono, whose COM activation aborts the runtime even when refused: refused here as where the class is not registered.
            if (Type.GetType("Mono.Runtime") != null) throw new COMException("The Task Scheduler is not available.", unchecked((int)0x80040154));
            Type type = Type.GetTypeFromCLSID(TaskSchedulerIds.CLSID_CTaskScheduler, true);
            m_scheduler = (ITaskScheduler)Activator.CreateInstance(type);
        }

        /// <summary>
        /// True when the Task Scheduler service is running.
        /// </summary>
        public bool CheckForTaskSchedulerService()
        {
            try
            {
                using (System.ServiceProcess.ServiceController service = new System.ServiceProcess.ServiceController("Schedule"))
                {
                    return service.Status == System.ServiceProcess.ServiceControllerStatus.Running;
                }
            }
            catch (InvalidOperationException)
            {
                return false;
            }
        }

        /// <summary>
        /// The task names, without the ".job" of their files.
        /// </summary>
        public string[] GetTaskNames()
        {
            List<string> names = new List<string>();
            IEnumWorkItems items;
            m_scheduler.Enum(out items);
            IntPtr namesPtr;
            uint fetched;
            while (items.Next(1, out namesPtr, out fetched) == HResult.S_OK && fetched == 1)
            {
                IntPtr namePtr = Marshal.ReadIntPtr(namesPtr);
                string name = ScheduledTask.TakeString(namePtr);
                Marshal.FreeCoTaskMem(namesPtr);
                if (name.EndsWith(".job", StringComparison.OrdinalIgnoreCase))
                    name = name.Substring(0, name.Length - 4);
                names.Add(name);
            }
            Marshal.ReleaseComObject(items);
            return names.ToArray();
        }

        public ScheduledTask OpenTask(string name)
        {
            Guid iid = TaskSchedulerIds.IID_ITask;
            object task;
            m_scheduler.Activate(name, ref iid, out task);
            return new ScheduledTask((ITask)task);
        }

        /// <summary>
        /// A new, unsaved task; ArgumentException when a task of that name exists.
        /// </summary>
        public ScheduledTask CreateTask(string name)
        {
            if (Array.Exists(GetTaskNames(), n => string.Equals(n, name, StringComparison.OrdinalIgnoreCase)))
                throw new ArgumentException("A task of this name already exists: " + name, "name");
            Guid clsid = TaskSchedulerIds.CLSID_CTask;
            Guid iid = TaskSchedulerIds.IID_ITask;
            object task;
            m_scheduler.NewWorkItem(name, ref clsid, ref iid, out task);
            return new ScheduledTask((ITask)task);
        }

        public void Dispose()
        {
            if (m_scheduler != null)
            {
                Marshal.ReleaseComObject(m_scheduler);
                m_scheduler = null;
            }
        }
    }
}
