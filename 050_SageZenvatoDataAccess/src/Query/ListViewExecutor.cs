/*
 * Builds a SQL SELECT statement from a list-view mapper and the caller's query settings, runs it
 * on a pooled thread, and fills the executor's DataSet with the result. AsyncExec opens an
 * operation context and one command, then hands both to _AsyncExec. _AsyncExec prepares the
 * mapper's filters, creates any temp tables, runs the mapper's pre-queries, assembles SELECT,
 * FROM, WHERE, GROUP BY and ORDER BY text, and fills the data set. It then runs the post-queries
 * and drops the temp tables that ask for it. Every helper statement reuses that same command,
 * overwriting its CommandText each time, so the steps must run in sequence.
 */
using System;
using System.Collections;
using System.Data;
using System.Text;

using Sage.Zenvato.Common;
using Sage.DALRONO.RALNONO.Framework.Common;
using Sage.DALRONO.RALNONO.Framework.DataAccess;
using Sage.Zenvato.Common.Tools;
using System.Diagnostics;
using Pervasive.Data.SqlClient;

namespace Sage.Zenvato.DataAccess.Query
{
    /// <summary>
    /// This class is used to access the data for the specific view.  It is done using a query built 
    /// from the qurey settings class.  The query executes asynchronously and firies a 
    /// notification when the query job is finished.  
    /// </summary>
    public class ListViewExecutor : AsyncQueryExecutor
    {
        #region Fields

        /// <summary>
        /// Shared by every executor in the process and bumped once per generated temp table name,
        /// so names from different runs do not repeat within the process.
        /// </summary>
        static volatile int TempTableCounter = 1;

        const string SQL_TEMP_PREFIX = "#T";

        /// <summary>
        /// Temp table name pattern: the table's code followed by the counter; code "CU" with
        /// counter 5 gives "#TCU5".
        /// </summary>
        const string SQL_NAME = "#T{0}{1}";

        const string SQL_CLEAN = "DELETE FROM {0}";

        const string SQL_DROP = " DROP TABLE {0}";

        /// <summary>
        /// Formatted with a table name; ExecuteScalar returns a non-null, non-DBNull value only
        /// when a matching row exists.
        /// </summary>
        const string SQL_EXISTS = "SELECT Xf$ID FROM X$File WHERE Xf$Name = '{0}'";

        /// <summary>
        /// Supplies column mappings, FROM text, grouping, filters, temp table definitions and
        /// pre/post queries; null only when the protected constructor was used.
        /// </summary>
        protected ListViewBaseMapper m_schemaMap;

        #endregion

        #region Construction

        /// <summary>
        /// Leaves m_schemaMap unset, so a subclass must assign it before a query runs; ResetMapper
        /// tolerates the null.
        /// </summary>
        protected ListViewExecutor(ZenvatoThreadPool.ThreadPoolGroupIds TargetPoolId)
            : base(TargetPoolId, new DataSet("Customers"))
        {

        }

        /// <summary>
        /// Constructor.  Pass in the thread pool that the request will run on and the query mapper to use
        /// </summary>
        /// <param name="TargetPoolId"></param>
        /// <param name="map"></param>
        public ListViewExecutor(ZenvatoThreadPool.ThreadPoolGroupIds TargetPoolId, ListViewBaseMapper map)
            : base(TargetPoolId, new DataSet("Customers"))
        {
            m_schemaMap = map;
        }

        #endregion Construction

        #region AsyncQueryExecutor overrides

