using System;
using System.Linq;
using Sage.DALRONO.RALNONO.Framework.Common.Collections;

namespace Privolia.UI.Controls
{
    /// <summary>
    /// The English text goes to the base item. The collection's searches and sorts use only
    /// DisplayString, never DisplayStringOtherLang.
    /// </summary>
    public class ListItemBilingual : ListItemBase
    {
        private string m_displayOtherLang;

        public ListItemBilingual(string inEnglish, string inOtherLang, int id)
            : base(inEnglish, id)
        {
            m_displayOtherLang = inOtherLang;
        }

        public string DisplayStringOtherLang
        {
            get
            {
                return m_displayOtherLang;
            }
            set
            {
                m_displayOtherLang = value;
            }
        }
    }

    /// <summary>
    /// A basic class for both bilingual list items 
    /// </summary>
    public class ListItemCollectionBilingual : ListItemCollection
    {
        /// <summary>
        /// Through the overridden BindingClassType, the base constructor creates a list of
        /// ListItemBilingual.
        /// </summary>
        public ListItemCollectionBilingual() : base()
        {
        }

        /// <summary>
        /// The supplied list is used as is, whatever its element type.
        /// </summary>
        public ListItemCollectionBilingual(IBasicList listCollection) : base(listCollection)
        {
        }

        #region AddOneDataLine
        /// <summary>Add a new data line to end of the list.</summary>
        /// <param name="displayString">The item description to show on UI</param>
        /// <param name="displayStringOtherLang">The item description in second language/culture to show on UI</param>
        /// <param name="selValue">The selector identity number of the item. Could be some enum value.</param>
        public void AddOneDataLine(string displayString, string displayStringOtherLang, int selValue)
        {
            // Like the base class methods, adding here raises no ListChanged event.
            this.ListCollection.Add(new ListItemBilingual(displayString, displayStringOtherLang, selValue));
        }

        /// <summary>Add an newly created list item directly to end of the list.</summary>
        public void AddOneItem(ListItemBilingual item)
        {
            this.ListCollection.Add(item);
        }
        #endregion AddOneDataLine

        #region InsertOneDataLine
        /// <summary>Insert a new data line to the list.</summary>
        /// <param name="index">The index position to insert at, starting from 0.</param>
        /// <param name="displayString">The item description to show on UI</param>
        /// <param name="displayStringOtherLang">The item description in second language/culture to show on UI</param>
        /// <param name="selValue">The selector identity number of the item. Could be some enum value.</param>
        public void InsertOneDataLine(int index, string displayString, string displayStringOtherLang, int selValue)
        {
            // The valid index range is whatever the list's Insert accepts.
            this.ListCollection.Insert(index, new ListItemBilingual(displayString, displayStringOtherLang, selValue));
        }

        /// <summary>Insert a newly created list item directly at the given index of the list.</summary>
        public void InsertOneItem(int index, ListItemBilingual item)
        {
            this.ListCollection.Insert(index, item);
        }
        #endregion InsertOneDataLine


        #region Properties
        // The item class type, used for WinForm data binding
        protected override Type BindingClassType
        {
            // Makes the default-constructed list a BasicList of ListItemBilingual, so data binding
            // also sees the DisplayStringOtherLang property.
            get { return typeof(ListItemBilingual); }
        }
        #endregion Properties

    }
}
