using System;
using System.Collections.Generic;
using System.Data;
using Sage.DALRONO.RALNONO.Framework.Common;

namespace Sage.DALRONO.RALNONO.Framework.DataAccess
{
    /// <summary>
    /// This is the base class to a DataLayer Object that loads TransientDHOs
    /// </summary>
    public abstract class TransientDLO
    {
        #region Static Properties

        /// <summary>
        /// The Logger for this class
        /// </summary>
        static protected ZenvatoLogFile ClassLogger
        {
            // Lazily created without locking; two threads can each build a logger, and the last
            // assignment wins.
            get {
                if (S_Log == null)
                {
                    S_Log = new ZenvatoLogFile(typeof(TransientDLO)); 
                }
                return S_Log;
            }
        }
        private static ZenvatoLogFile S_Log;

        #endregion
        #region Properties
        /// <summary>
        /// The ZenvatoLogFile for this object.
        /// All derived DLOs (Entity or Transient) must override this method
        /// so they have the right logfile to use
        /// </summary>
        protected virtual ZenvatoLogFile Log
        {
          get { return ClassLogger; }
        }
        #endregion

        #region Protected Methods

        /// <summary>
        /// This is the method that must be implemented by the derived class
        /// It will handle any domain specific loading procedures.
        /// </summary>
        /// <param name="record">The IDataRecord from the DataReader to load from</param>
        /// <param name="dho">The skeleton TransientDHO to fill out</param>
        /// <returns>The now completed object</returns>
        protected abstract void FillDHOFromReader( IDataRecord record,  TransientDHO dho );

        /// <summary>
        /// Creates a new, empty DHO of the proper type.
        /// This is used by the LoadRangeInternal method.
        /// </summary>
        /// <returns>The newly created DHO</returns>
        protected abstract TransientDHO CreateDHO();

        /// <summary>
        /// Loads a range of TransientDHOs into a collection of TransientDHOs. 
        /// These TransientDHOs will not be bound to the database or expose Save semantics.
        /// </summary>
        /// <param name="query">The query to perform that returns the range of TransientDHOs.</param>
        /// <param name="dbOperation">The DbOperationContext containing the RDBMS connection.</param>
        /// <returns>List of TransientDHOs containing on the specified criteria</returns>
        protected virtual List<TransientDHO> LoadRange( string query, DbOperationContext dbOperation )
        {
            // The command built here is disposed by the overload it is passed to.
            IDbCommand command = dbOperation.CreateCommand( query );

            return LoadRange( command, dbOperation );
        }
        /// <summary>
        /// Loads a range of TransientDHOs into a collection of BTransientDHOs.
        /// These TransientDHOs will not be bound to the database or expose Save semantics.
        /// </summary>
        /// <param name="command">Fully populated query command that will return the correct range of TransientDHOs</param>
        /// <param name="dbOperation">The DbOperationContext containing the open RDBMS connection.</param>
        /// <returns>A list of TransientDHOs that match the specified range</returns>
        protected virtual List<TransientDHO> LoadRange(IDbCommand command, DbOperationContext dbOperation)
        {
            Log.DebugFormat( LogFile.LogCategory.DataAccess, "Loading range of transient DHOs via {0}", GetType().Name );

            List<TransientDHO> retList = null;
            // We are going to ignore the translated error messages and log just the information.
            // We want all exceptions to be propagated and we need the stack trace in order to debug SQL related issues.
            try
            {
                // No sort order is passed, so rows come back in whatever order the query itself
                // yields.
                retList = LoadRangeInternal( command, dbOperation, null );
            }
            catch( Exception ex )
            {
                Log.ErrorFormat( LogFile.LogCategory.DataAccess, "Exception caught while loading range of transient DHOs: {0}", ex );
                Exception translatedException = DbManager.Instance.TranslateDatabaseException( ex );

                // A bare throw keeps the original stack trace when translation gives back the same
                // exception; a different translated exception starts a new trace.
                if ( ex == translatedException )
                {
                    throw;
                }
                else
                {
                    throw translatedException;
                }
            }
            finally
            {
                if ( command != null )
                {
                    // The command is always disposed, even on failure, so callers must not reuse
                    // it after LoadRange returns.
                    command.Dispose();
                    command = null;
                }
            }
            return retList;
        }

        /// <summary>
        /// Load a range of TransientDHO objects.
        /// These TransientDHOs will not be bound to the database or expose Save semantics.
        /// </summary>
        /// <param name="command">IDbCommand that contains all SQL for the range to load from the database</param>
        /// <param name="dbOperation">The DbOperationContext containing the open RDBMS connection.</param>
        /// <param name="order">EntitySortOrder by which the range is to be sorted</param>
        /// <returns>ArrayList of transient objects</returns>
        protected virtual List<TransientDHO> LoadRangeInternal( IDbCommand command, DbOperationContext dbOperation, EntityFilter order )
        {
            // Throws instead of opening the connection itself; the caller owns opening and closing
            // the context.
            if ( !dbOperation.IsOpen )
            {
                Log.Error( LogFile.LogCategory.DataAccess, "Connection is not open" );
                throw new System.InvalidOperationException( "The connection must already be open" );
            }

            // No matching rows gives an empty list, never null.
            List<TransientDHO> tmpArray = new List<TransientDHO>( );

            // Use the data reader to iterate over the selection
            using( IDataReader reader = command.ExecuteReader( CommandBehavior.SingleResult ) )
            {
                // Create and load the DHO as many time as there are dat  in the RecordSet
                while( reader.Read( ) )
                {
                    // A fresh DHO is created for every row so the objects in the list never share
                    // state.
                    TransientDHO loadDHO = CreateDHO( );

                    // This is an abstract method that must be implemented in the hierarchy
                    FillDHOFromReader( reader, loadDHO );

                    tmpArray.Add( loadDHO );
                }
            }
            return tmpArray;
        }
        #endregion
    }
}
