using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using Sage.DALRONO.RALNONO.Framework.Common.Collections;
using Sage.DALRONO.RALNONO.Framework.Common.Collections.Generic;
using Sage.DALRONO.RALNONO.Framework.DataTypes;
using System.Linq;

namespace Sage.DALRONO.RALNONO.Framework.BusinessLogic.Collections.Generic
{
    /// <summary>
    /// Base class for an implementation of a paging entity data source which is dedicated 
    /// to support data source of the type KEY_TYPE/ENTITY_TYPE.
    /// </summary>
    /// <typeparam name="KEY_TYPE">The type of the key.</typeparam>
    /// <typeparam name="ENTITY_TYPE">The type of the entity.</typeparam>
    public abstract class PagingEntityDataSourceBase<KEY_TYPE, ENTITY_TYPE> : IPagingPersistentListDataSource, IKeyedList<KEY_TYPE, ENTITY_TYPE> where ENTITY_TYPE : IKeyedData<KEY_TYPE>
    {
        /// <summary>
        /// Constant representing an unresolved entity.
        /// </summary>
        protected const int UNRESOLVED_OBJECT = -1;

        /// <summary>
        /// Loads this instance.
        /// </summary>
        public abstract void Load();

        /// <summary>
        /// Loads the specified load modifiers.
        /// </summary>
        /// <param name="loadModifiers">The load modifiers.</param>
        public abstract void Load(LoadModifiers loadModifiers);

        /// <summary>
        /// Loads the key range.
        /// </summary>
        /// <param name="keyList">The key list.</param>
        public abstract void LoadKeyRange(IList keyList);

        #region INIT & CTRM
        
        /// <summary>
        /// Initializes a new instance of the <see cref="PagingEntityDataSourceBase&lt;KEY_TYPE, ENTITY_TYPE&gt;"/> class.
        /// </summary>
        /// <param name="owningContext">The owning context.</param>
        public PagingEntityDataSourceBase(ContextBase owningContext)
        {
            // Set defaults.
            PageSize = s_DefaultPageSize;
            // Each position in KeyList pairs with the same position in ValueIndexes. ValueIndexes
            // holds the item's index in storage, or UNRESOLVED_OBJECT if the item has not been
            // loaded yet. The two lists must always have the same length.
            Company = owningContext;
            KeyList = new List<KEY_TYPE>();
            ValueIndexes = new List<int>();
            // LookupRelatedClasses calls a virtual method while the derived constructor has not
            // yet run.
            LookupRelatedClasses();
        }

        #endregion

        #region OVERRIDE PROPERTIES

        /// <summary>
        /// Gets or sets the business entity that created this section.
        /// </summary>
        protected ContextBase Company { get; set; }

        /// <summary>
        /// Gets or sets the storage list provided by the list engine Reset method.
        /// </summary>
        protected IList<ENTITY_TYPE> MyStorageListIntf { get; set; }

        /// <summary>
        /// Gets the keyList.
        /// </summary>
        /// <value>The keyList.</value>
        protected List<KEY_TYPE> KeyList { get; private set; }

        /// <summary>
        /// Gets the keyList that contains all of the value indexes.
        /// </summary>
        /// <value>The keyvalueList.</value>
        protected List<int> ValueIndexes { get; private set; }
        #endregion VIRTUAL PROPERTIES

        #region OVERRIDE METHODS

        /// <summary>
        /// Raises the <see cref="ListObjectCreated"/> event.
        /// </summary>
        /// <param name="e"></param>
        protected virtual void OnListObjectCreated(ObjectCreatedEventArgs e)
        {
            // Raise the ListObjectCreated event
            EventHandler<ObjectCreatedEventArgs> handler = this.ListObjectCreated;
            if (handler != null)
                handler(this, e);

            // Add the object in the correct location
            ENTITY_TYPE newItem = (ENTITY_TYPE)e.DataSourceObject;
            // SetItem places the item at the slot of its key. If the key is unknown, the item is
            // appended as a new entry.
            SetItem(newItem);

            // Save the location to the event argument
            e.ActualIndex = IndexOfKey(newItem.Key);
        }

