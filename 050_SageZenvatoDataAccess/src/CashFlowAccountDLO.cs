using System;
using System.Collections.Generic;
using System.Text;
using System.Data;
using Sage.Zenvato.Common;
using Sage.Zenvato.DataAccess;
using Sage.Zenvato.DataTypes;
using Sage.Zenvato.DataTypes.PropertyEnums;
using Sage.DALRONO.RALNONO.Framework.Common;
using Sage.DALRONO.RALNONO.Framework.DataAccess;
using Sage.DALRONO.RALNONO.Framework.DataTypes;

namespace Sage.Zenvato.DataAccess
{
	/// <summary>
	/// Data Logic Object (DLO) for the CashFlowAccount table in the company data file.
	/// </summary>
	public class CashFlowAccountDLO : ZenvatoDLO
	{
		#region Construction

		/// <summary>
		/// Hide ctor.
		/// </summary>
		protected CashFlowAccountDLO()
		{
		}

		#endregion

		#region Public Properties

		/// <summary>
		/// The name of the table in the data source that this DLO uses.
		/// </summary>
		public override string TableName
		{
			// Every generated SELECT, UPDATE and DELETE statement in this class targets this table
			// name.
			get { return "CashFlowAccount"; }
		}

		/// <summary>
		/// The name of the primary key column(s) on the table in the data source that this DLO uses.
		/// </summary>
		/// <remarks>
		/// If the primary key for the table contains multiple columns, each column should be separated by a comma.
		/// </remarks>
		public override string PrimaryKeyColumnNames
		{
			// The update WHERE clause and the key lookups below use this single column, so it must
			// stay in step with GetWhereClause and LookupKeyColumnNames.
			get { return "CashFlowAccGuid"; }
		}

		#endregion

		#region Public Methods

		/// <summary>
		/// Creates a new instance of this DLO's DHO (DataHolderObject) type if it does not require any paramaters to construct.
		/// </summary>
		/// <returns>
		/// The newly created <see cref="EntityDHO"/> or <b>null</b> if the DHO type of this DLO requires parameters to construct.
		/// </returns>
		public override EntityDHO CreateDHO()
		{
			return new CashFlowAccountDHO();
		}

		/// <summary>
		/// Converts a port specific column into its corresponding string column name.
		/// </summary>
		/// <param name="value">
		/// The value that specifies the column.
		/// DEVELOPERS: This type cannot be strongly typed in the virtual method, so an enum defined in the same assembly
		/// should be cast to this type.
		/// </param>
		/// <returns>
		/// The <see cref="String"/> name of the column in the database table that the value specifies.
		/// </returns>
		public override string ColumnNameFromEnum(Enum value)
		{ string result = null;
			// The caller must pass a CashFlowAccountProperty value; any other enum type makes this
			// cast fail. A value with no case below returns null rather than throwing.
			switch ((CashFlowAccountProperty)value)
			{
				case CashFlowAccountProperty.CashflowAccountGuid: result = "CashFlowAccGuid"; break;
				case CashFlowAccountProperty.CashflowGuid: result = "CashFlowGuid"; break;
				case CashFlowAccountProperty.AccountNumber: result = "AccountNumber"; break;
				case CashFlowAccountProperty.AccountID: result = "AccountID"; break;
                case CashFlowAccountProperty.AccountDescription: result = "AccountDescr"; break;
				case CashFlowAccountProperty.BeginBalance: result = "BeginBalance"; break;
				case CashFlowAccountProperty.OriginalBalance: result = "OriginalBalance"; break;
				case CashFlowAccountProperty.Include: result = "bInclude"; break;
			}
			return result;
		}

		/// <summary>
		/// Converts the property name in the corresponding <see cref="EntityDHO"/> type to the database column name.
		/// </summary>
		/// <param name="propertyName">The name of the property.</param>
		/// <returns>The name of the database column.</returns>
		public override string ColumnNameFromProperty(string propertyName)
		{ string result = null;
			// The case labels are DHO property names, not column names, so renaming a property on
			// CashFlowAccountDHO means changing it here too. An unknown name returns null.
			switch (propertyName)
			{
				case "CashflowAccountGuid": result = "CashFlowAccGuid"; break;
				case "CashflowGuid": result = "CashFlowGuid"; break;
				case "AccountNumber": result = "AccountNumber"; break;
				case "AccountID": result = "AccountID"; break;
                case "AccountDescription": result = "AccountDescr"; break;
				case "BeginBalance": result = "BeginBalance"; break;
				case "OriginalBalance": result = "OriginalBalance"; break;
				case "Include": result = "bInclude"; break;
			}
			return result;
		}

