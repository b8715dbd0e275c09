/*
 * Holds the MsgEvents for one id and lets listeners subscribe to an added-events notification.
 * Enqueueing and notifying are separate calls, so a producer such as Heart adds an event first and
 * then calls SendMsgEventsAdded.
 */
using System;
using System.Collections.Concurrent;
using MelmeNex.Shared.Logging;

namespace MelmeNex.Core.MsgMonitorTypes
{
    public class MsgQue
    {
        private MsgEventQue m_msgEvents = new MsgEventQue();

        public MsgQue(string id)
        {
            this.Id = id;
            if (this.Id == null)
                throw new ArgumentNullException(this.GetType().Name + ": Id cannot be null");
        }

        public string Id { get; private set; }

        public virtual void AddMsgEventToQueue(MsgEvent msgevent)
        {
            // Null events are dropped silently.
            if (msgevent != null)
                m_msgEvents.Enqueue(msgevent);
        }

        public virtual bool TryRemoveMsgEventFromQueue(out MsgEvent msgevent)
        {
            return m_msgEvents.TryDequeue(out msgevent);
        }

        public void Clear()
        {
            // Replaces the queue instead of draining it; events still in the old queue are
            // discarded.
            MsgEventQue newQue = new MsgEventQue();
            m_msgEvents = newQue;
        }

        public delegate void MsgQue_EventsAdded(string eventType);

        public event MsgQue_EventsAdded MsgEventsAddedHandler;

        public void SendMsgEventsAdded(string eventType)
        {
            MsgQue_EventsAdded msgEventsAdded = MsgEventsAddedHandler;
            if (msgEventsAdded != null) msgEventsAdded(eventType);
        }

    }
}