        /// <summary>
        /// Raises the <see cref="ListCapacityChanged"/> event.
        /// </summary>
        /// <param name="e"></param>
        protected virtual void OnListCapacityChanged(CapacityChangedEventArgs e)
        {
            EventHandler<CapacityChangedEventArgs> handler = this.ListCapacityChanged;
            if (handler != null)
                handler(this, e);
        }

        /// <summary>
        /// Raises the <see cref="KeyObjectCreated"/> event.
        /// </summary>
        /// <param name="e"></param>
        protected virtual void OnKeyObjectCreated(ObjectCreatedEventArgs e)
        {
            EventHandler<ObjectCreatedEventArgs> handler = this.KeyObjectCreated;
            if (handler != null)
                handler(this, e);

            // Validate the generated key
            KEY_TYPE newKey = (KEY_TYPE)e.DataSourceObject;
            // Null keys and duplicate keys are ignored. A new key gets an unresolved slot, which a
            // later page load fills in.
            if (newKey != null && (KeyList.IndexOf(newKey) < 0))
            {
                KeyList.Add(newKey);
                ValueIndexes.Add(UNRESOLVED_OBJECT);
            }
        }
        #endregion VIRTUAL METHODS

        #region PROTECTED METHODS

        /// <summary>
        /// This is an optional overridable method HierarchicalListEntitySource classes
        /// that allows them to load and save additional related classes.
        /// </summary>
        /// <param name="attrList">The attribute list.</param>
        protected virtual void IdentifyRelatedFrameworkTypes(object[] attrList)
        {
        }
        #endregion

        #region PRIVATE METHODS

        private void LookupRelatedClasses()
        {
            object[] list = typeof(ENTITY_TYPE).GetCustomAttributes(typeof(RelatedFrameworkTypesAttribute), false);

            // Override per documentation.
            IdentifyRelatedFrameworkTypes(list);
        }

        /// <summary>
        /// Handles the ListChanged event of the SearchableCollection control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.ComponentModel.ListChangedEventArgs"/> instance containing the event data.</param>
        void SearchableCollection_ListChanged(object sender, System.ComponentModel.ListChangedEventArgs e)
        {
            if (e.ListChangedType == ListChangedType.Reset)
            {
                // Once storage is reset, every old storage index is stale. The key map is rebuilt
                // from storage order, and every entry is marked resolved.
                SynchronizeKeyIndexes();
            }
        }

        /// <summary>
        /// Synchronizes the key indexes.
        /// </summary>
        private void SynchronizeKeyIndexes()
        {
            // Without storage the key map is left unchanged.
            if (MyStorageListIntf != null)
            {
                KeyList.Clear();
                ValueIndexes.Clear();

                for (int index = 0; index < MyStorageListIntf.Count; index++)
                {
                    ENTITY_TYPE item = MyStorageListIntf[index];
                    KeyList.Add(item.Key);
                    ValueIndexes.Add(index);
                }
                return;
            }
        }

        /// <summary>
        /// Gets the page for the index.
        /// </summary>
        /// <param name="index">The index.</param>
        /// <returns></returns>
        private int GetPageFor(int index)
        {
            // With PageSize 20, index 45 is on page 2, which covers indexes 40 to 59. A PageSize
            // of 0 would throw DivideByZeroException here.
            return index / PageSize;
        }

        /// <summary>
        /// Gets the specified page.
        /// </summary>
        /// <param name="page">The page.</param>
        private void GetPage(int page)
        {
            List<KeyValuePair<KEY_TYPE, int>> loadList = GetMissingKeysForPage(page);
            LoadKeyRange(loadList);
        }

        /// <summary>
        /// This function returns the missing keys for a given page.
        /// </summary>
        /// <param name="page">The page.</param>
        /// <returns></returns>
        private List<KeyValuePair<KEY_TYPE, int>> GetMissingKeysForPage(int page)
        {
            List<KeyValuePair<KEY_TYPE, int>> loadList = new List<KeyValuePair<KEY_TYPE, int>>(PageSize);

            int startIndex, endIndex;
            GetPageRange(page, out startIndex, out endIndex);

            // A page that starts at or past Count gives an empty range, because endIndex is capped
            // at Count.
            if (startIndex > Count)
            {
                return loadList;
            }

            for (int index = startIndex; index < endIndex; index++)
            {
                KEY_TYPE currentKey = KeyList[index];
                // Only unresolved slots are requested, so rows that are already loaded are not
                // fetched again.
                if (ValueIndexes[index] < 0)
                {
                    KeyValuePair<KEY_TYPE, int> currentPair = new KeyValuePair<KEY_TYPE, int>(currentKey, index);
                    loadList.Add(currentPair);
                }
            }

            return loadList;
        }


