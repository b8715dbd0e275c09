using System;
using System.Collections.Generic;

namespace MelmeNex.Old
{
    /// <summary>
    /// Synchronized hashset maintained by a "synclock object"
    /// </summary>
    public class SyncHashSet<T> : HashSet<T>
    {
        /// <summary>
        /// Construct a SyncHashSet
        /// </summary>
        public SyncHashSet() : base() { /* noop */ }

        /// <summary>
        /// Add an item to the hash set with a lock
        /// </summary>
        internal new void Add(T item)
        {
            // Only these internal members take the lock. Code outside the assembly calls the base
            // HashSet members directly, because new hides them instead of overriding them.
            lock (_lock)
            {
                base.Add(item);
            }
        }

        /// <summary>
        /// Remove an item to the hash set with a lock
        /// </summary>
        internal new void Remove(T item)
        {
            // The result of base.Remove is discarded, so callers can't tell whether the item was
            // there.
            lock (_lock)
            {
                base.Remove(item);
            }
        }

        /// <summary>
        /// Whether or not an item is contained within the hash set with a lock
        /// </summary>
        internal new bool Contains(T item)
        {
            bool contains;
            lock (_lock)
            {
                contains = base.Contains(item);
            }
            return contains;
        }

        /// <summary>
        /// This is a private lock object, so outside code cannot lock on it and deadlock against
        /// these methods.
        /// </summary>
        private object _lock = new object();
    }
}
