using System;
using System.Collections;
using System.Data;
using System.Collections.Generic;
using System.Text;
using System.Runtime.CompilerServices;
using Sage.DALRONO.RALNONO.Framework.Common;
using Sage.DALRONO.RALNONO.Framework.DataAccess;
using Sage.DALRONO.RALNONO.Framework.DataTypes;
using Sage.DALRONO.RALNONO.Framework.Common.Collections.Generic;
using Sage.Zenvato.DataTypes;
using Sage.Zenvato.DataTypes.PropertyEnums;
using Sage.Zenvato.Common.Filter;

namespace Sage.Zenvato.DataAccess
{
    /// <summary>
    ///     Data layer object for a ZenvatoTaxTable DHO that implements
    ///     the ZenvatoTaxTable interface.
    /// </summary>
    public class ZenvatoTaxTableDLO : MaintenanceDLO
    {
        /// <summary>
        /// The filter keeps only rows whose Name ends in two ASCII digits, then compares those
        /// digits as an integer against the single parameter. The digit checks run first so CONVERT
        /// never sees a non-numeric suffix; for example a Name ending "24" passes when the
        /// parameter is 24 or more, and a Name ending "ab" is excluded.
        /// </summary>
        public const string SQL_FilterByTaxYearSQL =
            @"
            ASCII(RIGHT(Name, 2)) >= ASCII('0') AND
	        ASCII(RIGHT(Name, 2)) <= ASCII('9') AND
	        ASCII(RIGHT(Name, 1)) >= ASCII('0') AND
	        ASCII(RIGHT(Name, 1)) <= ASCII('9') AND
	        CONVERT(RIGHT(Name, 2), SQL_INTEGER) <= ?";

        /// <summary>Length of the Zenvato Tax Table ID column</summary>
        private const uint LENGTH_ID = 8;
        
        /// <summary>
        /// The singleton instance of this data layer object
        /// </summary>
        private static volatile ZenvatoTaxTableDLO s_DLO;
        
        #region Abstract member overrides
        /// <summary>
        /// Returns the name of the column in the table that indicates whether
        /// a row has been deleted (an "inactive" row).  Returns null if there
        /// is no such column.
        /// </summary>
        protected override string InactiveColumnName
        {
            // Null means the table has no inactive column, so rows are never soft-deleted here.
            get { return null; }
        }

        /// <summary>
        /// Appends the "where" text for sorting and filtering a load range
        /// to the given StringBuilder object.
        /// </summary>
        /// <param name="command"> 
        /// The command that will be used to perform the load range operation.  This
        /// method may add parameters to the command.
        /// </param>
        /// <param name="whereText">
        /// The "where" text will be appended to this StringBuilder object.
        /// </param>
        /// <param name="filter">
        /// The sort order or filter that will be used to set the "where" text.
        /// </param>
        /// <param name="dho">
        /// The starting object for the load range operation.  This may be null
        /// when the load range operation starts from the beginning or the end
        /// of the search order.
        /// </param>
        /// <param name="isForEnumerator">
        /// True if an enumerator is doing the load range operation.  Enumerators
        /// call load range in pages limited by the block size.
        /// </param>
        /// <param name="isMovingForward">
        /// True if the operation is moving forward in the current search order.
        /// This has no meaning if dho is null.
        /// </param>
        public override void AppendWhereClause(IDbCommand command, StringBuilder whereText, EntitySortOrder filter,
            EntityDHO dho, bool isForEnumerator, bool isMovingForward)
        {
            // The length is captured before the base call so the code can tell afterwards whether
            // the base appended any where text of its own.
            int length = whereText.Length;
            
            // Call base implementation first
            base.AppendWhereClause(command, whereText, filter, dho, isForEnumerator, isMovingForward);

            // True only when the base added nothing, in which case the tax year condition must not
            // be joined with AND.
            bool bNoWhere = (length == whereText.Length);
            // Only a TaxYearFilter adds the tax year condition; any other sort order passes
            // through with just the base where text.
            TaxYearFilter ytFilter = filter as TaxYearFilter;
            if (ytFilter != null)
            {
                // See if we are inserting an OR statement
                bool bAddedOR = false;

                // When the base already wrote a condition, the tax year text is wrapped in
                // parentheses and joined with AND so that its own ANDs group correctly.
                if (!bNoWhere)
                {
                    whereText.Append(" AND (");
                    bAddedOR = true;
                }
                // From here on the where text is treated as non-empty, whether or not the tax year
                // condition is appended below.
                bNoWhere = false; //now we have a where no matter what

                // Set the maximum filter (proprietary = "tz_yyyy_formula", no spaces)
                int maxTaxYear = ytFilter.MaxTaxYear - 2000;
                // A negative value means a tax year before 2000 and appends no condition;
                // MaxTaxYear 2024 gives 24, which is compared with the two-digit Name suffix.
                if (maxTaxYear >= 0)
                {
                    // Filter by max tax year
                    whereText.Append(SQL_FilterByTaxYearSQL);
                }
                // The parameter is added even when the condition text was skipped, so the command
                // can hold a parameter with no matching placeholder. Its value can be negative
                // although the declared type is UInt32.
                IDbDataParameter p = command.CreateParameter();
                p.DbType = DbType.UInt32;
                p.Value = maxTaxYear;
                command.Parameters.Add(p);
                
                // Closes the parenthesis opened together with the AND above, and only in that
                // case.
                if (bAddedOR)
                {
                    whereText.Append(" )");
                }
                
            }
        }

