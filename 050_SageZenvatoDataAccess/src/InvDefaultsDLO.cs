/*
 * Maps the inventory-defaults row of the General_Inv table, the row whose AcctgModule is 7, to and
 * from an InvDefaultsDHO through the framework's entity loader base class. Reads pair
 * SelectFieldsForGroup, which lists 195 columns for group 0 after whatever the base selects, with
 * FillDHOFromReader, which consumes them in exactly that order by advancing a shared column index.
 * Updates pair the "?" list from GetUpdateColumnsForGroup with parameters added in the same order
 * by AddUpdateCommandParametersForDHO, and inserts bump the revision by passing one more than the
 * loaded value. Every WHERE clause built here is the fixed module filter rather than a key test,
 * LoadRangeInternal refuses more than one key, DeleteKeys always throws, and any group number
 * other than 0 throws. One shared instance is created lazily through Instance.
 */
using Sage.DALRONO.RALNONO.Framework.DataAccess;
namespace Sage.Zenvato.DataAccess
{
    #region Libraries	
    using System;
    using System.Data;
    using System.Collections;
    using System.Collections.Generic;
    using System.Text;

    using SBDFC = Sage.DALRONO.RALNONO.Framework.Common;
    using SDA = Sage.Zenvato.DataAccess;
    using SBDFDA = Sage.DALRONO.RALNONO.Framework.DataAccess;
    using Sage.Zenvato.Common;
    using Sage.Zenvato.DataTypes;
    using Sage.Zenvato.DataTypes.PropertyEnums;
    using Sage.DALRONO.RALNONO.Framework.DataTypes;
    using SBDFDT = Sage.DALRONO.RALNONO.Framework.DataTypes;

    #endregion

    /// <summary>
	/// Contains methods for creating, reading, updating and deleting
	/// InvDefaults data from the database.
    /// </summary>
    public partial class InvDefaultsDLO
        : ZenvatoDLO
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="InvDefaultsDLO"/> class.
        /// </summary>
        protected InvDefaultsDLO()
            : base()
        {
        }
        #endregion

        #region Instance
        /// <summary>
        /// Gets the single <see cref="InvDefaultsDLO"/> instance.
        /// </summary>
        public static InvDefaultsDLO Instance
        {
            // Lazily creates the single loader with double-checked locking, so every caller shares
            // one instance and the constructor runs at most once.
            get
            {
                // This first check is unlocked, so once the instance exists, later reads return it
                // without taking the lock.
                if (s_DLO == null)
                {
                    // Two threads can both pass the unlocked check before either assigns the
                    // field; the lock lets only one of them go on to construct.
                    lock (s_syncRoot)
                    {
                        // The check is repeated under the lock because a thread that waited here
                        // may find the instance already built by the thread that held the lock.
                        if (s_DLO == null)
                        {
                            // s_DLO is declared volatile, so a thread doing the unlocked read at
                            // the first check sees the fully stored reference.
                            s_DLO = new InvDefaultsDLO();
                        }
                    }
                }

                // Every call after the first returns this same object.
                return InvDefaultsDLO.s_DLO;
            }
        }
        #endregion

        #region SBDFD.IDataLoader interface

        /// <summary>
        /// Gets the name of the source table for the entity data.
        /// </summary>
        public override string TableName
        {
            // All SELECT, INSERT and UPDATE text built by the base class targets this table; the
            // rows for this entity are told apart by the AcctgModule filter, not by the table.
            get { return "General_Inv"; }
        }

        /// <summary>
        /// Gets the column used to fill in the revision number
        /// that indicates when the data was last modified.
        /// </summary>
        public override string RevisionColumnNames
        {
            // This is the column that inserts and updates below increment, and the same column
            // that Revision maps to in both column-name lookups.
            get { return "LastUpdateCounter"; }
        }

        /// <summary>
        /// Gets the where filter to filter down the select command to get only the intended data.
        /// </summary>
        protected override string WhereFilter
        {
            // AppendStartOfWhereClause places this text straight after WHERE, so it must stay a
            // complete SQL condition on its own.
            get
            {
                // GetWhereClause writes this same condition as its own literal, so changing the
                // module number here has to be matched there.
                return "AcctgModule = 7";
            }
        }


        /// <summary>
        /// Creates a new <see cref="InvDefaults" /> DHO.
        /// </summary>
        /// <returns>
        /// A new DHO.
        /// </returns>
        public override SBDFDA::EntityDHO CreateDHO()
        {
            // The base loader calls this to get an empty InvDefaultsDHO, which FillDHOFromReader
            // then fills; later casts to InvDefaultsDHO in this class depend on this type.
            return new InvDefaultsDHO();
        }

        /// <summary>
        /// Gets the model column name based on the model enum value.
        /// </summary>
        /// <remarks>
        /// This is linear in search for the name, so don't call it too often. It will
        /// be OK since it is only called when we are generating the command.
        /// </remarks>
        /// <param name="value">Enum value.</param>
        /// <returns>
        /// Column name corresponding to the enum value.
        /// </returns>
        public override string ColumnNameFromEnum(Enum value)
        {
            // Stays null for any enum value that has no case below, so callers get null rather
            // than an exception for unmapped properties.
            string result = null;
            // The boxed Enum is unboxed to InvDefaultsProperty; a null value throws at this cast
            // before any case is tested.
            switch ((InvDefaultsProperty)value)
            {
            case InvDefaultsProperty.AccountingModule:
                result = "AcctgModule";
                break;
            case InvDefaultsProperty.AllowDuplicatePartNumber:
                result = "AlwDupPtNoForVend";
                break;
            case InvDefaultsProperty.AllowDuplicateUpcSku:
                result = "AllowDupUpcSkuVal";
                break;
            case InvDefaultsProperty.AutoCreatePOForDropShip:
                result = "ATCrtPODropShip";
                break;
            case InvDefaultsProperty.AutoCreatePOForNonDropShip:
                result = "ATCrtPONonDropShip";
                break;
            case InvDefaultsProperty.AutoCreatePOForWorkTickets:
                result = "ATCrtPOWorkTickets";
                break;
            case InvDefaultsProperty.DefaultFreightAcctRecNumber:
                result = "DefFreightAcnt";
                break;
            // The Guid property and the GUID column are also one of the two key columns returned
            // by LookupKeyColumnNames.
            case InvDefaultsProperty.Guid:
                result = "GUID";
                break;
            case InvDefaultsProperty.IncludePOWhenCalcQuantityAvail:
                result = "IncPOOnQtyAvail";
                break;
            case InvDefaultsProperty.IncludeWorkTicketWhenCalcQuantityAvail:
                result = "IncWkTkOnQtyAvail";
                break;
            // Revision maps to the same column named by RevisionColumnNames, so sorting or
            // filtering by revision uses the update counter.
            case InvDefaultsProperty.Revision:
                result = "LastUpdateCounter";
                break;
            case InvDefaultsProperty.SalesInvoiceOutOfStockWarning:
                result = "fOutStkWarnSalInv";
                break;
            case InvDefaultsProperty.SalesOrderOutOfStockWarning:
                result = "fOutStkWarnSalOrder";
                break;
            case InvDefaultsProperty.UserDoesNotWantUnitOfMeasure:
                result = "bUserDoesNotWantUM";
                break;
            case InvDefaultsProperty.DefaultItemClass:
                result = "DefaultClass";
                break;
            // Falls through with result still null; only the fifteen scalar properties listed
            // above have a column here.
            default:
                break;
            }

            // For example, InvDefaultsProperty.DefaultItemClass gives "DefaultClass", while a
            // value with no case gives null.
            return result;
        }

