using System;
using System.Data;
using System.Diagnostics;
using System.Text;
using System.Collections.Generic;
using Sage.DALRONO.RALNONO.Framework.Common;
using Sage.DALRONO.RALNONO.Framework.DataAccess;
using Sage.DALRONO.RALNONO.Framework.DataTypes;
using Sage.Zenvato.DataTypes;
using Sage.Zenvato.DataTypes.PropertyEnums;

namespace Sage.Zenvato.DataAccess
{
	#region Cash Flow

	/// <summary>
	/// Data access for the CashFlow table.
	/// </summary>
	public class CashFlowDLO : ZenvatoDLO
	{
		#region Constructors

		/// <summary>
		/// Initializes a new instance of the CashFlowDLO class, which handles
		/// data access for the CashFlow.
		/// </summary>
		protected CashFlowDLO()
		{
		}

		#endregion

		#region Common Predefined Queries

		/// <summary>
		/// returns table name for the associated CashFlowDLO.
		/// </summary>
		public override string TableName 
		{
			get
			{
				return "CashFlow";
			}
		}

		/// <summary>
		/// Returns the Primary Key Column Names
		/// </summary>
		public override string PrimaryKeyColumnNames 
		{
			get
			{
				return "CashFlowGuid";
			}
		}

		/// <summary>
		/// Returns the default orderBy columns.
		/// </summary>
		protected override string DefaultOrderByColumns
		{
			get
			{
				return "CashFlowID";
			}
		}

		/// <summary>
		/// Create the associated CashFlowDHO
		/// </summary>
		/// <returns> The CashFlowDHO.</returns>
		public override EntityDHO CreateDHO()
		{
			return new CashFlowDHO(); 
		}

		/// <summary>
		/// Given an enum for a property, return the column
		/// name
		/// </summary>
		/// <param name="value">The enum for the property to get the column name for</param> 
		/// <returns>The associated column name for the enum</returns>
		public override string ColumnNameFromEnum(Enum value)
		{
            string columnName = null;

			// Maps each CashFlowProperty to its physical column; InactiveAccount,
			// AvgDayToPayForAll and AdjTotalBeginBalance are shorter than the matching DHO
			// property names. An unlisted enum value falls through and yields null rather than
			// throwing.
			switch((CashFlowProperty) value)
			{	
				case CashFlowProperty.CashFlowGuid:
					columnName = "CashFlowGuid";		
					break;

				case CashFlowProperty.LastUpdateCounter:
					columnName = "LastUpdateCounter";		
					break;

				case CashFlowProperty.CashFlowID:
					columnName = "CashFlowID";		
					break;

				case CashFlowProperty.CashFlowDescription:
					columnName = "CashFlowDescription";		
					break;

				case CashFlowProperty.TransactionTypes:
					columnName = "TransactionTypes";		
					break;

				case CashFlowProperty.UseDueDate:
					columnName = "UseDueDate";		
					break;

				case CashFlowProperty.InactiveAccount:
					columnName = "InactiveAccount";		
					break;

				case CashFlowProperty.AvgDayToPayForAll:
					columnName = "AvgDayToPayForAll";		
					break;

				case CashFlowProperty.AdjTotalBeginBalance:
					columnName = "AdjTotalBeginBalance";		
					break;

				case CashFlowProperty.Notes:
					columnName = "Notes";		
					break;

				case CashFlowProperty.TimeFrame:
					columnName = "TimeFrame";		
					break;

			}

            return columnName;
		}

