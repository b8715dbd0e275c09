using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Resources;
using System.Text;
using System.Reflection;
using System.Globalization;
using System.Security.Cryptography;

using Sage.Collaboration;
using Sage.DALRONO.RALNONO.Framework.Common;
using Sage.DALRONO.RALNONO.Framework.Common.Collections.Generic;
using Sage.DALRONO.RALNONO.Framework.DataTypes;

namespace Sage.DALRONO.RALNONO.Framework.DataAccess
{
    /// <summary>
    /// This class provides generic Entity DLOs that build the appropriate SQL
    /// queries required to retrieve data from a data base
    /// </summary>
    public abstract class EntityDLO
    {
        /// <summary>
        /// Database providers supported by this DLO layer
        /// </summary>
        public enum SupportedDatabases
        {
            Pervasive,
            MySql,
            SqlServer,
            RAW
        }
        /// <summary>
        /// This member variable tells us which database we are using.
        /// </summary>
        private static SupportedDatabases S_DatabaseProvider = SupportedDatabases.MySql;

        /// <summary>
        /// Gets or sets the Database Provider that this data application will access
        /// </summary>
        public static SupportedDatabases DatabaseProvider
        {
            set
            {
                if (S_SqlStringManager != null)
                {
                    // Changing the provider drops the cached manager so the next SqlStringManager
                    // read loads the other engine's templates; setting the same value keeps it.
                    if (DatabaseProvider != value)
                    {
                        S_SqlStringManager = null;  // Need to recreate the resource manager
                    }
                }

                S_DatabaseProvider = value;
            }
            get
            {
                return S_DatabaseProvider;
            }
        }
        /// <summary>
        /// This instance is responsible for tracking and accessing all the SQL
        /// strings that will be required to communicate with the data source.
        /// The application will need to locate the SQL strings for the data
        /// source type and initialize this instance as required.
        /// </summary>
        protected static ResourceManager S_SqlStringManager;

        /// <summary>
        /// The logger shared by all DLOs.
        /// </summary>
        private static ZenvatoLogFile S_Log;

        /// <summary>
        /// Gets the <see cref="S_SqlStringManager"/> instance after lazy-creating the resource manager
        /// based on the database provide at runtime.
        /// If <see cref="DatabaseProvider"/> is Pervasive, loads SQLStrings.PervasiveSQL.resources,
        /// otherwise loads SQLStrings.SQL.resources.
        /// </summary>
        public static ResourceManager SqlStringManager
        {
            get
            {
                // The manager is built once and cached; access from several threads can build it
                // more than once, and the last one assigned is kept.
                if (S_SqlStringManager == null)
                {
                    // defaults to using the MySql database
                    string filename = "Sage.DALRONO.ACS.Framework.DataAccess.SQLStrings.SQL";

                    if (DatabaseProvider == SupportedDatabases.Pervasive)
                    {
                        filename = "Sage.DALRONO.ACS.Framework.DataAccess.SQLStrings.PervasiveSQL";
                    }


                    S_SqlStringManager = new ResourceManager(filename, Assembly.GetExecutingAssembly());
                }

                return S_SqlStringManager;
            }
        }

        /// <summary>
        /// Gets the logger shared by all DLOs, creating it on first use.
        /// </summary>
        protected static ZenvatoLogFile ClassLogger
        {
            get
            {
                // Built on first use and then shared by every DLO; as above, simultaneous first
                // calls may each create one.
                if (S_Log == null)
                {
                    S_Log = new ZenvatoLogFile(typeof(EntityDLO));
                }

                return S_Log;
            }
        }

        // Operation types used in various overridden function calls
        protected enum DbOperationType
        {
            Delete,
            Insert,
            Update,
            DeleteChildrenOf,
            ClearAssociationsOf,
            // A derived class's own SELECT, passed to Pre/PostExecuteCommand.
            Select
        };

        // Constants for common sql strings
        public const string SQL_STRING_AND = "And";
        public const string SQL_STRING_DELETE_FROM = "DeleteFrom";
        public const string SQL_STRING_IDENTIFIER_LEFT_QUOTE = "IdentifierLeftQuote";
        public const string SQL_STRING_IDENTIFIER_RIGHT_QUOTE = "IdentifierRightQuote";
        public const string SQL_STRING_IN = "In";
        public const string SQL_STRING_INSERT = "Insert";
        public const string SQL_STRING_OR = "Or";
        public const string SQL_STRING_ORDER_BY = "OrderBy";
        public const string SQL_STRING_PARAMETER_PREFIX = "ParameterPrefix";
        public const string SQL_STRING_SELECT = "Select";
        public const string SQL_STRING_SELECT_COUNT = "SelectCount";
        public const string SQL_STRING_SELECT_COUNT_WHERE = "SelectCountWhere";
        public const string SQL_STRING_SELECT_WITH_WHERE = "SelectWithWhere";
        public const string SQL_STRING_SELECT_WITH_ORDER_BY = "SelectWithOrderBy";
        public const string SQL_STRING_SELECT_WITH_ORDER_BY_AND_LIMIT = "SelectWithOrderByAndLimit";
        public const string SQL_STRING_SELECT_WITH_WHERE_AND_LIMIT = "SelectWithWhereAndLimit";
        public const string SQL_STRING_SELECT_WITH_WHERE_AND_ORDER_BY = "SelectWithWhereAndOrderBy";
        public const string SQL_STRING_SELECT_WITH_WHERE_AND_ORDER_BY_AND_LIMIT = "SelectWithWhereAndOrderByAndLimit";
        public const string SQL_STRING_SORT_ASCENDING = "AscendingSort";
        public const string SQL_STRING_SORT_DESCENDING = "DescendingSort";
        public const string SQL_STRING_TABLE_LEFT_QUOTE = "TableLeftQuote";
        public const string SQL_STRING_TABLE_RIGHT_QUOTE = "TableRightQuote";
        public const string SQL_STRING_UPDATE = "Update";
        public const string SQL_STRING_WHERE = "Where";
        public const string SQL_STRING_WILDCARD = "Wildcard";
        public const string SQL_STRING_ESCAPE = "Escape";

        /// <summary>
        /// Initializes a new instance of the <see cref="EntityDLO"/> class.
        /// </summary>
        protected EntityDLO()
        {
        }

        /// <summary>
        /// This property is the string that is to be used as the table name in queries.
        /// </summary>
        public abstract string TableName
        {
            get;
        }

        /// <summary>
        /// Gets the names of all columns that make up a business object's revision.
        /// </summary>
        /// <value>The names of all columns that make up a business object's revision.</value>
        public abstract string RevisionColumnNames
        {
            get;
        }

        /// <summary>
        /// This property is used to get the list of columns constituting the primary key of the data record
        /// </summary>
        public abstract string PrimaryKeyColumnNames
        {
            get;
        }

        /// <summary>
        /// Creates a new empty (derived) DHO.
        /// </summary>
        /// <returns>The newly created DHO.</returns>
        public abstract EntityDHO CreateDHO();

        /// <summary>
        /// Returns BizObject key populated from the next row in the result set of the command being executed on the given reader.
        /// </summary>
        /// <param name="reader">Database connection providing information about the current record</param>
        /// <returns>A partially filled BizObject class representing the key of the record currently point by the reader</returns>
        public abstract KeyInfoBase GetKeyFromReader(IDataRecord reader);

        /// <summary>
        /// Gets a revision from the reader at the specified column index. The calling code is to reset the reader to its original state.
        /// </summary>
        /// <param name="reader">The reader from whose current position a revision will be retrieved.</param>
        /// <param name="columnIndex">The index of the first column containing a revision value.</param>
        /// <returns>The revision of the record corresponding to the dho at the specified index.</returns>
        public abstract Revision GetRevisionFromReader(IDataRecord reader, int columnIndex);

        /// <summary>
        /// Gets the names of the columns that make up the given key.
        /// </summary>
        /// <param name="key">The key whose column names are requested.</param>
        /// <returns>The names of the key columns.</returns>
        protected abstract string[] LookupKeyColumnNames(KeyInfoBase key);

        /// <summary>
        /// This property is used to get the default order by string to sort the results
        /// </summary>
        protected virtual string DefaultOrderByColumns
        {
            get
            {
                return null;
            }
        }

        // Returns the name of the whole BizObject type
        protected virtual string BOName
        {
            get
            {
                string boName = GetType().Name;

                // DLO is appended by the derived DLO classes, remove it
                if (3 < boName.Length)
                {
                    boName = boName.Substring(0, boName.Length - 3);
                }

                return boName;
            }
        }

        // Gets the where filter to be used by this DLO, called from BuildSelectKeysCommand 
        //and AppendWhereClause()
        protected virtual string WhereFilter
        {
            get
            {
                return null;
            }
        }

        /// <summary>
        /// This BizObject keeps track of the last command executed
        /// It is used to make sure that the generate SQL commands are reused
        /// </summary>
        public LastDbCommand LastCommand
        {
            get
            {
                return m_lastCommand;
            }
            set
            {
                m_lastCommand = value;
            }
        }
        private LastDbCommand m_lastCommand;     // Last db command

        protected virtual ZenvatoLogFile Log
        {
            get
            {
                return EntityDLO.ClassLogger;
            }
        }

        /// <summary>
        /// Merge rule.
        /// </summary>
        public TableMergeRule MergeRule
        {
            get
            {
                return m_mergeRule;
            }
            set
            {
                m_mergeRule = value;
            }
        }
        private TableMergeRule m_mergeRule;     // Merge rule

        /// <summary>
        /// Gets the <see cref="DbOperationContext"/> for the database connection associated with this thread.
        /// </summary>
        /// <param name="openConnection"><see langword="true"/> if the connection should be opened in the returned
        /// <paramref name="DbOperationContext"/>; otherwise <see langword="false"/> if the connection should remain closed.</param>
        /// <returns>The <see cref="DbOperationContext"/> representing this thread's database connection and (by default) an associated active transaction.</returns>
        public virtual DbOperationContext GetDbOperationContext(bool openConnection)
        {
            return DbManager.Instance.GetOperationContext(openConnection);
        }

        /// <summary>
        /// A context on a secondary connection (see <see cref="DbManager.GetOperationContext(bool, bool)"/>),
        /// through this DLO's own choice of database.
        /// </summary>
        public DbOperationContext GetDbOperationContext(bool openConnection = true, bool useSecondaryConnection = false)
        {
            return GetDbOperationContext(openConnection || useSecondaryConnection);
        }

        /// <summary>
        /// This method is used to add the command parameter for a record being inserted
        /// </summary>
        /// <param name="baseDHO">The DHO image of the object that should be saved</param>
        /// <param name="command">The database operation defining the command whose parameters should be set</param>
        /// <param name="isReusingCmd">True if we are reusing a command, False otherwise</param>
        protected virtual void AddInsertCommandParametersForDHO(EntityDHO baseDHO, IDbCommand command, DbOperationContext dbOperation, bool isReusingCmd)
        {
            // Base class does nothing... this needs to be overridden
        }

        /// <summary>
        /// This method is used to add the command parameter for the mentioned update group
        /// </summary>
        /// <param name="groupNumber">The delayed loaded group</param>
        /// <param name="isReusingCmd">True if we are reusing a command, False otherwise</param>
        /// <param name="baseDHO">The DHO image of the object that should be saved</param>
        protected virtual void AddUpdateCommandParametersForDHO(int groupNumber, EntityDHO baseDHO, IDbCommand command, DbOperationContext dbOperation, bool isReusingCmd)
        {
            // Base class does nothing... this needs to be overridden
        }
        /// <summary>
        /// This method is used to add the where clause parameter for the mentioned update group
        /// </summary>
        /// <param name="groupNumber">The delayed loaded group</param>
        /// <param name="baseDHO">The DHO image of the object that should be saved</param>
        /// <param name="command">The database operation defining the command whose parameters should be set</param>
        /// <param name="isReusingCmd">True if we are reusing a command, False otherwise</param>
        protected virtual void AddUpdateWhereParametersForDHO(int groupNumber, EntityDHO baseDHO, IDbCommand command, DbOperationContext dbOperation, bool isReusingCmd)
        {
            // Base class does nothing... this needs to be overridden
        }

        /// <summary>
        /// This method fills the EntiryDHO object using the DbRecord for 
        /// the group of data to be filled 
        /// </summary>
        /// <param name="groupNumber">Group number of the BO that needs to be loaded</param>
        /// <param name="record">The database record</param>
        /// <param name="dho">The dho object that should be filled from the record for the given group</param>
        /// <param name="currentColumn">Gets or sets the column index of the reader to start reading from</param>
        protected virtual void FillDHOFromReader(int groupNumber, IDataRecord record, EntityDHO dho, ref int currentColumn)
        {
            // Do nothing, need to be implemented by the derived class
        }

        /// <summary>
        /// This function retrieves the Sql commands to save a group
        /// The default implementation should be overridden by derived classes which have multiple tables associated with them
        /// </summary>
        /// <param name="groupNumber">groupNumber for saving the object</param>
        /// <param name="sqlCommand">Update command corresponding to the group number</param>
        /// <param name="commandType">commandType for the sql command</param>
        protected virtual void GetUpdateCommandForGroup(int groupNumber, out string sqlCommand, out CommandType commandType)
        {
            commandType = CommandType.Text;
            string sqlString = SqlStringManager.GetString(SQL_STRING_UPDATE);
            sqlCommand = string.Format(sqlString,
                                                        TableName,
                                                        GetUpdateColumnsForGroup(groupNumber),
                                                        GetWhereClause());
        }
        /// <summary>
        /// Gets the where clause used to search for a record to update
        /// </summary>
        protected virtual string GetWhereClause()
        {
            return String.Empty;
        }

        /// <summary>
        /// This function retrieves the Sql commands to save a group
        /// The default implementation should be overridden by derived classes which have multiple tables associated with them
        /// </summary>
        /// <param name="groupNumber">		groupNumber for saving the object</param>
        protected virtual string GetUpdateColumnsForGroup(int groupNumber)
        {
            return String.Empty;
        }

        /// <summary>
        /// This function returns the columns to be used in the select statement
        /// Used for loading an BO
        /// Must be overridden by any DLO that is associated with 
        /// a BO having multiple tables or joins
        /// </summary>
        /// <param name="groupNumber">groupNumber for fields for the object</param>
        protected virtual string SelectFieldsForGroup(int groupNumber)
        {
            // Return an empty string
            return String.Empty;
        }

        /// <summary>
        /// This function retrieves the join clause to be included in the Sql
        /// command while loading a BO from database
        /// Default implementation should be overridden by derived BOs which have multiple tables or joins associated
        /// </summary>
        /// <param name="groupNumber">groupNumber for the join clause partcular to the group being loaded</param>
        /// <returns> A string containing the join clause</returns>
        protected virtual string JoinClauseForGroup(int groupNumber)
        {
            return String.Empty;
        }

        /// <summary>
        /// This method is used to replace tables and fields that have been tokenized
        /// </summary>
        /// <param name="clause">
        /// The <see cref="StringBuilder"/> containing the where or order by clause to be corrected.
        /// </param>
        protected virtual void ReplaceTokenizedFields(StringBuilder clause)
        {
            // This base class implementation does nothing.
            // Derived DLO classes that have custom columns or tables should override this method.
        }

        /// <summary>
        /// This method appends the SELECT portion of the SQL query string for the load.
        /// </summary>
        /// <param name="groupNumber">The group for load.</param>
        /// <param name="sqlCmd">The <see cref="StringBuilder"/> to which the SELECT text should be appended.</param>
        protected virtual void AppendSelectClauseForLoad(int groupNumber, StringBuilder sqlCmd)
        {
            string sqlString = SqlStringManager.GetString(SQL_STRING_SELECT);
            sqlCmd.AppendFormat(sqlString, SelectFieldsForGroup(groupNumber), TableName);
            sqlCmd.Append(JoinClauseForGroup(groupNumber));
        }

        /// <summary>
        /// This method appends the "WHERE" column and opening "(" to the string passed in.
        /// </summary>
        /// <param name="sqlCmd">The <see cref="StringBuilder"/> to which the WHERE text should be appended.</param>
        /// <param name="keyInfo">The key to build the WHERE clause from.</param>
        protected virtual void AppendStartOfWhereClause(StringBuilder sqlCmd, KeyInfoBase keyInfo)
        {
            // A multi-column key is written as a set of ORed "(c1=@W0 AND c2=@W1)" groups after
            // WHERE; a single-column key becomes "WHERE col IN (@W0,@W1,...)", and
            // AppendEndOfWhereClause closes that parenthesis.
            if (1 < keyInfo.NumberOfColumnsInKey)
            {
                sqlCmd.AppendFormat(" {0} ", SqlStringManager.GetString(SQL_STRING_WHERE));
            }
            else
            {
                // Append the WHERE clause to begin the code for "where X In ("
                string[] keyNames = LookupKeyColumnNames(keyInfo);
                sqlCmd.AppendFormat(" {0} {1} {2} (", SqlStringManager.GetString(SQL_STRING_WHERE),
                    DbManager.Instance.FormatIdentifier(keyNames[0]), SqlStringManager.GetString(SQL_STRING_IN));
            }
        }

        /// <summary>
        /// This method appends the passed in key to the where clause.
        /// </summary>
        /// <param name="sqlCmd">The <see cref="StringBuilder"/> to which the WHERE text should be appended.</param>
        /// <param name="isReusingCmd">True if we are reusing a command, False otherwise</param>
        /// <param name="keyInfo">The key to build the where clause from.</param>
        /// <param name="command">The database operation defining the command whose parameters should be set.</param>
        /// <param name="isFirstKey">True if this key is the first of those that will be added to the command,
        /// False otherwise.</param>
        protected virtual void AppendKeyToWhereClause(StringBuilder sqlCmd, bool isReusingCmd, KeyInfoBase keyInfo, IDbCommand command, ref bool isFirstKey)
        {
            IDbDataParameter[] parameters = null;
            // A key for which no parameters can be made adds nothing and leaves isFirstKey true;
            // callers check this flag to tell that no key was appended.
            if (CreateDbParametersForKey(keyInfo, out parameters))
            {
                // A key that produces more than one parameter is written as an ANDed group; this
                // must agree with NumberOfColumnsInKey as used in AppendStartOfWhereClause, or the
                // IN form and the group form get mixed.
                bool isConcatenatingToPreviousKey = (1 < parameters.Length);
                if (isConcatenatingToPreviousKey == false)
                {
                    if (isFirstKey)
                    {
                        isFirstKey = false;
                    }
                    else if (isReusingCmd == false)
                    {
                        sqlCmd.Append(",");
                    }

                    // Parameter names come from the current parameter count, e.g. W0, W1, W2, so
                    // they stay unique across every key appended to the same command.
                    string parameterName = DbManager.Instance.FormatParameter("W" + command.Parameters.Count.ToString());
                    // When a command is reused its text already holds the placeholders, so only
                    // the parameters are added again under the same generated names.
                    if (isReusingCmd == false)
                    {
                        sqlCmd.Append(parameterName);
                    }

                    IDbDataParameter parameter = parameters[0];
                    parameter.ParameterName = parameterName;
                    command.Parameters.Add(parameter);
                }
                else
                {
                    if (isFirstKey)
                    {
                        isFirstKey = false;

                        if (isReusingCmd == false)
                        {
                            sqlCmd.Append("(");
                        }
                    }
                    else if (isReusingCmd == false)
                    {
                        sqlCmd.AppendFormat(" {0} (", SqlStringManager.GetString(SQL_STRING_OR));
                    }

                    string[] keyNames = LookupKeyColumnNames(keyInfo);
                    int index = 0;
                    foreach (IDbDataParameter parameter in parameters)
                    {
                        if (index != 0)
                        {
                            if (isReusingCmd == false)
                            {
                                sqlCmd.AppendFormat(" {0} ", SqlStringManager.GetString(SQL_STRING_AND));
                            }
                        }

                        string parameterName = DbManager.Instance.FormatParameter("W" + command.Parameters.Count.ToString());

                        if (isReusingCmd == false)
                        {
                            sqlCmd.AppendFormat("{0}={1}", DbManager.Instance.FormatIdentifier(keyNames[index]), parameterName);
                        }

                        parameter.ParameterName = parameterName;
                        command.Parameters.Add(parameter);

                        ++index;
                    }

                    if (isReusingCmd == false)
                    {
                        sqlCmd.Append(")");
                    }
                }
            }
        }

