/*
 * Builds a job-to-date profit report per phase and cost code for an async query, plus two
 * list-view column maps for assembly builds and for where components are used. The profit executor
 * uses one open connection throughout. It fills three temporary tables in a fixed order: journal
 * rows, then their headers, then a row-and-header join with an adjusted amount. It then runs one
 * grouped query into the target DataSet and computes profit, percentage and total columns in
 * memory. The two mappers give column expressions and join text, each tied to a numeric level, and
 * add default filters that pick the bill-of-materials revision for a date.
 */
using System;
using System.Data;
using System.Text;
using System.Collections.Generic;
using Sage.Zenvato.DataTypes;
using Sage.Zenvato.Common;
using Sage.DALRONO.RALNONO.Framework.DataAccess;
using Sage.DALRONO.RALNONO.Framework.DataTypes;
using static Sage.Zenvato.Common.ZenvatoThreadPool;

namespace Sage.Zenvato.DataAccess.Query
{
    /// <summary>
    /// Runs on the thread pool group passed to the constructor. Temporary tables are created and
    /// dropped on the same command and connection inside one call to _AsyncExec, so each run works
    /// on its own temporary tables.
    /// </summary>
    public class JobToDateProfitExecutor : AsyncQueryExecutor
    {
        #region Variables
        /// <summary>
        /// The names are quoted so they can be dropped straight into SQL text. They are used both
        /// as string.Format arguments and as values for the {…} placeholders.
        /// </summary>
        private static readonly string ROW_TEMP_TABLE = "\"#TRow\"";
        private static readonly string HDR_TEMP_TABLE = "\"#THdr\"";
        private static readonly string TEMP_TABLE = "\"#THdrRow\"";

