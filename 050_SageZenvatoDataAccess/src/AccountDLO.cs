using System;
using System.Text;
using System.Data;
using System.Collections.Generic;
using Sage.Zenvato.DataAccess.Query;
using Sage.DALRONO.RALNONO.Framework.Common;
using Sage.DALRONO.RALNONO.Framework.DataAccess;
using Sage.DALRONO.RALNONO.Framework.DataTypes;
using Sage.Zenvato.DataTypes;
using Sage.Zenvato.DataTypes.PropertyEnums;
using Sage.Zenvato.Common.Filter;

namespace Sage.Zenvato.DataAccess
{
    /// <summary>
    /// This is the Account Data Access Object responsible for peforming saves and retreival 
    /// on the Chart Of Accounts
    /// </summary>
    public class AccountDLO : MaintenanceDLO
    {
        /// <summary>
        /// This is the maximum AccountID length. It is used both for the ID parameter size and for
        /// key length validation.
        /// </summary>
        private const uint LENGTH_ACCOUNT_ID = 15;

        #region Where Clause Construction

        /// <summary>
        /// Appends the filter specific Where Clause to the command
        /// </summary>
        /// <param name="command">The command to append the where clause to</param>
        /// <param name="whereText">The text for the where clause (without the Where)</param>
        /// <param name="filter">The Enumeration filter specifying list items</param>
        /// <param name="dho">The DataHolder of this filter if present.</param>
        /// <param name="isForEnumerator">true if this is a temporary creation for only the enumerator</param>
        /// <param name="isMovingForward">true if the order of iteration is from the beginning</param>
        public override void AppendWhereClause( IDbCommand command, StringBuilder whereText, EntitySortOrder filter, EntityDHO dho, bool isForEnumerator,
            bool isMovingForward )
        {
            // The length is recorded before the base class appends its clauses. An unchanged
            // length means nothing came before, so the first clause added here must not start with
            // " AND ".
            int lenBefore = whereText.Length;
            base.AppendWhereClause(command, whereText, filter, dho, isForEnumerator, isMovingForward);

            // This flag is cleared by whichever clause is written first. After that, every later
            // clause is joined with " AND ".
            bool noPrevFilter = (lenBefore == whereText.Length);

            AccountFilter af = filter as AccountFilter;
            if (af != null)
            {
                // Add all of the clauses requested in the filter
                if (af.AccountsToInclude != null)
                {
                    AccountIDList idList = af.AccountsToInclude as AccountIDList;
                    AccountIDRange idRange = af.AccountsToInclude as AccountIDRange;
                    AccountNameList nameList = af.AccountsToInclude as AccountNameList;
                    AccountNameRange nameRange = af.AccountsToInclude as AccountNameRange;
                    // The included accounts are of one kind only: an ID list, an ID range, a name
                    // list or a name range. Any other kind adds no account condition.
                    if (idList != null)
                    {
                        // The "IN (" opener is written only for the first element, so an empty
                        // list writes no clause at all. An empty list therefore does not filter
                        // anything out.
                        bool first = true;
                        foreach (string id in idList.AccountIDsToInclude)
                        {
                            if (first)
                            {
                                if (!noPrevFilter) { whereText.Append(" AND "); }
                                noPrevFilter = false;
                                whereText.Append(" AccountID IN (");
                                first = false;
                            }
                            else
                            {
                                whereText.Append(", ");
                            }
                            whereText.AppendFormat("?");
                            // The parameters are positional "?" markers. Each one must be added in
                            // the same order as its marker appears in the text.
                            IDbDataParameter param = command.CreateParameter();
                            param.DbType = DbType.String;
                            param.Value = id;
                            command.Parameters.Add(param);
                        }
                        if (!first) { whereText.Append(")"); }
                    }
                    else if (idRange != null)
                    {
                        if (!noPrevFilter) { whereText.Append(" AND "); }
                        noPrevFilter = false;
                        // Both bounds are inclusive string comparisons, so the ordering follows
                        // the database collation for AccountID, not numeric order.
                        whereText.AppendFormat(" (AccountID >= ? AND AccountID<= ?)");
                        IDbDataParameter param = command.CreateParameter();
                        param.DbType = DbType.String;
                        param.Value = idRange.StartAt;
                        command.Parameters.Add(param);

                        param = command.CreateParameter();
                        param.DbType = DbType.String;
                        param.Value = idRange.EndAt;
                        command.Parameters.Add(param);
                    }
                    else if (nameList != null)
                    {
                        bool first = true;
                        foreach (string name in nameList.AccountNamesToInclude)
                        {
                            if (first)
                            {
                                if (!noPrevFilter) { whereText.Append(" AND "); }
                                noPrevFilter = false;
                                whereText.Append(" AccountDescription IN (");
                                first = false;
                            }
                            else
                            {
                                whereText.Append(", ");
                            }
                            whereText.AppendFormat("?");
                            IDbDataParameter param = command.CreateParameter();
                            param.DbType = DbType.String;
                            param.Value = name;
                            command.Parameters.Add(param);
                        }
                        if (!first) { whereText.Append(")"); }
                    }
                    else if (nameRange != null)
                    {
                        if (!noPrevFilter) { whereText.Append(" AND "); }
                        noPrevFilter = false;
                        // The names are compared as strings with inclusive bounds on
                        // AccountDescription.
                        whereText.AppendFormat(" (AccountDescription >= ? AND AccountDescription <= ?)");
                        IDbDataParameter param = command.CreateParameter();
                        param.DbType = DbType.String;
                        param.Value = nameRange.StartAt;
                        command.Parameters.Add(param);

                        param = command.CreateParameter();
                        param.DbType = DbType.String;
                        param.Value = nameRange.EndAt;
                        command.Parameters.Add(param);
                    }
                }
                // The type condition is ANDed with any account condition above. Both can apply to
                // the same query.
                if (af.AccountsTypesToInclude != null)
                {
                    AccountTypeList typList = af.AccountsTypesToInclude as AccountTypeList;
                    AccountTypeRange typRng = af.AccountsTypesToInclude as AccountTypeRange;
                    if (typList != null)
                    {
                        bool first = true;
                        foreach (AccountType typ in typList.AccountTypesToInclude)
                        {
                            if (first)
                            {
                                if (!noPrevFilter) { whereText.Append(" AND "); }
                                noPrevFilter = false;
                                whereText.Append(" AccountType IN (");
                                first = false;
                            }
                            else
                            {
                                whereText.Append(", ");
                            }
                            whereText.AppendFormat("?");
                            IDbDataParameter param = command.CreateParameter();
                            // Account types are sent as their UInt16 value, which matches how
                            // AccountType is read and written elsewhere in this class.
                            param.DbType = DbType.UInt16;
                            param.Value = (UInt16)typ;
                            command.Parameters.Add(param);
                        }
                        if (!first) { whereText.Append(")"); }
                    }
                    else if (typRng != null)
                    {
                        if (!noPrevFilter) { whereText.Append(" AND "); }
                        noPrevFilter = false;
                        whereText.AppendFormat(" (AccountType >= ? AND AccountType<= ?)");
                        IDbDataParameter param = command.CreateParameter();
                        param.DbType = DbType.UInt16;
                        // The range bounds are cast to their numeric values, so the range follows
                        // the enum's numeric order.
                        param.Value = (UInt16)typRng.StartAt;
                        command.Parameters.Add(param);

                        param = command.CreateParameter();
                        param.DbType = DbType.UInt16;
                        param.Value = (UInt16)typRng.EndAt;
                        command.Parameters.Add(param);
                    }
                }
            }
        }
        #endregion

