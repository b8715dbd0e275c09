using System;
using System.Collections.Concurrent;

using System.ComponentModel.Composition;


namespace MelmeNex.Core.MsgMonitorTypes
{
    /// <summary>
    /// this class represent a contents type.  Each IMsgMonitor Per window will post GeneralContent objects,
    /// but can post other contents as subclasses.  The ActionsListiningPump class will know how to handle the
    /// various types.
    /// 
    /// **Please note, we might not need this class, because the signal itself is generic, maybe
    /// we should use that type
    /// </summary>
    public class MsgEventType_GeneralContent
    {
        public MsgEventType_GeneralContent(GeneralEventArgs args)
        {
            Args = args;
        }
        /// <summary>
        /// this is where we would do common validation.  All classes should inherit from this class.
        /// </summary>
        public GeneralEventArgs Args
        {
            get;
            private set;
        }
    }
 
    /// <summary>
    /// Message Envelope class that represents a stream of header and body messages that go into a MessageEventQueue
    /// </summary>
    public class MsgEvent
    {
        public MsgEvent(DateTime time, WindowIdKeyDescription idKey, string eventType, object contents)
        {
            OccurredAt = time;
            IdKey = idKey;
            EventType = eventType;
            Contents = contents;
        }
        public DateTime OccurredAt
        {
            get; protected set;
        }
        public WindowIdKeyDescription IdKey
        {
            get; protected set;
        }
        public string EventType
        {
            get; protected set;
        }
        public object Contents
        {
            get; protected set;
        }
    }
    /// <summary>
    /// ConcurrentQueue lets monitor threads enqueue events while another thread dequeues them,
    /// without external locking.
    /// </summary>
    public class MsgEventQue : ConcurrentQueue<MsgEvent>
    {
    };
    public class MonitorEvents
    {
        public MonitorEvents(MsgQue messageQueue)
        {
            MonitorMsgQue = messageQueue;
        }

        public MsgQue MonitorMsgQue
        {
            get;
            private set;
        }
   
        /// <summary>
        /// Returns false when no handler is attached. With several handlers, each receives the
        /// value left by the previous one, so the last handler decides the result.
        /// </summary>
        public bool SendTopLevelIsNeeded(IWindowIdDescription idDesc )
        {
            bool retVal = false;
            TopLevelIsNeeded handler = TopLevelIsNeededHandler;
            if (handler != null)
                handler(idDesc, ref retVal);
            return retVal;
        }

        /// <summary>
        /// The result is returned through ref because a multicast event cannot combine return
        /// values.
        /// </summary>
        public delegate void TopLevelIsNeeded(IWindowIdDescription idDesc, ref bool isNeeded);

        public event TopLevelIsNeeded TopLevelIsNeededHandler;
    }
}