        /// <summary>
        /// This method appends the ")" to the string passed in if this part of the where clause was a single key
        /// </summary>
        /// <param name="sqlCmd">The full sql command</param>
        protected virtual void AppendEndOfWhereClause(StringBuilder sqlCmd, KeyInfoBase key)
        {
            // Only the single-column IN form opened a parenthesis that needs closing here;
            // multi-column groups close their own.
            if (1 == key.NumberOfColumnsInKey)
            {
                sqlCmd.Append(")");
            }
        }

        /// <summary>
        /// Override in derived classes for any misc functionality that must be carried out before the command is executed
        /// </summary>
        protected virtual void PreExecuteCommand(DbOperationType operation, EntityDHO dho, int groupNumber, DbOperationContext dbOperation, IDbCommand command)
        {
            // Do nothing
        }

        /// <summary>
        /// Override in derived classes for any misc functionality that must be carried out after the command is executed
        /// </summary>
        protected virtual void PostExecuteCommand(DbOperationType operation, EntityDHO dho, int groupNumber, DbOperationContext dbOperation, IDbCommand command)
        {
            // Do nothing
        }

        /// <summary>
        /// This function is called when parent objects are about to be deleted. Each BizObject is required to
        /// implement this function. It is the BizObject's responsibility to delete any child objects of the given parent(s).
        /// </summary>
        /// <param name="parentKey">A key representing a parent that is about to be deleted.</param>
        /// <param name="dbOperation">An operation context representing the connection and transaction to use with this command.</param>
        /// <returns>The number of child objects that were deleted as a result of this operation.</returns>
        public int DeleteChildrenOf(KeyInfoBase parentKey, DbOperationContext dbOperation)
        {
            List<KeyInfoBase> parentKeys = new List<KeyInfoBase>();
            parentKeys.Add(parentKey);

            return DeleteChildrenOf(parentKeys, dbOperation);
        }

        /// <summary>
        /// This function is called when parent objects are about to be deleted. Each BizObject is required to
        /// implement this function. It is the BizObject's responsibility to clear any associations or references to
        /// the given parent(s).
        /// </summary>
        /// <remarks>The implementation of this method should assume that the related relationship exists.
        /// That is, we shouldn't require that the records to be cleared themselves must be locked in order to work.</remarks>
        /// <param name="parentKey">A key representing a parent that is about to be deleted.</param>
        /// <param name="dbOperation">An operation context representing the connection and transaction to use with this command.</param>
        /// <returns>The number of clear associations that were modified as a result of this operation.</returns>
        public int ClearAssociationsOf(KeyInfoBase parentKey, DbOperationContext dbOperation)
        {
            List<KeyInfoBase> parentKeys = new List<KeyInfoBase>();
            parentKeys.Add(parentKey);

            return ClearAssociationsOf(parentKeys, dbOperation);
        }

        /// <summary>
        /// This function is called when parent objects are about to be deleted. Each BizObject is required to
        /// implement this function. It is the BizObject's responsibility to delete any child objects of the given parent(s).
        /// </summary>
        /// <param name="parentKeys">A collection of keys pointing to the parents that are about to be deleted.</param>
        /// <param name="dbOperation">An operation context representing the connection and transaction to use with this command.</param>
        /// <returns>The number of child objects that were deleted as a result of this operation.</returns>
        public virtual int DeleteChildrenOf(List<KeyInfoBase> parentKeys, DbOperationContext dbOperation)
        {
            return 0;
        }

        /// <summary>
        /// This function is called when parent objects are about to be deleted. Each BizObject is required to
        /// implement this function. It is the BizObject's responsibility to clear any associations or references to
        /// the given parent(s).
        /// </summary>
        /// <remarks>The implementation of this method should assume that the related relationship exists.
        /// That is, we shouldn't require that the records to be cleared themselves must be locked in order to work.</remarks>
        /// <param name="parentKeys">A collection of keys pointing to the parents that are about to be deleted.</param>
        /// <param name="dbOperation">An operation context representing the connection and transaction to use with this command.</param>
        /// <returns>The number of associations that were cleared as a result of this operation.</returns>
        public virtual int ClearAssociationsOf(List<KeyInfoBase> parentKeys, DbOperationContext dbOperation)
        {
            return 0;
        }

        /// <summary>
        /// Objects of type DLO can call this function to delete objects of its type when the parent objects are about to be deleted.
        /// DLOs can use this function to delete objects of their type that are associated with parent objects of a different type.
        /// Used to delete related objects before calling DeleteForParents on the parent object.
        /// </summary>
        /// <param name="parentDLOType">The type of the parent DLO that spawned this delete.</param>
        /// <param name="parentKeys">List of the KeyInfo object for the parent entities that are being deleted.</param>
        /// <param name="dbOperation">An operation context representing the connection and transaction to use with this command.</param>
        /// <returns>The number of records deleted.</returns>
        /// For example, the DLO for a PRCodeBO can call this function and pass in the PRCode type and the list of PRCode
        /// keys for the codes that are about to be deleted.  The DLO would then find all objects of its type that 
        /// are related to the PRCode, such as PREmployee objects, and delete them.
        public virtual int DeleteForParents(Type parentDLOType, List<KeyInfoBase> parentKeys, DbOperationContext dbOperation)
        {
            return 0;
        }

        /// <summary>
        /// Objects of type DLO can call this function to clear associations with objects that are being deleted.
        /// DLOs can use this function to clear associations with its type in other objects.
        /// Used to Clear associations on a parent object when the parent object is being deleted.
        /// </summary>
        /// <param name="parentDLOType">The type of the parent DLO that spawned this call to clear associations.</param>
        /// <param name="parentKeys">List of the KeyInfo objects for entities that are being deleted.</param>
        /// <param name="dbOperation">An operation context representing the connection and transaction to use with this command.</param>
        /// <returns>The number of records with associations cleared.</returns>
        /// For example, the DLO for a PRCodeBO can call this function to clear associations in PREmployee objects that
        /// reference PRCode objects.
        /// 
        /// NOTE THIS FUNCTION IS CURRENTLY NOT USING ANY OF ITS ARGUMENTS!
        public virtual int ClearAssociationsForParents(Type parentDLOType, List<KeyInfoBase> parentKeys, DbOperationContext dbOperation)
        {
            return 0;
        }

        /// <summary>
        /// This function deletes all BOs of the particular type
        /// </summary>
        /// <param name="keyCollection"> This is a collection of keys of the BOs to be deleted</param>
        public virtual void DeleteKeys(ICollection keyCollection)
        {
            using (DbOperationContext dbOperation = GetDbOperationContext(true))
            {
                DeleteKeys(keyCollection, dbOperation);
            }
        }

        /// <summary>
        /// Deletes all records of this type matching the given conditions.
        /// </summary>
        /// <param name="whereConditions">The conditions (excluding the WHERE keyword) the records must match.</param>
        public void DeleteAll(string whereConditions)
        {
            DeleteAll(whereConditions, null);
        }

        /// <summary>
        /// This function deletes all BOs of the particular type
        /// </summary>
        /// <param name="whereConditions">The conditions (excluding the WHERE keyword) the records must match.</param>
        /// <param name="parameters">The parameters referenced by the conditions.</param>
        public virtual void DeleteAll(string whereConditions, List<IDbDataParameter> parameters)
        {
            // Get a connection
            using (DbOperationContext dbOperation = GetDbOperationContext(true))
            {
                using (IDbCommand command = dbOperation.CreateCommand())
                {
                    command.CommandType = CommandType.Text;

                    command.CommandText = "DELETE FROM " + TableName;

                    if (!String.IsNullOrEmpty(whereConditions))
                    {
                        // whereConditions is joined in as raw SQL text; parameters are added only
                        // when conditions are given, and their names must match those used in the
                        // text.
                        command.CommandText += " WHERE " + whereConditions;

                        if (parameters != null && parameters.Count > 0)
                        {
                            foreach (IDbDataParameter pmArg in parameters)
                            {
                                command.Parameters.Add(pmArg);
                            }
                        }
                    }

                    command.ExecuteNonQuery();
                }
            }
        }

        /// <summary>
        /// This function deletes all BOs of the particular type
        /// </summary>
        /// <param name="keyCollection">A collection containing the keys of the BOs to be deleted</param>
        /// <param name="dbOperation">Gets the <see cref="DbOperationContext">database operation context</see> to use
        /// for this delete operation.</param>
        public virtual void DeleteKeys(ICollection keyCollection, DbOperationContext dbOperation)
        {
            //Check if the table is part of a capture
            CollaborationUtil.Instance.CheckOperationCaptureValid(this.TableName, dbOperation);

            // Create a command
            using (IDbCommand command = dbOperation.CreateCommand())
            {
                command.CommandType = CommandType.Text;

                // On Pervasive the delete command is remembered with the key count, so a later
                // command of the same shape can be matched against it.
                if (DatabaseProvider == SupportedDatabases.Pervasive)
                {
                    LastCommand = new LastDbCommand(command, LastDbOperationType.Delete, 0, keyCollection.Count);
                    dbOperation.LastCommand = LastCommand;
                }

                StringBuilder sql = new StringBuilder();
                string deleteFromString = SqlStringManager.GetString(SQL_STRING_DELETE_FROM);

                sql.AppendFormat(deleteFromString, TableName);

                KeyInfoBase keyInfo = null;
                bool first = true;
                foreach (KeyInfoBase currKeyInfo in keyCollection)
                {
                    keyInfo = currKeyInfo;
                    if (first)
                    {
                        AppendStartOfWhereClause(sql, currKeyInfo);
                    }

                    AppendKeyToWhereClause(sql, false, currKeyInfo, command, ref first);
                }

                // first stays true only when no key produced any parameters; that key is then
                // reported as not found rather than running a DELETE with a broken WHERE.
                if (first)
                {
                    //Something got wrong here - there are not keys in the collection
                    IEnumerator enumerator = keyCollection.GetEnumerator();
                    if (enumerator.MoveNext())
                    {
                        KeyInfoBase badKey = enumerator.Current as KeyInfoBase;
                        throw new DataTypes.RecordNotFoundException(badKey.ToString(), "The record with the given key does not exist.");
                    }
                }

                // keyInfo here is the last key enumerated; it only decides whether to close the IN
                // list, which assumes every key in the collection has the same number of columns.
                AppendEndOfWhereClause(sql, keyInfo);

                command.CommandText = sql.ToString();

                Log.DebugFormat(LogFile.LogCategory.DLO, "Deleting {0} {1}(s): {2}",
                    keyCollection.Count.ToString(), GetType().Name, Helpers.DumpCommandAndParameters(command));

                PreExecuteCommand(DbOperationType.Delete, null, 0, dbOperation, command);

                // Execute the command and get the number of rows affected
                int rowsAffected = command.ExecuteNonQuery();
                // Every key must delete exactly one row; any other count is treated as a
                // concurrency failure, with a not-found inner exception only when a single key was
                // given.
                if (rowsAffected != keyCollection.Count)
                {
                    Log.Error(LogFile.LogCategory.Debug, GetType().Name + " concurrency error");

                    Exception innerException = null;
                    if (keyCollection.Count == 1)
                    {
                        foreach (KeyInfoBase key in keyCollection)
                        {
                            innerException = new DataTypes.RecordNotFoundException(key.ToString(), "The record with the given key does not exist.");
                            break;
                        }
                    }

                    throw new DataTypes.ConcurrencyException(GetType().Name + " item to be deleted was not found", innerException);
                }

                // The changeset is captured only after the row count has been checked, so failed
                // deletes are never recorded.
                if (DbInstances.ChangesetRecorder != null)
                {
                    DbInstances.ChangesetRecorder.CaptureChangeset(command, this.TableName, dbOperation);
                }

                PostExecuteCommand(DbOperationType.Delete, null, 0, dbOperation, command);
            }
            CollaborationUtil.Instance.UploadCapturedChangesets(dbOperation);
        }

        /// <summary>
        /// This function deletes the particular BO from the database
        /// </summary>
        /// <param name="keyInfo"> This is the KeyInfo object that would help in identifying the record to be deleted</param>
        /// <param name="dbOperation">An operation context representing the connection and transaction to use with this command.</param>
        protected virtual void DeleteInternal(KeyInfoBase keyInfo, DbOperationContext dbOperation)
        {
            // Extra clean up required for certain objects
            DeleteChildrenOf(keyInfo, dbOperation);
            // Children are deleted and associations cleared before the record itself, so no rows
            // are left pointing at a key that is gone.
            ClearAssociationsOf(keyInfo, dbOperation);

            // Delete the keys and return the dho
            DeleteKeys(new KeyInfoBase[] { keyInfo }, dbOperation);
        }
        /// <summary>
        /// This function retrieves the Sql commands for a group
        /// The default implementation should be overridden by derived classes which have multiple tables associated 
        /// with them
        /// </summary>
        /// <param name="sqlCommand">Delete or insert sql command corresponding to the group number and operation</param>
        /// <param name="commandType">CommandType for the sql command</param>
        protected virtual void GetInsertCommandForGroup(out string sqlCommand, out CommandType commandType)
        {
            commandType = CommandType.Text;

            StringBuilder columnNames = new StringBuilder();
            StringBuilder paramStr = new StringBuilder();
            GetInsertColumns(columnNames, paramStr);

            String insertString = SqlStringManager.GetString(SQL_STRING_INSERT);
            sqlCommand = String.Format(insertString, TableName, columnNames.ToString(), paramStr.ToString());
        }

        /// <summary>
        /// Used to combine the field and parameter values for the insert statement
        /// </summary>
        /// <param name="columnNames">The stringbuilder that will append the field names</param>
        /// <param name="paramStr">The stringbuilder that will append the parameters for the insert statement</param>
        protected virtual void GetInsertColumns(StringBuilder columnNames, StringBuilder paramStr)
        {
            // Base class does nothing... this needs to be overridden
        }

        /// <summary>
        /// Loads the delay group.
        /// </summary>
        /// <param name="dho">The DHO.</param>
        /// <param name="groupNumber">The group number.</param>
        public virtual void LoadDelayLoadedFields(EntityDHO dho, int groupNumber)
        {
            using (DbOperationContext dbOperation = GetDbOperationContext(true))
            {
                LoadDelayLoadedFields(dho, groupNumber, dbOperation);
            }
        }

        /// <summary>
        /// This function loads the group for the object
        /// </summary>
        /// <param name="dho">The given dho that needs to be filled</param>
        /// <param name="groupNumber">The group number of the dho that is to be filled</param>
        /// <param name="dbOperation">The context associated with the database operation to be performed.</param>
        public virtual void LoadDelayLoadedFields(EntityDHO dho, int groupNumber, DbOperationContext dbOperation)
        {
            // Make sure the conncection is open
            if (!dbOperation.IsOpen)
            {
                // Delay-loaded groups need an open connection from the caller; this overload never
                // opens one.
                Log.Error(LogFile.LogCategory.Debug, "Connection is not open");
                throw new InvalidOperationException("The connection must already be open");
            }

            // Initialize the group
            dho.InitializeDelayLoadGroup(groupNumber);

            // Build up the sql string
            StringBuilder sqlCmd = new StringBuilder();
            AppendSelectClauseForLoad(groupNumber, sqlCmd);

            // Create a command
            using (IDbCommand command = dbOperation.CreateCommand())
            {
                KeyInfoBase keyInfo = dho.Key;

                AppendStartOfWhereClause(sqlCmd, keyInfo);

                bool first = true;
                AppendKeyToWhereClause(sqlCmd, false, keyInfo, command, ref first);
                // The dho's key produced no parameters, so the record is reported as not found
                // instead of running a query without a WHERE.
                if (first)
                {
                    // Nothing was appended
                    throw new DataTypes.RecordNotFoundException(dho.Key.ToString(), "The record with the given key does not exist.");
                }

                AppendEndOfWhereClause(sqlCmd, keyInfo);

                command.CommandText = sqlCmd.ToString();
                command.CommandType = CommandType.Text;

                Log.DebugFormat(LogFile.LogCategory.DLO, "Loading {0}: {1}", GetType().Name, Helpers.DumpCommandAndParameters(command));

                // Execute the reader
                CommandBehavior behavior = CommandBehavior.SingleResult | CommandBehavior.SingleRow;

                using (IDataReader reader = command.ExecuteReader(behavior))
                {
                    // If no row comes back the group stays unmarked, so it will be loaded again
                    // next time.
                    if (reader.Read())
                    {
                        // Fill in the DHO
                        int column = 0;
                        FillDHOFromReader(groupNumber, reader, dho, ref column);

                        // Mark the group as already loaded
                        dho.MarkGroupAsLoaded(groupNumber);
                    }
                }
            }
        }

        /// <summary>
        /// This function loads a DHO of the particular type given its KeyInfo
        /// </summary>
        /// <param name="keyInfo">The given mulitple that needs to be filled</param>
        /// <param name="dbOperation">The context associated with this database operation to be performed.</param>
        protected virtual EntityDHO LoadInternal(KeyInfoBase keyInfo, DbOperationContext dbOperation)
        {
            EntityDHO dho;
            if (!TryLoadInternal(keyInfo, dbOperation, out dho))
            {
                Log.ErrorFormat(LogFile.LogCategory.Debug, "{0} not found", GetType().Name);
                throw new DataTypes.RecordNotFoundException(keyInfo.ToString(), "Given key does not exist.");
            }

            return dho;
        }

        /// <summary>
        /// This function tries to load a DHO of the particular type given its KeyInfo
        /// </summary>
        /// <param name="keyInfo">The given mulitple that needs to be filled</param>
        /// <param name="dbOperation">The context associated with this database operation to be performed.</param>
        protected virtual Boolean TryLoadInternal(KeyInfoBase keyInfo, DbOperationContext dbOperation, out EntityDHO loadedDHO)
        {
            Boolean success = false;
            loadedDHO = null;
            if (DatabaseProvider == SupportedDatabases.Pervasive)
            {
                // On Pervasive the remembered command is cleared before a load, so a later save
                // cannot match a command from before the load.
                LastCommand = null;
                dbOperation.LastCommand = null;
            }

            List<EntityDHO> collection = LoadRangeInternal(new KeyInfoBase[] { keyInfo }, dbOperation, (EntitySortOrder)null);
            if (null != collection && collection.Count > 0)
            {
                loadedDHO = collection[0];
                success = true;
            }

            return success;
        }

