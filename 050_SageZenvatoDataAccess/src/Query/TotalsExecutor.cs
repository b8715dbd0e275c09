using System;
using System.Data;
using System.Data.SqlClient;
using System.Text;

using Sage.Zenvato.DataTypes;
using Sage.DALRONO.RALNONO.Framework.DataAccess;
using Sage.DALRONO.RALNONO.Framework.DataTypes;
using Sage.Zenvato.Common;
using Sage.Zenvato.Common.Query;
using static Sage.Zenvato.Common.ZenvatoThreadPool;

namespace Sage.Zenvato.DataAccess.Query
{
    /// <summary>
    /// This query executor is to retrieve totals information from PW Book file.
    /// </summary>
    public class TotalsExecutor : AsyncQueryExecutor
    {
        #region Data Members

        /// <summary>
        /// Name for the table in the returned dataset
        /// </summary>
        private static readonly string TableName = "Totals";

        #endregion

        #region Constructor
        
        /// <summary>
        /// Constructor of TotalsExecutor.
        /// </summary>
        /// <param name="TargetPoolId">The thread pool that will execute this query.</param>
        public TotalsExecutor(ThreadPoolGroupIds TargetPoolId)
            : base(TargetPoolId, new DataSet())
        {
        }

        #endregion

        #region Overridden 
        /// <summary>
        /// Overrides method of base class - AsyncQueryExecutor._AsyncExec.
        /// </summary>
        /// <param name="dbContext">Database operation to be performed on.</param>
        /// <param name="cmd">Command to be executed.</param>
        /// <param name="objState">Object containing the settings of the query.</param>
        protected override void _AsyncExec(DbOperationContext dbContext, IDbCommand cmd, object objState)
        {
            // The settings are dereferenced without a null check, so a non-TotalsQuerySettings
            // state object fails inside GenerateSQL.
            TotalsQuerySettings querySettings = objState as TotalsQuerySettings;

            string strSQL = GenerateSQL(querySettings);

            DataSet returnDataSet = TargetDataSet;

            // An empty string means no customization produced a query, so no round trip to the
            // database is made.
            if (!string.IsNullOrEmpty(strSQL))
            {
                CheckForUserCancel();

                cmd.CommandType = CommandType.Text;
                cmd.CommandText = StripControlChars(strSQL);
                IDbDataAdapter adapter = dbContext.CreateDataAdapter(cmd);

                // The provider names the first result "Table"; mapping it keeps the same table
                // name as the empty-result branch.
                adapter.TableMappings.Add("Table", TableName);

                CheckForUserCancel();

                dbContext.FillDataAdapter(adapter, returnDataSet);
            }
            else
            {
                // Callers always receive a "Totals" table with the same five columns as the query,
                // even when it has no rows.
                returnDataSet.Tables.Add(TableName);
                returnDataSet.Tables[0].Columns.Add(TotalsColumns.TransType);
                returnDataSet.Tables[0].Columns.Add(TotalsColumns.Date);
                returnDataSet.Tables[0].Columns.Add(TotalsColumns.NumOfTrans);
                returnDataSet.Tables[0].Columns.Add(TotalsColumns.Amount);
                returnDataSet.Tables[0].Columns.Add(TotalsColumns.Duration);
            }
        }

        #endregion

        #region Helper Methods

        /// <summary>
        /// Generates a SQL query based upon the
        /// given query settings.
        /// </summary>
        /// <param name="querySettings">Query settings to get the information from</param>
        /// <returns>A string containing the SQL query</returns>
        private string GenerateSQL(TotalsQuerySettings querySettings)
        {
            StringBuilder sql = new StringBuilder();

            if(querySettings.CustomizationSettings != null)
            {
                for(int i = 0; i < querySettings.CustomizationSettings.Count; ++i)
                {
                    // Error entries are skipped, and the separator test below checks whether any
                    // SQL has been written yet, so a skipped first entry adds no " UNION ALL ".
                    if(querySettings.CustomizationSettings[i].TotalQueryType == TotalTypes.Error)
                        continue;

                    // Each entry becomes one SELECT, and the results are stacked into one result
                    // set, one row per entry.
                    int entryStart = sql.Length;
                    if(entryStart > 0)
                        sql.Append(" UNION ALL ");

                    // Types not listed here append nothing, and their " UNION ALL " is taken back.
                    switch(querySettings.CustomizationSettings[i].TotalQueryType)
                    {
                        case TotalTypes.CashSales:
                        case TotalTypes.CreditCardSales:
                        case TotalTypes.CreditMemos:
                        case TotalTypes.Invoices:
                        case TotalTypes.Payments:
                        case TotalTypes.Receipts:
                            GenerateTransactionLine(sql, querySettings.RecordNumber, querySettings.CustomizationSettings[i]);
                            break;
                        case TotalTypes.Estimates:
                        case TotalTypes.Quotes:
                            GenerateTicketLine(sql, querySettings.RecordNumber, querySettings.CustomizationSettings[i]);
                            break;
                        default:
                            sql.Length = entryStart;
                            break;
                    }
                }
            }

            return sql.ToString();
        }

