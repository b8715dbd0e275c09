/*
 * Reads a Win32 list box's selected index and the text of that item into a ControlItemValue by
 * sending window messages.
 */
using System;
using System.Text;
using MelmeNex.Shared;


namespace MelmeNex.ClientWindowProvider.ValueProviders
{
    public class Win32ListboxReader : BaseControlValueReader
    {
        private IntPtr m_hwnd;
        private const uint LB_GETTEXTLEN = 0x018A;

        public Win32ListboxReader(IntPtr hwnd)
        {
            m_hwnd = hwnd;
        }

        public override Object GetValue()
        {
            ControlItemValue reading = new ControlItemValue();
            uint lParam = Win32Internal.LB_GETCURSEL;
            IntPtr wParam = IntPtr.Zero;
            IntPtr nothingItem = IntPtr.Zero;

            //get the current index
            IntPtr result = Win32Internal.SendMessage(m_hwnd, lParam, wParam, nothingItem);
            // LB_GETCURSEL gives the zero-based index, or -1 when nothing is selected, and the
            // same result is reused as wParam for both text messages.
            reading.Index = result.ToInt32();

            lParam = Win32Internal.LB_GETTEXT;// lParam is the windows message
            int textLen = Win32Internal.SendMessage(m_hwnd, LB_GETTEXTLEN, result, nothingItem).ToInt32();
            // The buffer holds the item text plus its terminator and is never smaller than 256: a
            // 10-character item gets 256, a 400-character item gets 401.
            int bufSize = Math.Max(textLen + 1, 256);
            System.Text.StringBuilder wndText = new StringBuilder(bufSize, bufSize);

            Win32Internal.SendMessageWithStringLParam(m_hwnd, lParam, result, wndText);
            reading.Label = wndText.ToString();

            return reading;
        }
    }
}
