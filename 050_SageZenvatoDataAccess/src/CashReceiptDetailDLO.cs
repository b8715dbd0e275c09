using PropertyEnums = Sage.Zenvato.DataTypes.PropertyEnums;
using System;
using System.Collections.Generic;
using System.Text;

using Sage.DALRONO.RALNONO.Framework.Common;
using Sage.DALRONO.RALNONO.Framework.DataAccess;
using Sage.DALRONO.RALNONO.Framework.DataTypes;
using System.Data;

using Sage.Zenvato.DataTypes;

namespace Sage.Zenvato.DataAccess
{
    /// <summary>
    /// This is the data access class for cash receipt lines. It maps properties to columns, reads
    /// and writes the four columns this type adds, and deletes lines when their parent receipts are
    /// deleted. It is reached through the single Instance below.
    /// </summary>
    public class CashReceiptDetailDLO : CheckDetailDLO
    {
        //############################  -- SINGLETON -- #############################
        private static volatile CashReceiptDetailDLO s_DLO;
        private static object s_syncRoot = new Object();

        protected CashReceiptDetailDLO(): base()
        {}

        /// <summary>
        /// This restricts queries to rows whose Journal column holds the cash receipt journal
        /// number. The value is cast to ushort so the numeric value is written into the SQL text
        /// rather than the enum name.
        /// </summary>
        protected override string WhereFilter
        {
            get
            {
                return string.Format("\"{0}\" = {1}", ColumnNameFromEnum(PropertyEnums.CashReceiptDetailProperty.Journal),
                                (ushort)JournalType.CashReceipts);
            }
        }

        public override EntityDHO CreateDHO()
        {
            return new CashReceiptDetailDHO();
        }

        /// <summary>
        /// This returns null for any value not listed. Some column names differ from the property
        /// names: GUID maps to rGUID, Revision to LastUpdateCounter, UnitPrice to UnitCost,
        /// StockingUnitPrice to StockingUnitCost and UnitMeasureGuid to UMGUID.
        /// </summary>
        public override string ColumnNameFromEnum(Enum value)
        {
            string field = null;

            // The cast assumes the caller passes a CashReceiptDetailProperty value. A value from
            // another enum is read by its number.
            switch ((PropertyEnums.CashReceiptDetailProperty)value)
            {
                case PropertyEnums.CashReceiptDetailProperty.Amount:
                    field = "Amount";
                    break;
                case PropertyEnums.CashReceiptDetailProperty.DateCleared:
                    field = "DateCleared";
                    break;
                case PropertyEnums.CashReceiptDetailProperty.DistNumber:
                    field = "DistNumber";
                    break;
                case PropertyEnums.CashReceiptDetailProperty.GLAcntNumber:
                    field = "GLAcntNumber";
                    break;
                case PropertyEnums.CashReceiptDetailProperty.GUID:
                    field = "rGUID";
                    break;
                case PropertyEnums.CashReceiptDetailProperty.IncludeinGL:
                    field = "IncludeInGL";
                    break;
                case PropertyEnums.CashReceiptDetailProperty.Journal:
                    field = "Journal";
                    break;
                case PropertyEnums.CashReceiptDetailProperty.PostOrder:
                    field = "PostOrder";
                    break;
                case PropertyEnums.CashReceiptDetailProperty.Revision:
                    field = "LastUpdateCounter";
                    break;
                case PropertyEnums.CashReceiptDetailProperty.RowDate:
                    field = "RowDate";
                    break;
                case PropertyEnums.CashReceiptDetailProperty.RowDescription:
                    field = "RowDescription";
                    break;
                case PropertyEnums.CashReceiptDetailProperty.RowNumber:
                    field = "RowNumber";
                    break;
                case PropertyEnums.CashReceiptDetailProperty.RowType:
                    field = "RowType";
                    break;
                case PropertyEnums.CashReceiptDetailProperty.CostRecordNumber:
                    field = "CostRecordNumber";
                    break;
                case PropertyEnums.CashReceiptDetailProperty.JobRecordNumber:
                    field = "JobRecordNumber";
                    break;
                case PropertyEnums.CashReceiptDetailProperty.PhaseRecordNumber:
                    field = "PhaseRecordNumber";
                    break;
                case PropertyEnums.CashReceiptDetailProperty.JournalRowEx:
                    field = "JournalRowEx";
                    break;
                case PropertyEnums.CashReceiptDetailProperty.LinkJournalRowEx:
                    field = "LinkJournalRowEx";
                    break;
                case PropertyEnums.CashReceiptDetailProperty.HasSerialNumbers:
                    field = "HasSerialNumbers";
                    break;
                case PropertyEnums.CashReceiptDetailProperty.IncludeInInvLedger:
                    field = "IncludeInInvLedger";
                    break;
                case PropertyEnums.CashReceiptDetailProperty.InvNumForThisTrx:
                    field = "InvNumForThisTrx";
                    break;
                case PropertyEnums.CashReceiptDetailProperty.ItemRecordNumber:
                    field = "ItemRecordNumber";
                    break;
                case PropertyEnums.CashReceiptDetailProperty.LinkToAnotherTrx:
                    field = "LinkToAnotherTrx";
                    break;
                case PropertyEnums.CashReceiptDetailProperty.LinkToOtherTrxIndex:
                    field = "LinkToOtherTrxIndex";
                    break;
                case PropertyEnums.CashReceiptDetailProperty.Quantity:
                    field = "Quantity";
                    break;
                case PropertyEnums.CashReceiptDetailProperty.StockingQuantity:
                    field = "StockingQuantity";
                    break;
                case PropertyEnums.CashReceiptDetailProperty.StockingUnitPrice:
                    field = "StockingUnitCost";
                    break;
                case PropertyEnums.CashReceiptDetailProperty.UnitPrice:
                    field = "UnitCost";
                    break;
                case PropertyEnums.CashReceiptDetailProperty.UnitMeasureGuid:
                    field = "UMGUID";
                    break;
                case PropertyEnums.CashReceiptDetailProperty.CustomerRecordNumber:
                    field = "CustomerRecordNumber";
                    break;
                case PropertyEnums.CashReceiptDetailProperty.SalesTaxType:
                    field = "SalesTaxType";
                    break;
                case PropertyEnums.CashReceiptDetailProperty.TaxAuthorityCode:
                    field = "TaxAuthorityCode";
                    break;
                case PropertyEnums.CashReceiptDetailProperty.VendorRecordNumber:
                    field = "VendorRecordNumber";
                    break;
                default:
                    break;
            }

            return field;
        }