        /// <summary>
        /// Gets the page range.
        /// </summary>
        /// <param name="page">The page.</param>
        /// <param name="startIndex">The start index.</param>
        /// <param name="endIndex">The end index.</param>
        private void GetPageRange(int page, out int startIndex, out int endIndex)
        {
            startIndex = page * PageSize;
            // The last page is cut short. With 45 keys and a PageSize of 20, page 2 covers indexes
            // 40 to 44.
            endIndex = Math.Min(startIndex + PageSize, KeyList.Count);
        }
        #endregion PRIVATE METHODS

        #region PUBLIC METHODS
        /// <summary>
        /// If the list is a list of keys, this method will fully resolve all keys into items.
        /// </summary>
        public void FullyResolveItems()
        {
            // 45 keys with a PageSize of 20 gives 3 pages. All missing keys are gathered first, so
            // LoadKeyRange is called only once.
            int pageCount = (int)Math.Ceiling((double)KeyList.Count / (double)PageSize);
            List<KeyValuePair<KEY_TYPE, int>> loadList = new List<KeyValuePair<KEY_TYPE, int>>();
            for (int index = 0; index < pageCount; index++)
            {
                loadList.AddRange(GetMissingKeysForPage(index));
            }

            LoadKeyRange(loadList);
        }

        /// <summary>
        /// Resets the IPersistentList implementation that this data source is associated with.
        /// </summary>
        /// <param name="loadedValues"></param>
        public void Reset(IList loadedValues)
        {
            //Back out init
            DataList<ENTITY_TYPE> searchableLoadedValues = MyStorageListIntf as DataList<ENTITY_TYPE>;
            // The handler is unhooked from the old storage, so a list that has been replaced no
            // longer triggers a resync of this map.
            if (searchableLoadedValues != null)
            {
                searchableLoadedValues.ListChanged -= new ListChangedEventHandler(SearchableCollection_ListChanged);
            }

            if (loadedValues != null)
            {
                MyStorageListIntf = loadedValues as IList<ENTITY_TYPE>;
                searchableLoadedValues = MyStorageListIntf as DataList<ENTITY_TYPE>;
                if (searchableLoadedValues != null)
                {
                    searchableLoadedValues.ListChanged += new ListChangedEventHandler(SearchableCollection_ListChanged);
                }
                // Rebuilds the key map right away, because the new storage may already hold items.
                SynchronizeKeyIndexes();
            }
        }
        #endregion
        #region Instance Variables
        /// <summary>
        /// Shared by all instances. It only sets the starting PageSize, which callers may change
        /// afterwards.
        /// </summary>
        private static ushort s_DefaultPageSize = 20;

        /// <summary>
        /// An event raised when a new collection has been created.
        /// </summary>
        /// <remarks>If the application receives this event, it should create a new instance of some
        /// data source type for the TDataType, initialize and return it back to the source.</remarks>
        public event EventHandler<ObjectCreatedEventArgs> ListObjectCreated;

        /// <summary>
        /// An event raised when the capacity of the list changes.
        /// </summary>
        public event EventHandler<CapacityChangedEventArgs> ListCapacityChanged;

        /// <summary>
        /// The event to create instances of a TKeyType for the DataList.
        /// </summary>
        public event EventHandler<ObjectCreatedEventArgs> KeyObjectCreated;

        #endregion
        #region IPersistentListDataSource Members

        /// <summary>
        /// Gets a data source object for the specified index value, without applying
        /// any initialization transforms.
        /// </summary>
        /// <param name="index"></param>
        /// <returns>An instance of the source list object containing partially
        /// initialized data.  null if the index is not valid.</returns>
        public object GetDataForIndex(int index)
        {
            object value = null;
            if (index >= 0 && index < KeyList.Count)
            {
                // The key is returned, not the entity, so the caller resolves the entity itself.
                value = KeyList[index];
            }

