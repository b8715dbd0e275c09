using System;
using System.Data;
using System.Text;
using Sage.Zenvato.Common;
using Sage.Zenvato.DataTypes;
using Sage.Zenvato.DataTypes.PropertyEnums;
using Sage.DALRONO.RALNONO.Framework.Common;
using Sage.DALRONO.RALNONO.Framework.DataAccess;
using Sage.DALRONO.RALNONO.Framework.DataTypes;

namespace Sage.Zenvato.DataAccess
{
	/// <summary>
	/// The DLO for accessing the "CompanySession" table in the PTWWIN DB
	/// </summary>
	public class CompanySessionDLO : ZenvatoDLO
	{
        #region Constants
		internal const string COSESS_TABLE_NAME = "\"CompanySession\"";
        
		// Count the number of active sessions for a given serial number and use type
		private const string GET_SESSION_COUNT = "SELECT COUNT(DISTINCT WORKSTATION) FROM {0} WHERE ";
		// If the company session's Timestamp is no more than 65 seconds old
		private const string ACTIVE_HEARTBEAT = " TIMESTAMPDIFF( SQL_TSI_SECOND, {0}, NOW() ) <= 65";
		private const string COSESS_HEARTBEAT_COL = "\"Timestamp\"";

		private const string FOR_SPECIFIC_SERIAL = " SerialNumber = ?";

		private const string NOT_IN_SPECIFIC_WORKSTATION = "Workstation NOT IN (?)";

		// Script to remove a company session record.
		private const string REMOVE_SESSION_RECORD = "DELETE FROM {0} WHERE {1} = {2}";

		private const string FOR_SPECIFIC_USETYPE = " UseType = ?";

        private const uint LENGTH_SERIAL_NUMBER = 20;
        #endregion

        #region Member Variables

		// synchronization object
		private static object s_syncRoot = new object();
		private static volatile CompanySessionDLO s_DLO;

        #endregion

        #region Public Methods

		// Determine if a concurrent user slot is available for a user
		public bool IsAPISessionAvailableCo( string serialNumber, int allowedUsers, LicenseUseType useType, DbOperationContext dbOperation)
		{
			// Stays false unless the count query runs, so a missing default parameter set reports
			// no free slot rather than throwing.
			bool APISessionAvailableCo = false;
            
            // This check is necessary for the cases in which API accesses the DB
            // directly from PTW executable and we don't have a database config file
            // yet. In this case we check license directly from the DB.
            // That can cause an exception that would stop the API from loading.
            if (!DbManager.Instance.HasParameterSet("DEFAULT"))
            {
                return APISessionAvailableCo;
            }
            // The placeholders are positional, so the clauses must stay in this order (serial
            // number, workstation, use type) to match the order the parameters are added below.
            StringBuilder queryBuilder = new StringBuilder(255);
            
            // Get the session count
			queryBuilder.AppendFormat(GET_SESSION_COUNT, COSESS_TABLE_NAME);

			// Only count session records which are no more than 65 seconds old
			queryBuilder.AppendFormat(ACTIVE_HEARTBEAT, COSESS_HEARTBEAT_COL);

			// Only count session records for the serial number in question
			queryBuilder.Append(" AND " + FOR_SPECIFIC_SERIAL);

			// Don't count session records for this workstation
			queryBuilder.Append(" AND " + NOT_IN_SPECIFIC_WORKSTATION);

			// Only count records for the specified use type
			queryBuilder.Append(" AND " + FOR_SPECIFIC_USETYPE);

			// Example: allowedUsers = 3 with two other workstations active gives 2 < 3, so a slot
			// is free. With three others it gives 3 < 3, so no slot. An allowedUsers of zero or
			// less never finds a slot.
			using(IDbCommand command = dbOperation.CreateCommand())
			{
				command.CommandType = CommandType.Text;
				command.CommandText = queryBuilder.ToString();
            
                // Add order has to match the "?" order in the built text; the parameter names do
                // not bind them.
                EntityDLO.AddParameter(command, ":SerialNumber", DbType.String, serialNumber);
                // The current workstation is excluded from the count, so a workstation that
                // reopens a company does not use up its own slot.
                EntityDLO.AddParameter(command, ":Workstation", DbType.String, Win32.SessionWorkstationName);
                EntityDLO.AddParameter(command, ":UseType", DbType.UInt16, (UInt16)useType);

				APISessionAvailableCo = (Convert.ToInt32(command.ExecuteScalar()) < allowedUsers);   
			}

			return APISessionAvailableCo;
		}

