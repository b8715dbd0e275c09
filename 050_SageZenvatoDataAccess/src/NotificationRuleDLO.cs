using System;
using System.Collections.Generic;
using System.Text;
using System.Data;
using Sage.DALRONO.RALNONO.Framework.Common;
using Sage.DALRONO.RALNONO.Framework.DataTypes;
using Sage.DALRONO.RALNONO.Framework.DataAccess;

namespace Sage.Zenvato.DataAccess
{
    /// <summary>
    /// The data-layer object serving the NotificationRules database table.
    /// </summary>
    public class NotificationRuleDLO : ZenvatoDLO
    {
        /// <summary>
        /// Default constructor
        /// </summary>
        protected NotificationRuleDLO()
        : base() { }

        /// <summary>
        /// Gets the name of the table managed by this object
        /// </summary>
        public override string TableName
        {
            get { return ("NotificationRules"); }
        }

        /// <summary>
        /// The DLO-specific data that will be used for optimistic concurrency checks.
        /// This includes a row change count field.
        /// </summary>
        public override string RevisionColumnNames
        {
            get { return ("LastUpdateCounter"); }
        }

        /// <summary>
        /// The part of this DLO that creates DHOs.
        /// This is where the overridden DHO type would be used.
        /// </summary>
        /// <returns>The DHO that will contain the data read with this DLO.</returns>
        public override EntityDHO CreateDHO()
        {
            return(new NotificationRuleDHO());
        }

        /// <summary>
        /// Converts an enumeration value into the name of the
        /// corresponding column in the database table.
        /// </summary>
        /// <param name="value">The enumeration value to convert.</param>
        /// <returns>NULL if no Enum value is known, otherwise the
        /// name of the associated database column.</returns>
        public override string ColumnNameFromEnum(Enum value)
        {
            string rtnString = null;
            // The cast accepts any Enum. A value outside this list falls through and returns null
            // instead of throwing.
            switch ((Sage.Zenvato.DataTypes.PropertyEnums.NotificationRuleProperty)value)
            {
                case Sage.Zenvato.DataTypes.PropertyEnums.NotificationRuleProperty.AdditionalMessageKey: rtnString = "AdditionalMsgKey"; break;
                case Sage.Zenvato.DataTypes.PropertyEnums.NotificationRuleProperty.AlertType: rtnString = "AlertType"; break;
                case Sage.Zenvato.DataTypes.PropertyEnums.NotificationRuleProperty.Condition: rtnString = "Condition"; break;
                case Sage.Zenvato.DataTypes.PropertyEnums.NotificationRuleProperty.Description: rtnString = "Description"; break;
                case Sage.Zenvato.DataTypes.PropertyEnums.NotificationRuleProperty.Guid: rtnString = "Guid"; break;
                case Sage.Zenvato.DataTypes.PropertyEnums.NotificationRuleProperty.IsInactive: rtnString = "IsInactive"; break;
                case Sage.Zenvato.DataTypes.PropertyEnums.NotificationRuleProperty.LastModifiedDateTime: rtnString = "LastModifiedDateTime"; break;
                case Sage.Zenvato.DataTypes.PropertyEnums.NotificationRuleProperty.RecordNumber: rtnString = "RecordNumber"; break;
                case Sage.Zenvato.DataTypes.PropertyEnums.NotificationRuleProperty.Revision: rtnString = "LastUpdateCounter"; break;
            }
            return (rtnString);
        }

        /// <summary>
        /// Converts a property name in the DHO into the name of the
        /// corresponding column in the database table.
        /// </summary>
        /// <param name="propertyName">The property of the DHO object.</param>
        /// <returns>NULL if no property name is known, otherwise the
        /// name of the associated database column</returns>
        public override string ColumnNameFromProperty(string propertyName)
        {
            String rtnString = null;
            switch (propertyName)
            {
                case "AdditionalMessageKey": rtnString = "AdditionalMsgKey"; break;
                case "AlertType": rtnString = "AlertType"; break;
                case "Condition": rtnString = "Condition"; break;
                case "Description": rtnString = "Description"; break;
                case "Guid": rtnString = "Guid"; break;
                case "IsInactive": rtnString = "IsInactive"; break;
                case "LastModifiedDateTime": rtnString = "LastModifiedDateTime"; break;
                case "RecordNumber": rtnString = "RecordNumber"; break;
                case "Revision": rtnString = "LastUpdateCounter"; break;
            }
            return (rtnString);
        }

