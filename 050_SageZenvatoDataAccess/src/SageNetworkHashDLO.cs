using System;
using System.Data;

using Sage.Zenvato.DataAccess;
using Sage.Zenvato.DataTypes;
using Sage.Zenvato.DataTypes.PropertyEnums;

using Sage.DALRONO.RALNONO.Framework.Common;
using Sage.DALRONO.RALNONO.Framework.DataTypes;
using Sage.DALRONO.RALNONO.Framework.DataAccess;

namespace Sage.Zenvato.DataAccess
{
	/// <summary>
	/// Contains methods for accessing, and manipulating, data which is in the
	/// SageNetworkHash table.
	/// </summary>
	public class SageNetworkHashDLO : ZenvatoDLO
	{
		#region Constructors
		/// <summary>
		/// Protected constructor.
		/// </summary>
		protected SageNetworkHashDLO() : base()
		{}
		#endregion

		#region Public
		#region Properties
		/// <summary>
		/// Gets the name of the table associated with this DLO.
		/// </summary>
		public override string TableName
		{
			get
			{
				return "SageNetworkHash";
			}
		}

		/// <summary>
		/// Gets the names of the columns which make up the primary key for this
		/// DLO's table.
		/// </summary>
		public override string PrimaryKeyColumnNames
		{
			get
			{
				// Both key columns are quoted here.
				return ("\"DataType\""
					  + ", "
					  + "\"ErpKey\"");
			}
		}
		#endregion
		//
		// Public: CRUD access methods
		// 
		#region CreateDHO
		/// <summary>
		/// Returns a new DHO for this DLO.
		/// </summary>
		/// <returns></returns>
		public override Sage.DALRONO.RALNONO.Framework.DataAccess.EntityDHO CreateDHO()
		{
			return new SageNetworkHashDHO();
		}
		#endregion

		#region GetKeyFromReader
		/// <summary>
		/// Gets key from data reader.
		/// </summary>
		/// <param name="reader">The reader.</param>
		/// <returns>KeyInfoBase instance.</returns>
		public override KeyInfoBase GetKeyFromReader(IDataRecord reader)
		{
			ushort dataType = GetUInt16(reader, 0);
			String erpKey = GetString(reader, 1);

			return new KeyInfo< ushort, string>(dataType, erpKey);
		}
		#endregion
		//
		//  Public: PropertyEnum / Column name translation methods
		//
		#region ColumnNameFromEnum
		/// <summary>
		/// Converts the given property enum member to its corresponding column
		/// name.
		/// </summary>
		/// <param name="value">The enum member to convert.</param>
		/// <returns>The corresponding column name.</returns>
		public override string ColumnNameFromEnum(System.Enum value)
		{
			string columnName = null;
			// Unmapped enum values fall through and return null rather than throwing.
			switch ( (SageNetworkHashProperty) value )
			{
				case SageNetworkHashProperty.DataType:
					columnName = "DataType";
					break;
				case SageNetworkHashProperty.DataHash:
					columnName = "DataHash";
					break;
				case SageNetworkHashProperty.ErpKey:
					columnName = "ErpKey";
					break;
				case SageNetworkHashProperty.ReferenceKey:
					columnName = "ReferenceKey";
					break;
				case SageNetworkHashProperty.SyncStatusKey:
					columnName = "SyncStatusKey";
					break;
				case SageNetworkHashProperty.ReferenceDeleted:
					columnName = "ReferenceDeleted";
					break;
				case SageNetworkHashProperty.ReferenceRevision:
					columnName = "ReferenceRevision";
					break;
			}
			return columnName;
		}
		#endregion
		
