/***********************************************************************
    Purpose:    Job list view mappings.
***********************************************************************/

using System;
using Sage.Zenvato.Common;
using Sage.Zenvato.DataTypes;

namespace Sage.Zenvato.DataAccess.Query
{
    /// <summary>
    /// Builds the SQL pieces behind the jobs list view: a FROM clause picked by query complexity
    /// level, a map from each list column to its SQL expression and the level it needs, and an
    /// optional filter that hides inactive jobs. FromField returns one of three FROM texts, keyed
    /// on HighestSqlComplexityLevel. Level 0 reads Jobs only, level 1 adds customer and status
    /// joins, and level 2 adds a CALC derived table that works out actual and estimated revenue per
    /// job. The level 2 text is a template whose date, proposal join and revenue expression come
    /// from the JobsRuntimeDataContainer held in RuntimeData.
    /// </summary>
    public class ListViewJobMap : ListViewBaseMapper
    {
        /// <summary>
        /// Only the J alias exists in this FROM text, so a mapping given JobsLevel0 may refer to J
        /// columns alone.
        /// </summary>
        private const string FROM_FIELD_0 = "Jobs as J";
        /// <summary>
        /// Both joins are LEFT OUTER, so a job with no matching customer or status row still lists,
        /// with its C and S columns NULL.
        /// </summary>
        private const string FROM_FIELD_1 =
            @"Jobs as J
                                LEFT OUTER JOIN Customers as C on J.CustomerRecordNumber = C.CustomerRecordNumber 
                                LEFT OUTER JOIN StatusCode as S on J.StatusGuid = S.StatusKey ";
        /// <summary>
        /// String.Format template: {0} is the cutoff date for actual revenue rows, {1} is the POP
        /// join text and {2} is the per-row estimated revenue expression summed in EST. The CALC
        /// table gives each job TotalActualRevenue, TotalEstRevenue (POP total for BillingMethod 3,
        /// otherwise the EST sum), TotalEstExpense and RevenueDiff. ACTUAL negates Amount, so a
        /// qualifying row of -500 adds 500. Any literal brace added to this text must be doubled,
        /// or String.Format will throw.
        /// </summary>
        private const string FROM_FIELD_2 =
            @"Jobs as J
                                LEFT OUTER JOIN Customers as C on J.CustomerRecordNumber = C.CustomerRecordNumber 
                                LEFT OUTER JOIN StatusCode as S on J.StatusGuid = S.StatusKey 
	            LEFT JOIN (
		            SELECT
			            JOB.JobRecordNumber,
			            ACTUAL.TotalActualRevenue,
			            IF(JOB.BillingMethod = 3, IFNULL(POP.TotalEstRevenuePOP,0), IFNULL(EST.TotalEstRevenueGeneral,0)) as TotalEstRevenue,
			            IFNULL(EST.TotalEstExpenseTemp, CAST(0.0 AS double) ) AS TotalEstExpense,
			            TotalActualRevenue - IF(JOB.BillingMethod = 3, IFNULL(POP.TotalEstRevenuePOP,0), IFNULL(EST.TotalEstRevenueGeneral,0)) AS RevenueDiff
            			
		            FROM
			            JOBS JOB
            			
			            LEFT JOIN (
				            SELECT
					            JOB.JobRecordNumber, 
					            SUM(
					            CASE 
						            WHEN ( (Journal = 0) AND ( ISNULL(CHT.AccountType,0) = 21) ) OR /* General(0), Income(21) */ 
							             ( 
                                            (RowType = 0)                                           /* JrnlRowType_Normal(0) */ 
                                            AND 
                                            (
                                                (Journal = 3) OR 					                    /* Sales(3) */
					                            ( (JROW.Journal = 1) AND (HDR.IsBegBal != 1))       /* CashReceipts (1) */
                                            )
                                         )                                                  OR
					                     ( (JROW.Journal = 1) AND (HDR.IsBegBal = 1))               /* CashReceipts (1) */
					                THEN 
						                -IFNULL(Amount,0)
					            ELSE 
						            0
				            END) AS TotalActualRevenue					            
				            FROM
					            Jobs JOB
					            INNER JOIN JrnlRow JROW
					            ON 
						            JOB.JobRecordNumber = JROW.JobRecordNumber
						            AND JROW.RowDate <= '{0}'
					            INNER JOIN JrnlHdr HDR
					            ON HDR.PostOrder = JROW.PostOrder 
						            AND HDR.TrxIsPosted = 1
            					
					            INNER JOIN Chart CHT
					            ON CHT.GLAcntNumber = JROW.GLAcntNumber
						            AND CHT.AccountType NOT IN (3, 11) /* retainage acnts*/
				            WHERE
					            JOB.BIllingMethod NOT IN ( 0, -1) /* NoProgressBilling, UseDefaultMethod*/
            						
				            GROUP BY
					            JOB.JobRecordNumber	
			            ) ACTUAL
			            ON JOB.JobRecordNumber = ACTUAL.JobRecordNumber            			
            			
			            LEFT JOIN (			
				            SELECT	
					            JEST.JobRecordNumber, 
					            SUM({2}) as TotalEstRevenueGeneral, /* PercentOfProposal */
					            SUM(EstExpenses) as TotalEstExpenseTemp
				            FROM
					            JobEst JEST
					            INNER JOIN Jobs JOB
					            ON JEST.JobRecordNumber = JOB.JobRecordNumber
				            GROUP BY
					            JEST.JobRecordNumber
			            ) EST
			            ON EST.JobRecordNumber = JOB.JobRecordNumber


			            {1}
	            ) CALC
	            ON J.JobRecordNumber = CALC.JobRecordNumber
            ";

