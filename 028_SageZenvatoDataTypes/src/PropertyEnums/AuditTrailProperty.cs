/*
 * Indexes ten fields by position, from TimeStamp at 0 to Description at 9.
 */
namespace Sage.Zenvato.DataTypes.PropertyEnums
{
  public enum AuditTrailProperty
  {
    TimeStamp,
    UserID,
    Reference,
    TransID,
    Action,
    Type,
    PostOrder,
    Tickettype,
    MainAmt,
    Description
  }
}
