using System;
using System.Data;
using Sage.Collaboration.Common;
using Sage.Zenvato.Common;
using Sage.DALRONO.RALNONO.Framework.Common;
using Sage.DALRONO.RALNONO.Framework.DataAccess;
using Sage.DALRONO.RALNONO.Framework.DataTypes;
using Sage.Zenvato.DataTypes;

namespace Sage.Zenvato.DataAccess
{
    /// <summary>
    /// Defines the base DLO for Transaction DLO.
    /// </summary>
    public abstract class TransactionDLO : ZenvatoDLO
    {
        /// <summary>
        /// Constructs a <see cref="TransactionDLO"/> class.
        /// </summary>
        protected TransactionDLO()
            : base()
        {
        }

        #region DLOBase Implementation

        /// <summary>
        /// TableName property gets the string that is used to read and write to the table in the Db that corresponds to this
        /// Data Access Layer Object.
        /// </summary>
        public override string TableName
        {
            // Every statement built by this class targets the journal header table, so derived
            // DLOs share one table and one key.
            get { return "JrnlHdr"; }
        }

        /// <summary>
        /// PrimaryKeyColumnNames property gets a comma separated string containing the names of the columns used as the
        /// primary key.
        /// </summary>
        public override string PrimaryKeyColumnNames
        {
            // Rows are identified by JournalGUID, and the update WHERE clause matches on the same
            // column.
            get { return "JournalGUID"; }
        }

        /// <summary>
        /// RevisionColumnNames property gets a comma separated string containing the names of the column used to track
        /// revisions.
        /// </summary>
        public override string RevisionColumnNames
        {
            // LastUpdateCounter is the concurrency column: updates match on it and write it back
            // one higher.
            get { return "LastUpdateCounter"; }
        }

        /// <summary>
        /// Gets the list of key column names corresponding to the parameter column names.
        /// </summary>
        /// <returns>Array of key column names.</returns>
        protected override string[] LookupKeyColumnNames(KeyInfoBase key)
        {
            // A key is matched by its generic argument list; a key of any other shape is logged
            // and rejected with ArgumentException.
            string[] keyColumnNames = null;
            // The five columns must keep the order of the generic arguments, shadow, journal,
            // period, transaction number, partner, because GetKeyFromReader reads them by position
            // 0 to 4.
            if (key is KeyInfo<ushort, JournalType, uint, uint, ushort>)
            {
                keyColumnNames = new string[]
                {
                    "JrnlKey_Shadow",
                    "JrnlKey_Journal",
                    "JrnlKey_Per",
                    "JrnlKey_TrxNumber",
                    "JrnlKey_Partner",
                };
            }
            else if (key is KeyInfo<int>)
            {
                keyColumnNames = new string[] { "PostOrder" };
            }
            else if (key is KeyInfo<Guid>)
            {
                keyColumnNames = new string[] { "JournalGUID" };
            }
            else
            {
                Log.Error(LogFile.LogCategory.Misc, "Bad key type given for Transaction");
                throw new ArgumentException("Unknown key type", "key");
            }
            return keyColumnNames;
        }

        /// <summary>
        /// Gets key leading fields for this transaction table (journal header).
        /// </summary>
        /// <param name="keyInfoType">Generic type to use for key leading fields.</param>
        /// <returns>Key containing leading key fields.</returns>
        protected override KeyInfoBase GetKeyFromReader(IDataRecord reader, KeyInfoBase keyInfoType)
        {
            KeyInfoBase key = null;
            // Only the five-part journal key is read here; every other key type falls through to
            // the base reader.
            if (keyInfoType is KeyInfo<ushort, JournalType, uint, uint, ushort>)
            {
                // Shadow and partner are read as bytes and widened to ushort; period is read as
                // UInt16 and widened to uint.
                ushort shadow = GetByte(reader, 0);
                JournalType journal = (JournalType)GetUInt16(reader, 1);
                uint period = GetUInt16(reader, 2);
                uint trxNumber = GetUInt32(reader, 3);
                ushort partner = GetByte(reader, 4);
                key = new KeyInfo<ushort, JournalType, uint, uint, ushort>(shadow, journal, period, trxNumber, partner);
            }
            else
            {
                key = base.GetKeyFromReader(reader, keyInfoType);
            }
            return key;
        }

