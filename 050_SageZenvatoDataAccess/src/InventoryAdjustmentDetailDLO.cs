/*
 * Maps inventory adjustment detail rows between InventoryAdjustmentDetailDHO objects and the
 * database, using one shared instance created lazily by Instance. Reads are driven by group:
 * SelectFieldsForGroup appends seven columns after the base columns, and FillDHOFromReader must
 * consume them in that same order from the shared column index. Writes follow the same pattern.
 * Inserts go through a stored procedure, and updates use positional ? placeholders whose order
 * must match the order in which parameters are added. DeleteForParents selects the detail keys
 * matching the parent PostOrder values, deletes their own children, then deletes the detail rows
 * and records a changeset. WhereFilter limits the rows this class works with to the
 * inventory-adjust journal.
 */
using PropertyEnums = Sage.Zenvato.DataTypes.PropertyEnums;
using System;
using System.Collections.Generic;
using System.Text;
using System.Data;

using Sage.Zenvato;
using Sage.Zenvato.Common;
using Sage.Zenvato.DataTypes;
using Sage.Zenvato.DataAccess;

using Sage.DALRONO.RALNONO.Framework.Common;
using Sage.DALRONO.RALNONO.Framework.Common.Collections;
using Sage.DALRONO.RALNONO.Framework.DataAccess;
using Sage.DALRONO.RALNONO.Framework.DataTypes;
using Sage.DALRONO.RALNONO.Framework.DataAccess.Collections;

namespace Sage.Zenvato.DataAccess
{

    public class InventoryAdjustmentDetailDLO : TransactionDetailDLO
    {
        /// <summary>
        /// The field is volatile and paired with s_syncRoot so that the double-checked creation in
        /// Instance publishes a fully built object to other threads.
        /// </summary>
        private static volatile InventoryAdjustmentDetailDLO s_DLO;
        private static object s_syncRoot = new Object();

        /// <summary>
        /// The constructor is protected, so outside code gets the shared object through Instance,
        /// while subclasses can still construct their own.
        /// </summary>
        protected InventoryAdjustmentDetailDLO() : base()
        {
        }

        protected override string WhereFilter
        {
            get
            {
                // This builds a filter such as "Journal" = N, where N is the integer value of
                // JournalType.InventoryAdjust and the quoted name comes from ColumnNameFromEnum.
                return string.Format("\"{0}\" = {1}",
                    ColumnNameFromEnum(PropertyEnums.InventoryAdjustmentDetailProperty.Journal),
                    (int)JournalType.InventoryAdjust);
            }
        }

        public override EntityDHO CreateDHO()
        {
            return new InventoryAdjustmentDetailDHO();
        }

        protected override void GetInsertCommandForGroup(out string sqlCommand, out CommandType commandType)
        {
            // Inserts call a stored procedure by this exact name instead of a text statement; the
            // parameters added in AddInsertCommandParametersForDHO are what it receives.
            sqlCommand = "InvntoryAdjustmentDetailInsert";
            commandType = CommandType.StoredProcedure;
        }

