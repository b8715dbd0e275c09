using System;
using System.Collections;
using System.Data;
using System.Text;
using Sage.Zenvato.DataTypes;
using Sage.Zenvato.DataTypes.PropertyEnums;
using Sage.DALRONO.RALNONO.Framework.Common;
using Sage.DALRONO.RALNONO.Framework.DataAccess;
using Sage.DALRONO.RALNONO.Framework.DataTypes;

namespace Sage.Zenvato.DataAccess
{
    /// <summary>
    /// This is a dataset descriptor for Mini Inventory Items 
    /// Use standard Instance method to retrieve a singleton for DLO	
    /// </summary>
    public class MiniInventoryItemDLO : MaintenanceDLO
    {
        /// <summary>
        /// Protected constructor (singleton)
        /// </summary>
        protected MiniInventoryItemDLO()
        { }

        #region Setting up polymorphic access to the DB
        /// <summary>
        /// Return the name of the table we are mapping the dho to.
        /// </summary>
        public override string TableName
        {
            // Items are stored in the LineItem table; the column names below must exist there.
            get { return "LineItem"; }
        }

        /// <summary>
        /// Returns the names of the columns that track the revision numbers.
        /// </summary>
        public override string RevisionColumnNames
        {
            get
            {
                // This column is used for optimistic concurrency and is also matched in
                // GetWhereClause.
                return "LastUpdateCounter";
            }
        }

        /// <summary>
        /// Returns the column name of the inactive flag.
        /// </summary>
        protected override string InactiveColumnName
        {
            get { return "ItemIsInactive"; }
        }

        #endregion

        /// <summary>
        /// Overridden to create the new MiniInventoryItemDHO.
        /// </summary>
        /// <returns>
        /// Returns an instance of a MiniInventoryItemDHO object (not saved in the table).
        /// </returns>
        public override EntityDHO CreateDHO()
        {
            return new MiniInventoryItemDHO();
        }

        #region Column name and fill from reader methods

        /// <summary>
        /// Given an enum value in this DLO returns its associated field name in the table.
        /// </summary>
        /// <param name="value">
        /// The enum value.
        /// </param>
        /// <returns>
        /// Returns the associated column name or 
        /// null if value not found.
        /// </returns>
        public override string ColumnNameFromEnum(Enum value)
        {
            // Stays null for any enum value not listed, so callers must handle a null column name.
            string charValue = null;

            // The cast assumes the value is a MiniInventoryItemProperty; the cases must stay in
            // step with ColumnNameFromProperty.
            switch ((MiniInventoryItemProperty)value)
            {
                case MiniInventoryItemProperty.Guid:
                    charValue = "GUID";
                    break;

                case MiniInventoryItemProperty.Class:
                    charValue = "ItemClass";
                    break;

                case MiniInventoryItemProperty.ID:
                    charValue = "ItemID";
                    break;

                case MiniInventoryItemProperty.Inactive:
                    charValue = "ItemIsInactive";
                    break;

                case MiniInventoryItemProperty.RecordNumber:
                    charValue = "ItemRecordNumber";
                    break;

                case MiniInventoryItemProperty.Revision:
                    charValue = "LastUpdateCounter";
                    break;

                case MiniInventoryItemProperty.Description:
                    charValue = "ItemDescription";
                    break;

                default: break;
            }
            return charValue;
        }

        /// <summary>
        /// Returns the name of the cloumn given the property name in the DHO.
        /// </summary>
        /// <param name="propertyName">
        /// The property name.
        /// </param>
        /// <returns>
        /// Returns the associated column name or null if the property is not found.
        /// </returns>
        public override string ColumnNameFromProperty(string propertyName)
        {
            string charValue = null;

            // Property names are compared with exact case; "guid" would not match "Guid" and gives
            // null.
            switch (propertyName)
            {
                case "Guid":
                    charValue = "GUID";
                    break;

                case "Class":
                    charValue = "ItemClass";
                    break;

                case "ID":
                    charValue = "ItemID";
                    break;

                case "Inactive":
                    charValue = "ItemIsInactive";
                    break;

                case "RecordNumber":
                    charValue = "ItemRecordNumber";
                    break;

                case "Revision":
                    charValue = "LastUpdateCounter";
                    break;

                case "Description":
                    charValue = "ItemDescription";
                    break;

                default: break;
            }
            return charValue;
        }

