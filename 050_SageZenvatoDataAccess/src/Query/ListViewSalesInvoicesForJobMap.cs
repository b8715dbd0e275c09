/*
 * Builds the SQL pieces for a list view of sales invoices, with one result row per invoice header.
 * FromField puts together the FROM clause from tiers chosen by HighestSqlComplexityLevel.
 * AddStandardFilters adds the fixed WHERE conditions. BuildSchemaMap registers each output
 * column's SQL expression together with the tier it needs. Header fields repeat on every joined
 * JrnlRow row, so they are wrapped in MIN to read the single value those rows share, while row
 * amounts are summed. RuntimeData must hold a DateTime before BuildSchemaMap runs, because the
 * status column compares due dates against it.
 */
using System;
using System.Text;
using Sage.Zenvato.Common;
using Sage.Zenvato.DataTypes;

namespace Sage.Zenvato.DataAccess.Query
{
	/// <summary>
	/// Summary description for ListViewSalesInvoicesForJobMap.
	/// </summary>
    public class ListViewSalesInvoicesForJobMap : ListViewBaseMapper
	{
		#region Private Const String
		/// <summary>
		/// Pairs each journal header with every one of its rows through PostOrder. An invoice with
		/// three JrnlRow entries produces three joined rows here, and the aggregates in
		/// BuildSchemaMap fold them back into one.
		/// </summary>
		private const string FROM_BASE = @"
                JrnlHdr HDR
				INNER JOIN JrnlRow ROWS
				ON ROWS.PostOrder = HDR.PostOrder
                ";

		/// <summary>
		/// LEFT joins keep an invoice in the result even when no customer, employee or address
		/// matches; those columns then come back NULL. BILLTO is limited to AddressTypeNumber 0, so
		/// only that address type of the customer is joined.
		/// </summary>
		private const string FROM_JOIN = @"
                LEFT JOIN Customers CUST
                ON CUST.CustomerRecordNumber = HDR.CustVendId

                LEFT JOIN Employee EMP
                ON EMP.EmpRecordNumber = HDR.EmpRecordNumber

                LEFT JOIN ADDRESS BILLTO
                On HDR.CustVendId = BILLTO.CustomerRecordNumber AND BILLTO.AddressTypeNumber = 0
            ";

        /// <summary>
        /// Status notes are joined by PostOrder and then their status code. An invoice with several
        /// notes multiplies the joined rows, and the tracking columns take MIN over them.
        /// </summary>
        private const string FROM_TRACKING = @"
            LEFT JOIN StatusNote SN ON HDR.PostOrder = SN.PostOrder
            LEFT JOIN StatusCode SC ON SC.RecordNumber = SN.StatusId
            ";
        
        /// <summary>
        /// Looks for a second header with JrnlKey_Partner 1 and journal 1 that shares the invoice's
        /// transaction number, period and shadow key. The standard filters keep the invoice header
        /// itself at partner 0. Only the OtherApplied and AmtPaidAtSale columns read PARTNER.
        /// </summary>
        private const string FROM_COMPLEX = @"
                LEFT JOIN JrnlHdr PARTNER
                ON PARTNER.JrnlKey_Partner = 1
                AND PARTNER.JrnlKey_TrxNumber = HDR.JrnlKey_TrxNumber
                AND PARTNER.JrnlKey_Per = HDR.JrnlKey_Per
                AND PARTNER.JrnlKey_Journal = 1
                AND PARTNER.JrnlKey_Shadow = HDR.JrnlKey_Shadow";
        #endregion Private Const String

        /// <summary>
        /// Joins assignee and assignee type with '|' (for example assignee A with type 2 gives
        /// "A|2") and keeps the smallest. String.Format with no arguments returns the text
        /// unchanged.
        /// </summary>
        private String ASSIGNED_TO = String.Format("MIN((SN.Assignee + '|' + CAST(SN.AssigneeType as varchar(2))))");

        #region Constructors
        public ListViewSalesInvoicesForJobMap()
		{
			ViewName = "SalesInvoicesForJob";
		}
		#endregion Constructors

