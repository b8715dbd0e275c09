/*
 * Maps StatusCodeDHO objects to and from rows of the StatusCode table, for the single column group
 * 0. Reads select the columns named in SelectFieldsForGroup, and FillDHOFromReader consumes them
 * in that same order. Inserts and updates bind parameters by position, so each
 * Add...ParametersForDHO method must add them in the order of the placeholders in
 * GetUpdateColumnsForGroup and GetWhereClause. Updates match on StatusKey plus LastUpdateCounter
 * and raise the counter by one. After an insert, PostExecuteCommand copies the generated
 * RecordNumber back into the object. Callers get one shared instance through Instance.
 */
using System;
using System.Data;
using Sage.DALRONO.RALNONO.Framework.Common;
using Sage.DALRONO.RALNONO.Framework.DataAccess;
using Sage.DALRONO.RALNONO.Framework.DataTypes;
using Sage.Zenvato.DataTypes;
using Sage.Zenvato.DataTypes.PropertyEnums;

namespace Sage.Zenvato.DataAccess;

public class StatusCodeDLO : ZenvatoDLO
{
	/// <summary>
	/// Holds the shared instance created by Instance. It is volatile so that the unlocked null
	/// check in Instance sees a fully built object.
	/// </summary>
	private static volatile StatusCodeDLO s_DLO;

	private static object s_syncRoot = new object();

	public override string TableName => "StatusCode";

	public override string PrimaryKeyColumnNames => "StatusKey";

	public override string RevisionColumnNames => "LastUpdateCounter";

	/// <summary>
	/// Protected, so outside callers obtain the object through Instance instead of constructing
	/// their own.
	/// </summary>
	protected StatusCodeDLO()
	{
	}

	public override EntityDHO CreateDHO()
	{
		return new StatusCodeDHO();
	}

	/// <summary>
	/// Maps a StatusCodeProperty value to its column name. Any value without a case returns null.
	/// Two names differ from their enum member: DefaultAssigneeType maps to DfltAssigneeType, and
	/// Revision maps to LastUpdateCounter.
	/// </summary>
	public override string ColumnNameFromEnum(Enum value)
	{
		string result = null;
		switch ((StatusCodeProperty)value)
		{
		case StatusCodeProperty.RecordNumber:
			result = "RecordNumber";
			break;
		case StatusCodeProperty.StatusKey:
			result = "StatusKey";
			break;
		case StatusCodeProperty.StatusName:
			result = "StatusName";
			break;
		case StatusCodeProperty.StatusType:
			result = "StatusType";
			break;
		case StatusCodeProperty.DefaultSelection:
			result = "DefaultSelection";
			break;
		case StatusCodeProperty.Sequence:
			result = "Sequence";
			break;
		case StatusCodeProperty.ARGBColor:
			result = "ARGBColor";
			break;
		case StatusCodeProperty.Instructions:
			result = "Instructions";
			break;
		case StatusCodeProperty.DefaultAssignee:
			result = "DefaultAssignee";
			break;
		case StatusCodeProperty.DefaultAssigneeType:
			result = "DfltAssigneeType";
			break;
		case StatusCodeProperty.Revision:
			result = "LastUpdateCounter";
			break;
		}
		return result;
	}

	/// <summary>
	/// Does the same mapping as ColumnNameFromEnum, but keyed by DHO property name, so
	/// IsDefaultSelection and ARGBColorValue map to DefaultSelection and ARGBColor. An unknown or
	/// null name matches no case and returns null.
	/// </summary>
	public override string ColumnNameFromProperty(string propertyName)
	{
		string result = null;
		switch (propertyName)
		{
		case "RecordNumber":
			result = "RecordNumber";
			break;
		case "StatusKey":
			result = "StatusKey";
			break;
		case "StatusName":
			result = "StatusName";
			break;
		case "StatusType":
			result = "StatusType";
			break;
		case "IsDefaultSelection":
			result = "DefaultSelection";
			break;
		case "Sequence":
			result = "Sequence";
			break;
		case "ARGBColorValue":
			result = "ARGBColor";
			break;
		case "Instructions":
			result = "Instructions";
			break;
		case "DefaultAssignee":
			result = "DefaultAssignee";
			break;
		case "DefaultAssigneeType":
			result = "DfltAssigneeType";
			break;
		case "Revision":
			result = "LastUpdateCounter";
			break;
		}
		return result;
	}

