/*
 * Status code kinds, from None = 0 through Jobs = 12, then explicit values from 13 up. Names that
 * look alike are separate values and never compare equal, for example Proposals (9) and Proposal
 * (18), or SalesOrders (8) and SalesOrder (20).
 */
namespace Sage.Zenvato.DataTypes
{
    public enum StatusCodeType
    {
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
        // Members the callers in 050, 117 use; their values follow the highest above.
        Credit = 13,
        Expense = 14,
        InventoryOrder = 15,
        Invoices = 16,
        Port = 17,
        Proposal = 18,
        Sales = 19,
        SalesOrder = 20,
        /// <summary>
        /// TRACK_IT_ members run from 21 to 30, apart from Payments (2), SalesInvoices (7) and the
        /// other codes above.
        /// </summary>
        TRACK_IT_PAYMENTS = 21,
        TRACK_IT_PURCHASES = 22,
        TRACK_IT_PURCHASE_ORDER = 23,
        TRACK_IT_QUOTE = 24,
        TRACK_IT_RECEIPTS = 25,
        TRACK_IT_SALESINVOICE = 26,
        TRACK_IT_SALESORDER = 27,
        TRACK_IT_SALESPROPOSAL = 28,
        TRACK_IT_VENDORCREDITMEMO = 29,
        TRACK_IT_WRITE_CHECK = 30,
        Timesheet = 31,
    }
}
