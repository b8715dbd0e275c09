using PropertyEnums = Sage.Zenvato.DataTypes.PropertyEnums;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Text;

using Sage.DALRONO.RALNONO.Framework.Common;
using Sage.DALRONO.RALNONO.Framework.DataAccess;
using Sage.DALRONO.RALNONO.Framework.DataTypes;
using Sage.Zenvato.DataTypes;
using Sage.Zenvato.DataTypes.PropertyEnums;

namespace Sage.Zenvato.DataAccess
{
	/// <summary>
	/// This DLO class is auto-generated from a series of tools driven by
	/// the ChangeOrderDetail DBT XML file.
	/// </summary>
	public class ChangeOrderDetailDLO : ZenvatoDLO
	{
		#region Constructors/Destructor

		/// <summary>
		/// Default Constructor
		/// </summary>
		protected ChangeOrderDetailDLO() : base()
		{
		}

		#endregion // Constructors/Destructor
		#region Factory Methods

		/// <summary>
		/// Creates an empty instance of the appropriate client-side data object
		/// for this DLO to manage.
		/// </summary>
		public override EntityDHO CreateDHO()
		{
			return new ChangeOrderDetailDHO();
		}

		#endregion // Factory Methods

		#region Overridden Properties

		/// <summary>
		/// The name of the table this DLO is tasked with managing.
		/// </summary>
		public override string TableName
		{
			get
			{
				return "ChangeOrderDetail";
			}
		}


		/// <summary>
		/// Case-Sensitive comma delimited list of the DBT column name(s) 
		/// specified in the XML that must be concurrency checked.
		/// </summary>
		public override string RevisionColumnNames
		{
			get
			{
				return "LastUpdateCounter";
			}
		}


		#endregion // Overridden Properties

		#region General Utility Methods

		/// <summary>
		/// Given an enumerated property type as defined in the PropertyEnum collection,
		/// it returns the appropriate column name.  The column name is the one
		/// specified in the XML, with embedded quotes.
		/// If the propertyEnum isn't known to this class (meaning it is not
		/// a property on this entity) null is returned.
		/// </summary>
		public override string ColumnNameFromEnum(Enum value)
		{
			string propertyName = null;
			switch ((PropertyEnums.ChangeOrderDetailProperty)value)
			{
				case PropertyEnums.ChangeOrderDetailProperty.ChangeDescription:
					propertyName = "ChangeDescription";
					break;
				case PropertyEnums.ChangeOrderDetailProperty.ChangeOrderRecordNumber:
					// The property and column names differ here: ChangeOrderRecordNumber is stored
					// as CORecordNumber, and Revision as LastUpdateCounter.
					propertyName = "CORecordNumber";
					break;
				case PropertyEnums.ChangeOrderDetailProperty.ChangeToEstExpenses:
					propertyName = "ChangeToEstExpenses";
					break;
				case PropertyEnums.ChangeOrderDetailProperty.ChangeToEstRevenues:
					propertyName = "ChangeToEstRevenues";
					break;
				case PropertyEnums.ChangeOrderDetailProperty.ChangeToUnits:
					propertyName = "ChangeToUnits";
					break;
				case PropertyEnums.ChangeOrderDetailProperty.CostRecordNumber:
					propertyName = "CostRecordNumber";
					break;
				case PropertyEnums.ChangeOrderDetailProperty.Guid:
					propertyName = "GUID";
					break;
				case PropertyEnums.ChangeOrderDetailProperty.PhaseRecordNumber:
					propertyName = "PhaseRecordNumber";
					break;
				case PropertyEnums.ChangeOrderDetailProperty.RecordNumber:
					propertyName = "RecordNumber";
					break;
				case PropertyEnums.ChangeOrderDetailProperty.Revision:
					propertyName = "LastUpdateCounter";
					break;
			}
			// Returns null for a property that does not belong to this entity.
			return propertyName;
		}//ColumnNameFromEnum

