/*
 * Maps a per-job list of receipts applied to revenue onto SQL built from journal headers and rows.
 * ReceiptsATRForJobListViewColumns holds the output column names plus a few qualified table
 * fields. ListViewReceiptsAppliedToRevenuesForJobMap uses these names to register column
 * expressions, each tagged with the complexity level whose joins it needs. FromField then picks
 * one complete FROM clause for the highest level requested, and AddStandardFilters supplies the
 * fixed conditions that pick out receipt entries. Columns are aggregated with MIN or SUM because
 * the row join repeats each header once per row.
 */
using System;
using Sage.Zenvato.Common;

namespace Sage.Zenvato.DataAccess.Query
{
    /// <summary>
    /// Static class containing the column names to be used by the ListViewReceiptsATRMap
    /// </summary>
    public static class ReceiptsATRForJobListViewColumns
    {
        /// <summary>
        /// Output column names, matched against the names registered in BuildSchemaMap.
        /// </summary>
        public static readonly string JrnlKey_Journal = "JrnlKey_Journal";
        public static readonly string JrnlKey_Partner = "JrnlKey_Partner";
        public static readonly string JrnlKey_Per = "JrnlKey_Per";
        public static readonly string JrnlKey_Shadow = "JrnlKey_Shadow";
        public static readonly string JrnlKey_TrxNumber = "JrnlKey_TrxNumber";
        public static readonly string IsPosted = "IsPosted";
        public static readonly string PostOrder = "PostOrder";
        public static readonly string GUID = "GUID";


        /// <summary>
        /// Here the property name and the column name differ: ReferenceNumber maps to 'Reference',
        /// and Date maps to 'TransactionDate'.
        /// </summary>
        public static readonly string ReferenceNumber = "Reference";
        public static readonly string ReceiptNumber = "ReceiptNumber";
        public static readonly string CustomerVendorID = "CustomerVendorID";
        public static readonly string CustomerVendorName = "CustomerVendorName";
        public static readonly string Period = "Period";
        public static readonly string Date = "TransactionDate";
        public static readonly string ReceiptAmount = "ReceiptAmount";
        public static readonly string JobTotal = "JobTotal";
        public static readonly string DepositTicketID = "DepositTicketID";
        public static readonly string TrxAddress1 = "TrxAddress1";
        public static readonly string TrxAddress2 = "TrxAddress2";
        public static readonly string TrxCity = "TrxCity";
        public static readonly string TrxState = "TrxState";
        public static readonly string TrxZip = "TrxZip";
        public static readonly string TrxCountry = "TrxCountry";
        public static readonly string PaymentMethod = "PaymentMethod";
        public static readonly string SalesRep = "SalesRep";
        public static readonly string CardHolderName = "CardHolderName";
        public static readonly string CardHolderAddr1 = "CardHolderAddr1";
        public static readonly string CardHolderAddr2 = "CardHolderAddr2";
        public static readonly string CardHolderCity = "CardHolderCity";
        public static readonly string CardHolderState = "CardHolderState";
        public static readonly string CardHolderZip = "CardHolderZip";
        public static readonly string CardHolderCountry = "CardHolderCountry";

        /// <summary>
        /// These three, and the two FilterFieldName entries, hold alias-qualified table columns
        /// rather than output names, so they depend on the ROWS and HDR aliases in the FROM text.
        /// </summary>
        public static readonly string JobRecordNumber = "ROWS.JobRecordNumber";
        public static readonly string PhaseRecordNumber = "ROWS.PhaseRecordNumber";
        public static readonly string CostCodeRecordNumber = "ROWS.CostRecordNumber";

        public static readonly string TransactionDateFilterFieldName = "HDR.TransactionDate";
        public static readonly string TransactionIsPostedFilterFieldName = "HDR.TrxIsPosted";

        /// <summary>
        /// Tracking column names, filled from the StatusNote and StatusCode joins in FROM_TRACKING.
        /// </summary>
        public static readonly string STATUS_COLUMN = "TrackingStatus";
        public static readonly string ASSIGNEE_CALC_COLUMN = "AssignedTo";
        public static readonly string ASSIGNEE_COLUMN = "Assignee";
        public static readonly string ASSIGNEETYPE_COLUMN = "AssigneeType";
        public static readonly string TrackingNote = "TrackingNote";
    }

    /// <summary>
    /// A List View Mapper for the Receipts Listview
    /// </summary>
    public class ListViewReceiptsAppliedToRevenuesForJobMap : ListViewBaseMapper
    {
        #region Constants