		/// <summary>
		/// Returns the from field clause of the view.
		/// </summary>
		public override string FromField
		{
			get
			{
                StringBuilder fromField = new StringBuilder();
                // The tiers add up. Level 0 gives only the header/row join, level 1 also adds the
                // customer, employee, address and tracking joins, and level 2 also adds the
                // partner join. A level below 0 leaves the FROM text empty.
                if (this.HighestSqlComplexityLevel >= 0)
                    fromField.Append(FROM_BASE);
                if (this.HighestSqlComplexityLevel >= 1)
                {
                    fromField.Append(FROM_JOIN);
                    fromField.Append(FROM_TRACKING);
                }
                if (this.HighestSqlComplexityLevel >= 2)
                    fromField.Append(FROM_COMPLEX);

                return fromField.ToString();
            }
		}
        #region New methods and changed methods
        /// <summary>
        /// Each entry pairs a qualified field with condition text that carries its own operator.
        /// The result is limited to row type 0, journal 3, JrnlTypeEx 0 or 7, partner 0, shadow 0
        /// and headers that are not beginning balances.
        /// </summary>
        public override void AddStandardFilters(ListViewQueryFilterContainer filter)
        {
            filter.Add(new ListViewQueryFilterSettings("ROWS.RowType","=0"));
            filter.Add(new ListViewQueryFilterSettings("HDR.JrnlKey_Journal", "=3"));
            filter.Add(new ListViewQueryFilterSettings("HDR.JrnlTypeEx", " in (0,7)"));
            filter.Add(new ListViewQueryFilterSettings("HDR.JrnlKey_Partner", " =0"));
            filter.Add(new ListViewQueryFilterSettings("HDR.JrnlKey_Shadow", " = 0"));
            filter.Add(new ListViewQueryFilterSettings("HDR.IsBegBal", "=0"));
        }
        #endregion

