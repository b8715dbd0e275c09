using System;
using System.Collections.Generic;
using System.Data;
using System.Text;
using Sage.Zenvato.DataTypes;
using Sage.DALRONO.RALNONO.Framework.Common;
using Sage.DALRONO.RALNONO.Framework.DataAccess;
using Sage.DALRONO.RALNONO.Framework.DataTypes;
using Sage.Zenvato.DataTypes.PropertyEnums;

namespace Sage.Zenvato.DataAccess
{
    /// <summary>
    /// Data-access object for the DefaultPayrollField table. It maps properties to columns, builds
    /// insert, update and sort parameters, fills entities from rows, and cascades deletes from
    /// PRDefaults parents. Only one instance exists, reached through Instance.
    /// </summary>
    public class DefaultPayrollFieldDLO : ZenvatoDLO
    {
        /// <summary>The singleton instance for this object</summary>
        private static volatile DefaultPayrollFieldDLO s_DLO;

        /// <summary>Lock object for thread synchronization</summary>
        private static object s_syncRoot = new Object();


        ///<summary>
        /// <b>Private.</b> Use <see cref="Instance">Instance</see> static property instead.</summary>
        protected DefaultPayrollFieldDLO() { }

        /// <summary>Gets the name of the database table where the entities are stored.</summary>
        public override string TableName { get { return "DefaultPayrollField"; } }

        /// <summary>
        /// Gets a comma-separated list of column names for this entity type that comprise the primary key.
        /// </summary>
        public override string PrimaryKeyColumnNames { get { return "DefPayrollFieldGUID"; } }

        /// <summary>
        /// Gets a comma-separated list of column names for this entity type that comprise the revision number.
        /// </summary>
        public override string RevisionColumnNames { get { return "LastUpdateCounter"; } }

        /// <summary>
        /// Gets a comma-separated list of column names for this entity type to use for the default sort order.
        /// Set to null if there is no default order.
        /// </summary>
        protected override string DefaultOrderByColumns { get { return "FieldNumber"; } }

        /// <summary>Creates a strongly-typed DHO instance for this DLO's entity.</summary>
        public override EntityDHO CreateDHO()
        {
            return new DefaultPayrollFieldDHO();
        }

        /// <summary>
        /// Gets the name of the DHO property corresponding to a column with the given name.
        /// </summary>
        /// <param name="value">The enumerated value for the property (type is dependent upon entity type).</param>
        /// <returns>The name of the database table column that the given entity property maps to.</returns>
        public override string ColumnNameFromEnum(Enum value)
        {
            // Properties with no case fall through and return null rather than throwing.
            string result = null;
            switch ((DefaultPayrollFieldProperty)value)
            {
            case DefaultPayrollFieldProperty.Module:
                result = "Module";
                break;
            case DefaultPayrollFieldProperty.FieldNumber:
                result = "FieldNumber";
                break;
            case DefaultPayrollFieldProperty.Guid:
                result = "DefPayrollFieldGUID";
                break;
            case DefaultPayrollFieldProperty.Revision:
                result = "LastUpdateCounter";
                break;
            case DefaultPayrollFieldProperty.Description:
                result = "Description";
                break;
            case DefaultPayrollFieldProperty.Memo:
                result = "Memo";
                break;
            case DefaultPayrollFieldProperty.AccountRecordNumber:
                result = "AccountRecordNumber";
                break;
            case DefaultPayrollFieldProperty.Calculateable:
                result = "Calculateable";
                break;
            case DefaultPayrollFieldProperty.CalculationName:
                result = "CalculationName";
                break;
            case DefaultPayrollFieldProperty.DefaultAmount:
                result = "DefaultAmount";
                break;
            case DefaultPayrollFieldProperty.Employer:
                result = "Employer";
                break;
            case DefaultPayrollFieldProperty.RunningBalance:
                result = "RunningBalance";
                break;
            case DefaultPayrollFieldProperty.ContraAccountRecordNumber:
                // The column name differs from the property name. SelectFieldsForGroup, the insert
                // and update parameters and the update columns all use ContraAccountRecNum.
                result = "ContraAccountRecNum";
                break;
            case DefaultPayrollFieldProperty.Category:
                result = "Category";
                break;
            case DefaultPayrollFieldProperty.Subcategory:
                result = "Subcategory";
                break;
            case DefaultPayrollFieldProperty.Sequence:
                result = "Sequence";
                break;
            case DefaultPayrollFieldProperty.Status:
                result = "Status";
                break;
            case DefaultPayrollFieldProperty.RelatedField:
                result = "RelatedField";
                break;
            }
            return result;
        }

