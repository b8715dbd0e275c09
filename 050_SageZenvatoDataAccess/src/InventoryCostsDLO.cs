using System;
using System.Data;

using Sage.DALRONO.RALNONO.Framework.Common;
using Sage.DALRONO.RALNONO.Framework.DataAccess;
using Sage.DALRONO.RALNONO.Framework.DataTypes;
using Sage.Zenvato.Common;
using Sage.Zenvato.DataTypes;
using Sage.Zenvato.DataTypes.PropertyEnums;
using PSQLCmd = Pervasive.Data.SqlClient.PsqlCommand;
using PSQLConnection = Pervasive.Data.SqlClient.PsqlConnection;
using PSQLParameter = Pervasive.Data.SqlClient.PsqlParameter;
using PSQLDataReader = Pervasive.Data.SqlClient.PsqlDataReader;
using PSQLTransaction = Pervasive.Data.SqlClient.PsqlTransaction;

namespace Sage.Zenvato.DataAccess
{
    /// <summary>
    /// InventoryCosts DataLayerObject class (DLO).  The purpose of this class is to present a strongly-typed interface
    /// to reading and writing Row objects in the 'InventoryCosts' table.
    /// </summary>
    public class InventoryCostsDLO : ZenvatoDLO
    {
        #region Constructors

        /// <summary>
        /// Constructor - protected to prevent creating instances.  Use the Instance member.
        /// </summary>
        protected InventoryCostsDLO() :
            base()
        {}

        #endregion Constructors

        #region Properties
        /// <summary>
        /// Returns the string name of the database table for this object.
        /// </summary>
        public override string TableName
        {
            // This table name is used wherever the base class builds SQL for this object.
            get { return "InventoryCosts"; }
        }

        /// <summary>
        /// Returns the comma delimited string representation of any/all columns in the row
        /// which can be used as the revision column (for partial save dirty checks).
        /// </summary>
        public override string RevisionColumnNames { get { return "LastUpdateCounter"; } }

        #endregion Properties

        #region Methods
        /// <summary>
        /// Create an InventoryCostsDHO object. This method does NOT add the new object to the list of group
        /// objects or create the keys for the object.  Only the CreateNewDHO function should be
        /// used to do that.
        /// </summary>
        /// <returns>A InventoryCostsDHO object.</returns>
        public override EntityDHO CreateDHO()
        {
            // The new object is not registered in any group and has no keys until CreateNewDHO
            // sets them.
            return new InventoryCostsDHO();
        }

        /// <summary>
        /// Returns the column name or names that corresponds to the given DHO enumeration value (as an integer).
        /// </summary>
        /// <param name="value">Enumeration value from DHO (as integer)</param>
        /// <returns>Column name string.</returns>
        public override string ColumnNameFromEnum(Enum value)
        {
            // For a value not listed in the switch, the method returns null.
            string columnName = null;

            switch ((InventoryCostsProperty)value)
            {
                case InventoryCostsProperty.CostAcctRecNumber:
                    columnName = "CostAcctRecNumber";
                    break;
                case InventoryCostsProperty.Guid:
                    columnName = "GUID";
                    break;
                case InventoryCostsProperty.HasAvailableItem:
                    columnName = "HasAvailableItem";
                    break;
                case InventoryCostsProperty.InvAcctRecNumber:
                    columnName = "InvAcctRecNumber";
                    break;
                case InventoryCostsProperty.IsBegBal:
                    columnName = "IsBegBal";
                    break;
                case InventoryCostsProperty.ItemRecNumber:
                    columnName = "ItemRecNumber";
                    break;
                case InventoryCostsProperty.JournalType:
                    columnName = "JournalType";
                    break;
                case InventoryCostsProperty.MajorType:
                    columnName = "MajorType";
                    break;
                case InventoryCostsProperty.OptAmount:
                    columnName = "OptAmount";
                    break;
                case InventoryCostsProperty.OptQty:
                    columnName = "OptQty";
                    break;
                case InventoryCostsProperty.PostedFromHere:
                    columnName = "PostedFromHere";
                    break;
                case InventoryCostsProperty.PostOrderNumber:
                    columnName = "PostOrderNumber";
                    break;
                case InventoryCostsProperty.Quantity:
                    columnName = "Quantity";
                    break;
                case InventoryCostsProperty.RecordType:
                    columnName = "RecordType";
                    break;
                case InventoryCostsProperty.RefQuantity:
                    columnName = "RefQuantity";
                    break;
                case InventoryCostsProperty.Revision:
                    // The Revision property is stored in the LastUpdateCounter column, not in a
                    // column named Revision.
                    columnName = "LastUpdateCounter";
                    break;
                case InventoryCostsProperty.RowNumber:
                    columnName = "RowNumber";
                    break;
                case InventoryCostsProperty.TransAmount:
                    columnName = "TransAmount";
                    break;
                case InventoryCostsProperty.TransDate:
                    columnName = "TransDate";
                    break;
    
                default: break;

            } // EndSwitch

            return columnName;
        } // EndMethod ColumnNameFromEnum

