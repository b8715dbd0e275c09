using System;
using System.Text;
using System.Collections.Generic;
using System.Data;

using Sage.DALRONO.RALNONO.Framework;
using Sage.DALRONO.RALNONO.Framework.Common;
using Sage.DALRONO.RALNONO.Framework.DataAccess;
using Sage.DALRONO.RALNONO.Framework.DataTypes;
using Sage.Zenvato.Common;
using Sage.Zenvato.DataTypes;
using Sage.Zenvato.DataTypes.PropertyEnums;

namespace Sage.Zenvato.DataAccess
{
	/// <summary>
	/// DLO for persisting a EmployeeReview entity to storage
	/// </summary>
	public class EmployeeReviewDLO : ZenvatoDLO
	{
		#region Singleton Pattern
			/// <summary>
			/// Lock object for creating the singleton. Kept separate from the instance so that the
			/// lock exists before the instance does.
			/// </summary>
			private static object		s_syncRoot = new Object();
			/// <summary>
			/// The field is volatile so that a thread reading it outside the lock sees a fully
			/// built instance, not a partly published reference.
			/// </summary>
			private static volatile EmployeeReviewDLO s_DLO;

			/// <summary>
			/// Default constructor for the Singleton pattern.
			/// </summary>
			/// <remarks>
			/// </remarks>
			protected EmployeeReviewDLO()
			{
			}

			/// <summary>
			/// Property to access the singleton DLO object.
			/// </summary>
			/// <remarks>
			/// Once the class is instantiated it is available statically.
			/// </remarks>
			public static EmployeeReviewDLO Instance
			{
				// Double-checked locking. The first check avoids taking the lock once the instance
				// exists. The second check, inside the lock, stops two threads that both saw null
				// from each creating an instance.
				get
				{
					if (s_DLO == null)
					{
							lock (s_syncRoot)
							{
								if (s_DLO == null)
									s_DLO = new EmployeeReviewDLO();
							}
					}

					return (s_DLO);
				}
			}
		#endregion
		
		#region Initialization Code

		/// <summary>
		/// Returns the table name that this DLO resolves to.
		/// </summary>
		/// <remarks>
		/// Must be implemented by the DLO.  If not, then an empty string
		/// (or null string reference) should be returned.
		/// </remarks>
		public override string TableName
		{
			get { return("EmployeeReview"); }
		}

		/// <summary>
		/// Abstract factory method for creating default DHO instance.
		/// </summary>
		/// <returns>DHO instance that represents an empty row.</returns>
		public override EntityDHO CreateDHO()
		{
			return(new EmployeeReviewDHO());
		}
		#endregion

		/// <summary>
		/// Returns a string representing the DatabaseField (column name) for the given enumeration value;
		///		see EmployeeReviewProperty.
		/// </summary>
		/// <param name="value">value for which we determine the column name</param>
		/// <returns>column name for the given enumerated value</returns>
		public override string ColumnNameFromEnum(Enum value)
		{
			string columnName = null;
			// Maps each property to its column. Any property not listed returns null, not an
			// exception. The Guid property maps to the upper-case column "GUID".
			switch ((EmployeeReviewProperty)value)
			{
					case EmployeeReviewProperty.EmployeeGuid:
						columnName = "EmployeeGuid";
						break;
					case EmployeeReviewProperty.Guid:
						columnName = "GUID";
						break;
					case EmployeeReviewProperty.Notes:
						columnName = "Notes";
						break;
					case EmployeeReviewProperty.Rating:
						columnName = "Rating";
						break;
					case EmployeeReviewProperty.ReviewDate:
						columnName = "ReviewDate";
						break;
					case EmployeeReviewProperty.ReviewerGuid:
						columnName = "ReviewerGuid";
						break;
			}

			return(columnName);
		}

