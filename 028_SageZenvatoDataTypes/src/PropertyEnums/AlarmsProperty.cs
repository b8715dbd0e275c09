/*
 * Indexes ten fields by position in alphabetical order, starting with AlertNum at 0.
 */
namespace Sage.Zenvato.DataTypes.PropertyEnums
{
  public enum AlarmsProperty
  {
    AlertNum,
    ApplyNumber,
    ApplyType,
    BeginDate,
    EmailDate,
    EndDate,
    Guid,
    PostOrder,
    RecordNumber,
    Revision
  }
}
