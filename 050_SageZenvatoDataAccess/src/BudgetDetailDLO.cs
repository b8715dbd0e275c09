using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System.Data;
using System.Diagnostics;

using Sage.DALRONO.RALNONO.Framework.Common;
using Sage.DALRONO.RALNONO.Framework.DataAccess;
using Sage.DALRONO.RALNONO.Framework.DataTypes;
using Sage.Zenvato.DataTypes.PropertyEnums;

namespace Sage.Zenvato.DataAccess
{
    /// <summary>
    /// Maps BudgetDetailDHO to the "Budget Details" table. Reads and writes cover the two key Guids
    /// plus 56 period columns in a fixed order.
    /// </summary>
    public class BudgetDetailDLO
        : ZenvatoDLO
    {
        #region[ Sigleton Methods]

        /// <summary>
        /// Double-checked locking. The volatile field makes the null check outside the lock see a
        /// fully built instance.
        /// </summary>
        private static object s_syncRoot = new object();
        private static volatile BudgetDetailDLO s_DLO;

        public static BudgetDetailDLO Instance
        {
            get
            {
                if (s_DLO == null)
                {
                    lock (s_syncRoot)
                    {
                        if (s_DLO == null)
                            s_DLO = new BudgetDetailDLO();
                    }
                }
                return s_DLO;
            }
        }

        #endregion

        /// <summary>
        /// Given the accountList is not found in the DB, then return it in the collection.
        /// </summary>
        /// <param name="context">The OperationDB context.</param>
        /// <param name="accountList">The collection of account to be compare against in the DB.</param>
        /// <returns>Return the collection that do not exists in the given Account TABLE.</returns>
        public ArrayList GetInvalidAccounts(DbOperationContext context, ArrayList accountList)
        {
            ArrayList invalidAccounts = new ArrayList();

            // An empty list returns an empty result without running a query, since "IN ()" would
            // not be valid SQL.
            if (0 != accountList.Count)
            {
                StringBuilder sb = new StringBuilder();
                sb.AppendFormat("SELECT DISTINCT GUID FROM {0} WHERE GUID IN (", AccountDLO.Instance.TableName);

                IDbCommand cmd = context.CreateCommand();
                cmd.CommandType = CommandType.Text;

                bool isFirstAccount = true;
                foreach (Guid account in accountList)
                {
                    if (isFirstAccount)
                    {
                        // One "?" placeholder per account, in the same order as the parameters
                        // added below; the provider binds them by position.
                        sb.Append("?");
                        isFirstAccount = false;
                    }
                    else
                        sb.Append(",?");
                    // Every parameter uses the same name, so binding relies only on position.
                    EntityDLO.AddGuidParameter(cmd, ":p", account);
                }
                sb.Append(")");

                cmd.CommandText = sb.ToString();

                ArrayList accountsFound = new ArrayList();
                using (IDataReader reader = cmd.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        // GUID
                        Guid guid = EntityDLO.GetGuid(reader, 0);
                        accountsFound.Add(guid);
                    }
                }

                // Only compute this if it does not match the accountList count.
                if (accountsFound.Count != accountList.Count)
                {
                    foreach (Guid account in accountList)
                    {
                        // ArrayList.Contains is linear, so this scan is quadratic in the number of
                        // accounts.
                        if (!accountsFound.Contains(account))
                        {
                            invalidAccounts.Add(account);
                        }
                    }
                }
            }

            return invalidAccounts;
        }


        protected BudgetDetailDLO()
        {
        }

        #region Overridden Base Class Methods (specific implementation)

        public override string TableName
        {
            get { return "Budget Details"; }
        }

        public override string PrimaryKeyColumnNames
        {
            // Used verbatim in the SELECT built by DeleteForBudgetParents. GetKeyFromReader
            // expects BudgetGuid then AccountGuid in columns 0 and 1.
            get { return "\"BudgetGuid\", \"AccountGuid\""; }
        }

        public override EntityDHO CreateDHO()
        {
            return new BudgetDetailDHO();
        }

        public override KeyInfoBase GetKeyFromReader(IDataRecord reader)
        {
            // BudgetGuid
            Guid budgetGuid = EntityDLO.GetGuid(reader, 0);

            // AccountGuid
            Guid accountGuid = EntityDLO.GetGuid(reader, 1);

            return new KeyInfo<Guid, Guid>(budgetGuid, accountGuid);
        }

