using System;
using System.Data;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Collections.Generic;
using System.Linq;
using System.Diagnostics;
using Sage.DALRONO.RALNONO.Framework.BusinessLogic;
using Sage.DALRONO.RALNONO.Framework.Common;
using Sage.DALRONO.RALNONO.Framework.Common.Collections;
using Sage.DALRONO.RALNONO.Framework.DataAccess;
using Sage.DALRONO.RALNONO.Framework.DataTypes;
using Sage.Zenvato.Common.Filter;
using Sage.Zenvato.BusinessLogic;
using Sage.Zenvato.BusinessLogic.Collections;
using Sage.Zenvato.BusinessLogic.SageNetwork;
using Sage.Zenvato.DataTypes;
using Sage.Zenvato.Network.Common;
using Sage.Zenvato.Network.DataCollector.DataTypes;
using Sage.Zenvato.Network.DataCollector.Extensions;
using Sage.Zenvato.Network.DataCollector.Helpers;
using PropertyEnums = Sage.Zenvato.DataTypes.PropertyEnums;



namespace Sage.Zenvato.Network.DataCollector.BusinessLogic
{
    /// <summary>
    /// Business logic for selecting data from a Sage Zenvato company.
    /// </summary>
    public class ConnectorDataSource
    {
        private const string    PDFGenExe = "Sage.Zenvato.Network.PDFGen.exe";
        private const string    UnformattedDecimalOverflowMessage = "Customer ID: {2}, Trx Type: {0}, Ref/Invoice Number: {1} - " +
                                                                    "This transaction was skipped as the dollar amount exceeds the allowed limit.";

        private CancellationToken       m_cancellationToken;

        public static readonly NetworkDataTypes[]  s_OnMatchActionSupportedTypesList = null;

        /// <summary>
        /// List of ExtractedTypes supported by this module.
        /// </summary>
        public static readonly NetworkDataTypes[]  s_ExportedTypes = new NetworkDataTypes[]
                                                       {
                                                        NetworkDataTypes.Base_Currency,
                                                        NetworkDataTypes.Financial_Year_Setting,
                                                        NetworkDataTypes.Financial_Account,
                                                        NetworkDataTypes.Company,
                                                        NetworkDataTypes.Customer,
                                                        NetworkDataTypes.AR_Invoice,
                                                        NetworkDataTypes.AR_Payment,
                                                        NetworkDataTypes.AR_Credit_Memo,
                                                       };
        /// <summary>
        /// List of Supported Filter Types
        /// </summary>
        public static readonly NetworkDataTypes[]  s_FilterSupportedTypesList = null;


        /// <summary>
        /// List of NotSupported Filter Types
        /// </summary>
        public static readonly NetworkDataTypes[]  s_FilterNotSupportedTypesList = null;

        /// <summary>
        /// List of attachment definitions; note that entity types should match exported types list.
        /// </summary>
        public static readonly AttachmentDefinition[] s_AttachmentDefinitionList =
                                                      {
                                                          new AttachmentDefinition
                                                              {
                                                                  EntityDataType = NetworkDataTypes.AR_Invoice,
                                                                  PDFDataType = NetworkDataTypes.AR_Invoice_PDF,
                                                              },
                                                          new AttachmentDefinition
                                                              {
                                                                  EntityDataType = NetworkDataTypes.AR_Credit_Memo,
                                                                  PDFDataType = NetworkDataTypes.AR_Credit_Memo_PDF,
                                                              },
                                                      };
        static ConnectorDataSource()
        {
            // Deleted-record detection covers every enum value that supports an on-match action,
            // not only the exported types.
            s_OnMatchActionSupportedTypesList = Enum.GetValues(typeof(NetworkDataTypes)).Cast<NetworkDataTypes>()
                                                    .Where(p => p.SupportsOnMatchAction())
                                                    .ToArray();
            // The two filter lists split s_ExportedTypes on RequiresRangeFilter, so every exported
            // type lands in exactly one of them. ExtractData(uint) handles the ranged types and
            // ExtractData() handles the rest.
            s_FilterSupportedTypesList = s_ExportedTypes.Where(p => p.RequiresRangeFilter())
                                               .ToArray();
            s_FilterNotSupportedTypesList = s_ExportedTypes.Where(p => !p.RequiresRangeFilter())
                                                  .ToArray();
        }

        /// <summary>
        /// Intializes the cancellation token
        /// </summary>
        public ConnectorDataSource(CancellationToken cancellationToken)
        {
            // The constructor validates the company connection as well, so creating this object
            // fails when no company is open.
            ExceptionFilter(() =>
                                {
                                    m_cancellationToken = cancellationToken;
                                    TaskInfo            = new CollectionTaskInfo();

                                    ValidateCompanyConnection();

                                    SageNetworkLogFile.Instance.Debug($"Created DataSource to Extract from {Company.Instance.CompanyName} in folder {CompanyContext.Instance.CompanyDataPath}");

                                    // this is just a dummy call to initialize the pervasive database  to prevent an error if the pervasive database is not already open
                                    SageNetworkHash.DoesAnyExist();
                                });
        }