		/// <summary>
		/// Given a property as defined in the properties element of this DLO's 
		/// XML file, it returns the appropriate column name.  The column name is the one
		/// specified in the XML file with embedded quotes.
		/// </summary>
		public override string ColumnNameFromProperty(string propertyName)
		{
			string columnName = null;
			switch (propertyName)
			{
				case "ChangeDescription":
					columnName = "ChangeDescription";
					break;
				case "ChangeOrderRecordNumber":
					columnName = "CORecordNumber";
					break;
				case "ChangeToEstExpenses":
					columnName = "ChangeToEstExpenses";
					break;
				case "ChangeToEstRevenues":
					columnName = "ChangeToEstRevenues";
					break;
				case "ChangeToUnits":
					columnName = "ChangeToUnits";
					break;
				case "CostRecordNumber":
					columnName = "CostRecordNumber";
					break;
				case "Guid":
					columnName = "GUID";
					break;
				case "PhaseRecordNumber":
					columnName = "PhaseRecordNumber";
					break;
				case "RecordNumber":
					columnName = "RecordNumber";
					break;
				case "Revision":
					columnName = "LastUpdateCounter";
					break;
			}
			// Returns null for an unknown property name.
			return columnName;
		}//ColumnNameFromProperty
		#endregion // General Utility Methods

        #region Database Command Selection/Construction

        /// <summary>
        /// Helper that breaks out the behavior of adding a value parameter to 
        /// the command based on the columnType. 
        /// Base implementation takes care of DHO persistent properties not managed
        /// locally, and delegates the rest up the chain.
        /// </summary>
        protected override IDbDataParameter AppendValueParameter(
            IDbCommand command,
            string parameterName,
            PropertySortOrder sortOrder,
            EntityDHO dho)
        {
            ChangeOrderDetailDHO myObject = (ChangeOrderDetailDHO)dho;

            IDbDataParameter param = command.CreateParameter();

            // Each property has a fixed DbType. A property outside this entity throws rather than
            // producing an untyped parameter.
            switch ((PropertyEnums.ChangeOrderDetailProperty)sortOrder.Property)
            {
                case PropertyEnums.ChangeOrderDetailProperty.ChangeDescription:
                    param.Value = myObject.ChangeDescription;
                    param.DbType = DbType.String;
                    param.Size = 250;
                    break;
                case PropertyEnums.ChangeOrderDetailProperty.ChangeOrderRecordNumber:
                    param.Value = myObject.ChangeOrderRecordNumber;
                    param.DbType = DbType.UInt32;
                    break;
                case PropertyEnums.ChangeOrderDetailProperty.ChangeToEstExpenses:
                    param.Value = myObject.ChangeToEstExpenses;
                    param.DbType = DbType.Decimal;
                    // Precision 39 and scale 19 are used for every decimal amount in this class.
                    param.Precision = 39;
                    param.Scale = 19;
                    break;
                case PropertyEnums.ChangeOrderDetailProperty.ChangeToEstRevenues:
                    param.Value = myObject.ChangeToEstRevenues;
                    param.DbType = DbType.Decimal;
                    param.Precision = 39;
                    param.Scale = 19;
                    break;
                case PropertyEnums.ChangeOrderDetailProperty.ChangeToUnits:
                    param.Value = myObject.ChangeToUnits;
                    param.DbType = DbType.Decimal;
                    param.Precision = 39;
                    param.Scale = 19;
                    break;
                case PropertyEnums.ChangeOrderDetailProperty.CostRecordNumber:
                    param.Value = myObject.CostRecordNumber;
                    param.DbType = DbType.UInt32;
                    break;
                case PropertyEnums.ChangeOrderDetailProperty.Guid:
                    param.Value = myObject.Guid.ToByteArray();
                    param.DbType = DbType.Binary;
                    param.Size = 16;
                    break;
                case PropertyEnums.ChangeOrderDetailProperty.PhaseRecordNumber:
                    param.Value = myObject.PhaseRecordNumber;
                    param.DbType = DbType.UInt32;
                    break;
                case PropertyEnums.ChangeOrderDetailProperty.RecordNumber:
                    param.Value = myObject.RecordNumber;
                    param.DbType = DbType.Int32;
                    break;
                case PropertyEnums.ChangeOrderDetailProperty.Revision:
                    param.Value = myObject.Revision;
                    param.DbType = DbType.UInt32;
                    break;
                default:
                    throw new InvalidCastException(
                        "Unknown property given.");
            }
            param.ParameterName = parameterName;

            command.Parameters.Add(param);

            return param;
        }//AppendValueParameter

