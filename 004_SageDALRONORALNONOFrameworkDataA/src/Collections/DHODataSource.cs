using System;
using System.Collections;
using System.Data;
using System.Diagnostics;
using Sage.DALRONO.RALNONO.Framework.Common;
using Sage.DALRONO.RALNONO.Framework.Common.Collections;
using Sage.DALRONO.RALNONO.Framework.DataTypes;

namespace Sage.DALRONO.RALNONO.Framework.DataAccess.Collections
{
    /// <summary>
    /// Abstract DBO data source for binding entity object collections
    /// </summary>
    abstract public class DHODataSource : CollectionDataSource
    {
        private static ZenvatoLogFile S_Log;

        #region Abstract Properties
        /// <summary>
        /// Return the underlying DLO
        /// </summary>
        protected abstract EntityDLO DLO
        {
            get;
        }
        #endregion

        #region Constructor
        protected DHODataSource(bool async):base(async)
        {}

        protected DHODataSource()
        {}

        #endregion

        #region Virtual Properties

        /// <summary>
        /// Indicates whether the current collection data source is loaded for a new parent object.
        /// </summary>
        public virtual bool        IsForNewParent
        {
            get { return false; }
        }

        /// <summary>
        /// Indicates whether the current collection data source is associated with
        /// a parent object
        /// </summary>
        public virtual bool        HasAParent
        {
            get { return false; }
        }

        #endregion

        #region Internal/Private Properties

        private ZenvatoLogFile    Log                 { [DebuggerStepThrough] get { return ClassLogger; } }

        static private ZenvatoLogFile    ClassLogger
        {
            get
            {
                if ( S_Log == null )
                {
                    S_Log = new ZenvatoLogFile( typeof( DHODataSource ) );
                }
                return S_Log;
            }
        }
        #endregion

        #region ICollectionDataSource Methods
        /// <summary>
        /// Gets a range of items from a collection of keys
        /// </summary>
        /// <param name="keys">Collection of keys to fill</param>
        /// <returns>Collection of Entities</returns>
        public override IEnumerable GetDataRange( ICollection keys )
        {
            try
            {
                // Each call opens the connection and always releases it in finally, so no
                // connection outlives a single fetch.
                Operation.Open();
                // The result is returned before the finally block runs, so the loaded objects must
                // not need an open connection later.
                return DLO.LoadRange( keys, Operation );
            }
            finally
            {
                ReleaseOperation( );
            }
        }

        /// <summary>
        /// Gets all of the items in this collection
        /// </summary>
        /// <param name="filter">Sort order of the collection of entities</param>
        /// <returns>Collection of Entities</returns>
        public override IEnumerable GetAllData( EntitySortOrder filter )
        {
            try
            {
                Operation.Open();
                return DLO.LoadAll( filter, Operation );
            }
            finally
            {
                ReleaseOperation( );
            }
        }

        /// <summary>
        /// Retrieves the key of the specified entity
        /// </summary>
        /// <param name="data">Entity</param>
        /// <returns>Key of the entity</returns>
        public override object GetKey( object data )
        {
            // A direct cast, so a non-EntityDHO item throws InvalidCastException instead of giving
            // back null.
            EntityDHO dho = (EntityDHO) data;
            return dho.Key;
        }

        /// <summary>
        /// Retrieves the revision for the specified entity
        /// </summary>
        /// <param name="data">Entity</param>
        /// <returns>The revision of the entity</returns>
        public override Revision GetRevision( object data )
        {
            EntityDHO dho = (EntityDHO) data;
            return dho.Revision;
        }
        #endregion

        /// <summary>
        /// A hook for the DAB to modify the where clause when selecting
        /// Used like AddWhereClause, but called at the very end
        /// </summary>
        /// <param name="cmd"></param>
        /// <param name="builder"></param>
        virtual public void AppendToWhereClause( IDbCommand cmd, System.Text.StringBuilder builder, bool isFirstClause )
        {
            // do nothing - derived classes override
        }
        /// <summary>
        /// Builds the select command that is used to load the keys.
        /// The command is not customized by CRUD, so we need a DAB method.
        /// </summary>
        /// <param name="command">Command to add the SQL to</param>
        /// <param name="filter">The sort order for the</param>
        /// <param name="extraColumns">Any extra columns to append after the key column names (use an empty string for none)</param>
        virtual public void BuildSelectKeysCommand(IDbCommand command, EntityFilter filter, string extraColumns)
        {
            // A null or empty extraColumns adds nothing; otherwise the text is prefixed with ", "
            // to follow the key columns.
            string extra = string.Empty;
            if (extraColumns != null && extraColumns.Length > 0)
                extra = ", " + extraColumns;
            
            // Build the WHERE clause
            System.Text.StringBuilder builder = new System.Text.StringBuilder();
            // Comparing the length before and after tells the hook whether any WHERE condition
            // exists, so it knows whether to add a joining AND.
            int lengthBeforeBuilding = builder.Length;
            // The filter is cast to EntitySortOrder, so passing a filter of any other type throws.
            DLO.AppendWhereClause(command, builder, (EntitySortOrder)filter, null, false, true);
            AppendToWhereClause( command, builder, (builder.Length == lengthBeforeBuilding) );

            // Build the ORDER BY clause
            System.Text.StringBuilder sbOrder = new System.Text.StringBuilder();
            lengthBeforeBuilding = sbOrder.Length;
            DLO.AppendOrderByClause(command, sbOrder, filter, null, false, true);

            command.CommandType = CommandType.Text;
            // A limit of -1 is passed, so the key query is built without a row limit.
            command.CommandText = EntityDLO.BuildSelectString(DLO.TableName, DLO.PrimaryKeyColumnNames + " " + extra, builder.ToString(), sbOrder.ToString(), -1);
        }