        /// <summary>
        /// Appends a command parameter for the passed with the given value and type
        /// </summary>
        /// <param name="command">The command to which we are adding the parameter</param>
        /// <param name="parameterName">The name to use for the parameter</param>
        /// <param name="sortOrder">The sort order for propery/column that will be represented by the parameter</param>
        /// <param name="dho">The DHO with the value(s) used to setup the parameter</param>
        /// <returns>A reference to the parameter we added</returns>
        /// <exception cref="System.InvalidCastException">Error in the property name given in the sortOrder</exception>
        protected override IDbDataParameter
        AppendValueParameter(IDbCommand command, string parameterName, PropertySortOrder sortOrder, EntityDHO dho)
        {
            NotificationRuleDHO notificationRuleDHO = (NotificationRuleDHO)dho;
            IDbDataParameter param = command.CreateParameter();

            // Only the listed properties can become sort or value parameters; any other property
            // throws.
            switch ((Sage.Zenvato.DataTypes.PropertyEnums.NotificationRuleProperty)sortOrder.Property)
            {
                case Sage.Zenvato.DataTypes.PropertyEnums.NotificationRuleProperty.AlertType:
                    param.Value = notificationRuleDHO.AlertType;
                    param.DbType = DbType.Int32;
                    break;

                case Sage.Zenvato.DataTypes.PropertyEnums.NotificationRuleProperty.Condition:
                    param.Value = notificationRuleDHO.Condition;
                    param.DbType = DbType.Int32;
                    break;

                case Sage.Zenvato.DataTypes.PropertyEnums.NotificationRuleProperty.Description:
                    param.Value = notificationRuleDHO.Description;
                    param.DbType = DbType.String;
                    // Description values are bound with a maximum length of 100.
                    param.Size = 100;
                    break;

                case Sage.Zenvato.DataTypes.PropertyEnums.NotificationRuleProperty.Guid:
                    param.Value = notificationRuleDHO.Guid.ToByteArray();
                    param.DbType = DbType.Binary;
                    param.Size = 16;
                    break;

                case Sage.Zenvato.DataTypes.PropertyEnums.NotificationRuleProperty.IsInactive:
                    param.Value = notificationRuleDHO.IsInactive;
                    param.DbType = DbType.Byte;
                    break;

                case Sage.Zenvato.DataTypes.PropertyEnums.NotificationRuleProperty.LastModifiedDateTime:
                    param.Value = notificationRuleDHO.LastModifiedDateTime;
                    param.DbType = DbType.DateTime;
                    break;

                case Sage.Zenvato.DataTypes.PropertyEnums.NotificationRuleProperty.RecordNumber:
                    param.Value = notificationRuleDHO.RecordNumber;
                    param.DbType = DbType.Int32;
                    break;

                case Sage.Zenvato.DataTypes.PropertyEnums.NotificationRuleProperty.Revision:
                    param.Value = notificationRuleDHO.Revision;
                    param.DbType = DbType.UInt32;
                    break;

                default:
                    throw (new InvalidCastException("Unknown property given."));
            }
            param.ParameterName = parameterName;
            command.Parameters.Add(param);
            return (param);
        }

        /// <summary>
        /// Given a KeyInfoBase, returns the names of the columns to be used in the
        /// Where clause of a statement.
        /// </summary>
        /// <param name="key">The key object from which to draw key field values.</param>
        /// <returns>An array of strings containing the target database column names.</returns>
        protected override string[] LookupKeyColumnNames(KeyInfoBase key)
        {
            string[] columnNames = null;
            // A rule can be looked up by its integer RecordNumber or by its Guid; any other key
            // type is logged and rejected.
            if (key is KeyInfo<Int32>)
            {
                columnNames = new string[] { "RecordNumber" };
            }
            else if (key is KeyInfo<Guid>)
            {
                columnNames = new string[] { "Guid" };
            }
            else
            {
                Log.Error(LogFile.LogCategory.SQL, "Bad key type given for NotificationRule");
                throw (new ArgumentException("Unknown key type", "key"));
            }
            return (columnNames);
        }

