using Sage.DALRONO.RALNONO.Framework.BusinessLogic;
using Sage.DALRONO.RALNONO.Framework.BusinessLogic.Collections;
using Sage.DALRONO.RALNONO.Framework.Common.Collections;
using Sage.DALRONO.RALNONO.Framework.Common;
using static Sage.DALRONO.RALNONO.Framework.Common.LogFile;
using Sage.DALRONO.RALNONO.Import.Intuit.QuickBooks;
using Sage.DALRONO.RALNONO.Import.Intuit.QuickBooks.Schema;
using System;
using Sage.Zenvato.BusinessLogic.Collections;
using Common = Sage.Zenvato.Common;
using Sage.Zenvato.BusinessLogic;
using Sage.Zenvato.DataTypes;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace Sage.Zenvato.Import.QuickBooks.BusinessLogic
{
    public partial class ChartofAccountsAdapter : ZenvatoEntityAdapter
    {
        // Create a mapping between the QB account types assigned by the user (or by QB by default) and the
        // PAW-defined account types to ensure that the selected account types are recorded correctly.
        public enum QBAccountType
        {
            /// <summary>
            /// Several QB names share a value (AcctPay/CredCard 10, Income/OthIncome 21,
            /// Expense/OthExpense 24), so both names in each pair cast to the same PAW account
            /// type.
            /// </summary>
            Bank = 0,
            AcctRec = 1,
            OthCurrAsset = 4,
            FixedAsset = 5,
            OthAsset = 8,
            AcctPay = 10,
            CredCard = 10,
            OthCurrLiab = 12,
            LongTermLiab = 14,
            Equity = 16,
            Income = 21,
            COGS = 23,
            Expense = 24,
            OthIncome = 21,
            OthExpense = 24
        }

        /// <summary>
        /// Member names must match the SpecialAccount text exactly, because rows are converted with
        /// Enum.Parse, which throws on any name not listed here.
        /// </summary>
        public enum QBSpecialAccounts
        {
            PettyCash,
            AcctRec,
            UndepFunds,
            InvtAsset,
            AcctPay,
            DirectDepLiab,
            PayrollLiab,
            SalesTaxPay,
            OpeningBalEquity,
            RetEarnings,
            UncatIncome,
            COGS,
            CondensedItem,
            PayrollExp,
            ReconcilDiff,
            ReconciliationDifferences,
            UncatExpense,
            SalesOrders,
            PurchOrd,
            Estimates,
            ExchangeGainLoss
        }

        private Dictionary<int, Account> m_accountObjectHash;
        /// <summary>
        /// Static, so it outlives one adapter: once filled, GenerateUniqueIDs returns it unchanged
        /// until InitializeStaticValues replaces it.
        /// </summary>
        private static SortedList s_accountIDSortedList;
        private Dictionary<string, Account> m_accountBalancesObjectHash;
        /// <summary>
        /// Reassigned by every constructor, so only the most recently created adapter's mappings
        /// are visible through KeyAccountNumberHash.
        /// </summary>
        private static Dictionary<int, int> s_keyAccountNumberHash;

        // Used to spoof account numbers for QB's default special accounts
        public static Dictionary<int, int> KeyAccountNumberHash
        {
            get { return s_keyAccountNumberHash; }
        }

        // Account ranges for PAW account types.
        private ZenvatoAccountRange m_cashRange = new ZenvatoAccountRange(10000, 10999);
        /// <summary>
        /// Ranges do not overlap, so a generated number's leading digits show its type, e.g.
        /// 11000-11999 is always AR.
        /// </summary>
        private ZenvatoAccountRange m_ARRange = new ZenvatoAccountRange(11000, 11999);
        private ZenvatoAccountRange m_otherCurrAssetsRange = new ZenvatoAccountRange(12000, 14999);
        private ZenvatoAccountRange m_fixedAssetsRange = new ZenvatoAccountRange(15000, 18999);
        private ZenvatoAccountRange m_otherAssetsRange = new ZenvatoAccountRange(19000, 19999);
        private ZenvatoAccountRange m_APRange = new ZenvatoAccountRange(20000, 22999);
        private ZenvatoAccountRange m_otherCurrentLiabilityRange = new ZenvatoAccountRange(23000, 26999);
        private ZenvatoAccountRange m_longTermLiabilityRange = new ZenvatoAccountRange(27000, 27999);
        private ZenvatoAccountRange m_equityRange = new ZenvatoAccountRange(30000, 39999);
        private ZenvatoAccountRange m_incomeRange = new ZenvatoAccountRange(40000, 49999);
        private ZenvatoAccountRange m_COGSRange = new ZenvatoAccountRange(50000, 59999);
        private ZenvatoAccountRange m_expensesRange = new ZenvatoAccountRange(60000, 99999);

        /// <summary>
        /// Creating an instance clears the shared key-account map but not the static ID list or the
        /// default account numbers.
        /// </summary>
        public ChartofAccountsAdapter()
        {
            m_accountObjectHash = new Dictionary<int, Account>();
            m_accountBalancesObjectHash = new Dictionary<string, Account>();
            s_keyAccountNumberHash = new Dictionary<int, int>();
        }

        static ChartofAccountsAdapter()
        {
            // Runs once per AppDomain; call InitializeStaticValues directly to reset before
            // another conversion.
            InitializeStaticValues();
        }

        public override string ProgressName
        {
            get { return Common.ResourceManager.Instance.GetString("Conversion.QuickBooks.ChartOfAccounts.ProgressText"); }
        }

        public override List<QuickBooksEntities> Dependencies
        {
            get
            {
                if (m_dependencies == null)
                {
                    m_dependencies = new List<QuickBooksEntities>();
                    m_dependencies.Add(QuickBooksEntities.ChartOfAccount);
                }
                return m_dependencies;
            }
        }

        public override void ImportRecords(DataSet chartOfAccountDataset, params DataTable[] associatedData)
        {
            AccountList accounts = new AccountList();   
            ChartOfAccountDataSet.ChartOfAccountDataTable chartOfAccountDataTable = ((ChartOfAccountDataSet)chartOfAccountDataset).ChartOfAccountTable;

            StartProgress(chartOfAccountDataTable.Rows.Count);
            try
            {
                // Keys are account numbers and values are rows; SortedList orders keys as strings,
                // so "100" sorts before "20".
                SortedList generatedIDs = GenerateUniqueIDs(chartOfAccountDataTable);

                // Writes the final number back onto each row, so SetData reads the generated ID
                // rather than the source number.
                foreach (string generatedID in generatedIDs.Keys)
                {
                    ((ChartOfAccountDataSet.ChartOfAccountRow)generatedIDs[generatedID]).AccountNumber =  generatedID;
                }

                // Build the account out of our SortedList of accounts.
                foreach (ChartOfAccountDataSet.ChartOfAccountRow currentRow in generatedIDs.Values)
                {
                    try
                    {
                        // Must match the skip rule in GenerateUniqueIDs, which also leaves such
                        // rows out of the sorted list.
                        if (string.IsNullOrEmpty(currentRow.AccountType) ||
                            currentRow.AccountType == "NonPosting")
                        {
                            // This account does not have a QB-assigned account type, so we can't set the PAW
                            // account type. In this case, just skip the account and do not import it.
                            continue;
                        }

                        Account account = new Account();
                        account.SkipPropertyLevelValidation = true;
                        account.LoadDefaults();

                        // Set data on account.
                        SetData(currentRow, account);

                        // Retained Earnings is the only special QB account that gets pushed to gen ledger as equity (0003)
                        if (currentRow.SpecialAccount == QBSpecialAccounts.RetEarnings.ToString())
                            account.Type = Sage.Zenvato.DataTypes.AccountType.RetainedEarnings;

                        // Add throws on a duplicate ID or key; the catch below logs it and drops
                        // only that one account.
                        m_accountBalancesObjectHash.Add(account.ID, account);
                        m_accountObjectHash.Add(currentRow.Key, account);
                        accounts.Add(account);
                    }
                    catch (Exception ex)
                    {
                        QuickBooksConversionLogFile.Instance.DebugFormat(
                            LogFile.LogCategory.Footer,
                            Common.ResourceManager.Instance.GetString("Conversion.QuickBooks.ChartOfAccounts.SingleAccount.LogErrorText"),
                            currentRow.AccountNumber,
                            ex.Message);
                    }
                    finally
                    {
                        // Runs even for skipped or failed rows, so progress reaches the row count
                        // passed to StartProgress.
                        InProgress();
                    }
                }
                EntityKeyMappings.Add("ChartOfAccount", m_accountObjectHash);
                EntityListHash.Add("ChartOfAccount", accounts);
                EntityKeyBalances.Add("ChartOfAccount", m_accountBalancesObjectHash);

                foreach(Account account in accounts)
                    TruncateStringProperties(account);                

                // Saved before the number map is filled, so GLAccountNumber is read after the
                // save.
                accounts.Save();

                // Finally, populate the Key Account Number hash to resolve QB's assignment of
                // both an account number and an ID.
                foreach (KeyValuePair<int, Account> dictionaryEntry in m_accountObjectHash)
                {
                    Account entry = dictionaryEntry.Value;        
                    // Maps GL number to source key; a duplicate GL number throws and is logged by
                    // the outer catch as an all-accounts error.
                    KeyAccountNumberHash.Add(entry.GLAccountNumber, dictionaryEntry.Key);
                }
            }
            catch (Exception ex)
            {
                // Any failure here, including a missing required account, stops the remaining
                // accounts but progress is still completed.
                QuickBooksConversionLogFile.Instance.DebugFormat(LogFile.LogCategory.Footer,
                    Common.ResourceManager.Instance.GetString("Conversion.QuickBooks.ChartOfAccounts.AllAccounts.LogErrorText"),
                    ex.Message);
            }   
            CompleteProgress();
        }

        public static void InitializeStaticValues()
        {
            // Sort the accounts so that the important ones get picked up first.
            s_accountIDSortedList = new SortedList();
            // Zero means unset; the required-account checks and the first-found rule both depend
            // on it. Inventory and COGS numbers are not reset here.
            DefaultQBAccountNumbers.Instance.ExpenseAccountNumber = 0;
            DefaultQBAccountNumbers.Instance.IncomeAccountNumber = 0;
            DefaultQBAccountNumbers.Instance.PayablesAccountNumber = 0;
            DefaultQBAccountNumbers.Instance.ReceivablesAccountNumber = 0;
            DefaultQBAccountNumbers.Instance.RetainedEarningsAccountNumber = 0;
        }

        /// <summary>
        /// This method records the imported QB account as a default account for the given PAW account type. 
        /// </summary>
        /// <param name="pawAccountType">The PAW account type.</param>
        /// <param name="determinedUsingSpecialQBAcct">True if the PAW account type was established using one of the QBSpecialAccounts enumeration</param>
        /// <param name="rowKey">The key of the imported QB account.</param>
        private void SetDefaultAccountsForPAWAccounts(AccountType pawAccountType, bool determinedUsingSpecialQBAcct,
                                                      int rowKey)
        {
            // AR, AP, Income and Expense keep the first plain account but let a special account
            // override it; the cases below keep the last one seen.
            switch (pawAccountType)
            {
                // Keep accounts if no other accounts of this type are used
                case AccountType.AR:
                    if (determinedUsingSpecialQBAcct)
                    {
                        // Special accounts passed in the master file are always used over other accounts of the
                        // same type.
                        DefaultQBAccountNumbers.Instance.ReceivablesAccountNumber = rowKey;
                    }
                    else
                    {
                        // Zenvato requires one of these account types before any transactions, so grab the first
                        // one we import. Once an account has been selected, ignore all other accounts of this type.
                        if (DefaultQBAccountNumbers.Instance.ReceivablesAccountNumber == 0)
                            DefaultQBAccountNumbers.Instance.ReceivablesAccountNumber = rowKey;
                    }
                    break;
                case AccountType.AP:
                    if (determinedUsingSpecialQBAcct)
                    {
                        // Special accounts passed in the master file are always used over other accounts of the
                        // same type.
                        DefaultQBAccountNumbers.Instance.PayablesAccountNumber = rowKey;
                    }
                    else
                    {
                        // Zenvato requires one of these account types before any transactions, so grab the first
                        // one we import. Once an account has been selected, ignore all other accounts of this type.
                        if (DefaultQBAccountNumbers.Instance.PayablesAccountNumber == 0)
                            DefaultQBAccountNumbers.Instance.PayablesAccountNumber = rowKey;
                    }
                    break;
                case AccountType.Income:
                    if (determinedUsingSpecialQBAcct)
                    {
                        // Special accounts passed in the master file are always used over other accounts of the
                        // same type.
                        DefaultQBAccountNumbers.Instance.IncomeAccountNumber = rowKey;
                    }
                    else
                    {
                        // Zenvato requires one of these account types before any transactions, so grab the first
                        // one we import. Once an account has been selected, ignore all other accounts of this type.
                        if (DefaultQBAccountNumbers.Instance.IncomeAccountNumber == 0)
                            DefaultQBAccountNumbers.Instance.IncomeAccountNumber = rowKey;
                    }
                    break;
                case AccountType.Expense:
                    if (determinedUsingSpecialQBAcct)
                    {
                        // Special accounts passed in the master file are always used over other accounts of the
                        // same type.
                        DefaultQBAccountNumbers.Instance.ExpenseAccountNumber = rowKey;
                    }
                    else
                    {
                        // Zenvato requires one of these account types before any transactions, so grab the first
                        // one we import. Once an account has been selected, ignore all other accounts of this type.
                        if (DefaultQBAccountNumbers.Instance.ExpenseAccountNumber == 0)
                            DefaultQBAccountNumbers.Instance.ExpenseAccountNumber = rowKey;
                    }
                    break;
                // These account types are exclusive -- only one of this type is possible (the last one found is used)
                case AccountType.RetainedEarnings:
                    DefaultQBAccountNumbers.Instance.RetainedEarningsAccountNumber = rowKey;
                    break;
                case AccountType.CostOfGoodSold:
                    DefaultQBAccountNumbers.Instance.CostOfGoodsSoldAccountNumber = rowKey;
                    break;
                case AccountType.CurrAsset:
                    DefaultQBAccountNumbers.Instance.InventoryAssetAccountNumber = rowKey;
                    break;

            }
        }

        /// <summary>
        /// This method finds an empty slot to store an account given the PAW account types.
        /// </summary>
        /// <param name="accountType">The PAW account type.</param>
        /// <param name="currentRow">The row in the account table that is being stored under this type.</param>
        private void GenerateUniqueIDListForPAWAccountType(AccountType accountType, ChartOfAccountDataSet.ChartOfAccountRow currentRow)
        {
            // Each range keeps its own cursor, so numbers handed out earlier in this adapter are
            // not reused.
            ZenvatoAccountRange accountRange = null;
            switch (accountType)
            {
                case AccountType.Cash:
                    accountRange = m_cashRange;
                    break;
                case AccountType.Office:
                    accountRange = m_fixedAssetsRange;
                    break;
                case AccountType.Income:
                    accountRange = m_incomeRange;
                    break;
                case AccountType.Expense:
                    accountRange = m_expensesRange;
                    break;
                case AccountType.NonCurrAsset:
                    accountRange = m_otherAssetsRange;
                    break;
                case AccountType.CurrAsset:
                    accountRange = m_otherCurrAssetsRange;
                    break;
                case AccountType.AR:
                    accountRange = m_ARRange;
                    break;
                case AccountType.AP:
                    accountRange = m_APRange;
                    break;
                case AccountType.CurrLiability:
                    accountRange = m_otherCurrentLiabilityRange;
                    break;
                case AccountType.CostOfGoodSold:
                    accountRange = m_COGSRange;
                    break;
                case AccountType.LongTermLiability:
                    accountRange = m_longTermLiabilityRange;
                    break;
                case AccountType.Equity:
                case AccountType.EquityGetsClosed:
                    accountRange = m_equityRange;
                    break;
                default:
                    // Just in case something bad happens...
                    accountRange = m_cashRange;
                    break;
            }

            int nextValue;
            do
            {
                // Skips numbers already taken by rows that kept their source number, e.g. if 10000
                // is taken, 10001 is tried.
                nextValue = accountRange.GetNextValue();
            }
            while (s_accountIDSortedList.ContainsKey(nextValue.ToString()));

            // CurrentValue is the value just returned by GetNextValue, the free number found by
            // the loop.
            s_accountIDSortedList.Add(accountRange.CurrentValue.ToString(), currentRow);
        }

        /// <summary>
        /// This method generates PAW account ID values using the table built from the QB Chart Of Accounts table.
        /// </summary>
        public SortedList GenerateUniqueIDs(DataTable entityTable)
        {
            // A filled list is returned as is, so a second call ignores entityTable and repeats no
            // default-account selection.
            if (s_accountIDSortedList.Count > 0)
                return s_accountIDSortedList;

            // Carries over between rows; if the special-account mapping fails, the previous row's
            // type picks the range.
            AccountType accountType = new AccountType();
            foreach (ChartOfAccountDataSet.ChartOfAccountRow row in entityTable.Rows)
            {
                if (string.IsNullOrEmpty(row.AccountType) || row.AccountType == "NonPosting")
                {
                    // This account does not have a QB-assigned account type, so we can't set the PAW
                    // account type. In this case, just skip the account and do not import it.
                    continue;
                }

                string specialAccount = row.SpecialAccount;

                // Special accounts cause the import to override other settings on several
                // of the default account types.  The special accounts can take precedence over
                // any other accounts.
                if (string.IsNullOrEmpty(specialAccount))
                {
                    // Casts through short because the QB values are PAW account type codes; an
                    // unknown type name throws.
                    accountType = (AccountType) (short) (QBAccountType) Enum.Parse(typeof (QBAccountType), row.AccountType);
                    SetDefaultAccountsForPAWAccounts(accountType, false, row.Key);
                }
                else
                {
                    // Convert all of the special accounts to PAW account types.
                    QBSpecialAccounts qbSpecialAccount =
                        (QBSpecialAccounts) Enum.Parse(typeof (QBSpecialAccounts), specialAccount);
                    QBAccountType qbAccountType =
                        (QBAccountType) Enum.Parse(typeof (QBAccountType), row.AccountType);

                    // Anything not supported gets handled by using the primary account type (if possible)
                    if (MapQBSpecialAccountToPAWAccount(qbAccountType, qbSpecialAccount, ref accountType))
                        SetDefaultAccountsForPAWAccounts(accountType, true, row.Key);
                }

                // Finally, assign a unique account number and add the account to the list (sorted, so first
                // available account number is used).
                if (row.AccountNumber != string.Empty && !s_accountIDSortedList.ContainsKey(row.AccountNumber))
                {
                    s_accountIDSortedList.Add(row.AccountNumber, row);
                }
                else
                {
                    GenerateUniqueIDListForPAWAccountType(accountType, row);
                }
            }

            // Make sure that AR, AP, and Retained Earnings accounts exist. Fail if not.
            if (DefaultQBAccountNumbers.Instance.ReceivablesAccountNumber == 0)
                throw new MissingRequiredAccountTypeException(AccountType.AR);

            if (DefaultQBAccountNumbers.Instance.PayablesAccountNumber == 0)
                throw new MissingRequiredAccountTypeException(AccountType.AP);

            if (DefaultQBAccountNumbers.Instance.RetainedEarningsAccountNumber == 0)
                throw new MissingRequiredAccountTypeException(AccountType.RetainedEarnings);

            return s_accountIDSortedList;
        }

        /// <summary>
        /// Get the enumerated QB account type for the specified key
        /// </summary>
        /// <returns>User-defined account type from Chart of Accounts</returns>
        public string GetQBAccountType(int accountKey)
        {
            string accountType = string.Empty;

            // Linear scan over all rows; a key that is absent or has an empty type throws.
            foreach (ChartOfAccountDataSet.ChartOfAccountRow dataRow in s_accountIDSortedList.Values)
            {
                if (dataRow.Key == accountKey)
                {
                    accountType = dataRow.AccountType;
                    break;
                }
            }

            if (accountType.Equals(string.Empty))
                throw new InvalidkAcctException(accountKey);

            return accountType;
        }

        /// <summary>
        /// Sets the remaining data on the account
        /// </summary>
        /// <param name="currentRow">The row in the account table that is being stored used to pull information.</param>
        /// <param name="account">Account to set the data on</param>
        private void SetData(ChartOfAccountDataSet.ChartOfAccountRow currentRow, Account account)
        {
            // Cut to 30 characters after trimming, then trimmed again so the cut leaves no
            // trailing space.
            account.Description = StringUtilities.Head(currentRow.Name.Trim(), 30).Trim();
            account.ID = currentRow.AccountNumber;

            string specialAccount = currentRow.SpecialAccount;

            // Initialize the balance dictionary
            if (String.IsNullOrEmpty(specialAccount))
            {
                account.Type = (AccountType)(short)(QBAccountType)Enum.Parse(typeof(QBAccountType), currentRow.AccountType);

                switch (account.Type)
                {
                    case AccountType.AP:
                    case AccountType.AR:
                    case AccountType.Cash:
                    case AccountType.CurrAsset:
                    case AccountType.CurrLiability:
                    case AccountType.Equity:
                    case AccountType.LongTermLiability:
                    case AccountType.NonCurrAsset:
                    case AccountType.Office:
                        // Adds throw on a repeated key, which ImportRecords logs as a
                        // single-account error.
                        ZenvatoEntityAdapter.NonClosingAccountsBalancesDictionary.Add(currentRow.Key, decimal.Zero);
                        break;
                    case AccountType.CostOfGoodSold:
                    case AccountType.Expense:
                    case AccountType.Income:
                        ZenvatoEntityAdapter.ClosingAccountsLastYearBalancesDictionary.Add(currentRow.Key, decimal.Zero);
                        ZenvatoEntityAdapter.ClosingAccountsPriorYearsBalancesDictionary.Add(currentRow.Key, decimal.Zero);
                        ZenvatoEntityAdapter.ClosingAccountsCurrentYearBalancesDictionary.Add(currentRow.Key, decimal.Zero);
                        break;
                    default:
                        break;
                }
            }
            else
            {
                // Convert all of the special accounts to PAW account types.
                QBSpecialAccounts qbSpecialAccount =
                    (QBSpecialAccounts) Enum.Parse(typeof (QBSpecialAccounts), specialAccount);
                QBAccountType qbAccountType = (QBAccountType) Enum.Parse(typeof (QBAccountType), currentRow.AccountType);
                AccountType pawAccountType = account.Type;
                
                if (MapQBSpecialAccountToPAWAccount(qbAccountType, qbSpecialAccount, ref pawAccountType))
                {
                    account.Type = pawAccountType;

                    // QB allows a retained earnings account to be assigned to a different account type (we'll treat this as equity)
                    if (account.Type == AccountType.RetainedEarnings)
                        account.Type = AccountType.EquityGetsClosed;

                    switch (account.Type)
                    {
                        case AccountType.AP:
                        case AccountType.AR:
                        case AccountType.Cash:
                        case AccountType.CurrAsset:
                        case AccountType.CurrLiability:
                        case AccountType.Equity:
                            ZenvatoEntityAdapter.NonClosingAccountsBalancesDictionary.Add(currentRow.Key, decimal.Zero);
                            break;
                        case AccountType.CostOfGoodSold:
                        case AccountType.Expense:
                        case AccountType.Income:
                            ZenvatoEntityAdapter.ClosingAccountsLastYearBalancesDictionary.Add(currentRow.Key, decimal.Zero);
                            ZenvatoEntityAdapter.ClosingAccountsPriorYearsBalancesDictionary.Add(currentRow.Key, decimal.Zero);
                            ZenvatoEntityAdapter.ClosingAccountsCurrentYearBalancesDictionary.Add(currentRow.Key, decimal.Zero);
                            break;
                        default:
                            break;
                    }
                }
            }
            // Only "T" marks inactive; any other value, including lower case, counts as active.
            account.IsInactive = currentRow.Inactive == "T";
            account.NextCheckNumber = currentRow.LastDocNum;
        }
    }
}
