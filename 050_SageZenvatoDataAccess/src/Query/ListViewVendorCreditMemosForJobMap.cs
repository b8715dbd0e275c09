using System;
using System.Text;
using System.Data;
using Sage.Zenvato.Common;

namespace Sage.Zenvato.DataAccess.Query
{
    /// <summary>
    /// Special class with fields that relate to columns in our ListView.  We use 
    /// this instead of string literals to improve maintainability.  The existing
    /// ListView design does not have a good way of maintaining column string references
    /// but rather uses literals everywhere and constants like this.
    /// </summary>
    public static class VendorCreditMemosForJobListViewColumns
    {
        /// <summary>
        /// Status Column - relates to the actual column
        /// </summary>
        public static readonly string STATUS_COLUMN = "TrackingStatus";

        /// <summary>
        /// Assignee Calculated Column - relates to the actual column
        /// </summary>
        public static readonly string ASSIGNEE_CALC_COLUMN = "AssignedTo";


        /// <summary>
        /// Tracking Note Column 
        /// </summary>
        public static readonly string TrackingNote = "TrackingNote";

        /// <summary>
        /// Assignee COlumn - relates to the actual column. Not displayed 
        /// so accessed only by code...
        /// </summary>
        public static readonly string ASSIGNEE_COLUMN = "Assignee";

        /// <summary>
        /// Assignee Type Column - relates to the actual column
        /// </summary>
        public static readonly string ASSIGNEETYPE_COLUMN = "AssigneeType";

        /// <summary>
        /// Net Credit Due Column : Subtotal Credit Applied in other payments - Credit
        /// </summary>
        public static readonly string NetCreditDueColumn = "NetCreditDue";

        /// <summary>
        /// Custom JobRecordNumber
        /// </summary>
        public static readonly string JobRecordNumber = "ROWS.JobRecordNumber";

        /// <summary>
        /// Custom PhaseRecordNumber
        /// </summary>
        public static readonly string PhaseRecordNumber = "ROWS.PhaseRecordNumber";

        /// <summary>
        /// Custom CostCodeRecordNumber
        /// </summary>
        public static readonly string CostCodeRecordNumber = "ROWS.CostRecordNumber";

        /// <summary>
        /// FilterFieldName for TransactionDate
        /// </summary>
        public static readonly string TransactionDateFilterFieldName = "HDR.TransactionDate";

        /// <summary>
        /// Custom Job Total
        /// </summary>
        public static readonly string JobTotal = "NetJobTotal";

        /// <summary>
        /// JrnlKey_Journal
        /// </summary>
        public static readonly string JrnlKey_Journal = "JrnlKey_Journal";

        /// <summary>
        /// JrnlKey_Partner
        /// </summary>
        public static readonly string JrnlKey_Partner = "JrnlKey_Partner";

        /// <summary>
        /// JrnlKey_Per
        /// </summary>
        public static readonly string JrnlKey_Per = "JrnlKey_Per";

        /// <summary>
        /// JrnlKey_Shadow
        /// </summary>
        public static readonly string JrnlKey_Shadow = "JrnlKey_Shadow";

        /// <summary>
        /// JrnlKey_TrxNumber
        /// </summary>
        public static readonly string JrnlKey_TrxNumber = "JrnlKey_TrxNumber";

        /// <summary>
        /// IsPosted
        /// </summary>
        public static readonly string IsPosted = "IsPosted";

        /// <summary>
        /// HdrPostOrder
        /// </summary>
        public static readonly string HdrPostOrder = "HdrPostOrder";

        /// <summary>
        /// Column Name: GUID
        /// </summary>
        public static readonly string GUID = "GUID";

        /// <summary>
        /// Column Name: Reference
        /// </summary>
        public static readonly string Reference = "Reference";

        /// <summary>
        /// Column Name: Period
        /// </summary>
        public static readonly string Period = "Period";

        /// <summary>
        /// Column Name: TransactionDate
        /// </summary>
        public static readonly string TransactionDate = "TransactionDate";