        /// <summary>
        /// Called after a command has been executed, allowing us to perform related
        /// actions, such as refreshing the given DHO (usually for an INSERT).
        /// </summary>
        /// <param name="operation">The operation done for the DHO</param>
        /// <param name="dho">The DHO that is to be updated for the row</param>
        /// <param name="groupNumber">The group of columns whose update is being performed, or 0 in caes of an insert.</param>
        /// <param name="dbOperation">Contains the DbOperationContext</param>
        /// <param name="command">The command that was performed</param>
        protected override void PostExecuteCommand(DbOperationType operation, EntityDHO dho, int groupNumber,
                                                    DbOperationContext dbOperation, IDbCommand command)
        {
            base.PostExecuteCommand(operation, dho, groupNumber, dbOperation, command);
            if (operation == DbOperationType.Insert)
            {
                NotificationRuleDHO notificationRuleDHO = (NotificationRuleDHO)dho;

                // The record number is only read back for the group 0 insert of a newly added DHO.
                // Later groups and reused DHOs keep the number they already have.
                if ((groupNumber == 0) && (notificationRuleDHO.IsAdded))
                {
                    IDbDataParameter parameter = command.Parameters[0] as IDbDataParameter;
                    if (parameter != null)
                        notificationRuleDHO.RecordNumber = Convert.ToInt32(parameter.Value);
                }
            }
        }

        /// <summary>
        /// Called to perform any data-specific formatting of resulting
        /// data, or to populate special DHO fields from special SELECT fields.
        /// </summary>
        /// <param name="groupNumber">The column-group being queried</param>
        /// <param name="record">The reader that contains the query results</param>
        /// <param name="baseDHO">The DHO object to use for returning the result</param>
        /// <param name="currentColumn">reference to the currently selected column in the result</param>
        protected override void FillDHOFromReader(int groupNumber, IDataRecord record, EntityDHO baseDHO, ref int currentColumn)
        {
            // The base reads its own columns first and advances currentColumn, so the reads below
            // start right after them.
            base.FillDHOFromReader(groupNumber, record, baseDHO, ref currentColumn);

            NotificationRuleDHO notificationRuleDHO = (NotificationRuleDHO)baseDHO;

            switch (groupNumber)
            {
                case 0:
                    notificationRuleDHO.AdditionalMessageKey = GetInt32(record, currentColumn++);
                    notificationRuleDHO.AlertType = GetInt32(record, currentColumn++);
                    notificationRuleDHO.Condition = GetInt32(record, currentColumn++);
                    notificationRuleDHO.Description = GetString(record, currentColumn++);
                    notificationRuleDHO.Guid = GetGuid(record, currentColumn++);
                    notificationRuleDHO.IsInactive = GetBooleanByte(record, currentColumn++);
                    notificationRuleDHO.LastModifiedDateTime = GetDateTime(record, currentColumn++);
                    notificationRuleDHO.RecordNumber = GetInt32(record, currentColumn++);
                    // The revision goes straight into MyRevision rather than through the Revision
                    // property.
                    notificationRuleDHO.MyRevision.RevisionNumber = GetUInt32(record, currentColumn++);
                    // Setting the properties above marks the DHO as changed. Reset that so a
                    // freshly read object is not treated as needing a save.
                    notificationRuleDHO.IsUnchanged = true; // When reading from database, clear any accidental changes caused by over-zealous property setting
                    break;

                default:
                    throw (new ApplicationException(string.Format("Group {0} is not supported by {1}.",
                        groupNumber.ToString(), GetType().Name)));
            }
        }

        /// <summary>
        /// Generates a comma separated list of columns for the given group number
        /// </summary>
        /// <param name="groupNumber">The group number whick is being requested</param>
        /// <returns>A comma separated list of columns</returns>
        protected override string SelectFieldsForGroup(int groupNumber)
        {
            string rtnString = base.SelectFieldsForGroup(groupNumber);
            // Base columns, if any, come first and are followed by a separator, so currentColumn
            // already points past them when this group is read.
            if ((rtnString != null) && (rtnString.Length != 0)) // make sure to concatenate rather than replace, base's return value
                rtnString += ", ";

            switch (groupNumber)
            {
                case 0:
                    // The order of this list must match the order of the reads in
                    // FillDHOFromReader, because the reader is consumed by position from
                    // currentColumn.
                    rtnString += "\"AdditionalMsgKey\", \"AlertType\", \"Condition\", \"Description\", \"Guid\", \"IsInactive\", \"LastModifiedDateTime\", \"RecordNumber\", \"LastUpdateCounter\"";
                    break;

                default:
                    throw (new ApplicationException(string.Format("Group {0} is not supported by {1}.",
                        groupNumber.ToString(), GetType().Name)));
            }
            return (rtnString);
        }

