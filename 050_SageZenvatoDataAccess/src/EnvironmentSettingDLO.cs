using System;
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
	/// Project: DataAccess.
	/// 
	/// File: EnvironmentSettingDLO.cs
	///
	/// Description: Contains an Environment Setting record
	/// 
	/// Business rules: none
	/// </summary>
	///<summary>
	/// Class implements Data Layer of the Database Object for the Environment Setting definition.
	/// </summary>
	public class EnvironmentSettingDLO : ZenvatoDLO
	{
		#region Table
		
		/// <summary>
		/// <see cref="EntityDLO.TableName"/>
		/// </summary>
		public override string TableName { get { return("EnvironmentSettings"); } }

		/// <summary>
		/// <see cref="EntityDLO.PrimaryKeyColumnNames"/>
		/// </summary>
		public override string PrimaryKeyColumnNames { get { return("GuidKey"); } }
		
		/// <summary>
		/// <see cref="EntityDLO.RevisionColumnNames"/>
		/// </summary>
		public override string RevisionColumnNames { get { return("LastUpdateCounter"); } }
		
		#endregion
		
		#region Fields
		
		/// <summary>
		/// Field length definitions
		/// </summary>

		/// <summary>Category length is 64</summary>
		private const uint LENGTH_CATEGORY = 64;	    
		/// <summary>ValueName length is 64</summary>
		private const uint LENGTH_VALUE_NAME = 64;	    
		
		#endregion
		
		#region Singleton Methods

		/// <summary>
		/// Thread safe singleton instance 
		/// </summary>
		private static object s_syncRoot = new Object();
		/// <summary>
		/// The field is volatile so that the unlocked first null check sees a fully built instance.
		/// The second check under the lock keeps two threads from each creating one.
		/// </summary>
		private static volatile EnvironmentSettingDLO s_DLO;
		public static EnvironmentSettingDLO Instance
		{
			get 
			{
				if (s_DLO == null)
				{
					lock (s_syncRoot)
					{
						if (s_DLO == null)
							s_DLO = new EnvironmentSettingDLO();
					}
				}
				
				return s_DLO;
			}
		}
		
		#endregion
		
		/// <summary>
		/// Protected constructor to ensure that this singleton class is not externally instantiated
		/// </summary>
		protected EnvironmentSettingDLO()
		{
		}
		
		//
		// DbContext Definition
		//
		#region DbContext
		
		/// <summary>
		/// <see cref="EntityDLO.GetDbOperationContext"/>
		/// </summary>
		public override DbOperationContext GetDbOperationContext(bool openConnection)
		{
			// Environment settings always use the "GLOBAL" operation context, whatever context
			// other records use.
			return (DbManager.Instance.GetOperationContext(openConnection, "GLOBAL"));
		}


		#endregion

		//
		// CreateDHO.
		//
		#region CreateDHO

		/// <summary>
		/// <see cref="EntityDLO.CreateDHO"/>
		/// </summary>
		public override EntityDHO CreateDHO()
		{
			return (new EnvironmentSettingDHO());
		}
		
		#endregion
		
		//
		// ColumnNameFromEnum.
		//
		#region ColumnNameFromEnum

		/// <summary>
		/// Return the correct column name from the enum given
		/// </summary>
		/// <param name="value">Enum to lookup</param>
		/// <returns>Correct columnn name</returns>
		public override string ColumnNameFromEnum(Enum value)
		{
			string returnValue = null;

			// The enum is cast without checking. A value outside EnvironmentSettingProperty, or
			// one not listed, gives null rather than an exception.
			switch ((EnvironmentSettingProperty) value)
			{
				case EnvironmentSettingProperty.RecordNumber:
					returnValue = "RecordNumber";
					break;
				case EnvironmentSettingProperty.GuidKey:
					returnValue = "GuidKey";
					break;
				case EnvironmentSettingProperty.Category:
					returnValue = "Category";
					break;
				case EnvironmentSettingProperty.ValueName:
					returnValue = "ValueName";
					break;
				case EnvironmentSettingProperty.NumericValue:
					returnValue = "NumericValue";
					break;
				case EnvironmentSettingProperty.DateTimeValue:
					returnValue = "DateTimeValue";
					break;
				case EnvironmentSettingProperty.TextValue:
					returnValue = "TextValue";
					break;
				case EnvironmentSettingProperty.Revision:
					// Revision has no column of its own. It is stored as the
					// optimistic-concurrency counter LastUpdateCounter, in line with
					// RevisionColumnNames.
					returnValue = "LastUpdateCounter";
					break;
			}

			return returnValue;
		}
		
		#endregion
		
		#region ColumnNameFromProperty

		/// <summary>
		/// Return the correct column name from the property name
		/// </summary>
		/// <param name="propertyName">Property to lookup</param>
		/// <returns>Correct columnn name</returns>
		public override string ColumnNameFromProperty(string propertyName)
		{
			string returnValue = null;

			// This must map the same names as ColumnNameFromEnum. An unknown property name yields
			// null.
			switch (propertyName)
			{
				case "RecordNumber":
					returnValue = "RecordNumber";
					break;
				case "GuidKey":
					returnValue = "GuidKey";
					break;
				case "Category":
					returnValue = "Category";
					break;
				case "ValueName":
					returnValue = "ValueName";
					break;
				case "NumericValue":
					returnValue = "NumericValue";
					break;
				case "DateTimeValue":
					returnValue = "DateTimeValue";
					break;
				case "TextValue":
					returnValue = "TextValue";
					break;
				case "Revision":
					returnValue = "LastUpdateCounter";
					break;
			}

			return returnValue;
		}

		#endregion

		//
		// AppendValueParameter
		//
		#region AppendValueParameter

		/// <summary>
		/// Returns an "IDbDataParameter" given the column name from the DHO.
		/// </summary>
		/// <param name="command">The "IDbCommand" object.</param>
		/// <param name="parameterName">The parameter name.</param>
		/// <param name="sortOrder">The "PropertySortOrder" object.</param>
		/// <param name="dho">The "EntityDHO" object.</param>
		/// <returns>The "IDbDataParameter".</returns>
		/// <exception cref="InvalidCastException">Unknown column name given.</exception>
		protected override IDbDataParameter AppendValueParameter(IDbCommand command, string parameterName, PropertySortOrder sortOrder, EntityDHO dho)
		{
			// The cast throws InvalidCastException if another record type is passed in.
			EnvironmentSettingDHO castDHO = (EnvironmentSettingDHO) dho;

			IDbDataParameter param = command.CreateParameter();
			
			switch ((EnvironmentSettingProperty) sortOrder.Property)
			{
				case EnvironmentSettingProperty.RecordNumber:
					param.Value = castDHO.RecordNumber;
					param.DbType = DbType.Int32;
					break;
				case EnvironmentSettingProperty.GuidKey:
					// Bind the GUID the same way as the insert, update and where parameters do.
					return AddGuidParameter(command, false, parameterName, castDHO.GuidKey);
				case EnvironmentSettingProperty.Category:
					param.Value = castDHO.Category;
					param.DbType = DbType.String;
					// The size matches LENGTH_CATEGORY, the same limit that ValidateKeyLengths
					// applies to key values.
					param.Size = (int)LENGTH_CATEGORY;
					break;
				case EnvironmentSettingProperty.ValueName:
					param.Value = castDHO.ValueName;
					param.DbType = DbType.String;
					param.Size = (int)LENGTH_VALUE_NAME;
					break;
				case EnvironmentSettingProperty.NumericValue:
					param.Value = castDHO.NumericValue;
					param.DbType = DbType.Int32;
					break;
				case EnvironmentSettingProperty.DateTimeValue:
					param.Value = castDHO.DateTimeValue;
					param.DbType = DbType.DateTime;
					break;
				case EnvironmentSettingProperty.TextValue:
					param.Value = castDHO.TextValue;
					param.DbType = DbType.String;
					param.Size = 4096;
					break;
				case EnvironmentSettingProperty.Revision:
					param.Value = castDHO.Revision;
					param.DbType = DbType.UInt32;
					break;

				default:
					// Any property without a case ends here, so a new property needs a case before
					// it can be used for sorting or filtering.
					throw new System.InvalidCastException("Unknown property given.");
			}

			param.ParameterName = parameterName;
			command.Parameters.Add(param);
			return param;
		}
		
		#endregion

		//
		// Lookup Key Columns
		//
		#region LookupKeyColumnNames

		/// <summary>
		/// <see cref="EntityDLO.LookupKeyColumnNames"/>
		/// </summary>
		/// <param name="key">KeyInfoBase instance.</param>
		/// <returns>The key column names.</returns>
		protected override string[] LookupKeyColumnNames(KeyInfoBase key)
		{
			// Select the correct index based on the KeyInfo type
			string[] columns =  null;
			// The key's type chooses the lookup columns. A two-string key is read as Category
			// first and ValueName second, and that order must match the KeyValue indexes used
			// below.
			if (key is KeyInfo<string, string>)
				columns = new string[] { "Category", "ValueName" };
			else if (key is KeyInfo<int>)
				columns = new string[] { "RecordNumber" };
			else if (key is KeyInfo<Guid>)
				columns = new string[] { "GuidKey" };
			else
			{
				// The failure is logged before throwing, so a bad key type leaves a trace even if
				// the caller swallows the exception.
				Log.Error(LogFile.LogCategory.DLO, "Bad key type given for EnvironmentSetting");
				throw(new ArgumentException("Unknown key type", "key"));
			}

			return (columns);
		}
		
		/// <summary>
		/// <see cref="EntityDLO.ValidateKeyLengths"/>
		/// </summary>
		/// <param name="key">The key to validate</param>
		/// <returns>True if valid, false if not</returns>
		protected override bool ValidateKeyLengths(KeyInfoBase key)
		{
			bool valid = true;
			// Only Category and ValueName have length limits. For example, a 65-character Category
			// gives false and the loop stops at the first failing column.
			string[] columns = this.LookupKeyColumnNames(key);
			
			// Validate each key column
			for (int i=0; i < columns.Length; i++)
			{
				switch (columns[i])
				{
					case "Category":
						valid = ((key.KeyValue(i) as string).Length <= LENGTH_CATEGORY);
						break;
					case "ValueName":
						valid = ((key.KeyValue(i) as string).Length <= LENGTH_VALUE_NAME);
						break;
				}

				// Stop when not valid
				if(!valid) break;
			}

			return (valid);
		}
		
		/// <summary>
		/// <see cref="EntityDLO.GetKeyFromReader"/>
		/// </summary>
		/// <param name="reader">Data record reader.</param>
		/// <param name="keyInfoType">KeyInfoBase.</param>
		/// <returns></returns>
		protected override KeyInfoBase GetKeyFromReader(IDataRecord reader, KeyInfoBase keyInfoType)
		{
			KeyInfoBase returnValue = null;

			// Populate the key with the proper values
			if (keyInfoType is KeyInfo<string, string>)
			{
				// A two-string key is read from reader columns 0 and 1, so the query must select
				// Category and then ValueName first.
				string param1 = GetString(reader, 0);
				string param2 = GetString(reader, 1);

				returnValue = new KeyInfo<string, string>(param1, param2);
			}
			else
			{
				returnValue = base.GetKeyFromReader(reader, keyInfoType);
			}

			return returnValue;
		}		

		#endregion

		//
		// PostLoadAction.
		//
		#region PostLoadAction

		/// <summary>
		/// <see cref="EntityDLO.PostExecuteCommand"/>
		/// </summary>
		/// <param name="operation">Db operation.</param>
		/// <param name="dho">Entity dho.</param>
		/// <param name="groupNumber">Data access group number.</param>
		/// <param name="dbOperation">Db operation context.</param>
		/// <param name="command">Db command object.</param>
		protected override void PostExecuteCommand(EntityDLO.DbOperationType operation, EntityDHO dho, int groupNumber, DbOperationContext dbOperation, IDbCommand command)
		{
			// The base post-processing runs before RecordNumber is copied back from the insert.
			base.PostExecuteCommand(operation, dho, groupNumber, dbOperation, command);

			if (operation == EntityDLO.DbOperationType.Insert)
			{
				EnvironmentSettingDHO castDHO = (EnvironmentSettingDHO) dho;
				
				/* Check to see if any parameter is an output parameter */
				if (groupNumber == 0)
				{
					if (castDHO.IsAdded)
					{
						// Parameter 0 is taken to be the RecordNumber output parameter, which
						// AddInsertCommandParametersForDHO adds before its other parameters.
						// Adding a parameter ahead of it would put the wrong value into
						// RecordNumber.
						IDbDataParameter outParam = command.Parameters[0] as IDbDataParameter;
					    if (outParam != null)
					    {
					        // Return value is the object being committed
					        castDHO.RecordNumber = Convert.ToInt32(outParam.Value);
					    }
					}
				}
			}
		}
		#endregion
		#region FillDHOFromReader

		/// <summary>
		/// <see cref="EntityDLO.FillDHOFromReader"/>
		/// </summary>
		/// <param name="groupNumber">Data group number.</param>
		/// <param name="record">Dataset row.</param>
		/// <param name="baseDHO">DHO to fill.</param>
		/// <param name="currentColumn">Column to lookup.</param>
		protected override void FillDHOFromReader(int groupNumber, IDataRecord record, EntityDHO baseDHO, ref int currentColumn)
		{
			base.FillDHOFromReader(groupNumber, record, baseDHO, ref currentColumn);
			EnvironmentSettingDHO dho = (EnvironmentSettingDHO) baseDHO;

			if (groupNumber == 0)
			{
				// The read order must match the column list in SelectFieldsForGroup. Each read
				// advances currentColumn, so one extra or missing column shifts every later field.
				dho.RecordNumber = GetInt32(record, currentColumn++);
				dho.GuidKey = GetGuid(record, currentColumn++);
				dho.Category = GetString(record, currentColumn++);
				dho.ValueName = GetString(record, currentColumn++);
				dho.NumericValue = GetInt32(record, currentColumn++);
				dho.DateTimeValue = GetNullableDateTime(record, currentColumn++);
				dho.TextValue = GetString(record, currentColumn++);
				dho.MyRevision.RevisionNumber = GetUInt32(record, currentColumn++);
				// The record is marked unchanged after filling, so setting the properties here
				// does not count as edits to be saved.
				dho.IsUnchanged = true;
			}
			else			
				throw(new System.ApplicationException(string.Format("Group {0} is not supported by {1}.",
					groupNumber.ToString(), this.GetType().Name)));
		}
		
		#endregion

		//
		// Select.
		//
		#region SelectFieldsForGroup

		/// <summary>
		/// <see cref="EntityDLO.SelectFieldsForGroup"/>
		/// </summary>
		/// <param name="groupNumber"></param>
		/// <returns></returns>
		protected override string SelectFieldsForGroup(int groupNumber)
		{
			string selectFields = base.SelectFieldsForGroup(groupNumber);

			// The base class may already supply columns. A separator is added only when it did.
			if ((selectFields != null) && (selectFields.Length > 0))
				selectFields += ", ";

			if (groupNumber == 0)
			{
				// The order here is the order FillDHOFromReader reads. Change both together.
				selectFields += "\"RecordNumber\", \"GuidKey\", \"Category\", \"ValueName\", \"NumericValue\", \"DateTimeValue\", \"TextValue\", \"LastUpdateCounter\"";
			}
			else			
				throw(new System.ApplicationException(string.Format("Group {0} is not supported by {1}.",
					groupNumber.ToString(), this.GetType().Name)));

			return (selectFields);
		}
		
		#endregion

		//
		// Insert
		//
		#region AddInsertCommandParametersForDHO

		/// <summary>
		/// <see cref="EntityDLO.AddInsertCommandParametersForDHO"/>
		/// </summary>
		/// <param name="baseDHO"></param>
		/// <param name="command"></param>
		/// <param name="dbOperation"></param>
		/// <param name="isReusingCmd"></param>
		protected override void AddInsertCommandParametersForDHO(EntityDHO baseDHO, IDbCommand command, DbOperationContext dbOperation, bool isReusingCmd)
		{
			base.AddInsertCommandParametersForDHO(baseDHO, command, dbOperation, isReusingCmd);

			// Add all other standard parameters here

			EnvironmentSettingDHO dho = (EnvironmentSettingDHO) baseDHO;

			// Add the Out Parameter
			IDbDataParameter recordNumberParam = AddParameter(command, isReusingCmd, ":RecordNumber", DbType.UInt32, 0);
			// The database fills this value on insert. PostExecuteCommand copies it into
			// RecordNumber.
			recordNumberParam.Direction = ParameterDirection.Output;

			// Add Parameters
			IDbDataParameter guidKeyParam = AddGuidParameter(command, isReusingCmd, ":GuidKey", dho.GuidKey);
			IDbDataParameter categoryParam = AddParameter(command, isReusingCmd, ":Category", DbType.String, dho.Category);
			IDbDataParameter valueNameParam = AddParameter(command, isReusingCmd, ":ValueName", DbType.String, dho.ValueName);
			IDbDataParameter numericValueParam = AddParameter(command, isReusingCmd, ":NumericValue", DbType.Int32, dho.NumericValue);
			IDbDataParameter dateTimeValueParam = AddParameter(command, isReusingCmd, ":DateTimeValue", DbType.DateTime, dho.DateTimeValue);
			IDbDataParameter textValueParam = AddParameter(command, isReusingCmd, ":TextValue", DbType.String, dho.TextValue);
			// A new row is stored with the next revision. For example, a fresh record at revision
			// 0 is written with LastUpdateCounter 1.
			IDbDataParameter lastUpdateCounterParam = AddParameter(command, isReusingCmd, ":LastUpdateCounter", DbType.UInt32, dho.MyRevision.RevisionNumber + 1);
		}

		#endregion

		//
		// Update
		//
		#region AddUpdateCommandParametersForDHO

		/// <summary>
		/// <see cref="EntityDLO.AddUpdateCommandParametersForDHO"/>
		/// </summary>
		/// <param name="groupNumber"></param>
		/// <param name="baseDHO"></param>
		/// <param name="command"></param>
		/// <param name="dbOperation"></param>
		/// <param name="isReusingCmd"></param>
		protected override void AddUpdateCommandParametersForDHO(int groupNumber, EntityDHO baseDHO, IDbCommand command, DbOperationContext dbOperation, bool isReusingCmd)
		{
			base.AddUpdateCommandParametersForDHO(groupNumber, baseDHO, command, dbOperation, isReusingCmd);

			// Add all other standard parameters here

			EnvironmentSettingDHO dho = (EnvironmentSettingDHO) baseDHO;

			// Add Parameters
			if (groupNumber == 0)
			{
				IDbDataParameter guidKeyParam = AddGuidParameter(command, isReusingCmd, ":GuidKey", dho.GuidKey);
				IDbDataParameter categoryParam = AddParameter(command, isReusingCmd, ":Category", DbType.String, dho.Category);
				IDbDataParameter valueNameParam = AddParameter(command, isReusingCmd, ":ValueName", DbType.String, dho.ValueName);
				IDbDataParameter numericValueParam = AddParameter(command, isReusingCmd, ":NumericValue", DbType.Int32, dho.NumericValue);
				IDbDataParameter dateTimeValueParam = AddParameter(command, isReusingCmd, ":DateTimeValue", DbType.DateTime, dho.DateTimeValue);
				IDbDataParameter textValueParam = AddParameter(command, isReusingCmd, ":TextValue", DbType.String, dho.TextValue);
				// The current revision is passed, and the SET clause adds 1 to it. For example,
				// revision 4 is written back as 5. The parameter order must match the "?" order in
				// GetUpdateColumnsForGroup.
				IDbDataParameter lastUpdateCounterParam = AddParameter(command, isReusingCmd, ":LastUpdateCounter", DbType.UInt32, dho.MyRevision.RevisionNumber);
			}
			else			
				throw(new System.ApplicationException(string.Format("Group {0} is not supported by {1}.",
				groupNumber.ToString(), this.GetType().Name)));
		}

		#endregion

		#region AddWhereCommandParametersForDHO

		/// <summary>
		/// <see cref="EntityDLO.AddUpdateWhereParametersForDHO"/>
		/// </summary>
		/// <param name="groupNumber"></param>
		/// <param name="baseDHO"></param>
		/// <param name="command"></param>
		/// <param name="dbOperation"></param>
		/// <param name="isReusingCmd"></param>
		protected override void AddUpdateWhereParametersForDHO(int groupNumber, EntityDHO baseDHO, IDbCommand command, DbOperationContext dbOperation, bool isReusingCmd)
		{
			base.AddUpdateWhereParametersForDHO(groupNumber, baseDHO, command, dbOperation, isReusingCmd);

			// Add all other standard parameters here

			EnvironmentSettingDHO dho = (EnvironmentSettingDHO) baseDHO;

			// Add Parameters
			IDbDataParameter guidKeyParam = AddGuidParameter(command, isReusingCmd, ":WhGuidKey", dho.GuidKey);

			// Special case.  If we're updating sub-groups, the FILUKS has already been incremented
			// to the update value, so we need to look for that side effect in the where clause
			uint lastUpdateCounter = dho.MyRevision.RevisionNumber;
			// Only group 0 reaches the update path here, so the counter is matched as it is.
			if (groupNumber > 0) lastUpdateCounter++;

			// This is added after :WhGuidKey to match the "?" order in GetWhereClause.
			IDbDataParameter lastUpdateCounterParam = AddParameter(command, isReusingCmd, ":WhLastUpdateCounter", DbType.UInt32, lastUpdateCounter);
		}

		#endregion

		#region GetUpdateColumnsForGroup

		/// <summary>
		/// <see cref="EntityDLO.GetUpdateColumnsForGroup"/> 
		/// </summary>
		/// <param name="groupNumber"></param>
		/// <returns></returns>
		protected override string GetUpdateColumnsForGroup(int groupNumber)
		{
			string updateColumns = base.GetUpdateColumnsForGroup(groupNumber);

			if ((updateColumns != null) && (updateColumns.Length > 0))
				updateColumns += ", ";

			if (groupNumber == 0)
			{
				// The placeholders are positional and bind to the parameters in the order they are
				// added. LastUpdateCounter is set to the passed revision plus one.
				updateColumns += "\"GuidKey\" = ?, \"Category\" = ?, \"ValueName\" = ?, \"NumericValue\" = ?, \"DateTimeValue\" = ?, \"TextValue\" = ?, \"LastUpdateCounter\" = ?+1";
			}
			else			
				throw(new System.ApplicationException(string.Format("Group {0} is not supported by {1}.",
				groupNumber.ToString(), this.GetType().Name)));

			return (updateColumns);
		}

		#endregion

		#region GetWhereClause

		/// <summary>
		/// <see cref="EntityDLO.GetWhereClause"/>
		/// </summary>
		protected override string GetWhereClause()
		{
			string whereClause = base.GetWhereClause();
			// Matching on both GUID and counter is the optimistic check. If another writer has
			// bumped the counter since this record was read, the update matches no row.
			string mainWhere = "\"GuidKey\" = ? AND \"LastUpdateCounter\" = ?";

			if ((whereClause == null) || (whereClause.Length == 0))
				whereClause = mainWhere;
			else
				whereClause = string.Format("({0}) AND ({1})", whereClause, mainWhere);

			return (whereClause);
		}

		#endregion

	}
}
