using PropertyEnums = Sage.Zenvato.DataTypes.PropertyEnums;
namespace Sage.Zenvato.DataAccess
{
	using System;
	using System.Data;
    using System.Data.Common;

	using Sage.DALRONO.RALNONO.Framework;
    using Sage.DALRONO.RALNONO.Framework.Common;
    using Sage.DALRONO.RALNONO.Framework.DataAccess;
	using Sage.DALRONO.RALNONO.Framework.DataTypes;

    using Sage.Zenvato.DataTypes;
	using Sage.Zenvato.DataTypes.PropertyEnums;

#region ArchivedPeriodInfoDLO class.

	/// <summary>
	/// Data controller for entity: ArchivedPeriodInfo.
	/// </summary>
	/// <remarks>
	/// This class is provided as a convenient way to perform data access related
	/// functions (database I/O) based on the active 'Class Pattern' (see VB_IT_ClassPattern.vst,
	/// and CS_IT_ClassPattern.vst).  Each DLO is responsible for performing I/O for
	/// a specific entity using a particular database concurrency model.  In most cases,
	/// a business rule may begin by validating the data in its corresponding entity DHO using
	/// static functions in its companion entity DHP.  Then one of the various functions provided
	/// by this class can be used to perform the appropriate database operation (e.g. InsertWithDHO, UpdateWithDHO, GetByDHO,
	/// etc.).  This DLO instance is based on the specific concurrency control model defined
	/// for the UpdateWithDHO function. The methods should be called through the Instance pattern
	/// for better performance. See examples on the Instance property below.
	/// A similar DLO should be created for each entity in the system that must be saved and
	/// retrieved from database. Although this class isn't declared as MustInherit (abstract)
	/// you do not have to instantiate this class - just use the 'Instance' property to get a
	/// singleton instance. For a collection of DHOs you can use the GetCollectionByDHO method
	/// and optionally sort the results using the SortOrder parameter. You may also create new
	/// methods (functions) in this class but remember to use the IDbDataParameter approach to
	/// avoid SQL Injection Attacks. See the other functions in this file as examples, or simply
	/// let the code generator create this class for you.
	/// </remarks>
	/// <example>
	/// To invoke a derived version of a function:
	/// <code>
	/// ArchivedPeriodInfoDLO.Instance.MyFunction()
	/// </code>
	/// </example>
	/// <example>
	/// To invoke an existing function in this class:
	/// <code>
	/// ArchivedPeriodInfoDLO.Instance.InsertWithDHO(...)
	/// </code>
	/// </example>
	public class ArchivedPeriodInfoDLO : ZenvatoDLO
	{
		#region Class Data Members

		private static volatile ArchivedPeriodInfoDLO s_DLO = null;
		private static object s_syncRoot = new Object();

		#endregion

		#region Constructors / Destructors / Finalizers / Cleanup

		/// <summary>
		/// This function creates a new instance of the ArchivedPeriodInfoDLO class.
		/// </summary>
		protected ArchivedPeriodInfoDLO() : base()
		{
		}

		#endregion

		#region Public Methods that Override Base Class Methods

		/// <summary>String property for Underlying MDF Table Name.</summary>
		public override string TableName
		{
			get
			{
				// Table and key column names must match the database schema; the key here is the
				// single ArchivedPeriod column.
				return "ArchivedPeriodInfo";
			}
		}

		/// <summary>String property for Underlying MDF Primary Key Column Names.</summary>
		public override string PrimaryKeyColumnNames
		{
			get
			{
				return "ArchivedPeriod";
			}
		}
		/// <summary>String property for Underlying MDF column names used when no sort order is specified.</summary>
		protected override string DefaultOrderByColumns
		{
			get
			{
				// Rows come back ordered by period when the caller gives no sort order.
				return "ArchivedPeriod";
			}
		}

		/// <summary>
		/// This function creates a new instance of the ArchivedPeriodInfoDHO class.
		/// </summary>
		/// <returns>The newly created empty ArchivedPeriodInfoDHO (DHO) object.</returns>
		public override EntityDHO CreateDHO()
		{
			return new ArchivedPeriodInfoDHO();
		}

		/// <summary>This function collects the key from the provided record.</summary>
		/// <param name="reader">IDataRecord to get key from.</param>
		/// <returns>A system KeyInfo object with the read key.</returns>
		public override KeyInfoBase GetKeyFromReader(IDataRecord reader)
		{
			// Reads column 0 by position, so the SELECT list must start with ArchivedPeriod.
			int keyColumn1 = GetInt32(reader, 0);
			return new KeyInfo<int>(keyColumn1);
		}

