using System;
using System.Collections.Generic;
using System.Data;

using Sage.Zenvato.Common;
using Sage.DALRONO.RALNONO.Framework.Common;
using Sage.DALRONO.RALNONO.Framework.DataAccess;
using Sage.DALRONO.RALNONO.Framework.DataTypes;
using Sage.Zenvato.DataTypes;
using Sage.Zenvato.DataTypes.PropertyEnums;

namespace Sage.Zenvato.DataAccess
{
    ///<summary>Data Logic Class for the LSFinancialReport database table.</summary>
    public class FinancialReportDLO : ZenvatoDLO
	{
		/// <summary>
		/// volatile, so the double-checked lock in Instance never sees an instance that is only
		/// partly constructed.
		/// </summary>
		private static volatile FinancialReportDLO s_DLO;
        private static object s_syncRoot = new Object();


		///<summary>Protected Constructor</summary>
		protected FinancialReportDLO()
		{

		}

		#region Properties

        /// <summary>
        /// Get the database table name that this data layer operates on.
        /// </summary>
        public override string TableName
        {
            get { return @"FinancialReport"; }
        }

        public override string PrimaryKeyColumnNames
        {
            get { return @"ReportNumber"; }
        }

		#endregion Properties

		#region Abstract Methods Implementation

        /// <summary>
        /// Allocate and initialize an entity (DHO) with default values.
        /// </summary>
        /// <returns>A default initialized data holder.</returns>
        public override EntityDHO CreateDHO()
        {
            return new FinancialReportDHO();
        }

		/// <summary>
		/// Get a key value from a data record.
		/// </summary>
		/// <param name="reader">The reader containing the key data.</param>
        /// <returns>Primary key constructed from data in the data record.</returns>
		public override KeyInfoBase GetKeyFromReader(IDataRecord reader)
		{
			// Column 0 must be ReportNumber, matching PrimaryKeyColumnNames.
			Int16 reportNumberKey = EntityDLO.GetInt16(reader, 0);
            return new KeyInfo<Int16>(reportNumberKey);
		}

		#endregion Abstract Methods Implementation

		#region Helper Methods

        /// <summary>
        /// ItemInfo has no case, so it resolves to null, and any unlisted enum value does the same.
        /// </summary>
        public override string ColumnNameFromEnum(Enum value)
        {
            string result = null;
            FinancialReportProperty enumVal = (FinancialReportProperty)value;
            switch (enumVal)
            {
                case FinancialReportProperty.FileIndex:
                    result = @"FileIndex";
                    break;
                case FinancialReportProperty.ItemType:
                    result = @"ItemType";
                    break;
                case FinancialReportProperty.ReportNumber:
                    result = @"ReportNumber";
                    break;
            }
            return result;
        }

        /// <summary>
        /// Get the database column for the given property name.
        /// </summary>
        /// <param name="propertyName">The property name.</param>
        /// <returns>The equivalent database column name.</returns>
        public override string ColumnNameFromProperty(string propertyName)
        {
            string result = null;
            switch (propertyName)
            {

                case "FileIndex":
                    result = @"FileIndex";
                    break;
                case "ItemType":
                    result = @"ItemType";
                    break;
                case "ReportNumber":
                    result = @"ReportNumber";
                    break;
            }

            return result;
        }


		/// <summary>
		/// Create a new parameter for a query and append it to the query parameter list.
		/// </summary>
		/// <param name="command">A concrete IDbCommand implementation.</param>
		/// <param name="parameterName">Name, possibly generated, for the parameter.</param>
        /// <param name="sortOrder">A property and its sort order.</param>
        /// <param name="dho">A DHO of this entity type.</param>
        /// <returns>The parameter added to the query.</returns>
        protected override IDbDataParameter AppendValueParameter(IDbCommand command, string parameterName, PropertySortOrder sortOrder, EntityDHO dho)
        {
            FinancialReportDHO currentDHO = (FinancialReportDHO)dho;
            IDbDataParameter param = command.CreateParameter();
            // Only FileIndex, ItemType and ReportNumber can be used as sort values. Anything else,
            // ItemInfo included, throws.
            switch ((FinancialReportProperty)sortOrder.Property)
            {
                case FinancialReportProperty.FileIndex:
                    param.Value = currentDHO.FileIndex;
                    param.DbType = DbType.UInt16;
                    break;

                case FinancialReportProperty.ItemType:
                    param.Value = currentDHO.ItemType;
                    param.DbType = DbType.Int16;
                    break;

                case FinancialReportProperty.ReportNumber:
                    param.Value = currentDHO.ReportNumber;
                    param.DbType = DbType.Int16;
                    break;

                default:
                    throw new InvalidCastException("Unknown property given.");
            }
            param.ParameterName = parameterName;
            command.Parameters.Add(param);
            return param;
        }

        /// <summary>
        /// Calculate key columns based on a key value.
        /// </summary>
        /// <param name="key">Primary key that we need to lookup column names for.</param>
        /// <returns>A list of column name and value pairs.</returns>
        protected override string[] LookupKeyColumnNames(KeyInfoBase key)
        {
            // Always returns null for this entity.
            string[] keyColumns = null;

            return keyColumns;
        }