        /// <summary>
        /// Gets the name of the database column corresponding to a property with the given name.
        /// </summary>
        /// <param name="propertyName">Name of the DHO property</param>
        /// <returns>The name of the database table column that the given entity property maps to.</returns>
        public override string ColumnNameFromProperty(string propertyName)
        {
            // Names that are not listed return null. Matching is exact and case-sensitive, and
            // "ContraAccountRecordNumber" maps to the shorter column name ContraAccountRecNum.
            string result = null;
            switch (propertyName)
            {
            case "Module":
                result = "Module";
                break;
            case "FieldNumber":
                result = "FieldNumber";
                break;
            case "Guid":
                result = "DefPayrollFieldGUID";
                break;
            case "Revision":
                result = "LastUpdateCounter";
                break;
            case "Description":
                result = "Description";
                break;
            case "Memo":
                result = "Memo";
                break;
            case "AccountRecordNumber":
                result = "AccountRecordNumber";
                break;
            case "Calculateable":
                result = "Calculateable";
                break;
            case "CalculationName":
                result = "CalculationName";
                break;
            case "DefaultAmount":
                result = "DefaultAmount";
                break;
            case "Employer":
                result = "Employer";
                break;
            case "RunningBalance":
                result = "RunningBalance";
                break;
            case "ContraAccountRecordNumber":
                result = "ContraAccountRecNum";
                break;
            case "Category":
                result = "Category";
                break;
            case "Subcategory":
                result = "Subcategory";
                break;
            case "Sequence":
                result = "Sequence";
                break;
            case "Status":
                result = "Status";
                break;
            case "RelatedField":
                result = "RelatedField";
                break;
            }
            return result;
        }

        /// <summary>
        /// Method that is overridden by subclasses to append properties from the current sort order to the statement.
        /// Use a DbCommand.CreateParameter and DbCommand.Parameters.Add method to add each parameter value.
        /// </summary>
        /// <param name="command">The IDbCommand object to which the parameter is to be appended. Use this instead of newing an IDbDataParameter instance.</param>
        /// <param name="parameterName">The name of the parameter to add to the command.</param>
        /// <param name="sortOrder">The descriptor for the property to be sorted on, plus the direction to sort.</param>
        /// <param name="dho">The dho specifying the search criteria.</param>
        /// <returns>An IDbDataParameter instance created from the specified IDbCommand object.</returns>
        protected override IDbDataParameter AppendValueParameter(IDbCommand command, string parameterName,
            PropertySortOrder sortOrder, EntityDHO dho)
        {
            DefaultPayrollFieldDHO myDHO = (DefaultPayrollFieldDHO)dho;

            IDbDataParameter parm = command.CreateParameter();
            // Only the property named by the sort order is bound. Its value comes from the DHO
            // that holds the search criteria.
            switch ((DefaultPayrollFieldProperty)sortOrder.Property)
            {
            case DefaultPayrollFieldProperty.Module:
                parm.Value = myDHO.Module;
                parm.DbType = System.Data.DbType.UInt16;
                break;
            case DefaultPayrollFieldProperty.FieldNumber:
                parm.Value = myDHO.FieldNumber;
                parm.DbType = System.Data.DbType.Int32;
                break;
            case DefaultPayrollFieldProperty.Guid:
                parm.Value = myDHO.Guid.ToByteArray();
                parm.DbType = System.Data.DbType.Binary;
                parm.Size = 16;
                break;
            case DefaultPayrollFieldProperty.Revision:
                parm.Value = myDHO.Revision;
                parm.DbType = System.Data.DbType.Int32;
                break;
            case DefaultPayrollFieldProperty.Description:
                parm.Value = myDHO.Description;
                parm.DbType = System.Data.DbType.String;
                parm.Size = 11;
                break;
            case DefaultPayrollFieldProperty.Memo:
                parm.Value = myDHO.Memo;
                parm.DbType = DbType.Byte;
                break;
            case DefaultPayrollFieldProperty.AccountRecordNumber:
                parm.Value = myDHO.AccountRecordNumber;
                parm.DbType = System.Data.DbType.Int32;
                break;
            case DefaultPayrollFieldProperty.Calculateable:
                parm.Value = myDHO.Calculateable;
                parm.DbType = DbType.Byte;
                break;
            case DefaultPayrollFieldProperty.CalculationName:
                parm.Value = myDHO.CalculationName;
                parm.DbType = System.Data.DbType.String;
                parm.Size = 30;
                break;
            case DefaultPayrollFieldProperty.DefaultAmount:
                parm.Value = myDHO.DefaultAmount;
                parm.DbType = System.Data.DbType.Decimal;
                // The decimal parameter is given precision 39 and scale 19. The insert and update
                // parameters use the same settings for DefaultAmount.
                parm.Precision = 39;
                parm.Scale = 19;
                break;
            // skipping FieldsForGross - it's a struct
            case DefaultPayrollFieldProperty.Employer:
                parm.Value = myDHO.Employer;
                parm.DbType = DbType.Byte;
                break;
            case DefaultPayrollFieldProperty.RunningBalance:
                parm.Value = myDHO.RunningBalance;
                parm.DbType = DbType.Byte;
                break;
            case DefaultPayrollFieldProperty.ContraAccountRecordNumber:
                parm.Value = myDHO.ContraAccountRecordNumber;
                parm.DbType = System.Data.DbType.Int32;
                break;
            case DefaultPayrollFieldProperty.Category:
                parm.Value = myDHO.Category;
                parm.DbType = System.Data.DbType.Int32;
                break;
            case DefaultPayrollFieldProperty.Subcategory:
                parm.Value = myDHO.Subcategory;
                parm.DbType = System.Data.DbType.Int32;
                break;
            case DefaultPayrollFieldProperty.Sequence:
                parm.Value = myDHO.Sequence;
                parm.DbType = System.Data.DbType.Int32;
                break;
            case DefaultPayrollFieldProperty.Status:
                parm.Value = myDHO.Status;
                parm.DbType = System.Data.DbType.Int32;
                break;
            case DefaultPayrollFieldProperty.RelatedField:
                parm.Value = myDHO.RelatedField;
                parm.DbType = System.Data.DbType.Int32;
                break;

            default:
                // Any property without a case, including FieldsForGross, throws here before a
                // parameter is added to the command.
                throw new InvalidCastException("Unknown property given.");
            }
            // The name is set and the parameter added only after the switch succeeds, so a failing
            // property leaves the command unchanged.
            parm.ParameterName = parameterName;
            command.Parameters.Add(parm);
            return parm;
        }

