/*
 * Presents keys fetched from an ICollectionDataSource as a bindable, lazily loaded list. The Data
 * getter builds a KeyValuePairList holding entity keys with empty values, and the IList indexer
 * (ResolveAndGetValue) fills in values on demand: one key at a time, or a page at a time through
 * GetPage, GetPageKeys, LoadData and WriteDataRange. When the data source supports async fetch,
 * reading past the middle of a page while scrolling starts a background load of the adjacent page.
 * m_asyncResult, m_aSyncHandler and m_asyncState track that single in-flight fetch, and the
 * mutating methods call WaitOnAsyncFetch first. Pair-list changes become
 * OnAddData/OnRemoveData/OnWriteData/OnClear hooks and then ListChanged events, unless BeginInit
 * or Reset has suspended notification.
 */
using System;
using System.Collections;
using System.Diagnostics;
using System.ComponentModel;
using System.Collections.Generic;
using System.Reflection;
using Sage.DALRONO.RALNONO.Framework.DataTypes;


namespace Sage.DALRONO.RALNONO.Framework.Common.Collections
{
	/// <summary>
	/// Provides a base class for tying an IList based object model to a peristence model - this forms
    /// the primary mechanism for enforcing separation between database code and database usage.
	/// </summary>
	/// <remarks>
	/// <para>GOTCHA: Using the DataSource property to set the data source does NOT set the Filter - this is accepted expected
	/// behavior for ICollectionDataSource. Explicitly set the Filter property.</para>
	/// <para>Additionally, calling an overload of Load with no argument results in the collection using the Filter property of
	/// its DataSource. Call an overload of Load with an argument override this behavior.</para>
	/// </remarks>
	[Serializable]
	public abstract class DataList : IBasicList, System.Collections.IList, ICloneable, IBindingList, IEnumerable,
		ISupportInitialize, ITypedList
	{
		#region class DataListEnumerator

		/// <summary>
		/// Walks the owning list by position through its IList indexer, so each step resolves the
		/// value and may fetch it, and it skips positions whose value comes back null. The item
		/// count is fixed when the enumerator is built, so entries added later are not visited.
		/// </summary>
		protected class DataListEnumerator : System.Collections.IEnumerator
		{
			#region member variables

			private int m_itemCount;
			private System.Collections.IList m_collection;
			private object m_current;
			/// <summary>
			/// -1 places the cursor before the first item; MoveNext pre-increments, so its first
			/// call reads index 0.
			/// </summary>
			private int m_index = -1;

			#endregion

			#region constructors

			protected internal DataListEnumerator(DataList collection, int count)
			{
				m_collection = collection;
				m_itemCount = count;
			}

			#endregion

			#region IEnumerator Members

			public void Reset()
			{
				m_index = -1;
			}

			public object Current
			{
				get
				{
					return m_current;
				}
			}

			public virtual bool MoveNext()
			{
				bool result;
				// Advances until a non-null value is found or the snapshot count is reached; with
				// a count of 3 and a null at index 1, successive calls yield indexes 0 and 2 and
				// then false.
				while ((result = (++m_index < m_itemCount)))
				{
					m_current = m_collection[m_index];
					if (m_current != null)
						break;
				}

				return result && (m_current != null);
			}

			#endregion
		}

		#endregion

		#region enums

		/// <summary>
		/// Derived by the LastIndex setter from consecutive reads; only Forwards and Backwards let
		/// PageLoadThresholdReached and AsyncLoadNextPage start a prefetch.
		/// </summary>
		public enum ScrollDirection
		{
			Undetermined = 0,
			Backwards,
			Forwards
		}

		#endregion

		#region consts

		/// <summary>
		/// Passed to OnTestEvent, whose calls are kept only in builds that define UNIT_TESTS.
		/// </summary>
		public enum TestEventKind
		{
			None = 0,
			PageLoadRequested,
			ItemLoadRequested,
			AsyncPageLoadRequested,
			AsyncPageLoaded,
			AsyncPageLoadAborted,
			AsyncPageLoadRedundant,
			SyncPageLoadWaiting,
		}

		#endregion

		#region delegates

		/// <summary>
		/// Matches AsyncLoadPageData, which AsyncGetPage runs through the delegate's BeginInvoke so
		/// a page is fetched off the calling thread.
		/// </summary>
		internal delegate void AsyncGetPageHandler(KeyValuePairList keys);

		#endregion

		#region logger

		private static ZenvatoLogFile S_Log;

		#endregion

		#region member variables

		/// <summary>
		/// Maps each DataList subclass type to the item type named by its
		/// BindableEntityListAttribute; filled by CacheDescriptors and shared by all instances.
		/// </summary>
		private static Hashtable s_ListDescriptorCache = new Hashtable();
		/// <summary>
		/// Maps item types to their TypeDescriptor property collections; read by GetItemProperties
		/// and GetDescriptorForPropertyName.
		/// </summary>
		private static Hashtable s_ItemDescriptorCache = new Hashtable();
		private static int s_DefaultPageSize = 20;
		/// <summary>
		/// Null until IsInDesignMode first runs; after that it holds the cached answer for the
		/// whole process.
		/// </summary>
		private static bool? m_isInDesignMode;
		protected ICollectionDataSource m_dataSource;
		/// <summary>
		/// Position-ordered pairs of entity key and loaded object; a null Value means the object
		/// has not been fetched yet.
		/// </summary>
		private KeyValuePairList m_data;
		[NonSerialized]
		protected int m_lastIndex = -1;
		[NonSerialized]
		protected ScrollDirection m_scrollDirection;
		[NonSerialized]
		protected bool m_loadingDataDirectly;
		[NonSerialized]
		protected EntityFilter m_filter;
		[NonSerialized]
		private IAsyncResult m_asyncResult;
		[NonSerialized]
		private AsyncFetchResult m_asyncState;
		/// <summary>
		/// Non-null from AsyncGetPage until AsyncFetchCallback, which keeps ResolveAndGetValue from
		/// starting a second prefetch meanwhile.
		/// </summary>
		[NonSerialized]
		private AsyncGetPageHandler m_aSyncHandler;
		[NonSerialized]
		protected bool m_suspendNotification = false;
		private Type m_itemType;
		// Is Page managment enabled on this list?
		protected bool m_wantsPages;
		/// <summary>
		/// This property provides the number of entities in a page.
		/// </summary>
		protected int m_pageSize;
		// You may not alter the data in this list.
		protected bool m_readOnly;
		// You may add new items to this list
		protected bool m_allowAddNew;
		// You may remove items from this list.
		protected bool m_allowRemove;
		// You may change the contents of items in this list.
		protected bool m_allowEdit;
		protected string m_listName;
		protected KeyValuePairList m_bindableProperties;
		/// <summary>
		/// Key count from CountKeys, used by Count only when no data is loaded and
		/// RetrieveKeysForCount is false. The Filter setter, the RetrieveKeysForCount setter and
		/// Clear reset it to null, so the next Count asks again.
		/// </summary>
		protected int? m_cachedKeyCount;
		/// <summary>
		/// True makes Count load every key; false lets Count use a single CountKeys call instead.
		/// </summary>
		protected bool m_retrieveKeysForCount = true;

		#endregion

		#region public delegates and events

		private ListChangedEventHandler m_ListChanged;

		#endregion

        #region static

        protected static int StaticDefaultPageSize
        {
            get { return DataList.s_DefaultPageSize; }
        }

        #endregion

        #region ClassLogger

        protected static ZenvatoLogFile ClassLogger
        {
            [DebuggerStepThrough]
            get
            {
                // Created on the first read and reused for every later read.
                if (S_Log == null)
                {
                    S_Log = new ZenvatoLogFile(typeof(DataList));
                }
                return S_Log;
            }
        }
        #endregion

        #region constructors

        protected DataList()
		{
			// Paging, add, remove and edit start enabled; m_pageSize stays 0, so PageSize falls
			// back to DefaultPageSize on first read.
			m_wantsPages = true;
			m_allowAddNew = true;
			m_allowRemove = true;
			m_allowEdit = true;
        }

        protected DataList(ICollectionDataSource cds)
            : this()
        {
            m_dataSource = cds;
        }

		protected DataList(ICollectionDataSource cds, EntityFilter filter) : this(cds)
		{
			// Set through the property, so when the data source is another DataList the filter is
			// stored on that inner list.
			this.Filter = filter;
		}

        // Gets a value indicating whether or not this DataList (not its DataSource) has any loaded data.
        public Boolean HasAnyDataBeenLoaded
        {
            get
            {
                // Reading Data, Count with RetrieveKeysForCount on, SyncRoot or LoadedValues
                // creates the list and turns this true.
                return m_data != null;
            }
        }

        #endregion

		#region locals

		/// <summary>
		/// Helper function that performs lazy initialization
		/// and wire up of the internal KeyValuePairList object.
		/// </summary>
		protected KeyValuePairList Data
		{
			get
			{
				// The first access builds the list and subscribes the change handler, then fills
				// it with keys only (values stay null) by calling LoadKeys with the current
				// Filter. Outside design mode and direct loading, this requires a non-null data
				// source.
				if (m_data == null)
				{
					CreateDataArray();

					m_data.ListChanged += new KeyValuePairList.KeyValuePairListEventHandler(m_data_ListChanged);

					if (!IsInDesignMode && !m_loadingDataDirectly)
						m_dataSource.LoadKeys(m_data.Keys, Filter);
				}

				return m_data;
			}
		}

		protected static bool IsInDesignMode
		{
			get
			{
				// The process executable path is checked once; the answer is cached in the static
				// nullable for every instance.
				if (!m_isInDesignMode.HasValue)
					m_isInDesignMode = System.Windows.Forms.Application.ExecutablePath.EndsWith(@"\IDE\devenv.exe");

				return m_isInDesignMode.Value;
			}
		}

		[Browsable(false)]
		public ICollectionDataSource DataSource
		{
			[DebuggerStepThrough]
			get
			{
				return m_dataSource;
			}
			[DebuggerStepThrough]
			set
			{
				// Only a different reference fires OnDataSourceChanged; the loaded pairs and the
				// filter are left as they are.
				if (m_dataSource != value)
				{
					m_dataSource = value;
					OnDataSourceChanged();
				}
			}
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		public bool AllowNew
		{
			[DebuggerStepThrough]
			set
			{
				m_allowAddNew = value;
			}
			[DebuggerStepThrough]
			get
			{
				return m_allowAddNew;
			}
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		public bool AllowRemove
		{
			[DebuggerStepThrough]
			set
			{
				m_allowRemove = value;
			}
			[DebuggerStepThrough]
			get
			{
				return m_allowRemove;
			}
		}

		[Browsable(false)]
		public EntityFilter Filter
		{
			[DebuggerStepThrough]
			get
			{
				// If m_dataSource IS ALSO a DataList
				if (this.DataSource is DataList)
				{
					return ((DataList)this.DataSource).Filter;
				}
				else
				{
					return m_filter;
				}
			}
			[DebuggerStepThrough]
			set
			{
				// Clear the cached key count
				m_cachedKeyCount = null;

				// Forwarding means setting the filter on an outer list replaces the inner list's
				// filter too; only this list's cached count is cleared here.
				if (this.DataSource is DataList)
				{
					((DataList)this.DataSource).Filter = value;
				}
				else
				{
					m_filter = value;
				}
			}
		}

		protected int PageBeingLoaded
		{
			get
			{
				// -1 when no fetch is pending; callers compare real page numbers against it, so -1
				// never matches and never causes a wait.
				int result = -1;

				if (m_asyncResult != null)
				{
					AsyncFetchResult aresult = m_asyncResult.AsyncState as AsyncFetchResult;
					if (aresult != null)
						result = aresult.PageBeingLoaded;
				}

				return result;
			}
		}

		[Browsable(false)]
		public ICollection LoadedValues
		{
			get
			{
                // Only values already fetched are returned; nothing else is loaded, though the key
                // list is created on first use.
                return Data.NonNullValues;
			}
		}

		protected int LastIndex
		{
			[DebuggerStepThrough]
			get
			{
				return m_lastIndex;
			}
			set
			{
				// Direction changes only when paging and after an earlier read: with a last index
				// of 5, a value of 6 gives Forwards, 4 gives Backwards, and 9 or -1 gives
				// Undetermined. The first read after a detach keeps the old direction.
				if (WantsPages)
				{
					if (m_lastIndex >= 0)
					{
						if (value == -1)
							m_scrollDirection = ScrollDirection.Undetermined;
						else if (value == m_lastIndex + 1)
							m_scrollDirection = ScrollDirection.Forwards;
						else if (value == m_lastIndex - 1)
							m_scrollDirection = ScrollDirection.Backwards;
						else
							m_scrollDirection = ScrollDirection.Undetermined;
					}
				}

				m_lastIndex = value;
			}
		}

		[Browsable(false)]
		public ScrollDirection Direction
		{
			[DebuggerStepThrough]
			get
			{
				return m_scrollDirection;
			}
		}

		protected int MaxPageIndex
		{
			get
			{
				// With a Count of 45 and a PageSize of 20: 45 / 20 = 2, the remainder 5 adds one
				// page for 3, and the result is index 2. A Count of 0 gives -1.
				int result = Count / this.PageSize;
				if (Count % this.PageSize > 0)
					result++;

				return result - 1;
			}
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		public int PageSize
		{
			[DebuggerStepThrough]
			get
			{
				// A page size of 0 with paging on is replaced by DefaultPageSize and stored, so
				// later reads skip the lookup.
				if (WantsPages && m_pageSize == 0)
						m_pageSize = this.DefaultPageSize;

				return m_pageSize;
			}
			[DebuggerStepThrough]
			set
			{
				// Only a real change fires OnPageSizeChanged; already loaded values keep their old
				// page layout.
				if (value != m_pageSize)
				{
					m_pageSize = value;
					OnPageSizeChanged();
				}
			}
		}

		public virtual int DefaultPageSize
		{
			// Subclasses may override this per list type; the base returns the shared static value
			// of 20.
			get { return DataList.StaticDefaultPageSize; }
		}

		protected System.Collections.IList ListInterface
		{
			[DebuggerStepThrough]
			get
			{
				// Internal callers go through this cast so they reach the explicit Add, IndexOf
				// and indexer implementations that binding clients use.
				return this;
			}
		}

		/// <summary>
		/// This baseclass uses ClassLogger as its logger. Sub-classes may override this.
		/// </summary>
		protected virtual ZenvatoLogFile Log
		{
			get { return ClassLogger; }
		}

		public Type ItemType
		{
			get
			{
				if (m_itemType == null)
				{
					// Reading the item type first populates the static caches for this subclass;
					// it throws InvalidOperationException if the subclass lacks a
					// BindableEntityListAttribute.
					CacheDescriptors(this.GetType());
					m_itemType = (Type)s_ListDescriptorCache[this.GetType()];
				}

				return m_itemType;
			}
		}

		public string Name
		{
			get
			{
				return m_listName;
			}
			set
			{
				m_listName = value;
			}
		}

		public IList BindableProperties
		{
			get
			{
				// The returned list holds property names. The change handler on the backing pair
				// list resolves each added name to a PropertyDescriptor and raises descriptor
				// events, and when no names are present FilterProperties exposes every property.
				if (m_bindableProperties == null)
				{
					m_bindableProperties = new KeyValuePairList();
					m_bindableProperties.ListChanged += new KeyValuePairList.KeyValuePairListEventHandler(m_bindableProperties_ListChanged);
				}

				return m_bindableProperties.Keys;
			}
		}

		public virtual void Sort(IComparer comparer)
		{
			// There is no current way of ensuring sort and predicate come from the same set of Data.
			foreach (Object o in this)
			{
			}

			// The empty loop above walks every position through the indexer, so all values are
			// fetched before the pairs are reordered.
			Data.Sort(comparer);
		}

		public virtual void Sort(List<KeyValuePair<PropertyDescriptor, PropertySortDirection>> sortOrders)
		{
			// Subclasses must override this; the base always throws.
			throw new NotImplementedException("This must be overriden in a sub-class");
		}

		public virtual void RemoveRange(int index, int count)
		{
			if (AllowRemove)
			{
				Log.Debug(LogFile.LogCategory.Collections, "Begin RemoveRange");

				// Waits only when the pending fetch targets this index's page or a later one,
				// whose indexes the removal would shift.
				if (WantsAsync && GetPageFor(index) <= PageBeingLoaded)
					WaitOnAsyncFetch();

				foreach (Object o in this)
				{
				}

				// By this point the empty loop has fetched every value, so each removed pair
				// carries its object.
				Data.RemoveRange(index, count);

				Log.InfoFormat(LogFile.LogCategory.Collections, "{0} items Removed At Index {1}", count, index);
			}
			else
				throw new NotSupportedException("The Data Source does not support removal");
		}

		public virtual void AddRange(IEnumerable collection)
		{
			// Each item goes through IList.Add, so the AllowNew check, the key lookup and the wait
			// on a pending fetch happen once per item.
			foreach (Object o in collection)
				ListInterface.Add(o);
		}

		public PropertyDescriptorCollection GetItemProperties(PropertyDescriptor[] listAccessors)
		{
			Type propType = this.ItemType;
			PropertyDescriptorCollection result = null;

			if (listAccessors != null)
			{
				// Only the last accessor matters: for a nested DataList property, descriptors come
				// from that list's item type as recorded in the static cache.
				PropertyDescriptor currentProp = listAccessors[listAccessors.Length - 1];
				if (currentProp.PropertyType.IsSubclassOf(typeof(DataList)))
				{
					propType = (Type)s_ListDescriptorCache[currentProp.PropertyType];
				}
			}

			if (propType != null)
			{
				// Descriptors come from the static cache filled by CacheDescriptors, then are
				// narrowed to the names in BindableProperties.
				result = (PropertyDescriptorCollection)s_ItemDescriptorCache[propType];
				result = FilterProperties(result, listAccessors);
			}
			else
			{
				// An empty collection is returned when no item type is known for the requested
				// list.
				result = new PropertyDescriptorCollection(new PropertyDescriptor[] { });
			}
			
			return result;
		}

		protected PropertyDescriptorCollection FilterProperties(PropertyDescriptorCollection properties, PropertyDescriptor[] listAccessors)
		{
			PropertyDescriptorCollection bpdc;

			if (BindableProperties.Count > 0)
			{
				ArrayList al = new ArrayList();
				string prefix;

				if (listAccessors != null)
				{
					// With an accessor named Children and an item property Total, the name checked
					// is "Children.Total"; at the top level it is just "Total".
					prefix = String.Format("{0}.", listAccessors[listAccessors.Length - 1].Name);
				}
				else
				{
					prefix = String.Empty;
				}

				for (int i = 0; i < properties.Count; i++)
				{
					string formattedPropName = String.Format("{0}{1}", prefix, properties[i].Name);
					if (BindableProperties.Contains(formattedPropName))
					{
						al.Add(properties[i]);
					}
				}

				bpdc = new PropertyDescriptorCollection((PropertyDescriptor[])al.ToArray(typeof(PropertyDescriptor)));
			}
			else
			{
				// When no names are registered, nothing is filtered and the same collection is
				// returned.
				bpdc = properties;
			}

			return bpdc;
		}

		public virtual string GetListName(PropertyDescriptor[] listAccessors)
		{
			string result;

			if (m_listName == null)
			{
				// For item type Item and accessor Children the name is "DataList+Item+Children"; a
				// name set through Name overrides this for every accessor.
				result = String.Format("DataList+{0}", ItemType.Name);
				if (listAccessors != null)
				{
					result += String.Format("+{0}", listAccessors[listAccessors.Length - 1].Name);
				}
			}
			else
				result = m_listName;

			return result;
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		public bool IsReadOnly
		{
			get
			{
				return m_readOnly;
			}
			set
			{
				m_readOnly = value;
			}
		}

		protected object ResolveAndGetValue(int index)
		{
			Log.DebugFormat(LogFile.LogCategory.Collections, "In ResolveAndGetValue for index {0}", index.ToString());

			// Recording the index before loading lets the LastIndex setter update the scroll
			// direction that the prefetch check below depends on.
			LastIndex = index;

			KeyValuePair pair = Data[index];
			// An unloaded slot is filled either from its page or by its single key, then re-read
			// because GetPairData stores the pair back.
			if (pair.Value == null)
			{
				GetPairData(index);
				pair = Data[index];
			}

			// Always kick of an async load - hopefully the next page will be retrieved by the time someone
            // requsts it.
            if (WantsPages
				&& index >= 0
				&& WantsAsync
				&& m_aSyncHandler == null
				&& PageLoadThresholdReached(index)
				)
			{
				AsyncLoadNextPage(index);
			}

			// A key the data source returned no object for ends in MissingDataException rather
			// than a null element.
			if (pair.Value == null)
			{
				Log.WarnFormat(LogFile.LogCategory.Collections, "MISSING DATA! Index {0}, Key {1}", index.ToString(), pair.Key);
				throw new MissingDataException(pair.Key);
			}

			return pair.Value;
		}

		protected void SetItemValue(int index, object value)
		{
			if (this.AllowEdit)
			{
				// The old object's key is recomputed through TransformFromUserData and GetKey so
				// OnRemoveData sees the same key a subclass would have recorded.
				KeyValuePair keyValuePair = Data[index];
				if (keyValuePair.Value != null)
				{
					object currentValue = this.TransformFromUserData(keyValuePair.Value);
					object currentKey = this.DataSource.GetKey(currentValue);
					this.OnRemoveData(index, currentKey, keyValuePair.Value);
				}

				// The value is assigned on the pair object itself, so the hooks and the
				// ItemChanged event are raised explicitly here.
				keyValuePair.Value = value;

				if (value != null && this.DataSource != null)
				{
					object newValue = TransformFromUserData(value);
					object newKey = this.DataSource.GetKey(newValue);
					this.OnWriteData(index, newKey, value);
				}

				OnListChanged(new ListChangedEventArgs(ListChangedType.ItemChanged, index, index));
			}
			else
				throw new NotSupportedException("You may not alter the contents of this list");
		}

		object System.Collections.IList.this[int index]
		{
			get
			{
				return ResolveAndGetValue(index);
			}
			set
			{
				SetItemValue(index, value);
			}
		}

		/// <summary>
		/// A chance to intercept, convert, or format object values before they are stored
		/// by this DataList. Also, a chance to magically substitute subclass instances for 
		/// the expected type.
		/// </summary>
		/// <param name="rawData"></param>
		/// <returns></returns>
		protected virtual object TransformToStoredData(object rawData)
		{
			// Applied to each object taken from the data source in GetPairData, LoadHelper,
			// WriteDataRange and AddNew before it is stored.
			return rawData;
		}

		/// <summary>
		/// A chance to intercept and perform actions on objects that are about to be returned
		/// by the DataList.
		/// </summary>
		/// <param name="userData"></param>
		/// <returns></returns>
		protected virtual object TransformFromUserData(object userData)
		{
			// Applied before the data source is asked for a key in Add, Insert, IndexOf and
			// SetItemValue.
			return userData;
		}

		private void GetPairData(int index)
		{
			Log.InfoFormat(LogFile.LogCategory.Collections, "Begin GetPairData for index {0}", index.ToString());

			KeyValuePair pair = Data[index];

			// With paging, the whole page holding the index is loaded, not just this one key.
			if (WantsPages)
			{
				int page = GetPageFor(index);
				GetPage(page);
			}
			else
			{
				// Only the last object the enumeration yields is kept; an empty but non-null
				// result leaves the value null, which ResolveAndGetValue then reports as missing.
				IEnumerable dataAccessor = m_dataSource.GetDataRange(new object[] { pair.Key });

				if (dataAccessor != null)
				{
					foreach (object data in dataAccessor)
					{
						Log.InfoFormat(LogFile.LogCategory.Collections, "Data Item for index {0} retrieved in GetPairData", index.ToString());
						pair.Value = TransformToStoredData(data);
					}
				}
				else
				{
					pair.Value = null;
				}
			}

			// The pair is stored back through the list indexer rather than only being mutated in
			// place.
			Data[index] = pair;

			Log.Debug(LogFile.LogCategory.Collections, "End GetPairData");
		}

		void System.Collections.IList.Remove(object value)
		{
			if (AllowRemove)
			{
				Log.Debug(LogFile.LogCategory.Collections, "Begin Remove");

                // The lookup matches loaded values only, so a value that is absent or not yet
                // fetched makes this a no-op.
                int index = ListInterface.IndexOf(value);
				if (-1 != index)
				{
					RemoveAt(index);
				}
			}
			else
				throw new NotSupportedException("The Data Source does not support removal");
		}

		public void RemoveAt(int index)
		{
			if (AllowRemove)
			{
				Log.Debug(LogFile.LogCategory.Collections, "Begin RemoveAt");

				// Waits when the pending fetch covers this page or a later one, because the
				// removal shifts their indexes.
				if (WantsAsync && GetPageFor(index) <= PageBeingLoaded)
					WaitOnAsyncFetch();

				Data.RemoveAt(index);

				Log.InfoFormat(LogFile.LogCategory.Collections, "Item Removed At Index {0}", index);
			}
			else
				throw new NotSupportedException("The Data Source does not support removal");
		}

		int System.Collections.IList.Add(object value)
		{
			// The key is taken from the data source after TransformFromUserData; the caller's
			// object is stored unchanged, without TransformToStoredData.
			if (!AllowNew)
				throw new System.NotSupportedException("This collection does not support AddNew.");

			Log.InfoFormat(LogFile.LogCategory.Collections, "Begin Add object {0}", value);

			// Get the key that will be assigned to the new object.
            object key = this.DataSource.GetKey(TransformFromUserData(value));
            Log.InfoFormat(LogFile.LogCategory.Collections, "New object assigned key value of {0}", key);

			// Very important: we must wait for any pending fetch first.
			this.WaitOnAsyncFetch();
			// Waiting first lets a background WriteDataRange, which writes by indexes captured
			// when the fetch began, finish before the list changes.
			int result = Data.Add(new KeyValuePair(key, value));

			Log.InfoFormat(LogFile.LogCategory.Collections, "End Add, returning {0} as index", result);

			return result;
		}

		void System.Collections.IList.Insert(int index, object value)
		{
			if (!AllowNew)
				throw new System.NotSupportedException("This collection does not support insertion.");

			Log.InfoFormat(LogFile.LogCategory.Collections, "Insert {0} At Index {1}", value, index.ToString());

			// Get the key that will be assigned to the new object.
            // Transform the value before asking for the key.
            object key = this.DataSource.GetKey(TransformFromUserData(value));
            Log.InfoFormat(LogFile.LogCategory.Collections, "New object assigned key value of {0}", key);

			KeyValuePair pair = new KeyValuePair(key, value);
			this.WaitOnAsyncFetch();
			// Insertion shifts every later index, so the wait just above keeps a background fetch
			// from filling the wrong slots.
			Data.Insert(index, pair);

			Log.Debug(LogFile.LogCategory.Collections, "End Insert");
		}

		bool System.Collections.IList.Contains(object value)
		{
            System.Collections.IList list = ListInterface;
			// Uses IndexOf, so only values already loaded can be found.
			return -1 != list.IndexOf(value);
		}

		public virtual void Clear()
		{
			Clear(false);
		}

		public virtual void Clear(bool forceKeyReload)
		{
			bool fireChangeEvent = false;

			Log.Debug(LogFile.LogCategory.Collections, "Clearing the DataList");

			// Marking the pending fetch cancelled makes AsyncLoadPageData discard its results
			// instead of writing them into the cleared list.
			if (m_asyncResult != null)
			{
				AsyncFetchResult resultState = m_asyncResult.AsyncState as AsyncFetchResult;
				if (resultState != null)
					resultState.WasCancelled = true;
			}

			if (m_data != null)
			{
				// With forceKeyReload the list is dropped entirely, so the next Data access
				// reloads keys from the data source, and a Reset is raised explicitly. Otherwise
				// the existing list is emptied in place.
				if (forceKeyReload)
				{
					DetachFromData();
					fireChangeEvent = true;
				}

				else
					Data.Clear();
			}

			// When Count relies on CountKeys, the cached number is dropped so the next Count asks
			// the data source again.
			if (!RetrieveKeysForCount && m_cachedKeyCount.HasValue)
			{
				m_cachedKeyCount = null;
				fireChangeEvent = true;
			}

			DataList dlist = this.DataSource as DataList;
			if (dlist != null)
			{
				// The clear cascades down a chain of DataList sources with the same forceKeyReload
				// choice.
				dlist.Clear(forceKeyReload);
			}

			if (fireChangeEvent)
			{
				// Raised only for a key reload or a dropped count; the in-place clear relies on
				// the pair list's Cleared change in m_data_ListChanged.
				OnListChanged(new ListChangedEventArgs(ListChangedType.Reset, 0, 0));
			}
		}

		int System.Collections.IList.IndexOf(object value)
		{
			int index = 0;
			bool found = false;

			Log.DebugFormat(LogFile.LogCategory.Collections, "Searching for IndexOf object {0}", value);
			m_dataSource.GetKey(TransformFromUserData(value));
			// Linear scan comparing loaded values with Equals; entries whose value is still null
			// never match, so unfetched items give -1.
			foreach (KeyValuePair pair in Data)
			{
				if (pair.Value != null && pair.Value.Equals(value))
				{
					found = true;
					break;
				}

				index++;
			}

			if (!found)
				index = -1;

			Log.DebugFormat(LogFile.LogCategory.Collections, "IndexOf returing {0} for object {1}", index, value);
			return index;
		}

		[Browsable(false)]
		public bool IsFixedSize
		{
			get
			{
				// Fixed size only when both adding and removing are disallowed; IsReadOnly is not
				// considered.
				return (!AllowNew && !AllowRemove);
			}
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		public bool WantsPages
		{
			[DebuggerStepThrough]
			get
			{
				return m_wantsPages;
			}
			[DebuggerStepThrough]
			set
			{
				// Only a real change fires OnWantsPagesChanged.
				if (value != m_wantsPages)
				{
					m_wantsPages = value;
					OnWantsPagesChanged();
				}
			}
		}

		[Browsable(false)]
		public bool WantsAsync
		{
			get
			{
				// Taken from the data source on every read, so it requires a non-null DataSource.
				return m_dataSource.SupportsAsyncFetch;
			}
		}

		[Browsable(false)]
		public bool IsSynchronized
		{
			[DebuggerStepThrough]
			get
			{
				// Mirrors WantsAsync; CreateDataArray uses this to choose SyncKeyValuePairList.
				return WantsAsync;
			}
		}

		[Browsable(false)]
		public bool RetrieveKeysForCount
		{
			[DebuggerStepThrough]
			get
			{
				return m_retrieveKeysForCount;
			}
			set
			{
				// Any change drops the cached count, so the next Count re-evaluates which path to
				// use.
				m_retrieveKeysForCount = value;
				m_cachedKeyCount = null;
			}
		}

		[Browsable(false)]
		public virtual int Count
		{
			get
			{
				// If a list exists, or keys may be retrieved, the count is the number of keys,
				// loading them if needed. Otherwise a single CountKeys result is cached.
				if (this.HasAnyDataBeenLoaded == true || this.RetrieveKeysForCount == true)
					return this.Data.Count;

				if (m_cachedKeyCount.HasValue == false)
				{
					m_cachedKeyCount = m_dataSource.CountKeys(this.Filter);
				}

				return m_cachedKeyCount.Value;
			}
		}

		public virtual void CopyTo(System.Array array, int index)
		{
			if (array == null)
				throw new ArgumentNullException("array", "Destination array must not be null.");

			if (index < 0)
				throw new ArgumentOutOfRangeException("index", index, "Index into destination array must not be less than zero");

			// With an array length of 10 and an index of 3, up to 7 entries fit; 8 loaded keys
			// would throw ArgumentException.
			if (array.Rank > 1 || index >= array.Length || Data.Count > (array.Length - index))
				throw new ArgumentException("Desination array may not be multidimensional, and there must be enough room to hold the entire source array, starting at the specified index.");

			// Each element is read through the indexer, so copying fetches every value and throws
			// MissingDataException on a missing one.
			for (int ai = index, li = 0; li < this.Count && ai < array.Length; li++, ai++)
				array.SetValue(ListInterface[li], ai);
		}

		[Browsable(false)]
		public object SyncRoot
		{
			[DebuggerStepThrough]
			get
			{
				// Reading this creates the pair list and loads keys if that has not happened yet.
				return Data.SyncRoot;
			}
		}

		public virtual IEnumerator GetEnumerator()
		{
			Log.Debug(LogFile.LogCategory.Collections, "Returning a new instance of DataListEnumerator from DataList");
			// The count is fixed here; see DataListEnumerator.
			return new DataListEnumerator(this, this.Count);
		}

		#endregion

		#region IBindingList Members

		public void AddIndex(PropertyDescriptor property)
		{
			// Not Supported
		}

		public void ApplySort(PropertyDescriptor property, ListSortDirection direction)
		{
			// Not Supported
		}

		public PropertyDescriptor SortProperty
		{
			get
			{
				return null;
			}
		}

		public int Find(PropertyDescriptor property, object key)
		{
			// Searching is not supported (SupportsSearching is false); this returns 0 whatever the
			// arguments.
			return 0;
		}

		public bool SupportsSorting
		{
			get
			{
				return false;
			}
		}

		public bool IsSorted
		{
			get
			{
				return false;
			}
		}

		public bool SupportsSearching
		{
			get
			{
				return false;
			}
		}

		public ListSortDirection SortDirection
		{
			get
			{
				return ListSortDirection.Ascending;
			}
		}

		public virtual bool SupportsChangeNotification
		{
			get
			{
				return true;
			}
		}

		public void RemoveSort()
		{
		}

		/// <summary>
		/// Creates a new data Object in the same manner as IList.Add.
		/// </summary>
		/// <returns></returns>
		public object AddNew()
		{
			if (AllowNew)
			{
				object key;
                object data = null;
                // The data source supplies both the new key and the new object.
                m_dataSource.CreateNew(out key, out data);

				// Nothing is added when the data source returns a null key, though the object,
				// possibly null, is still returned.
				if (key != null)
				{
					if (data != null)
					{
						data = TransformToStoredData(data);
					}

					KeyValuePair kvp = new KeyValuePair(key, data);
					Data.Add(kvp);
				}

				return data;
			}
			else
				throw new NotSupportedException("This DataList does not support adding new items");
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		public bool AllowEdit
		{
			get
			{
				return m_allowEdit;
			}
			set
			{
				m_allowEdit = value;
			}
		}

		public void RemoveIndex(PropertyDescriptor property)
		{
		}

		#endregion

		#region ICloneable members

		public abstract object Clone();

		/// <summary>
		/// Remove cached data values. The keys are left intact.
		/// </summary>
		public void ClearData()
		{
			// Each pair keeps its key while its value becomes null, so the next indexer read
			// fetches it again.
			Log.Debug(LogFile.LogCategory.Collections, "Clearing DataList Data");

			// We leave the Keys intact, but remove all of the data values.
			for (int i = 0; i < Data.Count; i++)
				Data[i].Value = null;

			Log.Debug(LogFile.LogCategory.Collections, "Leaving DataList.ClearData");
		}

		public virtual void CopyFrom(DataList oldList)
		{
            // The flag set below makes any Data access skip LoadKeys, so the new list holds only
            // the copied pairs.
            Helpers.CheckForNullReference(oldList, "oldList");

            m_listName = oldList.m_listName;

			// setup options
			m_loadingDataDirectly = true;
			this.CreateDataArray();

			foreach (KeyValuePair pair in oldList.Data)
			{
				// We need a cloned key to construct the KVP
				object cloneKey = pair.Key;
				// Keys and values that implement ICloneable are cloned; any others are shared with
				// the source list.
				ICloneable R = cloneKey as ICloneable;
				if (R != null)
					cloneKey = R.Clone();

				// We need a cloned value to construct the KVP
				object cloneValue = pair.Value;
				R = cloneValue as ICloneable;
				if (R != null)
					cloneValue = R.Clone();

				Data.Add(new KeyValuePair(cloneKey, cloneValue));
			}

			m_loadingDataDirectly = false;

			// The handler is attached only after copying, so the copy raises no hooks or
			// ListChanged events.
			m_data.ListChanged += new KeyValuePairList.KeyValuePairListEventHandler(m_data_ListChanged);
		}

		#endregion

		/// <summary>
		/// Created KeyValuePairList. Prefers the sub-classed SyncKeyValuePairList because it
		/// has some contracts which are necessary in certain sub-classes.
		/// </summary>
		private void CreateDataArray()
		{
            // The list type follows IsSynchronized and therefore needs a non-null data source;
            // callers must attach m_data_ListChanged themselves.
            if (this.IsSynchronized == true)
            {
                m_data = new SyncKeyValuePairList();
            }
            else
			    m_data = new KeyValuePairList();
		}

		protected virtual void DetachFromData()
		{
			if (m_data != null)
			{
				// Unsubscribing keeps the dropped list from calling back into this one; the next
				// Data access rebuilds the list and reloads keys.
				m_data.ListChanged -= new KeyValuePairList.KeyValuePairListEventHandler(m_data_ListChanged);
			}
			m_data = null;
			m_lastIndex = -1;
		}

		protected void AsyncLoadNextPage(int keyIndex)
		{
			// one benefit of this is that it should never be possible to call AsyncLoadNextPage when the scrolling direction is undefined
			if (this.Direction != ScrollDirection.Undetermined)
			{
				// With a PageSize of 20, index 35 and Forwards, the current page is 1 and page 2
				// is requested if it is within MaxPageIndex; Backwards would request page 0.
				int currentPage = this.GetPageFor(keyIndex);
				int loadPage = currentPage + ((this.Direction == ScrollDirection.Forwards) ? 1 : -1);

				// load page is not always valid
				if (loadPage >= 0 && loadPage <= this.MaxPageIndex)
				{
					// The code path that calls this method guarantees that the current page is loaded, so we need
					// only test for the next page.
					if (!IsPageLoaded(loadPage) && !IsLoadingPage(loadPage))
					{
						Log.InfoFormat(LogFile.LogCategory.Collections, "Initiating Async Fetch of Page {1} for index {0}", keyIndex.ToString(), loadPage.ToString());
						this.AsyncGetPage(loadPage);
					}
					else
					{
						Log.DebugFormat(LogFile.LogCategory.Collections, "Async Fetch skipped for Page {0}, index {1}.  Page already loaded.",
							loadPage.ToString(), keyIndex.ToString());
					}
				}
			}
		}

		/// <summary>
		/// Load a list of data for the specified filter.
		/// </summary>
		/// <param name="filter"></param>
		public virtual void Load(EntityFilter filter)
		{
			// A null filter falls back to the Filter property, including a filter forwarded from
			// an inner DataList.
			if (filter == null)
				filter = Filter;
			LoadHelper(filter);
		}

		/// <summary>
		/// Load all data for the list into the collection.
		/// </summary>
		public virtual void LoadAll()
		{
			// A null order is passed to GetAllData unchanged.
			LoadHelper(null);
		}

		public virtual void LoadAll(EntitySortOrder order)
		{
			LoadHelper(order);
		}

		public virtual void LoadHelper(EntitySortOrder order)
		{
			// need this to force use of the load data routines
			try
			{
				// The flag makes the Data getter create the new list empty and subscribed, instead
				// of loading keys that would duplicate the entities added below.
				m_loadingDataDirectly = true;
				Log.Info(LogFile.LogCategory.Collections, "Begin LoadAll");

				// Save current data array in case any of the current objects
				// are in the new list (to return the same object address)
				//
				KeyValuePairList oldData = m_data;
				m_data = null;

				// detach any existing entities from loaded data state
				// so changes can not occur
				this.DetachFromData();

				IEnumerable data;
				// All entities come from one GetAllData call; each is matched by key against the
				// previous list so already loaded objects keep their identity.
				this.LoadAllData(order, out data);
				foreach (object entity in data)
				{
					// now we have an object -- get the key for it
					object key = m_dataSource.GetKey(entity);

					// now find the pair with this key if it exists, and
					// check to see if its already loaded
					KeyValuePair pair = null;

					if (oldData != null)
					{
						int ndx = oldData.IndexOfKey(key);
						if (-1 != ndx)
						{
							// found it -- see if its populated
							pair = oldData[ndx];
						}
					}

					// A previously loaded pair object is reused as is, so bound references to it
					// stay valid.
					if (pair != null && pair.Value != null)
					{
						// it was already loaded from the database so
						// we want to reuse those loaded objects
						Data.Add(pair);
					}
					else
					{
						object newData = this.TransformToStoredData(entity);
						Data.Add(new KeyValuePair(key, newData));
					}
				}

				Log.Debug(LogFile.LogCategory.Collections, "End LoadAll");
			}
			finally
			{
				// Reset in finally so a failing GetAllData or enumeration does not leave later
				// Data accesses skipping LoadKeys.
				m_loadingDataDirectly = false;
			}
		}

		/// <summary>
		/// Use the m_dataSource instance to retrieve the specified list of keys. The are assumed
		/// to be contiguous values.
		/// </summary>
		/// <param name="indices"></param>
		/// <returns></returns>
		protected void LoadData(KeyValuePairList keys, out IEnumerable objects)
		{
			ArrayList keyValues = null;

			Log.InfoFormat(LogFile.LogCategory.Collections, "Begin LoadData for {0} keys", keys.Count);

			// The incoming pairs come from GetPageKeys, where Key is the list position and Value
			// is the entity key, so the Values are what the data source is asked for.
			keyValues = new ArrayList(keys.Count);
			foreach (KeyValuePair pair in keys)
			{
				keyValues.Add(pair.Value);
			}

			// The result may be enumerated again here for logging and again by callers, so it must
			// support repeated enumeration.
			objects = m_dataSource.GetDataRange(keyValues);

			if (ZenvatoLogFile.Instance.WillLogInfo(LogFile.LogCategory.Collections))
			{
				int c = 0;
				IEnumerator enumerator = objects.GetEnumerator();

				while (enumerator.MoveNext())
				{
					c++;
				}

				Log.InfoFormat(LogFile.LogCategory.Collections, "Loaded data object for {1} keys", c.ToString(), keys.Count.ToString());
			}
		}

		protected void LoadAllData(EntitySortOrder filter, out IEnumerable objects)
		{
			// The order is handed straight to the data source; the count below is only for
			// logging.
			objects = m_dataSource.GetAllData(filter);

			// there are implementations that still implement the IEnumerable anonymous
			// enumerator class. unformatingly, the anon class does not support Count or
			// IsReadOnly -- therefore they will always throw even if you just call this
			// property for informational purposes.
			//
			// so check for logging first
			if (ZenvatoLogFile.Instance.WillLogInfo(LogFile.LogCategory.Collections))
			{
				int c = 0;
				IEnumerator enumerator = objects.GetEnumerator();

				if (ZenvatoLogFile.Instance.WillLogInfo(LogFile.LogCategory.Collections))
				{
					while (enumerator.MoveNext())
					{
						c++;
					}

					Log.InfoFormat(LogFile.LogCategory.Collections, "Loaded {0} data objects", c.ToString());
				}
			}
		}

		/// <summary>
		/// Iteratively determines if all items for a page are loaded.
		/// </summary>
		/// <param name="page"></param>
		/// <returns></returns>
		protected bool IsPageLoaded(int page)
		{
			// Returns false at the first checked slot that is empty or lies beyond the pair list.
			int startIndex;
			int endIndex;

			// Get the page start and end index
			this.GetPageRange(page, out startIndex, out endIndex);

			while (startIndex <= endIndex)
			{
				if (startIndex < Data.Count)
				{
					if (Data[startIndex++].Value == null)
						return false;
				}
				else
				{
					// Any indices above the threshold mean that we don't have the full data.
					return false;
				}
			}
			return true;
		}

		/// <summary>
		/// Simple check on member variables for the desired page.
		/// </summary>
		/// <param name="page"></param>
		/// <returns></returns>
		protected bool IsLoadingPage(int page)
		{
			// True only for the page of the pending fetch; with no fetch, PageBeingLoaded is -1
			// and nothing matches.
			return page == this.PageBeingLoaded;
		}

		/// <summary>
		/// Quick and dirty calculation to determine which page a key index is a member of.
		/// </summary>
		/// <param name="index"></param>
		/// <returns></returns>
		protected int GetPageFor(int index)
		{
			// With a PageSize of 20, index 45 is on page 45 / 20 = 2; a PageSize of 0 always gives
			// page 0 and avoids dividing by zero.
			if (this.PageSize == 0 || index < this.PageSize)
				return 0;
			else
				return index / this.PageSize;
		}

		protected void GetPage(int page)
		{
			Log.InfoFormat(LogFile.LogCategory.Collections, "In GetPage for page {0}", page.ToString());

            // Waiting first stops a synchronous load from overlapping a background fetch, which
            // may already have filled this page.
            this.WaitOnAsyncFetch();

			if (IsPageLoaded(page) == false)
			{
				IEnumerable objects;
				KeyValuePairList pageKeys = this.GetPageKeys(page);

				// The page keys may be empty if the data was already lodaded.
				if (pageKeys.Count > 0)
				{
					// Only the keys of still-empty slots are fetched; WriteDataRange then places
					// each returned object by matching keys.
					LoadData(pageKeys, out objects);
					WriteDataRange(pageKeys, objects);
					int c = 0;
					IEnumerator enumerator = objects.GetEnumerator();

					while (enumerator.MoveNext())
					{
						c++;
					}
					Log.DebugFormat(LogFile.LogCategory.Collections, "GetPage loaded {0} objects", c.ToString());
				}
			}
		}

		protected void GetPageRange(int page, out int startIndex, out int endIndex)
		{
			// For page 2 with a PageSize of 20 and 45 keys, the range starts at 40 and ends at
			// min(60, 45) = 45, with the end exclusive.
			startIndex = page * this.PageSize;

			endIndex = Math.Min(startIndex + this.PageSize, Data.Count);
		}

		protected virtual KeyValuePairList GetPageKeys(int page)
		{
			int startIndex;
			int endIndex;
			KeyValuePairList result;

			this.GetPageRange(page, out startIndex, out endIndex);

			// A page starting beyond Count yields an empty list, which GetPage and AsyncGetPage
			// treat as nothing to load.
			if (startIndex > this.Count)
			{
				return new KeyValuePairList();
			}

			result = new KeyValuePairList(this.PageSize);

			for (; startIndex < endIndex; startIndex++)
			{
				// Result pairs store the list position as Key and the entity key as Value;
				// LoadData and WriteDataRange rely on this inverted layout.
				KeyValuePair kvp = Data[startIndex];
				if (kvp.Value == null)
					result.Add(new KeyValuePair(startIndex, kvp.Key));
			}

			Log.InfoFormat(LogFile.LogCategory.Collections, "GetPageKeys found {0} keys unloaded out of {1} total for page {2}",
				result.Count.ToString(), this.PageSize.ToString(), page.ToString());
			return result;
		}

		protected void WriteDataRange(KeyValuePairList keyData, IEnumerable objects)
		{
			foreach (object data in objects)
			{
				// Each fetched object is matched by its key against every requested position, so
				// the data source may return objects in any order.
				object key = this.m_dataSource.GetKey(data);

				foreach (KeyValuePair oldPair in keyData)
				{
					int index = (int)oldPair.Key;

					// Equals on the entity key decides the slot; a key requested at two positions
					// fills both.
					if (oldPair.Value.Equals(key))
					{
						KeyValuePair pair = Data[index];
						if (pair.Value != null)
						{
							Log.InfoFormat(LogFile.LogCategory.Collections,
								"Value {0} for key {1}, index {2} was already present in the collection in WriteDataRange",
								pair.Value, pair.Key, index);
						}
						else
						{
							// Only empty slots are filled; a value set meanwhile by another path
							// is kept and just logged.
							pair.Value = this.TransformToStoredData(data);
							Log.DebugFormat(LogFile.LogCategory.Collections, "Key {0} assigned value of {1} at index {2}", pair.Key, pair.Value, index.ToString());
						}
					}
				}
			}
		}

		public void Reset()
		{
			Log.Debug(LogFile.LogCategory.Collections, "In Reset");
			if (m_data != null)
			{
				// Notifications are suspended for the whole reset, so the Reset event raised by
				// Clear(true) is not delivered.
				this.m_suspendNotification = true;
				try
				{
					Clear(true);
					// Without paging, keys are reloaded at once; the flag stops the Data getter
					// from also calling LoadKeys, so it runs once. With paging, keys reload on the
					// next access.
					if (!m_wantsPages)
					{
						m_loadingDataDirectly = true;
						m_dataSource.LoadKeys(Data.Keys, Filter);
						m_loadingDataDirectly = false;
					}
				}
				finally
				{
					this.m_suspendNotification = false;
				}
			}

			Log.Debug(LogFile.LogCategory.Collections, "Leaving Reset");
		}

		#region KeyValuePairList

		private void m_data_ListChanged(object sender, KeyValuePairListChangedEventArgs e)
		{
			// Each pair-list change first goes to the subclass hook and then becomes the matching
			// binding event.
			switch (e.Type)
			{
				case KeyValuePairListChangedType.Cleared:
					OnClear();
					OnListChanged(new ListChangedEventArgs(ListChangedType.Reset, 0, 0));
					break;

				case KeyValuePairListChangedType.Inserted:
					KeyValuePair insertPair = e.NewValue;
					OnAddData(e.Index, insertPair.Key, insertPair.Value);
					OnListChanged(new ListChangedEventArgs(ListChangedType.ItemAdded, e.Index, -1));
					break;

				case KeyValuePairListChangedType.Removed:
					// For removals, NewValue carries the pair that was removed.
					KeyValuePair removePair = e.NewValue;
					OnRemoveData(e.Index, removePair.Key, removePair.Value);
					OnListChanged(new ListChangedEventArgs(ListChangedType.ItemDeleted, e.Index, -1));
					break;

				case KeyValuePairListChangedType.Set:
					KeyValuePair setPair = e.NewValue;
					OnWriteData(e.Index, setPair.Key, setPair.Value);
					OnListChanged(new ListChangedEventArgs(ListChangedType.ItemChanged, e.Index, -1));
					break;

				default:
					// nothing to do
					break;
			}
		}

		/// <summary>
		/// Called when the pair list reports Cleared, before the Reset event.
		/// </summary>
		protected virtual void OnClear()
		{
		}

		/// <summary>
		/// Called for Set changes and directly by SetItemValue with the key the data source gives
		/// the new value.
		/// </summary>
		protected virtual void OnWriteData(int index, object key, object data)
		{
		}

		/// <summary>
		/// Called for Inserted changes, before the ItemAdded event.
		/// </summary>
		protected virtual void OnAddData(int index, object key, object data)
		{
		}

		/// <summary>
		/// Called for Removed changes and by SetItemValue for the value being replaced.
		/// </summary>
		protected virtual void OnRemoveData(int index, object key, object data)
		{
		}

		#endregion

		protected void WaitOnAsyncFetch()
		{
			IAsyncResult asyncResult = m_asyncResult;
			// Returns at once when async fetch is unsupported or nothing is pending; otherwise it
			// blocks the caller until the background call signals completion.
			if (WantsAsync && asyncResult != null && asyncResult.AsyncWaitHandle != null)
			{
				if (Log != null)
				{
					Log.Debug(LogFile.LogCategory.Collections, "Waiting on pending AsyncFetch");
				}

				// Could have cleared by completion...

				// a multi-threaded app could get here
				if (asyncResult != null
					&& asyncResult.AsyncWaitHandle != null)
				{
					// A local copy of the field is used because the completion callback can null
					// m_asyncResult on another thread at any time.
					asyncResult.AsyncWaitHandle.WaitOne();
				}
			}
		}

		#region OnX

		/// <summary>
		/// Called by the WantsPages setter only when the value actually changes.
		/// </summary>
		protected virtual void OnWantsPagesChanged()
		{
		}

		/// <summary>
		/// Called by the PageSize setter only when the value actually changes.
		/// </summary>
		protected virtual void OnPageSizeChanged()
		{
		}

		/// <summary>
		/// Called by the DataSource setter only when a different reference is assigned.
		/// </summary>
		protected virtual void OnDataSourceChanged()
		{
		}

		#endregion

		#region async helpers
		/// <summary>
		/// State object for one background fetch: Clear sets WasCancelled, AsyncLoadPageData reads
		/// it, and PageBeingLoaded reads the page number.
		/// </summary>
		private class AsyncFetchResult
		{
			private readonly int m_pageBeingLoaded;
			private bool m_wasCancelled;
			public AsyncFetchResult(int page)
			{
				m_pageBeingLoaded = page;
			}

			internal bool WasCancelled
			{
				[System.Diagnostics.DebuggerStepThrough]
				get
				{
					return m_wasCancelled;
				}
				[System.Diagnostics.DebuggerStepThrough]
				set
				{
					m_wasCancelled = value;
				}
			}

			internal int PageBeingLoaded
			{
				[System.Diagnostics.DebuggerStepThrough]
				get
				{
					return m_pageBeingLoaded;
				}
			}
		}
		/// <summary>
		/// Should very little work and return quickly.
		/// </summary>
		/// <param name="index"></param>
		/// <returns></returns>
		protected bool PageLoadThresholdReached(int index)
		{
			// With a PageSize of 20 moving Forwards, offsets 11 to 19 within a page qualify (index
			// 33 has offset 13 > 10); moving Backwards, offsets 0 to 9 qualify.
			if (this.Direction == ScrollDirection.Undetermined)
				return false;

			if (this.Direction == ScrollDirection.Forwards)
			{
                return (index % this.PageSize) > (this.PageSize / 2);
			}
			else
				return (index % this.PageSize) < (this.PageSize / 2);
		}

		protected void AsyncGetPage(int page)
		{
			Log.InfoFormat(LogFile.LogCategory.Collections, "Begin AsyncGetPage for page {0}", page.ToString());

            // Only one fetch runs at a time: any earlier fetch is awaited before the page is
            // checked.
            this.WaitOnAsyncFetch();

			if (!this.IsLoadingPage(page) && !this.IsPageLoaded(page))
			{
				KeyValuePairList keyArray = GetPageKeys(page);
				if (keyArray.Count > 0)
				{
					// The handler and the state are set before BeginInvoke, because
					// AsyncLoadPageData reads m_asyncState on the worker thread and
					// ResolveAndGetValue reads m_aSyncHandler to avoid a second prefetch.
					m_aSyncHandler = new AsyncGetPageHandler(AsyncLoadPageData);

					m_asyncState = new AsyncFetchResult(page);
					m_asyncResult = m_aSyncHandler.BeginInvoke(keyArray, new AsyncCallback(AsyncFetchCallback), m_asyncState);
				}
			}

			Log.Debug(LogFile.LogCategory.Collections, "End AsyncGetPage");
		}

		/// <summary>
		/// Record a list of keys and their indexes.
		/// </summary>
		/// <param name="keys"></param>
		private void AsyncLoadPageData(KeyValuePairList keys)
		{
			// Runs on a worker thread started by AsyncGetPage.
			Log.InfoFormat(LogFile.LogCategory.Collections, "Begin AsyncLoadPageData for {0} keys", keys.Count.ToString());

			IEnumerable objects;
			this.LoadData(keys, out objects);

			// Cancellation is checked only after the fetch returns, so a cancelled fetch still
			// queries the data source but writes nothing.
			if (m_asyncState.WasCancelled == false)
				this.WriteDataRange(keys, objects);
			else
				Log.Debug(LogFile.LogCategory.Collections, "AsyncLoadPageData was cancelled");

			Log.Debug(LogFile.LogCategory.Collections, "Finished with AsyncLoadPageData");
		}

		protected void AsyncFetchCallback(IAsyncResult result)
		{
			Helpers.CheckForNullReference(result, "result");

			if (m_aSyncHandler != null)
			{
				// EndInvoke completes the delegate call and rethrows any exception from
				// AsyncLoadPageData on this callback thread.
				m_aSyncHandler.EndInvoke(result);
			}

			// Clearing these marks that no fetch is pending, so later reads may start the next
			// prefetch.
			m_aSyncHandler = null;
			m_asyncResult = null;
			m_asyncState = null;

			OnTestEvent(TestEventKind.AsyncPageLoaded, 0);
		}

		#endregion

		#region IBindingList

		public event ListChangedEventHandler ListChanged
		{
			[System.Diagnostics.DebuggerStepThrough]
			add
			{
				this.m_ListChanged += value;
			}
			[System.Diagnostics.DebuggerStepThrough]
			remove
			{
				this.m_ListChanged -= value;
			}
		}

		#region ListChanged helpers

		protected virtual void OnListChanged(ListChangedEventArgs e)
		{
			// The handler is copied to a local first so an unsubscribe on another thread cannot
			// null it between the check and the call.
			ListChangedEventHandler lch = this.m_ListChanged;
			if (lch != null && !this.m_suspendNotification)
				lch(this, e);
		}

		#endregion

		#endregion

		#region UNIT_TEST adornments

		/// <summary>
		/// With the Conditional attribute, calls to this method are removed unless UNIT_TESTS is
		/// defined where the caller is compiled.
		/// </summary>
		[Conditional("UNIT_TESTS")]
		protected void OnTestEvent(TestEventKind testEvent, int page)
		{
		}

		[Conditional("UNIT_TESTS")]
		protected void OnTestEvent(TestEventKind testEvent, object key)
		{
		}

		#endregion

		#region ISupportInitialize Members

		public void BeginInit()
		{
			// Only silences ListChanged; hooks and data loading still run.
			this.m_suspendNotification = true;
		}

		public void EndInit()
		{
			// No catch-up event is raised for changes made during initialization.
			this.m_suspendNotification = false;
		}

		#endregion

		#region BindableProperties

		private void m_bindableProperties_ListChanged(object sender, KeyValuePairListChangedEventArgs e)
		{
			switch (e.Type)
			{
				case KeyValuePairListChangedType.Cleared:
					OnListChanged(new ListChangedEventArgs(ListChangedType.Reset, -1));
					break;

				case KeyValuePairListChangedType.Inserted:
				case KeyValuePairListChangedType.Set:
					PropertyDescriptor pd = GetDescriptorForPropertyName(this.ItemType, (string)e.NewValue.Key);
					// The resolved descriptor is stored as the pair's value next to the property
					// name; an unknown name throws ArgumentException here.
					this.m_bindableProperties[e.Index].Value = pd;
					if (e.Type == KeyValuePairListChangedType.Set)
					{
						OnListChanged(new ListChangedEventArgs(ListChangedType.PropertyDescriptorChanged, pd));
					}
					else
					{
						OnListChanged(new ListChangedEventArgs(ListChangedType.PropertyDescriptorAdded, pd));
					}
					break;

				case KeyValuePairListChangedType.Removed:
					PropertyDescriptor epd = GetDescriptorForPropertyName(this.ItemType, (string)e.NewValue.Key);
					OnListChanged(new ListChangedEventArgs(ListChangedType.PropertyDescriptorDeleted, epd));
					break;
			}
		}

		#endregion

		#region Helper Functions

		private PropertyDescriptor GetDescriptorForPropertyName(Type parentType, string propertyName)
		{
			// Resolves a dotted name one segment at a time: for "Address.City", "Address" is found
			// on the parent type, then "City" is looked up on its type.
			PropertyDescriptor pd = null;
			PropertyDescriptorCollection pdcoll = (PropertyDescriptorCollection)s_ItemDescriptorCache[parentType];
			if (pdcoll != null)
			{
				string currentPropertyName;
                string[] remainingPropertyNames = null;

                // handle nested names
                if (propertyName.IndexOf('.') != -1)
                {
                    // The first segment is matched here and the rest are rejoined with dots for
                    // the recursive call.
                    string[] allPropertyNames = propertyName.Split('.');
                    currentPropertyName = allPropertyNames[0];

                    remainingPropertyNames = new string[allPropertyNames.Length - 1];
                    Array.Copy(allPropertyNames, 1, remainingPropertyNames, 0, remainingPropertyNames.Length);
                }
                else
                {
                    currentPropertyName = propertyName;
                }

                foreach (PropertyDescriptor foundPd in pdcoll)
				{
					if (foundPd.Name == currentPropertyName)
					{
						pd = foundPd;
						break;
					}
				}

                if (remainingPropertyNames != null)
                {
                    string remainingPropertyName = String.Join(".", remainingPropertyNames);
                    // A DataList-typed property is resolved through its cached item type; any
                    // other property is resolved through its own declared type.
                    Type propertyType = null;

                    // must resolve nested property names for nested types
                    if (pd.PropertyType.IsSubclassOf(typeof(DataList)))
                    {
                        // this worked for DataList subclasses
                        propertyType = (Type)s_ListDescriptorCache[pd.PropertyType];
                    }
                    else
                    {
                        // this worked for nested persistent objects
                        propertyType = pd.PropertyType;
                    }

                    pd = GetDescriptorForPropertyName(propertyType, remainingPropertyName);
                }
			}
			// An unknown name, or a parent type with no cached descriptors, ends in
			// ArgumentException.
			if (pd == null)
				throw new ArgumentException(String.Format("'{0}' is not a valid property of type {1}", propertyName, this.ItemType.FullName));
			
			return pd;
		}

		private static void CacheDescriptors(Type listType)
		{
			// The check outside the lock skips locking once a type is cached; the second check
			// inside the lock stops two threads from both adding it.
			if (!s_ListDescriptorCache.ContainsKey(listType))
			{
				lock (s_ListDescriptorCache.SyncRoot)
				{
					if (!s_ListDescriptorCache.ContainsKey(listType))
					{
						object[] attributes = listType.GetCustomAttributes(typeof(BindableEntityListAttribute), false);

						if (attributes.Length == 0)
							throw new InvalidOperationException("Sub-classes of DataList should have a BindableEntityList Attribute.");
						else
						{
							BindableEntityListAttribute attr = (BindableEntityListAttribute)attributes[0];

							PropertyDescriptorCollection itemDescriptors = TypeDescriptor.GetProperties(attr.ItemType);
							s_ItemDescriptorCache[attr.ItemType] = itemDescriptors;
							// The list type is recorded before recursing, so a property whose type
							// leads back to a type already being processed is not processed again.
							s_ListDescriptorCache.Add(listType, attr.ItemType);

							foreach (PropertyDescriptor pd in itemDescriptors)
							{
								// Non-abstract DataList-typed properties are cached too, so nested
								// lists can supply descriptors for GetItemProperties; the lock is
								// re-entrant, so recursing while holding it is allowed.
								if (pd.PropertyType.IsSubclassOf(typeof(DataList)) && !pd.PropertyType.IsAbstract)
								{
									CacheDescriptors(pd.PropertyType);
								}
							}
						}
					}

				}
			}
		}

		#endregion
	}
}
