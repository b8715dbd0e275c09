using System;
using System.Reflection;
using System.Collections;
using System.Diagnostics;
using Sage.DALRONO.RALNONO.Framework.Common;
using Sage.DALRONO.RALNONO.Framework.DataAccess;
using Sage.DALRONO.RALNONO.Framework.DataTypes;
using Sage.Collaboration;

namespace Sage.DALRONO.RALNONO.Framework.BusinessLogic
{
	///	<summary>
	///		Abstract class which represents one row of data
	///	</summary>
	public abstract class Entity : ValidatingComponent, IPostProcessorCommitable
	{
		#region Nested AutoBlock class

		/// <summary>
		/// Helper class to aid in the client usage of BlockChangeEvents.
		/// </summary>
		public class AutoBlock : IDisposable
		{
			/// <summary>
			/// Dispose sets BlockChangeEvents to false rather than restoring the earlier value, so
			/// nested blocks re-enable events when the inner one ends.
			/// </summary>
			Entity _target = null;

			/// <summary>
			/// Constructor receives the Entity that it should manage
			/// BlockChangeEvents for and sets the BlockChangeEvents
			/// property on that entity to true.
			/// </summary>
			/// <param name="target">Entity object to manage change events on</param>
			public AutoBlock(Entity target)
			{
				_target = target;
				_target.BlockChangeEvents = true;
			}

			/// <summary>
			/// Turns BlockChangeEvents back off for the object specified
			/// in the constructor.
			/// </summary>
			public void Dispose()
			{
				_target.BlockChangeEvents = false;
			}
		}

		#endregion

		#region Instance fields

		SafeDelegate m_deletedEventHandler = null;

		SafeDelegate m_markAsDeletedEventHandler = null;
		SafeDelegate m_loadedEventHandler = null;
		SafeDelegate m_savedEventHandler = null;
		static private Hashtable s_StaticSavedEventHandlers;
		static private Hashtable s_StaticDeletedEventHandlers;
		protected EntityDHO		m_dho = null;
		protected TransactionManager m_lockTransaction = null;
		protected TableMergeRule m_mergeRule = TableMergeRule.None;
		protected bool m_wasDeleted = false;

		#endregion 

		/// <summary>
		/// Gets the DLO object that will be used to save, load or delete this entity.
		/// </summary>
		protected internal abstract EntityDLO DLO { get; }
		/// <summary>
		/// This method has to be overridden in derived entities to ensure the correct
		/// type of DHO is created to represent the data in this entity.
		/// </summary>
		/// <returns>New DHO object of the proper type for this entity.</returns>
		protected abstract EntityDHO CreateDHO();

		/// <summary>
		/// Constructor does not allow public derivation.
		/// </summary>
		protected internal Entity() : base()
		{
		}

		/// <summary>
		/// Create an entity with a parent.
		/// </summary>
		/// <param name="parent">The parent entity.</param>
		/// <param name="parentPropertyName">The entity's propery name in the parent.</param>
		protected Entity(ITracksChanges parent, string parentPropertyName) : base(parent, parentPropertyName)
		{
		}

		#region Public properties

		/// <summary>
		/// This property allows you to get the key of this entity
		/// in its KeyInfoBase form.
		/// </summary>
		public KeyInfoBase KeyAsBaseType
		{
			get
			{
				return DHO.Key;
			}
		}

		/// <summary>
		/// This is the accessor for the revision number of the entity.
		/// </summary>
		public Revision Revision
		{
			[DebuggerStepThrough]
			get
			{
				return DHO.Revision;
			}
			[DebuggerStepThrough]
			set
			{
				DHO.Revision = value;
			}
		}

		/// <summary>
		/// The accessor is used to lazy load entties and get their state
		/// </summary>
		protected internal override EntityDHO DHO
		{
			[DebuggerStepThrough]
			get
			{
				// The DHO is created lazily, so reading state on a never-loaded entity yields a
				// new blank DHO rather than null.
				if( m_dho == null )
				{
					m_dho = CreateDHO();
				}
				return m_dho;
			}
			set
			{
				// Assigning the same DHO again does nothing; null detaches, anything else
				// attaches, and both routes end up in SetDHO.
				if( m_dho != value )
				{
					if( value == null )
					{
						DetachFromDataSource();
					}
					else
					{
						AttachToDataSource( value );
					}
				}
			}
		}

		/// <summary>
		/// This property allows you to see if the data in this entity has been changed 
		/// since the last AcceptChange call. 
		/// </summary>
		public override bool IsModified
		{
			get
			{
				// With tracking on, modification comes from the change list in the base class;
				// otherwise from the DHO flag alone.
				if( TrackChanges )
				{
					return base.IsModified;
				}
				else
				{
					return DHO.IsModified;
				}
			}
		}

		/// <summary>
		/// This property allows you to see if the data in this entity has been loaded 
		/// from or unchanged since the last AcceptChange call 
		/// (can only be true if entity has been loaded from database).
		/// </summary>
		public bool IsUnchanged
		{
			[DebuggerStepThrough]
			get
			{
				return DHO.IsUnchanged;
			}
		}

		/// <summary>
		/// This property allows you to see if the data in this entity was created 
		/// via a New call (really created or reset as new).
		/// </summary>
		public bool IsAdded
		{
			[DebuggerStepThrough]
			get
			{
				return DHO.IsAdded;
			}
		}

		/// <summary>
		/// This property allows you to see if the data in this entity has been marked for deletion.
		/// </summary>
		public bool IsDeleted
		{
			[DebuggerStepThrough]
			get
			{
				return DHO.IsDeleted;
			}
		}

		/// <summary>
		/// This property allows you to see whether or not this entity is locked.
		/// </summary>
		public bool IsLocked
		{
			[DebuggerStepThrough]
			get
			{
				return( m_lockTransaction != null );
			}
		}

		/// <summary>
		/// This property allows you to see whether or not this entity is delete in the db after a failed Merge.
		/// </summary>
		public bool WasDeleted
		{
			[DebuggerStepThrough]
			get
			{
				return m_wasDeleted;
			}
			[DebuggerStepThrough]
			set
			{
				m_wasDeleted = value;
			}
		}

		/// <summary>
		/// This property indicates whether or not changes 
		/// to properties of this object and its children 
		/// are being tracked, using the ChangeList class.
		/// </summary>
		public override bool TrackChanges
		{
			get
			{
				// The entity's own flag applies only when no Entity exists among its ancestors;
				// otherwise the nearest Entity ancestor decides, skipping non-Entity parents in
				// between.
				bool result = m_trackChanges;

				ITracksChanges parent = Parent;
				
				while( parent != null )
				{
					Entity parentEntity = parent as Entity;
					if( parentEntity != null )
					{
						result = parentEntity.TrackChanges;
						parent = null;
					}
					else
					{
						parent = parent.Parent;
					}
				}

				return result;
			}
			set
			{
				m_trackChanges = value;
			}
		}