            return value;
        }
        #endregion

        #region IPagingPersistentListDataSource Members

        /// <summary>
        /// Gets or sets the size of the page used by the paging data source.
        /// </summary>
        /// <value>An integer.</value>
        public ushort PageSize { get; set; }

        #endregion

        #region IKeyedList<KEY_TYPE,ENTITY_TYPE> Members

        /// <summary>
        /// Keyses the has been resolved.
        /// </summary>
        /// <param name="key">The key.</param>
        /// <returns></returns>
        public bool KeyHasBeenResolved(object key)
        {

            // An unknown key gives index -1, which makes ValueIndexes throw
            // ArgumentOutOfRangeException.
            int index = KeyList.IndexOf((KEY_TYPE)key);
            return (UNRESOLVED_OBJECT != ValueIndexes[index]);
        }

        /// <summary>
        /// Gets the <typeparamref name="ENTITY_TYPE"/> with the specified key.
        /// </summary>
        /// <value></value>
        /// <exception cref="KeyNotFoundException">Attempted access of a non-existing item.</exception>
        public ENTITY_TYPE GetItemByKey(KEY_TYPE key)
        {
            int index = IndexOfKey(key);
            if (index >= 0 && index < KeyList.Count)
            {
                return GetItemByIndex(index);
            }

            throw new KeyNotFoundException();
        }

        public ENTITY_TYPE GetItemByIndex(int index)
        {
            if (index >= 0 && index < KeyList.Count)
            {
                if (MyStorageListIntf != null)
                {
                    int valueIndex = ValueIndexes[index];
                    //Check to see if the*value is unresolved.
                    if (valueIndex == UNRESOLVED_OBJECT)
                    {
                        // Loading the whole page is expected to resolve this slot through
                        // OnListObjectCreated. If it stays unresolved, the storage read below
                        // fails with index -1.
                        GetPage(GetPageFor(index));

                        //After loading the page get our new value index.
                        valueIndex = ValueIndexes[index];
                    }
                    return MyStorageListIntf[valueIndex];
                }
                // Without storage, a valid index gives default rather than throwing.
                return default(ENTITY_TYPE);
            }

            // Exception message should be consistent with the message used by .Net when attemping to reference an item that does not exist.
            throw new ArgumentOutOfRangeException("index");
        }

        public void SetItem(ENTITY_TYPE value)
        {
            int keyIndex = IndexOfKey(value.Key);
            // Passing UNRESOLVED_OBJECT as the desired index lets the key's current position
            // decide where the item goes.
            SetItemByIndex(UNRESOLVED_OBJECT, keyIndex, value);
        }

        /// <summary>
        /// Implemenation of SetItem that can be called by an indexer based access (this[index]=....) 
        /// or by a key based access to disambiguate their unique requirements
        /// </summary>
        /// <param name="desiredIndex">The expected location of the value.</param>
        /// <param name="keyIndex">The actual location of the value by underlying key or -1 if no entry currently exists for the provided key</param>
        /// <param name="value">Value to be aded/updated.</param>
        private void SetItemByIndex(int desiredIndex, int keyIndex, ENTITY_TYPE value)
        {
            //Determine the actual key index to use based upon what information we were provided.
            int actualKeyIndex = UNRESOLVED_OBJECT;
            // Four cases. A desired index alone overwrites the key at that slot. An existing key
            // alone keeps its slot. Both agreeing behaves the same as the key-alone case. Neither
            // known appends a new entry. A key found at a different slot from the desired one is
            // rejected, so that keys stay unique.
            if (desiredIndex >= 0 && keyIndex < 0)
            {
                actualKeyIndex = desiredIndex;
                KeyList[actualKeyIndex] = value.Key;
            }
            else if (desiredIndex < 0 && keyIndex >= 0)
            {
                actualKeyIndex = keyIndex;
            }
            else if (desiredIndex == keyIndex && keyIndex >= 0)
            {
                actualKeyIndex = desiredIndex;
                KeyList[actualKeyIndex] = value.Key;
            }
            else if (desiredIndex < 0 && keyIndex < 0)
            {
                Add(value);
                return;
            }
            else
            {
                throw new ArgumentException("An entity with the same key already exists at another index in the collection");
            }

            //Determine the location of the value and replace it.  If value location is unkown add it to the end
            //of the storage list.
            if (MyStorageListIntf != null)
            {
                int valueIndex = ValueIndexes[actualKeyIndex];
                if (valueIndex == UNRESOLVED_OBJECT)
                {
                    // The first value for a slot is appended to storage, and its storage position
                    // is recorded.
                    ValueIndexes[actualKeyIndex] = MyStorageListIntf.Count;
                    MyStorageListIntf.Add(value);
                    return;
                }
                MyStorageListIntf[valueIndex] = value;
            }
        }