        /// <summary>
        /// POP join used when progress billing is off. It yields TotalEstRevenuePOP of 0.00, so the
        /// POP references in the CALC select still resolve.
        /// </summary>
        private string FROM_FIELD_3A =
            @"
                LEFT JOIN ( 
                    SELECT Top 1
                        JobRecordNumber, 
                        0.00 AS TotalEstRevenuePOP
                    FROM
                        Jobs
                ) POP 
                ON POP.JobRecordNumber = JOB.JobRecordNumber
            ";
        /// <summary>
        /// POP join used when progress billing is on. For BillingMethod 3 jobs it sums
        /// ROUND(StockingQuantity * StockingUnitCost, 2) over posted rows whose header has
        /// JournalEx 20 and ProposalAccepted 1. For example, rows of 4 x 2.50 and 1 x 3.00 give
        /// 13.00.
        /// </summary>
        private string FROM_FIELD_3B =
            @"
                LEFT JOIN (
				    SELECT
					    JOB.JobRecordNumber,
					    SUM(ROUND(JROW.StockingQuantity * JROW.StockingUnitCost, 2)) as TotalEstRevenuePOP            			
				    FROM
					    Jobs JOB
					    INNER JOIN JrnlRow JROW
					    ON 
						    JOB.JobRecordNumber = JROW.JobRecordNumber
					    INNER JOIN JrnlHdr HDR
					    ON HDR.PostOrder = JROW.PostOrder 
						    AND HDR.TrxIsPosted = 1
                            AND HDR.JournalEx = 20 
                            AND HDR.ProposalAccepted=1
				    WHERE
					    JOB.BillingMethod = 3 
				    GROUP BY
					    JOB.JobRecordNumber	
			    ) POP  /* PercentOfProposal */
			    ON POP.JobRecordNumber = JOB.JobRecordNumber
            ";
        
        /// <summary>
        /// Estimate expression used with progress billing on. Estimate rows of BillingMethod 3 jobs
        /// add 0 to TotalEstRevenueGeneral, because those jobs take their revenue from POP.
        /// </summary>
        private string FROM_FIELD_REVENUE_PB = @"IF (JOB.BillingMethod = 3, 0, EstRevenue )";
        /// <summary>
        /// Estimate expression used with progress billing off: every estimate row's EstRevenue
        /// counts toward TotalEstRevenueGeneral.
        /// </summary>
        private string FROM_FIELD_REVENUE_NON_PB = @"EstRevenue";