        /// <summary>
        /// Internal implementation for loading a range of DHOs
        /// </summary>
        /// <param name="keys">Collection of keys pointing to the records to be loaded</param>
        /// <param name="dbOperation">The context associated with this database operation to be performed.</param>
        /// <param name="order">Sort order in which the results should be returned</param>
        /// <returns>The loaded DHOs.</returns>
        protected virtual List<EntityDHO> LoadRangeInternal(ICollection keys, DbOperationContext dbOperation, EntitySortOrder order)
        {
            // Make sure the connection is open
            if (!dbOperation.IsOpen)
            {
                Log.Error(LogFile.LogCategory.Debug, "Connection is not open");
                throw new InvalidOperationException("The connection must already be open");
            }

            // Create the collection
            List<EntityDHO> collection = new List<EntityDHO>();

            // An empty key collection loads nothing and returns an empty list, while null means
            // load everything through the filters.
            if (keys == null || keys.Count != 0)
            {
                Log.DebugFormat(LogFile.LogCategory.Trace, "Loading {0} {1}s", keys == null ? "all" : keys.Count.ToString(), GetType().Name);

                // Create the command
                StringBuilder sqlCmd = new StringBuilder();
                StringBuilder orderByClause = new StringBuilder();

                AppendSelectClauseForLoad(0, sqlCmd);

                using (IDbCommand command = dbOperation.CreateCommand())
                {
                    if (keys != null && keys.Count != 0)
                    {
                        KeyInfoBase keyInfo = null;
                        bool first = true;
                        foreach (KeyInfoBase currKeyInfo in keys)
                        {
                            // The first key alone decides the WHERE form for the whole collection.
                            if (null == keyInfo)
                            {
                                keyInfo = currKeyInfo;
                                AppendStartOfWhereClause(sqlCmd, keyInfo);
                            }

                            AppendKeyToWhereClause(sqlCmd, false, currKeyInfo, command, ref first);
                        }

                        if (first)
                        {
                            //Something went wrong here - none of the keys passed in were appended to the list
                            IEnumerator enumerator = keys.GetEnumerator();
                            if (enumerator.MoveNext())
                            {
                                KeyInfoBase badKey = enumerator.Current as KeyInfoBase;
                                throw new DataTypes.RecordNotFoundException(badKey.ToString(), "The record with the given key does not exist.");
                            }
                        }

                        AppendEndOfWhereClause(sqlCmd, keyInfo);
                    }
                    else
                    {
                        StringBuilder whereClause = new StringBuilder();

                        // Add the where filter part to the command
                        if (WhereFilter != null && WhereFilter != string.Empty)
                        {
                            whereClause.Append(WhereFilter);
                        }

                        // The sort order takes part in the WHERE clause only when it is really an
                        // EntityFilter.
                        if (order != null && order is EntityFilter)
                        {
                            AppendWhereClause(command, whereClause, order, null, false, false);
                        }

                        // WHERE is added only when a filter produced text, since an empty clause
                        // after WHERE would not be valid SQL.
                        if (whereClause.Length > 0)
                        {
                            sqlCmd.AppendFormat(" {0} {1}", SqlStringManager.GetString(SQL_STRING_WHERE), whereClause);
                        }
                    }

                    orderByClause.Length = 0;
                    AppendOrderByClause(command, orderByClause, order, null, false, true);

                    if (0 < orderByClause.Length)
                    {
                        sqlCmd.AppendFormat(" {0} {1}", SqlStringManager.GetString(SQL_STRING_ORDER_BY), orderByClause);
                    }

                    command.CommandText = sqlCmd.ToString();
                    command.CommandType = CommandType.Text;

                    Log.DebugFormat(LogFile.LogCategory.DLO, "Loading {0}: {1}", GetType().Name, Helpers.DumpCommandAndParameters(command));

                    CommandBehavior behavior = CommandBehavior.SingleResult;
                    // A single key can match at most one row, so the reader is told to expect one.
                    if (keys != null && keys.Count == 1)
                    {
                        behavior |= CommandBehavior.SingleRow;
                    }


                    // Execute the reader
                    using (IDataReader reader = command.ExecuteReader(behavior))
                    {
                        // Populate the dho's from the reader
                        while (reader.Read())
                        {
                            EntityDHO dho = CreateDHO();

                            int column = 0;
                            FillDHOFromReader(0, reader, dho, ref column);

                            // Add the DHO to the collection
                            collection.Add(dho);
                        }
                    }
                }
            }

            // Return the collection
            return collection;
        }

        /// <summary>
        /// Internal implementation for loading a range of DHOs
        /// </summary>
        /// <param name="keys">Collection of keys pointing to the records to be loaded</param>
        /// <param name="dbOperation">The context associated with this database operation to be performed.</param>
        /// <param name="loadModifiers">Sort and filter to use when returning the results</param>
        /// <returns>The loaded DHOs.</returns>
        protected virtual List<EntityDHO> LoadRangeInternal(ICollection keys, DbOperationContext dbOperation, Sage.DALRONO.RALNONO.Framework.Common.Collections.Generic.LoadModifiers loadModifiers)
        {
            // Make sure the connection is open
            if (!dbOperation.IsOpen)
            {
                Log.Error(LogFile.LogCategory.Debug, "Connection is not open");
                throw new InvalidOperationException("The connection must already be open");
            }

            // Create the collection
            List<EntityDHO> collection = new List<EntityDHO>();

            if (keys == null || keys.Count != 0)
            {
                Log.DebugFormat(LogFile.LogCategory.Trace, "Loading {0} {1}s", keys == null ? "all" : keys.Count.ToString(), GetType().Name);

                // Create the command
                StringBuilder sqlCmd = new StringBuilder();
                StringBuilder orderByClause = new StringBuilder();

                AppendSelectClauseForLoad(0, sqlCmd);

                // Create a command
                using (IDbCommand command = dbOperation.CreateCommand())
                {
                    // Unlike the other overload, an empty non-null collection reaches this branch,
                    // adds no WHERE, and AppendEndOfWhereClause then receives a null keyInfo.
                    if (keys != null)
                    {
                        KeyInfoBase keyInfo = null;
                        bool first = true;
                        foreach (KeyInfoBase currKeyInfo in keys)
                        {
                            if (null == keyInfo)
                            {
                                keyInfo = currKeyInfo;
                                AppendStartOfWhereClause(sqlCmd, keyInfo);
                            }

                            AppendKeyToWhereClause(sqlCmd, false, currKeyInfo, command, ref first);
                        }

                        if (first)
                        {
                            //Something got wrong here - there are not keys in the collection
                            IEnumerator enumerator = keys.GetEnumerator();
                            if (enumerator.MoveNext())
                            {
                                KeyInfoBase badKey = enumerator.Current as KeyInfoBase;
                                throw new DataTypes.RecordNotFoundException(badKey.ToString(), "The record with the given key does not exist.");
                            }
                        }

                        AppendEndOfWhereClause(sqlCmd, keyInfo);
                    }
                    else
                    {
                        FilterExpression filters = null;
                        if (loadModifiers != null)
                        {
                            filters = loadModifiers.Filters;
                        }

                        // orderByClause is borrowed here to build the WHERE text and is cleared
                        // before the real ORDER BY is built.
                        AppendWhereClause(command, orderByClause, filters);
                        if (orderByClause.Length > 0)
                        {
                            sqlCmd.AppendFormat(" {0} {1}", SqlStringManager.GetString(SQL_STRING_WHERE), orderByClause);
                        }
                    }

                    SortExpressionList sorts = null;
                    if (loadModifiers != null)
                    {
                        sorts = loadModifiers.Sorts;
                    }

                    orderByClause.Length = 0;
                    AppendOrderByClause(command, orderByClause, sorts);
                    if (orderByClause.Length > 0)
                    {
                        sqlCmd.AppendFormat(" {0} {1}", SqlStringManager.GetString(SQL_STRING_ORDER_BY), orderByClause);
                    }

                    command.CommandText = sqlCmd.ToString();
                    command.CommandType = CommandType.Text;

                    Log.DebugFormat(LogFile.LogCategory.DLO, "Loading {0}: {1}", GetType().Name, Helpers.DumpCommandAndParameters(command));

                    CommandBehavior behavior = CommandBehavior.SingleResult;
                    if (keys != null && keys.Count == 1)
                    {
                        behavior |= CommandBehavior.SingleRow;
                    }

                    // Execute the reader
                    using (IDataReader reader = command.ExecuteReader(behavior))
                    {
                        // Populate the dhos from the reader
                        while (reader.Read())
                        {
                            EntityDHO dho = CreateDHO();

                            int column = 0;
                            FillDHOFromReader(0, reader, dho, ref column);

                            // Add the DHO to the collection
                            collection.Add(dho);
                        }
                    }
                }
            }

            // Return the collection
            return collection;
        }
        /// <summary>
        /// This function loads a collection of DHOs of the particular type given a key/id of the parent
        /// This is being used while setting the status of the parent to true
        /// </summary>
        /// <param name="parentKey">The parent key for which records has to be loaded</param>
        /// <param name="dbOperation">The context associated with this database operation to be performed.</param>
        protected virtual List<EntityDHO> LoadChildrenOfInternal(KeyInfoBase parentKey, string[] columnNames, DbOperationContext dbOperation)
        {
            // Create the collection
            List<EntityDHO> collection = new List<EntityDHO>();

            // Create the command
            using (IDbCommand command = dbOperation.CreateCommand())
            {
                StringBuilder orderByClause = new StringBuilder();
                Log.DebugFormat(LogFile.LogCategory.Trace, "Loading {0} matching parent={1}", GetType().Name, parentKey.ToString());

                // Build up the sql string
                StringBuilder sqlCmd = new StringBuilder();
                AppendSelectClauseForLoad(0, sqlCmd);

                // Create the params for the key
                IDbDataParameter[] parameters = null;
                // If no parameters can be made for the parent key, no query runs and an empty list
                // is returned.
                if (CreateDbParametersForKey(parentKey, out parameters))
                {
                    bool firstCol = true;
                    foreach (IDbDataParameter parameter in parameters)
                    {
                        sqlCmd.Append(" ");
                        if (firstCol)
                        {
                            firstCol = false;
                            sqlCmd.Append(SqlStringManager.GetString(SQL_STRING_WHERE));
                        }
                        else
                        {
                            sqlCmd.Append(SqlStringManager.GetString(SQL_STRING_AND));
                        }

                        string paramName = DbManager.Instance.FormatParameter("P" + command.Parameters.Count.ToString());

                        // Column names are matched to parameters by position: the count of
                        // parameters added so far picks the column, so columnNames must list the
                        // parent key columns in the same order as the key's values.
                        sqlCmd.AppendFormat(" {0}={1}", DbManager.Instance.FormatIdentifier(columnNames[command.Parameters.Count]), paramName);
                        parameter.ParameterName = paramName;
                        command.Parameters.Add(parameter);
                    }

                    // Append the order by clause
                    orderByClause.Length = 0;
                    AppendOrderByClause(command, orderByClause, null, null, false, true);
                    if (0 < orderByClause.Length)
                    {
                        sqlCmd.AppendFormat(" {0} {1}", SqlStringManager.GetString(SQL_STRING_ORDER_BY), orderByClause);
                    }

                    command.CommandText = sqlCmd.ToString();
                    command.CommandType = CommandType.Text;

                    Log.DebugFormat(LogFile.LogCategory.DLO, "Loading {0}: {1}", GetType().Name, Helpers.DumpCommandAndParameters(command));

                    // Execute the reader
                    using (IDataReader reader = command.ExecuteReader())
                    {
                        // Populate the dhos from the reader
                        while (reader.Read())
                        {
                            EntityDHO dho = CreateDHO();

                            int column = 0;
                            FillDHOFromReader(0, reader, dho, ref column);

                            // Add the DHO to the collection
                            collection.Add(dho);
                        }
                    }
                }

                return collection;
            }
        }
        /// <summary>
        /// Resolves the relationships between a parent DHO and one of its child DHOs.
        /// </summary>
        /// <param name="parent">The parent DHO.</param>
        /// <param name="child">The child DHO.</param>
        public virtual void ResolveParentRelationships(EntityDHO parent, EntityDHO child)
        {
            // Default implementation doesn't do anything
        }

        /// <summary>
        /// This function retrieves the Sql Statement to save the dho
        /// </summary>
        /// <param name="groupNumber">groupNumber for saving the object</param>
        /// <param name="dho">Dho whose sql command has to be retrieved</param>
        /// <param name="dbOperation">The context associated with this database operation to be performed.</param>
        protected virtual IDbCommand SaveCommandForDHO(int groupNumber, EntityDHO dho, DbOperationContext dbOperation)
        {
            // Retrieve the sql string for the dho
            bool isReusingCmd = false;
            IDbCommand command = null;

            // Check to see if the previous command matches the new save operation we are trying to do
            LastDbOperationType operationType = LastDbOperationType.Update;
            // Only group 0 of a new dho is inserted; the other groups of a new record are written
            // as updates to the row that insert created.
            if (dho.IsAdded && groupNumber == 0)
            {
                operationType = LastDbOperationType.Insert;
            }

            // On Pervasive, a command of the same operation and group is reused, and only its
            // parameter values are reset; the add-parameter overrides get isReusingCmd so they
            // update values rather than add new ones.
            if (DatabaseProvider == SupportedDatabases.Pervasive && dbOperation.DoesLastCommandMatch(LastCommand, operationType, groupNumber))
            {
                command = LastCommand.Command;
                isReusingCmd = true;
            }
            else
            {
                // No match
                command = dbOperation.CreateCommand();

                String sqlCommand;
                CommandType commandType;
                if (dho.IsAdded && groupNumber == 0)
                {
                    GetInsertCommandForGroup(out sqlCommand, out commandType);
                    command.CommandText = sqlCommand;
                    command.CommandType = commandType;
                }
                else
                {
                    GetUpdateCommandForGroup(groupNumber, out sqlCommand, out commandType);
                    command.CommandText = sqlCommand;
                    command.CommandType = commandType;
                }
            }

            // Add in the insert or update parameters for the dho
            if (dho.IsAdded && groupNumber == 0)
            {
                // Insert new row into the table
                AddInsertCommandParametersForDHO(dho, command, dbOperation, isReusingCmd);
            }
            else
            {
                AddUpdateCommandParametersForDHO(groupNumber, dho, command, dbOperation, isReusingCmd);
                AddUpdateWhereParametersForDHO(groupNumber, dho, command, dbOperation, isReusingCmd);
            }

            return command;
        }

        /// <summary>
        /// This function retrieves the sql command for the specified group and saves
        /// the dho (the BO fields contained in the particular group) to the database
        /// </summary>
        /// <param name="groupNumber">groupNumber for saving the object</param>
        /// <param name="dho">Dho whose sql command has to be retrieved</param>
        /// <param name="dbOperation">The context associated with this database operation to be performed.</param>
        protected virtual void SaveInternal(int groupNumber, EntityDHO dho, DbOperationContext dbOperation)
        {
            try
            {
                IDbCommand command = SaveCommandForDHO(groupNumber, dho, dbOperation);

                //Check if the table is part of a capture
                CollaborationUtil.Instance.CheckOperationCaptureValid(this.TableName, dbOperation);

                DbOperationType operation = DbOperationType.Update;
                LastDbOperationType opType = LastDbOperationType.Update;

                // This uses IsAdded alone, so for a new dho a non-zero group, which
                // SaveCommandForDHO builds as an update, is still reported to the pre/post hooks
                // as an insert.
                if (dho.IsAdded)
                {
                    operation = DbOperationType.Insert;
                    opType = LastDbOperationType.Insert;
                }

                // The command is remembered for reuse only when it was newly built, together with
                // its parameter count.
                if (DatabaseProvider == SupportedDatabases.Pervasive && (dbOperation.DoesLastCommandMatch(LastCommand, opType, groupNumber) == false))
                {
                    LastCommand = new LastDbCommand(command, opType, groupNumber, command.Parameters.Count);
                    dbOperation.LastCommand = LastCommand;
                }

                Log.DebugFormat(LogFile.LogCategory.DLO, "Saving {0}: {1}", dho.GetType().Name, Helpers.DumpCommandAndParameters(command));

                PreExecuteCommand(operation, dho, groupNumber, dbOperation, command);

                int rows = command.ExecuteNonQuery();
                // A save must touch exactly one row; otherwise an existence check tells a missing
                // record apart from one changed by someone else.
                if (rows != 1)
                {
                    bool entityExists = DoesEntityExist(dho.Key, dbOperation);
                    Exception innerException = null;
                    if (!entityExists)
                    {
                        innerException = new DataTypes.RecordNotFoundException(dho.Key.ToString(), "The record with the given key does not exist.");
                    }
                    else
                    {
                        innerException = new DataTypes.StaleRecordException("The record has been updated by another user.");
                    }

                    Log.ErrorFormat(LogFile.LogCategory.Debug, "{0} concurrency error", dho.GetType().Name);

                    throw new DataTypes.ConcurrencyException(dho.GetType().Name + " was not saved", innerException);
                }

                if (DbInstances.ChangesetRecorder != null)
                {
                    DbInstances.ChangesetRecorder.CaptureChangeset(command, this.TableName, dbOperation);
                }

                PostExecuteCommand(operation, dho, groupNumber, dbOperation, command);
            }
            catch (Exception e)
            {
                // Throwing e again resets the stack trace to this point, unlike the bare throw
                // used in the public wrappers.
                throw e;
            }
        }

        /// <summary>
        /// Finds out the first key matching the filter and dbOperation passed
        /// </summary>
        /// <param name="isLast">This boolean flag gets populated to true if this record is the last record with the condition matching,False otherwise</param>
        /// <param name="filter">The filter based on which the records are returned</param>
        /// <param name="dbOperation">The dbOperation on the basis of which the records are returned</param>
        /// <returns>The key corresponding to the first record to match the given filter</returns>
        public KeyInfoBase GetFirstKey(out bool isLast, EntityFilter filter, DbOperationContext dbOperation)
        {
            Log.Debug(LogFile.LogCategory.Debug, "Getting first key");
            KeyInfoBase keyInfo = null;
            isLast = true; //assume that there is only one record

            // Create a command
            using (IDbCommand command = dbOperation.CreateCommand())
            {
                BuildSelectKeysCommand(command, filter, null, null, true, true);

                // Execute the reader
                using (IDataReader reader = command.ExecuteReader())
                {
                    // Populate the keyInfo from the reader
                    if (reader.Read())
                    {
                        keyInfo = GetKeyFromReader(reader);
                    }

                    // There is more than just 1 record
                    if (reader.Read())
                    {
                        isLast = false;
                    }
                }
            }

            return keyInfo;
        }

        /// <summary>
        /// Fills in the BizObjectID corresponding to the record after the record provided based on the provided context
        /// </summary>
        /// <param name="dho">The record to be refered to</param>
        /// <param name="isLast">This boolean flag gets populated to true if this record is the last record with the condition matching,False otherwise</param>
        /// <param name="filter">The filter based on which the records are returned</param>
        /// <param name="dbOperation">The dbOperation on the basis of which the records are returned</param>
        /// <returns>Key of the next record to the passed in dho</returns>
        public KeyInfoBase GetNextKey(EntityDHO dho, out bool isLast, EntityFilter filter, DbOperationContext dbOperation)
        {
            Log.Debug(LogFile.LogCategory.Debug, "Getting next key");
            KeyInfoBase keyInfo = null;
            isLast = true; //assume that there is only one record left

            // Create a command
            using (IDbCommand command = dbOperation.CreateCommand())
            {
                BuildSelectKeysCommand(command, filter, null, dho, true, true);

                // Execute the reader
                using (IDataReader reader = command.ExecuteReader())
                {
                    // Populate the keyinfo from the reader
                    if (reader.Read())
                    {
                        keyInfo = GetKeyFromReader(reader);
                    }

                    // There is more than just 1 record
                    if (reader.Read())
                    {
                        isLast = false;
                    }
                }
            }

            return keyInfo;
        }

        /// <summary>
        /// Finds out the Last key matching the filter and dbOperation passed
        /// </summary>
        /// <param name="isFirst">This boolean flag gets populated to true if this record is the first record with the condition matching,False otherwise</param>
        /// <param name="filter">The filter based on which the records are returned</param>
        /// <param name="dbOperation">The dbOperation on the basis of which the records are returned</param>
        /// <returns>The key of the last record matching the conditions</returns>
        public KeyInfoBase GetLastKey(out bool isFirst, EntityFilter filter, DbOperationContext dbOperation)
        {
            Log.Debug(LogFile.LogCategory.Debug, "Getting last key");
            KeyInfoBase keyInfo = null;
            isFirst = true; //assume that there is only one record

            // Create a command
            using (IDbCommand command = dbOperation.CreateCommand())
            {
                BuildSelectKeysCommand(command, filter, null, null, true, false);

                // Execute the reader
                using (IDataReader reader = command.ExecuteReader())
                {
                    // Populate the keyInfo from the reader
                    if (reader.Read())
                    {
                        keyInfo = GetKeyFromReader(reader);
                    }

                    // There is more than just 1 record
                    if (reader.Read())
                    {
                        isFirst = false;
                    }
                }
            }

            return keyInfo;
        }

