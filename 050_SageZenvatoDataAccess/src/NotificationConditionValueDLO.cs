using System;
using System.Data;
using System.Globalization;
using System.Text;
using System.Collections.Generic;
using Sage.DALRONO.RALNONO.Framework;
using Sage.DALRONO.RALNONO.Framework.Common;
using Sage.DALRONO.RALNONO.Framework.DataTypes;
using Sage.DALRONO.RALNONO.Framework.DataAccess;
using Sage.Zenvato.Common;
using Sage.Zenvato.Common.Filter;
using Sage.Zenvato.DataTypes;
using Sage.Zenvato.DataTypes.PropertyEnums;

namespace Sage.Zenvato.DataAccess
{
    /// <summary class='Internal'>
    /// Provides database-specific access for DSO instances. DSO instances provide access
    /// to data, wherever that data is actually stored.
    /// </summary>
    public class NotificationConditionValueDLO : ZenvatoDLO
    {
        // The table's only property group, which NotificationConditionValueDHO.GetGroupNumber returns.
        public const int MINIVALUES = 0;
        /// <summary>
        /// Holds the one shared instance. It is volatile so that the unlocked null check in
        /// Instance never sees a reference to an object that is only partly built.
        /// </summary>
        private static volatile NotificationConditionValueDLO s_DLO;

        /// <summary>
        /// Constructs a new DLO object.
        /// </summary>
        protected NotificationConditionValueDLO()
        {
            // Do Nothing
        }

        

        /// <summary class='Internal'>
        /// Provides a singleton instance of this DLO class.
        /// </summary>
        public static NotificationConditionValueDLO Instance
        {
            get
            {
                // Double-checked locking. The outer check avoids taking the lock once the instance
                // exists. The inner check stops a second thread that was waiting on the lock from
                // creating a second instance.
                if (s_DLO == null)
                {
                    // s_syncRoot is a static field initializer. It is assigned before any static
                    // member is used, so it is never null here even though it is declared below
                    // this property.
                    lock (s_syncRoot)
                    {
                        if (s_DLO == null)
                        {
                            s_DLO = new NotificationConditionValueDLO();
                        }
                    }
                }
                return s_DLO;
            }
        }

        /// <summary class='Internal'>
        /// Provides an object to synchronize accessing of the singleton instance.
        /// </summary>
        private static object s_syncRoot = new object();

        #region " Overriden Methods "

        /// <summary class='Internal'>
        /// Gets the database table name for this object.
        /// </summary>
        public override String TableName
        {
            get
            {
                return "NotificationCdVal";
            }
        }

        /// <summary class='Internal'>
        /// Used by the base DLO class to create a DHO of the correct
        /// type.
        /// </summary>
        ///
        /// <returns>
        /// The created DHO.
        /// </returns>
        public override EntityDHO CreateDHO()
        {
            return new NotificationConditionValueDHO();
        }

        /// <summary class='Internal'>
        /// Determines the SQL that will be used to insert a row into the
        /// associated database table,
        /// </summary>
        ///
        /// <param name="sqlCommand">
        /// Out: The SQL command to be used in the insert.
        /// </param>
        /// <param name="commandType">
        /// Out: The Command type for the sql command.
        /// </param>
        protected override void GetInsertCommandForGroup(out string sqlCommand, out CommandType commandType)
        {
            // Inserts go through a stored procedure, not generated text. PostExecuteCommand reads
            // the new record number back from the first parameter of this command.
            sqlCommand = "NtficationConditionValueInsert";
            commandType = CommandType.StoredProcedure;
        }

        /// <summary>
        /// Gets the database column name that corresponds to the given property ID.
        /// </summary>
        ///
        /// <param name="value">
        /// The name of the property.
        /// </param>
        ///
        /// <returns>
        /// The corresponding database column name.
        /// </returns>
        public override string ColumnNameFromEnum(Enum value)
        {
            string colName = null;

            // The cast assumes the caller passes a NotificationConditionValueProperty value. An
            // unknown member falls to default and returns null, not an exception.
            switch ( (NotificationConditionValueProperty)value )
            {
                case NotificationConditionValueProperty.RecordNumber:
                    colName = "RecordNumber";
                    break;
                case NotificationConditionValueProperty.Guid:
                    colName = "Guid";
                    break;
                case NotificationConditionValueProperty.RulesRecordNumber:
                    colName = "RulesRecordNumber";
                    break;
                case NotificationConditionValueProperty.ValueType:
                    colName = "ValueType";
                    break;
                case NotificationConditionValueProperty.ValueGuidKey:
                    colName = "ValueGuidKey";
                    break;
                case NotificationConditionValueProperty.LastUpdateCounter:
                    colName = "LastUpdateCounter";
                    break;
                default:
                    // unknown
                    break;
            }

            return colName;
        }

