namespace Sage.Zenvato.DataTypes
{
    public enum TimeAccrualFrequencyType
    {
        /// <summary>
        /// Left Undefined so that we can detect when it's not been set - never used outside minor dev debugging
        /// </summary>
        Undefined = 0,

        EachPayPeriod = 1,
        BeginningOfYear = 2,
        AnniversaryOfHireDate = 3,
        CustomFormula = 4,
        /// <summary>
        /// Default is an alias of BeginningOfYear, both 2.
        /// </summary>
        Default = BeginningOfYear,
    }
}
