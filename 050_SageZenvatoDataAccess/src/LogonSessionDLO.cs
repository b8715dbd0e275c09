using System;
using System.Collections.Generic;
using System.Data;
using Sage.DALRONO.RALNONO.Framework.Common;
using Sage.DALRONO.RALNONO.Framework.DataTypes;
using Sage.DALRONO.RALNONO.Framework.DataAccess;
using Sage.Zenvato.Common;
using Sage.Zenvato.DataTypes;
using Sage.Zenvato.DataTypes.PropertyEnums;

namespace Sage.Zenvato.DataAccess
{
	/// <summary>
	/// Implements a DLO for the LogonSession entity.
	/// </summary>
	public class LogonSessionDLO : ZenvatoDLO
	{
		#region //// Constructors/Destructors
		protected LogonSessionDLO()
		{
		}

		#endregion //// Constructors/Destructors

		#region //// Properties

        /// <summary>
        /// Returns the DB Table name.
        /// </summary>
		public override string TableName
		{
			get { return "LogonSession"; }
		}

        /// <summary>
        /// Returns the PrimaryKeyColumnNames
        /// </summary>
		public override string PrimaryKeyColumnNames
		{
			get { return "SessionId"; }
		}

		#endregion //// Properties

		#region //// Functions

        /// <summary>
        /// Returns a database operation context. Currently, the GLOBAL
        /// database is considered the owner of this DLO.
        /// </summary>
        /// <param name="openConnection">determines whether to open or reopen a connection if one exists</param>
        /// <returns></returns>
		public override DbOperationContext GetDbOperationContext(bool openConnection)
		{
			// Sessions always live in the GLOBAL database, whichever company database is in use.
			return DbManager.Instance.GetOperationContext(openConnection, "GLOBAL");
		}

        /// <summary>
        /// Creates a LogonSession DHO.
        /// </summary>
        /// <returns></returns>
		public override EntityDHO CreateDHO()
		{
			return new LogonSessionDHO();
		}

        /// <summary>
        /// Returns the column name of the given enum value.
        /// </summary>
        /// <param name="value">the enum value</param>
        /// <returns>the column name</returns>
		public override string ColumnNameFromEnum(Enum value)
		{
			string returnColumnName = null;
			// An unmapped value gives null rather than an exception, so callers building SQL must
			// handle a missing column name.
			switch((LogonSessionProperty)value)
			{
				case LogonSessionProperty.SessionId:
					returnColumnName = "SessionId";
					break;
				case LogonSessionProperty.Username:
					returnColumnName = "Username";
					break;
				case LogonSessionProperty.Companyname:
					returnColumnName = "Companyname";
					break;
				case LogonSessionProperty.LogonTimestamp:
					returnColumnName = "LogonTimestamp";
					break;
				case LogonSessionProperty.ActivityTimestamp:
					returnColumnName = "ActivityTimestamp";
					break;
				case LogonSessionProperty.OSUsername:
					returnColumnName = "OSUsername";
					break;
				case LogonSessionProperty.Companypath:
					returnColumnName = "Companypath";
					break;
				case LogonSessionProperty.HostName:
					returnColumnName = "HostName";
					break;
				case LogonSessionProperty.Heartbeat:
					returnColumnName = "Heartbeat";
					break;
			}
			return returnColumnName;
		}

        /// <summary>
        /// Returns a column name from a given DHO property name.
        /// </summary>
        /// <param name="propertyName">the DHO property name</param>
        /// <returns>the column name</returns>
		public override string ColumnNameFromProperty(string propertyName)
		{
			string returnColumnName = null;
			// Property names are matched case-sensitively; unknown names return null.
			switch (propertyName)
			{
				case "SessionId":
					returnColumnName = "SessionId";
					break;
				case "Username":
					returnColumnName = "Username";
					break;
				case "Companyname":
					returnColumnName = "Companyname";
					break;
				case "LogonTimestamp":
					returnColumnName = "LogonTimestamp";
					break;
				case "ActivityTimestamp":
					returnColumnName = "ActivityTimestamp";
					break;
				case "OSUsername":
					returnColumnName = "OSUsername";
					break;
				case "Companypath":
					returnColumnName = "Companypath";
					break;
				case "HostName":
					returnColumnName = "HostName";
					break;
				case "Heartbeat":
					returnColumnName = "Heartbeat";
					break;
			}
			return returnColumnName;
		}

