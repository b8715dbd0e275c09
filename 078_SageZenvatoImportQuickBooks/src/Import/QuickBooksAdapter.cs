using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Threading;
using Sage.DALRONO.RALNONO.Import.Intuit.QuickBooks.Schema;

namespace Sage.DALRONO.RALNONO.Import.Intuit.QuickBooks
{
    /// <summary>
    /// Reads a source company: connects to its file and hands out one entity adapter per entity,
    /// each reading that entity's records into its typed data set.
    /// </summary>
    public class QuickBooksAdapter
    {
        /// <summary>Each entity's data set and the file it is read from; entities that name the same data share both.</summary>
        private static readonly Dictionary<QuickBooksEntities, (Type DataSet, string File)> s_entities = BuildEntities();

        private readonly Dictionary<QuickBooksEntities, QuickBooksEntityAdapter> m_adapters = new Dictionary<QuickBooksEntities, QuickBooksEntityAdapter>();
        private readonly object m_syncRoot = new object();
        private QuickBooksConnection m_connection;

        public QuickBooksAdapter(string dataPath)
        {
            DataPath = dataPath;
        }

        public string DataPath { get; }

        /// <summary>The open company (opened on first use).</summary>
        public QuickBooksConnection Connection
        {
            get
            {
                lock (m_syncRoot)
                {
                    if (m_connection == null)
                        m_connection = new QuickBooksConnection(DataPath);
                    return m_connection;
                }
            }
        }

        /// <summary>No message boxes from the reader (it never shows any; kept for the callers).</summary>
        public bool IsSilentModeOn { get; set; }

        /// <summary>Whether the transaction entities are read at all.</summary>
        public bool ShouldReadTransactions { get; set; } = true;

        /// <summary>Transactions dated before this date (a date text; empty for all) are left out.</summary>
        public string TransactionStartDate { get; set; } = string.Empty;

        /// <summary>
        /// Opens the company on a thread of its own and reports StartLoadData, then CompleteLoadData
        /// (or Error with the exception) to <paramref name="handler"/>.
        /// </summary>
        public void ConnectToCompanyAsync(CachingStatusHandler handler)
        {
            Thread thread = new Thread(() =>
            {
                try
                {
                    handler?.Invoke(this, new CachingStatusEventArgs(CachingStatus.StartLoadData));
                    QuickBooksConnection connection = Connection;
                    TransactionDataSet transactions = new TransactionDataSet();
                    string assetAndCogs = connection.EntityFile("AssetAndCOGS");
                    if (File.Exists(assetAndCogs))
                        transactions.ReadXml(assetAndCogs, XmlReadMode.IgnoreSchema);
                    TransactionAdapter.Reset(transactions);
                    handler?.Invoke(this, new CachingStatusEventArgs(CachingStatus.CompleteLoadData));
                }
                catch (Exception ex)
                {
                    handler?.Invoke(this, new CachingStatusEventArgs(CachingStatus.Error, ex));
                }
            });
            thread.IsBackground = true;
            thread.Start();
        }

        public QuickBooksEntityAdapter GetEntityAdapter(QuickBooksEntities entity)
        {
            lock (m_syncRoot)
            {
                QuickBooksEntityAdapter adapter;
                if (!m_adapters.TryGetValue(entity, out adapter))
                {
                    adapter = new QuickBooksEntityAdapter(this, entity);
                    m_adapters.Add(entity, adapter);
                }
                return adapter;
            }
        }

        public void CloseConnection()
        {
            lock (m_syncRoot)
            {
                m_connection?.Close();
                m_connection = null;
            }
        }

