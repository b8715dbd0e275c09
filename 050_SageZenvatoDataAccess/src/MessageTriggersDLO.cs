/*
 * Maps MessageTriggersDHO objects to rows of the "MessageTriggers" table, all in one property
 * group, zero. The base class calls these overrides to build SQL text and fill parameters, so the
 * select list, the read order, the SET list and the parameter order must all name the same six
 * columns in the same order. Writes find a row by GUID plus LastUpdateCounter and raise that
 * counter by one. Lookups accept either a GUID key or a TrackingType/ID/MachineUserName key.
 * Callers share one lazily created instance.
 */
#nullable disable

using System;
using System.Data;

using Sage.DALRONO.RALNONO.Framework.Common;
using Sage.DALRONO.RALNONO.Framework.DataAccess;
using Sage.DALRONO.RALNONO.Framework.DataTypes;
using Sage.Zenvato.DataTypes;
using Sage.Zenvato.DataTypes.PropertyEnums;

namespace Sage.Zenvato.DataAccess
{
	public class MessageTriggersDLO : ZenvatoDLO
	{
		// The table's only property group.
		private const int GROUP_NUMBER_ZERO = 0;
		/// <summary>
		/// Lock object that guards the first creation of s_DLO in Instance.
		/// </summary>
		static object s_syncRoot = new object();

		/// <summary>
		/// Maximum length in characters of an ID key value, checked in ValidateKeyLengths.
		/// </summary>
		private const uint LENGTH_ID = 119;

		/// <summary>
		/// Maximum length in characters of a MachineUserName key value, checked in
		/// ValidateKeyLengths.
		/// </summary>
		private const uint LENGTH_MACHINE_USER_NAME = 119;

		/// <summary>
		/// Volatile, so that once one thread has stored the new instance, other threads reading it
		/// outside the lock in Instance see it.
		/// </summary>
		static private volatile MessageTriggersDLO s_DLO = null;

		#region Constructors
		protected MessageTriggersDLO () : base ()
		{
		}
		#endregion	// End of Constructors

		#region Properties
		public override string TableName
		{
			get { return "MessageTriggers"; }
		}

		public override string RevisionColumnNames
		{
			get { return "LastUpdateCounter"; }
		}
		#endregion	// End of Properties

		#region Public & Protected Methods

		/// <summary>
		/// Passes openConnection through to DbManager and always uses the fixed context name
		/// "GLOBAL".
		/// </summary>
		public override DbOperationContext GetDbOperationContext(bool openConnection)
		{
			return DbManager.Instance.GetOperationContext(openConnection, "GLOBAL");
		}

		public override EntityDHO CreateDHO()
		{
			return new MessageTriggersDHO();
		}

		/// <summary>
		/// Turns a property enum into its column name, for example Revision to "LastUpdateCounter"
		/// and Guid to "GUID"; any value not listed returns null.
		/// </summary>
		public override string ColumnNameFromEnum(Enum value)
		{
			string result = null;
			switch ((MessageTriggersProperty)value)
			{
				case MessageTriggersProperty.Guid:
					result = "GUID";
					break;

				case MessageTriggersProperty.TrackingType:
					result = "TrackingType";
					break;

				case MessageTriggersProperty.ID:
					result = "ID";
					break;

				case MessageTriggersProperty.MachineUserName:
					result = "MachineUserName";
					break;

				case MessageTriggersProperty.UseCount:
					result = "UseCount";
					break;

				case MessageTriggersProperty.Revision:
					result = "LastUpdateCounter";
					break;
			}
			return result;
		}

		/// <summary>
		/// Does the same mapping as ColumnNameFromEnum, keyed by the DHO property name; any unknown
		/// name returns null.
		/// </summary>
		public override string ColumnNameFromProperty(string propertyName)
		{
			string result = null;

			switch (propertyName)
			{
				case "Guid":
					result = "GUID";
					break;

				case "TrackingType":
					result = "TrackingType";
					break;

				case "ID":
					result = "ID";
					break;

				case "MachineUserName":
					result = "MachineUserName";
					break;

				case "UseCount":
					result = "UseCount";
					break;

				case "Revision":
					result = "LastUpdateCounter";
					break;
			}
			return result;
		}