        /// <summary>
        /// Returns the column name or names that corresponds to the given DHO property name.
        /// </summary>
        /// <param name="propertyName">Property name in a DHO (Case insensitive).</param>
        /// <returns>Column name string.</returns>
        public override string ColumnNameFromProperty(string propertyName)
        {
            // The match on the property name is exact. Any name not listed returns null.
            string columnName = null;

            switch (propertyName)
            {
                case "CostAcctRecNumber":
                    columnName = "CostAcctRecNumber";
                    break;
                case "Guid":
                    columnName = "GUID";
                    break;
                case "HasAvailableItem":
                    columnName = "HasAvailableItem";
                    break;
                case "InvAcctRecNumber":
                    columnName = "InvAcctRecNumber";
                    break;
                case "IsBegBal":
                    columnName = "IsBegBal";
                    break;
                case "ItemRecNumber":
                    columnName = "ItemRecNumber";
                    break;
                case "JournalType":
                    columnName = "JournalType";
                    break;
                case "MajorType":
                    columnName = "MajorType";
                    break;
                case "OptAmount":
                    columnName = "OptAmount";
                    break;
                case "OptQty":
                    columnName = "OptQty";
                    break;
                case "PostedFromHere":
                    columnName = "PostedFromHere";
                    break;
                case "PostOrderNumber":
                    columnName = "PostOrderNumber";
                    break;
                case "Quantity":
                    columnName = "Quantity";
                    break;
                case "RecordType":
                    columnName = "RecordType";
                    break;
                case "RefQuantity":
                    columnName = "RefQuantity";
                    break;
                case "Revision":
                    // As with the enum mapping, the property name Revision maps to the
                    // LastUpdateCounter column.
                    columnName = "LastUpdateCounter";
                    break;
                case "RowNumber":
                    columnName = "RowNumber";
                    break;
                case "TransAmount":
                    columnName = "TransAmount";
                    break;
                case "TransDate":
                    columnName = "TransDate";
                    break;

                default: break;

            } // EndSwitch

            return columnName;
        } // EndMethod ColumnNameFromProperty