        /// <summary>
        /// This must stay in step with ColumnNameFromEnum, but it is keyed by property name.
        /// Matching is case-sensitive, so the key "IncludeinGL" has to be written exactly as shown.
        /// Unknown names return null.
        /// </summary>
        public override string ColumnNameFromProperty(string propertyName)
        {
            string field = null;

            switch (propertyName)
            {
                case "Amount":
                    field = "Amount";
                    break;
                case "DateCleared":
                    field = "DateCleared";
                    break;
                case "DistNumber":
                    field = "DistNumber";
                    break;
                case "GLAcntNumber":
                    field = "GLAcntNumber";
                    break;
                case "GUID":
                    field = "rGUID";
                    break;
                case "IncludeinGL":
                    field = "IncludeInGL";
                    break;
                case "Journal":
                    field = "Journal";
                    break;
                case "PostOrder":
                    field = "PostOrder";
                    break;
                case "Revision":
                    field = "LastUpdateCounter";
                    break;
                case "RowDate":
                    field = "RowDate";
                    break;
                case "RowDescription":
                    field = "RowDescription";
                    break;
                case "RowNumber":
                    field = "RowNumber";
                    break;
                case "RowType":
                    field = "RowType";
                    break;
                case "CostRecordNumber":
                    field = "CostRecordNumber";
                    break;
                case "JobRecordNumber":
                    field = "JobRecordNumber";
                    break;
                case "PhaseRecordNumber":
                    field = "PhaseRecordNumber";
                    break;
                case "JournalRowEx":
                    field = "JournalRowEx";
                    break;
                case "LinkJournalRowEx":
                    field = "LinkJournalRowEx";
                    break;
                case "HasSerialNumbers":
                    field = "HasSerialNumbers";
                    break;
                case "IncludeInInvLedger":
                    field = "IncludeInInvLedger";
                    break;
                case "InvNumForThisTrx":
                    field = "InvNumForThisTrx";
                    break;
                case "ItemRecordNumber":
                    field = "ItemRecordNumber";
                    break;
                case "LinkToAnotherTrx":
                    field = "LinkToAnotherTrx";
                    break;
                case "LinkToOtherTrxIndex":
                    field = "LinkToOtherTrxIndex";
                    break;
                case "Quantity":
                    field = "Quantity";
                    break;
                case "StockingQuantity":
                    field = "StockingQuantity";
                    break;
                case "StockingUnitPrice":
                    field = "StockingUnitCost";
                    break;
                case "UnitPrice":
                    field = "UnitCost";
                    break;
                case "UnitMeasureGuid":
                    field = "UMGUID";
                    break;
                case "CustomerRecordNumber":
                    field = "CustomerRecordNumber";
                    break;
                case "SalesTaxType":
                    field = "SalesTaxType";
                    break;
                case "TaxAuthorityCode":
                    field = "TaxAuthorityCode";
                    break;
                case "VendorRecordNumber":
                    field = "VendorRecordNumber";
                    break;
                default:
                    break;
            }

            return field;
        }

