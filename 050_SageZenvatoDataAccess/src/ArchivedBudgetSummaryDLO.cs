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

#region ArchivedBudgetSummaryDLO class.

	/// <summary>
	/// Data controller for entity: ArchivedBudgetSummary.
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
	/// ArchivedBudgetSummaryDLO.Instance.MyFunction()
	/// </code>
	/// </example>
	/// <example>
	/// To invoke an existing function in this class:
	/// <code>
	/// ArchivedBudgetSummaryDLO.Instance.InsertWithDHO(...)
	/// </code>
	/// </example>
	public class ArchivedBudgetSummaryDLO : ZenvatoDLO
	{
		#region Class Data Members

		/// <summary>
		/// Written only inside the lock in Instance; volatile makes the double-checked read outside
		/// the lock see a fully constructed object.
		/// </summary>
		private static volatile ArchivedBudgetSummaryDLO s_DLO = null;
		private static object s_syncRoot = new Object();

		#endregion

		#region Constructors / Destructors / Finalizers / Cleanup

		/// <summary>
		/// This function creates a new instance of the ArchivedBudgetSummaryDLO class.
		/// </summary>
		protected ArchivedBudgetSummaryDLO() : base()
		{
		}

		#endregion

		#region Public Methods that Override Base Class Methods

		/// <summary>String property for Underlying MDF Table Name.</summary>
		public override string TableName
		{
			get
			{
				return "ArchivedBudgetSumm";
			}
		}

		/// <summary>String property for Underlying MDF Primary Key Column Names.</summary>
		public override string PrimaryKeyColumnNames
		{
			get
			{
				// Keep the three names and their order matching the key columns used elsewhere in
				// this class.
				return "\"BudgetGUID\", \"AccountGUID\", \"ArchivedPeriod\"";
			}
		}

		/// <summary>
		/// This function creates a new instance of the ArchivedBudgetSummaryDHO class.
		/// </summary>
		/// <returns>The newly created empty ArchivedBudgetSummaryDHO (DHO) object.</returns>
		public override EntityDHO CreateDHO()
		{
			return new ArchivedBudgetSummaryDHO();
		}

		/// <summary>This function collects the key from the provided record.</summary>
		/// <param name="reader">IDataRecord to get key from.</param>
		/// <returns>A system KeyInfo object with the read key.</returns>
		public override KeyInfoBase GetKeyFromReader(IDataRecord reader)
		{
			// Reads columns 0, 1 and 2 by position, so the record must begin with BudgetGUID,
			// AccountGUID and ArchivedPeriod in that order, as the base-group SELECT list
			// produces.
			Guid keyColumn1 = GetGuid(reader, 0);
			Guid keyColumn2 = GetGuid(reader, 1);
			int keyColumn3 = GetInt32(reader, 2);
			return new KeyInfo<Guid, Guid, int>(keyColumn1, keyColumn2, keyColumn3);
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
			// Any enum value without a case falls through and returns null instead of throwing.
			switch ((PropertyEnums.ArchivedBudgetSummaryProperty)value)
			{
				case PropertyEnums.ArchivedBudgetSummaryProperty.BudgetGuid:
					columnName = "BudgetGUID";
					break;
				case PropertyEnums.ArchivedBudgetSummaryProperty.AccountGuid:
					columnName = "AccountGUID";
					break;
				case PropertyEnums.ArchivedBudgetSummaryProperty.ArchivedPeriod:
					columnName = "ArchivedPeriod";
					break;
				case PropertyEnums.ArchivedBudgetSummaryProperty.Amount:
					columnName = "Amount";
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
			// Names are case sensitive; an unmatched property name returns null.
			switch (propertyName)
			{
				case "BudgetGuid":
					columnName = "BudgetGUID";
					break;
				case "AccountGuid":
					columnName = "AccountGUID";
					break;
				case "ArchivedPeriod":
					columnName = "ArchivedPeriod";
					break;
				case "Amount":
					columnName = "Amount";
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
			// The double cast through object throws InvalidCastException if the DHO or property
			// enum belongs to another entity.
			ArchivedBudgetSummaryDHO theDHO = (ArchivedBudgetSummaryDHO)dho;
            IDbDataParameter newParam = command.CreateParameter();
			switch ((PropertyEnums.ArchivedBudgetSummaryProperty)sortOrder.Property)
			{
				case PropertyEnums.ArchivedBudgetSummaryProperty.BudgetGuid:
					newParam.Value = theDHO.BudgetGuid.ToByteArray();
					// Both GUID keys are bound with a 16-byte size, the length of a Guid.
					newParam.DbType = DbType.Binary;
					newParam.Size = 16;
					break;
				case PropertyEnums.ArchivedBudgetSummaryProperty.AccountGuid:
					newParam.Value = theDHO.AccountGuid.ToByteArray();
					newParam.DbType = DbType.Binary;
					newParam.Size = 16;
					break;
				case PropertyEnums.ArchivedBudgetSummaryProperty.ArchivedPeriod:
					newParam.Value = theDHO.ArchivedPeriod;
					newParam.DbType = DbType.Int32;
					break;
				case PropertyEnums.ArchivedBudgetSummaryProperty.Amount:
					newParam.Value = theDHO.Amount;
					newParam.DbType = DbType.Decimal;
					// Precision 39 with scale 19 leaves 20 digits before the decimal point for the
					// amount.
					newParam.Precision = 39;
					newParam.Scale = 19;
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
			// Only the three-part key of two Guids and an int is accepted; any other key shape is
			// logged and rejected with ArgumentException.
			if (key is KeyInfo<Guid, Guid, int>)
			{
				keyColumns = new string[] { "BudgetGUID", "AccountGUID", "ArchivedPeriod" };
			}
			else
			{
				Log.Error(LogFile.LogCategory.ClassError, "Bad key type given for ArchivedBudgetSummary");
				throw new ArgumentException("Unknown key type", "key");
			}
			return keyColumns;
		}

		/// <summary>
		/// Given a concrete data access primary key, this function will return the
		/// columns of the primary key in the underlying data table.
		/// </summary>
		/// <param name="reader">The database reader that is positioned at the record.</param>
		/// <param name="keyInfoType">The concrete key info used as the type parameter.</param>
		/// <returns>The key info object containing the columns of the primary key.</returns>
		protected override KeyInfoBase GetKeyFromReader(IDataRecord reader, KeyInfoBase keyInfoType)
		{
			KeyInfoBase info = null;
			if (keyInfoType is KeyInfo<Guid, Guid, int>)
			{
				Guid keyColumn1 = GetGuid(reader, 0);
				Guid keyColumn2 = GetGuid(reader, 1);
				int keyColumn3 = GetInt32(reader, 2);
				info = new KeyInfo<Guid, Guid, int>(keyColumn1, keyColumn2, keyColumn3);
			}
			else
			{
				// Other key shapes are passed to the base class rather than rejected here.
				info = base.GetKeyFromReader(reader, keyInfoType); 
			}
			return info;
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
			// The base call runs first and advances currentColumn past any columns it reads, so
			// the reads below start after them.
			base.FillDHOFromReader(groupNumber, record, baseDHO, ref currentColumn);
			ArchivedBudgetSummaryDHO theDHO = (ArchivedBudgetSummaryDHO)baseDHO;

			switch (groupNumber)
			{
				case 0: // Base group.
				{
					// The reads must keep the same order as the column list in
					// SelectFieldsForGroup, because each one takes the next position.
					theDHO.BudgetGuid = GetGuid(record, currentColumn++);
					theDHO.AccountGuid = GetGuid(record, currentColumn++);
					theDHO.ArchivedPeriod = GetInt32(record, currentColumn++);
					theDHO.Amount = (Currency)GetDecimal(record, currentColumn++);
					// Marked unchanged last, after the setters, so a freshly read row does not
					// count as modified.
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
			// A non-empty base list gets ", " appended so these columns join it; an empty or null
			// base list gets no leading comma.
			string fields = base.SelectFieldsForGroup(groupNumber);
			if ((fields != null) && (fields.Length > 0))
			{
				fields += ", ";
			}

			switch (groupNumber)
			{
				case 0: // Base group.
				{
					fields += "\"BudgetGUID\", \"AccountGUID\", \"ArchivedPeriod\", \"Amount\"";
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
			// Parameter order follows the base parameters and then the column order, since
			// positional "?" markers bind by order rather than by name.
			base.AddInsertCommandParametersForDHO(baseDHO, command, dbOperation, isReusingCmd);
            IDbDataParameter param;
			ArchivedBudgetSummaryDHO theDHO = (ArchivedBudgetSummaryDHO)baseDHO;
			param = EntityDLO.AddGuidParameter(command, isReusingCmd, ":BudgetGUID", theDHO.BudgetGuid);
			param = EntityDLO.AddGuidParameter(command, isReusingCmd, ":AccountGUID", theDHO.AccountGuid);
			param = EntityDLO.AddParameter(command, isReusingCmd, ":ArchivedPeriod", DbType.Int32, theDHO.ArchivedPeriod);
			param = EntityDLO.AddParameter(command, isReusingCmd, ":Amount", DbType.Decimal, (decimal)theDHO.Amount);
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
			ArchivedBudgetSummaryDHO theDHO = (ArchivedBudgetSummaryDHO)baseDHO;
			switch (groupNumber)
			{
				case 0: // Base group.
				{
					// Same order as the SET list in GetUpdateColumnsForGroup; reordering one
					// without the other assigns values to the wrong columns.
					param = EntityDLO.AddGuidParameter(command, isReusingCmd, ":BudgetGUID", theDHO.BudgetGuid);
					param = EntityDLO.AddGuidParameter(command, isReusingCmd, ":AccountGUID", theDHO.AccountGuid);
					param = EntityDLO.AddParameter(command, isReusingCmd, ":ArchivedPeriod", DbType.Int32, theDHO.ArchivedPeriod);
					param = EntityDLO.AddParameter(command, isReusingCmd, ":Amount", DbType.Decimal, (decimal)theDHO.Amount);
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
			ArchivedBudgetSummaryDHO theDHO = (ArchivedBudgetSummaryDHO)baseDHO;
			// The Wh parameters carry the key from the DHO and bind to the three "?" markers in
			// GetWhereClause, in the same order.
			param = EntityDLO.AddGuidParameter(command, isReusingCmd, ":WhBudgetGUID", theDHO.BudgetGuid);
			param = EntityDLO.AddGuidParameter(command, isReusingCmd, ":WhAccountGUID", theDHO.AccountGuid);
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
					// The key columns are set as well, with their own values, so an update that
					// changes a key field moves the row only if the WHERE uses the matching key.
					fields += "\"BudgetGUID\" = ?, \"AccountGUID\" = ?, \"ArchivedPeriod\" = ?, \"Amount\" = ?";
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
			string newWhere = "\"BudgetGUID\" = ? AND \"AccountGUID\" = ? AND \"ArchivedPeriod\" = ?";
			// With no base condition the key test stands alone; otherwise both parts are wrapped
			// in parentheses so an OR in the base condition cannot escape the AND.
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
		public static ArchivedBudgetSummaryDLO Instance
		{
			get
			{
                // If the lazy initialization has not been done yet, this will do it.
				if (s_DLO == null)
				{
					// The second null check inside the lock stops two threads that both saw null
					// from each creating an instance.
					lock (s_syncRoot)
					{
						if (s_DLO == null)
						{
							s_DLO = new ArchivedBudgetSummaryDLO();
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
