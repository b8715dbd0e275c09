/*
 * Maps window handles to their subclass records on top of Dictionary, and each member declared
 * here takes one private lock. The lookups by identifier scan every value under that lock, so
 * their cost grows with the number of entries.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Sage.Zenvato.Advisor.Hook
{
    /// <summary>
    /// Only the members declared here take the lock. The inherited indexer, Count, enumeration and
    /// any call made through a Dictionary-typed reference do not.
    /// </summary>
    internal class WindowSubClassCollection : Dictionary<IntPtr,IWindowSubclass>
    {
        #region fields
        private object _lock = new object();

		#endregion

		#region construction/destruction
		public WindowSubClassCollection(int capacity) : base(capacity) {}
        #endregion

        #region internal methods

        /// <summary>
        /// If the handle is already present, its existing subclass is kept and the new one is
        /// dropped without error, whereas Dictionary.Add would throw.
        /// </summary>
        internal void Add(IntPtr handle, IWindowSubclass subclass)
        {
            lock (_lock)
            {
                if (!base.ContainsKey(handle))
                {
                    base.Add(handle, subclass);
                }
            }
        }

        internal void Remove(IntPtr handle)
        {
            lock (_lock)
            {
                base.Remove(handle);
            }
        }

        internal new Boolean TryGetValue(IntPtr handle, out IWindowSubclass subclass)
        {
            Boolean result;
            lock (_lock)
            {
                result = base.TryGetValue(handle, out subclass);
            }

            return result;
        }

        internal new Boolean ContainsKey(IntPtr handle)
        {
            Boolean result;
            lock (_lock)
            {
                result = base.ContainsKey(handle);
            }
            return result;
        }

        /// <summary>
        /// Follows the same insert-if-absent rule as Add, but returns true only when this call
        /// inserted the entry.
        /// </summary>
        internal Boolean TryAdd( IntPtr handle, IWindowSubclass subclass )
        {
            Boolean result;
            lock (_lock)
            {
                result = false;
                if (!base.ContainsKey(handle))
                {
                    base.Add(handle, subclass);
                    result = true;
                }
            }

            return result;
        }

        internal IWindowSubclass FindWindowById(String topWindowId)
        {
            IWindowSubclass foundWindow = null;
            lock (_lock)
            {
                // Culture-sensitive CompareTo returns the first value, in enumeration order, whose
                // identifier matches. A null topWindowId throws.
                foundWindow = this.Values.FirstOrDefault(entry => topWindowId.CompareTo(entry.WindowIdentifier) == 0);
            }
            return foundWindow;
        }

        internal IWindowSubclass FindChildForParent(String topWindowId, String childWindowId)
        {
            lock (_lock)
            {
                foreach (IWindowSubclass subclass in this.Values)
                {
                    // Every child checked here must have a non-null TopLevelWindow, or reading its
                    // identifier throws. Unlike FindWindowById, this match uses ordinal ==.
                    if (subclass.IsChildWindow && subclass.WindowIdentifier == childWindowId && topWindowId == subclass.TopLevelWindow.WindowIdentifier)
                    {
                        return subclass;
                    }
                }
            }
            return null;
        }

        #endregion
    }
}
