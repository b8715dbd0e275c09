using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Data;
using System.IO;
using System.Reflection;
using System.Resources;
using System.Windows.Forms;

using BLLTypes = Sage.Zenvato.BusinessLogic;

using SBD = Sage.DALRONO.RALNONO;
using Sage.DALRONO.RALNONO.Framework.DataTypes;
using Sage.DALRONO.RALNONO.Framework.Common;
using Sage.DALRONO.RALNONO.Framework.BusinessLogic;
using SBDC = Sage.DALRONO.RALNONO.Framework.Common.Collections.Generic;

using DTE = Sage.Zenvato.Domain.Entities;

using Sage.Zenvato.Domain.DataTypes;
using Sage.Zenvato.Domain.Exceptions;

namespace Sage.Zenvato.Domain.Entities
{
    #region LogonSession class implementation...

    /// <summary>
    /// Represents a LogonSession business object.
    /// </summary>
    [Sage.DALRONO.RALNONO.Framework.BusinessLogic.RelatedFrameworkTypes(RelatedFrameworkTypesAttribute.Category.WrappedClass, typeof(BLLTypes.LogonSession))]
    [Sage.DALRONO.RALNONO.Framework.BusinessLogic.RelatedFrameworkTypes(RelatedFrameworkTypesAttribute.Category.FactoryClass, typeof(Factories.LogonSessionFactory))]
    public class LogonSession
        : BaseDomainEntity
    {
        #region Constructors...
        
        /// <summary>
        /// Constructor that builds a new LogonSession object on top of an existing BLL LogonSession object.
        /// </summary>
        /// <param name="owningContext">The <c>CompanyContext</c> object that will own this domain entity.</param>
        /// <param name="zenvatoEntity">The BLL LogonSession that this object will wrap.</param>
        internal LogonSession
            (CompanyContext owningContext,
            BLLTypes.LogonSession zenvatoEntity)
            : base(owningContext, zenvatoEntity)
		{
		}
	
		#endregion
		
		#region Properties...
		
        /// <summary>
        /// Convenience property.
        /// </summary>
		public EntityReference<LogonSession> Key
		{
			get { return (EntityReference<LogonSession>)KeyAsBaseType; }
		}

        /// <summary>
        /// Creates an EntityReference for this entity.
        /// </summary>
        protected override EntityReference GenerateKeyFromWrappedEntity()
        {
            // Builds the key from all of the wrapped entity's keys, not only SessionId.
            return EntityReference.Create<LogonSession>(WrappedEntity.GetKeys());
        }
		
		/// <summary>
        /// Provides access to the wrapped BLL object.
        /// </summary>
        internal BLLTypes.LogonSession MyEntity
        {
			get { return (BLLTypes.LogonSession)WrappedEntity; }
		}
		public System.Guid SessionId 
        { 
			get { return MyEntity.SessionId; }
			set
			{
				try
				{
					// Skips the write and the change notification when the value is unchanged, so
					// assigning the same Guid raises nothing.
					if ( SessionId != value )
					{
						MyEntity.SessionId = value; 
						PostPropertySet("SessionId", value);
					}
				}
				catch (Exception ex)
				{
					// Any failure in the BLL setter or in PostPropertySet surfaces as a translated
					// domain exception.
					throw ExceptionTranslator.TranslateDomainException(this, ex);
				}
			}
		}
		
		#endregion
		
		#region Filtering and Sorting...
		
		#region MapPropertyPath methods...
		#region MapPropertyPath method for LogonSession...
		    
		/// <summary>
        /// Returns the looked-up name of the property based on the provided propertyPath.
        /// </summary>
        /// <param name="propertyPath">The propertyPath corresponding to a particular property of interest.</param>
        /// <returns>The name of the property that corresponds to the specified propertyPath.</returns>
        internal static string MapLogonSessionPropertyPath(string propertyPath)
        {
            string mappedName = string.Empty;
            switch ( BaseDomainEntity.GetPropertyNameFromPropertyPath(propertyPath) ) 
            {
                case "Key":
                    // Key maps to SessionId, since the session's single Guid key is its SessionId.
                    mappedName = "SessionId";
                    break;

				case "SessionId":
					mappedName = "SessionId";
					break;
					
                default:
                    mappedName = MapBaseDomainEntityPropertyPath(propertyPath);
                    break;
            }

            return mappedName;
        }
        #endregion
        #endregion
        
        #region TransformPropertyValue methods...
        #region TransformPropertyValue method for LogonSession...
        
        /// <summary>
        /// Returns the BLL-friendly transformed property value based on the provided propertyPath.
        /// </summary>
        /// <param name="propertyPath">The propertyPath corresponding to a particular property of interest.</param>
        /// <param name="value">The source value to be transformed.</param>
        /// <returns>The "fixed-up" source value that is friendly to the BLL.</returns>
        internal static object TransformLogonSessionPropertyValue(string propertyPath, object value)
        {
			object transformedValue = value;
			
            if ( BaseDomainEntity.GetPropertyNameFromPropertyPath(propertyPath) == "Key" ) 
            {
                if ( value is EntityReference<LogonSession> )
                {
                    // GetKey may return null, and then the EntityReference itself is passed on
                    // untransformed rather than a Guid.
                    KeyInfo<Guid> key = ((EntityReference<LogonSession>)value).GetKey<KeyInfo<Guid>>();
					if ( null != key )
					{
						transformedValue = key.Key;
					}
                }
                else
                {
                    // A Key filter must be given an EntityReference<LogonSession>; a raw Guid or
                    // any other value is rejected here.
                    throw new System.ArgumentException(string.Format("Invalid filter construct: use EntityReference instances when filtering on EntityReference property '{0}'", propertyPath));
                }
            }
            else
            {
                transformedValue = TransformBaseDomainEntityPropertyValue(propertyPath, value);
            }

            return transformedValue;
        }
        #endregion
        #endregion
        
        #region TranslateFilterExpression methods...
		#region TranslateFilterExpression methods for LogonSession...
        
        /// <summary>
        /// Convenience method to produce an object that the BLL and DAL can understand based on the specified
        /// domain object property being referenced in the incoming filter.
        /// </summary>
        /// <param name="propExpr">The property filter expression provided by the domain developer.</param>
        /// <param name="propertyPath">The domain object's property.</param>
        /// <returns>The propExpr object that has been "fixed up" so that the underlying BLL can understand.</returns>
        internal static SBDC.FilterExpression TranslateLogonSessionPropertyFilterExpression(SBDC.PropertyFilterExpression propExpr, string propertyPath)
        {
        	SBDC.FilterExpression translatedExpr = null;
        	
            switch ( BaseDomainEntity.GetPropertyNameFromPropertyPath(propertyPath) ) 
            {
                case "Key":
                    // A Key filter is passed through untouched; turning it into a Guid happens
                    // later in TransformLogonSessionPropertyValue.
                    translatedExpr = propExpr; // N.B. - Filter transformation will happen at the time operation materializes, not here.
                    break;

				case "SessionId":
					translatedExpr = propExpr;
					break;

                default:
                   	translatedExpr = TranslateBaseDomainEntityPropertyFilterExpression(propExpr, propertyPath);
                    break;
            }

            return translatedExpr;
        }
		#endregion
        #endregion
        
        #region TranslateSorter methods...
        #region TranslateSorter methods for LogonSession...
        /// <summary>
        /// Convenience method to produce an object that the BLL and DAL can understand based on the specified
        /// domain object property being referenced in the incoming sorter.
        /// </summary>
        /// <param name="domainPropertyPath">The domain object's property.</param>
        /// <param name="bllPropertyPath">The business layer's mapped property to the domain object's property.</param>
        /// <param name="isAscending">Indicates whether or not the sort is ascending or descending.</param>
        /// <returns>The <c>SortExpression</c> object that the underlying DataAccess/BusinessLogic layer knows about.</returns>
        internal static SBDC.SortExpression TranslateLogonSessionSorter(string domainPropertyPath, string bllPropertyPath, bool isAscending)
        {
        	SBDC.SortExpression sorter = null;
        	
            switch ( BaseDomainEntity.GetPropertyNameFromPropertyPath(domainPropertyPath) ) 
            {
				case "Key":
                    if ( isAscending )
                    {
                        sorter = SBDC.SortExpression.OrderByAscending(bllPropertyPath);
                    }
                    else
                    {
                        sorter = SBDC.SortExpression.OrderByDescending(bllPropertyPath);
                    }
					break;
					
				case "SessionId":
					if ( isAscending )
					{
						sorter = SBDC.SortExpression.OrderByAscending(bllPropertyPath);
					}
					else
					{
						sorter = SBDC.SortExpression.OrderByDescending(bllPropertyPath);
					}
					break;
					
                default:
                    sorter = TranslateBaseDomainEntitySorter(domainPropertyPath, bllPropertyPath, isAscending);
                    break;
            }

            return sorter;
        }
        #endregion
        #endregion
        
        #region GetPropertyFromWrappedProperty methods...
		#region GetPropertyFromWrappedProperty method for LogonSession...
		    
        /// <summary>
        /// Returns the corresponding framework domain object's property name for the specified
        /// business object (BLL Zenvato object) property.
        /// </summary>
        /// <param name="wrappedPropertyName">The business layer's property for the mapping entity.</param>
        /// <returns>The equivalent framework domain object's property name.</returns>
        internal override string GetPropertyFromWrappedProperty(string wrappedPropertyName)
        {
            string propertyName = string.Empty;
            // Falls back to the base mapping, which covers IsAdded, IsDeleted and Key.
            if ( ! s_propertyToWrappedPropertyList.TryGetValue(wrappedPropertyName, out propertyName) )  
            {
                propertyName = base.GetPropertyFromWrappedProperty(wrappedPropertyName);   
            }

            return propertyName;
        }
        #endregion
        #endregion

        #region Helper methods & private stuff...
        
        private static Dictionary<string, string> s_propertyToWrappedPropertyList = new Dictionary<string, string>()
		{ 
			{ "SessionId", "SessionId" }, 
		};
 		        
        internal static bool DoesLogonSessionPropertyExist(string propertyName)
        {
        	// Both maps are checked by value, so any domain name of this class or of the base
        	// counts as existing.
        	return s_propertyToWrappedPropertyList.ContainsValue(propertyName) || BaseDomainEntity.DoesBaseDomainEntityPropertyExist(propertyName);
        }
        #endregion
    }
    #endregion