        /// <summary>
        /// Creates a parameter holding the value of the DHO property named by 'sortOrder' and adds it to the command.
        /// </summary>
        /// <param name="command">The command that receives the parameter.</param>
        /// <param name="parameterName">Name of the new parameter.</param>
        /// <param name="sortOrder">PropertySortOrder from the DHO serialization attributes</param>
        /// <param name="dho">The DHO that supplies the value.</param>
        /// <returns>The added parameter.</returns>
        protected override IDbDataParameter AppendValueParameter(IDbCommand command,
                                                                 string parameterName,
                                                                 PropertySortOrder sortOrder,
                                                                 EntityDHO dho)
        {
            InventoryCostsDHO dataObj = (InventoryCostsDHO)dho;
            IDbDataParameter dboParameter = command.CreateParameter();

            // The property number from the sort order selects both the value and the provider type
            // for the parameter.
            switch ((InventoryCostsProperty)sortOrder.Property)
            {
                case InventoryCostsProperty.CostAcctRecNumber:
                    dboParameter.Value = dataObj.CostAcctRecNumber;
                    dboParameter.DbType = DbType.UInt32;
                    break;
                case InventoryCostsProperty.Guid:
                    dboParameter.Value = dataObj.Guid.ToByteArray();
                    dboParameter.DbType = DbType.Binary;
                    dboParameter.Size = 16;
                    break;
                case InventoryCostsProperty.HasAvailableItem:
                    dboParameter.Value = dataObj.HasAvailableItem;
                    dboParameter.DbType = DbType.Byte;
                    break;
                case InventoryCostsProperty.InvAcctRecNumber:
                    dboParameter.Value = dataObj.InvAcctRecNumber;
                    dboParameter.DbType = DbType.UInt32;
                    break;
                case InventoryCostsProperty.IsBegBal:
                    dboParameter.Value = dataObj.IsBegBal;
                    dboParameter.DbType = DbType.Byte;
                    break;
                case InventoryCostsProperty.ItemRecNumber:
                    dboParameter.Value = dataObj.ItemRecNumber;
                    dboParameter.DbType = DbType.UInt32;
                    break;
                case InventoryCostsProperty.JournalType:
                    dboParameter.Value = dataObj.JournalType;
                    dboParameter.DbType = DbType.UInt16;
                    break;
                case InventoryCostsProperty.MajorType:
                    dboParameter.Value = dataObj.MajorType;
                    dboParameter.DbType = DbType.UInt32;
                    break;
                case InventoryCostsProperty.OptAmount:
                    dboParameter.Value = dataObj.OptAmount;
                    dboParameter.DbType = DbType.Decimal;
                    // A precision of 39 with a scale of 19 allows 20 digits before the decimal
                    // point and 19 after. The same setting is used for every amount and quantity
                    // column.
                    dboParameter.Precision = 39;
                    dboParameter.Scale = 19;
                    break;
                case InventoryCostsProperty.OptQty:
                    dboParameter.Value = dataObj.OptQty;
                    dboParameter.DbType = DbType.Decimal;
                    dboParameter.Precision = 39;
                    dboParameter.Scale = 19;
                    break;
                case InventoryCostsProperty.PostedFromHere:
                    dboParameter.Value = dataObj.PostedFromHere;
                    dboParameter.DbType = DbType.Byte;
                    break;
                case InventoryCostsProperty.PostOrderNumber:
                    dboParameter.Value = dataObj.PostOrderNumber;
                    dboParameter.DbType = DbType.Int32;
                    break;
                case InventoryCostsProperty.Quantity:
                    dboParameter.Value = dataObj.Quantity;
                    dboParameter.DbType = DbType.Decimal;
                    dboParameter.Precision = 39;
                    dboParameter.Scale = 19;
                    break;
                case InventoryCostsProperty.RecordType:
                    dboParameter.Value = dataObj.RecordType;
                    dboParameter.DbType = DbType.Byte;
                    break;
                case InventoryCostsProperty.RefQuantity:
                    dboParameter.Value = dataObj.RefQuantity;
                    dboParameter.DbType = DbType.Decimal;
                    dboParameter.Precision = 39;
                    dboParameter.Scale = 19;
                    break;
                case InventoryCostsProperty.Revision:
                    dboParameter.Value = dataObj.Revision;
                    dboParameter.DbType = DbType.UInt32;
                    break;
                case InventoryCostsProperty.RowNumber:
                    dboParameter.Value = dataObj.RowNumber;
                    dboParameter.DbType = DbType.UInt16;
                    break;
                case InventoryCostsProperty.TransAmount:
                    dboParameter.Value = dataObj.TransAmount;
                    dboParameter.DbType = DbType.Decimal;
                    dboParameter.Precision = 39;
                    dboParameter.Scale = 19;
                    break;
                case InventoryCostsProperty.TransDate:
                    dboParameter.Value = dataObj.TransDate;
                    dboParameter.DbType = DbType.Date;
                    break;

                default:
                    // A property this switch does not cover throws, rather than adding a parameter
                    // with no value or type.
                    throw new InvalidCastException("Unknown property given.");
            }

            // The name is assigned after the switch so every case shares one naming and add step.
            dboParameter.ParameterName = parameterName;
            command.Parameters.Add(dboParameter);

            return dboParameter;
        }