        /// <summary>
        /// Stamps information from a reader into the DHOs of a particular group.
        /// </summary>
        /// <param name="groupNumber">The group number that gives the rules as to which properties to stamp the information.</param>
        /// <param name="record">The <see cref="IDataRecord"/> from which to get the values.</param>
        /// <param name="baseDHO">The DHO on which the values are stamped.</param>
        /// <param name="currentColumn">Index to the current column to read.</param>
        protected override void FillDHOFromReader(int groupNumber, IDataRecord record, EntityDHO baseDHO, ref int currentColumn)
        {
            // The base class reads its own columns first and advances currentColumn, so these
            // reads start right after them.
            base.FillDHOFromReader(groupNumber, record, baseDHO, ref currentColumn);
            TransactionDHO transDHO = (TransactionDHO)baseDHO;
            if (groupNumber == (int)ZenvatoDLO.GroupType.Default)
            {
                transDHO.GLAcntNumber = GetInt32(record, currentColumn++);
                transDHO.IsBegBal = GetBooleanByte(record, currentColumn++);
                transDHO.JournalGUID = GetGuid(record, currentColumn++);
                transDHO.JournalKey.Partner = GetByte(record, currentColumn++);
                transDHO.JournalKey.TrxNumber = GetUInt32(record, currentColumn++);
                transDHO.JournalKey.Period = GetUInt16(record, currentColumn++);
                transDHO.JournalKey.Journal = (JournalType)GetUInt16(record, currentColumn++);
                transDHO.JournalKey.Shadow = GetByte(record, currentColumn++);
                // CustVendId and TransactionDate fill LedgerKey, and LastPostedAt fills
                // LastSavedAt, so field names differ from column names here.
                transDHO.LedgerKey.Module = GetChar(record, currentColumn++);
                transDHO.LedgerKey.RecordNumber = (int)GetUInt32(record, currentColumn++);
                transDHO.LedgerKey.Date = GetDateTime(record, currentColumn++);
                transDHO.MainAmount = GetDecimal(record, currentColumn++);
                transDHO.PostOrder = GetInt32(record, currentColumn++);
                transDHO.RecurNumber = GetUInt32(record, currentColumn++);
                transDHO.Recurr2 = GetUInt16(record, currentColumn++);
                transDHO.Reference = GetString(record, currentColumn++);
                // The stored LastUpdateCounter becomes the in-memory revision that later updates
                // check against.
                transDHO.MyRevision.RevisionNumber = GetUInt32(record, currentColumn++);
                transDHO.SalesTaxCode = GetString(record, currentColumn++);
                transDHO.TrxIsPosted = GetByte(record, currentColumn++);
                transDHO.TrxVoidedBy = GetUInt32(record, currentColumn++);
                transDHO.LastSavedAt = GetDateTime(record, currentColumn++);
                transDHO.ExtendedType = (Sage.Zenvato.DataTypes.JournalTypesEx)GetUInt32(record, currentColumn++);
                transDHO.JournalEx = (JournalExType)GetUInt16(record, currentColumn++);
                transDHO.Description = GetString(record, currentColumn++);
                // The entity is marked unchanged last, so the property sets above do not count as
                // edits.
                transDHO.IsUnchanged = true;
            }
            else
            {
                throw new ApplicationException(string.Format("Group {0} is not supported by {1}.", groupNumber.ToString(), GetType().Name));
            }
        }

        #endregion

        #region ZenvatoDLO Overrides

