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
    }
}