		#region ColumnNameFromProperty
		/// <summary>
		/// Converts the given DHO property name to its corresponding column
		/// name.
		/// </summary>
		/// <param name="propertyName">The name of the property to convert.</param>
		/// <returns>The corresponding column name.</returns>
		public override string ColumnNameFromProperty(string propertyName)
		{
			string columnName = null;
			switch ( propertyName )
			{
				case "DataType":
					columnName = "DataType";
					break;
				case "DataHash":
					columnName = "DataHash";
					break;
				case "ErpKey":
					columnName = "ErpKey";
					break;
				case "ReferenceKey":
					columnName = "ReferenceKey";
					break;
				case "SyncStatusKey":
					columnName = "SyncStatusKey";
					break;
				case "ReferenceDeleted":
					columnName = "ReferenceDeleted";
					break;
				case "ReferenceRevision":
					columnName = "ReferenceRevision";
					break;
			}
			return columnName;
		}
		#endregion
		#endregion

		#region Protected
		// 
		//  Protected: Overridable columns & value parameter generation methods
		//
		#region AppendValueParameter
		/// <summary>
		/// For the given sort order get the corresponding DHO's property value
		/// and add a new parameter to the command with that value. (Thus later
		/// the value will be tied to its corresponding column/property name.)
		/// </summary>
		/// <param name="command">
		/// The command to which to add the parameter.
		/// </param>
		/// <param name="parameterName">
		/// The name of the parameter as it should appear in the command.
		/// </param>
		/// <param name="sortOrder">
		/// The sort order describing which property is to have its value added
		/// as a parameter.
		/// </param>
		/// <param name="dho">The DHO containing the property to be added.</param>
		/// <returns>
		/// Returns the parameter which was added to the command.
		/// </returns>
		protected override IDbDataParameter AppendValueParameter(
			IDbCommand command, string parameterName, PropertySortOrder sortOrder,
			EntityDHO dho)
		{
			SageNetworkHashDHO localDHO = (SageNetworkHashDHO) dho;
			IDbDataParameter parameter = command.CreateParameter();
			switch ( (SageNetworkHashProperty) sortOrder.Property )
			{
				case SageNetworkHashProperty.DataType:
					parameter.Value = localDHO.DataType;
					parameter.DbType = DbType.UInt16;
					break;
				case SageNetworkHashProperty.DataHash:
					parameter.Value = localDHO.DataHash;
					parameter.DbType = DbType.String;
					parameter.Size = 64;
					break;
				case SageNetworkHashProperty.ErpKey:
					parameter.Value = localDHO.ErpKey;
					parameter.DbType = DbType.String;
					parameter.Size = 64;
					break;
				case SageNetworkHashProperty.ReferenceKey:
					parameter.Value = localDHO.ReferenceKey.ToByteArray();
					// ReferenceKey and SyncStatusKey are sent with DbType.Binary and a size of 16,
					// which is the byte length of a Guid. They are read back with GetGuid.
					parameter.DbType = DbType.Binary;
					parameter.Size = 16;
					break;
				case SageNetworkHashProperty.SyncStatusKey:
					parameter.Value = localDHO.SyncStatusKey.ToByteArray();
					parameter.DbType = DbType.Binary;
					parameter.Size = 16;
					break;
				case SageNetworkHashProperty.ReferenceDeleted:
					parameter.Value = localDHO.ReferenceDeleted;
					parameter.DbType = DbType.Byte;
					break;
				case SageNetworkHashProperty.ReferenceRevision:
					parameter.Value = localDHO.ReferenceRevision;
					parameter.DbType = DbType.UInt32; 
					break;
				// Only the seven SageNetworkHash properties are mapped. Any other property enum
				// value fails here.
				default:
					throw new InvalidCastException("Unknown property given.");
			}
			parameter.ParameterName = parameterName;
			command.Parameters.Add(parameter);
			return parameter;
		}
		#endregion
		//
		// Protected: Utility/Helper methods
		// 
		#region LookupKeyColumnNames
		/// <summary>
		/// Finds the DB column names corresponding to the key type provided.
		/// </summary>
		/// <param name="key">The DHO key to use.</param>
		/// <returns>
		/// Returns a string array which contains the DB column names in the
		/// same order as the original key values and types.
		/// </returns>
		protected override string[] LookupKeyColumnNames(KeyInfoBase key)
		{
			string[] columnNames = null;
			
			// Only the (ushort, string) key type for DataType and ErpKey is accepted. Any other
			// key type is logged and rejected.
			if ( key is KeyInfo< ushort, string> )
			{
				columnNames = new string[]
				{
					"DataType",
					"ErpKey"
				};
			}
			else
			{
				Log.Error(LogFile.LogCategory.DataAccess, "Bad key type given for SageNetworkHash");
				throw new ArgumentException("Unknown key type", "key");
			}
			return columnNames;
		}
		#endregion

