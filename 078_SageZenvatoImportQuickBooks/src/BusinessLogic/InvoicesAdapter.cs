using System;
using System.Collections.Generic;
using Sage.Zenvato.BusinessLogic;
using Sage.Zenvato.BusinessLogic.Collections;
using Sage.Zenvato.DataTypes;
using Sage.DALRONO.RALNONO.Import.Intuit.QuickBooks;
using Sage.DALRONO.RALNONO.Import.Intuit.QuickBooks.Schema;
using System.Data;
using PT_CustomerMessageDataTable = Sage.DALRONO.RALNONO.Import.Intuit.QuickBooks.Schema.CustomerMessageDataSet.CustomerMessageDataTable;
using PT_CustomerMessageRow       = Sage.DALRONO.RALNONO.Import.Intuit.QuickBooks.Schema.CustomerMessageDataSet.CustomerMessageRow;
using PT_PaymentTermsDataTable    = Sage.DALRONO.RALNONO.Import.Intuit.QuickBooks.Schema.PaymentTermsDataSet.PaymentTermsDataTable;
using PT_PaymentTermsRow          = Sage.DALRONO.RALNONO.Import.Intuit.QuickBooks.Schema.PaymentTermsDataSet.PaymentTermsRow;
using PT_SalesTaxDataTable        = Sage.DALRONO.RALNONO.Import.Intuit.QuickBooks.Schema.SalesTaxDataSet.SalesTaxDataTable;
using PT_SalesTaxRow              = Sage.DALRONO.RALNONO.Import.Intuit.QuickBooks.Schema.SalesTaxDataSet.SalesTaxRow;
using PT_ShipViaDataTable         = Sage.DALRONO.RALNONO.Import.Intuit.QuickBooks.Schema.ShipViaDataSet.ShipViaDataTable;
using PT_ShipViaRow               = Sage.DALRONO.RALNONO.Import.Intuit.QuickBooks.Schema.ShipViaDataSet.ShipViaRow;
using QBQuickBooksEntities = Sage.DALRONO.RALNONO.Import.Intuit.QuickBooks.QuickBooksEntities;
using StringUtilities = Sage.DALRONO.RALNONO.Import.Intuit.QuickBooks.StringUtilities;
using SortTransactionDetailByRowNumberAndSalesTax = Sage.Zenvato.Import.QuickBooks.BusinessLogic.TransactionImportAdapter.SortTransactionDetailByRowNumberAndSalesTax;


namespace Sage.Zenvato.Import.QuickBooks.BusinessLogic
{
    /// <summary>
    /// Maps QuickBooks invoice documents to SalesInvoice entities. The split overrides move
    /// deferred lines onto additional invoices tied to sales orders.
    /// </summary>
    public class InvoicesAdapter : TransactionImportAdapter
    {
        // Track order relationships
        private List<SalesInvoice> m_keySalesInvoiceList;
        /// <summary>
        /// Maps each QuickBooks document key to every invoice kept for it: the base invoice and any
        /// split invoices.
        /// </summary>
        private Dictionary<int, List<SalesInvoice>> m_keyToSalesInvoiceListDictionary;
        private SalesInvoiceList m_salesInvoiceList;
        /// <summary>
        /// This is reset to 0 for each document and read by the row mappers as the next detail row
        /// number.
        /// </summary>
        private uint m_rowNum;
        private InvoicesDataSet m_invociesTypedDataSet;
        private InvoicesDataSet.TranDocsDataTable m_invociesTranDocsTable;
        private InvoicesDataSet.TranLinesDataTable m_invociesTranLinesTable;

        // ================
        // === METHODS ====
        // ================
        #region InvoicesAdapter Methods

        public InvoicesAdapter()
        {
            m_keyToSalesInvoiceListDictionary = new Dictionary<int, List<SalesInvoice>>();
        }

        #endregion

        // =================
        // === PROPERTY ====
        // =================
        #region InvoicesAdapter Properties

        public override string ProgressName
        {
            get { return Sage.Zenvato.Common.ResourceManager.Instance.GetString("Conversion.QuickBooks.Invoice.ProgressText"); }
        }

        public override string TransactionTypeName
        {
            get { return Sage.Zenvato.Common.ResourceManager.Instance.GetString("Conversion.QuickBooks.Invoice.TransactionTypeName"); }
        }

        protected override int TransactionCount
        {
            // This is valid only after ExtractTables has run.
            get { return m_invociesTranDocsTable.Count; }        
        }

        public override List<QBQuickBooksEntities> Dependencies
        {
            get
            {
                // The list is built once and reused by later calls.
                if (m_dependencies == null)
                {
                    m_dependencies = new List<QBQuickBooksEntities>();
                    m_dependencies.Add(QBQuickBooksEntities.Invoices);
                    m_dependencies.Add(QBQuickBooksEntities.ShipVia);
                    m_dependencies.Add(QBQuickBooksEntities.PaymentTerms);
                    m_dependencies.Add(QBQuickBooksEntities.CustomerMessage);
                    m_dependencies.Add(QBQuickBooksEntities.SalesTax);
                }
                return m_dependencies;
            }
        }

        #endregion

        // ==================================
        // === GENERIC ADAPTER OPERATIONS ===
        // ==================================
        #region Invoices Generic Adapter Operations

        #region Create Entity List Implementation

            protected override void CreateEntityList()
            {
                m_salesInvoiceList = new SalesInvoiceList();
            }

        #endregion

        #region ExtractTables Implementation

            protected override void ExtractTables(DataSet transactionDataset)
            {
                // Map out the local tables being used for the import
                m_invociesTypedDataSet = (InvoicesDataSet)transactionDataset;
                m_invociesTranDocsTable = m_invociesTypedDataSet.TranDocs;
                m_invociesTranLinesTable = m_invociesTypedDataSet.TranLines;
            }

        #endregion
        
        #region GetDocRowInfo Implementation

            protected override DocRowInfo GetDocRowInfo(int i)
            {
                InvoicesDataSet.TranDocsRow row = (InvoicesDataSet.TranDocsRow)m_invociesTranDocsTable.Rows[i];

                return new DocRowInfo(row.Date, row.DocumentNumber, row.Key);
            }

        #endregion

        #region MapDoc Implementation

