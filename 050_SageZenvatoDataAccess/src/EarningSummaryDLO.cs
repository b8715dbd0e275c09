/*
 * Maps EarningSummaryDHO objects to the EarningSummary table through one shared instance reached
 * by Instance. The overrides supply table and column names, the group 0 column list, and the order
 * in which reader columns and command parameters are handled. Placeholders are positional "?", so
 * the parameter order in each Add method must match the column text in SelectFieldsForGroup,
 * GetUpdateColumnsForGroup and GetWhereClause. LastUpdateCounter is the revision check: updates
 * match both the GUID and the current counter, then increment it. Deleting for employee parents
 * collects the matching GUIDs, removes the two child tables through their DLOs, and then deletes
 * the summary rows.
 */
using System;
using System.Data;
using System.Text;
using System.Collections.Generic;
using Sage.Zenvato.DataTypes;
using Sage.Zenvato.DataTypes.PropertyEnums;
using Sage.DALRONO.RALNONO.Framework.Common;
using Sage.DALRONO.RALNONO.Framework.Common.Collections;
using Sage.DALRONO.RALNONO.Framework.DataTypes;
using Sage.DALRONO.RALNONO.Framework.DataAccess;
using Sage.Zenvato.Common;

namespace Sage.Zenvato.DataAccess
{
    public class EarningSummaryDLO : ZenvatoDLO
    {
        // Protected to force the singleton pattern
        protected EarningSummaryDLO() { }

        #region EntityDLO Overrides (Column and Table metadata)

        public override string TableName
        {
            get { return "EarningSummary"; }
        }

        public override string PrimaryKeyColumnNames
        {
            get { return "EarningSummaryGUID"; }
        }

        /// <summary>
        /// Revision number column; GetWhereClause compares it and the update column list increments
        /// it.
        /// </summary>
        public override string RevisionColumnNames
        {
            get { return "LastUpdateCounter"; }
        }

        #endregion EntityDLO Overrides (Column and Table metadata)

        #region EntityDLO Overrides

        public override EntityDHO CreateDHO()
		{
			return new EarningSummaryDHO();
		}

		 /// <summary>
		 /// Any value not in the switch returns null instead of throwing, unlike
		 /// AppendValueParameter. The cast requires an EarningSummaryProperty value.
		 /// </summary>
		 public override string ColumnNameFromEnum(Enum value)
		 {
			 string columnName = null;
			 switch ((EarningSummaryProperty)value)
			 {
                case EarningSummaryProperty.RecordNumber:
					columnName = "RecordNumber";
					break;
                case EarningSummaryProperty.EarningSummaryGUID:
					columnName = "EarningSummaryGUID";
					break;
                case EarningSummaryProperty.Revision:
					columnName = "LastUpdateCounter";
					break;
                case EarningSummaryProperty.EmployeeRecordNumber:
					columnName = "EmployeeRecordNumber";
					break;
                case EarningSummaryProperty.Quarter:
					columnName = "Quarter";
					break;
                case EarningSummaryProperty.WeeksWorked:
					columnName = "WeeksWorked";
					break;
			}
			return columnName;
		 }

		 /// <summary>
		 /// Same mapping keyed by property name. "Revision" maps to LastUpdateCounter, and names
		 /// such as the child list properties fall through to null.
		 /// </summary>
		 public override string ColumnNameFromProperty(string propertyName)
		 {
			 string columnName = null;
			 switch (propertyName)
			 {
                case "RecordNumber":
					columnName = "RecordNumber";
					break;
                case "EarningSummaryGUID":
					columnName = "EarningSummaryGUID";
					break;
                case "Revision":
					columnName = "LastUpdateCounter";
					break;
                case "EmployeeRecordNumber":
					columnName = "EmployeeRecordNumber";
					break;
                case "Quarter":
					columnName = "Quarter";
					break;
                case "WeeksWorked":
					columnName = "WeeksWorked";
					break;
			}
			return columnName;
		 }