		/// <summary>
		/// Fill in the given data holder with information from the record.
		/// </summary>
		/// <param name="groupNumber">The group number to fill-in.</param>
		/// <param name="record">The record containing the information.</param>
		/// <param name="baseDHO">A data holder of the type returned by CreateDHO.</param>
        /// <param name="currentColumn">Current column number from data reader.</param>
        protected override void FillDHOFromReader(int groupNumber, IDataRecord record, EntityDHO baseDHO, ref int currentColumn)
		{
			base.FillDHOFromReader(groupNumber, record, baseDHO, ref currentColumn);
			FinancialReportDHO dho = (FinancialReportDHO)baseDHO;

			if (groupNumber == 0)
			{
                // The read order must match SelectFieldsForGroup: FileIndex, ItemInfo, ItemType,
                // ReportNumber. Each read advances currentColumn, which the caller relies on.
                dho.FileIndex = EntityDLO.GetUInt16(record, currentColumn++);
                // Reads ItemInfo as a two-byte binary value.
                dho.ItemInfo = EntityDLO.GetBinaryData(record, currentColumn++, 2);
                dho.ItemType = EntityDLO.GetInt16(record, currentColumn++);
                dho.ReportNumber = EntityDLO.GetInt16(record, currentColumn++);
                // A freshly loaded record matches the database, so it is marked unchanged.
                dho.IsUnchanged = true;
			}
			else
			{
                throw new ApplicationException(string.Format("Group {0} is not supported by {1}.", groupNumber.ToString(), GetType().Name));
			}
		}

		/// <summary>
		/// Calculate list of all field names for a given group.
		/// </summary>
		/// <param name="groupNumber">Group number to use for calculate the fields.</param>
		/// <remarks>
		/// This method is used to calculate the SELECT list of a query.
		/// </remarks>
        /// <returns>List of fields to put in SELECT statements, is guaranteed to return an empty string when there are no fields for this group.</returns>
        protected override string SelectFieldsForGroup(int groupNumber)
		{
			string strFields = base.SelectFieldsForGroup(groupNumber);

			// Adds a separator only when the base class has already listed some columns.
			if(strFields != null && strFields.Length != 0)
			{
				strFields += ", ";
			}

			if (groupNumber == 0)
			{
				strFields += @"""FileIndex"", ""ItemInfo"", ""ItemType"", ""ReportNumber""";
			}
			else
			{
				throw new ApplicationException(string.Format("Group {0} is not supported by {1}.", groupNumber.ToString(), GetType().Name));
			}

			return strFields;
		}

		/// <summary>
		/// Add parameters to an insert command for this DHO.
		/// </summary>
		/// <param name="baseDHO">A DHO of the type returned by CreateDHO.</param>
		/// <param name="command">A command created by CreateInsertCommand.</param>
		/// <remarks>
		/// This method is called by CreateAndPopulateInsertCommand to add the values on
		/// the DHO to the command.
		///
		/// This method must not call CreateParameter on IDbCommand since the instance
		/// depends on the derived class.
		/// </remarks>
        protected override void AddInsertCommandParametersForDHO(EntityDHO baseDHO, IDbCommand command, DbOperationContext dbOperation, bool isReusingCmd)
		{
			base.AddInsertCommandParametersForDHO(baseDHO, command, dbOperation, isReusingCmd);

            IDbDataParameter param;
			FinancialReportDHO dho = (FinancialReportDHO)baseDHO;
			// Parameters are added in the order ReportNumber, FileIndex, ItemType, ItemInfo. The
			// positional "?" binding relies on this order matching the insert column list.
			param = EntityDLO.AddParameter(command, isReusingCmd, @":ReportNumber", DbType.Int16, dho.ReportNumber);
			param = EntityDLO.AddParameter(command, isReusingCmd, @":FileIndex", DbType.UInt16, dho.FileIndex);
			param = EntityDLO.AddParameter(command, isReusingCmd, @":ItemType", DbType.Int16, dho.ItemType);
			param = EntityDLO.AddBinaryParameter(command, isReusingCmd, @":ItemInfo", dho.ItemInfo);

        }

