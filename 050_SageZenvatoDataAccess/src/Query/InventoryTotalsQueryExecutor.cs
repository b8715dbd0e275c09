/*
 * Runs the totals query for one inventory item as an AsyncQueryExecutor for a given thread-pool
 * group and fills a DataSet table named Totals. GenerateSQL turns each TotalCustomizationInfo into
 * one SELECT, joined by UNION ALL: journal totals go through GenerateTransactionLine and
 * GenerateTransactionTypeCase, ticket totals through GenerateTicketLine, and the Convert helpers
 * render filter values as SQL text. Each SELECT unions a zero row into its data so the entry still
 * yields one row when nothing matches, and its count subtracts that row again. When no SELECT is
 * produced, an empty Totals table with the InventoryTotalsColumns columns is created instead.
 */
using System;
using System.Data;
using System.Text;
using Sage.Zenvato.Common;
using Sage.Zenvato.DataTypes;
using Sage.DALRONO.RALNONO.Framework.DataAccess;
using static Sage.Zenvato.Common.ZenvatoThreadPool;

namespace Sage.Zenvato.DataAccess.Query
{
    /// <summary>
    /// These names match the aliases written into every generated SELECT and the columns of the
    /// empty fallback table.
    /// </summary>
    public static class InventoryTotalsColumns
    {
        public static readonly string Duration = "Duration";
        public static readonly string TransType = "TransactionType";
        public static readonly string Date = "DateString";
        public static readonly string NumOfTrans = "NumberOfTransactions";
        public static readonly string Amount = "Amount";
    }

    public class InventoryTotalsExecutor : AsyncQueryExecutor
    {
        /// <summary>
        /// Name given to the first result table through the adapter's table mapping, and to the
        /// fallback table.
        /// </summary>
        private static readonly string TableName = "Totals";

        /// <summary>
        /// A new DataSet becomes TargetDataSet, which _AsyncExec fills.
        /// </summary>
        public InventoryTotalsExecutor(ThreadPoolGroupIds TargetPoolId)
            :
            base(TargetPoolId, new DataSet())
        {
        }

        /// <summary>
        /// Executes the totals query and fills the target data set.
        /// </summary>
        /// <param name="dbContext">The data base connection to use, this parameter should not be null
        /// and should be in CLOSED state.</param>
        /// <param name="cmd">The command to execute.</param>
        /// <param name="objState">The state passed.</param>
        protected override void _AsyncExec(DbOperationContext dbContext, IDbCommand cmd, object objState)
        {
            DataSet outDataSet = TargetDataSet;

            // objState must be a TotalsQuerySettings; otherwise querySettings is null and
            // GenerateSQL throws NullReferenceException when reading it.
            TotalsQuerySettings querySettings = objState as TotalsQuerySettings;

            string sql = this.GenerateSQL(querySettings);

            // The SQL is empty when CustomizationSettings is null or empty, or when every entry is
            // an InventoryTotal or a type the switch in GenerateSQL has no case for.
            if (!string.IsNullOrEmpty(sql))
            {
                CheckForUserCancel();
                cmd.CommandType = CommandType.Text;
                cmd.CommandText = StripControlChars(sql);

                IDbDataAdapter adapter = dbContext.CreateDataAdapter(cmd);

                // ADO.NET names the first filled result set Table by default; mapping it to Totals
                // gives the table the same name as in the fallback branch.
                adapter.TableMappings.Add("Table", TableName);

                CheckForUserCancel();
                dbContext.FillDataAdapter(adapter, outDataSet);
            }
            else
            {
                // Uses Tables[0], so the target DataSet must hold no table yet; the five columns
                // give callers the same shape as a real result, with no rows.
                outDataSet.Tables.Add(TableName);
                outDataSet.Tables[0].Columns.Add(InventoryTotalsColumns.TransType);
                outDataSet.Tables[0].Columns.Add(InventoryTotalsColumns.Date);
                outDataSet.Tables[0].Columns.Add(InventoryTotalsColumns.NumOfTrans);
                outDataSet.Tables[0].Columns.Add(InventoryTotalsColumns.Amount);
                outDataSet.Tables[0].Columns.Add(InventoryTotalsColumns.Duration);
            }
        }

