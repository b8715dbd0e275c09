/*
 * Provides the base for queries that run on a thread-pool group and report through DataUpdate or
 * Canceled. Execute clears the cancel flag, queues AsyncExec with Abort, OnDataUpdate and
 * OnCancel, and returns the target DataSet before it is filled. AsyncExec obtains an operation
 * context, stores the command it creates in m_DbCommand and calls the subclass's _AsyncExec.
 * Cancel sets the shared m_bUserCanceled flag and cancels that stored command, and subclasses call
 * CheckForUserCancel between steps to stop with a UserCancelException.
 */
using System;
using System.Data;
using System.Diagnostics;
using System.Threading;
using Sage.DALRONO.RALNONO.Framework.Common;
using Sage.DALRONO.RALNONO.Framework.DataAccess;
using Sage.DALRONO.RALNONO.Framework.DataTypes;
using Sage.Zenvato.Common;
using Sage.Zenvato.Common.Tools;

namespace Sage.Zenvato.DataAccess.Query
{
	public abstract class AsyncQueryExecutor : QueryExecutor
	{
		protected DataSet m_ds;
		/// <summary>
		/// Handler lists are kept in SafeDelegate values and invoked through InvokeSafe by
		/// OnDataUpdate and OnCancel.
		/// </summary>
		protected SafeDelegate m_DataUpdate = null;
		protected SafeDelegate m_Canceled = null;
		protected bool m_bUserCanceled;
		/// <summary>
		/// Set only while AsyncExec is running, so Cancel can reach the active command.
		/// </summary>
		protected IDbCommand m_DbCommand;
		private ZenvatoThreadPool.ThreadPoolGroupIds m_TargetPool;

		public event EventHandler DataUpdate
		{
			add
			{
				m_DataUpdate = SafeDelegate.CombineUnique(m_DataUpdate, value);
			}
			remove
			{
				m_DataUpdate = SafeDelegate.Remove(m_DataUpdate, value);
			}
		}

		public event EventHandler Canceled
		{
			add
			{
				m_Canceled = SafeDelegate.CombineUnique(m_Canceled, value);
			}
			remove
			{
				m_Canceled = SafeDelegate.Remove(m_Canceled, value);
			}
		}

		protected AsyncQueryExecutor(ZenvatoThreadPool.ThreadPoolGroupIds TargetPoolId, DataSet targetDataSet)
		{
			this.m_ds = targetDataSet;
			this.m_TargetPool = TargetPoolId;
		}
        
		public DataSet TargetDataSet
		{
			get
			{
				return m_ds;
			}
			set
			{
				m_ds = value;
			}
		}

		/// <summary>
		/// Lets a subclass stop between steps; the exception is swallowed in AsyncExec.
		/// </summary>
		protected void CheckForUserCancel()
		{
			if (m_bUserCanceled)
				throw new UserCancelException();
		}

		public void Cancel()
		{
			// Only the first call acts; later calls do nothing until Execute resets the flag.
			if (!m_bUserCanceled)
			{
				m_bUserCanceled = true;

				if (m_DbCommand != null)
				{
					// Important to swallow exceptions here
					try
					{
						m_DbCommand.Cancel();
					}
					catch(Exception)
					{
					} 
				}
			}
		}
        
		/// <summary>
		/// Matches the WaitCallback signature the pool needs for its abort callback; the state is
		/// ignored.
		/// </summary>
		protected void Abort(Object state)
		{
			Cancel();   
		}

		protected virtual void AsyncExec(Object objState)
		{
			PerformanceLogger threadTime = new PerformanceLogger(string.Format("{0}.AsyncExec", this.ToString()));

			try 
			{
				using (DbOperationContext dbContext = DbManager.Instance.GetOperationContext(/*threadSafe*/ false))
				{
					// The local copy is disposed in the inner finally, while the field is cleared
					// in the outer finally, so Cancel cannot reach the command after this run
					// ends.
					IDbCommand dbCommand = m_DbCommand = dbContext.CreateCommand();
					try
					{
						_AsyncExec(dbContext, m_DbCommand, objState);
					}
					finally
					{
						if (dbCommand != null)
							dbCommand.Dispose();
					}
				}
			}
			catch (UserCancelException uce)
			{
#pragma warning disable CS0168
				Trace.WriteLine(uce.ToString());
#pragma warning restore CS0168
			} 
			catch (Exception e)
			{
				Trace.WriteLine(e.ToString());
				// The pool hands a failure to the failed callback, so callers get Canceled, not DataUpdate.
				throw;
			}
			finally
			{
				m_DbCommand = null;
			}

			// Reached only on success or cancellation; a rethrown exception skips it.
			threadTime.Close();
		}
        
		protected abstract void _AsyncExec(DbOperationContext dbContext, IDbCommand cmd, object objState);

        #region Query Overides

		/// <summary>
		/// The passed context is not used; the query opens its own context on the pool thread, and
		/// the returned DataSet may still be empty.
		/// </summary>
		public override DataSet Execute(QuerySettings baseSettings, DbOperationContext dbOperation)
		{
			Execute(baseSettings);
			return TargetDataSet;
		}

		public DataSet Execute(QuerySettings baseSettings)
		{
			// Resets cancellation so a reused executor can run again after a Cancel.
			m_bUserCanceled = false;
			ZenvatoThreadPool.Instance.Add(
				m_TargetPool,
				new WaitCallback(AsyncExec),
				new WaitCallback(Abort),
				baseSettings,
				new WaitCallback(OnDataUpdate),
				new WaitCallback(OnCancel)
				);

			return m_ds;
		}

		protected virtual void OnDataUpdate(object state)
		{
			PerformanceLogger threadTime = new PerformanceLogger(string.Format("{0}.OnDataUpdate Invoke", this.ToString()));
            
			if (m_DataUpdate != null)
				m_DataUpdate.InvokeSafe(new object[] {this, new System.EventArgs()});

			// Logs the row count of the first table, or 0 when the DataSet has no tables.
			if (m_ds.Tables.Count > 0) 
			{
				threadTime.WriteString(string.Format(" Row Count:{0}", this.m_ds.Tables[0].Rows.Count));
			}
			else
			{
				threadTime.WriteString(" Row Count:0");
			}

			threadTime.Close();
		}

		protected virtual void OnCancel(object state)
		{
			PerformanceLogger threadTime = new PerformanceLogger(string.Format("{0}.OnCancel Invoke", this.ToString()));

			if (m_Canceled != null)
				m_Canceled.InvokeSafe(new object[] {this, new System.EventArgs()});

			threadTime.Close();
		}
		#endregion
	}
}
