/*
 * Out-of-stock warning choices stored as ushort; None is 0, the default.
 */
namespace Sage.Zenvato.DataTypes
{
    public enum OutOfStockWarning : ushort
    {
        None,
        BasedOnQuantityOnHand,
        BasedOnQuantityAvailable,
    };
}
