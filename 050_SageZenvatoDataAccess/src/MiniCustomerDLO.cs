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
	using MiniCustomerProperty = Sage.Zenvato.DataTypes.PropertyEnums.MiniCustomerProperty;

    /// <summary>
    /// Read-only data access for the customer fields kept in the "Customers" table. Deletion is
    /// refused, and searches are handed on to CustomerDLO.
    /// </summary>
    public class MiniCustomerDLO : MaintenanceDLO
    {
        #region Constants

/// GENERATED CODE: DO NOT REMOVE THIS LINE

        private const UInt32 LENGTH_CUSTOMER_ID = 20;
        #endregion
        #region Constructors, Destructors, Factories

        /// <summary>
        /// Protected Constructor.  Create using Instance().
        /// </summary>
        protected MiniCustomerDLO()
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
            return new MiniCustomerDHO();
        }
        /// <summary>
        /// Returns the column name of a given proeprty from the given enum.  The enum must
        /// be for a property which is supported by this DLO.
        /// </summary>
        /// <param name="value"></param>
        /// <returns>the column name where that property is stored</returns>
        public override String ColumnNameFromEnum(Enum value)
        {
			// A property without a case here returns null rather than throwing, unlike
			// AppendValueParameter. Keep these column names in step with ColumnNameFromProperty.
			String columnName = null;

			// Get the column name from the given property the caller wants data about
			switch ((MiniCustomerProperty) value)
			{
			case MiniCustomerProperty.Description:
				columnName = "Customer_Bill_Name";
				break;
			case MiniCustomerProperty.Guid:
				columnName = "GUID";
				break;
			case MiniCustomerProperty.ID:
				columnName = "CustomerID";
				break;
			case MiniCustomerProperty.Inactive:
				columnName = "CustomerIsInactive";
				break;
			case MiniCustomerProperty.PhoneNumber:
				columnName = "Phone_Number";
				break;
			case MiniCustomerProperty.RecordNumber:
				columnName = "CustomerRecordNumber";
				break;
			case MiniCustomerProperty.Revision:
				columnName = "LastUpdateCounter";
				break;
			}
			return columnName;
        }

        public override String ColumnNameFromProperty(String propertyName)
        {
            // The property name is matched case-sensitively. An unmatched name returns null.
            String columnName = null;

            // Get the column name from the given property the caller wants data about
            switch (propertyName)
            {
                case "Description":
                    columnName = "Customer_Bill_Name";
                    break;
                case "Guid":
                    columnName = "GUID";
                    break;
                case "ID":
                    columnName = "CustomerID";
                    break;
                case "Inactive":
                    columnName = "CustomerIsInactive";
                    break;
                case "PhoneNumber":
                    columnName = "Phone_Number";
                    break;
                case "RecordNumber":
                    columnName = "CustomerRecordNumber";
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
            MiniCustomerDHO miniCustomerDHO = (MiniCustomerDHO)dho;
            IDbDataParameter parameter = command.CreateParameter();
            // The sizes set here should match the column widths; for example, ID uses 20, which is
            // the same as LENGTH_CUSTOMER_ID.
            switch ((MiniCustomerProperty)sortOrder.Property)
            {
                case MiniCustomerProperty.Description:
                    parameter.Value = miniCustomerDHO.Description;
                    parameter.DbType = System.Data.DbType.String;
                    parameter.Size = 39;
                    break;
                case MiniCustomerProperty.Guid:
                    parameter.Value = miniCustomerDHO.Guid.ToByteArray();
                    parameter.DbType = System.Data.DbType.Binary;
                    parameter.Size = 16;
                    break;
                case MiniCustomerProperty.ID:
                    parameter.Value = miniCustomerDHO.ID;
                    parameter.DbType = System.Data.DbType.String;
                    parameter.Size = 20;
                    break;
                case MiniCustomerProperty.Inactive:
                    parameter.Value = miniCustomerDHO.Inactive;
                    parameter.DbType = System.Data.DbType.Byte;
                    break;
                case MiniCustomerProperty.PhoneNumber:
                    parameter.Value = miniCustomerDHO.PhoneNumber;
                    parameter.DbType = System.Data.DbType.String;
                    parameter.Size = 20;
                    break;
                case MiniCustomerProperty.RecordNumber:
                    parameter.Value = miniCustomerDHO.RecordNumber;
                    parameter.DbType = System.Data.DbType.Int32;
                    break;
                case MiniCustomerProperty.Revision:
                    parameter.Value = miniCustomerDHO.Revision;
                    parameter.DbType = System.Data.DbType.UInt32;
                    break;
                default:
                    // A property with no case here fails with an exception instead of adding a
                    // parameter with no type.
                    throw new System.InvalidCastException("Unknown property given.");
            }
            parameter.ParameterName = parameterName;
            command.Parameters.Add(parameter);
            return parameter;
        }

        public override void DeleteKeys(ICollection keyCollection, DbOperationContext dbOperation)
        {
            // MiniCustomer rows can never be deleted through this DLO. Any delete call fails
            // immediately.
            throw new InvalidOperationException("You cannot delete a MiniCustomer!");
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

            // Each branch returns column names in the same order as the values in the key.
            // KeyInfo<bool, string> is read as (inactive, ID), and GetKeyFromReader depends on
            // that order.
            if (key is KeyInfo<bool, string>)
            {
                columnNames = new String[] {
					"CustomerIsInactive", 
					"CustomerID"};
            }
            else if (key is KeyInfo<int>)
            {
                columnNames = new String[] {
					"CustomerRecordNumber"};
            }
            else if (key is KeyInfo<Guid>)
            {
                columnNames = new String[] {
					"GUID"};
            }
            else if (key is KeyInfo<string>)
            {
                columnNames = new String[] {
					"CustomerID"};
            }

            else
            {
                Log.Error(LogFile.LogCategory.API, "Bad key type given for MiniCustomer");
                // An unsupported key type is logged before it throws, so ValidateKeyLengths will
                // also throw for that key.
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
                // Only CustomerID has a length limit. The Guid, int and bool columns always pass.
                switch (columnName)
                {
                    case "CustomerID":
                        // A null ID value throws NullReferenceException here instead of failing
                        // validation. For example, a 21-character ID returns false, while a
                        // 20-character ID passes.
                        keyFitsLargestColumns = ((key.KeyValue(x) as string).Length <= LENGTH_CUSTOMER_ID);
                        break;
                }

                // The loop stops at the first column that does not fit, so the final result cannot
                // be reset to true by a later column.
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
                // composite key columns from LookupKeyColumnNames.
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
            // The base class reads its columns first and moves currentColumn past them, so the
            // reads below start after those columns.
            base.FillDHOFromReader(groupNumber, record, baseDHO, ref currentColumn);

            MiniCustomerDHO dho = (MiniCustomerDHO)baseDHO;
            if (groupNumber == 0)
            {
                // This read order must exactly follow the field order in SelectFieldsForGroup.
                // Each increment moves to the next column, seven in all.
                dho.Description = GetString(record, currentColumn++);
                dho.Guid = GetGuid(record, currentColumn++);
                dho.ID = GetString(record, currentColumn++);
                dho.Inactive = GetBooleanByte(record, currentColumn++);
                dho.PhoneNumber = GetString(record, currentColumn++);
                dho.RecordNumber = GetInt32(record, currentColumn++);
                dho.MyRevision.RevisionNumber = GetUInt32(record, currentColumn++);
                // The record is marked unchanged after loading, so the values just read do not
                // count as client edits.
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
            // A comma is added only when the base returned fields, so the list never starts with
            // ", ".
            if ((fields != null) && (fields.Length > 0))
            {
                fields = String.Concat(fields, ", ");
            }

            if (groupNumber == 0)
            {
                // The order of these quoted columns must match the reads in FillDHOFromReader.
                fields = String.Concat(fields, "\"Customer_Bill_Name\", " +
						            "\"GUID\", " +
						            "\"CustomerID\", " +
						            "\"CustomerIsInactive\", " +
						            "\"Phone_Number\", " +
						            "\"CustomerRecordNumber\", " +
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

            // The two placeholders are bound positionally: the GUID value first, then the revision
            // counter.
            String filterOnKey = "\"GUID\" = ? AND " +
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
                // The base clause is wrapped in parentheses, so any OR it contains cannot take
                // precedence over the AND with the key filter.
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
            // Filtering and ordering are handed to the full CustomerDLO, so its clause must use
            // only columns that exist in "Customers".
            Sage.Zenvato.DataAccess.CustomerDLO.Instance.AppendWhereClause(command,
                whereText, filter, dho, isForEnumerator, isMovingForward);
        }
        #endregion // Search APIs and related
        #region Singleton methods

        /// <summary>
        /// returns an static instance of this class. This method should be used
        /// to retrieve the object instance whenever its needed. This object is 
        /// thread safe.
        /// </summary>
        public static MiniCustomerDLO Instance
        {
            get
            {
                // Double-checked locking: the volatile field keeps the unlocked read from seeing a
                // partly built instance, and the second check inside the lock stops two
                // constructions.
                if (s_DLO == null)
                {
                    lock (s_syncRoot)
                    {
                        if (s_DLO == null)
                            s_DLO = new MiniCustomerDLO();
                    }
                }
                return s_DLO;
            }
        }

        #endregion // Singleton methods
        #endregion // Methods
        #region Properties

        /// <summary>
        /// Returns the name of the table that the DLO encapsulates.
        /// </summary>
        public override string TableName
        {
            get
            {
                return "Customers";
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
                return "CustomerIsInactive";
            }
        }

        #endregion // Properties
        #region Class Data

        private static volatile MiniCustomerDLO s_DLO;
        private static Object s_syncRoot = new Object();

        #endregion // Class Data
    }
}
