/*
 * Backs the vacation and sick time settings of the employee being edited. Getters read through
 * VacationSickUtils. Most setters write both the employee's company accrue payroll field, found by
 * benefit type, and older per-employee properties such as VacationAmount or
 * ExtraVacationAccrualMethod. Company defaults come from lazily loaded VacationTimeAccrual and
 * SickTimeAccrual objects and from PRDefaults.Instance.Fields, which is indexed in step with the
 * employee's PayrollFields. Editing the amount, hour basis, accrual method or cap of a field still
 * on defaults first switches it to custom and seeds the other values from company settings, and
 * SetBenefitHourBasis chooses the field's formula name or fixed amount. Setters bracket their
 * writes with PrePropertySet and PostPropertySet, with the posts in finally blocks, and two flags
 * carry state from the hour-basis setters down to GetBenefitAccrualCap.
 */
using System;

using Sage.Zenvato.BusinessLogic;
using Sage.Zenvato.DataAccess;
using Sage.Zenvato.DataTypes;
using Sage.DALRONO.RALNONO.Framework.BusinessLogic;

using Sage.Zenvato.Payroll.Properties;
using Sage.Zenvato.Payroll.UI.Maintenance.Employee;

namespace Sage.Zenvato.Payroll.BusinessLogic.Maintenance
{
    /// <summary>
    /// Keeps no copy of employee data: every read and write goes through
    /// Controller.CurrentEmployee, and company defaults come through the cached accrual objects and
    /// PRDefaults.Instance.Fields. The model therefore reflects whichever employee the controller
    /// holds at the time of each call.
    /// </summary>
    internal class EmployeeMaintenanceVacationSickModel : ValidatingComponent
    {
        /// <summary>
        /// Source of CurrentEmployee for every getter and setter; set in the constructor and
        /// replaceable through the protected Controller property.
        /// </summary>
        private EmployeeMaintenanceController m_controller = null;
        /// <summary>
        /// Company vacation accrual settings, null until the VacationTimeAccrual property first
        /// loads them; once loaded they are kept for the life of this instance.
        /// </summary>
        private VacationTimeAccrual m_vacationTimeAccrual = null;
        private SickTimeAccrual m_sickTimeAccrual = null;

        /// <summary>
        /// Set from UsesDefaultSickSettings at the start of the SickHourBasis setter and cleared
        /// after it. While true, GetBenefitAccrualCap returns the company carry-over limit instead
        /// of the employee's SickTimeAccrualCap.
        /// </summary>
        private bool m_settingSickHourBasis = false;
        /// <summary>
        /// Vacation counterpart of m_settingSickHourBasis, set and cleared by the VacationHourBasis
        /// setter and read only by GetBenefitAccrualCap.
        /// </summary>
        private bool m_settingVacationHourBasis = false;
        private VacationSickUtils m_vacationSickUtils;
        
        public EmployeeMaintenanceVacationSickModel(EmployeeMaintenanceController controller)
        {
            m_controller = controller;
            // All getters read through this helper, so it has to exist before any property is
            // used; the accrual settings themselves are not loaded here but on first use.
            VacationSickUtils = new VacationSickUtils();
        }
        
