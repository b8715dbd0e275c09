using System;
using System.Collections;
using System.Data;

using Sage.DALRONO.RALNONO.Framework.Common;
using Sage.DALRONO.RALNONO.Framework.DataTypes;
using Sage.Zenvato.DataTypes;
using Sage.Zenvato.DataTypes.PropertyEnums;
using Sage.DALRONO.RALNONO.Framework.DataAccess;

namespace Sage.Zenvato.DataAccess
{
	/// <summary>
	/// This DLO is designed to interact with the MiniJobDHO.
	/// </summary>
	public class MiniJobDLO : MaintenanceDLO
	{
		#region Static Data
		/// <summary>
		/// The field is volatile so the check outside the lock in Instance never sees a partly
		/// built object.
		/// </summary>
		private static volatile MiniJobDLO s_DLO;
		private static object s_syncRoot = new Object();
		#endregion

		#region Static Methods
		/// <summary>
		/// This property is used as a singleton accessor for this static class.
		/// </summary>
		public static MiniJobDLO Instance
		{
			get
			{
				//only lock if needed
				if (s_DLO == null)
				{
					//sync
					lock (s_syncRoot)
					{
						//check for null again
						if (s_DLO == null)
						{
							//ok, it's null, we have exclusive
							//rights, create it
							s_DLO = new MiniJobDLO();
						}
					}
				}
				//return newly created or existing instance
				return s_DLO;
			}
		}
		#endregion

		#region Member Variables

		/// <summary>
		/// This is one of the most security vulnerable places in the entire application.  As such we need to be very
		/// safe with string sizes.  To do this, we restrict the maximum size of ordinary strings.  This number is
		/// defined by LENGTH_JOB_ID.
		/// </summary>
		private const UInt32 LENGTH_JOB_ID = 20;

		/// <summary>
		/// SQL text that retrieves the CustomerID for a customer record number.
		/// </summary>
		private const String m_customerIdSQLStr = @"SELECT CustomerID FROM Customers WHERE Customers.CustomerRecordNumber = ?";
		#endregion

		#region Constructors
		/// <summary>
		/// Creates an instance of a MiniJobDLO.
		/// </summary>
		protected MiniJobDLO()
		{
		}
		#endregion

		#region Properties


		/// <summary>
		/// This property returns the name of the table / view that should be used to load the Job datamembers 
		/// from the database.  It is assumed that the datamembers in question are joined against one another in 
		/// this virtual table.
		/// </summary>
		public override String TableName
		{
			get
			{
				return @"Jobs";
			}
		}

		/// <summary>
		/// This property returns the names of the column(s) which uniquely identify the data row. (primary key)  These
		/// columns must also be the native type for the database.
		/// </summary>
		/// <remarks>Neither inactive nor revision should be in this list.</remarks>
		public override String PrimaryKeyColumnNames
		{
			get
			{
				// JobGUID is the primary key, matching the Guid key used by GetWhereClause.
				return @"JobGUID";
			}
		}

		/// <summary>
		/// This property returns the names of the column(s) which revised columns.  This is used to 
		/// check the database for concurrency checks.  If Revision column exists then it will be the only column 
		/// used.  Not all tables will have revisions.
		/// </summary>
		public override String RevisionColumnNames
		{
			get
			{
				return "LastUpdateCounter";
			}
		}

		/// <summary>
		/// This property will return the name of the column(s) that represent whether a row is considered inactive or not.
		/// This makes selectAll queries be filtered by IsInavtive.
		/// By returning null, this filter is by-passed for use when you wish to get inactive rows.
		/// </summary>
		/// <remarks>The derived class must implement this abstract function. Child class will handle whether this feature is used or not depending on whether tableName has a corresponding IsInactive column</remarks>
		protected override String InactiveColumnName
		{
			get
			{
				return "JobIsInactive";
			}
		}
		#endregion

		#region Methods
		/// <summary>
		/// This method is used to create a new DHO.
		/// </summary>
		/// <returns>An EntityDHO that is a MiniJobDHO.</returns>
		public override EntityDHO CreateDHO()
		{
			return new MiniJobDHO();
		}

