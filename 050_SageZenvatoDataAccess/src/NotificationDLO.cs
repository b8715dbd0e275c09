using System;
using System.Data;
using Sage.DALRONO.RALNONO.Framework.Common;
using Sage.DALRONO.RALNONO.Framework.DataAccess;
using Sage.DALRONO.RALNONO.Framework.DataTypes;
using Sage.Zenvato.DataTypes.PropertyEnums;

namespace Sage.Zenvato.DataAccess
{
	/// <summary>
	/// The DataLayerObject for the Notification entity (NotificationDHO, NotificationDHODataSource),
	/// built like its siblings NotificationRecipientDLO and NotificationMessageDLO: one group of
	/// columns in the Notification table, rows found by Guid, RecordNumber assigned by the database.
	/// The message texts stay in NotificationMsg/NotificationAddMsg, linked by MessageKey and
	/// AdditionalMessageKey.
	/// </summary>
	public class NotificationDLO : ZenvatoDLO
	{
		private const uint LENGTH_MODIFIEDBY = 50;
		private const uint LENGTH_RULEDESCRIPTION = 100;

		protected NotificationDLO()
		{
		}

		public override string TableName
		{
			get { return "Notification"; }
		}

		public override EntityDHO CreateDHO()
		{
			return new NotificationDHO();
		}

		public override string ColumnNameFromEnum(Enum value)
		{
			return ColumnNameFromProperty(((NotificationProperty)value).ToString());
		}

		public override string ColumnNameFromProperty(string propertyName)
		{
			switch (propertyName)
			{
				case "RecordNumber":
				case "Guid":
				case "Status":
				case "UserGuidKey":
				case "AlertType":
				case "InsertDateTime":
				case "ModifiedBy":
				case "ModifyDateTime":
				case "PostOrder":
				case "MessageKey":
				case "AdditionalMessageKey":
				case "RuleDescription":
					return propertyName;
			}
			return null;
		}

		protected override IDbDataParameter AppendValueParameter(IDbCommand command, string parameterName, PropertySortOrder sortOrder, EntityDHO dho)
		{
			NotificationDHO zenvatoDHO = (NotificationDHO)dho;
			IDbDataParameter parameter = command.CreateParameter();
			switch ((NotificationProperty)sortOrder.Property)
			{
				case NotificationProperty.RecordNumber: parameter.Value = zenvatoDHO.RecordNumber; parameter.DbType = DbType.Int32; break;
				case NotificationProperty.Guid: parameter.Value = zenvatoDHO.Guid.ToByteArray(); parameter.DbType = DbType.Binary; break;
				case NotificationProperty.Status: parameter.Value = zenvatoDHO.Status; parameter.DbType = DbType.Int32; break;
				case NotificationProperty.UserGuidKey: parameter.Value = zenvatoDHO.UserGuidKey.ToByteArray(); parameter.DbType = DbType.Binary; break;
				case NotificationProperty.AlertType: parameter.Value = zenvatoDHO.AlertType; parameter.DbType = DbType.Int32; break;
				case NotificationProperty.InsertDateTime: parameter.Value = zenvatoDHO.InsertDateTime; parameter.DbType = DbType.DateTime; break;
				case NotificationProperty.ModifiedBy: parameter.Value = zenvatoDHO.ModifiedBy; parameter.DbType = DbType.String; parameter.Size = (int)LENGTH_MODIFIEDBY; break;
				case NotificationProperty.ModifyDateTime: parameter.Value = zenvatoDHO.ModifyDateTime; parameter.DbType = DbType.DateTime; break;
				case NotificationProperty.PostOrder: parameter.Value = zenvatoDHO.PostOrder; parameter.DbType = DbType.Int32; break;
				case NotificationProperty.MessageKey: parameter.Value = zenvatoDHO.MessageKey; parameter.DbType = DbType.Int32; break;
				case NotificationProperty.AdditionalMessageKey: parameter.Value = zenvatoDHO.AdditionalMessageKey; parameter.DbType = DbType.Int32; break;
				case NotificationProperty.RuleDescription: parameter.Value = zenvatoDHO.RuleDescription; parameter.DbType = DbType.String; parameter.Size = (int)LENGTH_RULEDESCRIPTION; break;
				default:
					throw new System.InvalidCastException("Unknown property given.");
			}
			parameter.ParameterName = parameterName;
			command.Parameters.Add(parameter);
			return parameter;
		}

