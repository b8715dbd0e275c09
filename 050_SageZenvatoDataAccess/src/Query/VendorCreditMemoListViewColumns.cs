/*
 * Holds named column keys for the vendor credit memo list view as static readonly strings, so maps
 * and callers share one spelling. Each entry is a bare result column name, except VendorIdFilter.
 */
using System;
using System.Collections.Generic;

namespace Sage.Zenvato.DataAccess.Query
{
    public static class VendorCreditMemoListViewColumns
    {
        #region Vendor Credit Memo Specific List View Columns

        public static readonly String STATUS_COLUMN = "TrackingStatus";
        public static readonly String ASSIGNEE_CALC_COLUMN = "AssignedTo";
        public static readonly String TrackingNote = "TrackingNote";
        public static readonly String ASSIGNEE_COLUMN = "Assignee";
        public static readonly String ASSIGNEETYPE_COLUMN = "AssigneeType";
        public static readonly String NetCreditDueColumn = "NetCreditDue";
        public static readonly String CreditTotal = "CreditTotal";
        public static readonly String VendorID = "VendorID";
        /// <summary>
        /// Unlike the other entries, this one is qualified with the VEND table alias, so it names a
        /// source column rather than a result column.
        /// </summary>
        public static readonly String VendorIdFilter = "VEND.VendorID";
        public static readonly String Reference = "Reference";
        public static readonly String Period = "Period";
        public static readonly String Status = "Status";
        public static readonly String TransactionDate = "TransactionDate";
        #endregion
    }
}
