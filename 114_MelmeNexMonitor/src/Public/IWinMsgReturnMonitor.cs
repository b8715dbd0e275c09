using System;

namespace MelmeNex.Monitor.Public
{
    /// <summary>
    /// What the host calls on the message monitor (AdvisorSystem.Instance.ApplicationMonitor):
    /// start it on the UI thread, switch listening on and off, and pass its windows' signals on.
    /// </summary>
    public interface IWinMsgReturnMonitor
    {
        bool RequiresUiThreadStartup { get; }

        void SetMonitoringOnCurrentUiThread();

        void StartMonitoring();

        void StopMonitoring();

        void SendWindowConnectorEvent_Lock(IntPtr topWindowHwnd, string controlNameId, string signalType, object arg);
    }
}
