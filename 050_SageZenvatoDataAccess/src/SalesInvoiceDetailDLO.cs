/*
 * Maps sales invoice detail rows to their table for the data-access framework, extending the
 * accounting-detail base class with six more columns. A single shared instance does this work. It
 * turns property enums and property names into column names, binds DHO values to typed command
 * parameters, and reads rows back into SalesInvoiceDetailDHO objects. Reads pair
 * SelectFieldsForGroup with FillDHOFromReader, and updates pair GetUpdateColumnsForGroup with
 * AddUpdateCommandParametersForDHO; each pair must keep the same column order because values are
 * read by position and placeholders are positional. Only group 0 is handled. Deleting by parent
 * first reads detail keys by PostOrder, then deletes their children, then deletes the detail rows
 * with the same command and parameters.
 */
using PropertyEnums = Sage.Zenvato.DataTypes.PropertyEnums;
using System;
using System.Data;
using System.Collections.Generic;
using System.Text;
using Sage.DALRONO.RALNONO.Framework;
using Sage.DALRONO.RALNONO.Framework.DataAccess;
using Sage.DALRONO.RALNONO.Framework.Common;
using Sage.DALRONO.RALNONO.Framework.DataTypes;
using Sage.Zenvato.Common;
using Sage.Zenvato.DataTypes;


namespace Sage.Zenvato.DataAccess
{
    /// <summary>
    /// Most overrides here call the base implementation first and then add this type's own columns
    /// or parameters. The two column-name lookups and AppendValueParameter answer for every
    /// property themselves.
    /// </summary>
    public class SalesInvoiceDetailDLO : AccountingInvoiceDetailDLO
    {
        /// <summary>
        /// Kept protected so outside code goes through Instance, while a subclass can still be
        /// constructed.
        /// </summary>
        protected SalesInvoiceDetailDLO()
        {
        }

        #region Singleton
        /// <summary>
        /// Singleton accessor
        /// </summary>
        private static volatile SalesInvoiceDetailDLO s_DLO = null;

        /// <summary>
        /// Lock object guarding the first creation of s_DLO; it is never exposed, so no other code
        /// can hold this lock.
        /// </summary>
        private static object s_syncRoot = new object();

        public static SalesInvoiceDetailDLO Instance
        {
            get
            {
                // The first null check skips the lock once the instance exists, so later calls
                // cost only a volatile read.
                if (s_DLO == null)
                {
                    lock (s_syncRoot)
                    {
                        // Checked again inside the lock because another thread may have created
                        // the instance while this one waited. Without this check, two instances
                        // could be built and one of them returned.
                        if (s_DLO == null)
                            s_DLO = new SalesInvoiceDetailDLO();
                    }
                }
                // Every caller gets the same object, so this class must not keep per-call state in
                // fields.
                return s_DLO;
            }
        }
        #endregion

        protected override string WhereFilter
        {
            // Restricts this DLO's queries to rows of one journal. ColumnNameFromEnum(Journal)
            // returns "Journal", so the result is "Journal" = 3, with the column name in double
            // quotes.
            get { return string.Format("\"{0}\" = {1}", ColumnNameFromEnum(PropertyEnums.SalesInvoiceDetailProperty.Journal), 3); }
        }

        /// <summary>
        /// The casts to SalesInvoiceDetailDHO in the methods below rely on the framework creating
        /// entities through this factory.
        /// </summary>
        public override EntityDHO CreateDHO()
        {
            return new SalesInvoiceDetailDHO();
        }