		 /// <summary>
		 /// Binds the DHO's current value for the property in sortOrder under parameterName.
		 /// Revision is sent as Int32, and a property outside the switch throws
		 /// InvalidCastException before anything is added to the command.
		 /// </summary>
		 protected override IDbDataParameter AppendValueParameter(IDbCommand command, string parameterName, PropertySortOrder sortOrder, EntityDHO dho) 
		 {
			 EarningSummaryDHO _dho = (EarningSummaryDHO)dho;
			 IDbDataParameter param = command.CreateParameter();
			 switch ((EarningSummaryProperty)sortOrder.Property)
			 {
             case EarningSummaryProperty.RecordNumber:
				param.Value = _dho.RecordNumber;
				param.DbType = System.Data.DbType.Int32;
				break;
             case EarningSummaryProperty.EarningSummaryGUID:
				param.Value = _dho.EarningSummaryGUID.ToByteArray();
				// The GUID is bound as its 16 bytes (DbType.Binary, Size 16), matching
				// how AddGuidParameter stores the GUID column.
				param.DbType = System.Data.DbType.Binary;
				param.Size = 16;
				break;
             case EarningSummaryProperty.Revision:
				param.Value = _dho.Revision;
				param.DbType = System.Data.DbType.Int32;
				break;
             case EarningSummaryProperty.EmployeeRecordNumber:
				param.Value = _dho.EmployeeRecordNumber;
				param.DbType = System.Data.DbType.Int32;
				break;
             case EarningSummaryProperty.Quarter:
				param.Value = _dho.Quarter;
				param.DbType = System.Data.DbType.Int32;
				break;
             case EarningSummaryProperty.WeeksWorked:
				param.Value = _dho.WeeksWorked;
				param.DbType = System.Data.DbType.Int32;
				break;
			default:
				throw new InvalidCastException("Unknown property given.");
			}
		  	param.ParameterName = parameterName;
			command.Parameters.Add(param);
			return param;
		 }

		 #endregion EntityDLO Overrides

		#region ZenvatoDLO Overrides

		/// <summary>
		/// Chooses key columns by key shape: two ints mean EmployeeRecordNumber plus Quarter, one
		/// int means RecordNumber, and a Guid means EarningSummaryGUID. Any other key is logged and
		/// rejected with ArgumentException.
		/// </summary>
		protected override string[] LookupKeyColumnNames(KeyInfoBase key)
		{
			string[] keyColumnNames = null;
			if (key is KeyInfo<int, int>)
			{
                keyColumnNames = new string[] { "EmployeeRecordNumber", "Quarter" };
			}
			else if (key is KeyInfo<int>)
			{
				keyColumnNames = new string[] { "RecordNumber" };
			}
			else if (key is KeyInfo<Guid>)
			{
				keyColumnNames = new string[] { "EarningSummaryGUID" };
			}
			else
			{
				Log.Error(LogFile.LogCategory.DataAccess, "Bad key type given for EarningSummary");
				throw new ArgumentException("Unknown key type", "key");
			}
			return keyColumnNames;
		}

		/// <summary>
		/// A two-int key is read from columns 0 and 1, so the select that produced the reader must
		/// list EmployeeRecordNumber and then Quarter first. All other key types use the base
		/// logic.
		/// </summary>
		protected override KeyInfoBase GetKeyFromReader(IDataRecord reader, KeyInfoBase keyInfoType)
		{
			KeyInfoBase keyInfo = null;
			if (keyInfoType is KeyInfo<int, int>)
			{
				int key1 = GetInt32(reader, 0);
				int key2 = GetInt32(reader, 1);
				keyInfo = new KeyInfo<int, int>(key1, key2);
			}
			else
			{
				keyInfo = base.GetKeyFromReader(reader, keyInfoType);
			}
			return keyInfo;
		}

		/// <summary>
		/// The base runs first. Then, only for a group 0 insert of a DHO still marked as added, the
		/// generated record number is copied back into the object.
		/// </summary>
		protected override void PostExecuteCommand(DbOperationType operation, EntityDHO dho, int groupNumber, DbOperationContext dbOperation, IDbCommand command)
		{
			base.PostExecuteCommand(operation, dho, groupNumber, dbOperation, command);

			if (operation == DbOperationType.Insert)
			{
				EarningSummaryDHO branchDHO = (EarningSummaryDHO)dho;
				// IsAdded limits the write-back to new rows.
				if (groupNumber == 0 && branchDHO.IsAdded)
				{
					// set the record number from the output parameter
					IDbDataParameter keyParam = command.Parameters[0] as IDbDataParameter;
					// Parameter 0 should be the output :RecordNumber, which
					// AddInsertCommandParametersForDHO adds before its other parameters. If it is
					// not an IDbDataParameter, RecordNumber keeps its old value.
					if (keyParam != null)
					{
						branchDHO.RecordNumber = Convert.ToInt32(keyParam.Value);
					}
				}
			}
		}

