/*
 * Inventory costing methods; None is -1, leaving Average as the zero default.
 */
namespace Sage.Zenvato.Domain.DataTypes
{
    public enum InventoryCostingMethod
    {
        None = -1,
        Average = 0,
        FIFO,
        LIFO,
        SpecificUnit
    }
}
