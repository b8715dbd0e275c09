using System;
using System.Data;
using System.Text;
using System.Collections.Generic;

using Sage.Collaboration.Common;
using Sage.Zenvato.Common;
using Sage.Zenvato.DataTypes;
using Sage.Zenvato.DataTypes.PropertyEnums;
using Sage.DALRONO.RALNONO.Framework.Common;
using Sage.DALRONO.RALNONO.Framework.DataAccess;
using Sage.DALRONO.RALNONO.Framework.DataTypes;

namespace Sage.Zenvato.DataAccess
{
	/// <summary>
	/// DataLayerObject for accessing EmployeePayInfoDHO objects. 
	/// This class can be used to perform a wide range of data operations on EmployeePayInfos,
	/// including saving, loading, and deleting.
	/// EmployeePayInfoDLO is sealed (omitted) to help with performance optimization and can be changed to
	/// unsealed if your class needs to derive from this class.  Contact the SBD.ACS team if
	/// this class needs to be unsealed.
	/// </summary>
	public class EmployeePayInfoDLO : ZenvatoDLO
	{
		#region Setup

		// These fields determine the name of the corresponding database table and columns.
		/// <summary>Table name of the corresponding database table</summary>
		public override string TableName { get { return "EmployeePayInfo"; } }
		/// <summary>Comma separated list of the column(s) corresponding to the primary key</summary>
		public override string PrimaryKeyColumnNames { get { return "EmployeePayInfoGUID"; } }
		/// <summary>Comma separated list of the column(s) corresponding to the revision number</summary>
		public override string RevisionColumnNames { get { return "LastUpdateCounter"; } }
		
		// This function creates a new instance of the DHO used by this object.
		/// <summary>Creates a new instance of the EmployeePayInfo DHO.</summary>
		/// <returns>Returns the created EmployeePayInfo.</returns>
		public override EntityDHO CreateDHO() { return new EmployeePayInfoDHO(); }
		/// <summary>
		/// The constructor is protected, so callers go through Instance. It stays protected rather
		/// than private, so that derived DLOs remain possible.
		/// </summary>
		protected EmployeePayInfoDLO() { }

		#endregion // Setup

		/// <summary>
		/// Converts values of the EmployeePayInfoProperty enum into
		/// the corresponding column names in the database.
		/// </summary>
		/// <param name="value">The EmployeePayInfoProperty value to convert.</param>
		/// <returns>String containing the corresponding database column.</returns>
		public override string ColumnNameFromEnum(System.Enum value)
		{
			// Properties with no mapping return null rather than throwing.
			string sResult = null;
			switch ((EmployeePayInfoProperty)value)
			{
				case EmployeePayInfoProperty.RecordNumber:
					sResult = "RecordNumber";
					break;
				case EmployeePayInfoProperty.Guid:
					sResult = "EmployeePayInfoGUID";
					break;
				case EmployeePayInfoProperty.Revision:
					sResult = "LastUpdateCounter";
					break;
				case EmployeePayInfoProperty.EmployeeRecordNumber:
					sResult = "EmployeeRecordNumber";
					break;
				case EmployeePayInfoProperty.RateNumber:
					sResult = "RateNumber";
					break;
				case EmployeePayInfoProperty.UseDefault:
					sResult = "UseDefault";
					break;
				case EmployeePayInfoProperty.AccountRecordNumber:
					sResult = "AccountRecordNumber";
					break;
				case EmployeePayInfoProperty.PayRate:
					sResult = "PayRate";
					break;

			}
			return sResult;
		}

