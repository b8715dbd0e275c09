/*
 * Data layer singleton for cash disbursement detail rows, which it tells apart from other rows in
 * the same table by the Journal column value in WhereFilter. It maps detail properties, given as
 * enum values or as names, to column names, and builds typed command parameters for sort values.
 * It extends the base select, read, insert and update steps with one group (0) holding
 * CustomerRecordNumber and VendorRecordNumber, appended after the base columns so column order and
 * parameter order stay in step. Parents are linked through PostOrder: ResolveParentRelationships
 * copies it onto each child, and DeleteForParents finds and deletes children by matching that
 * PostOrder, removing their own descendants first.
 */
using PropertyEnums = Sage.Zenvato.DataTypes.PropertyEnums;
using System;
using System.Data;
using System.Diagnostics;
using System.Text;
using System.Collections.Generic;

using Sage.DALRONO.RALNONO.Framework.Common;
using Sage.DALRONO.RALNONO.Framework.DataTypes;
using Sage.DALRONO.RALNONO.Framework.DataAccess;
using Sage.DALRONO.RALNONO.Framework.DataAccess.Collections;

using Sage.Zenvato.DataTypes;
using Sage.Zenvato.DataAccess.Collections;

namespace Sage.Zenvato.DataAccess
{
    /// <summary>
    /// A DLO to provide cash disbursement detail data layer support.
    /// </summary>
    public class CashDisbursementDetailDLO : CheckDetailDLO
    {
        /// <summary>
        /// The one shared instance, created lazily by Instance; volatile so a thread that reads it
        /// outside the lock sees a fully published reference.
        /// </summary>
        private static volatile CashDisbursementDetailDLO s_DLO = null;
        /// <summary>
        /// Private lock object used only while creating the singleton, so outside code cannot take
        /// the same lock.
        /// </summary>
        private static Object s_syncRoot = new Object();

        /// <summary>
        /// Create a CashDisbursementDetailDLO.
        /// </summary>
        /// <remarks>
        /// This object is a singleton, use the Instance method instead.
        /// </remarks>
        protected CashDisbursementDetailDLO()
            : base()
        {
        }

        /// <summary>
        /// Filter used for the SELECT statements in this DLO.
        /// </summary>
        protected override string WhereFilter
        {
            // Restricts every SELECT this DLO issues to rows of the cash disbursement journal, so
            // detail rows of other journal types in the same table are not returned.
            get
            {
                // Produces the quoted Journal column name, an equals sign and the numeric value of
                // JournalType.CashDisbursements cast to ushort, for example "\"Journal\" = "
                // followed by that number, with no parameter.
                return string.Format("\"{0}\" = {1}", ColumnNameFromEnum(PropertyEnums.CashDisbursementDetailProperty.Journal), (ushort)JournalType.CashDisbursements);
            }
        }

        /// <summary>
        /// Create a CashDisbursementDetailDHO.
        /// </summary>
        /// <returns>A new CashDisbursementDetailDHO</returns>
        public override EntityDHO CreateDHO()
        {
            // The concrete type returned here is the one that the casts in FillDHOFromReader,
            // AppendValueParameter and the command-parameter methods expect.
            return new CashDisbursementDetailDHO();
        }