		protected override string[] LookupKeyColumnNames(KeyInfoBase key)
		{
			if (key is KeyInfo<int>)
				return new string[] { "RecordNumber" };
			if (key is KeyInfo<Guid>)
				return new string[] { "Guid" };
			Log.Error(LogFile.LogCategory.System, "Bad key type given for Notification");
			throw new System.ArgumentException("Unknown key type", "key");
		}

		protected override void PostExecuteCommand(DbOperationType operation, EntityDHO dho, int groupNumber, DbOperationContext dbOperation, IDbCommand command)
		{
			base.PostExecuteCommand(operation, dho, groupNumber, dbOperation, command);
			// After an insert the database-assigned RecordNumber (the first, output parameter) goes
			// back into the DHO.
			if (operation == DbOperationType.Insert && groupNumber == 0 && dho.IsAdded)
			{
				IDbDataParameter parm = ((System.Collections.IList)command.Parameters)[0] as IDbDataParameter;
				if (parm != null)
					((NotificationDHO)dho).RecordNumber = Convert.ToInt32(parm.Value);
			}
		}

		protected override void FillDHOFromReader(int groupNumber, IDataRecord record, EntityDHO baseDHO, ref int currentColumn)
		{
			base.FillDHOFromReader(groupNumber, record, baseDHO, ref currentColumn);
			NotificationDHO dho = (NotificationDHO)baseDHO;
			if (groupNumber != 0)
				throw new ApplicationException(String.Format("Group {0} is not supported by {1}.", groupNumber.ToString(), this.GetType().Name));
			// Same order as SelectFieldsForGroup.
			dho.RecordNumber = EntityDLO.GetInt32(record, currentColumn++);
			dho.Guid = EntityDLO.GetGuid(record, currentColumn++);
			dho.Status = EntityDLO.GetInt32(record, currentColumn++);
			dho.UserGuidKey = EntityDLO.GetGuid(record, currentColumn++);
			dho.AlertType = EntityDLO.GetInt32(record, currentColumn++);
			dho.InsertDateTime = EntityDLO.GetDateTime(record, currentColumn++);
			dho.ModifiedBy = EntityDLO.GetString(record, currentColumn++);
			dho.ModifyDateTime = EntityDLO.GetDateTime(record, currentColumn++);
			dho.PostOrder = EntityDLO.GetInt32(record, currentColumn++);
			dho.MessageKey = EntityDLO.GetInt32(record, currentColumn++);
			dho.AdditionalMessageKey = EntityDLO.GetInt32(record, currentColumn++);
			dho.RuleDescription = EntityDLO.GetString(record, currentColumn++);
			dho.IsUnchanged = true;
		}

		protected override string SelectFieldsForGroup(int groupNumber)
		{
			string fields = base.SelectFieldsForGroup(groupNumber);
			if (fields != null && fields.Length > 0)
				fields += ", ";
			if (groupNumber != 0)
				throw new ApplicationException(String.Format("Group {0} is not supported by {1}.", groupNumber.ToString(), this.GetType().Name));
			return fields + "\"RecordNumber\", \"Guid\", \"Status\", \"UserGuidKey\", \"AlertType\", \"InsertDateTime\", \"ModifiedBy\", \"ModifyDateTime\", \"PostOrder\", \"MessageKey\", \"AdditionalMessageKey\", \"RuleDescription\"";
		}

		protected override void AddInsertCommandParametersForDHO(EntityDHO baseDHO, IDbCommand command, DbOperationContext dbOperation, bool isReusingCmd)
		{
			base.AddInsertCommandParametersForDHO(baseDHO, command, dbOperation, isReusingCmd);
			NotificationDHO dho = (NotificationDHO)baseDHO;
			IDbDataParameter parm = EntityDLO.AddParameter(command, isReusingCmd, ":RecordNumber", DbType.UInt32, 0);
			parm.Direction = ParameterDirection.Output;
			EntityDLO.AddGuidParameter(command, isReusingCmd, ":Guid", dho.Guid);
			AddRowParameters(dho, command, isReusingCmd);
		}

