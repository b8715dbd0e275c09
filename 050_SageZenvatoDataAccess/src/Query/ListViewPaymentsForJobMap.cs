/*
 * Builds the pieces of a payments-for-job list view query. FromField assembles the FROM clause
 * from SQL fragments chosen by HighestSqlComplexityLevel. AddStandardFilters adds the fixed filter
 * conditions. BuildSchemaMap ties each output column to a SQL expression and to the complexity
 * level it needs. A column's level matches the level at which FromField adds the join that
 * supplies its table alias, so SN and SC columns sit at Level1 and CRT and PM columns at Level2.
 * JrnlHdr is inner joined to JrnlRow, so one header yields one row per journal row; that is why
 * header columns are wrapped in MIN while row amounts are summed.
 */
using System.Text;
using Sage.Zenvato.Common;
using Sage.DALRONO.RALNONO.Framework.Common;

namespace Sage.Zenvato.DataAccess.Query
{
    /// <summary>
    /// This class maps the schema to query fields for the ListViewPaymentsForJobMap schema map
    /// </summary>
    public class ListViewPaymentsForJobMap : ListViewBaseMapper          
    {
        ////Note: This query could return one payment record per invoice of which they could have multiple.
        ////since the main reason to use this list view is to see payments made against a job the combination of using the rows and the row could have multipls
        ////on a single payment we cant just show the header. When filtering by job, this list becomes like a tracking details with tools for dates and status 
        ////rather than a primary list view
        private const string FROM_DEFAULT =
            @"
                JrnlHdr HDR
				INNER JOIN JrnlRow ROWS
				ON ROWS.PostOrder = HDR.PostOrder
                LEFT JOIN Vendors VEND
                ON VEND.VendorRecordNumber = HDR.CustVendId
            ";

        /// <summary>
        /// Status note and status code joins that supply the SN and SC tracking columns; FromField
        /// adds them from Level1 up.
        /// </summary>
        private const string FROM_TRACKING =
            @"
            LEFT JOIN StatusNote SN ON HDR.PostOrder = SN.PostOrder
            LEFT JOIN StatusCode SC ON SC.RecordNumber = SN.StatusId
            ";

        /// <summary>
        /// Chart and payment method joins that supply CRT and PM; despite the name, FromField
        /// appends this fragment only once the level reaches Level2.
        /// </summary>
        private const string FROM_LEVEL1 =
            @"
            LEFT JOIN Chart CRT 
                ON CRT.GLAcntNumber = HDR.GLAcntNumber                             
            LEFT JOIN PaymentMethod PM ON PM.RecordNumber = HDR.PayMethodRecNum
            ";

        /// <summary>
        /// Creates a ListViewPaymentsForJobMap class.
        /// </summary>
        public ListViewPaymentsForJobMap()
        {
            this.ViewName = "PaymentsForJob";
        }
        
        /// <summary>
        /// Gets the FROM portion of the query
        /// </summary>
        public override string FromField
        {
            get
            {
                // Each test uses >=, so fragments accumulate. At Level2 the result is the default,
                // tracking and chart/payment fragments in that order, and below Level0 it is an
                // empty string. The default fragment comes first because the later joins refer to
                // HDR.
                StringBuilder from = new StringBuilder();
                if (this.HighestSqlComplexityLevel >= (int)QueryBuilderLevel.Level0)
                {
                    from.Append(FROM_DEFAULT);
                }
                if (this.HighestSqlComplexityLevel >= (int)QueryBuilderLevel.Level1)
                {
                    from.Append(FROM_TRACKING);
                }
                if (this.HighestSqlComplexityLevel >= (int)QueryBuilderLevel.Level2)
                {
                    from.Append(FROM_LEVEL1);
                }
                return from.ToString();
            }
        }

