using System;
using System.Data;
using System.Diagnostics;

using Sage.DALRONO.RALNONO.Framework.Common;
using Sage.DALRONO.RALNONO.Framework.DataAccess;
using Sage.DALRONO.RALNONO.Framework.DataTypes;
using Sage.Zenvato.Common;
using Sage.Zenvato.DataTypes;
using Sage.Zenvato.DataTypes.PropertyEnums;

namespace Sage.Zenvato.DataAccess
{
    /// <summary>
    /// Class to manage retrieving, creating, and updating most cost code data.
    /// </summary>
    public class CostCodeDLO : MaintenanceDLO
    {
        #region Static global variables

        // Used for synchronization when creating the singleton.
        private static object s_syncRoot = new object();

        #endregion Static global variables

        #region Private constant variables

        // The length of the ID must be less than or equal to the number of
        // bytes specified.
        private const uint LENGTH_COST_CODE_ID = 20;

        #endregion Private constant variables

        #region Private static variables

        // Singleton object instance.
        private static volatile CostCodeDLO s_DLO;

        #endregion Private static variables

        #region Private non-static variables

        #endregion Private non-static variables

        #region Private non-static properties

        #endregion Private non-static properties

        #region Private non-static functions

        #endregion Private non-static functions

        #region Protected non-static variables

        #endregion Protected non-static variables

        #region Protected non-static properties

        /// <summary>
        /// Returns the table name for this DLO.
        /// </summary>
        public override string TableName
        {
            get { return "CostCode"; }
        }

        /// <summary>
        /// Returns the column names used to report the revision number.
        /// </summary>
        public override string RevisionColumnNames
        {
            get { return "LastUpdateCounter"; }
        }

        /// <summary>
        /// Returns the column name for inactive flag.
        /// </summary>
        protected override string InactiveColumnName
        {
            get { return "CostIsInactive"; }
        }

        #endregion Protected non-static properties

        #region Protected non-static functions

        /// <summary>
        /// Returns a new instance of the DHO for this DLO.
        /// </summary>
        public override EntityDHO CreateDHO()
        {
            return new CostCodeDHO();
        }

        /// <summary>
        /// Returns the mapped column name given the specified property enum 
        /// id.
        /// </summary>
        /// <param name="value">Property enum value.</param>
        public override string ColumnNameFromEnum(Enum value)
        {
            // An unmapped enum value gives null rather than throwing, so callers must handle a
            // missing column.
            string columnName = null;

            switch ((CostCodeProperty) value)
            {
                case CostCodeProperty.CostType:
                    columnName = "CostType";
                    break;
                case CostCodeProperty.Description:
                    columnName = "CostDescription";
                    break;
                case CostCodeProperty.CostGuid:
                    columnName = "GUID";
                    break;
                case CostCodeProperty.ID:
                    columnName = "CostCodeID";
                    break;
                case CostCodeProperty.IsInactive:
                    columnName = "CostIsInactive";
                    break;
                case CostCodeProperty.RecordNumber:
                    columnName = "CostRecordNumber";
                    break;
                case CostCodeProperty.Revision:
                    columnName = "LastUpdateCounter";
                    break;
            }

            return columnName;
        }

        /// <summary>
        /// Returns the mapped column name given the passed in unmangled 
        /// property name, always English, not translated.
        /// </summary>
        /// <param name="propertyName">Name of the property.</param>
        public override string ColumnNameFromProperty(string propertyName)
        {
            // The property names are matched exactly and are case-sensitive. An unknown name gives
            // null.
            string columnName = null;

            switch (propertyName)
            {
                case "CostType":
                    columnName = "CostType";
                    break;
                case "Description":
                    columnName = "CostDescription";
                    break;
                case "Guid":
                    columnName = "GUID";
                    break;
                case "ID":
                    columnName = "CostCodeID";
                    break;
                case "IsInactive":
                    columnName = "CostIsInactive";
                    break;
                case "RecordNumber":
                    columnName = "CostRecordNumber";
                    break;
                case "Revision":
                    columnName = "LastUpdateCounter";
                    break;
            }

            return columnName;
        }

