namespace Sage.Zenvato.Domain.Maintenance
{
    /// <summary>
    /// The columns of the most-recently-sold items query (050's MostRecentSoldItemsExecutor:
    /// GUID, ItemDesc, ItemClass), which 012's inventory upload filters by class.
    /// </summary>
    public static class InventoryItem
    {
        public enum Columns
        {
            Guid = 0,
            Description = 1,
            Class = 2,
        }
    }
}