		/// <summary>
		/// Converts a property name into the corresponding column name in the database.
		/// </summary>
		/// <param name="sPropertyName">The property name to convert.</param>
		/// <returns>String containing the corresponding database column.</returns>
		public override string ColumnNameFromProperty(string sPropertyName)
		{
			// Unknown property names return null.
			string sResult = null;
			switch (sPropertyName)
			{
				case "RecordNumber":
					sResult = "RecordNumber";
					break;
				case "Guid":
					sResult = "EmployeePayInfoGUID";
					break;
				case "Revision":
					sResult = "LastUpdateCounter";
					break;
				case "EmployeeRecordNumber":
					sResult = "EmployeeRecordNumber";
					break;
				case "RateNumber":
					sResult = "RateNumber";
					break;
				case "UseDefault":
					sResult = "UseDefault";
					break;
				case "AccountRecordNumber":
					sResult = "AccountRecordNumber";
					break;
				case "PayRate":
					sResult = "PayRate";
					break;
			}
			return sResult;
		}

		/// <summary>
		/// Adds a paramter to a command populated with the value corresponding to the given sortOrder value.
		/// </summary>
		/// <param name="command">The IDbCommand to add the parameter to.</param>
		/// <param name="parameterName">The parameter name to use when adding the parameter to the command.</param>
		/// <param name="sortOrder">The sortOrder specifying which property value to use when populating the parameter.</param>
		/// <param name="dho">The EmployeePayInfoDHO containing property values.</param>
		/// <returns>Returns the added IDbDataParameter.</returns>
		protected override IDbDataParameter AppendValueParameter(IDbCommand command, string parameterName, PropertySortOrder sortOrder, EntityDHO dho)
		{
			EmployeePayInfoDHO myDHO = (EmployeePayInfoDHO)dho;
			IDbDataParameter paramValue;
			switch ((EmployeePayInfoProperty)sortOrder.Property)
			{
				case EmployeePayInfoProperty.RecordNumber:
				    paramValue = command.CreateParameter();
				    paramValue.Value = myDHO.RecordNumber;
				    paramValue.DbType = DbType.Int32;
				    break;
				case EmployeePayInfoProperty.Guid:
				    paramValue = command.CreateParameter();
				    paramValue.Value = myDHO.Guid.ToByteArray();
				    paramValue.DbType = DbType.Binary;
				    paramValue.Size = 16;
				    break;
				case EmployeePayInfoProperty.Revision:
				    paramValue = command.CreateParameter();
				    paramValue.Value = myDHO.Revision;
				    paramValue.DbType = DbType.Int32;
				    break;
				case EmployeePayInfoProperty.EmployeeRecordNumber:
				    paramValue = command.CreateParameter();
				    paramValue.Value = myDHO.EmployeeRecordNumber;
				    paramValue.DbType = DbType.Int32;
				    break;
				case EmployeePayInfoProperty.RateNumber:
				    paramValue = command.CreateParameter();
				    paramValue.Value = myDHO.RateNumber;
				    paramValue.DbType = DbType.Int32;
				    break;
				case EmployeePayInfoProperty.UseDefault:
				    paramValue = command.CreateParameter();
				    paramValue.Value = myDHO.UseDefault;
				    paramValue.DbType = DbType.Byte;
				    break;
				case EmployeePayInfoProperty.AccountRecordNumber:
				    paramValue = command.CreateParameter();
				    paramValue.Value = myDHO.AccountRecordNumber;
				    paramValue.DbType = DbType.UInt32;
				    break;
				case EmployeePayInfoProperty.PayRate:
				    paramValue = command.CreateParameter();
				    paramValue.Value = myDHO.PayRate;
				    paramValue.DbType = DbType.Decimal;
					// Precision 39 and scale 19 are used for PayRate wherever it is sent, in the
					// insert and update paths as well as here.
					paramValue.Precision = 39;
					paramValue.Scale = 19;
				    break;
				default:
					// Properties without a column mapping throw instead of producing an empty
					// parameter.
					throw new InvalidCastException("Unknown property given.");
			}
			paramValue.ParameterName = parameterName;
			command.Parameters.Add(paramValue);
			return paramValue;
		}