        /// <summary>
        /// Append a new value parameter, use the name as the parameter name, 
        /// and also add it to the command.
        /// </summary>
        /// <returns>New parameter.</returns>
        /// <param name="command">Command to add to.</param>
        /// <param name="parameterName">Procedure parameter name.</param>
        /// <param name="sortOrder">Sort column and direction.</param>
        /// <param name="dho">Data holder to get value from.</param>
        protected override IDbDataParameter AppendValueParameter(
            IDbCommand command, string parameterName,
            PropertySortOrder sortOrder, EntityDHO dho)
        {
            CostCodeDHO codeDHO = (CostCodeDHO) dho;
            IDbDataParameter parameter = command.CreateParameter();

            switch ((CostCodeProperty) sortOrder.Property)
            {
                case CostCodeProperty.CostType:
                    parameter.Value = codeDHO.CostType;
                    parameter.DbType = DbType.String;
                    parameter.Size = 30;
                    break;
                case CostCodeProperty.Description:
                    parameter.Value = codeDHO.Description;
                    parameter.DbType = DbType.String;
                    parameter.Size = 30;
                    break;
                case CostCodeProperty.CostGuid:
                    parameter.Value = codeDHO.Guid.ToByteArray();
                    parameter.DbType = DbType.Binary;
                    parameter.Size = 16;
                    break;
                case CostCodeProperty.ID:
                    parameter.Value = codeDHO.ID;
                    parameter.DbType = DbType.String;
                    // The parameter size follows the 20-character limit on IDs, so the ID check
                    // and the parameter stay in step.
                    parameter.Size = (int) LENGTH_COST_CODE_ID;
                    break;
                case CostCodeProperty.IsInactive:
                    parameter.Value = codeDHO.IsInactive;
                    parameter.DbType = DbType.Byte;
                    break;
                case CostCodeProperty.RecordNumber:
                    parameter.Value = codeDHO.RecordNumber;
                    parameter.DbType = DbType.Int32;
                    break;
                case CostCodeProperty.Revision:
                    parameter.Value = codeDHO.Revision;
                    parameter.DbType = DbType.UInt32;
                    break;
                default:
                    // Only the properties mapped above can be used as sort values. Any other
                    // property fails here instead of sending an empty parameter.
                    throw new InvalidCastException("Unknown property given.");
            }

            parameter.ParameterName = parameterName;
            command.Parameters.Add(parameter);

            return parameter;
        }

        /// <summary>
        /// Map an info key to key columns being queried.
        /// </summary>
        /// <returns>Array of columns being queried on.</returns>
        /// <param name="key">Info key with values.</param>
        protected override string[] LookupKeyColumnNames(KeyInfoBase key)
        {
            string[] columns = null;

            if (key is KeyInfo<bool, string>)
            {
                // The order is the inactive flag and then the ID. GetKeyFromReader reads column 0
                // as the flag and column 1 as the ID, and ValidateKeyLengths pairs each column
                // with the key value at the same index.
                columns = new string[] { InactiveColumnName,
                                         "CostCodeID" };
            }
            else if (key is KeyInfo<int>)
            {
                columns = new string[] { "CostRecordNumber" };
            }
            else if (key is KeyInfo<string>)
            {
                columns = new string[] { "CostCodeID" };
            }
            else if (key is KeyInfo<Guid>)
            {
                columns = new string[] { "GUID" };
            }
            else
            {
                // Only the four key shapes above are supported. Any other key is logged before the
                // exception is thrown.
                Log.Error(LogFile.LogCategory.SystemProgramming,
                          "Bad key type given for CostCode");
                throw new ArgumentException("Unknown key type", "key");
            }

            return columns;
        }

        /// <summary>Validate key values before use in querying the key.  This 
        ///          is done to assist in using the indexes properly.</summary>
        /// <returns>True if valid, false if invalid.</returns>
        /// <param name="key">Key to validate.</param>
        protected override bool ValidateKeyLengths(KeyInfoBase key)
        {
            bool valid = true;
            string[] columns = LookupKeyColumnNames(key);

            for (int i = 0; i < columns.Length; i++)
            {
                string column = columns[i];

                // Only the ID column has a length limit. A longer ID is rejected here before the
                // query runs, because it could never match a stored ID of at most 20 characters.
                if (column == "CostCodeID")
                {
                    valid = (key.KeyValue(i) as string).Length <=
                            LENGTH_COST_CODE_ID;
                }

                if (!valid)
                {
                    // The loop stops at the first column that is too long.
                    break;
                }
            }

            return valid;
        }