            protected override void MapDoc(int i, params DataTable[] associatedData)
            {
                // Get the document row
                InvoicesDataSet.TranDocsRow DocRow = (InvoicesDataSet.TranDocsRow)m_invociesTranDocsTable.Rows[i];

                // Get the associated data
                PT_ShipViaDataTable shipVia = (PT_ShipViaDataTable)associatedData[0];
                // associatedData is read by position in the order ShipVia, PaymentTerms,
                // CustomerMessage, SalesTax, the same order these follow Invoices in Dependencies.
                PT_PaymentTermsDataTable paymentTerm = (PT_PaymentTermsDataTable)associatedData[1];
                PT_CustomerMessageDataTable customerMessagae = (PT_CustomerMessageDataTable)associatedData[2];
                PT_SalesTaxDataTable salesTax = (PT_SalesTaxDataTable)associatedData[3];

                // Map the document
                MapData(DocRow, shipVia, paymentTerm, customerMessagae, salesTax);
            }

        #endregion

        #region SaveEntityList Implementation

            protected override void SaveEntityList()
            {
                // Both registrations use the fixed key "Invoices" and happen before Save is
                // called.
                ZenvatoEntityAdapter.EntityListHash.Add("Invoices", m_salesInvoiceList);
                ZenvatoEntityAdapter.EntityKeyMappings.Add("Invoices", m_keyToSalesInvoiceListDictionary);

                m_salesInvoiceList.Save();
            }

        #endregion

        #endregion
        
        // =======================================
        // === INVOICE SPECIFIC TRANSLATION METHODS ===
        // =======================================
        // Overridable methods in this section are specific to the underlying
        // QuickBooks transaction being translated. These methods are called
        // from the common transaction handling code framework in MapData.
        #region MV Specific Translation Methods

        private void MapData(
            InvoicesDataSet.TranDocsRow drDoc,
            PT_ShipViaDataTable shipViaTable,
            PT_PaymentTermsDataTable paymentTermsTable,
            PT_CustomerMessageDataTable customerMessageTable,
            PT_SalesTaxDataTable salesTaxTable)
        {
            DistToQBTransRow.Clear();
            // This is a fresh list for each document. AddSplitInvoice appends split invoices to
            // it, so it has to exist before deferred lines are processed.
            m_keySalesInvoiceList = new List<SalesInvoice>();

            // Create an entity to load with QuickBooks Invoice data
            SalesInvoice salesInvoice = new SalesInvoice();
            salesInvoice.SkipPropertyLevelValidation = true;
            salesInvoice.LoadDefaults();

            // Track the row number of translated transaction detail lines
            m_rowNum = 0;

            salesInvoice.JournalKey.Period = GLPeriods.Instance.GetPeriodForDate(drDoc.Date);
            salesInvoice.TrxIsPosted = 0;

            // Copy information from the Invoice daaset row to transaction header information
            MapInvoiceHeader(drDoc, salesInvoice, shipViaTable, paymentTermsTable, customerMessagae: customerMessageTable);

            // Determine the order keys for the current transaction based on the transaction key and type
            DetermineRelatedOrderKeys(drDoc.Key, drDoc.TransactionType);

            // This reads the order keys determined just above, so the two calls must stay in this
            // order.
            SalesOrder pt_SalesOrder = GetNextSalesOrder();
            if (pt_SalesOrder != null)
            {
                salesInvoice.INV_POSOOrderNumber = pt_SalesOrder.Reference;
            }

            // Start off parsing the first row, which includes the first line, then go onto to the rest of the lines
            SalesTaxCode                salesTaxCode = null;
            // These two are passed by reference into MapSalesTaxRow, so the tax code and authority
            // index carry over from one line to the next within this document.
            int                         salesTaxAuthorityRowNumber = 0;

            int currentTransactionKey = drDoc.FirstTransaction;

            // Detail lines form a chain. Each line names the key of the next one, and a key of 0
            // ends the chain. When a key has no line, an error is logged and the rest of the chain
            // is dropped.
            while (currentTransactionKey != 0)
            {
                // Find the next line
                DataRow[] drLines = m_invociesTranLinesTable.Select("Key = " + currentTransactionKey.ToString());

                // Try to find the line
                if (drLines.Length > 0)
                {
                    // Copy the information from the quickbooks dataset Invoice row to the transaction detail line
                    InvoicesDataSet.TranLinesRow qbLine = (InvoicesDataSet.TranLinesRow)drLines[0];
                    SalesInvoiceDetail salesInvoiceDetail = new SalesInvoiceDetail();
                    salesInvoiceDetail.SkipPropertyLevelValidation = true;
                    salesInvoiceDetail.LoadDefaults();

                    // The document-main line feeds both places. It is added as a Normal detail
                    // row, and MapRowZero then copies its account, amount and due date to the
                    // header.
                    if (qbLine.DocumentMain == "T")
                    {
                        // Normal journal row type
                        JrnlRowType journalRowType = JrnlRowType.Normal;

                        MapLedgerKey(qbLine, salesInvoice);

                        MapNormalRow(qbLine, salesInvoiceDetail, salesOrder: pt_SalesOrder, salesInvoice, salesTaxTable, journalRowType);

                        currentTransactionKey = MapRowZero(qbLine, salesInvoice);
                    }
                    else
                    {
                        // Some transactions in QuickBooks data carry both a Tax Group and a Tax Item at the same time.

                        if (qbLine.Account == 0)
                        {
                            if (qbLine.ItemType == "TaxGroup")
                            {
                                MapSalesTaxRow(qbLine, salesInvoiceDetail, salesInvoice,
                                             ref salesTaxCode, ref salesTaxAuthorityRowNumber);

                                currentTransactionKey = qbLine.NextTransaction;
                            }
                            else
                            {
                                // It should never come in here, if happens the line will be skipped.
                                currentTransactionKey = qbLine.NextTransaction;
                                continue;
                            }
                        }
                        else if (qbLine.ItemType == "TaxItem" || qbLine.EntityType == "Vendor")
                        {
                            // If the transaction has Tax Detail Lines add Taxes to those lines and do not create lines for them.
                            if (TransactionHasTaxGroupLineItem(drDoc.Key))
                            {
                                currentTransactionKey = qbLine.NextTransaction;
                                continue;
                            }
                            else
                            {
                                // Tax item lines mapped on their own get distribution number 0,
                                // and LastUsedDistNumber is left unchanged.
                                salesInvoiceDetail.DistNumber = 0;

                                currentTransactionKey = MapSalesTaxRow(qbLine, salesInvoiceDetail, salesInvoice,
                                             ref salesTaxCode, ref salesTaxAuthorityRowNumber);
                            }
                        }
                        else
                        {
                            salesInvoiceDetail.DistNumber = qbLine.Line;
                            if (salesInvoice.LastUsedDistNumber < salesInvoiceDetail.DistNumber)
                            {
                                salesInvoice.LastUsedDistNumber = salesInvoiceDetail.DistNumber;
                            }

                            // Tracked inventory - should be either an asset or cost of good sold row
                            currentTransactionKey = MapTrackedInventory(qbLine, salesInvoiceDetail, salesInvoice, salesOrder: pt_SalesOrder,
                                salesTaxTable);
                        }

                    }

                    // Increment the row number
                    m_rowNum++;
                    // m_rowNum is incremented after mapping, so the first mapped line gets row
                    // number 0. Lines skipped with continue do not use up a number.
                    if (AssignToOrderAndCheckForDeferral(drDoc.Key, drDoc.TransactionType, (int)qbLine.Line, salesInvoiceDetail))
                    {
                        DeferredDetailLines.Add(salesInvoiceDetail);
                        DistToQBTransRow.Add(salesInvoiceDetail.DistNumber,
                                             qbLine.Line);
                        salesInvoice.MainAmount += salesInvoiceDetail.Amount;
                        // Detail row zero always carries the same amount as the header. Every
                        // deferred line's amount is added to both, so later splitting can shave it
                        // off both again.
                        salesInvoice.SalesInvoiceDetails[0].Amount = salesInvoice.MainAmount;
                    }
                    else
                    {
                        salesInvoice.SalesInvoiceDetails.Add(salesInvoiceDetail);
                    }
                }
                else
                {
                    // Report the detail row failure exception and force an exit from the while lopp
                    QuickBooksConversionLogFile.Instance.ErrorFormat(Sage.DALRONO.RALNONO.Framework.Common.LogFile.LogCategory.Import, Sage.Zenvato.Common.ResourceManager.Instance.GetString("Conversion.QuickBooks.Invoice.DetailRowNotMapped.LogErrorText"), currentTransactionKey);

                    // Break out of the parse
                    break;
                }
            }

            // Create empty rows for Sales Tax Authorities in this transaction 
            CreateEmptySalesTaxDistributions(salesInvoice);

            // This must run after CreateEmptySalesTaxDistributions, so that the rows it appends
            // are sorted to the bottom and given contiguous row numbers too.
            RenumberSalesTaxDisbtributions(salesInvoice);

            // Save off the invoice object
            if (salesInvoice.LedgerKey.RecordNumber != 0)
            {
                ZenvatoEntityAdapter.TruncateStringProperties(salesInvoice);

                if (ValidateTransaction(salesInvoice))
                {
                    // Log the header information
                    QuickBooksConversionLogFile.Instance.InfoFormat(Sage.DALRONO.RALNONO.Framework.Common.LogFile.LogCategory.Import, Sage.Zenvato.Common.ResourceManager.Instance.GetString("Conversion.QuickBooks.Invoice.HeaderRow.LogInfoText"), drDoc.Key, salesInvoice.LedgerKey.RecordNumber, salesInvoice.GLAcntNumber, salesInvoice.MainAmount);

                    m_salesInvoiceList.Add(salesInvoice);
                    m_keySalesInvoiceList.Add(salesInvoice);
                    // Every saved invoice starts with 0.00 applied. Adding the same invoice twice
                    // would throw.
                    ZenvatoEntityAdapter.InvoiceCreditAndPaymentsDictionary.Add(salesInvoice, 0.00M);
                }
                else
                {
                    // Clearing the deferred lines means nothing is split off an invoice that
                    // failed validation.
                    DeferredDetailLines.Clear();
                }
            }
            else
            {
                QuickBooksConversionLogFile.Instance.ErrorFormat(Sage.DALRONO.RALNONO.Framework.Common.LogFile.LogCategory.Import, Sage.Zenvato.Common.ResourceManager.Instance.GetString("Conversion.QuickBooks.Invoice.HeaderRowNotMapped.LogErrorText"), drDoc.Key);
            }
            ProcessDeferredDetailLines(drDoc.Key, drDoc.TransactionType, salesInvoice);

            // Every document key gets an entry, and the list is empty when nothing was saved.
            // Adding the same key twice throws, because it is a Dictionary.
            m_keyToSalesInvoiceListDictionary.Add(drDoc.Key, m_keySalesInvoiceList);
        }

