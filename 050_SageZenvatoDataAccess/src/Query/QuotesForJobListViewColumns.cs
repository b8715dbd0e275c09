using Sage.Zenvato.Common;
using Sage.DALRONO.RALNONO.Framework.Common;

namespace Sage.Zenvato.DataAccess.Query
{
    /// <summary>
    /// These are the column names for the quotes-for-job list view. The ROWS. and HDR. entries are
    /// raw field names used in filters, not output column names.
    /// </summary>
    public static class QuotesForJobListViewColumns
    {
        /// <summary>
        /// Representation for the CustomerID column
        /// </summary>
        public static readonly string CustomerID = "CustomerID";

        /// <summary>
        /// Representation of the JobTotal fulfillment column
        /// </summary>
        public static readonly string JobTotal = "JobTotal";

        /// <summary>
        /// Representation for the JrnlKey_Journal column
        /// </summary>
        public static readonly string JrnlKey_Journal = "JrnlKey_Journal";

        /// <summary>
        /// Representation for the JrnlKey_Partner column
        /// </summary>
        public static readonly string JrnlKey_Partner = "JrnlKey_Partner";

        /// <summary>
        /// Representation for the JrnlKey_Per column
        /// </summary>
        public static readonly string JrnlKey_Per = "JrnlKey_Per";

        /// <summary>
        /// Representation for the JrnlKey_Shadow column
        /// </summary>
        public static readonly string JrnlKey_Shadow = "JrnlKey_Shadow";

        /// <summary>
        /// Representation for the JrnlKey_TrxNumber column
        /// </summary>
        public static readonly string JrnlKey_TrxNumber = "JrnlKey_TrxNumber";
        
        /// <summary>
        /// Representation for the Period column
        /// </summary>
        public static readonly string Period = "Period";

        /// <summary>
        /// Representation for the Date column
        /// </summary>
        public static readonly string TransactionDate = "TransactionDate";

        /// <summary>
        /// Representation for the Reference column
        /// </summary>
        public static readonly string Reference = "Reference";
        
        /// <summary>
        /// Representation for the Main Amount column
        /// </summary>
        public static readonly string MainAmount = "MainAmount";

        /// <summary>
        /// Representation for the Customer Name column
        /// </summary>
        public static readonly string CustomerName = "CustomerName";

        /// <summary>
        /// Representation for first billing address
        /// </summary>
        public static readonly string BillToAddr1 = "BillToAddr1";

        /// <summary>
        /// Representation for second billing address
        /// </summary>
        public static readonly string BillToAddr2 = "BillToAddr2";

        /// <summary>
        /// Representation for billing city
        /// </summary>
        public static readonly string BillToCity = "BillToCity";

        /// <summary>
        /// Representation for billing state
        /// </summary>
        public static readonly string BillToState = "BillToState";

        /// <summary>
        /// Representation for billing zip
        /// </summary>
        public static readonly string BillToZip = "BillToZip";

        /// <summary>
        /// Representation for billing country
        /// </summary>
        public static readonly string BillToCountry = "BillToCountry";

        /// <summary>
        /// Representation for first shipping address line
        /// </summary>
        public static readonly string ShipToAddr1 = "ShipToAddr1";

        /// <summary>
        /// Representation for second shipping address line
        /// </summary>
        public static readonly string ShipToAddr2 = "ShipToAddr2";

        /// <summary>
        /// Representation for shipping address city
        /// </summary>
        public static readonly string ShipToCity = "ShipToCity";

        /// <summary>
        /// Representation for shipping address state
        /// </summary>
        public static readonly string ShipToState = "ShipToState";

        /// <summary>
        /// Representation for shipping address zip
        /// </summary>
        public static readonly string ShipToZip = "ShipToZip";

        /// <summary>
        /// Representation for shipping address country
        /// </summary>
        public static readonly string ShipToCountry = "ShipToCountry";

        /// <summary>
        /// Representation of whether drop shipped or not
        /// </summary>
        public static readonly string IsDropShip = "IsDropShip";

        /// <summary>
        /// Representation of the customer po column
        /// </summary>
        public static readonly string CustomerPO = "CustomerPO";

        /// <summary>
        /// Representation of the expiration date column
        /// </summary>
        public static readonly string GoodThruDate = "GoodThruDate";

        /// <summary>
        /// Representation of the ship via column
        /// </summary>
        public static readonly string ShipVia = "ShipVia";

        /// <summary>
        /// Representation of the EmployeeID column
        /// </summary>
        public static readonly string EmployeeID = "EmployeeID";

        /// <summary>
        /// Representation for the IsPosted column
        /// </summary>
        public static readonly string IsPosted = "IsPosted";

        /// <summary>
        /// Representation for the Post Order column
        /// </summary>
        public static readonly string PostOrder = "PostOrder";

        /// <summary>
        /// Representation for the GUID column
        /// </summary>
        public static readonly string GUID = "GUID";

        /// <summary>
        /// Job Record number
        /// </summary>
        public static readonly string JobRecordNumber = "ROWS.JobRecordNumber";

        /// <summary>
        /// Phase Record number
        /// </summary>
        public static readonly string PhaseRecordNumber = "ROWS.PhaseRecordNumber";

        /// <summary>
        /// CostCode Record number
        /// </summary>
        public static readonly string CostCodeRecordNumber = "ROWS.CostRecordNumber";

        /// <summary>
        /// Field name when filtering on date
        /// </summary>
        public static readonly string TransactionDateFilterFieldName = "HDR.TransactionDate";

        /// <summary>
        /// Field name when filtering on IsPosted
        /// </summary>
        public static readonly string TransactionIsPostedFilterFieldName = "HDR.TrxIsPosted";

        /// <summary>
        /// The tracking column names are the same strings that PurchaseOrdersForJobListViewColumns
        /// uses.
        /// </summary>
        public static readonly string STATUS_COLUMN = "TrackingStatus";
        public static readonly string ASSIGNEE_CALC_COLUMN = "AssignedTo";
        public static readonly string ASSIGNEE_COLUMN = "Assignee";
        public static readonly string ASSIGNEETYPE_COLUMN = "AssigneeType";
        public static readonly string TrackingNote = "TrackingNote";
    }
}