        /// <summary>
        /// Convert an enum value into a column name.
        /// </summary>
        /// <param name="value">The enum value.</param>
        /// <returns>The name of the column corresponding to the enum.</returns>
        public override string ColumnNameFromEnum(Enum value)
        {
            // Stays null when the enum value has no case below, so callers get null rather than an
            // exception for an unmapped property.
            string columnName = null;

            // The cast assumes the value is a CashDisbursementDetailProperty; most cases map to a
            // column of the same name, but GUID maps to "rGUID", Revision to "LastUpdateCounter"
            // and IncludeinGL to "IncludeInGL".
            switch ((PropertyEnums.CashDisbursementDetailProperty)value)
            {
                case PropertyEnums.CashDisbursementDetailProperty.Amount: columnName = "Amount"; break;
                case PropertyEnums.CashDisbursementDetailProperty.DateCleared: columnName = "DateCleared"; break;
                case PropertyEnums.CashDisbursementDetailProperty.DistNumber: columnName = "DistNumber"; break;
                case PropertyEnums.CashDisbursementDetailProperty.GLAcntNumber: columnName = "GLAcntNumber"; break;
                case PropertyEnums.CashDisbursementDetailProperty.GUID: columnName = "rGUID"; break;
                case PropertyEnums.CashDisbursementDetailProperty.IncludeinGL: columnName = "IncludeInGL"; break;
                case PropertyEnums.CashDisbursementDetailProperty.Journal: columnName = "Journal"; break;
                case PropertyEnums.CashDisbursementDetailProperty.PostOrder: columnName = "PostOrder"; break;
                // Revision is stored in the LastUpdateCounter column, so any filter or sort on
                // Revision must use that name.
                case PropertyEnums.CashDisbursementDetailProperty.Revision: columnName = "LastUpdateCounter"; break;
                case PropertyEnums.CashDisbursementDetailProperty.RowDate: columnName = "RowDate"; break;
                case PropertyEnums.CashDisbursementDetailProperty.RowDescription: columnName = "RowDescription"; break;
                case PropertyEnums.CashDisbursementDetailProperty.RowNumber: columnName = "RowNumber"; break;
                case PropertyEnums.CashDisbursementDetailProperty.RowType: columnName = "RowType"; break;
                case PropertyEnums.CashDisbursementDetailProperty.CostRecordNumber: columnName = "CostRecordNumber"; break;
                case PropertyEnums.CashDisbursementDetailProperty.JobRecordNumber: columnName = "JobRecordNumber"; break;
                case PropertyEnums.CashDisbursementDetailProperty.PhaseRecordNumber: columnName = "PhaseRecordNumber"; break;
                case PropertyEnums.CashDisbursementDetailProperty.JournalRowEx: columnName = "JournalRowEx"; break;
                case PropertyEnums.CashDisbursementDetailProperty.LinkJournalRowEx: columnName = "LinkJournalRowEx"; break;
                case PropertyEnums.CashDisbursementDetailProperty.HasSerialNumbers: columnName = "HasSerialNumbers"; break;
                case PropertyEnums.CashDisbursementDetailProperty.IncludeInInvLedger: columnName = "IncludeInInvLedger"; break;
                case PropertyEnums.CashDisbursementDetailProperty.InvNumForThisTrx: columnName = "InvNumForThisTrx"; break;
                case PropertyEnums.CashDisbursementDetailProperty.ItemRecordNumber: columnName = "ItemRecordNumber"; break;
                case PropertyEnums.CashDisbursementDetailProperty.LinkToAnotherTrx: columnName = "LinkToAnotherTrx"; break;
                case PropertyEnums.CashDisbursementDetailProperty.LinkToOtherTrxIndex: columnName = "LinkToOtherTrxIndex"; break;
                case PropertyEnums.CashDisbursementDetailProperty.Quantity: columnName = "Quantity"; break;
                case PropertyEnums.CashDisbursementDetailProperty.StockingQuantity: columnName = "StockingQuantity"; break;
                case PropertyEnums.CashDisbursementDetailProperty.StockingUnitCost: columnName = "StockingUnitCost"; break;
                case PropertyEnums.CashDisbursementDetailProperty.UnitCost: columnName = "UnitCost"; break;
                case PropertyEnums.CashDisbursementDetailProperty.UMGUID: columnName = "UMGUID"; break;
                case PropertyEnums.CashDisbursementDetailProperty.CustomerRecordNumber: columnName = "CustomerRecordNumber"; break;
                case PropertyEnums.CashDisbursementDetailProperty.VendorRecordNumber: columnName = "VendorRecordNumber"; break;
            }

            return columnName;
        }