		/// <summary>
		/// Returns a string representing the DatabaseField (column name) for the given DHO property.
		/// </summary>
		/// <param name="propertyName">Name of property in DHO that we determine the column name</param>
		/// <returns>column name for the given property name</returns>
		public override string ColumnNameFromProperty(string propertyName)
		{
			string columnName = null;
			// Must stay in step with ColumnNameFromEnum. Names are matched case-sensitively, and
			// an unknown name returns null.
			switch (propertyName)
			{
					case "EmployeeGuid":
						columnName = "EmployeeGuid";
						break;
					case "Guid":
						columnName = "GUID";
						break;
					case "Notes":
						columnName = "Notes";
						break;
					case "Rating":
						columnName = "Rating";
						break;
					case "ReviewDate":
						columnName = "ReviewDate";
						break;
					case "ReviewerGuid":
						columnName = "ReviewerGuid";
						break;
			}

			return(columnName);
		}

		/// <summary>
		/// Append column = ? SQL statement for field, value pair.
		/// </summary>
		/// <param name="command">Command to append parameter to</param>
		/// <param name="parameterName">placeholder parameter name for this value</param>
		/// <param name="sortOrder">Sort order to use to locate DHO value.</param>
		/// <param name="dho">DHO to get value from.</param>
		/// <returns>Value parameter for ing into for query</returns>
		/// <exception cref="InvalidCastException">If the property is not found for the given entity.</exception>
		protected override IDbDataParameter AppendValueParameter
			(IDbCommand command, string parameterName, PropertySortOrder sortOrder, EntityDHO dho)
		{
			EmployeeReviewDHO concreteDHO = (EmployeeReviewDHO)dho;
			IDbDataParameter valueParameter = command.CreateParameter();

			// Any property outside the six handled here throws InvalidCastException. Adding a
			// column to the entity means adding a case here too.
			switch ((EmployeeReviewProperty)sortOrder.Property)
			{
			 			case EmployeeReviewProperty.EmployeeGuid:
						valueParameter.Value = concreteDHO.EmployeeGuid.ToByteArray();
						valueParameter.DbType = DbType.Binary;
						valueParameter.Size = 16;
			            break;
			 			case EmployeeReviewProperty.Guid:
						valueParameter.Value = concreteDHO.Guid.ToByteArray();
						valueParameter.DbType = DbType.Binary;
						valueParameter.Size = 16;
			            break;
			 			case EmployeeReviewProperty.Notes:
						valueParameter.Value = concreteDHO.Notes;
						valueParameter.DbType = DbType.String;
						valueParameter.Size = 1000;
			            break;
			 			case EmployeeReviewProperty.Rating:
						valueParameter.Value = concreteDHO.Rating;
						valueParameter.DbType = DbType.Int32;
			            break;
			 			case EmployeeReviewProperty.ReviewDate:
						valueParameter.Value = concreteDHO.ReviewDate;
						valueParameter.DbType = DbType.Date;
			            break;
			 			case EmployeeReviewProperty.ReviewerGuid:
						valueParameter.Value = concreteDHO.ReviewerGuid.ToByteArray();
						valueParameter.DbType = DbType.Binary;
						valueParameter.Size = 16;
			            break;
				default:
					throw new InvalidCastException("Unknown property given.");
			}

			// The name is set after the switch, so every case gets the same placeholder name the
			// caller supplied.
			valueParameter.ParameterName = parameterName;
			command.Parameters.Add(valueParameter);

			return(valueParameter);
		}

		#region Internal implementaion

        /// <summary>
        /// Returns the list of key columns from the given key, used to construct
        /// a where clause to load/delete/etc a row.
        /// </summary>
        /// <param name="key">key to map to columns.</param>
        /// <returns>List of key column names from given key.</returns>
        protected override string[] LookupKeyColumnNames(KeyInfoBase key)
        {
            string[] keyColumns = null;

            if (key is KeyInfo<Guid>)
            {
                keyColumns = new string[]{"GUID"};
            }
            else
            {
                Log.Error(LogFile.LogCategory.Verbose, "Bad key type given for EmployeeReview");
                throw (new ArgumentException("Unknown key type", "key"));
            }

            return (keyColumns);
        }