		/// <summary>
		/// Given an enumerated value representing a DHO property, this function returns the
		/// corresponding column name in the underlying MDF data table.
		/// </summary>
		/// <param name="value">The enum to convert to a column name.</param>
		/// <returns>The column name corresponding to the given property value.</returns>
		public override string ColumnNameFromEnum(Enum value)
		{
			string columnName = null;
			// An enum value without a case returns null instead of throwing.
			switch ((PropertyEnums.ArchivedPeriodInfoProperty)value)
			{
				case PropertyEnums.ArchivedPeriodInfoProperty.ArchivedPeriod:
					columnName = "ArchivedPeriod";
					break;
				case PropertyEnums.ArchivedPeriodInfoProperty.StartDate:
					columnName = "StartDate";
					break;
				case PropertyEnums.ArchivedPeriodInfoProperty.EndDate:
					columnName = "EndDate";
					break;
				case PropertyEnums.ArchivedPeriodInfoProperty.HasPurgedTrx:
					columnName = "HasPurgedTrx";
					break;
			}

			return columnName;
		}

		/// <summary>
		/// Returns the column name corresponding to the given property name.
		/// </summary>
		/// <param name="propertyName">The property name as a string.</param>
		/// <returns>The column name corresponding to the property.</returns>
		public override string ColumnNameFromProperty(string propertyName)
		{
			string columnName = null;
			// The date range appears as two property names, DateRange_From and DateRange_To, each
			// mapped to its own column.
			switch (propertyName)
			{
				case "ArchivedPeriod":
					columnName = "ArchivedPeriod";
					break;
				case "DateRange_From":
					columnName = "StartDate";
					break;
				case "DateRange_To":
					columnName = "EndDate";
					break;
				case "HasPurgedTrx":
					columnName = "HasPurgedTrx";
					break;
			}
			return columnName;
		}
		#endregion

		#region Other Protected Methods

		/// <summary>
		/// Creates a parameter for the given command and sets its value from the given info.  This
		/// method is overridden to handle enums defined in this business entity.
		/// </summary>
		/// <param name="command">The command to add the parameter to.</param>
		/// <param name="parameterName">The name to use for the new parameter.</param>
		/// <param name="sortOrder">The sort order object whose property is being added as a parameter.</param>
		/// <param name="dho">The DHO containing the value to use for the parameter.</param>
		/// <returns>The newly created parameter for the given property and command.</returns>
        protected override IDbDataParameter AppendValueParameter(IDbCommand command, string parameterName, PropertySortOrder sortOrder, EntityDHO dho)
		{
			ArchivedPeriodInfoDHO theDHO = (ArchivedPeriodInfoDHO)dho;
            IDbDataParameter newParam = command.CreateParameter();
			switch ((PropertyEnums.ArchivedPeriodInfoProperty)sortOrder.Property)
			{
				case PropertyEnums.ArchivedPeriodInfoProperty.ArchivedPeriod:
					newParam.Value = theDHO.ArchivedPeriod;
					newParam.DbType = DbType.Int32;
					break;
				case PropertyEnums.ArchivedPeriodInfoProperty.StartDate:
					// Reading DateRange creates an empty range if none was set, so this never sees
					// a null range.
					newParam.Value = theDHO.DateRange.From;
					newParam.DbType = DbType.Date;
					break;
				case PropertyEnums.ArchivedPeriodInfoProperty.EndDate:
					newParam.Value = theDHO.DateRange.To;
					newParam.DbType = DbType.Date;
					break;
				case PropertyEnums.ArchivedPeriodInfoProperty.HasPurgedTrx:
					newParam.Value = theDHO.HasPurgedTrx;
					// The boolean flag is stored in a byte column.
					newParam.DbType = DbType.Byte;
					break;
				default:
					throw new InvalidCastException("Unknown property given.");
			}
			newParam.ParameterName = parameterName;
			command.Parameters.Add(newParam);
			return newParam;
		}

