namespace Sage.Zenvato.DataAccess
{
    #region Using Directives

    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Data;
    using System.Text;

    using Sage.DALRONO.RALNONO.Framework.Common;
    using Sage.DALRONO.RALNONO.Framework.DataAccess;
    using Sage.DALRONO.RALNONO.Framework.DataTypes;

    using Sage.Zenvato.DataTypes;
    using Sage.Zenvato.DataTypes.PropertyEnums;
    using Sage.Zenvato.Common;

    #endregion // Using Directives

    /// <summary>
    /// Data access object for working with Advice Data.
    /// </summary>
    public class ZenvatoAdviceDataDLO : ZenvatoDLO
    {
        #region Constructor

        /// <summary>
        /// Hides the default constructor.
        /// </summary>
        protected ZenvatoAdviceDataDLO()
        { }

        #endregion // Constructor

        #region ZenvatoDLO overrides

        /// <summary>
        /// Gets the name of the table for this DLO.
        /// </summary>
        public override string TableName
        {
            get { return s_tableName; }
        }

        /// <summary>
        /// Gets the column name(s) for the primary key of this DLO (name1, name2...).
        /// </summary>
        public override string PrimaryKeyColumnNames
        {
            get { return "GuidKey"; }
        }

        /// <summary>
        /// Gets the column name(s) of the revision for this DLO.
        /// </summary>
        public override string RevisionColumnNames
        { get { return "LastUpdateCounter"; } }

        /// <summary>
        /// Gets the operation manager.
        /// </summary>
        /// <param name="openConnection">Set to
        /// <see langword="true" /> to open the DbConnection on creation.&#160;
        /// Set to <see langword="false" /> to leave the DbConnection closed,
        /// leaving the work of opening the DbConnection to the client.
        /// Generally, client usage of a DLO passes in a
        /// <see langword="true" /> while passing <see langword="false" /> is
        /// used by classes that perform internal DLO usage, where they can
        /// call DbOperationContext.Connection.Open()/Close() at controlled
        /// times.</param>
        public override DbOperationContext GetDbOperationContext(bool openConnection)
        {
            // Advice data lives in the global database, not in a company database.
            return DbManager.Instance.GetOperationContext(openConnection, "GLOBAL");
        }

        /// <summary>
        /// Creates a new ZenvatoAdviceDataDHO.
        /// </summary>
        public override EntityDHO CreateDHO()
        {
            return new ZenvatoAdviceDataDHO();
        }

        /// <summary>
        /// Maps a ZenvatoAdviceDataProperty to its column name.
        /// </summary>
        /// <param name="value">Enum value to map.</param>
        public override String ColumnNameFromEnum(Enum value)
        {
            switch ((ZenvatoAdviceDataProperty)value)
            {
                case ZenvatoAdviceDataProperty.RecordNumber: return "RecordNumber";
                case ZenvatoAdviceDataProperty.GuidKey: return "GuidKey";
                case ZenvatoAdviceDataProperty.RuleGuid: return "RuleGuid";
                case ZenvatoAdviceDataProperty.Name: return "Name";
                case ZenvatoAdviceDataProperty.Value: return "Value";
                case ZenvatoAdviceDataProperty.IsIncluded: return "IsIncluded";
                case ZenvatoAdviceDataProperty.Revision: return "LastUpdateCounter";
            }
            // An unknown property returns null rather than throwing, so callers must check for
            // null.
            return null;
        }

        /// <summary>
        /// Maps a ZenvatoAdviceDataProperty to its column name.
        /// </summary>
        /// <param name="propertyName">Property name to map.</param>
        public override string ColumnNameFromProperty(string propertyName)
        {
            switch (propertyName)
            {
                case "RecordNumber": return "RecordNumber";
                case "GuidKey": return "GuidKey";
                case "RuleGuid": return "RuleGuid";
                case "Name": return "Name";
                case "Value": return "Value";
                case "IsIncluded": return "IsIncluded";
                case "Revision": return "LastUpdateCounter";
            }
            // An unknown name returns null here, just as ColumnNameFromEnum does.
            return null;
        }

