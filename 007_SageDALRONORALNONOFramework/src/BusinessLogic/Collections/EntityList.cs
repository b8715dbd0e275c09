using System;
using System.Diagnostics;
using System.Collections;
using System.ComponentModel;
using System.Collections.Generic;
using Sage.DALRONO.RALNONO.Framework.Common;
using Sage.DALRONO.RALNONO.Framework.Common.Collections;
using Sage.DALRONO.RALNONO.Framework.DataTypes;
using Sage.DALRONO.RALNONO.Framework.DataAccess;
using Sage.DALRONO.RALNONO.Framework.DataAccess.Collections;
using Sage.Collaboration;
using Sage.Collaboration.Common;
using Sage.Zenvato.InterOp.Managed;

namespace Sage.DALRONO.RALNONO.Framework.BusinessLogic.Collections
{
	#region EntityList
	/// <summary>
	/// Misc DALRONO syntax may allow for something like <b>class EntityList : List&lt;Entity&gt;</b>.
	/// However, for our purposes we use this more verbose form which provides a placeholder for
	/// other generic EntityList properties and/or methods.
	/// </summary>
	[DebuggerDisplay("EntityList<{ItemType.Name}>:Count={Count};LoadedValues={LoadedValues.Count}"), DebuggerTypeProxy(typeof(EntityListDebugView))]
	public abstract class EntityList : KeyedDataList, ITypedList, ICloneable, ITracksChanges
	{
		/// <summary>
		/// This <b>may</b> be used when this EntityList is a 'child collection' of another Entity (i.e. Invoice.Lines.Parent is the Invoice).
		/// </summary>
		protected Entity m_parent;
		/// <summary>
		/// This <b>may</b> be used in conjunction with <paramref name="EntityList.m_parent"/> to uniquely identify the field in the parent entity
		/// which owns <i>this</i> list instance.  If <paramref name="EntityList.m_parent"/> is specified, this must not be <b>null</b> or <b>empty</b>.
		/// </summary>
		protected string m_parentPropertyName;
		/// <summary>
		/// Returns <i>true</i> if the list is currently in-process of refreshing/sorting.  Sorting requires us to clear out the <b>Data</b> and <b>DeletedItems</b>
		/// properties in addition to executing a re-fetch. EntityList overrides <b>OnClear()</b> to handle this. 
		/// </summary>
		protected bool m_isSorting = false;
	    /// <summary>
	    /// Bit field of EntityEventTypes values. For example, all three set gives 7; clearing
	    /// Update from 7 leaves 5.
	    /// </summary>
	    private short m_reloadOnEntityEvent;
	    [Flags]
        public enum EntityEventTypes : short
        {
            Insert = 0x1,
            Update = 0x2,
            Delete = 0x4
	    }
        // Represent if we have registered for the Saved Event
        private bool m_registeredEntitySavedEvent;
        // Represent if we have registered for the Deleted Event
        private bool m_registeredEntityDeletedEvent;
        private bool m_performRecursiveDeletes = true;
	    /// <summary>
		/// This EntityList stores items which are flagged for deletion when the changes are flushed.
		/// </summary>
		private KeyValuePairList m_deletedItems;