    #region Loaded event implementation...
    /// <summary>
    /// Provides information to subscribers of the Loaded event. 
    /// </summary>
    public class LoadedEventArgs 
        : EntityPersistenceEventArgs
    {
        #region Constructors...
        
        /// <summary>
        /// Constructor that builds an EventArgs object for the Loaded event.
        /// </summary>
        /// <param name="entity">The <c>BaseDomainEntity</c> that was deleted.</param>
        public LoadedEventArgs(
            BaseDomainEntity entity)
            : base(entity, BatchSequence.None)
        {
        }
        
        /// <summary>
        /// Constructor that builds an EventArgs object for the Loaded event.
        /// </summary>
        /// <param name="key">The <c>EntityReference</c> of the BaseDomainEntity that was deleted.</param>
        /// <param name="className">The class name of the entity that was deleted.</param>
        /// <param name="fullClassName">The namespace-qualified class name.</param>
        public LoadedEventArgs(
            EntityReference key,
            string className,
            string fullClassName)
            : base(key, className, fullClassName, BatchSequence.None)
        {
        }
        #endregion
    }

    /// <summary>
    /// Represents aging data and is used for populating the Aging Bar Chart
    /// </summary>
    public class AgingData : RangeAndValue<int, decimal>
    {
        #region Member Variables...
        /// <summary>
        /// -1 stands for days not set yet; Days can only be set from inside this assembly.
        /// </summary>
        private int m_days = -1;
        #endregion