	    /// <summary>
	    /// Fills fields in the DHO passed in from the record, based on the group number and 
	    /// inital column.  This method will be used to "expose" any internal defaulting
	    /// that must be worked around because of the way we store and use data.
	    /// </summary>
	    /// <param name="groupNumber">Group number (0...number of tables).</param>
	    /// <param name="record">Record to break apart.</param>
	    /// <param name="baseDHO">DHO to fill in.</param>
	    /// <param name="currentColumn">Column number of record from which to start filling out
	    ///   record and advanced to the end by this method.</param>
	    /// <exception cref="ApplicationException">If the given group number is invalid.</exception>
	    protected override void FillDHOFromReader
			(int groupNumber, IDataRecord record, EntityDHO baseDHO, ref int currentColumn)
	    {
			// The base class reads its own columns first and advances currentColumn. This class's
			// columns then start where the base left off.
			base.FillDHOFromReader(groupNumber, record, baseDHO, ref currentColumn);

			EmployeeReviewDHO concreteDHO = (EmployeeReviewDHO)baseDHO;

			// Reads must follow the exact column order produced by SelectFieldsForGroup:
			// EmployeeGuid, GUID, Notes, Rating, ReviewDate, ReviewerGuid. Reordering either side
			// shifts every value into the wrong property.
			if (groupNumber == 0)
			{
				concreteDHO.EmployeeGuid = GetGuid(record, currentColumn++);
				concreteDHO.Guid = GetGuid(record, currentColumn++);
				concreteDHO.Notes = GetString(record, currentColumn++);
				concreteDHO.Rating = GetInt32(record, currentColumn++);
				concreteDHO.ReviewDate = GetNullableDateTime(record, currentColumn++);
				concreteDHO.ReviewerGuid = GetGuid(record, currentColumn++);
				// Marks the freshly loaded row as unchanged, so filling it does not count as an
				// edit.
				concreteDHO.IsUnchanged = true;
			}
			else
			{
				throw(new ApplicationException(string.Format("Group {0} is not supported by {1}.",
					groupNumber.ToString(), GetType().Name)));
			}
	    }

		/// <summary>
		/// Selects the fields that are queried for in the join with related tables.
		/// </summary>
		protected override string SelectFieldsForGroup(int groupNumber)
		{
			string selectStr = base.SelectFieldsForGroup(groupNumber);

			// The separator is added only when the base produced columns. With an empty base list,
			// the select starts directly with "EmployeeGuid".
			if ((selectStr != null) && (selectStr.Length != 0))
			{
				selectStr += ", ";
			}

			if (groupNumber == 0)
			{
				// This order is what FillDHOFromReader relies on when reading columns by position.
				selectStr += "\"EmployeeGuid\", \"GUID\", \"Notes\", \"Rating\", \"ReviewDate\", \"ReviewerGuid\"";
			}
			else
			{
				throw(new ApplicationException(string.Format("Group {0} is not supported by {1}.",
									groupNumber.ToString(), GetType().Name)));
			}

			return(selectStr);
		}

		/// <summary>
		/// Adds the DHO's column/value pairs into the cmd object for an INSERT statement on this table.
		/// </summary>
		/// <param name="baseDHO">DHO that has all of the data needed to insert.</param>
		/// <param name="command">IDbCommand object to append parameters to.</param>
		/// <param name="dbOperation">The database operation that the command is participating within.</param>
		/// <param name="isReusingCmd">Flag to indicate whether command object has been used before 
		/// and parameters need clearing. If true, this method does not append a parameter, 
		/// but modifies the existing one.</param>
		protected override void AddInsertCommandParametersForDHO
			(EntityDHO baseDHO, IDbCommand command, DbOperationContext dbOperation, bool isReusingCmd)
		{
			// FIRST add parent instances to update
			base.AddInsertCommandParametersForDHO(baseDHO, command, dbOperation, isReusingCmd);

			IDbDataParameter pIDbDataParameter;
			EmployeeReviewDHO concreteDHO = (EmployeeReviewDHO)baseDHO;
				// Placeholders are positional "?" markers. The order of these calls must match the
				// column order of the INSERT statement built from this table's columns. The base
				// parameters come first, so this table's values follow them.
				pIDbDataParameter = AddGuidParameter(command, isReusingCmd, ":GUID", (concreteDHO.Guid));
				pIDbDataParameter = AddGuidParameter(command, isReusingCmd, ":EmployeeGuid", (concreteDHO.EmployeeGuid));
				pIDbDataParameter = AddParameter(command, isReusingCmd, ":ReviewDate",DbType.Date, concreteDHO.ReviewDate);
				pIDbDataParameter = AddParameter(command, isReusingCmd, ":Rating",DbType.Int32, concreteDHO.Rating);
				pIDbDataParameter = AddGuidParameter(command, isReusingCmd, ":ReviewerGuid", (concreteDHO.ReviewerGuid));
				pIDbDataParameter = AddParameter(command, isReusingCmd, ":Notes",DbType.String, concreteDHO.Notes);
		}

