namespace MelmeNex.Old.Common
{
    using System;
    using System.Drawing;
    using System.Runtime.InteropServices;
    using System.Security;
    using System.Text;

    /// <summary>
    /// Native user32/kernel32 functions, structures and message numbers that the advisor uses to
    /// hook the host's UI thread, follow its windows and place its own windows beside them.
    /// </summary>
    [SuppressUnmanagedCodeSecurity]
    public static class Win32
    {
        private const string USER32_DLL = "user32.dll";
        private const string KERNEL32_DLL = "kernel32.dll";

        #region Messages and constants

        public const int WM_DESTROY = 0x0002;
        public const int WM_KEYDOWN = 0x0100;

        public const int GWLP_HWNDPARENT = -8;
        private const int GWL_STYLE = -16;
        private const int GWL_EXSTYLE = -20;
        private const long WS_CHILD = 0x40000000L;
        private const long WS_EX_MDICHILD = 0x00000040L;
        private const uint GA_ROOT = 2;

        public const uint SWP_NOSIZE = 0x0001;
        public const uint SWP_NOMOVE = 0x0002;
        public const uint SWP_NOZORDER = 0x0004;
        public const uint SWP_NOACTIVATE = 0x0010;
        public const uint SWP_SHOWWINDOW = 0x0040;
        public const uint SWP_NOOWNERZORDER = 0x0200;

        public const byte AC_SRC_OVER = 0x00;
        public const byte AC_SRC_ALPHA = 0x01;
        public const int ULW_ALPHA = 0x00000002;

        /// <summary>
        /// Class name of a standard dialog box.
        /// </summary>
        private const string DialogClassName = "#32770";

        public enum GetWindowLongFlags
        {
            GWLP_HWNDPARENT = Win32.GWLP_HWNDPARENT,
            GWL_STYLE = Win32.GWL_STYLE,
            GWL_EXSTYLE = Win32.GWL_EXSTYLE
        }

        [Flags]
        public enum SWP_FLAGS : uint
        {
            SWP_NOSIZE = Win32.SWP_NOSIZE,
            SWP_NOMOVE = Win32.SWP_NOMOVE,
            SWP_NOZORDER = Win32.SWP_NOZORDER,
            SWP_NOACTIVATE = Win32.SWP_NOACTIVATE,
            SWP_SHOWWINDOW = Win32.SWP_SHOWWINDOW,
            SWP_NOOWNERZORDER = Win32.SWP_NOOWNERZORDER
        }

        public enum HookType
        {
            WH_CALLWNDPROC = 4,
            WH_CALLWNDPROCRET = 12
        }

        /// <summary>
        /// Messages a thread hook looks for.
        /// </summary>
        public enum Win32Message
        {
            WM_CREATE = 0x0001,
            WM_DESTROY = 0x0002,
            WM_SETFOCUS = 0x0007,
            WM_KILLFOCUS = 0x0008,
            WM_INITDIALOG = 0x0110
        }

        /// <summary>
        /// Messages a control's window procedure receives.
        /// </summary>
        public enum WndMessage
        {
            WM_SETFOCUS = 0x0007,
            WM_KILLFOCUS = 0x0008,
            WM_KEYDOWN = 0x0100,
            WM_LBUTTONDOWN = 0x0201
        }

        public enum ButtonMessages
        {
            BM_GETCHECK = 0x00F0
        }

        public enum VirtualKeys : ushort
        {
            VK_SPACE = 0x20
        }

        /// <summary>
        /// Show states of a window (SW_*), as ShowWindow takes them and WINDOWPLACEMENT.ShowCmd gives them.
        /// </summary>
        public enum nCmdShow
        {
            Hide = 0,
            SW_SHOWNORMAL = 1,
            SW_SHOWMINIMIZED = 2,
            SW_SHOWMAXIMIZED = 3,
            Maximize = SW_SHOWMAXIMIZED,
            Restore = 9
        }

        #endregion

        #region Structures

        [StructLayout(LayoutKind.Sequential)]
        public struct POINT
        {
            public int x;
            public int y;

            public POINT(int x, int y)
            {
                this.x = x;
                this.y = y;
            }
        }

