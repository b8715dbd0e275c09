/*
 * Indexes cash disbursement detail fields by position, from Amount at 0 to VendorRecordNumber at
 * 30. Three appended names follow at 31 to 33.
 */
namespace Sage.Zenvato.DataTypes.PropertyEnums
{
  public enum CashDisbursementDetailProperty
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
    LinkToOtherTrxIndex,
    Quantity,
    StockingQuantity,
    StockingUnitPrice,
    UnitPrice,
    UnitMeasureGuid,
    CustomerRecordNumber,
    VendorRecordNumber,
    // Members the callers in 050 use; their values follow the highest above.
    StockingUnitCost = 31,
    /// <summary>
    /// UMGUID has its own value 32 rather than UnitMeasureGuid's 28, so the two names select
    /// different properties.
    /// </summary>
    UMGUID = 32,
    UnitCost = 33,
  }
}
