#region Using directives
using System;
using System.Data;
using System.Diagnostics;

using Sage.DALRONO.RALNONO.Framework.Common;
using Sage.DALRONO.RALNONO.Framework.DataAccess;
using Sage.DALRONO.RALNONO.Framework.DataTypes;
using Sage.Zenvato.Common;
using Sage.Zenvato.DataTypes;
using Sage.Zenvato.DataTypes.PropertyEnums;
#endregion

namespace Sage.Zenvato.DataAccess
{
    /// <summary>
    ///						EventLogsDLO
    /// Default Data Access Layer object for the EventLogs entity.
    /// </summary>
	public class EventLogsDLO : ZenvatoDLO
    {
        #region Private member variables

        /// <summary>
        /// Static Instance of EventLogsDLO so callers can easily reference without acquiring a reference to it.
        /// </summary>
        private static volatile EventLogsDLO s_DLO;
		/// <summary>
		/// Lock object for the lazy creation of s_DLO; it is only used inside Instance.
		/// </summary>
		private static object s_syncRoot = new object();

		#endregion

        #region Constructors

        /// <summary>
		/// Constructor to make the default access level for constructors "protected"  
		/// since we want users to use Instance instead.
		/// </summary>
        protected EventLogsDLO()
        {
        }

		#endregion

		#region Public response methods

		/// <summary>
		/// Singleton access point to instance of EventLogsDLO
		/// </summary>
		public static EventLogsDLO Instance
		{
			get 
			{
				// Double-checked locking: the unlocked test avoids taking the lock once the
				// instance exists, and s_DLO is volatile so a thread never sees a half-built
				// instance.
				if (s_DLO == null)
				{
					lock (s_syncRoot)
					{
						// Checked again under the lock because another thread may have created the
						// instance while this one waited.
						if (s_DLO == null)
						{
							s_DLO = new EventLogsDLO();
						}
					}
				}

				return s_DLO;
			}
		}

		#endregion

		#region Abstract overrides

		/// <summary>
        /// Name of the EventLogs table
        /// </summary>
        public override string TableName
        {
			get { return "EventLogs"; }
        }

        /// <summary>
        /// Deprecated - see GetRevisionColumnNames
        /// </summary>
        public override string RevisionColumnNames
        {
            get
            {
				// The revision property is stored in the LastUpdateCounter column, which drives
				// the optimistic concurrency check in GetWhereClause.
				return "LastUpdateCounter";
            }
        }

		/// <summary>
		/// Factory to create a EventLogsDHO
		/// </summary>
		/// <returns>EventLogsDHO</returns>
		public override EntityDHO CreateDHO()
        {
            // Create the object
            return new EventLogsDHO();
        }

        /// <summary>
        /// Build a column name from a property name.  May return null if SQL table 
        /// doesn't have a column for the given property.
        /// </summary>
        /// <param name="propertyName"></param>
        /// <returns>Column name or null if not found</returns>
        public override string ColumnNameFromProperty(string propertyName)
        {
			// Stays null for any property name not listed, so callers must handle a null result
			// instead of an exception.
			string columnName = null;

			switch (propertyName)
			{
				case "Completed":
					columnName = "Completed";
					break;
				case "CompletedDate":
					columnName = "CompletedDate";
					break;
				case "Days":
					columnName = "Days";
					break;
				case "DisplayInCalendar":
					columnName = "DisplayInCalendar";
					break;
				case "EventDate":
					columnName = "EventDate";
					break;
				case "EventDaysType":
					columnName = "EventDaysType";
					break;
				case "EventIDType":
					columnName = "EventIDType";
					break;
				case "EventLogNum":
					columnName = "EventLogNum";
					break;
				case "EventNote":
					columnName = "EventNote";
					break;
				case "EventRecurFreq":
					columnName = "EventRecurFreq";
					break;
				case "EventType":
					columnName = "EventType";
					break;
				// The property is Guid but the column is upper-case GUID; the mapping is not
				// always name for name.
				case "Guid":
					columnName = "GUID";
					break;
				case "PostOrder":
					columnName = "PostOrder";
					break;
				case "RecordNumber":
					columnName = "RecordNumber";
					break;
				case "RecurSeries":
					columnName = "RecurSeries";
					break;
				// Revision maps to LastUpdateCounter, the one property whose column has a
				// different name.
				case "Revision":
					columnName = "LastUpdateCounter";
					break;
				case "SystemType":
					columnName = "SystemType";
					break;
			}

			return columnName;
        }