        #region GetList handling

        /// <summary>
        /// This method manually adds a parameter for each specific property.
        /// </summary>
        /// <param name="command"></param>
        /// <param name="parameterName"></param>
        /// <param name="sortOrder"></param>
        /// <param name="dho"></param>
        /// <returns></returns>
        protected override IDbDataParameter AppendValueParameter(IDbCommand command, string parameterName, PropertySortOrder sortOrder, EntityDHO dho)
        {
            // The cast throws InvalidCastException if the object is not a cash receipt line.
            CashReceiptDetailDHO o = (CashReceiptDetailDHO)dho;
            IDbDataParameter parameter = command.CreateParameter();

            // Only the properties listed here can be used as sort values. IncludeinGL,
            // IncludeInInvLedger, CustomerRecordNumber and VendorRecordNumber all have columns,
            // but they reach the default case and throw.
            switch ((PropertyEnums.CashReceiptDetailProperty)sortOrder.Property)
            {
                case PropertyEnums.CashReceiptDetailProperty.Amount:
                    {
                        parameter.Value = o.Amount;
                        parameter.DbType = DbType.Decimal;
                        // Precision 39 with scale 19 leaves 20 digits before the decimal point.
                        // For example, 12.5 is sent as 12.5000000000000000000. The same shape is
                        // used for every decimal below.
                        parameter.Precision = 39;
                        parameter.Scale = 19;
                    }
                    break;
                case PropertyEnums.CashReceiptDetailProperty.DateCleared:
                    {
                        parameter.Value = o.DateCleared;
                        parameter.DbType = DbType.Date;
                    }
                    break;
                case PropertyEnums.CashReceiptDetailProperty.DistNumber:
                    {
                        parameter.Value = o.DistNumber;
                        parameter.DbType = DbType.Int16;
                    }
                    break;
                case PropertyEnums.CashReceiptDetailProperty.GLAcntNumber:
                    {
                        parameter.Value = o.GLAcntNumber;
                        parameter.DbType = DbType.Int32;
                    }
                    break;
                case PropertyEnums.CashReceiptDetailProperty.GUID:
                    {
                        parameter.Value = o.GUID.ToByteArray();
                        // The GUID is sent with a size of 16, which is the byte length of a Guid.
                        parameter.DbType = DbType.Binary;
                        parameter.Size = 16;
                    }
                    break;
                case PropertyEnums.CashReceiptDetailProperty.Journal:
                    {
                        parameter.Value = o.Journal;
                        parameter.DbType = DbType.Int32;
                    }
                    break;
                case PropertyEnums.CashReceiptDetailProperty.PostOrder:
                    {
                        parameter.Value = o.PostOrder;
                        parameter.DbType = DbType.UInt32;
                    }
                    break;
                case PropertyEnums.CashReceiptDetailProperty.Revision:
                    {
                        parameter.Value = o.Revision;
                        parameter.DbType = DbType.UInt32;
                    }
                    break;
                case PropertyEnums.CashReceiptDetailProperty.RowDate:
                    {
                        parameter.Value = o.RowDate;
                        parameter.DbType = DbType.Date;
                    }
                    break;
                case PropertyEnums.CashReceiptDetailProperty.RowDescription:
                    {
                        parameter.Value = o.RowDescription;
                        parameter.DbType = DbType.String;
                        // Descriptions are bounded at 160 characters for the parameter.
                        parameter.Size = 160;
                    }
                    break;
                case PropertyEnums.CashReceiptDetailProperty.RowNumber:
                    {
                        parameter.Value = o.RowNumber;
                        parameter.DbType = DbType.Int16;
                    }
                    break;
                case PropertyEnums.CashReceiptDetailProperty.RowType:
                    {
                        parameter.Value = o.RowType;
                        parameter.DbType = DbType.Int32;
                    }
                    break;
                case PropertyEnums.CashReceiptDetailProperty.CostRecordNumber:
                    {
                        parameter.Value = o.CostRecordNumber;
                        parameter.DbType = DbType.Int32;
                    }
                    break;
                case PropertyEnums.CashReceiptDetailProperty.JobRecordNumber:
                    {
                        parameter.Value = o.JobRecordNumber;
                        parameter.DbType = DbType.Int32;
                    }
                    break;
                case PropertyEnums.CashReceiptDetailProperty.PhaseRecordNumber:
                    {
                        parameter.Value = o.PhaseRecordNumber;
                        parameter.DbType = DbType.Int32;
                    }
                    break;
                case PropertyEnums.CashReceiptDetailProperty.JournalRowEx:
                    {
                        parameter.Value = o.JournalRowEx;
                        parameter.DbType = DbType.Int32;
                    }
                    break;
                case PropertyEnums.CashReceiptDetailProperty.LinkJournalRowEx:
                    {
                        parameter.Value = o.LinkJournalRowEx;
                        parameter.DbType = DbType.Int32;
                    }
                    break;
                case PropertyEnums.CashReceiptDetailProperty.HasSerialNumbers:
                    {
                        parameter.Value = o.HasSerialNumbers;
                        parameter.DbType = DbType.Byte;
                    }
                    break;
                case PropertyEnums.CashReceiptDetailProperty.InvNumForThisTrx:
                    {
                        parameter.Value = o.InvNumForThisTrx;
                        parameter.DbType = DbType.String;
                        // The invoice number parameter is bounded at 20 characters.
                        parameter.Size = 20;
                    }
                    break;
                case PropertyEnums.CashReceiptDetailProperty.ItemRecordNumber:
                    {
                        parameter.Value = o.ItemRecordNumber;
                        parameter.DbType = DbType.Int32;
                    }
                    break;
                case PropertyEnums.CashReceiptDetailProperty.LinkToAnotherTrx:
                    {
                        parameter.Value = o.LinkToAnotherTrx;
                        parameter.DbType = DbType.UInt32;
                    }
                    break;
                case PropertyEnums.CashReceiptDetailProperty.LinkToOtherTrxIndex:
                    {
                        parameter.Value = o.LinkToOtherTrxIndex;
                        parameter.DbType = DbType.Int16;
                    }
                    break;
                case PropertyEnums.CashReceiptDetailProperty.Quantity:
                    {
                        parameter.Value = o.Quantity;
                        parameter.DbType = DbType.Decimal;
                        parameter.Precision = 39;
                        parameter.Scale = 19;
                    }
                    break;
                case PropertyEnums.CashReceiptDetailProperty.StockingQuantity:
                    {
                        parameter.Value = o.StockingQuantity;
                        parameter.DbType = DbType.Decimal;
                        parameter.Precision = 39;
                        parameter.Scale = 19;
                    }
                    break;
                case PropertyEnums.CashReceiptDetailProperty.StockingUnitPrice:
                    {
                        parameter.Value = o.StockingUnitPrice;
                        parameter.DbType = DbType.Decimal;
                        parameter.Precision = 39;
                        parameter.Scale = 19;
                    }
                    break;
                case PropertyEnums.CashReceiptDetailProperty.UnitPrice:
                    {
                        parameter.Value = o.UnitPrice;
                        parameter.DbType = DbType.Decimal;
                        parameter.Precision = 39;
                        parameter.Scale = 19;
                    }
                    break;
                case PropertyEnums.CashReceiptDetailProperty.UnitMeasureGuid:
                    {
                        parameter.Value = o.UnitMeasureGuid.ToByteArray();
                        parameter.DbType = DbType.Binary;
                        parameter.Size = 16;
                    }
                    break;
                case PropertyEnums.CashReceiptDetailProperty.SalesTaxType:
                    {
                        parameter.Value = o.SalesTaxType;
                        parameter.DbType = DbType.UInt16;
                    }
                    break;
                case PropertyEnums.CashReceiptDetailProperty.TaxAuthorityCode:
                    {
                        parameter.Value = o.TaxAuthorityCode;
                        parameter.DbType = DbType.String;
                        // The tax authority code parameter is bounded at 8 characters.
                        parameter.Size = 8;
                    }
                    break;
                default:
                    // The exception type is InvalidCastException even though the failure is an
                    // unsupported property, so callers catching by type must expect it.
                    throw new InvalidCastException("Unknown property given.");
            }

            // The name is set after the switch so each case only sets the value and type. The
            // parameter is added to the command as well as returned.
            parameter.ParameterName = parameterName;
            command.Parameters.Add(parameter);

            return parameter;
        }
        #endregion GetList handling