        #region FROMField Constants
        /// <summary>
        /// Unlike the cumulative builders in the other maps, each FROM_FIELD constant is a complete
        /// FROM clause on its own. FROM_FIELD_1 adds the customer and tracking joins to
        /// FROM_FIELD_0, and FROM_FIELD_2 adds the employee join on top of that.
        /// </summary>
        private const String FROM_FIELD_0 = @"
                JrnlHdr HDR
				INNER JOIN JrnlRow ROWS
				ON ROWS.PostOrder = HDR.PostOrder
                ";
        private const String FROM_FIELD_1 = @"
                JrnlHdr HDR
				INNER JOIN JrnlRow ROWS
				ON ROWS.PostOrder = HDR.PostOrder
                
                LEFT JOIN Customers CUST
                ON CUST.CustomerRecordNumber = HDR.CustVendId
                " + FROM_TRACKING;

        /// <summary>
        /// Declared after FROM_FIELD_1 uses it, which is allowed because const string concatenation
        /// is resolved at compile time.
        /// </summary>
        private const String FROM_TRACKING = @"
            LEFT JOIN StatusNote SN ON HDR.PostOrder = SN.PostOrder
            LEFT JOIN StatusCode SC ON SC.RecordNumber = SN.StatusId
            ";

        private const String FROM_FIELD_2 = @"
                JrnlHdr HDR
				INNER JOIN JrnlRow ROWS
				ON ROWS.PostOrder = HDR.PostOrder
                
                LEFT JOIN Customers CUST
                ON CUST.CustomerRecordNumber = HDR.CustVendId
                " + FROM_TRACKING + @"
                LEFT JOIN Employee EMP
                ON EMP.EmpRecordNumber = HDR.EmpRecordNumber";

        /// <summary>
        /// Combines the assignee and assignee type with '|' and keeps the smallest result per
        /// group; for example, 'abc' with type 2 gives 'abc|2'.
        /// </summary>
        private const string ASSIGNED_TO = @"MIN((SN.Assignee + '|' + CAST(SN.AssigneeType as varchar(2))))";
        #endregion

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="ListViewReceiptsAppliedToRevenuesForJobMap"/> class.
        /// </summary>
        public ListViewReceiptsAppliedToRevenuesForJobMap() : base()
        {
            this.ViewName = "ReceiptsAppliedToRevenuesForJob";
        }
        #endregion
        #region Public Methods

        /// <summary>
        /// Adds the standard filter.
        /// </summary>
        /// <param name="filter">The filter.</param>
        public override void AddStandardFilters(Sage.Zenvato.Common.ListViewQueryFilterContainer filter)
        {
            // Places two groups of header conditions inside outerGroup, with the second group
            // flagged with OrToOtherFilters. This keeps both groups together, apart from the three
            // plain settings added afterwards. This override does not call
            // base.AddStandardFilters.
            ListViewQueryFilterGroup outerGroup = new ListViewQueryFilterGroup();
            ListViewQueryFilterGroup innerGroup = new ListViewQueryFilterGroup();

            // The first group requires JournalEx 3 or 4, Module 'P' or 'R', and zero partner and
            // shadow keys.
            innerGroup.Add(new ListViewQueryFilterSettings("HDR.JournalEx", " IN (3,4)"));
            innerGroup.Add(new ListViewQueryFilterSettings("HDR.Module", " IN ('P','R')"));
            innerGroup.Add(new ListViewQueryFilterSettings("HDR.JrnlKey_Partner", " =0"));
            innerGroup.Add(new ListViewQueryFilterSettings("HDR.JrnlKey_Shadow", " = 0"));

            outerGroup.Add(innerGroup);

            // The variable is reused only after the first group has been added to outerGroup, so
            // that group stays unchanged. The second group has the same conditions except that it
            // requires an empty Module, and only this group sets OrToOtherFilters.
            innerGroup = new ListViewQueryFilterGroup();
            innerGroup.OrToOtherFilters = true;

            innerGroup.Add(new ListViewQueryFilterSettings("HDR.JournalEx", " IN (3,4)"));
            innerGroup.Add(new ListViewQueryFilterSettings("HDR.Module", " = ''"));
            innerGroup.Add(new ListViewQueryFilterSettings("HDR.JrnlKey_Partner", " =0"));
            innerGroup.Add(new ListViewQueryFilterSettings("HDR.JrnlKey_Shadow", " = 0"));

            outerGroup.Add(innerGroup);

            filter.Add(outerGroup);

            // Added outside outerGroup, so these settings sit beside the grouped conditions rather
            // than inside either group.
            filter.Add(new ListViewQueryFilterSettings("HDR.IsBegBal", "=0"));
            filter.Add(new ListViewQueryFilterSettings("ROWS.RowType", "=0"));
            filter.Add(new ListViewQueryFilterSettings("HDR.PayCustOrRecVend", "=0"));
        }

