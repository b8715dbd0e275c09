/*
 * Maps paycheck detail rows between the database table and PaycheckDetailDHO objects, adding five
 * paycheck-specific columns on top of what the TransactionDetailDLO base reads and writes. One
 * shared instance is reached through Instance. Reads pair SelectFieldsForGroup with
 * FillDHOFromReader, which must list and consume the same columns in the same order after the
 * base's columns; updates pair GetUpdateColumnsForGroup with AddUpdateCommandParametersForDHO the
 * same way through positional placeholders. Deleting by parent paycheck keys first collects the
 * matching rows' keys, deletes their children, then deletes the rows themselves.
 */
using PropertyEnums = Sage.Zenvato.DataTypes.PropertyEnums;
using System;
using System.Collections.Generic;
using System.Data;
using System.Text;
using Sage.DALRONO.RALNONO.Framework.Common;
using Sage.DALRONO.RALNONO.Framework.DataAccess;
using Sage.DALRONO.RALNONO.Framework.DataTypes;
using Sage.Zenvato.DataTypes;

namespace Sage.Zenvato.DataAccess
{
    /// <summary>
    /// PaycheckDetailDLO is a singleton class.
    /// </summary>
    public class PaycheckDetailDLO : TransactionDetailDLO
    {
        #region Data Members

        /// <summary>
        /// Lazily created shared instance; volatile so that a thread seeing it non-null in the
        /// unlocked check inside Instance also sees a fully constructed object.
        /// </summary>
        private static volatile PaycheckDetailDLO s_DLO = null;
        /// <summary>
        /// Lock object used only to guard the creation of s_DLO.
        /// </summary>
        private static object s_syncRoot = new Object();

        #endregion

        #region Constructors

        /// <summary>
        /// Protected, so outside callers obtain the object through Instance rather than building
        /// their own.
        /// </summary>
        protected PaycheckDetailDLO()
            : base()
        {
        }

        #endregion

        #region Instance

        public static PaycheckDetailDLO Instance
        {
            get
            {
                // Double-checked locking: this first check skips the lock once the instance
                // exists, and the second check inside the lock stops two threads that both saw
                // null from each creating an instance.
                if (s_DLO == null)
                {
                    lock (s_syncRoot)
                    {
                        if (s_DLO == null)
                            s_DLO = new PaycheckDetailDLO();
                    }
                }

                return s_DLO;
            }
        }

        #endregion

        #region Filters

        protected override string WhereFilter
        {
            // Restricts the rows this DLO works with to those whose Journal column equals 5,
            // producing text like "Journal" = 5 with the column name in double quotes. The name
            // comes from ColumnNameFromEnum, so changing the Journal mapping there also changes
            // this filter.
            get { return string.Format("\"{0}\" = {1}", ColumnNameFromEnum(PropertyEnums.PaycheckDetailProperty.Journal), 5); }
        }

        #endregion

        #region ColumnName conversions

        public override EntityDHO CreateDHO()
        {
            // Supplies the concrete object that FillDHOFromReader fills; returning the paycheck
            // type is what lets the casts to PaycheckDetailDHO in the methods below succeed.
            return new PaycheckDetailDHO();
        }

