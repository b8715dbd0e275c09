/*
 * Builds the SQL pieces for a job-scoped list of credit memos, which are the journal headers with
 * JournalEx = 9, along with the column names the list exposes. The mapper's constructor registers
 * FROM fragments under keys -1 to 4. BuildSchemaMap tags each column expression with a matching
 * number, so columns tagged 1, 2, 3 or 4 read from the tracking, customer, bill-to address or
 * employee joins. FromField takes the assembled FROM text from the base class and fills its {0}
 * placeholder with the date and posted filters. Every journal row of a header is joined, so header
 * values are wrapped in MIN and the job amount is summed.
 */
using System;
using System.Collections.Generic;
using Sage.DALRONO.RALNONO.Framework.Common;
using Sage.Zenvato.Common;

namespace Sage.Zenvato.DataAccess.Query
{
    /// <summary>
    /// Encapsulates the column names for the List View
    /// </summary>
    public static class CreditMemosListViewForJobColumns
    {
        /// <summary>
        /// Each value is the result alias that BuildSchemaMap pairs with a SQL expression, so
        /// renaming one changes the column name that readers of the result see.
        /// </summary>
        public static readonly string CustomerID = "CustomerID";
        public static readonly string Period = "Period";
        public static readonly string CreditTotal = "CreditTotal";            
        public static readonly string Reference = "Reference";
        public static readonly string Date = "TransactionDate";
        public static readonly string NetDue = "NetCreditDue";
        public static readonly string JobTotal = "NetJobTotal";

        //These columns are to aid in validation for the unique constraint and do not show up in the view
        public static readonly string JrnlKey_Journal = "JrnlKey_Journal";
        public static readonly string JrnlKey_Partner = "JrnlKey_Partner";
        public static readonly string JrnlKey_Per = "JrnlKey_Per";
        public static readonly string JrnlKey_Shadow = "JrnlKey_Shadow";
        public static readonly string JrnlKey_TrxNumber = "JrnlKey_TrxNumber";

        //These columns are used to display the form with the data
        public static readonly string IsPosted = "IsPosted";
        public static readonly string HdrPostOrder = "HdrPostOrder";
        public static readonly string GUID = "GUID";

        //special columns specific to this screen
        public static readonly string Status = "Status";
        public static readonly string CustomerPO = "CustomerPO";
        public static readonly string TermsDateDue = "TermsDateDue";
        public static readonly string DiscountAmount = "DiscountAmount";
        public static readonly string DiscountDate = "DiscountDate";
        public static readonly string DisplayedTerms = "DisplayedTerms";
        public static readonly string ReturnAuth = "ReturnAuth";
        public static readonly string SalesTax = "SalesTax";
        public static readonly string Freight = "Freight";
        public static readonly string OtherReceipts = "OtherReceipts";
        public static readonly string CreditApplied = "CreditApplied";
        public static readonly string CustomerName = "CustomerName";
        public static readonly string BillToAddr1 = "BillToAddr1";
        public static readonly string BillToAddr2 = "BillToAddr2";
        public static readonly string BillToCity = "BillToCity";
        public static readonly string BillToState = "BillToState";
        public static readonly string BillToZip = "BillToZip";
        public static readonly string BillToCountry = "BillToCountry";
        public static readonly string EmployeeID = "EmployeeID";

        //Fields for StatusNote
        public static readonly string STATUS_COLUMN = "TrackingStatus";
        public static readonly string ASSIGNEE_CALC_COLUMN = "AssignedTo";
        public static readonly string TrackingNote = "TrackingNote";
        public static readonly string ASSIGNEE_COLUMN = "Assignee";
        public static readonly string ASSIGNEETYPE_COLUMN = "AssigneeType";

        //Filtering Constraints
        public static readonly string TransactionDateFilterFieldName = "HDR.TransactionDate";
        public static readonly string JobRecordNumber = "ROWS.JobRecordNumber";
        public static readonly string PhaseRecordNumber = "ROWS.PhaseRecordNumber";
        public static readonly string CostCodeRecordNumber = "ROWS.CostRecordNumber";
    }

    /// <summary>
    /// Credit Memos List View Mapper class abstracts out the different parameters
    /// particular to the list view.
    /// </summary>
    public class ListViewCreditMemosForJobMap : ListViewBaseMapper
    {

        /// <summary>
        /// Constructor sets up the from field map and view name
        /// </summary>
        public ListViewCreditMemosForJobMap()
        {
            // The keys here match the level numbers given to columns in BuildSchemaMap. FROMFIELD0
            // under -1 holds the CALC subquery and the HDR and ROWS joins that every column reads.
            ViewName = "Credit Memos For Job";

            AddFromFieldMap(-1, FROMFIELD0);
            AddFromFieldMap(1, FROM_TRACKING);
            AddFromFieldMap(2, FROMFIELD1);
            AddFromFieldMap(3, FROMFIELD2);
            AddFromFieldMap(4, FROMFIELD3);
        }