		/// <summary>
		/// The base reads its columns first and moves currentColumn past them. This method then
		/// reads six columns in the order SelectFieldsForGroup lists them. For example, if the base
		/// read none, RecordNumber is column 0, WeeksWorked is column 5, and currentColumn ends at
		/// 6.
		/// </summary>
		protected override void FillDHOFromReader(int groupNumber, IDataRecord record, EntityDHO baseDHO, ref int currentColumn)
		{
			base.FillDHOFromReader(groupNumber, record, baseDHO, ref currentColumn);

			EarningSummaryDHO dho = (EarningSummaryDHO)baseDHO;

			switch (groupNumber)
			{
				case 0:		// pk and not-null columns
					dho.RecordNumber = GetInt32(record, currentColumn++);
					dho.EarningSummaryGUID = GetGuid(record, currentColumn++);
					// LastUpdateCounter is read as Int32 and stored as the unsigned revision
					// number.
					dho.MyRevision.RevisionNumber = (uint)GetInt32(record, currentColumn++);
					dho.EmployeeRecordNumber = GetInt32(record, currentColumn++);
					dho.Quarter = GetInt32(record, currentColumn++);
					dho.WeeksWorked = GetInt32(record, currentColumn++);
					// Marks the freshly loaded object as matching the database, so it does not
					// count as a pending change.
					dho.IsUnchanged = true;
					break;
				default:
					// Group 0 is the only group this DLO reads, writes or selects; any other group
					// throws here and in the matching methods.
					throw new ApplicationException(string.Format("Group {0} is not supported by {1}.", groupNumber.ToString(), GetType().Name));
			}
		}

		protected override string SelectFieldsForGroup(int groupNumber)
		{
			string columns = base.SelectFieldsForGroup(groupNumber);
			// The separator is added only when the base returned columns, so the list does not
			// start with a comma.
			if (columns != null && columns.Length > 0)
			{
				columns += ", ";
			}
			switch (groupNumber)
			{
				case 0:		// pk and not-null columns
                    columns += "\"RecordNumber\", \"EarningSummaryGUID\", \"LastUpdateCounter\", \"EmployeeRecordNumber\", \"Quarter\", \"WeeksWorked\"";
					break;
				default:
					throw new ApplicationException(string.Format("Group {0} is not supported by {1}.", groupNumber.ToString(), GetType().Name));
			}

			return columns;
		}

		/// <summary>
		/// Insert parameters in column order. The insert does not use groups, so every column is
		/// sent at once.
		/// </summary>
		protected override void AddInsertCommandParametersForDHO(EntityDHO baseDHO, IDbCommand command, DbOperationContext dbOperation, bool isReusingCmd)
		{
			base.AddInsertCommandParametersForDHO(baseDHO, command, dbOperation, isReusingCmd);

			IDbDataParameter param;

			EarningSummaryDHO dho = (EarningSummaryDHO)baseDHO;

				// Output parameter that receives the database-assigned record number;
				// PostExecuteCommand reads it back.
				param = AddParameter(command, isReusingCmd, ":RecordNumber", System.Data.DbType.UInt32, 0);
		      	param.Direction = ParameterDirection.Output;
				param = AddGuidParameter(command, isReusingCmd, ":EarningSummaryGUID", dho.EarningSummaryGUID);
				// A new row stores revision + 1; for example, a DHO at revision 0 is inserted with
				// LastUpdateCounter 1.
				param = AddParameter(command, isReusingCmd, ":LastUpdateCounter", System.Data.DbType.Int32, (int)dho.MyRevision.RevisionNumber + 1);
				param = AddParameter(command, isReusingCmd, ":EmployeeRecordNumber", System.Data.DbType.Int32, dho.EmployeeRecordNumber);
				param = AddParameter(command, isReusingCmd, ":Quarter", System.Data.DbType.Int32, dho.Quarter);
				param = AddParameter(command, isReusingCmd, ":WeeksWorked", System.Data.DbType.Int32, dho.WeeksWorked);
		}