        /// <summary>
        /// Define a non-generic interface so that child types can override
        /// the generic collection methods explicitly.
        /// </summary>
        /// <param name="key"></param>
        public void RemoveByKey(KEY_TYPE key)
        {
            int index = IndexOfKey(key);
            if (index >= 0)
            {
                // Keys that are not in the list are ignored and do not throw.
                RemoveAt(index);
            }
        }
        #endregion

        #region IDictionary<KEY_TYPE,ENTITY_TYPE> Members

        /// <summary>
        /// Determines whether the <see cref="T:System.Collections.Generic.IDictionary`2"></see> contains an element with the specified key.
        /// </summary>
        /// <param name="key">The key to locate in the <see cref="T:System.Collections.Generic.IDictionary`2"></see>.</param>
        /// <returns>
        /// True if the <see cref="T:System.Collections.Generic.IDictionary`2"></see> contains an element with the key; otherwise, false.
        /// </returns>
        /// <exception cref="T:System.ArgumentNullException">
        /// 	<paramref name="key"></paramref> is null.
        /// </exception>
        public bool ContainsKey(KEY_TYPE key)
        {
            bool retVal = KeyList.Contains(key);
            return retVal;
        }

        /// <summary>
        /// Determines the index of a key in the <see cref="T:System.Collections.Generic.IDictionary`2"></see>.
        /// </summary>
        /// <param name="key">The key to locate in the <see cref="T:System.Collections.Generic.IDictionary`2"></see>.</param>
        /// <returns>
        /// The index of key if found in the list; otherwise, -1.
        /// </returns>
        /// <exception cref="T:System.ArgumentNullException">
        /// 	<paramref name="key"></paramref> is null.
        /// </exception>
        public int IndexOfKey(KEY_TYPE key)
        {
            return KeyList.IndexOf(key);
        }

        /// <summary>
        /// Gets an <see cref="T:System.Collections.Generic.ICollection`1"></see> containing the keys of the <see cref="T:System.Collections.Generic.IDictionary`2"></see>.
        /// </summary>
        public ICollection<KEY_TYPE> Keys
        {
            // Hands out the live internal key list. Changing it breaks its pairing with
            // ValueIndexes.
            get { return KeyList; }
        }

        /// <summary>
        /// Gets an <see cref="T:System.Collections.Generic.ICollection`1"></see> containing the values in the <see cref="T:System.Collections.Generic.IDictionary`2"></see>.
        /// </summary>
        public ICollection<ENTITY_TYPE> Values
        {
            // Storage order is the order values were loaded, which can differ from key order. This
            // is null when there is no storage.
            get { return MyStorageListIntf; }
        }

        /// <summary>
        /// Gets the value associated with the specified key.
        /// </summary>
        /// <param name="key">The key whose value to get.</param>
        /// <param name="value">When this method returns, the value associated with the specified key, if the key is found; otherwise, the default value for the type of the <paramref name="value"></paramref> parameter. This parameter is passed uninitialized.</param>
        /// <returns>
        /// True if the object that implements <see cref="T:System.Collections.Generic.IDictionary`2"></see> contains an element with the specified key; otherwise, false.
        /// </returns>
        /// <exception cref="T:System.ArgumentNullException">
        /// 	<paramref name="key"></paramref> is null.
        /// </exception>
        public bool TryGetValue(KEY_TYPE key, out ENTITY_TYPE value)
        {
            bool haveValue = false;
            value = default(ENTITY_TYPE);

            // Reading the value can trigger a page load when the key is not yet resolved.
            if (ContainsKey(key))
            {
                value = GetItemByKey(key);
                haveValue = true;
            }
            return haveValue;
        }