        public override string ColumnNameFromEnum(Enum value)
        {
            // Several columns differ from their property names: Guid maps to rGUID, Revision to
            // LastUpdateCounter, UnitPrice to UnitCost, StockingUnitPrice to StockingUnitCost and
            // UnitMeasureGuid to UMGUID. A member not listed here returns null rather than
            // throwing.
            string columnName = null;
            PropertyEnums.InventoryAdjustmentDetailProperty property = (PropertyEnums.InventoryAdjustmentDetailProperty)value;
            switch (property)
            {
                case PropertyEnums.InventoryAdjustmentDetailProperty.Amount: columnName = "Amount"; break;
                case PropertyEnums.InventoryAdjustmentDetailProperty.DateCleared: columnName = "DateCleared"; break;
                case PropertyEnums.InventoryAdjustmentDetailProperty.DistNumber: columnName = "DistNumber"; break;
                case PropertyEnums.InventoryAdjustmentDetailProperty.GlAcntNumber: columnName = "GLAcntNumber"; break;
                case PropertyEnums.InventoryAdjustmentDetailProperty.Guid: columnName = "rGUID"; break;
                case PropertyEnums.InventoryAdjustmentDetailProperty.IncludeInGL: columnName = "IncludeInGL"; break;
                case PropertyEnums.InventoryAdjustmentDetailProperty.Journal: columnName = "Journal"; break;
                case PropertyEnums.InventoryAdjustmentDetailProperty.PostOrder: columnName = "PostOrder"; break;
                case PropertyEnums.InventoryAdjustmentDetailProperty.Revision: columnName = "LastUpdateCounter"; break;
                case PropertyEnums.InventoryAdjustmentDetailProperty.RowDate: columnName = "RowDate"; break;
                case PropertyEnums.InventoryAdjustmentDetailProperty.RowDescription: columnName = "RowDescription"; break;
                case PropertyEnums.InventoryAdjustmentDetailProperty.RowNumber: columnName = "RowNumber"; break;
                case PropertyEnums.InventoryAdjustmentDetailProperty.RowType: columnName = "RowType"; break;
                case PropertyEnums.InventoryAdjustmentDetailProperty.CostRecordNumber: columnName = "CostRecordNumber"; break;
                case PropertyEnums.InventoryAdjustmentDetailProperty.JobRecordNumber: columnName = "JobRecordNumber"; break;
                case PropertyEnums.InventoryAdjustmentDetailProperty.PhaseRecordNumber: columnName = "PhaseRecordNumber"; break;
                case PropertyEnums.InventoryAdjustmentDetailProperty.JournalRowEx: columnName = "JournalRowEx"; break;
                case PropertyEnums.InventoryAdjustmentDetailProperty.LinkJournalRowEx: columnName = "LinkJournalRowEx"; break;
                case PropertyEnums.InventoryAdjustmentDetailProperty.IncludeInInvLedger: columnName = "IncludeInInvLedger"; break;
                case PropertyEnums.InventoryAdjustmentDetailProperty.ItemRecordNumber: columnName = "ItemRecordNumber"; break;
                case PropertyEnums.InventoryAdjustmentDetailProperty.Quantity: columnName = "Quantity"; break;
                case PropertyEnums.InventoryAdjustmentDetailProperty.UnitPrice: columnName = "UnitCost"; break;
                case PropertyEnums.InventoryAdjustmentDetailProperty.StockingQuantity: columnName = "StockingQuantity"; break;
                case PropertyEnums.InventoryAdjustmentDetailProperty.StockingUnitPrice: columnName = "StockingUnitCost"; break;
                case PropertyEnums.InventoryAdjustmentDetailProperty.UnitMeasureGuid: columnName = "UMGUID"; break;
                default: break;
            }
            return columnName;
        }

        public override string ColumnNameFromProperty(string propertyName)
        {
            string columnName = null;
            // Matching is exact and case-sensitive, so the keys must be spelled as written here;
            // for example "GUID" gives rGUID while "Guid" falls to default and returns null.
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
                case "IncludeInInvLedger": columnName = "IncludeInInvLedger"; break;
                case "ItemRecordNumber": columnName = "ItemRecordNumber"; break;
                case "Quantity": columnName = "Quantity"; break;
                case "UnitPrice": columnName = "UnitCost"; break;
                case "StockingQuantity": columnName = "StockingQuantity"; break;
                case "StockingUnitPrice": columnName = "StockingUnitCost"; break;
                case "UnitMeasureGuid": columnName = "UMGUID"; break;
                default: break;
            }
            return columnName;
        }