		/// <summary>
		/// Build a column name from an enum.  May return null if SQL table 
		/// doesn't have a column for the given enum value.
		/// </summary>
		/// <param name="value">An enum from DataTypes/PropertyEnums/EventLogsProperty.cs</param>
		/// <returns>Column name or null if not found</returns>
		public override string ColumnNameFromEnum(Enum value)
		{
			string columnName = null;

			// The cast assumes an EventLogsProperty value; any other enum value that matches no
			// case returns null.
			switch ((EventLogsProperty)value)
			{
				case EventLogsProperty.Completed:
					columnName = "Completed";
					break;
				case EventLogsProperty.CompletedDate:
					columnName = "CompletedDate";
					break;
				case EventLogsProperty.Days:
					columnName = "Days";
					break;
				case EventLogsProperty.DisplayInCalendar:
					columnName = "DisplayInCalendar";
					break;
				case EventLogsProperty.EventDate:
					columnName = "EventDate";
					break;
				case EventLogsProperty.EventDaysType:
					columnName = "EventDaysType";
					break;
				case EventLogsProperty.EventIDType:
					columnName = "EventIDType";
					break;
				case EventLogsProperty.EventLogNum:
					columnName = "EventLogNum";
					break;
				case EventLogsProperty.EventNote:
					columnName = "EventNote";
					break;
				case EventLogsProperty.EventRecurFreq:
					columnName = "EventRecurFreq";
					break;
				case EventLogsProperty.EventType:
					columnName = "EventType";
					break;
				case EventLogsProperty.Guid:
					columnName = "GUID";
					break;
				case EventLogsProperty.PostOrder:
					columnName = "PostOrder";
					break;
				case EventLogsProperty.RecordNumber:
					columnName = "RecordNumber";
					break;
				case EventLogsProperty.RecurSeries:
					columnName = "RecurSeries";
					break;
				case EventLogsProperty.Revision:
					columnName = "LastUpdateCounter";
					break;
				case EventLogsProperty.SystemType:
					columnName = "SystemType";
					break;
			}

			return columnName;
		}