        /// <summary>
        /// Gets the net activity of each specified account on during the specified date range.
        /// </summary>
        /// <param name="glAccountNumbers">The accounts on which the amounts are calculated.</param>
        /// <param name="epsilonPrecision">The min value above zero to report activity on.</param>
        /// <param name="roundingPrecision">The precision to report activity to (ie: decimal place mask).</param>
        /// <param name="isCashBasis">Include outstanding non-posted amounts that were included in cash base calc logic.</param>
        /// <param name="beginDate">The lower date in the range (inclusive).</param>
        /// <param name="endDate">The uppler date in the range (inclusive).</param>
        /// <returns>net activity of each specified account during the date range (out of balance for applicable accounts).</returns>
        public Dictionary<int, decimal> GetActivityForDateRange(List<int> glAccountNumbers,
                                                               ushort epsilonPrecision,
                                                               ushort roundingPrecision,
                                                               bool isCashBasis,
                                                               DateTime beginDate,
                                                               DateTime endDate)
        {
            // When the account list is null or empty, no account filter is added and every account
            // with posted activity is totalled.
            Dictionary<int, decimal> activityAmounts = null;

            // Only rows of posted journals are counted. Beginning balance and shadow headers are
            // excluded, as are rows not flagged IncludeInGL.
            string  commandText = @"SELECT 
                JrnlRow.GLAcntNumber AS GLAcntNumber,
                [AMOUNT_FIELD] AS Amount     
            FROM JrnlRow
	            INNER JOIN JrnlHdr ON 
		            JrnlHdr.PostOrder = JrnlRow.PostOrder AND 
		            JrnlHdr.TrxIsPosted = 1 AND 
		            JrnlHdr.IsBegBal != 1 AND 
		            JrnlHdr.JrnlKey_Shadow != 1  
                
                [AMOUNT_JOIN_PART]
            		
            WHERE
	            JrnlRow.IncludeInGL = 1".Replace("[AMOUNT_FIELD]", FixupRowAmountQueryPart.FormatAmountSQL(isCashBasis, "JrnlRow", epsilonPrecision, roundingPrecision))
                .Replace("[AMOUNT_JOIN_PART]", FixupRowAmountQueryPart.FormatJoinSQL("JrnlRow"));

            //only go after the precisions if this command actually uses them.
            commandText = string.Format(commandText, epsilonPrecision, roundingPrecision);

            // The date condition is left out only when both ends are the open sentinels. If only
            // one end is open, BETWEEN is still written with DateTime.MinValue or
            // DateTime.MaxValue as that end.
            if ((beginDate != DateTime.MinValue) || (endDate != DateTime.MaxValue))
            {
                // The "u" format gives "yyyy-MM-dd HH:mm:ssZ" with no time zone conversion.
                // Splitting on the space keeps only the date, so any time of day on the arguments
                // is ignored.
                string beginDateString = ((string)beginDate.ToString("u").Split(' ').GetValue(0));
                string endDateString = ((string)endDate.ToString("u").Split(' ').GetValue(0));

                // The doubled braces survive string.Format as the single braces of a
                // {d'yyyy-MM-dd'} date literal. BETWEEN keeps both ends inclusive, so a range
                // ending 2007-03-31 includes rows dated that day.
                commandText += string.Format(" AND (JrnlRow.RowDate BETWEEN {{d'{0}'}} AND {{d'{1}'}})", beginDateString, endDateString);
            }

            DataSet ds = new DataSet();
            using (DbOperationContext dbOperation = GetDbOperationContext(true))
            {
                IDbCommand command = dbOperation.CreateCommand();
                //apply the contraint
                if (glAccountNumbers != null)
                {
                    StringBuilder sb = new StringBuilder();
                    
                    // The limit counts the command without control characters, 2 characters per
                    // account for "?," and 33 for the " AND (JrnlRow.GLAcntNumber IN ())" wrapper.
                    // For example, 500 accounts add 1,033 characters. If the total would reach
                    // 64000, no account filter is added and every account with activity is
                    // returned.
                    if (StripControlChars(commandText).Length + (glAccountNumbers.Count * 2) + 33 < 64000)
                    {
                        foreach (int account in glAccountNumbers)
                        {
                            sb.Append("?,");
                            // The parameters are unnamed and bound by position. They must be added
                            // in the same order as the "?" markers, and after every marker that
                            // comes earlier in the text.
                            AppendParameter(command, System.Data.DbType.UInt32, "", account);
                        }
                        // The builder stays empty for an empty list, and then no IN clause is
                        // added, because "IN ()" is not valid.
                        if (sb.Length > 0)
                        {
                            // knock off last comma
                            sb.Remove(sb.Length - 1, 1);
                            commandText += string.Format(" AND (JrnlRow.GLAcntNumber IN ({0}))", sb.ToString());
                        }
                    }
                }
                // The command is stored without control characters, which is the same length the
                // 64000 check measured.
                command.CommandText = StripControlChars(commandText);
                

                IDbDataAdapter dataAdapter = dbOperation.CreateDataAdapter(command);
                dbOperation.FillDataAdapter(dataAdapter, ds);

                // An account appears in the result only if at least one row came back for it.
                // Accounts with no activity are absent, not zero.
                activityAmounts = new Dictionary<int, decimal>();

                using (DataTableReader reader = ds.CreateDataReader())
                {
                    if (reader.HasRows)
                    {
                        int glAccountNumberOrdinal = reader.GetOrdinal("GLAcntNumber");
                        int amountOrdinal = reader.GetOrdinal("Amount");
                        while (reader.Read())
                        {
                            int account = reader.GetInt32(glAccountNumberOrdinal);
                            decimal amount = reader.GetDecimal(amountOrdinal);
                            // One account can return many journal rows, so the amounts are summed.
                            // Rows of 10.00 and -4.50 for the same account give 5.50.
                            if (activityAmounts.ContainsKey(account))
                            {
                                activityAmounts[account] += amount;
                            }
                            else
                            {
                                activityAmounts.Add(account, amount);
                            }
                        }
                    }
                }
            }

            return activityAmounts;
        }

        /// <summary>
        /// Strips control characters from the provided text, converting whitespaces and consecutive
        /// control chars and whitespaces into a single whitespace.
        /// </summary>
        /// <param name="text">The text from which to strip the control characters.</param>
        /// <returns>The same text stripped of control characters.</returns>
        protected internal static string StripControlChars(string text)
        {
            bool hadWhiteSpace = false;
            bool hadControlChar = false;
            // Capacity and maximum capacity are both the input length. Each output space stands
            // for at least one whitespace character consumed, so the result never grows past the
            // input.
            StringBuilder cleansedText = new StringBuilder(text.Length, text.Length);

            foreach (char currentChar in text)
            {
                // Runs of ordinary whitespace collapse to a single space. Control whitespace (CR,
                // LF, tab) becomes a space only when a non-whitespace character follows and no
                // space was emitted already, so trailing line breaks are dropped. For example,
                // "A\r\n\tB" and "A \r\n B" both become "A B".
                if (char.IsWhiteSpace(currentChar))
                {
                    // Control characters that are not whitespace, such as NUL, fail IsWhiteSpace
                    // and are copied through unchanged in the branch below.
                    if (char.IsControl(currentChar))
                    {
                        hadControlChar = true;
                    }
                    else if (!hadWhiteSpace)
                    {
                        hadWhiteSpace = true;
                        hadControlChar = false;
                        cleansedText.Append(' ');
                    }
                }
                else
                {
                    hadWhiteSpace = false;
                    if (hadControlChar)
                    {
                        cleansedText.Append(' ');
                        hadControlChar = false;
                    }
                    cleansedText.Append(currentChar);
                }
            }

            return cleansedText.ToString();
        }

