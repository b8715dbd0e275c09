/*
 * Drives a periodic heartbeat. A timer started in the constructor fires every pulseRate
 * milliseconds, and each tick posts one shared HeartPulse MsgEvent to every registered MsgQue.
 * Delivery goes through the thread manager in two steps: ordered work that enqueues the event, and
 * then separate work that raises the queue's MsgEventsAdded notification. Shutdown stops the
 * timer, drops all registrations and disposes.
 */
using System;
using System.Collections.Generic;
using System.Timers;
using MelmeNex.Shared;
using MelmeNex.Core.MsgMonitorTypes;
using System.Threading;
using MelmeNex.Shared.Logging;

namespace MelmeNex.Core
{
    public class Heart : IDisposable
    {
        private System.Timers.Timer m_timerPulse = null;
        private List<MsgQue> m_observerQueues = new List<MsgQue>(2);
        private ApplicationEventThreadMgr m_threadMgr = null;
        private bool m_disposed = false;
        /// <summary>
        /// The same ordering object is passed for every queue on every pulse.
        /// </summary>
        private OrderedConcurrencyMgr m_concurrencyMgr = ApplicationEventThreadMgr.GetSingleOrderedConcurrencyManagementObject();
        private bool m_inUse;

        internal Heart(int pulseRate, ApplicationEventThreadMgr threadMgr)
        {
            m_timerPulse = new System.Timers.Timer(pulseRate);
            m_timerPulse.Elapsed += m_timerPulse_Elapsed;
            m_threadMgr = threadMgr;
            // Pulses start as soon as the object is built, even before any queue registers.
            m_timerPulse.Start();
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (!m_disposed)
            {
                if (disposing)
                {
                    // dispose of managed resources
                    m_timerPulse.Dispose();
                }
                m_disposed = true;
            }
        }

        #region Timer

        private void m_timerPulse_Elapsed(object sender, ElapsedEventArgs e)
        {
            // A tick that finds the flag set is dropped, not deferred. The flag covers only the
            // scheduling loop, not the queued delivery work.
            if (!m_inUse)
            {
                m_inUse = true;
                CallObserversForTimeElapsed();
                m_inUse = false;
            }
        }
        #endregion

        public void RegisterForPulse(MsgQue queue)
        {
            // List.IndexOf uses Equals, which MsgQue does not override, so registering the same
            // queue object twice keeps a single entry.
            if (m_observerQueues.IndexOf(queue) == -1)
            {
                m_observerQueues.Add(queue);
            }
        }

        internal void UnregisterAll()
        {
            m_observerQueues.Clear();
        }

        private void CallObserversForTimeElapsed()
        {
            MsgQue[] copyOfQueuueArrary = null;
            // Iterates a copy so that registrations made while this pulse is being scheduled do
            // not change it.
            Interlocked.Exchange<MsgQue[]>(ref copyOfQueuueArrary, m_observerQueues.ToArray()); // make snapshot

            MsgEventType_GeneralContent msgEventType_GeneralContent = new MsgEventType_GeneralContent(null);
            // One event object is created per pulse, and that same instance is added to every
            // queue.
            MsgEvent msgevent = new MsgEvent(DateTime.Now, null, MsgEventTypes.HeartPulse.ToString(), msgEventType_GeneralContent);
            foreach (MsgQue actualQueue in copyOfQueuueArrary)
            {
                m_threadMgr.DoSingleOrderedWork((payload) =>
                                                    {
                                                        MsgQue queue = payload.CallersStateObj as MsgQue;
                                                        queue.AddMsgEventToQueue(msgevent);
                                                        SignalObserver(queue);
                                                    }, m_concurrencyMgr, actualQueue);
            }
        }

        internal virtual void SignalObserver(MsgQue queue)
        {
            m_threadMgr.DoWork(delegate { queue.SendMsgEventsAdded(MsgEventTypes.HeartPulse.ToString()); }, null);
        }

        internal void Shutdown()
        {
            m_timerPulse.Stop();
            UnregisterAll();
            Dispose();
        }

    }
}
