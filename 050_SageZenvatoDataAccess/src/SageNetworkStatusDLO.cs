/*
 * Maps SageNetworkStatus rows to and from SageNetworkStatusDHO objects for the shared data-access
 * base class, which calls these overrides to build SQL text and bind parameters. Rows are keyed by
 * the Guid LocalKey, which is taken from the DHO on insert rather than generated by the database.
 * Reads select ten group 0 columns in a fixed order that FillDHOFromReader consumes in the same
 * order. Updates pair the positional "?" markers in GetUpdateColumnsForGroup and GetWhereClause
 * with parameters added in matching order.
 */
using System;
using System.Data;

using Sage.DALRONO.RALNONO.Framework.Common;
using Sage.DALRONO.RALNONO.Framework.DataAccess;
using Sage.DALRONO.RALNONO.Framework.DataTypes;
using Sage.Zenvato.DataTypes.PropertyEnums;



namespace Sage.Zenvato.DataAccess {

	/// <summary>
	/// Only group 0 exists: FillDHOFromReader, SelectFieldsForGroup,
	/// AddUpdateCommandParametersForDHO and GetUpdateColumnsForGroup throw ApplicationException for
	/// any other group number.
	/// </summary>
	public class SageNetworkStatusDLO : ZenvatoDLO
	{
		/// <summary>
		/// Volatile so that a thread passing the unlocked check in Instance sees a fully
		/// constructed object.
		/// </summary>
		private static volatile SageNetworkStatusDLO s_DLO = null;
		private static object s_syncRoot = new Object();

		protected SageNetworkStatusDLO() {}

		public override string TableName
		{
			get
			{
				return "SageNetworkStatus";
			}
		}

		public override string PrimaryKeyColumnNames
		{
			get
			{
				return "LocalKey";
			}
		}

		public override EntityDHO CreateDHO()
		{
			return new SageNetworkStatusDHO();
		}

		/// <summary>
		/// Each of the ten property values maps to a column of the same name; a value outside the
		/// switch returns null.
		/// </summary>
		public override string ColumnNameFromEnum(Enum value)
		{
			string returnValue = null;

			switch ((SageNetworkStatusProperty) value)
			{
					case SageNetworkStatusProperty.Created:
						returnValue = "Created";
						break;
					case SageNetworkStatusProperty.BaseWorkingPath:
						returnValue = "BaseWorkingPath";
						break;
					case SageNetworkStatusProperty.LastUpdated:
						returnValue = "LastUpdated";
						break;
					case SageNetworkStatusProperty.LocalKey:
						returnValue = "LocalKey";
						break;
					case SageNetworkStatusProperty.LocalState:
						returnValue = "LocalState";
						break;
					case SageNetworkStatusProperty.PackageType:
						returnValue = "PackageType";
						break;
					case SageNetworkStatusProperty.ServerKey:
						returnValue = "ServerKey";
						break;
					case SageNetworkStatusProperty.ServerState:
						returnValue = "ServerState";
						break;
					case SageNetworkStatusProperty.SyncType:
						returnValue = "SyncType";
						break;
					case SageNetworkStatusProperty.ZipFileHash:
						returnValue = "ZipFileHash";
						break;
			}

			return returnValue;
		}

		/// <summary>
		/// A switch on a string compares ordinally and is case-sensitive, so "localkey" or an
		/// unknown name returns null instead of "LocalKey".
		/// </summary>
		public override string ColumnNameFromProperty(string propertyName)
		{
			string returnValue = null;

			switch (propertyName)
			{
					case "Created":
						returnValue = "Created";
						break;
					case "BaseWorkingPath":
						returnValue = "BaseWorkingPath";
						break;
					case "LastUpdated":
						returnValue = "LastUpdated";
						break;
					case "LocalKey":
						returnValue = "LocalKey";
						break;
					case "LocalState":
						returnValue = "LocalState";
						break;
					case "PackageType":
						returnValue = "PackageType";
						break;
					case "ServerKey":
						returnValue = "ServerKey";
						break;
					case "ServerState":
						returnValue = "ServerState";
						break;
					case "SyncType":
						returnValue = "SyncType";
						break;
					case "ZipFileHash":
						returnValue = "ZipFileHash";
						break;
			}

			return returnValue;
		}