        internal CollectionTaskInfo TaskInfo { get; private set; }

        internal event EventHandler<DataExtractedEventArgs> DataExtracted;

        /// <summary>
        /// Extracts a period of data.
        /// </summary>
        public void ExtractData(uint periodNumber)
        {
            // Cancellation is checked before validation, so a cancelled run returns quietly even
            // with no company open.
            if (m_cancellationToken.IsCancellationRequested)
            {
                return;
            }

            ExceptionFilter(() =>
                                {
                                    ValidateCompanyConnection();

                                    ExtractNetworkDataForPeriod(s_FilterSupportedTypesList,
                                                                periodNumber);
                                });
        }

        public void ExtractData()
        {
            if (m_cancellationToken.IsCancellationRequested)
            {
                return;
            }
            ExceptionFilter(() =>
                                {
                                    ValidateCompanyConnection();

                                    ExtractNetworkData(s_FilterNotSupportedTypesList);
                                });
        }
        
        /// <summary>
        /// Extracts the specified attachments.
        /// </summary>
        public void ExtractAttachments()
        {
            if (m_cancellationToken.IsCancellationRequested)
            {
                return;
            }

            ExceptionFilter(() =>
                                {
                                    ValidateCompanyConnection();

                                    ExtractPDFs();
                                });
        }
        
        /// <summary>
        /// This returns false for any failure while building the extract, not only amount overflow.
        /// Types other than invoices and credit memos, with their PDFs, always return true.
        /// </summary>
        public static bool AreTransactionValuesInRange(NetworkDataTypes dataType, Guid key)
        {
            try
            {
                var customer = new Customer();

                switch (dataType)
                {
                    case NetworkDataTypes.AR_Invoice:
                    case NetworkDataTypes.AR_Invoice_PDF:
                        var invoice = new SalesInvoice();
                        invoice.Load(key);
                        customer.Load(invoice.CustomerID);
                        // A throwaway company key is used because only the success or failure of
                        // extraction matters here, not the output.
                        invoice.ExtractData(Guid.NewGuid().ToString(), customer);
                        invoice.ExtractDetailData(customer);
                        break;
                    case NetworkDataTypes.AR_Credit_Memo:
                    case NetworkDataTypes.AR_Credit_Memo_PDF:
                        var creditMemo = new CustomerCreditMemo();
                        creditMemo.Load(key);
                        customer.Load(creditMemo.CustomerID);
                        creditMemo.ExtractData(Guid.NewGuid().ToString(), customer);
                        creditMemo.ExtractDetailData();
                        break;
                }

                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }


        private void RunPDFGenerator()
        {
            using (var pdfGenCmd = new Process())
            {
                // The generator must sit in the same folder as this assembly.
                pdfGenCmd.StartInfo.FileName              = Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location),
                                                                         PDFGenExe);
                // Trailing separators are trimmed because a path ending in a backslash would
                // escape the closing quote on the command line.
                pdfGenCmd.StartInfo.Arguments             = $"PrintPdfs \"{Company.Instance.DBN}\" \"{CompanyContext.Instance.CompanyDataPath.TrimEnd(Path.DirectorySeparatorChar)}\" \"{TaskInfo.AttachmentFolder.TrimEnd(Path.DirectorySeparatorChar)}\"";
                pdfGenCmd.StartInfo.CreateNoWindow        = true;
                pdfGenCmd.StartInfo.WindowStyle           = ProcessWindowStyle.Hidden;
                pdfGenCmd.StartInfo.RedirectStandardError = false;
                pdfGenCmd.StartInfo.WorkingDirectory      = Environment.CurrentDirectory;
                pdfGenCmd.StartInfo.Verb                  = "open";

                SageNetworkLogFile.Instance
                                  .Debug($"Starting {pdfGenCmd.StartInfo.FileName} {pdfGenCmd.StartInfo.Arguments}");

                pdfGenCmd.Start();
                pdfGenCmd.WaitForExit();

                SageNetworkLogFile.Instance
                                  .Debug($"{pdfGenCmd.StartInfo.FileName} returned {pdfGenCmd.ExitCode}.");
            }
        }

        
        private void ExtractNetworkDataForPeriod(NetworkDataTypes[] dataTypes,
                                                 UInt32            periodNumber)
        {
            if (m_cancellationToken.IsCancellationRequested)
            {
                return;
            }

            var from = GLPeriods.Instance.GetFromDateForPeriod(periodNumber);
            var to   = GLPeriods.Instance.GetToDateForPeriod(periodNumber);

            ExtractNetworkData(dataTypes,
                               from,
                               to);
        }


