/*
 * Maps the checks list view onto SQL: the constructor names the view, BuildSchemaMap registers
 * each SQL expression with the alias the list view uses, AddStandardFilters supplies fixed
 * conditions, and FromField assembles the FROM clause. FromField adds joins by the value of
 * HighestSqlComplexityLevel, and the columns registered with SqlComplexity.Default read only
 * tables joined at that level, so the two must stay in step.
 */
using Sage.Zenvato.Common;
using System.Linq;
using System.Text;

namespace Sage.Zenvato.DataAccess.Query
{
    /// <summary>
    /// Class for query building for listiview "checks" with default column schema
    /// </summary>
    public class ListViewWriteChecksMap : ListViewBaseMapper
    {
        #region Constants

        /// <summary>
        /// Base tables; every join in the other fragments hangs off HDR, so this text must come
        /// first.
        /// </summary>
        private const string FROM_DEFAULT =
           @"
                JrnlHdr HDR 

                LEFT JOIN Vendors VEND
                ON VEND.VendorRecordNumber = HDR.CustVendId
            ";

        /// <summary>
        /// MAINROW is the first journal row of a check, and JR counts each check's rows with
        /// RowNumber above zero; ExpenseAccount and Job read that count.
        /// </summary>
        private const string FROM_LEVEL1 =
            @"
                LEFT JOIN Chart CRT 
                ON CRT.GLAcntNumber = HDR.GLAcntNumber                             
          
                LEFT JOIN JrnlRow MAINROW 
                ON HDR.PostOrder = MAINROW.PostOrder AND MAINROW.RowNumber = 1

                LEFT JOIN 
	                (SELECT 
		                SUM(CASE WHEN JROW.RowNumber > 0 THEN 1 ELSE 0 END) AS Total, 
		                JROW.PostOrder 
	                FROM JrnlRow JROW 
	                GROUP BY JROW.PostOrder) JR on HDR.PostOrder = JR.PostOrder
                LEFT JOIN Chart EXPACCT 
                ON EXPACCT.GLAcntNumber = MAINROW.GLAcntNumber

                LEFT JOIN Jobs JOB 
                ON JOB.JobRecordNumber = MAINROW.JobRecordNumber
    
                LEFT JOIN PaymentMethod PM
                ON PM.RecordNumber = HDR.PayMethodRecNum
                ";

        private const string FROM_TRACKING = @"
            LEFT JOIN StatusNote SN ON HDR.PostOrder = SN.PostOrder
            LEFT JOIN StatusCode SC ON SC.RecordNumber = SN.StatusId
            ";
        #endregion

        /// <summary>
        /// C'tor
        /// </summary>
        public ListViewWriteChecksMap()
        {
            this.ViewName = "Checks";            
        }


        /// <summary>
        /// From table(s) to use in query
        /// </summary>
        public override string FromField
        {
            get
            {
                StringBuilder tables = new StringBuilder();

                // Below Minimum the getter returns an empty string; at Default or higher both join
                // fragments follow the base tables, in that order.
                if (this.HighestSqlComplexityLevel >= (int)SqlComplexity.Minimum)
                {
                    tables.Append(FROM_DEFAULT);
                }

                if (this.HighestSqlComplexityLevel >= (int)SqlComplexity.Default)
                {
                    tables.Append(FROM_LEVEL1);
                    tables.Append(FROM_TRACKING);
                }

                return tables.ToString();
            }
        }

        /// <summary>
        /// Add required (non-modifiable) filters to list
        /// </summary>
        /// <param name="filter">Current lookup options</param>
        public override void AddStandardFilters(ListViewQueryFilterContainer filter)
        {
            // Each setting pairs a column with condition text that begins with the operator;
            // together they keep rows with JournalEx 7, Module P, R or a space, and zero partner,
            // shadow and beginning-balance flags.
            filter.Add(new ListViewQueryFilterSettings("HDR.JournalEx", " = 7"));
            filter.Add(new ListViewQueryFilterSettings("HDR.Module", " IN ('P','R', ' ')"));
            filter.Add(new ListViewQueryFilterSettings("HDR.JrnlKey_Partner", " =0")); // 0 if not applied
            filter.Add(new ListViewQueryFilterSettings("HDR.JrnlKey_Shadow", " = 0")); // 0 for original (non-shadow)
            filter.Add(new ListViewQueryFilterSettings("HDR.IsBegBal", "=0")); // 0 for non begbl
        }

