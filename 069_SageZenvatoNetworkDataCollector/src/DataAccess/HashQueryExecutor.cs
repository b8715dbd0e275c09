/*
 * Deletes rows from the hash table for one Key, optionally narrowed to rows marked deleted or to
 * rows whose ERP key is not listed as errored. The filter group is turned into a WHERE fragment by
 * the hash DLO and run as a DELETE, and nothing is read back.
 */
using Sage.Zenvato.Common.Filter;
using Sage.Zenvato.DataAccess;
using Sage.Zenvato.DataTypes.PropertyEnums;
using Sage.Zenvato.Network.DataCollector.DataTypes;
using Sage.DALRONO.RALNONO.Framework.DataAccess;
using Sage.DALRONO.RALNONO.Framework.DataTypes;
using System;
using System.Data;
using System.Text;

namespace Sage.Zenvato.Network.DataCollector.DataAccess
{
    /// <summary>
    /// Builds and executes a query based on the HashQuerySettings
    /// </summary>
    internal class HashQueryExecutor : QueryExecutor
    {
        /// <summary>
        /// Builds and executes a query based on the settings and database operation
        /// </summary>
        /// <param name="settings">The query settings for the execution</param>
        /// <param name="dbOperation">The database operation. A new operation will be created if not supplied</param>
        /// <returns>A dataset with the query results</returns>
        public override DataSet Execute(QuerySettings settings, DbOperationContext dbOperation)
        {
            if (settings == null) throw new ArgumentNullException("settings");
            HashQuerySettings hashSettings = settings as HashQuerySettings;
            if (hashSettings == null) throw new InvalidCastException("settings must be of type HashQuerySettings");

            if (dbOperation == null) dbOperation = DbManager.Instance.GetOperationContext(false);

            try
            {
                PropertyFilterGroup filters = new PropertyFilterGroup();
                // The Key condition is always present, so an Operation other than the two handled
                // below removes every row for that Key.
                filters.Operands.Add(new PropertyFilter(SageNetworkHashProperty.Key, PropertyFilter.ComparisonOperator.EqualTo, hashSettings.Key));
                if (hashSettings.Operation == HashQuerySettings.OperationType.PurgeDeleted)
                {
                    filters.Operands.Add(new PropertyFilter(SageNetworkHashProperty.IsDeleted, PropertyFilter.ComparisonOperator.EqualTo, true));
                }
                else if (hashSettings.Operation == HashQuerySettings.OperationType.PurgeNonErrored)
                {
                    // Setting Not turns the In test into NOT IN, so rows whose ERP key is in
                    // ErroredErpKeys are kept.
                    filters.Operands.Add(new PropertyFilter(SageNetworkHashProperty.ErpKey, PropertyFilter.ComparisonOperator.In, hashSettings.ErroredErpKeys) { Not = true });
                }
                dbOperation.Open();

                StringBuilder where = new StringBuilder();

                using (IDbCommand command = dbOperation.CreateCommand())
                {
                    where = new StringBuilder();

                    SageNetworkHashDLO.Instance.AppendWhereClause(command, where, filters, null, false, false);

                    command.CommandType = CommandType.Text;
                    command.CommandText = string.Format("DELETE FROM {0} WHERE {1}", SageNetworkHashDLO.Instance.TableName, where.ToString());

                    command.ExecuteNonQuery();
                }
            }
            finally
            {
                // The context is closed here even when the caller supplied it.
                dbOperation.Close();
            }
            // Always null, because a DELETE produces no result set.
            return null;
        }
    }
}
