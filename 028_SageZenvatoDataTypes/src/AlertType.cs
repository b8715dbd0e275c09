namespace Sage.Zenvato.DataTypes
{
	/// <summary>
	/// Summary description for PTAlertType.
	/// </summary>
	public enum AlertType
	{
		/// <summary>
		/// No Alert - alert = 0, 
		/// </summary>
		None = 0,
		/// <summary>
		/// Quotes - alert param 1, subscript 3
		/// </summary>
		Quotes = 1,
		/// <summary>
		/// Sales Orders - alert param 3, subscript 5
		/// </summary>
		SalesOrders,
		/// <summary>
		/// Proposals - alert param 5, subscript 7
		/// </summary>
		Proposals,
		/// <summary>
		/// Sales Invoicing - alert param 2, subscript 232
		/// </summary>
		SalesInvoicing,
		/// <summary>
		/// Receipts - alert param 19, subscript 333
		/// </summary>
		Receipts,
		/// <summary>
		/// Credit Memos - alert param 20, subscript 334
		/// </summary>
		CreditMemos,
		/// <summary>
		/// Purchase Orders - alert param 11, subscript 363
		/// </summary>
		PurchaseOrders,
		/// <summary>
		/// Purchase Receive Inventory - alert param 12, subscript 364
		/// </summary>
		PurchaseReceiveInventory,
		/// <summary>
		/// Payments - alert param 21, subscript 365
		/// </summary>
		Payments,
		/// <summary>
		/// Write Checks - alert param 23, subscript 367
		/// </summary>
		WriteChecks,
		/// <summary>
		/// Vendor Credit Memos - alert param 22, subscript 366
		/// </summary>
		VendorCreditMemos
	} // enum AlertType
} // namespace Sage.Zenvato.DataTypes
