namespace Sage.DALRONO.RALNONO.Framework.Common.Collections
{
	using System;
	using System.Collections;
	using System.Diagnostics;

	/// <summary>
	/// KeyValuePair is an object that stores Keys and an associated value.
	/// </summary>
	[Serializable]
	public class KeyValuePair
	{
		private readonly object m_key;
		private object m_value; 

		/// <summary>
		/// A pair with a null value means the value has not been loaded yet.
		/// </summary>
		public KeyValuePair(object key, object value)
		{
			m_key = key;
			m_value = value;
		}

		public KeyValuePair(object key)
		{
			m_key = key;
		}

		public object Key 
		{
			[DebuggerStepThrough]
			get { return m_key; }
		}

		public object Value 
		{
			[DebuggerStepThrough]
			get { return m_value; }
			[DebuggerStepThrough]
			set { m_value = value; }
		}
	}

	/// <summary>
	/// KeyValuePairList is a list that stores KeyValuePairs.
	/// Also note that this is not thread-safe.  Please refer to SyncKeyValuePairList for a thread-safe implementation.
	/// It implements the list interface and handles its values in the order that is passed in.
	/// </summary>
	[Serializable]
	public class KeyValuePairList : CollectionBase
	{
		public delegate void KeyValuePairListEventHandler(object sender, KeyValuePairListChangedEventArgs e);

		// Keys, Values, and its item count are stored in the CollectionBase.

		// Collections
		private IList m_keysList;

		private SafeDelegate m_listChangedHandler;

		public KeyValuePairList()
		{
		}

		public KeyValuePairList(int capacity)
		{
			// Capacity only presizes storage; Count stays zero.
			InnerList.Capacity = capacity;
		}

		/// <summary>
		/// Remove key-value pairs starting from an arbitrary index
		/// </summary>
		/// <param name="index">Start index to begin removing elements</param>
		/// <param name="count">The number of elements to remove</param>
		public virtual void RemoveRange(int index, int count)
		{
			// InnerList is used directly, so no per-item callbacks run and no ListChanged events
			// are raised for this removal.
			InnerList.RemoveRange(index, count);
		}

		public virtual void Sort(IComparer comparer)
		{
			// Sort also works on InnerList, so listeners get no event when the order changes.
			InnerList.Sort(comparer);
		}

		/// <summary>
		/// Adds an entry to the tail end of the list
		/// </summary>
		/// <param name="entry">KeyValuePair to add to the tail end of the list</param>
		public virtual int Add(KeyValuePair entry)
		{
			// Add goes through List, so OnInsertComplete fires and raises an Inserted event.
			return List.Add(entry);
		}

		/// <summary>
		/// Determine the index of a specific entry in this collection
		/// </summary>
		/// <param name="entry">key-value pair to get the index for</param>
		/// <returns>the index, a number greater than or equal to zero, or -1 if the entry is not found</returns>
		public virtual int IndexOf(KeyValuePair entry)
		{
			return InnerList.IndexOf(entry);
		}
        
		/// <summary>
		/// Determine the index of a specific key in this collection
		/// </summary>
		/// <param name="key">key to get the index for</param>
		/// <returns>the index, a number greater than or equal to zero, or -1 if the entry is not found</returns>
		public virtual int IndexOfKey(object key)
		{
			var index = 0;

			foreach (KeyValuePair entry in InnerList)
			{
				// Equals is called on each stored key, so an entry with a null key throws
				// NullReferenceException. The search is linear in Count.
				if (entry.Key.Equals(key))
				{
					return index;
				}

				index++;
			}

			return -1;
		}


		/// <summary>
		/// Determines whether the list contains the given entry
		/// </summary>
		/// <param name="entry">KeyValuePair to match against</param>
		public virtual bool Contains(KeyValuePair entry)
		{
			return InnerList.Contains(entry);
		}

