using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Sage.DALRONO.RALNONO.Framework.DataAccess;
using Sage.Zenvato.BusinessLogic;
using Sage.Zenvato.DataAccess;
using Sage.Zenvato.DataTypes;

namespace Sage.Zenvato.BelviVan.DataTypes
{
    /// <summary>
    /// A ledger account of the service. Service and local accounts pair by number (the
    /// service's nominal code, the local account ID); the pairs are kept in BelviVanAcntIDMap.
    /// </summary>
    public class BelviVanAccount
    {
        [JsonProperty(BelviVanResourceTokens.KEYGUID)]
        public Guid AccountGuid { get; set; }

        [JsonProperty(BelviVanResourceTokens.KEYNAME)]
        public string DisplayName { get; set; }

        [JsonProperty("name")]
        public string AccountDescription { get; set; }

        [JsonProperty("nominal_code")]
        public int AccountNumber { get; set; }

        [JsonProperty("included_in_chart")]
        public bool IncludedInChart { get; set; } = true;

        [JsonProperty("ledger_account_type_id")]
        public string LedgerAccountTypeId { get; set; }

        [JsonProperty("ledger_account_type")]
        private JToken LedgerAccountType
        {
            set { LedgerAccountTypeId = (value as JObject)?[BelviVanResourceTokens.KEYGUID]?.ToString(); }
        }

        [JsonIgnore]
        public string NumberAsString
        {
            get { return AccountNumber.ToString(); }
        }

        /// <summary>
        /// A service account with no local account of its number is taken out of the chart;
        /// true when that changed it.
        /// </summary>
        public bool UpdateAccount()
        {
            bool changed = IncludedInChart;
            IncludedInChart = false;
            return changed;
        }

        /// <summary>
        /// Brings the service account in line with the local account of its number (description,
        /// in the chart); true when anything changed.
        /// </summary>
        public bool UpdateAccount(Account s50Acct)
        {
            bool changed = !IncludedInChart || !String.Equals(AccountDescription, s50Acct.Description);
            AccountDescription = s50Acct.Description;
            IncludedInChart = true;
            return changed;
        }

        /// <summary>
        /// The service account for a local one: cash accounts become BANK, income SALES, cost of
        /// sales and expenses DIRECT_EXPENSES; other types, and IDs that are no number, get none.
        /// </summary>
        public static BelviVanAccount CreateAccount(Account s50Acct)
        {
            int number;
            if (!Int32.TryParse(s50Acct.ID, out number))
            {
                return null;
            }

            string typeId;
            switch (s50Acct.Type)
            {
                case AccountType.Cash:
                    typeId = BelviVanAccountTypes.BANK;
                    break;
                case AccountType.Income:
                    typeId = BelviVanAccountTypes.SALES;
                    break;
                case AccountType.CostSales:
                case AccountType.Expense:
                    typeId = BelviVanAccountTypes.DIRECT_EXPENSES;
                    break;
                default:
                    return null;
            }

            return new BelviVanAccount
            {
                AccountNumber = number,
                AccountDescription = s50Acct.Description,
                DisplayName = String.Format("{0} ({1})", s50Acct.Description, number),
                LedgerAccountTypeId = typeId
            };
        }

        /// <summary>The service accounts whose number no local account has.</summary>
        public static ICollection<BelviVanAccount> GetNonMatchingBelviVanAccountsList(Dictionary<string, BelviVanAccount> belviVanAccounts, ICollection<Account> sage50Accounts)
        {
            HashSet<string> localIds = new HashSet<string>(sage50Accounts.Select(a => a.ID));
            return belviVanAccounts.Where(pair => !localIds.Contains(pair.Key)).Select(pair => pair.Value).ToList();
        }

        /// <summary>The local accounts whose ID no service account has as its number.</summary>
        public static ICollection<Account> GetNonMatchingSage50AccountsList(ICollection<BelviVanAccount> belviVanAccounts, Dictionary<string, Account> sage50Accounts)
        {
            HashSet<string> numbers = new HashSet<string>(belviVanAccounts.Select(a => a.NumberAsString));
            return sage50Accounts.Where(pair => !numbers.Contains(pair.Key)).Select(pair => pair.Value).ToList();
        }

        /// <summary>Pairs each service account with the local account of its number.</summary>
        public static List<KeyValuePair<BelviVanAccount, Account>> GetMatchedAccountList(ICollection<BelviVanAccount> belviVanAccounts, Dictionary<string, Account> sage50Accounts)
        {
            List<KeyValuePair<BelviVanAccount, Account>> matched = new List<KeyValuePair<BelviVanAccount, Account>>();
            foreach (BelviVanAccount s1Acct in belviVanAccounts)
            {
                Account s50Acct;
                if (sage50Accounts.TryGetValue(s1Acct.NumberAsString, out s50Acct))
                {
                    matched.Add(new KeyValuePair<BelviVanAccount, Account>(s1Acct, s50Acct));
                }
            }
            return matched;
        }

        /// <summary>Stores one account map per pair.</summary>
        public static void WriteMatchedAccountsToDatabase(List<KeyValuePair<BelviVanAccount, Account>> matchedAccounts)
        {
            foreach (KeyValuePair<BelviVanAccount, Account> pair in matchedAccounts)
            {
                BelviVanAcntIDMap map = new BelviVanAcntIDMap();
                map.LoadDefaults();
                map.BelviVanAcntID = pair.Key.AccountGuid;
                map.AccountID = pair.Value.Guid;
                map.Save();
            }
        }

        /// <summary>Removes every account map.</summary>
        public static void RemoveMatchedAccountsFromDatabase()
        {
            using (DbOperationContext operation = DbManager.Instance.GetOperationContext(true))
            {
                IDbCommand command = operation.CreateCommand();
                command.CommandText = "DELETE FROM " + BelviVanAcntIDMapDLO.Instance.TableName;
                command.ExecuteNonQuery();
            }
        }
    }
}
