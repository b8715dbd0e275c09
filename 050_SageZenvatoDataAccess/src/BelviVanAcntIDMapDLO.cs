/*
 * Maps BelviVanAcntIDMap rows to and from BelviVanAcntIDMapDHO objects for the shared data-access
 * base class, which calls these overrides to build SQL text and bind parameters. Reads select the
 * three group 0 columns in a fixed order, and FillDHOFromReader consumes them in that same order.
 * Updates pair the positional "?" markers in GetUpdateColumnsForGroup and GetWhereClause with
 * parameters added in matching order. On insert, RecordNumber is bound as an output parameter and
 * PostExecuteCommand copies the returned value into the DHO.
 */
using System;
using System.Collections;
using System.Data;

using Sage.DALRONO.RALNONO.Framework.Common;
using Sage.DALRONO.RALNONO.Framework.DataAccess;
using Sage.DALRONO.RALNONO.Framework.DataTypes;
using Sage.Zenvato.DataTypes.PropertyEnums;



namespace Sage.Zenvato.DataAccess {

	/// <summary>
	/// Data layer for BelviVanAcntIDMap. Rows are keyed by the integer RecordNumber, which the
	/// database supplies on insert.
	/// </summary>
	public class BelviVanAcntIDMapDLO : ZenvatoDLO
	{
		/// <summary>
		/// Volatile so that a thread passing the unlocked check in Instance sees a fully
		/// constructed object.
		/// </summary>
		private static volatile BelviVanAcntIDMapDLO s_DLO = null;
		private static object s_syncRoot = new Object();

		protected BelviVanAcntIDMapDLO() {}

		public override string TableName
		{
			get
			{
				return "BelviVanAcntIDMap";
			}
		}

		public override string PrimaryKeyColumnNames
		{
			get
			{
				return "RecordNumber";
			}
		}

		public override EntityDHO CreateDHO()
		{
			return new BelviVanAcntIDMapDHO();
		}

		/// <summary>
		/// Reads the key from column 0, so it assumes RecordNumber is the reader's first column, as
		/// in the group 0 select list when the base adds no columns ahead of it.
		/// </summary>
		public override KeyInfoBase GetKeyFromReader(IDataRecord reader)
		{
			int primaryKeyValue = GetInt32(reader, 0);
			return new KeyInfo<int>(primaryKeyValue);
		}

		/// <summary>
		/// A value not listed in the switch falls through and returns null rather than throwing.
		/// </summary>
		public override string ColumnNameFromEnum(Enum value)
		{
			string returnValue = null;

			switch ((BelviVanAcntIDMapProperty) value)
			{
					case BelviVanAcntIDMapProperty.RecordNumber:
						returnValue = "RecordNumber";
						break;
					case BelviVanAcntIDMapProperty.BelviVanAcntID:
						returnValue = "BelviVanAcntID";
						break;
					case BelviVanAcntIDMapProperty.AccountID:
						returnValue = "AccountID";
						break;
			}

			return returnValue;
		}

		public override string ColumnNameFromProperty(string propertyName)
		{
			string returnValue = null;

			switch (propertyName)
			{
					case "RecordNumber":
						returnValue = "RecordNumber";
						break;
					case "BelviVanAcntID":
						returnValue = "BelviVanAcntID";
						break;
					case "AccountID":
						returnValue = "AccountID";
						break;
			}

			return returnValue;
		}

		/// <summary>
		/// Guids are bound as 16-byte binary from ToByteArray, and reading an empty Guid through
		/// the DHO getter first creates and stores a new Guid. Any other property throws
		/// InvalidCastException.
		/// </summary>
		protected override IDbDataParameter AppendValueParameter(IDbCommand command, string parameterName, PropertySortOrder sortOrder, EntityDHO dho)
		{
			var satmio = (BelviVanAcntIDMapDHO) dho;
			IDbDataParameter param = command.CreateParameter();
			switch ((BelviVanAcntIDMapProperty) sortOrder.Property)
			{
					case BelviVanAcntIDMapProperty.RecordNumber:
						param.Value = satmio.RecordNumber; 
						param.DbType = DbType.Int32;
						break;
					case BelviVanAcntIDMapProperty.BelviVanAcntID:
						param.Value = satmio.BelviVanAcntID.ToByteArray(); 
						param.DbType = DbType.Binary;
						param.Size = 16;
						break;
					case BelviVanAcntIDMapProperty.AccountID:
						param.Value = satmio.AccountID.ToByteArray(); 
						param.DbType = DbType.Binary;
						param.Size = 16;
						break;
				default:
					throw new InvalidCastException("Unknown property given.");
			}
			param.ParameterName = parameterName;
			command.Parameters.Add(param);
			return param;
		}

		/// <summary>
		/// Integer keys look up RecordNumber, while Guid keys look up BelviVanAcntID instead of
		/// AccountID.
		/// </summary>
		protected override string[] LookupKeyColumnNames(KeyInfoBase key)
		{
			string[] returnValue = null;

			if (key is KeyInfo<Int32>)
			{
					returnValue = new string[] {"RecordNumber"};
			}
			else if (key is KeyInfo<Guid>)
			{
					returnValue = new string[] {"BelviVanAcntID"};
			}
			else
			{
					Log.Error(LogFile.LogCategory.Debug, "Bad key type given for BelviVanAcntIDMap");
					throw new ArgumentException("Unknown key type", "key");
			}
			return returnValue;

		}