        /// <summary>
        /// Appends the specific value parameter for this DLO.&#160;
        /// The derived class should contain a switch based on the sort order's property.
        /// </summary>
        /// <param name="command">Command to append the parameter to.</param>
        /// <param name="parameterName">Name of parameter.</param>
        /// <param name="sortOrder">Sort Order.</param>
        /// <param name="dho">DHO containing the data to fill.</param>
        protected override IDbDataParameter AppendValueParameter(IDbCommand command, string parameterName,
            PropertySortOrder sortOrder, EntityDHO dho)
        {
            ZenvatoAdviceDataDHO zenvatoAdviceDataDHO = (ZenvatoAdviceDataDHO)dho;
            IDbDataParameter param = command.CreateParameter();
            switch ((ZenvatoAdviceDataProperty)sortOrder.Property)
            {
                case ZenvatoAdviceDataProperty.RecordNumber:
                    param.Value = zenvatoAdviceDataDHO.RecordNumber;
                    param.DbType = DbType.Int32;
                    break;
                case ZenvatoAdviceDataProperty.GuidKey:
                    param.Value = zenvatoAdviceDataDHO.GuidKey.ToByteArray();
                    // Guid columns are sent as 16-byte values with DbType.Binary plus Size 16.
                    param.DbType = DbType.Binary;
                    param.Size = 16;
                    break;
                case ZenvatoAdviceDataProperty.RuleGuid:
                    param.Value = zenvatoAdviceDataDHO.RuleGuid.ToByteArray();
                    param.DbType = DbType.Binary;
                    param.Size = 16;
                    break;
                case ZenvatoAdviceDataProperty.Name:
                    param.Value = zenvatoAdviceDataDHO.Name;
                    param.DbType = DbType.String;
                    param.Size = 25;
                    break;
                case ZenvatoAdviceDataProperty.Value:
                    param.Value = zenvatoAdviceDataDHO.Value;
                    param.DbType = DbType.String;
                    param.Size = 32;
                    break;
                case ZenvatoAdviceDataProperty.IsIncluded:
                    param.Value = zenvatoAdviceDataDHO.IsIncluded;
                    param.DbType = DbType.Byte;
                    break;
                case ZenvatoAdviceDataProperty.Revision:
                    param.Value = zenvatoAdviceDataDHO.Revision;
                    param.DbType = DbType.UInt32;
                    break;
                default:
                    throw new InvalidCastException("Unknown property given.");
            }
            param.ParameterName = parameterName;
            command.Parameters.Add(param);
            return (param);
        }

        /// <summary>
        /// Gets the primary key column names to use for the given key type.
        /// </summary>
        /// <param name="key">Key of any KeyInfo type.</param>
        protected override string[] LookupKeyColumnNames(KeyInfoBase key)
        {
            string[] retValue = null;
            // An int key looks rows up by RecordNumber and a Guid key by GuidKey; any other key
            // type is logged and rejected.
            if (key is KeyInfo<int>)
            {
                retValue = new string[] { "RecordNumber" };
            }
            else if (key is KeyInfo<Guid>)
            {
                retValue = new string[] { "GuidKey" };
            }
            else
            {
                Log.Error(LogFile.LogCategory.ApplicationData | LogFile.LogCategory.Framework,
                     "Bad key type given for ZenvatoAdviceData");
                throw new ArgumentException("Unknown key type", nameof(key));
            }
            return retValue;
        }

        /// <summary>
        /// Called after the command has been executed.
        /// </summary>
        /// <param name="operation">Operation being performed.</param>
        /// <param name="dho">DHO operated upon.</param>
        /// <param name="groupNumber">Group number that was executed.</param>
        /// <param name="dbOperation">OperationContext to use.</param>
        /// <param name="command">Command that was executed.</param>
        protected override void PostExecuteCommand(DbOperationType operation, EntityDHO dho, int groupNumber,
            DbOperationContext dbOperation, IDbCommand command)
        {
            // let the base do it's thing first
            base.PostExecuteCommand(operation, dho, groupNumber, dbOperation, command);
            // we only do anything for Add operations
            if (operation == DbOperationType.Insert)
            {
                ZenvatoAdviceDataDHO dataObj = (ZenvatoAdviceDataDHO)dho;
                // only set the key if after the select.  Update saves last inserted identity which is not what we want to set
                if (0 == groupNumber && dataObj.IsAdded)
                {
                    // Parameters are read by position through IList because
                    // IDataParameterCollection has no typed indexer.
                    IDbDataParameter param = ((IList)command.Parameters)[0] as IDbDataParameter;
                    if (null != param)
                    {
                        dataObj.RecordNumber = Convert.ToInt32(param.Value);
                    }
                }
            }
        }