        #region Constructors...
        /// <summary>
        /// Constructor that builds the object.
        /// </summary>
        public AgingData() : base() { }
        #endregion

        #region Properties...
        /// <summary>
        /// Number of days since the data point occurs.
        /// </summary>
        public int Days
        {
            get { return m_days; }
            internal set { m_days = value; }
        }
        #endregion
    }
    #endregion

    public class AuditRecorder
    {
        #region Static Methods...
        public static void RecordEntry(string reference, string id, Sage.Zenvato.DataTypes.AuditTrailActionType action,
            Sage.Zenvato.DataTypes.AuditTrailType type, string desc)
        {
            // The short overload records zero post order, zero ticket type and a zero amount.
            RecordEntry(reference, id, action, type, 0, 0, 0.0M, desc);
        }

        public static void RecordEntry(string reference, string id, Sage.Zenvato.DataTypes.AuditTrailActionType action,
            Sage.Zenvato.DataTypes.AuditTrailType type, uint postOrder, uint ticketType, decimal amt, string desc)
        {
            // The first argument is always passed as null from both overloads.
            Sage.Zenvato.BusinessLogic.AuditTrail.WriteEntry(null, reference, id, action, type, postOrder, ticketType, amt, desc);
        }
        #endregion
    }

    #region BaseDomainEntity class implementation...

