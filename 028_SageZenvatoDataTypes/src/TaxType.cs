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
    }
}
