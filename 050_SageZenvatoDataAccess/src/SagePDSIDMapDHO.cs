/*
 * Holds one SagePDSIDMap row in memory: an integer RecordNumber that forms the Key, two Guid
 * values PDSID and S50JournalID, and a short CheckState. All four properties belong to load group
 * 0, and IsPropertyLoaded answers for them by whether that group has been loaded, leaving other
 * names to the base class. While still unset, the two Guid getters store and return a new random
 * Guid the first time they are read, so a new object gets distinct identifiers without any being
 * assigned.
 */
using System;
using System.Diagnostics;
using Sage.Zenvato.Common;

using Sage.DALRONO.RALNONO.Framework.Common;

using Sage.DALRONO.RALNONO.Framework.DataAccess;

using Sage.DALRONO.RALNONO.Framework.DataTypes;

namespace Sage.Zenvato.DataAccess
{
    [Serializable]
    public class SagePDSIDMapDHO : ZenvatoDHO
    {
        private int m_RecordNumber;

        private Guid m_PDSID;

        private Guid m_S50JournalID;

        private short m_CheckState;


        public SagePDSIDMapDHO()
        {
        }
        
        /// <summary>
        /// Built from RecordNumber, so a new object has a key of 0 until an insert through
        /// SagePDSIDMapDLO fills RecordNumber in.
        /// </summary>
        public override KeyInfoBase Key
        { 
            get 
            {
                return new KeyInfo<int> (this.RecordNumber);
            }
        }

        public int RecordNumber
        {
            [DebuggerStepThrough]
            get
            {
                return this.m_RecordNumber;
            }
            [DebuggerStepThrough]
            set
            {
                m_RecordNumber = value;
            }
        }

        public Guid PDSID
        {
            get
            {
                // Reading this on a fresh object generates and keeps a new Guid, so the getter
                // changes state; a later assignment through the setter replaces that value.
                if (m_PDSID == Guid.Empty)
                {
                    m_PDSID = Guid.NewGuid();
                }
                return this.m_PDSID;
            }
            [DebuggerStepThrough]
            set
            {
                this.m_PDSID = value;
            }
        }

        public Guid S50JournalID
        {
            get
            {
                if (m_S50JournalID == Guid.Empty)
                {
                    m_S50JournalID = Guid.NewGuid();
                }
                return this.m_S50JournalID;
            }
            [DebuggerStepThrough]
            set
            {
                this.m_S50JournalID = value;
            }
        }

        public short CheckState
        {
            [DebuggerStepThrough]
            get
            {
                return this.m_CheckState;
            }
            [DebuggerStepThrough]
            set
            {
                this.m_CheckState = value;
            }
        }

        public override int GetGroupNumber(string propertyName)
        {
            int groupNumber;
            switch (propertyName)
            {   
                case "RecordNumber": groupNumber = 0; break;
                case "PDSID": groupNumber = 0; break;
                case "S50JournalID": groupNumber = 0; break;
                case "CheckState": groupNumber = 0; break;
                // -1 marks a name this class does not map, and IsPropertyLoaded then defers to the
                // base class.
                default: groupNumber = -1; break;
            }
            return groupNumber;
        }
        public override bool IsPropertyLoaded(string propertyName)
        { 
            int groupNumber = GetGroupNumber(propertyName);
            if (groupNumber >= 0)
                return HasGroupBeenLoaded(groupNumber);
            else
                return base.IsPropertyLoaded(propertyName);
        }
        public override object Clone()
        {
             // The cast throws InvalidCastException if base.Clone does not return a
             // SagePDSIDMapDHO; nothing is copied here beyond what base.Clone does.
             SagePDSIDMapDHO clone = (SagePDSIDMapDHO) base.Clone();
             return clone;
        }
    }
}