		/// <summary>
		/// Given an string for the name of a property, return the column
		/// name.
		/// </summary>
		/// <param name="propertyName">The name, as a string, of the property to get the column name for</param> 
		/// <returns>The associated column name for the property name</returns>
		public override string ColumnNameFromProperty(string propertyName)
		{
            string columnName = null;

			// Matching is case-sensitive on the DHO property names, so "CashflowGuid",
			// "CashflowID" and "CashflowDescription" use a lower-case f while the returned columns
			// use "CashFlow". Any name not listed returns null.
			switch(propertyName)
			{	
				case "CashflowGuid":
					columnName = "CashFlowGuid";		
					break;

				case "LastUpdateCounter":
					columnName = "LastUpdateCounter";		
					break;

				case "CashflowID":
					columnName = "CashFlowID";		
					break;

				case "CashflowDescription":
					columnName = "CashFlowDescription";		
					break;

				case "TransactionTypes":
					columnName = "TransactionTypes";		
					break;

				case "UseDueDate":
					columnName = "UseDueDate";		
					break;

				case "UseInactiveAccount":
					columnName = "InactiveAccount";		
					break;

				case "AverageDayToPayForAll":
					columnName = "AvgDayToPayForAll";		
					break;

				case "AdjustedTotalBeginBalance":
					columnName = "AdjTotalBeginBalance";		
					break;

				case "Notes":
					columnName = "Notes";		
					break;

				case "TimeFrame":
					columnName = "TimeFrame";		
					break;

			}

            return columnName;
		}
		#endregion

		#region Utilities

		/// <summary>
		/// Given an command, a name and a sortorder of a parameter 
		/// inserts it into the command
		/// </summary>
		protected override IDbDataParameter AppendValueParameter(IDbCommand command, string parameterName, PropertySortOrder sortOrder, EntityDHO dho)
		{
            CashFlowDHO CashFlowDHO = (CashFlowDHO)dho;

			IDbDataParameter parm = command.CreateParameter();
			
			// Each case sets the provider type and, for strings, the size that matches the column;
			// the sizes here (30, 50, 50, 250) are the limits the parameter is built with.
			switch((CashFlowProperty)sortOrder.Property)
			{
					
				case CashFlowProperty.CashFlowGuid:
					parm.Value = CashFlowDHO.CashflowGuid.ToByteArray();
					parm.DbType = DbType.Binary;
					parm.Size = 16;
					break;

				case CashFlowProperty.LastUpdateCounter:
					parm.Value = CashFlowDHO.LastUpdateCounter;
					parm.DbType = DbType.UInt32;
					break;

				case CashFlowProperty.CashFlowID:
					parm.Value = CashFlowDHO.CashflowID;
					parm.DbType = DbType.String;
					parm.Size = 30;
					break;

				case CashFlowProperty.CashFlowDescription:
					parm.Value = CashFlowDHO.CashflowDescription;
					parm.DbType = DbType.String;
					parm.Size = 50;
					break;

				case CashFlowProperty.TransactionTypes:
					parm.Value = CashFlowDHO.TransactionTypes;
					parm.DbType = DbType.String;
					parm.Size = 50;
					break;

				case CashFlowProperty.UseDueDate:
					parm.Value = CashFlowDHO.UseDueDate;
					parm.DbType = DbType.Byte;
					break;

				case CashFlowProperty.InactiveAccount:
					parm.Value = CashFlowDHO.UseInactiveAccount;
					parm.DbType = DbType.Byte;
					break;

				case CashFlowProperty.AvgDayToPayForAll:
					parm.Value = CashFlowDHO.AverageDayToPayForAll;
					parm.DbType = DbType.UInt32;
					break;

				case CashFlowProperty.AdjTotalBeginBalance:
					parm.Value = CashFlowDHO.AdjustedTotalBeginBalance;
					// Precision 39 and scale 19 are applied to every decimal parameter in this
					// class, so the insert and update paths also set them by hand after
					// AddParameter.
					parm.DbType = DbType.Decimal;
					parm.Precision = 39;
					parm.Scale = 19;
					break;

				case CashFlowProperty.Notes:
					parm.Value = CashFlowDHO.Notes;
					parm.DbType = DbType.String;
					parm.Size = 250;
					break;

				case CashFlowProperty.TimeFrame:
					parm.Value = CashFlowDHO.TimeFrame;
					parm.DbType = DbType.Int32;
					break;

				// Only properties with a case above can be bound; any other sort property throws
				// rather than adding an untyped parameter.
				default:
					throw new InvalidCastException("Unknown property given.");
			}
			
			// The name is assigned after the switch so that a failing case throws before the
			// parameter is added to the command.
			parm.ParameterName = parameterName;

			command.Parameters.Add(parm);
			return parm;
		}
		#endregion