		/// <summary>
		/// Determines whether or not a transaction is required for database operations with this Entity
		/// </summary>
		public virtual bool RequiresATransaction
		{
			[DebuggerStepThrough]
			get
			{
				return true;
			}
			set
			{
			}
		}

		/// <summary>
		/// This property indicates what to do when a merge is needed
		/// during a save operation.
		/// </summary>
		public TableMergeRule MergeRule
		{
			get
			{
				return m_mergeRule;
			}
			set
			{
				m_mergeRule = value;
				// Any merge rule other than None forces change tracking on, because merging works
				// from the change list; setting None does not switch tracking off again.
				if( m_mergeRule != TableMergeRule.None )
				{
					TrackChanges = true;
				}
				// The rule is pushed to the DLO too, so DLO must be available whenever MergeRule
				// is set.
				DLO.MergeRule = m_mergeRule;
			}
		}

		#endregion

		#region Events/EventHandler

		/// <summary>
		///		Deleted event which is raised when this BE is deleted
		/// </summary>
		public event DeletedEventHandler Deleted
		{
			add
			{
				// CombineUnique keeps one subscription per handler, so subscribing the same
				// handler twice still raises it once.
				m_deletedEventHandler = SafeDelegate.CombineUnique( m_deletedEventHandler, value );
			}
			remove
			{
				
				m_deletedEventHandler = SafeDelegate.Remove( m_deletedEventHandler, value );
			}
		}
		
		/// <summary>
		///		This is the event which is raised when the AcceptChanges method is called
		///	after a delete is successful.
		/// </summary>
		/// <param name="key">KeyInfoBase for the deleted entity.</param>
		/// <param name="sequence">The sequence of the entity.</param>
		protected virtual void OnDeleted( KeyInfoBase key, BatchSequence sequence )
		{
			Log.DebugFormat( LogFile.LogCategory.Normal, "Raising Deleted event for {0}", this );

			// The handler chain is copied to a local first so an unsubscribe during raising does
			// not change the chain being invoked.
			SafeDelegate deletedHandlers = m_deletedEventHandler;
			if( deletedHandlers != null )
			{
				Type thisType = this.GetType();
				deletedHandlers.InvokeSafe( this, new DeletedEventArgs( key, thisType.Name, thisType.FullName, sequence ) );
			}

			// Static handlers registered for the concrete runtime type are raised after the
			// instance handlers; handlers registered for a base type are not reached.
			OnStaticDeletedEvent( key, sequence );
		}

		/// <summary>
		///		MarkedAsDeleted event which is raised when this entity is marked as deleted.
		/// </summary>
		public event EventHandler MarkedAsDeleted
		{
			add
			{
				m_markAsDeletedEventHandler = SafeDelegate.CombineUnique( m_markAsDeletedEventHandler, value );
			}
			remove
			{
				m_markAsDeletedEventHandler = SafeDelegate.Remove( m_markAsDeletedEventHandler, value );
			}
		}

		/// <summary>
		/// The event raiser upon marking this entity as deleted.
		/// </summary>
		protected virtual void OnMarkedAsDeleted()
		{
			Log.DebugFormat( LogFile.LogCategory.Normal, "Raising MarkedAsDeleted event for {0}", this );

			SafeDelegate markAsDeletedEvent = m_markAsDeletedEventHandler;

			if( markAsDeletedEvent != null )
			{
				Type thisType = this.GetType();
				markAsDeletedEvent.InvokeSafe( this, EventArgs.Empty );
			}
		}

		/// <summary>
		/// Loaded event is raised when this entity is successfully loaded from the datastore.
		/// </summary>
		public event LoadedEventHandler Loaded
		{
			add
			{
				m_loadedEventHandler = SafeDelegate.CombineUnique( m_loadedEventHandler, value );
			}
			remove
			{
				m_loadedEventHandler = SafeDelegate.Remove( m_loadedEventHandler, value );
			}
		}
		/// <summary>
		///		Raiser of the Loaded event (called by derived classes).
		/// </summary>
		protected void OnLoaded()
		{
			Log.DebugFormat( LogFile.LogCategory.Normal, "Raising Loaded event for {0}", this );

			SafeDelegate loadedEvent = m_loadedEventHandler;
			if( loadedEvent != null )
			{
				loadedEvent.InvokeSafe( this, new LoadedEventArgs( this ) );
			}
		}

		/// <summary>
		/// Saved event is raised when this entity is successfully saved to the datastore.
		/// </summary>
		public event SavedEventHandler Saved
		{
			add
			{
				m_savedEventHandler = SafeDelegate.CombineUnique( m_savedEventHandler, value );
			}
			remove
			{
				m_savedEventHandler = SafeDelegate.Remove( m_savedEventHandler, value );
			}
		}

		/// <summary>
		///		Raiser of the Saved event (called by derived classes).
		/// </summary>
		/// <param name="sequence">The sequence of the entity.</param>
		protected virtual void OnSaved( BatchSequence sequence )
		{
			Log.DebugFormat( LogFile.LogCategory.Normal, "Raising Saved event for {0}", this );

			SafeDelegate savedEvent = m_savedEventHandler;
			if( savedEvent != null )
			{
				// IsAdded is read before AcceptChanges clears it, so handlers can tell inserts
				// from updates.
				savedEvent.InvokeSafe( this, new SavedEventArgs( IsAdded, this, sequence ) );
			}

			OnStaticSavedEvent();
		}

		static private Hashtable StaticSavedEventHandlers
		{
			get
			{
				if( s_StaticSavedEventHandlers == null )
				{
					s_StaticSavedEventHandlers = new Hashtable();
				}
				return s_StaticSavedEventHandlers;
			}
		}

		static protected bool HasStaticSavedEventHandler( Type entityType )
		{
			return ( StaticSavedEventHandlers[ entityType ] != null );
		}

		static protected void AddStaticSavedEventHandler( SavedEventHandler handler, Type entityType )
		{
			// Static handlers are keyed by exact Type; Hashtable returns null for an unknown key,
			// which CombineUnique and Remove must accept.
			StaticSavedEventHandlers[ entityType ] = SafeDelegate.CombineUnique( (SafeDelegate)StaticSavedEventHandlers[ entityType ], handler );
		}

		static protected void RemoveStaticSavedEventHandler( SavedEventHandler handler, Type entityType )
		{
			StaticSavedEventHandlers[ entityType ] = SafeDelegate.Remove( (SafeDelegate)StaticSavedEventHandlers[ entityType ], handler );
		}
		

		/// <summary>
		///		This is the event which is raised when the AcceptChanges method is called
		///	after a save is successful.
		/// </summary>
		protected void OnStaticSavedEvent()
		{
			//	Let's make sure someone is listening before calling OnStaticSavedEvent( () )
			if( s_StaticSavedEventHandlers != null )
			{
				OnStaticSavedEvent( new object[] { this, new SavedEventArgs( IsAdded, this, BatchSequence.None ) } );
			}
		}