        [StructLayout(LayoutKind.Sequential)]
        public struct SIZE
        {
            public int cx;
            public int cy;

            public SIZE(int cx, int cy)
            {
                this.cx = cx;
                this.cy = cy;
            }
        }

        [StructLayout(LayoutKind.Sequential)]
        public struct RECT
        {
            public int Left;
            public int Top;
            public int Right;
            public int Bottom;

            public int Width { get { return Right - Left; } }
            public int Height { get { return Bottom - Top; } }
            public Point Location { get { return new Point(Left, Top); } }
            public Size Size { get { return new Size(Width, Height); } }

            public Rectangle ToRectangle()
            {
                return Rectangle.FromLTRB(Left, Top, Right, Bottom);
            }
        }

        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct BLENDFUNCTION
        {
            public byte BlendOp;
            public byte BlendFlags;
            public byte SourceConstantAlpha;
            public byte AlphaFormat;
        }

        [StructLayout(LayoutKind.Sequential)]
        public struct MINMAXINFO
        {
            public POINT ptReserved;
            public POINT ptMaxSize;
            public POINT ptMaxPosition;
            public POINT ptMinTrackSize;
            public POINT ptMaxTrackSize;
        }

        [StructLayout(LayoutKind.Sequential)]
        public struct WINDOWPOS
        {
            public IntPtr hwnd;
            public IntPtr hwndAfter;
            public int x;
            public int y;
            public int cx;
            public int cy;
            public uint flags;
        }

        [StructLayout(LayoutKind.Sequential)]
        public struct WINDOWPLACEMENT
        {
            public int Length;
            public int Flags;
            public int ShowCmd;
            public POINT MinPosition;
            public POINT MaxPosition;
            public RECT NormalPosition;
        }

        /// <summary>
        /// What a WH_CALLWNDPROCRET hook receives: the message and the result the window gave.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct CWPRETSTRUCT
        {
            private IntPtr _lResult;
            /// <summary>
            /// The window's result for the message (creation gives 0 for success, -1 for failure).
            /// </summary>
            public int lResult { get { return (int)_lResult.ToInt64(); } }
            public IntPtr lParam;
            public IntPtr wParam;
            public uint message;
            public IntPtr hwnd;
        }

        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        public struct CREATESTRUCT
        {
            public IntPtr lpCreateParams;
            public IntPtr hInstance;
            public IntPtr hMenu;
            public IntPtr hwndParent;
            public int cy;
            public int cx;
            public int y;
            public int x;
            public int style;
            public IntPtr lpszName;
            public IntPtr lpszClass;
            public int dwExStyle;
        }

        public delegate int HookProc(int code, IntPtr wParam, IntPtr lParam);

        #endregion

        #region Native functions

        [DllImport(USER32_DLL, SetLastError = true)]
        public static extern IntPtr SetWindowsHookEx(HookType hookType, HookProc lpfn, IntPtr hMod, uint dwThreadId);

        [DllImport(USER32_DLL, SetLastError = true)]
        public static extern bool UnhookWindowsHookEx(IntPtr hhk);

        [DllImport(USER32_DLL)]
        public static extern int CallNextHookEx(IntPtr hhk, int nCode, IntPtr wParam, IntPtr lParam);

        [DllImport(KERNEL32_DLL)]
        public static extern uint GetCurrentThreadId();

        [DllImport(USER32_DLL, CharSet = CharSet.Unicode, SetLastError = true)]
        private static extern uint RegisterWindowMessage(string lpString);

        /// <summary>
        /// Gives the number of the message registered under this name, the same in every process;
        /// zero when it fails.
        /// </summary>
        public static IntPtr RegisterWindowMessageW(string lpString)
        {
            return new IntPtr(RegisterWindowMessage(lpString));
        }

        [DllImport(USER32_DLL, EntryPoint = "GetWindowLong")]
        private static extern int GetWindowLong32(IntPtr hWnd, int nIndex);

        [DllImport(USER32_DLL, EntryPoint = "GetWindowLongPtr")]
        private static extern IntPtr GetWindowLongPtr64(IntPtr hWnd, int nIndex);

