/*
 * Rounding choices stored as short; MAX is 3, the count of the members before it.
 */
namespace Sage.Zenvato.DataTypes
{
    public enum PriceLevelRounding : short
    {
        None = 0,
        Cent,
        Dollar,
        MAX
    }
}