        /// <summary>
        /// Gets the select columns for a particular group.
        /// </summary>
        /// <param name="groupNumber">The groupids to fetch.</param>
        /// <returns>A comma separated string of column names of the form tableName.ColumnName or ColumnName.</returns>
        protected override string SelectFieldsForGroup(int groupNumber)
        {
            // Base columns come first, and the comma is added only when the base returned some.
            string columns = base.SelectFieldsForGroup(groupNumber);

            if (!String.IsNullOrEmpty(columns))
            {
                columns += ", ";
            }

            if (groupNumber == (int)ZenvatoDLO.GroupType.Default)
            {
                // This order must match the reads in FillDHOFromReader exactly; adding, dropping
                // or moving a column here shifts every later read.
                columns += "\"GLAcntNumber\", \"IsBegBal\", \"JournalGUID\", \"JrnlKey_Partner\", \"JrnlKey_TrxNumber\", \"JrnlKey_Per\", \"JrnlKey_Journal\", \"JrnlKey_Shadow\", \"Module\", \"CustVendId\", \"TransactionDate\", \"MainAmount\", \"PostOrder\", \"RecurNumber\", \"Recurr2\", \"Reference\", \"LastUpdateCounter\", \"SalesTaxCode\", \"TrxIsPosted\", \"TrxVoidedBy\", \"LastPostedAt\", \"JrnlTypeEx\", \"JournalEx\", \"Description\"";
            }
            else
            {
                throw new ApplicationException(string.Format("Group {0} is not supported by {1}.", groupNumber.ToString(), GetType().Name));
            }

            return columns;
        }

        /// <summary>
        /// Adds DHO to insert command.
        /// </summary>
        /// <param name="dbOperation">The database operation context.</param>
        /// <param name="baseDHO">DHO to insert.</param>
        /// <param name="command">The command to add the parameters to.</param>
        protected override void AddInsertCommandParametersForDHO(EntityDHO baseDHO, IDbCommand command, DbOperationContext dbOperation, bool isReusingCmd)
        {
            // Parameters are bound by position, so the order added here must follow the
            // placeholders of the insert statement.
            base.AddInsertCommandParametersForDHO(baseDHO, command, dbOperation, isReusingCmd);

            IDbDataParameter param;
            TransactionDHO transDHO = (TransactionDHO)baseDHO;

            // This may be a bug, but :PostOrder must occur twice 
            param = EntityDLO.AddParameter(command, isReusingCmd, ":PostOrder", DbType.UInt32, 0);
            param.Direction = ParameterDirection.Output;
            param = EntityDLO.AddParameter(command, isReusingCmd, ":PostOrder_IN", DbType.UInt32, transDHO.PostOrder);
            param.Direction = ParameterDirection.Input; 
        
            param = EntityDLO.AddParameter(command, isReusingCmd, ":JrnlKey_Partner", DbType.Byte, (byte)transDHO.JournalKey.Partner);
            // The output transaction number must sit at index 3, after the base parameters and the
            // two PostOrder slots and partner, because PostExecuteCommand reads Parameters[3].
            param = EntityDLO.AddParameter(command, isReusingCmd, ":JrnlKey_TrxNumber_OUT", DbType.UInt32, transDHO.JournalKey.TrxNumber);
            param.Direction = ParameterDirection.Output;
            param = EntityDLO.AddParameter(command, isReusingCmd, ":JrnlKey_TrxNumber", DbType.UInt32, transDHO.JournalKey.TrxNumber);
            
            param = EntityDLO.AddParameter(command, isReusingCmd, ":JrnlKey_Per", DbType.UInt16, (ushort)transDHO.JournalKey.Period);

            // DBConvert just converts all enum types to UInt16.
            param = EntityDLO.AddParameter(command, isReusingCmd, ":JrnlKey_Journal", DbType.UInt16, (ushort)transDHO.JournalKey.Journal);
            param = EntityDLO.AddParameter(command, isReusingCmd, ":JrnlKey_Shadow", DbType.Byte, (byte)transDHO.JournalKey.Shadow);
            param = EntityDLO.AddParameter(command, isReusingCmd, ":JournalEx", DbType.UInt16, (ushort)transDHO.JournalEx);
            param = EntityDLO.AddParameter(command, isReusingCmd, ":Module", DbType.String, transDHO.LedgerKey.Module);
            param = EntityDLO.AddParameter(command, isReusingCmd, ":CustVendId", DbType.UInt32, (UInt32)transDHO.LedgerKey.RecordNumber);
            param = EntityDLO.AddParameter(command, isReusingCmd, ":TransactionDate", DbType.Date, transDHO.LedgerKey.Date);
            param = EntityDLO.AddGuidParameter(command, isReusingCmd, ":JournalGUID", transDHO.JournalGUID);
            param = EntityDLO.AddParameter(command, isReusingCmd, ":Description", DbType.String, transDHO.Description);
            param = EntityDLO.AddParameter(command, isReusingCmd, ":MainAmount", DbType.Decimal, transDHO.MainAmount);
            // Precision 39 and scale 19 leave 20 digits before the decimal point.
            param.Precision = 39;
            param.Scale = 19;            
            param = EntityDLO.AddParameter(command, isReusingCmd, ":Reference", DbType.String, transDHO.Reference);
            param = EntityDLO.AddParameter(command, isReusingCmd, ":TrxIsPosted", DbType.Byte, (byte)transDHO.TrxIsPosted);
            param = EntityDLO.AddParameter(command, isReusingCmd, ":IsBegBal", DbType.Byte, transDHO.IsBegBal);
            param = EntityDLO.AddParameter(command, isReusingCmd, ":SalesTaxCode", DbType.String, transDHO.SalesTaxCode);
            param = EntityDLO.AddParameter(command, isReusingCmd, ":RecurNumber", DbType.UInt32, transDHO.RecurNumber);
            param = EntityDLO.AddParameter(command, isReusingCmd, ":Recurr2", DbType.UInt16, (ushort)transDHO.Recurr2);
            param = EntityDLO.AddParameter(command, isReusingCmd, ":GLAcntNumber", DbType.Int32, transDHO.GLAcntNumber);
            param = EntityDLO.AddParameter(command, isReusingCmd, ":TrxVoidedBy", DbType.UInt32, transDHO.TrxVoidedBy);
            param = EntityDLO.AddParameter(command, isReusingCmd, ":JrnlTypeEx", DbType.UInt32, (uint)transDHO.ExtendedType);

            // Add the revision number params.
            param = EntityDLO.AddParameter(command, isReusingCmd, ":LastUpdateCounter", DbType.UInt32, transDHO.MyRevision.RevisionNumber + 1);
            param = EntityDLO.AddParameter(command, isReusingCmd, ":LastPostedAt", DbType.DateTime, transDHO.LastSavedAt);
        }