        /// <summary>
        /// Return the key value based on the type of key given.
        /// </summary>
        /// <returns>Key info with values.</returns>
        /// <param name="reader">Reader with values to grab.</param>
        /// <param name="keyInfoType">Type of key look for in reader.</param>
        protected override KeyInfoBase GetKeyFromReader(IDataRecord reader, KeyInfoBase keyInfoType)
        {
            KeyInfoBase key = null;

            if (keyInfoType is KeyInfo<bool, string>)
            {
                // For the combined key, the two values are read directly by position. Every other
                // key shape is left to the base class.
                bool isInactive = GetBooleanByte(reader, 0);
                string itemKey = GetString(reader, 1);

                key = new KeyInfo<bool, string>(isInactive, itemKey);
            }
            else
            {
                key = base.GetKeyFromReader(reader, keyInfoType);
            }

            return key;
        }

        /// <summary>
        /// Method to do post commands.
        /// </summary>
        /// <param name="operation">Type of database operation.</param>
        /// <param name="dho">Data Holder object for this operation.</param>
        /// <param name="groupNumber">Group number for update or zero for any other
        /// operation.</param>
        /// <param name="dbOperation">Database operation context.</param>
        /// <param name="command">SQL command to execute.</param>
        protected override void PostExecuteCommand(EntityDLO.DbOperationType operation,
                                                   EntityDHO dho, int groupNumber,
                                                   DbOperationContext dbOperation,
                                                   IDbCommand command)
        {
            // The base parameters are handled before the cost code identity is read back.
            base.PostExecuteCommand(operation, dho, groupNumber, dbOperation, command);

            // Check for an insert operation to add the new identity
            if (operation == EntityDLO.DbOperationType.Insert)
            {
                // Get the object as the specific type
                CostCodeDHO codeDHO = (CostCodeDHO) dho;

                // Check for an add and that its the first procedure.
                if (groupNumber == 0 && codeDHO.IsAdded)
                {
                    // Get the output parameter with the new record's identity
                    IDbDataParameter parameter = command.Parameters[0] as IDbDataParameter;

                    // Sanity check the cast, just in case.
                    if (parameter != null)
                    {
                        // Set the record number to the auto id.
                        codeDHO.RecordNumber = Convert.ToInt32(parameter.Value);
                    }
                }
            }
        }

        /// <summary>
        /// Method which will fill the specified DHO with data from the reader.
        /// We assume the reader has been advanced already, and it will NOT
        /// be advanced by any inherited loader.
        /// The current column number is needed to track when to start loading the
        /// current data set on a multitable query. For queries based on just one
        /// table, the current column number will be zero.
        /// We pass the buck all the way up the chain, and at the top of the chain,
        /// the DHO must be able to match a column name with a property. The column
        /// starts off with the column number passed in, and is incremented each time
        /// a new column in loaded.
        /// </summary>
        /// <param name="groupNumber">Property group number.</param>
        /// <param name="record">Data record to load values from.</param>
        /// <param name="baseDHO">DHO to load</param>
        /// <param name="currentColumn">Column to start off with.</param>
        protected override void FillDHOFromReader(int groupNumber, IDataRecord record,
                                                  EntityDHO baseDHO, ref int currentColumn)
        {
            // Load the inherited values first.
            base.FillDHOFromReader(groupNumber, record, baseDHO, ref currentColumn);

            // Load the DTO with the data from the Reader
            CostCodeDHO codeDHO = (CostCodeDHO) baseDHO;

            // Group number is zero.
            if (groupNumber == 0)
            {
                // Each read advances currentColumn by one, so these lines must follow the select
                // list order in SelectFieldsForGroup. Any column added there must be read here in
                // the same place.
                codeDHO.CostType = GetString(record, currentColumn++);
                codeDHO.Description = GetString(record, currentColumn++);
                codeDHO.Guid = GetGuid(record, currentColumn++);
                codeDHO.ID = GetString(record, currentColumn++);
                codeDHO.IsInactive = GetBooleanByte(record, currentColumn++);
                codeDHO.RecordNumber = GetInt32(record, currentColumn++);
                codeDHO.MyRevision.RevisionNumber = GetUInt32(record, currentColumn++);

                // This object was just retrieved from the database and will not
                // need to be updated unless one of the fields is changed.
                codeDHO.IsUnchanged = true;
            }
            else
            {
                // Only group 0 exists for cost codes. Any other group number is treated as a
                // programming error rather than being silently ignored.
                throw new ApplicationException(
                    String.Format("Group {0} is not supported by {1}.",
                                  groupNumber.ToString(), this.GetType().Name));
            }
        }

