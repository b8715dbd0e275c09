namespace Sage.Zenvato.BusinessLogic
{
    /// <summary>The values of the yes/no flags a transaction record keeps as a number.</summary>
    public static class BooleanFlag
    {
        public const ushort No = 0;
        public const ushort Yes = 1;
    }

    /// <summary>
    /// The journal key's shadow flag: 1 marks a transaction that only shadows another one (the data
    /// layer reads a shadow of 1 as such).
    /// </summary>
    public static class ShadowTransaction
    {
        public const ushort Yes = 1;
    }

    /// <summary>
    /// Indexes into the GL period dates (<see cref="GLPeriods.Periods"/>, which holds period p at index
    /// p - 1, 14 slots a year) of the first period of the previous year (period 1) and of the current
    /// fiscal year (period 15).
    /// </summary>
    public enum GLPeriodKeys
    {
        PreviousYear1 = 0,
        CurrentFiscalYear = 14
    }
}
