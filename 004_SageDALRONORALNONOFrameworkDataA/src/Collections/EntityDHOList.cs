using System;
using System.Collections;
using System.Diagnostics;
using System.Collections.Generic;
using Sage.DALRONO.RALNONO.Framework.Common;
using Sage.DALRONO.RALNONO.Framework.Common.Collections;
using Sage.DALRONO.RALNONO.Framework.DataTypes;

namespace Sage.DALRONO.RALNONO.Framework.DataAccess.Collections
{
    /// <summary>
    /// Collection of EntityDHOs
    /// </summary>
    /// <remarks>
    /// For a complete description of how data binding works and the relationship between the classes that
    /// implement data binding, please see the reference card "Implementing the Observation Pattern in PDO
    /// Layer" under Documentation\ReferenceCards\
    /// </remarks>
    [Serializable]
    [BindableEntityListAttribute( typeof( EntityDHO ) )]
    [DebuggerDisplay( "EntityDHOList:Count={HasAnyDataBeenLoaded ? Count.ToString() : \"NA\"};LoadedValues={HasAnyDataBeenLoaded ? LoadedValues.Count: 0}" )]
    [DebuggerTypeProxy( typeof( EntityDHOListDebugView ) )]
    public class EntityDHOList : KeyedDataList, ICollectionDataSource, ICloneable
    {
        #region Constructor

        /// <summary>
        /// Create an EntityDHOList using the specified CollectionDataSource
        /// </summary>
        /// <param name="ds">CollectionDataSource</param>
        public EntityDHOList( CollectionDataSource ds ):base( ds )
        {
        }
        #endregion

        #region Indexed Property for List

        /// <summary>
        /// Get and Set an item at the specified index
        /// </summary>
        /// <param name="index">0-based index of the item to fetch or set</param>
        new public EntityDHO this[int index]
        {
            // Returns null instead of throwing when the stored item is not an EntityDHO.
            get { return ListInterface[index] as EntityDHO; }
            set { ListInterface[index] = value; }
        }

        /// <summary>
        /// Gets or sets whether to skip loading data directly from the
        /// database for binding collections
        /// </summary>
        /// <remarks>
        /// The intended purpose of this property is to instruct the
        /// EntityDHOList base class not to fetch its data directly from the database
        /// when the ICollectionDataSource methods are called on it.  The
        /// derived class will populate the EntityDHOList 'Data' property with the
        /// values it needs bound while this property is set.
        /// </remarks>
        public bool DoNotLoadFromDB
        {
            // Used by GetAllData to keep the list from going back to the database while it reads
            // Data.Values.
            get { return m_loadingDataDirectly; }
            set { m_loadingDataDirectly = value; }
        }

        #endregion

        #region List Methods

        /// <summary>
        /// Adds an item to the EntityDHOList and returns the 0-based index where the
        /// item resides in the EntityDHOList.
        /// </summary>
        /// <param name="value">EntityDHO value to insert</param>
        /// <returns>Index of the newly inserted value</returns>
        public int Add( EntityDHO value )
        {
            // Null is rejected up front so the list never holds a null entry.
            Helpers.CheckForNullReference( value, "value" );
            return ListInterface.Add( value );
        }

        /// <summary>
        /// Removes the specified item from the EntityDHOList and returns the 0-based index of where the
        /// item previously residied in the EntityDHOList.
        /// </summary>
        /// <param name="value">EntityDHO to remove</param>
        public void Remove( EntityDHO value )
        {
            Helpers.CheckForNullReference( value, "value" );
            ListInterface.Remove( value );
        }

        /// <summary>
        /// Returns the index of the specified value from the EntityDHOList
        /// </summary>
        /// <param name="value">EntityDHO to find the index of</param>
        /// <returns>Index of the specified value</returns>
        public int IndexOf( EntityDHO value )
        {
            Helpers.CheckForNullReference( value, "value" );
            return ListInterface.IndexOf( value );
        }

        /// <summary>
        /// Copies a range of values from the EntityDHOList, starting at the beginning, to the specified
        /// array, storing the data at the specified array index.
        /// </summary>
        /// <param name="array">EntityDHO array</param>
        /// <param name="index">0-based index of a valid position in the array</param>
        public virtual void CopyTo(EntityDHO[] array, Int32 index)
        {
            ListInterface.CopyTo( array, index );
        }

        /// <summary>
        /// Insert a EntityDHO into the list at the specified location, sliding
        /// other items down to make room for the inserted EntityDHO
        /// </summary>
        /// <param name="index">0-based index of where to insert EntityDHO</param>
        /// <param name="value">EntityDHO to insert</param>
        public void Insert(int index, EntityDHO value)
        {
            // Unlike Add, Insert does not check for null here.
            ListInterface.Insert( index, value );
        }

