/*
 * Maps BOMItemsDHO objects to and from the "BOMItems" table through the base data-layer hooks,
 * using one lazily created shared instance. Reads select nine columns in a fixed order, and
 * FillDHOFromReader consumes them by position. Updates use "?" placeholders, and the where clause
 * matches on GUID plus LastUpdateCounter, so an update only hits a row whose counter has not
 * changed since it was loaded. After an insert, PostExecuteCommand reads the new record number
 * back from the command's first parameter. Only data group 0 is supported, and the group-specific
 * methods reject any other number with an ApplicationException.
 */
namespace Sage.Zenvato.DataAccess
{
    using System;
    using System.Collections;
    using System.Data;
    using Sage.Zenvato.DataTypes;
    using Sage.DALRONO.RALNONO.Framework.Common;
    using Sage.DALRONO.RALNONO.Framework.DataAccess;
    using Sage.DALRONO.RALNONO.Framework.DataTypes;
    using BOMItemsProperty = Sage.Zenvato.DataTypes.PropertyEnums.BOMItemsProperty;

    public class BOMItemsDLO : ZenvatoDLO
    {
        /// <summary>
        /// Volatile so that the double-checked lock in Instance publishes a fully constructed
        /// object to other threads.
        /// </summary>
        private static volatile BOMItemsDLO s_DLO;
        private static object s_syncRoot = new object();

        /// <summary>
        /// Protected, so callers obtain the object through Instance.
        /// </summary>
        protected BOMItemsDLO()
        {
        }

        public override string TableName
        {
            get
            {
                return "BOMItems";
            }
        }

        public override string RevisionColumnNames
        {
            get
            {
                // The counter compared in the where clause and incremented by each update.
                return "LastUpdateCounter";
            }
        }

        public override EntityDHO CreateDHO()
        {
            return new BOMItemsDHO();
        }

        /// <summary>
        /// Guid maps to the upper-case column "GUID" and Revision maps to "LastUpdateCounter". Enum
        /// values not listed fall through and return null. The cast assumes value is a
        /// BOMItemsProperty.
        /// </summary>
        public override string ColumnNameFromEnum(Enum value)
        {
            string str = null;
            switch (((BOMItemsProperty) value))
            {
                case BOMItemsProperty.AssemblyRecordNo:
                    str = "AssemblyRecordNo";
                    break;

                case BOMItemsProperty.ComponentNumber:
                    str = "ComponentNumber";
                    break;

                case BOMItemsProperty.ComponentRecordNo:
                    str = "ComponentRecordNo";
                    break;

                case BOMItemsProperty.EffectiveDate:
                    str = "EffectiveDate";
                    break;

                case BOMItemsProperty.Guid:
                    str = "GUID";
                    break;

                case BOMItemsProperty.QtyRequired:
                    str = "QtyRequired";
                    break;

                case BOMItemsProperty.RecordNumber:
                    str = "RecordNumber";
                    break;

                case BOMItemsProperty.RevisionNumber:
                    str = "RevisionNumber";
                    break;

                case BOMItemsProperty.Revision:
                    str = "LastUpdateCounter";
                    break;
            }
            return str;
        }

        /// <summary>
        /// Same mapping as ColumnNameFromEnum, keyed by property name. Unknown names return null
        /// rather than throwing, so callers must check the result.
        /// </summary>
        public override string ColumnNameFromProperty(string propertyName)
        {
            string str = null;
            switch (propertyName)
            {
                case "AssemblyRecordNo":
                    str = "AssemblyRecordNo";
                    break;

                case "EffectiveDate":
                    str = "EffectiveDate";
                    break;

                case "ComponentNumber":
                    str = "ComponentNumber";
                    break;

                case "RevisionNumber":
                    str = "RevisionNumber";
                    break;

                case "Guid":
                    str = "GUID";
                    break;

                case "QtyRequired":
                    str = "QtyRequired";
                    break;

                case "ComponentRecordNo":
                    str = "ComponentRecordNo";
                    break;

                case "RecordNumber":
                    str = "RecordNumber";
                    break;

                case "Revision":
                    str = "LastUpdateCounter";
                    break;
            }
            return str;
        }