        /// <summary>
        /// Builds the sql for SOP and POP transations.
        /// </summary>
        /// <param name="builder">StringBuilder that contains the accumulating SQL query</param>
        /// <param name="customerRecordNumber">Record number for the customer we are executing</param>
        /// <param name="settings">Query settings</param>
        private void GenerateTransactionLine(StringBuilder builder, int customerRecordNumber, TotalCustomizationInfo settings)
        {
            // The count is reduced by one because a zero-amount placeholder row is always unioned
            // in. That guarantees one row per type even with no matches. Example: 3 matching
            // headers give 4 rows, and the query reports 3.
            builder.AppendFormat(@"
                SELECT
                    FINAL.TransactionType AS TransactionType,
                    '{0}' AS DateString,
                    COUNT(*) - 1 AS NumberOfTransactions,", EscapeSqlLiteral(settings.DateDisplayString));

            // With ReverseSum the total is negated in SQL. The placeholder adds 0, so the sign of
            // an empty total does not matter.
            if(settings.ReverseSum)
            {
                builder.Append(@"
                    -SUM(FINAL.TransactionAmount) AS Amount,");
            }
            else
            {
                builder.Append(@"
                    SUM(FINAL.TransactionAmount) AS Amount,");
            }

            builder.Append(@"
                    null AS Duration");

            builder.Append(@"
                FROM
                    (");

            // A record number of 0 skips the transaction subquery entirely, leaving only the
            // placeholder row. The result is a count of 0 and an amount of 0.
            if (customerRecordNumber != 0)
            {
                builder.AppendFormat(@"
                        SELECT
                            '{0}' AS TransactionType,
                            HDR.MainAmount AS TransactionAmount
                        FROM
                            JrnlHdr AS HDR", EscapeSqlLiteral(settings.QueryName));

                // The per-header link sum is only joined when a converted filter will use it. The
                // same condition is tested again below, and the two must stay in step.
                if(settings.ConvertedStatus != null && settings.ConvertedStatus != ConvertedStatusFilterType.Ignore)
                {
                    builder.Append(@"
                                LEFT JOIN
                                    (
                                        SELECT
                                            JRow.PostOrder AS PostOrder,
                                            SUM(JRow.LinkToAnotherTrx) AS OtherTrx
                                        FROM
                                            JrnlRow AS JRow
                                        GROUP BY
                                            JRow.PostOrder
                                    ) AS RelatedTrx
                                        ON
                                            RelatedTrx.PostOrder = HDR.PostOrder");
                }

                // The dates use ODBC escape syntax with invariant ISO formatting, and
                // BETWEEN includes both ends.
                builder.AppendFormat(System.Globalization.CultureInfo.InvariantCulture, @"
                            WHERE
                                HDR.TransactionDate BETWEEN {{d '{0:yyyy-MM-dd}'}} AND {{d '{1:yyyy-MM-dd}'}}", settings.DateRange.From, settings.DateRange.To);

                // -1 means all customers. The fallback " AND " still connects the date clause to
                // the type predicate that follows.
                if(customerRecordNumber != -1)
                {
                builder.AppendFormat(@"
                                    AND
                                HDR.CustVendID = {0}
                                    AND", customerRecordNumber.ToString());
                }
                else
                {
                    builder.Append(" AND ");
                }

                // This must append a predicate for every type routed here, or the WHERE clause
                // ends in a bare AND.
                GenerateTransactionTypeCase(builder, settings.TotalQueryType);

                if(settings.PostStatus != null && settings.PostStatus != PostStatusFilterType.Ignore)
                {
                    builder.AppendFormat(@"
                                    AND
                                HDR.TrxIsPosted= {0}", ConvertPostingStatusToSQLString(settings.PostStatus.Value));
                }

                if(settings.OpenStatus != null)
                {
                    if (settings.OpenStatus.Value != OpenStatusFilterType.Ignore)
                    {
                        builder.AppendFormat(@"
                                    AND
                                HDR.POSOisClosed = {0}", ConvertOpenStatusToSQLString(settings.OpenStatus.Value));
                    }
                }

                if (settings.AcceptedStatus != null)
                {
                    if (settings.AcceptedStatus.Value != AcceptedStatusFilterType.Ignore)
                    {
                        builder.AppendFormat(@"
                                    AND
                                HDR.ProposalAccepted = {0}", ConvertAcceptedStatusToSQLString(settings.AcceptedStatus.Value));
                    }
                }

                if(settings.ConvertedStatus != null && settings.ConvertedStatus != ConvertedStatusFilterType.Ignore)
                {
                    // The operator is compared against 0: "<>" keeps headers linked to another
                    // transaction and "=" keeps unlinked ones. Headers with no rows give NULL and
                    // match neither.
                    builder.AppendFormat(@"
                                    AND
                                RelatedTrx.OtherTrx {0} 0", ConvertConvertedQuoteStatusToSQLString(settings.ConvertedStatus.Value));
                }

                builder.Append(@"
                            UNION ALL");
            }

            // The placeholder row must carry the same TransactionType text as the real rows so
            // they fall into the same group.
            builder.AppendFormat(@"
                            SELECT
                                '{0}' AS TransactionType,
                                0 AS TransactionAmount
                        ) AS FINAL
                    GROUP BY
                        FINAL.TransactionType", EscapeSqlLiteral(settings.QueryName));

        }

        /// <summary>
        /// Builds the case statement for SOP and POP transactions.
        /// </summary>
        /// <param name="builder">StringBuilder that contains the accumulating SQL query</param>
        /// <param name="totalType">The TotalType that we need to generate SQL for</param>
        private void GenerateTransactionTypeCase(StringBuilder builder, TotalTypes totalType)
        {
            // The numbers here are JournalEx codes. Any type not listed appends nothing and leaves
            // invalid SQL.
            switch(totalType)
            {
                case TotalTypes.CreditMemos:
                    builder.Append(@"
                        HDR.JournalEx=21");
                    break;
                case TotalTypes.Invoices:
                    builder.Append(@"
                        HDR.JournalEx=20");
                    break;
                case TotalTypes.Receipts:
                    builder.Append(@"
                        HDR.JournalEx=19");
                    break;
                case TotalTypes.CashSales:
                    builder.Append(@"
                        HDR.JournalEx IN (3,4)
                            AND
                        HDR.Module IN ('P','R','')
                            AND
                        HDR.JrnlKey_Partner =0
                            AND
                        HDR.JrnlKey_Shadow = 0");
                    break;
                case TotalTypes.CreditCardSales:
                    builder.Append(@"
                        HDR.JournalEx in (8,10)
                            AND
                        HDR.JrnlKey_Partner=0
                            AND
                        HDR.JrnlKey_Shadow=0
                            AND
                        HDR.IsBegBal=0");
                    break;
                case TotalTypes.Payments:
                    builder.Append(@"
                        HDR.JournalEx=9");
                    break;
            }
        }

        /// <summary>
        /// Builds the sql for PTP and Service ticket transactions.
        /// </summary>
        /// <param name="builder">StringBuilder that contains the accumulating SQL query</param>
        /// <param name="customerRecordNumber">Record number for the customer we are executing</param>
        /// <param name="settings">Query settings</param>
        private void GenerateTicketLine(StringBuilder builder, int customerRecordNumber, TotalCustomizationInfo settings)
        {
            // Here the placeholder row comes first, and COUNT(*) - 1 removes it, as in the
            // transaction query.
            builder.AppendFormat(@"
                SELECT
                    FINAL.TransactionType AS TransactionType,
                    '{0}' AS DateString,
                    COUNT(*) - 1 AS NumberOfTransactions,
                    SUM(FINAL.BillingAmount) AS Amount,", EscapeSqlLiteral(settings.DateDisplayString));

            // A null or false ShowDuration yields a NULL column, so the union column list stays
            // the same width.
            if(settings.ShowDuration != null)
            {
                if(settings.ShowDuration.Value)
                {
                    builder.AppendFormat(@"SUM(FINAL.Duration) AS Duration");
                }
                else
                {
                    builder.AppendFormat(@"null AS Duration");
                }
            }
            else
            {
                builder.AppendFormat(@"null AS Duration");
            }

            builder.AppendFormat(@"
                FROM    
                    (
                        SELECT
                            '{0}' AS TransactionType,
                            0 AS BillingAmount,
                            0 AS Duration
                ", EscapeSqlLiteral(settings.QueryName));

            // As with transactions, 0 yields only the placeholder row, and -1 drops the customer
            // filter but keeps the type filter.
            if (customerRecordNumber != 0)
            {
                builder.AppendFormat(@"        
                        UNION ALL
                        SELECT
                            '{0}' AS TransactionType,
                            T.BillAmount AS BillingAmount,
                            T.DurationUnitQty AS Duration
                ", EscapeSqlLiteral(settings.QueryName));

                builder.Append(@"
                        FROM
                            Ticket AS T");

                builder.AppendFormat(System.Globalization.CultureInfo.InvariantCulture, @"
                        WHERE
                            T.TicketDate BETWEEN {{d '{0:yyyy-MM-dd}'}} AND {{d '{1:yyyy-MM-dd}'}}
                ", settings.DateRange.From, settings.DateRange.To);

                // Only Quotes and Estimates map to a value. Any other type would leave
                // "T.TicketType = " with nothing after it.
                builder.AppendFormat(@"
                                AND
                            T.TicketType = {0}
                ", ConvertTicketTypeToSQLString(settings.TotalQueryType));

                if (customerRecordNumber != -1)
                {                
                    builder.AppendFormat(@"
                                AND
                            T.CustomerRecordNumber = {0}
                                AND
                            T.CustJobAdmSel = 1
                    ", customerRecordNumber.ToString());
                }
            }

            builder.Append(@"
                    ) AS FINAL
                GROUP BY
                    FINAL.TransactionType");
        }

        /// <summary>
        /// Converts PostingStatusType to TRUE or FALSE database SQL equivalent for PostOrder based data queries with HDR.TrxIsPosted column
        /// </summary>
        /// <param name="status">Status type to use for conversion</param>
        /// <returns>SQL equivalent for posting status type</returns>
        private string ConvertPostingStatusToSQLString(PostStatusFilterType status)
        {
        	// Ignore is filtered out by the caller. Any other unmapped value returns an empty
        	// string and breaks the SQL.
        	string strValue = string.Empty;

            switch (status)
            {
                case PostStatusFilterType.Unposted:
                    strValue = strValue + "0";
                    break;

                case PostStatusFilterType.Posted:
                    strValue = strValue + "1";
                    break;
            }

        	return strValue;
        }

        /// <summary>
        /// Converts OpenStatusType to 1 or 0 SQL equivalent for media type quote and billing ticket based data queries with POSOisClosed column
        /// </summary>
        /// <param name="status">The status to use for conversion</param>
        /// <returns>SQL equivalent for open status type</returns>
        private string ConvertOpenStatusToSQLString(OpenStatusFilterType status)
        {
            string strValue = string.Empty;

            switch (status)
            {
                case OpenStatusFilterType.Open:
                    strValue = "0";
                    break;

                case OpenStatusFilterType.Closed:
                    strValue = "1";
                    break;
            }

            return strValue;
        }

        /// <summary>
        /// Maps to the ProposalAccepted flag: 0 for not accepted, 1 for accepted. Ignore is
        /// excluded by the caller.
        /// </summary>
        private string ConvertAcceptedStatusToSQLString(AcceptedStatusFilterType status)
        {
            string strValue = string.Empty;

            switch (status)
            {
                case AcceptedStatusFilterType.NotAccepted:
                    strValue = "0";
                    break;

                case AcceptedStatusFilterType.Accepted:
                    strValue = "1";
                    break;
            }

            return strValue;
        }

        /// <summary>
        /// Returns a comparison operator rather than a value. It is used as "OtherTrx {op} 0".
        /// </summary>
        private string ConvertConvertedQuoteStatusToSQLString(ConvertedStatusFilterType status)
        {
            string strValue = string.Empty;

            switch(status)
            {
                case ConvertedStatusFilterType.Unconverted:
                    strValue = "=";
                    break;
                case ConvertedStatusFilterType.Converted:
                    strValue = "<>";
                    break;
            }

            return strValue;
        }

        /// <summary>
        /// Converts TotalTypes.Estimates/Quotes to 0 or 1 SQL equivalent for media type quote and billing ticket based data queries with TicketType column
        /// </summary>
        /// <param name="ticketType">The ticket type to use for conversion</param>
        /// <returns>SQL equivalent for ticket type column</returns>
        private string ConvertTicketTypeToSQLString(TotalTypes ticketType)
        {
            string strValue = string.Empty;

            switch (ticketType)
            {
                case TotalTypes.Quotes:
                    strValue = "0";
                    break;

                case TotalTypes.Estimates:
                    strValue = "1";
                    break;
            }

            return strValue;
        }

        /// <summary>
        /// Doubles single quotes so the value can be placed inside a SQL string literal.
        /// </summary>
        /// <param name="value">The text to escape</param>
        /// <returns>The escaped text</returns>
        private static string EscapeSqlLiteral(string value)
        {
            // Null passes through and formats as an empty literal. Only single quotes are doubled.
            return value == null ? null : value.Replace("'", "''");
        }

        #endregion
    }
}