		/// <summary>
		/// Adds the DHO's "new" column/value pairs into the cmd object for a group's UPDATE statement on this table.
		/// </summary>
		/// <param name="groupNumber">Group number of columns to add.</param>
		/// <param name="baseDHO">DHO that has all of the data needed to insert.</param>
		/// <param name="command">IDbCommand object to append parameters to.</param>
		/// <param name="dbOperation">The database operation that the command is participating within.</param>
		/// <param name="isReusingCmd">Flag to indicate whether command object has been used before 
		/// and parameters need clearing. If true, this method does not append a parameter, 
		/// but modifies the existing one.</param>
		protected override void AddUpdateCommandParametersForDHO
			(int groupNumber, EntityDHO baseDHO, IDbCommand command, DbOperationContext dbOperation, bool isReusingCmd)
		{
			// FIRST add parent instances to update
			base.AddUpdateCommandParametersForDHO(groupNumber, baseDHO, command, dbOperation, isReusingCmd);

			IDbDataParameter pIDbDataParameter;
			EmployeeReviewDHO concreteDHO = (EmployeeReviewDHO)baseDHO;

			// Only group 0 exists. Parameter order GUID, EmployeeGuid, ReviewDate, Rating,
			// ReviewerGuid, Notes must match the SET list in GetUpdateColumnsForGroup one for one.
			if (groupNumber == 0)
			{
				pIDbDataParameter = AddGuidParameter(command, isReusingCmd, ":GUID", (concreteDHO.Guid));
				pIDbDataParameter = AddGuidParameter(command, isReusingCmd, ":EmployeeGuid", (concreteDHO.EmployeeGuid));
				pIDbDataParameter = AddParameter(command, isReusingCmd, ":ReviewDate",DbType.Date, concreteDHO.ReviewDate);
				pIDbDataParameter = AddParameter(command, isReusingCmd, ":Rating",DbType.Int32, concreteDHO.Rating);
				pIDbDataParameter = AddGuidParameter(command, isReusingCmd, ":ReviewerGuid", (concreteDHO.ReviewerGuid));
				pIDbDataParameter = AddParameter(command, isReusingCmd, ":Notes",DbType.String, concreteDHO.Notes);
			}
			else
			{
				throw(new ApplicationException(
						string.Format("Group {0} is not supported by {1}.", groupNumber.ToString(), GetType().Name)));
			}
		}

		/// <summary>
		/// Adds the DHO's "where" column/value pairs into the cmd object for a group's UPDATE statement on this table.
		/// </summary>
		/// <param name="groupNumber">Group number of columns to add.</param>
		/// <param name="baseDHO">DHO that has all of the data needed to insert.</param>
		/// <param name="command">IDbCommand object to append parameters to.</param>
		/// <param name="dbOperation">The database operation that the command is participating within.</param>
		/// <param name="isReusingCmd">Flag to indicate whether command object has been used before 
		/// and parameters need clearing. If true, this method does not append a parameter, 
		/// but modifies the existing one.</param>
		protected override void AddUpdateWhereParametersForDHO
			(int groupNumber, EntityDHO baseDHO, IDbCommand command, DbOperationContext dbOperation, bool isReusingCmd)
		{
			// The WHERE parameter is added after the base's parameters. Since GetWhereClause puts
			// the base clause first, the positional markers line up.
			base.AddUpdateWhereParametersForDHO(groupNumber, baseDHO, command, dbOperation, isReusingCmd);

			EmployeeReviewDHO concreteDHO = (EmployeeReviewDHO)baseDHO;

			IDbDataParameter pIDbDataParameter;
				// Uses the DHO's current Guid as the row key, so an update that changes GUID would
				// find no row, because the old key is not kept here.
				pIDbDataParameter = AddGuidParameter(command, isReusingCmd, ":WhGUID", (concreteDHO.Guid));
		}