        /// <summary> Loads a range of DHOs by their keys </summary>
        /// <param name="keys"> A collection of keys identifying the range of DHOs to load. </param>
        /// <param name="dbOperation"> The database operation that should be used as the SQL connection
        /// context and for informational tracing. </param>
        /// <param name="loadModifiers"> Flags identifying modifications to the default load behavior. </param>
        /// <returns> A list of DHOs. </returns>
        protected override List<EntityDHO> LoadRangeInternal(ICollection keys, DbOperationContext dbOperation, LoadModifiers loadModifiers)
        {
            // Stays null only if the base call throws, and then the method exits by exception, so
            // a normal return never yields this initial null.
            List<EntityDHO> list = null;
            try
            {
                list = base.LoadRangeInternal(keys, dbOperation, loadModifiers);
            }
            catch (NullReferenceException nullEx)
            {
                // A NullReferenceException from the base load is rethrown as
                // InvalidTaxTableException with the original as the inner exception; other
                // exceptions pass through unchanged.
                throw new InvalidTaxTableException(nullEx);
            }
            return list;
        }

        /// <summary> Loads a range of DHOs by their keys </summary>
        /// <param name="keys"> A collection of keys identifying the range of DHOs to load. </param>
        /// <param name="dbOperation"> The database operation that should be used as the SQL connection
        /// context and for informational tracing. </param>
        /// <param name="order"> The sort order under which the range should be evaluated. </param>
        /// <returns> A list of DHOs. </returns>
        protected override List<EntityDHO> LoadRangeInternal(ICollection keys, DbOperationContext dbOperation, EntitySortOrder order)
        {
            List<EntityDHO> list = null;
            try
            {
                list = base.LoadRangeInternal(keys, dbOperation, order);
            }
            catch (NullReferenceException nullEx)
            {
                // Same translation as the keyed overload: a null dereference while loading under a
                // sort order surfaces as InvalidTaxTableException.
                throw new InvalidTaxTableException(nullEx);
            }
            return list;
        }
        /// <summary>
        /// Default Constructor
        /// </summary>
        protected ZenvatoTaxTableDLO()
        {
        }

        /// <summary>
        /// Returns the name of the table in the Zenvato database.
        /// </summary>
        public override string TableName
        {
            get { return "ZenvatoTaxTable"; }
        }

        /// <summary>
        /// Returns a comma-delimited list of column names in the table that are
        /// part of the record's revision identifier, excluding the LastUpdateCounter
        /// column.  This will return null if the record's revision identifier consists
        /// only of the LastUpdateCounter.
        /// </summary>
        public override string RevisionColumnNames
        {
            // The base comment says LastUpdateCounter is excluded from this list, yet it is
            // returned here; GetWhereClause also matches on this column for updates and deletes.
            get { return "LastUpdateCounter"; }
        }


        
        /// <summary>
        /// Overridden so that we can force the company key on the DbOperationContext
        /// to be GLOBAL. Zenvato Tax Table is always an update to the 
        /// resource database, NOT the company database. So we do not want to allow
        /// the company key to be used.
        /// </summary>
        /// <param name="openConnection">
        /// true = open the connection for this DbOperationContext, false = do not open the connection
        /// </param>
        /// <returns>
        /// A new DbOperationContext
        /// </returns>
        public override DbOperationContext GetDbOperationContext(bool openConnection)
        {
            // The company key is never used; every operation for this DLO runs against the
            // "GLOBAL" context.
            return DbManager.Instance.GetOperationContext(openConnection, "GLOBAL");
        }
        /// <summary>
        /// Create a new Entity DHO, which is the data holding object that
        /// you use to store the data that is saved to the underlying database.
        /// For example, if you are dealing with a database table called "Vendors"
        /// you would create an entity DHO called "VendorDHO".  This method
        /// would then return a new instance of the "VendorDHO" object.
        /// </summary>
        /// <returns>An Instance of the EntityDHO.</returns>
        public override EntityDHO CreateDHO()
        {
            return new ZenvatoTaxTableDHO();
        }

