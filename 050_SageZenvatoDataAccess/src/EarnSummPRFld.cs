using PropertyEnums = Sage.Zenvato.DataTypes.PropertyEnums;
using Sage.Zenvato.DataTypes;
using Sage.DALRONO.RALNONO.Framework.Common;
using Sage.DALRONO.RALNONO.Framework.DataAccess;
using Sage.DALRONO.RALNONO.Framework.DataTypes;
using System;
using System.Data;
namespace Sage.Zenvato.DataAccess
{
    [Serializable()]
    public class EarnSummPRFldDHO : ZenvatoDHO
    {
        #region Constructors

        public EarnSummPRFldDHO() : base() { }

        #endregion

        public override KeyInfoBase Key
        {
            // The key pairs the parent summary GUID with the field number, so one summary holds at
            // most one amount per payroll field.
            get { return new KeyInfo<Guid, Int32>(EarningSummaryGUID, FieldNumber); }
        }

        #region Public Properties

        private Guid m_earningSummaryGUID;
        public Guid EarningSummaryGUID
        {
            get { return m_earningSummaryGUID; }
            set { m_earningSummaryGUID = value; }
        }

        private int m_fieldNumber;
        public int FieldNumber
        {
            get { return m_fieldNumber; }
            set { m_fieldNumber = value; }
        }

        private decimal m_amount;
        public decimal Amount
        {
            get { return m_amount; }
            set { m_amount = value; }
        }

        #endregion

        #region EntityDHO Implementation

        /// <summary>
        /// Every persisted property belongs to group 0, the only group the DLO can read or write;
        /// any other name returns -1 so IsPropertyLoaded defers to the base class.
        /// </summary>
        public override int GetGroupNumber(String propertyName)
        {
            switch (propertyName) {
            case "Revision":
            case "EarningSummaryGUID":
            case "FieldNumber":
            case "Amount":
                return(0);
            default:
                break;
            }
            return (-1);
        }

        /// <summary>
        /// See IEntityDHO.IsPropertyLoaded for details.
        /// If the property can be loaded only as part of some system group of data, this method handles that logic.
        /// Override this method to check your property name to see if there is some more complex
        /// Loaded state determined by groups.
        /// </summary>
        /// <param name="propertyName"></param>
        /// <returns></returns>
        public override bool IsPropertyLoaded(String propertyName)
        {
            // A property in a known group counts as loaded only once its whole group has been
            // read; a property outside any group falls back to the base rule.
            int group = GetGroupNumber(propertyName);
            if (group >= 0)
                return (HasGroupBeenLoaded(group));
            else
                return (base.IsPropertyLoaded(propertyName));
        }

        /// <summary>
        /// The cast keeps the clone typed as this DHO; all fields are value types, so the base copy
        /// leaves nothing shared to handle here.
        /// </summary>
        public override object Clone()
        {
            EarnSummPRFldDHO earnsummprfld = (EarnSummPRFldDHO)base.Clone();
            return earnsummprfld;
        }

        #endregion
    }   // class EarnSummPRFldDHO

    public class EarnSummPRFldDLO : ZenvatoDLO
    {
        // Singleton instance of this DLO - making it a singleton means the RelationshipManager only tracks one copy
        private static volatile EarnSummPRFldDLO s_DLO = null;
        // This object is used for locking around creating the singleton instance. This is more efficient
        // then locking around every assignment of used to retrive the singleton instance.
        private static object s_syncRoot = new object();

        /// <summary>
        /// Protected so callers go through Instance rather than creating extra copies.
        /// </summary>
        protected EarnSummPRFldDLO() : base() { }

        public override String TableName
        {
            get
            {
                return ("EarnSummPRFld");
            }
        }

        public override String PrimaryKeyColumnNames
        {
            // Column order here must match GetKeyFromReader, which reads the GUID at ordinal 0 and
            // the field number at ordinal 1.
            get { return "\"EarningSummaryGUID\", \"FieldNumber\""; }
        }