        /// <summary>
        /// Called on by the framework.  This method provides a DLO a chance to perform work after a SQL statement is executed.
        /// </summary>
        /// <param name="operation">The operation performed on <paramref name="dho"/>.</param>
        /// <param name="dho">The DHO that the operation was executed for.</param>
        /// <param name="groupNumber">The group of DHO properties added to the command.  These are the DHO properties that are the target of the operation.</param>
        /// <param name="dbOperation">The database operation context.</param>
        /// <param name="command">The SQL command executed that completed the operation.</param>
        protected override void PostExecuteCommand(DbOperationType operation, EntityDHO dho, int groupNumber, DbOperationContext dbOperation, IDbCommand command)
        {
            base.PostExecuteCommand(operation, dho, groupNumber, dbOperation, command);
            // The ids generated by the engine are copied back only after an insert of the default
            // group on a DHO still flagged as added.
            if (operation == DbOperationType.Insert)
            {
                TransactionDHO tranDHO = (TransactionDHO)dho;
                if (groupNumber == (int)ZenvatoDLO.GroupType.Default &&
                    tranDHO.IsAdded)
                {
                    // The PostOrder is an unordered, auto-generated id from
                    // the engine for headers.
                    IDbDataParameter postOrderAddr = command.Parameters[0] as IDbDataParameter;
                    if (null != postOrderAddr)
                    {
                        int postOrder = tranDHO.PostOrder;
                        // The value the caller supplied is replaced by the id the engine assigned.
                        tranDHO.PostOrder = Convert.ToInt32(postOrderAddr.Value);
                    }

                    // The JrnlKey_TrxNumber is a unique 'auto number' id across
                    // all transactions for a given shadow and journal type.
                    IDbDataParameter trxNumber = null;
                    trxNumber = command.Parameters[3] as IDbDataParameter;
                    // A DBNull output leaves the caller's transaction number untouched.
                    if (null != trxNumber
                        && trxNumber.Value != DBNull.Value)
                    {
                        tranDHO.JournalKey.TrxNumber = Convert.ToUInt32(trxNumber.Value);
                    }
                }
            }
        }