        /// <summary>
        /// Returns the name of the column associated with the given enumerated value
        /// corresponding to a property of the object.  This is not necessarily the
        /// name of the first column involved in implementing the property.  This column
        /// name must belong to the table returned by the TableName property and not
        /// a joined table.
        /// </summary>
        /// <param name="value">
        /// Enumerated value that represents a property in this DHO
        /// </param>
        /// <returns>
        /// The PropertyEnums enumerated values are defined in terms of the property
        /// names of DHOs rather than the underlying columns that implement them.
        /// This method can be used to go from the enumerated value to the first
/// column that implements a property.
        /// </returns>
        public override string ColumnNameFromEnum(Enum value)
        {
            String columnName = null;
            // An enum value not listed returns null rather than throwing. Locality and State map
            // to columns without the Residence prefix that ColumnNameFromProperty expects.
            switch ((ZenvatoTaxTableProperty)value)
            {
                case ZenvatoTaxTableProperty.FilingStatus:
                    columnName = "FilingStatus";
                    break;
                case ZenvatoTaxTableProperty.Formula:
                    columnName = "Formula";
                    break;
                case ZenvatoTaxTableProperty.GovernmentType:
                    columnName = "GovernmentType";
                    break;
                case ZenvatoTaxTableProperty.ID:
                    columnName = "ID";
                    break;
                case ZenvatoTaxTableProperty.Name:
                    columnName = "Name";
                    break;
                case ZenvatoTaxTableProperty.Locality:
                    columnName = "Locality";
                    break;
                case ZenvatoTaxTableProperty.State:
                    columnName = "State";
                    break;
                case ZenvatoTaxTableProperty.TaxReport:
                    columnName = "TaxReport";
                    break;
                case ZenvatoTaxTableProperty.TaxType:
                    columnName = "TaxType";
                    break;
                case ZenvatoTaxTableProperty.FormulaClassification:
                    columnName = "FormulaClass";
                    break;
                case ZenvatoTaxTableProperty.Guid:
                    columnName = "GUID";
                    break;
                case ZenvatoTaxTableProperty.Revision:
                    columnName = "LastUpdateCounter";
                    break;
            }
			return columnName;
        }

        /// <summary>
        /// Returns the name of the column associated with the given property
        /// name.  This is not necessarily the name of the first column
        /// involved in implementing the property.  This column name must
        /// belong to the table returned by the TableName property and not
        /// a joined table.
        /// </summary>
        /// <param name="propertyName">
        /// Name of the property that you wish to find the column name for.
        /// For most columns, the property name is the same as the column name.
        /// </param>
        /// <returns>
        /// Column name for the given property name.
        /// </returns>
        public override String ColumnNameFromProperty(String propertyName)
        {
            String columnName = null;
            // Property names are matched case-sensitively. Residence_Locality and Residence_State
            // map to the flat Locality and State columns, and any unknown name returns null.
            switch (propertyName)
            {
                case "FilingStatus":
                    columnName = "FilingStatus";
                    break;
                case "Formula":
                    columnName = "Formula";
                    break;
                case "GovernmentType":
                    columnName = "GovernmentType";
                    break;
                case "ID":
                    columnName = "ID";
                    break;
                case "Name":
                    columnName = "Name";
                    break;
                case "Residence_Locality":
                    columnName = "Locality";
                    break;
                case "Residence_State":
                    columnName = "State";
                    break;
                case "TaxReport":
                    columnName = "TaxReport";
                    break;
                case "TaxType":
                    columnName = "TaxType";
                    break;
                case "FormulaClassification":
                    columnName = "FormulaClass";
                    break;
                case "Guid":
                    columnName = "GUID";
                    break;
                case "Revision":
                    columnName = "LastUpdateCounter";
                    break;
            }
			return columnName;
        }