		protected void OnStaticSavedEvent( object[] args )
		{
			// A null argument array falls back to building the standard sender and event
			// arguments.
			if( args == null )
			{
				OnStaticSavedEvent();
				return;
			}

			if( s_StaticSavedEventHandlers != null )
			{
				Type thisType = this.GetType();

				Log.DebugFormat( LogFile.LogCategory.Normal, "Raising static Saved event for {0}", thisType.ToString() );

				SafeDelegate savedEvents = (SafeDelegate)s_StaticSavedEventHandlers[ thisType ];

				if( savedEvents != null )
				{
					savedEvents.InvokeSafe( args );
				}
			}
		}

		static protected void OnStaticSavedEvent( Type type, bool wasAdded, KeyInfoBase key, BatchSequence sequence )
		{
			//	Let's make sure someone is listening before doing anything
			if( s_StaticSavedEventHandlers != null )
			{
				//	Don't leave off _entity_ or else client code could get the wrong version of this method.
				ZenvatoLogFile.Instance.DebugFormat( LogFile.LogCategory.Normal, "Raising entityless static Saved event for {0}", type.ToString() );

				SafeDelegate savedEvents = (SafeDelegate)s_StaticSavedEventHandlers[ type ];

				if( savedEvents != null )
				{
					// Entityless raising passes a null sender, so static handlers must not assume
					// one.
					savedEvents.InvokeSafe( null, new SavedEventArgs( wasAdded, key, type.Name, type.FullName, sequence ) );
				}
			}
		}

		#endregion

		#region Static events support

		static private Hashtable StaticDeletedEventHandlers
		{
			get
			{
				if( s_StaticDeletedEventHandlers == null )
				{
					s_StaticDeletedEventHandlers = new Hashtable();
				}
				return s_StaticDeletedEventHandlers;
			}
		}

		static protected bool HasStaticDeletedEventHandler( Type entityType )
		{
			return ( StaticDeletedEventHandlers[ entityType ] != null );
		}

		static protected void AddStaticDeletedEventHandler( DeletedEventHandler handler, Type entityType )
		{
			StaticDeletedEventHandlers[ entityType ] = SafeDelegate.CombineUnique( (SafeDelegate)StaticDeletedEventHandlers[ entityType ], handler );
		}

		static protected void RemoveStaticDeletedEventHandler( DeletedEventHandler handler, Type entityType )
		{
			StaticDeletedEventHandlers[ entityType ] = SafeDelegate.Remove( (SafeDelegate)StaticDeletedEventHandlers[ entityType ], handler );
		}

		/// <summary>
		///		This is the event which is raised when the AcceptChanges method is called
		///	after a delete is successful.
		/// </summary>
		protected void OnStaticDeletedEvent( KeyInfoBase key, BatchSequence sequence )
		{
			if( s_StaticDeletedEventHandlers != null )
			{
				Type thisType = this.GetType();

				Log.DebugFormat( LogFile.LogCategory.Normal, "Raising static Deleted event for {0}", thisType.Name );

				SafeDelegate deletedEvents = (SafeDelegate)s_StaticDeletedEventHandlers[ thisType ];

				if( deletedEvents != null )
				{
					deletedEvents.InvokeSafe( this, new DeletedEventArgs( key, thisType.Name, thisType.FullName, sequence ) );
				}
			}
		}

		static protected void OnStaticDeletedEvent( Type type, KeyInfoBase key, BatchSequence sequence )
		{
			if( s_StaticDeletedEventHandlers != null )
			{
				//	Don't leave off _entity_ or else client code could get the wrong version of this method.
				ZenvatoLogFile.Instance.DebugFormat( LogFile.LogCategory.Normal, "Raising entityless static Deleted event for {0}", type.ToString() );

				SafeDelegate deletedEvents = (SafeDelegate)s_StaticDeletedEventHandlers[ type ];

				if( deletedEvents != null )
				{
					deletedEvents.InvokeSafe( null, new DeletedEventArgs( key, type.Name, type.FullName, sequence ) );
				}
			}
		}

		#endregion

		/// <summary>
		/// Sweeps dead delegates from every per-type static handler chain; tables that were never
		/// used are created empty by the accessors.
		/// </summary>
		static public void RemoveDeadStaticEventHandlers()
		{
			foreach( SafeDelegate savedEvent in StaticSavedEventHandlers.Values )
			{
				if( savedEvent != null )
				{
					savedEvent.RemoveDeadSafeDelegates();
				}
			}
			foreach( SafeDelegate deletedEvent in StaticDeletedEventHandlers.Values )
			{
				if( deletedEvent != null )
				{
					deletedEvent.RemoveDeadSafeDelegates();
				}
			}

		}

		#region Database and Security operations

		/// <summary>
		/// Use this method to get access to an open DB operation object.
		/// </summary>
		/// <param name="openConnection">If true, the connection will be opened automatically for you.</param>
		/// <returns>The DB operation object; caller is responsible for calling Close on it.</returns>
		public virtual DbOperationContext GetDbOperationContext( bool openConnection )
		{
			return DLO.GetDbOperationContext( openConnection );
		}

		/// <summary>
		/// A DB operation object on a secondary connection (see DbManager.GetOperationContext(bool, bool)).
		/// </summary>
		public DbOperationContext GetDbOperationContext( bool openConnection = true, bool useSecondaryConnection = false )
		{
			return GetDbOperationContext( openConnection || useSecondaryConnection );
		}

		/// <summary>
		/// This method is used to clean up the default DB operation object.
		/// </summary>
		/// <param name="dbOperation">The DB operation object to dispose.</param>
		protected virtual void DisposeDefaultOperation( DbOperationContext dbOperation )
		{
			dbOperation.Dispose();
		}

		/// <summary>
		/// This method is used to load a entity without issueing a record not found exe.
		/// </summary>
		/// <param name="keyInfo">The key of the reord that is to be loaded if it exists.</param> 
		/// <returns>True if the row was succesfully loaded from the database; false otherwise.</returns>
		public virtual bool TryLoad( KeyInfoBase keyInfo )
		{
			return TryLoad( keyInfo, null );
		}

		/// <summary>
		/// This method is used to load a entity without issueing a record not found exe.
		/// </summary>
		/// <param name="keyInfo">The key of the reord that is to be loaded if it exists.</param> 
		/// <param name="dbOperation">The database operation object to use to perform the Try Load operation.</param>
		/// <returns>True if the row was succesfully loaded from the database; false otherwise.</returns>
		public virtual bool TryLoad( KeyInfoBase keyInfo, DbOperationContext dbOperation )
		{
			bool result = false;

			//	This section handles all the top level loading of the entity
			PreLoad( keyInfo );
			// PostLoad, and with it the Loaded event, is raised only when the row was found.
			result = TryLoadInternal( keyInfo, dbOperation );
			if( result == true )
			{
				PostLoad( keyInfo );
			}
			return result;
		}

