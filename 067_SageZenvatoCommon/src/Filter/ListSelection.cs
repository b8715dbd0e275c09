/*
 * Provides two forms of inventory item type selection for the filter: a start and end pair of
 * types, and a list of types.
 */
namespace Sage.Zenvato.Common.Filter
{
    using System.Collections;
    using Sage.Zenvato.DataTypes;

    public class InventoryItemTypeRange : InventoryItemTypeSelection
    {
        private InventoryItemType m_startAt;
        private InventoryItemType m_endAt;

        /// <summary>
        /// Stores both ends exactly as given, with no check that startAt comes before endAt.
        /// </summary>
        public InventoryItemTypeRange(InventoryItemType startAt, InventoryItemType endAt)
        {
            m_startAt = startAt;
            m_endAt = endAt;
        }
        public InventoryItemType EndAt
        {
            get { return m_endAt; }
            set { m_endAt = value; }
        }
        public InventoryItemType StartAt
        {
            get { return m_startAt; }
            set { m_startAt = value; }
        }
    }

    public class InventoryItemTypeList : InventoryItemTypeSelection
    {
        private ArrayList m_InventoryItemTypesToInclude;

        /// <summary>
        /// Starts with an empty list so callers can add types without a null check.
        /// </summary>
        public InventoryItemTypeList()
        {
            m_InventoryItemTypesToInclude = new ArrayList();
        }
        /// <summary>
        /// Keeps a reference to the caller's list rather than a copy, so later changes to that list
        /// show here, and a null argument leaves the field null.
        /// </summary>
        public InventoryItemTypeList(ArrayList InventoryItems)
        {
            m_InventoryItemTypesToInclude = InventoryItems;
        }
        public ArrayList InventoryItemTypesToInclude
        {
            get { return m_InventoryItemTypesToInclude; }
            set { m_InventoryItemTypesToInclude = value; }
        }
    }
}
