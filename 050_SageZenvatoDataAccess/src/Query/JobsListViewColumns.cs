/*
 * Holds column names as static strings, so list-view code can refer to job columns without
 * repeating string literals.
 */
using System;

using Sage.Zenvato.DataTypes;
using Sage.Zenvato.Common;

namespace Sage.Zenvato.DataAccess.Query
{
    /// <summary>
    /// Every field except JobRecordNumber is a bare result-column name.
    /// </summary>
    public static class JobsListViewColumns
    {
        public static readonly string JobStatus = "JobStatus";
        public static readonly string Supervisor = "Supervisor";
        public static readonly string Type = "Type";
        public static readonly string StartDate = "StartDate";
        public static readonly string ProjectedEndDate = "ProjectedEndDate";
        public static readonly string EndDate = "EndDate";
        public static readonly string BillingMethod = "BillingMethod";
        public static readonly string PercentComplete = "PercentComplete";
        public static readonly string Address1 = "Address1";
        public static readonly string Address2 = "Address2";
        public static readonly string City = "City";
        public static readonly string State = "State";
        public static readonly string ZIP = "ZIP";
        public static readonly string Country = "Country";
        public static readonly string PONumber = "PONumber";
        public static readonly string CustomField1 = "CustomField1";
        public static readonly string CustomField2 = "CustomField2";
        public static readonly string CustomField3 = "CustomField3";
        public static readonly string CustomField4 = "CustomField4";
        public static readonly string CustomField5 = "CustomField5";
        public static readonly string Expenses = "Expenses";
        public static readonly string Revenue = "Revenue";
        public static readonly string UsePhases = "UsePhases";
        public static readonly string JobIsInactive = "JobIsInactive";
        public static readonly string LaborBurdenPercent = "LaborBurdenPercent";
        public static readonly string RetainagePercent = "RetainagePercent";
        public static readonly string JobID = "JobID";
        public static readonly string JobDescription = "JobDescription";
        public static readonly string GUID = "GUID";      
        public static readonly string ForCustomer = "ForCustomer";
        public static readonly string JobStatusName = "JobStatusName";
        public static readonly string JobStatusColor = "JobStatusColor";  

        /// <summary>
        /// Unlike the others, this name carries the J table alias, so it only resolves in a query
        /// that aliases the jobs table as J.
        /// </summary>
        public static readonly string JobRecordNumber = "J.JobRecordNumber";
    }
}
