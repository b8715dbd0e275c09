/*
 * Holds the name strings used by the payroll-entries-for-job list view and its filters. The first
 * group are the list view column names that ListViewPayrollEntriesForJobMap maps its expressions
 * to. The later groups are qualified database references built on the HDR and ROWS aliases from
 * that map's FROM texts.
 */
namespace Sage.Zenvato.DataAccess.Query
{
    /// <summary>
    /// Methods and properties for query view column name correlation 
    /// related to List View-based Schema Specification Columns.
    /// </summary>    
    public static class PayrollEntriesForJobListViewColumns
    {
        /// <summary> Column names - List view based </summary>
        public static readonly string JrnlKey_Journal           = "JrnlKey_Journal";
        /// <summary>
        /// The fields are static readonly rather than const, so other assemblies read each value at
        /// run time instead of copying it in at compile time.
        /// </summary>
        public static readonly string JrnlKey_Partner           = "JrnlKey_Partner";
        public static readonly string JrnlKey_Per               = "JrnlKey_Per";
        public static readonly string JrnlKey_Shadow            = "JrnlKey_Shadow";
        public static readonly string JrnlKey_TrxNumber         = "JrnlKey_TrxNumber";        
        public static readonly string EmployeeID                = "EmployeeID";
        /// <summary>
        /// Several field names differ from their values: CheckNumber holds CheckNum, and the Emp
        /// fields hold names with an Employee prefix, so matching must use the value, not the field
        /// name.
        /// </summary>
        public static readonly string CheckNumber               = "CheckNum";
        public static readonly string TransactionDate           = "TransactionDate";
        public static readonly string PayType                   = "PayType";
        public static readonly string JobHours                  = "JobHours";
        public static readonly string JobAmount                 = "JobAmount";
        public static readonly string Period                    = "Period";
        public static readonly string PayPeriodEnds             = "PayPeriodEnds";
        public static readonly string EmpName                   = "EmployeeName";
        public static readonly string EmpAddr1                  = "EmployeeAddress1";
        public static readonly string EmpAddr2                  = "EmployeeAddress2";
        public static readonly string EmpCity                   = "EmployeeCity";
        public static readonly string EmpState                  = "EmployeeState";
        public static readonly string EmpZip                    = "EmployeeZip";
        public static readonly string EmpCountry                = "EmployeeCountry";
        public static readonly string GrossPay                  = "GrossPay";
        public static readonly string CheckAmount               = "CheckAmount";
        public static readonly string Transmitted               = "Transmitted";
        public static readonly string LaborBurdenPercentage     = "LaborBurdenPercentage";
        public static readonly string LaborBurdenAmount         = "LaborBurdenAmount";
        public static readonly string DistNumber                = "DistNumber";
        public static readonly string TrxIsPosted               = "TrxIsPosted";
        public static readonly string PostOrder                 = "PostOrder";
        /// <summary>
        /// The value is uppercase GUID; the map fills this column from HDR.JournalGUID.
        /// </summary>
        public static readonly string Guid                      = "GUID";

        /// <summary> Between jobs and entries Value </summary>
        public static readonly string JobRecordNumber           = "ROWS.JobRecordNumber";
        /// <summary>
        /// These carry the ROWS alias, so they resolve only in SQL whose FROM text defines ROWS, as
        /// both FROM texts of the map do.
        /// </summary>
        public static readonly string PhaseRecordNumber         = "ROWS.PhaseRecordNumber";
        /// <summary>
        /// Its value reads CostRecordNumber, not CostCodeRecordNumber.
        /// </summary>
        public static readonly string CostCodeRecordNumber      = "ROWS.CostRecordNumber";

        /// <summary>
        /// These constants refer to the actual columns within the database schema, 
        /// and used to ensure we pull the proper data for these filter scenarios.
        /// </summary>  
        public static readonly string TransactionDateFilterFieldName      = "HDR.TransactionDate";
        /// <summary>
        /// Names the raw header column, whereas the list view columns TrxIsPosted and
        /// TransactionDate come from MIN(HDR.TrxIsPosted) and MIN(HDR.TransactionDate) in the map.
        /// </summary>
        public static readonly string TransactionIsPostedFilterFieldName  = "HDR.TrxIsPosted";
    }
}
