using System;
using System.Windows.Forms;

using MelmeNex.Old.Common;

namespace Sage.Zenvato.Advisor.Hook
{
    // Description:
    //  The "tab" usage pattern follows a tab control. Its value is the index of the selected tab.
    //
    // Invoked, usage and value changed milestone -
    //  A click or a key on the control that leaves another tab selected than before.
    //
    internal class TabUsage : TextUsage
    {
        private const int TCM_GETCURSEL = 0x130B;

        internal TabUsage() : base() { }

        internal override void PostWndMessage(Message m)
        {
            switch (m.Msg)
            {
                case (int)Win32.WndMessage.WM_LBUTTONDOWN:
                case (int)Win32.WndMessage.WM_KEYDOWN:
                    ReportIfChanged();
                    break;

                default:
                    base.PostWndMessage(m);
                    break;
            }
        }

        internal override object GetValue()
        {
            TabControl tabControl = Control.FromHandle(WindowSubclass.WindowHandle) as TabControl;
            if (tabControl != null)
            {
                return tabControl.SelectedIndex;
            }
            return Win32.SendMessage(WindowSubclass.WindowHandle, TCM_GETCURSEL, IntPtr.Zero, IntPtr.Zero).ToInt32();
        }
    }
}