		/// <summary>
		/// Build a parameter.
		/// </summary>
		/// <param name="command">Command that this parameter belongs to</param>
		/// <param name="parameterName">Name of the parameter</param>
		/// <param name="sortOrder">Property/SortDirection pair</param>
		/// <param name="dho">DHO</param>
		/// <returns></returns>
		protected override IDbDataParameter AppendValueParameter(IDbCommand command, string parameterName, PropertySortOrder sortOrder, EntityDHO dho)
		{
			// The cast throws InvalidCastException when a DHO of another entity is passed in.
			EventLogsDHO typedDHO = (EventLogsDHO)dho;
			IDbDataParameter param = command.CreateParameter();

			// Switch over the enum
			// Set the value and its type for each member...the value from the DHO and the type of its database column...
			switch ((EventLogsProperty)(sortOrder.Property))
			{
				case EventLogsProperty.Completed:
					param.Value = typedDHO.Completed;
					param.DbType = DbType.Byte;
					break;
				case EventLogsProperty.CompletedDate:
					param.Value = typedDHO.CompletedDate;
					param.DbType = DbType.Date;
					break;
				case EventLogsProperty.Days:
					param.Value = typedDHO.Days;
					param.DbType = DbType.UInt16;
					break;
				case EventLogsProperty.DisplayInCalendar:
					param.Value = typedDHO.DisplayInCalendar;
					param.DbType = DbType.Byte;
					break;
				case EventLogsProperty.EventDate:
					param.Value = typedDHO.EventDate;
					param.DbType = DbType.Date;
					break;
				case EventLogsProperty.EventDaysType:
					param.Value = typedDHO.EventDaysType;
					param.DbType = DbType.UInt32;
					break;
				case EventLogsProperty.EventIDType:
					param.Value = typedDHO.EventIDType;
					param.DbType = DbType.UInt16;
					break;
				case EventLogsProperty.EventLogNum:
					param.Value = typedDHO.EventLogNum;
					param.DbType = DbType.Int32;
					break;
				case EventLogsProperty.EventNote:
					param.Value = typedDHO.EventNote;
					param.DbType = DbType.String;
					param.Size = 255;
					break;
				case EventLogsProperty.EventRecurFreq:
					param.Value = typedDHO.EventRecurFreq;
					param.DbType = DbType.UInt32;
					break;
				case EventLogsProperty.EventType:
					param.Value = typedDHO.EventType;
					param.DbType = DbType.String;
					param.Size = 15;
					break;
				// The Guid is sent as a 16-byte value, matching the 16-byte size set here, not as
				// a string.
				case EventLogsProperty.Guid:
					param.Value = typedDHO.Guid.ToByteArray();
					param.DbType = DbType.Binary;
					param.Size = 16;
					break;
				case EventLogsProperty.PostOrder:
					param.Value = typedDHO.PostOrder;
					param.DbType = DbType.UInt32;
					break;
				case EventLogsProperty.RecordNumber:
					param.Value = typedDHO.RecordNumber;
					param.DbType = DbType.UInt32;
					break;
				case EventLogsProperty.RecurSeries:
					param.Value = typedDHO.RecurSeries;
					param.DbType = DbType.UInt16;
					break;
				case EventLogsProperty.Revision:
					param.Value = typedDHO.Revision;
					param.DbType = DbType.UInt32;
					break;
				case EventLogsProperty.SystemType:
					param.Value = typedDHO.SystemType;
					param.DbType = DbType.UInt16;
					break;
				default:
					// Unlike the column-name lookups, which return null, an unmapped property here
					// throws.
					throw new InvalidCastException("Unknown property given.");
			}

			// Now name the parameter, add it to the command, and return it
			param.ParameterName = parameterName;
			command.Parameters.Add(param);
			return param;
		}

        /// <summary>
   		/// Get Key column names for this entity.
  		/// </summary>
		/// <param name="key">Key Info</param>
        /// <returns>Key Column Names</returns>
        protected override string[] LookupKeyColumnNames(KeyInfoBase key)
        {
			string[] columnNames = null;

			// Checked from most specific to least: the four-part composite key, then the
			// EventLogNum number, then the GUID.
			if(key is KeyInfo<int, EventIDType, int, uint> )
			{
				// The column order must match the key's type arguments, record number, event type,
				// log number, series, which GetKeyFromReader also reads in positions 0 to 3.
				columnNames = new string[]{"RecordNumber", "EventIDType", "EventLogNum", "RecurSeries"};
			}
			else if(key is KeyInfo<int> )
			{
				columnNames = new string[]{"EventLogNum"};
			}
			else if(key is KeyInfo<Guid> )
			{
				columnNames = new string[]{"GUID"};
			}
			else
			{
				// Log the error
                Log.Error(LogFile.LogCategory.Data, "Bad key type given for EventLogs");

				// Error 
				throw new ArgumentException("Unknown key type", "key");
			}

			return columnNames;
        }

		/// <summary>
		/// Retrieve a key from the current record in the reader
		/// </summary>
		/// <param name="reader">EntityDLO reader</param>
		/// <param name="keyInfoType">proto key as to what exactly and what format is to be loaded</param>		
		/// <returns>Key Info</returns>
		protected override KeyInfoBase GetKeyFromReader(
			IDataRecord reader, KeyInfoBase keyInfoType)
		{
			KeyInfoBase key = null;

			// Typecast the key to the type expected here since it currently can't do it itself.
			// NOTE:  this method is called by EntityDLO.LoadFromReader and keyinfotype will already
			//        be defined....however it could also be called independently by a callee.
			if(keyInfoType is KeyInfo<int, EventIDType, int, uint>)
			{
				// The columns are read as unsigned values and narrowed to the key's signed types;
				// a record number above int.MaxValue would come out negative.
				int recNum = (int)GetUInt32(reader, 0);
				EventIDType eventID = (EventIDType)GetUInt16(reader, 1);
				int logNum = GetInt32(reader, 2);
				// RecurSeries is stored as a 16-bit value but held in the key as uint.
				uint series = GetUInt16(reader, 3);

				key = new KeyInfo<int, EventIDType, int, uint>(recNum, eventID, logNum, series);
			}
			else
			{
				// The single-int and Guid keys fall through to the base reader.
				key = base.GetKeyFromReader(reader, keyInfoType);
			}

			return key;
	}

