using System;
using System.Collections;
using Sage.DALRONO.RALNONO.Framework.Common.Collections;

namespace Privolia.UI.Controls
{
    /// <summary>
    /// Base class for list item collections. Holds the underlying list and provides search and sort helpers.
    /// </summary>
    public abstract class ListItemCollectionBase
    {
        private IBasicList m_list;

        public ListItemCollectionBase()
        {
        }

        /// <summary>Number of items in the list, 0 when no list is assigned.</summary>
        public int Count
        {
            get
            {
                // Count stays 0 when no list has been assigned.
                if (m_list == null)
                    return 0;
                return m_list.Count;
            }
        }

        public IBasicList ListCollection
        {
            get
            {
                return m_list;
            }
            set
            {
                m_list = value;
            }
        }

        /// <summary>Find the position of an item by its display string.</summary>
        /// <returns>True if an item with the same display string exists at the returned index.</returns>
        public bool FindNdxForDisplayItem(IListItem item, ref int index)
        {
            IComparer comparer = new ListItemCompareByDisplayString();
            index = BinarySearch(comparer, item);
            // BinarySearch returns an insert position when nothing matches, and that position can
            // equal Count, so the bounds check must come before indexing.
            if (index < 0 || index >= ListCollection.Count)
                return false;
            // The index alone is not proof of a match; only an exact compare means the item is
            // present.
            return comparer.Compare(item, ListCollection[index]) == 0;
        }

        public int FindNdxByDisplayString(IListItem item)
        {
            return BinarySearch(new ListItemCompareByDisplayString(), item);
        }

        public virtual IListItem FindItemByDisplayString(string display)
        {
            return FindItemByDisplayString(display, "");
        }

        /// <summary>Return the part of the code in front of the combine string, or the whole code if it is not contained.</summary>
        public static string CodeBeforeCombineString(string detailedCode, string combineString)
        {
            // An empty combine string returns the whole code. With "-", "1200-A" gives "1200". The
            // Contains check keeps IndexOf from returning -1.
            if (combineString.Length > 0 && detailedCode.Contains(combineString))
            {
                int endIndex = detailedCode.IndexOf(combineString);
                return detailedCode.Substring(0, endIndex);
            }
            return detailedCode;
        }

        public IListItem FindItemByDisplayString(string display, string combineString)
        {
            foreach (IListItem item in m_list)
            {
                if (CompareItemDisplayString(item, display, combineString))
                    return item;
            }
            return null;
        }

        public IListItem FindItemByStartingDisplayString(string toFind)
        {
            foreach (IListItem item in m_list)
            {
                // Only the shorter length is compared, ignoring case. So "ca" matches "Cash", and
                // "Cashbox" also matches an item "Cash".
                int length = Math.Min(item.DisplayString.Length, toFind.Length);
                if (string.Compare(item.DisplayString, 0, toFind, 0, length, true) == 0)
                    return item;
            }
            return null;
        }

        public virtual void SortByDisplayString()
        {
            m_list.Sort(new ComparerByDisplayString());
        }

        public void SortByID()
        {
            m_list.Sort(new ComparerByID());
        }

        /// <summary>Return the display string of the first item starting with the text, or the text itself when none is found.</summary>
        public string NearestStringToSelect(string findStr)
        {
            IListItem item = FindItem(findStr);
            if (item == null)
                return findStr;
            return item.DisplayString;
        }

        /// <summary>Find the first item whose display string starts with the text, ignoring case.</summary>
        public virtual IListItem FindItem(string findStr)
        {
            // Empty text returns null instead of matching the first item.
            if (findStr.Length == 0)
                return null;

            for (int i = 0; i < ListCollection.Count; i++)
            {
                // Both sides are lower-cased, so the prefix test ignores case.
                string display = ((IListItem)ListCollection[i]).DisplayString.ToLower();
                if (display.IndexOf(findStr.ToLower()) == 0)
                    return (IListItem)ListCollection[i];
            }
            return null;
        }

        public virtual bool CompareItemDisplayString(IListItem item, string display, string combineString)
        {
            string code = CodeBeforeCombineString(item.DisplayString, combineString);
            // Only the part before the combine string is compared, ignoring case.
            return code.ToLower().CompareTo(display.ToLower()) == 0;
        }

        protected virtual IListItem CreateListItem()
        {
            return new ListItemBase("", 0);
        }

        /// <summary>Binary search for the item in the sorted list, falling back to a linear search when no exact match is found.</summary>
        /// <returns>The index of the matching item, or the insert position.</returns>
        protected int BinarySearch(IComparer compare, IListItem item)
        {
            // An empty or missing list gives 0, the insert position at the front.
            if (ListCollection == null || ListCollection.Count == 0)
                return 0;

            int low = 0;
            int high = ListCollection.Count - 1;
            int mid = low + (high - low) / 2;
            // The loop ends when the range narrows to one element, or when a match collapses low
            // and high onto mid.
            while (high > low && !(mid == low && mid == high))
            {
                int result = compare.Compare(item, ListCollection[mid]);
                if (result == 0)
                {
                    low = high = mid;
                }
                else
                {
                    if (result < 0)
                        high = Math.Max(0, mid - 1);
                    else
                        low = Math.Min(ListCollection.Count - 1, mid + 1);
                    mid = low + (high - low) / 2;
                }
            }

            // If the item sorts after the element at mid, mid moves past it and becomes the insert
            // position. That position can be Count.
            if (compare.Compare(item, ListCollection[mid]) > 0)
                mid++;

            // A linear scan catches a match the binary search missed, such as when the list is not
            // ordered by this comparer. If the scan also fails, the insert position is returned.
            if (mid >= ListCollection.Count || compare.Compare(item, ListCollection[mid]) != 0)
            {
                for (int i = 0; i < ListCollection.Count; i++)
                {
                    if (compare.Compare(item, ListCollection[i]) == 0)
                        return i;
                }
            }
            return mid;
        }

        private class ComparerByDisplayString : IComparer
        {
            public int Compare(object x, object y)
            {
                IListItem itemX = x as IListItem;
                IListItem itemY = y as IListItem;
                // Culture-sensitive and case-sensitive. This differs from the case-insensitive
                // searches above.
                return itemX.DisplayString.CompareTo(itemY.DisplayString);
            }
        }

        private class ComparerByID : IComparer
        {
            public int Compare(object x, object y)
            {
                IListItem itemX = x as IListItem;
                IListItem itemY = y as IListItem;
                // Explicit comparison avoids the overflow that subtracting two IDs could produce.
                if (itemX.ID < itemY.ID)
                    return -1;
                if (itemX.ID > itemY.ID)
                    return 1;
                return 0;
            }
        }
    }
}
