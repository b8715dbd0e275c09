// Pending in 036 (Sage.Zenvato.BusinessLogic): the payroll entities Paycheck, PaycheckList, PaycheckDetail and the
// TxnStatus enum are not written there yet (reported). Until they are, these placeholders let the payroll
// collector compile: they hold no data and loading one fails, so the payroll rebuild path logs its error and
// collects nothing. Remove this file once 036 has the real classes.
using System;
using System.Collections;
using System.Collections.Generic;
using Sage.DALRONO.RALNONO.Framework.DataTypes;
using Sage.Zenvato.Common.Filter;

namespace Sage.Zenvato.BusinessLogic
{
    public enum TxnStatus
    {
        New = -1,
        Open = 0,
        Committed = 1,
        Voided = 2,
        Modified = 3
    }

    public class PaycheckLedgerKey
    {
        public int RecordNumber { get; set; }
        public DateTime Date { get; set; }
    }

    public class PaycheckRevision
    {
        public uint RevisionNumber { get; set; }
    }

    public class PaycheckDetail
    {
        public int RowNumber { get; set; }
        public decimal Amount { get; set; }
    }

    public class Paycheck
    {
        private static Exception Pending() { return new NotSupportedException("Paycheck is not yet in Sage.Zenvato.BusinessLogic (036)."); }

        public PaycheckLedgerKey LedgerKey { get { throw Pending(); } }
        public string Reference { get { throw Pending(); } }
        public bool ManualCheck { get { throw Pending(); } }
        public Guid JournalGUID { get { throw Pending(); } }
        public uint TrxVoidedBy { get { throw Pending(); } }
        public uint PostOrder { get { throw Pending(); } }
        public bool DirectDepositCheck { get { throw Pending(); } }
        public PaycheckRevision Revision { get { throw Pending(); } }
        public decimal MainAmount { get { throw Pending(); } }
        public List<PaycheckDetail> PayrollDetails { get { throw Pending(); } }
        public void Load(int postOrder) { throw Pending(); }
        public static T TranslateKeyTo<T>(KeyInfoBase fromKey) where T : KeyInfoBase, new() { throw Pending(); }
    }

    public class PaycheckList : IEnumerable<Paycheck>
    {
        public PropertyFilterGroup Filter { get; set; }
        public IEnumerator<Paycheck> GetEnumerator() { throw new NotSupportedException("PaycheckList is not yet in Sage.Zenvato.BusinessLogic (036)."); }
        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
    }
}
