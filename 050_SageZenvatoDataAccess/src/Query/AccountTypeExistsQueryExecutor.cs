/*
 * Runs the SQL text carried by an AccountTypeExistsQuerySettings against the given operation
 * context and returns the matching rows in a new DataSet, binding one parameter for each requested
 * account type.
 */
using System.Data;
using Sage.DALRONO.RALNONO.Framework.DataAccess;
using Sage.DALRONO.RALNONO.Framework.DataTypes;
using Sage.Zenvato.Common;

namespace Sage.Zenvato.DataAccess.Query 
{
    public class AccountTypeExistsQueryExecutor : QueryExecutor
    {
        public override DataSet Execute(QuerySettings settings, DbOperationContext dbOperation)
        {
            AccountTypeExistsQuerySettings theSettings = settings as AccountTypeExistsQuerySettings;

            // Any other settings type is rejected before the context is opened, so nothing needs
            // closing on this path.
            if (theSettings == null)
            {
                throw new System.ArgumentException("AccountTypeExistsQueryExecutor Execute method must receive a AccountTypeExistsQuerySettings type parameter.");
            }

            try	
            {
                dbOperation.Open ();

                using (IDbCommand dbCommand = dbOperation.CreateCommand())
                {
                    dbCommand.CommandText = theSettings.QueryString;

                    // Parameters are added in list order, so the query text needs one placeholder
                    // per entry in that same order. An empty list runs the text with no parameters
                    // bound.
                    foreach (AccountTypes type in theSettings.AccountTypes)
                {
                        IDbDataParameter param = dbCommand.CreateParameter();
                        param.DbType    = DbType.UInt16;
                        param.ParameterName = ":p";
                        // The enum value itself is assigned, and the parameter is typed as UInt16.
                        param.Value     = type;
                        dbCommand.Parameters.Add(param);
                    }
                    // Here the dbOperation will be responsible of building the
                    // adapter depending on the type of adapter that the 
                    // current database allows the ado.net framework to create
                    IDbDataAdapter dbAdapter = dbOperation.CreateDataAdapter(dbCommand);
                    DataSet outputData = new DataSet();
                    dbOperation.FillDataAdapter(dbAdapter, outputData);

                    return outputData;
                }
            }
            finally
            {
                // Runs on both the return and the exception path, so the context is closed even
                // when opening the command or filling the DataSet throws.
                dbOperation.Close ();
            }
        }
    }
}
