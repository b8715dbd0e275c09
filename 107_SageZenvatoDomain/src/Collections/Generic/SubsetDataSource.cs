namespace Sage.Zenvato.Domain.Collections.Generic
{
    /// <summary>
    /// Keeps a filtered copy of a wrapped list in step through its ListChanged and RemovedItem
    /// events, and writes local edits back to it.
    /// </summary>
    public sealed class SubsetDataSource<ENTITY_TYPE> : Sage.DALRONO.RALNONO.Framework.BusinessLogic.Collections.Generic.EntityDataSourceBase<ENTITY_TYPE>, Sage.DALRONO.RALNONO.Framework.BusinessLogic.Collections.Generic.IPredicatedLoad<ENTITY_TYPE> where ENTITY_TYPE : Sage.Zenvato.Domain.Entities.BaseDomainEntity
    {
        /// <summary>
        /// Constructs a new list bound to the given company
        /// </summary>
        /// <param name="owningCompany"> the company that owns the list</param>
        /// <param name="wrappedEnumerable"> the enumerable entity list that
        /// contains all the entities in the source company.  All entities in the
        /// list must be in the source company and their types must match the
        /// entity type for this data source.</param>
        internal SubsetDataSource(CompanyContext owningCompany, System.Collections.IEnumerable wrappedEnumerable)
        : base(owningCompany)
        {
            // The enumerable must also be an IList for loading, syncing and write-back. Without
            // it, events only fire when it raises persistent-list events.
            this.WrappedEnumerableIntf = wrappedEnumerable;
            InitializeWrappedDataSource();
            return;
        }

        #region Local properties

        private CompanyContext MyCompany
        {
            get
            {
                return (CompanyContext)base.Company;
            }
        }

        private System.Collections.IEnumerable WrappedEnumerableIntf { get; set; }

        private System.Collections.IList WrappedListIntf
        {
            get
            {
                return WrappedEnumerableIntf as System.Collections.IList;
            }
        }

        private System.Predicate<ENTITY_TYPE> MatchFilter { get; set; }

        #endregion Local properties

        #region Wrapped DataSource event handling

        private void InitializeWrappedDataSource()
        {
            // The handlers are never detached, so the wrapped list keeps this source alive.
            if (WrappedEnumerableIntf as Sage.DALRONO.RALNONO.Framework.BusinessLogic.Collections.Generic.IPersistentListEvents != null)
            {
                (WrappedEnumerableIntf as Sage.DALRONO.RALNONO.Framework.BusinessLogic.Collections.Generic.IPersistentListEvents).ListChanged += new System.ComponentModel.ListChangedEventHandler(SourceList_ListChanged);
                (WrappedEnumerableIntf as Sage.DALRONO.RALNONO.Framework.BusinessLogic.Collections.Generic.IPersistentListEvents).RemovedItem += new System.EventHandler<Sage.DALRONO.RALNONO.Framework.BusinessLogic.Collections.Generic.RemoveItemEventArgs>(SourceList_RemovedItem);
            }
        }

        private void SourceList_RemovedItem(object sender, Sage.DALRONO.RALNONO.Framework.BusinessLogic.Collections.Generic.RemoveItemEventArgs e)
        {
            ENTITY_TYPE removedEntity = e.Item as ENTITY_TYPE;

            // An item that fails the filter was never included, so a full resync is done instead
            // of a direct Remove.
            if ((removedEntity != null)
            && ((MatchFilter == null) || (MatchFilter(removedEntity))))
            {
                this.Remove(removedEntity);
            }
            else
            {
                SyncRemovedItems();
            }
        }

        private void SourceList_ListChanged(object sender, System.ComponentModel.ListChangedEventArgs e)
        {
            switch (e.ListChangedType)
            {
                // Reset first drops items gone from the source and then adds newly matching ones.
                // All of these get the Reset's NewIndex as their desired index.
                case System.ComponentModel.ListChangedType.Reset:
                    // re-add any entities that don't pass the filter, and build loaded values collection
                    SyncRemovedItems();

                    // make sure that all entities that pass the filter are loaded
                    foreach (object rawAddedItem in WrappedListIntf)
                    {
                        ENTITY_TYPE entity = rawAddedItem as ENTITY_TYPE;
                        if ((entity != null) && !Contains(entity))
                        {
                            if ((MatchFilter == null) || (MatchFilter(entity)))
                            {
                                Sage.DALRONO.RALNONO.Framework.BusinessLogic.Collections.Generic.ObjectCreatedEventArgs eventArgs = new Sage.DALRONO.RALNONO.Framework.BusinessLogic.Collections.Generic.ObjectCreatedEventArgs(entity);
                                eventArgs.DesiredIndex = e.NewIndex;
                                OnListObjectCreated(eventArgs);
                            }
                        }
                    }
                    break;

                case System.ComponentModel.ListChangedType.ItemAdded:
                    // A negative index carries no position, so the add is ignored.
                    if (e.NewIndex >= 0)
                    {
                        // NewIndex refers to the wrapped list, not to this subset, so the
                        // positions can differ.
                        ENTITY_TYPE addedItem = WrappedListIntf[e.NewIndex] as ENTITY_TYPE;
                        if ((addedItem != null)
                        && ((MatchFilter == null) || (MatchFilter(addedItem))))
                        {
                            Sage.DALRONO.RALNONO.Framework.BusinessLogic.Collections.Generic.ObjectCreatedEventArgs eventArgs = new Sage.DALRONO.RALNONO.Framework.BusinessLogic.Collections.Generic.ObjectCreatedEventArgs(addedItem);
                            eventArgs.DesiredIndex = e.NewIndex;
                            OnListObjectCreated(eventArgs);
                        }
                    }
                    break;
            }
        }

        private void SyncRemovedItems()
        {
            // Walking backwards keeps the remaining indices valid while items are removed.
            for (int localIndex = (Count - 1); localIndex >= 0; localIndex--)
            {
                ENTITY_TYPE currentItem = this[localIndex];
                if ((currentItem != null)
                && (!WrappedListIntf.Contains(currentItem)))
                {
                    Remove(currentItem);
                }
            }
        }

        #endregion Wrapped DataSource event handling

        #region IPersistentListDataSource members

        #region Local methods

        private void Load(Sage.DALRONO.RALNONO.Framework.Common.Collections.Generic.LoadModifiers loadModifiers, System.Predicate<ENTITY_TYPE> includeMatches)
        {
            // The filter is kept so that later source events apply the same inclusion rule. A null
            // filter includes everything.
            this.MatchFilter = includeMatches;

            // add the wrapped list, enforcing the filter
            if (WrappedListIntf != null)
            {
                foreach (object item in WrappedListIntf)
                {
                    ENTITY_TYPE entity = item as ENTITY_TYPE;
                    if ((entity != null)
                        && ((this.MatchFilter == null) || (this.MatchFilter(entity))))
                    {
                        Sage.DALRONO.RALNONO.Framework.BusinessLogic.Collections.Generic.ObjectCreatedEventArgs eventArgs = new Sage.DALRONO.RALNONO.Framework.BusinessLogic.Collections.Generic.ObjectCreatedEventArgs(item);
                        OnListObjectCreated(eventArgs);
                    }
                }
            }
        }

        #endregion Local methods

        /// <summary>
        /// Gets an object that identifies a specific data record by its index within a group of records
        /// </summary>
        /// <param name="index">the 0 based index to a data item</param>
        /// <returns>An object identifier for the handling collection.  This will be the
        /// same type as the KeyType used with the data source.</returns>
        public override object GetDataForIndex(int index)
        {
            object returnValue = null;

            if (this.MyStorageListIntf != null)
            {
                // Throws if the index is out of range of the storage list.
                returnValue = this.MyStorageListIntf[index].Key;
            }

            return returnValue;
        }

        /// <summary>
        /// Loads all of the resources that are handled by this data source
        /// </summary>
        /// <exception cref="System.InvalidOperationException">When loading is
        /// not allowed</exception>
        public override void Load()
        {
            Load(null, null);
        }

        public override void Load(Sage.DALRONO.RALNONO.Framework.Common.Collections.Generic.LoadModifiers loadModifiers)
        {
            Load(loadModifiers, null);
        }

        /// <summary>
        /// Loads all of the resources that are handled by this data source for which
        /// the result of calling the provided match filter is true
        /// </summary>
        /// <param name="includeMatches"> the predicate used to determine which entities to include</param>
        /// <exception cref="System.InvalidOperationException">When loading is
        /// not allowed</exception>
        public void Load(System.Predicate<ENTITY_TYPE> includeMatches)
        {
            Load(null, includeMatches);
        }

        #endregion IPersistentListDataSource members

        #region IList

        /// <summary>
        /// See base definition
        /// </summary>
        /// <param name="index">See base definition</param>
        /// <param name="item">See base definition</param>
        /// <exception cref="System.InvalidOperationException">See base definition</exception>
        /// <exception cref="System.Exception">See base definition</exception>
        public override void Insert(int index, ENTITY_TYPE item)
        {
            // The wrapped position is taken from the entity that follows in this subset, since
            // with a filter the positions of the two lists can differ.
            base.Insert(index, item);
            if ((WrappedListIntf != null)
            && (!WrappedListIntf.Contains(item)))
            {
                // The wrapped list receives the entity itself, as with Add.
                int wrappedIndex = ((index + 1) < Count) ? WrappedListIntf.IndexOf(this[index + 1]) : -1;
                if (wrappedIndex >= 0)
                {
                    WrappedListIntf.Insert(wrappedIndex, item);
                }
                else
                {
                    WrappedListIntf.Add(item);
                }
            }
        }

        /// <summary>
        /// See base definition
        /// </summary>
        /// <param name="index">See base definition</param>
        /// <exception cref="System.InvalidOperationException">See base definition</exception>
        /// <exception cref="System.Exception">See base definition</exception>
        public override void RemoveAt(int index)
        {
            // Local removal happens first; the same entity is then removed from the wrapped list.
            ENTITY_TYPE removedItem = base[index];
            base.RemoveAt(index);
            if (WrappedListIntf != null)
            {
                WrappedListIntf.Remove(removedItem);
            }
        }

        /// <summary>
        /// See base definition
        /// </summary>
        /// <param name="index">See base definition</param>
        /// <exception cref="System.InvalidOperationException">See base definition</exception>
        public override ENTITY_TYPE this[int index]
        {
            get
            {
                return base[index];
            }
            set
            {
                ENTITY_TYPE oldItem = base[index];
                base[index] = value;
                if (WrappedListIntf != null)
                {
                    int wrappedIndex = WrappedListIntf.IndexOf(oldItem);
                    if (wrappedIndex >= 0)
                    {
                        WrappedListIntf[wrappedIndex] = value;
                    }
                }
            }
        }

        /// <summary>
        /// See base definition
        /// </summary>
        /// <param name="item">See base definition</param>
        /// <exception cref="System.InvalidOperationException">See base definition</exception>
        /// <exception cref="System.Exception">See base definition</exception>
        public override void Add(ENTITY_TYPE item)
        {
            base.Add(item);

            // The Contains check avoids adding a second copy when the item came from the source
            // list.
            if ((WrappedListIntf != null)
            && (!WrappedListIntf.Contains(item)))
            {
                WrappedListIntf.Add(item);
            }
        }

        /// <summary>
        /// See base definition
        /// </summary>
        /// <exception cref="System.InvalidOperationException">See base definition</exception>
        public override void Clear()
        {
            // Clearing also removes this subset's items from the wrapped list, leaving items the
            // filter excluded.
            System.Collections.Generic.List<ENTITY_TYPE> clearedItems = new System.Collections.Generic.List<ENTITY_TYPE>(this);
            base.Clear();

            if (WrappedListIntf != null)
            {
                foreach (ENTITY_TYPE clearedItem in clearedItems)
                {
                    WrappedListIntf.Remove(clearedItem);
                }
            }
        }

        #endregion IList
    }
}