		#endregion

		#region Protected Methods

		private static object s_syncRoot = new object();
		private static volatile CashFlowAccountDLO s_DLO;

		/// <summary>
		/// Appends a value to a <see cref="IDbCommand"/> parameter.
		/// </summary>
		/// <param name="command">The <see cref="IDbCommand"/> containing the parameter.</param>
		/// <param name="parameterName">The <see cref="String"/> name of the parameter to use.</param>
		/// <param name="dho">A <see cref="EntityDHO"/> containing the data to encapsulate.</param>
		/// <returns>An <see cref="IDbDataParameter"/> used to execute the SQL statement.</returns>
		protected override IDbDataParameter AppendValueParameter(
			IDbCommand command, string parameterName, PropertySortOrder sortOrder, EntityDHO dho)
		{
			CashFlowAccountDHO cashflowAccount = (CashFlowAccountDHO)dho;
			IDbDataParameter parameter = command.CreateParameter();
			// Any property without a case here throws, so a property added to the enum must also
			// be given a case here.
			switch ((CashFlowAccountProperty)sortOrder.Property)
			{
				case CashFlowAccountProperty.CashflowAccountGuid:
					parameter.Value = cashflowAccount.CashflowAccountGuid.ToByteArray();
					// The key columns are bound with a size of 16, the length in bytes of a Guid.
					parameter.DbType = DbType.Binary;
					parameter.Size = 16;
					break;
				
				case CashFlowAccountProperty.CashflowGuid:
					parameter.Value = cashflowAccount.CashflowGuid.ToByteArray();
					parameter.DbType = DbType.Binary;
					parameter.Size = 16;
					break;
				
				case CashFlowAccountProperty.AccountNumber:
					parameter.Value = cashflowAccount.AccountNumber;
					parameter.DbType = DbType.Int32;
					break;

				case CashFlowAccountProperty.AccountID:
					parameter.Value = cashflowAccount.AccountID;
					parameter.DbType = DbType.String;
					parameter.Size = 30;
					break;

				case CashFlowAccountProperty.AccountDescription:
					parameter.Value = cashflowAccount.AccountDescription;
					parameter.DbType = DbType.String;
					parameter.Size = 50;
					break;
				
				case CashFlowAccountProperty.BeginBalance:
					parameter.Value = cashflowAccount.BeginBalance;
                    parameter.DbType = DbType.Decimal;
                    // A precision of 39 with a scale of 19 leaves 20 digits before the decimal
                    // point and 19 after it. For example, 1234.5 is sent as
                    // 1234.5000000000000000000.
                    parameter.Precision = 39;
                    parameter.Scale = 19;
					break;
				
				case CashFlowAccountProperty.OriginalBalance:
					parameter.Value = cashflowAccount.OriginalBalance;
					parameter.DbType = DbType.Decimal;
					parameter.Precision = 39;
					parameter.Scale = 19;
					break;

				case CashFlowAccountProperty.Include:
					parameter.Value = cashflowAccount.Include;
					// Include is bound as a single byte, and FillDHOFromReader reads it back with
					// GetBooleanByte.
					parameter.DbType = DbType.Byte;
					break;

				default:
					throw new InvalidCastException("Unknown property given.");
			}
			parameter.ParameterName = parameterName;
			command.Parameters.Add(parameter);

			return parameter;
		}

		/// <summary>
		/// Gets an array of column names that correspond to the keys of the given key type.
		/// </summary>
		protected override string[] LookupKeyColumnNames(KeyInfoBase key)
		{ string[] result = null;
			// Only Guid keys are accepted; any other key type is logged and rejected.
			if (key is KeyInfo<Guid>)
				result = new string[] { "CashFlowAccGuid" };
			else
			{
				Log.Error(LogFile.LogCategory.Database, "Bad key type given for CashFlowAccount");
				throw new ArgumentException("Unknown key type", "key");
			}
			return result;
		}