        /// <summary>
        /// Given the full set of key columns for the InventoryCosts table, this function
        /// will return only the subset of columns that correpond to the input key information.
        /// </summary>
        /// <param name="key">KeyInfoBase derived WriteKeyInfo or ReadKeyInfo object.</param>
        /// <returns>An array of column name strings.</returns>
        protected override string[] LookupKeyColumnNames(KeyInfoBase key)
        {
            string[] keyColumnNames = null;

            // Make sure the input object is a valid derived type of the base key class.
            if (key is KeyInfo<Int32, UInt16>)
            {
                // The composite key is posting order then row. The order here determines the
                // column order GetKeyFromReader relies on.
                keyColumnNames = new string[] {"PostOrderNumber", "RowNumber"};
            }
            else if (key is KeyInfo<Guid>)
            {
                // A GUID key resolves a record through the single GUID column.
                keyColumnNames = new string[] { "GUID" };
            }
            else
            {
                // Unknown key type, throw an exception - the DbTable.TableName
                // property should have been set so we can more easily tell
                // which type of data object is causing the problem.
                Log.Error(LogFile.LogCategory.ApplicationError,
                          string.Format("Bad key type given for InventoryCosts")); 

                // Any key type other than the two supported ones is logged and rejected, so a
                // lookup never runs without key columns.
                throw new ArgumentException("Unknown key type", "key");
            }

            return keyColumnNames;
        }

        /// <summary>
        /// This methods reads and returns a single key.
        /// </summary>
        /// <param name="reader">The DataReader</param>
        /// <param name="keyInfoType">An object that will matc the BaseKeyInfo derived class type that needs to get created.</param>
        /// <returns>Returns the base key, which will match either ReadKeyInfo or WriteKeyInfo.</returns>
        protected override KeyInfoBase GetKeyFromReader(IDataRecord reader, KeyInfoBase keyInfoType)
        {
            KeyInfoBase key = null;

            if (keyInfoType is KeyInfo<Int32, UInt16>)
            {
                // The key columns are read by ordinal 0 and 1. These must be PostOrderNumber and
                // RowNumber in that order, as LookupKeyColumnNames returns them.
                Int32 part1 = EntityDLO.GetInt32(reader, 0);
                UInt16 part2 = EntityDLO.GetUInt16(reader, 1);
                key = new KeyInfo<Int32, UInt16>(part1, part2);

            }
            else
            {
                // Key types other than the posting order and row pair, including the GUID key, are
                // left to the base class to build.
                key = base.GetKeyFromReader(reader, keyInfoType);
            }

            return key;
        }

        /// <summary>
        /// Fills a DHO object (like the AccountDHO object) with a 'row' of data from the
        /// given DbDataReader record.
        /// </summary>
        /// <param name="groupNumber">The group number of the DHO properties to set.</param>
        /// <param name="record">DB reader/resultset record with the data row.</param>
        /// <param name="baseDHO">An EntityDHO object to fill.</param>
        /// <param name="currentColumn">Incrementing number of column currently being read to application</param>
        protected override void FillDHOFromReader(int groupNumber, IDataRecord record, EntityDHO baseDHO, ref int currentColumn)
        {
            // First, refill the base columns
            base.FillDHOFromReader(groupNumber, record, baseDHO, ref currentColumn);

            InventoryCostsDHO dataObj = (InventoryCostsDHO)baseDHO;

            if (groupNumber == 0)
            {
                // The column is read as unsigned and cast to Int32 in an unchecked context. A
                // stored value above Int32.MaxValue wraps to a negative number, so 4294967295
                // becomes -1.
                dataObj.CostAcctRecNumber = (Int32)EntityDLO.GetUInt32(record, currentColumn++);

                dataObj.Guid = EntityDLO.GetGuid(record, currentColumn++);

                dataObj.HasAvailableItem = EntityDLO.GetBooleanByte(record, currentColumn++);

                dataObj.InvAcctRecNumber = (Int32)EntityDLO.GetUInt32(record, currentColumn++);

                dataObj.IsBegBal = EntityDLO.GetBooleanByte(record, currentColumn++);

                dataObj.ItemRecNumber = (Int32)EntityDLO.GetUInt32(record, currentColumn++);

                dataObj.JournalType = EntityDLO.GetUInt16(record, currentColumn++);

                dataObj.MajorType = EntityDLO.GetUInt32(record, currentColumn++);

                dataObj.OptAmount = EntityDLO.GetDecimal(record, currentColumn++);

                dataObj.OptQty = EntityDLO.GetDecimal(record, currentColumn++);

                dataObj.PostedFromHere = EntityDLO.GetBooleanByte(record, currentColumn++);

                dataObj.PostOrderNumber = EntityDLO.GetInt32(record, currentColumn++);

                dataObj.Quantity = EntityDLO.GetDecimal(record, currentColumn++);

                dataObj.RecordType = EntityDLO.GetByte(record, currentColumn++);

                dataObj.RefQuantity = EntityDLO.GetDecimal(record, currentColumn++);

                // The LastUpdateCounter column is read into the revision tracker, which the update
                // and delete conditions later compare against.
                dataObj.MyRevision.RevisionNumber = EntityDLO.GetUInt32(record, currentColumn++);

                dataObj.RowNumber = EntityDLO.GetUInt16(record, currentColumn++);

                dataObj.TransAmount = EntityDLO.GetDecimal(record, currentColumn++);

                dataObj.TransDate = EntityDLO.GetDateTime(record, currentColumn++);

                // A freshly loaded object is marked unchanged so it is not treated as dirty and
                // saved back without a modification.
                dataObj.IsUnchanged = true;
            }
            else
            {
                // Only group 0 is defined for this table. Any other group number is rejected
                // rather than reading columns that were never selected.
                throw new ApplicationException(string.Format("Group {0} is not supported by {1}.",
                                                             groupNumber.ToString(), GetType().Name));
            }
        } // End FillDHOFromReader