        /// <summary>
        /// Adds the correct values to the given parameter by look at the sort
        /// order's property and using a switch.
        /// </summary>
        /// <param name="command">
        /// The command that will make use of the parameter.
        /// </param>
        /// <param name="parameterName">
        /// The name of the parameter to replace.
        /// </param>
        /// <param name="sortOrder">
        /// The sort order.
        /// </param>
        /// <param name="dho">
        /// The DHO that has the value to use in the parameter.
        /// </param>
        /// <returns>
        /// The parameter with it's new value.
        /// </returns>
        protected override IDbDataParameter AppendValueParameter(
            IDbCommand command,
            string parameterName,
            PropertySortOrder sortOrder,
            EntityDHO dho)
        {
            // The cast throws InvalidCastException if a DHO of another type is passed.
            MiniInventoryItemDHO realDHO = (MiniInventoryItemDHO)dho;
            IDbDataParameter parameter = command.CreateParameter();

            switch ((MiniInventoryItemProperty)sortOrder.Property)
            {
                case MiniInventoryItemProperty.Guid:
                    parameter.Value = realDHO.Guid.ToByteArray();
                    // The GUID is bound with DbType.Binary and Size 16, so it is sent as its 16
                    // bytes.
                    parameter.DbType = DbType.Binary;
                    parameter.Size = 16;
                    break;

                case MiniInventoryItemProperty.Class:
                    parameter.Value = realDHO.Class;
                    parameter.DbType = DbType.UInt32;
                    break;

                case MiniInventoryItemProperty.ID:
                    parameter.Value = realDHO.ID;
                    parameter.DbType = DbType.String;
                    // The size comes from LENGTH_ITEM_ID (20), the same limit ValidateKeyLengths
                    // checks keys against.
                    parameter.Size = (int)LENGTH_ITEM_ID;
                    break;

                case MiniInventoryItemProperty.Inactive:
                    parameter.Value = realDHO.Inactive;
                    // The bool is bound as a byte column, which matches how FillDHOFromReader
                    // reads it with GetBooleanByte.
                    parameter.DbType = DbType.Byte;
                    break;

                case MiniInventoryItemProperty.RecordNumber:
                    parameter.Value = realDHO.RecordNumber;
                    parameter.DbType = DbType.Int32;
                    break;

                case MiniInventoryItemProperty.Revision:
                    parameter.Value = realDHO.Revision;
                    parameter.DbType = DbType.UInt32;
                    break;

                case MiniInventoryItemProperty.Description:
                    parameter.Value = realDHO.Description;
                    parameter.DbType = DbType.String;
                    // Fixed at 30 characters for the ItemDescription column.
                    parameter.Size = 30;
                    break;

                default:
                    // Any property without a case ends up here, so new enum members need a case
                    // added.
                    throw new InvalidCastException("Unknown property given.");
            }
            // The name is set after the value and type; the parameter is added to the command and
            // also returned.
            parameter.ParameterName = parameterName;
            command.Parameters.Add(parameter);
            return parameter;
        }
        #endregion

        #region Impossible methods

        /// <summary>
        /// Delete the entities given the keys.
        /// </summary>
        /// <param name="keyCollection">
        /// The keys of the entities to delete.
        /// </param>
        /// <param name="dbOperation">The context for this database operation.</param>
        public override void DeleteKeys(ICollection keyCollection, DbOperationContext dbOperation)
        {
            // Deleting item records through this DLO is always refused, whatever keys are passed.
            throw new InvalidOperationException("You cannot delete a MiniInventoryItem!");
        }