		/// <summary>
		/// Looks up the column names to use for the given type of key.
		/// </summary>
		/// <param name="key">The type of key being used, either an int or a Guid key.</param>
		/// <returns>The relevant primary key column name or null if unknown.</returns>
		protected override string[] LookupKeyColumnNames(KeyInfoBase key)
		{
			string[] sResult = null;
			// Int keys map to RecordNumber and Guid keys to EmployeePayInfoGUID. Any other key
			// type is logged and rejected.
			if (key is KeyInfo<int>)
			{
				sResult = new string[] { "RecordNumber" };
			}
			else if (key is KeyInfo<Guid>)
			{
				sResult = new string[] { "EmployeePayInfoGUID" };
			}
			else
			{
				Log.Error(LogFile.LogCategory.Database, "Bad key type given for EmployeePayInfo");
				throw new ArgumentException("Unknown key type", "key");
			}
			return sResult;
		}

		/// <summary>
		/// Called after a command is executed for this DLO.  This allows derived DLOs a chance to
		/// perform actions after a command has been executed.
		/// </summary>
		/// <param name="operation">The operation that was performed.</param>
		/// <param name="dho">The DHO the operation was performed for.</param>
		/// <param name="groupNumber">The group number of the command that was just executed.  This can be 0 if there isn't a specific group.</param>
		/// <param name="dbOperation">The database operation context for this command.</param>
		/// <param name="command">The command that was executed.</param>
		protected override void PostExecuteCommand(DbOperationType operation, EntityDHO dho, int groupNumber, DbOperationContext dbOperation, IDbCommand command)
		{
			base.PostExecuteCommand(operation, dho, groupNumber, dbOperation, command);
			switch (operation)
			{
				case EntityDLO.DbOperationType.Insert:
					EmployeePayInfoDHO myDHO = (EmployeePayInfoDHO)dho;
					if (groupNumber == 0)
					{
						if (myDHO.IsAdded)
						{
							// After an insert, the generated RecordNumber comes back through the
							// first parameter. This happens only for group 0 on a newly added DHO.
							// If that parameter is not an IDbDataParameter, RecordNumber is left
							// unchanged.
							IDbDataParameter param = command.Parameters[0] as IDbDataParameter;
							if (param != null)
							{
								myDHO.RecordNumber = Convert.ToInt32(param.Value);
							}
						}
					}
				break;
			}
		}

		/// <summary>
		/// Fills in the appropriate field on the DHO with the value in the column from the record.
		/// </summary>
		/// <param name="groupNumber">The group number to use when determining the values that get filled in.</param>
		/// <param name="record">Contains the values for the fields.  The current record is used.</param>
		/// <param name="baseDHO">The EmployeePayInfoDHO to fill in field values from the record.</param>
		/// <param name="currentColumn">Tracks which column is next to be processed.</param>
		protected override void FillDHOFromReader(int groupNumber, IDataRecord record, EntityDHO baseDHO, ref int currentColumn)
		{
			base.FillDHOFromReader(groupNumber, record, baseDHO, ref currentColumn);
			EmployeePayInfoDHO myDHO = (EmployeePayInfoDHO)baseDHO;
			if (groupNumber == 0)
			{
				// The read order must match the column list in SelectFieldsForGroup exactly. Any
				// columns from the base class come first, so base.FillDHOFromReader has already
				// moved currentColumn past them.
				myDHO.RecordNumber = GetInt32(record, currentColumn++);
				myDHO.Guid = GetGuid(record, currentColumn++);
				// The counter is read as Int32 and held as an unsigned revision number.
				myDHO.MyRevision.RevisionNumber = (uint)GetInt32(record, currentColumn++);
				myDHO.EmployeeRecordNumber = GetInt32(record, currentColumn++);
				myDHO.RateNumber = GetInt32(record, currentColumn++);
				myDHO.UseDefault = GetBooleanByte(record, currentColumn++);
				myDHO.AccountRecordNumber = (int)GetUInt32(record, currentColumn++);
				myDHO.PayRate = GetDecimal(record, currentColumn++);
				// This marks the freshly loaded DHO as matching the database, so it is not treated
				// as changed.
				myDHO.IsUnchanged = true;
			}
			else
			{
				throw new ApplicationException(string.Format("Group {0} is not supported by {1}.",
					groupNumber.ToString(), GetType().Name));
			}
		}

