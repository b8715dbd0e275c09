using System;
using System.Runtime.InteropServices;
using System.Text;
using Accessibility;

namespace MelmeNex.Shared
{
    /// <summary>
    /// user32/kernel32/oleacc calls of the advisor's window monitoring, and the hook structure and
    /// message constants its monitor reads.
    /// </summary>
    public static class Win32Internal
    {
        public const uint WM_GETTEXT = 0x000D;
        public const uint CB_GETLBTEXT = 0x0148;
        public const uint CB_GETCURSEL = 0x0147;
        public const uint LB_GETTEXT = 0x0189;
        public const uint LB_GETCURSEL = 0x0188;
        private const uint WM_GETTEXTLENGTH = 0x000E;
        private const uint TCM_GETCURSEL = 0x130B;
        private const uint TCM_GETITEMW = 0x133C;
        private const uint TCIF_TEXT = 0x0001;
        private const int GWL_STYLE = -16;
        private const uint GA_ROOT = 2;

        /// <summary>
        /// Accessible object ids for AccessibleObjectFromWindow.
        /// </summary>
        public enum OBJID : uint
        {
            OBJID_WINDOW = 0x00000000,
            OBJID_CLIENT = 0xFFFFFFFC,
            CLIENT = OBJID_CLIENT,
        }

        /// <summary>
        /// Window messages the message monitor acts on.
        /// </summary>
        public enum WM : uint
        {
            CREATE = 0x0001,
            DESTROY = 0x0002,
            ACTIVATE = 0x0006,
            SETFOCUS = 0x0007,
            KILLFOCUS = 0x0008,
            SHOWWINDOW = 0x0018,
        }

        /// <summary>
        /// Low word of WM_ACTIVATE's wParam.
        /// </summary>
        public enum WA : uint
        {
            INACTIVE = 0,
            ACTIVE = 1,
            CLICKACTIVE = 2,
        }

        /// <summary>
        /// What a WH_CALLWNDPROCRET hook is handed for each message.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct CWPRETSTRUCT
        {
            public IntPtr lResult;
            public IntPtr lParam;
            public IntPtr wParam;
            public uint message;
            public IntPtr hwnd;
        }

        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        private struct TCITEM
        {
            public uint mask;
            public uint dwState;
            public uint dwStateMask;
            public IntPtr pszText;
            public int cchTextMax;
            public int iImage;
            public IntPtr lParam;
        }

        [DllImport("user32.dll", EntryPoint = "RegisterWindowMessageW", CharSet = CharSet.Unicode)]
        private static extern uint User32RegisterWindowMessageW(string lpString);

        private static readonly System.Collections.Generic.Dictionary<string, uint> s_registeredMessages = new System.Collections.Generic.Dictionary<string, uint>(StringComparer.OrdinalIgnoreCase);

        /// <summary>
        /// The window message registered under the name (the same number for the same name).
        /// Where the system has no user32 (Mono on X11) the numbers are handed out by this process
        /// from the same range (0xC000 up).
        /// </summary>
        public static uint RegisterWindowMessageW(string lpString)
        {
            try
            {
                return User32RegisterWindowMessageW(lpString);
            }
            catch (Exception ex) when (ex is DllNotFoundException || ex is EntryPointNotFoundException)
            {
                lock (s_registeredMessages)
                {
                    uint id;
                    if (!s_registeredMessages.TryGetValue(lpString, out id))
                    {
                        id = (uint)(0xC000 + s_registeredMessages.Count);
                        s_registeredMessages.Add(lpString, id);
                    }
                    return id;
                }
            }
        }

        [DllImport("user32.dll", CharSet = CharSet.Unicode)]
        public static extern IntPtr SendMessage(IntPtr hWnd, uint msg, IntPtr wParam, IntPtr lParam);

        [DllImport("user32.dll", EntryPoint = "SendMessageW", CharSet = CharSet.Unicode)]
        public static extern IntPtr SendMessageWithStringLParam(IntPtr hWnd, uint msg, IntPtr wParam, StringBuilder lParam);

        [DllImport("user32.dll", EntryPoint = "SendMessageW", CharSet = CharSet.Unicode)]
        private static extern IntPtr SendMessageTcItem(IntPtr hWnd, uint msg, IntPtr wParam, ref TCITEM lParam);

        [DllImport("user32.dll")]
        public static extern IntPtr GetParent(IntPtr hWnd);

        [DllImport("user32.dll")]
        private static extern IntPtr GetAncestor(IntPtr hWnd, uint gaFlags);

        [DllImport("user32.dll")]
        public static extern int GetDlgCtrlID(IntPtr hWnd);

        [DllImport("user32.dll")]
        [return: MarshalAs(UnmanagedType.Bool)]
        public static extern bool IsWindow(IntPtr hWnd);

        [DllImport("user32.dll")]
        public static extern IntPtr GetActiveWindow();

        [DllImport("user32.dll")]
        public static extern IntPtr GetForegroundWindow();

        [DllImport("user32.dll", EntryPoint = "GetWindowLongW")]
        private static extern int GetWindowLong32(IntPtr hWnd, int nIndex);

        [DllImport("user32.dll", EntryPoint = "GetWindowLongPtrW")]
        private static extern IntPtr GetWindowLongPtr64(IntPtr hWnd, int nIndex);

        [DllImport("user32.dll", EntryPoint = "SetWindowLongW")]
        private static extern int SetWindowLong32(IntPtr hWnd, int nIndex, int dwNewLong);

