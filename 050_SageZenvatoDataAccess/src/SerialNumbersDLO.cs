/*
 * Maps the "Serial Numbers" table in the GLOBAL share onto SerialNumbersDHO objects, keyed by the
 * string SerialNumber column, and hands out one lazily created shared instance. Reads pair the
 * column list from SelectFieldsForGroup with FillDHOFromReader, which consumes those columns in
 * the same order. Updates pair the bare "?" placeholders of GetUpdateColumnsForGroup and
 * GetWhereClause with parameters added in the same order. LastUpdateCounter serves as the
 * revision: inserts store revision + 1, and updates add 1 in SQL while the WHERE requires the
 * loaded value, so a row changed since it was read is left alone. Reads and update columns accept
 * only group 0.
 */
using PropertyEnums = Sage.Zenvato.DataTypes.PropertyEnums;
using System;
using System.Data;

using Sage.DALRONO.RALNONO.Framework.Common;
using Sage.DALRONO.RALNONO.Framework.DataAccess;
using Sage.DALRONO.RALNONO.Framework.DataTypes;
using Sage.Zenvato.DataTypes;

namespace Sage.Zenvato.DataAccess
{
	public class SerialNumbersDLO : ZenvatoDLO
	{
		// Constants
		private const uint LENGTH_SERIAL_NUMBER = 20;

		// Singleton instance
		private static volatile SerialNumbersDLO s_DLO;
		/// <summary>
		/// Lock object for Instance; together with the volatile s_DLO, it lets the getter skip
		/// locking once the singleton exists.
		/// </summary>
		private static object s_syncRoot = new Object();

		// Constructor
		// Singletons must have a protected constructor!
		protected SerialNumbersDLO()
		{
		}

		//
		// Public methods
		//
		public override string TableName { get { return ("Serial Numbers"); } }

		/// <summary>
		/// This is the only key column; LookupKeyColumnNames, GetWhereClause and GetKeyFromReader
		/// all work with this single string key.
		/// </summary>
		public override string PrimaryKeyColumnNames { get { return ("SerialNumber"); } }

		/// <summary>
		/// Also the target of the Revision property in both column-name maps, and the counter
		/// compared in GetWhereClause.
		/// </summary>
		public override string RevisionColumnNames { get { return ("LastUpdateCounter"); } }

		/// <summary>
		/// The openConnection flag is passed through unchanged; only the share name is fixed here.
		/// </summary>
		public override DbOperationContext GetDbOperationContext(bool openConnection)
		{
			// SerialNumbers is in the GLOBAL Share
			return (DbManager.Instance.GetOperationContext(openConnection, "GLOBAL"));
		}

		public override EntityDHO CreateDHO() { return (new SerialNumbersDHO()); }

		public override KeyInfoBase GetKeyFromReader(IDataRecord reader)
		{
			// Reads only column 0 as the serial number, so the reader must have SerialNumber
			// first; KeyInfo<string> is the one key type that LookupKeyColumnNames accepts.
			string serialNumber = GetString(reader, 0);
			KeyInfoBase info = new KeyInfo<string>(serialNumber);
			return (info);
		}
		//
		// Protected methods
		//
		public override string ColumnNameFromEnum(Enum value)
		{
			string columnName = null;
			// Any value without a case, including None, leaves columnName null, so callers get
			// null instead of an exception.
			switch ((PropertyEnums.SerialNumbersProperty)value)
			{
				case PropertyEnums.SerialNumbersProperty.CustomerID:
					columnName = "CustomerID";
					break;
				case PropertyEnums.SerialNumbersProperty.RecommenderID:
					columnName = "RecommenderID";
					break;
				case PropertyEnums.SerialNumbersProperty.RegistrationNumber:
					columnName = "RegistrationNumber";
					break;
				case PropertyEnums.SerialNumbersProperty.RegistrationTime:
					columnName = "RegistrationTime";
					break;
				// Revision is the one property whose column name differs from its own: it maps to
				// LastUpdateCounter.
				case PropertyEnums.SerialNumbersProperty.Revision:
					columnName = "LastUpdateCounter";
					break;
				case PropertyEnums.SerialNumbersProperty.SerialNumber:
					columnName = "SerialNumber";
					break;
				case PropertyEnums.SerialNumbersProperty.UseCount:
					columnName = "UseCount";
					break;
				default:
					// Ignore the error for the None column name
					break;
			}
			return (columnName);
		}