        public ListViewJobMap()
		{
			this.ViewName = "JobsView";
		}

        /// <summary>
        /// Adds a JobIsInactive = 0 condition when active-only viewing is on, and otherwise leaves
        /// the filter container unchanged.
        /// </summary>
        public override void AddStandardFilters(ListViewQueryFilterContainer filter)
        {
            // First set our shouldFilterInActive variable to show active records only if the user has selected
            // show active records only in the preference
            bool shouldFilterInActive = false;
            // A RuntimeData object that implements IActiveRecordsSelection decides the setting
            // itself, and the machine user preference is then not read.
            if (RuntimeData is IActiveRecordsSelection)
            {
                shouldFilterInActive = ((IActiveRecordsSelection)RuntimeData).ShowActiveRecordsOnly;
            }
            else
            {
                PreferenceGroup preferenceGroup = PreferenceGroup.PrefGroupUserPrefKey;
                Preference preference = Preference.PrefIdShowActiveRecordsOnly;
                // With no runtime selection, the stored user preference applies, and it counts as
                // false when it is absent.
                shouldFilterInActive = MachineUserPreferences.GetValue(preferenceGroup, preference, false);
            }
            
            // Then create filter and add it to the list
            if (shouldFilterInActive)
            {
                ListViewQueryFilterSettings showActiveRecordsOnly = new ListViewQueryFilterSettings();
                showActiveRecordsOnly.FieldName = "JobIsInactive";
                showActiveRecordsOnly.Condition = " = 0";
                filter.Add(showActiveRecordsOnly);   
            }
            
            return ;
        }

		/// <summary>
		/// Picks the FROM text for the highest complexity level among the columns in use. Any level
		/// other than JobsLevel0 or JobsLevel1 takes the level 2 path.
		/// </summary>
		public override string FromField
		{
			get 
            {
                string fromString = string.Empty;

                switch (this.HighestSqlComplexityLevel)
                {
                    case (int)ListViewSqlComplexity.JobsLevel0SQLComplexity:
                        // Read through a virtual property, so a subclass can replace the level 0
                        // FROM text.
                        fromString = this.DefaultFromFieldString;
                        break;
                    case (int)ListViewSqlComplexity.JobsLevel1SQLComplexity:
                        fromString =  FROM_FIELD_1;
                        break;
                    case (int)ListViewSqlComplexity.JobsLevel2SQLComplexity:
                    default:                        
                        // The level 2 path needs RuntimeData to be a JobsRuntimeDataContainer. Any
                        // other type makes this cast throw InvalidCastException.
                        JobsRuntimeDataContainer JobsruntimeData = (JobsRuntimeDataContainer)this.RuntimeData;
                        // Becomes {0}: only journal rows dated on or before this day count toward
                        // actual revenue.
                        string date = ListViewBaseMapper.Convert2SQLDate(JobsruntimeData.PTToday);
                        // Becomes {1}: the real proposal sum when progress billing jobs are
                        // enabled, otherwise the zero POP.
                        string fromField0 = JobsruntimeData.isProgressBillingJobsEnabled ? FROM_FIELD_3B : FROM_FIELD_3A;
                        // Becomes {2}, and follows the same flag as {1}, so both always change
                        // together.
                        string fromFieldRevenue = JobsruntimeData.isProgressBillingJobsEnabled ? FROM_FIELD_REVENUE_PB : FROM_FIELD_REVENUE_NON_PB; 
                        fromString = String.Format(FROM_FIELD_2, date, fromField0, fromFieldRevenue);
                        break;
                }
                return fromString;
            }
		}