        #region Constructors

        /// <summary>
        /// Protected constructor to make creation handled by the instance
        /// </summary>
        protected AccountDLO() : base() { }

        #endregion

        #region Data Access Overrides

        /// <summary>
        /// Gets the name of the SQL table focused on by this DLO.
        /// </summary>
        /// <returns>The table name</returns>
        public override string TableName { get { return "Chart"; } }

        /// <summary>
        /// Gets the comma separated list of columns used to contain an 
        /// EntityDHO's revision.
        /// </summary>
        /// <returns>A comma separates list of the column names.</returns>
        public override string RevisionColumnNames { get { return "LastUpdateCounter"; } }

        /// <summary>
        /// Gets the comma seperated list of columns that should always be
        /// sorted by to assure a consistent list.
        /// </summary>
        /// <returns></returns>
        protected override string DefaultOrderByColumns { get { return "AccountID"; } }

        /// <summary>
        /// Gets the name of the column that identifies if an Account is inactive,
        /// and thus is only enumerated for maintenance lists.
        /// </summary>
        protected override String InactiveColumnName { get { return "AccountIsInactive"; } }

        #region Superclass Override - factory method

        /// <summary>
        /// Creates a DHO of the type this DLO creates
        /// </summary>
        /// <returns>An account dho</returns>
        public override EntityDHO CreateDHO() { return new AccountDHO(); }

        #endregion

        #region Superclass Overrides - Column <-> Property Mapping

        /// <summary>
        /// Returns the name of the column corresponding to the enum.
        /// </summary>
        /// <param name="value">The enum value to convert</param>
        /// <returns>A valid sql column name</returns>
        public override string ColumnNameFromEnum(System.Enum value)
        {
            // Unmapped values return null rather than throwing. Callers must handle a missing
            // column name.
            switch ((AccountProperty)value)
            {
                case AccountProperty.Description: return "AccountDescription";
                case AccountProperty.GL1099Index: return "GL1099Index";
                case AccountProperty.GLAccountNumber: return "GLAcntNumber";
                case AccountProperty.Guid: return "GUID";
                case AccountProperty.ID: return "AccountID";
                case AccountProperty.IsInactive: return "AccountIsInactive";
                case AccountProperty.LastDepositTicket: return "LastDepositTicket";
                case AccountProperty.NextCheckNumber: return "NextCheckNumber";
                case AccountProperty.NextEmailReceipt: return "NextEmailReceipt";
                case AccountProperty.ReceiptNumber: return "ReceiptNum";
                case AccountProperty.Revision: return "LastUpdateCounter";
                case AccountProperty.TaxCode: return "TaxCode";
                case AccountProperty.Type: return "AccountType";
            }
            return null;
        }

        /// <summary>
        /// Returns the name of the column corresponding to the property.
        /// </summary>
        /// <param name="propertyName">The property name to convert</param>
        /// <returns>A valid sql column name</returns>
        public override string ColumnNameFromProperty(string propertyName)
        {
            // These property names must stay in step with ColumnNameFromEnum, so that both lookups
            // give the same column.
            switch (propertyName)
            {
                case "Description": return "AccountDescription";
                case "GL1099Index": return "GL1099Index";
                case "GLAccountNumber": return "GLAcntNumber";
                case "Guid": return "GUID";
                case "ID": return "AccountID";
                case "IsInactive": return "AccountIsInactive";
                case "LastDepositTicket": return "LastDepositTicket";
                case "NextCheckNumber": return "NextCheckNumber";
                case "NextEmailReceipt": return "NextEmailReceipt";
                case "ReceiptNumber": return "ReceiptNum";
                case "Revision": return "LastUpdateCounter";
                case "TaxCode": return "TaxCode";
                case "Type": return "AccountType";
            }
            return null;
        }

        #endregion

        #region Superclass Overrides - Manifestation of Enum properties

        /// <summary>
        /// Appends a command parameter for the given value to the command.
        /// </summary>
        /// <param name="command">The command to add the parameter to</param>
        /// <param name="parameterName">The name of the parameter</param>
        /// <param name="sortOrder">The sort order specifying the property and data value</param>
        /// <param name="dho">The DataHolder that is being manipulated in the current operation</param>
        protected override IDbDataParameter AppendValueParameter(IDbCommand command, string parameterName,
            PropertySortOrder sortOrder, EntityDHO dho)
        {
            // The cast assumes the holder is an AccountDHO and throws InvalidCastException for any
            // other type.
            AccountDHO acctDHO = (AccountDHO)dho;
            IDbDataParameter parameter = command.CreateParameter();
            switch ((AccountProperty)sortOrder.Property)
            {
                case AccountProperty.Description:
                    // These sizes cap the parameter length for each column. A value longer than
                    // the size may be truncated or rejected by the provider.
                    parameter.Value = acctDHO.Description; parameter.DbType = DbType.String; parameter.Size = 30;
                    break;
                case AccountProperty.GL1099Index:
                    parameter.Value = acctDHO.GL1099Index; parameter.DbType = DbType.UInt16;
                    break;
                case AccountProperty.GLAccountNumber:
                    parameter.Value = acctDHO.GLAccountNumber; parameter.DbType = DbType.Int32;
                    break;
                case AccountProperty.Guid:
                    parameter.Value = acctDHO.Guid.ToByteArray(); parameter.DbType = DbType.Binary; parameter.Size = 16;
                    break;
                case AccountProperty.ID:
                    parameter.Value = acctDHO.ID; parameter.DbType = DbType.String; parameter.Size = (int)LENGTH_ACCOUNT_ID;
                    break;
                case AccountProperty.IsInactive:
                    parameter.Value = acctDHO.IsInactive; parameter.DbType = DbType.Byte;
                    break;
                case AccountProperty.LastDepositTicket:
                    parameter.Value = acctDHO.LastDepositTicket; parameter.DbType = DbType.String; parameter.Size = 20;
                    break;
                case AccountProperty.NextCheckNumber:
                    parameter.Value = acctDHO.NextCheckNumber; parameter.DbType = DbType.String; parameter.Size = 20;
                    break;
                case AccountProperty.NextEmailReceipt:
                    parameter.Value = acctDHO.NextEmailReceipt; parameter.DbType = DbType.String; parameter.Size = 20;
                    break;
                case AccountProperty.ReceiptNumber:
                    parameter.Value = acctDHO.ReceiptNumber; parameter.DbType = DbType.String; parameter.Size = 20;
                    break;
                case AccountProperty.Revision:
                    parameter.Value = acctDHO.Revision; parameter.DbType = DbType.UInt32;
                    break;
                case AccountProperty.TaxCode:
                    parameter.Value = acctDHO.TaxCode; parameter.DbType = DbType.String; parameter.Size = 12;
                    break;
                case AccountProperty.Type:
                    parameter.Value = acctDHO.Type; parameter.DbType = DbType.UInt16;
                    break;
                // Any property not listed here throws, so a new AccountProperty used for sorting
                // needs a case here.
                default: throw new InvalidCastException("Unknown property given.");
            }
            parameter.ParameterName = parameterName;
            command.Parameters.Add(parameter);
            return parameter;
        }

