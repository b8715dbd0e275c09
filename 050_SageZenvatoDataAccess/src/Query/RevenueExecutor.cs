using System.Data;
using Sage.Zenvato.Common;
using Sage.DALRONO.RALNONO.Framework.DataAccess;

namespace Sage.Zenvato.DataAccess.Query
{
    /// <summary>
    /// This class is a task to fill the revenue data from the database
    /// </summary>
    public class RevenueExecutor : BaseChartDataExecutor
    {
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="TargetPoolId"></param>
        public RevenueExecutor(ZenvatoThreadPool.ThreadPoolGroupIds TargetPoolId)
            : base(TargetPoolId, new RevenueDataSet())
        {
        }

        /// <summary>
        /// Called by infrastructure to execute the sql.
        /// </summary>
        /// <param name="dbContext"></param>
        /// <param name="cmd"></param>
        /// <param name="objState"></param>
        protected override void _AsyncExec(DbOperationContext dbContext, IDbCommand cmd, object objState)
        {
            // Get the additional query settings from the object
            BaseChartDataQuerySettings qs = objState as BaseChartDataQuerySettings;
            // If qs is null, HasRequiredFields throws; an empty result is produced only when the
            // settings lack the required fields.
            RevenueDataSet ds = TargetDataSet as RevenueDataSet;

            if (qs.HasRequiredFields)
            {
                // Building query to select data
                System.Text.StringBuilder sqlbld = new System.Text.StringBuilder();

                sqlbld.Append("SELECT AccountType ");
                
                int i = 0;
                // Each period from AsOfPeriodBegin to AsOfDatePeriod becomes one PerN column
                // numbered from 1, so the first chart column is always the begin period.
                for (int period = (int)qs.AsOfPeriodBegin; period <= qs.AsOfDatePeriod; period++)
                {
                    i++;
                    sqlbld.AppendFormat(", ISNULL(SUM({0}), 0) as Per{1} ", NET_BALANCE_FIELDS[period], i);
                }
                // Pads the result to exactly Per1 through Per13 with zeros so the dataset shape
                // stays fixed; a range longer than 13 periods would produce more columns than
                // that.
                while (i < 13)
                {
                    i++;
                    sqlbld.AppendFormat(",0  as Per{0} ", i);
                }
                sqlbld.Append(" FROM Chart as c ");

                System.Text.StringBuilder filterSql = GenerateFilters(qs);
                if (filterSql.Length > 0)
                {
                    sqlbld.AppendFormat(" Where {0}", filterSql);
                }
                sqlbld.Append(" GROUP BY AccountType ");

                CheckForUserCancel();

                // Now execute the query
                cmd.CommandType = CommandType.Text;
                // Control characters are stripped before execution so the line breaks in the
                // assembled text do not reach the driver.
                cmd.CommandText = StripControlChars(sqlbld.ToString());

                CheckForUserCancel();

                // Blast the results into the dataset
                IDbDataAdapter adapter = dbContext.CreateDataAdapter(cmd);
                // The adapter's default "Table" result is renamed to "Chart" to match the table in
                // RevenueDataSet.
                adapter.TableMappings.Add("Table", "Chart");

                CheckForUserCancel();

                dbContext.FillDataAdapter(adapter, ds);
            }
        }
    }
}