        public static IntPtr GetWindowLong(IntPtr hWnd, int nIndex)
        {
            return IntPtr.Size == 8 ? GetWindowLongPtr64(hWnd, nIndex) : new IntPtr(GetWindowLong32(hWnd, nIndex));
        }

        [DllImport(USER32_DLL, EntryPoint = "SetWindowLong")]
        private static extern int SetWindowLong32(IntPtr hWnd, int nIndex, int dwNewLong);

        [DllImport(USER32_DLL, EntryPoint = "SetWindowLongPtr")]
        private static extern IntPtr SetWindowLongPtr64(IntPtr hWnd, int nIndex, IntPtr dwNewLong);

        public static IntPtr SetWindowLongPtr(IntPtr hWnd, int nIndex, IntPtr dwNewLong)
        {
            return IntPtr.Size == 8 ? SetWindowLongPtr64(hWnd, nIndex, dwNewLong) : new IntPtr(SetWindowLong32(hWnd, nIndex, dwNewLong.ToInt32()));
        }

        /// <summary>
        /// Makes <paramref name="owner"/> the owner of <paramref name="hWnd"/>, so the window stays
        /// above it, hides with it and goes with it.
        /// </summary>
        public static void SetOwner(IntPtr hWnd, IntPtr owner)
        {
            SetWindowLongPtr(hWnd, GWLP_HWNDPARENT, owner);
        }

        [DllImport(USER32_DLL, SetLastError = true)]
        public static extern bool SetWindowPos(IntPtr hWnd, IntPtr hWndInsertAfter, int X, int Y, int cx, int cy, uint uFlags);

        [DllImport(USER32_DLL, SetLastError = true)]
        public static extern bool GetWindowRect(IntPtr hWnd, ref RECT lpRect);

        /// <summary>
        /// The window's rectangle in screen coordinates; empty when the window is gone.
        /// </summary>
        public static Rectangle GetWindowRectangle(IntPtr hWnd)
        {
            RECT rect = new RECT();
            if (!GetWindowRect(hWnd, ref rect))
            {
                return Rectangle.Empty;
            }
            return rect.ToRectangle();
        }

        [DllImport(USER32_DLL, SetLastError = true)]
        public static extern bool GetWindowPlacement(IntPtr hWnd, ref WINDOWPLACEMENT lpwndpl);

        [DllImport(USER32_DLL)]
        public static extern bool ShowWindow(IntPtr hWnd, int nCmdShow);

        [DllImport(USER32_DLL, SetLastError = true)]
        public static extern IntPtr GetParent(IntPtr hWnd);

        [DllImport(USER32_DLL)]
        private static extern IntPtr GetAncestor(IntPtr hWnd, uint gaFlags);

        /// <summary>
        /// Goes <paramref name="levels"/> parents up from the window; zero when the chain ends
        /// before.
        /// </summary>
        public static IntPtr GetParentAtThisLevel(IntPtr hWnd, int levels)
        {
            IntPtr parent = hWnd;
            for (int i = 0; i < levels && parent != IntPtr.Zero; i++)
            {
                parent = GetParent(parent);
            }
            return parent;
        }

        /// <summary>
        /// The top-level window that holds the given child (the window itself when it is one).
        /// </summary>
        public static IntPtr GetTopMostForThisChild(IntPtr hWnd)
        {
            if (hWnd == IntPtr.Zero)
            {
                return IntPtr.Zero;
            }
            return GetAncestor(hWnd, GA_ROOT);
        }

        /// <summary>
        /// How many parent steps lead from <paramref name="child"/> up to <paramref name="parent"/>,
        /// looking at most <paramref name="maxLevels"/> levels up; -1 when the parent is not
        /// among them.
        /// </summary>
        public static int NbrLevelsToParentForThisChild(IntPtr child, IntPtr parent, int maxLevels)
        {
            IntPtr current = child;
            for (int level = 1; level <= maxLevels; level++)
            {
                current = GetParent(current);
                if (current == IntPtr.Zero)
                {
                    break;
                }
                if (current == parent)
                {
                    return level;
                }
            }
            return -1;
        }

        [DllImport(USER32_DLL, CharSet = CharSet.Unicode, SetLastError = true)]
        private static extern int GetClassName(IntPtr hWnd, StringBuilder lpClassName, int nMaxCount);