        /// <summary>
        /// Gets the select fields for a specific column name group.
        /// </summary>
        /// <param name="groupNumber">Property Group Number.</param>
        protected override string SelectFieldsForGroup(int groupNumber)
        {
            string fields = base.SelectFieldsForGroup(groupNumber);

            // Check for groups
            if (fields != null && fields.Length > 0)
            {
                // The separator is added only when the base supplied columns, so a single-table
                // select does not begin with a comma.
                fields += ", ";
            }

            if (groupNumber == 0)
            {
                // This column order must match the read order in FillDHOFromReader, because values
                // are read by position and not by name.
                fields +=
                    "\"CostType\", \"CostDescription\", \"GUID\", " +
                    "\"CostCodeID\", \"CostIsInactive\", \"CostRecordNumber\", " +
                    "\"LastUpdateCounter\"";
            }
            else
            {
                throw new ApplicationException(
                    String.Format("Group {0} is not supported by {1}.",
                                  groupNumber.ToString(), this.GetType().Name));
            }

            return fields;
        }

        /// <summary>
        /// Add the insert command parameters for the DHO.
        /// </summary>
        /// <param name="baseDHO">Data holder to save.</param>
        /// <param name="command">Database command to add parameters to.</param>
        /// <param name="dbOperation">Database operation context.</param>
        /// <param name="isReusingCmd">True if reusing the command else false.</param>
        protected override void AddInsertCommandParametersForDHO(EntityDHO baseDHO,
                                                                 IDbCommand command,
                                                                 DbOperationContext dbOperation,
                                                                 bool isReusingCmd)
        {
            base.AddInsertCommandParametersForDHO(baseDHO, command, dbOperation,
                                                  isReusingCmd);

            IDbDataParameter parameter;
            // PostExecuteCommand reads the new record number from parameter index 0, so the record
            // number output must stay the first parameter this command holds.
            CostCodeDHO codeDHO = (CostCodeDHO) baseDHO;

            // Create output parameters to save this info while retaining the C++
            // macro column name calls.
            parameter =
                AddParameter(command, isReusingCmd, ":" + "CostRecordNumber",
                             DbType.UInt32, 0);
            // The value 0 is only a placeholder. The database supplies the new record number
            // through this output after the insert.
            parameter.Direction = ParameterDirection.Output;

            parameter =
                AddParameter(command, isReusingCmd, ":" + "CostCodeID",
                             DbType.String, codeDHO.ID);

            parameter =
                AddParameter(command, isReusingCmd, ":" + "CostDescription",
                             DbType.String, codeDHO.Description);

            parameter =
                AddParameter(command, isReusingCmd, ":" + "CostType",
                             DbType.String, codeDHO.CostType);

            parameter =
                AddParameter(command, isReusingCmd, ":" + "CostIsInactive",
                             DbType.Byte, codeDHO.IsInactive);

            parameter = AddGuidParameter(command, isReusingCmd, ":GUID",
                                         codeDHO.Guid);

            // An inserted row starts one revision past the holder's revision, so a new holder at
            // revision 0 is stored with LastUpdateCounter 1. The update command later sends the
            // revision it read back and relies on the "?+1" in the SET list to advance it again.
            parameter =
                AddParameter(command, isReusingCmd, ":" + "LastUpdateCounter",
                             DbType.UInt32, codeDHO.MyRevision.RevisionNumber + 1u);
        }

