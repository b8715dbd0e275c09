using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Text;
using Sage.DALRONO.RALNONO.Framework.Common;
using Sage.DALRONO.RALNONO.Framework.DataAccess;
using Sage.DALRONO.RALNONO.Framework.DataTypes;

using Sage.Zenvato.Common;
using Sage.Zenvato.DataTypes.PropertyEnums;


namespace Sage.Zenvato.DataAccess
{
    /// <summary>
    /// Provides data access to the database for <see cref="AdviceRuleDHO"/>.
    /// </summary>
    public class AdviceRuleDLO : ZenvatoDLO
    {
        // For singleton
        private static volatile AdviceRuleDLO s_DLO;

        //--------------------------------------------------------------------
        /// <summary>
        /// Protected constructor so the only way to get the DLO is to
        /// access the <see cref="Instance"/>.
        /// </summary>
        protected AdviceRuleDLO( )
        {
        }

        #region Overrides
        //--------------------------------------------------------------------
        /// <summary>
        /// Name of the database table corresponding to this entity.
        /// </summary>
        /// <value></value>
        public override string TableName
        { 
            get { return "AdviceRule"; }
        }

        //--------------------------------------------------------------------
        /// <summary>
        /// Name of the columns in the database table that determine revision
        /// information. A value of null means the <see cref="DataTypes.RevisionInfo"/> properties of
        /// <see cref="AdviceRuleDHO.MyRevision"/> are ignored.
        /// </summary>
        /// <value></value>
        public override string RevisionColumnNames
        { 
            // This column is the optimistic-concurrency counter: inserts write the revision plus
            // one, and updates match on the old value in the WHERE clause and store that value
            // plus one in the SET clause.
            get { return "LastUpdateCounter"; }
        }

        //--------------------------------------------------------------------
        /// <summary>
        /// Gets the DbOperationContext that should be used for doing
        /// database operations for this class.
        /// </summary>
        /// <param name="openConnection">Open a connection if the context
        /// does not already have one open.</param>
        /// <returns>The supplied context if not null, otherwise
        /// a "GLOBAL" context.</returns>
        public override DbOperationContext GetDbOperationContext(bool openConnection)
        {
            // The context is always scoped to the "GLOBAL" name, so advice rules are read and
            // written through the same context whatever the caller's current scope is.
            return DbManager.Instance.GetOperationContext(openConnection, "GLOBAL");
        }

        //--------------------------------------------------------------------
        /// <summary>
        /// Create an instance of the <see cref="AdviceRuleDHO"/> for this DLO.
        /// </summary>
        /// <returns></returns>
        public override EntityDHO CreateDHO()
        {
            return new AdviceRuleDHO();
        }

        //--------------------------------------------------------------------
        /// <summary>
        /// Returns the name of the columnused in the various queries
        /// for the corresponding property.
        /// </summary>
        /// <param name="value">An enumerated value of this class.</param>
        /// <returns>The name of the column in this object's table.</returns>
        public override string ColumnNameFromEnum(Enum value)
        {
            string columnName = null;
            // An unmatched property leaves the result null, so a property added to the enum also
            // needs a case here, or queries built from it get a null column name.
            switch((AdviceRuleProperty)value)
            {
                case AdviceRuleProperty.RecordNumber:
                    columnName = "RecordNumber";
                    break;
                case AdviceRuleProperty.Guid:
                    columnName = "Guid";
                    break;
                case AdviceRuleProperty.StartDate:
                    columnName = "StartDate";
                    break;
                case AdviceRuleProperty.EndDate:
                    columnName = "EndDate";
                    break;
                case AdviceRuleProperty.RuleData:
                    columnName = "RuleData";
                    break;
                case AdviceRuleProperty.Revision:
                    // The Revision property maps to the counter column, not to a column of its own
                    // name.
                    columnName = "LastUpdateCounter";
                    break;
            }
            return columnName;
        }