        /// <summary>
        /// Each call pairs a SQL expression with a list column and the complexity level it needs.
        /// That level must be one whose FROM text defines every alias the expression uses: C and S
        /// need level 1 or 2, and CALC needs level 2.
        /// </summary>
        protected override void BuildSchemaMap()
		{
            this.AddSchemaMap("J.JobGUID", JobsListViewColumns.GUID, (int)ListViewSqlComplexity.DefaultLevelSQLComplexity);
            this.AddSchemaMap("J.JobID", JobsListViewColumns.JobID, (int)ListViewSqlComplexity.DefaultLevelSQLComplexity);
            this.AddSchemaMap("J.JobDescription", JobsListViewColumns.JobDescription, (int)ListViewSqlComplexity.JobsLevel0SQLComplexity);
            this.AddSchemaMap("J.Supervisor", JobsListViewColumns.Supervisor, (int)ListViewSqlComplexity.JobsLevel0SQLComplexity);
            this.AddSchemaMap("J.StartDate", JobsListViewColumns.StartDate, (int)ListViewSqlComplexity.JobsLevel0SQLComplexity);
            this.AddSchemaMap("J.ProjectedEndDate", JobsListViewColumns.ProjectedEndDate, (int)ListViewSqlComplexity.JobsLevel0SQLComplexity);
            this.AddSchemaMap("J.EndDate", JobsListViewColumns.EndDate, (int)ListViewSqlComplexity.JobsLevel0SQLComplexity);
            this.AddSchemaMap("J.Address1", JobsListViewColumns.Address1, (int)ListViewSqlComplexity.JobsLevel0SQLComplexity);
            this.AddSchemaMap("J.Address2", JobsListViewColumns.Address2, (int)ListViewSqlComplexity.JobsLevel0SQLComplexity);
            this.AddSchemaMap("J.City", JobsListViewColumns.City, (int)ListViewSqlComplexity.JobsLevel0SQLComplexity);
            this.AddSchemaMap("J.State", JobsListViewColumns.State, (int)ListViewSqlComplexity.JobsLevel0SQLComplexity);
            this.AddSchemaMap("J.ZIP", JobsListViewColumns.ZIP, (int)ListViewSqlComplexity.JobsLevel0SQLComplexity);
            this.AddSchemaMap("J.Country", JobsListViewColumns.Country, (int)ListViewSqlComplexity.JobsLevel0SQLComplexity);
            this.AddSchemaMap("J.JobType", JobsListViewColumns.Type, (int)ListViewSqlComplexity.JobsLevel0SQLComplexity);
            this.AddSchemaMap("J.PONumber", JobsListViewColumns.PONumber, (int)ListViewSqlComplexity.JobsLevel0SQLComplexity);
            this.AddSchemaMap("J.CustomField0", JobsListViewColumns.CustomField1, (int)ListViewSqlComplexity.JobsLevel0SQLComplexity);
            this.AddSchemaMap("J.CustomField1", JobsListViewColumns.CustomField2, (int)ListViewSqlComplexity.JobsLevel0SQLComplexity);
            this.AddSchemaMap("J.CustomField2", JobsListViewColumns.CustomField3, (int)ListViewSqlComplexity.JobsLevel0SQLComplexity);
            this.AddSchemaMap("J.CustomField3", JobsListViewColumns.CustomField4, (int)ListViewSqlComplexity.JobsLevel0SQLComplexity);
            this.AddSchemaMap("J.CustomField4", JobsListViewColumns.CustomField5, (int)ListViewSqlComplexity.JobsLevel0SQLComplexity);
            this.AddSchemaMap("J.HasPhases", JobsListViewColumns.UsePhases, (int)ListViewSqlComplexity.JobsLevel0SQLComplexity);
            // Cast to bit so the list receives a boolean and not the stored number.
            this.AddSchemaMap("cast(J.JobIsInactive as bit)", JobsListViewColumns.JobIsInactive, (int)ListViewSqlComplexity.JobsLevel0SQLComplexity);		
            // The CASE has no ELSE, so any BillingMethod outside 0 to 3, such as -1, shows as
            // NULL.
            this.AddSchemaMap(
                    @"CASE J.BillingMethod
                               WHEN 0 THEN 'No Progress Billing'
                               WHEN 1 THEN 'Percent of Contract'
                               WHEN 2 THEN 'Percent of Completion'
                               WHEN 3 THEN 'Percent of Proposal'
                           END
                          ", 
                    JobsListViewColumns.BillingMethod,
                    (int)ListViewSqlComplexity.JobsLevel0SQLComplexity);
            // Cast to decimal(16,2), so a stored 12.345 shows with two decimal places.
            this.AddSchemaMap("cast(J.LaborBurdenPercent as decimal(16,2))", JobsListViewColumns.LaborBurdenPercent, (int)ListViewSqlComplexity.JobsLevel0SQLComplexity);
            this.AddSchemaMap("cast(J.RetainagePercent as decimal(16,2))", JobsListViewColumns.RetainagePercent, (int)ListViewSqlComplexity.JobsLevel0SQLComplexity);
                        

            // The level comes from a virtual property, so a subclass can change which FROM text
            // this column forces.
            this.AddSchemaMap("C.CustomerID", JobsListViewColumns.ForCustomer, this.ForCustomerSQLComplexityLevel);
            // COALESCE turns a missing status from the outer join into an empty name and a color
            // of 0.
            this.AddSchemaMap("COALESCE(S.StatusName, '')", JobsListViewColumns.JobStatusName, this.JobStatusSQLComplexityLevel);
            this.AddSchemaMap("COALESCE(S.ARGBColor, 0)", JobsListViewColumns.JobStatusColor, this.JobStatusSQLComplexityLevel);
           
            // Jobs with BillingMethod 0 or -1 show their stored PercentComplete. Other jobs show 0
            // when estimated revenue is 0 or actual revenue is negative, and 100 when actual
            // exceeds estimate. Otherwise they show actual / estimate * 100. Examples: 250 against
            // 1000 gives 25, and 1200 against 1000 gives RevenueDiff 200 and so 100.
            this.AddSchemaMap(@" IF (
			                    J.BillingMethod IN ( 0, -1),  /* NoProgressBilling, UseDefaultMethod*/
			                    PercentComplete,
			                    CASE 
				                    WHEN (TotalEstRevenue = 0) OR ( IFNULL(TotalActualRevenue,0)< 0) THEN 
                    					0
				                    WHEN RevenueDiff > 0 THEN 					
                                        100				
				                    ELSE 
					                    IFNULL(TotalActualRevenue,0) / TotalEstRevenue * 100
			                    END
	                        )", 
                JobsListViewColumns.PercentComplete, 
                (int)ListViewSqlComplexity.JobsLevel2SQLComplexity);