        /// <summary>
        /// Returns the table column for a property enum, or null when the value has no case.
        /// </summary>
        public override string ColumnNameFromEnum(Enum value)
        {
            string columnName = null;
            // Most properties map to a column of the same name. The cases that differ are GUID,
            // IncludeinGL, Revision, LinkToAnotherTrxIndex, StockingUnitPrice, UnitPrice and
            // UnitMeasureGuID, so they need care when a column is renamed.
            switch ((PropertyEnums.SalesInvoiceDetailProperty)value)
            {
                case PropertyEnums.SalesInvoiceDetailProperty.Amount:
                    columnName = "Amount";
                    break;
                case PropertyEnums.SalesInvoiceDetailProperty.DateCleared:
                    columnName = "DateCleared";
                    break;
                case PropertyEnums.SalesInvoiceDetailProperty.DistNumber:
                    columnName = "DistNumber";
                    break;
                case PropertyEnums.SalesInvoiceDetailProperty.GLAcntNumber:
                    columnName = "GLAcntNumber";
                    break;
                // The row's GUID is stored in the column rGUID.
                case PropertyEnums.SalesInvoiceDetailProperty.GUID:
                    columnName = "rGUID";
                    break;
                // Only the casing differs here: the enum is IncludeinGL and the column is
                // IncludeInGL.
                case PropertyEnums.SalesInvoiceDetailProperty.IncludeinGL:
                    columnName = "IncludeInGL";
                    break;
                case PropertyEnums.SalesInvoiceDetailProperty.Journal:
                    columnName = "Journal";
                    break;
                case PropertyEnums.SalesInvoiceDetailProperty.PostOrder:
                    columnName = "PostOrder";
                    break;
                // Revision is backed by the LastUpdateCounter column.
                case PropertyEnums.SalesInvoiceDetailProperty.Revision:
                    columnName = "LastUpdateCounter";
                    break;
                case PropertyEnums.SalesInvoiceDetailProperty.RowDate:
                    columnName = "RowDate";
                    break;
                case PropertyEnums.SalesInvoiceDetailProperty.RowDescription:
                    columnName = "RowDescription";
                    break;
                case PropertyEnums.SalesInvoiceDetailProperty.RowNumber:
                    columnName = "RowNumber";
                    break;
                case PropertyEnums.SalesInvoiceDetailProperty.RowType:
                    columnName = "RowType";
                    break;
                case PropertyEnums.SalesInvoiceDetailProperty.CostRecordNumber:
                    columnName = "CostRecordNumber";
                    break;
                case PropertyEnums.SalesInvoiceDetailProperty.JobRecordNumber:
                    columnName = "JobRecordNumber";
                    break;
                case PropertyEnums.SalesInvoiceDetailProperty.PhaseRecordNumber:
                    columnName = "PhaseRecordNumber";
                    break;
                case PropertyEnums.SalesInvoiceDetailProperty.JournalRowEx:
                    columnName = "JournalRowEx";
                    break;
                case PropertyEnums.SalesInvoiceDetailProperty.LinkJournalRowEx:
                    columnName = "LinkJournalRowEx";
                    break;
                case PropertyEnums.SalesInvoiceDetailProperty.HasSerialNumbers:
                    columnName = "HasSerialNumbers";
                    break;
                case PropertyEnums.SalesInvoiceDetailProperty.IncludeInInvLedger:
                    columnName = "IncludeInInvLedger";
                    break;
                case PropertyEnums.SalesInvoiceDetailProperty.InvNumForThisTrx:
                    columnName = "InvNumForThisTrx";
                    break;
                case PropertyEnums.SalesInvoiceDetailProperty.ItemRecordNumber:
                    columnName = "ItemRecordNumber";
                    break;
                case PropertyEnums.SalesInvoiceDetailProperty.LinkToAnotherTrx:
                    columnName = "LinkToAnotherTrx";
                    break;
                // The property name says "AnotherTrx" but the column is LinkToOtherTrxIndex.
                case PropertyEnums.SalesInvoiceDetailProperty.LinkToAnotherTrxIndex:
                    columnName = "LinkToOtherTrxIndex";
                    break;
                case PropertyEnums.SalesInvoiceDetailProperty.POCreated:
                    columnName = "POCreated";
                    break;
                case PropertyEnums.SalesInvoiceDetailProperty.Quantity:
                    columnName = "Quantity";
                    break;
                case PropertyEnums.SalesInvoiceDetailProperty.StockingQuantity:
                    columnName = "StockingQuantity";
                    break;
                // Both price properties map to cost-named columns: StockingUnitPrice goes to
                // StockingUnitCost, and UnitPrice goes to UnitCost below.
                case PropertyEnums.SalesInvoiceDetailProperty.StockingUnitPrice:
                    columnName = "StockingUnitCost";
                    break;
                case PropertyEnums.SalesInvoiceDetailProperty.UnitPrice:
                    columnName = "UnitCost";
                    break;
                case PropertyEnums.SalesInvoiceDetailProperty.UnitMeasureGuID:
                    columnName = "UMGUID";
                    break;
                // From here on are the six columns that this class adds on top of the base class
                // in its select, insert and update code.
                case PropertyEnums.SalesInvoiceDetailProperty.CustomerRecordNumber:
                    columnName = "CustomerRecordNumber";
                    break;
                case PropertyEnums.SalesInvoiceDetailProperty.QtyReceived:
                    columnName = "QtyReceived";
                    break;
                case PropertyEnums.SalesInvoiceDetailProperty.RetainagePercent:
                    columnName = "RetainagePercent";
                    break;
                case PropertyEnums.SalesInvoiceDetailProperty.SalesTaxType:
                    columnName = "SalesTaxType";
                    break;
                case PropertyEnums.SalesInvoiceDetailProperty.StockingQtyReceived:
                    columnName = "StockingQtyReceived";
                    break;
                case PropertyEnums.SalesInvoiceDetailProperty.TaxAuthorityCode:
                    columnName = "TaxAuthorityCode";
                    break;
            }
            return columnName;
        }

