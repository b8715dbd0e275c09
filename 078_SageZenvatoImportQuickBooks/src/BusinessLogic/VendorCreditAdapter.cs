using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using Sage.Zenvato.BusinessLogic;
using Sage.Zenvato.BusinessLogic.Collections;
using Sage.Zenvato.DataTypes;
using Sage.DALRONO.RALNONO.Framework.BusinessLogic;
using Sage.DALRONO.RALNONO.Framework.Common;
using Sage.DALRONO.RALNONO.Import.Intuit.QuickBooks;
using Sage.DALRONO.RALNONO.Import.Intuit.QuickBooks.Schema;
using Sage.DALRONO.RALNONO.Framework.BusinessLogic.Collections;
using Sage.Zenvato.Common;

namespace Sage.Zenvato.Import.QuickBooks.BusinessLogic
{
    /// <summary>
    /// Imports one vendor credit memo per document row. A credit that is linked to purchase bills
    /// gets saved at once and is tied to them through a placeholder disbursement; every other
    /// credit waits in the entity list and is saved in bulk.
    /// </summary>
    public class VendorCreditAdapter : TransactionImportAdapter
    {
        #region Fields

        VendorCreditMemoList m_vendorCreditMemoList;
        /// <summary>
        /// Static, so the value is shared by all instances. MapData sets it back to zero for each
        /// document, and each mapped detail row gets the current value as its provisional row
        /// number.
        /// </summary>
        static uint s_rowNum = 0;

        VendorCreditDataSet m_vendorCreditMemoTypedDataSet;
        VendorCreditDataSet.TranDocsDataTable m_vendorCreditMemoTranDocsTable;
        VendorCreditDataSet.TranLinesDataTable m_vendorCreditMemoTranLinesTable;
        VendorCreditDataSet.TranLinksDataTable m_vendorCreditMemoTranLinksTable;

        #endregion

        #region Constructors

        public VendorCreditAdapter() : base()
        {
        }

        #endregion

        #region Base overrides

        public override string ProgressName
        {
            get { return ResourceManager.Instance.GetString("Conversion.QuickBooks.VendorCredit.ProgressText"); }
        }

        public override string TransactionTypeName
        {
            get { return ResourceManager.Instance.GetString("Conversion.QuickBooks.VendorCredit.TransactionTypeName"); }
        }

        protected override int TransactionCount
        {
            get
            {
                return m_vendorCreditMemoTranDocsTable.Count;
            }
        }

        public override List<QuickBooksEntities> Dependencies
        {
            get
            {
                if (null == m_dependencies)
                {
                    m_dependencies = new List<QuickBooksEntities>();
                    m_dependencies.Add(QuickBooksEntities.VendorCredit);
                }
                return m_dependencies;
            }
        }

        protected override void CreateEntityList()
        {
            m_vendorCreditMemoList = new VendorCreditMemoList();
        }

        protected override void ExtractTables(DataSet transactionDataset)
        {
            m_vendorCreditMemoTypedDataSet = (VendorCreditDataSet)transactionDataset;
            m_vendorCreditMemoTranDocsTable = m_vendorCreditMemoTypedDataSet.TranDocs;
            m_vendorCreditMemoTranLinesTable = m_vendorCreditMemoTypedDataSet.TranLines;
            m_vendorCreditMemoTranLinksTable = m_vendorCreditMemoTypedDataSet.TranLinks;
        }

        protected override TransactionImportAdapter.DocRowInfo GetDocRowInfo(int i)
        {
            VendorCreditDataSet.TranDocsRow row = (VendorCreditDataSet.TranDocsRow)m_vendorCreditMemoTranDocsTable.Rows[i];
            return new DocRowInfo(row.Date, row.DocumentNumber, row.Key);
        }

        protected override void MapDoc(int i, params DataTable[] associatedData)
        {
            VendorCreditDataSet.TranDocsRow drDoc = (VendorCreditDataSet.TranDocsRow)m_vendorCreditMemoTranDocsTable.Rows[i];
            MapData(drDoc);
        }

