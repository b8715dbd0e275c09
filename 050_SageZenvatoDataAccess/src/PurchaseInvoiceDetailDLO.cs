using PropertyEnums = Sage.Zenvato.DataTypes.PropertyEnums;
using System;
using System.Data;
using System.Text;
using System.Collections.Generic;
using Sage.DALRONO.RALNONO.Framework.Common;
using Sage.DALRONO.RALNONO.Framework.Common.Collections;
using Sage.DALRONO.RALNONO.Framework.DataAccess;
using Sage.DALRONO.RALNONO.Framework.DataTypes;
using Sage.Zenvato.DataTypes;

namespace Sage.Zenvato.DataAccess
{
    /// <summary>
    /// Class <c>PurchaseInvoiceDetailDLO</c> is the Data Layer Object (DLO) that takes care of
    /// persisting and resurrecting PurchaseInvoiceDetailDHOs. It is expected that there is only one of
    /// these per database, thus it has also been made into a singleton class.
    /// </summary>
    /// <seealso cref="Sage.Zenvato.DataAccess.PurchaseInvoiceDetailDHO"/>
    public class PurchaseInvoiceDetailDLO : AccountingInvoiceDetailDLO
    {
        #region Singleton creator

        /// <summary>
        /// Gets an instance of this PurchaseInvoiceDetailDLO.
        /// </summary>
        public static PurchaseInvoiceDetailDLO Instance
        {
            get
            {
                if (s_DLO == null)
                {
                    // The second null check inside the lock stops two threads that both saw null
                    // from each building an instance; the volatile field makes the finished
                    // instance visible to other threads.
                    lock (s_syncRoot)
                    {
                        if (s_DLO == null)
                        {
                            s_DLO = new PurchaseInvoiceDetailDLO();
                        }
                    }
                }

                return s_DLO;
            }
        }

        #endregion

        #region Properties