		/// <summary>
		/// This method does a look up via the MiniJobProperty enum value passed in to find the proper column name.
		/// </summary>
		/// <param name="value">The enum to lookup the column name on.</param>
		/// <returns>The column name for the column affected by the enum.  If there is more than one columns affected, then null is returned.</returns>
		/// <remarks>If the property represented by property is formed by multiple columns, then null is returned.</remarks>
		public override String ColumnNameFromEnum(Enum value)
		{
			string columnName = null;

			// Any MiniJobProperty without a case returns null.
			switch ((MiniJobProperty)value)
			{
				case MiniJobProperty.ActiveDates_From:
					columnName = "StartDate";
					break;
				case MiniJobProperty.ActiveDates_To:
					columnName = "EndDate";
					break;
				case MiniJobProperty.CustomerId:
					columnName = "CustomerID";
					break;
				case MiniJobProperty.CustomerRecordNumber:
					columnName = "CustomerRecordNumber";
					break;
				case MiniJobProperty.Description:
					columnName = "JobDescription";
					break;
				case MiniJobProperty.Guid:
					columnName = "JobGUID";
					break;
				case MiniJobProperty.BillingMethod:
					columnName = "BillingMethod";
					break;
				case MiniJobProperty.HasPhases:
					columnName = "HasPhases";
					break;
				case MiniJobProperty.ID:
					columnName = "JobID";
					break;
				case MiniJobProperty.Inactive:
					columnName = "JobIsInactive";
					break;
				case MiniJobProperty.RecordNumber:
					columnName = "JobRecordNumber";
					break;
				case MiniJobProperty.Revision:
					columnName = "LastUpdateCounter";
					break;
			}
			return columnName;
		}

		/// <summary>
		/// This method does a look up via property name (a string identical to the DHO property name) passed in to find the proper column name
		/// </summary>
		/// <param name="propertyName">The string value of the  property on the DHO.</param>
		/// <returns>The column name for the column affected by the enum.  If there is more than one columns affected, then null is returned.</returns>
		/// <remarks>If the property represented by property is formed by multiple columns, then null is returned.</remarks>
		public override String ColumnNameFromProperty(string propertyName)
		{
			string columnName = null;
			switch (propertyName)
			{
				case "ActiveDates_From":
					columnName = "StartDate";
					break;
				case "ActiveDates_To":
					columnName = "EndDate";
					break;
				case "CustomerId":
					columnName = "CustomerID";
					break;
				case "CustomerRecordNumber":
					columnName = "CustomerRecordNumber";
					break;
				case "Description":
					columnName = "JobDescription";
					break;
				case "Guid":
					columnName = "JobGUID";
					break;
				case "BillingMethod":
					columnName = "BillingMethod";
					break;
				case "HasPhases":
					columnName = "HasPhases";
					break;
				case "ID":
					columnName = "JobID";
					break;
				case "Inactive":
					columnName = "JobIsInactive";
					break;
				case "RecordNumber":
					columnName = "JobRecordNumber";
					break;
				case "Revision":
					columnName = "LastUpdateCounter";
					break;
			}
			return columnName;
		}