		/// <summary>
		/// Remove a "CompanySession" database record
		/// </summary>
		public void Release(CompanySessionDHO dho, DbOperationContext dbOperation)
		{
            // The record number is an integer formatted straight into the statement text, so no
            // parameter is needed.
            string removeRecordSQL = string.Format(REMOVE_SESSION_RECORD, 
                TableName, 
                ColumnNameFromEnum(CompanySessionProperty.RecordNumber),
                dho.RecordNumber );

			using (IDbCommand command = dbOperation.CreateCommand())
			{
				command.CommandText = removeRecordSQL;
				command.CommandType = CommandType.Text;
				command.ExecuteNonQuery();    
			}
		}

		/// <summary>
		/// Does not delete the row. The zero timestamp puts the session outside the 65-second
		/// heartbeat window, so it stops counting toward the licence limit. A null session does
		/// nothing.
		/// </summary>
		public void ClearTimestamp(CompanySessionDHO sessionDHO, DbOperationContext dbOperation)
		{
			if (sessionDHO != null)
			{
				string query =
					String.Format("UPDATE {0} SET {1} = {2} WHERE {3} = {4}",
					TableName, ColumnNameFromEnum(CompanySessionProperty.Timestamp),
					DbDefaults.ZERO_TIMESTAMP,
					ColumnNameFromEnum(CompanySessionProperty.RecordNumber),
					sessionDHO.RecordNumber);

				IDbCommand clearTimestampCmd = dbOperation.CreateCommand();
				clearTimestampCmd.CommandType = CommandType.Text;
				clearTimestampCmd.CommandText = query;

				clearTimestampCmd.ExecuteNonQuery();
			}
		}

        #endregion

        #region Constructors
		/// <summary>
		/// The new protected constructor.
		/// </summary>
		protected CompanySessionDLO()
		{
        }

		#endregion

		#region ZenvatoDLO Members

		public override string TableName
		{
			get {return "CompanySession";}
		}

        public override string PrimaryKeyColumnNames
        {
            get { return "RecordNumber"; }
        }

		public override EntityDHO CreateDHO()
		{
			return new CompanySessionDHO();
		}

        public override KeyInfoBase GetKeyFromReader(IDataRecord reader)
        {
            // Column 0 must be RecordNumber for this key shape.
            int field0 = GetInt32(reader, 0);

			return new KeyInfo<Int32>(field0);
        }
		/// <summary>
		/// Return the database column name from the given enum value.
		/// </summary>
		/// <param name="value"></param>
		/// <returns></returns>
		public override string ColumnNameFromEnum(Enum value)
		{
			string columnName = null;

			switch((CompanySessionProperty)value)
			{
				case CompanySessionProperty.Extension:
					columnName = "Extension";
					break;
				case CompanySessionProperty.RecordNumber:
					columnName = "RecordNumber";
					break;
				case CompanySessionProperty.SerialNumber:
					columnName = "SerialNumber";
					break;
				case CompanySessionProperty.Timestamp:
					columnName = "Timestamp";
					break;
				case CompanySessionProperty.UseType:
					columnName = "UseType";
					break;
				case CompanySessionProperty.Workstation:
					columnName = "Workstation";
					break;
				default:
					break;
			}

			return columnName;
		}

	    public override string ColumnNameFromProperty(string propertyName)
	    {
			string columnName = null;

			switch(propertyName)
			{
				case "Extension":
					columnName = "Extension";
					break;
				case "RecordNumber":
					columnName = "RecordNumber";
					break;
				case "SerialNumber":
					columnName = "SerialNumber";
					break;
				case "Timestamp":
					columnName = "Timestamp";
					break;
				case "UseType":
					columnName = "UseType";
					break;
				case "Workstation":
					columnName = "Workstation";
					break;
				default:
					break;
			}

			return columnName;
	    }

