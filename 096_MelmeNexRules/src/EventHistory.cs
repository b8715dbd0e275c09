/*
 * Records occurrences of a window event under a TemporalConstraint, in one of two modes set by its
 * IsBeginTimeUndefined flag. With an undefined begin time only a running count is kept; otherwise
 * each occurrence's timestamp is appended to a list. EventCount reads whichever store the current
 * mode uses, and TrimExpiredEvents drops logged timestamps earlier than the constraint's
 * BeginTime. Assigning a different constraint clears both stores first.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace MelmeNex.Rules
{
    /// <summary>
    /// The Window Event participating in an EventInWindow expression
    /// tracks its event history to provide context when the rule's Window 
    /// Links are evaluated (when the Window Event already occurred
    /// prior to the current/parent rule execution).
    /// </summary>
    internal class EventHistory
    {
        #region Members
        /// <summary>
        /// Used only while the begin time is undefined; the timestamp list is ignored in that mode.
        /// </summary>
        private uint                m_eventCountForUndefinedBeginTime;
        private TemporalConstraint  m_temporalConstraint;
        private List<DateTime>      m_eventLog;
        #endregion

        #region Constructors
        public EventHistory() 
        {
            Clear();
        }
        #endregion

        #region Properties
        public TemporalConstraint TemporalConstraint 
        {
            get { return m_temporalConstraint; }

            set { 
                // An equal value keeps the history; any different value, null included, clears it
                // so old timestamps are never judged against a new window.
                if (m_temporalConstraint != value)
                {
                    Clear();
                    m_temporalConstraint = value; 
                }
            }
        }

        public uint EventCount
        {
            get
            {
                // With no constraint the count is zero, whatever either store holds.
                if (this.TemporalConstraint != null)
                {
                    if (this.TemporalConstraint.IsBeginTimeUndefined)
                    {
                        return m_eventCountForUndefinedBeginTime;
                    } 
                    else 
                    {
                        return (uint)EventLog.Count;
                    }
                }
                else
                {
                    return 0;
                }
            }

            // Only counter mode accepts an assigned count; in list mode the count always follows
            // the log, so assignments are ignored.
            set
            {
                if (this.TemporalConstraint != null && 
                    this.TemporalConstraint.IsBeginTimeUndefined)
                {
                    m_eventCountForUndefinedBeginTime = value;
                }
            }
        }

        public ReadOnlyCollection<DateTime> ReadOnlyEventLog
        {
            get { return this.EventLog.AsReadOnly(); }
        }

        public Boolean isDirty { get; set; }
        protected List<DateTime> EventLog
        {
            get
            {
                // Created on first access, so callers never see a null list.
                if (m_eventLog == null)
                {
                    m_eventLog = new List<DateTime>();
                }

                return m_eventLog;
            }
        }
        #endregion  // Properties

        #region Methods

        internal void Clear()
        {
            this.EventLog.Clear();

            m_eventCountForUndefinedBeginTime = 0;
        }

        public void TrimExpiredEvents()
        {
            // For example, with BeginTime 10:00 and a log of 09:55 and 10:05, only 10:05 remains;
            // a timestamp equal to BeginTime is kept because the test is strict.
            this.EventLog.RemoveAll(IsExpiredEvent);
        }

        public void AddEvent(DateTime dt)
        {
            if (this.TemporalConstraint.IsBeginTimeUndefined)
            {
                ++m_eventCountForUndefinedBeginTime;
            }
            else
            {
                this.EventLog.Add(dt);
            }
        }

        public void PopEvent(DateTime dt)
        {
            if (this.TemporalConstraint.IsBeginTimeUndefined)
            {
                --m_eventCountForUndefinedBeginTime;
            }
            else
            {
                if (this.EventLog.Count > 0)
                {
                    // Remove deletes only the first matching timestamp, so a time added twice
                    // needs two pops; a time not in the log changes nothing.
                    this.EventLog.Remove(dt);
                }
            }
        }

        private Boolean IsExpiredEvent(DateTime dt)
        {
            return (dt < this.TemporalConstraint.BeginTime);
        }
        #endregion
    }
}
