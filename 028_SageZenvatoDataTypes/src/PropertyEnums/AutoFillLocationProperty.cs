/*
 * Indexes two fields: RecType at 0 and LocationText at 1.
 */
namespace Sage.Zenvato.DataTypes.PropertyEnums
{
  public enum AutoFillLocationProperty
  {
    RecType,
    LocationText
  }
}