        /// <summary>
        /// String-keyed twin of ColumnNameFromEnum, with the same mappings. C# string switches
        /// compare with exact case, so a name spelled differently returns null. The two switches
        /// have to be changed together.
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
                // Only the spelling "IncludeinGL" matches. "IncludeInGL" falls through and returns
                // null.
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
                case "HasSerialNumbers":
                    columnName = "HasSerialNumbers";
                    break;
                case "IncludeInInvLedger":
                    columnName = "IncludeInInvLedger";
                    break;
                case "InvNumForThisTrx":
                    columnName = "InvNumForThisTrx";
                    break;
                case "ItemRecordNumber":
                    columnName = "ItemRecordNumber";
                    break;
                case "LinkToAnotherTrx":
                    columnName = "LinkToAnotherTrx";
                    break;
                case "LinkToAnotherTrxIndex":
                    columnName = "LinkToOtherTrxIndex";
                    break;
                case "POCreated":
                    columnName = "POCreated";
                    break;
                case "Quantity":
                    columnName = "Quantity";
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
                case "UnitMeasureGuID":
                    columnName = "UMGUID";
                    break;
                case "CustomerRecordNumber":
                    columnName = "CustomerRecordNumber";
                    break;
                case "QtyReceived":
                    columnName = "QtyReceived";
                    break;
                case "RetainagePercent":
                    columnName = "RetainagePercent";
                    break;
                case "SalesTaxType":
                    columnName = "SalesTaxType";
                    break;
                case "StockingQtyReceived":
                    columnName = "StockingQtyReceived";
                    break;
                case "TaxAuthorityCode":
                    columnName = "TaxAuthorityCode";
                    break;
            }
            return columnName;
        }

        /// <summary>
        /// Builds one typed parameter holding the DHO's value for the property in sortOrder and
        /// appends it to the command. Unlike the column-name lookups, an unmapped property throws
        /// here; IncludeInInvLedger has a column but no case, so it reaches the default and
        /// throws.
        /// </summary>
        protected override IDbDataParameter AppendValueParameter(IDbCommand command, string parameterName, PropertySortOrder sortOrder, EntityDHO dho)
        {
            // Throws InvalidCastException if the framework passes a DHO of another type.
            SalesInvoiceDetailDHO specificDHO = (SalesInvoiceDetailDHO)dho;
            IDbDataParameter param = command.CreateParameter();
            // sortOrder.Property is treated as a SalesInvoiceDetailProperty. Each case sets Value
            // together with a DbType, and where needed a size or a precision and scale.
            switch ((PropertyEnums.SalesInvoiceDetailProperty)sortOrder.Property)
            {
                // Every decimal column here is bound with precision 39 and scale 19. The insert
                // and update paths use the same numbers.
                case PropertyEnums.SalesInvoiceDetailProperty.Amount:
                    param.Value = specificDHO.Amount;
                    param.DbType = DbType.Decimal;
                    param.Precision = 39;
                    param.Scale = 19;
                    break;
                case PropertyEnums.SalesInvoiceDetailProperty.DateCleared:
                    param.Value = specificDHO.DateCleared;
                    param.DbType = DbType.Date;
                    break;
                case PropertyEnums.SalesInvoiceDetailProperty.DistNumber:
                    param.Value = specificDHO.DistNumber;
                    param.DbType = DbType.Int16;
                    break;
                case PropertyEnums.SalesInvoiceDetailProperty.GLAcntNumber:
                    param.Value = specificDHO.GLAcntNumber;
                    param.DbType = DbType.Int32;
                    break;
                case PropertyEnums.SalesInvoiceDetailProperty.GUID:
                    // Guids are sent as their 16-byte array form in a Binary parameter of size 16.
                    // UnitMeasureGuID below is bound the same way.
                    param.Value = specificDHO.GUID.ToByteArray();
                    param.DbType = DbType.Binary;
                    param.Size = 16;
                    break;
                case PropertyEnums.SalesInvoiceDetailProperty.Journal:
                    param.Value = specificDHO.Journal;
                    param.DbType = DbType.Int32;
                    break;
                case PropertyEnums.SalesInvoiceDetailProperty.PostOrder:
                    param.Value = specificDHO.PostOrder;
                    param.DbType = DbType.UInt32;
                    break;
                case PropertyEnums.SalesInvoiceDetailProperty.Revision:
                    param.Value = specificDHO.Revision;
                    param.DbType = DbType.UInt32;
                    break;
                case PropertyEnums.SalesInvoiceDetailProperty.RowDate:
                    param.Value = specificDHO.RowDate;
                    param.DbType = DbType.Date;
                    break;
                case PropertyEnums.SalesInvoiceDetailProperty.RowDescription:
                    param.Value = specificDHO.RowDescription;
                    param.DbType = DbType.String;
                    // The declared sizes for the string parameters are 160 for RowDescription, 20
                    // for InvNumForThisTrx and 8 for TaxAuthorityCode.
                    param.Size = 160;
                    break;
                case PropertyEnums.SalesInvoiceDetailProperty.RowNumber:
                    param.Value = specificDHO.RowNumber;
                    param.DbType = DbType.Int16;
                    break;
                case PropertyEnums.SalesInvoiceDetailProperty.RowType:
                    param.Value = specificDHO.RowType;
                    param.DbType = DbType.Int32;
                    break;
                case PropertyEnums.SalesInvoiceDetailProperty.CostRecordNumber:
                    param.Value = specificDHO.CostRecordNumber;
                    param.DbType = DbType.Int32;
                    break;
                case PropertyEnums.SalesInvoiceDetailProperty.JobRecordNumber:
                    param.Value = specificDHO.JobRecordNumber;
                    param.DbType = DbType.Int32;
                    break;
                case PropertyEnums.SalesInvoiceDetailProperty.PhaseRecordNumber:
                    param.Value = specificDHO.PhaseRecordNumber;
                    param.DbType = DbType.Int32;
                    break;
                case PropertyEnums.SalesInvoiceDetailProperty.JournalRowEx:
                    param.Value = specificDHO.JournalRowEx;
                    param.DbType = DbType.Int32;
                    break;
                case PropertyEnums.SalesInvoiceDetailProperty.LinkJournalRowEx:
                    param.Value = specificDHO.LinkJournalRowEx;
                    param.DbType = DbType.Int32;
                    break;
                case PropertyEnums.SalesInvoiceDetailProperty.HasSerialNumbers:
                    param.Value = specificDHO.HasSerialNumbers;
                    param.DbType = DbType.Byte;
                    break;
                case PropertyEnums.SalesInvoiceDetailProperty.InvNumForThisTrx:
                    param.Value = specificDHO.InvNumForThisTrx;
                    param.DbType = DbType.String;
                    param.Size = 20;
                    break;
                case PropertyEnums.SalesInvoiceDetailProperty.ItemRecordNumber:
                    param.Value = specificDHO.ItemRecordNumber;
                    param.DbType = DbType.Int32;
                    break;
                case PropertyEnums.SalesInvoiceDetailProperty.LinkToAnotherTrx:
                    param.Value = specificDHO.LinkToAnotherTrx;
                    param.DbType = DbType.UInt32;
                    break;
                case PropertyEnums.SalesInvoiceDetailProperty.LinkToAnotherTrxIndex:
                    param.Value = specificDHO.LinkToAnotherTrxIndex;
                    param.DbType = DbType.Int16;
                    break;
                case PropertyEnums.SalesInvoiceDetailProperty.POCreated:
                    param.Value = specificDHO.POCreated;
                    param.DbType = DbType.Byte;
                    break;
                case PropertyEnums.SalesInvoiceDetailProperty.Quantity:
                    param.Value = specificDHO.Quantity;
                    param.DbType = DbType.Decimal;
                    param.Precision = 39;
                    param.Scale = 19;
                    break;
                case PropertyEnums.SalesInvoiceDetailProperty.StockingQuantity:
                    param.Value = specificDHO.StockingQuantity;
                    param.DbType = DbType.Decimal;
                    param.Precision = 39;
                    param.Scale = 19;
                    break;
                case PropertyEnums.SalesInvoiceDetailProperty.StockingUnitPrice:
                    param.Value = specificDHO.StockingUnitPrice;
                    param.DbType = DbType.Decimal;
                    param.Precision = 39;
                    param.Scale = 19;
                    break;
                case PropertyEnums.SalesInvoiceDetailProperty.UnitPrice:
                    param.Value = specificDHO.UnitPrice;
                    param.DbType = DbType.Decimal;
                    param.Precision = 39;
                    param.Scale = 19;
                    break;
                case PropertyEnums.SalesInvoiceDetailProperty.UnitMeasureGuID:
                    param.Value = specificDHO.UnitMeasureGuID.ToByteArray();
                    param.DbType = DbType.Binary;
                    param.Size = 16;
                    break;
                case PropertyEnums.SalesInvoiceDetailProperty.QtyReceived:
                    param.Value = specificDHO.QtyReceived;
                    param.DbType = DbType.Decimal;
                    param.Precision = 39;
                    param.Scale = 19;
                    break;
                case PropertyEnums.SalesInvoiceDetailProperty.RetainagePercent:
                    param.Value = specificDHO.RetainagePercent;
                    param.DbType = DbType.Decimal;
                    param.Precision = 39;
                    param.Scale = 19;
                    break;
                case PropertyEnums.SalesInvoiceDetailProperty.CustomerRecordNumber:
                    // The DHO keeps CustomerRecordNumber as uint, but it is bound as Int32.
                    // FillDHOFromReader reads it with GetInt32 and a uint cast, so these casts
                    // stay paired.
                    param.Value = (int)specificDHO.CustomerRecordNumber;
                    param.DbType = DbType.Int32;
                    break;
                case PropertyEnums.SalesInvoiceDetailProperty.SalesTaxType:
                    param.Value = specificDHO.SalesTaxType;
                    param.DbType = DbType.UInt16;
                    break;
                case PropertyEnums.SalesInvoiceDetailProperty.StockingQtyReceived:
                    param.Value = specificDHO.StockingQtyReceived;
                    param.DbType = DbType.Decimal;
                    param.Precision = 39;
                    param.Scale = 19;
                    break;
                case PropertyEnums.SalesInvoiceDetailProperty.TaxAuthorityCode:
                    param.Value = specificDHO.TaxAuthorityCode;
                    param.DbType = DbType.String;
                    param.Size = 8;
                    break;
                // IncludeinGL also has no case in this switch, so it reaches this throw as well.
                default:
                    throw new InvalidCastException("Unknown property given.");
            }

            // The name is set only after the switch succeeds, so an unknown property never adds a
            // parameter to the command. The parameter is returned so the caller can adjust it
            // further.
            param.ParameterName = parameterName;
            command.Parameters.Add(param);

            return param;
        }

        protected override void FillDHOFromReader(int groupNumber, IDataRecord record, EntityDHO baseDHO, ref int currentColumn)
        {
            // The base class reads its own columns first and moves currentColumn past them. The
            // reads below then start at the first of this class's columns.
            base.FillDHOFromReader(groupNumber, record, baseDHO, ref currentColumn);

            SalesInvoiceDetailDHO specificDHO = (SalesInvoiceDetailDHO)baseDHO;

            // These six reads must follow the order of the column list in SelectFieldsForGroup.
            // Each read uses currentColumn and then advances it, so a change in order would put
            // values into the wrong properties.
            if (groupNumber == 0)
            {
                // The Int32 column is cast to uint to match the DHO property type.
                specificDHO.CustomerRecordNumber = (uint)GetInt32(record, currentColumn++);
                specificDHO.QtyReceived = GetDecimal(record, currentColumn++);
                specificDHO.RetainagePercent = GetDecimal(record, currentColumn++);
                specificDHO.SalesTaxType = GetUInt16(record, currentColumn++);
                specificDHO.StockingQtyReceived = GetDecimal(record, currentColumn++);
                specificDHO.TaxAuthorityCode = GetString(record, currentColumn++);
                // Set after all the assignments, so the freshly loaded DHO is marked unchanged.
                specificDHO.IsUnchanged = true;
            }
            else
            {
                // Only group 0 is supported. Any other group throws after the base class has
                // already read its columns.
                throw new ApplicationException(string.Format("Group {0} is not supported by {1}.",
                    groupNumber.ToString(), GetType().Name));
            }
        }

        protected override string SelectFieldsForGroup(int groupNumber)
        {
            // The comma is added only when the base class returns fields. With an empty base list,
            // the string begins directly with "CustomerRecordNumber".
            string fields = base.SelectFieldsForGroup(groupNumber);
            if (fields != null && fields.Length > 0)
            {
                fields += ", ";
            }
            if (groupNumber == 0)
            {
                // This order must stay in step with FillDHOFromReader. For example, if the base
                // class returns "A", the result is "A", "CustomerRecordNumber", "QtyReceived", and
                // so on.
                fields += @"""CustomerRecordNumber"", ""QtyReceived"", ""RetainagePercent"", ""SalesTaxType"", ""StockingQtyReceived"", ""TaxAuthorityCode""";
            }
            else
            {
                // Only group 0 is handled, as in FillDHOFromReader.
                throw new ApplicationException(string.Format("Group {0} is not supported by {1}.",
                    groupNumber.ToString(), GetType().Name));
            }
            return fields;
        }

        /// <summary>
        /// Set the property values.
        /// </summary>
        protected override void AddInsertCommandParametersForDHO(EntityDHO baseDHO, IDbCommand command, DbOperationContext dbOperation, bool isReusingCmd)
        {
            // The base class adds its parameters first. These six are appended after them, in the
            // same order that the update path binds them.
            base.AddInsertCommandParametersForDHO(baseDHO, command, dbOperation, isReusingCmd);
            IDbDataParameter param;
            SalesInvoiceDetailDHO specificDHO = (SalesInvoiceDetailDHO)baseDHO;
            // Each decimal parameter gets precision 39 and scale 19 right after it is added,
            // matching AppendValueParameter.
            param = AddParameter(command, isReusingCmd, ":StockingQtyReceived", DbType.Decimal, specificDHO.StockingQtyReceived);
            param.Precision = 39;
            param.Scale = 19;
            // CustomerRecordNumber is bound as Int32 from the uint property. SalesTaxType is bound
            // as UInt16.
            param = AddParameter(command, isReusingCmd, ":CustomerRecordNumber", DbType.Int32, (int)specificDHO.CustomerRecordNumber);
            param = AddParameter(command, isReusingCmd, ":TaxAuthorityCode", DbType.String, specificDHO.TaxAuthorityCode);
            param = AddParameter(command, isReusingCmd, ":SalesTaxType", DbType.UInt16, (ushort)specificDHO.SalesTaxType);
            param = AddParameter(command, isReusingCmd, ":QtyReceived", DbType.Decimal, specificDHO.QtyReceived);
            param.Precision = 39;
            param.Scale = 19;
            param = AddParameter(command, isReusingCmd, ":RetainagePercent", DbType.Decimal, specificDHO.RetainagePercent);
            param.Precision = 39;
            param.Scale = 19;
        }

        /// <summary>
        /// Set the property values in the command to the new values in the
        /// DHO.
        /// </summary>
        protected override void AddUpdateCommandParametersForDHO(int groupNumber, EntityDHO baseDHO, IDbCommand command, DbOperationContext dbOperation, bool isReusingCmd)
        {
            // The base class binds its update parameters before these. Because the SQL uses
            // positional "?" markers, their order must match the column list that
            // GetUpdateColumnsForGroup builds.
            base.AddUpdateCommandParametersForDHO(groupNumber, baseDHO, command, dbOperation, isReusingCmd);
            IDbDataParameter param;
            SalesInvoiceDetailDHO specificDHO = (SalesInvoiceDetailDHO)baseDHO;
            // The order is StockingQtyReceived, CustomerRecordNumber, TaxAuthorityCode,
            // SalesTaxType, QtyReceived, RetainagePercent, the same as in
            // GetUpdateColumnsForGroup.
            if (groupNumber == 0)
            {
                param = AddParameter(command, isReusingCmd, ":StockingQtyReceived", DbType.Decimal, specificDHO.StockingQtyReceived);
                param.Precision = 39;
                param.Scale = 19;
                param = AddParameter(command, isReusingCmd, ":CustomerRecordNumber", DbType.Int32, (int)specificDHO.CustomerRecordNumber);
                param = AddParameter(command, isReusingCmd, ":TaxAuthorityCode", DbType.String, specificDHO.TaxAuthorityCode);
                param = AddParameter(command, isReusingCmd, ":SalesTaxType", DbType.UInt16, (ushort)specificDHO.SalesTaxType);
                param = AddParameter(command, isReusingCmd, ":QtyReceived", DbType.Decimal, specificDHO.QtyReceived);
                param.Precision = 39;
                param.Scale = 19;
                param = AddParameter(command, isReusingCmd, ":RetainagePercent", DbType.Decimal, specificDHO.RetainagePercent);
                param.Precision = 39;
                param.Scale = 19;
            }
            else
            {
                // Other groups throw after the base class has already added its parameters to the
                // command.
                throw new ApplicationException(string.Format("Group {0} is not supported by {1}.",
                    groupNumber.ToString(), GetType().Name));
            }
        }

        protected override string GetUpdateColumnsForGroup(int groupNumber)
        {
            // Adds a ", " separator only when the base class returned assignments, so the SET list
            // never starts with a comma.
            string updateColumns = base.GetUpdateColumnsForGroup(groupNumber);
            if (updateColumns != null && updateColumns.Length > 0)
            {
                updateColumns += ", ";
            }

            if (groupNumber == 0)
            {
                // Each "?" is filled by position from AddUpdateCommandParametersForDHO, so this
                // list and that method must keep the same order.
                updateColumns += @"""StockingQtyReceived"" = ?, ""CustomerRecordNumber"" = ?, ""TaxAuthorityCode"" = ?, ""SalesTaxType"" = ?, ""QtyReceived"" = ?, ""RetainagePercent"" = ?";
            }
            else
            {
                // Only group 0 is supported here.
                throw new ApplicationException(string.Format("Group {0} is not supported by {1}.",
                    groupNumber.ToString(), GetType().Name));
            }
            return updateColumns;
        }

        /// <summary>
        /// Set the parent's properties on the child.
        /// </summary>
        public override void ResolveParentRelationships(EntityDHO parent, EntityDHO child)
        {
            // Throws InvalidCastException if the child is not a SalesInvoiceDetailDHO.
            SalesInvoiceDetailDHO detail = (SalesInvoiceDetailDHO)child;
            if (parent is SalesInvoiceDHO)
            {
                SalesInvoiceDHO recordDHO = parent as SalesInvoiceDHO;
                // The detail takes the invoice's PostOrder. DeleteForSalesInvoiceParents later
                // finds details through this same column.
                detail.PostOrder = recordDHO.PostOrder;
            }
            else
            {
                // Parents that are not SalesInvoiceDHO are handled by the base class.
                base.ResolveParentRelationships(parent, child);
            }
        }

        /// <summary>
        /// Delete all the details for the given parents.
        /// </summary>
        /// <param name="parentDLOType">The type of DLO that the parent belongs to.</param>
        /// <returns>Number of records deleted.</returns>
        public override int DeleteForParents(Type parentDLOType, List<KeyInfoBase> parentKeys, DbOperationContext dbOperation)
        {
            int count = 0;
            // An empty key list returns 0 without running any SQL.
            if (parentKeys.Count > 0)
            {
                // The parent DLO type must be SalesInvoiceDLO or a subclass of it. If
                // parentDLOType is null, IsSubclassOf throws.
                if (parentDLOType == typeof(SalesInvoiceDLO) || parentDLOType.IsSubclassOf(typeof(SalesInvoiceDLO)))
                {
                    count = DeleteForSalesInvoiceParents(parentKeys, dbOperation);
                }
                else
                {
                    // Any other parent type throws. Nothing has been deleted at this point.
                    throw new InvalidOperationException("Trying to delete salesInvoiceDetails for unknown parent type.");
                }
            }
            return count;
        }

        /// <summary>
        /// Delete all SalesInvoiceDetails for the specified SalesInvoice parents.
        /// </summary>
        /// <param name="parentKeys">The list of SalesInvoiceKeys to get details of.</param>
        /// <returns>Number of SalesInvoiceDetails deleted.</returns>
        protected int DeleteForSalesInvoiceParents(List<KeyInfoBase> parentKeys, DbOperationContext dbOperation)
        {
            Log.Debug(LogFile.LogCategory.Query, "Deleting salesInvoiceDetails for SalesInvoice parents");
            // Detail keys are collected before anything is deleted, because once the rows are gone
            // they can no longer be found to delete their children.
            List<KeyInfoBase> detailKeys = new List<KeyInfoBase>();
            int totalChildren = 0;
            // One command serves for both the SELECT and the DELETE. The DELETE reuses the WHERE
            // text and the parameters bound here.
            using (IDbCommand selectCommand = dbOperation.CreateCommand())
            {
                selectCommand.CommandType = CommandType.Text;
                StringBuilder whereClause = new StringBuilder();
                for (int i = 0; i < parentKeys.Count; i++)
                {
                    // Each parent key must be a KeyInfo<Int32>; any other key type throws
                    // InvalidCastException.
                    var parent = (KeyInfo<Int32>)parentKeys[i];
                    // Every term after the first is wrapped as " OR (...)". For example, three
                    // keys give " PostOrder=? OR ( PostOrder=?) OR ( PostOrder=?)", with the
                    // identifier formatted by FormatIdentifier.
                    if (i != 0)
                    {
                        whereClause.Append(" OR (");
                    }
                    // The names :wh0, :wh1 and so on only label the parameters. The "?" markers
                    // are matched by the order in which the parameters are added.
                    string parameterName = string.Format(":wh{0}", i.ToString());

                    whereClause.Append(string.Format(" {0}=?", DbManager.Instance.FormatIdentifier("PostOrder")));
                    // The Int32 key is converted to uint and bound as UInt32 for PostOrder.
                    _ = AddParameter(selectCommand, false, parameterName, DbType.UInt32, (uint)parent.Key);

                    if (i != 0)
                    {
                        whereClause.Append(")");
                    }
                }
                // Only the primary key columns are selected, since the keys are all that is needed
                // to delete the children.
                selectCommand.CommandText = string.Format("SELECT {0} FROM {1} WHERE {2}",
                    PrimaryKeyColumnNames, DbManager.Instance.FormatTableName(TableName), whereClause.ToString());
                // The reader is disposed before the command is used again for the DELETE.
                using (IDataReader reader = selectCommand.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        KeyInfoBase key = GetKeyFromReader(reader);
                        detailKeys.Add(key);
                    }
                }

                // Children of the collected details are deleted before the details themselves, and
                // their count is included in the total.
                totalChildren = DeleteChildrenOf(detailKeys, dbOperation);
                // Only CommandText is replaced. The existing parameters stay on the command and
                // bind to the same WHERE clause.
                selectCommand.CommandText = string.Format("DELETE FROM {0} WHERE {1}",
                    DbManager.Instance.FormatTableName(TableName), whereClause.ToString());

                Log.DebugFormat(LogFile.LogCategory.SQL, "Deleting salesInvoiceDetails: {0}", Helpers.DumpCommandAndParameters(selectCommand));

                // count is the number of detail rows removed by the DELETE.
                int count = selectCommand.ExecuteNonQuery();

                // A changeset is captured only when rows were actually deleted and a recorder is
                // configured.
                if (count > 0 && DbInstances.ChangesetRecorder != null)
                {
                    DbInstances.ChangesetRecorder.CaptureChangeset(selectCommand, TableName, dbOperation);
                }

                // The returned total counts both the deleted children and the deleted detail rows.
                totalChildren += count;
            }
            Log.DebugFormat(LogFile.LogCategory.Query, "Deleted {0} salesInvoiceDetails.", totalChildren.ToString());

            // Returns the combined count that DeleteForParents passes back to its caller.
            return totalChildren;
        }
    }
}
