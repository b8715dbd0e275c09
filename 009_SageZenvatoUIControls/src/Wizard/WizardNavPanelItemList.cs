using System;
using System.Collections;

#pragma warning disable 169

namespace Sage.Zenvato.UI.Controls
{
    /// <summary>
    /// A list containing all nav pane items
    /// </summary>
    public class WizardNavPanelItemList : CollectionBase
    {
        private WizardNavPanel m_Parent;

        #region Constructors

        /// <summary>
        /// Constructor
        /// </summary>
        ///
        public WizardNavPanelItemList(WizardNavPanel parent)
        {
            m_Parent = parent;
        }

        #endregion

        #region Operations

        /// <summary>
        /// Add a new nav item to the end of the collection
        /// </summary>
        /// <param name="pItem">Item to be added</param>
        /// <returns>Index of add item</returns>
        ///
        public int Add(WizardNavPanelItem pItem)
        {
            return List.Add(pItem);
        }

        /// <summary>
        /// Builds an item from text; its Parent is set when the insert completes.
        /// </summary>
        public int Add(string pItemText)
        {
            WizardNavPanelItem Item = new WizardNavPanelItem();
            Item.Text = pItemText;
            return List.Add(Item);
        }

        /// <summary>
        /// Add a range of nav items
        /// </summary>
        /// <param name="pItems">Array containing new nav items</param>
        ///
        public void AddRange(WizardNavPanelItem[] pItems)
        {
            foreach (WizardNavPanelItem Item in pItems)
            {
                Add(Item);
            }
        }

        /// <summary>
        /// Fetches index of item in collection
        /// </summary>
        /// <param name="item">Item to be fetched the index of</param>
        /// <returns>Index of item in collection</returns>
        ///
        public int IndexOf(WizardNavPanelItem pItem)
        {
            return List.IndexOf(pItem);
        }

        /// <summary>
        /// Insert an item at a specific location in the collection 
        /// </summary>
        /// <param name="pIndex">Index at which the new item is to be inserted</param>
        /// <param name="pItem">Item to be added</param>
        ///
        public void Insert(int pIndex, WizardNavPanelItem pItem)
        {
            List.Insert(pIndex, pItem);
        }

        /// <summary>
        /// Removes specific item from collection
        /// </summary>
        /// <param name="pItem">Item to be removed from collection</param>
        ///
        public void Remove(WizardNavPanelItem pItem)
        {
            List.Remove(pItem);
        }

        /// <summary>
        /// Is item in collection
        /// </summary>
        /// <param name="pItem">Item in question</param>
        /// <returns>True if item is in collection, false otherwise</returns>
        ///
        public bool Contains(WizardNavPanelItem pItem)
        {
            return List.Contains(pItem);
        }

        /// <summary>
        /// Forward notification of changed text of one item to parent object
        /// </summary>
        /// <param name="pItem">Item which text has changed</param>
        ///
        public void ItemTextChanged(WizardNavPanelItem pItem)
        {
            if (m_Parent != null)
            {
                m_Parent.ItemTextChanged(pItem);
            }
        }

        /// <summary>
        /// Called when a new item has been inserted
        /// </summary>
        /// <param name="pIndex">Index new item was inserted at</param>
        /// <param name="pItem">The item which was inserted</param>
        ///
        protected override void OnInsertComplete(int pIndex, Object pItem)
        {
            base.OnInsertComplete(pIndex, pItem);
            if (m_Parent != null)
            {
                // The panel is laid out before this item gets its Parent. A null or non-item value
                // would throw here.
                m_Parent.ItemInserted(pIndex);
            }
            (pItem as WizardNavPanelItem).Parent = this;
        }

        /// <summary>
        /// Called when a item was removed
        /// </summary>
        /// <param name="pIndex">Index item was remove at</param>
        /// <param name="pItem">The item which was removed</param>
        ///
        protected override void OnRemove(int pIndex, Object pItem)
        {
            // Runs before the item is taken out, so the panel re-lays out while the item is still
            // in the list. The item keeps its Parent.
            base.OnRemove(pIndex, pItem);
            if (m_Parent != null)
            {
                m_Parent.ItemRemove(pIndex, pItem as WizardNavPanelItem);
            }
        }

        /// <summary>
        /// Called when whole collection was cleared
        /// </summary>
        ///
        protected override void OnClear()
        {
            // Also runs before the clear, so the layout is built from the old items.
            base.OnClear();
            if (m_Parent != null)
            {
                m_Parent.ItemsCleared();
            }
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets element at given index
        /// </summary>
        /// <param name="pIndex">Index of item to get or set</param>
        ///
        public WizardNavPanelItem this[int pIndex]
        {
            get
            {
                // An index out of range gives null instead of throwing.
                if ((pIndex >= 0) && (pIndex < List.Count))
                {
                    return (List[pIndex] as WizardNavPanelItem);
                }
                else
                {
                    return (null);
                }
            }
            set
            {
                // An out-of-range set is ignored without error.
                if ((pIndex >= 0) && (pIndex < List.Count))
                {
                    List[pIndex] = value;
                }
            }
        }
        #endregion
    }
}
