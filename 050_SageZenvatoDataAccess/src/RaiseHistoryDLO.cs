using System;
using System.Text;
using System.Data;
using System.Collections.Generic;

using Sage.DALRONO.RALNONO.Framework.DataAccess;
using Sage.DALRONO.RALNONO.Framework.DataTypes;
using Sage.DALRONO.RALNONO.Framework.Common;

using Sage.Zenvato.DataTypes.PropertyEnums;

namespace Sage.Zenvato.DataAccess
{
    /// <summary>
    /// This class implements the base logic to access the RaiseHistory table.
    /// </summary>
    public class RaiseHistoryDLO : ZenvatoDLO
    {
        /// <summary>
        /// This is the singleton instance of this class. All static
        /// methods work via this singleton instance.
        /// </summary>
        private static volatile RaiseHistoryDLO s_DLO;

        /// <summary>
        /// Keeps us from locking twice in the singleton.
        /// </summary>
        private static object s_syncRoot = new Object();

        /// <summary>
        /// Singleton method to get the singleton instance of this class.
        /// </summary>
        new public static RaiseHistoryDLO Instance
        {
        	// Double-checked locking: the unlocked test skips the lock once the instance exists,
        	// and the second test inside the lock stops two threads that both saw null from each
        	// building an instance. The field is volatile so a thread never sees a reference to a
        	// half-constructed object.
        	get
        	{
        		if (null == s_DLO)
        		{
        			lock (s_syncRoot)
        			{
        				if (null == s_DLO)
        				{
        					s_DLO = new RaiseHistoryDLO();
        				}
        			}
        		}

        		return s_DLO;
        	}
        }

        /// <summary>
        /// This is only for singleton support.  Other developers should
        /// use the static Instance property.
        /// </summary>
        protected RaiseHistoryDLO()
            : base()
        {
        }

        /// <summary>
        /// A property override for the name of the table we work with.
        /// </summary>
        public override string TableName
        {
            get
            {
                return "Raise_History";
            }
        }

        /// <summary>
        /// Get the "Revision" column name in the table.
        /// </summary>
        public override string RevisionColumnNames
        {
            get
            {
                // Optimistic concurrency column: inserts write the counter plus one, updates set
                // it to the parameter plus one, and updates and deletes only match rows whose
                // counter still equals the value the caller read.
                return "LastUpdateCounter";
            }
        }

        /// <summary>
        /// This is the default order by clause for queries that
        /// are conducted on this table.  Useful for things like
        /// GetPage functions. 
        /// </summary>
        protected override string DefaultOrderByColumns
        {
            get
            {
                // Newest raise first. Rows with a null DateLastRaise fall wherever the database
                // orders nulls.
                return "DateLastRaise DESC";
            }
        }

        /// <summary>
        /// Create a DHO specific for this table.
        /// </summary>
        public override EntityDHO CreateDHO()
        {
            return new RaiseHistoryDHO();
        }

        /// <summary>
        /// Given the enum for this table, return the column
        /// name that the value represents.
        /// </summary>
        public override string ColumnNameFromEnum(Enum value)
        {
            // Values with no case fall to default and return null rather than throwing, so callers
            // must handle a null column name.
            string columnName = null;

            switch ((RaiseHistoryProperty)value)
            {
                case RaiseHistoryProperty.BaseAmount:
                {
                    columnName = "BaseAmount";
                    break;
                }
                case RaiseHistoryProperty.DateLastRaise:
                {
                    columnName = "DateLastRaise";
                    break;
                }
                case RaiseHistoryProperty.EmpRecordNumber:
                {
                    columnName = "EmpRecordNumber";
                    break;
                }
                case RaiseHistoryProperty.GUID:
                {
                    columnName = "GUID";
                    break;
                }
                case RaiseHistoryProperty.NewAmount:
                {
                    columnName = "NewAmount";
                    break;
                }
                case RaiseHistoryProperty.RaiseAmount:
                {
                    columnName = "RaiseAmount";
                    break;
                }
                case RaiseHistoryProperty.RaiseNote:
                {
                    columnName = "RaiseNote";
                    break;
                }
                case RaiseHistoryProperty.RaisePercent:
                {
                    columnName = "RaisePercent";
                    break;
                }
                case RaiseHistoryProperty.Rate:
                {
                    columnName = "Rate";
                    break;
                }
                case RaiseHistoryProperty.Revision:
                {
                    // The Revision property maps to the LastUpdateCounter column, not to a column
                    // named Revision.
                    columnName = "LastUpdateCounter";
                    break;
                }
                default:
                {
                    break;
                }
            }

            return columnName;
        }

