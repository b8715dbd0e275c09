using System;
using Sage.Zenvato.Common;

namespace Sage.Zenvato.DataAccess.Query
{
    /// <summary>
    /// Special class with fields that relate to columns in our ListView.  We use 
    /// this instead of string literals to improve maintainability.  The existing
    /// ListView design does not have a good way of maintaining column string references
    /// but rather uses literals everywhere and constants like this.
    /// </summary>
    public static class WriteChecksForJobListViewColumns
    {
        // This is a list of ALL columns that can be displayed for WriteChecks for jobs

        /// <summary>
        /// Column Name: JrnlKey_Journal
        /// </summary>
        public static readonly string JrnlKey_Journal = "JrnlKey_Journal";

        /// <summary>
        /// Column Name: JrnlKey_Partner
        /// </summary>
        public static readonly string JrnlKey_Partner = "JrnlKey_Partner";

        /// <summary>
        /// Column Name: JrnlKey_Per
        /// </summary>
        public static readonly string JrnlKey_Per = "JrnlKey_Per";

        /// <summary>
        /// Column Name: JrnlKey_Shadow
        /// </summary>
        public static readonly string JrnlKey_Shadow = "JrnlKey_Shadow";

        /// <summary>
        /// Column Name: JrnlKey_TrxNumber
        /// </summary>
        public static readonly string JrnlKey_TrxNumber = "JrnlKey_TrxNumber";

        /// <summary>
        /// Column Name: VendorID 
        /// </summary>
        public static readonly string VendorID = "VendorID";

        /// <summary>
        /// Column Name: CheckNumber
        /// </summary>
        public static readonly string CheckNumber = "CheckNum";

        /// <summary>
        /// Column Name: TransactionDate
        /// </summary>
        public static readonly string TransactionDate = "TransactionDate";

        /// <summary>
        /// Column Name: Period
        /// </summary>
        public static readonly string Period = "Period";

        /// <summary>
        /// Column Name: Name
        /// </summary>
        public static readonly string Name = "Name";

        /// <summary>
        /// Column Name: Address1
        /// </summary>
        public static readonly string Address1 = "Address1";

        /// <summary>
        /// Column Name: Address2
        /// </summary>
        public static readonly string Address2 = "Address2";

        /// <summary>
        /// Column Name: City
        /// </summary>
        public static readonly string City = "City";

        /// <summary>
        /// Column Name: State
        /// </summary>
        public static readonly string State = "State";

        /// <summary>
        /// Column Name: Zip
        /// </summary>
        public static readonly string Zip = "Zip";

        /// <summary>
        /// Column Name: Country
        /// </summary>
        public static readonly string Country = "Country";

        /// <summary>
        /// Column Name: CheckAmount
        /// </summary>
        public static readonly string CheckAmount = "CheckAmount";

        /// <summary>
        /// Column Name: TrxIsPosted
        /// </summary>
        public static readonly string TrxIsPosted = "TrxIsPosted";

        /// <summary>
        /// Column Name: PostOrder
        /// </summary>
        public static readonly string PostOrder = "PostOrder";

        /// <summary>
        /// Column Name: Guid
        /// </summary>
        public static readonly string Guid = "GUID";

        /// <summary>
        /// Column Name: CashAccount
        /// </summary>
        public static readonly string CashAccount = "CashAccount";

        /// <summary>
        /// Column Name: CustVendName
        /// </summary>
        public static readonly string CustVendName = "CustVendName";

        /// <summary>
        /// Column Name: PaymentMethod
        /// </summary>
        public static readonly string PaymentMethod = "PaymentMethodDesc";

        /// <summary>
        /// Column Name: Memo
        /// </summary>
        public static readonly string Memo = "Memo";

        /// <summary>
        /// Column Name: ExpenseAccount
        /// </summary>
        public static readonly string ExpenseAccount = "ExpenseAccount";

        /// <summary>
        /// Column Name: Description
        /// </summary>
        public static readonly string Description = "Description";
        /// <summary>
        /// Column Name: Recurring
        /// </summary>
        public static readonly string Recurring = "Recurring";
        /// <summary>
        /// Job Total
        /// </summary>
        public static readonly string NetJobTotal = "NetJobTotal";

        #region New for Printing using the JrnlRow table instead of TrxJobCost
        /// <summary>
        /// Custom JobRecordNumber
        /// </summary>
        public static readonly string JobRecordNumber = "ROWS.JobRecordNumber";

        /// <summary>
        /// Custom PhaseRecordNumber
        /// </summary>
        public static readonly string PhaseRecordNumber = "ROWS.PhaseRecordNumber";

        /// <summary>
        /// Custom CostRecordNumber
        /// </summary>
        public static readonly string CostCodeRecordNumber = "ROWS.CostRecordNumber";


        /// <summary>
        /// FilterFieldName for TransactionDate
        /// </summary>
        public static readonly string TransactionDateFilterFieldName = "HDR.TransactionDate";

        /// <summary>
        /// FilterFieldName for TrxIsPosted
        /// </summary>
        public static readonly string TransactionIsPostedFilterFieldName = "HDR.TrxIsPosted";
        #endregion

        /// <summary>
        /// Status Column - relates to the actual column
        /// </summary>
        public static readonly string TrackingStatus = "TrackingStatus";

        /// <summary>
        /// Assignee Calculated Column - relates to the actual column
        /// </summary>
        public static readonly string AssignedTo = "AssignedTo";

        /// <summary>
        /// Tracking Note Column - relates to the actual column
        /// </summary>
        public static readonly string TrackingNote = "TrackingNote";

        /// <summary>
        /// Assignee COlumn - relates to the actual column. Not displayed 
        /// so accessed only by code...
        /// </summary>
        public static readonly string Assignee = "Assignee";

        /// <summary>
        /// Assignee Type Column - relates to the actual column
        /// </summary>
        public static readonly string AssigneeType = "AssigneeType";
    }
}