		/// <summary>
		/// Overloaded constructor which attempts to initialize this list with a complete recordset.  The full DHO List will be fetched on any attempt to enumerate 
		/// the list.  If <b>WantsPages</b> is <em>true</em>, paged access logic will be invoked.
		/// </summary>
		/// <param name="dhos">An EntityDHOList used to transform its contained DHOs to Entities</param>
		protected EntityList(EntityDHOList dhos) :
			base(dhos)
		{
			// A null DHO list leaves paging unconfigured. The base list then has no source to pass
			// paging settings to.
			if (dhos != null)
			{
				dhos.WantsPages = this.WantsPages;
				if (this.WantsPages)
				{
					// A page size of 0 is replaced by the static default before it is passed on,
					// so paged access never uses a size of zero.
					if (m_pageSize == 0)
						m_pageSize = DataList.StaticDefaultPageSize;
					dhos.PageSize = m_pageSize;
				}
			}
            m_reloadOnEntityEvent = 0;
        }
        /// <summary>
        /// Overloaded constructor which attempts to initialize this list with a complete recordset.  The full DHO List will be fetched on any attempt to enumerate 
        /// the list.<br/><br/>
        /// If <paramref name="EntityList.wantsPages"/> is <em>true</em>, paged access logic 
        /// will be invoked.  Internally, 
        /// lazy evaluation is used to control continued instantiation of additional pages.
        /// </summary>
        /// <param name="dhos"></param>
        /// <param name="wantsPages"></param>
        protected EntityList(EntityDHOList dhos, bool wantsPages) :
            base(dhos)
        {
            if (dhos != null)
            {
                // The flag is stored only when a DHO list is supplied. With null, m_wantsPages
                // keeps its earlier value.
                m_wantsPages = wantsPages;
                dhos.WantsPages = wantsPages;
                if (wantsPages)
                {
                    if (m_pageSize == 0)
                        m_pageSize = DataList.StaticDefaultPageSize;
                    dhos.PageSize = m_pageSize;
                }
            }
            m_reloadOnEntityEvent = 0;
        }
		/// <summary>
		/// This default constructor supports subclasses in their ability to configure properties which are needed during initialization
		/// by <b>EntityList.OnClear()</b>. (i.e. m_wantsPages, m_sortOrders, m_filterOrders, etc...)
		/// </summary>
		protected EntityList()
		{
            m_reloadOnEntityEvent = 0;
        }
		/// <summary>
		/// Auto-initializing property returns the list of contained items which have need flagged for marked as deleted.
		/// </summary>
		public KeyValuePairList DeletedItems
        {
			get
            {
				if (m_deletedItems == null)
                {
					// The first access decides whether the synchronized variant is used, and that
					// choice lasts for the rest of the list's lifetime.
					if (this.IsSynchronized)
						m_deletedItems = new SyncKeyValuePairList();
					else
						m_deletedItems = new KeyValuePairList();
				}
				return m_deletedItems;
			}
		}
		/// <summary>
		/// Returns <i>true</i> if one or more items has been flagged for deletion.  This property does
		/// not auto-initialize <b>EntityList.DeletedItems</b>.
		/// </summary>
		public bool HasDeletedItems
        {
			// This reads the field directly so that a simple check does not allocate the deleted
			// list.
			get {return m_deletedItems != null && m_deletedItems.Count > 0;}
		}
		/// <summary>
		/// Returns <i>true</i> if we have loaded values which have been marked dirty AND have
		/// not been deleted.
		/// </summary>
		public bool HasUnsavedItems
		{
			get
			{
				foreach(Entity en in LoadedValues)
				{
					// Any entity that is not unchanged counts. The loop returns at the first one
					// found.
					if (!en.IsUnchanged)
						return true;
				}
				return false;
			}
		}
        /// <summary>
        /// <para>This property controlsIntegration Framework behavior when an EntityList's <see cref="EntityList.MarkAsDeleted()"/> is called.  This
        /// method is invoked under a few different circumstances:</para>
        /// 
        /// <list type="">
        /// <item>
        /// An Entity is deleted from a given list (via <see cref="EntityList.Delete(Entity)"/>.)
        /// </item>
        /// <item>
        /// An entity is deleted from a different list which contains it.. (i.e. Item.Locations.Locations[0].Domain.Delete will cause 
        /// a cascade into <see cref="ItemLocationsList.MarkedAsDeleted()"/> method.)
        /// </item>
        /// <item>
        /// The parent entity of a given entity list is marked for deletion (i.e. Item.Locations.Item.Delete).  In this case Item.Locations.Locations 
        /// collection is flagged for deletion.
        /// </item>
        /// </list>
        /// 
        /// <para>In each of the above listed scenarios, Integration Framework will attempt to perform a recursive delete.  In the following example code
        /// a Locations collection is marked for deletion.  When <see cref="ItemDLO.SaveLocations(ItemLocationsList, Sage.DALRONO.ACS.Framework.DataAccess.DbOperationContext)"/> is 
        /// invoked, Integration Framework attempts to perform deletions on all child tables prior to just deleting the root table.</para>
        /// <code>
        /// ItemLocationsList list = Item.Locations;
        /// list.MarkAsDeleted();
        /// Item.Save();			
        /// </code>
        /// 
        /// <para>The above scenario does not work if foreign key constraints are specified - and the database honors those constraints.  Since
        /// the framework typically performs deletion serially, child rows are being specified for deletion later than the parent.  This can
        /// result in foreign key constraint violations.  To work around this problem, you can turn off this behavior by setting this property to <c>false</c>.</para>
        /// 
        /// <para>Please note: This property only works with developer API's... This will not work with User Panels or the legacy user dialogs.</para>
        /// </summary>
        public bool PerformRecursiveDeletes
        {
            get
            {
                return m_performRecursiveDeletes;
            }
            set
            {
                m_performRecursiveDeletes = value;
            }
        }	
		/// <summary>
		/// A convenience property which exposes back-end collection of DHOs.
		/// </summary>
		protected EntityDHOList EntityDHOs
		{
			get{return (EntityDHOList)this.m_dataSource;}
		}
		/// <summary>
		/// This property returns the owner Entity. It may be undefined.
		/// </summary>
		protected Entity Parent
		{
			[DebuggerStepThrough]
			get{return m_parent;}
		}
		/// <summary>
		/// This property returns the parent entity as an <paramref name="ITracksChanges"/> interface.
		/// </summary>
		protected ITracksChanges ParentTracksChangesInterface
		{
			[DebuggerStepThrough]
			get {return m_parent;}
		}
		/// <summary>
		/// This property identifies the field in the parent entity which owns <i>this</i> EntityList instance.
		/// </summary>
		protected string ParentPropertyName
		{
			[DebuggerStepThrough]
			get {return m_parentPropertyName;}
		}
		/// <summary>
		/// Internal property to manage event registration
		/// </summary>
		protected bool RegisteredForEntitySavedEvent
		{
			[DebuggerStepThrough]
			get
			{
				return m_registeredEntitySavedEvent;
			}
			[DebuggerStepThrough]
			set
			{
				m_registeredEntitySavedEvent = value;
			}
		}
		/// <summary>
		/// Internal property to manage event registration
		/// </summary>
		protected bool RegisteredForEntityDeletedEvent
		{
			[DebuggerStepThrough]
			get
			{
				return m_registeredEntityDeletedEvent;
			}
			[DebuggerStepThrough]
			set
			{
				m_registeredEntityDeletedEvent = value;
			}
		}
		/// <summary>
		/// If set to <i>true</i>, this EntityList reloads contained data when an Entity.Inserted event is received.
		/// If set to <i>false</i>, this property takes no action.
		/// </summary>
		public bool ReloadKeysOnInsertedEvent
		{
			[DebuggerStepThrough]
			get
            {
                // True only when the Insert bit is set, whatever the other bits hold.
                return (m_reloadOnEntityEvent & (Int16)EntityEventTypes.Insert) == (Int16)EntityEventTypes.Insert;
			}
			[DebuggerStepThrough]
			set
            {
                if (value == true)
                {
                    m_reloadOnEntityEvent = (Int16)(m_reloadOnEntityEvent | (Int16)EntityEventTypes.Insert);
                }
                else
                {
                    // Only the Insert bit is cleared, and the Update and Delete bits keep their
                    // values.
                    m_reloadOnEntityEvent = (Int16)(m_reloadOnEntityEvent & (~(Int16)EntityEventTypes.Insert));
                }
                // The Signup method is called on every set, including false. It receives no
                // information about which bit changed.
                SignupForEntitySavedEvent();
            }
        }
		/// <summary>
		/// If set to <i>true</i>, this EntityList reloads contained data when an Entity.Updated event is received.
		/// If set to <i>false</i>, this property takes no action.
		/// </summary>
		public bool ReloadKeysOnUpdatedEvent
		{
			[DebuggerStepThrough]
			get
            {
                return (m_reloadOnEntityEvent & (Int16)EntityEventTypes.Update) == (Int16)EntityEventTypes.Update;
			}
			[DebuggerStepThrough]
			set
            {
                if (value == true)
                {
                    m_reloadOnEntityEvent = (Int16)(m_reloadOnEntityEvent | (Int16)EntityEventTypes.Update);
                }
                else
                {
                    m_reloadOnEntityEvent = (Int16)(m_reloadOnEntityEvent & (~(Int16)EntityEventTypes.Update));
                }
                SignupForEntitySavedEvent();
			}
		}
		/// <summary>
		/// If set to <i>true</i>, this EntityList reloads contained data when an Entity.Deleted event is received.
		/// If set to <i>false</i>, this property takes no action.
		/// </summary>
		public bool ReloadKeysOnDeletedEvent
		{
			[DebuggerStepThrough]
			get
            {
                return (m_reloadOnEntityEvent & (Int16)EntityEventTypes.Delete) == (Int16)EntityEventTypes.Delete;
			}
			[DebuggerStepThrough]
			set
            {
                if (value == true)
                {
                    m_reloadOnEntityEvent = (Int16)(m_reloadOnEntityEvent | (Int16)EntityEventTypes.Delete);
                }
                else
                {
                    m_reloadOnEntityEvent = (Int16)(m_reloadOnEntityEvent & (~(Int16)EntityEventTypes.Delete));
                }
                // The Delete flag signs up for the deleted event, while Insert and Update share
                // the saved event.
                SignupForEntityDeletedEvent();
            }
        }
        /// <summary>
        /// By Setting this property to <i>true</i>, this EntityList reloads contained data 
        /// when an Entity.Saved or Entity.Delete event is received.
        /// By Setting this property to <i>false</i>, this EntityList does not reload contained data 
        /// when an Entity.Save or Entity.Delete  event is received.
        /// </summary>
        public bool ReloadKeysOnSavedAndDeletedEvent
        {
            [DebuggerStepThrough]
            set
            {
                // This sets all three flags in turn, so each setter's Signup call runs.
                this.ReloadKeysOnInsertedEvent = value;
                this.ReloadKeysOnUpdatedEvent = value;
                this.ReloadKeysOnDeletedEvent = value;
			}
        }
        /// <summary>
        /// This method is used to set the <see cref="Filter">Filter</see> and <see cref="ListInterface">Sort</see> order for an EntityList
        /// </summary>
        /// <param name="filter"></param>
        /// <returns>The number of matching recorded found by the search</returns>
        /// <example>
        /// <code>
        /// //Will setup an item list to be filtered on Item Number < 10;
        /// ItemList itemList = new ItemList();
        /// 
        /// EntityFilter filter = new EntityFilter();
        /// filter.AddPropertyFilter(ItemProperties.ItemNo, PropertyOperators.lessthan, 10);
        /// 
        /// EntityFilter.SortOrder sort = new EntityFilter.SortOrder(ItemProperties.ItemNo, PropertySortDirection.Descending);
        /// filter.SortOrders.Add(sort);
        /// 
        /// itemList.SortAndFilter(filter);
        /// </code>
        /// </example>
        public override int SortAndFilter(EntityFilter filter)
        {
            int sortResult = 0;
            //OnClear is dependent on m_isSorting being true
            m_isSorting = true;
            try
            {
                sortResult = base.SortAndFilter(filter);
            }
            finally
            {
                m_isSorting = false;
            }

            return sortResult;
        }
        /// <summary>
        /// This method is overridden to perform the DLO based Sorting operations required
        /// for the Integration Framework
        /// </summary>
        /// <param name="sortOrders">
        /// A list of items which identify properties to sort on.
        /// </param>
        public override void Sort(List<KeyValuePair<PropertyDescriptor, PropertySortDirection>> sortOrders)
        {
            // The existing filter is kept and only its sort orders are replaced. Each descriptor
            // name is mapped to its property enum by the subclass.
            EntityFilter dfo = this.Filter;
            if (dfo == null)
                dfo = new EntityFilter();
            else if (dfo.HasSortOrder)
                dfo.SortOrders.Clear();

            foreach (KeyValuePair<PropertyDescriptor, PropertySortDirection> kvp in sortOrders)
            {
                Enum propertyEnum = EnumFromPropertyName(kvp.Key.Name);
                dfo.SortOrders.Add(new PropertySortOrder(propertyEnum, kvp.Value));
            }
            //Note:  SortAndFilter ends up invoking GetList... Filter and Sort information gets put into the DataSource along the way..
            this.SortAndFilter(dfo);
        }
		/// <summary>
		/// Allows the subclass to declare an EntityDLO associated persistence layer.  This declaration must
		/// be implemented by every subclass.
		/// </summary>
		protected abstract EntityDLO DLO
		{
			get;
		}
		/// <summary>
		/// Abstract method allows child classes to transform an <b>EntityDHO</b> to
		/// an <b>Entity</b> which is the preferred data container within an EntityList.
		/// </summary>
		/// <param name="dho"></param>
		/// <returns></returns>
		protected abstract Entity TransformDHO(EntityDHO dho);
		/// <summary>
		/// Overriden from DataList. This method is marked <i>sealed</i>.  Any required custom transformations are
		/// handled by <b>TransformDHO</b>
		/// </summary>
		/// <param name="rawData"></param>
		/// <returns></returns>
		sealed protected override object TransformToStoredData(object rawData)
		{
			EntityDHO dho = (EntityDHO)rawData;
			return TransformDHO(dho);
		}
		/// <summary>
		/// Overriden from DataList. This method is marked <i>sealed</i>.  Any required custom transformations are
		/// handled by <b>Entity.DHO</b> (typical)
		/// </summary>
		/// <param name="userData"></param>
		/// <returns></returns>
		sealed protected override object TransformFromUserData(object userData)
		{
			Entity e = userData as Entity;
			// The user data must be an Entity. The value stored in the backing list is its DHO.
			return e.DHO;
		}
		/// <summary>
		/// Allows the subclass to register to receive a signal when any child Entity's are saved.  For master
		/// tables, the Saved event (via EntityList event handler) is used to reload the EntityList Keys collection
		/// on every call.  This is accomplished through the use of the property ReloadKeysOnInsertedEvent.
		/// </summary>
        protected abstract void SignupForEntitySavedEvent();
		/// <summary>
		/// Allows the subclass to register to receive a signal when any child Entity's are deleted.  For master
		/// tables, the Deleted event is used to reload the EntityList Keys collection on every call.  This is
		/// accomplished through the use of the property ReloadKeysOnDeletedEvent.
		/// </summary>
        protected abstract void SignupForEntityDeletedEvent();