        protected override IDbDataParameter AppendValueParameter(IDbCommand command, string parameterName,
                PropertySortOrder sortOrder, EntityDHO dho)
        {
            // Builds one typed parameter for the single property named by sortOrder. The cast
            // throws if dho is not an InventoryAdjustmentDetailDHO.
            InventoryAdjustmentDetailDHO idto = (InventoryAdjustmentDetailDHO)dho;
            IDbDataParameter value = command.CreateParameter();
            switch ((PropertyEnums.InventoryAdjustmentDetailProperty)sortOrder.Property)
            {
                case PropertyEnums.InventoryAdjustmentDetailProperty.Amount:
                    value.Value = idto.Amount;
                    value.DbType = DbType.Decimal;
                    // Every decimal parameter in this class uses precision 39 and scale 19, the
                    // same settings used in the insert and update parameter methods.
                    value.Precision = 39;
                    value.Scale = 19;
                    break;
                case PropertyEnums.InventoryAdjustmentDetailProperty.DateCleared:
                    value.Value = idto.DateCleared;
                    value.DbType = DbType.Date;
                    break;
                case PropertyEnums.InventoryAdjustmentDetailProperty.DistNumber:
                    value.Value = idto.DistNumber;
                    value.DbType = DbType.Int16;
                    break;
                case PropertyEnums.InventoryAdjustmentDetailProperty.GlAcntNumber:
                    value.Value = idto.GLAcntNumber;
                    value.DbType = DbType.Int32;
                    break;
                case PropertyEnums.InventoryAdjustmentDetailProperty.Guid:
                    // The GUID is sent as its 16-byte array form with a matching binary size of
                    // 16; reads convert the value back through GetGuid.
                    value.Value = idto.GUID.ToByteArray();
                    value.DbType = DbType.Binary;
                    value.Size = 16;
                    break;
                case PropertyEnums.InventoryAdjustmentDetailProperty.Journal:
                    value.Value = idto.Journal;
                    value.DbType = DbType.Int32;
                    break;
                case PropertyEnums.InventoryAdjustmentDetailProperty.PostOrder:
                    value.Value = idto.PostOrder;
                    // PostOrder and Revision are sent as unsigned 32-bit values, unlike the other
                    // record numbers, which go as Int32.
                    value.DbType = DbType.UInt32;
                    break;
                case PropertyEnums.InventoryAdjustmentDetailProperty.Revision:
                    value.Value = idto.Revision;
                    value.DbType = DbType.UInt32;
                    break;
                case PropertyEnums.InventoryAdjustmentDetailProperty.RowDate:
                    value.Value = idto.RowDate;
                    value.DbType = DbType.Date;
                    break;
                case PropertyEnums.InventoryAdjustmentDetailProperty.RowDescription:
                    value.Value = idto.RowDescription;
                    value.DbType = DbType.String;
                    // The size caps the string parameter at 160 characters.
                    value.Size = 160;
                    break;
                case PropertyEnums.InventoryAdjustmentDetailProperty.RowNumber:
                    value.Value = idto.RowNumber;
                    value.DbType = DbType.Int16;
                    break;
                case PropertyEnums.InventoryAdjustmentDetailProperty.RowType:
                    value.Value = idto.RowType;
                    value.DbType = DbType.Int32;
                    break;
                case PropertyEnums.InventoryAdjustmentDetailProperty.CostRecordNumber:
                    value.Value = idto.CostRecordNumber;
                    value.DbType = DbType.Int32;
                    break;
                case PropertyEnums.InventoryAdjustmentDetailProperty.JobRecordNumber:
                    value.Value = idto.JobRecordNumber;
                    value.DbType = DbType.Int32;
                    break;
                case PropertyEnums.InventoryAdjustmentDetailProperty.PhaseRecordNumber:
                    value.Value = idto.PhaseRecordNumber;
                    value.DbType = DbType.Int32;
                    break;
                case PropertyEnums.InventoryAdjustmentDetailProperty.JournalRowEx:
                    value.Value = idto.JournalRowEx;
                    value.DbType = DbType.Int32;
                    break;
                case PropertyEnums.InventoryAdjustmentDetailProperty.LinkJournalRowEx:
                    value.Value = idto.LinkJournalRowEx;
                    value.DbType = DbType.Int32;
                    break;
                case PropertyEnums.InventoryAdjustmentDetailProperty.ItemRecordNumber:
                    value.Value = idto.ItemRecordNumber;
                    value.DbType = DbType.Int32;
                    break;
                case PropertyEnums.InventoryAdjustmentDetailProperty.Quantity:
                    value.Value = idto.Quantity;
                    value.DbType = DbType.Decimal;
                    value.Precision = 39;
                    value.Scale = 19;
                    break;
                case PropertyEnums.InventoryAdjustmentDetailProperty.UnitPrice:
                    value.Value = idto.UnitPrice;
                    value.DbType = DbType.Decimal;
                    value.Precision = 39;
                    value.Scale = 19;
                    break;
                case PropertyEnums.InventoryAdjustmentDetailProperty.StockingQuantity:
                    value.Value = idto.StockingQuantity;
                    value.DbType = DbType.Decimal;
                    value.Precision = 39;
                    value.Scale = 19;
                    break;
                case PropertyEnums.InventoryAdjustmentDetailProperty.StockingUnitPrice:
                    value.Value = idto.StockingUnitPrice;
                    value.DbType = DbType.Decimal;
                    value.Precision = 39;
                    value.Scale = 19;
                    break;
                case PropertyEnums.InventoryAdjustmentDetailProperty.UnitMeasureGuid:
                    value.Value = idto.UnitMeasureGuid.ToByteArray();
                    value.DbType = DbType.Binary;
                    value.Size = 16;
                    break;
                // Properties that ColumnNameFromEnum maps but this switch does not list, such as
                // IncludeInGL and IncludeInInvLedger, end here and raise InvalidCastException.
                default:
                    throw new System.InvalidCastException("Unknown property given.");
            }
            // The name is set after the type, then the parameter is added to the command and also
            // returned, so the caller can read or adjust it.
            value.ParameterName = parameterName;
            command.Parameters.Add(value);
            return value;
        }

