/*
 * Serves as the base for wrappers that present one element of an untyped shared list as a bindable
 * object. The wrapper holds no data of its own. It keeps the list and an index, and every Value
 * read or write goes through the list's indexer, so changes made to that list elsewhere show
 * through. Subclasses call PostPropertySet after a change to raise PropertyChanged for subscribed
 * data-binding clients.
 */
using System.Collections.Generic;
using System.Collections;
using System.ComponentModel;

using Sage.DALRONO.RALNONO.Framework.Common;


namespace Sage.Zenvato.Domain.DataTypes
{
    public abstract class IndexedItem<ITEM_TYPE> : INotifyPropertyChanged
    {
        /// <summary>
        /// Each read indexes the list again and casts to ITEM_TYPE. An index outside the list, or
        /// an element of another type, makes the read throw.
        /// </summary>
        protected ITEM_TYPE Value
        {
            get { return (ITEM_TYPE)m_BLLCollection[m_bindingIndex]; }
            set { m_BLLCollection[m_bindingIndex] = value; }
        }

        protected int BindingIndex
        {
            get { return m_bindingIndex; }
        }


        internal IndexedItem(IList referencedCollection, int bindingIndex)
        {
            m_BLLCollection = referencedCollection;
            m_bindingIndex = bindingIndex;
        }



        private IList m_BLLCollection;
        private int m_bindingIndex;


        #region Member meant to support databinding.
        /// <summary>
        /// Null until the first handler subscribes; NotifyPropertyChanged checks for null before
        /// invoking.
        /// </summary>
        private SafeDelegate m_propertyChangedEventHandler = null;

        public event PropertyChangedEventHandler PropertyChanged
        {
            add
            {
                Helpers.CheckForNullReference(value, "value");
                m_propertyChangedEventHandler = SafeDelegate.CombineUnique(m_propertyChangedEventHandler, value);
            }
            remove
            {
                Helpers.CheckForNullReference(value, "value");
                m_propertyChangedEventHandler = SafeDelegate.Remove(m_propertyChangedEventHandler, value);
            }
        }





        /// <summary>
        /// The changed value is not used; only the property name reaches subscribers.
        /// </summary>
        protected void PostPropertySet(string propertyName, object changedValue)
        {
            OnPropertyChanged(propertyName);
        }

        protected virtual void OnPropertyChanged(string propertyName)
        {
            NotifyPropertyChanged(propertyName);
        }


        private void NotifyPropertyChanged(string propertyName)
        {
            if (null != m_propertyChangedEventHandler)
            {
                m_propertyChangedEventHandler.InvokeSafe(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        #endregion

    }
}