        /// <summary>
        /// Returns the key column names that match the type of the given key.
        /// </summary>
		protected override string[] LookupKeyColumnNames(KeyInfoBase key)
        {
			string[] keyColumns = null;

			// Integer keys address RecordNumber and Guid keys address GUID; any other key type is
			// logged and rejected.
			if (key is KeyInfo<int>)
				keyColumns = new string[] { "RecordNumber" };
			else if (key is KeyInfo<Guid>)
				keyColumns = new string[] { "GUID" };

			else
			{
				Log.Error(LogFile.LogCategory.Database, "Bad key type given for ChangeOrderDetail");
				throw new ArgumentException("Unknown key type", "key");
			}
			return keyColumns;
        }

        protected override void PostExecuteCommand(EntityDLO.DbOperationType operation, EntityDHO dho, Int32 groupNumber, DbOperationContext dbOperation, IDbCommand command)
        {
            base.PostExecuteCommand(operation, dho, groupNumber, dbOperation, command);

            if (operation == EntityDLO.DbOperationType.Insert)
            {
                ChangeOrderDetailDHO myObject = (ChangeOrderDetailDHO)dho;

                // Only a newly added object picks up the record number that the insert generated.
                if ((groupNumber == 0) && myObject.IsAdded)
                {
                    // Relies on the output :RecordNumber being the first parameter on the insert
                    // command. Adding any parameter ahead of it would copy the wrong value into
                    // RecordNumber.
                    IDbDataParameter primaryKeyParameter = ((IList)command.Parameters)[0] as IDbDataParameter;
                    if (primaryKeyParameter != null)
                    {
						myObject.RecordNumber = Convert.ToInt32(primaryKeyParameter.Value);
                    }
                }
            }
        }
        #endregion // Database Command Selection/Construction

        #region Database Command Execution

        /// <summary>
        /// Fills the baseDHO's properties that coorespond to the given group
        /// of columns with values from the IDataRecord.
        /// </summary>
        protected override void FillDHOFromReader(
            int groupNumber,
            IDataRecord record,
            EntityDHO baseDHO,
            ref int currentColumn)
        {
            // Base columns are read first. currentColumn then points at this group's first column,
            // matching the order of SelectFieldsForGroup.
            base.FillDHOFromReader(groupNumber, record, baseDHO, ref currentColumn);

            ChangeOrderDetailDHO myObject = (ChangeOrderDetailDHO)baseDHO;

            switch (groupNumber)
            {
                case 0:
                    {
                        // The read order must match the column list in SelectFieldsForGroup
                        // exactly, since columns are read by position.
                        myObject.ChangeDescription = GetString(record, currentColumn++);
                        // Stored values are unsigned; the cast to int keeps the bit pattern in the
                        // default unchecked context.
                        myObject.ChangeOrderRecordNumber = (int)GetUInt32(record, currentColumn++);
                        myObject.ChangeToEstExpenses = GetDecimal(record, currentColumn++);
                        myObject.ChangeToEstRevenues = GetDecimal(record, currentColumn++);
                        myObject.ChangeToUnits = GetDecimal(record, currentColumn++);
                        myObject.CostRecordNumber = (int)GetUInt32(record, currentColumn++);
                        myObject.Guid = GetGuid(record, currentColumn++);
                        myObject.PhaseRecordNumber = (int)GetUInt32(record, currentColumn++);
                        myObject.RecordNumber = GetInt32(record, currentColumn++);
						// This counter becomes the expected value for the next UPDATE's WHERE
						// clause.
						myObject.MyRevision.RevisionNumber = GetUInt32(record, currentColumn++);

                        // Since we got values back from the database, this
                        // object has not really changed (since we've just loaded
                        // from the database).                        
                        myObject.IsUnchanged = true;
                    }
                    break;
                default: throw new ApplicationException(
                                    string.Format(
                                        "Group {0} is not supported by {1}.",
                                        groupNumber.ToString(),
                                        GetType().Name));

            }//switch
        }//FillDHOFromReader

