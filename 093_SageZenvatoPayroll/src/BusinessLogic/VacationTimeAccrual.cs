/*
 * Holds the vacation variant of the company time-accrual setup used by the payroll setup wizard.
 * Load locates the three block payroll fields for accrued, remaining and taken vacation hours and
 * hands their indexes to the base class. Create finds or allocates those fields once an accrual
 * frequency is chosen. SaveForLater configures the fields, saves payroll defaults, and then
 * creates the company and employee formulas that drive accrual. The check-employee formula name
 * created here is the one VacationSickUtils compares against.
 */
using System;

using Sage.Zenvato.BusinessLogic;
using Sage.Zenvato.DataTypes;
using Sage.Zenvato.Payroll.Properties;
using Sage.Zenvato.Payroll.BusinessLogic.Maintenance;

namespace Sage.Zenvato.Payroll.BusinessLogic
{
    public class VacationTimeAccrual : TimeAccrual
    {
        /// <summary>
        /// Chains to the wizard constructor with no wizard model; VacationSickUtils creates
        /// instances this way before calling Load.
        /// </summary>
        public VacationTimeAccrual()
            : this(null)
        {
        }

        public VacationTimeAccrual(PayrollSetupWizardModel payrollSetupWizard)
           : base(payrollSetupWizard)
        {
            PayrollBenefitType = PayrollBenefitType.Vacation;
            // Both constructors that do their own set-up assign the same three values, so a change
            // to one must be copied to the other.
            PayrollWizardPageID = 7;
            Name = "Vacation";
        }

        public VacationTimeAccrual(decimal? yearlyHoursGiven, TimeAccrualFrequencyType frequencyOfHoursReceived,
            bool hoursCarryOverNextYear, decimal maxHoursToCarryOverNextYear) :
            base(yearlyHoursGiven, frequencyOfHoursReceived, hoursCarryOverNextYear, maxHoursToCarryOverNextYear)
        {
            PayrollBenefitType = PayrollBenefitType.Vacation;
            PayrollWizardPageID = 7;
            Name = "Vacation";
        }

        /// <summary>
        /// Supplies the vacation-specific formula names that the TimeAccrual base reads through
        /// these overrides.
        /// </summary>
        protected override string ProrateFormulaName
        {
            get { return Resources.PayrollSetup_VacationAccrue_FormulaName_ProrateCompany; }
        }

        protected override string BeginOfYearFormulaName
        {
            get { return Resources.PayrollSetup_VacationAccrue_FormulaName_BegOfYearCompany; }
        }

        protected override string HireDateFormulaName
        {
            get { return Resources.PayrollSetup_VacationAccrue_FormulaName_HireDateCompany; }
        }

        protected override string ProrateCompanyFormulaName
        {
            get { return Resources.PayrollSetup_VacationRemain_FormulaName_ProrateCompany; }
        }

        #region TimeAccrual Members

        /// <summary>
        /// Does nothing when the frequency is NotApplicable. Otherwise, if any of the three fields
        /// is missing, all three are looked up again or taken from empty slots. Each is then
        /// stamped with its vacation name, Block category, benefit type and Active status. Always
        /// returns true.
        /// </summary>
        public override bool Create()
        {
            if (FrequencyOfHoursReceived != TimeAccrualFrequencyType.NotApplicable)
            {       
                if ((AccruedTimePayrollField == null) || (RemainTimePayrollField == null) || (TakenTimePayrollField == null))
                {
                    //If time accrual, create payroll block field(s)
                    AccruedTimePayrollField = PayrollField.FindExistingOrEmptyEmployeePayrollField(PayrollFieldCategory.Block,
                        PayrollBenefitType.Vacation);
                    AccruedTimePayrollField.PayrollFieldName = Resources.PayrollSetup_VacationAccrue_PayrollFieldName;
                    AccruedTimePayrollField.PayrollFieldCategory = PayrollFieldCategory.Block;
                    AccruedTimePayrollField.BenefitType = PayrollBenefitType.Vacation;
                    AccruedTimePayrollField.Status = PRStatusTracking.Active;

                    RemainTimePayrollField = PayrollField.FindExistingOrEmptyEmployeePayrollField(PayrollFieldCategory.Block,
                        PayrollBenefitType.VacationRemain);
                    RemainTimePayrollField.PayrollFieldName = Resources.PayrollSetup_VacationRemain_PayrollFieldName;
                    RemainTimePayrollField.PayrollFieldCategory = PayrollFieldCategory.Block;
                    RemainTimePayrollField.BenefitType = PayrollBenefitType.VacationRemain;
                    RemainTimePayrollField.Status = PRStatusTracking.Active;

                    TakenTimePayrollField = PayrollField.FindExistingOrEmptyEmployeePayrollField(PayrollFieldCategory.Block,
                        PayrollBenefitType.VacationTaken);
                    TakenTimePayrollField.PayrollFieldName = Resources.PayrollSetup_VacationTaken_PayrollFieldName;
                    TakenTimePayrollField.PayrollFieldCategory = PayrollFieldCategory.Block;
                    TakenTimePayrollField.BenefitType = PayrollBenefitType.VacationTaken;
                    TakenTimePayrollField.Status = PRStatusTracking.Active;
                }
            }
            return true;
        }