        /// <summary>
        /// Gets the database column name that corresponds to the given property ID.
        /// </summary>
        ///
        /// <param name="propertyName">
        /// The name of the property.
        /// </param>
        ///
        /// <returns>
        /// The corresponding database column name.
        /// </returns>
        public override string ColumnNameFromProperty(string propertyName)
        {
            string colName = null;

            // The lookup is by exact, case-sensitive property name. Any other name returns null.
            switch ( propertyName )
            {
                case "RecordNumber":
                    colName = "RecordNumber";
                    break;
                case "Guid":
                    colName = "Guid";
                    break;
                case "RulesRecordNumber":
                    colName = "RulesRecordNumber";
                    break;
                case "ValueType":
                    colName = "ValueType";
                    break;
                case "ValueGuidKey":
                    colName = "ValueGuidKey";
                    break;
                case "LastUpdateCounter":
                    colName = "LastUpdateCounter";
                    break;
                default:
                    // unknown
                    break;
            }
            return colName;
        }

        /// <summary>
        /// Appends a database parameter to the given command containing the
        /// value of the given property on the given DHO.
        /// </summary>
        ///
        /// <param name="command">
        /// The command.
        /// </param>
        /// <param name="parameterName">
        /// The parameter name.
        /// </param>
        /// <param name="sortOrder">
        /// The sort order for the property to be appended.
        /// </param>
        /// <param name="dho">
        /// The DHO containing the value.
        /// </param>
        ///
        /// <returns>
        /// The parameter that was created.
        /// </returns>
        protected override IDbDataParameter AppendValueParameter(
            IDbCommand command,
            string parameterName,
            PropertySortOrder sortOrder,
            EntityDHO dho)
        {
            NotificationConditionValueDHO nticncndvalDHO
                = (NotificationConditionValueDHO)dho;
            IDbDataParameter param = command.CreateParameter();
            // An unknown property throws here, unlike ColumnNameFromEnum, which returns null.
            switch ( (NotificationConditionValueProperty)sortOrder.Property )
            {
                case NotificationConditionValueProperty.RecordNumber:
                    param.Value = nticncndvalDHO.RecordNumber;
                    param.DbType = DbType.Int32;
                    break;
                case NotificationConditionValueProperty.Guid:
                    param.Value = nticncndvalDHO.Guid.ToByteArray();
                    // Guids are bound as 16-byte arrays with the DbType set to Binary and Size 16.
                    // ValueGuidKey uses the same pairing, so change both together.
                    param.DbType = DbType.Binary;
                    param.Size = 16;
                    break;
                case NotificationConditionValueProperty.RulesRecordNumber:
                    param.Value = nticncndvalDHO.RulesRecordNumber;
                    param.DbType = DbType.Int32;
                    break;
                case NotificationConditionValueProperty.ValueType:
                    param.Value = nticncndvalDHO.ValueType;
                    param.DbType = DbType.Int32;
                    break;
                case NotificationConditionValueProperty.ValueGuidKey:
                    param.Value = nticncndvalDHO.ValueGuidKey.ToByteArray();
                    param.DbType = DbType.Binary;
                    param.Size = 16;
                    break;
                case NotificationConditionValueProperty.LastUpdateCounter:
                    param.Value = nticncndvalDHO.LastUpdateCounter;
                    // The column is unsigned, while the DHO holds the counter as an int.
                    // FillDHOFromReader and the insert and update parameters convert between the
                    // two.
                    param.DbType = DbType.UInt32;
                    break;
                default:
                    throw new InvalidCastException("Unknown property given.");
            }
            param.ParameterName = parameterName;
            command.Parameters.Add(param);
            return param;
        }

