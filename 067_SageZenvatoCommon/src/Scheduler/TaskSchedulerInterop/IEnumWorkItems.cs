using System;
using System.Runtime.InteropServices;

/*
 * IEnumWorkItems - Interface for an enumerator that implements the IEnumerator 
 * interface for the task manager.
 * Usage:
 *		Get IEnumWorkItems object by calling the Tasks object's GetEnum method.
 * Dispatch:
 * IDispatch -- not dispatchable.
 * Binding:
 * Early binding using the IEnumWorkItems interface identifier.
 * Threading:
 * There is one instance of a given task scheduler instance per process.
 * 
 */
namespace Sage.Zenvato.Common.Scheduler.TaskSchedulerInterop
{
    [ComImport, Guid("148BD528-A2AB-11CE-B11F-00AA00530503"),
     InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    interface IEnumWorkItems
    {
        /// <summary>
        /// PreserveSig keeps S_FALSE (1), which is returned when fewer than RequestCount names
        /// remain. The caller frees each name and the Names array with CoTaskMemFree.
        /// </summary>
        [PreserveSig()]
        int Next([In] uint RequestCount, out IntPtr Names, out uint Fetched);
        [PreserveSig()]
        int Skip([In] uint Count);
        [PreserveSig()]
        int Reset();
        [PreserveSig()]
        int Clone([MarshalAs(UnmanagedType.Interface)] out IEnumWorkItems EnumWorkItems);
    }
}
