/*
 * Builds one SQL query giving a totals row per requested entry, over time tickets or journal
 * headers, and loads it into a DataSet table named Totals. _AsyncExec takes the
 * TotalsQuerySettings passed as state, asks GenerateSQL for the text and fills the target data
 * set; when no entry yields SQL, it adds an empty Totals table with the same five columns instead.
 * GenerateSQL joins one SELECT per supported entry with UNION ALL, built by GenerateTicketLine or
 * GenerateTransactionLine, with the converters supplying filter fragments. Each SELECT unions in a
 * zero-valued placeholder row so every entry yields a row.
 */
namespace Sage.Zenvato.DataAccess.Query
{
	using System;
    using System.Data;
    using System.Text;
    using Sage.Zenvato.Common;
    using static Sage.Zenvato.Common.ZenvatoThreadPool;
    using Sage.Zenvato.Common.Query;
    using Sage.Zenvato.DataTypes;
    using Sage.DALRONO.RALNONO.Framework.DataAccess;

    /// <summary>
    /// Column names of the Totals table. They match the aliases in the generated SELECTs, and the
    /// empty-table fallback in _AsyncExec uses them, so consumers see one shape either way.
    /// </summary>
    public static class VendorTotalsColumns
    {
        public static readonly string Duration = "Duration";
        public static readonly string TransType = "TransactionType";
        public static readonly string Date = "DateString";
        public static readonly string NumOfTrans = "NumberOfTransactions";
        public static readonly string Amount= "Amount";
    }

    public class VendorTotalsExecutor : AsyncQueryExecutor
    {
        /// <summary>
        /// Hands the thread pool id to the base executor together with a new, empty DataSet that
        /// becomes TargetDataSet.
        /// </summary>
        public VendorTotalsExecutor(ThreadPoolGroupIds TargetPoolId)
            : base(TargetPoolId, new DataSet())
        {
        }

        /// <summary>
        /// objState must be a TotalsQuerySettings; any other object becomes null, which GenerateSQL
        /// then dereferences.
        /// </summary>
        protected override void _AsyncExec(DbOperationContext dbContext, IDbCommand cmd, object objState)
        {
            TotalsQuerySettings settings = objState as TotalsQuerySettings;
            string commandString = GenerateSQL(settings);
            DataSet ds = TargetDataSet;

            if (!string.IsNullOrEmpty(commandString))
            {
                CheckForUserCancel();
                cmd.CommandType = CommandType.Text;
                cmd.CommandText = StripControlChars(commandString);
                IDbDataAdapter adapter = dbContext.CreateDataAdapter(cmd);
                // Renames the adapter's default result table, Table, to Totals so the filled table
                // has the same name as the fallback one.
                adapter.TableMappings.Add("Table", TableName);
                CheckForUserCancel();
                dbContext.FillDataAdapter(adapter, ds);
            }
            else
            {
                // No supported entry produced SQL, so an empty Totals table is added with the
                // result columns in the same order the SELECTs return them.
                ds.Tables.Add(TableName);
                ds.Tables[0].Columns.Add(VendorTotalsColumns.TransType);
                ds.Tables[0].Columns.Add(VendorTotalsColumns.Date);
                ds.Tables[0].Columns.Add(VendorTotalsColumns.NumOfTrans);
                ds.Tables[0].Columns.Add(VendorTotalsColumns.Amount);
                ds.Tables[0].Columns.Add(VendorTotalsColumns.Duration);
            }
        }

