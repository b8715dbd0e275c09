using System.Collections.Generic;
using System.Data;
using Sage.DALRONO.RALNONO.Import.Intuit.QuickBooks.Schema;

namespace Sage.DALRONO.RALNONO.Import.Intuit.QuickBooks
{
    /// <summary>
    /// Holds every transaction read from the company in one data set, so that the conversion can
    /// follow links between documents of different kinds (an order and the invoice made from it).
    /// </summary>
    public class TransactionAdapter
    {
        /// <summary>All transactions read so far; reset by each new connection.</summary>
        public static TransactionDataSet s_transDataSet;

        private static readonly HashSet<string> s_merged = new HashSet<string>();

        /// <summary>The source program's kinds of transaction line.</summary>
        public enum ItemType
        {
            TaxGroup,
            TaxItem
        }

        /// <summary>Starts a new company's set of transactions.</summary>
        internal static void Reset(TransactionDataSet transactions)
        {
            lock (s_merged)
            {
                s_merged.Clear();
                s_transDataSet = transactions;
            }
        }

        /// <summary>Adds one entity's transactions (each file once).</summary>
        internal static void Add(TransactionDataSet transactions, string file)
        {
            lock (s_merged)
            {
                if (s_transDataSet == null)
                {
                    s_transDataSet = new TransactionDataSet();
                    s_merged.Clear();
                }
                if (!s_merged.Add(file))
                    return;
                foreach (string table in new[] { "TranDocs", "TranLines", "TranLinks" })
                    foreach (DataRow row in transactions.Tables[table].Rows)
                        s_transDataSet.Tables[table].ImportRow(row);
            }
        }
    }

    /// <summary>Transaction type codes of the source program, as its records name them.</summary>
    public enum RepresentativeQBTransactionTypes
    {
        Bill,
        BillCredit,
        Check,
        CreditCardCredit,
        CustCred,
        CustInvc,
        PurchOrd,
        SalesOrd,
        RVal_CheckUnnamedTransaction,
        RVal_CreditMemo,
        Sales_Invoice
    }

    /// <summary>The source program's entity tables, as a line's EntityType names them.</summary>
    public enum RepresentativeQBTables
    {
        ACCOUNT,
        CustJob,
        Vendor
    }

    /// <summary>
    /// Fills the order-to-transaction map from the links between documents: each line of an invoice
    /// (or receipt, bill) that was made from an order line gets a row naming that order and line.
    /// </summary>
    public class OrderInvoiceMapping
    {
        private readonly TransactionDataSet m_data;

        public OrderInvoiceMapping(TransactionDataSet data)
        {
            m_data = data;
        }

        public void MatchPurchaseOrderLines()
        {
            Match(RepresentativeQBTransactionTypes.PurchOrd);
        }

        public void MatchSalesOrderLines()
        {
            Match(RepresentativeQBTransactionTypes.SalesOrd);
        }

        private void Match(RepresentativeQBTransactionTypes orderType)
        {
            if (m_data == null)
                return;
            TransactionDataSet.OrderTransactionMapDataTable map = m_data.OrderTransactionMap;
            foreach (TransactionDataSet.TranLinksRow link in m_data.TranLinks.Select("TransactionType = '" + orderType + "'"))
            {
                TransactionDataSet.OrderTransactionMapRow row = map.NewOrderTransactionMapRow();
                row.TransactionKey = link.DocumentTo;
                row.TransactionType = link.TransactionTypeTo;
                row.InvoiceLine = link.LineTo;
                row.OrderKey = link.DocumentFrom;
                row.OrderLine = link.LineFrom;
                map.AddOrderTransactionMapRow(row);
            }
        }
    }
}