        private void RenumberSalesTaxDisbtributions(SalesInvoice salesInvoice)
        {
            // Sort the detail rows by row number.  This is to ensure that the sales tax details appear at the bottom of 
            // the invoice.  In Zenvato even if the distribution number is set to 0, the row number is used to determine
            // where the distribution lines appear.
            salesInvoice.SalesInvoiceDetails.Sort(new SortTransactionDetailByRowNumberAndSalesTax());

            for (int i = 0; i < salesInvoice.SalesInvoiceDetails.Count; i++)
            {
                // Row numbers become the list positions after sorting. Five details get 0 to 4,
                // whatever m_rowNum had assigned.
                salesInvoice.SalesInvoiceDetails[i].RowNumber = (uint)i;
            }

        }

        private void MapLedgerKey(InvoicesDataSet.TranLinesRow drLine, SalesInvoice salesInvoice)
        {
            if (drLine.EntityType == "CustJob")
            {
                salesInvoice.LedgerKey.RecordNumber = GetCustomerRecordNumberForKey((int)drLine.Entity);
            }

            return;
        }

        private int MapRowZero(InvoicesDataSet.TranLinesRow drLine, SalesInvoice salesInvoice)
        {
            // Extract the information pertinent to a transaction detail line regardless of the row type
            salesInvoice.GLAcntNumber = GetAccountRecordNumberForKey((int)drLine.Account, DefaultQBAccountNumbers.Instance.IncomeAccountNumber);
            // The header total starts as this line's amount. Deferred lines are added on top of it
            // in MapData.
            salesInvoice.MainAmount = drLine.Amount;
            // DateTime.MinValue stands for no due date, so the default due date stays.
            if (drLine.Due != DateTime.MinValue)
            {
                salesInvoice.DateDue = drLine.Due;
            }

            return (drLine.NextTransaction);
        }