        /// <summary>
        /// This method is used to get the name of a given column based on the
        /// passed in enumeration.  If the DLO does not support this method, then
        /// it will return null.  This method is useful for authorization where
        /// we often need to "lock" a particular field.
        /// </summary>
        /// <param name="value">The enumeration value that identifies a column to get (i.e. CustomerColumns.CustomerNumber)</param>
        /// <returns>The string value for the column.</returns>
        public override string ColumnNameFromEnum(Enum value)
        {
            string returnVal = null;
            // Only the key columns map here. Period columns return null.
            switch ((BudgetDetailProperty)value)
            {
                case BudgetDetailProperty.BudgetGuid:
                    returnVal = "BudgetGuid";
                    break;
                case BudgetDetailProperty.AccountGuid:
                    returnVal = "AccountGuid";
                    break;
            }
            return returnVal;
        }

        /// <summary>
        /// This method is used to get the name of a given column given the property name
        /// (that matches between the DHO and DLO).
        /// </summary>
        /// <param name="propertyName">The name of a property in the DHO (matches the DLO).</param>
        /// <returns>Null is returned if the propertyName is not valid; otherwise the value is returned.</returns>
        public override string ColumnNameFromProperty(string propertyName)
        {
            string returnVal = null;
            switch (propertyName)
            {
                case "BudgetGuid":
                    returnVal = "BudgetGuid";
                    break;
                case "AccountGuid":
                    returnVal = "AccountGuid";
                    break;
            }
            return returnVal;
        }

        /// <summary>
        /// This method will append a value parameter to the given command.
        /// </summary>
        /// <param name="command">The command the parameter is added to.</param>
        /// <param name="parameterName">The name of the parameter.</param>
        /// <param name="sortOrder">Determines which property the sort is based on.</param>
        /// <param name="dho">A valid DHO that has real values for the where clause properties.</param>
        protected override IDbDataParameter AppendValueParameter(IDbCommand command, string parameterName, PropertySortOrder sortOrder, EntityDHO dho)
        {
            IDbDataParameter param;
            BudgetDetailDHO budgetDetailDho = (BudgetDetailDHO)dho;

            param = command.CreateParameter();
            // Only the two key properties are supported. Any other sort property throws.
            switch ((BudgetDetailProperty)sortOrder.Property)
            {
                case BudgetDetailProperty.BudgetGuid:
                    param.Value    = budgetDetailDho.BudgetGuid.ToByteArray();
                    param.DbType   = DbType.Binary;
                    param.Size     = 16;
                    break;
                case BudgetDetailProperty.AccountGuid:
                    param.Value    = budgetDetailDho.AccountGuid.ToByteArray();
                    param.DbType   = DbType.Binary;
                    param.Size     = 16;
                    break;
                default:
                    throw (new System.InvalidCastException("Unknown property given."));
            }
            param.ParameterName = parameterName;
            command.Parameters.Add(param);

            return param;
        }

        /// <summary>
        /// This method should return a list of primary key column names for the table that would be selected
        /// on a given key.
        /// </summary>
        /// <param name="key">Key that indicates which pk to use.</param>
        /// <returns>
        /// Returns a string array containing the appropriate unqualified list of BudgetDetail primary key column names.
        /// </returns>
        protected override string[] LookupKeyColumnNames(KeyInfoBase key)
        {
            string[] returnVal = null;
            // Only the (BudgetGuid, AccountGuid) composite key is accepted.
            if (key is KeyInfo<Guid, Guid>)
            {
                returnVal = new string[] { "BudgetGuid", "AccountGuid" };
            }
            else
            {
                Log.Error(LogFile.LogCategory.Database, "Bad key type given for BudgetDetail");
                throw (new ArgumentException("Unknown key type", "key"));
            }
            return returnVal;
        }

        /// <summary>
        /// This method gets a KeyInfo where the IEntityKey are Guids.
        /// </summary>
        /// <param name="reader">This reader has already been position, this method should not advance the reader.</param>
        /// <param name="keyInfoType">Indicates the type by the object type it points to.</param>
        /// <returns>Returns the appropriate keyInfoType (filling in the data appropriately).</returns>
        protected override KeyInfoBase GetKeyFromReader(IDataRecord reader, KeyInfoBase keyInfoType)
        {

            KeyInfoBase returnKeyInfo = null;
            if (keyInfoType is KeyInfo<Guid, Guid>)
            {
                // BudgetGuid
                Guid budgetGuid = EntityDLO.GetGuid(reader, 0);

                // AccountGuid
                Guid accountGuid = EntityDLO.GetGuid(reader, 1);

                returnKeyInfo = new KeyInfo<Guid, Guid>(budgetGuid, accountGuid);
            }
            else
            {
                returnKeyInfo = base.GetKeyFromReader(reader, keyInfoType);
            }
            return returnKeyInfo;
        }

