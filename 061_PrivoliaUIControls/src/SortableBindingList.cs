/*
 * Adds in-place sorting by a bound property to a BindingList, so a grid bound to it can sort when
 * a column header is clicked. ApplySortCore records the property and direction, sorts the wrapped
 * list with the nested PropertyComparer, and raises a Reset so bound views reread every row.
 * ApplySort re-runs the stored sort, for example after items change. RemoveSortCore only clears
 * the sort state.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;

namespace Privolia.UI.Controls
{
    public class SortableBindingList<T> : BindingList<T>, ISortableList
    {
        protected bool m_isSorted = false;
        protected ListSortDirection m_sortDirection;
        protected PropertyDescriptor m_sortProperty;

        protected override bool IsSortedCore
        {
            get
            {
                return m_isSorted;
            }
        }

        protected override bool SupportsSortingCore
        {
            get
            {
                return true;
            }
        }

        protected override ListSortDirection SortDirectionCore
        {
            get
            {
                return m_sortDirection;
            }
        }

        protected override PropertyDescriptor SortPropertyCore
        {
            get
            {
                return m_sortProperty;
            }
        }

        /// <summary>
        /// The sort state is set before sorting, so IsSortedCore, SortPropertyCore and
        /// SortDirectionCore already report the new sort when the Reset below fires.
        /// </summary>
        protected override void ApplySortCore(PropertyDescriptor prop, ListSortDirection direction)
        {
            m_sortProperty = prop;
            m_sortDirection = direction;
            m_isSorted = true;

            // Items is the wrapped IList<T>, and only a List<T> is sorted in place here; any other
            // list keeps its order, while the state above is still recorded and the Reset is still
            // raised.
            List<T> itemsList = this.Items as List<T>;
            if (itemsList != null)
            {
                PropertyComparer<T> pc = new PropertyComparer<T>(prop, direction);
                itemsList.Sort(pc);
            }

            // Index -1 together with Reset tells listeners that any row may have moved, rather
            // than that one item changed.
            OnListChanged(new ListChangedEventArgs(ListChangedType.Reset, -1));
        }

        protected override void RemoveSortCore()
        {
            // Items keep their current order, no ListChanged event is raised, and m_sortDirection
            // keeps its last value.
            m_isSorted = false;
            m_sortProperty = null;
        }

        public void ApplySort()
        {
            // With no stored sort it still raises Reset, so a caller can use this to refresh bound
            // views either way.
            if (IsSortedCore)
                ApplySortCore(SortPropertyCore, SortDirectionCore);
            else
                OnListChanged(new ListChangedEventArgs(ListChangedType.Reset, -1));
        }

        private class PropertyComparer<T1> : System.Collections.Generic.IComparer<T1>
        {
            private PropertyDescriptor m_propDesc = null;
            private ListSortDirection m_direction = ListSortDirection.Ascending;
            public PropertyComparer(PropertyDescriptor propDesc, ListSortDirection direction)
            {
                m_propDesc = propDesc;
                m_direction = direction;
            }

            public int Compare(T1 x, T1 y)
            {
                // Null items throw, whereas null property values are handled below.
                if (x == null || y == null)
                    throw new Exception("Cannot compare null");
                int passResult = 0;

                object xValue = m_propDesc.GetValue(x);
                object yValue = m_propDesc.GetValue(y);

                // simple compare
                IComparable comparableX = xValue as IComparable;
                if (comparableX != null)
                {
                    passResult = comparableX.CompareTo(yValue);
                }
                else
                {
                    // Example: if x's value is null and y's is the string "b", then
                    // "b".CompareTo(null) is 1, and negating it gives -1, so x sorts first in
                    // ascending order.
                    IComparable comparableY = yValue as IComparable;
                    if (comparableY != null)
                    {
                        // Compare from the other side and invert the result.
                        passResult = (-1 * comparableY.CompareTo(xValue));
                    }
                    else
                    {
                        //try to compare the two string if they are reference equal
                        if (x.Equals(y) || xValue == null && yValue == null)
                            passResult = 0;
                        else // string compare name 
                            passResult = string.Compare(xValue == null ? null : xValue.ToString(), yValue == null ? null : yValue.ToString());
                    }
                }

                // flip result if need to sort descending
                if (m_direction == ListSortDirection.Ascending)
                    return passResult;
                else
                    return passResult * -1;
            }
        }        // End class PropertyComparer

    }
}
