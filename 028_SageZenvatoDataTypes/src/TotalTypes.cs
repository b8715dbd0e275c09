namespace Sage.Zenvato.DataTypes
{
    public enum TotalTypes
    {
        Quotes,
        SalesOrders,
        Proposals,
        SalesInvoices,
        Receipts,
        CreditMemos,
        TimeTickets,
        ExpenseTickets,
        Payments,
        Purchases,
        PurchaseOrders,
        VendorCreditMemos,
        WriteChecks,
        /// <summary>
        /// UnKnown is last, at 13, by position.
        /// </summary>
        UnKnown
    }
}
