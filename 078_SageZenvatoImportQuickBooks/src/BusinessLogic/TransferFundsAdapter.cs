/*
 * Maps QuickBooks transfer-funds documents into general journal entries and saves them as one
 * list. The base adapter's hooks share the state: ExtractTables caches the typed document and line
 * tables, CreateEntityList makes the target list, MapDoc turns one document row into one entry,
 * and SaveEntityList saves the list and registers it. Each document's lines form a chain in the
 * lines table, which MapData follows by key. The line flagged as the main line supplies the
 * entry's ledger account and main amount. An entry without a ledger record number is logged and
 * dropped.
 */
using System.Collections.Generic;
using System.Data;

using Sage.Zenvato.BusinessLogic;
using Sage.Zenvato.BusinessLogic.Collections;
using Sage.Zenvato.Common;
using Sage.DALRONO.RALNONO.Framework.BusinessLogic.Collections;
using Sage.DALRONO.RALNONO.Framework.Common;
using static Sage.DALRONO.RALNONO.Framework.Common.LogFile;
using Sage.DALRONO.RALNONO.Import.Intuit.QuickBooks;
using Sage.DALRONO.RALNONO.Import.Intuit.QuickBooks.Schema;

namespace Sage.Zenvato.Import.QuickBooks.BusinessLogic
{
    /// <summary>
    /// Handles the mapping and data import to Zenvato for transfers.
    /// </summary>
    public class TransferFundsAdapter : TransactionImportAdapter
    {
        #region Member Variables
        /// <summary>
        /// Created by CreateEntityList and filled by MapData, so CreateEntityList must run before
        /// any MapDoc; SaveEntityList saves it and then registers it under "TransferFunds".
        /// </summary>
        private GJEntryList m_genJournalEntryList;

        /// <summary>
        /// One generator lives for the whole adapter, so any state it keeps spans every document
        /// this instance maps.
        /// </summary>
        private ReferenceGeneratorState m_transferFundsReferenceGenerator;

        /// <summary>
        /// These three are set only by ExtractTables; TransactionCount, GetDocRowInfo and MapDoc
        /// read them and fail with a null reference if called first.
        /// </summary>
        private TransferFundsDataSet m_transferFundsTypedDataSet;
        private TransferFundsDataSet.TranDocsDataTable m_transferFundsTranDocsTable;
        private TransferFundsDataSet.TranLinesDataTable m_transferFundsTranLinesTable;
        #endregion

        #region Construction
        /// <summary>
        /// Instantiates a TransferFundsAdapter instance
        /// </summary>
        public TransferFundsAdapter()
        {
            m_transferFundsReferenceGenerator = new ReferenceGeneratorState();
        }
        #endregion

        #region Base Class Overrides
        public override string ProgressName
        {
            get { return ResourceManager.Instance.GetString("Conversion.QuickBooks.TransferFunds.ProgressText"); }
        }

        public override string TransactionTypeName
        {
            get { return ResourceManager.Instance.GetString("Conversion.QuickBooks.TransferFunds.TransactionTypeName"); }
        }

        protected override int TransactionCount
        {
            // Counts document rows, not lines; each document yields at most one journal entry.
            get { return m_transferFundsTranDocsTable.Count; }
        }

        public override List<QuickBooksEntities> Dependencies
        {
            get
            {
                // Built once and cached in the base class field, so later reads return the same
                // list.
                if (m_dependencies == null)
                {
                    m_dependencies = new List<QuickBooksEntities>();
                    m_dependencies.Add(QuickBooksEntities.TransferFunds);
                }

                return m_dependencies;
            }
        }

        protected override void CreateEntityList()
        {
            m_genJournalEntryList = new GJEntryList();
        }

