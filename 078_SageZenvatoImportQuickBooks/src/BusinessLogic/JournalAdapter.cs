/*
 * Imports QuickBooks general journal documents as unposted general journal entries, except that a
 * document with a customer or vendor line can become a customer or vendor credit memo instead. The
 * overrides share state through the fields: ExtractTables must run before TransactionCount,
 * GetDocRowInfo or MapDoc read the tables, and CreateEntityList must run before any entry is added
 * or SaveEntityList is called. MapDoc passes each document row to MapData, which first tries the
 * credit memo path. Only if that path declines does MapData follow the document's chain of line
 * keys to build the journal entry. Journal entries are collected and saved together, while credit
 * memos are saved one at a time as they are built.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Data;
using Sage.DALRONO.RALNONO.Import.Intuit.QuickBooks;
using Sage.Zenvato.Common;
using Sage.Zenvato.DataTypes;
namespace Sage.Zenvato.Import.QuickBooks.BusinessLogic
{
	public class JournalAdapter : TransactionImportAdapter
	{
		#region variables
        /// <summary>
        /// Journal entries built by MapData, saved in one batch by SaveEntityList; credit memos
        /// never go into this list.
        /// </summary>
        private Sage.Zenvato.BusinessLogic.Collections.GJEntryList m_genJournalEntryList;
		/// <summary>
		/// Set by ExtractTables; the two table fields below are views into this same typed dataset.
		/// </summary>
		private Sage.DALRONO.RALNONO.Import.Intuit.QuickBooks.Schema.JournalDataSet m_journalTypedDataSet;
		private Sage.DALRONO.RALNONO.Import.Intuit.QuickBooks.Schema.JournalDataSet.TranDocsDataTable m_journalTranDocsTable;
		private Sage.DALRONO.RALNONO.Import.Intuit.QuickBooks.Schema.JournalDataSet.TranLinesDataTable m_journalTranLinesTable;
		#endregion

		#region constructor
        public JournalAdapter()
			: base()
		{
		}
        #endregion

        #region Properties
        public override string ProgressName
        {
            get { return ResourceManager.Instance.GetString("Conversion.QuickBooks.Journal.ProgressText"); }
        }

        public override string TransactionTypeName
        {
            get { return ResourceManager.Instance.GetString("Conversion.QuickBooks.Journal.TransactionTypeName"); }
        }

        protected override int TransactionCount
        {
            // Counts document rows only; line rows are reached through each document.
            get { return m_journalTranDocsTable.Count; }
        }

        public override List<QuickBooksEntities> Dependencies
        {
            get
            {
                // Built lazily on first read and reused afterwards; the list holds only the
                // Journal entity.
                if (m_dependencies == null)
                {
                    m_dependencies = new List<QuickBooksEntities>();
                    m_dependencies.Add(QuickBooksEntities.Journal);
                }
                return m_dependencies;
            }
        }
        #endregion

        #region Private Methods
        protected override void CreateEntityList()
        {
            m_genJournalEntryList = new Sage.Zenvato.BusinessLogic.Collections.GJEntryList();
        }

        protected override void ExtractTables(DataSet transactionDataset)
        {
            // The cast throws InvalidCastException if the dataset passed in is not a
            // JournalDataSet.
            m_journalTypedDataSet = (Sage.DALRONO.RALNONO.Import.Intuit.QuickBooks.Schema.JournalDataSet)transactionDataset;
            m_journalTranDocsTable = m_journalTypedDataSet.TranDocs;
            m_journalTranLinesTable = m_journalTypedDataSet.TranLines;
        }

        protected override DocRowInfo GetDocRowInfo(int i)
        {
            // The index i is a position in the TranDocs rows, and the same index is used by
            // MapDoc.
            Sage.DALRONO.RALNONO.Import.Intuit.QuickBooks.Schema.JournalDataSet.TranDocsRow drDoc = (Sage.DALRONO.RALNONO.Import.Intuit.QuickBooks.Schema.JournalDataSet.TranDocsRow)m_journalTranDocsTable.Rows[i];
            return new DocRowInfo(drDoc.Date, drDoc.DocumentNumber, drDoc.Key);
        }

        /// <summary>
        /// The associatedData tables are ignored; lines are always taken from the TranLines table
        /// kept by ExtractTables.
        /// </summary>
        protected override void MapDoc(int i, params System.Data.DataTable[] associatedData)
        {
            Sage.DALRONO.RALNONO.Import.Intuit.QuickBooks.Schema.JournalDataSet.TranDocsRow drDoc = (Sage.DALRONO.RALNONO.Import.Intuit.QuickBooks.Schema.JournalDataSet.TranDocsRow)m_journalTranDocsTable.Rows[i];
            MapData(drDoc, m_journalTranLinesTable);
        }

        protected override void SaveEntityList()
        {
            // The list is saved first and then registered under the key "Journal" in
            // EntityListHash.
            m_genJournalEntryList.Save();
            EntityListHash.Add("Journal", m_genJournalEntryList);
        }

        private void MapData(Sage.DALRONO.RALNONO.Import.Intuit.QuickBooks.Schema.JournalDataSet.TranDocsRow drDoc, Sage.DALRONO.RALNONO.Import.Intuit.QuickBooks.Schema.JournalDataSet.TranLinesDataTable tranLinesTable)
        {
            // A true result means the document was taken by the credit memo path and must not also
            // become a journal entry. A false result means it was not, including when that path
            // gave up on a missing customer, vendor or account.
            if (ProcessDocumentRelatedToAnEntity(drDoc, tranLinesTable))
                return;
            Sage.Zenvato.BusinessLogic.GJEntry genJournalEntry = new Sage.Zenvato.BusinessLogic.GJEntry();
            // Property-level checks are turned off while the entry is filled in; the whole entry
            // is checked once by ValidateTransaction further down.
            genJournalEntry.SkipPropertyLevelValidation = true;
            genJournalEntry.LoadDefaults();
            genJournalEntry.JournalKey.Period = Sage.Zenvato.BusinessLogic.GLPeriods.Instance.GetPeriodForDate(drDoc.Date);
            genJournalEntry.TrxIsPosted = 0;
            genJournalEntry.LedgerKey.Date = drDoc.Date;
            // The unique reference is built from the QuickBooks document number, and the same
            // generator produces and logs it.
            genJournalEntry.Reference = ReferenceFactory.JournalGenerator.GenerateUniqueReferenceAndLog(drDoc.DocumentNumber, drDoc.TransactionType, "General Journal", drDoc.Date);
            int firstTransaction = drDoc.FirstTransaction;
            while (firstTransaction != 0)
            {
                // A data table filter lookup on the line key; only the first match is used.
                DataRow[] tranLineRow = tranLinesTable.Select("Key = " + firstTransaction);
                if(tranLineRow.Length > 0)
                {
                    Sage.DALRONO.RALNONO.Import.Intuit.QuickBooks.Schema.JournalDataSet.TranLinesRow drLine = (Sage.DALRONO.RALNONO.Import.Intuit.QuickBooks.Schema.JournalDataSet.TranLinesRow)tranLineRow[0];
                    Sage.Zenvato.BusinessLogic.GJEntryDetail genJournalEntryDetail = new Sage.Zenvato.BusinessLogic.GJEntryDetail();
                    genJournalEntryDetail.SkipPropertyLevelValidation = true;
                    genJournalEntryDetail.LoadDefaults();
                    genJournalEntryDetail.RowDate = drLine.Date;
                    // Lines with no account get no detail row, but their NextTransaction is still
                    // followed so the lines after them are not lost.
                    if (drLine.Account == 0)
                    {
                        firstTransaction = drLine.NextTransaction;
                        continue;
                    }
                    genJournalEntryDetail.RowNumber = drLine.Line + 1;
                    Sage.Zenvato.BusinessLogic.Account account = GetAccountForKey((int)drLine.Account);
                    // When no account matches, GLAcntNumber keeps whatever LoadDefaults set.
                    if (account != null)
                        genJournalEntryDetail.GLAcntNumber = account.GLAccountNumber;
                    genJournalEntryDetail.Amount = drLine.Amount;
                    // Trimmed before cutting so leading spaces do not use up the 160 characters,
                    // and trimmed again because the cut can leave a trailing space.
                    genJournalEntryDetail.RowDescription = StringUtilities.Head(drLine.Memo.Trim(), 160).Trim();
                    QuickBooksConversionLogFile.Instance.InfoFormat(Sage.DALRONO.RALNONO.Framework.Common.LogFile.LogCategory.ImportData, ResourceManager.Instance.GetString("Conversion.QuickBooks.Journal.DetailRow.LogInfoText"), drLine.Key, genJournalEntryDetail.RowNumber, genJournalEntryDetail.GLAcntNumber, drLine.Amount, genJournalEntryDetail.Amount);
                    genJournalEntry.GJEntryDetails.Add(genJournalEntryDetail);
                    firstTransaction = drLine.NextTransaction;
                }
                else
                {
                    QuickBooksConversionLogFile.Instance.ErrorFormat(Sage.DALRONO.RALNONO.Framework.Common.LogFile.LogCategory.ImportData, ResourceManager.Instance.GetString("Conversion.QuickBooks.Journal.DetailRowNotMapped.LogErrorText"), firstTransaction);
                    break;//We won't continue reading the line detail if we can't find a line, 
                    //since we have no way of finding out any more lines.
                }
            }
            // The entry is still checked when the chain broke early, so it may hold only the lines
            // read before the break.
            ZenvatoEntityAdapter.TruncateStringProperties(genJournalEntry);
            // An entry that fails validation is dropped and not added to the list.
            if (ValidateTransaction(genJournalEntry))
            {
                QuickBooksConversionLogFile.Instance.InfoFormat(Sage.DALRONO.RALNONO.Framework.Common.LogFile.LogCategory.ImportData, ResourceManager.Instance.GetString("Conversion.QuickBooks.Journal.HeaderRow.LogInfoText"), drDoc.Key, genJournalEntry.LedgerKey.RecordNumber, genJournalEntry.GLAcntNumber, genJournalEntry.MainAmount);
                m_genJournalEntryList.Add(genJournalEntry);
            }
        }

        /// <summary>
        /// In a General Journal, if a line is related to a customer or vendor, the journal entry
        /// is converted into a credit memo for that customer or vendor.
        /// </summary>
        /// <returns>
        /// true if the transaction is converted into a credit memo and should not be considered for regular import.
        /// </returns>
        private bool ProcessDocumentRelatedToAnEntity(Sage.DALRONO.RALNONO.Import.Intuit.QuickBooks.Schema.JournalDataSet.TranDocsRow drDoc, Sage.DALRONO.RALNONO.Import.Intuit.QuickBooks.Schema.JournalDataSet.TranLinesDataTable tranLinesTable)
        {
            //First, figure out if ANY line entry is related to a customer or vendor. THEN, we proceed to transform it.
            string searchString = string.Format("Document = {0}", drDoc.Key);
            // Lines are found by document key here, not by walking the chain, so lines skipped by
            // MapData are still checked.
            DataRow[] tranLineRows = tranLinesTable.Select(searchString);
            // Only the first line with a customer or vendor entity decides the path, in the order
            // Select returns the rows. Any other entity lines are then handled by that same
            // customer or vendor.
            foreach (DataRow tranLineRow in tranLineRows)
            {
                Sage.DALRONO.RALNONO.Import.Intuit.QuickBooks.Schema.JournalDataSet.TranLinesRow drLine = (Sage.DALRONO.RALNONO.Import.Intuit.QuickBooks.Schema.JournalDataSet.TranLinesRow)tranLineRow;
                if(drLine.EntityType == "CustJob")
                    return ProcessDocumentRelatedToACustomer(drDoc, tranLineRows, drLine.Entity);
                else if(drLine.EntityType == "Vendor")
                    return ProcessDocumentRelatedToAVendor(drDoc, tranLineRows, drLine.Entity);
            }

            //If it didn't contain either of those entities, then we return FALSE and process it as usual.
            return false;
        }

        private bool ProcessDocumentRelatedToACustomer(Sage.DALRONO.RALNONO.Import.Intuit.QuickBooks.Schema.JournalDataSet.TranDocsRow drDoc, DataRow[] tranLineRow, uint lineEntity)
        {
            // Mirrors ProcessDocumentRelatedToAVendor, but the header line is found by the
            // account's Zenvato type rather than by its QuickBooks account type.
            Sage.Zenvato.BusinessLogic.CustomerCreditMemo creditMemo = new Sage.Zenvato.BusinessLogic.CustomerCreditMemo();
            creditMemo.SkipPropertyLevelValidation = true;
            creditMemo.LoadDefaults();

            Sage.Zenvato.BusinessLogic.Customer customer = GetCustomerForKey((int)lineEntity);
            if (customer == null)
            {
                QuickBooksConversionLogFile.Instance.ErrorFormat(Sage.DALRONO.RALNONO.Framework.Common.LogFile.LogCategory.ImportData,
                    string.Format("The customer on a journal line was not found: {0}", lineEntity));
                // Returning false sends the document back to MapData to be imported as a general
                // journal entry.
                return false;
            }

            creditMemo.JournalKey.Period = Sage.Zenvato.BusinessLogic.GLPeriods.Instance.GetPeriodForDate(drDoc.Date);
            creditMemo.LedgerKey.Date = drDoc.Date;
            creditMemo.LastActivityDate = drDoc.Date;
            creditMemo.Reference = ReferenceFactory.PaymentSalesInvoiceAndCreditMemoGenerator.GenerateUniqueReferenceAndLog(drDoc.DocumentNumber, drDoc.TransactionType, "Credit Memo", drDoc.Date);
            creditMemo.TrxIsPosted = 0; // Make it unposted
            creditMemo.PrintCommentAtEnd = 1;   // print it as the final comment!

            // The journal becomes a memo only if one of its lines posts to an accounts receivable
            // account.
            bool customerFound = false;
            uint uiDetailLine = 1;
            foreach (DataRow tranLine in tranLineRow)
            {
                Sage.DALRONO.RALNONO.Import.Intuit.QuickBooks.Schema.JournalDataSet.TranLinesRow drLine = (Sage.DALRONO.RALNONO.Import.Intuit.QuickBooks.Schema.JournalDataSet.TranLinesRow)tranLine;

                Sage.Zenvato.BusinessLogic.Account acct = GetAccountForKey((int)drLine.Account);
                if (acct == null)
                {
                    // Lines whose account is not found but whose amount is zero are dropped. A
                    // nonzero amount on such a line stops the memo, and the document is imported
                    // as a journal entry instead.
                    if (drLine.Amount != 0)
                    {
                        QuickBooksConversionLogFile.Instance.ErrorFormat(Sage.DALRONO.RALNONO.Framework.Common.LogFile.LogCategory.ImportData,
                            string.Format("The account on a journal line was not found: {0}", drLine.Account));
                        return false;
                    }
                }
                else
                {
                    Sage.Zenvato.BusinessLogic.CustomerCreditMemoDetail salesDetail = new Sage.Zenvato.BusinessLogic.CustomerCreditMemoDetail();
                    // The receivable line becomes the memo header with row and distribution 0. If
                    // several lines qualify, the last one sets the header values.
                    if (acct.Type.Equals(AccountType.AccountsReceivable))
                    {
                        customerFound = true;
                        creditMemo.LedgerKey.RecordNumber = customer.RecordNumber;
                        Sage.Zenvato.BusinessLogic.Address address = customer.Addresses.GetByTypeCode(CustomerAddressType.CustomerAddress);
                        creditMemo.Description = address.Name;
                        salesDetail.RowDescription = address.Name;
                        creditMemo.GLAcntNumber = acct.GLAccountNumber;
                        creditMemo.MainAmount = drLine.Amount;
                        salesDetail.RowNumber = 0;
                        salesDetail.DistNumber = 0;
                    }
                    else
                    {
                        // Other lines are numbered from 1 in the order they are read. For example,
                        // lines AR, Income, Expense get rows 0, 1 and 2, and LastUsedDistNumber
                        // ends at 2.
                        salesDetail.RowNumber = uiDetailLine;
                        salesDetail.DistNumber = uiDetailLine;
                        creditMemo.LastUsedDistNumber = uiDetailLine;
                        uiDetailLine++;
                        salesDetail.RowDescription = string.Format("General Journal for {0}", customer.ID);
                    }
                    salesDetail.SkipPropertyLevelValidation = true;
                    salesDetail.LoadDefaults();
                    salesDetail.RowDate = drLine.Date;//The QuickBooks file for sales invoice has this date.
                    salesDetail.GLAcntNumber = acct.GLAccountNumber;
                    salesDetail.Amount = drLine.Amount;
                    // Every detail row carries the memo's own reference.
                    salesDetail.InvNumForThisTrx = creditMemo.Reference;

                    creditMemo.CreditMemoDetails.Add(salesDetail);
                }
            }
            // Without a receivable line the memo cannot be tied to the customer, so a warning is
            // logged and the document goes back to the journal path.
            if (!customerFound)
            {
                QuickBooksConversionLogFile.Instance.WarnFormat(Sage.DALRONO.RALNONO.Framework.Common.LogFile.LogCategory.ImportData, ResourceManager.Instance.GetString("Conversion.QuickBooks.JournalAffectingMultipleEntities.LogInfoText"),
                    drDoc.Key, drDoc.Date.ToShortDateString(), creditMemo.MainAmount, drDoc.DocumentNumber);
                return false;
            }
            ZenvatoEntityAdapter.TruncateStringProperties(creditMemo);
            if (ValidateTransaction(creditMemo))
            {
                QuickBooksConversionLogFile.Instance.WarnFormat(Sage.DALRONO.RALNONO.Framework.Common.LogFile.LogCategory.ImportData, ResourceManager.Instance.GetString("Conversion.QuickBooks.JournalCreatedAsCreditMemo.LogInfoText"),
                    drDoc.Key, drDoc.Date.ToShortDateString(), creditMemo.MainAmount, drDoc.DocumentNumber, creditMemo.Reference);
                // The memo is saved at once rather than collected like journal entries.
                creditMemo.Save();
            }
            // True is returned even when validation failed, so a memo that fails validation is not
            // imported as a journal entry either.
            return true;
        }

        /// <summary>
        /// Same flow as the customer case, but the header line is the one whose QuickBooks account
        /// type is accounts payable.
        /// </summary>
        private bool ProcessDocumentRelatedToAVendor(Sage.DALRONO.RALNONO.Import.Intuit.QuickBooks.Schema.JournalDataSet.TranDocsRow drDoc, DataRow[] tranLineRow, uint lineEntity)
        {
            Sage.Zenvato.BusinessLogic.VendorCreditMemo creditMemo = new Sage.Zenvato.BusinessLogic.VendorCreditMemo();
            creditMemo.SkipPropertyLevelValidation = true;
            creditMemo.LoadDefaults();

            Sage.Zenvato.BusinessLogic.Vendor vendor = GetVendorForKey((int)lineEntity);
            if (vendor == null)
            {
                // Logged as a warning, where the customer case logs an error; either way the
                // document falls back to the journal path.
                QuickBooksConversionLogFile.Instance.WarnFormat(Sage.DALRONO.RALNONO.Framework.Common.LogFile.LogCategory.ImportData,
                    string.Format("The vendor on a journal line was not found: {0}", lineEntity));
                return false;
            }

            creditMemo.JournalKey.Period = Sage.Zenvato.BusinessLogic.GLPeriods.Instance.GetPeriodForDate(drDoc.Date);
            creditMemo.LedgerKey.Date = drDoc.Date;
            creditMemo.LastActivityDate = drDoc.Date;
            // Uses the reference generator shared with receipts of inventory and vendor credits,
            // not the customer one.
            creditMemo.Reference = ReferenceFactory.InvRecAndVendCreditGenerator.GenerateUniqueReferenceAndLog(drDoc.DocumentNumber, drDoc.TransactionType, "Credit Memo", drDoc.Date);
            creditMemo.TrxIsPosted = 0;
            creditMemo.PrintCommentAtEnd = 1;   // print it as the final comment!

            bool vendorFound = false;
            uint uiDetailLine = 1;

            ZenvatoAdapter adapter = new ZenvatoAdapter();
            // A fresh adapter is created on each call, only to look up the QuickBooks account type
            // of each line's account.
            Sage.Zenvato.Import.QuickBooks.BusinessLogic.ChartofAccountsAdapter coaadapter = (Sage.Zenvato.Import.QuickBooks.BusinessLogic.ChartofAccountsAdapter)adapter.GetEntityAdapter(ZenvatoEntities.ChartOfAccount);

            foreach (DataRow tranLine in tranLineRow)
            {
                Sage.DALRONO.RALNONO.Import.Intuit.QuickBooks.Schema.JournalDataSet.TranLinesRow drLine = (Sage.DALRONO.RALNONO.Import.Intuit.QuickBooks.Schema.JournalDataSet.TranLinesRow)tranLine;

                Sage.Zenvato.BusinessLogic.Account acct = GetAccountForKey((int)drLine.Account);
                if (acct == null)
                {
                    // As with customers, a missing account stops the memo only when the line's
                    // amount is nonzero.
                    if (drLine.Amount != 0)
                    {
                        QuickBooksConversionLogFile.Instance.ErrorFormat(Sage.DALRONO.RALNONO.Framework.Common.LogFile.LogCategory.ImportData,
                            string.Format("The account on a journal line was not found: {0}", drLine.Account));
                        return false;
                    }
                }
                else
                {
                    Sage.Zenvato.BusinessLogic.VendorCreditMemoDetail purchDetail = new Sage.Zenvato.BusinessLogic.VendorCreditMemoDetail();
                    // The QuickBooks account type is compared with the name of the AcctPay value;
                    // a match makes this line the memo header.
                    if (Sage.Zenvato.Import.QuickBooks.BusinessLogic.ChartofAccountsAdapter.QBAccountType.AcctPay.ToString() == coaadapter.GetQBAccountType((int)drLine.Account))
                    {
                        vendorFound = true;
                        creditMemo.LedgerKey.RecordNumber = vendor.RecordNumber;
                        Sage.Zenvato.BusinessLogic.Address address = vendor.Addresses.GetByTypeCode(VendorAddressType.VendorAddress);
                        creditMemo.Description = address.Name;
                        purchDetail.RowDescription = address.Name;
                        creditMemo.GLAcntNumber = acct.GLAccountNumber;
                        creditMemo.MainAmount = drLine.Amount;
                        purchDetail.RowNumber = 0;
                        purchDetail.DistNumber = 0;
                    }
                    else
                    {
                        // Non-payable lines take row and distribution numbers 1, 2, 3 in the order
                        // they are read, and LastUsedDistNumber follows the last one.
                        purchDetail.RowNumber = uiDetailLine;
                        purchDetail.DistNumber = uiDetailLine;
                        creditMemo.LastUsedDistNumber = uiDetailLine;
                        uiDetailLine++;
                        purchDetail.RowDescription = string.Format("General Journal for {0}", vendor.ID);
                    }
                    purchDetail.SkipPropertyLevelValidation = true;
                    purchDetail.LoadDefaults();
                    purchDetail.RowDate = drLine.Date;//The QuickBooks file for purchases has this date.
                    purchDetail.GLAcntNumber = acct.GLAccountNumber;
                    purchDetail.Amount = drLine.Amount;
                    purchDetail.InvNumForThisTrx = creditMemo.Reference;

                    creditMemo.VendorCreditMemoDetails.Add(purchDetail);
                }
            }
            // With no accounts payable line the document goes back to the journal path after a
            // warning.
            if (!vendorFound)
            {
                QuickBooksConversionLogFile.Instance.WarnFormat(Sage.DALRONO.RALNONO.Framework.Common.LogFile.LogCategory.ImportData, ResourceManager.Instance.GetString("Conversion.QuickBooks.JournalAffectingMultipleEntities.LogInfoText"),
                    drDoc.Key, drDoc.Date.ToShortDateString(), creditMemo.MainAmount, drDoc.DocumentNumber);
                return false;
            }
            ZenvatoEntityAdapter.TruncateStringProperties(creditMemo);
            if (ValidateTransaction(creditMemo))
            {
                QuickBooksConversionLogFile.Instance.WarnFormat(Sage.DALRONO.RALNONO.Framework.Common.LogFile.LogCategory.ImportData, ResourceManager.Instance.GetString("Conversion.QuickBooks.JournalCreatedAsVendorCreditMemo.LogInfoText"),
                    drDoc.Key, drDoc.Date.ToShortDateString(), creditMemo.MainAmount, drDoc.DocumentNumber, creditMemo.Reference);
                creditMemo.Save();
            }
            // True whether or not validation passed, so the document is never also imported as a
            // journal entry.
            return true;
        }

        #endregion
    }
}
