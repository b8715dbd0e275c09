using System;
using System.Collections.Generic;
using System.Text;
using System.Data;
using Sage.DALRONO.RALNONO.Framework.Common;
using Sage.DALRONO.RALNONO.Framework.Common.Collections;
using Sage.DALRONO.RALNONO.Framework.DataAccess;
using Sage.DALRONO.RALNONO.Framework.DataAccess.Collections;
using Sage.DALRONO.RALNONO.Framework.DataTypes;
using Sage.Zenvato.Common;
using Sage.Zenvato.DataTypes;
using PropertyEnums = Sage.Zenvato.DataTypes.PropertyEnums;

namespace Sage.Zenvato.DataAccess
{
    /// <summary>
    ///Class AssemblyAdjustmentDLO.
    /// </summary>
    public class AssemblyAdjustmentDLO : TransactionDLO
    {
        #region Constructors and cleanup

        protected AssemblyAdjustmentDLO()
            : base()
        { }

        #endregion // Constructors and cleanup


        #region Generic access methods

        /// <summary>
        /// Property to get the WHERE filter - limits the rows returned.
        /// </summary>
        protected override string WhereFilter
        {
            // Every query built from this filter only sees rows whose journal key is 8, so the
            // shared journal table yields only rows of this transaction kind. The value is cast to
            // UInt16 so it formats as a plain integer literal.
            get { return string.Format("\"{0}\" = {1}", this.ColumnNameFromEnum(PropertyEnums.AssemblyAdjustmentProperty.JournalKey_Journal), (UInt16)8); }
        }

        /// <summary>
        /// This method allocates an instance of the business rules object layer (DHO) that
        /// is associated with this data layer (DLO).
        /// </summary>
        /// <returns></returns>
        public override EntityDHO CreateDHO()
        {
            return new AssemblyAdjustmentDHO();
        }

