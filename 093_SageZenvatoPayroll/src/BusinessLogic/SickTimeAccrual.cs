/*
 * Sets up the sick-time benefit in the payroll setup wizard by giving TimeAccrual sick-specific
 * benefit types, a wizard page and resource formula names. Create finds or makes the employee
 * payroll fields for accrued, remaining and taken hours, and Load finds their saved indexes and
 * passes them to the base LoadData. SaveForLater, which Finish simply calls, flags those fields
 * and picks the company accrual formula that matches the chosen frequency. It then saves defaults
 * and writes the company formulas and up to three employee-level formulas. The three field
 * properties are shared state: if none of them is set, SaveForLater returns false and writes
 * nothing.
 */
using Sage.Zenvato.Payroll.Properties;
using Sage.Zenvato.DataTypes;
using Sage.Zenvato.BusinessLogic;

namespace Sage.Zenvato.Payroll.BusinessLogic
{
	/// <summary>
	/// Sick-time variant of TimeAccrual; every constructor tags the instance with the SickAccrued
	/// benefit type, wizard page ID 8 and the name "Sick Time".
	/// </summary>
	public class SickTimeAccrual : TimeAccrual
	{
        #region Construction and Finalization

        /// <summary>
        /// Chains to the wizard constructor with a null model, so the sick-time tags are still
        /// applied.
        /// </summary>
        public SickTimeAccrual()
            : this(null)
		{
		}

        /// <summary>
        /// Passes the wizard model to the base, then applies the sick-time tags.
        /// </summary>
        public SickTimeAccrual(PayrollSetupWizardModel payrollSetupWizard)
            : base(payrollSetupWizard)
        {
            PayrollBenefitType = PayrollBenefitType.SickAccrued;
            PayrollWizardPageID = 8;
            this.Name = "Sick Time";
        }
		        
        /// <summary>
        /// Builds an accrual from explicit settings handed to the base; the tags are repeated here
        /// because this overload does not chain to the wizard constructor.
        /// </summary>
        public SickTimeAccrual(decimal? yearlyHoursGiven, 
							   TimeAccrualFrequencyType frequencyOfHoursReceived,
							   bool hoursCarryOverNextYear,
							   decimal maxHoursToCarryOverNextYear)
            : base(yearlyHoursGiven, frequencyOfHoursReceived, hoursCarryOverNextYear, maxHoursToCarryOverNextYear)
		{
            PayrollBenefitType = PayrollBenefitType.SickAccrued;
            PayrollWizardPageID = 8;
            this.Name = "Sick Time";
		}

        #endregion Construction and Finalization

        #region Properties

        /// <summary>
        /// The four formula-name overrides give the base class resource names: the first three name
        /// the company accrual formula for each frequency, while ProrateCompanyFormulaName returns
        /// the company remaining-hours formula name.
        /// </summary>
        protected override string ProrateFormulaName
        {
            get
            {
                return Resources.PayrollSetup_SickAccrue_FormulaName_ProrateCompany;
            }
        }

        protected override string BeginOfYearFormulaName
        {
            get
            {
                return Resources.PayrollSetup_SickAccrue_FormulaName_BegOfYearCompany;
            }
        }

        protected override string HireDateFormulaName
        {
            get
            {
                return Resources.PayrollSetup_SickAccrue_FormulaName_HireDateCompany;
            }
        }

        protected override string ProrateCompanyFormulaName
        {
            get
            {
                return Resources.PayrollSetup_SickRemain_FormulaName_ProrateCompany;
            }
        }

        #endregion Properties

        #region Methods