		/// <summary>
		/// Parameters follow the order of GetUpdateColumnsForGroup, one per "?".
		/// </summary>
		protected override void AddUpdateCommandParametersForDHO(int groupNumber, EntityDHO baseDHO, IDbCommand command, DbOperationContext dbOperation, bool isReusingCmd)
		{
			base.AddUpdateCommandParametersForDHO(groupNumber, baseDHO, command, dbOperation, isReusingCmd);

			IDbDataParameter param;

			EarningSummaryDHO dho = (EarningSummaryDHO)baseDHO;

			switch (groupNumber)
			{
				case 0:		// pk and not-null columns
				param = AddGuidParameter(command, isReusingCmd, ":EarningSummaryGUID", dho.EarningSummaryGUID);
					// The current revision is sent unchanged because the SQL text "?+1" does the
					// increment; for example, revision 4 makes the column 5.
					param = AddParameter(command, isReusingCmd, ":LastUpdateCounter", System.Data.DbType.Int32, (int)dho.MyRevision.RevisionNumber);
					param = AddParameter(command, isReusingCmd, ":EmployeeRecordNumber", System.Data.DbType.Int32, dho.EmployeeRecordNumber);
					param = AddParameter(command, isReusingCmd, ":Quarter", System.Data.DbType.Int32, dho.Quarter);
					param = AddParameter(command, isReusingCmd, ":WeeksWorked", System.Data.DbType.Int32, dho.WeeksWorked);
					break;
				default:
					throw new ApplicationException(string.Format("Group {0} is not supported by {1}.", groupNumber.ToString(), GetType().Name));
			}
		}

		/// <summary>
		/// Supplies the two GetWhereClause placeholders in order: GUID first, then the expected
		/// counter.
		/// </summary>
		protected override void AddUpdateWhereParametersForDHO(int groupNumber, EntityDHO baseDHO, IDbCommand command, DbOperationContext dbOperation, bool isReusingCmd)
		{
			base.AddUpdateWhereParametersForDHO(groupNumber, baseDHO, command, dbOperation, isReusingCmd);

			IDbDataParameter param;

			EarningSummaryDHO dho = (EarningSummaryDHO)baseDHO;
			param = AddGuidParameter(command, isReusingCmd, ":WhEarningSummaryGUID", dho.EarningSummaryGUID);
			// For group 0 the row must still hold the revision read earlier. For example, a DHO at
			// revision 4 matches only while LastUpdateCounter is 4, so a row changed by another
			// writer since then is not matched.
			uint revToUse = dho.MyRevision.RevisionNumber;
			if (0 < groupNumber)
			{
				// For groups above 0 the expected counter is one higher; for example, revision 4
				// compares against 5.
				revToUse = revToUse + 1;
			}
			AddParameter(command, isReusingCmd, ":WhLastUpdateCounter", System.Data.DbType.UInt32, revToUse);
		}

		protected override string GetUpdateColumnsForGroup(int groupNumber)
		{
			string columns = base.GetUpdateColumnsForGroup(groupNumber);
			if (columns != null && columns.Length > 0)
			{
				columns += ", ";
			}
			switch (groupNumber)
			{
				case 0:		// pk and not-null columns
                    columns += "\"EarningSummaryGUID\" = ?, \"LastUpdateCounter\" = ?+1, \"EmployeeRecordNumber\" = ?, \"Quarter\" = ?, \"WeeksWorked\" = ?";
					break;
				default:
					throw new ApplicationException(string.Format("Group {0} is not supported by {1}.", groupNumber.ToString(), GetType().Name));
			}

			return columns;
		}

		/// <summary>
		/// Adds a GUID and revision condition, wrapping both sides in parentheses when the base
		/// also returns a condition.
		/// </summary>
		protected override string GetWhereClause()
		{
			string whereClause = base.GetWhereClause();
			string ourWhereClause = "\"EarningSummaryGUID\" = ? AND \"LastUpdateCounter\" = ?";
            if (whereClause == null || whereClause.Length == 0)
			{
				whereClause = ourWhereClause;
			}
			else
			{
				whereClause = string.Format("({0}) AND ({1})", whereClause, ourWhereClause);
			}
			return whereClause;
		}