        #endregion

        #region Superclass overrides - Key Operations

        /// <summary>
        /// Gets the names of the columns contained in the database key.
        /// </summary>
        /// <param name="key">The key instance containing the key value types.</param>
        /// <returns>The names of the columns making up the key</returns>
        protected override string[] LookupKeyColumnNames(KeyInfoBase key)
        {
            //Account can contain 3 types of keys.
            //#1 Account ID / IsInactive, #2 GLAccount #, #3 GUID
            if (key is KeyInfo<Boolean, String>)
            {
                // The inactive flag comes first, then the ID. GetKeyFromReader reads them back at
                // ordinals 0 and 1 in that same order.
                return new String[] { "AccountIsInactive", "AccountID" };
            }
            else if (key is KeyInfo<int>)
            {
                return new String[] { "GLAcntNumber" };
            }
            else if (key is KeyInfo<Guid>)
            {
                return new String[] { "GUID" };
            }
            else if (key is KeyInfo<String>)
            {
                return new String[] { "AccountID" };
            }

            // bad key type given
            Log.Error(Sage.DALRONO.RALNONO.Framework.Common.LogFile.LogCategory.Usage,
                "Bad key type given for Account");
            // The bad key type is logged before the exception is thrown, so unexpected key types
            // show up in the log even if the caller catches the exception.
            throw new System.ArgumentException("Unknown key type", "key");
        }

        /// <summary>
        /// Determines if all the components of a key in string form are within the
        /// given length constraint that the keys must follow (for index usage)
        /// </summary>
        /// <param name="key">The list of key column names and the key values associated</param>
        /// <returns>false if any key value is too great for its database column.</returns>
        protected override bool ValidateKeyLengths(KeyInfoBase key)
        {
            bool retVal = true;
            String[] keyColumns = this.LookupKeyColumnNames(key);
            for (int ndx = 0; ndx < keyColumns.Length; ndx++)
            {
                String columnName = keyColumns[ndx];
                // Only AccountID has a length limit here. GLAcntNumber and GUID keys always pass.
                // A null AccountID value would throw when its Length is read.
                if (columnName == "AccountID")
                {
                    //"AccountIsInactive", "AccountID" { "GLAcntNumber" },  {"GUID" },  {"AccountID" };
                    retVal = ((key.KeyValue(ndx) as String).Length <= LENGTH_ACCOUNT_ID);
                }

                // This stops at the first column that fails, so the result is false as soon as any
                // AccountID component exceeds 15 characters.
                if (!retVal)
                {
                    break;
                }
            }
            return retVal;
        }

        /// <summary>
        /// Gets the DHO Key from the data store for the given type
        /// </summary>
        /// <param name="reader">The result set containing the key</param>
        /// <param name="keyInfoType">The key data type to create</param>
        /// <returns>The DHO Key populated with the key values from the result set</returns>
        protected override KeyInfoBase GetKeyFromReader(IDataRecord reader, KeyInfoBase keyInfoType)
        {
            KeyInfoBase keyInfo;
            if (keyInfoType is KeyInfo<Boolean, String>)
            {
                // These ordinals assume the key columns are selected in the order from
                // LookupKeyColumnNames: AccountIsInactive and then AccountID.
                bool isinactive = EntityDLO.GetBooleanByte(reader, 0);
                String id = EntityDLO.GetString(reader, 1);
                keyInfo = new KeyInfo<bool, string>(isinactive, id);
            }
            else
            {
                keyInfo = base.GetKeyFromReader(reader, keyInfoType);
            }
            return keyInfo;
        }

        #endregion

        #region Superclass overrides - Database Operations

        /// <summary>
        /// Does anything more that needs to be done after the command is run other than error 
        /// checking of the execution result (that is already done).
        /// </summary>
        /// <param name="operation">The type of entity operation performed</param>
        /// <param name="dho">The Entity being worked on</param>
        /// <param name="groupNumber">The order of the command.  The first
        /// command to cause a database operation will indicate zero.</param>
        /// <param name="dbOperation">The operation context in which we are running.</param>
        /// <param name="command">The command that was executed</param>
        protected override void PostExecuteCommand(EntityDLO.DbOperationType operation, EntityDHO dho, 
            int groupNumber, DbOperationContext dbOperation, IDbCommand command)
        {
            // The base handling runs first. The generated account number is only picked up for the
            // first command of an insert of a newly added account.
            base.PostExecuteCommand(operation, dho, groupNumber, dbOperation, command);
            if (operation == DbOperationType.Insert)
            {
                AccountDHO acct = (AccountDHO)dho;
                if (groupNumber == 0 && acct.IsAdded)
                {
                    // Get the returned autonumber
                    IDbDataParameter autoNumberParameter = command.Parameters[0] as IDbDataParameter;
                    if (autoNumberParameter != null)
                    {
                        // The generated value replaces the placeholder 0 that was sent on insert.
                        acct.GLAccountNumber = Convert.ToInt32(autoNumberParameter.Value);
                    }
                }
            }
        }

