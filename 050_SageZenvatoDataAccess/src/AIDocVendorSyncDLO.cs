/*
 * Maps rows of the AIDocVendorSync table to AIDocVendorSyncDHO objects and back, through one
 * shared instance that is created on first use. The protected overrides supply column lists,
 * parameters and a WHERE clause for group 0, the only group handled; any other group number throws
 * ApplicationException. LastUpdateCounter serves as a revision for optimistic concurrency: an
 * update writes the old counter plus one and matches only a row whose RecordNumber and counter are
 * unchanged. On insert, RecordNumber comes back through an output parameter and is copied into the
 * DHO after the command runs.
 */
using System;
using System.Data;
using Sage.DALRONO.RALNONO.Framework.DataTypes;
using Sage.DALRONO.RALNONO.Framework.DataAccess;
using Sage.DALRONO.RALNONO.Framework.Common;
using Sage.Zenvato.DataTypes.PropertyEnums;

namespace Sage.Zenvato.DataAccess
{
    /// <summary>
    /// SageCRE generated DLO class for the AIDocVendorSync business object.
    /// </summary>
	public
	class AIDocVendorSyncDLO : ZenvatoDLO
    {
        #region Constructors

		/// <summary>
		/// Protected, so outside code obtains the object through Instance rather than constructing
		/// it.
		/// </summary>
		protected
		AIDocVendorSyncDLO() { }
		
		#endregion // Constructors

        #region Public properties

		public override
		string TableName
		{
			get { return "AIDocVendorSync"; }
		}
		
		public
		static
		AIDocVendorSyncDLO Instance
		{
			get
			{
				// Double-checked locking: the second null test inside the lock keeps two racing
				// threads from both constructing an instance, and the volatile field makes the
				// published reference visible to the unlocked first test.
				if ( s_DLO == null )
				{
					lock (s_syncRoot)
					{
						if ( s_DLO == null )
						{
							s_DLO = new AIDocVendorSyncDLO();
						}
					}
				}

				return s_DLO;
			}
		}
		
		public override
		string PrimaryKeyColumnNames
		{
			get { return "RecordNumber"; }
		}
	
		public override
		string RevisionColumnNames
		{
			get { return "LastUpdateCounter"; }
		}

	    #endregion // Public properties
        
        #region Public methods

        public override
		EntityDHO CreateDHO()
		{
			return new AIDocVendorSyncDHO();
		}

		/// <summary>
		/// Reads ordinal 0 as an int, so the reader's first column must be RecordNumber; the result
		/// matches the only key type that LookupKeyColumnNames accepts.
		/// </summary>
		public override
		KeyInfoBase GetKeyFromReader(IDataRecord reader)
		{
			// Get the key data.
			int key = EntityDLO.GetInt32(reader, 0);
			return new KeyInfo<int>(key);
		}

		public override
		string ColumnNameFromEnum(Enum value)
		{
			string columnName = null;
				
	    	// The Revision property maps to the LastUpdateCounter column; any value without a case
	    	// returns null.
	    	switch ((AIDocVendorSyncProperty)value)
            {
				case AIDocVendorSyncProperty.RecordNumber:		columnName = "RecordNumber";		break;
				case AIDocVendorSyncProperty.VendorGuid:		columnName = "VendorGuid";			break;
				case AIDocVendorSyncProperty.LastUploadStatus:	columnName = "LastUploadStatus";	break;
				case AIDocVendorSyncProperty.Revision:			columnName = "LastUpdateCounter";	break;
			}
			return columnName;
		}

        public override
        string ColumnNameFromProperty( string propertyName )
        {
			string columnName = null;
			
			// Same mapping as ColumnNameFromEnum, keyed by a case-sensitive property name; an
			// unknown name returns null.
			switch(propertyName)
			{
				case "RecordNumber":	columnName = "RecordNumber";		break;
				case "VendorGuid":		columnName = "VendorGuid";			break;
				case "LastUploadStatus":	columnName = "LastUploadStatus";	break;
				case "Revision":		columnName = "LastUpdateCounter";	break;
			}
			return columnName;
        }
		
        #endregion // Public methods
	
		#region Protected overridables

		protected override
		IDbDataParameter AppendValueParameter( IDbCommand command, string parameterName, PropertySortOrder sortOrder, EntityDHO dho)
		{
			AIDocVendorSyncDHO aiDocVendorSyncDHO = (AIDocVendorSyncDHO)dho;

			IDbDataParameter p = command.CreateParameter();
			switch((AIDocVendorSyncProperty)sortOrder.Property)
			{
				case AIDocVendorSyncProperty.RecordNumber:	
					p.Value = aiDocVendorSyncDHO.RecordNumber;	
					p.DbType = DbType.Int32;
					break;
					
				case AIDocVendorSyncProperty.VendorGuid:	
					// The Guid is sent as the 16 raw bytes from Guid.ToByteArray.
					p.Value = aiDocVendorSyncDHO.VendorGuid.ToByteArray();		
					p.DbType = DbType.Binary;
					p.Size = 16;
					break;
					
				case AIDocVendorSyncProperty.LastUploadStatus:
					p.Value = aiDocVendorSyncDHO.LastUploadStatus;	
					p.DbType = DbType.Int16;
					break;

				case AIDocVendorSyncProperty.Revision:		
					p.Value = aiDocVendorSyncDHO.Revision;		
					p.DbType = DbType.UInt32;
					break;
						
				default:
					// Any property outside the four mapped ones ends here.
					throw new System.InvalidCastException("Unknown property given.");
			}
			p.ParameterName = parameterName;
			command.Parameters.Add(p);
			return p;
		}