        private void ExtractNetworkData(NetworkDataTypes[] dataTypes,
                                        DateTime?   from = null,
                                        DateTime?   to   = null)
        {
            // quick checks
            if (dataTypes == null)
            {
                throw new ArgumentNullException(nameof(dataTypes));
            }

            // Ranged types dereference from.Value and to.Value in the switch below, so a missing
            // or empty range must fail here. A range where to equals from is rejected as well.
            if (dataTypes.Any(p => p.RequiresRangeFilter()))
            {
                if (from == null ||
                    to   == null ||
                    to.GetValueOrDefault() <= from.GetValueOrDefault())
                {
                    throw new ArgumentOutOfRangeException(@"from and to do not represent a valid range");
                }
            }

            if (m_cancellationToken.IsCancellationRequested)
            {
                return;
            }

            SageNetworkLogFile.Instance
                              .Debug($"Extracting ({nameof(dataTypes)}:[{string.Join(",", dataTypes.Select(p => p))}], Range:{from}-{to})");

            var    companyEprKey = Company.Instance
                                          .GetErpKey();

            // go thru each data type requested
            foreach (var dataType in dataTypes)
            {
                // run each data type action within its own transaction
                // this was necessary in order to support incremental exports.  They are build on this transaction 
                // mechanism to use a temporary set of records to compaire against the actual records to detect changes.
                // The temporary records are all removed at the end of the transaction, if it is successfull.
                TransactionHelper.RunInTransaction(()
                                                       =>
                                                       {
                                                           switch (dataType)
                                                           {
                                                               case NetworkDataTypes.Base_Currency:
                                                                   // Base currency is always sent as one fixed row,
                                                                   // with the first column of BaseCurrencyCodeSupport
                                                                   // as its key, so its hash changes only if that value
                                                                   // changes.
                                                                   RaiseDataExtractedEvent(new ExtractedData(dataType,
                                                                                                             new ExtractedRecord
                                                                                                                 {
                                                                                                                     CsvLine       = "USD",
                                                                                                                     ErpKey        = BaseCurrencyCodeSupport.Columns[0], // just add one row
                                                                                                                 }));
                                                                   break;
                                                               case NetworkDataTypes.Financial_Year_Setting:
                                                                   RaiseDataExtractedEvent(new ExtractedData(dataType,
                                                                                                             GLPeriods.Instance.ExtractData()));
                                                                   break;
                                                               case NetworkDataTypes.Company:
                                                                   RaiseDataExtractedEvent(new ExtractedData(dataType,
                                                                                                             Company.Instance.ExtractData(companyEprKey)));
                                                                   break;
                                                               case NetworkDataTypes.Customer:
                                                                   ExtractCustomers(companyEprKey);
                                                                   break;
                                                               case NetworkDataTypes.Financial_Account:
                                                                   RaiseDataExtractedEvent(new ExtractedData(dataType,
                                                                                                             ExtractAccounts()));
                                                                   break;
                                                               case NetworkDataTypes.AR_Invoice:
                                                                   // from.Value is safe here only because the range
                                                                   // check above ran for any type that requires a range
                                                                   // filter.
                                                                   ExtractSalesInvoices(companyEprKey, from.Value, to.Value);
                                                                   break;
                                                               case NetworkDataTypes.AR_Payment:
                                                                   ExtractReceipts(companyEprKey, from.Value, to.Value);
                                                                   break;
                                                               case NetworkDataTypes.AR_Credit_Memo:
                                                                   ExtractCreditMemos(companyEprKey, from.Value, to.Value);
                                                                   break;
                                                           }
                                                       });

                if (m_cancellationToken.IsCancellationRequested)
                {
                    break;
                }
            }

            // Deletions are detected only after all requested types ran, and they still run after
            // a cancellation break in the loop. DetectDeletedData checks the token itself and
            // returns at once when cancelled.
            DetectDeletedData();
        }


        private void ExtractPDFs()
        {
            FileHelper.CreateDirectory(TaskInfo.AttachmentFolder);

            // The count is taken before the external generator runs, so the process is not started
            // at all when there is nothing to print.
            var pdfsToCheck = UnprintedPDFList.Count(s_AttachmentDefinitionList);

            if (pdfsToCheck == 0)
            {
                SageNetworkLogFile.Instance
                                  .Debug($"There are no outstanding PDF updates for {CompanyContext.Instance.CompanyDataPath}");

                return;
            }

            // This blocks until the generator process exits. Its exit code is only logged, so
            // files it failed to write are simply not found below.
            RunPDFGenerator();

            // The list is rebuilt after the generator ran, and each entry is sent only if its file
            // now exists. Missing files are skipped and come back on the next run.
            var     pdfsToPrint = new UnprintedPDFList(s_AttachmentDefinitionList);
            int     foundCount  = 0;

            TransactionHelper.RunInTransaction(()
                                                   =>
                                                   {
                                                       // go thru each sales invoice
                                                       foreach (var pdfToPrint in pdfsToPrint.Keys)
                                                       {
                                                           var pdfFilename = Path.Combine(TaskInfo.AttachmentFolder,
                                                                                          pdfToPrint.Key2.GetFileName());

                                                           if (File.Exists(pdfFilename))
                                                           {
                                                               ++foundCount;

                                                               RaiseDataExtractedEvent(new ExtractedData(pdfToPrint.Key.PDFDataType,
                                                                                                         pdfToPrint.Key.EntityDataType.ExtractAttachment(pdfToPrint.Key2,
                                                                                                                                                         pdfToPrint.Key3)));
                                                           }

                                                           if (m_cancellationToken.IsCancellationRequested)
                                                           {
                                                               break;
                                                           }
                                                       }
                                                   });

            SageNetworkLogFile.Instance
                              .Debug($"Found {foundCount} of {pdfsToPrint.Keys.Count()}) updated PDFs.");
        }