        protected override void FillDHOFromReader(int groupNumber, IDataRecord record, EntityDHO baseDHO,
                                                    ref int currentColumn)
        {
            // The base class reads its own columns first and advances currentColumn. The columns
            // here follow in the order given by SelectFieldsForGroup.
            base.FillDHOFromReader(groupNumber, record, baseDHO, ref currentColumn);

            BudgetDetailDHO dho = (BudgetDetailDHO)baseDHO;

            switch (groupNumber)
            {
                case 0:
                    {
                        // BudgetGuid
                        dho.BudgetGuid = EntityDLO.GetGuid(record, currentColumn++);

                        // AccountGuid
                        dho.AccountGuid = EntityDLO.GetGuid(record, currentColumn++);

                        // Amounts (56 Currency values)
                        for (int i = 0; i < BudgetDetailDHO.NumPeriods; ++i)
                        {
                            // Reads exactly NumPeriods columns; this relies on Period0..Period55
                            // coming right after AccountGuid in the select list.
                            dho.Amounts[i] = (Currency)EntityDLO.GetDecimal(record, currentColumn++);
                        }

                        // Freshly loaded data is marked unchanged so it is not saved back.
                        dho.IsUnchanged = true;
                    }
                    break;
                default:
                    throw (new System.ApplicationException(string.Format("Group {0} is not supported by {1}.", groupNumber.ToString(), this.GetType().Name)));
            }
        }

        protected override string SelectFieldsForGroup(int groupNumber)
        {
            string fieldsForGroup = base.SelectFieldsForGroup(groupNumber);
            if (fieldsForGroup != null && fieldsForGroup.Length > 0)
                fieldsForGroup += ", ";

            switch (groupNumber)
            {
                case 0:
                    // Order must match FillDHOFromReader: two Guids, then Period0 through
                    // Period55.
                    fieldsForGroup += "\"BudgetGuid\", \"AccountGuid\", \"Period0\", \"Period1\", \"Period2\", \"Period3\", \"Period4\", \"Period5\", \"Period6\", \"Period7\", \"Period8\", \"Period9\", \"Period10\", \"Period11\", \"Period12\", \"Period13\", \"Period14\", \"Period15\", \"Period16\", \"Period17\", \"Period18\", \"Period19\", \"Period20\", \"Period21\", \"Period22\", \"Period23\", \"Period24\", \"Period25\", \"Period26\", \"Period27\", \"Period28\", \"Period29\", \"Period30\", \"Period31\", \"Period32\", \"Period33\", \"Period34\", \"Period35\", \"Period36\", \"Period37\", \"Period38\", \"Period39\", \"Period40\", \"Period41\", \"Period42\", \"Period43\", \"Period44\", \"Period45\", \"Period46\", \"Period47\", \"Period48\", \"Period49\", \"Period50\", \"Period51\", \"Period52\", \"Period53\", \"Period54\", \"Period55\"";
                    break;
                default:
                    throw (new System.ApplicationException(string.Format("Group {0} is not supported by {1}.", groupNumber.ToString(), this.GetType().Name)));
            }

            return fieldsForGroup;
        }

        protected override void AddInsertCommandParametersForDHO(EntityDHO baseDHO, IDbCommand command, DbOperationContext dbOperation, bool isReusingCmd)
        {
            base.AddInsertCommandParametersForDHO(baseDHO, command, dbOperation, isReusingCmd);

            IDbDataParameter param;
            BudgetDetailDHO dho = (BudgetDetailDHO)baseDHO;


            // Parameters are positional. They must follow the insert column order: the base
            // parameters, then the two Guids, then Period0..55.
            param = AddGuidParameter(command, isReusingCmd, ":BudgetGuid", dho.BudgetGuid);
            param = AddGuidParameter(command, isReusingCmd, ":AccountGuid", dho.AccountGuid);
            // Upper bound 55 equals NumPeriods - 1. An Amounts array shorter than 56 throws here.
            for (int i = 0; i <= 55; ++i)
            {
                param = AddParameter(command, isReusingCmd, string.Format(":Period{0}", i), DbType.Decimal, (decimal)dho.Amounts[i]);
            }

        }

