/*
 * Declares a COM message filter interface imported under a fixed GUID with an IUnknown layout,
 * whose three callbacks handle incoming, rejected and pending calls.
 */
using System;
using System.Runtime.InteropServices;

namespace Sage.Zenvato.Common
{
    /// <summary>
    /// COM message filter used to handle incoming, rejected and pending calls
    /// </summary>
    [ComImport]
    [Guid("00000016-0000-0000-C000-000000000046")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    internal interface IOleMessageFilter
    {
        /// <summary>
        /// PreserveSig passes the int result straight back to COM instead of turning a failure code
        /// into an exception.
        /// </summary>
        [PreserveSig]
        int HandleInComingCall(int dwCallType, IntPtr hTaskCaller, int dwTickCount, IntPtr lpInterfaceInfo);

        [PreserveSig]
        int RetryRejectedCall(IntPtr hTaskCallee, int dwTickCount, int dwRejectType);

        [PreserveSig]
        int MessagePending(IntPtr hTaskCallee, int dwTickCount, int dwPendingType);
    }
}