        /// <summary>
        /// Gets an array of column names that are used to look up the record that is represented
        /// by the given key.
        /// </summary>
        ///
        /// <param name="key">
        /// The key to be used to lookup a record with a where clause based on the column names
        /// in the array that's returned.
        /// </param>
        ///
        /// <returns>
        /// An array that contains the column names that are used to lookup records that are
        /// represented by the given key. It is expected that the number of columns in this
        /// array will match the number of key values in the key object.
        /// </returns>
        protected override string[] LookupKeyColumnNames(KeyInfoBase key)
        {
            string[] keyColumns;
            // An int key looks up by RecordNumber and a Guid key looks up by Guid. Each returns
            // one column, to match the single value in the key.
            if ( key is KeyInfo<int> )
            {
                keyColumns = new string[] { "RecordNumber" };
            }
            else if ( key is KeyInfo<Guid> )
            {
                keyColumns = new string[] { "Guid" };
            }
            else
            {
                // Any other key type is logged before the throw, so the failure is also recorded
                // in the data-access log.
                Log.Error(LogFile.LogCategory.DataAccess, "Bad key type given for NotificationConditionValue");
                throw new ArgumentException("Unknown key type", "key");
            }
            return keyColumns;
        }

        /// <summary>
        /// Performs actions that must be taken following a command execution for a save or delete
        /// operation.
        /// </summary>
        ///
        /// <param name="operation">
        /// The operation that just occurred.
        /// </param>
        /// <param name="dho">
        /// The DHO associated with the operation.
        /// </param>
        /// <param name="groupNumber">
        /// The group the command was executing against.
        /// </param>
        /// <param name="dbOperation">
        /// The DbOperationContext this operation relates to.
        /// </param>
        /// <param name="command">
        /// The command that was executed.
        /// </param>
        protected override void PostExecuteCommand(
            DbOperationType operation,
            EntityDHO dho,
            int groupNumber,
            DbOperationContext dbOperation,
            IDbCommand command)
        {
            // The base class runs first, and then the generated record number is copied back onto
            // the DHO.
            base.PostExecuteCommand(operation, dho, groupNumber, dbOperation, command);

            if ( operation == DbOperationType.Insert )
            {
                NotificationConditionValueDHO nticncndvalDHO
                    = (NotificationConditionValueDHO)dho;
                if ( groupNumber == 0 )
                {
                    if ( nticncndvalDHO.IsAdded )
                    {
                        // This relies on AddInsertCommandParametersForDHO adding the :RecordNumber
                        // output parameter first. If that order changes, this reads the wrong
                        // value.
                        if ( command.Parameters[0] is IDbDataParameter param )
                        {
                            // Only records that were just added get the database-assigned number.
                            // Convert.ToInt32 throws if the output value is outside the int range.
                            nticncndvalDHO.RecordNumber = Convert.ToInt32(param.Value);
                        }
                    }
                }


            }
        }
        #endregion " Overriden Methods "

        #region " From DLOBuilder "

        /// <summary>
        /// Fills the data in the given DHO from the given data reader record.
        /// </summary>
        ///
        /// <param name="groupNumber">
        /// The group that the given DHO and record represent.
        /// </param>
        /// <param name="record">
        /// The record materialized from the database.
        /// </param>
        /// <param name="baseDHO">
        /// The dho that's associated with the given record.
        /// </param>
        /// <param name="currentColumn">
        /// The current number of columns processed from the result set.
        /// </param>
        protected override void FillDHOFromReader(
            int groupNumber,
            IDataRecord record,
            EntityDHO baseDHO,
            ref int currentColumn
            )
        {
            // The base class reads its own columns first and advances currentColumn. This method
            // then reads from that position onward.
            base.FillDHOFromReader(groupNumber, record, baseDHO, ref currentColumn);

            NotificationConditionValueDHO nticncndvalDHO = (NotificationConditionValueDHO)baseDHO;
            if ( groupNumber == 0 )
            {
                // The read order must match the column order in SelectFieldsForGroup. For example,
                // if the base class takes 2 columns, RecordNumber is read from index 2 and
                // LastUpdateCounter from index 7.
                nticncndvalDHO.RecordNumber = GetInt32(record, currentColumn++);
                nticncndvalDHO.Guid = GetGuid(record, currentColumn++);
                nticncndvalDHO.RulesRecordNumber = GetInt32(record, currentColumn++);
                nticncndvalDHO.ValueType = GetInt32(record, currentColumn++);
                nticncndvalDHO.ValueGuidKey = GetGuid(record, currentColumn++);
                // The unsigned counter is cast to int. In an unchecked context, values above
                // int.MaxValue wrap to negative numbers.
                nticncndvalDHO.LastUpdateCounter = (int)GetUInt32(record, currentColumn++);
                // A freshly read row is marked unchanged so that it is not saved again unless it
                // is edited.
                nticncndvalDHO.IsUnchanged = true;
            }
            else
            {
                string msg;
                msg = $"Group {groupNumber.ToString(CultureInfo.CurrentCulture)} is not supported by {GetType().Name}.";
                throw new ApplicationException(msg);
            }
        }

