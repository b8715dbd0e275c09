// The new advisor family's copy of MelmeNex.Old.SyncHashSet (063); members public so that callers in
// other assemblies take the lock.
using System;
using System.Collections.Generic;

namespace MelmeNex.Shared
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
        public new void Add(T item)
        {
            // These members hide the base HashSet ones instead of overriding them, so a caller
            // holding a HashSet-typed reference bypasses the lock.
            lock (_lock)
            {
                base.Add(item);
            }
        }

        /// <summary>
        /// Remove an item to the hash set with a lock
        /// </summary>
        public new void Remove(T item)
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
        public new bool Contains(T item)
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
