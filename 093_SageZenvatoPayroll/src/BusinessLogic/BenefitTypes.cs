using Sage.Zenvato.DataTypes;

namespace Sage.Zenvato.Payroll.BusinessLogic
{
    /// <summary>
    /// The benefit subcategory of a taxability-table entry (TaxabilityRules): compared with a payroll
    /// field's (int)BenefitType, so each value is that of its PayrollBenefitType.
    /// </summary>
    public enum BenefitTypes
    {
        None = PayrollBenefitType.Undefined,
        Medical = PayrollBenefitType.InsuranceMedical,
        Dental = PayrollBenefitType.InsuranceDental,
        Vision = PayrollBenefitType.InsuranceVision,
        LongTermDisability = PayrollBenefitType.InsuranceLongTermDisability,
        ShortTermDisability = PayrollBenefitType.InsuranceShortTermDisability,
        SIMPLE = PayrollBenefitType.RetirementSIMPLE,
        k401 = PayrollBenefitType.RetirementPlan401K,
        Roth401k = PayrollBenefitType.RetirementRoth401K,
        IRA = PayrollBenefitType.RetirementIRA,
        RothIRA = PayrollBenefitType.RetirementRothIRA,
        P403b = PayrollBenefitType.RetirementPlan403b,
        Roth403b = PayrollBenefitType.RetirementRoth403b,
        P457b = PayrollBenefitType.RetirementPlan457b,
        SEP = PayrollBenefitType.RetirementPlan408KSEP,
        MedicalFSA = PayrollBenefitType.FSAMedicalCare,
        DependentCareFSA = PayrollBenefitType.FSADependentCare,
        HealthSavingsAccount = PayrollBenefitType.FSAHealthSavingsAccount,
        CoveredByAdoptionAssistance = PayrollBenefitType.FSAAdoptionAssistance,
    }

    /// <summary>
    /// How vacation and sick time accrue (the employee's ExtraVacation/SickAccrualMethod numbers and the
    /// company defaults): by pay frequency (each paycheck, the default) or once a year.
    /// </summary>
    public enum ACCRUAL_METHOD
    {
        FREQUENCY = 0,
        ANNUALLY = 1,
    }
}
