/*
 * Extension methods that stop and restart window redrawing for a control by sending WM_SETREDRAW,
 * so a batch of changes repaints once.
 */
namespace Sage.QUATATRA.Notifications.Client.Winforms {
    using System;
    using System.Runtime.InteropServices;
    using System.Windows.Forms;

    static class ControlExtensions
    {
        private const int WM_SETREDRAW = 0x000B;

        [DllImport("user32", CharSet = CharSet.Auto)]
        private static extern IntPtr SendMessage(IntPtr hWnd, int msg, int wParam, IntPtr lParam);

        public static void SuspendPainting(this Control control)
        {
            // The window handle must be used on the control's own thread, so a call from another
            // thread is re-run there through Invoke.
            if (control.InvokeRequired)
            {
                control.Invoke((MethodInvoker)(() => { SuspendPainting(control); }));
                return;
            }
            
            SendMessage(control.Handle, WM_SETREDRAW, 0, IntPtr.Zero);
        }

        public static void ResumePainting(this Control control)
        {
            if (control.InvokeRequired)
            {
                control.Invoke((MethodInvoker)(() => { ResumePainting(control); }));
                return;
            }

            // Turning redraw back on does not repaint by itself, so Refresh draws the changes made
            // while it was off.
            SendMessage(control.Handle, WM_SETREDRAW, 1, IntPtr.Zero);
            control.Refresh();
        }
    }
}
