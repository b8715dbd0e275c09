using System;
using System.Runtime.InteropServices;

namespace Sage.Zenvato.Common.Scheduler.TaskSchedulerInterop
{
    /// <summary>
    /// Task Scheduler 1.0 (mstask.h) class and interface ids.
    /// </summary>
    internal static class TaskSchedulerIds
    {
        public static readonly Guid CLSID_CTaskScheduler = new Guid("148BD52A-A2AB-11CE-B11F-00AA00530503");
        public static readonly Guid CLSID_CTask = new Guid("148BD520-A2AB-11CE-B11F-00AA00530503");
        public static readonly Guid IID_ITask = new Guid("148BD524-A2AB-11CE-B11F-00AA00530503");
    }

    /// <summary>
    /// ITaskScheduler: the scheduler's folder of work items.
    /// </summary>
    [ComImport, Guid("148BD527-A2AB-11CE-B11F-00AA00530503"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    internal interface ITaskScheduler
    {
        void SetTargetComputer([MarshalAs(UnmanagedType.LPWStr)] string Computer);
        void GetTargetComputer(out IntPtr Computer);
        void Enum([MarshalAs(UnmanagedType.Interface)] out IEnumWorkItems EnumWorkItems);
        void Activate([MarshalAs(UnmanagedType.LPWStr)] string Name, [In] ref Guid riid, [MarshalAs(UnmanagedType.IUnknown)] out object obj);
        void Delete([MarshalAs(UnmanagedType.LPWStr)] string Name);
        void NewWorkItem([MarshalAs(UnmanagedType.LPWStr)] string TaskName, [In] ref Guid rclsid, [In] ref Guid riid, [MarshalAs(UnmanagedType.IUnknown)] out object obj);
        void AddWorkItem([MarshalAs(UnmanagedType.LPWStr)] string TaskName, [MarshalAs(UnmanagedType.IUnknown)] object WorkItem);
        void IsOfType([MarshalAs(UnmanagedType.LPWStr)] string TaskName, [In] ref Guid riid);
    }

    /// <summary>
    /// ITask, with the IScheduledWorkItem methods it derives from first, in vtable order.
    /// </summary>
    [ComImport, Guid("148BD524-A2AB-11CE-B11F-00AA00530503"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    internal interface ITask
    {
        void CreateTrigger(out ushort NewTriggerIndex, [MarshalAs(UnmanagedType.Interface)] out ITaskTrigger Trigger);
        void DeleteTrigger(ushort TriggerIndex);
        void GetTriggerCount(out ushort Count);
        void GetTrigger(ushort TriggerIndex, [MarshalAs(UnmanagedType.Interface)] out ITaskTrigger Trigger);
        void GetTriggerString(ushort TriggerIndex, out IntPtr TriggerString);
        void GetRunTimes(IntPtr Begin, IntPtr End, ref ushort Count, out IntPtr TaskTimes);
        void GetNextRunTime(IntPtr NextRun);
        void SetIdleWait(ushort IdleMinutes, ushort DeadlineMinutes);
        void GetIdleWait(out ushort IdleMinutes, out ushort DeadlineMinutes);
        void Run();
        void Terminate();
        void EditWorkItem(IntPtr hParent, uint dwReserved);
        void GetMostRecentRunTime(IntPtr LastRun);
        void GetStatus(out int Status);
        void GetExitCode(out uint ExitCode);
        void SetComment([MarshalAs(UnmanagedType.LPWStr)] string Comment);
        void GetComment(out IntPtr Comment);
        void SetCreator([MarshalAs(UnmanagedType.LPWStr)] string Creator);
        void GetCreator(out IntPtr Creator);
        void SetWorkItemData(ushort DataLen, [MarshalAs(UnmanagedType.LPArray, SizeParamIndex = 0)] byte[] Data);
        void GetWorkItemData(out ushort DataLen, out IntPtr Data);
        void SetErrorRetryCount(ushort RetryCount);
        void GetErrorRetryCount(out ushort RetryCount);
        void SetErrorRetryInterval(ushort RetryInterval);
        void GetErrorRetryInterval(out ushort RetryInterval);
        void SetFlags(uint Flags);
        void GetFlags(out uint Flags);
        void SetAccountInformation([MarshalAs(UnmanagedType.LPWStr)] string AccountName, IntPtr Password);
        void GetAccountInformation(out IntPtr AccountName);
        void SetApplicationName([MarshalAs(UnmanagedType.LPWStr)] string ApplicationName);
        void GetApplicationName(out IntPtr ApplicationName);
        void SetParameters([MarshalAs(UnmanagedType.LPWStr)] string Parameters);
        void GetParameters(out IntPtr Parameters);
        void SetWorkingDirectory([MarshalAs(UnmanagedType.LPWStr)] string WorkingDirectory);
        void GetWorkingDirectory(out IntPtr WorkingDirectory);
        void SetPriority(uint Priority);
        void GetPriority(out uint Priority);
        void SetTaskFlags(uint Flags);
        void GetTaskFlags(out uint Flags);
        void SetMaxRunTime(uint MaxRunTimeMS);
        void GetMaxRunTime(out uint MaxRunTimeMS);
    }
}
