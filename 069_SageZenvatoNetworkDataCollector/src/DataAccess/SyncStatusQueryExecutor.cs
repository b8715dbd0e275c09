using Sage.Zenvato.DataAccess;
using Sage.Zenvato.DataTypes.PropertyEnums;
using Sage.Zenvato.Network.DataCollector.DataTypes;
using Sage.DALRONO.RALNONO.Framework.DataAccess;
using Sage.DALRONO.RALNONO.Framework.DataTypes;
using System.Data;
using System.Text;

namespace Sage.Zenvato.Network.DataCollector.DataAccess
{
    /// <summary>
    /// Builds and executes a query based on the StatusQuerySettings
    /// </summary>
    internal class SyncStatusQueryExecutor : QueryExecutor
    {
        /// <summary>
        /// Removes status rows whose reference key matches no hash key. Placeholders: {0} status
        /// table, {1} its reference column, {2} hash table, {3} hash key column.
        /// </summary>
        private const string UnformattedDeletOrphansQuery = "DELETE FROM {0} WHERE NOT EXISTS (SELECT 1 FROM {2} WHERE {2}.{3} = {0}.{1})";

        /// <summary>
        /// Builds and executes a query based on the settings and database operation
        /// </summary>
        /// <param name="settings">The query settings for the execution</param>
        /// <param name="dbOperation">The database operation. A new operation will be created if not supplied</param>
        /// <returns>A dataset with the query results</returns>
        public override System.Data.DataSet Execute(QuerySettings settings, DbOperationContext dbOperation)
        {
            // Settings are ignored; the statement is the same on every call and runs on the whole
            // status table.
            if (dbOperation == null) dbOperation = DbManager.Instance.GetOperationContext(false);
            try
            {
                dbOperation.Open();

                StringBuilder whereClause = new StringBuilder();

                using (IDbCommand command = dbOperation.CreateCommand())
                {
                    whereClause.AppendFormat(UnformattedDeletOrphansQuery, SageNetworkStatusDLO.Instance.TableName,
                        SageNetworkStatusDLO.Instance.ColumnNameFromEnum(SageNetworkStatusProperty.ReferenceKey), SageNetworkHashDLO.Instance.TableName,
                        SageNetworkHashDLO.Instance.ColumnNameFromEnum(SageNetworkHashProperty.Key));

                    command.CommandType = CommandType.Text;
                    command.CommandText = whereClause.ToString();

                    command.ExecuteNonQuery();
                }
            }
            finally
            {
                dbOperation.Close();
            }
            // The delete has no result set, so callers receive null.
            return null;
        }
    }
}
