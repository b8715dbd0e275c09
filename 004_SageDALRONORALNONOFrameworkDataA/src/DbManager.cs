/*
 * Abstract base for a database engine that hands out DbOperationContext objects, builds provider
 * parameters and data adapters, and formats identifiers, table and parameter names from strings in
 * EntityDLO.SqlStringManager. A derived manager registers itself as the process-wide instance
 * through SetSingleton. The static pool helpers and DbOperationContext reach it through Instance.
 * Each manager keeps a table of named ConnectionParameters sets. The set named "DEFAULT" doubles
 * as the default connection, which SetDefaultDatabase installs and the Default* properties read.
 * DefaultIsolationLevel is a static setting shared by every manager and context.
 */
using System;
using System.Collections;
using System.Data;
using System.Diagnostics;
using System.Text;
using Sage.DALRONO.RALNONO.Framework.Common;
using Sage.DALRONO.RALNONO.Framework.DataTypes;

namespace Sage.DALRONO.RALNONO.Framework.DataAccess
{
	/// <summary>
	/// Provides access to the database engine.  This class helps abstract the data store so that it can be changed
	/// without causing too many changes to the rest of the system.
	/// </summary>
	[Serializable]
	public abstract class DbManager
	{
		#region Constructors & Destructors
		
		protected DbManager()
		{
			// Starts with an empty parameter-set table, and no default connection exists until
			// SetDefaultDatabase runs.
			m_connectionData = new Hashtable();
		}

		#endregion

		#region Public Properties

		/// <summary>
		/// Returns null rather than throwing when no default is set, as do DefaultServer,
		/// DefaultUser and DefaultPassword. The protected DefaultConnectionString and
		/// DefaultConnectionParameters throw InvalidOperationException instead.
		/// </summary>
		public string DefaultDatabase
		{
			[DebuggerStepThrough]
			get
			{
				string retDatabase = null;
				if(m_defaultConnectionData != null)
				{
					retDatabase = m_defaultConnectionData.Database;
				}

				return retDatabase;
			}
		}

		public string DefaultServer
		{
			[DebuggerStepThrough]
			get
			{
				string retServer = null;
				if(m_defaultConnectionData != null)
				{
					retServer = m_defaultConnectionData.Server;
				}

				return retServer;
			}
		}

		public string DefaultUser
		{
			[DebuggerStepThrough]
			get
			{
				string retUser = null;
				if(m_defaultConnectionData != null)
				{
					retUser = m_defaultConnectionData.User;
				}
				return retUser;
			}
		}

		public string DefaultPassword
		{
			[DebuggerStepThrough]
			get
			{
				string retPassword = null;
				if(m_defaultConnectionData != null)
				{
					retPassword = m_defaultConnectionData.Password;
				}

				return retPassword;
			}
		}

		protected string DefaultConnectionString 
		{
			get 
			{
				if (m_defaultConnectionData == null)
				{
					throw new InvalidOperationException("You must call SetDefaultDatabase before trying to use the default connection.");
				}

				return m_defaultConnectionData.ConnectionString; 
			}
		}

		protected ConnectionParameters DefaultConnectionParameters
		{
			get
			{
				if (m_defaultConnectionData == null)
				{
					throw new InvalidOperationException("You must call SetDefaultDatabase before trying to use the default connection.");
				}

				return m_defaultConnectionData;
			}
		}
		#endregion

        #region Virtual Methods
        /// <summary>
        /// Limitations may be imposed by the database so a specific database manager should override this method if possible.
        /// </summary>
        /// <param name="identifier">Name of the identifier.</param>
        /// <returns></returns>
        public virtual string FormatIdentifier(string identifier)
		{
			// A null identifier is treated as empty, which yields just the quote pair.
			string retVal = identifier;
			if (retVal == null)
			{
				retVal = String.Empty;
			}

			string leftQuote = EntityDLO.SqlStringManager.GetString("IdentifierLeftQuote");
			// Only the leading quote is tested. Name becomes left quote + Name + right quote,
			// while input already starting with the left quote passes through unchanged, so
			// formatting twice does not double the quotes.
			if (!retVal.StartsWith(leftQuote))
			{
				string rightQuote = EntityDLO.SqlStringManager.GetString("IdentifierRightQuote");
				retVal = leftQuote + retVal + rightQuote;
			}

			return retVal;
		}
		public virtual string FormatTableName(string table)
		{
			// Unlike FormatIdentifier, table names are wrapped every time, with their own quote
			// strings, and null becomes an empty name.
			string retVal = table;
			if (retVal == null)
			{
				retVal = String.Empty;
			}

			return EntityDLO.SqlStringManager.GetString("TableLeftQuote") + retVal + EntityDLO.SqlStringManager.GetString("TableRightQuote");
		}