        /// <summary>
        /// Binds the DHO's current value for the property chosen by sortOrder.Property, with a
        /// DbType matching its column. Any unlisted property throws before a parameter is added.
        /// </summary>
        protected override IDbDataParameter AppendValueParameter(IDbCommand command, string parameterName, PropertySortOrder sortOrder, EntityDHO dho)
        {
            BOMItemsDHO odho = (BOMItemsDHO) dho;
            IDbDataParameter parameter = command.CreateParameter();
            switch (((BOMItemsProperty) sortOrder.Property))
            {
                case BOMItemsProperty.AssemblyRecordNo:
                    parameter.Value = odho.AssemblyRecordNo;
                    parameter.DbType = DbType.UInt32;
                    break;

                case BOMItemsProperty.EffectiveDate:
                    parameter.Value = odho.EffectiveDate;
                    parameter.DbType = DbType.Date;
                    break;

                case BOMItemsProperty.ComponentNumber:
                    parameter.Value = odho.ComponentNumber;
                    parameter.DbType = DbType.UInt32;
                    break;

                case BOMItemsProperty.RevisionNumber:
                    parameter.Value = odho.RevisionNumber;
                    parameter.DbType = DbType.UInt32;
                    break;

                case BOMItemsProperty.Guid:
                    // The Guid is stored as binary, and Size 0x10 is the 16 bytes that ToByteArray
                    // produces.
                    parameter.Value = odho.Guid.ToByteArray();
                    parameter.DbType = DbType.Binary;
                    parameter.Size = 0x10;
                    break;

                case BOMItemsProperty.QtyRequired:
                    parameter.Value = odho.QtyRequired;
                    parameter.DbType = DbType.Decimal;
                    // Precision 0x27 is 39 digits and Scale 0x13 is 19 of them after the decimal
                    // point. Insert and update use the same settings.
                    parameter.Precision = 0x27;
                    parameter.Scale = 0x13;
                    break;

                case BOMItemsProperty.ComponentRecordNo:
                    parameter.Value = odho.ComponentRecordNo;
                    parameter.DbType = DbType.UInt32;
                    break;

                case BOMItemsProperty.RecordNumber:
                    parameter.Value = odho.RecordNumber;
                    parameter.DbType = DbType.Int32;
                    break;

                case BOMItemsProperty.Revision:
                    // Revision is inherited from the base DHO and maps to LastUpdateCounter.
                    parameter.Value = odho.Revision;
                    parameter.DbType = DbType.UInt32;
                    break;

                default:
                    throw new InvalidCastException("Unknown property given.");
            }
            parameter.ParameterName = parameterName;
            command.Parameters.Add(parameter);
            return parameter;
        }

        /// <summary>
        /// A KeyInfo&lt;int&gt; key looks rows up by RecordNumber, and a KeyInfo&lt;Guid&gt; key
        /// (the kind BOMItemsDHO.Key returns) by GUID. Any other key type is logged and rejected.
        /// </summary>
        protected override string[] LookupKeyColumnNames(KeyInfoBase key)
        {
            string[] strArray = null;
            if (key is KeyInfo<int>)
            {
                strArray = new string[] { "RecordNumber" };
                return strArray;
            }
            if (key is KeyInfo<Guid>)
            {
                strArray = new string[] { "GUID" };
                return strArray;
            }
            base.Log.Error(LogFile.LogCategory.DataAccess, "Bad key type given for BOMItems");
            throw new ArgumentException("Unknown key type", "key");
        }

        protected override void PostExecuteCommand(DbOperationType operation, EntityDHO dho, int groupNumber, DbOperationContext dbOperation, IDbCommand command)
        {
            base.PostExecuteCommand(operation, dho, groupNumber, dbOperation, command);
            if (operation == DbOperationType.Insert)
            {
                BOMItemsDHO item = (BOMItemsDHO) dho;
                // Only a newly added item in group 0 takes the generated record number.
                if ((groupNumber == 0) && item.IsAdded)
                {
                    // Expects the output ":RecordNumber" parameter at index 0;
                    // AddInsertCommandParametersForDHO adds it before its other fields. If the
                    // entry is not an IDbDataParameter, nothing is copied.
                    IDbDataParameter parameter = ((IList) command.Parameters)[0] as IDbDataParameter;
                    if (parameter != null)
                    {
                        // Convert.ToInt32 throws OverflowException for a value above
                        // Int32.MaxValue.
                        item.RecordNumber = Convert.ToInt32(parameter.Value);
                    }
                }
            }
        }