		protected override
		string [] LookupKeyColumnNames(KeyInfoBase key)
		{
			string [] whereColumns = null;
			
			// Only KeyInfo<int> is accepted; any other key type, such as a KeyInfo<Guid>, is
			// logged and rejected.
			if (key is KeyInfo<int>)
			{
				whereColumns = new string[]{"RecordNumber"};
			}
			else
			{
				Log.Error(LogFile.LogCategory.Application, "Bad key type given for AIDocVendorSync");
				throw new ArgumentException("Unknown key type", "key");
			}

			return whereColumns;
		}

		protected override
		void PostExecuteCommand(DbOperationType operation, EntityDHO dho, int groupNumber, DbOperationContext dbOperation, IDbCommand command)
		{
			base.PostExecuteCommand(operation, dho, groupNumber, dbOperation, command);
			
		    // After an insert of an added group-0 DHO, the first command parameter is read back as
		    // the new RecordNumber; AddInsertCommandParametersForDHO adds :RecordNumber with
		    // Output direction.
		    if (operation == DbOperationType.Insert)
			{
				AIDocVendorSyncDHO aiDocVendorSyncDHO = (AIDocVendorSyncDHO)dho;
				
				// Special processing for auto-number group.

				if ((groupNumber == 0) && aiDocVendorSyncDHO.IsAdded)
				{
					IDbDataParameter p = command.Parameters[0] as IDbDataParameter;
					
					if (p != null)
					{
						aiDocVendorSyncDHO.RecordNumber = Convert.ToInt32(p.Value);
					}
				}

			}
		}
		
		protected override
		void FillDHOFromReader(int groupNumber, IDataRecord record, EntityDHO baseDHO, ref int currentColumn)
		{
			base.FillDHOFromReader(groupNumber, record, baseDHO, ref currentColumn);

			AIDocVendorSyncDHO dho = (AIDocVendorSyncDHO)baseDHO;

			if (groupNumber == 0)
			{
				// Columns are read in the order SelectFieldsForGroup lists them, after any base
				// columns; starting at column 0, this reads columns 0 to 3 and leaves
				// currentColumn at 4.
				dho.RecordNumber = EntityDLO.GetInt32( record, currentColumn++ );
				dho.VendorGuid = EntityDLO.GetGuid( record, currentColumn++ );
				dho.LastUploadStatus = EntityDLO.GetInt16( record, currentColumn++ );
				dho.MyRevision.RevisionNumber = EntityDLO.GetUInt32( record, currentColumn++ );	
				
				// Marks the freshly loaded values as unmodified.
				dho.IsUnchanged = true;
			}
			else
			{
				throw new ApplicationException(string.Format("Group {0} is not supported by {1}.", groupNumber.ToString(), GetType().Name));
			}
		}
		
		protected override
		string SelectFieldsForGroup(int groupNumber)
		{
			string fieldList = base.SelectFieldsForGroup(groupNumber);
			
			// Joins this group's columns onto any base list with a comma.
			if ((fieldList != null) && (fieldList.Length != 0))
			{
				fieldList += ", ";
			}
			
			if (groupNumber == 0)
			{
				// This order must stay in step with FillDHOFromReader.
				fieldList += "\"RecordNumber\", \"VendorGuid\", \"LastUploadStatus\", \"LastUpdateCounter\"";
			}
			else
			{
				throw new ApplicationException(string.Format("Group {0} is not supported by {1}.", groupNumber.ToString(), GetType().Name));
			}
			return fieldList;
			
		}

		protected override 
		void AddInsertCommandParametersForDHO(EntityDHO baseDHO, IDbCommand command, DbOperationContext dbOperation, bool isReusingCmd)
		{
			base.AddInsertCommandParametersForDHO(baseDHO, command, dbOperation, isReusingCmd);
			
	    IDbDataParameter parameter;
			AIDocVendorSyncDHO dho = (AIDocVendorSyncDHO)baseDHO;

			// The value 0 is only a placeholder, since the parameter is output-only.
			parameter = AddParameter(command, isReusingCmd,
						":RecordNumber", DbType.UInt32, 0);
			
			/* If the parameter is not used to set the value but returns it. For example auto-numbers, set Output direction. */
			parameter.Direction = ParameterDirection.Output;
			
			parameter = AddGuidParameter(command, isReusingCmd,
							":VendorGuid", dho.VendorGuid);
			parameter = AddParameter(command, isReusingCmd,
						":LastUploadStatus", DbType.Int16, dho.LastUploadStatus);
			// A new row starts one past the DHO's revision; for example, revision 0 is stored as
			// 1.
			parameter = AddParameter(command, isReusingCmd,
						":LastUpdateCounter", DbType.UInt32, dho.MyRevision.RevisionNumber + 1);
		}
		