		#region LookupDHO Functionality

		/// <summary>
		/// Lookup the parameter key column names for the given key type.
		/// </summary>
		/// <returns>The where clause string that represents the lookup column names.</returns>
		protected override string[] LookupKeyColumnNames(KeyInfoBase key)
		{
            string[] strColumnNames = null;

			// A Guid key looks up by the primary key column and a string key by CashFlowID; any
			// other key type is logged and rejected.
			if (key is KeyInfo<System.Guid>)
			{
				strColumnNames = new string[] {"CashFlowGuid"};
			}
			else if (key is KeyInfo<string>)
			{
				strColumnNames = new string[] {"CashFlowID"};
			}
			else
			{
				Log.Error(LogFile.LogCategory.Data, "Bad key type given for CashFlow");
				throw new ArgumentException("Unknown key type", "key");
			}

			return strColumnNames;
		}

		/// <summary>
		/// Validates the key lengths.
		/// </summary>
		protected override bool ValidateKeyLengths(KeyInfoBase key)
		{
            bool keyLengthsAreValid = true;
            string[] keyNames = LookupKeyColumnNames(key);

			// Matches the 30-character size used for the CashFlowID parameter. Only string keys on
			// CashFlowID are measured; Guid keys always pass.
			const uint LENGTH_CASH_FLOW_ID = 30;
					
			for (int i = 0; i < keyNames.Length; i++)
			{
				string keyName = keyNames[i];

				if (keyName == "CashFlowID")  
				{
					// Casts the key part to string, so a CashFlowID key part that is not a string
					// throws here instead of returning false.
					keyLengthsAreValid = ((((string)key.KeyValue(i)).Length) <= LENGTH_CASH_FLOW_ID);
				}

				// Stops at the first key part that is too long, so the result reflects the first
				// failure.
				if (!keyLengthsAreValid)
				{
					break;
				}
			}
			return keyLengthsAreValid;
		}

		#endregion

		#region Data Access Functionality

		/// <summary>
		/// Fills the DHO with values from the given IDataRecord.
		/// </summary>
		/// <param name="groupNumber">The group id, to use when filling the DHO with fields.</param> 
        /// <param name="record">The IDataReader that has the entity data</param>
        /// <param name="baseDHO">The DHO to fill with values from the record.</param>
		/// <param name="currentColumn">The current column being accessed. Will advance as record is parsed.</param>
		protected override void FillDHOFromReader(int groupNumber, IDataRecord record, EntityDHO baseDHO, ref int currentColumn)
		{
			// The base reads its own columns first and advances currentColumn, so the reads below
			// must follow the field order built by SelectFieldsForGroup.
			base.FillDHOFromReader(groupNumber, record, baseDHO, ref currentColumn);

			CashFlowDHO CashFlowDHO = (CashFlowDHO)baseDHO;

			if (groupNumber == 0)
			{
				CashFlowDHO.CashflowGuid = GetGuid(record, currentColumn++);
				// Stored unsigned but held as int; a stored value above int.MaxValue would wrap to
				// a negative number in an unchecked context.
				CashFlowDHO.LastUpdateCounter = (int)GetUInt32(record, currentColumn++);
				CashFlowDHO.CashflowID = GetString(record, currentColumn++);
				CashFlowDHO.CashflowDescription = GetString(record, currentColumn++);
				CashFlowDHO.TransactionTypes = GetString(record, currentColumn++);
				CashFlowDHO.UseDueDate = GetBooleanByte(record, currentColumn++);
				CashFlowDHO.UseInactiveAccount = GetBooleanByte(record, currentColumn++);
				CashFlowDHO.AverageDayToPayForAll = (int)GetUInt32(record, currentColumn++);
				CashFlowDHO.AdjustedTotalBeginBalance = GetDecimal(record, currentColumn++);
				CashFlowDHO.Notes = GetString(record, currentColumn++);
				// Reading order must match the column list in SelectFieldsForGroup exactly, one
				// column per call, because each value is fetched by position.
				CashFlowDHO.TimeFrame = GetInt32(record, currentColumn++);

				// Marks the freshly loaded DHO as matching the database so it is not treated as
				// modified.
				CashFlowDHO.IsUnchanged = true;
			}
			else
			{
				throw new ApplicationException(String.Format("Group {0} is not supported by {1}.", groupNumber.ToString(), this.GetType().Name));
			}
		}