        /// <summary>
        /// Given a RaiseHistoryDHO proprty name,
        /// (from RaiseHistoryDHO.PropertyNames), return
        /// the name of the corresponding column name in the
        /// Raise_History table.
        /// </summary>
        public override string ColumnNameFromProperty(string propertyName)
        {
            string columnName = null;

            switch (propertyName)
            {
                case RaiseHistoryDHO.PropertyNames.BaseAmount:
                    columnName = "BaseAmount";
                    break;
                case RaiseHistoryDHO.PropertyNames.DateLastRaise:
                    columnName = "DateLastRaise";
                    break;
                case RaiseHistoryDHO.PropertyNames.EmpRecordNumber:
                    columnName = "EmpRecordNumber";
                    break;
                case RaiseHistoryDHO.PropertyNames.Guid:
                    columnName = "GUID";
                    break;
                case RaiseHistoryDHO.PropertyNames.NewAmount:
                    columnName = "NewAmount";
                    break;
                case RaiseHistoryDHO.PropertyNames.RaiseAmount:
                    columnName = "RaiseAmount";
                    break;
                case RaiseHistoryDHO.PropertyNames.RaiseNote:
                    columnName = "RaiseNote";
                    break;
                case RaiseHistoryDHO.PropertyNames.RaisePercent:
                    columnName = "RaisePercent";
                    break;
                case RaiseHistoryDHO.PropertyNames.Rate:
                    columnName = "Rate";
                    break;
                case RaiseHistoryDHO.PropertyNames.Revision:
                    // This has to stay in step with the enum mapping above. The Guid property name
                    // maps to the upper-case GUID column.
                    columnName = "LastUpdateCounter";
                    break;
                default:
                    break;
            }

            return columnName;
        }