        /// <summary>
        /// Called automatically to do the operation threaded
        /// </summary>
        /// <param name="objState"></param>
        protected override void AsyncExec(object objState)
        {
            // Closed only after a normal finish or a swallowed user cancel, since a rethrown
            // exception skips the Close call below.
            PerformanceLogger perfLogger = new PerformanceLogger(string.Format("{0}.AsyncExec", ToString()));
            try
            {
                // Cleared at the start of each run so a cancel flag from an earlier run cannot
                // hide a real failure in this one.
                m_bUserCanceled = false;
                using (DbOperationContext dbOperation = DbManager.Instance.GetOperationContext(true))
                {
                    // Kept in the field while the query runs; the using block disposes it when
                    // _AsyncExec returns or throws.
                    m_DbCommand = dbOperation.CreateCommand();
                    using (IDbCommand dbCmd = m_DbCommand)
                    {
                        _AsyncExec(dbOperation, m_DbCommand, objState);
                    }
                }
            }
            catch (System.Exception ex)
            {
                // A user cancel surfaces as an exception; it is swallowed here, while any other
                // failure is traced and rethrown.
                if (m_bUserCanceled)
                {
                    // quietly stop running query, this is a user request
                }
                else
                {
                    Trace.TraceError("{0}.AsyncExec failed: {1}", ToString(), ex);
                    // As in the base class: the failure goes to the pool, which raises Canceled.
                    throw;
                }
            }
            finally
            {
                // Cleared in every case, so the field never refers to the command after the using
                // block has disposed it.
                m_DbCommand = null;
            }
            perfLogger.Close();
        }

        /// <summary>
        /// This method builds the fields part of the query using the map object
        /// </summary>
        protected string GetSelectFields()
        {
            // The delimiter starts empty and becomes ", " after the first entry; mappings
            // Name->cu.CustName and City->cu.City give "cu.CustName as Name, cu.City as City".
            string delimiter = String.Empty;
            StringBuilder queryString = new StringBuilder();

            foreach (DictionaryEntry entry in m_schemaMap)
            {
                queryString.AppendFormat("{0}{1} as {2}",
                    delimiter,
                    (entry.Value as string),
                    (entry.Key as string));

                // Changing the delimiter only once is enough, since every later entry uses the
                // same separator.
                if (0 == delimiter.Length)
                {
                    delimiter = ", ";
                }
            }
            return queryString.ToString();
        }

        /// <summary>
        /// This method processes the fields and creates the where clause portion of the query
        /// in the query all of the filters are anded together.  If more complex filters are 
        /// needed then OR must be added here.
        /// </summary>
        protected virtual string GetWhereFields(ListViewQuerySettings settings)
        {
            // Turns true after the first item, so only items after the first get a joiner; an
            // empty filter list yields an empty string and no WHERE clause.
            bool alreadyHasData = false;
            StringBuilder queryString = new StringBuilder();
            for (int i = 0; i < settings.Filters.Count; i++)
            {
                object theObject = settings.Filters.GetItem(i);
                ListViewQueryFilterSettings filter = theObject as ListViewQueryFilterSettings;
                if (filter != null)
                {
                    // Plain filters at the top level are always joined with AND, whatever the
                    // group flags say.
                    if (alreadyHasData)
                        queryString.AppendFormat(" AND ");

                    AddFilterSetting(queryString, filter);
                }
                else
                {
                    ListViewQueryFilterGroup group = theObject as ListViewQueryFilterGroup;
                    System.Diagnostics.Trace.Assert(group != null, "object not a filter or filter group");
                    // A group decides its own joiner; filters A then group G (OrToOtherFilters,
                    // holding B and C) give "A OR (B AND C)". As the first item, a group gets no
                    // joiner at all.
                    ProcessFilterGroup(group, queryString, alreadyHasData);
                }
                alreadyHasData = true;
            }

            return queryString.ToString();
        }