		// Return string value, or null if the propertyName is not managed by this class
		public override string ColumnNameFromProperty(string propertyName)
		{
			string columnName = null;
			switch (propertyName)
			{
				case "CustomerID":
					columnName = "CustomerID";
					break;
				case "RecommenderID":
					columnName = "RecommenderID";
					break;
				case "RegistrationNumber":
					columnName = "RegistrationNumber";
					break;
				case "RegistrationTime":
					columnName = "RegistrationTime";
					break;
				case "Revision":
					columnName = "LastUpdateCounter";
					break;
				case "SerialNumber":
					columnName = "SerialNumber";
					break;
				case "UseCount":
					columnName = "UseCount";
					break;
				default:
					// Ignore the error for the None column name
					break;
			}
			return (columnName);
		}

		/// <summary>
		/// Creates one parameter holding the DHO's current value of the sortOrder property and sets
		/// its DbType and, for strings, its Size. It then adds the parameter to the command under
		/// parameterName and returns it.
		/// </summary>
		protected override IDbDataParameter AppendValueParameter(IDbCommand command, string parameterName, PropertySortOrder sortOrder, EntityDHO dho)
		{
			SerialNumbersDHO typedDHO = (SerialNumbersDHO)dho;
			IDbDataParameter parameter = command.CreateParameter();
			switch ((PropertyEnums.SerialNumbersProperty)sortOrder.Property)
			{
				case PropertyEnums.SerialNumbersProperty.CustomerID:
					parameter.Value = typedDHO.CustomerID;
					parameter.DbType = DbType.String;
					// CustomerID is sized by LENGTH_SERIAL_NUMBER, which gives 20, the same size
					// as SerialNumber.
					parameter.Size = (int)LENGTH_SERIAL_NUMBER;
					break;
				case PropertyEnums.SerialNumbersProperty.RecommenderID:
					parameter.Value = typedDHO.RecommenderID;
					parameter.DbType = DbType.String;
					parameter.Size = 64;
					break;
				case PropertyEnums.SerialNumbersProperty.RegistrationNumber:
					parameter.Value = typedDHO.RegistrationNumber;
					parameter.DbType = DbType.String;
					parameter.Size = 9;
					break;
				case PropertyEnums.SerialNumbersProperty.RegistrationTime:
					parameter.Value = typedDHO.RegistrationTime;
					parameter.DbType = DbType.UInt32;
					break;
				case PropertyEnums.SerialNumbersProperty.Revision:
					parameter.Value = typedDHO.Revision;
					parameter.DbType = DbType.UInt32;
					break;
				case PropertyEnums.SerialNumbersProperty.SerialNumber:
					parameter.Value = typedDHO.SerialNumber;
					parameter.DbType = DbType.String;
					parameter.Size = (int)LENGTH_SERIAL_NUMBER;
					break;
				case PropertyEnums.SerialNumbersProperty.UseCount:
					parameter.Value = typedDHO.UseCount;
					parameter.DbType = DbType.Int16;
					break;
				default:
					// A property with no case throws before anything is added to the command.
					throw new InvalidCastException("Unknown property given.");
			}
			parameter.ParameterName = parameterName;
			command.Parameters.Add(parameter);
			return (parameter);
		}

		protected override string[] LookupKeyColumnNames(KeyInfoBase key)
		{
			string[] basicColumnNames = null;
			// Only a string key is recognised; it maps to the single SerialNumber column.
			if (key is KeyInfo<string>)
			{
				// The key is the SerialNumber
				basicColumnNames = new string[] {
					"SerialNumber",
				};
			}
			else
			{
				// The error is logged under the Database category before the throw, so an
				// unexpected key type is recorded even if the caller catches the exception.
				Log.Error(LogFile.LogCategory.Database, "Bad key type given for SerialNumbers");
				throw new ArgumentException("Unknown key type", "key");
			}
			return (basicColumnNames);
		}


		protected override bool ValidateKeyLengths(KeyInfoBase key)
		{
			// NOTE: If there are any keys with integers in them, they must be range checked here
			bool valid = true;

			// An unknown key type throws from LookupKeyColumnNames before any length is checked.
			string[] columnNames = LookupKeyColumnNames(key);
			for (int keyIndex = 0; keyIndex < columnNames.Length; keyIndex++)
			{
				string columnName = columnNames[keyIndex];
				if (columnName == "SerialNumber")
				{
					// A 20-character serial passes and a 21-character one fails; a null key value
					// throws NullReferenceException on Length instead of returning false.
					valid = ((string)key.KeyValue(keyIndex)).Length <= LENGTH_SERIAL_NUMBER;
				}
				if (!valid)
				{
					// Stops at the first failing column, so a later column cannot reset valid to
					// true.
					break;
				}
			}
			return (valid);
		}

