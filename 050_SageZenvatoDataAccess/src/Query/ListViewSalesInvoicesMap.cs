/*
 * Builds the sales invoices list view. FromField accumulates join blocks by level, and
 * AddStandardFilters keeps JournalEx 8 or 10 headers with zero partner, shadow and IsBegBal keys.
 * BuildSchemaMap registers unaggregated column expressions, including a payment status computed
 * against a date read from RuntimeData. A self-join of JrnlHdr under the alias PARTNER supplies
 * the amounts behind OtherApplied and AmtPaidAtSale. SalesInvoicesListViewColumns holds aliases
 * used by several of these columns.
 */
using System;
using System.Text;
using Sage.Zenvato.Common;
using Sage.Zenvato.DataTypes;
using Sage.DALRONO.RALNONO.Framework.Common;

namespace Sage.Zenvato.DataAccess.Query
{
	#region ListView Constants
	/// <summary>
	/// Aliases of columns registered in BuildSchemaMap; CustomerIDFilter alone holds a
	/// table-qualified column instead of an alias.
	/// </summary>
	public static class SalesInvoicesListViewColumns
	{
		public static readonly string CustomerID = "CustomerID"; //Customer ID
		public static readonly string CustomerName = "CustomerName"; 
		public static readonly string Status = "Status"; 
		public static readonly string Period = "Period";
		public static readonly string Date = "TransactionDate"; 
		public static readonly string MainAmount = "MainAmount"; 
		public static readonly string NetDue = "NetDue"; 
        public static readonly string CustomerIDFilter = "CUST.CustomerID";
        public static readonly string STATUS_COLUMN = "TrackingStatus";
		public static readonly string ASSIGNEE_CALC_COLUMN = "AssignedTo";
		public static readonly string TrackingNote = "TrackingNote";
		public static readonly string ASSIGNEE_COLUMN = "Assignee";
		public static readonly string ASSIGNEETYPE_COLUMN = "AssigneeType";
	}
	#endregion

	public class ListViewSalesInvoicesMap : ListViewBaseMapper
	{
       
		public ListViewSalesInvoicesMap() : base()
		{
			ViewName = "SalesInvoices";
        }
        #region inherited from ListViewBaseMapper
        /// <summary>
        /// Opens with HDR and hints the named index for it; CUST is a left join, so invoices
        /// without a matching customer keep NULL customer fields.
        /// </summary>
        const string FROM_BASE =
            @"
                JrnlHdr HDR WITH (INDEX(ByJournalExDtRefRcN))
                LEFT JOIN Customers CUST
                ON CUST.CustomerRecordNumber = HDR.CustVendId";

        /// <summary>
        /// PARTNER is the JrnlHdr row that shares TrxNumber, Per and Shadow with the invoice but
        /// has JrnlKey_Partner = 1 and JrnlKey_Journal = 1. The OpSpecific columns OtherApplied and
        /// AmtPaidAtSale read it, though it is joined in this AllDetails block.
        /// </summary>
        const string FROM_JOIN =
@"
                LEFT JOIN Employee EMP
                ON EMP.EmpRecordNumber = HDR.EmpRecordNumber

                LEFT JOIN JrnlHdr PARTNER
                ON PARTNER.JrnlKey_Partner = 1
                AND PARTNER.JrnlKey_TrxNumber = HDR.JrnlKey_TrxNumber
                AND PARTNER.JrnlKey_Per = HDR.JrnlKey_Per
                AND PARTNER.JrnlKey_Journal = 1
                AND PARTNER.JrnlKey_Shadow = HDR.JrnlKey_Shadow

                LEFT JOIN ADDRESS BILLTO
                On HDR.CustVendId = BILLTO.CustomerRecordNumber AND BILLTO.AddressTypeNumber = 0
                             
            ";


        private const string FROM_TRACKING =
		@"
            LEFT JOIN StatusNote SN ON HDR.PostOrder = SN.PostOrder
            LEFT JOIN StatusCode SC ON SC.RecordNumber = SN.StatusId
            ";