        private int MapSalesTaxRow(InvoicesDataSet.TranLinesRow drLine, SalesInvoiceDetail salesInvoiceDetail, SalesInvoice salesInvoice,
                                            ref SalesTaxCode        salesTaxCode,
                                            ref int                 salesTaxAuthorityRowNumber)
        {
            // Extract the information pertinent to a transaction detail line regardless of the row type
            salesInvoiceDetail.RowDate = drLine.Date;
            salesInvoiceDetail.RowNumber = m_rowNum;
            salesInvoiceDetail.RowType = JrnlRowType.TaxLine;

            SalesTaxAuthority salesTaxAuthority = null;

            if (drLine.ItemType == "TaxGroup" && drLine.EntityType == "CustJob")
            {
                // Assemble a taxl code for this transcation
                salesTaxCode = GetSalesTaxCodeForKey((int)drLine.Item);
                if (salesTaxCode != null)
                {
                    salesInvoice.SalesTaxCode = salesTaxCode.ID;
                }

                // If this is a Tax Group row, change the row type to normal
                salesInvoiceDetail.RowType = JrnlRowType.Normal;
                salesInvoiceDetail.DistNumber = drLine.Line;
                if (salesInvoice.LastUsedDistNumber < salesInvoiceDetail.DistNumber)
                {
                    salesInvoice.LastUsedDistNumber = salesInvoiceDetail.DistNumber;
                }
            }
            else if (drLine.ItemType == "TaxItem")
            {
                // Extract the information pertinent to a transaction detail line regardless of the row type
                salesTaxAuthority = GetSalesTaxAuthorityForKey((int)drLine.Item);
                if (salesTaxAuthority != null)
                {
                    // AddNew is true, so the call can create a tax code for this authority rather
                    // than return an empty ID.
                    salesInvoice.SalesTaxCode = salesTaxAuthority.GetSalesTaxCodeID(AddNew: true);

                    if ((salesTaxAuthority.Description != "San Thomas County - Earthquake") && (drLine.Amount != 0.0M))
                    {
                        if (salesInvoice.SalesTaxCode.Length == 0)
                        {
                        }
                    }
                    salesInvoiceDetail.TaxAuthorityCode = salesTaxAuthority.ID;
                }
            }
            else
            {
                // Try to derive a sales tax authority from the sales tax code that was encountered earlier
                if (salesTaxCode != null)
                {
                    // With no authority on the line, the authorities of the tax code seen earlier
                    // are handed out in turn. The first such line gets index 0, the next 1, and so
                    // on. The counter lives in MapData and is reset for each document.
                    salesInvoiceDetail.TaxAuthorityCode = salesTaxCode.GetTaxAuthorityCode(salesTaxAuthorityRowNumber++);
                }
                else
                {
                    // Try to locate the correct authority by exatracting the description from the line item
                    QuickBooksConversionLogFile.Instance.InfoFormat(Sage.DALRONO.RALNONO.Framework.Common.LogFile.LogCategory.Import, Sage.Zenvato.Common.ResourceManager.Instance.GetString("Conversion.QuickBooks.Invoice.MapSalesTaxRow.LookupTaxAuthDesc.LogInfoText"), drLine.Key, drLine.Memo);

                    // Authorities are looked up by the first 30 characters of the trimmed memo. If
                    // no entry matches, the line is still mapped, but without an authority code.
                    string authorityDescription = StringUtilities.Head(drLine.Memo.Trim(), 30).Trim();
                    try
                    {
                        salesTaxAuthority = ZenvatoEntityAdapter.SalesTaxAuthorityDescriptionDictionary[authorityDescription];

                        // Set the sales tax code on the invoice
                        salesInvoice.SalesTaxCode = salesTaxAuthority.GetSalesTaxCodeID(AddNew: true);

                        if ((salesTaxAuthority.Description != "San Thomas County - Earthquake") && (drLine.Amount != 0.0M))
                        {
                            if (salesInvoice.SalesTaxCode.Length == 0)
                            {
                            }
                        }

                        // Set the sales tax authority code on the detail line
                        salesInvoiceDetail.TaxAuthorityCode = salesTaxAuthority.ID;
                    }
                    catch (KeyNotFoundException)
                    {
                        // Can't really do much but pass over the line and move on
                    }
                }
            }

            // Extract more information about the sales tax authority from the tax item based on line type
            salesInvoiceDetail.GLAcntNumber = GetAccountRecordNumberForKey((int)drLine.Account, DefaultQBAccountNumbers.Instance.IncomeAccountNumber);
            // The memo is cut to 160 characters. When the authority is known, its description
            // replaces it below.
            salesInvoiceDetail.RowDescription = StringUtilities.Head(drLine.Memo.Trim(), 160).Trim();

            // If we have the sales tax authority object, set the row description to be same as what it defines for the code
            if (salesTaxAuthority != null)
                salesInvoiceDetail.RowDescription = salesTaxAuthority.Description;

            salesInvoiceDetail.Amount = drLine.Amount;

            QuickBooksConversionLogFile.Instance.InfoFormat(Sage.DALRONO.RALNONO.Framework.Common.LogFile.LogCategory.Import, Sage.Zenvato.Common.ResourceManager.Instance.GetString("Conversion.QuickBooks.Invoice.MapSalesTaxRow.LogInfoText"), drLine.Key, drLine.Date, salesInvoiceDetail.RowType, salesInvoiceDetail.RowNumber, salesInvoiceDetail.ItemRecordNumber, salesInvoiceDetail.GLAcntNumber, drLine.Amount, salesInvoiceDetail.Amount);

            return (drLine.NextTransaction);
        }