        /// <summary>
        /// This method gets the name of the corresponding database column name or expression given
        /// an enumeration that contains the database column name or expression for this DLO.
        /// This method is particularly helpful (and generated) for database column enumeration values
        /// that are the database column name or expression; otherwise the developer must create
        /// a manual implementation of the database column enumeration to column name conversion methods.
        /// </summary>
        /// <param name="value">A valid database column name enumerator value for
        /// the database table/data source used for this DLO.</param>
        /// <returns>String database column name or valid expression</returns>
        public override string ColumnNameFromEnum(Enum value)
        {
            string columnName = null;
            // The cast assumes the enum passed belongs to AssemblyAdjustmentProperty. A value
            // outside the cases below falls through and returns null rather than throwing, so
            // callers must handle a null column name.
            switch((PropertyEnums.AssemblyAdjustmentProperty)value)
            {
                case PropertyEnums.AssemblyAdjustmentProperty.GLAcntNumber:
                    columnName = "GLAcntNumber";
                    break;
                case PropertyEnums.AssemblyAdjustmentProperty.IsBegBal:
                    columnName = "IsBegBal";
                    break;
                case PropertyEnums.AssemblyAdjustmentProperty.JournalGUID:
                    columnName = "JournalGUID";
                    break;
                // Several property names differ from their column names (JournalKey_Journal to
                // JrnlKey_Journal, Revision to LastUpdateCounter, LastSavedAt to LastPostedAt).
                // This switch and ColumnNameFromProperty must be kept in step with each other.
                case PropertyEnums.AssemblyAdjustmentProperty.JournalKey_Journal:
                    columnName = "JrnlKey_Journal";
                    break;
                case PropertyEnums.AssemblyAdjustmentProperty.JournalKey_Partner:
                    columnName = "JrnlKey_Partner";
                    break;
                case PropertyEnums.AssemblyAdjustmentProperty.JournalKey_Period:
                    columnName = "JrnlKey_Per";
                    break;
                case PropertyEnums.AssemblyAdjustmentProperty.JournalKey_Shadow:
                    columnName = "JrnlKey_Shadow";
                    break;
                case PropertyEnums.AssemblyAdjustmentProperty.JournalKey_TrxNumber:
                    columnName = "JrnlKey_TrxNumber";
                    break;
                // The ledger key's date and record number are stored in the TransactionDate and
                // CustVendId columns.
                case PropertyEnums.AssemblyAdjustmentProperty.LedgerKey_Date:
                    columnName = "TransactionDate";
                    break;
                case PropertyEnums.AssemblyAdjustmentProperty.LedgerKey_Module:
                    columnName = "Module";
                    break;
                case PropertyEnums.AssemblyAdjustmentProperty.LedgerKey_RecordNumber:
                    columnName = "CustVendId";
                    break;
                case PropertyEnums.AssemblyAdjustmentProperty.MainAmount:
                    columnName = "MainAmount";
                    break;
                case PropertyEnums.AssemblyAdjustmentProperty.PostOrder:
                    columnName = "PostOrder";
                    break;
                case PropertyEnums.AssemblyAdjustmentProperty.RecurNumber:
                    columnName = "RecurNumber";
                    break;
                case PropertyEnums.AssemblyAdjustmentProperty.Recurr2:
                    columnName = "Recurr2";
                    break;
                case PropertyEnums.AssemblyAdjustmentProperty.Reference:
                    columnName = "Reference";
                    break;
                case PropertyEnums.AssemblyAdjustmentProperty.Revision:
                    columnName = "LastUpdateCounter";
                    break;
                case PropertyEnums.AssemblyAdjustmentProperty.SalesTaxCode:
                    columnName = "SalesTaxCode";
                    break;
                case PropertyEnums.AssemblyAdjustmentProperty.TrxIsPosted:
                    columnName = "TrxIsPosted";
                    break;
                case PropertyEnums.AssemblyAdjustmentProperty.TrxVoidedBy:
                    columnName = "TrxVoidedBy";
                    break;
                case PropertyEnums.AssemblyAdjustmentProperty.LastSavedAt:
                    columnName = "LastPostedAt";
                    break;
                case PropertyEnums.AssemblyAdjustmentProperty.ExtendedType:
                    columnName = "JrnlTypeEx";
                    break;
                case PropertyEnums.AssemblyAdjustmentProperty.JournalEx:
                    columnName = "JournalEx";
                    break;
                case PropertyEnums.AssemblyAdjustmentProperty.Description:
                    columnName = "Description";
                    break;
                case PropertyEnums.AssemblyAdjustmentProperty.superRecordNumber:
                    columnName = "SuperRecordNumber";
                    break;
            }

            return columnName;
        }

        /// <summary>
        /// This method gets the name of the corresponding database column name or expression given
        /// an string that contains the DHO property name that maps to the database column.
        /// This method is particularly helpful (and generated) for database column enumeration values
        /// that are the database column name or expression; otherwise the developer must create
        /// a manual implementation of the database column enumeration to column name conversion methods.
        /// </summary>
        /// <param name="propertyName">A valid DHO property name for the database column/expression
        /// used for this DLO.</param>
        /// <returns>String database column name or valid expression</returns>
        public override string ColumnNameFromProperty(string propertyName)
        {
            string columnName = null;
            // String matching is case-sensitive and must use the exact DHO property names,
            // including the lowercase "superRecordNumber". An unrecognised name returns null.
            switch(propertyName)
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
                case "superRecordNumber":
                    columnName = "SuperRecordNumber";
                    break;
            }

            return columnName;
        }

        #endregion // Generic access methods


        #region Generated database methods