        private void ExtractSalesInvoices(string companyEprKey, DateTime from, DateTime to)
        {
            if (m_cancellationToken.IsCancellationRequested)
            {
                return;
            }

            // create a filter
            var filter = CreateRangeFilter(PropertyEnums.SalesInvoiceProperty.InvoiceDate,
                                           from,
                                           to);
            // sort the records by GUID
            filter.SortOrders.Add(new PropertySortOrder(PropertyEnums.SalesInvoiceProperty.GUID,
                                                        PropertySortDirection.Ascending));

            // find the records we should export
            var changedKeys = KeyLoader.LoadChangedKeys(NetworkDataTypes.AR_Invoice, filter);

            var        customer = new Customer();
            var    invoiceList = new SalesInvoice();
            
            // go thru each sales invoice
            foreach (var key in changedKeys)
            {
                // load the next record
                invoiceList.Load(key);

                // check to see if we need to re-read the associated customer
                if (customer.RecordNumber != invoiceList.LedgerKey.RecordNumber)
                {
                    try
                    {
                        customer.Load(invoiceList.LedgerKey.RecordNumber);   // the LedgerKey.RecordNumber is equivalent to the customerKey

                        // The customer and its contacts are pushed along with the invoice, so the
                        // network has the customer the invoice points to. The hash check drops the
                        // customer again when it has not changed.
                        ExtractCustomer(customer, companyEprKey);
                    }
                    catch (RecordNotFoundException)
                    {
                        // If we can't load the Customer, skip processing this invoice
                        SageNetworkLogFile.Instance
                                          .Warning(
                                                   $"Could not load Customer '{invoiceList.LedgerKey.RecordNumber}'.  skipping Sales Invoice {key}");
                        // A missing customer skips this invoice only, and the loop goes on with
                        // the next key. The customer object keeps its previous record number, so
                        // the next invoice for the same missing customer tries the load again.
                        continue;
                    }
                }

                // Because of Credit_Memo_Matching, we cannot wrap this lot within a single Transaction for the whole data-type.
                // We need to wrap it per-record, to avoid the Credit Memo records being committed if the matching invoice fails.

                // most e/pro  entity managers loads both the header and the details.
                // since the connector extracts them separately, we need to call Load onthe detail property in order to read them.

                // This may need to be abstracted if there are many entities that do this.

                // unhandled exceptions can leave the collection in a bad state.
                // so, we collect all the data into a temporary data item, 
                // then only transfer the data to the actual data item if there are no errors.
                try
                {
                    // Header and detail are both built before either is raised. An overflow in the
                    // detail then prevents the header from being sent alone.
                    var header = new ExtractedData(NetworkDataTypes.AR_Invoice,
                                                   invoiceList.ExtractData(companyEprKey,
                                                                           customer));

                    var detail = new ExtractedData(NetworkDataTypes.AR_Invoice_Line,
                                                   invoiceList.ExtractDetailData(customer));

                    RaiseDataExtractedEvent(header);
                    RaiseDataExtractedEvent(detail);
                }
                catch (DecimalLengthOverflowException ex)
                {
                    // log a user-readable message that describes the invoice that was not sent
                    SageNetworkSyncLogFile.LogSyncError(string.Format(UnformattedDecimalOverflowMessage,
                                                                      "invoice",
                                                                      invoiceList.Reference,
                                                                      customer.ID),
                                                        true);

                    // then log error to the regular log
                    SageNetworkLogFile.Instance.Error(ex.ToString());

                    // After an overflow, any copy of this transaction already on the server is
                    // removed by raising deletion records for its stored hashes. The header
                    // deletion also covers detail lines through DeleteServerRecordsForTransaction.
                    DeleteServerRecordsForTransaction(NetworkDataTypes.AR_Invoice, key);        
                    DeleteServerRecordsForTransaction(NetworkDataTypes.AR_Invoice_Line, key);        
                    // The PDF hash is keyed by the same transaction key, so its server copy is
                    // removed along with the header.
                    DeleteServerRecordsForTransaction(NetworkDataTypes.AR_Invoice_PDF, key);
                }

                if (m_cancellationToken.IsCancellationRequested)
                {
                    break;
                }
            }
        }

