/*
 * Tracks which window monitor has focus and lets the monitors decide when focus changes.
 * SetNewFocus asks the current monitor, through LostFocusChangeSearch, whether to give up focus.
 * Only when it agrees, or when no monitor holds focus, does the new monitor become current and
 * receive HasFocus.
 */
using MelmeNex.WindowMonitor.Types;

namespace MelmeNex.ClientWindowProvider
{
    internal class FocusMonitor
    {
        private WinMonitorCollectionMgr m_collectionMgr;
        internal FocusMonitor(WinMonitorCollectionMgr mgr)
        {
            m_collectionMgr = mgr;
        }

        internal WinMonitorBase CurrentFocusMonitor { get; private set; }

        internal WinMonitorBase SetNewFocus(WinMonitorBase newFocusMonitor)
        {
            WinMonitorBase lastFocusMonitor = null;
            bool doSetFocus = true;
            if (CurrentFocusMonitor != null)
            {
                doSetFocus = CurrentFocusMonitor.LostFocusChangeSearch(newFocusMonitor);        
            }
            lastFocusMonitor = CurrentFocusMonitor;
            if (doSetFocus)
            {
                CurrentFocusMonitor = newFocusMonitor;
                if (CurrentFocusMonitor != null)
                {
                    CurrentFocusMonitor.HasFocus();
                }
            }
            
            // Returns the previous holder even when focus was not switched.
            return lastFocusMonitor;
        }
    }


}