        /// <summary>
        /// Given a group number it returns the column names that should be
        /// included in the SELECT statement.  It should start with the
        /// column names, not the word SELECT, and column names must
        /// be comma delimited.
        /// </summary>
        protected override string SelectFieldsForGroup(int groupNumber)
        {
            // First add on the base classes column names
            string columns = base.SelectFieldsForGroup(groupNumber);

            // The base class's columns come first in the select list, before this group's columns.
            if ((columns != null) && (columns.Length > 0))
                columns += ", ";

			switch (groupNumber)
			{
				case 0:
					// The order here is the order FillDHOFromReader reads in; change both
					// together.
					columns += "\"ChangeDescription\", \"CORecordNumber\", \"ChangeToEstExpenses\", \"ChangeToEstRevenues\", \"ChangeToUnits\", \"CostRecordNumber\", \"GUID\", \"PhaseRecordNumber\", \"RecordNumber\", \"LastUpdateCounter\"";
					break;
				default: throw new ApplicationException(
									string.Format(
										"Group {0} is not supported by {1}.",
										groupNumber.ToString(),
										GetType().Name));
			}
			return columns;
        }//SelectFieldsForGroup

        #endregion // Database Command Execution

        #region Private Helper Functions

        /// <summary>
        /// Adds the parameters of the INSERT command for the given DHO.
        /// </summary>
		protected override void AddInsertCommandParametersForDHO(EntityDHO baseDHO, IDbCommand command, DbOperationContext dbOperation, bool isReusingCmd)
        {
            base.AddInsertCommandParametersForDHO(baseDHO, command, dbOperation, isReusingCmd);

            ChangeOrderDetailDHO myDHO = (ChangeOrderDetailDHO)baseDHO;

			// Must stay the first parameter this method adds, because PostExecuteCommand reads the
			// generated key from position 0.
			IDbDataParameter result = AddParameter(command, isReusingCmd, ":RecordNumber", DbType.UInt32, 0);
			result.Direction = ParameterDirection.Output;
			// Parameters are positional, so this order must match the column order of the INSERT
			// statement built for this table.
			result = AddParameter(command, isReusingCmd, ":CORecordNumber", DbType.UInt32, (UInt32)myDHO.ChangeOrderRecordNumber);
			result = AddParameter(command, isReusingCmd, ":PhaseRecordNumber", DbType.UInt32, (UInt32)myDHO.PhaseRecordNumber);
			result = AddParameter(command, isReusingCmd, ":CostRecordNumber", DbType.UInt32, (UInt32)myDHO.CostRecordNumber);
			result = AddParameter(command, isReusingCmd, ":ChangeDescription", DbType.String, myDHO.ChangeDescription);
			result = AddParameter(command, isReusingCmd, ":ChangeToUnits", DbType.Decimal, myDHO.ChangeToUnits);
			result.Precision = 39;
			result.Scale = 19;
			result = AddParameter(command, isReusingCmd, ":ChangeToEstExpenses", DbType.Decimal, myDHO.ChangeToEstExpenses);
			result.Precision = 39;
			result.Scale = 19;
			result = AddParameter(command, isReusingCmd, ":ChangeToEstRevenues", DbType.Decimal, myDHO.ChangeToEstRevenues);
			result.Precision = 39;
			result.Scale = 19;
			result = AddGuidParameter(command, isReusingCmd, ":GUID", myDHO.Guid);
			// A new row starts one above the object's current revision, so a fresh object with
			// revision 0 is stored with counter 1.
			result = AddParameter(command, isReusingCmd, ":LastUpdateCounter", DbType.UInt32, myDHO.MyRevision.RevisionNumber + 1);
        }