        /// <summary>
        /// Gets the column names for the key to be used in a WHERE clause to lookup the DHO by its key.
        /// </summary>
        /// <param name="key">The the ordered key-values to lookup.</param>
        /// <returns>Set of database table column names to be compared against the given key values.</returns>
        protected override string[] LookupKeyColumnNames(KeyInfoBase key)
        {
            string[] result = null;
            {
                // Lookups are by GUID only. Any other key type is logged and rejected.
                if (key is KeyInfo<Guid>)
                {

                    result = new string[] { "DefPayrollFieldGUID" };
                }
                else
                {
                    Log.Error(LogFile.LogCategory.Persistence, "Bad key type given for DefaultPayrollField");
                    throw new ArgumentException("Unknown key type", "key");
                }
            }

            return result;
        }


        /// <summary>Fills the entity with property values from the current row in the data reader.</summary>
        /// <param name="groupNumber">Group number of the data to be filled.</param>
        /// <param name="record">The database record (row) to take the values from.</param>
        /// <param name="baseDHO">The entity to be filled from the reader record.</param>
        /// <param name="currentColumn">Column number being read from within database record (row).</param>
        /// <remarks>Throws ApplicationException if there is a problem calling the DHO's property setter method.</remarks>
        protected override void FillDHOFromReader(int groupNumber, IDataRecord record, EntityDHO baseDHO, ref int currentColumn)
        {
            // The base fills its own columns first and advances currentColumn. The reads below
            // start at the first column of this class's group 0 list.
            base.FillDHOFromReader(groupNumber, record, baseDHO, ref currentColumn);
            DefaultPayrollFieldDHO myDHO = (DefaultPayrollFieldDHO)baseDHO;
            // Only group 0 exists for this entity. Any other group number throws, here and in the
            // select, update and update-column methods.
            if (groupNumber == 0)
            {
                myDHO.Module = GetUInt16(record, currentColumn++);
                myDHO.FieldNumber = GetInt32(record, currentColumn++);
                myDHO.Guid = GetGuid(record, currentColumn++);
                // The counter is stored as a signed 32-bit column and reinterpreted as uint for
                // the revision.
                myDHO.MyRevision.RevisionNumber = (uint)GetInt32(record, currentColumn++);
                myDHO.Description = GetString(record, currentColumn++);
                myDHO.Memo = GetBooleanByte(record, currentColumn++);
                myDHO.AccountRecordNumber = GetInt32(record, currentColumn++);
                myDHO.Calculateable = GetBooleanByte(record, currentColumn++);
                myDHO.CalculationName = GetString(record, currentColumn++);
                myDHO.DefaultAmount = GetDecimal(record, currentColumn++);
                // FieldsForGross is read as a 40-byte binary block into the Bits of the struct. It
                // has no sort case in AppendValueParameter.
                myDHO.FieldsForGross.Bits = GetBinaryData(record, currentColumn++, 40);
                myDHO.Employer = GetBooleanByte(record, currentColumn++);
                myDHO.RunningBalance = GetBooleanByte(record, currentColumn++);
                myDHO.ContraAccountRecordNumber = GetInt32(record, currentColumn++);
                myDHO.Category = GetInt32(record, currentColumn++);
                myDHO.Subcategory = GetInt32(record, currentColumn++);
                myDHO.Sequence = GetInt32(record, currentColumn++);
                myDHO.Status = (PRStatusTracking)GetInt32(record, currentColumn++);
                myDHO.RelatedField = GetInt32(record, currentColumn++);

                // Marks the freshly loaded entity as matching the database, so the setters above
                // do not leave it flagged as changed.
                myDHO.IsUnchanged = true;
            }
            else
            {
                throw new ApplicationException(string.Format("Group {0} is not supported by {1}.",
                    groupNumber.ToString(), GetType().Name));
            }
        } // FillDHOFromReader(int, IDataRecord, EntityDHO, ref int)..