        private int MapNormalRow(InvoicesDataSet.TranLinesRow drLine, SalesInvoiceDetail salesInvoiceDetail, SalesOrder salesOrder, SalesInvoice salesInvoice,
                                 PT_SalesTaxDataTable salesTaxTable, JrnlRowType journalRowType)
        {
            // Extract the information pertinent to a transaction detail line regardless of the row type
            salesInvoiceDetail.RowDate = drLine.Date;
            salesInvoiceDetail.RowNumber = m_rowNum;
            switch (journalRowType)
            {
                case JrnlRowType.Asset:
                    salesInvoiceDetail.GLAcntNumber = GetAccountRecordNumberForKey(drLine.AccountAsset, 0);
                    salesInvoiceDetail.RowType = JrnlRowType.Asset;
                    salesInvoiceDetail.Amount = drLine.DebitCOGS;
                    break;
                case JrnlRowType.Cogs:
                    salesInvoiceDetail.GLAcntNumber = GetAccountRecordNumberForKey(drLine.AccountCOGS, 0);
                    salesInvoiceDetail.RowType = JrnlRowType.Cogs;
                    salesInvoiceDetail.Amount = drLine.DebitCOGS;
                    break;
                default:
                    salesInvoiceDetail.GLAcntNumber = GetAccountRecordNumberForKey((int)drLine.Account, DefaultQBAccountNumbers.Instance.IncomeAccountNumber);
                    salesInvoiceDetail.RowType = JrnlRowType.Normal;
                    salesInvoiceDetail.Amount = drLine.Amount;
                    break;
            }

            // An item key of 0 means the line has no inventory item.
            if (drLine.Item != 0)
            {
                InventoryItem item = GetInventoryItemForKey((int)drLine.Item);

                if (item != null)
                    salesInvoiceDetail.ItemRecordNumber = item.RecordNumber;
            }

            switch (drLine.EntityType)
            {
                case "CustJob":
                    salesInvoiceDetail.JobRecordNumber = GetJobRecordNumberForKey((int)drLine.Entity);
                    break;
                case "Vendor":
                    Vendor vendor = GetVendorForKey((int)drLine.Entity);
                    break;
            }

            salesInvoiceDetail.RowDescription = StringUtilities.Head(drLine.Memo.Trim(), 160).Trim();

            decimal qty, unitPrice;
            // This replaces the amount set in the switch above with the amount worked out from
            // count, unit price and line amount.
            salesInvoiceDetail.Amount = AssignQuantityUnitCostAndAmount(drLine.ItemCount, drLine.UnitPrice, drLine.Amount, drLine.Item, drLine.Account, out qty, out unitPrice);

            // Adjust the stocking quantity and unit price for sales related rows
            salesInvoiceDetail.Quantity = salesInvoiceDetail.StockingQuantity = -qty;
            salesInvoiceDetail.UnitPrice = salesInvoiceDetail.StockingUnitPrice = unitPrice;

            // Try to locate the sales tax type based on the sales tax for the line via the Sales Tax data set
            DataRow[] drSalesTaxRows = salesTaxTable.Select("Key = " + drLine.SalesTaxKey.ToString());
            if (drSalesTaxRows.Length > 0)
            {
                // "T" maps to tax type 0 and anything else to 1. When no tax row matches, the
                // default from LoadDefaults stays.
                if (((PT_SalesTaxRow)drSalesTaxRows[0]).Taxable == "T")
                {
                    salesInvoiceDetail.SalesTaxType = 0;
                }
                else
                {
                    salesInvoiceDetail.SalesTaxType = 1;
                }
            }

            QuickBooksConversionLogFile.Instance.InfoFormat(Sage.DALRONO.RALNONO.Framework.Common.LogFile.LogCategory.Import, Sage.Zenvato.Common.ResourceManager.Instance.GetString("Conversion.QuickBooks.Invoice.DetailRow.LogInfoText"), drLine.Key, drLine.Date.ToShortDateString(), salesInvoiceDetail.RowType, salesInvoiceDetail.RowNumber, salesInvoiceDetail.ItemRecordNumber, salesInvoiceDetail.GLAcntNumber, drLine.Amount, salesInvoiceDetail.Amount);

            return (drLine.NextTransaction);
        }

        private void MapInvoiceHeader(
            InvoicesDataSet.TranDocsRow             drDoc,
            SalesInvoice                            salesInvoice,
            PT_ShipViaDataTable                     shipViaTable,
            PT_PaymentTermsDataTable                paymentTermsTable,
            PT_CustomerMessageDataTable             customerMessagae)
        {

            // DateTime.MinValue stands for no date, so the default from LoadDefaults is kept.
            if (drDoc.ShipDate != DateTime.MinValue)
            {
                salesInvoice.ShipDate = drDoc.ShipDate;
            }

            string customerName = string.Empty;

            // Determine the customer description for this transaction - a bit of extra work needs to be done here
            DataRow[] drLines = m_invociesTranLinesTable.Select("Key = " + drDoc.FirstTransaction.ToString());

            if (drLines.Length > 0)
            {
                InvoicesDataSet.TranLinesRow drLine = (InvoicesDataSet.TranLinesRow)drLines[0];

                // The customer name is taken from the document-main first line only, and
                // MapAddress uses it to fill or drop the name line.
                if (drLine.DocumentMain == "T")
                {
                    this.MapLedgerKey(drLine, salesInvoice);

                    if (drLine.EntityType == "CustJob")
                    {
                        int customerRecordNumber = GetCustomerRecordNumberForKey((int)drLine.Entity);
                        if (customerRecordNumber != 0)
                        {
                            Customer pt_Customer = new Customer();
                            pt_Customer.Load(customerRecordNumber);
                            customerName = pt_Customer.Description.Trim();
                            // The description is cut to 30 characters. customerName keeps the full
                            // text for the address comparison.
                            salesInvoice.Description = StringUtilities.SafeSubstring(pt_Customer.Description.Trim(), 0, 30).Trim();
                        }
                    }
                }
            }

            // Transfer addresses to the invoice object
            string[] billToAddress = { drDoc.Address1, drDoc.Address2, drDoc.Address3, drDoc.Address4, drDoc.Address5 };
            MapAddress(salesInvoice.MainAddress, billToAddress, drDoc.City, drDoc.State, drDoc.PostalCode, customerName);

            string[] shipToAddress = { drDoc.CompanyAddress1, drDoc.CompanyAddress2, drDoc.CompanyAddress3, drDoc.CompanyAddress4, drDoc.CompanyAddress5 };
            MapAddress(salesInvoice.ShipTo, shipToAddress, drDoc.CompanyCity, drDoc.CompanyState, drDoc.CompanyPostalCode, customerName);

            // Next, copy attributes, including the transaction date
            salesInvoice.LedgerKey.Date = drDoc.Date;
            salesInvoice.LastActivityDate = drDoc.Date;

            // Create a reference from the document number and transaction type
            salesInvoice.Reference = ReferenceFactory.PaymentSalesInvoiceAndCreditMemoGenerator.GenerateUniqueReferenceAndLog(drDoc.DocumentNumber, drDoc.TransactionType, "Sales Invoice", drDoc.Date);

            // Copy over the Ship Via detail
            DataRow[] drShipViaRows = shipViaTable.Select("Key = " + drDoc.ShipmentMethod.ToString());
            if (drShipViaRows.Length > 0)
            {
                PT_ShipViaRow shipVia = (PT_ShipViaRow)drShipViaRows[0];
                salesInvoice.ShipVia = StringUtilities.Head(shipVia.Name.Trim(), 20).Trim();
            }

            // Extract the rest of the document level attributes
            DataRow[] drPaymentTermsRows = paymentTermsTable.Select("Key = " + drDoc.Terms.ToString());
            if (drPaymentTermsRows.Length > 0)
            {
                PT_PaymentTermsRow paymentTerms = (PT_PaymentTermsRow)drPaymentTermsRows[0];
                salesInvoice.TermsDescription = StringUtilities.Head(paymentTerms.Name.Trim(), 39).Trim();
            }

            DataRow[] drCustomerMessageRows = customerMessagae.Select("Key = " + drDoc.CustomerMessage.ToString());
            if (drCustomerMessageRows.Length > 0)
            {
                PT_CustomerMessageRow customerMessage = (PT_CustomerMessageRow)drCustomerMessageRows[0];
                salesInvoice.Comment = StringUtilities.Head(customerMessage.Name.Trim(), 2000).Trim();
            }

            salesInvoice.PrintCommentAtEnd = 1;


            Employee employee = GetEmployeeForKey(drDoc.SalesRepKey);
            if (employee != null)
            {
                salesInvoice.EmpRecordNumber = employee.RecordNumber;
            }
            // Tail keeps the last 20 characters, so a 25-character number loses its first 5.
            salesInvoice.PurchOrder = StringUtilities.Tail(drDoc.DocumentNumber2.Trim(), 20).Trim();

            // Transfer the memo to the comment 2 string
            salesInvoice.Comment2 = StringUtilities.Head(drDoc.Memo.Trim(), 2000).Trim();

            return;
        }