		/// <summary>
		/// Builds one typed parameter from the DHO property that sortOrder.Property names, then
		/// names it and adds it to the command. Any property not listed throws
		/// InvalidCastException.
		/// </summary>
		protected override IDbDataParameter AppendValueParameter(IDbCommand command, string parameterName, PropertySortOrder sortOrder, EntityDHO dho)
		{
			MessageTriggersDHO messageTriggersDHO = (MessageTriggersDHO)dho;
			IDbDataParameter parameter = command.CreateParameter();
			switch ((MessageTriggersProperty)(sortOrder.Property))
			{
				case (MessageTriggersProperty.Guid):
					// The Guid is sent as its 16-byte array form, which is why the type is Binary
					// and the size is 16.
					parameter.Value = messageTriggersDHO.Guid.ToByteArray();
					parameter.DbType = DbType.Binary;
					parameter.Size = 16;
					break;

				case (MessageTriggersProperty.TrackingType):
					parameter.Value = messageTriggersDHO.TrackingType;
					parameter.DbType = DbType.Int32;
					break;

				case (MessageTriggersProperty.ID):
					parameter.Value = messageTriggersDHO.ID;
					parameter.DbType = DbType.String;
					parameter.Size = 119;
					break;

				case (MessageTriggersProperty.MachineUserName):
					parameter.Value = messageTriggersDHO.MachineUserName;
					parameter.DbType = DbType.String;
					parameter.Size = 119;
					break;

				case (MessageTriggersProperty.UseCount):
					parameter.Value = messageTriggersDHO.UseCount;
					parameter.DbType = DbType.UInt32;
					break;

				case (MessageTriggersProperty.Revision):
					parameter.Value = messageTriggersDHO.Revision;
					parameter.DbType = DbType.UInt32;
					break;

				default:
					throw new InvalidCastException("Unknown property given.");
			}
			parameter.ParameterName = parameterName;
			command.Parameters.Add (parameter);
			return parameter;
		}

		/// <summary>
		/// The order of the returned names is the order of the key's values. ValidateKeyLengths and
		/// GetKeyFromReader both rely on that order.
		/// </summary>
		protected override string[] LookupKeyColumnNames(KeyInfoBase key)
		{
			string[] columnNames = null;

			// A three-part key gives TrackingType, ID and MachineUserName. A KeyInfo<Guid> gives
			// GUID. Any other key type is logged and then rejected.
			if (key is KeyInfo<TrackingType, string, string>)
				columnNames = new string[] { "TrackingType", "ID", "MachineUserName"};
			else if (key is KeyInfo<Guid>)
				columnNames = new string[] { "GUID" };
			else
			{
				Log.Error(LogFile.LogCategory.Development, "Bad key type given for MessageTriggers");
				throw new ArgumentException("Unknown key type", "key");
			}

			return columnNames;
		}

		/// <summary>
		/// Checks each string key part against its length limit and stops at the first one that is
		/// too long. A GUID key has no string parts, so it always passes.
		/// </summary>
		protected override bool ValidateKeyLengths(KeyInfoBase key)
		{
			bool lengthValid = true;
			string[] columnNames = LookupKeyColumnNames(key);
			for (int keyIndex = 0; keyIndex < columnNames.Length; keyIndex++)
			{
				switch (columnNames[keyIndex])
				{
					case "ID":
						// Example: with the three-part key, index 1 is the ID. An ID of 120
						// characters exceeds 119, so this check fails.
						lengthValid = (key.KeyValue(keyIndex) as string).Length <= LENGTH_ID;
						break;

					case "MachineUserName":
						lengthValid = (key.KeyValue(keyIndex) as string).Length <= LENGTH_MACHINE_USER_NAME;
						break;
				}
				if (lengthValid == false)
					break;
			}

			return lengthValid;
		}
		/// <summary>
		/// For the three-part key, reads columns 0 to 2 in the order LookupKeyColumnNames gives.
		/// The base class handles every other key type.
		/// </summary>
		protected override KeyInfoBase GetKeyFromReader(IDataRecord reader, KeyInfoBase keyInfoType)
		{
			KeyInfoBase key = null;
			if (keyInfoType is KeyInfo<TrackingType, string, string>)
			{
				TrackingType param1 = (TrackingType)GetInt32(reader, 0);
				string param2 = GetString(reader, 1);
				string param3 = GetString(reader, 2);
				key = new KeyInfo<TrackingType, string, string>(param1, param2, param3);
			}
			else
			{
				key = base.GetKeyFromReader(reader, keyInfoType);
			}
			return key;
		}

