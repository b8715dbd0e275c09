/*
 * Maps UserPreferenceDHO objects to the "UserPreference" table through one shared instance. It
 * turns properties into column names, builds the select, insert, update and where SQL text, and
 * binds DHO values to command parameters. The placeholders are positional '?' marks, so the order
 * of the Add...Parameter calls must match the column order in the matching SQL string. Updates
 * match the stored LastUpdateCounter and store it plus one. A row can be looked up by its
 * three-part key or by its Guid. ConvertOnDemand drops the table's four indexes and recreates
 * them.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using Sage.DALRONO.RALNONO.Framework.Common;
using Sage.DALRONO.RALNONO.Framework.DataAccess;
using Sage.DALRONO.RALNONO.Framework.DataTypes;
using Sage.Zenvato.Common;
using Sage.Zenvato.DataTypes;
using Sage.Zenvato.DataTypes.PropertyEnums;
namespace Sage.Zenvato.DataAccess
{
	public class UserPreferenceDLO : Sage.Zenvato.DataAccess.ZenvatoDLO
	{
		/// <summary>
		/// Maximum key lengths. ValidateKeyLengths checks keys against them, and
		/// AppendValueParameter uses them as parameter sizes.
		/// </summary>
		private const uint LENGTH_CATEGORY_ID = 20;

		private const uint LENGTH_USER_ID = 16;

		private const uint LENGTH_PREFERENCE_KEY_ID = 50;
		/// <summary>
		/// Volatile, so the double-checked lock in Instance never hands out a reference before the
		/// constructor has finished.
		/// </summary>
		private static volatile Sage.Zenvato.DataAccess.UserPreferenceDLO s_DLO;
		private static object s_syncRoot = new Object();


		/// <summary>
		/// Index names used only by ConvertOnDemand, both when dropping and when recreating the
		/// indexes.
		/// </summary>
		private const string BY_USER_ID = "ByUserID";

		private const string BY_CATEGORY_ID = "ByCategoryID";

		private const string BY_CAT_USER_PREF_KEY = "ByCatUserPrefKey";

		private const string BY_GUID = "ByGuid";





		/// <summary>
		/// Protected, so outside code gets the instance through the Instance property.
		/// </summary>
		protected UserPreferenceDLO()
		{
		}

		public override string TableName
		{
			get
			{
				return "UserPreference";
			}
		}
		public override string PrimaryKeyColumnNames
		{
			get
			{
				// Column names are double-quoted here, unlike in the insert text built by
				// GetInsertCommandForGroup.
				return "\"CategoryID\", \"UserID\", \"PreferenceKeyID\"";
			}
		}

		public override string RevisionColumnNames
		{
			get
			{
				return "LastUpdateCounter";
			}
		}

		public override Sage.DALRONO.RALNONO.Framework.DataAccess.EntityDHO CreateDHO()
		{
			return new Sage.Zenvato.DataAccess.UserPreferenceDHO();
		}
		/// <summary>
		/// Expects the reader's first three columns to be CategoryID, UserID and PreferenceKeyID,
		/// in that order.
		/// </summary>
		public override KeyInfoBase GetKeyFromReader(IDataRecord reader)
		{
			string categoryId = EntityDLO.GetString(reader, 0);
			string userId = EntityDLO.GetString(reader, 1);
			string prefKeyId = EntityDLO.GetString(reader, 2);
			return new KeyInfo<string, string, string>(categoryId, userId, prefKeyId);
		}
		public override string ColumnNameFromEnum(Enum value)
		{
			string column = null;
			// Property values with no case here leave column null, and the caller receives null.
			switch ((UserPreferenceProperty)value)
			{
			
				case UserPreferenceProperty.CategoryID:
					column = "CategoryID";
					break;
				case UserPreferenceProperty.Guid:
					column = "Guid";
					break;
				case UserPreferenceProperty.IntegerPreferenceKeyValue:
					column = "IntPrefKeyValue";
					break;
				case UserPreferenceProperty.Size:
					column = "Size";
					break;
				case UserPreferenceProperty.Revision:
					column = "LastUpdateCounter";
					break;
				case UserPreferenceProperty.StringPreferenceKeyValue:
					column = "StrPrefKeyValue";
					break;
				case UserPreferenceProperty.UserID:
					column = "UserID";
					break;
				case UserPreferenceProperty.PreferenceKeyID:
					column = "PreferenceKeyID";
					break;
				case UserPreferenceProperty.VarType:
					column = "VarType";
					break;


			}
			return column;
		}
		/// <summary>
		/// Uses the same mapping as ColumnNameFromEnum, keyed by property name; an unknown name
		/// returns null.
		/// </summary>
		public override string ColumnNameFromProperty(string propertyName)
		{
			string column = null;
			switch (propertyName)
			{
			
				case "CategoryID":
					column = "CategoryID";
					break;
				case "Guid":
					column = "Guid";
					break;
				case "IntegerPreferenceKeyValue":
					column = "IntPrefKeyValue";
					break;
				case "Size":
					column = "Size";
					break;
				case "Revision":
					column = "LastUpdateCounter";
					break;
				case "StringPreferenceKeyValue":
					column = "StrPrefKeyValue";
					break;
				case "UserID":
					column = "UserID";
					break;
				case "PreferenceKeyID":
					column = "PreferenceKeyID";
					break;
				case "VarType":
					column = "VarType";
					break;


			}
			return column;
		}

		protected override IDbDataParameter AppendValueParameter(IDbCommand command, string parameterName, PropertySortOrder sortOrder, EntityDHO dho)
		{

			UserPreferenceDHO objectParam = (UserPreferenceDHO)dho;
			IDbDataParameter paramValue = command.CreateParameter();
			// Only seven properties are handled. IntegerPreferenceKeyValue,
			// StringPreferenceKeyValue and any other value reach the default case and throw.
			switch ((UserPreferenceProperty)(sortOrder.Property))
			{
			
				case UserPreferenceProperty.CategoryID:
					paramValue.Value = objectParam.CategoryID;
					paramValue.DbType = DbType.String;
					paramValue.Size = (int)LENGTH_CATEGORY_ID;
					break;
				case UserPreferenceProperty.Guid:
					// The Guid is bound as its 16-byte array form with a binary type.
					paramValue.Value = objectParam.Guid.ToByteArray();
					paramValue.DbType = DbType.Binary;
					paramValue.Size = 16;
					break;
				case UserPreferenceProperty.Size:
					paramValue.Value = objectParam.Size;
					paramValue.DbType = DbType.UInt32;
					break;
				case UserPreferenceProperty.Revision:
					paramValue.Value = objectParam.Revision;
					paramValue.DbType = DbType.UInt32;
					break;
				case UserPreferenceProperty.UserID:
					paramValue.Value = objectParam.UserID;
					paramValue.DbType = DbType.String;
					paramValue.Size = 16;
					break;
				case UserPreferenceProperty.PreferenceKeyID:
					paramValue.Value = objectParam.PreferenceKeyID;
					paramValue.DbType = DbType.String;
					paramValue.Size = (int)LENGTH_PREFERENCE_KEY_ID;
					break;
				case UserPreferenceProperty.VarType:
					paramValue.Value = objectParam.VarType;
					paramValue.DbType = DbType.UInt32;
					break;


				default:
					throw new InvalidCastException("Unknown property given.");
			}
			paramValue.ParameterName = parameterName;
			command.Parameters.Add(paramValue);
			return paramValue;
		}

		protected override List<Sage.DALRONO.RALNONO.Framework.DataAccess.EntityDHO> LoadRangeInternal(ICollection keys, DbOperationContext dbOperation, EntitySortOrder order)
		{
			// Zero keys or one key go on to the base loader; two or more keys throw before any
			// query runs.
			if (keys.Count > 1)
			{
				throw new InvalidOperationException("UserPreference cannot be used in a collection");
			}
			return base.LoadRangeInternal(keys, dbOperation, order);
		}
		protected override string[] LookupKeyColumnNames(KeyInfoBase key)
		{
			string[] column = null;
			// Two key shapes are accepted: the three-string composite key and a single Guid key.
			// The returned names line up index for index with the key's values.
			if (key is KeyInfo<string, string, string>)
			{
				column = new string[] {
					"CategoryID",
					"UserID",
					"PreferenceKeyID"
				};
			}
			else if (key is KeyInfo<Guid>)
			{
				column = new string[] {
					"Guid"
				};
			}
			else
			{
				// Any other key shape is logged and then rejected with an ArgumentException.
				Log.Error(LogFile.LogCategory.DBIO, "Bad key type given for UserPreference");
				throw new ArgumentException("Unknown key type", "key");
			}
			return column;
		}
		protected override bool ValidateKeyLengths(KeyInfoBase key)
		{
			bool result = true;
			string[] columnNames = this.LookupKeyColumnNames(key);
			// Checks each string part against its limit. For example, a 17-character UserID fails
			// because 17 is greater than LENGTH_USER_ID (16). A Guid key matches no case, so
			// result stays true.
			for (int keyIndex = 0;  keyIndex < columnNames.Length;  keyIndex ++)
			{
				switch (columnNames[keyIndex])
				{
					case "CategoryID":
						result = (key.KeyValue(keyIndex) as string).Length <= LENGTH_CATEGORY_ID;
						break;
					case "UserID":
						result = (key.KeyValue(keyIndex) as string).Length <= LENGTH_USER_ID;
						break;
					case "PreferenceKeyID":
						result = (key.KeyValue(keyIndex) as string).Length <= LENGTH_PREFERENCE_KEY_ID;
						break;
				}
				// Stopping at the first failure keeps a later column from overwriting a false
				// result.
				if (false == result)
				{
					break;
				}
			}
			return result;
		}
		protected override KeyInfoBase GetKeyFromReader(IDataRecord reader, KeyInfoBase keyInfoType)
		{
			KeyInfoBase actualKey = null;

			// The composite key is read from columns 0 to 2 here; every other key type is handled
			// by the base class.
			if (keyInfoType is KeyInfo<string, string, string>)
			{
				string categoryId = EntityDLO.GetString(reader, 0);
				string userId = EntityDLO.GetString(reader, 1);
				string prefKeyId = EntityDLO.GetString(reader, 2);
				actualKey = new KeyInfo<string, string, string>(categoryId, userId, prefKeyId);
			}
			else {
				actualKey = base.GetKeyFromReader(reader, keyInfoType);
			}
			return actualKey;
		}

		protected override void FillDHOFromReader(int groupNumber, IDataRecord record, EntityDHO baseDHO, ref int currentColumn)
		{
			// The base class reads its own columns first and advances currentColumn past them, so
			// this group's columns start after those.
			base.FillDHOFromReader(groupNumber, record, baseDHO, ref currentColumn);
			UserPreferenceDHO dho = (UserPreferenceDHO)baseDHO;
			switch (groupNumber)
			{
				case 0:
					// These nine reads must follow the column order written by
					// SelectFieldsForGroup exactly. Each call moves currentColumn on by one.
					dho.CategoryID = EntityDLO.GetString(record, currentColumn++);
					dho.Guid = EntityDLO.GetGuid(record, currentColumn++);
					dho.IntegerPreferenceKeyValue = EntityDLO.GetInt32(record, currentColumn++);
					dho.Size = EntityDLO.GetUInt32(record, currentColumn++);
					// The stored LastUpdateCounter becomes the object's revision number, which
					// later update WHERE clauses compare against.
					dho.MyRevision.RevisionNumber = EntityDLO.GetUInt32(record, currentColumn++);
					dho.StringPreferenceKeyValue = EntityDLO.GetString(record, currentColumn++);
					dho.UserID = EntityDLO.GetString(record, currentColumn++);
					dho.PreferenceKeyID = EntityDLO.GetString(record, currentColumn++);
					dho.VarType = EntityDLO.GetUInt32(record, currentColumn++);

					// Set after every setter has run, so the freshly loaded object is marked
					// unchanged.
					dho.IsUnchanged = true;
					break;
				default:
					throw new ApplicationException(String.Format("Group {0} is not supported by {1}.", groupNumber.ToString(), this.GetType().Name));
			}
		}
		protected override string SelectFieldsForGroup(int groupNumber)
		{
			// The base fields come first, followed by a comma when there are any, so the column
			// positions line up with FillDHOFromReader.
			string fields = base.SelectFieldsForGroup(groupNumber);
			if (fields != null && fields.Length > 0)
			{
				fields += ", ";
			}
			switch (groupNumber)
			{
				case 0:
					fields += "\"CategoryID\", \"Guid\", \"IntPrefKeyValue\", \"Size\", \"LastUpdateCounter\", \"StrPrefKeyValue\", \"UserID\", \"PreferenceKeyID\", \"VarType\"";
					break;

				default:
					throw new ApplicationException(String.Format("Group {0} is not supported by {1}.", groupNumber.ToString(), this.GetType().Name));
			}
			return fields;
		}

		protected override void AddInsertCommandParametersForDHO(EntityDHO baseDHO, IDbCommand command, DbOperationContext dbOperation, bool isReusingCmd)
		{
			// Parameter order must follow the column list in GetInsertCommandForGroup, because its
			// placeholders are positional '?' marks.
			base.AddInsertCommandParametersForDHO(baseDHO, command, dbOperation, isReusingCmd);
			IDbDataParameter param;
			UserPreferenceDHO dho = (UserPreferenceDHO)baseDHO;
			param = AddParameter(command, isReusingCmd, ":CategoryID", DbType.String, dho.CategoryID);
			param = AddParameter(command, isReusingCmd, ":UserID", DbType.String, dho.UserID);
			param = AddParameter(command, isReusingCmd, ":PreferenceKeyID", DbType.String, dho.PreferenceKeyID);
			param = AddGuidParameter(command, isReusingCmd, ":Guid", dho.Guid);
			// A new row is stored with the revision plus one; for example, an object at revision 0
			// is inserted with counter 1.
			param = AddParameter(command, isReusingCmd, ":LastUpdateCounter", DbType.UInt32, dho.MyRevision.RevisionNumber + 1);
			param = AddParameter(command, isReusingCmd, ":VarType", DbType.UInt32, dho.VarType);
			param = AddParameter(command, isReusingCmd, ":IntPrefKeyValue", DbType.Int32, dho.IntegerPreferenceKeyValue);
			param = AddLongvarcharParameter(command, isReusingCmd, ":StrPrefKeyValue", dho.StringPreferenceKeyValue);
			param = AddParameter(command, isReusingCmd, ":Size", DbType.UInt32, dho.Size);
		}
		protected override void AddUpdateCommandParametersForDHO(int groupNumber, EntityDHO baseDHO, IDbCommand command, DbOperationContext dbOperation, bool isReusingCmd)
		{
			// Base parameters are added first, matching the base columns that
			// GetUpdateColumnsForGroup puts before this group's columns.
			base.AddUpdateCommandParametersForDHO(groupNumber, baseDHO, command, dbOperation, isReusingCmd);
			IDbDataParameter param;
			UserPreferenceDHO dho = (UserPreferenceDHO)baseDHO;
			switch (groupNumber)
			{
				case 0:
					param = AddParameter(command, isReusingCmd, ":CategoryID", DbType.String, dho.CategoryID);
					param = AddParameter(command, isReusingCmd, ":UserID", DbType.String, dho.UserID);
					param = AddParameter(command, isReusingCmd, ":PreferenceKeyID", DbType.String, dho.PreferenceKeyID);
					param = AddGuidParameter(command, isReusingCmd, ":Guid", dho.Guid);
					// The SQL sets the counter to "? + 1", so passing the current revision stores
					// one more; for example, revision 4 is stored as 5.
					param = AddParameter(command, isReusingCmd, ":LastUpdateCounter", DbType.UInt32, dho.MyRevision.RevisionNumber);
					param = AddParameter(command, isReusingCmd, ":VarType", DbType.UInt32, dho.VarType);
					param = AddParameter(command, isReusingCmd, ":IntPrefKeyValue", DbType.Int32, dho.IntegerPreferenceKeyValue);
					param = AddLongvarcharParameter(command, isReusingCmd, ":StrPrefKeyValue", dho.StringPreferenceKeyValue);
					param = AddParameter(command, isReusingCmd, ":Size", DbType.UInt32, dho.Size);
					break;
				default:
					throw new ApplicationException(String.Format("Group {0} is not supported by {1}.", groupNumber.ToString(), this.GetType().Name));
			}
		}
		protected override void AddUpdateWhereParametersForDHO(int groupNumber, EntityDHO baseDHO, IDbCommand command, DbOperationContext dbOperation, bool isReusingCmd)
		{
			// The three key values and the counter are bound in the order of the condition in
			// GetWhereClause, after any base where parameters.
			base.AddUpdateWhereParametersForDHO(groupNumber, baseDHO, command, dbOperation, isReusingCmd);
			IDbDataParameter param;
			UserPreferenceDHO dho = (UserPreferenceDHO)baseDHO;
			param = AddParameter(command, isReusingCmd, ":WhCategoryID", DbType.String, dho.CategoryID);
			param = AddParameter(command, isReusingCmd, ":WhUserID", DbType.String, dho.UserID);
			param = AddParameter(command, isReusingCmd, ":WhPreferenceKeyID", DbType.String, dho.PreferenceKeyID);
			uint revision = dho.MyRevision.RevisionNumber;
			// Only group 0 is supported elsewhere, so in practice the object's own revision is
			// matched. The update then matches no row if the stored counter has changed since the
			// record was loaded.
			if (0 < groupNumber)
			{
				revision ++;
			}
			param = AddParameter(command, isReusingCmd, ":WhLastUpdateCounter", DbType.UInt32, revision);
		}
		protected override string GetUpdateColumnsForGroup(int groupNumber)
		{
			string columns = base.GetUpdateColumnsForGroup(groupNumber);
			if (columns != null && columns.Length > 0)
			{
				columns += ", ";
			}
			switch (groupNumber)
			{
				case 0:
					// Each '?' here is filled by AddUpdateCommandParametersForDHO in the same
					// order.
					columns += "\"CategoryID\" = ?, \"UserID\" = ?, \"PreferenceKeyID\" = ?, \"Guid\" = ?, \"LastUpdateCounter\" = ?+1, \"VarType\" = ?, \"IntPrefKeyValue\" = ?, \"StrPrefKeyValue\" = ?, \"Size\" = ?";
					break;
				default:
					throw new ApplicationException(String.Format("Group {0} is not supported by {1}.", groupNumber.ToString(), this.GetType().Name));
			}
			return columns;
		}
		protected override string GetWhereClause()
		{
			string where = base.GetWhereClause();
			
			// Matches the row by its three-part key and by the counter value read at load time.
			string hiddenWhere = "\"CategoryID\" = ? AND \"UserID\" = ? AND \"PreferenceKeyID\" = ? AND \"LastUpdateCounter\" = ?";
			
			// With no base condition the key condition stands alone; otherwise both conditions are
			// wrapped in parentheses and joined with AND.
			if (where == null || where.Length == 0)
			{
				where = hiddenWhere;
			}
			else
			{
				where = String.Format("({0}) AND ({1})", where, hiddenWhere);
			}
			return where;
		}

		#region Singleton methods

		/// <summary>
        /// Gets the singleton instance of this class.
		/// </summary>
		public static UserPreferenceDLO Instance
		{
			get
			{
				// The unlocked check skips the lock once the instance exists. The second check
				// inside the lock stops two threads that both saw null from each creating an
				// instance.
				if (UserPreferenceDLO.s_DLO == null)
				{
					lock (UserPreferenceDLO.s_syncRoot)
					{
						if (UserPreferenceDLO.s_DLO == null)
						{
							UserPreferenceDLO.s_DLO = new UserPreferenceDLO();
						}
					}
				}
				return UserPreferenceDLO.s_DLO;
			}
		}

		#endregion

		#region Special overrides of database generation
		protected override void GetInsertCommandForGroup(out string sqlCommand, out CommandType commandType)
		{
			commandType = CommandType.Text;
			// Only the table name is run through DbManager.FormatIdentifier; the column names are
			// written unquoted.
			string baseFormat = "INSERT INTO {0} (CategoryID, UserID, PreferenceKeyID, Guid, LastUpdateCounter, VarType, IntPrefKeyValue, StrPrefKeyValue, Size) VALUES (?, ?, ?, ?, ?, ?, ?, ?, ?)";
			sqlCommand = String.Format(baseFormat,
				DbManager.Instance.FormatIdentifier(this.TableName));
		}
		#endregion // Special overrides of database generation

		#region Database-conversion methods

		/// <summary>
        /// Drops and recreates the indexes of the user preference table.
		/// </summary>
		public void ConvertOnDemand(DbOperationContext context)
		{
			IDbCommand command = context.CreateCommand();
			string ascending = EntityDLO.SqlStringManager.GetString("AscendingSort");
			// All four DROP statements go in one batch. If this execution throws, the CREATE batch
			// below never runs.
			command.CommandText = "DROP INDEX \"" + this.TableName + "\".\"" + BY_USER_ID + "\";" + 
				"DROP INDEX \"" + this.TableName + "\".\"" + BY_CATEGORY_ID + "\";" +
				"DROP INDEX \"" + this.TableName + "\".\"" + BY_CAT_USER_PREF_KEY + "\";" +
				"DROP INDEX \"" + this.TableName + "\".\"" + BY_GUID + "\";";
			command.ExecuteNonQuery();
			// The enum values are formatted as their member names, such as UserID, and these names
			// are used as the column names. The composite key index and the Guid index are created
			// as unique indexes.
			command.CommandText = String.Format("{0} \"{1}\" ON \"{2}\"(\"{3}\" {4});", "CREATE INDEX", BY_USER_ID, this.TableName, UserPreferenceProperty.UserID, ascending) +
				String.Format("{0} \"{1}\" ON \"{2}\"(\"{3}\" {4});", "CREATE INDEX", BY_CATEGORY_ID, this.TableName, UserPreferenceProperty.CategoryID, ascending) +
				String.Format("{0} \"{1}\" ON \"{2}\"(\"{3}\" {4}, ", "CREATE UNIQUE INDEX", BY_CAT_USER_PREF_KEY, this.TableName, UserPreferenceProperty.CategoryID, ascending) +
				String.Format("\"{0}\" {1}, \"{2}\" {3} );", UserPreferenceProperty.UserID, ascending, UserPreferenceProperty.PreferenceKeyID, ascending) +
				String.Format("{0} \"{1}\" ON \"{2}\"(\"{3}\" {4});", "CREATE UNIQUE INDEX", BY_GUID, this.TableName, UserPreferenceProperty.Guid, ascending);
			command.ExecuteNonQuery();
		}

	#endregion // Database-conversion methods
	}
}