        /// <summary>
        /// Returns the default WHERE clause for the table the DLO persists to/from.
        /// </summary>
        protected override string WhereFilter
        {
            get
            {
                // The journal number is written into the SQL text as an integer literal, not as a
                // parameter, so every query this DLO runs only sees purchase-invoice rows.
                return string.Format("\"{0}\" = {1}",
                  ColumnNameFromEnum(PropertyEnums.PurchaseInvoiceDetailProperty.Journal), (int)JournalType.Purchase);
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// A factory function to create a DHO that this DLO is associated with.
        /// </summary>
        /// <returns>An instance of a PurchaseInvoiceDetailDHO.</returns>
        public override EntityDHO CreateDHO()
        {
            return new PurchaseInvoiceDetailDHO();
        }

        /// <summary>
        /// Returns the column name for the given enum member.
        /// </summary>
        /// <param name="value">Enum to convert to the column name.</param>
        /// <returns>The name that corresponds to the column for the given property enum.</returns>
        public override string ColumnNameFromEnum(Enum value)
        {
            string columnName = null;

            // Any member not listed here leaves the result null, and so does an enum of another
            // type whose number falls outside these cases.
            switch ((PropertyEnums.PurchaseInvoiceDetailProperty)value)
            {
                case PropertyEnums.PurchaseInvoiceDetailProperty.Amount:
                    columnName = "Amount";
                    break;

                case PropertyEnums.PurchaseInvoiceDetailProperty.DateCleared:
                    columnName = "DateCleared";
                    break;

                case PropertyEnums.PurchaseInvoiceDetailProperty.DistNumber:
                    columnName = "DistNumber";
                    break;

                case PropertyEnums.PurchaseInvoiceDetailProperty.GLAcntNumber:
                    columnName = "GLAcntNumber";
                    break;

                case PropertyEnums.PurchaseInvoiceDetailProperty.GUID:
                    // Several properties map to columns with other names: GUID to rGUID, Revision
                    // to LastUpdateCounter.
                    columnName = "rGUID";
                    break;

                case PropertyEnums.PurchaseInvoiceDetailProperty.IncludeInGL:
                    columnName = "IncludeInGL";
                    break;

                case PropertyEnums.PurchaseInvoiceDetailProperty.Journal:
                    columnName = "Journal";
                    break;

                case PropertyEnums.PurchaseInvoiceDetailProperty.PostOrder:
                    columnName = "PostOrder";
                    break;

                case PropertyEnums.PurchaseInvoiceDetailProperty.Revision:
                    columnName = "LastUpdateCounter";
                    break;

                case PropertyEnums.PurchaseInvoiceDetailProperty.RowDate:
                    columnName = "RowDate";
                    break;

                case PropertyEnums.PurchaseInvoiceDetailProperty.RowDescription:
                    columnName = "RowDescription";
                    break;

                case PropertyEnums.PurchaseInvoiceDetailProperty.RowNumber:
                    columnName = "RowNumber";
                    break;

                case PropertyEnums.PurchaseInvoiceDetailProperty.RowType:
                    columnName = "RowType";
                    break;

                case PropertyEnums.PurchaseInvoiceDetailProperty.CostRecordNumber:
                    columnName = "CostRecordNumber";
                    break;

                case PropertyEnums.PurchaseInvoiceDetailProperty.JobRecordNumber:
                    columnName = "JobRecordNumber";
                    break;

                case PropertyEnums.PurchaseInvoiceDetailProperty.PhaseRecordNumber:
                    columnName = "PhaseRecordNumber";
                    break;

                case PropertyEnums.PurchaseInvoiceDetailProperty.JournalRowEx:
                    columnName = "JournalRowEx";
                    break;

                case PropertyEnums.PurchaseInvoiceDetailProperty.LinkJournalRowEx:
                    columnName = "LinkJournalRowEx";
                    break;

                case PropertyEnums.PurchaseInvoiceDetailProperty.HasSerialNumbers:
                    columnName = "HasSerialNumbers";
                    break;

                case PropertyEnums.PurchaseInvoiceDetailProperty.IncludeInInvLedger:
                    columnName = "IncludeInInvLedger";
                    break;

                case PropertyEnums.PurchaseInvoiceDetailProperty.InvNumForThisTrx:
                    columnName = "InvNumForThisTrx";
                    break;

                case PropertyEnums.PurchaseInvoiceDetailProperty.ItemRecordNumber:
                    columnName = "ItemRecordNumber";
                    break;

                case PropertyEnums.PurchaseInvoiceDetailProperty.LinkToAnotherTrx:
                    columnName = "LinkToAnotherTrx";
                    break;

                case PropertyEnums.PurchaseInvoiceDetailProperty.LinkToOtherTrxIndex:
                    columnName = "LinkToOtherTrxIndex";
                    break;

                case PropertyEnums.PurchaseInvoiceDetailProperty.POCreated:
                    columnName = "POCreated";
                    break;

                case PropertyEnums.PurchaseInvoiceDetailProperty.Quantity:
                    columnName = "Quantity";
                    break;

                case PropertyEnums.PurchaseInvoiceDetailProperty.StockingQuantity:
                    columnName = "StockingQuantity";
                    break;

                case PropertyEnums.PurchaseInvoiceDetailProperty.StockingUnitCost:
                    columnName = "StockingUnitCost";
                    break;

                case PropertyEnums.PurchaseInvoiceDetailProperty.UnitCost:
                    columnName = "UnitCost";
                    break;

                case PropertyEnums.PurchaseInvoiceDetailProperty.UMGUID:
                    columnName = "UMGUID";
                    break;

                case PropertyEnums.PurchaseInvoiceDetailProperty.RetainagePercent:
                    columnName = "RetainagePercent";
                    break;

                case PropertyEnums.PurchaseInvoiceDetailProperty.VendorRecordNumber:
                    columnName = "VendorRecordNumber";
                    break;

            }

            return columnName;
        }

        /// <summary>
        /// Returns the column name for the given property.
        /// </summary>
        /// <param name="propertyName">Property name to get the column name</param>
        /// <returns>The name of the column that corresponds to the property.</returns>
        public override string ColumnNameFromProperty(string propertyName)
        {
            string columnName = null;

            // Matching is case-sensitive, and some keys differ from the enum names: "IncludeinGL"
            // has a lowercase i, and "LinkToAnotherTrxIndex", "StockingUnitPrice", "UnitPrice" and
            // "UnitMeasureGuID" differ from the column names they map to. An unmatched name
            // returns null.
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

                case "RetainagePercent":
                    columnName = "RetainagePercent";
                    break;

                case "VendorRecordNumber":
                    columnName = "VendorRecordNumber";
                    break;

            }

            return columnName;
        }

        /// <summary>
        /// Adds a value parameter with the given name and sortorder from the given dho.
        /// </summary>
        /// <param name="command">Command to add the parameter to.</param>
        /// <param name="parameterName">Name of the parameter to add.</param>
        /// <param name="sortOrder">Property to get the value from. The definition of the property determines the parameter type and length.</param>
        /// <param name="dho">DataHolderObject instance with the value to use.</param>
        /// <returns>A fully populate IDbDataParameter ready to be used with the command given.</returns>
        protected override IDbDataParameter AppendValueParameter(IDbCommand command, string parameterName, PropertySortOrder sortOrder, EntityDHO dho)
        {
            PurchaseInvoiceDetailDHO localDHO = (PurchaseInvoiceDetailDHO)dho;
            IDbDataParameter param = command.CreateParameter();

            // The enum cases below decide the parameter type and size. A property with no case
            // here, such as IncludeInGL, IncludeInInvLedger or VendorRecordNumber, ends in the
            // default throw.
            switch ((PropertyEnums.PurchaseInvoiceDetailProperty)sortOrder.Property)
            {
                case PropertyEnums.PurchaseInvoiceDetailProperty.Amount:
                    param.Value = localDHO.Amount;
                    param.DbType = DbType.Decimal;
                    // Every decimal column uses precision 39 and scale 19, matching the insert and
                    // update parameters further down.
                    param.Precision = 39;
                    param.Scale = 19;
                    break;

                case PropertyEnums.PurchaseInvoiceDetailProperty.DateCleared:
                    param.Value = localDHO.DateCleared;
                    param.DbType = DbType.Date;
                    break;

                case PropertyEnums.PurchaseInvoiceDetailProperty.DistNumber:
                    param.Value = localDHO.DistNumber;
                    param.DbType = DbType.Int16;
                    break;

                case PropertyEnums.PurchaseInvoiceDetailProperty.GLAcntNumber:
                    param.Value = localDHO.GLAcntNumber;
                    param.DbType = DbType.Int32;
                    break;

                case PropertyEnums.PurchaseInvoiceDetailProperty.GUID:
                    param.Value = localDHO.GUID.ToByteArray();
                    // GUID values are bound with DbType.Binary and Size 16, the byte length of a
                    // Guid; UMGUID below is bound the same way.
                    param.DbType = DbType.Binary;
                    param.Size = 16;
                    break;

                case PropertyEnums.PurchaseInvoiceDetailProperty.Journal:
                    param.Value = localDHO.Journal;
                    param.DbType = DbType.Int32;
                    break;

                case PropertyEnums.PurchaseInvoiceDetailProperty.PostOrder:
                    param.Value = localDHO.PostOrder;
                    param.DbType = DbType.UInt32;
                    break;

                case PropertyEnums.PurchaseInvoiceDetailProperty.Revision:
                    param.Value = localDHO.Revision;
                    param.DbType = DbType.UInt32;
                    break;

                case PropertyEnums.PurchaseInvoiceDetailProperty.RowDate:
                    param.Value = localDHO.RowDate;
                    param.DbType = DbType.Date;
                    break;

                case PropertyEnums.PurchaseInvoiceDetailProperty.RowDescription:
                    param.Value = localDHO.RowDescription;
                    param.DbType = DbType.String;
                    param.Size = 160;
                    break;

                case PropertyEnums.PurchaseInvoiceDetailProperty.RowNumber:
                    param.Value = localDHO.RowNumber;
                    param.DbType = DbType.Int16;
                    break;

                case PropertyEnums.PurchaseInvoiceDetailProperty.RowType:
                    param.Value = localDHO.RowType;
                    param.DbType = DbType.Int32;
                    break;

                case PropertyEnums.PurchaseInvoiceDetailProperty.CostRecordNumber:
                    param.Value = localDHO.CostRecordNumber;
                    param.DbType = DbType.Int32;
                    break;

                case PropertyEnums.PurchaseInvoiceDetailProperty.JobRecordNumber:
                    param.Value = localDHO.JobRecordNumber;
                    param.DbType = DbType.Int32;
                    break;

                case PropertyEnums.PurchaseInvoiceDetailProperty.PhaseRecordNumber:
                    param.Value = localDHO.PhaseRecordNumber;
                    param.DbType = DbType.Int32;
                    break;

                case PropertyEnums.PurchaseInvoiceDetailProperty.JournalRowEx:
                    param.Value = localDHO.JournalRowEx;
                    param.DbType = DbType.Int32;
                    break;

                case PropertyEnums.PurchaseInvoiceDetailProperty.LinkJournalRowEx:
                    param.Value = localDHO.LinkJournalRowEx;
                    param.DbType = DbType.Int32;
                    break;

                case PropertyEnums.PurchaseInvoiceDetailProperty.HasSerialNumbers:
                    param.Value = localDHO.HasSerialNumbers;
                    param.DbType = DbType.Byte;
                    break;

                case PropertyEnums.PurchaseInvoiceDetailProperty.InvNumForThisTrx:
                    param.Value = localDHO.InvNumForThisTrx;
                    param.DbType = DbType.String;
                    param.Size = 20;
                    break;

                case PropertyEnums.PurchaseInvoiceDetailProperty.ItemRecordNumber:
                    param.Value = localDHO.ItemRecordNumber;
                    param.DbType = DbType.Int32;
                    break;

                case PropertyEnums.PurchaseInvoiceDetailProperty.LinkToAnotherTrx:
                    param.Value = localDHO.LinkToAnotherTrx;
                    param.DbType = DbType.UInt32;
                    break;

                case PropertyEnums.PurchaseInvoiceDetailProperty.LinkToOtherTrxIndex:
                    param.Value = localDHO.LinkToAnotherTrxIndex;
                    param.DbType = DbType.Int16;
                    break;

                case PropertyEnums.PurchaseInvoiceDetailProperty.POCreated:
                    param.Value = localDHO.POCreated;
                    param.DbType = DbType.Byte;
                    break;

                case PropertyEnums.PurchaseInvoiceDetailProperty.Quantity:
                    param.Value = localDHO.Quantity;
                    param.DbType = DbType.Decimal;
                    param.Precision = 39;
                    param.Scale = 19;
                    break;

                case PropertyEnums.PurchaseInvoiceDetailProperty.StockingQuantity:
                    param.Value = localDHO.StockingQuantity;
                    param.DbType = DbType.Decimal;
                    param.Precision = 39;
                    param.Scale = 19;
                    break;

                case PropertyEnums.PurchaseInvoiceDetailProperty.StockingUnitCost:
                    param.Value = localDHO.StockingUnitPrice;
                    param.DbType = DbType.Decimal;
                    param.Precision = 39;
                    param.Scale = 19;
                    break;

                case PropertyEnums.PurchaseInvoiceDetailProperty.UnitCost:
                    param.Value = localDHO.UnitPrice;
                    param.DbType = DbType.Decimal;
                    param.Precision = 39;
                    param.Scale = 19;
                    break;

                case PropertyEnums.PurchaseInvoiceDetailProperty.UMGUID:
                    param.Value = localDHO.UnitMeasureGuID.ToByteArray();
                    param.DbType = DbType.Binary;
                    param.Size = 16;
                    break;

                case PropertyEnums.PurchaseInvoiceDetailProperty.RetainagePercent:
                    param.Value = localDHO.RetainagePercent;
                    param.DbType = DbType.Decimal;
                    param.Precision = 39;
                    param.Scale = 19;
                    break;

                default:
                    throw new InvalidCastException("Unknown property given.");
            }

            // The name is set after the switch, so a property that throws never adds a half-built
            // parameter to the command.
            param.ParameterName = parameterName;
            command.Parameters.Add(param);

            return param;
        }

        /// <summary>
        /// Fills in a dho with the data returned from the database in the record given.
        /// This base method should be called before leaf classes fill in the DHO
        /// </summary>
        /// <param name="groupNumber">Group number for which the Dho should be filled in.</param>
        /// <param name="record">Record from the database to fill the dho with.</param>
        /// <param name="baseDHO">Dho to fill in, can be cast to the instantiated subclass.</param>
        /// <param name="currentColumn">Column to start fetching parameters from, to be used and incremented.</param>
        protected override void FillDHOFromReader(int groupNumber, IDataRecord record, EntityDHO baseDHO, ref int currentColumn)
        {
            // The base class fills its columns first and moves currentColumn past them, so the two
            // reads below pick up where the base left off.
            base.FillDHOFromReader(groupNumber, record, baseDHO, ref currentColumn);
            PurchaseInvoiceDetailDHO localDHO = (PurchaseInvoiceDetailDHO)baseDHO;

            if (groupNumber == 0)
            {
                // The read order must match the field order written in SelectFieldsForGroup:
                // RetainagePercent first, then VendorRecordNumber.
                localDHO.RetainagePercent = EntityDLO.GetDecimal(record, currentColumn++);
                // The value is read as Int32 and cast to uint, so a negative stored value comes
                // back as a large unsigned number.
                localDHO.VendorRecordNumber = (uint)EntityDLO.GetInt32(record, currentColumn++);

                // The DHO is marked unchanged once loading ends, so the setters above do not count
                // as edits.
                localDHO.IsUnchanged = true;
            }
            else
            {
                throw new ApplicationException(string.Format("Group {0} is not supported by {1}.", groupNumber.ToString(), GetType().Name));
            }
        }

        /// <summary>
        /// Returns all fields to SELECT given a particular group (or zero for all fields).
        /// </summary>
        /// <param name="groupNumber">Group to retrieve the fields to select for, or zero (0) to select all fields in this DLO</param>
        /// <returns>A string that can be used as the select value where the values are comma-delimited and ready for insertion
        /// into a SELECT SQL clause. Does not contain FROM table.</returns>
        protected override string SelectFieldsForGroup(int groupNumber)
        {
            // This DLO is the most derived, so it always must call the base group's first
            string fields = base.SelectFieldsForGroup(groupNumber);

            // The separator is added only when the base returned fields; a null base result makes
            // the += below start from an empty string.
            if (fields != null && fields.Length != 0)
            {
                fields += ", ";
            }

            if (groupNumber == 0)
            {
                fields += "\"RetainagePercent\", \"VendorRecordNumber\"";
            }
            else
            {
                throw new ApplicationException(string.Format("Group {0} is not supported by {1}.", groupNumber.ToString(), GetType().Name));
            }

            return fields;
        }

        /// <summary>
        /// Adds the proper parameters to the database operation for an insert based on the group number
        /// and the properties that are set in the dho.
        /// </summary>
        /// <param name="baseDHO">DHO with data to persist to the database.</param>
        /// <param name="command">Command to add the parameters to.</param>
        /// <param name="dbOperation">Database operation for this context.</param>
        /// <param name="isReusingCmd">True if the command is being reused instead of created, false otherwise.</param>
        protected override void AddInsertCommandParametersForDHO(EntityDHO baseDHO, IDbCommand command, DbOperationContext dbOperation, bool isReusingCmd)
        {
            base.AddInsertCommandParametersForDHO(baseDHO, command, dbOperation, isReusingCmd);

            IDbDataParameter param;
            PurchaseInvoiceDetailDHO localDHO = (PurchaseInvoiceDetailDHO)baseDHO;
            // Insert and update both add VendorRecordNumber before RetainagePercent, matching the
            // column order in GetUpdateColumnsForGroup, because the ? placeholders bind by
            // position.
            param = AddParameter(command, isReusingCmd, ":VendorRecordNumber", DbType.Int32, (int)localDHO.VendorRecordNumber);
            param = AddParameter(command, isReusingCmd, ":RetainagePercent", DbType.Decimal, localDHO.RetainagePercent);
            param.Precision = 39;
            param.Scale = 19;
        }

        /// <summary>
        /// Adds the proper parameters (in the right order) to the database operation for an update based
        /// on the group number and the properties that are set in the dho.
        /// </summary>
        /// <param name="groupNumber">Group number for the parameters to update.</param>
        /// <param name="baseDHO">DHO with data to persist to the database.</param>
        /// <param name="command">Command to add the parameters to.</param>
        /// <param name="dbOperation">Database operation for this context.</param>
        /// <param name="isReusingCmd">True if the command is being reused instead of created, false otherwise.</param>
        protected override void AddUpdateCommandParametersForDHO(int groupNumber, EntityDHO baseDHO, IDbCommand command, DbOperationContext dbOperation, bool isReusingCmd)
        {
            // The base parameters come first because the base update columns come first in the SET
            // list.
            base.AddUpdateCommandParametersForDHO(groupNumber, baseDHO, command, dbOperation, isReusingCmd);

            IDbDataParameter param;
            PurchaseInvoiceDetailDHO localDHO = (PurchaseInvoiceDetailDHO)baseDHO;
            if (groupNumber == 0)
            {
                param = AddParameter(command, isReusingCmd, ":VendorRecordNumber", DbType.Int32, (int)localDHO.VendorRecordNumber);
                param = AddParameter(command, isReusingCmd, ":RetainagePercent", DbType.Decimal, localDHO.RetainagePercent);
                param.Precision = 39;
                param.Scale = 19;
            }
            else
            {
                throw new ApplicationException(string.Format("Group {0} is not supported by {1}.", groupNumber.ToString(), GetType().Name));
            }
        }

        /// <summary>
        /// Returns the columns to update in an SQL statement for a particular group in this table.
        /// </summary>
        /// <param name="groupNumber">Group to get columns to update for.</param>
        /// <returns>A string that can be used as the value in an SQL UPDATE statement for a particular group in this table.</returns>
        protected override string GetUpdateColumnsForGroup(int groupNumber)
        {
            // This DLO is the most derived, so it always must call the base group's first
            string columns = base.GetUpdateColumnsForGroup(groupNumber);

            if (columns != null && columns.Length != 0)
            {
                columns += ", ";
            }

            if (groupNumber == 0)
            {
                // The order here must match the parameter order in
                // AddUpdateCommandParametersForDHO, since the ? placeholders are positional.
                columns += "\"VendorRecordNumber\" = ?, \"RetainagePercent\" = ?";
            }
            else
            {
                throw new ApplicationException(string.Format("Group {0} is not supported by {1}.", groupNumber.ToString(), GetType().Name));
            }

            return columns;
        }

        /// <summary>
        /// Sets any required data to resolve parent relationships from the parent to its child.
        /// </summary>
        /// <param name="parent">The parent holding onto the child.</param>
        /// <param name="child">The child to fixup with parent relationship data.</param>
        public override void ResolveParentRelationships(EntityDHO parent, EntityDHO child)
        {
            PurchaseInvoiceDetailDHO localChild = (PurchaseInvoiceDetailDHO)child;

            if (parent is PurchaseInvoiceDHO)
            {
                PurchaseInvoiceDHO localParent = parent as PurchaseInvoiceDHO;
                // The child is linked to its invoice by copying the parent's PostOrder, the column
                // DeleteForPurchaseInvoiceParents later searches on.
                localChild.PostOrder = localParent.PostOrder;
            }
            else
            {
                base.ResolveParentRelationships(parent, child);
            }
        }

        /// <summary>
        /// Deletes all items in the table that are children to the given parent keys.
        /// </summary>
        /// <param name="parentDLOType">Parent DLO type that owns these child persisted objects.</param>
        /// <param name="parentKeys">The list of parent keys to used to search for children.</param>
        /// <param name="dbOperation">Database operation for this context.</param>
        /// <returns>The total number of items deleted from the table.</returns>
        public override int DeleteForParents(Type parentDLOType, List<KeyInfoBase> parentKeys, DbOperationContext dbOperation)
        {
            // If no keys, don't delete.
            int deletedCount = 0;
            // An empty key list deletes nothing and returns 0 without opening a command.
            if (parentKeys.Count > 0)
            {
                // If parent passed in is PurchaseInvoice
                if (parentDLOType == typeof(PurchaseInvoiceDLO) ||
                  parentDLOType.IsSubclassOf(typeof(PurchaseInvoiceDLO)))
                {
                    deletedCount = DeleteForPurchaseInvoiceParents(parentKeys, dbOperation);
                }
                else
                {
                    // This should mean the database has changed without updating the layers.
                    throw new InvalidOperationException("Trying to delete purchaseInvoiceDetails for unknown parent type.");
                }
            }

            return deletedCount;
        }

        /// <summary>
        /// Deletes all items in the table that are children to the given PurchaseInvoice parent keys.
        /// </summary>
        /// <param name="parentKeys">The list of parent keys to used to search for children.</param>
        /// <param name="dbOperation">Database operation for this context.</param>
        /// <returns>The total number of items deleted from the table.</returns>
        /// <remarks>This code does the actual deletion of children from a PurchaseInvoice parent.</remarks>
        protected int DeleteForPurchaseInvoiceParents(List<KeyInfoBase> parentKeys, DbOperationContext dbOperation)
        {
            Log.Debug(LogFile.LogCategory.Database, "Deleting purchaseInvoiceDetails for PurchaseInvoice parents");

            // First collect all the rows and their key values that we are going to
            // delete, and cascade the deletion on to its children.
            List<KeyInfoBase> keysToDelete = new List<KeyInfoBase>();
            int deleteCount = 0;
            using (IDbCommand command = dbOperation.CreateCommand())
            {
                command.CommandType = CommandType.Text;
                // Build the WHERE clause for each of the parents' keys.
                StringBuilder whereClause = new StringBuilder();
                for (int index = 0; index < parentKeys.Count; index++)
                {
                    // Each parent key must be a KeyInfo<int>, otherwise the cast throws. Its value
                    // is bound as UInt32, so a negative key wraps around.
                    KeyInfo<int> key = (KeyInfo<int>)parentKeys[index];
                    if (index != 0)
                    {
                        // With keys 5 and 9 the clause reads " PostOrder=? OR ( PostOrder=?)", one
                        // ? and one :wh parameter per key, in order.
                        whereClause.Append(" OR (");
                    }
                    // The counter is part of the parameter name since the following call to
                    // AddParameter() needs the parameter name to create the parameter object.
                    string parameterName = string.Format(":wh{0}", index.ToString());
                    // This clause has no journal filter, so both the SELECT and the DELETE match
                    // every row in the table with one of these PostOrder values.
                    whereClause.AppendFormat(" {0}=?",
                      DbManager.Instance.FormatIdentifier("PostOrder"));
                    AddParameter(command, false, parameterName, DbType.UInt32, (uint)key.Key);
                    if (index != 0)
                    {
                        whereClause.Append(")");
                    }
                }
                command.CommandText = string.Format("SELECT {0} FROM {1} WHERE {2}",
                  PrimaryKeyColumnNames, DbManager.Instance.FormatTableName(TableName), whereClause);
                using (IDataReader reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        KeyInfoBase key = GetKeyFromReader(reader);
                        keysToDelete.Add(key);
                    }
                }
                // The children of these rows are deleted before the rows themselves, and their
                // count is added to the total.
                deleteCount = DeleteChildrenOf(keysToDelete, dbOperation);
                // Reuse the same where clause and parameters for the delete statement.
                command.CommandText = string.Format("DELETE FROM {0} WHERE {1}",
                  DbManager.Instance.FormatTableName(TableName), whereClause);

                Log.DebugFormat(LogFile.LogCategory.SQL, "Deleting purchaseInvoiceDetails: {0}", Helpers.DumpCommandAndParameters(command));
                
                // The command still holds the SELECT's parameters, so the DELETE binds the same
                // values in the same order.
                int deleted = command.ExecuteNonQuery();

                // A changeset is recorded only when rows were actually deleted and a recorder is
                // set.
                if (deleted > 0 && DbInstances.ChangesetRecorder != null)
                {
                    DbInstances.ChangesetRecorder.CaptureChangeset(command, TableName, dbOperation);
                }

                deleteCount += deleted;
            }
   
            Log.DebugFormat(LogFile.LogCategory.Database, "Deleted {0} purchaseInvoiceDetails.", deleteCount.ToString());
            return deleteCount;
        }

        #endregion

        #region Member variables

        /// <summary>
        /// Singleton instance variable.
        /// </summary>
        private static volatile PurchaseInvoiceDetailDLO s_DLO;

        /// <summary>
        /// Object to allow only one thread to use the singleton to create it.
        /// </summary>
        private static object s_syncRoot = new object();

        #endregion

        /// <summary>
        /// Protected constructor because the singleton Instance property must be used.
        /// </summary>
        protected PurchaseInvoiceDetailDLO()
        {
        }
    }
}
