using System;
using System.Collections.Generic;
using System.Text;
using System.Data;
using Sage.Zenvato.BusinessLogic;
using Sage.Zenvato.BusinessLogic.Collections;
using Sage.Zenvato.Common;
using Sage.Zenvato.DataTypes;
using Sage.DALRONO.RALNONO.Framework.Common;
using static Sage.DALRONO.RALNONO.Framework.Common.LogFile;
using Sage.DALRONO.RALNONO.Import.Intuit.QuickBooks;
using Sage.DALRONO.RALNONO.Import.Intuit.QuickBooks.Schema;

namespace Sage.Zenvato.Import.QuickBooks.BusinessLogic
{
    /// <summary>
    /// Converts exported sales order documents and their linked detail lines into sales orders,
    /// keyed by document key for later lookup, and saves those that have a customer and pass
    /// validation.
    /// </summary>
    public class SalesOrderAdapter : TransactionImportAdapter
    {
        #region Members

        // fields
        private Dictionary<int, SalesOrder> m_transactionObjectHashtable;

        // entity lists //
        private SalesOrderList m_salesOrderList;

        // typed datasets //
        private SalesOrderDataSet m_salesOrderTypedDataSet;
        private SalesOrderDataSet.TranDocsDataTable m_salesOrderTranDocsTable;
        private SalesOrderDataSet.TranLinesDataTable m_salesOrderTranLinesTable;

        #endregion

        #region Construction

        /// <summary>
        /// Default class constructor
        /// </summary>
        public SalesOrderAdapter()
        {
            // Filled by MapData for every document, including those later rejected, so the key
            // mapping can hold orders that never reach the saved list.
            m_transactionObjectHashtable = new Dictionary<int, SalesOrder>();
        }

        #endregion

        #region Properties

        /// <summary>
        /// Overrides base class property.
        /// Returns the name of this entity to display in the import progress dialog.
        /// </summary>
        public override string ProgressName
        {
            get { return ResourceManager.Instance.GetString("Conversion.QuickBooks.SalesOrder.ProgressText"); }
        }

        /// <summary>
        /// Overrides base class property.
        /// Returns the transaction name.
        /// </summary>
        public override string TransactionTypeName
        {
            get { return ResourceManager.Instance.GetString("Conversion.QuickBooks.SalesOrder.TransactionTypeName"); }
        }

        /// <summary>
        /// Overrides base class property.
        /// Returns the total number of transactions contained in the set of documents for this transaction.
        /// </summary>
        protected override int TransactionCount
        {
            get { return m_salesOrderTranDocsTable.Count; }
        }

        /// <summary>
        /// Overrides base class property.
        /// Returns a list of entities (by name) that must be imported prior
        /// to importing this entity.
        /// </summary>
        public override List<QuickBooksEntities> Dependencies
        {
            get
            {
                // Built once and cached, so the dependency order is fixed for the life of the
                // adapter.
                if (m_dependencies == null)
                {
                    m_dependencies = new List<QuickBooksEntities>();
                    m_dependencies.Add(QuickBooksEntities.SalesOrder);
                    m_dependencies.Add(QuickBooksEntities.PaymentTerms);
                    m_dependencies.Add(QuickBooksEntities.CustomerMessage);
                    m_dependencies.Add(QuickBooksEntities.ShipVia);
                    m_dependencies.Add(QuickBooksEntities.SalesTax);
                }
                return m_dependencies;
            }
        }

        #endregion
        #region Methods

        protected override void CreateEntityList()
        {
            m_salesOrderList = new SalesOrderList();
        }

        /// <summary>
        /// Populates the data tables in the adapter class.
        /// 
        /// This is called to extract tables used in transactions for the
        /// entity set.  This method will use the typed dataset(s) containing
        /// the entity to extract the proper tables needed for its transactions.
        /// For instance, for a transaction such as Sales Order or Purchase Order,
        /// the typed dataset would be the same as the entity's typed dataset,but
        /// there will also be other tables that will be extracted, such as:
        /// TranDocs, TranLines, TranDetails, etc.
        /// This is called only import time.
        /// </summary>
        protected override void ExtractTables(DataSet transactionDataset)
        {
            // Throws InvalidCastException if the import passes any dataset other than a
            // SalesOrderDataSet.
            m_salesOrderTypedDataSet = (SalesOrderDataSet)transactionDataset;
            m_salesOrderTranDocsTable = m_salesOrderTypedDataSet.TranDocs;
            m_salesOrderTranLinesTable = m_salesOrderTypedDataSet.TranLines;
        }