        /// <summary>
        /// Helper that adds a command parameter to the given command for
        /// a DHO by group number.
        /// </summary>
		protected override void AddUpdateCommandParametersForDHO(int groupNumber, EntityDHO baseDHO, IDbCommand command, DbOperationContext dbOperation, bool isReusingCmd)
        {
            base.AddUpdateCommandParametersForDHO(groupNumber, baseDHO, command, dbOperation, isReusingCmd);

            ChangeOrderDetailDHO myObject = (ChangeOrderDetailDHO)baseDHO;

            IDbDataParameter result;

            switch (groupNumber)
            {
                case 0:
                    // Values are bound to "?" placeholders by position. This order must match the
                    // SET list in GetUpdateColumnsForGroup, ending with the counter for
                    // "LastUpdateCounter = ?+1".
                    result = AddParameter(command, isReusingCmd, ":CORecordNumber",
                        DbType.UInt32, (UInt32)myObject.ChangeOrderRecordNumber);
                    result = AddParameter(command, isReusingCmd, ":PhaseRecordNumber",
                        DbType.UInt32, (UInt32)myObject.PhaseRecordNumber);
                    result = AddParameter(command, isReusingCmd, ":CostRecordNumber",
                        DbType.UInt32, (UInt32)myObject.CostRecordNumber);
                    result = AddParameter(command, isReusingCmd, ":ChangeDescription",
                        DbType.String, myObject.ChangeDescription);
                    result = AddParameter(command, isReusingCmd, ":ChangeToUnits",
                        DbType.Decimal, myObject.ChangeToUnits);
                    result.Precision = 39;
                    result.Scale = 19;
                    result = AddParameter(command, isReusingCmd, ":ChangeToEstExpenses",
                        DbType.Decimal, myObject.ChangeToEstExpenses);
                    result.Precision = 39;
                    result.Scale = 19;
                    result = AddParameter(command, isReusingCmd, ":ChangeToEstRevenues",
                        DbType.Decimal, myObject.ChangeToEstRevenues);
                    result.Precision = 39;
                    result.Scale = 19;
                    result = AddGuidParameter(command, isReusingCmd, ":GUID", myObject.Guid);
                    // The current revision is sent and the statement adds 1. For example, a row
                    // loaded at 4 is written back as 5.
                    result = AddParameter(command, isReusingCmd, ":LastUpdateCounter",
                        DbType.UInt32, myObject.MyRevision.RevisionNumber);
                    break;
                default: throw new ApplicationException(
                                    string.Format(
                                        "Group {0} is not supported by {1}.",
                                        groupNumber.ToString(),
                                        GetType().Name));
            }

        }//AddUpdateCommandParametersForDHO

        /// <summary>
        /// Helper that adds a command parameter to the given command for
        /// a DHO's WHERE clause parameters by group number.
        /// </summary>
		protected override void AddUpdateWhereParametersForDHO(int groupNumber, EntityDHO baseDHO, IDbCommand command, DbOperationContext dbOperation, bool isReusingCmd)
        {
            base.AddUpdateWhereParametersForDHO(groupNumber, baseDHO, command, dbOperation, isReusingCmd);

            ChangeOrderDetailDHO myObject = (ChangeOrderDetailDHO)baseDHO;

			// WHERE parameters follow the SET parameters, in the GUID-then-counter order of
			// GetWhereClause.
			IDbDataParameter result = AddGuidParameter(command, isReusingCmd, ":WhGUID", myObject.Guid);
			// The update matches only if the stored counter still equals the one that was loaded.
			// If another writer moved it from 4 to 5, no row matches.
			uint revision = myObject.MyRevision.RevisionNumber;
			// For any group after 0, the group-0 update has already raised the counter by one, so
			// the expected value is one higher. Only group 0 exists here.
			if (groupNumber > 0)
			{
				// If we're updating any property from a subsequent group, then we've bumped the
				// version and we need to check that the version is updated
				revision++;
			}
			AddParameter(command, isReusingCmd, ":WhLastUpdateCounter", DbType.UInt32, revision);
        }

