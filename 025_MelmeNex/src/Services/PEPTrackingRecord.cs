/*
 * Row written for each tracked action, created with EntityState set to Added and a Timestamp
 * limited to a calendar date.
 */
using MelmeNex.Core;
using System;

namespace MelmeNex.Services
{
    public class PEPTrackingRecord : IPEPData
    {
        public PEPTrackingRecord()
        {
            // New records start as Added, so persistence can treat them as inserts.
            EntityState = EntityPersistState.Added;
        }
        public int RecordNumber { get; set; }

        DateTime m_timestamp;
        public DateTime Timestamp
        {
            get
            {
                return m_timestamp;
            }
            set
            {
                // The time of day is discarded: for example, 14:35 on a given day is stored as
                // midnight of that day. DateTime.Date keeps the value's Kind.
                m_timestamp = value.Date;
            }
        }
        public string ContextID { get; set; }
        public string UserID { get; set; }
        public string MachineID { get; set; }
        public string ActionId { get; set; }
        public string RelatedActionId { get; set; }
        public PEPSourceType PEPSourceType { get; set; }
        public PEPActionType PEPActionType { get; set; }
        public int Count { get; set; }
        public EntityPersistState EntityState { get; set; }
        public int Revision { get; set; }
    }
}
