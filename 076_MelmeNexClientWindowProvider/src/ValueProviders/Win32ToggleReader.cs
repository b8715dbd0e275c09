/*
 * Reads a check state and returns it as a boxed int, where 0 means unchecked.
 */
using System;
using MelmeNex.Shared;
using System.Windows.Forms;

namespace MelmeNex.ClientWindowProvider.ValueProviders
{
    public class Win32ToggleReader : BaseControlValueReader
    {
        private IntPtr m_hwnd;

        public Win32ToggleReader(IntPtr hwnd)
        {
            m_hwnd = hwnd;
        }


        public override Object GetValue()
        {
            int toggleValue = 0;// non checked            
            // Control.FromHandle finds only WinForms controls of this process, and for those a
            // CheckBox gives 1 or 0 from Checked.
            Control ctrl = Control.FromHandle(m_hwnd);
            if (ctrl != null && ctrl is CheckBox)
            {
                toggleValue = ((CheckBox)ctrl).Checked  ? 1 : 0;     
            }
            else
            {
                // BM_GETCHECK
                uint wMsgFilterMax = 240;
                IntPtr wParam = IntPtr.Zero;
                IntPtr lParam = IntPtr.Zero;
                // Other windows are asked directly, and the result can also be 2 for an
                // indeterminate three-state button.
                toggleValue = Win32Internal.SendMessage(m_hwnd, wMsgFilterMax, wParam, lParam).ToInt32(); 
            }

            return toggleValue;
        }
    }
}