		/// <summary>
		/// This function takes the supplied command created via a call to BuildWhereCommand and create a single parameter.  Use this function when
		/// you need a where clause that handles all but one column in the where clause.  UpdateKeys is a good example of when you would use this method.
		/// Note: The CreateParameterForColumn method should probably be used instead.
		/// </summary>
		/// <returns>IDbDataParameter the one value parameter that was created.</returns>
		/// <returns>a single value parameter for the command that matches the column and sortOrder given.</returns>
		/// <remarks>All derived classes must implement this method.  Command has WHERE clauses added and dho is used for value information.</remarks>
		protected override IDbDataParameter AppendValueParameter(IDbCommand command, String parameterName, PropertySortOrder sortOrder, EntityDHO dho)
		{
			MiniJobDHO typedDho = (MiniJobDHO)dho;
			IDbDataParameter parameter = command.CreateParameter();

			switch ((MiniJobProperty)sortOrder.Property)
			{
				case MiniJobProperty.ActiveDates_From:
					// Active dates come from the ActiveDates pair and are sent as Date values.
					parameter.Value = typedDho.ActiveDates.From;
					parameter.DbType = DbType.Date;
					break;
				case MiniJobProperty.ActiveDates_To:
					parameter.Value = typedDho.ActiveDates.To;
					parameter.DbType = DbType.Date;
					break;
				case MiniJobProperty.CustomerId:
					// CustomerId is a Customers column reached through the join, not a column of
					// Jobs itself.
					parameter.Value = typedDho.CustomerId;
					parameter.DbType = DbType.String;
					parameter.Size = 20;
					break;
				case MiniJobProperty.CustomerRecordNumber:
					// CustomerRecordNumber and BillingMethod are sent as UInt32 because the
					// columns are unsigned; they are read back with GetUInt32 and cast to int.
					parameter.Value = typedDho.CustomerRecordNumber;
					parameter.DbType = DbType.UInt32;
					break;
				case MiniJobProperty.Description:
					parameter.Value = typedDho.Description;
					parameter.DbType = DbType.String;
					parameter.Size = 30;
					break;
				case MiniJobProperty.Guid:
					parameter.Value = typedDho.Guid.ToByteArray();
					// The Guid goes as its sixteen bytes under DbType.Binary.
					parameter.DbType = DbType.Binary;
					parameter.Size = 16;
					break;
				case MiniJobProperty.BillingMethod:
					parameter.Value = typedDho.BillingMethod;
					parameter.DbType = DbType.UInt32;
					break;
				case MiniJobProperty.HasPhases:
					parameter.Value = typedDho.HasPhases;
					parameter.DbType = DbType.Byte;
					break;
				case MiniJobProperty.ID:
					parameter.Value = typedDho.ID;
					parameter.DbType = DbType.String;
					parameter.Size = 20;
					break;
				case MiniJobProperty.Inactive:
					parameter.Value = typedDho.Inactive;
					parameter.DbType = DbType.Byte;
					break;
				case MiniJobProperty.RecordNumber:
					parameter.Value = typedDho.RecordNumber;
					parameter.DbType = DbType.Int32;
					break;
				case MiniJobProperty.Revision:
					parameter.Value = typedDho.Revision;
					parameter.DbType = DbType.UInt32;
					break;
				default:
					// A property without a case throws here instead of adding an untyped
					// parameter.
					throw new InvalidCastException("Unknown property given.");
			}
			parameter.ParameterName = parameterName;
			command.Parameters.Add(parameter);

			return parameter;
		}

		/// <summary>
		/// This method gets called by DeleteAll to actually delete the rows from the database.
		/// <param name = "keyCollection" >An ICollection of keyInfos to know which records to delete.</param>
		/// <param name = "dbOperation" >A DbOperationContext object that should be passed to the various database operations.</param>
		/// </summary>
		public override void DeleteKeys(ICollection keyCollection, DbOperationContext dbOperation)
		{
			// Jobs can never be deleted through this DLO; every call throws.
			throw new InvalidOperationException("You cannot delete a MiniJob!");
		}

		/// <summary>
		/// This maps a key type for a particular table to column names
		/// method is not abstract to maintain compatibility with legacy dlos
		/// </summary>
		/// <param name="key">The key we need to convert</param>
		/// <returns>The column names which make up that key</returns>
		protected override String[] LookupKeyColumnNames(KeyInfoBase key)
		{
			string[] keyNames = null;
			if (key is KeyInfo<bool, string>)
			{
				// The inactive column comes before JobID, matching the read order in
				// GetKeyFromReader.
				keyNames = new string[] { InactiveColumnName, "JobID" };
			}
			else if (key is KeyInfo<int>)
			{
				keyNames = new string[] { "JobRecordNumber" };
			}
			else if (key is KeyInfo<Guid>)
			{
				keyNames = new string[] { "JobGUID" };
			}
			else if (key is KeyInfo<String>)
			{
				keyNames = new string[] { "JobID" };
			}
			else
			{
				Log.Error(LogFile.LogCategory.DataAccess, "Bad key type given for MiniJob");
				throw new ArgumentException("Unknown key type", "key");
			}
			return keyNames;
		}

		/// <summary>
		/// This method validates the key lengths.  This is required to make debuge and release code match.
		/// </summary>
		/// <param name="key">The key info that contains the value to check.</param>
		/// <returns>true if the key is valid, false otherwise.</returns>
		protected override bool ValidateKeyLengths(KeyInfoBase key)
		{
			bool keyGood = true;
			String[] propertyNames = LookupKeyColumnNames(key);

			// Length Check original values
			for (int x = 0; x < propertyNames.Length; x++)
			{
				switch (propertyNames[x])
				{
					case "JobID":
						// Only JobID is length-checked, with a limit of 20: a 20-character ID
						// passes and 21 fails.
						keyGood = ((key.KeyValue(x) as String).Length <= LENGTH_JOB_ID);
						break;
				}
				// I can break here if any check results in false
				if (!keyGood)
					break;
			}

			return keyGood;
		}

