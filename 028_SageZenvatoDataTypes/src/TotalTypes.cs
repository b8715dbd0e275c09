/*
 * Kinds of totals. The thirteen document types take 0 to 12 by position, UnKnown is 13, and the
 * rest have explicit values from 14 to 39. Names that look alike stay distinct, so code matching
 * one will not match the other.
 */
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
        /// Thirteen members precede it (Quotes 0 to WriteChecks 12), so it is 13.
        /// </summary>
        UnKnown,
        // Members the callers in 050 use; their values follow the highest above.
        AdjustmentsTotal = 14,
        AssemblyTotal = 15,
        AssemblyTotalCount = 16,
        BillableHours = 17,
        CashSales = 18,
        CommissionApplicationException = 19,
        CreditCardSales = 20,
        Error = 21,
        Estimates = 22,
        Hours = 23,
        InventoryTotal = 24,
        /// <summary>
        /// Invoices is 25, separate from SalesInvoices (3).
        /// </summary>
        Invoices = 25,
        PrePayment = 26,
        ProductPurchaseInvoice = 27,
        PurchaseJournal = 28,
        /// <summary>
        /// PurchaseOrder is 29, separate from PurchaseOrders (10).
        /// </summary>
        PurchaseOrder = 29,
        PurchaseOrderTotalCount = 30,
        PurchasesReturnTotal = 31,
        PurchasesTotal = 32,
        QuoteTotalCount = 33,
        Refund = 34,
        SalesOrderTotalCount = 35,
        SalesReturnsTotal = 36,
        SalesTotal = 37,
        ServicesTotal = 38,
        TimeTotal = 39,
    }
}