		private const string FROM_COMPLEX =
@"
				LEFT JOIN JrnlRow ROWF
				ON ROWF.PostOrder = HDR.PostOrder AND ROWF.RowType = 6 	
            ";

        private const string FROM_ATTACHMENTS =
@"
                LEFT JOIN AttachmentBundle
                ON HDR.JournalGUID = AttachmentBundle.Guid
            ";



        string ASSIGNED_TO = string.Format("(SN.Assignee + '|' + CAST(SN.AssigneeType as varchar(2)))");


        public override string FromField
        {
            get
            {
                StringBuilder sb = new StringBuilder();
                // FROM_BASE is appended whenever the level compares at or above Base and comes
                // first because every later block refers to HDR.
                if(HighestSqlComplexityLevel >= ListViewSqlComplexityLevels.Base)
                {
                    sb.Append(FROM_BASE);
                }

                // The remaining blocks each join only on HDR or on an alias defined inside the
                // same block, so their relative order does not affect the ON conditions.
                if(HighestSqlComplexityLevel >= ListViewSqlComplexityLevels.SalesJournalNote)
                {
                    sb.Append(FROM_ATTACHMENTS);
                }

                if (HighestSqlComplexityLevel >= ListViewSqlComplexityLevels.AllDetails)
                {
                    sb.Append(FROM_JOIN);
                    sb.Append(FROM_TRACKING);
                }

                if (HighestSqlComplexityLevel >= ListViewSqlComplexityLevels.OpSpecific)
                {
                    sb.Append(FROM_COMPLEX);
                }
                return sb.ToString();
            }
        }

        public override void AddStandardFilters(ListViewQueryFilterContainer filter)
		{
				// The JrnlKey_Partner = 0 test excludes the partner rows that FROM_JOIN pulls in
				// as PARTNER, so they show up only as joined data on their invoice.
				filter.Add(new ListViewQueryFilterSettings("HDR.JournalEx", " in (8,10)"));
				filter.Add(new ListViewQueryFilterSettings("HDR.JrnlKey_Partner", " =0"));
				filter.Add(new ListViewQueryFilterSettings("HDR.JrnlKey_Shadow", " = 0"));
				filter.Add(new ListViewQueryFilterSettings("HDR.IsBegBal", "=0"));
		}
		#endregion