        /// <summary>
        /// Convert a property name into a column name.
        /// </summary>
        /// <param name="propertyName">The property name.</param>
        /// <returns>The name of the column corresponding to the property.</returns>
        public override string ColumnNameFromProperty(string propertyName)
        {
            // Stays null for any property name without a case, including names differing only in
            // letter case, since a string switch compares exactly.
            string columnName = null;

            // Property names here differ in places from the enum names: "UnitPrice" maps to
            // "UnitCost", "StockingUnitPrice" to "StockingUnitCost" and "UnitMeasureGuid" to
            // "UMGUID", matching the DHO properties read in AppendValueParameter.
            switch (propertyName)
            {
                case "Amount": columnName = "Amount"; break;
                case "DateCleared": columnName = "DateCleared"; break;
                case "DistNumber": columnName = "DistNumber"; break;
                case "GLAcntNumber": columnName = "GLAcntNumber"; break;
                case "GUID": columnName = "rGUID"; break;
                case "IncludeinGL": columnName = "IncludeInGL"; break;
                case "Journal": columnName = "Journal"; break;
                case "PostOrder": columnName = "PostOrder"; break;
                case "Revision": columnName = "LastUpdateCounter"; break;
                case "RowDate": columnName = "RowDate"; break;
                case "RowDescription": columnName = "RowDescription"; break;
                case "RowNumber": columnName = "RowNumber"; break;
                case "RowType": columnName = "RowType"; break;
                case "CostRecordNumber": columnName = "CostRecordNumber"; break;
                case "JobRecordNumber": columnName = "JobRecordNumber"; break;
                case "PhaseRecordNumber": columnName = "PhaseRecordNumber"; break;
                case "JournalRowEx": columnName = "JournalRowEx"; break;
                case "LinkJournalRowEx": columnName = "LinkJournalRowEx"; break;
                case "HasSerialNumbers": columnName = "HasSerialNumbers"; break;
                case "IncludeInInvLedger": columnName = "IncludeInInvLedger"; break;
                case "InvNumForThisTrx": columnName = "InvNumForThisTrx"; break;
                case "ItemRecordNumber": columnName = "ItemRecordNumber"; break;
                case "LinkToAnotherTrx": columnName = "LinkToAnotherTrx"; break;
                case "LinkToOtherTrxIndex": columnName = "LinkToOtherTrxIndex"; break;
                case "Quantity": columnName = "Quantity"; break;
                case "StockingQuantity": columnName = "StockingQuantity"; break;
                case "StockingUnitPrice": columnName = "StockingUnitCost"; break;
                case "UnitPrice": columnName = "UnitCost"; break;
                case "UnitMeasureGuid": columnName = "UMGUID"; break;
                case "CustomerRecordNumber": columnName = "CustomerRecordNumber"; break;
                case "VendorRecordNumber": columnName = "VendorRecordNumber"; break;
            }

            return columnName;
        }

