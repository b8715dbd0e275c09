namespace Sage.Zenvato.DataAccess
{
	#region References
	using System;
	using System.Data;
	using System.Diagnostics;
	using System.Collections;
	using System.Collections.Generic;
	using Sage.Zenvato.DataTypes.PropertyEnums;
	using Sage.DALRONO.RALNONO.Framework.Common;
	using Sage.DALRONO.RALNONO.Framework.DataAccess;
	using Sage.DALRONO.RALNONO.Framework.DataTypes;
	#endregion

	/// <summary>
	/// DLO to represent the Zenvato.Audit_Trail table
	/// </summary>
	public class AuditTrailDLO : ZenvatoDLO
	{
		#region Instance Variables

		/// <summary>
		/// volatile is needed for the double-checked lock in Instance. Without it, another thread
		/// could see the reference before the constructor's writes are visible.
		/// </summary>
		private static volatile AuditTrailDLO s_DLO;

		#endregion

		#region Construction/Destruction/Initialization/Cleanup

		/// <summary>
		/// Constructor
		/// </summary>
		protected AuditTrailDLO()
		{
		}

		#endregion

		#region Public Properties

		/// <summary>
		/// Get the name of the database table this DLO represents
		/// </summary>
		public override string TableName
		{
			get
			{
				return "Audit_Trail";
			}
		}

		#endregion

		#region Public Methods

		/// <summary>
		/// Factory method
		/// </summary>
		/// <returns>DHO created</returns>
		public override EntityDHO CreateDHO()
		{
			return new AuditTrailDHO();
		}

		/// <summary>
		/// Takes a column enum value and returns the associated column name.
		/// This method is used to look up the column name from the information passed into
		/// the DeleteByEnum method.
		/// </summary>
		/// <param name="value">The enumerated value, as passed to DeleteByEnum</param>
		/// <returns>A column name, e.g. "User_ID"</returns>
		public override string ColumnNameFromEnum(Enum value)
		{
			string columnName = null;

			// Enum values with no case leave columnName null, and the caller receives null rather
			// than an exception.
			switch ((AuditTrailProperty)value)
			{
				case AuditTrailProperty.TimeStamp:
					columnName = "TimeStamp";
					break;
				case AuditTrailProperty.UserID:
					columnName = "UserID";
					break;
				case AuditTrailProperty.Reference:
					columnName = "Reference";
					break;
				case AuditTrailProperty.TransID:
					columnName = "TransID";
					break;
				case AuditTrailProperty.Action:
					columnName = "Action";
					break;
				case AuditTrailProperty.Type:
					columnName = "Type";
					break;
				case AuditTrailProperty.PostOrder:
					columnName = "PostOrder";
					break;
				case AuditTrailProperty.Tickettype:
					// This is the only property whose column name is spelled differently: property
					// Tickettype maps to column TicketType.
					columnName = "TicketType";
					break;
				case AuditTrailProperty.MainAmt:
					columnName = "MainAmt";
					break;
				case AuditTrailProperty.Description:
					columnName = "Description";
					break;
			}

			return columnName;
		}
			
		/// <summary>
		/// Takes the given property name and returns the associated column name.
		/// </summary>
		/// <param name="propertyName">Property name</param>
		/// <returns>Column name or null if not found</returns>
		public override string ColumnNameFromProperty(string propertyName)
		{
			string propName = null;

			switch (propertyName)
			{
					case "TimeStamp":
						propName = "TimeStamp";
						break;
					case "UserID":
						propName = "UserID";
						break;
					case "Reference":
						propName = "Reference";
						break;
					case "TransID":
						propName = "TransID";
						break;
					case "Action":
						propName = "Action";
						break;
					case "Type":
						propName = "Type";
						break;
					case "PostOrder":
						propName = "PostOrder";
						break;
					case "Tickettype":
						// The lookup key is the property name Tickettype, as used in the DHO's
						// GetGroupNumber. The result is the column name TicketType.
						propName = "TicketType";
						break;
					case "MainAmt":
						propName = "MainAmt";
						break;
					case "Description":
						propName = "Description";
						break;
			}

			return propName;
		}

		/// <summary>
		/// Appends a commend parameter to this command with the given parameterName and value.
		/// This method will set the type, size, and precision for the parameter appropriately
		/// for the given value.
		/// </summary>
		/// <param name="command">The command to which the new parameter will be added.</param>
		/// <param name="parameterName">The name of the parameter to be created.</param>
		/// <param name="sortOrder">The sort order whose property should be used for data type information</param>
		/// <param name="dho">The dho for which the new value parameter will be made.</param>
		/// <returns>The newly created parameter</returns>
		protected override IDbDataParameter AppendValueParameter(IDbCommand command, string parameterName, PropertySortOrder sortOrder, EntityDHO dho)
		{
			AuditTrailDHO userDho = (AuditTrailDHO)dho;

			//Create the Parameter for the filter information.
			IDbDataParameter paramValue = command.CreateParameter();
			// The string sizes and the decimal precision and scale set here must agree with the
			// insert and update parameters below. Any property not listed falls to the default and
			// throws.
			switch ((AuditTrailProperty)sortOrder.Property)
			{
				case AuditTrailProperty.TimeStamp:
					paramValue.Value = userDho.TimeStamp;
					paramValue.DbType = DbType.UInt32;
					break;
				case AuditTrailProperty.UserID:
					paramValue.Value = userDho.UserID;
					paramValue.DbType = DbType.String;
					paramValue.Size = 20;
					break;
				case AuditTrailProperty.Reference:
					paramValue.Value = userDho.Reference;
					paramValue.DbType = DbType.String;
					paramValue.Size = 39;
					break;
				case AuditTrailProperty.TransID:
					paramValue.Value = userDho.TransID;
					paramValue.DbType = DbType.String;
					paramValue.Size = 30;
					break;
				case AuditTrailProperty.Action:
					paramValue.Value = userDho.Action;
					paramValue.DbType = DbType.UInt16;
					break;
				case AuditTrailProperty.Type:
					paramValue.Value = userDho.Type;
					paramValue.DbType = DbType.UInt16;
					break;
				case AuditTrailProperty.PostOrder:
					paramValue.Value = userDho.PostOrder;
					paramValue.DbType = DbType.UInt32;
					break;
				case AuditTrailProperty.Tickettype:
					paramValue.Value = userDho.Tickettype;
					paramValue.DbType = DbType.UInt16;
					break;
				case AuditTrailProperty.MainAmt:
					paramValue.Value = userDho.MainAmt;
					paramValue.DbType = DbType.Decimal;
					paramValue.Precision = 39;
					paramValue.Scale = 19;
					break;
				case AuditTrailProperty.Description:
					paramValue.Value = userDho.Description;
					paramValue.DbType = DbType.String;
					paramValue.Size = 160;
					break;
				default:
					throw new InvalidCastException("Unknown property given.");
			}

			paramValue.ParameterName = parameterName;
			command.Parameters.Add(paramValue);
			return paramValue;
		}

		/// <summary>
		/// Deleting audit trail entries is not supported; this always throws.
		/// </summary>
		/// <param name="keyCollection">A collection of key info instances describing the entities to be deleted.</param>
		/// <param name="dbOperation">Information about the current operation, including the command object to use, etc.</param>
		public override void DeleteKeys(ICollection keyCollection, DbOperationContext dbOperation)
		{
			// Delete is not supported.
			throw new InvalidOperationException("You cannot delete a AuditTrail!");
		}

		/// <summary>
		/// Loads all DHO object based on the keys supplied.
		/// </summary>
		/// <param name="keys">Collection of KeyInfos to load.</param>
		/// <param name="dbOperation">Information about the currnet operation, including the command being used, etc.; this object
		/// will be disposed of by the calling function, so DO NOT call Dispose on it.</param>
		/// <param name="order">Column sort order to use for the results returned.</param>
		/// <returns>List of DHOs.</returns>
		protected override List<EntityDHO> LoadRangeInternal(ICollection keys, DbOperationContext dbOperation, EntitySortOrder order)
		{
			// Zero or one key is passed to the base. Two or more throw, since every entry reports
			// the same key and a multi-key load could not tell the rows apart.
			if (1 < keys.Count)
			{
				throw new InvalidOperationException("AuditTrail cannot be used in a collection");
			}

			return base.LoadRangeInternal(keys, dbOperation, order);
		}

		#endregion

		#region Protected Methods
		/// <summary>
		/// Handles looking up the actual column name for a given key. This table has no key columns.
		/// </summary>
		/// <param name="key">The key being specified, for which to look up the database column names.</param>
		/// <returns>Always null.</returns>
		protected override string[] LookupKeyColumnNames(KeyInfoBase key)
		{
			// null means this table has no key columns, which is consistent with the DHO's
			// constant key of 0.
			string[] value = null;

			return value;
		}


		/// <summary>
		/// Fills a DHO from a record
		/// </summary>
		/// <param name="groupNumber">The access group being read.</param>
		/// <param name="record">The record to read from.</param>
		/// <param name="baseDHO">The DHO to fill.</param>
		/// <param name="currentColumn">The column to start reading at; advanced past the columns read.</param>
		protected override void FillDHOFromReader(int groupNumber, IDataRecord record, EntityDHO baseDHO, ref int currentColumn)
		{
			// Call base class which handles unique id, etc.
			base.FillDHOFromReader(groupNumber, record, baseDHO, ref currentColumn);

			AuditTrailDHO dho = (AuditTrailDHO)baseDHO;

			switch (groupNumber)
			{
				case 0:
					// The three SMALLINT columns are read with GetUInt16 and widened into the
					// DHO's uint properties.
					dho.TimeStamp = GetUInt32(record, currentColumn++);
					dho.UserID = GetString(record, currentColumn++);
					dho.Reference = GetString(record, currentColumn++);
					dho.TransID = GetString(record, currentColumn++);
					dho.Action = GetUInt16(record, currentColumn++);
					dho.Type = GetUInt16(record, currentColumn++);
					dho.PostOrder = GetUInt32(record, currentColumn++);
					dho.Tickettype = GetUInt16(record, currentColumn++);
					dho.MainAmt = GetDecimal(record, currentColumn++);
					dho.Description = GetString(record, currentColumn++);

					// Mark the group as unchanged
					dho.IsUnchanged = true;
					break;
				default:
					throw new ApplicationException(String.Format("Group {0} is not supported by {1}.",
						groupNumber.ToString(), GetType().Name));
			}
		}

		/// <summary>
		/// Returns a string containing comma-separated field names making up a select statement.
		/// </summary>
		/// <param name="groupNumber">The access group to be represented.</param>
		/// <returns>A string containing all field names for the given group, e.g. "Field1, Field2".</returns>
		protected override string SelectFieldsForGroup(int groupNumber)
		{
			// If the base returns null, no comma is added and the += below still works, because
			// concatenating null with a string yields just the string.
			string selectFields = base.SelectFieldsForGroup(groupNumber);

			// See if there is anything to separate this group from previous ones.
			if (selectFields != null && selectFields.Length != 0)
			{
				// Since select fields following non-empty are, if exist, groups,
				// separate it with a comma.
				selectFields += ", ";
			}
			
			// Write default select portion of this group's field list for SELECT statement.
			if (groupNumber == (int)AuditTrailPropertyGroup.Default)
			{
			// This column order is the order in which FillDHOFromReader reads by position;
			// reordering one without the other puts values into the wrong properties.
			selectFields += @"""TimeStamp"", ""UserID"", ""Reference"", ""TransID"", ""Action"", ""Type"", ""PostOrder"", ""TicketType"", ""MainAmt"", ""Description""";
			}
			else
			{
				throw new ApplicationException(String.Format("Group {0} is not supported by {1}.",
					groupNumber.ToString(), GetType().Name));
			}
			
			return selectFields;
		}

		/// <summary>
		/// Add the INSERT command's table column specific parameters for updating this row.
		/// </summary>
		/// <param name="baseDHO">DHO containing the information.</param>
		/// <param name="command">Command to be used for the operation.</param>
		/// <param name="dbOperation">Information about the current operation, including transaction, etc.</param>
		/// <param name="isReusingCmd">Is this command being re-used between multiple rows.</param>
		protected override void AddInsertCommandParametersForDHO(EntityDHO baseDHO, IDbCommand command, DbOperationContext dbOperation, bool isReusingCmd)
		{
			// The base adds its parameters first, so the ones below follow them on the command.
			base.AddInsertCommandParametersForDHO(baseDHO, command, dbOperation, isReusingCmd);

			IDbDataParameter param;
			AuditTrailDHO dho = (AuditTrailDHO)baseDHO;

			param = AddParameter(command, isReusingCmd, ":TimeStamp", DbType.UInt32, dho.TimeStamp);
			param = AddParameter(command, isReusingCmd, ":UserID", DbType.String, dho.UserID);
			param = AddParameter(command, isReusingCmd, ":Reference", DbType.String, dho.Reference);
			param = AddParameter(command, isReusingCmd, ":TransID", DbType.String, dho.TransID);
			// The cast keeps only the low 16 bits when unchecked. For example, an Action of 70000
			// is written as 4464 (70000 - 65536).
			param = AddParameter(command, isReusingCmd, ":Action", DbType.UInt16, (ushort)dho.Action);
			param = AddParameter(command, isReusingCmd, ":Type", DbType.UInt16, (ushort)dho.Type);
			param = AddParameter(command, isReusingCmd, ":PostOrder", DbType.UInt32, dho.PostOrder);
			param = AddParameter(command, isReusingCmd, ":TicketType", DbType.UInt16, (ushort)dho.Tickettype);
			param = AddParameter(command, isReusingCmd, ":MainAmt", DbType.Decimal, dho.MainAmt);
			// param still refers to the MainAmt parameter here, so precision and scale must be set
			// before param is reassigned on the next line.
			param.Precision = 39;
			param.Scale = 19;
			param = AddParameter(command, isReusingCmd, ":Description", DbType.String, dho.Description);
		}

		/// <summary>
		/// Add the UPDATE command's table column specific parameters for updating this row.
		/// </summary>
		/// <param name="groupNumber">The group number currently being updated.</param>
		/// <param name="baseDHO">DHO containing the information.</param>
		/// <param name="command">Command to be used for the operation.</param>
		/// <param name="dbOperation">Information about the current operation, including transaction, etc.</param>
		/// <param name="isReusingCmd">If this command being reused for many rows?</param>
		protected override void AddUpdateCommandParametersForDHO(int groupNumber, EntityDHO baseDHO, IDbCommand command, DbOperationContext dbOperation, bool isReusingCmd)
		{
			// Add a call to the base class, which adds values for the Unique_ID and Update_Times
			base.AddUpdateCommandParametersForDHO(groupNumber, baseDHO, command, dbOperation, isReusingCmd);
			
			IDbDataParameter param;

			AuditTrailDHO dho = (AuditTrailDHO)baseDHO;

			// Switch on the group to update. An appropriate exception is thrown below.
			if (groupNumber == (int)AuditTrailPropertyGroup.Default)
			{
				// The UPDATE text uses positional ? markers, so these parameters must be added in
				// the same order as the columns in GetUpdateColumnsForGroup. The names do not set
				// their position.
				param = AddParameter(command, isReusingCmd, ":TimeStamp", DbType.UInt32, dho.TimeStamp);
				param = AddParameter(command, isReusingCmd, ":UserID", DbType.String, dho.UserID);
				param = AddParameter(command, isReusingCmd, ":Reference", DbType.String, dho.Reference);
				param = AddParameter(command, isReusingCmd, ":TransID", DbType.String, dho.TransID);
				param = AddParameter(command, isReusingCmd, ":Action", DbType.UInt16, (ushort)dho.Action);
				param = AddParameter(command, isReusingCmd, ":Type", DbType.UInt16, (ushort)dho.Type);
				param = AddParameter(command, isReusingCmd, ":PostOrder", DbType.UInt32, dho.PostOrder);
				param = AddParameter(command, isReusingCmd, ":TicketType", DbType.UInt16, (ushort)dho.Tickettype);
				param = AddParameter(command, isReusingCmd, ":MainAmt", DbType.Decimal, dho.MainAmt);
				// Precision and scale are set on the MainAmt parameter just returned, and match
				// those used for insert and in AppendValueParameter.
				param.Precision = 39;
				param.Scale = 19;
				param = AddParameter(command, isReusingCmd, ":Description", DbType.String, dho.Description);

			}
			else
			{
				throw new ApplicationException(String.Format("Group {0} is not supported by {1}.",
					groupNumber.ToString(), GetType().Name));
			}
		}

		/// <summary>
		/// Returns the column name and parameter placeholder for the columns to be updated for the given group.
		/// For example, if the table had two columns, LastName and FirstName, the string returned should be:
		///      "LastName = ?, FirstName = ?"
		/// </summary>
		/// <param name="groupNumber">The access group to be represented.</param>
		/// <returns>A string containing the SQL necessary for constructing an UPDATE statement.</returns>
		protected override string GetUpdateColumnsForGroup(int groupNumber)
		{
			// Columns from the base come first, and a comma is added only when the base returned
			// something. A null base result is concatenated as just this group's list.
			string updateColumns = base.GetUpdateColumnsForGroup(groupNumber);

			// See if there is anything to separate this group from previous ones.
			if (updateColumns != null && updateColumns.Length != 0)
			{
				// Since update columns following non-empty are, if exist, groups,
				// separate it with a comma.
				updateColumns += ", ";
			}

			// Write default update portion of this group's field list for UPDATE statement.
			if (groupNumber == (int)AuditTrailPropertyGroup.Default)
			{
			// Each ? is filled in the order AddUpdateCommandParametersForDHO adds parameters after
			// the base ones. Keep both lists aligned when adding or moving a column.
			updateColumns += @"""TimeStamp"" = ?, ""UserID"" = ?, ""Reference"" = ?, ""TransID"" = ?, ""Action"" = ?, ""Type"" = ?, ""PostOrder"" = ?, ""TicketType"" = ?, ""MainAmt"" = ?, ""Description"" = ?";
			}
			else
			{
				// Only the Default group exists, so any other group number fails here, just as it
				// does in FillDHOFromReader and SelectFieldsForGroup.
				throw new ApplicationException(String.Format("Group {0} is not supported by {1}.",
					groupNumber.ToString(), GetType().Name));
			}

			return updateColumns;
		}
		#endregion

		#region Get/Set Methods
		/// <summary> This class is a singleton
		/// </summary>
		public static AuditTrailDLO Instance
		{
			get
			{
				if (s_DLO == null)
				{
					lock (s_syncRoot)
					{
						// This is checked again under the lock because another thread may have
						// created the instance between the first check and taking the lock.
						if (s_DLO == null)
						{
							s_DLO = new AuditTrailDLO();
						}
					}
				}
				return s_DLO;
			}
		}
		#endregion

		#region Private Members
		/// <summary>
		/// Static field initializers run before any static member is used, so this is set before
		/// Instance first locks on it, even though it is declared last.
		/// </summary>
		private static object s_syncRoot = new Object();

		#endregion
	}
}