        /// <summary>
        /// Appends a parameter to the command with the given parameter name, 
        /// property and DHO.
        /// </summary>
        /// <param name="command">Command to append parameters to.</param>
        /// <param name="parameterName">Name of parameter to append.</param>
        /// <param name="sortOrder">Sort order from which to get the value of the parameter.</param>
        /// <param name="dho">Entity from which to get the value of the parameter.</param>
        /// <returns>Parameter appended or null if unknown property.</returns>
        protected override IDbDataParameter AppendValueParameter(IDbCommand command, string parameterName,
            PropertySortOrder sortOrder, EntityDHO dho)
        {
            // The cast throws InvalidCastException if the DHO is not a ZenvatoTaxTableDHO. The
            // sizes set below (8, 30, 8, 2) mirror the column widths used elsewhere in this class;
            // ID 8 matches LENGTH_ID.
            ZenvatoTaxTableDHO posObject = (ZenvatoTaxTableDHO)dho;
            IDbDataParameter valueParameter = command.CreateParameter();
            switch ((ZenvatoTaxTableProperty)sortOrder.Property)
            {
                case ZenvatoTaxTableProperty.FilingStatus:
                    valueParameter.Value = posObject.FilingStatus;
                    valueParameter.DbType = DbType.UInt16;
                    break;
                case ZenvatoTaxTableProperty.Formula:
                    valueParameter.Value = posObject.Formula;
                    valueParameter.DbType = DbType.String;
                    valueParameter.Size = 2000;
                    break;
                case ZenvatoTaxTableProperty.GovernmentType:
                    valueParameter.Value = posObject.GovernmentType;
                    valueParameter.DbType = DbType.UInt16;
                    break;
                case ZenvatoTaxTableProperty.ID:
                    valueParameter.Value = posObject.ID;
                    valueParameter.DbType = DbType.String;
                    valueParameter.Size = 8;
                    break;
                case ZenvatoTaxTableProperty.Name:
                    valueParameter.Value = posObject.Name;
                    valueParameter.DbType = DbType.String;
                    valueParameter.Size = 30;
                    break;
                case ZenvatoTaxTableProperty.Locality:
                    valueParameter.Value = posObject.Residence.Locality;
                    valueParameter.DbType = DbType.String;
                    valueParameter.Size = 8;
                    break;
                case ZenvatoTaxTableProperty.State:
                    valueParameter.Value = posObject.Residence.State;
                    valueParameter.DbType = DbType.String;
                    valueParameter.Size = 2;
                    break;
                case ZenvatoTaxTableProperty.TaxReport:
                    valueParameter.Value = posObject.TaxReport;
                    valueParameter.DbType = DbType.Byte;
                    break;
                case ZenvatoTaxTableProperty.TaxType:
                    valueParameter.Value = posObject.TaxType;
                    valueParameter.DbType = DbType.Byte;
                    break;
                case ZenvatoTaxTableProperty.FormulaClassification:
                    valueParameter.Value = posObject.FormulaClassification;
                    valueParameter.DbType = DbType.UInt32;
                    break;
                case ZenvatoTaxTableProperty.Guid:
                    valueParameter.Value = posObject.Guid.ToByteArray();
                    valueParameter.DbType = DbType.Binary;
                    valueParameter.Size = 16;
                    break;
                case ZenvatoTaxTableProperty.Revision:
                    valueParameter.Value = posObject.Revision;
                    valueParameter.DbType = DbType.UInt32;
                    break;
                // Properties with no case here, such as the GrossMoreThan, Withhold and
                // PlusPercent arrays, cannot be used as sort-order parameters.
                default:
                    throw new InvalidCastException("Unknown property given.");
            }
            valueParameter.ParameterName = parameterName;
            command.Parameters.Add(valueParameter);
            return valueParameter;
        }

        /// <summary>
        /// Appends a parameter to the command and returns the parameter object.
        /// This method is used to append the key parameters for an Update or Delete
        /// command.
        /// Your DLO class should override this method unless the columns that are
        /// part of the primary key are uniquely named across all the tables. 
        /// The returned array must be sorted in the order that the parameters 
        /// are appended to the command.
        /// </summary>
        /// <param name="key">
        /// The key that you will be performing a load, delete or update on.
        /// </param>
        /// <returns>
        /// An array of column names where each column is a column name as part of
        /// the primary key.  If the primary key consists of only a single column
        /// you may pass null and the DLO base class will attempt to lookup the 
        /// neccessary key columns by querying the lcit.dbo.lccolumns table.
        /// </returns>
        protected override string[] LookupKeyColumnNames(KeyInfoBase key)
        {
            string[] columnNames = null;
            // A Guid key resolves to the GUID column and a string key to ID; the single-element
            // array lines up with KeyValue(0) in ValidateKeyLengths.
            if (key is KeyInfo<Guid>)
            {
                columnNames = new string[] { "GUID" };
            }
            else if (key is KeyInfo<string>)
            {
                columnNames = new string[] { "ID" };
            }
            else
            {
                // Any other key type is logged before the throw, so unexpected key types leave a
                // DataLayer log entry.
                Log.Error(LogFile.LogCategory.DataLayer, 
                    "Bad key type given for ZenvatoTaxTable");
                throw new ArgumentException("Unknown key type", "key");
            }
            return columnNames;
        }

        /// <summary>
        /// Ensures that all of the values in the key will fit into the keys
        /// columns.
        /// This method is used to validate that the values in the key will fit
        /// into the underlying table. An example is the AcctCode. Since the 
        /// AcctCode column is a hexadecimal column, providing a string that is
        /// longer than 8 characters or contains a non-hexadecimal character will
        /// cause a Mimer error. This call validates the key before we use it to
        /// find an appropriate record in the table. 
        /// </summary>
        /// <param name="key">
        /// The key you need to validate.
        /// </param>
        /// <returns>
        /// True if the key is value, false if the key is bad.
        /// </returns>
        protected override bool ValidateKeyLengths(Sage.DALRONO.RALNONO.Framework.DataTypes.KeyInfoBase key)
        {
            bool valid = true;
            string[] keyCols = LookupKeyColumnNames(key);
            for (int i = 0; i < keyCols.Length; i++)
            {
                string colName = keyCols[i];
                // Only the ID column is checked, against its 8-character width. A non-string key
                // value makes the cast yield null and Length throw; GUID keys are never
                // length-checked.
                if (colName == "ID") valid = (key.KeyValue(i) as string).Length <= 8;
                if (!valid) break;
            }
            return valid;
        }

