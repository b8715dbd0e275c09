/*
 * Maps status note records between StatusNoteDHO objects and the "StatusNote" table through
 * overrides that the ZenvatoDLO base calls while it builds and runs commands. Reads pair
 * SelectFieldsForGroup with FillDHOFromReader, which take the same ten columns in the same order
 * through a shared running column index. Writes pair the SET text of GetUpdateColumnsForGroup and
 * the WHERE text of GetWhereClause with parameter methods that add values in matching order, with
 * LastUpdateCounter used as an optimistic revision check. Only column group 0 is supported, and
 * DeleteChildrenOf removes history rows linked through PostOrder.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Text;
using Sage.DALRONO.RALNONO.Framework.Common;
using Sage.DALRONO.RALNONO.Framework.DataAccess;
using Sage.DALRONO.RALNONO.Framework.DataTypes;
using Sage.Zenvato.DataTypes.PropertyEnums;

namespace Sage.Zenvato.DataAccess
{

    /// <summary>
    /// Table-specific data layer object, reached only through Instance because the constructor is
    /// protected.
    /// </summary>
    public class StatusNoteDLO : ZenvatoDLO
    {

        //refers to the singleton instance of the StatusNoteDLO class.
        private volatile static StatusNoteDLO s_DLO;

        //the object to lock when performing static thread safety lock actions.
        private static object s_syncRoot = new object();

        /// <summary>
        /// static readonly StatusNoteDLO singleton instance accessor
        /// </summary>
        public static StatusNoteDLO Instance
        {

            // Double-checked locking: the unlocked test skips the lock on every call after the
            // first, and the second test inside the lock stops two threads that both saw null from
            // each creating an instance.
            get
            {

                if (s_DLO == null)
                {
                    lock (s_syncRoot)
                    {
                        if (s_DLO == null)
                        {
                            s_DLO = new StatusNoteDLO();
                        }
                    }
                }
                return s_DLO;
            }
        }

        /// <exclude/>
        protected StatusNoteDLO()
        {
        }


        /// <exclude/>
        public override string TableName
        {
            get
            {
                // Unquoted name; DeleteChildrenOf passes it through DbManager.FormatTableName
                // before putting it into SQL.
                return "StatusNote";
            }
        }

        /// <exclude/>
        public override string PrimaryKeyColumnNames
        {
            get
            {
                // Single key column; AddUpdateWhereParametersForDHO and GetWhereClause use this
                // column to find the row to update.
                return "StatusNoteKey";
            }
        }

        /// <exclude/>
        public override string RevisionColumnNames
        {
            get
            {
                // Column checked in the update WHERE clause and raised by one on each write, which
                // gives optimistic concurrency.
                return "LastUpdateCounter";
            }
        }


        /// <exclude/>
        public override EntityDHO CreateDHO()
        {
            return new StatusNoteDHO();
        }


        /// <exclude/>
        public override string ColumnNameFromEnum(Enum value)
        {
            // Stays null for any StatusNoteProperty value with no case, so callers get null rather
            // than an exception for unmapped properties.
            string columnName = null;

            // Unboxing a value of a different enum type to StatusNoteProperty throws
            // InvalidCastException.
            switch ((StatusNoteProperty)value)
            {
                case StatusNoteProperty.RecordNumber:
                    columnName = "RecordNumber";
                    break;
                case StatusNoteProperty.StatusNoteKey:
                    columnName = "StatusNoteKey";
                    break;
                case StatusNoteProperty.PostOrder:
                    columnName = "PostOrder";
                    break;
                case StatusNoteProperty.StatusId:
                    columnName = "StatusId";
                    break;
                case StatusNoteProperty.Assignee:
                    columnName = "Assignee";
                    break;
                case StatusNoteProperty.AssigneeType:
                    columnName = "AssigneeType";
                    break;
                case StatusNoteProperty.CreationDate:
                    columnName = "CreationDate";
                    break;
                case StatusNoteProperty.CreatedBy:
                    columnName = "CreatedBy";
                    break;
                // Revision is the only property whose column name differs from its own name.
                case StatusNoteProperty.Revision:
                    columnName = "LastUpdateCounter";
                    break;
                case StatusNoteProperty.Notes:
                    columnName = "Notes";
                    break;
            }

            return columnName;
        }


        /// <exclude/>
        public override string ColumnNameFromProperty(string propertyName)
        {
            // Matching is case-sensitive and exact; any other name, including the DHO's own
            // spelling variants, returns null.
            string columnName = null;

            switch (propertyName)
            {
                case "RecordNumber":
                    columnName = "RecordNumber";
                    break;
                case "StatusNoteKey":
                    columnName = "StatusNoteKey";
                    break;
                case "PostOrder":
                    columnName = "PostOrder";
                    break;
                case "StatusId":
                    columnName = "StatusId";
                    break;
                case "Assignee":
                    columnName = "Assignee";
                    break;
                case "AssigneeType":
                    columnName = "AssigneeType";
                    break;
                case "CreationDate":
                    columnName = "CreationDate";
                    break;
                case "CreatedBy":
                    columnName = "CreatedBy";
                    break;
                case "Notes":
                    columnName = "Notes";
                    break;
                // Property name and column name differ here, matching the Revision case in
                // ColumnNameFromEnum.
                case "Revision":
                    columnName = "LastUpdateCounter";
                    break;
            }

            return columnName;
        }


        /// <exclude/>
        protected override IDbDataParameter AppendValueParameter(IDbCommand command, string parameterName, PropertySortOrder sortOrder, EntityDHO dho)
        {
            // The cast throws InvalidCastException if the DHO is not a StatusNoteDHO.
            StatusNoteDHO myDHO = (StatusNoteDHO)dho;

            // Builds one typed parameter holding the DHO's value for the property named in the
            // sort order.
            IDbDataParameter param = command.CreateParameter();

            switch ((StatusNoteProperty)sortOrder.Property)
            {
                case StatusNoteProperty.RecordNumber:
                    param.Value = myDHO.RecordNumber;
                    param.DbType = DbType.Int32;
                    break;
                case StatusNoteProperty.StatusNoteKey:
                    // The Guid travels as its 16-byte array form in a fixed-size binary parameter,
                    // the same shape as the StatusNoteKey column.
                    param.Value = myDHO.StatusNoteKey.ToByteArray();
                    param.DbType = DbType.Binary;
                    param.Size = 16;
                    break;
                case StatusNoteProperty.PostOrder:
                    param.Value = myDHO.PostOrder;
                    param.DbType = DbType.Int32;
                    break;
                case StatusNoteProperty.StatusId:
                    param.Value = myDHO.StatusId;
                    param.DbType = DbType.Int32;
                    break;
                case StatusNoteProperty.Assignee:
                    param.Value = myDHO.Assignee;
                    param.DbType = DbType.String;
                    param.Size = 64;
                    break;
                case StatusNoteProperty.AssigneeType:
                    param.Value = myDHO.AssigneeType;
                    param.DbType = DbType.Int32;
                    break;
                case StatusNoteProperty.CreationDate:
                    param.Value = myDHO.CreationDate;
                    param.DbType = DbType.DateTime;
                    break;
                case StatusNoteProperty.CreatedBy:
                    param.Value = myDHO.CreatedBy;
                    param.DbType = DbType.String;
                    param.Size = 16;
                    break;
                case StatusNoteProperty.Revision:
                    param.Value = myDHO.Revision;
                    // Revision is sent as an unsigned 32-bit value, the same type used for
                    // LastUpdateCounter in the insert, update and where parameters.
                    param.DbType = DbType.UInt32;
                    break;
                case StatusNoteProperty.Notes:
                    param.Value = myDHO.Notes;
                    param.DbType = DbType.String;
                    param.Size = 2000;
                    break;
                default:
                    // Reached for any property with no case, so unlike the column-name lookups an
                    // unmapped property fails instead of returning null.
                    throw new InvalidCastException("Unknown property given.");
            }

            // The name is set only after the switch succeeds, so nothing is added to the command
            // when the property is unknown.
            param.ParameterName = parameterName;
            command.Parameters.Add(param);

            return param;
        }


        /// <exclude/>
        protected override string[] LookupKeyColumnNames(KeyInfoBase key)
        {
            // An int key is matched against PostOrder and a Guid key against StatusNoteKey.
            // DeleteChildrenOf builds its lookup WHERE clause from keys of either kind.
            string[] keyColumns = null;

            if (key is KeyInfo<int>)
            {
                keyColumns = new string[] {
					"PostOrder"
				};
            }
            else if (key is KeyInfo<Guid>)
            {
                keyColumns = new string[] {
					"StatusNoteKey"
				};
            }
            else
            {
                // Any other key type is logged before the exception, so the failure shows in the
                // DataIn log even if the caller handles the exception.
                Log.Error(LogFile.LogCategory.DataIn, "Bad key type given for StatusNote");
                throw new ArgumentException("Unknown key type", "key");
            }

            return keyColumns;
        }


        /// <exclude/>
        protected override void PostExecuteCommand(DbOperationType operation, EntityDHO dho, int groupNumber, DbOperationContext dbOperation, IDbCommand command)
        {
            // The base runs first for every operation, including the Select that DeleteChildrenOf
            // passes with a null DHO; this method's own work is limited to inserts.
            base.PostExecuteCommand(operation, dho, groupNumber, dbOperation, command);

            if ((operation == DbOperationType.Insert))
            {
                StatusNoteDHO myDHO = (StatusNoteDHO)dho;

                // Only group 0 carries the record number, and only a newly added DHO needs the
                // value the database assigned.
                if (groupNumber == 0 && myDHO.IsAdded)
                {
                    // The command's first parameter is read as the output value.
                    // AddInsertCommandParametersForDHO adds :RecordNumber as its first parameter,
                    // after any the base adds.
                    IDbDataParameter outputParam = command.Parameters[0] as IDbDataParameter;

                    if (outputParam != null)
                    {
                        // Copies the database-generated record number back, so the in-memory DHO
                        // matches the inserted row.
                        myDHO.RecordNumber = Convert.ToInt32(outputParam.Value);
                    }

                }
            }
        }

        /// <exclude/>
        protected override void FillDHOFromReader(int groupNumber, IDataRecord record, EntityDHO baseDHO, ref int currentColumn)
        {
            // The base consumes its own leading columns and moves currentColumn past them before
            // this class reads its columns.
            base.FillDHOFromReader(groupNumber, record, baseDHO, ref currentColumn);

            StatusNoteDHO dho = (StatusNoteDHO)baseDHO;

            if (groupNumber == 0)
            {
                // These reads must stay in the same order as the column list in
                // SelectFieldsForGroup. Each ++ moves to the next column, so one swap would put
                // every later value into the wrong property.
                dho.RecordNumber = GetInt32(record, currentColumn++);
                dho.StatusNoteKey = GetGuid(record, currentColumn++);
                dho.PostOrder = GetInt32(record, currentColumn++);
                dho.StatusId = GetInt32(record, currentColumn++);
                dho.Assignee = GetString(record, currentColumn++);
                dho.AssigneeType = GetInt32(record, currentColumn++);
                dho.CreationDate = GetDateTime(record, currentColumn++);
                dho.CreatedBy = GetString(record, currentColumn++);
                // The counter goes into MyRevision rather than a plain property; the insert,
                // update and where parameters all read it from there.
                dho.MyRevision.RevisionNumber = GetUInt32(record, currentColumn++);
                dho.Notes = GetString(record, currentColumn++);
                // Set after every field is filled so the loaded object counts as matching its
                // database row.
                dho.IsUnchanged = true;
            }
            else
            {
                // Only group 0 exists, so any other group number fails here, as it does in the
                // other group-based overrides.
                throw new ApplicationException(string.Format("Group {0} is not supported by {1}.", groupNumber.ToString(), GetType().Name));
            }
        }

        /// <exclude/>
        protected override string SelectFieldsForGroup(int groupNumber)
        {
            string columns = base.SelectFieldsForGroup(groupNumber);

            // The separator is added only when the base returned columns. For example, a base list
            // "\"A\"" becomes "\"A\", \"RecordNumber\", ..." and an empty base list gets no
            // leading comma.
            if (columns != null && columns.Length > 0)
            {
                columns += ", ";
            }

            if (groupNumber == 0)
            {
                // Names are double-quoted so the exact column spelling is kept. This order is the
                // order FillDHOFromReader reads in.
                columns += "\"RecordNumber\", \"StatusNoteKey\", \"PostOrder\", \"StatusId\", \"Assignee\", \"AssigneeType\", \"CreationDate\", \"CreatedBy\", \"LastUpdateCounter\", \"Notes\"";
            }
            else
            {
                throw new ApplicationException(string.Format("Group {0} is not supported by {1}.", groupNumber.ToString(), GetType().Name));
            }

            return columns;
        }

        /// <exclude/>
        protected override void AddInsertCommandParametersForDHO(EntityDHO baseDHO, IDbCommand command, DbOperationContext dbOperation, bool isReusingCmd)
        {
            base.AddInsertCommandParametersForDHO(baseDHO, command, dbOperation, isReusingCmd);

            IDbDataParameter parameter;
            StatusNoteDHO dho = (StatusNoteDHO)baseDHO;

            // RecordNumber is an output parameter with a placeholder value of 0;
            // PostExecuteCommand reads the generated value from it once the insert has run.
            parameter = AddParameter(command, isReusingCmd, ":RecordNumber", DbType.UInt32, 0);
            parameter.Direction = ParameterDirection.Output;

            parameter = AddGuidParameter(command, isReusingCmd, ":StatusNoteKey", dho.StatusNoteKey);
            parameter = AddParameter(command, isReusingCmd, ":PostOrder", DbType.Int32, dho.PostOrder);
            parameter = AddParameter(command, isReusingCmd, ":StatusId", DbType.Int32, dho.StatusId);
            parameter = AddParameter(command, isReusingCmd, ":Assignee", DbType.String, dho.Assignee);
            parameter = AddParameter(command, isReusingCmd, ":AssigneeType", DbType.Int32, dho.AssigneeType);
            parameter = AddParameter(command, isReusingCmd, ":CreationDate", DbType.DateTime, dho.CreationDate);
            parameter = AddParameter(command, isReusingCmd, ":CreatedBy", DbType.String, dho.CreatedBy);
            // A new row starts one above the DHO's current revision; for a fresh DHO with revision
            // 0 the stored counter is 1.
            parameter = AddParameter(command, isReusingCmd, ":LastUpdateCounter", DbType.UInt32, dho.MyRevision.RevisionNumber + 1);
            parameter = AddParameter(command, isReusingCmd, ":Notes", DbType.String, dho.Notes);
        }

        /// <exclude/>
        protected override void AddUpdateCommandParametersForDHO(int groupNumber, EntityDHO baseDHO, IDbCommand command, DbOperationContext dbOperation, bool isReusingCmd)
        {
            base.AddUpdateCommandParametersForDHO(groupNumber, baseDHO, command, dbOperation, isReusingCmd);

            IDbDataParameter parameter;
            StatusNoteDHO dho = (StatusNoteDHO)baseDHO;

            if (groupNumber == 0)
            {
                // Added in the same order as the placeholders in GetUpdateColumnsForGroup; the ?
                // markers carry no names, so reordering one list without the other would put
                // values into the wrong columns.
                parameter = AddGuidParameter(command, isReusingCmd, ":StatusNoteKey", dho.StatusNoteKey);
                parameter = AddParameter(command, isReusingCmd, ":PostOrder", DbType.Int32, dho.PostOrder);
                parameter = AddParameter(command, isReusingCmd, ":StatusId", DbType.Int32, dho.StatusId);
                parameter = AddParameter(command, isReusingCmd, ":Assignee", DbType.String, dho.Assignee);
                parameter = AddParameter(command, isReusingCmd, ":AssigneeType", DbType.Int32, dho.AssigneeType);
                parameter = AddParameter(command, isReusingCmd, ":CreationDate", DbType.DateTime, dho.CreationDate);
                parameter = AddParameter(command, isReusingCmd, ":CreatedBy", DbType.String, dho.CreatedBy);
                // The current revision is sent unchanged because the SET text adds one
                // ("LastUpdateCounter" = ?+1). A DHO at revision 5 writes 6.
                parameter = AddParameter(command, isReusingCmd, ":LastUpdateCounter", DbType.UInt32, dho.MyRevision.RevisionNumber);
                parameter = AddParameter(command, isReusingCmd, ":Notes", DbType.String, dho.Notes);
            }
            else
            {
                throw new ApplicationException(string.Format("Group {0} is not supported by {1}.", groupNumber.ToString(), GetType().Name));
            }
        }

        /// <exclude/>
        protected override void AddUpdateWhereParametersForDHO(int groupNumber, EntityDHO baseDHO, IDbCommand command, DbOperationContext dbOperation, bool isReusingCmd)
        {
            base.AddUpdateWhereParametersForDHO(groupNumber, baseDHO, command, dbOperation, isReusingCmd);

            IDbDataParameter parameter;
            StatusNoteDHO dho = (StatusNoteDHO)baseDHO;

            // Key and revision values match the two ? markers that GetWhereClause appends after
            // any base condition, and they are added after the base's own where parameters in the
            // same order.
            parameter = AddGuidParameter(command, isReusingCmd, ":WhStatusNoteKey", dho.StatusNoteKey);

            // For group 0 the WHERE compares against the revision the DHO was loaded with. With
            // revision 5 the update matches only if the row still holds 5, so a write by someone
            // else that moved it to 6 leaves no row matched.
            uint revision = dho.MyRevision.RevisionNumber;
            // For a group above 0 the expected counter is one higher, for example 6 instead of 5.
            if ((0 < groupNumber))
            {
                revision++;
            }
            AddParameter(command, isReusingCmd, ":WhLastUpdateCounter", DbType.UInt32, revision);
        }


        /// <exclude/>
        protected override string GetUpdateColumnsForGroup(int groupNumber)
        {
            string columns = base.GetUpdateColumnsForGroup(groupNumber);

            if (columns != null && columns.Length > 0)
            {
                columns += ", ";
            }

            if (groupNumber == 0)
            {
                // The counter is raised in SQL rather than in the parameter, so each successful
                // update moves it up by exactly one from the value the DHO held.
                columns += "\"StatusNoteKey\" = ?, \"PostOrder\" = ?, \"StatusId\" = ?, \"Assignee\" = ?, \"AssigneeType\" = ?, \"CreationDate\" = ?, \"CreatedBy\" = ?, \"LastUpdateCounter\" = ?+1, \"Notes\" = ?";
            }
            else
            {
                throw new ApplicationException(string.Format("Group {0} is not supported by {1}.", groupNumber.ToString(), GetType().Name));
            }

            return columns;
        }



        /// <exclude/>
        protected override string GetWhereClause()
        {
            string whereClause = base.GetWhereClause();

            // This condition is placed after the base condition, the same order in which
            // AddUpdateWhereParametersForDHO adds its parameters after the base's.
            string myWhere = "\"StatusNoteKey\" = ? AND \"LastUpdateCounter\" = ?";

            if (whereClause == null || whereClause.Length == 0)
            {
                whereClause = myWhere;
            }
            else
            {
                // Both parts are wrapped in parentheses so that an OR inside the base condition
                // cannot combine with the key and revision test.
                whereClause = string.Format("({0}) AND ({1})", whereClause, myWhere);
            }

            return whereClause;
        }


        /// <exclude/>
        public override int DeleteChildrenOf(List<KeyInfoBase> parentKeys, DbOperationContext dbOperation)
        {
            // Counts only history rows deleted; the PostOrder lookup adds nothing. An empty
            // parentKeys list returns 0 without opening a command.
            int rowsAffected = 0;

            if (parentKeys.Count > 0)
            {
                //delete any associated status note history records.

                Log.Debug(LogFile.LogCategory.DataIn, "Deleting children of StatusNote parents");

                //get the post orders corresponding to the parent keys

                List<KeyInfoBase> statusNotePostOrders = new List<KeyInfoBase>();

                // First step: find the PostOrder values of the parent status notes, because
                // history rows are removed by PostOrder.
                using (IDbCommand cmd = dbOperation.CreateCommand())
                {
                    StringBuilder sqlCmdText = new StringBuilder();
                    sqlCmdText.AppendFormat("SELECT \"PostOrder\" FROM {0}", DbManager.Instance.FormatTableName(this.TableName));

                    cmd.CommandType = CommandType.Text;
                    KeyInfoBase previousKey = null;
                    bool isFirst = true;
                    // previousKey ends as the last key, which AppendEndOfWhereClause needs to
                    // close the clause. The start of the clause is written only while isFirst is
                    // true, and AppendKeyToWhereClause updates that flag through ref.
                    foreach (KeyInfoBase key in parentKeys)
                    {
                        previousKey = key;
                        if (isFirst)
                        {
                            AppendStartOfWhereClause(sqlCmdText, key);
                        }

                        AppendKeyToWhereClause(sqlCmdText, false, key, cmd, ref isFirst);
                    }

                    AppendEndOfWhereClause(sqlCmdText, previousKey);

                    cmd.CommandText = sqlCmdText.ToString();
                    // The lookup is wrapped in the same pre- and post-execute hooks as other
                    // commands; with a null DHO and the Select type, this class's
                    // PostExecuteCommand does no insert work.
                    this.PreExecuteCommand(DbOperationType.Select, null, 0, dbOperation, cmd);

                    using (IDataReader reader = cmd.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            // Each PostOrder is wrapped as an int key, a key type
                            // LookupKeyColumnNames maps to the PostOrder column.
                            KeyInfo<int> key = new KeyInfo<int>(GetInt32(reader, 0));
                            statusNotePostOrders.Add(key);

                        }
                    }

                    this.PostExecuteCommand(DbOperationType.Select, null, 0, dbOperation, cmd);
                }

                //delete history items

                if (statusNotePostOrders.Count > 0)
                {
                    // Called only when at least one PostOrder was found, so the history layer is
                    // never handed an empty key list. This DLO's type is passed along with the
                    // keys.
                    rowsAffected += StatusNoteHistoryDLO.Instance.DeleteForParents(this.GetType(), statusNotePostOrders, dbOperation);
                }
            }
            // Returns the number of history rows that StatusNoteHistoryDLO reports as deleted, or
            // 0 when nothing matched.
            return rowsAffected;
        }



    }
}