        /// <summary>
        /// Default implementation of parameter adding, it's mostly automatic and relies
        /// on the parameters being added in the same sequence as the columns appear in the
        /// query.
        /// </summary>
        /// <param name="baseDHO">The DHO defining the data for the SQL operation.</param>
        /// <param name="command">The OleDbCommand that will run the SQL.</param>
        /// <param name="dbOperation">Contains the DbOperationContext</param>
        /// <param name="isReusingCmd">True if we are adding parameters to a reused command object.</param>
        protected override void AddInsertCommandParametersForDHO(EntityDHO baseDHO, IDbCommand command,
                                                                   DbOperationContext dbOperation, bool isReusingCmd)
        {
            base.AddInsertCommandParametersForDHO(baseDHO, command, dbOperation, isReusingCmd);

            IDbDataParameter param;
            NotificationRuleDHO notificationRuleDHO = (NotificationRuleDHO)baseDHO;

            // PostExecuteCommand reads the new RecordNumber back from Parameters[0], so this
            // output parameter must be the first one added to the command.
            param = EntityDLO.AddParameter(command, isReusingCmd, ":RecordNumber", DbType.UInt32, 0);
            param.Direction = ParameterDirection.Output;
            param = EntityDLO.AddGuidParameter(command, isReusingCmd, ":Guid", notificationRuleDHO.Guid);
            param = EntityDLO.AddParameter(command, isReusingCmd, ":Description", DbType.String, notificationRuleDHO.Description);
            param = EntityDLO.AddParameter(command, isReusingCmd, ":AlertType", DbType.Int32, notificationRuleDHO.AlertType);
            param = EntityDLO.AddParameter(command, isReusingCmd, ":Condition", DbType.Int32, notificationRuleDHO.Condition);
            param = EntityDLO.AddParameter(command, isReusingCmd, ":IsInactive", DbType.Byte, notificationRuleDHO.IsInactive);
            // A new row starts one past the in-memory revision. For example, a fresh DHO at
            // revision 0 is stored with LastUpdateCounter 1.
            param = EntityDLO.AddParameter(command, isReusingCmd, ":LastUpdateCounter", DbType.UInt32, notificationRuleDHO.MyRevision.RevisionNumber + 1);
            param = EntityDLO.AddParameter(command, isReusingCmd, ":AdditionalMsgKey", DbType.Int32, notificationRuleDHO.AdditionalMessageKey);
            param = EntityDLO.AddParameter(command, isReusingCmd, ":LastModifiedDateTime", DbType.DateTime, notificationRuleDHO.LastModifiedDateTime);
        }

