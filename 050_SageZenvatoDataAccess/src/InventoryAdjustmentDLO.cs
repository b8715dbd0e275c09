using System;
using System.Collections.Generic;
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
    /// Data Layer Object for <see cref="InventoryAdjustmentDLO"/>.
    /// </summary>
    /// <seealso cref="Sage.Zenvato.DataAccess.InventoryAdjustmentDLO"/>
    public class InventoryAdjustmentDLO
            : TransactionDLO
    {
        /// <summary>
        /// Protected default constructor.
        /// <remarks>
        /// This prevents other classes from instantiating
        /// a copy of this class. Only this DLO may instantiate
        /// itself.
        /// </remarks>
        /// </summary>
        protected InventoryAdjustmentDLO()
        {
        }

        ///<summary>
        /// Get a where clause used within SELECT statements to restrict
        /// which rows are being handled by this DLO. It holds the condition
        /// alone: the callers put the 'WHERE' or 'AND' of the SQL statement
        /// before it.
        /// </summary>
        protected override string WhereFilter
        {
            // Produces a bare comparison with no leading WHERE keyword, for example
            // "JrnlKey_Journal" = 7, so only rows whose journal column holds 7 are handled by this
            // DLO.
            get
            {
                // The column name comes from ColumnNameFromEnum, so renaming the
                // JournalKey_Journal mapping there changes this filter as well.
                return string.Format(
                    "\"{0}\" = {1}",
                    this.ColumnNameFromEnum(InventoryAdjustmentProperty.JournalKey_Journal),
                    (ushort)7
                    );
            }
        }

        /// <summary>
        /// Create a new <see cref="Sage.Zenvato.DataAccess.InventoryAdjustmentDHO"/>.
        /// </summary>
        /// <returns></returns>
        public override EntityDHO CreateDHO()
        {
            return new InventoryAdjustmentDHO();
        }

        /// <summary>
        /// Get the name of the database column based on the enumeration given.
        /// </summary>
        /// <param name="value">The enumeration value representing the column.</param>
        /// <returns>
        ///     Returns the name of the column, or <see langword="null"/> if the column
        ///     name does not exist.
        /// </returns>
        public override string ColumnNameFromEnum(Enum value)
        {
            // Stays null for any member not listed below, which is how callers learn that a
            // property has no column.
            string ret = null;
            // Unboxing to InventoryAdjustmentProperty throws InvalidCastException when the value
            // is a member of a different enum type, so only this DLO's property enum may be
            // passed.
            switch ((InventoryAdjustmentProperty)value)
            {
                case InventoryAdjustmentProperty.GLAcntNumber:
                    ret = "GLAcntNumber";
                    break;
                case InventoryAdjustmentProperty.IsBegBal:
                    ret = "IsBegBal";
                    break;
                case InventoryAdjustmentProperty.JournalGUID:
                    ret = "JournalGUID";
                    break;
                case InventoryAdjustmentProperty.JournalKey_Journal:
                    ret = "JrnlKey_Journal";
                    break;
                case InventoryAdjustmentProperty.JournalKey_Partner:
                    ret = "JrnlKey_Partner";
                    break;
                case InventoryAdjustmentProperty.JournalKey_Period:
                    ret = "JrnlKey_Per";
                    break;
                case InventoryAdjustmentProperty.JournalKey_Shadow:
                    ret = "JrnlKey_Shadow";
                    break;
                case InventoryAdjustmentProperty.JournalKey_TrxNumber:
                    ret = "JrnlKey_TrxNumber";
                    break;
                // Several properties map to columns whose names differ from their own: Date to
                // TransactionDate, RecordNumber to CustVendId, Revision to LastUpdateCounter,
                // LastSavedAt to LastPostedAt. Keep these pairs identical to
                // ColumnNameFromProperty.
                case InventoryAdjustmentProperty.LedgerKey_Date:
                    ret = "TransactionDate";
                    break;
                case InventoryAdjustmentProperty.LedgerKey_Module:
                    ret = "Module";
                    break;
                case InventoryAdjustmentProperty.LedgerKey_RecordNumber:
                    ret = "CustVendId";
                    break;
                case InventoryAdjustmentProperty.MainAmount:
                    ret = "MainAmount";
                    break;
                case InventoryAdjustmentProperty.PostOrder:
                    ret = "PostOrder";
                    break;
                case InventoryAdjustmentProperty.RecurNumber:
                    ret = "RecurNumber";
                    break;
                case InventoryAdjustmentProperty.Recurr2:
                    ret = "Recurr2";
                    break;
                case InventoryAdjustmentProperty.Reference:
                    ret = "Reference";
                    break;
                case InventoryAdjustmentProperty.Revision:
                    ret = "LastUpdateCounter";
                    break;
                case InventoryAdjustmentProperty.SalesTaxCode:
                    ret = "SalesTaxCode";
                    break;
                case InventoryAdjustmentProperty.TrxIsPosted:
                    ret = "TrxIsPosted";
                    break;
                case InventoryAdjustmentProperty.TrxVoidedBy:
                    ret = "TrxVoidedBy";
                    break;
                case InventoryAdjustmentProperty.LastSavedAt:
                    ret = "LastPostedAt";
                    break;
                case InventoryAdjustmentProperty.ExtendedType:
                    ret = "JrnlTypeEx";
                    break;
                case InventoryAdjustmentProperty.JournalEx:
                    ret = "JournalEx";
                    break;
                case InventoryAdjustmentProperty.Description:
                    ret = "Description";
                    break;

            }
            return ret;
        }

        /// <summary>
        /// Get the name of the database column based on the property name given.
        /// </summary>
        /// <param name="propertyName">The property name to get the database column name for.</param>
        /// <returns>
        ///     Returns the name of the column, or <see langword="null"/> if the column
        ///     name does not exist.
        /// </returns>
        public override string ColumnNameFromProperty(string propertyName)
        {
            // This must stay in step with ColumnNameFromEnum. Each property name string here has
            // to produce the same column as the enum member of the same name.
            string ret = null;
            // The match is an exact, case-sensitive string comparison, and a null name returns
            // null.
            switch (propertyName)
            {
                case "GLAcntNumber":
                    ret = "GLAcntNumber";
                    break;
                case "IsBegBal":
                    ret = "IsBegBal";
                    break;
                case "JournalGUID":
                    ret = "JournalGUID";
                    break;
                case "JournalKey_Journal":
                    ret = "JrnlKey_Journal";
                    break;
                case "JournalKey_Partner":
                    ret = "JrnlKey_Partner";
                    break;
                case "JournalKey_Period":
                    ret = "JrnlKey_Per";
                    break;
                case "JournalKey_Shadow":
                    ret = "JrnlKey_Shadow";
                    break;
                case "JournalKey_TrxNumber":
                    ret = "JrnlKey_TrxNumber";
                    break;
                case "LedgerKey_Date":
                    ret = "TransactionDate";
                    break;
                case "LedgerKey_Module":
                    ret = "Module";
                    break;
                case "LedgerKey_RecordNumber":
                    ret = "CustVendId";
                    break;
                case "MainAmount":
                    ret = "MainAmount";
                    break;
                case "PostOrder":
                    ret = "PostOrder";
                    break;
                case "RecurNumber":
                    ret = "RecurNumber";
                    break;
                case "Recurr2":
                    ret = "Recurr2";
                    break;
                case "Reference":
                    ret = "Reference";
                    break;
                case "Revision":
                    ret = "LastUpdateCounter";
                    break;
                case "SalesTaxCode":
                    ret = "SalesTaxCode";
                    break;
                case "TrxIsPosted":
                    ret = "TrxIsPosted";
                    break;
                case "TrxVoidedBy":
                    ret = "TrxVoidedBy";
                    break;
                case "LastSavedAt":
                    ret = "LastPostedAt";
                    break;
                case "ExtendedType":
                    ret = "JrnlTypeEx";
                    break;
                case "JournalEx":
                    ret = "JournalEx";
                    break;
                case "Description":
                    ret = "Description";
                    break;
            }
            return ret;
        }

        /// <summary>
        /// Append the parameters definitions for the <paramref name="dho"/>
        /// that are required for insert, update, and delete statements.
        /// <para/>
        /// This sets up the correctness of each parameter needed for
        /// all data modifications and SELECT lookups for a particular
        /// DHO. The value <b>can not</b> be <see langword="null"/> or
        /// <see cref="DBNull.Value"/>, but can represent such a data
        /// type to the database.
        /// <para/>
        /// The <paramref name="command"/> given is appended with the
        /// parameter to the
        /// <see cref="IDbCommand.Parameters">Parameters</see>
        /// property.
        /// <para/>
        /// This must only handle <b>value parameters</b>,
        /// that is, it has a value representing the member variable/property
        /// for which it is assigned to in DML statements. Therefore, it
        /// never handles the following enumeration types in a
        /// <see cref="PropertySortOrder"/>:
        /// <list type="bullet">
        /// <item><see cref="Enum"/> - Any scalar types derived off of Enum *</item>
        /// <item><see cref="KeyInfoBase"/></item>
        /// <item><see cref="PropertyNull"/></item>
        /// </list>
        /// <para/>
        /// * <b>Note:</b><br/>
        /// The ONLY time this should handle a <see cref="PropertySortOrder.Property"/>
        /// enumeration is for Enum types that is NOT a scalar on the given
        /// <paramref name="dho"/> which would indicate something like a
        /// a series of bit flags, or really some unknown construct.
        /// </summary>
        /// <param name="command">The object to which the parameters will be appended.</param>
        /// <param name="parameterName">The name of the parameter to create and append to to the parameters.</param>
        /// <param name="sortOrder">The sort order from which this parameter is being derived from.</param>
        /// <param name="dho">The DHO to get the parameter generated from.</param>
        /// <returns>The database parameter created.</returns>
        protected override IDbDataParameter AppendValueParameter(
            IDbCommand command, string parameterName,
            PropertySortOrder sortOrder, EntityDHO dho)
        {
            // The cast throws if a DHO of another type is passed, so only DHOs created by
            // CreateDHO belong here.
            InventoryAdjustmentDHO thisDHO = (InventoryAdjustmentDHO)dho;

            // The parameter is created fresh on each call and never reused. Each case sets its own
            // DbType, and also Size or Precision/Scale where the column needs them.
            IDbDataParameter param = command.CreateParameter();

            // Only value properties are handled here. Any member not listed reaches the default
            // case and throws instead of adding a parameter with no type.
            switch ((InventoryAdjustmentProperty)sortOrder.Property)
            {
                case InventoryAdjustmentProperty.GLAcntNumber:
                    param.Value = thisDHO.GLAcntNumber;
                    param.DbType = DbType.Int32;
                    break;
                case InventoryAdjustmentProperty.IsBegBal:
                    param.Value = thisDHO.IsBegBal;
                    param.DbType = DbType.Byte;
                    break;
                case InventoryAdjustmentProperty.JournalGUID:
                    param.Value = thisDHO.JournalGUID.ToByteArray();
                    param.DbType = DbType.Binary;
                    // Sixteen is the byte length of a Guid.
                    param.Size = 16;
                    break;
                case InventoryAdjustmentProperty.JournalKey_Journal:
                    // Note:  Do not modify this value nor perform validation on
                    //        this value number because we do not want to introduce
                    //        any side effects during persistence that the caller
                    //        was not expecting.
                    //
                    // Reasoning:  peaw_InventoryAdjustments is intended to be a direct
                    //             record to record match in terms of the primary key.
                    //             Otherwise, you will more than likely duplicate any
                    //             reference of ULONG_MAX and never update the necessary
                    //             record that has been duplicated.
                    param.Value = thisDHO.JournalKey.Journal;
                    // The key parts are bound as unsigned types matching the key tuple read back
                    // in GetKeyFromReader: Journal as UInt16, Period as UInt16, TrxNumber as
                    // UInt32.
                    param.DbType = DbType.UInt16;
                    break;
                case InventoryAdjustmentProperty.JournalKey_Partner:
                    // NOTE:  Do not modify this unless you want to break uniqueness of
                    //        the key on the database.
                    param.Value = thisDHO.JournalKey.Partner;
                    param.DbType = DbType.Byte;
                    break;
                case InventoryAdjustmentProperty.JournalKey_Period:
                    // NOTE:  Do not modify this unless you want to break uniqueness of
                    //        the key on the database.
                    param.Value = thisDHO.JournalKey.Period;
                    param.DbType = DbType.UInt16;
                    break;
                case InventoryAdjustmentProperty.JournalKey_Shadow:
                    // Note:  Do not modify this value nor perform validation on
                    //        this value number because we do not want to introduce
                    //        any side effects during persistence that the caller
                    //        was not expecting.
                    //
                    // Reasoning:  peaw_InventoryAdjustments is intended to be a direct
                    //             record to record match in terms of the primary key.
                    //             Otherwise, you will more than likely duplicate any
                    //             reference of ULONG_MAX and never update the necessary
                    //             record that has been duplicated.
                    param.Value = thisDHO.JournalKey.Shadow;
                    param.DbType = DbType.Byte;
                    break;
                case InventoryAdjustmentProperty.JournalKey_TrxNumber:
                    // Note:  Do not modify this value nor perform validation on
                    //        this value number because we do not want to introduce
                    //        any side effects during persistence that the caller
                    //        was not expecting.
                    //
                    // Reasoning:  peaw_InventoryAdjustments is intended to be a direct
                    //             record to record match in terms of the primary key.
                    //             Otherwise, you will more than likely duplicate any
                    //             reference of ULONG_MAX and never update the necessary
                    //             record that has been duplicated.
                    param.Value = thisDHO.JournalKey.TrxNumber;
                    param.DbType = DbType.UInt32;
                    break;
                case InventoryAdjustmentProperty.LedgerKey_Date:
                    param.Value = thisDHO.LedgerKey.Date;
                    param.DbType = DbType.Date;
                    break;
                case InventoryAdjustmentProperty.LedgerKey_Module:
                    param.Value = thisDHO.LedgerKey.Module;
                    param.DbType = DbType.String;
                    // A one-character module code. A longer value must not be assumed to fit this
                    // column.
                    param.Size = 1;
                    break;
                case InventoryAdjustmentProperty.LedgerKey_RecordNumber:
                    // Note:  Do not modify this value nor perform validation on
                    //        this value number because we do not want to introduce
                    //        any side effects during persistence that the caller
                    //        was not expecting.
                    //
                    // Reasoning:  peaw_InventoryAdjustments is intended to be a direct
                    //             record to record match in terms of the primary key.
                    //             Otherwise, you will more than likely duplicate any
                    //             reference of WELVIVIO_MAXREC and never update the necessary
                    //             record that has been duplicated.
                    param.Value = thisDHO.LedgerKey.RecordNumber;
                    param.DbType = DbType.UInt32;
                    break;
                case InventoryAdjustmentProperty.MainAmount:
                    param.Value = thisDHO.MainAmount;
                    param.DbType = DbType.Decimal;
                    // Precision 39 with scale 19 leaves 20 digits before the decimal point, so the
                    // amount column keeps 19 fractional digits.
                    param.Precision = 39;
                    param.Scale = 19;
                    break;
                case InventoryAdjustmentProperty.PostOrder:
                    param.Value = thisDHO.PostOrder;
                    param.DbType = DbType.Int32;
                    break;
                case InventoryAdjustmentProperty.RecurNumber:
                    param.Value = thisDHO.RecurNumber;
                    param.DbType = DbType.UInt32;
                    break;
                case InventoryAdjustmentProperty.Recurr2:
                    param.Value = thisDHO.Recurr2;
                    param.DbType = DbType.UInt16;
                    break;
                case InventoryAdjustmentProperty.Reference:
                    param.Value = thisDHO.Reference;
                    param.DbType = DbType.String;
                    // The Sizes for Reference (20), SalesTaxCode (8) and Description (30) declare
                    // the column widths of those text fields.
                    param.Size = 20;
                    break;
                case InventoryAdjustmentProperty.Revision:
                    param.Value = thisDHO.Revision;
                    param.DbType = DbType.UInt32;
                    break;
                case InventoryAdjustmentProperty.SalesTaxCode:
                    param.Value = thisDHO.SalesTaxCode;
                    param.DbType = DbType.String;
                    param.Size = 8;
                    break;
                case InventoryAdjustmentProperty.TrxIsPosted:
                    param.Value = thisDHO.TrxIsPosted;
                    param.DbType = DbType.Byte;
                    break;
                case InventoryAdjustmentProperty.TrxVoidedBy:
                    param.Value = thisDHO.TrxVoidedBy;
                    // NOTE:  Use UInt32 for all persistence, eventhough this is really
                    //        type EntityID.  This does not alter any assumptions of
                    //        the data access layer.
                    param.DbType = DbType.UInt32;
                    break;
                case InventoryAdjustmentProperty.LastSavedAt:
                    param.Value = thisDHO.LastSavedAt;
                    param.DbType = DbType.DateTime;
                    break;
                case InventoryAdjustmentProperty.ExtendedType:
                    param.Value = thisDHO.ExtendedType;
                    param.DbType = DbType.UInt32;
                    break;
                case InventoryAdjustmentProperty.JournalEx:
                    param.Value = thisDHO.JournalEx;
                    param.DbType = DbType.UInt16;
                    break;
                case InventoryAdjustmentProperty.Description:
                    param.Value = thisDHO.Description;
                    param.DbType = DbType.String;
                    param.Size = 30;
                    break;
                default:
                    // The framework's contract in the summary means this should only be reached
                    // for a property that was not added to the switch.
                    throw new InvalidCastException("Unknown property given.");
            }
            // The name is assigned after the switch, so every case gets the caller's name and the
            // parameter is appended exactly once.
            param.ParameterName = parameterName;
            command.Parameters.Add(param);
            return param;
        }

        /// <summary>
        /// Lookup the column name to store the key given.
        /// </summary>
        /// <param name="key">The key requested to be stored for this data group.</param>
        /// <returns>The database column name of this DLO the key should be stored in.</returns>
        protected override string[] LookupKeyColumnNames(KeyInfoBase key)
        {
            // Each recognised key type maps to the columns that hold its fields. The column order
            // must match the field order of the key.
            string[] cols = null;
            if (key is KeyInfo<UInt16, JournalType, UInt32, UInt32, UInt16>)
            {
                // The order is Shadow, Journal, Period, TrxNumber, Partner. GetKeyFromReader reads
                // ordinals 0 to 4 in this same order, so reordering one without the other
                // mismatches the key fields.
                cols = new string[] {
                    "JrnlKey_Shadow",
                    "JrnlKey_Journal",
                    "JrnlKey_Per",
                    "JrnlKey_TrxNumber",
                    "JrnlKey_Partner"
                };
            }
            else if (key is KeyInfo<Int32>)
            {
                // A single Int32 key is a PostOrder. DeleteChildrenOf builds such keys to find
                // detail lines.
                cols = new string[] {
                    "PostOrder"
                };
            }
            else if (key is KeyInfo<Guid>)
            {
                cols = new string[] {
                    "JournalGUID"
                };
            }
            else
            {
                Log.Error(LogFile.LogCategory.DataAccess,
                          "Bad key type given for InventoryAdjustment");

                // The error is logged before throwing, so an unsupported key type shows up in the
                // data-access log even when a caller catches the exception.
                throw new ArgumentException("Unknown key type", "key");
            }
            return cols;
        }

        /// <summary>
        /// This queries the <paramref name="reader"/> for the current record, and
        ///  returns a new instance of the <see cref="KeyInfoBase"/> with the field
        /// values matching the SQL column values, querying from column ordinal 0.
        /// </summary>
        /// <param name="reader">The database record to query data from.</param>
        /// <param name="keyInfoType">
        ///     The actual type of <see cref="KeyInfoBase"/> to instantiate.
        ///     <see langword="null"/> is returned in this case if the type
        ///     is not supported.  EVERYONE DOES NOT SUPPORT THIS FOR ALL
        ///     IMPLEMENTATIONS.
        /// </param>
        /// <returns>
        ///     Returns an instance of <see cref="KeyInfoBase"/> that is unique
        ///     for exactly one record in the reader, or <see langword="null"/>
        ///     if not possible.
        /// </returns>
        protected override KeyInfoBase GetKeyFromReader(IDataRecord reader,
                KeyInfoBase keyInfoType)
        {
            // Only the five-part journal key is decoded here. Every other key type is left to the
            // base implementation, which may return null.
            KeyInfoBase ret = null;

            if (keyInfoType is KeyInfo<UInt16, JournalType, UInt32, UInt32, UInt16>)
            {
                ushort shadow;
                JournalType journal;
                ushort period;
                uint trxNumber;
                ushort partner;

                // The ordinals assume the SELECT listed the key columns in the order given by
                // LookupKeyColumnNames, starting at ordinal 0.
                shadow = GetByte(reader, 0);
                // The journal column is read as UInt16 and cast to JournalType, matching the
                // UInt16 DbType used when it is written.
                journal = (JournalType)GetUInt16(reader, 1);
                period = GetUInt16(reader, 2);
                trxNumber = GetUInt32(reader, 3);
                // Shadow and Partner are stored as single bytes and widened to ushort to fit the
                // key's UInt16 slots.
                partner = GetByte(reader, 4);

                ret = new KeyInfo<UInt16, JournalType, UInt32, UInt32, UInt16>(
                          shadow, journal, period, trxNumber, partner);
            }
            else
            {
                ret = base.GetKeyFromReader(reader, keyInfoType);
            }
            return ret;
        }

        /// <summary>
        /// Fill the <paramref name="baseDHO"/> (which is guaranteed to
        /// have been created via a call to
        /// <see cref="EntityDLO.CreateDHO()" />) from the current database
        /// record.
        /// <para/>
        /// As stated in DESIGN of this software, the database model
        /// <b>CAN</b> differ from the class model.  Having said that,
        /// this method is responsible for mapping a database value into
        /// the class model.
        /// </summary>
        /// <param name="groupNumber">The associated group number to fill that corresponds to how the DHO is defined.</param>
        /// <param name="record">The database record to fill <paramref name="baseDHO"/> with the database record data.</param>
        /// <param name="baseDHO">The object to fill the properties in.</param>
        /// <param name="currentColumn">The current column index that is being looked at.</param>
        protected override void FillDHOFromReader(int groupNumber,
                                                  IDataRecord record,
                                                  EntityDHO baseDHO,
                                                  ref int currentColumn)
        {
            // The base fills the shared columns first and moves currentColumn past them, so this
            // method starts after them.
            base.FillDHOFromReader(groupNumber, record, baseDHO, ref currentColumn);

            InventoryAdjustmentDHO thisDHO = (InventoryAdjustmentDHO)baseDHO;

            // Group 0 is the only group this DHO defines. Once it is loaded, the object is marked
            // unchanged so a freshly read record is not treated as modified.
            if (groupNumber == 0)
            {
                thisDHO.IsUnchanged = true;
            }
            else
            {
                // Any other group number is a caller error and fails loudly rather than leaving
                // the DHO partly filled.
                throw new ApplicationException(string.Format(
                          "Group {0} is not supported by {1}.",
                          groupNumber.ToString(),
                          this.GetType().Name));
            }
        }

        /// <summary>
        /// Get the SELECT SQL fragment that defines the columns that represent
        /// a particular data group specified by the <paramref name="groupNumber"/>.
        /// 
        /// Do not return an empty or null string for the select field.
        /// </summary>
        /// <param name="groupNumber">
        ///     The group to retrieve the SELECT fields for.
        /// </param>
        /// <returns>The SELECT fields for the particular group.</returns>
        protected override string SelectFieldsForGroup(Int32 groupNumber)
        {
            // No extra columns are added; every selected field comes from the base transaction
            // layout.
            string requestedColumns = base.SelectFieldsForGroup(groupNumber);

            return requestedColumns;
        }

        /// <summary>
        /// Set the insertion command database parameters for the given
        /// <paramref name="baseDHO"/>.
        /// 
        /// Note that <paramref name="command"/> may be an object that is reused, and
        /// thus may have side-effects left over from a previous usage of the object.
        /// In order to avoid problems, this method should check/set those parameter
        /// items that are none default values.
        /// </summary>
        /// <param name="baseDHO">
        ///     The DHO object to get parameter values from for persistence.
        /// </param>
        /// <param name="command">
        ///     The command object to add the insertion parameters to.
        /// </param>
        /// <param name="dbOperation">
        ///     The database operation context associated to this command and DHO.
        /// </param>
        /// <param name="isReusingCmd">
        ///     <see langword="true"/> indicates that <paramref name="command"/> is
        ///     reused and therefore contains values across iterative calls to this
        ///     method.  Use this information to determine whether it is necessary
        ///     to tweak certain database persistence modifiers.
        ///     <see langword="false"/> indicates that <paramref name="command"/>
        ///     is clean of any previously used parameters.
        /// </param>
        protected override void AddInsertCommandParametersForDHO(EntityDHO baseDHO,
                IDbCommand command, DbOperationContext dbOperation,
                bool isReusingCmd)
        {
            // Every insert parameter comes from the base. Nothing derived is added, so a reused
            // command gets no extra parameters here.
            base.AddInsertCommandParametersForDHO(baseDHO, command, dbOperation, isReusingCmd);

            // NOTE:  The base DLO handles this.  We don't really care about the
            //        values from the derived DHO, so we're done.
        }

        /// <summary>
        /// Set the update command database parameters for the given
        /// <paramref name="baseDHO"/>.
        /// 
        /// Note that <paramref name="command"/> may be an object that is reused, and
        /// thus may have side-effects left over from a previous usage of the object.
        /// In order to avoid problems, this method should check/set those parameter
        /// items that are none default values.
        /// </summary>
        /// <param name="groupNumber">
        ///     The private group number index to use when performing the lookup
        ///     for the update.  This value will correspond to the
        ///     number(s) returned from
        ///     <see cref="EntityDLO.GetGroupNumber(String)"/>, or
        ///     <code>-1</code> to apply to <b>all</b> group numbers.
        /// </param>
        /// <param name="baseDHO">
        ///     The DHO object to get parameter values from for persistence.
        /// </param>
        /// <param name="command">
        ///     The command object to add the update parameters to.
        /// </param>
        /// <param name="dbOperation">
        ///     The database operation context associated to this command and DHO.
        /// </param>
        /// <param name="isReusingCmd">
        ///     <see langword="true"/> indicates that <paramref name="command"/> is
        ///     reused and therefore contains values across iterative calls to this
        ///     method.  Use this information to determine whether it is necessary
        ///     to tweak certain database persistence modifiers.
        ///     <see langword="false"/> indicates that <paramref name="command"/>
        ///     is clean of any previously used parameters.
        /// </param>
        protected override void AddUpdateCommandParametersForDHO(Int32 groupNumber,
                EntityDHO baseDHO, IDbCommand command, DbOperationContext dbOperation,
                bool isReusingCmd)
        {
            // Updates likewise rely entirely on the base parameters for every group number,
            // including -1.
            base.AddUpdateCommandParametersForDHO(groupNumber, baseDHO, command, dbOperation, isReusingCmd);
        }

        /// <summary>
        /// Get the SQL UPDATE/SET/VALUES fragment that defines the columns
        /// that represent a particular data group specified by the
        /// <paramref name="groupNumber"/>.
        /// <remarks>
        /// Inherited classes may wish to override this method to add their
        /// columns to the result string AFTER calling the base classes implementation.
        /// That is, base.GetUpdateColumnsForGroup() should be called before
        /// doing any processing.
        /// </remarks>
        /// </summary>
        /// <param name="groupNumber">
        ///     The group to retrieve the statement fields for.
        /// </param>
        /// <returns>The fields for the particular group statement.</returns>
        protected override string GetUpdateColumnsForGroup(Int32 groupNumber)
        {
            // The update column list is the base list unchanged, which keeps it consistent with
            // the parameters added by the base.
            string cols = base.GetUpdateColumnsForGroup(groupNumber);

            return cols;
        }

        /// <summary>
        /// Delete the child persistence objects of parents that match a particular
        /// <paramref name="dboType">database operation type</paramref>.
        /// 
        /// The parent key(s) tell us which child DLOs own data relationships to a
        /// particular parent.
        /// 
        /// This method is useful for getting rid of child dependencies before
        /// performing a database operation on the parent.  It helps to remove orphaned
        /// children records (and other such database clean-up operations) that
        /// otherwise would not get taken care of without developer intervention.
        /// </summary>
        /// <param name="parentKeys">
        ///     A set of unique database keys for the parent DLO
        ///     type to find, match, and delete all child DHO objects from the database.
        /// 
        ///     Note that these keys must all be of the
        ///     <see cref="Sage.SBD.ACS.Framework.DataTypes.KeyInfo{T}"/>/
        ///     <see cref="KeyInfoBase"/>.
        /// </param>
        /// <param name="dbOperation">
        ///     The database operation context associated to the parent of this
        ///     delete operation.
        /// </param>
        public override int DeleteChildrenOf(List<KeyInfoBase> parentKeys,
                                       DbOperationContext dbOperation)
        {
            // Returns 0 when the list is empty or when no PostOrder matches. A null list throws on
            // Count.
            int ret = 0;

            if (parentKeys.Count > 0)
            {
                Log.Debug(LogFile.LogCategory.DataAccess,
                          "Deleting children of InventoryAdjustment parents");

                //
                // 1. First, get all of the PostOrders based on
                //    the key given.
                //
                List<KeyInfoBase> pos = new List<KeyInfoBase>();
                // Step 1 collects PostOrder values from the adjustment table. The detail lines are
                // keyed by PostOrder rather than by the parent keys that were passed in.
                using (IDbCommand cmd = dbOperation.CreateCommand())
                {
                    StringBuilder sqlBldr = new StringBuilder();

                    sqlBldr.AppendFormat("SELECT \"PostOrder\" FROM {0}",
                        DbManager.Instance.FormatTableName(this.TableName));
                    cmd.CommandType = CommandType.Text;

                    // All of the keys should match eachother in terms of having the same number of columns and
                    // data types.  Therefore, we can use the lastKey and not worry about blowing stuff off.
                    KeyInfoBase lastKey = null;

                    // firstInsert is passed by ref, so AppendKeyToWhereClause clears it. The
                    // opening of the WHERE clause is therefore written only once, before the first
                    // key.
                    bool firstInsert = true;
                    foreach (KeyInfoBase key in parentKeys)
                    {
                        // The last key is kept to close the clause. This relies on every key in
                        // the list having the same type and column layout.
                        lastKey = key;
                        if (firstInsert)
                        {
                            // Fills the sql builder with the initial keyword (e.g. WHERE) and any opening '(' grouping
                            // characters with some index comparison operators defined for a particular key type.
                            this.AppendStartOfWhereClause(sqlBldr, key);
                        }

                        // Each key's values are added as command parameters instead of being
                        // written into the SQL text.
                        this.AppendKeyToWhereClause(sqlBldr, false, key, cmd, ref firstInsert);
                    }

                    // Prints the end of the where clause as right parenthesis tokens.
                    this.AppendEndOfWhereClause(sqlBldr, lastKey);

                    cmd.CommandText = sqlBldr.ToString();

                    // The pre- and post-execute hooks surround the reader so the select runs
                    // inside the parent's operation context.
                    this.PreExecuteCommand(DbOperationType.Select, null, 0, dbOperation,
                                           cmd);
                    using (IDataReader reader = cmd.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            // Only column 0 is selected, and it is read as Int32, matching the
                            // PostOrder key type accepted by LookupKeyColumnNames.
                            KeyInfo<Int32> postOrder = new KeyInfo<Int32>(
                                GetInt32(reader, 0));

                            pos.Add(postOrder);
                        }
                    }
                    this.PostExecuteCommand(DbOperationType.Select, null, 0, dbOperation,
                                            cmd);
                }

                //
                // 2. Then, delete any of the children {detail/serials} in one shot.
                //
                if (pos.Count > 0)
                {
                    // All detail lines for every collected PostOrder are removed in one call, and
                    // that call's count is what this method returns.
                    ret += InventoryAdjustmentDetailDLO.Instance.DeleteForParents(this.GetType(),
                                       pos, dbOperation);
                }
            }

            return ret;
        }

        /// <summary>
        /// Singleton prop to access a static instance of the DLO.
        /// <para/>
        /// <b>NOTE:</b>
        /// If using this to access a DLO derived class, you must hide the instance
        /// with a new/shadow property, that calls this base Instance method.  This
        /// sets the static instance to the derived class type rather than the base
        /// class type.
        /// </summary>
        /// <seealso cref="EntityDLO.Instance"/>
        public static new InventoryAdjustmentDLO Instance
        {
            // This is double-checked locking. The volatile field makes the instance fully visible
            // to other threads once it is set, and the lock ensures only one instance is ever
            // constructed.
            get
            {
                // Lock and check twice/volatile ensures synchronization properties
                if (s_DLO == null)
                {
                    lock (s_syncRoot)
                    {
                        if (s_DLO == null)
                        {
                            // The protected constructor is reachable here, so this getter is the
                            // only place inside this class that creates an instance.
                            s_DLO = new InventoryAdjustmentDLO();
                        }
                    }
                }
                return s_DLO;
            }
        }

        /// <summary>
        /// The volatile, static instance of this class.  Keep in mind that
        /// marking it volatile ensures that all threads see a consistent copy
        /// of this field, and provides certain synchronization abilities.
        /// </summary>
        private static volatile InventoryAdjustmentDLO s_DLO;
        /// <summary>
        /// A private lock object, so no outside code can lock on it and block creation of the
        /// instance.
        /// </summary>
        private static object s_syncRoot = new object();
    }
}