        private void MapAddress(NameAndAddress addressPT, string[] addressLines, string sCity, string sState, string sZip, string customerName)
        {
            string pattern = @"\d+";

            System.Collections.ArrayList addressLinesArrayList = new System.Collections.ArrayList();

            // Trim all of the strings and load the collections
            foreach (string addressLine in addressLines)
            {
                string trimmedAddressLine = addressLine.Trim();

                if (trimmedAddressLine.Length > 0)
                {
                    addressLinesArrayList.Add(trimmedAddressLine);
                }
            }

            // When every address line is blank, the target is left untouched, including city,
            // state and zip.
            if (addressLinesArrayList.Count > 0)
            {
                string addressString = string.Empty;

                bool matchFound = false;
                int matchLine = 0;
                // The first line that contains a digit is taken as the street line. Every line
                // before it is treated as part of the name.
                while ((matchFound == false) && (matchLine < addressLinesArrayList.Count))
                {
                    if (System.Text.RegularExpressions.Regex.IsMatch((string)addressLinesArrayList[matchLine], pattern))
                    {
                        matchFound = true;
                    }
                    else
                    {
                        matchLine++;
                    }
                }

                // Example with customer name "Head Office" and lines "Head Office", "Accounts
                // Dept", "12 High St", "Unit 4": Name becomes "Accounts Dept", Address1 "12 High
                // St" and Address2 "Unit 4".
                if (matchFound == true)
                {
                    // Assign the address lines that occur prior to the first line to the original name point
                    // Note that matchLine is set to the line that matched the regular expression (the line that has a number in it)
                    if (matchLine > 0)
                    {

                        for (int addressLineIndex = 0; addressLineIndex < matchLine; addressLineIndex++)
                        {
                            // The customer's own name is left out of the name built from the
                            // leading lines. If nothing else remains, the customer name is used.
                            if ((string)addressLinesArrayList[addressLineIndex] == customerName)
                                continue;
                            if (addressString.Length > 0)
                            {
                                addressString += " ";
                            }

                            addressString += addressLinesArrayList[addressLineIndex];
                        }
                    }
                    // If its equals to zero, it means that there is not any name, so put the customer name at the top.
                    if (addressString == string.Empty)
                        addressString = customerName;
                }
                else
                {
                    // There were no recognizable addresses, so stick the description into the name point position
                    // and assign the first line to the address line 1 location
                    
                    if (addressLinesArrayList.Count == 1)
                    {
                        addressString = customerName;
                        matchLine = 0;
                    }
                    else
                    {
                        addressString = (string)addressLinesArrayList[0];
                        matchLine = 1;
                    }

                }

                // Assign the name semaphore
                addressPT.Name = StringUtilities.Head(addressString, 39).Trim();

                // Assign the first address line
                addressPT.Address1 = StringUtilities.Head((string)addressLinesArrayList[matchLine], 50).Trim();

                // Assemble the rest of the items as the second address line
                System.Text.StringBuilder secondaryLine = new System.Text.StringBuilder();
                // All lines after the street line are joined with spaces into Address2 and then
                // cut to 50 characters.
                for (int addressLineIndex = matchLine + 1; addressLineIndex < addressLinesArrayList.Count; addressLineIndex++)
                {
                    secondaryLine.Append((string)addressLinesArrayList[addressLineIndex]).Append(" ");
                }
                addressPT.Address2 = StringUtilities.Head(secondaryLine.ToString().Trim(), 50).Trim();

                addressPT.City = StringUtilities.Head(sCity.Trim(), 20).Trim();
                // Only the first two characters of the state are kept.
                addressPT.State = StringUtilities.Head(sState.Trim(), 2).Trim();
                addressPT.Zip = StringUtilities.Head(sZip.Trim(), 12).Trim();
            }
        }

        private int MapTrackedInventory(InvoicesDataSet.TranLinesRow drLine, SalesInvoiceDetail salesInvoiceDetail, SalesInvoice salesInvoice,
                                        SalesOrder salesOrder,
                                        PT_SalesTaxDataTable salesTaxTable)
        {
            JrnlRowType journalRowType = JrnlRowType.Normal;

            if (drLine.EntityType == "Vendor")
            {
                journalRowType = JrnlRowType.TaxLine;
            }

            int nextTransactionKey = MapNormalRow(drLine, salesInvoiceDetail, salesOrder, salesInvoice, salesTaxTable, journalRowType);

            // When asset account, COGS account and COGS debit are all zero, the chain continues at
            // NextTransaction. Otherwise the base class works out the next key from the chain.
            if (drLine.AccountAsset == 0 && drLine.AccountCOGS == 0 && drLine.DebitCOGS == 0)
            {
                // If the asset and COGS accounts and the COGS debit are all zero, then this row is just a 'normal' row
                return (drLine.NextTransaction);
            }
            else
            {
                return (base.GetNextNormalRow(nextTransactionKey, this.m_invociesTranLinesTable));
            }
        }