        protected override DocRowInfo GetDocRowInfo(int i)
        {
            SalesOrderDataSet.TranDocsRow row = (SalesOrderDataSet.TranDocsRow)m_salesOrderTranDocsTable.Rows[i];
            return new DocRowInfo(row.Date, row.DocumentNumber, row.Key);
        }

        /// <summary>
        /// Called as a convenience method within ImportData.
        ///
        /// This is called once per Doc and will map the Doc data.
        /// </summary>
        protected override void MapDoc(int i, params DataTable[] associatedData)
        {
            SalesOrderDataSet.TranDocsRow row = (SalesOrderDataSet.TranDocsRow)m_salesOrderTranDocsTable.Rows[i];
            // The associated tables must arrive in this fixed order: payment terms, customer
            // messages, ship methods, sales tax.
            PaymentTermsDataSet.PaymentTermsDataTable paymentTermsTable = (PaymentTermsDataSet.PaymentTermsDataTable)associatedData[0];
            CustomerMessageDataSet.CustomerMessageDataTable customerMessageTable = (CustomerMessageDataSet.CustomerMessageDataTable)associatedData[1];
            ShipViaDataSet.ShipViaDataTable shipViaTable = (ShipViaDataSet.ShipViaDataTable)associatedData[2];
            SalesTaxDataSet.SalesTaxDataTable salesTaxTable = (SalesTaxDataSet.SalesTaxDataTable)associatedData[3];
            MapData(row, paymentTermsTable, customerMessageTable, shipViaTable, salesTaxTable);
        }

        protected override void SaveEntityList()
        {
            m_salesOrderList.Save();
            // Both Add calls throw ArgumentException if a "SalesOrder" entry already exists, so
            // this must run only once per import.
            ZenvatoEntityAdapter.EntityListHash.Add("SalesOrder", m_salesOrderList);
            ZenvatoEntityAdapter.EntityKeyMappings.Add("SalesOrder", m_transactionObjectHashtable);  // store one-to-one mapping before sum up order to find Order
        }