		/// <summary>
		/// Selects the fields for the given group.
		/// </summary>
		/// <param name="groupNumber">The number value of the group to get the select criteria for.</param>
		/// <returns>	A select string containing the SELECT fields.</returns>
		protected override string SelectFieldsForGroup(int groupNumber)
		{
     		// Base fields come first and are joined with a comma only when present, keeping the
     		// column positions FillDHOFromReader relies on.
     		string fields = base.SelectFieldsForGroup(groupNumber);

			if ( !string.IsNullOrEmpty(fields) )
			{
				fields += ", ";
			}

			if (groupNumber == 0)
			{
				// Keep this order in step with the reads in FillDHOFromReader; adding or moving a
				// column here shifts every later read.
				fields += "\"CashFlowGuid\", \"LastUpdateCounter\", \"CashFlowID\", \"CashFlowDescription\", \"TransactionTypes\", \"UseDueDate\", \"InactiveAccount\", \"AvgDayToPayForAll\", \"AdjTotalBeginBalance\", \"Notes\", \"TimeFrame\"";
			}
			else
			{
				throw new ApplicationException(String.Format("Group {0} is not supported by {1}.", groupNumber.ToString(), this.GetType().Name));
			}

			return fields;
		}

		#region Insert Operation

		/// <summary>
		/// Adds the Insert Command parameters for the given DHO.
		/// </summary>
		/// <param name="baseDHO">The DHO.</param>
		/// <param name="command">The Command object to add the Parameters.</param>
		/// <param name="dbOperation">The DbOperationContext object.</param>
		/// <param name="isReusingCmd">pass true if the command being build will be reused, false otherwise</param>
		protected override void AddInsertCommandParametersForDHO(EntityDHO baseDHO, IDbCommand command, DbOperationContext dbOperation, bool isReusingCmd)
		{
			// Base parameters are added first; their positions must line up with the base part of
			// the insert statement.
			base.AddInsertCommandParametersForDHO(baseDHO, command, dbOperation, isReusingCmd);

			IDbDataParameter parm; 
			CashFlowDHO CashFlowDHO = (CashFlowDHO)baseDHO;

			// Parameters are bound by position, so this order must match the insert column order
			// that this class does not itself build.
			parm = AddGuidParameter(command, isReusingCmd, ":CashFlowGuid", CashFlowDHO.CashflowGuid); 
			parm = AddParameter(command, isReusingCmd, ":CashFlowID", DbType.String, CashFlowDHO.CashflowID);
			parm = AddParameter(command, isReusingCmd, ":CashFlowDescription", DbType.String, CashFlowDHO.CashflowDescription);
			parm = AddParameter(command, isReusingCmd, ":TransactionTypes", DbType.String, CashFlowDHO.TransactionTypes);
			parm = AddParameter(command, isReusingCmd, ":UseDueDate", DbType.Byte, CashFlowDHO.UseDueDate);
			parm = AddParameter(command, isReusingCmd, ":InactiveAccount", DbType.Byte, CashFlowDHO.UseInactiveAccount);
			// The int property is cast to uint to suit the UInt32 column; a negative value would
			// wrap to a large unsigned number in an unchecked context.
			parm = AddParameter(command, isReusingCmd, ":AvgDayToPayForAll", DbType.UInt32, (uint)CashFlowDHO.AverageDayToPayForAll);
			parm = AddParameter(command, isReusingCmd, ":AdjTotalBeginBalance", DbType.Decimal, CashFlowDHO.AdjustedTotalBeginBalance);
			// Precision and scale are set on the parameter returned for AdjTotalBeginBalance,
			// before parm is reassigned by the next call.
			parm.Precision = 39;
			parm.Scale = 19;
			parm = AddParameter(command, isReusingCmd, ":Notes", DbType.String, CashFlowDHO.Notes);
			parm = AddParameter(command, isReusingCmd, ":TimeFrame", DbType.Int32, CashFlowDHO.TimeFrame);
			// LastUpdateCounter is bound last, after TimeFrame, to match its position at the end
			// of the column list.
			parm = AddParameter(command, isReusingCmd, ":LastUpdateCounter", DbType.UInt32 , (uint)CashFlowDHO.LastUpdateCounter);

		}
		#endregion

