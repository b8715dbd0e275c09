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
	/// This DLO is designed to interact with the MiniPhaseDHO.
	/// </summary>
	public class MiniPhaseDLO : MaintenanceDLO
	{
		#region Static Data
		private static volatile MiniPhaseDLO s_DLO;
		private static object s_syncRoot = new Object();
		#endregion

		#region Static Methods
		/// <summary>
		/// This property is used as a singleton accessor for this static class.
		/// </summary>
		public static MiniPhaseDLO Instance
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
							s_DLO = new MiniPhaseDLO();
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
		/// defined by LENGTH_PHASE_ID.
		/// </summary>
		private const UInt32 LENGTH_PHASE_ID = 20;
		#endregion

		#region Constructors
		/// <summary>
		/// Creates an instance of a MiniPhaseDLO.
		/// </summary>
		protected MiniPhaseDLO()
		{
		}
		#endregion

		#region Properties


		/// <summary>
		/// This property returns the name of the table / view that should be used to load the Phase datamembers 
		/// from the database.  It is assumed that the datamembers in question are joined against one another in 
		/// this virtual table.
		/// </summary>
		public override String TableName
		{
			get
			{
				return @"Phase";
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
				return "PhaseIsInactive";
			}
		}
		#endregion

		#region Methods
		/// <summary>
		/// This method is used to create a new DHO.
		/// </summary>
		/// <returns>An EntityDHO that is a MiniPhaseDHO.</returns>
		public override EntityDHO CreateDHO()
		{
			return new MiniPhaseDHO();
		}

		/// <summary>
		/// This method does a look up via the MiniPhaseProperty enum value passed in to find the proper column name.
		/// </summary>
		/// <param name="value">The enum to lookup the column name on.</param>
		/// <returns>The column name for the column affected by the enum.  If there is more than one columns affected, then null is returned.</returns>
		/// <remarks>If the property represented by property is formed by multiple columns, then null is returned.</remarks>
		public override String ColumnNameFromEnum(Enum value)
		{
			string columnName = null;

			// The cast assumes value is a MiniPhaseProperty; any value without a case falls
			// through and returns null.
			switch ((MiniPhaseProperty)value)
			{
				case MiniPhaseProperty.Description:
					columnName = "PhaseDescription";
					break;
				case MiniPhaseProperty.Guid:
					columnName = "GUID";
					break;
				case MiniPhaseProperty.HasCostCodes:
					columnName = "HasCostCodes";
					break;
				case MiniPhaseProperty.ID:
					columnName = "PhaseID";
					break;
				case MiniPhaseProperty.Inactive:
					columnName = "PhaseIsInactive";
					break;
				case MiniPhaseProperty.RecordNumber:
					columnName = "PhaseRecordNumber";
					break;
				case MiniPhaseProperty.Revision:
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
			// Names must match the DHO property names exactly and case-sensitively; an unknown
			// name returns null.
			switch (propertyName)
			{
				case "Description":
					columnName = "PhaseDescription";
					break;
				case "Guid":
					columnName = "GUID";
					break;
				case "HasCostCodes":
					columnName = "HasCostCodes";
					break;
				case "ID":
					columnName = "PhaseID";
					break;
				case "Inactive":
					columnName = "PhaseIsInactive";
					break;
				case "RecordNumber":
					columnName = "PhaseRecordNumber";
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
			// The cast throws InvalidCastException if the DHO passed in is not a MiniPhaseDHO.
			MiniPhaseDHO typedDho = (MiniPhaseDHO)dho;
			IDbDataParameter parameter = command.CreateParameter();

			switch ((MiniPhaseProperty)sortOrder.Property)
			{
				case MiniPhaseProperty.Description:
					parameter.Value = typedDho.Description;
					parameter.DbType = DbType.String;
					// Sizes here match the column widths, e.g. 20 for PhaseID, the same limit that
					// ValidateKeyLengths enforces.
					parameter.Size = 30;
					break;
				case MiniPhaseProperty.Guid:
					// The Guid is sent as its bytes with DbType.Binary and size 16, the byte length of a Guid.
					parameter.Value = typedDho.Guid.ToByteArray();
					parameter.DbType = DbType.Binary;
					parameter.Size = 16;
					break;
				case MiniPhaseProperty.HasCostCodes:
					// Booleans are sent as bytes, matching the GetBooleanByte reads in
					// FillDHOFromReader.
					parameter.Value = typedDho.HasCostCodes;
					parameter.DbType = DbType.Byte;
					break;
				case MiniPhaseProperty.ID:
					parameter.Value = typedDho.ID;
					parameter.DbType = DbType.String;
					parameter.Size = 20;
					break;
				case MiniPhaseProperty.Inactive:
					parameter.Value = typedDho.Inactive;
					parameter.DbType = DbType.Byte;
					break;
				case MiniPhaseProperty.RecordNumber:
					parameter.Value = typedDho.RecordNumber;
					parameter.DbType = DbType.Int32;
					break;
				case MiniPhaseProperty.Revision:
					parameter.Value = typedDho.Revision;
					parameter.DbType = DbType.UInt32;
					break;
				default:
					// Each MiniPhaseProperty must have a case here, otherwise filtering or sorting
					// on it throws.
					throw new InvalidCastException("Unknown property given.");
			}
			// The parameter is added to the command only after its value and type are set; an
			// unknown property throws before anything is added.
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
			// Deletion always throws, so DeleteAll on this DLO can never remove Phase rows.
			throw new InvalidOperationException("You cannot delete a MiniPhase!");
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
			// The bool-string key pairs the inactive flag with the ID, in that order, and
			// GetKeyFromReader reads columns 0 and 1 in the same order.
			if (key is KeyInfo<bool, string>)
			{
				keyNames = new string[] { InactiveColumnName, "PhaseID" };
			}
			else if (key is KeyInfo<int>)
			{
				keyNames = new string[] { "PhaseRecordNumber" };
			}
			else if (key is KeyInfo<Guid>)
			{
				keyNames = new string[] { "GUID" };
			}
			else if (key is KeyInfo<String>)
			{
				keyNames = new string[] { "PhaseID" };
			}
			else
			{
				Log.Error(LogFile.LogCategory.DataAccess, "Bad key type given for MiniPhase");
				// The error is logged before the throw so an unknown key type is recorded even
				// when the caller catches the exception.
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
			// Column names line up by index with key values, so KeyValue(x) is the value for
			// propertyNames[x].
			String[] propertyNames = LookupKeyColumnNames(key);

			// Length Check original values
			for (int x = 0; x < propertyNames.Length; x++)
			{
				switch (propertyNames[x])
				{
					case "PhaseID":
						// Only the PhaseID position is checked, against the 20-character limit;
						// other key parts always pass. A 21-character ID fails.
						keyGood = ((key.KeyValue(x) as String).Length <= LENGTH_PHASE_ID);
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
				// Columns 0 and 1 must be selected in the order inactive flag, then ID, to match
				// LookupKeyColumnNames.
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
		/// All data members in an MiniPhaseDHO will not always be completely filled by the DLO.  This method fills in the specified group number.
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

			MiniPhaseDHO dho = (MiniPhaseDHO)baseDHO;
			// now fill in the values from this group
			if (groupNumber == 0)
			{
				// The read order must match the select list in SelectFieldsForGroup column for
				// column; reordering either one shifts every value.
				dho.Description = GetString(record, currentColumn++); 
				dho.Guid = GetGuid(record, currentColumn++); 
				dho.HasCostCodes = GetBooleanByte(record, currentColumn++); 
				dho.ID = GetString(record, currentColumn++); 
				dho.Inactive = GetBooleanByte(record, currentColumn++); 
				dho.RecordNumber = GetInt32(record, currentColumn++); 
				dho.MyRevision.RevisionNumber = GetUInt32(record, currentColumn++); 
				// Marking the record unchanged after the fill keeps the loaded values from
				// counting as edits.
				dho.IsUnchanged = true;
				return;
			}
			// Any group other than 0 is unsupported and throws after the base class has already
			// read its columns.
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
			// A comma is added only when the base returned columns, so the list never starts with
			// a separator.
			if (fields != null && fields.Length > 0)
				fields += ", ";
			// let the super class know if this is not for us, currentColumn will now be incremented.
			if (groupNumber == 0)
			{
				// These seven columns are in the same order as the reads in FillDHOFromReader.
				fields += @"""PhaseDescription"", ""GUID"", ""HasCostCodes"", ""PhaseID"", ""PhaseIsInactive"", ""PhaseRecordNumber"", ""LastUpdateCounter""";
			}
			else
			{
				throw new ApplicationException(String.Format("Group {0} is not supported by {1}.", groupNumber.ToString(), GetType().Name));
			}
			return fields;
		}

		/// <summary>
		/// This method returns the WHERE clauses for the specified group that will be executed.
		/// Only use this method from a class that is intended to be a base to other classes, otherwise use BuildWhereCommand.
		/// </summary>
		/// <returns>A string containing the where clause for the given group.</returns>
		protected override string GetWhereClause()
		{
			string whereClause = base.GetWhereClause();
			// The GUID plus LastUpdateCounter match gives an optimistic concurrency check: a row
			// changed since loading has a different counter and matches nothing.
			String extraWhere = @"""GUID"" = ? AND ""LastUpdateCounter"" = ?";
			if (whereClause == null || whereClause.Length == 0)
			{
				whereClause = extraWhere;
			}
			else
			{
				// The base clause is wrapped in parentheses so that any OR inside it cannot change
				// how the added AND binds.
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
			// Filtering goes through PhaseDLO's rules, so filter properties are interpreted the
			// way PhaseDLO defines them.
			PhaseDLO.Instance.AppendWhereClause(command, whereText, filter, dho, isForEnumerator, isMovingForward);
		}
		#endregion
	}
}