		/// <summary>
		/// This method is used to load all information about this object from the provided keyInfo if it exists, 
		/// using the provided DB operation (or the default if null).
		/// </summary>
		/// <param name="keyInfo">The key of the record that is to be loaded if it exists.</param> 
		/// <param name="dbOperation">The database operation object to use to perform the Load operation (null means use the default operation).</param>  
		protected internal virtual bool TryLoadInternal( KeyInfoBase keyInfo, DbOperationContext dbOperation )
		{
			bool result = false;

			// Change events are blocked while data is loaded so loading does not count as user
			// edits.
			using( new AutoBlock( this ) )
			{
				DbOperationContext dbOperationToUse = null;
				bool disposeDbOperationWhenDone = false;
				try
				{
					disposeDbOperationWhenDone = GetSafeDbOperationContext( dbOperation, out dbOperationToUse );

					PreLoadInternal( keyInfo, dbOperationToUse );
					result = PerformTryLoad( keyInfo, dbOperationToUse );
					if( result == true )
					{
						PostLoadInternal( keyInfo, dbOperationToUse );
					}
				}
				catch( Exception ex )
				{
					Log.ErrorFormat( LogFile.LogCategory.Error, "Exception caught while loading: {0}", ex );
					throw;
				}
				finally
				{
					if( ( dbOperationToUse != null ) && ( disposeDbOperationWhenDone == true ) )
					{
						dbOperationToUse.Dispose();
					}
				}
			}

			return result;
		}

		/// <summary>
		/// This method performs the Entity specific Try Loading of this Entity and its children.
		/// </summary>
		/// <param name="keyInfo">The key of the record that is to be loaded if it exists.</param> 
		/// <param name="dbOperation">The database operation object to use to perform the Load operation (null means use the default operation).</param> 
		/// <returns>True if the Load was successful (ie the entity exists), false if it does not exist.</returns>
		protected internal virtual bool PerformTryLoad( KeyInfoBase keyInfo, DbOperationContext dbOperation )
		{
			bool result = false;
			EntityDHO dho = null;

			result = DLO.TryLoad( keyInfo, dbOperation, out dho );
			if( result == true )
			{
				// The DHO is replaced only on success, so a missing row leaves the current data in
				// place.
				DHO = dho;
			}

			return result;
		}

		/// <summary>
		/// This method is used to load all information about this object from the provided keyInfo, 
		/// using the provided DB operation (or the default if null).
		/// </summary>
		/// <param name="keyInfo">The key of the record that is to be loaded.</param>  
		public virtual void Load( KeyInfoBase keyInfo )
		{
			Load( keyInfo, null );
		}

		/// <summary>
		/// This method is used to load all information about this object from the provided keyInfo, 
		/// using the provided DB operation (or the default if null).
		/// </summary>
		/// <param name="keyInfo">The key of the record that is to be loaded.</param>  
		/// <param name="dbOperation">The database operation object to use to perform the Load operation.</param>  
		public virtual void Load( KeyInfoBase keyInfo, DbOperationContext dbOperation )
		{
			//	This section handles all the top level loading of the entity
			PreLoad( keyInfo );
			LoadInternal( keyInfo, dbOperation );
			PostLoad( keyInfo );
		}

		/// <summary>
		/// This method is the entry point for the Load operation. 
		/// </summary>
		/// <param name="keyInfo">The key of the record that is to be loaded.</param> 
		protected internal virtual void PreLoad( KeyInfoBase keyInfo )
		{
			Log.DebugFormat( LogFile.LogCategory.Error, "Loading entity {0} with key {1}", GetType().Name, keyInfo );
			// Child entities are loaded, saved and deleted through their parent; calling these
			// directly on a child throws.
			if( Parent != null )
			{
				throw new InvalidOperationException( "You cannot call Load on a child object" );
			}
			CheckSecurity( SecurityOperation.Load );
		}

		/// <summary>
		/// This method is used to load all information about this object from the provided keyInfo, 
		/// using the provided DB operation (or the default if null).
		/// </summary>
		/// <param name="keyInfo">The key of the record that is to be loaded.</param> 
		/// <param name="dbOperation">The database operation object to use to perform the Load operation (null means use the default operation).</param>  
		protected internal virtual void LoadInternal( KeyInfoBase keyInfo, DbOperationContext dbOperation )
		{
			using( new AutoBlock( this ) )
			{
				DbOperationContext dbOperationToUse = null;
				bool disposeDbOperationWhenDone = false;
				try
				{
					disposeDbOperationWhenDone = GetSafeDbOperationContext( dbOperation, out dbOperationToUse );

					PreLoadInternal( keyInfo, dbOperationToUse );
					PerformLoad( keyInfo, dbOperationToUse );
					PostLoadInternal( keyInfo, dbOperationToUse );
				}
				catch( Exception ex )
				{
					Log.ErrorFormat( LogFile.LogCategory.Error, "Exception caught while loading: {0}", ex );
					throw;
				}
				finally
				{
					if( ( dbOperationToUse != null ) && ( disposeDbOperationWhenDone == true ) )
					{
						dbOperationToUse.Dispose();
					}
				}
			}
		}

		/// <summary>
		/// This method is the exit point for the Load operation. 
		/// </summary>
		/// <param name="keyInfo">The key of the record that is to be loaded.</param> 
		public virtual void PostLoad( KeyInfoBase keyInfo )
		{
			OnLoaded();
		}

		/// <summary>
		/// This method is the raised at the beginning of the internal Load operation. 
		/// </summary>
		/// <param name="keyInfo">The key of the record that is to be loaded.</param> 
		/// <param name="dbOperation">The database operation object to use to perform the Load operation (null means use the default operation).</param>  
		protected internal virtual void PreLoadInternal( KeyInfoBase keyInfo, DbOperationContext dbOperation )
		{
		}

		/// <summary>
		/// This method performs the Entity specific loading of this Entity and its children.
		/// </summary>
		/// <param name="keyInfo">The key of the record that is to be loaded.</param> 
		/// <param name="dbOperation">The database operation object to use to perform the Load operation (null means use the default operation).</param> 
		protected internal virtual void PerformLoad( KeyInfoBase keyInfo, DbOperationContext dbOperation )
		{
			DHO = DLO.Load( keyInfo, dbOperation );
		}

		/// <summary>
		/// This method is the exit point for the Load operation. 
		/// </summary>
		/// <param name="keyInfo">The key of the record that is to be loaded.</param>
		/// <param name="dbOperation">The database operation object to use to perform the Load operation (null means use the default operation).</param>  
		protected internal virtual void PostLoadInternal( KeyInfoBase keyInfo, DbOperationContext dbOperation )
		{
			// Clearing the change list after load makes the loaded state the baseline for change
			// tracking and merges.
			ClearChangeList();
		}

