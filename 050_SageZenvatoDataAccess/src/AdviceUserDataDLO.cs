using System;
using System.Collections.Generic;
using System.Data;

using Pervasive.Data.SqlClient;

using Sage.DALRONO.RALNONO.Framework.Common;
using Sage.DALRONO.RALNONO.Framework.DataAccess;
using Sage.DALRONO.RALNONO.Framework.DataTypes;
using Sage.Zenvato.Common;
using Sage.Zenvato.DataTypes;
using Sage.Zenvato.DataTypes.PropertyEnums;

namespace Sage.Zenvato.DataAccess
{
    /// <summary>
    /// Contains the functionality to execute commands in the database for advice user data
    ///  </summary>
    public class AdviceUserDataDLO : ZenvatoDLO
    {
        #region Constructors and Destructors
        /// <summary>
        /// Default constructor
        /// </summary>
        protected AdviceUserDataDLO()
        {
        }

        #endregion Constructors and Destructors

        #region Properties

        /// <summary>
        /// This is the database table name.
        /// </summary>
        public override string TableName
        {
            get
            {
                return "AdviceUserData";
            }
        }

        /// <summary>
        /// This is the column name(s) of the primary key for this DLO class.
        /// </summary>
        public override string PrimaryKeyColumnNames
        {
            get
            {
                return "GuidKey";
            }
        }

        /// <summary>
        /// This is the column name(s) of the revision tracker for this DLO class.
        /// </summary>
        public override string RevisionColumnNames
        {
            get
            {
                return "LastUpdateCounter";
            }
        }

        #endregion Properties

        #region Methods


        /// <summary>
        /// Creates a new DHO and returns it.
        /// </summary>
        /// <returns></returns>
        public override EntityDHO CreateDHO()
        {
            return new AdviceUserDataDHO();
        }

        /// <summary>
        /// Converts an enumeration value into the equivalent database column name.
        /// </summary>
        /// <param name="value">Enumeration value</param>
        /// <returns>The database column name.</returns>
        public override string ColumnNameFromEnum(Enum value)
        {
            string dbName = null;

            // An enum value with no case here yields null. The cast throws if the value is of
            // another enum type.
            switch ((AdviceUserDataProperty)value)
            {
                case AdviceUserDataProperty.RecordNumber:
                    dbName = "RecordNumber";
                    break;
                case AdviceUserDataProperty.GuidKey:
                    dbName = "GuidKey";
                    break;
                case AdviceUserDataProperty.RuleGuid:
                    dbName = "RuleGuid";
                    break;
                case AdviceUserDataProperty.UserGuid:
                    dbName = "UserGuid";
                    break;
                case AdviceUserDataProperty.ExpressionGuid:
                    dbName = "ExpressionGuid";
                    break;
                case AdviceUserDataProperty.Count:
                    dbName = "Count";
                    break;
                case AdviceUserDataProperty.Value:
                    dbName = "Value";
                    break;
                case AdviceUserDataProperty.Revision:
                    dbName = "LastUpdateCounter";
                    break;
                case AdviceUserDataProperty.Timestamp:
                    dbName = "Timestamp";
                    break;
            }

            return dbName;
        }

        /// <summary>
        /// This function performs the same use as ColumnNameFromEnum, but it
        /// allows the data for a DHO to be targeted without an instance of a
        /// DHO.
        /// </summary>
        /// <param name="propertyName">
        /// Property name of the DHO class.
        /// </param>
        /// <returns>The database column name.</returns>
        public override string ColumnNameFromProperty(string propertyName)
        {
            string dbName = null;

            // Property names are matched case-sensitively, and an unknown name yields null.
            // Revision maps to LastUpdateCounter, not to a column of its own name.
            switch (propertyName)
            {
                case "RecordNumber":
                    dbName = "RecordNumber";
                    break;
                case "GuidKey":
                    dbName = "GuidKey";
                    break;
                case "RuleGuid":
                    dbName = "RuleGuid";
                    break;
                case "UserGuid":
                    dbName = "UserGuid";
                    break;
                case "ExpressionGuid":
                    dbName = "ExpressionGuid";
                    break;
                case "Count":
                    dbName = "Count";
                    break;
                case "Value":
                    dbName = "Value";
                    break;
                case "Revision":
                    dbName = "LastUpdateCounter";
                    break;
                case "Timestamp":
                    dbName = "Timestamp";
                    break;
            }

            return dbName;
        }