        #region DBDLO Custom code.

        protected override void FillDHOFromReader(int groupNumber, System.Data.IDataRecord record, EntityDHO baseDHO, ref int currentColumn)
        {
            // The base class reads its own columns first and advances currentColumn. This class's
            // four columns must follow in the exact order that SelectFieldsForGroup lists them.
            base.FillDHOFromReader(groupNumber, record, baseDHO, ref currentColumn);

            CashReceiptDetailDHO dho = (CashReceiptDetailDHO)baseDHO;

            if (groupNumber == 0)
            {
                // The column is read as a signed Int32 and cast to uint without checking. A stored
                // -1 becomes 4294967295.
                dho.CustomerRecordNumber = (uint)EntityDLO.GetInt32(record, currentColumn++);
                dho.SalesTaxType = EntityDLO.GetUInt16(record, currentColumn++);
                dho.TaxAuthorityCode = EntityDLO.GetString(record, currentColumn++);
                // The same unchecked cast applies here, and it mirrors the (int) cast used when
                // the value is written.
                dho.VendorRecordNumber = (uint)EntityDLO.GetInt32(record, currentColumn++);

                // We've just filled the bean with the latest data in the database, so the
                //  changeSetState of this bean should reflect that fact.
                dho.IsUnchanged = true;
            }
            else
                throw new ApplicationException(string.Format("Group {0} is not supported by {1}.", groupNumber.ToString(), GetType().Name));
        }
        #endregion