        /// <summary>
        /// Creates a parameter holding the value of the sorted property of the given DHO
        /// and appends it to the command.
        /// </summary>
        /// <param name="command">the command receiving the parameter</param>
        /// <param name="parameterName">the parameter name</param>
        /// <param name="sortOrder">the sort order naming the property</param>
        /// <param name="dho">the DHO supplying the value</param>
        /// <returns>the new parameter</returns>
		protected override IDbDataParameter AppendValueParameter(System.Data.IDbCommand command, string parameterName, PropertySortOrder sortOrder, EntityDHO dho)
		{
			LogonSessionDHO sessionDHO = (LogonSessionDHO)dho;
			IDbDataParameter parameter = command.CreateParameter();
			switch((LogonSessionProperty)sortOrder.Property)
			{
				case LogonSessionProperty.SessionId:
					parameter.Value = sessionDHO.SessionId.ToByteArray();
					// Session ids are bound as a 16-byte value, the size of a Guid.
					parameter.DbType = System.Data.DbType.Binary;
					parameter.Size = 16;
					break;
				case LogonSessionProperty.Username:
					parameter.Value = sessionDHO.Username;
					parameter.DbType = System.Data.DbType.String;
					parameter.Size = 16;
					break;
				case LogonSessionProperty.Companyname:
					parameter.Value = sessionDHO.Companyname;
					parameter.DbType = System.Data.DbType.String;
					parameter.Size = 39;
					break;
				case LogonSessionProperty.LogonTimestamp:
					parameter.Value = sessionDHO.LogonTimestamp;
					parameter.DbType = System.Data.DbType.DateTime;
					break;
				case LogonSessionProperty.ActivityTimestamp:
					parameter.Value = sessionDHO.ActivityTimestamp;
					parameter.DbType = System.Data.DbType.DateTime;
					break;
				case LogonSessionProperty.OSUsername:
					parameter.Value = sessionDHO.OSUsername;
					parameter.DbType = System.Data.DbType.String;
					parameter.Size = 20;
					break;
				case LogonSessionProperty.Companypath:
					parameter.Value = sessionDHO.Companypath;
					parameter.DbType = System.Data.DbType.String;
					parameter.Size = 260;
					break;
				case LogonSessionProperty.HostName:
					parameter.Value = sessionDHO.HostName;
					parameter.DbType = System.Data.DbType.String;
					parameter.Size = 256;
					break;
				case LogonSessionProperty.Heartbeat:
					parameter.Value = sessionDHO.Heartbeat;
					parameter.DbType = System.Data.DbType.DateTime;
					break;
				// Only the nine LogonSession properties can be used for sorting; any other enum
				// value throws here.
				default:
					throw new InvalidCastException("Unknown property given.");
			}
			parameter.ParameterName = parameterName;
			command.Parameters.Add(parameter);
			return parameter;
		}

        /// <summary>
        /// Gets required column names for a given key.
        /// </summary>
        /// <param name="key">key for lookup</param>
        /// <returns>one or more column names</returns>
		protected override string[] LookupKeyColumnNames(KeyInfoBase key)
		{
			string[] columnNames = null;
			// Only a Guid key is accepted, matching the single SessionId primary key; every other
			// key type is logged and rejected.
			if (key is KeyInfo<Guid>)
			{
				columnNames = new string[] { "SessionId" };
			}
			else
			{
				Log.Error(LogFile.LogCategory.Default, "Bad key type given for LogonSession");
				throw new ArgumentException("Unknown key type", "key");
			}
			return columnNames;
		}