        /// <summary>
        /// Gets or sets the <typeparamref name="ENTITY_TYPE"/> with the specified key.
        /// </summary>
        /// <value></value>
        /// <remarks>Key parameter cannot be null.  Value parameter must have non-null non-empty key.</remarks>
        /// <exception cref="ArgumentException">Indexer key parameter and value parameter have non-matching keys.</exception>
        public ENTITY_TYPE this[KEY_TYPE key]
        {
            get
            {
                // Get item will throw an appropriate exception if the key is not found
                return GetItemByKey(key);
            }
            set
            {
                // Ensure the indexer argument matches the provided entity key.
                if (value.Key.Equals(key) == false)
                {
                    throw new ArgumentException("Supplied indexer argument must match the Key of the supplied item");
                }

                SetItem(value);
            }
        }
        #endregion

        #region IList<ENTITY_TYPE> Members

        /// <summary>
        /// Determines the index of a specific item in the <see cref="T:System.Collections.Generic.IList`1"></see>.
        /// </summary>
        /// <param name="item">The object to locate in the <see cref="T:System.Collections.Generic.IList`1"></see>.</param>
        /// <returns>
        /// The index of item if found in the list; otherwise, -1.
        /// </returns>
        public int IndexOf(ENTITY_TYPE item)
        {
            return IndexOfKey(item.Key);
        }

        /// <summary>
        /// Inserts an item to the <see cref="T:System.Collections.Generic.IList`1"></see> at the specified index.
        /// </summary>
        /// <param name="index">The zero-based index at which item should be inserted.</param>
        /// <param name="item">The object to insert into the <see cref="T:System.Collections.Generic.IList`1"></see>.</param>
        /// <exception cref="T:System.ArgumentOutOfRangeException">
        /// 	<paramref name="index"></paramref> is not a valid index in the <see cref="T:System.Collections.Generic.IList`1"></see>.
        /// </exception>
        /// <seealso href="ICollection"/>
        /// <exception cref="ArgumentException">Attempted insert with a key already existing in the collection</exception>
        /// <exception cref="ArgumentNullException">The parameter 'item' cannot be null</exception>
        public virtual void Insert(int index, ENTITY_TYPE item)
        {
            // Keys must be unique. An item with a duplicate key throws before any list is changed.
            if (IndexOfKey(item.Key) >= 0)
            {
                throw new ArgumentException("A value with the same key already exists", "item");
            }

            // Inserting shifts the key positions, but storage positions do not move, because the
            // value is always appended at the end of storage.
            KeyList.Insert(index, item.Key);
            ValueIndexes.Insert(index, UNRESOLVED_OBJECT);

            //Add the value to the end of the storage collection.
            if (MyStorageListIntf != null)
            {
                ValueIndexes[index] = MyStorageListIntf.Count;
                MyStorageListIntf.Add(item);
            }
        }

        /// <summary>
        /// Removes the <see cref="T:System.Collections.Generic.IList`1"></see> item at the specified index.
        /// </summary>
        /// <param name="index">The zero-based index of the item to remove.</param>
        /// <exception cref="T:System.ArgumentOutOfRangeException">
        /// 	<paramref name="index"></paramref> is not a valid index in the <see cref="T:System.Collections.Generic.IList`1"></see>.
        /// </exception>
        /// <seealso href="ICollection"/>
        public virtual void RemoveAt(int index)
        {
            // For an unresolved slot this is -1, and storage is then left untouched.
            int myStorageIndex = ValueIndexes[index];

            KeyList.RemoveAt(index);
            ValueIndexes.RemoveAt(index);

            //If the item was in the actual storage list, remove it from there too
            if (MyStorageListIntf != null && myStorageIndex != UNRESOLVED_OBJECT)
            {
                //Determine if the removed value index was in the middle of the collection
                for (int valueIndex = 0; valueIndex < ValueIndexes.Count; valueIndex++)
                {
                    // Each entry after the removed storage position moves down by one. For
                    // example, removing storage index 2 changes 3 into 2 and 5 into 4.
                    if (ValueIndexes[valueIndex] >= myStorageIndex)
                    {
                        ValueIndexes[valueIndex]--;
                    }
                }

                MyStorageListIntf.RemoveAt(myStorageIndex);
            }
        }

