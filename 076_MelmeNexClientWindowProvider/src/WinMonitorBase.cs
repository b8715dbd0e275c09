using System;
using System.Collections.Generic;
using MelmeNex.Core;
using MelmeNex.Core.MsgMonitorTypes;
using MelmeNex.ResourceIdentityProvider;
using MelmeNex.Shared;
using MelmeNex.Shared.Logging;
using MelmeNex.WindowMonitor.Types;

namespace MelmeNex.ClientWindowProvider
{
    /// <summary>
    /// Monitor of one identified window: knows its top window and children, and sends its events
    /// (initial show, activation, value change, signal, destruction) to the message queues of the
    /// engines that need the window. Events go out in order through the ordered work manager given
    /// by SetThreading, or at once when none is given.
    /// </summary>
    public abstract class WinMonitorBase : IWindowMonitoring
    {
        private readonly List<MsgQue> m_queues = new List<MsgQue>(2);
        private readonly List<WinMonitorBase> m_children = new List<WinMonitorBase>();
        private ApplicationEventThreadMgr m_threadMgr;
        private OrderedConcurrencyMgr m_concurrencyMgr;

        public event MonitorTopWindowDestroyed MonitorTopWindowDestroyedHandler;

        protected WinMonitorBase()
        {
            EventsBlock = new MonitorWindowEvents();
        }

        public string Key { get { return Ident.Key; } }

        public string Id { get { return Ident.Id; } }

        public bool IsTopWindow { get { return Ident.IsTopWindow; } }

        /// <summary>
        /// The top window's monitor (this monitor for a top window).
        /// </summary>
        public WinMonitorBase TopWindow
        {
            get { return m_topWindow ?? this; }
            private set { m_topWindow = value; }
        }
        private WinMonitorBase m_topWindow;

        protected internal IWindowIdent Ident { get; private set; }

        protected internal IMonitorBuilderInfo BuilderInfo { get; private set; }

        internal WinMonitorCollectionMgr CollectionMgr { get; private set; }

        internal MonitorWindowEvents EventsBlock { get; private set; }

        #region Building

        /// <summary>
        /// Builds the monitor, value reader and pattern adapter for an identified window through
        /// Win32Builder.Instance.
        /// </summary>
        public static WinMonitorBase CreateNewWinMonitor(IWindowIdent ident, IMonitorBuilderInfo bldrInfo, WinMonitorCollectionMgr collectionMgr)
        {
            IWin32MonitorBuilderInfo win32Info = bldrInfo as IWin32MonitorBuilderInfo;
            if (win32Info == null)
                throw new NotSupportedException("Only Win32 windows can be monitored.");

            Win32Builder builder = Win32Builder.Instance;
            Win32WindowMonitor monitor = builder.GetwindowMonitor(ident, win32Info);
            if (monitor == null)
                return null;
            monitor.Ident = ident;
            monitor.BuilderInfo = bldrInfo;
            monitor.CollectionMgr = collectionMgr;
            monitor.Hwnd = win32Info.Hwnd;
            monitor.PatternAdapter = builder.GetPatternAdapter(monitor, win32Info, builder.GetValueReader(monitor, win32Info));
            return monitor;
        }

        public static void SetThreading(WinMonitorBase monitor, ApplicationEventThreadMgr threadMgr, OrderedConcurrencyMgr concurrencyMgr)
        {
            monitor.m_threadMgr = threadMgr;
            monitor.m_concurrencyMgr = concurrencyMgr;
        }

        public static void SetParentChildRelationship(WinMonitorBase topWindow, WinMonitorBase child)
        {
            child.TopWindow = topWindow;
            if (!topWindow.m_children.Contains(child))
                topWindow.m_children.Add(child);
            if (child.m_threadMgr == null)
                SetThreading(child, topWindow.m_threadMgr, topWindow.m_concurrencyMgr);
        }

        public static void SetCompositeRelationship(WinMonitorBase compositeParent, WinMonitorBase[] compositeChildren)
        {
            Win32ControlMonitor parent = compositeParent as Win32ControlMonitor;
            if (parent != null)
                parent.SetCompositeRelationshipToChildren(compositeChildren);
        }

        #endregion

        #region IWindowMonitoring

        public void AddMsqQueToCollect(MsgQue msgQue)
        {
            lock (m_queues)
            {
                if (msgQue != null && !m_queues.Contains(msgQue))
                    m_queues.Add(msgQue);
            }
        }