		protected override void AddUpdateCommandParametersForDHO(int groupNumber, EntityDHO baseDHO, IDbCommand command, DbOperationContext dbOperation, bool isReusingCmd)
		{
			base.AddUpdateCommandParametersForDHO(groupNumber, baseDHO, command, dbOperation, isReusingCmd);
			if (groupNumber != 0)
				throw new ApplicationException(String.Format("Group {0} is not supported by {1}.", groupNumber.ToString(), this.GetType().Name));
			AddRowParameters((NotificationDHO)baseDHO, command, isReusingCmd);
		}

		// The columns after the key, in the order of GetUpdateColumnsForGroup and of the insert's
		// column list.
		private static void AddRowParameters(NotificationDHO dho, IDbCommand command, bool isReusingCmd)
		{
			EntityDLO.AddParameter(command, isReusingCmd, ":Status", DbType.Int32, dho.Status);
			EntityDLO.AddGuidParameter(command, isReusingCmd, ":UserGuidKey", dho.UserGuidKey);
			EntityDLO.AddParameter(command, isReusingCmd, ":AlertType", DbType.Int32, dho.AlertType);
			EntityDLO.AddParameter(command, isReusingCmd, ":InsertDateTime", DbType.DateTime, dho.InsertDateTime);
			EntityDLO.AddParameter(command, isReusingCmd, ":ModifiedBy", DbType.String, dho.ModifiedBy);
			EntityDLO.AddParameter(command, isReusingCmd, ":ModifyDateTime", DbType.DateTime, dho.ModifyDateTime);
			EntityDLO.AddParameter(command, isReusingCmd, ":PostOrder", DbType.Int32, dho.PostOrder);
			EntityDLO.AddParameter(command, isReusingCmd, ":MessageKey", DbType.Int32, dho.MessageKey);
			EntityDLO.AddParameter(command, isReusingCmd, ":AdditionalMessageKey", DbType.Int32, dho.AdditionalMessageKey);
			EntityDLO.AddParameter(command, isReusingCmd, ":RuleDescription", DbType.String, dho.RuleDescription);
		}

		protected override void AddUpdateWhereParametersForDHO(int groupNumber, EntityDHO baseDHO, IDbCommand command, DbOperationContext dbOperation, bool isReusingCmd)
		{
			base.AddUpdateWhereParametersForDHO(groupNumber, baseDHO, command, dbOperation, isReusingCmd);
			EntityDLO.AddGuidParameter(command, isReusingCmd, ":WhGuid", ((NotificationDHO)baseDHO).Guid);
		}

		protected override string GetUpdateColumnsForGroup(int groupNumber)
		{
			string columns = base.GetUpdateColumnsForGroup(groupNumber);
			if (columns != null && columns.Length > 0)
				columns += ", ";
			if (groupNumber != 0)
				throw new ApplicationException(String.Format("Group {0} is not supported by {1}.", groupNumber.ToString(), this.GetType().Name));
			return columns + "\"Status\" = ?, \"UserGuidKey\" = ?, \"AlertType\" = ?, \"InsertDateTime\" = ?, \"ModifiedBy\" = ?, \"ModifyDateTime\" = ?, \"PostOrder\" = ?, \"MessageKey\" = ?, \"AdditionalMessageKey\" = ?, \"RuleDescription\" = ?";
		}

		protected override string GetWhereClause()
		{
			string whereClause = base.GetWhereClause();
			string newWhere = "\"Guid\" = ?";
			if (whereClause == null || whereClause.Length == 0)
				return newWhere;
			return String.Format("({0}) AND ({1})", whereClause, newWhere);
		}

		public static NotificationDLO Instance
		{
			get
			{
				if (s_DLO == null)
				{
					lock (s_syncRoot)
					{
						if (s_DLO == null)
							s_DLO = new NotificationDLO();
					}
				}
				return s_DLO;
			}
		}

		private static volatile NotificationDLO s_DLO = null;
		private static object s_syncRoot = new object();
	}
}