        /// <summary>
        /// Gets a table column name from a property name.
        /// </summary>
        /// <remarks>
        /// This method looks up the table column for a given a property name of the DHO.
        /// </remarks>
        /// <param name="propertyName">Used to get the corresponding column name.</param>
        /// <returns>
        /// Returns column name if property is found, otherwise returns a null value.
        /// </returns>
        public override string ColumnNameFromProperty(string propertyName)
        {
            // Same mapping as ColumnNameFromEnum but keyed by property name text; both tables must
            // be kept in step when a column is added or renamed.
            string result = null;
            // The match is exact and case-sensitive, and a null propertyName reaches the default
            // branch, so in both cases the result is null.
            switch (propertyName)
            {
            case "AccountingModule":
                result = "AcctgModule";
                break;
            case "AllowDuplicatePartNumber":
                result = "AlwDupPtNoForVend";
                break;
            case "AllowDuplicateUpcSku":
                result = "AllowDupUpcSkuVal";
                break;
            case "AutoCreatePOForDropShip":
                result = "ATCrtPODropShip";
                break;
            case "AutoCreatePOForNonDropShip":
                result = "ATCrtPONonDropShip";
                break;
            case "AutoCreatePOForWorkTickets":
                result = "ATCrtPOWorkTickets";
                break;
            case "DefaultFreightAcctRecNumber":
                result = "DefFreightAcnt";
                break;
            // The name "Guid" maps to the upper-case column "GUID"; the casing of the column name
            // differs from the property.
            case "Guid":
                result = "GUID";
                break;
            case "IncludePOWhenCalcQuantityAvail":
                result = "IncPOOnQtyAvail";
                break;
            case "IncludeWorkTicketWhenCalcQuantityAvail":
                result = "IncWkTkOnQtyAvail";
                break;
            case "Revision":
                result = "LastUpdateCounter";
                break;
            case "SalesInvoiceOutOfStockWarning":
                result = "fOutStkWarnSalInv";
                break;
            case "SalesOrderOutOfStockWarning":
                result = "fOutStkWarnSalOrder";
                break;
            case "UserDoesNotWantUnitOfMeasure":
                result = "bUserDoesNotWantUM";
                break;
            case "DefaultItemClass":
                result = "DefaultClass";
                break;
            default:
                break;
            }

            // For example, "AllowDuplicateUpcSku" returns "AllowDupUpcSkuVal", while
            // "allowDuplicateUpcSku" returns null because of its lower-case first letter.
            return result;
        }

		/// <summary>
		/// Append the value parametized info to the database command string builder.
		/// </summary>
		/// <remarks>
		/// This class appends this parametized information to the where clause
		/// of the command.
		/// </remarks>
		/// <param name="command">Database command to append the parameter to.</param>
		/// <param name="parameterName">Name of parameter.</param>
		/// <param name="sortOrder">Sort order information.</param>
		/// <param name="dho">DHO to use information from.</param>
		/// <returns>Database parameter just created and appended to command.</returns>
		protected override IDbDataParameter AppendValueParameter(
                             IDbCommand command,
                             string parameterName,
                             SBDFC.PropertySortOrder sortOrder,
                             SBDFDA::EntityDHO dho)
        {
            // The cast throws InvalidCastException if a DHO of any other type is passed in.
            SDA.InvDefaultsDHO theValue = (SDA.InvDefaultsDHO)dho;
			// The parameter is created by the command itself so it has the provider's own
			// parameter type before it is filled and added.
			IDbDataParameter idataParam = command.CreateParameter();

			// The property carried by the sort order picks both which DHO value is bound and its
			// DbType, so the value can be compared against that column.
			switch ((InvDefaultsProperty)sortOrder.Property)
			{
           // The DbTypes chosen here match those used for the same columns by the insert and
           // update parameter methods.
           case InvDefaultsProperty.AccountingModule:
                idataParam.Value = theValue.AccountingModule;
                idataParam.DbType = DbType.UInt16;
                break;
			case InvDefaultsProperty.AllowDuplicatePartNumber:
                idataParam.Value = theValue.AllowDuplicatePartNumber;
                idataParam.DbType = DbType.Byte;
                break;
			case InvDefaultsProperty.AllowDuplicateUpcSku:
                idataParam.Value = theValue.AllowDuplicateUpcSku;
                idataParam.DbType = DbType.Byte;
                break;
			case InvDefaultsProperty.AutoCreatePOForDropShip:
                idataParam.Value = theValue.AutoCreatePOForDropShip;
                idataParam.DbType = DbType.Byte;
                break;
			case InvDefaultsProperty.AutoCreatePOForNonDropShip:
                idataParam.Value = theValue.AutoCreatePOForNonDropShip;
                idataParam.DbType = DbType.Byte;
                break;
			case InvDefaultsProperty.AutoCreatePOForWorkTickets:
                idataParam.Value = theValue.AutoCreatePOForWorkTickets;
                idataParam.DbType = DbType.Byte;
                break;
			case InvDefaultsProperty.DefaultFreightAcctRecNumber:
                idataParam.Value = theValue.DefaultFreightAcctRecNumber;
                idataParam.DbType = DbType.Int32;
                break;
			case InvDefaultsProperty.Guid:
                // A Guid becomes its 16-byte array form and is bound as fixed-size binary, the
                // same shape AddGuidParameter is given for inserts and updates.
                idataParam.Value = theValue.Guid.ToByteArray();
                idataParam.DbType = DbType.Binary;
                idataParam.Size = 16;
                break;
			case InvDefaultsProperty.IncludePOWhenCalcQuantityAvail:
                idataParam.Value = theValue.IncludePOWhenCalcQuantityAvail;
                idataParam.DbType = DbType.Byte;
                break;
			case InvDefaultsProperty.IncludeWorkTicketWhenCalcQuantityAvail:
                idataParam.Value = theValue.IncludeWorkTicketWhenCalcQuantityAvail;
                idataParam.DbType = DbType.Byte;
                break;
			case InvDefaultsProperty.Revision:
                // Bound as UInt32, the same type used when the LastUpdateCounter column is
                // written.
                idataParam.Value = theValue.Revision;
                idataParam.DbType = DbType.UInt32;
                break;
			case InvDefaultsProperty.SalesInvoiceOutOfStockWarning:
                idataParam.Value = theValue.SalesInvoiceOutOfStockWarning;
                idataParam.DbType = DbType.UInt16;
                break;
			case InvDefaultsProperty.SalesOrderOutOfStockWarning:
                idataParam.Value = theValue.SalesOrderOutOfStockWarning;
                idataParam.DbType = DbType.UInt16;
                break;
			case InvDefaultsProperty.UserDoesNotWantUnitOfMeasure:
                idataParam.Value = theValue.UserDoesNotWantUnitOfMeasure;
                idataParam.DbType = DbType.Byte;
                break;
			case InvDefaultsProperty.DefaultItemClass:
                idataParam.Value = theValue.DefaultItemClass;
                idataParam.DbType = DbType.Int32;
                break;
			default:
				// A property with no case here cannot be bound, so the command is never built with
				// a parameter that lacks a value.
				throw new InvalidCastException("Unknown property given.");
			}

			// The name is set only after the switch succeeds, so an unknown property leaves
			// nothing added to the command.
			idataParam.ParameterName = parameterName;
			// The parameter is appended to the command and also returned, so the caller can refer
			// to the same object it added.
			command.Parameters.Add(idataParam);

			return idataParam;
        }
        #endregion
        #region Delete
        /// <summary>
		/// Deletes InvDefaults data from the database using the keyinfo collection.
		/// </summary>
		/// <param name="keyCollection">Key collection of key information.</param>
		/// <param name="dbOperation">Database operation context to use.</param>
        public override void DeleteKeys(ICollection keyCollection,
                                        SBDFDA::DbOperationContext dbOperation)
        {
			// Always throws whatever keys are passed, so this entity's row can never be deleted
			// through this loader.
			throw new InvalidOperationException("You cannot delete a InvDefaults!");
        }

