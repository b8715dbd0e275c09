/*
 * Reads and writes general journal entry rows through the data-access framework, with queries
 * limited to rows whose "JrnlKey_Journal" column is 0. TransactionDLO handles the shared
 * transaction columns, and each group override here calls the base first and then adds the two
 * detail columns, HasPartner and IsReversed. Column names come from two parallel lookups, one
 * keyed by GJEntryProperty and one by property-name string. Keys are read back in the same order
 * LookupKeyColumnNames lists them. DeleteChildrenOf looks up the PostOrder values of the given
 * parents and hands them to GJEntryDetailDLO.Instance.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.ComponentModel;
using Sage.DALRONO.RALNONO.Framework.Common;
using Sage.DALRONO.RALNONO.Framework.DataAccess;
using Sage.DALRONO.RALNONO.Framework.DataTypes;
using Sage.Zenvato.Common;
using Sage.Zenvato.DataTypes;
using Sage.Zenvato.DataTypes.PropertyEnums;

namespace Sage.Zenvato.DataAccess
{
    /// <summary>
    /// Data-access object for general journal entries, used through the shared Instance rather than
    /// constructed directly.
    /// </summary>
    public class GJEntryDLO : TransactionDLO
    {
        #region Singleton
        /// <summary>
        /// Marked volatile so a thread reading s_DLO outside the lock in Instance sees a fully
        /// constructed object, which the double-checked locking below depends on.
        /// </summary>
        private static volatile GJEntryDLO s_DLO;
        /// <summary>
        /// Private lock object for creating the singleton, so outside code cannot lock on it.
        /// </summary>
        private static object s_syncRoot = new object();
        /// <summary>
        /// Lazily creates the single GJEntryDLO on first access and returns that same object on
        /// every later call.
        /// </summary>
        public static GJEntryDLO Instance
        {
            get
            {              
                // This first check skips the lock once the instance exists, so the common path
                // takes no lock.
                if (s_DLO == null)
                {
                    lock (s_syncRoot)
                    {  
                        // This second check, made under the lock, stops two threads that both
                        // passed the first check from each creating an instance.
                        if (s_DLO == null)
                            s_DLO = new GJEntryDLO();  
                    }
                }
                return s_DLO;
            }
        }
        #endregion //Singleton

        #region Constructor
        /// <summary>
        /// Protected so outside code must go through Instance, while derived classes can still
        /// construct it.
        /// </summary>
        protected GJEntryDLO() { }
        #endregion //Constructor

        #region EntityDLO override methods
        /// <summary>
        /// Restrict data to General Journal Type (only)
        /// </summary>
        protected override string WhereFilter
        {
            get
            {
                // Builds the filter text from the mapped column name, for example
                // "\"JrnlKey_Journal\" = 0". Renaming that column in ColumnNameFromEnum changes
                // this filter too.
                return string.Format("\"{0}\" = {1}", ColumnNameFromEnum(GJEntryProperty.JournalKey_Journal), (ushort)0);
            }
        }

        /// <summary>
        /// The casts to GJEntryDHO in AppendValueParameter, FillDHOFromReader and the parameter
        /// methods rely on this factory returning that type.
        /// </summary>
        public override EntityDHO CreateDHO()
        {
            return new GJEntryDHO();
        }

        /// <summary>
        /// Maps each GJEntryProperty to its column. Most names match the property, but Revision
        /// maps to LastUpdateCounter, LastSavedAt to LastPostedAt, LedgerKey_Date to
        /// TransactionDate and LedgerKey_RecordNumber to CustVendId. Any change here must also be
        /// made in ColumnNameFromProperty.
        /// </summary>
        public override string ColumnNameFromEnum(Enum value)
        {
            // Stays null when no case matches, so an unlisted property gives the caller a null
            // column name, not an exception.
            string columnName = null;
            switch ((GJEntryProperty)value)
            {
                case GJEntryProperty.GLAcntNumber:
                    columnName = "GLAcntNumber";
                    break;
                case GJEntryProperty.IsBegBal:
                    columnName = "IsBegBal";
                    break;
                case GJEntryProperty.JournalGUID:
                    columnName = "JournalGUID";
                    break;
                case GJEntryProperty.JournalKey_Journal:
                    columnName = "JrnlKey_Journal";
                    break;
                case GJEntryProperty.JournalKey_PartnerFlag:
                    columnName = "JrnlKey_Partner";
                    break;
                case GJEntryProperty.JournalKey_Period:
                    columnName = "JrnlKey_Per";
                    break;
                case GJEntryProperty.JournalKey_Shadow:
                    columnName = "JrnlKey_Shadow";
                    break;
                case GJEntryProperty.JournalKey_TransNo:
                    columnName = "JrnlKey_TrxNumber";
                    break;
                case GJEntryProperty.LedgerKey_Date:
                    columnName = "TransactionDate";
                    break;
                case GJEntryProperty.LedgerKey_Module:
                    columnName = "Module";
                    break;
                case GJEntryProperty.LedgerKey_RecordNumber:
                    columnName = "CustVendId";
                    break;
                case GJEntryProperty.MainAmount:
                    columnName = "MainAmount";
                    break;
                case GJEntryProperty.PostOrder:
                    columnName = "PostOrder";
                    break;
                case GJEntryProperty.RecurNumber:
                    columnName = "RecurNumber";
                    break;
                case GJEntryProperty.Recurr2:
                    columnName = "Recurr2";
                    break;
                case GJEntryProperty.Reference:
                    columnName = "Reference";
                    break;
                case GJEntryProperty.Revision:
                    columnName = "LastUpdateCounter";
                    break;
                case GJEntryProperty.SalesTaxCode:
                    columnName = "SalesTaxCode";
                    break;
                case GJEntryProperty.TrxIsPosted:
                    columnName = "TrxIsPosted";
                    break;
                case GJEntryProperty.TrxVoidedBy:
                    columnName = "TrxVoidedBy";
                    break;
                case GJEntryProperty.LastSavedAt:
                    columnName = "LastPostedAt";
                    break;
                case GJEntryProperty.ExtendedType:
                    columnName = "JrnlTypeEx";
                    break;
                case GJEntryProperty.JournalEx:
                    columnName = "JournalEx";
                    break;
                case GJEntryProperty.Description:
                    columnName = "Description";
                    break;
                case GJEntryProperty.HasPartner:
                    columnName = "HasPartner";
                    break;
                case GJEntryProperty.IsReversed:
                    columnName = "IsReversed";
                    break;
            }
            return columnName;
        }

        /// <summary>
        /// String-keyed twin of ColumnNameFromEnum. The match is exact and case-sensitive, and
        /// unknown names return null. Two keys differ from their enum members: "JournalKey_Partner"
        /// pairs with JournalKey_PartnerFlag and "JournalKey_TrxNumber" pairs with
        /// JournalKey_TransNo.
        /// </summary>
        public override string ColumnNameFromProperty(string propertyName)
        {
            string columnName = null;
            switch (propertyName)
            {
                case "GLAcntNumber":
                    columnName = "GLAcntNumber";
                    break;
                case "IsBegBal":
                    columnName = "IsBegBal";
                    break;
                case "JournalGUID":
                    columnName = "JournalGUID";
                    break;
                case "JournalKey_Journal":
                    columnName = "JrnlKey_Journal";
                    break;
                case "JournalKey_Partner":
                    columnName = "JrnlKey_Partner";
                    break;
                case "JournalKey_Period":
                    columnName = "JrnlKey_Per";
                    break;
                case "JournalKey_Shadow":
                    columnName = "JrnlKey_Shadow";
                    break;
                case "JournalKey_TrxNumber":
                    columnName = "JrnlKey_TrxNumber";
                    break;
                case "LedgerKey_Date":
                    columnName = "TransactionDate";
                    break;
                case "LedgerKey_Module":
                    columnName = "Module";
                    break;
                case "LedgerKey_RecordNumber":
                    columnName = "CustVendId";
                    break;
                case "MainAmount":
                    columnName = "MainAmount";
                    break;
                case "PostOrder":
                    columnName = "PostOrder";
                    break;
                case "RecurNumber":
                    columnName = "RecurNumber";
                    break;
                case "Recurr2":
                    columnName = "Recurr2";
                    break;
                case "Reference":
                    columnName = "Reference";
                    break;
                case "Revision":
                    columnName = "LastUpdateCounter";
                    break;
                case "SalesTaxCode":
                    columnName = "SalesTaxCode";
                    break;
                case "TrxIsPosted":
                    columnName = "TrxIsPosted";
                    break;
                case "TrxVoidedBy":
                    columnName = "TrxVoidedBy";
                    break;
                case "LastSavedAt":
                    columnName = "LastPostedAt";
                    break;
                case "ExtendedType":
                    columnName = "JrnlTypeEx";
                    break;
                case "JournalEx":
                    columnName = "JournalEx";
                    break;
                case "Description":
                    columnName = "Description";
                    break;
                case "HasPartner":
                    columnName = "HasPartner";
                    break;
                case "IsReversed":
                    columnName = "IsReversed";
                    break;
            }
            return columnName;
        }

        /// <summary>
        /// Creates one typed parameter holding the DHO's current value of the property named by
        /// sortOrder. Each case sets the DbType, and the Size, Precision or Scale where needed, to
        /// match the column. The parameter is only named and added to the command after the switch,
        /// so an unknown property throws before the command is changed.
        /// </summary>
        protected override IDbDataParameter AppendValueParameter(IDbCommand command, string parameterName, PropertySortOrder sortOrder, EntityDHO dho)
        {
            // The cast throws InvalidCastException if the framework passes a DHO of another type.
            GJEntryDHO myDHO = (GJEntryDHO)dho;

            IDbDataParameter parameter = command.CreateParameter();

            switch ((GJEntryProperty)sortOrder.Property)
            {
                case GJEntryProperty.GLAcntNumber:
                    parameter.Value = myDHO.GLAcntNumber;
                    parameter.DbType = DbType.Int32;
                    break;
                case GJEntryProperty.IsBegBal:
                    parameter.Value = myDHO.IsBegBal;
                    parameter.DbType = DbType.Byte;
                    break;
                case GJEntryProperty.JournalGUID:
                    // The Guid is sent as its 16-byte array form, which is why the Size is set to
                    // 16 as binary.
                    parameter.Value = myDHO.JournalGUID.ToByteArray();
                    parameter.DbType = DbType.Binary;
                    parameter.Size = 16;
                    break;
                case GJEntryProperty.JournalKey_Journal:
                    // Journal, Period and JournalEx are sent as UInt16, while Shadow and Partner
                    // are sent as Byte. This mirrors the widths GetKeyFromReader reads them back
                    // with.
                    parameter.Value = myDHO.JournalKey.Journal;
                    parameter.DbType = DbType.UInt16;
                    break;
                case GJEntryProperty.JournalKey_PartnerFlag:
                    parameter.Value = myDHO.JournalKey.Partner;
                    parameter.DbType = DbType.Byte;
                    break;
                case GJEntryProperty.JournalKey_Period:
                    parameter.Value = myDHO.JournalKey.Period;
                    parameter.DbType = DbType.UInt16;
                    break;
                case GJEntryProperty.JournalKey_Shadow:
                    parameter.Value = myDHO.JournalKey.Shadow;
                    parameter.DbType = DbType.Byte;
                    break;
                case GJEntryProperty.JournalKey_TransNo:
                    parameter.Value = myDHO.JournalKey.TrxNumber;
                    parameter.DbType = DbType.UInt32;
                    break;
                case GJEntryProperty.LedgerKey_Date:
                    parameter.Value = myDHO.LedgerKey.Date;
                    parameter.DbType = DbType.Date;
                    break;
                case GJEntryProperty.LedgerKey_Module:
                    parameter.Value = myDHO.LedgerKey.Module;
                    parameter.DbType = DbType.String;
                    // The module is a one-character string column.
                    parameter.Size = 1;
                    break;
                case GJEntryProperty.LedgerKey_RecordNumber:
                    parameter.Value = myDHO.LedgerKey.RecordNumber;
                    parameter.DbType = DbType.UInt32;
                    break;
                case GJEntryProperty.MainAmount:
                    parameter.Value = myDHO.MainAmount;
                    parameter.DbType = DbType.Decimal;
                    // Precision 39 with scale 19 leaves 20 digits before the decimal point.
                    parameter.Precision = 39;
                    parameter.Scale = 19;
                    break;
                case GJEntryProperty.PostOrder:
                    parameter.Value = myDHO.PostOrder;
                    parameter.DbType = DbType.Int32;
                    break;
                case GJEntryProperty.RecurNumber:
                    parameter.Value = myDHO.RecurNumber;
                    parameter.DbType = DbType.UInt32;
                    break;
                case GJEntryProperty.Recurr2:
                    parameter.Value = myDHO.Recurr2;
                    parameter.DbType = DbType.UInt16;
                    break;
                case GJEntryProperty.Reference:
                    parameter.Value = myDHO.Reference;
                    parameter.DbType = DbType.String;
                    // The string lengths differ per column: Reference allows 20, SalesTaxCode 8
                    // and Description 30.
                    parameter.Size = 20;
                    break;
                case GJEntryProperty.Revision:
                    parameter.Value = myDHO.Revision;
                    parameter.DbType = DbType.UInt32;
                    break;
                case GJEntryProperty.SalesTaxCode:
                    parameter.Value = myDHO.SalesTaxCode;
                    parameter.DbType = DbType.String;
                    parameter.Size = 8;
                    break;
                case GJEntryProperty.TrxIsPosted:
                    parameter.Value = myDHO.TrxIsPosted;
                    parameter.DbType = DbType.Byte;
                    break;
                case GJEntryProperty.TrxVoidedBy:
                    parameter.Value = myDHO.TrxVoidedBy;
                    parameter.DbType = DbType.UInt32;
                    break;
                case GJEntryProperty.LastSavedAt:
                    parameter.Value = myDHO.LastSavedAt;
                    parameter.DbType = DbType.DateTime;
                    break;
                case GJEntryProperty.ExtendedType:
                    parameter.Value = myDHO.ExtendedType;
                    parameter.DbType = DbType.UInt32;
                    break;
                case GJEntryProperty.JournalEx:
                    parameter.Value = myDHO.JournalEx;
                    parameter.DbType = DbType.UInt16;
                    break;
                case GJEntryProperty.Description:
                    parameter.Value = myDHO.Description;
                    parameter.DbType = DbType.String;
                    parameter.Size = 30;
                    break;
                case GJEntryProperty.HasPartner:
                    parameter.Value = myDHO.HasPartner;
                    // The boolean flags use DbType.Byte, the same as the insert and update
                    // parameters further down.
                    parameter.DbType = DbType.Byte;
                    break;
                case GJEntryProperty.IsReversed:
                    parameter.Value = myDHO.IsReversed;
                    parameter.DbType = DbType.Byte;
                    break;
                default:
                    // Reached for any property without a case above, so sorting by a new property
                    // needs a case here as well as in the column maps.
                    throw new InvalidCastException("Unknown property given.");
            }

            parameter.ParameterName = parameterName;
            command.Parameters.Add(parameter);
            return parameter;
        }

        /// <summary>
        /// Returns the columns that make up a key of the given shape. For the five-part key the
        /// order shadow, journal, period, transaction number, partner must match the KeyInfo type
        /// arguments and the ordinals 0 to 4 read in GetKeyFromReader.
        /// </summary>
        protected override string[] LookupKeyColumnNames(KeyInfoBase key)
        {
            string[] colNames = null;
            if (key is KeyInfo<ushort, JournalType, uint, uint, ushort>)
            {
                colNames = new string[] { 
                    "JrnlKey_Shadow",
                    "JrnlKey_Journal",
                    "JrnlKey_Per",
                    "JrnlKey_TrxNumber",
                    "JrnlKey_Partner" };
            }
            else if (key is KeyInfo<int>)
            {
                // Single int keys identify an entry by its PostOrder. DeleteChildrenOf builds keys
                // of this shape.
                colNames = new string[] { "PostOrder" };
            }
            else if (key is KeyInfo<Guid>)
            {
                colNames = new string[] { "JournalGUID" };
            }
            else
            {
                // The error is logged before throwing so a bad key type is recorded even if the
                // caller swallows the exception.
                Log.Error(LogFile.LogCategory.Database, "Bad key type given for GJEntry");
                throw new ArgumentException("Unknown key type", "key");
            }

            return colNames;
        }

        /// <summary>
        /// Rebuilds the five-part key from a row selected with the columns in LookupKeyColumnNames
        /// order. Shadow and partner are read as bytes and widened, and the period is read as
        /// UInt16 but stored in a uint.
        /// </summary>
        protected override KeyInfoBase GetKeyFromReader(IDataRecord reader, KeyInfoBase keyInfoType)
        {
            KeyInfoBase key;
            if (keyInfoType is KeyInfo<ushort, JournalType, uint, uint, ushort>)
            {
                // Reading by fixed ordinal assumes the select put the key columns first, in
                // exactly the LookupKeyColumnNames order.
                ushort shadow = EntityDLO.GetByte(reader, 0);
                JournalType journal = (JournalType)EntityDLO.GetUInt16(reader, 1);
                uint period = EntityDLO.GetUInt16(reader, 2);
                uint transaction = EntityDLO.GetUInt32(reader, 3);
                ushort partner = EntityDLO.GetByte(reader, 4);
                key = new KeyInfo<ushort, JournalType, uint, uint, ushort>(shadow, journal, period, transaction, partner);
            }
            else // let the base class handle the C2 or GUID key cases
            {
                key = base.GetKeyFromReader(reader, keyInfoType);
            }
            return key;
        }

        /// <summary>
        /// General method to populate the properties of a DHO with data from a reader
        /// </summary>
        protected override void FillDHOFromReader(int groupNumber, IDataRecord record, EntityDHO baseDHO, ref int currentColumn)
        {
            // The base fills its own columns first and advances currentColumn past them. The reads
            // below therefore rely on the select listing the base fields first and then HasPartner
            // and IsReversed, as SelectFieldsForGroup builds it.
            base.FillDHOFromReader(groupNumber, record, baseDHO, ref currentColumn);

            GJEntryDHO myDHO = (GJEntryDHO)baseDHO;

            switch ((GJEntryPropertyGroup)groupNumber)
            {
                case GJEntryPropertyGroup.GroupDetail:
                    // Each read post-increments currentColumn, so HasPartner and IsReversed use
                    // two consecutive ordinals and leave the cursor after them.
                    myDHO.HasPartner = EntityDLO.GetBooleanByte(record, currentColumn++);
                    myDHO.IsReversed = EntityDLO.GetBooleanByte(record, currentColumn++);
                    // Set after all fields are filled, so the values just loaded are not counted
                    // as changes.
                    myDHO.IsUnchanged = true;
                    break;
                default:
                    // Only GroupDetail is supported. Any other group throws, even though the base
                    // has already filled its part of the DHO.
                    throw new ApplicationException(string.Format("Group {0} is not supported by {1}.", groupNumber.ToString(), this.GetType().Name));
            }
        }

        /// <summary>
        /// Appends the detail columns to the base field list. For example, a base list of "\"A\",
        /// \"B\"" becomes "\"A\", \"B\", \"HasPartner\", \"IsReversed\"".
        /// </summary>
        protected override string SelectFieldsForGroup(int groupNumber)
        {
            string fields = base.SelectFieldsForGroup(groupNumber);
            // The separator is added only when the base returned fields. If it returned null or
            // empty, the result is just the two detail columns, since appending to a null string
            // in C# yields the appended text.
            if (fields != null && fields.Length > 0)
                fields += ", ";

            switch ((GJEntryPropertyGroup)groupNumber)
            {
                case GJEntryPropertyGroup.GroupDetail:
                    fields += "\"HasPartner\", \"IsReversed\"";
                    break;
                default:
                    throw new ApplicationException(string.Format("Group {0} is not supported by {1}.", groupNumber.ToString(),this.GetType().Name));
            }

            return fields;
        }

        /// <summary>
        /// Adds the insert parameters: the base transaction parameters first, then :HasPartner and
        /// :IsReversed as bytes.
        /// </summary>
        protected override void AddInsertCommandParametersForDHO(EntityDHO baseDHO, IDbCommand command, DbOperationContext dbOperation, bool isReusingCmd)
        {
            // first add the base DLO's parameters
            base.AddInsertCommandParametersForDHO(baseDHO, command, dbOperation, isReusingCmd);

            IDbDataParameter param;

            GJEntryDHO myDHO = (GJEntryDHO)baseDHO;

            // using Byte instead of Boolean because of an SQLG caching issue: SQL not identical generates invalid cache entry
            param = AddParameter(command, isReusingCmd, ":HasPartner", DbType.Byte, myDHO.HasPartner);
            param = AddParameter(command, isReusingCmd, ":IsReversed", DbType.Byte, myDHO.IsReversed);
        }

        /// <summary>
        /// Update parameters are added in the same order as the "?" markers from
        /// GetUpdateColumnsForGroup: base columns, then HasPartner, then IsReversed. Positional
        /// markers bind by order, so reordering either method would swap values.
        /// </summary>
        protected override void AddUpdateCommandParametersForDHO(int groupNumber, EntityDHO baseDHO, IDbCommand command, DbOperationContext dbOperation, bool isReusingCmd)
        {
            base.AddUpdateCommandParametersForDHO(groupNumber, baseDHO, command, dbOperation, isReusingCmd);

            IDbDataParameter param;
            GJEntryDHO myDHO = (GJEntryDHO)baseDHO;
 
            switch ((GJEntryPropertyGroup)groupNumber)
            {
                case GJEntryPropertyGroup.GroupDetail:
                    // using Byte instead of Boolean because of an SQLG caching issue: SQL not identical generates invalid cache entry
                    param = AddParameter(command, isReusingCmd, ":HasPartner", DbType.Byte, myDHO.HasPartner);
                    param = AddParameter(command, isReusingCmd, ":IsReversed", DbType.Byte, myDHO.IsReversed);
                    break;
                default:
                    throw new ApplicationException(string.Format("Group {0} is not supported by {1}.", groupNumber.ToString(), this.GetType().Name));
            }
        }

        /// <summary>
        /// Builds the SET list for an update. For example, a base result of "\"A\" = ?" becomes
        /// "\"A\" = ?, \"HasPartner\" = ?, \"IsReversed\" = ?".
        /// </summary>
        protected override string GetUpdateColumnsForGroup(int groupNumber)
        {
            string columns = base.GetUpdateColumnsForGroup(groupNumber);
            // As in SelectFieldsForGroup, the comma is only added when the base produced columns.
            if (columns != null && columns.Length > 0)
                columns += ", ";

            switch ((GJEntryPropertyGroup)groupNumber)
            {
                case GJEntryPropertyGroup.GroupDetail:
                    columns += "\"HasPartner\" = ?, \"IsReversed\" = ?";
                    break;
                default:
                    throw new ApplicationException(string.Format("Group {0} is not supported by {1}.", groupNumber.ToString(), this.GetType().Name));
            }

            return columns;
        }

        /// <summary>
        /// Since the base version of this function was not designed to handle child tables, we need
        /// to do some work here to hook up the child DLO to the DHO.
        /// </summary>
        /// <param name="parentKeys">The keys of the entries whose children we need to delete</param>
        public override int DeleteChildrenOf(List<KeyInfoBase> parentKeys, DbOperationContext dbOperation)
        {
            // find the post orders of the given parent entries
            int affectedCount = 0;

            // With an empty key list no query runs and the method returns 0.
            if (parentKeys.Count > 0)
            {
                Log.Debug(LogFile.LogCategory.Database, "Deleting children of GJEntry parents");

                // Collects the PostOrder of every matching parent row as KeyInfo<int>, the key
                // shape GJEntryDetailDLO receives.
                List<KeyInfoBase> postOrders = new List<KeyInfoBase>();

                using (IDbCommand cmd = dbOperation.CreateCommand())
                {
                    System.Text.StringBuilder sb = new System.Text.StringBuilder();
                    // Selects only PostOrder from this entity's table, formatted through
                    // DbManager, and then narrows it by the parent keys.
                    sb.AppendFormat(@"SELECT ""PostOrder"" FROM {0}", DbManager.Instance.FormatTableName(TableName));

                    cmd.CommandType = CommandType.Text;
                    // Tracks the last key seen so the WHERE clause can be closed with
                    // AppendEndOfWhereClause after the loop.
                    KeyInfoBase lastKeyInfo = null;
                    bool firstKey = true;
                    foreach (KeyInfoBase keyInfo in parentKeys)
                    {
                        lastKeyInfo = keyInfo;
                        // AppendStartOfWhereClause runs while firstKey is true. firstKey is passed
                        // by reference to AppendKeyToWhereClause, so whether the opening is
                        // written only once depends on that method updating it.
                        if (firstKey)
                        {
                            AppendStartOfWhereClause(sb, keyInfo);
                        }
                        AppendKeyToWhereClause(sb, false, keyInfo, cmd, ref firstKey);
                    }
                    AppendEndOfWhereClause(sb, lastKeyInfo);
                    cmd.CommandText = sb.ToString();

                    // The pre- and post-execute hooks are called with DbOperationType.Delete,
                    // because this select is part of the delete operation.
                    PreExecuteCommand(DbOperationType.Delete, null, 0, dbOperation, cmd);
                    using (IDataReader reader = cmd.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            // Column 0 is the only selected column, PostOrder, read as Int32.
                            KeyInfo<int> postOrder = new KeyInfo<int>(EntityDLO.GetInt32(reader, 0));
                            postOrders.Add(postOrder);
                        }
                    }
                    // Called after the reader's using block has closed the reader.
                    PostExecuteCommand(DbOperationType.Delete, null, 0, dbOperation, cmd);
                }

                // If no parent row matched, the detail delete is skipped and 0 is returned.
                if (postOrders.Count > 0)
                {
                    // Passes this DLO's runtime type along with the collected post orders. The
                    // returned count covers only the detail rows removed, not the parent entries.
                    affectedCount += GJEntryDetailDLO.Instance.DeleteForParents(this.GetType(), postOrders, dbOperation);
                }
            }
            return affectedCount;
        }
        #endregion //EntityDLO override methods
    }
}
