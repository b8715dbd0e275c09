namespace Sage.Zenvato.DataTypes
{
    public enum StatusCodeType
    {
        /// <summary>
        /// None is 0; the kinds count up from 1 to Jobs at 12.
        /// </summary>
        None = 0,
        CreditMemos,
        Payments,
        PurchaseOrders,
        PurchaseInvoices,
        Quotes,
        Receipts,
        SalesInvoices,
        SalesOrders,
        Proposals,
        VendorCreditMemos,
        WriteChecks,
        Jobs,
    }
}