        private void ExtractReceipts(string companyEprKey, DateTime from, DateTime to)
        {
            if (m_cancellationToken.IsCancellationRequested)
            {
                return;
            }

            // create a filter
            var filter = CreateRangeFilter(PropertyEnums.CashReceiptProperty.EntryDate,
                                           from,
                                           to);
            // Voided receipts are left out of the query. A receipt voided after it was exported
            // only reaches the server as a deletion if it appears in the deleted-key detection.
            filter.Operands.Add(new PropertyFilter(PropertyEnums.CashReceiptProperty.VoidedTransaction,
                                                   PropertyFilter.ComparisonOperator.EqualTo,
                                                   false));

            // sort the records by GUID
            filter.SortOrders.Add(new PropertySortOrder(PropertyEnums.CashReceiptProperty.GUID,
                                                        PropertySortDirection.Ascending));

            // find the records we should export
            var changedKeys = KeyLoader.LoadChangedKeys(NetworkDataTypes.AR_Payment, filter);

            var customer = new Customer();
            var receiptList = new CashReceipt();

            // go thru each AR payment
            foreach (var key in changedKeys)
            {
                // load the next record
                receiptList.Load(key);

                // check to see if we need to re-read the associated customer
                if (customer.RecordNumber != receiptList.LedgerKey.RecordNumber)
                {
                    try
                    {
                        customer.Load(receiptList.LedgerKey.RecordNumber);   // the LedgerKey.RecordNumber is equivalent to the customerKey

                        ExtractCustomer(customer, companyEprKey);
                    }
                    catch (RecordNotFoundException)
                    {
                        // If we can't load the Customer, skip processing this invoice
                        SageNetworkLogFile.Instance
                                          .Warning(
                                                   $"Could not load Customer '{receiptList.LedgerKey.RecordNumber}'.  skipping AR receipt {key}");
                        continue;
                    }
                }


                // most wrapper fs  entity managers loads both the header and the details.
                // since the connector extracts them separately, we need to call Load onthe detail property in order to read them.

                // This may need to be abstracted if there are many entities that do this.

                // unhandled exceptions can leave the collection in a bad state.
                // so, we collect all the data into a temporary data item, 
                // then only transfer the data to the actual data item if there are no errors.
                try
                {
                    var header = new ExtractedData(NetworkDataTypes.AR_Payment,
                                                  receiptList.ExtractData(customer.GetErpKey()));
                    // Receipt headers use the customer's own ERP key rather than the company key,
                    // unlike invoices and credit memos.
                    var detail = new ExtractedData(NetworkDataTypes.AR_Payment_Applied,
                                                   receiptList.ExtractDetailData());

                    RaiseDataExtractedEvent(header);
                    RaiseDataExtractedEvent(detail);
                }
                catch (DecimalLengthOverflowException ex)
                {
                    // log a user-readable message that describes the receipt that was not sent
                    SageNetworkSyncLogFile.LogSyncError(string.Format(UnformattedDecimalOverflowMessage,
                                                                      "receipt",
                                                                      receiptList.Reference,
                                                                      customer.ID),
                                                        true);

                    // then log error to the regular log
                    SageNetworkLogFile.Instance.Error(ex.ToString());

                    DeleteServerRecordsForTransaction(NetworkDataTypes.AR_Payment, key);
                    DeleteServerRecordsForTransaction(NetworkDataTypes.AR_Payment_Applied, key);
                }

                if (m_cancellationToken.IsCancellationRequested)
                {
                    break;
                }
            }
        }

        private void ExtractCreditMemos(string companyEprKey, DateTime from, DateTime to)
        {
            if (m_cancellationToken.IsCancellationRequested)
            {
                return;
            }

            // create a filter
            var filter = CreateRangeFilter(PropertyEnums.CustomerCreditMemoProperty.EntryDate,
                                           from,
                                           to);

            // sort the records by GUID
            filter.SortOrders.Add(new PropertySortOrder(PropertyEnums.CustomerCreditMemoProperty.GUID,
                                                        PropertySortDirection.Ascending));

            // find the records we should export
            var changedKeys = KeyLoader.LoadChangedKeys(NetworkDataTypes.AR_Credit_Memo, filter);

            var customer = new Customer();
            var creditMemoList = new CustomerCreditMemo();

            // go thru each sales invoice
            foreach (var key in changedKeys)
            {
                // load the credit memo
                creditMemoList.Load(key);

                // If the related documents have not yet been exported, defer export of this credit memo
                // (by doing this, we only avoid exporting the credit memo record, but keep any related transaction detail record that was loaded so that the
                // entitymanager will load those as well the next time around, as the main record is still off the server).

                // Deferral happens frequently due to the 'real-time' nature of Credit_Memo_Matching rules; in particular regarding on-server matching and AutoApply rules.
                // Eg. if a credit memo is first applied in GL, then voided before an export can transfer it - then it won't have been included in any export query since it's voided.
                // If that same creditmemo is applied and unvoided, it should be exported - but it now also matches a rule requiring related records be exported first.
                // This implemenation caters for that and means that the credit memo will be correctly 'queued for later export', to export at the right time after it's had a chance to point to an exported invoice.
                if (creditMemoList.AreRelatedInvoicesExtracted())
                {
                    // check to see if we need to re-read the associated customer
                    if (customer.RecordNumber != creditMemoList.LedgerKey.RecordNumber)
                    {
                        try
                        {
                            customer.Load(creditMemoList.LedgerKey.RecordNumber); // the LedgerKey.RecordNumber is equivalent to the customerKey

                            ExtractCustomer(customer, companyEprKey);
                        }
                        catch (RecordNotFoundException)
                        {
                            // If we can't load the Customer, skip processing this invoice
                            SageNetworkLogFile.Instance
                                              .Warning(
                                                       $"Could not load Customer '{creditMemoList.LedgerKey.RecordNumber}'.  skipping credit memo {key}");
                            continue;
                        }
                    }


                    // most wrapper fs  entity managers loads both the header and the details.
                    // since the connector extracts them separately, we need to call Load onthe detail property in order to read them.

                    // unhandled exceptions can leave the collection in a bad state.
                    // so, we collect all the data into a temporary data item, 
                    // then only transfer the data to the actual data item if there are no errors.
                    try
                    {
                        var header = new ExtractedData(NetworkDataTypes.AR_Credit_Memo,
                                                       creditMemoList.ExtractData(companyEprKey,
                                                                                  customer));

                        var detail = new ExtractedData(NetworkDataTypes.AR_Credit_Memo_Applied,
                                                       creditMemoList.ExtractDetailData());

                        RaiseDataExtractedEvent(header);
                        RaiseDataExtractedEvent(detail);
                    }
                    catch (DecimalLengthOverflowException ex)
                    {
                        // log a user-readable message that describes the credit memo that was not sent
                        SageNetworkSyncLogFile.LogSyncError(string.Format(UnformattedDecimalOverflowMessage,
                                                                          "credit memo",
                                                                          creditMemoList.Reference,
                                                                          customer.ID),
                                                            true);

                        // then log error to the regular log
                        SageNetworkLogFile.Instance.Error(ex.ToString());

                        DeleteServerRecordsForTransaction(NetworkDataTypes.AR_Credit_Memo, key);
                        DeleteServerRecordsForTransaction(NetworkDataTypes.AR_Credit_Memo_Applied, key);
                        DeleteServerRecordsForTransaction(NetworkDataTypes.AR_Credit_Memo_PDF, key);
                    }
                }

                if (m_cancellationToken.IsCancellationRequested)
                {
                    break;
                }
            }
        }

