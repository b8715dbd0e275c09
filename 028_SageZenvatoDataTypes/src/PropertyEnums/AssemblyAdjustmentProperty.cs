/*
 * Indexes 25 fields by position, from GLAcntNumber at 0 to superRecordNumber at 24.
 */
namespace Sage.Zenvato.DataTypes.PropertyEnums
{
  public enum AssemblyAdjustmentProperty
  {
    GLAcntNumber,
    IsBegBal,
    JournalGUID,
    /// <summary>
    /// The JournalKey_ members fill 3 to 7 and the LedgerKey_ members fill 8 to 10, so each prefix
    /// group stays contiguous.
    /// </summary>
    JournalKey_Journal,
    JournalKey_Partner,
    JournalKey_Period,
    JournalKey_Shadow,
    JournalKey_TrxNumber,
    LedgerKey_Date,
    LedgerKey_Module,
    LedgerKey_RecordNumber,
    MainAmount,
    PostOrder,
    RecurNumber,
    Recurr2,
    Reference,
    Revision,
    SalesTaxCode,
    TrxIsPosted,
    TrxVoidedBy,
    LastSavedAt,
    ExtendedType,
    JournalEx,
    Description,
    superRecordNumber
  }
}