        /// <summary>
        /// Returns the column names of the group for the SELECT query.
        /// </summary>
        /// <param name="groupNumber">The group number of the DHO properties to set.</param>
        /// <returns>Comma delimited string of column names.</returns>
        protected override string SelectFieldsForGroup(int groupNumber)
        {
            string columns = base.SelectFieldsForGroup(groupNumber);

            // A non-empty base column list means this group is appended after it, so a separator
            // is needed first.
            if (columns != null && columns.Length > 0)
            {
                columns += ", "; // this group isn't first - add a comma separator
            }

            if (groupNumber == 0)
            {
                // The column order here must match the order of reads in FillDHOFromReader,
                // because values are read by position. The list is alphabetical by property name,
                // which puts LastUpdateCounter, the column for Revision, between RefQuantity and
                // RowNumber.
                columns += "\"CostAcctRecNumber\", \"GUID\", \"HasAvailableItem\", \"InvAcctRecNumber\", \"IsBegBal\", \"ItemRecNumber\", \"JournalType\", \"MajorType\", \"OptAmount\", \"OptQty\", \"PostedFromHere\", \"PostOrderNumber\", \"Quantity\", \"RecordType\", \"RefQuantity\", \"LastUpdateCounter\", \"RowNumber\", \"TransAmount\", \"TransDate\"";
            }
            else
                throw new ApplicationException(string.Format("Group {0} is not supported by {1}.",
                                                             groupNumber.ToString(), GetType().Name));

            return columns;
        } // End SelectFieldsForGroup

