/*
 * Sets out a registry of window monitors. Monitors can be looked up by key, by id or by top-window
 * handle, idents can be added for collection, and focus is set by ident.
 */
using System;

namespace MelmeNex.WindowMonitor.Types
{
    public interface IWindowMonitorsInterface
    {
        bool WindowIsMonitored(IWindowIdent windowIdent);
        IWindowMonitoring GetMonitor(string key);
        IWindowMonitoring GetMonitorViaId(string id);
        IWindowMonitoring GetTopWindowMonitorViaHwnd(IntPtr hwnd);
        IWindowMonitoring GetMatchingMonitor(IntPtr topWindowHwnd, string id);
        IWindowMonitoring[] AddIdentToCollect(IWindowIdent windowIdent);
        void SetMonitorFocus(IWindowIdent newFocusIdent);
        void ClearAll();
    }
}