        /// <summary>
        /// This method adds all filters in the FilterGroup to the where string.
        /// </summary>
        /// <param name="group"></param>
        protected void ProcessFilterGroup(ListViewQueryFilterGroup group, StringBuilder builder, bool alreadyHasData)
        {
            // The OR/AND choice only matters when something precedes the group; a group at the
            // start of its list opens directly with "(".
            if (alreadyHasData)
            {
                if (group.OrToOtherFilters)
                {
                    builder.Append(" OR ");
                }
                else
                {
                    builder.Append(" AND ");
                }
            }

            // Tracks items inside this group, so nested filters are joined with AND and nested
            // groups pick AND or OR against their own siblings.
            bool innerGroupHasData = false;

            builder.Append("(");
            for (int i = 0; i < group.Count; i++)
            {
                object theObject = group.GetItem(i);
                ListViewQueryFilterSettings filter = theObject as ListViewQueryFilterSettings;
                if (filter != null)
                {
                    if (innerGroupHasData)
                        builder.Append(" AND ");
                    AddFilterSetting(builder, filter);
                }
                else
                {
                    ListViewQueryFilterGroup subgroup = theObject as ListViewQueryFilterGroup;
                    System.Diagnostics.Trace.Assert(subgroup != null, "object not a filter or filter group");
                    // Recursion passes innerGroupHasData, so a subgroup first in its parent gets
                    // no joiner, and its own flag decides the joiner otherwise.
                    ProcessFilterGroup(subgroup, builder, innerGroupHasData);
                }
                innerGroupHasData = true;
            }
            builder.Append(")");
        }

        /// <summary>
        /// This method adds one field from the query settings filter to the where clause
        /// </summary>
        /// <param name="builder"></param>
        /// <param name="filter"></param>
        protected void AddFilterSetting(StringBuilder builder, ListViewQueryFilterSettings filter)
        {
            // Field name and condition are concatenated with nothing between them, so the
            // condition holds the operator and its spacing; "Status" with " = 1" gives "Status =
            // 1".
            builder.AppendFormat("{0}{1}",
                filter.FieldName,
                filter.Condition);
        }

        /// <summary>
        /// This method builds the sorting portion of the query string
        /// </summary>
        protected string GetSortFields(ListViewQuerySettings settings)
        {
            StringBuilder queryString = new StringBuilder();
            // The secondary sort is used only when a primary sort exists; an empty primary yields
            // no ORDER BY even if a secondary is set.
            if (0 < settings.PrimarySort.FieldName.Length)
            {
                ConvertFieldToSort(queryString, settings.PrimarySort);

                if (0 < settings.SecondarySort.FieldName.Length)
                {
                    queryString.Append(", ");
                    ConvertFieldToSort(queryString, settings.SecondarySort);
                }
            }
            return queryString.ToString();
        }

        /// <summary>
        /// This helper method adds on sort field to the orderby clause
        /// </summary>
        /// <param name="builder"></param>
        /// <param name="sort"></param>
        protected void ConvertFieldToSort(StringBuilder builder, ListViewQuerySortSettings sort)
        {
            // Sort field names are translated through the mapper; primary Name ascending and
            // secondary City descending give "<Name column> ASC, <City column> DESC".
            builder.Append(m_schemaMap.GetSchemaName(sort.FieldName));
            builder.Append(" ");
            if (sort.AscendingSort)
                builder.Append("ASC");
            else
                builder.Append("DESC");
        }