        /// <summary>
        /// Allows the subclass to translate a PropertyDescriptor name to its corresponding 
        /// enum which is utilized for filtering and sorting.
        /// </summary>
        protected abstract Enum EnumFromPropertyName(String propertyName);
		/// <summary>
		/// Handler responds to any Property changed events of held items.  Upon receipt, the
		/// the <b>Parent</b> Entity is marked for update.  Also, an OnListChanged event is broadcast
		/// to any users Binding this EntityList.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="args"></param>
		private void OnListItemPropertyChanged(object sender, PropertyChangedEventArgs args)
		{
				Entity e = (Entity)sender;
			// Any property change in a child item is reported upward as a change to the parent's
			// list property.
			if (Parent != null)
				Parent.ChildPropertyChanged(ParentPropertyName, this);
			// Bound views are told which row changed, located by the entity's current key.
			OnListChanged(new ListChangedEventArgs(ListChangedType.ItemChanged, this.IndexOfKey(e.KeyAsBaseType)));
		}
		/// <summary>
		/// This event fires when a contained <b>Entity</b> undergoes an save where the its original state
		/// is <b>Added</b>.  The key value prior to INSERT contained in the owner Entity's Saved event is now
		/// free-floating.  This method walks the keys list in this EntityList and updates the retrieved
		/// value such that it is no longer free-floating.
		/// <br/><br/>
		/// When TransactionManager concepts are used (i.e. Entities save(s) no longer call
		/// AcceptChanges), this class must receive special treatment.  Since UI Components typically
		/// bind directly to 'Master' Tables (Tables with Primary Keys), this method will be called when
		/// an Add operation is <i>in-flight</i>.  For local work, this doesn't cause any visible errors.  However,
		/// once TransactionManager API's are in use, there are required Key adjusting which must take place.
		/// </summary>
		/// <param name="sender">Contained entity invoking the event handler.</param>
		/// <param name="args">Reformatted Entity.Saved event args.</param>
		private void OnListItemSaved(object sender, SavedEventArgs args)
		{
			if (args.WasAdded)
			{
				Entity e = args.Entity;
                // The match is by reference, not by key, because the key held in Data is still the
                // value from before the insert. The scan stops at the first match.
                for (int i = 0; i < this.Data.Count; i++)
				{
					if ((object)e == (object)this.Data[i].Value)
					{
						this.RefreshKeyInData(i, args.Entity.KeyAsBaseType);
                        return;
					}
				}
			}
		}
		/// <summary>
		/// Overriden from DataList
		/// </summary>
		/// <param name="key">Key associated with the inserted item.</param>
		/// <param name="data">The transformed Entitiy object that was actually inserted.</param>
		protected override void OnAddData(int index, object key, object data)
		{
			base.OnAddData(index, key, data);
			Entity e = (Entity)data;
			if (e != null)
			{
                // An entity that arrives already deleted goes straight to DeletedItems and gets no
                // event handlers, so it never counts as a live member of the list.
                if (e.IsDeleted)
                {
					this.AddDeletedItem(key, data);
                }
                else
                {
					e.SetParentInfo(this, "Data");
					// Careful which methods you target in this class.  They are typically associated with
					// the Object Pad (Not Data Pad) list, which doesn't behave as you might think during a Sort operation.
					e.PropertyChanged += OnListItemPropertyChanged;
					e.MarkedAsDeleted += MarkedAsDeletedHandler;
					e.Saved += OnListItemSaved;
				}
				if (this.Parent != null)
					this.Parent.ChildPropertyChanged(this.ParentPropertyName, this);
				// While sorting, the list is refilled from the DHO list itself. Adding the DHO
				// again at that point would duplicate it.
				if (!m_isSorting)
				{
					// The DHO is added to the backing list only for new entities or keys it does
					// not hold yet. A negative index means append rather than insert.
					if (e.IsAdded || !EntityDHOs.ContainsKey(key as KeyInfoBase))
					{
						if (index < 0) 
						{
							EntityDHOs.Add(e.DHO);
						}
						else 
						{
							EntityDHOs.Insert(index,e.DHO);
						}
						// Adding to a child list makes the parent dirty so that the parent's save
						// includes this list.
						if (this.Parent != null)
						{
							//Entity marks itself as dirty prior to performing a PropertySetOperation (i.e. Invoice.Lines.Add())
							this.Parent.MarkAsDirty();
						}
					} 
				}
			}
		}
		/// <summary>
		/// Overriden from DataList
		/// </summary>
		/// <param name="key">Key associated with the deleted item.</param>
		/// <param name="data">The transformed Entity object that was actually deleted.</param>
		protected override void OnRemoveData(int index, object key, object data)
		{
			base.OnRemoveData(index, key, data);
			if (this.Parent != null)
				this.Parent.ChildPropertyChanged(this.ParentPropertyName, this);
			if (data != null)
			{
				// Handlers are detached and the DHO removed only when the backing list still holds
				// the key. Removal of an item whose DHO is already gone, such as one removed by
				// Delete, skips this.
				if (EntityDHOs.ContainsKey(key as KeyInfoBase))
				{
					if (this.Parent != null)
					{
						this.Parent.MarkAsDirty();
					}
					Entity e = (Entity)data;
					e.PropertyChanged -= OnListItemPropertyChanged;
					e.MarkedAsDeleted -= MarkedAsDeletedHandler;
					e.Saved -= OnListItemSaved;
					EntityDHOs.Remove(e.DHO);
					// The parent link is cleared last, after the entity has been fully detached
					// from this list.
					e.SetParentInfo(null, null);
				}
			}
		}
		/// <summary>
		/// Overriden from DataList
		/// </summary>
		/// <param name="key">Key associated with the overwritten item.</param>
		/// <param name="data">The transformed Entity object that was actually overwritten.</param>
		protected override void OnWriteData(int index, object key, object data)
		{
			base.OnWriteData(index, key, data);
			if (data != null)
			{
				Entity e = (Entity)data;
				// An overwritten slot gets the same parent info and event handlers as an added
				// item.
				e.SetParentInfo(this, "Data");
				//- See Above comment
				e.PropertyChanged += OnListItemPropertyChanged;
				e.MarkedAsDeleted += MarkedAsDeletedHandler;
				e.Saved += OnListItemSaved;
			}
			if (this.Parent != null)
				this.Parent.ChildPropertyChanged(this.ParentPropertyName, this);
		}
		/// <summary>
		/// Overriden from DataList
		/// </summary>
		protected override void OnClear()
		{
			// Deleted items are cleared together with the data, so a sort or refetch does not keep
			// deletions of rows that are no longer loaded.
			base.OnClear();
			if (this.HasDeletedItems)
				DeletedItems.Clear();
		}
		/// <summary>
		/// <para>See <c>DataList.DetachFromData()</c> comments for expanded information.</para>
		/// 
		/// <para>In addition to the base behavior, any items flagged for deletion are cleared.</para>
		/// </summary>
		protected override void DetachFromData()
		{
			base.DetachFromData();
			if (this.HasDeletedItems)
				DeletedItems.Clear();
		}
		/// <summary>
		/// If a derivation has not been detached, then propagate changes here.
		/// </summary>
		protected override void OnWantsPagesChanged()
		{
			base.OnWantsPagesChanged();
			if (EntityDHOs != null)
				EntityDHOs.WantsPages = base.WantsPages;
		}
		/// <summary>
		/// If a derivation has not been detached, then propagate changes here.
		/// </summary>
		protected override void OnPageSizeChanged()
		{
			base.OnPageSizeChanged();
			if (EntityDHOs != null)
				EntityDHOs.PageSize = base.PageSize;
		}
		/// <summary>
		/// If a derivation has been attached, then sync the DataSource
		/// properties here regardless of whether they have been changed.
		/// </summary>
		protected override void OnDataSourceChanged()
		{
			base.OnDataSourceChanged();
			if (EntityDHOs != null)
			{
				EntityDHOs.WantsPages = base.WantsPages;
				EntityDHOs.PageSize = base.PageSize;
			}
		}
		/// <summary>
		/// This private service method allows us to add items into the deleted list.  If the key is
		/// already contained in the deleted items collection, this method is a silent no-op.
		/// </summary>
		/// <param name="key">Key to be added into the deleted items collection.</param>
		/// <param name="data">Data to be added into the deleted items collection. </param>
		private void AddDeletedItem(object key, object data)
		{
			if (!DeletedItems.ContainsKey(key))
			{
				this.DeletedItems.Add(new KeyValuePair(key, data));
				if (this.Parent != null)
					this.Parent.MarkAsDirty();
			}
		}
		/// <summary>
		/// Overloaded for struct Converison
		/// </summary>
		/// <param name="entity"></param>
		/// <returns></returns>
		protected int IndexOf(Entity entity)
		{
			return ListInterface.IndexOf(entity);
		}
		/// <summary>
		/// Overloaded for struct Converison
		/// </summary>
		/// <param name="entity"></param>
		/// <returns></returns>
		protected bool Contains(Entity entity)
		{
			return this.ListInterface.Contains(entity);
		}
		/// <summary>
		/// Overloaded for struct Conversion
		/// </summary>
		/// <param name="key">KeyInfoBase instance which is castable to the Key struct bound to this EntityList</param>
		/// <returns></returns>
		public bool ContainsKey(KeyInfoBase key)
		{
			return (-1 != IndexOfKey(key));
		}
		/// <summary>
		/// Overloaded for struct Conversion
		/// </summary>
		/// <param name="key"></param>
		/// <returns></returns>
		public int IndexOfKey(KeyInfoBase key)
		{
			return KeyedDataListInterface.IndexOfKey(key);
		}
		/// <summary>
		/// This method, which will typically only be used in a loaded state, iterates across
		/// its contained Entity Loaded items and tells them to accept any current changes.  
		/// Items flagged for deletion also accept their changes and are removed from the DHO list.
		/// </summary>
		public void AcceptChanges()
		{
			ICollection loadedValues = this.LoadedValues;
			int count = loadedValues.Count;
			int i = 0;
			BatchSequence batchSequence = BatchSequence.None;

			// The Deleted reload flag is switched off while deleted items accept their changes.
			// Otherwise every accepted deletion could refresh the list on its own. The saved value
			// is restored afterwards, and that restore calls SignupForEntityDeletedEvent again.
			if (HasDeletedItems)
			{
				bool reloadKeysOnDeletedEvent = this.ReloadKeysOnDeletedEvent;
				this.ReloadKeysOnDeletedEvent = false;

				// count covers deleted items plus loaded values so that a single batch spans both
				// loops. For example, with 2 deleted and 3 loaded items, count is 5. Item 0 gets
				// First, items 1 to 3 get Middle, and item 4 gets Last. With only one item in
				// total, the sequence stays None.
				count += DeletedItems.Count;
				if(i == 0 && count > 1)
				{
					batchSequence = BatchSequence.First;
				}

				foreach(KeyValuePair kvp in DeletedItems)
				{
					Entity e = kvp.Value as Entity;
					if (e != null)
					{
						if(i == 1)
						{
							batchSequence = BatchSequence.Middle;
						}
						if(i == count - 1 && count > 1)
						{
							batchSequence = BatchSequence.Last;
						}

						// Forces Entity to reset first
						e.AcceptChanges(batchSequence);
                        
                        // And do our EntityList specific work
						this.EntityDHOs.Remove(e.DHO);
						i++;
					}
				}
				// The deleted set is emptied only after every deleted entity has accepted its
				// changes and lost its DHO.
				this.DeletedItems.Clear();

				this.ReloadKeysOnDeletedEvent = reloadKeysOnDeletedEvent;
			}
			
			// This check is reached with i still 0 only when no deleted item was processed. In
			// that case the first loaded value opens the batch.
			if(i == 0 && count > 1)
			{
				batchSequence = BatchSequence.First;
			}
			
			foreach(Entity e in loadedValues)
			{
				if(i == 1)
				{
					batchSequence = BatchSequence.Middle;
				}
				if(i == count - 1 && count > 1)
				{
					batchSequence = BatchSequence.Last;
				}

				e.AcceptChanges(batchSequence);
				i++;
			}
		}
		/// <summary>
		/// This method, which will typically only be used in a loaded state, iterates across
		/// its contained Entity Loaded items and tells them to reject any current changes.
		/// </summary>
		public void RejectChanges()
		{
			foreach(Entity i in LoadedValues)
				i.RejectChanges();
		}
		/// <summary>
		/// Removes the supplied entity from this list.  If the entity has already been persisted,
		/// it is marked as deleted and flagged for deletion on the next save.
		/// </summary>
		/// <param name="entity"></param>
		public void Delete(Entity entity)
		{
			// The lookup is by key, so an entity that is not in this list throws instead of being
			// silently ignored.
			int i = this.Data.IndexOfKey(entity.KeyAsBaseType);
			if (-1 != i)
			{
				//Make sure that we don't do this unnecessarily, otherwise we might do redundant work.
				if (!entity.IsAdded)
				{
					// The handler is detached first so that MarkAsDeleted does not call back into
					// MarkedAsDeletedHandler and remove the item twice.
					entity.MarkedAsDeleted -= this.MarkedAsDeletedHandler;
					entity.MarkAsDeleted();
	
					AddDeletedItem(entity.KeyAsBaseType, entity);
				}
				// Both the data list and the key map are updated so that later key lookups stay
				// consistent with Data.
				Data.RemoveAt(i);
				DataMap.Remove(entity.KeyAsBaseType);
			}
			else
				throw new InvalidOperationException("The supplied entity is not contained in this collection");
		}
		/// <summary>
		/// Event handler for item-based MarkAsDeleted events. An EntityList subclasses will
		/// self-mutate on such an occurrence.  This behavior has been preserved
		/// from legacy release of EntityCollection. 
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void MarkedAsDeletedHandler(object sender, EventArgs e)
		{
			Entity entity = (Entity)sender;
			int index = this.Data.IndexOfKey(entity.KeyAsBaseType);
			if (-1 != index)
			{
				// Items that were added and never saved are only removed from Data and are not
				// queued for a database delete.
				if (!entity.IsAdded)
				{
					this.AddDeletedItem(entity.KeyAsBaseType, entity);
				}
				this.Data.RemoveAt(index);
			}
			else
				this.Log.Debug(LogFile.LogCategory.DataList, "Received a MarkedAsDeleted event for an entity is not contained in this collection");
		}
		/// <summary>
		/// Iterates through its contained collection and tells each Entity to MarkAsDeleted.
		/// </summary>
		public new void MarkAsDeleted()
		{
			// Items are removed from the end, so the remaining indices never shift while the list
			// shrinks.
			while(this.Data.Count > 0)
			{
				int i = this.Data.Count - 1;
				KeyValuePair kvp = this.Data[i];
				Entity e = kvp.Value as Entity;
				// Added items are never marked as deleted because they have no stored row. They
				// are still placed in DeletedItems together with every other item.
				if (e != null && !e.IsAdded)
				{
					// The handler is detached before MarkAsDeleted so that MarkedAsDeletedHandler
					// does not remove the same item a second time. This loop removes it itself.
					e.MarkedAsDeleted -= this.MarkedAsDeletedHandler;
					// MarkAsDeleted for individual Entities is effected by this call.
					e.MarkAsDeleted();
				}
				// It is possible that this is a non-bound collection...
				if (!DeletedItems.ContainsKey(kvp.Key))
					DeletedItems.Add(kvp);
				base.RemoveAt(i);
			}
			if (this.Parent != null)
				this.Parent.MarkAsDirty();
		}
		/// <summary>
		/// Execute the Save operation, cleaning up after the save if no exceptions were thrown.
		/// </summary>
		public virtual void Save()
		{
			this.Log.InfoFormat(LogFile.LogCategory.EntityList, "Saving {0} collection", this);
			PreSave();
			try
			{
				SaveInternal();
				PostSave();
			}
			catch
			{
				// Changes are rejected on failure only outside a transaction. Inside one, the
				// entity state is left for the transaction owner to handle.
				if (!TransactionManagerFactory.InTransaction)
					this.RejectChanges();
				throw;
			}
		}
		/// <summary>
		/// This method mutates the DataList to support external Save operations.
		/// Default implementation calls PreSave on its contained child items
        /// that are not deleted.
		/// </summary>
		protected virtual void PreSave()
		{
			if (this.HasDeletedItems)
			{
				foreach(KeyValuePair kvp in this.DeletedItems)
				{
					Entity entity = kvp.Value as Entity;
					if (entity != null)
						entity.PreDelete();
				}
			}
			foreach(Entity entity in this.LoadedValues)
            {
                if (!entity.IsDeleted)
					entity.PreSave();
            }
		}