		/// <summary>
		/// Loads in the range or replaces the values of the keys collection based on key given.
		/// </summary>
		/// <remarks>
		/// This will only load in 1 InvDefaults. This makes sense because there will only be at most 1
		/// InvDefaults based on the key.
		/// </remarks>
		/// <param name="keys">Collection of keys to load or fill in order by.</param>
		/// <param name="dbOperation">Database operation to use.</param>
		/// <param name="order">Ordering of the query.</param>
		/// <returns>Collection of InvDefaults information.</returns>
		protected override List<SBDFDA::EntityDHO> LoadRangeInternal(ICollection keys,
                                                            SBDFDA::DbOperationContext dbOperation,
                                                            SBDFC::EntitySortOrder order)
		{
			// Zero or one key is let through to the base loader; two or more are rejected before
			// any SQL is built.
			if (keys.Count > 1)
			{
				throw new InvalidOperationException("InvDefaults cannot be used in a collection");
			}

			// The base method builds the query through the WHERE-clause hooks below, which use
			// only the module filter, so the key's value never reaches the SQL.
			return base.LoadRangeInternal(keys, dbOperation, order);
		}

        /// <summary>
		/// Append the start of the WHERE clause to the database command string builder.
		/// </summary>
		/// <param name="sqlCmd">Database command string builder to append the information to.</param>
		/// <param name="keyInfo">Key information.</param>
		protected override void AppendStartOfWhereClause(StringBuilder sqlCmd,
                                        KeyInfoBase keyInfo)
		{
			// With the current filter this appends " WHERE AcctgModule = 7", whatever key is
			// passed.
			sqlCmd.AppendFormat(" WHERE {0}", WhereFilter);
		}

		/// <summary>
		/// Append the key to the database command if it hasn't been added yet.
		/// </summary>
		/// <param name="sqlCmd">Database command to append onto.</param>
		/// <param name="isReusingCmd">Indicator for whether the command is reused.</param>
		/// <param name="keyInfo">Key information with the relation information.</param>
		/// <param name="command">Database command to write to.</param>
		/// <param name="isFirstKey">Indicator to determine if this is the first key.</param>
		protected override void AppendKeyToWhereClause(
                                        StringBuilder sqlCmd,
							            bool isReusingCmd,
							            KeyInfoBase keyInfo,
							            IDbCommand command,
                                        ref bool isFirstKey)
        {
			// No key condition is written; the flag is only cleared so the base class treats the
			// first key as already handled.
			isFirstKey = false;
        }


		/// <summary>
		/// Append the end of the WHERE clause to the database command string builder.
		/// </summary>
		/// <param name="sqlCmd">Database command string builder to append the information to.</param>
		/// <param name="key">Key information.</param>
		protected override void AppendEndOfWhereClause(StringBuilder sqlCmd,
                                        KeyInfoBase key)
		{
			// Intentionally empty
		}

		/// <summary>
		/// Looks up the key column name for the specified key.
		/// </summary>
		/// <param name="key">Key to use.</param>
		/// <returns>Corresponding key column name.</returns>
		protected override string[] LookupKeyColumnNames(KeyInfoBase key)
		{
			// Stays null only until one of the branches below assigns it or throws; the method
			// never returns null.
			string[] result = null;
			// A Guid-typed key is matched against the GUID column.
			if (key is KeyInfo<Guid>)
			{
				result = new string[] { "GUID" };
			}
			else if (key is KeyInfo<UInt16>)
			{
				// A UInt16-typed key is matched against AcctgModule, the same column the fixed
				// filter tests.
				result = new string[] { "AcctgModule" };
			}
			else
			{
				// Any other key type is logged under the DataLoader category before the exception,
				// so the failure is recorded even if a caller catches it.
				Log.Error(SBDFC.LogFile.LogCategory.DataLoader, "Bad key type given for InvDefaults");
				throw new ArgumentException("Unknown key type", "key");
			}
			return result;
		}
        #endregion
        
        /// <summary>
        /// Fills a DHO from an IDataRecord to fill a baseDHO for the database.
        /// </summary>
        /// <param name="groupNumber">Group to fill data with.</param>
        /// <param name="record">Record information to fill a non-base DHO with.</param>
        /// <param name="baseDHO">DHO to fill.</param>
        /// <param name="currentColumn">Index indicating the current column in the groupings.</param>
        protected override void FillDHOFromReader(
                    int groupNumber,
                    IDataRecord record,
                    SBDFDA::EntityDHO baseDHO,
                    ref int currentColumn)
        {
            // The base class reads its own columns first and advances currentColumn past them, so
            // the reads below start at this entity's first column.
            base.FillDHOFromReader(groupNumber, record, baseDHO, ref currentColumn);
            // The cast throws InvalidCastException for any DHO type other than the one CreateDHO
            // returns.
            SDA.InvDefaultsDHO dho = (SDA.InvDefaultsDHO) baseDHO;
			#region Group '0'
			// Group 0 is the only column layout this class defines; the read order below must
			// match SelectFieldsForGroup column for column, because values are read by index, not
			// by name.
			if (groupNumber == 0)
            {
                dho.AccountingModule = GetUInt16(record, currentColumn++); // AcctgModule
                dho.AllowDuplicatePartNumber = GetBooleanByte(record, currentColumn++); // AlwDupPtNoForVend
                dho.AllowDuplicateUpcSku = GetBooleanByte(record, currentColumn++); // AllowDupUpcSkuVal
                dho.AutoCreatePOForDropShip = GetBooleanByte(record, currentColumn++); // ATCrtPODropShip
                dho.AutoCreatePOForNonDropShip = GetBooleanByte(record, currentColumn++); // ATCrtPONonDropShip
                dho.AutoCreatePOForWorkTickets = GetBooleanByte(record, currentColumn++); // ATCrtPOWorkTickets
                // Five custom fields take two columns each, label then enabled flag, so this loop
                // uses 10 columns; index 0 fills from CustomField_Label1 and CustomField_Enabled1.
                for (int i = 0; i < 5; i++)
                {
                    dho.CustomFields[i].Label = GetString(record, currentColumn++); // CustomField_Label1
                    dho.CustomFields[i].Enabled = GetBooleanByte(record, currentColumn++); // CustomField_Enabled1
                }
                dho.DefaultFreightAcctRecNumber = GetInt32(record, currentColumn++); // DefFreightAcnt
                // Twelve default item entries take five columns each, class type, three GL
                // accounts and costing, so this loop uses 60 columns.
                for (int i = 0; i < 12; i++)
                {
                    // The unsigned column value is cast to short for the DHO;
                    // AddInsertCommandParametersForDHO and AddUpdateCommandParametersForDHO cast
                    // it back to ushort when writing.
                    dho.DefaultItem[i].ClassTypePlusOne = (short) GetUInt16(record, currentColumn++); // ClassType1
                    // The inner index feeds the suffix of the column name: for i = 2 and j = 1 the
                    // column read is DefGLAccount3_1.
                    for (int j = 0; j < 3; j++)
                    {
                        dho.DefaultItem[i].DefaultGLAccountNumber[j] = GetInt32(record, currentColumn++); // DefGLAccount1_0
                    }
                    // The stored integer is cast straight to InventoryCostingType, and writes cast
                    // it back to int.
                    dho.DefaultItem[i].DefaultCosting = (InventoryCostingType) GetInt32(record, currentColumn++); // DefCost1
                }
                // GUID is read in the middle of the list, after the default-item block, because
                // that is where SelectFieldsForGroup places it.
                dho.Guid = GetGuid(record, currentColumn++); // GUID
                // These two flags are read as plain bytes rather than booleans, and the write
                // methods send them back as bytes.
                dho.IncludePOWhenCalcQuantityAvail = GetByte(record, currentColumn++); // IncPOOnQtyAvail
                dho.IncludeWorkTicketWhenCalcQuantityAvail = GetByte(record, currentColumn++); // IncWkTkOnQtyAvail
                // Ten price levels take ten columns each, so this loop uses 100 columns; index 0
                // fills from PriceLevelName1 through Enabled1.
                for (int i = 0; i < 10; i++)
                {
                    dho.PriceLevel[i].Name = GetString(record, currentColumn++); // PriceLevelName1
                    dho.PriceLevel[i].Level = GetInt16(record, currentColumn++); // PriceLevel1
                    dho.PriceLevel[i].CalculationBase = GetInt16(record, currentColumn++); // CalculationBase1
                    dho.PriceLevel[i].Operation = GetInt16(record, currentColumn++); // Operation1
                    dho.PriceLevel[i].Rounding = GetInt16(record, currentColumn++); // Rounding1
                    dho.PriceLevel[i].IncDecValue = GetDecimal(record, currentColumn++); // IncDecValue1
                    dho.PriceLevel[i].RoundToCent = GetDecimal(record, currentColumn++); // RoundToCent1
                    dho.PriceLevel[i].UnitPrice = GetDecimal(record, currentColumn++); // UnitPrice1
                    dho.PriceLevel[i].InvCalculationBase = GetDecimal(record, currentColumn++); // InvCalculationBase1
                    // Enabled is read as an integer and any non-zero value counts as true.
                    dho.PriceLevel[i].Enabled = GetInt32(record, currentColumn++) != 0; // Enabled1
                }
                // The loaded counter is kept on MyRevision; inserts write it plus one and updates
                // let the SQL add one.
                dho.MyRevision.RevisionNumber = GetUInt32(record, currentColumn++); // LastUpdateCounter
                // The stored number is cast to OutOfStockWarning without a range check; writes
                // cast it back to ushort.
                dho.SalesInvoiceOutOfStockWarning = (OutOfStockWarning) GetUInt16(record, currentColumn++); // fOutStkWarnSalInv
                dho.SalesOrderOutOfStockWarning = (OutOfStockWarning) GetUInt16(record, currentColumn++); // fOutStkWarnSalOrder
                // Ten ship-via descriptions take one column each, so index 9 comes from
                // ShipViaDesc10.
                for (int i = 0; i < 10; i++)
                {
                    dho.ShipViaDescription[i] = GetString(record, currentColumn++); // ShipViaDesc1
                }
                dho.UserDoesNotWantUnitOfMeasure = GetBooleanByte(record, currentColumn++); // bUserDoesNotWantUM
                dho.DefaultItemClass = GetInt32(record, currentColumn++); // DefaultClass
                // After the last of the 195 reads the DHO is marked unchanged, so values just
                // loaded are not treated as edits.
                dho.IsUnchanged = true;
            }
            #endregion
			#region Group SaveInsert or SaveUpdate
			else
			{
				// Any group other than 0 fails here, after the base class has already read its
				// columns.
				throw new ApplicationException(
					String.Format("Group {0} is not supported by {1}.",
						groupNumber.ToString(), this.GetType().Name));
			}
			#endregion
        }

