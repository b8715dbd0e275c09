namespace Sage.Zenvato.DataTypes
{
  /// <summary>
  /// Should match enum aud_item_type in cisysmst.c
  /// </summary>
  public enum AttachmentItemType : ushort
  {
    /// <summary>
    /// Values are implicit from zero in order, so inserting or reordering members shifts the stored
    /// number of every later member.
    /// </summary>
    Customer,
    Vendor,
    Employee,
    InventoryItem,
    Job,
    Budget,
    SalesInvoice,
    Payment,
    Receipt,
    PurchaseReceiveInventory,
    Payroll,
    TimeAndBilling,
    ExpenseTicket,
    CashFlow,
    EmployeePerformanceReview,
    EmployeePhoto,
    ChangeOrder,
    QuoteItemType,
    SalesOrderItemType,
    PurchaseOrderItemType,
    /// <summary>
    /// New members should go after this one so existing values keep their numbers.
    /// </summary>
    GeneralItemType, // This doesn't break any serialization so far, but keep it in mind in the future
    // Members the callers in 018 use; their values follow the highest above.
    TimeTicket = 21,
  }
}
