namespace Sage.Zenvato.Common.Filter
{
    /// <summary>
    /// Adds to the inactive-record filter a choice of inventory item types, held as either a range
    /// or a list selection object.
    /// </summary>
    public class InventoryItemFilter : InActiveFilter { 
        private InventoryItemTypeSelection m_InventoryItemsTypesToInclude;

        /// <summary>
        /// Constructor used by client serializer.
        /// </summary>
        public InventoryItemFilter()
        {
        }

        /// <summary>
        /// Stays null until it is assigned, because the parameterless constructor sets nothing.
        /// </summary>
        public InventoryItemTypeSelection InventoryItemsTypesToInclude
        {
            get { return m_InventoryItemsTypesToInclude; }
            set { m_InventoryItemsTypesToInclude = value; }
        }
    }
}
