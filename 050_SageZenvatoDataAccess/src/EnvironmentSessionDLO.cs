using PropertyEnums = Sage.Zenvato.DataTypes.PropertyEnums;
namespace Sage.Zenvato.DataAccess
{
    using System;
    using System.Data;
    using System.Data.Common;
    using System.Linq;
    using Sage.Zenvato.Common;
    using Sage.Zenvato.Common.Win32;
    using Sage.Zenvato.DataTypes;
    using Sage.DALRONO.RALNONO.Framework.Common; 
    using Sage.DALRONO.RALNONO.Framework.DataAccess;
    using Sage.DALRONO.RALNONO.Framework.DataTypes;

    using SBDDAL = Sage.DALRONO.RALNONO.Framework.DataAccess;

    /// <summary>
    /// Data Link Object for the EnvironmentSession Entity
    /// </summary>
    public class EnvironmentSessionDLO : ZenvatoDLO
    {
        #region SQL
        /// <summary>
        /// Matches sessions for this workstation and user whose heartbeat is older than 65 seconds
        /// or never set, so a live session is not handed out twice. Placeholders are positional:
        /// workstation first, then user name.
        /// </summary>
        private const string FIND_OLD_SESSIONS = "SELECT {0} FROM {1} WHERE workstation = ? AND Username = ? AND ((TIMESTAMPDIFF( SQL_TSI_SECOND, {2}, NOW() ) > 65) OR ({2} IS NULL)) ";
        /// <summary>
        /// Resets the heartbeat column of one record, identified by record number, to the zero
        /// timestamp constant.
        /// </summary>
        private static string CLEAR_SESSION_TIMESTAMP = "UPDATE {0} SET {1} = " + DbDefaults.ZERO_TIMESTAMP + " WHERE {2} = {3}";
        private const string REMOVE_SESSION_RECORD = "DELETE FROM {0} WHERE {1} = {2}";

        /// <summary>
        /// Counts workstations, not rows. Several users logged in from one machine under the same
        /// environment session count once.
        /// </summary>
        private const string GET_SESSION_COUNT_API = "SELECT COUNT(DISTINCT WORKSTATION) FROM {0} WHERE ";
        private const string NOT_IN_SPECIFIC_WORKSTATION = "Workstation NOT IN (?)";

        private const string ENVSESS_HEARTBEAT_COL = "\"Timestamp\"";
        internal const string ENVSESS_TABLE_NAME = "\"EnvironmentSession\"";
        
        // NOTE: Heartbeat uses 60s + 5s cushion = 65s!!!
        private const string ACTIVE_HEARTBEAT = " TIMESTAMPDIFF( SQL_TSI_SECOND, {0}, NOW() ) <= 65";

        private const string FOR_SPECIFIC_USER = " Username = ?";
        private const string FOR_SPECIFIC_PRODUCTTYPECODE = " ProductTypeCode = ?";
        private const string FOR_SPECIFIC_USETYPE = " UseType = ?";

        /// <summary>
        /// Must match the Username column width used for the parameter size below.
        /// </summary>
        private const uint LENGTH_USERNAME = 38u;
        #endregion

        #region Constructors
        /// <summary>
        /// Locked down for Singleton
        /// </summary>
        protected EnvironmentSessionDLO()
        {
        }
        #endregion

        #region Data Access Methods
        /// <summary>
        /// Find an old session record for this workstation and user - we will try to re-use the same session record the next login.
        /// </summary>
        /// <param name="workstationName">Workstation Name</param>
        /// <param name="userName">Username of the user</param>
        /// <param name="recordNumber">return record number attribute</param>
        /// <param name="dbOperation">DB Operation to use</param>
        /// <returns>Returns True if found, False otherwise</returns>
        public bool FindOldSession(string workstationName, string userName, out int recordNumber, DbOperationContext dbOperation)
        {
            // Stays -1 when no stale session is found, and the method then returns false.
            recordNumber =-1;
            bool bFoundSession = false;

            string sql = String.Format(FIND_OLD_SESSIONS, ColumnNameFromEnum(PropertyEnums.EnvironmentSessionProperty.RecordNumber),
                                                                            TableName,
                                                                            ColumnNameFromEnum(PropertyEnums.EnvironmentSessionProperty.Timestamp));


            using (IDbCommand cmd = dbOperation.CreateCommand())
            {
                cmd.CommandText = sql;
                cmd.CommandType = CommandType.Text;
                // The parameter names are only labels. Values bind to the ? marks by position, so
                // this order must follow the SQL text.
                cmd.AddParameter(":Workstation", DbType.String, workstationName);
                cmd.AddParameter(":Username", DbType.String, userName);
                // reading one value ONLY
                using (IDataReader dr = cmd.ExecuteReader(CommandBehavior.SingleRow))
                {
                    if (dr.Read())
                    {
                        recordNumber = dr.GetInt32(0);
                        bFoundSession = true;
                    }

                    dr.Close();
                }
            }

            return bFoundSession;
        }

