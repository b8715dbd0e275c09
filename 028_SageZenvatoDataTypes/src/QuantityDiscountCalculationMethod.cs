/*
 * Quantity discount as a percentage (0) or an amount (1).
 */
namespace Sage.Zenvato.DataTypes
{
    public enum QuantityDiscountCalculationMethod
    {
        Percentage,
        Amount
    }
}
