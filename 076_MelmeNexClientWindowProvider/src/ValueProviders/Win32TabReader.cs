/*
 * Reads the caption of a tab control's selected tab as a trimmed string, returning an empty string
 * when there is no selection, no caption or an exception.
 */
using System;
using System.Runtime.Remoting;
using MelmeNex.Shared;
using MelmeNex.Shared.Logging;

namespace MelmeNex.ClientWindowProvider.ValueProviders
{
    public class Win32TabReader : BaseControlValueReader
    {
        private IntPtr m_hwnd;

        public Win32TabReader(IntPtr hwnd)
        {
            m_hwnd = hwnd;
        }

        public override Object GetValue()
        {
           return GetTabControlTab(m_hwnd);
        }

        protected static string GetTabControlTab(IntPtr handle)
        {
            try
            {
                // The raw index is converted by GetIntPtrValueBasedOnSize before testing, and any
                // value above -1 counts as a selection.
                IntPtr curSelectedIdx = Win32Internal.ReturnTabControlsCurrentSelectedIndex(handle);

                // test for no selection
                if (Win32Internal.GetIntPtrValueBasedOnSize(curSelectedIdx) > -1)
                {
                    // get selected caption
                    string caption = Win32Internal.ReturnTabControlTabCaption(handle, curSelectedIdx);
                    return caption != null ? caption.Trim() : string.Empty;
                }
            }
            catch (Exception ex)
            {
                // Failures are logged with the window's class name and the exception message, then
                // the method falls through to the empty result.
                AdvisorTraceSource.Instance.TraceError(String.Format("Exception getting caption for tab control. class: {0}\n{1}", Win32Internal.ReturnClassName(handle), ex.Message));
            }

            return string.Empty;
        }
    }
}