        //--------------------------------------------------------------------
        /// <summary>
        /// Returns the name of the columnused in the various queries
        /// for the corresponding property.
        /// </summary>
        /// <param name="propertyName">Name of a property defined by this type.</param>
        /// <returns>The name of the column in this object's table.</returns>
        [SuppressMessage("Microsoft.Maintainability", "CA1502")]
        public override string ColumnNameFromProperty(string propertyName)
        {
            string columnName = null;
            // Property names are compared exactly and case-sensitively; any name not listed
            // returns null.
            switch(propertyName)
            {
                case "RecordNumber":
                    columnName = "RecordNumber";
                    break;
                case "Guid":
                    columnName = "Guid";
                    break;
                case "StartDate":
                    columnName = "StartDate";
                    break;
                case "EndDate":
                    columnName = "EndDate";
                    break;
                case "RuleData":
                    columnName = "RuleData";
                    break;
                case "Revision":
                    columnName = "LastUpdateCounter";
                    break;
            }
            return columnName;
        }

        //--------------------------------------------------------------------
        /// <summary>
        /// Appends a parameter with the indicated characteristics of the indicated
        /// command, based on the given property.
        /// </summary>
        /// <param name="command">The command to append the parameter.</param>
        /// <param name="parameterName">The name of the parameter.
        /// There is no problem having two appended parameters with the same name.</param>
        /// <param name="sortOrder">Use this to get type and value information.</param>
        /// <param name="dho">The dho to get the input value.</param>
        /// <returns>The new parameter.</returns>
        protected override IDbDataParameter AppendValueParameter(IDbCommand command
            , string parameterName, PropertySortOrder sortOrder, EntityDHO dho)
        {
            AdviceRuleDHO specificDho = (AdviceRuleDHO)dho;
            IDbDataParameter parameter = command.CreateParameter();
            // The parameter type set here has to agree with the column type, because this
            // parameter is compared against values read by FillDHOFromReader.
            switch ((AdviceRuleProperty)sortOrder.Property)
            {
                case AdviceRuleProperty.RecordNumber:
                    parameter.Value = specificDho.RecordNumber;
                    parameter.DbType = DbType.Int32;
                    break;
                case AdviceRuleProperty.Guid:
                    parameter.Value = specificDho.Guid.ToByteArray();
                    // The Guid is sent as a 16-byte value under DbType.Binary with Size 16, like
                    // the AddGuidParameter helper that the insert and update paths use.
                    parameter.DbType = DbType.Binary;
                    parameter.Size = 16;
                    break;
                case AdviceRuleProperty.StartDate:
                    parameter.Value = specificDho.StartDate;
                    parameter.DbType = DbType.Date;
                    break;
                case AdviceRuleProperty.EndDate:
                    parameter.Value = specificDho.EndDate;
                    parameter.DbType = DbType.Date;
                    break;
                case AdviceRuleProperty.RuleData:
                    parameter.Value = specificDho.RuleData;
                    parameter.DbType = DbType.String;
                    break;
                case AdviceRuleProperty.Revision:
                    parameter.Value = specificDho.Revision;
                    // The revision is bound as unsigned 32-bit, which matches the GetUInt32 read
                    // of the counter column.
                    parameter.DbType = DbType.UInt32;
                    break;
                default:
                    // If you get an exception here, it most likely is
                    // because the property was not added to the
                    // select list in FillDHOFRomReader, or the
                    // definition has the wrong type for the value.
                    // Also, make sure the propertySortOrder matches
                    // the similar call for the selection.
                    throw new InvalidCastException("Unknown property given.");
            }

            parameter.ParameterName = parameterName;
            command.Parameters.Add(parameter);
            return parameter;
        }

        //--------------------------------------------------------------------
        /// <summary>
        /// Property names for each column in <paramref name="key"/>,
        /// in order of most significant to least significant.
        /// </summary>
        /// <param name="key">The key to lookup.</param>
        /// <returns>The column names and order.</returns>
        protected override string[] LookupKeyColumnNames(KeyInfoBase key)
        {
            string[] columns = null;
            // Integer keys look rows up by RecordNumber and Guid keys look them up by Guid; any
            // other key type is logged and rejected.
            if (key is KeyInfo<int>)
            {
                columns = new string[1] { "RecordNumber" };
            }
            else if (key is KeyInfo<Guid>)
            {
                columns = new string[1] { "Guid" };
            }
            else
            {
                Log.Error(LogFile.LogCategory.DataAccess, "Bad key type given for AdviceRule");
                throw new ArgumentException("Unknown key type", "key");
            }
            return columns;
        }