		/// <summary>
		/// The two timestamps bind as DateTime, and the two Guid keys as 16-byte binary from
		/// ToByteArray. The four state and type codes bind as UInt16. BaseWorkingPath binds as a
		/// string of size 256 and ZipFileHash as one of size 64. An unlisted property throws
		/// InvalidCastException.
		/// </summary>
		protected override IDbDataParameter AppendValueParameter(IDbCommand command, string parameterName, PropertySortOrder sortOrder, EntityDHO dho)
		{
			var sndso = (SageNetworkStatusDHO) dho;
			IDbDataParameter param = command.CreateParameter();
			switch ((SageNetworkStatusProperty) sortOrder.Property)
			{
					case SageNetworkStatusProperty.Created:
						param.Value = sndso.Created; 
						param.DbType = DbType.DateTime;
						break;
					case SageNetworkStatusProperty.BaseWorkingPath:
						param.Value = sndso.BaseWorkingPath; 
						param.DbType = DbType.String;
						param.Size = 256;
						break;
					case SageNetworkStatusProperty.LastUpdated:
						param.Value = sndso.LastUpdated; 
						param.DbType = DbType.DateTime;
						break;
					case SageNetworkStatusProperty.LocalKey:
						param.Value = sndso.LocalKey.ToByteArray(); 
						param.DbType = DbType.Binary;
						param.Size = 16;
						break;
					case SageNetworkStatusProperty.LocalState:
						param.Value = sndso.LocalState; 
						param.DbType = DbType.UInt16;
						break;
					case SageNetworkStatusProperty.PackageType:
						param.Value = sndso.PackageType; 
						param.DbType = DbType.UInt16;
						break;
					case SageNetworkStatusProperty.ServerKey:
						param.Value = sndso.ServerKey.ToByteArray(); 
						param.DbType = DbType.Binary;
						param.Size = 16;
						break;
					case SageNetworkStatusProperty.ServerState:
						param.Value = sndso.ServerState; 
						param.DbType = DbType.UInt16;
						break;
					case SageNetworkStatusProperty.SyncType:
						param.Value = sndso.SyncType; 
						param.DbType = DbType.UInt16;
						break;
					case SageNetworkStatusProperty.ZipFileHash:
						param.Value = sndso.ZipFileHash; 
						param.DbType = DbType.String;
						param.Size = 64;
						break;
				default:
					throw new InvalidCastException("Unknown property given.");
			}
			param.ParameterName = parameterName;
			command.Parameters.Add(param);
			return param;
		}

		/// <summary>
		/// Only Guid keys are accepted and matched against LocalKey; any other key type, such as an
		/// integer KeyInfo, is logged and rejected with ArgumentException.
		/// </summary>
		protected override string[] LookupKeyColumnNames(KeyInfoBase key)
		{
			string[] returnValue = null;

			if (key is KeyInfo<Guid>)
			{
					returnValue = new string[] {"LocalKey"};
			}
			else
			{
					Log.Error(LogFile.LogCategory.Debug, "Bad key type given for SageNetworkStatus");
					throw new ArgumentException("Unknown key type", "key");
			}
			return returnValue;

		}