        #endregion

        //**** Splitting Code ****
        #region Splitting Code

        protected override void AssignInvoiceLine(TransactionDetail line, int orderKey, int orderLine)
        {
            SalesInvoiceDetail    invoiceDetail   = (SalesInvoiceDetail)line;

            SalesOrder            order           = GetSalesOrderForKey(orderKey);
            // The detail is tied to the order's posted transaction, and orderLine is used as the
            // index within it.
            invoiceDetail.LinkToAnotherTrx      = order.PostOrder;
            invoiceDetail.LinkToAnotherTrxIndex = (uint)orderLine;
        }

        protected override Transaction CreateSplitInvoice(Transaction baseTransaction)
        {
            // Take a few attributes from from the base transaction - copy only those things relevent to the invoice
            SalesInvoice    salesInvoice        = (SalesInvoice)baseTransaction;

            // Create a new invoice that can split off into
            SalesInvoice    splitInvoice        = new SalesInvoice();
            splitInvoice.SkipPropertyLevelValidation = true;
            splitInvoice.LoadDefaults();

            // Copy over transaction level attributes from the base invoice to
            // the split invoice (APPLICABLE ONLY in ACCOUNTING)
            splitInvoice.JournalKey.Period  = salesInvoice.JournalKey.Period;
            splitInvoice.TrxIsPosted        = 0;
            splitInvoice.LedgerKey.Date     = salesInvoice.LedgerKey.Date;
            splitInvoice.LedgerKey.RecordNumber = salesInvoice.LedgerKey.RecordNumber;
            splitInvoice.DateDue                = salesInvoice.DateDue;
            splitInvoice.Description            = salesInvoice.Description;
            splitInvoice.LastActivityDate       = salesInvoice.LastActivityDate;
            splitInvoice.ShipVia                = salesInvoice.ShipVia;
            splitInvoice.Comment                = salesInvoice.Comment;
            splitInvoice.Comment2               = salesInvoice.Comment2;
            splitInvoice.PrintCommentAtEnd      = salesInvoice.PrintCommentAtEnd;
            splitInvoice.EmpRecordNumber        = salesInvoice.EmpRecordNumber;
            splitInvoice.TermsDescription       = salesInvoice.TermsDescription;
            splitInvoice.IsDropShip             = salesInvoice.IsDropShip;
            splitInvoice.MainAddress            = salesInvoice.MainAddress;
            splitInvoice.ShipTo                 = salesInvoice.ShipTo;

            splitInvoice.GLAcntNumber           = salesInvoice.GLAcntNumber;
            splitInvoice.ShipDate               = salesInvoice.ShipDate;
            splitInvoice.PurchOrder             = salesInvoice.PurchOrder;
            // The split gets a new unique reference built from the base invoice's reference.
            splitInvoice.Reference              = ReferenceFactory.PaymentSalesInvoiceAndCreditMemoGenerator.GenerateUniqueReferenceAndLog(salesInvoice.Reference, this.TransactionTypeName, "Sales Invoice", splitInvoice.LedgerKey.Date);

            SalesOrder salesOrder = GetSalesOrderForKey(this.CurrentOrderKey);

            // The split is tied to the order currently being processed, not the one found for the
            // base invoice.
            splitInvoice.INV_POSOOrderNumber    = salesOrder.Reference;

            // Zero out the split invoicess amount
            splitInvoice.MainAmount             = 0.0M;

            // Construct detail line zero based on the main transaction
            SalesInvoiceDetail skeletonSalesInvoiceDetail   = new SalesInvoiceDetail();
            skeletonSalesInvoiceDetail.SkipPropertyLevelValidation = true;
            skeletonSalesInvoiceDetail.LoadDefaults();

            skeletonSalesInvoiceDetail.RowDate              = salesInvoice.SalesInvoiceDetails[0].RowDate;
            // The skeleton copies the base invoice's row zero but starts at 0.00. AddLineToInvoice
            // then lowers it line by line.
            skeletonSalesInvoiceDetail.RowNumber            = salesInvoice.SalesInvoiceDetails[0].RowNumber; 
            skeletonSalesInvoiceDetail.RowType              = salesInvoice.SalesInvoiceDetails[0].RowType;
            skeletonSalesInvoiceDetail.GLAcntNumber         = salesInvoice.SalesInvoiceDetails[0].GLAcntNumber;
            skeletonSalesInvoiceDetail.DistNumber           = salesInvoice.SalesInvoiceDetails[0].DistNumber;
            skeletonSalesInvoiceDetail.JobRecordNumber      = salesInvoice.SalesInvoiceDetails[0].JobRecordNumber;
            skeletonSalesInvoiceDetail.ItemRecordNumber     = salesInvoice.SalesInvoiceDetails[0].ItemRecordNumber;
            skeletonSalesInvoiceDetail.RowDescription       = salesInvoice.SalesInvoiceDetails[0].RowDescription;
            skeletonSalesInvoiceDetail.Quantity             = salesInvoice.SalesInvoiceDetails[0].Quantity;
            skeletonSalesInvoiceDetail.StockingQuantity     = salesInvoice.SalesInvoiceDetails[0].StockingQuantity;
            skeletonSalesInvoiceDetail.UnitPrice            = salesInvoice.SalesInvoiceDetails[0].UnitPrice;
            skeletonSalesInvoiceDetail.StockingUnitPrice    = salesInvoice.SalesInvoiceDetails[0].StockingUnitPrice;
            skeletonSalesInvoiceDetail.ItemRecordNumber     = salesInvoice.SalesInvoiceDetails[0].ItemRecordNumber;
            skeletonSalesInvoiceDetail.SalesTaxType         = salesInvoice.SalesInvoiceDetails[0].SalesTaxType;

            // Zero out the amounts because we will add them later
            skeletonSalesInvoiceDetail.Amount               = 0.0M;

            splitInvoice.SalesInvoiceDetails.Add(skeletonSalesInvoiceDetail);

            // Return the partially constructed split invoice to the caller
            return (splitInvoice);
        }

