using Sage.Zenvato.DataTypes;

namespace Sage.Zenvato.DataAccess.Query
{
    /// <summary>
    /// The transaction kinds JobToDateProfitExecutor sorts rows by, as the JrnlHdr.JournalEx values
    /// (JournalExType) its SQL compares: sales-side journals count as revenue, orders and accepted
    /// proposals as committed, the general journal's income rows as revenue, and quotes not at all.
    /// </summary>
    public enum Journal
    {
        // Revenue: sales invoices, progress billing, cash sales on receipts (and their purge
        // roll-ups), customer credit memos.
        SalesInvoices = JournalExType.SalesInvoiceEx,
        BillingAndSvcInvoices = JournalExType.ProgressBillingEx,
        CashSales = JournalExType.CashReceiptEx,
        APCashPurchases = JournalExType.CustomerCreditMemoEx,
        PurchaseService = JournalExType.ReceiptPurgeRollupEx,

        // Committed: open sales orders, accepted proposals, open purchase orders.
        SalesOrder = JournalExType.SalesOrderEx,
        SalesQuote = JournalExType.ProposalEx,
        PurchaseOrder = JournalExType.PurchaseOrderEx,

        // General journal entries.
        GlRecurring = JournalExType.GeneralEx,
        DailyGL = JournalExType.ConsolidationEntryEx,

        // Left out: quotes commit nothing.
        ServiceRM = JournalExType.JournalQuoteEx,
    }
}