        /// <summary>
        /// Gets/Sets whether the employee is using the default vacation accrual or
        /// custom vacation accrual.
        /// </summary>
        public bool UsesDefaultVacationSettings
        {
            get
            {
                // Computed from the current employee by VacationSickUtils rather than stored here;
                // the setter below changes payroll field data and the legacy properties, and this
                // getter reflects the result.
                return VacationSickUtils.GetUsesDefaultVacationSettings(Controller.CurrentEmployee);
            }
            set
            {
                // Also, deny use custom vacation settings unless the vacation accrue payroll field is specified.
                if (DoesVacationAccrueExist)
                {
                    // Check to see if the value has changed before setting it.
                    if (UsesDefaultVacationSettings != value)
                    {
                        // Old values are read before anything is written, so each PrePropertySet
                        // gets the state as it was. The matching PostPropertySet calls sit in
                        // finally blocks and run even if a write throws.
                        PrePropertySet("UsesDefaultVacationSettings", UsesDefaultVacationSettings, value);

                        try
                        {
                            // The same index addresses the company vacation accrue field in both
                            // Controller.CurrentEmployee.PayrollFields and
                            // PRDefaults.Instance.Fields. An index of 0 is treated as no field
                            // found, and then nothing is written; only the outer Pre/Post pair for
                            // UsesDefaultVacationSettings runs.
                            int idxVacationAccrual = PayrollField.FindEmployeePayrollFieldIndex(PayrollFieldCategory.Company, PayrollBenefitType.VacationAccrual);

                            if (0 != idxVacationAccrual)
                            {
                                // Update the payroll field to use the default data.
                                if (value == true)
                                {
                                    // Returning to defaults announces the values the dependent
                                    // properties take afterwards: zero amount, per-year basis,
                                    // method 0 and zero cap. The finally block below posts the
                                    // same values, one for each Pre.
                                    PrePropertySet("VacationAmount", VacationAmount, decimal.Zero);
                                    PrePropertySet("VacationHourBasis", VacationHourBasis, (int)HoursBasisType.PerYear);
                                    PrePropertySet("VacationAccrualMethod", VacationAccrualMethod, 0);
                                    PrePropertySet("VacationAccrualCap", VacationAccrualCap, decimal.Zero);
                                    // These two are computed from the company accrual settings and
                                    // the employee field; nothing here assigns them, yet they are
                                    // bracketed like the others.
                                    PrePropertySet("DoesVacationRemainExist", DoesVacationRemainExist, true);
                                    PrePropertySet("IsVacationFormulaValid", IsVacationFormulaValid, true);

                                    try
                                    {
                                        // Copies the PRDefaults entry over the employee field and,
                                        // for an accrue field, the default formula name of its
                                        // matching remaining field; the legacy properties are then
                                        // zeroed to match.
                                        SetPayrollFieldToDefaults(idxVacationAccrual);
                                        
                                        // For backwards compatiability.
                                        Controller.CurrentEmployee.VacationAmount = decimal.Zero;
                                        Controller.CurrentEmployee.ExtraVacationAccrualMethod = 0;
                                        Controller.CurrentEmployee.VacationAccrualCap = decimal.Zero;
                                    }
                                    finally
                                    {
                                        PostPropertySet("VacationAmount", decimal.Zero);
                                        PostPropertySet("VacationHourBasis", (int)HoursBasisType.PerYear);
                                        PostPropertySet("VacationAccrualMethod", 0);
                                        PostPropertySet("VacationAccrualCap", decimal.Zero);
                                        PostPropertySet("DoesVacationRemainExist", true);
                                        PostPropertySet("IsVacationFormulaValid", true);
                                    }
                                }
                                else
                                {
                                    // Switching to custom seeds the amount from the company yearly
                                    // hours, the method from DefaultVacationAccrualMethod and the
                                    // cap from the company carry-over limit, with null read as 0.
                                    // The hour basis keeps its current value, so its old and new
                                    // values here are the same.
                                    PrePropertySet("VacationAmount", VacationAmount, DefaultVacationAmount);
                                    PrePropertySet("VacationHourBasis", VacationHourBasis, VacationHourBasis);
                                    PrePropertySet("VacationAccrualMethod", VacationAccrualMethod, DefaultVacationAccrualMethod);
                                    PrePropertySet("VacationAccrualCap", VacationAccrualCap, GetNullableDecimalValue(VacationTimeAccrual.MaxHoursToCarryOverNextYear));
                                    PrePropertySet("DoesVacationRemainExist", DoesVacationRemainExist, true);
                                    PrePropertySet("IsVacationFormulaValid", IsVacationFormulaValid, true);

                                    try
                                    {
                                        // UseCustom has to be true before SetBenefitHourBasis
                                        // runs, so that it takes the custom branch and rebuilds
                                        // the formula or fixed amount for whatever basis is
                                        // current.
                                        Controller.CurrentEmployee.PayrollFields[idxVacationAccrual].UseCustom = true;
                                        
                                        // For backwards compatiability.
                                        Controller.CurrentEmployee.VacationAmount = DefaultVacationAmount;
                                        Controller.CurrentEmployee.ExtraVacationAccrualMethod = DefaultVacationAccrualMethod;
                                        // Both the legacy method and cap are written before
                                        // SetBenefitHourBasis: for per year it picks the formula
                                        // from ExtraVacationAccrualMethod, and for per pay period
                                        // it reads the employee cap through GetBenefitAccrualCap.
                                        // Example: cap 0 with per pay period gives a
                                        // non-calculateable field whose DefaultAmount is the
                                        // seeded VacationAmount.
                                        Controller.CurrentEmployee.VacationAccrualCap = GetNullableDecimalValue(VacationTimeAccrual.MaxHoursToCarryOverNextYear);

                                        // if the vacation hour basis is not by year we need to set the employee calc name 
                                        // to the non default (which effectively sets Agency whatever)
                                        SetBenefitHourBasis(idxVacationAccrual, PayrollBenefitType.VacationAccrual, (HoursBasisType)VacationHourBasis);
                                    }
                                    finally
                                    {
                                        PostPropertySet("VacationAmount", DefaultVacationAmount);
                                        PostPropertySet("VacationHourBasis", VacationHourBasis);
                                        PostPropertySet("VacationAccrualMethod", DefaultVacationAccrualMethod);
                                        PostPropertySet("VacationAccrualCap", GetNullableDecimalValue(VacationTimeAccrual.MaxHoursToCarryOverNextYear));
                                        PostPropertySet("DoesVacationRemainExist", true);
                                        PostPropertySet("IsVacationFormulaValid", true);
                                    }
                                }
                            }
                        }
                        finally
                        {
                            // Runs whether or not an accrue field index was found, so the outer
                            // PrePropertySet always gets its PostPropertySet.
                            PostPropertySet("UsesDefaultVacationSettings", value);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Gets/Sets whether the employee is using the default sick accrual or
        /// custom sick accrual.
        /// </summary>
        public bool UsesDefaultSickSettings
        {
            get
            {
                // Same pattern as UsesDefaultVacationSettings, applied to the company sick accrue
                // field and the sick legacy properties.
                return VacationSickUtils.GetUsesDefaultSickSettings(Controller.CurrentEmployee);
            }
            set
            {
                // Also, deny use custom sick settings unless the sick accrue payroll field is specified.
                if (DoesSickAccrueExist)
                {
                    // Check to see if the value has changed before setting it.
                    if (UsesDefaultSickSettings != value)
                    {
                        // Read before any write so the Pre call carries the previous state; the
                        // finally block posts the new one.
                        PrePropertySet("UsesDefaultSickSettings", UsesDefaultSickSettings, value);

                        try
                        {
                            // An index of 0 means no sick accrue field was found; the setter then
                            // only posts UsesDefaultSickSettings.
                            int idxSickAccrual = PayrollField.FindEmployeePayrollFieldIndex(PayrollFieldCategory.Company, PayrollBenefitType.SickAccrual);

                            if (0 != idxSickAccrual)
                            {
                                // Update the payroll field to use the default data.
                                if (value == true)
                                {
                                    // Default sick settings are announced as zero amount, per-year
                                    // basis, method 0 and zero cap, with matching posts in the
                                    // finally block.
                                    PrePropertySet("SickAmount", SickAmount, decimal.Zero);
                                    PrePropertySet("SickHourBasis", SickHourBasis, (int)HoursBasisType.PerYear);
                                    PrePropertySet("SickTimeAccrualMethod", SickTimeAccrualMethod, 0);
                                    PrePropertySet("SickTimeAccrualCap", SickTimeAccrualCap, decimal.Zero);
                                    PrePropertySet("DoesSickRemainExist", DoesSickRemainExist, true);
                                    PrePropertySet("IsSickFormulaValid", IsSickFormulaValid, true);

                                    try
                                    {
                                        // Restores the PRDefaults copy of the sick accrue field
                                        // and the default formula name of the sick remaining field
                                        // before the legacy sick values are zeroed.
                                        SetPayrollFieldToDefaults(idxSickAccrual);

                                        // For backwards compatiability.
                                        Controller.CurrentEmployee.SickAmount = decimal.Zero;
                                        Controller.CurrentEmployee.ExtraSickTimeAccrualMethod = 0;
                                        Controller.CurrentEmployee.SickTimeAccrualCap = decimal.Zero;
                                    }
                                    finally
                                    {
                                        PostPropertySet("SickAmount", decimal.Zero);
                                        PostPropertySet("SickHourBasis", (int)HoursBasisType.PerYear);
                                        PostPropertySet("SickTimeAccrualMethod", 0);
                                        PostPropertySet("SickTimeAccrualCap", decimal.Zero);
                                        PostPropertySet("DoesSickRemainExist", true);
                                        PostPropertySet("IsSickFormulaValid", true);
                                    }
                                }
                                else
                                {
                                    // Custom sick settings are seeded from the company yearly sick
                                    // hours, DefaultSickTimeAccrualMethod and the company
                                    // carry-over limit; the hour basis is announced unchanged.
                                    PrePropertySet("SickAmount", SickAmount, DefaultSickAmount);
                                    PrePropertySet("SickHourBasis", SickHourBasis, SickHourBasis);
                                    PrePropertySet("SickTimeAccrualMethod", SickTimeAccrualMethod, DefaultSickTimeAccrualMethod);
                                    PrePropertySet("SickTimeAccrualCap", SickTimeAccrualCap, GetNullableDecimalValue(SickTimeAccrual.MaxHoursToCarryOverNextYear));
                                    PrePropertySet("DoesSickRemainExist", DoesSickRemainExist, true);
                                    PrePropertySet("IsSickFormulaValid", IsSickFormulaValid, true);

                                    try
                                    {
                                        // Marking the field custom first makes SetBenefitHourBasis
                                        // rebuild it for the current sick basis.
                                        Controller.CurrentEmployee.PayrollFields[idxSickAccrual].UseCustom = true;
                                        
                                        // For backwards compatiability.
                                        Controller.CurrentEmployee.SickAmount = DefaultSickAmount;
                                        Controller.CurrentEmployee.ExtraSickTimeAccrualMethod = DefaultSickTimeAccrualMethod;
                                        // The legacy method and cap must be in place before
                                        // SetBenefitHourBasis, which reads
                                        // ExtraSickTimeAccrualMethod for per year and the employee
                                        // sick cap for per pay period.
                                        Controller.CurrentEmployee.SickTimeAccrualCap = GetNullableDecimalValue(SickTimeAccrual.MaxHoursToCarryOverNextYear);

                                        // if the sick hour basis is not by year we need to set the employee calc name 
                                        // to the non default (which effectively sets Agency whatever)
                                        SetBenefitHourBasis(idxSickAccrual, PayrollBenefitType.SickAccrual, (HoursBasisType)SickHourBasis);
                                    }
                                    finally
                                    {
                                        PostPropertySet("SickAmount", DefaultSickAmount);
                                        PostPropertySet("SickHourBasis", SickHourBasis);
                                        PostPropertySet("SickTimeAccrualMethod", DefaultSickTimeAccrualMethod);
                                        PostPropertySet("SickTimeAccrualCap", GetNullableDecimalValue(SickTimeAccrual.MaxHoursToCarryOverNextYear));
                                        PostPropertySet("DoesSickRemainExist", true);
                                        PostPropertySet("IsSickFormulaValid", true);
                                    }
                                }
                            }
                        }
                        finally
                        {
                            // Always posted, including when no sick accrue field index was found.
                            PostPropertySet("UsesDefaultSickSettings", value);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Gets the default vacation amount.
        /// </summary>
        public decimal DefaultVacationAmount
        {
            get
            {
                // Company yearly vacation hours, with null read as 0. Setters other than
                // VacationAmount copy this into the employee amount whenever they switch the field
                // from default to custom.
                return GetNullableDecimalValue(VacationTimeAccrual.YearlyHoursGiven);
            }
        }

        /// <summary>
        /// Gets/Sets the employee vacation amount.
        /// </summary>
        public decimal VacationAmount
        {
            get
            {
                // Read through VacationSickUtils from the current employee; the setter writes both
                // the payroll field's DefaultAmount, when it applies, and the legacy
                // VacationAmount.
                return VacationSickUtils.GetVacationAmount(Controller.CurrentEmployee);
            }
            set
            {
                // Also, deny set vacation amount unless the vacation accrue payroll field is specified.
                if (DoesVacationAccrueExist)
                {
                    // Check to see if the value has changed before setting it.
                    if (VacationAmount != value)
                    {
                        // Because of the change check above, assigning the current amount does
                        // nothing, not even a Pre/Post pair.
                        PrePropertySet("VacationAmount", VacationAmount, value);

                        try
                        {
                            // Looked up again on every set; 0 means no field, and then only the
                            // VacationAmount pair is announced and nothing is stored.
                            int idxVacationAccrual = PayrollField.FindEmployeePayrollFieldIndex(PayrollFieldCategory.Company, PayrollBenefitType.VacationAccrual);

                            if (0 != idxVacationAccrual)
                            {
                                // Update the payroll field to use the custom data.
                                if (Controller.CurrentEmployee.PayrollFields[idxVacationAccrual].UseCustom == false)
                                {
                                    // If the field is still on defaults, editing the amount first
                                    // moves it to custom: basis resets to per year, and method and
                                    // cap are seeded from the company settings. The amount is not
                                    // seeded here, because the caller's value is written after
                                    // this block.
                                    PrePropertySet("UsesDefaultVacationSettings", UsesDefaultVacationSettings, false);
                                    PrePropertySet("VacationHourBasis", VacationHourBasis, (int)HoursBasisType.PerYear);
                                    PrePropertySet("VacationAccrualMethod", VacationAccrualMethod, DefaultVacationAccrualMethod);
                                    PrePropertySet("VacationAccrualCap", VacationAccrualCap, VacationTimeAccrual.MaxHoursToCarryOverNextYear);

                                    try
                                    {
                                        // UseCustom is set before SetBenefitHourBasis so its
                                        // custom per-year branch runs, making the field
                                        // calculateable with a formula chosen by the seeded
                                        // ExtraVacationAccrualMethod and a DefaultAmount of 0.
                                        Controller.CurrentEmployee.PayrollFields[idxVacationAccrual].UseCustom = true;

                                        // For backwards compatiability.
                                        Controller.CurrentEmployee.ExtraVacationAccrualMethod = DefaultVacationAccrualMethod;
                                        // With per-year basis, SetCustomFieldAndEmployeeData does
                                        // not consult the cap, so only the method written above
                                        // affects the chosen formula name.
                                        Controller.CurrentEmployee.VacationAccrualCap = GetNullableDecimalValue(VacationTimeAccrual.MaxHoursToCarryOverNextYear);

                                        // if the vacation hour basis is not by year we need to set the employee calc name 
                                        // to the non default (which effectively sets Agency whatever)
                                        SetBenefitHourBasis(idxVacationAccrual, PayrollBenefitType.VacationAccrual, HoursBasisType.PerYear);
                                    }
                                    finally
                                    {
                                        PostPropertySet("UsesDefaultVacationSettings", false);
                                        PostPropertySet("VacationHourBasis", (int)HoursBasisType.PerYear);
                                        PostPropertySet("VacationAccrualMethod", DefaultVacationAccrualMethod);
                                        PostPropertySet("VacationAccrualCap", VacationTimeAccrual.MaxHoursToCarryOverNextYear);
                                    }
                                }

                                // Update the vacation accrue payroll field default amount if the use custom settings is 
                                // true, and the payroll field is not calculateable.
                                if (Controller.CurrentEmployee.PayrollFields[idxVacationAccrual].Calculateable == false)
                                {
                                    // Only a non-calculateable field takes the typed amount as its
                                    // DefaultAmount. After the switch to custom above the field is
                                    // calculateable, so on that path only the legacy
                                    // VacationAmount changes. Example: a custom per-pay-period
                                    // field with cap 0 is non-calculateable, so typing 40 stores
                                    // 40 in both places.
                                    Controller.CurrentEmployee.PayrollFields[idxVacationAccrual].DefaultAmount = value;
                                }

                                // For backwards compatiability.
                                Controller.CurrentEmployee.VacationAmount = value;
                            }
                        }
                        finally
                        {
                            // Posted whether or not a field was found, pairing the Pre call made
                            // before the try.
                            PostPropertySet("VacationAmount", value);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Gets the default sick amount.
        /// </summary>
        public decimal DefaultSickAmount
        {
            get
            {
                return GetNullableDecimalValue(SickTimeAccrual.YearlyHoursGiven);
            }
        }

        /// <summary>
        /// Gets/Sets the employee sick amount.
        /// </summary>
        public decimal SickAmount
        {
            get
            {
                // Mirrors VacationAmount for the sick accrue field and the legacy SickAmount.
                return VacationSickUtils.GetSickAmount(Controller.CurrentEmployee);
            }
            set
            {
                // Also, deny set sick amount unless the sick accrue payroll field is specified.
                if (DoesSickAccrueExist)
                {
                    // Check to see if the value has changed before setting it.
                    if (SickAmount != value)
                    {
                        PrePropertySet("SickAmount", SickAmount, value);

                        try
                        {
                            // 0 means no sick accrue field; then nothing is written and only the
                            // SickAmount pair runs.
                            int idxSickAccrual = PayrollField.FindEmployeePayrollFieldIndex(PayrollFieldCategory.Company, PayrollBenefitType.SickAccrual);

                            if (0 != idxSickAccrual)
                            {
                                // Update the payroll field to use the custom data.
                                if (Controller.CurrentEmployee.PayrollFields[idxSickAccrual].UseCustom == false)
                                {
                                    // An edit while on defaults first switches to custom, with
                                    // per-year basis and company method and cap; the amount comes
                                    // from the caller below, not from DefaultSickAmount.
                                    PrePropertySet("UsesDefaultSickSettings", UsesDefaultSickSettings, false);
                                    PrePropertySet("SickHourBasis", SickHourBasis, (int)HoursBasisType.PerYear);
                                    PrePropertySet("SickTimeAccrualMethod", SickTimeAccrualMethod, DefaultSickTimeAccrualMethod);
                                    PrePropertySet("SickTimeAccrualCap", SickTimeAccrualCap, SickTimeAccrual.MaxHoursToCarryOverNextYear);

                                    try
                                    {
                                        Controller.CurrentEmployee.PayrollFields[idxSickAccrual].UseCustom = true;

                                        // For backwards compatiability.
                                        Controller.CurrentEmployee.ExtraSickTimeAccrualMethod = DefaultSickTimeAccrualMethod;
                                        // Written before SetBenefitHourBasis; with per-year basis
                                        // the chosen formula depends on ExtraSickTimeAccrualMethod
                                        // only.
                                        Controller.CurrentEmployee.SickTimeAccrualCap = GetNullableDecimalValue(SickTimeAccrual.MaxHoursToCarryOverNextYear);

                                        // if the sick hour basis is not by year we need to set the employee calc name 
                                        // to the non default (which effectively sets Agency whatever)
                                        SetBenefitHourBasis(idxSickAccrual, PayrollBenefitType.SickAccrual, HoursBasisType.PerYear);
                                    }
                                    finally
                                    {
                                        PostPropertySet("UsesDefaultSickSettings", false);
                                        PostPropertySet("SickHourBasis", (int)HoursBasisType.PerYear);
                                        PostPropertySet("SickTimeAccrualMethod", DefaultSickTimeAccrualMethod);
                                        PostPropertySet("SickTimeAccrualCap", SickTimeAccrual.MaxHoursToCarryOverNextYear);
                                    }
                                }

                                // Update the sick accrue payroll field default amount if the use custom settings is 
                                // true, and the payroll field is not calculateable.
                                if (Controller.CurrentEmployee.PayrollFields[idxSickAccrual].Calculateable == false)
                                {
                                    // A calculateable sick field keeps its DefaultAmount and the
                                    // typed amount reaches only the legacy SickAmount; a
                                    // non-calculateable one stores it as DefaultAmount too.
                                    Controller.CurrentEmployee.PayrollFields[idxSickAccrual].DefaultAmount = value;
                                }

                                // For backwards compatiability.
                                Controller.CurrentEmployee.SickAmount = value;
                            }
                        }
                        finally
                        {
                            // Always pairs the SickAmount Pre call, found field or not.
                            PostPropertySet("SickAmount", value);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Gets the default vacation time accrual.
        /// </summary>
        private VacationTimeAccrual VacationTimeAccrual
        {
            get
            {
                // Loaded on first access and reused afterwards, so changes to the company vacation
                // settings made after that are not picked up by this instance.
                if (m_vacationTimeAccrual == null)
                {
                    m_vacationTimeAccrual = new VacationTimeAccrual();
                    // Load runs once here; every default-dependent getter in this class reaches
                    // the vacation settings through this property.
                    m_vacationTimeAccrual.Load();
                }
                
                return m_vacationTimeAccrual;
            }
        }

        /// <summary>
        /// Gets/Sets the employee vacation hour basis.
        /// </summary>
        public int VacationHourBasis
        {
            get
            {
                // The basis is an int holding an HoursBasisType value; setters cast it back with
                // (HoursBasisType) before calling SetBenefitHourBasis.
                return VacationSickUtils.GetVacationHourBasis(Controller.CurrentEmployee);
            }
            set
            {
                // Also, deny set vacation hour basis unless the vacation accrue payroll field is specified.
                if (DoesVacationAccrueExist)
                {
                    // Check to see if the value has changed before setting it.
                    if (VacationHourBasis != value)
                    {
                        // Captured before any change, so it records whether the employee started
                        // on default settings. GetBenefitAccrualCap reads this flag while
                        // SetBenefitHourBasis runs below and then uses the company carry-over
                        // limit instead of the employee cap.
                        m_settingVacationHourBasis = UsesDefaultVacationSettings;

                        PrePropertySet("VacationHourBasis", VacationHourBasis, value);

                        if (value == (int)HoursBasisType.PerPayPeriod)
                        {
                            // Choosing per pay period also forces accrual method 3, the same value
                            // DefaultVacationAccrualMethod returns for a PayPeriod company
                            // frequency; its Post is in the finally block below.
                            PrePropertySet("VacationAccrualMethod", VacationAccrualMethod, 3);
                        }

                        try
                        {
                            // 0 means no vacation accrue field; then only the basis, and for per
                            // pay period the method, is announced and nothing is stored.
                            int idxVacationAccrual = PayrollField.FindEmployeePayrollFieldIndex(PayrollFieldCategory.Company, PayrollBenefitType.VacationAccrual);

                            if (0 != idxVacationAccrual)
                            {
                                // Update the payroll field to use the custom data.
                                if (Controller.CurrentEmployee.PayrollFields[idxVacationAccrual].UseCustom == false)
                                {
                                    // On a default field the change first switches it to custom,
                                    // seeding amount and cap from the company and, unless per pay
                                    // period was chosen, the method as well.
                                    PrePropertySet("UsesDefaultVacationSettings", UsesDefaultVacationSettings, false);
                                    PrePropertySet("VacationAmount", VacationAmount, DefaultVacationAmount);

                                    // Per pay period already announced method 3 above, so the
                                    // default method is only announced for other bases, keeping
                                    // one Pre per Post.
                                    if (value != (int)HoursBasisType.PerPayPeriod)
                                    {
                                        PrePropertySet("VacationAccrualMethod", VacationAccrualMethod, DefaultVacationAccrualMethod);
                                    }

                                    PrePropertySet("VacationAccrualCap", VacationAccrualCap, VacationTimeAccrual.MaxHoursToCarryOverNextYear);

                                    try
                                    {
                                        // Set before the later SetBenefitHourBasis call, which
                                        // then takes its custom branch for the new basis.
                                        Controller.CurrentEmployee.PayrollFields[idxVacationAccrual].UseCustom = true;

                                        // For backwards compatiability.
                                        Controller.CurrentEmployee.VacationAmount = DefaultVacationAmount;

                                        if (value != (int)HoursBasisType.PerPayPeriod)
                                        {
                                            Controller.CurrentEmployee.ExtraVacationAccrualMethod = DefaultVacationAccrualMethod;
                                        }
                                        
                                        // For per pay period, SetBenefitHourBasis later compares a
                                        // cap with zero; while m_settingVacationHourBasis is true
                                        // it uses the company limit rather than this stored value.
                                        Controller.CurrentEmployee.VacationAccrualCap = GetNullableDecimalValue(VacationTimeAccrual.MaxHoursToCarryOverNextYear);
                                    }
                                    finally
                                    {
                                        PostPropertySet("UsesDefaultVacationSettings", false);
                                        PostPropertySet("VacationAmount", DefaultVacationAmount);

                                        // Mirrors the condition on the Pre call so announced and
                                        // posted properties stay paired.
                                        if (value != (int)HoursBasisType.PerPayPeriod)
                                        {
                                            PostPropertySet("VacationAccrualMethod", DefaultVacationAccrualMethod);
                                        }

                                        PostPropertySet("VacationAccrualCap", VacationTimeAccrual.MaxHoursToCarryOverNextYear);
                                    }
                                }

                                // For backwards compatiability.
                                if (value != (int)HoursBasisType.PerPayPeriod)
                                {
                                    // Any basis other than per pay period returns the legacy
                                    // method to the company default, even on a field that was
                                    // already custom. Example: moving from per pay period back to
                                    // per year stores 3 if the company frequency is PayPeriod and
                                    // 1 otherwise.
                                    Controller.CurrentEmployee.ExtraVacationAccrualMethod = DefaultVacationAccrualMethod;
                                }

                                if (value == (int)HoursBasisType.PerPayPeriod)
                                {
                                    // Per pay period always stores method 3, replacing whatever
                                    // method the employee had.
                                    Controller.CurrentEmployee.ExtraVacationAccrualMethod = 3;
                                }

                                // Runs last so it sees the legacy method and the flag set above.
                                // Example: per year with method 1 gives the beginning-of-year
                                // formula; per pay period on an employee that started on defaults,
                                // with a company limit of 0 or null, gives a non-calculateable
                                // field holding VacationAmount.
                                SetBenefitHourBasis(idxVacationAccrual, PayrollBenefitType.VacationAccrual, (HoursBasisType)value);
                            }
                        }
                        finally
                        {
                            // Posts the basis and, for per pay period, the forced method, matching
                            // the Pre calls made before the try.
                            PostPropertySet("VacationHourBasis", value);

                            if (value == (int)HoursBasisType.PerPayPeriod)
                            {
                                PostPropertySet("VacationAccrualMethod", 3);
                            }
                        }
                        // Resets the flag so later calls to GetBenefitAccrualCap read the
                        // employee's own cap again.
                        m_settingVacationHourBasis = false;
                    }
                }
            }
        }

        /// <summary>
        /// Gets the default sick time accrual.
        /// </summary>
        private SickTimeAccrual SickTimeAccrual
        {
            get
            {
                if (m_sickTimeAccrual == null)
                {
                    m_sickTimeAccrual = new SickTimeAccrual();
                    // Loaded once on first access and kept; later changes to company sick settings
                    // are not seen by this instance.
                    m_sickTimeAccrual.Load();
                }

                return m_sickTimeAccrual;
            }
        }

        /// <summary>
        /// Gets/Sets the employee sick hour basis.
        /// </summary>
        public int SickHourBasis
        {
            get
            {
                // Returned as int; callers cast to HoursBasisType when the value feeds
                // SetBenefitHourBasis.
                return VacationSickUtils.GetSickHourBasis(Controller.CurrentEmployee);
            }
            set
            {
                // Also, deny set sick hour basis unless the sick accrue payroll field is specified.
                if (DoesSickAccrueExist)
                {
                    // Check to see if the value has changed before setting it.
                    if (SickHourBasis != value)
                    {
                        // Records whether the employee started on default sick settings, so
                        // GetBenefitAccrualCap picks the company carry-over limit during this set.
                        m_settingSickHourBasis = UsesDefaultSickSettings;

                        PrePropertySet("SickHourBasis", SickHourBasis, value);

                        if (value == (int)HoursBasisType.PerPayPeriod)
                        {
                            // Per pay period forces sick method 3, matching
                            // DefaultSickTimeAccrualMethod for a PayPeriod company frequency.
                            PrePropertySet("SickTimeAccrualMethod", SickTimeAccrualMethod, 3);
                        }

                        try
                        {
                            int idxSickAccrual = PayrollField.FindEmployeePayrollFieldIndex(PayrollFieldCategory.Company, PayrollBenefitType.SickAccrual);

                            if (0 != idxSickAccrual)
                            {
                                // Update the payroll field to use the custom data.
                                if (Controller.CurrentEmployee.PayrollFields[idxSickAccrual].UseCustom == false)
                                {
                                    // Switching a default field to custom seeds amount and cap
                                    // from the company, plus the method unless per pay period was
                                    // chosen.
                                    PrePropertySet("UsesDefaultSickSettings", UsesDefaultSickSettings, false);
                                    PrePropertySet("SickAmount", SickAmount, DefaultSickAmount);

                                    if (value != (int)HoursBasisType.PerPayPeriod)
                                    {
                                        PrePropertySet("SickTimeAccrualMethod", SickTimeAccrualMethod, DefaultSickTimeAccrualMethod);
                                    }

                                    PrePropertySet("SickTimeAccrualCap", SickTimeAccrualCap, SickTimeAccrual.MaxHoursToCarryOverNextYear);

                                    try
                                    {
                                        // Must precede SetBenefitHourBasis so its custom branch
                                        // rebuilds the field.
                                        Controller.CurrentEmployee.PayrollFields[idxSickAccrual].UseCustom = true;

                                        // For backwards compatiability.
                                        Controller.CurrentEmployee.SickAmount = DefaultSickAmount;

                                        if (value != (int)HoursBasisType.PerPayPeriod)
                                        {
                                            Controller.CurrentEmployee.ExtraSickTimeAccrualMethod = DefaultSickTimeAccrualMethod;
                                        }

                                        Controller.CurrentEmployee.SickTimeAccrualCap = GetNullableDecimalValue(SickTimeAccrual.MaxHoursToCarryOverNextYear);
                                    }
                                    finally
                                    {
                                        PostPropertySet("UsesDefaultSickSettings", false);
                                        PostPropertySet("SickAmount", DefaultSickAmount);

                                        if (value != (int)HoursBasisType.PerPayPeriod)
                                        {
                                            PostPropertySet("SickTimeAccrualMethod", DefaultSickTimeAccrualMethod);
                                        }

                                        PostPropertySet("SickTimeAccrualCap", SickTimeAccrual.MaxHoursToCarryOverNextYear);
                                    }
                                }

                                // For backwards compatiability.
                                if (value != (int)HoursBasisType.PerPayPeriod)
                                {
                                    // Other bases reset the legacy sick method to the company
                                    // default, whether or not the field was custom before.
                                    Controller.CurrentEmployee.ExtraSickTimeAccrualMethod = DefaultSickTimeAccrualMethod;
                                }

                                if (value == (int)HoursBasisType.PerPayPeriod)
                                {
                                    // Per pay period stores method 3.
                                    Controller.CurrentEmployee.ExtraSickTimeAccrualMethod = 3;
                                }

                                // Called after the legacy method and flag are in place; the
                                // formula name or fixed amount follows from them and the cap.
                                SetBenefitHourBasis(idxSickAccrual, PayrollBenefitType.SickAccrual, (HoursBasisType)value);
                            }
                        }
                        finally
                        {
                            PostPropertySet("SickHourBasis", value);

                            if (value == (int)HoursBasisType.PerPayPeriod)
                            {
                                PostPropertySet("SickTimeAccrualMethod", 3);
                            }
                        }
                        // Cleared so GetBenefitAccrualCap reads the employee's sick cap on later
                        // calls.
                        m_settingSickHourBasis = false;
                    }
                }
            }
        }

        /// <summary>
        /// Gets the default vacation accrual method.
        /// </summary>
        public int DefaultVacationAccrualMethod
        {
            get
            {
                // Example: company frequency PayPeriod gives 3; any other frequency gives 1.
                // Setters store this into ExtraVacationAccrualMethod when seeding custom settings,
                // and GetBenefitCalcName picks the beginning-of-year formula only for 1.
                int returnValue = 1;

                if (VacationTimeAccrual.FrequencyOfHoursReceived == TimeAccrualFrequencyType.PayPeriod)
                {
                    returnValue = 3;
                }

                return returnValue;
            }
        }

        /// <summary>
        /// Gets/Sets the vacation accrual method.
        /// </summary>
        public int VacationAccrualMethod
        {
            get
            {
                // Read from the employee through VacationSickUtils; the setter stores the new
                // value in the legacy ExtraVacationAccrualMethod, which GetBenefitCalcName reads.
                return VacationSickUtils.GetVacationAccrualMethod(Controller.CurrentEmployee);
            }
            set
            {
                // Also, deny set vacation accrual method unless the vacation accrue payroll field is specified.
                if (DoesVacationAccrueExist)
                {
                    // Check to see if the value has changed before setting it.
                    if (VacationAccrualMethod != value)
                    {
                        PrePropertySet("VacationAccrualMethod", VacationAccrualMethod, value);
                        // The basis keeps its current value but is announced and posted alongside
                        // the method; SetBenefitHourBasis below rebuilds the formula from both.
                        PrePropertySet("VacationHourBasis", VacationHourBasis, (HoursBasisType)VacationHourBasis);

                        try
                        {
                            // 0 means no field; nothing is stored and only the two pairs announced
                            // above are posted.
                            int idxVacationAccrual = PayrollField.FindEmployeePayrollFieldIndex(PayrollFieldCategory.Company, PayrollBenefitType.VacationAccrual);

                            if (0 != idxVacationAccrual)
                            {
                                // Update the payroll field to use the custom data.
                                if (Controller.CurrentEmployee.PayrollFields[idxVacationAccrual].UseCustom == false)
                                {
                                    // On a default field the edit first switches it to custom with
                                    // company amount and cap; basis and method are not seeded,
                                    // since the basis is kept and the method comes from the
                                    // caller.
                                    PrePropertySet("UsesDefaultVacationSettings", UsesDefaultVacationSettings, false);
                                    PrePropertySet("VacationAmount", VacationAmount, DefaultVacationAmount);
                                    PrePropertySet("VacationAccrualCap", VacationAccrualCap, VacationTimeAccrual.MaxHoursToCarryOverNextYear);

                                    try
                                    {
                                        Controller.CurrentEmployee.PayrollFields[idxVacationAccrual].UseCustom = true;

                                        // For backwards compatiability.
                                        Controller.CurrentEmployee.VacationAmount = DefaultVacationAmount;
                                        Controller.CurrentEmployee.VacationAccrualCap = GetNullableDecimalValue(VacationTimeAccrual.MaxHoursToCarryOverNextYear);
                                    }
                                    finally
                                    {
                                        PostPropertySet("UsesDefaultVacationSettings", false);
                                        PostPropertySet("VacationAmount", DefaultVacationAmount);
                                        PostPropertySet("VacationAccrualCap", VacationTimeAccrual.MaxHoursToCarryOverNextYear);
                                    }
                                }

                                // For backwards compatiability.
                                Controller.CurrentEmployee.ExtraVacationAccrualMethod = value;
                                // Runs after the method is stored because the per-year formula
                                // name depends on it. Example: on per year, changing method from 1
                                // to any other value swaps the beginning-of-year formula for the
                                // prorate one; on per pay period the method does not affect the
                                // result.
                                SetBenefitHourBasis(idxVacationAccrual, PayrollBenefitType.VacationAccrual, (HoursBasisType)VacationHourBasis);
                            }
                        }
                        finally
                        {
                            PostPropertySet("VacationAccrualMethod", value);
                            // Posts the basis read after the changes, cast the same way as the Pre
                            // call.
                            PostPropertySet("VacationHourBasis", (HoursBasisType)VacationHourBasis);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Gets the default sick time accrual method.
        /// </summary>
        public int DefaultSickTimeAccrualMethod
        {
            get
            {
                int returnValue = 1;

                if (SickTimeAccrual.FrequencyOfHoursReceived == TimeAccrualFrequencyType.PayPeriod)
                {
                    returnValue = 3;
                }

                return returnValue;
            }
        }

        /// <summary>
        /// Gets/Sets the sick time accrual method.
        /// </summary>
        public int SickTimeAccrualMethod
        {
            get
            {
                // Sick counterpart of VacationAccrualMethod; the setter stores into
                // ExtraSickTimeAccrualMethod.
                return VacationSickUtils.GetSickTimeAccrualMethod(Controller.CurrentEmployee);
            }
            set
            {
                // Also, deny set sick time accrual method unless the sick accrue payroll field is specified.
                if (DoesSickAccrueExist)
                {
                    // Check to see if the value has changed before setting it.
                    if (SickTimeAccrualMethod != value)
                    {
                        PrePropertySet("SickTimeAccrualMethod", SickTimeAccrualMethod, value);
                        // Basis announced unchanged beside the method, and the sick formula is
                        // rebuilt from both below.
                        PrePropertySet("SickHourBasis", SickHourBasis, (HoursBasisType)SickHourBasis);

                        try
                        {
                            int idxSickAccrual = PayrollField.FindEmployeePayrollFieldIndex(PayrollFieldCategory.Company, PayrollBenefitType.SickAccrual);

                            if (0 != idxSickAccrual)
                            {
                                // Update the payroll field to use the custom data.
                                if (Controller.CurrentEmployee.PayrollFields[idxSickAccrual].UseCustom == false)
                                {
                                    // A default field becomes custom with company amount and cap;
                                    // the method is the caller's.
                                    PrePropertySet("UsesDefaultSickSettings", UsesDefaultSickSettings, false);
                                    PrePropertySet("SickAmount", SickAmount, DefaultSickAmount);
                                    PrePropertySet("SickTimeAccrualCap", SickTimeAccrualCap, SickTimeAccrual.MaxHoursToCarryOverNextYear);

                                    try
                                    {
                                        Controller.CurrentEmployee.PayrollFields[idxSickAccrual].UseCustom = true;

                                        // For backwards compatiability.
                                        Controller.CurrentEmployee.SickAmount = DefaultSickAmount;
                                        Controller.CurrentEmployee.SickTimeAccrualCap = GetNullableDecimalValue(SickTimeAccrual.MaxHoursToCarryOverNextYear);
                                    }
                                    finally
                                    {
                                        PostPropertySet("UsesDefaultSickSettings", false);
                                        PostPropertySet("SickAmount", DefaultSickAmount);
                                        PostPropertySet("SickTimeAccrualCap", SickTimeAccrual.MaxHoursToCarryOverNextYear);
                                    }
                                }

                                // Set again outside the branch, so the field is custom before
                                // SetBenefitHourBasis in every path that reaches here.
                                Controller.CurrentEmployee.PayrollFields[idxSickAccrual].UseCustom = true;

                                // For backwards compatiability.
                                Controller.CurrentEmployee.ExtraSickTimeAccrualMethod = value;
                                // The new method is stored first, so for per year it decides
                                // between the beginning-of-year and prorate sick formulas.
                                SetBenefitHourBasis(idxSickAccrual, PayrollBenefitType.SickAccrual, (HoursBasisType)SickHourBasis);
                            }
                        }
                        finally
                        {
                            PostPropertySet("SickTimeAccrualMethod", value);
                            PostPropertySet("SickHourBasis", (HoursBasisType)SickHourBasis);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Gets/Sets the vacation carryover limit.
        /// </summary>
        public decimal? VacationAccrualCap
        {
            get
            {
                // The setter always writes a plain decimal, storing null as 0.
                return VacationSickUtils.GetVacationAccrualCap(Controller.CurrentEmployee);
            }
            set
            {
                // Also, deny set vacation accrual cap unless the vacation accrue payroll field is specified.
                if (DoesVacationAccrueExist)
                {
                    // Check to see if the value has changed before setting it.
                    if (VacationAccrualCap != value)
                    {
                        // null becomes 0 here, so null and 0 store the same cap, and
                        // SetCustomFieldAndEmployeeData treats both as no cap, building a
                        // fixed-amount field for per pay period.
                        decimal tempValue = GetNullableDecimalValue(value);
                        PrePropertySet("VacationAccrualCap", VacationAccrualCap, tempValue);
                        // Captured once before any change, so the Pre, the SetBenefitHourBasis
                        // call and the Post below all follow the same branch even after the field
                        // is switched to custom.
                        bool usesDefaultVacationSettings = UsesDefaultVacationSettings;

                        // even if were using default values, we want to show Unlimited because this value may be changed
                        if (!usesDefaultVacationSettings)
                        {
                            // Only an employee already on custom settings has its basis bracketed,
                            // because only then is the formula rebuilt with the new cap below.
                            PrePropertySet("VacationHourBasis", VacationHourBasis, (HoursBasisType)VacationHourBasis);
                        }

                        try
                        {
                            // 0 means no field; only the cap pair, and the basis pair when
                            // announced, are posted.
                            int idxVacationAccrual = PayrollField.FindEmployeePayrollFieldIndex(PayrollFieldCategory.Company, PayrollBenefitType.VacationAccrual);

                            if (0 != idxVacationAccrual)
                            {
                                // Update the payroll field to use the custom data.
                                if (Controller.CurrentEmployee.PayrollFields[idxVacationAccrual].UseCustom == false)
                                {
                                    // A default field becomes custom with company amount, per-year
                                    // basis and default method; the company cap is not seeded,
                                    // since the caller's cap is stored after this block.
                                    PrePropertySet("UsesDefaultVacationSettings", UsesDefaultVacationSettings, false);
                                    PrePropertySet("VacationAmount", VacationAmount, DefaultVacationAmount);
                                    PrePropertySet("VacationHourBasis", VacationHourBasis, (int)HoursBasisType.PerYear);
                                    PrePropertySet("VacationAccrualMethod", VacationAccrualMethod, DefaultVacationAccrualMethod);

                                    try
                                    {
                                        Controller.CurrentEmployee.PayrollFields[idxVacationAccrual].UseCustom = true;

                                        // For backwards compatiability.
                                        Controller.CurrentEmployee.VacationAmount = DefaultVacationAmount;
                                        Controller.CurrentEmployee.ExtraVacationAccrualMethod = DefaultVacationAccrualMethod;
                                        // This call runs before the new cap is stored, so in the
                                        // per-pay-period case GetBenefitAccrualCap sees the
                                        // employee cap as it was before this edit.
                                        SetBenefitHourBasis(idxVacationAccrual, PayrollBenefitType.VacationAccrual, (HoursBasisType)VacationHourBasis);
                                    }
                                    finally
                                    {
                                        PostPropertySet("UsesDefaultVacationSettings", false);
                                        PostPropertySet("VacationAmount", DefaultVacationAmount);
                                        PostPropertySet("VacationHourBasis", (int)HoursBasisType.PerYear);
                                        PostPropertySet("VacationAccrualMethod", DefaultVacationAccrualMethod);
                                    }
                                }

                                // The only write of the employee cap in this setter, done after
                                // the optional switch to custom.
                                Controller.CurrentEmployee.VacationAccrualCap = tempValue;

                                if (!usesDefaultVacationSettings)
                                {
                                    // Rebuilds the custom field with the new cap. Example on per
                                    // pay period: cap 0 gives a non-calculateable field holding
                                    // VacationAmount; cap 40 gives the check formula with
                                    // DefaultAmount 0. On per year the cap does not change the
                                    // result.
                                    SetBenefitHourBasis(idxVacationAccrual, PayrollBenefitType.VacationAccrual, (HoursBasisType)VacationHourBasis);
                                }
                            }
                        }
                        finally
                        {
                            // Posts the flattened value, so a null input is posted as 0.
                            PostPropertySet("VacationAccrualCap", tempValue);

                            if (!usesDefaultVacationSettings)
                            {
                                PostPropertySet("VacationHourBasis", (HoursBasisType)VacationHourBasis);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Gets/Sets the sick carryover limit.
        /// </summary>
        public decimal? SickTimeAccrualCap
        {
            get
            {
                // Sick counterpart of VacationAccrualCap; null is stored and posted as 0.
                return VacationSickUtils.GetSickTimeAccrualCap(Controller.CurrentEmployee);
            }
            set
            {
                // Also, deny set sick accrual cap unless the sick accrue payroll field is specified.
                if (DoesSickAccrueExist)
                {
                    // Check to see if the value has changed before setting it.
                    if (SickTimeAccrualCap != value)
                    {
                        // Flattened the same way as the vacation cap: null and 0 give the same
                        // result.
                        decimal tempValue = GetNullableDecimalValue(value);
                        PrePropertySet("SickTimeAccrualCap", SickTimeAccrualCap, tempValue);
                        // Read once so the branch taken before and after the switch to custom is
                        // the same.
                        bool usesDefaultSickSettings = UsesDefaultSickSettings;

                        // even if were using default values, we want to show Unlimited because this value may be changed
                        if (!usesDefaultSickSettings)
                        {
                            PrePropertySet("SickHourBasis", SickHourBasis, (HoursBasisType)SickHourBasis);
                        }
                        
                        try
                        {
                            // The index check and the default check are combined in the condition
                            // below; the cap write and rebuild that follow sit outside it.
                            int idxSickAccrual = PayrollField.FindEmployeePayrollFieldIndex(PayrollFieldCategory.Company, PayrollBenefitType.SickAccrual);

                            // Update the payroll field to use the custom data.
                            if (0 != idxSickAccrual && Controller.CurrentEmployee.PayrollFields[idxSickAccrual].UseCustom == false)
                            {
                                // Switching to custom seeds company amount, per-year basis and
                                // default method; the caller's cap is written after this block.
                                PrePropertySet("UsesDefaultSickSettings", UsesDefaultSickSettings, false);
                                PrePropertySet("SickAmount", SickAmount, DefaultSickAmount);
                                PrePropertySet("SickHourBasis", SickHourBasis, (int)HoursBasisType.PerYear);
                                PrePropertySet("SickTimeAccrualMethod", SickTimeAccrualMethod, DefaultSickTimeAccrualMethod);

                                try
                                {
                                    Controller.CurrentEmployee.PayrollFields[idxSickAccrual].UseCustom = true;

                                    // For backwards compatiability.
                                    Controller.CurrentEmployee.SickAmount = DefaultSickAmount;
                                    Controller.CurrentEmployee.ExtraSickTimeAccrualMethod = DefaultSickTimeAccrualMethod;
                                    // Runs before the new cap is stored, so GetBenefitAccrualCap
                                    // reads the previous employee sick cap here.
                                    SetBenefitHourBasis(idxSickAccrual, PayrollBenefitType.SickAccrual, (HoursBasisType)SickHourBasis);
                                }
                                finally
                                {
                                    PostPropertySet("UsesDefaultSickSettings", false);
                                    PostPropertySet("SickAmount", DefaultSickAmount);
                                    PostPropertySet("SickHourBasis", (int)HoursBasisType.PerYear);
                                    PostPropertySet("SickTimeAccrualMethod", DefaultSickTimeAccrualMethod);
                                }
                            }

                            // Written after any switch to custom, so the caller's value is what
                            // remains.
                            Controller.CurrentEmployee.SickTimeAccrualCap = tempValue;

                            if (!usesDefaultSickSettings)
                            {
                                // Only an employee already on custom sick settings has the field
                                // rebuilt with the new cap.
                                SetBenefitHourBasis(idxSickAccrual, PayrollBenefitType.SickAccrual, (HoursBasisType)SickHourBasis);
                            }
                        }
                        finally
                        {
                            PostPropertySet("SickTimeAccrualCap", tempValue);
                            
                            if (!usesDefaultSickSettings)
                            {
                                PostPropertySet("SickHourBasis", (HoursBasisType)SickHourBasis);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Determines if the company specified a vacation accrue payroll field.
        /// </summary>
        public bool DoesVacationAccrueExist
        {
            get
            {
                // Every vacation setter except VacationTimeRemainingFormula checks this first and
                // does nothing at all when the company has no accrue payroll field, not even a
                // Pre/Post pair.
                return (VacationTimeAccrual.AccruedTimePayrollField != null);
            }
        }

        /// <summary>
        /// Determines if the company specified a sick accrue payroll field.
        /// </summary>
        public bool DoesSickAccrueExist
        {
            get
            {
                // Guards every sick setter except SickTimeRemainingFormula in the same way.
                return (SickTimeAccrual.AccruedTimePayrollField != null);
            }
        }

        /// <summary>
        /// Determines if the company specified a vacation remaining payroll field.
        /// </summary>
        public bool DoesVacationRemainExist
        {
            get
            {
                // Reports whether the company set a remaining payroll field; setters only announce
                // it, they never change it.
                return (VacationTimeAccrual.RemainTimePayrollField != null);
            }
        }

        /// <summary>
        /// Determines if the company specified a sick remaining payroll field.
        /// </summary>
        public bool DoesSickRemainExist
        {
            get
            {
                return (SickTimeAccrual.RemainTimePayrollField != null);
            }
        }

        /// <summary>
        /// Determines if the vacation accrue payroll field formula is valid.
        /// </summary>
        public bool IsVacationFormulaValid
        {
            get
            {
                // Delegates to IsPayrollFieldFormulaValid, which treats missing accrual settings
                // or a missing accrue field as valid.
                return IsPayrollFieldFormulaValid(VacationTimeAccrual, PayrollBenefitType.VacationAccrual);
            }
        }

        /// <summary>
        /// Determines if the sick accrue payroll field formula is valid.
        /// </summary>
        public bool IsSickFormulaValid
        {
            get
            {
                return IsPayrollFieldFormulaValid(SickTimeAccrual, PayrollBenefitType.SickAccrual);
            }
        }

        /// <summary>
        /// Gets the vacation accrue payroll field default formula name.
        /// </summary>
        public string VacationTimeAccrualDefaultFormula
        {
            get
            {
                // Always the PRDefaults name, whatever the employee field holds; empty when no
                // accrue field index is found.
                return GetDefaultFormulaNameByBenefitType(PayrollBenefitType.VacationAccrual);
            }
        }
        
        /// <summary>
        /// Gets/Sets the vacation accrue payroll field formula name.
        /// </summary>
        public string VacationTimeAccrualFormula
        {
            get
            {
                // Shows the employee's own name only when the field is custom, otherwise the
                // PRDefaults name.
                return GetFormulaNameByBenefitType(PayrollBenefitType.VacationAccrual);
            }
            set
            {
                // Also, deny set vacation accrue payroll field formula name unless the vacation accrue payroll field is specified.
                if (DoesVacationAccrueExist)
                {
                    // Check to see if the value has changed before setting it.
                    if (VacationTimeAccrualFormula != value)
                    {
                        // A formula edit announces fixed values for the dependent properties:
                        // custom settings, zero amount and cap, method 0, per-year basis.
                        // SetFormulaNameByBenefitType itself writes only the field's UseCustom,
                        // CalculationName and Calculateable.
                        PrePropertySet("VacationTimeAccrualFormula", VacationTimeAccrualFormula, value);
                        PrePropertySet("UsesDefaultVacationSettings", UsesDefaultVacationSettings, false);
                        PrePropertySet("VacationAmount", VacationAmount, decimal.Zero);
                        PrePropertySet("VacationHourBasis", VacationHourBasis, (int)HoursBasisType.PerYear);
                        PrePropertySet("VacationAccrualMethod", VacationAccrualMethod, 0);
                        PrePropertySet("VacationAccrualCap", VacationAccrualCap, decimal.Zero);
                        PrePropertySet("DoesVacationRemainExist", DoesVacationRemainExist, true);
                        PrePropertySet("IsVacationFormulaValid", IsVacationFormulaValid, true);

                        try
                        {
                            // Typing the default formula name back in returns the field to
                            // default, because UseCustom is set from a comparison of the trimmed
                            // name with the PRDefaults name.
                            SetFormulaNameByBenefitType(PayrollBenefitType.VacationAccrual, value);

                            // For backwards compatiability.
                            // No need to set any values, since SetFormulaNameByBenefitType() already did it.
                        }
                        finally
                        {
                            // Posts mirror the Pre calls above one for one.
                            PostPropertySet("VacationTimeAccrualFormula", value);
                            PostPropertySet("UsesDefaultVacationSettings", false);
                            PostPropertySet("VacationAmount", decimal.Zero);
                            PostPropertySet("VacationHourBasis", HoursBasisType.PerYear);
                            PostPropertySet("VacationAccrualMethod", 0);
                            PostPropertySet("VacationAccrualCap", decimal.Zero);
                            PostPropertySet("DoesVacationRemainExist", true);
                            PostPropertySet("IsVacationFormulaValid", true);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Gets the vacation remaining payroll field default formula name.
        /// </summary>
        public string VacationTimeRemainingDefaultFormula
        {
            get
            {
                // Default name of the vacation remaining field, which SetPayrollFieldToDefaults
                // also restores when the accrue field is reset.
                return GetDefaultFormulaNameByBenefitType(PayrollBenefitType.VacationRemain);
            }
        }

        /// <summary>
        /// Gets/Sets the vacation remaining payroll field formula name.
        /// </summary>
        public string VacationTimeRemainingFormula
        {
            get
            {
                return GetFormulaNameByBenefitType(PayrollBenefitType.VacationRemain);
            }
            set
            {
                // Unlike the accrue formula setters, this one has no accrue-field check and no
                // change check, so every assignment is announced and written.
                PrePropertySet("VacationTimeRemainingFormula", VacationTimeRemainingFormula, value);

                try
                {
                    SetFormulaNameByBenefitType(PayrollBenefitType.VacationRemain, value);
                }
                finally
                {
                    PostPropertySet("VacationTimeRemainingFormula", value);
                }
            }
        }

        /// <summary>
        /// Gets the sick accrue payroll field default formula name.
        /// </summary>
        public string SickTimeAccrualDefaultFormula
        {
            get
            {
                return GetDefaultFormulaNameByBenefitType(PayrollBenefitType.SickAccrual);
            }
        }

        /// <summary>
        /// Gets/Sets the sick accrue payroll field formula name.
        /// </summary>
        public string SickTimeAccrualFormula
        {
            get
            {
                // Sick counterpart of VacationTimeAccrualFormula: the employee's name when custom,
                // otherwise the PRDefaults name.
                return GetFormulaNameByBenefitType(PayrollBenefitType.SickAccrual);
            }
            set
            {
                // Also, deny set sick accrue payroll field formula name unless the sick accrue payroll field is specified.
                if (DoesSickAccrueExist)
                {
                    // Check to see if the value has changed before setting it.
                    if (SickTimeAccrualFormula != value)
                    {
                        // Announces the same fixed set of dependent values as the vacation formula
                        // setter, for the sick properties.
                        PrePropertySet("SickTimeAccrualFormula", SickTimeAccrualFormula, value);
                        PrePropertySet("UsesDefaultSickSettings", UsesDefaultSickSettings, false);
                        PrePropertySet("SickAmount", SickAmount, decimal.Zero);
                        PrePropertySet("SickHourBasis", SickHourBasis, (int)HoursBasisType.PerYear);
                        PrePropertySet("SickTimeAccrualMethod", SickTimeAccrualMethod, 0);
                        PrePropertySet("SickTimeAccrualCap", SickTimeAccrualCap, decimal.Zero);
                        PrePropertySet("DoesSickRemainExist", DoesSickRemainExist, true);
                        PrePropertySet("IsSickFormulaValid", IsSickFormulaValid, true);

                        try
                        {
                            // A name equal to the PRDefaults name after trimming clears UseCustom;
                            // an empty name makes the field non-calculateable.
                            SetFormulaNameByBenefitType(PayrollBenefitType.SickAccrual, value);

                            // For backwards compatiability.
                            // No need to set any values, since SetFormulaNameByBenefitType() already did it.
                        }
                        finally
                        {
                            PostPropertySet("SickTimeAccrualFormula", value);
                            PostPropertySet("UsesDefaultSickSettings", false);
                            PostPropertySet("SickAmount", decimal.Zero);
                            PostPropertySet("SickHourBasis", (int)HoursBasisType.PerYear);
                            PostPropertySet("SickTimeAccrualMethod", 0);
                            PostPropertySet("SickTimeAccrualCap", decimal.Zero);
                            PostPropertySet("DoesSickRemainExist", true);
                            PostPropertySet("IsSickFormulaValid", true);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Gets the sick remaining payroll field default formula name.
        /// </summary>
        public string SickTimeRemainingDefaultFormula
        {
            get
            {
                // Restored alongside the sick accrue field by SetPayrollFieldToDefaults.
                return GetDefaultFormulaNameByBenefitType(PayrollBenefitType.SickRemain);
            }
        }

        /// <summary>
        /// Gets/Sets the sick remaining payroll field formula name.
        /// </summary>
        public string SickTimeRemainingFormula
        {
            get
            {
                return GetFormulaNameByBenefitType(PayrollBenefitType.SickRemain);
            }
            set
            {
                // Writes through SetFormulaNameByBenefitType, so the same trimming and default
                // comparison apply as for the accrue formulas.
                SetFormulaNameByBenefitType(PayrollBenefitType.SickRemain, value);
            }
        }

        /// <summary>
        /// Gets the default payroll field formula name based on the benefit type.
        /// </summary>
        /// <param name="benefitType">The benefit type.</param>
        /// <returns>The formula name.</returns>
        private string GetDefaultFormulaNameByBenefitType(PayrollBenefitType benefitType)
        {
            // The index is shared between the employee's PayrollFields and
            // PRDefaults.Instance.Fields; 0 means no field and gives an empty string.
            int index = PayrollField.FindEmployeePayrollFieldIndex(PayrollFieldCategory.Company, benefitType);
            if (index == 0)
            {
                return string.Empty;
            }

            return PRDefaults.Instance.Fields[index].CalculationName;
        }

        /// <summary>
        /// Gets the payroll field formula name based on the benefit type.
        /// </summary>
        /// <param name="benefitType">The benefit type.</param>
        /// <returns>The formula name.</returns>
        private string GetFormulaNameByBenefitType(PayrollBenefitType benefitType)
        {
            int index = PayrollField.FindEmployeePayrollFieldIndex(PayrollFieldCategory.Company, benefitType);
            if (index == 0)
            {
                return string.Empty;
            }

            // Example: a default field shows the PRDefaults name even if its own CalculationName
            // differs; after a custom edit the employee's name is shown.
            if (Controller.CurrentEmployee.PayrollFields[index].UseCustom)
            {
                return Controller.CurrentEmployee.PayrollFields[index].CalculationName;
            }

            return PRDefaults.Instance.Fields[index].CalculationName;
        }

        /// <summary>
        /// Sets the payroll field formula name based on the benefit type.
        /// </summary>
        /// <param name="benefitType">The benefit type.</param>
        /// <param name="formulaName">The formula name.</param>
        private void SetFormulaNameByBenefitType(PayrollBenefitType benefitType, string formulaName)
        {
            // 0 means no field; the call then returns without touching anything.
            int index = PayrollField.FindEmployeePayrollFieldIndex(PayrollFieldCategory.Company, benefitType);
            if (index == 0)
            {
                return;
            }

            // formulaName must not be null, since Trim is called on it directly; leading and
            // trailing spaces are dropped before any comparison.
            string tempValue = formulaName.Trim();
            // Example: with a default name "ABC", input " ABC " trims to the default, so UseCustom
            // becomes false; any other text makes it true.
            Controller.CurrentEmployee.PayrollFields[index].UseCustom = (PRDefaults.Instance.Fields[index].CalculationName != tempValue);
            Controller.CurrentEmployee.PayrollFields[index].CalculationName = tempValue;
            // An empty or all-space name leaves the field non-calculateable, and
            // IsPayrollFieldFormulaValid then treats a custom field as valid without checking a
            // name.
            Controller.CurrentEmployee.PayrollFields[index].Calculateable = !String.IsNullOrEmpty(tempValue);
        }

        /// <summary>
        /// Sets the payroll field to it's defaults.
        /// </summary>
        /// <param name="index">The payroll field index.</param>
        private void SetPayrollFieldToDefaults(int index)
        {
            // Updates the values of the employee payroll field with the default payroll field values.
            Controller.CurrentEmployee.PayrollFields[index].UseCustom = false;
            // Each formula-related member is copied from the PRDefaults entry at the same index,
            // so an earlier custom formula, amount or account numbers are replaced.
            Controller.CurrentEmployee.PayrollFields[index].Calculateable = PRDefaults.Instance.Fields[index].Calculateable;
            Controller.CurrentEmployee.PayrollFields[index].AccountRecordNumber = PRDefaults.Instance.Fields[index].AccountRecordNumber;
            Controller.CurrentEmployee.PayrollFields[index].ContraAccountRecordNumber = PRDefaults.Instance.Fields[index].ContraAccountRecordNumber;
            Controller.CurrentEmployee.PayrollFields[index].CalculationName = PRDefaults.Instance.Fields[index].CalculationName;
            Controller.CurrentEmployee.PayrollFields[index].DefaultAmount = PRDefaults.Instance.Fields[index].DefaultAmount;
            // FieldsForGross is taken through Clone() and cast back to BitSet<PRFieldSetData>,
            // unlike the other members, which are assigned directly.
            Controller.CurrentEmployee.PayrollFields[index].FieldsForGross = (BitSet<PRFieldSetData>)PRDefaults.Instance.Fields[index].FieldsForGross.Clone();
            int relatedIndex = 0;
            // Uses the subcategory of the PRDefaults entry to find the matching remaining field;
            // any other benefit type leaves relatedIndex at 0 and skips the step below.
            switch((PayrollBenefitType)PRDefaults.Instance.Fields[index].Subcategory)
            {
                case PayrollBenefitType.VacationAccrual:
                    relatedIndex = PayrollField.FindEmployeePayrollFieldIndex(PayrollFieldCategory.Company, PayrollBenefitType.VacationRemain);
                    break;

                case PayrollBenefitType.SickAccrual:
                    relatedIndex = PayrollField.FindEmployeePayrollFieldIndex(PayrollFieldCategory.Company, PayrollBenefitType.SickRemain);
                    break;
            }

            // Only the remaining field's formula name is reset; its other members keep their
            // values.
            if(relatedIndex > 0)
            {
                Controller.CurrentEmployee.PayrollFields[relatedIndex].CalculationName = PRDefaults.Instance.Fields[relatedIndex].CalculationName;
            }

        }

        /// <summary>
        /// Set the rate basis to the benefits payroll field, if necessary.
        /// </summary>
        /// <param name="index">The employee payroll field index.</param>
        /// <param name="payrollBenefitType">The payroll benefit type.</param>
        /// <param name="hoursBasisType">The hour basis type.</param>
        private void SetBenefitHourBasis(int index, PayrollBenefitType payrollBenefitType, HoursBasisType hoursBasisType)
        {
            // Two cases: a custom field is always rebuilt for the given basis; a default field
            // stays untouched for per year and becomes custom for any other basis. Example: a
            // default vacation field with per pay period gets UseCustom true and is then rebuilt
            // like a custom one.
            EmployeePayrollField employeePayrollField = Controller.CurrentEmployee.PayrollFields[index];

            // 1. Custom payroll field
            if (employeePayrollField.UseCustom == true)
            {
                // Returns at once, so custom fields never reach the default-field check below.
                SetCustomFieldAndEmployeeData(employeePayrollField, payrollBenefitType, hoursBasisType);
                return;
            }

            // 2. Default payroll field
            // Only update if the hoursBasisType is non default.
            // default value is set by SetPayrollFieldToDefaults
            if (IsDefaultHourBasis(hoursBasisType) == false)
            {
                // Not use custom of a field is false by default. 
                // Thus, make it custom as it is real data entry in controller.
                SetUseDefault(payrollBenefitType, false);

                // SetUseDefault has already marked the field custom by looking it up again from
                // the benefit type.
                SetCustomFieldAndEmployeeData(employeePayrollField, payrollBenefitType, hoursBasisType);
            }
        }

        /// <summary>
        /// Set Custom payroll field
        /// </summary>
        /// <param name="employeePayrollField"></param>
        /// <param name="payrollBenefitType"></param>
        /// <param name="hoursBasisType"></param>
        private void SetCustomFieldAndEmployeeData(EmployeePayrollField employeePayrollField, PayrollBenefitType payrollBenefitType, HoursBasisType hoursBasisType)
        {
            // HoursBasisType values other than the two cases below leave the field as it is.
            switch (hoursBasisType)
            {
                case HoursBasisType.PerPayPeriod:

                    // Non calcuateable field
                    if (GetBenefitAccrualCap(payrollBenefitType) <= decimal.Zero)
                    {
                        // A cap of 0 or less, null included, makes the field a fixed amount: no
                        // formula, DefaultAmount from the legacy VacationAmount or SickAmount.
                        // That amount has to be stored on the employee before this call.
                        employeePayrollField.Calculateable = false;
                        employeePayrollField.CalculationName = string.Empty;
                        employeePayrollField.DefaultAmount = GetBenefitAmount(payrollBenefitType);
                    }
                    // Calcuateable field
                    else
                    {
                        // A positive cap needs the per-pay-period formula, so the fixed amount is
                        // cleared. Example: vacation with cap 80 gets the check formula name and
                        // DefaultAmount 0.
                        employeePayrollField.Calculateable = true;
                        employeePayrollField.CalculationName = GetBenefitCalcName(payrollBenefitType, hoursBasisType);
                        employeePayrollField.DefaultAmount = decimal.Zero;
                    }
                    break;

                case HoursBasisType.PerYear:
                    // Per year is always formula-driven; the name depends on the legacy accrual
                    // method stored on the employee at the time of the call.
                    employeePayrollField.Calculateable = true;
                    employeePayrollField.CalculationName = GetBenefitCalcName(payrollBenefitType, hoursBasisType);
                    employeePayrollField.DefaultAmount = decimal.Zero;
                    break;
            }
         
        }

        /// <summary>
        /// Find and Get Benefit Amount 
        /// </summary>
        /// <param name="payrollBenefitType"></param>
        /// <returns></returns>
        private decimal GetBenefitAmount(PayrollBenefitType payrollBenefitType)
        {
            // Benefit types other than the two accrue types give 0.
            decimal returnValue = decimal.Zero;
            switch (payrollBenefitType)
            {
                case PayrollBenefitType.VacationAccrual:
                    returnValue = Controller.CurrentEmployee.VacationAmount;
                    break;

                case PayrollBenefitType.SickAccrual:
                    returnValue = Controller.CurrentEmployee.SickAmount;
                    break;
            }
            return returnValue;
        }

        /// <summary>
        /// Find and Get Benefit Accrual Cap
        /// </summary>
        /// <param name="payrollBenefitType"></param>
        /// <returns></returns>
        private decimal GetBenefitAccrualCap(PayrollBenefitType payrollBenefitType)
        {
            // Other benefit types keep the initial 0.
            decimal? returnValue = decimal.Zero;

            switch (payrollBenefitType)
            {
                case PayrollBenefitType.VacationAccrual:
                    // While the hour basis setter runs for an employee that started on defaults,
                    // the company carry-over limit is used; otherwise the employee's own cap. Null
                    // from either source becomes 0 at the return, so a missing limit leads to a
                    // fixed-amount field.
                    if (m_settingVacationHourBasis == true)
                    {
                        returnValue = VacationTimeAccrual.MaxHoursToCarryOverNextYear;
                    }
                    else
                    {
                        returnValue = Controller.CurrentEmployee.VacationAccrualCap;
                    }
                    break;

                case PayrollBenefitType.SickAccrual:
                    if (m_settingSickHourBasis == true)
                    {
                        returnValue = SickTimeAccrual.MaxHoursToCarryOverNextYear;
                    }
                    else
                    {
                        returnValue = Controller.CurrentEmployee.SickTimeAccrualCap;
                    }
                    break;
            }
            return GetNullableDecimalValue(returnValue);
        }

        /// <summary>
        /// Get the Vacation or Sick Employee formula (as indicated by the paremters)  
        /// </summary>
        /// <param name="payrollBenefitType">PayrollBenefitType can be Vacation or Sick</param>
        /// <param name="hoursBasisType">Use to construct a string which has as a suffix: "Employee", "Employee Custom" or "Agency (detailed calculations not available) Employee Custom"</param>
        /// <returns>The name of existing formula which depends only on the Payroll type.  "Agency (detailed calculations not available)" will be appended only in case of Custom Vacation time accrual or Sick time accrual rather then Default ones.</returns>
        private string GetBenefitCalcName(PayrollBenefitType payrollBenefitType, HoursBasisType hoursBasisType)
        {
            // Per pay period gives the check name; per year gives the beginning-of-year name when
            // the legacy method is 1 and the prorate name for any other value. Any other benefit
            // type or basis falls through to an empty string.
            if ((PayrollBenefitType.VacationAccrual == payrollBenefitType))
                switch (hoursBasisType)
                {
                    case HoursBasisType.PerPayPeriod:
                        return Resources.PayrollSetup_VacationAccrue_FormulaName_CheckEmployee;

                    case HoursBasisType.PerYear:
                        if (Controller.CurrentEmployee.ExtraVacationAccrualMethod == 1)
                        {
                            return Resources.PayrollSetup_VacationAccrue_FormulaName_BegOfYearEmployee;
                        }
                        else
                        {
                            return Resources.PayrollSetup_VacationAccrue_FormulaName_ProrateEmployee;
                        }
                }
            else
                if ((PayrollBenefitType.SickAccrual == payrollBenefitType))
                    switch (hoursBasisType)
                    {
                        case HoursBasisType.PerPayPeriod:
                            return Resources.PayrollSetup_SickAccrue_FormulaName_CheckEmployee;
                            
                        case HoursBasisType.PerYear:
                            if (Controller.CurrentEmployee.ExtraSickTimeAccrualMethod == 1)
                            {
                                return Resources.PayrollSetup_SickAccrue_FormulaName_BegOfYearEmployee;
                            }
                            else
                            {
                                return Resources.PayrollSetup_SickAccrue_FormulaName_ProrateEmployee;
                            }
                    }

            return string.Empty;
        }

        /// <summary>
        /// Validates if it's a default hour basis.
        /// </summary>
        /// <param name="hoursBasisType"></param>
        /// <returns></returns>
        private bool IsDefaultHourBasis(HoursBasisType hoursBasisType)
        {
            // Only per year counts as default, so SetBenefitHourBasis leaves a default field alone
            // only for per year.
            return HoursBasisType.PerYear == hoursBasisType;
        }

        /// <summary>
        /// Sets the payroll field to whether to use default or not
        /// </summary>
        /// <param name="payrollBenefitType"></param>
        private void SetUseDefault(PayrollBenefitType payrollBenefitType, bool value)
        {
            // Find the employee vacation accrue payroll field index.
            int idxEmployeeField = 0;
            // Looks the index up again from the benefit type; any other type leaves it at 0 and
            // nothing changes. The stored flag is UseCustom, so value is inverted.
            switch (payrollBenefitType)
            {
                case PayrollBenefitType.VacationAccrual:
                    idxEmployeeField = PayrollField.FindEmployeePayrollFieldIndex(PayrollFieldCategory.Company, PayrollBenefitType.VacationAccrual);
                    break;

                case PayrollBenefitType.SickAccrual:
                    idxEmployeeField = PayrollField.FindEmployeePayrollFieldIndex(PayrollFieldCategory.Company, PayrollBenefitType.SickAccrual);
                    break;
            }

            if (0 != idxEmployeeField)
            {
                Controller.CurrentEmployee.PayrollFields[idxEmployeeField].UseCustom = !value;
            }
        }

        /// <summary>
        /// Determines if a time accrue payroll field formula is valid
        /// </summary>
        /// <param name="timeAccrual">The time accrual.</param>
        /// <param name="payrollBenefitType">The payroll benefit type.</param>
        /// <returns>True if the formula is valid.</returns>
        private bool IsPayrollFieldFormulaValid(TimeAccrual timeAccrual, PayrollBenefitType payrollBenefitType)
        {
            // Missing accrual settings count as valid.
            if (timeAccrual == null)
            {
                return true;
            }

            PayrollField timeAccruePayrollField = timeAccrual.AccruedTimePayrollField;
            if (timeAccruePayrollField == null)
            {
                // A company without an accrue field also counts as valid.
                return true;
            }

                // Find the employee accrue payroll field index.
            int idxEmployeeField = timeAccruePayrollField.Index;
            // Here the index comes from the company PayrollField itself; 0 counts as invalid,
            // unlike the missing cases above.
            if (0 == idxEmployeeField)
            {
                return false;
            }

            // The default payroll field formula name is set in PRDefaults.Fields[].CalculationName.

            // Check if using default payroll field.
            if (Controller.CurrentEmployee.PayrollFields[idxEmployeeField].UseCustom)
            {
                // Check if calculateable.
                if (Controller.CurrentEmployee.PayrollFields[idxEmployeeField].Calculateable == false)
                {
                    // A custom non-calculateable field holds a fixed amount, so no formula name is
                    // needed and it is valid.
                    return true;
                }

                // Check for a valid name.
                string formulaName = Controller.CurrentEmployee.PayrollFields[idxEmployeeField].CalculationName;

                if(null != formulaName)
                {
                    // Trimmed first, so a name of only spaces counts as empty and is invalid.
                    formulaName = formulaName.Trim();
                }

                if (string.IsNullOrEmpty(formulaName))
                {
                    return false;
                }

                // The name must equal one of the three employee formula names for this benefit
                // type exactly, using case-sensitive string equality.
                if (!IsEmployeeFormulaValid(formulaName, payrollBenefitType))
                {
                    return false;
                }
            }
            else
            {
                // A default field is valid unless the company frequency is ByPayPeriod; for
                // example, frequency ByPayPeriod on a default field returns false.
                bool byPayPeriods = timeAccrual.FrequencyOfHoursReceived == TimeAccrualFrequencyType.ByPayPeriod;

                // If the formula is by pay periods (check) return false.
                return !byPayPeriods;
            }

            return true;
        }

        private bool IsEmployeeFormulaValid(string formulaName, PayrollBenefitType payrollBenefitType)
        {
            if ((PayrollBenefitType.VacationAccrual == payrollBenefitType))
            {
                // These are the three names GetBenefitCalcName can return for vacation.
                return formulaName == Resources.PayrollSetup_VacationAccrue_FormulaName_CheckEmployee
                    || formulaName == Resources.PayrollSetup_VacationAccrue_FormulaName_BegOfYearEmployee
                    || formulaName == Resources.PayrollSetup_VacationAccrue_FormulaName_ProrateEmployee;
            }
            else 
                if ((PayrollBenefitType.SickAccrual == payrollBenefitType))
                {
                    return formulaName == Resources.PayrollSetup_SickAccrue_FormulaName_CheckEmployee
                        || formulaName == Resources.PayrollSetup_SickAccrue_FormulaName_BegOfYearEmployee
                        || formulaName == Resources.PayrollSetup_SickAccrue_FormulaName_ProrateEmployee;
                }

            // Any other benefit type has no valid employee formula.
            return false;
        }

        /// <summary>
        /// Gets the decimal value.
        /// </summary>
        /// <param name="value">The nullable decimal value.</param>
        /// <returns>The decimal value.</returns>
        private decimal GetNullableDecimalValue(decimal? value)
        {
            // Example: null gives 0 and 12.5 gives 12.5; used wherever a nullable cap or company
            // value has to become a plain decimal.
            decimal returnValue = decimal.Zero;
            if (value != null)
            {
                returnValue = (decimal)value;
            }
            return returnValue;
        }

        #region Properties
        
        /// <summary>
        /// Every property reads CurrentEmployee through this on each access, so assigning a
        /// different controller changes which employee the model edits.
        /// </summary>
        protected EmployeeMaintenanceController Controller
        {
            get { return m_controller; }
            set { m_controller = value; }
        }

        /// <summary>
        /// Assigned in the constructor; all getters depend on it.
        /// </summary>
        private VacationSickUtils VacationSickUtils
        {
            get { return m_vacationSickUtils; }
            set { m_vacationSickUtils = value; }
        }

        #endregion

        #region Clone Methods

        public override Object Clone()
        {
            throw new Exception("The method or operation is not implemented.");
        }

        #endregion
    }
}
