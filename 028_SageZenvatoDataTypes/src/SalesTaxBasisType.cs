namespace Sage.Zenvato.DataTypes
{
    public enum SalesTaxBasisType
    {
        /// <summary>
        /// TotalTaxableSales is 0, the default.
        /// </summary>
        TotalTaxableSales,
        PerLineItem
    }
}