		/// <summary>
		/// Determines whether the list contains an entry whose key equals the given object
		/// </summary>
		/// <param name="entry"></param>
		public virtual bool ContainsKey(KeyValuePair entry)
		{
			// The key of the given pair is searched for among the stored keys.
			return (-1 != this.IndexOfKey(entry.Key));
		}

		/// <summary>
		/// Determines whether the list contains an entry with the given key
		/// </summary>
		/// <param name="key"></param>
		public virtual bool ContainsKey(object key)
		{
			return (-1 != this.IndexOfKey(key));
		}

		/// <summary>
		/// Removes the element with the specified index from the key-value pair list
		/// </summary>
		/// <param name="index">the zero-based index to be removed</param>
		public virtual void Remove(int index)
		{
			RangeCheck(this, index);
			// Going through List raises the Removed event after the item is gone.
			List.RemoveAt(index);
		}

		/// <summary>
		/// Inserts an entry into the list at the specified index
		/// </summary>
		/// <param name="index">the zero-based index to insert the entry</param>
		/// <param name="entry">the element to insert into the list</param>
		public virtual void Insert(int index, KeyValuePair entry)
		{
			// Insert goes through List, so an Inserted event fires carrying the index.
			List.Insert(index, entry);
		}

		/// <summary>
		/// Copies this collection into the specified key-value pair array at the specified index
		/// </summary>
		/// <param name="array">the array to copy this collection to</param>
		/// <param name="index">the zero-based index to copy this collection</param>
		public virtual void CopyTo(KeyValuePair[] array, int index)
		{
			List.CopyTo(array, index);
		}

		/// <summary>
		/// Returns keys as an IList that enumerates the collection in the same order.
		/// </summary>
		/// <returns></returns>
		public IList Keys
		{
			get
			{
				// The key view is created once and cached; it reads the live list, so it always
				// reflects later changes.
				if (m_keysList == null)
				{
					m_keysList = new KeyCollection(this);
				}

				return m_keysList;
			}
		}

		private sealed class KeyCollection : IList
		{
			private KeyValuePairList m_list;

			internal KeyCollection(KeyValuePairList list)
			{
				m_list = list;
			}

			public bool IsReadOnly
			{
				[DebuggerStepThrough]
				get { return false; }
			}

			object IList.this[int index]
			{
				get 
				{
					return m_list[index].Key;
				}
				set
				{
					// KeyValuePair.Key is read-only, so changing a key replaces the whole pair
					// while keeping its value.
					m_list[index] = new KeyValuePair(value, m_list[index].Value );
				}
			}

			public void RemoveAt(int index)
			{
				m_list.RemoveAt(index);
			}

			void IList.Insert(int index, object value)
			{
				// Keys added through this view start with a null value, meaning not loaded.
				m_list.Insert(index, new KeyValuePair(value, null));
			}

			void IList.Remove(object value)
			{
				throw new NotSupportedException("Cannot call Remove through this class");
			}

			bool IList.Contains(object value)
			{
				foreach (KeyValuePair entry in m_list)
				{
					if (entry.Key.Equals(value))
					{
						return true;
					}
				}

				return false;
			}

			public void  Clear()
			{
				m_list.Clear();
			}

			int IList.IndexOf(object value)
			{
				// The counter starts at -1 because it is incremented before each comparison.
				var index = -1;
				foreach (KeyValuePair entry in m_list)
				{
					index ++;
					if (entry.Key.Equals(value))
					{
						return index;
					}
				}

				return -1;
			}

			int IList.Add(object value)
			{
				return m_list.Add(new KeyValuePair(value, null));
			}

			public bool IsFixedSize
			{
				get { return false; }
			}

			public bool IsSynchronized
			{
				[DebuggerStepThrough]
				get { return m_list.IsSynchronized; }
			}

			public int Count
			{
				[DebuggerStepThrough]
				get { return m_list.Count; }
			}

			public void CopyTo(Array array, int index)
			{
				throw new InvalidOperationException("You cannot call CopyTo on a KeyCollection");
			}