        /// <summary>
        /// Fills the given DataHolderObject with data from the current row of the given IDataReader.
        /// </summary>
        /// <remarks>
        /// This can be used in SelectAll, GetObject, or any other time you wish to fill a DHO
        /// with data from an IDataReader.
        /// </remarks>
        /// <param name="groupNumber">Group Number</param>
        /// <param name="record">Data Reader record</param>
        /// <param name="baseDHO">DataHolderObject to fill</param>
        /// <param name="currentColumn">Current Column index.
        /// <para><b>NOTE:</b>&#160; This will be a ref, so the caller will have to continue to increment.
        /// This makes it easier when a DHO inherits from another DHO.</para>
        /// </param>
        protected override void FillDHOFromReader(int groupNumber, IDataRecord record, EntityDHO baseDHO, ref int currentColumn)
        {
            base.FillDHOFromReader(groupNumber, record, baseDHO, ref currentColumn);

            ZenvatoAdviceDataDHO zenvatoAdviceDataDHO = (ZenvatoAdviceDataDHO)baseDHO;

            if (0 == groupNumber)
            {
                // Reads must follow the exact column order in SelectFieldsForGroup. currentColumn
                // is shared with the base class, which has already consumed its own columns.
                zenvatoAdviceDataDHO.RecordNumber = GetInt32(record, currentColumn++);
                zenvatoAdviceDataDHO.GuidKey = GetGuid(record, currentColumn++);
                zenvatoAdviceDataDHO.RuleGuid = GetGuid(record, currentColumn++);
                zenvatoAdviceDataDHO.Name = GetString(record, currentColumn++);
                zenvatoAdviceDataDHO.Value = GetString(record, currentColumn++);
                zenvatoAdviceDataDHO.IsIncluded = GetBooleanByte(record, currentColumn++);
                zenvatoAdviceDataDHO.MyRevision.RevisionNumber = GetUInt32(record, currentColumn++);
                // The DHO is marked unchanged after loading, so filling it is not itself treated
                // as an edit.
                zenvatoAdviceDataDHO.IsUnchanged = true;
            }
            else
            {
                throw new ApplicationException(string.Format("Group {0} is not supported by {1}.",
                    groupNumber.ToString(), GetType().Name));
            }
        }

        /// <summary>
        /// Builds the select clause columns for the given group to be selected.
        /// </summary>
        /// <param name="groupNumber">Group number</param>
        protected override string SelectFieldsForGroup(int groupNumber)
        {
            string retVal = base.SelectFieldsForGroup(groupNumber);
            // The separator is added only when the base returned columns, so the list never starts
            // with a comma.
            if (retVal != null && 0 != retVal.Length)
                retVal += ", ";
            if (0 == groupNumber)
            {
                retVal += "\"RecordNumber\", \"GuidKey\", \"RuleGuid\", \"Name\", \"Value\", \"IsIncluded\", \"LastUpdateCounter\"";
            }
            else
            {
                throw new ApplicationException(string.Format("Group {0} is not supported by {1}.",
                    groupNumber.ToString(), GetType().Name));
            }
            return (retVal);
        }

        /// <summary>
        /// Add parameters to a Insert IDbCommand for the given EntityDHO.
        /// </summary>
        /// <param name="baseDHO">DataHolderObject to pull data from</param>
        /// <param name="command">IDbCommand to add to</param>
        /// <param name="dbOperation">IOperationManager to use in the construction of the command</param>
        /// <param name="isReusingCmd">true if the parameters should contain the same name as an existing parameter</param>
        protected override void AddInsertCommandParametersForDHO(EntityDHO baseDHO, IDbCommand command,
            DbOperationContext dbOperation, bool isReusingCmd)
        {
            base.AddInsertCommandParametersForDHO(baseDHO, command, dbOperation, isReusingCmd);

            IDbDataParameter param;
            ZenvatoAdviceDataDHO zenvatoAdviceDataDHO = (ZenvatoAdviceDataDHO)baseDHO;
            //
            param = EntityDLO.AddParameter(command, isReusingCmd, ":RecordNumber", DbType.UInt32, 0);
            param.Direction = ParameterDirection.Output;
            //
            param = EntityDLO.AddGuidParameter(command, isReusingCmd, ":GuidKey", zenvatoAdviceDataDHO.GuidKey);
            param = EntityDLO.AddGuidParameter(command, isReusingCmd, ":RuleGuid", zenvatoAdviceDataDHO.RuleGuid);
            param = EntityDLO.AddParameter(command, isReusingCmd, ":Name", DbType.String, zenvatoAdviceDataDHO.Name);
            param = EntityDLO.AddParameter(command, isReusingCmd, ":Value", DbType.String, zenvatoAdviceDataDHO.Value);
            param = EntityDLO.AddParameter(command, isReusingCmd, ":IsIncluded", DbType.Byte, zenvatoAdviceDataDHO.IsIncluded);
            // A new row is stored with the revision already incremented, so the first saved
            // revision is one above the DHO's value, for example 0 -> 1.
            param = EntityDLO.AddParameter(command, isReusingCmd, ":LastUpdateCounter", DbType.UInt32, zenvatoAdviceDataDHO.MyRevision.RevisionNumber + 1);
        }

