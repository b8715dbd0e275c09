using PropertyEnums = Sage.Zenvato.DataTypes.PropertyEnums;
using Sage.Zenvato.DataTypes;
using Sage.DALRONO.RALNONO.Framework.DataAccess;
using Sage.DALRONO.RALNONO.Framework.DataTypes;
using System.Data;

namespace Sage.Zenvato.DataAccess.Query
{
    /// <summary>
    /// SageDriveDataSetIDExecutor executes a database sql statement to retrieve the
    /// SageDriveDatasetID of the active and opened data company.
    /// </summary>
    public class SageDriveDataSetIDExecutor : QueryExecutor
    {        
        /// <summary>
        /// Executes the query against the Pervasive workgroup engine and fills a DataSet object with the result.
        /// </summary>
        /// <param name="settings">The query assemblers settings that control the operation of the execution unit.</param>
        /// <param name="dbOperation">A database operation context that provide the execution unit with proper data 
        /// connectivity.  Examples of which are object creation, command execution, object disposal, and other data
        /// related functions required by a particular DBMS in a stateless web-server environment.</param>
        /// <returns>The result of the execution unit.</returns>
        public override DataSet Execute(QuerySettings settings, DbOperationContext dbOperation)
        {
            
            // The settings argument is not read. Open sits inside the try so the connection is
            // closed on every path.
            try
            {
                // Open database connection
                dbOperation.Open();

                using (IDbCommand cmd = dbOperation.CreateCommand())
                {
                    // There is no WHERE clause, so every company-table row is returned, each with
                    // its SageDriveDataSetID value.
                    cmd.CommandText = string.Format("SELECT {0} from {1}",
                                                                            CompanyDLO.Instance.ColumnNameFromEnum(PropertyEnums.CompanyProperty.SageDriveDataSetID),
                                                                            CompanyDLO.Instance.TableName);
                                        
                    IDbDataAdapter adapter = dbOperation.CreateDataAdapter(cmd);
                    DataSet dataSet = new DataSet();
                    dbOperation.FillDataAdapter(adapter, dataSet);
                    return dataSet;
                }
            }
            finally
            {
                // Close database connection
                dbOperation.Close();
            }
        }
    }
}