        protected override void FillDHOFromReader(int groupNumber, IDataRecord record, EntityDHO baseDHO, ref int currentColumn)
        {
            // The base class reads its own columns first and advances currentColumn, and this
            // method continues from that index. The order of the reads below must therefore match
            // the column list in SelectFieldsForGroup exactly.
            base.FillDHOFromReader(groupNumber, record, baseDHO, ref currentColumn);

            InventoryAdjustmentDetailDHO idto = (InventoryAdjustmentDetailDHO)baseDHO;
            if (groupNumber == (int)PropertyEnums.InventoryAdjustmentDetailGroup.Miscellaneous)
            {
                // The flag is stored as an integer, and any nonzero value reads as true; for
                // example, 0 gives false and 1 or -1 give true.
                idto.IncludeInInvLedger = EntityDLO.GetInt32(record, currentColumn++) != 0;
                // The column is read as a signed 32-bit value and cast to the unsigned property
                // type.
                idto.ItemRecordNumber = (uint)EntityDLO.GetInt32(record, currentColumn++);
                idto.Quantity = EntityDLO.GetDecimal(record, currentColumn++);
                idto.UnitPrice = EntityDLO.GetDecimal(record, currentColumn++);
                idto.StockingQuantity = EntityDLO.GetDecimal(record, currentColumn++);
                idto.StockingUnitPrice = EntityDLO.GetDecimal(record, currentColumn++);
                idto.UnitMeasureGuid = EntityDLO.GetGuid(record, currentColumn++);
                // This is set after all seven assignments, so the object ends up in the unchanged
                // state whatever the setters did along the way.
                idto.IsUnchanged = true;
            }
            else
            {
                // Only the Miscellaneous group is supported. Any other group throws, but only
                // after the base class has already read its columns.
                throw new System.ApplicationException(
                    String.Format("Group {0} is not supported by {1}.", groupNumber.ToString(), GetType().Name));
            }
        }