        /// <summary>
        /// Release an actual EnvironmentSession Record by deleting it.
        /// </summary>
        /// <param name="dho">DHO to release - corresponds to a row in the table</param>
        /// <param name="dbOperation">DB Operation</param>
        public void Release(EnvironmentSessionDHO dho, DbOperationContext dbOperation)
        {
            // The record number is formatted straight into the SQL. It comes from the DHO and is
            // numeric, so no quoting is needed.
            string sql = String.Format(REMOVE_SESSION_RECORD, TableName, ColumnNameFromEnum(PropertyEnums.EnvironmentSessionProperty.RecordNumber), dho.RecordNumber);
            using (IDbCommand cmd = dbOperation.CreateCommand())
            {
                cmd.CommandText = sql;
                cmd.CommandType = CommandType.Text;
                cmd.ExecuteNonQuery(); // ignore returned rows.
            }
        }


        /// <summary>
        /// Update the timestamp in an EnvironmentSession Record to zero 
        /// </summary>
        /// <param name="sessionDHO">The EnvironmentSession DHO to update</param>
        /// <param name="dbOperation">DB Operation</param>
        public void ClearTimestamp(EnvironmentSessionDHO sessionDHO, DbOperationContext dbOperation)
        {
            // A null DHO is ignored, and no statement is run.
            if (sessionDHO != null)
            {
                // A record with a cleared heartbeat falls outside the 65-second active window, so
                // it stops counting as an active session.
                string sql = string.Format(
                    CLEAR_SESSION_TIMESTAMP, TableName,
                    ColumnNameFromEnum(PropertyEnums.EnvironmentSessionProperty.Timestamp),
                    ColumnNameFromEnum(PropertyEnums.EnvironmentSessionProperty.RecordNumber),
                        sessionDHO.RecordNumber);

                IDbCommand cmd = dbOperation.CreateCommand();
                cmd.CommandType = CommandType.Text;
                cmd.CommandText = sql;
                cmd.ExecuteNonQuery();
            }
        }



        /// <summary>
        /// Are there any Zenvato API sessions left? This is used in full*TE only.
        /// </summary>
        /// <param name="allowedUsers">Number of users allowed within our environment session.</param>
        /// <param name="useType">The use type of the connection/session </param>
        /// <param name="dbOperation">The operation context</param>
        /// <returns>true if a connection should be allowed, false if not</returns>
        public bool IsAPISessionAvailableEnv(int allowedUsers, LicenseUseType useType, DbOperationContext dbOperation)
        {
            bool available = false;
            string sql = string.Empty;

            // This is a count of the number of workstations that might have active sessions.
            // THIS DOES NOT INCLUDE THE CURRENT WORKSTATION -- or those without current heartbeats.

            // full*TE uses one and only one API session per workstation, how many to filter that count.
            // we use DISTINCT on the workstation name to eliminate new user login attempts from a machine with
            // with an active user - and using the same environment session.
            sql += String.Format(GET_SESSION_COUNT_API, ENVSESS_TABLE_NAME);
            // The table and heartbeat column are quoted identifiers because "Timestamp" is also an
            // SQL keyword.
            sql += String.Format(ACTIVE_HEARTBEAT, ENVSESS_HEARTBEAT_COL);
            sql += " AND " + FOR_SPECIFIC_PRODUCTTYPECODE;
            sql += " AND " + NOT_IN_SPECIFIC_WORKSTATION;
            sql += " AND " + FOR_SPECIFIC_USETYPE;

            using (IDbCommand cmd = dbOperation.CreateCommand())
            {
                cmd.CommandType = CommandType.Text;
                cmd.CommandText = sql;

                // Add the parameters
                cmd.AddParameter(":ProductTypeCode", DbType.UInt16, (UInt16)FlavorManager.GetProductType());
                // Only this one workstation name is excluded, even though the clause is written as
                // NOT IN.
                cmd.AddParameter(":Workstation", DbType.String, Sage.DALRONO.RALNONO.Framework.Common.Win32.SessionWorkstationName);
                cmd.AddParameter(":UseType", DbType.UInt16, (UInt16)useType);

                // Given the result
                available = (Convert.ToInt32(cmd.ExecuteScalar()) < allowedUsers);
            }

            return available;
        }

