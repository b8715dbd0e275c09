/*
 * Supplies the SQL pieces for the quotes list view. BuildSchemaMap registers each output column as
 * an expression tagged with a complexity level. FromField builds the FROM clause from the join
 * blocks whose threshold HighestSqlComplexityLevel reaches, and AddStandardFilters limits headers
 * to JrnlKey_Journal 12. Nearly every column is wrapped in MIN or MAX, because the ITEMROWS and
 * StatusNote joins can match several rows for one JrnlHdr row. The aliases HDR, CUST, ITEMROWS,
 * BILLTO, SN and ROWF tie each expression to the join block that defines it.
 */
using System;
using System.Text;
using Sage.Zenvato.Common;
using Sage.Zenvato.DataTypes;
using Sage.DALRONO.RALNONO.Framework.Common;

namespace Sage.Zenvato.DataAccess.Query
{
	public class ListViewQuotesMap : ListViewBaseMapper
	{
        /// <summary>
        /// Joins the assignee and its type with a pipe, so assignee X of type 1 gives 'X|1'; MIN
        /// keeps one value when several status notes match the header.
        /// </summary>
        string ASSIGNED_TO = string.Format("MIN((SN.Assignee + '|' + CAST(SN.AssigneeType as varchar(2))))");
		public ListViewQuotesMap() : base()
		{
			ViewName = "Quotes";
		}

		private const string FROM_BASE =
@"
                JrnlHdr HDR
                LEFT JOIN Customers CUST
                ON CUST.CustomerRecordNumber = HDR.CustVendId
            ";

		/// <summary>
		/// Virtual, so a derived mapper can swap the ITEMROWS join; FromField calls it right after
		/// FROM_BASE, and the ConvertedTo column reads the ITEMROWS alias it supplies.
		/// </summary>
		public virtual string GetRowsJoin()
		{
			return FROM_BASE_ROWS;
		}

		const string FROM_BASE_ROWS =
@"
                LEFT JOIN JrnlRow ITEMROWS ON ITEMROWS.PostOrder = HDR.PostOrder AND ITEMROWS.LinkToAnotherTrx > 0";


		/// <summary>
		/// BILLTO matches only address type 0 of the header's customer; the BillTo columns tagged
		/// AllDetails read from it.
		/// </summary>
		private const string FROM_JOIN =
@"
                LEFT JOIN Employee EMP
                ON EMP.EmpRecordNumber = HDR.EmpRecordNumber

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

		/// <summary>
		/// Values below 15 pass through, 15 to 28 subtract 14 (20 gives 6), and 29 to 41 subtract
		/// 28 and add NumMonthInYr from the General_GL row with AcctgModule 4 (30 with 12 months
		/// gives 14). Values of 42 and up subtract 42 (45 gives 3).
		/// </summary>
		protected const string PERIOD_EXPRESSION =
		@"
	            CAST(CASE 	
		            WHEN HDR.JrnlKey_Per < 15 THEN HDR.JrnlKey_Per
		            WHEN HDR.JrnlKey_Per < 29 THEN HDR.JrnlKey_Per - 14
		            WHEN HDR.JrnlKey_Per < 42 THEN HDR.JrnlKey_Per - 28  + (SELECT NumMonthInYr FROM General_GL WHERE AcctgModule = 4)
		            ELSE HDR.JrnlKey_Per - 42
	            END as INTEGER)
            ";

