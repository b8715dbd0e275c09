/*
 * Indexes cash receipt detail fields by position, 0 to 32, then three appended names at 33 to 35.
 */
namespace Sage.Zenvato.DataTypes.PropertyEnums
{
  public enum CashReceiptDetailProperty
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
    /// <summary>
    /// SalesTaxType at 30 and TaxAuthorityCode at 31 come before VendorRecordNumber. As a result,
    /// VendorRecordNumber is 32 here but 30 in CashDisbursementDetailProperty, so the two enums
    /// cannot share numbers past this point.
    /// </summary>
    SalesTaxType,
    TaxAuthorityCode,
    VendorRecordNumber,
    // Members the callers in 069 use; their values follow the highest above.
    CustomerTransactionKey = 33,
    EntryNumberKey = 34,
    UpdateTick = 35,
  }
}