        #endregion

        #region Used by enumerator

        /// <summary>
        /// Returns the key column name used to find the DHO, overridden to base on key.
        /// </summary>
        /// <param name="key">
        /// The key used to find the DHO.
        /// </param>
        /// <returns>
        /// Returns a string of the name of the key column.
        /// </returns>
        protected override string[] LookupKeyColumnNames(KeyInfoBase key)
        {
            string[] keyColumns = null;
            // The key's runtime type decides which single column is searched: an int key maps to
            // the record number, a Guid to GUID, a string to ItemID.
            if (key is KeyInfo<int>)
            {
                keyColumns = new string[1] { "ItemRecordNumber" };
            }
            else if (key is KeyInfo<Guid>)
            {
                keyColumns = new string[1] { "GUID" };
            }
            else if (key is KeyInfo<string>)
            {
                keyColumns = new string[1] { "ItemID" };
            }
            else
            {
                Log.Error(LogFile.LogCategory.Application, "Bad key type given for MiniInventoryItem");
                // Logged before throwing so an unsupported key type shows up in the application
                // log.
                throw new ArgumentException("Unknown key type", "key");
            }

            return keyColumns;
        }

        /// <summary>
        /// Determines if a key has lengths that won't generate an error.
        /// </summary>
        /// <param name="key">The key to evaluate.</param>
        /// <returns>True if the key can be implicitly searched for without generating an overflow error.</returns>
        protected override bool ValidateKeyLengths(KeyInfoBase key)
        {
            bool valid = true;

            // Check each field in the key.
            string[] keyColumnNames = LookupKeyColumnNames(key);
            // Every key type maps to one column, so the loop runs once; it is written to allow
            // more columns.
            for (int column = 0; column < keyColumnNames.Length; ++column)
            {
                string keyField = keyColumnNames[column];

                // Only ItemID is length-checked; a string key of 21 characters exceeds the
                // 20-character limit and is reported invalid rather than being searched for.
                if (keyField == "ItemID" &&
                    (key.KeyValue(column) as string).Length > LENGTH_ITEM_ID)
                {
                    valid = false;
                }

                if (!valid)
                {
                    break;
                }
            }

            return valid;
        }
        #endregion

        #region Singleton access

        /// <summary>
        /// Property to access singelton
        /// </summary>
        public static MiniInventoryItemDLO Instance
        {
            get
            {
                // Double-checked locking; s_DLO is volatile so other threads see the fully built
                // instance.
                if (s_DLO == null)
                {
                    lock (s_syncRoot)
                    {
                        if (s_DLO == null)
                        {
                            s_DLO = new MiniInventoryItemDLO();
                        }
                    }
                }

                return s_DLO;
            }
        }
        #endregion

        #region GroupAware methods

        /// <summary>
        /// This will populate the properties associated with the group from the SqlReader
        /// </summary>
        /// <param name="groupNumber">
        /// The group number to fill.
        /// </param>
        /// <param name="record">
        /// The element data access layer.
        /// </param>
        /// <param name="baseDHO">
        /// The object to fill.
        /// </param>
        /// <param name="currentColumn">The miniitemdho current column.</param>
        protected override void FillDHOFromReader(int groupNumber, IDataRecord record, EntityDHO baseDHO, ref int currentColumn)
        {
            // The base class reads its own columns first and moves currentColumn past them.
            base.FillDHOFromReader(groupNumber, record, baseDHO, ref currentColumn);

            MiniInventoryItemDHO realDHO = (MiniInventoryItemDHO)baseDHO;

            // The read order must match the column order in SelectFieldsForGroup exactly; each
            // read moves currentColumn on by one.
            if (groupNumber == 0)
            {
                realDHO.Guid = GetGuid(record, currentColumn);
                currentColumn++;

                realDHO.Class = GetUInt32(record, currentColumn);
                currentColumn++;

                realDHO.ID = GetString(record, currentColumn);
                currentColumn++;

                realDHO.Inactive = GetBooleanByte(record, currentColumn);
                currentColumn++;

                realDHO.RecordNumber = GetInt32(record, currentColumn);
                currentColumn++;

                realDHO.MyRevision.RevisionNumber = GetUInt32(record, currentColumn);
                currentColumn++;

                realDHO.Description = GetString(record, currentColumn);
                currentColumn++;

                // The object was just filled from the database, so it is marked unchanged and does
                // not count as edited.
                realDHO.IsUnchanged = true;
            }
            else
            {
                throw new ApplicationException(String.Format("Group {0} is not supported by {1}.",
                    groupNumber.ToString(), GetType().Name));
            }
        }

