/*
 * Describes the payroll-entries-for-job list view as SQL pieces. The constructor names the view,
 * AddStandardFilters supplies fixed conditions on header and row columns, and FromField picks the
 * FROM text. BuildSchemaMap pairs each output column with a SQL expression, a numeric tag and
 * sometimes a flag. Columns tagged 1 read EMP, which only FROM_FIELD_1 joins, and FromField
 * returns that text when HighestSqlComplexityLevel is 1 or 2. Every expression relies on the
 * aliases HDR, ROWS, GPR and EMP defined in the FROM texts.
 */
using System;
using Sage.Zenvato.Common;

namespace Sage.Zenvato.DataAccess.Query
{
    /// <summary>
    /// Schema Class Map for the Payroll Entries for Job list view
    /// </summary>
    public class ListViewPayrollEntriesForJobMap : ListViewBaseMapper
    {
        #region Constructors

        /// <summary>
        /// Default Constructor
        /// </summary>
        public ListViewPayrollEntriesForJobMap()
        {
            ViewName = "PayrollEntriesForJob";
        }
        #endregion

        #region Overrides

        // Override FROM_FIELD constants below; This is the view definition representing the FROM_FIELD component of the QueryFieldColumn
        private const string FROM_FIELD_0 = @"
                JrnlHdr HDR
				INNER JOIN JrnlRow ROWS
				    ON ROWS.PostOrder = HDR.PostOrder
                LEFT JOIN GENERAL_PR GPR ON GPR.AcctgModule = 3";

        /// <summary>
        /// Same as FROM_FIELD_0 plus a LEFT JOIN to Employee on EmpRecordNumber. Rows with no
        /// matching employee are kept, and their EMP columns are NULL.
        /// </summary>
        private const string FROM_FIELD_1 = @"
                JrnlHdr HDR
				INNER JOIN JrnlRow ROWS
				    ON ROWS.PostOrder = HDR.PostOrder
                LEFT JOIN GENERAL_PR GPR ON GPR.AcctgModule = 3
                LEFT JOIN Employee EMP
                    ON ROWS.EmpRecordNumber = EMP.EmpRecordNumber
            ";

        /// <summary>
        /// Used in the contruction of queries to add standard filter settigns.
        /// </summary>
        /// <param name="filter"> Filter to which to add the standard filter settings. </param>
        public override void AddStandardFilters(ListViewQueryFilterContainer filter)
        {
            // Each setting pairs a column with the comparison text appended to it, operator
            // included; the spacing varies, but each forms a full condition. The header must have
            // JournalEx 13, zero partner and shadow keys, and IsBegBal 0.
            filter.Add(new ListViewQueryFilterSettings("HDR.JournalEx", "=13"));
            filter.Add(new ListViewQueryFilterSettings("HDR.JrnlKey_Partner", " =0"));
            filter.Add(new ListViewQueryFilterSettings("HDR.JrnlKey_Shadow", " = 0"));
            filter.Add(new ListViewQueryFilterSettings("HDR.IsBegBal", "=0"));
            // Limits rows to numbers 1 through 20, the same range that the PayType CASE (RowNumber
            // - 1 from 0 to 19) and the GrossPay subquery cover.
            filter.Add(new ListViewQueryFilterSettings("ROWS.RowNumber", " BETWEEN 1 AND 20"));
        }

        public override string FromField
        {
            get
            {
                // Stays empty for any level other than 0, 1 or 2, such as -1, so the view then has
                // no FROM text.
                string value = string.Empty;

                // For example, level 0 returns FROM_FIELD_0, and level 1 or 2 returns
                // FROM_FIELD_1. Both texts join GENERAL_PR on AcctgModule = 3 alone, with no
                // reference to HDR or ROWS, so every row pairs with each GENERAL_PR row that has
                // that value.
                switch (HighestSqlComplexityLevel)
                {
                    case 0:
                        value = FROM_FIELD_0;
                        break;
                    case 1:
                    case 2:
                        value = FROM_FIELD_1;
                        break;
                }
                return value;
            }
        }

