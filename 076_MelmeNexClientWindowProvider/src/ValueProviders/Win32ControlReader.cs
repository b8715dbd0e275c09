/*
 * Reads a window's value through Active Accessibility, taking the value of the client object's
 * IAccessible with Missing.Value as the child argument.
 */
using System;
using MelmeNex.Shared;
using MelmeNex.Shared.Logging;
using Accessibility;
using System.Reflection;
using System.Windows.Forms;

namespace MelmeNex.ClientWindowProvider.ValueProviders
{
    public class Win32ControlReader : BaseControlValueReader
    {
        private IntPtr m_hwnd;

        public Win32ControlReader(IntPtr hwnd)
        {
            m_hwnd = hwnd;
        }

        public override Object GetValue()
        {
            IAccessible acc = null;
            Win32Internal.GetIAccessibilty(m_hwnd, Win32Internal.OBJID.OBJID_CLIENT, out acc);
            string value = null;
            if (acc != null)
            {
                value = acc.get_accValue(Missing.Value);
            }

            // Returns null when no IAccessible is obtained, and otherwise a plain string rather
            // than a ControlItemValue.
            return value;          
        }
    }
}
