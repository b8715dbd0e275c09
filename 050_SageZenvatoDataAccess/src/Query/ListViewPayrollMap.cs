/***********************************************************************
    Purpose:    Payroll Entries list view mappings.
***********************************************************************/

using Sage.Zenvato.Common;

namespace Sage.Zenvato.DataAccess.Query
{
    /// <summary>
    /// Names of payroll list columns, shared by the mapping and its callers.
    /// </summary>
    public static class PayrollEntriesListViewColumns
    {
        public static readonly string EmployeeID = "EmployeeID" ;
        public static readonly string CheckNum = "CheckNum" ;
        public static readonly string Period = "Period";
        public static readonly string MainAmount = "MainAmount";
        public static readonly string EmployeeName = "EmployeeName";
    }

    /// <summary>
    /// Maps the payroll entries list view to SQL over journal headers, optionally joined to
    /// Employee. AddStandardFilters keeps headers with JrnlKey_Journal 5 that are not beginning
    /// balances. FromField returns the header-only clause only when the highest level is exactly
    /// JournalLevel0, and the Employee join for any other level. Columns that use EMP are mapped at
    /// PayrollEntries levels, which leads to the joined clause.
    /// </summary>
    public class ListViewPayrollMap : ListViewBaseMapper
    {
        private const string FROM_FIELD_DEFAULT = 
            @"
                JrnlHdr HDR
            ";


        
        /// <summary>
        /// LEFT JOIN, so a payroll header with no matching employee still lists, with NULL EMP
        /// columns.
        /// </summary>
        private const string FROM_FIELD1 =
            @"
                JrnlHdr HDR
            

                LEFT JOIN Employee EMP
                ON EMP.EmpRecordNumber = HDR.CustVendId

            ";

		public ListViewPayrollMap()
		{
			this.ViewName = "Payroll";
		}

		public override string FromField
		{
			get 
            {
                // The test is equality, so every level other than JournalLevel0, lower ones
                // included, gets the Employee join.
                if (this.HighestSqlComplexityLevel == (int)ListViewSqlComplexity.JournalLevel0SQLComplexity)
                {
                    return FROM_FIELD_DEFAULT;
                }
                else
                {
                    return FROM_FIELD1;
                }
            }
		}

        public override void AddStandardFilters(ListViewQueryFilterContainer filter)
        {
            // Both conditions are added to the container one after another, with no OR group.
            filter.Add(new ListViewQueryFilterSettings("HDR.JrnlKey_Journal", "=5"));
            filter.Add(new ListViewQueryFilterSettings("HDR.IsBegBal", "=0"));
            return;
        }