        #region "Legacy DLO Code"
        /// <summary>
        /// Builds the list of all of the fields needed to recreate DHOs in
        /// the given group.
        /// </summary>
        ///
        /// <param name="groupNumber">
        /// The group whose fields should be included in the expression.
        /// </param>
        protected override string SelectFieldsForGroup(int groupNumber)
        {
            string fields = base.SelectFieldsForGroup(groupNumber);
            // A comma is added only when the base class already supplied columns. An empty or null
            // base list gives no leading comma.
            if ( fields != null && fields.Length > 0 )
            {
                fields += ", ";
            }
            if ( groupNumber == 0 )
            {
                fields += "\"RecordNumber\", " +
                    "\"Guid\", " +
                    "\"RulesRecordNumber\", " +
                    "\"ValueType\", " +
                    "\"ValueGuidKey\", " +
                    "\"LastUpdateCounter\"";
            }
            else
            {
                string msg;
                msg = $"Group {groupNumber.ToString(CultureInfo.CurrentCulture)} is not supported by {GetType().Name}.";
                throw new ApplicationException(msg);
            }
            return fields;
        }

        /// <summary>
        /// Adds the required parameters to the given database command for an
        /// insert using the current data in the specified DHO.
        /// </summary>
        ///
        /// <param name="baseDHO">
        /// The DHO that is providing the value for each parameter.
        /// </param>
        /// <param name="command">
        /// The database command to which the parameters will be added.
        /// </param>
        /// <param name="dbOperation">
        /// The DbOperationContext this operation relates to.
        /// </param>
        /// <param name="isReusingCmd">
        /// Whether the command is being reused for multiple operation contexts.
        /// </param>
        protected override void AddInsertCommandParametersForDHO(
            EntityDHO baseDHO,
            IDbCommand command,
            DbOperationContext dbOperation,
            bool isReusingCmd)
        {
            base.AddInsertCommandParametersForDHO(baseDHO, command, dbOperation, isReusingCmd);

            NotificationConditionValueDHO nticncndvalDHO
                = (NotificationConditionValueDHO)baseDHO;
            IDbDataParameter param;
            // This output parameter must be added first, because PostExecuteCommand reads
            // Parameters[0]. The 0 is only a placeholder until the stored procedure assigns the
            // number.
            param = AddParameter(command, isReusingCmd,
                ":RecordNumber", DbType.UInt32, 0);
            param.Direction = ParameterDirection.Output;
            param = AddGuidParameter(command, isReusingCmd,
                ":Guid", nticncndvalDHO.Guid);
            param = AddParameter(command, isReusingCmd,
                ":RulesRecordNumber", DbType.Int32, nticncndvalDHO.RulesRecordNumber);
            param = AddParameter(command, isReusingCmd,
                ":ValueType", DbType.Int32, nticncndvalDHO.ValueType);
            param = AddGuidParameter(command, isReusingCmd,
                ":ValueGuidKey", nticncndvalDHO.ValueGuidKey);
            // The counter is cast to uint to fit the unsigned column. A negative int wraps to a
            // large unsigned value in an unchecked context.
            param = AddParameter(command, isReusingCmd,
                ":LastUpdateCounter", DbType.UInt32, (uint)nticncndvalDHO.LastUpdateCounter);
        }