        protected override void AddUpdateCommandParametersForDHO(int groupNumber, EntityDHO baseDHO, IDbCommand command, DbOperationContext dbOperation, bool isReusingCmd)
        {
            base.AddUpdateCommandParametersForDHO(groupNumber, baseDHO, command, dbOperation, isReusingCmd);

            IDbDataParameter param;
            BudgetDetailDHO dho = (BudgetDetailDHO)baseDHO;

            switch (groupNumber)
            {
                case 0:
                    {
                        // Must match the "?" order in GetUpdateColumnsForGroup, which also
                        // rewrites both key columns.
                        param = AddGuidParameter(command, isReusingCmd, ":BudgetGuid", dho.BudgetGuid);
                        param = AddGuidParameter(command, isReusingCmd, ":AccountGuid", dho.AccountGuid);
                        for (int i = 0; i <= 55; ++i)
                        {
                            param = AddParameter(command, isReusingCmd, string.Format(":Period{0}", i), DbType.Decimal, (decimal)dho.Amounts[i]);
                        }
                    }
                    break;
                default:
                    throw (new System.ApplicationException(string.Format("Group {0} is not supported by {1}.", groupNumber.ToString(), this.GetType().Name)));
            }

        }

        protected override void AddUpdateWhereParametersForDHO(int groupNumber, EntityDHO baseDHO, IDbCommand command, DbOperationContext dbOperation, bool isReusingCmd)
        {
            base.AddUpdateWhereParametersForDHO(groupNumber, baseDHO, command, dbOperation, isReusingCmd);

            IDbDataParameter param;
            BudgetDetailDHO dho = (BudgetDetailDHO)baseDHO;

            // Add the where parameters
            param = AddGuidParameter(command, isReusingCmd, ":WhBudgetGuid", dho.BudgetGuid);
            param = AddGuidParameter(command, isReusingCmd, ":WhAccountGuid", dho.AccountGuid);

        }

        protected override string GetUpdateColumnsForGroup(int groupNumber)
        {
            string updateColumns = base.GetUpdateColumnsForGroup(groupNumber);
            if (updateColumns != null && updateColumns.Length > 0)
                updateColumns += ", ";

            switch (groupNumber)
            {
                case 0:
                    // 58 placeholders: two Guids, then 56 periods. Keep in step with
                    // AddUpdateCommandParametersForDHO.
                    updateColumns += "\"BudgetGuid\" = ?, \"AccountGuid\" = ?, \"Period0\" = ?, \"Period1\" = ?, \"Period2\" = ?, \"Period3\" = ?, \"Period4\" = ?, \"Period5\" = ?, \"Period6\" = ?, \"Period7\" = ?, \"Period8\" = ?, \"Period9\" = ?, \"Period10\" = ?, \"Period11\" = ?, \"Period12\" = ?, \"Period13\" = ?, \"Period14\" = ?, \"Period15\" = ?, \"Period16\" = ?, \"Period17\" = ?, \"Period18\" = ?, \"Period19\" = ?, \"Period20\" = ?, \"Period21\" = ?, \"Period22\" = ?, \"Period23\" = ?, \"Period24\" = ?, \"Period25\" = ?, \"Period26\" = ?, \"Period27\" = ?, \"Period28\" = ?, \"Period29\" = ?, \"Period30\" = ?, \"Period31\" = ?, \"Period32\" = ?, \"Period33\" = ?, \"Period34\" = ?, \"Period35\" = ?, \"Period36\" = ?, \"Period37\" = ?, \"Period38\" = ?, \"Period39\" = ?, \"Period40\" = ?, \"Period41\" = ?, \"Period42\" = ?, \"Period43\" = ?, \"Period44\" = ?, \"Period45\" = ?, \"Period46\" = ?, \"Period47\" = ?, \"Period48\" = ?, \"Period49\" = ?, \"Period50\" = ?, \"Period51\" = ?, \"Period52\" = ?, \"Period53\" = ?, \"Period54\" = ?, \"Period55\" = ?";
                    break;
                default:
                    throw (new System.ApplicationException(string.Format("Group {0} is not supported by {1}.", groupNumber.ToString(), this.GetType().Name)));
            }

            return updateColumns;
        }

        protected override string GetWhereClause()
        {
            string whereClause = base.GetWhereClause();
            string newWhere = "\"BudgetGuid\" = ? AND \"AccountGuid\" = ?";

            // Appended to any base condition with AND, so the key filter always applies.
            if (whereClause == null || whereClause.Length == 0)
                whereClause = newWhere;
            else
                whereClause = string.Format("({0}) AND ({1})", whereClause, newWhere);

            return whereClause;
        }
        #endregion