		#region ValidateKeyLengths
		/// <summary>
		/// Checks whether the internals of the given key would fit within their
		/// database containers.
		/// </summary>
		/// <param name="key">The key to check.</param>
		/// <returns>True if they fit in their containers, false if not.</returns>
		protected override bool ValidateKeyLengths(KeyInfoBase key)
		{
			bool fits = true;

			string[] columnNames = this.LookupKeyColumnNames(key);

			// The index is shared between the column-name array and key.KeyValue. This only works
			// because LookupKeyColumnNames lists columns in the same order as the key's generic
			// arguments: DataType at 0, ErpKey at 1.
			for ( int columnNameIdx = 0; columnNameIdx < columnNames.Length; ++columnNameIdx )
			{
				string columnName = columnNames[columnNameIdx];
				switch ( columnName )
				{
					case "ErpKey":
						fits = ((key.KeyValue(columnNameIdx) as string).Length <= 64);
						break;
				}
				// The loop stops at the first column that does not fit. Without the break, a later
				// column that does fit could reset fits to true and hide an overflow.
				if ( fits == false )
				{
					break;
				}
			}
			return fits;
		}
		#endregion
		//
		// Protected: row/dho reading methods
		// 
		#region GetKeyFromReader
		/// <summary>
		/// Gets key from data reader.
		/// </summary>
		/// <param name="reader">The reader.</param>
		/// <param name="keyInfoType">The type of key info to check.</param>
		/// <returns>KeyInfoBase instance.</returns>
		protected override KeyInfoBase GetKeyFromReader(IDataRecord reader, KeyInfoBase keyInfoType)
		{
			KeyInfoBase key = null;

			// Only construct key if reader's data type matches requested key type.
			// (Caller iterates over all possible key types until match found.)
			if ( keyInfoType is KeyInfo< ushort, string > )
			{
				ushort dataType = GetUInt16(reader, 0);
				String erpKey = GetString(reader, 1);

				key = new KeyInfo<ushort, string>(dataType, erpKey);
			}
			else
			{
				key = base.GetKeyFromReader(reader, keyInfoType);
			}
			return key;
		}
		#endregion

		#region FillDHOFromReader
		/// <summary>
		/// Gets the current row of the datareader and sets the DHO instance
		/// for the properties in the group.
		/// </summary>
		/// <param name="groupNumber">The group for which to set properties.</param>
		/// <param name="record">The data record from which to get values.</param>
		/// <param name="baseDHO">
		/// The DHO for which to set the properties.
		/// </param>
		/// <param name="currentColumn">
		/// IN: The number of the column at which to start setting properties.
		/// OUT: The number of the next column from which to get values.
		/// </param>
		protected override void FillDHOFromReader(int groupNumber, IDataRecord record,
			EntityDHO baseDHO, ref int currentColumn)
		{
			// Always let base DLO handle its parts.
			base.FillDHOFromReader(groupNumber, record, baseDHO, ref currentColumn);
			SageNetworkHashDHO dho = (SageNetworkHashDHO)baseDHO;
			if ( groupNumber == 0 )
			{
				// Note: Order is significant, columns must
				// be in order they appear in the table.
				dho.DataType = GetUInt16(record, currentColumn++);
				dho.DataHash = GetString(record, currentColumn++);
				dho.ErpKey = GetString(record, currentColumn++);
				dho.ReferenceKey = GetGuid(record, currentColumn++);
				dho.SyncStatusKey = GetGuid(record, currentColumn++);
				dho.ReferenceDeleted = GetBooleanByte(record, currentColumn++);
				dho.ReferenceRevision = GetUInt32(record, currentColumn++);
				// The DHO is marked unchanged because its values were just loaded from the row.
				// Without this, a fresh load would look modified and could be written back.
				dho.IsUnchanged = true;
			}
			else
			{
				// Only group 0 exists for this table. Any other group number throws.
				throw new ApplicationException(
					String.Format("Group {0} is not supported by {1}.",
					groupNumber.ToString(),
					this.GetType().Name));
			}
		}
		#endregion

