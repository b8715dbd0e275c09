/***********************************************************************
    Purpose:    Payments list view mappings.
***********************************************************************/
using System;
using System.Text;
using Sage.Zenvato.Common;

namespace Sage.Zenvato.DataAccess.Query
{
    /// <summary>
    /// Names of payment list columns, and alias-qualified field names for filtering by customer or
    /// vendor ID, shared by the mapping and its callers.
    /// </summary>
    public static class PaymentsListViewColumns
    {
        public static readonly string CustVendIdColumn = "CustVendId" ;
        public static readonly string CustVendName = "CustVendName";
        public static readonly string CustIdFilter = "CUST.CustomerID";
        public static readonly string STATUS_COLUMN = "TrackingStatus";
        public static readonly string ASSIGNEE_CALC_COLUMN = "AssignedTo";
        public static readonly string ASSIGNEE_COLUMN = "Assignee";
        public static readonly string ASSIGNEETYPE_COLUMN = "AssigneeType";
        public static readonly string TrackingNote = "TrackingNote";
        public static readonly string VendorIdFilter = "VEND.VendorID";
    }

    /// <summary>
    /// Maps the payments list view to SQL over journal headers. AddStandardFilters limits rows to
    /// non-beginning-balance headers whose JournalEx is 5, 6 or 7 and whose Module is 'P' or empty.
    /// FromField builds its FROM clause step by step, appending a piece for each complexity
    /// threshold the current highest level reaches. BuildSchemaMap gives each column its expression
    /// and level, and a column's level must reach the piece that defines its aliases: CRT and PM,
    /// AttachmentBundle, or SN and SC.
    /// </summary>
    public class ListViewPaymentsMap : ListViewBaseMapper
    {
        /// <summary>
        /// Base FROM text. Both joins are LEFT, so a header with neither customer nor vendor still
        /// lists with NULL IDs.
        /// </summary>
        private const string FROM_DEFAULT =
            @"
                JrnlHdr HDR 
                LEFT JOIN Customers CUST
                ON CUST.CustomerRecordNumber = HDR.CustVendRecNumber

                LEFT JOIN Vendors VEND
                ON VEND.VendorRecordNumber = HDR.CustVendId
            ";
        private const string FROM_LEVEL1 =
            @"
            LEFT JOIN Chart CRT 
                ON CRT.GLAcntNumber = HDR.GLAcntNumber
            LEFT JOIN PaymentMethod PM
                ON PM.RecordNumber = HDR.PayMethodRecNum
            ";

        /// <summary>
        /// Tracking joins for status and assignee columns. A header with no status note gets NULL
        /// SN and SC values.
        /// </summary>
        private const string FROM_TRACKING =
            @"
            LEFT JOIN StatusNote SN ON HDR.PostOrder = SN.PostOrder
            LEFT JOIN StatusCode SC ON SC.RecordNumber = SN.StatusId
            ";

        /// <summary>
        /// LEFT join, so a header without an attachment bundle still lists, with a NULL bundle
        /// Guid.
        /// </summary>
        private const string FROM_ATTACHMENTS =
        @"
            LEFT JOIN AttachmentBundle
            ON HDR.JournalGUID = AttachmentBundle.Guid
            ";

		public ListViewPaymentsMap()
		{
			this.ViewName = "Payments";
		}

		/// <summary>
		/// Builds two condition groups that differ only in Module, 'P' or empty. The second is
		/// flagged to OR with the other filters, so either module value is accepted. A separate
		/// condition then adds IsBegBal = 0.
		/// </summary>
		public override void AddStandardFilters(ListViewQueryFilterContainer filter)
		{
            ListViewQueryFilterGroup PayReceiveFilters = new ListViewQueryFilterGroup();
            ListViewQueryFilterGroup PayReceiveFilters1 = new ListViewQueryFilterGroup();

            PayReceiveFilters1.Add(new ListViewQueryFilterSettings("HDR.JournalEx", " IN (5, 6, 7)"));
            PayReceiveFilters1.Add(new ListViewQueryFilterSettings("HDR.Module", " = 'P'"));
            PayReceiveFilters1.Add(new ListViewQueryFilterSettings("HDR.JrnlKey_Partner", " = 0"));
            PayReceiveFilters1.Add(new ListViewQueryFilterSettings("HDR.JrnlKey_Shadow", " = 0"));
            PayReceiveFilters.Add(PayReceiveFilters1);

            // Assigns a new group instead of reusing the old one, because the first group has
            // already been added to PayReceiveFilters.
            PayReceiveFilters1 = new ListViewQueryFilterGroup();
            PayReceiveFilters1.OrToOtherFilters = true;
            PayReceiveFilters1.Add(new ListViewQueryFilterSettings("HDR.JournalEx", " IN (5, 6, 7)"));
            PayReceiveFilters1.Add(new ListViewQueryFilterSettings("HDR.Module", " = ''"));
            PayReceiveFilters1.Add(new ListViewQueryFilterSettings("HDR.JrnlKey_Partner", " = 0"));
            PayReceiveFilters1.Add(new ListViewQueryFilterSettings("HDR.JrnlKey_Shadow", " = 0"));
            PayReceiveFilters.Add(PayReceiveFilters1);
            
            filter.Add(PayReceiveFilters);
            filter.Add(new ListViewQueryFilterSettings("HDR.IsBegBal", "=0"));
		}