		/// <summary>
		/// Fills the DHO with group-specific data from the given record.
		/// </summary>
		protected override void FillDHOFromReader(
			int groupNumber, IDataRecord record, EntityDHO baseDHO, ref int currentColumn)
		{
			// The base class reads its own columns first and moves currentColumn past them. The
			// reads below then take the next columns in the order SelectFieldsForGroup lists them.
			base.FillDHOFromReader(groupNumber, record, baseDHO, ref currentColumn);
			CashFlowAccountDHO cashflowAccount = (CashFlowAccountDHO)baseDHO;
			if (groupNumber == 0)
			{
				cashflowAccount.CashflowAccountGuid = GetGuid(record, currentColumn++);
				cashflowAccount.CashflowGuid = GetGuid(record, currentColumn++);
				cashflowAccount.AccountNumber = GetInt32(record, currentColumn++);
				cashflowAccount.AccountID = GetString(record, currentColumn++);
				cashflowAccount.AccountDescription = GetString(record, currentColumn++);
				cashflowAccount.BeginBalance = GetDecimal(record, currentColumn++);
				cashflowAccount.OriginalBalance = GetDecimal(record, currentColumn++);
				cashflowAccount.Include = GetBooleanByte(record, currentColumn++);
				// A freshly loaded row is marked unchanged so that it is not written back unless
				// it is edited.
				cashflowAccount.IsUnchanged = true;
			}
			else throw new ApplicationException(
				$"Group {groupNumber.ToString()} is not supported by {GetType().Name}.");
		}

		/// <summary>
		/// Gets the group-specific select columns for the select statement.
		/// </summary>
		protected override string SelectFieldsForGroup(int groupNumber)
		{ string result = base.SelectFieldsForGroup(groupNumber);
			// A separator is added only when the base class contributed columns of its own, so the
			// list never starts with a comma.
			if (result != null && result.Length > 0)
				result += ", ";
			if (groupNumber == 0)
			{
				// This order must match the sequence of reads in FillDHOFromReader, because those
				// reads go by position and not by name.
				result +=
					"\"CashFlowAccGuid\", " +
					"\"CashFlowGuid\", " +
					"\"AccountNumber\", " +
					"\"AccountID\", " +
					"\"AccountDescr\", " +
					"\"BeginBalance\", " +
					"\"OriginalBalance\", " +
					"\"bInclude\"";
			}
			else throw new ApplicationException(
				$"Group {groupNumber.ToString()} is not supported by {GetType().Name}.");
			return result;
		}