        /// <summary>
        /// Map database columns to schema for ListView
        /// </summary>
        protected override void BuildSchemaMap()
        {
          // Joins assignee and assignee type with a pipe, so assignee 'ABC' of type 1 gives
          // 'ABC|1'; string.Format has no arguments here and returns the text unchanged.
          string assignedToForSort = string.Format("(SN.Assignee + '|' + CAST(SN.AssigneeType as varchar(2)))");

          AddSchemaMap("HDR.JrnlKey_Journal", "JrnlKey_Journal", -1);
          AddSchemaMap("HDR.JrnlKey_Partner", "JrnlKey_Partner", -1);
          AddSchemaMap("HDR.JrnlKey_Per", "JrnlKey_Per", -1);
          AddSchemaMap("HDR.JrnlKey_Shadow", "JrnlKey_Shadow", -1);
          AddSchemaMap("HDR.JrnlKey_TrxNumber", "JrnlKey_TrxNumber", -1);

          AddSchemaMap("Vend.VendorID", WriteChecksListViewColumns.VendorId, -1);

          AddSchemaMap("HDR.Reference", "CheckNumber");
          // Folds the stored period into a smaller number: 5 stays 5, 20 gives 6, 30 gives 2 plus
          // NumMonthInYr from General_GL, so 14 when that value is 12, and 45 gives 3.
          AddSchemaMap(
                  @"
	            CAST(CASE 	
		            WHEN HDR.JrnlKey_Per < 15 THEN HDR.JrnlKey_Per
		            WHEN HDR.JrnlKey_Per < 29 THEN HDR.JrnlKey_Per - 14
		            WHEN HDR.JrnlKey_Per < 42 THEN HDR.JrnlKey_Per - 28  + (SELECT NumMonthInYr FROM General_GL WHERE AcctgModule = 4)
		            ELSE HDR.JrnlKey_Per - 42
	            END as INTEGER)
            ",
                "Period");
          AddSchemaMap("HDR.TransactionDate", "TransactionDate", -1);
          AddSchemaMap("-HDR.MainAmount", "MainAmount");
          AddSchemaMap("CRT.AccountId", "CashAccount", (int)SqlComplexity.Default);
          // When no vendor row joins, VEND.VendorID is null and the header description is shown in
          // place of the transaction name.
          AddSchemaMap("IF( VEND.VendorID IS NULL, HDR.Description, HDR.TrxName)", "CustVendName");
          AddSchemaMap("HDR.TrxAddress1", "Address1");
          AddSchemaMap("HDR.TrxAddress2", "Address2");
          AddSchemaMap("HDR.TrxCity", "City");
          AddSchemaMap("HDR.TrxState", "State");
          AddSchemaMap("HDR.TrxZip", "Zip");
          AddSchemaMap("HDR.TrxCountry", "Country");
          AddSchemaMap("HDR.Memo", "Memo");
          // With JR.Total of 0 the account is blank, with 1 it is the first row's account, and
          // with 3 rows it shows SPLIT.
          AddSchemaMap(
                  @"CASE
		                    WHEN JR.Total = 0 THEN '' 
		                    WHEN JR.Total = 1 THEN EXPACCT.AccountID 
		                    ELSE 'SPLIT' 
	                    END", "ExpenseAccount", (int)SqlComplexity.Default);
          AddSchemaMap("HDR.Description", "Description");
          // Unlike ExpenseAccount, a Total of 0 also gives SPLIT, since only exactly one row
          // yields the job ID.
          AddSchemaMap(
                  @"CASE 
		                    WHEN JR.Total = 1 THEN JOB.JobID
		                    ELSE 'SPLIT'
	                    END", "Job", (int)SqlComplexity.Default);
          // Any nonzero RecurNumber becomes bit 1, so the column is a flag rather than the number
          // itself.
          AddSchemaMap("CAST(CASE WHEN HDR.RecurNumber=0 THEN 0 ELSE 1 END AS Bit)", "Recurring");

			    AddSchemaMap("PM.PaymentMethodDesc", "PaymentMethodDesc", (int)SqlComplexity.Default);

          // SC and SN come from FROM_TRACKING, which is appended only at Default level, matching
          // the level these columns pass.
          AddSchemaMap("SC.StatusName", WriteChecksListViewColumns.TRACKING_STATUS, (int)SqlComplexity.Default);
          AddSchemaMap(assignedToForSort, WriteChecksListViewColumns.ASSIGNED_TO, (int)SqlComplexity.Default);
          AddSchemaMap("SN.Assignee", WriteChecksListViewColumns.ASSIGNEE, (int)SqlComplexity.Default);
          AddSchemaMap("SN.AssigneeType", WriteChecksListViewColumns.ASSIGNEE_TYPE, (int)SqlComplexity.Default);
          AddSchemaMap("SN.Notes", WriteChecksListViewColumns.TRACKING_NOTE, (int)SqlComplexity.Default);

          AddSchemaMap("HDR.TrxIsPosted", "IsPosted", -1);
          AddSchemaMap("HDR.PostOrder", "PostOrder", -1);
          AddSchemaMap("HDR.JournalGUID", "GUID", -1);
      }
   }
}