        /// <summary>
        /// Method that should be used to construct the list of query fields contained in Schema.
        /// </summary>
        protected override void BuildSchemaMap()
        {
            // Header keys are wrapped in MIN so they can be selected beside the SUM columns. They
            // are tagged 0, like the other expressions here that read only HDR or ROWS.
            AddSchemaMap("MIN(HDR.JrnlKey_Journal)", PayrollEntriesForJobListViewColumns.JrnlKey_Journal, 0);
            AddSchemaMap("MIN(HDR.JrnlKey_Partner)", PayrollEntriesForJobListViewColumns.JrnlKey_Partner, 0);
            AddSchemaMap("MIN(HDR.JrnlKey_Per)", PayrollEntriesForJobListViewColumns.JrnlKey_Per, 0);
            AddSchemaMap("MIN(HDR.JrnlKey_Shadow)", PayrollEntriesForJobListViewColumns.JrnlKey_Shadow, 0);
            AddSchemaMap("MIN(HDR.JrnlKey_TrxNumber)", PayrollEntriesForJobListViewColumns.JrnlKey_TrxNumber, 0);


            // EMP-reading columns carry tag 1, the lowest level at which FromField supplies the
            // Employee join.
            AddSchemaMap("MIN(EMP.EmployeeID)", PayrollEntriesForJobListViewColumns.EmployeeID, 1);
            // CheckNumber is filled from HDR.Reference.
            AddSchemaMap("MIN(HDR.Reference)", PayrollEntriesForJobListViewColumns.CheckNumber, 0);
            AddSchemaMap("MIN(HDR.TransactionDate)", PayrollEntriesForJobListViewColumns.TransactionDate, 0);

            // Picks a GPR column by row position: RowNumber - 1 gives the field index, and
            // EMP.HourlyEmpType = -1 selects SalaryFieldsNN while any other value selects
            // HourlyFieldsNN. For example, RowNumber 5 reaches WHEN 4 and yields
            // GPR.SalaryFields04 for -1, or GPR.HourlyFields04 otherwise. With no employee
            // matched, HourlyEmpType is NULL, which fails WHEN -1 and falls to HourlyFields.
            // Positions outside 0 to 19 yield NULL.
            AddSchemaMap(@"
                     CASE ROWS.RowNumber - 1
                        WHEN 0 THEN 
                            CASE EMP.HourlyEmpType
	                            WHEN -1 THEN GPR.SalaryFields00
                            ELSE
                                GPR.HourlyFields00			                        		
                            END
                        WHEN 1 THEN 
                            CASE EMP.HourlyEmpType
	                            WHEN -1 THEN GPR.SalaryFields01
                            ELSE
                                GPR.HourlyFields01
                            END	                                
                        WHEN 2 THEN 
                            CASE EMP.HourlyEmpType
	                            WHEN -1 THEN GPR.SalaryFields02
                            ELSE
                                GPR.HourlyFields02
                            END
                        WHEN 3 THEN 
                            CASE EMP.HourlyEmpType
	                            WHEN -1 THEN GPR.SalaryFields03
                            ELSE
                                GPR.HourlyFields03
                            END			                        
                        WHEN 4 THEN 
                            CASE EMP.HourlyEmpType
	                            WHEN -1 THEN GPR.SalaryFields04
                            ELSE
                                GPR.HourlyFields04
                            END
                        WHEN 5 THEN 
                            CASE EMP.HourlyEmpType
	                            WHEN -1 THEN GPR.SalaryFields05
                            ELSE
                                GPR.HourlyFields05
                            END
                        WHEN 6 THEN 
                            CASE EMP.HourlyEmpType
	                            WHEN -1 THEN GPR.SalaryFields06
                            ELSE
                                GPR.HourlyFields06
                            END
                        WHEN 7 THEN 
                            CASE EMP.HourlyEmpType
	                            WHEN -1 THEN GPR.SalaryFields07
                            ELSE
                                GPR.HourlyFields07
                            END
                        WHEN 8 THEN 
                            CASE EMP.HourlyEmpType
	                            WHEN -1 THEN GPR.SalaryFields08
                            ELSE
                                GPR.HourlyFields08
                            END
                        WHEN 9 THEN 
                            CASE EMP.HourlyEmpType
	                            WHEN -1 THEN GPR.SalaryFields09
                            ELSE
                                GPR.HourlyFields09
                            END
                        WHEN 10 THEN 
                            CASE EMP.HourlyEmpType
	                            WHEN -1 THEN GPR.SalaryFields10
                            ELSE
                                GPR.HourlyFields10
                            END
                        WHEN 11 THEN 
                            CASE EMP.HourlyEmpType
	                            WHEN -1 THEN GPR.SalaryFields11
                            ELSE
                                GPR.HourlyFields11
                            END
                        WHEN 12 THEN 
                            CASE EMP.HourlyEmpType
	                            WHEN -1 THEN GPR.SalaryFields12
                            ELSE
                                GPR.HourlyFields12
                            END		                        
                        WHEN 13 THEN 
                            CASE EMP.HourlyEmpType
	                            WHEN -1 THEN GPR.SalaryFields13
                            ELSE
                                GPR.HourlyFields13
                            END
                        
                        WHEN 14 THEN 
                            CASE EMP.HourlyEmpType
	                            WHEN -1 THEN GPR.SalaryFields14
                            ELSE
                                GPR.HourlyFields14
                            END
                        WHEN 15 THEN 
                            CASE EMP.HourlyEmpType
	                            WHEN -1 THEN GPR.SalaryFields15
                            ELSE
                                GPR.HourlyFields15
                            END
                        WHEN 16 THEN 
                            CASE EMP.HourlyEmpType
	                            WHEN -1 THEN GPR.SalaryFields16
                            ELSE
                                GPR.HourlyFields16
                            END
                        WHEN 17 THEN 
                            CASE EMP.HourlyEmpType
	                            WHEN -1 THEN GPR.SalaryFields17
                            ELSE
                                GPR.HourlyFields17
                            END
                        WHEN 18 THEN 
                            CASE EMP.HourlyEmpType
	                            WHEN -1 THEN GPR.SalaryFields18
                            ELSE
                                GPR.HourlyFields18
                            END
                        WHEN 19 THEN 
                            CASE EMP.HourlyEmpType
	                            WHEN -1 THEN GPR.SalaryFields19
                            ELSE
                                GPR.HourlyFields19
                            END
                        END", PayrollEntriesForJobListViewColumns.PayType, 1, true);

            // Only RowType 0 rows add to the sum, and all other rows add 0.0. JobHours sums
            // StockingUnitCost, while JobAmount below sums Amount over the same rows. For example,
            // RowType 0 rows with Amount 100 and 50 plus a RowType 12 row with 20 give JobAmount
            // 150 and LaborBurdenAmount 20.
            AddSchemaMap(@"
                    SUM(
                        CASE 
	                        When ROWS.RowType = 0 THEN ROWS.StockingUnitCost
	                        ELSE 0.0	
                        END)", PayrollEntriesForJobListViewColumns.JobHours, 0);
            AddSchemaMap(@"
                    SUM( 
                        CASE 
                            When ROWS.RowType = 0 THEN ROWS.Amount  
                            ELSE 0.0	
                        END)", PayrollEntriesForJobListViewColumns.JobAmount);

            // Maps JrnlKey_Per to Period in bands: values below 15 are kept, 15 to 28 subtract 14,
            // 29 to 41 subtract 28 and add NumMonthInYr from General_GL where AcctgModule = 4, and
            // anything else subtracts 42. With NumMonthInYr 12, a value of 20 gives 6, 30 gives 14
            // and 45 gives 3. If the subquery finds no row, the third band yields NULL.
            AddSchemaMap(@"
	            CAST(CASE 	
		            WHEN HDR.JrnlKey_Per < 15 THEN HDR.JrnlKey_Per
		            WHEN HDR.JrnlKey_Per < 29 THEN HDR.JrnlKey_Per - 14
		            WHEN HDR.JrnlKey_Per < 42 THEN HDR.JrnlKey_Per - 28  + (SELECT NumMonthInYr FROM General_GL WHERE AcctgModule = 4)
		            ELSE HDR.JrnlKey_Per - 42
	            END as INTEGER)
            ", PayrollEntriesForJobListViewColumns.Period, 1, true);
            AddSchemaMap("MIN(HDR.EndOfPayPeriod)", PayrollEntriesForJobListViewColumns.PayPeriodEnds, 0);
            // Falls back to the header Description when the LEFT JOIN found no employee, so
            // unmatched entries still show a name.
            AddSchemaMap(@"
                    MIN(IF( EMP.EmployeeID IS NULL, HDR.Description, EMP.EmployeeName))", PayrollEntriesForJobListViewColumns.EmpName, 1);
            AddSchemaMap("MIN(EMP.Address1)", PayrollEntriesForJobListViewColumns.EmpAddr1, 1);
            AddSchemaMap("MIN(EMP.Address2)", PayrollEntriesForJobListViewColumns.EmpAddr2, 1);
            AddSchemaMap("MIN(EMP.City)", PayrollEntriesForJobListViewColumns.EmpCity, 1);
            AddSchemaMap("MIN(EMP.State)", PayrollEntriesForJobListViewColumns.EmpState, 1);
            AddSchemaMap("MIN(EMP.Zip)", PayrollEntriesForJobListViewColumns.EmpZip, 1);
            AddSchemaMap("MIN(EMP.Country)", PayrollEntriesForJobListViewColumns.EmpCountry, 1);
            // Correlated on HDR.PostOrder, this sums Amount over rows 1 through 20 of the whole
            // entry, whichever ROWS the outer query keeps. It is the only expression tagged 2.
            AddSchemaMap(@"
                    (SELECT SUM(Amount) FROM JrnlRow
                       WHERE RowNumber BETWEEN 1 and 20 AND PostOrder = HDR.PostOrder)", PayrollEntriesForJobListViewColumns.GrossPay, 2);
            // Negates the header MainAmount, so a MainAmount of -500 shows as 500.
            AddSchemaMap("MIN(0-HDR.MainAmount)", PayrollEntriesForJobListViewColumns.CheckAmount, 0);
            // Yields 1 only when UseDirectDeposit is 1 and at least one of the four lock flags is
            // 1. ISNULL counts a NULL flag as 0, and the result is cast to BIT.
            AddSchemaMap(@"MIN(CAST( IF(
                                    HDR.UseDirectDeposit=1 AND 
                                    (
                                        (ISNULL(HDR.IsDDDistLocked1,0) = 1) OR
                                        (ISNULL(HDR.IsDDDistLocked2,0) = 1) OR
                                        (ISNULL(HDR.IsDDDistLocked3,0) = 1) OR
                                        (ISNULL(HDR.IsDDDistLocked4,0) = 1)
                                    ),
                                    1, 
                                    0
                                  ) AS BIT))", PayrollEntriesForJobListViewColumns.Transmitted, 0);
            // Constant 0.0 with no tag or flag; no source column feeds it.
            AddSchemaMap("0.0", PayrollEntriesForJobListViewColumns.LaborBurdenPercentage);
            // Follows the same pattern as JobAmount but counts only RowType 12 rows.
            AddSchemaMap(@"
                    SUM(
                        CASE 
                            When ROWS.RowType = 12 THEN ROWS.Amount
                            ELSE 0.0	
                        END)", PayrollEntriesForJobListViewColumns.LaborBurdenAmount);
            // DistNumber and JournalGUID, like PayType and Period, are plain expressions outside
            // any MIN or SUM, and they are the entries passed true; these two carry tag -1.
            AddSchemaMap("ROWS.DistNumber", PayrollEntriesForJobListViewColumns.DistNumber, -1, true);
            AddSchemaMap("MIN(HDR.TrxIsPosted)", PayrollEntriesForJobListViewColumns.TrxIsPosted);
            AddSchemaMap("MIN(HDR.PostOrder)", PayrollEntriesForJobListViewColumns.PostOrder);
            AddSchemaMap("HDR.JournalGUID", PayrollEntriesForJobListViewColumns.Guid, -1, true);

        }

        #endregion

    }
}