        /// <summary>
        /// Appends a sort order to a command's parameters.
        /// </summary>
        /// <param name="command">The command to which the parameter will be added.</param>
        /// <param name="parameterName">The name of the new parameter.</param>
        /// <param name="sortOrder">The sort order to use to create the parameter.</param>
        /// <param name="dho">A DHO object.</param>
        /// <returns>The new parameter instance.</returns>
        protected override IDbDataParameter AppendValueParameter(IDbCommand command, string parameterName, PropertySortOrder sortOrder, EntityDHO dho)
        {
            // The cast throws InvalidCastException if a DHO of another type is passed.
            CashDisbursementDetailDHO typedDho = (CashDisbursementDetailDHO)dho;

            // The parameter is created from the command so it has the provider's own parameter
            // type; it is filled per property and only added to the command after the switch.
            IDbDataParameter parameter = command.CreateParameter();

            // The sort property decides both which DHO value is read and the DbType, size or
            // precision used; any property without a case, such as IncludeinGL, IncludeInInvLedger
            // or the two record number columns of group 0, falls to the default and throws.
            switch ((PropertyEnums.CashDisbursementDetailProperty)sortOrder.Property)
            {
                case PropertyEnums.CashDisbursementDetailProperty.Amount:
                    parameter.Value = typedDho.Amount;
                    parameter.DbType = DbType.Decimal;
                    // Every decimal value in this switch (Amount, Quantity, StockingQuantity and
                    // both unit costs) uses precision 39 and scale 19.
                    parameter.Precision = 39;
                    parameter.Scale = 19;
                    break;
                case PropertyEnums.CashDisbursementDetailProperty.DateCleared:
                    parameter.Value = typedDho.DateCleared;
                    parameter.DbType = DbType.Date;
                    break;
                case PropertyEnums.CashDisbursementDetailProperty.DistNumber:
                    parameter.Value = typedDho.DistNumber;
                    parameter.DbType = DbType.Int16;
                    break;
                case PropertyEnums.CashDisbursementDetailProperty.GLAcntNumber:
                    parameter.Value = typedDho.GLAcntNumber;
                    parameter.DbType = DbType.Int32;
                    break;
                case PropertyEnums.CashDisbursementDetailProperty.GUID:
                    // The Guid is sent as its 16-byte array with DbType.Binary and a fixed size of
                    // 16, matching how GUID columns are bound in this method.
                    parameter.Value = typedDho.GUID.ToByteArray();
                    parameter.DbType = DbType.Binary;
                    parameter.Size = 16;
                    break;
                case PropertyEnums.CashDisbursementDetailProperty.Journal:
                    parameter.Value = typedDho.Journal;
                    parameter.DbType = DbType.Int32;
                    break;
                case PropertyEnums.CashDisbursementDetailProperty.PostOrder:
                    parameter.Value = typedDho.PostOrder;
                    parameter.DbType = DbType.UInt32;
                    break;
                case PropertyEnums.CashDisbursementDetailProperty.Revision:
                    parameter.Value = typedDho.Revision;
                    parameter.DbType = DbType.UInt32;
                    break;
                case PropertyEnums.CashDisbursementDetailProperty.RowDate:
                    parameter.Value = typedDho.RowDate;
                    parameter.DbType = DbType.Date;
                    break;
                case PropertyEnums.CashDisbursementDetailProperty.RowDescription:
                    parameter.Value = typedDho.RowDescription;
                    parameter.DbType = DbType.String;
                    // Size limits the bound string to 160 characters for RowDescription.
                    parameter.Size = 160;
                    break;
                case PropertyEnums.CashDisbursementDetailProperty.RowNumber:
                    parameter.Value = typedDho.RowNumber;
                    parameter.DbType = DbType.Int16;
                    break;
                case PropertyEnums.CashDisbursementDetailProperty.RowType:
                    parameter.Value = typedDho.RowType;
                    parameter.DbType = DbType.Int32;
                    break;
                case PropertyEnums.CashDisbursementDetailProperty.CostRecordNumber:
                    parameter.Value = typedDho.CostRecordNumber;
                    parameter.DbType = DbType.Int32;
                    break;
                case PropertyEnums.CashDisbursementDetailProperty.JobRecordNumber:
                    parameter.Value = typedDho.JobRecordNumber;
                    parameter.DbType = DbType.Int32;
                    break;
                case PropertyEnums.CashDisbursementDetailProperty.PhaseRecordNumber:
                    parameter.Value = typedDho.PhaseRecordNumber;
                    parameter.DbType = DbType.Int32;
                    break;
                case PropertyEnums.CashDisbursementDetailProperty.JournalRowEx:
                    parameter.Value = typedDho.JournalRowEx;
                    parameter.DbType = DbType.Int32;
                    break;
                case PropertyEnums.CashDisbursementDetailProperty.LinkJournalRowEx:
                    parameter.Value = typedDho.LinkJournalRowEx;
                    parameter.DbType = DbType.Int32;
                    break;
                case PropertyEnums.CashDisbursementDetailProperty.HasSerialNumbers:
                    parameter.Value = typedDho.HasSerialNumbers;
                    parameter.DbType = DbType.Byte;
                    break;
                case PropertyEnums.CashDisbursementDetailProperty.InvNumForThisTrx:
                    parameter.Value = typedDho.InvNumForThisTrx;
                    parameter.DbType = DbType.String;
                    // InvNumForThisTrx is bound as a string with size 20.
                    parameter.Size = 20;
                    break;
                case PropertyEnums.CashDisbursementDetailProperty.ItemRecordNumber:
                    parameter.Value = typedDho.ItemRecordNumber;
                    parameter.DbType = DbType.Int32;
                    break;
                case PropertyEnums.CashDisbursementDetailProperty.LinkToAnotherTrx:
                    parameter.Value = typedDho.LinkToAnotherTrx;
                    parameter.DbType = DbType.UInt32;
                    break;
                case PropertyEnums.CashDisbursementDetailProperty.LinkToOtherTrxIndex:
                    parameter.Value = typedDho.LinkToOtherTrxIndex;
                    parameter.DbType = DbType.Int16;
                    break;
                case PropertyEnums.CashDisbursementDetailProperty.Quantity:
                    parameter.Value = typedDho.Quantity;
                    parameter.DbType = DbType.Decimal;
                    parameter.Precision = 39;
                    parameter.Scale = 19;
                    break;
                case PropertyEnums.CashDisbursementDetailProperty.StockingQuantity:
                    parameter.Value = typedDho.StockingQuantity;
                    parameter.DbType = DbType.Decimal;
                    parameter.Precision = 39;
                    parameter.Scale = 19;
                    break;
                case PropertyEnums.CashDisbursementDetailProperty.StockingUnitCost:
                    // The StockingUnitCost column is filled from the DHO's StockingUnitPrice
                    // property, the same pairing as in ColumnNameFromProperty.
                    parameter.Value = typedDho.StockingUnitPrice;
                    parameter.DbType = DbType.Decimal;
                    parameter.Precision = 39;
                    parameter.Scale = 19;
                    break;
                case PropertyEnums.CashDisbursementDetailProperty.UnitCost:
                    // Likewise the UnitCost column takes the DHO's UnitPrice value.
                    parameter.Value = typedDho.UnitPrice;
                    parameter.DbType = DbType.Decimal;
                    parameter.Precision = 39;
                    parameter.Scale = 19;
                    break;
                case PropertyEnums.CashDisbursementDetailProperty.UMGUID:
                    // The unit of measure Guid is bound as 16 bytes, the same way as the row GUID
                    // above.
                    parameter.Value = typedDho.UnitMeasureGuid.ToByteArray();
                    parameter.DbType = DbType.Binary;
                    parameter.Size = 16;
                    break;
                // Reached for any property not handled above, so sorting on such a property fails
                // when its parameter is built.
                default: throw new InvalidCastException("Unknown property given.");
            }

            // The name is set only once the value and type are known; the parameter is then added
            // and also returned so the caller can refer to it.
            parameter.ParameterName = parameterName;
            command.Parameters.Add(parameter);

            return parameter;
        }