		#region SelectFieldsForGroup
		/// <summary>
		/// Gets the portion of a select statement which gets the fields for
		/// the given group.
		/// </summary>
		/// <param name="groupNumber">The group for which to get fields.</param>
		/// <returns>
		/// Returns a string containing the portion of a select statement which
		/// gets the fields for the given group.
		/// </returns>
		protected override string SelectFieldsForGroup(int groupNumber)
		{
			// The base fields come first and a comma joins the two parts only when the base
			// returned something. With an empty base, the list starts directly with "DataType".
			string selectFields = base.SelectFieldsForGroup(groupNumber);
			if ( (selectFields != null) && (selectFields.Length > 0) )
			{
				selectFields += ", ";
			}
			if ( groupNumber == 0 )
			{
				selectFields += "\""
					+ "DataType" + "\", "
					+ "\""
					+ "DataHash" + "\", "
					+ "\""
					+ "ErpKey" + "\", "
					+ "\""
					+ "ReferenceKey" + "\", "
					+ "\""
					+ "SyncStatusKey" + "\", "
					+ "\""
					+ "ReferenceDeleted" + "\", "
					+ "\""
					+ "ReferenceRevision" + "\"";
			}
			else
			{
				throw new ApplicationException(
					String.Format("Group {0} is not supported by {1}.",
					groupNumber.ToString(),
					this.GetType().Name));
			}
			return selectFields;
		}
		#endregion

		//
		// Protected: parameter adding methods
		//

		#region AddInsertCommandParametersForDHO
		/// <summary>
		/// Add all the parameters required for an insert command.
		/// </summary>
		/// <param name="baseDHO">
		/// The DHO containing the data with which to fill the insert.
		/// </param>
		/// <param name="command">The command to which to add parameters.</param>
		/// <param name="dbOperation">
		/// The database operation being performed.
		/// </param>
		/// <param name="isReusingCmd">Whether or not the command is being
		/// reused.</param>
		protected override void AddInsertCommandParametersForDHO(EntityDHO baseDHO,
			IDbCommand command, DbOperationContext dbOperation, bool isReusingCmd)
		{
			// 
			//  Add the fields specified by the base class first.
			//
			base.AddInsertCommandParametersForDHO(baseDHO, command,
				dbOperation, isReusingCmd);

			// 
			//  Add the fields specified by this DLO.
			//
			IDbDataParameter parameter;
			SageNetworkHashDHO dho = (SageNetworkHashDHO) baseDHO;
			// The order here matches the update SET order, not the SELECT order in
			// FillDHOFromReader. Any insert text built positionally must list columns in this same
			// sequence.
			parameter = AddParameter(command,
				isReusingCmd,
				":DataType",
				DbType.UInt16,
				dho.DataType);
			parameter = AddParameter(command,
				isReusingCmd,
				":ErpKey",
				DbType.String,
				dho.ErpKey);
			parameter = AddGuidParameter(command,
				isReusingCmd,
				":SyncStatusKey",
				dho.SyncStatusKey);
			parameter = AddParameter(command,
				isReusingCmd,
				":DataHash",
				DbType.String,
				dho.DataHash);
			parameter = AddGuidParameter(command,
				isReusingCmd,
				":ReferenceKey",
				dho.ReferenceKey);
			parameter = AddParameter(command,
				isReusingCmd,
				":ReferenceRevision",
				DbType.UInt32,
				dho.ReferenceRevision);
			parameter = AddParameter(command,
				isReusingCmd,
				":ReferenceDeleted",
				DbType.Byte,
				dho.ReferenceDeleted);
		}
		#endregion

