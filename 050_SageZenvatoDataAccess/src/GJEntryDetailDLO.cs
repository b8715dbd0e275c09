/*
 * Maps general journal detail rows between GJEntryDetailDHO objects and their table: property
 * names and enum values to column names, property values to typed command parameters, and parent
 * keys to deletes. A single instance, reached through Instance, serves every caller. Deleting
 * under general journal entries goes through DeleteForGJEntryParents, which selects the matching
 * detail keys by PostOrder, deletes their own children through DeleteChildrenOf, and then deletes
 * the detail rows with the same filter and parameters. ResolveParentRelationships links a detail
 * to a GJEntryDHO parent by copying its PostOrder, the same column the delete filter matches on.
 */
using PropertyEnums = Sage.Zenvato.DataTypes.PropertyEnums;
namespace Sage.Zenvato.DataAccess {
    using System;
    using System.Data;
    using System.Collections.Generic;
    using System.Text;
    using Sage.DALRONO.RALNONO.Framework.Common.Collections;
    using Sage.DALRONO.RALNONO.Framework.DataAccess;
    using Sage.DALRONO.RALNONO.Framework.Common;
    using Sage.DALRONO.RALNONO.Framework.DataTypes;
    using Sage.Zenvato.DataTypes;

    public class GJEntryDetailDLO : TransactionDetailDLO {
        /// <summary>
        /// Created on the first read of Instance and then returned on every later read.
        /// </summary>
        private static GJEntryDetailDLO s_DLO;

        /// <summary>
        /// Protected so that outside code goes through Instance, while subclasses can still
        /// construct it.
        /// </summary>
        protected GJEntryDetailDLO() {}

        protected override string WhereFilter {
            get {
                // Builds a filter of the Journal column name in double quotes compared with 0,
                // giving "Journal" = 0.
                return String.Format("\"{0}\" = {1}", ColumnNameFromEnum(PropertyEnums.GJEntryDetailProperty.Journal), 0);
            }
        }

        public override EntityDHO CreateDHO() {
            return new GJEntryDetailDHO();
        }

        /// <summary>
        /// Most column names match the enum member, but GUID maps to rGUID, Revision to
        /// LastUpdateCounter, and IncludeinGL to IncludeInGL. Any value without a case returns
        /// null.
        /// </summary>
        public override string ColumnNameFromEnum(Enum value) {
            string name = null;
            PropertyEnums.GJEntryDetailProperty prop = (PropertyEnums.GJEntryDetailProperty)value;
            switch (prop)
            {
                case PropertyEnums.GJEntryDetailProperty.Amount: name = "Amount"; break;
                case PropertyEnums.GJEntryDetailProperty.DateCleared: name = "DateCleared"; break;
                case PropertyEnums.GJEntryDetailProperty.DistNumber: name = "DistNumber"; break;
                case PropertyEnums.GJEntryDetailProperty.GLAcntNumber: name = "GLAcntNumber"; break;
                case PropertyEnums.GJEntryDetailProperty.GUID: name = "rGUID"; break;
                case PropertyEnums.GJEntryDetailProperty.IncludeinGL: name = "IncludeInGL"; break;
                case PropertyEnums.GJEntryDetailProperty.Journal: name = "Journal"; break;
                case PropertyEnums.GJEntryDetailProperty.PostOrder: name = "PostOrder"; break;
                case PropertyEnums.GJEntryDetailProperty.Revision: name = "LastUpdateCounter"; break;
                case PropertyEnums.GJEntryDetailProperty.RowDate: name = "RowDate"; break;
                case PropertyEnums.GJEntryDetailProperty.RowDescription: name = "RowDescription"; break;
                case PropertyEnums.GJEntryDetailProperty.RowNumber: name = "RowNumber"; break;
                case PropertyEnums.GJEntryDetailProperty.RowType: name = "RowType"; break;
                case PropertyEnums.GJEntryDetailProperty.CostRecordNumber: name = "CostRecordNumber"; break;
                case PropertyEnums.GJEntryDetailProperty.JobRecordNumber: name = "JobRecordNumber"; break;
                case PropertyEnums.GJEntryDetailProperty.PhaseRecordNumber: name = "PhaseRecordNumber"; break;
                case PropertyEnums.GJEntryDetailProperty.JournalRowEx: name = "JournalRowEx"; break;
                case PropertyEnums.GJEntryDetailProperty.LinkJournalRowEx: name = "LinkJournalRowEx"; break;
            }
            return name;
        }