        /// <summary>
        /// Prepares the employee payroll fields only when a frequency is chosen; with frequency
        /// None nothing changes, and true is returned in every case.
        /// </summary>
        public override bool Create()
        {
			if (this.FrequencyOfHoursReceived != TimeAccrualFrequencyType.None)
			{
				// If any one of the three fields is missing, all three are looked up and reset
				// together, so after this block they come from the same pass.
				if (AccruedTimePayrollField == null || RemainTimePayrollField == null || TakenTimePayrollField == null)
				{					
					// Whatever field the lookup returns for the benefit type has its name,
					// Employee category, benefit type and NotUsed status overwritten here.
					AccruedTimePayrollField									  = PayrollField.FindExistingOrEmptyEmployeePayrollField(PayrollFieldCategory.Employee, PayrollBenefitType.SickAccrued);
					AccruedTimePayrollField.PayrollFieldName				  = Resources.PayrollSetup_SickAccrue_PayrollFieldName;                                       
					AccruedTimePayrollField.PayrollFieldCategory			  = PayrollFieldCategory.Employee;
					AccruedTimePayrollField.BenefitType					      = PayrollBenefitType.SickAccrued;
					AccruedTimePayrollField.Status						      = PRStatusTracking.NotUsed;

					RemainTimePayrollField									  = PayrollField.FindExistingOrEmptyEmployeePayrollField(PayrollFieldCategory.Employee, PayrollBenefitType.SickRemain);
					RemainTimePayrollField.PayrollFieldName				      = Resources.PayrollSetup_SickRemain_PayrollFieldName;                                       
					RemainTimePayrollField.PayrollFieldCategory			      = PayrollFieldCategory.Employee;
					RemainTimePayrollField.BenefitType					      = PayrollBenefitType.SickRemain;
					RemainTimePayrollField.Status						      = PRStatusTracking.NotUsed;

					TakenTimePayrollField									  = PayrollField.FindExistingOrEmptyEmployeePayrollField(PayrollFieldCategory.Employee, PayrollBenefitType.SickTaken);
					TakenTimePayrollField.PayrollFieldName				      = Resources.PayrollSetup_SickTaken_PayrollFieldName;                                       
					TakenTimePayrollField.PayrollFieldCategory			      = PayrollFieldCategory.Employee;
					TakenTimePayrollField.BenefitType					      = PayrollBenefitType.SickTaken;
					TakenTimePayrollField.Status						      = PRStatusTracking.NotUsed;
				}
			}
			return true;
		}

		/// <summary>
		/// Finds the saved index of each sick-time employee field by benefit type and lets the base
		/// LoadData rebuild state from those three positions; true is returned whatever was found.
		/// </summary>
		public override bool Load()
		{
			// Saved payroll
            int accrualsIndex = PayrollField.FindEmployeePayrollFieldIndex(PayrollFieldCategory.Employee, PayrollBenefitType.SickAccrued);
            int remainsIndex = PayrollField.FindEmployeePayrollFieldIndex(PayrollFieldCategory.Employee, PayrollBenefitType.SickRemain);
            int takenIndex = PayrollField.FindEmployeePayrollFieldIndex(PayrollFieldCategory.Employee, PayrollBenefitType.SickTaken);

            LoadData(accrualsIndex, remainsIndex, takenIndex);

			return true;
		}

