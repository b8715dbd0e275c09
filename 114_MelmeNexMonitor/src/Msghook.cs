using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using MelmeNex.Shared;
using MelmeNex.Shared.Logging;

namespace MelmeNex.Monitor
{
    /// <summary>
    /// A WH_CALLWNDPROCRET hook on one thread: after each message a window procedure of that
    /// thread has handled, the handler gets the message while Listen is true.
    /// </summary>
    internal sealed class Msghook : IDisposable
    {
        internal delegate void MsghookHandler(Win32Internal.CWPRETSTRUCT msgRetnStruct, object msgReturnHandlerOwner);

        private delegate IntPtr HookProc(int nCode, IntPtr wParam, IntPtr lParam);

        private const int WH_CALLWNDPROCRET = 12;

        [DllImport("user32.dll", SetLastError = true)]
        private static extern IntPtr SetWindowsHookEx(int idHook, HookProc lpfn, IntPtr hMod, uint dwThreadId);

        [DllImport("user32.dll", SetLastError = true)]
        [return: MarshalAs(UnmanagedType.Bool)]
        private static extern bool UnhookWindowsHookEx(IntPtr hhk);

        [DllImport("user32.dll")]
        private static extern IntPtr CallNextHookEx(IntPtr hhk, int nCode, IntPtr wParam, IntPtr lParam);

        private IntPtr m_hook = IntPtr.Zero;
        private HookProc m_hookProc;
        private MsghookHandler m_handler;
        private object m_owner;

        /// <summary>
        /// Messages reach the handler only while this is true.
        /// </summary>
        public bool Listen { get; set; }

        /// <summary>
        /// Hooks the given OS thread; owner is handed back to the handler with each message.
        /// </summary>
        public void Attach(MsghookHandler handler, object owner, uint osThreadId)
        {
            Detach();
            m_handler = handler;
            m_owner = owner;
            m_hookProc = HookCallback;
            try
            {
                m_hook = SetWindowsHookEx(WH_CALLWNDPROCRET, m_hookProc, IntPtr.Zero, osThreadId);
            }
            catch (Exception ex) when (ex is DllNotFoundException || ex is EntryPointNotFoundException)
            {
                // No Win32 window hooks on this system (Mono on X11): the monitor runs without
                // seeing the thread's messages.
                AdvisorTraceSource.Instance.TraceError("Msghook: window hooks are not available here: " + ex.Message);
                return;
            }
            if (m_hook == IntPtr.Zero)
                throw new Win32Exception(Marshal.GetLastWin32Error());
        }

        private IntPtr HookCallback(int nCode, IntPtr wParam, IntPtr lParam)
        {
            if (nCode >= 0 && Listen && m_handler != null)
            {
                try
                {
                    var msg = (Win32Internal.CWPRETSTRUCT)Marshal.PtrToStructure(lParam, typeof(Win32Internal.CWPRETSTRUCT));
                    m_handler(msg, m_owner);
                }
                catch (Exception ex)
                {
                    AdvisorTraceSource.Instance.TraceError("Msghook: message handler failed: " + ex.Message);
                }
            }
            return CallNextHookEx(m_hook, nCode, wParam, lParam);
        }

        private void Detach()
        {
            if (m_hook != IntPtr.Zero)
            {
                UnhookWindowsHookEx(m_hook);
                m_hook = IntPtr.Zero;
            }
        }

        public void Dispose()
        {
            Listen = false;
            Detach();
        }
    }
}