        /// <summary>
        /// Adds the required parameters to the given database command for an
        /// update using the current data in the specified DHO.
        /// </summary>
        ///
        /// <param name="groupNumber">
        /// The group that's being saved.
        /// </param>
        /// <param name="baseDHO">
        /// The DHO that is providing the value for each parameter.
        /// </param>
        /// <param name="command">
        /// The database command to which the parameters will be added.
        /// </param>
        /// <param name="dbOperation">
        /// The DbOperationContext this operation relates to.
        /// </param>
        /// <param name="isReusingCmd">
        /// Whether the command is being reused for multiple operation contexts.
        /// </param>
        protected override void AddUpdateCommandParametersForDHO(
            int groupNumber,
            EntityDHO baseDHO,
            IDbCommand command,
            DbOperationContext dbOperation,
            bool isReusingCmd)
        {
            base.AddUpdateCommandParametersForDHO(groupNumber, baseDHO, command, dbOperation, isReusingCmd);

            NotificationConditionValueDHO nticncndvalDHO
                = (NotificationConditionValueDHO)baseDHO;
            IDbDataParameter param;
            // The parameters are positional, so they must follow the column order of the "= ?"
            // placeholders in GetUpdateColumnsForGroup.
            if ( groupNumber == 0 )
            {
                // RecordNumber is left out because the update never changes the database-assigned
                // number.
                param = AddGuidParameter(command, isReusingCmd,
                    ":Guid", nticncndvalDHO.Guid);
                param = AddParameter(command, isReusingCmd,
                    ":RulesRecordNumber", DbType.Int32, nticncndvalDHO.RulesRecordNumber);
                param = AddParameter(command, isReusingCmd,
                    ":ValueType", DbType.Int32, nticncndvalDHO.ValueType);
                param = AddGuidParameter(command, isReusingCmd,
                    ":ValueGuidKey", nticncndvalDHO.ValueGuidKey);
                param = AddParameter(command, isReusingCmd,
                    ":LastUpdateCounter", DbType.UInt32, (uint)nticncndvalDHO.LastUpdateCounter);
            }
            else
            {
                string msg;
                msg = $"Group {groupNumber.ToString(CultureInfo.CurrentCulture)} is not supported by {GetType().Name}.";
                throw new ApplicationException(msg);
            }
        }

        /// <summary>
        /// Adds the parameters necessary to perform a where-clause based
        /// update of the record in the db represented by the given DHO.
        /// </summary>
        ///
        /// <param name="groupNumber">
        /// The group that's being saved.
        /// </param>
        /// <param name="baseDHO">
        /// The DHO that is providing the value for the parameters.
        /// </param>
        /// <param name="command">
        /// The database command to which the parameters will be added.
        /// </param>
        /// <param name="dbOperation">
        /// The DbOperationContext this operation relates to.
        /// </param>
        /// <param name="isReusingCmd">
        /// Whether the command is being reused for multiple operation contexts.
        /// </param>
        protected override void AddUpdateWhereParametersForDHO(
            int groupNumber,
            EntityDHO baseDHO,
            IDbCommand command,
            DbOperationContext dbOperation,
            bool isReusingCmd)
        {
            base.AddUpdateWhereParametersForDHO(groupNumber, baseDHO, command, dbOperation, isReusingCmd);

            NotificationConditionValueDHO nticncndvalDHO
                = (NotificationConditionValueDHO)baseDHO;
            IDbDataParameter param;
            // This binds the Guid "?" that GetWhereClause appends. It is added after the base
            // class's where parameters, matching the order of that clause.
            param = AddGuidParameter(command, isReusingCmd, ":WhGuid", nticncndvalDHO.Guid);
        }

        /// <summary>
        /// Builds the list of columns that should be updated for the given
        /// group.
        /// </summary>
        ///
        /// <param name="groupNumber">
        /// The group that's being saved.
        /// </param>
        protected override string GetUpdateColumnsForGroup(int groupNumber)
        {
            // Each "?" below pairs by position with a parameter from
            // AddUpdateCommandParametersForDHO. Keep the two lists in step.
            string columns = base.GetUpdateColumnsForGroup(groupNumber);
            if ( columns != null && columns.Length > 0 )
            {
                columns += ", ";
            }
            if ( groupNumber == 0 )
            {
                columns +=
                    "\"Guid\" = ?, " +
                    "\"RulesRecordNumber\" = ?, " +
                    "\"ValueType\" = ?, " +
                    "\"ValueGuidKey\" = ?, " +
                    "\"LastUpdateCounter\" = ?";
            }
            else
            {
                string msg;
                msg = $"Group {groupNumber.ToString(CultureInfo.CurrentCulture)} is not supported by {GetType().Name}.";
                throw new ApplicationException(msg);
            }
            return columns;
        }