        /// <summary>
        /// This will be used to get additional parameters prior to execution.
        /// </summary>
        /// <param name="command">Command for the database operation.</param>
        /// <param name="parameterName">Fully qualified name of parameter.</param>
        /// <param name="sortOrder">Reference sort order.</param>
        /// <param name="dho">Reference DHO</param>
        /// <returns>Added parameter</returns>
        protected override IDbDataParameter AppendValueParameter(IDbCommand command, string parameterName, Sage.DALRONO.RALNONO.Framework.Common.PropertySortOrder sortOrder, EntityDHO dho)
        {
            // The cast throws InvalidCastException if the DHO is not an AssemblyAdjustmentDHO, as
            // does the default case for an unmapped property.
            AssemblyAdjustmentDHO propertyOwner = (AssemblyAdjustmentDHO)dho;
            IDbDataParameter parameter = command.CreateParameter();

            switch ((PropertyEnums.AssemblyAdjustmentProperty)sortOrder.Property)
            {
                case PropertyEnums.AssemblyAdjustmentProperty.GLAcntNumber:
                    parameter.Value = propertyOwner.GLAcntNumber;
                    parameter.DbType = DbType.Int32;
                    break;
                case PropertyEnums.AssemblyAdjustmentProperty.IsBegBal:
                    parameter.Value = propertyOwner.IsBegBal;
                    parameter.DbType = DbType.Byte;
                    break;
                case PropertyEnums.AssemblyAdjustmentProperty.JournalGUID:
                    // The GUID is sent as its bytes with DbType.Binary and a size of 16, the byte
                    // length of a Guid, so the column is read as a 16-byte value.
                    parameter.Value = propertyOwner.JournalGUID.ToByteArray();
                    parameter.DbType = DbType.Binary;
                    parameter.Size = 16;
                    break;
                case PropertyEnums.AssemblyAdjustmentProperty.JournalKey_Journal:
                    // The journal key values come from JournalKey's components. Their DbTypes must
                    // match the widths that GetKeyFromReader reads back: Byte for Shadow and
                    // Partner, UInt16 for Journal and Period, UInt32 for TrxNumber.
                    parameter.Value = propertyOwner.JournalKey.Journal;
                    parameter.DbType = DbType.UInt16;
                    break;
                case PropertyEnums.AssemblyAdjustmentProperty.JournalKey_Partner:
                    parameter.Value = propertyOwner.JournalKey.Partner;
                    parameter.DbType = DbType.Byte;
                    break;
                case PropertyEnums.AssemblyAdjustmentProperty.JournalKey_Period:
                    parameter.Value = propertyOwner.JournalKey.Period;
                    parameter.DbType = DbType.UInt16;
                    break;
                case PropertyEnums.AssemblyAdjustmentProperty.JournalKey_Shadow:
                    parameter.Value = propertyOwner.JournalKey.Shadow;
                    parameter.DbType = DbType.Byte;
                    break;
                case PropertyEnums.AssemblyAdjustmentProperty.JournalKey_TrxNumber:
                    parameter.Value = propertyOwner.JournalKey.TrxNumber;
                    parameter.DbType = DbType.UInt32;
                    break;
                case PropertyEnums.AssemblyAdjustmentProperty.LedgerKey_Date:
                    parameter.Value = propertyOwner.LedgerKey.Date;
                    parameter.DbType = DbType.Date;
                    break;
                case PropertyEnums.AssemblyAdjustmentProperty.LedgerKey_Module:
                    parameter.Value = propertyOwner.LedgerKey.Module;
                    parameter.DbType = DbType.String;
                    // Module is a single-character column, so the size is 1.
                    parameter.Size = 1;
                    break;
                case PropertyEnums.AssemblyAdjustmentProperty.LedgerKey_RecordNumber:
                    parameter.Value = propertyOwner.LedgerKey.RecordNumber;
                    parameter.DbType = DbType.UInt32;
                    break;
                case PropertyEnums.AssemblyAdjustmentProperty.MainAmount:
                    parameter.Value = propertyOwner.MainAmount;
                    parameter.DbType = DbType.Decimal;
                    // Precision 39 and scale 19 leave 20 digits before the decimal point and 19
                    // after it.
                    parameter.Precision = 39;
                    parameter.Scale = 19;
                    break;
                case PropertyEnums.AssemblyAdjustmentProperty.PostOrder:
                    parameter.Value = propertyOwner.PostOrder;
                    parameter.DbType = DbType.Int32;
                    break;
                case PropertyEnums.AssemblyAdjustmentProperty.RecurNumber:
                    parameter.Value = propertyOwner.RecurNumber;
                    parameter.DbType = DbType.UInt32;
                    break;
                case PropertyEnums.AssemblyAdjustmentProperty.Recurr2:
                    parameter.Value = propertyOwner.Recurr2;
                    parameter.DbType = DbType.UInt16;
                    break;
                case PropertyEnums.AssemblyAdjustmentProperty.Reference:
                    parameter.Value = propertyOwner.Reference;
                    parameter.DbType = DbType.String;
                    parameter.Size = 20;
                    break;
                case PropertyEnums.AssemblyAdjustmentProperty.Revision:
                    parameter.Value = propertyOwner.Revision;
                    parameter.DbType = DbType.UInt32;
                    break;
                case PropertyEnums.AssemblyAdjustmentProperty.SalesTaxCode:
                    parameter.Value = propertyOwner.SalesTaxCode;
                    parameter.DbType = DbType.String;
                    parameter.Size = 8;
                    break;
                case PropertyEnums.AssemblyAdjustmentProperty.TrxIsPosted:
                    parameter.Value = propertyOwner.TrxIsPosted;
                    parameter.DbType = DbType.Byte;
                    break;
                case PropertyEnums.AssemblyAdjustmentProperty.TrxVoidedBy:
                    parameter.Value = propertyOwner.TrxVoidedBy;
                    parameter.DbType = DbType.UInt32;
                    break;
                case PropertyEnums.AssemblyAdjustmentProperty.LastSavedAt:
                    parameter.Value = propertyOwner.LastSavedAt;
                    parameter.DbType = DbType.DateTime;
                    break;
                case PropertyEnums.AssemblyAdjustmentProperty.ExtendedType:
                    parameter.Value = propertyOwner.ExtendedType;
                    parameter.DbType = DbType.UInt32;
                    break;
                case PropertyEnums.AssemblyAdjustmentProperty.JournalEx:
                    parameter.Value = propertyOwner.JournalEx;
                    parameter.DbType = DbType.UInt16;
                    break;
                case PropertyEnums.AssemblyAdjustmentProperty.Description:
                    parameter.Value = propertyOwner.Description;
                    parameter.DbType = DbType.String;
                    parameter.Size = 30;
                    break;
                case PropertyEnums.AssemblyAdjustmentProperty.superRecordNumber:
                    parameter.Value = propertyOwner.superRecordNumber;
                    parameter.DbType = DbType.UInt32;
                    break;
                default:
                    throw new InvalidCastException("Unknown property given.");
            }

            // The name is set only after the switch succeeds, so an unknown property throws before
            // anything is added to the command.
            parameter.ParameterName = parameterName;
            command.Parameters.Add(parameter);
            return parameter;
        }