        #endregion

        #region ICollectionDataSource Implementation

        /// <summary>
        /// Get the EntityDHOs from the specified key object
        /// </summary>
        /// <param name="keys">IList to add loaded keys to</param>
        /// <param name="filter">KeyFilter for the specified key object</param>
        void ICollectionDataSource.LoadKeys( IList keys, EntityFilter filter )
        {
            // Serves keys from the data already held in memory, ignoring the filter; empty keys
            // are skipped.
            for (int i = 0; i < Data.Count; ++i)
            {
                KeyValuePair loop = Data[ i ];
                object key = loop.Key;
                if ( null != key )
                {
                    EntityDHO dho = loop.Value as EntityDHO;
                    // Entries not loaded yet, with a null value, are kept; only loaded DHOs marked
                    // deleted are left out.
                    if ( null == dho || false == dho.IsDeleted )
                        keys.Add( key );
                }
            }
        }

        /// <summary>
        /// Returns the count of keys that meet the given criteria.
        /// </summary>
        /// <param name="filter">EntityFilter to use to limit the selection</param>
        /// <returns>The count of keys.</returns>
        int ICollectionDataSource.CountKeys( EntityFilter filter )
        {
            // Counting always goes to the underlying data source, so it can disagree with
            // LoadKeys, which skips deleted and null-key entries.
            return m_dataSource.CountKeys( filter );
        }

        /// <summary>
        /// Loads the keys and revisions for this collection from the
        /// specified key object and sort order
        /// </summary>
        /// <param name="filter">EntityFilter</param>
        /// <returns>Keys and transient revisions KeyValuePairList</returns>
        KeyValuePairList ICollectionDataSource.LoadKeysAndRevisions(EntityFilter filter)
        {
            // This list never fetches keys with revisions, whatever SupportsAsyncFetch reports.
            throw new NotImplementedException("This data source does not support filters");
        }
        /// <summary>
        /// Retrieves the key of the specified entity
        /// </summary>
        /// <param name="data">EntityDHO</param>
        /// <returns>Key of the EntityDHO</returns>
        object ICollectionDataSource.GetKey( object data )
        {
            // Passing null or a non-EntityDHO makes dho null and throws NullReferenceException on
            // the next line.
            EntityDHO dho = data as EntityDHO;
            return dho.Key;
        }

        /// <summary>
        /// Retrieves the revision for the specified entity
        /// </summary>
        /// <param name="data">Entity</param>
        /// <returns>The revision of the entity</returns>
        Revision ICollectionDataSource.GetRevision(object data)
        {
            EntityDHO dho = data as EntityDHO;
            return dho.Revision;
        }

        /// <summary>
        /// Gets a range of items from a collection of keys
        /// </summary>
        /// <param name="keys">Collection of keys to fill</param>
        /// <returns>Collection of Entities</returns>
        IEnumerable ICollectionDataSource.GetDataRange(ICollection keys)
        {
            // The result keeps the order of keys; each item is read through the keyed list, so it
            // may trigger a load.
            object[] values = new object[keys.Count];
            int i = 0;
            foreach (KeyInfoBase hop in keys)
                values[i++] = KeyedDataListInterface.ReadItem(hop);
            return values;
        }

        /// <summary>
        /// Gets all of the items in this collection
        /// </summary>
        /// <param name="filter">Sort order of the collection of entities</param>
        /// <returns>Collection of Entities</returns>
        IEnumerable ICollectionDataSource.GetAllData( EntitySortOrder filter )
        {
            IEnumerable baseList = null;
            // Everything is loaded first; the flag then stops Data.Values from going back to the
            // database.
            LoadAll( filter );

            try
            {
                m_loadingDataDirectly = true;
                baseList = Data.Values;
            }
            finally
            {
                // Reset in finally so a failure never leaves the list stuck skipping database
                // loads.
                m_loadingDataDirectly = false;
            }

            return baseList;
        }

        /// <summary>
        /// Creates a new DHO instance and returns it (with its associated key)
        /// </summary>
        /// <param name="key">Key to use for the new DHO</param>
        /// <param name="newObject">The newly created DHO</param>
        void ICollectionDataSource.CreateNew( out object key, out object newObject )
        {
            m_dataSource.CreateNew( out key, out newObject );
        }

        /// <summary>
        /// indicates whether this data source will supports the LoadKeysAndRevisions call
        /// </summary>
        bool ICollectionDataSource.SupportsAsyncFetch
        {
            get { return m_dataSource.SupportsAsyncFetch; }
        }