        /// <summary>
        /// Fills in the BizObjectID corresponding to the record just prior to the record provided, with respect 
        /// to the provided context
        /// </summary>
        /// <param name="dho">The record to be refered to</param>
        /// <param name="isFirst">This boolean flag gets populated to true if this record is the first record with the condition matching,False otherwise</param>
        /// <param name="filter">The filter based on which the records are returned</param>
        /// <param name="dbOperation">The dbOperation on the basis of which the records are returned</param>
        /// <returns>The key of the previos record matching the conditions</returns>
        public KeyInfoBase GetPreviousKey(EntityDHO dho, out bool isFirst, EntityFilter filter, DbOperationContext dbOperation)
        {
            Log.Debug(LogFile.LogCategory.Debug, "Getting previous key");
            KeyInfoBase keyInfo = null;
            isFirst = true; //assume that there is only one record left

            // Create a command
            using (IDbCommand command = dbOperation.CreateCommand())
            {
                BuildSelectKeysCommand(command, filter, null, dho, true, false);

                // Execute the reader
                using (IDataReader reader = command.ExecuteReader())
                {
                    // Populate the keyInfo from the reader
                    if (reader.Read())
                    {
                        keyInfo = GetKeyFromReader(reader);
                    }

                    // There is more than just 1 record
                    if (reader.Read())
                    {
                        isFirst = false;
                    }
                }
            }

            return keyInfo;
        }

        /// <summary>
        /// This function builds the sql string that returns a list of keys
        /// according to the filter criteria
        /// </summary>
        /// <param name="command">Command to build</param>
        /// <param name="filter">Filter containing the sort orders and the where clauses.</param>
        /// <param name="extraColumns">Extra columns that must be returned by the query</param>
        /// <param name="dho">Dho if required for moving in the enumerator</param>
        /// <param name="isForEnumerator">True if this list is for the enumerator and therefore you only get specific entries, false otherwise</param>
        /// <param name="isMovingForward">True if will be looking for the key ahead of the dho</param>
        public virtual void BuildSelectKeysCommand(IDbCommand command, EntityFilter filter, String extraColumns, EntityDHO dho, bool isForEnumerator, bool isMovingForward)
        {
            String extraColumnsStr = String.Empty;
            if (null != extraColumns && 0 < extraColumns.Length)
            {
                extraColumnsStr = ", " + extraColumns;
            }

            // Build up the where clause
            StringBuilder whereClause = new StringBuilder();
            int whereLength = whereClause.Length;

            AppendWhereClause(command, whereClause, filter, dho, isForEnumerator, isMovingForward);

            // Build up the order by clause
            StringBuilder orderByClause = new StringBuilder();
            whereLength = orderByClause.Length;

            AppendOrderByClause(command, orderByClause, filter, dho, isForEnumerator, isMovingForward);

            // Build up the query string and add it to the command object
            int numRows = -1;
            if (isForEnumerator)
            {
                // The enumerator helpers read at most two rows: the first is the key returned, and
                // the presence of a second decides isLast or isFirst.
                numRows = 2;  //limit the number of rows for enumerator
            }

            // Add as a command text
            command.CommandType = CommandType.Text;
            // PrimaryKeyColumnNames comes first in the column list, so GetKeyFromReader can read
            // the key from column 0 onward whatever extra columns follow.
            command.CommandText = EntityDLO.BuildSelectString(TableName,
                                                                            PrimaryKeyColumnNames + " " + extraColumnsStr, whereClause.ToString(), orderByClause.ToString(), numRows);

            Log.DebugFormat(LogFile.LogCategory.DLO, "Using query {0}", Helpers.DumpCommandAndParameters(command));
        }

        /// <summary>
        /// This method is used to create the sql query to have the records ordered by
        /// </summary>
        /// <param name="command">Command object</param>
        /// <param name="orderByText">The select query to which we have to add the order by clause</param>
        /// <param name="filter">Filter container sort orders and the where clauses.</param>
        /// <param name="dho">For ordering the enetrators.</param>
        /// <param name="isForEnumerator">True if this is for enum with only 2 records, false otherwise</param>
        public virtual void AppendOrderByClause(IDbCommand command, StringBuilder orderByText, EntitySortOrder filter, EntityDHO dho, bool isForEnumerator, bool isMovingForward)
        {
            // Process the sort orders
            if (null == filter || false == filter.HasSortOrder)
            {
                if (null != DefaultOrderByColumns)
                {
                    orderByText.AppendFormat(" {0}", DefaultOrderByColumns);
                }
            }
            else
            {
                bool first = true;
                foreach (PropertySortOrder sortOrder in filter.SortOrders)
                {
                    // Append the comma for the spanking new ones
                    if (first)
                    {
                        first = false;
                    }
                    else
                    {
                        orderByText.Append(", ");
                    }

                    string propName = ColumnNameFromEnum(sortOrder.Property);
                    String sortDirection = SqlStringManager.GetString(SQL_STRING_SORT_ASCENDING);
                    // Both branches apply the same rule: the SQL sort is reversed when walking
                    // against the stored direction, so the row next to the current one comes
                    // first.
                    if (dho == null)
                    {
                        // Change the direction of the sort if we are walking
                        if ((isMovingForward && sortOrder.Direction == PropertySortDirection.Descending) ||
                                    (!isMovingForward && sortOrder.Direction == PropertySortDirection.Ascending))
                        {
                            sortDirection = SqlStringManager.GetString(SQL_STRING_SORT_DESCENDING);
                        }
                    }
                    else
                    {
                        // Change the direction of the sort if we are walking
                        if ((isMovingForward && sortOrder.Direction == PropertySortDirection.Descending) ||
                                    (!isMovingForward && sortOrder.Direction == PropertySortDirection.Ascending))
                        {
                            sortDirection = SqlStringManager.GetString(SQL_STRING_SORT_DESCENDING);
                        }
                    }

                    // A sort property with no column name writes nothing, but the comma for it has
                    // already been added, so the order-by text can hold a stray comma.
                    if (null != propName)
                    {
                        orderByText.AppendFormat(" {0} {1}", DbManager.Instance.FormatIdentifier(propName), sortDirection);
                    }
                }
            }

            ReplaceTokenizedFields(orderByText);
        }

        /// <summary>
        /// Appends the order by clause to the sql string specifying the sort orders as dictated in the list.
        /// </summary>
        /// <param name="command">Command object.</param>
        /// <param name="orderByText">The select query to which we have to add the order by clause.</param>
        /// <param name="sortOrderList">The sort expressions to order the results by.</param>
        public virtual void AppendOrderByClause(IDbCommand command, StringBuilder orderByText, SortExpressionList sortOrderList)
        {
            // Process the sort orders
            if (null == sortOrderList || sortOrderList.Count == 0)
            {
                if (null != DefaultOrderByColumns)
                {
                    orderByText.AppendFormat(" {0}", DefaultOrderByColumns);
                }
            }
            else
            {
                bool first = true;
                foreach (SortExpression sortOrder in sortOrderList)
                {
                    // Append the comma for the spanking new ones
                    if (!first)
                    {
                        orderByText.Append(", ");
                    }

                    string propName = ColumnNameFromProperty(sortOrder.PropertyPath);
                    // Here first only becomes false once a column is written, so sort entries with
                    // no column add no comma.
                    if (!string.IsNullOrEmpty(propName))
                    {
                        string sortDirection = sortOrder.IsAscending ? SqlStringManager.GetString(SQL_STRING_SORT_ASCENDING) : SqlStringManager.GetString(SQL_STRING_SORT_DESCENDING);
                        orderByText.AppendFormat(" {0} {1}", DbManager.Instance.FormatIdentifier(propName), sortDirection);

                        first = false;
                    }
                }
            }

            ReplaceTokenizedFields(orderByText);
        }

        /// <summary>
        /// This method is used to create the where clause, appends it to the the existing client where
        /// clause if there is one.
        /// </summary>
        /// <param name="command">Command Object</param>
        /// <param name="whereText">The select query to which we have to add the where clause</param>
        /// <param name="filter">Filter containing the where clauses.</param>
        /// <param name="dho">The dho for moving the enumerator</param>
        /// <param name="isForEnumerator">True if this is for enum with only 2 records, false otherwise</param>
        /// <param name="isMovingForward">True if this is for cache operations, false otherwise</param>
        public virtual void AppendWhereClause(IDbCommand command, StringBuilder whereText, EntitySortOrder filter, EntityDHO dho, bool isForEnumerator, bool isMovingForward)
        {
            // Process the sort orders
            if ((null != dho) && (isForEnumerator) && (null != filter) && (true == filter.HasSortOrder))
            {
                // For sort columns A, B the clause becomes ((A > @LastSort0) OR (A = @S1_0 AND B >
                // @LastSort1)), with the operator flipped by GetComparisonOperator, so it keeps
                // only the rows after (or before) the dho in sort order.
                whereText.Append(" ( ");

                // Generate the where clause for the iterator
                for (int index = 0; index < filter.SortOrders.Count; index++)
                {
                    // OR all the "prefix" where clauses together
                    if (index > 0)
                    {
                        whereText.AppendFormat(" {0}", SqlStringManager.GetString(SQL_STRING_OR));
                    }

                    whereText.Append(" ( ");

                    // AND all the prefix fields together
                    for (int parameterIndex = 0; parameterIndex < index; ++parameterIndex)
                    {
                        PropertySortOrder sortOrder = filter.SortOrders[parameterIndex];

                        string columnName = ColumnNameFromEnum(sortOrder.Property);

                        // Each prefix equality gets its own name from the outer and inner index,
                        // e.g. S2_1 for column 1 inside term 2, so names never collide across OR
                        // terms.
                        string parameterName = DbManager.Instance.FormatParameter("S" + index.ToString() + "_" + parameterIndex.ToString());

                        whereText.AppendFormat(" {0} = {1} {2}", DbManager.Instance.FormatIdentifier(columnName), parameterName, SqlStringManager.GetString(SQL_STRING_AND));

                        AppendValueParameter(command, parameterName, sortOrder, dho);
                    }

                    // Now create the condition for the last piece
                    PropertySortOrder currentSortOrder = filter.SortOrders[index];

                    String columnName2 = ColumnNameFromEnum(currentSortOrder.Property);

                    String comparisonOperator = GetComparisonOperator(isMovingForward, currentSortOrder.Direction);

                    // Each OR term gets its own name from its index, e.g. LastSort0, LastSort1, so
                    // every term's last comparison is bound to its own parameter.
                    string parameterNameLast = DbManager.Instance.FormatParameter("LastSort" + index.ToString());

                    whereText.AppendFormat(" {0} {1} {2}", DbManager.Instance.FormatIdentifier(columnName2), comparisonOperator, parameterNameLast);

                    AppendValueParameter(command, parameterNameLast, currentSortOrder, dho);

                    whereText.Append(" )");
                }

                whereText.Append(" )");
            }

            // Save the where filter to a string
            String whereFilter = WhereFilter;

            // Append the where filter if there is one
            if (whereFilter != null && whereFilter.Length > 0)
            {
                if (whereText.Length != 0)
                {
                    whereText.AppendFormat(" {0} ", SqlStringManager.GetString(SQL_STRING_AND));
                }

                whereText.Append(whereFilter);
            }

            ReplaceTokenizedFields(whereText);
        }

        /// <summary>
        /// Appends the where clause if an order filter is specified
        /// </summary>
        /// <param name="command">Command object</param>
        /// <param name="whereText">The select query to which we have to add the where clause</param>
        /// <param name="filter">Filter containing the where clauses.</param>
        public virtual void AppendWhereClause(IDbCommand command, StringBuilder whereText, FilterExpression filter)
        {
            // Save the where filter to a string
            string whereFilter = WhereFilter;

            // Append the where filter if there is one
            if (whereFilter != null && whereFilter.Length > 0)
            {
                if (whereText.Length != 0)
                {
                    whereText.AppendFormat(" {0} ", SqlStringManager.GetString(SQL_STRING_AND));
                }

                whereText.Append(whereFilter);
            }

            // If we have a filter expression, translate it to the "native" sql based on the sql string manager
            if (null != filter)
            {
                if (whereText.Length != 0)
                {
                    whereText.AppendFormat(" {0} ", SqlStringManager.GetString(SQL_STRING_AND));
                }

                string filterExp = TranslateFilterToSQL(filter, command);
                whereText.Append(filterExp);
            }

            ReplaceTokenizedFields(whereText);
        }

        /// <summary>
        /// Translates the <see cref="FilterExpression">query model</see> to a SQL query that can be appended to the where
        /// clause of the specific DBS being used.
        /// </summary>
        /// <param name="filter">The <see cref="FilterExpression">query model filter</see> containing expressions to be
        /// translated into the sql filter.</param>
        /// <param name="command">The <see cref="IDbCommand">db command</see> to which the filter parameters need to be added.</param>
        /// <returns>A string containing the SQL that should be appended to the "where" clause of the db command.</returns>
        protected virtual string TranslateFilterToSQL(FilterExpression filter, IDbCommand command)
        {
            // Populate the column name of each of the expressions
            TranslateColumnNameFromProperty(filter);

            // Create the DbParameters for the filter
            AddSqlParameters(filter, command);

            // Translate the query model filter into SQL
            return filter.ToSqlString(FilterExpression.FormatString_ParameterizedSQL, SqlStringManager);
        }

        /// <summary>
        /// Translates the <paramref name="filter">filter expression</paramref> given the mapping from property to column name
        /// and populates the name of the column in the filter;
        /// </summary>
        /// <param name="filter">The <see cref="FilterExpression">filter expression</see> to populate with database type names.</param>
        protected virtual void TranslateColumnNameFromProperty(FilterExpression filter)
        {
            if (filter is BinaryFilterExpression)
            {
                BinaryFilterExpression binaryExp = filter as BinaryFilterExpression;
                TranslateColumnNameFromProperty(binaryExp.LeftHandSide);
                TranslateColumnNameFromProperty(binaryExp.RightHandSide);
            }
            else if (filter is PropertyFilterExpression)
            {
                PropertyFilterExpression propFilter = filter as PropertyFilterExpression;
                string columnName = ColumnNameFromProperty(propFilter.PropertyPath);
                // The column name is quoted through FormatIdentifier before it is stored on the
                // expression that ToSqlString renders.
                propFilter.SourcePropertyPath = DbManager.Instance.FormatIdentifier(columnName);
            }
            else if (filter is NegatedPropertyExpression)
            {
                NegatedPropertyExpression propFilter = filter as NegatedPropertyExpression;
                string columnName = ColumnNameFromProperty(propFilter.PropertyPath);
                propFilter.SourcePropertyPath = DbManager.Instance.FormatIdentifier(columnName);
            }
            else if (filter is ContainsExpression)
            {
                ContainsExpression propFilter = filter as ContainsExpression;
                if (propFilter.LeftHandSide is PropertyFilterExpression)
                {
                    this.TranslateColumnNameFromProperty(propFilter.LeftHandSide);
                }
            }
        }

        /// <summary>
        /// Recursively adds parameters to the 'whereText' command for all leaf nodes in the <see cref="FilterExpression">query model</see> tree.
        /// </summary>
        /// <param name="filter">The <see cref="FilterExpression">query model expression tree</see> for which to create and add parameters to the command.</param>
        /// <param name="command">The <see cref="IDbCommand">db command</see> to which the filter parameters need to be added.</param>
        protected virtual void AddSqlParameters(FilterExpression filter, IDbCommand command)
        {
            // NOTE: Omitting the Not and Negate operators for now as that requires changes to the property and its
            //            associated filter.
            if (filter is BinaryFilterExpression)
            {
                BinaryFilterExpression binaryExp = (BinaryFilterExpression)filter;
                this.AddSqlParameters(binaryExp.LeftHandSide, command);
                this.AddSqlParameters(binaryExp.RightHandSide, command);
                return;
            }

            if (filter is ConstantFilterExpression)
            {
                ConstantFilterExpression constantExp = (ConstantFilterExpression)filter;
                IDbDataParameter parameter = this.CreateDbParameter(constantExp.Value);
                command.Parameters.Add(parameter);
            }
            else if (filter is ContainsExpression)
            {
                ContainsExpression containsExp = (ContainsExpression)filter;
                // A direct cast throws when the right-hand side is of another type rather than
                // yielding null.
                ConstantFilterExpression constantRHS = (ConstantFilterExpression)containsExp.RightHandSide;
                if (constantRHS != null)
                {
                    string wildcard = SqlStringManager.GetString(SQL_STRING_WILDCARD);
                    string containsEscape = SqlStringManager.GetString(SQL_STRING_ESCAPE);
                    // The search text is given the engine's wildcard and escape strings from the
                    // resource templates before being bound as one parameter.
                    string parameterValue = containsExp.RHSSqlString(wildcard, containsEscape);

                    IDbDataParameter parameter = this.CreateDbParameter(parameterValue);
                    command.Parameters.Add(parameter);
                }

                this.AddSqlParameters(containsExp.LeftHandSide, command);
            }
            // If its a property, we should already have that column in the select statement, so we needn't do anything here,
            // else recursively process the sub-expressions.
        }

        /// <summary>
        /// Adds a constraint to the filter
        /// </summary>
        /// <param name="command">Command object</param>
        /// <param name="parameterName">The name of the parameter to add</param>
        /// <param name="sortOrder">Sort Order for the paricular property of the entity</param>
        /// <param name="dho">The dho for moving the enumerator</param>
        protected virtual IDbDataParameter AppendValueParameter(IDbCommand command, string parameterName, PropertySortOrder sortOrder, EntityDHO dho)
        {
            // Default implementation, throw unimplemented exception
            throw new NotImplementedException("Subclasses will need to override this to build up specific WHERE clauses");

        }

        /// <summary>
        /// Converts the given BizObject enum to corresponding column name
        /// </summary>
        /// <param name="value">The given BizObject enum</param>
        /// <returns>The corresponding column name</returns>
        public virtual string ColumnNameFromEnum(Enum value)
        {
            // Default implementation just returns null also known as *, the overridden functions should manually
            // build up the name based on the enum.
            return null;
        }

        //New function to evaluate the column name based on the property name
        //This function should evaluate the property name (placed in EntityDHO and derived DHOs;
        //after doing this we don't need the ColumnNameFromEnum()
        /// <summary>
        /// To be appended with corresponding column name
        /// </summary>
        /// <param name="propertyName">The given BizObject property</param>
        /// <returns>The corresponding column name</returns>
        public virtual string ColumnNameFromProperty(string propertyName)
        {
            return null;
        }

        public virtual bool CreateDbParametersForKey(KeyInfoBase keyInfo, out IDbDataParameter[] retParams)
        {
            bool paramWasAdded = false;
            retParams = null;

            if (ValidateKeyLengths(keyInfo))
            {
                ICustomKey customKey = keyInfo.CustomKey;

                // we should only have to create the parameters for the key unless a compound key that
                // kicks in for OR'ing keys, the second key should not have the "," separator. Thus,
                // the out KeyInfoBase needs to be changed to out IDbDataParameter[].
                if (null != customKey)
                {
                    retParams = customKey.CreateDbParametersForKey();
                }
                else
                {
                    retParams = new IDbDataParameter[keyInfo.NumberOfColumnsInKey];

                    for (int partNumber = 0; partNumber < keyInfo.NumberOfColumnsInKey; ++partNumber)
                    {
                        retParams[partNumber] = CreateDbParameter(keyInfo.KeyValue(partNumber));
                    }
                }

                paramWasAdded = (retParams != null);
            }

            return paramWasAdded;
        }

