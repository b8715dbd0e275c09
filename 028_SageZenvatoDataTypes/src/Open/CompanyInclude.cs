/*
 * Offers three company inclusion choices, valued 0, 1 and 2.
 */
namespace Sage.Zenvato.DataTypes.Open
{
  public enum CompanyInclude
  {
    All,
    SameVersion,
    SameVersionAndFlavor
  }
}