        /// <summary>
        /// Extract all of the Customers into the simple data structure.
        /// </summary>
        private void ExtractCustomers(string        companyEprKey)
        {
            // find the records we should export
            var changedKeys = KeyLoader.LoadChangedKeys(NetworkDataTypes.Customer, null);

            var  customer = new Customer();

            foreach (var key in changedKeys)
            {
                // load the next record
                customer.Load(key);

                ExtractCustomer(customer, companyEprKey);

                if (m_cancellationToken.IsCancellationRequested)
                {
                    break;
                }
            }
        }

        /// <summary>
        /// The customer ERP key is read once and used as the parent key for every contact.
        /// </summary>
        private void ExtractCustomer(Customer customer, string companyEprKey)
        {
            var customerEprKey = customer.GetErpKey();

            RaiseDataExtractedEvent(new ExtractedData(NetworkDataTypes.Customer,
                                                      customer.ExtractData(companyEprKey)));

            // export each contact for this customer
            foreach (Contact contact in customer.Contacts)
            {
                RaiseDataExtractedEvent(new ExtractedData(NetworkDataTypes.Contact,
                                                          contact.ExtractData(customerEprKey)));

                // On cancellation, contacts already raised are kept and the rest are left for the
                // next run.
                if (m_cancellationToken.IsCancellationRequested)
                {
                    return;
                }
            }
        }

        /// <summary>
        /// Extract all of the Accounts into the simple data structure.
        /// </summary>
        private List<ExtractedRecord> ExtractAccounts()
        {
            // Accounts are read in full every time. The hash comparison removes the unchanged ones
            // before they are sent.
            var mini = new MiniAccountList(false,
                                           false);

            var list = new List<ExtractedRecord>();

            foreach (var account in mini)
            {
                list.Add(((MiniAccount) account).ExtractData());
            }

            return list;
        }
        
        #region Data Retrieval from the SDK layer

        /// <summary>
        /// Both ends of the range are inclusive, so a record dated exactly on a period boundary
        /// matches both adjacent periods. The hash check stops it from being sent twice.
        /// </summary>
        private static PropertyFilterGroup CreateRangeFilter(Enum property,
                                                             DateTime from,
                                                             DateTime to)
        {
            // create a filter with data range
            return new PropertyFilterGroup
                   {
                       Combination    = PropertyFilterGroup.CombinationOperator.And,
                       Operands       =
                           {
                               new PropertyFilter(property,
                                                  PropertyFilter.ComparisonOperator.GreaterThanEqualTo,
                                                  from),
                               new PropertyFilter(property,
                                                  PropertyFilter.ComparisonOperator.LessThanEqualTo,
                                                  to),
                           }
                   };
        }


        #endregion Data Retrieval from the SDK layer

        #region Virtual Methods

        /// <summary>
        /// Raises the DataExtracted event.
        /// </summary>
        /// <param name="data"></param>
        private void RaiseDataExtractedEvent(ExtractedData data)
        {
            // Hash records must be updated first. That step both persists state and removes
            // unchanged rows, so the count check below only reflects what still needs sending.
            UpdateHashRecords(data);

            // Nothing is raised for an empty set, which covers both no data and all rows
            // unchanged.
            if (data.DataRows.Count > 0)
            {
                DataExtracted?.Invoke(this,
                                      new DataExtractedEventArgs
                                      {
                                          Data = data,
                                      });
            }
        }