        /// <summary>
        /// Parse the group from the reader and append the properties to the DHO.
        /// </summary>
        /// <param name="groupNumber">The group to parse.</param>
        /// <param name="record">The data record with the group specified at the current record position.</param>
        /// <param name="baseDHO">The DHO to complete.</param>
        /// <param name="currentColumn">The current column in the record.</param>
        protected override void FillDHOFromReader(int groupNumber, IDataRecord record, EntityDHO baseDHO, ref int currentColumn)
        {
            // The base reads its own columns first and advances currentColumn past them, so the
            // reads below start at the first column this class appended in SelectFieldsForGroup.
            base.FillDHOFromReader(groupNumber, record, baseDHO, ref currentColumn);

            CashDisbursementDetailDHO dho = (CashDisbursementDetailDHO)baseDHO;

            // Only group 0 exists at this level; both reads must stay in the same order as the
            // columns listed in SelectFieldsForGroup, because they are read by position.
            if (groupNumber == 0)
            {
                // Each read advances currentColumn by one; the stored Int32 values are cast to the
                // DHO's uint properties.
                dho.CustomerRecordNumber = (uint)EntityDLO.GetInt32(record, currentColumn++);
                dho.VendorRecordNumber = (uint)EntityDLO.GetInt32(record, currentColumn++);

                // These DHOs exists as part of other objects (that are already initialized when creating this)
                dho.IsUnchanged = true;
            }
            else
            {
                // Any other group number is rejected rather than ignored, so an unknown group
                // never leaves a partly filled DHO.
                throw new ApplicationException(string.Format("Group {0} is not supported by {1}.", groupNumber.ToString(), GetType().Name));
            }
        }