        protected override void BuildSchemaMap()
        {
            // The unboxing cast throws InvalidCastException if RuntimeData is not a DateTime, or
            // NullReferenceException if it is null. The converted date is pasted into statusCalc
            // as a literal.
            string asOf = ListViewBaseMapper.Convert2SQLDate((DateTime)RuntimeData);

            // The WHEN branches are tried in order, so a voided invoice reads Void even if paid.
            // With MainAmount 100 and AmountPaid 40, a DateDue before asOf gives Past Due, and a
            // later DateDue gives Partially Paid. AmountPaid 0 with a future DateDue gives Unpaid.
            string statusCalc =
                @"CASE WHEN HDR.TrxVoidedBy > 0 THEN 'Void'
                       WHEN ABS(HDR.MainAmount) <= ABS(HDR.AmountPaid) THEN 'Paid in full' 
                       WHEN HDR.DateDue < '" + asOf + @"' THEN 'Past Due' 
                       WHEN HDR.AmountPaid = 0 THEN 'Unpaid' ELSE 'Partially Paid' END";

			// The third argument matches the FromField tier that joins the table the expression
			// reads. HDR needs 0, CUST/BILLTO/EMP/SN/SC need 1 and PARTNER needs 2, so a new
			// column must use at least the tier of its table.
			AddSchemaMap(@"MIN(HDR.JrnlKey_Journal)"                                        ,"JrnlKey_Journal"      ,0);
			AddSchemaMap(@"MIN(HDR.JrnlKey_Partner)"                                        ,"JrnlKey_Partner"      ,0);
			AddSchemaMap(@"MIN(HDR.JrnlKey_Per)"                                            ,"JrnlKey_Per"          ,0);
			AddSchemaMap(@"MIN(HDR.JrnlKey_Shadow)"                                         ,"JrnlKey_Shadow"       ,0);
			AddSchemaMap(@"MIN(HDR.JrnlKey_TrxNumber)"                                      ,"JrnlKey_TrxNumber"    ,0);
			AddSchemaMap(@"MIN(HDR.Reference)"                                              ,"Reference"			,0);
			
			// Folds JrnlKey_Per into a period number. 7 stays 7; 16 becomes 2; 30 becomes 2 plus
			// NumMonthInYr from General_GL (14 if that holds 12); 45 becomes 3.
			AddSchemaMap(@"
	            CAST(CASE 	
		            WHEN HDR.JrnlKey_Per < 15 THEN HDR.JrnlKey_Per
		            WHEN HDR.JrnlKey_Per < 29 THEN HDR.JrnlKey_Per - 14
		            WHEN HDR.JrnlKey_Per < 42 THEN HDR.JrnlKey_Per - 28  + (SELECT NumMonthInYr FROM General_GL WHERE AcctgModule = 4)
		            ELSE HDR.JrnlKey_Per - 42
	            END as INTEGER)
            "                                                                               ,SalesInvoicesForJobListViewColumns.Period,    0, true);
			AddSchemaMap(@"MIN(HDR.TransactionDate)"                                        ,"TransactionDate"      ,0);
            AddSchemaMap(statusCalc                                                         ,"Status"               ,0, true);
			AddSchemaMap(@"MIN(HDR.MainAmount)"                                             ,SalesInvoicesForJobListViewColumns.MainAmount    ,0);
			// Row amounts are negated before summing. Rows of -50 and -30 give a JobTotal of 80.
			AddSchemaMap(@"SUM(0-ROWS.Amount)"                                              ,SalesInvoicesForJobListViewColumns.JobTotal      ,0);
			// Amount still owed. MainAmount 100 with AmountPaid 40 gives 60.
			AddSchemaMap(@"MIN(HDR.MainAmount - HDR.AmountPaid)"                            ,SalesInvoicesForJobListViewColumns.NetDue        ,0);
			AddSchemaMap(@"MIN(CUST.CustomerID)"                                            ,SalesInvoicesForJobListViewColumns.CustomerID    ,1);
			AddSchemaMap(@"MIN(CUST.Customer_Bill_Name)"                                    ,SalesInvoicesForJobListViewColumns.CustomerName  ,1);
			AddSchemaMap(@"MIN(BILLTO.AddressLine1)"                                        ,"BillToAddr1"          ,1);
			AddSchemaMap(@"MIN(BILLTO.AddressLine2)"                                        ,"BillToAddr2"          ,1);
			AddSchemaMap(@"MIN(BILLTO.City)"                                                ,"BillToCity"           ,1);	
			AddSchemaMap(@"MIN(BILLTO.State)"                                               ,"BillToState"          ,1);	
			AddSchemaMap(@"MIN(BILLTO.Zip)"                                                 ,"BillToZip"            ,1);	
			AddSchemaMap(@"MIN(BILLTO.Country)"                                             ,"BillToCountry"        ,1);	
			AddSchemaMap(@"MIN(HDR.ShipToAddress1)"                                         ,"ShipToAddr1"          ,0);
			AddSchemaMap(@"MIN(HDR.ShipToAddress2)"                                         ,"ShipToAddr2"          ,0);
			AddSchemaMap(@"MIN(HDR.ShipToCity)"                                             ,"ShipToCity"           ,0);
			AddSchemaMap(@"MIN(HDR.ShipToState)"                                            ,"ShipToState"          ,0);
			AddSchemaMap(@"MIN(HDR.ShipToZIP)"                                              ,"ShipToZip"            ,0);
			AddSchemaMap(@"MIN(HDR.ShipToCountry)"                                          ,"ShipToCountry"        ,0);
			AddSchemaMap(@"MIN(HDR.IsDropShip)"                                             ,"IsDropShip"           ,0);
			AddSchemaMap(@"MIN(HDR.PurchOrder)"                                             ,"CustomerSONo"         ,0);
			AddSchemaMap(@"MIN(HDR.ShipVia)"                                                ,"ShipVia"               ,0);
			AddSchemaMap(@"MIN(HDR.ShipDate)"                                               ,"ShipDate"              ,0);

            AddSchemaMap(@"MIN(EMP.EmployeeID)"                                             ,"EmployeeID",			1  );
            // Takes the partner's amount out of AmountPaid only when the partner is posted.
            // AmountPaid 100 with a posted partner of 30 gives 70. If no partner matches, ISNULL
            // makes the subtraction 0 and AmountPaid is returned as is.
            AddSchemaMap(@"HDR.AmountPaid - IF(PARTNER.TrxIsPosted=1, ISNULL(PARTNER.MainAmount, 0),0)", "OtherApplied", 2, true);
            // The partner's MainAmount, or 0 when no partner header joined.
            AddSchemaMap(@"IFNULL(PARTNER.MainAmount, 0)"                                   , "AmtPaidAtSale",          2, true);
            // The CASE has no ELSE, so a CreditStatus outside 0–4 yields NULL.
            AddSchemaMap(@"CASE CUST.CreditStatus 
                    WHEN 0 THEN 'No Limit' 
                    WHEN 1 THEN 'Notify Over Limit' 
                    WHEN 2 THEN 'Notify' 
                    WHEN 3 THEN 'Hold over limit' 
                    WHEN 4 THEN 'Hold' END"                                                , "CreditStatus"        , 1, true);
            AddSchemaMap(@"CAST(CASE WHEN HDR.RecurNumber=0 THEN 0 ELSE 1 END AS Bit)"              ,"Recurring" ,    2 , true);
            AddSchemaMap(@"CAST(CASE WHEN LENGTH(RTRIM(COALESCE(HDR.Comment,'')))>0 THEN 1 ELSE 0 END AS Bit)"           ,"Note" ,        2 , true);
            AddSchemaMap(@"MIN(HDR.TrxIsPosted)"                                            ,"TrxIsPosted",         -1);
			AddSchemaMap(@"MIN(HDR.PostOrder)"                                              ,"PostOrder",           -1);
            AddSchemaMap(@"HDR.JournalGUID"                                                 ,"GUID",                -1, true);
            // Tracking status and assignee
            AddSchemaMap(@"MIN(SC.StatusName)"      , SalesInvoicesForJobListViewColumns.STATUS_COLUMN, 1);
            // The combined "assignee|type" value sits beside the separate Assignee and
            // AssigneeType columns below. Each one is an independent MIN, so the three can come
            // from different notes.
            AddSchemaMap(ASSIGNED_TO                , SalesInvoicesForJobListViewColumns.ASSIGNEE_CALC_COLUMN, 1);
            AddSchemaMap(@"MIN(SN.Assignee)"        , SalesInvoicesForJobListViewColumns.ASSIGNEE_COLUMN, 1);
            AddSchemaMap(@"MIN(SN.AssigneeType)"    , SalesInvoicesForJobListViewColumns.ASSIGNEETYPE_COLUMN, 1);
            AddSchemaMap(@"MIN(SN.Notes) "          , SalesInvoicesForJobListViewColumns.TrackingNote, 1);
        }
    }
}