        /// <summary>
        /// Given a group number it returns the update columns that should be
        /// included in the UPDATE statement for update.  It should start with the
        /// column names, not the words UPDATE (table) or SET, and column names must
        /// be comma delimited.
        /// </summary>
        protected override string GetUpdateColumnsForGroup(int groupNumber)
        {
            string columns = base.GetUpdateColumnsForGroup(groupNumber);

            if ((columns != null) && (columns.Length > 0))
                columns += ", ";

			switch (groupNumber)
			{
				case 0:
					// The counter is raised inside the statement, so every successful update moves
					// it forward by exactly one.
					columns += "\"CORecordNumber\" = ?, \"PhaseRecordNumber\" = ?, \"CostRecordNumber\" = ?, \"ChangeDescription\" = ?, \"ChangeToUnits\" = ?, \"ChangeToEstExpenses\" = ?, \"ChangeToEstRevenues\" = ?, \"GUID\" = ?, \"LastUpdateCounter\" = ?+1";
					break;
				default: throw new ApplicationException(
									string.Format(
										"Group {0} is not supported by {1}.",
										groupNumber.ToString(),
										GetType().Name));
			}
			return columns;
        }//GetUpdateColumnsForGroup

        /// <summary>
        /// Returns the WHERE clause that should be included in the UPDATE
        /// statement, combined with the base class clause if there is one.
        /// </summary>
        protected override string GetWhereClause()
        {
            string whereClause = base.GetWhereClause();
            // The GUID and counter together give an optimistic concurrency check. A stale revision
            // updates zero rows.
            string myClause = "\"GUID\" = ? AND \"LastUpdateCounter\" = ?";
            if (whereClause == null || whereClause.Length == 0)
            {
                whereClause = myClause;
            }
            else
            {
                // The base clause and this one must both hold.
                whereClause = string.Format("({0}) AND ({1})", whereClause, myClause);
            }
            return whereClause;
        }

        #endregion // Private Helper Functions


        #region Persistence Helpers

        /// <summary>
        ///  Helper that assignes newly inserted DHO's primary key to the
        /// children of the dho.
        /// </summary>
        public override void ResolveParentRelationships(EntityDHO parent, EntityDHO child)
        {
            ChangeOrderDetailDHO myObject = (ChangeOrderDetailDHO)child;

            if (parent is ChangeOrderDHO)
            {
                ChangeOrderDHO myParent = parent as ChangeOrderDHO;
                // Copies the parent change order's record number into the detail, so it must run
                // after the parent has its key. Other parent types are passed to the base class.
                myObject.ChangeOrderRecordNumber = myParent.RecordNumber;
			}
			else
			{
				base.ResolveParentRelationships(parent, child);
			}

		}//ResolveParentRelationships


		/// <summary>
		/// Deletes all rows that match the given parent keys.
		/// </summary>
		public override int DeleteForParents(Type parentDLOType, List<KeyInfoBase> parentKeys, DbOperationContext dbOperation)
		{
			int count = 0;

			// An empty key list deletes nothing and returns 0 without touching the database, even
			// for an unknown parent type.
			if (parentKeys.Count > 0)
			{
				// ChangeOrderDLO and its subclasses are the only parents accepted; any other type
				// throws.
				if ((parentDLOType == typeof(Sage.Zenvato.DataAccess.ChangeOrderDLO)) || (parentDLOType.IsSubclassOf(typeof(Sage.Zenvato.DataAccess.ChangeOrderDLO))))
				{
					count = DeleteForChangeOrderParents(parentKeys, dbOperation);
				}
				else
				{
					throw new InvalidOperationException("Trying to delete changeOrderDetails for unknown parent type.");
				}
			}

			return count;
		}//DeleteForParents