		/// <summary>
		/// Gets string of the columns to select from the database for the specified group.
		/// </summary>
		/// <remarks>
		/// This method only returns the column names, but if they need to be saved or updated,
		/// the columns can be selected as updateable columns and be used for saving or updating
		/// that group.
		/// </remarks>
		/// <param name="groupNumber">Information to use to figure out which grouping to select.</param>
		/// <returns>
		/// Columns to select.
		/// </returns>
		protected override string SelectFieldsForGroup(int groupNumber)
		{
			// The base columns come first, which is why FillDHOFromReader calls the base reader
			// before its own reads.
			string result = base.SelectFieldsForGroup(groupNumber);

			// A separator is needed only when the base returned some columns; with an empty base
			// result the list starts directly with AcctgModule.
			if (!string.IsNullOrEmpty(result))
			{
				result += ", ";
			}
			#region Group 0
			// Group 0 is the only group with a column list here.
			if (groupNumber == 0)
			{
				// Every name is quoted, and the order fixes the index each value has in the
				// reader: 6 flags, 10 custom-field columns, DefFreightAcnt, 60 default-item
				// columns, GUID, 2 quantity flags, 100 price-level columns, LastUpdateCounter, 2
				// warnings, 10 ship-via columns, then bUserDoesNotWantUM and DefaultClass, 195 in
				// all.
				result += "\"AcctgModule\", \"AlwDupPtNoForVend\", \"AllowDupUpcSkuVal\", \"ATCrtPODropShip\", \"ATCrtPONonDropShip\", \"ATCrtPOWorkTickets\", \"CustomField_Label1\", \"CustomField_Enabled1\", \"CustomField_Label2\", \"CustomField_Enabled2\", \"CustomField_Label3\", \"CustomField_Enabled3\", \"CustomField_Label4\", \"CustomField_Enabled4\", \"CustomField_Label5\", \"CustomField_Enabled5\", \"DefFreightAcnt\", \"ClassType1\", \"DefGLAccount1_0\", \"DefGLAccount1_1\", \"DefGLAccount1_2\", \"DefCost1\", \"ClassType2\", \"DefGLAccount2_0\", \"DefGLAccount2_1\", \"DefGLAccount2_2\", \"DefCost2\", \"ClassType3\", \"DefGLAccount3_0\", \"DefGLAccount3_1\", \"DefGLAccount3_2\", \"DefCost3\", \"ClassType4\", \"DefGLAccount4_0\", \"DefGLAccount4_1\", \"DefGLAccount4_2\", \"DefCost4\", \"ClassType5\", \"DefGLAccount5_0\", \"DefGLAccount5_1\", \"DefGLAccount5_2\", \"DefCost5\", \"ClassType6\", \"DefGLAccount6_0\", \"DefGLAccount6_1\", \"DefGLAccount6_2\", \"DefCost6\", \"ClassType7\", \"DefGLAccount7_0\", \"DefGLAccount7_1\", \"DefGLAccount7_2\", \"DefCost7\", \"ClassType8\", \"DefGLAccount8_0\", \"DefGLAccount8_1\", \"DefGLAccount8_2\", \"DefCost8\", \"ClassType9\", \"DefGLAccount9_0\", \"DefGLAccount9_1\", \"DefGLAccount9_2\", \"DefCost9\", \"ClassType10\", \"DefGLAccount10_0\", \"DefGLAccount10_1\", \"DefGLAccount10_2\", \"DefCost10\", \"ClassType11\", \"DefGLAccount11_0\", \"DefGLAccount11_1\", \"DefGLAccount11_2\", \"DefCost11\", \"ClassType12\", \"DefGLAccount12_0\", \"DefGLAccount12_1\", \"DefGLAccount12_2\", \"DefCost12\", \"GUID\", \"IncPOOnQtyAvail\", \"IncWkTkOnQtyAvail\", \"PriceLevelName1\", \"PriceLevel1\", \"CalculationBase1\", \"Operation1\", \"Rounding1\", \"IncDecValue1\", \"RoundToCent1\", \"UnitPrice1\", \"InvCalculationBase1\", \"Enabled1\", \"PriceLevelName2\", \"PriceLevel2\", \"CalculationBase2\", \"Operation2\", \"Rounding2\", \"IncDecValue2\", \"RoundToCent2\", \"UnitPrice2\", \"InvCalculationBase2\", \"Enabled2\", \"PriceLevelName3\", \"PriceLevel3\", \"CalculationBase3\", \"Operation3\", \"Rounding3\", \"IncDecValue3\", \"RoundToCent3\", \"UnitPrice3\", \"InvCalculationBase3\", \"Enabled3\", \"PriceLevelName4\", \"PriceLevel4\", \"CalculationBase4\", \"Operation4\", \"Rounding4\", \"IncDecValue4\", \"RoundToCent4\", \"UnitPrice4\", \"InvCalculationBase4\", \"Enabled4\", \"PriceLevelName5\", \"PriceLevel5\", \"CalculationBase5\", \"Operation5\", \"Rounding5\", \"IncDecValue5\", \"RoundToCent5\", \"UnitPrice5\", \"InvCalculationBase5\", \"Enabled5\", \"PriceLevelName6\", \"PriceLevel6\", \"CalculationBase6\", \"Operation6\", \"Rounding6\", \"IncDecValue6\", \"RoundToCent6\", \"UnitPrice6\", \"InvCalculationBase6\", \"Enabled6\", \"PriceLevelName7\", \"PriceLevel7\", \"CalculationBase7\", \"Operation7\", \"Rounding7\", \"IncDecValue7\", \"RoundToCent7\", \"UnitPrice7\", \"InvCalculationBase7\", \"Enabled7\", \"PriceLevelName8\", \"PriceLevel8\", \"CalculationBase8\", \"Operation8\", \"Rounding8\", \"IncDecValue8\", \"RoundToCent8\", \"UnitPrice8\", \"InvCalculationBase8\", \"Enabled8\", \"PriceLevelName9\", \"PriceLevel9\", \"CalculationBase9\", \"Operation9\", \"Rounding9\", \"IncDecValue9\", \"RoundToCent9\", \"UnitPrice9\", \"InvCalculationBase9\", \"Enabled9\", \"PriceLevelName10\", \"PriceLevel10\", \"CalculationBase10\", \"Operation10\", \"Rounding10\", \"IncDecValue10\", \"RoundToCent10\", \"UnitPrice10\", \"InvCalculationBase10\", \"Enabled10\", \"LastUpdateCounter\", \"fOutStkWarnSalInv\", \"fOutStkWarnSalOrder\", \"ShipViaDesc1\", \"ShipViaDesc2\", \"ShipViaDesc3\", \"ShipViaDesc4\", \"ShipViaDesc5\", \"ShipViaDesc6\", \"ShipViaDesc7\", \"ShipViaDesc8\", \"ShipViaDesc9\", \"ShipViaDesc10\", \"bUserDoesNotWantUM\", \"DefaultClass\"";
			}
			#endregion
			#region Group SaveInsert or SaveUpdate
			else
			{
				// Unsupported group numbers throw, so no partial column list is ever returned.
				throw new ApplicationException(
					String.Format("Group {0} is not supported by {1}.",
						groupNumber.ToString(), this.GetType().Name));
			}
			#endregion

			// For example, if the base returned "A", the result for group 0 would begin "A,
			// \"AcctgModule\"".
			return result;
		}