        /// <summary>
        /// Add parameters to a Update IDbCommand for the given EntityDHO.
        /// </summary>
        /// <param name="groupNumber">Group Number</param>
        /// <param name="baseDHO">DataHolderObject to pull data from</param>
        /// <param name="command">IDbCommand to add to</param>
        /// <param name="dbOperation">IOperationManager to use in the construction of the command</param>
        /// <param name="isReusingCmd">true if the parameters should contain the same name as an existing parameter</param>
        protected override void AddUpdateCommandParametersForDHO(int groupNumber, EntityDHO baseDHO,
            IDbCommand command, DbOperationContext dbOperation, bool isReusingCmd)
        {
            base.AddUpdateCommandParametersForDHO(groupNumber, baseDHO, command, dbOperation, isReusingCmd);

            IDbDataParameter param;
            ZenvatoAdviceDataDHO zenvatoAdviceDataDHO = (ZenvatoAdviceDataDHO)baseDHO;
            if (groupNumber == 0)
            {
                param = EntityDLO.AddGuidParameter(command, isReusingCmd, ":GuidKey", zenvatoAdviceDataDHO.GuidKey);
                param = EntityDLO.AddGuidParameter(command, isReusingCmd, ":RuleGuid", zenvatoAdviceDataDHO.RuleGuid);
                param = EntityDLO.AddParameter(command, isReusingCmd, ":Name", DbType.String, zenvatoAdviceDataDHO.Name);
                param = EntityDLO.AddParameter(command, isReusingCmd, ":Value", DbType.String, zenvatoAdviceDataDHO.Value);
                param = EntityDLO.AddParameter(command, isReusingCmd, ":IsIncluded", DbType.Byte, zenvatoAdviceDataDHO.IsIncluded);
                // Unlike insert, the current revision is sent here and the SET clause adds one
                // ("LastUpdateCounter" = ?+1), so the database does the increment.
                param = EntityDLO.AddParameter(command, isReusingCmd, ":LastUpdateCounter", DbType.UInt32, zenvatoAdviceDataDHO.MyRevision.RevisionNumber);
            }
            else
            {
                throw new ApplicationException(string.Format("Group {0} is not supported by {1}.",
                    groupNumber.ToString(), GetType().Name));
            }
        }

        /// <summary>
        /// Add parameters to a Update IDbCommand for the given EntityDHO in the Where clause.
        /// </summary>
        /// <param name="groupNumber">Group Number</param>
        /// <param name="baseDHO">DataHolderObject to pull data from for the where clause</param>
        /// <param name="command">IDbCommand to add to</param>
        /// <param name="dbOperation">IOperationManager to use in the construction of the command</param>
        /// <param name="isReusingCmd">true if the parameters should contain the same name as an existing parameter</param>
        protected override void AddUpdateWhereParametersForDHO(int groupNumber, EntityDHO baseDHO,
            IDbCommand command, DbOperationContext dbOperation, bool isReusingCmd)
        {
            base.AddUpdateWhereParametersForDHO(groupNumber, baseDHO, command, dbOperation, isReusingCmd);

            IDbDataParameter param;
            ZenvatoAdviceDataDHO zenvatoAdviceDataDHO = (ZenvatoAdviceDataDHO)baseDHO;
            //
            param = EntityDLO.AddGuidParameter(command, isReusingCmd, ":WhGuidKey", zenvatoAdviceDataDHO.GuidKey);
            // This is optimistic concurrency: the update matches only if the stored counter still
            // equals the one the DHO read. If another writer changed the row, nothing is updated.
            uint revisionNumber = zenvatoAdviceDataDHO.MyRevision.RevisionNumber;
            // For groups after the first, an earlier group's update has already bumped the counter
            // in the database, so the WHERE must expect the incremented value.
            if (0 < groupNumber)
                ++revisionNumber;       // just changed this group, we need to use what the updated value will be
            //
            EntityDLO.AddParameter(command, isReusingCmd, ":WhLastUpdateCounter", DbType.UInt32, revisionNumber);
        }