        protected override void SaveEntityList()
        {
            m_vendorCreditMemoList.Save();
            // The list is registered under this key after saving, so other adapters can look up
            // the imported credits.
            ZenvatoEntityAdapter.EntityListHash.Add("VendorCredit", m_vendorCreditMemoList);
        }
        #endregion

        #region Methods

        private void MapData(VendorCreditDataSet.TranDocsRow drDoc)
        {
            VendorCreditMemo vendorCredit = new VendorCreditMemo();

            vendorCredit.SkipPropertyLevelValidation = true;

            vendorCredit.LoadDefaults();

            // Row numbers start again at zero for each credit memo. Without this reset, a second
            // document would carry on from the previous one's count.
            s_rowNum = 0;

            vendorCredit.JournalKey.Period = GLPeriods.Instance.GetPeriodForDate(drDoc.Date);
            vendorCredit.TrxIsPosted = 0;

            vendorCredit.LedgerKey.Date = drDoc.Date;

            vendorCredit.LastActivityDate = drDoc.Date;

            vendorCredit.Reference = ReferenceFactory.InvRecAndVendCreditGenerator.GenerateUniqueReferenceAndLog(drDoc.DocumentNumber, drDoc.TransactionType, this.TransactionTypeName, drDoc.Date);

            vendorCredit.Comment2 = StringUtilities.Head(drDoc.Memo.Trim(), 2000).Trim();

            int firstDetailRow = drDoc.FirstTransaction;
            // Walks the linked list of detail lines. A key of zero ends the chain, so a document
            // with FirstTransaction of zero gets no detail rows.
            while (firstDetailRow != 0)
            {
                DataRow[] drTranLines = m_vendorCreditMemoTranLinesTable.Select("Key = " + firstDetailRow.ToString());
                if (drTranLines.Length > 0)
                {
                    VendorCreditDataSet.TranLinesRow drTranLine = (VendorCreditDataSet.TranLinesRow)drTranLines[0];
                    VendorCreditMemoDetail vendorCreditDetailRow = new VendorCreditMemoDetail();
                    vendorCreditDetailRow.SkipPropertyLevelValidation = true;
                    vendorCreditDetailRow.LoadDefaults();
                    vendorCreditDetailRow.RowDate = drTranLine.Date;

                    // Only the main line sets the header: the vendor, the account and the amount.
                    // If there is more than one main line, the last one wins.
                    if (drTranLine.DocumentMain == "T")
                    {
                        // set vendor and rate for given vendor
                        if (drTranLine.EntityType == "Vendor")
                        {
                            Vendor vendor = this.GetVendorForKey((int)drTranLine.Entity);

                            if (null != vendor)
                            {
                                vendorCredit.LedgerKey.RecordNumber = vendor.RecordNumber;                                

                                NameAndAddress nameAndAddress = vendor.Addresses.GetByTypeCode(Sage.Zenvato.DataTypes.VendorAddressType.Main).AddressData;
                                this.SetAddresses(vendorCredit.MainAddress, nameAndAddress.Address1, nameAndAddress.Address2, nameAndAddress.City, nameAndAddress.State, nameAndAddress.Zip);
                                vendorCredit.MainAddress.Name = nameAndAddress.Name;
                                vendorCredit.Description = nameAndAddress.Name;
                                vendorCreditDetailRow.RowDescription = nameAndAddress.Name;
                            }
                        }
                                 
                        // set header account number and amount
                        vendorCredit.GLAcntNumber = GetAccountRecordNumberForKey((int)drTranLine.Account, DefaultQBAccountNumbers.Instance.ExpenseAccountNumber);
                        vendorCredit.MainAmount = drTranLine.Amount;
                    }

                    // A line with no account (zero) is skipped without adding a detail row, and
                    // s_rowNum does not advance.
                    if (drTranLine.Account == 0)
                    {
                        firstDetailRow = drTranLine.NextTransaction;
                        continue;
                    }
                    
                    // map normal PT vendor credit detail row
                    firstDetailRow = MapTrackedRows(drTranLine, vendorCreditDetailRow, vendorCredit);

                    // add vendor credit detail row
                    vendorCredit.VendorCreditMemoDetails.Add(vendorCreditDetailRow);

                    // increment PT value
                    ++s_rowNum;
                }
                else
                {
                    QuickBooksConversionLogFile.Instance.ErrorFormat(LogFile.LogCategory.General, ResourceManager.Instance.GetString("Conversion.QuickBooks.VendorCredit.DetailRowNotMapped.LogErrorText"), firstDetailRow);
                    // A key that matches no line breaks the chain. The lines mapped before it are
                    // kept, and the credit is still processed.
                    break;
                }
            }

            // Sorting and renumbering happen after every row is added, so the row numbers come out
            // as 0..n-1 in sorted order, whatever s_rowNum assigned.
            RenumberSalesTaxDisbtributions(vendorCredit);

            // A record number of zero means no vendor was resolved from a main line. In that case
            // the credit is logged as an error and never saved.
            if (0 != vendorCredit.LedgerKey.RecordNumber)
            {
                // log header row and information after mapping so amount will be correctly reflected in log
                QuickBooksConversionLogFile.Instance.InfoFormat(LogFile.LogCategory.General,
                    string.Format(ResourceManager.Instance.GetString("Conversion.QuickBooks.VendorCredit.HeaderRow.LogInfoText"),
                        drDoc.Key,
                        vendorCredit.LedgerKey.RecordNumber,
                        vendorCredit.GLAcntNumber,
                        vendorCredit.MainAmount));

                // get all the linked invoices against this credit memo

                // this data structure allows us to account for currency payments dispersed across one or more invoices
                Dictionary<List<PurchaseInvoice>, decimal> linksToInvoices =
                    new Dictionary<List<PurchaseInvoice>, decimal>();
                // Only links to bills that resolve to imported purchase invoices are used. Because
                // the key is the list reference, a duplicate can only be caught if the lookup
                // returns the same list instance each time.
                foreach (VendorCreditDataSet.TranLinksRow drLink in
                    m_vendorCreditMemoTranLinksTable.Select("DocumentFrom = " + drDoc.Key))
                {
                    if (drLink.TransactionTypeTo == RepresentativeQBTransactionTypes.Bill.ToString())
                    {
                        List<PurchaseInvoice> invoices = GetPurchaseInvoicesForKey(drLink.DocumentTo);
                        if (invoices != null && linksToInvoices.ContainsKey(invoices) == false)
                            linksToInvoices.Add(invoices, drLink.Amount);
                    }
                }

                // truncate string properties for the vendor credit to max lengths for PT fields
                ZenvatoEntityAdapter.TruncateStringProperties(vendorCredit);

                if (TransactionImportAdapter.ValidateTransaction(vendorCredit))
                {
                    // The credit must be saved first, because the disbursement rows link to its
                    // PostOrder. Credits saved here are not added to m_vendorCreditMemoList.
                    if (linksToInvoices.Count > 0)
                    {
                        // must save now so we have a post order number
                        vendorCredit.Save();
                        CreatePlaceholderPaymentLinkingInvoices(vendorCredit, linksToInvoices);
                    }
                    else
                        // add vendor credit to vendor credit entity list so will be saved later
                        m_vendorCreditMemoList.Add(vendorCredit);

                    // update dictionary of <vendor record number, <document id, amount>> references
                    foreach (VendorCreditDataSet.TranLinksRow drLink in
                        m_vendorCreditMemoTranLinksTable.Select("DocumentFrom = " + drDoc.Key))
                    {
                        // skip this one if for invoice we already processed
                        if (drLink.TransactionTypeTo == RepresentativeQBTransactionTypes.Bill.ToString() &&
                            GetPurchaseInvoicesForKey(drLink.DocumentTo) != null)
                        {
                            // Bill links that were already turned into disbursement rows are left
                            // out of the roll-up, so they are not counted twice.
                            continue;
                        }

                        // The roll-up is keyed by vendor record number, then by target document
                        // key. The first amount recorded for a document is kept, and later links
                        // to the same document are ignored.
                        if (ZenvatoEntityAdapter.PurchaseInvoiceRollUpDictionary.
                            ContainsKey(vendorCredit.LedgerKey.RecordNumber))
                        {
                            IDictionary<int, decimal> idAmountPair =
                                ZenvatoEntityAdapter.PurchaseInvoiceRollUpDictionary[vendorCredit.LedgerKey.RecordNumber];

                            if (!idAmountPair.ContainsKey(drLink.DocumentTo))
                                idAmountPair.Add(drLink.DocumentTo, drLink.Amount);
                        }
                        else
                        {
                            IDictionary<int, decimal> idAmountPair = new Dictionary<int, decimal>();
                            idAmountPair.Add(drLink.DocumentTo, drLink.Amount);
                            ZenvatoEntityAdapter.PurchaseInvoiceRollUpDictionary.Add(vendorCredit.LedgerKey.RecordNumber, idAmountPair);
                        }                        
                    }
                }
            }
            else
                QuickBooksConversionLogFile.Instance.ErrorFormat(LogFile.LogCategory.General, ResourceManager.Instance.GetString("Conversion.QuickBooks.VendorCredit.HeaderRowNotMapped.LogErrorText"), drDoc.Key);
       }