		/// <summary>
		/// This method closes a DB operation if it was being used for just this object.
		/// It allows a database operation to be shared amongst a number of business objects.
		/// </summary>
		/// <param name="dbOperation">The dbOperation object passed into the calling method.</param>
		/// <param name="dbOperationToUse">The dbOperationObject that the client code resulted in the calling code being 
		/// executed in the context of this instance.</param>
		protected internal bool GetSafeDbOperationContext( DbOperationContext dbOperation, out DbOperationContext dbOperationToUse )
		{
			DbOperationContext localDbOperation = null;
			dbOperationToUse = null;
			bool shouldDispose = false;

			try
			{
				if( dbOperation != null )
				{
					dbOperationToUse = dbOperation;
				}
				else
				{
					localDbOperation = DLO.GetDbOperationContext( false );

					// Reuse the ambient transaction's operation only when it targets the same
					// database as this entity's DLO; otherwise a private connection is opened and
					// the caller must dispose it. The return value is true only in that
					// private-connection case.
					if( TransactionManagerFactory.InTransaction &&
						TransactionManagerFactory.TransactionManager.CurrentDBOperation( null ) != null &&
						localDbOperation.Database == TransactionManagerFactory.TransactionManager.CurrentDBOperation( null ).Database )

					{
						dbOperationToUse = TransactionManagerFactory.TransactionManager.CurrentDBOperation( this );
					}
					else
					{
						localDbOperation.Open();
						dbOperationToUse = localDbOperation;
						shouldDispose = true;
					}
				}
			}
			finally
			{
				// Disposes the probe context whenever it was not handed back, so a shared or
				// ambient operation never leaks the temporary one created for the database
				// comparison.
				if( ( localDbOperation != null ) && ( localDbOperation != dbOperationToUse ) )
				{
					localDbOperation.Dispose();
				}
			}
			return shouldDispose;
		}

		/// <summary>
		/// This method is used to save all information about this object, using the default DB operation.
		/// </summary>
		public virtual void Save()
		{
			// Once a delete has been accepted, Save and Delete return silently instead of
			// throwing.
			if( !DHO.DeleteCommitted )
			{
				Log.InfoFormat( LogFile.LogCategory.Error, "Saving {0}", this );
				if( Parent != null )
				{
					throw new InvalidOperationException( "You cannot call Save on a child object" );
				}
				PreSave();
				SaveInternal();
				PostSave();
			}
		}

		/// <summary>
		/// This method is the entry point for the save operation. 
		/// </summary>
		protected internal virtual void PreSave()
		{
			if( IsDeleted )
			{
				Log.Error( LogFile.LogCategory.Error, "Trying to save a deleted object" );
				throw new InvalidOperationException( "You cannot save an object that has been marked for delete" );
			}
			CheckSecurity( SecurityOperation.Save );
			// Validation is skipped when nothing changed, matching SaveInternal, which also skips
			// unchanged entities.
			if(
				IsAdded ||
				IsModified
				)
			{
				Validate();
			}
		}

		/// <summary>
		/// This method is used to save all information about this object, using the provided DB operation.
		/// </summary>
		protected internal virtual void SaveInternal()
		{
			if(
				IsAdded ||
				IsModified
				)
			{
				TransactionManager localTransaction = null;
				bool disposeTransactionWhenDone = false;
				using( new AutoBlock( this ) )
				{
					DbOperationContext dbOperation = null;
					try
					{
						// When locked, the lock's transaction is reused and committed here, so a
						// save releases the lock; m_lockTransaction is cleared in finally on both
						// success and failure.
						if( IsLocked )
						{
							localTransaction = m_lockTransaction;
							dbOperation = m_lockTransaction.CurrentDBOperation( this );
						}
						else
						{
							// Inside an ambient transaction no local transaction is created, so
							// commit, rollback and AcceptChanges are left to whoever owns that
							// transaction.
							if( TransactionManagerFactory.InTransaction )
							{
								dbOperation = TransactionManagerFactory.TransactionManager.CurrentDBOperation( this );
							}
							else
							{
								if( RequiresATransaction )
								{
									localTransaction = TransactionManagerFactory.TransactionManager;
									dbOperation = GetDbOperationContext( true );
									disposeTransactionWhenDone = true;

									localTransaction.AssignDbOperation( dbOperation );

									// BeginTransaction receives the negation of the capture check
									// while Commit receives the check itself; the two calls must
									// stay paired.
									localTransaction.BeginTransaction( !CollaborationUtil.Instance.CheckOperationCaptureValid( DLO.TableName, dbOperation ) );
								}
								else
								{
									dbOperation = GetDbOperationContext( true );
									disposeTransactionWhenDone = true;
								}
							}
						}
						// A MergeRequiredException from PerformSave means the in-memory data was
						// merged with the stored row and the revision refreshed, so the whole
						// pre/perform/post sequence is run again inside the same transaction. The
						// loop ends only when a save succeeds or a different exception escapes.
						bool shouldRetry;
						do
						{
							shouldRetry = false;
							try
							{
								PreSaveInternal( dbOperation );
								PerformSave( dbOperation );
								PostSaveInternal( dbOperation );
							}
							catch( MergeRequiredException )
							{
								shouldRetry = true;
							}
						} while( shouldRetry );

						if( localTransaction != null )
						{
							localTransaction.Commit( CollaborationUtil.Instance.CheckOperationCaptureValid( DLO.TableName, dbOperation ) );
						}
					}
					catch( Exception ex )
					{
						Log.ErrorFormat( LogFile.LogCategory.Error, "Error during save: {0}", ex );
						if( localTransaction != null )
						{
							localTransaction.Rollback();
							localTransaction.RejectChanges();
						}
						throw;
					}
					finally
					{
						if( m_lockTransaction != null )
						{
							m_lockTransaction.Close();
						}
						m_lockTransaction = null;
						if( disposeTransactionWhenDone == true )
						{
							dbOperation.Dispose();
						}
					}
					// Runs after the finally block, so the operation is already disposed and the
					// lock cleared before change acceptance and events happen.
					if( localTransaction != null )
					{
						localTransaction.AcceptChanges();
					}
					//now if this transaction created an new changelist commit it as well
					if( disposeTransactionWhenDone && localTransaction != null && localTransaction.CommittedSave )
					{
						AcceptChanges();
					}
				} // using block
			}
		}

		/// <summary>
		/// This method is the exit point for the save operation. 
		/// </summary>
		protected internal virtual void PostSave()
		{
			//	this call needs to happen after we are done within the transaction
			//	so that we can use the parents key (which is generated by the DB in some fashion)
			if( !IsDeleted && Parent != null && Parent is Entity )
			{
				EntityDHO dho = ( (Entity)Parent ).DHO;
				DLO.ResolveParentRelationships( dho, DHO );
			}
		}

		/// <summary>
		/// This method is a place-holder for anything that needs to be performed before save operation on the entity. 
		/// </summary>
		/// <param name="dbOperation">The database operation object to use to perform the save logic.</param> 
		protected internal virtual void PreSaveInternal( DbOperationContext dbOperation )
		{
		}