        /// <summary>
        /// Walks CustomizationSettings in order and emits one SELECT per supported entry, separated
        /// by UNION ALL. A null list, or one with no supported entries, yields an empty string,
        /// which sends _AsyncExec down its empty-table path. CommissionApplicationException entries
        /// are skipped before any separator is written.
        /// </summary>
        private string GenerateSQL(TotalsQuerySettings querySettings)
        {
            StringBuilder queryBuilder = new StringBuilder();

            if (querySettings.CustomizationSettings != null)
            {
                for (int i = 0; i < querySettings.CustomizationSettings.Count; ++i)
                {
                    TotalCustomizationInfo customizationInfo = querySettings.CustomizationSettings[i];

                    // make sure we only build sql string for supported query type
                    if (customizationInfo.TotalQueryType != TotalTypes.CommissionApplicationException)
                    {
                        // The separator goes before every emitted entry after the first, so no UNION ALL
                        // trails the query.
                        int entryStart = queryBuilder.Length;
                        if (entryStart > 0)
                        {
                            queryBuilder.Append(" UNION ALL ");
                        }

                        switch (customizationInfo.TotalQueryType)
                        {
                            case TotalTypes.Hours:
                            case TotalTypes.BillableHours:
                                GenerateTicketLine(queryBuilder, querySettings.RecordNumber, customizationInfo);
                                break;

                            case TotalTypes.PurchaseOrder:
                            case TotalTypes.PurchaseJournal:
                            case TotalTypes.ProductPurchaseInvoice:
                            case TotalTypes.Refund:
                            case TotalTypes.PrePayment:
                                GenerateTransactionLine(queryBuilder, querySettings.RecordNumber, customizationInfo);
                                break;

                            default:
                                // An unhandled type rolls the builder back to where this entry
                                // began, which removes the separator just written. For entries
                                // Hours, an unhandled type, then PurchaseOrder, the second entry's
                                // separator is cut and PurchaseOrder appends its own, leaving
                                // exactly one UNION ALL between the two SELECTs.
                                queryBuilder.Length = entryStart;
                                break;
                        }
                    }
                }
            }

            return queryBuilder.ToString();
        }

        /// <summary>
        /// Doubles each single quote so text placed inside a quoted SQL literal stays one literal;
        /// for example, Vendor's becomes Vendor''s. Null comes back as null, which AppendFormat
        /// writes as an empty string.
        /// </summary>
        private static string EscapeSqlLiteral(string value)
        {
            return value == null ? value : value.Replace("'", "''");
        }