		/// <summary>
		/// The base class reads its own columns first and moves currentColumn past them. This
		/// method then reads the six group-zero columns in the order SelectFieldsForGroup lists
		/// them.
		/// </summary>
		protected override void FillDHOFromReader(int groupNumber, IDataRecord record,
			EntityDHO baseDHO, ref int currentColumn)
		{
			base.FillDHOFromReader(groupNumber, record, baseDHO, ref currentColumn);
			MessageTriggersDHO dho = (MessageTriggersDHO)baseDHO;
			if (groupNumber == GROUP_NUMBER_ZERO)
			{
				dho.Guid = GetGuid(record, currentColumn++);
				dho.TrackingType = (TrackingType)GetInt32(record, currentColumn++);
				dho.ID = GetString(record, currentColumn++);
				dho.MachineUserName = GetString(record, currentColumn++);
				dho.UseCount = GetUInt32(record, currentColumn++);
				dho.MyRevision.RevisionNumber = GetUInt32(record, currentColumn++);
				// Marks the DHO as unchanged, so a row that has just been read counts as matching
				// the database.
				dho.IsUnchanged = true;
			}
			else
			{
				throw new ApplicationException(string.Format("Group {0} is not supported by {1}.", groupNumber.ToString (), GetType().Name));
			}
		}

		/// <summary>
		/// Adds a comma only when the base returned some text. If the base returns null, string
		/// concatenation treats it as empty, so the result is just the six quoted names.
		/// </summary>
		protected override string SelectFieldsForGroup(int groupNumber)
		{
			string result = base.SelectFieldsForGroup(groupNumber);
			if (result != null && result.Length > 0)
				result += ", ";
			if (groupNumber == GROUP_NUMBER_ZERO)
			{
				result += "\"GUID\", \"TrackingType\", \"ID\", \"MachineUserName\", \"UseCount\", \"LastUpdateCounter\"";
			}
			else
			{
				throw new ApplicationException(string.Format("Group {0} is not supported by {1}.", groupNumber.ToString (), GetType().Name));
			}
			return result;
		}

		/// <summary>
		/// Insert values are added in column order. The counter is written as the DHO's revision
		/// plus one; a DHO at revision 4 is inserted with 5.
		/// </summary>
		protected override void AddInsertCommandParametersForDHO(EntityDHO baseDHO,
			IDbCommand command, DbOperationContext dbOperation, bool isReusingCmd)
		{
			base.AddInsertCommandParametersForDHO(baseDHO, command, dbOperation, isReusingCmd);
			IDbDataParameter param;
			MessageTriggersDHO dho = (MessageTriggersDHO)baseDHO;
			{
				param = EntityDLO.AddGuidParameter(command, isReusingCmd, ":GUID", dho.Guid);
				param = EntityDLO.AddParameter(command, isReusingCmd, ":TrackingType", DbType.Int32, (int)dho.TrackingType);
				param = EntityDLO.AddParameter(command, isReusingCmd, ":ID", DbType.String, dho.ID);
				param = EntityDLO.AddParameter(command, isReusingCmd, ":MachineUserName", DbType.String, dho.MachineUserName);
				param = EntityDLO.AddParameter(command, isReusingCmd, ":UseCount", DbType.UInt32, dho.UseCount);
				param = EntityDLO.AddParameter(command, isReusingCmd, ":LastUpdateCounter", DbType.UInt32, dho.MyRevision.RevisionNumber + 1);
			}
		}