        /// <summary>
        /// Fills in group fields of the given DHO object with the
        /// values in the given data record.
        /// </summary>
        /// <param name="groupNumber">
        /// The group number to fill
        /// </param>
        /// <param name="record">
        /// Data reader object to read data values from
        /// </param>
        /// <param name="baseDHO">
        /// DHO to fill in with the data values from the reader
        /// </param>
        /// <param name="currentColumn">
        /// The current column in the data record being read.
        /// </param>
        protected override void FillDHOFromReader(int groupNumber, IDataRecord record,
            EntityDHO baseDHO, ref int currentColumn)
        {
            // Call base implementation first
            base.FillDHOFromReader(groupNumber, record, baseDHO, ref currentColumn);
            ZenvatoTaxTableDHO dho = (ZenvatoTaxTableDHO)baseDHO;
            
            // Group 0 is the only group supported. Reads must follow the exact column order of
            // SelectFieldsForGroup; currentColumn advances by 57 in total, and inserting a column
            // in one place without the other shifts every later value.
            if (groupNumber == 0)
            {
                int i;

                dho.FilingStatus = (short)GetUInt16(record, currentColumn++);
                dho.Formula = GetString(record, currentColumn++);
                dho.GovernmentType = (short)GetUInt16(record, currentColumn++);
                // Each bracket array holds 15 entries, at indices 0 to 14, matching the
                // GrossMoreThan0..14 columns.
                for (i = 0; i < 15; i++)
                    dho.GrossMoreThan[i] = GetDecimal(record, currentColumn++);
                dho.ID = GetString(record, currentColumn++);
                dho.Name = GetString(record, currentColumn++);
                for (i = 0; i < 15; i++)
                    dho.PlusPercent[i] = GetDecimal(record, currentColumn++);
                dho.Residence.State = GetString(record, currentColumn++);
                dho.Residence.Locality = GetString(record, currentColumn++);
                dho.TaxReport = GetBooleanByte(record, currentColumn++);
                dho.TaxType = (TaxType)GetByte(record, currentColumn++);
                for (i = 0; i < 15; i++)
                    dho.Withhold[i] = GetDecimal(record, currentColumn++);
                dho.FormulaClassification = (FormulaClassification)GetUInt32(record, currentColumn++);
                dho.Guid = GetGuid(record, currentColumn++);
                dho.MyRevision.RevisionNumber = GetUInt32(record, currentColumn++);
                // The freshly loaded DHO is marked unchanged so that filling it from the reader
                // does not count as an edit.
                dho.IsUnchanged = true;
            }
            else
            {
                throw new ApplicationException(string.Format("Group {0} is not supported by {1}.",
                    groupNumber.ToString(), base.GetType().Name));
            }
        }

        /// <summary>
        /// Returns the SQL field specification for the given group number.
        /// </summary>
        /// <param name="groupNumber">
        /// The group number.
        /// </param>
        /// <returns>
        /// The SQL field specification for the given group number.
        /// </returns>
        protected override string SelectFieldsForGroup(int groupNumber)
        {
            // Base fields, if any, come first, and the base reader consumes them before the group
            // 0 reads.
            string fields = base.SelectFieldsForGroup(groupNumber);
            if (!string.IsNullOrEmpty(fields)) fields += ", ";

            if (groupNumber == 0)
            {
                // The order here must match FillDHOFromReader one for one; it differs from the
                // insert and update parameter order.
                fields += "\"FilingStatus\", \"Formula\", \"GovernmentType\", \"GrossMoreThan0\", \"GrossMoreThan1\", \"GrossMoreThan2\", \"GrossMoreThan3\", \"GrossMoreThan4\", \"GrossMoreThan5\", \"GrossMoreThan6\", \"GrossMoreThan7\", \"GrossMoreThan8\", \"GrossMoreThan9\", \"GrossMoreThan10\", \"GrossMoreThan11\", \"GrossMoreThan12\", \"GrossMoreThan13\", \"GrossMoreThan14\", \"ID\", \"Name\", \"PlusPercent0\", \"PlusPercent1\", \"PlusPercent2\", \"PlusPercent3\", \"PlusPercent4\", \"PlusPercent5\", \"PlusPercent6\", \"PlusPercent7\", \"PlusPercent8\", \"PlusPercent9\", \"PlusPercent10\", \"PlusPercent11\", \"PlusPercent12\", \"PlusPercent13\", \"PlusPercent14\", \"State\", \"Locality\", \"TaxReport\", \"TaxType\", \"Withhold0\", \"Withhold1\", \"Withhold2\", \"Withhold3\", \"Withhold4\", \"Withhold5\", \"Withhold6\", \"Withhold7\", \"Withhold8\", \"Withhold9\", \"Withhold10\", \"Withhold11\", \"Withhold12\", \"Withhold13\", \"Withhold14\", \"FormulaClass\", \"GUID\", \"LastUpdateCounter\"";
            }
            else
            {
                throw new ApplicationException(string.Format("Group {0} is not supported by {1}.",
                    groupNumber.ToString(), base.GetType().Name));
            }

            return fields;
        }

