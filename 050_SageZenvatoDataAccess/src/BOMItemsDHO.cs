/*
 * Holds one bill-of-materials row in memory as a serializable data holder: assembly and component
 * record numbers, component number, revision number, an optional effective date, the required
 * quantity, a record number and a Guid. Its Key is built from the Guid, and the Guid getter
 * creates a new value the first time it is read while still empty. That gives a new item an
 * identity before it is saved. Every property listed in GetGroupNumber belongs to group 0, and
 * IsPropertyLoaded turns that into a group-load check in the base class.
 */
namespace Sage.Zenvato.DataAccess
{
    using System;
    using Sage.DALRONO.RALNONO.Framework.DataAccess;
    using Sage.DALRONO.RALNONO.Framework.DataTypes;

    [Serializable]
    public class BOMItemsDHO : ZenvatoDHO
    {
        private uint m_assemblyRecordNo;
        private uint m_componentNumber;
        private uint m_componentRecordNo;
        private DateTime? m_effectiveDate;
        private Guid m_Guid;
        private decimal m_qtyRequired;
        /// <summary>
        /// Signed, unlike the other record numbers. On insert, BOMItemsDLO.PostExecuteCommand
        /// overwrites it with the value the database returns.
        /// </summary>
        private int m_recordNumber;
        private uint m_revisionNumber;

        public BOMItemsDHO()
        {
        }

        public override KeyInfoBase Key
        {
            get
            {
                // Reading Guid here may generate one, so asking a new item for its Key also fixes
                // its identity.
                return new KeyInfo<Guid>(this.Guid);
            }
        }

        public uint AssemblyRecordNo
        {
            get
            {
                return this.m_assemblyRecordNo;
            }
            set
            {
                this.m_assemblyRecordNo = value;
            }
        }

        public uint ComponentNumber
        {
            get
            {
                return this.m_componentNumber;
            }
            set
            {
                this.m_componentNumber = value;
            }
        }

        public uint ComponentRecordNo
        {
            get
            {
                return this.m_componentRecordNo;
            }
            set
            {
                this.m_componentRecordNo = value;
            }
        }

        public DateTime? EffectiveDate
        {
            get
            {
                return this.m_effectiveDate;
            }
            set
            {
                this.m_effectiveDate = value;
            }
        }

        public Guid Guid
        {
            get
            {
                // Guid.Empty means "not yet assigned". If the setter is given Guid.Empty, the next
                // read generates a fresh value, so this getter never returns an empty Guid.
                if (this.m_Guid == Guid.Empty)
                {
                    this.m_Guid = Guid.NewGuid();
                }
                return this.m_Guid;
            }
            set
            {
                this.m_Guid = value;
            }
        }

        public decimal QtyRequired
        {
            get
            {
                return this.m_qtyRequired;
            }
            set
            {
                this.m_qtyRequired = value;
            }
        }

        public int RecordNumber
        {
            get
            {
                return this.m_recordNumber;
            }
            set
            {
                this.m_recordNumber = value;
            }
        }

        public uint RevisionNumber
        {
            get
            {
                return this.m_revisionNumber;
            }
            set
            {
                this.m_revisionNumber = value;
            }
        }

        public override int GetGroupNumber(string propertyName)
        {
            switch (propertyName)
            {
                case "AssemblyRecordNo":
                case "EffectiveDate":
                case "ComponentNumber":
                case "RevisionNumber":
                case "Guid":
                case "QtyRequired":
                case "ComponentRecordNo":
                case "RecordNumber":
                // "Revision" names no property declared in this class, yet it is grouped with the
                // rest. This matches BOMItemsDLO mapping Revision to the LastUpdateCounter column.
                case "Revision":
                    return 0;
            }
            // -1 means "not in any group of this class". IsPropertyLoaded then falls back to the
            // base check.
            return -1;
        }

        public override bool IsPropertyLoaded(string propertyName)
        {
            int groupNumber = this.GetGroupNumber(propertyName);
            if (groupNumber >= 0)
            {
                // Loaded is judged for the whole group, not per field. For example,
                // IsPropertyLoaded("QtyRequired") is true as soon as group 0 has been loaded.
                return base.HasGroupBeenLoaded(groupNumber);
            }
            return base.IsPropertyLoaded(propertyName);
        }

        public override object Clone()
        {
            // All fields declared here are value types, so the base clone result is returned
            // without further copying.
            BOMItemsDHO oDHO = (BOMItemsDHO) base.Clone();
            return oDHO;
        }
    }
}