		#region Update Operation
	

		/// <summary>
		/// Adds the parameters to the given command for the given DHO and group number.
		/// </summary>
		/// <param name="groupNumber">The number value of the group to get the select criteria for.</param>
		/// <param name="baseDHO">The DHO.</param>
		/// <param name="command">The IDbCommand that will be executed.</param>
		/// <param name="dbOperation">The DbOperationContext associated with this operation.</param>
		/// <param name="isReusingCmd">pass true if the command being build will be reused, false otherwise</param>
		protected override void AddUpdateCommandParametersForDHO(int groupNumber, EntityDHO baseDHO, IDbCommand command, DbOperationContext dbOperation, bool isReusingCmd)
		{
		
			// Base SET parameters come first, matching the base prefix that
			// GetUpdateColumnsForGroup adds before this class's columns.
			base.AddUpdateCommandParametersForDHO(groupNumber, baseDHO, command, dbOperation, isReusingCmd);

			IDbDataParameter parm;
			CashFlowDHO CashFlowDHO = (CashFlowDHO)baseDHO;

			if (groupNumber == 0)
			{
				// The "?" placeholders in GetUpdateColumnsForGroup are positional, so these eleven
				// parameters must keep exactly the column order of that SET list.
				parm = AddGuidParameter(command, isReusingCmd, ":CashFlowGuid", CashFlowDHO.CashflowGuid); 
				parm = AddParameter(command, isReusingCmd, ":CashFlowID", DbType.String, CashFlowDHO.CashflowID);
				parm = AddParameter(command, isReusingCmd, ":CashFlowDescription", DbType.String, CashFlowDHO.CashflowDescription);
				parm = AddParameter(command, isReusingCmd, ":TransactionTypes", DbType.String, CashFlowDHO.TransactionTypes);
				parm = AddParameter(command, isReusingCmd, ":UseDueDate", DbType.Byte, CashFlowDHO.UseDueDate);
				parm = AddParameter(command, isReusingCmd, ":InactiveAccount", DbType.Byte, CashFlowDHO.UseInactiveAccount);
				parm = AddParameter(command, isReusingCmd, ":AvgDayToPayForAll", DbType.UInt32, (uint)CashFlowDHO.AverageDayToPayForAll);
				parm = AddParameter(command, isReusingCmd, ":AdjTotalBeginBalance", DbType.Decimal, CashFlowDHO.AdjustedTotalBeginBalance);
				parm.Precision = 39;
				parm.Scale = 19;
				parm = AddParameter(command, isReusingCmd, ":Notes", DbType.String, CashFlowDHO.Notes);
				parm = AddParameter(command, isReusingCmd, ":TimeFrame", DbType.Int32, CashFlowDHO.TimeFrame);
				parm = AddParameter(command, isReusingCmd, ":LastUpdateCounter", DbType.UInt32, (uint)CashFlowDHO.LastUpdateCounter);
			}
			else
			{
				throw new ApplicationException(String.Format("Group {0} is not supported by {1}.", groupNumber.ToString(), this.GetType().Name));
			}
		}

