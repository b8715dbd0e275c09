/*
 * Indexes five fields alphabetically, from Description at 0 to Revision at 4.
 */
namespace Sage.Zenvato.DataTypes.PropertyEnums
{
  public enum BudgetProperty
  {
    Description,
    Guid,
    ID,
    Note,
    Revision
  }
}