		/// <summary>
		/// Each threshold is tested separately, so a level that meets several of them gets each
		/// matching piece appended in this order. Below JournalLevel0 the result is an empty
		/// string. FROM_DEFAULT has to come first because every later join refers to HDR.
		/// </summary>
		public override string FromField
		{
			get
            {
                StringBuilder returnString = new StringBuilder();
                if (HighestSqlComplexityLevel >= (int)ListViewSqlComplexity.JournalLevel0SQLComplexity)
                {
                    returnString.Append(FROM_DEFAULT);
                }

                if (HighestSqlComplexityLevel >= (int)ListViewSqlComplexity.PaymentsLevel1SQLComplexity)
                {
                    returnString.Append(FROM_ATTACHMENTS);
                }

                if (HighestSqlComplexityLevel >= (int)ListViewSqlComplexity.PaymentsLevel2SQLComplexity)
                {
                    returnString.Append(FROM_LEVEL1);
                }

                if (HighestSqlComplexityLevel >= (int)ListViewSqlComplexity.PaymentsLevel3SQLComplexity)
                {
                    returnString.Append(FROM_TRACKING);
                }

                return returnString.ToString();
            }
		}

        /// <summary>
        /// Joins the assignee and its type into one value; Assignee 'abc' with AssigneeType 1 gives
        /// 'abc|1'. It uses SN, so it needs the tracking level.
        /// </summary>
        private string ASSIGNED_TO = string.Format(
            "(SN.Assignee + '|' + CAST(SN.AssigneeType as varchar(2)))");