		/// <summary>
		/// Adds parameters with DHO values to the insert command of the database.
		/// </summary>
		/// <param name="baseDHO">DHO to use.</param>
		/// <param name="command">Database command to be executed.</param>
		/// <param name="dbOperation">Database operation to use.</param>
		/// <param name="isReusingCmd">Whether the command is being reused or not.</param>
		protected override void AddInsertCommandParametersForDHO(
						SBDFDA::EntityDHO baseDHO,
						IDbCommand command,
						SBDFDA::DbOperationContext dbOperation,
						bool isReusingCmd)
		{
			// The base parameters are added first, ahead of this entity's own parameters.
			base.AddInsertCommandParametersForDHO(baseDHO, command, dbOperation, isReusingCmd);

			IDbDataParameter idataParameter;

			// The cast throws InvalidCastException if a different DHO type is passed in.
			SDA.InvDefaultsDHO dho = (SDA.InvDefaultsDHO) baseDHO;
			// Each name is the column name with a ":" prefix, so each parameter name follows from
			// its column.
			idataParameter	= EntityDLO.AddParameter(command, isReusingCmd, ":" + "AcctgModule", DbType.UInt16, dho.AccountingModule);
			// GUID goes through AddGuidParameter rather than AddParameter with a DbType.
			idataParameter	= EntityDLO.AddGuidParameter(command, isReusingCmd, ":" + "GUID", dho.Guid);
			// A new row is written with its counter already one past the DHO's value: a DHO
			// holding revision 4 inserts 5, the same stored result the update path gets from
			// "?+1".
			idataParameter	= EntityDLO.AddParameter(command, isReusingCmd, ":" + "LastUpdateCounter", DbType.UInt32, dho.MyRevision.RevisionNumber+1);
            // Names are 1-based while the arrays are 0-based, so i = 1 writes CustomField_Label1
            // from CustomFields[0].
            for (int i = 1; i <= 5; i++)
            {
			idataParameter	= EntityDLO.AddParameter(command, isReusingCmd, ":" + String.Format("CustomField_Label{0}", i), DbType.String, dho.CustomFields[i - 1].Label);
			idataParameter	= EntityDLO.AddParameter(command, isReusingCmd, ":" + String.Format("CustomField_Enabled{0}", i), DbType.Byte, dho.CustomFields[i - 1].Enabled);
            }
            // Ship-via descriptions are written here, before the default items, while the reader
            // gets them near the end.
            for (int i = 1; i <= 10; i++)
            {
			idataParameter	= EntityDLO.AddParameter(command, isReusingCmd, ":" + String.Format("ShipViaDesc{0}", i), DbType.String, dho.ShipViaDescription[i - 1]);
            }
            // Each of the 12 default items writes a class type, three GL accounts and a costing
            // value, matching the 60 columns the reader uses.
            for (int i = 1; i <= 12; i++)
            {
			// ClassTypePlusOne is held as short in the DHO and is cast back to ushort for the
			// UInt16 column.
			idataParameter	= EntityDLO.AddParameter(command, isReusingCmd, ":" + String.Format("ClassType{0}", i), DbType.UInt16, (ushort)(dho.DefaultItem[i - 1].ClassTypePlusOne));
                for (int j = 0; j <= 2; j++)
                {
			// The item index is 1-based and the account index is 0-based in the name: i = 12 and j
			// = 2 gives DefGLAccount12_2 from DefaultItem[11].DefaultGLAccountNumber[2].
			idataParameter	= EntityDLO.AddParameter(command, isReusingCmd, ":" + String.Format("DefGLAccount{0}_{1}", i, j), DbType.Int32, dho.DefaultItem[i - 1].DefaultGLAccountNumber[j]);
                }
			// The costing enum is stored as its int value.
			idataParameter	= EntityDLO.AddParameter(command, isReusingCmd, ":" + String.Format("DefCost{0}", i), DbType.Int32, (int)(dho.DefaultItem[i - 1].DefaultCosting));
            }
			// DefFreightAcnt is added only here, after the default-item loop.
			idataParameter	= EntityDLO.AddParameter(command, isReusingCmd, ":" + "DefFreightAcnt", DbType.Int32, dho.DefaultFreightAcctRecNumber);
            // Ten price levels each add ten parameters, one for each column the reader uses for
            // that level.
            for (int i = 1; i <= 10; i++)
            {
			idataParameter	= EntityDLO.AddParameter(command, isReusingCmd, ":" + String.Format("PriceLevelName{0}", i), DbType.String, dho.PriceLevel[i - 1].Name);
			// Level and the next three values are cast to short for Int16 columns.
			idataParameter	= EntityDLO.AddParameter(command, isReusingCmd, ":" + String.Format("PriceLevel{0}", i), DbType.Int16, (short)(dho.PriceLevel[i - 1].Level));
			idataParameter	= EntityDLO.AddParameter(command, isReusingCmd, ":" + String.Format("CalculationBase{0}", i), DbType.Int16, (short)(dho.PriceLevel[i - 1].CalculationBase));
			idataParameter	= EntityDLO.AddParameter(command, isReusingCmd, ":" + String.Format("Operation{0}", i), DbType.Int16, (short)(dho.PriceLevel[i - 1].Operation));
			idataParameter	= EntityDLO.AddParameter(command, isReusingCmd, ":" + String.Format("Rounding{0}", i), DbType.Int16, (short)(dho.PriceLevel[i - 1].Rounding));
			// Each of the four decimal values per price level gets precision 39 and scale 19 set
			// on the parameter just returned, before the next parameter is added.
			idataParameter	= EntityDLO.AddParameter(command, isReusingCmd, ":" + String.Format("IncDecValue{0}", i), DbType.Decimal, dho.PriceLevel[i - 1].IncDecValue);
            idataParameter.Precision = 39;
            idataParameter.Scale = 19;
			idataParameter	= EntityDLO.AddParameter(command, isReusingCmd, ":" + String.Format("RoundToCent{0}", i), DbType.Decimal, dho.PriceLevel[i - 1].RoundToCent);
            idataParameter.Precision = 39;
            idataParameter.Scale = 19;
			idataParameter	= EntityDLO.AddParameter(command, isReusingCmd, ":" + String.Format("UnitPrice{0}", i), DbType.Decimal, dho.PriceLevel[i - 1].UnitPrice);
            idataParameter.Precision = 39;
            idataParameter.Scale = 19;
			idataParameter	= EntityDLO.AddParameter(command, isReusingCmd, ":" + String.Format("InvCalculationBase{0}", i), DbType.Decimal, dho.PriceLevel[i - 1].InvCalculationBase);
            idataParameter.Precision = 39;
            idataParameter.Scale = 19;
			// Enabled is passed as the DHO's value with an Int32 DbType; the reader maps the
			// column back to a boolean by testing for non-zero.
			idataParameter	= EntityDLO.AddParameter(command, isReusingCmd, ":" + String.Format("Enabled{0}", i), DbType.Int32, dho.PriceLevel[i - 1].Enabled);
            }
			// The remaining flags and settings follow in the same order as the tail of the update
			// list, ending with DefaultClass.
			idataParameter	= EntityDLO.AddParameter(command, isReusingCmd, ":" + "AllowDupUpcSkuVal", DbType.Byte, dho.AllowDuplicateUpcSku);
			// The two quantity flags are cast to byte to match their Byte DbType.
			idataParameter	= EntityDLO.AddParameter(command, isReusingCmd, ":" + "IncPOOnQtyAvail", DbType.Byte, (byte)(dho.IncludePOWhenCalcQuantityAvail));
			idataParameter	= EntityDLO.AddParameter(command, isReusingCmd, ":" + "IncWkTkOnQtyAvail", DbType.Byte, (byte)(dho.IncludeWorkTicketWhenCalcQuantityAvail));
			// The out-of-stock warning enums are stored as their ushort values.
			idataParameter	= EntityDLO.AddParameter(command, isReusingCmd, ":" + "fOutStkWarnSalOrder", DbType.UInt16, (ushort)(dho.SalesOrderOutOfStockWarning));
			idataParameter	= EntityDLO.AddParameter(command, isReusingCmd, ":" + "fOutStkWarnSalInv", DbType.UInt16, (ushort)(dho.SalesInvoiceOutOfStockWarning));
			idataParameter	= EntityDLO.AddParameter(command, isReusingCmd, ":" + "bUserDoesNotWantUM", DbType.Byte, dho.UserDoesNotWantUnitOfMeasure);
			idataParameter	= EntityDLO.AddParameter(command, isReusingCmd, ":" + "ATCrtPODropShip", DbType.Byte, dho.AutoCreatePOForDropShip);
			idataParameter	= EntityDLO.AddParameter(command, isReusingCmd, ":" + "ATCrtPONonDropShip", DbType.Byte, dho.AutoCreatePOForNonDropShip);
			idataParameter	= EntityDLO.AddParameter(command, isReusingCmd, ":" + "ATCrtPOWorkTickets", DbType.Byte, dho.AutoCreatePOForWorkTickets);
			idataParameter	= EntityDLO.AddParameter(command, isReusingCmd, ":" + "AlwDupPtNoForVend", DbType.Byte, dho.AllowDuplicatePartNumber);
			idataParameter	= EntityDLO.AddParameter(command, isReusingCmd, ":" + "DefaultClass", DbType.Int32, dho.DefaultItemClass);
        }

