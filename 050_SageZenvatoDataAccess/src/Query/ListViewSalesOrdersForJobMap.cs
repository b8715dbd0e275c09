/*
 * Builds the SQL pieces for a list view of sales orders with job columns, grouping one result row
 * per order header. FromField puts together the FROM clause from tiers chosen by
 * HighestSqlComplexityLevel, and BuildSchemaMap registers each column with the tier it needs.
 * AddStandardFilters adds two conditions and then moves any that name a table joined inside
 * FROM_BASE out of WHERE and into that join's ON clause. It does this by rewriting the FROM_BASE
 * field in place. Moved conditions reach the query only because FromField reads that rewritten
 * field, so they appear once AddStandardFilters has run before the FROM text is built.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;
using Sage.Zenvato.Common;
using Sage.Zenvato.DataTypes;

namespace Sage.Zenvato.DataAccess.Query
{
    /// <summary>
    /// String constants to use when querying the Sales Order With Job List View.
    /// The string constants are for a subset of the required fields to query
    /// for in the Sales Order in the Common.ChangeableDataSet
    /// </summary>
    public static class SalesOrdersForJobListViewColumns
    {
        public static readonly String CustomerID = "CustomerID";
        public static readonly String CustomerName = "CustomerName";
        public static readonly String Status = "Status";
        public static readonly String Period = "Period";
        public static readonly String Date = "TransactionDate";
        public static readonly String MainAmount = "MainAmount";
        public static readonly String JobTotal = "JobTotal";
        public static readonly String NetDue = "NetDue";

        /// <summary>
        /// Table-qualified fields for filtering, unlike the result column names above.
        /// </summary>
        public static readonly String JobRecordNumber = "ROWS.JobRecordNumber";
        public static readonly String PhaseRecordNumber = "ROWS.PhaseRecordNumber";
        public static readonly String CostCodeRecordNumber = "ROWS.CostRecordNumber";

        public static readonly String TransactionDateFilterFieldName = "HDR.TransactionDate";
        public static readonly String TransactionIsPostedFilterFieldName = "HDR.TrxIsPosted";
        // Tracking status and assignee
        public static readonly String STATUS_COLUMN = "TrackingStatus";
        /// <summary>
        /// These tracking names use the same text as the tracking constants in
        /// ProposalsForJobListViewColumns.
        /// </summary>
        public static readonly String ASSIGNEE_CALC_COLUMN = "AssignedTo";
        public static readonly String ASSIGNEE_COLUMN = "Assignee";
        public static readonly String ASSIGNEETYPE_COLUMN = "AssigneeType";
        public static readonly String TrackingNote = "TrackingNote";
    }

    /// <summary>
    /// A ListViewQueryMapper for SalesOrder ListViews. This is mostly the same as 
    /// the sales order mapper but it joins in job columns to allow quote reporting
    /// </summary>
    public class ListViewSalesOrdersForJobMap : ListViewBaseMapper
    {
        #region Private Const String
        /// <summary>
        /// Kept as an instance field rather than a const because MoveWhereFiltersToJoinConditions
        /// inserts conditions into it. The rewrite stays for the life of this mapper.
        /// </summary>
        private string FROM_BASE = @"
                JrnlHdr HDR
				INNER JOIN JrnlRow ROWS
				ON ROWS.PostOrder = HDR.PostOrder
                ";

        private const string FROM_JOIN = @"
                LEFT JOIN Customers CUST
                ON CUST.CustomerRecordNumber = HDR.CustVendId

                LEFT JOIN ADDRESS BILLTO
                On HDR.CustVendId = BILLTO.CustomerRecordNumber AND BILLTO.AddressTypeNumber = 0
            ";

        private const string FROM_TRACKING = @"
            LEFT JOIN StatusNote SN ON HDR.PostOrder = SN.PostOrder
            LEFT JOIN StatusCode SC ON SC.RecordNumber = SN.StatusId
            ";

        /// <summary>
        /// Here the employee join is a tier 2 join, and EmployeeID is registered at level 2 to
        /// match.
        /// </summary>
        private const string FROM_COMPLEX = @"
                LEFT JOIN Employee EMP
                ON EMP.EmpRecordNumber = HDR.EmpRecordNumber
            ";
        #endregion Private Const String

        private String ASSIGNED_TO = String.Format("MIN((SN.Assignee + '|' + CAST(SN.AssigneeType as varchar(2))))");

        #region Constructors
        /// <summary>
		/// Constructor
		/// </summary>
		public ListViewSalesOrdersForJobMap()
		{
			ViewName = "SalesOrdersForJob";
		}
		#endregion Constructors

		/// <summary>
		/// Returns the from field clause of the view.
		/// </summary>
		public override string FromField
		{
            get{
                StringBuilder fromField = new StringBuilder();
                if (this.HighestSqlComplexityLevel >= 0)
                    fromField.Append(FROM_BASE);
                if (this.HighestSqlComplexityLevel >= 1) {
                    fromField.Append(FROM_JOIN);
                    fromField.Append(FROM_TRACKING);
                }
                // The tiers add up. Level 0 gives the header/row join, level 1 adds customer,
                // address and tracking, and level 2 adds the employee. A level below 0 gives empty
                // text.
                if (this.HighestSqlComplexityLevel >= 2)
                    fromField.Append(FROM_COMPLEX);

                return fromField.ToString();
            }       
		}

        /// <summary>
        /// Of the two entries added, ROWS.RowType moves into the ROWS join and HDR.JournalEx stays
        /// as a WHERE filter. HDR is named before the first JOIN and is never captured as a join
        /// alias.
        /// </summary>
        public override void AddStandardFilters(ListViewQueryFilterContainer filter)
        {
            filter.Add(new ListViewQueryFilterSettings("HDR.JournalEx","=19"));
            filter.Add(new ListViewQueryFilterSettings("ROWS.RowType","=0"));

            this.MoveWhereFiltersToJoinConditions(filter);
        }

        protected override void BuildSchemaMap()
        {
            string asOf = ListViewBaseMapper.Convert2SQLDate((DateTime)RuntimeData);

			AddSchemaMap(@"MIN(HDR.JrnlKey_Journal)"                                ,"JrnlKey_Journal"			,0);
			AddSchemaMap(@"MIN(HDR.JrnlKey_Partner)"                                ,"JrnlKey_Partner"			,0);
			AddSchemaMap(@"MIN(HDR.JrnlKey_Per)"                                    ,"JrnlKey_Per"				,0);
			AddSchemaMap(@"MIN(HDR.JrnlKey_Shadow)"                                 ,"JrnlKey_Shadow"			,0);
            AddSchemaMap(@"MIN(HDR.JrnlKey_TrxNumber)"                              ,"JrnlKey_TrxNumber"		,0);
			
			// Same period folding as in the invoice mapper. 16 gives 2, and 30 gives 2 plus
			// NumMonthInYr.
			AddSchemaMap(@"
	            CAST(CASE 	
		            WHEN HDR.JrnlKey_Per < 15 THEN HDR.JrnlKey_Per
		            WHEN HDR.JrnlKey_Per < 29 THEN HDR.JrnlKey_Per - 14
		            WHEN HDR.JrnlKey_Per < 42 THEN HDR.JrnlKey_Per - 28  + (SELECT NumMonthInYr FROM General_GL WHERE AcctgModule = 4)
		            ELSE HDR.JrnlKey_Per - 42
	            END as INTEGER)
            "                                                                       ,SalesOrdersForJobListViewColumns.Period                    ,0, true);
			
            AddSchemaMap(@"MIN(HDR.TransactionDate)"                                ,"TransactionDate"			,0);
			AddSchemaMap(@"MIN(HDR.Reference)"                                      ,"Reference"				,0);

            AddSchemaMap(@"MIN(HDR.MainAmount)"                                     ,SalesOrdersForJobListViewColumns.MainAmount,   0);
            // Row amounts are negated before summing. Rows of -50 and -30 give 80.
            AddSchemaMap(@"SUM(0-ROWS.Amount)"                                      ,SalesOrdersForJobListViewColumns.JobTotal,     0);
            AddSchemaMap(@"MIN(CUST.CustomerID)"                                    ,SalesOrdersForJobListViewColumns.CustomerID    ,1);
			AddSchemaMap(@"MIN(CUST.Customer_Bill_Name)"                            ,SalesOrdersForJobListViewColumns.CustomerName  ,1);
			
			AddSchemaMap(@"MIN(BILLTO.AddressLine1)"                                ,"BillToAddr1"				,1);
			AddSchemaMap(@"MIN(BILLTO.AddressLine2)"                                ,"BillToAddr2"				,1);
			AddSchemaMap(@"MIN(BILLTO.City)"                                        ,"BillToCity"				,1);	
			AddSchemaMap(@"MIN(BILLTO.State)"                                       ,"BillToState"				,1);	
			AddSchemaMap(@"MIN(BILLTO.Zip)"                                         ,"BillToZip"				,1);	
			AddSchemaMap(@"MIN(BILLTO.Country)"                                     ,"BillToCountry"			,1);	

			AddSchemaMap(@"MIN(HDR.ShipToAddress1)"                                 ,"ShipToAddr1"				,0);
			AddSchemaMap(@"MIN(HDR.ShipToAddress2)"                                 ,"ShipToAddr2"				,0);
			AddSchemaMap(@"MIN(HDR.ShipToCity)"                                     ,"ShipToCity"				,0);
			AddSchemaMap(@"MIN(HDR.ShipToState)"                                    ,"ShipToState"				,0);
			AddSchemaMap(@"MIN(HDR.ShipToZIP)"                                      ,"ShipToZip"				,0);
			AddSchemaMap(@"MIN(HDR.ShipToCountry)"                                  ,"ShipToCountry"			,0);
			AddSchemaMap(@"MIN(HDR.ShipByDate)"                                     ,"ShipByDate"				,0);
			// Turns the flag into a bit, 1 only when POSOisClosed equals 1. MIN across the joined
			// rows then yields that single header value.
			AddSchemaMap(@"MIN((IF(HDR.POSOisClosed = 1, cast(1 as bit), cast(0 as bit))))" ,"POSOIsClosed"		,0);			
			AddSchemaMap(@"MIN(HDR.IsDropShip)"                                     ,"IsDropShip"				,0);
			AddSchemaMap(@"MIN(HDR.CustomerInvoiceNo)"                              ,"CustomerPO"				,0);
			AddSchemaMap(@"MIN(HDR.ShipVia)"                                        ,"ShipVia"					,0);

			AddSchemaMap(@"MIN(EMP.EmployeeID)"                                     ,"EmployeeID",               2);
			AddSchemaMap(@"MIN(HDR.TrxIsPosted)"                                    ,"TrxIsPosted",             -1);
			AddSchemaMap(@"MIN(HDR.PostOrder)"                                      ,"PostOrder",               -1);
            AddSchemaMap(@"HDR.JournalGUID"                                         ,"GUID",                     -1, true);
            
            AddSchemaMap(@"MIN(SC.StatusName)", SalesOrdersForJobListViewColumns.STATUS_COLUMN,1);
            AddSchemaMap(ASSIGNED_TO, SalesOrdersForJobListViewColumns.ASSIGNEE_CALC_COLUMN, 1);
            AddSchemaMap(@"MIN(SN.Assignee)", SalesOrdersForJobListViewColumns.ASSIGNEE_COLUMN,1);
            AddSchemaMap(@"MIN(SN.AssigneeType)", SalesOrdersForJobListViewColumns.ASSIGNEETYPE_COLUMN, 1);
            AddSchemaMap(@"MIN(SN.Notes)", SalesOrdersForJobListViewColumns.TrackingNote, 1);
        }

        #region move where filters to join conditions

        /// <summary>
        /// Scans FROM_BASE for each "JOIN table [alias] ON a = b". Any filter whose field starts
        /// with the table name or the alias followed by a dot is appended to that ON clause as "
        /// AND field condition" and removed from the container. Filters that match no join are left
        /// for the WHERE clause.
        /// </summary>
        private void MoveWhereFiltersToJoinConditions(ListViewQueryFilterContainer filters)
        {
            // Group 1 captures the table, and group 3 captures the optional alias. With the
            // current FROM_BASE these are "JrnlRow" and "ROWS". Names are matched only from
            // letters and digits, ignoring case.
            String pattern = "JOIN\\s+\"?([A-Z0-9]*)\"?([ \\s]+\"?([A-Z0-9]*)\"?)?\\s+ON\\s+[\"A-Z0-9\\.]+\\s*=\\s*[\"A-Z0-9\\.]+";
            if (this.FROM_BASE.Length > 0)
            {
                Regex r = new Regex(pattern, RegexOptions.IgnoreCase);
                Match m = r.Match(this.FROM_BASE);

                while (m.Success)
                {
                    int tableAliasesCount = 1;
                    String firstTableAliasName = m.Groups[1].Value.Trim();
                    String secondTableAliasName = firstTableAliasName;
                    // Group 3 is empty when the join has no alias, and then only the table name is
                    // tested.
                    if (m.Groups.Count > 3 && !String.IsNullOrEmpty(m.Groups[3].Value))
                    {
                        secondTableAliasName = m.Groups[3].Value.Trim();
                        tableAliasesCount++;
                    }

                    // Conditions go right after the matched equality, so "ON ROWS.PostOrder =
                    // HDR.PostOrder" becomes "ON ROWS.PostOrder = HDR.PostOrder AND
                    // ROWS.RowType=0".
                    int insertionPosistion = m.Index + m.Length;

                    for (int tableIndex = 1; tableIndex <= tableAliasesCount; ++tableIndex)
                    {
                        String tableName = (tableIndex == 1 ? firstTableAliasName : secondTableAliasName);
                        // Walking backwards keeps the indexes still to visit valid after RemoveAt.
                        for (int filterIndex = filters.Count - 1; filterIndex >= 0; filterIndex--)
                        {
                            ListViewQueryFilterSettings filterEntry = filters[filterIndex];
                            if (filterEntry.FieldName.StartsWith(tableName + "."))
                            {
                                // Every match for one join is inserted at the same position, so
                                // later-visited filters land before earlier ones. The resulting
                                // order of the ANDed conditions is reversed.
                                this.FROM_BASE = this.FROM_BASE.Insert(insertionPosistion, String.Format(" AND {0}{1}", filterEntry.FieldName, filterEntry.Condition));
                                filters.RemoveAt(filterIndex);
                            }
                        }
                    }

                    // The search resumes from the insertion point to find the next JOIN; the
                    // inserted text holds no JOIN keyword.
                    m = r.Match(this.FROM_BASE, insertionPosistion);
                }
            }
        }
        #endregion move where filters to join conditions
	}
}