        /// <summary>
        /// Updates the given group's DHO data to the database.
        /// </summary>
        /// <param name="groupNumber">Group number</param>
        /// <returns>true if the data exists</returns>
        protected override string GetUpdateColumnsForGroup(int groupNumber)
        {
            string retVal = base.GetUpdateColumnsForGroup(groupNumber);
            if (retVal != null && 0 != retVal.Length)
                retVal += ", ";
            if (0 == groupNumber)
            {
                // The order of the "?" placeholders must match the order of parameters added in
                // AddUpdateCommandParametersForDHO, followed by the two WHERE parameters.
                retVal += "\"GuidKey\" = ?, \"RuleGuid\" = ?, \"Name\" = ?, \"Value\" = ?, \"IsIncluded\" = ?, \"LastUpdateCounter\" = ?+1";
            }
            else
            {
                throw new ApplicationException(string.Format("Group {0} is not supported by {1}.",
                    groupNumber.ToString(), GetType().Name));
            }
            return retVal;
        }

        /// <summary>
        /// Gets the appropriate Where clause for the update command.
        /// </summary>
        protected override string GetWhereClause()
        {
            string result = base.GetWhereClause();
            // The placeholders here line up with ":WhGuidKey" and ":WhLastUpdateCounter", added in
            // that order.
            string tmp = "\"GuidKey\" = ? AND \"LastUpdateCounter\" = ?";
            if (result == null || result.Length == 0)
            {
                result = tmp;
            }
            else
            {
                // Each side is wrapped in parentheses, so an OR in the base clause cannot bind
                // across this AND.
                result = string.Format("({0}) AND ({1})", result, tmp);
            }
            return result;
        }

        /// <summary>
        /// Resolves/Connects the parent/child relationship.
        /// </summary>
        /// <param name="parent">EntityDHO for parent</param>
        /// <param name="child">EntityDHO for child</param>
        public override void ResolveParentRelationships(EntityDHO parent, EntityDHO child)
        {
            // Only AdviceRule parents are handled here; the link is made by copying the rule's
            // Guid into RuleGuid.
            ZenvatoAdviceDataDHO zenvatoAdviceDataDHO = (ZenvatoAdviceDataDHO)child;
            //
            if (parent is AdviceRuleDHO)
            {
                AdviceRuleDHO theAdviceRuleDHO = (parent as AdviceRuleDHO);
                zenvatoAdviceDataDHO.RuleGuid = theAdviceRuleDHO.Guid;
            }
            else
            {
                base.ResolveParentRelationships(parent, child);
            }
        }

        /// <summary>
        /// Deletes children objects for the given parents, without deleting the parents.
        /// </summary>
        /// <param name="parentDLOType">Parent type</param>
        /// <param name="parentKeys">Keys of the parents</param>
        /// <param name="dbOperation">IOperationManager to use</param>
        /// <returns>Number of children deleted</returns>
        public override int DeleteForParents(Type parentDLOType, List<KeyInfoBase> parentKeys,
            DbOperationContext dbOperation)
        {
            int result = 0;
            // An empty key list returns 0 without touching the database, because the loop below
            // would otherwise build an empty WHERE clause.
            if (0 == parentKeys.Count)
            {
                // avoid unnecessary work
            }
            else if (parentDLOType == typeof(AdviceRuleDLO) || parentDLOType.IsSubclassOf(typeof(AdviceRuleDLO)))
            {
                result = DeleteForAdviceRuleParents(parentKeys, dbOperation);
            }
            else
            {
                throw new InvalidOperationException("Trying to delete zenvatoAdviceDatas for unknown parent type.");
            }
            return result;
        }