		/// <summary>
		/// Returns a comma separated list of the columns belonging to the given group number.
		/// </summary>
		/// <param name="groupNumber">The group number to obtain the column list for.</param>
		/// <returns>A comma separated list of the columns for a SELECT statement.</returns>
		protected override string SelectFieldsForGroup(int groupNumber)
		{
			// Columns from the base class come first, followed by this class's columns after a
			// comma. The same rule applies in GetUpdateColumnsForGroup.
			string sResult = base.SelectFieldsForGroup(groupNumber);
			if (sResult != null && sResult.Length > 0)
			{
				sResult += ", ";
			}
			if (groupNumber == 0)
			{
				sResult += "\"RecordNumber\", \"EmployeePayInfoGUID\", \"LastUpdateCounter\", \"EmployeeRecordNumber\", \"RateNumber\", \"UseDefault\", \"AccountRecordNumber\", \"PayRate\"";
			}
			else
			{
				throw new ApplicationException(string.Format("Group {0} is not supported by {1}.",
						groupNumber.ToString(), GetType().Name));
			}
			return sResult;
		}
		
		/// <summary>
		/// Adds the insert parameters for the buidling the INSERT command.
		/// </summary>
		/// <param name="baseDHO">The EmployeePayInfoDHO that contains values that need to be saved into the database for the INSERT command.</param>
		/// <param name="command">The IDbCommand instance to add parameters to.</param>
		/// <param name="dbOperation">The database operation context for this command.</param>
		protected override void AddInsertCommandParametersForDHO(EntityDHO baseDHO, IDbCommand command, DbOperationContext dbOperation, bool isReusingCmd)
		{
			base.AddInsertCommandParametersForDHO(baseDHO, command, dbOperation, isReusingCmd);
			IDbDataParameter paramValue;
			EmployeePayInfoDHO myDHO = (EmployeePayInfoDHO)baseDHO;
			// This output parameter must be the first one on the command. PostExecuteCommand reads
			// Parameters[0] to pick up the database-assigned RecordNumber after the insert.
			paramValue = EntityDLO.AddParameter(command, isReusingCmd, ":RecordNumber", DbType.UInt32, 0);
			paramValue.Direction = ParameterDirection.Output;
			paramValue = EntityDLO.AddGuidParameter(command, isReusingCmd, ":EmployeePayInfoGUID", myDHO.Guid);
			// A new row is stored with the in-memory revision plus one. The UPDATE path then
			// matches on that stored value and bumps it again, so every save moves the counter
			// forward by one. For example, a fresh DHO at revision 0 is inserted with
			// LastUpdateCounter 1.
			paramValue = EntityDLO.AddParameter(command, isReusingCmd, ":LastUpdateCounter", DbType.Int32, (int)myDHO.MyRevision.RevisionNumber + 1);
			paramValue = EntityDLO.AddParameter(command, isReusingCmd, ":EmployeeRecordNumber", DbType.Int32, myDHO.EmployeeRecordNumber);
			paramValue = EntityDLO.AddParameter(command, isReusingCmd, ":RateNumber", DbType.Int32, myDHO.RateNumber);
			paramValue = EntityDLO.AddParameter(command, isReusingCmd, ":UseDefault", DbType.Byte, myDHO.UseDefault);
			// AccountRecordNumber is held as int but stored as unsigned. FillDHOFromReader casts
			// it back with (int) when reading.
			paramValue = EntityDLO.AddParameter(command, isReusingCmd, ":AccountRecordNumber", DbType.UInt32, (uint)myDHO.AccountRecordNumber);
			paramValue = EntityDLO.AddParameter(command, isReusingCmd, ":PayRate", DbType.Decimal, myDHO.PayRate);
			paramValue.Precision = 39;
			paramValue.Scale = 19;
		}

