/*
 * Maps a purchase-orders-for-job list view onto journal header and row tables. FromField builds
 * the FROM clause from fragments chosen by HighestSqlComplexityLevel. BuildSchemaMap links each
 * output column to a SQL expression and the level whose joins it needs, choosing the AP account
 * column from runtime data. AddStandardFilters adds fixed filters and then moves any filter on a
 * table joined inside FROM_DEFAULT into that join's ON clause. That move edits FROM_DEFAULT in
 * place, so FromField returns the moved conditions only after AddStandardFilters has run on the
 * same instance.
 */
using System;
using System.Text;
using Sage.Zenvato.Common;
using Sage.DALRONO.RALNONO.Framework.Common;

namespace Sage.Zenvato.DataAccess.Query
{
    /// <summary>
    /// The first five members are field names qualified by the ROWS or HDR alias, for use in
    /// filters; the last five are column aliases that BuildSchemaMap gives to the tracking columns.
    /// </summary>
    public static class PurchaseOrdersForJobListViewColumns
    {
        /// <summary>
        /// Job Record number
        /// </summary>
        public static readonly string JobRecordNumber = "ROWS.JobRecordNumber";

        /// <summary>
        /// Phase Record number
        /// </summary>
        public static readonly string PhaseRecordNumber = "ROWS.PhaseRecordNumber";

        /// <summary>
        /// CostCode Record number
        /// </summary>
        public static readonly string CostCodeRecordNumber = "ROWS.CostRecordNumber";

        /// <summary>
        /// Field name when filtering on date
        /// </summary>
        public static readonly string TransactionDateFilterFieldName = "HDR.TransactionDate";

        /// <summary>
        /// Field name when filtering on IsPosted
        /// </summary>
        public static readonly string TransactionIsPostedFilterFieldName = "HDR.TrxIsPosted";

        public static readonly string STATUS_COLUMN = "TrackingStatus";
        public static readonly string ASSIGNEE_CALC_COLUMN = "AssignedTo";
        public static readonly string ASSIGNEE_COLUMN = "Assignee";
        public static readonly string ASSIGNEETYPE_COLUMN = "AssigneeType";
        public static readonly string TrackingNote = "TrackingNote";
    }
    /// <summary>
    /// This class maps the schema to query fields for the ListViewPurchaseOrdersForJob schema map
    /// </summary>
    public class ListViewPurchaseOrdersForJobMap : ListViewBaseMapper
    {
        /// <summary>
        /// Vendor join that supplies VEND; FromField adds it from Level1.
        /// </summary>
        private const string FROM_COMPLEXITY_LEVEL_1 =
            @"
                LEFT JOIN Vendors VEND
                ON VEND.VendorRecordNumber = HDR.CustVendId
            ";

        /// <summary>
        /// Chart join aliased AP_ACNT, added at Level2; only the non-cash-basis APAcntID column
        /// reads it.
        /// </summary>
        private const string FROM_COMPLEXITY_LEVEL_2 =
            @"
                LEFT JOIN Chart AP_ACNT
                On HDR.GLAcntNumber = AP_ACNT.GLAcntNumber
            ";

        private const string FROM_TRACKING =
            @"
            LEFT JOIN StatusNote SN ON HDR.PostOrder = SN.PostOrder
            LEFT JOIN StatusCode SC ON SC.RecordNumber = SN.StatusId
            ";

        /// <summary>
        /// This fragment is not const, unlike the others, because MoveWhereFiltersToJoinConditions
        /// rewrites it, and the rewritten text stays for the life of the instance.
        /// </summary>
        private string FROM_DEFAULT =
                @"
                JrnlHdr HDR
				INNER JOIN JrnlRow ROWS
				ON ROWS.PostOrder = HDR.PostOrder
                ";

        /// <summary>
        /// Creates a ListViewPurchaseOrdersForJobMap class.
        /// </summary>
        public ListViewPurchaseOrdersForJobMap()
        {
            this.ViewName = "PurchaseOrdersForJob";
        }

        /// <summary>
        /// This field initializer runs before the constructor body. string.Format without arguments
        /// leaves the text unchanged, so the result is the MIN of 'assignee|type' strings.
        /// </summary>
        private string ASSIGNED_TO = string.Format("MIN((SN.Assignee + '|' + CAST(SN.AssigneeType as varchar(2))))");

        