        protected override void FillDHOFromReader(int groupNumber, IDataRecord record, EntityDHO baseDHO, ref int currentColumn)
        {
            // The base reads any columns of its own first and advances currentColumn, so the reads
            // below start after them.
            base.FillDHOFromReader(groupNumber, record, baseDHO, ref currentColumn);
            BOMItemsDHO odho = (BOMItemsDHO) baseDHO;
            if (groupNumber != 0)
            {
                throw new ApplicationException(string.Format("Group {0} is not supported by {1}.", groupNumber.ToString(), base.GetType().Name));
            }
            // The order must match SelectFieldsForGroup exactly, because columns are read by
            // position. Moving one entry on only one side would load values into the wrong
            // properties.
            odho.AssemblyRecordNo = EntityDLO.GetUInt32(record, currentColumn++);
            odho.ComponentNumber = EntityDLO.GetUInt32(record, currentColumn++);
            odho.ComponentRecordNo = EntityDLO.GetUInt32(record, currentColumn++);
            odho.EffectiveDate = EntityDLO.GetNullableDateTime(record, currentColumn++);
            odho.Guid = EntityDLO.GetGuid(record, currentColumn++);
            odho.QtyRequired = EntityDLO.GetDecimal(record, currentColumn++);
            odho.RecordNumber = EntityDLO.GetInt32(record, currentColumn++);
            odho.RevisionNumber = EntityDLO.GetUInt32(record, currentColumn++);
            // The last column, LastUpdateCounter, becomes the loaded revision that later inserts
            // and updates rely on.
            odho.MyRevision.RevisionNumber = EntityDLO.GetUInt32(record, currentColumn++);
            // Set after every field is filled, so a freshly loaded object starts with no pending
            // changes.
            odho.IsUnchanged = true;
        }

        protected override string SelectFieldsForGroup(int groupNumber)
        {
            string baseIn = base.SelectFieldsForGroup(groupNumber);
            // The comma is added only when the base returned columns. A base list "A" gives "A,
            // \"AssemblyRecordNo\", …", while an empty one gives this list alone.
            if ((baseIn != null) && (baseIn.Length != 0))
            {
                baseIn = baseIn + ", ";
            }
            if (groupNumber != 0)
            {
                throw new ApplicationException(string.Format("Group {0} is not supported by {1}.", groupNumber.ToString(), base.GetType().Name));
            }
            return (baseIn + "\"AssemblyRecordNo\", \"ComponentNumber\", \"ComponentRecordNo\", \"EffectiveDate\", \"GUID\", \"QtyRequired\", \"RecordNumber\", \"RevisionNumber\", \"LastUpdateCounter\"");
        }

        protected override void AddInsertCommandParametersForDHO(EntityDHO baseDHO, IDbCommand command, DbOperationContext dbOperation, bool isReusingCmd)
        {
            base.AddInsertCommandParametersForDHO(baseDHO, command, dbOperation, isReusingCmd);
            BOMItemsDHO odho = (BOMItemsDHO) baseDHO;
            // The 0 is a placeholder for the output parameter. The database fills it, and
            // PostExecuteCommand copies it into RecordNumber.
            EntityDLO.AddParameter(command, isReusingCmd, ":RecordNumber", DbType.UInt32, 0).Direction = ParameterDirection.Output;
            EntityDLO.AddParameter(command, isReusingCmd, ":AssemblyRecordNo", DbType.UInt32, odho.AssemblyRecordNo);
            EntityDLO.AddParameter(command, isReusingCmd, ":EffectiveDate", DbType.Date, odho.EffectiveDate);
            EntityDLO.AddParameter(command, isReusingCmd, ":ComponentNumber", DbType.UInt32, odho.ComponentNumber);
            EntityDLO.AddParameter(command, isReusingCmd, ":RevisionNumber", DbType.UInt32, odho.RevisionNumber);
            EntityDLO.AddGuidParameter(command, isReusingCmd, ":GUID", odho.Guid);
            IDbDataParameter qtyParameter = EntityDLO.AddParameter(command, isReusingCmd, ":QtyRequired", DbType.Decimal, odho.QtyRequired);
            qtyParameter.Precision = 0x27;
            qtyParameter.Scale = 0x13;
            EntityDLO.AddParameter(command, isReusingCmd, ":ComponentRecordNo", DbType.UInt32, odho.ComponentRecordNo);
            // The insert stores the counter as the current revision plus one; for example, a
            // revision of 0 is written as 1.
            EntityDLO.AddParameter(command, isReusingCmd, ":LastUpdateCounter", DbType.UInt32, odho.MyRevision.RevisionNumber + 1);
        }

