using System;
using System.Collections;
using System.Diagnostics;
using Sage.DALRONO.RALNONO.Framework.Common;
using Sage.DALRONO.RALNONO.Framework.Common.Collections;

namespace Sage.DALRONO.RALNONO.Framework.DataAccess.Collections
{
    /// <summary>
    /// Data source for binding entity object collections
    /// </summary>
    abstract public class CollectionDataSource : ICollectionDataSource, ICloneable
    {
        #region ICollectionDataSource Members

        /// <summary>
        /// Get the PDO from the specified key object
        /// </summary>
        /// <param name="keys">IList to add loaded keys to</param>
        /// <param name="filter">EntityFilter for the specified key object</param>
        public abstract void LoadKeys(IList keys, EntityFilter filter);

        /// <summary>
        /// Returns the count of keys that meet the given criteria.
        /// </summary>
        /// <param name="filter">EntityFilter to use to limit the selection</param>
        /// <returns>The count of keys.</returns>
        public abstract int        CountKeys( EntityFilter filter );

        /// <summary>
        /// Indicates whether this data source will supports the LoadKeysAndRevisions call
        /// </summary>
        public virtual bool        SupportsAsyncFetch
        {
            // False unless the bool constructor was called with true; subclasses that return true
            // should also override LoadKeysAndRevisions.
            [DebuggerStepThrough] get { return m_wantsAsyncFetch; }
        }

        /// <summary>
        /// Loads the keys and transient revision for this collection from the
        /// specified key object and sort order
        /// </summary>
        /// <param name="filter">EntityFilter</param>
        /// <returns>Keys and Revisions KeyValuePairList</returns>
        public virtual KeyValuePairList                 LoadKeysAndRevisions(EntityFilter filter)
        {
            // Default for sources that cannot fetch keys together with revisions; callers should
            // check SupportsAsyncFetch before calling.
            throw new NotImplementedException("This data source does not support filters");
        }

        /// <summary>
        /// Gets a range of items from a collection of keys
        /// </summary>
        /// <param name="keys">Collection of keys to fill</param>
        /// <returns>Collection of Entities</returns>
        public abstract IEnumerable GetDataRange(ICollection keys);

        /// <summary>
        /// Gets all of the items in this collection
        /// </summary>
        /// <param name="filter">Sort order of the collection of entities</param>
        /// <returns>Collection of Entities</returns>
        public abstract IEnumerable GetAllData(EntitySortOrder filter);

        /// <summary>
        /// Retrieves the key of the specified entity
        /// </summary>
        /// <param name="data">Entity</param>
        /// <returns>Key of the entity</returns>
        public abstract object      GetKey( object data );

        /// <summary>
        /// Creates a new DHO instance and returns it (with its associated key)
        /// </summary>
        /// <param name="key">Key to use for the new DHO</param>
        /// <param name="newObject">The newly created DHO</param>
        public virtual void         CreateNew( out object key, out object newObject )
        {
            // ItemType needs a public parameterless constructor, or CreateInstance throws.
            newObject = Activator.CreateInstance( ItemType );
            key = GetKey( newObject );
        }

        /// <summary>
        /// Retrieves the revision for the specified entity
        /// </summary>
        /// <param name="data">Entity</param>
        /// <returns>The revision of the entity</returns>
        public virtual Revision     GetRevision( object data )
        {
            // NullRevision.Value is returned so callers never get null from the base
            // implementation.
            return NullRevision.Value;
        }

        #endregion

        #region Public Methods
        /// <summary>
        /// Release the DbOperationContext
        /// But keep the DLO so if we go back to the DB it is still there
        /// </summary>
        public virtual void ReleaseOperation()
        {
            // Safe to call repeatedly; the field is cleared so the Operation getter in subclasses
            // builds a new context next time.
            if ( m_operation != null )
            {
                m_operation.Close();
                m_operation.Dispose();
                m_operation = null;
            }
        }

        #endregion

        #region Abstract Properties

        /// <summary>
        /// Gets the type of the data source item in the DataListCollection.
        /// </summary>
        abstract protected Type ItemType
        {
            get; 
        }

        /// <summary>
        /// Gets the DbOperation associated with the DhoDataSource.  The
        /// DbOperation handles establishing a connection to the database.  Any
        /// operation performed outside of the DhoDataSource should reuse the
        /// DbOperation object provided by the DhoDataSource viat this property.
        /// </summary>
        protected abstract DbOperationContext Operation { get; }

        #endregion
        #region Data Members

        /// <summary>
        /// The DhoDataSource's DbOperationContext
        /// </summary>
        protected DbOperationContext m_operation;
        protected bool m_wantsAsyncFetch;
        #endregion

        #region Constructor

        protected CollectionDataSource(bool async)
        {
            m_wantsAsyncFetch = async;
        }

        protected CollectionDataSource( )
        {}

        #endregion

        #region ICloneable Members

        /// <summary>
        /// Clones this CollectionDataSource
        /// </summary>
        /// <returns></returns>
        virtual public object Clone()
        {
            // Shallow copy; the clone shares m_operation with the source until one of them
            // releases it.
            return MemberwiseClone();
        }

        #endregion
    }
}