        /// <summary>
        /// Adds the update parameters in a specific group to the given command.
        /// </summary>
        /// <param name="groupNumber">The group number that describes which parameters to add.</param>
        /// <param name="baseDHO">The EntityDHO for which this DLO is to add the parameters for.</param>
        /// <param name="command">The command that the parameters are added to.</param>
        /// <param name="dbOperation">The database operation context.</param>
        /// <param name="isReusingCmd">If true, this method should assume the
        /// command has already been initialized and filled elsewhere and that it
        /// is being reused; if so only the parameter values should be updated.</param>
        /// <remarks> Derived classes should first call the base class implementation then add the parameters for its specific
        /// implementation.</remarks>
        protected override void AddUpdateCommandParametersForDHO(int groupNumber, EntityDHO baseDHO, IDbCommand command, DbOperationContext dbOperation, bool isReusingCmd)
        {
            // The update SET clause also binds by position, so this order must match
            // GetUpdateColumnsForGroup.
            base.AddUpdateCommandParametersForDHO(groupNumber, baseDHO, command, dbOperation, isReusingCmd);

            IDbDataParameter param;
            TransactionDHO transDHO = (TransactionDHO)baseDHO;
            if (groupNumber == (int)ZenvatoDLO.GroupType.Default)
            {
                // Note cannot update or change PostOrder.
                param = EntityDLO.AddParameter(command, isReusingCmd, ":JrnlKey_Partner", DbType.Byte, (byte)transDHO.JournalKey.Partner);
                param = EntityDLO.AddParameter(command, isReusingCmd, ":JrnlKey_Per", DbType.UInt16, (ushort)transDHO.JournalKey.Period);
                param = EntityDLO.AddParameter(command, isReusingCmd, ":JrnlKey_Journal", DbType.UInt16, (ushort)transDHO.JournalKey.Journal);
                param = EntityDLO.AddParameter(command, isReusingCmd, ":JrnlKey_Shadow", DbType.Byte, (byte)transDHO.JournalKey.Shadow);
                param = EntityDLO.AddParameter(command, isReusingCmd, ":JournalEx", DbType.UInt16, (ushort)transDHO.JournalEx);
                param = EntityDLO.AddParameter(command, isReusingCmd, ":Module", DbType.String, transDHO.LedgerKey.Module);
                param = EntityDLO.AddParameter(command, isReusingCmd, ":CustVendId", DbType.UInt32, (UInt32)transDHO.LedgerKey.RecordNumber);
                param = EntityDLO.AddParameter(command, isReusingCmd, ":TransactionDate", DbType.Date, transDHO.LedgerKey.Date);
                param = EntityDLO.AddGuidParameter(command, isReusingCmd, ":JournalGUID", transDHO.JournalGUID);
                param = EntityDLO.AddParameter(command, isReusingCmd, ":Description", DbType.String, transDHO.Description);
                param = EntityDLO.AddParameter(command, isReusingCmd, ":MainAmount", DbType.Decimal, transDHO.MainAmount);
                param.Precision = 39;
                param.Scale = 19;      
                param = EntityDLO.AddParameter(command, isReusingCmd, ":Reference", DbType.String, transDHO.Reference);
                param = EntityDLO.AddParameter(command, isReusingCmd, ":TrxIsPosted", DbType.Byte, (byte)transDHO.TrxIsPosted);
                param = EntityDLO.AddParameter(command, isReusingCmd, ":IsBegBal", DbType.Byte, transDHO.IsBegBal);
                param = EntityDLO.AddParameter(command, isReusingCmd, ":SalesTaxCode", DbType.String, transDHO.SalesTaxCode);
                param = EntityDLO.AddParameter(command, isReusingCmd, ":RecurNumber", DbType.UInt32, transDHO.RecurNumber);
                param = EntityDLO.AddParameter(command, isReusingCmd, ":Recurr2", DbType.UInt16, (ushort)transDHO.Recurr2);
                param = EntityDLO.AddParameter(command, isReusingCmd, ":GLAcntNumber", DbType.Int32, transDHO.GLAcntNumber);
                param = EntityDLO.AddParameter(command, isReusingCmd, ":TrxVoidedBy", DbType.UInt32, transDHO.TrxVoidedBy);
                param = EntityDLO.AddParameter(command, isReusingCmd, ":JrnlTypeEx", DbType.UInt32, (uint)transDHO.ExtendedType);
                
                // Add the revision number params.
                param = EntityDLO.AddParameter(command, isReusingCmd, ":LastUpdateCounter", DbType.UInt32, transDHO.MyRevision.RevisionNumber);
                param = EntityDLO.AddParameter(command, isReusingCmd, ":LastPostedAt", DbType.DateTime, transDHO.LastSavedAt);
            }
            else
            {
                throw new ApplicationException(string.Format("Group {0} is not supported by {1}.", groupNumber.ToString(), GetType().Name));
            }
        }