        public override String RevisionColumnNames
        {
            get { return "LastUpdateCounter"; }
        }

        public override EntityDHO CreateDHO()
        {
            return (new EarnSummPRFldDHO());
        }

        /// <summary>
        /// Given an IDataRecord with a single row of data, returns a KeyInfo for it.
        /// This key will be an uninitialized KeyInfo, but it will have the correct number of dimensions
        /// for the primary key of this table. Assumes that the GUID column comes before some Int32 columns.
        /// </summary>
        /// <param name="reader">the data row from which to get the key information</param>
        /// <returns>the uninitialized key</returns>
        public override KeyInfoBase GetKeyFromReader(IDataRecord reader)
        {
            // Ordinals 0 and 1 assume the reader was built from PrimaryKeyColumnNames, as the
            // child-delete SELECT does.
            Guid earningSummaryGUID = GetGuid(reader, 0);
            Int32 fieldNumber = GetInt32(reader, 1);
            return (new KeyInfo<Guid, Int32>(earningSummaryGUID, fieldNumber));
        }

        public override String ColumnNameFromEnum(Enum value)
        {
            // Returns null for an enum value with no case, so callers must cope with an unmapped
            // column.
            String column = null;
            PropertyEnums.EarnSummPRFldProperty enumValue = (PropertyEnums.EarnSummPRFldProperty)value;

            switch (enumValue) {
            case PropertyEnums.EarnSummPRFldProperty.Revision:
                column = "LastUpdateCounter";
                break;

			case Sage.Zenvato.DataTypes.PropertyEnums.EarnSummPRFldProperty.EarningSummaryGUID:
				column = "EarningSummaryGUID";
                break;

			case Sage.Zenvato.DataTypes.PropertyEnums.EarnSummPRFldProperty.FieldNumber:
				column = "FieldNumber";
                break;

			case Sage.Zenvato.DataTypes.PropertyEnums.EarnSummPRFldProperty.Amount:
				column = "Amount";
                break;
            }
            return (column);
        }

        public override String ColumnNameFromProperty(String propertyName)
        {
          // Unknown property names yield null rather than throwing, unlike AppendValueParameter.
          String column = null;
          switch (propertyName) {
            case "Revision":
              column = "LastUpdateCounter";
              break;

            case "EarningSummaryGUID":
              column = "EarningSummaryGUID";
              break;

            case "FieldNumber":
              column = "FieldNumber";
              break;

            case "Amount":
              column = "Amount";
              break;
          }

          return (column);
        }

        /// <summary>
        /// Appends a parameter for a value onto an IDbCommand object. This method should
        /// add a parameter with the given parameter name, and with the value of the property indicated
        /// by the given PropertySortOrder. This is useful for implementing SQL queries with dynamic ORDER BY clauses.
        /// </summary>
        /// <param name="command">the command object to add the command parameter to</param>
        /// <param name="parameterName">the name of the parameter</param>
        /// <param name="sortOrder">the sort order to use to find the property to get the value from.</param>
        /// <param name="dho">the DHO from which to obtain the value</param>
        /// <returns>the IDataParameter that is appended to the command.</returns>
        protected override IDbDataParameter AppendValueParameter(IDbCommand command, String parameterName, PropertySortOrder sortOrder, EntityDHO dho)
        {
            EarnSummPRFldDHO my_dho = (EarnSummPRFldDHO)dho;
            IDbDataParameter param = command.CreateParameter();
            // Only the four mapped properties are accepted; anything else throws
            // InvalidCastException below.
            PropertyEnums.EarnSummPRFldProperty enumValue = (PropertyEnums.EarnSummPRFldProperty)sortOrder.Property;

            switch (enumValue) {
                case Zenvato.DataTypes.PropertyEnums.EarnSummPRFldProperty.Revision:
                    param.Value = my_dho.Revision;
                    param.DbType = DbType.Int32;
                    break;

				case Zenvato.DataTypes.PropertyEnums.EarnSummPRFldProperty.EarningSummaryGUID:
					param.Value = my_dho.EarningSummaryGUID.ToByteArray();
					// The GUID is sent as its 16 bytes (DbType.Binary), as AddGuidParameter stores it.
					param.DbType = DbType.Binary;
					param.Size = 16;
                    break;

				case Zenvato.DataTypes.PropertyEnums.EarnSummPRFldProperty.FieldNumber:
					param.Value = my_dho.FieldNumber;
					param.DbType = DbType.Int32;
                    break;

				case Zenvato.DataTypes.PropertyEnums.EarnSummPRFldProperty.Amount:
					param.Value = my_dho.Amount;
                    param.DbType = DbType.Decimal;
                    // Precision 39 and scale 19 leave 20 digits before the decimal point, e.g.
                    // 12345.67 fits with room to spare; the same pair is used on insert and update
                    // so all paths bind alike.
                    param.Precision = 39;
                    param.Scale = 19;
                    break;

                default:
                    throw (new InvalidCastException("Unknown property given."));
            }

            param.ParameterName = parameterName;
            command.Parameters.Add(param);
            return (param);
        }

