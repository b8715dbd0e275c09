/*
 * Percent or dollar sign as short; MAX is 2, a count.
 */
namespace Sage.Zenvato.DataTypes
{
    public enum PriceLevelSign : short
    {
        Percent = 0,
        Dollar = 1,
        MAX
    }
}