	/// <summary>
	/// Builds a typed parameter holding the object's current value for the property in sortOrder,
	/// named parameterName, and adds it to the command. An unlisted property throws
	/// InvalidCastException before anything is added.
	/// </summary>
	protected override IDbDataParameter AppendValueParameter(IDbCommand command, string parameterName, PropertySortOrder sortOrder, EntityDHO dho)
	{
		StatusCodeDHO statusCodeDHO = (StatusCodeDHO)dho;
		IDbDataParameter dbDataParameter = command.CreateParameter();
		switch ((StatusCodeProperty)sortOrder.Property)
		{
		case StatusCodeProperty.RecordNumber:
			dbDataParameter.Value = statusCodeDHO.RecordNumber;
			dbDataParameter.DbType = DbType.Int32;
			break;
		case StatusCodeProperty.StatusKey:
			// The Guid is sent as its 16-byte array form with a fixed size of 16.
			dbDataParameter.Value = statusCodeDHO.StatusKey.ToByteArray();
			dbDataParameter.DbType = DbType.Binary;
			dbDataParameter.Size = 16;
			break;
		case StatusCodeProperty.StatusName:
			dbDataParameter.Value = statusCodeDHO.StatusName;
			dbDataParameter.DbType = DbType.String;
			// String sizes here are 32, 512 and 64 characters for name, instructions and assignee.
			dbDataParameter.Size = 32;
			break;
		case StatusCodeProperty.StatusType:
			dbDataParameter.Value = statusCodeDHO.StatusType;
			dbDataParameter.DbType = DbType.Int32;
			break;
		case StatusCodeProperty.DefaultSelection:
			dbDataParameter.Value = statusCodeDHO.IsDefaultSelection;
			dbDataParameter.DbType = DbType.Byte;
			break;
		case StatusCodeProperty.Sequence:
			dbDataParameter.Value = statusCodeDHO.Sequence;
			dbDataParameter.DbType = DbType.UInt32;
			break;
		case StatusCodeProperty.ARGBColor:
			dbDataParameter.Value = statusCodeDHO.ARGBColorValue;
			dbDataParameter.DbType = DbType.Int32;
			break;
		case StatusCodeProperty.Instructions:
			dbDataParameter.Value = statusCodeDHO.Instructions;
			dbDataParameter.DbType = DbType.String;
			dbDataParameter.Size = 512;
			break;
		case StatusCodeProperty.DefaultAssignee:
			dbDataParameter.Value = statusCodeDHO.DefaultAssignee;
			dbDataParameter.DbType = DbType.String;
			dbDataParameter.Size = 64;
			break;
		case StatusCodeProperty.DefaultAssigneeType:
			dbDataParameter.Value = statusCodeDHO.DefaultAssigneeType;
			dbDataParameter.DbType = DbType.Int32;
			break;
		case StatusCodeProperty.Revision:
			dbDataParameter.Value = statusCodeDHO.Revision;
			dbDataParameter.DbType = DbType.UInt32;
			break;
		default:
			throw new InvalidCastException("Unknown property given.");
		}
		dbDataParameter.ParameterName = parameterName;
		command.Parameters.Add(dbDataParameter);
		return dbDataParameter;
	}

	/// <summary>
	/// Chooses the lookup column from the key's generic type: an int key uses RecordNumber and a
	/// Guid key uses StatusKey. Any other key type is logged and rejected.
	/// </summary>
	protected override string[] LookupKeyColumnNames(KeyInfoBase key)
	{
		string[] result = null;
		if (key is KeyInfo<int>)
		{
			result = new string[]{ "RecordNumber" };
		}
		else if (key is KeyInfo<Guid>)
		{
			result = new string[]{ "StatusKey" };
		}
		else
		{
			base.Log.Error(LogFile.LogCategory.DLOMethod, "Bad key type given for StatusCode");
			throw new ArgumentException("Unknown key type", "key");
		}
		return result;
	}