        /// <summary>
        /// Fills the {0} placeholder of FROMFIELD0, which sits inside the CALC subquery's WHERE.
        /// The date and posted conditions therefore limit which headers feed the Tax, Freight and
        /// credit totals.
        /// </summary>
        public override string FromField
        {
            get
            {
                string strBase = base.FromField;
                string srtTrxDateFilter = GetTrxDateFilterCondition(Filters);
                string strIsPostedFilter = GetIsPostedFilterCondition(Filters);
                // Each helper result is treated as the operator-and-value part and is prefixed
                // with the subquery's Base alias. With a date condition C the inner WHERE reads
                // Base.JournalEx = 9 AND Base.TransactionDate C, and an empty result adds nothing.
                if (srtTrxDateFilter != string.Empty)
                {
                    srtTrxDateFilter = " AND Base.TransactionDate " + srtTrxDateFilter;
                }
                if (strIsPostedFilter != string.Empty)
                {
                    strIsPostedFilter = " AND Base.TrxIsPosted " + strIsPostedFilter;
                }
                // Both conditions go into the single {0} slot, date first. The whole assembled
                // FROM text passes through string.Format, so any literal brace added to a fragment
                // would have to be doubled or Format throws.
                strBase = string.Format(strBase,(srtTrxDateFilter+strIsPostedFilter));
                return strBase;
            }
        }