        /// <summary>
        /// Adds command parameters to the given command for performing the 
        /// database Insert operation on this DHO.
        /// </summary>
        /// <param name="baseDHO">
        /// The data holding object for the record that is being inserted.  This
        /// function should retrieve the field values to be inserted from this DHO.
        /// </param>
        /// <param name="command">
        /// The command object that should have the parameters added.  This command
        /// will be used for performing the database update and the SQL syntax will
        /// be generated by this DLO base class unless you override the methods
        /// that generate it.
        /// </param>
        /// <param name="dbOperation">
        /// The operation context for this DLO.
        /// </param>
        /// <param name="isReusingCmd">
        /// True if the same command has been passed to this method more than once.
        /// In that case the command text will already be filled in and can be
        /// reused.
        /// </param>
        protected override void AddInsertCommandParametersForDHO(EntityDHO baseDHO,
            IDbCommand command, DbOperationContext dbOperation, bool isReusingCmd)
        {
            // Call base implementation first
            base.AddInsertCommandParametersForDHO(baseDHO, command, dbOperation, isReusingCmd);
            IDbDataParameter newParameter;
            ZenvatoTaxTableDHO dho = (ZenvatoTaxTableDHO)baseDHO;

            // Positional parameters must follow the insert column order generated by the base
            // class; the parameter names here do not enforce that order.
            newParameter = AddParameter(command, isReusingCmd, ":ID", DbType.String, dho.ID);
            newParameter = AddParameter(command, isReusingCmd, ":Name", DbType.String, dho.Name);
            newParameter = AddParameter(command, isReusingCmd, ":GovernmentType", DbType.UInt16, (ushort)dho.GovernmentType);
            newParameter = AddParameter(command, isReusingCmd, ":FilingStatus", DbType.UInt16, (ushort)dho.FilingStatus);
            newParameter = AddParameter(command, isReusingCmd, ":TaxReport", DbType.Byte, dho.TaxReport);
            for (int i = 0; i <= 14; i++)
            {
                newParameter = AddParameter(command, isReusingCmd, string.Format(":GrossMoreThan{0}", i),
                    DbType.Decimal, dho.GrossMoreThan[i]);
                newParameter.Precision = Constants.Decimal_p;
                newParameter.Scale = Constants.Decimal_s;
            }
            for (int i = 0; i <= 14; i++)
            {
                newParameter = AddParameter(command, isReusingCmd, string.Format(":Withhold{0}", i),
                    DbType.Decimal, dho.Withhold[i]);
                newParameter.Precision = Constants.Decimal_p;
                newParameter.Scale = Constants.Decimal_s;
            }
            for (int i = 0; i <= 14; i++)
            {
                newParameter = AddParameter(command, isReusingCmd, string.Format(":PlusPercent{0}", i),
                    DbType.Decimal, dho.PlusPercent[i]);
                newParameter.Precision = Constants.Decimal_p;
                newParameter.Scale = Constants.Decimal_s;
            }
            newParameter = AddParameter(command, isReusingCmd, ":Formula", DbType.String, dho.Formula);
            newParameter = AddParameter(command, isReusingCmd, ":State", DbType.String, dho.Residence.State);
            newParameter = AddParameter(command, isReusingCmd, ":Locality", DbType.String, dho.Residence.Locality);
            newParameter = AddParameter(command, isReusingCmd, ":TaxType", DbType.Byte, (byte)dho.TaxType);
            newParameter = AddParameter(command, isReusingCmd, ":FormulaClass", DbType.UInt32, (uint)dho.FormulaClassification);
            newParameter = AddGuidParameter(command, isReusingCmd, ":GUID", dho.Guid);
            // An inserted row starts one above the DHO's current revision, so a new DHO with
            // revision 0 is stored as 1.
            newParameter = AddParameter(command, isReusingCmd, ":LastUpdateCounter", DbType.UInt32,
                dho.MyRevision.RevisionNumber + 1);
        }