		/// <summary>
		/// This method performs the core save operation for the entity. 
		/// </summary>
		/// <param name="dbOperation">The database operation object to use to perform the save logic.</param> 
		protected internal virtual void PerformSave( DbOperationContext dbOperation )
		{
			try
			{
				DLO.Save( MergeRule, ref m_dho, dbOperation );
			}
			catch( ConcurrencyException cex )
			{
				// WasDeleted records whether the concurrency failure came from the row having been
				// removed; in that case no merge is attempted and the exception is rethrown.
				WasDeleted = ( cex.InnerException is RecordNotFoundException );
				if( MergeRule != TableMergeRule.None && !( cex.InnerException is RecordNotFoundException ) )
				{
					// A merge needs a fresh copy of the stored row; the base NewBasedOnCurrent
					// returns null, so without an override the concurrency exception is rethrown
					// unchanged.
					Entity newEntity = NewBasedOnCurrent();
					if( newEntity != null )
					{
						try
						{
							Merge( newEntity, false );
						}
						catch( MergePropertyException mpe )
						{
							throw new ConcurrencyException( "Merge failed", mpe );
						}
						// Taking the stored revision lets the retried save pass the concurrency
						// check; the throw that follows drives the retry loop in SaveInternal.
						this.Revision = newEntity.Revision;
						throw new MergeRequiredException();
					}
				}
				throw;
			}
		}
		/// <summary>
		/// This method is a place-holder for anything that needs to be performed 
		/// after the save operation on the entity.  It is important to remember that 
		/// validity flags and other characteristics of the entity will not have been
		/// established yet, so only property settings on child entities should occur
		/// here.
		/// </summary>
		/// <param name="dbOperation">The database operation object to use to perform the save logic.</param> 
		protected internal virtual void PostSaveInternal( DbOperationContext dbOperation )
		{
		}

		/// <summary>
		/// This method is used to delete all information about this object, 
		/// using the provided DB operation.
		/// </summary>
		public virtual void Delete()
		{
			if( !DHO.DeleteCommitted )
			{
				PreDelete();
				DeleteInternal();
				PostDelete();
			}
		}

		/// <summary>
		/// This method is the entry point for the delete operation. 
		/// </summary>
		protected internal virtual void PreDelete()
		{
			Log.InfoFormat( LogFile.LogCategory.Error, "Deleting {0}", this );

			if( Parent != null )
			{
				throw new InvalidOperationException( "You cannot call Delete on a child object" );
			}
			// Unsaved entities have no row to delete and are rejected before the security check.
			if( IsAdded )
			{
				throw new InvalidOperationException( "You delete a newly created entity" );
			}
			CheckSecurity( SecurityOperation.Delete );
		}

		/// <summary>
		/// This method is used to delete all information about this object, using the provided DB operation.
		/// </summary>
		protected internal virtual void DeleteInternal()
		{
			if( !IsAdded )
			{
				TransactionManager localTransaction = null;
				bool disposeTransactionWhenDone = false;

				using( new AutoBlock( this ) )
				{
					DbOperationContext dbOperation = null;
					try
					{
						if( IsLocked )
						{
							localTransaction = m_lockTransaction;
							dbOperation = m_lockTransaction.CurrentDBOperation( this );
						}
						else
						{
							if( TransactionManagerFactory.InTransaction )
							{
								dbOperation = TransactionManagerFactory.TransactionManager.CurrentDBOperation( this );
							}
							else
							{
								if( RequiresATransaction )
								{
									localTransaction = TransactionManagerFactory.TransactionManager;
									dbOperation = GetDbOperationContext( true );
									disposeTransactionWhenDone = true;
									localTransaction.AssignDbOperation( dbOperation );
									localTransaction.BeginTransaction( !CollaborationUtil.Instance.CheckOperationCaptureValid( DLO.TableName, dbOperation ) );
								}
								else
								{
									dbOperation = GetDbOperationContext( true );
									disposeTransactionWhenDone = true;
								}
							}
						}
						PreDeleteInternal( dbOperation );
						PerformDelete( dbOperation );
						PostDeleteInternal( dbOperation );

						if( localTransaction != null )
						{
							localTransaction.Commit( CollaborationUtil.Instance.CheckOperationCaptureValid( DLO.TableName, dbOperation ) );
						}
						// Set only after a successful commit (or inside the ambient transaction),
						// so a failed delete leaves the entity not deleted.
						DHO.IsDeleted = true;
					}
					catch( Exception ex )
					{
						if( localTransaction != null )
						{
							localTransaction.Rollback();
							localTransaction.RejectChanges();
						}
						Log.ErrorFormat( LogFile.LogCategory.Error, "Exception caught while deleting: {0}", ex );
						throw;
					}
					finally
					{
						// As in SaveInternal, the delete path closes the transaction in finally,
						// including the one taken over from a lock.
						if( localTransaction != null )
						{
							localTransaction.Close();
						}

						m_lockTransaction = null;
						if( disposeTransactionWhenDone == true )
						{
							dbOperation.Dispose();
						}
					}
				}
			}
		}

		/// <summary>
		/// This method is the exit point for the delete operation. 
		/// </summary>
		protected internal virtual void PostDelete()
		{
			TransactionManager localTransaction = null;
			bool disposeTransactionWhenDone = false;
			if( IsLocked )
			{
				localTransaction = m_lockTransaction;
			}
			else
			{
				if( TransactionManagerFactory.InTransaction )
				{
					localTransaction = null;
				}
				else
				{
					if( RequiresATransaction )
					{
						localTransaction = TransactionManagerFactory.TransactionManager;
						disposeTransactionWhenDone = true;
					}
					else
					{
						localTransaction = null;
						disposeTransactionWhenDone = true;
					}
				}
			}
			if( localTransaction != null )
			{
				localTransaction.AcceptChanges();
			}
			// AcceptChanges raises Deleted and sets DeleteCommitted, which makes later Save and
			// Delete calls no-ops.
			if( disposeTransactionWhenDone == true )
			{
				AcceptChanges();
			}

		}

		/// <summary>
		/// This method is a place-holder for anything that needs to be performed 
		/// before the delete operation on the entity. 
		/// </summary>
		/// <param name="dbOperation">The database operation object to use to perform the delete logic.</param> 
		protected internal virtual void PreDeleteInternal( DbOperationContext dbOperation )
		{
		}

		/// <summary>
		/// This method performs the core delete operation for the entity. 
		/// </summary>
		/// <param name="dbOperation">The database operation object to use to perform the save logic.</param> 
		protected internal virtual void PerformDelete( DbOperationContext dbOperation )
		{
			DLO.Delete( DHO.Key, dbOperation );
		}

		/// <summary>
		/// This method is a place-holder for anything that needs to be performed 
		/// after the delete operation on the entity. 
		/// </summary>
		/// <param name="dbOperation">The database operation object to use to perform the save logic.</param> 
		protected internal virtual void PostDeleteInternal( DbOperationContext dbOperation )
		{
		}