        /// <summary>
        /// Gets a comma-separated list of column names for this entity type for the given group number.
        /// </summary>
        /// <param name="groupNumber">Number specifying a subset of the property values (ie. the table column values) to fill.</param>
        /// <returns>List of database table column names that correspond to the given group number's property values.</returns>
        protected override string SelectFieldsForGroup(int groupNumber)
        {
            // Columns from the base class come first, so this list is appended after a comma only
            // when the base produced any. currentColumn arrives at FillDHOFromReader already past
            // those columns.
            string result = base.SelectFieldsForGroup(groupNumber);
            if (result != null && result.Length != 0)
                result += ", ";
            // The order of this list must match, one for one, the reads in FillDHOFromReader,
            // which advance currentColumn positionally. Inserting, removing or reordering a column
            // here without the same change there shifts every later value into the wrong property.
            if (groupNumber == 0)
                result += @"""Module"", ""FieldNumber"", ""DefPayrollFieldGUID"", ""LastUpdateCounter"", ""Description"", ""Memo"", ""AccountRecordNumber"", ""Calculateable"", ""CalculationName"", ""DefaultAmount"", ""FieldsForGross"", ""Employer"", ""RunningBalance"", ""ContraAccountRecNum"", ""Category"", ""Subcategory"", ""Sequence"", ""Status"", ""RelatedField""";
            else
                throw new ApplicationException(string.Format("Group {0} is not supported by {1}.",
                    groupNumber.ToString(), GetType().Name));
            return result;
        } // SelectFieldsForGroup(int)..


