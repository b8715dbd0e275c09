/*
 * Holds the values of one session record, with its timestamp set to the local current time when
 * the object is created. All six property names report group 0, so their loaded state comes from
 * the base class's group tracking, and the key is the integer RecordNumber.
 */
namespace Sage.Zenvato.DataAccess
{
    using Sage.Zenvato.DataTypes;
    using Sage.DALRONO.RALNONO.Framework.DataAccess;
    using Sage.DALRONO.RALNONO.Framework.DataTypes;
    using System;
    using System.Diagnostics;
    using System.Runtime.CompilerServices;

    [Serializable]
    public class CompanySessionDHO : ZenvatoDHO
    {
        // Fields
        private int m_extension;
        private int m_recordNumber;
        private string m_serialNumber = string.Empty;
        private DateTime m_timestamp;
        private LicenseUseType m_useType;
        private string m_workstation = string.Empty;

        // Methods
        public CompanySessionDHO()
        {
            // DateTime.Now is local time, not UTC; it is set through the property, so a value
            // loaded or assigned later simply overwrites it.
            this.Timestamp = DateTime.Now;
        }

        /// <summary>
        /// The fields here are value types and strings, so nothing needs a separate copy and the
        /// base result is returned after a cast to this type.
        /// </summary>
        public override object Clone()
        {
            return (CompanySessionDHO)base.Clone();
        }

        /// <summary>
        /// The six names below map to group 0; any other name, including a different casing,
        /// returns -1 and is left to the base class.
        /// </summary>
        public override int GetGroupNumber(string propertyName)
        {
            switch (propertyName)
            {
                case "Extension":
                case "RecordNumber":
                case "SerialNumber":
                case "Timestamp":
                case "UseType":
                case "Workstation":
                    return 0;
            }
            return -1;
        }

        public override bool IsPropertyLoaded(string propertyName)
        {
            int groupNumber = this.GetGroupNumber(propertyName);
            return groupNumber >= 0 ? base.HasGroupBeenLoaded(groupNumber) : base.IsPropertyLoaded(propertyName);
        }

        // Properties
        public int Extension
        {
            [DebuggerStepThrough]
            get
            {
                return this.m_extension;
            }
            [DebuggerStepThrough]
            set
            {
                this.m_extension = value;
            }
        }

        /// <summary>
        /// Keyed by RecordNumber, which is 0 until assigned, so every new session that has not had
        /// a number assigned produces a key over the same value 0.
        /// </summary>
        public override KeyInfoBase Key
        {
            get
            {
                return new KeyInfo<int>(this.RecordNumber);
            }
        }

        public int RecordNumber
        {
            [DebuggerStepThrough]
            get
            {
                return this.m_recordNumber;
            }
            [DebuggerStepThrough]
            set
            {
                this.m_recordNumber = value;
            }
        }

        public string SerialNumber
        {
            [DebuggerStepThrough]
            get
            {
                return this.m_serialNumber;
            }
            [DebuggerStepThrough]
            set
            {
                this.m_serialNumber = value;
            }
        }

        public DateTime Timestamp
        {
            [DebuggerStepThrough]
            get
            {
                return this.m_timestamp;
            }
            [DebuggerStepThrough]
            set
            {
                this.m_timestamp = value;
            }
        }

        public LicenseUseType UseType
        {
            [DebuggerStepThrough]
            get
            {
                return this.m_useType;
            }
            [DebuggerStepThrough]
            set
            {
                this.m_useType = value;
            }
        }

        public string Workstation
        {
            [DebuggerStepThrough]
            get
            {
                return this.m_workstation;
            }
            [DebuggerStepThrough]
            set
            {
                this.m_workstation = value;
            }
        }
    }
}