		protected int DeleteForChangeOrderParents(List<KeyInfoBase> parentKeys, DbOperationContext dbOperation)
		{
			Log.Debug(LogFile.LogCategory.Database, "Deleting changeOrderDetails for ChangeOrder parents");

			List<KeyInfoBase> deletedKeys = new List<KeyInfoBase>();
			int count = 0;

			using (IDbCommand command = dbOperation.CreateCommand())
			{
				command.CommandType = CommandType.Text;

				StringBuilder where = new StringBuilder();
				// Builds one positional test per parent key, joined with OR. For two keys the text
				// is roughly "CORecordNumber=? OR ( CORecordNumber=?)", with parameters :wh0 and
				// :wh1 added in the same order as the placeholders.
				for (int i = 0; i < parentKeys.Count; i++)
				{
					// Parent keys must be KeyInfo<int> holding change order record numbers; any
					// other key type makes this cast throw.
					KeyInfo<int> key = (KeyInfo<int>)parentKeys[i];
					if (i != 0)
						where.Append(" OR (");
					string parameterName = string.Format(":wh{0}", i.ToString());
					where.AppendFormat(" {0}=?", DbManager.Instance.FormatIdentifier("CORecordNumber"));
					EntityDLO.AddParameter(command, false, parameterName, DbType.UInt32, (UInt32)key.Key);
					if (i != 0)
						where.Append(")");
				}
				StringBuilder commandText = new StringBuilder();
				// The keys of the rows about to be removed are read first, so their own children
				// can be deleted before the rows themselves.
				commandText.AppendFormat("SELECT {0} FROM {1} WHERE {2}", PrimaryKeyColumnNames, DbManager.Instance.FormatTableName(this.TableName), where);
				command.CommandText = commandText.ToString();

				using (IDataReader myReader = command.ExecuteReader())
				{
					while (myReader.Read())
					{
						KeyInfoBase key = GetKeyFromReader(myReader);
						deletedKeys.Add(key);
					}
				}
				// Children go before the DELETE below runs; after it, these rows can no longer be
				// found by parent.
				count += DeleteChildrenOf(deletedKeys, dbOperation);

				StringBuilder deleteCommand = new StringBuilder();
				deleteCommand.AppendFormat("DELETE FROM {0} WHERE {1}", DbManager.Instance.FormatTableName(this.TableName), where);
				// The same command and its parameters serve both the SELECT and the DELETE, so
				// both use exactly the same WHERE text and values.
				command.CommandText = deleteCommand.ToString();
				Log.DebugFormat(LogFile.LogCategory.QueryData, "Deleting changeOrderDetails: {0}", Helpers.DumpCommandAndParameters(command));
				int resultCount = command.ExecuteNonQuery();
				// A changeset is recorded only when rows were actually removed and a recorder is
				// present.
				if (resultCount > 0 && DbInstances.ChangesetRecorder != null)
				{
					DbInstances.ChangesetRecorder.CaptureChangeset(command, this.TableName, dbOperation);
				}
				count += resultCount;
			}
			Log.DebugFormat(LogFile.LogCategory.Database, "Deleted {0} changeOrderDetails.", count.ToString());
			return count;
		}//DeleteForChangeOrderParents

        #endregion // Persistence Helpers


		private static object s_syncRoot = new Object();

		#region Singleton Interface

		/// <summary>
		/// The field is volatile so that the unlocked first check never sees a partly built
		/// instance.
		/// </summary>
		private static volatile ChangeOrderDetailDLO s_DLO;
		/// <summary>
		/// This DLO supports the singleton pattern.  Via a double-lock
		/// the singleton instance is thread safely initialized.
		/// </summary>
		public static ChangeOrderDetailDLO Instance
		{
			get
			{
				// Checked twice: the first test avoids taking the lock once the instance exists,
				// and the second stops two threads from both creating it.
				if (s_DLO == null)
				{
					lock (s_syncRoot)
					{
						if (s_DLO == null)
						{
							s_DLO = new ChangeOrderDetailDLO();
						}
					}
				}
				return s_DLO;
			}
        }//Instance
        #endregion // Singleton Interface
    }//ChangeOrderDetailDLO
} // Sage.Zenvato.DataAccess
