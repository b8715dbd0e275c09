/*
 * Builds the query pieces for the ProposalsForJob list view on top of the shared list-view mapper:
 * the join text, one fixed filter, and the SQL expression behind each view column. FromField adds
 * joins cumulatively according to HighestSqlComplexityLevel. BuildSchemaMap tags each column with
 * a number that matches the join level whose aliases it reads: 1 for CUST, BILLTO, SN and SC, 2
 * for EMP, and none or -1 for header-only columns. Nearly every expression is wrapped in MIN or
 * SUM; only the Period and GUID expressions are not.
 */
using System.Text;
using Sage.Zenvato.Common;

namespace Sage.Zenvato.DataAccess.Query
{
    public class ListViewPropsoalsForJobMap :  ListViewBaseMapper
    {
        /// <summary>
        /// These column names use the SN and SC aliases, which exist only once FROM_TRACKING has
        /// been appended at level 1 or higher.
        /// </summary>
        private const string ASSIGNEE_COLUMN = "SN.Assignee";
        private const string ASSIGNEETYPE_COLUMN = "SN.AssigneeType";
        private const string ASSIGNEE_CALC_COLUMN = "Assignee";
        private const string TRACKINGNOTE_COLUMN = "SN.Notes";
        private const string TRACKING_COLUMN = "SC.StatusName";
        

        /// <summary>
        /// This is an instance field rather than a const because string.Format is not a constant
        /// expression. It joins assignee and assignee type with a pipe inside MIN, so an assignee
        /// "Smith" with type 1 yields "Smith|1".
        /// </summary>
        private string ASSIGNED_TO = string.Format("MIN(({0} + '|' + CAST({1} as varchar(2))))", ASSIGNEE_COLUMN, ASSIGNEETYPE_COLUMN);

 
        /// <summary>
        /// Base join text: each header HDR is left-joined to its rows by PostOrder. The text
        /// carries no FROM keyword of its own.
        /// </summary>
        private const string FROM_DEFAULT = @"
                JrnlHdr HDR
				LEFT JOIN JrnlRow ROWS
				    ON ROWS.PostOrder = HDR.PostOrder
            ";

        private const string FROM_LEVEL1 = @"
                LEFT JOIN Customers CUST
                    ON CUST.CustomerRecordNumber = HDR.CustVendId
                LEFT JOIN ADDRESS BILLTO
                    On HDR.CustVendId = BILLTO.CustomerRecordNumber AND BILLTO.AddressTypeNumber = 0
            ";

        private const string FROM_LEVEL2 = @"
                LEFT JOIN Employee EMP
                    ON EMP.EmpRecordNumber = HDR.EmpRecordNumber
            ";

        /// <summary>
        /// Status-note joins keyed on the header PostOrder. They are appended together with level
        /// 1, matching the level 1 tag on the status and assignee columns.
        /// </summary>
        private const string FROM_TRACKING = @"
            LEFT JOIN StatusNote SN ON HDR.PostOrder = SN.PostOrder
            LEFT JOIN StatusCode SC ON SC.RecordNumber = SN.StatusId
            ";

        public ListViewPropsoalsForJobMap() : base()
        {
            ViewName = "ProposalsForJob";
        }

        /// <summary>
        /// The levels are cumulative, so level 2 yields default, level 1, tracking and level 2
        /// joins, in that order. A negative level yields an empty string.
        /// </summary>
        public override string FromField
        {
            get
            {
                StringBuilder from = new StringBuilder(); ;

                if (HighestSqlComplexityLevel >= 0)
                    from.Append(FROM_DEFAULT);

                // FROM_TRACKING must follow FROM_LEVEL1 here, because the column map tags the SN
                // and SC columns with level 1.
                if (HighestSqlComplexityLevel >= 1)
                {
                    from.Append(FROM_LEVEL1);
                    from.Append(FROM_TRACKING);
                }

                // EMP is joined only at level 2, which matches the level 2 tag on EmployeeID.
                if (HighestSqlComplexityLevel >= 2)
                    from.Append(FROM_LEVEL2);

                return from.ToString();
            }
        }

        /// <summary>
        /// Any previous filters in the container are left alone; one condition, HDR.JournalEx = 20,
        /// is added to restrict the headers this view lists.
        /// </summary>
        public override void AddStandardFilters(ListViewQueryFilterContainer filter)
        {
            ListViewQueryFilterSettings ts = new ListViewQueryFilterSettings("HDR.JournalEx", "= 20");
            filter.Add(ts);
        }

