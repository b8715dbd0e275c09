using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace Sage.Zenvato.UI.Tasks.ProcessFlow
{
    /// <summary>
    /// The user32/kernel32 calls of the panel's keyboard hook (Tab and dialog keys routed between the
    /// native host dialog and the panel). They exist only on Windows.
    /// </summary>
    internal static class SafeNativeMethods
    {
        public enum HookType
        {
            WH_MSGFILTER = -1
        }

        public enum MessageFilterCode
        {
            MSGF_DIALOGBOX = 0
        }

        public enum GetAncestorFlags : uint
        {
            GA_PARENT = 1,
            GA_ROOT = 2,
            GA_ROOTOWNER = 3
        }

        public delegate int HookProc(MessageFilterCode code, uint wParam, ref Message lParam);

        [DllImport("user32.dll", SetLastError = true)]
        public static extern IntPtr SetWindowsHookEx(HookType hookType, HookProc lpfn, IntPtr hMod, uint dwThreadId);

        [DllImport("user32.dll", SetLastError = true)]
        [return: MarshalAs(UnmanagedType.Bool)]
        public static extern bool UnhookWindowsHookEx(IntPtr hhk);

        [DllImport("user32.dll")]
        public static extern int CallNextHookEx(IntPtr hhk, int nCode, uint wParam, ref Message lParam);

        [DllImport("user32.dll")]
        public static extern IntPtr GetAncestor(IntPtr hwnd, GetAncestorFlags flags);

        [DllImport("user32.dll")]
        public static extern IntPtr GetFocus();

        [DllImport("user32.dll")]
        public static extern IntPtr GetNextDlgTabItem(IntPtr hDlg, IntPtr hCtl, bool bPrevious);

        [DllImport("kernel32.dll")]
        public static extern uint GetCurrentThreadId();
    }
}