        /// <summary>
        /// Returns a string of select columns that correspond to a group.
        /// </summary>
        /// <param name="groupNumber">The group number of the columns requested.</param>
        protected override string SelectFieldsForGroup(int groupNumber)
        {
            // Starts from the base column list; the two group 0 columns are appended after it,
            // which is the order FillDHOFromReader reads them in.
            string sql = base.SelectFieldsForGroup(groupNumber);
            // A comma is added only when the base returned some columns; if it returned null, +=
            // treats null as empty and the result is just this class's columns.
            if (sql != null && sql.Length > 0)
            {
                sql += ", ";
            }

            if (groupNumber == 0)
            {
                // For example, base columns "A, B" become "A, B, \"CustomerRecordNumber\",
                // \"VendorRecordNumber\"".
                sql += string.Format("\"CustomerRecordNumber\", \"VendorRecordNumber\"");
            }
            else
            {
                // Same rule as FillDHOFromReader: only group 0 is supported, and the group numbers
                // used must agree across these methods.
                throw new ApplicationException(string.Format("Group {0} is not supported by {1}.", groupNumber.ToString(), GetType().Name));
            }
            return sql;
        }

        /// <summary>
        /// Add the command parameters for the INSERT statement for the given CashDisbursementDetailDHO.
        /// </summary>
        /// <param name="baseDHO">The DHO to add.</param>
        /// <param name="command">The Insert command that will use the parameters.</param>
        /// <param name="dbOperation">The database operation context to use.</param>
        /// <param name="isReusingCmd">True if the command and its parameters are already presumed to be prepared</param>
        protected override void AddInsertCommandParametersForDHO(EntityDHO baseDHO, IDbCommand command, DbOperationContext dbOperation, bool isReusingCmd)
        {
            // Base insert parameters are added first, so the two parameters below follow them in
            // the command's parameter order.
            base.AddInsertCommandParametersForDHO(baseDHO, command, dbOperation, isReusingCmd);
            IDbDataParameter param;

            // The two uint record numbers are cast to int to bind as DbType.Int32; isReusingCmd is
            // passed on so AddParameter can work with a command whose parameters are already
            // prepared.
            CashDisbursementDetailDHO dho = (CashDisbursementDetailDHO)baseDHO;

            // Open Key
            param = AddParameter(command, isReusingCmd, ":CustomerRecordNumber", DbType.Int32, (int)dho.CustomerRecordNumber);
            param = AddParameter(command, isReusingCmd, ":VendorRecordNumber", DbType.Int32, (int)dho.VendorRecordNumber);
        }

        /// <summary>
        /// Add the command parameters for the UPDATE statement for the CashDisbursementDetailDHO.
        /// </summary>
        /// <param name="groupNumber">The group to added.</param>
        /// <param name="baseDHO">The DHO to update.</param>
        /// <param name="command">The command that will use the parameters.</param>
        /// <param name="dbOperation">The database operation context to use.</param>
        /// <param name="isReusingCmd">True if the command and its parameters are already presumed to be prepared</param>
        protected override void AddUpdateCommandParametersForDHO(int groupNumber, EntityDHO baseDHO, IDbCommand command, DbOperationContext dbOperation, bool isReusingCmd)
        {
            // Base parameters for the update come first, matching GetUpdateColumnsForGroup, where
            // this class's columns follow the base columns.
            base.AddUpdateCommandParametersForDHO(groupNumber, baseDHO, command, dbOperation, isReusingCmd);
            IDbDataParameter param;

            CashDisbursementDetailDHO dho = (CashDisbursementDetailDHO)baseDHO;

            // Group 0
            if (groupNumber == 0)
            {
                // The SET clause uses positional ? markers, so CustomerRecordNumber must be added
                // before VendorRecordNumber, in the same order as in GetUpdateColumnsForGroup.
                param = AddParameter(command, isReusingCmd, ":CustomerRecordNumber", DbType.Int32, (int)dho.CustomerRecordNumber);
                param = AddParameter(command, isReusingCmd, ":VendorRecordNumber", DbType.Int32, (int)dho.VendorRecordNumber);
            }
            else
            {
                // Unsupported groups throw, keeping this method consistent with the SET clause
                // built for the same group.
                throw new ApplicationException(string.Format("Group {0} is not supported by {1}.", groupNumber.ToString(), GetType().Name));
            }
        }