        /// <summary>
        /// generates sql for retrieving totals data
        /// </summary>
        /// <param name="querySettings"></param>
        private string GenerateSQL(TotalsQuerySettings querySettings)
        {
            StringBuilder builder = new StringBuilder();

            if (querySettings.CustomizationSettings != null)
            {
                for (int index = 0; index < querySettings.CustomizationSettings.Count; index++)
                {
                    TotalCustomizationInfo info = querySettings.CustomizationSettings[index];

                    // skipp building for total activity
                    if (info.TotalQueryType != TotalTypes.InventoryTotal)
                    {
                        // entryStart is taken before the separator so the default case can undo
                        // both the separator and anything appended after it.
                        int entryStart = builder.Length;
                        if (entryStart > 0)
                        {
                            builder.Append(" UNION ALL ");
                        }

                        // Journal-based types share GenerateTransactionLine; ServicesTotal and
                        // TimeTotal read tickets instead.
                        switch (info.TotalQueryType)
                        {
                            case TotalTypes.AssemblyTotal:
                            case TotalTypes.SalesTotal:
                            case TotalTypes.SalesReturnsTotal:
                            case TotalTypes.PurchasesTotal:
                            case TotalTypes.PurchasesReturnTotal:
                            case TotalTypes.AdjustmentsTotal:
                            case TotalTypes.QuoteTotalCount:
                            case TotalTypes.SalesOrderTotalCount:
                            case TotalTypes.PurchaseOrderTotalCount:
                            case TotalTypes.AssemblyTotalCount:
                                this.GenerateTransactionLine(builder, querySettings.RecordNumber, info);
                                break;
                            case TotalTypes.ServicesTotal:
                            case TotalTypes.TimeTotal:
                                this.GenerateTicketLine(builder, querySettings.RecordNumber, info);
                                break;

                            default:
                                // Drops everything appended for this entry: with 500 characters
                                // already built, the UNION ALL is appended and Length then goes
                                // back to 500, so the next entry starts cleanly.
                                builder.Length = entryStart;
                                break;
                        }
                    }
                }
            }
            
            return builder.ToString();
        }

