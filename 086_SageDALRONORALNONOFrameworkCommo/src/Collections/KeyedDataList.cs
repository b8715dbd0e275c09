namespace Sage.DALRONO.RALNONO.Framework.Common.Collections
{
	using System;
	using System.Diagnostics;
	using System.Collections;
	using System.ComponentModel;

	/// <summary>
	/// KeyedDataList implements a list that is aware of the keys associated with its values.
	/// KeyedDataLists work with data sources that return keys, and naturally supports batching-related tasks such as when keys are already loaded and you want to directly look up a value.
	/// </summary>
	[Serializable]
	public abstract class KeyedDataList : DataList, IKeyedDataList
	{
		// Maps KeyedDataQueue Keys to indexes in the Data queue
		private IDictionary m_dataMap;

		/// <summary>
		/// Parameterless constructor leaves the data source unset, so anything that builds the data
		/// map before a source is assigned would fail on the async-fetch check.
		/// </summary>
		protected KeyedDataList()
		{}

		/// <summary>
		/// Constructor used when creating a client-side instance of <see cref="DataList"/>.  Key/Value
		/// pairs are retrieved from the data source and values are lazily loaded.
		/// </summary>
		/// <param name="ds">
		/// A <see cref="ICollectionDataSource"/> which will be used to retrieve the Entity values.
		/// </param>
		protected KeyedDataList(ICollectionDataSource ds) : base(ds)
		{
			// The data source is kept here as well as in the base, because CreateDataMap and the
			// single-key Refresh read it directly.
			m_dataSource = ds;
		}

		/// <inheritdoc/>
		object IKeyedDataList.ReadItem(object key)
		{
			// A missing key yields null rather than an exception, so a null return cannot tell an
			// absent key from a present key whose value is not loaded yet.
			var index = KeyedDataListInterface.IndexOfKey(key);

			if (index != -1)
			{
				return ((IList)this)[ index ];
			}

			return null;
		}

		/// <inheritdoc/>
		void IKeyedDataList.SetItem(object key, object value)
		{
			if (!AllowEdit)
			{
				throw new NotSupportedException("You may not alter the contents of this list");
			}

			// An existing key has its value replaced in place; an unknown key is appended at the
			// end through the list interface, which reaches OnAddData and so indexes the new key.
			var index = KeyedDataListInterface.IndexOfKey(key);

			if (index != -1)
			{
				Data[index].Value = value;
			}
			else
			{
				// If the item doesn't exist, just add it

				ListInterface.Add( new KeyValuePair(key, value) );
			}
		}

		/// <inheritdoc/>
		void IKeyedDataList.RemoveByKey(object key)
		{
			if (!AllowRemove)
			{
				throw new NotSupportedException("This collection does not support removals");
			}

			// Looking up a missing key in the data map gives null rather than an exception, which
			// is what lets this method return quietly.
			var rawIndex = DataMap[key];

			// removal failure is okay, (or normal), given that the caller returns a Boolean

			if (rawIndex == null)
			{
				return;
			}

			var index = (int)rawIndex;

			// RemoveAt reaches OnRemoveData, which shifts the indexes of every later key down by
			// one.
			RemoveAt(index);

			Log.DebugFormat(LogFile.LogCategory.Collections, "RemoveByKey, key: {0}, index: {1}", key, index.ToString());
		}

		/// <summary>
		/// Shortcut for the KeyedDataList interface of this object
		/// </summary>
		protected IKeyedDataList KeyedDataListInterface
		{
			[DebuggerStepThrough]
			get { return this; }
		}

		/// <summary>
		/// Retrieves the key/index data map used to store index references by key
		/// </summary>
		protected IDictionary DataMap
		{
			get
			{
				// The map is built lazily, so Sort, AddRange, RemoveRange, Clear and
				// DetachFromData only need to null it for it to be rebuilt from Data on the next
				// access.
				if (m_dataMap == null)
				{
					CreateDataMap(Data.Count);

					// build key/index map
					for (var i = 0; i < Data.Count; i++)	// DataMap is maintained in the same order as Data
					{
						// If a key appears twice the later index wins, so the map only stays
						// correct while keys are unique.
						m_dataMap[ Data[i].Key ] = i;
					}
				}

				return m_dataMap;
			}
		}

		/// <inheritdoc/>
		object IKeyedDataList.this[object key]
		{
			get
			{
				return KeyedDataListInterface.ReadItem(key);
			}
			set
			{
				KeyedDataListInterface.SetItem(key, value);
			}
		}

		/// <inheritdoc/>
		bool IKeyedDataList.ContainsKey(object key)
		{
			return DataMap.Contains(key);
		}

		/// <summary>
		/// Quickly assign the newOldList's members to 'this' list.  		
		/// </summary>
		/// <param name="oldList"></param>
		public override void CopyFrom(DataList oldList)
		{
			// The cast throws InvalidCastException when the old list is not a KeyedDataList.
			var oldKeyedList = (KeyedDataList)oldList;

			// The map is created before the base copy so that notifications raised while copying
			// can write into it.
			CreateDataMap(oldList.Count);

			base.CopyFrom(oldList);

			if (oldKeyedList.m_dataMap != null)
			{
				foreach (var key in oldKeyedList.m_dataMap.Keys)
				{
					var oldIndex = (int)oldKeyedList.m_dataMap[key];
					// Indexes are copied as they are, which is only right if the base copy keeps
					// the entries in the same order.
					m_dataMap[key] = oldIndex;
				}
			}
		}

		/// <summary>
		/// Allocates the necessary DataMap object
		/// </summary>
		/// <param name="count">The initial capacity of the DataMap</param>
		private void CreateDataMap(int count)
		{
			// use thread-safe data-map only in async fetch scenario
			if( m_dataSource.SupportsAsyncFetch )
			{
				// create a new synchronized hashtable
				m_dataMap = Hashtable.Synchronized( new Hashtable( count ) );
			}
			else
			{
				// use HybridDictionary that is efficient when the number of elements is less than 10 elements 
				// and still performs well with a large number of elements
				m_dataMap = new System.Collections.Specialized.HybridDictionary( count );
			}
		}

		/// <summary>
		/// Get the index of the key in the collection, or -1 if the key is not found
		/// </summary>
		/// <param name="key"></param>
		int IKeyedDataList.IndexOfKey( object key )
		{
			object index = DataMap[ key ];
			return ( index != null ? (int)index : -1 );	
		}

		/// <inheritdoc/>
		public bool ContainsKey(object key)
		{
			return -1 != KeyedDataListInterface.IndexOfKey(key);
		}

		/// <summary>
		/// This is called after a new key/data pair has been inserted into the collection.
		/// </summary>
		/// <param name="index"></param>
		/// <param name="key"></param>
		/// <param name="data"></param>
		protected override void OnAddData(int index, object key, object data)
		{
			base.OnAddData(index, key, data);

			// update DataMap
			Log.DebugFormat(LogFile.LogCategory.Collections, "Keying key {0} to index {1}", key, index.ToString());

			// An insert at index shifts every later entry up by one, so all keys from index to the
			// end are renumbered. For example, inserting at 2 into a list of 5 rewrites the keys
			// now at 2 through 5.
			for (var i = index; i < Data.Count; i++)	// DataMap is maintained in the same order as Data
			{
				DataMap[ Data[i].Key ] = i ;
			}
		}

		/// <summary>
		/// This is called after a keyed entry has been written to a specific index with a non-null key and data
		/// </summary>
		/// <param name="index"></param>
		/// <param name="key"></param>
		/// <param name="data"></param>
		protected override void OnWriteData(int index, object key, object data)
		{
			base.OnWriteData(index, key, data);

			// update DataMap
			Log.DebugFormat(LogFile.LogCategory.Collections, "Keying key {0} to index {1}", key, index.ToString());

			// The key is mapped without removing any earlier key that pointed at this index, so
			// overwriting with a different key leaves the old key mapped to the same slot.
			DataMap[ key ] = index ;
		}

		/// <summary>
		/// This is called after the data list is cleared (all elements removed)
		/// </summary>
		protected override void OnClear()
		{
			base.OnClear();

			DataMap.Clear();
		}

		/// <inheritdoc/>
		protected override void DetachFromData()
		{
			base.DetachFromData();

			// The map is dropped together with the data so that it cannot point into entries that
			// are no longer held.
			m_dataMap = null;
		}

		/// <inheritdoc/>
		protected override void OnRemoveData(int index, object key, object data)
		{
			base.OnRemoveData(index, key, data);

			Log.DebugFormat(LogFile.LogCategory.Collections, "Removing key {0}, index {1}", key, index.ToString());

			// remove key from data map
			DataMap.Remove( key );

			// Decrement keys of all subsequent entities.  The memory map's index is kept in the same order as its list, so we can assume there is an ordering
			for (var i = index; i < Data.Count; i++)
			{
				// Change all other values indexes by 1
				DataMap[ Data[i].Key ] = i ;
			}
		}

		/// <summary>
		/// Refresh an item by refreshing key collection and entity collection
		/// </summary>
		/// <returns></returns>
		public virtual int Refresh()
		{
			return SortAndFilter(Filter);
		}

		/// <summary>
		/// Refresh a single item by clearing its cached value and refetching it, either from the source KeyedDataList
		/// or from the data source
		/// </summary>
		public virtual void Refresh(object key)
		{
			var dataKeyedList = DataSource as KeyedDataList;
			if (dataKeyedList != null)
			{
				// In the case where this DataList obtains keys and items directly from another DataList, there's no need to refetch
				dataKeyedList.Refresh(key);
			}

			var rawIndex = DataMap[key];

			if (rawIndex == null)
			{
				return;
			}

			var index = (int)rawIndex;

			// The value is cleared first, so if the data source returns nothing the entry stays
			// unloaded instead of keeping stale data.
			Data[index].Value = null;	// remove its value from current collection

			if (dataKeyedList == null)
			{
				var keys = new ArrayList(1);
				keys.Add(key);

				foreach (var entity in m_dataSource.GetDataRange(keys))
				{
					Data[index].Value = TransformToStoredData(entity);
					// Only one key was requested, so only the first returned entity is used.
					break;	// Single item collection
				}
			}
			else
			{
				// The same index is used in the source list, which assumes both lists keep their
				// entries in the same order.
				Data[index].Value = TransformToStoredData(dataKeyedList.Data[index].Value);
			}
		}

		/// <summary>
		/// Refresh key collection, and prepare for reload of entity collection.
		/// Key collection data source determines what keys to load
		/// </summary>
		/// <param name="filter">filters to apply</param>
		public virtual int SortAndFilter(EntityFilter filter)
		{
			if (filter != null)
			{
				Log.InfoFormat(LogFile.LogCategory.Collections, "Sorting {0} collection using filter: {1}", GetType().Name, filter.ToString());
			}

			Filter = filter;

			// Save original values in case there's a problem
			var savedOldMap = m_dataMap;
			// Both the old map and the old data are kept so that cached values can be reused for
			// keys that survive the reload.
			var savedOldData = Data;

			// Notifications are suppressed during the rebuild; one Reset is raised at the end
			// instead of one event per added entry.
			m_suspendNotification = true;
			m_loadingDataDirectly = true;

			try
			{
				// After DetachFromData, m_dataMap is null, so DataMap below builds a fresh map and
				// does not touch savedOldMap.
				DetachFromData();

				var dataKeyedList = DataSource as KeyedDataList;
				if (dataKeyedList != null)
				{
					dataKeyedList.SortAndFilter(filter);

					// Directly set from data list - KeyedDataList directly given data from another KeyedDataList
					foreach (KeyValuePair entryMemory in dataKeyedList.Data)
					{
						KeyValuePair entry = null;

						int index;
						// A cached entry is reused only if the source already holds a loaded
						// value; an unloaded source entry gives a fresh empty entry.
						if (null != entryMemory.Value && null != savedOldMap && savedOldMap.Contains( entryMemory.Key ))
						{
							index = (int)savedOldMap[entryMemory.Key];
							entry = savedOldData[index];
						}
						else
						{
							entry = new KeyValuePair(entryMemory.Key, null);
						}

						index = Data.Add(entry);
						DataMap[entry.Key] = index;
					}

					// The subclass must not modify the contents of Keys or its data, so we need not worry about checking for modified
					// entities
				}
				else
				{
					// Each element from the source carries the key in Key and, when known, a
					// Revision in Value, which decides whether a cached value is still current.
					var keyValues = DataSource.LoadKeysAndRevisions(filter);

					foreach (KeyValuePair keyValueMemory in keyValues)
					{
						var entry = new KeyValuePair(keyValueMemory.Key, null);
						var index = -1;

						if (null != savedOldMap)
						{
							if (savedOldMap.Contains(keyValueMemory.Key))
							{
								index = (int)savedOldMap[keyValueMemory.Key];
							}
						}

						if (index != -1)
						{
							// If the revision date of the cached value is the same for an item as what the key list says its revision date is, then
							// the cached value is still valid.
							//
							var oldEntry = savedOldData[index];

							if (oldEntry.Value != null)
							{
								// With no revision from the source the cached value is kept as it
								// is; with a revision it is kept only if the revisions are equal,
								// otherwise it stays null and is fetched again later.
								if (keyValueMemory.Value != null)
								{
									var oldEntryRevision = DataSource.GetRevision(oldEntry.Value);
									var entryRevision = (Revision)keyValueMemory.Value;

									if (oldEntryRevision.Equals(entryRevision))
									{
										entry.Value = oldEntry.Value;
									}
								}
								else
								{
									entry.Value = oldEntry.Value;
								}
							}
						}

						index = Data.Add(entry);
						DataMap[entry.Key] = index;
					}
				}
			}
			finally
			{
				// This runs in finally so that a failing data source does not leave notifications
				// suppressed.
				m_loadingDataDirectly = false;
				m_suspendNotification = false;
			}

			if (savedOldMap != null)
			{
				// Destroy original objects
				savedOldMap.Clear();
			}

			// The old structures are cleared only after the new data is built, because cached
			// values were being read from them until then.
			savedOldData.Clear();

			OnListChanged(new ListChangedEventArgs(ListChangedType.Reset, -1));

			return Count;
		}

		/// <summary>
		/// Sets the entire list to null, not just the individual values in it.  Specify false to reuse the existing KeyMap table.
		/// </summary>
		/// <param name="forceKeyReload"></param>
		public override void Clear(bool forceKeyReload)
		{
			base.Clear(forceKeyReload);

			// Key list must also be cleared
			m_dataMap = null;
		}

		/// <inheritdoc/>
		public override void Sort(IComparer comparer)
		{
			base.Sort(comparer);

			var dataKeyedList = DataSource as KeyedDataList;
			if (dataKeyedList != null)
			{
				// Notify data source of sorting order in order to preserve KeyedDataList keys' order
				dataKeyedList.Sort(new SortByLocalKeyOrder(Data));
			}

			// Sorting moves entries, so every stored index is stale and the map has to be rebuilt
			// on the next use.
			m_dataMap = null;
		}

		/// <inheritdoc/>
		public override void RemoveRange(int index, int count)
		{
			base.RemoveRange(index, count);
			m_dataMap = null;
		}

		/// <inheritdoc/>
		public override void AddRange(IEnumerable collection)
		{
			base.AddRange(collection);
			m_dataMap = null;
		}

		/// <summary>
		/// Used by derived class if they need to reset a key.  Updates all key maps appropriately
		/// </summary>
		/// <param name="index"></param>
		/// <param name="newKey"></param>
		protected virtual void RefreshKeyInData(int index, object newKey)
		{
			var dataKeyedList = DataSource as KeyedDataList;
			if (dataKeyedList != null)
			{
				// If we're using another KeyedDataList as a source, then tell it to update, too
				dataKeyedList.RefreshKeyInData(index, newKey);
			}

			// If data collection is loaded
			if (index >= Data.Count)
			{
				throw new InvalidOperationException("The number of elements in EntityList is not the same as the number of items in EntityDHOList.");
			}

			var oldEntry = Data[index];

			// The key can only be replaced on a loaded entry, because the new entry carries the
			// old value across.
			if (oldEntry.Value == null)
			{
				throw new InvalidOperationException("RefreshKeyInData method shouldn't be called when list is not fully loaded");
			}

			// Equals is called on newKey, so a null newKey throws NullReferenceException.
			if (!newKey.Equals(oldEntry.Key))
			{
				// First, remove entity at original position
				if (DataMap.Contains(oldEntry.Key))
				{
					DataMap.Remove(oldEntry.Key);	
				}

				// Second, add entity at new position
				DataMap.Add(newKey, index);
				Data[index] = new KeyValuePair(newKey, oldEntry.Value);
			}
		}

		/// <summary>
		/// Comparer forces key/value list to sort in order of keys
		/// </summary>
		internal class SortByLocalKeyOrder : System.Collections.Generic.Comparer<KeyValuePair>
		{
			private KeyValuePairList m_sortedKeys;

			public SortByLocalKeyOrder(KeyValuePairList sortedKeys)
			{
				m_sortedKeys = sortedKeys;
			}

			/// <summary>
			/// Compares two key/value pairs.  Similar to String.Compare, it returns the following:
			/// + => x > y
			/// 0 => x == y
			/// - => x < y 
			/// </summary>
			/// <param name="x"></param>
			/// <param name="y"></param>
			public override int Compare(KeyValuePair x, KeyValuePair y)
			{
				// Key equality here is by reference, so boxed value-type keys that are equal but
				// distinct fall through to the index comparison.
				if (((object)x == (object)y) || (x.Key == y.Key))
				{
					return 0;
				}

				if (x == null && y != null)
				{
					return 1;
				}

				if (x != null && y == null)
				{
					return -1;
				}

				// Entries sort by their key's position in the given list; a key missing from it
				// gets -1 and sorts first.
				return m_sortedKeys.IndexOfKey(x.Key) - m_sortedKeys.IndexOfKey(y.Key);
			}
		}	// SortByLocalKeyOrder
	}
}
