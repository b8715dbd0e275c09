namespace Sage.Zenvato.DataTypes
{
    public enum PayrollTaxType
    {
        /// <summary>
        /// Left Undefined so that we can detect when it's not been set - never used outside minor dev debugging
        /// </summary>
        Undefined = 0,

        /// <summary>
        /// Values run 1 to 13 explicitly, so 0 is always Undefined; the federal taxes come first,
        /// then the state taxes at 6 to 10, then local.
        /// </summary>
        FederalIncome = 1,
        FederalUnemployment = 2,
        SocialSecurity = 3,
        Medicare = 4,
        FederalEIC = 5,
        StateIncome = 6,
        StateDisabilityInsurance = 7,
        StateUnemploymentInsurance = 8,
        StateSecondaryUnemploymentInsurance = 9,
        StateSpecialEducationTrainning = 10,
        LocalIncome = 11,
        UserDefined = 12,
        Generic = 13,
        // Members the callers in 093 use; their values follow the highest above.
        FICA = 14,
        FUTA = 15,
        FedIncomeTax = 16,
        FedUi = 17,
        Federal = 18,
        GenericTax = 19,
        LIT = 20,
        LocalIncomeTax = 21,
        LocalTax = 22,
        MedicareWithholdings = 23,
        Other = 24,
        SUI = 25,
        SecondStateUnemployment = 26,
        SecondStateUnemploymentInsurance = 27,
        SecondarySUI = 28,
        SocSec = 29,
        SocialSecurityTax = 30,
        SpecialTax = 31,
        StateDisability = 32,
        StateEducationTraining = 33,
        StateEducationTrainingTax = 34,
        StateEmploymentTraining = 35,
        StateIncomeTax = 36,
        StateSecondaryUnemployment = 37,
        StateUnemployment = 38,
        StateUnemploymentInsuranceAdditional = 39,
        Unassigned = 40,
        Unknown = 41,
    }
}