		/// <summary>
		/// Adds the update parameters for the buidling the UPDATE command.
		/// </summary>
		/// <param name="groupNumber">The group number to use when determining the parameters to add.</param>
		/// <param name="baseDHO">The EmployeePayInfoDHO that contains values that need to be saved into the database for the UPDATE command.</param>
		/// <param name="command">The IDbCommand instance to add parameters to.</param>
		/// <param name="dbOperation">The database operation context for this command.</param>
		protected override void AddUpdateCommandParametersForDHO(int groupNumber, EntityDHO baseDHO, IDbCommand command,
		                                                       DbOperationContext dbOperation, bool isReusingCmd)
		{
			base.AddUpdateCommandParametersForDHO(groupNumber, baseDHO, command, dbOperation, isReusingCmd);
			IDbDataParameter paramValue;
			EmployeePayInfoDHO myDHO = (EmployeePayInfoDHO)baseDHO;
			if (groupNumber == 0)
			{
				paramValue = EntityDLO.AddGuidParameter(command, isReusingCmd, ":EmployeePayInfoGUID", myDHO.Guid);
				// This passes the unincremented revision because the SET clause adds the 1 itself.
				// Passing revision+1 here would skip a number.
				paramValue = EntityDLO.AddParameter(command, isReusingCmd, ":LastUpdateCounter", DbType.Int32, (int)myDHO.MyRevision.RevisionNumber);
				paramValue = EntityDLO.AddParameter(command, isReusingCmd, ":EmployeeRecordNumber", DbType.Int32, myDHO.EmployeeRecordNumber);
				paramValue = EntityDLO.AddParameter(command, isReusingCmd, ":RateNumber", DbType.Int32, myDHO.RateNumber);
				paramValue = EntityDLO.AddParameter(command, isReusingCmd, ":UseDefault", DbType.Byte, myDHO.UseDefault);
				paramValue = EntityDLO.AddParameter(command, isReusingCmd, ":AccountRecordNumber", DbType.UInt32, (uint)myDHO.AccountRecordNumber);
				paramValue = EntityDLO.AddParameter(command, isReusingCmd, ":PayRate", DbType.Decimal, myDHO.PayRate);
				paramValue.Precision = 39;
				paramValue.Scale = 19;
			}
			else
			{
				throw new ApplicationException(string.Format("Group {0} is not supported by {1}.",
					groupNumber.ToString(), GetType().Name));
			}
		}

		/// <summary>
		/// Adds the update where clause parameters for the buidling the UPDATE command.
		/// </summary>
		/// <param name="groupNumber">The group number to use when determining the parameters to add.</param>
		/// <param name="baseDHO">The EmployeePayInfoDHO that contains values that need to be saved into the database for the UPDATE command.</param>
		/// <param name="command">The IDbCommand instance to add parameters to.</param>
		/// <param name="dbOperation">The database operation context for this command.</param>
		protected override void AddUpdateWhereParametersForDHO(int groupNumber, EntityDHO baseDHO, IDbCommand command, 
			DbOperationContext dbOperation, bool isReusingCmd)
		{
			base.AddUpdateWhereParametersForDHO(groupNumber, baseDHO, command, dbOperation, isReusingCmd);
			IDbDataParameter paramValue;
			EmployeePayInfoDHO myDHO = (EmployeePayInfoDHO)baseDHO;
			paramValue = EntityDLO.AddGuidParameter(command, isReusingCmd, ":WhEmployeePayInfoGUID", myDHO.Guid);

			// For group 0 the WHERE clause checks the revision as loaded. Any higher group expects
			// the counter to have been raised already by the earlier group update in the same
			// save, so it looks for revision+1.
			uint dwRevisionNumber = myDHO.MyRevision.RevisionNumber;
			if (groupNumber > 0) { dwRevisionNumber += 1; }
			EntityDLO.AddParameter(command, isReusingCmd, ":WhLastUpdateCounter", DbType.UInt32, dwRevisionNumber);
		}