        public override bool Load()
        {
            var indexAccrualPRField = PayrollField.FindEmployeePayrollFieldIndex(PayrollFieldCategory.Block,
                PayrollBenefitType.Vacation);

            var indexRemainPRField = PayrollField.FindEmployeePayrollFieldIndex(PayrollFieldCategory.Block,
                PayrollBenefitType.VacationRemain);

            var indexTakenPRField = PayrollField.FindEmployeePayrollFieldIndex(PayrollFieldCategory.Block,
                PayrollBenefitType.VacationTaken);

            // The indexes are passed on as found, including 0 when a field is not found.
            LoadData(indexAccrualPRField, indexRemainPRField, indexTakenPRField);
            return true;
        }

        /// <summary>
        /// Returns false without saving when the page is not completed or none of the three fields
        /// exist. Field settings are applied and PRDefaults saved before any formula is written.
        /// Finish goes through this same path.
        /// </summary>
        public override bool SaveForLater(bool singletonsSavedByParent)
        {
            if (!IsCompleted)
                return false;

            if ((AccruedTimePayrollField == null) && (RemainTimePayrollField == null) && (TakenTimePayrollField == null))
                return false;

            // When a lump-sum conversion is needed and there are no remaining or taken fields,
            // only the lump-sum data is saved and no formulas are created.
            if (LumpSumConversionRequired && (RemainTimePayrollField == null) && (TakenTimePayrollField == null))
            {
                SaveLumpSumData();
                return true;
            }

            // These start empty and stay empty for NotApplicable, since the switch sets none of
            // them in that case.
            var formulaID = string.Empty;
            var formulaDescription = string.Empty;
            var formulaName = string.Empty;

            // Set the year for the formulas.
            var year = GLPeriods.Instance.YearOfCurrentPeriod;

            if (AccruedTimePayrollField != null)
            {
                // Unset hours are formatted into the formula text as 0.
                decimal hoursGiven = 0;

                if (YearlyHoursGiven != null)
                    hoursGiven = YearlyHoursGiven.Value;

                decimal hoursCarryOver = 0;

                if (MaxHoursToCarryOverNextYear != null)
                    hoursCarryOver = MaxHoursToCarryOverNextYear.Value;

                // Marked as calculated up front; this is turned back off below if no formula name
                // ends up on the field.
                AccruedTimePayrollField.Calculateable = true;
                AccruedTimePayrollField.Memo = true;

                switch (FrequencyOfHoursReceived)
                {
                    // This description formats in both the taken and remaining field names, so it
                    // depends on both fields being set.
                    case TimeAccrualFrequencyType.On_First_Day_Of_Year:
                        formulaID = Resources.PayrollSetup_VacationAccrue_FormulaID_BegOfYearCompany;
                        formulaDescription = string.Format(Resources.PayrollSetup_VacationAccrue_Formula_BegOfYearCompany,
                            hoursCarryOver, hoursGiven, AccruedTimePayrollField.PayrollFieldName,
                            TakenTimePayrollField.PayrollFieldName, RemainTimePayrollField.PayrollFieldName);
                        formulaName = Resources.PayrollSetup_VacationAccrue_FormulaName_BegOfYearCompany;
                        break;

                    case TimeAccrualFrequencyType.By_Hire_Date_Anniversary:
                        formulaID = Resources.PayrollSetup_VacationAccrue_FormulaID_HireDateCompany;
                        formulaDescription = string.Format(Resources.PayrollSetup_VacationAccrue_Formula_HireDateCompany,
                            hoursCarryOver, hoursGiven, RemainTimePayrollField.PayrollFieldName);
                        formulaName = Resources.PayrollSetup_VacationAccrue_FormulaName_HireDateCompany;
                        break;

                    case TimeAccrualFrequencyType.Prorate_Through_Year:
                        formulaID = Resources.PayrollSetup_VacationAccrue_FormulaID_ProrateCompany;
                        formulaDescription = string.Format(Resources.PayrollSetup_VacationAccrue_Formula_ProrateCompany,
                            hoursCarryOver, hoursGiven, AccruedTimePayrollField.PayrollFieldName,
                            RemainTimePayrollField.PayrollFieldName);
                        formulaName = Resources.PayrollSetup_VacationAccrue_FormulaName_ProrateCompany;
                        break;

                    case TimeAccrualFrequencyType.NotApplicable:
                        break;

                    // An unknown frequency returns false before any field, default or formula is
                    // saved.
                    default:
                        return false;
                }

                UserTaxTable.CreateFullFormulaName(formulaName, year);
                // For NotApplicable the field keeps whatever formula name it already had, so it
                // stays calculated only if one was there. For example, a field with no prior name
                // ends with Calculateable false.
                if (FrequencyOfHoursReceived != TimeAccrualFrequencyType.NotApplicable)
                {
                    AccruedTimePayrollField.FormulaName = formulaName;
                }
                if (String.IsNullOrEmpty(AccruedTimePayrollField.FormulaName))
                {
                    AccruedTimePayrollField.Calculateable = false;
                }
            }

            if (RemainTimePayrollField != null)
            {
                RemainTimePayrollField.Memo = true;
                // Whether remaining hours carry over is stored as the field's running-balance
                // flag.
                RemainTimePayrollField.RunningBalance = HoursCarryOverNextYear;
                // Any remaining-hours type except NoneRemaining attaches the company remaining
                // formula. Calculateable then follows whether the field has any formula name.
                if (RemainingHoursType != TimeAccrualRemainingType.NoneRemaining)
                {
                    RemainTimePayrollField.FormulaName = Resources.PayrollSetup_VacationRemain_FormulaName_ProrateCompany;
                }
                if (String.IsNullOrEmpty(RemainTimePayrollField.FormulaName))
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
                // The taken field is never given a formula here; it is calculated only if it
                // already has one.
                if (String.IsNullOrEmpty(TakenTimePayrollField.FormulaName))
                {
                    TakenTimePayrollField.Calculateable = false;
                }
                else
                {
                    TakenTimePayrollField.Calculateable = true;
                }
                TakenTimePayrollField.Memo = true;
            }

            PRDefaults.Instance.Save();

            //Create company accrual formulas

            if ((ShouldSaveAccrualFormula) && (AccruedTimePayrollField != null))
            {
                // Uses the ID, name and description chosen by the switch and lists no payroll
                // fields.
                var formulaObject = PayrollSetupWizardUtils.CreateFormulaObject(string.Empty,
                    formulaID, formulaName,
                    PayrollSetupWizardUtils.PayrollFieldsEntityType.None, formulaDescription,
                    new string[] { },
                    TaxType.Payroll, FormulaClassification.Payroll, GovernmentType.NotApplicable, string.Empty,
                    FilingStatus.NotApplicable, false);

                // Each saved formula is tagged with this transaction audit description.
                formulaObject.TransactionAuditDescription = "Payroll Setup Wizard";
                formulaObject.Save();
            }

            //create company remain formulas

            if ((ShouldSaveAccrualFormula) && ((AccruedTimePayrollField != null) && (TakenTimePayrollField != null)))
            {
                // Overwrites the variables the company accrual formula used, so that formula has
                // to be saved first, as it is above.
                formulaID = Resources.PayrollSetup_VacationRemain_FormulaID_ProrateCompany;
                formulaDescription = Resources.PayrollSetup_VacationRemain_Formula_ProrateCompany;
                formulaName = Resources.PayrollSetup_VacationRemain_FormulaName_ProrateCompany;

                // Lists the accrued and taken field names, so both must exist. It is only saved
                // when ShouldSaveAccrualFormula is set.
                var formulaObject = PayrollSetupWizardUtils.CreateFormulaObject(string.Empty,
                    formulaID, formulaName,
                    PayrollSetupWizardUtils.PayrollFieldsEntityType.None, formulaDescription,
                    new string[] {AccruedTimePayrollField.PayrollFieldName, 
                   TakenTimePayrollField.PayrollFieldName}, TaxType.Payroll, FormulaClassification.Payroll, GovernmentType.NotApplicable,
                    string.Empty, FilingStatus.NotApplicable, false);

                formulaObject.TransactionAuditDescription = "Payroll Setup Wizard";
                formulaObject.Save();
            }

            // Employee formulas are attempted on every save that gets this far, regardless of
            // ShouldSaveAccrualFormula.
            SaveEmployeeFormulas();

            return true;
        }

