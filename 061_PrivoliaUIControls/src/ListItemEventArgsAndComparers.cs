using System;
using System.Collections;
using System.Collections.Generic;

namespace Privolia.UI.Controls
{
    /// <summary>
    /// This event argument class allow user to specify if an item is blue or not. 
    /// The application will use the value to select the special colors.
    /// </summary>
    public class BlueColorEventArgs
    {
        private object m_item;
        private bool m_isBlue;

        /// <summary>
        /// An item starts as not blue. Handlers set IsBlue to ask for the special colours.
        /// </summary>
        public BlueColorEventArgs(IListItem item)
        {
            m_item = item;
            m_isBlue = false;
        }

        /// <summary>
        /// Item to check
        /// </summary>
        public object ItemToCheck
        {
            get
            {
                return m_item;
            }

            set
            {
                m_item = value;
            }
        }
        /// <summary>
        /// True if item is a blue item.
        /// </summary>
        public bool IsBlue
        {
            get
            {
                return m_isBlue;
            }

            set
            {
                m_isBlue = value;
            }
        }
    }

    /// <summary>
    /// Compare by display.
    /// </summary>
    public class ListItemCompareByDisplayString: IComparer
    {
        /// <summary>
        /// Case-insensitive through ToLower. Non-IListItem arguments throw InvalidCastException,
        /// and a null DisplayString throws NullReferenceException.
        /// </summary>
        public int Compare(object x, object y)
        {
            return ((IListItem)x).DisplayString.ToLower().CompareTo(((IListItem)y).DisplayString.ToLower());
        }
    }
	
    /// <summary>
    /// Generic wrapper with the same case-insensitive ordering. It creates a new comparer on every
    /// call.
    /// </summary>
    public class CompareListItemByDisplayString: IComparer<object>
    {
        public int Compare(object x, object y)
        {
            ListItemCompareByDisplayString c = new ListItemCompareByDisplayString();
            return c.Compare(x, y);
        }
    }

    public static class ListItemCompareUtil
    {
        public static Comparison<object>  GetIListItemsComparison()
        {
 	        return new Comparison<object>(CompareIListItems);
        }

        /// <summary>
        /// Compares two IListItem.
        /// </summary>
        /// <param name="x">Object 1 being compared must be of type <see cref="IListItem"/>.</param>
        /// <param name="y">Object 2 being compared must be of type <see cref="IListItem"/>.</param>
        /// <returns>-1 if object 1 is less than object 2,
        /// 1 if object 1 is greater than object 2,
        /// 0 if object 1 is equivalent to object 2.
        /// </returns>
        public static int CompareIListItems(object x, object y)
        {
            // Unlike the comparers above, this ordering is case-sensitive and culture-aware, so
            // the two kinds of comparer can sort the same items differently.
            return ((IListItem)x).DisplayString.CompareTo(((IListItem)y).DisplayString);
        }
    }
}