		/// <summary>
		/// Returns a comma separated list of columns to update for the given group number.
		/// </summary>
		/// <param name="groupNumber">The group number to get an update columns list for.</param>
		/// <returns>A column list for an UPDATE statement.</returns>
		protected override string GetUpdateColumnsForGroup(int groupNumber)
		{
			string sResult = base.GetUpdateColumnsForGroup(groupNumber);
			if (sResult != null && sResult.Length > 0)
			{
				sResult += ", ";
			}
			if (groupNumber == 0)
			{
				// The "?" placeholders are positional, so this column order must match the order
				// in which AddUpdateCommandParametersForDHO adds its parameters.
				// "LastUpdateCounter" = ?+1 receives the current revision and has the database
				// write the next one. For example, a parameter value of 4 stores 5.
				sResult += "\"EmployeePayInfoGUID\" = ?, \"LastUpdateCounter\" = ?+1, \"EmployeeRecordNumber\" = ?, \"RateNumber\" = ?, \"UseDefault\" = ?, \"AccountRecordNumber\" = ?, \"PayRate\" = ?";
			}
			else
			{
				throw new ApplicationException(string.Format("Group {0} is not supported by {1}.",
					groupNumber.ToString(), GetType().Name));
			}
			return sResult;
		}
		
		/// <summary>
		/// Returns the where clause to use in UPDATE statements (minus the "WHERE" keyword).
		/// This is constructed from the base where clause and the
		/// primary key columns and revision columns.
		/// </summary>
		/// <returns>A SQL condition block for the where clause.</returns>
		protected override string GetWhereClause()
		{
			string sWhereClause = base.GetWhereClause();

			// add primary key to where clause
			string sWhere = "\"EmployeePayInfoGUID\" = ? AND \"LastUpdateCounter\" = ?";
			if (sWhereClause == null || sWhereClause.Length == 0)
			{
				sWhereClause = sWhere;
			}
			else
			{
				// Both parts are parenthesized so that an OR inside the base clause cannot weaken
				// the key and revision check.
				sWhereClause = string.Format("({0}) AND ({1})", sWhereClause, sWhere);
			}
			return sWhereClause;
		}
		
		#region Parent Specific Functions

		/// <summary>
		/// Resolves the parent/child relationship between this DHO and the given possible parent.
		/// </summary>
		/// <param name="parent">A DHO that may or may not be a parent of this DHO.</param>
		/// <param name="child">The EmployeePayInfoDHO to link to the parent.</param>
		public override void ResolveParentRelationships(EntityDHO parent, EntityDHO child)
		{
			EmployeePayInfoDHO thisChild = (EmployeePayInfoDHO)child;
			if (parent is EmployeeDHO)
			{
				EmployeeDHO thisParent = parent as EmployeeDHO;
				// The child links to the parent through the parent's RecordNumber. The parent
				// therefore needs its database-assigned number before the child is saved.
				thisChild.EmployeeRecordNumber = thisParent.RecordNumber;
			}
			else
			{
				base.ResolveParentRelationships(parent, child);
			}
		}

		/// <summary>
		/// Deletes children of the given parent(s), using the keys provided.
		/// </summary>
		/// <param name="parentDLOType">The Type the parent DLO.</param>
		/// <param name="parentKeys">The keys the specify the parent primary keys.</param>
		/// <param name="dbOperation">The database operation context for this command.</param>
		/// <returns>Returns the count of the number of records deleted.</returns>
		public override int DeleteForParents(Type parentDLOType, System.Collections.Generic.List<KeyInfoBase> parentKeys, DbOperationContext dbOperation)
		{
			int totalDeleted = 0;
			// An empty key list returns 0 without checking the parent type. Otherwise only
			// EmployeeDLO or a type derived from it is accepted, and any other parent type throws.
			if (parentKeys.Count > 0)
			{
				if (parentDLOType == typeof(EmployeeDLO) || parentDLOType.IsSubclassOf(typeof(EmployeeDLO)))
				{
					totalDeleted = DeleteForEmployeeParents(parentKeys, dbOperation);
				}
				else
				{
					throw new InvalidOperationException("Trying to delete employeePayInfos for unknown parent type.");
				}
			}
			return totalDeleted;
		}
		