		/// <summary>
		/// Add parameters used for update to an existing command for this DHO.
		/// </summary>
		/// <param name="groupNumber">Group number being updated.</param>
		/// <param name="baseDHO">A DHO of the type returned by CreateDHO.</param>
		/// <param name="command">A command created by CreateUpdateCommand.</param>
		/// <remarks>
		/// This method is called by CreateAndPopulateUpdateCommand to add the new values on
		/// the DHO to the command.
		///
		/// This method must not call CreateParameter on IDbCommand since the instance
		/// depends on the derived class.
		/// </remarks>
        protected override void AddUpdateCommandParametersForDHO(int groupNumber, EntityDHO baseDHO, IDbCommand command, DbOperationContext dbOperation, bool isReusingCmd)
		{
			base.AddUpdateCommandParametersForDHO(groupNumber, baseDHO, command, dbOperation, isReusingCmd);

            IDbDataParameter param;
			FinancialReportDHO dho = (FinancialReportDHO)baseDHO;
			if (groupNumber == 0)
			{
			// The order here must match GetUpdateColumnsForGroup, and these SET parameters come
			// before the WHERE parameter.
			param = EntityDLO.AddParameter(command, isReusingCmd, @":ReportNumber", DbType.Int16, dho.ReportNumber);
			param = EntityDLO.AddParameter(command, isReusingCmd, @":FileIndex", DbType.UInt16, dho.FileIndex);
			param = EntityDLO.AddParameter(command, isReusingCmd, @":ItemType", DbType.Int16, dho.ItemType);
			param = EntityDLO.AddBinaryParameter(command, isReusingCmd, @":ItemInfo", dho.ItemInfo);
			}
			else
			{
				throw new ApplicationException(string.Format("Group {0} is not supported by {1}.", groupNumber.ToString(), GetType().Name));
			}
		}

		/// <summary>
		/// Add parameters used for update WHERE clause to an existing command for this DHO.
		/// </summary>
		/// <param name="groupNumber">Group number being updated.</param>
		/// <param name="baseDHO">A DHO of the type returned by CreateDHO.</param>
		/// <param name="command">A command created by CreateUpdateCommand.</param>
		/// <param name="isReusingCmd">True if the command is reused between DHOs, or false if
		/// only used once.</param>
		/// <remarks>
		/// This method is called by CreateAndPopulateUpdateCommand to add the WHERE clause
		/// parameters for the unique key values on the DHO
		/// to the command. The derived class MUST add the parameters in the same order in
		/// which they were added in the AddUpdateWhereClauseForGroup method. For initial
		/// debugging purposes, the derived class MUST also add the WHERE clause parameters
		/// in the same order as the member fields appear in the class.
		///
		/// This method must not call CreateParameter on the IDbCommand since the instance
		/// depends on the derived class.
		///</remarks>
		protected override void AddUpdateWhereParametersForDHO(int groupNumber, EntityDHO baseDHO, IDbCommand command, DbOperationContext dbOperation, bool isReusingCmd)
		{
			base.AddUpdateWhereParametersForDHO(groupNumber, baseDHO, command, dbOperation, isReusingCmd);

            IDbDataParameter param;
			FinancialReportDHO dho = (FinancialReportDHO)baseDHO;
			// Binds the "?" in GetWhereClause to the DHO's current ReportNumber.
			param = EntityDLO.AddParameter(command, isReusingCmd, @":WhReportNumber", DbType.Int16, dho.ReportNumber);
		}

		/// <summary>
		/// Get a comma seperated list of columns being updated in an SQL statement.
		/// </summary>
		/// <param name="groupNumber">Group being updated.</param>
		/// <remarks>This method is used to create an SQL command for Updates.</remarks>
        protected override string GetUpdateColumnsForGroup(int groupNumber)
		{
			string updateColumns = base.GetUpdateColumnsForGroup(groupNumber);
			if (updateColumns != null && updateColumns.Length != 0)
			{
					updateColumns += @", ";
			}

			if (groupNumber == 0)
			{
				// The four "?" markers map in order to the parameters added in
				// AddUpdateCommandParametersForDHO.
				updateColumns += @"""ReportNumber"" = ?, ""FileIndex"" = ?, ""ItemType"" = ?, ""ItemInfo"" = ?";
			}
			else
			{
				throw new ApplicationException(string.Format("Group {0} is not supported by {1}.", groupNumber.ToString(), GetType().Name));
			}

			return updateColumns;
		}

		/// <summary>
		/// Get the filter to use for this entity.
		/// </summary>
		/// <returns>A string containing a WHERE clause without the 'WHERE' text.</returns>
		protected override string GetWhereClause()
		{
			string whereClause = base.GetWhereClause();
			// Every where clause gets the key filter appended. When the base clause is empty the
			// result is just the key test, otherwise both are ANDed in parentheses.
			string pkWhereClause = @"""ReportNumber"" = ?";
			if (whereClause == null || whereClause.Length == 0)
			{
				whereClause = pkWhereClause;
			}
			else
			{
				whereClause = string.Format("({0}) AND ({1})", whereClause, pkWhereClause);
			}

			return whereClause;
		}

		#endregion Helper Methods

		#region Interface Methods

		/// <summary>
		/// Gets one instance of this class.
		/// </summary>
		/// <returns>An instance of this class.</returns>
        public static FinancialReportDLO Instance
		{
			get
			{
				// Double-checked locking: the lock is taken only until the first instance exists.
				if (s_DLO == null)
				{
                    lock (s_syncRoot)
                    {
                        if (s_DLO == null)
                        {
                            s_DLO = new FinancialReportDLO();
                        }
                    }
				}
				return s_DLO;
			}
		}

		#endregion Interface Methods
	}
}