        protected override void AddUpdateCommandParametersForDHO(int groupNumber, EntityDHO baseDHO, IDbCommand command, DbOperationContext dbOperation, bool isReusingCmd)
        {
            base.AddUpdateCommandParametersForDHO(groupNumber, baseDHO, command, dbOperation, isReusingCmd);
            BOMItemsDHO odho = (BOMItemsDHO) baseDHO;
            if (groupNumber != 0)
            {
                throw new ApplicationException(string.Format("Group {0} is not supported by {1}.", groupNumber.ToString(), base.GetType().Name));
            }
            // Added in the same order as the columns in GetUpdateColumnsForGroup, since the
            // statement uses "?" placeholders.
            EntityDLO.AddParameter(command, isReusingCmd, ":AssemblyRecordNo", DbType.UInt32, odho.AssemblyRecordNo);
            EntityDLO.AddParameter(command, isReusingCmd, ":EffectiveDate", DbType.Date, odho.EffectiveDate);
            EntityDLO.AddParameter(command, isReusingCmd, ":ComponentNumber", DbType.UInt32, odho.ComponentNumber);
            EntityDLO.AddParameter(command, isReusingCmd, ":RevisionNumber", DbType.UInt32, odho.RevisionNumber);
            EntityDLO.AddGuidParameter(command, isReusingCmd, ":GUID", odho.Guid);
            IDbDataParameter qtyParameter = EntityDLO.AddParameter(command, isReusingCmd, ":QtyRequired", DbType.Decimal, odho.QtyRequired);
            qtyParameter.Precision = 0x27;
            qtyParameter.Scale = 0x13;
            EntityDLO.AddParameter(command, isReusingCmd, ":ComponentRecordNo", DbType.UInt32, odho.ComponentRecordNo);
            // Passes the loaded counter unchanged, and the SQL "?+1" does the increment. For
            // example, 5 is written back as 6.
            EntityDLO.AddParameter(command, isReusingCmd, ":LastUpdateCounter", DbType.UInt32, odho.MyRevision.RevisionNumber);
        }

        protected override void AddUpdateWhereParametersForDHO(int groupNumber, EntityDHO baseDHO, IDbCommand command, DbOperationContext dbOperation, bool isReusingCmd)
        {
            base.AddUpdateWhereParametersForDHO(groupNumber, baseDHO, command, dbOperation, isReusingCmd);
            BOMItemsDHO odho = (BOMItemsDHO) baseDHO;
            // The GUID and then the counter, matching the order of the two placeholders in
            // GetWhereClause.
            EntityDLO.AddGuidParameter(command, isReusingCmd, ":WhGUID", odho.Guid);
            // For group 0 the where counter is the loaded value. A row loaded at 5 is updated only
            // if it still holds 5, so a concurrent writer's change leaves no row matched.
            uint num = odho.MyRevision.RevisionNumber;
            if (0 < groupNumber)
            {
                num++;
            }
            EntityDLO.AddParameter(command, isReusingCmd, ":WhLastUpdateCounter", DbType.UInt32, num);
        }

        protected override string GetUpdateColumnsForGroup(int groupNumber)
        {
            string baseIn = base.GetUpdateColumnsForGroup(groupNumber);
            if ((baseIn != null) && (baseIn.Length != 0))
            {
                baseIn = baseIn + ", ";
            }
            if (groupNumber != 0)
            {
                throw new ApplicationException(string.Format("Group {0} is not supported by {1}.", groupNumber.ToString(), base.GetType().Name));
            }
            // LastUpdateCounter is set to the supplied counter plus one inside the statement
            // itself.
            return (baseIn + "\"AssemblyRecordNo\" = ?, \"EffectiveDate\" = ?, \"ComponentNumber\" = ?, \"RevisionNumber\" = ?, \"GUID\" = ?, \"QtyRequired\" = ?, \"ComponentRecordNo\" = ?, \"LastUpdateCounter\" = ?+1");
        }

        protected override string GetWhereClause()
        {
            string baseIn = base.GetWhereClause();
            string whereTemplate = "\"GUID\" = ? AND \"LastUpdateCounter\" = ?";
            if ((baseIn == null) || (baseIn.Length == 0))
            {
                baseIn = whereTemplate;
            }
            else
            {
                // Both conditions are parenthesised so that an OR in the base clause cannot loosen
                // the GUID and counter match.
                baseIn = string.Format("({0}) AND ({1})", baseIn, whereTemplate);
            }
            return baseIn;
        }

        public static BOMItemsDLO Instance
        {
            get
            {
                // Checked again inside the lock because another thread may have created the
                // instance while this one waited.
                if (s_DLO == null)
                {
                    lock (s_syncRoot)
                    {
                        if (s_DLO == null)
                        {
                            s_DLO = new BOMItemsDLO();
                        }
                    }
                }
                return s_DLO;
            }
        }
    }
}