        /// <summary>
        /// Holds six statements, run in order: three CREATE TABLE, each followed by its index. {0},
        /// {1} and {2} take the three names in the array passed to CreateTempTable, so {0} is the
        /// combined table, {1} the row table and {2} the header table. The INSERT…SELECT templates
        /// below have no column lists, so the column order here must stay exactly in step with
        /// their select lists.
        /// </summary>
        private static readonly string[] SQL_CREATE = new string [] 
        { 
            @"CREATE TABLE {0}(
                JournalEx USMALLINT ,
                POSOisClosed UTINYINT,
                ProposalAccepted UTINYINT,
                RowType INTEGER,
                AmountReceived DECIMAL(23,9),
                JobRecordNumber INTEGER,
                PhaseRecordNumber INTEGER,
                CostCodeRecordNumber INTEGER,
                AccountType USMALLINT,
                Amount DECIMAL(23,9)
              )", "CREATE INDEX I0 ON {0}(PhaseRecordNumber)",
            @"CREATE TABLE {1} (
                PostOrder INTEGER,
                RowType INTEGER,
                AmountReceived DECIMAL(23,9),
                JobRecordNumber INTEGER,
                PhaseRecordNumber INTEGER,
                CostRecordNumber INTEGER,
                Amount DECIMAL(23,9),
                GLAcntNumber INTEGER,
                Journal INTEGER,
                RowNumber INTEGER,
                ItemRecordNumber INTEGER,
                RowDate DateTime
              )", "CREATE INDEX I1 ON {1}(PostOrder)",
            @"CREATE TABLE {2}(
		        PostOrder INTEGER,
                JournalEx USMALLINT ,
                POSOisClosed UTINYINT,
                ProposalAccepted UTINYINT,
                TransactionDate	DateTime
              )", "CREATE INDEX I2 ON {2}(PostOrder)"
        };

        /// <summary>
        /// Formatted once per temporary table by DropTempTable.
        /// </summary>
        private static readonly string SQL_DROP = "DROP TABLE {0}";

        /// <summary>
        /// Copies the job-related journal rows into the row temporary table. {JrnlRowJPCFilters}
        /// becomes the job/phase/cost-code conditions, or "1=1" when there are none, so the WHERE
        /// clause always stays valid.
        /// </summary>
        private static readonly string SQL_GENERATE_TEMP_ROW_DATA = @"
            INSERT INTO {TempTable}
            SELECT 
                ROWS.PostOrder, 
                ROWS.RowType, 
                ROWS.AmountReceived, 
                ROWS.JobRecordNumber, 
                ROWS.PhaseRecordNumber, 
                ROWS.CostRecordNumber, 
                ROWS.Amount, 
                ROWS.GLAcntNumber, 
                ROWS.Journal, 
                ROWS.RowNumber,
                ROWS.ItemRecordNumber, 
                ROWS.RowDate
            FROM JrnlRow ROWS
            WHERE {JrnlRowJPCFilters}
        ";

        /// <summary>
        /// Copies only those headers whose PostOrder already sits in the row temporary table, so
        /// the row table must be filled first. The date range uses the ODBC {d '...'} escape and
        /// BETWEEN, which includes both end dates. {TrxIsPostedFilter} is either empty or a clause
        /// that starts with " AND".
        /// </summary>
        private static readonly string SQL_GENERATE_TEMP_HDR_DATA = @"
            INSERT INTO {TempTable}
            SELECT          
                HDR.PostOrder,
                HDR.JournalEx,
                HDR.POSOisClosed,
                HDR.ProposalAccepted,
                HDR.TransactionDate
            FROM JrnlHdr HDR
            WHERE
                    HDR.PostOrder IN (SELECT PostOrder FROM {ROWTempTable})
                AND HDR.TransactionDate BETWEEN {d '{TransactionDate0}'} AND {d '{TransactionDate1}'}
                AND HDR.JournalEx NOT IN ({ExcludedTrxTypes})
                    {TrxIsPostedFilter}
        ";


        /// <summary>
        /// Joins headers to rows and writes the result into the combined table. {AmountPart} and
        /// {AmountJoinPart} come from FixupRowAmountQueryPart and depend on the cash-basis setting.
        /// The LEFT JOIN to Chart, together with the IS NULL test, keeps rows that have no matching
        /// GL account. Rows whose account type is in the excluded list are dropped.
        /// </summary>
        private static readonly string SQL_HDR_ROW_WITH_FIXEDUP_AMOUNT = @"
            INSERT INTO {TempTable}
            SELECT 
                HDR.JournalEx           AS JournalEx,
                HDR.POSOisClosed        AS POSOisClosed,
                HDR.ProposalAccepted    AS ProposalAccepted,
                ROWS.RowType            AS RowType,
                ROWS.AmountReceived     AS AmountReceived,
                ROWS.JobRecordNumber    AS JobRecordNumber,
                ROWS.PhaseRecordNumber  AS PhaseRecordNumber,
                ROWS.CostRecordNumber   AS CostCodeRecordNumber,
                CH.AccountType          AS AccountType,
                {AmountPart}            AS Amount
            FROM {HDRTempTable} HDR
                INNER JOIN {ROWTempTable} ROWS ON HDR.PostOrder = ROWS.PostOrder
                LEFT  JOIN Chart CH     ON CH.GLAcntNumber = ROWS.GLAcntNumber
                {AmountJoinPart}
            WHERE ((CH.AccountType IS NULL) OR (CH.AccountType NOT IN ({ExcludedAccountTypes})) )
        ";

        /// <summary>
        /// Groups the combined table by phase and cost code and sums four amounts. For actual
        /// revenue, the sign of the amount is flipped for revenue journals on row type 0 and for
        /// general-journal rows posted to income accounts. Actual expense is every amount not
        /// counted as revenue and not in a committed journal. Committed revenue covers open sales
        /// orders and open accepted proposals. Committed expense covers open purchase orders. The
        /// job is not a grouping key, so MIN picks the job number used later to join estimates.
        /// </summary>
        private static readonly string SQL_REV_EXP = @"
                SELECT 
                    SUM(CASE 
                            WHEN ((HdrRow.JournalEx in ({RevenueTrxTypes}) AND HdrRow.RowType = 0) OR 
                                  (HdrRow.JournalEx in ({GJEntryTypes}) AND HdrRow.AccountType = {IncomeAcountType})) THEN (0.0 - HdrRow.Amount)
                            ELSE 0.0
                        END 
                    ) AS ActualRevenue,
                    SUM(CASE 
                            WHEN HdrRow.JournalEx in ({CommittedTrxTypes}) OR
                                 ((HdrRow.JournalEx in ({RevenueTrxTypes}) AND HdrRow.RowType = 0) OR 
                                  (HdrRow.JournalEx in ({GJEntryTypes}) AND HdrRow.AccountType = {IncomeAcountType})) THEN 0.0
                            ELSE HdrRow.Amount
                        END
                    ) AS ActualExpense,
                    SUM(CASE 
                            WHEN (HdrRow.JournalEx = {SalesOrderType} AND HdrRow.RowType = 0 AND HdrRow.POSOisClosed = 0) OR
                                 (HdrRow.JournalEx = {ProposalType}   AND HdrRow.RowType = 0 AND HdrRow.POSOisClosed = 0 AND HdrRow.ProposalAccepted = 1) THEN (HdrRow.AmountReceived - HdrRow.Amount)
                            ELSE 0.0
                        END 
                    ) AS CommittedRevenue,
                    SUM(CASE 
                            WHEN (HdrRow.JournalEx = ({PurchaseOrderType}) AND HdrRow.RowType = 0 AND HdrRow.POSOisClosed = 0) THEN (HdrRow.Amount - HdrRow.AmountReceived)
                            ELSE 0.0
                        END 
                    ) AS CommittedExpense,
                    MIN(HdrRow.JobRecordNumber) AS JobRecordNumber,
                    HdrRow.PhaseRecordNumber AS PhaseRecordNumber,
                    HdrRow.CostCodeRecordNumber AS CostCodeRecordNumber
                FROM {TempTable} AS HdrRow
                GROUP BY PhaseRecordNumber, CostCodeRecordNumber";

        /// <summary>
        /// Wraps the grouped query and adds phase and cost-code IDs and descriptions, plus
        /// estimates matched on job, phase and cost code. The LEFT JOINs with COALESCE give '' or
        /// 0.0 when nothing matches. The profit, percentage and total columns are zero doubles that
        /// only reserve the columns; UpdateProfitColumns fills them in. Groups whose four sums are
        /// all zero are left out.
        /// </summary>
        private static readonly string SQL_BASE = @"
            SELECT
                COALESCE(P.PhaseID, '') AS PhaseID,
                COALESCE(CC.CostCodeID, '') AS CostCodeID,
                RevAndExp.ActualRevenue AS ActualRevenue,
                RevAndExp.ActualExpense AS ActualExpense,
                CAST(0.0 AS double) AS GrossProfit,
                CAST(0.0 AS double) AS GrossProfitPercentage,
                COALESCE(P.PhaseDescription, '') AS PhaseDesc,
                COALESCE(CC.CostDescription, '') AS CostCodeDesc,
                COALESCE(EST.EstRevenue, 0.0) AS EstRevenue,
                COALESCE(EST.EstExpenses, 0.0) AS EstExpense,
                CAST(0.0 AS double) AS EstProfit,
                CAST(0.0 AS double) AS EstProfitPercentage,
                RevAndExp.CommittedRevenue AS CommittedRevenue,
                RevAndExp.CommittedExpense AS CommittedExpense,
                CAST(0.0 AS double) AS TotalRevenue,
                CAST(0.0 AS double) AS TotalExpense,
                CAST(0.0 AS double) AS TotalProfit,
                CAST(0.0 AS double) AS TotalProfitPercentage,
                RevAndExp.PhaseRecordNumber AS PhaseRecordNumber,
                RevAndExp.CostCodeRecordNumber AS CostCodeRecordNumber
            FROM ({RevAndExp}) AS RevAndExp
                LEFT JOIN Phase P      ON P.PhaseRecordNumber = RevAndExp.PhaseRecordNumber
                LEFT JOIN CostCode CC  ON CC.CostRecordNumber = RevAndExp.CostCodeRecordNumber
                LEFT JOIN JobEst EST   ON ( RevAndExp.JobRecordNumber = EST.JobRecordNumber AND 
                                             EST.PhaseRecordNumber = RevAndExp.PhaseRecordNumber AND 
                                             EST.CostRecordNumber = RevAndExp.CostCodeRecordNumber )
            WHERE (RevAndExp.ActualRevenue <> 0.0) OR (RevAndExp.ActualExpense <> 0.0) OR
                  (RevAndExp.CommittedRevenue <> 0.0 ) OR (RevAndExp.CommittedExpense <> 0.0 )

        ";

        /// <summary>
        /// Maps each supported filter field to its column under the ROWS alias. GetJPCFilters
        /// indexes this map with the filter's field name.
        /// </summary>
        private static readonly Dictionary<string, string> JRNL_ROW_FIELD_MAP = new Dictionary<string, string>()
        {
            { JobToDateProfitQueryColumns.JobRecordNumberFilter, "ROWS.JobRecordNumber" },
            { JobToDateProfitQueryColumns.PhaseRecordNumberFilter, "ROWS.PhaseRecordNumber" },
            { JobToDateProfitQueryColumns.CostCodeRecordNumberFilter, "ROWS.CostRecordNumber" }
        };

        /// <summary>
        /// Maps the same three filter keys to columns under the EST alias used for job estimates.
        /// </summary>
        private static readonly Dictionary<string, string> JOB_EST_FIELD_MAP = new Dictionary<string, string>()
        {
            { JobToDateProfitQueryColumns.JobRecordNumberFilter, "EST.JobRecordNumber" },
            { JobToDateProfitQueryColumns.PhaseRecordNumberFilter, "EST.PhaseRecordNumber" },
            { JobToDateProfitQueryColumns.CostCodeRecordNumberFilter, "EST.CostRecordNumber" }
        };

        /// <summary>
        /// Journal type numbers are kept as strings so string.Join can build the SQL IN lists. This
        /// list fills {ExcludedTrxTypes} in the header insert.
        /// </summary>
        private static readonly string[] EXCLUDED_JOURNAL_TYPES = new string[] { 
            ((int)Journal.ServiceRM).ToString()
        };

        /// <summary>
        /// Fills {ExcludedAccountTypes}, which removes rows posted to these GL account types from
        /// the combined table.
        /// </summary>
        private static readonly string[] EXCLUDED_ACCOUNT_TYPES = new string[] { 
            ((int)AccountType.CostOfGoodsSold).ToString(),
            ((int)AccountType.OtherExpenses).ToString()
        };

        /// <summary>
        /// Fills {RevenueTrxTypes}. Row type 0 lines from these journals count as actual revenue.
        /// </summary>
        private static readonly string[] REVENUE_JOURNAL_TYPES = new string[] { 
            ((int)Journal.SalesInvoices).ToString(), 
            ((int)Journal.BillingAndSvcInvoices).ToString(),
            ((int)Journal.CashSales).ToString(), 
            ((int)Journal.APCashPurchases).ToString(), 
            ((int)Journal.PurchaseService).ToString()
        };

        /// <summary>
        /// Fills {CommittedTrxTypes}. Amounts from these journals are kept out of actual expense,
        /// because they count only as committed amounts.
        /// </summary>
        private static readonly string[] COMMITTED_JOURNAL_TYPES = new string[] { 
            ((int)Journal.SalesOrder).ToString(), 
            ((int)Journal.SalesQuote).ToString(), 
            ((int)Journal.PurchaseOrder).ToString() };

        /// <summary>
        /// Fills {GJEntryTypes}. Rows from these journals count as revenue only when posted to an
        /// income account.
        /// </summary>
        private static readonly string[] GJE_JOURNAL_TYPES = new string[] { 
            ((int)Journal.GlRecurring).ToString(), 
            ((int)Journal.DailyGL).ToString() };

        #endregion



        #region Ctor
        /// <summary>
        /// A new, empty DataSet becomes the target that _AsyncExec fills.
        /// </summary>
        public JobToDateProfitExecutor(ThreadPoolGroupIds TargetPoolId) : 
            base(TargetPoolId, new DataSet()) { }
        #endregion



        #region Overrides

        /// <summary>
        /// Steps run in this order: open the connection, create the temporary tables, fill rows,
        /// headers and then the combined table, build the final query, and fill the DataSet. Each
        /// step relies on the one before it. A cancellation that surfaces as UserCancelException
        /// ends the run quietly. The finally block then drops the tables and closes the connection.
        /// </summary>
        protected override void _AsyncExec(DbOperationContext dbContext, 
                                           IDbCommand cmd, object objState)
        {
            // The settings supply the date range, filters, post status and cash-basis flag for
            // every SQL template.
            JobToDateProfitQuerySettings querySettings = objState as JobToDateProfitQuerySettings;
            try
            {
                StringBuilder sb = new StringBuilder();
                // The connection opened here stays open for all statements, because the temporary
                // tables are tied to it until the finally block.
                cmd.Connection.Open();
                cmd.CommandType = CommandType.Text;

                // Cancellation is checked between steps, so a cancel takes effect only at these
                // points and not during a running statement.
                this.CheckForUserCancel();

                // first create temporary tables
                this.CreateTempTable(cmd, new string[] { TEMP_TABLE, ROW_TEMP_TABLE, HDR_TEMP_TABLE }, JobToDateProfitExecutor.SQL_CREATE);

                this.CheckForUserCancel();

                // second populate the temporary tables
                //      1) ROW_TEMP_TABLE
                FormatInsertSql(sb, querySettings, SQL_GENERATE_TEMP_ROW_DATA, ROW_TEMP_TABLE);
                // The same StringBuilder is reused for every statement. Each Format call clears it
                // first, so its text is read right after each call.
                cmd.CommandText = this.StripControlChars(sb.ToString());
                cmd.ExecuteNonQuery();

                this.CheckForUserCancel();

                //      2) HDR_TEMP_TABLE
                FormatInsertSql(sb, querySettings, SQL_GENERATE_TEMP_HDR_DATA, HDR_TEMP_TABLE);
                // Needs the row temporary table filled by the previous statement, because of the
                // PostOrder IN subquery.
                cmd.CommandText = this.StripControlChars(sb.ToString());
                cmd.ExecuteNonQuery();

                this.CheckForUserCancel();

                //      3) TempTable (fixed up from ROW_TEMP_TABLE)
                FormatInsertSql(sb, querySettings, SQL_HDR_ROW_WITH_FIXEDUP_AMOUNT, 
                                TEMP_TABLE);
                // Joins the two tables filled above into the combined table that the grouped query
                // reads.
                cmd.CommandText = this.StripControlChars(sb.ToString());
                cmd.ExecuteNonQuery();

                this.CheckForUserCancel();

                // then formulate the final query
                FormatSql(sb, querySettings);
                // The text is only set on the command here. The data adapter below executes it.
                cmd.CommandText = this.StripControlChars(sb.ToString());

                this.CheckForUserCancel();

                DataSet ds = base.TargetDataSet;
                // Constraints are switched off before the fill, so the DataSet does not check them
                // while rows are loaded.
                ds.EnforceConstraints = false;

                IDbDataAdapter da = dbContext.CreateDataAdapter(cmd);
                dbContext.FillDataAdapter(da, ds);

                // The final SELECT is the only result set, so its rows land in the first table.
                this.PostQueryProcess(ds.Tables[0]);

            }
            catch (UserCancelException) { }
            catch (Exception) { throw; }
            finally
            {
                // Runs after success, cancel or failure alike, including when some tables were
                // never created. DropTempTable swallows the error from dropping a table that is
                // not there.
                this.DropTempTable(cmd, new string[] { TEMP_TABLE, ROW_TEMP_TABLE, HDR_TEMP_TABLE });
                cmd.Connection.Close();
            }
        }

        #endregion



        #region Private Methods

        /// <summary>
        /// Every statement goes through StripControlChars before it runs.
        /// </summary>
        private void ExecuteNonQuery(IDbCommand cmd, string sqlText)
        {
            cmd.CommandText = this.StripControlChars(sqlText);
            cmd.ExecuteNonQuery();
        }

        /// <summary>
        /// Passes the whole name array as the format arguments for each statement. Every statement
        /// can use any of {0}–{2}, and the array order decides which table each placeholder means.
        /// </summary>
        private void CreateTempTable(IDbCommand cmd, string[] tableName, string[] sqlCreate)
        {
            for (int i = 0; i < sqlCreate.Length; i++)
            {
                this.ExecuteNonQuery(cmd, string.Format(sqlCreate[i], tableName));
            }
        }

        /// <summary>
        /// All drops share one try block, so the first failing drop ends the loop and later tables
        /// in the array are not tried. Errors are not passed on, so cleanup never hides the
        /// original exception.
        /// </summary>
        private void DropTempTable(IDbCommand cmd, string[] tableName)
        {
            try
            {
                for (int i = 0; i < tableName.Length; i++)
                {
                    string sql = string.Format(SQL_DROP, tableName[i]);
                    this.ExecuteNonQuery(cmd, sql);
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Runs on the filled table after the SQL, because the derived columns are computed in
        /// memory.
        /// </summary>
        private void PostQueryProcess(DataTable dt)
        {
            this.UpdateProfitColumns(dt);
        }

        /// <summary>
        /// Order matters within each row: GrossProfit and EstProfit must be written before their
        /// percentages, and TotalRevenue and TotalExpense before TotalProfit. Example: actual
        /// revenue 1000, actual expense 600, committed revenue 200, committed expense 100 give
        /// gross profit 400 and 40%, total revenue 1200, total expense 700, and total profit 500,
        /// about 41.67%.
        /// </summary>
        private void UpdateProfitColumns(DataTable dt)
        {
            foreach (DataRow datarow in dt.Rows)
            {
                // The (double) unboxing needs each source column to hold a double. A different
                // numeric type or DBNull would throw.
                datarow[JobToDateProfitQueryColumns.GrossProfit] = 
                    (double)datarow[JobToDateProfitQueryColumns.ActualRevenue] -
                    (double)datarow[JobToDateProfitQueryColumns.ActualExpense];
                datarow[JobToDateProfitQueryColumns.GrossProfitPercentage] = 
                    CalculatePercentage(datarow,
                       JobToDateProfitQueryColumns.GrossProfit,
                       JobToDateProfitQueryColumns.ActualRevenue);
                datarow[JobToDateProfitQueryColumns.EstProfit] = 
                    (double)datarow[JobToDateProfitQueryColumns.EstRevenue] -
                    (double)datarow[JobToDateProfitQueryColumns.EstExpense];
                datarow[JobToDateProfitQueryColumns.EstProfitPercentage] = 
                    CalculatePercentage(datarow,
                       JobToDateProfitQueryColumns.EstProfit,
                       JobToDateProfitQueryColumns.EstRevenue);
                // Total revenue adds committed revenue to actual revenue. Total expense below is
                // built the same way.
                datarow[JobToDateProfitQueryColumns.TotalRevenue] = 
                    (double)datarow[JobToDateProfitQueryColumns.ActualRevenue] +
                    (double)datarow[JobToDateProfitQueryColumns.CommittedRevenue];
                datarow[JobToDateProfitQueryColumns.TotalExpense] = 
                    (double)datarow[JobToDateProfitQueryColumns.ActualExpense] +
                    (double)datarow[JobToDateProfitQueryColumns.CommittedExpense];
                datarow[JobToDateProfitQueryColumns.TotalProfit] =
                    (double)datarow[JobToDateProfitQueryColumns.TotalRevenue] -
                    (double)datarow[JobToDateProfitQueryColumns.TotalExpense];
                datarow[JobToDateProfitQueryColumns.TotalProfitPercentage] = 
                    CalculatePercentage(datarow,
                       JobToDateProfitQueryColumns.TotalProfit,
                       JobToDateProfitQueryColumns.TotalRevenue);
            }
        }

        /// <summary>
        /// Returns profit over revenue as a percentage. Profit 250 and revenue 1000 give 0.25, then
        /// 25. Revenue -1000 still divides, because the test uses the absolute value.
        /// </summary>
        private static double CalculatePercentage(DataRow row, string profitColumn, 
                                                    string revenueColumn)
        {
            double profit = (double)row[profitColumn];
            double revenue = (double)row[revenueColumn];

            // double.Epsilon is the smallest positive double, so only a revenue of exactly zero
            // returns 0 instead of dividing.
            double result = (Math.Abs(revenue) >= double.Epsilon) ? profit / revenue : 0.0;

            return result * 100;
        }

        /// <summary>
        /// Every placeholder is replaced on each call, whatever the template. A template simply
        /// ignores replacements for placeholders it does not contain.
        /// </summary>
        private static void FormatInsertSql(StringBuilder sqlBuilder, 
                                            JobToDateProfitQuerySettings settings,
                                            string baseSQL, string tempTable)
        {
            // Clears any text left from the previous statement in the shared builder.
            if (sqlBuilder.Length > 0)
                sqlBuilder.Remove(0, sqlBuilder.Length);

            sqlBuilder.Append(baseSQL);
            // {TempTable} is replaced first and always means the target table of this insert.
            sqlBuilder.Replace("{TempTable}", tempTable);
            // The amount expression uses currency precision for both precision arguments and
            // refers to the ROWS alias, which matches the join part below.
            sqlBuilder.Replace("{AmountPart}", 
                               FixupRowAmountQueryPart.FormatAmountSQL(settings.IsCashBasis,
                                                    "ROWS", Currency.CurrencyPrecision,
                                                    Currency.CurrencyPrecision));
            sqlBuilder.Replace("{AmountJoinPart}", FixupRowAmountQueryPart.FormatJoinSQL("ROWS"));
            sqlBuilder.Replace("{ExcludedTrxTypes}", string.Join(",", JobToDateProfitExecutor.EXCLUDED_JOURNAL_TYPES));
            sqlBuilder.Replace("{ExcludedAccountTypes}", string.Join(",", JobToDateProfitExecutor.EXCLUDED_ACCOUNT_TYPES));
            sqlBuilder.Replace("{TransactionDate0}", DateToSQL(settings.StartDate));
            sqlBuilder.Replace("{TransactionDate1}", DateToSQL(settings.EndDate));
            string jrnlRowJPCFilters = GetJPCFilters(settings.Filters, JRNL_ROW_FIELD_MAP);
            // With no job, phase or cost-code filter, "1=1" keeps "WHERE" valid and copies every
            // journal row.
            sqlBuilder.Replace("{JrnlRowJPCFilters}", jrnlRowJPCFilters.Length > 0 ? jrnlRowJPCFilters : "1=1");
            // Dates are written in invariant-culture year-month-day form inside the ODBC escape,
            // so the result does not depend on the machine's culture settings.
            sqlBuilder.Replace("{TrxIsPostedFilter}", GetTrxIsPostedFilter(settings.PostStatusFilter));
            
            // The row and header table names are replaced last, so these placeholders resolve to
            // fixed names.
            sqlBuilder.Replace("{ROWTempTable}", ROW_TEMP_TABLE);
            sqlBuilder.Replace("{HDRTempTable}", HDR_TEMP_TABLE);
        }

        /// <summary>
        /// Puts the grouped query inside SQL_BASE before it replaces the remaining placeholders.
        /// The order is required, because SQL_REV_EXP brings in {TempTable} and the type lists.
        /// </summary>
        private static void FormatSql(StringBuilder sqlBuilder, JobToDateProfitQuerySettings settings)
        {
            if (sqlBuilder.Length > 0)
                sqlBuilder.Remove(0, sqlBuilder.Length);

            sqlBuilder.Append(JobToDateProfitExecutor.SQL_BASE);
            // This must happen before the following Replace calls. Otherwise the placeholders
            // inside SQL_REV_EXP would not exist yet.
            sqlBuilder.Replace("{RevAndExp}", JobToDateProfitExecutor.SQL_REV_EXP);
            sqlBuilder.Replace("{TempTable}", TEMP_TABLE);

            sqlBuilder.Replace("{RevenueTrxTypes}", string.Join(",", JobToDateProfitExecutor.REVENUE_JOURNAL_TYPES));
            sqlBuilder.Replace("{CommittedTrxTypes}", string.Join(",", JobToDateProfitExecutor.COMMITTED_JOURNAL_TYPES));
            sqlBuilder.Replace("{IncomeAcountType}", ((int)AccountType.Income).ToString());
            sqlBuilder.Replace("{JobEstJPCFilters}", GetJPCFilters(settings.Filters, JOB_EST_FIELD_MAP));
            sqlBuilder.Replace("{GJEntryTypes}", string.Join(",", JobToDateProfitExecutor.GJE_JOURNAL_TYPES));
            sqlBuilder.Replace("{SalesOrderType}", ((int)Journal.SalesOrder).ToString());
            sqlBuilder.Replace("{ProposalType}", ((int)Journal.SalesQuote).ToString());
            sqlBuilder.Replace("{PurchaseOrderType}", ((int)Journal.PurchaseOrder).ToString());
        }

        /// <summary>
        /// Only job, phase and cost-code filters are used. Any other filter field is skipped, and
        /// with none the result is an empty string.
        /// </summary>
        private static string GetJPCFilters(ListViewQueryFilterContainer filters, Dictionary<string, string> fieldMap)
        {
            StringBuilder sbJPCFilters = new StringBuilder();

            foreach (ListViewQueryFilterSettings filter in filters)
            {
                // These three keys are exactly the keys of both field maps, so the lookup below
                // cannot miss.
                if (filter.FieldName == JobToDateProfitQueryColumns.JobRecordNumberFilter ||
                    filter.FieldName == JobToDateProfitQueryColumns.PhaseRecordNumberFilter ||
                    filter.FieldName == JobToDateProfitQueryColumns.CostCodeRecordNumberFilter)
                {
                    if (sbJPCFilters.Length > 0)
                        sbJPCFilters.Append(" AND ");


                    // The condition is appended right after the column, so it has to carry its own
                    // operator. A condition " = 12" on the job filter gives "ROWS.JobRecordNumber
                    // = 12", and a second filter is added after " AND ".
                    sbJPCFilters.Append(fieldMap[filter.FieldName] + filter.Condition);
                }
            }

            return sbJPCFilters.ToString();
        }

        /// <summary>
        /// Unposted and Posted add a TrxIsPosted test on the HDR alias. All and any other value add
        /// nothing, so both kinds of transaction are kept.
        /// </summary>
        private static string GetTrxIsPostedFilter(PostStatusFilterType postedStatus)
        {
            string strPostedFilter = string.Empty;
            switch (postedStatus)
            {
                case PostStatusFilterType.Unposted:
                    strPostedFilter = " AND HDR.TrxIsPosted = 0";
                    break;
                case PostStatusFilterType.Posted:
                    strPostedFilter = " AND HDR.TrxIsPosted = 1";
                    break;
                case PostStatusFilterType.All:
                default:
                    break;
            }

            return strPostedFilter;
        }

        /// <summary>
        /// Uses a four-digit year, two-digit month and two-digit day with the invariant culture, to
        /// match the {d '...'} literal.
        /// </summary>
        private static string DateToSQL(DateTime givenDate)
        {
            return givenDate.ToString("yyyy-MM-dd", System.Globalization.CultureInfo.InvariantCulture);
        }

        #endregion
    } // class

    /// <summary>
    /// Output column names for the assemblies built and unbuilt list. ItemRecordNumberFilter is a
    /// qualified SQL column, so it can serve as a filter field name.
    /// </summary>
    public static class AssembliesBuiltUnbuiltListViewColumns
    {
        public static readonly string ItemRecordNumberFilter = "HDR.CustVendId";
        public static readonly string Reference = "Reference";
        public static readonly string AssemblyTransactionDate = "AssemblyTransactionDate";
        public static readonly string Action = "Action";
        public static readonly string Quantity = "Quantity";
        public static readonly string Description = "Description";
        public static readonly string Amount = "Amount";
        public static readonly string SupervisorID = "SupervisorID";
        public static readonly string SupervisorName = "SupervisorName";
        public static readonly string RevisionNumber = "RevisionNumber";
        public static readonly string UPC_SKU = "UPC_SKU";
        public static readonly string PartNumber = "PartNumber";
        public static readonly string AssemblyID = "AssemblyID";
        public static readonly string AssemblyDescription = "AssemblyDescription";
    }

    /// <summary>
    /// Declares FROM and join text plus column expressions, each tagged with a number. Columns at
    /// levels 1–4 read the aliases from the joins at the same number: JROW 1, INVCOST 2, ITM 3, EMP
    /// 4. Level 0 and -1 columns read HDR or BOM.
    /// </summary>
    public class ListViewAssembliesBuiltUnbuiltMap : ListViewBaseMapper
    {
        /// <summary>
        /// Every other join refers to the HDR alias defined here.
        /// </summary>
        private const string FROM_DEFAULT = "JrnlHdr HDR";
        protected const string JOIN_SUPERVISOR =
            @" 
            LEFT JOIN Employee EMP ON EMP.EmpRecordNumber = HDR.SuperRecordNumber
        ";

        protected const string JOIN_ITEMS =
            @" 
            LEFT JOIN LineItem ITM ON ITM.ItemRecordNumber = HDR.CustVendId
        ";

        /// <summary>
        /// Links each header only to its row 0 of row type 0, so each transaction gives one row.
        /// </summary>
        protected const string JOIN_JRNLROW =
            @" 
            LEFT JOIN JrnlRow AS JROW ON JROW.PostOrder = HDR.PostOrder AND JROW.RowNumber = 0 and JROW.RowType = 0
        ";

        /// <summary>
        /// A positive stocking quantity shows as Built and any other value as Unbuilt. The Quantity
        /// column uses ABS, so unbuilds also show a positive amount.
        /// </summary>
        protected const string FIELD_ACTION = "IF(JROW.StockingQuantity > 0,'Built','Unbuilt')";

        /// <summary>
        /// Finds the latest bill-of-materials history date for the assembly on or before the
        /// transaction date. {0} replaces null history dates. When there is no match, the fallback
        /// literal is returned, the same one the filter uses, so both sides can still compare
        /// equal.
        /// </summary>
        protected const string FIELD_EFFECTIVE_DATE =
            @"
            IFNULL(( SELECT Max(BOMh.EffectiveDate)
              FROM BOMHist AS BOMh 
              WHERE BOMh.AssemblyRecordNo = HDR.CustVendId AND
                    IFNULL(BOMh.EffectiveDate, '{0}') <= HDR.TransactionDate ),'1000-10-10')
        ";

        protected const string JOIN_BOMHIST =
            @" 
            LEFT JOIN BOMHist AS BOM ON BOM.AssemblyRecordNo = HDR.CustVendId
        ";

        protected const string JOIN_INVCOST =
            @" 
            LEFT JOIN InventoryCosts AS INVCOST ON INVCOST.PostOrderNumber = HDR.PostOrder and INVCOST.RowNumber = 0
        ";

        /// <summary>
        /// When RecordType is 30, OptAmount is subtracted from TransAmount. Otherwise TransAmount
        /// is used as it stands.
        /// </summary>
        protected const string FIELD_AMOUNT =
            @"
            IF(INVCOST.RecordType=30, INVCOST.TransAmount-INVCOST.OptAmount, INVCOST.TransAmount)
        ";



        /// <summary>
        /// Join text is registered at construction. The BOMHist join is added only when the same
        /// feature test used in AddStandardFilters passes, and that filter relies on the BOM alias.
        /// </summary>
        public ListViewAssembliesBuiltUnbuiltMap()
        {
            this.ViewName = "AsembliesBuiltUnbuilt";
            
            // Both the base table and the optional BOMHist join use level -1.
            this.AddFromFieldMap(-1, FROM_DEFAULT);
            if (FlavorManager.FeatureEnabled("Bill of Materials Revisions"))
            {
                this.AddFromFieldMap(-1, JOIN_BOMHIST);
            }
            // Levels 1–4 are registered in the order the joins appear in the FROM text.
            this.AddFromFieldMap(1, JOIN_JRNLROW);
            this.AddFromFieldMap(2, JOIN_INVCOST);
            this.AddFromFieldMap(3, JOIN_ITEMS);
            this.AddFromFieldMap(4, JOIN_SUPERVISOR);
        }

        /// <summary>
        /// The arguments are SQL expression, output column name and level. The level decides which
        /// join must be present for the column.
        /// </summary>
        protected override void BuildSchemaMap()
        {
            // These journal key columns all use level -1, like the base table.
            this.AddSchemaMap("HDR.JrnlKey_Journal", "JrnlKey_Journal", -1);
            this.AddSchemaMap("HDR.JrnlKey_Partner", "JrnlKey_Partner", -1);
            this.AddSchemaMap("HDR.JrnlKey_Per", "JrnlKey_Per", -1);
            this.AddSchemaMap("HDR.JrnlKey_Shadow", "JrnlKey_Shadow", -1);
            this.AddSchemaMap("HDR.JrnlKey_TrxNumber", "JrnlKey_TrxNumber", -1);

            // Writes the raw assembly record number under a literal column name rather than a
            // columns-class constant.
            this.AddSchemaMap("HDR.CustVendId", "ItemRecordNumber", 0);
            this.AddSchemaMap("HDR.Reference", AssembliesBuiltUnbuiltListViewColumns.Reference, 0);
            this.AddSchemaMap("HDR.TransactionDate", AssembliesBuiltUnbuiltListViewColumns.AssemblyTransactionDate, -1);
            this.AddSchemaMap(FIELD_ACTION, AssembliesBuiltUnbuiltListViewColumns.Action, 1);
            // JROW columns use level 1, the same number as the JrnlRow join.
            this.AddSchemaMap("ABS(JROW.StockingQuantity)", AssembliesBuiltUnbuiltListViewColumns.Quantity, 1);
            this.AddSchemaMap("JROW.RowDescription", AssembliesBuiltUnbuiltListViewColumns.Description, 1);
            this.AddSchemaMap(FIELD_AMOUNT, AssembliesBuiltUnbuiltListViewColumns.Amount, 2);
            this.AddSchemaMap("EMP.EmployeeID", AssembliesBuiltUnbuiltListViewColumns.SupervisorID, 4);
            this.AddSchemaMap("EMP.EmployeeName", AssembliesBuiltUnbuiltListViewColumns.SupervisorName, 4);
            this.AddSchemaMap("BOM.RevisionNumber", AssembliesBuiltUnbuiltListViewColumns.RevisionNumber, 0);
            this.AddSchemaMap("ITM.UPC_SKU", AssembliesBuiltUnbuiltListViewColumns.UPC_SKU, 3);
            this.AddSchemaMap("ITM.PartNumber", AssembliesBuiltUnbuiltListViewColumns.PartNumber, 3);
            this.AddSchemaMap("ITM.ItemID", AssembliesBuiltUnbuiltListViewColumns.AssemblyID, 3);
            this.AddSchemaMap("ITM.ItemDescription", AssembliesBuiltUnbuiltListViewColumns.AssemblyDescription, 3);
        }

        /// <summary>
        /// Always restricts rows to one journal key value. With the revision feature on, it also
        /// keeps only the BOMHist row whose effective date matches the revision in effect for each
        /// transaction.
        /// </summary>
        public override void AddStandardFilters(ListViewQueryFilterContainer filter)
        {
            // The condition holds the operator as well as the value, matching how conditions are
            // appended to field expressions.
            filter.Add(new ListViewQueryFilterSettings("HDR.JrnlKey_Journal", "=8"));
            if (FlavorManager.FeatureEnabled("Bill of Materials Revisions"))
            {
                // RuntimeData must hold a DateTime here. That date replaces null history dates in
                // the subquery.
                string sqlDate = Convert2SQLDate((DateTime)this.RuntimeData);

                // let's process the effective date of BOMHist
                ListViewQueryFilterSettings settings = new ListViewQueryFilterSettings();
                // Null effective dates become the fallback literal on this side too, so the
                // equality can match the subquery's fallback.
                settings.FieldName = "IFNULL(BOM.EffectiveDate, '1000-10-10')";
                settings.Condition = string.Format(" = ({0}) ", string.Format(FIELD_EFFECTIVE_DATE, sqlDate));
                filter.Add(settings);
            }
        }
    }

    /// <summary>
    /// Output column names for the component-use list. ComponentRecordNumberFilter is a qualified
    /// SQL column used as a filter field.
    /// </summary>
    public static class AssemblyComponentUseListViewColumns
    {
        public static readonly string ComponentQtyRequired = "QtyRequired";
        public static readonly string BOMEffectiveDate = "EffectiveDate";
        public static readonly string BOMRevisionNumber = "RevisionNumber";
        public static readonly string ComponentRecordNumberFilter = "BOM.ComponentRecordNo";
    }

    /// <summary>
    /// Lists the assemblies that use a component, built from BOMItems joined to the assembly item.
    /// It can add quantity on hand and, with the revision feature on, a filter for the revision in
    /// effect.
    /// </summary>
    public class ListViewAssemblyComponentUseMap : InventoryItemListViewMap
    {
        /// <summary>
        /// ITM is joined on the assembly record, so the ITM columns describe the assembly, not the
        /// component.
        /// </summary>
        protected const string FROM_BOMITEMS =
            @" 
            BOMItems AS BOM
            LEFT JOIN LineItem ITM ON BOM.AssemblyRecordNo = ITM.ItemRecordNumber
        ";

        /// <summary>
        /// Finds the latest history date for the assembly on or before {1}, the as-of date. Null
        /// history dates count as {0}, the minimum date. With no match it returns the fallback
        /// literal. Both this result and the filtered field are converted to text, so they are
        /// compared as strings.
        /// </summary>
        protected const string REV_SQL =
            @"
           CONVERT( IFNULL (
                       ( SELECT 
                            Max(HST.EffectiveDate)
                        FROM
                            BOMHist AS HST
                        WHERE 
                            HST.AssemblyRecordNo = BOM.AssemblyRecordNo AND (IFNULL(HST.EffectiveDate, '{0}') <= '{1}') )
                  , '1000-10-10' )
           , SQL_VARCHAR )
        ";



        /// <summary>
        /// Only the view name is set here. The FROM text is built in the FromField getter, at query
        /// time.
        /// </summary>
        public ListViewAssemblyComponentUseMap()
        {
            this.ViewName = "AssemblyComponentUse";
        }

        /// <summary>
        /// Builds the FROM text from the highest level the columns need. The BOM join is always
        /// present, and the quantity-on-hand text is added at level 1 or higher.
        /// </summary>
        public override string FromField
        {
            get
            {
                InventoryRuntimeDataContainer container = (InventoryRuntimeDataContainer)this.RuntimeData;

                string sqlDate = string.Empty;

                StringBuilder sb = new StringBuilder();
                // Level 0 covers the BOMItems and LineItem columns from BuildSchemaMap.
                if (base.HighestSqlComplexityLevel >= 0)
                {
                    sb.Append(FROM_BOMITEMS);
                }
                // Level 1 is the level of the QtyOnHand column. The costing-improvement flag
                // chooses between two FROM fragments, each formatted with the to-date.
                if (base.HighestSqlComplexityLevel >= 1)
                {
                    sqlDate = Convert2SQLDate(container.ToDate);

                    string formatFrom = string.Empty;
                    if (container.IsCostImpEnabled)
                    {
                        formatFrom = FROM_QTYHD_COSTING_IMP;
                    }
                    else
                    {
                        formatFrom = FROM_QTYHD_REGULAR;
                    }

                    sb.AppendFormat(formatFrom, sqlDate);
                }

                return sb.ToString();
            }
        }

        /// <summary>
        /// RuntimeData must be a BOMRuntimeDataContainer here. FromField and BuildSchemaMap cast it
        /// to InventoryRuntimeDataContainer, so the same object has to pass both casts or an
        /// InvalidCastException follows.
        /// </summary>
        public override void AddStandardFilters(ListViewQueryFilterContainer filter)
        {
            if (FlavorManager.FeatureEnabled("Bill of Materials Revisions"))
            {
                BOMRuntimeDataContainer container = (BOMRuntimeDataContainer)this.RuntimeData;
                ListViewQueryFilterSettings settings = new ListViewQueryFilterSettings();

                // let's process the effective date of BOMHist
                settings = new ListViewQueryFilterSettings();
                // Converting the field to text lets it compare as equal with the text result of
                // REV_SQL, including when both sides fall back to the literal.
                settings.FieldName = "CONVERT( IFNULL(BOM.EffectiveDate, '1000-10-10'), SQL_VARCHAR )";
                settings.Condition = string.Format(" = ({0}) ", 
                    string.Format(REV_SQL, 
                                    Convert2SQLDate(container.MinimumDate),
                                    Convert2SQLDate(container.AsOfDate)));
                filter.Add(settings);
            }

            // The base filters are added after the revision filter, so both apply.
            base.AddStandardFilters(filter);
        }

        /// <summary>
        /// Every BOM and ITM column uses level 0. Only QtyOnHand is at level 1, so the extra FROM
        /// text in FromField appears only when that column is used.
        /// </summary>
        protected override void BuildSchemaMap()
        {
            InventoryRuntimeDataContainer container = (InventoryRuntimeDataContainer)this.RuntimeData;

            this.AddSchemaMap("ITM.ItemID", "ItemID", 0);
            this.AddSchemaMap("ITM.ItemDescription", "ItemDescription", 0);
            this.AddSchemaMap("ITM.Location", "Location", 0);

            this.AddSchemaMap("BOM.QtyRequired", AssemblyComponentUseListViewColumns.ComponentQtyRequired, 0);
            this.AddSchemaMap("BOM.EffectiveDate", AssemblyComponentUseListViewColumns.BOMEffectiveDate, 0);
            this.AddSchemaMap("BOM.RevisionNumber", AssemblyComponentUseListViewColumns.BOMRevisionNumber, 0);

            // The quantity expression comes from the base class and takes the runtime container,
            // so it uses the same dates and costing setting as the FROM text.
            this.AddSchemaMap(this.QtyOnHandExpression(container), "QtyOnHand", 1);
        }
    }

} // namespace