        /// <summary>
        /// Fills our DHO with values from the database.
        /// </summary>
        /// <param name="groupNumber">the group number (0 = required)</param>
        /// <param name="record">data source reader</param>
        /// <param name="baseDHO">entity being filled</param>
        /// <param name="currentColumn">current column in reader</param>
		protected override void FillDHOFromReader(int groupNumber, IDataRecord record, EntityDHO baseDHO, ref int currentColumn)
		{
			base.FillDHOFromReader(groupNumber, record, baseDHO, ref currentColumn);

			LogonSessionDHO dho = (LogonSessionDHO)baseDHO;
			switch(groupNumber)
			{
				case 0: // Primary DHO columns
					// Group 0 reads nine columns in the exact order listed by
					// SelectFieldsForGroup; currentColumn advances by one per read, so reordering
					// either list shifts every later value into the wrong property.
					dho.SessionId = EntityDLO.GetGuid(record, currentColumn++);
					dho.Username = EntityDLO.GetString(record, currentColumn++);
					dho.Companyname = EntityDLO.GetString(record, currentColumn++);
					dho.LogonTimestamp = EntityDLO.GetDateTime(record, currentColumn++);
					dho.ActivityTimestamp = EntityDLO.GetDateTime(record, currentColumn++);
					dho.OSUsername = EntityDLO.GetString(record, currentColumn++);
					dho.Companypath = EntityDLO.GetString(record, currentColumn++);
					dho.HostName = EntityDLO.GetString(record, currentColumn++);
					dho.Heartbeat = EntityDLO.GetDateTime(record, currentColumn++);

					// Prevent this DHO from ever getting updated
					dho.IsUnchanged = true;
					break;
				default:
					throw new ApplicationException(String.Format("Group {0} is not supported by {1}.", groupNumber.ToString(), this.GetType().Name));
			}
		}
		
		/// <summary>
		/// Returns the names of all the fields for a certain group of DHO's.  Used in the generation
		/// of the SQL SELECT clause.
		/// </summary>
		/// <remarks>
		/// Derived classes should override this method and first call their base to 
		/// get the field names from the base classes, then add their own fields in another method.
		/// </remarks>
		/// <param name="groupNumber">int, the group to return fields for</param>
		/// <returns>string containing the Select List</returns>
		protected override string SelectFieldsForGroup(int groupNumber)
		{
			string fieldNames = base.SelectFieldsForGroup(groupNumber);

			// The separator is added only when the base produced fields, so the list never starts
			// with a comma.
			if (fieldNames != null && fieldNames.Length > 0)
				fieldNames += ", ";

			switch(groupNumber)
			{
				case 0: // Primary DHO columns
					fieldNames += "\"SessionId\", \"Username\", \"Companyname\", \"LogonTimestamp\", \"ActivityTimestamp\", \"OSUsername\", \"Companypath\", \"HostName\", \"Heartbeat\"";
					break;
				default:
					throw new ApplicationException(String.Format("Group {0} is not supported by {1}.", groupNumber.ToString(), this.GetType().Name));
			}

			return fieldNames;
		}

        /// <summary>
        /// Adds the insert parameters for a given DHO.
        /// </summary>
		protected override void AddInsertCommandParametersForDHO(EntityDHO baseDHO, System.Data.IDbCommand command, DbOperationContext dbOperation, bool isReusingCmd)
		{
			// First, add base class parameters
			base.AddInsertCommandParametersForDHO(baseDHO, command, dbOperation, isReusingCmd);
			IDbDataParameter tempParameter;

			LogonSessionDHO dho = (LogonSessionDHO)baseDHO;

            // The insert binds no LogonTimestamp and no Heartbeat, so those columns take whatever
            // the table supplies for a new row.
            tempParameter = EntityDLO.AddGuidParameter(command, isReusingCmd, ":SessionId",
                dho.SessionId);

            tempParameter = EntityDLO.AddParameter(command, isReusingCmd, ":Username",
                System.Data.DbType.String, dho.Username);

            tempParameter = EntityDLO.AddParameter(command, isReusingCmd, ":Companyname",
                System.Data.DbType.String, dho.Companyname);

            tempParameter = EntityDLO.AddParameter(command, isReusingCmd, ":ActivityTimestamp",
                System.Data.DbType.DateTime, dho.ActivityTimestamp);

            tempParameter = EntityDLO.AddParameter(command, isReusingCmd, ":OSUsername",
                System.Data.DbType.String, dho.OSUsername);

			tempParameter = EntityDLO.AddParameter(command, isReusingCmd, ":Companypath",
                System.Data.DbType.String, dho.Companypath);

			tempParameter = EntityDLO.AddParameter(command, isReusingCmd, ":HostName",
                System.Data.DbType.String, dho.HostName);
		}