        /// <summary>
        /// Returns a string of columns that correspond to the columns to update for a certain group number.
        /// </summary>
        /// <param name="groupNumber">The group number of the columns requested.</param>
        protected override string GetUpdateColumnsForGroup(int groupNumber)
        {
            // The base SET list comes first, then the group 0 columns; the separator is added only
            // if the base returned a non-empty list.
            string sql = base.GetUpdateColumnsForGroup(groupNumber);
            if (sql != null && sql.Length > 0)
            {
                sql += ", ";
            }

            // Group 0
            if (groupNumber == 0)
            {
                // Two ? markers are added, one for each parameter that
                // AddUpdateCommandParametersForDHO appends for group 0.
                sql += string.Format("\"CustomerRecordNumber\" = ?, \"VendorRecordNumber\" = ?");
            }
            else
            {
                throw new ApplicationException(string.Format("Group {0} is not supported by {1}.", groupNumber.ToString(), GetType().Name));
            }

            // For example, a base list "\"X\" = ?" becomes "\"X\" = ?, \"CustomerRecordNumber\" =
            // ?, \"VendorRecordNumber\" = ?".
            return sql;
        }

        /// <summary>
        /// Set the parent for the given child.
        /// </summary>
        /// <param name="parent">The parent DHO</param>
        /// <param name="child">The child DHO</param>
        public override void ResolveParentRelationships(EntityDHO parent, EntityDHO child)
        {
            // The cast requires the child to be a CashDisbursementDetailDHO whatever the parent
            // type is.
            CashDisbursementDetailDHO typedDho = (CashDisbursementDetailDHO)child;

            // A cash disbursement parent hands its PostOrder to the child; this shared PostOrder
            // is what DeleteForCashDisbursementParents later matches on to find a parent's
            // details.
            if (parent is CashDisbursementDHO)
            {
                CashDisbursementDHO cashDisbursement = parent as CashDisbursementDHO;
                typedDho.PostOrder = cashDisbursement.PostOrder;
            }
            else
            {
                // Other parent types are handled by the CheckDetailDLO logic.
                base.ResolveParentRelationships(parent, child);
            }
        }

        /// <summary>
        /// Delete the CashDisbursementDetailDHOs that have one of the keys listed.
        /// </summary>
        /// <param name="parentDLOType">The DLO type whose keys were used.</param>
        /// <param name="parentKeys">The keys of the objects whose descendants should be deleted.</param>
        /// <param name="dbOperation">The database operation context to use.</param>
        public override int DeleteForParents(Type parentDLOType, List<KeyInfoBase> parentKeys, DbOperationContext dbOperation)
        {
            // With an empty key list nothing is checked or run and 0 is returned, even for an
            // unknown parent type.
            int rowsAffected = 0;
            if (parentKeys.Count > 0)
            {
                // Accepts the cash disbursement DLO type itself or any type derived from it; any
                // other parent type throws.
                if (parentDLOType == typeof(CashDisbursementDLO) ||
                    parentDLOType.IsSubclassOf(typeof(CashDisbursementDLO)))
                {
                    // The returned count covers detail rows deleted plus any descendants deleted
                    // through DeleteChildrenOf.
                    rowsAffected = DeleteForCashDisbursementParents(parentKeys, dbOperation);
                }
                else
                {
                    throw new InvalidOperationException("Trying to delete cashDisbursementDetails for unknown parent type.");
                }
            }
            return rowsAffected;
        }