        #region Prebuilt Methods

        /// <summary>
        /// This method builds a String containing a comma delimited list of fields,
        /// preceded by a single "quote" and a single space,
        /// used to build a query with only the columns required for a specific sub data type.
        /// </summary>
        /// <param name="groupNumber">The sub data type</param>
        /// <returns>String or empty string</returns>
        /// <DatatypeTuple>
        ///  <number>0</number>
        ///  <filter></filter>
        /// </DatatypeTuple>
        protected override string SelectFieldsForGroup(int groupNumber)
        {
            // Base columns come first. A separating comma is added only when the base returned any
            // columns, so an empty base list doesn't leave a leading comma.
            string selectFieldsInGroup = base.SelectFieldsForGroup(groupNumber);

            if ((selectFieldsInGroup != null) && (selectFieldsInGroup.Length > 0))
                selectFieldsInGroup += ", ";

            // This order is the read order in FillDHOFromReader. Changing one without the other
            // shifts every value into the wrong property.
            if (groupNumber == 0)
                selectFieldsInGroup += "\"CustomerRecordNumber\", \"SalesTaxType\", \"TaxAuthorityCode\", \"VendorRecordNumber\"";
            else
                throw new ApplicationException(string.Format("Group {0} is not supported by {1}.", groupNumber.ToString(), GetType().Name));

            return selectFieldsInGroup;
        }