        [DllImport("user32.dll", EntryPoint = "SetWindowLongPtrW")]
        private static extern IntPtr SetWindowLongPtr64(IntPtr hWnd, int nIndex, IntPtr dwNewLong);

        [DllImport("user32.dll")]
        [return: MarshalAs(UnmanagedType.Bool)]
        public static extern bool SetWindowPos(IntPtr hWnd, IntPtr hWndInsertAfter, int x, int y, int cx, int cy, uint uFlags);

        [DllImport("user32.dll", CharSet = CharSet.Unicode)]
        private static extern int GetClassName(IntPtr hWnd, StringBuilder lpClassName, int nMaxCount);

        /// <summary>
        /// The operating system's id of the calling thread (kernel32 GetCurrentThreadId).
        /// </summary>
        public static uint GetCurrentThreadId()
        {
#pragma warning disable 618
            return (uint)AppDomain.GetCurrentThreadId();
#pragma warning restore 618
        }

        [DllImport("oleacc.dll")]
        private static extern int AccessibleObjectFromWindow(IntPtr hwnd, uint dwObjectID, ref Guid riid, [MarshalAs(UnmanagedType.IUnknown)] out object ppvObject);

        /// <summary>
        /// GetWindowLong for 32-bit and GetWindowLongPtr for 64-bit processes.
        /// </summary>
        public static IntPtr GetWindowLong(IntPtr hWnd, int nIndex)
        {
            return IntPtr.Size == 8 ? GetWindowLongPtr64(hWnd, nIndex) : new IntPtr(GetWindowLong32(hWnd, nIndex));
        }

        public static IntPtr SetWindowLongPtr(IntPtr hWnd, int nIndex, IntPtr dwNewLong)
        {
            return IntPtr.Size == 8 ? SetWindowLongPtr64(hWnd, nIndex, dwNewLong) : new IntPtr(SetWindowLong32(hWnd, nIndex, dwNewLong.ToInt32()));
        }

        /// <summary>
        /// The top-level window that holds hWnd (hWnd itself for a top-level window).
        /// </summary>
        public static IntPtr GetTopmostWindow(IntPtr hWnd)
        {
            return GetAncestor(hWnd, GA_ROOT);
        }

        public static bool IsTopmostWindow(IntPtr hWnd)
        {
            return hWnd != IntPtr.Zero && GetTopmostWindow(hWnd) == hWnd;
        }

        /// <summary>
        /// True when every bit of style is set in the window's GWL_STYLE.
        /// </summary>
        public static bool WindowHasThisStyle(IntPtr hWnd, int style)
        {
            long styles = GetIntPtrValueBasedOnSize(GetWindowLong(hWnd, GWL_STYLE));
            return (styles & style) == style;
        }

        public static string ReturnWindowText(IntPtr hWnd)
        {
            int length = SendMessage(hWnd, WM_GETTEXTLENGTH, IntPtr.Zero, IntPtr.Zero).ToInt32();
            StringBuilder text = new StringBuilder(length + 1);
            SendMessageWithStringLParam(hWnd, WM_GETTEXT, new IntPtr(length + 1), text);
            return text.ToString();
        }

        public static string ReturnClassName(IntPtr hWnd)
        {
            StringBuilder name = new StringBuilder(256);
            GetClassName(hWnd, name, name.Capacity);
            return name.ToString();
        }

        public static IntPtr ReturnTabControlsCurrentSelectedIndex(IntPtr hWnd)
        {
            return SendMessage(hWnd, TCM_GETCURSEL, IntPtr.Zero, IntPtr.Zero);
        }

        public static string ReturnTabControlTabCaption(IntPtr hWnd, IntPtr index)
        {
            const int max = 256;
            IntPtr buffer = Marshal.AllocHGlobal(max * 2);
            try
            {
                TCITEM item = new TCITEM { mask = TCIF_TEXT, pszText = buffer, cchTextMax = max };
                SendMessageTcItem(hWnd, TCM_GETITEMW, index, ref item);
                return Marshal.PtrToStringUni(item.pszText);
            }
            finally
            {
                Marshal.FreeHGlobal(buffer);
            }
        }

        /// <summary>
        /// The window's accessible object for the given object id, or null.
        /// </summary>
        public static void GetIAccessibilty(IntPtr hWnd, OBJID objectId, out IAccessible accessible)
        {
            Guid iidIAccessible = new Guid("618736E0-3C3D-11CF-810C-00AA00389B71");
            object obj;
            accessible = null;
            if (AccessibleObjectFromWindow(hWnd, (uint)objectId, ref iidIAccessible, out obj) == 0)
                accessible = obj as IAccessible;
        }

        /// <summary>
        /// The pointer's value, read as 64 bits in a 64-bit process and 32 bits otherwise.
        /// </summary>
        public static long GetIntPtrValueBasedOnSize(IntPtr value)
        {
            return IntPtr.Size == 8 ? value.ToInt64() : value.ToInt32();
        }

        public static ushort GetLowWord(long value)
        {
            return (ushort)(value & 0xFFFF);
        }
    }

    /// <summary>
    /// Tells WPF windows from Win32 ones.
    /// </summary>
    public static class WpfSupport
    {
        /// <summary>
        /// True for a window made by WPF (its window class is "HwndWrapper[...]").
        /// </summary>
        public static bool IsWpfFromHwnd(IntPtr hwnd)
        {
            return Win32Internal.ReturnClassName(hwnd).StartsWith("HwndWrapper[", StringComparison.Ordinal);
        }
    }
}