	    /// <summary>
		/// DAL-level logic to allow us to do work after a DB operation has been done.
		/// </summary>
		/// <param name="operation">Bitmask describing the operation done</param>
		/// <param name="dho">The current DHO</param>
		/// <param name="dbOperation">Context for the current operation.</param>
		/// <param name="command">The populated Command for this operation.  This could be used
		/// to find values of parameters in stored procedures for example.</param>
		/// <param name="groupNumber">For multi-step updates and inserts the current step number</param>
		protected override void PostExecuteCommand(
			EntityDLO.DbOperationType operation,
			EntityDHO dho,
			int groupNumber,
			DbOperationContext dbOperation,
			IDbCommand command)
		{
			base.PostExecuteCommand(operation, dho, groupNumber, dbOperation, command);

			// Only inserts need post-processing: the database generates EventLogNum and returns it
			// through an output parameter.
			if (operation == EntityDLO.DbOperationType.Insert)
			{
				EventLogsDHO typedDHO = (EventLogsDHO)dho;

				// Check to see if we need the new auto-increment key
				if (groupNumber == 0 && typedDHO.IsAdded)
				{
					// Relies on :EventLogNum being the first parameter on the command, so
					// AddInsertCommandParametersForDHO must add it before any other and the base
					// class must add none before it.
					IDbDataParameter param = command.Parameters[0] as IDbDataParameter;
					if (param != null)
					{
						// Copies the generated number back so the DHO now holds the key of the new
						// row.
						typedDHO.EventLogNum = Convert.ToInt32(param.Value);
					}
				}
			}
		}
        #endregion

		#region Zenvato implementation

		/// <summary>
		/// Fill a DHO from a reader.
		/// </summary>
		/// <param name="groupNumber">GroupNumber being filled</param>
		/// <param name="record">Database Record being read</param>
		/// <param name="baseDHO">DHO to be filled</param>
		/// <param name="currentColumn">Current column number we are on</param>
		protected override void FillDHOFromReader(int groupNumber, IDataRecord record, EntityDHO baseDHO, ref int currentColumn)
		{
			// Call the base class that actually does the reading for now...
			base.FillDHOFromReader(groupNumber, record, baseDHO, ref currentColumn);

			// Cast the DHO
			EventLogsDHO typedDHO = (EventLogsDHO)baseDHO;

			// Only group 0 exists; every other group number throws.
			switch(groupNumber)
			{
				// The reads must follow the exact column order of SelectFieldsForGroup(0);
				// currentColumn moves forward one slot for each read, so reordering either list
				// shifts every value.
				case 0:
					typedDHO.Completed = GetBooleanByte(record, currentColumn++);
					typedDHO.CompletedDate = GetDateTime(record, currentColumn++);
					typedDHO.Days = GetUInt16(record, currentColumn++);
					typedDHO.DisplayInCalendar = GetBooleanByte(record, currentColumn++);
					typedDHO.EventDate = GetDateTime(record, currentColumn++);
					typedDHO.EventDaysType = GetUInt32(record, currentColumn++);
					typedDHO.EventIDType = (EventIDType)GetUInt16(record, currentColumn++);
					typedDHO.EventLogNum = GetInt32(record, currentColumn++);
					typedDHO.EventNote = GetString(record, currentColumn++);
					typedDHO.EventRecurFreq = GetUInt32(record, currentColumn++);
					typedDHO.EventType = GetString(record, currentColumn++);
					typedDHO.Guid = GetGuid(record, currentColumn++);
					typedDHO.PostOrder = GetUInt32(record, currentColumn++);
					typedDHO.RecordNumber = (int)GetUInt32(record, currentColumn++);
					typedDHO.RecurSeries = GetUInt16(record, currentColumn++);
					// LastUpdateCounter is loaded into the revision that later guards the update
					// WHERE clause.
					typedDHO.MyRevision.RevisionNumber = GetUInt32(record, currentColumn++);
					typedDHO.SystemType = (EventSystemType)GetUInt16(record, currentColumn++);
					// Set last so the values just loaded do not count as pending changes.
					typedDHO.IsUnchanged = true;
					break;

				default:
					throw new ApplicationException(string.Format("Group {0} is not supported by {1}.", groupNumber, this.GetType().Name));
			}
		}