        /// <summary>
        /// This method is used to insert a new record into the "cashReceiptDetail" database table.
        /// </summary>
        /// <param name="baseDHO">The DHO object containing the information to insert.</param>
        /// <param name="command">The database command object to use to connect to the database and do the insert.</param>
        /// <param name="dbOperation">Information on the current operation.</param>
        /// <param name="isReusingCmd">The command already has parameters.</param>
        /// <DatatypeTuple>
        ///  <number>0</number>
        ///  <filter></filter>
        /// </DatatypeTuple>
        protected override void AddInsertCommandParametersForDHO(
            EntityDHO baseDHO,
            IDbCommand command,
            DbOperationContext dbOperation,
            bool isReusingCmd)
        {
            // Let the base classes given this method a chance to do their work.
            base.AddInsertCommandParametersForDHO(baseDHO, command, dbOperation, isReusingCmd);

            IDbDataParameter parameter;

            // Get a shortened version of the object being inserted.
            CashReceiptDetailDHO dho = (CashReceiptDetailDHO)baseDHO;

            // Add the parameter values.
            parameter = EntityDLO.AddParameter(command, isReusingCmd, ":CustomerRecordNumber", DbType.Int32, (int)dho.CustomerRecordNumber);
            parameter = EntityDLO.AddParameter(command, isReusingCmd, ":VendorRecordNumber", DbType.Int32, (int)dho.VendorRecordNumber);
            parameter = EntityDLO.AddParameter(command, isReusingCmd, ":TaxAuthorityCode", DbType.String, dho.TaxAuthorityCode);
            // SalesTaxType is a uint but is sent as a ushort without checking, so values above
            // 65535 wrap. For example, 65536 is stored as 0.
            parameter = EntityDLO.AddParameter(command, isReusingCmd, ":SalesTaxType", DbType.UInt16, (ushort)dho.SalesTaxType);
        }

        /// <summary>
        /// This procedure is used to update an record in the "cashReceiptDetail" database table.
        /// </summary>
        /// <param name="groupNumber">The subset number of properties to be updated.</param>
        /// <param name="baseDHO">The DHO object containing the data to be updated.</param>
        /// <param name="command">The command object to be used to talk to the database,
        /// which will have information about the connection.</param>
        /// <param name="dbOperation">Information on the current operation.</param>
        /// <param name="isReusingCmd">The command already has parameters.</param>
        /// <DatatypeTuple>
        ///  <number>0</number>
        ///  <filter></filter>
        /// </DatatypeTuple>
        protected override void AddUpdateCommandParametersForDHO(int groupNumber, EntityDHO baseDHO, IDbCommand command, 
                                                                 DbOperationContext dbOperation,
                                                                 bool isReusingCmd)
        {
            // Let the base classes given this method a chance to do their work.
            base.AddUpdateCommandParametersForDHO(groupNumber, baseDHO, command, dbOperation, isReusingCmd);

            IDbDataParameter parameter;

            // Get a shortened version of the object being updated.
            CashReceiptDetailDHO bean = (CashReceiptDetailDHO)baseDHO;

            // Only group 0 exists at this level. Any other group number throws before a parameter
            // is added.
            if (groupNumber == 0)
            {
                // The update text uses positional "?" placeholders, so these four must be added in
                // the same order as GetUpdateColumnsForGroup lists them: customer, vendor, tax
                // authority, then sales tax type.
                parameter = EntityDLO.AddParameter(command, isReusingCmd, ":CustomerRecordNumber", DbType.Int32, (int)bean.CustomerRecordNumber);
                parameter = EntityDLO.AddParameter(command, isReusingCmd, ":VendorRecordNumber", DbType.Int32, (int)bean.VendorRecordNumber);
                parameter = EntityDLO.AddParameter(command, isReusingCmd, ":TaxAuthorityCode", DbType.String, bean.TaxAuthorityCode);
                parameter = EntityDLO.AddParameter(command, isReusingCmd, ":SalesTaxType", DbType.UInt16, (ushort)bean.SalesTaxType);
            }
            else
                throw new ApplicationException(string.Format("Group {0} is not supported by {1}.", groupNumber.ToString(), GetType().Name));
        }


        /// <summary>
        /// This method returns the columns to update in the "cashReceiptDetail" database table.
        /// </summary>
        /// <param name="groupNumber">The subset number of properties to be updated.</param>
        /// <returns></returns>
        /// <DatatypeTuple>
        ///  <number>0</number>
        ///  <filter></filter>
        /// </DatatypeTuple>
        protected override string GetUpdateColumnsForGroup(int groupNumber)
        {
            // The base class's SET items come first, matching the order in which the base adds its
            // update parameters ahead of these.
            string updateColumns = base.GetUpdateColumnsForGroup(groupNumber);

            if ((updateColumns != null) && (updateColumns.Length > 0))
                updateColumns += ", ";

            // Parameters bind by position, so this order must match the parameter order in
            // AddUpdateCommandParametersForDHO.
            if (groupNumber == 0)
                updateColumns += "\"CustomerRecordNumber\" = ?, \"VendorRecordNumber\" = ?, \"TaxAuthorityCode\" = ?, \"SalesTaxType\" = ?";
            else
                throw new ApplicationException(string.Format("Group {0} is not supported by {1}.", groupNumber.ToString(), GetType().Name));

            return updateColumns;
        }