        protected override void AddLineToInvoice(TransactionDetail line, Transaction splitInvoice)
        {
            SalesInvoice            salesInvoice = (SalesInvoice)splitInvoice;
            SalesInvoiceDetail      lineToAdd = (SalesInvoiceDetail)line;

            // Add the line to the currently constructed invoice
            salesInvoice.SalesInvoiceDetails.Add(lineToAdd);

            // Shave some value off the base (split) transaction amounts
            salesInvoice.MainAmount                 -= lineToAdd.Amount;
            // The split invoice and its row zero both start at 0.00 and drop by each added line.
            // Adding lines of 40.00 and 60.00 leaves MainAmount and row zero at -100.00.
            salesInvoice.SalesInvoiceDetails[0].Amount -= lineToAdd.Amount;

            if (salesInvoice.LastUsedDistNumber < lineToAdd.DistNumber)
            {
                salesInvoice.LastUsedDistNumber = lineToAdd.DistNumber;
            }

        }

        protected override void AddSplitInvoice(Transaction splitInvoice)
        {
            SalesInvoice localSplitInvoice = (SalesInvoice) splitInvoice;

            ZenvatoEntityAdapter.TruncateStringProperties(localSplitInvoice);

            // A split that fails validation is not added to any list.
            if (ValidateTransaction(localSplitInvoice))
            {
                m_salesInvoiceList.Add(localSplitInvoice);
                m_keySalesInvoiceList.Add(localSplitInvoice);
                ZenvatoEntityAdapter.InvoiceCreditAndPaymentsDictionary.Add(localSplitInvoice, 0.00M);
            }
        }

        /// <summary>
        /// Iterate through all the Sales Tax Authorities and then create distributions for them.
        /// </summary>
        /// <param name="salesInvoice">The invoice whose sales tax distributions are completed.</param>
        public static void CreateEmptySalesTaxDistributions(SalesInvoice salesInvoice)
        {
            // Without a sales tax code on the invoice nothing is added or removed, and zero-amount
            // tax rows stay.
            if (!string.IsNullOrEmpty(salesInvoice.SalesTaxCode))
            {
                // Find the sales tax code from the sales invoice object
                SalesTaxCode pt_SalesTaxCode = new SalesTaxCode();
                pt_SalesTaxCode.SkipPropertyLevelValidation = true;
                pt_SalesTaxCode.Load(salesInvoice.SalesTaxCode);

                List<SalesInvoiceDetail> invoiceDetailToDelete = new List<SalesInvoiceDetail>();
                foreach (SalesInvoiceDetail salesInvoiceDetail in salesInvoice.SalesInvoiceDetails)
                {
                    // Tax rows with a zero amount are collected as delete candidates first. Any
                    // that turn out to match an authority of the invoice's tax code are taken off
                    // this list below, so only stray zero tax rows are deleted.
                    if (salesInvoiceDetail.RowType == JrnlRowType.TaxLine && salesInvoiceDetail.Amount == 0.00M)
                    {
                        invoiceDetailToDelete.Add(salesInvoiceDetail);
                    }

                }

                // Each authority of the code ends up with exactly one tax row. For example, with
                // authorities A and B, an existing A row of 5.00 and a zero row for C, A is kept,
                // a zero B row is added and the C row is deleted. The walk stops at the first
                // empty code.
                foreach (string salesTaxAuthorityCode in pt_SalesTaxCode.SalesTaxAuthorities)
                {
                    // Authorities run out (e.i. salesTaxAuthorityCode is empty or null)
                    if (string.IsNullOrEmpty(salesTaxAuthorityCode))
                    {
                        break;
                    }

                    // Load the sales tax authority from the code
                    SalesTaxAuthority pt_SalesTaxAuthority = new SalesTaxAuthority();
                    pt_SalesTaxAuthority.SkipPropertyLevelValidation = true;
                    pt_SalesTaxAuthority.Load(salesTaxAuthorityCode);

                    // Try to find a tax line item row that matches the sales tax authority
                    bool insertNewRow = true;

                    foreach (SalesInvoiceDetail salesInvoiceDetail in salesInvoice.SalesInvoiceDetails)
                    {
                        // A tax row counts as already present only when description, GL account
                        // and authority code all match. MapSalesTaxRow sets the description to the
                        // authority's own description when it finds the authority, and that is
                        // what lets this match succeed.
                        if (salesInvoiceDetail.RowDescription.Equals(pt_SalesTaxAuthority.Description) &&
                            salesInvoiceDetail.GLAcntNumber == pt_SalesTaxAuthority.GLAcntNumber &&
                            salesInvoiceDetail.TaxAuthorityCode.Equals(salesTaxAuthorityCode))
                        {
                            insertNewRow = false;
                            if (salesInvoiceDetail.Amount != 0.00M)
                            {
                                break;
                            }
                            else
                            {
                                //remove from list to remove at the end
                                invoiceDetailToDelete.Remove(salesInvoiceDetail);
                                break;
                            }
                        }
                    }

                    if (insertNewRow)
                    {
                        //Create the new line for sales invoice detail
                        SalesInvoiceDetail pt_NewSalesInvoiceDetail = new SalesInvoiceDetail();
                        pt_NewSalesInvoiceDetail.SkipPropertyLevelValidation = true;
                        pt_NewSalesInvoiceDetail.LoadDefaults();

                        pt_NewSalesInvoiceDetail.GLAcntNumber = pt_SalesTaxAuthority.GLAcntNumber;
                        pt_NewSalesInvoiceDetail.RowDescription = pt_SalesTaxAuthority.Description;
                        pt_NewSalesInvoiceDetail.TaxAuthorityCode = salesTaxAuthorityCode;

                        pt_NewSalesInvoiceDetail.RowDate = salesInvoice.LedgerKey.Date;
                        pt_NewSalesInvoiceDetail.Amount = 0.00M;
                        pt_NewSalesInvoiceDetail.RowType = JrnlRowType.TaxLine;
                        // This RowNumber is only provisional. RenumberSalesTaxDisbtributions sorts
                        // and renumbers every row afterwards.
                        pt_NewSalesInvoiceDetail.RowNumber = (uint)salesInvoice.SalesInvoiceDetails.Count;

                        salesInvoice.SalesInvoiceDetails.Add(pt_NewSalesInvoiceDetail);
                    }

                }

                //Delete tax lines with 0 amounts
                if (invoiceDetailToDelete.Count > 0)
                {
                    // Deletion waits until both scans are done, so SalesInvoiceDetails is never
                    // changed while it is being enumerated.
                    foreach (SalesInvoiceDetail salesInvoiceDetail in invoiceDetailToDelete)
                    {
                        salesInvoice.SalesInvoiceDetails.Delete(salesInvoiceDetail);
                    }
                }

            }
        }

        #endregion
    }
}