        public override bool SaveForLater(bool singletonsSavedByParent)
        {
            // An incomplete wizard page saves nothing and reports false.
            if (!IsCompleted)
            {
                return false;
            }

            // Nothing to save
            if (AccruedTimePayrollField == null && RemainTimePayrollField == null && TakenTimePayrollField == null)
            {
                // With no fields there is nothing to flag or reference, so false is returned and
                // no formula is written.
                return false;
            }

            // After the previous check, this case means only the accrued field exists; when a
            // lump-sum conversion is required, the base SaveLumpSumData does the save and none of
            // the formulas below are written.
            if (LumpSumConversionRequired && RemainTimePayrollField == null && TakenTimePayrollField == null)
            {
                SaveLumpSumData();
                return true;
            }

            // These stay empty when the frequency is None, and they are read again when the
            // company accrual formula is saved.
            string sickAccrualFormulaId = string.Empty;
            string sickAccrualFormula = string.Empty;
            string sickAccrualFormulaName = string.Empty;

            // Fiscal year of the current GL period, passed along with the formula name.
            uint currentFiscalYear = GLPeriods.Instance.YearOfCurrentPeriod;

            if (AccruedTimePayrollField != null)
            {
                // Values to use in our formulas
                decimal yearlyHoursgiven = 0M;
                // Missing yearly or carry-over values fall back to 0 so the formula text always
                // gets numbers; for example, YearlyHoursGiven null and MaxHoursToCarryOverNextYear
                // 40 are formatted as 0 and 40.
                if (YearlyHoursGiven.HasValue)
                {
                    yearlyHoursgiven = YearlyHoursGiven.Value;
                }

                decimal hoursCarryoverNextYear = 0M;
                if (MaxHoursToCarryOverNextYear.HasValue)
                {
                    hoursCarryoverNextYear = MaxHoursToCarryOverNextYear.Value;
                }

                // The accrued field is marked calculable and memo first; the check after the
                // switch can set Calculateable back to false.
                AccruedTimePayrollField.Calculateable   = true;
                AccruedTimePayrollField.Memo            = true;

                // Each frequency picks a formula ID, a name and a text formatted from a resource
                // template with the arguments in order: carry-over cap, yearly hours, then field
                // names. Beginning of year uses the accrued, taken and remain names,
                // AfterEachCalendarMonth uses the hire-date resources with only the remain name,
                // and Prorated uses accrued and remain.
                switch (this.FrequencyOfHoursReceived)
                {
                    case TimeAccrualFrequencyType.AtBeginningOfEachYear:
                        sickAccrualFormulaId = Resources.PayrollSetup_SickAccrue_FormulaID_BegOfYearCompany;
                        sickAccrualFormula   = string.Format(Resources.PayrollSetup_SickAccrue_Formula_BegOfYearCompany,
                                                             hoursCarryoverNextYear,
                                                             yearlyHoursgiven,
                                                             AccruedTimePayrollField.PayrollFieldName,
                                                             TakenTimePayrollField.PayrollFieldName,
                                                             RemainTimePayrollField.PayrollFieldName);
                        sickAccrualFormulaName         = Resources.PayrollSetup_SickAccrue_FormulaName_BegOfYearCompany;
                        break;
                    case TimeAccrualFrequencyType.AfterEachCalendarMonth:
                        sickAccrualFormulaId = Resources.PayrollSetup_SickAccrue_FormulaID_HireDateCompany;
                        sickAccrualFormula   = string.Format(Resources.PayrollSetup_SickAccrue_Formula_HireDateCompany,
                                                             hoursCarryoverNextYear,
                                                             yearlyHoursgiven,
                                                             RemainTimePayrollField.PayrollFieldName);
                        sickAccrualFormulaName = Resources.PayrollSetup_SickAccrue_FormulaName_HireDateCompany;
                        break;
                    case TimeAccrualFrequencyType.Prorated:
                        sickAccrualFormulaId = Resources.PayrollSetup_SickAccrue_FormulaID_ProrateCompany;
                        sickAccrualFormula   = string.Format(Resources.PayrollSetup_SickAccrue_Formula_ProrateCompany,
                                                             hoursCarryoverNextYear,
                                                             yearlyHoursgiven,
                                                             AccruedTimePayrollField.PayrollFieldName,
                                                             RemainTimePayrollField.PayrollFieldName);
                        sickAccrualFormulaName = Resources.PayrollSetup_SickAccrue_FormulaName_ProrateCompany;
                        break;
                    case TimeAccrualFrequencyType.None:
                        break;
                    default:
                        // An unrecognized frequency returns false before defaults or formulas are
                        // saved, though the accrued field has already been flagged calculable and
                        // memo in memory.
                        return false;                        
                }

                UserTaxTable.CreateFullFormulaName(sickAccrualFormulaName, currentFiscalYear);

                // With frequency None, the accrued field keeps whatever formula name it already
                // had, and if that is empty the field becomes not calculable.
                if (this.FrequencyOfHoursReceived != TimeAccrualFrequencyType.None)
                {
                    AccruedTimePayrollField.FormulaName = sickAccrualFormulaName;
				}
				if (string.IsNullOrEmpty(AccruedTimePayrollField.FormulaName))
				{
					AccruedTimePayrollField.Calculateable = false;
				}
            }

            if (RemainTimePayrollField != null)
            {
                RemainTimePayrollField.Memo         = true;
                // The running balance follows the carry-over flag, and unless remaining hours use
                // MaxHoursCarryOver the field is driven by the company remaining formula.
                RemainTimePayrollField.RunningBalance = HoursCarryOverNextYear;

                if (RemainingHoursType != TimeAccrualRemainingType.MaxHoursCarryOver)
                {
                    RemainTimePayrollField.FormulaName = Resources.PayrollSetup_SickRemain_FormulaName_ProrateCompany;
                }

				// Calculateable follows whether a formula name is present, here and for the taken
				// field below.
				if (string.IsNullOrEmpty(RemainTimePayrollField.FormulaName))
				{
					RemainTimePayrollField.Calculateable = false;
				}
                else
                {
                    RemainTimePayrollField.Calculateable = true;
                }
			}

			if (TakenTimePayrollField != null)
			{
				if (string.IsNullOrEmpty(TakenTimePayrollField.FormulaName))
				{
					TakenTimePayrollField.Calculateable = false;
				}
                else
                {
                    TakenTimePayrollField.Calculateable = true;
                }
                TakenTimePayrollField.Memo = true;
			}

			// Defaults are saved after every field flag is set and before any formula table is
			// created.
			PRDefaults.Instance.Save();
			
			// Save our accrual formula with the name we computed
            if (this.ShouldSaveAccrualFormula && AccruedTimePayrollField != null)
			{
			    // Builds the company accrual formula from the ID, text and name chosen in the
			    // switch, with an empty field list, then tags it for audit and saves it.
			    UserTaxTable sickAccrualFormulaTable = PayrollSetupWizardUtils.CreateFormulaObject(string.Empty,
			        sickAccrualFormulaId,
			        sickAccrualFormulaName,
                    PayrollSetupWizardUtils.PayrollFieldsEntityType.None,
			        sickAccrualFormula,
			        new string[] { },
			        TaxType.Zenvato,
			        FormulaClassification.Employee,
			        GovernmentType.None,
			        string.Empty,
			        FilingStatus.Exclude,
			        false);				

                // Each formula table written by this class gets the same audit description before
                // Save.
                sickAccrualFormulaTable.TransactionAuditDescription = "Payroll Setup Wizard";
                sickAccrualFormulaTable.Save();
			}

            if (this.ShouldSaveAccrualFormula && AccruedTimePayrollField != null && TakenTimePayrollField != null)
			{
                // The company remaining formula uses fixed resource text and lists the accrued and
                // taken field names, so both fields must be set.
                string sickRemainFormulaId = Resources.PayrollSetup_SickRemain_FormulaID_ProrateCompany;
                string sickRemainFormula   = Resources.PayrollSetup_SickRemain_Formula_ProrateCompany;
                string sickRemainFormulaName = Resources.PayrollSetup_SickRemain_FormulaName_ProrateCompany;

                UserTaxTable sickRemainFormulaTable = PayrollSetupWizardUtils.CreateFormulaObject(string.Empty,
                    sickRemainFormulaId,
                    sickRemainFormulaName,
                    PayrollSetupWizardUtils.PayrollFieldsEntityType.None,
                    sickRemainFormula,
                    new string[] { AccruedTimePayrollField.PayrollFieldName, TakenTimePayrollField.PayrollFieldName },
                    TaxType.Zenvato,
                    FormulaClassification.Employee,
                    GovernmentType.None,
                    string.Empty,
                    FilingStatus.Exclude,
                    false);

                sickRemainFormulaTable.TransactionAuditDescription = "Payroll Setup Wizard";
                sickRemainFormulaTable.Save();
            }
            
            // Let's also save the formulas at the employee level
            SaveEmployeeFormulas();
            
            return true;
        }

