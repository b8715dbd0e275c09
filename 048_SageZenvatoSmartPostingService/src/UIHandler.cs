using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Threading;
using Sage.Zenvato.SmartPostingService;

namespace Sage.Zenvato.BusinessLogic.Diagnostic
{
    /// <summary>
    /// A service has no desktop: a window that the native engine activates (a message box, a prompt)
    /// would wait for an answer nobody gives. A computer-based-training hook on each service thread
    /// catches the activation, refuses it and has the dispatcher abort (Dispatcher.UIAbort), which stops
    /// the service so that it restarts. Where there are no native windows (user32 absent) no hook is set.
    /// </summary>
    internal static class UIHandler
    {
        private const int WH_CBT = 5;
        private const int HCBT_ACTIVATE = 5;

        private delegate IntPtr HookProc(int nCode, IntPtr wParam, IntPtr lParam);

        [DllImport("user32.dll", SetLastError = true)]
        private static extern IntPtr SetWindowsHookEx(int idHook, HookProc lpfn, IntPtr hMod, uint dwThreadId);

        [DllImport("user32.dll")]
        private static extern IntPtr CallNextHookEx(IntPtr hhk, int nCode, IntPtr wParam, IntPtr lParam);

        [DllImport("kernel32.dll")]
        private static extern uint GetCurrentThreadId();

        // The delegates stay referenced for as long as their hooks are set.
        private static readonly List<HookProc> s_hooks = new List<HookProc>();
        private static volatile bool s_caughtUI;

        /// <summary>True once a window was caught on one of the hooked threads.</summary>
        public static bool CaughtUI
        {
            get { return s_caughtUI; }
        }

        public static void InstallHook(string name)
        {
            IntPtr hook = IntPtr.Zero;
            HookProc proc = (nCode, wParam, lParam) =>
            {
                if (nCode == HCBT_ACTIVATE)
                {
                    s_caughtUI = true;
                    // The abort waits and stops the service: not on the thread that holds the window.
                    Thread abort = new Thread(() => Dispatcher.Instance.UIAbort(name, wParam));
                    abort.IsBackground = true;
                    abort.Start();
                    return new IntPtr(1);
                }
                return CallNextHookEx(hook, nCode, wParam, lParam);
            };
            try
            {
                hook = SetWindowsHookEx(WH_CBT, proc, IntPtr.Zero, GetCurrentThreadId());
                if (hook != IntPtr.Zero)
                {
                    lock (s_hooks)
                        s_hooks.Add(proc);
                }
            }
            catch (DllNotFoundException)
            {
            }
            catch (EntryPointNotFoundException)
            {
            }
        }

        public static void InstallPostingHook()
        {
            InstallHook("Posting");
        }
    }
}
