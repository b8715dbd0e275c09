using Sage.Zenvato.Common;
using Sage.Zenvato.Common.Query;
using Sage.DALRONO.RALNONO.Framework.DataAccess;
using Sage.DALRONO.RALNONO.Framework.DataTypes;
using System;
using System.Data;
using System.Text;

namespace Sage.Zenvato.DataAccess.Query
{
    /// <summary>
    /// Sums and counts of posted headers, grouped per type label, year and month, restricted to
    /// whole months.
    /// </summary>
    public class TransactionSummaryExecutor : QueryExecutor
    {
        public override DataSet Execute(QuerySettings settings, DbOperationContext dbOperation)
        {
            var dashboardSettings = settings as TransactionSummaryQuerySettings;
            // An empty type list would produce "IN ()", so it is rejected up front.
            if (dashboardSettings == null || dashboardSettings.JournalExTypes == null || dashboardSettings.JournalExTypes.Count < 1)
            {
                throw new ArgumentException("TransactionSummaryExecutor.Execute method must receive a TransactionSummaryQuerySettings with valid transaction types!");
            }

            try
            {
                // The connection opened here is closed in the finally block, even when filling
                // fails.
                dbOperation.Open();
                using (IDbCommand m_DbCommand = dbOperation.CreateCommand())
                {
                    m_DbCommand.CommandText = @"
                        SELECT SUM(Hdr.MainAmount) as TrxTotalAmount,
                        COUNT(TransactionDate) as TrxCount,
                        DATEPART(month, TransactionDate) as TrxMonth,
                        DATEPART(year, TransactionDate) as TrxYear,
                        CASE 
                        WHEN JournalEx = 1 then 'General'
                        WHEN JournalEx in (3,4) then 'Receipt' 
                        WHEN JournalEx in (5,6,7) then 'Payment'
                        WHEN JournalEx in (8,10) then 'Sales'
                        WHEN JournalEx = 9 then 'CCM'
                        WHEN JournalEx = 11 then 'Purchase'
                        WHEN JournalEx = 12 then 'VCM'
                        WHEN JournalEx = 18 then 'PO'
                        WHEN JournalEx = 19 then 'SO'
                        WHEN JournalEx = 20 then 'Proposal'
                        WHEN JournalEx = 21 then 'Quote'
                        ELSE 'Other'
                        END as TrxType
                        FROM JrnlHdr Hdr 
                        WHERE TransactionDate BETWEEN ? AND ? AND TrxIsPosted = 1 AND Hdr.JournalEx IN ([JournalExList])
                        AND Hdr.JrnlKey_Shadow = 0 AND Hdr.IsBegBal = 0 
                        GROUP BY TrxType, TrxYear, TrxMonth
                    ";
                    IDbDataAdapter transSummaryAdapter = dbOperation.CreateDataAdapter(m_DbCommand);

                    // Both dates bind to the positional "?" markers in order, so their names are
                    // irrelevant. Start must be added before end.
                    EntityDLO.AddParameter(m_DbCommand, ":TransactionDate", DbType.String, ListViewBaseMapper.Convert2SQLDate(StartFirstFullMonth(dashboardSettings.StartDateFilter)));
                    EntityDLO.AddParameter(m_DbCommand, ":TransactionDate", DbType.String, ListViewBaseMapper.Convert2SQLDate(EndLastFullMonth(dashboardSettings.EndDateFilter)));
                    // The JournalEx placeholders follow the two date markers, so their parameters
                    // must be added after the dates.
                    m_DbCommand.CommandText = m_DbCommand.CommandText.Replace("[JournalExList]", CreateParamString(dashboardSettings.JournalExTypes.Count));
                    dashboardSettings.JournalExTypes.ForEach(ext => EntityDLO.AddParameter(m_DbCommand, ":JournalEx", DbType.Int16, ext));

                    var dataSet = new DataSet();
                    dbOperation.FillDataAdapter(transSummaryAdapter, dataSet);

                    return dataSet;
                }
            }
            finally
            {
                dbOperation.Close();
            }
        }

        /// <summary>
        /// Builds a comma-separated list of "?" markers. Example: 3 gives "?,?,?".
        /// </summary>
        private static string CreateParamString(int count)
        {
            var builder = new StringBuilder();
            var first = true;
            for (int i = 0; i < count; i++)
            {
                if (!first) builder.Append(',');
                builder.Append('?');
                first = false;
            }
            return builder.ToString();
        }

        /// <summary>
        /// The starting date filter is the first date of the month.
        /// so if the given date is not in the first of the month, set it passed into the first day of the next month
        /// </summary>
        /// <param name="date">The date as it is provided by the user</param>
        /// <returns>A date set to the beginning of the mont if given one that did not already fit the bill</returns>
        private static DateTime StartFirstFullMonth(DateTime date)
        {
            // Example: 15 March becomes 1 April, while 1 March is kept as is.
            var fDate = date;
            if (date.Day != 1)
            {
                //start next month if not a full month
                date = date.AddMonths(1);
                fDate = new DateTime(date.Year, date.Month, 1);
            }
            return fDate;
        }

        /// <summary>
        /// The end date filter is the last date of the month.
        /// if the given date is not in the last day of month, send it passed into the last day of previous month
        /// </summary>
        /// <param name="date">The date as it is provided by the user</param>
        /// <returns>A date set to the end of the month if given one that did not already fit the bill</returns>
        private static DateTime EndLastFullMonth(DateTime date)
        {
            // Example: 15 March becomes 28 or 29 February, while 31 March is kept as is. A span
            // shorter than a whole month can leave the end date before the start.
            var lDate = date;
            if (date.Day != DateTime.DaysInMonth(date.Year, date.Month))
            {
                // end previous month if not a full month
                date = date.AddMonths(-1);
                lDate = new DateTime(date.Year, date.Month, DateTime.DaysInMonth(date.Year, date.Month));
            }
            return lDate;
        }
    }
}
