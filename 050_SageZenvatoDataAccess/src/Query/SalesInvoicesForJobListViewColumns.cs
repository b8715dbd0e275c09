using System;

using Sage.Zenvato.Common;

namespace Sage.Zenvato.DataAccess.Query
{
    /// <summary>
	/// SalesInvoicesForJobListViewColumns fields
	/// </summary>
    public static class SalesInvoicesForJobListViewColumns
    {
        /// <summary>
        /// Customer ID
        /// </summary>
        public static readonly string CustomerID = "CustomerID";

        /// <summary>
        /// Customer Name
        /// </summary>
        public static readonly string CustomerName = "CustomerName";

        /// <summary>
        /// Status
        /// </summary>
        public static readonly string Status = "Status";

        /// <summary>
        /// Period
        /// </summary>
        public static readonly string Period = "Period";

        /// <summary>
        /// Date
        /// </summary>
        public static readonly string Date = "TransactionDate";

        /// <summary>
        /// Invoice Total
        /// </summary>
        public static readonly string MainAmount = "MainAmount";

        /// <summary>
        /// Job Total
        /// </summary>
        public static readonly string JobTotal = "JobTotal";

        /// <summary>
        /// Net Due
        /// </summary>
        public static readonly string NetDue = "NetDue";

        // filter specific
        /// <summary>
        /// Job Record Number for filter
        /// </summary>
        public static readonly string JobRecordNumber = "ROWS.JobRecordNumber";

        /// <summary>
        /// Phase Record Number for filter
        /// </summary>
        public static readonly string PhaseRecordNumber = "ROWS.PhaseRecordNumber";

        /// <summary>
        /// Cost Code Record Number for filter
        /// </summary>
        public static readonly string CostCodeRecordNumber = "ROWS.CostRecordNumber";

        /// <summary>
        /// Transactin Date filter
        /// </summary>
        public static readonly string TransactionDateFilterFieldName = "HDR.TransactionDate";

        /// <summary>
        /// Transaction Is Posted filter
        /// </summary>
        public static readonly string TransactionIsPostedFilterFieldName = "HDR.TrxIsPosted";

        /// <summary>
        /// Status column
        /// </summary>
        public static readonly String STATUS_COLUMN = "TrackingStatus";
        /// <summary>
        /// Assignee column
        /// </summary>
        public static readonly String ASSIGNEE_CALC_COLUMN = "AssignedTo";
        /// <summary>
        /// Activity Note columnm
        /// </summary>
        public static readonly String TrackingNote = "TrackingNote";
        /// <summary>
        /// Assignee filter
        /// </summary>
        public static readonly String ASSIGNEE_COLUMN = "Assignee";
        /// <summary>
        /// Assignee Type Filter
        /// </summary>
        public static readonly String ASSIGNEETYPE_COLUMN = "AssigneeType";
    }
}
