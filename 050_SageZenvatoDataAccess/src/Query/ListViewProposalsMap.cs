/*
 * Describes the Proposals list view as SQL fragments: journal-header rows limited to JournalEx 20,
 * a FROM clause that grows in tiers, and a map from SQL expressions to output column names, each
 * tagged with a complexity level. FromField reads HighestSqlComplexityLevel from the base mapper
 * and appends only the join tiers that level reaches. The bill-to address and status-tracking
 * joins come in at SqlLevelTwo, and the employee and freight-row joins at SqlLevelThree.
 * BuildSchemaMap registers columns whose table aliases must be present in that tiered FROM clause,
 * and AddStandardFilters supplies the fixed filter.
 */
using System.Linq;
using System.Text;
using Sage.Zenvato.Common;

namespace Sage.Zenvato.DataAccess.Query
{
    public class ListViewProposalsMap : ListViewBaseMapper
    {
        /// <summary>
        /// Base tier: every proposal query reads JrnlHdr as HDR. The LEFT JOIN keeps headers that
        /// have no matching customer, leaving the CUST columns null.
        /// </summary>
        private const string FROM_DEFAULT = @"
                JrnlHdr HDR
                LEFT JOIN Customers CUST
                ON CUST.CustomerRecordNumber = HDR.CustVendId
            ";

        /// <summary>
        /// Only address rows with AddressTypeNumber 0 for the header's customer are joined; without
        /// that condition every address row of the customer would be joined in.
        /// </summary>
        private const string FROM_LEVEL1 = @"
                LEFT JOIN ADDRESS BILLTO
                On HDR.CustVendId = BILLTO.CustomerRecordNumber AND BILLTO.AddressTypeNumber = 0
            ";

        /// <summary>
        /// ROWF holds the header's JrnlRow entries with RowType 6, and the Freight column reads its
        /// Amount, so this tier must be present whenever Freight is selected.
        /// </summary>
        private const string FROM_LEVEL2 = @"
                LEFT JOIN Employee EMP
                ON EMP.EmpRecordNumber = HDR.EmpRecordNumber

				LEFT JOIN JrnlRow ROWF
				ON ROWF.PostOrder = HDR.PostOrder AND ROWF.RowType = 6
            ";

        /// <summary>
        /// SC is reached only through SN, so the status columns are null for headers that have no
        /// status note.
        /// </summary>
        private const string FROM_TRACKING = @"
            LEFT JOIN StatusNote SN ON HDR.PostOrder = SN.PostOrder
            LEFT JOIN StatusCode SC ON SC.RecordNumber = SN.StatusId
            ";

        /// <summary>
        /// SQL expression that joins assignee and assignee type with a pipe, so assignee 'A' with
        /// type 1 gives 'A|1'. string.Format gets no placeholders here, so the text passes through
        /// unchanged.
        /// </summary>
        private string ASSIGNED_TO = string.Format(@"(SN.Assignee + '|' + CAST(SN.AssigneeType as varchar(2)))");

        public ListViewProposalsMap()
            : base()
        {
            ViewName = "Proposals";
        }

        public override string FromField
        {
            get
            {
                StringBuilder from = new StringBuilder( );
                // Each check is independent, so a level that meets several thresholds appends
                // every matching fragment in this order. The base fragment must come first because
                // all later joins refer to HDR.
                if (HighestSqlComplexityLevel >= (int)Complexity.None )
                {
                    from.Append(FROM_DEFAULT);
                }
                if (HighestSqlComplexityLevel >= (int)Complexity.SqlLevelTwo)
                {
                    from.Append(FROM_LEVEL1);
                    from.Append(FROM_TRACKING);
                }
                if (HighestSqlComplexityLevel >= (int)Complexity.SqlLevelThree)
                {
                    from.Append(FROM_LEVEL2);
                }
                return from.ToString();
            }
        }
        
        
        /// <summary>
        /// The filter value carries its own operator text; here it keeps only headers whose
        /// JournalEx equals 20.
        /// </summary>
        public override void AddStandardFilters(ListViewQueryFilterContainer filter)
        {
            filter.Add( new ListViewQueryFilterSettings( "HDR.JournalEx", "= 20" ) );
        }
        