        protected override string SelectFieldsForGroup(int groupNumber)
        {
            // The base fields come first, and a separator is added only when the base returned
            // something. For example, a base value of A, B becomes A, B, "IncludeInInvLedger", ...
            // and an empty base value yields just the seven quoted columns.
            string selectFields = base.SelectFieldsForGroup(groupNumber);
            if (!string.IsNullOrEmpty(selectFields))
                selectFields += ", ";

            if (groupNumber == (int)PropertyEnums.InventoryAdjustmentDetailGroup.Miscellaneous)
            {
                // This column order fixes the read order in FillDHOFromReader: IncludeInInvLedger,
                // ItemRecordNumber, Quantity, UnitCost, StockingQuantity, StockingUnitCost,
                // UMGUID.
                selectFields += "\"IncludeInInvLedger\", "
                              + "\"ItemRecordNumber\", "
                              + "\"Quantity\", "
                              + "\"UnitCost\", "
                              + "\"StockingQuantity\", "
                              + "\"StockingUnitCost\", "
                              + "\"UMGUID\"";
            }
            else
            {
                throw new System.ApplicationException(
                    String.Format("Group {0} is not supported by {1}.", groupNumber.ToString(), GetType().Name));
            }

            return selectFields;
        }

        protected override void AddInsertCommandParametersForDHO(EntityDHO baseDHO, IDbCommand command,
            DbOperationContext dbOperation, bool isReusingCmd)
        {
            // The base parameters are added first, then these seven in a fixed order that the
            // insert procedure receives.
            base.AddInsertCommandParametersForDHO(baseDHO, command, dbOperation, isReusingCmd);

            InventoryAdjustmentDetailDHO dho = (InventoryAdjustmentDetailDHO)baseDHO;

            // The unsigned record number is cast to int so it fits the Int32 parameter type.
            AddParameter(command, isReusingCmd, ":ItemRecordNumber", DbType.Int32, (int)dho.ItemRecordNumber);

            // The boolean is passed with DbType.Int32, and reads treat any nonzero stored value as
            // true.
            AddParameter(command, isReusingCmd, ":IncludeInInvLedger", DbType.Int32, dho.IncludeInInvLedger);

            IDbDataParameter param = AddParameter(command, isReusingCmd, ":StockingQuantity", DbType.Decimal, dho.StockingQuantity);
            param.Precision = 39;
            param.Scale = 19;

            param = AddParameter(command, isReusingCmd, ":StockingUnitCost", DbType.Decimal, dho.StockingUnitPrice);
            param.Precision = 39;
            param.Scale = 19;

            // The GUID parameter goes through AddGuidParameter rather than AddParameter.
            AddGuidParameter(command, isReusingCmd, ":UMGUID", dho.UnitMeasureGuid);

            param = AddParameter(command, isReusingCmd, ":Quantity", DbType.Decimal, dho.Quantity);
            param.Precision = 39;
            param.Scale = 19;

            param = AddParameter(command, isReusingCmd, ":UnitCost", DbType.Decimal, dho.UnitPrice);
            param.Precision = 39;
            param.Scale = 19;
        }