		/// <summary>
		/// This function returns the column names of the primary key in the underlying database
		/// table given a system KeyInfo object corresponding to the concrete key type.  This
		/// function is required as part of a double-dispatch technique through the GetKeyFromReader
		/// and the ColumnNameFromProperty.
		/// </summary>
		/// <param name="key">The database record containing the pertinent key information.</param>
		/// <returns>The column name corresponding to the given property value.</returns>
		protected override string[] LookupKeyColumnNames(KeyInfoBase key)
		{
			string[] keyColumns = null;
			// Only a single int key is accepted; any other shape is logged and rejected.
			if (key is KeyInfo<int>)
			{
				keyColumns = new string[] { "ArchivedPeriod" };
			}
			else
			{
				Log.Error(LogFile.LogCategory.ClassError, "Bad key type given for ArchivedPeriodInfo");
				throw new ArgumentException("Unknown key type", "key");
 			}
			return keyColumns;
		}
		/// <summary>
		/// Copies the column information from the given table into a new DHO object from this DLO.
        /// This function starts reading from the colStart-th column, as 0-based.
		/// </summary>
		/// <param name="groupNumber">The group number to read.</param>
		/// <param name="record">The database record to read from.</param>
		/// <param name="baseDHO">The data holder object to copy the column information to.</param>
		/// <param name="currentColumn">A reference to the current column number to start reading from.</param>
		protected override void FillDHOFromReader(int groupNumber, IDataRecord record, EntityDHO baseDHO, ref int currentColumn)
		{
			// The base call moves currentColumn past its own columns before the reads below.
			base.FillDHOFromReader(groupNumber, record, baseDHO, ref currentColumn);
			ArchivedPeriodInfoDHO theDHO = (ArchivedPeriodInfoDHO)baseDHO;

			switch (groupNumber)
			{
				case 0: // Base group.
				{
					// Read order must match the SELECT list: period, start date, end date, purge
					// flag.
					theDHO.ArchivedPeriod = GetInt32(record, currentColumn++);
					theDHO.DateRange.From = GetDateTime(record, currentColumn++);
					theDHO.DateRange.To = GetDateTime(record, currentColumn++);
					// The purge flag is read from a byte column as a boolean.
					theDHO.HasPurgedTrx = GetBooleanByte(record, currentColumn++);
					// Set after the property setters so a loaded row starts out unchanged.
					theDHO.IsUnchanged = true;
					break;
				}
				default:
				{
					throw new ApplicationException(String.Format("Group {0} is not supported by {1}.", groupNumber.ToString(), GetType().Name));
				} 
			}
		}

		/// <summary>
		/// Builds a string containing the column names for the SELECT clause corresponding to the
		/// given group number.
		/// </summary>
        /// <remarks>
        /// The column names are suffixed by a comma followed by space, or if no columns are available
        /// a zero-length string is returned.
        /// </remarks>
		/// <param name="groupNumber">The group number to get columns for.</param>
		/// <returns>The columns corresponding to the given group for a select clause.</returns>
		protected override string SelectFieldsForGroup(int groupNumber)
		{
			// A non-empty base list gets ", " so these columns are appended to it.
			string fields = base.SelectFieldsForGroup(groupNumber);
			if ((fields != null) && (fields.Length > 0))
			{
				fields += ", ";
			}

			switch (groupNumber)
			{
				case 0: // Base group.
				{
					fields += "\"ArchivedPeriod\", \"StartDate\", \"EndDate\", \"HasPurgedTrx\"";
					break;
				}
				default:
				{
					throw new ApplicationException(String.Format("Group {0} is not supported by {1}.", groupNumber.ToString(), GetType().Name));
				} 
			}

			return fields;
		} 
		/// <summary>
		/// Append the necessary command parameters for an INSERT for the base group of the given DHO.
		/// </summary>
		/// <param name="baseDHO">The specific base instance of the DHO.</param>
		/// <param name="command">The command to add parameters to.</param>
        /// <param name="dbOperation">The database operation context (if applicable).</param>
        /// <param name="isReusingCmd">True if the policy is to reuse the existing command object(s).</param>
		protected override void AddInsertCommandParametersForDHO(EntityDHO baseDHO, IDbCommand command, DbOperationContext dbOperation, bool isReusingCmd)
		{ 
			base.AddInsertCommandParametersForDHO(baseDHO, command, dbOperation, isReusingCmd);
            IDbDataParameter param;
			ArchivedPeriodInfoDHO theDHO = (ArchivedPeriodInfoDHO)baseDHO;
			// Parameters are added in column order because the "?" markers bind by position.
			param = EntityDLO.AddParameter(command, isReusingCmd, ":ArchivedPeriod", DbType.Int32, theDHO.ArchivedPeriod);
			param = EntityDLO.AddParameter(command, isReusingCmd, ":StartDate", DbType.Date, theDHO.DateRange.From);
			param = EntityDLO.AddParameter(command, isReusingCmd, ":EndDate", DbType.Date, theDHO.DateRange.To);
			param = EntityDLO.AddParameter(command, isReusingCmd, ":HasPurgedTrx", DbType.Byte, theDHO.HasPurgedTrx);
		}