        /// <summary>
        /// Default implementation of parameter adding, it's mostly automatic and relies
        /// on the parameters being added in the same sequence as the columns appear in the
        /// query.
        /// </summary>
        /// <param name="groupNumber">Used to determine exactly what fields to add to command</param>
        /// <param name="baseDHO">The DHO defining the data for the SQL operation.</param>
        /// <param name="command">The OleDbCommand that will run the SQL.</param>
        /// <param name="dbOperation">Contains the DbOperationContext</param>
        /// <param name="isReusingCmd">True if we are adding parameters to a reused command object.</param>
        protected override void AddUpdateCommandParametersForDHO(int groupNumber, EntityDHO baseDHO, IDbCommand command,
                                                                   DbOperationContext dbOperation, bool isReusingCmd)
        {
            base.AddUpdateCommandParametersForDHO(groupNumber, baseDHO, command, dbOperation, isReusingCmd);

            IDbDataParameter param;
            NotificationRuleDHO notificationRuleDHO = (NotificationRuleDHO)baseDHO;

            switch (groupNumber)
            {
                case 0:
                    param = EntityDLO.AddGuidParameter(command, isReusingCmd, ":Guid", notificationRuleDHO.Guid);
                    param = EntityDLO.AddParameter(command, isReusingCmd, ":Description", DbType.String, notificationRuleDHO.Description);
                    param = EntityDLO.AddParameter(command, isReusingCmd, ":AlertType", DbType.Int32, notificationRuleDHO.AlertType);
                    param = EntityDLO.AddParameter(command, isReusingCmd, ":Condition", DbType.Int32, notificationRuleDHO.Condition);
                    param = EntityDLO.AddParameter(command, isReusingCmd, ":IsInactive", DbType.Byte, notificationRuleDHO.IsInactive);
                    // The SET clause writes "?+1" from this value. A row read at revision 5 is
                    // saved with counter 6, and the WHERE still compares against 5.
                    param = EntityDLO.AddParameter(command, isReusingCmd, ":LastUpdateCounter", DbType.UInt32, notificationRuleDHO.MyRevision.RevisionNumber);
                    param = EntityDLO.AddParameter(command, isReusingCmd, ":AdditionalMsgKey", DbType.Int32, notificationRuleDHO.AdditionalMessageKey);
                    param = EntityDLO.AddParameter(command, isReusingCmd, ":LastModifiedDateTime", DbType.DateTime, notificationRuleDHO.LastModifiedDateTime);
                    break;

                default:
                    throw (new ApplicationException(string.Format("Group {0} is not supported by {1}.",
                        groupNumber.ToString(), GetType().Name)));
            }
        }

        /// <summary>
        /// Default implementation of parameter adding, it's mostly automatic and relies
        /// on the parameters being added in the same sequence as the columns appear in the
        /// query.
        /// </summary>
        /// <param name="groupNumber">Used to determine if revision counter should be advanced for where clause</param>
        /// <param name="baseDHO">The DHO defining the data for the SQL operation.</param>
        /// <param name="command">The OleDbCommand that will run the SQL.</param>
        /// <param name="dbOperation">Contains the DbOperationContext</param>
        /// <param name="isReusingCmd">True if we are adding parameters to a reused command object.</param>
        protected override void AddUpdateWhereParametersForDHO(int groupNumber, EntityDHO baseDHO, IDbCommand command,
                                                                 DbOperationContext dbOperation, bool isReusingCmd)
        {
            base.AddUpdateWhereParametersForDHO(groupNumber, baseDHO, command, dbOperation, isReusingCmd);

            IDbDataParameter param;
            NotificationRuleDHO notificationRuleDHO = (NotificationRuleDHO)baseDHO;

            param = EntityDLO.AddGuidParameter(command, isReusingCmd, ":WhGuid", notificationRuleDHO.Guid);
            uint revision = notificationRuleDHO.MyRevision.RevisionNumber;
            // Group 0 compares against the stored counter as read. For later groups the counter is
            // bumped first, because the group 0 write has by then already stored revision+1 in
            // that row.
            if (groupNumber > 0)
                revision++; // increment now so the where constraint can still match
            EntityDLO.AddParameter(command, isReusingCmd, ":WhLastUpdateCounter", DbType.UInt32, revision);
        }

        ///<summary>
        ///Returns columns used in the update SET clause for this group.
        ///</summary>
        protected override string GetUpdateColumnsForGroup(int groupNumber)
        {
            string rtnString = base.GetUpdateColumnsForGroup(groupNumber);
            if ((rtnString != null) && (rtnString.Length != 0)) // make sure to concatenate rather than replace, base's return value
                rtnString += ", ";

            switch (groupNumber)
            {
                case 0:
                    // The placeholders are positional. Their order must match the parameter order
                    // in AddUpdateCommandParametersForDHO, and after them come the WHERE
                    // parameters :WhGuid and :WhLastUpdateCounter in the order of GetWhereClause.
                    rtnString += "\"Guid\" = ?, \"Description\" = ?, \"AlertType\" = ?, \"Condition\" = ?, \"IsInactive\" = ?, \"LastUpdateCounter\" = ?+1, \"AdditionalMsgKey\" = ?, \"LastModifiedDateTime\" = ?";
                    break;

                default:
                    throw (new ApplicationException(string.Format("Group {0} is not supported by {1}.",
                        groupNumber.ToString(), GetType().Name)));
            }
            return (rtnString);
        }