        /// <summary>
        /// Adds standard filters to all views using this map
        /// </summary>
        /// <param name="filter">The query filters to be applied</param>
        public override void AddStandardFilters(ListViewQueryFilterContainer filter)
        {
            // The four conditions that pick the journal kind and module sit in checkAndEftGroup,
            // which is itself the only member of journalExGroup.
            ListViewQueryFilterGroup journalExGroup = new ListViewQueryFilterGroup();
            ListViewQueryFilterGroup checkAndEftGroup = new ListViewQueryFilterGroup();
            // Each condition string carries its own operator; here JournalEx must be 5, 6 or 7,
            // Module 'P', and both partner and shadow keys 0.
            checkAndEftGroup.Add(new ListViewQueryFilterSettings("HDR.JournalEx", " IN (5, 6, 7)"));
            checkAndEftGroup.Add(new ListViewQueryFilterSettings("HDR.Module", " = 'P'"));
            checkAndEftGroup.Add(new ListViewQueryFilterSettings("HDR.JrnlKey_Partner", " = 0"));            
            checkAndEftGroup.Add(new ListViewQueryFilterSettings("HDR.JrnlKey_Shadow", " = 0"));
            journalExGroup.Add(checkAndEftGroup);

            filter.Add(journalExGroup);

            // These two conditions go into the container directly, outside the nested group, and
            // require IsBegBal and PayCustOrRecVend to be 0.
            filter.Add(new ListViewQueryFilterSettings("HDR.IsBegBal", "= 0"));
            filter.Add(new ListViewQueryFilterSettings("HDR.PayCustOrRecVend", " = 0"));
        }