        //--------------------------------------------------------------------
        /// <summary>
        /// Executes processing after an DELETE, INSERT, or UPDATE.
        /// This is a good place to get autogenerated columns from the command.
        /// </summary>
        /// <param name="operation">The kind of operation being performed.</param>
        /// <param name="dho">The object this is to work with.</param>
        /// <param name="groupNumber">The groupNumber used to select or update.</param>
        /// <param name="dbOperation">The context for performing this operation.</param>
        /// <param name="command">The command that has been executed.</param>
        /// <exception cref="Sage.SBD.ACS.Framework.DataAccess.KeyDuplicatedException">
        /// An attempt to add or update a value that is already defined.
        /// </exception>
        protected override void PostExecuteCommand(DbOperationType operation, EntityDHO dho, int groupNumber, DbOperationContext dbOperation, IDbCommand command)
        {
            // The base step runs first so that its handling of the executed command is finished
            // before the record number is read back.
            base.PostExecuteCommand(operation, dho, groupNumber, dbOperation, command);

            if (operation == DbOperationType.Insert)
            {
                AdviceRuleDHO specificDho = (AdviceRuleDHO)dho;
                // Only a primary-group insert of a newly added object produces the generated
                // RecordNumber, so other groups and objects that are not new keep their value.
                if ((groupNumber == 0) &&
                    specificDho.IsAdded)
                {
                    // Get the auto ID generated value
                    IDataParameter parameter = command.Parameters[0] as IDataParameter;
                    if (parameter != null)
                    {
                        // This relies on the output RecordNumber parameter being the first one on
                        // the command. That holds only if the base insert setup adds no parameters
                        // ahead of the one added in AddInsertCommandParametersForDHO.
                        specificDho.RecordNumber = Convert.ToInt32(parameter.Value);
                    }
                }
            }
        }

        //--------------------------------------------------------------------
        /// <summary>
        /// Using the current record at the desired position, create a specialized DHO and pass back out.
        /// </summary>
        /// <param name="groupNumber">Which group of properties should be queried.</param>
        /// <param name="record">The record to use as the source for the DHO (could be a DataRow, or IDataRecord, etc.).</param>
        /// <param name="currentColumn">Index of the next column to be processed. Allows the <see cref="AdviceRuleDLO"/> and related
        /// classes to use a single record (which spans multiple classes) completely.</param>
        /// <param name="baseDHO">The DHO to fill in with the data.</param>
        protected override void FillDHOFromReader(int groupNumber, IDataRecord record, EntityDHO baseDHO, ref int currentColumn)
        {
            // The base class reads its columns first and advances currentColumn. The reads below
            // must then follow the column order of SelectFieldsForGroup exactly.
            base.FillDHOFromReader(groupNumber, record, baseDHO, ref currentColumn);

            AdviceRuleDHO dho = (AdviceRuleDHO)baseDHO;

            if (groupNumber == 0)
            {
                dho.RecordNumber = GetInt32(record, currentColumn++);
                dho.Guid = GetGuid(record, currentColumn++);
                dho.StartDate = GetNullableDateTime(record, currentColumn++);
                dho.EndDate = GetNullableDateTime(record, currentColumn++);
                dho.RuleData = GetString(record, currentColumn++);
                // The counter goes into MyRevision rather than a settable property, so the next
                // update's WHERE clause matches the value that was actually read.
                dho.MyRevision.RevisionNumber = GetUInt32(record, currentColumn++);

                // A freshly loaded object is marked unchanged, so a save does nothing until a
                // property is edited.
                dho.IsUnchanged = true;
            }
            else
            {
                throw new ApplicationException(String.Format("Group {0} is not supported by {1}.",  
                groupNumber.ToString(), GetType().Name));
            }

        }