        /// <summary>
        /// This method returns the list of columns to be used for search
        /// query in the database for a given key class.
        /// </summary>
        /// <param name="key">key DHO used to retrieve aggregate object</param>
        /// <returns>list of column names</returns>
        protected override string[] LookupKeyColumnNames(KeyInfoBase key)
        {
            string[] keyColNames = null;

            // Handle the primary keys
            if (key is KeyInfo<ushort, JournalType, uint, uint, ushort>)
            {
                keyColNames = new string[] { "JrnlKey_Shadow",  
                                                 "JrnlKey_Journal",  
                                                 "JrnlKey_Per",  
                                                 "JrnlKey_TrxNumber",  
                                                 "JrnlKey_Partner" 
                                                };
            }
            // Handle alternate primary keys on this table
            else if (key is KeyInfo<int>)
            {
                keyColNames = new string[] { "PostOrder" };
            }
            // Handle alternate primary keys on this table
            else if (key is KeyInfo<Guid>)
            {
                keyColNames = new string[] { "JournalGUID" };
            }
            else
            {
                // Any other key type is logged and then rejected with an ArgumentException.
                Log.Error(LogFile.LogCategory.DataAccess, "Bad key type given for AssemblyAdjustment");
                throw new ArgumentException("Unknown key type", "key");
            }

            return keyColNames;
        }