        /// <summary>
        /// Adds the update-where clause parameters to the given command.
        /// </summary>
        /// <param name="groupNumber">The group number that describes which parameters to add.</param>
        /// <param name="baseDHO">The EntityDHO for which this DLO  is to add the parameters for.</param>
        /// <param name="command">The command that the parameters are added to.</param>
        protected override void AddUpdateWhereParametersForDHO(int groupNumber, EntityDHO baseDHO, IDbCommand command, DbOperationContext dbOperation, bool isReusingCmd)
        {
            base.AddUpdateWhereParametersForDHO(groupNumber, baseDHO, command, dbOperation, isReusingCmd);

            IDbDataParameter param;
            TransactionDHO transDHO = (TransactionDHO)baseDHO;

            // These two values fill the WHERE clause's JournalGUID and LastUpdateCounter
            // placeholders, in that order.
            param = EntityDLO.AddGuidParameter(command, isReusingCmd, ":WhJournalGUID", transDHO.JournalGUID);
            uint revisionNumber = transDHO.MyRevision.RevisionNumber;
            // When the group number is positive, the expected counter is one higher than
            // MyRevision: a MyRevision of 5 checks against a stored 6.
            if (0 < groupNumber)
            {
                // See comment in base.AddUpdateWhereParametersForDHO().  In general
                // we don't want this to happen, but Transaction and TransactionDetail
                // use the same MyRevision field.
                revisionNumber++;
            }
            // If the stored counter differs, no row matches and the update changes nothing.
            param = EntityDLO.AddParameter(command, isReusingCmd, ":WhLastUpdateCounter", DbType.UInt32, revisionNumber);
        }

        #endregion ZenvatoDLO Overrides

        /// <summary>
        /// Returns the update columns and values for a particular group.
        /// </summary>
        /// <param name="groupNumber">The groupids to fetch.</param>
        /// <returns>A comma separated string of name-value pairs of the form "ColumnName = Valuee".</returns>
        protected override string GetUpdateColumnsForGroup(int groupNumber)
        {
            string columns = base.GetUpdateColumnsForGroup(groupNumber);

            if (!String.IsNullOrEmpty(columns))
            {
                columns += ", ";
            }

            if (groupNumber == (int)ZenvatoDLO.GroupType.Default)
            {
                // Note cannot update or change PostOrder.
                columns += "\"JrnlKey_Partner\" = ?, \"JrnlKey_Per\" = ?, \"JrnlKey_Journal\" = ?, \"JrnlKey_Shadow\" = ?, \"JournalEx\" = ?, \"Module\" = ?, \"CustVendId\" = ?, \"TransactionDate\" = ?, \"JournalGUID\" = ?, \"Description\" = ?, \"MainAmount\" = ?, \"Reference\" = ?, \"TrxIsPosted\" = ?, \"IsBegBal\" = ?, \"SalesTaxCode\" = ?, \"RecurNumber\" = ?, \"Recurr2\" = ?, \"GLAcntNumber\" = ?, \"TrxVoidedBy\" = ?, \"JrnlTypeEx\" = ?, \"LastUpdateCounter\" = ?+1, \"LastPostedAt\" = ?";
            }
            else
            {
                throw new ApplicationException(string.Format("Group {0} is not supported by {1}.", groupNumber.ToString(), GetType().Name));
            }

            return columns;
        }