	/// <summary>
	/// Runs after the base handling. Only an insert of group 0 for an object flagged as added
	/// copies back the RecordNumber.
	/// </summary>
	protected override void PostExecuteCommand(DbOperationType operation, EntityDHO dho, int groupNumber, DbOperationContext dbOperation, IDbCommand command)
	{
		base.PostExecuteCommand(operation, dho, groupNumber, dbOperation, command);
		if (operation == DbOperationType.Insert)
		{
			StatusCodeDHO statusCodeDHO = (StatusCodeDHO)dho;
			if (groupNumber == 0 && statusCodeDHO.IsAdded)
			{
				// Reads the command's first parameter. The :RecordNumber output parameter is added
				// by AddInsertCommandParametersForDHO after the base parameters, so any parameter
				// the base puts ahead of it would change what is read here.
				IDbDataParameter dbDataParameter = command.Parameters[0] as IDbDataParameter;
				if (dbDataParameter != null)
				{
					statusCodeDHO.RecordNumber = Convert.ToInt32(dbDataParameter.Value);
				}
			}
		}
	}

	/// <summary>
	/// The base class reads its columns first and advances currentColumn. This method then reads
	/// eleven columns in exactly the order SelectFieldsForGroup lists them, so reordering either
	/// list misassigns values.
	/// </summary>
	protected override void FillDHOFromReader(int groupNumber, IDataRecord record, EntityDHO baseDHO, ref int currentColumn)
	{
		base.FillDHOFromReader(groupNumber, record, baseDHO, ref currentColumn);
		StatusCodeDHO statusCodeDHO = (StatusCodeDHO)baseDHO;
		if (groupNumber == 0)
		{
			statusCodeDHO.RecordNumber = GetInt32(record, currentColumn++);
			statusCodeDHO.StatusKey = GetGuid(record, currentColumn++);
			statusCodeDHO.StatusName = GetString(record, currentColumn++);
			statusCodeDHO.StatusType = (StatusCodeType)GetInt32(record, currentColumn++);
			// DefaultSelection is stored as a byte column and read back as a boolean.
			statusCodeDHO.IsDefaultSelection = GetBooleanByte(record, currentColumn++);
			statusCodeDHO.Sequence = GetUInt32(record, currentColumn++);
			statusCodeDHO.ARGBColorValue = GetInt32(record, currentColumn++);
			statusCodeDHO.Instructions = GetString(record, currentColumn++);
			statusCodeDHO.DefaultAssignee = GetString(record, currentColumn++);
			statusCodeDHO.DefaultAssigneeType = GetInt32(record, currentColumn++);
			statusCodeDHO.MyRevision.RevisionNumber = GetUInt32(record, currentColumn++);
			// Marks the freshly loaded object as unchanged, so values just read are not treated as
			// pending edits.
			statusCodeDHO.IsUnchanged = true;
			return;
		}
		throw new ApplicationException(string.Format("Group {0} is not supported by {1}.", groupNumber.ToString(), GetType().Name));
	}

	protected override string SelectFieldsForGroup(int groupNumber)
	{
		// Appends to whatever the base returns. The ", " separator is added only when the base
		// list is non-empty, so an empty base gives no leading comma.
		string resultString = base.SelectFieldsForGroup(groupNumber);
		if (resultString != null && resultString.Length != 0)
		{
			resultString += ", ";
		}
		if (groupNumber == 0)
		{
			resultString += "\"RecordNumber\", \"StatusKey\", \"StatusName\", \"StatusType\", \"DefaultSelection\", \"Sequence\", \"ARGBColor\", \"Instructions\", \"DefaultAssignee\", \"DfltAssigneeType\", \"LastUpdateCounter\"";
		}
		else
		{
			throw new ApplicationException(string.Format("Group {0} is not supported by {1}.", groupNumber.ToString(), GetType().Name));
		}
		return resultString;
	}