        public static string GetWindowClassName(IntPtr hWnd)
        {
            StringBuilder className = new StringBuilder(256);
            int length = GetClassName(hWnd, className, className.Capacity);
            return length > 0 ? className.ToString() : string.Empty;
        }

        [DllImport(USER32_DLL, CharSet = CharSet.Unicode, SetLastError = true)]
        private static extern int GetWindowTextLength(IntPtr hWnd);

        [DllImport(USER32_DLL, CharSet = CharSet.Unicode, SetLastError = true)]
        private static extern int GetWindowText(IntPtr hWnd, StringBuilder lpString, int nMaxCount);

        public static string GetTextFromWindow(IntPtr hWnd)
        {
            int length = GetWindowTextLength(hWnd);
            if (length <= 0)
            {
                return string.Empty;
            }
            StringBuilder text = new StringBuilder(length + 1);
            GetWindowText(hWnd, text, text.Capacity);
            return text.ToString();
        }

        /// <summary>
        /// A standard dialog box (class "#32770").
        /// </summary>
        public static bool IsDialogWindow(IntPtr hWnd)
        {
            return GetWindowClassName(hWnd) == DialogClassName;
        }

        /// <summary>
        /// A child window with the WS_CHILD style.
        /// </summary>
        public static bool IsChildWindow(IntPtr hWnd)
        {
            return (GetWindowLong(hWnd, GWL_STYLE).ToInt64() & WS_CHILD) != 0;
        }

        /// <summary>
        /// The view of a document: a child window whose parent is a document (MDI child) frame.
        /// </summary>
        public static bool IsDocView(IntPtr hWnd)
        {
            if (!IsChildWindow(hWnd))
            {
                return false;
            }
            IntPtr parent = GetParent(hWnd);
            return parent != IntPtr.Zero && (GetWindowLong(parent, GWL_EXSTYLE).ToInt64() & WS_EX_MDICHILD) != 0;
        }

        [DllImport(USER32_DLL)]
        public static extern bool IsWindow(IntPtr hWnd);

        [DllImport(USER32_DLL)]
        public static extern bool IsWindowEnabled(IntPtr hWnd);

        [DllImport(USER32_DLL)]
        public static extern bool IsWindowVisible(IntPtr hWnd);

        [DllImport(USER32_DLL, CharSet = CharSet.Unicode)]
        public static extern IntPtr SendMessage(IntPtr hWnd, uint Msg, IntPtr wParam, IntPtr lParam);

        [DllImport(USER32_DLL, CharSet = CharSet.Unicode, EntryPoint = "SendMessageW")]
        public static extern IntPtr SendMessage_WithStringLParam(IntPtr hWnd, uint Msg, int wParam, StringBuilder lParam);

        [DllImport(USER32_DLL)]
        public static extern IntPtr GetDC(IntPtr hWnd);

        [DllImport(USER32_DLL)]
        public static extern int ReleaseDC(IntPtr hWnd, IntPtr hDC);

        [DllImport(USER32_DLL, SetLastError = true)]
        public static extern bool UpdateLayeredWindow(IntPtr hwnd, IntPtr hdcDst, ref POINT pptDst, ref SIZE psize, IntPtr hdcSrc, ref POINT pprSrc, int crKey, ref BLENDFUNCTION pblend, int dwFlags);

        [DllImport(USER32_DLL)]
        public static extern IntPtr GetFocus();

        [DllImport(USER32_DLL)]
        public static extern IntPtr GetActiveWindow();

        [DllImport(USER32_DLL)]
        public static extern IntPtr GetForegroundWindow();

        [DllImport(USER32_DLL)]
        private static extern bool InvalidateRect(IntPtr hWnd, ref RECT lpRect, bool bErase);

        public static bool CallInvalidateRect(IntPtr hWnd, RECT rect, bool erase)
        {
            return InvalidateRect(hWnd, ref rect, erase);
        }

        [DllImport(USER32_DLL)]
        public static extern bool UpdateWindow(IntPtr hWnd);

        public static int GetLowWord(int value)
        {
            return value & 0xFFFF;
        }

        #endregion
    }
}