        /// <summary>
        /// Check whether the sets of keys in a keyInfo fit the corresponding
        /// min and max lengths required by the provider.
        /// Returns true if they do in fact fit.
        /// </summary>
        /// <param name="key">The information containg the key</param>
        /// <returns>Whether the key fits the maximum number of characters required by the provider</returns>
        protected virtual bool ValidateKeyLengths(KeyInfoBase key)
        {
            return true;
        }

        /// <summary>
        /// Creates a db parameter.
        /// </summary>
        /// <param name="value">Must be string, Integer, Boolean, Decimal, BigInt, SmallInt, TinyInt, DateTime, Date, Guid, Single, Double. Maps to respective types in mySQL and Pervasive.  For any other type, null is returned.</param>
        /// <returns>The db parameter.</returns>
        static public IDbDataParameter CreateDbParameterImpl(object value)
        {
            IDbDataParameter dbParam = null;
            // A null value throws here, as GetType is called on it; an unlisted type returns null,
            // which makes CreateDbParametersForKey report that no parameters were added.
            Type paramType = value.GetType();

            if (paramType == typeof(string))
            {
                string stringValue = (string)value;
                dbParam = DbManager.Instance.CreateParameter(string.Empty, stringValue, DbType.String);
            }
            else if (paramType == typeof(long) || paramType == typeof(Int64))
            {
                Int64 int64Value = (Int64)value;
                dbParam = DbManager.Instance.CreateParameter(string.Empty, int64Value, DbType.Int64);                
            }
            else if (paramType == typeof(ulong) || paramType == typeof(UInt64))
            {
                UInt64 int64Value = (UInt64)value;
                dbParam = DbManager.Instance.CreateParameter(string.Empty, int64Value, DbType.UInt64);
            }
            else if (paramType == typeof(int) || paramType == typeof(Int32))
            {
                Int32 int32Value = (Int32)value;
                dbParam = DbManager.Instance.CreateParameter(string.Empty, int32Value, DbType.Int32);
            }
            else if (paramType == typeof(uint) || paramType == typeof(UInt32))
            {
                UInt32 int32Value = (UInt32)value;
                dbParam = DbManager.Instance.CreateParameter(string.Empty, int32Value, DbType.UInt32);
            }
            else if (paramType == typeof(short) || paramType == typeof(Int16))
            {
                Int16 int16Value = (Int16)value;
                dbParam = DbManager.Instance.CreateParameter(string.Empty, int16Value, DbType.Int16);
            }
            else if (paramType == typeof(ushort) || paramType == typeof(UInt16))
            {
                UInt16 int16Value = (UInt16)value;
                dbParam = DbManager.Instance.CreateParameter(string.Empty, int16Value, DbType.UInt16);
            }
            else if (paramType == typeof(Boolean))
            {
                bool boolValue = (bool)value;
                dbParam = DbManager.Instance.CreateParameter(string.Empty, boolValue, DbType.Boolean);
            }
            else if (paramType == typeof(Decimal))
            {
                decimal decimalValue = (decimal)value;
                dbParam = DbManager.Instance.CreateParameter(string.Empty, decimalValue, DbType.Decimal);
            }
            else if (paramType == typeof(sbyte))
            {
                sbyte sbyteValue = (sbyte)value;
                dbParam = DbManager.Instance.CreateParameter(string.Empty, sbyteValue, DbType.SByte);
            }
            else if (paramType == typeof(DateTime))
            {
                DateTime dateTimeValue = (DateTime)value;
                // DateTime values keep only the date part, so a key holding a time of day compares
                // on the day alone.
                dbParam = DbManager.Instance.CreateParameter(string.Empty, dateTimeValue.Date, DbType.Date);
            }
            else if (paramType == typeof(Guid))
            {
                Guid guidValue = (Guid)value;
                // Guids are sent as their 16-byte array, the same form GetGuid reads back through
                // new Guid(byte[]).
                byte[] guidByteArray = guidValue.ToByteArray();
                dbParam = DbManager.Instance.CreateParameter(string.Empty, guidByteArray, DbType.Binary, ParameterDirection.Input, guidByteArray.Length);
            }
            else if (paramType == typeof(float))
            {
                Single floatValue = (Single)value;
                dbParam = DbManager.Instance.CreateParameter(string.Empty, floatValue, DbType.Single);
            }
            else if (paramType == typeof(double))
            {
                Double doubleValue = (Double)value;
                dbParam = DbManager.Instance.CreateParameter(string.Empty, doubleValue, DbType.Double);
            }

            return dbParam;
        }

        public virtual IDbDataParameter CreateDbParameter(object value)
        {
            return CreateDbParameterImpl(value);
        }

        /// <summary>
        /// Determines the appropriate comparison operator based on the direction of cache movement and the sort direction.
        /// </summary>
        /// <param name="isMovingForward">True if elements are being returned in their natural sort order, or false if elements are being
        /// returned such that the lower elements come first (i.e., the opposite of the native sort order).</param>
        /// <param name="direction">The sorting direction for this PropertySortDirection (e.g.: <code>PropertySortDirection.Descending</code>
        /// or <code>PropertySortDirection.Ascending</code>).</param>
        protected string GetComparisonOperator(bool isMovingForward, PropertySortDirection direction)
        {
            // Moving forward over an ascending sort, or backward over a descending one, looks for
            // greater values; the other two cases look for smaller ones.
            string comparisonOperator = ">";

            // Decide on an operator to move forward or back depending on
            // the sort direction.
            if ((isMovingForward && direction == PropertySortDirection.Descending) ||
                        (!isMovingForward && direction == PropertySortDirection.Ascending))
            {
                comparisonOperator = "<";
            }

            return comparisonOperator;
        }

        /// <summary>
        /// Determines if the entity identified by the given key exist in the data store or not
        /// </summary>
        /// <param name="key">The given key identifying the entity</param>
        /// <param name="dbOperation">The context associated with this database operation to be performed.</param>
        /// <returns>true if the corresponding entity exists, false otherwise</returns>
        public bool DoesEntityExist(KeyInfoBase key, DbOperationContext dbOperation)
        {
            StringBuilder sqlCmd = new StringBuilder(60);

            string countEntityStatement = SqlStringManager.GetString(SQL_STRING_SELECT_COUNT_WHERE);

            // modified the sql query so that it doesnt lock the table 
            sqlCmd.AppendFormat(countEntityStatement, TableName);

            Int64 numEntriesFound = 0;

            // Create a command
            using (IDbCommand command = dbOperation.CreateCommand())
            {
                String[] columnNames = LookupKeyColumnNames(key);

                if (columnNames != null)
                {
                    // Create the prepared statements for pervasive

                    IDbDataParameter[] parameters = null;
                    // The key columns are ANDed as "c1=@P0 AND c2=@P1", followed by the DLO's
                    // WhereFilter; the count template supplies the WHERE keyword.
                    if (CreateDbParametersForKey(key, out parameters))
                    {
                        bool firstPair = true;

                        for (int index = 0; index < columnNames.Length; ++index)
                        {
                            if (firstPair == false)
                            {
                                sqlCmd.AppendFormat(" {0} ", SqlStringManager.GetString(SQL_STRING_AND));
                            }
                            else
                            {
                                firstPair = false;
                            }

                            string parameterName = DbManager.Instance.FormatParameter("P" + index.ToString());
                            sqlCmd.AppendFormat("{0}={1}", DbManager.Instance.FormatIdentifier(columnNames[index]), parameterName);

                            parameters[index].ParameterName = parameterName;
                            command.Parameters.Add(parameters[index]);
                        }

                        string whereFilter = WhereFilter;
                        if (false == String.IsNullOrEmpty(whereFilter))
                        {
                            sqlCmd.AppendFormat(" {0} ", SqlStringManager.GetString(SQL_STRING_AND));
                            sqlCmd.AppendFormat(" {0} ", whereFilter);
                        }

                        command.CommandText = sqlCmd.ToString();
                        command.CommandType = CommandType.Text;

                        numEntriesFound = Convert.ToInt64(command.ExecuteScalar());
                    }
                }
            }

            // A key with no column names or no parameters runs no query and counts as not
            // existing.
            return (numEntriesFound >= 1);
        }
        /// <summary>
        /// This function deletes a BO of the particular type
        /// </summary>
        /// <param name="keyInfo">KeyInfo of the BO to be deleted</param>
        public void Delete(KeyInfoBase keyInfo)
        {
            using (DbOperationContext dbOperation = GetDbOperationContext(true))
            {
                Delete(keyInfo, dbOperation);
            }
        }
        /// <summary>
        /// This function deletes a BO of the particular type
        /// </summary>
        /// <param name="keyInfo">KeyInfo of the object to be deleted.</param>
        /// <param name="dbOperation">The context associated with this database operation to be performed.</param>
        public void Delete(KeyInfoBase keyInfo, DbOperationContext dbOperation)
        {
            Log.DebugFormat(LogFile.LogCategory.Debug, "Deleting {0} {1}", GetType().Name, keyInfo);

            try
            {
                DeleteInternal(keyInfo, dbOperation);
            }
            catch (Exception exc)
            {
                Log.ErrorFormat(LogFile.LogCategory.Debug, "Exception caught while deleting object: {0}", exc);

                // translate the exception
                Exception translatedException = DbManager.Instance.TranslateDatabaseException(exc);
                // When the translation returns the same exception, throw without an operand keeps
                // the original stack trace.
                if (exc == translatedException)
                {
                    throw;
                }

                throw translatedException;
            }
        }

        /// <summary>
        /// This function loads a BO of the particular type
        /// </summary>
        /// <param name="keyInfo">The keyinfo specifying the record to be loaded</param>
        /// <param name="dbOperation">The dbOpertion used for the load</param>
        /// <returns>A BiObject set to state Unchanged</returns>
        public EntityDHO Load(KeyInfoBase keyInfo, DbOperationContext dbOperation)
        {
            Log.DebugFormat(LogFile.LogCategory.Debug, "Loading {0} {1}", GetType().Name, keyInfo);

            try
            {
                return LoadInternal(keyInfo, dbOperation);
            }
            catch (Exception exc)
            {
                Log.ErrorFormat(LogFile.LogCategory.Debug, "Exception caught while loading object: {0}", exc);

                // translate the exception
                Exception translatedException = DbManager.Instance.TranslateDatabaseException(exc);
                if (exc == translatedException)
                {
                    throw;
                }

                throw translatedException;
            }
        }

        /// <summary>
        /// This function loads a BO of the particular type
        /// </summary>
        /// <param name="keyInfo">The keyinfo specifying the record to be loaded</param>
        /// <param name="dbOperation">The dbOpertion used for the load</param>
        /// <returns>A BusinessObject set to state Unchanged</returns>
        public Boolean TryLoad(KeyInfoBase keyInfo, DbOperationContext dbOperation, out EntityDHO loadedDHO)
        {
            Boolean success = false;
            loadedDHO = null;

            Log.DebugFormat(LogFile.LogCategory.Debug, "Loading {0} {1}", GetType().Name, keyInfo);

            try
            {
                success = TryLoadInternal(keyInfo, dbOperation, out loadedDHO);
            }
            catch (Exception exc)
            {
                Log.ErrorFormat(LogFile.LogCategory.Debug, "Exception caught while loading object: {0}", exc);

                // translate the exception
                Exception translatedException = DbManager.Instance.TranslateDatabaseException(exc);
                if (exc == translatedException)
                {
                    throw;
                }

                throw translatedException;
            }

            return success;
        }

        /// <summary>
        /// This function saves a dho of the particular type
        /// </summary>
        /// <param name="dho">The eneity that should be saved</param>
        /// <param name="dbOperation">The context associated with this database operation to be performed.</param>
        public void Save(ref EntityDHO dho, DbOperationContext dbOperation)
        {
            Save(this.MergeRule, ref dho, dbOperation);
        }
        /// <summary>
        /// This function saves a dho of the particular type
        /// </summary>
        /// <param name="dho">The eneity that should be saved</param>
        /// <param name="dbOperation">The context associated with this database operation to be performed.</param>
        public void Save(TableMergeRule mergeRule, ref EntityDHO dho, DbOperationContext dbOperation)
        {
            Log.DebugFormat(LogFile.LogCategory.Debug, "Saving {0} {1}", GetType().Name, dho.Key);

            try
            {
                // Only groups that have been loaded are saved, so groups never read keep their
                // stored values.
                for (int groupNumber = 0; groupNumber < dho.NumberOfGroups; groupNumber++)
                {
                    if (dho.HasGroupBeenLoaded(groupNumber))
                    {
                        SaveInternal(groupNumber, dho, dbOperation);
                    }
                }
            }
            catch (Exception exc)
            {
                Log.ErrorFormat(LogFile.LogCategory.Debug, "Exception caught while saving object: {0}", exc);

                // translate the exception
                Exception translatedException = DbManager.Instance.TranslateDatabaseException(exc);
                if (exc == translatedException)
                {
                    throw;
                }

                throw translatedException;
            }
        }

        /// <summary>
        /// This function must be called before saving any modifications to a BO
        /// </summary>
        /// <param name="dho">The BO that should be locked since modifications are about to occur</param>
        /// <param name="dbOperation">The context associated with this database operation to be performed.</param>
        public virtual void Lock(EntityDHO dho, DbOperationContext dbOperation)
        {
            // Base implementation does nothing for now
        }

        /// <summary>
        /// This function must be called when the delay loaded groups of a dho are no longer required.
        /// This will allow the DLO to close the cursors that are locked
        /// open if any
        /// </summary>
        /// <param name="dho">The BO that is no longer being used and can be unlocked/unused</param>
        /// <param name="dbOperation">The context associated with this database operation to be performed.</param>
        public virtual void Unlock(EntityDHO dho, DbOperationContext dbOperation)
        {
            // Base implementation does nothing for now.
        }

        /// <summary>
        /// This function helps to check if any record of the particular entity exists
        /// </summary>
        /// <param name="dbOperation">The context associated with this database operation to be performed.</param>
        /// <returns>true if any record of the particular type exists, else false</returns>
        public bool DoesAnyExist(DbOperationContext dbOperation)
        {
            string countEntriesInTableStatement = SqlStringManager.GetString(SQL_STRING_SELECT_COUNT);

            Int64 numEntriesFound = 0;

            // Create a command
            using (IDbCommand command = dbOperation.CreateCommand())
            {
                StringBuilder sqlCommand = new StringBuilder();
                sqlCommand.AppendFormat(countEntriesInTableStatement, TableName);

                string whereFilter = WhereFilter;
                if (null != whereFilter && 0 != whereFilter.Length)
                {
                    sqlCommand.AppendFormat(" {0} {1}", SqlStringManager.GetString(SQL_STRING_WHERE), whereFilter);
                }

                command.CommandText = sqlCommand.ToString();
                command.CommandType = CommandType.Text;

                numEntriesFound = Convert.ToInt64(command.ExecuteScalar());
            }

            return (numEntriesFound > 0);
        }

        /// <summary>
        /// Loads the children of.
        /// </summary>
        /// <param name="parentKey">The parent key.</param>
        /// <param name="columnNames">The column names.</param>
        /// <param name="dbOperation">The context associated with this database operation to be performed.</param>
        /// <returns>The loaded child DHOs.</returns>
        public List<EntityDHO> LoadChildrenOf(KeyInfoBase parentKey, String[] columnNames, DbOperationContext dbOperation)
        {
            Log.DebugFormat(LogFile.LogCategory.Debug, "Loading range {0}s", GetType().Name);

            List<EntityDHO> collection = null;

            try
            {
                collection = LoadChildrenOfInternal(parentKey, columnNames, dbOperation);
            }
            catch (Exception exc)
            {
                Log.ErrorFormat(LogFile.LogCategory.Debug, "Exception caught while loadng range of objects: {0}", exc);

                // translate the exception
                Exception translatedException = DbManager.Instance.TranslateDatabaseException(exc);
                if (exc == translatedException)
                {
                    throw;
                }

                throw translatedException;
            }

            return collection;
        }

        /// <summary>
        /// Loads a collection of DHO's given a collection of keys (IDs)
        /// </summary>
        /// <param name="keys">The IDs of the objects to fetch</param>
        /// <param name="dbOperation">The context associated with this database operation to be performed.</param>
        /// <returns>The loaded DHOs.</returns>
        public List<EntityDHO> LoadRange(ICollection keys, DbOperationContext dbOperation)
        {
            if (keys != null)
            {
                Log.DebugFormat(LogFile.LogCategory.Debug, "Loading range of {0} {1}s", keys.Count.ToString(), GetType().Name);
            }
            else
            {
                Log.DebugFormat(LogFile.LogCategory.Debug, "Loading all {0}s", GetType().Name);
            }

            List<EntityDHO> collection = null;

            try
            {
                collection = LoadRangeInternal(keys, dbOperation, (EntitySortOrder)null);
            }
            catch (Exception exc)
            {
                Log.ErrorFormat(LogFile.LogCategory.Debug, "Exception caught while loadng range of objects: {0}", exc);

                // translate the exception
                Exception translatedException = DbManager.Instance.TranslateDatabaseException(exc);
                if (exc == translatedException)
                {
                    throw;
                }

                throw translatedException;
            }

            return collection;
        }

        /// <summary>
        /// Loads all DHO's using the database level where clause and order by provided
        /// </summary>
        /// <param name="dbOperation">The context associated with this database operation to be performed.</param>
        /// <param name="order">The sort order in which results should be returned</param>
        /// <returns>The loaded DHOs.</returns>
        public List<EntityDHO> LoadAll(EntitySortOrder order, DbOperationContext dbOperation)
        {
            Log.DebugFormat(LogFile.LogCategory.Debug, "Loading all {0}s", GetType().Name);

            List<EntityDHO> collection = null;

            try
            {
                collection = LoadRangeInternal(null, dbOperation, order);
            }
            catch (Exception exc)
            {
                Log.ErrorFormat(LogFile.LogCategory.Debug, "Exception caught while loadng range of objects: {0}", exc);

                // translate the exception
                Exception translatedException = DbManager.Instance.TranslateDatabaseException(exc);
                if (exc == translatedException)
                {
                    throw;
                }

                throw translatedException;
            }

            return collection;
        }

        /// <summary>
        /// Loads all DHO's using the database level where clause and order by provided
        /// </summary>
        /// <param name="dbOperation">The context associated with this database operation to be performed.</param>
        /// <param name="loadModifiers">The sort and filter to use when returning the results</param>
        /// <returns>The loaded DHOs.</returns>
        public List<EntityDHO> LoadAll(Sage.DALRONO.RALNONO.Framework.Common.Collections.Generic.LoadModifiers loadModifiers, DbOperationContext dbOperation)
        {
            Log.DebugFormat(LogFile.LogCategory.Debug, "Loading all {0}s", GetType().Name);

            List<EntityDHO> collection = null;

            try
            {
                collection = LoadRangeInternal(null, dbOperation, loadModifiers);
            }
            catch (Exception exc)
            {
                Log.ErrorFormat(LogFile.LogCategory.Debug, "Exception caught while loadng range of objects: {0}", exc);

                // translate the exception
                Exception translatedException = DbManager.Instance.TranslateDatabaseException(exc);
                if (exc == translatedException)
                {
                    throw;
                }

                throw translatedException;
            }

            return collection;
        }

        #region Sql Statement helper functions

        /// <summary>
        /// Builds up a common select string given the column names, table, where clause, and order by clause.
        /// </summary>
        /// <param name="tableName">The name of the table to select from</param>
        /// <param name="columns">All the columns to select</param>
        /// <returns>The built up sql string</returns>
        protected internal static string BuildSelectString(String tableName, String columns)
        {
            return BuildSelectString(tableName, columns, null, null, 0);
        }