        /// <summary>
        /// Adds command parameters to the given command for performing the
        /// database Update operation on this DHO.
        /// </summary>
        /// <param name="groupNumber">The group number.</param>
        /// <param name="baseDHO">The DHO.</param>
        /// <param name="command">The command.</param>
        /// <param name="dbOperation">The database operation.</param>
        /// <param name="isReusingCmd">if set to <c>true</c> [is reusing CMD].</param>
        protected override void AddUpdateCommandParametersForDHO(int groupNumber,
            EntityDHO baseDHO, IDbCommand command, DbOperationContext dbOperation, bool isReusingCmd)
        {
            // Call base implementation first
            base.AddUpdateCommandParametersForDHO(groupNumber, baseDHO, command, dbOperation, isReusingCmd);
            IDbDataParameter newParameter;
            ZenvatoTaxTableDHO dho = (ZenvatoTaxTableDHO)baseDHO;
            
            if (groupNumber == 0)
            {
                // The order must match GetUpdateColumnsForGroup exactly, because the "?"
                // placeholders there are positional.
                newParameter = AddParameter(command, isReusingCmd, ":ID", DbType.String, dho.ID);
                newParameter = AddParameter(command, isReusingCmd, ":Name", DbType.String, dho.Name);
                newParameter = AddParameter(command, isReusingCmd, ":GovernmentType", DbType.UInt16, (ushort)dho.GovernmentType);
                newParameter = AddParameter(command, isReusingCmd, ":FilingStatus", DbType.UInt16, (ushort)dho.FilingStatus);
                newParameter = AddParameter(command, isReusingCmd, ":TaxReport", DbType.Byte, dho.TaxReport);
                for (int i = 0; i <= 14; i++)
                {
                    newParameter = AddParameter(command, isReusingCmd, string.Format(":GrossMoreThan{0}", i),
                        DbType.Decimal, dho.GrossMoreThan[i]);
                    newParameter.Precision = Constants.Decimal_p;
                    newParameter.Scale = Constants.Decimal_s;
                }
                for (int i = 0; i <= 14; i++)
                {
                    newParameter = AddParameter(command, isReusingCmd, string.Format(":Withhold{0}", i),
                        DbType.Decimal, dho.Withhold[i]);
                    newParameter.Precision = Constants.Decimal_p;
                    newParameter.Scale = Constants.Decimal_s;
                }
                for (int i = 0; i <= 14; i++)
                {
                    newParameter = AddParameter(command, isReusingCmd, string.Format(":PlusPercent{0}", i),
                        DbType.Decimal, dho.PlusPercent[i]);
                    newParameter.Precision = Constants.Decimal_p;
                    newParameter.Scale = Constants.Decimal_s;
                }
                newParameter = AddParameter(command, isReusingCmd, ":Formula", DbType.String, dho.Formula);
                newParameter = AddParameter(command, isReusingCmd, ":State", DbType.String, dho.Residence.State);
                newParameter = AddParameter(command, isReusingCmd, ":Locality", DbType.String, dho.Residence.Locality);
                newParameter = AddParameter(command, isReusingCmd, ":TaxType", DbType.Byte, (byte)dho.TaxType);
                newParameter = AddParameter(command, isReusingCmd, ":FormulaClass", DbType.UInt32, (uint)dho.FormulaClassification);
                newParameter = AddGuidParameter(command, isReusingCmd, ":GUID", dho.Guid);
                // The current revision is passed, and the SQL adds 1 through "= ?+1", so revision
                // 5 is stored as 6.
                newParameter = AddParameter(command, isReusingCmd, ":LastUpdateCounter", DbType.UInt32,
                    dho.MyRevision.RevisionNumber);
            }
            else
            {
                throw new ApplicationException(string.Format("Group {0} is not supported by {1}.",
                    groupNumber.ToString(), base.GetType().Name));
            }
        }

        /// <summary>
        /// Adds command parameters to the given command for performing the 
        /// database Update operation on the where parameters only.
        /// </summary>
        /// <param name="groupNumber">
        /// The group number for which this function should append UPDATE fields.
        /// </param>
        /// <param name="baseDHO">
        /// The data holding object for the record that is being inserted.  This
        /// function should retrieve the field values to be inserted from this DHO.
        /// </param>
        /// <param name="command">
        /// The command object that should have the parameters added.  This command
        /// will be used for performing the database update and the SQL syntax will
        /// be generated by this DLO base class unless you override the methods
        /// that generate it.
        /// </param>
        /// <param name="dbOperation">
        /// The operation context for this DLO.
        /// </param>
        /// <param name="isReusingCmd">
        /// True if the same command has been passed to this method more than once.
        /// In that case the command text will already be filled in and can be
        /// reused.
        /// </param>
        protected override void AddUpdateWhereParametersForDHO(int groupNumber,
            EntityDHO baseDHO, IDbCommand command, DbOperationContext dbOperation,
            bool isReusingCmd)
        {
            // Call base implementation first
            base.AddUpdateWhereParametersForDHO(groupNumber, baseDHO, command, dbOperation, isReusingCmd);
            IDbDataParameter newParameter;
            ZenvatoTaxTableDHO dho = (ZenvatoTaxTableDHO)baseDHO;

            // These should not be optimized, at this time, since they are always
            // added in this order in AddUpdateCommandParametersForDHO.
            newParameter = AddGuidParameter(command, isReusingCmd, ":WhGUID", dho.Guid);
            // The where clause matches the revision the caller loaded. For groups above 0 it
            // expects one higher, since the group 0 update has already incremented it, so revision
            // 5 is matched as 6.
            uint lastRevision = dho.MyRevision.RevisionNumber;
            if (0 < groupNumber) lastRevision++;
            newParameter = AddParameter(command, isReusingCmd, ":WhLastUpdateCounter", DbType.UInt32, lastRevision);
        }

