using System;
using System.Collections.Generic;
using System.Data;
using System.Text;

using Sage.Zenvato.Common.Query;
using Sage.Zenvato.Common.Filter;
using Sage.DALRONO.RALNONO.Framework.DataAccess;
using Sage.Zenvato.DataTypes;
using Sage.DALRONO.RALNONO.Framework.DataTypes;

namespace Sage.Zenvato.DataAccess.Query
{
    /// <summary>
    /// This global entitiy is the base class for SQL Retrieval Queries.
    /// </summary>
    public abstract class BaseQLO : QueryExecutor
    {
        #region Member Variables
        /// <summary>
        /// Where we keep a list of aliases to fully qualified column names for use in the queries.
        /// </summary>
        protected Dictionary<Enum, string> m_aliasDictionary;

        /// <summary>
        /// The "from" part of an sql statement with a table alias defined. 
        /// PARAMETERS: 0:Table Name, 1: Table Alias
        /// </summary>
        internal const string SQL_FROM_ALIAS = " FROM {0} as {1}";

        /// <summary>
        /// An empty string literal in SQL.
        /// </summary>
        protected const string SQL_EMPTY_STRING = "''";

        /// <summary>
        /// The string representation of a null in SQL.
        /// </summary>
        protected const string SQL_NULL_FIELD = "null";

        /// <summary>
        /// Separation marker between a table alias and a column name when building field names.
        /// </summary>
        internal const string SQL_TABLE_COLUMN_SEPARATOR = ".";

        /// <summary>
        /// The SQL Case begin clause... Must end in a Spacebar!
        /// </summary>
        protected const string SQL_CASE_BEGIN = " CASE ";

        /// <summary>
        /// The when x is between y and z then q... Note the leading spaces!
        /// </summary>
        protected const string WHEN_BETWEEN_INC_CLAUSE = "  WHEN ({0} >= {1} AND {2} <= {3}) THEN {4}";

        /// <summary>
        /// The else statement... Must preceed with a Spacebar and follow with a Spacebar!
        /// </summary>
        protected const string WHEN_ELSE_CLAUSE = " ELSE ";

        /// <summary>
        /// Terminates a CASE.
        /// </summary>
        protected const string SQL_CASE_END = " END";

        // Logical Operators
        protected const string SQL_WHERE_CLAUSE = " WHERE ";
        protected const string SQL_IS_NULL = " IS NULL";
        protected const string SQL_AND_OPERATOR = " AND ";
        protected const string SQL_OR_OPERATOR = " OR ";

        /// <summary>
        /// Defines the LEFT JOIN SQL operator.  It requires {0}, {1}, {2} and {3} to be filled in
        /// with the table name, the table alias, the join on name, and the join on value
        /// respectively.
        /// </summary>
        protected const string LEFT_JOIN_STATEMENT =
            " LEFT JOIN {0} as {1} ON {2} = {3}";

        /// <summary>
        /// Defines the INNER JOIN SQL operator.  It requires {0}, {1}, {2} and {3} to be filled in
        /// with the table name, the table alias, the join on name, and the join on value
        /// respectively.
        /// </summary>
        protected const string INNER_JOIN_STATEMENT =
            " INNER JOIN {0} as {1} ON {2} = {3}";

        /// <summary>
        /// The when x = y then z... Note the leading spaces!
        /// </summary>
        protected const string WHEN_CLAUSE = "  WHEN {0} = {1} THEN {2}";

        /// <summary>
        /// The when x <> y then z... Note the leading spaces!
        /// </summary>
        protected const string WHEN_NOEQ_CLAUSE = "  WHEN {0} <> {1} THEN {2}";


        /// <summary>
        /// Defines the SQL operator portion of an equality clause.  It requires {0} and {1} to
        /// be filled in with the fields you want to compare to.
        /// </summary>
        protected const string SQL_EQUAL_OPERATOR = " ({0} = {1})";
        #endregion

        #region Inherited and force-implemented properties

        /// <summary>
        /// Get the type of the enum that defines the queriable columns for this query.
        /// </summary>
        public abstract Type ListViewEnumType { get; }

        /// <summary>
        /// Get the column name from the given column enum.
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        internal abstract string ColumnNameFromEnum(Enum value);

        /// <summary>
        /// Get the fully qualified column name of the given column enum.
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public abstract string FullColumnNameFromEnum(Enum value);

        /// <summary>
        /// Appends any JOIN clause elements to the sql statement being built based on the provided parameters.
        /// </summary>
        /// <param name="sql">The sql statement being built.</param>
        /// <param name="settings">Should include the column names that are being requested if building for a selective query.</param>
        protected abstract void AppendJoinClause(StringBuilder sql, QuerySpecification settings);

        /// <summary>
        /// Returns the friendly value of the column described by the given enum.
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public virtual string ResultColumnNameFromEnum(Enum value)
        {
            return EnumDescriptions.GetDescription(value);
        }

        /// <summary>
        /// Get the real name of the primary table that this Query retrieves data from.
        /// </summary>
        public virtual string TableName
        {
            get { return string.Empty; }
        }