        /// <summary>
        /// Default implementation of the UPDATE/DELETE Where clause, basically it adds a check for the
        /// "revision number" to support optimistic concurrency checks, and verify that the row wasn't
        /// modified by another process or context in the database.
        /// In addition, this adds the rest of the Key fields to the where clause, to support passing the
        /// DHO directory into Update and Delete to update/delete that one row.
        /// </summary>
        /// <returns>Returns the WHERE clause text (minus the actual WHERE keyword) suitable for UPDATE or DELETE</returns>
        protected override string GetWhereClause()
        {
            string rtnString = base.GetWhereClause();
            // If the counter no longer matches, another context changed or removed the row, and
            // the UPDATE or DELETE affects no rows.
            string additionalWhereClause = "\"Guid\" = ? AND \"LastUpdateCounter\" = ?";
            if ((rtnString == null) || (rtnString.Length == 0))
            {
                rtnString = additionalWhereClause;
            }
            else
            {
                // The base clause is parenthesised so that any OR inside it cannot bind with the
                // Guid and counter test.
                rtnString = string.Format("({0}) AND ({1})", rtnString, additionalWhereClause);
            }
            return (rtnString);
        }

        /// <summary>
        /// Overridden to also delete any NotificationConditionValue | NotificationRecipient associated with the NotificationRule parents
        /// </summary>
        /// <param name="parentKeys">List of parent keys</param>
        /// <param name="dbOperation">Contains the DbOperationContext</param>
        /// <returns>The number actually deleted.</returns>
        public override int DeleteChildrenOf(List<KeyInfoBase> parentKeys, DbOperationContext dbOperation)
        {
            int rtnNumDeleted = 0;

            // An empty parent list issues no queries and reports 0 deleted.
            if (parentKeys.Count > 0)
            {
                Log.Debug(LogFile.LogCategory.SQL, "Deleting children of NotificationRule parents");

                List<KeyInfoBase> notificationConValKeys = new List<KeyInfoBase>();

                using (IDbCommand command = dbOperation.CreateCommand())
                {
                    StringBuilder sqlText = new StringBuilder();
                    sqlText.AppendFormat("SELECT \"RecordNumber\" FROM {0}", DbManager.Instance.FormatTableName(TableName));

                    command.CommandType = CommandType.Text;

                    KeyInfoBase lastKey = null;
                    bool isFirst = true;
                    foreach (KeyInfoBase key in parentKeys)
                    {
                        lastKey = key;
                        if (isFirst)
                        {
                            // The opening of the WHERE clause is written once, using the first
                            // key; the later keys are appended after it.
                            AppendStartOfWhereClause(sqlText, key);
                        }
                        AppendKeyToWhereClause(sqlText , false , key, command, ref isFirst);
                    }

                    // The closing of the clause is chosen from the last key seen. parentKeys is
                    // non-empty here, so lastKey is never null.
                    AppendEndOfWhereClause(sqlText, lastKey);

                    command.CommandText = sqlText.ToString();
                    // No DHO and group 0 are passed in. With DbOperationType.Remove, this class's
                    // PostExecuteCommand does not try to read a RecordNumber back.
                    PreExecuteCommand(DbOperationType.Delete, null/*dho*/, 0/*groupNumber*/, dbOperation, command);
                    using (IDataReader reader = command.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            KeyInfo<Int32> key = new KeyInfo<Int32>(GetInt32(reader, 0));
                            notificationConValKeys.Add(key);
                        }
                    }
                    PostExecuteCommand(DbOperationType.Delete, null/*dho*/, 0/*groupNumber*/, dbOperation, command);
                }
                // The child delete is skipped when no keys were found, so no query is issued with
                // an empty key list.
                if (notificationConValKeys.Count > 0 )
                {
                    rtnNumDeleted += NotificationConditionValueDLO.Instance.DeleteForParents(this.GetType(), notificationConValKeys, dbOperation);
                }
                List<KeyInfoBase> notificationRecipientKeys = new List<KeyInfoBase>();

                using (IDbCommand command = dbOperation.CreateCommand())
                {
                    StringBuilder sqlText = new StringBuilder();
                    sqlText.AppendFormat("SELECT \"RecordNumber\" FROM {0}", DbManager.Instance.FormatTableName(TableName));

                    command.CommandType = CommandType.Text;

                    KeyInfoBase lastKey = null;
                    bool isFirst = true;
                    foreach (KeyInfoBase key in parentKeys)
                    {
                        lastKey = key;
                        if (isFirst)
                        {
                            AppendStartOfWhereClause(sqlText, key);
                        }
                        AppendKeyToWhereClause(sqlText, false, key, command, ref isFirst);
                    }

                    AppendEndOfWhereClause(sqlText, lastKey);

                    command.CommandText = sqlText.ToString();
                    PreExecuteCommand(DbOperationType.Delete, null/*dho*/, 0/*groupNumber*/, dbOperation, command);
                    using (IDataReader reader = command.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            KeyInfo<Int32> key = new KeyInfo<Int32>(GetInt32(reader, 0));
                            notificationRecipientKeys.Add(key);
                        }
                    }
                    PostExecuteCommand(DbOperationType.Delete, null/*dho*/, 0/*groupNumber*/, dbOperation, command);
                }
                if (notificationRecipientKeys.Count > 0)
                {
                    rtnNumDeleted += NotificationRecipientDLO.Instance.DeleteForParents(this.GetType(), notificationRecipientKeys, dbOperation);
                }
            }
            // The count is the sum of the child rows reported by both child DLOs. The
            // NotificationRules rows themselves are not counted here.
            return (rtnNumDeleted);
        }


        /// <summary>
        /// This can be useful to replace .Instance in subclasses.
        /// </summary>
        /// <returns>A valid reference to a NotificationRuleDLO object.</returns>
        public new static NotificationRuleDLO Instance
        {
            get
            {
                // This is double-checked locking. The volatile field ensures that a thread
                // skipping the lock sees a fully constructed instance.
                if (s_DLO == null)
                {
                    lock (s_syncRoot)
                    {
                        if (s_DLO == null)
                            s_DLO = new NotificationRuleDLO();
                    }
                }
                return (s_DLO);
            }
        }

        /// <summary>
        /// This is a helper method that is used to query Notification Rules based on
        /// NotificationPayload and return a list of NotificationInfoView
        /// </summary>
        /// <param name="notificationPayload">NotificationPayload</param>
        /// <returns>NotificationInfoView[]</returns>
        public static IList<NotificationInfoView> GetNotificationRules(Sage.Zenvato.DataTypes.NotificationPayload notificationPayload) 
        {
            // An empty list is returned when no rule matches.
            List<NotificationInfoView> retVal = new List<NotificationInfoView>();

            using (DbOperationContext context = Instance.GetDbOperationContext(true))
            {
                using (IDbCommand command = context.CreateCommand())
                {

                    // When a flag is not set, the value is chosen so its branch of the WHERE
                    // cannot match. Status -1 matches only a StatusCode row numbered -1, and an
                    // empty assignee matches only an empty UserID or RoleID.
                    int status = notificationPayload.HasStatusChangeNotification ? notificationPayload.StatusId : -1;
                    string assigneeUser = notificationPayload.HasUserAssigneeChangeNotification ? notificationPayload.Assignee : String.Empty;
                    string assigneeRole = notificationPayload.HasRoleAssigneeChangeNotification ? notificationPayload.Assignee : String.Empty;

                    // PostOrder and status are integers formatted into the text, and the assignee
                    // strings go through the two positional "?" markers. Each rule can produce one
                    // row for every recipient and condition value pair, so the same rule may
                    // appear several times. ORDER BY keeps those rows together.
                    command.CommandText = string.Format(@"SELECT 
                Rules.RecordNumber AS RuleId,
                CAST((SELECT  
                          CASE
                              WHEN   Hdr.JrnlKey_Journal = 1   AND Hdr.JrnlTypeEx IN (0,4)   THEN 5   /* Cash Receipt */
                              WHEN   Hdr.JrnlKey_journal = 2   AND Hdr.JrnlTypeEx IN (0,4)   THEN 9   /* Payment */
                              WHEN   Hdr.JrnlKey_journal = 2   AND Hdr.JrnlTypeEx = 1        THEN 10  /* Write Check */
                              WHEN   Hdr.JrnlKey_journal = 3   AND Hdr.JrnlTypeEx IN (0,7)   THEN 4   /* Sales/Invoicing */
                              WHEN   Hdr.JrnlKey_journal = 3   AND Hdr.JrnlTypeEx = 2        THEN 6   /* Customer Credit Memo */
                              WHEN   Hdr.JrnlKey_journal = 4   AND Hdr.JrnlTypeEx = 0        THEN 8   /* Purchase/Receive Inventory */
                              WHEN   Hdr.JrnlKey_journal = 4   AND Hdr.JrnlTypeEx = 3        THEN 11  /* Vendor Credit Memo */
                              WHEN   Hdr.JrnlKey_journal = 10                                THEN 7   /* Purchase Order */
                              WHEN   Hdr.JrnlKey_journal = 11  AND Hdr.JrnlTypeEx = 0        THEN 2   /* Sales Order */
                              WHEN   Hdr.JrnlKey_journal = 11  AND Hdr.JrnlTypeEx = 8        THEN 3   /* Proposal */
                              WHEN   Hdr.JrnlKey_journal = 12                                THEN 1   /* Quote */
                              ELSE   NULL
                          END
                      FROM 
                          ( SELECT JrnlKey_Journal, JrnlTypeEx FROM JrnlHdr WHERE Postorder = {0} ) AS Hdr
                ) AS INTEGER) AS TrxAlertType,
                Rules.Condition AS Condition,
                IFNULL(Rules.Description, '') AS Description,
                Recipients.UserGuidKey AS UserGuid,
                IFNULL(AdditionalMessages.AdditionalMessage, '') AS AdditionalMessage

             FROM NotificationRules AS Rules
	            LEFT JOIN NotificationCdVal AS RuleValues ON 
		            Rules.RecordNumber = RuleValues.RulesRecordNumber
	            LEFT JOIN NotificationRecip AS Recipients ON 
		            Rules.RecordNumber = Recipients.RulesRecordNumber
		        LEFT JOIN StatusCode ON
		            RuleValues.ValueType = 0 AND RuleValues.ValueGuidKey = StatusCode.StatusKey
		        LEFT JOIN Permission AS Users ON
		            RuleValues.ValueType = 1 AND RuleValues.ValueGuidKey = Users.Guid
		        LEFT JOIN Roles ON
		            RuleValues.ValueType = 2 AND RuleValues.ValueGuidKey = Roles.Guid
	            LEFT JOIN NotificationAddMsg AS AdditionalMessages ON 
		            Rules.AdditionalMsgKey = AdditionalMessages.RecordNumber

             WHERE
	             Rules.IsInactive = 0 AND
                 Rules.AlertType = TrxAlertType AND
                 ( ( Rules.Condition = 1 AND RuleValues.ValueType = 1 AND Users.UserID = ? ) OR
                   ( Rules.Condition = 1 AND RuleValues.ValueType = 2 AND Roles.RoleID = ? ) OR
                   ( Rules.Condition = 2 AND RuleValues.ValueType = 0 AND StatusCode.RecordNumber = {1} ) OR
                   ( Rules.Condition = 3 )
                 ) 

            ORDER BY Rules.RecordNumber     
            ", notificationPayload.PostOrder, status);
                    // These are bound by position, not by name. UserID must be added before RoleID
                    // to match the order of the "?" markers in the query.
                    EntityDLO.AddParameter(command, false, ":UserID", DbType.String, assigneeUser);
                    EntityDLO.AddParameter(command, false, ":RoleID", DbType.String, assigneeRole);

                    using(IDataReader record = command.ExecuteReader()) 
                    {
                        while (record.Read()) 
                        {
                            // Column 0 (RuleId) is selected only for the ordering and is not read.
                            // Columns 1 to 5 must stay in the SELECT order shown.
                            NotificationInfoView record2 = new NotificationInfoView((Sage.Zenvato.DataTypes.AlertType)EntityDLO.GetInt32(record, 1),(Sage.Zenvato.DataTypes.NotificationCondition)EntityDLO.GetInt32(record , 2),
                                        EntityDLO.GetString(record , 3),EntityDLO.GetGuid(record , 4) , EntityDLO.GetString(record , 5));
                            retVal.Add(record2);
                        }
                    }
                }
            }
            return retVal;
        }
        #region Private fields
        private static object s_syncRoot = new Object();
        private static volatile NotificationRuleDLO s_DLO;
        #endregion
    }
}
