/*
 * A keyed, bindable list of entities whose storage and persistence are pluggable. Collection calls
 * go through a family of accessor properties, which use the data source itself when it implements
 * the needed interface. Otherwise they fall back to a lazily created KeyedDataList, which
 * Initialize also hands to the source and the sink so that all three share one list. Loads go to
 * the source and Save goes to the sink, and both do nothing when these are absent. Every removal
 * runs through RemoveItem, which resolves the missing index or key, raises RemovingItem, removes
 * the item, then raises RemovedItem.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;

using ACSFrameworkBLCommon  = Sage.DALRONO.RALNONO.Framework.Common;
using ACSFrameworkBLCGen    = Sage.DALRONO.RALNONO.Framework.Common.Collections.Generic;
using ACSFrameworkDataTypes = Sage.DALRONO.RALNONO.Framework.DataTypes;

#pragma warning disable 1591

namespace Sage.DALRONO.RALNONO.Framework.BusinessLogic.Collections.Generic
{
    /// <summary>
    /// ENTITY_TYPE must expose its key through IKeyedData, because removal reads Key from items.
    /// The explicit non-generic IList members wrap the generic ones after a type check.
    /// </summary>
    public class PersistentList<ENTITY_KEY_TYPE, ENTITY_TYPE> :
        ACSFrameworkBLCGen.IKeyedList<ENTITY_KEY_TYPE, ENTITY_TYPE>,
        ACSFrameworkBLCGen.ISearchableCollection<ENTITY_TYPE>,
        ACSFrameworkBLCGen.ISortableCollection<ENTITY_TYPE>,
        ISupportInitialize,
        IPredicatedLoad<ENTITY_TYPE>,
        IPersistentListEvents, System.Collections.IList
        where ENTITY_TYPE : ACSFrameworkDataTypes.IKeyedData<ENTITY_KEY_TYPE>
    {
        /// <summary>
        /// Backing field for LoadedValues; it stays null until LoadedValues is first read.
        /// </summary>
        private ACSFrameworkBLCGen.KeyedDataList<ENTITY_KEY_TYPE, ENTITY_TYPE>  m_loadedValues;
        /// <summary>
        /// True only while RemoveItem runs, so LoadedValues_ListChanged can tell a removal that
        /// RemoveItem will report itself from a deletion made some other way.
        /// </summary>
        private bool                                                            m_removingAnItem;
        /// <summary>
        /// Subscriber chains for the three events. Each stays null until a handler is added, and
        /// the raisers skip invocation while it is null.
        /// </summary>
        private ACSFrameworkBLCommon.SafeDelegate                               m_ListChangedDelegates,
                                                                                m_RemovingItemDelegates,
                                                                                m_RemovedItemDelegates;

//  protected: Access points to the items in the list in different "modes"
        protected ACSFrameworkBLCGen.IKeyedList<ENTITY_KEY_TYPE, ENTITY_TYPE>   KeyedList_KT_Interface
        {
            // Returns the data source when it implements the keyed list interface, else
            // LoadedValues. With no data source, or with one that only loads, every keyed call
            // works on the in-memory list.
            get
            {
//  The list may either be directly our base object...
                ACSFrameworkBLCGen.IKeyedList<ENTITY_KEY_TYPE, ENTITY_TYPE> retVal = DataSource as ACSFrameworkBLCGen.IKeyedList<ENTITY_KEY_TYPE, ENTITY_TYPE>;

//  ...or it may be our base's base object

                if (null == retVal)
                {
                    retVal =    LoadedValues;
                }

                return retVal;
            }
        }

//-----------------------------------------------------------------
        protected System.Collections.Generic.IList<ENTITY_TYPE> List_T_Interface
        {
            // Same fallback rule as the keyed view. A source may implement some of these
            // interfaces but not others, so different calls can land on different objects.
            get
            {
//  The list may either be directly our base object...
                IList<ENTITY_TYPE> retVal = DataSource as IList<ENTITY_TYPE>;

//  ...or it may be our base's base object

                if (null == retVal)
                {
                    retVal =    LoadedValues;
                }

                return retVal;
            }
        }

//-----------------------------------------------------------------
        protected ICollection<ENTITY_TYPE> Collection_T_Interface
        {
            get
            {
//  The list may either be directly our base object...
                ICollection<ENTITY_TYPE> retVal = DataSource as ICollection<ENTITY_TYPE>;

//  ...or it may be our base's base object

                if (null == retVal)
                {
                    retVal =    LoadedValues;
                }

                return retVal;
            }
        }

//-----------------------------------------------------------------
        protected IEnumerable<ENTITY_TYPE> Enumerable_T_Interface
        {
            get
            {
//  The list may either be directly our base object...
                IEnumerable<ENTITY_TYPE> retVal = DataSource as IEnumerable<ENTITY_TYPE>;

//  ...or it may be our base's base object

                if (null == retVal)
                {
                    retVal =    LoadedValues;
                }

                return retVal;
            }
        }

//-----------------------------------------------------------------
        protected IEnumerable EnumerableInterface
        {
            get
            {
//  The list may either be directly our base object...
                IEnumerable retVal = DataSource as IEnumerable;

//  ...or it may be our base's base object

                if (null == retVal)
                {
                    retVal =    LoadedValues;
                }

                return retVal;
            }
        }

//-----------------------------------------------------------------
        protected ISupportInitialize SupportInitializeInterface
        {
            // BeginInit and EndInit reach the source when it supports initialization, otherwise
            // LoadedValues.
            get
            {
//  The list may either be directly our base object...
                ISupportInitialize retVal =     DataSource as ISupportInitialize;

//  ...or it may be our base's base object

                if (null == retVal)
                {
                    retVal =    LoadedValues;
                }

                return retVal;
            }
        }

//-----------------------------------------------------------------
        protected ACSFrameworkBLCGen.ISearchableCollection<ENTITY_TYPE> SearchableCollection_T_Interface
        {
            get
            {
//  The list may either be directly our base object...
                ACSFrameworkBLCGen.ISearchableCollection<ENTITY_TYPE> retVal
                    =   DataSource as ACSFrameworkBLCGen.ISearchableCollection<ENTITY_TYPE>;

//  ...or it may be our base's base object

                if (null == retVal)
                {
                    retVal = LoadedValues;
                }

                return retVal;
            }
        }

//-----------------------------------------------------------------
        protected ACSFrameworkBLCGen.KeyedDataList<ENTITY_KEY_TYPE, ENTITY_TYPE>    LoadedValues
        {
            get
            {
                // The list is created and subscribed in one place, on first access, so the
                // ListChanged forwarding is attached exactly once.
                if (null == m_loadedValues)
                {
                    m_loadedValues              = new ACSFrameworkBLCGen.KeyedDataList<ENTITY_KEY_TYPE, ENTITY_TYPE>();
                    m_loadedValues.ListChanged  += new System.ComponentModel.ListChangedEventHandler(LoadedValues_ListChanged);
                }

                return m_loadedValues;
            }
        }

        /// <summary>
        /// Forwards every change of the in-memory list to this list's ListChanged subscribers
        /// first. For a deletion that did not come through RemoveItem, it then raises RemovedItem
        /// with only the index, sending default key and item because neither is known here.
        /// </summary>
        private void LoadedValues_ListChanged
        (
            object                                      sender,
            System.ComponentModel.ListChangedEventArgs  e
        )
        {
            OnListChanged(e);

            if
            (
                ListChangedType.ItemDeleted == e.ListChangedType
                &&
                !m_removingAnItem
            )
            {
                OnRemovedItem(e.NewIndex, default(ENTITY_KEY_TYPE), default(ENTITY_TYPE));
            }
        }

//  protected: Data engines
        protected IPersistentListDataSource     DataSource  { get; private set; }
        /// <summary>
        /// Both engines are set only by Initialize and either may be null. Loads, saves and the
        /// resolve or reset steps that need one are then skipped.
        /// </summary>
        protected IPersistentListDataSink       DataSink    { get; private set; }

//  protected: State info
        protected bool  HasListChangedListeners { get { return null != m_ListChangedDelegates; } }

//  Infrastructure methods for the object
        public virtual void Initialize
        (
            IPersistentListDataSource   desiredLoadBehavior,
            IPersistentListDataSink     desiredSaveBehavior
        )
        {
            // The source is assigned and Reset with LoadedValues, which creates the list if
            // needed, before the sink is initialized. Both therefore receive the same list
            // instance. Calling Initialize again swaps the engines but keeps that list.
            DataSource  =                   desiredLoadBehavior;
            if  (null != DataSource)        DataSource.Reset(LoadedValues);
            DataSink    =                   desiredSaveBehavior;
            if  (null != DataSink)          DataSink.Initialize(LoadedValues);
            return;
        }

//-----------------------------------------------------------------
        public virtual void Load()
        {
            // Without a data source, loading does nothing and the list keeps its current items.
            if  (null != DataSource)
            {
                DataSource.Load();
            }
            return;
        }

//-----------------------------------------------------------------
        public virtual void Load(ACSFrameworkBLCGen.LoadModifiers loadModifiers)
        {
            if  (null != DataSource)
            {
                DataSource.Load(loadModifiers);
            }
            return;
        }

//-----------------------------------------------------------------
        public virtual void Load(Predicate<ENTITY_TYPE> includeMatches)
        {
            // Without a data source nothing is loaded or filtered, even when a predicate is given.
            if  (null != DataSource)
            {
                // A null predicate means no filter, so a plain load is done.
                if  (null == includeMatches)
                {
                    DataSource.Load();
                    return;
                }

                // A source that can filter does it itself. Otherwise everything is loaded and the
                // rejected items are removed afterwards.
                IPredicatedLoad<ENTITY_TYPE>    predicatedLoad  = DataSource as IPredicatedLoad<ENTITY_TYPE>;
                if  (null != predicatedLoad)
                {
                    predicatedLoad.Load(includeMatches);
                }
                else
                {
//  For now, people who don't support Predicated Loads can work through this support method
                    DataSource.Load();
                    // Rejected items are gathered first and removed in a second pass, so the
                    // collection is not changed while it is being enumerated.
                    List<ENTITY_TYPE>   itemsToRemove = new List<ENTITY_TYPE>();

                    foreach (ENTITY_TYPE item in EnumerableInterface)
                    {
                        if  (!includeMatches(item))
                        {
                            itemsToRemove.Add(item);
                        }
                    }

                    // Each removal goes through Remove, so RemovingItem and RemovedItem fire for
                    // every item filtered out. Example: loaded keys 1, 2 and 3 with a predicate
                    // that accepts odd keys removes only the item with key 2.
                    foreach (ENTITY_TYPE item in itemsToRemove)
                    {
                        Remove(item);
                    }
                }
            }
            return;
        }

//-----------------------------------------------------------------
        public void OnSaveComplete()
        {
            return;
        }

//-----------------------------------------------------------------
        public virtual void Save()
        {
            // Saving is left entirely to the sink; without one, Save does nothing.
            if  (null != DataSink)
            {
                DataSink.Save();
            }
            return;
        }

//-----------------------------------------------------------------
        protected virtual void OnListChanged(System.ComponentModel.ListChangedEventArgs e)
        {
            // Reached for each change forwarded from LoadedValues; an override that skips this
            // base call leaves ListChanged subscribers unnotified.
            if  (null != m_ListChangedDelegates)    m_ListChangedDelegates.InvokeSafe(this, e);
            return;
        }
        public virtual event    System.ComponentModel.ListChangedEventHandler   ListChanged
        {
            [DebuggerStepThrough()]
            add
            {
//  Enhanced version of C# Delegate.Combine: This prevents duplicate subscriptions.
                m_ListChangedDelegates  =   ACSFrameworkBLCommon.SafeDelegate.CombineUnique
                                            (
                                                m_ListChangedDelegates,
                                                value
                                            );
            }

            [DebuggerStepThrough()]
            remove
            {
                m_ListChangedDelegates  =   ACSFrameworkBLCommon.SafeDelegate.Remove
                                            (
                                                m_ListChangedDelegates,
                                                value
                                            );
            }
        }

//-----------------------------------------------------------------
        protected enum  ActiveListInterface
        {
            /// <summary>
            /// Tells RemoveItem which entry point started the removal. That decides whether the
            /// key, the index or the item is already known, what must be looked up, and which
            /// interface performs the removal.
            /// </summary>
            KeyedList_KT_Interface,
            List_T_Interface,
            Collection_T_Interface
        }
        /// <summary>
        /// Common path for RemoveByKey, RemoveAt and Remove. Each caller passes what it knows and
        /// placeholders for the rest (index -1, a default key or a default item). The switch fills
        /// in the missing index or key before the events fire, so both events carry both. Returns
        /// what RemoveItemInternal reports.
        /// </summary>
        protected   virtual bool    RemoveItem
        (
            ActiveListInterface whichInterface,
            int                 oldIndex,
            ENTITY_KEY_TYPE     keyValue,
            ENTITY_TYPE         itemBeingRemoved
        )
        {
            bool    retVal = true;
            // The flag is cleared in finally, so an exception from a handler or from the removal
            // cannot leave later LoadedValues deletions unreported. If an exception happens before
            // PostRemoveItem, RemovedItem is not raised.
            try
            {
                m_removingAnItem = true;

                switch (whichInterface)
                {
                    case ActiveListInterface.KeyedList_KT_Interface:
                        // RemoveByKey knows only the key, so the index is looked up for the
                        // events.
                        oldIndex    = KeyedList_KT_Interface.IndexOfKey(keyValue);
                        break;

                    // Example with no DataSource and items keyed 10, 20 and 30: RemoveAt(2) reads
                    // key 30 from the third item and raises RemovingItem(2, 30). It removes the
                    // item and raises RemovedItem(2, 30, item), where item stays default because
                    // RemoveItemInternal only fetches it when a DataSource exists.
                    case ActiveListInterface.List_T_Interface:
                        // RemoveAt passes a default key, so the key is read from DataSource by
                        // index and cast. Without a DataSource it is read from the item in the list.
                        keyValue    = (null != DataSource)
                                    ? (ENTITY_KEY_TYPE)DataSource.GetDataForIndex(oldIndex)
                                    : List_T_Interface[oldIndex].Key;
                        break;

                    case ActiveListInterface.Collection_T_Interface:
//  OK, this stinks a little bit: We don't know the index of the item,
//              so we have to do this API call here.
//  The only way around it is to create a new interface from
//              ICollection that also supports indexing
//  The point is, we call the Dataname for the IndexOfKey here but
//              not in the other interfaces to the data where we
//              already know the index
//  BUT, If the desired pattern is that the caller will enumerate our
//              list and find the item that they want to remove and then
//              call Remove for that item, we will be forced to execute the
//              .Contains(item) in order to find the "current" index of that
//              particular item. Ugh.
//              If we change this call to get the index via a
//                  list-specific call, we may have to violate persistence
//                  concerns. For well-intentioned implementations of this
//                  framework, the caller would not ask to remove "this" item
//                  knowing containment!
                        oldIndex    = KeyedList_KT_Interface.IndexOfKey(keyValue);
                        break;
                }

                // Order matters here. RemovingItem is raised while the item is still present.
                // RemovedItem is raised after the removal with whatever item RemoveItemInternal
                // resolved, which it can replace through the ref argument.
                PreRemoveItem(oldIndex, keyValue);
                ENTITY_TYPE itemToRemove    = itemBeingRemoved;
                retVal  = RemoveItemInternal(whichInterface, oldIndex, keyValue, ref itemToRemove);
                PostRemoveItem(oldIndex, keyValue, itemToRemove);
            }
            finally
            {
                m_removingAnItem = false;
            }
            return retVal;
        }
        /// <summary>
        /// Override point before removal; the base only raises RemovingItem.
        /// </summary>
        protected   virtual void    PreRemoveItem
        (
            int                 oldIndex,
            ENTITY_KEY_TYPE     keyValue
        )
        {
            OnRemovingItem(oldIndex, keyValue);
            return;
        }
        /// <summary>
        /// Captures the item being removed through the ref argument before removing it, then
        /// removes it through the chosen interface. The keyed and positional paths return true once
        /// their call returns. The collection path returns the underlying Remove result, or false
        /// when no item could be found.
        /// </summary>
        protected   virtual bool   RemoveItemInternal
        (
            ActiveListInterface whichInterface,
            int                 oldIndex,
            ENTITY_KEY_TYPE     keyValue,
            ref ENTITY_TYPE     item
        )
        {
            bool    retVal  = false;

            // With a paging source, item is read by key only when KeyHasBeenResolved confirms that
            // key; otherwise it stays as passed in.
            if  (DataSource is IPagingPersistentListDataSource)
            {
                if ((DataSource as IPagingPersistentListDataSource).KeyHasBeenResolved(keyValue))
                {
                    item            = this[keyValue];
                }
            }
            else if
            (
                null                != DataSource   &&
                null                == item         &&
                0                   <= oldIndex     &&
                oldIndex            < Count
            )
            {
                // For other sources, a missing item is read by index while it is still in the
                // list. The bounds check skips this for the -1 placeholder or an index out of
                // range.
                item            = this[oldIndex];
            }

            switch (whichInterface)
            {
                case    ActiveListInterface.KeyedList_KT_Interface:
                    KeyedList_KT_Interface.RemoveByKey(keyValue);
                    retVal  = true;
                    break;

                case    ActiveListInterface.List_T_Interface:
                    List_T_Interface.RemoveAt(oldIndex);
                    retVal  = true;
                    break;

                case    ActiveListInterface.Collection_T_Interface:
                    // Collection removal needs the item itself, so without one it falls back to
                    // the index computed from the key. If there is still no item, nothing is
                    // removed and false is returned.
                    if  (null == item && 0 <= oldIndex && oldIndex < Count)
                    {
                        item        = this[oldIndex];
                    }
                    if  (null != item)
                    {
                        retVal  = Collection_T_Interface.Remove(item);
                    }
                    break;
            }
            return retVal;
        }
        protected   virtual void    PostRemoveItem
        (
            int                 oldIndex,
            ENTITY_KEY_TYPE     keyValue,
            ENTITY_TYPE         item
        )
        {
            OnRemovedItem(oldIndex, keyValue, item);
            return;
        }

//-----------------------------------------------------------------
        protected   virtual void        OnRemovingItem(int oldIndex, ENTITY_KEY_TYPE keyValue)
        {
            // Event arguments are built only when someone listens.
            if  (null != m_RemovingItemDelegates)
            {
                RemoveItemEventArgs e   = new RemoveItemEventArgs(oldIndex, keyValue);

                m_RemovingItemDelegates.InvokeSafe(this, e);
            }
            return;
        }
        public  event   EventHandler<RemoveItemEventArgs>   RemovingItem
        {
            [DebuggerStepThrough()]
            add
            {
                m_RemovingItemDelegates =   ACSFrameworkBLCommon.SafeDelegate.CombineUnique(m_RemovingItemDelegates, value);
            }

            [DebuggerStepThrough()]
            remove
            {
                m_RemovingItemDelegates =   ACSFrameworkBLCommon.SafeDelegate.Remove(m_RemovingItemDelegates, value);
            }
        }

//-----------------------------------------------------------------
        protected   virtual void        OnRemovedItem(int oldIndex, ENTITY_KEY_TYPE keyValue, ENTITY_TYPE item)
        {
            // Key and item are boxed into the args as object. For deletions seen only through
            // LoadedValues they are default values.
            if  (null != m_RemovedItemDelegates)
            {
                RemoveItemEventArgs e   = new RemoveItemEventArgs(oldIndex, keyValue, item);

                m_RemovedItemDelegates.InvokeSafe(this, e);
            }
            return;
        }
        public  event   EventHandler<RemoveItemEventArgs>   RemovedItem
        {
            [DebuggerStepThrough()]
            add
            {
                m_RemovedItemDelegates  =   ACSFrameworkBLCommon.SafeDelegate.CombineUnique(m_RemovedItemDelegates, value);
            }

            [DebuggerStepThrough()]
            remove
            {
                m_RemovedItemDelegates  =   ACSFrameworkBLCommon.SafeDelegate.Remove(m_RemovedItemDelegates, value);
            }
        }

//  Interface IKeyedList<ENTITY_KEY_TYPE, ENTITY_TYPE>
//  Members
        public  ENTITY_TYPE GetItemByKey(ENTITY_KEY_TYPE key)
        {
            // The keyed members pass straight through to the keyed view; only RemoveByKey goes
            // through RemoveItem, so only it raises the removal events.
            return KeyedList_KT_Interface.GetItemByKey(key);
        }

        public  void    SetItem(ENTITY_TYPE value)
        {
            KeyedList_KT_Interface.SetItem(value);
        }

        public  void    RemoveByKey(ENTITY_KEY_TYPE key)
        {
            // Index -1 and a default item are placeholders; RemoveItem looks up the index from the
            // key.
            RemoveItem(ActiveListInterface.KeyedList_KT_Interface, -1, key, default(ENTITY_TYPE));
        }

        public  bool    ContainsKey(ENTITY_KEY_TYPE key)
        {
            return KeyedList_KT_Interface.ContainsKey(key);
        }

        public  int     IndexOfKey(ENTITY_KEY_TYPE key)
        {
            return KeyedList_KT_Interface.IndexOfKey(key);
        }

        public  ICollection<ENTITY_KEY_TYPE>    Keys
        {
            get
            {
                return KeyedList_KT_Interface.Keys;
            }
        }

        public  ICollection<ENTITY_TYPE>        Values
        {
            get
            {
                return KeyedList_KT_Interface.Values;
            }
        }

        public  bool    TryGetValue
        (
            ENTITY_KEY_TYPE key,
            out ENTITY_TYPE value
        )
        {
            return KeyedList_KT_Interface.TryGetValue(key, out value);
        }

        public  ENTITY_TYPE this[ENTITY_KEY_TYPE key]
        {
            get
            {
                return KeyedList_KT_Interface[key];
            }
            set
            {
                KeyedList_KT_Interface[key] = value;
            }
        }

//  Interface IList<ENTITY_TYPE>
//  Members
        public  int     IndexOf(ENTITY_TYPE item)
        {
            return List_T_Interface.IndexOf(item);
        }

        public  void    Insert(int index, ENTITY_TYPE item)
        {
            List_T_Interface.Insert(index, item);
        }

        public  void    RemoveAt(int index)
        {
            // The default key and item are placeholders; RemoveItem works out the key for this
            // index.
            RemoveItem(ActiveListInterface.List_T_Interface, index, default(ENTITY_KEY_TYPE), default(ENTITY_TYPE));
        }

        public  ENTITY_TYPE this[int index]
        {
            get
            {
                return List_T_Interface[index];
            }
            set
            {
                List_T_Interface[index] = value;
            }
        }

//  Interface ICollection<ENTITY_TYPE>
//  Members
        public  void    Add(ENTITY_TYPE item)
        {
            // Add, Insert and Clear go straight to the underlying collection without RemoveItem,
            // so Clear raises no RemovingItem or RemovedItem for the items it drops.
            Collection_T_Interface.Add(item);
        }

        public  void    Clear()
        {
            Collection_T_Interface.Clear();
        }

        public  bool    Contains(ENTITY_TYPE item)
        {
            return Collection_T_Interface.Contains(item);
        }

        public  void    CopyTo(ENTITY_TYPE[] array, int arrayIndex)
        {
            // Every item is resolved by the source before the copy is taken.
            if  (null != DataSource)    DataSource.FullyResolveItems();

            Collection_T_Interface.CopyTo(array, arrayIndex);
        }

        public  int     Count
        {
            get
            {
                return Collection_T_Interface.Count;
            }
        }

        public  bool    IsReadOnly
        {
            get
            {
                return Collection_T_Interface.IsReadOnly;
            }
        }

        public  bool    Remove(ENTITY_TYPE item)
        {
            // item must not be null, because its Key is read before RemoveItem runs. The result is
            // the underlying collection's Remove result.
            return RemoveItem(ActiveListInterface.Collection_T_Interface, -1, item.Key, item);
        }

//  Interface IEnumerable<ENTITY_TYPE>
        public  IEnumerator<ENTITY_TYPE>    GetEnumerator()
        {
            return Enumerable_T_Interface.GetEnumerator();
        }

//  Interface IEnumerable
        IEnumerator IEnumerable.GetEnumerator()
        {
            return EnumerableInterface.GetEnumerator();
        }

//  Interface ISupportInitialize

        public void BeginInit()
        {
            SupportInitializeInterface.BeginInit();
        }

        public void EndInit()
        {
            SupportInitializeInterface.EndInit();
        }

//  Interface ISearchableCollection<ENTITY_TYPE>
        public  int     BinarySearch
        (
            ENTITY_TYPE value
        )
        {
            // Each BinarySearch overload has the source resolve all items before searching.
            if  (null != DataSource)    DataSource.FullyResolveItems();

            return SearchableCollection_T_Interface.BinarySearch(value);
        }

        public  int     BinarySearch
        (
            ENTITY_TYPE value,
            IComparer   comparer
        )
        {
            if  (null != DataSource)    DataSource.FullyResolveItems();

            return SearchableCollection_T_Interface.BinarySearch(value, comparer);
        }

        public  int     BinarySearch
        (
            int         index,
            int         count,
            ENTITY_TYPE value,
            IComparer   comparer
        )
        {
            if  (null != DataSource)    DataSource.FullyResolveItems();

            return SearchableCollection_T_Interface.BinarySearch(index, count, value, comparer);
        }

        public  void    Sort(int index, int count, IComparer comparer)
        {
            // Sort resolves all items, sorts the searchable view, then Resets the source with
            // LoadedValues. This is the same call Initialize makes to hand the list to the source.
            if  (null != DataSource)    DataSource.FullyResolveItems();

            SearchableCollection_T_Interface.Sort(index, count, comparer);

            if  (null != DataSource)    DataSource.Reset(LoadedValues);
        }

        public void Sort(IComparer comparer)
        {
            if  (null != DataSource)    DataSource.FullyResolveItems();

            SearchableCollection_T_Interface.Sort(comparer);

            if  (null != DataSource)    DataSource.Reset(LoadedValues);
        }

//  Interface IList
//  Members
        private void    AssertParameterType(object value)
        {
            // The is-test is false for null, so a null value is rejected with ArgumentException as
            // well.
            if (!(value is ENTITY_TYPE))
            {
                throw new ArgumentException("Cannot add items of this type to the collection", "value");
            }
        }
        int     System.Collections.IList.Add(object value)
        {
            AssertParameterType(value);
            Add((ENTITY_TYPE)value);
            return  Count;
        }

        void    System.Collections.IList.Clear()
        {
            Clear();
        }

        bool    System.Collections.IList.Contains(object value)
        {
            AssertParameterType(value);
            return  Contains((ENTITY_TYPE)value);
        }

        int     System.Collections.IList.IndexOf(object value)
        {
            AssertParameterType(value);
            return  IndexOf((ENTITY_TYPE)value);
        }

        void    System.Collections.IList.Insert(int index, object value)
        {
            AssertParameterType(value);
            Insert(index, (ENTITY_TYPE)value);
        }

        bool    System.Collections.IList.IsFixedSize
        {
            get
            {
                return  false;
            }
        }

        bool    System.Collections.IList.IsReadOnly
        {
            get
            {
                return  false;
            }
        }

        void    System.Collections.IList.Remove(object value)
        {
            AssertParameterType(value);
            Remove((ENTITY_TYPE)value);
        }

        void    System.Collections.IList.RemoveAt(int index)
        {
            RemoveAt(index);
        }

        object    System.Collections.IList.this[int index]
        {
            get
            {
                return  this[index];
            }
            set
            {
                AssertParameterType(value);
                this[index]     = (ENTITY_TYPE)value;
            }
        }

//  Interface ICollection
        void    System.Collections.ICollection.CopyTo(Array array, int index)
        {
            // Copies into a typed buffer first, then uses Array.CopyTo so the framework checks the
            // untyped target's bounds and element type.
            ENTITY_TYPE[]   castArray   = new ENTITY_TYPE[Count];
            Collection_T_Interface.CopyTo(castArray, 0);
            castArray.CopyTo(array, index);
        }

        int     System.Collections.ICollection.Count
        {
            get
            {
                return  Count;
            }
        }

        bool    System.Collections.ICollection.IsSynchronized
        {
            get
            {
                return  false;
            }
        }

        object  System.Collections.ICollection.SyncRoot
        {
            get
            {
                // The list itself is the lock object; IsSynchronized is false, so callers have to
                // lock for themselves.
                return  this;
            }
        }

// Constructors
        public PersistentList()
        {
            // Nothing to set up. Until Initialize is called, every call falls back to
            // LoadedValues, and loads and saves do nothing.
            return;
        }
    }
}