	/// <summary>
	/// The base parameters are added first. RecordNumber goes in as an output parameter with a
	/// placeholder value of 0, so the database can return the generated number for
	/// PostExecuteCommand.
	/// </summary>
	protected override void AddInsertCommandParametersForDHO(EntityDHO baseDHO, IDbCommand command, DbOperationContext dbOperation, bool isReusingCmd)
	{
		base.AddInsertCommandParametersForDHO(baseDHO, command, dbOperation, isReusingCmd);
		StatusCodeDHO statusCodeDHO = (StatusCodeDHO)baseDHO;
		IDbDataParameter recordNumberParameter = EntityDLO.AddParameter(command, isReusingCmd, ":RecordNumber", DbType.UInt32, 0);
		recordNumberParameter.Direction = ParameterDirection.Output;
		EntityDLO.AddGuidParameter(command, isReusingCmd, ":StatusKey", statusCodeDHO.StatusKey);
		EntityDLO.AddParameter(command, isReusingCmd, ":StatusName", DbType.String, statusCodeDHO.StatusName);
		EntityDLO.AddParameter(command, isReusingCmd, ":StatusType", DbType.Int32, (int)statusCodeDHO.StatusType);
		EntityDLO.AddParameter(command, isReusingCmd, ":Sequence", DbType.UInt32, statusCodeDHO.Sequence);
		EntityDLO.AddParameter(command, isReusingCmd, ":DefaultSelection", DbType.Byte, statusCodeDHO.IsDefaultSelection);
		EntityDLO.AddParameter(command, isReusingCmd, ":ARGBColor", DbType.Int32, statusCodeDHO.ARGBColorValue);
		EntityDLO.AddParameter(command, isReusingCmd, ":Instructions", DbType.String, statusCodeDHO.Instructions);
		EntityDLO.AddParameter(command, isReusingCmd, ":DefaultAssignee", DbType.String, statusCodeDHO.DefaultAssignee);
		EntityDLO.AddParameter(command, isReusingCmd, ":DfltAssigneeType", DbType.Int32, statusCodeDHO.DefaultAssigneeType);
		// Stores the revision plus one; for example, a revision of 0 is written as 1.
		EntityDLO.AddParameter(command, isReusingCmd, ":LastUpdateCounter", DbType.UInt32, statusCodeDHO.MyRevision.RevisionNumber + 1);
	}

	/// <summary>
	/// Adds the ten SET values in the same order as the placeholders in GetUpdateColumnsForGroup.
	/// The revision is passed unchanged because the SQL itself adds 1.
	/// </summary>
	protected override void AddUpdateCommandParametersForDHO(int groupNumber, EntityDHO baseDHO, IDbCommand command, DbOperationContext dbOperation, bool isReusingCmd)
	{
		base.AddUpdateCommandParametersForDHO(groupNumber, baseDHO, command, dbOperation, isReusingCmd);
		StatusCodeDHO statusCodeDHO = (StatusCodeDHO)baseDHO;
		if (groupNumber == 0)
		{
			EntityDLO.AddGuidParameter(command, isReusingCmd, ":StatusKey", statusCodeDHO.StatusKey);
			EntityDLO.AddParameter(command, isReusingCmd, ":StatusName", DbType.String, statusCodeDHO.StatusName);
			EntityDLO.AddParameter(command, isReusingCmd, ":StatusType", DbType.Int32, (int)statusCodeDHO.StatusType);
			EntityDLO.AddParameter(command, isReusingCmd, ":Sequence", DbType.UInt32, statusCodeDHO.Sequence);
			EntityDLO.AddParameter(command, isReusingCmd, ":DefaultSelection", DbType.Byte, statusCodeDHO.IsDefaultSelection);
			EntityDLO.AddParameter(command, isReusingCmd, ":ARGBColor", DbType.Int32, statusCodeDHO.ARGBColorValue);
			EntityDLO.AddParameter(command, isReusingCmd, ":Instructions", DbType.String, statusCodeDHO.Instructions);
			EntityDLO.AddParameter(command, isReusingCmd, ":DefaultAssignee", DbType.String, statusCodeDHO.DefaultAssignee);
			EntityDLO.AddParameter(command, isReusingCmd, ":DfltAssigneeType", DbType.Int32, statusCodeDHO.DefaultAssigneeType);
			EntityDLO.AddParameter(command, isReusingCmd, ":LastUpdateCounter", DbType.UInt32, statusCodeDHO.MyRevision.RevisionNumber);
			return;
		}
		throw new ApplicationException(string.Format("Group {0} is not supported by {1}.", groupNumber.ToString(), GetType().Name));
	}

