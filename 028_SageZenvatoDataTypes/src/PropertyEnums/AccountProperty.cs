namespace Sage.Zenvato.DataTypes.PropertyEnums
{
  /// <summary>
  /// Members number from 0 in declared order, alphabetical here; a new one placed by name renumbers
  /// the rest.
  /// </summary>
  public enum AccountProperty
  {
    Description,
    GL1099Index,
    GLAccountNumber,
    Guid,
    ID,
    IsInactive,
    LastDepositTicket,
    NextCheckNumber,
    NextEmailReceipt,
    ReceiptNumber,
    Revision,
    TaxCode,
    Type
  }
}