        /// <summary>
        /// Updates the command for inserting a new record to add additional parameters for the specific type of DHO.
        /// </summary>
        /// <param name="baseDHO">The DHO to insert into the database.</param>
        /// <param name="command">The IDbCommand that will be executed to insert the record into the database.</param>
        /// <param name="dbOperation">The database currently open and being operated on.</param>
        /// <param name="isReusingCmd">True to reuse an existing parameter in the command if it already exists. Use false to
        /// always create new parameters, or if the command lacks a way to look up a parm by index or name.</param>
        protected override void AddInsertCommandParametersForDHO(EntityDHO baseDHO, IDbCommand command,
            DbOperationContext dbOperation, bool isReusingCmd)
        {
            base.AddInsertCommandParametersForDHO(baseDHO, command, dbOperation, isReusingCmd);
            IDbDataParameter parm;

            DefaultPayrollFieldDHO myDHO = (DefaultPayrollFieldDHO)baseDHO;
            parm = AddParameter(command, isReusingCmd, ":Module", DbType.UInt16, myDHO.Module);
            parm = AddParameter(command, isReusingCmd, ":FieldNumber", DbType.Int32, myDHO.FieldNumber);
            parm = AddGuidParameter(command, isReusingCmd, ":DefPayrollFieldGUID", myDHO.Guid);
            // Insert stores the revision already advanced by one, so a new entity with
            // RevisionNumber 0 is written with LastUpdateCounter 1. The update SET clause advances
            // the counter the same way.
            parm = AddParameter(command, isReusingCmd, ":LastUpdateCounter", DbType.Int32, (Int32)(myDHO.MyRevision.RevisionNumber + 1));
            parm = AddParameter(command, isReusingCmd, ":Description", DbType.String, myDHO.Description);
            parm = AddParameter(command, isReusingCmd, ":Memo", DbType.Byte, myDHO.Memo);
            parm = AddParameter(command, isReusingCmd, ":AccountRecordNumber", DbType.Int32, myDHO.AccountRecordNumber);
            parm = AddParameter(command, isReusingCmd, ":Calculateable", DbType.Byte, myDHO.Calculateable);
            parm = AddParameter(command, isReusingCmd, ":CalculationName", DbType.String, myDHO.CalculationName);
            parm = AddParameter(command, isReusingCmd, ":DefaultAmount", DbType.Decimal, myDHO.DefaultAmount);
            // Precision and scale are set on the parameter returned by AddParameter, so they must
            // directly follow the DefaultAmount call, before parm is reassigned.
            parm.Precision = 39;
            parm.Scale = 19;
            parm = AddBinaryParameter(command, isReusingCmd, ":FieldsForGross", myDHO.FieldsForGross.Bits);
            parm = AddParameter(command, isReusingCmd, ":Employer", DbType.Byte, myDHO.Employer);
            parm = AddParameter(command, isReusingCmd, ":RunningBalance", DbType.Byte, myDHO.RunningBalance);
            parm = AddParameter(command, isReusingCmd, ":ContraAccountRecNum", DbType.Int32, myDHO.ContraAccountRecordNumber);
            parm = AddParameter(command, isReusingCmd, ":Category", DbType.Int32, myDHO.Category);
            parm = AddParameter(command, isReusingCmd, ":Subcategory", DbType.Int32, myDHO.Subcategory);
            parm = AddParameter(command, isReusingCmd, ":Sequence", DbType.Int32, myDHO.Sequence);
            // Status is an enum and is stored as its Int32 value. FillDHOFromReader casts it back
            // to PRStatusTracking.
            parm = AddParameter(command, isReusingCmd, ":Status", DbType.Int32, (Int32)myDHO.Status);
            parm = AddParameter(command, isReusingCmd, ":RelatedField", DbType.Int32, myDHO.RelatedField);
        } // AddInsertCommandParametersForDHO(EntityDHO baseDHO, IDbCommand)..