        /// <summary>
        /// Fills a Database parameter with the values of a DHO.
        /// </summary>
        /// <param name="groupNumber">The group to layer in the SQL</param>
        /// <param name="baseDHO">The Data Holder who's values will get filled in</param>
        /// <param name="dbCommand">The command to update</param>
        /// <param name="dbOperation">The Database context to use</param>
        /// <param name="isReusingCmd">tell everyone that we don't need to safe CreateParameter since we already did this before</param>
        /// <exception cref="ApplicationException">If the PropertyType isn't recognized as a valid type.</exception>
        protected override void AddUpdateCommandParametersForDHO(int groupNumber, EntityDHO baseDHO, IDbCommand command, DbOperationContext dbOperation, bool isReusingCmd)
        {
            base.AddUpdateCommandParametersForDHO(groupNumber, baseDHO, command, dbOperation, isReusingCmd);
            IDbDataParameter param;

            EnvironmentSessionDHO dho = (EnvironmentSessionDHO)baseDHO;
            // Only group 0 exists. Any other group number throws.
            if (groupNumber == 0)
            {
                param = command.AddParameter(isReusingCmd, ":Username", DbType.String, dho.Username);
                param = command.AddParameter(isReusingCmd, ":Workstation", DbType.String, dho.Workstation);
                param = command.AddParameter(isReusingCmd, ":UseType", DbType.UInt16, dho.UseType);
                param = command.AddParameter(isReusingCmd, ":ProductTypeCode", DbType.UInt16, dho.ProductTypeCode);
            }
            else
            {
                throw new ApplicationException(String.Format("Group {0} is not supported by {1}.", groupNumber.ToString(), this.GetType().Name));
            }
        }

        /// <summary>
        /// Returns a columns to update for the group combined in a comma separated list ( ie col1, col2, col3, col4 )
        /// </summary>
        /// <param name="groupNumber">Group number</param>
        /// <returns>The columns that this DLO is interested in, separated by commas</returns>
        protected override string GetUpdateColumnsForGroup(int groupNumber)
        {
            // The base columns come first, so their parameters must have been added before these.
            string columns = base.GetUpdateColumnsForGroup(groupNumber);
            if (columns != null && columns.Length != 0)
            {
                columns += ", ";
            }

            if (groupNumber == 0)
            {
                columns += "\"Username\" = ?, "
                        + "\"Workstation\" = ?, "
                        + "\"UseType\" = ?, "
                        + "\"Timestamp\" = NOW(), "
                        + "\"ProductTypeCode\" = ?";
            }
            else
            {
                throw new ApplicationException(String.Format("Group {0} is not supported by {1}.", groupNumber.ToString(), this.GetType().Name));
            }

            return columns;
        }
        #endregion

        #region Abstract Method Implementations
        /// <summary>
        /// Gets the table in the database to use.
        /// </summary>
        public override string TableName
        {
            get
            {
                return "EnvironmentSession";
            }
        }

        /// <summary>
        /// Gets the columns in the table that are used for the primary key. A comma separated list of column names
        /// should be used.
        /// </summary>
        public override string PrimaryKeyColumnNames
        {
            get
            {
                return "RecordNumber";
            }
        }

        private static volatile EnvironmentSessionDLO s_DLO;
        private static object s_syncRoot = new object();

        /// <summary>
        /// Singleton Accessor
        /// </summary>
        public static EnvironmentSessionDLO Instance
        {
            get
            {
                if (s_DLO == null)
                {
                    lock (s_syncRoot)
                    {
                        //double test to ensure thread safety
                        if (s_DLO == null)
                        {
                            s_DLO = new EnvironmentSessionDLO();
                        }
                    }
                }

                return s_DLO;
            }
        }