        /// <summary>
        /// This function adds parameters (in order) to the passed in command, based on the specifics of
        /// the provided DHO object and its groups.
        /// </summary>
        /// <param name="baseDHO">An EntityDHO object (like the AccountDHO object) to use.</param>
        /// <param name="command">A base command object that will receive the new parameters for this DHO.</param>
        /// <param name="dbOperation">The type of database command called .
        /// Example: SaveAll, PartialSave, ForceUpdate.</param>
        /// <param name="isReusingCmd">Indicates if command is being reused (true) or is new (false).</param>
        protected override void AddInsertCommandParametersForDHO(EntityDHO baseDHO,
                                                                 IDbCommand command,
                                                                 DbOperationContext dbOperation,
                                                                 bool isReusingCmd)
        {
            // First, add the base parameters
            base.AddInsertCommandParametersForDHO(baseDHO, command, dbOperation, isReusingCmd);

            // Parameter variable used throughout.
            IDbDataParameter parameter;
            var dataObj = (InventoryCostsDHO)baseDHO;
            // The Int32 property is cast back to UInt32 to match the unsigned column. This
            // reverses the cast made on read, so -1 is written as 4294967295.
            parameter = EntityDLO.AddParameter(command, isReusingCmd, ":ItemRecNumber", DbType.UInt32, (UInt32)dataObj.ItemRecNumber);
            parameter = EntityDLO.AddParameter(command, isReusingCmd, ":TransDate", DbType.Date, dataObj.TransDate);
            parameter = EntityDLO.AddParameter(command, isReusingCmd, ":RowNumber", DbType.UInt16, dataObj.RowNumber);
            parameter = EntityDLO.AddParameter(command, isReusingCmd, ":RecordType", DbType.Byte, (Byte)dataObj.RecordType);
            parameter = EntityDLO.AddParameter(command, isReusingCmd, ":PostOrderNumber", DbType.Int32, dataObj.PostOrderNumber);
            parameter = EntityDLO.AddGuidParameter(command, isReusingCmd, ":GUID", dataObj.Guid);
            parameter = EntityDLO.AddParameter(command, isReusingCmd, ":JournalType", DbType.UInt16, (UInt16)dataObj.JournalType);
            parameter = EntityDLO.AddParameter(command, isReusingCmd, ":PostedFromHere", DbType.Byte, dataObj.PostedFromHere);
            parameter = EntityDLO.AddParameter(command, isReusingCmd, ":TransAmount", DbType.Decimal, dataObj.TransAmount);
            // The precision and scale must be set on the returned parameter right after it is
            // added, matching the decimal settings used in AppendValueParameter.
            parameter.Precision = 39;
            parameter.Scale = 19;
            parameter = EntityDLO.AddParameter(command, isReusingCmd, ":Quantity", DbType.Decimal, dataObj.Quantity);
            parameter.Precision = 39;
            parameter.Scale = 19;
            parameter = EntityDLO.AddParameter(command, isReusingCmd, ":OptAmount", DbType.Decimal, dataObj.OptAmount);
            parameter.Precision = 39;
            parameter.Scale = 19;
            parameter = EntityDLO.AddParameter(command, isReusingCmd, ":OptQty", DbType.Decimal, dataObj.OptQty);
            parameter.Precision = 39;
            parameter.Scale = 19;
            parameter = EntityDLO.AddParameter(command, isReusingCmd, ":CostAcctRecNumber", DbType.UInt32, (UInt32)dataObj.CostAcctRecNumber);
            parameter = EntityDLO.AddParameter(command, isReusingCmd, ":InvAcctRecNumber", DbType.UInt32, (UInt32)dataObj.InvAcctRecNumber);
            parameter = EntityDLO.AddParameter(command, isReusingCmd, ":RefQuantity", DbType.Decimal, dataObj.RefQuantity);
            parameter.Precision = 39;
            parameter.Scale = 19;
            parameter = EntityDLO.AddParameter(command, isReusingCmd, ":IsBegBal", DbType.Byte, dataObj.IsBegBal);
            // The insert writes the counter one above the revision the object holds, so a new
            // object with revision 0 is stored with LastUpdateCounter 1.
            parameter = EntityDLO.AddParameter(command, isReusingCmd, ":LastUpdateCounter", DbType.UInt32, dataObj.MyRevision.RevisionNumber + 1);
            parameter = EntityDLO.AddParameter(command, isReusingCmd, ":MajorType", DbType.UInt32, dataObj.MajorType);
            parameter = EntityDLO.AddParameter(command, isReusingCmd, ":HasAvailableItem", DbType.Byte, dataObj.HasAvailableItem);

        }

