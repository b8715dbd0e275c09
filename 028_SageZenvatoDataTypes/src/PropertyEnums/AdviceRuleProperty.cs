/*
 * Indexes six fields by position, from RecordNumber at 0 to Revision at 5.
 */
namespace Sage.Zenvato.DataTypes.PropertyEnums
{
  public enum AdviceRuleProperty
  {
    RecordNumber,
    Guid,
    StartDate,
    EndDate,
    RuleData,
    Revision,
  }
}
