namespace Sage.Zenvato.DataTypes
{
    public enum SalesTaxBasisType
    {
        /// <summary>
        /// TotalTaxableSales is 0, the default.
        /// </summary>
        TotalTaxableSales,
        PerLineItem,
        // Members the callers in 078, 107 use; their values follow the highest above.
        GrossAmount = 2,
        SubTotal = 3,
    }
}