        /// <summary>
        /// Delete the CashDisbursementDetailDHOs that are children of the Cash Disbursements identified by the given keys.
        /// </summary>
        /// <param name="parentKeys">The keys of the objects whose descendants should be deleted.</param>
        /// <param name="dbOperation">The database operation context to use.</param>
        protected int DeleteForCashDisbursementParents(List<KeyInfoBase> parentKeys, DbOperationContext dbOperation)
        {
            // Deletion runs in two phases on one command: first the matching detail keys are
            // collected and their descendants deleted, then the detail rows are deleted with the
            // same WHERE clause and parameters.
            Log.Debug(LogFile.LogCategory.DbAccess, "Deleting cashDisbursementDetails for CashDisbursement parents");

            // Holds the keys of the detail rows found for the given parents, passed to
            // DeleteChildrenOf before the rows themselves are removed.
            List<KeyInfoBase> postOrderKeys = new List<KeyInfoBase>();

            int rowsAffected = 0;
            // Build the where clause
            using (IDbCommand cmd = dbOperation.CreateCommand())
            {
                cmd.CommandType = CommandType.Text;

                StringBuilder whereClause = new StringBuilder();
                // Each parent key adds one condition and one parameter; for two keys the clause
                // reads " PostOrder=? OR ( PostOrder=?)", with the column name formatted by
                // DbManager and parameters :wh0 and :wh1.
                for (int i = 0; i < parentKeys.Count; i++)
                {
                    // Parent keys are read as KeyInfo<int> and their values bound as uint
                    // PostOrder values.
                    KeyInfo<int> key = (KeyInfo<int>)parentKeys[i];

                    if (i != 0)
                    {
                        whereClause.Append(" OR (");
                    }
                    string paramName = string.Format(":wh{0}", i.ToString());
                    whereClause.AppendFormat(" {0}=?", DbManager.Instance.FormatIdentifier("PostOrder"));
                    // Parameters are added in the same order as the ? markers, which is what ties
                    // each marker to its key.
                    EntityDLO.AddParameter(cmd, false, paramName, DbType.UInt32, (uint)key.Key);

                    if (i != 0)
                    {
                        whereClause.Append(")");
                    }
                }

                // Only the primary key columns are selected, since the rows are needed only to
                // build the keys for DeleteChildrenOf.
                cmd.CommandText = string.Format("SELECT {0} FROM {1} WHERE {2}",
                    PrimaryKeyColumnNames, DbManager.Instance.FormatTableName(TableName), whereClause);

                // The reader is disposed at the end of this block, before DeleteChildrenOf and the
                // DELETE run more commands on the same operation.
                using (IDataReader reader = cmd.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        // GetKeyFromReader builds each key from the primary key columns selected
                        // above.
                        KeyInfoBase key = GetKeyFromReader(reader);
                        postOrderKeys.Add(key);
                    }
                }

                // Descendants are deleted before the detail rows they belong to; their count
                // starts the total that the rows deleted below are added to.
                rowsAffected = DeleteChildrenOf(postOrderKeys, dbOperation);

                // Now the delete
                cmd.CommandText = string.Format("DELETE FROM {0} WHERE {1}",
                    DbManager.Instance.FormatTableName(TableName), whereClause);

                Log.DebugFormat(LogFile.LogCategory.SqlDump, "Deleting cashDisbursementDetails: {0}", Helpers.DumpCommandAndParameters(cmd));

                // The command text is replaced but its parameters are kept, so the DELETE matches
                // exactly the PostOrder values the SELECT used.
                int deletedCount = cmd.ExecuteNonQuery();
                // A changeset is captured only when rows were actually deleted and a recorder is
                // set.
                if (deletedCount > 0 && DbInstances.ChangesetRecorder != null)
                {
                    DbInstances.ChangesetRecorder.CaptureChangeset(cmd, TableName, dbOperation);
                }

                // The total returned is descendants deleted plus detail rows deleted; for example
                // 3 descendants and 2 details give 5.
                rowsAffected += deletedCount;
            }

            // The total is logged once all deletes on the command have finished.
            Log.DebugFormat(LogFile.LogCategory.DbAccess, "Deleted {0} cashDisbursementDetails.", rowsAffected.ToString());
            return rowsAffected;
        }

        /// <summary>
        /// Gets the instance for this object.
        /// </summary>
        public static CashDisbursementDetailDLO Instance
        {
            // The first null check skips the lock once the instance exists; the second, inside the
            // lock, stops two threads that both saw null from each creating an instance.
            get
            {
                // Double "M" locking
                if (s_DLO == null)
                {
                    lock (s_syncRoot)
                    {
                        if (s_DLO == null)
                        {
                            // The protected constructor is called only here, so at most one
                            // instance is created through Instance.
                            s_DLO = new CashDisbursementDetailDLO();
                        }
                    }
                }
                // Every caller receives the same shared instance.
                return s_DLO;
            }
        }
    }
}