        /// <summary>
        /// Updates the command for updating an existing record to add additional parameters for the specific type of DHO.
        /// </summary>
        /// <param name="groupNumber">The subset of the DHO whose properties are to be updated.</param>
        /// <param name="baseDHO">The DHO whose properties are to be updated.</param>
        /// <param name="command">The IDbCommand that will be executed to update the record in the database.</param>
        /// <param name="dbOperation">The database currently open and being operated on.</param>
        /// <param name="isReusingCmd">True to reuse an existing parameter in the command if it already exists. Use false to
        /// always create new parameters, or if the command lacks a way to look up a parm by index or name.</param>
        protected override void AddUpdateCommandParametersForDHO(int groupNumber,
            EntityDHO baseDHO, IDbCommand command, DbOperationContext dbOperation, bool isReusingCmd)
        {
            base.AddUpdateCommandParametersForDHO(groupNumber, baseDHO, command, dbOperation, isReusingCmd);
            IDbDataParameter parm;

            DefaultPayrollFieldDHO myDHO = (DefaultPayrollFieldDHO)baseDHO;
            if (groupNumber == 0)
            {
                parm = AddParameter(command, isReusingCmd, ":Module", DbType.UInt16, myDHO.Module);
                parm = AddParameter(command, isReusingCmd, ":FieldNumber", DbType.Int32, myDHO.FieldNumber);
                parm = AddGuidParameter(command, isReusingCmd, ":DefPayrollFieldGUID", myDHO.Guid);
                // Binds the current revision. The SET clause adds one to it in SQL, unlike insert,
                // which adds one here.
                parm = AddParameter(command, isReusingCmd, ":LastUpdateCounter", DbType.Int32, (Int32)myDHO.MyRevision.RevisionNumber);
                parm = AddParameter(command, isReusingCmd, ":Description", DbType.String, myDHO.Description);
                parm = AddParameter(command, isReusingCmd, ":Memo", DbType.Byte, myDHO.Memo);
                parm = AddParameter(command, isReusingCmd, ":AccountRecordNumber", DbType.Int32, myDHO.AccountRecordNumber);
                parm = AddParameter(command, isReusingCmd, ":Calculateable", DbType.Byte, myDHO.Calculateable);
                parm = AddParameter(command, isReusingCmd, ":CalculationName", DbType.String, myDHO.CalculationName);
                parm = AddParameter(command, isReusingCmd, ":DefaultAmount", DbType.Decimal, myDHO.DefaultAmount);
                // Same precision and scale as on insert, so DefaultAmount values round-trip
                // identically.
                parm.Precision = 39;
                parm.Scale = 19;
                parm = AddBinaryParameter(command, isReusingCmd, ":FieldsForGross", myDHO.FieldsForGross.Bits);
                parm = AddParameter(command, isReusingCmd, ":Employer", DbType.Byte, myDHO.Employer);
                parm = AddParameter(command, isReusingCmd, ":RunningBalance", DbType.Byte, myDHO.RunningBalance);
                parm = AddParameter(command, isReusingCmd, ":ContraAccountRecNum", DbType.Int32, myDHO.ContraAccountRecordNumber);
                parm = AddParameter(command, isReusingCmd, ":Category", DbType.Int32, myDHO.Category);
                parm = AddParameter(command, isReusingCmd, ":Subcategory", DbType.Int32, myDHO.Subcategory);
                parm = AddParameter(command, isReusingCmd, ":Sequence", DbType.Int32, myDHO.Sequence);
                parm = AddParameter(command, isReusingCmd, ":Status", DbType.Int32, (Int32)myDHO.Status);
                parm = AddParameter(command, isReusingCmd, ":RelatedField", DbType.Int32, myDHO.RelatedField);
            }
            else
            {
                throw new ApplicationException(string.Format("Group {0} is not supported by {1}.",
                    groupNumber.ToString(), GetType().Name));
            }
        }


        /// <summary>
        /// Appends additional update PK parameters to the command (that have been overriden to add additional fields).
        /// </summary>
        /// <param name="groupNumber">The subset of the DHO whose properties are to be updated.</param>
        /// <param name="baseDHO">The DHO whose properties are to be updated.</param>
        /// <param name="command">The IDbCommand that will be executed to update the record in the database.</param>
        /// <param name="dbOperation">The database currently open and being operated on.</param>
        /// <param name="isReusingCmd">True to reuse an existing parameter in the command if it already exists. Use false to
        /// always create new parameters, or if the command lacks a way to look up a parm by index or name.</param>
        protected override void AddUpdateWhereParametersForDHO(int groupNumber, EntityDHO baseDHO,
            IDbCommand command, DbOperationContext dbOperation, bool isReusingCmd)
        {
            base.AddUpdateWhereParametersForDHO(groupNumber, baseDHO, command, dbOperation, isReusingCmd);
            IDbDataParameter parm;

            DefaultPayrollFieldDHO myDHO = (DefaultPayrollFieldDHO)baseDHO;
            // The Wh prefix keeps the key parameter distinct from the :DefPayrollFieldGUID
            // parameter in the SET list.
            parm = AddGuidParameter(command, isReusingCmd, ":WhDefPayrollFieldGUID", myDHO.Guid);

            uint revisionNumber = myDHO.MyRevision.RevisionNumber;
            if (0 < groupNumber)
                revisionNumber++;
            // For group 0 the WHERE parameter carries the unchanged in-memory revision, the value
            // the row must still hold for the update to apply. Only a group above zero binds
            // revision + 1.
            AddParameter(command, isReusingCmd, ":WhLastUpdateCounter", DbType.UInt32, revisionNumber);
        } // AddUpdateWhereParametersForDHO(..)


