/*
 * Sets out the contract for one window's monitor. It collects messages into the MsgQue instances
 * added to it, can be started and stopped, and forwards activation and window signals. It also
 * exposes its handle, tracker and event callbacks.
 */
using System;
using MelmeNex.Core;
using MelmeNex.Core.MsgMonitorTypes;

namespace MelmeNex.WindowMonitor.Types
{
    /// <summary>
    /// Handler type for MonitorTopWindowDestroyedHandler; it receives a key string.
    /// </summary>
    public delegate void MonitorTopWindowDestroyed(string key);

    public interface IWindowMonitoring
    {
        event MonitorTopWindowDestroyed MonitorTopWindowDestroyedHandler;
        string Key { get; }
        bool IsTopWindow { get; }
        void AddMsqQueToCollect(MsgQue msgQue);
        void SendInitialShowMsgEvent();
        void SendOnActivate(bool activating);
        void StartMonitoring();
        void StopMonitoring();
        void ProcessWindowSignal(string signalType, object args);
        WindowIdKeyDescription ReturnIdKeyDescription();
        IntPtr GetHwnd();
        IWindowTracker GetWindowTracker();
        WindowEventCallbacks GetWindowEventsBlock();
    }
}