        /// <summary>
        /// Gets the database operation for a business object to use.
        /// </summary>
        /// <returns>A Database operation to use</returns>
        public override DbOperationContext GetDbOperationContext(bool openConnection)
        {
            // Session records always live in the shared global database, whatever company is open.
            return SBDDAL.DbManager.Instance.GetOperationContext(openConnection, "GLOBAL") ;
        }


        /// <summary>
        /// Creates a dho of the proper type for a group number.
        /// </summary>
        /// <returns>The dho to retrieve results into.</returns>
        /// <exception cref="ApplicationException">If an invalid group number is specified.</exception>
        public override EntityDHO CreateDHO()
        {
            return new EnvironmentSessionDHO() ;
        }

        /// <summary>
        /// Gets the key from the current row in a datareader using the set key columns (from CreateDHOForPKColumns)
        /// </summary>
        /// <param name="reader">A data reader that is nicely positioned on a row.</param>
        /// <returns>returns key that matches the hierarchy of PKs</returns>
        /// <exception cref="InvalidCastException">If the datareader does not have all the necessary key properties.</exception>
        /// <remarks>If you've got a composed key (containing two, three, or four columns), this would, for example, 
        /// return a Tuple&lt;typeofcol1,typeofcol2,typeofcol3,typeofcol4 >( myreader.GetValue(0), myreader.GetValue(1),
        /// myreader.GetValue(2), myreader.GetValue(3) ) with the appropriate type conversion
        /// </remarks>
        public override KeyInfoBase GetKeyFromReader(IDataRecord reader)
        {
            // Assumes the record number is the first column of the row.
            Int32 recordNumber = EntityDLO.GetInt32(reader, 0);
            return new Sage.DALRONO.RALNONO.Framework.DataTypes.KeyInfo<Int32>(recordNumber);
        }

        /// <summary>
        /// Determines the column name for the given enum. Used in Query sort/search operations.
        /// </summary>
        /// <param name="value">The name in question</param>
        /// <returns>column name - a valid identifier for DbManager.FormatIdentifier</returns>
        /// <remarks>Please see QueryDataFlexGate for examples.</remarks>
        public override string ColumnNameFromEnum(Enum value)
        {
            // Returns null for a property not listed here.
            string str = null;
            switch ((PropertyEnums.EnvironmentSessionProperty)value)
            {
            case PropertyEnums.EnvironmentSessionProperty.RecordNumber:
                str = "RecordNumber";
                break;
            case PropertyEnums.EnvironmentSessionProperty.Username:
                str = "Username";
                break;
            case PropertyEnums.EnvironmentSessionProperty.Workstation:
                str = "Workstation";
                break;
            case PropertyEnums.EnvironmentSessionProperty.UseType:
                str = "UseType";
                break;
            case PropertyEnums.EnvironmentSessionProperty.Timestamp:
                str = "Timestamp";
                break;                
            case PropertyEnums.EnvironmentSessionProperty.ProductTypeCode:
                str = "ProductTypeCode";
                break;
            }
            return str;
        }

        /// <summary>
        /// Determines the column name for the given property name. Used in Query sort/search operations.
        /// </summary>
        /// <param name="propertyName">The name of the property as found in the DHO</param>
        /// <returns>column name - a valid identifier for DbManager.FormatIdentifier</returns>
        /// <remarks>Please see QueryDataFlexGate for examples.</remarks>
        public override string ColumnNameFromProperty(string propertyName)
        {
            string str = null;
            switch (propertyName)
            {
            case "RecordNumber":
                str = "RecordNumber";
                break;
            case "Username":
                str = "Username";
                break;
            case "Workstation":
                str = "Workstation";
                break;
            case "UseType":
                str = "UseType";
                break;
            case "Timestamp":
                str = "Timestamp";
                break;
            case "ProductTypeCode":
                str = "ProductTypeCode";
                break;
            }
            return str;
        }