		#region AddUpdateCommandParametersForDHO
		/// <summary>
		/// Adds value parameters for all the fields in a group which are
		/// updated with their corresponding value from the DHO instance.
		/// </summary>
		/// <param name="groupNumber">
		/// The group for which to add parameters.
		/// </param>
		/// <param name="baseDHO">
		/// The DHO from which to take the values.
		/// </param>
		/// <param name="command">The command to which to add parameters.</param>
		/// <param name="dbOperation">
		/// The database operation being performed.
		/// </param>
		/// <param name="isReusingCmd">Whether or not the command is being
		/// reused.</param>
		protected override void AddUpdateCommandParametersForDHO(int groupNumber,
			EntityDHO baseDHO,
			IDbCommand command, DbOperationContext dbOperation, bool isReusingCmd)
		{
			base.AddUpdateCommandParametersForDHO(groupNumber, baseDHO,
				command, dbOperation, isReusingCmd);
			IDbDataParameter parameter;
			SageNetworkHashDHO dho = (SageNetworkHashDHO) baseDHO;
			if ( groupNumber == 0 )
			{
				parameter = AddParameter(command,
					isReusingCmd,
					":DataType",
					DbType.UInt16,
					dho.DataType);
				parameter = AddParameter(command,
					isReusingCmd,
					":ErpKey",
					DbType.String,
					dho.ErpKey);
				parameter = AddGuidParameter(command,
					isReusingCmd,
					":SyncStatusKey",
					dho.SyncStatusKey);
				parameter = AddParameter(command,
					isReusingCmd,
					":DataHash",
					DbType.String,
					dho.DataHash);
				parameter = AddGuidParameter(command,
					isReusingCmd,
					":ReferenceKey",
					dho.ReferenceKey);
				parameter = AddParameter(command,
					isReusingCmd,
					":ReferenceRevision",
					DbType.UInt32,
					dho.ReferenceRevision);
				parameter = AddParameter(command,
					isReusingCmd,
					":ReferenceDeleted",
					DbType.Byte,
					dho.ReferenceDeleted);
			}
			else
			{
				throw new ApplicationException(
					String.Format("Group {0} is not supported by {1}.",
					groupNumber.ToString(),
					this.GetType().Name));
			}
		}
		#endregion

		#region AddUpdateWhereParametersForDHO
		/// <summary>
		/// Adds value parameters for all the fields in a group which are used
		/// in an update where clause with their corresponding value from the
		/// DHO instance.
		/// </summary>
		/// <param name="groupNumber">
		/// The group for which to add parameters.
		/// </param>
		/// <param name="baseDHO">
		/// The DHO from which to take the values.
		/// </param>
		/// <param name="command">The command to which to add parameters.</param>
		/// <param name="dbOperation">
		/// The database operation being performed.
		/// </param>
		/// <param name="isReusingCmd">Whether or not the command is being
		/// reused.</param>
		protected override void AddUpdateWhereParametersForDHO(int groupNumber,
			EntityDHO baseDHO, IDbCommand command, DbOperationContext dbOperation,
			bool isReusingCmd)
		{
			base.AddUpdateWhereParametersForDHO(groupNumber, baseDHO, command,
				dbOperation, isReusingCmd);
			IDbDataParameter parameter;
			SageNetworkHashDHO dho = (SageNetworkHashDHO) baseDHO;
			// These must be added after the SET parameters and in the order DataType then ErpKey.
			// That matches the two "?" marks in GetWhereClause, which come after the SET list in
			// the statement.
			parameter = AddParameter(command,
				isReusingCmd,
				":WhDataType",
				DbType.UInt16,
				dho.DataType);
			parameter = AddParameter(command,
				isReusingCmd,
				":WhErpKey",
				DbType.String,
				dho.ErpKey);
		}
		#endregion