        private void MapData(SalesOrderDataSet.TranDocsRow drDoc, PaymentTermsDataSet.PaymentTermsDataTable paymentTermsTable, CustomerMessageDataSet.CustomerMessageDataTable customerMessageTable, ShipViaDataSet.ShipViaDataTable shipViaTable, SalesTaxDataSet.SalesTaxDataTable salesTaxTable)
        {
            // create a new Zenvato sales order and set the default properties on it.
            SalesOrder order = new SalesOrder();
            order.SkipPropertyLevelValidation = true;
            // A tick count of zero marks a ship date that was never set in the export.
            DateTime epoch = new DateTime(0);

            // set the defaults
            order.LoadDefaults();
            order.JournalKey.Period = GLPeriods.Instance.GetPeriodForDate(drDoc.Date);
            order.TrxIsPosted = 0;

            // main address
            SetAddresses(order.MainAddress, drDoc.Address1, drDoc.Address2, drDoc.Address3, drDoc.Address4, drDoc.Address5, drDoc.City, drDoc.State, drDoc.PostalCode);
            // Address1 doubles as the contact name, cut to 39 characters and trimmed again because
            // the cut can leave a trailing space.
            order.MainAddress.Name = StringUtilities.Head(drDoc.Address1.Trim(), 39).Trim();

            // ship to address
            SetAddresses(order.ShipTo, drDoc.CompanyAddress1, drDoc.CompanyAddress2, drDoc.CompanyAddress3, drDoc.CompanyAddress4, drDoc.CompanyAddress5, drDoc.CompanyCity, drDoc.CompanyState, drDoc.CompanyPostalCode);
            order.ShipTo.Name = StringUtilities.Head(drDoc.CompanyAddress1.Trim(), 39).Trim();

            // common fields
            order.LedgerKey.Date = drDoc.Date;
            // Any header line marked closed sets this to 1, and the check after the line loop also
            // sets it to 1 when no detail line is open.
            order.POSOisClosed = 0;  // Hard code a value to 0 first (false), and then decide to set it to 1 (true) later
            order.Reference = ReferenceFactory.SalesOrderAndEstimateGenerator.GenerateUniqueReferenceAndLog(drDoc.DocumentNumber, drDoc.TransactionType, TransactionTypeName, drDoc.Date); // Reference requires special handling, doesn't fit in the standard MapDoc

            // terms
            DataRow[] paymentTermsRows = paymentTermsTable.Select("Key = " + drDoc.Terms);
            if (paymentTermsRows.Length > 0)
            {
                PaymentTermsDataSet.PaymentTermsRow ptRow = (PaymentTermsDataSet.PaymentTermsRow)paymentTermsRows[0];
                order.TermsDescription = StringUtilities.Head(ptRow.Name.Trim(), 39).Trim();
            }

            // customer message
            DataRow[] customerMessageRows = customerMessageTable.Select("Key = " + drDoc.CustomerMessage);
            if (customerMessageRows.Length > 0)
            {
                CustomerMessageDataSet.CustomerMessageRow cmRow = (CustomerMessageDataSet.CustomerMessageRow)customerMessageRows[0];
                order.Comment = StringUtilities.Head(cmRow.Name.Trim(), 2000).Trim();
            }
            order.PrintCommentAtEnd = 1;

            // ship via
            DataRow[] shipViaRows = shipViaTable.Select("Key = " + drDoc.ShipmentMethod);
            if (shipViaRows.Length > 0)
            {
                ShipViaDataSet.ShipViaRow svRow = (ShipViaDataSet.ShipViaRow)shipViaRows[0];
                order.ShipVia = StringUtilities.Head(svRow.Name.Trim(), 20).Trim();
            }

            // A null result leaves the employee record number at its default.
            Employee employee = GetEmployeeForKey(drDoc.SalesRepKey);
            if (employee != null)
            {
                order.EmpRecordNumber = employee.RecordNumber;
            }

            // Tail keeps the last 20 characters, so a longer number keeps its ending rather than
            // its start.
            order.CustomerInvoiceNo = StringUtilities.Tail(drDoc.DocumentNumber2.Trim(), 20).Trim();
            order.Comment2 = StringUtilities.Head(drDoc.Memo.Trim(), 2000).Trim();

            // A ship date earlier than the order date is raised to the order date and logged; an
            // unset ship date is copied through unchanged.
            if (drDoc.ShipDate != epoch)
            {
                if (drDoc.ShipDate < drDoc.Date)
                {
                    order.ShipByDate = drDoc.Date;

                    // Log that the ship date
                    // is less than the Transaction's Date (Processing the Transaction "{0}",Customer ID {1},{2}, {3}.)
                    // Changing the {4} to {5} that is less than {6}.
                    string customerId = null;
                    // The customer is known only if the header line has already been mapped, so
                    // the log may show an empty customer ID.
                    if (order.LedgerKey.RecordNumber != 0)
                    {
                        Customer customer = new Customer();
                        customer.Load(order.LedgerKey.RecordNumber);
                        if (customer != null)
                        {
                            customerId = customer.ID;
                        }
                    }

                    QuickBooksConversionLogFile.Instance.WarnFormat(LogCategory.Info, string.Format(
                        ResourceManager.Instance.GetString("Conversion.QuickBooks.SalesOrder.ShipDateLTTransDate.LogInfoText"),
                        drDoc.TransactionType, customerId, order.Reference, drDoc.Date.ToShortDateString(), "Ship Date", drDoc.ShipDate, drDoc.Date.ToShortDateString()));
                }
                else
                {
                    order.ShipByDate = drDoc.ShipDate;
                }
            }
            else
            {
                order.ShipByDate = drDoc.ShipDate;
            }

            // detail lines
            // loop through all the table here, but send individual row to the mapping method

            SalesTaxCode salesTaxCode = null;
            int salesTaxAuthorityIndex = 0;

            // Detail lines form a linked list through NextTransaction, ending at key 0; a key with
            // no matching row logs an error and stops the walk.
            int j = drDoc.FirstTransaction;
            bool transactionLinesOpen = false;  // set to true if any detail line is open
            while (j != 0)
            {
                DataRow[] rows = m_salesOrderTranLinesTable.Select("Key = " + j);
                if (rows.Length > 0)
                {
                    SalesOrderDataSet.TranLinesRow row = (SalesOrderDataSet.TranLinesRow)rows[0];

                    SalesOrderDetail sd = new SalesOrderDetail();
                    sd.SkipPropertyLevelValidation = true;

                    sd.LoadDefaults();
                    sd.RowDate = row.Date;
                    sd.GLAcntNumber = GetAccountRecordNumberForKey((int)row.Account, DefaultQBAccountNumbers.Instance.ReceivablesAccountNumber);
                    // A "T" line is the order header; it resets the tax group state so later
                    // vendor lines take authorities from this order's own tax code.
                    if (row.DocumentMain == "T")
                    {
                        salesTaxCode = null;  // reset the tax group so that the following lines look up their sales tax authorities from this transaction's SalesTaxCode
                        salesTaxAuthorityIndex = 0;

                        if (row.EntityType == "CustJob")
                        {
                            // A zero record number here leads to the order being logged as not
                            // mapped at the end instead of saved.
                            order.LedgerKey.RecordNumber = GetCustomerRecordNumberForKey((int)row.Entity);
                        }
                        order.MainAmount = row.Amount;
                        order.GLAcntNumber = sd.GLAcntNumber;
                        if (row.IsClosed == "T")
                        {
                            order.POSOisClosed = 1;
                        }
                    }
                    else  // taxrate T vs. F - the main details of the transaction line vs. sub data rows for a line (other stuff)
                    {
                        sd.DistNumber = row.Line;
                        if (order.LastUsedDistNumber < sd.DistNumber)
                        {
                            order.LastUsedDistNumber = sd.DistNumber;
                        }
                        if (row.IsClosed != "T")
                        {
                            // Example: ItemCount 0 with Amount 25.00 counts as 1 ordered, so the
                            // line stays open until one unit is invoiced.
                            decimal qbOrderedCount = Math.Abs(row.ItemCount);

                            // special-case: if no sales order quantity was given, but the amount was given, use that as a single quantity for the order
                            if (qbOrderedCount.Equals(0m))
                            {
                                decimal rowAmount = row.Amount;
                                if (!rowAmount.Equals(0m))
                                {
                                    qbOrderedCount = 1m;
                                }
                            }

                            // ignore calculated tax and detail lines that don't explicitly reference a detail line that they're associated with, 
                            // since there is no way of creating a reference number for a line when that line is referenced by the associated tax or LinkTxn line, 
                            // and the correct association can't be guaranteed anyway if lines were performed out of order.  It shouldn't matter that they're not
                            // marked as complete, since the tax is recalculated on Save and the parent order is marked as CLOSED when all other lines are CLOSED.
                            if ((row.ItemType != "TaxGroup")
                                && (row.ItemType != "TaxItem")
                                && (row.InvoicedCount < qbOrderedCount))
                            {
                                transactionLinesOpen = true;
                            }
                        }
                    }

                    sd.RowNumber = row.Line;

                    if (row.EntityType == "CustJob")
                    {
                        Job job = GetJobForKey((int)row.Entity);
                        if (job != null)
                        {
                            sd.JobRecordNumber = job.RecordNumber;
                        }
                    }
                    // A tax group line sets the order's tax code but never adds a detail row, yet
                    // it is still logged below.
                    if ((row.ItemType == "TaxGroup") && (row.EntityType == "CustJob"))
                    {
                        salesTaxCode = GetSalesTaxCodeForKey((int)row.Item);
                        if (salesTaxCode != null)
                        {
                            order.SalesTaxCode = salesTaxCode.ID;
                            sd.TaxAuthorityCode = salesTaxCode.ID;
                            sd.RowType = JrnlRowType.SalesTax;
                        }
                    }
                    else if (row.Account != 0)    // only save the detail row if the line references a valid account
                    {
                        if (row.ItemType == "TaxItem")
                        {
                            // handle the case where the lines were added in the order "Tax, TaxGroup, subroows"
                            // as could be the case if Terms Overdue / (Suppress Calculation on) was clicked
                            if (TransactionHasTaxGroupLineItem(drDoc.Key))
                            {
                                j = row.NextTransaction;
                                continue;
                            }

                            SalesTaxAuthority sta = GetSalesTaxAuthorityForKey((int)row.Item);
                            if (sta != null)
                            {
                                order.SalesTaxCode = sta.GetSalesTaxCodeID(true);
                                sd.TaxAuthorityCode = sta.ID;
                                sd.RowType = JrnlRowType.SalesTax;
                            }
                        }
                        else if (row.EntityType == "Vendor")
                        {
                            // need to handle the cases where vendors with no tax code are taxable
                            // for these cases, lookup the vendor's authority list
                            if (salesTaxCode != null)
                            {
                                // Takes the code's authorities in line order; more vendor lines
                                // than authorities in the code throws.
                                sd.TaxAuthorityCode = salesTaxCode.SalesTaxAuthorities[salesTaxAuthorityIndex++];
                                sd.RowType = JrnlRowType.SalesTax;
                            }
                            else
                            {
                                QuickBooksConversionLogFile.Instance.WarnFormat(LogCategory.Info,
                                    string.Format(ResourceManager.Instance.GetString("Conversion.QuickBooks.SalesOrder.MapSalesTaxRow.LookupTaxAuthDesc.LogInfoText"), j, row.Memo));

                                string desc = StringUtilities.Head(row.Memo.Trim(), 30);
                                try
                                {
                                    // this will throw and keep the line as a taxgroup if the description doesn't exist as a tax authority
                                    SalesTaxAuthority sta = ZenvatoEntityAdapter.SalesTaxAuthorityDescriptionDictionary[desc];
                                    order.SalesTaxCode = sta.GetSalesTaxCodeID(true);
                                    sd.TaxAuthorityCode = sta.ID;
                                    sd.RowType = JrnlRowType.SalesTax;
                                }
                                catch (KeyNotFoundException) { }
                            }
                        }
                        else
                        {
                            // only apply item information to non-tax detail lines
                            InventoryItem inventoryItem = GetInventoryItemForKey((int)row.Item);
                            if (inventoryItem != null)
                            {
                                sd.ItemRecordNumber = inventoryItem.RecordNumber;
                            }
                            // The quantity is always set, even when it is zero.
                            sd.Quantity = sd.StockingQuantity = Math.Abs(row.ItemCount); // always save a quantity to match the long-standing behavior of QuickBooks that Ordered Count equals Invoiced Count on lines with Item, regardless of whether the QuickBooks transaction has a non-zero ItemCount

                            string unitPrice = row.UnitPrice;
                            // A non-empty price that is not numeric once "%" is removed makes
                            // Convert.ToDecimal throw and ends the mapping of this order.
                            if (unitPrice != string.Empty)
                            {
                                unitPrice = unitPrice.Replace("%", string.Empty);   // can have percent amounts added to Item Rate.. Have to trim them off because % isn't a valid character in a decimal
                                sd.UnitPrice = sd.StockingUnitPrice = Convert.ToDecimal(unitPrice);
                            }

                            // setting sales tax type
                            DataRow[] salesTaxRows = salesTaxTable.Select("Key = " + row.SalesTaxKey);
                            if (salesTaxRows.Length > 0)
                            {
                                SalesTaxDataSet.SalesTaxRow stRow = (SalesTaxDataSet.SalesTaxRow)salesTaxRows[0];
                                if (stRow.Taxable == "T")
                                {
                                    sd.SalesTaxType = (uint)Sage.Zenvato.DataTypes.SalesTaxType.Taxable;
                                }
                                else
                                {
                                    sd.SalesTaxType = (uint)Sage.Zenvato.DataTypes.SalesTaxType.NonTaxable;
                                }
                            }
                        }

                        sd.RowDescription = StringUtilities.Head(row.Memo.Trim(), 160).Trim();
                        sd.Amount = row.Amount;
                        order.SalesOrderDetails.Add(sd);
                    }
                    // Logged for every line that was found, whether or not it was added to the
                    // order.
                    QuickBooksConversionLogFile.Instance.InfoFormat(LogCategory.Info,
                        string.Format(ResourceManager.Instance.GetString("Conversion.QuickBooks.SalesOrder.DetailRow.LogInfoText"), row.Key, sd.RowNumber, sd.ItemRecordNumber, sd.GLAcntNumber, row.Amount, sd.Amount));
                    j = row.NextTransaction;
                }
                else
                {
                    QuickBooksConversionLogFile.Instance.ErrorFormat(LogCategory.Info, ResourceManager.Instance.GetString("Conversion.QuickBooks.SalesOrder.DetailRowNotMapped.LogErrorText"), j);
                    break;
                }
            }


            // mark the order as closed when none of its detail lines is open
            if (!transactionLinesOpen)
            {
                order.POSOisClosed = 1;
            }


            // Key the order so that it can be Summed up with its detail rows to become a Sales Order
            m_transactionObjectHashtable.Add(drDoc.Key, order);


            if (order.LedgerKey.RecordNumber != 0)
            {
                
                // Strings are truncated before validation so that over-long fields do not cause
                // the order to be rejected.
                ZenvatoEntityAdapter.TruncateStringProperties(order);
                if (ValidateTransaction(order))
                {
                    QuickBooksConversionLogFile.Instance.InfoFormat(LogCategory.Info,
                        string.Format(ResourceManager.Instance.GetString("Conversion.QuickBooks.SalesOrder.HeaderRow.LogInfoText"), drDoc.Key, order.LedgerKey.RecordNumber, order.GLAcntNumber, order.MainAmount));

                    m_salesOrderList.Add(order);
                }
            }
            else
            {
                QuickBooksConversionLogFile.Instance.ErrorFormat(LogCategory.Info, ResourceManager.Instance.GetString("Conversion.QuickBooks.SalesOrder.HeaderRowNotMapped.LogErrorText"), drDoc.Key);
            }
        }

        #endregion
    }
}