        protected override void ExtractTables(DataSet transactionDataset)
        {
            // The cast throws if the base passes any DataSet other than a TransferFundsDataSet.
            m_transferFundsTypedDataSet = (TransferFundsDataSet)transactionDataset;
            m_transferFundsTranDocsTable = m_transferFundsTypedDataSet.TranDocs;
            m_transferFundsTranLinesTable = m_transferFundsTypedDataSet.TranLines;
        }

        protected override DocRowInfo GetDocRowInfo(int i)
        {
            TransferFundsDataSet.TranDocsRow transferFundsDocRow = (TransferFundsDataSet.TranDocsRow)m_transferFundsTranDocsTable.Rows[i];
            return new DocRowInfo(transferFundsDocRow.Date, transferFundsDocRow.DocumentNumber, transferFundsDocRow.Key);
        }

        protected override void MapDoc(int i, params DataTable[] associatedData)
        {
            TransferFundsDataSet.TranDocsRow transferFundsDocRow = (TransferFundsDataSet.TranDocsRow)m_transferFundsTranDocsTable.Rows[i];

            // The lines are read from the cached table, not from associatedData.
            MapData(transferFundsDocRow, m_transferFundsTranLinesTable);
        }

        protected override void SaveEntityList()
        {
            // Saving comes before registration, so the list is registered only if Save returns
            // normally.
            m_genJournalEntryList.Save();
            ZenvatoEntityAdapter.EntityListHash.Add("TransferFunds", m_genJournalEntryList);
        }
        #endregion