        /// <summary>
        /// Builds up a common select string given the column names, table, where clause, and order by clause.
        /// </summary>
        /// <param name="tableName">The name of the table to select from</param>
        /// <param name="columns">All the columns to select</param>
        /// <param name="whereClause">The where clause (excluding the where part)</param>
        /// <returns>The built up sql string</returns>
        protected internal static string BuildSelectString(String tableName, String columns, String whereClause)
        {
            return BuildSelectString(tableName, columns, whereClause, null, 0);
        }

        /// <summary>
        /// Builds up a common select string given the column names, table, where clause, and order by clause.
        /// </summary>
        /// <param name="tableName">The name of the table to select from</param>
        /// <param name="columns">All the columns to select</param>
        /// <param name="whereClause">The where clause (excluding the where part)</param>
        /// <param name="orderByClause">The order by clause (not including the order by part)</param>
        /// <returns>The built up sql string</returns>
        protected internal static string BuildSelectString(String tableName, String columns, String whereClause, String orderByClause)
        {
            return BuildSelectString(tableName, columns, whereClause, orderByClause, 0);
        }

        /// <summary>
        /// Builds up a common select string given the column names, table, where clause, and order by clause.
        /// </summary>
        /// <param name="tableName">The name of the table to select from</param>
        /// <param name="columns">All the columns to select</param>
        /// <param name="whereClause">The where clause (excluding the where part)</param>
        /// <param name="orderByClause">The order by clause (not including the order by part)</param>
        /// <param name="limitTo">The number of rows to limit the query to include in the result set</param>
        /// <returns>The built up sql string</returns>
        protected internal static string BuildSelectString(String tableName, String columns, String whereClause, String orderByClause,
                                                                    int limitTo)
        {
            // Get the order of the parameters
            Object[] parameters = { columns, tableName, null, null, null };
            // parameters is laid out as {0}=columns, {1}=table; optional parts fill slots 2 upward
            // in the order where, order by, limit, so each template must expect its pieces in that
            // order. Example: with no where clause but an order by and a limit of 2, the order by
            // lands in {2} and "2" in {3}.
            int parameter = 2;
            SqlParts hasPart = SqlParts.Nothing;

            // Test the where clause for more parts
            if (null != whereClause && 0 != whereClause.Length)
            {
                parameters[parameter++] = whereClause;
                hasPart |= SqlParts.Where;
            }

            // Test the order by clause for more parts
            if (null != orderByClause && 0 != orderByClause.Length)
            {
                parameters[parameter++] = orderByClause;
                hasPart |= SqlParts.OrderBy;
            }

            // Test the limit part
            if (0 < limitTo)
            {
                parameters[parameter++] = limitTo.ToString();
                hasPart |= SqlParts.Limit;
            }


            // Get the select string given the number of parts found
            string selectStr = null;

            // Only the combinations listed have templates; a limit with neither a where nor an
            // order by clause reaches the default branch and throws.
            switch (hasPart)
            {
                case SqlParts.Nothing:
                    selectStr = SqlStringManager.GetString(SQL_STRING_SELECT);
                    break;

                case SqlParts.Where:
                    selectStr = SqlStringManager.GetString(SQL_STRING_SELECT_WITH_WHERE);
                    break;

                case SqlParts.OrderBy:
                    selectStr = SqlStringManager.GetString(SQL_STRING_SELECT_WITH_ORDER_BY);
                    break;

                case SqlParts.Where | SqlParts.Limit:
                    selectStr = SqlStringManager.GetString(SQL_STRING_SELECT_WITH_WHERE_AND_LIMIT);
                    break;

                case SqlParts.OrderBy | SqlParts.Limit:
                    selectStr = SqlStringManager.GetString(SQL_STRING_SELECT_WITH_ORDER_BY_AND_LIMIT);
                    break;

                case SqlParts.Where | SqlParts.OrderBy | SqlParts.Limit:
                    selectStr = SqlStringManager.GetString(SQL_STRING_SELECT_WITH_WHERE_AND_ORDER_BY_AND_LIMIT);
                    break;

                case SqlParts.Where | SqlParts.OrderBy:
                    selectStr = SqlStringManager.GetString(SQL_STRING_SELECT_WITH_WHERE_AND_ORDER_BY);
                    break;

                default:
                    throw new InvalidOperationException("Unknown combination of SQL parts");
            }

            // String.Format ignores the unused null slots, so every template can share the same
            // five-element array.
            return String.Format(selectStr, parameters);
        }

        /// <summary>
        /// This is an enumeration that specifies which parts are required when building up a select string.
        /// </summary>
        [Flags()]
        enum SqlParts
        {
            Nothing = 0,
            Where = 0x01,
            OrderBy = Where << 1,
            Limit = OrderBy << 1
        }

        #endregion

        #region Null value retrieving functions to help set DHOs

        /// <summary>
        /// Retrieves null value for each field type
        /// </summary>
        /// <param name="fieldTypeAsString">string value of data type</param>
        /// <param name="fieldIsNotNull">a boolean value that indicates whether this field is of type NOT NULL or DEFAULT NULL</param>
        /// <returns>The value to use in place of null for the field type.</returns>
        public static object GetNullValueForDbField(string fieldTypeAsString, bool fieldIsNotNull)
        {
            object nullValue = null;
            if (fieldIsNotNull)
            {
                // NOT NULL numeric fields default to a boxed int 0 for every integer name,
                // including LONG and ULONG, so callers must convert rather than unbox to the
                // field's own type.
                switch (fieldTypeAsString.ToUpper())
                {
                    case "LONG":
                    case "ULONG":
                    case "INT":
                    case "UINT":
                    case "SHORT":
                    case "USHORT":
                        {
                            nullValue = 0;
                            break;
                        }
                    case "STRING":
                        {
                            nullValue = string.Empty;
                            break;
                        }
                    case "GUID":
                        {
                            nullValue = Guid.Empty;
                            break;
                        }
                    default:
                        {
                            break;
                        }
                }
            }
            else
            {
                // Nullable fields default to null, except GUID, which always uses Guid.Empty.
                switch (fieldTypeAsString.ToUpper())
                {
                    case "GUID":
                        {
                            nullValue = Guid.Empty;
                            break;
                        }
                    default:
                        {
                            break;
                        }
                }
            }

            return nullValue;
        }

        #endregion

        #region Setting Db Parameter of TimeT field

        /// <summary>
        /// This function creates a TimeT parameter and associate it with the specified command
        /// </summary>
        /// <param name="cmd">The command to associate the parameter with</param>
        /// <param name="parameterName">parameter name</param>
        /// <param name="value">The value to set the parameter as a DateTime</param>
        /// <returns>The newly created TimeT parameter</returns>
        /// <remarks>This function either adds a new parameter to the command or returns an existing parameter with the given name</remarks>
        public static IDbDataParameter AddTimeTParameter(IDbCommand cmd, bool isReusingCmd, string parameterName, DateTime value)
        {
            if (isReusingCmd)
            {
                return SetTimeTParameter(cmd, parameterName, value);
            }
            else
            {
                return AddTimeTParameter(cmd, parameterName, value);
            }
        }

        /// <summary>
        /// This function creates a new TimeT parameter and associate it with the specified command
        /// </summary>
        /// <param name="cmd">The command to associate the parameter with</param>
        /// <param name="parameterName">parameter name</param>
        /// <param name="value">The value to set the parameter as as a DateTime</param>
        /// <returns>The newly created TimeT parameter</returns>
        /// <remarks>This function always creates a new parameter and is associated with this command</remarks>
        public static IDbDataParameter AddTimeTParameter(IDbCommand cmd, string parameterName, DateTime value)
        {
            // Convert value to TimeT value
            Int32 timeTValue = GetTimeStampValue(value);

            // Add the parameter to the command object
            IDbDataParameter parameter = DbManager.Instance.CreateParameter(parameterName, timeTValue, DbType.UInt32);

            cmd.Parameters.Add(parameter);

            return parameter;
        }

        /// <summary>
        /// This function sets the value of a parameter to a TimeT parameter with the specified name that is associated with the given command
        /// </summary>
        /// <param name="cmd">The command to associate the parameter with</param>
        /// <param name="parameterName">parameter name</param>
        /// <param name="value">The value to set the parameter as a DateTime</param>
        /// <returns>The timeT parameter whose value was set</returns>
        public static IDbDataParameter SetTimeTParameter(IDbCommand cmd, string parameterName, DateTime value)
        {
            // Find the parameter
            IDbDataParameter param = null;
            // The index from FindParameter is ignored here, so a missing name updates whichever
            // parameter param was left pointing at.
            FindParameter(cmd, parameterName, out param);

            // Set the parameter
            param.Value = GetTimeStampValue(value);

            return param;
        }

        /// <summary>
        /// This function converts a DateTime value to a TimeT (int) value
        /// </summary>
        /// <param name="value">The DateTime value</param>
        /// <returns>The TimeT value</returns>
        public static Int32 GetTimeStampValue(DateTime value)
        {
            // The epoch at 1970-01-01 is treated as local time and the daylight offset is taken
            // off, so the result is seconds since that local origin. Example: 1970-01-02 00:00
            // with no daylight saving gives 86400.
            DateTime unixDateTime = TimeZone.CurrentTimeZone.ToLocalTime(new DateTime(1970, 01, 01));

            // default to DateTime as the dbtime value.
            DateTime timeValue = value;

            // Convert local time to Unix time
            // If daylight saving time, remove 1 hour to get Unix time
            if (TimeZone.CurrentTimeZone.IsDaylightSavingTime(timeValue))
            {
                DaylightTime daylightTime = TimeZone.CurrentTimeZone.GetDaylightChanges(timeValue.Year);
                timeValue = timeValue - daylightTime.Delta;
            }
            Int64 unixTicks = timeValue.Ticks - unixDateTime.Ticks;

            // The division drops any part of a second, and the cast to Int32 does not check range,
            // so dates after early 2038 do not fit.
            return (Int32)(unixTicks / TimeSpan.TicksPerSecond);
        }

        #endregion

        #region Db Parameters helper functions for all the Dlos

        /// <summary>
        /// Static method that adds a parameter with the input parameters to the command specified
        /// This function doesnt try to re-use existing parameters with the same name.
        /// If multiple parameters with the same name are passed the most recent most will get used.
        /// </summary>
        /// <param name="cmd">The command to add the parameter to</param>
        /// <param name="parameterName">The name of the parameter</param>
        /// <param name="type">The type of the parameter</param>
        /// <param name="value">The value of the parameter</param>
        /// <returns>The newly created parameter</returns>
        public static IDbDataParameter AddParameter(IDbCommand cmd, string parameterName, DbType type, Object value)
        {
            // Create a new parameter
            IDbDataParameter parameter = DbManager.Instance.CreateParameter(parameterName, value, type);

            // Add it to the command
            cmd.Parameters.Add(parameter);

            return parameter;
        }

        /// <summary>
        /// Static method that adds a parameter with the input parameters to the command specified
        /// This function doesnt try to re-use existing parameters with the same name.
        /// If multiple parameters with the same name are passed the most recent most will get used.
        /// </summary>
        /// <param name="cmd">The command to add the parameter to</param>
        /// <param name="parameterName">The name of the parameter</param>
        /// <param name="type">The type of the parameter</param>
        /// <param name="value">The value of the parameter</param>
        /// <returns>The newly created parameter</returns>
        public static IDbDataParameter AddParameter(IDbCommand cmd, string parameterName, DbType type, DateTime value)
        {
            Object dateValue = null;

            // DateTime.MinValue stands for no date and is written as DBNull; GetDateTime turns a
            // DBNull back into MinValue.
            if (value != DateTime.MinValue)
            {
                dateValue = value;
            }
            else
            {
                dateValue = System.DBNull.Value;
            }

            // Create a new parameter
            IDbDataParameter parameter = DbManager.Instance.CreateParameter(parameterName, dateValue, type);

            // Add it to the command
            cmd.Parameters.Add(parameter);

            return parameter;
        }

        /// <summary>
        /// Static method that adds a parameter with the input parameters to the command specified
        /// This function either adds a new parameter to the command or returns an existing parameter with the given name
        /// </summary>
        /// <param name="cmd">The command to add the parameter to</param>
        /// <param name="isReusingCmd">True if the command is being reused</param>
        /// <param name="parameterName">The name of the parameter</param>
        /// <param name="type">The type of the parameter</param>
        /// <param name="value">The value of the parameter</param>
        /// <returns>The newly created parameter</returns>
        public static IDbDataParameter AddParameter(IDbCommand cmd, bool isReusingCmd, string parameterName, DbType type, Object value)
        {
            if (isReusingCmd)
            {
                return SetParameter(cmd, parameterName, value);
            }
            else
            {
                return AddParameter(cmd, parameterName, type, value);
            }
        }

        /// <summary>
        /// Static method that sets the value of a parameter with the specified name that is associated
        /// with the given command
        /// </summary>
        /// <param name="cmd">The command whose parameters will be searched</param>
        /// <param name="parameterName">The name associated with the parameter so we are able to find it</param>
        /// <param name="value">The new value of this parameter</param>
        /// <returns>The parameter whose value was just set</returns>
        public static IDbDataParameter SetParameter(IDbCommand cmd, string parameterName, Object value)
        {
            return SetParameter(cmd, parameterName, value, 0);
        }

        /// <summary>
        /// Static method that sets the value of a parameter with the specified index in the given command
        /// </summary>
        /// <param name="cmd">The command whose parameters will be searched</param>
        /// <param name="index">The index specifying the parameter to set</param>
        /// <param name="value">The new value of this parameter</param>
        /// <returns>The parameter whose value was just set</returns>
        public static IDbDataParameter SetParameter(IDbCommand cmd, int index, Object value)
        {
            return SetParameter(cmd, index, value, 0);
        }

        /// <summary>
        /// Static method that sets the value of a parameter with the specified name that is associated
        /// with the given command
        /// </summary>
        /// <param name="cmd">The command whose parameters will be searched</param>
        /// <param name="parameterName">The name associated with the parameter so we are able to find it</param>
        /// <param name="value">The new value of this parameter</param>
        /// <param name="length">The length of the parameter if it should differ from the length defined when the command was created</param>
        /// <returns>The parameter whose value was just set</returns>
        public static IDbDataParameter SetParameter(IDbCommand cmd, string parameterName, Object value, int length)
        {
            // Find the parameter
            int index = FindParameter(cmd, parameterName);

            return SetParameter(cmd, index, value, length);
        }

        /// <summary>
        /// Static method that sets the value of a parameter with the specified index in the given command
        /// </summary>
        /// <param name="cmd">The command whose parameters will be searched</param>
        /// <param name="index">The index specifying the parameter to set</param>
        /// <param name="value">The new value of this parameter</param>
        /// <param name="length">The length of the parameter if it should differ from the length defined when the command was created</param>
        /// <returns>The parameter whose value was just set</returns>
        public static IDbDataParameter SetParameter(IDbCommand cmd, int index, Object value, int length)
        {
            // Find the parameter
            IDbDataParameter param = cmd.Parameters[index] as IDbDataParameter;

            // Change the value and the length
            // Tepmporary fix: For mysql, there is a problem trying to treat DateTime.MinValue as a Date    
            // Problem: MySQL doesnt like max date value passed on, and throws argument exception
            // Solution: Pass max date value as null value  
            if (value != null)
            {
                // A DateTime parameter whose value is null is replaced by a new parameter with the
                // same name, type and direction instead of being updated in place; the size is
                // left unset in that case.
                if (param.DbType == DbType.DateTime && param.Value == null)
                {
                    cmd.Parameters[index] = DbManager.Instance.CreateParameter(param.ParameterName, value, param.DbType, param.Direction);
                }
                else
                {
                    param.Value = value;
                    param.Size = length;
                }
            }
            else
            {
                param.Value = System.DBNull.Value;
                param.Size = 0;
            }

            return param;
        }

        /// <summary>
        /// Static method that checks if there is any existing parameter with the same name before adding a new one. This function
        /// is useful when the same sql command is being reused since the parameters can then be re-set. Use this function only
        /// in cases where code style prevents you from using the function "GetUpdateCommandGroup" since this function is slower
        /// </summary>
        /// <param name="cmd">The command to add the parameter to</param>
        /// <param name="isReusingCmd">True if the command is being reused</param>
        /// <param name="parameterName">The name of the parameter</param>
        /// <param name="value">The value of this parameter</param>
        /// <returns>The newly created parameter</returns>
        public static IDbDataParameter AddGuidParameter(IDbCommand cmd, bool isReusingCmd, string parameterName, Guid value)
        {
            Common.Helpers.CheckForNullReference(value, "value");

            if (isReusingCmd)
            {
                return SetGuidParameter(cmd, parameterName, value);
            }
            else
            {
                return AddGuidParameter(cmd, parameterName, value);
            }
        }

        /// <summary>
        /// Static method that adds a parameter with the input parameters to the command specified
        /// This function doesnt try to re-use existing parameters with the same name. This function
        /// is faster than the overloaded one that accepts isReusingCommand as a parameter and therefore
        /// should be used when specific code considerations allow you to do so
        /// </summary>
        /// <param name="cmd">The command to add the parameter to</param>
        /// <param name="parameterName">The name of the parameter</param>
        /// <param name="value">The value of this parameter</param>
        /// <returns>The newly created parameter</returns>
        public static IDbDataParameter AddGuidParameter(IDbCommand cmd, string parameterName, Guid value)
        {
            // Convert the guid to a byte array for use as db binary data
            byte[] guidByteArray = value.ToByteArray();
            int guidLen = guidByteArray.Length;

            // Create the parameter with the guid as data
            IDbDataParameter parameter = DbManager.Instance.CreateParameter(parameterName, guidByteArray, DbType.Binary, ParameterDirection.Input, guidLen);

            // Add it to the command
            cmd.Parameters.Add(parameter);

            return parameter;
        }

        /// <summary>
        /// Static method that sets the value of a parameter with the specified name that is associated
        /// with the given command
        /// </summary>
        /// <param name="cmd">The command whose parameters will be searched</param>
        /// <param name="parameterName">The name associated with the parameter so we are able to find it</param>
        /// <param name="value">The new value of this parameter</param>
        /// <returns>The parameter whose value was just set</returns>
        public static IDbDataParameter SetGuidParameter(IDbCommand cmd, string parameterName, Guid value)
        {
            // Find the parameter
            int index = FindParameter(cmd, parameterName);

            return SetGuidParameter(cmd, index, value);
        }

        /// <summary>
        /// Static method that sets the value of a parameter with the specified index in the given command
        /// </summary>
        /// <param name="cmd">The command whose parameters will be searched</param>
        /// <param name="index">The index specifying the parameter to set</param>
        /// <param name="value">The new value of this parameter</param>
        /// <returns>The parameter whose value was just set</returns>
        public static IDbDataParameter SetGuidParameter(IDbCommand cmd, int index, Guid value)
        {
            // Find the parameter
            IDbDataParameter param = cmd.Parameters[index] as IDbDataParameter;

            // Convert the guid to a byte array for use as db binary data
            byte[] guidByteArray = value.ToByteArray();

            // Set the value and length
            param.Value = guidByteArray;
            param.Size = guidByteArray.Length;

            return param;
        }

        /// <summary>
        /// Static method that checks if there is any existing parameter with the same name before adding a new one.
        /// This function is useful when the same sql command is being reused since the parameters can then be re-set.
        /// Use this function only in cases where code style prevents you from using the function "GetUpdateCommandGroup"
        /// since this function is slower.
        /// </summary>
        /// <param name="cmd">The command to add the parameter to.</param>
        /// <param name="isReusingCmd">True if the command is being reused.</param>
        /// <param name="parameterName">The name of the parameter.</param>
        /// <param name="value">The value of this parameter.</param>
        /// <returns>The newly created parameter.</returns>
        public static IDbDataParameter AddGuidParameter(IDbCommand cmd, bool isReusingCmd, string parameterName, Nullable<Guid> value)
        {
            Common.Helpers.CheckForNullReference(value, "value");

            if (isReusingCmd)
            {
                return SetGuidParameter(cmd, parameterName, value);
            }
            else
            {
                return AddGuidParameter(cmd, parameterName, value);
            }
        }