        private void UpdateHashRecords(ExtractedData data)
        {
            int    newCount     = 0;
            int    updatedCount = 0;

            SageNetworkLogFile.Instance.Debug($"Updating hash records: {data}");

            var unchangedErpKeys = new List<string>();

            foreach (var record in data.DataRows)
            {
                var hash = new SageNetworkHash();

                var erpKey = record.ErpKey;

                // Hash rows are looked up by ErpKey, and keys longer than 64 characters are
                // replaced by their hash before lookup and storage. The original record.ErpKey is
                // still used further down to filter unchanged rows from the outgoing data. So a
                // 100-character key is stored hashed but matched against the outgoing rows in its
                // full form.
                if (erpKey.Length > 64)
                {
                    erpKey = HashHelper.ComputeHash(erpKey);
                }

                if (SageNetworkHash.DoesSageNetworkHashExist((ushort) data.DataType,
                                                             erpKey))
                {

                    // get the record
                    hash.Load((UInt16)data.DataType,
                              erpKey);

                    // if the revision number has changed since the last export,
                    // then we increment the synchronization status key indicating it was 
                    // created/updated in this export
                    if (hash.ReferenceRevision != record.Revision)
                    {
                        // increment revision number
                        hash.SyncStatusKey = TaskInfo.CurrentTaskId.Value;
                    }

                    string dataHash;
                    // if this is an attachment, we only want to use the revision number as that contains the date and time the file was last updated
                    // otherwise we would always export the file as the hash changes because the date/time of the file sent changes
                    if (((NetworkDataTypes)hash.DataType).IsAttachment())
                    {
                        dataHash = record.Revision.ToString();
                    }
                    else
                    {
                        dataHash = record.ComputeHash();
                    }

                    // if the data is different, then record it
                    if (hash.DataHash != dataHash)
                    {
                        hash.DataHash = dataHash;
                        ++updatedCount;
                    }
                    else
                    {
                        // The unhashed key is collected here because the removal below matches on
                        // record.ErpKey, not on the possibly hashed erpKey.
                        unchangedErpKeys.Add(record.ErpKey);
                    }
                }
                else
                {
                    // this is  a new record
                    ++newCount;

                    hash.ErpKey        = erpKey;
                    hash.ReferenceKey  = record.Key;
                    hash.SyncStatusKey = TaskInfo.CurrentTaskId.Value;
                    hash.DataHash      = record.ComputeHash();
                    hash.DataType      = (UInt16)data.DataType;
                }

                // remember the current revision number
                hash.ReferenceRevision = record.Revision;
                // The hash row is saved before the data is raised. A listener that fails after
                // this point leaves the hash already marking the record as sent, unless the
                // surrounding transaction rolls back.
                hash.Save();
            }

            // remove items from our dataset that have not changed, as they don't need to be sent to the cloud
            if (unchangedErpKeys.Count > 0)
            {
                // Unchanged rows are removed from the outgoing set in place.
                // RaiseDataExtractedEvent then sees a possibly empty DataRows list and raises
                // nothing.
                data.DataRows.RemoveAll(p => unchangedErpKeys.Contains(p.ErpKey));
            }

            SageNetworkLogFile.Instance.Debug($"Found {newCount} new records and {updatedCount} updated records");
        }

        private void ValidateCompanyConnection()
        {
            if (CompanyContext.Instance == null ||
                !CompanyContext.Instance.CompanyIsOpen)
            {
                throw new CompanyNotOpenException();
            }
        }

        #endregion

        #region Deleted Data support

        /// <summary>
        /// Check for records that have been removed from underlying database.
        /// Raises DataExtractedEvent with deleted records.
        /// </summary>
        private void DetectDeletedData()
        {
            if (m_cancellationToken.IsCancellationRequested)
            {
                return;
            }

            SageNetworkLogFile.Instance.Debug("Detecting deleted records");

            // One hash object is reused, and each Load replaces its contents before the row is
            // saved.
            var hash = new SageNetworkHash();

            // only look for deletion of types with specific actions
            foreach (var type in s_OnMatchActionSupportedTypesList)
            {
                // The filter is rebuilt for each type so operands do not pile up across
                // iterations.
                var filter = new PropertyFilterGroup();
                filter.Operands.Add(new PropertyFilter(PropertyEnums.SageNetworkHashProperty.ReferenceDeleted,
                                                       PropertyFilter.ComparisonOperator.EqualTo,
                                                       false));

                // collect all keys that have been deleted from the underlying layer
                var deletedKeys = KeyLoader.LoadDeletedKeys(type,
                                                            filter);

                var deletedRecords = new List<ExtractedRecord>();

                // for each key create an 'deleted' record so it may be removed at destination
                foreach (var deletedKey in deletedKeys)
                {
                    hash.Load(deletedKey);

                    // create an extract that points to the hash table.
                    deletedRecords.Add(hash.CreateDeletionRecord());

                    // Deletion records need a task id to stamp SyncStatusKey. The check sits after
                    // CreateDeletionRecord, so the hash was loaded but not yet changed when the
                    // exception is thrown.
                    if (TaskInfo.CurrentTaskId == null)
                    {
                        throw new NetworkConnectorException("Delete detected without current export task.");
                    }

                    // flag the hash as deleted so that this record can be removed during a change.
                    hash.SyncStatusKey = TaskInfo.CurrentTaskId.Value;
                    // Marking the row deleted keeps it out of the next LoadDeletedKeys call,
                    // because the filter above asks only for ReferenceDeleted == false.
                    hash.ReferenceDeleted = true;
                    hash.Save();

                    if (m_cancellationToken.IsCancellationRequested)
                    {
                        break;
                    }
                }

                if (deletedRecords.Count > 0)
                {
                    // Deletion records go through the same hash update as ordinary data, so they
                    // are also subject to the unchanged-row removal.
                    RaiseDataExtractedEvent(new ExtractedData(type,
                                                              deletedRecords));
                }

                if (m_cancellationToken.IsCancellationRequested)
                {
                    break;
                }
            }
        }