			public object SyncRoot
			{
				[DebuggerStepThrough]
				get { return m_list.SyncRoot; }
			}

			public IEnumerator GetEnumerator()
			{
				return new KeysEnumerator(m_list);
			}

			private sealed class KeysEnumerator : IEnumerator
			{
				private int m_index = -1;
				private KeyValuePairList m_list;

				internal KeysEnumerator(KeyValuePairList list)
				{
					m_list = list;
				}

				public void Reset()
				{
					m_index = -1;
				}

				public object Current
				{
					get { return m_list[m_index].Key; }
				}

				public bool MoveNext()
				{
					// The enumerator is not checked against changes, so modifying the list while
					// enumerating shifts what Current returns.
					return (++m_index < m_list.Count);
				}
			}
		}

		/// <summary>
		/// Not all values are loaded at all times, therefore, this list might return null elements indices where elements are yet to be loaded
		/// </summary>
		public IEnumerable Values
		{
			// Each call returns a new view over the live list, and unloaded entries show up as
			// nulls.
			get { return new ValueCollection(this); }
		}

		private class ValueCollection : IEnumerable
		{
			private KeyValuePairList m_list;

			internal ValueCollection(KeyValuePairList list)
			{
				m_list = list;
			}

			public IEnumerator GetEnumerator()
			{
				return new ValueEnumerator(m_list);
			}

			private class ValueEnumerator : IEnumerator
			{
				private int m_index = -1;
				private KeyValuePairList m_list;

				internal ValueEnumerator(KeyValuePairList list)
				{
					m_list = list;
				}

				public void Reset()
				{
					m_index = -1;
				}

				public object Current
				{
					[DebuggerStepThrough]
					get { return m_list[m_index].Value; }
				}

				public bool MoveNext()
				{
					return (++m_index < m_list.Count);
				}
			}
		}

		/// <summary>
		/// Returns only values that are non-null.  This allows lazy loading as some values are neither yet loaded, nor needed
		/// </summary>
		public ICollection NonNullValues
		{
			get { return new NonNullValueCollection(this); }
		}

		private class NonNullValueCollection : ICollection
		{
			private KeyValuePairList m_list;

			internal NonNullValueCollection(KeyValuePairList list)
			{
				m_list = list;
			}

			public void CopyTo(System.Array array, int startIndex)
			{
				// Works for any array type that can hold KeyValuePair elements, such as object[].
				for (var i = 0; i < m_list.Count; i++)
				{
					if (m_list[i].Value != null)
					{
						array.SetValue(m_list[i], startIndex++);
					}
				}
			}

			public void CopyTo(KeyValuePair[] array, int startIndex)
			{
				for (var i = 0; i < m_list.Count; i++)
				{
					if (m_list[i].Value != null)
					{
						// Only loaded entries are copied, packed together from startIndex; the
						// array needs at least Count slots, which is not the same as the list's
						// Count.
						array.SetValue(m_list[i], startIndex++);
					}
				}
			}

			public int Count
			{
				get
				{
					// Count is recomputed on every call by scanning the whole list.
					var count = 0;

					for (var i = 0; i < m_list.Count; i++)
					{
						if (m_list[i].Value != null)
						{
							count++;
						}
					}

					return count;
				}
			}

			public bool IsSynchronized
			{
				get { return m_list.IsSynchronized; }
			}

			public object SyncRoot
			{
				get { return m_list.SyncRoot; }
			}

			public IEnumerator GetEnumerator()
			{
				return new NonNullValueEnumerator(m_list);
			}

			private class NonNullValueEnumerator : IEnumerator
			{
				private int m_index = -1;
				private KeyValuePairList m_list;

				internal NonNullValueEnumerator(KeyValuePairList list)
				{
					m_list = list;
				}

				#region IEnumerator Members