        /// <summary>
        /// Creates a parameter holding the DHO's value for the sorted property
        /// and appends it to the command.
        /// </summary>
        /// <param name="command"></param>
        /// <param name="parameterName"></param>
        /// <param name="sortOrder"></param>
        /// <param name="dho"></param>
        /// <returns></returns>
        protected override IDbDataParameter AppendValueParameter(IDbCommand command, string parameterName,
                                                                 PropertySortOrder sortOrder, EntityDHO dho)
        {
            // The cast throws InvalidCastException if the DHO is not an AdviceUserDataDHO.
            AdviceUserDataDHO userDHO = (AdviceUserDataDHO)dho;
            IDbDataParameter param = command.CreateParameter();

            // The parameter takes the DHO's current value for the property named by the sort
            // order. Guid columns are sized 16 and Value is sized 50.
            switch ((AdviceUserDataProperty)sortOrder.Property)
            {
                case AdviceUserDataProperty.RecordNumber:
                    param.Value = userDHO.RecordNumber;
                    param.DbType = DbType.Int32;
                    break;
                case AdviceUserDataProperty.GuidKey:
                    param.Value = userDHO.GuidKey.ToByteArray();
                    param.DbType = DbType.Binary;
                    param.Size = 16;
                    break;
                case AdviceUserDataProperty.RuleGuid:
                    param.Value = userDHO.RuleGuid.ToByteArray();
                    param.DbType = DbType.Binary;
                    param.Size = 16;
                    break;
                case AdviceUserDataProperty.UserGuid:
                    param.Value = userDHO.UserGuid.ToByteArray();
                    param.DbType = DbType.Binary;
                    param.Size = 16;
                    break;
                case AdviceUserDataProperty.ExpressionGuid:
                    param.Value = userDHO.ExpressionGuid.ToByteArray();
                    param.DbType = DbType.Binary;
                    param.Size = 16;
                    break;
                case AdviceUserDataProperty.Count:
                    param.Value = userDHO.Count;
                    param.DbType = DbType.Int32;
                    break;
                case AdviceUserDataProperty.Value:
                    param.Value = userDHO.Value;
                    param.DbType = DbType.String;
                    param.Size = 50;
                    break;
                case AdviceUserDataProperty.Revision:
                    param.Value = userDHO.Revision;
                    param.DbType = DbType.UInt32;
                    break;
                case AdviceUserDataProperty.Timestamp:
                    param.Value = userDHO.Timestamp;
                    param.DbType = DbType.DateTime;
                    break;
                default:
                    // An enum value with no case here is rejected rather than producing an untyped
                    // parameter.
                    throw new InvalidCastException("Unknown property given.");
            }

            param.ParameterName = parameterName;
            command.Parameters.Add(param);
            return param;
        }

        /// <summary>
        /// This is used by the GetWhereClauseFromKey function.  It returns the
        /// name(s) of column that the key implies.  Some key classes may have
        /// more than one column to return.
        /// </summary>
        /// <param name="key"></param>
        /// <returns></returns>
        protected override string[] LookupKeyColumnNames(KeyInfoBase key)
        {
            string[] columnNames = null;

            // An int key looks up by RecordNumber and a Guid key by GuidKey. Any other key type is
            // logged and rejected.
            if (key is KeyInfo<int>)
            {
                columnNames = new string[] { "RecordNumber" };
            }
            else if (key is KeyInfo<Guid>)
            {
                columnNames = new string[] { "GuidKey" };
            }
            else
            {
                Log.Error(LogFile.LogCategory.DAL, "Bad key type given for AdviceUserData");
                throw new System.ArgumentException("Unknown key type", "key");
            }

            return columnNames;
        }