		/// <summary>
		/// Builds the Select clause of the statement for each group.
		/// </summary>
		/// <param name="groupNumber">GroupNumber being loaded</param>
		/// <returns>String of column names as needed for the select clause</returns>
		protected override string SelectFieldsForGroup(int groupNumber)
		{
			string select = base.SelectFieldsForGroup(groupNumber);

			// Adds a separator only when the base class supplied columns of its own.
			if (!String.IsNullOrEmpty(select))
			{
				select += ", ";
			}

			switch (groupNumber)
			{
				case 0:
					// The order here is the order FillDHOFromReader reads in; keep the two in
					// step.
					select += "\"Completed\", \"CompletedDate\", \"Days\", \"DisplayInCalendar\", \"EventDate\", \"EventDaysType\", \"EventIDType\", \"EventLogNum\", \"EventNote\", \"EventRecurFreq\", \"EventType\", \"GUID\", \"PostOrder\", \"RecordNumber\", \"RecurSeries\", \"LastUpdateCounter\", \"SystemType\"";
					break;

				default:
					throw new ApplicationException(string.Format("Group {0} is not supported by {1}.", groupNumber, this.GetType().Name));
			}

			// Return the complete select
			return select;
		}

		/// <summary>
		/// Append parameters to a command that are needed for an insert
		/// </summary>
		/// <param name="baseDHO">DHO currently use</param>
		/// <param name="command">Command being built for execution</param>
		/// <param name="dbOperation">Operation we are peforming</param>
		/// <param name="isReusingCmd">Indicate whether we need to create the parameter or find it in an existing command.</param>
		protected override void AddInsertCommandParametersForDHO(EntityDHO baseDHO, IDbCommand command, DbOperationContext dbOperation, bool isReusingCmd)
		{
			// Always add the base class parameters first
			base.AddInsertCommandParametersForDHO(baseDHO, command, dbOperation, isReusingCmd);

			EventLogsDHO typedDHO = (EventLogsDHO)baseDHO;

			IDbDataParameter param;
			// Added first and as output so PostExecuteCommand can read the generated number at
			// Parameters[0]; the 0 value is only a placeholder.
			param = AddParameter(command, isReusingCmd, ":EventLogNum", DbType.UInt32, 0);
			param.Direction = ParameterDirection.Output;
			param = AddParameter(command, isReusingCmd, ":RecordNumber", DbType.UInt32, (uint)typedDHO.RecordNumber);
			param = AddParameter(command, isReusingCmd, ":EventIDType", DbType.UInt16, (ushort)typedDHO.EventIDType);
			param = AddParameter(command, isReusingCmd, ":RecurSeries", DbType.UInt16, (ushort)typedDHO.RecurSeries);
			param = AddParameter(command, isReusingCmd, ":EventDate", DbType.Date, typedDHO.EventDate);
			param = AddParameter(command, isReusingCmd, ":EventType", DbType.String, typedDHO.EventType);
			param = AddParameter(command, isReusingCmd, ":SystemType", DbType.UInt16, (ushort)typedDHO.SystemType);
			param = AddParameter(command, isReusingCmd, ":PostOrder", DbType.UInt32, typedDHO.PostOrder);
			param = AddGuidParameter(command, isReusingCmd, ":GUID", typedDHO.Guid);
			param = AddParameter(command, isReusingCmd, ":EventNote", DbType.String, typedDHO.EventNote);
			param = AddParameter(command, isReusingCmd, ":DisplayInCalendar", DbType.Byte, typedDHO.DisplayInCalendar);
			param = AddParameter(command, isReusingCmd, ":Days", DbType.UInt16, (ushort)typedDHO.Days);
			param = AddParameter(command, isReusingCmd, ":EventDaysType", DbType.UInt32, typedDHO.EventDaysType);
			param = AddParameter(command, isReusingCmd, ":Completed", DbType.Byte, typedDHO.Completed);
			param = AddParameter(command, isReusingCmd, ":CompletedDate", DbType.Date, typedDHO.CompletedDate);
			param = AddParameter(command, isReusingCmd, ":EventRecurFreq", DbType.UInt32, typedDHO.EventRecurFreq);
			// A new row starts at the next revision, for example 0 in the DHO stores 1.
			param = AddParameter(command, isReusingCmd, ":LastUpdateCounter", DbType.UInt32, typedDHO.MyRevision.RevisionNumber+1);
		}