        protected override void AddUpdateCommandParametersForDHO(int groupNumber, EntityDHO baseDHO,
            IDbCommand command, DbOperationContext dbOperation, bool isReusingCmd)
        {
            // Base update parameters are added before these, matching the base columns that
            // precede this group's columns in GetUpdateColumnsForGroup.
            base.AddUpdateCommandParametersForDHO(groupNumber, baseDHO, command, dbOperation, isReusingCmd);

            InventoryAdjustmentDetailDHO dho = (InventoryAdjustmentDetailDHO)baseDHO;
            if (groupNumber == (int)PropertyEnums.InventoryAdjustmentDetailGroup.Miscellaneous)
            {
                // The ? placeholders are positional, so these seven parameters must be added in
                // the same order as the columns listed in GetUpdateColumnsForGroup:
                // ItemRecordNumber, IncludeInInvLedger, StockingQuantity, StockingUnitCost,
                // UMGUID, Quantity, UnitCost.
                AddParameter(command, isReusingCmd, ":ItemRecordNumber", DbType.Int32, (int)dho.ItemRecordNumber);

                AddParameter(command, isReusingCmd, ":IncludeInInvLedger", DbType.Int32, dho.IncludeInInvLedger);

                IDbDataParameter param = AddParameter(command, isReusingCmd, ":StockingQuantity", DbType.Decimal, dho.StockingQuantity);
                param.Precision = 39;
                param.Scale = 19;

                param = AddParameter(command, isReusingCmd, ":StockingUnitCost", DbType.Decimal, dho.StockingUnitPrice);
                param.Precision = 39;
                param.Scale = 19;

                AddGuidParameter(command, isReusingCmd, ":UMGUID", dho.UnitMeasureGuid);

                param = AddParameter(command, isReusingCmd, ":Quantity", DbType.Decimal, dho.Quantity);
                param.Precision = 39;
                param.Scale = 19;

                param = AddParameter(command, isReusingCmd, ":UnitCost", DbType.Decimal, dho.UnitPrice);
                param.Precision = 39;
                param.Scale = 19;
            }
            else
            {
                // Any group other than Miscellaneous throws after the base parameters have already
                // been added to the command.
                throw new System.ApplicationException(
                    String.Format("Group {0} is not supported by {1}.", groupNumber.ToString(), GetType().Name));
            }
        }

        protected override string GetUpdateColumnsForGroup(int groupNumber)
        {
            // The separator is added only when the base returned columns, the same joining rule
            // used in SelectFieldsForGroup.
            string updateColumns = base.GetUpdateColumnsForGroup(groupNumber);
            if (!string.IsNullOrEmpty(updateColumns))
                updateColumns += ", ";

            if (groupNumber == (int)PropertyEnums.InventoryAdjustmentDetailGroup.Miscellaneous)
            {
                // Each column gets a positional ? placeholder, in the order the parameters are
                // added in AddUpdateCommandParametersForDHO; reordering one list without the other
                // would bind values to the wrong columns.
                updateColumns += "\"ItemRecordNumber\" = ?, "
                               + "\"IncludeInInvLedger\" = ?, "
                               + "\"StockingQuantity\" = ?, "
                               + "\"StockingUnitCost\" = ?, "
                               + "\"UMGUID\" = ?, "
                               + "\"Quantity\" = ?, "
                               + "\"UnitCost\" = ?";
            }
            else
            {
                throw new System.ApplicationException(
                    String.Format("Group {0} is not supported by {1}.", groupNumber.ToString(), GetType().Name));
            }

            return updateColumns;
        }

        public override void ResolveParentRelationships(EntityDHO parent, EntityDHO child)
        {
            // The child is cast before the parent is checked, so a child of any other type throws
            // even when the parent is handed to the base class.
            InventoryAdjustmentDetailDHO detail = (InventoryAdjustmentDetailDHO)child;

            if (parent is InventoryAdjustmentDHO)
            {
                InventoryAdjustmentDHO iadParent = parent as InventoryAdjustmentDHO;
                // When the parent is an inventory adjustment header, the detail takes the parent's
                // PostOrder, which is also the column DeleteForInventoryAdjustmentParents matches
                // on.
                detail.PostOrder = iadParent.PostOrder;
            }
            else
            {
                base.ResolveParentRelationships(parent, child);
            }
        }

        public override int DeleteForParents(Type parentDLOType, List<KeyInfoBase> parentKeys, DbOperationContext dbOperation)
        {
            int rowCount = 0;

            // An empty key list returns 0 at once, without checking the parent type or touching
            // the database.
            if (parentKeys.Count > 0)
            {
                // The parent type is accepted if it is InventoryAdjustmentDLO or derives from it;
                // any other type throws.
                if (parentDLOType == typeof(InventoryAdjustmentDLO) || parentDLOType.IsSubclassOf(typeof(InventoryAdjustmentDLO)))
                {
                    rowCount = DeleteForInventoryAdjustmentParents(parentKeys, dbOperation);
                }
                else
                {
                    throw new InvalidOperationException("Trying to delete inventoryAdjustmentDetails for unknown parent type.");
                }
            }

            return rowCount;
        }

