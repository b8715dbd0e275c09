/*
 * Builds the credit memo list view over journal headers. The constructor registers four FROM
 * fragments at levels -1 through 3. The base class concatenates, in ascending order, only the
 * levels that some selected column recorded, so the tracking, bill-to and employee joins appear
 * only when one of their columns is required. Because levels are recorded only by BuildSchemaMap,
 * FromField is empty until Initialize has run. FromField then fills the {0} placeholder with the
 * date and posted conditions from Filters. RuntimeData must be a boxed DateTime.
 */
using System;

using Sage.Zenvato.Common;

namespace Sage.Zenvato.DataAccess.Query
{
    /// <summary>
    /// Date's value is "TransactionDate", the name GetTrxDateFilterCondition looks for. A filter on
    /// that column therefore also reaches the inner WHERE of the FROM clause. CustomerIDFilter is
    /// the schema-qualified form.
    /// </summary>
    public static class CreditMemoListViewColumns
    {
        public static readonly string CustomerID = "CustomerID";
        public static readonly string Period = "Period";
        public static readonly string CreditTotal = "CreditTotal";
        public static readonly string Reference = "Reference";
        public static readonly string Date = "TransactionDate";
        public static readonly string NetDue = "NetCreditDue";
        public static readonly string CustomerIDFilter = "CUST.CustomerID";
        public static readonly string STATUS_COLUMN = "TrackingStatus";
        public static readonly string ASSIGNEE_CALC_COLUMN = "AssignedTo";
        public static readonly string TrackingNote = "TrackingNote";
        public static readonly string ASSIGNEE_COLUMN = "Assignee";
        public static readonly string ASSIGNEETYPE_COLUMN = "AssigneeType";
    }

	public class ListViewCreditMemosMap : ListViewBaseMapper
	{
        /// <summary>
        /// RowBase keeps rows of headers with JournalEx = 9, narrowed by {0}. CALC2 sums each
        /// PostOrder's rows by RowType and links. CALC adds tax plus freight to Credit2Invoice when
        /// that total is nonzero, and to NetCredit otherwise. For example, with Credit2InvoiceTemp
        /// 0, NetCreditTemp 100 and TaxFreight 8, the result is Credit2Invoice 0 and NetCredit 108.
        /// The only braces are {0}, since the text later goes through string.Format.
        /// </summary>
        const string FROMFIELD0 =
            @"
                             