        #endregion

        #region EntityDHO DataSource-Like Methods

        /// <summary>
        /// Determines whether a EntityDHO is in the EntityDHOList
        /// </summary>
        /// <param name="dho">EntityDHO to locate in the EntityDHOList</param>
        /// <returns>true if the dho is in the EntityDHOList; otherwise, false</returns>
        public bool Contains( EntityDHO dho )
        {
            return ListInterface.Contains( dho );
        }

        /// <summary>
        /// Accept all changes for this EntityDHOList
        /// </summary>
        /// <remarks>After being saved, all changes are accepted.</remarks>
        public virtual void AcceptChanges()
        {
            Log.Debug( LogFile.LogCategory.Logic, "EntityDHOList is Accepting Changes" );
            
            // Deleted items are collected first and removed afterwards, because removing during
            // the foreach would change LoadedValues while it is being enumerated.
            ArrayList deletedEntities = new ArrayList();

            // Only values already loaded are visited; entries never loaded keep their current
            // state.
            foreach ( EntityDHO dho in LoadedValues )
            {
                if ( dho.IsDeleted )
                {
                    Log.DebugFormat( LogFile.LogCategory.Logic, "EntityDHO with key of {0} is deleted", dho.Key );
                    deletedEntities.Add( dho );
                }
                else
                {
                    Log.DebugFormat( LogFile.LogCategory.Logic, "EntityDHO with key of {0} is accepted", dho.Key );
                    // Saved items become Unchanged so the next save writes nothing for them.
                    dho.IsUnchanged = true;
                }
            }

            foreach( EntityDHO dho in deletedEntities )
            {
                Remove( dho );
            }

            // Count is read after the removals, so it is the size of the remaining list, which can
            // include entries never loaded.
            Log.DebugFormat( LogFile.LogCategory.Logic, "Removed {0} items and marked {1} items Unchanged",
                deletedEntities.Count.ToString(), Count.ToString() );
        }

        #endregion

        #region ICloneable Implementation

        /// <summary>
        /// Clone the EntityDHOList
        /// </summary>
        /// <returns>Cloned copy of the collection</returns>
        public override object Clone()
        {
            // The data source is cloned as well so the copy does not share its DbOperationContext
            // with the original.
            EntityDHOList copy = new EntityDHOList( DataSource.Clone() as CollectionDataSource );
            copy.CopyFrom( this );
            return copy;
        }

        #endregion

        /// <summary>
        /// Override the equals to be a deep comparason
        /// </summary>
        /// <param name="obj">object to compare to</param>
        /// <returns>bool indicating whether values are the same</returns>
        public override bool Equals(object obj)
        {
            if ( null == obj )
                return false;
            if ( this.GetType() != obj.GetType() )
                return false;

            // The type check above makes this cast non-null.
            EntityDHOList otherList = obj as EntityDHOList;
            if ( this.Count != otherList.Count )
                return false;

            for ( int i = 0; i < this.Count; ++i )
            {
                // Items are compared position by position, so the same items in a different order
                // are not equal.
                if ( false == this.ListInterface[ i ].Equals(otherList.ListInterface[ i ] ) )
                    return false;
            }
            return true;
        }

        /// <summary>
        /// GetHashCode to make sure we don't get the warning when overriding Equals
        /// </summary>
        /// <returns>hash code</returns>
        public override int GetHashCode()
        {
            // The base hash is kept, so two lists that are Equal may still give different hash
            // codes.
            return base.GetHashCode();
        }

        /// <summary>
        /// DebuggerTypeProxy for EntityDHOList
        /// </summary>
        private class EntityDHOListDebugView
        {
            EntityDHOList   m_list;
            List<EntityDHO> m_data;

            /// <summary>
            /// Create a debug view of the EntityDHOList
            /// </summary>
            /// <param name="target">EntityDHOList to view</param>
            public EntityDHOListDebugView( EntityDHOList target )
            {
                m_list = target;
            }

            /// <summary>
            /// Returns the data of the EntityDHOList
            /// </summary>
            [ DebuggerBrowsable(DebuggerBrowsableState.RootHidden) ]
            public List<EntityDHO> Data
            {
                get
                {
                    // Built once per debug view; items loaded later are not shown until a new view
                    // is opened.
                    if ( m_data == null )
                    {
                        m_data = new List<EntityDHO>();

                        if ( m_list.HasAnyDataBeenLoaded )
                        {
                            foreach ( Object item in m_list.LoadedValues )
                            {
                                m_data.Add( item as EntityDHO );
                            }
                        }
                    }
                    return m_data;
                }
            }
        }
    }
}
