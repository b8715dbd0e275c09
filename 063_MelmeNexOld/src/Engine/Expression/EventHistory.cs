/*
 * Keeps the count of events that satisfy a temporal constraint, in one of two modes set by that
 * constraint. With a time window (TimeWindowSize above zero), each event's timestamp goes into a
 * list that TrimExpiredEvents prunes against the constraint's BeginTime. Without one (size zero),
 * only a running counter is kept. EventCount reads whichever store the current mode uses, and
 * assigning a different constraint empties both stores, so counts never carry over between
 * constraints.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace MelmeNex.Old.Engine.Expression
{
    /// <summary>
    /// Records the events counted against a temporal constraint.
    /// </summary>
    internal class EventHistory
    {
        private uint m_eventCountForUndefinedBeginTime;
        private TemporalConstraint m_temporalConstraint;
        private List<DateTime> m_eventLog;

        public EventHistory()
        {
            Clear();
        }

        #region Properties

        /// <summary>
        /// Constraint the events are counted against.  Changing it clears the history.
        /// </summary>
        public TemporalConstraint TemporalConstraint
        {
            get { return m_temporalConstraint; }
            set
            {
                // The overloaded inequality compares Threshold, ThresholdOperator, TimeWindowSize
                // and TimeWindowUnit, so assigning an equal-valued instance keeps both the history
                // and the old instance.
                if (m_temporalConstraint != value)
                {
                    Clear();
                    m_temporalConstraint = value;
                }
            }
        }

        /// <summary>
        /// Number of events recorded.
        /// </summary>
        public uint EventCount
        {
            get
            {
                if (TemporalConstraint != null)
                {
                    if (TemporalConstraint.IsBeginTimeUndefined)
                        return m_eventCountForUndefinedBeginTime;

                    return (uint)EventLog.Count;
                }

                return 0;
            }
            set
            {
                // Outside the undefined-begin-time mode the count comes from the log's length, so
                // assignments are ignored.
                if (TemporalConstraint != null && TemporalConstraint.IsBeginTimeUndefined)
                    m_eventCountForUndefinedBeginTime = value;
            }
        }

        public ReadOnlyCollection<DateTime> ReadOnlyEventLog
        {
            get { return EventLog.AsReadOnly(); }
        }

        protected List<DateTime> EventLog
        {
            get
            {
                if (m_eventLog == null)
                    m_eventLog = new List<DateTime>();

                return m_eventLog;
            }
        }

        #endregion

        #region Methods

        internal void Clear()
        {
            EventLog.Clear();
            m_eventCountForUndefinedBeginTime = 0;
        }

        /// <summary>
        /// Removes the events that happened before the begin of the time window.
        /// </summary>
        public void TrimExpiredEvents()
        {
            // BeginTime must be refreshed through UpdateTimeWindow first; a 5-minute window ending
            // at 12:00 gives 11:55, which removes an event at 11:54 but keeps one at 11:55.
            EventLog.RemoveAll(IsExpiredEvent);
        }

        public void AddEvent(DateTime dt)
        {
            if (TemporalConstraint.IsBeginTimeUndefined)
            {
                m_eventCountForUndefinedBeginTime++;
                return;
            }

            EventLog.Add(dt);
        }

        private bool IsExpiredEvent(DateTime dt)
        {
            return dt < TemporalConstraint.BeginTime;
        }

        #endregion
    }
}
