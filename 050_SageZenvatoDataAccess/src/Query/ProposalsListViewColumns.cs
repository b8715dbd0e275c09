/***********************************************************************
    Purpose:    Proposal list view mappings.
***********************************************************************/
using Sage.Zenvato.Common;
using Sage.Zenvato.DataTypes;

namespace Sage.Zenvato.DataAccess.Query
{
    /// <summary>
    /// Names used for proposal list columns and filters. Amount, ProposalNumber and Date resolve to
    /// the journal header field names MainAmount, Reference and TransactionDate. CustomerIDFilter
    /// is qualified with the CUST alias for use in filter conditions.
    /// </summary>
    public static class ProposalsListViewColumns
    {
        public static readonly string CustomerID = "CustomerID" ;
        public static readonly string CustomerName = "CustomerName" ;
        public static readonly string Amount = "MainAmount" ;
        public static readonly string ProposalNumber = "Reference" ;
        public static readonly string Date = "TransactionDate" ;
        public static readonly string CustomerIDFilter = "CUST.CustomerID";
        public static readonly string STATUS_COLUMN = "TrackingStatus";
        public static readonly string ASSIGNEE_CALC_COLUMN = "AssignedTo";
        public static readonly string ASSIGNEE_COLUMN = "Assignee";
        public static readonly string ASSIGNEETYPE_COLUMN = "AssigneeType";
        public static readonly string TrackingNote = "TrackingNote";
    }
}