		/// <summary>
		/// This method executes Saves on all backend <b>Deleted</b> and <b>Loaded</b> items.
		/// <br/><br/>
		/// Callable from developer API's, this method handles insertion, updates, and deletes of an 
		/// <b>EntityList</b>. (i.c. this method is behind operations like ItemList.Save().)
		/// <br/><br/>
		/// </summary>
		protected virtual void SaveInternal()
		{
			//Optimization:  If there is nothing in this collection that needs saving,
			//there is no need to fetch a connection, create a transaction, etc.  
			//Just break out.
			if (HasDeletedItems || HasUnsavedItems)
			{
				bool ourCleanup = false;
				bool exportSucceeded = true;
                bool isLockAcquired = false;
                DbOperationContext dbOperation;
				// Inside an ambient transaction, this list borrows the current operation and
				// leaves commit, rollback and disposal to the transaction owner. ourCleanup is
				// true only when this method opened the transaction itself.
				if (TransactionManagerFactory.InTransaction)
				{
					dbOperation = TransactionManagerFactory.TransactionManager.CurrentDBOperation(this);
				}
				else
				{
					dbOperation = this.GetDbOperationContext(true);
					//get the current connection, if any, from the database..
					dbOperation.BeginTransaction();
					ourCleanup = true;
				}
				
				try
				{
                    // The remote-sync lock is requested only when changes to this table are being
                    // captured. isLockAcquired records whether it must be released in the finally
                    // block.
                    bool doUpload = CollaborationUtil.Instance.CheckOperationCaptureValid(DLO.TableName, dbOperation);
                    if (doUpload)
                    {
                        isLockAcquired = CollaborationUtil.Instance.RequestLock(1, CollaborationLockLayer.Database, false);
                    
                        // Failing to get the lock aborts the save before any row is written. The
                        // catch block then rolls back a transaction that this method owns.
                        if (!isLockAcquired)
				        {
                            throw new ConcurrencyException("Unable to obtain Remote Data Access lock.", new TableLockedException("Unable to obtain Remote Data Access lock."));
				        }
			        }
			        
			        // Ensure that the company is not in a read only state before completing this operation
			        if (!GeneralInterop.IsSageDriveCompanyReadOnly())
			        {
					    PreSaveInternal(dbOperation);
					    PerformSave(dbOperation);
					    PostSaveInternal(dbOperation);
					    // Captured changesets are uploaded only for a transaction this method
					    // owns. The commit happens only if that upload reports success.
					    if (ourCleanup)
					    {
						    if (doUpload)
						    {
							    exportSucceeded = CollaborationUtil.Instance.UploadCapturedChangesets(dbOperation);
						    }
						    if (exportSucceeded)
						    {
							    dbOperation.Commit();
						    }
						    else
						    {
							    throw new InvalidOperationException("Unable to upload captured changesets.");
						    }
					    }
				    }
				    else if (ourCleanup)
				    {
					    dbOperation.Close();
				    }
			    }
				catch
				{
					// Rollback and discard run only for a transaction this method opened. A
					// failure during this cleanup is logged and swallowed so that the original
					// exception is the one rethrown.
					if (ourCleanup)
					{
						try
                        {
							CollaborationUtil.Instance.DiscardCapturedChangeset(dbOperation);
							dbOperation.Rollback();
						}
						catch (Exception cleanupFailure)
						{
							//Log the exception, but don't propagate it to get rid
							//of the orignal exception
							this.Log.ErrorFormat(LogFile.LogCategory.DataList, "Exception caught rolling back transaction in EntityList.Save: {0}", cleanupFailure.ToString());
						}
					}
					throw;
				}
				finally
				{
                    // The lock is released whether the save succeeded or failed, but only if it
                    // was actually acquired.
                    if (isLockAcquired)
                        CollaborationUtil.Instance.ReleaseLock(1, CollaborationLockLayer.Database);
					if (ourCleanup)
						dbOperation.Dispose();
				}
				// Reset Entity flags via AcceptChanges if we are doing a global 
				// save. This method is callable from UnitOfWork.Save(). Therefore, we use a condition here.
				if (!TransactionManagerFactory.InTransaction)
				{
					this.AcceptChanges();
				}
			}
		}
		/// <summary>
		/// This method represents the work-step which occurs after an Entity list
		/// is saved.
		/// </summary>
		protected virtual void PostSave()
		{}
		/// <summary>
		/// <para>This method mutates the list DataList to support external Save operations.
		/// Default implementation calls <see cref="Entity.PreSaveInternal"/> on its contained child items
		/// that are not deleted.</para>
		/// </summary>
		/// <param name="dbOperation">A valid <see cref="DbOperationContext"/> used in generating
		/// aspects of the internal save logic.  Typically, leaf-level tables will execute some form of logic
		/// to evaluate the validity of the Save versus imports underway, etc..</param>
		protected virtual void PreSaveInternal(DbOperationContext dbOperation)
		{
			if (this.HasDeletedItems)
			{
				foreach(KeyValuePair kvp in this.DeletedItems)
				{
					Entity entity = kvp.Value as Entity;
					if (entity != null)
						entity.PreDeleteInternal(dbOperation);
				}
			}
			foreach(Entity entity in this.LoadedValues)
			{
                if (!entity.IsDeleted)
                    entity.PreSaveInternal(dbOperation);
			}
		}
		/// <summary>
		/// This method executes Saves on all backend <b>Deleted</b> and <b>Loaded</b> items.
		/// <br/><br/>
		/// Callable from developer API's, this method handles insertion, updates, and deletes of an 
		/// <b>EntityList</b>. (i.c. this method is behind operations like ItemList.Save().)
		/// <br/><br/>
		/// This logic positions <b>PerformDeletes</b> method <b>[prior to]</b> updates and inserts.  This means
		/// that deleting a child table is only complete when the Entity claims it is complete.  (Otherwise)
		/// You may end up with foreign key constraint violoations on child tables.  Resolve this issue by
		/// explicitly handling the deletion in the child table DLO.cs <b>DeleteEntity(Entity entity)</b> 
		/// method.
		/// <br/><br/>
		/// Note: Even this strategy may not fix the problem if the same table (tableA) has two independent
		/// list types (listA, and listB) that both construct on that table where listB depends upon the work
		/// coming out of listA).  For example, listB.Add() references listA.Add() - with the expectation
		/// that listA will create items prior to utilization - such as in the Customer scenario.  Customer.Addresses
		/// utilizes Customer.Contacts to provide the 'default' Contact for the Address class.
		/// </summary>
		/// <param name="dbOperation">A valid <see cref="DbOperationContext"/> used in generating
		/// the save logic.</param>
		protected virtual void PerformSave(DbOperationContext dbOperation)
		{
			// Deletes run before inserts and updates. This keeps a new row from colliding with one
			// that is about to be removed.
			PerformDeletes(dbOperation);
			// Parent relationships are resolved after deletes and before inserts, so that inserted
			// rows can pick up the parent's values.
			if (Parent != null)
				ResolveMyParentRelationships(Parent);
			PerformInserts(dbOperation);
			PerformUpdates(dbOperation);
		}
		/// <summary>
		/// This method represents the work-step which occurs after an Entity list
		/// is saved and its new database state has been populated locally.
		/// </summary>
		/// <param name="dbOperation">A valid <see cref="DbOperationContext"/> that is used by the framework
		/// in the execution of its internal save logic.</param>
		protected virtual void PostSaveInternal(DbOperationContext dbOperation)
		{
			if (this.HasDeletedItems)
			{
				foreach(KeyValuePair kvp in this.DeletedItems)
				{
					Entity entity = kvp.Value as Entity;
					if (entity != null)
						entity.PostDeleteInternal(dbOperation);
				}
			}
			foreach(Entity entity in this.LoadedValues)
            {
                if (!entity.IsDeleted)
					entity.PostSaveInternal(dbOperation);
            }
		}
		/// <summary>
		/// This method deletes the keys of all items flagged for deletion.  If
		/// <see cref="PerformRecursiveDeletes"/> is <c>true</c>, child rows of those keys are
		/// deleted first.
		/// </summary>
		/// <param name="dbOperation">A valid <see cref="DbOperationContext"/> which is used by the framework
		/// in the execution of its internal save logic.</param>
		protected virtual void PerformDeletes(DbOperationContext dbOperation)
		{
			if (this.HasDeletedItems)
			{
				IList keys = this.DeletedItems.Keys;
				// When recursive deletes are on, child rows are removed before the keys
				// themselves. The keys are first copied into a typed list because DeleteChildrenOf
				// takes List<KeyInfoBase>.
				if (this.PerformRecursiveDeletes)
				{
					List<KeyInfoBase> keys1 = new List<KeyInfoBase>();
					foreach (KeyInfoBase info in keys)
					{
						keys1.Add(info);
					}
					DLO.DeleteChildrenOf(keys1, dbOperation);
				}
				DLO.DeleteKeys(keys, dbOperation);
			}
		}
		/// <summary>
		/// This method represents the default behavior for inserts.  If the
		/// parent includes a valid object reference, the adding entity will invoke
		/// any of its own default behaviors.  Otherwise, EntityList
		/// will implement a few base-level rules.
		/// </summary>
		/// <param name="dbOperation">A valid <see cref="DbOperationContext"/> which is used by the framework
		/// in the execution of its internal save logic.</param>
		protected virtual void PerformInserts(DbOperationContext dbOperation)
		{
			foreach(Entity entity in this.LoadedValues)
			{
				// An item that is both added and modified is saved once, as an insert.
				// PerformUpdates skips added items.
				if (!entity.IsDeleted && entity.IsAdded)
				{
					if (Parent != null)
						DLO.ResolveParentRelationships(Parent.DHO, entity.DHO);
                    entity.PerformSave(dbOperation);
				}
			}
		}
		/// <summary>
		/// This method represents the default behavior for updates.  If the
		/// parent includes a valid object reference, the modified entity will invoke
		/// any of its own default behaviors.  Otherwise, EntityList
		/// will implement a few base-level rules.
		/// </summary>
		/// <param name="dbOperation">A valid <see cref="DbOperationContext"/> which is used by the framework
		/// in the execution of its internal save logic.</param>
		protected virtual void PerformUpdates(DbOperationContext dbOperation)
		{
			foreach(Entity entity in LoadedValues)
			{
				// Only rows that already exist and have changed are updated. Unchanged rows cause
				// no database work.
				if (!entity.IsDeleted && !entity.IsAdded && entity.IsModified)
				{
					if (this.Parent != null)
						this.DLO.ResolveParentRelationships(this.Parent.DHO, entity.DHO);
                    entity.PerformSave(dbOperation);
				}
			}
		}