        /// <summary>Reads one entity's records from its file (an absent file gives no records).</summary>
        internal DataSet ReadEntity(QuickBooksEntities entity)
        {
            var (type, file) = s_entities[entity];
            DataSet data = (DataSet)Activator.CreateInstance(type);
            bool isTransaction = data is TransactionDataSet;
            if (isTransaction && !ShouldReadTransactions)
                return data;

            string path = Connection.EntityFile(file);
            if (File.Exists(path))
            {
                try
                {
                    data.ReadXml(path, type == typeof(DataSet) ? XmlReadMode.InferSchema : XmlReadMode.IgnoreSchema);
                }
                catch (Exception ex) when (ex is System.Xml.XmlException || ex is FormatException || ex is ArgumentException)
                {
                    throw new QuickBookFileFormatException(path + ": " + ex.Message, ex);
                }
            }

            if (isTransaction)
            {
                TransactionDataSet transactions = (TransactionDataSet)data;
                DropTransactionsBefore(transactions, TransactionStartDate);
                TransactionAdapter.Add(transactions, file);
            }
            return data;
        }

        private static void DropTransactionsBefore(TransactionDataSet data, string startDate)
        {
            DateTime start;
            if (!DateTime.TryParse(startDate, out start))
                return;
            foreach (TransactionDataSet.TranDocsRow doc in data.TranDocs.Select("Date < #" + start.ToString("MM/dd/yyyy", System.Globalization.CultureInfo.InvariantCulture) + "#"))
            {
                foreach (DataRow line in data.TranLines.Select("Document = " + doc.Key))
                    line.Delete();
                doc.Delete();
            }
            data.AcceptChanges();
        }

        private static Dictionary<QuickBooksEntities, (Type, string)> BuildEntities()
        {
            var map = new Dictionary<QuickBooksEntities, (Type, string)>();
            void Add(Type type, string file, params QuickBooksEntities[] entities)
            {
                foreach (QuickBooksEntities e in entities)
                    map.Add(e, (type, file));
            }
            Add(typeof(CompanyDataSet), "Company", QuickBooksEntities.Company);
            Add(typeof(SettingsDataSet), "Settings", QuickBooksEntities.Settings);
            Add(typeof(ChartOfAccountDataSet), "ChartOfAccount", QuickBooksEntities.ChartOfAccount);
            Add(typeof(PayrollItemDataSet), "PayrollItem", QuickBooksEntities.Payroll, QuickBooksEntities.PayType);
            Add(typeof(DataSet), "EmployeePayroll", QuickBooksEntities.EmployeePayroll);
            Add(typeof(PaymentTermsDataSet), "PaymentTerms", QuickBooksEntities.PaymentTerms);
            Add(typeof(VendorTypeDataSet), "VendorType", QuickBooksEntities.VendorType);
            Add(typeof(VendorDataSet), "Vendor", QuickBooksEntities.Vendor);
            Add(typeof(CustomerTypeDataSet), "CustomerType", QuickBooksEntities.CustomerType);
            Add(typeof(JobTypeDataSet), "JobType", QuickBooksEntities.JobType);
            Add(typeof(CustomerJobDataSet), "CustomerJob", QuickBooksEntities.CustomerJob);
            Add(typeof(EmployeeDataSet), "Employee", QuickBooksEntities.Employee);
            Add(typeof(SalesRepDataSet), "SalesRep", QuickBooksEntities.SalesReps);
            Add(typeof(QBClassDataSet), "Class", QuickBooksEntities.Class);
            Add(typeof(InventoryItemDataSet), "InventoryItem", QuickBooksEntities.InventoryItem);
            Add(typeof(SalesTaxDataSet), "SalesTax", QuickBooksEntities.SalesTax);
            Add(typeof(CustomerMessageDataSet), "CustomerMessage", QuickBooksEntities.CustomerMessage);
            Add(typeof(ShipViaDataSet), "ShipVia", QuickBooksEntities.ShipVia);
            Add(typeof(PaymentMethodsDataSet), "PaymentMethods", QuickBooksEntities.PaymentMethods);
            Add(typeof(PurchaseOrderDataSet), "PurchaseOrder", QuickBooksEntities.PurchaseOrder);
            Add(typeof(VendorCreditDataSet), "VendorCredit", QuickBooksEntities.VendorCredit);
            Add(typeof(ItemReceiptsDataSet), "ItemReceipts", QuickBooksEntities.ItemReceipts);
            Add(typeof(InventoryReceiptsDataSet), "InventoryReceipts", QuickBooksEntities.InventoryReceipts);
            Add(typeof(EstimateDataSet), "Estimate", QuickBooksEntities.Estimate, QuickBooksEntities.Estimates);
            Add(typeof(SalesOrderDataSet), "SalesOrder", QuickBooksEntities.SalesOrder);
            Add(typeof(InvoicesDataSet), "Invoices", QuickBooksEntities.Invoices);
            Add(typeof(ReceiptsAgainstRevenuesDataSet), "ReceiptsAgainstRevenues", QuickBooksEntities.ReceiptsAgainstRevenues);
            Add(typeof(ReceiptsAgainstInvoicesDataSet), "ReceiptsAgainstInvoices", QuickBooksEntities.ReceiptsAgainstInvoices);
            Add(typeof(DepositsDataSet), "Deposits", QuickBooksEntities.Deposits);
            Add(typeof(CreditMemosDataSet), "CreditMemos", QuickBooksEntities.CreditMemos);
            Add(typeof(JournalDataSet), "Journal", QuickBooksEntities.Journal);
            Add(typeof(InventoryAdjustmentDataSet), "InventoryAdjustment", QuickBooksEntities.InventoryAdjustment);
            Add(typeof(InventoryAssemblyDataSet), "InventoryAssembly", QuickBooksEntities.InventoryAssembly);
            Add(typeof(TransferFundsDataSet), "TransferFunds", QuickBooksEntities.TransferFunds);
            Add(typeof(VendorPaymentsDataSet), "VendorPayments", QuickBooksEntities.VendorPayment);
            Add(typeof(OtherPaymentsDataSet), "OtherPayments", QuickBooksEntities.OtherPayment, QuickBooksEntities.OtherPayments);
            return map;
        }
    }