        /// <summary>
        /// Fills the DHO with data contained within the Reader at the current
        /// position.
        /// </summary>
        /// <param name="groupNumber">The group of fields the select statement
        /// contains data for</param>
        /// <param name="record">The result set to be read from</param>
        /// <param name="baseDHO">The DataHolder to be filled with the read values</param>
        /// <param name="currentColumn">The first column from the select statement to read from</param>
        protected override void FillDHOFromReader(int groupNumber, IDataRecord record, EntityDHO baseDHO, ref int currentColumn)
        {
            // The base class consumes its own columns first and advances currentColumn. Reading
            // here starts where it stopped.
            base.FillDHOFromReader(groupNumber, record, baseDHO, ref currentColumn);
            AccountDHO accDHO = (AccountDHO)baseDHO;
            switch (groupNumber)
            {
                // The read order must match the column order in SelectFieldsForGroup group 0
                // exactly, because columns are read by position.
                case 0:
                    accDHO.Description = EntityDLO.GetString(record, currentColumn++);
                    accDHO.GL1099Index = EntityDLO.GetUInt16(record, currentColumn++);
                    accDHO.GLAccountNumber = EntityDLO.GetInt32(record, currentColumn++);
                    accDHO.Guid = EntityDLO.GetGuid(record, currentColumn++);
                    accDHO.ID = EntityDLO.GetString(record, currentColumn++);
                    accDHO.IsInactive = EntityDLO.GetBooleanByte(record, currentColumn++);
                    accDHO.LastDepositTicket = EntityDLO.GetString(record, currentColumn++);
                    accDHO.NextCheckNumber = EntityDLO.GetString(record, currentColumn++);
                    accDHO.NextEmailReceipt = EntityDLO.GetString(record, currentColumn++);
                    accDHO.ReceiptNumber = EntityDLO.GetString(record, currentColumn++);
                    accDHO.MyRevision.RevisionNumber = EntityDLO.GetUInt32(record, currentColumn++);
                    accDHO.TaxCode = EntityDLO.GetString(record, currentColumn++);
                    accDHO.Type = (AccountType)EntityDLO.GetUInt16(record, currentColumn++);

                    // be a good dho, and mark us as unmodified
                    accDHO.IsUnchanged = true;
                    break;
                case 1:
                    // 42 balances of Debit, Credit and Net use 126 columns, in the Balance0Dr to
                    // Balance41Net order of group 1.
                    for ( int retBalanceNdx = 0; retBalanceNdx < 42; retBalanceNdx++ )
                    {
                        accDHO.Balances[retBalanceNdx].Debit = EntityDLO.GetDecimal( record, currentColumn++ );
                        accDHO.Balances[retBalanceNdx].Credit = EntityDLO.GetDecimal( record, currentColumn++ );
                        accDHO.Balances[retBalanceNdx].Net = EntityDLO.GetDecimal( record, currentColumn++ );
                    }   
                    break;
                case 2:
                    // HasPurgedTrx comes before the 15 purged balances, which gives 1 + 45 = 46
                    // columns in group 2.
                    accDHO.HasPurgedTrx = EntityDLO.GetBinaryBoolArray(record, currentColumn++);
                    for (int purBalanceNdx = 0; purBalanceNdx < 15; purBalanceNdx++)
                    {
                        accDHO.PurgedBalances[purBalanceNdx].Debit = EntityDLO.GetDecimal(record, currentColumn++);
                        accDHO.PurgedBalances[purBalanceNdx].Credit = EntityDLO.GetDecimal(record, currentColumn++);
                        accDHO.PurgedBalances[purBalanceNdx].Net = EntityDLO.GetDecimal(record, currentColumn++);
                    }
                    break;
                // Only groups 0 to 2 exist. The select, fill, update-column and update-parameter
                // methods must all agree on these groups.
                default: throw new ApplicationException(String.Format("Group {0} is not supported by {1}.", groupNumber.ToString(), this.GetType().Name));
            }
        }

		#endregion

        #region superclass overrides - retreiving information

        /// <summary>
        /// Composes the part of the SQL select statement for the given properties group.
        /// </summary>
        /// <param name="groupNumber">The order of the part: 0 for the first group,
        /// 1 for the next (no sort occurs), and so forth.</param>
        protected override string SelectFieldsForGroup(int groupNumber)
        {
            string retVal = base.SelectFieldsForGroup(groupNumber);
            // The separator is added only when the base class returned columns, so the list never
            // starts with a comma.
            if (retVal != null && retVal.Length > 0)
            {
                retVal += ", ";
            }
            switch (groupNumber)
            {
                case 0:
                    // This order is what FillDHOFromReader group 0 relies on. Reordering one
                    // requires reordering the other.
                    retVal += "\"AccountDescription\", \"GL1099Index\", \"GLAcntNumber\", \"GUID\", \"AccountID\", \"AccountIsInactive\", \"LastDepositTicket\", "
                            + "\"NextCheckNumber\", \"NextEmailReceipt\", \"ReceiptNum\", \"LastUpdateCounter\", \"TaxCode\", \"AccountType\"";
                    break;
                case 1:
                    retVal += "\"Balance0Dr\", \"Balance0Cr\", \"Balance0Net\", \"Balance1Dr\", \"Balance1Cr\", \"Balance1Net\", \"Balance2Dr\", \"Balance2Cr\", \"Balance2Net\", "
                        + "\"Balance3Dr\", \"Balance3Cr\", \"Balance3Net\", \"Balance4Dr\", \"Balance4Cr\", \"Balance4Net\", \"Balance5Dr\", \"Balance5Cr\", \"Balance5Net\", "
                        + "\"Balance6Dr\", \"Balance6Cr\", \"Balance6Net\", \"Balance7Dr\", \"Balance7Cr\", \"Balance7Net\", \"Balance8Dr\", \"Balance8Cr\", \"Balance8Net\", "
                        + "\"Balance9Dr\", \"Balance9Cr\", \"Balance9Net\", \"Balance10Dr\", \"Balance10Cr\", \"Balance10Net\", \"Balance11Dr\", \"Balance11Cr\", \"Balance11Net\", "
                        + "\"Balance12Dr\", \"Balance12Cr\", \"Balance12Net\", \"Balance13Dr\", \"Balance13Cr\", \"Balance13Net\", \"Balance14Dr\", \"Balance14Cr\", \"Balance14Net\", "
                        + "\"Balance15Dr\", \"Balance15Cr\", \"Balance15Net\", \"Balance16Dr\", \"Balance16Cr\", \"Balance16Net\", \"Balance17Dr\", \"Balance17Cr\", \"Balance17Net\", "
                        + "\"Balance18Dr\", \"Balance18Cr\", \"Balance18Net\", \"Balance19Dr\", \"Balance19Cr\", \"Balance19Net\", \"Balance20Dr\", \"Balance20Cr\", \"Balance20Net\", "
                        + "\"Balance21Dr\", \"Balance21Cr\", \"Balance21Net\", \"Balance22Dr\", \"Balance22Cr\", \"Balance22Net\", \"Balance23Dr\", \"Balance23Cr\", \"Balance23Net\", "
                        + "\"Balance24Dr\", \"Balance24Cr\", \"Balance24Net\", \"Balance25Dr\", \"Balance25Cr\", \"Balance25Net\", \"Balance26Dr\", \"Balance26Cr\", \"Balance26Net\", "
                        + "\"Balance27Dr\", \"Balance27Cr\", \"Balance27Net\", \"Balance28Dr\", \"Balance28Cr\", \"Balance28Net\", \"Balance29Dr\", \"Balance29Cr\", \"Balance29Net\", "
                        + "\"Balance30Dr\", \"Balance30Cr\", \"Balance30Net\", \"Balance31Dr\", \"Balance31Cr\", \"Balance31Net\", \"Balance32Dr\", \"Balance32Cr\", \"Balance32Net\", "
                        + "\"Balance33Dr\", \"Balance33Cr\", \"Balance33Net\", \"Balance34Dr\", \"Balance34Cr\", \"Balance34Net\", \"Balance35Dr\", \"Balance35Cr\", \"Balance35Net\", "
                        + "\"Balance36Dr\", \"Balance36Cr\", \"Balance36Net\", \"Balance37Dr\", \"Balance37Cr\", \"Balance37Net\", \"Balance38Dr\", \"Balance38Cr\", \"Balance38Net\", "
                        + "\"Balance39Dr\", \"Balance39Cr\", \"Balance39Net\", \"Balance40Dr\", \"Balance40Cr\", \"Balance40Net\", \"Balance41Dr\", \"Balance41Cr\", \"Balance41Net\"";
                    break;
                case 2:
                    retVal += "\"HasPurgedTrx\", \"PurgedBalance0Dr\", \"PurgedBalance0Cr\", \"PurgedBalance0Net\", \"PurgedBalance1Dr\", \"PurgedBalance1Cr\", \"PurgedBalance1Net\", "
                        + "\"PurgedBalance2Dr\", \"PurgedBalance2Cr\", \"PurgedBalance2Net\", \"PurgedBalance3Dr\", \"PurgedBalance3Cr\", \"PurgedBalance3Net\", \"PurgedBalance4Dr\", "
                        + "\"PurgedBalance4Cr\", \"PurgedBalance4Net\", \"PurgedBalance5Dr\", \"PurgedBalance5Cr\", \"PurgedBalance5Net\", \"PurgedBalance6Dr\", \"PurgedBalance6Cr\", "
                        + "\"PurgedBalance6Net\", \"PurgedBalance7Dr\", \"PurgedBalance7Cr\", \"PurgedBalance7Net\", \"PurgedBalance8Dr\", \"PurgedBalance8Cr\", \"PurgedBalance8Net\", "
                        + "\"PurgedBalance9Dr\", \"PurgedBalance9Cr\", \"PurgedBalance9Net\", \"PurgedBalance10Dr\", \"PurgedBalance10Cr\", \"PurgedBalance10Net\", "
                        + "\"PurgedBalance11Dr\", \"PurgedBalance11Cr\", \"PurgedBalance11Net\", \"PurgedBalance12Dr\", \"PurgedBalance12Cr\", \"PurgedBalance12Net\", "
                        + "\"PurgedBalance13Dr\", \"PurgedBalance13Cr\", \"PurgedBalance13Net\", \"PurgedBalance14Dr\", \"PurgedBalance14Cr\", \"PurgedBalance14Net\"";
                    break;
                default: throw new ApplicationException(String.Format("Group {0} is not supported by {1}.", groupNumber.ToString(), this.GetType().Name));
            }
            return retVal;
        }