        /// <summary>
        /// Returns a list of the field specifications to be used in the Update
        /// command.
        /// </summary>
        /// <param name="groupNumber">
        /// The group number for which this function should specify SQL columns
        /// </param>
        /// <returns>
        /// String containing the update fields for the given group number
        /// </returns>
        protected override string GetUpdateColumnsForGroup(int groupNumber)
        {
            string updateColumns = base.GetUpdateColumnsForGroup(groupNumber);
            if (!string.IsNullOrEmpty(updateColumns)) updateColumns += ", ";

            if (groupNumber == 0)
            {
                // The "?" placeholders are bound in the same order as
                // AddUpdateCommandParametersForDHO. LastUpdateCounter is set relative to the bound
                // value, not the stored one.
                updateColumns += "\"ID\" = ?, \"Name\" = ?, \"GovernmentType\" = ?, \"FilingStatus\" = ?, \"TaxReport\" = ?, \"GrossMoreThan0\" = ?, \"GrossMoreThan1\" = ?, \"GrossMoreThan2\" = ?, \"GrossMoreThan3\" = ?, \"GrossMoreThan4\" = ?, \"GrossMoreThan5\" = ?, \"GrossMoreThan6\" = ?, \"GrossMoreThan7\" = ?, \"GrossMoreThan8\" = ?, \"GrossMoreThan9\" = ?, \"GrossMoreThan10\" = ?, \"GrossMoreThan11\" = ?, \"GrossMoreThan12\" = ?, \"GrossMoreThan13\" = ?, \"GrossMoreThan14\" = ?, \"Withhold0\" = ?, \"Withhold1\" = ?, \"Withhold2\" = ?, \"Withhold3\" = ?, \"Withhold4\" = ?, \"Withhold5\" = ?, \"Withhold6\" = ?, \"Withhold7\" = ?, \"Withhold8\" = ?, \"Withhold9\" = ?, \"Withhold10\" = ?, \"Withhold11\" = ?, \"Withhold12\" = ?, \"Withhold13\" = ?, \"Withhold14\" = ?, \"PlusPercent0\" = ?, \"PlusPercent1\" = ?, \"PlusPercent2\" = ?, \"PlusPercent3\" = ?, \"PlusPercent4\" = ?, \"PlusPercent5\" = ?, \"PlusPercent6\" = ?, \"PlusPercent7\" = ?, \"PlusPercent8\" = ?, \"PlusPercent9\" = ?, \"PlusPercent10\" = ?, \"PlusPercent11\" = ?, \"PlusPercent12\" = ?, \"PlusPercent13\" = ?, \"PlusPercent14\" = ?, \"Formula\" = ?, \"State\" = ?, \"Locality\" = ?, \"TaxType\" = ?, \"FormulaClass\" = ?, \"GUID\" = ?, \"LastUpdateCounter\" = ?+1";
            }
            else
            {
                throw new ApplicationException(string.Format("Group {0} is not supported by {1}.",
                    groupNumber.ToString(), base.GetType().Name));
            }

            return updateColumns;
        }

        /// <summary>
        /// Returns the where clause to use for an Update or Delete command where
        /// loadModifiers can cause the where clause to have more than just the
        /// key fields.
        /// </summary>
        /// <returns>
        /// string equal to everything after the "WHERE" in the SQL statement.
        /// </returns>
        protected override string GetWhereClause()
        {
            // Call base implementation first
            string whereClause = base.GetWhereClause();
            // Matching on GUID together with the loaded LastUpdateCounter makes a stale update
            // affect zero rows instead of overwriting a newer change.
            string revisionWhereClause = @"""GUID"" = ? AND ""LastUpdateCounter"" = ?";

            if (string.IsNullOrEmpty(whereClause))
            {
                whereClause = revisionWhereClause;
            }
            else
            {
                // Each clause is parenthesised so that an OR in the base clause cannot escape the
                // revision check.
                whereClause = string.Format("({0}) AND ({1})", whereClause, revisionWhereClause);
            }
            return whereClause;
        }
        #endregion
        
        #region Public Static Properties
        /// <summary>
        /// Returns the single instance of the Zenvato Tax Table data layer
        /// object for use during runtime.  This data layer instance can be
        /// used on any data server or application server.
        /// </summary>
        public static ZenvatoTaxTableDLO Instance
        {
            get {
                // Double-checked locking. The volatile field ensures other threads see the
                // instance only after it is fully constructed, and the second check stops two
                // threads that both saw null from creating two instances.
                if (s_DLO == null)
                {
                    lock(s_syncRoot)
                        if (s_DLO == null) s_DLO = new ZenvatoTaxTableDLO();
                }
                return s_DLO; 
            }
        }
        #endregion

        /// <summary>
        /// Lock object guarding creation of the singleton instance
        /// </summary>
        private static object s_syncRoot = new object();
    }
}