        /// <summary>
        /// This method is used to get the specific KeyInfo type given the type
        /// of key used to initiate a search for an aggregate object.
        /// </summary>
        /// <param name="keyInfoType">valid type of key info for which this database
        /// row contains a valid key type.</param>
        /// <returns>initialized key info class</returns>
        protected override KeyInfoBase GetKeyFromReader(IDataRecord reader, KeyInfoBase keyInfoType)
        {
            KeyInfoBase key = null;

            // Handle the primary keys
            if (keyInfoType is KeyInfo<ushort, JournalType, uint, uint, ushort>)
            {
                // Shadow and Partner are read as bytes and widened to ushort, and Period is read
                // as UInt16 and widened to uint, matching the generic KeyInfo argument types.
                ushort journalKey_Shadow = GetByte(reader, 0);
                JournalType journalKey_Journal = (JournalType)GetUInt16(reader, 1);
                uint journalKey_Period = GetUInt16(reader, 2);
                uint journalKey_TrxNumber = GetUInt32(reader, 3);
                ushort journalKey_Partner = GetByte(reader, 4);
                key = new KeyInfo<ushort, JournalType, uint, uint, ushort>(journalKey_Shadow, 
                                                                           journalKey_Journal, 
                                                                           journalKey_Period, 
                                                                           journalKey_TrxNumber, 
                                                                           journalKey_Partner 
                                                                          );               
            }
            else
            {
                // Keys other than the five-part journal key, such as the PostOrder and GUID
                // alternates, are left to the base class.
                key = base.GetKeyFromReader(reader, keyInfoType);
            }
            return key;
        }

        /// <summary>
        /// This method is responsible for copying the data from the data reader
        /// to the DHO for the given group (one persistence record mapped into an DHO.
        /// </summary>
        /// <param name="groupNumber">The group being processed during this call.</param>
        /// <param name="record">The database record (query result row) to copy from.</param>
        /// <param name="baseDHO">The DHO to copy data into.</param>
        /// <param name="currentColumn">The active column in the data reader (used to get as many columns
        /// as needed in sequential order. The implementor is responsible for incrementing this value.</param>
        protected override void FillDHOFromReader(int groupNumber, IDataRecord record, EntityDHO baseDHO, ref int currentColumn)
        {
            // The base class reads its columns first and advances currentColumn. SuperRecordNumber
            // is then the next column, matching the order in which SelectFieldsForGroup appends
            // it.
            base.FillDHOFromReader(groupNumber, record, baseDHO, ref currentColumn);
            AssemblyAdjustmentDHO dho = (AssemblyAdjustmentDHO)baseDHO;
            if (groupNumber == 0)
            {
                    dho.superRecordNumber = GetUInt32(record, currentColumn++);
                // The DHO is marked unchanged because the values just loaded reflect what is
                // stored, not user edits.
                dho.IsUnchanged = true;
            }
            else
            {
                throw new ApplicationException( string.Format("Group {0} is not supported by {1}.", 
                                                              groupNumber.ToString(),
                                                              this.GetType().Name) );
            }
        }

        /// <summary>
        /// This method builds a string of all the field names (mapped columns and
        /// expressions - exclude non-data columns).
        /// </summary>
        /// <param name="groupNumber">Group Number passed as optimization</param>
        /// <returns>string containing list of fields</returns>
        protected override string SelectFieldsForGroup(int groupNumber)
        {
            string fieldList = base.SelectFieldsForGroup(groupNumber);
            // A separator is added only when the base list is non-empty, so the result never
            // starts with a stray comma.
            if ((fieldList != null) && (fieldList.Length > 0))
            {
                fieldList += ", ";
            }
            if (groupNumber == 0)
            {
                // Only group 0 exists for this DLO. Any other group number throws here and in the
                // other group-based methods.
                fieldList += "\"SuperRecordNumber\"";
            }
            else
            {
                throw new ApplicationException(string.Format("Group {0} is not supported by {1}.",
                                                              groupNumber.ToString(),
                                                              this.GetType().Name));
            }
            return fieldList;
        }