		/// <summary>
		/// Adds parameters with DHO values to the update command of the database.
		/// </summary>
		/// <param name="groupNumber">Group number specifying the command to execute.</param>
		/// <param name="baseDHO">DHO to use.</param>
		/// <param name="command">Database command to be executed.</param>
		/// <param name="dbOperation">Database operation to use.</param>
		/// <param name="isReusingCmd">Whether the command is being reused or not.</param>
		protected override void AddUpdateCommandParametersForDHO(
							int groupNumber,
							SBDFDA::EntityDHO baseDHO,
							IDbCommand command,
							SBDFDA::DbOperationContext dbOperation,
							bool isReusingCmd)
		{
			// The base parameters are added before the group check, so they come first in the
			// positional order that the "?" list relies on.
			base.AddUpdateCommandParametersForDHO(groupNumber, baseDHO, command, dbOperation, isReusingCmd);

			IDbDataParameter idataParameter;

			// The cast throws InvalidCastException if a different DHO type is passed in.
			SDA.InvDefaultsDHO dho = (SDA.InvDefaultsDHO) baseDHO;
			#region Group '0'
			// The order of every AddParameter call in this block must match the order of the "= ?"
			// items in GetUpdateColumnsForGroup, because those markers carry no names.
			if (groupNumber == 0)
            {
				// AcctgModule and GUID are written back as well, with their loaded values.
				idataParameter	= EntityDLO.AddParameter(command, isReusingCmd, ":" + "AcctgModule", DbType.UInt16, dho.AccountingModule);
				idataParameter	= EntityDLO.AddGuidParameter(command, isReusingCmd, ":" + "GUID", dho.Guid);
				// Unlike the insert, the loaded counter is passed unchanged, since the update text
				// adds one itself: a DHO holding 4 stores 5.
				idataParameter	= EntityDLO.AddParameter(command, isReusingCmd, ":" + "LastUpdateCounter", DbType.UInt32, dho.MyRevision.RevisionNumber);
                // Custom fields come third, right after LastUpdateCounter, as in the update column
                // list.
                for (int i = 1; i <= 5; i++)
                {
				idataParameter	= EntityDLO.AddParameter(command, isReusingCmd, ":" + String.Format("CustomField_Label{0}", i), DbType.String, dho.CustomFields[i - 1].Label);
				idataParameter	= EntityDLO.AddParameter(command, isReusingCmd, ":" + String.Format("CustomField_Enabled{0}", i), DbType.Byte, dho.CustomFields[i - 1].Enabled);
                }
                // Ship-via descriptions come next, before the default items, again following the
                // update column list.
                for (int i = 1; i <= 10; i++)
                {
				idataParameter	= EntityDLO.AddParameter(command, isReusingCmd, ":" + String.Format("ShipViaDesc{0}", i), DbType.String, dho.ShipViaDescription[i - 1]);
                }
                for (int i = 1; i <= 12; i++)
                {
				// ClassTypePlusOne is cast back to ushort, reversing the short cast applied when
				// the row was read.
				idataParameter	= EntityDLO.AddParameter(command, isReusingCmd, ":" + String.Format("ClassType{0}", i), DbType.UInt16, (ushort)(dho.DefaultItem[i - 1].ClassTypePlusOne));
                    for (int j = 0; j <= 2; j++)
                    {
				idataParameter	= EntityDLO.AddParameter(command, isReusingCmd, ":" + String.Format("DefGLAccount{0}_{1}", i, j), DbType.Int32, dho.DefaultItem[i - 1].DefaultGLAccountNumber[j]);
                    }
				idataParameter	= EntityDLO.AddParameter(command, isReusingCmd, ":" + String.Format("DefCost{0}", i), DbType.Int32, (int)(dho.DefaultItem[i - 1].DefaultCosting));
                }
				idataParameter	= EntityDLO.AddParameter(command, isReusingCmd, ":" + "DefFreightAcnt", DbType.Int32, dho.DefaultFreightAcctRecNumber);
                for (int i = 1; i <= 10; i++)
                {
				idataParameter	= EntityDLO.AddParameter(command, isReusingCmd, ":" + String.Format("PriceLevelName{0}", i), DbType.String, dho.PriceLevel[i - 1].Name);
				idataParameter	= EntityDLO.AddParameter(command, isReusingCmd, ":" + String.Format("PriceLevel{0}", i), DbType.Int16, (short)(dho.PriceLevel[i - 1].Level));
				idataParameter	= EntityDLO.AddParameter(command, isReusingCmd, ":" + String.Format("CalculationBase{0}", i), DbType.Int16, (short)(dho.PriceLevel[i - 1].CalculationBase));
				idataParameter	= EntityDLO.AddParameter(command, isReusingCmd, ":" + String.Format("Operation{0}", i), DbType.Int16, (short)(dho.PriceLevel[i - 1].Operation));
				idataParameter	= EntityDLO.AddParameter(command, isReusingCmd, ":" + String.Format("Rounding{0}", i), DbType.Int16, (short)(dho.PriceLevel[i - 1].Rounding));
				// The four decimals per price level get precision 39 and scale 19, the same
				// settings as on insert.
				idataParameter	= EntityDLO.AddParameter(command, isReusingCmd, ":" + String.Format("IncDecValue{0}", i), DbType.Decimal, dho.PriceLevel[i - 1].IncDecValue);
                idataParameter.Precision = 39;
                idataParameter.Scale = 19;
				idataParameter	= EntityDLO.AddParameter(command, isReusingCmd, ":" + String.Format("RoundToCent{0}", i), DbType.Decimal, dho.PriceLevel[i - 1].RoundToCent);
                idataParameter.Precision = 39;
                idataParameter.Scale = 19;
				idataParameter	= EntityDLO.AddParameter(command, isReusingCmd, ":" + String.Format("UnitPrice{0}", i), DbType.Decimal, dho.PriceLevel[i - 1].UnitPrice);
                idataParameter.Precision = 39;
                idataParameter.Scale = 19;
				idataParameter	= EntityDLO.AddParameter(command, isReusingCmd, ":" + String.Format("InvCalculationBase{0}", i), DbType.Decimal, dho.PriceLevel[i - 1].InvCalculationBase);
                idataParameter.Precision = 39;
                idataParameter.Scale = 19;
				idataParameter	= EntityDLO.AddParameter(command, isReusingCmd, ":" + String.Format("Enabled{0}", i), DbType.Int32, dho.PriceLevel[i - 1].Enabled);
                }
				// These eleven trailing parameters follow the last eleven "?" markers of the
				// update list one for one.
				idataParameter	= EntityDLO.AddParameter(command, isReusingCmd, ":" + "AllowDupUpcSkuVal", DbType.Byte, dho.AllowDuplicateUpcSku);
				idataParameter	= EntityDLO.AddParameter(command, isReusingCmd, ":" + "IncPOOnQtyAvail", DbType.Byte, (byte)(dho.IncludePOWhenCalcQuantityAvail));
				idataParameter	= EntityDLO.AddParameter(command, isReusingCmd, ":" + "IncWkTkOnQtyAvail", DbType.Byte, (byte)(dho.IncludeWorkTicketWhenCalcQuantityAvail));
				idataParameter	= EntityDLO.AddParameter(command, isReusingCmd, ":" + "fOutStkWarnSalOrder", DbType.UInt16, (ushort)(dho.SalesOrderOutOfStockWarning));
				idataParameter	= EntityDLO.AddParameter(command, isReusingCmd, ":" + "fOutStkWarnSalInv", DbType.UInt16, (ushort)(dho.SalesInvoiceOutOfStockWarning));
				idataParameter	= EntityDLO.AddParameter(command, isReusingCmd, ":" + "bUserDoesNotWantUM", DbType.Byte, dho.UserDoesNotWantUnitOfMeasure);
				idataParameter	= EntityDLO.AddParameter(command, isReusingCmd, ":" + "ATCrtPODropShip", DbType.Byte, dho.AutoCreatePOForDropShip);
				idataParameter	= EntityDLO.AddParameter(command, isReusingCmd, ":" + "ATCrtPONonDropShip", DbType.Byte, dho.AutoCreatePOForNonDropShip);
				idataParameter	= EntityDLO.AddParameter(command, isReusingCmd, ":" + "ATCrtPOWorkTickets", DbType.Byte, dho.AutoCreatePOForWorkTickets);
				idataParameter	= EntityDLO.AddParameter(command, isReusingCmd, ":" + "AlwDupPtNoForVend", DbType.Byte, dho.AllowDuplicatePartNumber);
				// DefaultClass is the last parameter, matching the last column in the update list;
				// 195 parameters are added in all.
				idataParameter	= EntityDLO.AddParameter(command, isReusingCmd, ":" + "DefaultClass", DbType.Int32, dho.DefaultItemClass);
            }
			#endregion
			#region Group SaveInsert or SaveUpdate
			else
			{
				// Any group other than 0 throws, after the base parameters have already been added
				// to the command.
				throw new ApplicationException(
					String.Format("Group {0} is not supported by {1}.",
						groupNumber.ToString(), this.GetType().Name));
			}
			#endregion
		}

