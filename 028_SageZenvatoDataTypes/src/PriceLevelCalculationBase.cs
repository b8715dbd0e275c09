/*
 * Calculation bases stored as short; MAX is 4, the count of the members before it.
 */
namespace Sage.Zenvato.DataTypes
{
    public enum PriceLevelCalculationBase : short
    {
        PriceLevel1 = 0,
        CurrentPrice,
        LastCost,
        NoCalculation,
        MAX
    }
}