		/// <summary>
		/// Create and add a new command parameter.
		/// </summary>
		/// <param name="sortOrder">The property sort order to be used as the parameter's value.</param>
		/// <param name="parameterName">The name of the new parameter.</param>
		/// <param name="command">The command parameter is added to.</param>
		/// <param name="dho">The dho to add as a parameter.</param>
		/// <returns>The new parameter which is already added to the command.</returns>
		protected override IDbDataParameter AppendValueParameter(IDbCommand command, string parameterName, PropertySortOrder sortOrder, EntityDHO dho)
		{
			// Serial number and workstation get explicit sizes (20 and 26); the other types have
			// fixed widths.
			CompanySessionDHO itemDHO = (CompanySessionDHO)dho;
			IDbDataParameter parameter = command.CreateParameter();

			switch((CompanySessionProperty)sortOrder.Property)
			{
				case CompanySessionProperty.Extension:
					parameter.Value = itemDHO.Extension;
					parameter.DbType = DbType.Int32;
					break;
				case CompanySessionProperty.RecordNumber:
					parameter.Value = itemDHO.RecordNumber;
					parameter.DbType = DbType.Int32;
					break;
				case CompanySessionProperty.SerialNumber:
					parameter.Value = itemDHO.SerialNumber;
					parameter.DbType = DbType.String;
					parameter.Size = (int)LENGTH_SERIAL_NUMBER;
					break;
				case CompanySessionProperty.Timestamp:
					parameter.Value = itemDHO.Timestamp;
					parameter.DbType = DbType.DateTime;
					break;
				case CompanySessionProperty.UseType:
					parameter.Value = itemDHO.UseType;
					parameter.DbType = DbType.UInt16;
					break;
				case CompanySessionProperty.Workstation:
					parameter.Value = itemDHO.Workstation;
					parameter.DbType = DbType.String;
					parameter.Size = 26;
					break;
				default:
					// Only the six listed properties can become value parameters; anything else
					// fails here instead of sending a parameter with no value.
					throw new InvalidCastException("Unknown property given.");
			}

            parameter.ParameterName = parameterName;
			command.Parameters.Add(parameter);
			return parameter;
		}

		protected override string[] LookupKeyColumnNames(KeyInfoBase key)
		{
			string[] columnNames = null;

            // The (string, Int32) key maps to SerialNumber plus Extension, and the single Int32
            // key maps to RecordNumber. The order of these names matches the key value indexes
            // used by ValidateKeyLengths.
            if (key is KeyInfo<string, Int32>)
            {
                columnNames = new string[] { "SerialNumber", "Extension" };
            }
            else if (key is KeyInfo<Int32>)
            {
                columnNames = new string[] { "RecordNumber" };
			}
			else
			{
				Log.Error(LogFile.LogCategory.DataAccess, "Bad key type given for CompanySession");
				throw new ArgumentException("Unknown key type", "key");
			}

			return columnNames;
		}

		/// <summary>
		/// Validate the lengths of the keyInfo property values.
		/// </summary>
		/// <param name="key"></param>
		/// <returns></returns>
		protected override bool ValidateKeyLengths(KeyInfoBase key)
		{
			bool valid = true;

			string[] keyProps = LookupKeyColumnNames(key);
			for (int prop = 0; prop < keyProps.Length; prop++)
			{
				string propName = keyProps[prop];

				// Only the serial number has a length limit (20 characters); the other key columns
				// are not checked.
				if (propName == "SerialNumber")
				{
					valid = ((string)key.KeyValue(prop)).Length <= LENGTH_SERIAL_NUMBER;
				}

				if (valid == false)
				{
					break;
				}
			}
			return valid;
		}

		#region Include for each KeyInfo that must be supported

		/// <summary>
		/// Get the 'keyinfo' value for the given record based on the current keyinfoType.
		/// </summary>
		/// <param name="reader">The reader being read for key info.</param>
		/// <param name="keyInfoType">The type of keyInfo to retreive.</param>
		/// <returns></returns>
		protected override KeyInfoBase GetKeyFromReader(IDataRecord reader, KeyInfoBase keyInfoType)
		{
			KeyInfoBase key = null;

			// Reads the serial number from column 0 and the extension from column 1, in the order
			// LookupKeyColumnNames gives for this key type.
			if (keyInfoType is KeyInfo<string, Int32>)
			{
				string field0 = GetString(reader, 0);
				int field1 = GetInt32(reader, 1);

				key = new KeyInfo<string, Int32>(field0, field1);
			}
			else
			{
				key = base.GetKeyFromReader(reader, keyInfoType);
			}

			return key;
		}