	/// <summary>
	/// Adds the key and expected counter in the order of GetWhereClause, after any base where
	/// parameters. For group numbers above 0, the expected counter is one above the object's
	/// revision; for example, revision 4 expects 5.
	/// </summary>
	protected override void AddUpdateWhereParametersForDHO(int groupNumber, EntityDHO baseDHO, IDbCommand command, DbOperationContext dbOperation, bool isReusingCmd)
	{
		base.AddUpdateWhereParametersForDHO(groupNumber, baseDHO, command, dbOperation, isReusingCmd);
		StatusCodeDHO statusCodeDHO = (StatusCodeDHO)baseDHO;
		EntityDLO.AddGuidParameter(command, isReusingCmd, ":WhStatusKey", statusCodeDHO.StatusKey);
		uint revisionNumber = statusCodeDHO.MyRevision.RevisionNumber;
		if (0 < groupNumber)
		{
			revisionNumber++;
		}
		EntityDLO.AddParameter(command, isReusingCmd, ":WhLastUpdateCounter", DbType.UInt32, revisionNumber);
	}

	protected override string GetUpdateColumnsForGroup(int groupNumber)
	{
		string resultString = base.GetUpdateColumnsForGroup(groupNumber);
		if (resultString != null && resultString.Length != 0)
		{
			resultString += ", ";
		}
		if (groupNumber == 0)
		{
			// "LastUpdateCounter = ?+1" bumps the counter in the database. An object at revision 4
			// writes 5, provided the where clause still finds 4.
			resultString += "\"StatusKey\" = ?, \"StatusName\" = ?, \"StatusType\" = ?, \"Sequence\" = ?, \"DefaultSelection\" = ?, \"ARGBColor\" = ?, \"Instructions\" = ?, \"DefaultAssignee\" = ?, \"DfltAssigneeType\" = ?, \"LastUpdateCounter\" = ?+1";
		}
		else
		{
			throw new ApplicationException(string.Format("Group {0} is not supported by {1}.", groupNumber.ToString(), GetType().Name));
		}
		return resultString;
	}

	/// <summary>
	/// Requires both StatusKey and LastUpdateCounter to match, so an update finds no row once
	/// another write has changed the counter. A non-empty base clause is kept and joined as "(base)
	/// AND (key clause)".
	/// </summary>
	protected override string GetWhereClause()
	{
		string resultString = base.GetWhereClause();
		string keyAndRevisionClause = "\"StatusKey\" = ? AND \"LastUpdateCounter\" = ?";
		if (resultString == null || resultString.Length == 0)
		{
			resultString = keyAndRevisionClause;
		}
		else
		{
			resultString = string.Format("({0}) AND ({1})", resultString, keyAndRevisionClause);
		}
		return resultString;
	}

	/// <summary>
	/// Uses double-checked locking: the outer check skips the lock once the instance exists, and
	/// the inner check stops two threads that both saw null from each creating one.
	/// </summary>
	public static StatusCodeDLO Instance
	{
		get
		{
			if (s_DLO == null)
			{
				lock (s_syncRoot)
				{
					if (s_DLO == null)
					{
						s_DLO = new StatusCodeDLO();
					}
				}
			}
			return s_DLO;
		}
	}
}