        /// <summary>
        /// Post-execute steps
        /// </summary>
        /// <param name="groupNumber"></param>
        /// <param name="dbOperation"></param>
        /// <param name="command"></param>
        protected override void PostExecuteCommand(EntityDLO.DbOperationType operation,
            EntityDHO dho, int groupNumber, DbOperationContext dbOperation,
            IDbCommand command)
        {
            base.PostExecuteCommand(operation, dho, groupNumber, dbOperation, command);
            if (operation == DbOperationType.Insert)
            {
                AdviceUserDataDHO dhoAdviceUserData = (AdviceUserDataDHO)dho;
                // The generated number is copied back only for a group 0 insert of a DHO still
                // flagged as added. Other groups and DHOs in any other state leave RecordNumber
                // untouched.
                if (groupNumber == 0
                    && dhoAdviceUserData.IsAdded
                    && command.Parameters[0] is IDbDataParameter param)
                {
                    // Parameters[0] is taken to be the :RecordNumber output parameter that
                    // AddInsertCommandParametersForDHO adds first. This holds only while the base
                    // class adds no parameters ahead of it. The pattern test skips the copy if
                    // that slot is not an IDbDataParameter, so RecordNumber keeps its old value.
                    dhoAdviceUserData.RecordNumber = Convert.ToInt32(param.Value);
                }
            }
        }
        /// <summary>
        /// Fill in the dho structure from a UserDataAccess structure
        /// </summary>
        /// <param name="groupNumber"></param>
        /// <param name="record"></param>
        /// <param name="baseDHO"></param>
        protected override void FillDHOFromReader(int groupNumber, IDataRecord record, EntityDHO baseDHO, ref int currentColumn)
        {
            // The base class reads its own columns first and advances currentColumn past them.
            base.FillDHOFromReader(groupNumber, record, baseDHO, ref currentColumn);

            AdviceUserDataDHO userDataDHO = (AdviceUserDataDHO)baseDHO;
            // Only group 0 exists for this table, and any other group number is an error here and
            // in the other group-based methods.
            if (groupNumber == 0)
            {
                // Columns are read strictly in the order listed in SelectFieldsForGroup, starting
                // after whatever the base class consumed. Reordering either list without the other
                // puts values in the wrong fields.
                userDataDHO.RecordNumber         = GetInt32(record, currentColumn++);
                userDataDHO.GuidKey              = GetGuid(record, currentColumn++);
                userDataDHO.RuleGuid             = GetGuid(record, currentColumn++);
                userDataDHO.UserGuid             = GetGuid(record, currentColumn++);
                userDataDHO.ExpressionGuid       = GetGuid(record, currentColumn++);
                userDataDHO.Count                = GetInt32(record, currentColumn++);
                userDataDHO.Value                = GetString(record, currentColumn++);
                userDataDHO.MyRevision.RevisionNumber = GetUInt32(record, currentColumn++);
                userDataDHO.Timestamp            = GetNullableDateTime(record, currentColumn++);
                // A row just loaded matches the database, so the DHO is marked unchanged and is
                // not written back unless edited.
                userDataDHO.IsUnchanged = true;
            }
            else
            {
                throw new ApplicationException(string.Format("Group {0} is not supported by {1}.", groupNumber.ToString(), this.GetType().Name));
            }
        }

        /// <summary>
        /// Adds SELECT-statement segments, helper method call from DLO
        /// Used by underlying BaseDLO.GetDHOFromDatabase API call
        /// </summary>
        /// <param name="groupNumber"></param>
        /// <returns></returns>
        protected override string SelectFieldsForGroup(int groupNumber)
        {
            // must precede every group with a ', '
            string selectCols = base.SelectFieldsForGroup(groupNumber);
            // The base segment, when present, needs a separating comma before this group's
            // columns. An empty or null base result gets none.
            if (selectCols != null && selectCols.Length > 0)
                selectCols += ", ";

            // specific segments
            if (groupNumber == 0)
            {
                // The order of this list fixes the read order in FillDHOFromReader.
                // LastUpdateCounter is loaded into the revision used by the concurrency check.
                selectCols += "\"RecordNumber\", \"GuidKey\", \"RuleGuid\", \"UserGuid\", \"ExpressionGuid\", \"Count\", \"Value\", \"LastUpdateCounter\", \"Timestamp\"";
            }
            else // error condition
            {
                throw new ApplicationException(
                    string.Format("Group {0} is not supported by {1}.", groupNumber.ToString(), this.GetType().Name));
            }

            return selectCols;
        }