		protected override void PostExecuteCommand(DbOperationType operation, EntityDHO dho, int groupNumber, DbOperationContext dbOperation, IDbCommand command)
		{
			base.PostExecuteCommand(operation, dho, groupNumber, dbOperation, command);

			if (operation == DbOperationType.Insert)
			{
				CompanySessionDHO itemDHO = (CompanySessionDHO)dho;

				// Copies the server-generated record number back into a newly added entity. This
				// assumes parameter 0 is the RecordNumber output parameter, which
				// AddInsertCommandParametersForDHO adds first among this class's parameters.
				if (groupNumber == 0 && itemDHO.IsAdded)
				{
                    IDbDataParameter autoIncrementValue = command.Parameters[0] as IDbDataParameter;

					if (autoIncrementValue != null)
					{
                        itemDHO.RecordNumber = Convert.ToInt32(autoIncrementValue.Value);
					}
				}
			}
		}

		/// <summary>
		/// Fill the 'value-type' properties of the given DHO based on the current group number.
		/// </summary>
		/// <param name="groupNumber">The group number being read.</param>
		/// <param name="record">The set of values being read.</param>
		/// <param name="baseDHO">The DHO to read the values into.</param>
		/// <param name="currentColumn">The starting column to read the values from.</param>
		protected override void FillDHOFromReader(int groupNumber, IDataRecord record, EntityDHO baseDHO, ref int currentColumn)
		{
			base.FillDHOFromReader(groupNumber, record, baseDHO, ref currentColumn);

			CompanySessionDHO itemDHO = (CompanySessionDHO)baseDHO;

			if (groupNumber == 0)
			{
				// Read order must match the column list in SelectFieldsForGroup exactly, because
				// columns are read by position.
				itemDHO.Extension = GetInt32(record, currentColumn++);
				itemDHO.RecordNumber = GetInt32(record, currentColumn++);
				itemDHO.SerialNumber = GetString(record, currentColumn++);
				itemDHO.Timestamp = GetDateTime(record, currentColumn++);
				itemDHO.UseType = (LicenseUseType)GetUInt16(record, currentColumn++);
				itemDHO.Workstation = GetString(record, currentColumn++);
				// Marks the entity as unchanged after loading, so the assignments above do not
				// count as edits.
				itemDHO.IsUnchanged = true;
			}
			else
			{
				throw new ApplicationException(string.Format("Group {0} is not supported by {1}.", groupNumber.ToString(), this.GetType().Name));
			}
		}

		/// <summary>
		/// Get the select fields list based on the current GroupSortOrder.
		/// </summary>
		/// <param name="groupNumber">The number of the property group whose columns to select.</param>
		/// <returns>The list of columns to be included in the "SELECT" portion of the query to execute.</returns>
		protected override string SelectFieldsForGroup(int groupNumber)
		{
			string selection = base.SelectFieldsForGroup(groupNumber);

			if (selection != null && selection.Length > 0)
			{
				selection += ", ";
			}

			if (groupNumber == 0)
			{
				selection += "\"Extension\", \"RecordNumber\", \"SerialNumber\", \"Timestamp\", \"UseType\", \"Workstation\"";
			}
			else
			{
				throw new ApplicationException(string.Format("Group {0} is not supported by {1}.", groupNumber.ToString(), this.GetType().Name));
			}

			return selection;
		}

		protected override void AddInsertCommandParametersForDHO(EntityDHO baseDHO, IDbCommand command, DbOperationContext dbOperation, bool isReusingCmd)
		{
			base.AddInsertCommandParametersForDHO(baseDHO, command, dbOperation, isReusingCmd);

			CompanySessionDHO itemDHO = (CompanySessionDHO)baseDHO;

            // The output direction lets PostExecuteCommand read the assigned record number after
            // the insert. The 0 is only an initial value.
            IDbDataParameter parameter = AddParameter(command, isReusingCmd, ":RecordNumber", DbType.UInt32, 0);
            parameter.Direction = ParameterDirection.Output;

            parameter = AddParameter(command, isReusingCmd, ":Workstation", DbType.String, itemDHO.Workstation);
            parameter = AddParameter(command, isReusingCmd, ":SerialNumber", DbType.String, itemDHO.SerialNumber);
            parameter = AddParameter(command, isReusingCmd, ":UseType", DbType.UInt16, (ushort)itemDHO.UseType);
            parameter = AddParameter(command, isReusingCmd, ":Extension", DbType.Int32, itemDHO.Extension);
		}

