using System;
using System.Collections;

#pragma warning disable 169

namespace Sage.Zenvato.UI.Controls
{
	/// <summary>
	/// A list of pages in a wizard, the last page is the one containing the final
    /// navigation buttons
	/// </summary>
	public class WizardPageList : CollectionBase
	{
        private Wizard m_Parent;

        #region Constructors

		/// <summary>
		/// Constructor
		/// </summary>
        ///
        public WizardPageList(Wizard parent)
		{
            // The owning wizard is told of inserts and fixed at construction; the private default
            // constructor blocks lists without one.
            m_Parent = parent;
		}

        /// <summary>
        /// Disabled Default constructor
        /// </summary>
        ///
        private WizardPageList()
        {
            // Do nothing
        }
        
        #endregion
   
        #region Operations

		/// <summary>
		/// Add a new page to the end of the collection
		/// </summary>
		/// <param name="pPage">Page to be added</param>
		/// <returns>Index of added page</returns>
        ///
        public int Add(WizardPage pPage)
        {
            return List.Add(pPage);
        }

		/// <summary>
		/// Add a range of pages
		/// </summary>
		/// <param name="pPages">Array containing new pages</param>
        ///
        public void AddRange(WizardPage[] pages)
        {
            foreach(WizardPage Page in pages)
            {
                Add(Page);
            }
        }

        /// <summary>
        /// Fetches index of page in collection
        /// </summary>
        /// <param name="pPage">Page to be fetched the index of</param>
        /// <returns>Index of item in collection</returns>
        ///
        public int IndexOf(WizardPage pPage)
        {
            return List.IndexOf(pPage);
        }	

        /// <summary>
        /// Insert a page at a specific location in the collection 
        /// </summary>
        /// <param name="pIndex">Index at which the new page is to be inserted</param>
        /// <param name="pPage">Page to be added</param>
        ///
        public void Insert(int pIndex, WizardPage pPage)
        {
             List.Insert(pIndex, pPage);
        }	

		/// <summary>
		/// Removes specific page from collection
		/// </summary>
		/// <param name="pPage">Item to be removed from collection</param>
        ///
		public void Remove(WizardPage pPage)
        {
            List.Remove(pPage);
        }

        /// <summary>
        /// Is page in collection
        /// </summary>
        /// <param name="pPage">Page in question</param>
        /// <returns>True if page is in collection, false otherwise</returns>
        ///
        public bool Contains(WizardPage pPage)
        {
            return List.Contains(pPage);
        }

        /// <summary>
        /// Called when a new page has been inserted
        /// </summary>
        /// <param name="pIndex">Index new page was inserted at</param>
        /// <param name="pItem">The item which was inserted</param>
        ///
        protected override void OnInsertComplete(int pIndex, Object pPage)
        {
            // Only inserts reach the wizard; removes and clears are not passed on.
            base.OnInsertComplete(pIndex, pPage);
            if (m_Parent != null)
            {
                m_Parent.PageInserted(pIndex);
            }
        }

        #endregion

        #region Properties

        public Wizard Parent
        {
            get { return m_Parent; }
        }
        
        /// <summary>
        /// Gets or sets element at given index
        /// </summary>
        /// <param name="pIndex">Index of page to get or set</param>
        ///
        public WizardPage this[int pIndex]
        {
            get 
            { 
                // An index out of range gives null instead of throwing.
                if ((pIndex >= 0) && (pIndex < List.Count))
                    return (List[pIndex] as WizardPage);
                else
                    return (null);
            }
            set 
            { 
                // An out-of-range set is ignored without error.
                if ((pIndex >= 0) && (pIndex < List.Count))
                    List[pIndex] = value;
            }
        }
        #endregion
	}
}
