namespace Sage.Zenvato.DataTypes
{
    public enum TaxType
    {
        /// <summary>
        /// Default is an alias of Deduction, both 0.
        /// </summary>
        Default = Deduction,
        Deduction = 0,
        Addition = 1,
        Exception = 2,
        // Members the callers in 093 use; their values follow the highest above.
        Miscellaneous = 3,
        OngoingTax = 4,
        Payroll = 5,
        Regular = 6,
        Zenvato = 7,
    }
}
