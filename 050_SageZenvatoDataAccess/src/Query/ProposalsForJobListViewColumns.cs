/*
 * Holds the string names used when querying a proposals-with-job list view: result column names,
 * the table-qualified fields used for filtering, and the tracking column names.
 */
using System;
using Sage.Zenvato.Common;
using Sage.Zenvato.DataTypes;

namespace Sage.Zenvato.DataAccess.Query
{
    /// <summary>
    /// String constants to use when querying the Proposals With Job List View.
    /// The string constants are for a subset of the required fields to query
    /// for in the Proposal in the Common.ChangeableDataSet
    /// </summary>
    public static class ProposalsForJobListViewColumns
    {
        /// <summary>
        /// From here down to GUID, the values match the column aliases that the sales order and
        /// invoice mappers register, such as "JrnlKey_Per", "BillToAddr1" and "GUID".
        /// </summary>
        public static readonly String JrnlKey_Journal = "JrnlKey_Journal";
        public static readonly String JrnlKey_Partner = "JrnlKey_Partner";
        public static readonly String JrnlKey_Per = "JrnlKey_Per";
        public static readonly String JrnlKey_Shadow = "JrnlKey_Shadow";
        public static readonly String JrnlKey_TrxNumber = "JrnlKey_TrxNumber";
        public static readonly String CustomerID = "CustomerID";
        public static readonly String CustomerName = "CustomerName";
        public static readonly String Period = "Period";
        public static readonly String MainAmount = "MainAmount";
        public static readonly String JobTotal = "JobTotal";
        public static readonly String TransactionDate = "TransactionDate";
        public static readonly String Reference = "Reference";
        public static readonly String BillToAddr1 = "BillToAddr1";
        public static readonly String BillToAddr2 = "BillToAddr2";
        public static readonly String BillToCity = "BillToCity";
        public static readonly String BillToState = "BillToState";
        public static readonly String BillToZip = "BillToZip";
        public static readonly String BillToCountry = "BillToCountry";
        public static readonly String ShipToAddr1 = "ShipToAddr1";
        public static readonly String ShipToAddr2 = "ShipToAddr2";
        public static readonly String ShipToCity = "ShipToCity";
        public static readonly String ShipToState = "ShipToState";
        public static readonly String ShipToZip = "ShipToZip";
        public static readonly String ShipToCountry = "ShipToCountry";
        public static readonly String AcceptProposal = "AcceptProposal";
        public static readonly String Terms = "Terms";
        public static readonly String ShipByDate = "ShipByDate";
        public static readonly String POSOIsOpen = "POSOIsOpen";
        public static readonly String IsDropShip = "IsDropShip";
        public static readonly String CustomerPO = "CustomerPO";
        public static readonly String ShipVia = "ShipVia";
        public static readonly String EmployeeID = "EmployeeID";
        public static readonly String TrxIsPosted = "TrxIsPosted";
        public static readonly String PostOrder = "PostOrder";
        public static readonly String GUID = "GUID";

        /// <summary>
        /// These carry a table alias prefix (ROWS or HDR) because they name query fields for filter
        /// conditions, not result columns.
        /// </summary>
        public static readonly String JobRecordNumber = "ROWS.JobRecordNumber";
        public static readonly String PhaseRecordNumber = "ROWS.PhaseRecordNumber";
        public static readonly String CostCodeRecordNumber = "ROWS.CostRecordNumber";

        public static readonly String TransactionDateFilterFieldName = "HDR.TransactionDate";
        public static readonly String TransactionIsPostedFilterFieldName = "HDR.TrxIsPosted";
        // Tracking status and assignee
        public static readonly String STATUS_COLUMN = "TrackingStatus";
        /// <summary>
        /// These hold the same text as the tracking constants of SalesOrdersForJobListViewColumns,
        /// such as "TrackingStatus" and "AssignedTo".
        /// </summary>
        public static readonly String ASSIGNEE_CALC_COLUMN = "AssignedTo";
        public static readonly String ASSIGNEE_COLUMN = "Assignee";
        public static readonly String ASSIGNEETYPE_COLUMN = "AssigneeType";
        public static readonly String TrackingNote = "TrackingNote";
    }
}