		/// <param name="isReusingCmd">Is the command object being reused or is this the first instance.</param>
		protected override void AddInsertCommandParametersForDHO(
			EntityDHO baseDHO, IDbCommand command, DbOperationContext dbOperation, bool isReusingCmd)
		{ base.AddInsertCommandParametersForDHO(baseDHO, command, dbOperation, isReusingCmd);
			// The parameters are bound to positional ? markers, so the order they are added in is
			// the order they are matched.
			IDbDataParameter parameter;
			CashFlowAccountDHO CashFlowAccount = (CashFlowAccountDHO)baseDHO;
			
			parameter = AddGuidParameter(command, isReusingCmd, ":CashFlowAccGuid", CashFlowAccount.CashflowAccountGuid);
			parameter = AddGuidParameter(command, isReusingCmd, ":CashFlowGuid", CashFlowAccount.CashflowGuid);
			parameter = AddParameter(command, isReusingCmd, ":AccountNumber", DbType.Int32, CashFlowAccount.AccountNumber);
			parameter = AddParameter(command, isReusingCmd, ":AccountID", DbType.String, CashFlowAccount.AccountID);
			parameter = AddParameter(command, isReusingCmd, ":AccountDescr", DbType.String, CashFlowAccount.AccountDescription);
			parameter = AddParameter(command, isReusingCmd, ":BeginBalance", DbType.Decimal, 
				CashFlowAccount.BeginBalance);
			parameter.Precision = 39;
			parameter.Scale = 19;

			parameter = AddParameter(command, isReusingCmd, ":OriginalBalance", DbType.Decimal, 
				CashFlowAccount.OriginalBalance);
			parameter.Precision = 39;
			parameter.Scale = 19;

			parameter = AddParameter(command, isReusingCmd, ":bInclude", DbType.Byte, CashFlowAccount.Include);
		}
		/// <param name="groupNumber">The group of data to add parameters for.</param>
		/// <param name="isReusingCmd">Is the command object being reused or is this the first instance.</param>
		protected override void AddUpdateCommandParametersForDHO(
			int groupNumber, EntityDHO baseDHO, IDbCommand command, 
			DbOperationContext dbOperation, bool isReusingCmd)
		{ base.AddUpdateCommandParametersForDHO(groupNumber, baseDHO, command, dbOperation, isReusingCmd);
			IDbDataParameter parameter;
			CashFlowAccountDHO CashFlowAccount = (CashFlowAccountDHO)baseDHO;
			// Parameter order here must match the column order in GetUpdateColumnsForGroup,
			// because the markers are positional.
			if (groupNumber == 0)
			{
				parameter = AddGuidParameter(command, isReusingCmd, ":CashFlowAccGuid", CashFlowAccount.CashflowAccountGuid);
				parameter = AddGuidParameter(command, isReusingCmd, ":CashFlowGuid", CashFlowAccount.CashflowGuid);
				parameter = AddParameter(command, isReusingCmd, ":AccountNumber", DbType.Int32, CashFlowAccount.AccountNumber);
				parameter = AddParameter(command, isReusingCmd, ":AccountID", DbType.String, CashFlowAccount.AccountID);
				parameter = AddParameter(command, isReusingCmd, ":AccountDescr", DbType.String, 
					CashFlowAccount.AccountDescription);
				parameter = AddParameter(command, isReusingCmd, ":BeginBalance", DbType.Decimal, 
					CashFlowAccount.BeginBalance);
				parameter.Precision = 39;
				parameter.Scale = 19;

				parameter = AddParameter(command, isReusingCmd, ":OriginalBalance", DbType.Decimal, 
					CashFlowAccount.OriginalBalance);
				parameter.Precision = 39;
				parameter.Scale = 19;

				parameter = AddParameter(command, isReusingCmd, ":bInclude", DbType.Byte, CashFlowAccount.Include);
			}
			else throw new ApplicationException(
				$"Group {groupNumber.ToString()} is not supported by {GetType().Name}.");
		}

		protected override void AddUpdateWhereParametersForDHO(
			int groupNumber, EntityDHO baseDHO, IDbCommand command, 
			DbOperationContext dbOperation, bool isReusingCmd)
		{ base.AddUpdateWhereParametersForDHO(groupNumber, baseDHO, command, dbOperation, isReusingCmd);
			IDbDataParameter parameter;
			CashFlowAccountDHO CashFlowAccount = (CashFlowAccountDHO)baseDHO;
			// This parameter is added after the SET parameters, so it binds to the ? in
			// GetWhereClause that comes after all of them.
			parameter = AddGuidParameter(command, isReusingCmd, ":WhCashFlowAccGuid", CashFlowAccount.CashflowAccountGuid);
		}

		protected override string GetUpdateColumnsForGroup(int groupNumber)
		{ string result = base.GetUpdateColumnsForGroup(groupNumber);
			if (result != null && result.Length > 0)
				result += ", ";
			if (groupNumber == 0)
			{
				// This order must match the parameter order in AddUpdateCommandParametersForDHO.
				result +=
					"\"CashFlowAccGuid\" = ?, " +
					"\"CashFlowGuid\" = ?, " +
					"\"AccountNumber\" = ?, " +
					"\"AccountID\" = ?, " +
					"\"AccountDescr\" = ?, " +
					"\"BeginBalance\" = ?, " +
					"\"OriginalBalance\" = ?, " +
					"\"bInclude\" = ?";
						}
			else throw new ApplicationException(
				$"Group {groupNumber.ToString()} is not supported by {GetType().Name}.");
			return result;
		}
	
		protected override string GetWhereClause()
		{ string result = base.GetWhereClause();
			string clause = "\"CashFlowAccGuid\" = ?";
			// Any clause from the base class is kept and ANDed with the key match, with each part
			// in parentheses.
			if (result == null || result.Length == 0)
				result = clause;
			else
				result = $"({result}) AND ({clause})";
			return result;
		}

