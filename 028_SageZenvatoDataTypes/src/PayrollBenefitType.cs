namespace Sage.Zenvato.DataTypes
{
    public enum PayrollBenefitType
    {
        /// <summary>
        /// Left Undefined so that we can detect when it's not been set - never used outside minor dev debugging
        /// </summary>
        Undefined = 0,

        /// <summary>
        /// Values are grouped by hundreds: 100s vacation, 200s sick time, 300s insurance, 400s
        /// retirement, 500s FSA; the category is value / 100.
        /// </summary>
        VacationTimeAccrual = 100,
        VacationTimeTaken = 101,
        VacationTimeRemaining = 102,

        SickTimeAccrual = 200,
        SickTimeTaken = 201,
        SickTimeRemaining = 202,

        InsuranceMedical = 300,
        InsuranceDental = 301,
        InsuranceVision = 302,
        InsuranceLongTermDisability = 303,
        InsuranceShortTermDisability = 304,

        /// <summary>
        /// Retirement values run 400 to 408; a new plan type takes 409 to stay inside the 400
        /// block.
        /// </summary>
        RetirementSIMPLE = 400,
        RetirementPlan401K = 401,
        RetirementRoth401K = 402,
        RetirementIRA = 403,
        RetirementRothIRA = 404,
        RetirementPlan403b = 405,
        RetirementRoth403b = 406,
        RetirementPlan457b = 407,
        RetirementPlan408KSEP = 408,

        FSAMedicalCare = 500,
        FSADependentCare = 501,
        FSAHealthSavingsAccount = 502,
        FSAAdoptionAssistance = 503,
    }
}
