/*
 * Builds the monitor collection interface around a MonitorLock that the caller supplies.
 */
namespace MelmeNex.WindowMonitor.Types
{
    public interface IWindowMonitorProviderFactory
    {
        IWindowMonitorsInterface GetWindowMonitorInterface(MonitorLock myLock);

        void SetWin32MonitorBuilder(object win32Builder);
    }
}