		/// <summary>
		/// Adds the where-clause parameters to the given command for the given DHO and group number.
		/// </summary>
		/// <param name="groupNumber">The number value of the group to get the builded where clause for.</param>
		/// <param name="baseDHO">The DHO.</param>
		/// <param name="command">The IDbCommand that will be executed.</param>
		/// <param name="dbOperation">The DbOperationContext associated with this operation.</param>
		/// <param name="isReusingCmd">pass true if the command being build will be reused, false otherwise</param>
		protected override void AddUpdateWhereParametersForDHO(int groupNumber, EntityDHO baseDHO, IDbCommand command, DbOperationContext dbOperation, bool isReusingCmd)
		{
			base.AddUpdateWhereParametersForDHO(groupNumber, baseDHO, command, dbOperation, isReusingCmd);

			IDbDataParameter parm;
			CashFlowDHO CashFlowDHO = (CashFlowDHO)baseDHO;

			// Added after the SET parameters so it fills the "?" in the WHERE clause, which
			// follows the SET clause in the statement.
			parm = AddGuidParameter(command, isReusingCmd, ":WhCashFlowGuid", CashFlowDHO.CashflowGuid); 
		}

		/// <summary>
		/// Builds the SET column clause for the UPDATE statement for the given group number.
		/// </summary>
		/// <param name="groupNumber">The number value of the group to get the select criteria for.</param>
		/// <returns>A string containing the full select structure.</returns>
		protected override string GetUpdateColumnsForGroup(int groupNumber)
		{
			string updateFields = base.GetUpdateColumnsForGroup(groupNumber);

			if (!string.IsNullOrEmpty(updateFields))
			{
				updateFields += ", ";
			}

			if (groupNumber == 0)
			{
				// Each "?" is filled by position from AddUpdateCommandParametersForDHO; the column
				// order here and there must agree.
				updateFields += "\"CashFlowGuid\" = ?, \"CashFlowID\" = ?, \"CashFlowDescription\" = ?, \"TransactionTypes\" = ?, \"UseDueDate\" = ?, \"InactiveAccount\" = ?, \"AvgDayToPayForAll\" = ?, \"AdjTotalBeginBalance\" = ?, \"Notes\" = ?, \"TimeFrame\" = ?, \"LastUpdateCounter\" = ?";
			}
			else
			{
				throw new ApplicationException(String.Format("Group {0} is not supported by {1}.", groupNumber.ToString(), this.GetType().Name));
			}

			return updateFields;
		}

		/// <summary>
		/// Builds the WHERE column clause for the UPDATE statement for the given group number.
		/// </summary>
		/// <returns>A string containing the full select structure.</returns>
		protected override string GetWhereClause()
		{
			string whereClause = base.GetWhereClause();
			// The primary-key filter is always present; any base condition is combined with it by
			// AND, so an update can affect only the row with this guid.
			string pkWhere = "\"CashFlowGuid\" = ?";

			if (string.IsNullOrEmpty(whereClause))
			{
				whereClause = pkWhere;
			}
			else
			{
				whereClause = String.Format("({0}) AND ({1})", whereClause, pkWhere);
			}

			return whereClause;
		}

		#endregion


		#region Delete Operation

