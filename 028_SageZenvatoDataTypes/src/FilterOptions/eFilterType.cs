/*
 * Lists the kinds of value a filter can hold. Each kind is pinned to an explicit number, so the
 * values stay fixed if members are moved.
 */
namespace Sage.Zenvato.DataTypes.FilterOptions
{
  public enum eFilterType
  {
    enNotInUse = 0,
    enNumber = 1,
    enString = 2,
    enLogical = 3,
    enList = 4,
    enID = 5,
    enDeptMask = 6,
    enOtherMask = 7,
    enPeriod = 8,
    enDate = 9,
    enBreakPoint = 10,
    enAcctMask = 11,
    enNumberEx = 12,
    enIDEx = 13,
    enDateEx = 14,
    enCVEID = 15,
    enStringEx = 16,
    enDeptMaskEx = 17,
    enCVID = 18,
    enStringCustom = 19,
    enNumberEq = 20,
    enEndFilterType = 21,
  }
}