        /// <summary>
        /// This method handles foreign key relationship resolution between the specified parent and child EntityDHO's.
        /// </summary>
        /// <param name="parent">The parent to a collection of child EntityDHO.</param>
        /// <param name="child">The child to a collection of child EntityDHO.</param>
        public override void ResolveParentRelationships(EntityDHO parent, EntityDHO child)
        {
            // The cast throws if the child is not a cash receipt line, whatever the parent type
            // is.
            CashReceiptDetailDHO childDho = (CashReceiptDetailDHO)child;

            if (parent is CashReceiptDHO)
            {
                CashReceiptDHO parentDho = parent as CashReceiptDHO;

                // Copying PostOrder links the line to its receipt. This is the same column that
                // DeleteForCashReceiptParents matches on.
                childDho.PostOrder = parentDho.PostOrder;
            }
            else
                base.ResolveParentRelationships(parent, child);
        }


        /// <summary>
        /// This method is used to delete rows for the specified parent row.
        /// This takes precedence over DeleteFromMainTable() because this is used when the table has foreign keys within another table that needs
        /// to be removed first.
        /// </summary>
        /// <param name="parentDLOType">The parent's DLO type</param>
        /// <param name="parentKeys">The parent list of keys.</param>
        /// <param name="dbOperation">Information on the database operation such as a connection to the database and a transaction being used.</param>
        /// <returns>Number of rows deleted</returns>
        /// <DatatypeTuple>
        ///  <number>3</number>
        ///  <filter></filter>
        /// </DatatypeTuple>
        /// 
        public override int DeleteForParents(System.Type parentDLOType, List<KeyInfoBase> parentKeys, DbOperationContext dbOperation)
        {
            // With no parent keys, nothing is queried and 0 is returned.
            int totalRowsDeleted = 0;

            // Are there any parents given?
            if (parentKeys.Count > 0)
            {
                // What type of parent is it?
                if ((parentDLOType == typeof(CashReceiptDLO)) || (parentDLOType.IsSubclassOf(typeof(CashReceiptDLO))))
                {
                    // The count returned includes rows removed from child tables, not only the
                    // detail rows.
                    totalRowsDeleted = DeleteForCashReceiptParents(parentKeys, dbOperation);
                }
                else
                    throw new InvalidOperationException("Trying to delete cashReceiptDetails for unknown parent type.");
            }

            return totalRowsDeleted;
        }