        /// <summary>
        /// Creates up to three employee-level vacation formulas. Each is created only if no formula
        /// with its name exists for the current year, so repeated saves add no duplicates. The
        /// beginning-of-year formula needs all three fields; the prorate and check formulas need
        /// the accrued and remaining fields.
        /// </summary>
        private void SaveEmployeeFormulas()
        {
            //create employee accrual formulas
            //create formulas for begin of year
            if ((AccruedTimePayrollField != null) && (TakenTimePayrollField != null) && (RemainTimePayrollField != null) &&
                (!PayrollSetupWizardUtils.DoesFormulaNameExistForCurrentYear(Resources.PayrollSetup_VacationAccrue_FormulaName_BegOfYearEmployee)))
            {
                var formulaObject = PayrollSetupWizardUtils.CreateFormulaObject(string.Empty,
                    Resources.PayrollSetup_VacationAccrue_FormulaID_BegOfYearEmployee, Resources.PayrollSetup_VacationAccrue_FormulaName_BegOfYearEmployee,
                    PayrollSetupWizardUtils.PayrollFieldsEntityType.None, Resources.PayrollSetup_VacationAccrue_Formula_BegOfYearEmployee,
                    new string[] {AccruedTimePayrollField.PayrollFieldName, TakenTimePayrollField.PayrollFieldName,
                   RemainTimePayrollField.PayrollFieldName}, TaxType.Payroll, FormulaClassification.Payroll, GovernmentType.NotApplicable,
                    string.Empty, FilingStatus.NotApplicable, false);

                formulaObject.TransactionAuditDescription = "Payroll Setup Wizard";
                formulaObject.Save();
            }

            //create formulas for prorate
            if ((AccruedTimePayrollField != null) && (RemainTimePayrollField != null) &&
                (!PayrollSetupWizardUtils.DoesFormulaNameExistForCurrentYear(Resources.PayrollSetup_VacationAccrue_FormulaName_ProrateEmployee)))
            {
                var formulaObject = PayrollSetupWizardUtils.CreateFormulaObject(string.Empty,
                    Resources.PayrollSetup_VacationAccrue_FormulaID_ProrateEmployee, Resources.PayrollSetup_VacationAccrue_FormulaName_ProrateEmployee,
                    PayrollSetupWizardUtils.PayrollFieldsEntityType.None, Resources.PayrollSetup_VacationAccrue_Formula_ProrateEmployee,
                    new string[] {AccruedTimePayrollField.PayrollFieldName, RemainTimePayrollField.PayrollFieldName}, 
                    TaxType.Payroll, FormulaClassification.Payroll, GovernmentType.NotApplicable,
                    string.Empty, FilingStatus.NotApplicable, false);

                formulaObject.TransactionAuditDescription = "Payroll Setup Wizard";
                formulaObject.Save();
            }

            //create checks formulas for company hire date method
            if ((AccruedTimePayrollField != null) && (RemainTimePayrollField != null) &&
                (!PayrollSetupWizardUtils.DoesFormulaNameExistForCurrentYear(Resources.PayrollSetup_VacationAccrue_FormulaName_CheckEmployee)))
            {
                // VacationSickUtils compares a field's formula name against this check formula's
                // name to report a per-pay-period hours basis.
                var formulaObject = PayrollSetupWizardUtils.CreateFormulaObject(string.Empty,
                    Resources.PayrollSetup_VacationAccrue_FormulaID_CheckEmployee, Resources.PayrollSetup_VacationAccrue_FormulaName_CheckEmployee,
                    PayrollSetupWizardUtils.PayrollFieldsEntityType.None, Resources.PayrollSetup_VacationAccrue_Formula_CheckEmployee,
                    new string[] {AccruedTimePayrollField.PayrollFieldName, RemainTimePayrollField.PayrollFieldName},
                    TaxType.Payroll, FormulaClassification.Payroll, GovernmentType.NotApplicable,
                    string.Empty, FilingStatus.NotApplicable, false);

                formulaObject.TransactionAuditDescription = "Payroll Setup Wizard";
                formulaObject.Save();
            }
        }
        /// <summary>
        /// Finishing the wizard page saves exactly as SaveForLater does.
        /// </summary>
        public override bool Finish(bool singletonsSavedByParent)
        {
            return SaveForLater(singletonsSavedByParent);
        }
        #endregion
    }
}