        /// <summary>
        /// Turns a PaycheckDetailProperty value into its column name. Most map to the same text,
        /// but GUID gives rGUID, Revision gives LastUpdateCounter, Hours gives UnitCost and
        /// IncludeinGL gives IncludeInGL. A value with no case returns null rather than throwing.
        /// </summary>
        public override string ColumnNameFromEnum(Enum value)
        {
            string columnName = null;
            switch ((PropertyEnums.PaycheckDetailProperty)value)
            {
                case PropertyEnums.PaycheckDetailProperty.Amount:
                    columnName = "Amount";
                    break;
                case PropertyEnums.PaycheckDetailProperty.DateCleared:
                    columnName = "DateCleared";
                    break;
                case PropertyEnums.PaycheckDetailProperty.DistNumber:
                    columnName = "DistNumber";
                    break;
                case PropertyEnums.PaycheckDetailProperty.GLAcntNumber:
                    columnName = "GLAcntNumber";
                    break;
                case PropertyEnums.PaycheckDetailProperty.GUID:
                    columnName = "rGUID";
                    break;
                case PropertyEnums.PaycheckDetailProperty.IncludeinGL:
                    columnName = "IncludeInGL";
                    break;
                case PropertyEnums.PaycheckDetailProperty.Journal:
                    columnName = "Journal";
                    break;
                case PropertyEnums.PaycheckDetailProperty.PostOrder:
                    columnName = "PostOrder";
                    break;
                case PropertyEnums.PaycheckDetailProperty.Revision:
                    columnName = "LastUpdateCounter";
                    break;
                case PropertyEnums.PaycheckDetailProperty.RowDate:
                    columnName = "RowDate";
                    break;
                case PropertyEnums.PaycheckDetailProperty.RowDescription:
                    columnName = "RowDescription";
                    break;
                case PropertyEnums.PaycheckDetailProperty.RowNumber:
                    columnName = "RowNumber";
                    break;
                case PropertyEnums.PaycheckDetailProperty.RowType:
                    columnName = "RowType";
                    break;
                case PropertyEnums.PaycheckDetailProperty.CostRecordNumber:
                    columnName = "CostRecordNumber";
                    break;
                case PropertyEnums.PaycheckDetailProperty.JobRecordNumber:
                    columnName = "JobRecordNumber";
                    break;
                case PropertyEnums.PaycheckDetailProperty.PhaseRecordNumber:
                    columnName = "PhaseRecordNumber";
                    break;
                case PropertyEnums.PaycheckDetailProperty.JournalRowEx:
                    columnName = "JournalRowEx";
                    break;
                case PropertyEnums.PaycheckDetailProperty.LinkJournalRowEx:
                    columnName = "LinkJournalRowEx";
                    break;
                case PropertyEnums.PaycheckDetailProperty.EmpRecordNumber:
                    columnName = "EmpRecordNumber";
                    break;
                case PropertyEnums.PaycheckDetailProperty.LaborBurdenPercent:
                    columnName = "LaborBurdenPercent";
                    break;
                case PropertyEnums.PaycheckDetailProperty.PayrollFieldNumber:
                    columnName = "PayrollFieldNumber";
                    break;
                case PropertyEnums.PaycheckDetailProperty.Hours:
                    // Hours has no column of its own here; it is stored in and read from UnitCost,
                    // the same pairing used by the select, insert and update methods below.
                    columnName = "UnitCost";
                    break;
                case PropertyEnums.PaycheckDetailProperty.UsedForReimbExp:
                    columnName = "UsedForReimbExp";
                    break;
                default:
                    break;
            }

            return columnName;
        }

        /// <summary>
        /// String counterpart of ColumnNameFromEnum with the same special mappings, so the two
        /// switches must be changed together. Matching is case-sensitive: "IncludeinGL" maps to
        /// IncludeInGL, but "IncludeInGL" falls to default. A null or unknown name also reaches
        /// default and returns null.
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
                case "EmpRecordNumber":
                    columnName = "EmpRecordNumber";
                    break;
                case "LaborBurdenPercent":
                    columnName = "LaborBurdenPercent";
                    break;
                case "PayrollFieldNumber":
                    columnName = "PayrollFieldNumber";
                    break;
                case "Hours":
                    columnName = "UnitCost";
                    break;
                case "UsedForReimbExp":
                    columnName = "UsedForReimbExp";
                    break;
                default:
                    break;
            }