    public abstract class BaseDomainEntity 
        : ValidatingComponent
        , ILoadableEntity<EntityReference>
        , IKeyedData<EntityReference>
        , ISaveableEntity2
        , ISaveableEntity
        , IDeletableEntity2
        , IDeletableEntity
    {
        #region Member variables
        private BaseDomainEntity m_parent;
        private string m_parentPropertyName;
        private EntityReference m_KeyAsBaseType;

        /// <summary>
        /// Provides accesss to the underlying collection of SafeDelegates that 
        /// represent to the set of methods that subscribe to the SavedEntityHandler event.
        /// </summary>
        private SafeDelegate m_savedEventHandler;

        /// <summary>
        /// Provides accesss to the underlying collection of SafeDelegates that 
        /// represent to the set of methods that subscribe to the LoadedEntityHandler event.
        /// </summary>
        private SafeDelegate m_loadedEventHandler;

        /// <summary>
        /// Provides accesss to the underlying collection of SafeDelegates that 
        /// represent to the set of methods that subscribe to the DeletedEntityHandler event.
        /// </summary>
        private SafeDelegate m_deletedEventHandler;

        /// <summary>
        /// Provides accesss to the underlying collection of SafeDelegates that 
        /// represent to the set of methods that subscribe to the MarkAsDeletedEntityHandler event.
        /// </summary>
        private SafeDelegate m_markAsDeletedEventHandler;
        #endregion
        
        #region Properties...
        /// <summary>
        /// Provides access to the wrapped BLL object.
        /// </summary>
        internal BLLTypes.ZenvatoBusinessObject WrappedEntity
        {
			get { return (BLLTypes.ZenvatoBusinessObject)WrappedComponent; }
		}
		
		/// <summary>
		/// Provides access to the wrapped BLL object.
		/// </summary>
		internal Sage.DALRONO.RALNONO.Framework.BusinessLogic.ValidatingComponent WrappedValidatingComponent
		{
			get { return WrappedComponent; }
		}
		#endregion

        #region Constructors...
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="owningContext">The <c>CompanyContext</c> object that houses entity factories and repositories 
        /// associated with the company that logged in currently for an <c>ApplicationContext</c></param>
        /// <param name="entity">The <see cref="ValidatingComponent" /> this domain entity wraps.</param>
        internal BaseDomainEntity(
            CompanyContext owningContext,
            Sage.DALRONO.RALNONO.Framework.BusinessLogic.ValidatingComponent entity)
            : base(entity)
        {
            // The context is set only here; the setter is private, so it cannot change after
            // construction.
            Context = owningContext;
        }
        #endregion

        #region Public properties...
        /// <summary>
        /// Provides access to receive or change the CompanyContext instance under which this 
        /// instance is created and owned.
        /// </summary>
        protected CompanyContext Context
        {
        	get; private set;
        }

        public SBD.Framework.Common.Revision Revision
        {
            get { return WrappedEntity.Revision;  }
        }

        /// <summary>
        /// Provides access to the parent of this domain entity, which could be zero or one domain entities.
        /// </summary>
        /// <value>A domain object that corresponds to the parent domain entity.</value>
        public BaseDomainEntity Parent
        {
            get { return m_parent; }
        }

		/// <summary>
		/// Provides the means by which an instance of a domain entity is keyed within its object model.  The key can be null or empty 
		/// if the object hasn't been persisted to the underlying data store.
		/// </summary>
		public EntityReference Key
		{
			get { return KeyAsBaseType; }
		}

		/// <summary>
        /// Convenience method to provide access to the key returned as a base type.
        /// </summary>
        protected EntityReference KeyAsBaseType
        {
            get
            {
                // The key is built lazily from the wrapped entity on first read and then cached.
                // Later loads and saves update it in place through ReplaceKeys rather than
                // rebuilding it.
                if (null == m_KeyAsBaseType)
                {
                    // The base GenerateKeyFromWrappedEntity returns null, so without an override
                    // this getter yields null on every read and Key is null.
                    m_KeyAsBaseType = GenerateKeyFromWrappedEntity();
                }

                return m_KeyAsBaseType;
            }
            set
            {
                m_KeyAsBaseType = value;
            }
        }

		/// <summary>
        /// Generates the key for this object.
        /// </summary>
        protected virtual EntityReference GenerateKeyFromWrappedEntity()
        {
            return null;
        }
        #endregion

        #region Loadable and Keyed data implementation...

		/// <summary>
		/// Loads the entity specified.
		/// </summary>
		/// <param name="key">The key that identifies the entity to be loaded.</param>
		public void Load(EntityReference key)
		{
			LoadTemplateMethod(key);
		}

		/// <summary>
		/// Informs subscribers that this entity was loaded from a data store.
		/// </summary>
		public event LoadedEventHandler Loaded
		{
			add { LoadedInternal += value; }
			remove { LoadedInternal -= value; }
		}
		#endregion
		
		#region Saveable interface implementation...
		
        /// <summary>
        /// Saves the entity to its resource.
        /// </summary>
        public void Save()
        {
            SaveTemplateMethod();
        }
        
        /// <summary>
        /// Represents the function that the client calls when an event occurs that adds, changes, or deletes an entity.
        /// </summary>
		public event SavedEventHandler Saved
		{
			add { SavedInternal += value; }
			remove { SavedInternal -= value; }
		}

        /// <summary>
        /// Signals whether or not receipients of this object instance can next call IDeletableEntity.Save() to where it will be allowed to be saved or not.
        /// </summary>
        public bool IsSaveAllowed
        {
			// Save and Delete permission both follow the single IsUpdateAllowed flag, and
			// VerifyOperation enforces the same flag.
			get { return IsUpdateAllowed; }
		}
		#endregion
		
		#region Deletable interface implementation...
		
        /// <summary>
        /// Deletes an entity in the back-end data source.
        /// </summary>
        public void Delete()
        {
        	DeleteTemplateMethod();
        }
        
        /// <summary>
        /// Represents the function that the client calls when an event occurs that adds, changes, or deletes an entity.
        /// </summary>
		public event DeletedEventHandler Deleted
		{
			add { DeletedInternal += value; }
			remove { DeletedInternal -= value; }
		}

        /// <summary>
        /// Signals whether or not receipients of this object instance can next call IDeletableEntity.Delete() to 
        /// where it will be allowed to be deleted or not.
        /// </summary>
        public bool IsDeleteAllowed
        {
			get { return IsUpdateAllowed; }
		}
		#endregion

        #region Properties unique to this class...
        #endregion

        #region Protected & intenal methods...
        /// <summary>
        /// Forces new domain entities to be minimally initialized to satisfy domain semantics.
        /// </summary>
        protected virtual void Initialize()
        {
        }
        
        /// <summary>
        /// Loads "default" values into the entity's fields.
        /// </summary>
        public virtual void LoadDefaults()
        {
            // Invoke the business object here...
            if (null != WrappedEntity)
            {
                WrappedEntity.LoadDefaults();
            } 
        }
        
        /// <summary>
        /// Called by methods that don't want the change tracking to remain in effect
        /// because what they're trying to do does not correspond to a "set" function.
        /// For instance, Load().
        /// </summary>
        protected virtual void DetachFromDataSource()
        {
            /* No base implementation, required by children. */
        }

        /// <summary>
        /// Validates the current domain component's context state.
        /// </summary>
        protected void ValidateContext()
        {
            //Call this function before any logic that requires this context to be 
            //available. If the context is missing or closed, 
            //a ContextUnavailableException is thrown...
            if ((Context == null) || (Context.IsClosed))
            {
                // A closed context fails the same way as a missing one.
                throw new ContextUnavailableException();
            }
        }

        /// <summary>
        /// Template method.  This method provides the breakdown of events that take place when a domain component is 
        /// loaded from a data store, including validating the Context, invoking user implementation actions during 
        /// the load process, invoking any actual loading internal actions (and their pre/post processing), and finally
        /// invoking any post-Load actions to complete the pipeline.
        /// </summary>
        /// <param name="key">The keyed entity to be loaded.</param>
        protected virtual void LoadTemplateMethod(EntityReference key)
        {
            // Pre-load processing...
            PreLoad();

            // Load entity from data source...
            LoadInternal(key);

            // Post-load processing...
            PostLoad();
        }

        /// <summary>
        /// Validates the Context associated with the domain component before invoking the pipeline of 
        /// loading actions. Potentially throws a ContextUnavailableException if the Context is not in 
        /// a valid state.
        /// </summary>
        protected virtual void PreLoad() 
        { 
            // Only the context is checked before a load; unlike save and delete, read-only
            // entities may still be loaded.
            ValidateContext();
        }

        /// <summary>
        /// Load an entity from a data store into the domain layer component based on the specified key.
        /// </summary>
        /// <param name="key">The <c>EntityReference</c> to the entity being loaded.</param>
        protected virtual void LoadInternal(EntityReference key)
        {
            // An empty key skips the whole load, so the wrapped entity and the key stay as they
            // were, and PostLoad still raises Loaded afterwards.
            if (!(key.IsEmpty))
            {
                // A hint to child components so they can decide how to handle the set actions ensuing
                // due to loading an entity from a data source.
                DetachFromDataSource();

                //Load the wrapped BLL component...
                WrappedEntity.Load(new KeyInfo<Guid>(key.Guid));

                //Update the keys to be those derived from the wrapped entity after it is loaded...
                Key.ReplaceKeys(WrappedEntity.GetKeys());
            }
        }

        /// <summary>
        /// Invoked after a load operation has taken place, fires the OnLoaded method to inform subscribers.
        /// </summary>
        internal virtual void PostLoad() 
        { 
            // Inform subscribers, if load was successful...
            OnLoaded();
        }

        /// <summary>
        /// Provides accesss to the underlying collection of SafeDelegates that 
        /// represent to the set of methods that subscribe to the LoadedEventHandler event.
        /// </summary>
        protected event LoadedEventHandler LoadedInternal
        {
            // CombineUnique adds a handler only once, so subscribing the same handler twice does
            // not double its calls.
            add { m_loadedEventHandler = SafeDelegate.CombineUnique(m_loadedEventHandler, value); }
            remove { m_loadedEventHandler = SafeDelegate.Remove(m_loadedEventHandler, value); }
        }

        /// <summary>
        /// Informs subscribers that this component has been loaded.
        /// </summary>
        protected virtual void OnLoaded()
        {
            // The handler field is copied to a local before the null check, so an unsubscribe
            // racing with this call cannot null it between the check and the invoke.
            SafeDelegate eventHandler = m_loadedEventHandler;
            if (null != eventHandler)
            {
                // Invoke methods safely...
                eventHandler.InvokeSafe(new object[] { this, new LoadedEventArgs(this) });
            }
        }

        /// <summary>
        /// Template method.  This method provides the breakdown of events that take place when a domain component is 
        /// saved to a data store, including validating the Context, invoking user implementation actions during 
        /// the save process, invoking any actual saving internal actions (and their pre/post processing), and finally
        /// invoking any post-Save actions to complete the pipeline.
        /// </summary>
        protected virtual void SaveTemplateMethod()
        {
            //Attempt the save algorithm, rejecting the changes properly in the
            //event of an exception...
            try
            {
                // Pre-save processing...
                PreSave();

                // Save entity to data source...
                SaveInternal();

                // Post-save processing...
                PostSave();
            }
            catch
            {
                //Unraveling required, reject the changes so the translator will
                //provide access to the original key.
                RejectChanges();
                // Rethrows the exception unchanged, which is often one already translated by
                // SaveInternal; RejectChanges therefore runs twice on that path.
                throw;
            }
        }

        /// <summary>
        /// Validates the Context associated with the domain component before invoking the pipeline of 
        /// saving actions. Potentially throws a ContextUnavailableException if the Context is not in 
        /// a valid state.
        /// </summary>
        internal virtual void PreSave() 
        {
            //Validate the context is connected...
            ValidateContext();

            //Validate the operation, respecting the read-only semantics of the entity...
            VerifyOperation();

            //Semantics for the new revisioning state...
            ValidateLayer();
        }

        /// <summary>
        /// Persists an entity to a data store from the domain layer component.
        /// </summary>
        internal virtual void SaveInternal()
        {
            //Attempt the save algorithm, rejecting the changes properly in the
            //event of an exception...
            try
            {
                //Save the wrapped BLL component...
                WrappedEntity.Save();
                // This runs before PostSave, so Saved subscribers see the key as it stood before
                // ReplaceKeys refreshed it from the saved entity.
                AcceptChanges(BatchSequence.None);
            }
            catch (Exception ex)
            {
                //Unraveling required, reject the changes so the translator will
                //provide access to the original key.
                RejectChanges();
                // The BLL exception is translated into a domain exception before it leaves the
                // domain layer.
                throw ExceptionTranslator.TranslateDomainException(this, ex);
            }
        }

        internal virtual void PostSave() 
        {
            //Update the keys to be those derived from the wrapped entity after it is saved...
            Key.ReplaceKeys(WrappedEntity.GetKeys());
        }

        /// <summary>
        /// Provides accesss to the underlying collection of SafeDelegates that 
        /// represent to the set of methods that subscribe to the SavedEventHandler event.
        /// </summary>
        protected event SavedEventHandler SavedInternal
        {
            add { m_savedEventHandler = SafeDelegate.CombineUnique(m_savedEventHandler, value); }
            remove { m_savedEventHandler = SafeDelegate.Remove(m_savedEventHandler, value); }
        }

        /// <summary>
        /// Informs subscribers that this component has been saved.
        /// </summary>
        protected virtual void OnSaved(BatchSequence sequence)
        {
            SafeDelegate eventHandler = m_savedEventHandler;
            if (null != eventHandler)
            {
                // Invoke methods safely...
                eventHandler.InvokeSafe(new object[] { this, new SavedEventArgs(IsAdded, this, sequence) });
            }
        }

        /// <summary>
        /// To be invoked based on a Save() or Delete() action occurring, accepts the changes that have taken place
        /// and persisted to the database. 
        /// For domain objects containing other objects, this API is intended to invoke AcceptChanges() on any child 
        /// objects.  
        /// </summary>
        /// <param name="sequence">The sequence or "batch number" that identifies this call to AcceptChanges() as being part of the
        /// specified save or delete operation.</param>
        protected internal virtual void AcceptChanges(BatchSequence sequence)
        {
            //Invoke internal event handling, before and instead of possibly invoking the real Save event logic...
            if (IsDeleted)
            {
                //Notify subscribers we've been deleted...
                OnDeleted(Key, sequence);
            }
            else
            {
                //Notify subscribers this object has been saved...
                OnSaved(sequence);
            }
        }

        /// <summary>
        /// To be invoked based on a failed (rolled-back) Save() or Delete() action occurring, to
        /// reject the changes that have taken place in an attempt to persist to the database. 
        /// For domain objects containing other objects, this API is intended to invoke RejectChanges() on any child 
        /// objects.  
        /// </summary>
        protected internal virtual void RejectChanges()
        {
        }

        /// <summary>
        /// Template method.  This method provides the breakdown of events that take place when a domain component is 
        /// deleted from a data store, including validating the Context, invoking user implementation actions during 
        /// the delete process, invoking any actual deleting internal actions (and their pre/post processing), and finally
        /// invoking any post-Delete actions to complete the pipeline.
        /// </summary>
        protected virtual void DeleteTemplateMethod()
        {
            // Pre-delete processing...
            PreDelete();

            // Delete entity...
            DeleteInternal();

            // Post-delete processing...
            PostDelete();
        }

        /// <summary>
        /// Validates the Context associated with the domain component before invoking the pipeline of 
        /// deleting actions. Potentially throws a ContextUnavailableException if the Context is not in 
        /// a valid state.
        /// </summary>
        protected internal virtual void PreDelete()
        {
            //Validate the context is connected...
            ValidateContext();

            //Validate the operation, respecting the read-only semantics of the entity...
            VerifyOperation();
        }

        /// <summary>
        /// Delete an entity in the back-end data source.
        /// </summary>
        protected internal virtual void DeleteInternal()
        {
            //Attempt the delete algorithm, rejecting the changes properly in the
            //event of an exception...
            try
            {
                //..."Delete" the wrapped BLL component...
                WrappedEntity.Delete();
                // IsDeleted on the wrapped entity decides whether AcceptChanges raises Deleted or
                // Saved.
                AcceptChanges(BatchSequence.None);
            }
            catch
            {
                //Unraveling required, reject the changes so the translator will
                //provide access to the original key.
                RejectChanges();
                // Unlike SaveInternal, delete failures are rethrown untranslated.
                throw;
            }
        }

        /// <summary>
        /// Template implementation empty for use in overridden methods...
        /// </summary>
        protected internal virtual void PostDelete()
        {
        }

        /// <summary>
        /// Provides accesss to the underlying collection of SafeDelegates that 
        /// represent to the set of methods that subscribe to the DeletedEventHandler event.
        /// </summary>
        protected event DeletedEventHandler DeletedInternal
        {
            add { m_deletedEventHandler = SafeDelegate.CombineUnique(m_deletedEventHandler, value); }
            remove { m_deletedEventHandler = SafeDelegate.Remove(m_deletedEventHandler, value); }
        }

        /// <summary>
        /// Informs subscribers that this component is being deleted.
        /// </summary>
        protected virtual void OnDeleted(EntityReference key, BatchSequence sequence)
        {
            SafeDelegate eventHandler = m_deletedEventHandler;
            if (null != eventHandler)
            {
                //Obtain the info for the derived object instance...
                Type derivedType = this.GetType();

                //Invoke methods safely...
                eventHandler.InvokeSafe(new object[] { this, new DeletedEventArgs(key, derivedType.Name, derivedType.FullName, sequence) });
            }
        }

        /// <summary>
        /// Provides accesss to the underlying collection of SafeDelegates that 
        /// represent to the set of methods that subscribe to the MarkAsDeletedEventHandler event.
        /// </summary>
        public event EventHandler MarkedForDeletion
        {
            add { m_markAsDeletedEventHandler = SafeDelegate.CombineUnique(m_markAsDeletedEventHandler, value); }
            remove { m_markAsDeletedEventHandler = SafeDelegate.Remove(m_markAsDeletedEventHandler, value); }
        }

        /// <summary>
        /// Informs subscribers that this component is being marked as deleted.
        /// </summary>
        protected virtual void OnMarkedForDeletion()
        {
            SafeDelegate eventHandler = m_markAsDeletedEventHandler;
            if (null != eventHandler)
            {
                //Obtain the info for the derived object instance...
                Type derivedType = this.GetType();

                //Invoke methods safely...
                eventHandler.InvokeSafe(new object[] { this, EventArgs.Empty });
            }
        }

        /// <summary>
        /// Mark an entity for deletion.
        /// </summary>
        public virtual void MarkForDeletion()
        {
            //Update IsDeleted flag on the wrapped entity first...
            WrappedEntity.MarkAsDeleted();

            //Let any handlers know that we're gonna be deleted...
            OnMarkedForDeletion();
        }

        /// <summary>
        /// Records the parent of this domain entity and the parent's property that holds it.
        /// </summary>
        /// <param name="parent">The parent domain entity.</param>
        /// <param name="parentPropertyName">The name of the parent's property.</param>
        internal virtual void SetParentInfo(BaseDomainEntity parent, string parentPropertyName)
        {
            // The parent property name is stored alongside the parent, for the parent's use.
            m_parent = parent;
            m_parentPropertyName = parentPropertyName;
        }

        /// <summary>
        /// Reports whether the specified problem list holds no errors.
        /// </summary>
        /// <param name="problemList">The list of validation problems.</param>
        /// <returns>True if no errors were recorded.</returns>
        protected virtual bool ValidateHelper(ValidationProblemList problemList)
        {
            // Throws on a null list instead of reporting success.
            Helpers.CheckForNullReference(problemList, "problemList");
            return problemList.HadNoErrors;
        }
        #endregion

        #region Properties managing HasChanges...

        /// <summary>
        /// This property returns a value indicating whether the domain entity has been added.
        /// </summary>
        public virtual bool IsAdded
        {
            // The added and deleted state always comes from the wrapped entity; this class keeps
            // no state of its own for it.
            get { return WrappedEntity.IsAdded; }
        }

        /// <summary>
        /// This property returns a value indicating whether the entity has been deleted.
        /// </summary>
        public virtual bool IsDeleted
        {
            get { return WrappedEntity.IsDeleted; }
        }
        #endregion

        #region Helper methods...

        /// <summary>
        /// Convenience method to allow translation between a domain object's property into the desired BLL property.
        /// </summary>
        /// <param name="propertyPath">The domain object's property.</param>
        /// <returns>The mapped (to BLL-ese) property name.</returns>
        internal static string MapBaseDomainEntityPropertyPath(string propertyPath)
        {
            string mappedName = string.Empty;
            string pn = GetPropertyNameFromPropertyPath(propertyPath);

			switch ( pn ) 
			{
                case "Revision":
                    mappedName = "Revision";
                    break;

                default:
                    // Every name the caller did not map ends here, so unknown properties fail with
                    // an ArgumentException instead of passing through.
                    throw new ArgumentException(string.Format("Filtering or Sorting is not supported on the specified property path '{0}'", propertyPath), "propertyPath");
			}

            return mappedName;
        }

        /// <summary>
        /// Convenience method to provide casting/conversion of an object used while building FilterExpressions.
        /// </summary>
        /// <param name="propertyPath">The domain object's property.</param>
        /// <param name="value">The object that needs casting/conversion.</param>
        /// <returns>The transformed BLL-compatible value.</returns>
        internal static object TransformBaseDomainEntityPropertyValue(string propertyPath, object value)
        {
			object transformedValue = value;
			string pn = GetPropertyNameFromPropertyPath(propertyPath);
			
			// Only Revision is transformed here; any other property value passes through
			// unchanged.
			if ( pn == "Revision" ) 
            {
                if ( value is IntRevision )
                {
                    // A Revision is reduced to its revision number, the form the business layer
                    // filters on.
                    transformedValue = ((IntRevision)value).RevisionNumber;
                }
                else
                {
                    throw new ArgumentException(string.Format("Invalid filter construct: use Revision instances when filtering on Revision property '{0}'", propertyPath));
                }
			}
            return transformedValue;
        }

        /// <summary>
        /// Convenience method that "fixes up" the incoming filter so it can be consumed by the BLL/DAL.
        /// </summary>
        /// <param name="propExpr">The filter.</param>
        /// <param name="propertyPath">The domain object's property.</param>
        /// <returns>The passed-in filter with any necessary "fixes" applied.</returns>
        internal static SBDC.FilterExpression TranslateBaseDomainEntityPropertyFilterExpression(SBDC.PropertyFilterExpression propExpr, string propertyPath)
        {
            // Reached only by properties the derived class did not handle, so any such property
            // fails with an ArgumentException.
            throw new ArgumentException("Unrecognized property path specified", "propertyPath");
        }

        /// <summary>
        /// Convenience method that provides "fixup" of the sorter so it can be consumed by the BLL/DAL.
        /// </summary>
        /// <param name="domainPropertyPath">The domain object's property.</param>
        /// <param name="bllPropertyPath">The translated BLL property path for this propert.</param>
        /// <param name="isAscending">The ascending (or descending) sort.</param>
        /// <returns>The SortExpression with any necessary "fixes" applied.</returns>
        internal static SBDC.SortExpression TranslateBaseDomainEntitySorter(string domainPropertyPath, string bllPropertyPath, bool isAscending)
        {
            // Reached only by properties the derived class did not handle, so sorting on any such
            // property throws.
            throw new ArgumentException("Unrecognized property path specified", "propertyPath");
        }
        
        /// <summary>
        /// A convenience method to decipher a "level one" deep property name...
        /// </summary>
        /// <param name="propertyPath">The full property name to parse the "level one" qualifier from.</param>
        /// <returns>The parsed out "level one" property name.</returns>
        protected static string GetPropertyNameFromPropertyPath(string propertyPath)
        {
            /* A full property path can be specified in any of the following ways...
             *      Name of property (only) = propertyPath
             *      Deep Child Object = {ChildPropertyName}.{ChildPropertyName}.{PropertyName}
             *      Immediate Child Object = {ChildPropertyName}.{PropertyName}
             * 
             * This method excepts the following propertyPath's:
             *      Name of property (only) = propertyPath
             * 
             * All others will throw an exception...
             */
            if (propertyPath.IndexOf('.') >= 0)
            {
                // The '.' character has been found, this is a complex pattern not currently handled...
                throw new ArgumentException(string.Format("The supplied property path '{0}' has too many levels.  Only a single level is supported.", propertyPath), "propertyPath");
            }
            else
            {
                // Only single-level paths pass; any '.' throws, so "Parent.Revision" is rejected
                // here before any mapping is tried.
                return propertyPath;
            }
        }

        /// <summary>
        /// Validate that current operation is allowed. This method throws an exception in case of unauthorized usage.
        /// </summary>
        protected void VerifyOperation()
        {
            //punt to the read-only check, since we're possibly going to change data...
            if (!IsUpdateAllowed)
            {
                // Thrown by PreSave and PreDelete before any data store call is made.
                throw new ReadOnlyEntityException("This entity is read-only.");
            }
        }
		
        internal static bool DoesBaseDomainEntityPropertyExist(string propertyName)
        {
        	// This is checked against the values, not the keys, so "Key" counts as existing even
        	// though its map entry is keyed "NOMAPPING_Key".
        	return s_propertyToWrappedPropertyList.ContainsValue(propertyName);
        }

        /// <summary>
        /// Returns the corresponding framework domain object's property name for the specified
        /// business object (BLL Zenvato object) property.
        /// </summary>
        /// <param name="wrappedPropertyName">The business layer's property for the mapping entity.</param>
        /// <returns>The equivalent framework domain object's property name.</returns>
        internal override string GetPropertyFromWrappedProperty(string wrappedPropertyName)
        {
            string propertyName = string.Empty;
            // Names not found here fall through to the base class mapping.
            if (!s_propertyToWrappedPropertyList.TryGetValue(wrappedPropertyName, out propertyName))
            {
                propertyName = base.GetPropertyFromWrappedProperty(wrappedPropertyName);
            }

            return propertyName;
        }

        /// <summary>
        /// Keyed by the wrapped (BLL) property name, with the domain name as the value. The
        /// "NOMAPPING_Key" entry lets "Key" be recognized by value lookups without any wrapped
        /// property name mapping to it.
        /// </summary>
        private static Dictionary<string, string> s_propertyToWrappedPropertyList = new Dictionary<string, string>() 
        { 
            { "IsAdded", "IsAdded" },
            { "IsDeleted", "IsDeleted" },
            { "NOMAPPING_Key", "Key" }
        };
        #endregion
    }
    #endregion

