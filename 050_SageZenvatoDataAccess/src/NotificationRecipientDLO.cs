/*
 * Maps notification recipient entities to and from the NotificationRecip table. A recipient row
 * links a notification rule, through its record number, to a user key and a role key, and carries
 * an update counter. Each recipient is identified by a Guid, while the integer record number is
 * generated by the database on insert. Column order in SelectFieldsForGroup and FillDHOFromReader
 * must agree. Parameters are added in the order of the positional "?" marks in the update and
 * where text. Beyond standard mapping, the class ties recipients to their parent rule, deletes
 * recipients for a set of rules together with their own children, filters by rule number, and
 * counts rows for a user.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Data;
using Sage.DALRONO.RALNONO.Framework.Common;
using Sage.DALRONO.RALNONO.Framework.DataAccess;
using Sage.DALRONO.RALNONO.Framework.DataTypes;
using Sage.Zenvato.DataAccess;
using Sage.Zenvato.DataTypes.PropertyEnums;
using Sage.Zenvato.Common.Filter;

namespace Sage.Zenvato.DataAccess
{
	
	/// <summary>
	///  <p> 
	/// Implements the DataLayerObject for the NotificationRecipient entity. 
	/// This object knows how to create a NotificationRecipientDHO, look up its key in the database, and create new NotificationRecipientDHOs
	/// from data retrieved from the database. 
	///  </p>
	///  <p>
	/// A NotificationRecipient provides methods use to access the nonstandard functions:
	/// Select, Insert, Update and Delete to the database table underlying the 
	/// NotificationRecipient entity.
	///  </p>
	/// </summary>
    	
	
	public class  NotificationRecipientDLO : ZenvatoDLO 
	{
        /// <summary>
        /// Protected constructor so it can only be constructed by derived classes..
        /// </summary>
        protected NotificationRecipientDLO()
        {
        }

		/// <summary>
		/// Physical table name used by the base class and by the hand-built SQL further down.
		/// </summary>
		public override string TableName
		{
            get { return "NotificationRecip"; }
		}


        /// <summary>
        /// New entities start with an empty Guid field; the DHO's Guid getter fills in a fresh Guid
        /// on first read.
        /// </summary>
        public override EntityDHO CreateDHO()
        {
            return new NotificationRecipientDHO();
        }

		/// <summary>
		/// Maps each property enum value to its column; an unmapped value returns null.
		/// </summary>
		public override string ColumnNameFromEnum(Enum value)
		{
			string columnName = null;
			switch((NotificationRecipientProperty)value)
			{
				case NotificationRecipientProperty.RecordNumber:
                    columnName = "RecordNumber";
					break;
				case NotificationRecipientProperty.Guid:
                    columnName = "Guid";
					break;
				case NotificationRecipientProperty.RulesRecordNumber:
                    columnName = "RulesRecordNumber";
					break;
				case NotificationRecipientProperty.UserGuidKey:
                    columnName = "UserGuidKey";
					break;
				case NotificationRecipientProperty.RoleGuidKey:
                    columnName = "RoleGuidKey";
					break;
				case NotificationRecipientProperty.LastUpdateCounter:
                    columnName = "LastUpdateCounter";
					break;
			}
			return columnName;
		}
		
		public override string ColumnNameFromProperty(string propertyName)
		{
			string columnName = null;
			switch(propertyName)
			{
				case "RecordNumber":
                    columnName = "RecordNumber";
					break;
				case "Guid":
                    columnName = "Guid";
					break;
				case "RulesRecordNumber":
                    columnName = "RulesRecordNumber";
					break;
				case "UserGuidKey":
                    columnName = "UserGuidKey";
					break;
				case "RoleGuidKey":
                    columnName = "RoleGuidKey";
					break;
				case "LastUpdateCounter":
                    columnName = "LastUpdateCounter";
					break;
			}
			return columnName;
		}
			
		/// <summary>
		/// Builds a typed parameter from the entity's value for the sorted property and adds it to
		/// the command.
		/// </summary>
		protected override IDbDataParameter AppendValueParameter(
			IDbCommand command, 
			string parameterName, 
			PropertySortOrder sortOrder, 
			EntityDHO dho)
		{
			NotificationRecipientDHO zenvatoDHO = (NotificationRecipientDHO)dho;
			IDbDataParameter parameter = command.CreateParameter();
			
			switch((NotificationRecipientProperty)sortOrder.Property)
			{
				case NotificationRecipientProperty.RecordNumber:
					parameter.Value = zenvatoDHO.RecordNumber;
					parameter.DbType = DbType.Int32;
					break;
				case NotificationRecipientProperty.Guid:
					// Guid values go to the database as 16-byte binary, the same form
					// EntityDLO.AddGuidParameter is used for elsewhere in this class.
					parameter.Value = zenvatoDHO.Guid.ToByteArray();
					parameter.DbType = DbType.Binary;
					parameter.Size = 16;
					break;
				case NotificationRecipientProperty.RulesRecordNumber:
					parameter.Value = zenvatoDHO.RulesRecordNumber;
					parameter.DbType = DbType.Int32;
					break;
				case NotificationRecipientProperty.UserGuidKey:
					parameter.Value = zenvatoDHO.UserGuidKey.ToByteArray();
					parameter.DbType = DbType.Binary;
					parameter.Size = 16;
					break;
				case NotificationRecipientProperty.RoleGuidKey:
					parameter.Value = zenvatoDHO.RoleGuidKey.ToByteArray();
					parameter.DbType = DbType.Binary;
					parameter.Size = 16;
					break;
				case NotificationRecipientProperty.LastUpdateCounter:
					parameter.Value = zenvatoDHO.LastUpdateCounter;
					// The counter is held as int on the entity but bound as UInt32 here, matching
					// the insert and update parameters.
					parameter.DbType = DbType.UInt32;
					break;
				default:
					throw new System.InvalidCastException("Unknown property given.");
			}
			
			parameter.ParameterName = parameterName;
			command.Parameters.Add(parameter);
			
			return parameter;
		}
		
        /// <summary>
        /// An int key looks up by RecordNumber and a Guid key looks up by Guid, which is the key
        /// type the DHO's Key property returns. Any other key type is logged and then throws.
        /// </summary>
        protected override string[] LookupKeyColumnNames(KeyInfoBase key)
        {
            string[] names = null;
            // Do we have proper key type and number?
            if (key is KeyInfo<int>)
            {
                names = new string[] { "RecordNumber" };
            }
            else if (key is KeyInfo<System.Guid>)
            {
                names = new string[] { "Guid" };
            }
			else
			{
                Log.Error(LogFile.LogCategory.System, "Bad key type given for NotificationRecipient");
                throw new System.ArgumentException("Unknown key type", "key");
			}
            return names;
        }

		
		/// <summary>
		/// After a group 0 insert of a newly added recipient, copies the generated record number
		/// back onto the entity.
		/// </summary>
		protected override void PostExecuteCommand(DbOperationType operation, EntityDHO dho, int groupNumber, DbOperationContext dbOperation, IDbCommand command)
		{
			base.PostExecuteCommand(operation, dho, groupNumber, dbOperation, command);
			if(operation == DbOperationType.Insert)
			{
				NotificationRecipientDHO zenvatoDHO = (NotificationRecipientDHO)dho;
				if(groupNumber == 0)
				{
					if(zenvatoDHO.IsAdded)
					{
						// Index 0 is read on the expectation that the output :RecordNumber is the
						// first parameter in the collection, because it is the first one added in
						// AddInsertCommandParametersForDHO after the base call.
						IDbDataParameter parm = ((System.Collections.IList)command.Parameters)[0] as IDbDataParameter;
						if(parm != null)
						{
							zenvatoDHO.RecordNumber = Convert.ToInt32(parm.Value);
						}

					}
				}
			}
			
		}
		
		/// <summary>
		/// Reads six columns in the order SelectFieldsForGroup lists them, advancing currentColumn
		/// after each one. Any group other than 0 throws.
		/// </summary>
		protected override void FillDHOFromReader(int groupNumber, IDataRecord record, EntityDHO baseDHO, ref int currentColumn)
		{
			base.FillDHOFromReader(groupNumber, record, baseDHO, ref currentColumn);
			NotificationRecipientDHO zenvatoDHO = (NotificationRecipientDHO)baseDHO;
			
			if(groupNumber == 0)
			{
				zenvatoDHO.RecordNumber = EntityDLO.GetInt32(record, currentColumn++);
				zenvatoDHO.Guid = EntityDLO.GetGuid(record, currentColumn++);
				zenvatoDHO.RulesRecordNumber = EntityDLO.GetInt32(record, currentColumn++);
				zenvatoDHO.UserGuidKey = EntityDLO.GetGuid(record, currentColumn++);
				zenvatoDHO.RoleGuidKey = EntityDLO.GetGuid(record, currentColumn++);
				// The column is read as unsigned and cast back to the entity's int field; values
				// above int.MaxValue wrap to negative.
				zenvatoDHO.LastUpdateCounter = (int)EntityDLO.GetUInt32(record, currentColumn++);

				// Clears the change state so that loading a row does not mark it as modified.
				zenvatoDHO.IsUnchanged = true;
			}
			else
			{
				throw new ApplicationException(String.Format("Group {0} is not supported by {1}.", 
					groupNumber.ToString(), this.GetType().Name));
			}
		}
		
		/// <summary>
		/// Appends the six recipient columns after any base columns; an empty base result gives no
		/// leading comma.
		/// </summary>
		protected override string SelectFieldsForGroup(int groupNumber)
		{
			string fields = base.SelectFieldsForGroup(groupNumber);
			if(fields != null && fields.Length > 0) 
				fields += ", ";
			
			if(groupNumber == 0) 			
			{
				fields += "\"RecordNumber\", \"Guid\", \"RulesRecordNumber\", \"UserGuidKey\", \"RoleGuidKey\", \"LastUpdateCounter\"";
			}
			else
			{
				throw new ApplicationException(String.Format("Group {0} is not supported by {1}.", 
					groupNumber.ToString(), this.GetType().Name));
			}
			
			return fields;
		}
		
		/// <summary>
		/// Inserts bind the output record number first, then the Guid, rule number, user key, role
		/// key and counter.
		/// </summary>
		protected override void AddInsertCommandParametersForDHO(EntityDHO baseDHO, IDbCommand command, DbOperationContext dbOperation, bool isReusingCmd)
		{
			base.AddInsertCommandParametersForDHO(baseDHO, command, dbOperation, isReusingCmd);
			IDbDataParameter parm;
			NotificationRecipientDHO dho = (NotificationRecipientDHO)baseDHO;
			// The output record number is filled by the database and picked up in
			// PostExecuteCommand.
			parm = EntityDLO.AddParameter(command, isReusingCmd, ":RecordNumber", DbType.UInt32, 0);
			parm.Direction = ParameterDirection.Output;
			// Reading dho.Guid on an entity whose Guid was never set generates one, so the new row
			// always gets a non-empty Guid.
			parm = EntityDLO.AddGuidParameter(command, isReusingCmd, ":Guid", dho.Guid);
			parm = EntityDLO.AddParameter(command, isReusingCmd, ":RulesRecordNumber", DbType.Int32, dho.RulesRecordNumber);
			parm = EntityDLO.AddGuidParameter(command, isReusingCmd, ":UserGuidKey", dho.UserGuidKey);
			parm = EntityDLO.AddGuidParameter(command, isReusingCmd, ":RoleGuidKey", dho.RoleGuidKey);
			parm = EntityDLO.AddParameter(command, isReusingCmd, ":LastUpdateCounter", DbType.UInt32, (uint)dho.LastUpdateCounter);
		}
		
		/// <summary>
		/// Rebinds every column except RecordNumber. The order follows the "?" marks in
		/// GetUpdateColumnsForGroup.
		/// </summary>
		protected override void AddUpdateCommandParametersForDHO(int groupNumber, EntityDHO baseDHO, IDbCommand command, DbOperationContext dbOperation, bool isReusingCmd)
		{
			base.AddUpdateCommandParametersForDHO(groupNumber, baseDHO, command, dbOperation, isReusingCmd);
			IDbDataParameter parm;
			NotificationRecipientDHO dho = (NotificationRecipientDHO)baseDHO;
			if(groupNumber == 0)
			{
				parm = EntityDLO.AddGuidParameter(command, isReusingCmd, ":Guid", dho.Guid);
				parm = EntityDLO.AddParameter(command, isReusingCmd, ":RulesRecordNumber", DbType.Int32, dho.RulesRecordNumber);
				parm = EntityDLO.AddGuidParameter(command, isReusingCmd, ":UserGuidKey", dho.UserGuidKey);
				parm = EntityDLO.AddGuidParameter(command, isReusingCmd, ":RoleGuidKey", dho.RoleGuidKey);
				parm = EntityDLO.AddParameter(command, isReusingCmd, ":LastUpdateCounter", DbType.UInt32, (uint)dho.LastUpdateCounter);
			}
			else
			{
				throw new ApplicationException(String.Format("Group {0} is not supported by {1}.", 
					groupNumber.ToString(), this.GetType().Name));
			}
		}
		
		/// <summary>
		/// Binds the current Guid for the "Guid" = ? row filter, so updates find the row by Guid
		/// rather than by record number.
		/// </summary>
		protected override void AddUpdateWhereParametersForDHO(int groupNumber, EntityDHO baseDHO, IDbCommand command, DbOperationContext dbOperation, bool isReusingCmd)
		{
			base.AddUpdateWhereParametersForDHO(groupNumber, baseDHO, command, dbOperation, isReusingCmd);
			IDbDataParameter parm;
			NotificationRecipientDHO dho = (NotificationRecipientDHO)baseDHO;
			parm = EntityDLO.AddGuidParameter(command, isReusingCmd, ":WhGuid", dho.Guid);

		}
		
		/// <summary>
		/// SET list for group 0 with five positional placeholders, matching the five parameters
		/// added in AddUpdateCommandParametersForDHO.
		/// </summary>
		protected override string GetUpdateColumnsForGroup(int groupNumber) 
		{
			string columns = base.GetUpdateColumnsForGroup(groupNumber);
			if (columns != null && columns.Length > 0) 
				columns += ", ";
			
			if(groupNumber == 0) 			
			{
				columns += "\"Guid\" = ?, \"RulesRecordNumber\" = ?, \"UserGuidKey\" = ?, \"RoleGuidKey\" = ?, \"LastUpdateCounter\" = ?";
			}
			else
			{
				throw new ApplicationException(String.Format("Group {0} is not supported by {1}.", 
					groupNumber.ToString(), this.GetType().Name));
			}
			return columns; 
		}
		

		/// <summary>
		/// Adds the Guid match to any base condition, wrapping both sides in parentheses joined by
		/// AND when the base condition is non-empty.
		/// </summary>
		protected override string GetWhereClause() 
		{
			string whereClause = base.GetWhereClause();
			string newWhere = "\"Guid\" = ?";
			if (whereClause == null || whereClause.Length == 0) 
				whereClause = newWhere;
			else
				whereClause = String.Format("({0}) AND ({1})", whereClause, newWhere);
			return whereClause;
        }

		/// <summary>
		/// When the parent is a notification rule, stores the rule's record number as this
		/// recipient's RulesRecordNumber; any other parent is handed to the base class.
		/// </summary>
		public override void ResolveParentRelationships(
			EntityDHO parent,
			EntityDHO child)
		{
			NotificationRecipientDHO dho = (NotificationRecipientDHO)child;

			if(parent is NotificationRuleDHO)
			{
				NotificationRuleDHO zenvatoParent = parent as NotificationRuleDHO;
				dho.RulesRecordNumber = zenvatoParent.RecordNumber;
			}
			else
			{
				base.ResolveParentRelationships(parent,child);
			}
			
		}		

		/// <summary>
		/// An empty key list returns 0 without touching the database. Keys for NotificationRuleDLO
		/// or a subclass of it are handled below, and any other parent type throws.
		/// </summary>
		public override int DeleteForParents(
			Type parentDLOType,
			List<KeyInfoBase> parentKeys,
			DbOperationContext dbOperation)
		{
			int rowsAffected = 0;

			if (parentKeys.Count != 0)
			{
				// IsSubclassOf alone is false for the type itself, so the equality test is needed
				// as well.
				if (parentDLOType == typeof(NotificationRuleDLO) || 
					parentDLOType.IsSubclassOf(typeof(NotificationRuleDLO)))
				{
					rowsAffected = DeleteForNotificationRuleParents(parentKeys, dbOperation);
				}
				else
					throw new InvalidOperationException("Trying to delete notificationRecipients for unknown parent type.");
			}

			return rowsAffected;
		}

		/// <summary>
		/// First selects the primary keys of recipients whose RulesRecordNumber matches any of the
		/// parent keys. It removes those recipients' own children, then deletes the recipients
		/// themselves, and returns both counts added together.
		/// </summary>
		protected int DeleteForNotificationRuleParents(
			List<KeyInfoBase> parentKeys,
			DbOperationContext dbOperation
			)
		{
			Log.Debug(LogFile.LogCategory.System, "Deleting notificationRecipients for NotificationRule parents");

			List<KeyInfoBase> childKeys = new List<KeyInfoBase>();
			int rowsAffected = 0;

			using (IDbCommand command = dbOperation.CreateCommand())
			{
				command.CommandType = CommandType.Text;

				StringBuilder whereText = new StringBuilder();
				// Builds one condition per parent key and binds its value as :wh0, :wh1 and so on.
				// For example, two keys produce a condition on the rule column, then " OR (", a
				// second condition, and ")".
				for (int index = 0; index < parentKeys.Count; index++)
				{
					// Every parent key must be an int key; any other key type makes this cast
					// throw.
					KeyInfo<int> key = (KeyInfo<int>) parentKeys[index];

					if (index != 0)
						whereText.Append(" OR (");

					string parameterName = String.Format(":wh{0}", index.ToString());
					
					whereText.AppendFormat(" {0}=?", DbManager.Instance.FormatIdentifier("RulesRecordNumber"));
					EntityDLO.AddParameter(command, false, parameterName, DbType.Int32, key.Key);

					if (index != 0)
						whereText.Append(")");
				}

				// The same condition text and the same bound parameters are used first by this
				// SELECT and then by the DELETE below.
				command.CommandText = String.Format("SELECT {0} FROM {1} WHERE {2}", PrimaryKeyColumnNames, DbManager.Instance.FormatTableName(TableName), whereText);

				using (IDataReader reader = command.ExecuteReader())
				{
					while (reader.Read())
					{
						KeyInfoBase childKey = GetKeyFromReader(reader);
						childKeys.Add(childKey);
						}
				}

				// Children are removed before the recipient rows are deleted, using the keys
				// collected by the SELECT.
				rowsAffected = this.DeleteChildrenOf(childKeys, dbOperation);
				// Reuses the command, so the :wh parameters already bound still supply the
				// DELETE's placeholders.
				command.CommandText = String.Format("DELETE FROM {0} WHERE {1}", DbManager.Instance.FormatTableName(TableName), whereText);

				Log.DebugFormat(LogFile.LogCategory.SqlCommand, "Deleting notificationRecipients: {0}", Sage.DALRONO.RALNONO.Framework.Common.Helpers.DumpCommandAndParameters(command));
				int rowsDeleted = command.ExecuteNonQuery();

				// A changeset is captured only when rows were actually deleted and a recorder is
				// configured.
				if (rowsDeleted > 0 && DbInstances.ChangesetRecorder != null)
				{
					DbInstances.ChangesetRecorder.CaptureChangeset(command, this.TableName, dbOperation);
				}

				// The total counts both the child rows removed and the recipient rows removed.
				rowsAffected += rowsDeleted;
            }

			Log.DebugFormat(LogFile.LogCategory.System, "Deleted {0} notificationRecipients.", rowsAffected.ToString());

			return rowsAffected;
		}
 

        #region Public Methods regarding instances of this DLO
        /// <summary>
        /// Static singleton property that provides access to this object. 
        /// Because this class is merely an interface to the database, we can simply use a single instance of this object.
        /// This is not the case with DHO's, which hold/cache data and thus require a instance per object returned.
        /// </summary>
        public static NotificationRecipientDLO Instance
        {
            // Double-checked lazy creation of the shared instance; the volatile field makes the
            // unlocked check see a completed object.
            get
            {
                // Convention is to lock on a separate static field rather than the object instance.
                if (s_DLO == null)
                {
                    lock (s_syncRoot)
                    {
                        if (s_DLO == null)
                            s_DLO = new NotificationRecipientDLO();
                    }
                }
                return s_DLO;
            }
        }

	/// <summary>
	/// Adds a rule-number filter after whatever the base class appended for the filter.
	/// </summary>
	public override void AppendWhereClause( IDbCommand command, StringBuilder whereText, EntitySortOrder filter,EntityDHO dho, bool isForEnumerator, bool isMovingForward)
        {
            int preLength = whereText.Length;
            base.AppendWhereClause(command, whereText, filter, dho, isForEnumerator, isMovingForward);
            // Compares the builder length before and after the base call to see whether any
            // condition is already present, and so whether " AND " is needed.
            bool isFirst = (preLength == whereText.Length);

            NotificationRecipientFilter theFilter = filter as NotificationRecipientFilter;
            if (theFilter != null)
            {
                // A RuleRecordNumber of 0 means no rule filter, so nothing is added.
                if (theFilter.RuleRecordNumber != 0)
                {
                    if (!isFirst)
                        whereText.Append(" AND ");
                    // The number is written directly into the SQL text instead of being bound as a
                    // parameter.
                    whereText.AppendFormat(" RulesRecordNumber = {0}", theFilter.RuleRecordNumber);
                }

            }
        }
        /// <summary>
        /// Returns the number of notification recipient records for a particular user
        /// </summary>
        public int GetNotificationRuleCount(Guid userGuid)
        {
          // Counts recipient rows whose UserGuidKey equals the given user Guid.
          int returnValue = 0;

            using (DbOperationContext dbOperation = GetDbOperationContext(true))
					{
						IDbCommand command = dbOperation.CreateCommand();
						command.CommandType = CommandType.Text;
						// The column name comes from ColumnNameFromEnum, and the single "?" is
						// filled by the :Guid parameter added next.
						command.CommandText = string.Format("SELECT COUNT(*) FROM {0} WHERE " + ColumnNameFromEnum(NotificationRecipientProperty.UserGuidKey) + " = ?", TableName);
						IDbDataParameter parm = EntityDLO.AddGuidParameter(command, false, ":Guid", userGuid);

					// ExecuteScalar returns the count as an object, which is cast directly to int.
					returnValue = (int)command.ExecuteScalar();
					}
            return returnValue;
            }
            #endregion

        #region Members
        /// <summary>
        /// Single instance of this DLO object, because there's no reason to have more.
        /// </summary>
        static private volatile NotificationRecipientDLO s_DLO = null; 

        /// <summary>
        /// Used to synchronize thread access while creating DLO's or DHO's.
        /// </summary>
        private static object s_syncRoot = new object();
        #endregion
	}
}