        /// <summary>
        /// Add parameters for insert (if contains device-specific info)
        /// </summary>
        /// <param name="baseDHO"></param>
        /// <param name="command"></param>
        /// <param name="isReusingCmd"></param>
        protected override void AddInsertCommandParametersForDHO(EntityDHO baseDHO, IDbCommand command,
                                                          DbOperationContext dbOperation, bool isReusingCmd)
        {

            base.AddInsertCommandParametersForDHO(baseDHO, command, dbOperation, isReusingCmd);

            AdviceUserDataDHO userDHO = (AdviceUserDataDHO)baseDHO;
                // It is added first so that PostExecuteCommand can find it at index 0. Its value
                // of 0 is a placeholder, and the database fills it on insert.
                IDbDataParameter param = AddParameter(command, isReusingCmd, ":RecordNumber", DbType.UInt32, 0);
                param.Direction=ParameterDirection.Output;
                param = AddGuidParameter(command, isReusingCmd, ":GuidKey", userDHO.GuidKey);
                param = AddGuidParameter(command, isReusingCmd, ":RuleGuid", userDHO.RuleGuid);
                param = AddGuidParameter(command, isReusingCmd, ":UserGuid", userDHO.UserGuid);
                param = AddGuidParameter(command, isReusingCmd, ":ExpressionGuid", userDHO.ExpressionGuid);
                param = AddParameter(command, isReusingCmd, ":Value", DbType.String, userDHO.Value);
                param = AddParameter(command, isReusingCmd, ":Count", DbType.Int32, userDHO.Count);
                param = AddParameter(command, isReusingCmd, ":Timestamp", DbType.DateTime, userDHO.Timestamp);
                // The insert stores the in-memory revision plus one. A new DHO with revision 0 is
                // written with LastUpdateCounter 1, so the stored counter is always one ahead of
                // what the DHO held before saving.
                param = AddParameter(command, isReusingCmd, ":LastUpdateCounter", DbType.UInt32, userDHO.MyRevision.RevisionNumber + 1);
        }

        /// <summary>
        /// Add parameters for update (if contains device-specific info)
        /// </summary>
        /// <param name="groupNumber"></param>
        /// <param name="baseDHO"></param>
        /// <param name="command"></param>
        /// <param name="isReusingCmd"></param>
        protected override void AddUpdateCommandParametersForDHO(int groupNumber, EntityDHO baseDHO, IDbCommand command,
                                         DbOperationContext dbOperation, bool isReusingCmd)
        {
            base.AddUpdateCommandParametersForDHO(groupNumber, baseDHO, command, dbOperation, isReusingCmd);

            AdviceUserDataDHO userDHO = (AdviceUserDataDHO)baseDHO;
            // These values fill the SET placeholders of GetUpdateColumnsForGroup in the same
            // order.
            if (groupNumber == 0)
            {
                IDbDataParameter param = AddGuidParameter(
                    command, isReusingCmd, ":GuidKey", userDHO.GuidKey);
                param = AddGuidParameter(
                    command, isReusingCmd, ":RuleGuid", userDHO.RuleGuid);
                param = AddGuidParameter(
                    command, isReusingCmd, ":UserGuid", userDHO.UserGuid);
                param = AddGuidParameter(
                    command, isReusingCmd, ":ExpressionGuid", userDHO.ExpressionGuid);
                param = AddParameter(
                    command, isReusingCmd, ":Value", DbType.String, userDHO.Value);
                param = AddParameter(
                    command, isReusingCmd, ":Count", DbType.Int32, userDHO.Count);
                param = AddParameter(
                    command, isReusingCmd, ":Timestamp", DbType.DateTime, userDHO.Timestamp);
                // The current revision is passed as is, because the SQL adds the 1 itself. Adding
                // 1 here as well would advance the counter by two.
                param = AddParameter(
                    command, isReusingCmd, ":LastUpdateCounter", DbType.UInt32, userDHO.MyRevision.RevisionNumber);
            }
            else
            {
                throw new ApplicationException(
                    string.Format("Group {0} is not supported by {1}.", groupNumber.ToString(), this.GetType().Name));
            }
        }


        /// <summary>
        /// Add where parameters for update
        /// </summary>
        /// <param name="groupNumber"></param>
        /// <param name="baseDHO"></param>
        /// <param name="command"></param>
        /// <param name="isReusingCmd"></param>
        protected override void AddUpdateWhereParametersForDHO(int groupNumber, EntityDHO baseDHO, IDbCommand command,
                                 DbOperationContext dbOperation, bool isReusingCmd)
        {
            base.AddUpdateWhereParametersForDHO(groupNumber, baseDHO, command, dbOperation, isReusingCmd);

            AdviceUserDataDHO dho = (AdviceUserDataDHO)baseDHO;
            // The where parameters must be added in the order of the ? marks in GetWhereClause:
            // the key first, then the counter. They also come after all the SET parameters,
            // because the where clause follows them in the statement.
            IDbDataParameter param =  AddGuidParameter(command,
                isReusingCmd, ":WhGuidKey", dho.GuidKey);

            uint rev = dho.MyRevision.RevisionNumber;
            // For groups after the first, the row's counter has already been raised by the group 0
            // update in the same save. The expected value is therefore one higher, e.g. 4 becomes
            // 5.
            if (groupNumber > 0)
            {
                ++rev; // increment rev number to lock DHO graph
            }
            param = AddParameter(
                     command, isReusingCmd, ":WhLastUpdateCounter", DbType.UInt32, rev);
        }

