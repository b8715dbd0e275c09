using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;

using Sage.DALRONO.RALNONO.Framework.BusinessLogic.Collections;
using Sage.DALRONO.RALNONO.Framework.BusinessLogic.Collections.Generic;
using Sage.DALRONO.RALNONO.Framework.BusinessLogic;
using Sage.DALRONO.RALNONO.Framework.Common.Collections;

using Sage.DALRONO.RALNONO.Framework.DataAccess;
using Sage.DALRONO.RALNONO.Framework.Common.Collections.Generic;
using Sage.DALRONO.RALNONO.Framework.DataTypes;
using Sage.Zenvato.Domain.Entities;
using Sage.Zenvato.Domain.Factories;
using Sage.Zenvato.BusinessLogic.Collections.Generic;


namespace Sage.Zenvato.Domain.Collections.Generic
{
	/// <summary>
	/// Domain layer generic specialization collection for EntityList and related classes.
	/// This specialization is for EntityKeyCollectionBase and EntityList.
	/// The two calsses are synonymous if instantiated with a common EntityFactoryBase and
	/// contained type.
	/// * 
	/// * It is NOT expected that this collection be used for any of the aggregate Collection
	/// base class types since they are very specialized collections only used at the aggregate
	/// root level.
	/// </summary>
	/// <typeparam name="ENTITY_TYPE">Type of object this maintains a list of - derives from BaseDomain Entity and AbstractDomainEntityFactory</typeparam>
	public sealed class EntityDataSource<ENTITY_TYPE> : 
		EntityDataSourceBase<ENTITY_TYPE>,
		IPredicatedLoad<ENTITY_TYPE>
		where ENTITY_TYPE : BaseDomainEntity
	{
		/// <summary>
		/// Common constructor.
		/// </summary>
		public EntityDataSource( CompanyContext owningCompany ) 
			: base( owningCompany )
		{
			// Builds a fresh business-layer data source from the Wrapped attribute;
			// IdentifyRelatedFrameworkTypes must already have run in the base constructor so
			// WrappedType is set.
			InitializeWrappedDataSource();
		}

		/// <summary>
		/// Common constructor used when the caller already has a typed collection that we want to use as the actual storage container.
		/// </summary>
		internal EntityDataSource( CompanyContext owningCompany, IEnumerable wrappedEnumerable )
			: base( owningCompany )
		{
			// Here the supplied enumerable is used as storage as-is; no wrapped data source is
			// created and no ListObjectCreated handler is hooked.
			WrappedEnumerableIntf = wrappedEnumerable;
		}
		
		#region Private properties

		private CompanyContext	MyCompany
		{
			get { return Company as CompanyContext; }
		}

		private IInitializingFactory<ENTITY_TYPE>	ListItemFactory { get; set; }

		/// <summary>
		/// Actual storage mechanism
		/// </summary>
		private IEnumerable WrappedEnumerableIntf { get; set; }

		/// <summary>
		/// System type of the item wrapped when using the old entity list see IdentifyRelatedFrameworkTypes for code
		/// that initializes this value.
		/// </summary>
		private Type			WrappedType	{ get; set; }

        /// <summary>
        /// List interface pointer extracted from the wrapped data source - can be null if the wrapped object doesn't support
        /// IList like EntityKeyCollectionBase.
        /// </summary>
        private IList WrappedListIntf
        {
            // Null when the wrapped object is not an IList; every list mirror operation below is
            // then skipped and only local storage changes.
            get { return WrappedEnumerableIntf as IList; }
        }

		/// <summary>
		/// Retrieval accessor - extracted from the contained object
		/// </summary>
		private IPersistentListDataSource WrappedDataSourceIntf
		{
			get { return WrappedEnumerableIntf as IPersistentListDataSource; }
		}

		/// <summary>
		/// Used to identify and handle the legacy EntityList class - used to identify and initialize other data sources as well.
		/// </summary>
		private EntityList WrappedOldEntityList
		{
			get { return WrappedEnumerableIntf as EntityList; }
		}

		// Whether or not we're loading objects - postload is only called when we're loading objects, not when we're saving them
		private bool LoadingObjects { get; set; }
		#endregion         

		#region Internal methods

		/// <summary>
		/// Called by the common framework classes to allow us to extract the types from the list of related framework types - looking for
		/// the ones that matter to this class.
		/// * We're looking for the Wrapped DB class and the ListItem Factory
		/// </summary>
		/// <param name="attrList"></param>
		protected override void IdentifyRelatedFrameworkTypes( object[] attrList )
		{
			// Reset first so stale values from an earlier call never satisfy the checks below.
			ListItemFactory = null;
			WrappedType		= null;

			foreach ( RelatedFrameworkTypesAttribute attrInfo in attrList )
			{
				switch ( attrInfo.Relation )
				{
					case RelatedFrameworkTypesAttribute.Category.FactoryClass:
						// Now use the company-level method to get at a "wrapped" instance of this 
						// factory - GetInitializingFactory allows for dynamic proxies to control creation
						// of the real object if so desired by the underlying business layer that is being
						// wrapped by the *Domain* layer.
						ListItemFactory = Company.GetInitializingFactory<ENTITY_TYPE>( attrInfo );
						break;

					case RelatedFrameworkTypesAttribute.Category.WrappedClass:
						WrappedType = attrInfo.RelatedClass;
						break;
				}
			}

			// Validate that we have all the information we need to proceed.
			if ( null == ListItemFactory )
			{
				// Only the factory is required here; a missing Wrapped type is reported later,
				// when the wrapped data source is built.
				throw new InvalidOperationException( "Insufficient metadata supplied on generic specialization" );
			}
		}
		#endregion  // internal methods

		#region Construction

        /// <summary>
        /// Description: This is the overridden method from our base class that allows us to initialize the 
        /// wrapped container IList implementation.
        /// </summary>
		private void InitializeWrappedDataSource()
		{
			// Skipped when the caller supplied its own storage through the internal constructor.
			if ( null == WrappedEnumerableIntf )
			{
				// Ensure required attributes were supplies
				if ( null == WrappedType )
				{
					throw new InvalidOperationException( "Insufficient metadata supplied on generic specialization" );
				}

				Type wrappedType = typeof( Sage.Zenvato.BusinessLogic.Collections.Generic.EntityDataSource<> );
				Type[] typeParams = new Type[] { WrappedType };

				// The business-layer type is closed over the Wrapped type and given the wrapped
				// company context, which its constructor expects as its only argument.
				WrappedEnumerableIntf = Activator.CreateInstance( wrappedType.MakeGenericType( typeParams ), new object[] { MyCompany.WrappedContext } ) as IEnumerable;

				// Now we can initialize normally
				WrappedDataSourceIntf.Reset( null );

				// Hook the object creation events from the wrapped objects into this class's corresponding events so that create ENTITY_TYPE domain objects from the wrapped objects
				WrappedDataSourceIntf.ListObjectCreated += new EventHandler<ObjectCreatedEventArgs>( wrappedDataSourceIntf_ListObjectCreated );
			}
		}
		#endregion

		#region IPersistentDataSource Members



		void wrappedDataSourceIntf_ListObjectCreated( object sender, ObjectCreatedEventArgs e )
		{
			// Creation events with no underlying object are ignored, so no domain entity is
			// created for them.
			if ( null != e.DataSourceObject )
			{
				
				ENTITY_TYPE retObj = ListItemFactory.Create( e.DataSourceObject );

				// PostLoad runs only for objects created during Load; objects created at other
				// times, such as while saving, skip it.
				if ( LoadingObjects )
				{
					retObj.PostLoad();
				}

				ObjectCreatedEventArgs evtArg = new ObjectCreatedEventArgs( retObj );
				evtArg.DesiredIndex = e.DesiredIndex;

				// The local list decides the final position; it is reported back so the wrapped
				// source stays index-aligned.
				OnListObjectCreated( evtArg );

				// pass back the index the local client placed the object at
				e.ActualIndex = evtArg.ActualIndex;
			}
		}

		/// <summary>
		/// Removes local items whose keys are no longer contained in the wrapped entity list.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void WrappedOldEntityList_ListChanged( object sender, ListChangedEventArgs e )
		{
			switch ( e.ListChangedType )
			{
				case ListChangedType.ItemDeleted:
					// Iterate the items in this list and remove anything that doesn't exist - this is terrible, there needs to be a new 
					// event type on the old list collection.
					if ( null != WrappedOldEntityList )
					{
						// Walks backwards so removing an item does not shift the indexes still to
						// be visited.
						for ( int i = (this.Count - 1); i >= 0; i-- )
						{
							// The count is rechecked each pass in case removals leave fewer items
							// than the current index.
							if ( i < this.Count )
							{
								ENTITY_TYPE item = this[ i ];

								// Uses base.RemoveAt, which avoids forwarding the removal to the
								// wrapped list that has already dropped the item.
								if ( false == WrappedOldEntityList.ContainsKey( item.Key.GetKey<KeyInfo<Guid>>() ) )
									base.RemoveAt( i );
							}
						}
					}
					break;

				default:
					break;
			}
		}

        /// <summary>
        /// Workhorse method that is used by the public Load overrides and the Find functionality.
        /// </summary>
        private void Load( LoadModifiers loadModifiers, Predicate<ENTITY_TYPE> includeMatches )
        {
            // Translate the client filter definitions to ones that make sense to the wrapped 
            // data source.
            LoadModifiers bizFilters = null;
            // With no modifiers, null is passed to the wrapped Load, which means an unfiltered
            // load.
            if (null != loadModifiers)
                bizFilters = MyCompany.TranslateToBLLFilters(loadModifiers);

            // This is the interface we use to access a remote datasource.
            if (null != WrappedDataSourceIntf)
            {
                try
                {
                    // Set before loading and cleared in finally, so a failed load does not leave
                    // later creation events running PostLoad.
                    LoadingObjects = true;

                    WrappedDataSourceIntf.Load(bizFilters);
                }
                finally
                {
                    LoadingObjects = false;
                }
            }

            // This is the access method for an old-style entity list.
            if (null != WrappedOldEntityList)
            {
                // Old-style lists are read in full; includeMatches is applied only on this path,
                // never to the remote data source path.
                foreach (object listItem in WrappedOldEntityList)
                {
                    ENTITY_TYPE obj = ListItemFactory.Create(listItem);
                    // PostLoad runs before the filter, so it is also called on items the predicate
                    // then rejects.
                    obj.PostLoad();

                    // EntityList did implicit filtering via auth, filter package inserts, and filter package filters, but we just
                    // need to use some type of end user matching to make it compatible with the interface
                    if (null == includeMatches || includeMatches(obj))
                    {
                        ObjectCreatedEventArgs evtArg = new ObjectCreatedEventArgs(obj);

                        OnListObjectCreated(evtArg);
                    }
                }

                // If we are using the old-style list managment, watch for list changes so that items removed from the
                // wrapped EntityList are also removed from our list.
                WrappedOldEntityList.ListChanged += new ListChangedEventHandler(this.WrappedOldEntityList_ListChanged);
            }
        }

		/// <summary>
		/// This implementation returns the key object for the entity - this pattern is compatible with the Remove method that only takes primitive
		/// key parameters.
		/// </summary>
		/// <param name="index"></param>
		/// <returns></returns>
		public override object GetDataForIndex( int index )
		{
			// Returns null when there is no local storage list.
			object retVal = null;

			// This collection yields primary keys for its contained values
			if ( null != MyStorageListIntf )
				retVal = MyStorageListIntf[ index ].Key;

			return retVal;
		}

		public override void Load()
		{
			Load( null, null );
		}

		public override void Load( LoadModifiers loadModifiers )
		{
			Load( loadModifiers, null );
		}

		/// <summary>
		/// The predicate overload loads with no modifiers and filters only old-style list items.
		/// </summary>
		public void Load( Predicate<ENTITY_TYPE> includeMatches )
		{
			Load( null, includeMatches );
		}

		#endregion

		#region
		// Virtual method interception

		/// <summary>
		/// Interception method for List<T>.Insert
		/// </summary>
		/// <param name="index"></param>
		/// <param name="item"></param>
		public override void Insert( int index, ENTITY_TYPE item )
		{
			// Emulate List's argument range check
			base.Insert( index, item );

			// The wrapped list doesn't work directly with our entity objects
 			if ( null != WrappedListIntf )
 				WrappedListIntf.Insert( index, item.WrappedValidatingComponent );
		}

		/// <summary>
		/// Interception method for List<T>.RemoveAt
		/// </summary>
		/// <param name="index"></param>
		public override void RemoveAt( int index )
		{
			// Emulate List's argument range check
			base.RemoveAt( index );

			// The wrapped list doesn't work directly with our entity objects
			if ( null != WrappedListIntf )
				WrappedListIntf.RemoveAt( index );
		}

		/// <summary>
		/// Interception method for List<T>.this[int]
		/// </summary>
		/// <param name="index"></param>
		public override ENTITY_TYPE this[ int index ]
		{
			get
			{
				// Reads come from local storage only; the wrapped list is updated only by the
				// setters and mutators.
				return base[index];
			}
			set
			{
				// Emulate List's argument range check
				base[index] = value;

				// The wrapped list doesn't work directly with our entity objects
				if ( null != WrappedListIntf )
					WrappedListIntf[index] = value.WrappedValidatingComponent;
			}
		}

		/// <summary>
		/// Interception method for List<T>.Add
		/// </summary>
		/// <param name="item"></param>
		public override void Add( ENTITY_TYPE item )
		{
			// Emulate List's argument range check
			base.Add( item );

			// The wrapped list doesn't work directly with our entity objects
			if ( null != WrappedListIntf )
				WrappedListIntf.Add( item.WrappedValidatingComponent );
		}

		/// <summary>
		/// Interception method for List<T>.Clear
		/// </summary>
		public override void Clear()
		{
			base.Clear();

			// Both lists are cleared together so that their indexes stay aligned.
			if ( null != WrappedListIntf )
				WrappedListIntf.Clear();
		}

		/// <summary>
		/// Interception method for List<T>.Remove
		/// </summary>
		/// <param name="item"></param>
		public override bool Remove( ENTITY_TYPE item )
		{
			// The wrapped list is changed only when the item was actually found locally, so a
			// missing item leaves both lists unchanged.
			bool retVal = base.Remove( item );

			// The wrapped list doesn't work directly with our entity objects
			if ( retVal && null != WrappedListIntf )
				WrappedListIntf.Remove( item.WrappedValidatingComponent );

			return retVal;
		}
		#endregion  // virtual method interception
	}
}