        //--------------------------------------------------------------------
        /// <summary>
        /// Construct a list of fields corresponding to the specific group selected. This list is
        /// part of the main SELECT statement.
        /// </summary>
        /// <param name="groupNumber">Which group of properties should be queried.</param>
        /// <returns>The list of fields or values from the query, corresponding to this DLO's part of the query.</returns>
        protected override string SelectFieldsForGroup(int groupNumber)
        {
            // This list is appended to the base class's columns, with a separator only when the
            // base returned something, so the combined list lines up with the reads in
            // FillDHOFromReader.
            string columnList = base.SelectFieldsForGroup(groupNumber);
            if (columnList != null && 0 < columnList.Length)
            {
                columnList += ", ";
            }

            if (groupNumber == 0)
            {
                // This column order is the read order used in FillDHOFromReader; reordering one
                // without the other shifts every value.
                columnList += "\"RecordNumber\", \"Guid\", \"StartDate\", \"EndDate\", \"RuleData\", \"LastUpdateCounter\"";
            }
            else
            {
                throw new ApplicationException(String.Format("Group {0} is not supported by {1}.",  
                    groupNumber.ToString(), GetType().Name));
            }

            return columnList;
        }

        //--------------------------------------------------------------------
        /// <summary>
        /// Add parameters or input assigned variables for the arguments to the INSERT statement.
        /// </summary>
        /// <param name="baseDHO">The DHO to use as the source for parameters.</param>
        /// <param name="command">The command to attach the default arguments to.</param>
        /// <param name="dbOperation">The context for performing this operation.</param>
        /// <param name="isReusingCmd">True if the command has already been used, false otherwise.</param>
        protected override void AddInsertCommandParametersForDHO(EntityDHO baseDHO, IDbCommand command, DbOperationContext dbOperation, bool isReusingCmd)
        {
            base.AddInsertCommandParametersForDHO(baseDHO, command, dbOperation, isReusingCmd);
            IDbDataParameter parameter;

            AdviceRuleDHO dho = (AdviceRuleDHO)baseDHO;

            // RecordNumber is an output-only placeholder, filled with the generated value that
            // PostExecuteCommand reads back from parameter 0.
            parameter = AddParameter(command, isReusingCmd, ":RecordNumber", DbType.UInt32, 0);
            
            parameter.Direction = ParameterDirection.Output;
            

            parameter = AddGuidParameter(command, isReusingCmd, ":Guid", dho.Guid);
            
            parameter = AddParameter(command, isReusingCmd, ":StartDate", DbType.Date, dho.StartDate);
            parameter = AddParameter(command, isReusingCmd, ":EndDate", DbType.Date, dho.EndDate);
            // Rule text goes through the long-varchar helper, so it is not cut to a normal string
            // length.
            parameter = ZenvatoDLO.AddLongvarcharParameter(command, isReusingCmd, ":RuleData", dho.RuleData);
            
            // A new row starts at the held revision plus one, e.g. a fresh object holding revision
            // 0 is stored with counter 1.
            parameter = AddParameter(command, isReusingCmd, ":LastUpdateCounter", DbType.UInt32, (dho.MyRevision.RevisionNumber + 1));
        }

        //--------------------------------------------------------------------
        /// <summary>
        /// Add parameters for the arguments to the UPDATE SET clause (those being updated).
        /// </summary>
        /// <param name="groupNumber">Which group should be updated.</param>
        /// <param name="baseDHO">The DHO to use as the source for parameters.</param>
        /// <param name="command">The command to attach the default arguments to.</param>
        /// <param name="dbOperation">The context for performing this operation.</param>
        /// <param name="isReusingCmd">True if the command has already been used, false otherwise.</param>
        protected override void AddUpdateCommandParametersForDHO(int groupNumber, EntityDHO baseDHO, IDbCommand command, DbOperationContext dbOperation, bool isReusingCmd)
        {
            base.AddUpdateCommandParametersForDHO(groupNumber, baseDHO, command, dbOperation, isReusingCmd);
            IDbDataParameter parameter;
            
            AdviceRuleDHO dho = (AdviceRuleDHO)baseDHO;
        

            // Parameters bind by position to the "?" markers, so this order has to follow
            // GetUpdateColumnsForGroup: Guid, StartDate, EndDate, RuleData, then the counter.
            if (groupNumber == 0)
            {
                parameter = AddGuidParameter(command, isReusingCmd, ":Guid", dho.Guid);
                
                parameter = AddParameter(command, isReusingCmd, ":StartDate", DbType.Date, dho.StartDate);
                parameter = AddParameter(command, isReusingCmd, ":EndDate", DbType.Date, dho.EndDate);
                parameter = ZenvatoDLO.AddLongvarcharParameter(command, isReusingCmd, ":RuleData", dho.RuleData);
                
            }
            else
            {
                throw new ApplicationException(String.Format("Group {0} is not supported by {1}.",  
                    groupNumber.ToString(), GetType().Name));
            }

            // The unchanged revision is passed here because the SET clause adds one in SQL
            // ("?+1"); passing an already incremented value would skip a revision.
            parameter = AddParameter(command, isReusingCmd, ":LastUpdateCounter", DbType.UInt32, dho.MyRevision.RevisionNumber);
        }

