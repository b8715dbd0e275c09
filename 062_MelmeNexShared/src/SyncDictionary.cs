/*
 * Wraps four dictionary members in one private lock; because they hide rather than override, a
 * call through a SerializableDictionary reference, and any member not redeclared here, runs
 * unlocked.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace MelmeNex.Shared
{
    /// <summary>
    /// Serializable dictionary whose lookups and changes are synchronized
    /// </summary>
    public class SyncDictionary<TKey, TValue> : SerializableDictionary<TKey, TValue>
    {
        /// <summary>
        /// One lock object per instance, shared by all four wrapped members.
        /// </summary>
        private object _lock = new object();

        public SyncDictionary() : base() { }

        public SyncDictionary(int capacity) : base(capacity) { }

        public new void Add(TKey key, TValue value)
        {
            lock (_lock)
            {
                base.Add(key, value);
            }
        }

        public new void Remove(TKey key)
        {
            lock (_lock)
            {
                base.Remove(key);
            }
        }

        /// <summary>
        /// The out value is assigned inside the lock, so it reflects a single consistent read.
        /// </summary>
        public new bool TryGetValue(TKey key, out TValue value)
        {
            lock (_lock)
            {
                return base.TryGetValue(key, out value);
            }
        }

        public new bool ContainsKey(TKey key)
        {
            lock (_lock)
            {
                return base.ContainsKey(key);
            }
        }
    
    }
}