        protected override void BuildSchemaMap()
        {
            // Cases are tested in order, so a voided memo is 'Void' whatever its amounts. With
            // Credit2Invoice 0, AmountPaid 0 and an unposted header, the second test gives 0 - 0 -
            // 0 = 0, so the result is 'Unapplied' before the 'Applied' test is reached.
            string strStatusCalc = "MIN(CASE " +
                        "WHEN HDR.TrxVoidedBy > 0 THEN 'Void' " +
                        "WHEN CALC.Credit2Invoice  - HDR.AmountPaid - IF(HDR.TrxIsPosted = 1, CALC.OtherApplied, 0) = 0 THEN 'Unapplied' "+
                        "WHEN (CALC.NetCredit + HDR.AmountPaid + IF(HDR.TrxIsPosted = 1, CALC.OtherApplied, 0)) = 0 THEN 'Applied' "+
                        "ELSE 'Partially applied' END)";

            // MIN collapses the header values, which are identical on every joined ROWS line of
            // one header.
            AddSchemaMap("MIN(HDR.JrnlKey_Journal)", CreditMemosListViewForJobColumns.JrnlKey_Journal, -1);
            AddSchemaMap("MIN(HDR.JrnlKey_Partner)", CreditMemosListViewForJobColumns.JrnlKey_Partner, -1);
            // JrnlKey_Per and JournalGUID are the only entries in this block passed without MIN,
            // and the only ones given the extra true argument.
            AddSchemaMap("HDR.JrnlKey_Per", CreditMemosListViewForJobColumns.JrnlKey_Per, -1, true);
            AddSchemaMap("MIN(HDR.JrnlKey_Shadow)", CreditMemosListViewForJobColumns.JrnlKey_Shadow, -1);
            AddSchemaMap("MIN(HDR.JrnlKey_TrxNumber)", CreditMemosListViewForJobColumns.JrnlKey_TrxNumber, -1);
            AddSchemaMap("MIN(HDR.TrxIsPosted)", CreditMemosListViewForJobColumns.IsPosted, -1);
            AddSchemaMap("MIN(HDR.PostOrder)", CreditMemosListViewForJobColumns.HdrPostOrder, -1);
            AddSchemaMap("HDR.JournalGUID", CreditMemosListViewForJobColumns.GUID, -1, true);

            AddSchemaMap("MIN(CUST.CustomerID)", CreditMemosListViewForJobColumns.CustomerID, 2);
            AddSchemaMap("MIN(HDR.Reference)", CreditMemosListViewForJobColumns.Reference, 0);
            // Turns JrnlKey_Per into a period number in steps. Values below 15 pass through and 15
            // to 28 lose 14. Values from 29 to 41 lose 28 and gain NumMonthInYr from the
            // General_GL row with AcctgModule = 4, and 42 upward lose 42. For example, 20 gives 6,
            // and 30 with NumMonthInYr 12 gives 14.
            AddSchemaMap(
                @"
	            CAST(CASE 	
		            WHEN HDR.JrnlKey_Per < 15 THEN HDR.JrnlKey_Per
		            WHEN HDR.JrnlKey_Per < 29 THEN HDR.JrnlKey_Per - 14
		            WHEN HDR.JrnlKey_Per < 42 THEN HDR.JrnlKey_Per - 28  + (SELECT NumMonthInYr FROM General_GL WHERE AcctgModule = 4)
		            ELSE HDR.JrnlKey_Per - 42
	            END as INTEGER)
            ",
            CreditMemosListViewForJobColumns.Period, 0);
            AddSchemaMap("MIN(HDR.TransactionDate)", CreditMemosListViewForJobColumns.Date, 0);
            // RuntimeData is unboxed to DateTime here, so it must hold a DateTime when the schema
            // map is built or the cast throws.
            AddSchemaMap(string.Format(strStatusCalc, (DateTime)RuntimeData), CreditMemosListViewForJobColumns.Status, 0);
            // The one column that adds up the joined ROWS amounts instead of taking a single
            // header value.
            AddSchemaMap("SUM(ROWS.Amount)", CreditMemosListViewForJobColumns.JobTotal, 0);
            // Uses the same expression as the 'Applied' test in the status calculation, so a memo
            // that is neither voided nor 'Unapplied' shows NetDue 0 exactly when its status is
            // 'Applied'.
            AddSchemaMap("MIN(CALC.NetCredit + HDR.AmountPaid + IF(HDR.TrxIsPosted = 1, CALC.OtherApplied, 0))", CreditMemosListViewForJobColumns.NetDue, 0);
            AddSchemaMap("MIN(HDR.PurchOrder)", CreditMemosListViewForJobColumns.CustomerPO, 0);
            AddSchemaMap("MIN(HDR.DateDue)", CreditMemosListViewForJobColumns.TermsDateDue, 0);
            AddSchemaMap("MIN(HDR.DiscountAmount)", CreditMemosListViewForJobColumns.DiscountAmount, 0);
            AddSchemaMap("MIN(HDR.DiscountDate)", CreditMemosListViewForJobColumns.DiscountDate, 0);
            AddSchemaMap("MIN(HDR.TermsDescription)", CreditMemosListViewForJobColumns.DisplayedTerms, 0);
            AddSchemaMap("MIN(HDR.ReturnAuthorization)", CreditMemosListViewForJobColumns.ReturnAuth, 0);
            AddSchemaMap("MIN(CALC.Tax)", CreditMemosListViewForJobColumns.SalesTax, 0);
            AddSchemaMap("MIN(CALC.Freight)", CreditMemosListViewForJobColumns.Freight, 0);
            // This is the negation of the AmountPaid and posted OtherApplied terms in NetDue, so
            // NetDue equals NetCredit minus OtherReceipts.
            AddSchemaMap("MIN(-HDR.AmountPaid - IF(HDR.TrxIsPosted = 1, CALC.OtherApplied, 0))", CreditMemosListViewForJobColumns.OtherReceipts, 0);
            AddSchemaMap("MIN(CALC.Credit2Invoice)", CreditMemosListViewForJobColumns.CreditApplied, 0);
            // CALC puts tax and freight into exactly one of Credit2Invoice and NetCredit, so this
            // sum counts them once. For example, 100 linked, 0 unlinked and 8 tax and freight give
            // 108 + 0 = 108.
            AddSchemaMap("MIN(CALC.Credit2Invoice + CALC.NetCredit)", CreditMemosListViewForJobColumns.CreditTotal, 0);
            AddSchemaMap("MIN(CUST.Customer_Bill_Name)", CreditMemosListViewForJobColumns.CustomerName, 2);
            AddSchemaMap("MIN(BILLTO.AddressLine1)", CreditMemosListViewForJobColumns.BillToAddr1, 3);
            AddSchemaMap("MIN(BILLTO.AddressLine2)", CreditMemosListViewForJobColumns.BillToAddr2, 3);
            AddSchemaMap("MIN(BILLTO.City)", CreditMemosListViewForJobColumns.BillToCity, 3);
            AddSchemaMap("MIN(BILLTO.State)", CreditMemosListViewForJobColumns.BillToState, 3);
            AddSchemaMap("MIN(BILLTO.Zip)", CreditMemosListViewForJobColumns.BillToZip, 3);
            AddSchemaMap("MIN(BILLTO.Country)", CreditMemosListViewForJobColumns.BillToCountry, 3);
            AddSchemaMap("MIN(EMP.EmployeeID)", CreditMemosListViewForJobColumns.EmployeeID, 4);

            //Fields for StatusNote
            AddSchemaMap("MIN(SC.StatusName)", CreditMemosListViewForJobColumns.STATUS_COLUMN, 1);
            AddSchemaMap(ASSIGNED_TO, CreditMemosListViewForJobColumns.ASSIGNEE_CALC_COLUMN, 1);
            AddSchemaMap("MIN(SN.Assignee)", CreditMemosListViewForJobColumns.ASSIGNEE_COLUMN, 1);
            AddSchemaMap("MIN(SN.AssigneeType)", CreditMemosListViewForJobColumns.ASSIGNEETYPE_COLUMN, 1);
            AddSchemaMap("MIN(SN.Notes) ", CreditMemosListViewForJobColumns.TrackingNote, 1);
        }

