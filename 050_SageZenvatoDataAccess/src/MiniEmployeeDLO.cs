namespace Sage.Zenvato.DataAccess
{
	using Sage.DALRONO.RALNONO.Framework.Common;
	using Sage.DALRONO.RALNONO.Framework.DataAccess;
	using Sage.DALRONO.RALNONO.Framework.DataTypes;
	using Sage.Zenvato.DataTypes;
	using System;
	using System.Collections;
	using System.Data;
	using System.Text;
	using MiniEmployeeProperty = Sage.Zenvato.DataTypes.PropertyEnums.MiniEmployeeProperty;

    /// <summary>
    /// Read-only data access for employee fields in the "Employee" table, keyed by EmployeeGUID.
    /// Deletion is refused, and searches are handed on to EmployeeDLO.
    /// </summary>
    public class MiniEmployeeDLO : MaintenanceDLO
    {
        #region Constants

/// GENERATED CODE: DO NOT REMOVE THIS LINE

        private const UInt32 LENGTH_EMPLOYEE_ID = 20;
        #endregion
        #region Constructors, Destructors, Factories

        /// <summary>
        /// Protected Constructor.  Create using Instance().
        /// </summary>
        protected MiniEmployeeDLO()
        {
        }

        #endregion // Constructors, Destructors, Factories
        #region Methods

        /// <summary>
        /// Creates a new instance of a typed-DHO for the DLO to use.
        /// </summary>
        /// <returns>the new DHO</returns>
        public override EntityDHO CreateDHO()
        {
            return new MiniEmployeeDHO();
        }
        /// <summary>
        /// Returns the column name of a given proeprty from the given enum.  The enum must
        /// be for a property which is supported by this DLO.
        /// </summary>
        /// <param name="value"></param>
        /// <returns>the column name where that property is stored</returns>
        public override String ColumnNameFromEnum(Enum value)
        {
			// A property without a case here returns null rather than throwing. Keep these names
			// in step with ColumnNameFromProperty.
			String columnName = null;

			// Get the column name from the given property the caller wants data about
			switch ((MiniEmployeeProperty) value)
			{
			case MiniEmployeeProperty.Address1:
				columnName = "Address1";
				break;
			case MiniEmployeeProperty.BillingRate:
				columnName = "BillingRate";
				break;
			case MiniEmployeeProperty.EmployeeName:
				columnName = "EmployeeName";
				break;
			case MiniEmployeeProperty.Guid:
				columnName = "EmployeeGUID";
				break;
			case MiniEmployeeProperty.ID:
				columnName = "EmployeeID";
				break;
			case MiniEmployeeProperty.Inactive:
				columnName = "EmployeeIsInactive";
				break;
			case MiniEmployeeProperty.IsSalesRep:
				columnName = "IsSalesRep";
				break;
			case MiniEmployeeProperty.RecordNumber:
				columnName = "EmpRecordNumber";
				break;
			case MiniEmployeeProperty.Revision:
				columnName = "LastUpdateCounter";
				break;
			}
			return columnName;
        }

        public override String ColumnNameFromProperty(String propertyName)
        {
            // Names are matched case-sensitively. An unmatched name returns null.
            String columnName = null;

            // Get the column name from the given property the caller wants data about
            switch (propertyName)
            {
                case "Address1":
                    columnName = "Address1";
                    break;
                case "BillingRate":
                    columnName = "BillingRate";
                    break;
                case "EmployeeName":
                    columnName = "EmployeeName";
                    break;
                case "Guid":
                    columnName = "EmployeeGUID";
                    break;
                case "ID":
                    columnName = "EmployeeID";
                    break;
                case "Inactive":
                    columnName = "EmployeeIsInactive";
                    break;
                case "IsSalesRep":
                    columnName = "IsSalesRep";
                    break;
                case "RecordNumber":
                    columnName = "EmpRecordNumber";
                    break;
                case "Revision":
                    columnName = "LastUpdateCounter";
                    break;
            }
            return columnName;
        }
        /// <summary>
        /// Appends a parameter with the value of the specified property onto the end of a command
        /// that takes parameters in the text of the command.  You can get PropertyTextSortOrder
        /// initializes from the ColumnNameFromProperty/Enum() method.  This version takes an int
        /// for the property number, which must be supported by this object's DLO.
        /// -- This method also names the parameter.
        /// </summary>
        protected override IDbDataParameter AppendValueParameter(IDbCommand command,
            string parameterName, PropertySortOrder sortOrder, EntityDHO dho)
        {
            MiniEmployeeDHO miniEmployeeDHO = (MiniEmployeeDHO)dho;
            IDbDataParameter parameter = command.CreateParameter();
            // The sizes here should match the column widths; ID uses 20, the same as
            // LENGTH_EMPLOYEE_ID.
            switch ((MiniEmployeeProperty)sortOrder.Property)
            {
                case MiniEmployeeProperty.Address1:
                    parameter.Value = miniEmployeeDHO.Address1;
                    parameter.DbType = System.Data.DbType.String;
                    parameter.Size = 50;
                    break;
                case MiniEmployeeProperty.BillingRate:
                    parameter.Value = miniEmployeeDHO.BillingRate;
                    parameter.DbType = System.Data.DbType.Decimal;
                    // BillingRate is sent as a decimal with scale 19, so up to 19 digits after the
                    // decimal point are passed to the database.
                    parameter.Precision = 39;
                    parameter.Scale = 19;
                    break;
                case MiniEmployeeProperty.EmployeeName:
                    parameter.Value = miniEmployeeDHO.EmployeeName;
                    parameter.DbType = System.Data.DbType.String;
                    parameter.Size = 45;
                    break;
                case MiniEmployeeProperty.Guid:
                    parameter.Value = miniEmployeeDHO.Guid.ToByteArray();
                    parameter.DbType = System.Data.DbType.Binary;
                    parameter.Size = 16;
                    break;
                case MiniEmployeeProperty.ID:
                    parameter.Value = miniEmployeeDHO.ID;
                    parameter.DbType = System.Data.DbType.String;
                    parameter.Size = 20;
                    break;
                case MiniEmployeeProperty.Inactive:
                    parameter.Value = miniEmployeeDHO.Inactive;
                    parameter.DbType = System.Data.DbType.Byte;
                    break;
                case MiniEmployeeProperty.IsSalesRep:
                    parameter.Value = miniEmployeeDHO.IsSalesRep;
                    parameter.DbType = System.Data.DbType.Byte;
                    break;
                case MiniEmployeeProperty.RecordNumber:
                    parameter.Value = miniEmployeeDHO.RecordNumber;
                    parameter.DbType = System.Data.DbType.Int32;
                    break;
                case MiniEmployeeProperty.Revision:
                    parameter.Value = miniEmployeeDHO.Revision;
                    parameter.DbType = System.Data.DbType.UInt32;
                    break;
                default:
                    // A property with no case here throws instead of adding a parameter with no
                    // type.
                    throw new System.InvalidCastException("Unknown property given.");
            }
            parameter.ParameterName = parameterName;
            command.Parameters.Add(parameter);
            return parameter;
        }

        public override void DeleteKeys(ICollection keyCollection, DbOperationContext dbOperation)
        {
            // MiniEmployee rows can never be deleted through this DLO.
            throw new InvalidOperationException("You cannot delete a MiniEmployee!");
        }

        /// <summary>
        /// Child DLO's must override this to provide the key lookup columns for a keyType
        /// they are responsible for
        /// </summary>
        /// <param name="key">the key whose columns must be retrieved</param>
        /// <returns>a list of column names in the same order they are given in
        /// the key value list</returns>
        protected override String[] LookupKeyColumnNames(KeyInfoBase key)
        {
            String[] columnNames = null;

            // The column order matches the key values. The composite key is read as (inactive,
            // ID), which GetKeyFromReader expects.
            if (key is KeyInfo<bool, string>)
            {
                columnNames = new String[] {
					"EmployeeIsInactive", 
					"EmployeeID"};
            }
            else if (key is KeyInfo<int>)
            {
                columnNames = new String[] {
					"EmpRecordNumber"};
            }
            else if (key is KeyInfo<string>)
            {
                columnNames = new String[] {
					"EmployeeID"};
            }
            else if (key is KeyInfo<Guid>)
            {
                columnNames = new String[] {
					"EmployeeGUID"};
            }
            else
            {
                Log.Error(LogFile.LogCategory.API, "Bad key type given for MiniEmployee");
                // The error is logged before it throws. ValidateKeyLengths throws for such a key
                // as well.
                throw new System.ArgumentException("Unknown key type", "key");
            }

            return (columnNames);
        }

        protected override bool ValidateKeyLengths(KeyInfoBase key)
        {
            bool keyFitsLargestColumns = true;

            String[] columnNames = LookupKeyColumnNames(key);
            for (int x = 0; (x < columnNames.Length); x++)
            {
                string columnName = columnNames[x];
                // Only EmployeeID has a length limit. The other key columns always pass.
                switch (columnName)
                {
                    case "EmployeeID":
                        // A null ID throws NullReferenceException here instead of returning false.
                        // An ID of 21 characters fails, and one of 20 passes.
                        keyFitsLargestColumns = ((key.KeyValue(x) as string).Length <= LENGTH_EMPLOYEE_ID);
                        break;
                }

                // The loop stops at the first column that fails, so the result stays false.
                if (!keyFitsLargestColumns)
                {
                    break;
                }
            }

            return (keyFitsLargestColumns);
        }

        protected override KeyInfoBase GetKeyFromReader(IDataRecord reader, KeyInfoBase keyInfoType)
        {
            KeyInfoBase key = null;

            if (keyInfoType is KeyInfo<bool, string>)
            {
                // Column 0 is the inactive flag and column 1 is the ID, in the same order as the
                // composite key columns.
                bool inactive = GetBooleanByte(reader, 0);
                string id = GetString(reader, 1);
                key = new KeyInfo<bool, string>(inactive, id);
            }
            else
            {
                key = base.GetKeyFromReader(reader, keyInfoType);
            }
            return key;
        }

        /// <summary>
        /// fills the data into the DHO from the associated entity using the fields in a
        /// given group. The method must advance the column number for you. This should be
        /// overridden by children.  You should ALWAYS call your base class version
        /// </summary>
        /// <param name="groupNumber">the group number whose properties to fill</param>
        /// <param name="record">the bound data row</param>
        /// <param name="baseDHO">the DHO to fill</param>
        protected override void FillDHOFromReader(int groupNumber, IDataRecord record, EntityDHO baseDHO,
            ref int currentColumn)
        {
            // The base class reads its columns first and moves currentColumn past them.
            base.FillDHOFromReader(groupNumber, record, baseDHO, ref currentColumn);

            MiniEmployeeDHO dho = (MiniEmployeeDHO)baseDHO;
            if (groupNumber == 0)
            {
                // These nine reads must follow the column order in SelectFieldsForGroup exactly.
                dho.Address1 = GetString(record, currentColumn++);
                dho.BillingRate = GetDecimal(record, currentColumn++);
                dho.EmployeeName = GetString(record, currentColumn++);
                dho.Guid = GetGuid(record, currentColumn++);
                dho.ID = GetString(record, currentColumn++);
                dho.Inactive = GetBooleanByte(record, currentColumn++);
                dho.IsSalesRep = GetBooleanByte(record, currentColumn++);
                dho.RecordNumber = GetInt32(record, currentColumn++);
                dho.MyRevision.RevisionNumber = GetUInt32(record, currentColumn++);
                // The record is marked unchanged after loading, so the loaded values are not
                // treated as edits.
                dho.IsUnchanged = true;
            }
            else
            {
                throw new ApplicationException(
                    String.Format("Group {0} is not supported by {1}.", groupNumber.ToString(), this.GetType().Name));
            }
        }

        /// <summary>
        /// Prepends the template's select fields with those fields required by the DLO ALWAYS
        /// </summary>
        /// <param name="groupNumber">group to fetch</param>
        /// <returns>a comma-separated list of the fields to fetch</returns>
        protected override String SelectFieldsForGroup(int groupNumber)
        {
            String fields = base.SelectFieldsForGroup(groupNumber);
            // A separator is added only after a non-empty base list.
            if ((fields != null) && (fields.Length > 0))
            {
                fields = String.Concat(fields, ", ");
            }

            if (groupNumber == 0)
            {
                // The order of these columns must match the reads in FillDHOFromReader.
                fields = String.Concat(fields, "\"Address1\", " +
						            "\"BillingRate\", " +
						            "\"EmployeeName\", " +
						            "\"EmployeeGUID\", " +
						            "\"EmployeeID\", " +
						            "\"EmployeeIsInactive\", " +
						            "\"IsSalesRep\", " +
						            "\"EmpRecordNumber\", " +
						            "\"LastUpdateCounter\"");
            }
            else
            {
                throw new ApplicationException(
                    String.Format("Group {0} is not supported by {1}.", groupNumber.ToString(),
                        this.GetType().Name));
            }

            return (fields);
        }


        /// <summary>
        /// Returns the where clause for this DLO or for its associated Object.  You must put
        /// defaultWhereClause in parenthases in case its combined with another condition, like
        /// and RevisionNumber == '3'
        /// </summary>
        /// <returns></returns>
        protected override String GetWhereClause()
        {
            string defaultWhereClause = base.GetWhereClause();

            // The placeholders are bound positionally: the GUID first, then the revision counter.
            String filterOnKey = "\"EmployeeGUID\" = ? AND " +
                "\"LastUpdateCounter\" = ?";

            // Given template filter information (fSortOrderColumns
            //  + fControlBuilder's filtering logic,
            // create a sensical WHERE clause for getting the result set.
            if ((defaultWhereClause == null) || (defaultWhereClause.Length == 0))
            {
                defaultWhereClause = filterOnKey;
            }
            else
            {
                // The parentheses keep any OR in the base clause from taking precedence over the
                // key filter.
                defaultWhereClause = String.Format("({0}) AND ({1})", defaultWhereClause, filterOnKey);
            }

            return defaultWhereClause;
        }
        #region Search APIs and related

        /// <summary>
        /// Appends a where clause to the passed command and where string builder so that
        /// the returned records will be in the order and filtering specified in the
        /// filter parameter.  You may use the given datarow in determining what to do,
        /// or you may assume it is in the state previous to calling this method.
        /// </summary>
        /// <param name="command">the command to add parameters to and to use when
        /// constructing the select to run</param>
        /// <param name="whereText">text builder to add text for the select to run</param>
        /// <param name="filter"></param>
        /// <param name="isForEnumerator"></param>
        /// <param name="isMovingForward"></param>
        public override void AppendWhereClause(IDbCommand command, StringBuilder whereText,
            Sage.DALRONO.RALNONO.Framework.Common.EntitySortOrder filter, EntityDHO dho, bool isForEnumerator,
            bool isMovingForward)
        {
            // Filtering and ordering are handed to EmployeeDLO, so its clause must refer only to
            // columns in "Employee".
            EmployeeDLO.Instance.AppendWhereClause(command,
                whereText, filter, dho, isForEnumerator, isMovingForward);
        }
        #endregion // Search APIs and related
        #region Singleton methods

        /// <summary>
        /// returns an static instance of this class. This method should be used
        /// to retrieve the object instance whenever its needed. This object is 
        /// thread safe.
        /// </summary>
        public static MiniEmployeeDLO Instance
        {
            get
            {
                // Double-checked locking on a volatile field, so only one instance is ever built,
                // even under concurrent first access.
                if (s_DLO == null)
                {
                    lock (s_syncRoot)
                    {
                        if (s_DLO == null)
                            s_DLO = new MiniEmployeeDLO();
                    }
                }
                return s_DLO;
            }
        }

        #endregion // Singleton methods
        #endregion // Methods
        #region Properties

        /// <summary>
        /// Returns the names of the columns that comprise the primary key of the DLO. When
        /// more than one, return a comma-separated string of the column names.
        /// </summary>
        public override string PrimaryKeyColumnNames
        {
            get
            {
                // This must be the same column that GetWhereClause filters on and that the Guid
                // key looks up.
                return "EmployeeGUID";
            }
        }

        /// <summary>
        /// Returns the name of the table that the DLO encapsulates.
        /// </summary>
        public override string TableName
        {
            get
            {
                return "Employee";
            }
        }

        /// <summary>
        /// Returns the column name (or comma-separated list of names, if more than one
        /// column comprises the revision number) that represent the revision number for
        /// this DLO.
        /// </summary>
        public override string RevisionColumnNames
        {
            get
            {
                return "LastUpdateCounter";
            }
        }
        /// <summary>
        /// Returns the column name that represents the inactive field in the entity
        /// </summary>
        protected override string InactiveColumnName
        {
            get
            {
                return "EmployeeIsInactive";
            }
        }

        #endregion // Properties
        #region Class Data

        private static volatile MiniEmployeeDLO s_DLO;
        private static Object s_syncRoot = new Object();

        #endregion // Class Data
    }
}