        /// <summary>
        /// Add the update command parameters for the DHO and group.
        /// </summary>
        /// <param name="groupNumber">Property group number.</param>
        /// <param name="baseDHO">Data holder to save.</param>
        /// <param name="command">Database command to add parameters to.</param>
        /// <param name="dbOperation">Database operation context.</param>
        /// <param name="isReusingCmd">True if reusing the command else false.</param>
        protected override void AddUpdateCommandParametersForDHO(int groupNumber, EntityDHO baseDHO,
                                                                 IDbCommand command,
                                                                 DbOperationContext dbOperation,
                                                                 bool isReusingCmd)
        {
            base.AddUpdateCommandParametersForDHO(groupNumber, baseDHO, command, dbOperation,
                                                  isReusingCmd);

            IDbDataParameter parameter;
            CostCodeDHO codeDHO = (CostCodeDHO) baseDHO;

            // Filter groups so that only the needed (changed) columns are updated.
            if (groupNumber == 0)
            {
                parameter =
                    AddParameter(command, isReusingCmd, ":" + "CostCodeID", DbType.String,
                                 codeDHO.ID);

                parameter =
                    AddParameter(command, isReusingCmd, ":" + "CostDescription",
                                 DbType.String, codeDHO.Description);

            parameter =
                AddParameter(command, isReusingCmd, ":" + "CostType",
                             DbType.String, codeDHO.CostType);

                parameter =
                    AddParameter(command, isReusingCmd, ":" + "CostIsInactive",
                                 DbType.Byte, codeDHO.IsInactive);

                parameter = AddGuidParameter(command, isReusingCmd, ":GUID",
                                             codeDHO.Guid);

                // The unchanged revision is sent here. The database adds one through the SET
                // clause, and the where clause requires the stored counter to still equal this
                // value.
                parameter =
                    AddParameter(command, isReusingCmd, ":" + "LastUpdateCounter",
                                 DbType.UInt32, codeDHO.MyRevision.RevisionNumber);
            }
            else
            {
                throw new ApplicationException(
                    String.Format("Group {0} is not supported by {1}.",
                                  groupNumber.ToString(), this.GetType().Name));
            }
        }

        /// <summary>
        /// Add the update where parameters for the DHO and group.
        /// </summary>
        /// <param name="groupNumber">Property group number.</param>
        /// <param name="baseDHO">Data holder to save.</param>
        /// <param name="command">Database command to add parameters to.</param>
        /// <param name="dbOperation">Database operation context.</param>
        /// <param name="isReusingCmd">True if reusing the command else false.</param>
        protected override void AddUpdateWhereParametersForDHO(int groupNumber,
                                                               EntityDHO baseDHO, IDbCommand command,
                                                               DbOperationContext dbOperation,
                                                               bool isReusingCmd)
        {
            base.AddUpdateWhereParametersForDHO(groupNumber, baseDHO, command, dbOperation,
                                                isReusingCmd);

            IDbDataParameter parameter;
            CostCodeDHO codeDHO = (CostCodeDHO) baseDHO;

            // The where parameters are added in the same order as the placeholders in
            // GetWhereClause: GUID first, then the revision.
            parameter = AddGuidParameter(command, isReusingCmd, ":WhGUID",
                                         codeDHO.Guid);

            // Figure out what revision to send for compare in the where.
            // This is either the original (ie. always check that no one else has
            // changed the parent record) or the next one if there are updates
            // in the same transaction.
            uint origRevision = codeDHO.MyRevision.RevisionNumber;
            // A later group in the same save runs after group 0 has already raised the stored
            // counter. Its where clause must therefore expect the next revision, for example 6
            // rather than 5. Otherwise it would match no row.
            if (groupNumber > 0)
            {
                // Group greater than zero changing after a previous RowVersion change
                origRevision++;
            }

            AddParameter(command, isReusingCmd, ":WhLastUpdateCounter",
                         DbType.UInt32, origRevision);
        }