		/// <summary>
		/// This method sets the parent-child relationship for this entity list.
		/// </summary>
		/// <param name="parent">The Entity to associate with this list as the parent.</param>
		/// <param name="parentPropertyName">The name of the property on the parent associated with this list.</param>
		public void SetParentInfo(Entity parent, string parentPropertyName)
		{
			m_parent = parent;
			m_parentPropertyName = parentPropertyName;
		}
		/// <summary>
		/// This method provides <b>[default no-op]</b> behaviors for default child code when environment
		/// Is initialized from a EntityList.Save context.  There is no mechanism for validating
		/// child list parameters such as maximum quantities, so sub classes may override
		/// to provide those work-steps.
		/// </summary>
		/// <param name="parent"></param>
		protected virtual void ResolveMyParentRelationships(Entity parent)
		{}
		/// <summary>
		/// Validates all the rows in this list.
		/// </summary>
		public void Validate()
		{
			ValidationProblemList problemList = new ValidationProblemList();
			if (!Validate(problemList))
				throw new ValidationException(problemList);
		}
		/// <summary>
		/// Validates all the rows in this list.
		/// </summary>
		/// <param name="problemList"></param>
		public bool Validate(ValidationProblemList problemList)
		{
			bool hasErrors = false;
			foreach(Entity e in this.LoadedValues)
			{
				if (!e.Validate(problemList))
					hasErrors = true;
			}
			return !hasErrors;
		}
		/// <summary>
		/// Override behavior for Object.Equals. This method tests
		/// EntityList contents for type, count, and order.
		/// </summary>
		/// <param name="obj"></param>
		/// <returns></returns>
		public override bool Equals(object obj)
		{
			if (obj == null)
				return false;
			// Is same Type Instance
			if (GetType() != obj.GetType())
				return false;
			// The type check above guarantees that this cast succeeds. Equality requires the same
			// count and the same items in the same order.
			EntityList list2 = obj as EntityList;
			// Count of items
			if (this.Count != list2.Count)
				return false;
			// Same Order
			for (int i = 0; i < this.Count; i++)
			{
				if (!this.ListInterface[i].Equals(list2.ListInterface[i]))
					return false;
			}
			return true;
		}
		/// <summary>
		/// Override behavior for Object.GetHashCode.
		/// </summary>
		/// <returns></returns>
		public override int GetHashCode()
		{
			return base.GetHashCode();
		}
		/// <summary>
		/// Creates a DbOperationContext based on the context of the entity list.  If called
		/// externally, the Entity List instance cannot guarantee the state of the data, so
		/// the method simply provides this same behavior as the EntityDLO.GetDbOperationContext 
		/// method.
		/// </summary>
		/// <param name="openConnection">False means the returned connection is not open</param>
		/// <returns>A data access context based on the configuration of the enitty collection.  For
		/// default implementations in the base class, this method simply provides the same behavior
		/// as the EntityDLO.GetDbOperationContext method.</returns>
		public virtual DbOperationContext GetDbOperationContext(bool openConnection)
		{
			return DLO.GetDbOperationContext(openConnection);
		}
		/// <summary>
		/// Override to provide custom dispose operations.
		/// </summary>
		/// <param name="dbOperation">A valid <see cref="DbOperationContext"/> which is used by the framework
		/// in the execution of its internal save logic.</param>
		protected virtual void DisposeDefaultOperation(DbOperationContext dbOperation)
		{
			dbOperation.Dispose();
		}
		/// <summary>
		/// This method visits each contained entity and tells it
		/// to mark itself as dirty and mark all properties as explicitly set such that any subsequent SAVE will
		/// result in an "INSERT" operation.<br/><br/>
		/// The primary use case is to bring in a record from a data source such as the Pervasive Transaction
		/// File or a streaming XML file and
		/// insert it into the running list instance under a different keying scheme or GUID - without marking
		/// the source record for deletion.
		/// <br/><br/>
		/// One Simple Example:<br/>
		/// <example>
		/// <code>
		/// LaborActivityList source = new LaborActivityList();
		/// source.ReadFromXml(stream);
		/// LaborActivityList target = new LaborActivityList();
		/// target.AddRange(source); 
		/// // get target ready for save under new business GUID'ing scheme...
		/// target.SetModifiedAsAdded();
		/// // perform the insert
		/// target.Save();
		/// </code>
		/// </example>
		/// </summary>
		public virtual void ResetAsAdded()
		{
			foreach(Entity item in this)
			{
				item.ResetAsAdded();
			}
		}
		/// <summary>
		/// Enumerator.
		/// </summary>
		/// <returns></returns>
		override public IEnumerator GetEnumerator()
		{
			this.Log.Debug(LogFile.LogCategory.DataList, "Returning a new instance of EntityListEnumerator from EntityList");
			return new EntityListEnumerator(this);
		}
        /// <summary>
        /// This type exposes an external for-loop enumerator targeted at <b>Entity</b> objects instead of <b>Object</b>
        /// base types as DataList does.
        /// <br/>
        /// <example>
        /// <code>for-loop</code>
        /// <code>EntityList.EntityListEnumerator enumerator = (EntityList.EntityListEnumerator)list.GetEnumerator();
        /// while (enumerator.MoveNext()) Console.WriteLine(enumerator.Current.KeyAsBaseType.ToString())</code>
        /// </example>
        /// </summary>
        protected class EntityListEnumerator : DataList.DataListEnumerator
        {
            /// <summary>
            /// 
            /// </summary>
            /// <param name="list"></param>
            public EntityListEnumerator(EntityList list)
                : base(list, list.Count)
            {}
            /// <summary>
            /// Returns type-safe enumerated data.
            /// </summary>
            new public Entity Current
            {
                get
                {
                    // The base enumerator yields stored data, which this list always holds as
                    // Entity objects.
                    return (Entity)base.Current;
                }
            }
        }
		/// <summary>
		/// Returns an instance of the current list in its default state. Populated/EnumeratedDataItems 
		/// are not copied. This is a deep copy.
		/// </summary>
		/// <returns>Arbitrary object (call it, EntityList.)</returns>
		public override object Clone()
		{
			EntityDHOList dhos = (EntityDHOList)this.m_dataSource.Clone();
			// Subclasses must provide a public constructor that takes an EntityDHOList, or
			// CreateInstance fails.
			EntityList el = (EntityList)Activator.CreateInstance(GetType(), new Object[]{dhos});
			el.m_parent = this.m_parent;
			el.m_parentPropertyName = this.m_parentPropertyName;
			el.m_isSorting = this.m_isSorting;
			// The flags are copied only when set, because each setter also calls a Signup method.
			// A fresh clone starts with all flags clear, so copying a false value would only
			// repeat that registration.
			if (ReloadKeysOnInsertedEvent) 
			{
				el.ReloadKeysOnInsertedEvent = ReloadKeysOnInsertedEvent;
			}
			if (ReloadKeysOnUpdatedEvent) 
			{
				el.ReloadKeysOnUpdatedEvent = ReloadKeysOnUpdatedEvent;
			}
			if (ReloadKeysOnDeletedEvent) 
			{
				el.ReloadKeysOnDeletedEvent = ReloadKeysOnDeletedEvent;
			}

			// Deleted items are copied separately because the clone is built only from the cloned
			// DHO list. Keys and values that implement ICloneable are cloned; all others are
			// shared with this list by reference.
			if (this.m_deletedItems != null)
			{
				// Copy deleted items
				foreach(KeyValuePair kvp in this.m_deletedItems)
				{
					object keyClone = kvp.Key;
					ICloneable c = keyClone as ICloneable;
					if (c != null)
						keyClone = c.Clone();
					
					object dataClone = kvp.Value;
					c = dataClone as ICloneable;
					if (c != null)
						dataClone = c.Clone();

					el.DeletedItems.Add(new KeyValuePair(keyClone, dataClone));
				}
			}
			// Copy the native Entity properties - since we generated this from a DHO, its parent
			// reference used in the construction of the Entity wrapper has been
			// lost. We update them ourselves.
			Entity e1;
			Entity e2;
			// Entities in the clone are rebuilt from cloned DHOs, so the non-DHO state has to be
			// copied across by index. This pairing relies on both lists holding the same count in
			// the same order.
			for(int i = 0; i < Count; i++)
			{
				e1 = (Entity)this.ListInterface[i];
				e2 = (Entity)el.ListInterface[i];
				e1.CopyNonDHOFieldsTo(e2);
				e2.PropertyChanged += el.OnListItemPropertyChanged;
				e2.Saved += el.OnListItemSaved;
			}
			return el;
		}