		/// <summary>
		/// This method is used to request that another process doesn't alter information in 
		/// a row of information while this object is being worked on 
		/// (until the lock is released).
		/// 
		/// Note: for this version of the BLLs, locks get rolled back and released 
		/// if the AcceptChanges (or Save) method of the business object is called.
		/// </summary>
		protected internal virtual void LockInternal( DbOperationContext dbOperation )
		{
			DLO.Lock( DHO, dbOperation );
		}

		/// <summary>
		/// This method release the currently requested lock so that other processes 
		/// can alter the information in the row that this object represents.
		/// 
		/// Note: for this version of the BLLs, locks get rolled back and released 
		/// if the AcceptChanges (or Save) method of the business object is called.
		/// </summary>
		protected internal virtual void UnlockInternal( DbOperationContext dbOperation )
		{
			DLO.Unlock( DHO, dbOperation );
		}

		/// <summary>
		/// Attempt to lock the entity, passing back a boolean indicating successful locking.
		/// </summary>
		/// <returns>boolean indicating successful locking</returns>
		public virtual bool TryLock()
		{
			// Only DatabaseException is treated as a failed lock; any other exception still
			// propagates.
			bool success = false;
			try
			{
				Lock();
				success = true;
			}
			catch( DatabaseException )
			{
			}

			return success;
		}
		/// <summary>
		/// This method is used to request that another process doesn't alter information in 
		/// a row of information while this object is being worked on 
		/// (until the lock is released).
		/// 
		/// Note: for this version of the BLLs, locks get rolled back and released 
		/// if the AcceptChanges (or Save) method of the business object is called.
		/// </summary>
		public void Lock()
		{
			//	this check should be done even before the security check
			if( IsAdded || IsLocked )
			{
				return;
			}

			Log.InfoFormat( LogFile.LogCategory.Error, "Locking {0}", this );

			// A separate transaction manager holds the row lock for the life of the lock,
			// independent of any ambient transaction.
			m_lockTransaction = TransactionManagerFactory.Instance.CreateTransactionManager();
			try
			{
				m_lockTransaction.BeginTransaction( !CollaborationUtil.Instance.CheckOperationCaptureValid( DLO.TableName, m_lockTransaction.CurrentDBOperation( null ) ) );

				LockInternal( m_lockTransaction.CurrentDBOperation( null ) );
			}
			catch( Exception ex )
			{
				Log.ErrorFormat( LogFile.LogCategory.Error, "Error during lock: {0}", ex );
				if( m_lockTransaction.InTransaction )
				{
					try
					{
						m_lockTransaction.Rollback();
					}
					catch
					{
					}
				}
				m_lockTransaction.Close();
				m_lockTransaction = null;
				throw;
			}
		}

		/// <summary>
		/// This method releases a previously requested lock on this entity.
		/// </summary>
		public void Unlock()
		{
			// Unlock on an unlocked entity does nothing; the lock transaction is closed without an
			// explicit commit or rollback here.
			if( !IsLocked )
			{
				return;
			}
			UnlockInternal( m_lockTransaction.CurrentDBOperation( null ) );

			m_lockTransaction.Close();
			m_lockTransaction = null;
		}
		#endregion

		public override string ToString()
		{
			return string.Format( "{0}({1})", GetType().Name, KeyAsBaseType.ToString() );
		}

		public override void Merge( object fromDisk, bool throwIfMergeRequired )
		{
			//do nothing here
		}

		/// <summary>
		/// Local method to determine if the current user has permission to perform
		/// a specific operation on this entity
		/// </summary>
		/// <param name="operation">Load/Save/Delete</param>
		protected virtual void CheckSecurity( SecurityOperation operation )
		{
			Log.DebugFormat( LogFile.LogCategory.Error, "Checking security for {0} operation", operation.ToString() );
		}

		/// <summary>
		/// Use this method to mark an entity as deleted without actually
		/// removing it from the database. This is generally useful for tables
		/// that record history, such as charge or payment registers.
		/// 
		/// Note that objects deleted in this manner will not be immediately
		/// removed from HDOs in memory.
		/// </summary>
		public virtual void MarkAsDeleted()
		{
			// Marking as deleted changes only the in-memory flag and raises the event; the row
			// stays until a save or delete.
			if( IsAdded )
			{
				throw new InvalidOperationException( "You cannot mark an unpersisted object as deleted" );
			}

			DHO.IsDeleted = true;
			OnMarkedAsDeleted();
		}

		protected virtual Entity NewBasedOnCurrent()
		{
			return null;
		}

		/// <summary>
		/// This method does cleanup chores on an entity that has been deleted or 
		/// changed before accepting the changes to the entity.
		/// </summary>
		protected virtual void PrepareToAcceptChanges()
		{
			// Re-marks an entity already flagged deleted so the MarkedAsDeleted event runs again
			// before acceptance.
			if( DHO.IsDeleted )
			{
				MarkAsDeleted();
			}
		}

		/// <summary>
		/// This method accepts the changes made to this entity.
		/// </summary>
		public virtual void AcceptChanges( BatchSequence sequence )
		{
			Log.DebugFormat( LogFile.LogCategory.Error, "AcceptChanges called for {0}", this );

			// Deletion takes priority: a deleted and modified entity raises only Deleted, never
			// Saved.
			if( DHO.IsDeleted )
			{
				OnDeleted( DHO.Key, sequence );
				DHO.DeleteCommitted = true;
			}
			else if( DHO.IsAdded || DHO.IsModified )
			{
				//add or mod
				if( DHO.Revision != null )
				{
					DHO.Revision.Increment();
				}

				OnSaved( sequence );

				DHO.IsUnchanged = true;

				SendModifiedPropertyChangedEvents();

				if( TrackChanges == true )
				{
					ClearChangeList();
				}
			}
		}

		/// <summary>
		/// This method sends the IsModified and IsUnchanged events upon accepting changes or rejecting changes.
		/// </summary>
		protected void SendModifiedPropertyChangedEvents()
		{
			OnPropertyChanged( "IsModified" );
			OnPropertyChanged( "IsUnchanged" );
		}

		/// <summary>
		/// This method accepts the changes made to this entity.
		/// </summary>
		public virtual void AcceptChanges()
		{
			AcceptChanges( BatchSequence.None );
		}

		/// <summary>
		/// This method rejects any changes made to this entity or its contained entities.
		/// </summary>
		public virtual void RejectChanges()
		{
		}

		/// <summary>
		/// This method is used to load defaults into a row of data.
		/// </summary>
		public virtual void LoadDefaults()
		{
		}

		/// <summary>
		/// This method is used to reset this entity as a newly added entity with a new revision.
		/// </summary>
		public virtual void ResetAsAdded()
		{
			// Deleted entities are not reset, which keeps a delete from turning back into an
			// insert.
			if( !DHO.IsDeleted )
			{
				DHO.IsAdded = true;
				DHO.Revision = DHO.CreateNewRevision();
				ResetAsAddedInternal();
			}
		}

