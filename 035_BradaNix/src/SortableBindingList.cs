using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace BradaNix
{
    /// <summary>
    /// BindingList that sorts in place by any bound property, in either direction, so a grid can
    /// reorder rows by column header.
    /// </summary>
    public class SortableBindingList<T> : BindingList<T>
    {
        private ListSortDirection sortDirection;
        private PropertyDescriptor sortProperty;

        public SortableBindingList() { }

        public SortableBindingList(IList<T> list) : base(list) { }

        protected override bool SupportsSortingCore => true;

        protected override bool IsSortedCore
        {
            // Return true if the list encapsulated by this collection is
            // already sorted; otherwise, return false.
            get
            {
                if (SortPropertyCore != null)
                {
                    // Check each pair of adjacent elements in the list to
                    // see if they are sorted correctly; return false if not.
                    for (int i = 0; i < Items.Count - 1; i++)
                    {
                        T lhs = Items[i];
                        T rhs = Items[i + 1];
                        // Compares through the same direction-aware helper, so a descending list
                        // also counts as sorted here.
                        if (this.DoCompareOnProperty(SortPropertyCore, lhs, rhs) > 0)
                        {
                            return false;
                        }
                    }
                }

                return true;
            }
        }

        protected override ListSortDirection SortDirectionCore => sortDirection;

        protected override PropertyDescriptor SortPropertyCore => sortProperty;

        private int DoCompareOnProperty(PropertyDescriptor sortProperty, T lhs, T rhs)
        {
            if (sortProperty != null)
            {
                // A null item and a null property value both sort as null, ahead of any value when
                // ascending.
                object l = (lhs == null) ? null : sortProperty.GetValue(lhs);
                object r = (rhs == null) ? null : sortProperty.GetValue(rhs);

                int result;
                if (l == null && r == null)
                {
                    result = 0;
                }
                else if (l == null)
                {
                    result = -1;
                }
                else if (r == null)
                {
                    result = 1;
                }
                else
                {
                    // Values must be mutually comparable; if they are not, the sort fails.
                    result = Comparer<object>.Default.Compare(l, r);
                }

                if(this.SortDirectionCore == ListSortDirection.Descending)
                {
                    // Negating here keeps ApplySortCore and IsSortedCore on one ordering; a null
                    // item still sorts last when descending.
                    result = -result;
                }

                return result;
            }
            else
            {
                return 0;
            }
        }

        protected override void ApplySortCore(PropertyDescriptor prop, ListSortDirection direction)
        {
            sortProperty = prop;
            sortDirection = direction;

            // Sorts a copy of the backing list and writes the order back, so any writable IList<T>
            // works.
            var itemsList = new List<T>(Items);

            // The sort raises one Reset notification afterwards so bound controls refresh.
            itemsList.Sort((lhs, rhs) => this.DoCompareOnProperty(prop, lhs, rhs));
            for (int i = 0; i < itemsList.Count; i++)
            {
                Items[i] = itemsList[i];
            }

            OnListChanged(new ListChangedEventArgs(ListChangedType.Reset, -1));
        }

        protected override void RemoveSortCore()
        {
            // Clears only the recorded sort; items keep their current order.
            sortDirection = ListSortDirection.Ascending;
            sortProperty = null;
        }
    }
}