        /// <summary>
        /// This method deletes the related records in the "cashReceiptDetail" table when given
        /// a set of primary keys in the "cashReceipt" table.
        /// </summary>
        /// <param name="parentKeys">The primary keys of the given parent table.</param>
        /// <param name="dbOperation">Information on the database operation such as a connection to the database and a transaction being used.</param>
        /// <returns>Number of rows deleted</returns>
        /// <DatatypeTuple>
        ///  <number>3</number>
        ///  <filter></filter>
        /// </DatatypeTuple>
        protected int DeleteForCashReceiptParents(List<KeyInfoBase> parentKeys, DbOperationContext dbOperation)
        {
            // Child keys are gathered first so anything hanging off these lines is removed before
            // the lines themselves.
            Log.Debug(LogFile.LogCategory.DataAccess, "Deleting cashReceiptDetails for CashReceipt parents");

            // Get the child rows so they can be deleted
            // NOTE:  This code used to just select the parents and delete the children.  There were issues caused by the
            //        Derives From Entity relationship in "cashReceipt" that caused a foreign key constraint error to occur.
            //        The children of the child table were supposed to be deleted, but they weren't for some reason.  Switching
            //        to this approach where we select the child so we can call delete for children seemed to resolve the issue.
            List<KeyInfoBase> childKeys = new List<KeyInfoBase>();
            // This accumulates the child-table deletions and this table's own deletions.
            int totalNumRowsDeleted = 0;
            // One command holds the shared WHERE parameters for both the SELECT and the DELETE. It
            // is disposed when the block ends.
            using (IDbCommand command = dbOperation.CreateCommand())
            {
                command.CommandType = CommandType.Text;

                // This clause is built once and reused verbatim by the SELECT and the DELETE.
                StringBuilder whereClause = new StringBuilder();

                // Sync up with cashReceipt.
                {
                    // NOTE: You can only have up to 16383 parameters in a query (because ado.net stores
                    //       them in a hashtable and the maximum primitive prime before .net Framework 4.0
                    //       is 16383). Given this limit, if you have a list that requires more parameters
                    //       than this, you would need to break the query up into smaller ones.

                    for (int index = 0; index < parentKeys.Count; index++)
                    {
                        // Parent keys must be KeyInfo<int>, which holds a receipt's PostOrder. Any
                        // other key type makes the cast throw.
                        KeyInfo<int> key = (KeyInfo<int>)parentKeys[index];

                        // With three keys the clause reads " PostOrder=? OR ( PostOrder=?) OR (
                        // PostOrder=?)", with the identifier formatted by DbManager.
                        if (index != 0)
                            whereClause.Append(" OR (");

                        // The names run :wh0, :wh1 and so on, so every name is unique. The
                        // placeholders in the text are positional "?", so the order of adding is
                        // what binds them.
                        string uniqueWhereClauseParameterName = string.Format(":wh{0}", index.ToString());
                        whereClause.AppendFormat(" {0}=?", DbManager.Instance.FormatIdentifier("PostOrder"));
                        // The int key is cast to uint without checking, so a negative key wraps to
                        // a large value.
                        EntityDLO.AddParameter(command, false, uniqueWhereClauseParameterName, DbType.UInt32, (uint)key.Key);

                        if (index != 0)
                            whereClause.Append(")");
                    }
                }

                //####################  -- Selects the child rows to be deleted -- ####################

                command.CommandText = string.Format("SELECT {0} FROM {1} WHERE {2}",
                                                        PrimaryKeyColumnNames, DbManager.Instance.FormatTableName(TableName), whereClause);

                // All child keys are read and the reader is closed before DeleteChildrenOf runs on
                // the same operation.
                using (IDataReader reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        KeyInfoBase key = GetKeyFromReader(reader);
                        childKeys.Add(key);
                    }
                }

                //####################  -- Deletes the child rows -- ####################

                totalNumRowsDeleted = DeleteChildrenOf(childKeys, dbOperation);

                //####################  -- Deletes the rows in the CashReceiptDetail table -- ####################

                // Prepare the command object and make sure it's ready to be executed.
                command.CommandText = string.Format("DELETE FROM {0} WHERE {1}",
                                                        DbManager.Instance.FormatTableName(TableName), whereClause);
                // The DELETE reuses the parameters already added for the SELECT, so its WHERE text
                // and parameter list stay aligned without rebuilding.
                Log.DebugFormat(LogFile.LogCategory.Sql, "Deleting cashReceiptDetails: {0}", Helpers.DumpCommandAndParameters(command));

                // Execute the command and get back the number of rows that were deleted.
                int numRowsDeleted = command.ExecuteNonQuery();

                // Are we recording the changesets ...
                if ((numRowsDeleted > 0) && (DbInstances.ChangesetRecorder != null))
                {
                    // A changeset is captured only when rows were actually removed and a recorder
                    // is configured.
                    DbInstances.ChangesetRecorder.CaptureChangeset(command, TableName, dbOperation);
                }

                // The total combines rows from child tables with this table's rows.
                totalNumRowsDeleted += numRowsDeleted;
            }

            // The logged count is the same combined total that is returned.
            Log.DebugFormat(LogFile.LogCategory.DataAccess, "Deleted {0} cashReceiptDetails.", totalNumRowsDeleted.ToString());
            return totalNumRowsDeleted;
        }
        #endregion

        #region Interface
        /// <summary>
        /// This method is used to get a static instance of this object to use.
        /// </summary>
        /// <returns>The static instance of the CashReceiptDetailDLO to use.</returns>
        public static CashReceiptDetailDLO Instance
        {
            get
            {
                // This uses double-checked locking. The volatile field keeps other threads from
                // seeing a partly built instance, and the second check inside the lock stops two
                // threads from each creating one.
                if (s_DLO == null)
                {
                    lock (s_syncRoot)
                    {
                        if (s_DLO == null)
                            s_DLO = new CashReceiptDetailDLO();
                    }
                }

                return s_DLO;
            }
        }    
        #endregion
    }
}