        /// <summary>
        /// Builds the schema map among views.
        /// </summary>
        protected override void BuildSchemaMap()
        {
            // string.Format has no arguments here, so the text is used unchanged. It joins
            // Assignee, a pipe and AssigneeType cast to text, so assignee 'A7' with type 2 gives
            // 'A7|2', and MIN keeps the lowest such string in the group.
            string assignedTo = string.Format("MIN(SN.Assignee + '|' + CAST(SN.AssigneeType as varchar(2)))");

            // Columns registered at Level0 - 1 sit below every threshold FromField tests; their
            // HDR, ROWS and VEND aliases all come from FROM_DEFAULT.
            this.AddSchemaMap("MIN(HDR.JrnlKey_Journal)", PaymentsForJobListViewColumns.JRNLKEY_JOURNAL, (int)QueryBuilderLevel.Level0 - 1);
            this.AddSchemaMap("MIN(HDR.JrnlKey_Partner)", PaymentsForJobListViewColumns.JRNLKEY_PARTNER, (int)QueryBuilderLevel.Level0 - 1);
            this.AddSchemaMap("MIN(HDR.JrnlKey_Per)", PaymentsForJobListViewColumns.JRNLKEY_PER, (int)QueryBuilderLevel.Level0 - 1);
            this.AddSchemaMap("MIN(HDR.JrnlKey_Shadow)", PaymentsForJobListViewColumns.JRNLKEY_SHADOW, (int)QueryBuilderLevel.Level0 - 1);
            this.AddSchemaMap("MIN(HDR.JrnlKey_TrxNumber)", PaymentsForJobListViewColumns.JRNLKEY_TRXNUMBER, (int)QueryBuilderLevel.Level0 - 1);            
            this.AddSchemaMap("MIN(VEND.VendorID)", PaymentsForJobListViewColumns.VENDIDCOLUMN, (int)QueryBuilderLevel.Level0 - 1);
            this.AddSchemaMap("MIN(HDR.Reference)", PaymentsForJobListViewColumns.CHECK_NUMBER, (int)QueryBuilderLevel.Level0 - 1);

	        // Period is derived from JrnlKey_Per by range. For example, 5 stays 5, 20 becomes 6
	        // and 45 becomes 3, while 30 becomes 2 plus NumMonthInYr from the General_GL row with
	        // AcctgModule 4 (14 when that is 12). This expression and JournalGUID are the only
	        // ones without an aggregate and the only ones passed true as the last argument.
	        this.AddSchemaMap(@"
	            CAST(CASE 	
		            WHEN HDR.JrnlKey_Per < 15 THEN HDR.JrnlKey_Per
		            WHEN HDR.JrnlKey_Per < 29 THEN HDR.JrnlKey_Per - 14
		            WHEN HDR.JrnlKey_Per < 42 THEN HDR.JrnlKey_Per - 28  + (SELECT NumMonthInYr FROM General_GL WHERE AcctgModule = 4)
		            ELSE HDR.JrnlKey_Per - 42
	            END as INTEGER)
            ", PaymentsForJobListViewColumns.PERIOD, (int)QueryBuilderLevel.Level0 - 1, true);

            this.AddSchemaMap("MIN(HDR.TransactionDate)", PaymentsForJobListViewColumns.TRANSACTION_DATE, (int)QueryBuilderLevel.Level0 - 1);
            // Row amounts are summed over the journal rows of the group, while MainAmount comes
            // from the header and is negated, so a MainAmount of -250.00 is shown as 250.00.
            this.AddSchemaMap("SUM(ROWS.Amount)", PaymentsForJobListViewColumns.NET_JOB_TOTAL, (int)QueryBuilderLevel.Level0 - 1);
            this.AddSchemaMap("MIN(0 - HDR.MainAmount)", PaymentsForJobListViewColumns.MAIN_AMOUNT, (int)QueryBuilderLevel.Level0 - 1);
            // Needs the Level2 Chart join, since CRT is absent from lower-level FROM clauses.
            this.AddSchemaMap("MIN(CRT.AccountId)", PaymentsForJobListViewColumns.CASH_ACCOUNT, (int)QueryBuilderLevel.Level2);
            // When the Vendors left join finds no match, VendorID is NULL and the header
            // Description is shown instead of TrxName.
            this.AddSchemaMap("MIN(IF( VEND.VendorID IS NULL , HDR.Description, HDR.TrxName))", PaymentsForJobListViewColumns.VENDNAME, (int)QueryBuilderLevel.Level0 - 1);
            this.AddSchemaMap("MIN(HDR.TrxAddress1)", PaymentsForJobListViewColumns.ADDRESS1, (int)QueryBuilderLevel.Level0 - 1);
            this.AddSchemaMap("MIN(HDR.TrxAddress2)", PaymentsForJobListViewColumns.ADDRESS2, (int)QueryBuilderLevel.Level0 - 1);
            this.AddSchemaMap("MIN(HDR.TrxCity)", PaymentsForJobListViewColumns.CITY, (int)QueryBuilderLevel.Level0 - 1);
            this.AddSchemaMap("MIN(HDR.TrxState)", PaymentsForJobListViewColumns.STATE, (int)QueryBuilderLevel.Level0 - 1);
            this.AddSchemaMap("MIN(HDR.TrxZip)", PaymentsForJobListViewColumns.ZIP, (int)QueryBuilderLevel.Level0 - 1);
            this.AddSchemaMap("MIN(HDR.TrxCountry)", PaymentsForJobListViewColumns.COUNTRY, (int)QueryBuilderLevel.Level0 - 1);
            this.AddSchemaMap("MIN(PM.PaymentMethodDesc)", PaymentsForJobListViewColumns.PAYMENT_METHOD, (int)QueryBuilderLevel.Level2);
            this.AddSchemaMap("MIN(HDR.Memo)", PaymentsForJobListViewColumns.MEMO, (int)QueryBuilderLevel.Level0 - 1);
            // Gives 1 only when both RecurNumber and Recurr2 are nonzero; for example, 3 and 0
            // give 0.
            this.AddSchemaMap("MIN(CAST((CASE WHEN RecurNumber <> 0 AND Recurr2 <> 0 THEN 1 ELSE 0 END) AS BIT))", PaymentsForJobListViewColumns.IS_RECURRING, (int)QueryBuilderLevel.Level0 - 1);            
            this.AddSchemaMap("MIN(HDR.TrxIsPosted)", PaymentsForJobListViewColumns.IS_POSTED, (int)QueryBuilderLevel.Level0 - 1);            
            this.AddSchemaMap("MIN(HDR.PostOrder)", PaymentsForJobListViewColumns.POST_ORDER, (int)QueryBuilderLevel.Level0 - 1);
            this.AddSchemaMap("HDR.JournalGUID", PaymentsForJobListViewColumns.GUID, (int)QueryBuilderLevel.Level0 - 1, true);

            // These tracking columns read SN and SC, which exist only from Level1.
            this.AddSchemaMap("MIN(SC.StatusName)", PaymentsForJobListViewColumns.STATUS_COLUMN, (int)QueryBuilderLevel.Level1);
            this.AddSchemaMap(assignedTo, PaymentsForJobListViewColumns.ASSIGNEE_CALC_COLUMN, (int)QueryBuilderLevel.Level1);
            this.AddSchemaMap("MIN(SN.Assignee)", PaymentsForJobListViewColumns.ASSIGNEE_COLUMN, (int)QueryBuilderLevel.Level1);
            this.AddSchemaMap("MIN(SN.AssigneeType)", PaymentsForJobListViewColumns.ASSIGNEETYPE_COLUMN, (int)QueryBuilderLevel.Level1);
            this.AddSchemaMap("MIN(SN.Notes)", PaymentsForJobListViewColumns.TRACKING_NOTE, (int)QueryBuilderLevel.Level1);            
        }
    }
}