        /// <summary>
        /// Returns an array of the column name(s) that make up the primary key for this DLO. Note that
        /// This may not be the same as the PrimaryKeyColumnNames. This is because the given key might not be
        /// the entire key.
        /// </summary>
        /// <param name="key">the key to look up on</param>
        /// <returns>null if the key is bad (for this type of DLO)</returns>
        protected override String[] LookupKeyColumnNames(KeyInfoBase key)
        {
            String[] keyCols = null;

            // Only the full two-part key is accepted; a key of any other shape is logged and
            // rejected.
            if (key is KeyInfo<Guid, Int32>) {
                keyCols = (new String[] {"EarningSummaryGUID", "FieldNumber"});
            }
            else {
                Log.Error(LogFile.LogCategory.Database, "Bad key type given for EarnSummPRFld");
                throw (new ArgumentException("Unknown key type", "key"));
            }

            return (keyCols);
        }

        /// <summary>
        /// Returns the KeyInfo object for the current position in the given reader,
        /// and for the time of object given.
        /// </summary>
        /// <param name="reader">the reader to derive the key position from</param>
        /// <param name="keyInfoType">the type of Key to retrieve</param>
        /// <returns>a KeyInfo object representing the foreign key</returns>
        protected override KeyInfoBase GetKeyFromReader(IDataRecord reader, KeyInfoBase keyInfoType)
        {
            KeyInfoBase key = null;

            // Key shapes other than the two-part key are resolved by the base class.
            if (keyInfoType is KeyInfo<Guid, Int32>) {
                Guid earningSummaryGUID = GetGuid(reader, 0);
                Int32 fieldNumber = GetInt32(reader, 1);
                key = new KeyInfo<Guid,Int32>(earningSummaryGUID, fieldNumber);
            }
            else {
                key = base.GetKeyFromReader(reader, keyInfoType);
            }

            return (key);
        }