        /// <summary>
        /// Get the PDO from the specified key object
        /// </summary>
        /// <param name="keys">IList to add loaded keys to</param>
        /// <param name="filter">EntityFilter for the specified key object</param>
        public override void LoadKeys( IList keys, EntityFilter filter )
        {
            // A new parent has no saved children, so the database is not queried and keys stays
            // unchanged.
            if ( HasAParent && IsForNewParent )
                return;

            using ( IDbCommand command = Operation.CreateCommand() )
            {
                this.BuildSelectKeysCommand(command, filter, "");

                // The command and its parameters are logged before executing, so the SQL is traced
                // even if the query fails.
                Log.DebugFormat( LogFile.LogCategory.Data, "DHODataSource.LoadKeys is using query {0}", Helpers.DumpCommandAndParameters(command) );

                try
                {
                    Operation.Open();
                    using ( IDataReader reader = command.ExecuteReader() )
                    {
                        while ( reader.Read() )
                        {
                            keys.Add( DLO.GetKeyFromReader( reader ) );
                        }
                    }
                }
                finally
                {
                    ReleaseOperation( );
                }
            }
        }

        /// <summary>
        /// Returns the count of keys that meet the given criteria.
        /// </summary>
        /// <param name="filter">EntityFilter to use to limit the selection</param>
        /// <returns>The count of keys.</returns>
        public override int CountKeys( EntityFilter filter )
        {
            int retVal = 0;

            // Create a string buffer to store the Where clause
            System.Text.StringBuilder builder = new System.Text.StringBuilder();
            int lengthBeforeBuilding = builder.Length;

            using( IDbCommand command = Operation.CreateCommand() )
            {
                DLO.AppendWhereClause( command, builder, filter, null, false, true );
                AppendToWhereClause( command, builder, (builder.Length == lengthBeforeBuilding) );

                // The pattern comes from the active dialect's strings, so spacing such as COUNT
                // (*) follows that dialect.
                string sqlPattern = EntityDLO.SqlStringManager.GetString( "SelectCount" ); 
                System.Text.StringBuilder sbSql = new System.Text.StringBuilder();
                sbSql.AppendFormat( sqlPattern, DLO.TableName );
                
                // WHERE is appended only when some condition was built; an empty filter counts the
                // whole table.
                if ( builder.Length != 0 )
                    sbSql.AppendFormat( " {0} {1}", EntityDLO.SqlStringManager.GetString( "Where" ), builder.ToString() );
                
                command.CommandText = sbSql.ToString();
                command.CommandType = CommandType.Text;

                try
                {
                    Operation.Open();
                    // Convert.ToInt32 handles providers that return the count as a long or decimal
                    // instead of an int.
                    retVal = Convert.ToInt32( command.ExecuteScalar() );
                }
                finally
                {
                    ReleaseOperation();
                }
            }

            return retVal;
        }

        /// <summary>
        /// Loads the keys and revisions for this collection from the
        /// specified key object and sort order
        /// </summary>
        /// <param name="filter">EntityFilter</param>
        /// <returns>Keys and Revisions KeyValuePairList</returns>
        public override KeyValuePairList LoadKeysAndRevisions(EntityFilter filter)
        {
            var list = new KeyValuePairList();
            // Returns an empty list, not null, for a new parent so callers can iterate it safely.
            if ( HasAParent && IsForNewParent )
                return list;

            using ( IDbCommand command = Operation.CreateCommand() )
            {
                // The revision columns follow the key columns, so the revision starts at the index
                // equal to the key's column count.
                this.BuildSelectKeysCommand(command, filter, DLO.RevisionColumnNames);

                try
                {
                    Operation.Open();
                    using ( IDataReader reader = command.ExecuteReader() )
                    {
                        while ( reader.Read() )
                        {
                            KeyInfoBase key = DLO.GetKeyFromReader( reader );

                            Revision rev = null;
                            // When the reader holds only the key columns the revision is null, so
                            // consumers must accept null revisions.
                            if (reader.FieldCount <= key.NumberOfColumnsInKey)
                                rev = null;
                            else
                                rev = DLO.GetRevisionFromReader(reader, key.NumberOfColumnsInKey);


                            list.Add( new KeyValuePair(key, rev) );
                        }
                    }
                }
                finally
                {
                    ReleaseOperation( );
                }
            }
            return list;
        }

        #region Properties

        /// <summary>
        /// Gets the DbOperation associated with the DhoDataSource.  The
        /// DbOperation handles establishing a connection to the database.  Any
        /// operation performed outside of the DhoDataSource should reuse the
        /// DbOperation object provided by the DhoDataSource viat this property.
        /// </summary>
        protected override DbOperationContext Operation
        {
            get
            {
                if ( m_operation == null )
                {
                    // Built on first use after each release; ReleaseOperation nulls the field, so
                    // every call gets a fresh context.
                    m_operation = DLO.GetDbOperationContext( false );
                }
                return m_operation;
            }
        }

        #endregion
    }
}