		/// <summary>
		/// Ten reads, each advancing currentColumn by one, follow the exact order of
		/// SelectFieldsForGroup from where the base left currentColumn. Reordering either list
		/// assigns values to the wrong properties. IsUnchanged is set last to mark the freshly
		/// loaded object as unchanged.
		/// </summary>
		protected override void FillDHOFromReader(int groupNumber, IDataRecord record, EntityDHO baseDHO, ref int currentColumn)
		{
			base.FillDHOFromReader (groupNumber, record, baseDHO, ref currentColumn);

			var dho = (SageNetworkStatusDHO)baseDHO;
			if (groupNumber == 0)
			{
					dho.Created = GetNullableDateTime(record, currentColumn++);
					dho.BaseWorkingPath = GetString(record, currentColumn++);
					dho.LastUpdated = GetNullableDateTime(record, currentColumn++);
					dho.LocalKey = GetGuid(record, currentColumn++);
					dho.LocalState = GetUInt16(record, currentColumn++);
					dho.PackageType = GetUInt16(record, currentColumn++);
					dho.ServerKey = GetGuid(record, currentColumn++);
					dho.ServerState = GetUInt16(record, currentColumn++);
					dho.SyncType = GetUInt16(record, currentColumn++);
					dho.ZipFileHash = GetString(record, currentColumn++);
					dho.IsUnchanged = true;
			}
			else
			{
					throw new ApplicationException(string.Format(
							  "Group {0} is not supported by {1}."
							, groupNumber.ToString()
							, GetType().Name));
			}
		}

		/// <summary>
		/// The column order here must stay in step with FillDHOFromReader; ", " is added only when
		/// the base returned columns.
		/// </summary>
		protected override string SelectFieldsForGroup(int groupNumber)
		{
			string columns = base.SelectFieldsForGroup(groupNumber);
			if (columns != null && columns.Length > 0)
			{
				columns += ", ";
			}

			if (groupNumber == 0)
			{
				columns += "\"Created\", \"BaseWorkingPath\", \"LastUpdated\", \"LocalKey\", \"LocalState\", \"PackageType\", \"ServerKey\", \"ServerState\", \"SyncType\", \"ZipFileHash\"";
			}
			else
			{
					throw new ApplicationException(string.Format(
							  "Group {0} is not supported by {1}."
							, groupNumber.ToString()
							, GetType().Name));
			}
			return columns;
		}

		/// <summary>
		/// Every column, including the LocalKey primary key, is bound from the DHO, so the stored
		/// key is whatever the DHO holds.
		/// </summary>
		protected override void AddInsertCommandParametersForDHO(EntityDHO baseDHO, IDbCommand command, DbOperationContext dbOperation, bool isReusingCmd)
		{
			base.AddInsertCommandParametersForDHO (baseDHO, command, dbOperation, isReusingCmd);

			var dho = (SageNetworkStatusDHO)baseDHO;
			IDbDataParameter param;
			param = AddGuidParameter(command, isReusingCmd, ":LocalKey", dho.LocalKey);
			param = AddGuidParameter(command, isReusingCmd, ":ServerKey", dho.ServerKey);
			param = AddParameter(command, isReusingCmd, ":Created", DbType.DateTime, dho.Created);
			param = AddParameter(command, isReusingCmd, ":LastUpdated", DbType.DateTime, dho.LastUpdated);
			param = AddParameter(command, isReusingCmd, ":ZipFileHash", DbType.String, dho.ZipFileHash);
			param = AddParameter(command, isReusingCmd, ":BaseWorkingPath", DbType.String, dho.BaseWorkingPath);
			param = AddParameter(command, isReusingCmd, ":SyncType", DbType.UInt16, dho.SyncType);
			param = AddParameter(command, isReusingCmd, ":LocalState", DbType.UInt16, dho.LocalState);
			param = AddParameter(command, isReusingCmd, ":ServerState", DbType.UInt16, dho.ServerState);
			param = AddParameter(command, isReusingCmd, ":PackageType", DbType.UInt16, dho.PackageType);
		}