        /// <summary>
        /// Doubles single quotes so display text can sit inside a quoted SQL literal: O'Neil
        /// becomes O''Neil. A null input returns null, which AppendFormat writes as an empty
        /// string.
        /// </summary>
        private static string EscapeSqlLiteral(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

        private void GenerateTransactionLine(StringBuilder builder, int itemRecordNumber, TotalCustomizationInfo settings)
            {
            // Outer SELECT per entry; COUNT(DISTINCT HDRPostOrder) minus 1 removes the zero row's
            // value from the count. Two matching headers with PostOrder 15 and 22 give distinct
            // values 0, 15 and 22, so NumberOfTransactions is 2.
            builder.AppendFormat(@"
                SELECT
                    FINAL.TransactionType AS TransactionType,
                    '{0}' AS DateString,
                    COUNT( DISTINCT HDRPostOrder ) - 1 AS NumberOfTransactions,",
                EscapeSqlLiteral(settings.DateDisplayString));


            // ReverseSum true keeps the sum's sign; false negates it, so amounts -120 and -30 give
            // an Amount of 150.
            if(settings.ReverseSum)
            {
                builder.Append(@"
                    SUM(FINAL.TransactionAmount) AS Amount,");
            }
            else
            {
                builder.Append(@"
                    -SUM(FINAL.TransactionAmount) AS Amount,");
            }

            builder.Append(@"
                    null AS Duration");
            
            builder.Append(@"
                FROM
                    (");

            // With a record number of zero or less only the zero row is emitted, giving a count of
            // 0 and an Amount of 0.
            if (itemRecordNumber > 0)
            {
                builder.AppendFormat(@"
                        SELECT
                            '{0}' AS TransactionType,", EscapeSqlLiteral(settings.QueryName));

                builder.Append(@"
                            ITEMROWS.Amount AS TransactionAmount,");

                builder.Append(@"
                            HDR.PostOrder as HDRPostOrder
                        FROM
                            JrnlHdr AS HDR
                                Left JOIN JrnlRow ITEMROWS ON 
                                    ITEMROWS.PostOrder = HDR.PostOrder AND 
                                    ITEMROWS.RowType = 0");

                // InvariantCulture plus the yyyy-MM-dd pattern keep the dates inside ODBC {d
                // '...'} escapes independent of the thread culture; the doubled braces write
                // literal braces.
                builder.AppendFormat(System.Globalization.CultureInfo.InvariantCulture, @"
                            WHERE
                                HDR.TransactionDate BETWEEN {{d '{0:yyyy-MM-dd}'}} AND {{d '{1:yyyy-MM-dd}'}}",
                    settings.DateRange.From, settings.DateRange.To);

                // The trailing AND is completed by GenerateTransactionTypeCase; every type routed
                // here has a case there, so a new type sent to this method needs a case too.
                builder.AppendFormat(@"
                                AND
                            ITEMROWS.ItemRecordNumber = {0}
                                AND",
                    itemRecordNumber.ToString());

                this.GenerateTransactionTypeCase(builder, settings.TotalQueryType);

                // A null status or All adds no condition.
                if (settings.PostStatus != null)
                {
                    // PostedOnly maps to 1 and UnpostedOnly to 0.
                    if (settings.PostStatus != PostStatusFilterType.All)
                    {
                        builder.AppendFormat(@"
                                    AND
                                HDR.TrxIsPosted= {0}",
                            this.ConvertPostingStatusToSQLString(settings.PostStatus.Value));
                    }
                }

                if (settings.OpenStatus != null)
                {
                    if (settings.OpenStatus.Value != OpenStatusFilterType.All)
                    {
                        builder.AppendFormat(@"
                                    AND
                                HDR.POSOisClosed = {0}",
                            this.ConvertOpenStatusToSQLString(settings.OpenStatus.Value));
                    }
                }

                if (settings.AcceptedStatus != null)
                {
                    if (settings.AcceptedStatus.Value != AcceptedStatusFilterType.All)
                    {
                        builder.AppendFormat(@"
                                    AND
                                HDR.ProposalAccepted = {0}",
                            this.ConvertAcceptedStatusToSQLString(settings.AcceptedStatus.Value));
                    }
                }

                if (settings.ConvertedStatus != null)
                {
                    if (settings.ConvertedStatus.Value != ConvertedStatusFilterType.All)
                    {
                        // The helper supplies the operator, not a value: ConvertedOnly gives "<>
                        // 0" and NotConvertedOnly gives "= 0".
                        builder.AppendFormat(@"
                                    AND
                                ITEMROWS.LinkToAnotherTrx {0} 0",
                            this.ConvertConvertedQuoteStatusToSQLString(settings.ConvertedStatus.Value));
                    }
                }

                builder.Append(@"
                            UNION ALL");
            }

            // The zero row carries the same QueryName as the real rows, so GROUP BY merges them
            // into exactly one output row for the entry.
            builder.AppendFormat(@"
                            SELECT
                                '{0}' AS TransactionType,
                                0 AS TransactionAmount,
                                0 AS HDRPostOrder
                        ) AS FINAL
                    GROUP BY
                        FINAL.TransactionType", EscapeSqlLiteral(settings.QueryName));
        }

        /// <summary>
        /// Appends the header condition for the given total type right after the trailing AND; a
        /// type with no case here appends nothing.
        /// </summary>
        private void GenerateTransactionTypeCase(StringBuilder builder, TotalTypes totalType)
        {
            switch (totalType)
            {
                case TotalTypes.SalesTotal:
                    builder.Append(@"
                        HDR.JournalEx=9");
                    break;
                case TotalTypes.SalesReturnsTotal:
                    builder.Append(@"
                        HDR.JournalEx=20");
                    break;
                case TotalTypes.PurchasesTotal:
                    builder.Append(@"
                        HDR.JournalEx=21");
                    break;
                case TotalTypes.PurchasesReturnTotal:
                    builder.Append(@"
                        HDR.JournalEx IN (3,4)
                            AND
                        HDR.Module IN ('P','R','')
                            AND
                        HDR.JrnlKey_Partner =0
                            AND
                        HDR.JrnlKey_Shadow = 0");
                    break;
                case TotalTypes.AssemblyTotalCount:
                    builder.Append(@"
                        HDR.JournalEx in (8,10)
                            AND
                        HDR.JrnlKey_Partner=0
                            AND
                        HDR.JrnlKey_Shadow=0
                            AND
                        HDR.IsBegBal=0");
                    break;
                case TotalTypes.AssemblyTotal:
                    builder.Append(@"
                        HDR.JournalEx=19");
                    break;
                case TotalTypes.SalesOrderTotalCount:
                    builder.Append(@"
                        HDR.IsBegBal=0 AND
                        HDR.JournalEx IN (5, 6, 7) AND HDR.JrnlKey_Partner = 0 AND HDR.JrnlKey_Shadow = 0 AND (HDR.Module = 'P' OR HDR.Module = '')");
                    break;
                case TotalTypes.AdjustmentsTotal:
                    builder.Append(@"
                        HDR.JournalEx = 18");
                    break;
                case TotalTypes.QuoteTotalCount:
                    builder.Append(@"
                    HDR.JournalEx = 11 AND HDR.Module = 'P' AND HDR.JrnlKey_Partner = 0 AND HDR.JrnlKey_Shadow = 0
                    AND HDR.IsBegBal=0");
                    break;
                case TotalTypes.PurchaseOrderTotalCount:
                    builder.Append(@"
                        HDR.JournalEx=12");
                    break;
            }
        }

        /// <summary>
        /// Ticket totals: COUNT(*) minus 1 removes the zero row, so three matching tickets give
        /// four rows and a count of 3, and the zero row adds nothing to either sum.
        /// </summary>
        private void GenerateTicketLine(StringBuilder builder, int itemRecordNumber, TotalCustomizationInfo settings)
        {
            builder.AppendFormat(@"
                SELECT
                    FINAL.TransactionType AS TransactionType,
                    '{0}' AS DateString,
                    COUNT(*) - 1 AS NumberOfTransactions,
                    SUM(FINAL.BillingAmount) AS Amount,",
                EscapeSqlLiteral(settings.DateDisplayString));

            // Duration is summed only when ShowDuration is true; null or false both give a null
            // Duration.
            if (settings.ShowDuration.HasValue)
            {
                if (settings.ShowDuration.Value)
                {
                    builder.Append("SUM(FINAL.Duration) AS Duration");
                }
                else
                {
                    builder.Append("null AS Duration");
                }

            }
            else
            {
                builder.Append("null AS Duration");
            }

            // Here the zero row comes first, and matching tickets are unioned after it.
            builder.AppendFormat(@"
                FROM    
                    (
                        SELECT
                            '{0}' AS TransactionType,
                            0 AS BillingAmount,
                            0 AS Duration
                ", EscapeSqlLiteral(settings.QueryName));

            // With a record number of zero or less only the zero row remains, giving a count of 0
            // and an Amount of 0.
            if (itemRecordNumber > 0)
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
                ",
                    settings.DateRange.From, settings.DateRange.To);

                // Only ServicesTotal and TimeTotal reach this method, and both map to a ticket
                // type value.
                builder.AppendFormat(@"
                                AND
                            T.TicketType = {0}
                ",
                    this.ConvertTicketTypeToSQLString(settings.TotalQueryType));


                builder.AppendFormat(@"
                            AND
                        T.ActLineItemIdent = {0}",
                    itemRecordNumber.ToString());
            }

            builder.Append(@"
                    ) AS FINAL
                GROUP BY
                    FINAL.TransactionType");
        }

        /// <summary>
        /// All, or any unlisted value, gives an empty string; the caller skips All, so the
        /// condition is never written without a value.
        /// </summary>
        private string ConvertPostingStatusToSQLString(PostStatusFilterType status)
        {
            string statusString = string.Empty;

            switch (status)
            {
                case PostStatusFilterType.PostedOnly:
                    statusString += "1";
                    break;
                case PostStatusFilterType.UnpostedOnly:
                    statusString += "0";
                    break;
            }

            return statusString;
        }

        private string ConvertOpenStatusToSQLString(OpenStatusFilterType status)
        {
            string statusString = string.Empty;

            switch (status)
            {
                case OpenStatusFilterType.OpenOnly:
                    statusString = "0";
                    break;
                case OpenStatusFilterType.ClosedOnly:
                    statusString = "1";
                    break;
            }

            return statusString;
        }

        private string ConvertAcceptedStatusToSQLString(AcceptedStatusFilterType status)
        {
            string statusString = string.Empty;

            switch (status)
            {
                case AcceptedStatusFilterType.AcceptedOnly:
                    statusString = "1";
                    break;
                case AcceptedStatusFilterType.NotAcceptedOnly:
                    statusString = "0";
                    break;
            }

            return statusString;
        }

        /// <summary>
        /// Returns a comparison operator placed before the literal 0 in the query.
        /// </summary>
        private string ConvertConvertedQuoteStatusToSQLString(ConvertedStatusFilterType status)
        {
            string statusString = string.Empty;

            switch (status)
            {
                case ConvertedStatusFilterType.ConvertedOnly:
                    statusString = "<>";
                    break;
                case ConvertedStatusFilterType.NotConvertedOnly:
                    statusString = "=";
                    break;
            }

            return statusString;
        }

        /// <summary>
        /// ServicesTotal maps to ticket type 0 and TimeTotal to 1; any other type gives an empty
        /// string.
        /// </summary>
        private string ConvertTicketTypeToSQLString(TotalTypes ticketType)
        {
            string statusString = string.Empty;

            switch (ticketType)
            {
                case TotalTypes.ServicesTotal:
                    statusString = "0";
                    break;
                case TotalTypes.TimeTotal:
                    statusString = "1";
                    break;
            }

            return statusString;
        }
    }
}
