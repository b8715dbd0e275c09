/*
 * Defines the list-view query pieces for sales orders: the SQL FROM clause, a fixed filter and the
 * column map. FromField builds the FROM text one layer at a time, adding each join block once
 * HighestSqlComplexityLevel reaches that block's threshold. BuildSchemaMap tags each column with
 * the level its table alias needs. For example, the BILLTO columns use level 2, and the BILLTO
 * join is only appended at level 2 or above. A column and the join that supplies its alias must
 * therefore be changed together.
 */
using System;
using System.Linq;
using System.Text;
using Sage.Zenvato.Common;
using Sage.Zenvato.DataTypes;
using Sage.DALRONO.RALNONO.Framework.Common;
using System.Runtime.CompilerServices;

namespace Sage.Zenvato.DataAccess.Query
{
	public class ListViewSalesOrdersMap : ListViewBaseMapper
	{
		/// <summary>
		/// Base source, appended at every level from -1 up: the journal header joined to its
		/// customer, which supplies the HDR and CUST aliases that most columns use.
		/// </summary>
		private const string FROM_BASE = @"
                JrnlHdr HDR
                LEFT JOIN Customers CUST
                ON CUST.CustomerRecordNumber = HDR.CustVendId
            ";

		private const string FROM_JOIN = @"
                LEFT JOIN Employee EMP
                ON EMP.EmpRecordNumber = HDR.EmpRecordNumber

                LEFT JOIN ADDRESS BILLTO
                On HDR.CustVendId = BILLTO.CustomerRecordNumber AND BILLTO.AddressTypeNumber = 0
            ";

		private const string FROM_TRACKING = @"
            LEFT JOIN StatusNote SN ON HDR.PostOrder = SN.PostOrder
            LEFT JOIN StatusCode SC ON SC.RecordNumber = SN.StatusId
            ";

		/// <summary>
		/// Left-joins the journal rows with RowType 6 that belong to the same PostOrder. Only the
		/// level-3 Freight column reads ROWF.
		/// </summary>
		private const string FROM_COMPLEX = @"
				LEFT JOIN JrnlRow ROWF
				ON ROWF.PostOrder = HDR.PostOrder AND ROWF.RowType = 6 	
            ";

		private const string FROM_ATTACHMENTS = @"
                LEFT JOIN AttachmentBundle
                ON HDR.JournalGUID = AttachmentBundle.Guid
            ";

		/// <summary>
		/// string.Format has no arguments here, so the text passes through unchanged. The SQL joins
		/// the assignee and its type with a pipe; an assignee A with type 3 gives 'A|3'.
		/// </summary>
		private string ASSIGNED_TO = string.Format("(SN.Assignee + '|' + CAST(SN.AssigneeType as varchar(2)))");


		public ListViewSalesOrdersMap()
			: base()
		{
			this.ViewName = "SalesOrder";
		}

		/// <summary>
		/// The blocks accumulate rather than replace one another. At level 2 the text is FROM_BASE
		/// + FROM_ATTACHMENTS + FROM_JOIN + FROM_TRACKING, and at level 3 FROM_COMPLEX is added
		/// after those.
		/// </summary>
		public override string FromField
		{
			get
			{
				var fields = new StringBuilder();
				if (HighestSqlComplexityLevel >= -1)
					fields.Append(FROM_BASE);

				// The attachment join is needed by the level-1 Attachments column.
				if (HighestSqlComplexityLevel >= 1)
					fields.Append(FROM_ATTACHMENTS);

				// FROM_TRACKING must follow FROM_JOIN's position, and SC depends on SN being
				// joined before it. Together they supply EMP, BILLTO, SN and SC for the level-2
				// columns.
				if (HighestSqlComplexityLevel >= 2)
				{
					fields.Append(FROM_JOIN);
					fields.Append(FROM_TRACKING);
				}

				if (HighestSqlComplexityLevel >= 3)
					fields.Append(FROM_COMPLEX);

				return fields.ToString();
			}
		}
		/// <summary>
		/// Every query from this map is limited to header rows whose JournalEx equals 19.
		/// </summary>
		public override void AddStandardFilters(ListViewQueryFilterContainer filter)
		{
			filter.Add(new ListViewQueryFilterSettings("HDR.JournalEx", "=19"));
		}