		/// <summary>
		/// Parameters follow exactly the SET order in GetUpdateColumnsForGroup, from LocalKey
		/// through PackageType. Because the markers are positional "?", reordering either side
		/// binds values to the wrong columns. LocalKey is set from the same dho.LocalKey that
		/// AddUpdateWhereParametersForDHO binds for the WHERE test, so the SET writes the key back
		/// unchanged.
		/// </summary>
		protected override void AddUpdateCommandParametersForDHO(int groupNumber, EntityDHO baseDHO, IDbCommand command, DbOperationContext dbOperation, bool isReusingCmd)
		{
			base.AddUpdateCommandParametersForDHO (groupNumber, baseDHO, command, dbOperation, isReusingCmd);

			var dho = (SageNetworkStatusDHO)baseDHO;
			if (groupNumber == 0)
			{
				IDbDataParameter param;
				param = AddGuidParameter(command, isReusingCmd, ":LocalKey", dho.LocalKey);
				param = AddGuidParameter(command, isReusingCmd, ":ServerKey", dho.ServerKey);
				param = AddParameter(command, isReusingCmd, ":Created", DbType.DateTime, dho.Created);
				param = AddParameter(command, isReusingCmd, ":LastUpdated", DbType.DateTime, dho.LastUpdated);
				param = AddParameter(command, isReusingCmd, ":ZipFileHash", DbType.String, dho.ZipFileHash);
				param = AddParameter(command, isReusingCmd, ":BaseWorkingPath", DbType.String, dho.BaseWorkingPath);
				param = AddParameter(command, isReusingCmd, ":SyncType", DbType.UInt16, dho.SyncType);
				param = AddParameter(command, isReusingCmd, ":LocalState", DbType.UInt16, dho.LocalState);
				param = AddParameter(command, isReusingCmd, ":ServerState", DbType.UInt16, dho.ServerState);
				param = AddParameter(command, isReusingCmd, ":PackageType", DbType.UInt16, dho.PackageType);
			}
			else
			{
					throw new ApplicationException(string.Format(
							  "Group {0} is not supported by {1}."
							, groupNumber.ToString()
							, GetType().Name));
			}
		}

		/// <summary>
		/// Supplies the value for the "LocalKey" = ? marker that GetWhereClause appends.
		/// </summary>
		protected override void AddUpdateWhereParametersForDHO(int groupNumber, EntityDHO baseDHO, IDbCommand command, DbOperationContext dbOperation, bool isReusingCmd)
		{
			base.AddUpdateWhereParametersForDHO (groupNumber, baseDHO, command, dbOperation, isReusingCmd);

			var dho = (SageNetworkStatusDHO)baseDHO;
			IDbDataParameter param;
			param = AddGuidParameter(command, isReusingCmd, ":WhLocalKey", dho.LocalKey);
		}

		/// <summary>
		/// Ten assignments whose count and order must match the parameters added in
		/// AddUpdateCommandParametersForDHO.
		/// </summary>
		protected override string GetUpdateColumnsForGroup(int groupNumber)
		{
			string columns = base.GetUpdateColumnsForGroup(groupNumber);
			if (columns != null && columns.Length > 0)
			{
				columns += ", ";
			}

			if (groupNumber == 0)
			{
				columns += "\"LocalKey\" = ?, \"ServerKey\" = ?, \"Created\" = ?, \"LastUpdated\" = ?, \"ZipFileHash\" = ?, \"BaseWorkingPath\" = ?, \"SyncType\" = ?, \"LocalState\" = ?, \"ServerState\" = ?, \"PackageType\" = ?";
			}
			else
			{
					throw new ApplicationException(string.Format(
							  "Group {0} is not supported by {1}."
							, groupNumber.ToString()
							, GetType().Name));
			}
			return columns;
		}

		/// <summary>
		/// For example, a base clause A = ? becomes (A = ?) AND ("LocalKey" = ?); a null or empty
		/// base clause yields just "LocalKey" = ?.
		/// </summary>
		protected override string GetWhereClause()
		{
			string whereClause = base.GetWhereClause();

			string dloWhere = "\"LocalKey\" = ?";
			if (whereClause == null || whereClause.Length == 0)
			{
					whereClause = dloWhere;
			}
			else
			{
					whereClause = String.Format("({0}) AND ({1})", whereClause, dloWhere);
			}
			return whereClause;
		}

		/// <summary>
		/// The outer check skips the lock once the instance exists; the inner check stops two
		/// threads that both passed the outer check from each creating one.
		/// </summary>
		public static SageNetworkStatusDLO Instance
		{
			get
			{
					if (s_DLO == null)
					{
						lock (s_syncRoot)
						{
							if (s_DLO == null)
							{
								s_DLO = new SageNetworkStatusDLO();
							}
						}
					}
					return s_DLO;
			}
		}


	}

}