            return columnName;
        }

        #endregion

        #region Parameter methods

        /// <summary>
        /// Builds one typed parameter for the property named by sortOrder, taking its value from
        /// the given object. The cast throws InvalidCastException if dho is not a
        /// PaycheckDetailDHO. A property with no case below, such as IncludeinGL or
        /// EmpRecordNumber, also ends in InvalidCastException.
        /// </summary>
        protected override IDbDataParameter AppendValueParameter(IDbCommand command, string parameterName, PropertySortOrder sortOrder, EntityDHO dho)
        {
            PaycheckDetailDHO paycheckDetailDHO = (PaycheckDetailDHO)dho;
            IDbDataParameter dataParameter = command.CreateParameter();
            switch ((PropertyEnums.PaycheckDetailProperty)sortOrder.Property)
            {
                case PropertyEnums.PaycheckDetailProperty.Amount:
                    dataParameter.Value = paycheckDetailDHO.Amount;
                    dataParameter.DbType = DbType.Decimal;
                    dataParameter.Precision = 39; // Pervasive constant
                    dataParameter.Scale = 19; // Pervasive constant
                    break;
                case PropertyEnums.PaycheckDetailProperty.DateCleared:
                    dataParameter.Value = paycheckDetailDHO.DateCleared;
                    dataParameter.DbType = DbType.Date;
                    break;
                case PropertyEnums.PaycheckDetailProperty.DistNumber:
                    dataParameter.Value = paycheckDetailDHO.DistNumber;
                    dataParameter.DbType = DbType.Int16;
                    break;
                case PropertyEnums.PaycheckDetailProperty.GLAcntNumber:
                    dataParameter.Value = paycheckDetailDHO.GLAcntNumber;
                    dataParameter.DbType = DbType.Int32;
                    break;
                case PropertyEnums.PaycheckDetailProperty.GUID:
                    // Guid.ToByteArray always yields 16 bytes, which is why the parameter is typed
                    // Binary with Size 16.
                    dataParameter.Value = paycheckDetailDHO.GUID.ToByteArray();
                    dataParameter.DbType = DbType.Binary;
                    dataParameter.Size = 16; // In Bytes
                    break;
                case PropertyEnums.PaycheckDetailProperty.Journal:
                    dataParameter.Value = paycheckDetailDHO.Journal;
                    dataParameter.DbType = DbType.Int32;
                    break;
                case PropertyEnums.PaycheckDetailProperty.PostOrder:
                    dataParameter.Value = paycheckDetailDHO.PostOrder;
                    dataParameter.DbType = DbType.UInt32;
                    break;
                case PropertyEnums.PaycheckDetailProperty.Revision:
                    dataParameter.Value = paycheckDetailDHO.Revision;
                    dataParameter.DbType = DbType.UInt32;
                    break;
                case PropertyEnums.PaycheckDetailProperty.RowDate:
                    dataParameter.Value = paycheckDetailDHO.RowDate;
                    dataParameter.DbType = DbType.Date;
                    break;
                case PropertyEnums.PaycheckDetailProperty.RowDescription:
                    dataParameter.Value = paycheckDetailDHO.RowDescription;
                    dataParameter.DbType = DbType.String;
                    dataParameter.Size = 160; // In Bytes
                    break;
                case PropertyEnums.PaycheckDetailProperty.RowNumber:
                    dataParameter.Value = paycheckDetailDHO.RowNumber;
                    dataParameter.DbType = DbType.Int16;
                    break;
                case PropertyEnums.PaycheckDetailProperty.RowType:
                    dataParameter.Value = paycheckDetailDHO.RowType;
                    dataParameter.DbType = DbType.Int32;
                    break;
                case PropertyEnums.PaycheckDetailProperty.CostRecordNumber:
                    dataParameter.Value = paycheckDetailDHO.CostRecordNumber;
                    dataParameter.DbType = DbType.Int32;
                    break;
                case PropertyEnums.PaycheckDetailProperty.JobRecordNumber:
                    dataParameter.Value = paycheckDetailDHO.JobRecordNumber;
                    dataParameter.DbType = DbType.Int32;
                    break;
                case PropertyEnums.PaycheckDetailProperty.PhaseRecordNumber:
                    dataParameter.Value = paycheckDetailDHO.PhaseRecordNumber;
                    dataParameter.DbType = DbType.Int32;
                    break;
                case PropertyEnums.PaycheckDetailProperty.JournalRowEx:
                    dataParameter.Value = paycheckDetailDHO.JournalRowEx;
                    dataParameter.DbType = DbType.Int32;
                    break;
                case PropertyEnums.PaycheckDetailProperty.LinkJournalRowEx:
                    dataParameter.Value = paycheckDetailDHO.LinkJournalRowEx;
                    dataParameter.DbType = DbType.Int32;
                    break;
                case PropertyEnums.PaycheckDetailProperty.LaborBurdenPercent:
                    dataParameter.Value = paycheckDetailDHO.LaborBurdenPercent;
                    dataParameter.DbType = DbType.Decimal;
                    dataParameter.Precision = 39; // Pervasive constant
                    dataParameter.Scale = 19; // Pervasive constant
                    break;
                case PropertyEnums.PaycheckDetailProperty.PayrollFieldNumber:
                    dataParameter.Value = paycheckDetailDHO.PayrollFieldNumber;
                    dataParameter.DbType = DbType.UInt16;
                    break;
                case PropertyEnums.PaycheckDetailProperty.Hours:
                    // The Hours value is bound as a decimal with the same precision and scale as
                    // Amount, because it shares the UnitCost column's decimal type.
                    dataParameter.Value = paycheckDetailDHO.Hours;
                    dataParameter.DbType = DbType.Decimal;
                    dataParameter.Precision = 39; // Pervasive constant
                    dataParameter.Scale = 19; // Pervasive constant
                    break;
                case PropertyEnums.PaycheckDetailProperty.UsedForReimbExp:
                    // Sent as a Byte-typed parameter, matching the byte form that
                    // FillDHOFromReader reads back through GetBooleanByte.
                    dataParameter.Value = paycheckDetailDHO.UsedForReimbExp;
                    dataParameter.DbType = DbType.Byte;
                    break;
                default:
                    throw new InvalidCastException("Unknown property given.");
            }

            // Name and registration happen after the switch, so every branch that did not throw
            // gets its parameter named and added to the command. The parameter is also returned so
            // the caller can adjust it further.
            dataParameter.ParameterName = parameterName;
            command.Parameters.Add(dataParameter);

            return dataParameter;
        }

        #endregion

        #region Attribute mappings

        /// <summary>
        /// The base fills its own columns first and advances currentColumn past them; this method
        /// then reads the next five columns in exactly the order SelectFieldsForGroup lists them.
        /// Only group 0 is supported. Any other group throws ApplicationException, but only after
        /// the base has already run.
        /// </summary>
        protected override void FillDHOFromReader(int groupNumber, IDataRecord record, EntityDHO baseDHO, ref int currentColumn)
        {
            base.FillDHOFromReader(groupNumber, record, baseDHO, ref currentColumn);
            PaycheckDetailDHO paycheckDetailDHO = (PaycheckDetailDHO)baseDHO;

            if (groupNumber == 0)
            {
                // Each read post-increments currentColumn. A new column added here must be added
                // at the same position in SelectFieldsForGroup, or every later read shifts onto
                // the wrong column. The stored Int32 is cast to uint.
                paycheckDetailDHO.EmpRecordNumber = (uint)GetInt32(record, currentColumn++);
                paycheckDetailDHO.LaborBurdenPercent = GetDecimal(record, currentColumn++);
                paycheckDetailDHO.PayrollFieldNumber = GetUInt16(record, currentColumn++);
                // The UnitCost column fills the Hours property.
                paycheckDetailDHO.Hours = GetDecimal(record, currentColumn++);
                paycheckDetailDHO.UsedForReimbExp = GetBooleanByte(record, currentColumn++);
                // Set after every field has been assigned, so the freshly loaded object starts out
                // as unchanged.
                paycheckDetailDHO.IsUnchanged = true;
            }
            else
                throw new ApplicationException(string.Format("Group {0} is not supported by {1}.", groupNumber.ToString(), this.GetType().Name));
        }

        protected override string SelectFieldsForGroup(int groupNumber)
        {
            // The base's column list comes first. The comma is added only when the base returned
            // text, so with an empty base list the result starts directly with "EmpRecordNumber".
            // With a base list like "A", the result becomes "A", "EmpRecordNumber", and so on.
            string selectFields = base.SelectFieldsForGroup(groupNumber);

            if (!String.IsNullOrEmpty(selectFields))
                selectFields += ", ";

            if (groupNumber == 0)
            {
                // This order is the contract with FillDHOFromReader: EmpRecordNumber,
                // LaborBurdenPercent, PayrollFieldNumber, UnitCost, UsedForReimbExp.
                selectFields += "\"EmpRecordNumber\", \"LaborBurdenPercent\", \"PayrollFieldNumber\", \"UnitCost\", \"UsedForReimbExp\"";
            }
            else
                throw new ApplicationException(string.Format("Group {0} is not supported by {1}.", groupNumber.ToString(), this.GetType().Name));

            return selectFields;
        }

        /// <summary>
        /// Appends the five paycheck-specific parameters after the base's parameters. Hours is
        /// bound under the :UnitCost name. EmpRecordNumber is cast from uint to Int32, so under
        /// C#'s default unchecked conversion a value above Int32.MaxValue becomes negative.
        /// </summary>
        protected override void AddInsertCommandParametersForDHO(EntityDHO baseDHO, IDbCommand command, DbOperationContext dbOperation, bool isReusingCmd)
        {
            base.AddInsertCommandParametersForDHO(baseDHO, command, dbOperation, isReusingCmd);
            IDbDataParameter paraDbParameter;
            PaycheckDetailDHO paycheckDetailDHO = (PaycheckDetailDHO)baseDHO;

            paraDbParameter = AddParameter(command, isReusingCmd, ":EmpRecordNumber", DbType.Int32, (Int32)(paycheckDetailDHO.EmpRecordNumber));
            paraDbParameter = AddParameter(command, isReusingCmd, ":UsedForReimbExp", DbType.Byte, paycheckDetailDHO.UsedForReimbExp);
            paraDbParameter = AddParameter(command, isReusingCmd, ":PayrollFieldNumber", DbType.UInt16, (UInt16)(paycheckDetailDHO.PayrollFieldNumber));
            paraDbParameter = AddParameter(command, isReusingCmd, ":UnitCost", DbType.Decimal, paycheckDetailDHO.Hours);
            // Decimal parameters get precision 39 and scale 19, the same values
            // AppendValueParameter uses for decimals.
            paraDbParameter.Precision = 39;
            paraDbParameter.Scale = 19;

            paraDbParameter = AddParameter(command, isReusingCmd, ":LaborBurdenPercent", DbType.Decimal, paycheckDetailDHO.LaborBurdenPercent);
            paraDbParameter.Precision = 39;
            paraDbParameter.Scale = 19;
        }

        /// <summary>
        /// Update counterpart of the insert method, limited to group 0. The base adds its
        /// parameters before the group is checked, so an unsupported group throws after the command
        /// already holds the base's parameters.
        /// </summary>
        protected override void AddUpdateCommandParametersForDHO(int groupNumber, EntityDHO baseDHO, IDbCommand command, DbOperationContext dbOperation, bool isReusingCmd)
        {
            base.AddUpdateCommandParametersForDHO(groupNumber, baseDHO, command, dbOperation, isReusingCmd);
            IDbDataParameter paraDbParameter;
            PaycheckDetailDHO paycheckDetailDHO = (PaycheckDetailDHO)baseDHO;

            if (groupNumber == 0)
            {
                // Parameters are added in the same order as the "= ?" placeholders in
                // GetUpdateColumnsForGroup: EmpRecordNumber, UsedForReimbExp, PayrollFieldNumber,
                // UnitCost, LaborBurdenPercent. Because the placeholders are positional,
                // reordering one list without the other would write values into the wrong columns.
                paraDbParameter = AddParameter(command, isReusingCmd, ":EmpRecordNumber", DbType.Int32, (Int32)(paycheckDetailDHO.EmpRecordNumber));
                paraDbParameter = AddParameter(command, isReusingCmd, ":UsedForReimbExp", DbType.Byte, paycheckDetailDHO.UsedForReimbExp);
                paraDbParameter = AddParameter(command, isReusingCmd, ":PayrollFieldNumber", DbType.UInt16, (UInt16)(paycheckDetailDHO.PayrollFieldNumber));
                paraDbParameter = AddParameter(command, isReusingCmd, ":UnitCost", DbType.Decimal, paycheckDetailDHO.Hours);
                paraDbParameter.Precision = 39;
                paraDbParameter.Scale = 19;
                paraDbParameter = AddParameter(command, isReusingCmd, ":LaborBurdenPercent", DbType.Decimal, paycheckDetailDHO.LaborBurdenPercent);
                paraDbParameter.Precision = 39;
                paraDbParameter.Scale = 19;
            }
            else
                throw new ApplicationException(string.Format("Group {0} is not supported by {1}.", groupNumber.ToString(), this.GetType().Name));
        }

        protected override string GetUpdateColumnsForGroup(int groupNumber)
        {
            // Joins onto the base's SET list with the same conditional comma as
            // SelectFieldsForGroup. For example, a base list of "X" = ? becomes "X" = ?,
            // "EmpRecordNumber" = ?, and so on.
            string updateColumns = base.GetUpdateColumnsForGroup(groupNumber);

            if (!String.IsNullOrEmpty(updateColumns))
                updateColumns += ", ";

            if (groupNumber == 0)
            {
                // Five positional placeholders, matched one-for-one by the parameters added in
                // AddUpdateCommandParametersForDHO.
                updateColumns += "\"EmpRecordNumber\" = ?, \"UsedForReimbExp\" = ?, \"PayrollFieldNumber\" = ?, \"UnitCost\" = ?, \"LaborBurdenPercent\" = ?";
            }
            else
                throw new ApplicationException(string.Format("Group {0} is not supported by {1}.", groupNumber.ToString(), this.GetType().Name));

            return updateColumns;
        }

        public override void ResolveParentRelationships(EntityDHO parent, EntityDHO child)
        {
            // The cast throws if child is not a PaycheckDetailDHO, whatever the parent type is.
            PaycheckDetailDHO paycheckDetailDHO = (PaycheckDetailDHO)child;

            if (parent is PaycheckDHO)
            {
                PaycheckDHO paycheckDHO = parent as PaycheckDHO;
                // A detail row is tied to its paycheck through PostOrder, the same column
                // DeleteForPaycheckParents selects on. Copying it keeps the child's link in step
                // with the parent. The return skips the base for paycheck parents; any other
                // parent type falls through to the base.
                paycheckDetailDHO.PostOrder = paycheckDHO.PostOrder;
                return;
            }

            base.ResolveParentRelationships(parent, child);
        }

        public override int DeleteForParents(Type parentDLOType, List<KeyInfoBase> parentKeys, DbOperationContext dbOperation)
        {
            int deletedRecords = 0;
            // An empty key list returns 0 without checking the parent type or running any command.
            if (parentKeys.Count > 0)
            {
                // Accepts PaycheckDLO or any class derived from it; any other parent type throws
                // InvalidOperationException.
                if (parentDLOType == typeof(PaycheckDLO) || parentDLOType.IsSubclassOf(typeof(PaycheckDLO)))
                    deletedRecords = DeleteForPaycheckParents(parentKeys, dbOperation);
                else
                    throw new InvalidOperationException("Trying to delete paycheckDetails for unknown parent type.");
            }
            return deletedRecords;
        }

        #endregion
        
        #region DeleteForParents methods

        /// <summary>
        /// Every parent key is cast to KeyInfo&lt;int&gt;, so another key type throws
        /// InvalidCastException. One command runs a SELECT and then a DELETE with the same WHERE
        /// text and the same parameters. The return value adds the children deleted by
        /// DeleteChildrenOf to the detail rows deleted here.
        /// </summary>
        protected int DeleteForPaycheckParents(List<KeyInfoBase> parentKeys, DbOperationContext dbOperation)
        {
            Log.Debug(LogFile.LogCategory.Database, "Deleting paycheckDetails for Paycheck parents");
            List<KeyInfoBase> postOrders = new List<KeyInfoBase>();
            int deletedRecords = 0;
            using (IDbCommand command = dbOperation.CreateCommand())
            {
                command.CommandType = CommandType.Text;

                StringBuilder keysWhereClauseA = new StringBuilder();
                for (int i = 0; i < parentKeys.Count; i++)
                {
                    KeyInfo<int> parentKey = (KeyInfo<int>)parentKeys[i];

                    // Builds one PostOrder test per key. For two keys the clause becomes
                    // "PostOrder"=? OR ( "PostOrder"=?) with parameters :wh0 and :wh1. The
                    // placeholders are positional, so parameter order follows key order.
                    if (i > 0)
                        keysWhereClauseA.Append(" OR (");

                    string paraName = string.Format(":wh{0}", i.ToString());

                    keysWhereClauseA.AppendFormat(" {0}=?", DbManager.Instance.FormatIdentifier("PostOrder"));
                    // The parent's int key is cast to UInt32 to match the PostOrder type used in
                    // AppendValueParameter.
                    AddParameter(command, false, paraName, DbType.UInt32, (UInt32)(parentKey.Key));

                    if (i > 0)
                        keysWhereClauseA.Append(")");
                }

                // Fetches the primary keys of the matching detail rows so their own children can
                // be deleted before the rows themselves.
                command.CommandText = string.Format("SELECT {0} FROM {1} WHERE {2}",
                    PrimaryKeyColumnNames, DbManager.Instance.FormatTableName(this.TableName), keysWhereClauseA);

                // The reader is disposed before the same command is reused for the DELETE below.
                using (IDataReader dataReader = command.ExecuteReader())
                {
                    while (dataReader.Read())
                    {
                        KeyInfoBase key = GetKeyFromReader(dataReader);

                        postOrders.Add(key);
                    }
                }

                // Children go first, using the collected keys, and their count starts the running
                // total.
                deletedRecords = DeleteChildrenOf(postOrders, dbOperation);

                // Reuses the WHERE text and the parameters already attached to the command, so the
                // DELETE applies the same PostOrder condition as the SELECT.
                command.CommandText = string.Format("DELETE FROM {0} WHERE {1}",
                    DbManager.Instance.FormatTableName(this.TableName), keysWhereClauseA);
                
                Log.DebugFormat(LogFile.LogCategory.Debug, "Deleting paycheckDetails: {0}", Helpers.DumpCommandAndParameters(command));

                int rows = command.ExecuteNonQuery();
                // A changeset is captured only when at least one row was deleted and a recorder is
                // configured.
                if (rows > 0 && DbInstances.ChangesetRecorder != null)
                    DbInstances.ChangesetRecorder.CaptureChangeset(command, TableName, dbOperation);

                deletedRecords += rows;
            }

            // The logged count includes the deleted children as well as the detail rows.
            Log.DebugFormat(LogFile.LogCategory.Database, "Deleted {0} paycheckDetails.", deletedRecords.ToString());

            return deletedRecords;
        }

        #endregion
    }
}