        /// <summary>
        /// Gets or sets the <typeparamref name="ENTITY_TYPE"/> at the specified index.
        /// </summary>
        /// <value></value>
        public ENTITY_TYPE this[int index]
        {
            get
            {
                // Get item by index will determine the appropriate actions to perform
                // based on the state of the dataList storage.
                return GetItemByIndex(index);
            }
            set
            {
                // The setter only replaces existing positions and never grows the list.
                if ((index < 0) || (index >= KeyList.Count))
                {
                    // Exception message should be consistent with the message used by .Net when attemping to reference an item that does not exist.
                    throw new ArgumentOutOfRangeException("index");
                }

                int keyIndex = IndexOfKey(value.Key);
                SetItemByIndex(index, keyIndex, value);
            }
        }

        /// <summary>
        /// Adds an item to the <see cref="T:System.Collections.Generic.ICollection`1"></see>.
        /// </summary>
        /// <param name="item">The object to add to the <see cref="T:System.Collections.Generic.ICollection`1"></see>.</param>
        /// <seealso href="ICollection"/>
        /// <exception cref="ArgumentException">Attempted insert with a key already existing in the collection</exception>
        /// <exception cref="ArgumentNullException">The parameter 'item' cannot be null</exception>
        public virtual void Add(ENTITY_TYPE item)
        {
            //Verify the item is not already in our key collection
            if (IndexOfKey(item.Key) >= 0)
            {
                throw new ArgumentException("A value with the same key already exists", "item");
            }

            //Add the key to our internal key collection.
            int keyIndex = KeyList.Count;
            KeyList.Add(item.Key);
            ValueIndexes.Add(UNRESOLVED_OBJECT);

            //Add the value to the end of the storage collection.
            if (MyStorageListIntf != null)
            {
                ValueIndexes[keyIndex] = MyStorageListIntf.Count;
                MyStorageListIntf.Add(item);
            }
        }

        /// <summary>
        /// Removes all items from the <see cref="T:System.Collections.Generic.ICollection`1"></see>.
        /// </summary>
        /// <seealso href="ICollection"/>
        public virtual void Clear()
        {
            // The keys are cleared together with storage, so no slot is left pointing at a storage
            // index that no longer exists.
            KeyList.Clear();
            ValueIndexes.Clear();
            if (MyStorageListIntf != null)
            {
                MyStorageListIntf.Clear();
            }
        }

        /// <summary>
        /// Determines whether the <see cref="T:System.Collections.Generic.ICollection`1"></see> contains a specific value.
        /// </summary>
        /// <param name="item">The object to locate in the <see cref="T:System.Collections.Generic.ICollection`1"></see>.</param>
        /// <returns>
        /// True if <paramref name="item"/> is found in the <see cref="T:System.Collections.Generic.ICollection`1"></see>; otherwise, false.
        /// </returns>
        public bool Contains(ENTITY_TYPE item)
        {
            // This is the only method that has different search behavior from IDictionary.  It simplifies code
            // to have UnitOfWork/AR locally provide an implementation that does an explicit search of the values
            // collection until .net 4.0 is released.
            return KeyList.Contains(item.Key);
        }