        //--------------------------------------------------------------------
        /// <summary>
        /// Add parameters for the passed in values of the UPDATE statement for the WHERE clause.
        /// </summary>
        /// <param name="groupNumber">Which group should be updated.</param>
        /// <param name="baseDHO">The DHO to use as the source for parameters.</param>
        /// <param name="command">The command to attach the default arguments to.</param>
        /// <param name="dbOperation">The context for performing this operation.</param>
        /// <param name="isReusingCmd">True if the command has already been used, false otherwise.</param>
        protected override void AddUpdateWhereParametersForDHO(int groupNumber, EntityDHO baseDHO, IDbCommand command, DbOperationContext dbOperation, bool isReusingCmd)
        {
            base.AddUpdateWhereParametersForDHO(groupNumber, baseDHO, command, dbOperation, isReusingCmd);
            IDbDataParameter parameter;

            AdviceRuleDHO dho = (AdviceRuleDHO)baseDHO;

            // The Guid and then the counter follow the marker order in GetWhereClause; an update
            // whose stored counter has moved on since the read matches no row.
            parameter = AddGuidParameter(command, isReusingCmd, ":WhGuid", dho.Guid);
            
            uint whereRevisionNumber = dho.MyRevision.RevisionNumber;
            // For example, a read revision of 5 is raised to 6 for a non-primary group, because
            // the primary group's SET has already bumped the stored counter to 6 in the same
            // update.
            if (0 < groupNumber)
            {
                // This property is in another group than the primary one.
                // We are getting parameters for this specific group in
                // an UPDATE statement. Usually the revision number is
                // incremented in the SET clause for the primary group.
                // Since this group is not the primary group, we need
                // to increment the value when used in this WHERE portion.
                whereRevisionNumber += 1;
            }
            
            parameter = AddParameter(command, isReusingCmd, ":WhLastUpdateCounter", DbType.UInt32, whereRevisionNumber);
        }

        //--------------------------------------------------------------------
        /// <summary>
        /// Returns the list of colummns and their values for the group of
        /// values specified, without the 'where" keyword, but with parameter
        /// markers for the value.
        /// </summary>
        /// <param name="groupNumber">Which group we are getting the column names for.</param>
        /// <returns>The list of column names with reference parameters.</returns>
        protected override string GetUpdateColumnsForGroup(int groupNumber)
        {
            string columns = base.GetUpdateColumnsForGroup(groupNumber);
            if (columns != null && 0 < columns.Length)
            {
                columns += ", ";
            }

            if (groupNumber == 0)
            {
                // "?+1" stores the revision that was read plus one, e.g. revision 5 is saved as 6,
                // so any other writer still holding 5 then fails its WHERE match.
                columns += "\"Guid\" = ?, \"StartDate\" = ?, \"EndDate\" = ?, \"RuleData\" = ?, \"LastUpdateCounter\" = ?+1";
            }
            else
            {
                throw new ApplicationException(String.Format("Group {0} is not supported by {1}.",  
                    groupNumber.ToString(), GetType().Name));
            }

            return columns;
        }