        /// <summary>
        /// Gets a where clause that matches the concurrency factors between
        /// the in-memory and in-db versions of the data.
        /// </summary>
        protected override string GetWhereClause()
        {
            string where = base.GetWhereClause();

            string concurrencyWhere = "\"Guid\" = ?";
            // If the base clause is empty, only the Guid match is used. Otherwise both parts are
            // wrapped in parentheses so that any OR inside the base clause cannot bind across the
            // AND.
            if ( where == null || where.Length == 0 )
            {
                where = concurrencyWhere;
            }
            else
            {
                where = $"({where}) AND ({concurrencyWhere})";
            }
            return where;
        }

        /// <summary>
        /// Resolves the actual parent key relationship between the given child
        /// DHO and the actual parent DHO.
        /// </summary>
        ///
        /// <param name="parent">
        /// The parent DHO.
        /// </param>
        /// <param name="child">
        /// The child DHO.
        /// </param>
        ///
        /// <remarks>
        /// Because we're migrating from legacy data before we actually supply
        /// our own key fields, we'll need to verify that the data from the db
        /// is actually the same as what we expect.  In the node hierarchy
        /// approach used in the ConverterDLOs, if we didn't do this the
        /// structure could get messed up because the child's foreign keys to
        /// use the new guids, instead they still point to the record numbers.
        /// This resolves that problem.
        /// </remarks>
        public override void ResolveParentRelationships(EntityDHO parent, EntityDHO child)
        {
            NotificationConditionValueDHO cndvalDHO = (NotificationConditionValueDHO)child;

            // Only a rule parent relinks the child, by copying the rule's RecordNumber into
            // RulesRecordNumber. Other parents are handled by the base class.
            if ( parent is NotificationRuleDHO )
            {
                NotificationRuleDHO rulesDHO = (Object)parent as NotificationRuleDHO;
                cndvalDHO.RulesRecordNumber = rulesDHO.RecordNumber;
            }
            else
            {
                base.ResolveParentRelationships(parent, child);
            }
        }

        /// <summary> 
        /// Deletes the child DHOs (and their descendents) with the given 
        /// parent types and parent keys. 
        /// </summary> 
        /// 
        /// <param name="parentDLOType"> 
        /// The DLO type of the parents to use to lookup keys to delete. 
        /// </param> 
        /// <param name="parentKeys"> 
        /// The keys of the parent to delete. 
        /// </param> 
        /// <param name="dbOperation">
        /// The DbOperationContext this operation relates to.
        /// </param>
        public override Int32 DeleteForParents(Type parentDLOType, List<KeyInfoBase> parentKeys,
            DbOperationContext dbOperation)
        {
            int result = 0;
            // An empty key list deletes nothing and returns 0, before the parent type is checked.
            // A null list throws at Count.
            if ( parentKeys.Count > 0 )
            {
                // Subclasses of NotificationRuleDLO are accepted as well as the exact type.
                if ( parentDLOType == typeof(NotificationRuleDLO)
                    || parentDLOType.IsSubclassOf(typeof(NotificationRuleDLO)) )
                {
                    result = DeleteForNotificationRuleParents(parentKeys, dbOperation);
                }
                else
                {
                    throw new InvalidOperationException(
                       "Trying to delete notificationConditionValues for unknown parent type.");
                }
            }
            return result;
        }

