/*
 * Holds, as shared string constants, column names for a job-to-date profit result. These cover
 * phase and cost code keys and descriptions, and actual, estimated, committed and total revenue,
 * expense and profit figures. It also names the filters, so every piece of code that builds or
 * reads the result spells each name the same way.
 */
using Sage.DALRONO.RALNONO.Framework.DataAccess;
using Sage.DALRONO.RALNONO.Framework.DataTypes;
using Sage.Zenvato.Common.Query;

namespace Sage.Zenvato.DataAccess.Query
{
    /// <summary>
    /// Constant fields related to the query against the custome source.
    /// This is not derived from query Enums because query enums are a 
    /// set of values
    /// </summary>
    public static class JobToDateProfitQueryColumns
    {
        public static readonly string PhaseRecordNumber = "PhaseRecordNumber";
        public static readonly string CostCodeRecordNumber = "CostCodeRecordNumber";
        public static readonly string PhaseID = "PhaseID";
        public static readonly string CostCodeID = "CostCodeID";
        public static readonly string ActualRevenue = "ActualRevenue";
        public static readonly string ActualExpense = "ActualExpense";
        public static readonly string GrossProfit = "GrossProfit";
        public static readonly string GrossProfitPercentage = "GrossProfitPercentage";

        public static readonly string PhaseDesc = "PhaseDesc";
        public static readonly string CostCodeDesc = "CostCodeDesc";

        public static readonly string EstRevenue = "EstRevenue";
        public static readonly string EstExpense = "EstExpense";
        public static readonly string EstProfit = "EstProfit";
        public static readonly string EstProfitPercentage = "EstProfitPercentage";

        public static readonly string Processed = "Processed";

        public static readonly string CommittedRevenue = "CommittedRevenue";
        public static readonly string CommittedExpense = "CommittedExpense";
        public static readonly string TotalRevenue = "TotalRevenue";
        public static readonly string TotalExpense = "TotalExpense";
        public static readonly string TotalProfit = "TotalProfit";
        public static readonly string TotalProfitPercentage = "TotalProfitPercentage";

        /// <summary>
        /// The cost code filter's text is CostRecordNumberFilter, which differs from its field
        /// name, so any match by text must use that spelling.
        /// </summary>
        public static readonly string JobRecordNumberFilter = "JobRecordNumberFilter";
        public static readonly string PhaseRecordNumberFilter = "PhaseRecordNumberFilter";
        public static readonly string CostCodeRecordNumberFilter = "CostRecordNumberFilter";

        /// <summary>
        /// Unlike the bare names above, these two are qualified with the HDR alias, so they only
        /// resolve in SQL where a table carries that alias.
        /// </summary>
        public static readonly string TransactionDateFilterFieldName = "HDR.TransactionDate";
        public static readonly string TransactionIsPostedFilterFieldName = "HDR.TrxIsPosted";
    }
}
