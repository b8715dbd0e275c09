/*
 * Indexes nine fields by position, with Revision at 7 and Timestamp at 8.
 */
namespace Sage.Zenvato.DataTypes.PropertyEnums
{
  public enum AdviceUserDataProperty
  {
    RecordNumber,
    GuidKey,
    RuleGuid,
    UserGuid,
    ExpressionGuid,
    Count,
    Value,
    Revision,
    Timestamp
  }
}