		protected override void BuildSchemaMap()
        {
            // Each AddSchemaMap call pairs a SQL expression with an output column name and the
            // level it needs. A column's level must not be below the tier that joins its alias;
            // for example, the BILLTO columns use SqlLevelTwo because FromField joins BILLTO only
            // from that level.
            AddSchemaMap("CUST.CustomerID", ProposalsListViewColumns.CustomerID, (int)Complexity.Default);
            AddSchemaMap("HDR.JrnlKey_Journal", "JrnlKey_Journal", (int)Complexity.Default);
            AddSchemaMap("HDR.JrnlKey_Partner", "JrnlKey_Partner", (int)Complexity.Default);
            AddSchemaMap("HDR.JrnlKey_Per", "JrnlKey_Per", (int)Complexity.Default);
            AddSchemaMap("HDR.JrnlKey_Shadow", "JrnlKey_Shadow", (int)Complexity.Default);
            AddSchemaMap("HDR.JrnlKey_TrxNumber", "JrnlKey_TrxNumber", (int)Complexity.Default);
            
            // Maps JrnlKey_Per to a period by range: 5 stays 5, 20 becomes 6, 45 becomes 3, and 30
            // becomes 2 plus NumMonthInYr from General_GL for AcctgModule 4 (14 when that value is
            // 12). The result is cast to INTEGER.
            AddSchemaMap(@"
	            CAST(CASE 	
		            WHEN HDR.JrnlKey_Per < 15 THEN HDR.JrnlKey_Per
		            WHEN HDR.JrnlKey_Per < 29 THEN HDR.JrnlKey_Per - 14
		            WHEN HDR.JrnlKey_Per < 42 THEN HDR.JrnlKey_Per - 28  + (SELECT NumMonthInYr FROM General_GL WHERE AcctgModule = 4)
		            ELSE HDR.JrnlKey_Per - 42
	            END as INTEGER)
            ", "Period", (int)Complexity.None);

            AddSchemaMap("HDR.TransactionDate", "TransactionDate", (int)Complexity.Default);
            AddSchemaMap("HDR.Reference", "Reference", (int)Complexity.Default);
            AddSchemaMap("HDR.MainAmount", "MainAmount", (int)Complexity.None);
            
            AddSchemaMap("CUST.Customer_Bill_Name", ProposalsListViewColumns.CustomerName, (int)Complexity.None);
            // Open inverts POSOisClosed: 1 gives bit 0, and any other value, including null, gives
            // bit 1. No level argument is passed here.
            AddSchemaMap("(IF(HDR.POSOisClosed = 1, cast(0 as bit), cast(1 as bit)))", "Open");

            
            AddSchemaMap("BILLTO.AddressLine1", "BillToAddr1", ((int)Complexity.SqlLevelTwo));

            AddSchemaMap("BILLTO.AddressLine2", "BillToAddr2", ((int)Complexity.SqlLevelTwo));

            AddSchemaMap("BILLTO.City", "BillToCity", ((int)Complexity.SqlLevelTwo));

            AddSchemaMap("BILLTO.State",               "BillToState", ((int)Complexity.SqlLevelTwo));

            AddSchemaMap("BILLTO.Zip", "BillToZip", ((int)Complexity.SqlLevelTwo));

            AddSchemaMap("BILLTO.Country", "BillToCountry", ((int)Complexity.SqlLevelTwo));

            AddSchemaMap("HDR.ShipToName",             "ShipToName", (int)Complexity.None);

            AddSchemaMap("HDR.ShipToAddress1", "ShipToAddr1", (int)Complexity.None);

            AddSchemaMap("HDR.ShipToAddress2", "ShipToAddr2", (int)Complexity.None);

            AddSchemaMap("HDR.ShipToCity",             "ShipToCity", (int)Complexity.None);

            AddSchemaMap("HDR.ShipToState",            "ShipToState", (int)Complexity.None);

            AddSchemaMap("HDR.ShipToZIP",              "ShipToZip", (int)Complexity.None);

            AddSchemaMap("HDR.ShipToCountry",          "ShipToCountry", (int)Complexity.None);

            AddSchemaMap("HDR.ShipByDate",             "CompleteBy", (int)Complexity.None);

            AddSchemaMap("HDR.ProposalAccepted",       "AcceptProposal", (int)Complexity.None);

            AddSchemaMap("HDR.IsDropShip",             "IsDropShip", (int)Complexity.None);
            
            AddSchemaMap("HDR.CustomerInvoiceNo",      "CustomerPO", (int)Complexity.None);

            AddSchemaMap("HDR.ShipVia", "ShipVia", (int)Complexity.None);

            AddSchemaMap("HDR.TermsDescription", "Terms", (int)Complexity.None);

            AddSchemaMap("EMP.EmployeeID",                           "EmployeeID",   (int)Complexity.SqlLevelThree);

            // SalesTax sums the header's RowType 5 journal rows in a correlated subquery and
            // negates the total, so rows of -3 and -2 give 5. IFNULL turns the null from no
            // matching rows into 0.
            AddSchemaMap("IFNULL((SELECT -SUM(Amount) FROM JrnlRow WHERE PostOrder = HDR.PostOrder AND RowType=5), 0)", "SalesTax", (int)Complexity.SqlLevelThree);
            // Negates the joined RowType 6 amount, and shows 0 when no such row joined.
            AddSchemaMap("IFNULL(-ROWF.Amount, 0)", "Freight", (int)Complexity.SqlLevelThree);

            AddSchemaMap("HDR.TrxIsPosted", "IsPosted", (int)Complexity.Default);
            AddSchemaMap("HDR.PostOrder", "PostOrder", (int)Complexity.Default);
            AddSchemaMap("HDR.JournalGUID", "GUID", (int)Complexity.Default);
            AddSchemaMap("CUST.eMail_Address", "eMail_Address", (int)Complexity.Default);

            // The tracking columns read SN and SC, which FromField adds at SqlLevelTwo together
            // with BILLTO.
            AddSchemaMap("SC.StatusName", ProposalsListViewColumns.STATUS_COLUMN, (int)Complexity.SqlLevelTwo);
            AddSchemaMap(ASSIGNED_TO, ProposalsListViewColumns.ASSIGNEE_CALC_COLUMN, (int)Complexity.SqlLevelTwo);
            AddSchemaMap("SN.Assignee", ProposalsListViewColumns.ASSIGNEE_COLUMN, (int)Complexity.SqlLevelTwo);
            AddSchemaMap("SN.AssigneeType", ProposalsListViewColumns.ASSIGNEETYPE_COLUMN, (int)Complexity.SqlLevelTwo);
            AddSchemaMap("SN.Notes", ProposalsListViewColumns.TrackingNote, (int)Complexity.SqlLevelTwo);

         }
    }
}