        /// <summary>
        /// Adds all the DbOperationType.Insert parameters. This method supports
        /// object persistence for the given database operation; also known as command objects.
        /// </summary>
        /// <param name="baseDHO">DHO to inspect.</param>
        /// <param name="command">Native command object used to execute database operation.</param>
        /// <param name="isReusingCmd">Flag that indicates if the command object is being reused</param>
        protected override void AddInsertCommandParametersForDHO(EntityDHO baseDHO, IDbCommand command, DbOperationContext dbOperation, bool isReusingCmd)
        {
            // The base parameters are added first. SuperRecordNumber goes last, and its position
            // must match the column order of the insert statement built in the base class.
            base.AddInsertCommandParametersForDHO(baseDHO, command, dbOperation, isReusingCmd);
            IDbDataParameter sqlParameter = null;
            AssemblyAdjustmentDHO dho = (AssemblyAdjustmentDHO)baseDHO;
            {
                sqlParameter = EntityDLO.AddParameter(command, isReusingCmd, ":SuperRecordNumber", DbType.UInt32, dho.superRecordNumber);
            }            
        }

        /// <summary>
        /// Adds all the DbOperationType.Update parameters. This method supports
        /// object persistence for the given database operation; also known as command objects.
        /// </summary>
        /// <param name="groupToProcess">Number identifying the main group used for the update.</param>
        /// <param name="baseDHO">DHO to inspect.</param>
        /// <param name="command">Native command object used to execute database operation.</param>
        /// <param name="isReusingCmd">Flag that indicates if the command object is being reused</param>
        protected override void AddUpdateCommandParametersForDHO( int groupNumber, EntityDHO baseDHO, IDbCommand command, DbOperationContext dbOperation, bool isReusingCmd)
        {
            base.AddUpdateCommandParametersForDHO(groupNumber, baseDHO, command, dbOperation, isReusingCmd);
            IDbDataParameter sqlParameter = null;
            AssemblyAdjustmentDHO dho = (AssemblyAdjustmentDHO)baseDHO;
            if (groupNumber == 0)
            {
                // This parameter binds to the positional "?" that GetUpdateColumnsForGroup appends
                // after the base columns, so both methods must append in the same order.
                sqlParameter = EntityDLO.AddParameter(command, isReusingCmd, ":SuperRecordNumber", DbType.UInt32, dho.superRecordNumber);
            }
            else
            {
                throw new ApplicationException(string.Format("Group {0} is not supported by {1}.",
                                                             groupNumber.ToString(),
                                                             this.GetType().Name));
            }
        }

        /// <summary>
        ///  This method returns a string that corresponds to the list of columns that need to be
        ///  submitted for given set of group numbers.  These columns are part of the update.
        /// </summary>
        /// <param name="groupNumber">Group Number passed as optimization</param>
        /// <returns>string containing the list of columns to be updated</returns>
        protected override string GetUpdateColumnsForGroup(int groupNumber)
        {
            string updateFieldList = base.GetUpdateColumnsForGroup(groupNumber);

            if ((updateFieldList != null) && (updateFieldList.Length > 0))
            {
                updateFieldList += ", ";
            }

            if (groupNumber == 0)
            {
                updateFieldList += "\"SuperRecordNumber\" = ?";
            }
            else
            {
                throw new ApplicationException(string.Format("Group {0} is not supported by {1}.",
                                                              groupNumber.ToString(),
                                                              this.GetType().Name));
            }
            return updateFieldList;
        }
        #endregion //Generated database methods