        /// <summary>
        /// Copies the elements of the <see cref="T:System.Collections.Generic.ICollection`1"></see> to an <see cref="T:System.Array"></see>, starting at a particular <see cref="T:System.Array"></see> index.
        /// </summary>
        /// <param name="array">The one-dimensional <see cref="T:System.Array"></see> that is the destination of the elements copied from <see cref="T:System.Collections.Generic.ICollection`1"></see>. The <see cref="T:System.Array"></see> must have zero-based indexing.</param>
        /// <param name="arrayIndex">The zero-based index in <paramref name="array"></paramref> at which copying begins.</param>
        /// <exception cref="ArgumentOutOfRangeException">
        ///     <paramref name="array">.</paramref>is null.
        /// </exception>
        /// <exception cref="ArgumentOutOfRangeException">
        ///     <paramref name="arrayIndex">.</paramref>is less than 0.
        /// </exception>
        /// <exception cref="ArgumentException">
        ///    <paramref name="array">.</paramref>is multidimensional.-or-<paramref name="arrayIndex">.</paramref>is equal to or greater than the length of <paramref name="array"/>.-or-The number of elements in the source <see cref="T:System.Collections.Generic.ICollection`1"></see> is greater than the available space from <paramref name="arrayIndex"/> to the end of the destination <paramref name="array"/>.-or-Type <typeparamref name="ENTITY_TYPE"/> cannot be.
        /// </exception>
        public void CopyTo(ENTITY_TYPE[] array, int arrayIndex)
        {
            if (MyStorageListIntf != null)
            {
                if (array == null)
                {
                    throw new ArgumentNullException("array");
                }
                else if (arrayIndex < 0)
                {
                    throw new ArgumentOutOfRangeException("arrayIndex");
                }
                else if (((array.Length + arrayIndex) < KeyList.Count) || (array.Rank > 1) || (arrayIndex >= array.Length))
                {
                    throw new ArgumentException("array");
                }
                else
                {
                    // All pages are loaded up front, so the copy below does not go back to the
                    // source once per page.
                    FullyResolveItems();

                    int index = arrayIndex;
                    // Items are copied in key order, not in storage order.
                    foreach (KEY_TYPE key in KeyList)
                    {
                        array[index] = this[key];
                        index++;
                    }
                }
            }

            // Other situations are trivial
        }

        /// <summary>
        /// Gets the number of elements contained in the <see cref="T:System.Collections.Generic.ICollection`1"></see>.
        /// </summary>
        /// <returns>
        /// The number of elements contained in the <see cref="T:System.Collections.Generic.ICollection`1"></see>.
        /// </returns>
        public int Count
        {
            // Count is the number of keys, loaded or not, and it may be larger than the number of
            // items in storage.
            get { return KeyList.Count; }
        }

        /// <summary>
        /// Gets a value indicating whether the <see cref="T:System.Collections.Generic.ICollection`1"></see> is read-only.
        /// </summary>
        /// <value></value>
        /// <returns>true if the <see cref="T:System.Collections.Generic.ICollection`1"></see> is read-only; otherwise, false.</returns>
        public bool IsReadOnly
        {
            get { return false; }
        }

        /// <summary>
        /// Removes the first occurrence of a specific object from the <see cref="T:System.Collections.Generic.ICollection`1"></see>.
        /// </summary>
        /// <param name="item">The object to remove from the <see cref="T:System.Collections.Generic.ICollection`1"></see>.</param>
        /// <returns>
        /// True if <paramref name="item"/> was successfully removed from the <see cref="T:System.Collections.Generic.ICollection`1"></see>; otherwise, false. This method also returns false if <paramref name="item"/> is not found in the original <see cref="T:System.Collections.Generic.ICollection`1"></see>.
        /// </returns>
        /// <seealso href="ICollection"/>
        public virtual bool Remove(ENTITY_TYPE item)
        {
            // This is the only method that has different search behavior from IDictionary.  It simplifies code
            // to have UnitOfWork/AR locally provide an implementation that does an explicit search of the values
            // collection until .net 4.0 is released.
            bool retVal = false;
            int index = IndexOfKey(item.Key);
            if (index >= 0)
            {
                RemoveAt(index);
                retVal = true;
            }
            return retVal;
        }
        #endregion

        #region IEnumerable<ENTITY_TYPE> Members

        /// <summary>
        /// Returns an enumerator that iterates through the collection.
        /// </summary>
        /// <returns>
        /// A <see cref="T:System.Collections.Generic.IEnumerator`1"></see> that can be used to iterate through the collection.
        /// </returns>
        public IEnumerator<ENTITY_TYPE> GetEnumerator()
        {
            // Enumerating loads pages lazily as each index is reached. Changing the list during
            // enumeration shifts the positions being read.
            for (int index = 0; index < ValueIndexes.Count; index++)
            {
                yield return this[index];
            }
        }

        #endregion

        #region IEnumerable Members

        /// <summary>
        /// Returns an enumerator that iterates through a collection.
        /// </summary>
        /// <returns>
        /// An <see cref="T:System.Collections.IEnumerator"></see> object that can be used to iterate through the collection.
        /// </returns>
        IEnumerator IEnumerable.GetEnumerator()
        {
            return this.GetEnumerator();
        }
        #endregion
    }
}