		/// <summary>
		/// This copies the parent forecast's Guid into the child's CashFlowGuid, so the account row
		/// points at its forecast before it is saved.
		/// </summary>
		public override void ResolveParentRelationships(EntityDHO parent, EntityDHO child)
		{
			CashFlowAccountDHO cashflowAccount = (CashFlowAccountDHO)child;
			if (parent is CashFlowDHO)
			{
				CashFlowDHO cashflow = parent as CashFlowDHO;
				cashflowAccount.CashflowGuid = cashflow.CashflowGuid;
			}
			else base.ResolveParentRelationships(parent, child);
		}

		/// <summary>
		/// Deletes any children of the given parents.
		/// </summary>
		public override int DeleteForParents(Type parentDLOType, List<KeyInfoBase> parentKeys, 
			DbOperationContext dbOperation)
		{ int result = 0;
			// An empty key list runs no SQL and returns 0.
			if (parentKeys.Count > 0)
			{
				// Subclasses of CashFlowDLO are accepted as well; any other parent type throws.
				if ((parentDLOType == typeof(CashFlowDLO)) || 
					parentDLOType.IsSubclassOf(typeof(CashFlowDLO)))
					result = DeleteForCashFlowParents(parentKeys, dbOperation);
				else throw new InvalidOperationException(
					$"Trying to delete cashFlowAccounts for unknown parent type.");
			}
			return result;
		}

		protected int DeleteForCashFlowParents(List<KeyInfoBase> parentKeys, DbOperationContext dbOperation)
		{ Log.Debug(LogFile.LogCategory.Database, "Deleting cashFlowAccounts for CashFlow parents");
			List<KeyInfoBase> keys = new List<KeyInfoBase>();
			int rowCount = 0;
			using (IDbCommand command = dbOperation.CreateCommand())
			{
				command.CommandType = CommandType.Text;
				StringBuilder where = new StringBuilder();
				// For three keys this builds " CashFlowGuid=? OR ( CashFlowGuid=?) OR (
				// CashFlowGuid=?)", with one Guid parameter added for each ? in the same order.
				for (int i = 0; i < parentKeys.Count; i++)
				{
					KeyInfo<Guid> parentKey = (KeyInfo<Guid>)parentKeys[i];
					if (i != 0) where.Append(" OR (");
					string paramName = $":wh{i.ToString()}";
					where.AppendFormat(" {0}=?", DbManager.Instance.FormatIdentifier("CashFlowGuid"));
					AddGuidParameter(command, false, paramName, parentKey.Key);

					if (i != 0) where.Append(")");
				}
				// First, find all of the foreign key row ids we need to delete.
				command.CommandText =
					$"SELECT {PrimaryKeyColumnNames} FROM {DbManager.Instance.FormatTableName(TableName)} WHERE {where}";
				// The keys are collected before any delete runs, because once the rows are gone
				// they can no longer be found.
				using (IDataReader reader = command.ExecuteReader())
				{
					while (reader.Read())
					{
						KeyInfoBase key = GetKeyFromReader(reader);
						keys.Add(key);
					}
				}

				// Second, delete any child rows that relate to those keys.
				rowCount = DeleteChildrenOf(keys, dbOperation);

				// Third, delete the rows in this table.
				command.CommandText = $"DELETE FROM {DbManager.Instance.FormatTableName(TableName)} WHERE {where}";
				Log.DebugFormat(default(LogFile.LogCategory), "Deleting cashFlowAccounts: {0}", 
					Helpers.DumpCommandAndParameters(command));
				int count = command.ExecuteNonQuery();
				if (count > 0)
				{
					// A changeset is captured only when rows were actually removed and a recorder
					// is present.
					if (DbInstances.ChangesetRecorder != null)
						DbInstances.ChangesetRecorder.CaptureChangeset(command, TableName, dbOperation);
				}
				// The returned count includes both the child rows and this table's rows.
				rowCount += count;
			}

			Log.DebugFormat(LogFile.LogCategory.Database, "Deleted {0} cashFlowAccounts.", rowCount.ToString());

			return rowCount;
		}

		#endregion

		/// <summary>
		/// A single shared instance is used; the constructor is protected, so this is the only way
		/// to get one here.
		/// </summary>
		public static CashFlowAccountDLO Instance
		{
			get
			{
				if (s_DLO == null)
				{ // Double-check lock used: Thread safe, low overhead implementation of singleton pattern
					lock (s_syncRoot)
					{
						if (s_DLO == null)
							s_DLO = new CashFlowAccountDLO();
					}
				}
				return s_DLO;
			}
		}
	}
}