        /// <summary>
        /// Gets the FROM portion of the query
        /// </summary>
        public override string FromField
        {
            get
            {
                // Each test uses >=, so fragments accumulate. Level1 adds the vendor and tracking
                // joins after the default fragment, and Level2 adds the chart join last; below
                // Level0 the result is empty.
                StringBuilder from = new StringBuilder();
                if (this.HighestSqlComplexityLevel >= (int)QueryBuilderLevel.Level0)
                {
                    from.Append(this.FROM_DEFAULT);
                }
                if (this.HighestSqlComplexityLevel >= (int)QueryBuilderLevel.Level1)
                {
                    from.Append(FROM_COMPLEXITY_LEVEL_1);
                    from.Append(FROM_TRACKING);
                }
                if (this.HighestSqlComplexityLevel >= (int)QueryBuilderLevel.Level2)
                {
                    from.Append(FROM_COMPLEXITY_LEVEL_2);
                }
                return from.ToString();
            }
        }

        public override void AddStandardFilters(ListViewQueryFilterContainer filter)
        {
            // Both filters are added before the move. ROWS.RowType ends up inside the JrnlRow
            // join, while HDR.JournalEx stays in the container because JrnlHdr is not introduced
            // by a JOIN.
            filter.Add(new ListViewQueryFilterSettings("HDR.JournalEx", "=18"));
            filter.Add(new ListViewQueryFilterSettings("ROWS.RowType", "=0"));

            this.MoveWhereFiltersToJoinConditions(filter);
        }

        /// <summary>
        /// Scans FROM_DEFAULT for each 'JOIN table [alias] ON a = b'. For every filter whose field
        /// starts with that table name or alias plus a dot, it inserts ' AND field condition' right
        /// after the ON equality and removes the filter from the container. Only FROM_DEFAULT is
        /// scanned, so filters on VEND, SN, SC or AP_ACNT stay in the container.
        /// </summary>
        private void MoveWhereFiltersToJoinConditions(ListViewQueryFilterContainer filters)
        {
            // Group 1 captures the joined table and group 3 the optional alias, and quotes around
            // names are optional. The ON part must be a single equality of letters, digits, dots
            // or quotes. With IgnoreCase the A-Z classes also accept lower case.
            string joinMatchString = @"JOIN\s+""?([A-Z0-9]*)""?([ \s]+""?([A-Z0-9]*)""?)?\s+ON\s+[""A-Z0-9\.]+\s*=\s*[""A-Z0-9\.]+";

            if (this.FROM_DEFAULT.Length > 0)
            {
                System.Text.RegularExpressions.Regex joinRegEx = new System.Text.RegularExpressions.Regex(joinMatchString, System.Text.RegularExpressions.RegexOptions.IgnoreCase);
                // For the default text this captures table JrnlRow and alias ROWS. A ROWS.RowType
                // filter then yields 'ON ROWS.PostOrder = HDR.PostOrder AND ROWS.RowType=0'.
                System.Text.RegularExpressions.Match joinMatch = joinRegEx.Match(this.FROM_DEFAULT);
                while (joinMatch.Success)
                {
                    // numMatches becomes 2 when an alias was captured, so the table name and then
                    // the alias are both tried as prefixes.
                    int numMatches = 1;
                    string tableName = joinMatch.Groups[1].Value.Trim();
                    string tableNameOrAlias = tableName;
                    if (joinMatch.Groups.Count > 3 && !string.IsNullOrEmpty(joinMatch.Groups[3].Value))
                    {
                        tableNameOrAlias = joinMatch.Groups[3].Value.Trim();
                        numMatches++;
                    }

                    // Conditions go right after the matched equality; each later insert at the
                    // same index lands in front of the ones already inserted.
                    int insertFromIndex = joinMatch.Index + joinMatch.Length;

                    for (int i = 1; i <= numMatches; i++)
                    {
                        string currentTable = (i == 1) ? tableName : tableNameOrAlias;
                        // Walking backwards keeps RemoveAt from shifting entries not yet visited.
                        // The prefix test is case-sensitive, so a field written 'rows.RowType'
                        // would not be moved.
                        for (int currentFilter = filters.Count - 1; currentFilter >= 0; currentFilter--)
                        {
                            ListViewQueryFilterSettings filter = filters[currentFilter];
                            if (filter.FieldName.StartsWith(currentTable + "."))
                            {
                                this.FROM_DEFAULT = this.FROM_DEFAULT.Insert(insertFromIndex, string.Format(" AND {0}{1}", filter.FieldName, filter.Condition));
                                filters.RemoveAt(currentFilter);
                            }
                        }
                    }

                    // The search resumes at the old match end, which is where the inserted
                    // conditions begin, so they are scanned but hold no JOIN clause of their own.
                    joinMatch = joinRegEx.Match(this.FROM_DEFAULT, insertFromIndex);
                }
            }
        }

