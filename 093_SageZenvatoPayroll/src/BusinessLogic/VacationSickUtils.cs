/*
 * Works out an employee's effective vacation and sick-time settings: carry-over cap, accrual
 * method, hours basis and yearly amount. For each setting it chooses between the company-wide
 * accrual setup and the employee's own block payroll field. Most public getters first ask
 * GetUsesDefaultVacationSettings or GetUsesDefaultSickSettings whether the employee's field is
 * missing or not marked custom; if so they read the company values, otherwise the employee's own.
 * Company values come from VacationTimeAccrual and SickTimeAccrual objects that are created and
 * loaded on first use and kept for the life of the instance. The vacation and sick methods mirror
 * each other.
 */
using System;

using Sage.Zenvato.BusinessLogic;
using Sage.Zenvato.DataTypes;
using Sage.Zenvato.Payroll.BusinessLogic.Maintenance;
using Sage.Zenvato.Payroll.Properties;

namespace Sage.Zenvato.Payroll.BusinessLogic
{
    public class VacationSickUtils
    {
        /// <summary>
        /// Default settings return the company's maximum carry-over hours unchanged. A custom
        /// employee cap of 0 comes back as null, so a cap of 40 gives 40 but 0 gives no value at
        /// all.
        /// </summary>
        public decimal? GetVacationAccrualCap(Employee employee)
        {
            decimal? vacationAccrualCap;

            if (GetUsesDefaultVacationSettings(employee))
            {
                vacationAccrualCap = VacationTimeAccrual.MaxHoursToCarryOverNextYear;                
            }
            else
            {
                vacationAccrualCap = employee.VacationAccrualCap == decimal.Zero ? null : (decimal?)employee.VacationAccrualCap;
            }

            return vacationAccrualCap;
        }

        public decimal? GetSickTimeAccrualCap(Employee employee)
        {
            decimal? sickTimeAccrualCap;

            if (GetUsesDefaultSickSettings(employee))
            {
                sickTimeAccrualCap = SickTimeAccrual.MaxHoursToCarryOverNextYear;
            }
            else
            {
                sickTimeAccrualCap = employee.SickTimeAccrualCap == decimal.Zero ? null : (decimal?)employee.SickTimeAccrualCap;
            }

            return sickTimeAccrualCap;
        }

        /// <summary>
        /// Returns an ACCRUAL_METHOD value as an int. Default settings take the method implied by
        /// the company frequency, and custom settings take the employee's stored value. Any number
        /// other than FREQUENCY or ANNUALLY is then coerced to FREQUENCY.
        /// </summary>
        public int GetVacationAccrualMethod(Employee employee)
        {
            // default to ACCRUAL_METHOD.FREQUENCY
            var vacationAccrualMethod = (int)ACCRUAL_METHOD.FREQUENCY;
            
            if (GetUsesDefaultVacationSettings(employee))
            {
                vacationAccrualMethod = DefaultVacationAccrualMethod;
            }
            else
            {
                vacationAccrualMethod = employee.ExtraVacationAccrualMethod;
            }
            
            // Fall back to ACCRUAL_METHOD.FREQUENCY for invalid entries.
            if (vacationAccrualMethod != (int)ACCRUAL_METHOD.FREQUENCY &&
                vacationAccrualMethod != (int)ACCRUAL_METHOD.ANNUALLY)
            {
                vacationAccrualMethod = (int)ACCRUAL_METHOD.FREQUENCY;
            }

            return vacationAccrualMethod;
        }

        public int GetSickTimeAccrualMethod(Employee employee)
        {
            // default to ACCRUAL_METHOD.FREQUENCY
            var sickTimeAccrualMethod = (int)ACCRUAL_METHOD.FREQUENCY;

            if (GetUsesDefaultSickSettings(employee))
            {
                sickTimeAccrualMethod = DefaultSickTimeAccrualMethod;
            }
            else
            {
                sickTimeAccrualMethod = employee.ExtraSickTimeAccrualMethod;
            }

            // Fall back to ACCRUAL_METHOD.FREQUENCY for invalid entries.
            if (sickTimeAccrualMethod != (int)ACCRUAL_METHOD.FREQUENCY &&
                sickTimeAccrualMethod != (int)ACCRUAL_METHOD.ANNUALLY)
            {
                sickTimeAccrualMethod = (int)ACCRUAL_METHOD.FREQUENCY;
            }

            return sickTimeAccrualMethod;
        }