        /// <summary>
        /// Column Name: TermsDateDue
        /// </summary>
        public static readonly string TermsDateDue = "TermsDateDue";

        /// <summary>
        /// Column Name: TotalDiscountAmount
        /// </summary>
        public static readonly string TotalDiscountAmount = "TotalDiscountAmount";

        /// <summary>
        /// Column Name: DiscountDate
        /// </summary>
        public static readonly string DiscountDate = "DiscountDate";

        /// <summary>
        /// Column Name: DisplayedTerms
        /// </summary>
        public static readonly string DisplayedTerms = "DisplayedTerms";

        /// <summary>
        /// Column Name: ReturnAuth
        /// </summary>
        public static readonly string ReturnAuth = "ReturnAuth";

        /// <summary>
        /// Column Name: Status
        /// </summary>
        public static readonly string Status = "Status";

        /// <summary>
        /// Column Name: TotalOtherPayments
        /// </summary>
        public static readonly string TotalOtherPayments = "TotalOtherPayments";

        /// <summary>
        /// Column Name: TotalCreditApplied
        /// </summary>
        public static readonly string TotalCreditApplied = "TotalCreditApplied";

        /// <summary>
        /// Column Name: CreditTotal
        /// </summary>
        public static readonly string CreditTotal = "CreditTotal";

        /// <summary>
        /// Column Name: Credit2Invoice
        /// </summary>
        public static readonly string Credit2Invoice = "Credit2Invoice";

        /// <summary>
        /// Column Name: AmountPaid
        /// </summary>
        public static readonly string AmountPaid = "AmountPaid";

        /// <summary>
        /// Column Name: TrxIsPosted
        /// </summary>
        public static readonly string TrxIsPosted = "TrxIsPosted";

        /// <summary>
        /// Column Name: OtherApplied
        /// </summary>
        public static readonly string OtherApplied = "OtherApplied";

        /// <summary>
        /// Name of Column for the Vendor ID
        /// </summary>
        public static readonly string VendorID = "VendorID";

        /// <summary>
        /// Name of Column for the Vendor Name
        /// </summary>
        public static readonly string VendorName = "VendorName";

        /// <summary>
        /// Name of Column for the AP Account
        /// </summary>
        public static readonly string APAccount = "APAccount";

        /// <summary>
        /// Name of column for Remit To 1
        /// </summary>
        public static readonly string RemitToAddr1 = "RemitToAddr1";

        /// <summary>
        /// Name of column for Remit To 2
        /// </summary>
        public static readonly string RemitToAddr2 = "RemitToAddr2";

        /// <summary>
        /// Name of column for Remit To City
        /// </summary>
        public static readonly string RemitToCity = "RemitToCity";

        /// <summary>
        /// Name of column for Remit To State
        /// </summary>
        public static readonly string RemitToState = "RemitToState";

        /// <summary>
        /// Name of column for Remit To Zip
        /// </summary>
        public static readonly string RemitToZip = "RemitToZip";

        /// <summary>
        /// Name of column for Remit To Country
        /// </summary>
        public static readonly string RemitToCountry = "RemitToCountry";
        /// <summary>
        /// Job Total
        /// </summary>
        public static readonly string NetJobTotal = "NetJobTotal";
    }

    /// <summary>
    /// Sql mapping between the Data Transfer classes and the ListView Columns.
    /// </summary>
    public class ListViewVendorCreditMemosForJobMap : ListViewBaseMapper
    {
        #region Sql Clause