       #region Custom hand generated code

        /// <summary>
        /// This method deletes all of the children DHOs for this class.
        /// </summary>
        /// <param name="parentKeys">the keys of the parent DHOs for which to delete children</param>
        /// <param name="dbOperation">DB operation that is calling the delete</param>
        /// <returns>number of records deleted</returns>
        public override int DeleteChildrenOf(List<KeyInfoBase> parentKeys, DbOperationContext dbOperation)
        {
            int recordCount = 0;

            // An empty parent list skips the query entirely, which also avoids building a WHERE
            // clause with no keys.
            if (parentKeys.Count > 0)
            {
                //
                // First find the keys of the ADJN, use them to then delete the "grandchildren" ADJD records
                //
                Log.Debug(LogFile.LogCategory.DataAccess, "Deleting children of AssemblyAdjustment parents");
                List<KeyInfoBase> adjnKeys = new List<KeyInfoBase>();

                using (IDbCommand getADJNRecsCmd = dbOperation.CreateCommand())
                {
                    // Going to (explicitly) create our reader command (so requires an explicit dispose)

                    StringBuilder queryCmdText = new StringBuilder();
                    queryCmdText.AppendFormat("SELECT \"PostOrder\" FROM {0}", DbManager.Instance.FormatTableName(this.TableName));

                    getADJNRecsCmd.CommandType = CommandType.Text;

                    KeyInfoBase lastKey = null;
                    bool isFirstKey = true;
                    // Every parent key is added to a single WHERE clause. The start of the clause
                    // is written only for the first key, and AppendKeyToWhereClause clears
                    // isFirstKey.
                    foreach (KeyInfoBase key in parentKeys)
                    {
                        lastKey = key;

                        if (isFirstKey)
                        {
                            AppendStartOfWhereClause(queryCmdText, key);
                        }

                        AppendKeyToWhereClause(queryCmdText, false, key, getADJNRecsCmd, ref isFirstKey);
                    }

                    // lastKey is the final parent key. The list is known to be non-empty here, so
                    // lastKey is never null.
                    AppendEndOfWhereClause(queryCmdText, lastKey);

                    getADJNRecsCmd.CommandText = queryCmdText.ToString();
                    // The Pre/PostExecuteCommand calls bracket the read so the framework sees it
                    // as part of this DB operation.
                    PreExecuteCommand(DbOperationType.Select, null, 0, dbOperation, getADJNRecsCmd);
                    using (IDataReader reader = getADJNRecsCmd.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            // Each detail record is keyed by the adjustment's PostOrder, read from
                            // column 0 of the SELECT above.
                            KeyInfo<int> key = new KeyInfo<int>(GetInt32(reader, 0));
                            adjnKeys.Add(key);
                        }
                    }
                    PostExecuteCommand(DbOperationType.Select, null, 0, dbOperation, getADJNRecsCmd);
                }

                // Now delete the children 
                if (adjnKeys.Count > 0)
                {
                    recordCount += AssemblyAdjustmentDetailDLO.Instance.DeleteForParents(this.GetType(), adjnKeys, dbOperation);
                }
            }
            return recordCount;
        }

        #endregion //Custom hand generated code

        #region Singleton instantiator

        /// <summary>
        /// Singleton DLO instance.
        /// </summary>
        public static AssemblyAdjustmentDLO Instance
        {
            get
            {
                // Double-checked locking: the volatile field makes the unlocked first check see a
                // fully constructed instance. The second check under the lock prevents two threads
                // from each creating one.
                if (s_DLO == null)
                {
                    lock (s_syncRoot)
                    {
                        if (s_DLO == null)
                            s_DLO = new AssemblyAdjustmentDLO();
                    }
                }

                return s_DLO;
            }
        }
        private static volatile AssemblyAdjustmentDLO s_DLO = null;
        private static object s_syncRoot = new object();

        #endregion //Singleton instantiator
    }
}
