namespace Sage.Zenvato.DataTypes
{
    public enum SalesTaxType
    {
        /// <summary>
        /// Explicit values 25 and 26 keep these from colliding with other tax numbers.
        /// </summary>
        Freight = 25,
        Retainage = 26,
        // Members the callers in 078, 107 use; their values follow the highest above.
        FreightNone = 27,
        NonTaxable = 28,
        Taxable = 29,
    }
}