		/// <summary>
		/// Append parameters to a command that are needed for an update
		/// </summary>
		/// <param name="groupNumber">Group number currently operating on</param>
		/// <param name="baseDHO">DHO currently use</param>
		/// <param name="command">Command being built for execution</param>
		/// <param name="dbOperation">Operation we are peforming</param>
		/// <param name="isReusingCmd">Indicate whether we need to create the parameter or find it in an existing command.</param>
		protected override void AddUpdateCommandParametersForDHO(int groupNumber, EntityDHO baseDHO, IDbCommand command, DbOperationContext dbOperation, bool isReusingCmd)
		{
			// Always add the base class parameters first...
			base.AddUpdateCommandParametersForDHO(groupNumber, baseDHO, command, dbOperation, isReusingCmd);

			// Cast the DHO to the actual type
			EventLogsDHO typedDHO = (EventLogsDHO)baseDHO;

			// The parameters are positional, matching the ? placeholders in
			// GetUpdateColumnsForGroup one for one, so both lists must keep the same order.
			IDbDataParameter param; 
			switch (groupNumber)
			{
				case 0:
					param = AddParameter(command, isReusingCmd, ":RecordNumber", DbType.UInt32, (uint)typedDHO.RecordNumber);
					param = AddParameter(command, isReusingCmd, ":EventIDType", DbType.UInt16, (ushort)typedDHO.EventIDType);
					param = AddParameter(command, isReusingCmd, ":RecurSeries", DbType.UInt16, (ushort)typedDHO.RecurSeries);
					param = AddParameter(command, isReusingCmd, ":EventDate", DbType.Date, typedDHO.EventDate);
					param = AddParameter(command, isReusingCmd, ":EventType", DbType.String, typedDHO.EventType);
					param = AddParameter(command, isReusingCmd, ":SystemType", DbType.UInt16, (ushort)typedDHO.SystemType);
					param = AddParameter(command, isReusingCmd, ":PostOrder", DbType.UInt32, typedDHO.PostOrder);
					param = AddGuidParameter(command, isReusingCmd, ":GUID", typedDHO.Guid);
					param = AddParameter(command, isReusingCmd, ":EventNote", DbType.String, typedDHO.EventNote);
					param = AddParameter(command, isReusingCmd, ":DisplayInCalendar", DbType.Byte, typedDHO.DisplayInCalendar);
					param = AddParameter(command, isReusingCmd, ":Days", DbType.UInt16, (ushort)typedDHO.Days);
					param = AddParameter(command, isReusingCmd, ":EventDaysType", DbType.UInt32, typedDHO.EventDaysType);
					param = AddParameter(command, isReusingCmd, ":Completed", DbType.Byte, typedDHO.Completed);
					param = AddParameter(command, isReusingCmd, ":CompletedDate", DbType.Date, typedDHO.CompletedDate);
					param = AddParameter(command, isReusingCmd, ":EventRecurFreq", DbType.UInt32, typedDHO.EventRecurFreq);
					// NOTE: Last update counter MUST be LAST!
					param = AddParameter(command, isReusingCmd, ":LastUpdateCounter", DbType.UInt32, typedDHO.MyRevision.RevisionNumber);
					break;

				default:
					throw new ApplicationException(string.Format("Group {0} is not supported by {1}.", groupNumber, this.GetType().Name));
			}
		}