		/// <summary>
		/// Gets string of the columns to be updated from the database for the
		/// specified group.
		/// </summary>
		/// <remarks>
		/// This method only returns the column names, the caller will need to
		/// add the WHERE clause to the returned query.
		/// </remarks>
		/// <param name="groupNumber">Information to use to figure out which grouping to update.</param>
		/// <returns>String of columns to update.</returns>
		protected override string GetUpdateColumnsForGroup(int groupNumber)
		{
            // The base update columns come first, in the same order in which the base adds its
            // parameters.
            string result = base.GetUpdateColumnsForGroup(groupNumber);

			// The comma separator is added only after a non-empty base list.
			if (!string.IsNullOrEmpty(result))
			{
				result += ", ";
			}
			#region Group 0
			if (groupNumber == 0)
			{
				// Each "?" is filled by position from AddUpdateCommandParametersForDHO;
				// LastUpdateCounter is set to its parameter plus one, so the counter grows by one
				// on every update.
				result += "\"AcctgModule\" = ?, \"GUID\" = ?, \"LastUpdateCounter\" = ?+1, \"CustomField_Label1\" = ?, \"CustomField_Enabled1\" = ?, \"CustomField_Label2\" = ?, \"CustomField_Enabled2\" = ?, \"CustomField_Label3\" = ?, \"CustomField_Enabled3\" = ?, \"CustomField_Label4\" = ?, \"CustomField_Enabled4\" = ?, \"CustomField_Label5\" = ?, \"CustomField_Enabled5\" = ?, \"ShipViaDesc1\" = ?, \"ShipViaDesc2\" = ?, \"ShipViaDesc3\" = ?, \"ShipViaDesc4\" = ?, \"ShipViaDesc5\" = ?, \"ShipViaDesc6\" = ?, \"ShipViaDesc7\" = ?, \"ShipViaDesc8\" = ?, \"ShipViaDesc9\" = ?, \"ShipViaDesc10\" = ?, \"ClassType1\" = ?, \"DefGLAccount1_0\" = ?, \"DefGLAccount1_1\" = ?, \"DefGLAccount1_2\" = ?, \"DefCost1\" = ?, \"ClassType2\" = ?, \"DefGLAccount2_0\" = ?, \"DefGLAccount2_1\" = ?, \"DefGLAccount2_2\" = ?, \"DefCost2\" = ?, \"ClassType3\" = ?, \"DefGLAccount3_0\" = ?, \"DefGLAccount3_1\" = ?, \"DefGLAccount3_2\" = ?, \"DefCost3\" = ?, \"ClassType4\" = ?, \"DefGLAccount4_0\" = ?, \"DefGLAccount4_1\" = ?, \"DefGLAccount4_2\" = ?, \"DefCost4\" = ?, \"ClassType5\" = ?, \"DefGLAccount5_0\" = ?, \"DefGLAccount5_1\" = ?, \"DefGLAccount5_2\" = ?, \"DefCost5\" = ?, \"ClassType6\" = ?, \"DefGLAccount6_0\" = ?, \"DefGLAccount6_1\" = ?, \"DefGLAccount6_2\" = ?, \"DefCost6\" = ?, \"ClassType7\" = ?, \"DefGLAccount7_0\" = ?, \"DefGLAccount7_1\" = ?, \"DefGLAccount7_2\" = ?, \"DefCost7\" = ?, \"ClassType8\" = ?, \"DefGLAccount8_0\" = ?, \"DefGLAccount8_1\" = ?, \"DefGLAccount8_2\" = ?, \"DefCost8\" = ?, \"ClassType9\" = ?, \"DefGLAccount9_0\" = ?, \"DefGLAccount9_1\" = ?, \"DefGLAccount9_2\" = ?, \"DefCost9\" = ?, \"ClassType10\" = ?, \"DefGLAccount10_0\" = ?, \"DefGLAccount10_1\" = ?, \"DefGLAccount10_2\" = ?, \"DefCost10\" = ?, \"ClassType11\" = ?, \"DefGLAccount11_0\" = ?, \"DefGLAccount11_1\" = ?, \"DefGLAccount11_2\" = ?, \"DefCost11\" = ?, \"ClassType12\" = ?, \"DefGLAccount12_0\" = ?, \"DefGLAccount12_1\" = ?, \"DefGLAccount12_2\" = ?, \"DefCost12\" = ?, \"DefFreightAcnt\" = ?, \"PriceLevelName1\" = ?, \"PriceLevel1\" = ?, \"CalculationBase1\" = ?, \"Operation1\" = ?, \"Rounding1\" = ?, \"IncDecValue1\" = ?, \"RoundToCent1\" = ?, \"UnitPrice1\" = ?, \"InvCalculationBase1\" = ?, \"Enabled1\" = ?, \"PriceLevelName2\" = ?, \"PriceLevel2\" = ?, \"CalculationBase2\" = ?, \"Operation2\" = ?, \"Rounding2\" = ?, \"IncDecValue2\" = ?, \"RoundToCent2\" = ?, \"UnitPrice2\" = ?, \"InvCalculationBase2\" = ?, \"Enabled2\" = ?, \"PriceLevelName3\" = ?, \"PriceLevel3\" = ?, \"CalculationBase3\" = ?, \"Operation3\" = ?, \"Rounding3\" = ?, \"IncDecValue3\" = ?, \"RoundToCent3\" = ?, \"UnitPrice3\" = ?, \"InvCalculationBase3\" = ?, \"Enabled3\" = ?, \"PriceLevelName4\" = ?, \"PriceLevel4\" = ?, \"CalculationBase4\" = ?, \"Operation4\" = ?, \"Rounding4\" = ?, \"IncDecValue4\" = ?, \"RoundToCent4\" = ?, \"UnitPrice4\" = ?, \"InvCalculationBase4\" = ?, \"Enabled4\" = ?, \"PriceLevelName5\" = ?, \"PriceLevel5\" = ?, \"CalculationBase5\" = ?, \"Operation5\" = ?, \"Rounding5\" = ?, \"IncDecValue5\" = ?, \"RoundToCent5\" = ?, \"UnitPrice5\" = ?, \"InvCalculationBase5\" = ?, \"Enabled5\" = ?, \"PriceLevelName6\" = ?, \"PriceLevel6\" = ?, \"CalculationBase6\" = ?, \"Operation6\" = ?, \"Rounding6\" = ?, \"IncDecValue6\" = ?, \"RoundToCent6\" = ?, \"UnitPrice6\" = ?, \"InvCalculationBase6\" = ?, \"Enabled6\" = ?, \"PriceLevelName7\" = ?, \"PriceLevel7\" = ?, \"CalculationBase7\" = ?, \"Operation7\" = ?, \"Rounding7\" = ?, \"IncDecValue7\" = ?, \"RoundToCent7\" = ?, \"UnitPrice7\" = ?, \"InvCalculationBase7\" = ?, \"Enabled7\" = ?, \"PriceLevelName8\" = ?, \"PriceLevel8\" = ?, \"CalculationBase8\" = ?, \"Operation8\" = ?, \"Rounding8\" = ?, \"IncDecValue8\" = ?, \"RoundToCent8\" = ?, \"UnitPrice8\" = ?, \"InvCalculationBase8\" = ?, \"Enabled8\" = ?, \"PriceLevelName9\" = ?, \"PriceLevel9\" = ?, \"CalculationBase9\" = ?, \"Operation9\" = ?, \"Rounding9\" = ?, \"IncDecValue9\" = ?, \"RoundToCent9\" = ?, \"UnitPrice9\" = ?, \"InvCalculationBase9\" = ?, \"Enabled9\" = ?, \"PriceLevelName10\" = ?, \"PriceLevel10\" = ?, \"CalculationBase10\" = ?, \"Operation10\" = ?, \"Rounding10\" = ?, \"IncDecValue10\" = ?, \"RoundToCent10\" = ?, \"UnitPrice10\" = ?, \"InvCalculationBase10\" = ?, \"Enabled10\" = ?, \"AllowDupUpcSkuVal\" = ?, \"IncPOOnQtyAvail\" = ?, \"IncWkTkOnQtyAvail\" = ?, \"fOutStkWarnSalOrder\" = ?, \"fOutStkWarnSalInv\" = ?, \"bUserDoesNotWantUM\" = ?, \"ATCrtPODropShip\" = ?, \"ATCrtPONonDropShip\" = ?, \"ATCrtPOWorkTickets\" = ?, \"AlwDupPtNoForVend\" = ?, \"DefaultClass\" = ?";
			}
			#endregion
			#region Group SaveInsert or SaveUpdate
			else
			{
				// Unsupported groups throw, so no partial assignment list is returned.
				throw new ApplicationException(
					String.Format("Group {0} is not supported by {1}.",
						groupNumber.ToString(), this.GetType().Name));
			}
			#endregion

			// The returned text holds only the assignments; the WHERE clause is added by the
			// caller.
			return result;
		}
		/// <summary>
		/// Constructs the where clause, combining the base clause with the InvDefaults filter.
		/// </summary>
		/// <returns>The combined where clause.</returns>
		protected override string GetWhereClause()
		{
            // The base clause is kept and combined with the module filter rather than replaced.
            string whereClause = base.GetWhereClause();

            string filter = String.Empty;
            // The same condition as WhereFilter, written here as its own literal.
            filter = "AcctgModule = 7";

            // With an empty or null base clause the filter alone is used, giving "AcctgModule =
            // 7".
            if (string.IsNullOrEmpty(whereClause))
            {
                whereClause = filter;
            }
            else
            {
                // Both sides are put in parentheses so that OR terms in the base clause cannot
                // bind to the filter: a base of "X" gives "(X) AND (AcctgModule = 7)".
                whereClause = String.Format("({0}) AND ({1})", whereClause, filter);
            }

            // The module condition is always part of the result, whatever the base returned.
            return whereClause;
		}
        #region Singleton pattern
        /// <summary>
        /// The Global InvDefaultsDLO Class.
        /// </summary>
        private static volatile InvDefaultsDLO s_DLO;

        /// <summary>
        /// Have an lock object for a thread-safe singleton.
        /// </summary>
        private static object s_syncRoot = new Object();
        #endregion
    }
}