		/// <summary>
		/// Derived classes override this method to add their own parameters to the SP
		/// added to the Params collection on the Command Object
		/// </summary>
		protected override void AddUpdateCommandParametersForDHO(int groupNumber, EntityDHO baseDHO, System.Data.IDbCommand command, DbOperationContext dbOperation, bool isReusingCmd)
		{
			base.AddUpdateCommandParametersForDHO(groupNumber, baseDHO, command, dbOperation, isReusingCmd);
			IDbDataParameter tempParameter;

			LogonSessionDHO dho = (LogonSessionDHO)baseDHO;
			switch(groupNumber)
			{
				case 0: // Primary DHO columns
					// Parameters are positional against the "?" markers in
					// GetUpdateColumnsForGroup, so their order here must follow that column list
					// exactly.
					tempParameter = EntityDLO.AddGuidParameter(command, isReusingCmd, ":SessionId",
                        dho.SessionId);

					tempParameter = EntityDLO.AddParameter(command, isReusingCmd, ":Username",
                        System.Data.DbType.String, dho.Username);

					tempParameter = EntityDLO.AddParameter(command, isReusingCmd, ":Companyname",
                        System.Data.DbType.String, dho.Companyname);

                    tempParameter = EntityDLO.AddParameter(command, isReusingCmd, ":LogonTimestamp",
                        System.Data.DbType.DateTime, dho.LogonTimestamp);

                    tempParameter = EntityDLO.AddParameter(command, isReusingCmd, ":ActivityTimestamp",
                        System.Data.DbType.DateTime, dho.ActivityTimestamp);

					tempParameter = EntityDLO.AddParameter(command, isReusingCmd, ":OSUsername",
                        System.Data.DbType.String, dho.OSUsername);

					tempParameter = EntityDLO.AddParameter(command, isReusingCmd, ":Companypath",
                        System.Data.DbType.String, dho.Companypath);

					tempParameter = EntityDLO.AddParameter(command, isReusingCmd, ":HostName",
                        System.Data.DbType.String, dho.HostName);
					break;
				default:
					throw new ApplicationException(String.Format("Group {0} is not supported by {1}.", groupNumber.ToString(), this.GetType().Name));
			}
		}

        /// <summary>
        /// Derived classes override this method to create their own WHERE. Don't forget to include a
        /// WHERE keyword and to parenthesize clauses.
        /// </summary>
        protected override void AddUpdateWhereParametersForDHO(int groupNumber, EntityDHO baseDHO, System.Data.IDbCommand command, DbOperationContext dbOperation, bool isReusingCmd)
        {
            base.AddUpdateWhereParametersForDHO(groupNumber, baseDHO, command, dbOperation, isReusingCmd);
            IDbDataParameter tempParameter;

            LogonSessionDHO dho = (LogonSessionDHO)baseDHO;

            // Bound after the SET parameters so it lines up with the "?" of the WHERE clause,
            // which comes last in the statement.
            tempParameter = EntityDLO.AddGuidParameter(command, isReusingCmd, ":WhSessionId",
                dho.SessionId);
        }