		//
		// Protected: SQL text assembly methods
		// 
		#region GetUpdateColumnsForGroup
		/// <summary>
		/// Returns the columns in a form suitable for use in a set clause of
		/// an update statement.
		/// </summary>
		/// <param name="groupNumber">
		/// The property group for which to get the columns.
		/// </param>
		/// <returns>
		/// Returns the columns for the given group properties in a string, each
		/// column is followed by a comma.
		///
		/// For example:
		/// "column1", "column2", ...
		/// </returns>
		protected override string GetUpdateColumnsForGroup(int groupNumber)
		{
			string groupUpdateColumns = base.GetUpdateColumnsForGroup(groupNumber);
			if ( (groupUpdateColumns != null) && (groupUpdateColumns.Length > 0) )
			{
				groupUpdateColumns += ", ";
			}
			if ( groupNumber == 0 )
			{
				// The "?" placeholders are positional, so the parameters must be added in this
				// exact order. AddUpdateCommandParametersForDHO adds DataType, ErpKey,
				// SyncStatusKey, DataHash, ReferenceKey, ReferenceRevision, ReferenceDeleted.
				// Reordering either list alone binds values to the wrong columns.
				groupUpdateColumns
					+= "\"" + "DataType" + "\""
					+ " = ?, "
					+ "\"" + "ErpKey" + "\""
					+ " = ?, "
					+ "\"" + "SyncStatusKey" + "\""
					+ " = ?, "
					+ "\"" + "DataHash" + "\""
					+ " = ?, "
					+ "\"" + "ReferenceKey" + "\""
					+ " = ?, "
					+ "\"" + "ReferenceRevision" + "\""
					+ " = ?, "
					+ "\"" + "ReferenceDeleted" + "\""
					+ " = ?";
			}
			else
			{
				throw new ApplicationException(
					String.Format("Group {0} is not supported by {1}.",
					groupNumber.ToString(),
					this.GetType().Name));
			}
			return groupUpdateColumns;
		}
		#endregion

		#region GetWhereClause
		/// <summary>
		/// Returns the where clause for this DLO.
		/// </summary>
		/// <returns>The where clause for this DLO.</returns>
		protected override string GetWhereClause()
		{
			string whereClause = base.GetWhereClause();
			// The base clause, if any, is wrapped in parentheses and combined with AND. An empty
			// base clause therefore yields only "DataType = ? AND ErpKey = ?", with no leading
			// AND.
			const string ownTableWhereClause = "\""
				+ "DataType"
				+ "\" = ?"
				+ " AND "
				+ "\""
				+ "ErpKey"
				+ "\" = ?";
			if ( (whereClause == null) || (whereClause.Length == 0) )
			{
				whereClause = ownTableWhereClause;
			}
			else
			{
				whereClause = String.Format("({0}) AND ({1})",
					whereClause, ownTableWhereClause);
			}
			return whereClause;
		}
		#endregion
		#endregion
		#region Singleton
		/// <summary>
		/// Gets the single instance of this class.
		/// </summary>
		public static SageNetworkHashDLO Instance
		{
			get
			{
				// This uses double-checked locking. The field is volatile, so a thread that skips
				// the lock still sees a fully constructed instance. Only one instance is ever
				// created.
				if ( s_DLO == null )
				{
					lock ( SageNetworkHashDLO.s_syncRoot )
					{
						if ( s_DLO == null )
						{
							s_DLO = new SageNetworkHashDLO();
						}
					}
				}
				return s_DLO;
			}
		}
		#endregion

		//
		// Private fields
		//
		private const uint LENGTH_ERP_KEY  = 64;

		private static object s_syncRoot = new Object();
		private static volatile SageNetworkHashDLO s_DLO = null;
	}
}