        #endregion

        #region Superclass Overrides - Changing

        /// <summary>
        /// Adds the parameters for the insert command based on the DHO's data.
        /// </summary>
        /// <param name="baseDHO">The DHO whose data should be inserted</param>
        /// <param name="command">The command the parameters should be added to</param>
        /// <param name="dbOperation">The data context on which we are operating.</param>
        /// <param name="isReusingCmd">
        /// Indicates if this is most likely a repeated use of the command.  This may change the approach of adding a command,
        /// as some methods of adding parameters cause 'reformatting' of the entire command text.
        /// </param>
        protected override void AddInsertCommandParametersForDHO(EntityDHO baseDHO, IDbCommand command, DbOperationContext dbOperation, bool isReusingCmd )
        {
            IDbDataParameter param;
            AccountDHO acctDHO = (AccountDHO)baseDHO;
            
            // The base parameters are added first. Each parameter's position must match the order
            // of the insert column list.
            base.AddInsertCommandParametersForDHO(baseDHO, command, dbOperation, isReusingCmd);
            // GLAcntNumber is an output parameter sent as 0. The database assigns the value, and
            // PostExecuteCommand reads it back.
            param = AddParameter(command, isReusingCmd, ":GLAcntNumber", DbType.UInt32, 0); param.Direction = ParameterDirection.Output;
            param = AddParameter(command, isReusingCmd, ":AccountID", DbType.String, acctDHO.ID);
            param = AddParameter(command, isReusingCmd, ":AccountType", DbType.UInt16, (UInt16)acctDHO.Type);
            param = AddParameter(command, isReusingCmd, ":AccountDescription", DbType.String, acctDHO.Description);
            param = AddParameter(command, isReusingCmd, ":AccountIsInactive", DbType.Byte, acctDHO.IsInactive);
            param = AddGuidParameter(command, isReusingCmd, ":GUID", acctDHO.Guid);
            param = AddParameter(command, isReusingCmd, ":TaxCode", DbType.String, acctDHO.TaxCode);
            param = AddParameter(command, isReusingCmd, ":NextCheckNumber", DbType.String, acctDHO.NextCheckNumber);
            param = AddParameter(command, isReusingCmd, ":GL1099Index", DbType.UInt16, acctDHO.GL1099Index);
            param = AddParameter(command, isReusingCmd, ":ReceiptNum", DbType.String, acctDHO.ReceiptNumber);
            param = AddParameter(command, isReusingCmd, ":LastDepositTicket", DbType.String, acctDHO.LastDepositTicket);
            param = AddParameter(command, isReusingCmd, ":NextEmailReceipt", DbType.String, acctDHO.NextEmailReceipt);
            // An insert stores the revision already increased by one, matching what an update
            // stores through "?+1".
            param = AddParameter(command, isReusingCmd, ":LastUpdateCounter", DbType.UInt32, acctDHO.MyRevision.RevisionNumber + 1);
        }

        /// <summary>
        /// Adds the parameters for the update command based on the DHO's data.
        /// </summary>
        /// <param name="groupNumber">The order of the group of columns that are to 
        /// be updated: This method should only add parameters for that group</param>
        /// <param name="baseDHO">The DHO whose data should be inserted</param>
        /// <param name="command">The command the parameters should be added to</param>
        /// <param name="dbOperation">The data context on which we are operating.</param>
        /// <param name="isReusingCmd">
        /// Indicates if this is most likely a repeated use of the command.  This may change the approach of adding a command,
        /// as some methods of adding parameters cause 'reformatting' of the entire command text.
        /// </param>
        protected override void AddUpdateCommandParametersForDHO(int groupNumber, EntityDHO baseDHO, IDbCommand command,
            DbOperationContext dbOperation, bool isReusingCmd )
        {
            IDbDataParameter param;
            AccountDHO acctDHO = (AccountDHO)baseDHO;

            // Parameters are bound in the order added. Each group's order must match the "= ?"
            // order in GetUpdateColumnsForGroup.
            base.AddUpdateCommandParametersForDHO(groupNumber, baseDHO, command, dbOperation, isReusingCmd);
            switch (groupNumber)
            {
                case 0: // This is the main set
                    param = AddParameter(command, isReusingCmd, ":AccountID", DbType.String, acctDHO.ID);
                    param = AddParameter(command, isReusingCmd, ":AccountType", DbType.UInt16, (UInt16)acctDHO.Type);
                    param = AddParameter(command, isReusingCmd, ":AccountDescription", DbType.String, acctDHO.Description);
                    param = AddParameter(command, isReusingCmd, ":AccountIsInactive", DbType.Byte, acctDHO.IsInactive);
                    param = AddGuidParameter(command, isReusingCmd, ":GUID", acctDHO.Guid);
                    param = AddParameter(command, isReusingCmd, ":TaxCode", DbType.String, acctDHO.TaxCode);
                    param = AddParameter(command, isReusingCmd, ":NextCheckNumber", DbType.String, acctDHO.NextCheckNumber);
                    param = AddParameter(command, isReusingCmd, ":GL1099Index", DbType.UInt16, acctDHO.GL1099Index);
                    param = AddParameter(command, isReusingCmd, ":ReceiptNum", DbType.String, acctDHO.ReceiptNumber);
                    param = AddParameter(command, isReusingCmd, ":LastDepositTicket", DbType.String, acctDHO.LastDepositTicket);
                    param = AddParameter(command, isReusingCmd, ":NextEmailReceipt", DbType.String, acctDHO.NextEmailReceipt);
                    // This is the current revision. The SET text adds 1 to it on the server
                    // ("LastUpdateCounter" = ?+1).
                    param = AddParameter(command, isReusingCmd, ":LastUpdateCounter", DbType.UInt32, acctDHO.MyRevision.RevisionNumber);
                    break;
                case 1: // The balances
                    for( int retBalanceNdx = 0; retBalanceNdx < 42; retBalanceNdx++ )
                    {
                        param = AddParameter(command, isReusingCmd, String.Format(":Balance{0}Dr", retBalanceNdx), DbType.Decimal, acctDHO.Balances[retBalanceNdx].Debit);
                        // A precision of 39 with a scale of 19 is applied to every balance
                        // parameter, for both regular and purged balances.
                        param.Precision = 39;
                        param.Scale = 19;
                        param = AddParameter(command, isReusingCmd, String.Format(":Balance{0}Cr", retBalanceNdx), DbType.Decimal, acctDHO.Balances[retBalanceNdx].Credit);
                        param.Precision = 39;
                        param.Scale = 19;
                        param = AddParameter(command, isReusingCmd, String.Format(":Balance{0}Net", retBalanceNdx), DbType.Decimal, acctDHO.Balances[retBalanceNdx].Net);
                        param.Precision = 39;
                        param.Scale = 19;
                    }
                    break;
                case 2: // The purged balances
                    // The purged-transaction flags go first, matching "HasPurgedTrx" = ? at the
                    // start of the group 2 SET list.
                    param = AddBinaryParameter(command, isReusingCmd, ":HasPurgedTrx", acctDHO.HasPurgedTrx);
                    for (int retBalanceNdx = 0; retBalanceNdx < 15; retBalanceNdx++)
                    {
                        param = AddParameter(command, isReusingCmd, String.Format(":PurgedBalance{0}Dr", retBalanceNdx), DbType.Decimal, acctDHO.PurgedBalances[retBalanceNdx].Debit);
                        param.Precision = 39;
                        param.Scale = 19;
                        param = AddParameter(command, isReusingCmd, String.Format(":PurgedBalance{0}Cr", retBalanceNdx), DbType.Decimal, acctDHO.PurgedBalances[retBalanceNdx].Credit);
                        param.Precision = 39;
                        param.Scale = 19;
                        param = AddParameter(command, isReusingCmd, String.Format(":PurgedBalance{0}Net", retBalanceNdx), DbType.Decimal, acctDHO.PurgedBalances[retBalanceNdx].Net);
                        param.Precision = 39;
                        param.Scale = 19;
                    }
                    break;
                default: throw new ApplicationException(String.Format("Group {0} is not supported by {1}.", groupNumber.ToString(), this.GetType().Name));
            }
        }