        /// <summary>
        /// Emits one totals SELECT over JrnlHdr. The derived table FINAL always carries a
        /// placeholder row with amount zero, so COUNT(*) - 1 counts the matching headers and the
        /// sum is unchanged. For example, matches of 40 and 60 give three rows, a count of 2 and an
        /// amount of 100, or -100 with ReverseSum. A vendorRecordNumber of 0 emits only the
        /// placeholder, giving a count of 0 and an amount of 0, and -1 drops the vendor filter.
        /// </summary>
        private void GenerateTransactionLine(StringBuilder builder, int vendorRecordNumber, TotalCustomizationInfo settings)
        {
            builder.AppendFormat(@"
                SELECT
                    FINAL.TransactionType AS TransactionType,
                    '{0}' AS DateString,
                    COUNT(*) - 1 AS NumberOfTransactions,", EscapeSqlLiteral(settings.DateDisplayString));

            if (settings.ReverseSum)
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
            if (vendorRecordNumber != 0)
            {
                builder.AppendFormat(@"
                        SELECT
                            '{0}' AS TransactionType,
                            HDR.MainAmount AS TransactionAmount
                        FROM
                            JrnlHdr AS HDR", EscapeSqlLiteral(settings.QueryName));

                // The LEFT JOIN sums LinkToAnotherTrx per PostOrder so the converted-status test
                // added further down can compare that total with zero; the join is added under the
                // same condition as that test.
                if (settings.ConvertedStatus != null && settings.ConvertedStatus != ConvertedStatusFilterType.All)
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

                // InvariantCulture keeps the date digits independent of the thread culture, and
                // the doubled braces produce literal braces, giving ODBC date literals of the form
                // {d 'yyyy-MM-dd'}. BETWEEN includes both ends of the range.
                builder.AppendFormat(System.Globalization.CultureInfo.InvariantCulture, @"
                            WHERE
                                HDR.TransactionDate BETWEEN {{d '{0:yyyy-MM-dd}'}} AND {{d '{1:yyyy-MM-dd}'}}", settings.DateRange.From, settings.DateRange.To);

                // Both branches leave a trailing AND so the transaction-type predicate appended
                // next joins the WHERE clause.
                if (vendorRecordNumber != -1)
                {
                    builder.AppendFormat(@"
                                    AND
                                HDR.CustVendID = {0}
                                    AND", vendorRecordNumber.ToString());
                }
                else
                {
                    builder.Append(" AND ");
                }

                GenerateTransactionTypeCase(builder, settings.TotalQueryType);

                // Each optional filter is added only when a value is present and that value is not
                // the one meaning all; the converters below then turn the remaining choice into 0
                // or 1.
                if (settings.PostStatus.HasValue)
                {
                    if (settings.PostStatus.Value != PostStatusFilterType.PostAndUnPost)
                    {
                        builder.AppendFormat(@"
                                    AND
                                HDR.TrxIsPosted= {0}", ConvertPostingStatusToSQLString(settings.PostStatus.Value));
                    }
                }

                if (settings.OpenStatus.HasValue)
                {
                    if (settings.OpenStatus.Value != OpenStatusFilterType.All)
                    {
                        builder.AppendFormat(@"
                                    AND
                                HDR.POSOisClosed = {0}", ConvertOpenStatusToSQLString(settings.OpenStatus.Value));
                    }
                }

                if (settings.AcceptedStatus.HasValue)
                {
                    if (settings.AcceptedStatus.Value != AcceptedStatusFilterType.All)
                    {
                        builder.AppendFormat(@"
                                    AND
                                HDR.ProposalAccepted = {0}", ConvertAcceptedStatusToSQLString(settings.AcceptedStatus.Value));
                    }
                }

                // ConvertedOnly keeps headers whose linked-row total is non-zero, and
                // NonConvertedOnly keeps those whose total is zero.
                if (settings.ConvertedStatus != null && settings.ConvertedStatus != ConvertedStatusFilterType.All)
                {
                    builder.AppendFormat(@"
                                    AND
                                RelatedTrx.OtherTrx {0} 0", ConvertConvertedQuoteStatusToSQLString(settings.ConvertedStatus.Value));
                }

                builder.Append(@"
                            UNION ALL");
            }
            // Placeholder row carrying the entry's name and an amount of zero; the outer COUNT(*)
            // - 1 subtracts it back out.
            builder.AppendFormat(@"
                            SELECT
                                '{0}' AS TransactionType,
                                0 AS TransactionAmount
                        ) AS FINAL
                    GROUP BY
                        FINAL.TransactionType", EscapeSqlLiteral(settings.QueryName));
        }

        /// <summary>
        /// Appends the journal predicate for each of the five transaction types that
        /// GenerateTransactionLine handles; any other type appends nothing.
        /// </summary>
        private void GenerateTransactionTypeCase(StringBuilder builder, TotalTypes totalType)
        {
            switch (totalType)
            {
                case TotalTypes.PurchaseJournal:
                    builder.Append(@"
                        HDR.IsBegBal=0 AND
                        HDR.JournalEx IN (5, 6, 7) AND HDR.JrnlKey_Partner = 0 AND HDR.JrnlKey_Shadow = 0 AND (HDR.Module = 'P' OR HDR.Module = '')");
                    break;

                case TotalTypes.PurchaseOrder:
                    builder.Append(@"
                        HDR.JournalEx = 18");
                    break;

                case TotalTypes.PrePayment:
                    builder.Append(@"
                    HDR.JournalEx = 11 AND HDR.JrnlKey_Partner = 0 AND HDR.JrnlKey_Shadow = 0
                    AND HDR.IsBegBal=0");
                    break;

                case TotalTypes.ProductPurchaseInvoice:
                    builder.Append(@"
                        HDR.JournalEx=12");
                    break;

                case TotalTypes.Refund:
                    builder.Append(@"
                        HDR.JournalEx=7 AND 
                        HDR.Module IN ('P','R', ' ') AND HDR.JrnlKey_Partner = 0 AND HDR.JrnlKey_Shadow = 0 AND HDR.IsBegBal=0");
                    break;
            }
        }

        /// <summary>
        /// Emits one totals SELECT over Ticket, built like the transaction line. Here the
        /// placeholder row comes first and matching tickets are unioned after it, so COUNT(*) - 1
        /// counts tickets. Duration is summed only when ShowDuration is set and true; otherwise the
        /// column is null. A vendorRecordNumber of 0 keeps only the placeholder, and -1 leaves out
        /// the record-number filter.
        /// </summary>
        private void GenerateTicketLine(StringBuilder builder, int vendorRecordNumber, TotalCustomizationInfo settings)
        {
            builder.AppendFormat(@"
                SELECT
                    FINAL.TransactionType AS TransactionType,
                    '{0}' AS DateString,
                    COUNT(*) - 1 AS NumberOfTransactions,
                    SUM(FINAL.BillingAmount) AS Amount,", EscapeSqlLiteral(settings.DateDisplayString));

            if (settings.ShowDuration.HasValue && settings.ShowDuration.Value)
            {
                builder.Append("SUM(FINAL.Duration) AS Duration");
            }
            else
            {
                builder.Append("null AS Duration");
            }

            builder.AppendFormat(@"
                FROM    
                    (
                        SELECT
                            '{0}' AS TransactionType,
                            0 AS BillingAmount,
                            0 AS Duration
                ", EscapeSqlLiteral(settings.QueryName));
            if (vendorRecordNumber != 0)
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
                // ConvertTicketTypeToSQLString maps BillableHours to 0 and Hours to 1, the only
                // two types GenerateSQL routes to this method.
                builder.AppendFormat(@"
                                AND
                            T.TicketType = {0}
                ", ConvertTicketTypeToSQLString(settings.TotalQueryType));

                if (vendorRecordNumber != -1)
                {
                    builder.AppendFormat(@"
                                AND
                            T.EmpVendRecordNumber = {0}
                                AND
                            T.EmpVendSel = 1
                    ", vendorRecordNumber.ToString());
                }
            }
            builder.Append(@"
                    ) AS FINAL
                GROUP BY
                    FINAL.TransactionType");
        }

        /// <summary>
        /// Each converter returns the SQL fragment for its filter and an empty string for any value
        /// without a case; callers skip the all-inclusive value before calling.
        /// </summary>
        private string ConvertPostingStatusToSQLString(PostStatusFilterType status)
        {
            string statusString = string.Empty;
            switch (status)
            {
                case PostStatusFilterType.UnPostOnly:
                    statusString += "0";
                    break;

                case PostStatusFilterType.PostOnly:
                    statusString += "1";
                    break;
            }
            return statusString;
        }

        private string ConvertOpenStatusToSQLString(OpenStatusFilterType status)
        {
            string statusString = string.Empty;
            switch (status)
            {
                case OpenStatusFilterType.ClosedOnly:
                    statusString = "1";
                    break;

                case OpenStatusFilterType.OpenOnly:
                    statusString = "0";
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

                case AcceptedStatusFilterType.NonAcceptedOnly:
                    statusString = "0";
                    break;
            }
            return statusString;
        }

        /// <summary>
        /// Returns a comparison operator rather than a value; it is placed between
        /// RelatedTrx.OtherTrx and 0.
        /// </summary>
        private string ConvertConvertedQuoteStatusToSQLString(ConvertedStatusFilterType status)
        {
            string statusString = string.Empty;
            switch (status)
            {
                case ConvertedStatusFilterType.ConvertedOnly:
                    statusString = "<>";
                    break;

                case ConvertedStatusFilterType.NonConvertedOnly:
                    statusString = "=";
                    break;
            }
            return statusString;
        }

        private string ConvertTicketTypeToSQLString(TotalTypes ticketType)
        {
            string type = string.Empty;
            switch (ticketType)
            {
                case TotalTypes.BillableHours:
                    type = "0";
                    break;

                case TotalTypes.Hours:
                    type = "1";
                    break;
            }
            return type;
        }

        /// <summary>
        /// Name of the result table in TargetDataSet, used both for the adapter mapping and for the
        /// empty fallback table.
        /// </summary>
        private static readonly string TableName = "Totals";
    }
}