		protected override void FillDHOFromReader(int groupNumber, IDataRecord record, EntityDHO baseDHO,
			ref int currentColumn)
		{
			// The base call runs first and may advance currentColumn. The reads below pick up
			// where it stops, matching SelectFieldsForGroup, which puts the base fields ahead of
			// this class's list.
			base.FillDHOFromReader(groupNumber, record, baseDHO, ref currentColumn);
			SerialNumbersDHO dho = (SerialNumbersDHO)baseDHO;

			if (groupNumber == 0)
			{
				// Seven reads in exactly the order of the group 0 select list; moving a column on
				// either side shifts every later value into the wrong property.
				dho.CustomerID = GetString(record, currentColumn++);
				dho.RecommenderID = GetString(record, currentColumn++);
				dho.RegistrationNumber = GetString(record, currentColumn++);
				dho.RegistrationTime = GetUInt32(record, currentColumn++);
				// The loaded counter becomes the DHO revision that the update SET and WHERE
				// parameters later reuse.
				dho.MyRevision.RevisionNumber = GetUInt32(record, currentColumn++);
				dho.SerialNumber = GetString(record, currentColumn++);
				dho.UseCount = GetInt16(record, currentColumn++);
				// Set last, after every setter has run, so the freshly read DHO is flagged
				// unchanged.
				dho.IsUnchanged = true;
			}
			else
			{
				throw (new ApplicationException
					(String.Format("Group {0} is not supported by {1}.", groupNumber.ToString(), GetType().Name)));
			}
		}

		protected override string SelectFieldsForGroup(int groupNumber)
		{
			string fields = base.SelectFieldsForGroup(groupNumber);
			// The separator is added only when the base produced fields; with an empty base, the
			// result starts directly with "CustomerID".
			if ((fields != null) && (fields.Length > 0))
			{
				fields += ", ";
			}
			if (groupNumber == 0)
			{
				fields += "\"CustomerID\", \"RecommenderID\", \"RegistrationNumber\", \"RegistrationTime\", " +
				"\"LastUpdateCounter\", \"SerialNumber\", \"UseCount\"";
			}
			else
			{
				throw (new ApplicationException
					(String.Format("Group {0} is not supported by {1}.", groupNumber.ToString(), GetType().Name)));
			}
			return (fields);
		}

		protected override void AddInsertCommandParametersForDHO(EntityDHO baseDHO, IDbCommand command,
			DbOperationContext dbOperation, bool isReusingCmd)
		{
			base.AddInsertCommandParametersForDHO(baseDHO, command, dbOperation, isReusingCmd);
			SerialNumbersDHO dho = (SerialNumbersDHO)baseDHO;
			IDbDataParameter parameter;

			// Add all the regular group 0 properties
			parameter = AddParameter(command, isReusingCmd, ":SerialNumber", DbType.String, dho.SerialNumber);
			parameter = AddParameter(command, isReusingCmd, ":RegistrationNumber", DbType.String,
				dho.RegistrationNumber);
			parameter = AddParameter(command, isReusingCmd, ":RegistrationTime", DbType.UInt32, dho.RegistrationTime);
			// The new row gets revision + 1, so a new DHO at revision 0 is inserted with
			// LastUpdateCounter 1. Updates differ: there the SQL adds the 1.
			parameter = AddParameter(command, isReusingCmd, ":LastUpdateCounter", DbType.UInt32,
				dho.MyRevision.RevisionNumber + 1);
			parameter = AddParameter(command, isReusingCmd, ":CustomerID", DbType.String, dho.CustomerID);
			parameter = AddParameter(command, isReusingCmd, ":RecommenderID", DbType.String, dho.RecommenderID);
			parameter = AddParameter(command, isReusingCmd, ":UseCount", DbType.Int16, (short)dho.UseCount);
		}