        /// <summary>
        /// Derived classes should override this method to return the appropriate columns to update for the particular group.  Used
        /// to generate the SQL update statement.
        /// </summary>
        /// <param name="groupNumber">int, the group to return the columns for</param>
        /// <returns>string, column names</returns>
		protected override string GetUpdateColumnsForGroup(int groupNumber)
		{
			string fieldNames = base.GetUpdateColumnsForGroup(groupNumber);

			// Same joining rule as the select list: a comma only after a non-empty base list.
			if (fieldNames != null && fieldNames.Length > 0)
				fieldNames += ", ";

			switch(groupNumber)
			{
				case 0: // Primary DHO Properties
					// Heartbeat is never bound as a parameter; every update stamps it with the
					// database's NOW(), so any save of a session also refreshes its heartbeat. The
					// nine entries must match the eight parameters added for group 0 in the same
					// order.
					fieldNames += "\"SessionId\" = ?, \"Username\" = ?, \"Companyname\" = ?, \"LogonTimestamp\" = ?, \"ActivityTimestamp\" = ?, \"OSUsername\" = ?, \"Companypath\" = ?, \"HostName\" = ?, \"Heartbeat\" = NOW()";
					break;
				default:
					throw new ApplicationException(String.Format("Group {0} is not supported by {1}.", groupNumber.ToString(), this.GetType().Name));
			}

			return fieldNames;
		}

		/// <summary>
		/// Subclasses can override to add additional filtering.
		/// </summary>
		protected override string GetWhereClause()
		{
			string returnWhereClause = base.GetWhereClause();

			// The session id filter is always added; when the base supplies a clause of its own
			// both are parenthesized and joined with AND, for example "(base) AND ("SessionId" =
			// ?)".
			string gCALLanguageWhereClause = "\"SessionId\" = ?";

			if (returnWhereClause == null || returnWhereClause.Length == 0)
				returnWhereClause = gCALLanguageWhereClause;
			else
				returnWhereClause = String.Format("({0}) AND ({1})", returnWhereClause, gCALLanguageWhereClause);

			return returnWhereClause;
		}

        #endregion //// Functions

		#region //// Singleton Mgmt
		private static volatile LogonSessionDLO s_DLO;
		private static object s_syncRoot = new Object();

		public static LogonSessionDLO Instance
		{
			get
			{
				// Double-checked locking: the volatile field plus the second null test inside the
				// lock make sure only one instance is ever created, even when threads race on
				// first use.
				if(s_DLO == null)
				{
					lock (s_syncRoot)
					{
						if(s_DLO == null)
						{
							s_DLO = new LogonSessionDLO();
						}
					}
				}
				return s_DLO;
			}
		}
		#endregion ////

		/// <summary>
		/// Clears the LogonSession.Heartbeat table timestamp column. The db
		/// provider assigns a default value of NOW() whenever a row is created
		/// or updated. Using this method, we clear that column to prevent the 
		/// garbage collector from considering this row a good candidate for collection.
		/// </summary>
		/// <param name="sessionDHO"></param>
		public void ClearTimestamp(LogonSessionDHO sessionDHO, DbOperationContext dbOperation)
		{
			const string ClearTimestampCommand = @"UPDATE {0} SET {1} = {2} WHERE {3} = ?";

			// A null session is ignored silently and no command is run.
			if(sessionDHO != null)
			{
				// Builds "UPDATE LogonSession SET Heartbeat = <zero timestamp> WHERE SessionId =
				// ?"; the zero value is written into the text, so only the session id is bound.
				string commandText = string.Format(ClearTimestampCommand, TableName,
							ColumnNameFromEnum(LogonSessionProperty.Heartbeat),
							DbDefaults.ZERO_TIMESTAMP,
							ColumnNameFromEnum(LogonSessionProperty.SessionId));

				// The command runs on the caller's operation context, so it joins whatever
				// connection and transaction that context holds.
				System.Data.IDbCommand cmd = dbOperation.CreateCommand();
				EntityDLO.AddGuidParameter(cmd, "SessionId", sessionDHO.SessionId);
				cmd.CommandType = System.Data.CommandType.Text;
				cmd.CommandText = commandText;
				cmd.ExecuteNonQuery();
			}
		}
    }
}