        /// <summary>
        /// Extends the add value parameter function of the Sage.SBD.ACS.Framework.DataAccess.EntityDLO Data Link Object to
        /// add a base struct value, in this case translate the enum to a value.
        /// </summary>
        /// <param name="command">The command - should be part of a IDbOperation instance</param>
        /// <param name="parameterName">The parameterName to insert</param>
        /// <param name="sortOrder">PropertyEnums of what value we're inserting</param>
        /// <param name="dho">Data Holder containing what you need</param>
        /// <returns>The parameter</returns>
        /// <exception cref="InvalidCastException">If an unknown PropertyEnum is given as the sortorder.</exception>
        protected override IDbDataParameter AppendValueParameter(IDbCommand command, String parameterName, Sage.DALRONO.RALNONO.Framework.Common.PropertySortOrder sortOrder, EntityDHO dho)
        {
            EnvironmentSessionDHO environmentSessionDHO = (EnvironmentSessionDHO)dho;
            IDbDataParameter parameter = command.CreateParameter() ;
            switch ((PropertyEnums.EnvironmentSessionProperty)sortOrder.Property)
            {
            case PropertyEnums.EnvironmentSessionProperty.RecordNumber:
                parameter.Value = environmentSessionDHO.RecordNumber;
                parameter.DbType = DbType.Int32;
                break;
            case PropertyEnums.EnvironmentSessionProperty.Username:
                parameter.Value = environmentSessionDHO.Username;
                parameter.DbType = DbType.String;
                // 38 is the Username column width and matches LENGTH_USERNAME.
                parameter.Size = 38;
                break;
            case PropertyEnums.EnvironmentSessionProperty.Workstation:
                parameter.Value = environmentSessionDHO.Workstation;
                parameter.DbType = DbType.String;
                // 26 is the Workstation column width. Longer names are not checked against it
                // here.
                parameter.Size = 26;
                break;
            case PropertyEnums.EnvironmentSessionProperty.UseType:
                parameter.Value = environmentSessionDHO.UseType;
                parameter.DbType = DbType.UInt16;
                break;
            case PropertyEnums.EnvironmentSessionProperty.Timestamp:
                parameter.Value = environmentSessionDHO.Timestamp;
                parameter.DbType = DbType.DateTime;
                break;
            case PropertyEnums.EnvironmentSessionProperty.ProductTypeCode:
                parameter.Value = environmentSessionDHO.ProductTypeCode;
                parameter.DbType = DbType.UInt16;
                break;
            // Any property outside the session enum throws instead of binding an untyped
            // parameter.
            default:
                throw new InvalidCastException("Unknown property given.");
            }
            parameter.ParameterName = parameterName;
            command.Parameters.Add(parameter);
            return parameter;
        }

        /// <summary>
        /// Gets the key columns to use for a lookup from a given key. This should return all the possible columns required 
        /// or a combination of columns since a lookup uses an <code>or</code> where instead of an <code>and</code> where
        /// clause.
        /// </summary>
        /// <param name="key">A sample key to look at to determine which columns should be used for a lookup.</param>
        /// <returns>An array of columns to filter on during a Where clause.</returns>
        protected override string[] LookupKeyColumnNames(KeyInfoBase key)
        {
            string[] keyColumnNames = null ;
            // Two key shapes are supported: user name plus product type code, or record number
            // alone. Any other key is logged and rejected.
            if (key is KeyInfo<String, UInt16>)
            {
                keyColumnNames = new string[] { "Username", "ProductTypeCode" };
            }
            else if (key is KeyInfo<Int32>)
            {
                keyColumnNames = new string[] { "RecordNumber" };
            }
            else 
            {
                Log.Error(LogFile.LogCategory.Data, "Bad key type given for EnvironmentSession");
                throw new ArgumentException("Unknown key type", "key");
            }
            return keyColumnNames ;
        }

        /// <summary>
        /// Validates that the lengths of the key values passed are valid for their mapped columns.
        /// </summary>
        /// <param name="key">The key holding the values of the lengths to validate.</param>
        /// <returns>True if the lenghts of the key pass the length of the column name it is mapped to, false otherwise.</returns>
        protected override bool ValidateKeyLengths(KeyInfoBase key)
        {
            bool isValidLengths = true ;
            string[] columns = this.LookupKeyColumnNames(key) ;
            // Only Username has a length limit. Other key columns always pass.
            for (int x = 0; x < columns.Length; x++)
            {
                string column = columns[x] ;
                switch (column)
                {
                case "Username":
                    // The length is compared with LENGTH_USERNAME, 38 characters. A null user name
                    // in the key throws here.
                    isValidLengths = ((key.KeyValue(x) as string).Length <= LENGTH_USERNAME);
                    break;
                }
                if (!isValidLengths)
                {
                    break;
                }
            }
            return isValidLengths ;
        }
        /// <summary>
        /// Gets the key from the current row in a datareader using the set key columns (from CreateDHOForPKColumns)
        /// </summary>
        /// <param name="reader">A data reader that is nicely positioned on a row.</param>
        /// <param name="keyInfoType">a sample key so that the return result matches the structure of this Key</param>
        /// <returns>returns key that matches the hierarchy of PK structure you pass in</returns>
        protected override KeyInfoBase GetKeyFromReader(IDataRecord reader, KeyInfoBase keyInfoType)
        {
            KeyInfoBase keyInfo = null ;
            // Reads the user name and product type from columns 0 and 1, in the same order as
            // LookupKeyColumnNames.
            if (keyInfoType is KeyInfo<String, UInt16>)
            {
                String userName = EntityDLO.GetString(reader, 0);
                UInt16 productTypeCode = EntityDLO.GetUInt16(reader, 1);
                keyInfo = new KeyInfo<String, UInt16>(userName, productTypeCode);
            }
            else
            {
                keyInfo = base.GetKeyFromReader(reader, keyInfoType) ;
            }
            return keyInfo ;
        }