		#region ITracksChanges Members

		/// <summary>
		/// This property is delegated through our parent. 
		/// </summary>
		public bool TrackChanges
		{
			get
			{
				// A list with no parent tracks changes by default. With a parent, the parent's
				// setting always wins.
				bool returnValue = true;
				if (Parent != null)
				{
					returnValue = Parent.TrackChanges;
				}
				return returnValue;
			}
			set {
				// TrackChanges can only be set on the owning entity. Setting it here always
				// throws.
				throw new InvalidOperationException("You cannot set TrackChanges on an EntityList. " );}
		}
		/// <summary>
		/// Returns true if any child item has been changed including
		/// items flagged for deletion.
		/// </summary>
		public bool IsModified
		{
			get
			{
				// Pending deletions alone make the list modified, even when every loaded item is
				// unchanged.
				if (m_deletedItems != null && m_deletedItems.Count != 0)
				{
					//At least one item has been removed from the list, so the list is dirty.
					return true;
				}

				foreach (Entity item in LoadedValues)
				{
					//Only loaded items can have have changes
					if (item.IsModified || item.IsAdded)
						return true;
				}
				return false;
			}
		}
		/// <summary>
		/// This property returns the parent entity through the ITracksChanges interface.
		/// </summary>
		ITracksChanges ITracksChanges.Parent
		{
			get
			{
				return this.Parent;
			}
		}
		/// <summary>
		/// This property is passed through from the class.
		/// </summary>
		string ITracksChanges.ParentPropertyName
		{
			get
			{
				return this.ParentPropertyName;
			}
		}
		/// <summary>
		/// This method walks the contained loaded items and has them all clear their change list.
		/// </summary>
		public void ClearChangeList()
		{
			foreach (ITracksChanges possibleTracksChanges in this.LoadedValues)
			{
				if (possibleTracksChanges != null)
					possibleTracksChanges.ClearChangeList();
			}
		}
		/// <summary>
		/// This method executes a merge of <b>this</b>[] with <paramref name="source"/> list...
		/// This method is primarily used by ITracksChanges aware objects that just loaded from save or
		/// from data and have a valid changelist which reflects changes in a different instance of the 
		/// parent object. In those cases, we call EntityList.CopyChangeListFrom on the two objects.
		/// </summary>
		/// <param name="source">The source list from which we will copy valid changes into 'this' list instance.</param>
		public void CopyChangeListFrom(ITracksChanges source)
		{
			// The source must be an EntityList, or the cast throws. Entities without a matching
			// key in this list are skipped.
			if (TrackChanges)
			{
				// We cast like this because we know we are _EntityList 
				EntityList sourceList = (EntityList)source;
				// Walk the loaded values of the source list. 
				foreach (Entity changedEntity in sourceList.LoadedValues)
				{
					if (changedEntity.IsModified)
					{
						//There were changes made to this item in the other list instance.
						Entity localEntity = (Entity)this.KeyedDataListInterface[changedEntity.DHO.Key];
						if (localEntity != null)
						{
							localEntity.CopyChangeListFrom(changedEntity);
						}
					}
				}
			}
		}
		/// <summary>
		/// HasPropertyChanged always returns false.
		/// As far as list-related entities are concerned, we should only be
		/// tracking changes through the owner entity.
		/// </summary>
		/// <param name="propertyName"></param>
		/// <returns></returns>
		public bool HasPropertyChanged(string propertyName)
		{
			return false;
		}
		/// <summary>
		/// Delegates the dirty flag to the parent entity, if any.
		/// </summary>
		void ITracksChanges.MarkAsDirty()
		{
			if (this.Parent != null)
				this.Parent.MarkAsDirty();
		}
		/// <summary>
		/// Allows descendant classes to perform special actions when a property of a
		/// child change is about to be changed
		/// </summary>
		/// <remarks>
		/// This method  will pass the call to the parent as necessary.  It will not
		/// trigger unless the child has changed its state.
		/// </remarks>
		/// <param name="propertyName"></param>
		/// <param name="child"></param>
		public virtual void ChildPropertyIsChanging(string propertyName, ITracksChanges child)
		{
			if (TrackChanges && Parent != null)
			{
				Parent.ChildPropertyIsChanging(ParentPropertyName, this);
			}
		}
		/// <summary>
		/// Called to ensure that the parent is aware of the change to its child
		/// </summary>
		/// <param name="propertyName"></param>
		/// <param name="child"></param>
		public void ChildPropertyChanged(string propertyName, ITracksChanges child)
		{
			if (Parent != null && TrackChanges)
			{
				//A list can only have an entity as a parent.
				Parent.ChildPropertyChanged(ParentPropertyName, this);
			}
		}
		/// <summary>
		/// Post-property set call implements required interface for ITracksChanges.
		/// </summary>
		/// <param name="propertyName"></param>
		/// <param name="changedValue"></param>
		void ITracksChanges.PostPropertySet(string propertyName, object changedValue)
		{
			if (this.Parent != null)
				this.Parent.PostPropertySet(ParentPropertyName, this);
		}
		/// <summary>
		/// Pre-property set call implements required interface for ITracksChanges.
		/// </summary>
		/// <param name="propertyName"></param>
		/// <param name="currentValue"></param>
		/// <param name="value"></param>
		void ITracksChanges.PrePropertySet(string propertyName, object currentValue, object value)
		{
			if (this.Parent != null)
				this.Parent.PrePropertySet(ParentPropertyName, this, this);
		}
		/// <summary>
		/// This method is just a default implementation which satisfies the ITracksChanges contract.
		/// </summary>
		/// <param name="propertyName"></param>
		/// <param name="value"></param>
		void ITracksChanges.ValidateForPropertySet(string propertyName, object value)
		{}
		/// <summary>
		/// Handle circular reference to parent Entity.  Used for change tracking.
		/// </summary>
		/// <param name="parent"></param>
		/// <param name="parentPropertyName"></param>
		void ITracksChanges.SetParentInfo(ITracksChanges parent, string parentPropertyName)
		{
			// A non-Entity parent throws from the cast. A null parent reaches the explicit throw.
			Entity pe = (Entity)parent;
			if (pe == null)
			{
				throw new System.InvalidCastException("EntityList.SetParentInfo can only accept an Entity as the parent.");
			} 
			else
			{
				this.SetParentInfo(pe, parentPropertyName);
			}
		}

