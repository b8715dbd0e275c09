/*
 * Quantity discount rounding: None (0), Cent (1) or Dollar (2).
 */
namespace Sage.Zenvato.DataTypes
{
    public enum QuantityDiscountRoundingMethod
    {
        None,
        Cent,
        Dollar
    }
}