    /// <summary>Reads one entity's records, on a thread of its own, reporting progress.</summary>
    public class QuickBooksEntityAdapter
    {
        private readonly QuickBooksAdapter m_adapter;
        private readonly QuickBooksEntities m_entity;
        private volatile bool m_isCaching;
        private DataSet m_cached;

        internal QuickBooksEntityAdapter(QuickBooksAdapter adapter, QuickBooksEntities entity)
        {
            m_adapter = adapter;
            m_entity = entity;
        }

        public event CachingProgressHandler CachingProgress;

        public string FriendlyName => m_entity.ToString();

        public bool IsCaching => m_isCaching;

        /// <summary>The records (read once and kept when <paramref name="cache"/>).</summary>
        public DataSet RetrieveRecords(bool cache)
        {
            DataSet data = m_cached ?? m_adapter.ReadEntity(m_entity);
            if (cache)
                m_cached = data;
            return data;
        }

        /// <summary>Reports Started, then Complete with the records (or Aborted on a failure).</summary>
        public void RetrieveRecordsAsync(bool cache)
        {
            m_isCaching = true;
            Thread thread = new Thread(() =>
            {
                Report(CachingStatus.Started, 0, null);
                DataSet data = null;
                CachingStatus end = CachingStatus.Complete;
                try
                {
                    data = RetrieveRecords(cache);
                }
                catch (Exception ex)
                {
                    end = CachingStatus.Aborted;
                    System.Diagnostics.Trace.WriteLine(FriendlyName + ": " + ex.Message);
                }
                m_isCaching = false;
                Report(end, 100, data);
            });
            thread.IsBackground = true;
            thread.Start();
        }

        private void Report(CachingStatus status, int percent, DataSet data)
        {
            CachingProgress?.Invoke(this, new DataCachingProgressEventArgs
            {
                Status = status,
                PercentComplete = percent,
                StatusText = FriendlyName,
                DataSet = data
            });
        }
    }
}