        /// <summary>
        /// Joins Assignee and AssigneeType into one text value with a pipe between them. As an
        /// instance field initializer it runs before any base constructor, so it is already set
        /// whenever BuildSchemaMap reads it.
        /// </summary>
        string ASSIGNED_TO =
            string.Format("MIN((SN.Assignee + '|' + CAST(SN.AssigneeType as varchar(2))))");
        #region SQL Statements
        /// <summary>
        /// The innermost select takes every row of memo headers passing the {0} filter, and RowBase
        /// sums them per PostOrder. RowType 5 goes into Tax and 6 into Freight. Type 0 rows with
        /// RowNumber above 0 go into Credit2InvoiceTemp when linked to another transaction and into
        /// NetCreditTemp otherwise. Rows with LinkToOtherTrxIndex set go into OtherApplied. The
        /// outer select adds tax plus freight to Credit2Invoice when that is nonzero and to
        /// NetCredit otherwise: linked 0, unlinked 50 and tax and freight 8 give 0 and 58.
        /// </summary>
        private const string FROMFIELD0 =
            @"
                             
                (
                	SELECT
                		PostOrder, Tax, Freight, OtherApplied, 
                		Credit2InvoiceTemp  + IF(Credit2InvoiceTemp=0, 0, TaxFreight) as Credit2Invoice,
                		NetCreditTemp  + IF(Credit2InvoiceTemp<>0, 0, TaxFreight) as NetCredit                		
                	FROM
                	(
                        SELECT
                            PostOrder, 
                            SUM(CASE WHEN RowType = 5 THEN Amount ELSE 0 END) as Tax, 
                            SUM(CASE WHEN RowType = 6 THEN Amount ELSE 0 END) as Freight,
                            SUM(CASE WHEN RowType in(5,6) THEN Amount ELSE 0 END) as TaxFreight,
                            SUM(CASE WHEN RowType = 0 AND RowNumber>0 AND LinkToAnotherTrx <> 0 THEN Amount ELSE 0 END) as Credit2InvoiceTemp,
                            SUM(CASE WHEN RowType = 0 AND RowNumber>0 AND LinkToAnotherTrx = 0  THEN Amount ELSE 0 END) as NetCreditTemp,
                            SUM(CASE WHEN LinkToOtherTrxIndex<>0 THEN Amount ELSE 0 END) as OtherApplied
                        FROM (
        	                SELECT 
        		                JROW.PostOrder, JROW.RowType, JROW.Amount, 
                                JROW.RowNumber, JROW.LinkToAnotherTrx,
                                JROW.LinkToOtherTrxIndex
        	                FROM
        		                JrnlHdr Base
        		                INNER JOIN JrnlRow JROW
        		                ON Base.PostOrder = JROW.PostOrder
			                WHERE
				                Base.JournalEx = 9 
                                {0}  
                        ) RowBase
                        GROUP BY PostOrder 
                    ) CALC2
                ) CALC
                INNER JOIN JrnlHdr HDR
                ON CALC.PostOrder = HDR.PostOrder 			

				INNER JOIN JrnlRow ROWS
				ON ROWS.PostOrder = HDR.PostOrder


            ";

        
        /// <summary>
        /// Left joins keep memos that have no status note; their tracking columns come back NULL.
        /// </summary>
        private const string FROM_TRACKING =
        @"
            LEFT JOIN StatusNote SN ON HDR.PostOrder = SN.PostOrder
            LEFT JOIN StatusCode SC ON SC.RecordNumber = SN.StatusId
            ";

        private const string FROMFIELD1 =
            @"
                LEFT JOIN Customers CUST ON CUST.CustomerRecordNumber = HDR.CustVendId
            ";

        
        /// <summary>
        /// Only the customer's address rows with AddressTypeNumber = 0 are joined.
        /// </summary>
        private const string FROMFIELD2 =
            @"
                LEFT JOIN ADDRESS BILLTO On HDR.CustVendId = BILLTO.CustomerRecordNumber AND BILLTO.AddressTypeNumber = 0
            ";

        private const string FROMFIELD3 =
            @"
                LEFT JOIN Employee EMP ON EMP.EmpRecordNumber = HDR.EmpRecordNumber
            ";

        #endregion
    }
}
