/*
 * Lists vendor credit memo detail row properties as enum values. The 32 unassigned members run 0
 * to 31 by position, so inserting or reordering any of them shifts every later implicit value, and
 * the explicit block from 32 to 44 extends the range without reusing a number.
 */
using System;

namespace Sage.Zenvato.DataTypes.PropertyEnums
{
    /// <summary>
    /// Enumeration of vendor credit memo detail object properties.
    /// </summary>
    [Serializable]
    public enum VendorCreditMemoDetailProperty
    {
        Amount,
        DateCleared,
        DistNumber,
        GLAcntNumber,
        GUID,
        IncludeinGL,
        Journal,
        PostOrder,
        Revision,
        RowDate,
        RowDescription,
        RowNumber,
        RowType,
        CostRecordNumber,
        JobRecordNumber,
        PhaseRecordNumber,
        JournalRowEx,
        LinkJournalRowEx,
        HasSerialNumbers,
        IncludeInInvLedger,
        InvNumForThisTrx,
        ItemRecordNumber,
        LinkToAnotherTrx,
        LinkToAnotherTrxIndex,
        POCreated,
        Quantity,
        StockingQuantity,
        StockingUnitPrice,
        UnitPrice,
        UnitMeasureGuID,
        RetainagePercent,
        VendorRecordNumber,
        // Members the callers in 050 use; their values follow the highest above.
        CostKey = 32,
        /// <summary>
        /// Guid and IncludeInGL alias GUID (4) and IncludeinGL (5); C# names are case-sensitive, so
        /// each pair coexists as two names for one value.
        /// </summary>
        Guid = GUID,
        IncludeInGL = IncludeinGL,
        InvoiceNumberForThisTrx = 33,
        ItemKey = 34,
        JobKey = 35,
        JournalEx = 36,
        LinkJournalEx = 37,
        LinkToOtherTrxIndex = 38,
        PhaseKey = 39,
        ReadCounter = 40,
        StockingUnitCost = 41,
        UMGUID = 42,
        UnitCost = 43,
        VendorKey = 44,
    }
}