		/// <summary>
		/// This method is used when loading from the key, this way we don't have to keep growing the switch statement below.
		/// </summary>
		/// <param name="reader">The SQLDataReader to load the key from.</param>
		/// <param name="keyInfoType">The KeyInfoBase type we are trying to load.  We need to know the types
		/// of the keyInfo items in that object, hence we copy that object as a template to build up with its new values.</param>
		/// <returns>The new key fully initialized.</returns>
		protected override KeyInfoBase GetKeyFromReader(IDataRecord reader, KeyInfoBase keyInfoType)
		{
			KeyInfoBase newKey = null;
			if (keyInfoType is KeyInfo<bool, string>)
			{
				// The key query must return the inactive flag in column 0 and the ID in column 1.
				bool inactive = GetBooleanByte(reader, 0);
				string id = GetString(reader, 1);

				newKey = new KeyInfo<bool, string>(inactive, id);
			}
			else
			{
				newKey = base.GetKeyFromReader(reader, keyInfoType);
			}
			return newKey;
		}

		/// <summary>
		/// All data members in an MiniJobDHO will not always be completely filled by the DLO.  This method fills in the specified group number.
		/// Based on the group number specified only those columns which belong in that group are loaded in from the data record.
		/// </summary>
		/// <param name="groupNumber">The group number of the properties to retrieve from the data record.</param>
		/// <param name="record">The data record returned from the database.</param>
		/// <param name="baseDHO">An instance of the DHO to fill in with data from the data record.</param>
		/// <param name="currentColumn">The current column in the data record to process, this will be incremented when it is done.</param>
		/// <remarks>currentColumn will be incremented by one for each column processed.  This will match up with the result of SelectFieldsForGroup.</remarks>
		protected override void FillDHOFromReader(int groupNumber, IDataRecord record, EntityDHO baseDHO, ref int currentColumn)
		{
			// let the super class fill in it's data members, this will fill in values from groups below us.
			base.FillDHOFromReader(groupNumber, record, baseDHO, ref currentColumn);

			MiniJobDHO dho = (MiniJobDHO)baseDHO;
			// now fill in the values from this group
			if (groupNumber == 0)
			{
				// The twelve reads follow the select list in order; CustomerID comes from the
				// joined Customers table.
				dho.ActiveDates.From = GetNullableDateTime(record, currentColumn++); 
				dho.ActiveDates.To = GetNullableDateTime(record, currentColumn++); 
				dho.CustomerId = GetString(record, currentColumn++); 
				// The unsigned value is cast to int, so values above int.MaxValue wrap to negative
				// numbers.
				dho.CustomerRecordNumber = (int)GetUInt32(record, currentColumn++); 
				dho.Description = GetString(record, currentColumn++); 
				dho.Guid = GetGuid(record, currentColumn++); 
				dho.BillingMethod = (int)GetUInt32(record, currentColumn++); 
				dho.HasPhases = GetBooleanByte(record, currentColumn++); 
				dho.ID = GetString(record, currentColumn++); 
				dho.Inactive = GetBooleanByte(record, currentColumn++); 
				dho.RecordNumber = GetInt32(record, currentColumn++); 
				dho.MyRevision.RevisionNumber = GetUInt32(record, currentColumn++); 
				// Loaded rows are marked unchanged so that they are not treated as pending edits.
				dho.IsUnchanged = true;
				return;
			}
			throw new ApplicationException(String.Format("Group {0} is not supported by {1}.", groupNumber.ToString(), GetType().Name));
		}