        /// <summary>
        /// Get the results table name that is actually returned by this query.  This is usually
        /// the same as the table name, but there are times when it needs to be an
        /// alias name.
        /// </summary>
        public virtual string ResultTableName
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return RawResultTableName; }
        }

        /// <summary>
        /// Get the table name/alias that this query uses when getting column data.  This
        /// is mostly used when you're building additional SELECT statements later and
        /// need to get at this information.  Blank by default.  
        /// Generally, this will return a value if ANY joins are included in the query.
        /// </summary>
        public virtual string RawResultTableName
        {
            get { return string.Empty; }
        }

        /// <summary>
        /// Get the dictionary that holds each enum associated to its full column name/sql alias.
        /// </summary>
        public virtual Dictionary<Enum, string> AliasDictionary
        {
            get
            {
                if (m_aliasDictionary == null)
                {
                    m_aliasDictionary = new Dictionary<Enum, string>();
                    FillAliasDictionary();
                }
                return m_aliasDictionary;
            }
        }

        #endregion

        #region Inherited and overrideable methods

        /// <summary>
        /// Fill the dictionary in the AliasDictionary property.  This will only be 
        /// called in the absence of an instance of the m_aliasDictionary member variable.
        /// </summary>
        protected virtual void FillAliasDictionary()
        {
            // Intentionally left blank in the base class.
        }

        /// <summary>
        /// Add the given enum value to the alias dictionary, using this instance's ResultTableName
        /// and the enum's column name.
        /// </summary>
        /// <param name="value"></param>
        protected virtual void AddSimpleColumnToAliasDictionary(Enum value)
        {
            // Form the column name, add it to the dictionary.
            AliasDictionary.Add(value, BuildColumnName(ResultTableName, ColumnNameFromEnum(value)));

        }
        #endregion

        #region Constructors

        /// <summary>
        /// The protected constructor so that we don't get instances left and right!
        /// </summary>
        protected BaseQLO() { }

        #endregion

        #region Utility methods

        /// <summary>
        /// Builds a valid representational string of a column to be used in queries, using the given alias and column name.
        /// This assumes that the alias and the column name are unquoted, and handles this transparently for the caller.
        /// </summary>
        /// <param name="alias">The alias of the table that this column is a part of, or some other scoping identifier.</param>
        /// <param name="columnName">The name of the column itself.</param>
        /// <returns></returns>
        internal string BuildColumnName(string alias, string columnName)
        {
            // semi-handle blank or null column names...
            if (string.IsNullOrEmpty (columnName))
            {
                columnName = BaseQLO.SQL_NULL_FIELD;
            }
            else
            {
                columnName = DbManager.Instance.FormatIdentifier (columnName);
                if (!string.IsNullOrEmpty(alias))
                {
                    columnName = alias + BaseQLO.SQL_TABLE_COLUMN_SEPARATOR + columnName;
                }
            }
            return columnName;
        }

        #endregion

        #region Default Execute Proceedures

        /// <summary>
        /// Get the results of the query from the call with the given settings.
        /// </summary>
        /// <param name="settings"></param>
        /// <param name="dbOperation"></param>
        /// <returns></returns>
        public override DataSet Execute(QuerySettings settings, DbOperationContext dbOperation)
        {
            // return a new recordset based on what we're told...
            QuerySpecification querySettings = settings as QuerySpecification;

            if (querySettings == null)
            {
                return null;
            }

            System.Data.IDbCommand cmd = dbOperation.CreateCommand();
            cmd.CommandType = CommandType.Text;
            cmd.CommandText = BuildBasicSelectSql (querySettings, cmd);

            IDbDataAdapter adapter = dbOperation.CreateDataAdapter(cmd);
            DataSet ret = new DataSet();
            dbOperation.FillDataAdapter(adapter, ret);
            return ret;
        }

        /// <summary>
        /// Build the basic SQL statement used to select data from a text query.  This 
        /// will include the calls to build the specific joins and field outputs.  This should
        /// be used by ALL derived query classes, and used to append to in the derived classes
        /// if needed.
        /// </summary>
        /// <param name="settings">The settings passed to the execute call.</param>
        /// <returns></returns>
        protected virtual string BuildBasicSelectSql(QuerySpecification settings,
            System.Data.IDbCommand command)
        {
            // Create Find String
            StringBuilder sql = new StringBuilder("SELECT ");

            // Set Selected Fields
            if (!this.AppendSelectColumns (sql, settings))
                sql.Append ("*");

            // Make table queries with entity joins
            this.AppendFromClause (sql);

            this.AppendJoinClause(sql, settings);

            // Make Link query
            this.AppendWhereClause (sql, settings, command);

            this.AppendUnionClause (sql, settings, command);

            return sql.ToString ();
        }

        /// <summary>
        /// Appends the SQL Select Columns portions of a Query to the given Sql
        /// string builder object.  Generally these are pulled from the provided
        /// QuerySpecification, with some Distinct Select Column checking thrown 
        /// in for good measure.
        /// </summary>
        /// <param name="sql">The Sql string builder to be appending the Select Column
        /// information to.</param>
        /// <param name="settings">The QuerySpecification to use in pulling out
        /// the needed Select Column information.</param>
        protected virtual bool AppendSelectColumns (StringBuilder sql, QuerySpecification settings)
        {
            bool firstPass = false;

            if (settings.Distinct)
            {
                sql.Append ("DISTINCT ");
            }

            if (settings.SelectColumns.Count > 0)
            {
                foreach (Enum col in settings.SelectColumns)
                {
                    // some of the "dynamically laid out" columns are passing empty enum
                    // values, so skip those here...
                    if (string.IsNullOrEmpty (FullColumnNameFromEnum (col)))
                    {
                        continue;
                    }
                    if (firstPass)
                    {
                        sql.Append ( ", " );
                    }
                    
                    string columnName = FullColumnNameFromEnum (col);
                    string columnAlias = ResultColumnNameFromEnum (col);

                    if (string.IsNullOrEmpty (columnAlias))
                    {
                        columnAlias = col.ToString ();
                    }

                    sql.Append (string.Format ("{0} as {1}", columnName, DbManager.Instance.FormatIdentifier (columnAlias)));

                    firstPass = true;
                }
            }
            return firstPass;
        }

        /// <summary>
        /// Appends the FROM  clause portion of a Query to the given Sql
        /// string builder object.  This, for the base class level, will simply
        /// add the Table Name of the underlying table.
        /// </summary>
        /// <param name="sql">The Sql string builder to be appending the Select Column
        /// information to.</param>
        protected virtual void AppendFromClause (StringBuilder sql)
        {
            sql.Append (string.Format (SQL_FROM_ALIAS, TableName, ResultTableName));
        }

        /// <summary>
        /// Appends the WHERE clause portion to the provided Sql StringBuilder,
        /// using the supplied QuerySpecification.
        /// </summary>
        /// <param name="sql">The Sql StringBuilder to append the WHERE statement to.</param>
        /// <param name="settings">The QuerySpecification object to obtain the 
        /// necessary information from.</param>
        protected virtual void AppendWhereClause (StringBuilder sql, QuerySpecification settings, System.Data.IDbCommand command)
        {
            // Deactivate, if needed
            if (settings.HideInactive)
            {
                bool isSelectable = false;
                Enum inactiveEnum = null;

                try
                {
                    inactiveEnum = (Enum)Enum.Parse(this.ListViewEnumType, "Inactive", true);
                    isSelectable = true;
                }
                // If none of these conditions have been met, then we're out of luck on filtering for this 
                catch (ArgumentNullException) { /* do nothing */ }
                catch (ArgumentException) { /* do nothing */ }

                if (isSelectable)
                {
                    // Construct a filter for it
                    PropertyFilter checkInactive = new PropertyFilter();
                    checkInactive.Comparison = PropertyFilter.ComparisonOperator.EqualTo;
                    checkInactive.SetComparisonData(inactiveEnum, false);
                    if (settings.Filters.Operands.Count > 0 && settings.Filters.Combination == PropertyFilterGroup.CombinationOperator.Or)
                    {
                        // The caller's Or group is nested whole, so it stays an Or and the
                        // inactive filter is ANDed with all of it.
                        PropertyFilterGroup callerFilters = settings.Filters;
                        settings.Filters = new PropertyFilterGroup();
                        settings.Filters.Operands.Add(callerFilters);
                    }

                    // Add the filter to our group for filtering using this filter.
                    settings.Filters.Operands.Add(checkInactive);
                }
            }

            string whereClause = PropertyFilterHelper.ComposePropertyFilterGroup(command, settings.Filters, AliasDictionary, true);

            if (!String.IsNullOrEmpty (whereClause))
            {
                sql.Append (BaseQLO.SQL_WHERE_CLAUSE);
                sql.Append (whereClause);
            }
        }

        /// <summary>
        /// Append the union clause to the given sql string, using the provided settings.
        /// </summary>
        /// <param name="sql"></param>
        /// <param name="settings"></param>
        public virtual void AppendUnionClause (StringBuilder sql, QuerySpecification settings, System.Data.IDbCommand command)
        {
            if (settings.UnionSpecification != null)
            {
                sql.Append (string.Format (" UNION ({0})", BuildBasicSelectSql (settings.UnionSpecification, command)));
            }
        }

        /// <summary>
        /// Execute this QLO.
        /// </summary>
        /// <param name="settings"></param>
        /// <returns></returns>
        public DataSet Execute(QuerySettings settings)
        {
            DataSet ds  = null;
            DbOperationContext dbContext = null;
            try
            {
                dbContext = DbManager.Instance.GetOperationContext(true);
                ds = Execute(settings, dbContext);
            }
            finally
            {
                if (dbContext != null && dbContext.IsOpen)
                {
                    dbContext.Close();
                }
            }
            return ds;
        }

        #endregion
    }
}