        /// <summary>
        /// Gets a string that is appended the the UPDATE sql for the given group number.
        /// </summary>
        /// <param name="groupNumber">Number of the group (must be >= 0).</param>
        protected override string GetUpdateColumnsForGroup(int groupNumber)
        {
            string result = base.GetUpdateColumnsForGroup(groupNumber);
            if (result != null && result.Length > 0)
                result += ", ";

            // The counter column is set to the bound revision plus one. With an in-memory revision
            // of 5, the WHERE clause matches rows holding 5 and the row is left holding 6. A
            // caller that saves the same entity again must first raise MyRevision to match, or the
            // next update matches no row.
            if (groupNumber == 0)
                result += @"""Module"" = ?, ""FieldNumber"" = ?, ""DefPayrollFieldGUID"" = ?, ""LastUpdateCounter"" = ?+1, ""Description"" = ?, ""Memo"" = ?, ""AccountRecordNumber"" = ?, ""Calculateable"" = ?, ""CalculationName"" = ?, ""DefaultAmount"" = ?, ""FieldsForGross"" = ?, ""Employer"" = ?, ""RunningBalance"" = ?, ""ContraAccountRecNum"" = ?, ""Category"" = ?, ""Subcategory"" = ?, ""Sequence"" = ?, ""Status"" = ?, ""RelatedField"" = ?";
            else
                throw new ApplicationException(string.Format("Group {0} is not supported by {1}.",
                    groupNumber.ToString(), GetType().Name));

            return result;
        }


        protected override string GetWhereClause()
        {
            string result = base.GetWhereClause();

            // This is the optimistic-concurrency check. If another writer has changed the row, its
            // counter no longer matches and the update affects no row.
            string myWhere = @"""DefPayrollFieldGUID"" = ? AND ""LastUpdateCounter"" = ?";
            // A non-empty base clause is wrapped in parentheses before AND, so an OR inside it
            // cannot absorb this key-and-revision test.
            if (result == null || result.Length == 0)
                result = myWhere;
            else
                result = string.Format("({0}) AND ({1})", result, myWhere);

            return result;
        } // GetWhereClause()


        /// <summary>Sets any field that references the given parent object.</summary>
        /// <param name="parent">The parent object to set a reference to.</param>
        /// <param name="child">The child entity that should get the given parent reference.</param>
        public override void ResolveParentRelationships(EntityDHO parent, EntityDHO child)
        {
            DefaultPayrollFieldDHO childDHO = (DefaultPayrollFieldDHO)child;
            if (parent is PRDefaultsDHO)
            { // Creating child (above me) as part of atomic parent descendents
                PRDefaultsDHO prDefaults = parent as PRDefaultsDHO;
                // The child's Module is taken from the parent's AccountingModule. Module is the
                // column that DeleteForPRDefaultsParents later matches parent keys against.
                childDHO.Module = prDefaults.AccountingModule;
            }
            // default for all other entities - will either ignore or throw exception:
            else
                base.ResolveParentRelationships(parent, child);
        } // ResolveParentRelationships(EntityDHO, EntityDHO)..

        /// <summary>
        /// <b>Internal maintenance method.</b> Deletes all database records for this entity whose parent key 
        /// is in the given list of keys.
        /// </summary>
        /// <param name="parentDLOType">The type of DLO that manages the parents to delete for, or null to
        /// delete for all parent records for the current group only.</param>
        /// <param name="parentKeys">The list of ordered key-values to delete the children of.</param>
        /// <param name="dbOperation">The open database to delete the data from.</param>
        /// <returns>Count of number of database records deleted.</returns>
        public override int DeleteForParents(Type parentDLOType, List<KeyInfoBase> parentKeys,
            DbOperationContext dbOperation)
        {
            int totalRecords = 0;
            // An empty key list returns 0 at once. No query runs and the parent type is not
            // examined.
            if (0 != parentKeys.Count)
            {
                // Only PRDefaultsDLO or a subclass of it is accepted as the parent manager. Any
                // other type throws rather than leaving child rows unhandled.
                if ((parentDLOType == typeof(PRDefaultsDLO)) || parentDLOType.IsSubclassOf(typeof(PRDefaultsDLO)))
                    totalRecords = DeleteForPRDefaultsParents(parentKeys, dbOperation);
                else
                    throw new InvalidOperationException("Trying to delete defaultPayrollFields for unknown parent type.");
            }
            return totalRecords;
        } // DeleteForParents(Type, List<KeyInfoBase>, DbOperationContext)..