		protected override void BuildSchemaMap()
		{
            // Fields at default level complexity
		    this.AddSchemaMap("HDR.JrnlKey_Journal", "JrnlKey_Journal", (int)ListViewSqlComplexity.DefaultLevelSQLComplexity);
			this.AddSchemaMap("HDR.JrnlKey_Partner", "JrnlKey_Partner", (int)ListViewSqlComplexity.DefaultLevelSQLComplexity);
			this.AddSchemaMap("HDR.JrnlKey_Per", "JrnlKey_Per", (int)ListViewSqlComplexity.DefaultLevelSQLComplexity);
			this.AddSchemaMap("HDR.JrnlKey_Shadow", "JrnlKey_Shadow", (int)ListViewSqlComplexity.DefaultLevelSQLComplexity);
			this.AddSchemaMap("HDR.JrnlKey_TrxNumber", "JrnlKey_TrxNumber", (int)ListViewSqlComplexity.DefaultLevelSQLComplexity);
			// PayCustOrRecVend 0 shows the vendor ID. Any other value shows the customer ID.
			this.AddSchemaMap(@"IF( HDR.PayCustOrRecVend=0, VEND.VendorID, CUST.CustomerID)", PaymentsListViewColumns.CustVendIdColumn, (int)ListViewSqlComplexity.DefaultLevelSQLComplexity);
			this.AddSchemaMap("HDR.Reference", "CheckNumber", (int)ListViewSqlComplexity.JournalLevel0SQLComplexity);
			// Turns JrnlKey_Per into a period number. Examples: 5 gives 5, 20 gives 6, 35 gives 7
			// plus NumMonthInYr read from General_GL, and 45 gives 3.
			this.AddSchemaMap(@"
	            CAST(CASE 	
		            WHEN HDR.JrnlKey_Per < 15 THEN HDR.JrnlKey_Per
		            WHEN HDR.JrnlKey_Per < 29 THEN HDR.JrnlKey_Per - 14
		            WHEN HDR.JrnlKey_Per < 42 THEN HDR.JrnlKey_Per - 28  + (SELECT NumMonthInYr FROM General_GL WHERE AcctgModule = 4)
		            ELSE HDR.JrnlKey_Per - 42
	            END as INTEGER)
            ", "Period", (int)ListViewSqlComplexity.JournalLevel0SQLComplexity);
			this.AddSchemaMap("HDR.TransactionDate", "TransactionDate", (int)ListViewSqlComplexity.DefaultLevelSQLComplexity);
			// Negated, so a stored -150 shows as 150.
			this.AddSchemaMap("-HDR.MainAmount", "MainAmount", (int)ListViewSqlComplexity.JournalLevel0SQLComplexity);
			this.AddSchemaMap("CRT.AccountId", "CashAccount", (int)ListViewSqlComplexity.PaymentsLevel2SQLComplexity);
            // Falls back to the header description when neither a vendor nor a customer was
            // joined.
            this.AddSchemaMap(@"IF( VEND.VendorID IS NULL AND CUST.CustomerID IS NULL, HDR.Description, HDR.TrxName)",       PaymentsListViewColumns.CustVendName, (int)ListViewSqlComplexity.JournalLevel0SQLComplexity);
			this.AddSchemaMap("HDR.TrxAddress1", "Address1", (int)ListViewSqlComplexity.JournalLevel0SQLComplexity);
            this.AddSchemaMap("HDR.TrxAddress2", "Address2", (int)ListViewSqlComplexity.JournalLevel0SQLComplexity);
			this.AddSchemaMap("HDR.TrxCity", "City", (int)ListViewSqlComplexity.JournalLevel0SQLComplexity);
			this.AddSchemaMap("HDR.TrxState", "State", (int)ListViewSqlComplexity.JournalLevel0SQLComplexity);
			this.AddSchemaMap("HDR.TrxZip", "Zip", (int)ListViewSqlComplexity.JournalLevel0SQLComplexity);
            this.AddSchemaMap("HDR.TrxCountry", "Country", (int)ListViewSqlComplexity.JournalLevel0SQLComplexity);
			this.AddSchemaMap("HDR.Memo", "Memo", (int)ListViewSqlComplexity.JournalLevel0SQLComplexity);
            this.AddSchemaMap("HDR.TrxIsPrepay", "IsPrepay", (int)ListViewSqlComplexity.JournalLevel0SQLComplexity);
			// Gives 1 only when both RecurNumber and Recurr2 are nonzero.
			this.AddSchemaMap("CAST((CASE WHEN RecurNumber <> 0 AND Recurr2 <> 0 THEN 1 ELSE 0 END) AS BIT)", "IsRecurring", (int)ListViewSqlComplexity.JournalLevel0SQLComplexity);
			this.AddSchemaMap("PM.PaymentMethodDesc", "PaymentMethodDesc", (int)ListViewSqlComplexity.PaymentsLevel2SQLComplexity);
            // The outer join leaves the bundle Guid NULL when nothing matches, so the comparison
            // fails and the value is 0.
            this.AddSchemaMap("CAST(CASE WHEN HDR.JournalGuid = AttachmentBundle.Guid THEN 1 ELSE 0 END AS BIT)", "Attachments", (int)ListViewSqlComplexity.PaymentsLevel1SQLComplexity);
            this.AddSchemaMap("HDR.TrxIsPosted", "IsPosted", (int)ListViewSqlComplexity.DefaultLevelSQLComplexity);
            this.AddSchemaMap("HDR.PostOrder", "PostOrder", (int)ListViewSqlComplexity.DefaultLevelSQLComplexity);
            this.AddSchemaMap("HDR.JournalGUID", "GUID", (int)ListViewSqlComplexity.DefaultLevelSQLComplexity);
            this.AddSchemaMap("SC.StatusName", PaymentsListViewColumns.STATUS_COLUMN, (int)ListViewSqlComplexity.PaymentsLevel3SQLComplexity);
            this.AddSchemaMap(this.ASSIGNED_TO, PaymentsListViewColumns.ASSIGNEE_CALC_COLUMN, (int)ListViewSqlComplexity.PaymentsLevel3SQLComplexity);
            this.AddSchemaMap("SN.Assignee", PaymentsListViewColumns.ASSIGNEE_COLUMN, (int)ListViewSqlComplexity.PaymentsLevel3SQLComplexity);
            this.AddSchemaMap("SN.AssigneeType", PaymentsListViewColumns.ASSIGNEETYPE_COLUMN, (int)ListViewSqlComplexity.PaymentsLevel3SQLComplexity);
            this.AddSchemaMap("SN.Notes ", PaymentsListViewColumns.TrackingNote, (int)ListViewSqlComplexity.PaymentsLevel3SQLComplexity);
        }
    }
}