    /// <summary>
    /// Collection of logonsessions
    /// </summary>
    public class LogonSessionList : List<LogonSession>
    {
        public LogonSessionList(CompanyContext owningContext)
        {
            //Retrieve available logon sessions...
            BLLTypes.Collections.LogonSessionList pLogonSessionList = new BLLTypes.Collections.LogonSessionList();
            // Loads every stored session in one call; an empty store gives an empty list.
            pLogonSessionList.LoadAll();

            //and populate the collection...
            foreach (BLLTypes.LogonSession objLogonSession in pLogonSessionList)
            {
                // Each session is created again through the company's factory from its SessionId,
                // so each list entry wraps a different object from the BLL one just loaded.
                LogonSession logonSession = owningContext.Factories.LogonSessionFactory.Create(new KeyInfo<Guid>(objLogonSession.SessionId));
                Add(logonSession);
            }
        }
    }

    /// <summary>
    /// The EntityReference acts as an equivalent to the System.NullableType<T>, and in fact
    /// defines an implicit conversion from EntityReference to EntityReference{ENTITY_TYPE}
    /// in the non-empty instance case.  It should be basically invisible to 99% of developers using
    /// it, who won't really need to worry about using the mostly-empty base class.
    /// </summary>
    public abstract class EntityReference
        : IEquatable<EntityReference>
    {
        /// <summary>
        /// Dictionary for efficient lookup of a method info used to dynamically create 
        /// "specialized" EntityReferences.
        /// </summary>
        protected static Dictionary<Type, MethodInfo> TranslateMethodCache = new Dictionary<Type, MethodInfo>();

        /// <summary>
        /// Keyed by a type pair, unlike TranslateMethodCache, which is keyed by a single type.
        /// </summary>
        protected static Dictionary<KeyValuePair<Type, Type>, MethodInfo> SpecializedTranslateCache = new Dictionary<KeyValuePair<Type, Type>, MethodInfo>();

        /// <summary>
        /// Returns the entity type T for which the particular EntityReference<T> type is specialized.
        /// </summary>
        public abstract Type SpecializedType { get; }

        /// <summary>
        /// Returns whether or not this reference is empty.
        /// </summary>
        public abstract bool IsEmpty { get; }

        /// <summary>
        /// Returns the guid of the "key" the reference points to.
        /// </summary>
        public abstract Guid Guid { get; }

        /// <summary>
        /// Loads the entity for this reference from the specified company.
        /// </summary>
        /// <param name="fromCompany">The company context from which to load the entity.</param>
        /// <returns>If IsEmpty == true, then this method throws an InvalidOperationException, 
        /// otherwise an entity of type T for which ENTITY_TYPE is specialized loaded from the
        /// specified CompanyContext is returned.</returns>
        protected abstract BaseDomainEntity LoadEntity(CompanyContext fromCompany);

        /// <summary>
        /// Retrieves the "generic" KeyInfoBase type.  All specialized keys implement this
        /// type through the GetKeys() method.  This allows generic treatment of a generically-derived
        /// destination from a BaseDomainEntity instance.
        /// </summary>
        internal abstract KeyInfoBase AnyKey { get; }

        /// <summary>
        /// Returns the specific key in use.  The first key in a given collection might be a specific key
        /// type already, and if so, the underlying KeyInfoBase instance is cast and returned.  The keys
        /// in the collection that don't match are simply updated using the new keys from the new load
        /// that took place after data is persisted.
        /// </summary>
        /// <typeparam name="KEY_INFO_T">This is the specific key desired.</typeparam>
        /// <returns></returns>
        internal abstract KEY_INFO_T GetKey<KEY_INFO_T>() where KEY_INFO_T : KeyInfoBase, new();

        /// <summary>
        /// Places the new keys in the first available position, if none, adds the keys.
        /// </summary>
        /// <param name="keyCollection">The newly passed-in keys.</param>
        internal abstract void ReplaceKeys(List<KeyInfoBase> keyCollection);

        /// <summary>
        /// Syntactic sugar...
        /// </summary>
        /// <param name="fromCompany">The CompanyContext from which to load the specified entity.</param>
        /// <returns>An instance of the specified entity.</returns>
        /// <exception cref="InvalidOperationException">Thrown if the entity being loaded is empty, 
        /// or fromCompany.IsClosed == true.</exception>
        public BaseDomainEntity Load(CompanyContext fromCompany)
        {
            return LoadEntity(fromCompany);
        }

        /// <summary>
        /// Creates an EntityReference containing a guid key.
        /// </summary>
        /// <typeparam name="ENTITY_TYPE"></typeparam>
        /// <param name="guidKey"></param>
        /// <returns></returns>
        public static EntityReference<ENTITY_TYPE> Create<ENTITY_TYPE>(Guid guidKey) where ENTITY_TYPE : BaseDomainEntity
        {
            // Always builds a single Guid key; the other Create overloads take prebuilt keys.
            return new EntityReference<ENTITY_TYPE>(new KeyInfo<Guid>(guidKey));
	    }

        /// <summary>
        /// Creates an EntityReference containing the specified key.
        /// </summary>
        /// <typeparam name="ENTITY_TYPE"></typeparam>
        /// <param name="key"></param>
        /// <returns></returns>
        internal static EntityReference<ENTITY_TYPE> Create<ENTITY_TYPE>(KeyInfoBase key) where ENTITY_TYPE : BaseDomainEntity
        {
            return new EntityReference<ENTITY_TYPE>(key);
        }

        /// <summary>
        /// Creates an EntityReference containing a collection of keys.
        /// </summary>
        /// <typeparam name="ENTITY_TYPE"></typeparam>
        /// <param name="keyCollection"></param>
        /// <returns></returns>
        internal static EntityReference<ENTITY_TYPE> Create<ENTITY_TYPE>(List<KeyInfoBase> keyCollection) where ENTITY_TYPE : BaseDomainEntity
        {
            return new EntityReference<ENTITY_TYPE>(keyCollection);
        }

        /// <summary>
        /// We don't define operator== and operator!=, consumer should use "Equals()" 
        /// on the somewhat-specialized EntityReference.  We simply check by keys.  UPDATE - 
        /// added check for subclassing relationships, since we specialize our EntityReferences, 
        /// we need to check them on the specialized keys, not the description of the 
        /// underlying persisted entity.
        /// </summary>
        /// <param name="compareTo"></param>
        /// <returns></returns>
        public bool Equals(EntityReference compareTo)
        {
            // Returns false rather than throwing, so a null argument is never equal.
            if (compareTo == null)
            {
                return false;
            }

            // Two references are equal when their guids match and one specialized type equals or
            // derives from the other, so a reference to a derived entity equals one to its base.
            // Unrelated types with the same guid are not equal.
            return Guid.Equals(compareTo.Guid)
                && (SpecializedType.Equals(compareTo.SpecializedType) 
                || SpecializedType.IsSubclassOf(compareTo.SpecializedType) 
                || compareTo.SpecializedType.IsSubclassOf(this.SpecializedType));
        }
    }
    #endregion
}