		/// <summary>
		/// Returns the update columns for this table/DLO in the form of a string
		/// ready for SQL template usage.
		/// </summary>
		/// <returns>String of columns to update.</returns>
		protected override string GetUpdateColumnsForGroup(int groupNumber)
		{
			string updateColumns = base.GetUpdateColumnsForGroup(groupNumber);

			if ((updateColumns != null) && (updateColumns.Length != 0))
			{
				updateColumns += ", ";
			}

			if (groupNumber == 0)
			{
				// Six "?" markers, in the same order as the parameters added in
				// AddUpdateCommandParametersForDHO.
				updateColumns += "\"GUID\" = ?, \"EmployeeGuid\" = ?, \"ReviewDate\" = ?, \"Rating\" = ?, \"ReviewerGuid\" = ?, \"Notes\" = ?";
			}
			else
			{
				throw(new ApplicationException(
						string.Format("Group {0} is not supported by {1}.", groupNumber.ToString(), GetType().Name)));
			}

			return(updateColumns);
		}

		/// <summary>
		/// Prepend generated where clause with and of this table's where clause (to disambiguate it).
		/// </summary>
		/// <returns>String where clause to append sql after 'WHERE' keyword.</returns>
		protected override string GetWhereClause()
		{
			string whereClause = base.GetWhereClause();

			// The base clause is wrapped in parentheses so any OR inside it cannot bind across the
			// AND. For example, a base "a OR b" becomes "(a OR b) AND (\"GUID\" = ?)".
			string pkWhere = "\"GUID\" = ?";
			if ((whereClause == null) || (whereClause.Length == 0))
			{
				whereClause = pkWhere;
			}
			else
			{
				whereClause = string.Format("({0}) AND ({1})", whereClause, pkWhere);
			}

			return(whereClause);
		}
		#endregion

		#region Resolving relationships

		/// <summary>
		/// Resolves the relationship between this "subclass" DHO and its parent(s).
		/// </summary>
		/// <param name="parent">Parent instance with which to resolve relationships with.</param>
		/// <param name="child">Child instance of this type to resolve relationships on.
		/// (ie one of its parents is "parent").</param>
		public override void ResolveParentRelationships(EntityDHO parent, EntityDHO child)
		{
			EmployeeReviewDHO target = (EmployeeReviewDHO) child;

			// Only an Employee parent is resolved here, by copying its Guid into EmployeeGuid.
			// Other parent types go to the base.
			if (parent is EmployeeDHO)
			{
				EmployeeDHO parentDHO = parent as EmployeeDHO;
				target.EmployeeGuid = parentDHO.Guid;
				return;
			}
			base.ResolveParentRelationships(parent, child);
		}

		#endregion

		#region Dependent Object Management

		/// <summary>
		/// Deletes all EmployeeReviewDHO instances as specificed by the given parent keys.
		/// </summary>
		/// <param name="parentDLOType">Type of parent dlo (type of dlo associated with given parent keys).</param>
		/// <param name="parentKeys">List of keys to parents to delete centers by.</param>
		/// <param name="dbOperation">The database operation that the command should participate within.</param>
		/// <returns>Number of instances deleted.</returns>
		public override int DeleteForParents
			(System.Type parentDLOType, List<KeyInfoBase> parentKeys, DbOperationContext dbOperation)
		{
			int numUpdated = 0;

			// An empty key list returns 0 without building SQL, which also avoids an empty WHERE
			// clause. Unknown parent types throw rather than silently deleting nothing.
			if (parentKeys.Count > 0)
			{
				if ((parentDLOType == (typeof(EmployeeDLO))) ||
					(parentDLOType.IsSubclassOf(typeof(EmployeeDLO))))
				{
					numUpdated = DeleteForEmployeeParents(parentKeys, dbOperation);
				}
				else
				{
					throw(new InvalidOperationException("Trying to delete employeeReviews for unknown parent type."));
				}
			}

			return (numUpdated);
		}