		//Deletes the child records of the given parents and returns
		//the number of records deleted.
		public override int DeleteChildrenOf(List<KeyInfoBase> parentKeys, DbOperationContext dbOperation)
		{
            int DeleteCnt = 0;

            // An empty parent list returns 0 without touching the database.
            if (parentKeys.Count > 0)
            {
                Log.Debug(LogFile.LogCategory.DataAccess, "Deleting children of EarningSummary parents");
                string FormattedViewName = DbManager.Instance.FormatTableName(this.TableName);

                List<KeyInfoBase> pRFldParentKeys = new List<KeyInfoBase>();
                using (IDbCommand command = dbOperation.CreateCommand())
                {
                    StringBuilder sb = new StringBuilder();
                    // Selects the GUIDs of the summary rows that match the given parent keys. The
                    // base helpers write the WHERE text and add one parameter per key.
                    sb.AppendFormat("SELECT \"EarningSummaryGUID\" FROM {0}", FormattedViewName);

                    command.CommandType = System.Data.CommandType.Text;

                    KeyInfoBase lastKey = null;
                    bool isFirstKey = true;
                    foreach (KeyInfoBase key in parentKeys)
                    {
                        lastKey = key;
                        // AppendStartOfWhereClause runs only while isFirstKey is still true;
                        // AppendKeyToWhereClause receives that flag by ref.
                        if (isFirstKey)
                        {
                            AppendStartOfWhereClause(sb, key);
                        }
                        AppendKeyToWhereClause(sb, false, key, command, ref isFirstKey);
                    }
                    AppendEndOfWhereClause(sb, lastKey);

                    command.CommandText = sb.ToString();
                    // Pre and post hooks wrap the select, as for other commands of this DLO;
                    // PostExecuteCommand only acts on inserts.
                    PreExecuteCommand(DbOperationType.Select, null, 0, dbOperation, command);
                    using (IDataReader reader = command.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            // The GUID is the only column selected, so it is always read from
                            // index 0.
                            KeyInfo<Guid> tmpKey = new KeyInfo<Guid>(GetGuid(reader, 0));
                            pRFldParentKeys.Add(tmpKey);
                        }
                    }
                    PostExecuteCommand(DbOperationType.Select, null, 0, dbOperation, command);
                }
                if (pRFldParentKeys.Count > 0)
                {
                    // PRFld children are removed for all matched GUIDs at once, and their count is
                    // added to the total.
                    DeleteCnt += EarnSummPRFldDLO.Instance.DeleteForParents(this.GetType(), pRFldParentKeys, dbOperation);
                }

                // Runs the same GUID select again for the wage children. It reads the
                // EarningSummary table, not a child table, so the PRFld delete above does not
                // change its result.
                List<KeyInfoBase> wageParentKeys = new List<KeyInfoBase>();
                using (IDbCommand command = dbOperation.CreateCommand())
                {
                    StringBuilder sb = new StringBuilder();
                    sb.AppendFormat("SELECT \"EarningSummaryGUID\" FROM {0}", FormattedViewName);

                    command.CommandType = System.Data.CommandType.Text;

                    KeyInfoBase lastKey = null;
                    bool isFirstKey = true;
                    foreach (KeyInfoBase key in parentKeys)
                    {
                        lastKey = key;
                        if (isFirstKey)
                        {
                            AppendStartOfWhereClause(sb, key);
                        }
                        AppendKeyToWhereClause(sb, false, key, command, ref isFirstKey);
                    }
                    AppendEndOfWhereClause(sb, lastKey);

                    command.CommandText = sb.ToString();
                    PreExecuteCommand(DbOperationType.Select, null, 0, dbOperation, command);
                    using (IDataReader reader = command.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            KeyInfo<Guid> tmpKey = new KeyInfo<Guid>(GetGuid(reader, 0));
                            wageParentKeys.Add(tmpKey);
                        }
                    }
                    PostExecuteCommand(DbOperationType.Select, null, 0, dbOperation, command);
                }
                if (wageParentKeys.Count > 0)
                {
                    // The wage child count is added the same way; the summary rows themselves are
                    // deleted by the caller.
                    DeleteCnt += EarnSummWageDLO.Instance.DeleteForParents(this.GetType(), wageParentKeys, dbOperation);
                }

            }
			return DeleteCnt;
		}

		#endregion ZenvatoDLO Overrides

		#region EntityDLO Parents/Children

		/// <summary>
		/// For an employee parent, the employee's record number is copied into the summary's
		/// EmployeeRecordNumber. Any other parent type goes to the base class.
		/// </summary>
		public override void ResolveParentRelationships(EntityDHO parent, EntityDHO child)
		{
			EarningSummaryDHO earningSummary = (EarningSummaryDHO)child;

			if (parent is EmployeeDHO)
			{
				 EmployeeDHO employee = parent as EmployeeDHO;
				earningSummary.EmployeeRecordNumber = employee.RecordNumber;
			return;
	     }
	     base.ResolveParentRelationships(parent, child);
		}

		/// <summary>
		/// With an empty key list every parent type returns 0. Otherwise only EmployeeDLO or a
		/// subclass is accepted, and any other type throws.
		/// </summary>
		public override int DeleteForParents(Type parentDLOType, List<KeyInfoBase> parentKeys, DbOperationContext dbOperation)
		{
			int DeleteCnt = 0;
            if (parentKeys.Count > 0)
            {

				if (parentDLOType == typeof(EmployeeDLO) || parentDLOType.IsSubclassOf(typeof(EmployeeDLO)))
				{
					DeleteCnt = DeleteForEmployeeParents(parentKeys, dbOperation);
				}
				else
				{
					throw new InvalidOperationException("Trying to delete earningSummaries for unknown parent type.");
				}
			}
			return DeleteCnt;
		}

		#endregion

		/// <summary>
		/// Deletes all summaries of the given employees, with their children first, and returns the
		/// child count plus the summary count.
		/// </summary>
		protected int DeleteForEmployeeParents(List<KeyInfoBase> parentKeys, DbOperationContext dbOperation)
		{
			Log.Debug(LogFile.LogCategory.DataAccess, "Deleting earningSummaries for Employee parents");
			List<KeyInfoBase> keys = new List<KeyInfoBase>();
			int count = 0;

			using (IDbCommand command = dbOperation.CreateCommand())
			{
				command.CommandType = System.Data.CommandType.Text;

				StringBuilder where = new StringBuilder();
				// Builds one condition per key, with parameters :wh0, :wh1 and so on added in key
				// order. For two keys the text is " <EmployeeRecordNumber>=? OR (
				// <EmployeeRecordNumber>=?)". Each key must be a KeyInfo<int>, or the cast throws.
				for (int i = 0; i < parentKeys.Count; ++i)
				{
					KeyInfo<int> key = (KeyInfo<int>)parentKeys[i];

					if (i != 0)
					{
						where.Append(" OR (");
					}

					string param = string.Format(":wh{0}", i.ToString());
					where.AppendFormat(" {0}=?", DbManager.Instance.FormatIdentifier("EmployeeRecordNumber"));

					AddParameter(command, false, param, DbType.Int32, key.Key);

					if (i != 0)
					{
						where.Append(")");
					}
				}

				// get all of the records that match the parents
				command.CommandText = string.Format("SELECT {0} FROM {1} WHERE {2}", PrimaryKeyColumnNames, DbManager.Instance.FormatTableName(TableName), where);
				// Collects the primary keys of the matching summaries so their children can be
				// deleted before the parent rows.
				using (IDataReader reader = command.ExecuteReader())
				{
					while (reader.Read())
					{
						KeyInfoBase key = GetKeyFromReader(reader);
						keys.Add(key);
					}
				};

				// The reader is already closed at this point; DeleteChildrenOf uses its own
				// commands.
				count = DeleteChildrenOf(keys, dbOperation);

				// Reuses the same command, WHERE text and parameters, so exactly the rows selected
				// above are deleted.
				command.CommandText = string.Format("DELETE FROM {0} WHERE {1}", DbManager.Instance.FormatTableName(TableName), where);
				Log.DebugFormat(LogFile.LogCategory.PerfTiming, "Deleting earningSummaries: {0}", Helpers.DumpCommandAndParameters(command));
				int DeleteCnt = command.ExecuteNonQuery();

				// The changeset is recorded only when rows were deleted and a recorder is
				// configured.
				if (DeleteCnt > 0 && DbInstances.ChangesetRecorder != null)
				{
					DbInstances.ChangesetRecorder.CaptureChangeset(command, TableName, dbOperation);
				}

				// For example, 3 child rows and 2 summaries return 5.
				count += DeleteCnt;
			}
			Log.DebugFormat(LogFile.LogCategory.DataAccess, "Deleted {0} earningSummaries.", count.ToString());
			return count;
		}

		#region Singleton Implementation

		/// <summary>
		/// A volatile reference to the instance of this class.
		/// </summary>
		/// <remarks>
		/// Volatile means that the means by which this class is accessed must perform thread-safe
		/// reads and writes.
		/// </remarks>
		private static volatile EarningSummaryDLO s_DLO;

		/// <summary>
		/// Used to enable the class instance to be locked.
		/// </summary>
		private static object s_syncRoot = new Object();

		/// <summary>
		/// An instance of this class. There can be no other instances of this class.
		/// </summary>
		/// <value>The instance.</value>
		public static EarningSummaryDLO Instance
		{
			// Double-checked locking: the unlocked check skips the lock once the instance exists,
			// and the second check inside the lock stops two threads from both creating one.
			get
			{
				if (s_DLO == null) // to avoid the lock - for performance
				{
					lock (s_syncRoot)
					{
						if (s_DLO == null)
						{
							s_DLO = new EarningSummaryDLO();
						}
					}
				}
				return s_DLO;
			}
		}

		#endregion Singleton Implementation
	}
}