        /// <summary>
        /// Stays PerPayPeriod unless the employee vacation block field exists and the company
        /// accrual has a remaining-time field loaded; only then does GetBenefitHourBasis decide.
        /// The HoursBasisType result is returned cast to int.
        /// </summary>
        public int GetVacationHourBasis(Employee employee)
        {
            // Default to per pay period.
            var hoursBasis = HoursBasisType.PerPayPeriod;
            // An index of 0 is treated throughout this class as meaning there is no such block
            // field.
            var vacationPayrollFieldIndex = PayrollField.FindEmployeePayrollFieldIndex(PayrollFieldCategory.Block, 
                PayrollBenefitType.Vacation);

            if (vacationPayrollFieldIndex != 0 && VacationTimeAccrual.RemainTimePayrollField != null)
            {
                hoursBasis = GetBenefitHourBasis(vacationPayrollFieldIndex, PayrollBenefitType.Vacation, employee);
            }

            return (int)hoursBasis;
        }

        public int GetSickHourBasis(Employee employee)
        {
            // Default to per pay period.
            var hoursBasis = HoursBasisType.PerPayPeriod;
            var sickPayrollFieldIndex = PayrollField.FindEmployeePayrollFieldIndex(PayrollFieldCategory.Block,
                PayrollBenefitType.Sick);
            

            if (sickPayrollFieldIndex != 0 && SickTimeAccrual.RemainTimePayrollField != null)
            {
                hoursBasis = GetBenefitHourBasis(sickPayrollFieldIndex, PayrollBenefitType.Sick, employee);
            }

            return (int)hoursBasis;
        }

        /// <summary>
        /// With default settings this is the company's yearly hours given, or 0 when that is unset.
        /// Reaching the else branch already means the field exists and is custom. In that case the
        /// amount is the employee's VacationAmount when the field is calculated by formula, or the
        /// field's DefaultAmount when it is not.
        /// </summary>
        public decimal GetVacationAmount(Employee employee)
        {
            if (GetUsesDefaultVacationSettings(employee))
            {
                return DefaultVacationAmount;
            }
            else
            {
                var vacationAmount = decimal.Zero;

                var vacationIndex = PayrollField.FindEmployeePayrollFieldIndex(PayrollFieldCategory.Block, 
                    PayrollBenefitType.Vacation);
                if (vacationIndex != 0 && employee.PayrollFields[vacationIndex].UseCustom)
                {
                    if (employee.PayrollFields[vacationIndex].Calculateable)
                    {
                        vacationAmount = employee.VacationAmount;
                    }
                    else
                    {
                        vacationAmount = employee.PayrollFields[vacationIndex].DefaultAmount;
                    }
                }

                return vacationAmount;
            }
        }

        public decimal GetSickAmount(Employee employee)
        {
            if (GetUsesDefaultSickSettings(employee))
            {
                return DefaultSickAmount;
            }
            else
            {
                var sickAmount = decimal.Zero;

                var sickIndex = PayrollField.FindEmployeePayrollFieldIndex(PayrollFieldCategory.Block, 
                    PayrollBenefitType.Sick);
                if (sickIndex != 0 && employee.PayrollFields[sickIndex].UseCustom)
                {
                    if (employee.PayrollFields[sickIndex].Calculateable)
                    {
                        sickAmount = employee.SickAmount;
                    }
                    else
                    {
                        sickAmount = employee.PayrollFields[sickIndex].DefaultAmount;
                    }
                }

                return sickAmount;
            }
        }

        /// <summary>
        /// True when there is no vacation block field, the employee has no entry at that index, or
        /// the entry is not marked UseCustom. The vacation cap, method and amount getters all
        /// branch on this result.
        /// </summary>
        public bool GetUsesDefaultVacationSettings(Employee employee)
        {
            var vacationIndex = PayrollField.FindEmployeePayrollFieldIndex(PayrollFieldCategory.Block, 
                PayrollBenefitType.Vacation);

           if (vacationIndex != 0)
           {
               var employeePayrollField = employee.PayrollFields[vacationIndex];
               return (employeePayrollField == null || !employeePayrollField.UseCustom);
           }
           else
           {
               return true;
           }
        }

        public bool GetUsesDefaultSickSettings(Employee employee)
        {
            var sickIndex = PayrollField.FindEmployeePayrollFieldIndex(PayrollFieldCategory.Block,
                PayrollBenefitType.Sick);

            if (sickIndex != 0)
            {
                var employeePayrollField = employee.PayrollFields[sickIndex];
                return (employeePayrollField == null || !employeePayrollField.UseCustom);
            }
            else
            {
                return true;
            }
        }

