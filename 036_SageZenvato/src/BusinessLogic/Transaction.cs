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
using Sage.Zenvato.BusinessLogic.Collections;
using Sage.Zenvato.Common;
using Sage.Zenvato.DataAccess;
using Sage.Zenvato.DataTypes;

namespace Sage.Zenvato.BusinessLogic
{
    /// <summary>
    /// Base of the journal transactions (general journal entries, invoices, receipts, payments...): one
    /// journal header row over a TransactionDHO, with its journal key (journal, period, number) and its
    /// ledger key (date, module), and the date rules every transaction keeps.
    /// </summary>
    public abstract partial class Transaction : ZenvatoBusinessObject, IKeyedData<KeyInfo<Guid>>
    {
        private JournalKey1 m_journalKey;
        private JournalKey2 m_ledgerKey;
        private Transaction m_original;

        protected Transaction()
        {
            MergeRule = TableMergeRule.Normal;
        }

        protected Transaction(KeyInfoBase key)
            : base(key)
        {
            MergeRule = TableMergeRule.Normal;
        }

        protected Transaction(ITracksChanges parent, string parentPropertyName)
            : base(parent, parentPropertyName)
        {
            MergeRule = TableMergeRule.Normal;
        }

        /// <summary>
        /// The data holding object contained by the business object.
        /// </summary>
        protected TransactionDHO MyDHO
        {
            [DebuggerStepThrough]
            get { return DHO as TransactionDHO; }
        }

        public KeyInfo<Guid> Key
        {
            [DebuggerStepThrough]
            get { return MyDHO.Key as KeyInfo<Guid>; }
        }

        #region Properties

        public int GLAcntNumber
        {
            [DebuggerStepThrough]
            get { return MyDHO.GLAcntNumber; }
            set
            {
                if (GLAcntNumber != value)
                {
                    PrePropertySet("GLAcntNumber", GLAcntNumber, value);
                    try
                    {
                        MyDHO.GLAcntNumber = value;
                    }
                    finally
                    {
                        PostPropertySet("GLAcntNumber", value);
                    }
                }
            }
        }

