/*
 * Registers the eighteen job-to-date profitability columns named in JobToDateProfitQueryColumns
 * for the JobToDateProfitability view, each with an empty SQL expression at level 0.
 */
using Sage.Zenvato.Common;
using Sage.DALRONO.RALNONO.Framework.Common;

namespace Sage.Zenvato.DataAccess.Query
{
    public class ListViewJobToDateProfitabilityMap : ListViewBaseMapper
    {
        public ListViewJobToDateProfitabilityMap()
        {
            ViewName = "JobToDateProfitability";
        }

        /// <summary>
        /// Every expression is string.Empty, and the constructor registers no FROM fragment, so
        /// this map supplies column names and levels but no SQL for their values.
        /// </summary>
        protected override void BuildSchemaMap()
        {
            AddSchemaMap(string.Empty, JobToDateProfitQueryColumns.PhaseID, 0);
            AddSchemaMap(string.Empty, JobToDateProfitQueryColumns.CostCodeID, 0);
            AddSchemaMap(string.Empty, JobToDateProfitQueryColumns.ActualRevenue, 0);
            AddSchemaMap(string.Empty, JobToDateProfitQueryColumns.ActualExpense, 0);
            AddSchemaMap(string.Empty, JobToDateProfitQueryColumns.GrossProfit, 0);
            AddSchemaMap(string.Empty, JobToDateProfitQueryColumns.GrossProfitPercentage, 0);
            AddSchemaMap(string.Empty, JobToDateProfitQueryColumns.PhaseDesc, 0);
            AddSchemaMap(string.Empty, JobToDateProfitQueryColumns.CostCodeDesc, 0);
            AddSchemaMap(string.Empty, JobToDateProfitQueryColumns.EstRevenue, 0);
            AddSchemaMap(string.Empty, JobToDateProfitQueryColumns.EstExpense, 0);
            AddSchemaMap(string.Empty, JobToDateProfitQueryColumns.EstProfit, 0);
            AddSchemaMap(string.Empty, JobToDateProfitQueryColumns.EstProfitPercentage, 0);
            AddSchemaMap(string.Empty, JobToDateProfitQueryColumns.CommittedRevenue, 0);
            AddSchemaMap(string.Empty, JobToDateProfitQueryColumns.CommittedExpense, 0);
            AddSchemaMap(string.Empty, JobToDateProfitQueryColumns.TotalRevenue, 0);
            AddSchemaMap(string.Empty, JobToDateProfitQueryColumns.TotalExpense, 0);
            AddSchemaMap(string.Empty, JobToDateProfitQueryColumns.TotalProfit, 0);
            AddSchemaMap(string.Empty, JobToDateProfitQueryColumns.TotalProfitPercentage, 0);

        }
    }
}
