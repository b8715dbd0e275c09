/*
 * Imports QuickBooks deposits into Zenvato. For each deposit document it follows the chain of
 * transaction lines, builds one general journal entry from the header line and the detail lines,
 * and stamps a deposit ticket id and date on the oldest matching undeposited cash receipt.
 * ExtractTables must run before TransactionCount, GetDocRowInfo or MapDoc, because those read the
 * typed tables it caches. Journal entries are saved inside MapData as each document finishes,
 * while matched receipts accumulate in one list that SaveEntityList saves at the end. Receipt
 * lookup goes through the DepositsReceiptsLinking singleton, so the keys built here must be
 * formatted exactly like the keys that class builds from receipts.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Sage.DALRONO.RALNONO.Import.Intuit.QuickBooks;
using Sage.DALRONO.RALNONO.Import.Intuit.QuickBooks.Schema;
using Sage.DALRONO.RALNONO.Framework.BusinessLogic;
using Sage.DALRONO.RALNONO.Framework.Common;
using Sage.Zenvato.BusinessLogic;
using Sage.Zenvato.Common;
using Sage.Zenvato.BusinessLogic.Collections;

namespace Sage.Zenvato.Import.QuickBooks.BusinessLogic
{
    /// <summary>
    /// Import adapted to create a list of new Zenvato CashReceipt  business logic objects.  
    /// </summary>
    /// 
    public class DepositsAdapter : TransactionImportAdapter
    {
        #region fields
        /// <summary>
        /// Created by CreateEntityList. It gathers every matched receipt across all documents, and
        /// SaveEntityList saves them together.
        /// </summary>
        private CashReceiptList m_cashReceiptList;
        /// <summary>
        /// Journal entry for the document being mapped. MapData resets it to null, and a header
        /// line replaces it. A detail line attaches to it only if a header line came earlier in the
        /// chain.
        /// </summary>
        private GJEntry m_gjEntry;
        /// <summary>
        /// Used as a set, since the values are ignored. It holds every deposit ticket id issued so
        /// far, so no two documents get the same id.
        /// </summary>
        Dictionary<string, int> m_depositTicketIDSet = new Dictionary<string, int>();
        /// <summary>
        /// The same kind of set, for journal entry references. Its collisions are resolved
        /// independently of the ticket ids but draw on the same UniqueDocumentCounter.
        /// </summary>
        Dictionary<string, int> m_gjEntryIDSet = new Dictionary<string, int>();
        /// <summary>
        /// Ticket id of the current document. Every receipt matched while that document's lines are
        /// processed is stamped with it.
        /// </summary>
        private string m_depositTicketId = null;
        /// <summary>
        /// Reset to false for each document and set to true when a header line is processed.
        /// </summary>
        bool m_headerTranLineWasFound = false;
        private DepositsDataSet m_typedDataSet;
        private DepositsDataSet.TranDocsDataTable m_tranDocsTable;
        private DepositsDataSet.TranLinesDataTable m_tranLinesTable;
        /// <summary>
        /// EntityType value that GetCustVendRecNumber resolves as a customer.
        /// </summary>
        private const string COND_CUST = "CustJob";
        /// <summary>
        /// Format string filled with the running count of cash-back lines to build the message
        /// shown after conversion.
        /// </summary>
        private string m_sDepositWithCashBackFormat = ResourceManager.Instance.GetString("Conversion.QuickBooks.QuickBooksToZenvato.DepositWithCashbackDetected.LogInfoText");
        /// <summary>
        /// Counts, across all documents, the detail lines that have a positive amount. It is never
        /// reset between documents.
        /// </summary>
        private int m_iDrepositsWithCashBack = 0;

        #endregion
        
        public override string ProgressName
        {
            get
            {
                return ResourceManager.Instance.GetString("Conversion.QuickBooks.Deposit.ProgressText");
            }
        }

        public override string TransactionTypeName
        {
            get
            {
                return ResourceManager.Instance.GetString("Conversion.QuickBooks.Deposit.TransactionTypeName");
            }
        }

        protected override int TransactionCount
        {
            get
            {
                // Null until ExtractTables has run.
                return m_tranDocsTable.Count;
            }
        }

        public override List<QuickBooksEntities> Dependencies
        {
            get
            {
                // Built once on first access. It lists deposits and payment methods, and the
                // payment methods table is later read as associatedData[0].
                if (m_dependencies == null)
                {
                    m_dependencies = new List<QuickBooksEntities>();
                    m_dependencies.Add(QuickBooksEntities.Deposits);
                    m_dependencies.Add(QuickBooksEntities.PaymentMethods);
                }
                return m_dependencies;
            }
        }

        protected override void CreateEntityList()
        {
            m_cashReceiptList = new CashReceiptList();
        }

        protected override void ExtractTables(DataSet transactionDataset)
        {
            // Get typed dataset and tables
            m_typedDataSet = (DepositsDataSet)transactionDataset;

            m_tranDocsTable = m_typedDataSet.TranDocs;
            m_tranLinesTable = m_typedDataSet.TranLines;
        }

        protected override TransactionImportAdapter.DocRowInfo GetDocRowInfo(int i)
        {
            // i is the position of the row in TranDocs, not the document's Key.
            DepositsDataSet.TranDocsRow drDoc = (DepositsDataSet.TranDocsRow)m_tranDocsTable.Rows[i];

            return new DocRowInfo(drDoc.Date, drDoc.DocumentNumber, drDoc.Key);
        }

        protected override void MapDoc(int i, params DataTable[] associatedData)
        {
            DepositsDataSet.TranDocsRow drDoc = (DepositsDataSet.TranDocsRow)m_tranDocsTable.Rows[i];
            // associatedData[0] must be the payment methods table, because GetPaymentMethod casts
            // its rows to PaymentMethodsRow.
            MapData(drDoc, m_tranLinesTable, associatedData[0]);
        }

        protected override void SaveEntityList()
        {
            m_cashReceiptList.Save();
        }
        
        /// <summary>
        /// Maps one deposit document. It assigns a unique ticket id, walks the document's line
        /// chain so each line either builds the journal entry or matches a receipt, and then saves
        /// the entry only if its header account was mapped.
        /// </summary>
        private void MapData(DepositsDataSet.TranDocsRow drDoc, DepositsDataSet.TranLinesDataTable tranLinesTable, params DataTable[] associatedData)
        {
            // depositTicketId: date of the transaction, suffixed with a counter if already used
            string depositTicketId = drDoc.Date.ToString("MM/dd/yyyy").Replace("/", string.Empty);
            // The date formatted as MM/dd/yyyy without slashes is an eight-digit MMddyyyy string,
            // so the 20-character cap leaves it unchanged.
            depositTicketId = StringUtilities.Head(depositTicketId.Trim(), 20).Trim();

            string depositTicketIdTruncated = depositTicketId;

            // When another document on the same date already took the base id, a candidate is
            // built from the base id, a dash and the current UniqueDocumentCounter, capped at 20
            // characters. The counter rises on every attempt, so suffixes are shared with other
            // documents and are not numbered per date.
            while (m_depositTicketIDSet.ContainsKey(depositTicketIdTruncated))
            {
                depositTicketIdTruncated = StringUtilities.AddSuffix(depositTicketId, "-", this.UniqueDocumentCounter, 20).Trim();
                ++this.UniqueDocumentCounter;
            }
            m_depositTicketId = depositTicketIdTruncated;
            m_depositTicketIDSet.Add(m_depositTicketId, 0);

            m_headerTranLineWasFound = false;
            m_gjEntry = null;
            // Lines form a linked list. FirstTransaction gives the first line's Key, each line's
            // NextTransaction gives the next one, and 0 ends the chain.
            for (int tranLineIndex = drDoc.FirstTransaction; tranLineIndex != 0; )
            {
                // Get the detail row
                DataRow[] drTranLineRows = tranLinesTable.Select("Key = " + tranLineIndex.ToString());

                // Zero matches or duplicate keys are logged with the match count. When there are
                // duplicates, the first row is used.
                if (drTranLineRows.Length != 1)
                {
                    // abnormal case : 0 or more rows found
                    string sWarningText = string.Format(ResourceManager.Instance.GetString("Conversion.QuickBooks.Deposit.MoreThanOneDetailRow.LogInfoText"), drTranLineRows.Length, tranLineIndex.ToString());
                    QuickBooksConversionLogFile.Instance.WarnFormat(LogFile.LogCategory.Conversion, sWarningText);
                }
                // With no matching row the chain cannot continue, so the loop stops and the lines
                // already processed are kept.
                if (drTranLineRows.Length >= 1)
                {
                    DepositsDataSet.TranLinesRow drTranLine = (DepositsDataSet.TranLinesRow)drTranLineRows[0];
                    ProcessDepositTranLine(drTranLine, associatedData);
                    tranLineIndex = drTranLine.NextTransaction;
                }
                else
                {
                    // SAFE TERMINATION
                    break;
                }

            }
            //Save the gj transaction only if its account was mapped
            if (m_gjEntry != null && m_gjEntry.LedgerKey.RecordNumber != 0)
            {           
                // RecordNumber stays 0 when MapQBAccount2GLAccount found no account for the
                // header. m_gjEntry stays null when the chain had no header line.
                ZenvatoEntityAdapter.TruncateStringProperties(m_gjEntry);
                // An entry that fails validation is not saved, and nothing is logged here.
                if (ValidateTransaction(m_gjEntry))
                {
                    QuickBooksConversionLogFile.Instance.InfoFormat(LogFile.LogCategory.Conversion, ResourceManager.Instance.GetString("Conversion.QuickBooks.Deposit.HeaderRow.LogInfoText"), drDoc.Key, m_gjEntry.LedgerKey.RecordNumber, m_gjEntry.GLAcntNumber, m_gjEntry.MainAmount);
                    m_gjEntry.Save();
                }
            }
            else
            {
                // Logged both when no header line was found and when its account was unmapped. In
                // either case the detail rows are dropped, but receipts already matched stay in
                // the list to be saved.
                QuickBooksConversionLogFile.Instance.ErrorFormat(LogFile.LogCategory.Conversion, ResourceManager.Instance.GetString("Conversion.QuickBooks.Deposit.HeaderRow.KeyNotMapped.LogErrorText"), drDoc.Key);
            }
        }

        protected void ProcessDepositTranLine(DepositsDataSet.TranLinesRow drLine, params DataTable[] associatedData)
        {
            // A line is the header when DocumentMain is "T". That line carries the bank account
            // and the deposit total.
            if (IsHeaderLine(drLine))
            {
                // If header row
                // add a gj transaction, get the ledger and set the mainamount
                // add a gj transdetail, set the glaccount
                
                ProcessDepositTranLineHeader(drLine, associatedData);
                m_headerTranLineWasFound = true;
            }
            // If detail row
            else
            { 
                // Runs before the cash-back check, so every detail line is both journaled and
                // matched.
                ProcessDepositTranLineNonHeader(drLine, associatedData); 

                // cashbackrelated
                if (drLine.Amount > 0)
                {                   
                    // A positive amount on a detail line is counted as cash back. The message is
                    // rebuilt each time, so only the final count is reported.
                    ++m_iDrepositsWithCashBack;
                    m_sAfterConversionLogMessage = string.Format(m_sDepositWithCashBackFormat, m_iDrepositsWithCashBack);
                }
            }
        }

        protected void ProcessDepositTranLineHeader(DepositsDataSet.TranLinesRow drLine, params DataTable[] associatedData)
        {
            // Returns 0 when the QuickBooks account has no mapped GL account. MapData relies on
            // this to skip saving the entry.
            int glAccount = MapQBAccount2GLAccount(drLine.Account);
            m_gjEntry = new GJEntry();
            // Validation is deferred to ValidateTransaction in MapData. LoadDefaults runs before
            // the fields below so it cannot overwrite them.
            m_gjEntry.SkipPropertyLevelValidation = true;
            m_gjEntry.LoadDefaults();
            
            //    Period is the Period Number, from the date in Transaction
            m_gjEntry.JournalKey.Period = GLPeriods.Instance.GetPeriodForDate(drLine.Date);
            // 0 marks the entry as not posted.
            m_gjEntry.TrxIsPosted = 0;

            //Header is the glaccount and mainamount
            m_gjEntry.LedgerKey.RecordNumber = glAccount;
            m_gjEntry.LedgerKey.Date = drLine.Date;

            // Reference = DEP + date, suffixed with a counter if already used
            string gjEntryReference = "DEP";
            // "DEP" plus the eight date digits gives eleven characters, well within the
            // 20-character cap.
            gjEntryReference += drLine.Date.ToString("MM/dd/yyyy").Replace("/", string.Empty);
            gjEntryReference = StringUtilities.Head(gjEntryReference.Trim(), 20).Trim();
            string gjEntryReferenceTruncated = gjEntryReference;

            // Same collision scheme as the deposit ticket id, using a separate set of used
            // references.
            while (m_gjEntryIDSet.ContainsKey(gjEntryReferenceTruncated))
            {
                gjEntryReferenceTruncated = StringUtilities.AddSuffix(gjEntryReference, "-", this.UniqueDocumentCounter, 20).Trim();
                ++this.UniqueDocumentCounter;
            }
            m_gjEntry.Reference = gjEntryReferenceTruncated;
            m_gjEntryIDSet.Add(gjEntryReferenceTruncated, 0);

            // Bank Account
            m_gjEntry.GLAcntNumber = glAccount;

            //    Header         Amount
            m_gjEntry.MainAmount = drLine.Amount;

            //Detail is just the gldetail
            GJEntryDetail gjEntryDetail = new GJEntryDetail();
            gjEntryDetail.SkipPropertyLevelValidation = true;
            gjEntryDetail.LoadDefaults();
            gjEntryDetail.RowDate = drLine.Date;
            // Resolves the same account as glAccount, so this first detail row carries the
            // header's account and amount.
            gjEntryDetail.GLAcntNumber = MapQBAccount2GLAccount(drLine.Account);
            gjEntryDetail.Amount = drLine.Amount;
            // Row numbers are 1-based in insertion order. The header's detail is row 1 when the
            // header is the first line in the chain.
            gjEntryDetail.RowNumber = (uint)m_gjEntry.GJEntryDetails.Count + 1;
            m_gjEntry.GJEntryDetails.Add(gjEntryDetail);
        }

        protected void ProcessDepositTranLineNonHeader(DepositsDataSet.TranLinesRow drLine, params DataTable[] associatedData)
        {
            // Add a detail row to the journal entry with the amount of the line
            GJEntryDetail gjEntryDetail = new GJEntryDetail();
            gjEntryDetail.SkipPropertyLevelValidation = true;
            gjEntryDetail.LoadDefaults();
            
            gjEntryDetail.RowDate = drLine.Date;
            gjEntryDetail.GLAcntNumber = MapQBAccount2GLAccount(drLine.Account); 
            gjEntryDetail.Amount = drLine.Amount;
            // Detail lines seen before any header are not journaled, but the receipt matching
            // below still runs for them.
            if (m_gjEntry != null)
            {
                gjEntryDetail.RowNumber = (uint)m_gjEntry.GJEntryDetails.Count + 1;
                m_gjEntry.GJEntryDetails.Add(gjEntryDetail);
            }

            // Skip the receipt matching if this is a simple transfer transaction
            if (!IsSimpleTransferTransaction(drLine))
            { 
                // Find the matching cash receipt and set its deposit ticket id.
                // Iterate through the index types for matching cash receipts to deposit,
                //  and compare the cash receipt from the indexed list with the deposit tran line 
                //  using matching index criteria
                CashReceipt cashReceipt = null;
                // Tries the indexes from most to least specific: customer, amount, method and
                // reference first, then customer, amount and method, then customer and amount. The
                // first index that yields an undeposited receipt wins.
                for (DepositsReceiptsLinking.IndexIDEnum indexID = 0; indexID < DepositsReceiptsLinking.IndexIDEnum.IndexCount; ++indexID)
                {                    
                    // Each call looks up the customer or vendor again. An unmatched entity can
                    // therefore be logged once for each index tried.
                    string indexKey = GetIndexKeyForDepositTranLine(drLine, indexID, associatedData);
                    cashReceipt = FindNonDepostedReceipt(indexKey, indexID);
                    if (cashReceipt != null)
                        break;
                }

                if (cashReceipt != null)
                {
                    // This receipt is the object stored in the linking index, so setting its
                    // ticket id excludes it when later lines search for an undeposited receipt.
                    cashReceipt.DepositTicketId = m_depositTicketId;
                    cashReceipt.DepositDate = drLine.Date;

                    ZenvatoEntityAdapter.TruncateStringProperties(cashReceipt);
                    // A receipt that fails validation keeps the ticket id just set on it but is
                    // not added to the list that gets saved.
                    if (ValidateTransaction(cashReceipt))
                    {
                        m_cashReceiptList.Add(cashReceipt);
                    }
                }
                else
                {
                    // Logged when no index produced an undeposited receipt for this line.
                    string logMessage = string.Format(ResourceManager.Instance.GetString("Conversion.QuickBooks.Deposit.NotMatchingReceiptRecord.LogInfoText"), drLine.Key, drLine.Date.ToShortDateString(), drLine.Amount, drLine.EntityType, drLine.Entity);
                    QuickBooksConversionLogFile.Instance.InfoFormat(LogFile.LogCategory.Conversion, logMessage);
                }
            }
        }
        
        protected CashReceipt FindNonDepostedReceipt(string keyForReceipts, DepositsReceiptsLinking.IndexIDEnum indexID)
        {
            CashReceipt cashReceipt = null;
            
            // Null when no receipt was indexed under this key.
            List<CashReceipt> receipts = DepositsReceiptsLinking.Instance.FindReceipts(keyForReceipts, indexID);

            if (receipts != null && receipts.Count > 0)
            {
                cashReceipt = FindOldestNonDepositedReceipt(receipts);
            }
            return cashReceipt;
        }

        protected bool IsHeaderLine(DepositsDataSet.TranLinesRow drLine)
        {
            // Any other DocumentMain value, including empty, makes the line a detail line.
            return drLine.DocumentMain == "T";
        }
        protected uint GetCustVendRecNumber(DepositsDataSet.TranLinesRow tranLineRow)
        {
            
            uint custVendRecordNumber = 0;

            // Any EntityType other than the three cases leaves the number at 0, which is then
            // logged.
            switch (tranLineRow.EntityType)
            {
                // A line for a job is resolved through the customer lookup as well.
                case DepositsAdapter.COND_CUST: // "CustJob", is Entity a customer or job?
                    //Note that if a Payment to a job is had, the 'Entity' is still mapped as a customer!
                    custVendRecordNumber = (uint)GetCustomerRecordNumberForKey((int)tranLineRow.Entity);
                    break;
                case "Vendor":
                    custVendRecordNumber = LookupEntity("Vendor", (int)tranLineRow.Entity);
                    break;
                // With no entity type, a customer match takes priority, and the vendor lookup runs
                // only when the customer lookup returns 0.
                case "": // Try Customer first, then Vendor if no customer matched
                    custVendRecordNumber = (uint)GetCustomerRecordNumberForKey((int)tranLineRow.Entity);

                    if (custVendRecordNumber == 0)
                    {
                        custVendRecordNumber = LookupEntity("Vendor", (int)tranLineRow.Entity);                   
                    }
                    break;
            }

            // The value is unsigned, so this is true only when it is 0, meaning no entity was
            // resolved.
            if (custVendRecordNumber <= 0)
            {
                // deposit tran line does not have a matching entity
                string logMessage = string.Format(ResourceManager.Instance.GetString("Conversion.QuickBooks.Deposit.NotMatchingEntityNumber.LogInfoText"), tranLineRow.Key, tranLineRow.Date.ToShortDateString(), tranLineRow.Amount, tranLineRow.EntityType, tranLineRow.Entity);
                QuickBooksConversionLogFile.Instance.InfoFormat(LogFile.LogCategory.Conversion, logMessage);
            }

            return custVendRecordNumber;
        }

        protected uint LookupEntity(string mappingName, int entity)
        {
            // Returns 0 for an unknown mapping name or when no record exists for the key. A job
            // resolves to its parent customer's record number.
            uint recNumber = 0;

            switch (mappingName)
            {
                case "Customer":
                    Customer customer = GetCustomerForKey(entity);

                    if (customer == null)
                        break;
                    recNumber = (uint)customer.RecordNumber;
                    break;

                case "Job":
                    Job job = GetJobForKey(entity);

                    if (job == null)
                        break;
                    // return the parent customer
                    recNumber = (uint)job.CustomerRecordNumber;
                    break;

                case "Vendor":
                    Vendor vendor = GetVendorForKey(entity);

                    if (vendor != null)
                        recNumber = (uint)vendor.RecordNumber;
                    break;
            }
            return recNumber;
        }

        protected string GetPaymentMethod(DepositsDataSet.TranLinesRow tranLineRow, params DataTable[] associatedData)
        {
            string sPaymentMethod = string.Empty;

            // Finds the payment method whose Key equals the line's PaymentMethod. With no match
            // the result stays empty, and the key then carries an empty method part.
            DataRow[] rows = associatedData[0].Select("Key = " + tranLineRow.PaymentMethod.ToString());

            if (rows.Length != 0)
            {
                // Capped at 20 characters to match the length of receipt payment methods.
                sPaymentMethod = StringUtilities.Head(((PaymentMethodsDataSet.PaymentMethodsRow)(rows[0])).Name.Trim(), 20).Trim();
            }
            return sPaymentMethod;
        }

        /// <summary>
        /// Builds the lookup key for one index. Its format must match GetIndexKey in
        /// DepositsReceiptsLinking, because a deposit line only finds a receipt whose key is
        /// string-equal.
        /// </summary>
        protected string GetIndexKeyForDepositTranLine(DepositsDataSet.TranLinesRow tranLineRow, DepositsReceiptsLinking.IndexIDEnum indexID, params DataTable[] associatedData)
        {            
            string keyForReceipts = string.Empty;            
            uint custVendRecordNumber = GetCustVendRecNumber(tranLineRow);
            string sPaymentMethod = string.Empty;

            // A deposit line's amount is the negative of the receipt amount. For example, a line
            // of -125.5 becomes 125.5, and "N2" gives "125.50". Both sides format with "N2" under
            // the same culture, so group separators such as "1,234.50" also match.
            decimal depositAmount = -tranLineRow.Amount;

            switch (indexID)
            {
                case DepositsReceiptsLinking.IndexIDEnum.ByCustomerAmountMethodRef:
                    sPaymentMethod = GetPaymentMethod(tranLineRow, associatedData);
                    // The method is uppercased on both sides, and the line's DocumentNumber is
                    // compared with the receipt's Reference. For example, customer 42 with a
                    // cheque referenced 1001 gives "42-125.50-CHECK-1001".
                    keyForReceipts = string.Format("{0}-{1}-{2}-{3}", custVendRecordNumber, depositAmount.ToString("N2"), sPaymentMethod.ToUpper(), tranLineRow.DocumentNumber);
                    break;
                case DepositsReceiptsLinking.IndexIDEnum.ByCustomerAmountMethod:
                    sPaymentMethod = GetPaymentMethod(tranLineRow, associatedData);
                    keyForReceipts = string.Format("{0}-{1}-{2}", custVendRecordNumber, depositAmount.ToString("N2"), sPaymentMethod.ToUpper());
                    break;
                case DepositsReceiptsLinking.IndexIDEnum.ByCustomerAmount:
                    // The loosest key, used only when the method-based keys found nothing. For
                    // example: "42-125.50".
                    keyForReceipts = string.Format("{0}-{1}", custVendRecordNumber, depositAmount.ToString("N2"));
                    break;
            }
            return keyForReceipts;
        }

        /// <summary>
        ///  Selects and returns the oldest CashReceipt that isn't deposited from a list of receipts  
        /// </summary>
        /// <param name="receipts"></param>
        /// <returns>CashReceipt</returns>
        protected CashReceipt FindOldestNonDepositedReceipt(List<CashReceipt> receipts)
        {
            Sage.Zenvato.BusinessLogic.CashReceipt cashReceipt = null;
            foreach (CashReceipt rcpt in receipts)
            {
                // A null or empty ticket id means the receipt is not yet deposited.
                if (rcpt.DepositTicketId == null || rcpt.DepositTicketId == string.Empty)
                {
                    // The earliest LedgerKey.Date wins. Because the comparison is strict, the
                    // first receipt in list order is kept when dates tie.
                    if (cashReceipt == null || cashReceipt.LedgerKey.Date > rcpt.LedgerKey.Date)
                    {
                        cashReceipt = rcpt;
                    }                    
                }
            }            

            // Null when every receipt in the list has already been deposited.
            return cashReceipt;
        }

        protected int MapQBAccount2GLAccount(uint qbAccount)
        {
            int nAcctNumber = 0;
            // Yields 0 when the QuickBooks account key has no imported account.
            Account account = GetAccountForKey((int)qbAccount);
            if (account != null)
                nAcctNumber = account.GLAccountNumber;

            return nAcctNumber;
        }

        /// <summary>
        /// Simple Transfer transactions have zero for the Entity column in their details.
        /// </summary>
        /// <param name="drLine">The transaction row detail</param>
        /// <returns>bool</returns>
        protected bool IsSimpleTransferTransaction(DepositsDataSet.TranLinesRow drLine)
        {
            // Transfers skip receipt matching entirely but are still added to the journal entry.
            return (drLine.Entity == 0);
        }

    }
}
