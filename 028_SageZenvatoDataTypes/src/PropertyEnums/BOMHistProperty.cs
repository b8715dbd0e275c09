/*
 * Indexes eight fields by position in alphabetical order, 0 to 7.
 */
namespace Sage.Zenvato.DataTypes.PropertyEnums
{
  public enum BOMHistProperty
  {
    AssemblyRecordNo,
    EffectiveDate,
    Guid,
    NoComponents,
    RecordNumber,
    Revision,
    RevisionNote,
    RevisionNumber
  };
}
