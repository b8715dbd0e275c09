/*
 * Indexes nine fields by position, with RevisionNumber at 7 before Revision at 8.
 */
namespace Sage.Zenvato.DataTypes.PropertyEnums
{
  public enum BOMItemsProperty
  {
    AssemblyRecordNo,
    ComponentNumber,
    ComponentRecordNo,
    EffectiveDate,
    Guid,
    QtyRequired,
    RecordNumber,
    RevisionNumber,
    Revision
  }
}
