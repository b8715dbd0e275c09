using System;
using System.Data;
using System.Transactions;

using Sage.DALRONO.RALNONO.Framework.Common;
using Sage.DALRONO.RALNONO.Framework.DataAccess;
using Sage.DALRONO.RALNONO.Framework.DataTypes;

using Sage.Zenvato.Common;
using Sage.Zenvato.Common.Query;

using Sage.Zenvato.DataTypes;

namespace Sage.Zenvato.DataAccess.Query
{
	/// <summary>
	/// Runs the SQL text prebuilt in the settings as-is and returns any rows it yields.
	/// </summary>
	public class SetMultipleRecordsInactiveQueryExecutor : QueryExecutor
	{
		#region Methods

		/// <summary>
		/// This method executes the Set multiple records inactive.
		/// </summary>
		/// <param name="settings">The settings of the search being executed.</param>
		/// <param name="dbOperation">A database object to run the query against.</param>
		/// <returns>A DataSet that holds the results of the query.</returns>
		public override DataSet Execute(QuerySettings settings, DbOperationContext dbOperation)
		{
			// A settings object of the wrong type turns into null here, so the check below rejects
			// it.
			SetMultipleRecordsInactiveQuerySettings queryArgs = settings as SetMultipleRecordsInactiveQuerySettings;

			if (queryArgs == null)
			{
				throw new ArgumentException("SetMultipleRecordsInactiveQueryExecutor Execute method must receive a SetMultipleRecordsInactiveQuerySettings type parameter.");
			}

			try
			{
				// The finally block closes the connection whether the fill succeeds or throws.
				dbOperation.Open();

				using (IDbCommand cmd = dbOperation.CreateCommand())
				{
					cmd.CommandText = queryArgs.QueryString;
					IDbDataAdapter adap = dbOperation.CreateDataAdapter(cmd);

					DataSet dataSet = new DataSet();

					dbOperation.FillDataAdapter(adap, dataSet);

					return dataSet;
				}

			}
			finally
			{
				dbOperation.Close();
			}
		}
		#endregion
	}
}
