/*
 * Indexes two fields: BudgetGuid at 0 and AccountGuid at 1.
 */
namespace Sage.Zenvato.DataTypes.PropertyEnums
{
  public enum BudgetDetailProperty
  {
    BudgetGuid,
    AccountGuid
  }
}
