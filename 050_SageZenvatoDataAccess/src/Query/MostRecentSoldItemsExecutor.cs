using System;
using System.Data;
using Sage.Zenvato.Common;
using Sage.DALRONO.RALNONO.Framework.DataTypes;
using Sage.DALRONO.RALNONO.Framework.DataAccess;

namespace Sage.Zenvato.DataAccess.Query
{
    /// <summary>
    /// Execute a query that returns the most recent <see cref="LineItem">sold items</see>. This query excludes:
    /// - Inventory Assemblies
    /// - Non-inventory items.
    /// </summary>
    public class MostRecentSoldItemsExecutor : QueryExecutor
    {
        /// <summary>
        /// The table is created first and then indexed on JrnlDate; CreateTempTable runs the
        /// statements in array order, and the index needs the table to exist.
        /// </summary>
        private static readonly string[] SQL_CREATE1 = new string[] { "CREATE TABLE {0}(\r\n                    GUID BINARY(16),\r\n                    ItemDesc VARCHAR(30) CASE,\r\n                    ItemClass UINTEGER,\r\n                    JrnlDate DATE,\r\n                    ItemLastSavedAt TIMESTAMP\r\n                )", "CREATE INDEX I1 ON {0}(JrnlDate)" };
        /// <summary>
        /// The quoted "#T" name makes a temporary table; for example, base "MRI" with index 0 gives
        /// "#TMRI0".
        /// </summary>
        private const string SQL_NAME = "\"#T{0}{1}\"";
        private const string SQL_DROP = "DROP TABLE {0}";
        /// <summary>
        /// The LEFT JOIN keeps items with no journal rows, so they enter with a NULL JrnlDate.
        /// Items that are inactive or of class 2, 8, 10 or 11 are excluded. MAX(RowDate) gives one
        /// date per item: the latest of its rows in journal 3.
        /// </summary>
        private const string SQL_FILL_RAWDATA = @"INSERT INTO {0}
            select
                LineItem.GUID, 
                LineItem.ItemDescription,
                LineItem.ItemClass,
                MAX(JrnlRow.RowDate),
                LineItem.LastSavedAt
            FROM LineItem
            LEFT OUTER JOIN JrnlRow ON LineItem.ItemRecordNumber = JrnlRow.ItemRecordNumber AND Journal = 3
            LEFT OUTER JOIN JrnlHdr ON JrnlHdr.PostOrder = JrnlRow.PostOrder AND 
		                        JrnlHdr.TrxIsPosted = 1 AND 
		                        JrnlHdr.IsBegBal = 0 AND 
		                        JrnlHdr.JrnlKey_Shadow =0
            Where LineItem.ItemIsInactive = 0 AND (NOT (LineItem.ItemClass in (2, 8, 10, 11) ) )
            group by LineItem.GUID, LineItem.ItemDescription, LineItem.ItemClass, LineItem.LastSavedAt";

        /// <summary>
        /// Execute the query.
        /// </summary>
        /// <param name="settings">Settings for the query.</param>
        /// <param name="dbOperation">An instance of the Database Manager passed down from the Data Assembler.</param>
        /// <returns>A dataset with LineItem information in it.</returns>
        public override DataSet Execute(QuerySettings settings, DbOperationContext dbOperation)
        {
            // NumberOfRecords from these settings sets the TOP count, so any other settings type
            // is refused before any database work.
            MostRecentQuerySettings querySettings = settings as MostRecentQuerySettings;
            if (querySettings == null)
                throw new ArgumentException("MostRecentSoldItemsExecutor Execute method must receive a MostRecentQuerySettings type parameter.");

            // Create temporary table.
            string sqlName = TempTableName("MRI", 0);
            // cmd stays null until CreateCommand succeeds; the finally uses that to skip the drop
            // when no command exists.
            IDbCommand cmd = null;
            try
            {
                dbOperation.Open();
                cmd = dbOperation.CreateCommand();
                // The name is fixed, so a later call on the same connection relies on this call's
                // finally having dropped the table.
                CreateTempTable(cmd, sqlName, SQL_CREATE1);

                // Fill temporary table.
                ExecuteNonQuery(cmd, string.Format(SQL_FILL_RAWDATA, sqlName));

                // Reads the staged rows, most recent sale first and then most recently saved, and
                // keeps N rows.
                cmd.CommandText = string.Format("Select top {0} GUID, ItemDesc, ItemClass from {1} Order by JrnlDate DESC, ItemLastSavedAt DESC",
                                                querySettings.NumberOfRecords.ToString(), sqlName);
                IDbDataAdapter adapter = dbOperation.CreateDataAdapter(cmd);
                DataSet DataSet = new DataSet();
                dbOperation.FillDataAdapter(adapter, DataSet);
                return DataSet;
            }
            finally
            {
                // Drop temporary table.
                if (cmd != null)
                {
                    // The drop comes before Dispose because it reuses the same command object.
                    DropTempTable(cmd, sqlName);
                    cmd.Dispose();
                }
                // Close runs after the drop, because dropping the temporary table needs the open
                // connection.
                dbOperation.Close();
            }
        }

        /// <summary>
        /// Creates a name for a temporary table.
        /// </summary>
        /// <param name="baseTableName">The base name ofthe table.</param>
        /// <param name="index">The index of the table.</param>
        /// <returns>A name of useable in a sql query.</returns>
        private string TempTableName(string baseTableName, int index)
        {
            return string.Format(SQL_NAME,
                    baseTableName,
                    index.ToString());
        }

        /// <summary>
        /// Creates a temp table using a create query.
        /// </summary>
        /// <param name="cmd">The IDDataCommand interface used to execute the query.</param>
        /// <param name="tableName">The name of the table to create.</param>
        /// <param name="sqlCreate">Sql query to create the table.</param>
        private void CreateTempTable(IDbCommand cmd, string tableName, string[] sqlCreate)
        {
            // Statements run in array order; an exception stops the loop and leaves the later
            // statements unrun.
            for (int i= 0; i < sqlCreate.Length; i++)
            {
                ExecuteNonQuery(cmd, string.Format(sqlCreate[i], tableName));
            }
        }

        /// <summary>
        /// Executes a non data return query.
        /// </summary>
        /// <param name="cmd">The IDbCommand interface to execute the query.</param>
        /// <param name="sqlText">The sql string to execute.</param>
        private void ExecuteNonQuery(IDbCommand cmd, string sqlText)
        {
            // Every statement is passed through StripControlChars before it is executed.
            cmd.CommandText = StripControlChars(sqlText);
            cmd.ExecuteNonQuery();
        }

        /// <summary>
        /// Executes a scalar query.
        /// </summary>
        /// <param name="cmd">The IDbCommand interface to execute the query.</param>
        /// <param name="sqlText">The sql string to execute.</param>
        /// <returns></returns>
        private object ExecuteScalar(IDbCommand cmd, string sqlText)
        {
            cmd.CommandText = StripControlChars(sqlText);
            return cmd.ExecuteScalar();
        }

        /// <summary>
        /// Drops a temporary table.
        /// </summary>
        /// <param name="cmd">The IDbCommand interface to execute the query.</param>
        /// <param name="tableName">The name of the table to drop. If an exception occurs the drop will fail silently.</param>
        private void DropTempTable(IDbCommand cmd, string tableName)
        {
            // Any drop error is swallowed so that cleanup in the finally cannot replace an
            // exception already in flight or stop the connection from closing.
            try
            {
                string cmdTxt = string.Format(SQL_DROP, tableName);
                ExecuteNonQuery(cmd, cmdTxt);
            }
            catch (Exception)
            {
            }
        }
    }
}