        #region FROM
        /// <summary>
        /// The {0} placeholder receives the date and posted filters in FromField. The inner query
        /// sums rows per PostOrder for JournalEx 12 only. Tax plus freight (row types 5 and 6) goes
        /// to Credit2Invoice when any line links to another transaction, and to NetCredit
        /// otherwise, so it is counted once. Example: linked lines -100 with tax -8 give
        /// Credit2Invoice -108 and NetCredit equal to the unlinked lines only. Literal braces added
        /// here would break string.Format.
        /// </summary>
        private const string FROM_FIELD_0 =
            @"JrnlHdr HDR
             INNER JOIN JrnlRow ROWS ON ROWS.PostOrder = HDR.PostOrder 
             INNER JOIN (
                	SELECT
                		PostORder, Tax, OtherApplied, 
                		Credit2InvoiceTemp  + IF(Credit2InvoiceTemp=0, 0, TaxFreight) as Credit2Invoice,
                		NetCreditTemp  + IF(Credit2InvoiceTemp<>0, 0, TaxFreight) as NetCredit                		
                	FROM
                	(
                        SELECT
                            PostOrder, 
                            SUM(CASE WHEN RowType = 5 THEN Amount ELSE 0 END) as Tax, 
                            SUM(CASE WHEN RowType in(5,6) THEN Amount ELSE 0 END) as TaxFreight,
                            SUM(CASE WHEN RowType = 0 AND RowNumber>0 AND LinkToAnotherTrx <> 0 THEN Amount ELSE 0 END) as Credit2InvoiceTemp,
                            SUM(CASE WHEN RowType = 0 AND RowNumber>0 AND LinkToAnotherTrx = 0  THEN Amount ELSE 0 END) as NetCreditTemp,
                            SUM(CASE WHEN LinkToOtherTrxIndex>0 THEN Amount ELSE 0 END) as OtherApplied
                        FROM (
        	                SELECT 
        		                JROW.PostOrder, JROW.RowType, JROW.Amount, 
                                JROW.RowNumber, JROW.LinkToAnotherTrx,
                                JROW.LinkToOtherTrxIndex
        	                FROM
        		                JrnlHdr Base
        		                INNER JOIN JrnlRow JROW
        		                ON Base.PostOrder = JROW.PostOrder
			                WHERE
				                Base.JournalEx=12  
                                {0}      		
                        ) RowBase
                        GROUP BY PostOrder 
                    ) CALC2
                ) CALC
                ON
                CALC.PostOrder = HDR.PostOrder
            ";

        private const string FROM_TRACKING_1 =
         @"
            LEFT JOIN StatusNote SN ON HDR.PostOrder = SN.PostOrder
            LEFT JOIN StatusCode SC ON SC.RecordNumber = SN.StatusId
            ";

        private const string FROM_FIELD_2 =
            @"
                LEFT JOIN Vendors VEND ON VEND.VendorRecordNumber = HDR.CustVendId
            ";

        private const string FROM_FIELD_3 =
            @"
                LEFT JOIN Chart ACCT ON ACCT.GLAcntNumber = HDR.GLAcntNumber
            ";

        private const string FROM_FIELD_4 =
           @" 
                LEFT JOIN ADDRESS REMIT On HDR.CustVendId = REMIT.VendorRecordNumber AND REMIT.AddressTypeNumber = 0     
            ";
        #endregion FROM

        #region Complex Columns   
        /// <summary>
        /// Joins the smallest assignee and assignee type into "Assignee|Type". It relies on
        /// grouping by HDR, like the other MIN and SUM columns.
        /// </summary>
        private string ASSIGNED_TO =
            string.Format(
                "(MIN(SN.Assignee) + '|' + CAST(MIN(SN.AssigneeType) as varchar(2)))");
        #endregion Complex Columns
        #endregion Constants

        #region Constructors

        /// <summary>
        /// Constructor
        /// </summary>
        public ListViewVendorCreditMemosForJobMap()
        {
            this.ViewName = "Vendor Credit Memos for Job ";

            // The header query with CALC is always present. Tracking, vendor, account and remit
            // joins are added per level and must match the levels of the columns that use their
            // aliases.
            this.AddFromFieldMap(ColumnGroups.Favorite, FROM_FIELD_0);
            this.AddFromFieldMap(SqlComplexityLevel.Level1, FROM_TRACKING_1);
            this.AddFromFieldMap(SqlComplexityLevel.Level2, FROM_FIELD_2);
            this.AddFromFieldMap(SqlComplexityLevel.Level3, FROM_FIELD_3);
            this.AddFromFieldMap(SqlComplexityLevel.Level4, FROM_FIELD_4);
        }