        /// <summary>
        /// Updates an identity or handles some other post processing of executed command.
        /// </summary>
        /// <param name="operation">The operation type that just happened</param>
        /// <param name="dho">THE DHO who's info should be updated based on the operation completed</param>
        /// <param name="groupNumber">The group that was inserted</param>
        /// <param name="dbOperation">The context that did all the work</param>
        /// <param name="command">The command that was executed in a previous operation</param>
        protected override void PostExecuteCommand(EntityDLO.DbOperationType operation, EntityDHO dho, int groupNumber, DbOperationContext dbOperation, IDbCommand command)
        {
            base.PostExecuteCommand(operation, dho, groupNumber, dbOperation, command);
            if (operation == EntityDLO.DbOperationType.Insert)
            {
                EnvironmentSessionDHO environmentSessionDHO = (EnvironmentSessionDHO)dho;
                if (groupNumber == 0)
                {
                    if (environmentSessionDHO.IsAdded)
                    {
                        // ODBC does not support the return paramater return method Oracle does, so it'll be the first parameter therefore parameters 0 always.
                        IDataParameter param = command.Parameters[0] as IDataParameter ;
                        if (param != null)
                        {
                            environmentSessionDHO.RecordNumber = Convert.ToInt32(param.Value);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Fills in a DHO from the current row of the processed data reader
        /// </summary>
        /// <param name="groupNumber">The group to layer in the SQL</param>
        /// <param name="record">The current row to extracting from</param>
        /// <param name="baseDHO">The Data Holder who's values should be filled in</param>
        /// <param name="currentColumn"><b>[in/out]</b>The starting column to start reading from the record (ref so it'll keep getting incremented until the next overridden method starts at the right place)</param>
        /// <exception cref="ApplicationException">If an invalid DHO type is specified.</exception>
        /// <exception cref="InvalidCastException">
        /// If a column is found that doesn't match the DHO's class. Meaning, the DHO says a string should be there but an Int is.
        /// </exception>
        protected override void FillDHOFromReader(int groupNumber, IDataRecord record, EntityDHO baseDHO, ref int currentColumn)
        {
            // Base columns are read first. currentColumn then points at the first column of this
            // group.
            base.FillDHOFromReader(groupNumber, record, baseDHO, ref currentColumn);

            EnvironmentSessionDHO envSessionDHO = (EnvironmentSessionDHO)baseDHO;
            if (groupNumber == 0)
            {
                // The read order must match SelectFieldsForGroup column for column.
                envSessionDHO.RecordNumber = EntityDLO.GetInt32(record, currentColumn++);

                envSessionDHO.Username = EntityDLO.GetString(record, currentColumn++);
                envSessionDHO.Workstation = EntityDLO.GetString(record, currentColumn++);
                envSessionDHO.UseType = 
                    (LicenseUseType)EntityDLO.GetUInt16(record, currentColumn++);
                envSessionDHO.Timestamp = EntityDLO.GetDateTime(record, currentColumn++);
                envSessionDHO.ProductTypeCode = EntityDLO.GetUInt16(record, currentColumn++);
                // Marked unchanged so that a freshly loaded record is not saved back.
                baseDHO.IsUnchanged = true ;
            }
            else
            {
                throw new ApplicationException(String.Format("Group {0} is not supported by {1}.", groupNumber.ToString(), this.GetType().Name));
            }
        }

        /// <summary>
        /// Returns a columns to use for the group combined in a comma separated list ( ie. col1, col2, col3, col4 )
        /// </summary>
        /// <param name="groupNumber">Group number</param>
        /// <returns>The columns that this DLO is interested in, combined in a comma separated list for use in a Select statement.</returns>
        protected override string SelectFieldsForGroup(int groupNumber)
        {
            string selectFields = base.SelectFieldsForGroup(groupNumber);
            if (selectFields != null && selectFields.Length != 0)
            {
                selectFields += ", ";
            }
            if (groupNumber == 0)
            {
                selectFields += "\"RecordNumber\", "
                        +       "\"Username\", "
                        +       "\"Workstation\", " 
                        +       "\"UseType\", " 
                        +       "\"Timestamp\", " 
                        +       "\"ProductTypeCode\"";
            }
            else
            {
                throw new ApplicationException(String.Format("Group {0} is not supported by {1}.", groupNumber.ToString(), this.GetType().Name));
            }
            return selectFields;
        }

        /// <summary>
        /// Fills a Database parameter with the values of a DHO.
        /// </summary>
        /// <param name="baseDHO">The Data Holder who's values will get filled in</param>
        /// <param name="dbCommand">The command to update</param>
        /// <param name="dbOperation">The Database context to use</param>
        /// <param name="isReusingCmd">tell everyone that we don't need to safe CreateParameter since we already did this before</param>
        /// <exception cref="ApplicationException">If the PropertyType isn't recognized as a valid type.</exception>
        protected override void AddInsertCommandParametersForDHO(EntityDHO baseDHO, IDbCommand command, DbOperationContext dbOperation, bool isReusingCmd)
        {
            base.AddInsertCommandParametersForDHO(baseDHO, command, dbOperation, isReusingCmd);
            IDbDataParameter param;

            EnvironmentSessionDHO dho = (EnvironmentSessionDHO)baseDHO;

            // Output parameter for the new record number. It must stay the first parameter for
            // PostExecuteCommand.
            param = command.AddParameter(isReusingCmd, ":RecordNumber", DbType.UInt32, 0) ;
            param.Direction = ParameterDirection.Output ;

            param = command.AddParameter(isReusingCmd, ":Username", DbType.String, dho.Username);
            param = command.AddParameter(isReusingCmd, ":Workstation", DbType.String, dho.Workstation);
            // The enum is cast explicitly so it binds as UInt16 rather than as an enum value.
            param = command.AddParameter(isReusingCmd, ":UseType", DbType.UInt16, (UInt16)dho.UseType);
            param = command.AddParameter(isReusingCmd, ":ProductTypeCode", DbType.UInt16, dho.ProductTypeCode);
        }

        /// <summary>
        /// Extends the Where parameter generator to add the where clause 
        /// </summary>
        /// <param name="groupNumber">The group to layer in the SQL</param>
        /// <param name="baseDHO">The Data Holder who's values will get filled in</param>
        /// <param name="dbCommand">The command to update</param>
        /// <param name="dbOperation">The Database context to use</param>
        /// <param name="isReusingCmd">tell everyone that we don't need to safe CreateParameter since we already did this before</param>
        /// <exception cref="ApplicationException">If the PropertyType isn't recognized as a valid type.</exception>
        protected override void AddUpdateWhereParametersForDHO(
                int groupNumber, EntityDHO baseDHO, IDbCommand command, DbOperationContext dbOperation, bool isReusingCmd)
        {
            base.AddUpdateWhereParametersForDHO(groupNumber, baseDHO, command, dbOperation, isReusingCmd);
            IDbDataParameter param;

            EnvironmentSessionDHO dho = (EnvironmentSessionDHO)baseDHO;

            // Binds to the RecordNumber ? mark from GetWhereClause, after all the SET parameters.
            param = command.AddParameter(isReusingCmd, ":WhRecordNumber", DbType.Int32, dho.RecordNumber);

        }

        protected override string GetWhereClause()
        {
            string whereClause = base.GetWhereClause();

            string tempWhereClause = "\"RecordNumber\" = ?" ;

            if (whereClause == null || whereClause.Length == 0)
            {
                whereClause = tempWhereClause;
            }
            else
            {
                // The base condition and the record-number condition are each wrapped in
                // parentheses, so an OR in the base clause cannot widen the match.
                whereClause = String.Format("({0}) AND ({1})", whereClause, tempWhereClause);
            }

            return whereClause;
        }
        #endregion
    }
}
