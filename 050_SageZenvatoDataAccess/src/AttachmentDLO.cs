/*
 * Maps attachment records to and from the Attachment table through one shared instance obtained
 * from Instance. The select column list and FillDHOFromReader handle the same six columns in the
 * same order. Because the SQL uses positional ? placeholders, the update SET list must match the
 * update parameters, and the WHERE clause must match the WHERE parameters, position for position.
 * Writes carry the LastUpdateCounter revision, so an update matches only a row whose counter is
 * unchanged, and the stored counter goes up by one. Deleting by parent bundle first passes the
 * matching keys to DeleteChildrenOf, then deletes the attachment rows.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Data;
using System.Data.Common;

using Sage.DALRONO.RALNONO.Framework.Common;
using Sage.DALRONO.RALNONO.Framework.DataAccess;
using Sage.DALRONO.RALNONO.Framework.DataTypes;
using PropertyEnums = Sage.Zenvato.DataTypes.PropertyEnums;
using Sage.Zenvato.Common;
using Sage.Zenvato.Common.Filter;

namespace Sage.Zenvato.DataAccess
{
	public class AttachmentDLO : ZenvatoDLO
	{
		/// <summary>
		/// Volatile, so a thread that sees a non-null reference in the unlocked check also sees the
		/// fully built instance.
		/// </summary>
		private static volatile AttachmentDLO s_DLO = null;
	
		/// <summary>
		/// Lock object used only while the shared instance is created.
		/// </summary>
		private static object s_syncRoot = new Object();
		
		/// <summary>
		/// Appends one ORDER BY term per sort order, separated by commas, or the default columns
		/// when there is no sort order. When reading backward (isMovingForward false), each
		/// direction is reversed, so Ascending produces descending SQL. When moving forward,
		/// Descending produces descending SQL and every other direction gives ascending.
		/// </summary>
		public override void AppendOrderByClause(IDbCommand command, StringBuilder orderByText, EntitySortOrder filter, EntityDHO dho, bool isForEnumerator, bool isMovingForward)
		{
			if (filter == null || !filter.HasSortOrder)
			{
				if (DefaultOrderByColumns != null)
				{
					orderByText.AppendFormat(" {0}", DefaultOrderByColumns);
				}
				// With no sort order nothing more is appended, and nothing at all if
				// DefaultOrderByColumns is null.
				return;
			}

			bool isFirstSortOrder = true;
			foreach (PropertySortOrder sortOrder in filter.SortOrders)
			{
				if (isFirstSortOrder)
				{
					isFirstSortOrder = false;
				}
				else
				{
					orderByText.Append(", ");
				}
				string columnName = this.ColumnNameFromEnum(sortOrder.Property);
				// The ascending and descending keywords come from the shared SQL string resources
				// rather than from literals.
				string sortAscStr = EntityDLO.SqlStringManager.GetString("AscendingSort");
				if (dho == null)
				{
					if ((isMovingForward && sortOrder.Direction == PropertySortDirection.Descending) ||
						(!isMovingForward && sortOrder.Direction == PropertySortDirection.Ascending))
					{
						sortAscStr = EntityDLO.SqlStringManager.GetString("DescendingSort");			
					}
				}
				else
				{
					if ((isMovingForward && sortOrder.Direction == PropertySortDirection.Descending) ||
						(!isMovingForward && sortOrder.Direction == PropertySortDirection.Ascending))
					{
						sortAscStr = EntityDLO.SqlStringManager.GetString("DescendingSort");	
					}
				}
		
				// A property with no mapped column adds no column term.
				if (columnName != null)
				{
					PropertyEnums.AttachmentProperty property = (PropertyEnums.AttachmentProperty)sortOrder.Property;
					AttachmentFilter attachmentFilter = filter as AttachmentFilter;
					// File names use the case-insensitive format only when the filter is an
					// AttachmentFilter whose IsFileNameSortCaseSensitive is false; a filter of any
					// other type uses the plain format.
					if (property == PropertyEnums.AttachmentProperty.FileName && attachmentFilter != null && !attachmentFilter.IsFileNameSortCaseSensitive)
					{
						orderByText.AppendFormat(ResourceManager.Instance.GetString("SqlCaseInsensitiveOrderByFormatString"), DbManager.Instance.FormatIdentifier(columnName), sortAscStr);
					}
					else
					{
						orderByText.AppendFormat(" {0} {1}", DbManager.Instance.FormatIdentifier(columnName), sortAscStr);
					}
				}
	
			}
		}

		
		/// <summary>
		/// Protected, so instances come only from Instance.
		/// </summary>
		protected AttachmentDLO() : base() {}
	
		public override string TableName
		{
			get { return  @"Attachment"; }
		}
	
		/// <summary>
		/// The revision is kept in LastUpdateCounter, which the insert, update and WHERE parameters
		/// below keep in step.
		/// </summary>
		public override string RevisionColumnNames
		{
			get { return @"LastUpdateCounter"; }
		}
	
		public override Sage.DALRONO.RALNONO.Framework.DataAccess.EntityDHO CreateDHO()
		{
			return new AttachmentDHO();
		}
	
		/// <summary>
		/// Translates a property enum value to its column; Size maps to OriginalSize, and any
		/// unlisted value gives null.
		/// </summary>
		public override string ColumnNameFromEnum(Enum value)
		{
			string columnName = null;
	
			switch((PropertyEnums.AttachmentProperty)value)
			{
				case PropertyEnums.AttachmentProperty.Guid:
					columnName = "Guid";
					break;
				case PropertyEnums.AttachmentProperty.BundleGuid:
					columnName = "BundleGuid";
					break;
				case PropertyEnums.AttachmentProperty.FileName:
					columnName = "FileName";
					break;
				case PropertyEnums.AttachmentProperty.Size:
					columnName = "OriginalSize";
					break;
				case PropertyEnums.AttachmentProperty.LastModified:
					columnName = "LastModified";
					break;
				case PropertyEnums.AttachmentProperty.LastUpdateCounter:
					columnName = "LastUpdateCounter";
					break;
			}
			return columnName;
		}
	
		/// <summary>
		/// The same mapping keyed by property name: here the name is OriginalSize, and Revision
		/// maps to LastUpdateCounter. Unknown names give null.
		/// </summary>
		public override string ColumnNameFromProperty(string propertyName)
		{
			string columnName = null;
	
			switch (propertyName)
			{
				case "Guid":
					columnName = "Guid";
					break;
				case "BundleGuid":
					columnName = "BundleGuid";
					break;
				case "FileName":
					columnName = "FileName";
					break;
				case "OriginalSize":
					columnName = "OriginalSize";
					break;
				case "LastModified":
					columnName = "LastModified";
					break;
				case "Revision":
					columnName = "LastUpdateCounter";
					break;
			}
			return columnName;
		}
		/// <summary>
		/// Builds a typed parameter holding the given record's value for the sort property and adds
		/// it to the command under parameterName. Guids are sent as binary, file names as strings
		/// of up to 255, and any unlisted property throws.
		/// </summary>
		protected override IDbDataParameter AppendValueParameter(IDbCommand command, string parameterName, PropertySortOrder sortOrder, EntityDHO dho)
		{
			AttachmentDHO typedDHO = dho as AttachmentDHO;
			IDbDataParameter parameter = command.CreateParameter();
	
			switch ((PropertyEnums.AttachmentProperty)sortOrder.Property)
			{
				case PropertyEnums.AttachmentProperty.Guid:
					// Guid.ToByteArray always yields 16 bytes, matching the declared size.
					parameter.Value = typedDHO.Guid.ToByteArray();
					parameter.DbType = DbType.Binary;
					parameter.Size = 16;
					break;
	
				case PropertyEnums.AttachmentProperty.BundleGuid:
					parameter.Value = typedDHO.BundleGuid.ToByteArray();
					parameter.DbType = DbType.Binary;
					parameter.Size = 16;
					break;
	
				case PropertyEnums.AttachmentProperty.FileName:
					parameter.Value = typedDHO.FileName;
					parameter.DbType = DbType.String;
					parameter.Size = 255;
					break;
	
				case PropertyEnums.AttachmentProperty.Size:
					parameter.Value = typedDHO.OriginalSize;
					parameter.DbType = DbType.UInt32;
					break;
	
				case PropertyEnums.AttachmentProperty.LastModified:
					parameter.Value = typedDHO.LastModified;
					parameter.DbType = DbType.DateTime;
					break;
	
				case PropertyEnums.AttachmentProperty.LastUpdateCounter:
					parameter.Value = typedDHO.Revision;
					parameter.DbType = DbType.UInt32;
					break;
	
				default:
					throw new InvalidCastException("Unknown property given.");
			}
			parameter.ParameterName = parameterName;
			command.Parameters.Add(parameter);
			return parameter;
		}
		/// <summary>
		/// Only a KeyInfo&lt;Guid&gt; key is accepted, and it maps to the single Guid column; any
		/// other key type is logged and rejected.
		/// </summary>
		protected override string[] LookupKeyColumnNames(KeyInfoBase key)
		{
			string[] columnNames = null;
	
			if (key is KeyInfo<Guid>)
			{
				columnNames = new string[] {"Guid"};
			}
			else
			{
				Log.Error(LogFile.LogCategory.DataAccess, "Bad key type given for Attachment");
				throw new ArgumentException("Unknown key type", "key");
			}
			return columnNames;
		}
		
		/// <summary>
		/// Reads the group 0 columns starting where the base left currentColumn and advances it
		/// once per column, in the order of SelectFieldsForGroup; reordering either side shifts
		/// every value. Any other group throws.
		/// </summary>
		protected override void FillDHOFromReader(int groupNumber, IDataRecord record, EntityDHO baseDHO, ref int currentColumn)
		{
			base.FillDHOFromReader(groupNumber, record, baseDHO, ref currentColumn);
			AttachmentDHO dho = baseDHO as AttachmentDHO;
	
			if (groupNumber == 0)
			{
	
				dho.Guid = GetGuid(record, currentColumn++);
				dho.BundleGuid = GetGuid(record, currentColumn++);
				dho.FileName = GetString(record, currentColumn++);
				dho.OriginalSize = GetUInt32(record, currentColumn++);
				dho.LastModified = GetDateTime(record, currentColumn++);
				dho.MyRevision.RevisionNumber = GetUInt32(record, currentColumn++);
				dho.IsUnchanged = true;
			}
			else
			{
				throw new ApplicationException(string.Format("Group {0} is not supported by {1}.", groupNumber.ToString(), this.GetType().Name));
			}
		}
	
	
		/// <summary>
		/// Appends this class's columns after any columns the base returns, adding a comma only
		/// when the base list is non-empty.
		/// </summary>
		protected override string SelectFieldsForGroup(int groupNumber)
		{
			string result = base.SelectFieldsForGroup(groupNumber);
	
			if (result != null && result.Length > 0)
			{
				result += ", ";
			}
	
			if (groupNumber == 0)
			{
	
				// This is the order in which FillDHOFromReader reads the columns.
				result += "\"Guid\", \"BundleGuid\", \"FileName\", \"OriginalSize\", \"LastModified\", \"LastUpdateCounter\"";
	
			}
			else
			{
				throw new ApplicationException(string.Format("Group {0} is not supported by {1}.", groupNumber.ToString(), this.GetType().Name));
			}
	
			return result;
		}
	
		
		/// <summary>
		/// Adds the insert parameters after the base ones, in column order.
		/// </summary>
		protected override void AddInsertCommandParametersForDHO(EntityDHO baseDHO, IDbCommand command, DbOperationContext dbOperation, bool isReusingCmd)
		{
			base.AddInsertCommandParametersForDHO(baseDHO, command, dbOperation, isReusingCmd);
			IDbDataParameter parameter;
			AttachmentDHO dho = baseDHO as AttachmentDHO;
	
			parameter = AddGuidParameter(command, isReusingCmd, ":Guid", dho.Guid);
			parameter = AddGuidParameter(command, isReusingCmd, ":BundleGuid", dho.BundleGuid);
			parameter = AddParameter(command, isReusingCmd, ":FileName", DbType.String, dho.FileName);
			parameter = AddParameter(command, isReusingCmd, ":OriginalSize", DbType.UInt32, dho.OriginalSize);
			parameter = AddParameter(command, isReusingCmd, ":LastModified", DbType.DateTime, dho.LastModified);
			// A new row stores the in-memory revision plus one; for example, revision 0 writes a
			// counter of 1.
			parameter = AddParameter(command, isReusingCmd, ":LastUpdateCounter", DbType.UInt32, dho.MyRevision.RevisionNumber + 1);
		}
	
		/// <summary>
		/// Supplies values for the six ? placeholders of GetUpdateColumnsForGroup, in the same
		/// order; any other group throws.
		/// </summary>
		protected override void AddUpdateCommandParametersForDHO(int groupNumber, EntityDHO baseDHO, IDbCommand command, DbOperationContext dbOperation, bool isReusingCmd)
		{
			base.AddUpdateCommandParametersForDHO(groupNumber, baseDHO, command, dbOperation, isReusingCmd);
			IDbDataParameter parameter;
			AttachmentDHO dho = baseDHO as AttachmentDHO;
	
			if (groupNumber == 0)
			{
				parameter = AddGuidParameter(command, isReusingCmd, ":Guid", dho.Guid);
				parameter = AddGuidParameter(command, isReusingCmd, ":BundleGuid", dho.BundleGuid);
				parameter = AddParameter(command, isReusingCmd, ":FileName", DbType.String, dho.FileName);
				parameter = AddParameter(command, isReusingCmd, ":OriginalSize", DbType.UInt32, dho.OriginalSize);
				parameter = AddParameter(command, isReusingCmd, ":LastModified", DbType.DateTime, dho.LastModified);
				// The current revision is passed, and the SET clause adds one in SQL, so revision
				// 4 stores 5.
				parameter = AddParameter(command, isReusingCmd, ":LastUpdateCounter", DbType.UInt32, dho.MyRevision.RevisionNumber);
			}
			else
			{
				throw new ApplicationException(string.Format("Group {0} is not supported by {1}.", groupNumber.ToString(), this.GetType().Name));
			}
		}
	
		/// <summary>
		/// Supplies the Guid and the revision for the two ? placeholders of GetWhereClause, after
		/// any base parameters.
		/// </summary>
		protected override void AddUpdateWhereParametersForDHO(int groupNumber, EntityDHO baseDHO, IDbCommand command, DbOperationContext dbOperation, bool isReusingCmd)
		{
			base.AddUpdateWhereParametersForDHO(groupNumber, baseDHO, command, dbOperation, isReusingCmd);
			IDbDataParameter parameter;
			AttachmentDHO dho = baseDHO as AttachmentDHO;
			parameter = AddGuidParameter(command, isReusingCmd, ":WhGuid", dho.Guid);
			UInt32 rev = dho.MyRevision.RevisionNumber;
			// For group 0 the WHERE revision equals the in-memory one, so the update matches only
			// a row still at the revision that was read; a positive group would look for the next
			// revision.
			if (0 < groupNumber)
			{
				rev++;
			}
			AddParameter(command, isReusingCmd, ":WhLastUpdateCounter", System.Data.DbType.UInt32, rev);
		}	

		
		/// <summary>
		/// Joins to the base list with the same base-then-comma rule as SelectFieldsForGroup.
		/// </summary>
		protected override string GetUpdateColumnsForGroup(int groupNumber)
		{
			string result = base.GetUpdateColumnsForGroup(groupNumber);
	
			if (result != null && result.Length > 0)
			{
				result += ", ";
			}
	
			if (groupNumber == 0)
			{
	
				// The last placeholder takes the current revision, and the database adds one.
				result += "\"Guid\" = ?, \"BundleGuid\" = ?, \"FileName\" = ?, \"OriginalSize\" = ?, \"LastModified\" = ?, \"LastUpdateCounter\" = ?+1";
	
			}
			else
			{
				throw new ApplicationException(string.Format("Group {0} is not supported by {1}.", groupNumber.ToString(), this.GetType().Name));
			}
	
			return result;
		}
		/// <summary>
		/// Adds the Guid and revision match to the base condition. A non-empty base condition is
		/// wrapped as (base) AND (this match); with no base condition, the match is used alone.
		/// </summary>
		protected override string GetWhereClause()
		{
			string whereClause = base.GetWhereClause();
			string addlWhere = "\"Guid\" = ? AND \"LastUpdateCounter\" = ?";
	
			if (whereClause == null || whereClause.Length == 0)
			{
				whereClause = addlWhere;
			}
			else
			{
				whereClause = string.Format("({0}) AND ({1})", whereClause, addlWhere);
			}
			return whereClause;
		} // end GetWhereClause
	
		
		/// <summary>
		/// When the parent is a bundle, the child's BundleGuid is set from the parent's Guid; any
		/// other parent is passed to the base.
		/// </summary>
		public override void ResolveParentRelationships(EntityDHO parent, EntityDHO child)
		{
			AttachmentDHO dho = child as AttachmentDHO;
	
			if (parent is AttachmentBundleDHO)
			{
				AttachmentBundleDHO parentDHO = parent as AttachmentBundleDHO;
				dho.BundleGuid = parentDHO.Guid;
			}
			else
			{
				base.ResolveParentRelationships(parent, child);
			}
		}
	
		/// <summary>
		/// Deletes the attachments under the given parent keys and returns how many were deleted.
		/// An empty key list deletes nothing and returns 0; any parent type other than
		/// AttachmentBundleDLO or a subclass of it throws.
		/// </summary>
		public override int DeleteForParents(Type parentDLOType, List<KeyInfoBase> parentKeys, DbOperationContext dbOperation)
		{
			int deletedRecords = 0;
			if (parentKeys.Count > 0)
			{
				if (parentDLOType == typeof(AttachmentBundleDLO) || parentDLOType.IsSubclassOf(typeof(AttachmentBundleDLO)))
				{
					deletedRecords = DeleteForAttachmentBundleParents(parentKeys, dbOperation);
				}
				else
				{
					throw new InvalidOperationException("Trying to delete attachments for unknown parent type.");
				}
			}
			return deletedRecords;
		}
	
		/// <summary>
		/// Selects the primary keys of every attachment whose BundleGuid matches any parent key and
		/// passes them to DeleteChildrenOf. It then deletes those attachments with the same
		/// condition and parameters and returns both counts added together.
		/// </summary>
		protected int DeleteForAttachmentBundleParents(List<KeyInfoBase> parentKeys, DbOperationContext dbOperation)
		{
			Log.Debug(LogFile.LogCategory.DataAccess, "Deleting attachments for AttachmentBundle parents");
			
			List<KeyInfoBase> dhoKeys = new List<KeyInfoBase>();
			int totalRecordsDeleted = 0;
	
			using (IDbCommand command = dbOperation.CreateCommand())
			{
				command.CommandType = CommandType.Text;
				StringBuilder whereBuilder = new StringBuilder();
				for (int i = 0; i < parentKeys.Count; ++i)
				{
					KeyInfo<Guid> key = parentKeys[i] as KeyInfo<Guid>;
					// With three keys, the condition reads " BundleGuid=? OR ( BundleGuid=?) OR (
					// BundleGuid=?)", with the identifier as formatted by FormatIdentifier. It
					// gets one Guid parameter per key, named :wh0, :wh1 and :wh2.
					if (i != 0)
					{
						whereBuilder.Append(" OR (");
					}
	
					string paramName = string.Format(":wh{0}", i.ToString());
					whereBuilder.AppendFormat(" {0}=?", DbManager.Instance.FormatIdentifier("BundleGuid"));
					AddGuidParameter(command, false, paramName, key.Key);
					
					if (i != 0)
					{
						whereBuilder.Append(")");
					}
				}
	
				command.CommandText = string.Format("SELECT {0} FROM {1} WHERE {2}",
					PrimaryKeyColumnNames,
					DbManager.Instance.FormatTableName(TableName),
					whereBuilder);
	
				using (IDataReader reader = command.ExecuteReader())
				{
					while (reader.Read())
					{
						KeyInfoBase key = GetKeyFromReader(reader);
	
						dhoKeys.Add(key);
					}
				}
	
				// Child records are removed before their attachments, using the keys collected
				// above.
				totalRecordsDeleted += DeleteChildrenOf(dhoKeys, dbOperation);
				
				// The command is reused, so the parameters added for the SELECT also serve the
				// DELETE.
				command.CommandText = string.Format("DELETE FROM {0} WHERE {1}", DbManager.Instance.FormatTableName(TableName), whereBuilder);
	
				Log.DebugFormat(LogFile.LogCategory.General, "Deleting attachments: {0}",
					Sage.DALRONO.RALNONO.Framework.Common.Helpers.DumpCommandAndParameters(command));
				
	
				int deletedRecords = command.ExecuteNonQuery();
	            // A changeset is recorded only when rows were deleted and a recorder is set.
	            if (deletedRecords > 0 && DbInstances.ChangesetRecorder != null)
	            {
	                DbInstances.ChangesetRecorder.CaptureChangeset(command, TableName, dbOperation);
	            }
	
				totalRecordsDeleted += deletedRecords;
			}
			Log.DebugFormat(LogFile.LogCategory.DataAccess, "Deleted {0} attachments.", totalRecordsDeleted.ToString());
			return totalRecordsDeleted;
		} // DeleteForAttachmentBundleParents()

		/// <summary>
		/// Double-checked locking: the outer check skips the lock once the instance exists, and the
		/// inner check stops a thread that waited on the lock from building a second instance.
		/// </summary>
		public static AttachmentDLO Instance
		{
			get
			{
				if (s_DLO == null)
				{
					lock (s_syncRoot)
					{
						if (s_DLO == null)
						{
							s_DLO = new AttachmentDLO();
						}
					}
				}
				return s_DLO;
			}
		}
	
	} // class AttachmentDLO
	
} // namespace Sage.Zenvato.DataAccess
