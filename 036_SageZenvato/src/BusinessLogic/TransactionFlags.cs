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
    /// Indexes into the GL period dates (<see cref="GLPeriods.Periods"/>) of the first period of the
    /// previous year and of the current fiscal year, as the company's periods are laid out when a
    /// company is converted (the three years start at periods 1, 15 and 29).
    /// </summary>
    public enum GLPeriodKeys
    {
        PreviousYear1 = 1,
        CurrentFiscalYear = 15
    }
}