		protected override 
		void AddUpdateCommandParametersForDHO(int groupNumber, EntityDHO baseDHO, IDbCommand command, DbOperationContext dbOperation, bool isReusingCmd)
		{
			base.AddUpdateCommandParametersForDHO( groupNumber, baseDHO, command, dbOperation, isReusingCmd);
			
	    IDbDataParameter parameter;
	    AIDocVendorSyncDHO dho = (AIDocVendorSyncDHO)baseDHO;

			// Parameters are added in the same order as the ? placeholders in
			// GetUpdateColumnsForGroup: VendorGuid, LastUploadStatus, then LastUpdateCounter.
			if (groupNumber == 0)
			{
				parameter = AddGuidParameter(command, isReusingCmd,
							":VendorGuid", dho.VendorGuid);
				parameter = AddParameter(command, isReusingCmd,
							":LastUploadStatus", DbType.Int16, dho.LastUploadStatus);
				// The current revision is passed here, and the SQL "?+1" raises it; for example, a
				// revision of 5 is stored as 6.
				parameter = AddParameter(command, isReusingCmd,
							":LastUpdateCounter", DbType.UInt32, dho.MyRevision.RevisionNumber);
			}
			else
			{
				throw new ApplicationException(string.Format("Group {0} is not supported by {1}.", groupNumber.ToString(), GetType().Name));
			}
			
		}
	
		protected override 
		void AddUpdateWhereParametersForDHO(int groupNumber, EntityDHO baseDHO, IDbCommand command, DbOperationContext dbOperation, bool isReusingCmd)
		{
			base.AddUpdateWhereParametersForDHO(groupNumber, baseDHO, command, dbOperation, isReusingCmd);
			
	    IDbDataParameter parameter;
	    AIDocVendorSyncDHO dho = (AIDocVendorSyncDHO)baseDHO;

			// Added after the SET parameters, in the order of the two placeholders in
			// GetWhereClause: RecordNumber first, then the counter.
			parameter = AddParameter(command, isReusingCmd,
						":WhRecordNumber", DbType.Int32, dho.RecordNumber);
						
			// If we're only updating the base group, it means the revision counter has not been
			// bumped yet, so don't add one.  Otherwise we're updating multiple groups,
			// so the DHO has already been updated (and the revison bumped).

			uint revision = dho.MyRevision.RevisionNumber;
			// Example: for revision 6 and groupNumber 1, the WHERE clause matches a counter of 7.
			if(0 < groupNumber)
				revision++;
				
			parameter = AddParameter(command, isReusingCmd,
						":WhLastUpdateCounter", DbType.UInt32, revision);

		}
		
		protected override
		string GetUpdateColumnsForGroup(int groupNumber)
		{
			string fieldList = base.GetUpdateColumnsForGroup(groupNumber);
			
			if ((fieldList != null) && (fieldList.Length != 0))
			{
				fieldList += ", ";
			}
			
			if (groupNumber == 0)
			{
				// The counter is computed in SQL from the bound value, so the stored revision
				// advances by one on every update.
				fieldList += "\"VendorGuid\" = ?"
						+ ", \"LastUploadStatus\" = ?"
						+ ", \"LastUpdateCounter\" = ?+1";
			}
			else
			{
				throw new ApplicationException(string.Format("Group {0} is not supported by {1}.", groupNumber.ToString(), GetType().Name));
			}
		
			return fieldList;
		}
		protected override
		string GetWhereClause()
		{
			string whereClause = base.GetWhereClause();
			
			// If another writer has already raised LastUpdateCounter, this clause matches no row
			// and the update changes nothing.
			string localWhere = "\"RecordNumber\" = ?" 
								+ " AND \"LastUpdateCounter\" = ?";
			
			if ((whereClause != null) && (whereClause.Length != 0))
			{
				// Each clause is wrapped in parentheses so that an OR in the base clause cannot
				// bind across the AND.
				whereClause = string.Format("({0}) AND ({1})", whereClause, localWhere);
			}
			else
			{
				whereClause = localWhere;
			}
			return whereClause;
		}
		
		#endregion // Protected overridables

		/// <summary>
		/// The single shared instance that Instance creates on first use.
		/// </summary>
		private 
		static
		volatile
		AIDocVendorSyncDLO s_DLO;

		/// <summary>
		/// Lock object used only while creating s_DLO.
		/// </summary>
		private
		static
		object s_syncRoot = new object();
    }
}