		/// <summary>
		/// After a group 0 insert of a DHO still marked as added, reads parameter 0 back as the
		/// database-assigned RecordNumber. That index holds the ":RecordNumber" output only when
		/// the base insert override adds no parameter before it.
		/// </summary>
		protected override void PostExecuteCommand(EntityDLO.DbOperationType operation, EntityDHO dho, int groupNumber, DbOperationContext dbOperation, IDbCommand command)
		{
			base.PostExecuteCommand (operation, dho, groupNumber, dbOperation, command);
			if (operation == EntityDLO.DbOperationType.Insert)
			{
				var satmio = (BelviVanAcntIDMapDHO)dho;
				if (groupNumber == 0 && satmio.IsAdded)
				{
					var paramOutput = ((IList)command.Parameters)[ 0] as IDbDataParameter;
					if (paramOutput != null)
					{
							satmio.RecordNumber = Convert.ToInt32(paramOutput.Value);
					}
				}
			}
		}

		/// <summary>
		/// Consumes three columns from where the base left currentColumn, in the order
		/// SelectFieldsForGroup lists them; changing one list without the other shifts every value.
		/// IsUnchanged is set last to mark the freshly loaded object as unchanged.
		/// </summary>
		protected override void FillDHOFromReader(int groupNumber, IDataRecord record, EntityDHO baseDHO, ref int currentColumn)
		{
			base.FillDHOFromReader (groupNumber, record, baseDHO, ref currentColumn);

			var dho = (BelviVanAcntIDMapDHO)baseDHO;
			if (groupNumber == 0)
			{
					dho.RecordNumber = GetInt32(record, currentColumn++);
					dho.BelviVanAcntID = GetGuid(record, currentColumn++);
					dho.AccountID = GetGuid(record, currentColumn++);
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
		/// Adds ", " only when the base returned columns, so with none group 0 yields exactly
		/// "RecordNumber", "BelviVanAcntID", "AccountID".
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
				columns += "\"RecordNumber\", \"BelviVanAcntID\", \"AccountID\"";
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
		/// RecordNumber is bound as an output with a placeholder 0 because the database supplies
		/// it. The Guids are read through the DHO getters, so a DHO whose Guids were never set has
		/// newly generated ones written.
		/// </summary>
		protected override void AddInsertCommandParametersForDHO(EntityDHO baseDHO, IDbCommand command, DbOperationContext dbOperation, bool isReusingCmd)
		{
			base.AddInsertCommandParametersForDHO (baseDHO, command, dbOperation, isReusingCmd);

			var dho = (BelviVanAcntIDMapDHO)baseDHO;
			IDbDataParameter param;
			param = AddParameter(command, isReusingCmd, ":RecordNumber", DbType.Int32, 0);
			param.Direction = ParameterDirection.Output;
			param = AddGuidParameter(command, isReusingCmd, ":BelviVanAcntID", dho.BelviVanAcntID);
			param = AddGuidParameter(command, isReusingCmd, ":AccountID", dho.AccountID);
		}

		/// <summary>
		/// Adds BelviVanAcntID then AccountID, matching the order of the "?" markers in
		/// GetUpdateColumnsForGroup; RecordNumber is never in the SET list.
		/// </summary>
		protected override void AddUpdateCommandParametersForDHO(int groupNumber, EntityDHO baseDHO, IDbCommand command, DbOperationContext dbOperation, bool isReusingCmd)
		{
			base.AddUpdateCommandParametersForDHO (groupNumber, baseDHO, command, dbOperation, isReusingCmd);

			var dho = (BelviVanAcntIDMapDHO)baseDHO;
			if (groupNumber == 0)
			{
				IDbDataParameter param;
				param = AddGuidParameter(command, isReusingCmd, ":BelviVanAcntID", dho.BelviVanAcntID);
				param = AddGuidParameter(command, isReusingCmd, ":AccountID", dho.AccountID);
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
		/// Supplies the value for the "RecordNumber" = ? marker that GetWhereClause appends.
		/// </summary>
		protected override void AddUpdateWhereParametersForDHO(int groupNumber, EntityDHO baseDHO, IDbCommand command, DbOperationContext dbOperation, bool isReusingCmd)
		{
			base.AddUpdateWhereParametersForDHO (groupNumber, baseDHO, command, dbOperation, isReusingCmd);

			var dho = (BelviVanAcntIDMapDHO)baseDHO;
			IDbDataParameter param;
			param = AddParameter(command, isReusingCmd, ":WhRecordNumber", DbType.Int32, dho.RecordNumber);
		}

		protected override string GetUpdateColumnsForGroup(int groupNumber)
		{
			string columns = base.GetUpdateColumnsForGroup(groupNumber);
			if (columns != null && columns.Length > 0)
			{
				columns += ", ";
			}

			if (groupNumber == 0)
			{
				columns += "\"BelviVanAcntID\" = ?, \"AccountID\" = ?";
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
		/// For example, a base clause A = ? becomes (A = ?) AND ("RecordNumber" = ?); a null or
		/// empty base clause yields just "RecordNumber" = ?.
		/// </summary>
		protected override string GetWhereClause()
		{
			string whereClause = base.GetWhereClause();

			string dloWhere = "\"RecordNumber\" = ?";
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

		#region StoredProcedureCalls

		/// <summary>
		/// The outer check skips the lock once the instance exists; the inner check stops two
		/// threads that both passed the outer check from each creating one.
		/// </summary>
		public static BelviVanAcntIDMapDLO Instance
		{
			get
			{
					if (s_DLO == null)
					{
						lock (s_syncRoot)
						{
							if (s_DLO == null)
							{
								s_DLO = new BelviVanAcntIDMapDLO();
							}
						}
					}
					return s_DLO;
			}
		}


		#endregion
	}

}
