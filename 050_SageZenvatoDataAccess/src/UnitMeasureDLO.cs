/*
 * Maps the UnitMeasure table onto UnitMeasureDHO objects, keyed by the UMGUID column with UMID as
 * an alternate string key, and hands out one lazily created shared instance. Reads pair the column
 * list from SelectFieldsForGroup with FillDHOFromReader, which consumes those columns in the same
 * order. Updates pair the bare "?" placeholders of GetUpdateColumnsForGroup and GetWhereClause
 * with parameters added in the same order. LastUpdateCounter serves as the revision: inserts store
 * revision + 1, and updates add 1 in SQL while the WHERE requires the loaded value. Reads and
 * update columns accept only group 0.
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
	/// <summary>
	/// This class provides DLO support for the UnitMeasure table, such as create, read, write and delete
	/// functions for the UnitMeasure DLO.
	/// </summary>
	public class UnitMeasureDLO : ZenvatoDLO
	{
		// Constants
		private const uint LENGTH_UMID = 20;

		// Singleton instance
		private static volatile UnitMeasureDLO s_DLO;
		/// <summary>
		/// Lock object for Instance; with the volatile s_DLO, the getter locks only while the
		/// singleton is still missing.
		/// </summary>
		private static object s_syncRoot = new Object();


        #region Constructors

		/// <summary>
		/// Protected constructor: the Instance property creates the singleton instance.
		/// </summary>
		protected UnitMeasureDLO()
		{

		}
		#endregion

		#region Public methods

		// This is the official name of this DLO
		public override string TableName
		{
			get { return ("UnitMeasure"); }
		}

		// This is the PrimaryKeyColumnNames
		public override string PrimaryKeyColumnNames
		{
			// The primary key column is UMGUID, though LookupKeyColumnNames also resolves string
			// keys to UMID.
			get { return ("UMGUID"); }
		}

		// This is the Revision Column Names
		public override string RevisionColumnNames
		{
			get { return ("LastUpdateCounter"); }
		}

		/// <summary>
		/// Returns the type of DHO exposed by this DLO.
		/// </summary>
		public override EntityDHO CreateDHO() { return new UnitMeasureDHO(); }
		
		#endregion

		#region Protected methods
		// The below methods are things a programmer can change or may need to enhance to make this class functional, 
		// based on this particular table (the parent business class).

		public override String ColumnNameFromEnum(Enum value)
		{
			string columnName = null;
			// Values without a case, including None, leave columnName null; Revision maps to
			// LastUpdateCounter and UMGuID to the upper-case column UMGUID.
			switch ((PropertyEnums.UnitMeasureProperty)value)
			{
				case PropertyEnums.UnitMeasureProperty.Inactive:
					columnName = "Inactive";
					break;
				case PropertyEnums.UnitMeasureProperty.NoStockingUnits:
					columnName = "NoStockingUnits";
					break;
				case PropertyEnums.UnitMeasureProperty.Revision:
					columnName = "LastUpdateCounter";
					break;
				case PropertyEnums.UnitMeasureProperty.UMDescription:
					columnName = "UMDescription";
					break;
				case PropertyEnums.UnitMeasureProperty.UMGuID:
					columnName = "UMGUID";
					break;
				case PropertyEnums.UnitMeasureProperty.UMID:
					columnName = "UMID";
					break;
				default:
					// Ignore the error for the None column name
					break;
			}
			return (columnName);
		}

		// Return string value, or null if the propertyName is not managed by this class
		public override String ColumnNameFromProperty(String propertyName)
		{
			string columnName = null;
			// Matching on property names is exact and case-sensitive; "UMGuID" maps to the column
			// UMGUID, and anything unlisted returns null.
			switch (propertyName)
			{
				case "Inactive":
					columnName = "Inactive";
					break;
				case "NoStockingUnits":
					columnName = "NoStockingUnits";
					break;
				case "Revision":
					columnName = "LastUpdateCounter";
					break;
				case "UMDescription":
					columnName = "UMDescription";
					break;
				case "UMGuID":
					columnName = "UMGUID";
					break;
				case "UMID":
					columnName = "UMID";
					break;
				default:
					// Ignore the error for the None column name
					break;
			}
			return (columnName);
		}

		/// <summary>
		/// Builds one parameter for the sortOrder property from the DHO's current value and types
		/// it to the column. It then adds the parameter under parameterName and returns it.
		/// </summary>
		protected override IDbDataParameter AppendValueParameter(IDbCommand command, String parameterName,
			PropertySortOrder sortOrder, EntityDHO dho)
		{
			UnitMeasureDHO typedDHO = (UnitMeasureDHO) dho;
			IDbDataParameter parameter = command.CreateParameter();
			switch ((PropertyEnums.UnitMeasureProperty) sortOrder.Property)
			{
				case PropertyEnums.UnitMeasureProperty.Inactive:
					parameter.Value = typedDHO.Inactive;
					// The Boolean is bound as DbType.Byte here, as it is in the insert and update
					// parameters.
					parameter.DbType = DbType.Byte;
					break;
				case PropertyEnums.UnitMeasureProperty.NoStockingUnits:
					parameter.Value = typedDHO.NoStockingUnits;
					parameter.DbType = DbType.Decimal;
					// Precision 39 and scale 19 are set the same way wherever NoStockingUnits is
					// bound, including inserts and updates.
					parameter.Precision = 39;
					parameter.Scale = 19;
					break;
				case PropertyEnums.UnitMeasureProperty.Revision:
					parameter.Value = typedDHO.Revision;
					parameter.DbType = DbType.UInt32;
					break;
				case PropertyEnums.UnitMeasureProperty.UMDescription:
					parameter.Value = typedDHO.UMDescription;
					parameter.DbType = DbType.String;
					parameter.Size = 30;
					break;
				case PropertyEnums.UnitMeasureProperty.UMGuID:
					// The Guid is bound as its 16-byte array. Reading UMGuID on a DHO whose Guid
					// is still empty first assigns a new one, so an empty Guid is replaced before
					// binding.
					parameter.Value = typedDHO.UMGuID.ToByteArray();
					parameter.DbType = DbType.Binary;
					parameter.Size = 16;
					break;
				case PropertyEnums.UnitMeasureProperty.UMID:
					parameter.Value = typedDHO.UMID;
					parameter.DbType = DbType.String;
					parameter.Size = 20;
					break;
				default:
					// A property with no case throws before anything is added to the command.
					throw new InvalidCastException("Unknown property given.");
			}
			parameter.ParameterName = parameterName;
			command.Parameters.Add(parameter);
			return parameter;
		}

		protected override String[] LookupKeyColumnNames(KeyInfoBase key)
		{
			String[] basicColumnNames = null;

			// A Guid key selects UMGUID and a string key selects UMID; each accepted key type
			// yields exactly one column.
			if (key is KeyInfo<Guid>)
			{
				// The key is the UMGuid
				basicColumnNames = new String[] {
					"UMGUID",
				};
			}
			else if (key is KeyInfo<String>)
			{
				// The key is the UMId
				basicColumnNames = new String[] {
					"UMID",
				};
			}
			else
			{
				// Logged under the Database category before the throw, so the bad key type is
				// recorded even if the exception is caught.
				Log.Error(LogFile.LogCategory.Database, "Bad key type given for UnitMeasure");
				throw new ArgumentException("Unknown key type", "key");
			}
			return (basicColumnNames);
		}

		protected override bool ValidateKeyLengths(KeyInfoBase key)
		{
			// NOTE: If there are any keys with integers in them, they must be range checked here
			bool valid = true;

			string[] columnNames = LookupKeyColumnNames(key);
			for (int keyIndex = 0; keyIndex < columnNames.Length; keyIndex++)
			{
				string columnName = columnNames[keyIndex];
				if (columnName == "UMID")
				{
					// Only UMID is length-checked: a 20-character UMID passes and 21 fails. A Guid
					// key always passes, since its only column is UMGUID.
					valid = ((string)key.KeyValue(keyIndex)).Length <= LENGTH_UMID;
				}
				if (!valid)
				{
					break;
				}
			}
			return (valid);
		}


		protected override void FillDHOFromReader(int groupNumber,IDataRecord record, EntityDHO baseDHO,
			ref int currentColumn)
		{
			// The base call runs first and may advance currentColumn. The reads continue from
			// there, because SelectFieldsForGroup puts the base fields ahead of this list.
			base.FillDHOFromReader(groupNumber, record, baseDHO, ref currentColumn);
			UnitMeasureDHO dho = (UnitMeasureDHO) baseDHO;

		    if (groupNumber == 0)
			{
				// Six reads in exactly the order of the group 0 select list; moving a column on
				// either side puts later values into the wrong properties.
				dho.Inactive = GetBooleanByte(record, currentColumn++);
				dho.NoStockingUnits = GetDecimal(record, currentColumn++);
				dho.MyRevision.RevisionNumber = GetUInt32(record, currentColumn++);
				dho.UMDescription = GetString(record, currentColumn++);
				// Assigned through the UMGuID setter; if the column held an empty Guid, the getter
				// generates a new one on its next read.
				dho.UMGuID = GetGuid(record, currentColumn++);
				dho.UMID = GetString(record, currentColumn++);
				
				// Set after all setters, so the freshly read DHO counts as unchanged.
				dho.IsUnchanged = true;
			}
			else
			{
				throw (new ApplicationException
					(string.Format("Group {0} is not supported by {1}.", groupNumber.ToString(), GetType().Name)));
			}
		}

		protected override string SelectFieldsForGroup(int groupNumber)
		{
			string fields = base.SelectFieldsForGroup(groupNumber);
			// The separator is added only when the base returned fields, so an empty base yields a
			// list starting at "Inactive".
			if ((fields != null) && (fields.Length > 0))
			{
				fields += ", ";
			}
			if (groupNumber == 0)
			{
				fields += "\"Inactive\", \"NoStockingUnits\", \"LastUpdateCounter\", \"UMDescription\", " +
				"\"UMGUID\", \"UMID\"";
			}
			else
			{
				throw (new ApplicationException
					(string.Format("Group {0} is not supported by {1}.", groupNumber.ToString(), GetType().Name)));
			}
			return (fields);
		}

		protected override void AddInsertCommandParametersForDHO(EntityDHO baseDHO, IDbCommand command,
			DbOperationContext dbOperation, bool isReusingCmd)
		{
			base.AddInsertCommandParametersForDHO(baseDHO, command, dbOperation, isReusingCmd);
			UnitMeasureDHO dho = (UnitMeasureDHO) baseDHO;
			IDbDataParameter parameter;
			
			// Add all the regular group 0 properties
			parameter = AddGuidParameter(command, isReusingCmd, ":UMGUID", dho.UMGuID);
			parameter = AddParameter(command, isReusingCmd, ":UMID", DbType.String, dho.UMID);
			parameter = AddParameter(command, isReusingCmd, ":Inactive", DbType.Byte, dho.Inactive);
			parameter = AddParameter(command, isReusingCmd, ":UMDescription", DbType.String, dho.UMDescription);
			parameter = AddParameter(command, isReusingCmd, ":NoStockingUnits", DbType.Decimal, dho.NoStockingUnits);
			// Precision and scale are set on the parameter that AddParameter returns, right after
			// it is created.
			parameter.Precision = 39;
			parameter.Scale = 19;
			
			// A new row stores revision + 1, so a new DHO at revision 0 is inserted with
			// LastUpdateCounter 1.
			parameter = AddParameter(command, isReusingCmd, ":LastUpdateCounter", DbType.UInt32,
				dho.MyRevision.RevisionNumber + 1);
		}

		protected override void AddUpdateCommandParametersForDHO(int groupNumber, EntityDHO baseDHO,
			IDbCommand command, DbOperationContext dbOperation, bool isReusingCmd)
		{
			base.AddUpdateCommandParametersForDHO(groupNumber, baseDHO, command, dbOperation, isReusingCmd);
			UnitMeasureDHO dho = (UnitMeasureDHO) baseDHO;
			IDbDataParameter parameter;

			// Parameters go in the order of the unnamed "?" in GetUpdateColumnsForGroup: UMGUID,
			// UMID, Inactive, UMDescription, NoStockingUnits, LastUpdateCounter.
			if (groupNumber == 0)
			{
				// Add all the regular group 0 properties
				parameter = AddGuidParameter(command, isReusingCmd, ":UMGUID", dho.UMGuID);
				parameter = AddParameter(command, isReusingCmd, ":UMID", DbType.String, dho.UMID);
				parameter = AddParameter(command, isReusingCmd, ":Inactive", DbType.Byte, dho.Inactive);
				parameter = AddParameter(command, isReusingCmd, ":UMDescription", DbType.String, dho.UMDescription);
				parameter = AddParameter(command, isReusingCmd, ":NoStockingUnits", DbType.Decimal,
					dho.NoStockingUnits);
				parameter.Precision = 39;
				parameter.Scale = 19;
				
				// This is an OPTIMISTIC LOCK
				parameter = AddParameter(command, isReusingCmd, ":LastUpdateCounter", DbType.UInt32,
					dho.MyRevision.RevisionNumber);
			}
			else
			{
				throw (new ApplicationException
					(string.Format("Group {0} is not supported by {1}.", groupNumber.ToString(), GetType().Name)));
			}
		}

		protected override void AddUpdateWhereParametersForDHO(int groupNumber, EntityDHO baseDHO,
			IDbCommand command, DbOperationContext dbOperation, bool isReusingCmd)
		{
			base.AddUpdateWhereParametersForDHO(groupNumber, baseDHO, command, dbOperation, isReusingCmd);
			UnitMeasureDHO dho = (UnitMeasureDHO) baseDHO;
			IDbDataParameter parameter;

			// Added before the counter to match the order of the two "?" in GetWhereClause.
			parameter = AddGuidParameter(command, isReusingCmd, ":WhUMGUID", dho.UMGuID);

			// The revision number is incremented by each write to zenvato.mas, so we need to compensate for the +1
			// in the update statement
			uint revision = dho.MyRevision.RevisionNumber;
			// Group 0 compares with the revision as loaded. If the DHO read revision 5 and another
			// write raised the counter to 6, no row matches and nothing is overwritten. Groups
			// above 0 compare with revision + 1.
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
				// The SET list receives the unincremented revision and adds 1 itself, so a DHO at
				// revision 5 writes 6.
				fields += "\"UMGUID\" = ?, \"UMID\" = ?, \"Inactive\" = ?, \"UMDescription\" = ?, " +
				"\"NoStockingUnits\" = ?, \"LastUpdateCounter\" = ?+1";
			}
			else
			{
				throw (new ApplicationException
					(string.Format("Group {0} is not supported by {1}.", groupNumber.ToString(), GetType().Name)));
			}
			return (fields);
		}

		// Where on primary key and revision
		protected override string GetWhereClause()
		{
			string clause = base.GetWhereClause();
			string whereExtension = "\"UMGUID\" = ? AND \"LastUpdateCounter\" = ?";

			// A non-empty base clause X becomes "(X) AND (...)"; a null or empty one is replaced
			// by this table's condition alone.
			if ((clause == null) || (clause.Length == 0))
			{
				clause = whereExtension;
			}
			else
			{
				clause = string.Format("({0}) AND ({1})", clause, whereExtension);
			}
			return (clause);
		}

        #endregion

        #region Singleton methods

		/// <summary>
		/// Always gets a reference to a shared static instance of this class.
		/// </summary>
		public static UnitMeasureDLO Instance
		{
			get
			{
				// Double-checked creation: the outer test skips the lock once the instance exists.
				// The inner one stops two threads that both saw null from each creating an
				// instance.
				if (s_DLO == null)
				{
					lock (s_syncRoot)
					{
						if (s_DLO == null)
						{
							s_DLO = new UnitMeasureDLO();
						}
					}
				}
				return (s_DLO);
			}
		}
        
        #endregion

    }
}