                (
                	SELECT
                		PostORder, Tax, Freight, OtherApplied, 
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

                LEFT JOIN Customers CUST ON CUST.CustomerRecordNumber = HDR.CustVendId
            ";
        /// <summary>
        /// This is level 1. The LEFT JOINs keep memos that have no status note; their tracking
        /// columns come back NULL.
        /// </summary>
        const string FROM_TRACKING = @"
            LEFT JOIN StatusNote SN ON HDR.PostOrder = SN.PostOrder
            LEFT JOIN StatusCode SC ON SC.RecordNumber = SN.StatusId
            ";
        /// <summary>
        /// This is level 2, limited to address type 0. It is joined only when a BillTo column is
        /// required.
        /// </summary>
        const string FROMFIELD2 =
            @"
                LEFT JOIN ADDRESS BILLTO On HDR.CustVendId = BILLTO.CustomerRecordNumber AND BILLTO.AddressTypeNumber = 0
            ";
        /// <summary>
        /// This is level 3, joined only when EmployeeID is required.
        /// </summary>
        const string FROMFIELD3 =
            @"
                LEFT JOIN Employee EMP ON EMP.EmpRecordNumber = HDR.EmpRecordNumber
            ";


		public ListViewCreditMemosMap() : base()
        {
			this.ViewName = "Credit Memos";
            // Level -1 sorts first, so the derived table and the HDR join precede the LEFT JOINs
            // that reference HDR. Level -1 columns always record that level, so this fragment is
            // always emitted.
            this.AddFromFieldMap(ListViewBaseMapper.REQUIRED_SQL, ListViewCreditMemosMap.FROMFIELD0);
            this.AddFromFieldMap(SQL_COMPLEX_LVL_1, ListViewCreditMemosMap.FROM_TRACKING);
            this.AddFromFieldMap(SQL_COMPLEX_LVL_2, ListViewCreditMemosMap.FROMFIELD2);
            this.AddFromFieldMap(SQL_COMPLEX_LVL_3, ListViewCreditMemosMap.FROMFIELD3);
        }

        public override string FromField
        {
            get
            {
                // Before Initialize no levels are recorded, so this is empty and Format returns
                // empty.
                string fromSQL = base.FromField;
                string dateCondition = GetTrxDateFilterCondition(this.Filters);
                string postCondition = GetIsPostedFilterCondition(this.Filters);
                // Empty conditions stay empty, and {0} then becomes nothing. For example, a posted
                // condition "= 1" becomes " AND Base.TrxIsPosted = 1".
                if (dateCondition != string.Empty)
                {
                    dateCondition = " AND Base.TransactionDate " + dateCondition;
                }
                if (postCondition != string.Empty)
                {
                    postCondition = " AND Base.TrxIsPosted " + postCondition;
                }
                fromSQL = string.Format(fromSQL, dateCondition + postCondition);
                return fromSQL;
            }
        }

        public override void AddStandardFilters(ListViewQueryFilterContainer filter)
        {
        }

		protected override void BuildSchemaMap()
        {
            // The order of the WHENs matters. Void wins first. Unapplied is next, when
            // Credit2Invoice minus AmountPaid minus OtherApplied (counted only if posted) is zero.
            // Applied follows, when the net-due expression is zero.
            string sSchemaMapStatus = 
                @"CASE WHEN HDR.TrxVoidedBy > 0 THEN 'Void'
                       WHEN CALC.Credit2Invoice  - HDR.AmountPaid - IF(HDR.TrxIsPosted=1, CALC.OtherApplied, 0)= 0 THEN 'Unapplied' 
                       WHEN (CALC.NetCredit +HDR.AmountPaid + IF(HDR.TrxIsPosted=1, CALC.OtherApplied, 0)) = 0 THEN 'Applied' 
                       ELSE 'Partially applied' END";

            // REQUIRED_SQL columns are kept whatever RequireFields holds. They record level -1,
            // which brings FROMFIELD0 into the FROM clause.
            this.AddSchemaMap("HDR.JrnlKey_Journal", "JrnlKey_Journal", ListViewBaseMapper.REQUIRED_SQL);
            this.AddSchemaMap("HDR.JrnlKey_Partner", "JrnlKey_Partner", ListViewBaseMapper.REQUIRED_SQL);
            this.AddSchemaMap("HDR.JrnlKey_Per", "JrnlKey_Per", ListViewBaseMapper.REQUIRED_SQL);
            this.AddSchemaMap("HDR.JrnlKey_Shadow", "JrnlKey_Shadow", ListViewBaseMapper.REQUIRED_SQL);
            this.AddSchemaMap("HDR.JrnlKey_TrxNumber", "JrnlKey_TrxNumber", ListViewBaseMapper.REQUIRED_SQL);
            this.AddSchemaMap("HDR.TrxIsPosted", "IsPosted", ListViewBaseMapper.REQUIRED_SQL);
            this.AddSchemaMap("HDR.PostOrder", "HdrPostOrder", ListViewBaseMapper.REQUIRED_SQL);
            this.AddSchemaMap("HDR.JournalGUID", "GUID", ListViewBaseMapper.REQUIRED_SQL);
            // Level 0 columns are kept only when requested and need no extra join.
            this.AddSchemaMap("CUST.CustomerID", CreditMemoListViewColumns.CustomerID, ListViewBaseMapper.DEFAULT_SQL_LEVEL);
            this.AddSchemaMap("HDR.Reference", CreditMemoListViewColumns.Reference, ListViewBaseMapper.DEFAULT_SQL_LEVEL);
            // For example, JrnlKey_Per 20 gives 6 and 50 gives 8. A value of 35 gives 7 plus the
            // NumMonthInYr value read from General_GL; with 12 that is 19.
            this.AddSchemaMap(@"
	            CAST(CASE 	
		            WHEN HDR.JrnlKey_Per < 15 THEN HDR.JrnlKey_Per
		            WHEN HDR.JrnlKey_Per < 29 THEN HDR.JrnlKey_Per - 14
		            WHEN HDR.JrnlKey_Per < 42 THEN HDR.JrnlKey_Per - 28  + (SELECT NumMonthInYr FROM General_GL WHERE AcctgModule = 4)
		            ELSE HDR.JrnlKey_Per - 42
	            END as INTEGER)
            ", CreditMemoListViewColumns.Period, ListViewBaseMapper.DEFAULT_SQL_LEVEL);
            this.AddSchemaMap("HDR.TransactionDate", CreditMemoListViewColumns.Date, ListViewBaseMapper.DEFAULT_SQL_LEVEL);
            // The template has no placeholder, so Format returns it unchanged. The (DateTime)
            // unboxing still throws if RuntimeData is not a boxed DateTime.
            this.AddSchemaMap(string.Format(sSchemaMapStatus, (DateTime)this.RuntimeData), "Status", ListViewBaseMapper.DEFAULT_SQL_LEVEL);
            // This is the same expression as the Applied test, so a zero net due shows Applied
            // unless Void or Unapplied matched first.
            this.AddSchemaMap("CALC.NetCredit +HDR.AmountPaid + IF(HDR.TrxIsPosted=1, CALC.OtherApplied, 0)", CreditMemoListViewColumns.NetDue, ListViewBaseMapper.DEFAULT_SQL_LEVEL);
            this.AddSchemaMap("HDR.PurchOrder", "CustomerPO", ListViewBaseMapper.DEFAULT_SQL_LEVEL);
            this.AddSchemaMap("HDR.DateDue", "TermsDateDue", ListViewBaseMapper.DEFAULT_SQL_LEVEL);
            this.AddSchemaMap("HDR.DiscountAmount", "DiscountAmount", ListViewBaseMapper.DEFAULT_SQL_LEVEL);
            this.AddSchemaMap("HDR.DiscountDate", "DiscountDate", ListViewBaseMapper.DEFAULT_SQL_LEVEL);
            this.AddSchemaMap("HDR.TermsDescription", "DisplayedTerms", ListViewBaseMapper.DEFAULT_SQL_LEVEL);
            this.AddSchemaMap("HDR.ReturnAuthorization", "ReturnAuth", ListViewBaseMapper.DEFAULT_SQL_LEVEL);
            this.AddSchemaMap("CALC.Tax", "SalesTax", ListViewBaseMapper.DEFAULT_SQL_LEVEL);
            this.AddSchemaMap("CALC.Freight", "Freight", ListViewBaseMapper.DEFAULT_SQL_LEVEL);
            // For example, with AmountPaid 30 and OtherApplied 20, a posted memo gives -50 and an
            // unposted one gives -30.
            this.AddSchemaMap("-HDR.AmountPaid - IF(HDR.TrxIsPosted=1, CALC.OtherApplied, 0)", "OtherReceipts", ListViewBaseMapper.DEFAULT_SQL_LEVEL);
            this.AddSchemaMap("CALC.Credit2Invoice", "CreditApplied", ListViewBaseMapper.DEFAULT_SQL_LEVEL);
            // Tax and freight are counted once, because CALC put them on only one side.
            this.AddSchemaMap("CALC.Credit2Invoice  + CALC.NetCredit", CreditMemoListViewColumns.CreditTotal, ListViewBaseMapper.DEFAULT_SQL_LEVEL);
            this.AddSchemaMap("CUST.Customer_Bill_Name", "CustomerName", ListViewBaseMapper.DEFAULT_SQL_LEVEL);
            // Requesting any bill-to column records level 2, which adds the BILLTO join.
            this.AddSchemaMap("BILLTO.AddressLine1", "BillToAddr1", SQL_COMPLEX_LVL_2);
            this.AddSchemaMap("BILLTO.AddressLine2", "BillToAddr2", SQL_COMPLEX_LVL_2);
            this.AddSchemaMap("BILLTO.City", "BillToCity", SQL_COMPLEX_LVL_2);
            this.AddSchemaMap("BILLTO.State", "BillToState", SQL_COMPLEX_LVL_2);
            this.AddSchemaMap("BILLTO.Zip", "BillToZip", SQL_COMPLEX_LVL_2);
            this.AddSchemaMap("BILLTO.Country", "BillToCountry", SQL_COMPLEX_LVL_2);
            // This is a quoted identifier, and level 3 adds the EMP join.
            this.AddSchemaMap("EMP.\"EmployeeID\"", "EmployeeID", SQL_COMPLEX_LVL_3);

            // Any tracking column records level 1 and brings in the StatusNote and StatusCode
            // joins.
            this.AddSchemaMap("SC.StatusName", CreditMemoListViewColumns.STATUS_COLUMN, SQL_COMPLEX_LVL_1);
            // Format has no placeholders here, so the text is unchanged. The expression joins the
            // assignee and its type with '|', so assignee X with type 2 gives "X|2".
            string ASSIGNED_TO = string.Format("(SN.Assignee + '|' + CAST(SN.AssigneeType as varchar(2)))", null, null);
            this.AddSchemaMap(ASSIGNED_TO, CreditMemoListViewColumns.ASSIGNEE_CALC_COLUMN, SQL_COMPLEX_LVL_1);
            this.AddSchemaMap("SN.Assignee", CreditMemoListViewColumns.ASSIGNEE_COLUMN, SQL_COMPLEX_LVL_1);
            this.AddSchemaMap("SN.AssigneeType", CreditMemoListViewColumns.ASSIGNEETYPE_COLUMN, SQL_COMPLEX_LVL_1);
            this.AddSchemaMap("SN.Notes ", CreditMemoListViewColumns.TrackingNote, SQL_COMPLEX_LVL_1);
        }
    }
}