				public bool MoveNext()
				{
					if ( ++m_index < m_list.Count )
					{
						// Entries that are not loaded are skipped, so MoveNext lands only on
						// non-null values or runs past the end.
						while (m_index < m_list.Count && m_list[m_index].Value == null)
						{
							m_index++;
						}

						return (m_index < m_list.Count && m_list[m_index].Value != null);
					}

					return false;
				}

				public object Current
				{
					[DebuggerStepThrough]
					get
					{
						// Past the end Current returns null rather than throwing.
						if (m_index >= m_list.Count)
						{
							return null;
						}

						return m_list[m_index].Value;
					}
				}

				public void Reset()
				{
					m_index = -1;
				}
				#endregion
			}
		}

		/// <summary>
		/// The collection is synchronized under a SyncRoot object.
		/// Consumers wanting to use their own sync object should do so and not
		/// rely on this property
		/// </summary>
		public virtual bool IsSynchronized
		{
			get { return InnerList.IsSynchronized; }
		}

		/// <summary>
		/// provided for thread synchronization purposes only.
		/// </summary>
		public virtual object SyncRoot
		{
			get { return InnerList.SyncRoot; }
		}

		/// <summary>
		/// Access the <code>KeyValuePair</code> at a specific index
		/// </summary>
		public virtual KeyValuePair this[int index]
		{
			get
			{
				RangeCheck(this, index);
				
				return (KeyValuePair)List[index];
			}
			set
			{
				RangeCheck(this, index);

				List[index] = value;
			}
		}

		/// <summary>
		/// Event handler fired when the list is changed.
		/// </summary>
		public event KeyValuePairListEventHandler ListChanged
		{
			add
			{
				// CombineUnique keeps a handler from being added twice, so a duplicate
				// subscription does not cause double notification.
				m_listChangedHandler = SafeDelegate.CombineUnique( m_listChangedHandler, value );
			}
			remove
			{
				m_listChangedHandler = SafeDelegate.Remove( m_listChangedHandler, value );			
			}
		}

		/// <summary>
		/// Invoke an event of the given list change type
		/// </summary>
		protected void OnListChanged(KeyValuePairListChangedType type, int index, object newValue, object oldValue)
		{
			// The handler is copied locally so that a concurrent unsubscribe cannot make it null
			// between the check and the invoke.
			SafeDelegate localHandler = m_listChangedHandler;
			if (localHandler != null)
			{
				// The casts require the values to be KeyValuePair or null, and CollectionBase only
				// passes the objects stored in this list.
				localHandler.InvokeSafe(this, new KeyValuePairListChangedEventArgs( type, index, (KeyValuePair)newValue, (KeyValuePair)oldValue ));
			}
		}

		/// <summary>
		/// This callback is invoked after the collection is cleared.
		/// </summary>
		protected override void OnClearComplete()
		{
			base.OnClearComplete();

			OnListChanged(KeyValuePairListChangedType.Cleared, -1, null, null);
		}

		/// <summary>
		/// This callback is invoked after the item has been added to the collection
		/// </summary>
		/// <param name="index">the index of the item inserted</param>
		/// <param name="value">the KeyValuePair inserted</param>
		protected override void OnInsertComplete(int index, object value)
		{
			base.OnInsertComplete(index, value);

			OnListChanged(KeyValuePairListChangedType.Inserted, index, value, null);
		}

		/// <summary>
		/// This callback is invoked after the item has been removed from the collection
		/// </summary>
		/// <param name="index">the index of the item removed</param>
		/// <param name="value">the KeyValuePair removed</param>
		protected override void OnRemoveComplete(int index, object value)
		{
			base.OnRemoveComplete(index, value);

			OnListChanged(KeyValuePairListChangedType.Removed, index, value, null);
		}

		/// <summary>
		/// This callback is invoked after the item has been set.
		/// </summary>
		/// <param name="index">the index of the item set</param>
		/// <param name="newValue">the new KeyValuePair</param>
		/// <param name="oldValue">the old KeyValuePair</param>
		protected override void OnSetComplete(int index, object oldValue, object newValue)
		{
			base.OnSetComplete(index, oldValue, newValue);

			OnListChanged(KeyValuePairListChangedType.Set, index, newValue, oldValue);
		}

