using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace VelriNix
{
    /// <summary>
    /// <para> Additional methods that perform standard actions upon an observable collection. </para>
    /// </summary>
    public static class ObservableCollectionExtensions
    {

        /// <summary>
        /// This method performs linq EnumerableExtensions.ToList conversion to the observable collection and then does standard RemoveAll linq predicated filtering of each item.
        /// </summary>
        /// <typeparam name="T"> The type of object handled by this extension. </typeparam>
        /// <param name="coll"> The observable collection being extended. </param>
        /// <param name="filter"> The linq predicate filter function. </param>
        public static void RemoveAll<T>(this ObservableCollection<T> coll, Func<T, bool> filter)
        {
            // Iterates over a snapshot so removing items does not invalidate the enumerator; each
            // removal raises its own change notification.
            foreach (var item in coll.ToList())
            {
                if (filter(item))
                {
                    // Remove takes out the first equal item, so with duplicates a different equal
                    // instance may go.
                    coll.Remove(item);
                }
            }
        }

        /// <summary>
        /// This method performs linq EnumerableExtensions.ToList conversion to the observable collection and then does a .NET List sort using the .NET IComparer with the supplied predicate.
        /// </summary>
        /// <typeparam name="T"> The type of object handled by this extension. </typeparam>
        /// <param name="coll"> The observable collection being sorted. </param>
        /// <param name="compare"> The IComparer comparison function. </param>
        public static void Sort<T>(this ObservableCollection<T> coll, Func<T, T, int> compare)
        {
            // Sorts a copy, since ObservableCollection has no in-place sort.
            var list = coll.ToList();
            var cls = new SortClass<T>(compare);
            // List.Sort is unstable, so items that compare equal may change order.
            list.Sort(cls);

            // Clear then re-adding raises a Reset and one Add per item, so observers briefly see
            // an empty collection.
            coll.Clear();
            foreach (var item in list)
            {
                coll.Add(item);
            }
        }
        /// <summary>
        /// Adapts a comparison delegate to IComparer for List.Sort.
        /// </summary>
        private class SortClass<T> : IComparer<T>
        {
            private Func<T, T, int> m_compare;
            public SortClass(Func<T, T, int> compare)
            {
                m_compare = compare;
            }
            public int Compare(T x, T y)
            {
                return m_compare(x, y);
            }
        }

    }
}