		/// <summary>
		/// The parameter order must follow the SET list from GetUpdateColumnsForGroup. The counter
		/// gets the current revision, because the SET text adds one. A DHO at revision 4 is stored
		/// as 5.
		/// </summary>
		protected override void AddUpdateCommandParametersForDHO(int groupNumber,
			EntityDHO baseDHO, IDbCommand command, DbOperationContext dbOperation, bool isReusingCmd)
		{
			base.AddUpdateCommandParametersForDHO (groupNumber, baseDHO, command, dbOperation,
				isReusingCmd);
			IDbDataParameter param;
			MessageTriggersDHO dho = (MessageTriggersDHO)baseDHO;
			if (groupNumber == GROUP_NUMBER_ZERO)
			{
				param = EntityDLO.AddGuidParameter(command, isReusingCmd, ":GUID", dho.Guid);
				param = EntityDLO.AddParameter(command, isReusingCmd, ":TrackingType", DbType.Int32, (int)dho.TrackingType);
				param = EntityDLO.AddParameter(command, isReusingCmd, ":ID", DbType.String, dho.ID);
				param = EntityDLO.AddParameter(command, isReusingCmd, ":MachineUserName", DbType.String, dho.MachineUserName);
				param = EntityDLO.AddParameter(command, isReusingCmd, ":UseCount", DbType.UInt32, dho.UseCount);
				param = EntityDLO.AddParameter(command, isReusingCmd, ":LastUpdateCounter", DbType.UInt32, dho.MyRevision.RevisionNumber);
			}
			else
			{
				throw new ApplicationException(string.Format("Group {0} is not supported by {1}.", groupNumber.ToString (), GetType().Name));
			}
		}

		/// <summary>
		/// Supplies the values for the "GUID = ? AND LastUpdateCounter = ?" part of GetWhereClause,
		/// in that order, after any parameters the base adds.
		/// </summary>
		protected override void AddUpdateWhereParametersForDHO(int groupNumber,
			EntityDHO baseDHO, IDbCommand command, DbOperationContext dbOperation, bool isReusingCmd)
		{
			base.AddUpdateWhereParametersForDHO (groupNumber, baseDHO, command, dbOperation,
				isReusingCmd);
			IDbDataParameter param;
			MessageTriggersDHO dho = (MessageTriggersDHO)baseDHO;

			// Where clause
			param = EntityDLO.AddGuidParameter(command, isReusingCmd, ":WhGUID", dho.Guid);
			uint revNumber = dho.MyRevision.RevisionNumber;
			// For group zero the WHERE value is the DHO's own revision, so the update matches only
			// if the stored counter has not changed since the row was read. A higher group
			// compares against the revision plus one.
			if (GROUP_NUMBER_ZERO < groupNumber) revNumber++;
			EntityDLO.AddParameter(command, isReusingCmd, ":WhLastUpdateCounter", DbType.UInt32, revNumber);
		}

		/// <summary>
		/// Adds a comma after the base text when there is any. The last entry makes the database
		/// store the given counter plus one.
		/// </summary>
		protected override string GetUpdateColumnsForGroup(int groupNumber)
		{
			string result = base.GetUpdateColumnsForGroup (groupNumber);
			if (result != null && result.Length > 0)
				result += ", ";
			if (groupNumber == GROUP_NUMBER_ZERO)
			{
				result += "\"GUID\" = ?, \"TrackingType\" = ?, \"ID\" = ?, \"MachineUserName\" = ?, \"UseCount\" = ?, \"LastUpdateCounter\" = ?+1";
			}
			else
			{
				throw new ApplicationException(string.Format("Group {0} is not supported by {1}.", groupNumber.ToString (), GetType().Name));
			}
			return result;
		}

		/// <summary>
		/// With no base clause, the result is just the GUID/counter test. Otherwise both are
		/// wrapped in parentheses and joined with AND, for example "(X) AND (\"GUID\" = ? AND
		/// \"LastUpdateCounter\" = ?)".
		/// </summary>
		protected override string GetWhereClause()
		{
			string result = base.GetWhereClause ();
			string newText = "\"GUID\" = ? AND \"LastUpdateCounter\" = ?";
			if (result == null  ||  result.Length == 0)
			{
				result = newText;
			}
			else
			{
				result = String.Format ("({0}) AND ({1})", result, newText);
			}
			return result;
		}
		#endregion	// End of Public & Protected Methods

		#region Public & Static Methods
		/// <summary>
		/// Returns a singleton to the default MessageTriggers DLO.
		/// </summary>
		/// <value>A singleton per AppDomain per type.</value>
		public static MessageTriggersDLO Instance
		{
			get
			{
				// The check outside the lock avoids locking once the instance exists. The second
				// check inside the lock stops two threads that both saw null from each creating an
				// instance.
				if (s_DLO == null)
				{
					lock (s_syncRoot)
					{
						if (s_DLO == null)
						{
							s_DLO = new MessageTriggersDLO();
						}
					}
				}
				return s_DLO;
			}
		}
		#endregion	// End of Public & Static Methods
	}
}