		/// <summary>
		/// Raises an exception if the current value passed is out of range 
		/// </summary>
		protected static void RangeCheck(IList list, int index)
		{
			// Zero is a valid index; the check rejects negatives and anything at or past Count.
			if (index < 0 || index >= list.Count)
			{
				throw new ArgumentOutOfRangeException("index", index, "Index must be greater than zero and less than the size of the List");
			}
		}
	}		// KeyValuePairList

	/// <summary>
	/// SyncKeyValuePairList is a thread-safe implementation of KeyValuePairList.  It locks at every action of the list.
	/// </summary>
	[Serializable]
	public class SyncKeyValuePairList : KeyValuePairList
	{
		public SyncKeyValuePairList()
		{
		}

		public SyncKeyValuePairList(int capacity) : base(capacity)
		{
		}

		/// <inheritdoc/>
		public override int Add(KeyValuePair entry)
		{
			// Every override locks the same SyncRoot as the base list, so callers who lock
			// SyncRoot themselves are serialized with these calls.
			lock( this.SyncRoot )
			{
				return base.Add(entry);
			}
		}

		/// <inheritdoc/>
		public override int IndexOf(KeyValuePair entry)
		{
			lock( this.SyncRoot )
			{
				return base.IndexOf(entry);
			}
		}

		/// <inheritdoc/>
		public override bool Contains(KeyValuePair entry)
		{
			lock( this.SyncRoot )
			{
				return base.Contains(entry);
			}
		}

		/// <inheritdoc/>
		public override int IndexOfKey(object key)
		{
			lock( this.SyncRoot )
			{
				return base.IndexOfKey(key);
			}
		}

		/// <inheritdoc/>
		public override void Remove(int index)
		{
			lock( this.SyncRoot )
			{
				// This calls CollectionBase.RemoveAt under the lock, which raises the Removed
				// event while the lock is still held.
				RangeCheck(this, index);
				this.RemoveAt(index);
			}
		}

		/// <inheritdoc/>
		public override void Insert(int index, KeyValuePair entry)
		{
			lock( this.SyncRoot )
			{
				base.Insert(index, entry);
			}
		}

		/// <inheritdoc/>
		public override bool IsSynchronized
		{
			[DebuggerStepThrough]
			get { return true; }
		}

		/// <inheritdoc/>
		public override KeyValuePair this[int index]
		{
			get 
			{
				lock( this.SyncRoot )
				{
					RangeCheck(this, index);

					return base[index];
				}
			}
			set
			{
				lock( this.SyncRoot )
				{
					RangeCheck(this, index);

					base[index] = value;
				}
			}
		}

		/// <inheritdoc/>
		public override void CopyTo(KeyValuePair[] array, int index)
		{
			lock( this.SyncRoot )
			{
				base.CopyTo(array, index);
			}
		}
	}

	public class KeyValuePairListChangedEventArgs : EventArgs
	{
		public KeyValuePairListChangedEventArgs( KeyValuePairListChangedType type, int index, KeyValuePair value, KeyValuePair oldValue )
		{
			m_type	= type;
			m_index = index;
			m_newValue	= value;
			m_oldValue	= oldValue;
		}

		private readonly KeyValuePairListChangedType	m_type;
		private readonly int		m_index;
		private readonly KeyValuePair		m_newValue;
		private readonly KeyValuePair		m_oldValue;

		public KeyValuePairListChangedType Type
		{
			[DebuggerStepThrough]
			get { return m_type; }
		}

		public int Index
		{
			[DebuggerStepThrough]
			get { return m_index; }
		}

		public KeyValuePair NewValue
		{
			[DebuggerStepThrough]
			get { return m_newValue; }
		}

		public KeyValuePair OldValue
		{
			[DebuggerStepThrough]
			get { return m_oldValue; }
		}
	}
}