        /// <summary>
        /// Sorts the detail rows so master is first and then all details,
        /// then renumbers the rows in that order
        /// </summary>
        /// <param name="vendorCreditMemo"></param>
        private void RenumberSalesTaxDisbtributions(VendorCreditMemo vendorCreditMemo)
        {
            vendorCreditMemo.VendorCreditMemoDetails.Sort(new SortTransactionDetailByRowNumberAndSalesTax());

            for (int i = 0; i < vendorCreditMemo.VendorCreditMemoDetails.Count; i++)
                vendorCreditMemo.VendorCreditMemoDetails[i].RowNumber = (uint)i;
        }

        private int MapNormalRow(VendorCreditDataSet.TranLinesRow drLine, VendorCreditMemoDetail vendorCreditDetail, VendorCreditMemo vendorCredit)
        {
            // set general identifying fields for vendor credit detail row
            vendorCreditDetail.RowNumber = s_rowNum;
            vendorCreditDetail.GLAcntNumber = this.GetAccountRecordNumberForKey((int)drLine.Account, DefaultQBAccountNumbers.Instance.ExpenseAccountNumber);
            vendorCreditDetail.RowType = Sage.Zenvato.DataTypes.JrnlRowType.DebitAmount;
            vendorCreditDetail.Amount = drLine.Amount;
            vendorCreditDetail.DistNumber = drLine.Line;

            if (vendorCredit.LastUsedDistNumber < vendorCreditDetail.DistNumber)
                vendorCredit.LastUsedDistNumber = vendorCreditDetail.DistNumber;
            
            // set job record number
            if(drLine.EntityType == "CustJob") 
            {
                Job job = this.GetJobForKey((int)drLine.Entity);
                if (null != job)
                    vendorCreditDetail.JobRecordNumber = job.RecordNumber;
            }

            // set item record number
            InventoryItem item = this.GetInventoryItemForKey((int)drLine.Item);
            if (null != item)
                vendorCreditDetail.ItemRecordNumber = item.RecordNumber;

            // Trims, cuts to 160 characters, then trims again, because the cut can leave trailing
            // spaces.
            vendorCreditDetail.RowDescription = StringUtilities.Head(drLine.Memo.Trim(), 160).Trim();                

            // set quantity from the QB count
            vendorCreditDetail.StockingQuantity = vendorCreditDetail.Quantity = drLine.ItemCount;

            // set the unit price, dropping any '%' in the unit price field
            string unitPrice = drLine.UnitPrice;
            // A percentage rate such as "5%" becomes 5. Text that is still not numeric after this
            // makes Convert.ToDecimal throw.
            if (string.Empty != unitPrice)
            {
                unitPrice = unitPrice.Replace("%", string.Empty);
                vendorCreditDetail.StockingUnitPrice = vendorCreditDetail.UnitPrice = Convert.ToDecimal(unitPrice);
            }

            QuickBooksConversionLogFile.Instance.InfoFormat(LogFile.LogCategory.General,
                string.Format(ResourceManager.Instance.GetString("Conversion.QuickBooks.VendorCredit.DetailRow.LogInfoText"),
                    drLine.Key,
                    vendorCreditDetail.RowNumber,
                    vendorCreditDetail.ItemRecordNumber,
                    vendorCreditDetail.GLAcntNumber,
                    drLine.Amount,
                    vendorCreditDetail.Amount));

            return drLine.NextTransaction;
        }