        /// <summary>
        /// Populates the passed-in DHO with data from the passed-in IDataRecord (a row from a database).
        /// This will not change the DHO's detail state.
        /// This method may be overriden in cases where there is no one-to-one correspondence between
        /// columns in the database and properties on the DHO.
        /// NOTE: This method is used to reduce the amount of code that needs to be written in duplicated
        /// DLOs intended to store the same DHO. (It is expected that non-duplicated DLOs would use this base
        /// DLO type.) By design, this method does NOT set the DHO to a new state. It is assumed that only
        /// loaded data is being duplicated and that the caller will set the state of the new DHO as appropriate.
        /// </summary>
        /// <param name="groupNumber">the group number of the columns in the passed-in IDataRecord.</param>
        /// <param name="record">the IDataRecord containing a row of data from the Database (i.e., data from ADO.NET)</param>
        /// <param name="baseDHO">the EntityDHO to be filled with data from the record.</param>
        /// <param name="currentColumn">the current column in record being processed.</param>
        protected override void FillDHOFromReader(int groupNumber, IDataRecord record, EntityDHO baseDHO, ref int currentColumn)
        {
            // The base fills its own columns first and advances currentColumn, so the reads below
            // start after them.
            base.FillDHOFromReader(groupNumber, record, baseDHO, ref currentColumn);
            EarnSummPRFldDHO dho = (EarnSummPRFldDHO)baseDHO;
            switch (groupNumber) {
            case 0:
                // These reads must follow the column order written in SelectFieldsForGroup:
                // counter, GUID, field number, amount.
                dho.MyRevision.RevisionNumber = (System.UInt32)(GetInt32(record, currentColumn++));
                dho.EarningSummaryGUID = GetGuid(record, currentColumn++);
                dho.FieldNumber = GetInt32(record, currentColumn++);
                dho.Amount = GetDecimal(record, currentColumn++);
                // Marks the freshly read row as unchanged so it is not saved again until modified.
                dho.IsUnchanged = true;
                break;
            default:
                throw (new ApplicationException(String.Format("Group {0} is not supported by {1}.", groupNumber.ToString(), GetType().Name)));
            }
        }

        /// <summary>
        /// Given a group number, returns the columns needed in a SELECT clause. Derived classes should
        /// override this method to handle their specific groups as appropriate.
        /// </summary>
        /// <param name="groupNumber">the group number</param>
        /// <returns>a String containing a comma-separate list of column names with no terminal comma (e.g.: col1, col2, col3)</returns>
        protected override String SelectFieldsForGroup(int groupNumber)
        {
            String fields = base.SelectFieldsForGroup(groupNumber);

            // A comma is added only when the base returned columns, avoiding a leading comma.
            if ((null != fields) && (0 < fields.Length)) {
                fields += ", ";
            }

            switch (groupNumber) {
            case 0:
                fields += "\"LastUpdateCounter\", \"EarningSummaryGUID\", \"FieldNumber\", \"Amount\"";
                break;
            default:
                throw (new ApplicationException(String.Format("Group {0} is not supported by {1}.", groupNumber.ToString(), GetType().Name)));
            }

            return (fields);
        }

        /// <summary>
        /// Adds the command parameters for the DHO to the given IDbCommand during an "Insert"
        /// </summary>
        /// <param name="command">the command to add the parameters to</param>
        /// <param name="dbOperation">the db operation context that has this command in it</param>
        /// <param name="isReusingCmd">true if this command is being reused; otherwise, false</param>
        protected override void AddInsertCommandParametersForDHO(EntityDHO baseDHO, IDbCommand command, DbOperationContext dbOperation, bool isReusingCmd)
        {
            base.AddInsertCommandParametersForDHO(baseDHO, command, dbOperation, isReusingCmd);
            IDbDataParameter param;
            EarnSummPRFldDHO dho = (EarnSummPRFldDHO)baseDHO;
            // An insert writes the counter as the in-memory revision plus one, matching the
            // increment an update applies in SQL.
            param = AddParameter(command, isReusingCmd, ":LastUpdateCounter", DbType.Int32, (int)dho.MyRevision.RevisionNumber + 1);
            param = AddGuidParameter(command, isReusingCmd, ":EarningSummaryGUID", dho.EarningSummaryGUID);
            param = AddParameter(command, isReusingCmd, ":FieldNumber", DbType.Int32, dho.FieldNumber);
            param = AddParameter(command, isReusingCmd, ":Amount", DbType.Decimal, dho.Amount);
            param.Precision = 39;
            param.Scale = 19;
        }

