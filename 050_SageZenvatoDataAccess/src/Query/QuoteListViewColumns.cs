/*
 * Holds the quotes list view's column names as shared constants: output names such as CustomerID
 * and MainAmount, plus the alias-qualified filter fields CUST.CustomerID, HDR.TransactionDate and
 * HDR.TrxIsPosted, which resolve only in a query that joins JrnlHdr as HDR and Customers as CUST.
 */
using Sage.Zenvato.Common;

namespace Sage.Zenvato.DataAccess.Query
{
    public static class QuoteListViewColumns
    {
        public static readonly string CustomerID = "CustomerID";
        public static readonly string CustomerName = "CustomerName";
        public static readonly string CustomerIDFilter = "CUST.CustomerID";
        public static readonly string TransactionDateFilterFieldName = "HDR.TransactionDate";
        public static readonly string TransactionIsPostedFilterFieldName = "HDR.TrxIsPosted";
        public static readonly string MainAmount = "MainAmount";
        public static readonly string STATUS_COLUMN = "TrackingStatus";
        public static readonly string ASSIGNEE_CALC_COLUMN = "AssignedTo";
        public static readonly string ASSIGNEE_COLUMN = "Assignee";
        public static readonly string ASSIGNEETYPE_COLUMN = "AssigneeType";
        public static readonly string TrackingNote = "TrackingNote";
    }
}
