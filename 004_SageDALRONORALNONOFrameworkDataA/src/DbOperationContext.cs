/*
 * Wraps one ADO.NET connection with at most one transaction and serves callers as both
 * IDbConnection and IDbTransaction. Commands made here are bound to the current transaction, and
 * adapter creation and fills go to the DbManager singleton. A static counter shared by all
 * contexts rises when a context opens its connection or receives an already-open one, and falls
 * when Close shuts it. The close time is recorded too. Commit, Rollback and Close dispose and
 * clear the transaction so a new one can begin. Dispose closes first, then disposes the
 * connection.
 */
using System;
using System.Threading;
using System.Data;
using System.Data.SqlClient;
using Sage.DALRONO.RALNONO.Framework.Common;
using Sage.DALRONO.RALNONO.Framework.DataTypes;
using Sage.Collaboration.Common;

namespace Sage.DALRONO.RALNONO.Framework.DataAccess
{
	public sealed class DbOperationContext : IDisposable, IDbConnection, IDbTransaction
	{
		#region Constructors

		public DbOperationContext(IDbConnection connection)
		{
			m_connection = connection;

			// An already-open connection is counted here so the decrement in Close stays balanced.
			// A closed one is counted later by Open.
			if (m_connection != null && m_connection.State == ConnectionState.Open)
			{
				Interlocked.Increment(ref s_OpenConnectionCounter);
			}
		}
		#endregion
		
		#region Public Properties

		internal IDbConnection Connection
		{
			get { return m_connection; }
		}

		public bool IsOpen
		{
			get
			{
				// Unlike State, this tolerates a null connection, such as after Dispose, and
				// reports false.
				if (m_connection == null)
				{
					return false;
				}
				return m_connection.State == ConnectionState.Open;
			}
		}

		public bool IsInATransaction
		{
			get
			{
				return (m_transaction != null);
			}
		}

		public LastDbCommand LastCommand
		{
			get { return m_lastCommand; }
			// OK to set externally
			set { m_lastCommand = value; }
		}

		public static int OpenConnectionCount
		{
			get { return s_OpenConnectionCounter; }
		}

		public static DateTime TimeConnectionClosed
		{
			get { return s_TimeConnectionClosed; }
		}

		private ZenvatoLogFile Log
		{
			[System.Diagnostics.DebuggerStepThrough]
			get
			{
				return ClassLogger;
			}
		}

		private  static ZenvatoLogFile ClassLogger
		{
			get
			{
				if (S_Log == null)
				{
					S_Log = new ZenvatoLogFile(typeof(DbOperationContext));
				}

				return S_Log;
			}
		}
		#endregion

        public void Close()
		{
			// An uncommitted transaction is rolled back on close. A rollback failure is only
			// logged, so the transaction is still disposed and the connection still closed.
			if (m_transaction != null)
			{
				try
				{
					m_transaction.Rollback();
				}
				catch (Exception ex)
				{
					Log.Error(ZenvatoLogFile.LogCategory.OTHER, "Rollback failed while closing: " + ex.Message);
				}
				finally
				{
					m_transaction.Dispose();
					m_transaction = null;
				}
			}

			// Only an open connection is closed and uncounted, so calling Close twice does not
			// decrement the counter twice.
			if (m_connection != null && m_connection.State == ConnectionState.Open)
			{
				m_connection.Close();
				s_TimeConnectionClosed = DateTime.Now;
				Interlocked.Decrement(ref s_OpenConnectionCounter);
			}

			m_lastCommand = null;
		}

		public void BeginTransaction()
		{
			Log.Debug(ZenvatoLogFile.LogCategory.OTHER, "Starting transaction");
			// Goes through the explicit IDbConnection implementation, which opens the connection
			// if needed, rejects nesting and uses DbManager.DefaultIsolationLevel.
			m_transaction = ((IDbConnection)this).BeginTransaction();
		}

		public void BeginTransaction(IsolationLevel level)
		{
			Log.Debug(ZenvatoLogFile.LogCategory.OTHER, "Starting transaction");
			m_transaction = ((IDbConnection)this).BeginTransaction(level);
		}

		public void AssociateCommandWithCurrentTransaction(IDbCommand cmd)
		{
			// Needed for commands not made by CreateCommand, which binds the transaction itself.
			// With no transaction, the command's transaction becomes null.
			cmd.Transaction = m_transaction;
		}

		public bool DoesLastCommandMatch(LastDbCommand lastCommand, LastDbOperationType typeOfCommand)
		{
			return DoesLastCommandMatch(lastCommand, typeOfCommand, 0);
		}

		public bool DoesLastCommandMatch(LastDbCommand lastCommand, LastDbOperationType typeOfCommand, int groupNumber)
		{
			// True only when a last command is recorded, equals the given one and has the same
			// operation type and group number. The two-argument overload checks group 0.
			return (LastCommand != null && lastCommand == LastCommand &&
				LastCommand.OperationType == typeOfCommand &&
				LastCommand.GroupNumber == groupNumber);
		}

        public static void ClearAllPools()
        {
            DbManager.ClearAllPools();
        }

        public static void ClearPool(DbOperationContext dbContext)
        {
            DbManager.ClearPool(dbContext);
        }

	    #region Interface Methods
		private IDbCommand MakeCommand()
		{
			IDbCommand retVal = m_connection.CreateCommand();
			return retVal;
		}

		#region IDbConnection Members

		IDbTransaction IDbConnection.BeginTransaction()
		{
			return ((IDbConnection)this).BeginTransaction(DbManager.DefaultIsolationLevel);
		}