        /// <summary>
        /// Deletes children objects for the given AdviceRule parents, without deleting the parents.
        /// </summary>
        /// <param name="parentKeys">Keys of the parents</param>
        /// <param name="dbOperation">IOperationManager to use</param>
        /// <returns>Number of children deleted</returns>
        protected int DeleteForAdviceRuleParents(List<KeyInfoBase> parentKeys, DbOperationContext dbOperation)
        {
            Log.Debug(LogFile.LogCategory.ApplicationData | LogFile.LogCategory.Framework, "Deleting zenvatoAdviceDatas for AdviceRule parents");

            List<KeyInfoBase> childKeys = new List<KeyInfoBase>();

            int numChildRowsDeleted = 0;
            using (IDbCommand command = dbOperation.CreateCommand())
            {
                command.CommandType = CommandType.Text;

                StringBuilder whereClause = new StringBuilder();
                // Each parent key adds one placeholder, so the WHERE text is "RuleGuid=? OR
                // (RuleGuid=?) OR (RuleGuid=?)" for three keys. The placeholders are positional,
                // so parameters must be added in this same order.
                for (int pair = 0; pair < parentKeys.Count; ++pair)
                {
                    // Parent keys must be KeyInfo<Guid>; any other key type makes this cast throw
                    // InvalidCastException.
                    KeyInfo<Guid> theKeyInfo = (KeyInfo<Guid>)parentKeys[pair];
                    // If we're not the first key, we need to OR instead of AND the clause
                    if (pair != 0)
                        whereClause.Append(" OR (");
                    string paramName = string.Format(":wh{0}", pair.ToString());
                    whereClause.AppendFormat(" {0}=?", (DbManager.Instance.FormatIdentifier("RuleGuid")));
                    EntityDLO.AddGuidParameter(command, false, paramName, theKeyInfo.Key);
                    if (pair != 0)
                        whereClause.Append(")");
                }

                // The same command, with the same parameters and WHERE text, is reused for the
                // DELETE below. The SELECT and the DELETE therefore match the same rows, provided
                // nothing changes them in between.
                command.CommandText = string.Format("SELECT {0} FROM {1} WHERE {2}", PrimaryKeyColumnNames,
                   DbManager.Instance.FormatTableName(TableName), whereClause);
                using (IDataReader reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        KeyInfoBase theChildKey = GetKeyFromReader(reader);
                        childKeys.Add(theChildKey);
                    }
                }

                numChildRowsDeleted = DeleteChildrenOf(childKeys, dbOperation);
                command.CommandText = $"DELETE FROM {DbManager.Instance.FormatTableName(TableName)} WHERE {whereClause}";
                Log.DebugFormat(LogFile.LogCategory.Diagnostic, "Deleting zenvatoAdviceDatas: {0}", Helpers.DumpCommandAndParameters(command));
                // The changeset is captured only when rows were actually removed, and only if a
                // recorder is set up.
                var affected = command.ExecuteNonQuery();
                if (affected > 0 && DbInstances.ChangesetRecorder != null)
                    DbInstances.ChangesetRecorder.CaptureChangeset(command, TableName, dbOperation);
                numChildRowsDeleted += affected;
            }

            Log.DebugFormat(LogFile.LogCategory.ApplicationData | LogFile.LogCategory.Framework,
                "Deleted {0} zenvatoAdviceDatas.", numChildRowsDeleted.ToString());
            return numChildRowsDeleted;
        }

        #endregion // ZenvatoDLO overrides

        #region Public Properties

        /// <summary>
        /// Access to the singleton instance of the DLO.
        /// </summary>
        public static ZenvatoAdviceDataDLO Instance
        {
            get
            {
                // Double-checked locking: s_DLO is volatile, so a thread that skips the lock never
                // sees a partly built instance.
                if (s_DLO == null)
                {
                    lock (s_syncRoot)
                    {
                        if (s_DLO == null)
                        {
                            s_DLO = new ZenvatoAdviceDataDLO();
                        }
                    }
                }
                return (s_DLO);
            }
        }

        #endregion // Public Properties

        #region Private Members

        /// <summary>
        /// Table name
        /// </summary>
        private static readonly string s_tableName = "ZenvatoAdviceData";
        /// <summary>
        /// Singleton instance object
        /// </summary>
        private static volatile ZenvatoAdviceDataDLO s_DLO;
        /// <summary>
        /// Thread synchronization object
        /// </summary>
        private static object s_syncRoot = new Object();

        #endregion // Private Members
    }
}
