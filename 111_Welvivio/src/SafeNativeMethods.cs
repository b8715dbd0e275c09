/*
 * Native declarations for registering and revoking COM class objects from ole32, plus the flag
 * sets passed to those calls; the cookie written by CoRegisterClassObject is what
 * CoRevokeClassObject later takes.
 */
using System;
using System.Runtime.InteropServices;
using System.Security;

namespace Welvivio
{
    [SuppressUnmanagedCodeSecurity]
    internal sealed class SafeNativeMethods
    {
        /// <summary>
        /// Returns an HRESULT rather than throwing, so callers must check the result; dwClsContext
        /// and flags take the numeric values of CLSCTX and REGCLS.
        /// </summary>
        [DllImport("ole32.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern int CoRegisterClassObject(
            [In] ref Guid rclsid,
            [MarshalAs(UnmanagedType.IUnknown)] object pUnk,
            uint dwClsContext,
            uint flags,
            out uint lpdwRegister);

        /// <summary>
        /// Makes class objects registered with REGCLS_SUSPENDED available to clients in one step.
        /// </summary>
        [DllImport("ole32.dll")]
        public static extern int CoResumeClassObjects();

        [DllImport("ole32.dll")]
        public static extern int CoRevokeClassObject(uint dwRegister);

        [DllImport("kernel32.dll")]
        public static extern uint GetCurrentThreadId();

        [Flags]
        public enum CLSCTX : uint
        {
            CLSCTX_INPROC_SERVER = 0x1,
            CLSCTX_INPROC_HANDLER = 0x2,
            CLSCTX_LOCAL_SERVER = 0x4,
            CLSCTX_INPROC_SERVER16 = 0x8,
            CLSCTX_REMOTE_SERVER = 0x10,
            CLSCTX_INPROC_HANDLER16 = 0x20,
            CLSCTX_RESERVED1 = 0x40,
            CLSCTX_RESERVED2 = 0x80,
            CLSCTX_RESERVED3 = 0x100,
            CLSCTX_RESERVED4 = 0x200,
            CLSCTX_NO_CODE_DOWNLOAD = 0x400,
            CLSCTX_RESERVED5 = 0x800,
            CLSCTX_NO_CUSTOM_MARSHAL = 0x1000,
            CLSCTX_ENABLE_CODE_DOWNLOAD = 0x2000,
            CLSCTX_NO_FAILURE_LOG = 0x4000,
            CLSCTX_DISABLE_AAA = 0x8000,
            CLSCTX_ENABLE_AAA = 0x10000,
            CLSCTX_FROM_DEFAULT_CONTEXT = 0x20000,
            /// <summary>
            /// Composite masks: CLSCTX_SERVER is 0x1 | 0x4 | 0x10 = 0x15, and CLSCTX_ALL adds 0x2
            /// to give 0x17.
            /// </summary>
            CLSCTX_INPROC = CLSCTX_INPROC_SERVER | CLSCTX_INPROC_HANDLER,
            CLSCTX_SERVER = CLSCTX_INPROC_SERVER | CLSCTX_LOCAL_SERVER | CLSCTX_REMOTE_SERVER,
            CLSCTX_ALL = CLSCTX_SERVER | CLSCTX_INPROC_HANDLER
        }

        [Flags]
        public enum COINIT : uint
        {
            /// <summary>
            /// Zero value, so it cannot be tested with a bitwise check; it is simply the absence of
            /// the apartment flag.
            /// </summary>
            COINIT_MULTITHREADED = 0x0,
            COINIT_APARTMENTTHREADED = 0x2,
            COINIT_DISABLE_OLE1DDE = 0x4,
            COINIT_SPEED_OVER_MEMORY = 0x8,
        }

        [Flags]
        public enum REGCLS : uint
        {
            REGCLS_SINGLEUSE = 0x0,
            REGCLS_MULTIPLEUSE = 0x1,
            REGCLS_MULTI_SEPARATE = 0x2,
            REGCLS_SUSPENDED = 0x4,
            REGCLS_SURROGATE = 0x8
        }
    }
}