        /// <summary>
        /// Must stay in step with ColumnNameFromEnum: the same eighteen names map to the same
        /// columns, and an unknown name returns null.
        /// </summary>
        public override string ColumnNameFromProperty(string propertyName) {
            string name = null;
            switch ( propertyName ) {
                case "Amount": name = "Amount"; break;
                case "DateCleared": name = "DateCleared"; break;
                case "DistNumber": name = "DistNumber"; break;
                case "GLAcntNumber": name = "GLAcntNumber"; break;
                case "GUID": name = "rGUID"; break;
                case "IncludeinGL": name = "IncludeInGL"; break;
                case "Journal": name = "Journal"; break;
                case "PostOrder": name = "PostOrder"; break;
                case "Revision": name = "LastUpdateCounter"; break;
                case "RowDate": name = "RowDate"; break;
                case "RowDescription": name = "RowDescription"; break;
                case "RowNumber": name = "RowNumber"; break;
                case "RowType": name = "RowType"; break;
                case "CostRecordNumber": name = "CostRecordNumber"; break;
                case "JobRecordNumber": name = "JobRecordNumber"; break;
                case "PhaseRecordNumber": name = "PhaseRecordNumber"; break;
                case "JournalRowEx": name = "JournalRowEx"; break;
                case "LinkJournalRowEx": name = "LinkJournalRowEx"; break;
            }
            return name;
        }

        /// <summary>
        /// Creates one parameter holding the detail's value for the property named in sortOrder,
        /// types it for the database, names it, and adds it to the command before returning it.
        /// </summary>
        protected override IDbDataParameter AppendValueParameter(IDbCommand command, string parameterName, PropertySortOrder sortOrder, EntityDHO dho) {
            // Dependencies:
            GJEntryDetailDHO details = (GJEntryDetailDHO)dho;
            // Action:
            IDbDataParameter valueParameter = command.CreateParameter();
            switch ( (PropertyEnums.GJEntryDetailProperty)sortOrder.Property ) {
                case PropertyEnums.GJEntryDetailProperty.Amount:
                    valueParameter.Value = details.Amount;
                    valueParameter.DbType = DbType.Decimal;
                    // Precision 39 with scale 19 leaves 20 digits before the decimal point for
                    // Amount.
                    valueParameter.Precision = 39;
                    valueParameter.Scale = 19;
                    break;
                case PropertyEnums.GJEntryDetailProperty.DateCleared:
                    valueParameter.Value = details.DateCleared;
                    valueParameter.DbType = DbType.Date;
                    break;
                case PropertyEnums.GJEntryDetailProperty.DistNumber:
                    valueParameter.Value = details.DistNumber;
                    valueParameter.DbType = DbType.Int16;
                    break;
                case PropertyEnums.GJEntryDetailProperty.GLAcntNumber:
                    valueParameter.Value = details.GLAcntNumber;
                    valueParameter.DbType = DbType.Int32;
                    break;
                case PropertyEnums.GJEntryDetailProperty.GUID:
                    // The Guid is sent as its 16-byte array form in a binary parameter, not as a
                    // Guid value.
                    valueParameter.Value = details.GUID.ToByteArray();
                    valueParameter.DbType = DbType.Binary;
                    valueParameter.Size = 16;
                    break;
                case PropertyEnums.GJEntryDetailProperty.Journal:
                    valueParameter.Value = details.Journal;
                    valueParameter.DbType = DbType.Int32;
                    break;
                case PropertyEnums.GJEntryDetailProperty.PostOrder:
                    valueParameter.Value = details.PostOrder;
                    // PostOrder and Revision are the only properties sent as unsigned 32-bit
                    // values.
                    valueParameter.DbType = DbType.UInt32;
                    break;
                case PropertyEnums.GJEntryDetailProperty.Revision:
                    valueParameter.Value = details.Revision;
                    valueParameter.DbType = DbType.UInt32;
                    break;
                case PropertyEnums.GJEntryDetailProperty.RowDate:
                    valueParameter.Value = details.RowDate;
                    valueParameter.DbType = DbType.Date;
                    break;
                case PropertyEnums.GJEntryDetailProperty.RowDescription:
                    valueParameter.Value = details.RowDescription;
                    valueParameter.DbType = DbType.String;
                    // RowDescription is sent as a string with its parameter size set to 160.
                    valueParameter.Size = 160;
                    break;
                case PropertyEnums.GJEntryDetailProperty.RowNumber:
                    valueParameter.Value = details.RowNumber;
                    valueParameter.DbType = DbType.Int16;
                    break;
                case PropertyEnums.GJEntryDetailProperty.RowType:
                    valueParameter.Value = details.RowType;
                    valueParameter.DbType = DbType.Int32;
                    break;
                case PropertyEnums.GJEntryDetailProperty.CostRecordNumber:
                    valueParameter.Value = details.CostRecordNumber;
                    valueParameter.DbType = DbType.Int32;
                    break;
                case PropertyEnums.GJEntryDetailProperty.JobRecordNumber:
                    valueParameter.Value = details.JobRecordNumber;
                    valueParameter.DbType = DbType.Int32;
                    break;
                case PropertyEnums.GJEntryDetailProperty.PhaseRecordNumber:
                    valueParameter.Value = details.PhaseRecordNumber;
                    valueParameter.DbType = DbType.Int32;
                    break;
                case PropertyEnums.GJEntryDetailProperty.JournalRowEx:
                    valueParameter.Value = details.JournalRowEx;
                    valueParameter.DbType = DbType.Int32;
                    break;
                case PropertyEnums.GJEntryDetailProperty.LinkJournalRowEx:
                    valueParameter.Value = details.LinkJournalRowEx;
                    valueParameter.DbType = DbType.Int32;
                    break;
                default:
                    // Any property without a case here ends in this exception, IncludeinGL
                    // included, even though both column maps know it.
                    throw new InvalidCastException("Unknown property given.");
            }
            valueParameter.ParameterName = parameterName;
            command.Parameters.Add(valueParameter);
            return valueParameter;
        }