        /// <summary>
        /// Get the columns that are part of the update statement,
        /// for the passed in group.
        /// </summary>
        /// <returns>Column names.</returns>
        /// <param name="groupNumber">Group Number</param>
        protected override string GetUpdateColumnsForGroup(int groupNumber)
        {
            string columns = base.GetUpdateColumnsForGroup(groupNumber);

            if (columns != null && columns.Length > 0)
            {
                // The separator is added only when the base already listed SET columns.
                columns += ", ";
            }

            if (groupNumber == 0)
            {
                // The placeholders are positional, so this column order must match the order in
                // which AddUpdateCommandParametersForDHO adds its parameters: ID, description,
                // type, inactive, GUID, then revision. The last one writes the sent revision plus
                // one, so a row read at revision 5 is saved as 6.
                columns +=
                    "\"CostCodeID\" = ?, \"CostDescription\" = ?, \"CostType\" = ?, " +
                    "\"CostIsInactive\" = ?, \"GUID\" = ?, " +
                    "\"LastUpdateCounter\" = ?+1";
            }
            else
            {
                throw new ApplicationException(
                    String.Format("Group {0} is not supported by {1}.",
                                  groupNumber.ToString(), this.GetType().Name));
            }

            return columns;
        }

        /// <summary>
        /// Gets the where clause for this DLO.
        /// For an update, we want to check for the original GUID and revision.
        /// </summary>
        protected override string GetWhereClause()
        {
            string baseWhere = base.GetWhereClause();
            // A row is updated only if both its GUID and its revision still match. If another edit
            // raised the counter in the meantime, the update affects no row, and that is how a
            // concurrent change is detected.
            string ourWhere = "\"GUID\" = ? AND \"LastUpdateCounter\" = ?";

            if (baseWhere == null || baseWhere.Length == 0)
            {
                baseWhere = ourWhere;
            }
            else
            {
                // When the base adds its own condition, both are kept with parentheses, for
                // example "(X) AND (\"GUID\" = ? AND \"LastUpdateCounter\" = ?)". The base
                // placeholders then come before these.
                baseWhere = String.Format("({0}) AND ({1})", baseWhere,
                                           ourWhere);
            }

            return baseWhere;
        }

        #endregion Protected non-static functions

        #region Public non-static functions

        #endregion Public non-static functions

        #region Public non-static properties

        /// <summary>
        /// Property used to get the one singleton instance for this class.
        /// </summary>
        public static CostCodeDLO Instance
        {
            get
            {
                // This is double-checked locking. The volatile field makes the outer null test see
                // a fully built instance, and the lock ensures only one instance is ever created.
                if (s_DLO == null)
                {
                    lock (s_syncRoot)
                    {
                        if (s_DLO == null)
                        {
                            s_DLO = new CostCodeDLO();
                        }
                    }
                }

                return s_DLO;
            }
        }

        #endregion Public non-static properties

        #region Public non-static functions

        #endregion Public non-static functions

        #region Private Methods

        #endregion Private Methods

        #region Protected Methods

        #endregion Protected Methods

        #region Constructors

        /// <summary>
        /// The constructor is protected so that outside code goes through Instance, while derived
        /// classes can still construct.
        /// </summary>
        protected CostCodeDLO()
        { }

        #endregion
    }

    /// <summary>
    /// Data Holder class used to hold the data read from a Phased.
    /// All properties are stored in this class in their appropriate
    /// type (IE: dates come out of file with default type, so they will be
    /// converted here into DateTime objects).
    /// </summary>
    [Serializable]
    public class PhaseDHO : MaintenanceDHO
    {
        #region Public Methods

        /// <summary>
        /// Returns the group number for the named property. Returns
        /// -1 if the property name is not found.
        /// </summary>
        public override int GetGroupNumber(string propertyName)
        {
            switch (propertyName)
            {
                case "Revision":
                case "CostType":
                case "Description":
                case "Guid":
                case "ID":
                case "IsInactive":
                case "RecordNumber":
                case "HasCostCodes":
                    // Every listed property belongs to group 0, so loading that group makes all of
                    // them available. A name not listed returns -1.
                    return 0; // All in group 0
                default:
                    return -1;

            } // switch (GetGroupNumber)
        }

