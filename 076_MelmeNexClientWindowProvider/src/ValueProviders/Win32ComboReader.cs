/*
 * Reads a Win32 combo box's selected index and text into a ControlItemValue by sending window
 * messages.
 */
using System;
using System.Text;
using MelmeNex.Shared;
using System.Windows.Forms;

namespace MelmeNex.ClientWindowProvider.ValueProviders
{
    public class Win32ComboReader : BaseControlValueReader
    {
        private IntPtr m_hwnd;

        public Win32ComboReader(IntPtr hwnd)
        {
            m_hwnd = hwnd;
        }

        public override Object GetValue()
        {
            ControlItemValue reading = new ControlItemValue();
            uint lParam = Win32Internal.CB_GETCURSEL;
            IntPtr result = new IntPtr(-1);
            IntPtr wParam = IntPtr.Zero;
            IntPtr nothingItem = IntPtr.Zero;

            result = Win32Internal.SendMessage(m_hwnd, lParam, wParam, nothingItem);
            // CB_GETCURSEL returns the zero-based selection, or -1 when nothing is selected, and
            // the same value is later sent as wParam for CB_GETLBTEXT.
            reading.Index = result.ToInt32();

            // 2 = CBS_DROPDOWN, 1 = CBS_SIMPLE
            bool isNotInDropDown = Win32Internal.WindowHasThisStyle(m_hwnd, 2);
            int textLength = 0;
            isNotInDropDown = (isNotInDropDown) ? isNotInDropDown : Win32Internal.WindowHasThisStyle(m_hwnd, 1);
            // When either style test passes, the edit text is read with WM_GETTEXT, where wParam
            // 250 is the maximum character count; otherwise the list item text at the selected
            // index is read.
            if (isNotInDropDown)
            {
                lParam = Win32Internal.WM_GETTEXT;
                result = new IntPtr(250);
            }
            else
            {
                lParam = Win32Internal.CB_GETLBTEXT;
                // 0x0149 = CB_GETLBTEXTLEN
                textLength = Win32Internal.SendMessage(m_hwnd, 0x0149, result, IntPtr.Zero).ToInt32();
            }
            // Capacity and maximum are both at least 256, which keeps the text from growing past the 250
            // character limit and leaves room for the full item text of a drop-down list.
            int bufferSize = Math.Max(256, textLength + 1);
            System.Text.StringBuilder wndText = new StringBuilder(bufferSize, bufferSize);

            // Example: an item text length of 300 gives a 301-character buffer, while the
            // 250-character edit path keeps the 256 minimum.
            Win32Internal.SendMessageWithStringLParam(m_hwnd, lParam, result, wndText);
            reading.Label = wndText.ToString();

            return reading;
        }
    }
}