		/// <summary>
		/// The third argument is the complexity level for each column. For the Period expression,
		/// JrnlKey_Per 5 stays 5, 20 becomes 6, 45 becomes 3, and 30 becomes 2 plus NumMonthInYr
		/// from General_GL.
		/// </summary>
		protected override void BuildSchemaMap()
		{
			AddSchemaMap("HDR.JrnlKey_Journal", "JrnlKey_Journal", 0);
			AddSchemaMap("HDR.JrnlKey_Partner", "JrnlKey_Partner", 0);
			AddSchemaMap("HDR.JrnlKey_Per", "JrnlKey_Per", 0);
			AddSchemaMap("HDR.JrnlKey_Shadow", "JrnlKey_Shadow", 0);
			AddSchemaMap("HDR.JrnlKey_TrxNumber", "JrnlKey_TrxNumber", 0);

			AddSchemaMap("CUST.CustomerID", SalesOrderListViewColumns.CustomerID, -1);

			// Get the period for the open journal entry.
			this.AddSchemaMap(@"
	            CAST(CASE 	
		            WHEN HDR.JrnlKey_Per < 15 THEN HDR.JrnlKey_Per
		            WHEN HDR.JrnlKey_Per < 29 THEN HDR.JrnlKey_Per - 14
		            WHEN HDR.JrnlKey_Per < 42 THEN HDR.JrnlKey_Per - 28  + (SELECT NumMonthInYr FROM General_GL WHERE AcctgModule = 4)
		            ELSE HDR.JrnlKey_Per - 42
	            END as INTEGER)
            ", "Period", 0);

			this.AddSchemaMap("HDR.TransactionDate", "TransactionDate", -1);
			this.AddSchemaMap("HDR.Reference", SalesOrderListViewColumns.ReferenceNum, 0);
			this.AddSchemaMap("HDR.MainAmount", "MainAmount", 0);
			this.AddSchemaMap("CUST.Customer_Bill_Name", SalesOrderListViewColumns.CustomerName, 0);

			this.AddSchemaMap("BILLTO.AddressLine1", "BillToAddr1", 2);
			this.AddSchemaMap("BILLTO.AddressLine2", "BillToAddr2", 2);
			this.AddSchemaMap("BILLTO.City", "BillToCity", 2);
			this.AddSchemaMap("BILLTO.State", "BillToState", 2);
			this.AddSchemaMap("BILLTO.Zip", "BillToZip", 2);
			this.AddSchemaMap("BILLTO.Country", "BillToCountry", 2);

			this.AddSchemaMap("HDR.ShipToName", "ShipToName", 0);
			this.AddSchemaMap("HDR.ShipToAddress1", "ShipToAddr1", 0);
			this.AddSchemaMap("HDR.ShipToAddress2", "ShipToAddr2", 0);
			this.AddSchemaMap("HDR.ShipToCity", "ShipToCity", 0);
			this.AddSchemaMap("HDR.ShipToState", "ShipToState", 0);
			this.AddSchemaMap("HDR.ShipToZIP", "ShipToZip", 0);
			this.AddSchemaMap("HDR.ShipToCountry", "ShipToCountry", 0);

			this.AddSchemaMap("HDR.ShipByDate", "ShipByDate", 0);

			// Converts POSOisClosed to a bit: 1 for closed, and 0 for any other value, including
			// NULL.
			this.AddSchemaMap("(IF(HDR.POSOisClosed = 1, cast(1 as bit), cast(0 as bit)))", SalesOrderListViewColumns.TransactionClosed, 0);
			this.AddSchemaMap("HDR.IsDropShip", "IsDropShip", 0);
			this.AddSchemaMap("HDR.CustomerInvoiceNo", "CustomerPO", 0);
			this.AddSchemaMap("HDR.ShipVia", "ShipVia", 0);

			this.AddSchemaMap("EMP.\"EmployeeID\"", "EmployeeID", 2);
			// Negates the sum of the order's RowType 5 amounts. Rows of -3 and -2 give 5, and an
			// order with no such rows gives 0 through IFNULL.
			this.AddSchemaMap("IFNULL((SELECT -SUM(Amount) FROM JrnlRow WHERE PostOrder = HDR.PostOrder AND RowType=5), 0)", "SalesTax", 3);
			// Negated freight row amount. When the left join finds no RowType 6 row, ROWF.Amount
			// is NULL and the column reads 0.
			this.AddSchemaMap("IFNULL(-ROWF.Amount, 0)", "Freight", 3);

			// These level -1 key columns are always mapped.
			this.AddSchemaMap("HDR.TrxIsPosted", "IsPosted", -1);
			this.AddSchemaMap("HDR.PostOrder", "PostOrder", -1);
			this.AddSchemaMap("HDR.JournalGUID", "GUID", -1);
			this.AddSchemaMap("SC.StatusName", SalesOrderListViewColumns.STATUS_COLUMN, 2);
			this.AddSchemaMap(ASSIGNED_TO, SalesOrderListViewColumns.ASSIGNEE_CALC_COLUMN, 2);
			this.AddSchemaMap("SN.Assignee", SalesOrderListViewColumns.ASSIGNEE_COLUMN, 2);
			this.AddSchemaMap("SN.AssigneeType", SalesOrderListViewColumns.ASSIGNEETYPE_COLUMN, 2);
			this.AddSchemaMap("SN.Notes ", SalesOrderListViewColumns.TrackingNote, 2);

			// When no bundle matches, AttachmentBundle.Guid is NULL, the equality is not true, and
			// the flag falls to 0.
			this.AddSchemaMap("CAST(CASE WHEN HDR.JournalGuid = AttachmentBundle.Guid THEN 1 ELSE 0 END AS Bit)", "Attachments", 1);
		}


	}
}