        /// <summary>
        /// We override this so that we can check the revision/HasCostCodes group,
        /// which is optional.
        /// </summary>
        public override bool IsPropertyLoaded(string propertyName)
        {
            // Get the group number.
            int groupNumber = GetGroupNumber(propertyName);

            // Revision/ HasCostCodes group
            if (groupNumber >= 0)
            {
                // For any property in group 0, whether it is loaded depends on that group having
                // been loaded. Only unlisted names fall back to the base check.
                return HasGroupBeenLoaded(groupNumber);
            }

            // Default is use the base class only
            return base.IsPropertyLoaded(propertyName);
        }

        /// <summary>
        /// Returns a copy of this data holder.
        /// </summary>
        override public object Clone()
        {
            // This adds no copying of its own. Whatever the base Clone copies is what the new
            // phase gets.
            PhaseDHO newPhase = (PhaseDHO) base.Clone();
            return (newPhase);
        }

        #endregion Public Methods

        #region Private non-static variables

        private Guid m_guid;
        private bool m_hasCostCodes;
        private bool m_isInactive;
        private int m_recordNumber;
        /// <summary>
        /// The string fields start empty rather than null, so a new holder can be read and saved
        /// without a null check.
        /// </summary>
        private string m_costType = String.Empty;
        private string m_description = String.Empty;
        private string m_id = String.Empty;

        #endregion Private non-static variables

        #region Public non-static properties

        /// <summary>
        /// Returns the key value for the item, the item ID.
        /// For this object, this is the row ID that defines the row
        /// uniquely.
        /// </summary>
        public override KeyInfoBase Key
        {
            // The key is built from Guid, so reading it on a holder with no GUID yet assigns a new
            // one as a side effect.
            get { return new KeyInfo<Guid>(Guid); }
        }

        /// <summary>
        /// Gets and sets the cost type.
        /// </summary>
        public string CostType
        {
            [DebuggerStepThrough]
            get { return m_costType; }
            [DebuggerStepThrough]
            set { m_costType = value; }
        }

        /// <summary>
        /// Gets and sets the description.
        /// </summary>
        public string Description
        {
            [DebuggerStepThrough]
            get { return m_description; }
            [DebuggerStepThrough]
            set { m_description = value; }
        }

        /// <summary>
        /// Gets and sets the Guid.
        /// </summary>
        public override Guid Guid
        {
            get
            {
                // C++ doesn't store a null guid at any time,
                // so the C# one shouldn't either.
                if (m_guid == System.Guid.Empty)
                {
                    // An empty GUID is never handed out. The first read creates one and stores it,
                    // and later reads return that same value until it is set again.
                    m_guid = System.Guid.NewGuid();
                }
                return m_guid;
            }
            [DebuggerStepThrough]
            set { m_guid = value; }
        }

        /// <summary>
        /// Gets and sets hasCostCodes.
        /// </summary>
        public bool HasCostCodes
        {
            [DebuggerStepThrough]
            get { return m_hasCostCodes; }
            [DebuggerStepThrough]
            set { m_hasCostCodes = value; }
        }

        /// <summary>
        /// Gets and sets the ID.
        /// </summary>
        public override string ID
        {
            [DebuggerStepThrough]
            get { return m_id; }
            [DebuggerStepThrough]
            set { m_id = value; }
        }

        /// <summary>
        /// Gets and sets the is inactive flag.
        /// </summary>
        public bool IsInactive
        {
            [DebuggerStepThrough]
            get { return m_isInactive; }
            [DebuggerStepThrough]
            set { m_isInactive = value; }
        }

        /// <summary>
        /// Gets and sets the record number.
        /// </summary>
        public int RecordNumber
        {
            [DebuggerStepThrough]
            get { return m_recordNumber; }
            [DebuggerStepThrough]
            set { m_recordNumber = value; }
        }

        #endregion Public non-static properties

        #region Constructors

        /// <summary>
        /// Constructor
        /// </summary>
        public PhaseDHO()
        { }

        #endregion
    }
}