        public override void ResolveParentRelationships(EntityDHO parent, EntityDHO child)
        {
            BudgetDetailDHO dho = (BudgetDetailDHO)child;

            if (parent is BudgetDHO)
            {
                BudgetDHO budgetDho = parent as BudgetDHO;
                // A detail under a budget takes the budget's Guid as its BudgetGuid.
                dho.BudgetGuid = budgetDho.Guid;
            }
            else
            {
                base.ResolveParentRelationships(parent, child);
            }
        }

        #region[ Deletion Methods ]

        public override int DeleteForParents(Type parentDLOType, List<KeyInfoBase> parentKeys, DbOperationContext dbOperation)
        {
            int returnVal = 0;
            // With no parent keys nothing is deleted and 0 is returned.
            if (parentKeys.Count > 0)
            {
                // Only budget parents, or subclasses of BudgetDLO, are supported.
                if (parentDLOType == typeof(BudgetDLO) || parentDLOType.IsSubclassOf(typeof(BudgetDLO)))
                {
                    returnVal = DeleteForBudgetParents(parentKeys, dbOperation);
                }
                else
                    throw (new InvalidOperationException("Trying to delete budgetDetails for unknown parent type."));
            }
            return returnVal;
        }

        /// <summary>
        /// Selects the affected detail keys first so that their own children can be removed, then
        /// deletes the details with the same WHERE text and parameters. Returns the total rows
        /// removed.
        /// </summary>
        protected int DeleteForBudgetParents(List<KeyInfoBase> parentKeys, DbOperationContext dbOperation)
        {
            Log.Debug(LogFile.LogCategory.Database, "Deleting budgetDetails for Budget parents");

            List<KeyInfoBase> childrenToDelete = new List<KeyInfoBase>();
            int childrenDeleted = 0;
            // query the DB for all children of our parents
            using (IDbCommand cmdUpdate = dbOperation.CreateCommand())
            {
                cmdUpdate.CommandType = CommandType.Text;

                // first we have to query the DB for all BudgetDetail children that may or may not remain.
                // as we do that simultaneously build the DELETE query that gets those same children.

                StringBuilder deleteWhere = new StringBuilder();
                for (int i = 0; i < parentKeys.Count; i++)
                {
                    // Each parent key must be a single-Guid key; any other key type fails this
                    // cast.
                    KeyInfo<Guid> parentKey = (KeyInfo<Guid>)parentKeys[i];
                    if (i != 0)
                        deleteWhere.Append(" OR (");

                    string whereParam = string.Format(":wh{0}", i.ToString());
                    // Produces "BudgetGuid=? OR (BudgetGuid=?) ...", one placeholder per parent,
                    // bound by position. For example, 3 parents give 3 parameters.
                    deleteWhere.AppendFormat(" {0}=?", DbManager.Instance.FormatIdentifier("BudgetGuid"));

                    EntityDLO.AddGuidParameter(cmdUpdate, false, whereParam, parentKey.Key);

                    if (i != 0)
                        deleteWhere.Append(")");
                }

                cmdUpdate.CommandText = string.Format("SELECT {0} FROM {1} WHERE {2}", PrimaryKeyColumnNames, DbManager.Instance.FormatTableName(TableName), deleteWhere);
                using (IDataReader reader = cmdUpdate.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        KeyInfoBase childKey = GetKeyFromReader(reader);
                        childrenToDelete.Add(childKey);
                    }
                }
                // delete the children of our children
                childrenDeleted = DeleteChildrenOf(childrenToDelete, dbOperation);

                // now build the delete command and delete them
                cmdUpdate.CommandText = string.Format("DELETE FROM {0} WHERE {1}", DbManager.Instance.FormatTableName(TableName), deleteWhere);
                Log.DebugFormat(LogFile.LogCategory.SQL, "Deleting budgetDetails: {0}", Helpers.DumpCommandAndParameters(cmdUpdate));

                int thisRound = cmdUpdate.ExecuteNonQuery();
                // A changeset is captured only when rows were actually deleted.
                if (thisRound > 0 && DbInstances.ChangesetRecorder != null)
                {
                    DbInstances.ChangesetRecorder.CaptureChangeset(cmdUpdate, this.TableName, dbOperation);
                }

                // combine our count with that of our children
                childrenDeleted += thisRound;
            }
            Log.DebugFormat(LogFile.LogCategory.Database, "Deleted {0} budgetDetails.", childrenDeleted.ToString());

            return childrenDeleted;
        }

        #endregion


    }
}