		/// <summary>
		/// This method returns the select list that is used for a given group number as a comma delimited list.  For instance the second group may return "LastName, FirstName" 
		/// if it only has those two columns in it.
		/// </summary>
		/// <param name="groupNumber">The group to get the column names for.</param>
		/// <returns></returns>
		protected override string SelectFieldsForGroup(int groupNumber)
		{
			string fields = base.SelectFieldsForGroup(groupNumber);
			if (fields != null && fields.Length > 0)
				fields += ", ";
			// let the super class know if this is not for us, currentColumn will now be incremented.
			if (groupNumber == 0)
			{
				// Every column carries a J or C alias, which only resolves together with the join
				// clause from JoinClauseForGroup.
				fields += @"""J"".""StartDate"", ""J"".""EndDate"", ""C"".""CustomerID"", ""J"".""CustomerRecordNumber"", ""J"".""JobDescription"", ""J"".""JobGUID"", ""J"".""BillingMethod"", ""J"".""HasPhases"", ""J"".""JobID"", ""J"".""JobIsInactive"", ""J"".""JobRecordNumber"", ""J"".""LastUpdateCounter""";
			}
			else
			{
				throw new ApplicationException(String.Format("Group {0} is not supported by {1}.", groupNumber.ToString(), GetType().Name));
			}
			return fields;
		}

		/// <summary>
		/// This method returns the join clause needed to properly represent this group number.
		/// </summary>
		/// <param name="groupNumber">The group number we are working with, 0,1,2,....</param>
		/// <returns>A join clause including the word join that when combined with others, will form the overall clause to execute.</returns>
		protected override string JoinClauseForGroup(int groupNumber)
		{
			string joinClause = base.JoinClauseForGroup(groupNumber);

			if (groupNumber == 0)
			{
				// This adds the J alias for Jobs and left-joins Customers, so a job with no
				// matching customer still loads, with a null CustomerID.
				joinClause += @" ""J""
                               LEFT JOIN ""Customers"" ""C"" ON ""J"".""CustomerRecordNumber"" = ""C"".""CustomerRecordNumber""";
			}
			else
			{
				throw new ApplicationException(String.Format("Group {0} is not supported by {1}.", groupNumber.ToString(), GetType().Name));
			}
			return joinClause;
		}

		/// <summary>
		/// This method returns the WHERE clauses for the specified group that will be executed.
		/// Only use this method from a class that is intended to be a base to other classes, otherwise use BuildWhereCommand.
		/// </summary>
		/// <returns>A string containing the where clause for the given group.</returns>
		protected override string GetWhereClause()
		{
			string whereClause = base.GetWhereClause();
			// The row is matched on both the Guid and the revision counter, so a stale revision
			// updates nothing.
			String extraWhere = @"""JobGUID"" = ? AND ""LastUpdateCounter"" = ?";
			if (whereClause == null || whereClause.Length == 0)
			{
				whereClause = extraWhere;
			}
			else
			{
				// The parentheses keep the base clause grouped before the concurrency condition is
				// ANDed onto it.
				whereClause = String.Format("({0}) AND ({1})", whereClause, extraWhere);
			}
			return whereClause;
		}

		/// <summary>
		/// This method is used to append more where clauses to the command passed in. The passed in command object will have
		/// WhereClauses object added for certain (but not all) types of calls.  This method is overridden for easier
		/// creation of the where clauses.  It is more type safe and makes more code compile time checked.
		/// Note: The filter.PropertySortOrder column is the supplied property.
		/// </summary>
		/// <param name="command">the command object that will be sent to the database as the overall query.  Append your where clause to the WhereClauses
		/// object located in this object, all the commands will be constructed into a full sql WHERE clause.</param>
		/// <param name="whereText">A stringbuilder object that can be used to see information about what's currently in the query</param>
		/// <param name="filter">the single PropertySortOrder to be appended.</param>
		/// <param name="dho">A DHO that is used by ZenvatoDLO to create parameters.</param>
		/// <param name="isForEnumerator">Is this being searched on for the purpose of returning an enumerator</param>
		/// <param name="isMovingForward">Is the enumerator in question moving forward, this is an optimization for getting paged values faster</param>
		/// <remarks>Derived classes must implement this abstract function.</remarks>
		public override void AppendWhereClause(IDbCommand command, System.Text.StringBuilder whereText, EntitySortOrder filter, EntityDHO dho, bool isForEnumerator, bool isMovingForward)
		{
			// Filters follow JobDLO's where-clause rules, so filter properties are resolved by
			// that class.
			JobDLO.Instance.AppendWhereClause(command, whereText, filter, dho, isForEnumerator, isMovingForward);
		}
		#endregion
	}
}