		public virtual string FormatParameter(string identifier)
		{
			string retVal = identifier;
			// For the SqlServer provider the identifier is dropped, so the call returns the bare
			// ParameterPrefix string. For other providers the result is the prefix followed by the
			// name, and null gives the prefix alone.
			if (retVal == null || EntityDLO.DatabaseProvider == EntityDLO.SupportedDatabases.SqlServer)
			{
				retVal = String.Empty;
			}

			return EntityDLO.SqlStringManager.GetString("ParameterPrefix") + retVal;
		}

		protected Hashtable ConnectionData
		{
			get
			{
				return m_connectionData;
			}
			set
			{
				m_connectionData = value;
			}
		}     
		
		
        /// <summary>
        /// Looks up a set cached by CacheConnectionParameterSet or SetDefaultDatabase and passes it
        /// to the abstract overload. An unknown name throws DatabaseException rather than returning
        /// null.
        /// </summary>
        public DbOperationContext GetOperationContext(bool openConnection, string parameterSetName)
        {
            DbOperationContext retVal = null;
            if(m_connectionData.ContainsKey(parameterSetName))
            {
                ConnectionParameters cp = (ConnectionParameters)m_connectionData[parameterSetName];
                retVal = GetOperationContext(openConnection, cp);
            }
            else
            {
                throw new DatabaseException(String.Format("Connection information is not available for {0}", parameterSetName));
            }

            return retVal;
        }


        public bool HasParameterSet(string parameterSetName)
		{
			return m_connectionData.ContainsKey(parameterSetName);
		}

		public virtual void CacheConnectionParameterSet(string parameterSetName, ConnectionParameters parameters)
		{
			// Adds a new set or replaces the one under the same name, so a name maps to the last
			// parameters given. The object is stored by reference, so later changes to it are seen
			// through the table.
			if(m_connectionData.ContainsKey(parameterSetName))
			{
				m_connectionData[parameterSetName] = parameters;
			}
			else
			{
				m_connectionData.Add(parameterSetName, parameters);
			}
		}

		public virtual void SetDefaultDatabase(ConnectionParameters parameters)
		{
			// The connection string is built before caching so the cached default carries it. The
			// base implementation does nothing and leaves ConnectionString as it was.
			BuildConnectionString(parameters);
			
			CacheConnectionParameterSet("DEFAULT", parameters);

			// Any earlier DEFAULT entry is replaced, and the default is read back from the table
			// so both refer to the same object.
			m_defaultConnectionData = (ConnectionParameters)m_connectionData["DEFAULT"];
		}
	
		public virtual bool SetExistingDefaultDatabase(bool setFromCache)
		{
			// Returns true when a cached DEFAULT entry is restored (setFromCache true, no current
			// default, non-null entry), or when setFromCache is false, which clears the default
			// but keeps the DEFAULT entry. With setFromCache true and a default already set,
			// nothing changes and it returns false.
			bool retVal = false;
			// if we are being asked to set the default from the internal parameter cache
			// (the hashtable)
			if(setFromCache && m_defaultConnectionData == null &&
				m_connectionData.ContainsKey("DEFAULT"))
			{
				m_defaultConnectionData = (ConnectionParameters) m_connectionData["DEFAULT"];
				if(m_defaultConnectionData != null)
				{
					retVal = true;
				}
			}
			else if(!setFromCache)
			{
				
				m_defaultConnectionData = null;
				retVal = true;
			}

			return retVal;
		}

		public virtual void ClearDefaultDatabase()
		{
			// Unlike SetExistingDefaultDatabase(false), this also removes the DEFAULT entry, so a
			// later SetExistingDefaultDatabase(true) has nothing to restore.
			m_defaultConnectionData = null;
			m_connectionData.Remove("DEFAULT");
		}

        #endregion


        #region Wrapper methods

        #region Dynamic SQL Construction

		public IDbDataParameter CreateParameter(string parameterName, object value, DbType type)
        {
            // Shorthand for an input parameter, and the derived manager supplies the
            // provider-specific object through the abstract overload.
            return CreateParameter(parameterName, value, type, ParameterDirection.Input);
        }
        #endregion

        #endregion