        /// <summary>
        /// Returns the WHERE clause for this Data Access Layer Object
        /// </summary>
        protected override string GetWhereClause()
        {
            string whereClause = base.GetWhereClause();
            // The transaction match is ANDed with any base condition, and both sides are
            // parenthesized so an OR in the base clause cannot widen it.
            string transWhereClause = "\"JournalGUID\" = ? AND \"LastUpdateCounter\" = ?";
            if (!string.IsNullOrEmpty(whereClause))
            {
                // Wrap the ZenvatoDLO's clause in parens.
                whereClause = string.Format("({0}) AND ({1})", whereClause, transWhereClause);
            }
            else
            {
                whereClause = transWhereClause;
            }
            return whereClause;
        }

        #region public static Members

        /// <summary>
        /// Get the value of JrnlHdr.JournalEx for the specified PostOrder.
        /// </summary>
        /// <param name="postOrder">The unique ID for a record in the JrnlHdr table.</param>
        /// <returns>The value of JrnlHdr.JournalEx for the specified PostOrder. Returns invalid if record not found.</returns>
        public static JournalExType GetJournalExType(int postOrder)
        {
            // This overload opens its own operation context and disposes it after the single
            // lookup.
            using (DbOperationContext dbOperation = DbManager.Instance.GetOperationContext(true))
            {
                return GetJournalExType(dbOperation, postOrder);
            }
        } // GetJournalExType


        /// <summary>
        /// Get the value of JrnlHdr.JournalEx for the specified PostOrder.
        /// </summary>
        /// <param name="dbOperation">The database context to use for database operations (for instance fetching the DLOs).</param>
        /// <param name="postOrder">The unique ID for a record in the JrnlHdr table.</param>
        /// <returns>The value of JrnlHdr.JournalEx for the specified PostOrder. Returns invalid if record not found.</returns>
        public static JournalExType GetJournalExType(DbOperationContext dbOperation, int postOrder)
        {
            // Stays Invalid when no header has this PostOrder.
            JournalExType journalExType = JournalExType.NoneEx;
            using (IDbCommand command = dbOperation.CreateCommand())
            {
                // Build sql.
                command.CommandText = string.Format("SELECT {0} FROM {1} WHERE {2} = ?", "JournalEx", "JrnlHdr", "PostOrder");
                command.CommandType = CommandType.Text;

                // Add parameters.
                EntityDLO.AddParameter(command, "PostOrder", DbType.Int32, postOrder);

                // Only the first row is read; PostOrder names a single header.
                using (IDataReader reader = command.ExecuteReader(CommandBehavior.SingleResult))
                {
                    if (reader.Read())
                    {
                        journalExType = (JournalExType)EntityDLO.GetUInt16(reader, 0);
                    }
                }
            }
            return journalExType;
        }  // GetJournalExType

