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
    Type,
    // Members the callers in 018, 069, 073 use; their values follow the highest above.
    AccountKey = 13,
    AccountType = 14,
    Hide = 15,
    UpdateTick = 16,
  }
}