        //--------------------------------------------------------------------
        /// <summary>
        /// Returns the WHERE clause used in an UPDATE statement. Assumes
        /// the update involves all table columns.
        /// </summary>
        /// <returns>WHERE parameter list for the Select statement.</returns>
        protected override string GetWhereClause()
        {
            string whereClause = base.GetWhereClause();

            string myWhereClause = "\"Guid\" = ? AND \"LastUpdateCounter\" = ?";
            // When the base class supplies a condition, both parts are parenthesised and joined
            // with AND so that any OR in either part stays grouped.
            if (whereClause == null || whereClause.Length == 0)
            {
                whereClause = myWhereClause;
            }
            else
            {
                whereClause = String.Format("({0}) AND ({1})", whereClause, myWhereClause);
            }

            return whereClause;
        }

        //--------------------------------------------------------------------
        /// <summary>
        /// Delete all child DAOs of this DLO.
        /// </summary>
        /// <param name="parentKeys">The parent keys to use to determine the children to delete.</param>
        /// <param name="dbOperation">The context for performing this operation.</param>
        /// <returns>The number of DAO objects deleted.</returns>
        public override int DeleteChildrenOf(List<KeyInfoBase> parentKeys, DbOperationContext dbOperation)
        {
            int recordsAffected = 0;
            
            // An empty parent list returns 0 without querying the database.
            if (0 < parentKeys.Count)
            {
                Log.Debug(LogFile.LogCategory.DataAccess, "Deleting children of AdviceRule parents");

                // Get partial keys for child objects
                List<KeyInfoBase> childKeys = new List<KeyInfoBase>();

                using (IDbCommand command = dbOperation.CreateCommand())
                {
                    StringBuilder commandText = new StringBuilder();
                    commandText.AppendFormat("SELECT \"Guid\" FROM {0}", DbManager.Instance.FormatTableName(TableName));

	                command.CommandType = CommandType.Text;

	                KeyInfoBase key = null;
                    // We "AND" whereVerbs, and "OR" parents.
                    bool isFirst = true;
	                foreach (KeyInfoBase tempKey in parentKeys)
	                {
	                    key = tempKey;

                        if (isFirst)
                        {
                            AppendStartOfWhereClause(commandText, tempKey);
                        }

                        AppendKeyToWhereClause(commandText, false,
                            tempKey, command, ref isFirst);
	                }

                    // The clause is closed using the last key processed, which is non-null here
                    // because the list has at least one key.
                    AppendEndOfWhereClause(commandText, key);

		            command.CommandText = commandText.ToString();
		            
                    // The pre- and post-execute hooks are called by hand here because this query
                    // is not part of the usual select path; no object is passed, so the insert
                    // read-back in PostExecuteCommand does not run.
                    PreExecuteCommand(DbOperationType.Select, null, 0, dbOperation, command);
		            using (IDataReader reader = command.ExecuteReader())
		            {
		                while(reader.Read())
		                {
		                    KeyInfo<Guid> tempKey = new KeyInfo<Guid>(GetGuid(reader, 0));
		                    childKeys.Add(tempKey);
		                }
		            }

		            PostExecuteCommand(DbOperationType.Select, null, 0, dbOperation, command);
                }

                // Reap the children.
                if (0 < childKeys.Count)
                {
                    // Only advice-data rows are deleted here, keyed by rule Guid and this DLO's
                    // type; the AdviceRule rows themselves are left in place, and the count covers
                    // child rows only.
                    recordsAffected += ZenvatoAdviceDataDLO.Instance.DeleteForParents(GetType(), childKeys, dbOperation);
                }
            }
            
            return recordsAffected;
        }
        #endregion

        #region singleton
        //--------------------------------------------------------------------
        /// <summary>
        /// Common instance of the <see cref="AdviceRuleDLO"/>.
        /// </summary>
        /// <value></value>
        public static AdviceRuleDLO Instance
        {
            get
            {
                // This is double-checked locking: the volatile field allows a lock-free fast path,
                // and the second check inside the lock stops two threads from each creating an
                // instance.
                if (s_DLO == null)
                {
                    lock (s_syncRoot)
                    {
                        if (s_DLO == null)
                        {
                            s_DLO = new AdviceRuleDLO();
                        }
                    }
                }
                return s_DLO;
            }
        }

        /// <summary>
        /// The lock object is created during static initialisation, before Instance can first be
        /// called.
        /// </summary>
        private static object s_syncRoot=new object();
        #endregion
    }
}