        protected int DeleteForInventoryAdjustmentParents(List<KeyInfoBase> parentKeys, DbOperationContext dbOperation)
        {
            Log.Debug(LogFile.LogCategory.DataAccess, "Deleting inventoryAdjustmentDetails for InventoryAdjustment parents");

            // Collects the keys of the detail rows found for the given parents, so their own
            // children can be deleted first.
            List<KeyInfoBase> givenParentKeys2BeDeleted = new List<KeyInfoBase>();
            int rowCount = 0;

            using (IDbCommand command = dbOperation.CreateCommand())
            {
                command.CommandType = CommandType.Text;

                // Create the where clause
                StringBuilder whereClause = new StringBuilder();
                for (int i = 0; i < parentKeys.Count; i++)
                {
                    // Each parent key must be a KeyInfo<Int32>, or the cast throws; its value is
                    // sent as an unsigned PostOrder parameter.
                    KeyInfo<Int32> key = (KeyInfo<Int32>)parentKeys[i];
                    // With three keys, the clause becomes " X=? OR ( X=?) OR ( X=?)", where X is
                    // the formatted PostOrder identifier, and the parameters :wh0, :wh1 and :wh2
                    // are added in the same order as the placeholders.
                    if (i != 0) whereClause.Append(" OR (");
                    string whName = string.Format(":wh{0}", i.ToString());
                    whereClause.AppendFormat(" {0}=?", DbManager.Instance.FormatIdentifier("PostOrder"));
                    EntityDLO.AddParameter(command, false, whName, DbType.UInt32, (uint)key.Key);
                    if (i != 0) whereClause.Append(")");
                }

                // Get the keys of children we are to delete.
                command.CommandText =
                    string.Format("SELECT {0} FROM {1} WHERE {2}", PrimaryKeyColumnNames, DbManager.Instance.FormatTableName(TableName), whereClause);
                // The SELECT and the later DELETE reuse this command and its parameters, so both
                // statements use the same where clause and values.
                using (IDataReader reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        KeyInfoBase key = GetKeyFromReader(reader);
                        givenParentKeys2BeDeleted.Add(key);
                    }
                }

                // Delete descendants of children
                rowCount = DeleteChildrenOf(givenParentKeys2BeDeleted, dbOperation);

                // Delete the inventoryAdjustmentDetail rows
                command.CommandText =
                    string.Format("DELETE FROM {0} WHERE {1}", DbManager.Instance.FormatTableName(TableName), whereClause);

                Log.DebugFormat(LogFile.LogCategory.Persist, "Deleting inventoryAdjustmentDetails: {0}",
                    Helpers.DumpCommandAndParameters(command));

                int count = command.ExecuteNonQuery();
                // A changeset is captured only when the delete removed at least one row and a
                // recorder is configured.
                if (count > 0 && DbInstances.ChangesetRecorder != null)
                {
                    DbInstances.ChangesetRecorder.CaptureChangeset(command, TableName, dbOperation);
                }
                // The returned total is the descendant rows plus the detail rows deleted here.
                rowCount += count;
            }

            Log.DebugFormat(LogFile.LogCategory.DataAccess, "Deleted {0} inventoryAdjustmentDetails.", rowCount.ToString());
            return rowCount;
        }

        public static InventoryAdjustmentDetailDLO Instance
        {
            get
            {
                // The first check avoids taking the lock once the instance exists. The second
                // check, inside the lock, stops two threads that both saw null from each creating
                // an instance.
                if (s_DLO == null)
                {
                    lock (s_syncRoot)
                    {
                        if (s_DLO == null)
                            s_DLO = new InventoryAdjustmentDetailDLO();
                    }
                }
                return s_DLO;
            }
        }
    }
}