        /// <summary>
        /// Gets the from field.
        /// </summary>
        public override string FromField
        {
            get
            {
                string fromField = string.Empty;

                // A level that is not Low, Moderate or High leaves the FROM text empty.
                switch (HighestSqlComplexityLevel)
                {
                    case (int)MapComplexity.Low:
                        fromField = FROM_FIELD_0;
                        break;
                    // Moderate selects FROM_FIELD_1, which includes CUST, SN and SC but not EMP,
                    // so SalesRep needs High.
                    case (int)MapComplexity.Moderate:
                        fromField = FROM_FIELD_1;
                        break;
                    case (int)MapComplexity.High:
                        fromField = FROM_FIELD_2;
                        break;
                    default:
                        break;
                }
                return fromField;
            }
        }
        #endregion

        protected override void BuildSchemaMap()
        {
            this.AddSchemaMap("MIN(HDR.JrnlKey_Journal)", ReceiptsATRForJobListViewColumns.JrnlKey_Journal, (int)MapComplexity.None);
            this.AddSchemaMap("MIN(HDR.JrnlKey_Partner)", ReceiptsATRForJobListViewColumns.JrnlKey_Partner, (int)MapComplexity.None);
            this.AddSchemaMap("MIN(HDR.JrnlKey_Per)", ReceiptsATRForJobListViewColumns.JrnlKey_Per, (int)MapComplexity.None);
            this.AddSchemaMap("MIN(HDR.JrnlKey_Shadow)", ReceiptsATRForJobListViewColumns.JrnlKey_Shadow, (int)MapComplexity.None);
            this.AddSchemaMap("MIN(HDR.JrnlKey_TrxNumber)", ReceiptsATRForJobListViewColumns.JrnlKey_TrxNumber, (int)MapComplexity.None);
            this.AddSchemaMap("MIN(HDR.TrxIsPosted)", ReceiptsATRForJobListViewColumns.IsPosted, (int)MapComplexity.None);

            this.AddSchemaMap("MIN(HDR.PostOrder)", ReceiptsATRForJobListViewColumns.PostOrder, (int)MapComplexity.None);
            // The only header column left unaggregated, and it is passed the extra true argument,
            // as the Period expression below is.
            this.AddSchemaMap("HDR.JournalGUID", ReceiptsATRForJobListViewColumns.GUID, (int)MapComplexity.None, true);

            this.AddSchemaMap("MIN(HDR.ReceiptNum)", ReceiptsATRForJobListViewColumns.ReceiptNumber, (int)MapComplexity.Low);
            // Folds the raw period key into a period number. Keys below 15 are kept as they are.
            // Keys 15 to 28 have 14 subtracted. Keys 29 to 41 have 28 subtracted and NumMonthInYr
            // added, read from General_GL where AcctgModule is 4. Keys of 42 or more have 42
            // subtracted. With twelve months, keys 5, 20, 30 and 45 give 5, 6, 14 and 3. The CASE
            // is not aggregated and is registered with true.
            this.AddSchemaMap(@"
	            CAST(CASE 	
		            WHEN HDR.JrnlKey_Per < 15 THEN HDR.JrnlKey_Per
		            WHEN HDR.JrnlKey_Per < 29 THEN HDR.JrnlKey_Per - 14
		            WHEN HDR.JrnlKey_Per < 42 THEN HDR.JrnlKey_Per - 28  + (SELECT NumMonthInYr FROM General_GL WHERE AcctgModule = 4)
		            ELSE HDR.JrnlKey_Per - 42
	            END as INTEGER)
            ", ReceiptsATRForJobListViewColumns.Period, (int)MapComplexity.Low, true);

            this.AddSchemaMap("MIN(HDR.TransactionDate)", ReceiptsATRForJobListViewColumns.Date, (int)MapComplexity.Low);
            this.AddSchemaMap("MIN(HDR.Reference)", ReceiptsATRForJobListViewColumns.ReferenceNumber, (int)MapComplexity.Low);

            // Negates row amounts before summing, so rows of -30 and -20 give a job total of 50,
            // while ReceiptAmount reads the header's MainAmount.
            this.AddSchemaMap("SUM(0-ROWS.Amount)", ReceiptsATRForJobListViewColumns.JobTotal, (int)MapComplexity.Low);
            this.AddSchemaMap("MIN(HDR.MainAmount)", ReceiptsATRForJobListViewColumns.ReceiptAmount, (int)MapComplexity.Low);

            this.AddSchemaMap("MIN(HDR.DepositTicketID)", ReceiptsATRForJobListViewColumns.DepositTicketID, (int)MapComplexity.Low);

            this.AddSchemaMap("MIN(HDR.TrxAddress1)", ReceiptsATRForJobListViewColumns.TrxAddress1, (int)MapComplexity.Low);
            this.AddSchemaMap("MIN(HDR.TrxAddress2)", ReceiptsATRForJobListViewColumns.TrxAddress2, (int)MapComplexity.Low);
            this.AddSchemaMap("MIN(HDR.TrxCity)", ReceiptsATRForJobListViewColumns.TrxCity, (int)MapComplexity.Low);
            this.AddSchemaMap("MIN(HDR.TrxState)", ReceiptsATRForJobListViewColumns.TrxState, (int)MapComplexity.Low);
            this.AddSchemaMap("MIN(HDR.TrxZip)", ReceiptsATRForJobListViewColumns.TrxZip, (int)MapComplexity.Low);
            this.AddSchemaMap("MIN(HDR.TrxCountry)", ReceiptsATRForJobListViewColumns.TrxCountry, (int)MapComplexity.Low);

            this.AddSchemaMap("MIN(HDR.PaymentMethod)", ReceiptsATRForJobListViewColumns.PaymentMethod, (int)MapComplexity.Low);

            // When the left join finds no customer, CustomerID is null and the name comes from the
            // header's Description; otherwise it comes from TrxName.
            this.AddSchemaMap("MIN(IF(CUST.CustomerID IS NULL, HDR.Description, HDR.TrxName))", ReceiptsATRForJobListViewColumns.CustomerVendorName, (int)MapComplexity.Moderate);
            this.AddSchemaMap("MIN(CUST.CustomerID)", ReceiptsATRForJobListViewColumns.CustomerVendorID, (int)MapComplexity.Moderate);
            this.AddSchemaMap("MIN(CUST.CardHolder_Name)", ReceiptsATRForJobListViewColumns.CardHolderName, (int)MapComplexity.Moderate);
            this.AddSchemaMap("MIN(CUST.CardHolder_Address1)", ReceiptsATRForJobListViewColumns.CardHolderAddr1, (int)MapComplexity.Moderate);
            this.AddSchemaMap("MIN(CUST.CardHolder_Address2)", ReceiptsATRForJobListViewColumns.CardHolderAddr2, (int)MapComplexity.Moderate);
            this.AddSchemaMap("MIN(CUST.CardHolder_City)", ReceiptsATRForJobListViewColumns.CardHolderCity, (int)MapComplexity.Moderate);
            this.AddSchemaMap("MIN(CUST.CardHolder_State)", ReceiptsATRForJobListViewColumns.CardHolderState, (int)MapComplexity.Moderate);
            this.AddSchemaMap("MIN(CUST.CardHolder_Zip)", ReceiptsATRForJobListViewColumns.CardHolderZip, (int)MapComplexity.Moderate);
            this.AddSchemaMap("MIN(CUST.CardHolder_Country)", ReceiptsATRForJobListViewColumns.CardHolderCountry, (int)MapComplexity.Moderate);

            // EMP is joined only in FROM_FIELD_2, which is why this column is tagged High.
            this.AddSchemaMap("MIN(EMP.EmployeeID)", ReceiptsATRForJobListViewColumns.SalesRep, (int)MapComplexity.High);

            // Tracking columns need Moderate, the first level whose FROM text includes
            // FROM_TRACKING.
            this.AddSchemaMap("MIN(SC.StatusName)", ReceiptsATRForJobListViewColumns.STATUS_COLUMN, (int)MapComplexity.Moderate);

            this.AddSchemaMap(ASSIGNED_TO, ReceiptsATRForJobListViewColumns.ASSIGNEE_CALC_COLUMN, (int)MapComplexity.Moderate);
            this.AddSchemaMap("MIN(SN.Assignee)", ReceiptsATRForJobListViewColumns.ASSIGNEE_COLUMN, (int)MapComplexity.Moderate);
            this.AddSchemaMap("MIN(SN.AssigneeType)", ReceiptsATRForJobListViewColumns.ASSIGNEETYPE_COLUMN, (int)MapComplexity.Moderate);
            this.AddSchemaMap("MIN(SN.Notes)", ReceiptsATRForJobListViewColumns.TrackingNote, (int)MapComplexity.Moderate);
        }
    }
}
