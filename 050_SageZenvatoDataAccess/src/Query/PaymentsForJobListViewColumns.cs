using Sage.Zenvato.Common;

namespace Sage.Zenvato.DataAccess.Query
{
	/// <summary>
	/// Class name to be specified in the view query in SchemaRepository file
	/// </summary>
	public  static class PaymentsForJobListViewColumns
	{
        /// <summary>
        /// PaymentsForJobListViewColumns
        /// </summary>
        public static readonly string JRNLKEY_JOURNAL = "JrnlKey_Journal";

        /// <summary>
        /// PaymentsForJobListViewColumns
        /// </summary>
        public static readonly string JRNLKEY_PARTNER = "JrnlKey_Partner";

        /// <summary>
        /// PaymentsForJobListViewColumns
        /// </summary>
        public static readonly string JRNLKEY_PER = "JrnlKey_Per";

        /// <summary>
        /// PaymentsForJobListViewColumns
        /// </summary>
        public static readonly string JRNLKEY_SHADOW = "JrnlKey_Shadow";

        /// <summary>
        /// PaymentsForJobListViewColumns
        /// </summary>
        public static readonly string JRNLKEY_TRXNUMBER = "JrnlKey_TrxNumber";

        /// <summary>
        /// PaymentsForJobListViewColumns
        /// </summary>
        public static readonly string VENDIDCOLUMN = "VendId";

        /// <summary>
        /// PaymentsForJobListViewColumns
        /// </summary>
        public static readonly string VENDNAME = "VendName";

        /// <summary>
        /// PaymentsForJobListViewColumns
        /// </summary>
        public static readonly string CHECK_NUMBER = "CheckNumber";

        /// <summary>
        /// PaymentsForJobListViewColumns
        /// </summary>
        public static readonly string PERIOD = "Period";

        /// <summary>
        /// PaymentsForJobListViewColumns
        /// </summary>
        public static readonly string TRANSACTION_DATE = "TransactionDate";

        /// <summary>
        /// PaymentsForJobListViewColumns
        /// </summary>
        public static readonly string MAIN_AMOUNT = "MainAmount";

        /// <summary>
        /// PaymentsForJobListViewColumns
        /// </summary>
        public static readonly string NET_JOB_TOTAL = "NetJobTotal";

        /// <summary>
        /// PaymentsForJobListViewColumns
        /// </summary>
        public static readonly string CASH_ACCOUNT = "CashAccount";

        /// <summary>
        /// PaymentsForJobListViewColumns
        /// </summary>
        public static readonly string ADDRESS1 = "Address1";

        /// <summary>
        /// PaymentsForJobListViewColumns
        /// </summary>
        public static readonly string ADDRESS2 = "Address2";

        /// <summary>
        /// PaymentsForJobListViewColumns
        /// </summary>
        public static readonly string CITY = "City";

        /// <summary>
        /// PaymentsForJobListViewColumns
        /// </summary>
        public static readonly string STATE = "State";

        /// <summary>
        /// PaymentsForJobListViewColumns
        /// </summary>
        public static readonly string ZIP = "Zip";

        /// <summary>
        /// PaymentsForJobListViewColumns
        /// </summary>
        public static readonly string COUNTRY = "Country";

        /// <summary>
        /// PaymentsForJobListViewColumns
        /// </summary>
        public static readonly string PAYMENT_METHOD = "PaymentMethodDesc";

        /// <summary>
        /// PaymentsForJobListViewColumns
        /// </summary>
        public static readonly string MEMO = "Memo";

        /// <summary>
        /// PaymentsForJobListViewColumns
        /// </summary>
        public static readonly string IS_POSTED = "IsPosted";

        /// <summary>
        /// PaymentsForJobListViewColumns
        /// </summary>
        public static readonly string IS_RECURRING = "IsRecurring";

		/// <summary>
		/// PaymentsForJobListViewColumns
		/// </summary>
		public static readonly string STATUS_COLUMN = "TrackingStatus";
        /// <summary>
        /// PaymentsForJobListViewColumns
        /// </summary>
        public static readonly string ASSIGNEE_CALC_COLUMN = "AssignedTo";
        /// <summary>
        /// PaymentsForJobListViewColumns
        /// </summary>
        public static readonly string ASSIGNEE_COLUMN = "Assignee";
        /// <summary>
        /// PaymentsForJobListViewColumns
        /// </summary>
        public static readonly string ASSIGNEETYPE_COLUMN = "AssigneeType";

		/// <summary>
		/// PaymentsForJobListViewColumns
		/// </summary>
		public static readonly string TRACKING_NOTE = "TrackingNote";
        /// <summary>
        /// PaymentsForJobListViewColumns
        /// </summary>
        public static readonly string POST_ORDER = "PostOrder";

        /// <summary>
        /// PaymentsForJobListViewColumns
        /// </summary>
        public static readonly string GUID = "GUID";

        /// <summary>
        /// PaymentsForJobListViewColumns
        /// </summary>
        public static readonly string JobRecordNumber = "ROWS.JobRecordNumber";

        /// <summary>
        /// PaymentsForJobListViewColumns
        /// </summary>
        public static readonly string PhaseRecordNumber = "ROWS.PhaseRecordNumber";

        /// <summary>
        /// PaymentsForJobListViewColumns
        /// </summary>
        public static readonly string CostCodeRecordNumber = "ROWS.CostRecordNumber";

        /// <summary>
        /// Transaction Date filter name
        /// </summary>
        public static readonly string TransactionDateFilterFieldName = "HDR.TransactionDate";

        /// <summary>
        /// The transaction is posted filter name
        /// </summary>
        public static readonly string TransactionIsPostedFilterFieldName = "HDR.TrxIsPosted";
	}
}