        /// <summary>
        /// Static method that checks if there is any existing parameter with the same name before adding a new one. This function
        /// is useful when the same sql command is being reused since the parameters can then be re-set. Use this function only
        /// in cases where code style prevents you from using the function "GetUpdateCommandGroup" since this function is slower
        /// </summary>
        /// <param name="cmd">The command to add the parameter to</param>
        /// <param name="isReusingCmd">True if the command is being reused</param>
        /// <param name="parameterName">The name of the parameter</param>
        /// <param name="value">The value of this parameter</param>
        /// <returns>The newly created parameter</returns>
        public static IDbDataParameter AddGuidParameter(IDbCommand cmd, bool isReusingCmd, string parameterName, Object value)
        {
            Common.Helpers.CheckForNullReference(value, "value");

            return AddGuidParameter(cmd, isReusingCmd, parameterName, (Guid)value);
        }

        /// <summary>
        /// Static method that adds a parameter with the input parameters to the command specified
        /// This function doesnt try to re-use existing parameters with the same name. This function
        /// is faster than the overloaded one that accepts isReusingCommand as a parameter and therefore
        /// should be used when specific code considerations allow you to do so.
        /// </summary>
        /// <param name="cmd">The command to add the parameter to.</param>
        /// <param name="parameterName">The name of the parameter.</param>
        /// <param name="value">The value of this parameter.</param>
        /// <returns>The newly created parameter.</returns>
        public static IDbDataParameter AddGuidParameter(IDbCommand cmd, string parameterName, Nullable<Guid> value)
        {
            IDbDataParameter parameter = null;

            if (value.HasValue == false)
            {
                parameter = DbManager.Instance.CreateParameter(parameterName, System.DBNull.Value, DbType.Binary, ParameterDirection.Input, 0);
            }
            else
            {
                // Convert the guid to a byte array for use as db binary data
                byte[] guidByteArray = value.Value.ToByteArray();
                int guidLen = guidByteArray.Length;

                // Create the parameter with the guid as data
                parameter = DbManager.Instance.CreateParameter(parameterName, guidByteArray, DbType.Binary, ParameterDirection.Input, guidLen);
            }

            // Add it to the command
            cmd.Parameters.Add(parameter);

            return parameter;
        }

        /// <summary>
        /// Static method that sets the value of a parameter with the specified name that is associated
        /// with the given command.
        /// </summary>
        /// <param name="cmd">The command whose parameters will be searched.</param>
        /// <param name="parameterName">The name associated with the parameter so we are able to find it.</param>
        /// <param name="value">The new value of this parameter.</param>
        /// <returns>The parameter whose value was just set.</returns>
        public static IDbDataParameter SetGuidParameter(IDbCommand cmd, string parameterName, Nullable<Guid> value)
        {
            // Find the parameter
            int index = FindParameter(cmd, parameterName);

            return SetGuidParameter(cmd, index, value);
        }

        /// <summary>
        /// Static method that sets the value of a parameter with the specified index in the given command.
        /// </summary>
        /// <param name="cmd">The command whose parameters will be searched</param>
        /// <param name="index">The index specifying the parameter to set</param>
        /// <param name="value">The new value of this parameter</param>
        /// <returns>The parameter whose value was just set</returns>
        public static IDbDataParameter SetGuidParameter(IDbCommand cmd, int index, Nullable<Guid> value)
        {
            // Find the parameter
            IDbDataParameter param = cmd.Parameters[index] as IDbDataParameter;

            if (value.HasValue == false)
            {
                param.Value = System.DBNull.Value;
                param.Size = 0;
            }
            else
            {
                // Convert the guid to a byte array for use as db binary data
                byte[] guidByteArray = value.Value.ToByteArray();

                // Set the value and length
                param.Value = guidByteArray;
                param.Size = guidByteArray.Length;
            }

            return param;
        }

        /// <summary>
        /// Static method that checks if there is any existing parameter with the same name before adding a new one. This function
        /// is useful when the same sql command is being reused since the parameters can then be re-set. Use this function only
        /// in cases where code style prevents you from using the function "GetUpdateCommandGroup" since this function is slower
        /// </summary>
        /// <param name="cmd">The command to add the parameter to</param>
        /// <param name="isReusingCmd">True if the command is being reused</param>
        /// <param name="parameterName">The name of the parameter</param>
        /// <param name="value">The value of this parameter</param>
        /// <returns>The newly created parameter</returns>
        public static IDbDataParameter AddBinaryParameter(IDbCommand cmd, bool isReusingCmd, string parameterName, Byte[] value)
        {
            if (isReusingCmd)
            {
                return SetBinaryParameter(cmd, parameterName, value);
            }
            else
            {
                return AddBinaryParameter(cmd, parameterName, value);
            }
        }

        /// <summary>
        /// Static method that checks if there is any existing parameter with the same name before adding a new one. This function
        /// is useful when the same sql command is being reused since the parameters can then be re-set. Use this function only
        /// in cases where code style prevents you from using the function "GetUpdateCommandGroup" since this function is slower
        /// </summary>
        /// <param name="cmd">The command to add the parameter to</param>
        /// <param name="isReusingCmd">True if the command is being reused</param>
        /// <param name="parameterName">The name of the parameter</param>
        /// <param name="boolValues">The bool values to create bytes from</param>
        /// <returns>The newly created parameter</returns>
        public static IDbDataParameter AddBinaryParameter(IDbCommand cmd, bool isReusingCmd, string parameterName, bool[] boolValues)
        {
            // Each bool is stored as one byte, 1 or 0; GetBinaryBoolArray reads any non-zero byte
            // back as true.
            Byte[] byteValues = new Byte[boolValues.Length];

            for (int i = 0; i < boolValues.Length; i++)
            {
                byteValues[i] = boolValues[i] ? (byte)1 : (byte)0;
            }

            if (isReusingCmd)
            {
                return SetBinaryParameter(cmd, parameterName, byteValues);
            }
            else
            {
                return AddBinaryParameter(cmd, parameterName, byteValues);
            }
        }

        /// <summary>
        /// Static method that adds a parameter with the input parameters to the command specified
        /// This function doesnt try to re-use existing parameters with the same name. This function
        /// is faster than the overloaded one that accepts isReusingCommand as a parameter and therefore
        /// should be used when specific code considerations allow you to do so
        /// </summary>
        /// <param name="cmd">The command to add the parameter to</param>
        /// <param name="parameterName">The name of the parameter</param>
        /// <param name="value">The value of this parameter</param>
        /// <returns>The newly created parameter</returns>
        public static IDbDataParameter AddBinaryParameter(IDbCommand cmd, string parameterName, Byte[] value)
        {
            // We decided that we will only allow nulls for string
            Common.Helpers.CheckForNullReference(value, "value");

            // The null check above makes the DBNull branch unreachable through this overload.
            Object valueObj = System.DBNull.Value;
            Int32 guidLen = 0;

            if (value != null)
            {
                valueObj = value;
                guidLen = value.Length;
            }

            // Create the parameter with the guid as data
            IDbDataParameter parameter = DbManager.Instance.CreateParameter(parameterName, valueObj, DbType.Binary, ParameterDirection.Input, guidLen);

            // Add it to the command
            cmd.Parameters.Add(parameter);

            return parameter;
        }

        /// <summary>
        /// Static method that sets the value of a parameter with the specified name that is associated
        /// with the given command
        /// </summary>
        /// <param name="cmd">The command whose parameters will be searched</param>
        /// <param name="parameterName">The name associated with the parameter so we are able to find it</param>
        /// <param name="value">The new value of this parameter</param>
        /// <returns>The parameter whose value was just set</returns>
        public static IDbDataParameter SetBinaryParameter(IDbCommand cmd, string parameterName, Byte[] value)
        {
            // Find the parameter
            int index = FindParameter(cmd, parameterName);

            return SetBinaryParameter(cmd, index, value);
        }

        /// <summary>
        /// Static method that sets the value of a parameter with the specified index in the given command
        /// </summary>
        /// <param name="cmd">The command whose parameters will be searched</param>
        /// <param name="index">The index specifying the parameter to set</param>
        /// <param name="value">The new value of this parameter</param>
        /// <returns>The parameter whose value was just set</returns>
        public static IDbDataParameter SetBinaryParameter(IDbCommand cmd, int index, Byte[] value)
        {
            // Find the parameter
            IDbDataParameter param = cmd.Parameters[index] as IDbDataParameter;

            if (value == null)
            {
                param.Value = System.DBNull.Value;
                param.Size = 0;
            }
            else
            {
                // Set the value and length
                param.Value = value;
                param.Size = value.Length;
            }

            return param;
        }

        /// <summary>
        /// Static method that find a particular parameter in a command
        /// </summary>
        /// <param name="cmd">The command whose parameters will be searched</param>
        /// <param name="parameterName">The name associated with the parameter so we are able to find it</param>
        /// <returns>The index of the parameter being searched for ( -1 if it cannot be found )</returns>
        public static int FindParameter(IDbCommand cmd, string parameterName)
        {
            IDbDataParameter paramTmp;

            return FindParameter(cmd, parameterName, out paramTmp);
        }

        // Static method that find a particular parameter in a command
        // and returns the actual parameter object as well
        public static int FindParameter(IDbCommand cmd, string parameterName, out IDbDataParameter param)
        {
            int index = -1;

            // Find the parameter
            param = null;
            // The loop ends at the first match, ignoring case; when nothing matches it returns -1
            // and leaves param holding the last parameter checked, or null if there are none.
            for (int i = 0; -1 == index && i < cmd.Parameters.Count; ++i)
            {
                param = cmd.Parameters[i] as IDbDataParameter;

                if (string.Compare(param.ParameterName, parameterName, true) == 0)
                {
                    index = i;
                }
            }

            return index;
        }

        #endregion

        #region Column value to primitive type helper functions

        /// <summary>
        /// This static function retrieves a char from the specified column. It returns
        /// the specified default value if the column's value is null
        /// </summary>
        /// <param name="record">The IDataRecord object that has the data to retrieve</param>
        /// <param name="columnIndex">The zero-based index of the column to read from</param>
        /// <param name="defaultValue">The value to return if the column's value is null</param>
        /// <returns>The char at the specified column or the default value if it is null</returns>
        public static char GetChar(IDataRecord record, int columnIndex, char defaultValue)
        {
            // Handle null values
            if (record.IsDBNull(columnIndex)) return defaultValue;

            // Not null, so use the other overloaded version of this function
            return GetChar(record, columnIndex);
        }

        /// <summary>
        /// This static function retrieves a char from the specified column
        /// </summary>
        /// <param name="record">The IDataRecord object that has the data to retrieve</param>
        /// <param name="columnIndex">The zero-based index of the column to read from</param>
        /// <returns>The char at the specified column</returns>
        public static char GetChar(IDataRecord record, int columnIndex)
        {
            char charValue = '\0';

            try
            {
                // Try to retrieve the field from the IDataRecord
                charValue = record.GetChar(columnIndex);
            }
            catch (IndexOutOfRangeException)
            {
                // Ignore exceptions
            }

            // Return the result
            return charValue;
        }

        /// <summary>
        /// This static function retrieves a string from the specified column. It returns
        /// the specified default value if the column's value is null
        /// </summary>
        /// <param name="record">The IDataRecord object that has the data to retrieve</param>
        /// <param name="columnIndex">The zero-based index of the column to read from</param>
        /// <param name="defaultValue">The value to return if the column's value is null</param>
        /// <returns>The string at the specified column or the default value if it is null</returns>
        public static string GetString(IDataRecord record, int columnIndex, string defaultValue)
        {
            // Handle null values
            if (record.IsDBNull(columnIndex)) return defaultValue;

            // Not null, so use the other overloaded version of this function
            return GetString(record, columnIndex);
        }

        /// <summary>
        /// This static function retrieves a string from the specified column
        /// </summary>
        /// <param name="record">The IDataRecord object that has the data to retrieve</param>
        /// <param name="columnIndex">The zero-based index of the column to read from</param>
        /// <returns>The string at the specified column, or string.Empty if the value is DBNull.</returns>
        public static string GetString(IDataRecord record, int columnIndex)
        {
            if (record.IsDBNull(columnIndex)) return string.Empty;

            return record.GetString(columnIndex);
        }

        /// <summary>
        /// Extracts a sequential set of string values from a record.
        /// </summary>
        /// <param name="record">The row of data to retrieve the strings from.</param>
        /// <param name="destination">The array to which the values should be written.</param>
        /// <param name="startingColumnIndex">The index of the column with the first string value</param>
        /// <param name="columnCount">The total number of string values to extract.</param>
        /// <returns>An array of the extracted string values.</returns>
        public static string[] GetStringArray(IDataRecord record, string[] destination, int startingColumnIndex, int columnCount)
        {
            for (int index = 0; index < columnCount; ++index)
            {
                // Unlike GetString, this reads DBNull columns without a check, and destination
                // must hold at least columnCount items.
                destination[index] = record.GetString(startingColumnIndex + index);
            }

            return destination;
        }

        /// <summary>
        /// This static function retrieves a short from the specified column. It returns
        /// the specified default value if the column's value is null
        /// </summary>
        /// <param name="record">The IDataRecord object that has the data to retrieve</param>
        /// <param name="columnIndex">The zero-based index of the column to read from</param>
        /// <param name="defaultValue">The value to return if the column's value is null</param>
        /// <returns>The short at the specified column or the default value if it is null</returns>
        public static short GetInt16(IDataRecord record, int columnIndex, short defaultValue)
        {
            // Handle null values
            if (record.IsDBNull(columnIndex)) return defaultValue;

            // Not null, so use the other overloaded version of this function
            return GetInt16(record, columnIndex);
        }

        /// <summary>
        /// This static function retrieves a short from the specified column
        /// </summary>
        /// <param name="record">The IDataRecord object that has the data to retrieve</param>
        /// <param name="columnIndex">The zero-based index of the column to read from</param>
        /// <returns>The short at the specified column</returns>
        public static short GetInt16(IDataRecord record, int columnIndex)
        {
            return record.GetInt16(columnIndex);
        }

        /// <summary>
        /// This static function retrieves an int from the specified column. It returns
        /// the specified default value if the column's value is null
        /// </summary>
        /// <param name="record">The IDataRecord object that has the data to retrieve</param>
        /// <param name="columnIndex">The zero-based index of the column to read from</param>
        /// <param name="defaultValue">The value to return if the column's value is null</param>
        /// <returns>The int at the specified column or the default value if it is null</returns>
        public static int GetInt32(IDataRecord record, int columnIndex, int defaultValue)
        {
            // Handle null values
            if (record.IsDBNull(columnIndex)) return defaultValue;

            // Not null, so use the other overloaded version of this function
            return GetInt32(record, columnIndex);
        }

        /// <summary>
        /// This static function retrieves an int from the specified column
        /// </summary>
        /// <param name="record">The IDataRecord object that has the data to retrieve</param>
        /// <param name="columnIndex">The zero-based index of the column to read from</param>
        /// <returns>The int at the specified column</returns>
        public static int GetInt32(IDataRecord record, int columnIndex)
        {
            return record.GetInt32(columnIndex);
        }

        /// <summary>
        /// This static function retrieves a DateTime from the specified column. It returns
        /// the specified default value if the column's value is null
        /// </summary>
        /// <param name="record">The IDataRecord object that has the data to retrieve</param>
        /// <param name="columnIndex">The zero-based index of the column to read from</param>
        /// <param name="defaultValue">The value to return if the column's value is null</param>
        /// <returns>The DateTime at the specified column or the default value if it is null</returns>
        public static DateTime GetDateTime(IDataRecord record, int columnIndex, DateTime defaultValue)
        {
            // Handle null values
            if (record.IsDBNull(columnIndex)) return defaultValue;

            // Not null, so use the other overloaded version of this function
            return GetDateTime(record, columnIndex);
        }

        /// <summary>
        /// This static function retrieves a DateTime from the specified column
        /// </summary>
        /// <param name="record">The IDataRecord object that has the data to retrieve</param>
        /// <param name="columnIndex">The zero-based index of the column to read from</param>
        /// <returns>The DateTime at the specified column</returns>
        public static DateTime GetDateTime(IDataRecord record, int columnIndex)
        {
            // Need to convert null dates to min date value for handling max date value
            if (record.IsDBNull(columnIndex))
            {
                return DateTime.MinValue;
            }

            return record.GetDateTime(columnIndex);
        }

        /// <summary>
        /// This static function retrieves a DateTime from a TimeT-based column. It returns
        /// the specified default value if the column's value is null.
        /// </summary>
        /// <param name="record">The IDataRecord object that has the data to retrieve</param>
        /// <param name="columnIndex">The zero-based index of the column to read from</param>
        /// <param name="defaultValue">The value to return if the column's value is null</param>
        /// <returns>The DateTime at the specified column or the default value if it is null</returns>
        public static DateTime GetDateTime_t(IDataRecord record, int columnIndex, DateTime defaultValue)
        {
            // Handle null values
            if (record.IsDBNull(columnIndex)) return defaultValue;

            // Not null, so use the other overloaded version of this function
            return GetDateTime_t(record, columnIndex);
        }

        /// <summary>
        /// This static function retrieves a DateTime from a TimeT-based column
        /// </summary>
        /// <param name="record">The IDataRecord object that has the data to retrieve</param>
        /// <param name="columnIndex">The zero-based index of the column to read from</param>
        /// <returns>The DateTime at the specified column</returns>
        public static DateTime GetDateTime_t(IDataRecord record, int columnIndex)
        {
            // Convert value to UInt32 type
            uint seconds = Convert.ToUInt32(record.GetValue(columnIndex));

            // Get Unix eopch time
            DateTime unixTimeOrigin = TimeZone.CurrentTimeZone.ToLocalTime(new DateTime(1970, 01, 01));

            // Get Unix date time
            DateTime unixDateTime = unixTimeOrigin + new TimeSpan(seconds * TimeSpan.TicksPerSecond);

            // If daylight saving time add 1 hour for local time
            if (TimeZone.CurrentTimeZone.IsDaylightSavingTime(unixDateTime))
            {
                DaylightTime daylightTime = TimeZone.CurrentTimeZone.GetDaylightChanges(unixDateTime.Year);
                unixDateTime = unixDateTime + daylightTime.Delta;
            }

            return unixDateTime;
        }

        /// <summary>
        /// This static function retrieves a decimal from the specified column. It returns
        /// the specified default value if the column's value is null
        /// </summary>
        /// <param name="record">The IDataRecord object that has the data to retrieve</param>
        /// <param name="columnIndex">The zero-based index of the column to read from</param>
        /// <param name="defaultValue">The value to return if the column's value is null</param>
        /// <returns>The decimal at the specified column or the default value if it is null</returns>
        public static decimal GetDecimal(IDataRecord record, int columnIndex, decimal defaultValue)
        {
            // Handle null values
            if (record.IsDBNull(columnIndex)) return defaultValue;

            // Not null, so use the other overloaded version of this function
            return GetDecimal(record, columnIndex);
        }

        /// <summary>
        /// This static function retrieves a decimal from the specified column
        /// </summary>
        /// <param name="record">The IDataRecord object that has the data to retrieve</param>
        /// <param name="columnIndex">The zero-based index of the column to read from</param>
        /// <returns>The decimal at the specified column</returns>
        public static decimal GetDecimal(IDataRecord record, int columnIndex)
        {
            return record.GetDecimal(columnIndex);
        }