		protected override void AddUpdateCommandParametersForDHO(int groupNumber, EntityDHO baseDHO,
			IDbCommand command, DbOperationContext dbOperation, bool isReusingCmd)
		{
			base.AddUpdateCommandParametersForDHO(groupNumber, baseDHO, command, dbOperation, isReusingCmd);
			SerialNumbersDHO dho = (SerialNumbersDHO)baseDHO;
			IDbDataParameter parameter;

			// The SET list uses unnamed "?" placeholders, so the order these parameters are added
			// in is the order they line up with its columns: SerialNumber, RegistrationNumber,
			// RegistrationTime, LastUpdateCounter, CustomerID, RecommenderID, UseCount.
			if (groupNumber == 0)
			{
				// Add all the regular group 0 properties
				parameter = AddParameter(command, isReusingCmd, ":SerialNumber", DbType.String, dho.SerialNumber);
				parameter = AddParameter(command, isReusingCmd, ":RegistrationNumber", DbType.String,
					dho.RegistrationNumber);
				parameter = AddParameter(command, isReusingCmd, ":RegistrationTime", DbType.UInt32,
					dho.RegistrationTime);
				// Passed unincremented because the SET clause writes ?+1; a DHO at revision 5 sets
				// LastUpdateCounter to 6.
				parameter = AddParameter(command, isReusingCmd, ":LastUpdateCounter", DbType.UInt32,
					dho.MyRevision.RevisionNumber);
				parameter = AddParameter(command, isReusingCmd, ":CustomerID", DbType.String, dho.CustomerID);
				parameter = AddParameter(command, isReusingCmd, ":RecommenderID", DbType.String, dho.RecommenderID);
				parameter = AddParameter(command, isReusingCmd, ":UseCount", DbType.Int16, (short)dho.UseCount);
			}
			else
			{
				throw (new ApplicationException
					(String.Format("Group {0} is not supported by {1}.", groupNumber.ToString(), GetType().Name)));
			}
		}

		protected override void AddUpdateWhereParametersForDHO(int groupNumber, EntityDHO baseDHO,
			IDbCommand command, DbOperationContext dbOperation, bool isReusingCmd)
		{
			base.AddUpdateWhereParametersForDHO(groupNumber, baseDHO, command, dbOperation, isReusingCmd);
			SerialNumbersDHO dho = (SerialNumbersDHO)baseDHO;
			IDbDataParameter parameter;

			// Added in the same order as the two "?" in GetWhereClause: the serial number first,
			// the counter second.
			parameter = AddParameter(command, isReusingCmd, ":WhSerialNumber", DbType.String, dho.SerialNumber);

			uint revision = dho.MyRevision.RevisionNumber;
			// For group 0, the WHERE compares with the revision as loaded, so if another write has
			// raised the counter, say from 5 to 6, no row matches. Groups above 0 compare with
			// revision + 1.
			if (groupNumber > 0)
			{
				revision++;
			}
			AddParameter(command, isReusingCmd, ":WhLastUpdateCounter", DbType.UInt32, revision);
		}

		protected override string GetUpdateColumnsForGroup(int groupNumber)
		{
			string fields = base.GetUpdateColumnsForGroup(groupNumber);
			if ((fields != null) && (fields.Length > 0))
			{
				fields += ", ";
			}
			if (groupNumber == 0)
			{
				// The ?+1 lets the database advance the counter in the same statement that checks
				// it in the WHERE.
				fields += "\"SerialNumber\" = ?, \"RegistrationNumber\" = ?, \"RegistrationTime\" = ?, " +
				"\"LastUpdateCounter\" = ?+1, \"CustomerID\" = ?, \"RecommenderID\" = ?, \"UseCount\" = ?";
			}
			else
			{
				throw (new ApplicationException
					(String.Format("Group {0} is not supported by {1}.", groupNumber.ToString(), GetType().Name)));
			}
			return (fields);
		}

		// Where on primary key and revision
		protected override string GetWhereClause()
		{
			string clause = base.GetWhereClause();
			string whereExtension = "\"SerialNumber\" = ? AND \"LastUpdateCounter\" = ?";

			// With a base clause X, the result is "(X) AND (...)"; with a null or empty base, only
			// this table's condition is used.
			if ((clause == null) || (clause.Length == 0))
			{
				clause = whereExtension;
			}
			else
			{
				clause = String.Format("({0}) AND ({1})", clause, whereExtension);
			}
			return (clause);
		}

		//
		// Singleton methods
		//
		/// <summary>
		/// Always gets a reference to a shared static instance of this class.
		/// </summary>
		public static SerialNumbersDLO Instance
		{
			get
			{
				// The first check avoids the lock once the instance exists. The second, inside the
				// lock, stops two threads that both saw null from each creating an instance.
				if (s_DLO == null)
				{
					lock (s_syncRoot)
					{
						if (s_DLO == null)
						{
							s_DLO = new SerialNumbersDLO();
						}
					}
				}
				return (s_DLO);
			}
		}
	}

}
