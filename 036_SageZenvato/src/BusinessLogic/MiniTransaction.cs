using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Text.RegularExpressions;

using Sage.DALRONO.RALNONO.Framework.BusinessLogic;
using Sage.DALRONO.RALNONO.Framework.Common;
using Sage.DALRONO.RALNONO.Framework.DataAccess;
using Sage.DALRONO.RALNONO.Framework.DataTypes;
using Sage.Zenvato.BusinessLogic.Legacy;
using Sage.Zenvato.Common;
using Sage.Zenvato.DataAccess;
using Sage.Zenvato.DataTypes;

namespace Sage.Zenvato.BusinessLogic
{
    /// <summary>
    /// The header fields of any journal transaction (reference, keys, posted flag), read without its
    /// lines, over MiniTransactionDHO/DLO.
    /// </summary>
    [RelatedFrameworkTypes(RelatedFrameworkTypesAttribute.Category.DLOClass, typeof(MiniTransactionDLO))]
    public partial class MiniTransaction : ZenvatoBusinessObject
    {
        private JournalKey1 m_journalKey;
        private JournalKey2 m_ledgerKey;

        public MiniTransaction()
        {
            MergeRule = TableMergeRule.Normal;
        }

        public MiniTransaction(KeyInfoBase key)
            : base(key)
        {
            MergeRule = TableMergeRule.Normal;
        }

        public MiniTransaction(ITracksChanges parent, string parentPropertyName)
            : base(parent, parentPropertyName)
        {
            MergeRule = TableMergeRule.Normal;
        }

        public MiniTransaction(MiniTransactionDHO dho)
        {
            SetDHO(dho);
            MergeRule = TableMergeRule.Normal;
        }

        public MiniTransaction(ITracksChanges parent, string parentPropertyName, MiniTransactionDHO dho)
            : base(parent, parentPropertyName)
        {
            SetDHO(dho);
            MergeRule = TableMergeRule.Normal;
        }

        protected MiniTransactionDHO MyDHO
        {
            [DebuggerStepThrough]
            get { return DHO as MiniTransactionDHO; }
        }

        protected override EntityDLO DLO
        {
            get { return MiniTransactionDLO.Instance; }
        }

        protected override EntityDHO CreateDHO()
        {
            return new MiniTransactionDHO();
        }

        public Guid JournalGUID
        {
            [DebuggerStepThrough]
            get { return MyDHO.JournalGUID; }
            set
            {
                if (JournalGUID != value)
                {
                    PrePropertySet("JournalGUID", JournalGUID, value);
                    try
                    {
                        MyDHO.JournalGUID = value;
                    }
                    finally
                    {
                        PostPropertySet("JournalGUID", value);
                    }
                }
            }
        }

        public int PostOrder
        {
            [DebuggerStepThrough]
            get { return MyDHO.PostOrder; }
            set
            {
                if (PostOrder != value)
                {
                    PrePropertySet("PostOrder", PostOrder, value);
                    try
                    {
                        MyDHO.PostOrder = value;
                    }
                    finally
                    {
                        PostPropertySet("PostOrder", value);
                    }
                }
            }
        }

        public string Reference
        {
            [DebuggerStepThrough]
            get { return MyDHO.Reference; }
            set
            {
                if (Reference != value)
                {
                    PrePropertySet("Reference", Reference, value);
                    try
                    {
                        MyDHO.Reference = value;
                    }
                    finally
                    {
                        PostPropertySet("Reference", value);
                    }
                }
            }
        }

        public ushort TrxIsPosted
        {
            [DebuggerStepThrough]
            get { return MyDHO.TrxIsPosted; }
            set
            {
                if (TrxIsPosted != value)
                {
                    PrePropertySet("TrxIsPosted", TrxIsPosted, value);
                    try
                    {
                        MyDHO.TrxIsPosted = value;
                    }
                    finally
                    {
                        PostPropertySet("TrxIsPosted", value);
                    }
                }
            }
        }

        public JournalKey1 JournalKey
        {
            get
            {
                if (m_journalKey == null)
                {
                    m_journalKey = new JournalKey1(this, "JournalKey", MyDHO.JournalKey);
                    PropertyInitialized("JournalKey");
                }
                return m_journalKey;
            }
        }

        public JournalKey2 LedgerKey
        {
            get
            {
                if (m_ledgerKey == null)
                {
                    m_ledgerKey = new JournalKey2(this, "LedgerKey", MyDHO.LedgerKey);
                    PropertyInitialized("LedgerKey");
                }
                return m_ledgerKey;
            }
        }

        protected override void AttachToDataSource(EntityDHO dho)
        {
            m_journalKey = null;
            m_ledgerKey = null;
            base.AttachToDataSource(dho);
        }

        protected override void DetachFromDataSource()
        {
            m_journalKey = null;
            m_ledgerKey = null;
            base.DetachFromDataSource();
        }

        protected override Entity NewBasedOnCurrent()
        {
            return new MiniTransaction(DHO.Key);
        }

        /// <summary>
        /// Returns the enum for property name.
        /// </summary>
        public static Enum EnumFromPropertyName(string propertyName)
        {
            switch (propertyName)
            {
                case "JournalGUID": return Sage.Zenvato.DataTypes.PropertyEnums.MiniTransactionProperty.JournalGUID;
                case "JournalKey.Journal": return Sage.Zenvato.DataTypes.PropertyEnums.MiniTransactionProperty.JournalKey_Journal;
                case "JournalKey.Partner": return Sage.Zenvato.DataTypes.PropertyEnums.MiniTransactionProperty.JournalKey_Partner;
                case "JournalKey.Period": return Sage.Zenvato.DataTypes.PropertyEnums.MiniTransactionProperty.JournalKey_Period;
                case "JournalKey.Shadow": return Sage.Zenvato.DataTypes.PropertyEnums.MiniTransactionProperty.JournalKey_Shadow;
                case "JournalKey.TrxNumber": return Sage.Zenvato.DataTypes.PropertyEnums.MiniTransactionProperty.JournalKey_TrxNumber;
                case "LedgerKey.Date": return Sage.Zenvato.DataTypes.PropertyEnums.MiniTransactionProperty.LedgerKey_Date;
                case "LedgerKey.Module": return Sage.Zenvato.DataTypes.PropertyEnums.MiniTransactionProperty.LedgerKey_Module;
                case "LedgerKey.RecordNumber": return Sage.Zenvato.DataTypes.PropertyEnums.MiniTransactionProperty.LedgerKey_RecordNumber;
                case "PostOrder": return Sage.Zenvato.DataTypes.PropertyEnums.MiniTransactionProperty.PostOrder;
                case "Reference": return Sage.Zenvato.DataTypes.PropertyEnums.MiniTransactionProperty.Reference;
                case "Revision": return Sage.Zenvato.DataTypes.PropertyEnums.MiniTransactionProperty.Revision;
                case "TrxIsPosted": return Sage.Zenvato.DataTypes.PropertyEnums.MiniTransactionProperty.TrxIsPosted;
                default: throw new ArgumentOutOfRangeException("Property " + propertyName + " is unknown.");
            }
        }

    }
}