		protected override void BuildSchemaMap()
		{
			// RuntimeData must hold a boxed DateTime: any other type throws InvalidCastException
			// and null throws NullReferenceException on unboxing. The converted text is spliced
			// between quotes in the CASE below.
			string strDate=Convert2SQLDate((DateTime)RuntimeData);
			// First match wins: a voided invoice is 'Void' whatever it paid, then full payment by
			// absolute amount, then a due date before the given date. With MainAmount 100 and
			// AmountPaid 0, a past due date gives 'Past Due' rather than 'Unpaid'. AmountPaid 40
			// with a later due date gives 'Partially Paid'.
			string strStatus = @"CASE WHEN HDR.TrxVoidedBy > 0 THEN 'Void'
                       WHEN ABS(HDR.MainAmount) <= ABS(HDR.AmountPaid) THEN 'Paid in full' 
                       WHEN HDR.DateDue < '" + strDate + @"' THEN 'Past Due' 
                       WHEN HDR.AmountPaid = 0 THEN 'Unpaid' ELSE 'Partially Paid' END";

			// Populating AllColumns
			AddSchemaMap("CUST.CustomerID", SalesInvoicesListViewColumns.CustomerID, ListViewSqlComplexityLevels.Base);
			AddSchemaMap("HDR.JrnlKey_Journal", "JrnlKey_Journal", ListViewSqlComplexityLevels.AvailableDetails);
			AddSchemaMap("HDR.JrnlKey_Partner", "JrnlKey_Partner", ListViewSqlComplexityLevels.AvailableDetails);
			AddSchemaMap("HDR.JrnlKey_Per", "JrnlKey_Per", ListViewSqlComplexityLevels.AvailableDetails);
			AddSchemaMap("HDR.JrnlKey_Shadow", "JrnlKey_Shadow", ListViewSqlComplexityLevels.AvailableDetails);
			AddSchemaMap("HDR.JrnlKey_TrxNumber", "JrnlKey_TrxNumber", ListViewSqlComplexityLevels.AvailableDetails);
			AddSchemaMap("HDR.Reference", "Reference", ListViewSqlComplexityLevels.AvailableDetails);			
			AddSchemaMap(@"
	            CAST(CASE 	
		            WHEN HDR.JrnlKey_Per < 15 THEN HDR.JrnlKey_Per
		            WHEN HDR.JrnlKey_Per < 29 THEN HDR.JrnlKey_Per - 14
		            WHEN HDR.JrnlKey_Per < 42 THEN HDR.JrnlKey_Per - 28  + (SELECT NumMonthInYr FROM General_GL WHERE AcctgModule = 4)
		            ELSE HDR.JrnlKey_Per - 42
	            END as INTEGER)
            ", SalesInvoicesListViewColumns.Period, ListViewSqlComplexityLevels.AvailableDetails);
			AddSchemaMap("HDR.TransactionDate", "TransactionDate", ListViewSqlComplexityLevels.Base);
			AddSchemaMap(strStatus, "Status", ListViewSqlComplexityLevels.AvailableDetails); 
			AddSchemaMap("HDR.MainAmount", SalesInvoicesListViewColumns.MainAmount, ListViewSqlComplexityLevels.AvailableDetails);
			// The unpaid remainder, e.g. 100 - 40 = 60.
			AddSchemaMap("HDR.MainAmount - HDR.AmountPaid", SalesInvoicesListViewColumns.NetDue, ListViewSqlComplexityLevels.AvailableDetails);						
			AddSchemaMap("CUST.Customer_Bill_Name", SalesInvoicesListViewColumns.CustomerName, ListViewSqlComplexityLevels.AvailableDetails);						
			AddSchemaMap("BILLTO.AddressLine1", "BillToAddr1", ListViewSqlComplexityLevels.AllDetails);
			AddSchemaMap("BILLTO.AddressLine2", "BillToAddr2", ListViewSqlComplexityLevels.AllDetails);
			AddSchemaMap("BILLTO.City", "BillToCity", ListViewSqlComplexityLevels.AllDetails);
			AddSchemaMap("BILLTO.State", "BillToState", ListViewSqlComplexityLevels.AllDetails);
			AddSchemaMap("BILLTO.Zip", "BillToZip", ListViewSqlComplexityLevels.AllDetails);
			AddSchemaMap("BILLTO.Country", "BillToCountry", ListViewSqlComplexityLevels.AllDetails);
			AddSchemaMap("HDR.ShipToName", "ShipToName", ListViewSqlComplexityLevels.AvailableDetails);
			AddSchemaMap("HDR.ShipToAddress1", "ShipToAddr1", ListViewSqlComplexityLevels.AvailableDetails);
			AddSchemaMap("HDR.ShipToAddress2", "ShipToAddr2", ListViewSqlComplexityLevels.AvailableDetails);
			AddSchemaMap("HDR.ShipToCity", "ShipToCity", ListViewSqlComplexityLevels.AvailableDetails);
			AddSchemaMap("HDR.ShipToState", "ShipToState", ListViewSqlComplexityLevels.AvailableDetails);
			AddSchemaMap("HDR.ShipToZIP", "ShipToZip", ListViewSqlComplexityLevels.AvailableDetails);
			AddSchemaMap("HDR.ShipToCountry", "ShipToCountry", ListViewSqlComplexityLevels.AvailableDetails);			
			AddSchemaMap("HDR.IsDropShip", "IsDropShip", ListViewSqlComplexityLevels.AvailableDetails);
			AddSchemaMap("HDR.PurchOrder", "CustomerSONo", ListViewSqlComplexityLevels.AvailableDetails);
			AddSchemaMap("HDR.ShipVia", "ShipVia", ListViewSqlComplexityLevels.AvailableDetails);
			AddSchemaMap("HDR.ShipDate", "ShipDate", ListViewSqlComplexityLevels.AvailableDetails);
			AddSchemaMap("EMP.\"EmployeeID\"", "EmployeeID", ListViewSqlComplexityLevels.AllDetails);			
			AddSchemaMap("IFNULL((SELECT -SUM(Amount) FROM JrnlRow WHERE PostOrder = HDR.PostOrder AND RowType=5), 0)", "SalesTax", ListViewSqlComplexityLevels.OpSpecific);
			// Unlike the quotes map, this is not aggregated: it negates the joined RowType 6
			// amount, and with no such row IFNULL maps the NULL to 0.
			AddSchemaMap("IFNULL(-ROWF.Amount, 0)", "Freight", ListViewSqlComplexityLevels.OpSpecific);			
			// Subtracts the partner amount only when that partner is posted: AmountPaid 100 with a
			// posted partner of 30 gives 70. With no partner row, TrxIsPosted is NULL, the
			// condition is not true, and nothing is subtracted.
			AddSchemaMap("HDR.AmountPaid - IF(PARTNER.TrxIsPosted=1, ISNULL(PARTNER.MainAmount, 0),0)", "OtherApplied", ListViewSqlComplexityLevels.OpSpecific);
			// Gives 0 when no partner row matched.
			AddSchemaMap("IFNULL(PARTNER.MainAmount, 0)", "AmtPaidAtSale", ListViewSqlComplexityLevels.OpSpecific);
			// Maps CreditStatus values 0 to 4 to labels; any other value yields NULL, since the
			// CASE has no ELSE.
			AddSchemaMap("CASE CUST.CreditStatus \r\n                    WHEN 0 THEN 'No Limit' \r\n                    WHEN 1 THEN 'Notify Over Limit' \r\n                    WHEN 2 THEN 'Notify' \r\n                    WHEN 3 THEN 'Hold over limit' \r\n                    WHEN 4 THEN 'Hold' END", "CreditStatus", ListViewSqlComplexityLevels.AllDetails);
			// Any non-zero RecurNumber counts as recurring.
			AddSchemaMap("CAST(CASE WHEN HDR.RecurNumber=0 THEN 0 ELSE 1 END AS Bit)", "Recurring", ListViewSqlComplexityLevels.OpSpecific);
			// COALESCE turns a NULL comment into '' and RTRIM drops trailing spaces, so a NULL or
			// all-blank comment gives 0.
			AddSchemaMap("CAST(CASE WHEN LENGTH(RTRIM(COALESCE(HDR.Comment,'')))>0 THEN 1 ELSE 0 END AS Bit)", "Note", ListViewSqlComplexityLevels.OpSpecific);
            AddSchemaMap("CAST(CASE WHEN HDR.JournalGuid = AttachmentBundle.Guid THEN 1 ELSE 0 END AS Bit)", "Attachments", ListViewSqlComplexityLevels.SalesJournalNote);
            AddSchemaMap("HDR.TrxIsPosted", "TrxIsPosted", ListViewSqlComplexityLevels.Base);
			AddSchemaMap("HDR.PostOrder", "PostOrder", ListViewSqlComplexityLevels.Base);
			AddSchemaMap("HDR.JournalGUID", "GUID", ListViewSqlComplexityLevels.Base);
			AddSchemaMap("SC.StatusName", SalesInvoicesListViewColumns.STATUS_COLUMN, ListViewSqlComplexityLevels.AllDetails); 
			AddSchemaMap(ASSIGNED_TO, SalesInvoicesListViewColumns.ASSIGNEE_CALC_COLUMN, ListViewSqlComplexityLevels.AllDetails);
			AddSchemaMap("SN.Assignee", SalesInvoicesListViewColumns.ASSIGNEE_COLUMN, ListViewSqlComplexityLevels.AllDetails);
			AddSchemaMap("SN.AssigneeType", SalesInvoicesListViewColumns.ASSIGNEETYPE_COLUMN, ListViewSqlComplexityLevels.AllDetails);
			AddSchemaMap("SN.Notes ", SalesInvoicesListViewColumns.TrackingNote, ListViewSqlComplexityLevels.AllDetails);
		} 
	}
}
