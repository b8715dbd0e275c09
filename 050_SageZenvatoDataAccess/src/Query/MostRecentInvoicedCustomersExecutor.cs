using PropertyEnums = Sage.Zenvato.DataTypes.PropertyEnums;
using System;
using System.Data;
using Sage.Zenvato.Common;
using Sage.DALRONO.RALNONO.Framework.DataTypes;
using Sage.DALRONO.RALNONO.Framework.DataAccess;
using Sage.Zenvato.DataTypes;

namespace Sage.Zenvato.DataAccess.Query
{
    /// <summary>
    /// MostRecentInvoicedCustomersExecutor executes a database sql statement to retrieve the
    /// most recent customers sorted by most recently invoiced and most recently saved.
    /// </summary>
    public class MostRecentInvoicedCustomersExecutor : QueryExecutor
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
            // The settings must be MostRecentQuerySettings because NumberOfRecords drives TOP; any
            // other type is rejected before the connection is opened.
            MostRecentQuerySettings castSettings = settings as MostRecentQuerySettings;
            if (castSettings == null)
                throw new ArgumentException("MostRecentCustomersExecutor Execute method must receive a MostRecentQuerySettings type parameter.");

            // Open sits inside the try, so the finally closes the connection on every path,
            // including a failed open or a failed fill.
            try
            {
                // Open database connection
                dbOperation.Open();

                using (IDbCommand cmd = dbOperation.CreateCommand() )
                {
                    // Returns the top N customers that are neither prospects nor inactive. They
                    // are sorted by the last invoice date first and the last save time second, so
                    // among customers with equal invoice dates the most recently saved comes
                    // first. Only the GUID column is selected: the sync (012's SyncBase) reads
                    // each row's first column as the customer's GUID.
                    cmd.CommandText = string.Format("SELECT TOP {0} {1} from {2} WHERE {3} = 0 AND {4} = 0 ORDER BY {5} DESC,{6} DESC",
                                                                            castSettings.NumberOfRecords.ToString(),
                                                                            CustomerDLO.Instance.ColumnNameFromEnum(PropertyEnums.CustomerProperty.Guid),
                                                                            CustomerDLO.Instance.TableName,
                                                                            CustomerDLO.Instance.ColumnNameFromEnum(PropertyEnums.CustomerProperty.IsProspect),
                                                                            CustomerDLO.Instance.ColumnNameFromEnum(PropertyEnums.CustomerProperty.IsInactive),
                                                                            CustomerDLO.Instance.ColumnNameFromEnum(PropertyEnums.CustomerProperty.LastInvoiceDate),
                                                                            CustomerDLO.Instance.ColumnNameFromEnum(PropertyEnums.CustomerProperty.LastSavedAt));

                    IDbDataAdapter adapter = dbOperation.CreateDataAdapter(cmd);
                    DataSet DataSet = new DataSet();
                    dbOperation.FillDataAdapter(adapter, DataSet);
                    return DataSet;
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
