/*
 * Indexes assembly adjustment detail fields by position, 0 to 22, and appends two extra names
 * after them.
 */
namespace Sage.Zenvato.DataTypes.PropertyEnums
{
  public enum AssemblyAdjustmentDetailProperty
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
    UnitPrice,
    Quantity,
    ItemRecordNumber,
    IncludeInInvLedger,
    UnitMeasureGUID,
    // Members the callers in 050 use; their values follow the highest above.
    IncludeInGL = IncludeinGL,
    /// <summary>
    /// The value 23 is one past UnitMeasureGUID at 22. The IncludeInGL alias above takes no new
    /// value, because it shares 5 with IncludeinGL.
    /// </summary>
    IncludeInInventory = 23,
  }
}