        /// <summary>
        /// Deletes all of the records from this table whose parent record is
        /// in the given parent record key lists.
        /// </summary>
        /// <param name="parentKeys">
        /// The list of NotificationRule table keys.
        /// </param>
        /// <param name="dbOperation">
        /// The DbOperationContext this operation relates to.
        /// </param>
        protected Int32 DeleteForNotificationRuleParents(List<KeyInfoBase> parentKeys,
            DbOperationContext dbOperation)
        {
            Log.Debug(LogFile.LogCategory.DataAccess, "Deleting notificationConditionValues for NotificationRule parents");

            List<KeyInfoBase> theCndValKeys = new List<KeyInfoBase>();
            int result = 0;

            using ( IDbCommand command = dbOperation.CreateCommand() )
            {
                command.CommandType = CommandType.Text;
                StringBuilder whereText = new StringBuilder();
                for ( int i = 0; i < parentKeys.Count; i++ )
                {
                    // Each parent key must be an int key. Any other key type throws
                    // InvalidCastException.
                    KeyInfo<int> key = (KeyInfo<int>)parentKeys[i];
                    // The clause is built as one OR per key. For 3 keys it reads "col=? OR (
                    // col=?) OR ( col=?)", with one Int32 parameter per placeholder, in order.
                    if ( i > 0 )
                    {
                        whereText.Append(" OR (");
                    }
                    string paramName = $":wh{i.ToString(CultureInfo.CurrentCulture)}";
                    whereText.AppendFormat(" {0}=?",
                        DbManager.Instance.FormatIdentifier("RulesRecordNumber"));
                    AddParameter(command, false, paramName, DbType.Int32, key.Key);
                    if ( i > 0 )
                    {
                        whereText.Append(")");
                    }
                }

                // The matching keys are read first, so that grandchild rows can be removed before
                // these rows disappear.
                command.CommandText = $"SELECT {PrimaryKeyColumnNames} FROM {DbManager.Instance.FormatTableName(TableName)} WHERE {whereText}";
                using ( IDataReader reader = command.ExecuteReader() )
                {
                    while ( reader.Read() )
                    {
                        KeyInfoBase key = GetKeyFromReader(reader);
                        theCndValKeys.Add(key);
                    }
                }
                // Delete any child records first
                result = DeleteChildrenOf(theCndValKeys, dbOperation);

                command.CommandText = $"DELETE FROM {DbManager.Instance.FormatTableName(TableName)} WHERE {whereText}";
                Log.DebugFormat(LogFile.LogCategory.Framework, "Deleting notificationConditionValues: {0}", Helpers.DumpCommandAndParameters(command));
                // Despite its name, this row count is used. It decides whether a changeset is
                // recorded, and it is added to the total.
                int unused = command.ExecuteNonQuery();
                if ( unused > 0 )
                {
                    if ( DbInstances.ChangesetRecorder != null )
                    {
                        DbInstances.ChangesetRecorder.CaptureChangeset(command, TableName, dbOperation);
                    }
                }
                // The result is the number of children deleted plus the number of this table's
                // rows deleted.
                result += unused;
            }

            Log.DebugFormat(LogFile.LogCategory.DataAccess, "Deleted {0} notificationConditionValues.",
                result.ToString(CultureInfo.CurrentCulture));

            return result;
        }
        #endregion

        #region " Filter Support "

        /// <summary>
        /// Appends the where clause to the given SQL text being built for the given filter and forEnumerator mode.
        /// </summary>
        /// <param name="command"> DB command being constructed for execution. </param>
        /// <param name="whereText">Builder containing all the where clauses being concatenated. </param>
        /// <param name="filter">Filter being used to filter this entity from the DB.</param>
        /// <param name="dho">The entity being used as a starting point in the query.</param>
        /// <param name="isForEnumerator">Whether the exepect results should be appropriate for an enumerator.</param>
        /// <param name="isMovingForward">Whether the enumerator is moving forwards.</param>
        public override void AppendWhereClause(IDbCommand command, StringBuilder whereText,
            EntitySortOrder filter, EntityDHO dho, bool isForEnumerator, bool isMovingForward)
        {
            int origLength = whereText.Length;
            base.AppendWhereClause(command, whereText, filter, dho, isForEnumerator, isMovingForward);

            // If the base class appended nothing, this clause is the first one and needs no
            // leading AND.
            bool appendingFirstClause = (origLength == whereText.Length);

            if ( filter is NotificationConditionValueFilter tasksFilter )
            {
                // A rule record number of 0 means no rule filter, and no clause is added.
                if ( tasksFilter.RuleRecordNumber != 0 )
                {
                    if ( !appendingFirstClause )
                    {
                        whereText.Append(" AND ");
                    }
                    // The number is written into the SQL text directly rather than as a parameter.
                    // It is an int, formatted with the current culture.
                    whereText.AppendFormat(" RulesRecordNumber = {0}", tasksFilter.RuleRecordNumber);
                }
            }
        }

        #endregion

        #endregion

    }
}