        /// <summary>
        /// Appends a parameter previously used for values in a query.
        /// </summary>
        /// <param name="command">The SQL command to append the parameter to.</param>
        /// <param name="parameterName">The name of the parameter.</param>
        /// <param name="sortOrder">The property and direction used for filtering. Must not be null.</param>
        /// <param name="dho">The data holder from which to gather the parameter's value.  Cannot be null.</param>
        /// <returns>The database parameter. This is equal to command.CreateParameter() before appending it to the SQL statement.</returns>
        protected override IDbDataParameter AppendValueParameter(IDbCommand command, string parameterName, PropertySortOrder sortOrder, EntityDHO dho)
        {
            // The cast throws InvalidCastException if a DHO of another type is passed in.
            RaiseHistoryDHO raiseHistory = (RaiseHistoryDHO)dho;
            IDbDataParameter databaseParameter = command.CreateParameter();

            switch ((RaiseHistoryProperty)sortOrder.Property)
            {
                case RaiseHistoryProperty.BaseAmount:
                {
                    databaseParameter.Value = raiseHistory.BaseAmount;
                    databaseParameter.DbType = DbType.Decimal;
                    // Every money and percent value is sent as a decimal with precision 39 and
                    // scale 19, the same as in the insert and update parameters.
                    databaseParameter.Precision = 39;
                    databaseParameter.Scale = 19;
                    break;
                }
                case RaiseHistoryProperty.DateLastRaise:
                {
                    databaseParameter.Value = raiseHistory.DateLastRaise;
                    databaseParameter.DbType = DbType.Date;
                    break;
                }
                case RaiseHistoryProperty.EmpRecordNumber:
                {
                    databaseParameter.Value = raiseHistory.EmpRecordNumber;
                    databaseParameter.DbType = DbType.UInt32;
                    break;
                }
                case RaiseHistoryProperty.GUID:
                {
                    databaseParameter.Value = raiseHistory.Guid.ToByteArray();
                    // The GUID travels as a 16-byte value, the size of a Guid, under DbType.Binary,
                    // as AddGuidParameter sends it on the insert and update paths.
                    databaseParameter.DbType = DbType.Binary;
                    databaseParameter.Size = 16;
                    break;
                }
                case RaiseHistoryProperty.NewAmount:
                {
                    databaseParameter.Value = raiseHistory.NewAmount;
                    databaseParameter.DbType = DbType.Decimal;
                    databaseParameter.Precision = 39;
                    databaseParameter.Scale = 19;
                    break;
                }
                case RaiseHistoryProperty.RaiseAmount:
                {
                    databaseParameter.Value = raiseHistory.RaiseAmount;
                    databaseParameter.DbType = DbType.Decimal;
                    databaseParameter.Precision = 39;
                    databaseParameter.Scale = 19;
                    break;
                }
                case RaiseHistoryProperty.RaiseNote:
                {
                    databaseParameter.Value = raiseHistory.RaiseNote;
                    databaseParameter.DbType = DbType.String;
                    databaseParameter.Size = 255;
                    break;
                }
                case RaiseHistoryProperty.RaisePercent:
                {
                    databaseParameter.Value = raiseHistory.RaisePercent;
                    databaseParameter.DbType = DbType.Decimal;
                    databaseParameter.Precision = 39;
                    databaseParameter.Scale = 19;
                    break;
                }
                case RaiseHistoryProperty.Rate:
                {
                    databaseParameter.Value = raiseHistory.Rate;
                    // Rate is held as a 16-bit unsigned value here and in the key reader, so
                    // values above 65535 cannot round-trip.
                    databaseParameter.DbType = DbType.UInt16;
                    break;
                }
                case RaiseHistoryProperty.Revision:
                {
                    databaseParameter.Value = raiseHistory.Revision;
                    databaseParameter.DbType = DbType.UInt32;
                    break;
                }
                default:
                    // Unlike the column-name lookups, an unknown property here throws instead of
                    // returning null.
                    throw new InvalidCastException("Unknown property given.");
            }

            databaseParameter.ParameterName = parameterName;
            command.Parameters.Add(databaseParameter);
            return databaseParameter;
        }

        /// <summary>
        /// Return the column names that make up the key for this table.
        /// </summary>
        protected override string[] LookupKeyColumnNames(KeyInfoBase key)
        {
            string[] names = null;
            if (key is KeyInfo<int, DateTime?, uint>)
            {
                // Composite key order is employee, raise date, rate. GetKeyFromReader reads the
                // columns in this same order, so the two must change together.
                names = new string[]
                {
                    RaiseHistoryDHO.PropertyNames.EmpRecordNumber,
                    RaiseHistoryDHO.PropertyNames.DateLastRaise,
                    RaiseHistoryDHO.PropertyNames.Rate,
                };
            }
            else if (key is KeyInfo<Guid>)
            {
                names = new string[]
                {
                    "GUID",  // Lookup via the GUID only.
                };                
            }
            else
            {
                Log.Error(LogFile.LogCategory.Data_Access_Layer, "Bad key type given for RaiseHistory");
                throw new ArgumentException("Unknown key type", "key");
            }
        
            return names;
        }

        /// <summary>
        /// Get the key from the reader.  This is the overload that takes
        /// a key type to help with how to determine it if it's a constructed
        /// key (e.g. fwd/back).
        /// </summary>
        protected override KeyInfoBase GetKeyFromReader(IDataRecord reader, KeyInfoBase keyInfoType)
        {
            KeyInfoBase key = null;
            int currentColumn = 0;

            if (keyInfoType is KeyInfo<int, DateTime?, uint>)
            {
                // The record number is stored unsigned and cast to int. Values above int.MaxValue
                // would come back negative.
                int empRecordNumberProp = (int)GetUInt32(reader, currentColumn++);
                DateTime? dateLastRaiseProp = GetNullableDateTime(reader, currentColumn++);
                // The rate is read as a 16-bit value and widened to uint to fit the key type.
                uint rateProp = GetUInt16(reader, currentColumn++);
                key = new KeyInfo<int, DateTime?, uint>(empRecordNumberProp,dateLastRaiseProp,rateProp);
            }
            else
            {
                key = base.GetKeyFromReader(reader, keyInfoType);
            }

            return key;
        }