        protected override void _AsyncExec(DbOperationContext dbOperation, IDbCommand cmd, object objState)
        {
            ListViewQuerySettings settings = objState as ListViewQuerySettings;
            // The mapper receives the run's runtime data first, because the filter, pre-query and
            // post-query calls below read it.
            this.m_schemaMap.RuntimeData = settings.RuntimeData;

            // If the map supports relevant trx keys, then pass the key in so it can be used for filtering
            if (m_schemaMap is IListViewRelatedTrxMap)
            {
                ((IListViewRelatedTrxMap)m_schemaMap).AddKeyFilters(settings.RelatedTrxMapKey);
            }

            // Each mapper can add standard, required-by-the-business-rules filters to the query filter
            // ahead of the user's filter settings.
            this.m_schemaMap.AddStandardFilters(settings.Filters);
            // Standard filters are added before the list is handed to the mapper and read by
            // GetWhereFields, so they become part of the WHERE clause.
            this.m_schemaMap.Filters = settings.Filters;

            StringBuilder queryString = new StringBuilder();
            // The column list is built before temp tables exist, so the field mappings are fixed
            // at this point.
            queryString.AppendFormat("SELECT {0} ",
                GetSelectFields());

            // handle any temporary table related issues.

            TempTableInfo[] tempTables = m_schemaMap.GetTempTableInfo();
            // Each table is named and created before PostCreateTempTables runs, so the mapper sees
            // the generated names.
            if (tempTables != null)
            {
                HandleTempTables(cmd, tempTables, settings);

                m_schemaMap.PostCreateTempTables(tempTables);
            }

            // Handle any pre-query operations
            HandlePreQueries(cmd, m_schemaMap, tempTables, settings);

            // FromField is read only after temp tables are created and pre-queries have run, so
            // FROM text built from those names sees them.
            queryString.AppendFormat("FROM {0} ",
                m_schemaMap.FromField);

            string whereString = GetWhereFields(settings);
            if (0 < whereString.Length)
            {
                queryString.AppendFormat(" WHERE {0}",
                    whereString);
            }
            // A null or empty value leaves out GROUP BY.
            string groupBy = this.m_schemaMap.GroupByFields;

            if (!String.IsNullOrEmpty(groupBy))
            {
                queryString.AppendFormat(" GROUP BY {0}",
                    groupBy);
            }

            string sortString = GetSortFields(settings);
            if (0 < sortString.Length)
            {
                queryString.AppendFormat(" ORDER BY {0}",
                    sortString);
            }

            // Cancellation is checked between the last build steps and before the fill, the
            // longest step.
            CheckForUserCancel();

            cmd.CommandType = CommandType.Text;
            cmd.CommandText = StripControlChars(queryString.ToString());

            CheckForUserCancel();

            IDbDataAdapter da = dbOperation.CreateDataAdapter(cmd);

            // Maps ADO.NET's default source table name "Table" to the view name, so the filled
            // DataTable takes the view's name.
            da.TableMappings.Add("Table", m_schemaMap.ViewName);
            // Earlier results are removed so the data set holds only this run's table.
            TargetDataSet.Tables.Clear();
            CheckForUserCancel();
            dbOperation.FillDataAdapter(da, TargetDataSet);

            // Post-queries run on the same command after the fill, so they replace the main query
            // text.
            HandlePostQueries(cmd, m_schemaMap, tempTables, settings);

            // Runtime data is cleared only after a successful pass, since the post-queries above
            // still read it.
            this.m_schemaMap.RuntimeData = null;
        }

        /// <summary>
        /// Resets the mapper.
        /// </summary>
        public void ResetMapper()
        {
            // A mapper is absent when the protected constructor was used, so reset becomes a
            // no-op.
            if (this.m_schemaMap == null)
                return;
            m_schemaMap.Reinitialize();
        }

        #region Async Delegates

        protected override void OnDataUpdate(Object state)
        {
            PerformanceLogger perfLogger = new PerformanceLogger(string.Format("{0}.OnDataUpdate({1})", ToString(), this.m_schemaMap.ToString()));

            // Listeners are told before the row count is logged; with no tables the count is
            // written as 0.
            if (m_DataUpdate != null)
                m_DataUpdate.InvokeSafe(this, new EventArgs());

            if(m_ds.Tables.Count > 0)
            {
                perfLogger.WriteString(string.Format(" Row Count:{0}",m_ds.Tables[0].Rows.Count));
            }
            else
            {
                perfLogger.WriteString(" Row Count:0");
            }

            perfLogger.Close();
        }

        protected override void OnCancel(Object state)
        {
            PerformanceLogger perfLogger = new PerformanceLogger(string.Format("{0}.OnCancel({1})", ToString(), this.m_schemaMap.ToString()));

            // Raised after a failed run, matching the base class behaviour noted in AsyncExec.
            if (m_Canceled != null)
                m_Canceled.InvokeSafe(this, new EventArgs());

            perfLogger.Close();
        }

        #endregion
        #endregion AsyncQueryExecutor overrides

        private string TempTableName(string code)
        {
            // The postfix increment hands out the current value and advances the shared counter
            // for the next table.
            string name = string.Format(SQL_NAME, code, TempTableCounter++);
            return name;
        }

