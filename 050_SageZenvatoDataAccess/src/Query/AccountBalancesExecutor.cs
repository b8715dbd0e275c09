/*
 * Builds and runs a chart-of-accounts balance query that fills an AccountBalancesDataSet.
 * GetQueryString assembles a SELECT that sums per-period balance fields up to the as-of period,
 * then appends the WHERE text from GenerateFilters. _AsyncExec does nothing when that text is
 * empty. Otherwise it counts Chart rows, opening and closing the context itself, and runs the full
 * query into the dataset only when the count is positive. CheckForUserCancel is called between the
 * steps.
 */
using System;
using System.Data;
using System.Text;

using Sage.Zenvato.Common;
using Sage.Zenvato.Common.Query;
using static Sage.Zenvato.Common.ZenvatoThreadPool;
using Sage.Zenvato.DataTypes;
using Sage.DALRONO.RALNONO.Framework.DataAccess;

namespace Sage.Zenvato.DataAccess.Query
{
    public class AccountBalancesExecutor : BaseChartDataExecutor
    {
        #region Constructors

        public AccountBalancesExecutor(ThreadPoolGroupIds TargetPoolId)
            : base(TargetPoolId, new AccountBalancesDataSet())
        {
        }
        #endregion

        #region Methods

        protected override StringBuilder GenerateFilters(BaseChartDataQuerySettings settings)
        {
            StringBuilder b = new StringBuilder();

            var glAccountNums = settings.AccountGLAcntNumbers;
            var accountTypes = settings.AccountTypes;

            // The account selection is always wrapped in one parenthesized group, so later AND
            // clauses apply to the whole OR. Example: numbers {1000, 2000} with two types give " (
            // GLAcntNumber IN (1000, 2000) OR AccountType IN (n1, n2) )", with types written as
            // their integer values.
            var bothHaveItems = (glAccountNums.Count > 0 && accountTypes.Count > 0);
            var hasAtLeastOneItem = (glAccountNums.Count > 0 || accountTypes.Count > 0);

            if (b.Length > 0) b.Append(" AND");
            b.Append(" (");
            if (!hasAtLeastOneItem) b.Append(" 1<>1 ");   // As a part of the SQL, this item will always evaluate False.

            if (glAccountNums.Count > 0)
            {
                b.Append(" GLAcntNumber IN (");
                var first = true;
                foreach (var account in glAccountNums)
                {
                    if (first) first = false;
                    else b.Append(", ");

                    b.AppendFormat("{0}", account.ToString());
                }
                b.Append(")");
            }

            if (bothHaveItems)
                b.Append(" OR");

            if (accountTypes.Count > 0)
            {
                b.Append(" AccountType IN (");
                var first = true;
                foreach (var type in accountTypes)
                {
                    if (first) first = false;
                    else b.Append(", ");

                    b.AppendFormat("{0}", Convert.ToInt32(type));
                }
                b.Append(")");
            }

            b.Append(" )");

            // Any value other than All adds a clause: OnlyActive matches AccountIsInactive=0, and
            // every other value matches 1. The group above is already in b, so the AND is added.
            if (settings.ActiveFlagFilter != BaseChartDataQuerySettings.ActiveFlagFilterType.All)
            {
                if (b.Length > 0) b.Append(" AND");

                b.Append(" AccountIsInactive=");
                if (settings.ActiveFlagFilter == BaseChartDataQuerySettings.ActiveFlagFilterType.OnlyActive)
                {
                    b.Append("0");
                }
                else
                {
                    b.Append("1");
                }
            }

            // Zero balances are excluded by requiring Balance to be strictly below or above zero.
            if (!settings.IncludeZeroBalanceAccounts)
            {
                if (b.Length > 0) b.Append(" AND");
                b.Append(" (Balance < -0.00 OR Balance > 0.00)");
            }

            return b;
        }

        protected override void _AsyncExec(DbOperationContext dbContext, IDbCommand cmd, object objState)
        {
            string sqlStatement = GetQueryString(objState as BaseChartDataQuerySettings);

            // An empty query comes from HasRequiredFields being false. The method then returns
            // without touching the database and leaves the target dataset unfilled.
            if (sqlStatement.Length == 0) return;

            // get account in chart count, if there are chart accounts
            // continue otherwise return
            CheckForUserCancel();

            int chartAccountNum = 0;
            cmd.CommandText = "SELECT COUNT(AccountID) FROM Chart";

            CheckForUserCancel();

            // The connection is opened only for the count and is closed in finally even if
            // ExecuteScalar throws.
            dbContext.Open();

            try
            {
                chartAccountNum = (int)cmd.ExecuteScalar();
            }
            finally
            {
                dbContext.Close();
            }

            CheckForUserCancel();

            // With an empty Chart table the balance query is never run and the dataset stays
            // empty.
            if (chartAccountNum > 0)
            {
                cmd.CommandType = CommandType.Text;
                cmd.CommandText = StripControlChars(sqlStatement);

                IDbDataAdapter adapter = dbContext.CreateDataAdapter(cmd);
                // Routes the adapter's default "Table" result into the dataset's Chart table
                // instead of a new table named "Table".
                adapter.TableMappings.Add("Table", "Chart");
            
                CheckForUserCancel();
                
                AccountBalancesDataSet dataSet = this.TargetDataSet as AccountBalancesDataSet;
                dbContext.FillDataAdapter(adapter, dataSet);                
            }
        }

        /// <summary>
        /// Creates the proper query to get the account balances
        /// </summary>
        /// <param name="settings">Query Setting data to do the job</param>
        /// <returns>Query string for Chart Query.  If no results should be expected, then this string will be empty.</returns>
        protected string GetQueryString(BaseChartDataQuerySettings settings)
        {
            string querySQL = string.Empty;

            if (settings.HasRequiredFields) // otherwise there were no required fields, return empty
            {
                StringBuilder sqlStatement = new StringBuilder();

                sqlStatement.Append("SELECT AccountID, AccountDescription, AccountType, ");

                uint startBalancePeriod = 0;
                // Without buckets only the as-of period's field is summed; with buckets every
                // period from 0 through it. Example: AsOfDatePeriod 3 gives "F3+0" or
                // "F0+F1+F2+F3+0", where Fn is NET_BALANCE_FIELDS[n].
                if (!settings.IncludeBuckets) startBalancePeriod = settings.AsOfDatePeriod;

                for (uint i = startBalancePeriod; i <= settings.AsOfDatePeriod; i++)
                    sqlStatement.AppendFormat("{0}+", NET_BALANCE_FIELDS[i]);
                // The final 0 completes the trailing "+" left by the loop.
                sqlStatement.AppendFormat("0");

                StringBuilder filters = GenerateFilters(settings);

                sqlStatement.Append(" AS balance FROM Chart as c");

                if (filters.Length > 0) sqlStatement.AppendFormat(" Where {0}", filters);

                sqlStatement.Append(" ORDER BY AccountID");

                querySQL = sqlStatement.ToString();
            }

            return querySQL;
        }

        #endregion
    }
}