        /// <summary>
        /// Fill a RaiseHistoryDHO from a database reader object.
        /// </summary>
        protected override void FillDHOFromReader(int groupNumber, IDataRecord record, EntityDHO baseDHO, ref int currentColumn)
        {
            base.FillDHOFromReader(groupNumber, record, baseDHO, ref currentColumn);
            RaiseHistoryDHO raiseHistory = (RaiseHistoryDHO)baseDHO;

            // Only group 0 exists, and it holds every column. The read order must match the column
            // list in SelectFieldsForGroup exactly, because values are read by position.
            if (0 == groupNumber)
            {
                raiseHistory.BaseAmount = GetDecimal(record, currentColumn++);
                raiseHistory.DateLastRaise = GetNullableDateTime(record, currentColumn++);
                raiseHistory.EmpRecordNumber = (int)GetUInt32(record,currentColumn++);
                raiseHistory.Guid = GetGuid(record, currentColumn++);
                raiseHistory.NewAmount = GetDecimal(record, currentColumn++);
                raiseHistory.RaiseAmount = GetDecimal(record, currentColumn++);
                raiseHistory.RaiseNote = GetString(record, currentColumn++);
                raiseHistory.RaisePercent = GetDecimal(record, currentColumn++);
                raiseHistory.Rate = GetUInt16(record, currentColumn++);
                // The revision read from the row is the value later sent in the update WHERE
                // clause, so it must not be changed between load and save.
                raiseHistory.MyRevision.RevisionNumber = GetUInt32(record, currentColumn++);
                // A freshly loaded row is marked unchanged so it is not written back unless a
                // property is edited.
                raiseHistory.IsUnchanged = true;
            }
            else
            {
                throw new ApplicationException(String.Format("Group {0} is not supported by {1}.", groupNumber.ToString(), GetType().Name));
            }
        }

        /// <summary>
        /// Gets the SQL for selecting all fields for the given group.
        /// </summary>
        protected override string SelectFieldsForGroup(int groupNumber)
        {
            string fields = base.SelectFieldsForGroup(groupNumber);

            if (null != fields && 0 != fields.Length)
            {
                // The base field list may be empty. The separator is added only when there is
                // something to join to.
                fields += ", ";
            }

            if (0 == groupNumber)
            {
                fields += "\"BaseAmount\", \"DateLastRaise\", \"EmpRecordNumber\", \"GUID\", \"NewAmount\", \"RaiseAmount\", \"RaiseNote\", \"RaisePercent\", \"Rate\", \"LastUpdateCounter\"";
            }
            else
            {
                throw new ApplicationException(String.Format("Group {0} is not supported by {1}.", groupNumber.ToString(), GetType().Name));
            }
            return fields;
        }

