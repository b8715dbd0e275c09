/*
 * A Dictionary whose assembly-internal Add, Remove, TryGetValue and ContainsKey each take a
 * private lock around the base call. The `new` members only hide the base ones when called through
 * a SyncDictionary reference inside this assembly. Other callers and other members, such as the
 * indexer and enumeration, reach the base Dictionary without the lock.
 */
using System.Security;
using System.Collections.Generic;

namespace MelmeNex.Old
{
    public class SyncDictionary<TKey, TValue> : Dictionary<TKey, TValue>
    {
        private object _lock = new object();
        public SyncDictionary(int capacity)
            : base(capacity)
        {
        }

        /// <summary>
        /// A duplicate key throws, as the base Add does, and the lock is still released.
        /// </summary>
        internal new void Add(TKey key, TValue value)
        {
            lock (_lock)
            {
                base.Add(key, value);
            }
        }

        /// <summary>
        /// The base result is dropped, so removing a missing key does nothing.
        /// </summary>
        internal new void Remove(TKey key)
        {
            lock (_lock)
            {
                base.Remove(key);
            }
        }

        internal new bool TryGetValue(TKey key, out TValue value)
        {
            bool rslt;
            lock (_lock)
            {
                rslt = base.TryGetValue(key, out value);
            }
            return rslt;
        }

        internal new bool ContainsKey(TKey key)
        {
            bool rslt;
            lock (_lock)
            {
                rslt= base.ContainsKey(key);
            }
            return rslt;
        }
    }
}
