namespace Sage.Zenvato.DataTypes
{
    public enum TimeAccrualRemainingType
    {
        /// <summary>
        /// Left Undefined so that we can detect when it's not been set - never used outside minor dev debugging
        /// </summary>
        Undefined = 0,

        /// <summary>
        /// Values 1 and 2 are explicit; 0 stays Undefined.
        /// </summary>
        Prorate = 1,
        CustomFormula = 2,
        // Members the callers in 093 use; their values follow the highest above.
        EstimateAnnualHours = 3,
        EstimateBasedOnHistory = 4,
        MaxHoursCarryOver = 5,
        None = 6,
        NoneRemaining = 7,
    }
}
