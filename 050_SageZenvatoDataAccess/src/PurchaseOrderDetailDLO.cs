/*
 * Maps purchase order detail rows between the database and PurchaseOrderDetailDHO objects through
 * one shared singleton instance. Property-to-column names come from ColumnNameFromEnum or
 * ColumnNameFromProperty, and WhereFilter matches only rows whose journal column holds the
 * purchase-order journal value. The group hooks extend the base class: SelectFieldsForGroup,
 * FillDHOFromReader, GetUpdateColumnsForGroup and the insert and update parameter methods each let
 * the base class handle its columns first and then add this type's four extra columns, so their
 * column orders must stay aligned. Deleting for parents first reads the detail keys, deletes the
 * children of those details, then deletes the detail rows on the same command.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Sage.Zenvato.DataAccess;
using Sage.Zenvato.DataTypes;
using Sage.Zenvato.DataTypes.PropertyEnums;
using Sage.DALRONO.RALNONO.Framework.Common;
using Sage.DALRONO.RALNONO.Framework.DataAccess;
using Sage.DALRONO.RALNONO.Framework.DataTypes;
using System.Data;

namespace Sage.Zenvato.DataAccess
{
    /// <summary>
	/// <para>Represents purchase order detail information for an individual item on a purchase order.</para>
	/// <para>This class is a singleton pattern and inherits methods from <c cref="Sage.Zenvato.DataAccess.OrderDetailDLO">OrderDetailDLO</c>, <c cref="Sage.Zenvato.DataAccess.TrxDetailDLO">TrxDetailDLO</c> and <c cref="Sage.SBD.ACS.Framework.DataAccess.EntityDLO">EntityDLO</c></para>
    /// </summary>
    public class PurchaseOrderDetailDLO : OrderDetailDLO
    {
        /// <summary>
        /// Lock object used only for the first creation of the singleton in Instance; it is static
        /// and never replaced, so every thread locks on the same object.
        /// </summary>
        private static Object s_syncRoot = new Object();
        /// <summary>
        /// Holds the single shared DLO once created; volatile so a thread reading it outside the
        /// lock in Instance sees the published reference rather than a stale null.
        /// </summary>
        private static volatile PurchaseOrderDetailDLO s_DLO;

        #region Constructors (1)

        /// <summary>
        /// Creates a new purchase order detail data access object.
        /// </summary>
        protected PurchaseOrderDetailDLO()
        {
        }

        #endregion Constructors

        #region Methods

        /// <summary>
        /// Gets a filter string which uniquely identifies this DLO's type, for use in SQL queries.
        /// </summary>
        protected override string WhereFilter
        {
            get
            {
                // Builds the fragment from the mapped journal column name and the integer value of
                // JournalType.PurchaseOrders, so it reads as the quoted column "Journal" compared
                // with that number; PurchaseOrderDetailDHO sets the same journal in its
                // constructor, so new entities match this filter.
                return string.Format("\"{0}\" = {1}",
                    ColumnNameFromEnum(PurchaseOrderDetailProperty.JournalType), (int)Sage.Zenvato.DataTypes.JournalType.PurchaseOrders);
            }
        }

		/// <summary>
		/// Creates a DHO (Data Holding Object) for PurchaseOrderDetail entities.
		/// </summary>
		public override EntityDHO CreateDHO()
        {
			// Create the DHO using the standard constructor.
			return new PurchaseOrderDetailDHO();
        }

        /// <summary>
        /// Translates a PurchaseOrderDetailProperty value into its database column; the value is
        /// cast straight to that enum. Most names match the property, but several differ: GUID maps
        /// to rGUID, Revision to LastUpdateCounter, JournalType to Journal, UnitPrice to UnitCost,
        /// StockingUnitPrice to StockingUnitCost, UnitMeasureGuid to UMGUID and
        /// LinkToAnotherTrxIndex to LinkToOtherTrxIndex.
        /// </summary>
        public override string ColumnNameFromEnum(Enum value)
        {
            // Stays null for any enum value without a case below, so an unmapped property yields
            // null rather than an exception.
            string columnName = null;
            switch ((PurchaseOrderDetailProperty)value)
            {
                case PurchaseOrderDetailProperty.Amount:
                    columnName = "Amount";
                    break;
                case PurchaseOrderDetailProperty.DateCleared:
                    columnName = "DateCleared";
                    break;
                case PurchaseOrderDetailProperty.DistNumber:
                    columnName = "DistNumber";
                    break;
                case PurchaseOrderDetailProperty.GLAcntNumber:
                    columnName = "GLAcntNumber";
                    break;
                case PurchaseOrderDetailProperty.GUID:
                    // The key column is named rGUID; ColumnNameFromProperty maps the "GUID" string
                    // to the same column.
                    columnName = "rGUID";
                    break;
                case PurchaseOrderDetailProperty.IncludeInGL:
                    columnName = "IncludeInGL";
                    break;
                case PurchaseOrderDetailProperty.JournalType:
                    columnName = "Journal";
                    break;
                case PurchaseOrderDetailProperty.PostOrder:
                    columnName = "PostOrder";
                    break;
                case PurchaseOrderDetailProperty.Revision:
                    // The Revision property is stored in the LastUpdateCounter column.
                    columnName = "LastUpdateCounter";
                    break;
                case PurchaseOrderDetailProperty.RowDate:
                    columnName = "RowDate";
                    break;
                case PurchaseOrderDetailProperty.RowDescription:
                    columnName = "RowDescription";
                    break;
                case PurchaseOrderDetailProperty.RowNumber:
                    columnName = "RowNumber";
                    break;
                case PurchaseOrderDetailProperty.RowType:
                    columnName = "RowType";
                    break;
                case PurchaseOrderDetailProperty.CostRecordNumber:
                    columnName = "CostRecordNumber";
                    break;
                case PurchaseOrderDetailProperty.JobRecordNumber:
                    columnName = "JobRecordNumber";
                    break;
                case PurchaseOrderDetailProperty.PhaseRecordNumber:
                    columnName = "PhaseRecordNumber";
                    break;
                case PurchaseOrderDetailProperty.JournalRowEx:
                    columnName = "JournalRowEx";
                    break;
                case PurchaseOrderDetailProperty.LinkJournalRowEx:
                    columnName = "LinkJournalRowEx";
                    break;
                case PurchaseOrderDetailProperty.AmountReceived:
                    columnName = "AmountReceived";
                    break;
                case PurchaseOrderDetailProperty.ItemRecordNumber:
                    columnName = "ItemRecordNumber";
                    break;
                case PurchaseOrderDetailProperty.POCreated:
                    columnName = "POCreated";
                    break;
                case PurchaseOrderDetailProperty.QtyReceived:
                    columnName = "QtyReceived";
                    break;
                case PurchaseOrderDetailProperty.Quantity:
                    columnName = "Quantity";
                    break;
                case PurchaseOrderDetailProperty.StockingQtyReceived:
                    columnName = "StockingQtyReceived";
                    break;
                case PurchaseOrderDetailProperty.StockingQuantity:
                    columnName = "StockingQuantity";
                    break;
                case PurchaseOrderDetailProperty.StockingUnitPrice:
                    // Price properties are stored in cost columns: StockingUnitPrice in
                    // StockingUnitCost here and UnitPrice in UnitCost below.
                    columnName = "StockingUnitCost";
                    break;
                case PurchaseOrderDetailProperty.UnitPrice:
                    columnName = "UnitCost";
                    break;
                case PurchaseOrderDetailProperty.UnitMeasureGuid:
                    columnName = "UMGUID";
                    break;
                case PurchaseOrderDetailProperty.VendorRecordNumber:
                    columnName = "VendorRecordNumber";
                    break;
                case PurchaseOrderDetailProperty.CustomerRecordNumber:
                    columnName = "CustomerRecordNumber";
                    break;
                case PurchaseOrderDetailProperty.LinkToAnotherTrx:
                    columnName = "LinkToAnotherTrx";
                    break;
                case PurchaseOrderDetailProperty.LinkToAnotherTrxIndex:
                    // The column spelling differs from the property name (Other instead of
                    // Another); SelectFieldsForGroup, GetUpdateColumnsForGroup and the insert and
                    // update parameters all use this column spelling.
                    columnName = "LinkToOtherTrxIndex";
                    break;
            }

            return columnName;
        }

        /// <summary>
        /// String-keyed counterpart of ColumnNameFromEnum, giving the same columns. The switch
        /// compares exactly and case-sensitively, so callers must pass the keys as written here,
        /// for example "Journal" for the journal column and "IncludeinGL" for IncludeInGL; any
        /// other string leaves columnName null.
        /// </summary>
        public override string ColumnNameFromProperty(string propertyName)
        {
            string columnName = null;
            switch (propertyName)
            {

                case "Amount":
                    columnName = "Amount";
                    break;
                case "DateCleared":
                    columnName = "DateCleared";
                    break;
                case "DistNumber":
                    columnName = "DistNumber";
                    break;
                case "GLAcntNumber":
                    columnName = "GLAcntNumber";
                    break;
                case "GUID":
                    columnName = "rGUID";
                    break;
                case "IncludeinGL":
                    columnName = "IncludeInGL";
                    break;
                case "Journal":
                    columnName = "Journal";
                    break;
                case "PostOrder":
                    columnName = "PostOrder";
                    break;
                case "Revision":
                    columnName = "LastUpdateCounter";
                    break;
                case "RowDate":
                    columnName = "RowDate";
                    break;
                case "RowDescription":
                    columnName = "RowDescription";
                    break;
                case "RowNumber":
                    columnName = "RowNumber";
                    break;
                case "RowType":
                    columnName = "RowType";
                    break;
                case "CostRecordNumber":
                    columnName = "CostRecordNumber";
                    break;
                case "JobRecordNumber":
                    columnName = "JobRecordNumber";
                    break;
                case "PhaseRecordNumber":
                    columnName = "PhaseRecordNumber";
                    break;
                case "JournalRowEx":
                    columnName = "JournalRowEx";
                    break;
                case "LinkJournalRowEx":
                    columnName = "LinkJournalRowEx";
                    break;
                case "AmountReceived":
                    columnName = "AmountReceived";
                    break;
                case "ItemRecordNumber":
                    columnName = "ItemRecordNumber";
                    break;
                case "POCreated":
                    columnName = "POCreated";
                    break;
                case "QtyReceived":
                    columnName = "QtyReceived";
                    break;
                case "Quantity":
                    columnName = "Quantity";
                    break;
                case "StockingQtyReceived":
                    columnName = "StockingQtyReceived";
                    break;
                case "StockingQuantity":
                    columnName = "StockingQuantity";
                    break;
                case "StockingUnitPrice":
                    columnName = "StockingUnitCost";
                    break;
                case "UnitPrice":
                    columnName = "UnitCost";
                    break;
                case "UnitMeasureGuid":
                    columnName = "UMGUID";
                    break;
                case "VendorRecordNumber":
                    columnName = "VendorRecordNumber";
                    break;
                case "CustomerRecordNumber":
                    columnName = "CustomerRecordNumber";
                    break;
                case "LinkToAnotherTrx":
                    columnName = "LinkToAnotherTrx";
                    break;
                case "LinkToAnotherTrxIndex":
                    columnName = "LinkToOtherTrxIndex";
                    break;
            }

            // Returns null for unmatched names, as ColumnNameFromEnum does.
            return columnName;
        }


        /// <summary>
        /// Creates one typed parameter holding the value of the property named by
        /// sortOrder.Property, read from dho, and appends it to command under parameterName. dho
        /// must be a PurchaseOrderDetailDHO or the cast below throws; each case sets the DbType,
        /// and for decimals the precision and scale, used to send the value.
        /// </summary>
        protected override IDbDataParameter AppendValueParameter(IDbCommand command, string parameterName, Sage.DALRONO.RALNONO.Framework.Common.PropertySortOrder sortOrder, EntityDHO dho)
        {
            PurchaseOrderDetailDHO entity = (PurchaseOrderDetailDHO)dho;

            // The parameter is created by the command itself so it belongs to the command's
            // provider.
            IDbDataParameter parameter = command.CreateParameter();
            // Any property without a case here reaches the default branch and throws
            // InvalidCastException before anything is added to the command.
            switch ((PurchaseOrderDetailProperty)sortOrder.Property)
            {
                case PurchaseOrderDetailProperty.Amount:
                    parameter.Value = entity.Amount;
                    parameter.DbType = DbType.Decimal;
                    // Every decimal amount, quantity and price in this switch uses this same
                    // precision of 39 and scale of 19.
                    parameter.Precision = 39;
                    parameter.Scale = 19;
                    break;
                case PurchaseOrderDetailProperty.DateCleared:
                    parameter.Value = entity.DateCleared;
                    parameter.DbType = DbType.Date;
                    break;
                case PurchaseOrderDetailProperty.DistNumber:
                    parameter.Value = entity.DistNumber;
                    parameter.DbType = DbType.Int16;
                    break;
                case PurchaseOrderDetailProperty.GLAcntNumber:
                    parameter.Value = entity.GLAcntNumber;
                    parameter.DbType = DbType.Int32;
                    break;
                case PurchaseOrderDetailProperty.GUID:
                    // Guids are sent as their 16-byte array form in a binary parameter of size 16;
                    // UnitMeasureGuid below is handled the same way.
                    parameter.Value = entity.GUID.ToByteArray();
                    parameter.DbType = DbType.Binary;
                    parameter.Size = 16;
                    break;
                case PurchaseOrderDetailProperty.JournalType:
                    // The journal enum value goes out with an Int32 DbType, matching the integer
                    // comparison built in WhereFilter.
                    parameter.Value = entity.Journal;
                    parameter.DbType = DbType.Int32;
                    break;
                case PurchaseOrderDetailProperty.PostOrder:
                    parameter.Value = entity.PostOrder;
                    parameter.DbType = DbType.UInt32;
                    break;
                case PurchaseOrderDetailProperty.Revision:
                    parameter.Value = entity.Revision;
                    parameter.DbType = DbType.UInt32;
                    break;
                case PurchaseOrderDetailProperty.RowDate:
                    parameter.Value = entity.RowDate;
                    parameter.DbType = DbType.Date;
                    break;
                case PurchaseOrderDetailProperty.RowDescription:
                    parameter.Value = entity.RowDescription;
                    parameter.DbType = DbType.String;
                    parameter.Size = 160;
                    break;
                case PurchaseOrderDetailProperty.RowNumber:
                    parameter.Value = entity.RowNumber;
                    parameter.DbType = DbType.Int16;
                    break;
                case PurchaseOrderDetailProperty.RowType:
                    parameter.Value = entity.RowType;
                    parameter.DbType = DbType.Int32;
                    break;
                case PurchaseOrderDetailProperty.CostRecordNumber:
                    parameter.Value = entity.CostRecordNumber;
                    parameter.DbType = DbType.Int32;
                    break;
                case PurchaseOrderDetailProperty.JobRecordNumber:
                    parameter.Value = entity.JobRecordNumber;
                    parameter.DbType = DbType.Int32;
                    break;
                case PurchaseOrderDetailProperty.PhaseRecordNumber:
                    parameter.Value = entity.PhaseRecordNumber;
                    parameter.DbType = DbType.Int32;
                    break;
                case PurchaseOrderDetailProperty.JournalRowEx:
                    parameter.Value = entity.JournalRowEx;
                    parameter.DbType = DbType.Int32;
                    break;
                case PurchaseOrderDetailProperty.LinkJournalRowEx:
                    parameter.Value = entity.LinkJournalRowEx;
                    parameter.DbType = DbType.Int32;
                    break;
                case PurchaseOrderDetailProperty.AmountReceived:
                    parameter.Value = entity.AmountReceived;
                    parameter.DbType = DbType.Decimal;
                    parameter.Precision = 39;
                    parameter.Scale = 19;
                    break;
                case PurchaseOrderDetailProperty.ItemRecordNumber:
                    parameter.Value = entity.ItemRecordNumber;
                    parameter.DbType = DbType.Int32;
                    break;
                case PurchaseOrderDetailProperty.POCreated:
                    parameter.Value = entity.POCreated;
                    parameter.DbType = DbType.Byte;
                    break;
                case PurchaseOrderDetailProperty.QtyReceived:
                    parameter.Value = entity.QtyReceived;
                    parameter.DbType = DbType.Decimal;
                    parameter.Precision = 39;
                    parameter.Scale = 19;
                    break;
                case PurchaseOrderDetailProperty.Quantity:
                    parameter.Value = entity.Quantity;
                    parameter.DbType = DbType.Decimal;
                    parameter.Precision = 39;
                    parameter.Scale = 19;
                    break;
                case PurchaseOrderDetailProperty.StockingQtyReceived:
                    parameter.Value = entity.StockingQtyReceived;
                    parameter.DbType = DbType.Decimal;
                    parameter.Precision = 39;
                    parameter.Scale = 19;
                    break;
                case PurchaseOrderDetailProperty.StockingQuantity:
                    parameter.Value = entity.StockingQuantity;
                    parameter.DbType = DbType.Decimal;
                    parameter.Precision = 39;
                    parameter.Scale = 19;
                    break;
                case PurchaseOrderDetailProperty.StockingUnitPrice:
                    parameter.Value = entity.StockingUnitPrice;
                    parameter.DbType = DbType.Decimal;
                    parameter.Precision = 39;
                    parameter.Scale = 19;
                    break;
                case PurchaseOrderDetailProperty.UnitPrice:
                    parameter.Value = entity.UnitPrice;
                    parameter.DbType = DbType.Decimal;
                    parameter.Precision = 39;
                    parameter.Scale = 19;
                    break;
                case PurchaseOrderDetailProperty.UnitMeasureGuid:
                    parameter.Value = entity.UnitMeasureGuid.ToByteArray();
                    parameter.DbType = DbType.Binary;
                    parameter.Size = 16;
                    break;
                case PurchaseOrderDetailProperty.LinkToAnotherTrx:
                    // LinkToAnotherTrx is an int on the entity but typed UInt32 here, as in the
                    // insert and update parameters; LinkToAnotherTrxIndex below is a uint typed
                    // Int16.
                    parameter.Value = entity.LinkToAnotherTrx;
                    parameter.DbType = DbType.UInt32;
                    break;
                case PurchaseOrderDetailProperty.LinkToAnotherTrxIndex:
                    parameter.Value = entity.LinkToAnotherTrxIndex;
                    parameter.DbType = DbType.Int16;
                    break;
                default:
                    throw new InvalidCastException("Unknown property given.");
            }
            // The name is set once after the switch so every case shares it; the parameter is then
            // added to the command and also returned to the caller.
            parameter.ParameterName = parameterName;
            command.Parameters.Add(parameter);
            return parameter;
        }

        // Protected Methods (5) 
        /// <summary>
        /// Retrieves data from a DataReader and populates a DHO while setting all properties of the DHO as loaded.
        /// </summary>
        /// <param name="groupNumber">The group number of the data that is being retrieved.</param>
        /// <param name="record">The DataReader from which you wish to extract the data.</param>
        /// <param name="baseDHO">The DHO that you are going to populate.</param>
        /// <param name="currentColumn">The current column on the DataReader from which to start extracting data.</param>
        protected override void FillDHOFromReader(int groupNumber, IDataRecord record, EntityDHO baseDHO, ref int currentColumn)
        {
            // The base class reads its own columns for this group first and advances currentColumn
            // past them, so the reads below start right after the base columns; this mirrors
            // SelectFieldsForGroup, which appends these columns after the base list.
            base.FillDHOFromReader(groupNumber, record, baseDHO, ref currentColumn);

            // Use local variables for performance
            PurchaseOrderDetailDHO returnDho = (PurchaseOrderDetailDHO)baseDHO;
            switch (groupNumber)
            {
                // Reads exactly four columns in the order SelectFieldsForGroup lists them,
                // advancing currentColumn once per read. For example, if the base left
                // currentColumn at 3, columns 3 to 6 are read and currentColumn ends at 7.
                case 0:
                    // "VendorRecordNumber", "CustomerRecordNumber", "LinkToAnotherTrx", "LinkToOtherTrxIndex"
                    returnDho.VendorRecordNumber = (uint)GetInt32(record, currentColumn++);
                    returnDho.CustomerRecordNumber = (uint)GetInt32(record, currentColumn++);
                    // LinkToAnotherTrx is read as an unsigned 32-bit value and cast to the int
                    // property, and the index is read as a 16-bit value and cast to the uint
                    // property, mirroring the DbTypes used when writing them.
                    returnDho.LinkToAnotherTrx = (int)GetUInt32(record, currentColumn++);
                    returnDho.LinkToAnotherTrxIndex = (uint)GetInt16(record, currentColumn++);
                    // Set only after all four values of the group have been assigned.
                    returnDho.IsUnchanged = true;
                    break;
                default:
                    // Only group 0 exists for this type; any other group number throws, naming the
                    // group and the concrete class, and the other group methods below do the same.
                    throw new ApplicationException(string.Format("Group {0} is not supported by {1}.", groupNumber.ToString(), GetType().Name));
            }
        }

        /// <summary>
        /// Builds the select list for a group: the base class's columns, a comma only when the base
        /// returned something, then this type's four columns. A base list of "A" gives "A",
        /// "VendorRecordNumber", ... while an empty or null base list gives just the four quoted
        /// columns with no leading comma.
        /// </summary>
        protected override string SelectFieldsForGroup(int groupNumber)
        {
            string selectCols = base.SelectFieldsForGroup(groupNumber);
            if (!string.IsNullOrEmpty(selectCols))
                selectCols += ", ";
            switch (groupNumber)
            {
                case 0:
                    // This order fixes the read order in FillDHOFromReader; changing one without
                    // the other shifts values into the wrong properties.
                    selectCols += "\"VendorRecordNumber\", \"CustomerRecordNumber\", \"LinkToAnotherTrx\", \"LinkToOtherTrxIndex\"";
                    break;
                default:
                    throw new ApplicationException(string.Format("Group {0} is not supported by {1}.", groupNumber.ToString(), GetType().Name));
            }
            return selectCols;
        }

        /// <summary>
        /// Adds this type's four insert parameters after the base class has added its own, so they
        /// follow the base parameters. The unsigned record numbers are cast to Int32 and the index
        /// to Int16 before being passed.
        /// </summary>
        protected override void AddInsertCommandParametersForDHO(EntityDHO baseDHO, IDbCommand command, DbOperationContext dbOperation, bool isReusingCmd)
        {
            base.AddInsertCommandParametersForDHO(baseDHO, command, dbOperation, isReusingCmd);
            IDbDataParameter parameter;
            // Use local variables for performance
            PurchaseOrderDetailDHO dho = (PurchaseOrderDetailDHO)baseDHO;
            // The order LinkToAnotherTrx, LinkToOtherTrxIndex, CustomerRecordNumber,
            // VendorRecordNumber is the same one the update path uses.
            parameter = AddParameter(command, isReusingCmd, ":LinkToAnotherTrx", DbType.UInt32, (UInt32)dho.LinkToAnotherTrx);
            parameter = AddParameter(command, isReusingCmd, ":LinkToOtherTrxIndex", DbType.Int16, (Int16)dho.LinkToAnotherTrxIndex);
            parameter = AddParameter(command, isReusingCmd, ":CustomerRecordNumber", DbType.Int32, (Int32)dho.CustomerRecordNumber);
            parameter = AddParameter(command, isReusingCmd, ":VendorRecordNumber", DbType.Int32, (Int32)dho.VendorRecordNumber);
        }

        /// <summary>
        /// Adds the update parameters for a group after the base class's parameters; for group 0
        /// these are the four values in the column order of GetUpdateColumnsForGroup.
        /// </summary>
        protected override void AddUpdateCommandParametersForDHO(int groupNumber, EntityDHO baseDHO, IDbCommand command, DbOperationContext dbOperation, bool isReusingCmd)
        {
            base.AddUpdateCommandParametersForDHO(groupNumber, baseDHO, command, dbOperation, isReusingCmd);
            IDbDataParameter parameter;
            // Use local variables for performance
            PurchaseOrderDetailDHO dho = (PurchaseOrderDetailDHO)baseDHO;
            switch (groupNumber)
            {
                case 0:
                    // The "?" markers in GetUpdateColumnsForGroup carry no names, so these four
                    // must be added in exactly the order that method lists its columns.
                    parameter = AddParameter(command, isReusingCmd, ":LinkToAnotherTrx", DbType.UInt32, (UInt32)dho.LinkToAnotherTrx);
                    parameter = AddParameter(command, isReusingCmd, ":LinkToOtherTrxIndex", DbType.Int16, (Int16)dho.LinkToAnotherTrxIndex);
                    parameter = AddParameter(command, isReusingCmd, ":CustomerRecordNumber", DbType.Int32, (Int32)dho.CustomerRecordNumber);
                    parameter = AddParameter(command, isReusingCmd, ":VendorRecordNumber", DbType.Int32, (Int32)dho.VendorRecordNumber);
                    break;
                default:
                    throw new ApplicationException(string.Format("Group {0} is not supported by {1}.", groupNumber.ToString(), GetType().Name));
            }
        }

        /// <summary>
        /// Builds the SET list for a group from the base class's list, a comma only when that list
        /// is non-empty, and this type's four "column = ?" entries.
        /// </summary>
        protected override string GetUpdateColumnsForGroup(int groupNumber)
        {
            string updateCols = base.GetUpdateColumnsForGroup(groupNumber);
            if (!string.IsNullOrEmpty(updateCols))
                updateCols += ", ";
            switch (groupNumber)
            {
                case 0:
                    // The column order here is the order AddUpdateCommandParametersForDHO supplies
                    // values in.
                    updateCols += "\"LinkToAnotherTrx\" = ?, \"LinkToOtherTrxIndex\" = ?, \"CustomerRecordNumber\" = ?, \"VendorRecordNumber\" = ?";
                    break;
                default:
                    throw new ApplicationException(string.Format("Group {0} is not supported by {1}.", groupNumber.ToString(), GetType().Name));
            }
            return updateCols;
        }

        /// <summary>
        /// Resolves relationship between the child and parent.
        /// </summary>
        /// <param name="parent">The parent DHO.</param>
        /// <param name="child">The child DHO.</param>
        public override void ResolveParentRelationships(EntityDHO parent, EntityDHO child)
        {
            // The child is cast unconditionally, so a child that is not a PurchaseOrderDetailDHO
            // throws InvalidCastException whatever the parent.
            PurchaseOrderDetailDHO childContext = (PurchaseOrderDetailDHO)child;
            // For a purchase order parent the child's PostOrder is copied from the parent and the
            // base class is not called; for any other parent the base class resolves the
            // relationship.
            if (parent is PurchaseOrderDHO)
            {
                // Use local variables for performance
                PurchaseOrderDHO parentContext = (parent as PurchaseOrderDHO);
                childContext.PostOrder = parentContext.PostOrder;
            }
            else
                base.ResolveParentRelationships(parent, child);
        }

        /// <summary>
        /// Deletes all PurchaseOrderDetail entities whose parent is any of the parent entities specified.
        /// If a transaction context is specified it will be used to perform the database tasks.
        /// Otherwise, the DLO will handle database connections/transactions on its own.
        /// </summary>
        /// <param name="parentDLOType">The DLO type of parent whose children should be deleted</param>
        /// <param name="parentKeys">The list of keys of parents whose children should be deleted.</param>
        /// <param name="dbOperation">The database transaction context to use when deleting.</param>
        public override int DeleteForParents(Type parentDLOType, List<KeyInfoBase> parentKeys, DbOperationContext dbOperation)
        {
            int count = 0;

            // With no parent keys nothing is deleted and 0 is returned before the parent type is
            // checked; a null list throws when Count is read.
            if (parentKeys.Count > 0)
            {
                // Delete all PurchaseOrderDetails under PurchaseOrders
                if (parentDLOType == typeof(PurchaseOrderDLO) || parentDLOType.IsSubclassOf(typeof(PurchaseOrderDLO)))
                {
                    // Reached only for PurchaseOrderDLO itself or a subclass of it; any other
                    // parent type throws InvalidOperationException.
                    count = DeleteForPurchaseOrderParents(parentKeys, dbOperation);
                }
                else
                    throw new InvalidOperationException("Trying to delete purchaseOrderDetails for unknown parent type.");
            }

            // The returned count includes the rows removed as children of the details, not only
            // the detail rows.
            return count;
        }

        /// <summary>
        /// Deletes all PurchaseOrderDetail entities of the specified PostOrder.
        /// </summary>
        protected int DeleteForPurchaseOrderParents(List<KeyInfoBase> parentKeys, DbOperationContext dbOperation)
        {
            Log.Debug(LogFile.LogCategory.QualityMonitor, "Deleting purchaseOrderDetails for PurchaseOrder parents");

            // Collects the primary keys of the detail rows about to be deleted, used to delete
            // their own children first.
            List<KeyInfoBase> keysToDeleteAssociations = new List<KeyInfoBase>();
            int count = 0;
            // One command serves both the SELECT and the DELETE, so the parameters added while
            // building the where clause are bound to both statements.
            using (IDbCommand command = dbOperation.CreateCommand())
            {
                command.CommandType = CommandType.Text;
                StringBuilder whereClause = new StringBuilder();
                // Builds one PostOrder comparison per parent key, joined by OR. For three keys the
                // clause becomes " PostOrder=? OR ( PostOrder=?) OR ( PostOrder=?)", with the
                // identifier formatted by DbManager, and parameters :wh0, :wh1 and :wh2 are added
                // in that order.
                for (int keyIndex = 0; keyIndex < parentKeys.Count; keyIndex++)
                {
                    // Each key must be a KeyInfo<int>; any other key type throws
                    // InvalidCastException here. The int key is then cast to UInt32 for the
                    // parameter.
                    KeyInfo<int> parentKey = (KeyInfo<int>)parentKeys[keyIndex];
                    if (keyIndex > 0)
                        whereClause.Append(" OR (");

                    string parameterName = string.Format(":wh{0}", keyIndex.ToString());

                    whereClause.AppendFormat(" {0}=?",
                        DbManager.Instance.FormatIdentifier("PostOrder"));
                    AddParameter(command, false, parameterName, DbType.UInt32, (UInt32)parentKey.Key);

                    if (keyIndex > 0)
                        whereClause.Append(")");
                }

                // Get the PurchaseOrderDetailTable IDs before they're removed, so that we can use them to remove
                // child entities that are now obsolete.
                command.CommandText = string.Format("SELECT {0} FROM {1} WHERE {2}",
					PrimaryKeyColumnNames,
                    DbManager.Instance.FormatTableName(TableName), whereClause.ToString());
                // All keys are read before any delete because once the detail rows are gone their
                // keys can no longer be selected; the using block closes the reader before the
                // command runs again.
                using (IDataReader reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        KeyInfoBase key = GetKeyFromReader(reader);
                        keysToDeleteAssociations.Add(key);
                    }
                }

                // Children of the selected detail rows are deleted before the detail rows
                // themselves, and their count starts the total.
                count = DeleteChildrenOf(keysToDeleteAssociations, dbOperation);

                // Only the command text is replaced; the parameters stay, so the DELETE uses the
                // same conditions as the SELECT within the same dbOperation.
                command.CommandText = string.Format("DELETE FROM {0} WHERE {1}",
                    DbManager.Instance.FormatTableName(TableName), whereClause.ToString());
                Log.DebugFormat(LogFile.LogCategory.Object, "Deleting purchaseOrderDetails: {0}", Helpers.DumpCommandAndParameters(command));
                int deletedCount = command.ExecuteNonQuery();
                // A changeset is recorded only when rows were actually deleted and a recorder is
                // configured.
                if (deletedCount > 0 && DbInstances.ChangesetRecorder != null)
                    DbInstances.ChangesetRecorder.CaptureChangeset(command, TableName, dbOperation);
                // For example, 4 child rows and 2 detail rows deleted give a returned count of 6.
                count += deletedCount;
            }
            Log.DebugFormat(LogFile.LogCategory.QualityMonitor, "Deleted {0} purchaseOrderDetails.", count.ToString());

            return count;
        }

        #endregion Methods

        #region Singleton implementation

        /// <summary>
        /// Gets the instance of the PurchaseOrderDetailDLO.
        /// </summary>
        public static PurchaseOrderDetailDLO Instance
        {
            get
            {
                // Double-checked locking: the outer check skips the lock once the instance exists,
                // and the inner check inside the lock stops two threads that both saw null from
                // creating two instances.
                if (s_DLO == null)
                {
                    lock (s_syncRoot)
                    {
                        if (s_DLO == null)
                            s_DLO = new PurchaseOrderDetailDLO();
                    }
                }

                // Every call after the first creation returns the same instance.
                return s_DLO;
            }
        }

        #endregion Singleton implementation
    }
}