        #region Connection string building

        protected virtual string BuildConnectionString(string serverName, string databaseName,
            string userName, string password)
		{
			return "";
		}

		protected virtual void BuildConnectionString(ConnectionParameters parameters)
        {
        }

        #endregion

        #region Connection pooling

        public static void ClearAllPools()
        {
            // Both pool helpers act on the registered singleton, so SetSingleton must have run
            // first. The base hooks do nothing until a derived manager overrides them.
            DbManager.Instance.ClearAllPoolsInternal();
        }
		protected virtual void ClearAllPoolsInternal()
		{
		}

        public static void ClearPool(DbOperationContext dbContext)
        {
            DbManager.Instance.ClearPoolInternal(dbContext.Connection);
        }
	    protected virtual void ClearPoolInternal(IDbConnection connection)
	    {
	    }
        #endregion

        #region Singleton Usage, Abstractions And Methods
        /// <summary>
        /// Gets a reference to the database engine.
        /// </summary>
        public static DbManager Instance 
		{
			[DebuggerStepThrough]
			get 
			{
				return s_Instance;
			}
		}
	    protected static void SetSingleton(DbManager instance)
	    {
	        // Registers the manager that Instance, the pool helpers and DbOperationContext use. A
	        // later call replaces it, and ClearSingleton resets it to null.
	        s_Instance = instance;
	    }
	    public static void ClearSingleton()
	    {
	        s_Instance = null;
	    }
	    #endregion

		#region Abstract methods

		public abstract DbOperationContext GetOperationContext(bool openConnection);

		/// <summary>
		/// A context on a secondary connection: an open connection of its own beside the one a caller
		/// already holds. Every context here owns its connection, so a secondary one is always opened.
		/// </summary>
		public DbOperationContext GetOperationContext(bool openConnection = true, bool useSecondaryConnection = false)
		{
			// Either flag set yields an opened context, and only (false, false) asks for an
			// unopened one. A call with a single bool binds to the abstract overload, not this
			// one.
			return GetOperationContext(openConnection || useSecondaryConnection);
		}
		public abstract DbOperationContext GetOperationContext(bool openConnection,
															   ConnectionParameters parameters);
	    
		public abstract IDbDataAdapter CreateDataAdapter(IDbCommand selectCmd);

		public abstract void FillDataAdapter(IDbDataAdapter theAdatper, System.Data.DataSet theDataSet);
		
		public abstract Exception TranslateDatabaseException(Exception exp);

		public abstract IDbDataParameter CreateParameter();
		
		public abstract IDbDataParameter CreateParameter(string parameterName, object value,
										DbType type, ParameterDirection direction);

		public abstract IDbDataParameter CreateParameter(string parameterName, object value, DbType type, 
			ParameterDirection direction, int size);
		#endregion

        /// <summary>
        /// Gets or sets the default isolation level which transaction are started. See the IsolationLevel enumeration for what
        /// the different isolation levels mean.
        /// </summary>
        public static IsolationLevel DefaultIsolationLevel
        {
            [DebuggerStepThrough]
            get
            {
                return DbManager.s_DefaultIsolationLevel;
            }
            [DebuggerStepThrough]
            set
            {
                DbManager.s_DefaultIsolationLevel = value;
            }
        }

	    /// <summary>
	    /// Starts at ReadCommitted, and DbOperationContext uses it when a transaction is begun
	    /// without an explicit level.
	    /// </summary>
	    private static IsolationLevel s_DefaultIsolationLevel = IsolationLevel.ReadCommitted;

        protected static Sage.DALRONO.RALNONO.Framework.Common.ZenvatoLogFile MyLogger
        {
            get
            {
                // Created on first use and then shared by every manager.
                if(S_Log == null)
                {
                    S_Log = new ZenvatoLogFile(typeof(DbManager));
                }

                return S_Log;
            }
        }

		#region Framework instance
		/// <summary>
		/// The single instance of this type available to this application.
		/// </summary>
		private static DbManager s_Instance;
		private static ZenvatoLogFile S_Log;

		/// <summary>
		/// Information that is cached and reused on each log on.  <ID, ConnectionParameters>
		/// </summary>
		private Hashtable m_connectionData;

		/// <summary>
		/// Null until SetDefaultDatabase or SetExistingDefaultDatabase(true) assigns it. Once set,
		/// it is the same object as the DEFAULT table entry.
		/// </summary>
		private ConnectionParameters m_defaultConnectionData;
		#endregion
	}
}
