using System;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using MelmeNex.ClientWindowProvider.PatternAdapters;
using MelmeNex.Core;
using MelmeNex.Core.MsgMonitorTypes;

namespace MelmeNex.ClientWindowProvider
{
    /// <summary>
    /// Monitor of a Win32 window: subclasses the window while monitoring to see it move and be
    /// destroyed, and hands focus changes to its pattern adapter.
    /// </summary>
    public class Win32WindowMonitor : WinMonitorBase, IWindowTracker
    {
        private const int WM_DESTROY = 0x0002;
        private const int WM_MOVE = 0x0003;
        private const int WM_SIZE = 0x0005;

        [StructLayout(LayoutKind.Sequential)]
        private struct RECT
        {
            public int Left, Top, Right, Bottom;
        }

        [DllImport("user32.dll")]
        [return: MarshalAs(UnmanagedType.Bool)]
        private static extern bool IsWindowVisible(IntPtr hWnd);

        [DllImport("user32.dll")]
        [return: MarshalAs(UnmanagedType.Bool)]
        private static extern bool GetWindowRect(IntPtr hWnd, out RECT lpRect);

        private NativeWindowWrapper m_subclass;

        public IntPtr Hwnd { get; internal set; }

        public BaseWin32PatternAdapter PatternAdapter { get; internal set; }

        public override IntPtr GetHwnd()
        {
            return Hwnd;
        }

        public override IWindowTracker GetWindowTracker()
        {
            return this;
        }

        public override void StartMonitoring()
        {
            if (m_subclass != null || Hwnd == IntPtr.Zero)
                return;
            m_subclass = new NativeWindowWrapper();
            m_subclass.PostWndProcHandler = PostWndProc;
            m_subclass.AssignHandle(Hwnd);
        }

        public override void StopMonitoring()
        {
            NativeWindowWrapper subclass = m_subclass;
            m_subclass = null;
            if (subclass != null && subclass.Handle != IntPtr.Zero)
                subclass.ReleaseHandle();
        }

        private void PostWndProc(Message m)
        {
            switch (m.Msg)
            {
                case WM_MOVE:
                case WM_SIZE:
                    GeneralEventArgs args = new GeneralEventArgs(1);
                    args[GeneralEventArgs.EventArg_WindowCoordinates] = GetCurrentCoordinates();
                    EventsBlock.OnPositionChgEvent(Key, args);
                    break;
                case WM_DESTROY:
                    StopMonitoring();
                    OnWindowDestroyed();
                    break;
            }
        }

        internal override void HasFocus()
        {
            if (PatternAdapter != null)
                PatternAdapter.HasFocus();
        }

        internal override void LostFocus()
        {
            if (PatternAdapter != null)
                PatternAdapter.LostOfFocus();
        }

        #region IWindowTracker

        public bool IsCurrentlyVisible
        {
            get { return IsWindowVisible(Hwnd); }
        }

        public Rectangle GetCurrentCoordinates()
        {
            RECT rect;
            if (!GetWindowRect(Hwnd, out rect))
                return Rectangle.Empty;
            return Rectangle.FromLTRB(rect.Left, rect.Top, rect.Right, rect.Bottom);
        }

        #endregion
    }
}