        /// <summary>
        /// Registers view columns with their SQL source. The optional integer appears to match the
        /// FROM level that supplies each alias.
        /// </summary>
        protected override void BuildSchemaMap()
        {
            AddSchemaMap("MIN(HDR.JrnlKey_Journal)", ProposalsForJobListViewColumns.JrnlKey_Journal);
            AddSchemaMap("MIN(HDR.JrnlKey_Partner)", ProposalsForJobListViewColumns.JrnlKey_Partner);
            AddSchemaMap("MIN(HDR.JrnlKey_Per)", ProposalsForJobListViewColumns.JrnlKey_Per);
            AddSchemaMap("MIN(HDR.JrnlKey_Shadow)", ProposalsForJobListViewColumns.JrnlKey_Shadow);
            AddSchemaMap("MIN(HDR.JrnlKey_TrxNumber)", ProposalsForJobListViewColumns.JrnlKey_TrxNumber);
            // Maps the stored period number onto a period within its band. For example, 20 becomes
            // 6, 45 becomes 3, and 30 becomes 2 plus NumMonthInYr (14 when that value is 12). It
            // is not aggregated and passes true as its last argument, as does GUID.
            AddSchemaMap(@"
	            CAST(CASE 	
		            WHEN HDR.JrnlKey_Per < 15 THEN HDR.JrnlKey_Per
		            WHEN HDR.JrnlKey_Per < 29 THEN HDR.JrnlKey_Per - 14
		            WHEN HDR.JrnlKey_Per < 42 THEN HDR.JrnlKey_Per - 28  + (SELECT NumMonthInYr FROM General_GL WHERE AcctgModule = 4)
		            ELSE HDR.JrnlKey_Per - 42
	            END as INTEGER)
            ", ProposalsForJobListViewColumns.Period, 0, true );
            AddSchemaMap("MIN(HDR.TransactionDate)", ProposalsForJobListViewColumns.TransactionDate);
            AddSchemaMap("MIN(HDR.Reference)", ProposalsForJobListViewColumns.Reference);
            // Negates each row amount before summing, so rows of -100 and -50 give a job total of
            // 150.
            AddSchemaMap("SUM(0-ROWS.Amount)", ProposalsForJobListViewColumns.JobTotal);
            AddSchemaMap("MIN(HDR.MainAmount)", ProposalsForJobListViewColumns.MainAmount);
            // Inverts the closed flag, so a closed value of 1 gives bit 0 and any other value
            // gives bit 1.
            AddSchemaMap("MIN((IF(HDR.POSOisClosed = 1, cast(0 as bit), cast(1 as bit))))", ProposalsForJobListViewColumns.POSOIsOpen);
            // The CUST and BILLTO columns carry level 1 because those aliases come from
            // FROM_LEVEL1.
            AddSchemaMap("MIN(CUST.CustomerID)", ProposalsForJobListViewColumns.CustomerID, 1);
            AddSchemaMap("MIN(CUST.Customer_Bill_Name)", ProposalsForJobListViewColumns.CustomerName, 1);
            AddSchemaMap("MIN(HDR.ShipToAddress1)", ProposalsForJobListViewColumns.ShipToAddr1);
            AddSchemaMap("MIN(HDR.ShipToAddress2)", ProposalsForJobListViewColumns.ShipToAddr2);
            AddSchemaMap("MIN(HDR.ShipToCity)", ProposalsForJobListViewColumns.ShipToCity);
            AddSchemaMap("MIN(HDR.ShipToState)", ProposalsForJobListViewColumns.ShipToState);
            AddSchemaMap("MIN(HDR.ShipToZIP)", ProposalsForJobListViewColumns.ShipToZip);
            AddSchemaMap("MIN(HDR.ShipToCountry)", ProposalsForJobListViewColumns.ShipToCountry);
            AddSchemaMap("MIN(HDR.ShipByDate)", ProposalsForJobListViewColumns.ShipByDate);
            AddSchemaMap("MIN(HDR.ProposalAccepted)", ProposalsForJobListViewColumns.AcceptProposal);
            AddSchemaMap("MIN(HDR.IsDropShip)", ProposalsForJobListViewColumns.IsDropShip);
            AddSchemaMap("MIN(HDR.CustomerInvoiceNo)", ProposalsForJobListViewColumns.CustomerPO);
            AddSchemaMap("MIN(HDR.ShipVia)", ProposalsForJobListViewColumns.ShipVia);
            AddSchemaMap("MIN(HDR.TermsDescription)", ProposalsForJobListViewColumns.Terms);
            AddSchemaMap("MIN(BILLTO.AddressLine1)", ProposalsForJobListViewColumns.BillToAddr1, 1);
            AddSchemaMap("MIN(BILLTO.AddressLine2)", ProposalsForJobListViewColumns.BillToAddr2, 1);
            AddSchemaMap("MIN(BILLTO.City)", ProposalsForJobListViewColumns.BillToCity, 1);
            AddSchemaMap("MIN(BILLTO.State)", ProposalsForJobListViewColumns.BillToState, 1);
            AddSchemaMap("MIN(BILLTO.Zip)", ProposalsForJobListViewColumns.BillToZip, 1);
            AddSchemaMap("MIN(BILLTO.Country)", ProposalsForJobListViewColumns.BillToCountry, 1);
            AddSchemaMap("MIN(EMP.EmployeeID)", ProposalsForJobListViewColumns.EmployeeID, 2);
            // Columns tagged -1 read only HDR, which FROM_DEFAULT always supplies.
            AddSchemaMap("MIN(HDR.TrxIsPosted)", ProposalsForJobListViewColumns.TrxIsPosted, -1);
            AddSchemaMap("MIN(HDR.PostOrder)", ProposalsForJobListViewColumns.PostOrder, -1);
            AddSchemaMap("HDR.JournalGUID", ProposalsForJobListViewColumns.GUID, -1, true);
            // Status and assignee columns read the SN and SC aliases, so they carry level 1 like
            // FROM_TRACKING.
            AddSchemaMap("MIN(" + TRACKING_COLUMN + ")", ProposalsForJobListViewColumns.STATUS_COLUMN, 1);
            AddSchemaMap(ASSIGNED_TO, ProposalsForJobListViewColumns.ASSIGNEE_CALC_COLUMN, 1);
            AddSchemaMap("MIN(" + ASSIGNEE_COLUMN + ")", ProposalsForJobListViewColumns.ASSIGNEE_COLUMN, 1);
            AddSchemaMap("MIN(" + ASSIGNEETYPE_COLUMN + ")", ProposalsForJobListViewColumns.ASSIGNEETYPE_COLUMN, 1);
            AddSchemaMap("MIN(" + TRACKINGNOTE_COLUMN + ")", ProposalsForJobListViewColumns.TrackingNote, 1);

        }
    }
}