            // Both columns read CALC, so selecting either one forces the level 2 FROM text and its
            // runtime data.
            this.AddSchemaMap("CALC.TotalEstExpense",JobsListViewColumns.Expenses,(int)ListViewSqlComplexity.JobsLevel2SQLComplexity);            
            this.AddSchemaMap("CALC.TotalEstRevenue",JobsListViewColumns.Revenue,(int)ListViewSqlComplexity.JobsLevel2SQLComplexity);            
 		}

        /// <summary>
        /// Level at which the customer ID column is mapped. It must reach a FROM text that joins C.
        /// </summary>
        protected virtual int ForCustomerSQLComplexityLevel
        {
            get { return (int)ListViewSqlComplexity.JobsLevel1SQLComplexity; }
        }

        protected virtual int JobStatusSQLComplexityLevel
        {
            get { return (int)ListViewSqlComplexity.JobsLevel1SQLComplexity; }
        }

        /// <summary>
        /// FROM text returned for JobsLevel0. By default it is the Jobs-only clause.
        /// </summary>
        protected virtual string DefaultFromFieldString
        {
            get { return this.Level0SQLComplexityFromFieldString; }
        }

        /// <summary>
        /// Lets subclasses reach the private level 0 and level 1 FROM texts when they override
        /// DefaultFromFieldString.
        /// </summary>
        protected string Level0SQLComplexityFromFieldString
        {
            get { return  FROM_FIELD_0; }
        }

        protected string Level1SQLComplexityFromFieldString
        {
            get { return FROM_FIELD_1; }
        }
    }
}