        #endregion Constructors

        #region Overrides

        /// <summary>
        /// Since the From table depends on the types of columns specified in the query
        /// we need to override it here to dynamically give different tables for each 
        /// query.
        ///
        /// For Payables, we should have the From table show all the 
        /// necessary tables (no special HIGHEST_LEVEL_DATAFIELD tables required)
        /// </summary>
        public override string FromField
        {
            get
            {
                // Pushes the user's date and posted filters into the inner row query, so CALC
                // totals cover the same headers as the outer query. Empty conditions add nothing.
                // Each non-empty condition is prefixed with AND and its column name.
                string query = base.FromField;

                string transactionDateFilter = GetTrxDateFilterCondition(this.Filters);
                string isPostedFilter = GetIsPostedFilterCondition(this.Filters);

                if (transactionDateFilter != string.Empty)
                {
                    transactionDateFilter = " AND Base.TransactionDate " + transactionDateFilter;
                }
                if (isPostedFilter != string.Empty)
                {
                    isPostedFilter = " AND Base.TrxIsPosted " + isPostedFilter;
                }

                query = string.Format(query, transactionDateFilter + isPostedFilter);

                return query;
            }
        }

        /// <summary>
        /// Set the Transaction Type
        /// </summary>
        /// <param name="filter"></param>
        public override void AddStandardFilters(ListViewQueryFilterContainer filter)
        {
            // JournalEx 12 matches the value hard-coded inside CALC. Changing one without the
            // other makes the totals disagree with the rows listed.
            filter.Add(new ListViewQueryFilterSettings("HDR.JournalEx", "=12"));
        }
        #endregion Overrides