		protected virtual void ResetAsAddedInternal()
		{
			PerformSpecialResetLogic();
		}

		/// <summary>
		/// This method is used to perform specific reset logic when the entity
		/// is reset as added.
		/// </summary>
		protected virtual void PerformSpecialResetLogic()
		{
		}

		/// <summary>
		/// This method is used to take advantage of Lazy loading;  can only be called by properties.
		/// </summary>
		/// <param name="dho">The DHO object this entity is attaching to.</param>
		protected virtual void AttachToDataSource( EntityDHO dho )
		{
			Log.Debug( LogFile.LogCategory.Error, "Attaching to new DHO" );

			SetDHO( dho );
		}

		/// <summary>
		/// This method is used to take away lazy loading when load is called.
		/// </summary>
		protected virtual void DetachFromDataSource()
		{
			Log.Debug( LogFile.LogCategory.Error, "Detaching from DHO" );

			SetDHO( null );
		}

		/// <summary>
		/// This method is used to set the dho of Entity to the passed in dho
		/// </summary>
		/// <param name="dho">the dho to set the DLO to</param>
		protected void SetDHO( EntityDHO dho )
		{
			m_dho = dho;
		}

		/// <summary>
		/// This method creates a clone of the current entity
		/// </summary>
		/// <returns>A clone of the entity</returns>
		public override object Clone()
		{
			// Requires a public parameterless constructor on the concrete type; the DHO is cloned
			// and attached with SetDHO, bypassing the attach hooks.
			Entity cloneEntity = (Entity)Activator.CreateInstance( GetType() );

			cloneEntity.SetDHO(
				(EntityDHO)DHO.Clone()
				);
			CopyNonDHOFieldsTo( cloneEntity );

			return cloneEntity;
		}

		/// <summary>
		/// This copies the non DHO fields from this entity to the target object
		/// </summary>
		/// <param name="target">The target object</param>
		public virtual void CopyNonDHOFieldsTo( object target )
		{
			Entity targetEntity = target as Entity;
			if( targetEntity == null )
			{
				throw new ArgumentException( "Parameter Target is null", "target" );
			}

			targetEntity.m_mergeRule = this.m_mergeRule;
			targetEntity.m_trackChanges = this.m_trackChanges;
			// The change list is copied only when tracking is in effect, which may be decided by a
			// parent rather than this object's own flag.
			if( TrackChanges )
			{
				targetEntity.CopyChangeListFrom( this );
			}
			CopyNonDHOFieldsInChildrenTo( target );
		}

		/// <summary>
		/// This copies the non DHO fields from the children of this entity to the target object
		/// </summary>
		/// <param name="target">The target object</param>
		protected virtual void CopyNonDHOFieldsInChildrenTo( object target )
		{
			//do nothing in this class
		}

		/// <summary>
		/// Determines if an entity with the given key value exists
		/// </summary>
		/// <param name="key">KeyInfoBase</param>
		/// <returns>bool which will be true if the entity/record exists
		/// in the database</returns>
		public virtual bool DoesEntityExist( KeyInfoBase key )
		{
			return DoesEntityExist( key, DLO );
		}

		/// <summary>
		/// This method is used to mark an entity as modified so that
		/// the next time we do a save on it's HDO it won't be skipped.
		/// 
		/// The HDO save method checks to see if it's modified before
		/// trying to do a save so we need to know when objects are
		/// modified especially when their children are modified
		/// 
		/// Objects get marked as modified based on the property setter
		/// of a remote object
		/// </summary>
		public override void MarkAsDirty()
		{
			if( !DHO.IsModified )
			{
				DHO.IsModified = true;
				SendModifiedPropertyChangedEvents();
			}
		}

		/// <summary>
		/// This method is used to obtain the property setters for the child
		/// business entity objects. These cannot be obtained via a delegate prefetch
		/// due to their public scope. Hence we resort to reflection. To make things 
		/// efficient though we only do this once per remote object (mapp), and store
		/// the data into a hashtable as we acquire it
		/// </summary>
		/// <param name="target">The object whose property setters need to be
		/// retrieved into the property setter cache</param>
		private void RetrieveSettersForType( object target )
		{
			// Setters are cached by "FullName:PropertyName", so properties of different types
			// never collide in the shared table.
			Type t = target.GetType();
			string targetName = t.FullName;
			PropertyInfo[] pis = t.GetProperties( BindingFlags.Instance | BindingFlags.Public );
			foreach( PropertyInfo pi in pis )
			{
				MethodInfo mi = pi.GetSetMethod( false );
				if( mi != null )
				{
					string propName = string.Format( "{0}:{1}", targetName, pi.Name );
					Setters[ propName ] = mi;
				}
			}
		}

		/// <summary>
		/// This method checks to see if a setter can be set; if not it throws an exe.
		/// </summary>
		/// <param name="propertyName">The name of the property in question.</param>
		protected override void CanSetProperty( string propertyName )
		{
			// Any property set on a deleted entity throws, including one that was only marked
			// deleted.
			if( DHO.IsDeleted )
			{
				Log.Error( LogFile.LogCategory.Error, "Property set called for a deleted object" );
				throw new InvalidOperationException( "You cannot set properties on a deleted object" );
			}
		}

		/// <summary>
		/// This method is used to set the global database connection parameters.
		/// </summary>
		/// <param name="server">The server.</param>
		/// <param name="database">The database.</param>
		/// <param name="user">The user.</param>
		/// <param name="password">The password.</param>
		public static void SetDatabaseInformation( string server, string database, string user, string password )
		{
			DbManager.Instance.SetDefaultDatabase( new ConnectionParameters( server, database, user, password ) );
		}

		/// <summary>
		/// This method is used to determine if an entity exists (using specifically provided key and DLO).
		/// </summary>
		/// <param name="key">This is the key used to query the datastore.</param>
		/// <param name="dlo">This is the data layer object used to query the datastore.</param>
		/// <returns>True - record exists, False - it does not.</returns>
		static protected bool DoesEntityExist( KeyInfoBase key, EntityDLO dlo )
		{
			// Opens and disposes its own connection; use the overload taking an operation to stay
			// inside an existing transaction.
			using( DbOperationContext dbOperation = dlo.GetDbOperationContext( true ) )
			{
				return dlo.DoesEntityExist( key, dbOperation );
			}
		}

		static protected bool DoesEntityExist( KeyInfoBase key, EntityDLO dlo, DbOperationContext dbOperation )
		{
			return dlo.DoesEntityExist( key, dbOperation );
		}

		static private Hashtable Setters
		{
			get
			{
				// The static caches are created lazily without locking.
				if( S_Setters == null )
				{
					S_Setters = new Hashtable();
				}
				return S_Setters;
			}
		}


		static private Hashtable S_Setters = null;
	}
}