        /// <summary>
        /// <para>Map the line item in the DataRow to a vendor credit detail.</para>
        /// </summary>
        /// <remarks>
        /// <para>If the line item carries asset or COGS tracking, the linked tracking rows are skipped
        /// and the key of the next normal row is returned.</para>
        /// </remarks>
        private int MapTrackedRows(VendorCreditDataSet.TranLinesRow drLine, VendorCreditMemoDetail vendorCreditDetail, VendorCreditMemo vendorCredit)
        {
            int returnNextTransaction = MapNormalRow(drLine, vendorCreditDetail, vendorCredit);

            // With no asset or COGS tracking, this simply returns the next line. Otherwise the
            // tracking rows that follow are skipped until the next normal row.
            if (drLine.AccountAsset == 0 && drLine.AccountCOGS == 0 && drLine.DebitCOGS == 0.0M)
                return drLine.NextTransaction;
            else
                return GetNextNormalRow(returnNextTransaction, m_vendorCreditMemoTranLinesTable);
        }

        /// <summary>
        /// The disbursement has a zero total. Row 0 is the payables row with amount 0, row 1 links
        /// the credit for the total applied, and each later row links one invoice for its share,
        /// with the opposite sign.
        /// </summary>
        private void CreatePlaceholderPaymentLinkingInvoices(VendorCreditMemo vendorCredit, Dictionary<List<PurchaseInvoice>, decimal> linksToInvoices)
        {            
            CashDisbursement cashDisbursement = new CashDisbursement();
            cashDisbursement.SkipPropertyLevelValidation = true;            
            cashDisbursement.LoadDefaults();
            cashDisbursement.JournalKey.Period = vendorCredit.JournalKey.Period;
            cashDisbursement.LedgerKey.Date = vendorCredit.LedgerKey.Date;
            cashDisbursement.LedgerKey.RecordNumber = vendorCredit.LedgerKey.RecordNumber; 
            cashDisbursement.MainAddress = vendorCredit.MainAddress;
            cashDisbursement.Reference = ReferenceFactory.PaymentSalesInvoiceAndCreditMemoGenerator.GenerateUniqueReferenceAndLog(vendorCredit.Reference, this.TransactionTypeName, "Cash Disbursement", vendorCredit.LedgerKey.Date);
            // An unposted disbursement is kept out of vendor aging.
            cashDisbursement.TrxIsPosted = 0;   // don't want placeholder payment to false result when computing vendor aging
            
            // +++ PLEASE NOTE +++ PLEASE NOTE +++ PLEASE NOTE +++ PLEASE NOTE +++ PLEASE NOTE +++ PLEASE NOTE +++
            // QB does not export memo and description fields from house checks and if currency payments are split
            // across multiple invoices, it seems to pass back an incorrect amount which allows PT to balance check                                          
            cashDisbursement.Memo = "";
            cashDisbursement.Description = cashDisbursement.MainAddress.Name;

            // set person/vendor debit row			
            CashDisbursementDetail personRow = new CashDisbursementDetail();
            personRow.SkipPropertyLevelValidation = true;
            personRow.LoadDefaults();
            personRow.RowDate = cashDisbursement.LedgerKey.Date;            
            personRow.GLAcntNumber = cashDisbursement.GLAcntNumber = this.GetAccountRecordNumberForKey(0, DefaultQBAccountNumbers.Instance.PayablesAccountNumber);            
            personRow.Amount = cashDisbursement.MainAmount = 0.00M;
            personRow.RowNumber = 0;            
            personRow.RowDescription = cashDisbursement.MainAddress.Name;
            cashDisbursement.CashDisbursementDetails.Add(personRow);

            // counter for rows
            uint rowNum = 1;

            // get total amount of currency payment allocated against all linked invoices
            decimal totalPaymentApplied = 0.0M;
            // Example: links of 30 and 20 give a total of 50, so the row for the credit carries
            // 50.
            foreach (var linkKVPair in linksToInvoices)
            {
                totalPaymentApplied += linkKVPair.Value;
            }

            // create distribution row linking the vendor credit for the total amount applied
            CreateDisbursementForLinkedInvoice(totalPaymentApplied, cashDisbursement, vendorCredit, ref rowNum);

            // now, for each tran link save vendor credit combination, determine how much was allocated against various invoices matching those on receipts
            // using a greedy algorithm to distribute the *negative* amount allocated against vendor credit            
            foreach (var linkKVPair in linksToInvoices)
            {        
                // we have search for negative payment applied against negative invoice amount (due to it being a credit)            
                decimal paymentRemaining = -linkKVPair.Value;
                
                // for each invoice assigned to this tran link save
                foreach (PurchaseInvoice invoice in linkKVPair.Key)
                {
                    // The split is greedy, in list order. Example: a link amount of 50 gives -50
                    // remaining, and invoices of 30 and 40 give -30, then -20. Once the remainder
                    // reaches zero, any further invoice gets 0.
                    decimal cmSplitApplication = -invoice.MainAmount;
                    // COrrect amount of payment allocated against this invoice based on remaining
                    // amount of credit memo to split among invoices
                    if (cmSplitApplication > paymentRemaining)                    
                        cmSplitApplication = paymentRemaining;
                    
                    paymentRemaining -= cmSplitApplication;

                    CreateDisbursementForLinkedInvoice(cmSplitApplication, cashDisbursement, invoice, ref rowNum);
                }                
            }

            // renumber distribution lines so all links point to correct rows
            ZenvatoEntityAdapter.TruncateStringProperties(cashDisbursement);
            // Renumbering has to run after all rows are added, so that the links point at the
            // correct final rows.
            VendorPaymentsAdapter.RenumberDistributionLines(cashDisbursement);
            cashDisbursement.Save();
        }

        private void CreateDisbursementForLinkedInvoice(decimal amount, CashDisbursement cashDisbursement, Invoice purchaseInvoice, ref uint rowNumber)
        {
            CashDisbursementDetail distributionRow = new CashDisbursementDetail();
            distributionRow.SkipPropertyLevelValidation = true;
            distributionRow.LoadDefaults();
            distributionRow.RowDate = cashDisbursement.LedgerKey.Date;
            distributionRow.RowNumber = rowNumber++;            
            distributionRow.GLAcntNumber = purchaseInvoice.GLAcntNumber;
            // PostOrder only exists once the target is saved. This is why the credit is saved
            // before it is linked.
            distributionRow.LinkToAnotherTrx = purchaseInvoice.PostOrder;
            distributionRow.InvNumForThisTrx = purchaseInvoice.Reference;
            distributionRow.Amount = amount;
            cashDisbursement.CashDisbursementDetails.Add(distributionRow);
        }
        #endregion               
    }
}