        /// <summary>
        /// Adds the parameters to the UPDATE command's Where clause
        /// </summary>
        /// <param name="groupNumber">The set or order of the property group 
        /// to be updated.</param>
        /// <param name="baseDHO">The DHO whose data should be inserted</param>
        /// <param name="command">The command the parameters should be added to</param>
        /// <param name="dbOperation">The data context on which we are operating.</param>
        /// <param name="isReusingCmd">
        /// Indicates if this is most likely a repeated use of the command.  This may change the approach of adding a command,
        /// as some methods of adding parameters cause 'reformatting' of the entire command text.
        /// </param>
        protected override void AddUpdateWhereParametersForDHO(int groupNumber, EntityDHO baseDHO,
            IDbCommand command, DbOperationContext dbOperation, bool isReusingCmd)
        {
            IDbDataParameter param;
            AccountDHO acctDHO = (AccountDHO)baseDHO;

            base.AddUpdateWhereParametersForDHO(groupNumber, baseDHO, command, dbOperation, isReusingCmd);
            // The WHERE parameters follow the SET parameters, in the GUID then LastUpdateCounter
            // order of GetWhereClause.
            param = AddGuidParameter(command, isReusingCmd, ":WhGUID", acctDHO.Guid);
            // The revision must equal the stored counter, or the update matches no row. This
            // prevents overwriting a change saved by someone else.
            uint revisionNumber = acctDHO.MyRevision.RevisionNumber;
            // Only group 0 raises the counter. Later groups run after it has already gone up by
            // one, so they must compare against revision + 1. For example, revision 7 becomes 8
            // after group 0, and groups 1 and 2 then match 8.
            if (groupNumber > 0)
            {
                //this is not the 'default' group, each additional group increments the revision by not incrementing the revision in the SET statement
                revisionNumber++;
            }
            AddParameter(command, isReusingCmd, ":WhLastUpdateCounter", DbType.UInt32, revisionNumber);
        }


