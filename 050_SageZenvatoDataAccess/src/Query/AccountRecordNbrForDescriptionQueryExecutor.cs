using System;
using System.Data;

namespace Sage.Zenvato.DataAccess.Query
{
    using Sage.Zenvato;
    using Sage.Zenvato.Common;
    using Sage.DALRONO.RALNONO.Framework.DataAccess;
    using Sage.DALRONO.RALNONO.Framework.DataTypes;
    using Sage.Zenvato.DataAccess;
    using Sage.Zenvato.DataTypes;

    /// <summary>
    /// Retrieves information about the account number given its description.
    /// </summary>
    public class AccountRecordNbrForDescriptionQueryExecutor : QueryExecutor
    {
        /// <summary>
        /// Execute the query.
        /// </summary>
        /// <param name="settings">The settings for executing the query </param>
        /// <param name="dbOperation">
        /// The context under which to perform the execution.
        /// This parameter may be null, in which case a new context is used.
        /// </param>
        /// <returns>A DataSet containing the result of the query.</returns>
        public override DataSet Execute(QuerySettings settings, DbOperationContext dbOperation)
        {
            // Settings of any other type, or null, are rejected before any database work.
            AccountRecordNbrForDescriptionSettings accountSettings = settings as AccountRecordNbrForDescriptionSettings;
            if (accountSettings == null)
            {
                throw new ArgumentException("AccountRecordNbrForDescriptionQueryExecutor Execute method must receive a AccountRecordNbrForDescriptionSettings type parameter.");
            }

            if (dbOperation == null)
            {
                // A context is created only when the caller passes none, yet the finally block
                // closes the context in both cases, including a caller-supplied one.
                dbOperation = DbManager.Instance.GetOperationContext(false);
            }

            try
            {
                dbOperation.Open();

                // Create the command.
                using (IDbCommand command = dbOperation.CreateCommand())
                {
                    // The query text comes from the settings and must contain exactly one
                    // parameter marker for the description.
                    command.CommandText = accountSettings.QueryString;
                    IDbDataParameter descriptionToFind = command.CreateParameter();
                    descriptionToFind.DbType = DbType.String;
                    // The name ":p" is set, but whether the marker is matched by name or by
                    // position is up to the provider.
                    descriptionToFind.ParameterName = ":p";
                    descriptionToFind.Value = accountSettings.AcntDescriptionToFind;
                    command.Parameters.Add(descriptionToFind);

                    // Then fill the table with the data.
                    IDbDataAdapter adapter = dbOperation.CreateDataAdapter(command);
                    DataSet dataSet = new DataSet();
                    dbOperation.FillDataAdapter(adapter, dataSet);

                    return dataSet;
                }
            }
            finally
            {
                dbOperation.Close();
            }
        }
    }
}
