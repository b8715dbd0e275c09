namespace Sage.Zenvato.DataTypes
{
    public enum SalesTaxType
    {
        /// <summary>
        /// Explicit values 25 and 26 keep these from colliding with other tax numbers.
        /// </summary>
        Freight = 25,
        Retainage = 26
    }
}