		/// <summary>
		/// A correlated subquery, so it needs no join in FromField: it sums the header's RowType 5
		/// amounts and negates the total, so rows of -3.50 and -1.50 give 5.00. With no such rows
		/// SUM is NULL and IFNULL turns it into 0.
		/// </summary>
		protected const string SALESTAX_EXPRESSION =
			"IFNULL((SELECT -SUM(Amount) FROM JrnlRow WHERE PostOrder = HDR.PostOrder AND RowType=5), 0)"
		;
		public override string FromField
		{
			get
			{
				StringBuilder sb = new StringBuilder();
				// Each block is appended when the level compares at or above its threshold, always
				// in this order; FROM_BASE must come first because every later join refers to HDR.
				if (HighestSqlComplexityLevel >= ListViewSqlComplexityLevels.AvailableDetails)
				{
					sb.Append(FROM_BASE);
                    sb.Append(GetRowsJoin());
                }

                if (HighestSqlComplexityLevel >= ListViewSqlComplexityLevels.SalesJournalNote)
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
			filter.Add(new ListViewQueryFilterSettings("HDR.JrnlKey_Journal", "=12"));
		}

		protected override void BuildSchemaMap()
		{
			//Populating AllColumns
			AddSchemaMap("MIN(CUST.CustomerID)", QuoteListViewColumns.CustomerID, ListViewSqlComplexityLevels.Base);
			AddSchemaMap("MIN(HDR.JrnlKey_Journal)", "JrnlKey_Journal", ListViewSqlComplexityLevels.AvailableDetails);
			AddSchemaMap("MIN(HDR.JrnlKey_Partner)", "JrnlKey_Partner", ListViewSqlComplexityLevels.AvailableDetails);
			AddSchemaMap("MIN(HDR.JrnlKey_Per)", "JrnlKey_Per", ListViewSqlComplexityLevels.AvailableDetails);
			AddSchemaMap("MIN(HDR.JrnlKey_Shadow)", "JrnlKey_Shadow", ListViewSqlComplexityLevels.AvailableDetails);
			AddSchemaMap("MIN(HDR.JrnlKey_TrxNumber)", "JrnlKey_TrxNumber", ListViewSqlComplexityLevels.AvailableDetails);
			AddSchemaMap(PERIOD_EXPRESSION, "Period", ListViewSqlComplexityLevels.AvailableDetails, true);
			AddSchemaMap("MIN(HDR.TransactionDate)", "TransactionDate", ListViewSqlComplexityLevels.Base);
			AddSchemaMap("MIN(HDR.Reference)", "Reference", ListViewSqlComplexityLevels.AvailableDetails);
			AddSchemaMap("MIN(HDR.MainAmount)", QuoteListViewColumns.MainAmount, ListViewSqlComplexityLevels.AvailableDetails);
			AddSchemaMap("MIN(CUST.Customer_Bill_Name)", QuoteListViewColumns.CustomerName, ListViewSqlComplexityLevels.AvailableDetails);								
			// Each linked row is labelled from LinkJournalRowEx (9 to 12, 27, 28, otherwise
			// empty), and MAX keeps the greatest string. A quote linked to both an invoice and an
			// order therefore shows 'Sales Order', and any Sales label outranks 'Proposal'. An
			// unmatched left join gives NULLs, which fall to ELSE and yield ''.
			AddSchemaMap("MAX( CASE WHEN ITEMROWS.LinkToAnotherTrx = 0 THEN ''\r\n                                                            WHEN ITEMROWS.LinkJournalRowEx >= 9 AND ITEMROWS.LinkJournalRowEx <= 12 THEN 'Sales Invoice' \r\n                                                            WHEN ITEMROWS.LinkJournalRowEx = 27 THEN 'Sales Order' \r\n                                                            WHEN ITEMROWS.LinkJournalRowEx = 28 THEN 'Proposal'\r\n                                                            ELSE '' \r\n                                                      END )", "ConvertedTo", ListViewSqlComplexityLevels.AvailableDetails);		
			AddSchemaMap("MIN(BILLTO.AddressLine1)", "BillToAddr1", ListViewSqlComplexityLevels.AllDetails);
			AddSchemaMap("MIN(BILLTO.AddressLine2)", "BillToAddr2", ListViewSqlComplexityLevels.AllDetails);
			AddSchemaMap("MIN(BILLTO.City)", "BillToCity", ListViewSqlComplexityLevels.AllDetails);
			AddSchemaMap("MIN(BILLTO.State)", "BillToState", ListViewSqlComplexityLevels.AllDetails);
			AddSchemaMap("MIN(BILLTO.Zip)", "BillToZip", ListViewSqlComplexityLevels.AllDetails);
			AddSchemaMap("MIN(BILLTO.Country)", "BillToCountry", ListViewSqlComplexityLevels.AllDetails);
			AddSchemaMap("MIN(HDR.ShipToName)", "ShipToName", ListViewSqlComplexityLevels.AvailableDetails);
			AddSchemaMap("MIN(HDR.ShipToAddress1)", "ShipToAddr1", ListViewSqlComplexityLevels.AvailableDetails);
			AddSchemaMap("MIN(HDR.ShipToAddress2)", "ShipToAddr2", ListViewSqlComplexityLevels.AvailableDetails);
			AddSchemaMap("MIN(HDR.ShipToCity)", "ShipToCity", ListViewSqlComplexityLevels.AvailableDetails);
			AddSchemaMap("MIN(HDR.ShipToState)", "ShipToState", ListViewSqlComplexityLevels.AvailableDetails);
			AddSchemaMap("MIN(HDR.ShipToZIP)", "ShipToZip", ListViewSqlComplexityLevels.AvailableDetails);
			AddSchemaMap("MIN(HDR.ShipToCountry)", "ShipToCountry", ListViewSqlComplexityLevels.AvailableDetails);
			AddSchemaMap("MIN(HDR.GoodThruDate)", "GoodThruDate", ListViewSqlComplexityLevels.AvailableDetails);
			AddSchemaMap("MIN(HDR.IsDropShip)", "IsDropShip", ListViewSqlComplexityLevels.AvailableDetails);
			AddSchemaMap("MIN(HDR.PurchOrder)", "CustomerPO", ListViewSqlComplexityLevels.AvailableDetails);
			AddSchemaMap("MIN(HDR.ShipVia)", "ShipVia", ListViewSqlComplexityLevels.AvailableDetails);
			AddSchemaMap("MIN(EMP.EmployeeID)", "EmployeeID", ListViewSqlComplexityLevels.AllDetails);				
			AddSchemaMap(SALESTAX_EXPRESSION, "SalesTax", ListViewSqlComplexityLevels.OpSpecific);
			// MAX takes the largest RowType 6 amount before negating it, so -10.00 becomes 10.00;
			// with no freight row the value is NULL and IFNULL gives 0.
			AddSchemaMap("IFNULL(-MAX(ROWF.Amount), 0)", "Freight", ListViewSqlComplexityLevels.OpSpecific);
			AddSchemaMap("MIN(HDR.TrxIsPosted)", "IsPosted", ListViewSqlComplexityLevels.Base);
			AddSchemaMap("HDR.PostOrder", "PostOrder", ListViewSqlComplexityLevels.Base, true);
			AddSchemaMap("HDR.JournalGUID", "GUID", ListViewSqlComplexityLevels.Base, true);
			AddSchemaMap("MIN(SC.StatusName)", QuoteListViewColumns.STATUS_COLUMN, ListViewSqlComplexityLevels.AllDetails); 
			AddSchemaMap(ASSIGNED_TO, QuoteListViewColumns.ASSIGNEE_CALC_COLUMN, ListViewSqlComplexityLevels.AllDetails);
			AddSchemaMap("MIN(SN.Assignee)", QuoteListViewColumns.ASSIGNEE_COLUMN, ListViewSqlComplexityLevels.AllDetails);
			AddSchemaMap("MIN(SN.AssigneeType)", QuoteListViewColumns.ASSIGNEETYPE_COLUMN, ListViewSqlComplexityLevels.AllDetails);
			AddSchemaMap("MIN(SN.Notes) ", QuoteListViewColumns.TrackingNote, ListViewSqlComplexityLevels.AllDetails);
			// Gives 1 when the AttachmentBundle join matched this header's GUID; an unmatched left
			// join leaves Guid NULL, the comparison is not true, and the CASE yields 0.
			AddSchemaMap("MIN(CAST(CASE WHEN HDR.JournalGuid = AttachmentBundle.Guid THEN 1 ELSE 0 END AS Bit))", "Attachments", ListViewSqlComplexityLevels.SalesJournalNote);
		}		
	}
}