        /// <summary>
        /// Composes the partial SQL update statement for the given
        /// property group. Namely, the text between SET and WHERE
        /// </summary>
        /// <param name="groupNumber">The order of the group to be updated.</param>
        /// <returns>The SQL sub-statement</returns>
        protected override string GetUpdateColumnsForGroup(int groupNumber)
        {
            string retVal = base.GetUpdateColumnsForGroup(groupNumber);
            // The separator is added only when the base class returned columns for this group.
            if (retVal != null && retVal.Length > 0)
            {
                retVal += ", ";
            }
            switch (groupNumber)
            {
                case 0:
                    // Only this group bumps LastUpdateCounter. The balance groups leave it
                    // unchanged, which the WHERE parameters rely on.
                    retVal += "\"AccountID\" = ?, \"AccountType\" = ?, \"AccountDescription\" = ?, \"AccountIsInactive\" = ?, \"GUID\" = ?, \"TaxCode\" = ?, " +
                    "\"NextCheckNumber\" = ?, \"GL1099Index\" = ?, \"ReceiptNum\" = ?, \"LastDepositTicket\" = ?, \"NextEmailReceipt\" = ?, \"LastUpdateCounter\" = ?+1";
                    break;
                case 1:
                    retVal += "\"Balance0Dr\" = ?, \"Balance0Cr\" = ?, \"Balance0Net\" = ?, \"Balance1Dr\" = ?, \"Balance1Cr\" = ?, \"Balance1Net\" = ?, \"Balance2Dr\" = ?, " +
                    "\"Balance2Cr\" = ?, \"Balance2Net\" = ?, \"Balance3Dr\" = ?, \"Balance3Cr\" = ?, \"Balance3Net\" = ?, \"Balance4Dr\" = ?, \"Balance4Cr\" = ?, \"Balance4Net\" = ?, " +
                    "\"Balance5Dr\" = ?, \"Balance5Cr\" = ?, \"Balance5Net\" = ?, \"Balance6Dr\" = ?, \"Balance6Cr\" = ?, \"Balance6Net\" = ?, \"Balance7Dr\" = ?, \"Balance7Cr\" = ?, " +
                    "\"Balance7Net\" = ?, \"Balance8Dr\" = ?, \"Balance8Cr\" = ?, \"Balance8Net\" = ?, \"Balance9Dr\" = ?, \"Balance9Cr\" = ?, \"Balance9Net\" = ?, \"Balance10Dr\" = ?, " +
                    "\"Balance10Cr\" = ?, \"Balance10Net\" = ?, \"Balance11Dr\" = ?, \"Balance11Cr\" = ?, \"Balance11Net\" = ?, \"Balance12Dr\" = ?, \"Balance12Cr\" = ?, \"Balance12Net\" = ?, " +
                    "\"Balance13Dr\" = ?, \"Balance13Cr\" = ?, \"Balance13Net\" = ?, \"Balance14Dr\" = ?, \"Balance14Cr\" = ?, \"Balance14Net\" = ?, \"Balance15Dr\" = ?, \"Balance15Cr\" = ?, " +
                    "\"Balance15Net\" = ?, \"Balance16Dr\" = ?, \"Balance16Cr\" = ?, \"Balance16Net\" = ?, \"Balance17Dr\" = ?, \"Balance17Cr\" = ?, \"Balance17Net\" = ?, " +
                    "\"Balance18Dr\" = ?, \"Balance18Cr\" = ?, \"Balance18Net\" = ?, \"Balance19Dr\" = ?, \"Balance19Cr\" = ?, \"Balance19Net\" = ?, \"Balance20Dr\" = ?, \"Balance20Cr\" = ?, " +
                    "\"Balance20Net\" = ?, \"Balance21Dr\" = ?, \"Balance21Cr\" = ?, \"Balance21Net\" = ?, \"Balance22Dr\" = ?, \"Balance22Cr\" = ?, \"Balance22Net\" = ?, " +
                    "\"Balance23Dr\" = ?, \"Balance23Cr\" = ?, \"Balance23Net\" = ?, \"Balance24Dr\" = ?, \"Balance24Cr\" = ?, \"Balance24Net\" = ?, \"Balance25Dr\" = ?, \"Balance25Cr\" = ?, " +
                    "\"Balance25Net\" = ?, \"Balance26Dr\" = ?, \"Balance26Cr\" = ?, \"Balance26Net\" = ?, \"Balance27Dr\" = ?, \"Balance27Cr\" = ?, \"Balance27Net\" = ?, " +
                    "\"Balance28Dr\" = ?, \"Balance28Cr\" = ?, \"Balance28Net\" = ?, \"Balance29Dr\" = ?, \"Balance29Cr\" = ?, \"Balance29Net\" = ?, \"Balance30Dr\" = ?, \"Balance30Cr\" = ?, " +
                    "\"Balance30Net\" = ?, \"Balance31Dr\" = ?, \"Balance31Cr\" = ?, \"Balance31Net\" = ?, \"Balance32Dr\" = ?, \"Balance32Cr\" = ?, \"Balance32Net\" = ?, " +
                    "\"Balance33Dr\" = ?, \"Balance33Cr\" = ?, \"Balance33Net\" = ?, \"Balance34Dr\" = ?, \"Balance34Cr\" = ?, \"Balance34Net\" = ?, \"Balance35Dr\" = ?, \"Balance35Cr\" = ?, " +
                    "\"Balance35Net\" = ?, \"Balance36Dr\" = ?, \"Balance36Cr\" = ?, \"Balance36Net\" = ?, \"Balance37Dr\" = ?, \"Balance37Cr\" = ?, \"Balance37Net\" = ?, " +
                    "\"Balance38Dr\" = ?, \"Balance38Cr\" = ?, \"Balance38Net\" = ?, \"Balance39Dr\" = ?, \"Balance39Cr\" = ?, \"Balance39Net\" = ?, \"Balance40Dr\" = ?, \"Balance40Cr\" = ?, " +
                    "\"Balance40Net\" = ?, \"Balance41Dr\" = ?, \"Balance41Cr\" = ?, \"Balance41Net\" = ?";
                    break;
                case 2:
                    retVal += "\"HasPurgedTrx\" = ?, \"PurgedBalance0Dr\" = ?, \"PurgedBalance0Cr\" = ?, \"PurgedBalance0Net\" = ?, \"PurgedBalance1Dr\" = ?, \"PurgedBalance1Cr\" = ?, " +
                        "\"PurgedBalance1Net\" = ?, \"PurgedBalance2Dr\" = ?, \"PurgedBalance2Cr\" = ?, \"PurgedBalance2Net\" = ?, \"PurgedBalance3Dr\" = ?, \"PurgedBalance3Cr\" = ?, " +
                        "\"PurgedBalance3Net\" = ?, \"PurgedBalance4Dr\" = ?, \"PurgedBalance4Cr\" = ?, \"PurgedBalance4Net\" = ?, \"PurgedBalance5Dr\" = ?, \"PurgedBalance5Cr\" = ?, " +
                        "\"PurgedBalance5Net\" = ?, \"PurgedBalance6Dr\" = ?, \"PurgedBalance6Cr\" = ?, \"PurgedBalance6Net\" = ?, \"PurgedBalance7Dr\" = ?, \"PurgedBalance7Cr\" = ?, " +
                        "\"PurgedBalance7Net\" = ?, \"PurgedBalance8Dr\" = ?, \"PurgedBalance8Cr\" = ?, \"PurgedBalance8Net\" = ?, \"PurgedBalance9Dr\" = ?, \"PurgedBalance9Cr\" = ?, " +
                        "\"PurgedBalance9Net\" = ?, \"PurgedBalance10Dr\" = ?, \"PurgedBalance10Cr\" = ?, \"PurgedBalance10Net\" = ?, \"PurgedBalance11Dr\" = ?, \"PurgedBalance11Cr\" = ?, " +
                        "\"PurgedBalance11Net\" = ?, \"PurgedBalance12Dr\" = ?, \"PurgedBalance12Cr\" = ?, \"PurgedBalance12Net\" = ?, \"PurgedBalance13Dr\" = ?, \"PurgedBalance13Cr\" = ?, " +
                        "\"PurgedBalance13Net\" = ?, \"PurgedBalance14Dr\" = ?, \"PurgedBalance14Cr\" = ?, \"PurgedBalance14Net\" = ?";
                    break;
                default: throw new ApplicationException(String.Format("Group {0} is not supported by {1}.", groupNumber.ToString(), this.GetType().Name));
            }
            return retVal;
        }

        /// <summary>
        /// Composes the partial SQL where clause to restrict updates to 
        /// existing records.
        /// </summary>
        protected override string GetWhereClause()
        {
            // The GUID and revision check is ANDed after any base conditions, with both parts in
            // parentheses so that an OR in the base text cannot widen the match.
            string retVal = base.GetWhereClause();
            string GUIDClause = "\"GUID\" = ? AND \"LastUpdateCounter\" = ?";
            if (retVal == null || retVal.Length == 0)
            {
                retVal = GUIDClause;
            }
            else
            {
                retVal = String.Format("({0}) AND ({1})", retVal, GUIDClause);
            }
            return retVal;
        }

        #endregion

        #endregion

		#region - Singleton Pattern -
		/// <summary>
		/// This lock object guards creation of the shared instance.
		/// </summary>
		private static object s_syncRoot = new Object();
		/// <summary>
		/// The field is volatile so that a thread passing the unlocked null check sees a fully
		/// constructed instance.
		/// </summary>
		private static volatile AccountDLO s_DLO;

		public static AccountDLO Instance
		{
			get
			{
				// Double-checked locking: the lock is taken only while the instance is missing,
				// and the second check stops two threads from both creating it.
				if (s_DLO == null)
				{
					lock(s_syncRoot)
					{
						if ( s_DLO == null)
						{
							s_DLO = new AccountDLO();
						}
					}
				}
				return s_DLO;
			}
		}
		#endregion
    }
}
