/*
 * Holds the alias strings for sales order list view columns; all but CustomerIDFilter are result
 * aliases, while CustomerIDFilter is the table-qualified column CUST.CustomerID.
 */
using Sage.Zenvato.Common;
using Sage.Zenvato.DataTypes;
using Sage.DALRONO.RALNONO.Framework.Common;

namespace Sage.Zenvato.DataAccess.Query
{
	#region ListView Constants
	public static class SalesOrderListViewColumns
	{
		public static readonly string CustomerID = "CustomerID"; 
		public static readonly string CustomerName = "CustomerName"; 
		public static readonly string ReferenceNum = "Reference"; 
		public static readonly string Date = "TransactionDate"; 
        public static readonly string STATUS_COLUMN = "TrackingStatus";
		public static readonly string ASSIGNEE_CALC_COLUMN = "AssignedTo";
		public static readonly string ASSIGNEE_COLUMN = "Assignee";
		public static readonly string ASSIGNEETYPE_COLUMN = "AssigneeType";
		public static readonly string TrackingNote = "TrackingNote";
		/// <summary>
		/// The value POSOisClosed differs from the field name, so search for the string when
		/// tracing this column.
		/// </summary>
		public static readonly string TransactionClosed= "POSOisClosed";
        public static readonly string CustomerIDFilter = "CUST.CustomerID";
	}
	#endregion
}
