/*
 * Holds shared column-name strings for ticket list views. CustomerID and VendorID carry
 * table-alias prefixes (C. and VV.), while the rest are bare names. Code comparing these strings
 * must use the same form.
 */
namespace Sage.Zenvato.DataAccess.Query
{
    public static class TicketListViewColumns
    {
        public static readonly string CustomerID = "C.CustomerID";
        public static readonly string VendorID = "VV.VendorID";
        public static readonly string CustomerJobID = "CustomerJobID";
        public static readonly string Invoiced = "AppliedToInvoice";
        public static readonly string EmployeeVendorID = "EmployeeVendorID";
        public static readonly string ActivityItemID = "ActivityItemID";
        public static readonly string TicketNumber = "TicketNo";
        public static readonly string JobRecordNumber = "JobRecordNumber";
        public static readonly string PhaseRecordNumber = "PhaseRecordNumber";
        public static readonly string CostRecordNumber = "CostRecordNumber";
    }
}