        /// <summary>
        /// Add all insert parameters from the given dho to the given command.
        /// </summary>
        protected override void AddInsertCommandParametersForDHO(EntityDHO baseDHO, IDbCommand command, DbOperationContext dbOperation, bool isReusingCmd)
        {
            base.AddInsertCommandParametersForDHO(baseDHO, command, dbOperation, isReusingCmd);

            IDbDataParameter parameter;
            RaiseHistoryDHO raiseHistory = (RaiseHistoryDHO)baseDHO;

            // The int record number is cast to uint to match the unsigned column. A negative value
            // would wrap to a large unsigned number.
            parameter = AddParameter(command, isReusingCmd, ":EmpRecordNumber", DbType.UInt32, (uint)raiseHistory.EmpRecordNumber);
            parameter = AddParameter(command, isReusingCmd, ":DateLastRaise", DbType.Date, raiseHistory.DateLastRaise);
            parameter = AddParameter(command, isReusingCmd, ":Rate", DbType.UInt16, (ushort)raiseHistory.Rate);
            parameter = AddGuidParameter(command, isReusingCmd, ":GUID", raiseHistory.Guid);
            parameter = AddParameter(command, isReusingCmd, ":BaseAmount", DbType.Decimal, raiseHistory.BaseAmount); parameter.Precision = 39; parameter.Scale = 19;
            parameter = AddParameter(command, isReusingCmd, ":RaiseAmount", DbType.Decimal, raiseHistory.RaiseAmount); parameter.Precision = 39; parameter.Scale = 19;
            parameter = AddParameter(command, isReusingCmd, ":RaisePercent", DbType.Decimal, raiseHistory.RaisePercent); parameter.Precision = 39; parameter.Scale = 19;
            parameter = AddParameter(command, isReusingCmd, ":NewAmount", DbType.Decimal, raiseHistory.NewAmount); parameter.Precision = 39; parameter.Scale = 19;
            parameter = AddParameter(command, isReusingCmd, ":RaiseNote", DbType.String, raiseHistory.RaiseNote);
            // A new row starts at the in-memory revision plus one, so a default revision of 0 is
            // stored as 1.
            parameter = AddParameter(command, isReusingCmd, ":LastUpdateCounter", DbType.UInt32, raiseHistory.MyRevision.RevisionNumber + 1);
        }

        /// <summary>
        /// Add all update parameters from the given dho to the given command.
        /// </summary>
        protected override void AddUpdateCommandParametersForDHO(int groupNumber, EntityDHO baseDHO, IDbCommand command, DbOperationContext dbOperation, bool isReusingCmd)
        {
            base.AddUpdateCommandParametersForDHO(groupNumber, baseDHO, command, dbOperation, isReusingCmd);

            IDbDataParameter parameter;
            RaiseHistoryDHO raiseHistory = (RaiseHistoryDHO)baseDHO;

            if (0 == groupNumber)
            {
                // The parameter order must match the order of the "?" placeholders in
                // GetUpdateColumnsForGroup, because the placeholders are positional.
                parameter = AddParameter(command, isReusingCmd, ":EmpRecordNumber", DbType.UInt32, (uint)raiseHistory.EmpRecordNumber);
                parameter = AddParameter(command, isReusingCmd, ":DateLastRaise", DbType.Date, raiseHistory.DateLastRaise);
                parameter = AddParameter(command, isReusingCmd, ":Rate", DbType.UInt16, (ushort)raiseHistory.Rate);
                parameter = AddGuidParameter(command, isReusingCmd, ":GUID", raiseHistory.Guid);
                parameter = AddParameter(command, isReusingCmd, ":BaseAmount", DbType.Decimal, raiseHistory.BaseAmount); parameter.Precision = 39; parameter.Scale = 19;
                parameter = AddParameter(command, isReusingCmd, ":RaiseAmount", DbType.Decimal, raiseHistory.RaiseAmount); parameter.Precision = 39; parameter.Scale = 19;
                parameter = AddParameter(command, isReusingCmd, ":RaisePercent", DbType.Decimal, raiseHistory.RaisePercent); parameter.Precision = 39; parameter.Scale = 19;
                parameter = AddParameter(command, isReusingCmd, ":NewAmount", DbType.Decimal, raiseHistory.NewAmount); parameter.Precision = 39; parameter.Scale = 19;
                parameter = AddParameter(command, isReusingCmd, ":RaiseNote", DbType.String, raiseHistory.RaiseNote);
                // The plain revision is sent, and the SET clause adds 1 in SQL ("= ?+1"), so the
                // stored counter moves one past the value that was read.
                parameter = AddParameter(command, isReusingCmd, ":LastUpdateCounter", DbType.UInt32, raiseHistory.MyRevision.RevisionNumber);
            }
            else
            {
                throw new ApplicationException(String.Format("Group {0} is not supported by {1}.", groupNumber.ToString(), GetType().Name));
            }
        }