        public override void ResolveParentRelationships(EntityDHO parent, EntityDHO child) {
            // Dependencies:
            GJEntryDetailDHO detail = (GJEntryDetailDHO)child;
            // Only a GJEntryDHO parent is handled here; a detail under any other parent gets its
            // keys from the base class.
            if ( parent is GJEntryDHO ) {
                // Action:
                GJEntryDHO parentGJEntry = parent as GJEntryDHO;
                // ... copy relationship keys:
                detail.PostOrder = parentGJEntry.PostOrder;
            }
            else {
                base.ResolveParentRelationships(parent, child);
            }
        }

        // For particular parents, child dependents must be deleted first using special logic.
        public override int DeleteForParents(Type parentDLOType, List<KeyInfoBase> parentKeys, DbOperationContext dbOperation) {
            // An empty key list returns 0 without creating a command or checking the parent type.
            int count = 0;
            // Dependencies:
            if ( parentKeys.Count != 0 ) {
                // Action:
                if ( parentDLOType == typeof(GJEntryDLO) || parentDLOType.IsSubclassOf(typeof(GJEntryDLO)) ) {
                    // GJEntryDLO and any subclass of it take the custom path; any other parent
                    // type throws.
                    count = this.DeleteForGJEntryParents(parentKeys, dbOperation);
                }
                else {
                    throw new InvalidOperationException("Trying to delete gJEntryDetails for unknown parent type.");
                }
            }
            return count;
        }

        // Performance tweaked to avoid created and populating DHOs for every line.
        protected int DeleteForGJEntryParents(List<KeyInfoBase> parentKeys, DbOperationContext dbOperation) {
            Log.Debug(LogFile.LogCategory.Database, "Deleting gJEntryDetails for GJEntry parents");
            // Collects the primary keys of the detail rows found under the given parents, so their
            // own children can be deleted before the rows themselves.
            List<KeyInfoBase> keyList = new List<KeyInfoBase>();
            int count = 0;
            using ( IDbCommand command = dbOperation.CreateCommand() ) {
                command.CommandType = CommandType.Text;
                StringBuilder whereClause = new StringBuilder();
                for ( int i = 0; i < parentKeys.Count; i++ ) {
                    // Each parent key must be a KeyInfo<int>; another key type makes this cast
                    // throw.
                    KeyInfo<int> keyInfo = (KeyInfo<int>)(parentKeys[i]);
                    if ( i != 0 ) {
                        // For two keys the clause reads as the PostOrder identifier =? OR ( the
                        // PostOrder identifier =?), with only the second and later terms wrapped
                        // in parentheses.
                        whereClause.Append(" OR (");
                    }
                    string parameterName = String.Format(":wh{0}", i.ToString());
                    whereClause.AppendFormat(" {0}=?", DbManager.Instance.FormatIdentifier("PostOrder"));
                    // The placeholders are bare ?, so values bind by position, and the parameters
                    // must be added in the same order as the terms they fill.
                    EntityDLO.AddParameter(command, false, parameterName, DbType.UInt32, (uint)keyInfo.Key);
                    if ( i != 0 ) {
                        whereClause.Append(")");
                    }
                }
                // ... to get all of the dependent children, we need to fetch the primary keys first:
                command.CommandText = String.Format("SELECT {0} FROM {1} WHERE {2}", 
                    PrimaryKeyColumnNames,
                    DbManager.Instance.FormatTableName(TableName),
                    whereClause);
                // Each returned row yields one key through GetKeyFromReader, using the columns
                // listed in PrimaryKeyColumnNames.
                using ( IDataReader reader = command.ExecuteReader() ) {
                    while ( reader.Read() ) {
                        KeyInfoBase key = GetKeyFromReader(reader);
                        keyList.Add(key);
                    }
                }
                // Children go first, and their deleted count starts the total returned to the
                // caller.
                count = this.DeleteChildrenOf(keyList, dbOperation);
                // ... and now delete the parents.
                command.CommandText = String.Format("DELETE FROM {0} WHERE {1}", 
                    DbManager.Instance.FormatTableName(TableName),
                    whereClause);
                Log.DebugFormat(LogFile.LogCategory.SQL, "Deleting gJEntryDetails: {0}", Helpers.DumpCommandAndParameters(command));
                // The delete reuses the same command, so the parameters added for the SELECT fill
                // the same placeholders again, and the rows deleted here add to the child count.
                count += command.ExecuteNonQuery();
            }
            Log.DebugFormat(LogFile.LogCategory.Database, "Deleted {0} gJEntryDetails.", count.ToString());
            return count;
        }

        /// <summary>
        /// Returns the shared instance that serves every caller, creating it only when none exists
        /// yet.
        /// </summary>
        public static GJEntryDetailDLO Instance {
            get {
                if ( s_DLO == null ) {
                    s_DLO = new GJEntryDetailDLO();
                }
                return s_DLO;
            }
        }
    }
}