        /// <summary>Deletes all databases records that are child of the given list of parent keys.</summary>
        /// <param name="parentKeys">The set of primary keys for the parents to delete this object by.</param>
        /// <param name="dbOperation">The per-session database operation context to use for database access.</param>
        /// <returns>Count of number of records deleted in database.</returns>
        protected int DeleteForPRDefaultsParents(List<KeyInfoBase> parentKeys, DbOperationContext dbOperation)
        {
            Log.Debug(LogFile.LogCategory.Persistence, "Deleting defaultPayrollFields for PRDefaults parents");
            List<KeyInfoBase> childKeys = new List<KeyInfoBase>();
            int totalRecords = 0;

            using (IDbCommand command = dbOperation.CreateCommand())
            {
                // Build where-clause from parent keys.
                command.CommandType = System.Data.CommandType.Text;
                StringBuilder where = new StringBuilder();
                for (int j = 0; j < parentKeys.Count; j++)
                {
                    // Parent keys must be KeyInfo<UInt16> holding a Module value. Any other key
                    // type fails this cast with InvalidCastException.
                    KeyInfo<UInt16> parentKey = (KeyInfo<UInt16>)parentKeys[j];
                    if (j != 0)
                        where.Append(" OR (");

                    // Need to append index to parameter name to make it unique in case there are multiple criteria.
                    string parmName = string.Format(":wh{0}", j.ToString());
                    where.AppendFormat(" {0}=?", DbManager.Instance.FormatIdentifier("Module"));
                    // Parameters are always created anew (isReusingCmd false), because every key
                    // needs a fresh parameter in this command.
                    AddParameter(command, false, parmName, DbType.UInt16, parentKey.Key);
                    if (j != 0)
                        where.Append(")");
                }

                // Only primary keys are selected. They identify the child rows whose own
                // descendants must be removed before the rows themselves.
                command.CommandText = string.Format("SELECT {0} FROM {1} WHERE {2}", PrimaryKeyColumnNames,
                    DbManager.Instance.FormatTableName(TableName), where);

                // Execute the reader and fill new DHO objects with the resultant rows.
                using (IDataReader reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        KeyInfoBase key = GetKeyFromReader(reader);
                        childKeys.Add(key);
                    }
                }

                // Call the cascade method for grandchildren, before deleting child records.
                totalRecords = DeleteChildrenOf(childKeys, dbOperation);

                // The same WHERE text and the already bound :wh parameters are reused, so the
                // DELETE hits exactly the rows that were just selected.
                command.CommandText = string.Format("DELETE FROM {0} WHERE {1}",
                    DbManager.Instance.FormatTableName(TableName), where);
                Log.DebugFormat(LogFile.LogCategory.None, "Deleting defaultPayrollFields: {0}",
                    Helpers.DumpCommandAndParameters(command));
                int deleteCount = command.ExecuteNonQuery();
                // A changeset is captured only when rows were actually removed and a recorder is
                // configured.
                if ((deleteCount > 0) && (DbInstances.ChangesetRecorder != null))
                    DbInstances.ChangesetRecorder.CaptureChangeset(command, TableName, dbOperation);

                // The total counts both the grandchild records deleted by the cascade and the rows
                // of this table.
                totalRecords += deleteCount;
            }
            Log.DebugFormat(LogFile.LogCategory.Persistence,
                "Deleted {0} defaultPayrollFields.", totalRecords.ToString());
            return totalRecords;
        } // DeleteForPRDefaultsParents(List<KeyInfoBase>, DbOperationContext)..


        /// <summary>
        /// Gets the singleton instance of the DefaultPayrollFieldDLO class.
        /// This is a lazy-loaded singleton (created when the property is accessed).
        /// </summary>
        public static DefaultPayrollFieldDLO Instance
        {
            // Double-checked locking: the outer check avoids taking the lock once the instance
            // exists, and the inner check stops two threads that both passed the outer check from
            // creating two instances. s_DLO is volatile, so other threads never see a partly
            // constructed instance.
            get
            {
                // use double-check approach to lock only once
                if (s_DLO == null)
                {
                    lock (s_syncRoot)
                    {
                        if (s_DLO == null)
                            s_DLO = new DefaultPayrollFieldDLO();
                    }
                }
                return s_DLO;
            }
        }


    } // DefaultPayrollFieldDLO
} // ..Sage.Zenvato.DataAccess