        /// <summary>
        /// Add all the update where clause parameters from the given dho to the given command.
        /// </summary>
        /// <param name="groupNumber">Group base parameters will be added for.</param>
        protected override void AddUpdateWhereParametersForDHO(int groupNumber, EntityDHO baseDHO, IDbCommand command, DbOperationContext dbOperation, bool isReusingCmd)
        {
            base.AddUpdateWhereParametersForDHO(groupNumber, baseDHO, command, dbOperation, isReusingCmd);
            IDbDataParameter parameter;
            RaiseHistoryDHO raiseHistory = (RaiseHistoryDHO)baseDHO;

            parameter = AddGuidParameter(command, isReusingCmd, ":WhGUID", raiseHistory.Guid);

            // For group 0 the WHERE clause matches the revision as read. For a later group in the
            // same save, group 0 has already bumped the stored counter, so the expected value is
            // one higher. For example, revision 5 is matched as 5 for group 0 and as 6 after that.
            uint revision = raiseHistory.MyRevision.RevisionNumber;
            if (0 < groupNumber)
            {
                revision++;
            }
            parameter = AddParameter(command, isReusingCmd, ":WhLastUpdateCounter", DbType.UInt32, revision);
        }

        /// <summary>
        /// Given a group number, get the update columns for it.
        /// </summary>
        protected override string GetUpdateColumnsForGroup(int groupNumber)
        {
            string columns = base.GetUpdateColumnsForGroup(groupNumber);

            if (null != columns && 0 != columns.Length)
            {
                columns += ", ";
            }

            if (0 == groupNumber)
            {
                // The placeholder order must stay in step with AddUpdateCommandParametersForDHO.
                // The last assignment bumps the counter inside the same statement.
                columns +=
                    "\"EmpRecordNumber\" = ?, " +
                    "\"DateLastRaise\" = ?, " +
                    "\"Rate\" = ?, " +
                    "\"GUID\" = ?, " +
                    "\"BaseAmount\" = ?, " +
                    "\"RaiseAmount\" = ?, " +
                    "\"RaisePercent\" = ?, " +
                    "\"NewAmount\" = ?, " +
                    "\"RaiseNote\" = ?, " +
                    "\"LastUpdateCounter\" = ?+1";
            }
            else
            {
                throw new ApplicationException(String.Format("Group {0} is not supported by {1}.", groupNumber.ToString(), GetType().Name));
            }
            
            return columns;
        }

        /// <summary>
        /// Gets the current where clause to use for deletes.  Forces
        /// subclasses to have to have a WHERE clause as the base
        /// class shouldn't dictate what it means to not have one.
        /// </summary>
        protected override string GetWhereClause()
        {
            string whereClause = base.GetWhereClause();
            // GUID plus counter: a row changed by someone else since it was read no longer
            // matches, so zero rows are affected rather than overwriting it.
            string appendClause = "\"GUID\" = ? AND \"LastUpdateCounter\" = ?";

            if (null == whereClause || 0 == whereClause.Length)
            {
                whereClause = appendClause;
            }
            else
            {
                // Each side is wrapped in parentheses so an OR inside the base clause cannot
                // escape the AND.
                whereClause = String.Format("({0}) AND ({1})", whereClause, appendClause);
            }

            return whereClause;
        }

        /// <summary>
        /// Given a parent/child relationship, resolve the variables that
        /// link the two tables.
        /// </summary>
        /// <param name="parent">Parent DHO</param>
        /// <param name="child">Child DHO</param>
        public override void ResolveParentRelationships(EntityDHO parent, EntityDHO child)
        {
            RaiseHistoryDHO raiseHistory = (RaiseHistoryDHO)child;
            if (parent is EmployeeDHO)
            {
                EmployeeDHO empParent = parent as EmployeeDHO;

                // The child takes the employee's RecordNumber as its foreign key. Any other parent
                // type is handed to the base class.
                raiseHistory.EmpRecordNumber = empParent.RecordNumber;
            }
            else
            {
                base.ResolveParentRelationships(parent, child);
            }
        }

