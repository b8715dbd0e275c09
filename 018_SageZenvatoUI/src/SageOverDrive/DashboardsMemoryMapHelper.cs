/*
 * Gathers account and budget records into a DashboardObject and converts it to and from UTF-8 JSON
 * bytes. GetDashboardInfo loads two filtered account lists, one for the Bank and CashOrCreditCard
 * types and one for the Income type, both limited to accounts whose Hide is false. It also loads
 * all budgets. For each account list, GetTop3Accounts ranks the accounts by how much their ending
 * balance changed over the last 90 days. Serialize and Deserialize must use the same encoding for
 * the bytes to read back.
 */
using System;
using System.Collections.Generic;
using Sage.Zenvato.BusinessLogic.Collections;
using System.Linq;
using Sage.Zenvato.Common.Filter;
using Sage.Zenvato.DataTypes;
using Sage.Zenvato.BusinessLogic;
using System.Text;
using Newtonsoft.Json;
using PropertyEnums = Sage.Zenvato.DataTypes.PropertyEnums;

namespace Sage.Zenvato.UI.SageOverDrive
{
    public static class DashboardsMemoryMapHelper
    {
        public static readonly string DATASYNC_CONFIG_MEMORY_MAP_NAME = "DataSyncMMF";

        /// <summary>
        /// Loads every list from the data layer on each call, so the cost grows with the number of
        /// accounts and budgets.
        /// </summary>
        public static byte[] Serialize()
        {            
            // UTF-8 encoding keeps every character in IDs or descriptions, and
            // Deserialize reads the bytes back as UTF-8.
            return Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(GetDashboardInfo()));
        }
        
        /// <summary>
        /// Passing null throws in Encoding.GetString.
        /// </summary>
        public static DashboardObject Deserialize(byte[] dashboardInfo)
        {
            return JsonConvert.DeserializeObject<DashboardObject>(Encoding.UTF8.GetString(dashboardInfo));
        }