		/// <summary>
		/// Append the necessary command parameters for a "SET" of an UPDATE SQL statement
		/// for the given DHO and given group number.
		/// </summary>
        /// <param name="groupNumber">The group number whose parameters are to be added.</param>
		/// <param name="baseDHO">The specific base instance of the DHO.</param>
		/// <param name="command">The command to add parameters to.</param>
        /// <param name="dbOperation">The database operation context (if applicable).</param>
        /// <param name="isReusingCmd">True if the policy is to reuse the existing command object(s).</param>
		protected override void AddUpdateCommandParametersForDHO(int groupNumber, EntityDHO baseDHO, IDbCommand command, DbOperationContext dbOperation, bool isReusingCmd)
		{ 
			base.AddUpdateCommandParametersForDHO(groupNumber, baseDHO, command, dbOperation, isReusingCmd);
            IDbDataParameter param;
			ArchivedPeriodInfoDHO theDHO = (ArchivedPeriodInfoDHO)baseDHO;
			switch (groupNumber)
			{
				case 0: // Base group.
				{
					// Must stay in the same order as the SET list in GetUpdateColumnsForGroup.
					param = EntityDLO.AddParameter(command, isReusingCmd, ":ArchivedPeriod", DbType.Int32, theDHO.ArchivedPeriod);
					param = EntityDLO.AddParameter(command, isReusingCmd, ":StartDate", DbType.Date, theDHO.DateRange.From);
					param = EntityDLO.AddParameter(command, isReusingCmd, ":EndDate", DbType.Date, theDHO.DateRange.To);
					param = EntityDLO.AddParameter(command, isReusingCmd, ":HasPurgedTrx", DbType.Byte, theDHO.HasPurgedTrx);
					break;
				}
				default:
				{
					throw new ApplicationException(String.Format("Group {0} is not supported by {1}.", groupNumber.ToString(), GetType().Name));
				} 
			}
		}


		/// <summary>
		/// Append the necessary command parameters for a "WHERE" of an UPDATE SQL statement
		/// for the given DHO and given group number.
		/// </summary>
        /// <param name="groupNumber">The group number whose parameters are to be added.</param>
		/// <param name="baseDHO">The specific base instance of the DHO.</param>
		/// <param name="command">The command to add parameters to.</param>
        /// <param name="dbOperation">The database operation context (if applicable).</param>
        /// <param name="isReusingCmd">True if the policy is to reuse the existing command object(s).</param>
		protected override void AddUpdateWhereParametersForDHO(int groupNumber, EntityDHO baseDHO, IDbCommand command, DbOperationContext dbOperation, bool isReusingCmd)
		{ 
			base.AddUpdateWhereParametersForDHO(groupNumber, baseDHO, command, dbOperation, isReusingCmd);
            IDbDataParameter param;
			ArchivedPeriodInfoDHO theDHO = (ArchivedPeriodInfoDHO)baseDHO;
			// Binds the single "?" in GetWhereClause to the period held by the DHO.
			param = EntityDLO.AddParameter(command, isReusingCmd, ":WhArchivedPeriod", DbType.Int32, theDHO.ArchivedPeriod);
		}

		/// <summary>
		/// Builds a string containing the column names for the SET clause of an INSERT
		/// corresponding to the given group number.
		/// </summary>
        /// <remarks>
        /// The column names are suffixed by a comma followed by space, or if no columns are available
        /// a zero-length string is returned.
        /// </remarks>
		/// <param name="groupNumber">The group number to get columns for.</param>
		/// <returns>The columns corresponding to the given group for an INSERT clause.</returns>
		protected override string GetUpdateColumnsForGroup(int groupNumber)
		{
			string fields = base.GetUpdateColumnsForGroup(groupNumber);
			if ((fields != null) && (fields.Length > 0))
			{
				fields += ", ";
			}

			switch (groupNumber)
			{
				case 0: // Base group.
				{
					// The period key is part of the SET list, so an update can also rewrite the
					// key value.
					fields += "\"ArchivedPeriod\" = ?, \"StartDate\" = ?, \"EndDate\" = ?, \"HasPurgedTrx\" = ?";
					break;
				}
				default:
				{
					throw new ApplicationException(String.Format("Group {0} is not supported by {1}.", groupNumber.ToString(), GetType().Name));
				} 
			}
			return fields; 
		} 

		/// <summary>
		/// Appends WHERE conditions (excluding the WHERE string).
		/// See base method for additional documentation.
		/// </summary>
		/// <returns>The columns corresponding to the WHERE clause.</returns>
		protected override string GetWhereClause()
		{
			string whereClause = base.GetWhereClause();
			string newWhere = "\"ArchivedPeriod\" = ?";
			// Base conditions are combined in parentheses with AND so their precedence is kept.
			if ((whereClause == null) || (whereClause.Length == 0))
			{
				whereClause = newWhere;
			}
			else
			{
				whereClause = String.Format("({0}) AND ({1})", whereClause, newWhere);
			}

			return whereClause;
		}

		#endregion

		#region Public Properties

		/// <summary>
		/// A shared static reference to this DLO.
		/// </summary>
		public static ArchivedPeriodInfoDLO Instance
		{
			get
			{
                // If the lazy initialization has not been done yet, this will do it.
				if (s_DLO == null)
				{
					// Checked again inside the lock so that only one instance is ever created.
					lock (s_syncRoot)
					{
						if (s_DLO == null)
						{
							s_DLO = new ArchivedPeriodInfoDLO();
						}
					}
				}
				return s_DLO;
			}
		}

		#endregion
	}
#endregion
}
