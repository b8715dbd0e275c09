using System.ComponentModel.Composition;
using MelmeNex.Shared;
using MelmeNex.WindowMonitor.Types;

namespace MelmeNex.ClientWindowProvider
{
    /// <summary>
    /// Exported through MEF so that hosts can create a collection manager for each monitor lock.
    /// </summary>
    [Export(typeof(IWindowMonitorProviderFactory))]
    public class MonitorProvider : IWindowMonitorProviderFactory
    {
        public IWindowMonitorsInterface GetWindowMonitorInterface(MonitorLock myLock)
        {
            IWindowMonitorsInterface newSync = new WinMonitorCollectionMgr(myLock);
            return newSync;
        }

        /// <summary>
        /// Used to set a singleton instance due to MEF lack of constructor calls.
        /// Check to make sure type is a Win32Builder(or derived).
        /// </summary>
        /// <param name="win32Builder"></param>
        public void SetWin32MonitorBuilder(object win32Builder)
        {
            // A non-Win32Builder argument turns into null, which the Instance setter rejects with
            // an exception.
            Win32Builder.Instance = win32Builder as Win32Builder;
        }
    }
}
