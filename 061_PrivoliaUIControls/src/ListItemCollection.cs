using System;
using Sage.DALRONO.RALNONO.Framework.Common.Collections;
using System.ComponentModel;

namespace Privolia.UI.Controls
{
    /// <summary>
    /// A basic collection for list items. It has public properties like BindingClassType
    /// so that it is easy to use as a binding datasource, with a binding to DataGridView.Datasource
    /// </summary>
    public class ListItemCollection
        : ListItemCollectionBase
    {
        /// <summary>
        /// Event raised when a list item is changed (in this BindingListView)
        /// </summary>
        public event ListChangedEventHandler ListChanged;

        public ListItemCollection() : base()
        {
            // BindingClassType is virtual and is called from this constructor. A subclass override
            // runs before the subclass constructor body, so it must not depend on instance state.
            ListCollection = ListUtil.CreateBasicListWithType(this.BindingClassType);
        }

        public ListItemCollection(IBasicList listCollection) : base()
        {
            // The given list is used as is, not copied.
            ListCollection = listCollection;
        }

        #region Private He4lpers

        /// <summary>Raise the ListChanged event.</summary>
        private void FireListChangedEvent(ListChangedType listChangedType, int index)
        {
            // Without subscribers nothing is raised.
            if (ListChanged != null)
            {
                ListChangedEventArgs e = new ListChangedEventArgs(listChangedType, index);
                // call the ListChanged event handler method got from BindingSource.ListChanged
                // the handler method does necessars work to make the bind changes take effect, the two thing are:
                // * OnListChanged: call CurrencyManager.OnCurrencyManager.OnItemChanged
                // * DataSource part (DataView, DataGridView) gets refreshed
                ListChanged(this, e);
            }
        }

        #endregion Private Helpers


        #region Public Properties

        /// <summary>
        /// The Type of each list item of the colleunction. This is for WinForm DataBinding purpose.
        /// For example, we can set DataGridView.DateSource = this object instance of ListItemCollection,
        /// or object instance of its inheriting class, then WinForm runtime will search through object attributes
        /// and do a object-to-cell assignment with this  class type info extracted from the object itself.
        /// 
        /// This implementation is base on Collection<MyListItem> pattern. We can extend the collection
        /// by inherit the class ListItemCollection (Collection<MyListItem>) and specify the new property
        /// called BindingClassType as typeof(MyListItem)
        /// </summary>
        protected virtual Type BindingClassType
        {
            get
            {
                return typeof(ListItemBase);
            }
        }

        #endregion Public Properties

        #region Public Methods

        public void SendListChangedEvent()
        {
            // Reset tells bound controls to reload the whole list. The index has no meaning for
            // Reset.
            FireListChangedEvent(ListChangedType.Reset, 0);
        }
        #region UnusedMethods
        public void AddOneDataLine(string displayString, int selValue)
        {
            // Adding or inserting items does not raise ListChanged; call SendListChangedEvent
            // afterwards so bound controls refresh.
            this.ListCollection.Add(new ListItemBase(displayString, selValue));
        }

        public void AddOneItem(ListItemBase item)
        {
            this.ListCollection.Add(item);
        }

        public void InsertOneDataLine(int index, string displayString, int selValue)
        {
            this.ListCollection.Insert(index, new ListItemBase(displayString, selValue));
        }

        public void InsertOneItem(int index, ListItemBase item)
        {
            this.ListCollection.Insert(index, item);
        }
        #endregion UnusedMethods

        #region FindById
        /// <summary>
        /// Linear scan. With duplicate IDs the first wins, and null is returned when none matches.
        /// </summary>
        public IListItem FindById(int id)
        {
            foreach (IListItem item in this.ListCollection)
            {
                if (item.ID == id)
                {
                    return item;
                }
            }
            return null;
        }
        #endregion

        #endregion Public Methods

    }
}