        /// <summary>
        /// Determines whether the Credit Memo can be voided.
        /// </summary>
        /// <param name="context">The database context to use to run queries.</param>
        /// <param name="TransactionPostOrder">The post order for the Credit Memo.</param>
        /// <returns>True if the Credit Memo can be voided.</returns>
        public static bool CanBeVoided(DbOperationContext context, int TransactionPostOrder)
        {
            // A Credit Memo can be voided if it's not applied to this Invoice (TransactionPostOrder).
            // To determine this, look for the line item that links to this invoice, then check the amounts on the line item(s).
            // If they are all zero, WITHIN another Credit Memo (either salesCredit or salesReturn), then this can be voided
            bool retVal = true; // Assume the Credit Memo can be voided.
            // Both queries reuse one command, so the parameters are cleared between them.
            using (IDbCommand cmd = context.CreateCommand())
            {
                // For the Credit Memo:
                // Look for a line that links to the invoice.  If there are no items that link to this invoice, we're good, this Credit Memo can be voided.
                string sqlQuery = "SELECT TOP 1 hdr.PostOrder\r\n" +
                    "                    FROM JrnlRow jrow\r\n" +
                    "                    LEFT JOIN JrnlHdr hdr\r\n" +
                    "                    ON jrow.PostOrder = hdr.PostOrder\r\n" +
                    "                    WHERE jrow.LinkToAnotherTrx = ?\r\n" +
                    "                      AND hdr.JrnlKey_Partner = 0     -- Not a Partner\r\n" +
                    "                      AND hdr.JrnlKey_Journal <> ?    -- Journal_Quotes\r\n" +
                    "                      AND hdr.TrxVoidedBy = 0         -- Not Voided";
                cmd.CommandType = CommandType.Text;
                cmd.CommandText = sqlQuery;
                EntityDLO.AddParameter(cmd, ":LinkToAnotherTrx", DbType.Int32, TransactionPostOrder);
                // Headers in the Quotes journal are excluded, along with partner rows and rows
                // that have been voided.
                EntityDLO.AddParameter(cmd, ":JrnlKey_Journal", DbType.Int32, JournalType.JrnlQuotes);
                ZenvatoLogFile.Instance.DebugFormat(LogFile.LogCategory.Misc,
                    "TransactionDLO.CanBeVoided is using query {0}",
                    Helpers.DumpCommandAndParameters(cmd));
                // Any nonzero PostOrder from a live linking header blocks the void. A NULL or
                // non-int scalar counts as nothing found.
                int? nFoundPostOrder = cmd.ExecuteScalar() as int?;
                if (nFoundPostOrder.HasValue && 0 != nFoundPostOrder.Value)
                {
                    // There are checks that link to This Credit Memo, so return false.
                    retVal = false;
                }
                else
                {
                    // There are no checks that link to this Credit Memo, so look more closely at this Credit Memo.
                    // For the Credit Memo:
                    // 1) gets its line items
                    // 2) check if it's an adjustment or a return
                    // 3) if it's an adjustment, sum the Debit and Credit Separately, if both are zero, this adjustment is ok to void
                    //    ie, credit and debit to receivable cancel each other out
                    //    if it's a return, just check that there's no AmountApplied, that's the amount applied to this credit memo

                    // So what if the credit memo is an Invoice for a credit (intended to take money from the customer).
                    // Is that an adjustment or a return type? If it's a return type, then we're ok.
                    // If it's an adjustment type, just check the AMOUNT, should be 0.
                    sqlQuery = "SELECT SUM(jrow.Amount)\r\n" +
                        "                        FROM JrnlRow jrow\r\n" +
                        "                        LEFT JOIN JrnlHdr hdr\r\n" +
                        "                        ON jrow.PostOrder = hdr.PostOrder\r\n" +
                        "                        WHERE jrow.LinkToAnotherTrx = ?      --Detail records for this txn\r\n" +
                        "                           AND (hdr.TrxVoidedBy <> '0' AND (hdr.JrnlTypeEx = ? OR hdr.JrnlTypeEx = ?))  --AND A CREDIT MEMO that is VOIDED";
                    cmd.CommandType = CommandType.Text;
                    cmd.CommandText = sqlQuery;
                    // Without this clear, the first query's parameters would still bind to the
                    // second query's placeholders.
                    cmd.Parameters.Clear();
                    EntityDLO.AddParameter(cmd, ":LinkToAnotherTrx", DbType.Int32, TransactionPostOrder);
                    // Both parameters share a name but bind by position to the two JrnlTypeEx
                    // placeholders, sales credit first and sales return second.
                    EntityDLO.AddParameter(cmd, ":JournalEx", DbType.UInt32, JournalTypesEx.SalesCredit);
                    EntityDLO.AddParameter(cmd, ":JournalEx", DbType.UInt32, JournalTypesEx.SalesReturn);
                    ZenvatoLogFile.Instance.DebugFormat(LogFile.LogCategory.Misc,
                        "TransactionDLO.CanBeVoided is using query {0}",
                        Helpers.DumpCommandAndParameters(cmd));
                    // SUM over no rows returns NULL, which becomes a null nullable, so the memo
                    // stays voidable; only a nonzero total blocks it.
                    decimal ? appliedAmount = cmd.ExecuteScalar() as decimal ?;
                    if (appliedAmount.HasValue && !appliedAmount.Value.Equals(decimal.Zero))
                    {
                        // There are non zero amounts that link to This Credit Memo which is either a credit adjustment or a sales return.
                        retVal = false;
                    }
                    // Otherwise defaults to true.        
                }
            } // using cmd
            // True unless one of the two checks found a blocking link.
            return retVal;
        } // CanBeVoided
        #endregion public static Members
    } // TransactionDLO
} // Sage.Zenvato.DataAccess