        public bool IsBegBal
        {
            [DebuggerStepThrough]
            get { return MyDHO.IsBegBal; }
            set
            {
                if (IsBegBal != value)
                {
                    PrePropertySet("IsBegBal", IsBegBal, value);
                    try
                    {
                        MyDHO.IsBegBal = value;
                    }
                    finally
                    {
                        PostPropertySet("IsBegBal", value);
                    }
                }
            }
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

        public decimal MainAmount
        {
            [DebuggerStepThrough]
            get { return MyDHO.MainAmount; }
            set
            {
                if (MainAmount != value)
                {
                    PrePropertySet("MainAmount", MainAmount, value);
                    try
                    {
                        MyDHO.MainAmount = value;
                    }
                    finally
                    {
                        PostPropertySet("MainAmount", value);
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

        public UInt32 RecurNumber
        {
            [DebuggerStepThrough]
            get { return MyDHO.RecurNumber; }
            set
            {
                if (RecurNumber != value)
                {
                    PrePropertySet("RecurNumber", RecurNumber, value);
                    try
                    {
                        MyDHO.RecurNumber = value;
                    }
                    finally
                    {
                        PostPropertySet("RecurNumber", value);
                    }
                }
            }
        }

        public UInt32 Recurr2
        {
            [DebuggerStepThrough]
            get { return MyDHO.Recurr2; }
            set
            {
                if (Recurr2 != value)
                {
                    PrePropertySet("Recurr2", Recurr2, value);
                    try
                    {
                        MyDHO.Recurr2 = value;
                    }
                    finally
                    {
                        PostPropertySet("Recurr2", value);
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

        public string SalesTaxCode
        {
            [DebuggerStepThrough]
            get { return MyDHO.SalesTaxCode; }
            set
            {
                if (SalesTaxCode != value)
                {
                    PrePropertySet("SalesTaxCode", SalesTaxCode, value);
                    try
                    {
                        MyDHO.SalesTaxCode = value;
                    }
                    finally
                    {
                        PostPropertySet("SalesTaxCode", value);
                    }
                }
            }
        }

        public UInt16 TrxIsPosted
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

        public UInt32 TrxVoidedBy
        {
            [DebuggerStepThrough]
            get { return MyDHO.TrxVoidedBy; }
            set
            {
                if (TrxVoidedBy != value)
                {
                    PrePropertySet("TrxVoidedBy", TrxVoidedBy, value);
                    try
                    {
                        MyDHO.TrxVoidedBy = value;
                    }
                    finally
                    {
                        PostPropertySet("TrxVoidedBy", value);
                    }
                }
            }
        }

        public DateTime LastSavedAt
        {
            [DebuggerStepThrough]
            get { return MyDHO.LastSavedAt; }
            set
            {
                if (LastSavedAt != value)
                {
                    PrePropertySet("LastSavedAt", LastSavedAt, value);
                    try
                    {
                        MyDHO.LastSavedAt = value;
                    }
                    finally
                    {
                        PostPropertySet("LastSavedAt", value);
                    }
                }
            }
        }

        public JournalTypesEx ExtendedType
        {
            [DebuggerStepThrough]
            get { return MyDHO.ExtendedType; }
            set
            {
                if (ExtendedType != value)
                {
                    PrePropertySet("ExtendedType", ExtendedType, value);
                    try
                    {
                        MyDHO.ExtendedType = value;
                    }
                    finally
                    {
                        PostPropertySet("ExtendedType", value);
                    }
                }
            }
        }

        public JournalExType JournalEx
        {
            [DebuggerStepThrough]
            get { return MyDHO.JournalEx; }
            set
            {
                if (JournalEx != value)
                {
                    PrePropertySet("JournalEx", JournalEx, value);
                    try
                    {
                        MyDHO.JournalEx = value;
                    }
                    finally
                    {
                        PostPropertySet("JournalEx", value);
                    }
                }
            }
        }

        public string Description
        {
            [DebuggerStepThrough]
            get { return MyDHO.Description; }
            set
            {
                if (Description != value)
                {
                    PrePropertySet("Description", Description, value);
                    try
                    {
                        MyDHO.Description = value;
                    }
                    finally
                    {
                        PostPropertySet("Description", value);
                    }
                }
            }
        }

        /// <summary>
        /// The journal key: journal, partner flag, period, shadow flag and transaction number.
        /// </summary>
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
            set
            {
                // The key's values are copied (the two transactions keep keys of their own).
                PrePropertySet("JournalKey", JournalKey, value);
                try
                {
                    MyDHO.JournalKey = (JournalKey1Data)value.Data.Clone();
                    m_journalKey = null;
                }
                finally { PostPropertySet("JournalKey", value); }
            }
        }

        /// <summary>
        /// The ledger key: transaction date, module and the record number of the customer, vendor or employee.
        /// </summary>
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
            set
            {
                // The key's values are copied (the two transactions keep keys of their own).
                PrePropertySet("LedgerKey", LedgerKey, value);
                try
                {
                    MyDHO.LedgerKey = (JournalKey2Data)value.Data.Clone();
                    m_ledgerKey = null;
                }
                finally { PostPropertySet("LedgerKey", value); }
            }
        }

        /// <summary>
        /// False once the transaction has been checked and its problems reported: its later saves
        /// then store it without validating it again.
        /// </summary>
        public bool ValidationEnabled { get; set; } = true;

        public override bool Validate(ValidationProblemList problemList)
        {
            if (!ValidationEnabled)
            {
                return true;
            }
            return base.Validate(problemList);
        }

        /// <summary>The kind of the transaction as a user reads it ("Sales Invoice").</summary>
        public virtual string UserReadableName
        {
            get { return System.Text.RegularExpressions.Regex.Replace(GetType().Name, "(?<=[a-z])(?=[A-Z])", " "); }
        }

        /// <summary>
        /// True once the transaction has been posted to the general ledger.
        /// </summary>
        public bool Posted
        {
            get { return TrxIsPosted != 0; }
        }

        /// <summary>
        /// True for the shadow copy of a transaction (which is not edited on its own).
        /// </summary>
        public bool IsAShadow
        {
            get { return JournalKey.Shadow != 0; }
        }

        /// <summary>
        /// True where row 0 of the detail lines is the transaction's main (account) row.
        /// </summary>
        public virtual bool UsesMainRow
        {
            get { return false; }
        }

        /// <summary>
        /// True where the detail lines carry distribution numbers.
        /// </summary>
        public virtual bool UsesDistributionNumber
        {
            get { return false; }
        }

        /// <summary>
        /// The detail lines of the transaction.
        /// </summary>
        public abstract ZenvatoEntityList TransactionDetails { get; }

        /// <summary>
        /// The transaction as it is stored (this one while it has not been saved).
        /// </summary>
        public Transaction Original
        {
            get
            {
                if (IsAdded)
                {
                    return this;
                }
                if (m_original == null)
                {
                    m_original = (Transaction)NewBasedOnCurrent();
                }
                return m_original;
            }
        }

        #endregion

        #region Posting

        /// <summary>
        /// Saves the transaction as posted to the general ledger.
        /// </summary>
        public virtual void PostAndSave()
        {
            TrxIsPosted = 1;
            Save();
        }

        /// <summary>
        /// Deletes the transaction together with what it posted to the general ledger.
        /// </summary>
        public virtual void PostAndDelete()
        {
            Delete();
        }

        #endregion

        #region Entity overrides

        /// <summary>
        /// New transactions are dated today, in the period that holds today.
        /// </summary>
        public override void LoadDefaults()
        {
            base.LoadDefaults();
            LedgerKey.Date = DateTime.Today;
            JournalKey.Period = GLPeriods.Instance.GetPeriodForDate(LedgerKey.Date);
        }

        /// <summary>
        /// Every transaction needs a date, and that date must lie in an open year: a date in the closed
        /// year or before it is an error, a date after the second open year a warning.
        /// </summary>
        protected override bool ValidateBusinessRules(ValidationProblemList problemList)
        {
            bool valid = base.ValidateBusinessRules(problemList);
            if (valid)
            {
                ValidateDate(problemList);
            }
            return problemList.HadNoErrors;
        }

        private void ValidateDate(ValidationProblemList problemList)
        {
            DateTime date = LedgerKey.Date;
            if (date <= DateTime.MinValue || date >= DateTime.MaxValue)
            {
                problemList.Add(new TransactionDateValidationProblem(ValidationResult.Error, this, "LedgerKey.Date",
                    "A transaction date is required.", TransactionDateCondition.None));
                return;
            }

            TransactionDateCondition condition = TransactionDateValidationProblem.GetDateCondition(date);
            if (TransactionDateValidationProblem.ContainsCondition(condition, TransactionDateCondition.BeforeLastYear)
                || TransactionDateValidationProblem.ContainsCondition(condition, TransactionDateCondition.InLastYear))
            {
                problemList.Add(new TransactionDateValidationProblem(ValidationResult.Error, this, "LedgerKey.Date",
                    string.Format("The date {0} is not in an open accounting period.", date.ToShortDateString()),
                    TransactionDateCondition.BeforeFirstOpenYear));
            }
            else if (TransactionDateValidationProblem.ContainsCondition(condition, TransactionDateCondition.AfterSecondOpenYear))
            {
                problemList.Add(new TransactionDateValidationProblem(ValidationResult.Warning, this, "LedgerKey.Date",
                    string.Format("The date {0} is after the last open accounting period.", date.ToShortDateString()),
                    TransactionDateCondition.AfterSecondOpenYear));
            }
        }

        protected virtual void DetachFromWrappers()
        {
            m_journalKey = null;
            m_ledgerKey = null;
            m_original = null;
        }

        protected override void AttachToDataSource(EntityDHO dho)
        {
            DetachFromWrappers();
            base.AttachToDataSource(dho);
        }

        protected override void DetachFromDataSource()
        {
            DetachFromWrappers();
            base.DetachFromDataSource();
        }

        protected override void OnSaved(BatchSequence sequence)
        {
            base.OnSaved(sequence);
            m_original = null;
        }

        protected override void ResetAsAddedInternal()
        {
            base.ResetAsAddedInternal();
            MyDHO.JournalGUID = Guid.Empty;
            MyDHO.PostOrder = 0;
            MyDHO.JournalKey.TrxNumber = 0;
        }

        public override List<KeyInfoBase> GetKeys()
        {
            List<KeyInfoBase> retVal = new List<KeyInfoBase>();
            retVal.Add(new JournalKey1KeyInfo(JournalKey));
            retVal.Add(new KeyInfo<Int32>(PostOrder));
            retVal.Add(new KeyInfo<Guid>(JournalGUID));
            List<KeyInfoBase> keys = base.GetKeys();
            if (keys != null)
            {
                retVal.AddRange(keys);
            }
            return retVal;
        }

        #endregion
    }

    /// <summary>A transaction line that can name an inventory item (0: none).</summary>
    public interface ILineItemInventoryDetail
    {
        int ItemRecordNumber { get; }
    }

    /// <summary>
    /// Base of the detail lines (journal rows) of the journal transactions, over a TransactionDetailDHO.
    /// </summary>
    public abstract partial class TransactionDetail : ZenvatoBusinessObject, IKeyedData<KeyInfo<Guid>>
    {
        protected TransactionDetail()
        {
            MergeRule = TableMergeRule.Normal;
        }

        protected TransactionDetail(KeyInfoBase key)
            : base(key)
        {
            MergeRule = TableMergeRule.Normal;
        }

        protected TransactionDetail(ITracksChanges parent, string parentPropertyName)
            : base(parent, parentPropertyName)
        {
            MergeRule = TableMergeRule.Normal;
        }

        /// <summary>
        /// The data holding object contained by the business object.
        /// </summary>
        protected TransactionDetailDHO MyDHO
        {
            [DebuggerStepThrough]
            get { return DHO as TransactionDetailDHO; }
        }

        public KeyInfo<Guid> Key
        {
            [DebuggerStepThrough]
            get { return MyDHO.Key as KeyInfo<Guid>; }
        }

        #region Properties

        public decimal Amount
        {
            [DebuggerStepThrough]
            get { return MyDHO.Amount; }
            set
            {
                if (Amount != value)
                {
                    PrePropertySet("Amount", Amount, value);
                    try
                    {
                        MyDHO.Amount = value;
                    }
                    finally
                    {
                        PostPropertySet("Amount", value);
                    }
                }
            }
        }

        public DateTime? DateCleared
        {
            [DebuggerStepThrough]
            get { return MyDHO.DateCleared; }
            set
            {
                if (DateCleared != value)
                {
                    PrePropertySet("DateCleared", DateCleared, value);
                    try
                    {
                        MyDHO.DateCleared = value;
                    }
                    finally
                    {
                        PostPropertySet("DateCleared", value);
                    }
                }
            }
        }

        public uint DistNumber
        {
            [DebuggerStepThrough]
            get { return MyDHO.DistNumber; }
            set
            {
                if (DistNumber != value)
                {
                    PrePropertySet("DistNumber", DistNumber, value);
                    try
                    {
                        MyDHO.DistNumber = value;
                    }
                    finally
                    {
                        PostPropertySet("DistNumber", value);
                    }
                }
            }
        }

        public int GLAcntNumber
        {
            [DebuggerStepThrough]
            get { return MyDHO.GLAcntNumber; }
            set
            {
                if (GLAcntNumber != value)
                {
                    PrePropertySet("GLAcntNumber", GLAcntNumber, value);
                    try
                    {
                        MyDHO.GLAcntNumber = value;
                    }
                    finally
                    {
                        PostPropertySet("GLAcntNumber", value);
                    }
                }
            }
        }

        public Guid GUID
        {
            [DebuggerStepThrough]
            get { return MyDHO.GUID; }
            set
            {
                if (GUID != value)
                {
                    PrePropertySet("GUID", GUID, value);
                    try
                    {
                        MyDHO.GUID = value;
                    }
                    finally
                    {
                        PostPropertySet("GUID", value);
                    }
                }
            }
        }

        public bool IncludeinGL
        {
            [DebuggerStepThrough]
            get { return MyDHO.IncludeinGL; }
            set
            {
                if (IncludeinGL != value)
                {
                    PrePropertySet("IncludeinGL", IncludeinGL, value);
                    try
                    {
                        MyDHO.IncludeinGL = value;
                    }
                    finally
                    {
                        PostPropertySet("IncludeinGL", value);
                    }
                }
            }
        }

        public JournalType Journal
        {
            [DebuggerStepThrough]
            get { return MyDHO.Journal; }
            set
            {
                if (Journal != value)
                {
                    PrePropertySet("Journal", Journal, value);
                    try
                    {
                        MyDHO.Journal = value;
                    }
                    finally
                    {
                        PostPropertySet("Journal", value);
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

        public DateTime RowDate
        {
            [DebuggerStepThrough]
            get { return MyDHO.RowDate; }
            set
            {
                if (RowDate != value)
                {
                    PrePropertySet("RowDate", RowDate, value);
                    try
                    {
                        MyDHO.RowDate = value;
                    }
                    finally
                    {
                        PostPropertySet("RowDate", value);
                    }
                }
            }
        }

        public string RowDescription
        {
            [DebuggerStepThrough]
            get { return MyDHO.RowDescription; }
            set
            {
                if (RowDescription != value)
                {
                    PrePropertySet("RowDescription", RowDescription, value);
                    try
                    {
                        MyDHO.RowDescription = value;
                    }
                    finally
                    {
                        PostPropertySet("RowDescription", value);
                    }
                }
            }
        }

        public uint RowNumber
        {
            [DebuggerStepThrough]
            get { return MyDHO.RowNumber; }
            set
            {
                if (RowNumber != value)
                {
                    PrePropertySet("RowNumber", RowNumber, value);
                    try
                    {
                        MyDHO.RowNumber = value;
                    }
                    finally
                    {
                        PostPropertySet("RowNumber", value);
                    }
                }
            }
        }

        public JrnlRowType RowType
        {
            [DebuggerStepThrough]
            get { return MyDHO.RowType; }
            set
            {
                if (RowType != value)
                {
                    PrePropertySet("RowType", RowType, value);
                    try
                    {
                        MyDHO.RowType = value;
                    }
                    finally
                    {
                        PostPropertySet("RowType", value);
                    }
                }
            }
        }

        public int CostRecordNumber
        {
            [DebuggerStepThrough]
            get { return MyDHO.CostRecordNumber; }
            set
            {
                if (CostRecordNumber != value)
                {
                    PrePropertySet("CostRecordNumber", CostRecordNumber, value);
                    try
                    {
                        MyDHO.CostRecordNumber = value;
                    }
                    finally
                    {
                        PostPropertySet("CostRecordNumber", value);
                    }
                }
            }
        }

        public int JobRecordNumber
        {
            [DebuggerStepThrough]
            get { return MyDHO.JobRecordNumber; }
            set
            {
                if (JobRecordNumber != value)
                {
                    PrePropertySet("JobRecordNumber", JobRecordNumber, value);
                    try
                    {
                        MyDHO.JobRecordNumber = value;
                    }
                    finally
                    {
                        PostPropertySet("JobRecordNumber", value);
                    }
                }
            }
        }

        public int PhaseRecordNumber
        {
            [DebuggerStepThrough]
            get { return MyDHO.PhaseRecordNumber; }
            set
            {
                if (PhaseRecordNumber != value)
                {
                    PrePropertySet("PhaseRecordNumber", PhaseRecordNumber, value);
                    try
                    {
                        MyDHO.PhaseRecordNumber = value;
                    }
                    finally
                    {
                        PostPropertySet("PhaseRecordNumber", value);
                    }
                }
            }
        }

        public JournalRowExType JournalRowEx
        {
            [DebuggerStepThrough]
            get { return MyDHO.JournalRowEx; }
            set
            {
                if (JournalRowEx != value)
                {
                    PrePropertySet("JournalRowEx", JournalRowEx, value);
                    try
                    {
                        MyDHO.JournalRowEx = value;
                    }
                    finally
                    {
                        PostPropertySet("JournalRowEx", value);
                    }
                }
            }
        }

        public JournalRowExType LinkJournalRowEx
        {
            [DebuggerStepThrough]
            get { return MyDHO.LinkJournalRowEx; }
            set
            {
                if (LinkJournalRowEx != value)
                {
                    PrePropertySet("LinkJournalRowEx", LinkJournalRowEx, value);
                    try
                    {
                        MyDHO.LinkJournalRowEx = value;
                    }
                    finally
                    {
                        PostPropertySet("LinkJournalRowEx", value);
                    }
                }
            }
        }

        #endregion

        /// <summary>
        /// Fills the line of the partner (reversing) transaction from this line: same account, job and
        /// description, the opposite amount.
        /// </summary>
        public virtual void CopyToPartner(TransactionDetail partnerLine)
        {
            partnerLine.GLAcntNumber = GLAcntNumber;
            partnerLine.Amount = -Amount;
            partnerLine.RowNumber = RowNumber;
            partnerLine.RowDescription = RowDescription;
            partnerLine.RowType = RowType;
            partnerLine.IncludeinGL = IncludeinGL;
            partnerLine.JobRecordNumber = JobRecordNumber;
            partnerLine.PhaseRecordNumber = PhaseRecordNumber;
            partnerLine.CostRecordNumber = CostRecordNumber;
        }

        protected override void ResetAsAddedInternal()
        {
            base.ResetAsAddedInternal();
            MyDHO.GUID = Guid.Empty;
            MyDHO.PostOrder = 0;
        }

        public override List<KeyInfoBase> GetKeys()
        {
            List<KeyInfoBase> retVal = new List<KeyInfoBase>();
            retVal.Add(new KeyInfo<Guid>(GUID));
            List<KeyInfoBase> keys = base.GetKeys();
            if (keys != null)
            {
                retVal.AddRange(keys);
            }
            return retVal;
        }
    }
}

namespace Sage.Zenvato.DataTypes
{
    /// <summary>
    /// The journal key of a transaction, owned by it (over JournalKey1Data).
    /// </summary>
    public class JournalKey1 : ValidatingComponent
    {
        private JournalKey1Data m_data;

        public JournalKey1(ITracksChanges parent, string parentPropertyName, JournalKey1Data data)
            : base(parent, parentPropertyName)
        {
            m_data = data;
        }

        internal JournalKey1Data Data
        {
            get { return m_data; }
        }

        public JournalType Journal
        {
            [DebuggerStepThrough]
            get { return m_data.Journal; }
            set
            {
                if (Journal != value)
                {
                    PrePropertySet("Journal", Journal, value);
                    try
                    {
                        m_data.Journal = value;
                    }
                    finally
                    {
                        PostPropertySet("Journal", value);
                    }
                }
            }
        }

        public ushort Partner
        {
            [DebuggerStepThrough]
            get { return m_data.Partner; }
            set
            {
                if (Partner != value)
                {
                    PrePropertySet("Partner", Partner, value);
                    try
                    {
                        m_data.Partner = value;
                    }
                    finally
                    {
                        PostPropertySet("Partner", value);
                    }
                }
            }
        }

        public uint Period
        {
            [DebuggerStepThrough]
            get { return m_data.Period; }
            set
            {
                if (Period != value)
                {
                    PrePropertySet("Period", Period, value);
                    try
                    {
                        m_data.Period = value;
                    }
                    finally
                    {
                        PostPropertySet("Period", value);
                    }
                }
            }
        }

        public ushort Shadow
        {
            [DebuggerStepThrough]
            get { return m_data.Shadow; }
            set
            {
                if (Shadow != value)
                {
                    PrePropertySet("Shadow", Shadow, value);
                    try
                    {
                        m_data.Shadow = value;
                    }
                    finally
                    {
                        PostPropertySet("Shadow", value);
                    }
                }
            }
        }

        public uint TrxNumber
        {
            [DebuggerStepThrough]
            get { return m_data.TrxNumber; }
            set
            {
                if (TrxNumber != value)
                {
                    PrePropertySet("TrxNumber", TrxNumber, value);
                    try
                    {
                        m_data.TrxNumber = value;
                    }
                    finally
                    {
                        PostPropertySet("TrxNumber", value);
                    }
                }
            }
        }

        public override object Clone()
        {
            return new JournalKey1(Parent, ParentPropertyName, (JournalKey1Data)m_data.Clone());
        }

        /// <summary>The key of this transaction's shadow of the kind given (a detached copy).</summary>
        public JournalKey1 MakeShadowOfJournalKey(JrnlShadowType shadowType)
        {
            JournalKey1Data data = (JournalKey1Data)m_data.Clone();
            data.Shadow = (ushort)shadowType;
            return new JournalKey1(null, null, data);
        }

        /// <summary>The key of the transaction this shadow stands for (a detached copy).</summary>
        public JournalKey1 MakeJournalKeyFromShadow()
        {
            return MakeShadowOfJournalKey(JrnlShadowType.NoShadow);
        }
    }

    /// <summary>
    /// The ledger key of a transaction, owned by it (over JournalKey2Data).
    /// </summary>
    public class JournalKey2 : ValidatingComponent
    {
        private JournalKey2Data m_data;

        public JournalKey2(ITracksChanges parent, string parentPropertyName, JournalKey2Data data)
            : base(parent, parentPropertyName)
        {
            m_data = data;
        }

        internal JournalKey2Data Data
        {
            get { return m_data; }
        }

        public DateTime Date
        {
            [DebuggerStepThrough]
            get { return m_data.Date; }
            set
            {
                if (Date != value)
                {
                    PrePropertySet("Date", Date, value);
                    try
                    {
                        m_data.Date = value;
                    }
                    finally
                    {
                        PostPropertySet("Date", value);
                    }
                }
            }
        }

        public char Module
        {
            [DebuggerStepThrough]
            get { return m_data.Module; }
            set
            {
                if (Module != value)
                {
                    PrePropertySet("Module", Module, value);
                    try
                    {
                        m_data.Module = value;
                    }
                    finally
                    {
                        PostPropertySet("Module", value);
                    }
                }
            }
        }

        public int RecordNumber
        {
            [DebuggerStepThrough]
            get { return m_data.RecordNumber; }
            set
            {
                if (RecordNumber != value)
                {
                    PrePropertySet("RecordNumber", RecordNumber, value);
                    try
                    {
                        m_data.RecordNumber = value;
                    }
                    finally
                    {
                        PostPropertySet("RecordNumber", value);
                    }
                }
            }
        }

        public override object Clone()
        {
            return new JournalKey2(Parent, ParentPropertyName, (JournalKey2Data)m_data.Clone());
        }
    }

    /// <summary>
    /// The key of a transaction by its journal key, in the column order the data layer reads it:
    /// shadow, journal, period, transaction number, partner.
    /// </summary>
    [Serializable]
    public class JournalKey1KeyInfo : KeyInfo<ushort, JournalType, uint, uint, ushort>
    {
        public JournalKey1KeyInfo()
        {
        }

        public JournalKey1KeyInfo(JournalKey1 key)
            : base(key.Shadow, key.Journal, key.Period, key.TrxNumber, key.Partner)
        {
        }
    }
}