        public void SendInitialShowMsgEvent()
        {
            SendEvent(MsgEventTypes.InitialShow, new GeneralEventArgs(1));
        }

        public void SendOnActivate(bool activating)
        {
            OnActivated(activating);
        }

        public abstract void StartMonitoring();

        public abstract void StopMonitoring();

        public void ProcessWindowSignal(string signalType, object args)
        {
            GeneralEventArgs eventArgs = new GeneralEventArgs(3);
            eventArgs[GeneralEventArgs.EventArg_WindowSignalType] = signalType;
            eventArgs[GeneralEventArgs.EventArg_Payload] = args;
            SendEvent(MsgEventTypes.WindowSignal, eventArgs);
        }

        public WindowIdKeyDescription ReturnIdKeyDescription()
        {
            return new WindowIdKeyDescription(Key, Id, IsTopWindow ? null : TopWindow.ReturnIdKeyDescription());
        }

        public abstract IntPtr GetHwnd();

        public abstract IWindowTracker GetWindowTracker();

        public WindowEventCallbacks GetWindowEventsBlock()
        {
            return EventsBlock;
        }

        #endregion

        #region Focus and activation

        protected virtual void OnActivated(bool activating)
        {
            GeneralEventArgs args = new GeneralEventArgs(1);
            args[GeneralEventArgs.EventArg_IsWindowActivatedFlag] = activating;
            SendEvent(MsgEventTypes.ActivateStateChange, args);
        }

        internal virtual void HasFocus()
        {
        }

        internal virtual void LostFocus()
        {
        }

        /// <summary>
        /// Called on the monitor losing focus with the monitor getting it; returns whether focus
        /// really left this monitor (it then handles the loss).
        /// </summary>
        internal virtual bool LostFocusChangeSearch(WinMonitorBase newFocusMonitor)
        {
            LostFocus();
            return true;
        }

        #endregion

        #region Events

        /// <summary>
        /// Sends a value change read by the pattern adapter.
        /// </summary>
        internal void OnValueChanged(MsgEventTypes eventType, GeneralEventArgs args)
        {
            SendEvent(eventType, args);
        }

        /// <summary>
        /// The window is gone: tell the queues, the window's callbacks and the top window's
        /// observers, then leave the collection.
        /// </summary>
        protected void OnWindowDestroyed()
        {
            SendEvent(MsgEventTypes.WindowDestroyed, new GeneralEventArgs(1));
            EventsBlock.OnWinDestroyEvent(Key);
            if (IsTopWindow)
            {
                MonitorTopWindowDestroyed handler = MonitorTopWindowDestroyedHandler;
                if (handler != null)
                    handler(Key);
            }
            if (CollectionMgr != null)
                CollectionMgr.PerformMonitorDestroyedDuties(this);
        }

        protected void SendEvent(MsgEventTypes eventType, GeneralEventArgs args)
        {
            args[GeneralEventArgs.EventArg_WindowEventsType] = EventsBlock;
            MsgEvent msgEvent = new MsgEvent(DateTime.Now, ReturnIdKeyDescription(), eventType.ToString(), new MsgEventType_GeneralContent(args));
            MsgQue[] queues;
            lock (m_queues)
            {
                queues = m_queues.ToArray();
            }
            if (queues.Length == 0)
                return;

            if (m_threadMgr != null && m_concurrencyMgr != null)
                m_threadMgr.DoSingleOrderedWork(payload => Deliver(queues, msgEvent), m_concurrencyMgr, null);
            else
                Deliver(queues, msgEvent);
        }

        private static void Deliver(MsgQue[] queues, MsgEvent msgEvent)
        {
            foreach (MsgQue queue in queues)
            {
                queue.AddMsgEventToQueue(msgEvent);
                queue.SendMsgEventsAdded(msgEvent.EventType);
            }
        }

        #endregion

        /// <summary>
        /// Stops monitoring and forgets queues, children and observers.
        /// </summary>
        public virtual void ClearAll()
        {
            try
            {
                StopMonitoring();
            }
            catch (Exception ex)
            {
                AdvisorTraceSource.Instance.TraceDebug(GetType().Name + ": stop monitoring failed: " + ex.Message);
            }
            lock (m_queues)
            {
                m_queues.Clear();
            }
            m_children.Clear();
            MonitorTopWindowDestroyedHandler = null;
        }
    }
}