		IDbTransaction IDbConnection.BeginTransaction(IsolationLevel il)
		{
			// One transaction per context: a second begin before Commit, Rollback or Close throws.
			if (m_transaction != null)
			{
				throw new InvalidOperationException("Cannot start a new transaction since you are already in a transaction.");
			}

			if (!IsOpen)
			{
				// Opening through Open keeps the shared counter in step.
				Open();
			}
			m_transaction = m_connection.BeginTransaction(il);
			return m_transaction;
		}

		void IDbConnection.ChangeDatabase(string databaseName)
		{
			throw new InvalidOperationException("You cannot change the database.  You must create a new DbOperationContext to accomplish that.");
		}

		public System.Data.ConnectionState State
		{
			get
			{
				return m_connection.State;
			}
		}

		
		string IDbConnection.ConnectionString
		{
			get
			{
				return m_connection.ConnectionString;
			}
			set
			{
				throw new InvalidOperationException("You cannot change the connection string.  You must create a new DbOperationContext to accomplish that.");
			}
		}

		public void Open()
		{
			// Only a closed connection is opened and counted, so repeated Open calls do not
			// inflate the counter.
			if (m_connection.State != ConnectionState.Open)
			{
				m_connection.Open();
				Interlocked.Increment(ref s_OpenConnectionCounter);
			}
		}

		public string Database
		{
			get
			{
				return m_connection.Database;
			}
		}

		public int ConnectionTimeout
		{
			get
			{
				return m_connection.ConnectionTimeout;
			}
		}
		#endregion

		#region IDbTransaction Members

		IDbConnection IDbTransaction.Connection
		{
			get
			{
				return m_connection;
			}
		}

		#endregion

		#region IDbCommand Creation
		
		public IDbCommand CreateCommand()
		{
			IDbCommand retVal = MakeCommand();
			retVal.Transaction = m_transaction;
			// Under ADO.NET a CommandTimeout of 0 means no time limit, so these commands wait
			// until the server finishes.
			retVal.CommandTimeout = 0;
			return retVal;
		}
		
		public IDbCommand CreateCommand(string cmdText)
		{
			IDbCommand retVal = CreateCommand();
			retVal.CommandText = cmdText;
			retVal.CommandType = CommandType.Text;
			return retVal;
		}

		public IDbDataAdapter CreateDataAdapter()
		{
			IDbDataAdapter retValue = DbManager.Instance.CreateDataAdapter(CreateCommand());
			return retValue;
		}

		public IDbDataAdapter CreateDataAdapter(string selectSQLCmd)
		{
			IDbDataAdapter retValue = DbManager.Instance.
				CreateDataAdapter(CreateCommand(selectSQLCmd));
			return retValue;
		}

		public IDbDataAdapter CreateDataAdapter(IDbCommand selectCmd)
		{
			// The command is attached to the underlying connection rather than to this wrapper.
			selectCmd.Connection = this.Connection;
			IDbDataAdapter retValue = DbManager.Instance.CreateDataAdapter(selectCmd);
			return retValue;
		}
		#endregion
				
		public void Commit()
		{
			Log.Debug(ZenvatoLogFile.LogCategory.OTHER, "Committing transaction");

			if (m_transaction == null)
			{
				Log.Error(ZenvatoLogFile.LogCategory.OTHER, "There was no transaction to commit");
				throw new  InvalidOperationException("There is no transaction to Commit()");
			}

			// The transaction is disposed and cleared even if Commit throws, leaving the context
			// free to begin another. The last-command record is reset too.
			try
			{
				m_transaction.Commit();
			}
			finally
			{
				m_transaction.Dispose();
				m_transaction = null;
				m_lastCommand = null;
			}
		}

		public void FillDataAdapter(IDbDataAdapter theAdapter, DataSet theDataSet)
		{
			DbManager.Instance.FillDataAdapter(theAdapter, theDataSet);
		}

		public void Rollback()
		{
			if (m_transaction == null)
			{
				Log.Error(ZenvatoLogFile.LogCategory.OTHER, "There was no transaction to rollback");
				throw new InvalidOperationException("There is no transaction to Rollback()");
			}

			// Same cleanup as Commit: the transaction is released whether or not Rollback
			// succeeds.
			try
			{
				m_transaction.Rollback();
			}
			finally
			{
				m_transaction.Dispose();
				m_transaction = null;
				m_lastCommand = null;
			}
		}

		public IsolationLevel IsolationLevel
		{
			get
			{
				// Reports Unspecified when no transaction is active.
				if (m_transaction == null)
					return IsolationLevel.Unspecified;
				else
					return this.m_transaction.IsolationLevel;
			}
		}

        #endregion

		#region Object Overrides

		public void Dispose()
		{
			// Close runs first, so an open transaction is rolled back and the counter decremented
			// before the connection is disposed and set to null.
			Close();
			if (m_connection != null)
			{
				m_connection.Dispose();
				m_connection = null;
			}
		}
		#endregion

		#region Framework Instance
		/// <summary>
		/// Stays at DateTime.MinValue until some context closes an open connection.
		/// </summary>
		private static DateTime s_TimeConnectionClosed = DateTime.MinValue;
		private static ZenvatoLogFile S_Log;
		private IDbConnection m_connection = null;
		private IDbTransaction m_transaction = null;
		private LastDbCommand m_lastCommand = null;
		/// <summary>
		/// Shared by all contexts and changed only through Interlocked, so concurrent opens and
		/// closes on different threads keep an exact count.
		/// </summary>
		private static int s_OpenConnectionCounter;
		#endregion
	}
}