        /// <summary>
        /// Writes up to three employee-level sick formulas. Each one is guarded by the fields it
        /// references and by a check that its name does not already exist for the current year, so
        /// repeated saves do not create it twice. Unlike the company formulas, these use fixed
        /// resource text and pass the field names as a separate list.
        /// </summary>
        private void SaveEmployeeFormulas()
        {
            //  First beginning of year based calculation
            if (AccruedTimePayrollField != null && TakenTimePayrollField != null && RemainTimePayrollField != null && 
				!PayrollSetupWizardUtils.DoesFormulaNameExistForCurrentYear(Resources.PayrollSetup_SickAccrue_FormulaName_BegOfYearEmployee))
			{
                // The beginning-of-year formula references the accrued, taken and remain fields,
                // so all three must be set.
                string sickAccrualFormulaId = Resources.PayrollSetup_SickAccrue_FormulaID_BegOfYearEmployee;
                string sickAccrualFormula = Resources.PayrollSetup_SickAccrue_Formula_BegOfYearEmployee;
                string sickAccrualFormulaName = Resources.PayrollSetup_SickAccrue_FormulaName_BegOfYearEmployee;

                UserTaxTable sickAccrualFormulaTable = PayrollSetupWizardUtils.CreateFormulaObject(string.Empty,
                    sickAccrualFormulaId,
                    sickAccrualFormulaName,
                    PayrollSetupWizardUtils.PayrollFieldsEntityType.None,
                    sickAccrualFormula,
                    new string[] { AccruedTimePayrollField.PayrollFieldName, TakenTimePayrollField.PayrollFieldName, RemainTimePayrollField.PayrollFieldName },
                    TaxType.Zenvato,
                    FormulaClassification.Employee,
                    GovernmentType.None,
                    string.Empty,
                    FilingStatus.Exclude,
                    false);

                sickAccrualFormulaTable.TransactionAuditDescription = "Payroll Setup Wizard";
                sickAccrualFormulaTable.Save();
			}

            //  Second Monthly based calculation
            if (AccruedTimePayrollField != null && RemainTimePayrollField != null && 
				!PayrollSetupWizardUtils.DoesFormulaNameExistForCurrentYear(Resources.PayrollSetup_SickAccrue_FormulaName_ProrateEmployee))
			{
                // The prorated formula needs only the accrued and remain fields.
                string sickAccrualFormulaId = Resources.PayrollSetup_SickAccrue_FormulaID_ProrateEmployee;
                string sickAccrualFormula = Resources.PayrollSetup_SickAccrue_Formula_ProrateEmployee;
                string sickAccrualFormulaName = Resources.PayrollSetup_SickAccrue_FormulaName_ProrateEmployee;

                UserTaxTable sickAccrualFormulaTable = PayrollSetupWizardUtils.CreateFormulaObject(string.Empty,
                    sickAccrualFormulaId,
                    sickAccrualFormulaName,
                    PayrollSetupWizardUtils.PayrollFieldsEntityType.None,
                    sickAccrualFormula,
                    new string[] { AccruedTimePayrollField.PayrollFieldName, RemainTimePayrollField.PayrollFieldName },
                    TaxType.Zenvato,
                    FormulaClassification.Employee,
                    GovernmentType.None,
                    string.Empty,
                    FilingStatus.Exclude,
                    false);

                sickAccrualFormulaTable.TransactionAuditDescription = "Payroll Setup Wizard";
                sickAccrualFormulaTable.Save();
			}

			// Third check based calculation
			if (AccruedTimePayrollField != null && RemainTimePayrollField != null && 
				!PayrollSetupWizardUtils.DoesFormulaNameExistForCurrentYear(Resources.PayrollSetup_SickAccrue_FormulaName_CheckEmployee))
			{
				// The per-check formula has the same field requirements as the prorated one.
				string sickAccrualFormulaId = Resources.PayrollSetup_SickAccrue_FormulaID_CheckEmployee;
				string sickAccrualFormula = Resources.PayrollSetup_SickAccrue_Formula_CheckEmployee;
				string sickAccrualFormulaName = Resources.PayrollSetup_SickAccrue_FormulaName_CheckEmployee;
				
				UserTaxTable sickAccrualFormulaTable = PayrollSetupWizardUtils.CreateFormulaObject(string.Empty,
					sickAccrualFormulaId,
					sickAccrualFormulaName,
					PayrollSetupWizardUtils.PayrollFieldsEntityType.None,
					sickAccrualFormula,
					new string[] { AccruedTimePayrollField.PayrollFieldName, RemainTimePayrollField.PayrollFieldName },
					TaxType.Zenvato,
					FormulaClassification.Employee,
					GovernmentType.None,
					string.Empty,
					FilingStatus.Exclude,
					false);

				sickAccrualFormulaTable.TransactionAuditDescription = "Payroll Setup Wizard";
				sickAccrualFormulaTable.Save();
			}
		}

		/// <summary>
		/// Finishing the wizard runs the same save as saving for later and returns its result.
		/// </summary>
		public override bool Finish(bool singletonsSavedByParent)
        {
            return SaveForLater(singletonsSavedByParent);
        }

        #endregion Methods
	}
}