        /// <summary>
        /// This static function retrieves a byte from the specified column. It returns
        /// the specified default value if the column's value is null
        /// </summary>
        /// <param name="record">The IDataRecord object that has the data to retrieve</param>
        /// <param name="columnIndex">The zero-based index of the column to read from</param>
        /// <param name="defaultValue">The value to return if the column's value is null</param>
        /// <returns>The byte at the specified column or the default value if it is null</returns>
        public static byte GetByte(IDataRecord record, int columnIndex, byte defaultValue)
        {
            // Handle null values
            if (record.IsDBNull(columnIndex)) return defaultValue;

            // Not null, so use the other overloaded version of this function
            return GetByte(record, columnIndex);
        }

        /// <summary>
        /// This static function retrieves a byte from the specified column
        /// </summary>
        /// <param name="record">The IDataRecord object that has the data to retrieve</param>
        /// <param name="columnIndex">The zero-based index of the column to read from</param>
        /// <returns>The byte at the specified column</returns>
        public static byte GetByte(IDataRecord record, int columnIndex)
        {
            return record.GetByte(columnIndex);
        }

        /// <summary>
        /// This static function retrieves a boolean from the specified column. 
        /// </summary>
        /// <param name="record">The IDataRecord object that has the data to retrieve</param>
        /// <param name="columnIndex">The zero-based index of the column to read from</param>
        /// <param name="defaultValue">The value to return if the column's value is null</param>
        /// <returns>The boolean at the specified column or the default value if it is null</returns>
        public static Boolean GetBooleanByte(IDataRecord record, int columnIndex, Boolean defaultValue)
        {
            // Handle null values
            if (record.IsDBNull(columnIndex)) return defaultValue;

            // Not null, so use the other overloaded version of this function
            return GetBooleanByte(record, columnIndex);
        }

        /// <summary>
        /// This static function retrieves a boolean from a TINYINT/BYTE column.  TINYINT is being used
        /// to store a boolean value.  A non-zero value means true, and a value 0 means false.  This function
        /// does not test for null values.  That should be done by the developer before calling this function.
        /// </summary>
        /// <param name="record">The IDataRecord object that has the data to retrieve</param>
        /// <param name="columnIndex">The zero-based index of the column to read from</param>
        /// <returns>The boolean at the specified column.</returns>
        public static Boolean GetBooleanByte(IDataRecord record, int columnIndex)
        {
            return (record.GetByte(columnIndex) != 0);
        }

        /// <summary>
        /// This static function retrieves a UShort from the specified column. It returns
        /// the specified default value if the column's value is null
        /// </summary>
        /// <param name="record">The IDataRecord object that has the data to retrieve</param>
        /// <param name="columnIndex">The zero-based index of the column to read from</param>
        /// <param name="defaultValue">The value to return if the column's value is null</param>
        /// <returns>The UShort at the specified column or the default value if it is null</returns>
        public static UInt16 GetUInt16(IDataRecord record, int columnIndex, UInt16 defaultValue)
        {
            // Handle null values
            if (record.IsDBNull(columnIndex)) return defaultValue;

            // Not null, so use the other overloaded version of this function
            return GetUInt16(record, columnIndex);
        }

        /// <summary>
        /// This static function retrieves a UShort from the specified column
        /// </summary>
        /// <param name="record">The IDataRecord object that has the data to retrieve</param>
        /// <param name="columnIndex">The zero-based index of the column to read from</param>
        /// <returns>The UShort at the specified column</returns>
        public static UInt16 GetUInt16(IDataRecord record, int columnIndex)
        {
            return Convert.ToUInt16(record.GetValue(columnIndex));
        }

        /// <summary>
        /// Retrieves an array of unsigned 16-bit integers from a <see cref="IDataRecord">database reader</see>.
        /// </summary>
        /// <param name="record">The reader containing the current result set of a database query.</param>
        /// <param name="destination">The array to which the values should be written.</param>
        /// <param name="startingColumnIndex">The index of the column containing the first returned value.</param>
        /// <param name="columnCount">The number of columns containing 16-bit unsigned integer values.</param>
        /// <returns>An array containing the extracted 16-bit unsigned integer values.</returns>
        public static UInt16[] GetUInt16Array(IDataRecord record, UInt16[] destination, int startingColumnIndex, int columnCount)
        {
            for (int index = 0; index < columnCount; ++index)
            {
                destination[index] = Convert.ToUInt16(record.GetValue(startingColumnIndex + index));
            }

            return destination;
        }

        /// <summary>
        /// This static function retrieves a UInt from the specified column. It returns
        /// the specified default value if the column's value is null
        /// </summary>
        /// <param name="record">The IDataRecord object that has the data to retrieve</param>
        /// <param name="columnIndex">The zero-based index of the column to read from</param>
        /// <param name="defaultValue">The value to return if the column's value is null</param>
        /// <returns>The UInt at the specified column or the default value if it is null</returns>
        public static UInt32 GetUInt32(IDataRecord record, int columnIndex, UInt32 defaultValue)
        {
            // Handle null values
            if (record.IsDBNull(columnIndex)) return defaultValue;

            // Not null, so use the other overloaded version of this function
            return GetUInt32(record, columnIndex);
        }

        /// <summary>
        /// This static function retrieves a UInt from the specified column
        /// </summary>
        /// <param name="record">The IDataRecord object that has the data to retrieve</param>
        /// <param name="columnIndex">The zero-based index of the column to read from</param>
        /// <returns>The UInt at the specified column</returns>
        public static UInt32 GetUInt32(IDataRecord record, int columnIndex)
        {
            return Convert.ToUInt32(record.GetValue(columnIndex));
        }

        /// <summary>
        /// This static function retrieves a ULong from the specified column. It returns
        /// the specified default value if the column's value is null
        /// </summary>
        /// <param name="record">The IDataRecord object that has the data to retrieve</param>
        /// <param name="columnIndex">The zero-based index of the column to read from</param>
        /// <param name="defaultValue">The value to return if the column's value is null</param>
        /// <returns>The ULong at the specified column or the default value if it is null</returns>
        public static UInt64 GetUInt64(IDataRecord record, int columnIndex, UInt64 defaultValue)
        {
            // Handle null values
            if (record.IsDBNull(columnIndex)) return defaultValue;

            // Not null, so use the other overloaded version of this function
            return GetUInt64(record, columnIndex);
        }

        /// <summary>
        /// This static function retrieves a UInt64 from the specified column
        /// </summary>
        /// <param name="record">The IDataRecord object that has the data to retrieve</param>
        /// <param name="columnIndex">The zero-based index of the column to read from</param>
        /// <returns>The UInt64 at the specified column</returns>
        public static UInt64 GetUInt64(IDataRecord record, int columnIndex)
        {
            return Convert.ToUInt64(record.GetValue(columnIndex));
        }

        /// <summary>
        /// This static function retrieves a Guid from the specified column. It returns
        /// the specified default value if the column's value is null
        /// </summary>
        /// <param name="record">The IDataRecord object that has the data to retrieve</param>
        /// <param name="columnIndex">The zero-based index of the column to read from</param>
        /// <param name="defaultValue">The value to return if the column's value is null</param>
        /// <returns>The Guid at the specified column or the default value if it is null</returns>
        public static Guid GetGuid(IDataRecord record, int columnIndex, Guid defaultValue)
        {
            // is it null ?
            if (record.IsDBNull(columnIndex))
                return defaultValue;

            // Not null, so use the other overloaded version of this function
            return GetGuid(record, columnIndex);
        }

        /// <summary>
        /// This static function retrieves a Guid from the specified column
        /// </summary>
        /// <param name="record">The IDataRecord object that has the data to retrieve</param>
        /// <param name="columnIndex">The zero-based index of the column to read from</param>
        /// <returns>The Guid at the specified column</returns>
        public static Guid GetGuid(IDataRecord record, int columnIndex)
        {
            // is it null ?
            if (record.IsDBNull(columnIndex))         
                return Guid.Empty;

            Byte[] value = (Byte[])record[columnIndex];
            return new Guid(value);
        }

        /// <summary>
        /// Returns the value of binary data at the given column.
        /// </summary>
        /// <param name="record">The database reader pointing to the record containing the column.</param>
        /// <param name="columnIndex">The index of the column containing the value to retrieve.</param>
        /// <returns>An array of bytes representing the value a binary database column.</returns>
        public static Byte[] GetBinaryData(IDataRecord record, int columnIndex)
        {
            return (byte[])record[columnIndex];
        }

        /// <summary>
        /// Returns the value of binary data at the given column.
        /// </summary>
        /// <param name="record">The database reader pointing to the record containing the column.</param>
        /// <param name="columnIndex">The index of the column containing the value to retrieve.</param>
        /// <param name="length">The length of the empty array to return if the column is null.</param>
        /// <returns>An array of bytes representing the value a binary database column.</returns>
        public static Byte[] GetBinaryData(IDataRecord record, int columnIndex, int length)
        {
            if (record.IsDBNull(columnIndex))
            {
                // A null column becomes a zero-filled array of the given length rather than null.
                return new byte[length];
            }

            return (byte[])record[columnIndex];
        }

        /// <summary>
        /// Treats the binary value as an array of bools where 0 is false and anything else is true.
        /// </summary>
        /// <param name="record">The database reader pointing to the record containing the column.</param>
        /// <param name="columnIndex">The index of the column containing the value to retrieve.</param>
        /// <returns>The bool values represented by the binary data.</returns>
        public static Boolean[] GetBinaryBoolArray(IDataRecord record, int columnIndex)
        {
            Byte[] data = (byte[])record[columnIndex];
            Boolean[] retval = new Boolean[data.Length];
            for (Int32 i = 0; i < data.Length; ++i)
            {
                retval[i] = data[i] != 0;
            }

            return retval;
        }

        /// <summary>
        /// This static function retrieves a double from the specified column. It returns
        /// the specified default value if the column's value is null
        /// </summary>
        /// <param name="record">The IDataRecord object that has the data to retrieve</param>
        /// <param name="columnIndex">The zero-based index of the column to read from</param>
        /// <param name="defaultValue">The value to return if the column's value is null</param>
        /// <returns>The double at the specified column or the default value if it is null</returns>
        public static double GetDouble(IDataRecord record, int columnIndex, double defaultValue)
        {
            // is it null ?
            if (record.IsDBNull(columnIndex)) return defaultValue;

            // Not null, so use the other overloaded version of this function
            return GetDouble(record, columnIndex);
        }

        /// <summary>
        /// This static function retrieves a Double from the specified column
        /// </summary>
        /// <param name="record">The IDataRecord object that has the data to retrieve</param>
        /// <param name="columnIndex">The zero-based index of the column to read from</param>
        /// <returns>The double at the specified column</returns>
        public static double GetDouble(IDataRecord record, int columnIndex)
        {
            return record.GetDouble(columnIndex);
        }

        /// <summary>
        /// This static function retrieves a Nullable Guid from the specified column. It returns
        /// null if the column's value is null
        /// </summary>
        /// <param name="record">The IDataRecord object that has the data to retrieve</param>
        /// <param name="columnIndex">The zero-based index of the column to read from</param>
        /// <returns>The Guid at the specified column or null if it is null</returns>
        public static Nullable<Guid> GetNullableGuid(IDataRecord record, int columnIndex)
        {
            // is it null ?
            Nullable<Guid> retval = null;

            if (record.IsDBNull(columnIndex) == false)
            {
                Byte[] value = (Byte[])record[columnIndex];
                retval = new Guid(value);
            }

            return retval;
        }

        /// <summary>
        /// This static function retrieves a Nullable DateTime from the specified column. It returns
        /// null if the column's value is null
        /// </summary>
        /// <param name="record">The IDataRecord object that has the data to retrieve</param>
        /// <param name="columnIndex">The zero-based index of the column to read from</param>
        /// <returns>The DateTime at the specified column or null if it is null</returns>
        public static Nullable<DateTime> GetNullableDateTime(IDataRecord record, int columnIndex)
        {
            // Use the non-nullable version to do the work
            if (record.IsDBNull(columnIndex))
            {
                return null;
            }

            return new Nullable<DateTime>(GetDateTime(record, columnIndex));
        }

        /// <summary>
        /// This static function retrieves a Nullable decimal from the specified column. It returns
        /// null if the column's value is null
        /// </summary>
        /// <param name="record">The IDataRecord object that has the data to retrieve</param>
        /// <param name="columnIndex">The zero-based index of the column to read from</param>
        /// <returns>The decimal at the specified column or null if it is null</returns>
        public static Nullable<decimal> GetNullableDecimal(IDataRecord record, int columnIndex)
        {
            // Use the non-nullable version to do the work
            if (record.IsDBNull(columnIndex))
            {
                return null;
            }

            return new Nullable<decimal>(GetDecimal(record, columnIndex));
        }

        /// <summary>
        /// This static function retrieves a Nullable short from the specified column. It returns
        /// null if the column's value is null
        /// </summary>
        /// <param name="record">The IDataRecord object that has the data to retrieve</param>
        /// <param name="columnIndex">The zero-based index of the column to read from</param>
        /// <returns>The short at the specified column or null if it is null</returns>
        public static Nullable<short> GetNullableInt16(IDataRecord record, int columnIndex)
        {
            // Use the non-nullable version to do the work
            if (record.IsDBNull(columnIndex))
            {
                return null;
            }

            return new Nullable<short>(GetInt16(record, columnIndex));
        }

        /// <summary>
        /// This static function retrieves a Nullable unsigned short from the specified column. It returns
        /// null if the column's value is null
        /// </summary>
        /// <param name="record">The IDataRecord object that has the data to retrieve</param>
        /// <param name="columnIndex">The zero-based index of the column to read from</param>
        /// <returns>The Nullable unsigned short at the specified column or null if it is null</returns>
        public static Nullable<UInt16> GetNullableUInt16(IDataRecord record, int columnIndex)
        {
            // Use the non-nullable version to do the work
            if (record.IsDBNull(columnIndex))
            {
                return null;
            }

            return new Nullable<UInt16>(GetUInt16(record, columnIndex));
        }

        /// <summary>
        /// This static function retrieves a Nullable int from the specified column. It returns
        /// null if the column's value is null
        /// </summary>
        /// <param name="record">The IDataRecord object that has the data to retrieve</param>
        /// <param name="columnIndex">The zero-based index of the column to read from</param>
        /// <returns>The Nullable int at the specified column or null if it is null</returns>
        public static Nullable<int> GetNullableInt32(IDataRecord record, int columnIndex)
        {
            // Use the non-nullable version to do the work
            if (record.IsDBNull(columnIndex))
            {
                return null;
            }

            return new Nullable<int>(GetInt32(record, columnIndex));
        }

        /// <summary>
        /// This static function retrieves a Nullable unsigned int from the specified column. It returns
        /// null if the column's value is null
        /// </summary>
        /// <param name="record">The IDataRecord object that has the data to retrieve</param>
        /// <param name="columnIndex">The zero-based index of the column to read from</param>
        /// <returns>The Nullable unsigned int at the specified column or null if it is null</returns>
        public static Nullable<UInt32> GetNullableUInt32(IDataRecord record, int columnIndex)
        {
            // Use the non-nullable version to do the work
            if (record.IsDBNull(columnIndex))
            {
                return null;
            }

            return new Nullable<UInt32>(GetUInt32(record, columnIndex));
        }

        #endregion

        #region ILoadKeyProvider Members

        /// <summary>
        /// Loads a set of keys given a particular filter.  When keys are loaded this way, no sorting is
        /// returned and the ordering is undefined.
        /// </summary>
        /// <param name="keys">The list of keys to be loaded.</param>
        /// <param name="filter">The filter describing which keys to load.</param>
        /// <param name="dbOperation">The context associated with this database operation to be performed.</param>
        public virtual void LoadKeys(IList keys, EntityFilter filter, DbOperationContext dbOperation)
        {
            using (IDbCommand command = dbOperation.CreateCommand())
            {
                // Builds the full filtered and sorted key query with no row limit, and every
                // returned row is added to keys.
                this.BuildSelectKeysCommand(command, filter, "");

                Log.DebugFormat(LogFile.LogCategory.DLO, "EntityDLO.LoadKeys is using query {0}", Helpers.DumpCommandAndParameters(command));

                using (IDataReader reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        keys.Add(GetKeyFromReader(reader));
                    }
                }
            }
        }

        /// <summary>
        /// Loads a set of keys using <see cref="LoadModifiers">data modifiers</see>
        /// which define sort and filter expressions to use when returning the results.
        /// </summary>
        /// <param name="keys">The list of keys to be loaded.</param>
        /// <param name="loadModifiers">The modifiers to use in determing what keys to return and in what order.</param>
        /// <param name="dbOperation">The database operation context to for this query.</param>
        public virtual void LoadKeys(IList keys, LoadModifiers loadModifiers, DbOperationContext dbOperation)
        {
            using (IDbCommand command = dbOperation.CreateCommand())
            {
                this.BuildSelectKeysCommand(command, loadModifiers);

                Log.DebugFormat(LogFile.LogCategory.DLO, "EntityDLO.LoadKeys is using query {0}", Helpers.DumpCommandAndParameters(command));

                using (IDataReader reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        keys.Add(GetKeyFromReader(reader));
                    }
                }
            }
        }

        /// <summary>
        /// Creates the sql in the command necessary to select a list of keys from the database. 
        /// Subclasses can override this behavior to handle tokens in filter specifications.
        /// </summary>
        /// <param name="command">
        /// The <see cref="IDbCommand">generic database command</see> to build a select query for.
        /// </param>
        /// <param name="filter">The entity filter to base the query on.</param>
        /// <param name="extraColumns">Additional columns to return as part of the key (for perf.)</param>
        public virtual void BuildSelectKeysCommand(IDbCommand command, EntityFilter filter, String extraColumns)
        {
            String extraColumnsStr = String.Empty;
            if (null != extraColumns && 0 < extraColumns.Length)
            {
                extraColumnsStr = ", " + extraColumns;
            }

            // Build the where clause filter
            StringBuilder whereClause = new StringBuilder();
            int whereLength = whereClause.Length;

            this.AppendWhereClause(command, whereClause, filter, null, false, true);

            // Build up the order by clause
            StringBuilder orderByClause = new StringBuilder();
            whereLength = orderByClause.Length;

            this.AppendOrderByClause(command, orderByClause, filter, null, false, true);

            // Add as a command text
            command.CommandType = CommandType.Text;
            command.CommandText = EntityDLO.BuildSelectString(this.TableName,
                                                                            this.PrimaryKeyColumnNames + " " + extraColumnsStr,
                                                                            whereClause.ToString(),
                                                                            orderByClause.ToString(),
                                                                            -1);
        }

        /// <summary>
        /// Creates the sql in the command necessary to select a list of keys from the database. 
        /// Subclasses can override this behavior to handle tokens in filter specifications.
        /// </summary>
        /// <param name="command">
        /// The <see cref="IDbCommand">generic database command</see> to build a select query for.
        /// </param>
        /// <param name="loadModifiers">The load modifiers to use in building the query.</param>
        public virtual void BuildSelectKeysCommand(IDbCommand command, LoadModifiers loadModifiers)
        {
            // Extract the parts of the load modifier
            FilterExpression filters = null;
            SortExpressionList sorts = null;
            if (null != loadModifiers)
            {
                filters = loadModifiers.Filters;
                sorts = loadModifiers.Sorts;
            }

            // Build the where clause filter
            StringBuilder whereClause = new StringBuilder();
            int whereLength = whereClause.Length;

            this.AppendWhereClause(command, whereClause, filters);

            // Build up the order by clause
            StringBuilder orderByClause = new StringBuilder();
            whereLength = orderByClause.Length;

            this.AppendOrderByClause(command, orderByClause, sorts);

            // Add as a command text
            command.CommandType = CommandType.Text;
            command.CommandText = EntityDLO.BuildSelectString(this.TableName,
                                                                            this.PrimaryKeyColumnNames + " ",
                                                                            whereClause.ToString(),
                                                                            orderByClause.ToString(),
                                                                            -1);
        }

        #endregion
    }
}
