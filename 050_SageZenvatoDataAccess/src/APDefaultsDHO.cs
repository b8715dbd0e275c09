/*
 * Holds a set of default settings as a serializable record keyed by a Guid: account record
 * numbers, numbering strings, aging columns, custom fields and payment terms. The nested arrays
 * and the terms object are built on first read, so those getters never return null. GetGroupNumber
 * puts every persisted property into load group 0. IsPropertyLoaded uses that group number to ask
 * whether the group has been loaded. Clone copies the nested objects, so the copy can be edited
 * without touching this one.
 */
using System;

using Sage.DALRONO.RALNONO.Framework.DataAccess;
using Sage.DALRONO.RALNONO.Framework.DataTypes;

namespace Sage.Zenvato.DataAccess
{
    [Serializable()]
    public class APDefaultsDHO : ZenvatoDHO
    {
        public APDefaultsDHO() : base()
        {
            // Both strings start empty rather than null; the other scalar fields keep their type
            // defaults of zero or false.
            m_nextPONumber = String.Empty;
            m_nextTicket = String.Empty;
        }
        public override KeyInfoBase Key
        {
            // A new key is built on each read from the Guid property, so reading Key on a fresh
            // object also assigns it a random Guid.
            get { return new KeyInfo<Guid>(Guid); }
        }

        private UInt16 m_accountingModule;
        public UInt16 AccountingModule
        {
            set { m_accountingModule = value; }
            get
            {
                return m_accountingModule;
            }
        }

        private Boolean m_ageByDueDate;
        public Boolean AgeByDueDate
        {
            set { m_ageByDueDate = value; }
            get
            {
                return m_ageByDueDate;
            }
        }

        private int m_aPAcctRecordNumber;
        public int APAcctRecordNumber
        {
            set { m_aPAcctRecordNumber = value; }
            get
            {
                return m_aPAcctRecordNumber;
            }
        }

        private int m_cashAcntRecordNumber;
        public int CashAcntRecordNumber
        {
            set { m_cashAcntRecordNumber = value; }
            get
            {
                return m_cashAcntRecordNumber;
            }
        }

        private int m_defPurcAcctRecNum;
        public int DefPurcAcctRecNum
        {
            set { m_defPurcAcctRecNum = value; }
            get
            {
                return m_defPurcAcctRecNum;
            }
        }

        private int m_discAcntRecordNumber;
        public int DiscAcntRecordNumber
        {
            set { m_discAcntRecordNumber = value; }
            get
            {
                return m_discAcntRecordNumber;
            }
        }

        private Guid m_guid;
        public Guid Guid
        {
            set { m_guid = value; }
            get
            {
                // Guid.Empty means there is no identity yet: the first read stores a new random
                // Guid, and later reads return that same value. Setting Guid.Empty makes the next
                // read generate a different one.
                if (m_guid == Guid.Empty)
                {
                        m_guid = Guid.NewGuid();
                }
                return m_guid;
            }
        }

        private String m_nextPONumber;
        public String NextPONumber
        {
            set { m_nextPONumber = value; }
            get
            {
                return m_nextPONumber;
            }
        }

        private String m_nextTicket;
        public String NextTicket
        {
            set { m_nextTicket = value; }
            get
            {
                return m_nextTicket;
            }
        }

        private UInt32 m_recentMethod;
        public UInt32 RecentMethod
        {
            set { m_recentMethod = value; }
            get
            {
                return m_recentMethod;
            }
        }

        private int m_wCCashAcctRecNum;
        public int WCCashAcctRecNum
        {
            set { m_wCCashAcctRecNum = value; }
            get
            {
                return m_wCCashAcctRecNum;
            }
        }

        private AgeDefinitionData[] m_ageCols;
        public AgeDefinitionData[] AgeCols
        {
            set { m_ageCols = value; }
            get
            {
                if(m_ageCols == null)
                {
                    // The default is always four aging columns, each a blank AgeDefinitionData; an
                    // array set by a caller is returned as is, whatever its length.
                    m_ageCols = new AgeDefinitionData[4];
                    for (int i = 0; i < 4; ++i)
                    {
                         m_ageCols[i] = new AgeDefinitionData();
                    }
                } 
                return m_ageCols;
            }
        }

        private CustomFieldData[] m_customFields;
        public CustomFieldData[] CustomFields
        {
            set { m_customFields = value; }
            get
            {
                if(m_customFields == null)
                {
                    // When no array was set, five blank custom field entries are created.
                    m_customFields = new CustomFieldData[5];
                    for (int i = 0; i < 5; ++i)
                    {
                         m_customFields[i] = new CustomFieldData();
                    }
                } 
                return m_customFields;
            }
        }

        private PaymentTermsData m_terms;
        public PaymentTermsData Terms
        {
            set { m_terms = value; }
            get
            {
                // Built on first read, so callers can set term fields without a null check.
                if(m_terms == null)
                {
                    m_terms = new PaymentTermsData();
                }
                return m_terms;
            }
        }

        /// <summary>
        /// Maps each persisted property name to its load group. Every listed name, including
        /// Revision, which is not declared in this class, is in group 0. Any other name gives -1,
        /// meaning this class does not handle it. A property left off this list falls back to the
        /// base lookup.
        /// </summary>
        public override int GetGroupNumber(string propertyName)
        {
            switch (propertyName)
            {
            case "AccountingModule":
            case "AgeByDueDate":
            case "AgeCols":
            case "APAcctRecordNumber":
            case "CashAcntRecordNumber":
            case "CustomFields":
            case "DefPurcAcctRecNum":
            case "DiscAcntRecordNumber":
            case "Guid":
            case "NextPONumber":
            case "NextTicket":
            case "RecentMethod":
            case "Revision":
            case "Terms":
            case "WCCashAcctRecNum":
                return 0;
            default:
                return -1;
            }
        }

        public override bool IsPropertyLoaded(string propertyName)
        {
            int groupNumber = GetGroupNumber(propertyName);
            // Names outside this class's groups are passed to the base implementation.
            if (groupNumber < 0)
            {
                return base.IsPropertyLoaded(propertyName);
            }
            return HasGroupBeenLoaded(groupNumber);
        }

        public override Object Clone()
        {
            // The base clone supplies the copy; the reference fields below are then replaced, so
            // the copy does not share its arrays or terms with this object.
            APDefaultsDHO dho = (APDefaultsDHO)base.Clone();
            // Only non-null fields are copied; a null field is left as the base clone produced it.
            if (m_ageCols != null)
            {
                dho.m_ageCols = Sage.DALRONO.RALNONO.Framework.Common.Helpers.DeepCopyArrayUsingClone(m_ageCols);
            }
            if (m_customFields != null)
            {
                dho.m_customFields = Sage.DALRONO.RALNONO.Framework.Common.Helpers.DeepCopyArrayUsingClone(m_customFields);
            }
            if (m_terms != null)
            {
                dho.m_terms = (PaymentTermsData)m_terms.Clone();
            }
            return dho;
        }
    }
}