        /// <summary>
        /// Delete RaiseHistory records for the given parent table type and key.
        /// </summary>
        public override int DeleteForParents(Type parentDLOType, List<KeyInfoBase> parentKeys, DbOperationContext dbOperation)
        {
            int rowsDeleted = 0;

            // With no parent keys nothing is run and 0 is returned. A null list would throw.
            if (0 != parentKeys.Count)
            {
                if (parentDLOType == typeof(EmployeeDLO) || parentDLOType.IsSubclassOf(typeof(EmployeeDLO)))
                {
                    rowsDeleted = DeleteForEmployeeParents(parentKeys, dbOperation);
                }
                else
                {
                    // Only employees, or subclasses of the employee DLO, are accepted as parents.
                    throw new InvalidOperationException("Trying to delete raiseHistories for unknown parent type.");
                }
            }

            return rowsDeleted;
        }

        /// <summary>
        /// Delete RaiseHistory records for the given Employee parents.
        /// </summary>
        protected int DeleteForEmployeeParents(List<KeyInfoBase> parentKeys, DbOperationContext dbOperation)
        {
            Log.Debug(LogFile.LogCategory.Data_Access_Layer, "Deleting raiseHistories for Employee parents");
            List<KeyInfoBase> childKeys = new List<KeyInfoBase>();

            // Now delete all the raiseHistories for these parentKeys.
            int rowsDeleted = 0;
            using (IDbCommand command = dbOperation.CreateCommand())
            {
                command.CommandType = CommandType.Text;
                StringBuilder sql = new StringBuilder();

                for (int i = 0; i < parentKeys.Count; i++)
                {
                    KeyInfoBase key = parentKeys[i];

                    // Every parent key must be a single-int employee key, or the cast throws.
                    KeyInfo<int> empKey = (KeyInfo<int>)key;

                    if (0 != i)
                    {
                        // This builds "col=? OR (col=?) OR (col=?)...", with one positional
                        // parameter per key. The list grows with the number of keys, so large
                        // batches make long statements.
                        sql.Append(" OR (");
                    }

                    string parmName = String.Format(":wh{0}", i.ToString());

                    sql.AppendFormat(" {0}=?", DbManager.Instance.FormatIdentifier("EmpRecordNumber"));
                    AddParameter(command, false /*not reusing the command*/, parmName, DbType.UInt32, (uint)empKey.Key);

                    if (0 != i)
                    {
                        sql.Append(")");
                    }
                }

                // Select the primary key columns of the matching rows.
                command.CommandText = String.Format("SELECT {0} FROM {1} WHERE {2}",
                    PrimaryKeyColumnNames,
                    DbManager.Instance.FormatTableName(TableName),
                    sql);

                using (IDataReader reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        // Child keys are collected before the DELETE runs, because once the rows
                        // are gone their keys can no longer be read.
                        KeyInfoBase childKey = GetKeyFromReader(reader);
                        childKeys.Add(childKey);
                    }
                }

                // Then delete the children of the RaiseHistories.
                rowsDeleted = DeleteChildrenOf(childKeys, dbOperation);

                // The same WHERE text and parameters are reused for the delete, so it removes
                // exactly the rows that were just selected.
                command.CommandText = String.Format("DELETE FROM {0} WHERE {1}",
                    DbManager.Instance.FormatTableName(TableName),
                    sql);

                Log.DebugFormat(LogFile.LogCategory.UserDebug, "Deleting raiseHistories: {0}", Helpers.DumpCommandAndParameters(command));

                int rows = command.ExecuteNonQuery();

                // A changeset is captured only when rows were actually removed and a recorder is
                // configured.
                if (0 < rows && null != DbInstances.ChangesetRecorder)
                {
                    DbInstances.ChangesetRecorder.CaptureChangeset(command, TableName, dbOperation);
                }

                // Add our own deleted rows to the count of children deleted.
                rowsDeleted += rows;
            }

            Log.DebugFormat(LogFile.LogCategory.Data_Access_Layer, "Deleted {0} raiseHistories.", rowsDeleted.ToString());

            return rowsDeleted;
        }
    }
}
