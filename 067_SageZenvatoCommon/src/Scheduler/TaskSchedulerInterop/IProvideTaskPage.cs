using System;
using System.Runtime.InteropServices;

/*
 * IProvideTaskPage - Interface that can be implemented to include both trigger and task pages.
 * Usage:
 *		When you want to include both trigger and task pages through the rateapps adapter, you must implement this object
 *		and return TRUE that you are capable of return both pages.
 * Dispatch:
 * IDispatch -- not dispatchable.
 * Binding:
 * Early binding using the IProvideTaskPage interface identifier.
 * Threading:
 * There is one instance of a given task scheduler instance per process.
 */

namespace Sage.Zenvato.Common.Scheduler.TaskSchedulerInterop
{
    [ComImport, Guid("4086658a-cbbb-11cf-b604-00c04fd8d565"),
       InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    interface IProvideTaskPage
    {
        /// <summary>
        /// tpType takes TASKPAGE values (0 task, 1 schedule, 2 settings). phPage receives a
        /// property sheet page handle, and PreserveSig returns the HRESULT as the int instead of
        /// throwing.
        /// </summary>
        [PreserveSig()]
        int GetPage([In] Int32 tpType, [In] Boolean fPersistChanges, out IntPtr phPage);
    }
}
