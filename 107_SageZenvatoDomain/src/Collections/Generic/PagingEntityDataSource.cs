using System;
using System.Collections.Generic;
using System.Collections;

using Sage.Zenvato.Domain.Entities;
using Sage.Zenvato.Domain.Factories;
using Sage.Zenvato.BusinessLogic.Collections.Generic;

using Sage.DALRONO.RALNONO.Framework.BusinessLogic;
using Sage.DALRONO.RALNONO.Framework.BusinessLogic.Collections.Generic;
using Sage.DALRONO.RALNONO.Framework.DataTypes;
using Sage.DALRONO.RALNONO.Framework.Common.Collections.Generic;
using Sage.DALRONO.RALNONO.Framework.Common.Collections;

using FrameworkBLL = Sage.DALRONO.RALNONO.Framework.BusinessLogic;



namespace Sage.Zenvato.Domain.Collections.Generic
{
	/// <summary>
	/// Domain layer generic specialization that implements a an indexing design (i.e. collection like)
	/// that transparently hides paging of data.
	/// </summary>
	/// <typeparam name="ENTITY_TYPE"></typeparam>
	public sealed class PagingEntityDataSource<ENTITY_TYPE> : 
		FrameworkBLL.Collections.Generic.PagingEntityDataSourceBase<EntityReference, ENTITY_TYPE>
		where ENTITY_TYPE : BaseDomainEntity
	{
		#region Private properties

		/// <summary>
		/// Local accessor that cast the base class's company property to our actual 
		/// type that has additional properties and delivers it.
		/// </summary>
		private CompanyContext Company
		{
			// Null if the base context is not a CompanyContext; every member that uses Company
			// then fails.
			get { return base.Company as CompanyContext; }
		}

		private EntityFactoryBase<ENTITY_TYPE>	ListItemFactory { get; set; }

		/// <summary>
		/// Actual storage mechanism
		/// </summary>
		private IEnumerable	WrappedEnumerableIntf { get; set; }

		/// <summary>
		/// Retrieval accessor - extracted from the contained object.
		///	Dual access is provided via discrete objects to allow us to always represent the same collection
		/// type in the lower level and at the upper level.
		/// </summary>
		private IPagingPersistentListDataSource WrappedDataSourceIntf
		{
			get { return WrappedEnumerableIntf as IPagingPersistentListDataSource; }
		}

		// System types of the items wrapped from the BLL which we are going to store within our list:
		// "BLL" class or subclass
		private Type			WrappedEntityType	{ get; set; }
		private Type			WrappedKeyType		{ get; set; }

		// Whether or not we're loading objects - PostLoad is only called when we're loading objects, not when we're saving them
		private bool LoadingObjects { get; set; }

		#endregion          // pprivate properties

		#region Internal methods

		/// <summary>
		/// This method is called by the super class to delegate the responsibility of deciding how the
		/// object is related - i.e. which class functions as the key in the KeyList,
		/// which is the contained value, etc.
		/// </summary>
		/// <param name="attrList"></param>
		protected override void IdentifyRelatedFrameworkTypes( object[] attrList )
		{
			// do this first so that we fail before we have to do all this work if the contained-only classes arent there
			base.IdentifyRelatedFrameworkTypes( attrList );

			// The base call has already validated the contained-only types, so this loop adds only
			// the domain factory and the wrapped entity type.
			foreach ( RelatedFrameworkTypesAttribute attrInfo in attrList )
			{
				switch ( attrInfo.Relation )
				{
					case RelatedFrameworkTypesAttribute.Category.FactoryClass:
						// Now use the company-level method to get at a "wrapped" instance of this 
						// factory - GetInitializingFactory allows for dynamic proxies to control creation
						// of the real object if so desired by the underlying business layer that is being
						// wrapped by the *Domain* layer.
						ListItemFactory = Company.GetInitializingFactory<ENTITY_TYPE>( attrInfo ) as EntityFactoryBase<ENTITY_TYPE>;
						break;

					case RelatedFrameworkTypesAttribute.Category.WrappedClass:
						WrappedEntityType = attrInfo.RelatedClass;
						break;
				}
			}

			// The key type comes from the wrapped entity's own PrimaryKey attribute, not from
			// ENTITY_TYPE.
			if ( null != WrappedEntityType )
			{
				// the primary key type is taken from the attributes of the wrapped entity type
				attrList = WrappedEntityType.GetCustomAttributes( typeof( RelatedFrameworkTypesAttribute ), false );

				foreach ( RelatedFrameworkTypesAttribute attrInfo in attrList )
				{
					if ( attrInfo.Relation == RelatedFrameworkTypesAttribute.Category.KeyClass )
						WrappedKeyType =attrInfo.RelatedClass;
				}
			}
			// Validate that we have all the information we need to proceed.
			if ( null == WrappedKeyType )
			{
				// Without a key type the two-parameter business-layer data source cannot be
				// constructed.
				throw new InvalidOperationException( "Insufficient metadata supplied on generic specialization" );
			}

			if ( null == ListItemFactory )
			{
				throw new InvalidOperationException( "Insufficient metadata supplied on generic specialization" );
			}

		}


		/// <summary>
		/// This is the new style of how to initialize the wrapped data source - uses the new generic
		/// specialization 
		/// </summary>
		private void InitializeWrappedDataSource()
		{
			// Built only once; later calls leave the existing wrapped source and its event hooks
			// alone.
			if ( null == WrappedEnumerableIntf )
			{
				// Ensure required attributes were supplies
				if ( null == WrappedEntityType )
				{
					throw new InvalidOperationException( "Insufficient metadata supplied on generic specialization" );
				}

				Type wrappedType = typeof( Sage.Zenvato.BusinessLogic.Collections.Generic.PagingEntityDataSource<,> );
				// The order must match the generic parameters: key type first, entity type second.
				Type[] typeParams = new Type[] { WrappedKeyType, WrappedEntityType };

				WrappedEnumerableIntf = Activator.CreateInstance( wrappedType.MakeGenericType( typeParams ), new object[] { Company.WrappedContext } ) as IEnumerable;

				// Now we can initialize normally
				WrappedDataSourceIntf.Reset( null );

				// Hook the object creation events from the wrapped objects into this class's corresponding events so that we can handle creation of our local instances
				WrappedDataSourceIntf.ListObjectCreated += new EventHandler<ObjectCreatedEventArgs>( wrappedDataSource_ListObjectCreated );
				// Capacity changes are mirrored locally so that KeyList and ValueIndexes can hold
				// every index the wrapped source reports.
				WrappedDataSourceIntf.ListCapacityChanged += new EventHandler<CapacityChangedEventArgs>( wrappedDataSource_ListCapacityChanged );
				WrappedDataSourceIntf.KeyObjectCreated += new EventHandler<ObjectCreatedEventArgs>( wrappedDataSource_KeyObjectCreated );
			}
		}
		#endregion // Internal Methods

		#region Construction

		/// <summary>
		/// Initializing constructor.
		/// </summary>
		public PagingEntityDataSource( CompanyContext owningContext )
			: base( owningContext )
		{
			InitializeWrappedDataSource();
		}

		#endregion // Construction

		#region Internal callbacks

		void wrappedDataSource_KeyObjectCreated( object sender, ObjectCreatedEventArgs e )
		{
			KeyInfoBase keyPart = e.DataSourceObject as KeyInfoBase;

			if ( null != keyPart )
			{
				// We are supposed to know how to create our app entity key objects when they are passed an instance of one of the types we wrap.
				ObjectCreatedEventArgs evtArg = new ObjectCreatedEventArgs( null );
				// Converts the business-layer key into the domain EntityReference that clients
				// index by.
				evtArg.DataSourceObject = EntityReference.Create<ENTITY_TYPE>( keyPart );
				evtArg.DesiredIndex = e.DesiredIndex;

				// Now forward our event along to our client.
				OnKeyObjectCreated( evtArg );
				// The local list decides the actual index, and it is passed back so the wrapped
				// source stays aligned with it.
				e.ActualIndex = evtArg.ActualIndex;
			}
		}

		void wrappedDataSource_ListCapacityChanged( object sender, CapacityChangedEventArgs e )
		{
			// Grow the local key and index storage to the capacity the wrapped data source needs.
			KeyList.Capacity = e.CapacityNeeded;
			// KeyList and ValueIndexes are sized together and must stay the same capacity.
			ValueIndexes.Capacity = e.CapacityNeeded;
			// now pass along the event to our client.
			OnListCapacityChanged( e );
		}

		void wrappedDataSource_ListObjectCreated( object sender, ObjectCreatedEventArgs e )
		{
			if ( null != e.DataSourceObject )
			{
				ENTITY_TYPE retObj = ListItemFactory.Create( e.DataSourceObject );
 
				// PostLoad runs only during Load or LoadKeyRange, never for objects created while
				// saving.
				if ( LoadingObjects )
				{
					retObj.PostLoad();
				}

				ObjectCreatedEventArgs evtArg = new ObjectCreatedEventArgs( retObj );
				evtArg.DesiredIndex = e.DesiredIndex;

				OnListObjectCreated( evtArg );
				e.ActualIndex = evtArg.ActualIndex;
			}
		}
 
 		#endregion

		#region IPersistentDataSource Members

		public override void Load()
		{
			Load( null );
		}

		public override void Load( LoadModifiers loadModifiers )
		{
			// Add the factory's implicit filters to the filters supplied by the caller.
			FilterExpression implicitFilters = ListItemFactory.GetImplicitFilters();
			// When the caller passes modifiers, its Filters property is changed in place to
			// include the implicit filters.
			LoadModifiers predicates = loadModifiers;

			if ( null != implicitFilters )
			{
				if ( null == predicates )
					predicates = new LoadModifiers();

				if ( null == predicates.Filters )
					predicates.Filters = implicitFilters;
				else
					predicates.Filters = FilterExpression.AndAlso( predicates.Filters, implicitFilters );
			}

			// This is the interface we use to access a remote datasource.
			if ( null != WrappedDataSourceIntf )
			{
				// Translate the client filter definitions to ones that make sense to the wrapped 
				// data source.
				LoadModifiers bllFilters = null;

				// With neither caller filters nor implicit filters, null is passed and the wrapped
				// source loads without filters.
				if ( null != predicates )
					bllFilters = Company.TranslateToBLLFilters( predicates );

				try
				{
					LoadingObjects = true;
					WrappedDataSourceIntf.Load( bllFilters );
				}
				finally
				{
					LoadingObjects = false;
				}
			}
		}

		/// <summary>
		/// Specialization implementation that handles the conversion of wrapped datatypes to meet the
		/// needs expressed by specializations.
		/// </summary>
		/// <param name="keyList"></param>
		public override void LoadKeyRange( IList keyList )
		{
			var wrappedAnnotatedKeyList = keyList as IList<KeyValuePair<EntityReference,int>>;
			// A list of another element type, or an empty list, loads nothing, and the wrapped
			// source is not called.
			if ( null != wrappedAnnotatedKeyList && wrappedAnnotatedKeyList.Count > 0 )
			{
				// The wrapped key type is only known at runtime, so the key conversion and the list creation are done by reflection.
				var fetchKeyType = WrappedKeyType;
				// GetKey is non-public, so reflection is needed to close it over the key type that
				// is known only at runtime.
				var methodInfo = typeof( EntityReference ).GetMethod( "GetKey", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.InvokeMethod );
                var genericMethod = methodInfo.MakeGenericMethod( new Type[] { fetchKeyType } );
                
                
                var keyValueType = typeof( KeyValuePair<,> );

				var list = keyList as IList<KeyValuePair<EntityReference,int>>;
				var loadKeyList = typeof( List<> ).MakeGenericType( new Type[] { 
					keyValueType.MakeGenericType( new Type[] {fetchKeyType, typeof(int) })
				});

                var param = Activator.CreateInstance( loadKeyList ) as IList;
				// Skip keys that can't be converted to the wrapped key type
				for ( var i = 0; i < list.Count; i++ )
				{
					// A null result means the reference holds no key of the wrapped key type; that
					// entry is skipped, so the wrapped call may get fewer entries than were passed
					// in.
					var keyAccessed = genericMethod.Invoke( list[i].Key, null );
					if ( null != keyAccessed )
					{
						// create a keyvaluepair of the wrapped key type holding the converted key and the index
						var keyValueCreated = Activator.CreateInstance( keyValueType.MakeGenericType( new Type[] { fetchKeyType, typeof(int) } ), new object[] {
							keyAccessed, list[i].Value });
							  
						// Each entry pairs the converted key with the caller's original index, so
						// results land at the right positions even when entries are skipped.
						param.Add( keyValueCreated );
					}
				}

				try
				{
					// Objects created by a key-range fetch count as loaded and receive PostLoad.
					LoadingObjects = true;
					WrappedDataSourceIntf.LoadKeyRange( param );
				}
				finally
				{
					LoadingObjects = false;
				}
			}
		}
		#endregion
	}
}