		/// <summary>
		/// Deletes all EmployeeReviewDHO instances as specificed by their EmployeeDHO parent keys.
		/// </summary>
		/// <param name="parentKeys">List of keys to parents to delete centers by.</param>
		/// <param name="dbOperation">The database operation that the command should participate within.</param>
		/// <returns>Number of instances deleted.</returns>
		protected int DeleteForEmployeeParents(List<KeyInfoBase> parentKeys, DbOperationContext dbOperation)
		{
			Log.Debug(LogFile.LogCategory.Verbose, "Deleting employeeReviews for Employee parents");
			List<KeyInfoBase> childKeys = new List<KeyInfoBase>();
			int numDeleted = 0;

			using (IDbCommand command = dbOperation.CreateCommand())
			{
				command.CommandType = CommandType.Text;
				StringBuilder whereClause = new StringBuilder();

				// Builds one OR term per key with parameters :wh0, :wh1 and so on, added in the
				// same order as the markers. For example, three keys give " EmployeeGuid=? OR (
				// EmployeeGuid=?) OR ( EmployeeGuid=?)". Every key must be a KeyInfo<Guid>,
				// otherwise the cast throws.
				for (int count = 0; count < parentKeys.Count; count ++)
				{
					KeyInfo<Guid> key = (KeyInfo<Guid>)parentKeys[count];
					if (count != 0)
					{
						whereClause.Append(" OR (");
					}
					string paramName = string.Format(":wh{0}", count.ToString());
					whereClause.AppendFormat(" {0}=?", DbManager.Instance.FormatIdentifier("EmployeeGuid"));
					AddGuidParameter(command, false, paramName, key.Key);

					if (count != 0)
					{
						whereClause.Append(")");
					}
				}

				// first find child keys to delete (only worry about primary key right now)
				command.CommandText = string.Format("SELECT {0} FROM {1} WHERE {2}",
						PrimaryKeyColumnNames, DbManager.Instance.FormatTableName(TableName),
						whereClause);
				// The SELECT and the DELETE below reuse the same command, WHERE text and
				// parameters. The parameters stay valid because only CommandText changes.
				using (IDataReader reader = command.ExecuteReader())
				{
					while (reader.Read())
					{
						KeyInfoBase childKey = this.GetKeyFromReader(reader);
						childKeys.Add(childKey);
					}
				}
				// Dependents of each review are removed before the reviews themselves, so no child
				// rows are left pointing at deleted reviews. The count returned includes these
				// child rows.
				numDeleted = DeleteChildrenOf(childKeys, dbOperation);

				// now do the delete
				command.CommandText = string.Format("DELETE FROM {0} WHERE {1}",
						DbManager.Instance.FormatTableName(TableName), whereClause);

				Log.DebugFormat(LogFile.LogCategory.Debug, "Deleting employeeReviews: {0}", 
					Helpers.DumpCommandAndParameters(command));

				int numDeletedFromEmployeeReviews = command.ExecuteNonQuery();
				// A changeset is captured once per statement, and only when rows were actually
				// removed and a recorder is configured.
				if (numDeletedFromEmployeeReviews>0 && DbInstances.ChangesetRecorder!=null)
				{
					// Only capture one change for each SQL statement executed.  It is not certain
					// that an exception will be thrown immediately upon execution of a DbCommand.
					// Therefore capturing the changeset for each operation requires extra database
					// roundtrips which is undesirable, especially for multi-row deletes. 
					DbInstances.ChangesetRecorder.CaptureChangeset(command, TableName, dbOperation);
				}
				numDeleted+=numDeletedFromEmployeeReviews;
			}
			Log.DebugFormat(LogFile.LogCategory.Verbose, "Deleted {0} employeeReviews.", numDeleted.ToString());

			return (numDeleted);
		}
		#endregion