        /// <summary>
        /// Creates the sql column <-> field map
        /// </summary>
        protected override void BuildSchemaMap()
        {
            // satistifes Sage.Zenvato.UI.ListView.RuntimeQuery.ListViewQueryBuilder.GetSqlQuery()
            // See comment in base class
            this.AddSchemaMap("min(HDR.JrnlKey_Journal)",
                VendorCreditMemosForJobListViewColumns.JrnlKey_Journal, ColumnGroups.Favorite);
            // Key fields are wrapped in min() because the query groups by header and joins many
            // ROWS per header; all values within a header are equal.
            this.AddSchemaMap("min(HDR.JrnlKey_Partner)",
                VendorCreditMemosForJobListViewColumns.JrnlKey_Partner, ColumnGroups.Favorite);
            this.AddSchemaMap("min(HDR.JrnlKey_Per)",
                VendorCreditMemosForJobListViewColumns.JrnlKey_Per, ColumnGroups.Favorite);
            this.AddSchemaMap("min(HDR.JrnlKey_Shadow)",
                VendorCreditMemosForJobListViewColumns.JrnlKey_Shadow, ColumnGroups.Favorite);
            this.AddSchemaMap("min(HDR.JrnlKey_TrxNumber)",
                VendorCreditMemosForJobListViewColumns.JrnlKey_TrxNumber, ColumnGroups.Favorite);
            this.AddSchemaMap("min(HDR.TrxIsPosted)",
                VendorCreditMemosForJobListViewColumns.IsPosted, ColumnGroups.Favorite);
            this.AddSchemaMap("min(HDR.PostOrder)",
                VendorCreditMemosForJobListViewColumns.HdrPostOrder, ColumnGroups.Favorite);

            // ------------------
            // Favorite Columns
            // ------------------
            this.AddSchemaMap(
                "HDR.JournalGUID",
                VendorCreditMemosForJobListViewColumns.GUID,
                ColumnGroups.Favorite, true);

            this.AddSchemaMap(
                "min(HDR.Reference)",
                VendorCreditMemosForJobListViewColumns.Reference,
                ColumnGroups.Favorite);

            // ------------------
            //    Default Columns
            // ------------------
            this.AddSchemaMap(
            @"
	            CAST(CASE 	
		            WHEN MIN(HDR.JrnlKey_Per) < 15 THEN MIN(HDR.JrnlKey_Per)
		            WHEN MIN(HDR.JrnlKey_Per) < 29 THEN MIN(HDR.JrnlKey_Per) - 14
		            WHEN MIN(HDR.JrnlKey_Per) < 42 THEN MIN(HDR.JrnlKey_Per) - 28  + (SELECT NumMonthInYr FROM General_GL WHERE AcctgModule = 4)
		            ELSE MIN(HDR.JrnlKey_Per) - 42
	            END as INTEGER)
            ",
                VendorCreditMemosForJobListViewColumns.Period,
                SqlComplexityLevel.Default);

            this.AddSchemaMap(
                "min(HDR.TransactionDate)",
                VendorCreditMemosForJobListViewColumns.TransactionDate,
                SqlComplexityLevel.Default);

            this.AddSchemaMap(
                "min(HDR.DateDue)",
                VendorCreditMemosForJobListViewColumns.TermsDateDue,
                SqlComplexityLevel.Default);

            this.AddSchemaMap(
                    "0 - MIN(HDR.DiscountAmount)",
                    VendorCreditMemosForJobListViewColumns.TotalDiscountAmount,
                    SqlComplexityLevel.Default);

            this.AddSchemaMap(
                "min(HDR.DiscountDate)",
                VendorCreditMemosForJobListViewColumns.DiscountDate,
                SqlComplexityLevel.Default);

            this.AddSchemaMap(
                "min(HDR.TermsDescription)",
                VendorCreditMemosForJobListViewColumns.DisplayedTerms,
                SqlComplexityLevel.Default);

            this.AddSchemaMap(
                "min(HDR.ReturnAuthorization)",
                VendorCreditMemosForJobListViewColumns.ReturnAuth,
                SqlComplexityLevel.Default);

            // Row amounts are stored negative for credit memos, so subtracting from 0 shows a
            // positive job total summed across the joined rows.
            this.AddSchemaMap(
                "SUM(0 - ROWS.Amount)",
                VendorCreditMemosForJobListViewColumns.JobTotal,
                SqlComplexityLevel.Default);

            // Other applied amounts count only for posted transactions. Unapplied is tested first,
            // so a memo meeting both conditions shows as Unapplied.
            this.AddSchemaMap(
                @"CASE WHEN CALC.Credit2Invoice  - HDR.AmountPaid - IF(HDR.TrxIsPosted=1, CALC.OtherApplied, 0)= 0 THEN 'Unapplied' 
                       WHEN (0 - MIN(CALC.NetCredit +HDR.AmountPaid + IF(HDR.TrxIsPosted=1, CALC.OtherApplied, 0))) = 0 THEN 'Applied' 
                       ELSE 'Partially applied' END",
                VendorCreditMemosForJobListViewColumns.Status,
                SqlComplexityLevel.Default);

            // Net credit due is the remaining credit after payments and posted other applications,
            // sign-flipped to positive.
            this.AddSchemaMap(
                @"0 - MIN(CALC.NetCredit +HDR.AmountPaid + IF(HDR.TrxIsPosted=1, CALC.OtherApplied, 0))",
                VendorCreditMemosForJobListViewColumns.NetCreditDueColumn,
                SqlComplexityLevel.Default);

            this.AddSchemaMap(
                "MIN(HDR.AmountPaid + IF(HDR.TrxIsPosted=1, CALC.OtherApplied, 0))",
                VendorCreditMemosForJobListViewColumns.TotalOtherPayments,
                SqlComplexityLevel.Default);

            this.AddSchemaMap(
                "0 - MIN(CALC.Credit2Invoice)",
                VendorCreditMemosForJobListViewColumns.TotalCreditApplied,
                SqlComplexityLevel.Default);

            this.AddSchemaMap(
                "0 - MIN(CALC.Credit2Invoice  + CALC.NetCredit)",
                VendorCreditMemosForJobListViewColumns.CreditTotal,
                SqlComplexityLevel.Default);

            // These non-grouped columns are Favorite with the extra flag, so they are carried for
            // code and not aggregated.
            this.AddSchemaMap(
                "CALC.Credit2Invoice",
                VendorCreditMemosForJobListViewColumns.Credit2Invoice,
                ColumnGroups.Favorite, true);

            this.AddSchemaMap(
                "CALC.OtherApplied",
                VendorCreditMemosForJobListViewColumns.OtherApplied,
                ColumnGroups.Favorite, true);

            this.AddSchemaMap(
                "HDR.AmountPaid",
                VendorCreditMemosForJobListViewColumns.AmountPaid,
                ColumnGroups.Favorite, true);

            this.AddSchemaMap(
                "HDR.TrxIsPosted",
                VendorCreditMemosForJobListViewColumns.TrxIsPosted,
                ColumnGroups.Favorite, true);

            this.AddSchemaMap(
                "min(VEND.VendorID)",
                VendorCreditMemosForJobListViewColumns.VendorID,
                SqlComplexityLevel.Level2);


            this.AddSchemaMap(
                "min(VEND.Contact)",
                VendorCreditMemosForJobListViewColumns.VendorName,
                SqlComplexityLevel.Level2);

            // RuntimeData must be a VendorCreditMemoRuntimeDataContainer or the cast throws. On
            // cash basis the AP account is a fixed resource string at Default level, so the Chart
            // join is not needed.
            VendorCreditMemoRuntimeDataContainer rt =
                       (VendorCreditMemoRuntimeDataContainer)RuntimeData;
            if (rt.IsCashBasis)
            {
                this.AddSchemaMap(
                        ResourceManager.Instance.GetString("ListView.Query.CashBasis"),
                        VendorCreditMemosForJobListViewColumns.APAccount, SqlComplexityLevel.Default);
            }
            else
            {
                this.AddSchemaMap(
                        "min(ACCT.AccountID)",
                        VendorCreditMemosForJobListViewColumns.APAccount,
                        SqlComplexityLevel.Level3);
            }
            this.AddSchemaMap(
                "min(REMIT.AddressLine1)",
                VendorCreditMemosForJobListViewColumns.RemitToAddr1,
                SqlComplexityLevel.Level4);

            this.AddSchemaMap(
                "min(REMIT.AddressLine2)",
                VendorCreditMemosForJobListViewColumns.RemitToAddr2,
                SqlComplexityLevel.Level4);

            this.AddSchemaMap(
                "min(REMIT.City)",
                VendorCreditMemosForJobListViewColumns.RemitToCity,
                SqlComplexityLevel.Level4);

            this.AddSchemaMap(
                "min(REMIT.State)",
                VendorCreditMemosForJobListViewColumns.RemitToState,
                SqlComplexityLevel.Level4);

            this.AddSchemaMap(
                "min(REMIT.Zip)",
                VendorCreditMemosForJobListViewColumns.RemitToZip,
                SqlComplexityLevel.Level4);

            this.AddSchemaMap(
                "min(REMIT.Country)",
                VendorCreditMemosForJobListViewColumns.RemitToCountry,
                SqlComplexityLevel.Level4);

            // ------------------
            //    Detail Columns
            // ------------------
            this.AddSchemaMap(
                "min(SC.StatusName)",
                VendorCreditMemosForJobListViewColumns.STATUS_COLUMN,
                SqlComplexityLevel.Level1);

            this.AddSchemaMap(
                ASSIGNED_TO,
                VendorCreditMemosForJobListViewColumns.ASSIGNEE_CALC_COLUMN,
                SqlComplexityLevel.Level1);

            this.AddSchemaMap(
               "min(SN.Assignee)",
               VendorCreditMemosForJobListViewColumns.ASSIGNEE_COLUMN,
               SqlComplexityLevel.Level1);

            this.AddSchemaMap(
               "min(SN.AssigneeType)",
               VendorCreditMemosForJobListViewColumns.ASSIGNEETYPE_COLUMN,
               SqlComplexityLevel.Level1);

            this.AddSchemaMap(
               "min(SN.Notes )",
               VendorCreditMemosForJobListViewColumns.TrackingNote,
               SqlComplexityLevel.Level1);
        }
    }

}