        /// <summary>
        /// This method will return a comma or space separating string with 
        /// the columns corresponding to the given property group.
        /// </summary>
        /// <param name="groupNumber">
        /// The group index.
        /// </param>
        /// <returns>
        /// The columns selected for the group.
        /// </returns>
        protected override string SelectFieldsForGroup(int groupNumber)
        {
            // Any base columns come first, joined with ", ", which keeps them ahead of the item
            // columns in the same order FillDHOFromReader reads them.
            string currentGroupColumn = base.SelectFieldsForGroup(groupNumber);

            if (currentGroupColumn != null && currentGroupColumn.Length > 0)
            {
                currentGroupColumn += ", ";
            }

            if (groupNumber == 0)
            {
                // Quoted column names; this order is relied on when the row is read in
                // FillDHOFromReader.
                currentGroupColumn += "\"GUID\", " +
                "\"ItemClass\", " +
                "\"ItemID\", " +
                "\"ItemIsInactive\", " +
                "\"ItemRecordNumber\", " +
                "\"LastUpdateCounter\", " +
                "\"ItemDescription\"";
            }
            else
            {
                throw new ApplicationException(String.Format("Group {0} is not supported by {1}.",
                    groupNumber.ToString(), GetType().Name));
            }
            return currentGroupColumn;
        }

        /// <summary>
        /// Return additional where clause depending on properties of the DLO
        /// </summary>
        /// <returns>Where clause</returns>
        protected override string GetWhereClause()
        {
            string baseWhereClause = base.GetWhereClause();
            // The two ? placeholders are positional, bound as GUID then revision, so a save
            // matches only if the row has not been updated since it was read.
            const string appendClause = "\"GUID\" = ? AND \"LastUpdateCounter\" = ?";

            // A null or empty base clause is replaced outright; otherwise both clauses are wrapped
            // in parentheses so AND cannot regroup any OR inside the base clause.
            if (baseWhereClause == null || baseWhereClause.Length == 0)
            {
                baseWhereClause = appendClause;
            }
            else
            {
                baseWhereClause = String.Format("({0}) AND ({1})",
                    baseWhereClause, appendClause);
            }
            return baseWhereClause;
        }
        #endregion

        /// <summary>
        /// Overloaded to delegate to item data layer.
        /// </summary>
        public override void AppendWhereClause(IDbCommand command, StringBuilder whereText, EntitySortOrder filter, EntityDHO dho, bool isForEnumerator, System.Boolean isMovingForward)
        {
            // Filtering uses the full inventory item DLO's rules, so both share one set of filter
            // behavior.
            InventoryItemDLO.Instance.AppendWhereClause(command, whereText, filter, dho, isForEnumerator, isMovingForward);
        }

        #region instance property variables

        /// <summary>
        /// Singleton class instance variable
        /// </summary>
        private static volatile MiniInventoryItemDLO s_DLO = null;
        private static object s_syncRoot = new Object();
        /// <summary>
        /// Maximum ItemID length, used both for the parameter size and for key validation.
        /// </summary>
        private const uint LENGTH_ITEM_ID = 20u;
        #endregion
    }
}
