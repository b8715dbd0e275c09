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
        // Members the callers in 093 use; their values follow the highest above.
        AfterEachCalendarMonth = 5,
        AnniversaryDate = 6,
        AsReceived = 7,
        AtBeginningOfEachYear = 8,
        ByPayPeriod = 9,
        By_Hire_Date_Anniversary = 10,
        None = 11,
        NotApplicable = 12,
        On_First_Day_Of_Year = 13,
        PayPeriod = 14,
        Prorate_Through_Year = 15,
        Prorated = 16,
    }
}