		protected override void AddUpdateCommandParametersForDHO(int groupNumber, EntityDHO baseDHO, IDbCommand command, DbOperationContext dbOperation, bool isReusingCmd)
		{
			base.AddUpdateCommandParametersForDHO(groupNumber, baseDHO, command, dbOperation, isReusingCmd);

			CompanySessionDHO itemDHO = (CompanySessionDHO)baseDHO;

			if (groupNumber == 0)
			{
                // Order must match the "?" placeholders in GetUpdateColumnsForGroup: Workstation,
                // SerialNumber, UseType, Extension.
                IDbDataParameter parameter = AddParameter(command, isReusingCmd, ":Workstation", DbType.String, itemDHO.Workstation);
                parameter = AddParameter(command, isReusingCmd, ":SerialNumber", DbType.String, itemDHO.SerialNumber);
                parameter = AddParameter(command, isReusingCmd, ":UseType", DbType.UInt16, (ushort)itemDHO.UseType);
                parameter = AddParameter(command, isReusingCmd, ":Extension", DbType.Int32, itemDHO.Extension);
			}
			else
			{
				throw new ApplicationException(string.Format("Group {0} is not supported by {1}.", groupNumber.ToString(), this.GetType().Name));
			}
		}

		protected override void AddUpdateWhereParametersForDHO(int groupNumber, EntityDHO baseDHO, IDbCommand command, DbOperationContext dbOperation, bool isReusingCmd)
		{
			base.AddUpdateWhereParametersForDHO(groupNumber, baseDHO, command, dbOperation, isReusingCmd);

			CompanySessionDHO itemDHO = (CompanySessionDHO)baseDHO;

            // Added after the SET parameters because the WHERE placeholder comes last in the
            // UPDATE text.
            IDbDataParameter parameter = AddParameter(command, isReusingCmd, ":WhRecordNumber", DbType.Int32, itemDHO.RecordNumber);
		}
		/// <summary>
		/// Get the update columns list based on the current GroupSortOrder.
		/// </summary>
		/// <param name="groupNumber">The number of the property group whose columns to update.</param>
		/// <returns>The list of columns to be included in the "UPDATE" portion of the query to execute.</returns>
		protected override string GetUpdateColumnsForGroup(int groupNumber)
		{
			string updates = base.GetUpdateColumnsForGroup(groupNumber);

			if(updates != null && updates.Length > 0)
			{
				updates += ", ";
			}

			if (groupNumber == 0)
			{
				// Every update sets Timestamp to the server's NOW(), which is the heartbeat that
				// keeps a session counted as active for 65 seconds.
				updates += "\"Workstation\" = ?, \"SerialNumber\" = ?, \"UseType\" = ?, \"Extension\" = ?, \"Timestamp\" = NOW()";
			}
			else
			{
				throw new ApplicationException(string.Format("Group {0} is not supported by {1}.", groupNumber.ToString(), this.GetType().Name));
			}

			return updates;
		}

		/// <summary>
		/// The "where" clause to be used by the query to execute based on the current GroupSortOrder.
		/// </summary>
		/// <returns></returns>
		protected override string GetWhereClause()
		{
			string whereClause = base.GetWhereClause();

			string recordNumberClause = "\"RecordNumber\" = ?";

			if (whereClause == null || whereClause.Length == 0)
			{
				whereClause = recordNumberClause;
			}
			else
			{
				// The base clause is wrapped in parentheses so that any OR inside it cannot weaken
				// the record-number match.
				whereClause = string.Format("({0}) AND ({1})", whereClause, recordNumberClause);
			}

			return whereClause;
		}

		#endregion

		#endregion

        public static CompanySessionDLO Instance
        {
            get
            {
                // thread-safe singleton initialization
                if (s_DLO == null)
                {
                    lock (s_syncRoot)
                    {
                        if (s_DLO == null)
                        {
                            s_DLO = new CompanySessionDLO();
                        }
                    }
                }

                return s_DLO;
            }
        }
    }
}
