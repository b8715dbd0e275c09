/*
 * Lists the job fields a query can name. The first twelve carry a Description attribute whose text
 * reflection can read as a label, and the rest carry none.
 */
using System;
using System.ComponentModel;

namespace Sage.Zenvato.DataTypes.QueryEnums
{
    public enum JobQueryProperty
    {
        [Description("Job ID")]
        JobId,

        [Description("Job Description")]
        JobDescription,

        [Description("Supervisor")]
        Supervisor,

        [Description("Job Type")]
        JobType,

        [Description("Start Date")]
        StartDate,

        [Description("End Date")]
        EndDate,

        [Description("CustomField0")]
        CustomField0,

        [Description("CustomField1")]
        CustomField1,

        [Description("CustomField2")]
        CustomField2,

        [Description("CustomField3")]
        CustomField3,

        [Description("CustomField4")]
        CustomField4,

        [Description("For Customer")]
        ForCustomer,

        JobCustomerRecordNumber,
        CustomerRecordNumber,
        Inactive,
        // Members the callers in 050 use; their values follow the highest above.
        CustomerID = 15,
        CustomerRecordNumberIn = 16,
        /// <summary>
        /// JobID shares value 0 with JobId, so converting 0 back to a name may give either
        /// spelling, and only the JobId field holds the Description.
        /// </summary>
        JobID = JobId,
        JobIsInactive = 17,
    }
}