        /// <summary>
        /// Adds the command parameters for the DHO to the given IDbCommand during an "Update"
        /// </summary>
        /// <param name="groupNumber">the group number of the data on the passed-in DHO</param>
        /// <param name="baseDHO">the DHO to update</param>
        /// <param name="command">the command to add the parameters to</param>
        /// <param name="dbOperation">the db operation context that has this command in it</param>
        /// <param name="isReusingCmd">true if this command is being reused; otherwise, false</param>
        protected override void AddUpdateCommandParametersForDHO(int groupNumber, EntityDHO baseDHO, IDbCommand command, DbOperationContext dbOperation, bool isReusingCmd)
        {
            base.AddUpdateCommandParametersForDHO(groupNumber, baseDHO, command, dbOperation, isReusingCmd);
            IDbDataParameter param;
            EarnSummPRFldDHO dho = (EarnSummPRFldDHO)baseDHO;
            switch (groupNumber) {
            case 0:
                // The raw revision is bound here because GetUpdateColumnsForGroup adds one with
                // "?+1".
                param = AddParameter(command, isReusingCmd, ":LastUpdateCounter", DbType.Int32, (int)dho.MyRevision.RevisionNumber);
                param = AddGuidParameter(command, isReusingCmd, ":EarningSummaryGUID", dho.EarningSummaryGUID);
                param = AddParameter(command, isReusingCmd, ":FieldNumber", DbType.Int32, dho.FieldNumber);
                param = AddParameter(command, isReusingCmd, ":Amount", DbType.Decimal, dho.Amount);
                param.Precision = 39;
                param.Scale = 19;
                break;
            default:
                throw (new ApplicationException(String.Format("Group {0} is not supported by {1}.", groupNumber.ToString(), GetType().Name)));
            }
        }

        /// <summary>
        /// Adds the command parameters for the DHO to the given IDbCommand during a WHERE clause
        /// in a dynamically generated SQL statement to do an Update to a RowVersioned table.
        /// </summary>
        /// <param name="groupNumber">the group number of the data on the passed-in DHO</param>
        /// <param name="baseDHO">the DHO to update</param>
        /// <param name="command">the command to add the parameters to</param>
        /// <param name="dbOperation">the DbOperationContext object of the current operation</param>
        /// <param name="isReusingCmd">true if this command is being reused; otherwise, false</param>
        protected override void AddUpdateWhereParametersForDHO(int groupNumber, EntityDHO baseDHO, IDbCommand command, DbOperationContext dbOperation, bool isReusingCmd)
        {
            base.AddUpdateWhereParametersForDHO(groupNumber, baseDHO, command, dbOperation, isReusingCmd);
            IDbDataParameter param;
            EarnSummPRFldDHO dho = (EarnSummPRFldDHO)baseDHO;
            // These parameters are added in the order the placeholders appear in GetWhereClause:
            // GUID, field number, counter; the placeholders are positional.
            param = AddGuidParameter(command, isReusingCmd, ":WhEarningSummaryGUID", dho.EarningSummaryGUID);
            param = AddParameter(command, isReusingCmd, ":WhFieldNumber", DbType.Int32, dho.FieldNumber);

            // Need to increment our rev by one if we are saving properties in a given group, as that is
            // the act of updating the rev in the database.
            UInt32 wheresRevisionNumber = dho.MyRevision.RevisionNumber;
            // Only positive group numbers bump the expected counter; group 0, the only group this
            // table uses, matches the stored revision as is.
            if (0 < groupNumber)
                wheresRevisionNumber++;
            param = AddParameter(command, isReusingCmd, ":WhLastUpdateCounter", DbType.UInt32, wheresRevisionNumber);
        }

        /// <summary>
        /// Given a group number, returns the columns needed in an Update statement. Derived classes should
        /// override this method to handle their specific groups as appropriate.
        /// </summary>
        /// <param name="groupNumber">the group number</param>
        /// <returns>a String containing a comma-separate list of "columnName = param" pairs with no terminal comma (e.g.: col1 = ?, col2 = ?, col3 = ?)</returns>
        protected override String GetUpdateColumnsForGroup(int groupNumber)
        {
            String fields = base.GetUpdateColumnsForGroup(groupNumber);

            if ((null != fields) && (0 < fields.Length)) {
                fields += ", ";
            }

            switch (groupNumber) {
            case 0:
                // The counter is advanced in SQL, so a revision of 5 is stored as 6; the GUID and
                // field number are rewritten with their own values.
                fields += "\"LastUpdateCounter\" = ?+1, \"EarningSummaryGUID\" = ?, \"FieldNumber\" = ?, \"Amount\" = ?";
                break;
            default:
                throw (new ApplicationException(String.Format("Group {0} is not supported by {1}.", groupNumber.ToString(), GetType().Name)));
            }

            return (fields);
        }

