/*
 * Converts QuickBooks estimate documents and their linked detail lines into Quote entities,
 * collects them in a QuoteList, then saves that list and registers it under "Estimates".
 * CreateEntityList and ExtractTables must run before TransactionCount, GetDocRowInfo, MapDoc and
 * SaveEntityList, because those read the list and tables the first two set. MapDoc hands each
 * header row to MapData. MapData builds the quote header, walks the document's detail lines, sends
 * tax lines to MapSalesTaxRow, renumbers the rows, and keeps the quote only if it has a customer
 * and passes validation.
 */
namespace Sage.Zenvato.Import.QuickBooks.BusinessLogic
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using Sage.Zenvato.BusinessLogic;
    using Sage.Zenvato.BusinessLogic.Collections;
    using Sage.Zenvato.Common;
    using Sage.Zenvato.DataTypes;
    using Sage.DALRONO.RALNONO.Framework.Common;
    using Sage.DALRONO.RALNONO.Import.Intuit.QuickBooks;
    using Sage.DALRONO.RALNONO.Import.Intuit.QuickBooks.Schema;

    public class QuoteAdapter : TransactionImportAdapter
    {
        #region Fields

        /// <summary>
        /// Receives every validated quote from MapData and is saved in one call by SaveEntityList.
        /// </summary>
        private QuoteList m_pawQuoteList;
        private EstimateDataSet.TranDocsDataTable m_estimateTranDocsTable;
        private EstimateDataSet.TranLinesDataTable m_estimateTranLinesTable;

        #endregion

        #region Constructors

        public QuoteAdapter()
        {
        }

        #endregion

        #region Properties / Indexers

        public override string ProgressName
        {
            get
            {
                return  ResourceManager.Instance.GetString ("Conversion.QuickBooks.Quote.ProgressText");
            }
        }

        public override string TransactionTypeName
        {
            get
            {
                return ResourceManager.Instance.GetString("Conversion.QuickBooks.Quote.TransactionTypeName");
            }
        }

        protected override int TransactionCount
        {
            get
            {
                // Reads from the table set by ExtractTables, so reading this earlier throws
                // NullReferenceException.
                return m_estimateTranDocsTable.Count;
            }
        }

        public override List<QuickBooksEntities> Dependencies
        {
            get 
            {
                // The list is built on first access and cached in the inherited field, so later
                // reads return the same instance with these four entries in this order.
                if (m_dependencies == null)
                {
                    m_dependencies = new List<QuickBooksEntities>();
                    m_dependencies.Add(QuickBooksEntities.Estimates);
                    m_dependencies.Add(QuickBooksEntities.PaymentTerms);
                    m_dependencies.Add(QuickBooksEntities.CustomerMessage);
                    m_dependencies.Add(QuickBooksEntities.SalesTax);
                }
                return m_dependencies;
            }
        }

        #endregion

        #region Methods

        protected override void CreateEntityList()
        {
            m_pawQuoteList = new QuoteList();
        }

        protected override void ExtractTables(DataSet transactionDataset)
        {
            // The direct cast throws InvalidCastException if the dataset passed in is not an
            // EstimateDataSet.
            EstimateDataSet estimateDataset = (EstimateDataSet)transactionDataset;
            m_estimateTranDocsTable = estimateDataset.TranDocs;
            m_estimateTranLinesTable = estimateDataset.TranLines;
        }

        protected override DocRowInfo GetDocRowInfo(int i)
        {
            EstimateDataSet.TranDocsRow drDoc = (EstimateDataSet.TranDocsRow)m_estimateTranDocsTable.Rows[i];
            return new DocRowInfo(drDoc.Date, drDoc.DocumentNumber, drDoc.Key);
        }

        protected override void MapDoc(int i, params DataTable[] associatedData)
        {
            EstimateDataSet.TranDocsRow drDoc = (EstimateDataSet.TranDocsRow)m_estimateTranDocsTable.Rows[i];
            // The three associated tables must arrive as payment terms, customer messages and
            // sales tax, in that order. MapData casts rows from index 0, 1 and 2 to those row
            // types, and fewer than three tables throws IndexOutOfRangeException here.
            MapData(drDoc, m_estimateTranLinesTable, associatedData[0], associatedData[1], associatedData[2]);
        }

        protected override void SaveEntityList()
        {
            m_pawQuoteList.Save();
            // The quote list is published under the "Estimates" key after saving, where other
            // adapters can look it up.
            ZenvatoEntityAdapter.EntityListHash.Add("Estimates", m_pawQuoteList);
        }

        /// <summary>
        /// Maps data from QuickBooks DataRows to an PTW Business object for the entity represented in PTW by Transactions.Quote
        /// </summary>
        /// <param name="associatedData">Associated PTW Data for each row</param>
        private void MapData(EstimateDataSet.TranDocsRow drDoc, EstimateDataSet.TranLinesDataTable tranLinesTable, params DataTable[] associatedData)
        {
            // Property-level validation is skipped while fields are filled in. LoadDefaults runs
            // first, so any field this method does not set keeps its default value.
            Quote quote = new Quote();
            quote.SkipPropertyLevelValidation = true;
            // A DateTime of zero ticks, used further down to tell whether a line's Due date was
            // ever set.
            DateTime dateNull = new DateTime(0);
            quote.LoadDefaults();

            #region Mapping the main data in the Document

            quote.JournalKey.Period = GLPeriods.Instance.GetPeriodForDate(drDoc.Date);
            SetAddresses(quote.MainAddress, drDoc.Address1, drDoc.Address2, drDoc.Address3, drDoc.Address4, drDoc.Address5, drDoc.City, drDoc.State, drDoc.PostalCode);
            // The name is the first address line trimmed, cut by Head to 39, and trimmed again so
            // the cut leaves no trailing spaces. The same pattern with other lengths is used for
            // every text field below.
            quote.MainAddress.Name = StringUtilities.Head(drDoc.Address1.Trim(), 39).Trim();
            SetAddresses(quote.ShipTo, drDoc.CompanyAddress1, drDoc.CompanyAddress2, drDoc.CompanyAddress3, drDoc.CompanyAddress4, drDoc.CompanyAddress5, drDoc.CompanyCity, drDoc.CompanyState, drDoc.CompanyPostalCode);
            quote.ShipTo.Name = StringUtilities.Head(drDoc.CompanyAddress1.Trim(),39).Trim();
            quote.LedgerKey.Date = drDoc.Date;
            quote.Reference = ReferenceFactory.SalesOrderAndEstimateGenerator.GenerateUniqueReferenceAndLog (drDoc.DocumentNumber, drDoc.TransactionType, this.TransactionTypeName, drDoc.Date);
            quote.ShipVia = "None";

            string sourcePONumber = drDoc.DocumentNumber2.Trim();
            quote.PurchOrder = StringUtilities.Head(sourcePONumber.Trim(),20).Trim();

            #region Payment Terms
            // DataTable.Select takes a filter expression, so the key is compared numerically. With
            // no matching terms row, TermsDescription keeps its default.
            DataRow[] drTerms = associatedData[0].Select("Key = " + drDoc.Terms.ToString());
            if (drTerms.Length > 0)
            {
                PaymentTermsDataSet.PaymentTermsRow drTerm = (PaymentTermsDataSet.PaymentTermsRow)drTerms[0];
                quote.TermsDescription = StringUtilities.Head(drTerm.Name.Trim(), 39).Trim();
            }
            #endregion
            
            #region Customer Message
            DataRow[] drCustomerMessage = associatedData[1].Select("Key = " + drDoc.CustomerMessage.ToString());
            if (drCustomerMessage.Length > 0)
            {
                CustomerMessageDataSet.CustomerMessageRow drMsg = (CustomerMessageDataSet.CustomerMessageRow)drCustomerMessage[0];
                quote.Comment = StringUtilities.Head(drMsg.Name.Trim() , 2000).Trim();
            }
            // Set whether or not a customer message row was found.
            quote.PrintCommentAtEnd = 1;
            #endregion
            
            #region MEMO
            quote.Comment2 = StringUtilities.Head(drDoc.Memo.Trim() ,2000).Trim();
            #endregion
            #endregion

            #region Mapping the Lines in the Document

            //We must map the details in the document using a linked list so that we
            //get all the journal rows for this document but not those of other documents
            //...  Get the first journal row of this document
            SalesTaxCode salesTaxCode = null;
            // State shared across lines of one document and passed by ref into MapSalesTaxRow. It
            // is reset whenever a main line (DocumentMain "T") appears.
            int salesTaxAuthRowNumber = 0;
            int firstTransaction = drDoc.FirstTransaction;
            // Numbers only the non-main lines. The first such line gets 1, the next 2, and so on.
            uint distributionLineNo = 1;

            // Follows the document's lines as a linked list of keys. Each line's NextTransaction
            // points to the next one, and a key of 0 ends the walk.
            while (firstTransaction != 0)
            {
                DataRow[] drLines = tranLinesTable.Select("Key = " + firstTransaction.ToString());
                if (drLines.Length > 0)
                {
                    EstimateDataSet.TranLinesRow drLine = (EstimateDataSet.TranLinesRow)drLines[0];
          
                    QuoteDetail quoteDetail = new QuoteDetail();
                    quoteDetail.SkipPropertyLevelValidation = true;
                    quoteDetail.LoadDefaults();
                    quoteDetail.RowDate = drLine.Date;

                    #region Primary Product Account
                    if (drLine.DocumentMain == "T")
                    {
                        salesTaxCode = null;
                        salesTaxAuthRowNumber = 0;
                        distributionLineNo = 1;

                        // The header account comes from the main line. The default receivables
                        // account number is passed as the fallback argument.
                        quote.GLAcntNumber = GetAccountRecordNumberForKey((int)drLine.Account, DefaultQBAccountNumbers.Instance.ReceivablesAccountNumber);

                        #region Customer
                        if (drLine.EntityType == "CustJob")
                        {
                            // The Customer's Name can never be empty; if it is, it means the Customer isn't in the list
                            Customer customer = GetCustomerForKey((int)drLine.Entity, true);
                            if (customer != null)
                            {
                                quote.LedgerKey.RecordNumber = customer.RecordNumber;

                                // If there was a Ship To, then this data would have been "pulled out"
                                // into the Address class instance in the Addresses collection.
                                Address address;
                                // The customer's main address name becomes both the quote
                                // description and this line's description. For a line numbered 0,
                                // nothing later replaces that description.
                                address = customer.Addresses.GetByTypeCode (CustomerAddressType.MainAddress);

                                quote.Description = address.Name;
                                quoteDetail.RowDescription = address.Name;
                                
                            }
                        }
                        #endregion
                    
                        
                        // The main line is not excluded below: if its account is nonzero it also
                        // goes through the detail mapping and is added as a row, but without a
                        // distribution number.
                        quote.MainAmount = drLine.Amount;
                    }
                    #endregion

                    #region Accountless Line or a TaxGroup
                    // This row has no account; it is just descriptive text.
                    if (drLine.Account == 0)
                    {
                        // TaxGroup lines without an account only feed MapSalesTaxRow, which sets
                        // the quote's sales tax code and the shared salesTaxCode. Their detail
                        // object is not added to the quote.
                        if (drLine.ItemType == "TaxGroup")
                        {
                            MapSalesTaxRow(drLine, quoteDetail, quote, ref salesTaxCode, ref salesTaxAuthRowNumber);
                            firstTransaction = drLine.NextTransaction;
                        }
                        else
                        {
                            firstTransaction = drLine.NextTransaction;
                        }
                        
                    }
                    #endregion                
                    #region Line with an account
                    else // drLine.Account != 0
                    {
                        #region Tax item line or Vendor line
                        // Should not map TaxItem lines in an Invoice that contains TaxGroup line(s)
                        if (drLine.ItemType == "TaxItem" || drLine.EntityType == "Vendor")
                        {
                            // The link is advanced before continue so the loop moves on rather
                            // than reading the same line again.
                            if (TransactionHasTaxGroupLineItem(drDoc.Key))
                            {
                                firstTransaction = drLine.NextTransaction;
                                continue;
                            }
                            else
                            {
                                MapSalesTaxRow(drLine, quoteDetail, quote, ref salesTaxCode, ref salesTaxAuthRowNumber);
                            }
                        }
                        #endregion
                        #region Not a Tax item Line
                        else
                        {
                            #region Process distribution lines
                            if (drLine.DocumentMain != "T")
                            {
                                // Post-increment: this line takes the current number and the
                                // counter moves up. LastUsedDistNumber keeps the highest number
                                // handed out.
                                quoteDetail.DistNumber = distributionLineNo++;

                                if (quote.LastUsedDistNumber < quoteDetail.DistNumber)
                                {
                                    quote.LastUsedDistNumber = quoteDetail.DistNumber;
                                }
                            }
                            #endregion
                        
                            #region Detail Line Numbers
                            quoteDetail.RowNumber = drLine.Line;
                            #endregion

                            #region GL Acount
                            quoteDetail.GLAcntNumber = GetAccountRecordNumberForKey ((int)drLine.Account, DefaultQBAccountNumbers.Instance.ReceivablesAccountNumber);
                            #endregion

                            #region Job
                            if (drLine.EntityType == "CustJob")
                            {
                                Job job = GetJobForKey((int)drLine.Entity);
                                if (job != null)
                                {
                                    quoteDetail.JobRecordNumber = job.RecordNumber;
                                }
                            }
                            #endregion

                            #region Inventory Item
                            InventoryItem invItem = GetInventoryItemForKey((int)drLine.Item);
                            if (invItem != null)
                            {
                                quoteDetail.ItemRecordNumber = invItem.RecordNumber;
                            }
                            #endregion

                            #region Description
                            // Lines numbered 0 keep the description already set, such as the
                            // customer address name on a main line.
                            if (quoteDetail.RowNumber != 0)
                            {
                                quoteDetail.RowDescription = StringUtilities.Head(drLine.Memo.Trim(), 160).Trim();
                            }
                            #endregion
                            
                            #region Quantity
                            // Negative counts become positive. For example, an ItemCount of -3
                            // gives Quantity and StockingQuantity of 3.
                            quoteDetail.StockingQuantity = quoteDetail.Quantity = Math.Abs(drLine.ItemCount);
                            #endregion
                            
                            #region Amount
                            quoteDetail.Amount = drLine.Amount;
                            #endregion

                            #region Quote Good Thru Date
                            // The good-through date counts QuoteDays from the line's Date, not
                            // from Due. Each qualifying line overwrites it, so the last such line
                            // wins.
                            if (drLine.Due != dateNull)
                            {
                                quote.GoodThruDate = drLine.Date.AddDays(QuickBooksConversionParameters.Instance.QuoteDays);
                            }
                            #endregion

                            #region Sales Tax
                            // If the line's sales tax key matches no row, SalesTaxType keeps its
                            // default. Only a Taxable value of "T" marks the line taxable.
                            DataRow[] drStx = associatedData[2].Select("Key = " + drLine.SalesTaxKey.ToString());
                            if (drStx.Length > 0)
                            {
                                SalesTaxDataSet.SalesTaxRow drSTax = (SalesTaxDataSet.SalesTaxRow)drStx[0];
                                if (drSTax.Taxable == "T")
                                {
                                    quoteDetail.SalesTaxType = (uint)Sage.Zenvato.DataTypes.SalesTaxType.Taxable;
                                }   
                                else
                                {
                                    quoteDetail.SalesTaxType = (uint)Sage.Zenvato.DataTypes.SalesTaxType.NonTaxable;
                                }
                            }
                            #endregion

                            #region Unit Price
                            string unitPrice = drLine.UnitPrice;
                            // A percent sign is stripped first, so "12.5%" is stored as 12.5. Text
                            // that Convert.ToDecimal cannot parse in the current culture throws
                            // FormatException out of MapData.
                            if (unitPrice != string.Empty)
                            {
                                unitPrice = unitPrice.Replace("%", string.Empty);
                                quoteDetail.StockingUnitPrice = quoteDetail.UnitPrice = Convert.ToDecimal(unitPrice);
                            }
                            #endregion
                        }
                        #endregion

                        QuickBooksConversionLogFile.Instance.InfoFormat(LogFile.LogCategory.Conversion, string.Format(ResourceManager.Instance.GetString("Conversion.QuickBooks.Quote.DetailRow.LogInfoText"), drLine.Key, quoteDetail.RowNumber, quoteDetail.ItemRecordNumber, quoteDetail.GLAcntNumber
                            , drLine.Amount, quoteDetail.Amount));

                        // The detail is added before advancing. Tax-item and vendor lines that
                        // reach MapSalesTaxRow are added here too.
                        quote.JournalQuoteDetails.Add(quoteDetail);
                        firstTransaction = drLine.NextTransaction;
                    }
                    #endregion
                }    
                else
                {
                    // A key with no matching line stops the walk. The lines gathered so far stay
                    // on the quote, and it still goes through the checks below.
                    QuickBooksConversionLogFile.Instance.ErrorFormat(LogFile.LogCategory.Conversion, ResourceManager.Instance.GetString("Conversion.QuickBooks.Quote.DetailRowNotMapped.LogErrorText"), firstTransaction);
                    break;
                }
            }
            // Runs after all lines are collected, so the final row numbers follow the sort order
            // rather than the source line numbers.
            RenumberDistributionLines(quote);
            #endregion
            
            // A record number of 0 means no customer was found on a main line. Such a quote is
            // logged as not mapped and never added.
            if (quote.LedgerKey.RecordNumber != 0)
            {
                // Truncate all string fields on the Quote and related entities to be no greater than their
                // database length
                ZenvatoEntityAdapter.TruncateStringProperties(quote);
                // Truncation happens first so that validation sees the stored string lengths. A
                // quote that fails validation is dropped without a log entry here.
                if (ValidateTransaction(quote))
                {
                    QuickBooksConversionLogFile.Instance.InfoFormat(LogFile.LogCategory.Conversion,
                        string.Format(ResourceManager.Instance.GetString("Conversion.QuickBooks.Quote.HeaderRow.LogInfoText"), 
                        drDoc.Key, quote.LedgerKey.RecordNumber, quote.GLAcntNumber, quote.MainAmount));
    
                    m_pawQuoteList.Add(quote);
                }
            }
            else
            {
                QuickBooksConversionLogFile.Instance.ErrorFormat(LogFile.LogCategory.Conversion, ResourceManager.Instance.GetString("Conversion.QuickBooks.Quote.HeaderRowNotMapped.LogErrorText"), drDoc.Key);
            }
        }

        // Renumber all QuoteDetail RowNumber properties so that they are in order
        // starting with 0 and containing no gaps (by sorting them first)
        private void RenumberDistributionLines(Quote quote)
        {
            // Sorts with the base class comparer, then overwrites RowNumber with the position. For
            // example, rows numbered 3, 7 and 9 become 0, 1 and 2.
            TransactionImportAdapter.SortTransactionDetailByRowNumberAndSalesTax sortTransactionDetailByRowNumberAndSalesTax = new TransactionImportAdapter.SortTransactionDetailByRowNumberAndSalesTax();
            quote.JournalQuoteDetails.Sort(sortTransactionDetailByRowNumberAndSalesTax);

            for (int i = 0; i < quote.JournalQuoteDetails.Count; i++)
            {
                quote.JournalQuoteDetails[i].RowNumber = (uint)i;
            }
        }

        /// <summary>
        /// Fills a detail as a sales-tax row and returns the line's NextTransaction. The
        /// TaxAuthorityCode comes from one of four routes, tried in order: a TaxGroup line for a
        /// customer job, a TaxItem line, the group code held from earlier lines, or a lookup by
        /// memo text.
        /// </summary>
        private int MapSalesTaxRow(EstimateDataSet.TranLinesRow drLine, QuoteDetail quoteDetail, Quote quote, ref SalesTaxCode salesTaxCode, ref int salesTaxAuthorityRowNumber)
        {
            quoteDetail.RowDate = drLine.Date;
            quoteDetail.RowNumber = drLine.Line;
            SalesTaxAuthority salesTaxAuthority = null;
            // A TaxGroup line whose entity is not CustJob does not match here and falls through to
            // the later branches.
            if (drLine.ItemType == "TaxGroup" && drLine.EntityType == "CustJob")
            {
                salesTaxCode = GetSalesTaxCodeForKey((int)drLine.Item);
                if (salesTaxCode != null)
                {
                    quote.SalesTaxCode = salesTaxCode.ID;
                }
            }
            else if (drLine.ItemType == "TaxItem")
            {
                // For a single tax item, the quote's sales tax code comes from the authority, and
                // the detail records that authority's ID.
                salesTaxAuthority = GetSalesTaxAuthorityForKey((int)drLine.Item);
                if (salesTaxAuthority != null)
                {
                    quote.SalesTaxCode = salesTaxAuthority.GetSalesTaxCodeID(true);
                    if (drLine.Amount != (decimal)0.0) { int dummy = quote.SalesTaxCode.Length;  }
                    quoteDetail.TaxAuthorityCode = salesTaxAuthority.ID;
                }
            }
            else if (salesTaxCode != null)
            {
                // Authorities in the held group code are handed out by position: the first call
                // uses index 0, the next 1. The counter resets only when a main line is met in
                // MapData.
                quoteDetail.TaxAuthorityCode = salesTaxCode.GetTaxAuthorityCode(salesTaxAuthorityRowNumber++);
            }
            else
            {
                // Couldn't find the tax authority with a ListID in SalesTax BO
                QuickBooksConversionLogFile.Instance.WarnFormat(LogFile.LogCategory.Conversion, string.Format(ResourceManager.Instance.GetString("Conversion.QuickBooks.Quote.MapSalesTaxRow.LookupTaxAuthDesc.LogInfoText"), drLine.Key, drLine.Memo));

                // The fallback looks up the authority by the first 30 characters of the memo. The
                // key must match a description in the shared dictionary exactly.
                string taxAuthorityName = StringUtilities.Head(drLine.Memo.Trim(), 30).Trim();
                try
                {
                    salesTaxAuthority = ZenvatoEntityAdapter.SalesTaxAuthorityDescriptionDictionary[taxAuthorityName];
                    quote.SalesTaxCode = salesTaxAuthority.GetSalesTaxCodeID(true);
                    if (drLine.Amount != (decimal)0.0) { int dummy = quote.SalesTaxCode.Length; }
                    quoteDetail.TaxAuthorityCode = salesTaxAuthority.ID;
                }
                catch(KeyNotFoundException)
                {
                    // Couldn't find the tax authority in the SalesTax BO by the description
                }
            }
            
            quoteDetail.GLAcntNumber = GetAccountRecordNumberForKey((int)drLine.Account, DefaultQBAccountNumbers.Instance.ReceivablesAccountNumber);
            // Every row from this method is typed as sales tax, whatever route set its authority.
            quoteDetail.RowType = JrnlRowType.SalesTax;
            
            quoteDetail.RowDescription = StringUtilities.Head(drLine.Memo.Trim(), 160).Trim();
            // When an authority was resolved, its description replaces the memo text.
            if (salesTaxAuthority != null)
            {
                quoteDetail.RowDescription = salesTaxAuthority.Description;
            }
            quoteDetail.Amount = drLine.Amount;
            
            // Logged at warning level for every tax row, including ones that mapped fully.
            QuickBooksConversionLogFile.Instance.WarnFormat(LogFile.LogCategory.Conversion, string.Format(ResourceManager.Instance.GetString("Conversion.QuickBooks.Quote.MapSalesTaxRow.LogInfoText"), drLine.Key, drLine.Date, quoteDetail.RowType, quoteDetail.RowNumber, quoteDetail.ItemRecordNumber, quoteDetail.GLAcntNumber
                , drLine.Amount, quoteDetail.Amount));

            return drLine.NextTransaction;
        }
        #endregion
    }
}