        /// <summary>
        /// Builds the schema map among views.
        /// </summary>
        protected override void BuildSchemaMap()
        {
            // Level0 columns read HDR and ROWS from FROM_DEFAULT. Header values are wrapped in MIN
            // so they can sit beside SUM(ROWS.Amount) in the same select.
            this.AddSchemaMap("MIN(HDR.JrnlKey_Journal)", "JrnlKey_Journal", (int)QueryBuilderLevel.Level0);
            this.AddSchemaMap("MIN(HDR.JrnlKey_Partner)", "JrnlKey_Partner", (int)QueryBuilderLevel.Level0);
            this.AddSchemaMap("MIN(HDR.JrnlKey_Per)", "JrnlKey_Per", (int)QueryBuilderLevel.Level0);
            this.AddSchemaMap("MIN(HDR.JrnlKey_Shadow)", "JrnlKey_Shadow", (int)QueryBuilderLevel.Level0);
            this.AddSchemaMap("MIN(HDR.JrnlKey_TrxNumber)", "JrnlKey_TrxNumber", (int)QueryBuilderLevel.Level0);

            // JrnlKey_Per is mapped by range, so 20 gives 6 and 30 gives 2 plus NumMonthInYr.
            // Together with the GUID column, it is one of two expressions without an aggregate and
            // passed true.
            this.AddSchemaMap(@"
	            CAST(CASE 	
		            WHEN HDR.JrnlKey_Per < 15 THEN HDR.JrnlKey_Per
		            WHEN HDR.JrnlKey_Per < 29 THEN HDR.JrnlKey_Per - 14
		            WHEN HDR.JrnlKey_Per < 42 THEN HDR.JrnlKey_Per - 28  + (SELECT NumMonthInYr FROM General_GL WHERE AcctgModule = 4)
		            ELSE HDR.JrnlKey_Per - 42
	            END as INTEGER)
            ", "Period", (int)QueryBuilderLevel.Level0, true);
            this.AddSchemaMap("MIN(HDR.TransactionDate)", "TransactionDate", (int)QueryBuilderLevel.Level0);
            this.AddSchemaMap("MIN(HDR.Reference)", "PONumber", (int)QueryBuilderLevel.Level0);
            this.AddSchemaMap("MIN(0 - HDR.MainAmount)", "POTotal", (int)QueryBuilderLevel.Level0);
            this.AddSchemaMap("SUM(ROWS.Amount)", SalesOrdersForJobListViewColumns.JobTotal, (int)QueryBuilderLevel.Level0);
            // VEND exists only from Level1, so the vendor columns are registered at that level.
            this.AddSchemaMap("MIN(VEND.VendorID)", "VendorID", (int)QueryBuilderLevel.Level1);
            this.AddSchemaMap("MIN(VEND.Name)", "VendorName", (int)QueryBuilderLevel.Level1);
            this.AddSchemaMap("MIN(HDR.GoodThruDate)", "GoodThruDate", (int)QueryBuilderLevel.Level0);
            this.AddSchemaMap("MIN(HDR.IsDropShip)", "IsDropShip", (int)QueryBuilderLevel.Level0);
            this.AddSchemaMap("MIN(HDR.TrxAddress1)", "RemitToAddr1", (int)QueryBuilderLevel.Level0);
            this.AddSchemaMap("MIN(HDR.TrxAddress2)", "RemitToAddr2", (int)QueryBuilderLevel.Level0);
            this.AddSchemaMap("MIN(HDR.TrxCity)", "RemitToCity", (int)QueryBuilderLevel.Level0);
            this.AddSchemaMap("MIN(HDR.TrxState)", "RemitToState", (int)QueryBuilderLevel.Level0);
            this.AddSchemaMap("MIN(HDR.TrxZIP)", "RemitToZip", (int)QueryBuilderLevel.Level0);
            this.AddSchemaMap("MIN(HDR.TrxCountry)", "RemitToCountry", (int)QueryBuilderLevel.Level0);
            this.AddSchemaMap("MIN(HDR.ShipToAddress1)", "ShipToAddr1", (int)QueryBuilderLevel.Level0);
            this.AddSchemaMap("MIN(HDR.ShipToAddress2)", "ShipToAddr2", (int)QueryBuilderLevel.Level0);
            this.AddSchemaMap("MIN(HDR.ShipToCity)", "ShipToCity", (int)QueryBuilderLevel.Level0);
            this.AddSchemaMap("MIN(HDR.ShipToState)", "ShipToState", (int)QueryBuilderLevel.Level0);
            this.AddSchemaMap("MIN(HDR.ShipToZIP)", "ShipToZip", (int)QueryBuilderLevel.Level0);
            this.AddSchemaMap("MIN(HDR.ShipToCountry)", "ShipToCountry", (int)QueryBuilderLevel.Level0);
            this.AddSchemaMap("MIN(HDR.CustomerSONo)", "CustomerSONo", (int)QueryBuilderLevel.Level0);
            this.AddSchemaMap("MIN(HDR.CustomerInvoiceNo)", "CustomerInvoiceNo", (int)QueryBuilderLevel.Level0);
            this.AddSchemaMap("MIN(HDR.DiscountAmount)", "DiscountAmount", (int)QueryBuilderLevel.Level0);
            this.AddSchemaMap("MIN(HDR.TermsDescription)", "Terms", (int)QueryBuilderLevel.Level0);
            this.AddSchemaMap("MIN(HDR.ShipVia)", "ShipVia", (int)QueryBuilderLevel.Level0);

            // RuntimeData must be a PurchaseOrderRuntimeDataContainer. Another type throws
            // InvalidCastException, and null makes the IsCashBasis read throw
            // NullReferenceException.
            PurchaseOrderRuntimeDataContainer container = (PurchaseOrderRuntimeDataContainer)this.RuntimeData;
            if (container.IsCashBasis)
            {
                // On cash basis the expression comes from a resource string and needs no extra
                // join, so it stays at Level0. Otherwise APAcntID reads AP_ACNT and needs Level2.
                this.AddSchemaMap("MIN(" +
                    ResourceManager.Instance.GetString("ListView.Query.CashBasis") +
                    ")", "APAcntID", (int)QueryBuilderLevel.Level0);
            }
            else
            {
                this.AddSchemaMap("MIN(AP_ACNT.AccountID)", "APAcntID", (int)QueryBuilderLevel.Level2);
            }

            // Inverts POSOisClosed, so a value of 1 gives false (0) and any other value gives true
            // (1).
            this.AddSchemaMap("MIN((IF(HDR.POSOisClosed = 1, cast(0 as bit), cast(1 as bit))))", "POIsOpen", (int)QueryBuilderLevel.Level0);
            // These tracking columns read SN and SC, which FromField joins only from Level1.
            this.AddSchemaMap("MIN(SC.StatusName)", PurchaseOrdersForJobListViewColumns.STATUS_COLUMN, (int)QueryBuilderLevel.Level1);
            this.AddSchemaMap(this.ASSIGNED_TO, PurchaseOrdersForJobListViewColumns.ASSIGNEE_CALC_COLUMN, (int)QueryBuilderLevel.Level1);
            this.AddSchemaMap("MIN(SN.Assignee)", PurchaseOrdersForJobListViewColumns.ASSIGNEE_COLUMN, (int)QueryBuilderLevel.Level1);
            this.AddSchemaMap("MIN(SN.AssigneeType)", PurchaseOrdersForJobListViewColumns.ASSIGNEETYPE_COLUMN, (int)QueryBuilderLevel.Level1);
            this.AddSchemaMap("MIN(SN.Notes)", PurchaseOrdersForJobListViewColumns.TrackingNote, (int)QueryBuilderLevel.Level1);

            // Registered at Level0 - 1, below every threshold FromField tests.
            this.AddSchemaMap("MIN(HDR.TrxIsPosted)", "IsPosted", (int)QueryBuilderLevel.Level0 - 1);
            this.AddSchemaMap("MIN(HDR.PostOrder)", "PostOrder", (int)QueryBuilderLevel.Level0 - 1);
            this.AddSchemaMap("HDR.JournalGUID", "GUID", (int)QueryBuilderLevel.Level0 - 1, true);
        }
    }
}