        /// <summary>
        /// Returns a WHERE clause for the columns of this table. These are the columns in PrimaryKeyColumnNames and, if relevant,
        /// the columns given by RevisionColumnNames.
        /// </summary>
        /// <returns>the SQL WHERE clause with the primary key in it</returns>
        protected override String GetWhereClause() 
        {
            String where = base.GetWhereClause();

            // Including LastUpdateCounter makes an update or delete match nothing if another
            // writer changed the row since it was read.
            String myWhereClause = "\"EarningSummaryGUID\" = ? AND \"FieldNumber\" = ? AND \"LastUpdateCounter\" = ?";
            // The base clause, when present, is wrapped in parentheses and combined with AND so
            // its own ORs cannot widen the match.
            if ((null == where) || (0 == where.Length)) {
                where = myWhereClause;
            }
            else {
                where = String.Format("({0}) AND ({1})", where, myWhereClause);
            }
    
            return (where);
        }

        /// <summary>
        /// Resolves the two passed-in DHOs in the correct parent/child relationship. After calling this, the child's validity should hinge upon the fact that all required parent keys in the child
        /// have valid values. Only "hard" relationships are resolved, so the child may not be valid (militarily) even with valid parents. In this case, all the part keys have been set to valid
        /// values, however it is still possible the child's DHO will be invalid.
        /// BEWARE: This is a tightly coupled method since it deals with ForeignKeyInfo data in the DLO (not the DHO).
        /// </summary>
        /// <param name="child">the child - it has foreign keys set so that it points at the parent</param>
        /// <param name="parent">the parent - it is a potential parent of the child given by the relationship</param>
        public override void ResolveParentRelationships(EntityDHO parent, EntityDHO child)
        {
            EarnSummPRFldDHO mychild = (EarnSummPRFldDHO)child;
            // Only an EarningSummary parent sets the child's GUID; other parents are left to the
            // base class.
            if (parent is EarningSummaryDHO) {
                EarningSummaryDHO myparent = parent as EarningSummaryDHO;
                mychild.EarningSummaryGUID = myparent.EarningSummaryGUID;
            }
            else
                base.ResolveParentRelationships(parent, child);
        }

        /// <summary>
        /// Deletes the children of these parent(s).
        /// </summary>
        /// <param name="parentDLOType">the type of the parent DLO</param>
        /// <param name="parentKeys">Inside of here are the keys of the parents.</param>
        /// <param name="dbOperation"> the db operation context that this delete is being done in</param>
        /// <returns>the number of "earnSummPRFlds" removed from the database</returns>
        public override Int32 DeleteForParents(Type parentDLOType, System.Collections.Generic.List<KeyInfoBase> parentKeys, DbOperationContext dbOperation)
        {
            Int32 rows = 0;
            // An empty key list deletes nothing and returns 0 without touching the database.
            if (0 != parentKeys.Count) {
                // Subclasses of EarningSummaryDLO are treated as the same parent; any other parent
                // type throws.
                if ((parentDLOType == typeof(EarningSummaryDLO)) || (parentDLOType.IsSubclassOf(typeof(EarningSummaryDLO)))) {
                    rows = DeleteForEarningSummaryParents(parentKeys, dbOperation);
                }
                else {
                    throw (new InvalidOperationException("Trying to delete earnSummPRFlds for unknown parent type."));
                }
            }
            return (rows);
        }