        #region Private Member Functions
        /// <summary>
        /// Builds one journal entry from a document row by walking its chain of line rows from
        /// FirstTransaction through each NextTransaction until a key of 0, then keeps the entry
        /// only if a ledger record number was set.
        /// </summary>
        private void MapData(TransferFundsDataSet.TranDocsRow drDoc, TransferFundsDataSet.TranLinesDataTable tranLinesTable)
        {
            GJEntry pegasusGeneralJournalEntry = new GJEntry
            {
                SkipPropertyLevelValidation = true
            };

            pegasusGeneralJournalEntry.LoadDefaults();

            // The posting period comes from the document date, not from the individual line dates.
            pegasusGeneralJournalEntry.JournalKey.Period = GLPeriods.Instance.GetPeriodForDate(drDoc.Date);
            pegasusGeneralJournalEntry.Reference = m_transferFundsReferenceGenerator.GenerateUniqueReferenceAndLog(drDoc.DocumentNumber, drDoc.TransactionType, "General Journal", drDoc.Date);
            // Imported entries are stored as unposted.
            pegasusGeneralJournalEntry.TrxIsPosted = 0;
            pegasusGeneralJournalEntry.LedgerKey.Date = drDoc.Date;

            int trxKey = drDoc.FirstTransaction;
            while (trxKey != 0)
            {
                // Only the first row with the matching key is used; a missing key ends the walk at
                // the else branch.
                DataRow[] drLines = tranLinesTable.Select("Key = " + trxKey);
                if (drLines.Length > 0)
                {
                    TransferFundsDataSet.TranLinesRow drLine = (TransferFundsDataSet.TranLinesRow)drLines[0];

                    GJEntryDetail pegasusGeneralJournalEntryDetail = new GJEntryDetail
                    {
                        SkipPropertyLevelValidation = true
                    };

                    pegasusGeneralJournalEntryDetail.LoadDefaults();
                    pegasusGeneralJournalEntryDetail.RowDate = drLine.Date;

                    // The "T" line sets the header's ledger record and GL account and its main
                    // amount; if several lines are flagged, the last one wins.
                    if (drLine.DocumentMain == "T")
                    {
                        Account account = GetAccountForKey((int)drLine.Account);
                        if (account != null)
                        {
                            pegasusGeneralJournalEntry.LedgerKey.RecordNumber = account.GLAccountNumber;
                            pegasusGeneralJournalEntry.GLAcntNumber = account.GLAccountNumber;
                        }

                        pegasusGeneralJournalEntry.MainAmount = drLine.Amount;
                    }

                    //If the account number of the detail line is zero, don't make a detail line, but take care to 
                    //get the key of the next detail line.
                    if (drLine.Account == 0)
                    {
                        // A zero-account line must still advance trxKey, or the loop would read
                        // the same key forever.
                        trxKey = drLine.NextTransaction;
                        continue;
                    }
                    else
                    {
                        // Line numbers are shifted by one, so a QuickBooks Line of 0 becomes
                        // RowNumber 1.
                        pegasusGeneralJournalEntryDetail.RowNumber = drLine.Line + 1;
                    }

                    // The main line also passes through here, so unless its account is 0 it
                    // becomes a detail row as well as setting the header.
                    Account acct = GetAccountForKey((int)drLine.Account);
                    if (acct != null)
                    {
                        pegasusGeneralJournalEntryDetail.GLAcntNumber = acct.GLAccountNumber;
                    }

                    // A job is linked only when the line's entity is a customer job; other entity
                    // types leave the default job.
                    if (drLine.EntityType == "CustJob")
                    {
                        Job job = GetJobForKey((int)drLine.Entity);
                        if (job != null)
                        {
                            pegasusGeneralJournalEntryDetail.JobRecordNumber = job.RecordNumber;
                        }
                    }

                    pegasusGeneralJournalEntryDetail.Amount = drLine.Amount;
                    // The memo is trimmed, limited with Head to 160, then trimmed again, since the
                    // cut can leave trailing spaces.
                    pegasusGeneralJournalEntryDetail.RowDescription = StringUtilities.Head(drLine.Memo.Trim(), 160).Trim();
                    QuickBooksConversionLogFile.Instance.InfoFormat(LogCategory.Transaction, ResourceManager.Instance.GetString("Conversion.QuickBooks.TransferFunds.DetailRow.LogInfoText"), drLine.Key, pegasusGeneralJournalEntryDetail.RowNumber, pegasusGeneralJournalEntryDetail.GLAcntNumber, drLine.Amount, pegasusGeneralJournalEntryDetail.Amount);

                    pegasusGeneralJournalEntry.GJEntryDetails.Add(pegasusGeneralJournalEntryDetail);

                    trxKey = drLine.NextTransaction;
                }
                else
                {
                    // A broken chain stops the walk, but the lines gathered so far still reach the
                    // header check below.
                    QuickBooksConversionLogFile.Instance.ErrorFormat(LogCategory.Transaction, ResourceManager.Instance.GetString("Conversion.QuickBooks.TransferFunds.DetailRowNotMapped.LogErrorText"), trxKey);
                    break;
                }
            }

            // Within this method the record number is set only from the main line's account. With
            // no main line, or none whose account was found, the entry is dropped here.
            if (pegasusGeneralJournalEntry.LedgerKey.RecordNumber != 0)
            {
                // Strings are shortened before validation so that over-long text does not fail
                // ValidateTransaction.
                ZenvatoEntityAdapter.TruncateStringProperties(pegasusGeneralJournalEntry);
                if (ValidateTransaction(pegasusGeneralJournalEntry))
                {
                    QuickBooksConversionLogFile.Instance.InfoFormat(LogCategory.Transaction, string.Format(ResourceManager.Instance.GetString("Conversion.QuickBooks.TransferFunds.HeaderRow.LogInfoText"), drDoc.Key, pegasusGeneralJournalEntry.LedgerKey.RecordNumber, pegasusGeneralJournalEntry.GLAcntNumber, pegasusGeneralJournalEntry.MainAmount));
                    m_genJournalEntryList.Add(pegasusGeneralJournalEntry);
                }
            }
            else
            {
                QuickBooksConversionLogFile.Instance.ErrorFormat(LogCategory.Transaction, ResourceManager.Instance.GetString("Conversion.QuickBooks.TransferFunds.HeaderRowNotMapped.LogErrorText"), drDoc.Key);
            }
        }
        #endregion
    }
}