        protected override void BuildSchemaMap()
		{
            this.AddSchemaMap("HDR.JrnlKey_Journal", "JrnlKey_Journal", (int)ListViewSqlComplexity.JournalLevel0SQLComplexity);
			this.AddSchemaMap("HDR.JrnlKey_Partner", "JrnlKey_Partner", (int)ListViewSqlComplexity.JournalLevel0SQLComplexity);
			this.AddSchemaMap("HDR.JrnlKey_Per", "JrnlKey_Per", (int)ListViewSqlComplexity.JournalLevel0SQLComplexity);
			this.AddSchemaMap("HDR.JrnlKey_Shadow", "JrnlKey_Shadow", (int)ListViewSqlComplexity.JournalLevel0SQLComplexity);
			this.AddSchemaMap("HDR.JrnlKey_TrxNumber", "JrnlKey_TrxNumber", (int)ListViewSqlComplexity.JournalLevel0SQLComplexity);
            this.AddSchemaMap("EMP.EmployeeID", PayrollEntriesListViewColumns.EmployeeID, (int)ListViewSqlComplexity.PayrollEntriesLevel1SQLComplexity);
            this.AddSchemaMap("HDR.Reference", PayrollEntriesListViewColumns.CheckNum, (int)ListViewSqlComplexity.JournalLevel0SQLComplexity);
			// Same period conversion as the payments view. Examples: 20 gives 6, and 35 gives 7
			// plus NumMonthInYr.
			this.AddSchemaMap(@"
	            CAST(CASE 	
		            WHEN HDR.JrnlKey_Per < 15 THEN HDR.JrnlKey_Per
		            WHEN HDR.JrnlKey_Per < 29 THEN HDR.JrnlKey_Per - 14
		            WHEN HDR.JrnlKey_Per < 42 THEN HDR.JrnlKey_Per - 28  + (SELECT NumMonthInYr FROM General_GL WHERE AcctgModule = 4)
		            ELSE HDR.JrnlKey_Per - 42
	            END as INTEGER)
            ", PayrollEntriesListViewColumns.Period, (int)ListViewSqlComplexity.JournalLevel0SQLComplexity);
			this.AddSchemaMap("HDR.TransactionDate", "TransactionDate", (int)ListViewSqlComplexity.JournalLevel0SQLComplexity);
			// Negated, so a stored -800 shows as 800.
			this.AddSchemaMap("-HDR.MainAmount", PayrollEntriesListViewColumns.MainAmount, (int)ListViewSqlComplexity.JournalLevel0SQLComplexity);
			this.AddSchemaMap("HDR.EndOfPayPeriod", "PayPeriodEnds", (int)ListViewSqlComplexity.JournalLevel0SQLComplexity);
			
            // Shows the header description when no employee matched the join.
            this.AddSchemaMap("IF( EMP.EmployeeID IS NULL, HDR.Description, EMP.EmployeeName)", PayrollEntriesListViewColumns.EmployeeName, (int)ListViewSqlComplexity.PayrollEntriesLevel1SQLComplexity);
			this.AddSchemaMap("EMP.Address1", "EmployeeAddress1", (int)ListViewSqlComplexity.PayrollEntriesLevel1SQLComplexity);
			this.AddSchemaMap("EMP.Address2", "EmployeeAddress2", (int)ListViewSqlComplexity.PayrollEntriesLevel1SQLComplexity);
			this.AddSchemaMap("EMP.City", "EmployeeCity", (int)ListViewSqlComplexity.PayrollEntriesLevel1SQLComplexity);
			this.AddSchemaMap("EMP.State", "EmployeeState", (int)ListViewSqlComplexity.PayrollEntriesLevel1SQLComplexity);
			this.AddSchemaMap("EMP.Zip", "EmployeeZip", (int)ListViewSqlComplexity.PayrollEntriesLevel1SQLComplexity);
            this.AddSchemaMap("EMP.Country", "EmployeeCountry", (int)ListViewSqlComplexity.PayrollEntriesLevel1SQLComplexity);
			// Correlated subquery that sums Amount over rows 1 through 20 of the same PostOrder. A
			// header with no such rows gets NULL.
			this.AddSchemaMap(@"(SELECT SUM(Amount) FROM JrnlRow 
                         WHERE RowNumber BETWEEN 1 and 20 AND PostOrder = HDR.PostOrder
                         GROUP BY PostOrder)", "GrossPay", (int)ListViewSqlComplexity.PayrollEntriesLevel2SQLComplexity);
            // Gives 1 when direct deposit is on and at least one of the four lock flags is 1. A
            // NULL flag counts as 0.
            this.AddSchemaMap(@"CAST( IF(
                                    HDR.UseDirectDeposit=1 AND 
                                    (
                                        (ISNULL(HDR.IsDDDistLocked1,0) = 1) OR
                                        (ISNULL(HDR.IsDDDistLocked2,0) = 1) OR
                                        (ISNULL(HDR.IsDDDistLocked3,0) = 1) OR
                                        (ISNULL(HDR.IsDDDistLocked4,0) = 1)
                                    ),
                                    1, 
                                    0
                                ) AS BIT)", "Transmitted", (int)ListViewSqlComplexity.JournalLevel0SQLComplexity);
            this.AddSchemaMap("HDR.TRXIsPosted", "IsPosted", (int)ListViewSqlComplexity.DefaultLevelSQLComplexity);
            this.AddSchemaMap("HDR.PostOrder", "HDRPostOrder", (int)ListViewSqlComplexity.JournalLevel0SQLComplexity);
            this.AddSchemaMap("HDR.JournalGUID", "GUID", (int)ListViewSqlComplexity.JournalLevel0SQLComplexity);
        }
    }
}
