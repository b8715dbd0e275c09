/*
 * Price-level operations as short; MAX = 4 is a count, not an operation.
 */
namespace Sage.Zenvato.DataTypes
{
    public enum PriceLevelOps : short
    {
        IncreasePercent = 0,
        IncreaseAmount = 1,
        DecreasePercent = 2,
        DecreaseAmount = 3,
        MAX = 4
    }
}