		#endregion

		/// <summary>
		/// Reload keys after saved or reload.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="args"></param>
		protected virtual void EntitySavedHandler(object sender, SavedEventArgs args)
		{
			if (args.WasAdded) // only on Insert
			{
				if (ReloadKeysOnInsertedEvent) 
				{
					// A paged list is reset rather than refreshed, so that the pages are fetched
					// again.
					if (this.m_wantsPages)
						Reset();
					else
						Refresh();
				}
			}
			else // Only on update
			{
				if (ReloadKeysOnUpdatedEvent) 
				{
					if (this.m_wantsPages)
						Reset();
					else
						Refresh();
				}
			}
		}
		/// <summary>
		/// Reload keys after deleted.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="args"></param>
		protected virtual void EntityDeletedHandler(object sender, DeletedEventArgs args)
		{
			// Deletions always use Refresh, even when the list is paged.
			if (ReloadKeysOnDeletedEvent) 
			{
				Refresh();
			}
		}
        /// <summary>
        /// Debugger view which exposes the loaded items of an EntityList as a typed list of <c>Entity</c>.
        /// </summary>
		private class EntityListDebugView
        {
            private EntityList m_list;
            private List<Entity> m_data;
			/// <summary>
			/// 
			/// </summary>
			/// <param name="target"></param>
            public EntityListDebugView(EntityList target)
            {
                m_list = target;
            }
			/// <summary>
			/// 
			/// </summary>
			[DebuggerBrowsable(DebuggerBrowsableState.RootHidden)]
            public List<Entity> Data
            {
                get
                {
					// NOTE: This logic is dependent upon type-safe control of collection.Add
					// and other mutators.  They should not be permitted.
                    if (m_data == null || m_list.LoadedValues.Count != m_data.Count)
                    {
                        m_data = new List<Entity>();
                        foreach (Entity item in m_list.LoadedValues)
                        {
                            m_data.Add(item);
                        }
                    }
                    return m_data;
                }
            }
        }
	}
	#endregion
}
