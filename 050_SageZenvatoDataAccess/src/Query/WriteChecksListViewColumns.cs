/*
 * Holds string names for tracking, assignee and vendor ID columns; VendorIdFilter is qualified
 * with the VEND alias while VendorId is the bare column name.
 */
namespace Sage.Zenvato.DataAccess.Query
{
    public static class WriteChecksListViewColumns
    {
        
        public static readonly string TRACKING_STATUS

        = "TrackingStatus";

        public static readonly string ASSIGNED_TO

            = "AssignedTo";
        public static readonly string TRACKING_NOTE

            = "TrackingNote";
        public static readonly string ASSIGNEE

            = "Assignee";

        public static readonly string ASSIGNEE_TYPE

            = "AssigneeType";

        
        public static readonly string VendorIdFilter = "VEND.VendorID";
        public static readonly string VendorId = "VendorID";
    }
}