        private bool TableExist(IDbCommand cmd, string tableName)
        {
            // The table name is placed inside quotes in the lookup text; any row found counts as
            // existing.
            string findSql = string.Format(SQL_EXISTS, tableName);
            object fileId = ExecuteScalar(cmd, findSql);
            bool exists = false;
            if (fileId != null && fileId != DBNull.Value)
            {
                exists = true;
            }
            return exists;
        }

        private void RemoveRecords(IDbCommand cmd, string tableName)
        {
            // Empties the table but keeps it, unlike DropTempTable.
            string removeSql = string.Format(SQL_CLEAN, tableName);
            ExecuteNonQuery(cmd, removeSql);
        }


        private void DropTempTable(IDbCommand cmd, string tableName)
        {
            // The leading space in SQL_DROP carries into the command text unchanged.
            string dropSql = string.Format(SQL_DROP, tableName);
            ExecuteNonQuery(cmd, dropSql);
        }

        private void CreateTempTable(IDbCommand cmd, TempTableInfo tempTable)
        {
            // Each create command is a format string whose {0} becomes the generated table name;
            // they run in array order.
            for (int i = 0; i < tempTable.CreateCommands.Length; i++)
            {
                ExecuteNonQuery(cmd, string.Format(tempTable.CreateCommands[i], tempTable.TableName));
            }
        }

        private void HandleTempTables(IDbCommand cmd, TempTableInfo[] tempTables, ListViewQuerySettings settings)
        {
            for (int i = 0; i < tempTables.Length; i++)
            {
                TempTableInfo tempInfo = tempTables[i];
                // The generated name is stored on the info object, and later steps use it:
                // PostCreateTempTables and the final drop.
                tempInfo.TableName = TempTableName(tempInfo.Code); // generate temp table name
                CreateTempTable(cmd, tempInfo);
            }
        }

        private void HandlePreQueries(IDbCommand cmd, ListViewBaseMapper schemaMap, TempTableInfo[] tempTables, ListViewQuerySettings settings)
        {
            bool done = true;
            int index = 0;
            // Despite its name, done stays true while the mapper keeps returning text; if indexes
            // 0 and 1 return SQL and 2 returns null, two statements run and the loop stops at
            // index 2.
            while (done)
            {
                string preQuery = schemaMap.GetPreQueries(index, schemaMap.RuntimeData);
                if (preQuery == null || preQuery == string.Empty)
                {
                    done = false;
                }
                else
                {
                    ExecuteNonQuery(cmd, preQuery);
                }
                index++;
            }
        }

        private void HandlePostQueries(IDbCommand cmd, ListViewBaseMapper schemaMap, TempTableInfo[] tempTables, ListViewQuerySettings settings)
        {
            bool done = true;
            int index = 0;
            while (done)
            {
                // Same index-driven loop as the pre-queries, ending at the first null or empty
                // string.
                string postQuery = schemaMap.GetPostQueries(index, schemaMap.RuntimeData);
                if (postQuery == null || postQuery == string.Empty)
                {
                    done = false;
                }
                else
                {
                    ExecuteNonQuery(cmd, postQuery);
                }
                index++;
            }

            // handle any temporary tables that need to be cleaned at the end
            if (tempTables != null)
            {
                // Only tables flagged DropWhenDone are dropped; the rest remain after the run.
                for (int i = 0; i < tempTables.Length; i++)
                {
                    TempTableInfo tempInfo = tempTables[i];
                    if (tempInfo.DropWhenDone)
                    {
                        DropTempTable(cmd, tempInfo.TableName);
                    }
                }
            }
        }

        private void ExecuteNonQuery(IDbCommand cmd, string sqlText)
        {
            // Overwrites the shared command's text, so whatever statement ran before is gone once
            // this executes.
            cmd.CommandText = StripControlChars(sqlText);
            cmd.ExecuteNonQuery();
        }

        private object ExecuteScalar(IDbCommand cmd, string sqlText)
        {
            // Also reuses the shared command, replacing its text before the scalar call.
            cmd.CommandText = StripControlChars(sqlText);
            return cmd.ExecuteScalar();
        }
    }
}