        /// <summary>
        /// This method must be implemented so that it provides the specific column names and parameter placeholders
        /// (e.g. ?name=? or :name1, :name2) for the update statement.
        /// NOTE: Does NOT include the comma separators on both inputs and return (e.g.a=?, b=?, c=?)
        /// </summary>
        /// <param name="groupNumber"></param>
        protected override string GetUpdateColumnsForGroup(int groupNumber)
        {
            // comma separator
            string columns = base.GetUpdateColumnsForGroup(groupNumber);
            // A comma is added only between a non-empty base list and this group's columns, since
            // neither side includes separators.
            if (columns != null && columns.Length > 0)
                columns += ", ";

            // dbCols go here
            if (groupNumber == 0)
            {
                // The placeholders are positional, so the parameters in
                // AddUpdateCommandParametersForDHO must be added in exactly this column order. The
                // counter is written as the supplied revision plus one: a DHO holding revision 4
                // leaves the row at 5.
                columns += "\"GuidKey\" = ?, \"RuleGuid\" = ?, \"UserGuid\" = ?, \"ExpressionGuid\" = ?, \"Value\" = ?, \"Count\" = ?, \"Timestamp\" = ?, \"LastUpdateCounter\" = ?+1";
            }
            else
            {
                throw new ApplicationException(
                    string.Format("Group {0} is not supported by {1}.", groupNumber.ToString(), this.GetType().Name));
            }

            return columns;
        }
        /// <summary>
        /// This method must be implemented so that it produces the where clause needed 
        /// to do the update.
        /// </summary>
        protected override string GetWhereClause()
        {
            string baseClause = base.GetWhereClause();
            // This is the optimistic concurrency check. The row is updated only if its counter
            // still equals the revision this DHO read. If another writer has advanced it, no row
            // matches and the update changes nothing.
            string whereClause = @"""GuidKey"" = ? AND ""LastUpdateCounter"" = ?";

            if ((baseClause == null) || (baseClause.Length == 0))
            {
                baseClause = whereClause;
            }
            else
            {
                // Both parts are parenthesised so that an OR inside the base clause cannot loosen
                // the key and counter test.
                baseClause = string.Format("({0}) AND ({1})", baseClause,
                                                            whereClause);
            }

            return baseClause;
        }

        #endregion Methods

        #region Queries
        #endregion Queries

        #region Properties

        /// <summary>
        /// This static property will return the singleton instance for an AdviceUserDataDLO.  If there
        /// is no instance yet, it makes one first.
        /// </summary>
        public static AdviceUserDataDLO Instance
        {
            get
            {
                // This is double-checked locking. The volatile field lets the unlocked first check
                // see a fully built instance, and the second check inside the lock stops two
                // threads from each creating one.
                if (s_DLO == null)
                {
                    lock (s_syncRoot)
                    {
                        if (s_DLO == null)
                        {
                            s_DLO = new AdviceUserDataDLO();
                        }
                    }
                }

                return s_DLO;
            }
        }

        #endregion Properties

        #region Member Variables

        // Holds the singleton instance
        static private volatile AdviceUserDataDLO s_DLO;

        // Just an object to synchronize the singelton instance creation
        static private object s_syncRoot = new Object();

        #endregion Member Variables

        #region AUDEX
        // Deletes all records belonging to the given user
        public void DeleteAll(Guid userGuid)
        {
            string filterText = null;
            List<IDbDataParameter> filterParams = new List<IDbDataParameter>();
            // The filter matches on the UserGuid column only, so every row for that user is
            // deleted whatever its rule or expression. A user with no rows deletes nothing.
            filterText = string.Format("{0} = ?", ColumnNameFromEnum(AdviceUserDataProperty.UserGuid));
            // The single ? in the filter is bound positionally to this parameter.
            filterParams.Add(CreateDbParameter(userGuid));
            DeleteAll(filterText, filterParams);
        }
        #endregion
    }
}