        #endregion

        /// <summary>
        /// Exceptions are excpected to be handled by managed code.
        /// This is the last catch before they go into the unmanaged code.
        /// </summary>
        /// <param name="action"></param>
        internal static void ExceptionFilter(Action action)
        {
            // Every public entry point runs through this filter, so callers only ever see
            // DataExtractionException, BackingDatFileNotFound, or an exception already wrapped as
            // DataExtractionException.
            try
            {
                action();
            }
            catch (DataExtractionException)           // rethrow already wrapped exceptions
            {
                throw;
            }
            catch (Exception ex)
            {
                Exception rethrowException;

                // This exception is recognised by its message text, so a change in the underlying
                // error wording sends it to the generic wrapper instead.
                if (ex.Message.Contains("cannot find the specified file(Btrieve Error 12)")) // backing.dat not found (page 00000000).  page type 2 expected
                {
                    rethrowException = new BackingDatFileNotFound(ex);
                }
                else
                {
                    rethrowException = new DataExtractionException("An unexpected error has occurred",
                                                                   ex);
                }

                throw rethrowException;
            }
        }

        #region Special handling for Detail records

        /// <summary>
        /// This handles the detail deletion.
        /// 
        /// E/Pro wrapper entity managers (FSBuddyExtractInterface) currently only delete transaction headers, since they are constructed at the database
        /// level as being multi line entities ".
        /// This work is supposed to be part of FS Buddy. it *may* need to be optimized in the future.
        /// </summary>
        /// <param name="dataType">The data type.</param>
        /// <param name="key">The key.</param>
        private void DeleteServerRecordsForTransaction(NetworkDataTypes dataType,
                                                       Guid key)
        {
            DeleteServerRecords(dataType,
                                new List<System.Guid> { key });

            // Deleting a header alone would leave its lines on the server. The lines are found by
            // loading the transaction and matching their GUIDs against the stored hash
            // ReferenceKey.
            switch (dataType)
            {
                case NetworkDataTypes.AR_Invoice:
                    var invoice = new SalesInvoice();
                    // This needs the transaction to still exist locally. It is only called from
                    // the overflow paths, where the record was just loaded.
                    invoice.Load(key);
                    DeleteServerRecords(NetworkDataTypes.AR_Invoice_Line,
                                        invoice.SalesInvoiceDetails.Select(p => p.GUID).ToList());
                    break;
                case NetworkDataTypes.AR_Credit_Memo:
                    var creditMemo = new CustomerCreditMemo();
                    creditMemo.Load(key);
                    DeleteServerRecords(NetworkDataTypes.AR_Credit_Memo_Applied,
                                        creditMemo.CreditMemoDetails.Select(p => p.GUID).ToList());
                    break;
                case NetworkDataTypes.AR_Payment:
                    var receipt = new CashReceipt();
                    receipt.Load(key);
                    DeleteServerRecords(NetworkDataTypes.AR_Payment_Applied,
                                        receipt.CashReceiptDetails.Select(p => p.GUID).ToList());
                    break;
            }
        }

        private void DeleteServerRecords(NetworkDataTypes dataType,
                                         List<Guid> keys)
        {
            var filter = new PropertyFilterGroup();

            filter.Combination = PropertyFilterGroup.CombinationOperator.And;

            // Hashes are matched by data type and reference key, so a line GUID only deletes
            // hashes stored under this line type.
            filter.Operands.Add(new PropertyFilter(PropertyEnums.SageNetworkHashProperty.DataType,
                                                   PropertyFilter.ComparisonOperator.EqualTo,
                                                   (UInt32)dataType));
            filter.Operands.Add(new PropertyFilter(PropertyEnums.SageNetworkHashProperty.ReferenceKey,
                                                   PropertyFilter.ComparisonOperator.In,
                                                   keys));

            var hashList = new SageNetworkHashList(false,
                                                   false);

            hashList.Load(filter);

            // One deletion event is raised per stored hash. Keys that were never exported have no
            // hash and produce nothing.
            foreach (SageNetworkHash hash in hashList)
            {
                RaiseDataExtractedEvent(new ExtractedData(dataType,
                                            hash.CreateDeletionRecord()));
            }
        }

        #endregion
    }
}