        /// <summary>
        /// This function adds parameters (in order) to the passed in command, based on the specifics of
        /// the provided DHO object and its groups.
        /// </summary>
        /// <param name="groupNumber">An EntityDHO object (like the AccountDHO object) to use.</param>
        /// <param name="baseDHO">An EntityDHO object (like the AccountDHO object) to use.</param>
        /// <param name="command">A base command object that will receive the new parameters for this DHO.</param>
        /// <param name="dbOperation">The type of database command called .
        /// Example: SaveAll, PartialSave, ForceUpdate.</param>
        /// <param name="isReusingCmd">Indicates if command is being reused (true) or is new (false).</param>
        protected override void AddUpdateCommandParametersForDHO(int groupNumber,
                    EntityDHO baseDHO, IDbCommand command, DbOperationContext dbOperation, bool isReusingCmd)
        {
            // First, add the base parameters
            base.AddUpdateCommandParametersForDHO(groupNumber, baseDHO, command, dbOperation, isReusingCmd);

            // Parameter variable used throughout.
            IDbDataParameter parameter;
            var dataObj = (InventoryCostsDHO)baseDHO;

            if (groupNumber == 0)
            {
                parameter = EntityDLO.AddParameter(command, isReusingCmd, ":ItemRecNumber", DbType.UInt32, (UInt32)dataObj.ItemRecNumber);
                parameter = EntityDLO.AddParameter(command, isReusingCmd, ":TransDate", DbType.Date, dataObj.TransDate);
                parameter = EntityDLO.AddParameter(command, isReusingCmd, ":RowNumber", DbType.UInt16, dataObj.RowNumber);
                parameter = EntityDLO.AddParameter(command, isReusingCmd, ":RecordType", DbType.Byte, (Byte)dataObj.RecordType);
                parameter = EntityDLO.AddParameter(command, isReusingCmd, ":PostOrderNumber", DbType.Int32, dataObj.PostOrderNumber);
                parameter = EntityDLO.AddGuidParameter(command, isReusingCmd, ":GUID", dataObj.Guid);
                parameter = EntityDLO.AddParameter(command, isReusingCmd, ":JournalType", DbType.UInt16, (UInt16)dataObj.JournalType);
                parameter = EntityDLO.AddParameter(command, isReusingCmd, ":PostedFromHere", DbType.Byte, dataObj.PostedFromHere);
                parameter = EntityDLO.AddParameter(command, isReusingCmd, ":TransAmount", DbType.Decimal, dataObj.TransAmount);
                parameter.Precision = 39;
                parameter.Scale = 19;
                parameter = EntityDLO.AddParameter(command, isReusingCmd, ":Quantity", DbType.Decimal, dataObj.Quantity);
                parameter.Precision = 39;
                parameter.Scale = 19;
                parameter = EntityDLO.AddParameter(command, isReusingCmd, ":OptAmount", DbType.Decimal, dataObj.OptAmount);
                parameter.Precision = 39;
                parameter.Scale = 19;
                parameter = EntityDLO.AddParameter(command, isReusingCmd, ":OptQty", DbType.Decimal, dataObj.OptQty);
                parameter.Precision = 39;
                parameter.Scale = 19;
                parameter = EntityDLO.AddParameter(command, isReusingCmd, ":CostAcctRecNumber", DbType.UInt32, (UInt32)dataObj.CostAcctRecNumber);
                parameter = EntityDLO.AddParameter(command, isReusingCmd, ":InvAcctRecNumber", DbType.UInt32, (UInt32)dataObj.InvAcctRecNumber);
                parameter = EntityDLO.AddParameter(command, isReusingCmd, ":RefQuantity", DbType.Decimal, dataObj.RefQuantity);
                parameter.Precision = 39;
                parameter.Scale = 19;
                parameter = EntityDLO.AddParameter(command, isReusingCmd, ":IsBegBal", DbType.Byte, dataObj.IsBegBal);
                // The current revision is passed unchanged because the update text sets
                // "LastUpdateCounter" = ?+1. The database adds the increment, so revision 5 is
                // stored as 6.
                parameter = EntityDLO.AddParameter(command, isReusingCmd, ":LastUpdateCounter", DbType.UInt32, dataObj.MyRevision.RevisionNumber);
                parameter = EntityDLO.AddParameter(command, isReusingCmd, ":MajorType", DbType.UInt32, dataObj.MajorType);
                parameter = EntityDLO.AddParameter(command, isReusingCmd, ":HasAvailableItem", DbType.Byte, dataObj.HasAvailableItem);
            }
            else
                throw new ApplicationException(string.Format("Group {0} is not supported by {1}.",
                                                             groupNumber.ToString(), GetType().Name));
        } // End AddUpdateCommandParametersForDHO

        /// <summary>
        /// This function adds WHERE parameters (in order) to the passed in command, based on the specifics of
        /// the provided DHO object and its groups.
        /// </summary>
        /// <param name="groupNumber">An EntityDHO object (like the AccountDHO object) to use.</param>
        /// <param name="baseDHO">An EntityDHO object (like the AccountDHO object) to use.</param>
        /// <param name="command">A base command object that will receive the new parameters for this DHO.</param>
        /// <param name="dbOperation">The type of database command called .
        /// Example: SaveAll, PartialSave, ForceUpdate.</param>
        /// <param name="isReusingCmd">Indicates if command is being reused (true) or is new (false).</param>
        protected override void AddUpdateWhereParametersForDHO(int groupNumber, EntityDHO baseDHO,
                        IDbCommand command, DbOperationContext dbOperation, bool isReusingCmd)
        {
            // The base WHERE parameters go first so their positions line up with any base clause
            // that comes before this class's conditions.
            base.AddUpdateWhereParametersForDHO(groupNumber, baseDHO, command, dbOperation, isReusingCmd);
            var dataObj = (InventoryCostsDHO)baseDHO;
            IDbDataParameter parameter = EntityDLO.AddGuidParameter(command,
                                                                        isReusingCmd,
                                                                        ":WhGUID",
                                                                        dataObj.Guid);
            // The WHERE clause compares against the revision the object last read. A stale object
            // matches no row, so a concurrent change is not overwritten.
            UInt32 rev = dataObj.MyRevision.RevisionNumber;
            
            // If the group being updated is anything but the first group,
            // then that means some data has been updated...we need to
            // increment the where-clause revision number by one so it
            // doesn't cause the update to fail.
            if (0 < groupNumber) { rev++; }
            
            // The GUID parameter is added before the counter, which is the same order
            // GetWhereClause lists the GUID and LastUpdateCounter placeholders.
            EntityDLO.AddParameter(command, isReusingCmd, ":WhLastUpdateCounter", DbType.UInt32, rev);

        } // End AddUpdateWhereParametersForDHO