		#region Non-owned association management

		/// <summary>
		/// Clears all non-owned association references from the given keys of parents.
		/// </summary>
		/// <param name="parentDLOType">Type of parent dlo (type of dlo associated with given parent keys).</param>
		/// <param name="parentKeys">Keys of parents to clear non-owned references to.</param>
		/// <param name="dbOperation">The database operation that the command should participate within.</param>
		/// <returns>Number of instances udpated.</returns>
		public override int ClearAssociationsForParents
			(System.Type parentDLOType, List<KeyInfoBase> parentKeys, DbOperationContext dbOperation)
		{
			int numUpdated = 0;

			// An empty key list or a non-Employee parent type leaves rows untouched and returns 0.
			if (parentKeys.Count > 0)
			{
				if ((parentDLOType == (typeof(EmployeeDLO))) ||
					(parentDLOType.IsSubclassOf(typeof(EmployeeDLO))))
				{
					numUpdated = ClearAssociationsForEmployee_m_employeeReviewer_Parents(parentKeys, dbOperation);
				}
			}

			return(numUpdated);
		}

		/// <summary>
		/// Clears all non-owned association references of reviewer references from the given keys of parents.
		/// </summary>
		/// <param name="parentKeys">Keys of parents to clear non-owned references to.</param>
		/// <param name="dbOperation">The database operation that the command should participate within.</param>
		/// <returns>Number of instances udpated.</returns>
		protected int ClearAssociationsForEmployee_m_employeeReviewer_Parents(List<KeyInfoBase> parentKeys, DbOperationContext dbOperation)
		{
			Log.Debug(LogFile.LogCategory.Verbose, "Clearing employeeReviews's non-owned associations for Employee parents");
			List<KeyInfoBase> childKeys = new List<KeyInfoBase>();
			int numUpdated = 0;

			using (IDbCommand command = dbOperation.CreateCommand())
			{
				command.CommandType = CommandType.Text;
				StringBuilder setClause = new StringBuilder();

				// Set the value
				string paramName = ":set";
				setClause.AppendFormat(" {0}=?", DbManager.Instance.FormatIdentifier("ReviewerGuid"));
				// The SET parameter must be added before the WHERE parameters, because its marker
				// comes first in "UPDATE ... SET ... WHERE ...". The cleared value is whatever
				// GetNullValueForDbField gives for a Guid.
				AddGuidParameter(command, false, paramName, EntityDLO.GetNullValueForDbField("Guid", false));

				StringBuilder whereClause = new StringBuilder();

				for (int count = 0; count < parentKeys.Count; count ++)
				{
					KeyInfo<Guid> key = (KeyInfo<Guid>)parentKeys[count];
					if (count != 0)
					{
						whereClause.Append(" OR (");
					}
					paramName = string.Format(":wh{0}", count.ToString());
					// Matches on ReviewerGuid, so reviews whose reviewer is among the removed
					// employees lose that link. The reviews themselves remain.
					whereClause.AppendFormat(" {0}=?", DbManager.Instance.FormatIdentifier("ReviewerGuid"));
					AddGuidParameter(command, false, paramName, key.Key);

					if (count != 0)
					{
						whereClause.Append(")");
					}
				}


				// Do the SQL Update command
				command.CommandText = string.Format("UPDATE {0} SET {1} WHERE {2}",
						DbManager.Instance.FormatTableName(TableName), setClause, whereClause);

				Log.DebugFormat(LogFile.LogCategory.Debug, "Clearing FK's for employeeReviews: {0}", 
					Helpers.DumpCommandAndParameters(command));

				numUpdated += command.ExecuteNonQuery();

			}
			Log.DebugFormat(LogFile.LogCategory.Verbose, "Cleared {0} employeeReviews's foreign keys.", numUpdated.ToString());

			return (numUpdated);
		}
		#endregion
	}
}