        /// <summary>
        /// Deletes the children of the EarningSummary parent.
        /// </summary>
        /// <param name="parentKeys">Inside of here are the (Guid) structures of the parents.</param>
        /// <param name="dbOperation">the DB operation context that this delete is being done in</param>
        /// <returns>the number of "EarnSummPRFlds" deleted from the database</returns>
        protected Int32 DeleteForEarningSummaryParents(System.Collections.Generic.List<KeyInfoBase> parentKeys, DbOperationContext dbOperation)
        {
            Log.Debug(LogFile.LogCategory.Database, "Deleting earnSummPRFlds for EarningSummary parents");

            System.Collections.Generic.List<KeyInfoBase> myChildrenKeys = new System.Collections.Generic.List<KeyInfoBase>();
            Int32 deletedRows = 0;

            using (IDbCommand cmd = dbOperation.CreateCommand()) {
                cmd.CommandType = CommandType.Text;
                System.Text.StringBuilder whereClause = new System.Text.StringBuilder();

                for (Int32 index = 0; index < parentKeys.Count; index++) {
                    // Each parent key must be a single-GUID key; any other shape fails this cast.
                    KeyInfo<Guid> parentKey = (KeyInfo<Guid>)parentKeys[index];
                    // Builds "X=? OR (X=?) OR (X=?)", one placeholder per parent, bound in the
                    // same order as the loop.
                    if (0 != index)
                        whereClause.Append(" OR (");
                    String parmName = string.Format(":wh{0}", index.ToString());
                    whereClause.AppendFormat(" {0}=?", DbManager.Instance.FormatIdentifier("EarningSummaryGUID"));
                    AddGuidParameter(cmd, false, parmName, parentKey.Key);
                    if (0 != index)
                        whereClause.Append(")");
                }

                // Child keys are gathered before the DELETE so rows hanging off these records can
                // be removed first.
                cmd.CommandText = String.Format("SELECT {0} FROM {1} WHERE {2}", PrimaryKeyColumnNames, DbManager.Instance.FormatTableName(TableName), whereClause.ToString());

                using (IDataReader reader = cmd.ExecuteReader()) {
                    while (reader.Read()) {
                        KeyInfoBase currentKey = GetKeyFromReader(reader);
                        myChildrenKeys.Add(currentKey);
                    }
                }

                // Dependents go first so this table's rows are not deleted while rows still refer
                // to them.
                deletedRows = DeleteChildrenOf(myChildrenKeys, dbOperation);

                // The same command and parameters are reused, so the DELETE matches exactly the
                // rows just selected.
                cmd.CommandText = String.Format("DELETE FROM {0} WHERE {1}", DbManager.Instance.FormatTableName(TableName), whereClause.ToString());
                Log.DebugFormat(LogFile.LogCategory.DataObjects, "Deleting earnSummPRFlds: {0}", Helpers.DumpCommandAndParameters(cmd));

                Int32 currentlyDeletedRows = cmd.ExecuteNonQuery();
                // A changeset is recorded only when rows were removed and a recorder is set.
                if ((0 < currentlyDeletedRows) && (null != DbInstances.ChangesetRecorder)) {
                    DbInstances.ChangesetRecorder.CaptureChangeset(cmd, TableName, dbOperation);
                }

                // The total counts both the dependents removed and this table's own rows.
                deletedRows += currentlyDeletedRows;
            }

            Log.DebugFormat(LogFile.LogCategory.Database, "Deleted {0} earnSummPRFlds.", deletedRows.ToString());
            return (deletedRows);
        }

        /// <summary>
        /// This DLO is a singleton class - Use Instance to retrieve a reference to it.
        /// </summary>
        /// <value>Singleton instance of this DLO.</value>
        public static EarnSummPRFldDLO Instance
        {
            get
            {
                // Double-checked locking: the volatile field lets the fast path skip the lock once
                // created, and the second check stops two threads both constructing.
                if (s_DLO == null) {
                    lock (s_syncRoot) {
                        if (s_DLO == null) {
                            s_DLO = new EarnSummPRFldDLO();
                        }
                    }
                }
                return (s_DLO);
            }
        }
    }   // class EarnSummPRFldDLO
}