		/// <summary>
		/// Append parameters to a command that are needed for the "where" clause of an update
		/// </summary>
		/// <param name="groupNumber">Group number currently operating on</param>
		/// <param name="baseDHO">DHO currently use</param>
		/// <param name="command">Command being built for execution</param>
		/// <param name="dbOperation">Operation we are peforming</param>
		/// <param name="isReusingCmd">Indicate whether we need to create the parameter or find it in an existing command.</param>
		protected override void AddUpdateWhereParametersForDHO(int groupNumber, EntityDHO baseDHO, IDbCommand command, DbOperationContext dbOperation, bool isReusingCmd)
		{
			// Always add the base class parameters first...
			base.AddUpdateWhereParametersForDHO(groupNumber, baseDHO, command, dbOperation, isReusingCmd);

			IDbDataParameter param; 
			EventLogsDHO typedDHO = (EventLogsDHO)baseDHO;
			// Binds to the GUID placeholder of GetWhereClause; it must come before the counter to
			// keep the positional order.
			param = AddGuidParameter(command, isReusingCmd, ":WhGUID", typedDHO.Guid);

			// Need to increment this for every step BUT the first step,
			// because for every step after, the record we're updating already
			// has its revision number updated in previous steps.
			uint revisionNumber = typedDHO.MyRevision.RevisionNumber;
			// Later groups meet a row already raised by group 0, so the expected counter is one
			// higher, for example loaded 7, group 1 expects 8.
			if (groupNumber > 0)
				revisionNumber++;
			param = AddParameter(command, isReusingCmd, ":WhLastUpdateCounter", DbType.UInt32, revisionNumber);

		}

        /// <summary>
		/// Builds the Update clause of the statement for each group.
		/// </summary>
		/// <param name="groupNumber">GroupNumber being updated</param>
		/// <returns>String of column names as needed for the update clause</returns>
		protected override string GetUpdateColumnsForGroup(int groupNumber)
		{
			string update = base.GetUpdateColumnsForGroup(groupNumber);

			if (!String.IsNullOrEmpty(update))
			{
				update += ", ";
			}

			switch (groupNumber)
			{
				case 0:
					// Column order must match AddUpdateCommandParametersForDHO; the counter is
					// raised by the database, not by the caller.
					update += "\"RecordNumber\" = ?, \"EventIDType\" = ?, \"RecurSeries\" = ?, \"EventDate\" = ?, \"EventType\" = ?, \"SystemType\" = ?, \"PostOrder\" = ?, \"GUID\" = ?, \"EventNote\" = ?, \"DisplayInCalendar\" = ?, \"Days\" = ?, \"EventDaysType\" = ?, \"Completed\" = ?, \"CompletedDate\" = ?, \"EventRecurFreq\" = ?, \"LastUpdateCounter\" = ?+1";
					break;

				default:
					throw new ApplicationException(string.Format("Group {0} is not supported by {1}.", groupNumber, this.GetType().Name));
			}

			// Return the complete update
			return update;
		}

		/// <summary>
		/// Return a where clause to use when updating this type of object.
		/// </summary>
		/// <returns>Where clause</returns>
		protected override string GetWhereClause()
		{
			string where = base.GetWhereClause();

			// Add the clause to check the generalized sage concurrency mechanism
			string guidRevColumn = "\"GUID\" = ? AND \"LastUpdateCounter\" = ?";
			// With no base clause only the GUID and revision test is used; otherwise both are
			// wrapped in parentheses so an OR in the base clause cannot bypass the revision check.
			if (String.IsNullOrEmpty(where))
			{
				where = guidRevColumn;
			}
			else
			{
				where = String.Format("({0}) AND ({1})", where, guidRevColumn);
			}

			// An update whose counter no longer matches touches no row, which is how concurrent
			// edits are detected.
			return where;
		}

        #endregion
	}
}