        private static DashboardObject GetDashboardInfo()
        {
            var dashboardInfo = new DashboardObject();
            var accountList = new AccountList();
            var bankAndCashOrCreditCard = new PropertyFilter();
            // The accounts placed in Expenses are those of type Bank or CashOrCreditCard, matched
            // with the In operator against a list of two types.
            bankAndCashOrCreditCard.SetComparisonData(PropertyEnums.AccountProperty.Type, new List<AccountType>() { AccountType.Bank, AccountType.CashOrCreditCard });
            bankAndCashOrCreditCard.Comparison = PropertyFilter.ComparisonOperator.In;
            var filterHideInActive = new PropertyFilter();
            // Hide must be false, so only shown accounts are loaded.
            filterHideInActive.SetComparisonData(PropertyEnums.AccountProperty.Hide, false);
            filterHideInActive.Comparison = PropertyFilter.ComparisonOperator.EqualTo;
            var findExpensesType = new PropertyFilterGroup();
            findExpensesType.Operands.Add(bankAndCashOrCreditCard);
            findExpensesType.Operands.Add(filterHideInActive);            
            // Both filters are put into one group before LoadAll, so the same list feeds both
            // Expenses and Top3Expenses.
            accountList.LoadAll(findExpensesType);
            dashboardInfo.Expenses = new List<AccountInformation>();
            foreach (Account account in accountList)
                dashboardInfo.Expenses.Add(new AccountInformation
                {
                    Guid = account.Guid,
                    ID = account.ID,
                    Description = account.Description
                });
            dashboardInfo.Top3Expenses = new List<AccountInformation>();
            // The ranking works on the accountList already loaded, so it needs no second query.
            var top3EAccounts = GetTop3Accounts(accountList);
            foreach (Account top3EAccount in top3EAccounts)
                dashboardInfo.Top3Expenses.Add(new AccountInformation
                {
                    Guid = top3EAccount.Guid,
                    ID = top3EAccount.ID,
                    Description = top3EAccount.Description
                });
            var incomeAccounts = new AccountList();
            var incomeTypeFilter = new PropertyFilter();
            // The income filter matches a single type with EqualTo, not In.
            incomeTypeFilter.SetComparisonData(PropertyEnums.AccountProperty.Type, AccountType.Income);
            incomeTypeFilter.Comparison = PropertyFilter.ComparisonOperator.EqualTo;
            var incomeHideFilter = new PropertyFilter();
            incomeHideFilter.SetComparisonData(PropertyEnums.AccountProperty.Hide, false);
            incomeHideFilter.Comparison = PropertyFilter.ComparisonOperator.EqualTo;
            var incomeFilterGroup = new PropertyFilterGroup();
            incomeFilterGroup.Operands.Add(incomeTypeFilter);
            incomeFilterGroup.Operands.Add(incomeHideFilter);
            // Loaded with the same Hide-is-false rule as the first list.
            incomeAccounts.LoadAll(incomeFilterGroup);
            dashboardInfo.Incomes = new List<AccountInformation>();
            foreach (Account account in incomeAccounts)
                dashboardInfo.Incomes.Add(new AccountInformation
                {
                    Guid = account.Guid,
                    ID = account.ID,
                    Description = account.Description
                });
            dashboardInfo.Top3Incomes = new List<AccountInformation>();
            // Income accounts are ranked by the same 90-day change.
            var top3IAccounts = GetTop3Accounts(incomeAccounts);
            foreach (Account top3IAccount in top3IAccounts)
                dashboardInfo.Top3Incomes.Add(new AccountInformation
                {
                    Guid = top3IAccount.Guid,
                    ID = top3IAccount.ID,
                    Description = top3IAccount.Description
                });
            dashboardInfo.Budgets = new List<AccountInformation>();
            var budgets = new BudgetList();
            // Budgets load with no filter, and their ID and Description go into the same record
            // shape as accounts.
            budgets.LoadAll();
            foreach (Budget budget in budgets)
                dashboardInfo.Budgets.Add(new AccountInformation
                {
                    Guid = budget.Guid,
                    ID = budget.ID,
                    Description = budget.Description
                });
            return dashboardInfo;
        }

                
        /// <summary>
        /// Any exception from the balance lookup is swallowed and returns 0. An account that fails
        /// both lookups therefore scores a change of 0 and sorts last.
        /// </summary>
        private static decimal GetAccountEndingAmountHelper(Account myAccount, DateTime myDateTime)
        {
            try
            {
                return myAccount.GetEndingBalanceAsOfDate(myDateTime);
            }
            catch
            {
                return 0.0M;
            }
        }

        /// <summary>
        /// Scores each account and returns up to three accounts, largest score first.
        /// </summary>
        private static List<Account> GetTop3Accounts(AccountList accountList)
        {
            var accountValues = new Dictionary<Guid, decimal>();
            foreach (Account currentAccount in accountList)
            {
                // The reference date is exactly 90 days before today.
                var days90AccountValue = GetAccountEndingAmountHelper(currentAccount, DateTime.Today.Subtract(TimeSpan.FromDays(90))); //30 days is too short.
                var currentAccountValue = GetAccountEndingAmountHelper(currentAccount, DateTime.Today) - days90AccountValue;
                // For example, a balance of 2000 ninety days ago and 1500 today gives -500, which
                // becomes 500. Rises and falls rank alike.
                currentAccountValue = Math.Abs(currentAccountValue);
                // Dictionary.Add throws if the same Guid appears twice in the list.
                accountValues.Add(currentAccount.Guid, currentAccountValue);
            }
            var top3Accounts = new List<Account>();
            // OrderByDescending is a stable sort, so accounts with equal scores keep their list
            // order. Entries keyed by Guid.Empty are skipped.
            foreach (var accountGuid in accountValues.OrderByDescending(x => x.Value).Select(x => x.Key))
                if (accountGuid != Guid.Empty)
                    top3Accounts.Add(accountList.GetByKey(accountGuid));
            // With fewer than three usable accounts, the result is shorter than three.
            return top3Accounts.Take(3).ToList();
        }
    }
}
