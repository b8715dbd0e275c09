using System;
using Sage.DALRONO.RALNONO.Framework.DataTypes;
using Sage.Zenvato.DataTypes;

namespace Sage.Zenvato.DataAccess
{
    /// <summary>
    /// Data Holder Object (DHO) exposing the attributes of a Time Ticket
    /// </summary>
    /// <remarks> 
    /// This file is maintained by the code generator.  Any changes made 
    /// to this file will be overwritten the next time any Entity is 
    /// generated.  All custom modifications should be added to the 
    /// TimeTicketDHO class in the NON-GENERATED File.
    /// </remarks>

    [Serializable()]
    public class TimeTicketDHO : TicketDHO
    {
        private bool         m_timedDuration; 
        private TimeSpanStructData m_breakTime;
        private TimeSpanStructData m_durationTime;
        private TimeStructData     m_endTime;
        private TimeStructData     m_startTime;


        /// <summary>
        /// Constructor
        /// </summary>
        public TimeTicketDHO() 
        {
            // Every new instance is tagged as a time ticket, so it is saved with that TicketType
            // unless this value is changed later.
            Tickettype=TicketType.Time;
        }

    
        /// <summary>
        /// Primary Key Value Type for Time Ticket
        /// This key is just a value as a KeyInfo of Guid
        ///</summary>
        public override KeyInfoBase Key
        {
            // The key is always the GUID, never the ticket number. A new KeyInfo is built on each
            // read, so it reflects the current Guid.
            get
            {
                // this key is just a value as a KeyInfo<Guid>
                return new KeyInfo<Guid>(this.Guid);
            }
        }


        /// <summary>
        /// Indicates if break time is calculated for duration
        /// </summary>
        /// <remarks>
        /// this value determines if the duration includes the break or not
        /// </remarks>
        public bool TimedDuration
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return m_timedDuration; }
            [System.Diagnostics.DebuggerStepThrough]
            set { m_timedDuration = value; }
        }

        /// <summary>
        /// Represents the break time for this ticket
        /// </summary>
        public TimeSpanStructData BreakTime
        {
            get 
            {
                // Created on first access, so callers never see null from the getter. A null
                // passed to the setter is replaced again on the next read.
                if (m_breakTime == null)
                    m_breakTime = new TimeSpanStructData();
                return m_breakTime; 
            }
            [System.Diagnostics.DebuggerStepThrough]
            set { m_breakTime = value; }
        }

        /// <summary>
        /// Represents the duration time for the ticket
        /// </summary>
        /// <remarks>
        /// This value includes or doesn't include the break time
        /// depending on the value of the property TimedDuration
        /// </remarks>
        public TimeSpanStructData DurationTime
        {
            get
            {
                if (m_durationTime == null)
                    m_durationTime = new TimeSpanStructData();
                return m_durationTime;
            }
            [System.Diagnostics.DebuggerStepThrough]
            set { m_durationTime = value; }
        }

        /// <summary>
        /// Represents the time the ticket ended
        /// </summary>
        public TimeStructData EndTime
        {
            get 
            {
                if (m_endTime == null)
                    m_endTime = new TimeStructData();
                return m_endTime; 
            }
            [System.Diagnostics.DebuggerStepThrough]
            set { m_endTime = value; }
        }

        /// <summary>
        /// Represents the time the ticket started
        /// </summary>
        public TimeStructData StartTime
        {
            get 
            {
                if (m_startTime == null)
                    m_startTime = new TimeStructData();
                return m_startTime;    
            }
            [System.Diagnostics.DebuggerStepThrough]
            set { m_startTime = value; }
        }

        /// <summary>
        /// Given a property name retrieves its GroupNumber value.
        /// </summary>
        /// <param name="propertyName"> name of the property. </param>
        /// <returns> DHOGroup value. </returns>
        /// <remarks> 
        /// This file is maintained by code generator.  Any changes made 
        /// to this file will be overwritten the next time any Entity is 
        /// generated.  All custom modifications should be added to the 
        /// TimeTicketDHO class in the NON-GENERATED File.
        /// </remarks>
        public override int GetGroupNumber(string propertyName)
        {
            switch (propertyName)
            {
                // All time fields belong to Group1, the same group as the base ticket fields. They
                // are loaded and saved together with them.
                case "BreakTime":
                case "DurationTime":
                case "EndTime":
                case "StartTime":
                case "TimedDuration":
                    return (int)DHOGroup.Group1;
                default :
                    // Unknown names map to Undefined. IsPropertyLoaded then defers to the base
                    // class for them, which only works while Undefined is negative.
                    return (int)DHOGroup.Undefined;
            }
        }
        
        /// <summary>
        /// For the given property, return whether it has been loaded
        /// with good values.  (Loading with default BO values doesn't count.)
        /// </summary>
        /// <param name="propertyName"> Name of the property being checked. </param>
        /// <returns> true if the property and its group have been loaded; false otherwise. </returns>
        /// <remarks> 
        /// This file is maintained by code generator.  Any changes made 
        /// to this file will be overwritten the next time any Entity is 
        /// generated.  All custom modifications should be added to the 
        /// TimeTicketDHO class in the NON-GENERATED File.
        /// </remarks>
        public override bool IsPropertyLoaded(string propertyName)
        {
            int propGroup = this.GetGroupNumber(propertyName); 
            // Only non-negative group numbers are treated as this class's own groups.
            if (0 <= propGroup)            
            {
                return this.HasGroupBeenLoaded(propGroup);
            }
            else
            {
                return base.IsPropertyLoaded(propertyName);
            }
       }
        /// <summary>
        /// Copies the TimeTicketDHO, creating a new, independent copy.
        /// All value types are copied.  All object types are cloned. 
        /// </summary>
        /// <returns>A copy of the TimeTicketDHO </returns>
        public override object Clone()
        {   
            // base.Clone copies the field references. The time objects are cloned again here so
            // the copy and the original do not share mutable instances.
            TimeTicketDHO myClone = (TimeTicketDHO)base.Clone();
            // Null fields stay null in the copy, so their lazy creation still happens
            // independently on each object.
            if (m_breakTime != null)
                myClone.m_breakTime = (TimeSpanStructData)m_breakTime.Clone();
            if (m_durationTime != null)
                myClone.m_durationTime = (TimeSpanStructData)m_durationTime.Clone();
            if (m_endTime != null)
                myClone.m_endTime = (TimeStructData)m_endTime.Clone();
            if (m_startTime != null)
                myClone.m_startTime = (TimeStructData)m_startTime.Clone();
            return myClone;
        }
    }
}