        /// <summary>
        /// Returns the column names and "= ?" placeholders for the update query of the group for.
        /// </summary>
        /// <param name="groupNumber">The group number of the DHO properties to get the update call for.</param>
        /// <returns>Comma delimited string of column names and placeholders for the dynamic Update statement.</returns>
        protected override string GetUpdateColumnsForGroup(int groupNumber)
        {
            string columns = base.GetUpdateColumnsForGroup(groupNumber);

            // The same separator rule applies to the update column list.
            if (columns != null && columns.Length > 0)
            {
                columns += ", "; // group isn't first - add a comma separator
            }
            if (groupNumber == 0)
            {
                // The placeholders are positional "?" markers. Their order must match the order in
                // which AddUpdateCommandParametersForDHO adds parameters for group 0, or values
                // land in the wrong columns. The counter placeholder adds one on the server side.
                columns += "\"ItemRecNumber\" = ?, \"TransDate\" = ?, \"RowNumber\" = ?, \"RecordType\" = ?, \"PostOrderNumber\" = ?, \"GUID\" = ?, \"JournalType\" = ?, \"PostedFromHere\" = ?, \"TransAmount\" = ?, \"Quantity\" = ?, \"OptAmount\" = ?, \"OptQty\" = ?, \"CostAcctRecNumber\" = ?, \"InvAcctRecNumber\" = ?, \"RefQuantity\" = ?, \"IsBegBal\" = ?, \"LastUpdateCounter\" = ?+1, \"MajorType\" = ?, \"HasAvailableItem\" = ?";
            }
            else
                throw new ApplicationException(string.Format("Group {0} is not supported by {1}.",
                                                             groupNumber.ToString(), GetType().Name));

            return columns;
        } // End GetUpdateColumnsForGroup


        /// <summary>
        /// Returns the DLO column names and "= ?" placeholders for the where clause of the specified group.
        /// This is used when a delete query needs to be built.
        /// </summary>
        protected override string GetWhereClause()
        {
            // First, get the base where clause columns
            string whereClause = base.GetWhereClause();
            // A delete matches only when both the GUID and the revision counter agree, so a row
            // changed since it was read is not removed.
            string gcColumns = "\"GUID\" = ? AND \"LastUpdateCounter\" = ?";

            // When the base adds no conditions, only the GUID and counter test is used. Otherwise
            // both parts are parenthesised and joined with AND so operator precedence cannot mix
            // them.
            if (whereClause == null || whereClause.Length == 0)
            {
                whereClause = gcColumns;
            }
            else
            {
                whereClause = string.Format("({0}) AND ({1})", whereClause, gcColumns);
            }

            return whereClause;
        }
        #endregion Methods

        #region Statics
        /// <summary>
        /// Static accessor for this singleton class.
        /// </summary>
        public static InventoryCostsDLO Instance
        {
            get
            {
                // Reading s_DLO the first time like this (and after writing s_DLO) gets it OUT of the cache so we get the most up
                // to date value.
                if (s_DLO == null)
                {
                    // The null check is repeated inside the lock so that two threads racing past
                    // the first check create only one instance. The volatile field makes the
                    // finished instance visible to other threads.
                    lock (s_syncRoot)
                    {
                        if (s_DLO == null)
                        {
                            s_DLO = new InventoryCostsDLO();
                        }
                    }
                }

                return s_DLO;
            }
        }

        /// <summary>
        /// This field is volatile so the double-checked read in Instance sees a fully assigned
        /// object.
        /// </summary>
        private static volatile InventoryCostsDLO s_DLO;
        private static object s_syncRoot = new Object();

        #endregion Statics
    } // End Class InventoryCostsDLO
} // End Namespace