		/// <summary>
		/// Deletes the employeePayInfos belonging to the given Employee parent(s), together with
		/// their own children.
		/// </summary>
		/// <param name="parentKeys">The keys to the Employee parent(s).</param>
		/// <param name="dbOperation">The database operation context for this command.</param>
		/// <returns>Returns the count of the number of records deleted.</returns>
		protected int DeleteForEmployeeParents(List<KeyInfoBase> parentKeys, DbOperationContext dbOperation)
		{
			Log.Debug(LogFile.LogCategory.Database, "Deleting employeePayInfos for Employee parents");
			List<KeyInfoBase> children = new List<KeyInfoBase>();

			// delete the employeePayInfos
			int totalDeleted = 0;
			using (IDbCommand command = dbOperation.CreateCommand())
			{
				command.CommandType = CommandType.Text;
				StringBuilder whClause = new StringBuilder();

				// This builds one condition per parent key, joined by OR, with each later term
				// wrapped in parentheses. For 3 keys the text is: "EmployeeRecordNumber"=? OR (
				// "EmployeeRecordNumber"=?) OR ( "EmployeeRecordNumber"=?). Parameters are added
				// in the same order as the placeholders.
				for (int i = 0; i < parentKeys.Count; i++)
				{
					// Only int keys are accepted here. Any other key type makes this cast throw
					// InvalidCastException.
					KeyInfo<int> parentkey = (KeyInfo<int>)parentKeys[i];
					if (i != 0) { whClause.Append(" OR ("); }
					string iTh = string.Format(":wh{0}", i.ToString());
					whClause.AppendFormat(" {0}=?", DbManager.Instance.FormatIdentifier("EmployeeRecordNumber"));
					EntityDLO.AddParameter(command, false, iTh, DbType.Int32, parentkey.Key);
					if (i != 0) { whClause.Append(")"); }
				}
				// The same command, with its parameters and WHERE text, is reused for the DELETE
				// below. The child keys must be read first, because once the rows are deleted they
				// can no longer be selected.
				command.CommandText = string.Format("SELECT {0} FROM {1} WHERE {2}", PrimaryKeyColumnNames, DbManager.Instance.FormatTableName(TableName), whClause);
				using (IDataReader reader = command.ExecuteReader())
				{
					while (reader.Read())
					{
						KeyInfoBase childKey = GetKeyFromReader(reader);
						children.Add(childKey);
					}
				}

				// Grandchildren are removed before the pay-info rows themselves. The returned
				// count starts with those deletions, and the rows deleted below are added on top.
				totalDeleted = DeleteChildrenOf(children, dbOperation);

				command.CommandText = string.Format("DELETE FROM {0} WHERE {1}", DbManager.Instance.FormatTableName(TableName), whClause);
				Log.DebugFormat(LogFile.LogCategory.None, "Deleting employeePayInfos: {0}", Helpers.DumpCommandAndParameters(command));

				int rowsDeleted = command.ExecuteNonQuery();
				// A changeset is recorded only when rows were actually removed, and only if a
				// recorder is configured.
				if (rowsDeleted > 0)
				{
					if (DbInstances.ChangesetRecorder != null)
						DbInstances.ChangesetRecorder.CaptureChangeset(command, TableName, dbOperation);
				}

				totalDeleted += rowsDeleted;
			}
			Log.DebugFormat(LogFile.LogCategory.Database, "Deleted {0} employeePayInfos.", totalDeleted.ToString());
			return totalDeleted;
		}

		#endregion

		#region Data Member

        // Holding Object for the Instance of this DLO.
		private static volatile EmployeePayInfoDLO s_DLO;
		private static object s_syncRoot = new Object();

		/// <summary>
		/// Returns an instance of EmployeePayInfoDLO.
		/// </summary>
        public static EmployeePayInfoDLO Instance
		{
			get
			{
				// This is double-checked locking. The volatile field makes sure a thread that
				// skips the lock sees a fully constructed instance, so only one instance is ever
				// created.
				if (s_DLO == null)
				{
					lock (s_syncRoot)
					{
						if (s_DLO == null)
						{
							s_DLO = new EmployeePayInfoDLO();
						}
					}
				}
				return s_DLO;
			}
		}

		#endregion // Data Member
	}
}