        /// <summary>
        /// Maps a formula name to an hours basis. A null, empty or all-whitespace name gives
        /// PerYear, and only the benefit's check-employee formula name gives PerPayPeriod. Any
        /// other name, or a benefit type other than Vacation or Sick, gives PerYear.
        /// </summary>
        HoursBasisType GetFormulaBenefitHourBasis(string formulaName, PayrollBenefitType payrollBenefitType)
        {
            // Trimming first means a name padded with spaces still matches the resource name, and
            // a whitespace-only name counts as empty.
            formulaName = SafeTrim(formulaName);

            if (string.IsNullOrEmpty(formulaName))
            {
               return HoursBasisType.PerYear;
            }
            else 
            {
                switch (payrollBenefitType)
                {
                    case PayrollBenefitType.Vacation:
                        return formulaName == Resources.PayrollSetup_VacationAccrue_FormulaName_CheckEmployee ? 
                            HoursBasisType.PerPayPeriod : HoursBasisType.PerYear;
                    case PayrollBenefitType.Sick:
                         return formulaName == Resources.PayrollSetup_SickAccrue_FormulaName_CheckEmployee ?
                            HoursBasisType.PerPayPeriod : HoursBasisType.PerYear;
                    default:
                        return HoursBasisType.PerYear;
                }
            }
        }

        /// <summary>
        /// Has three outcomes, based on the employee's field at index. A field that is not custom
        /// gives PerYear. A custom field without a formula gives PerPayPeriod. A custom field with
        /// a formula is decided by its calculation name. The index is used directly, so callers
        /// pass one they have already found to be non-zero.
        /// </summary>
        public HoursBasisType GetBenefitHourBasis(int index, PayrollBenefitType payrollBenefitType, Employee employee)
        {
            var employeePayrollField = employee.PayrollFields[index];

            if (employeePayrollField.UseCustom)
            {
                return !employeePayrollField.Calculateable ? HoursBasisType.PerPayPeriod
                        : GetFormulaBenefitHourBasis(employeePayrollField.CalculationName, payrollBenefitType);
            }
            else
            {
                return HoursBasisType.PerYear;
            }
        }

		private decimal DefaultVacationAmount
        {
            get { return GetNullableDecimalValue(VacationTimeAccrual.YearlyHoursGiven); }
        }

        private decimal DefaultSickAmount
        {
            get { return GetNullableDecimalValue(SickTimeAccrual.YearlyHoursGiven); }
        }
        
        /// <summary>
        /// Only a company frequency of Prorate_Through_Year maps to FREQUENCY; every other
        /// frequency maps to ANNUALLY.
        /// </summary>
        private int DefaultVacationAccrualMethod
        {
            get
            {
                // Default to ACCRUAL_METHOD.ANNUALLY
                var vacationAccrualMethod = (int)ACCRUAL_METHOD.ANNUALLY;

                if (VacationTimeAccrual.FrequencyOfHoursReceived == TimeAccrualFrequencyType.Prorate_Through_Year)
                    vacationAccrualMethod = (int)ACCRUAL_METHOD.FREQUENCY;
                    
                return vacationAccrualMethod;
            }
        }
        
        private int DefaultSickTimeAccrualMethod
        {
            get
            {
                // Default to ACCRUAL_METHOD.ANNUALLY
                var sickTimeAccrualMethod = (int)ACCRUAL_METHOD.ANNUALLY;

                if (SickTimeAccrual.FrequencyOfHoursReceived == TimeAccrualFrequencyType.Prorate_Through_Year)
                    sickTimeAccrualMethod = (int)ACCRUAL_METHOD.FREQUENCY;

                return sickTimeAccrualMethod;
            }
        }

        /// <summary>
        /// Null passes through unchanged so the caller's IsNullOrEmpty check still catches it.
        /// </summary>
        private string SafeTrim(string input)
        {
            return input == null ? input : input.Trim();
        }

        /// <summary>
        /// Unset company hour values are read as 0.
        /// </summary>
        private decimal GetNullableDecimalValue(decimal? value)
        {
            return value.HasValue ? value.Value : decimal.Zero;
        }

        /// <summary>
        /// Created and loaded on the first read, then reused. Company settings changed after that
        /// read are not seen by this instance; a new VacationSickUtils picks them up.
        /// </summary>
        private VacationTimeAccrual VacationTimeAccrual
        {
            get 
            {
                if (m_vacationTimeAccrual == null)
                {
                    m_vacationTimeAccrual = new VacationTimeAccrual();
                    m_vacationTimeAccrual.Load();
                }
                
                return m_vacationTimeAccrual; 
            }
        }
        
        private SickTimeAccrual SickTimeAccrual
        {
            get 
            { 
                if (m_sickTimeAccrual == null)
                {
                    m_sickTimeAccrual = new SickTimeAccrual();
                    m_sickTimeAccrual.Load();
                }
                
                return m_sickTimeAccrual; 
            }
        }

        private VacationTimeAccrual m_vacationTimeAccrual;
        private SickTimeAccrual m_sickTimeAccrual;
    }
}
