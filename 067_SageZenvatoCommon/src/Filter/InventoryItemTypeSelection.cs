namespace Sage.Zenvato.Common.Filter
{
    /// <summary>
    /// Base type for inventory item type selections.
    /// </summary>
    public abstract class InventoryItemTypeSelection
    {
        /// <summary>
        /// Protected Constructor  so this class can not be instantiated
        /// </summary>
        protected InventoryItemTypeSelection()
        {
        }
    }
}