		/// <summary>
        /// Delete all children of the given keys.
		/// </summary>
		/// <param name="parentKeys">The keys of the parents to delete the children</param>
        /// <param name="dbOperation">The <see cref="DbOperationContext"/> used to edit the children</param>
        public override int DeleteChildrenOf(List<KeyInfoBase> parentKeys, DbOperationContext dbOperation)
		{
            int count = 0;
         
            // With no parent keys nothing is queried and 0 is returned.
            if(parentKeys.Count > 0)
			{
                Log.Debug(LogFile.LogCategory.Data, "Deleting children of CashFlow parents");

                // NOTE: we assume a direct relationship to CashFlow
                List<KeyInfoBase> childKeys = new List<KeyInfoBase>();
                using (IDbCommand cmd1 = dbOperation.CreateCommand())
                {
                    StringBuilder whereClause = new StringBuilder();
                    // Selects guids of the CashFlow rows matching the parent keys; those rows are
                    // then the parents whose transactions are deleted.
                    whereClause.AppendFormat("SELECT \"CashFlowGuid\" FROM {0}", DbManager.Instance.FormatTableName(TableName));
                    cmd1.CommandType = CommandType.Text;
                    KeyInfoBase lastKey = null;
                    bool firstKeyPart = true;
                    foreach (KeyInfoBase key in parentKeys)
                    {
                        lastKey = key;
                        // The start of the WHERE clause is added only before the first key;
                        // AppendKeyToWhereClause clears firstKeyPart through the ref argument.
                        if (firstKeyPart)
                        {
                            this.AppendStartOfWhereClause(whereClause, key);
                        }

                        this.AppendKeyToWhereClause(whereClause, false, key, cmd1, ref firstKeyPart);
                    }

                    // lastKey is never null here because parentKeys holds at least one key.
                    this.AppendEndOfWhereClause(whereClause, lastKey);
                    cmd1.CommandText = whereClause.ToString();

                    // Pre- and post-execute hooks bracket the read so the operation context sees
                    // it as a read command.
                    PreExecuteCommand(DbOperationType.Select, null, 0, dbOperation, cmd1);
                    using (IDataReader reader = cmd1.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            KeyInfo<System.Guid> key = new KeyInfo<System.Guid>(GetGuid(reader, 0));  
                            childKeys.Add(key);
                        }
                    }
                    PostExecuteCommand(DbOperationType.Select, null, 0, dbOperation, cmd1);
                }

                // Skipped when no CashFlow row matched, so a missing parent leads to no delete
                // call for transactions.
                if (childKeys.Count > 0)
                {
                    count += CashFlowTransactionDLO.Instance.DeleteForParents(this.GetType(), childKeys, dbOperation);

                }

                // NOTE: we assume a direct relationship to CashFlow
                List<KeyInfoBase> childKeys2 = new List<KeyInfoBase>();
                // Repeats the same lookup for the account children; the guid list is re-read
                // rather than reusing childKeys.
                using (IDbCommand cmd2 = dbOperation.CreateCommand())
                {
                    StringBuilder whereClause = new StringBuilder();
                    whereClause.AppendFormat("SELECT \"CashFlowGuid\" FROM {0}", DbManager.Instance.FormatTableName(TableName));
                    cmd2.CommandType = CommandType.Text;
                    KeyInfoBase lastKey = null;
                    bool firstKeyPart = true;
                    foreach (KeyInfoBase key in parentKeys)
                    {
                        lastKey = key;
                        if (firstKeyPart)
                        {
                            this.AppendStartOfWhereClause(whereClause, key);
                        }

                        this.AppendKeyToWhereClause(whereClause, false, key, cmd2, ref firstKeyPart);
                    }

                    this.AppendEndOfWhereClause(whereClause, lastKey);
                    cmd2.CommandText = whereClause.ToString();

                    PreExecuteCommand(DbOperationType.Select, null, 0, dbOperation, cmd2);
                    using (IDataReader reader = cmd2.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            KeyInfo<System.Guid> key = new KeyInfo<System.Guid>(GetGuid(reader, 0));  
                            childKeys2.Add(key);
                        }
                    }
                    PostExecuteCommand(DbOperationType.Select, null, 0, dbOperation, cmd2);
                }

                if (childKeys2.Count > 0)
                {
                    // The count returned is the sum of the transaction and account deletions; the
                    // CashFlow rows themselves are not deleted here.
                    count += CashFlowAccountDLO.Instance.DeleteForParents(this.GetType(), childKeys2, dbOperation);

                }

            }

			return count;

		}	
				
		#endregion

		#region Instance Accessor

		/// <summary>
		/// Returns a instance of CashFlowDLO.
		/// </summary>
		public static CashFlowDLO Instance
		{
			get
			{
				// Double-checked locking: the volatile field lets the first check run without the
				// lock, and the second check inside the lock stops two threads each creating an
				// instance.
				if (s_DLO == null)
				{
					lock (s_syncRoot)
					{
						if (s_DLO == null)
						{
							s_DLO = new CashFlowDLO();
						}
					}
				}
				return s_DLO;
			}
		}

		/// <summary>
		/// The singleton instance of the CashFlowDLO.
		/// </summary>
		private static volatile CashFlowDLO s_DLO;
        /// <summary>
        /// Used to sync-lock the singleton initialization
        /// </summary>
        private static object s_syncRoot = new object();
		#endregion

		#endregion

	}

	#endregion

}
