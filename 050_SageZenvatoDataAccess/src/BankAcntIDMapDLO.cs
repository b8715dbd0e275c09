using System;
using System.Data;
using System.Threading;

using Sage.DALRONO.RALNONO.Framework.Common;
using Sage.DALRONO.RALNONO.Framework.DataTypes;
using Sage.DALRONO.RALNONO.Framework.DataAccess;
using Sage.Zenvato.DataTypes.PropertyEnums;

namespace Sage.Zenvato.DataAccess
{
	#region BankAcntIDMapDLO class

	/// <summary>
	/// This DLO class exposes database functionality for the dbo.BankAcntIDMap table.
	/// </summary>
	public class BankAcntIDMapDLO : ZenvatoDLO
	{
		#region Constructor & Singleton Accessor

		/// <summary>
		/// This class has protected construction and is only instantiated by accessing the Instance singleton accessor.
		/// </summary>
		protected BankAcntIDMapDLO() : base()
		{
		}

        #endregion Constructor & Singleton Accessor

        #region Properties

        /// <summary>
        /// Gets the table name in the database with which this DLO works.
        /// </summary>
        public override string TableName
        {
            get
            {
                return "BankAcntIDMap";
            }
        }

        /// <summary>
        /// Gets the name of the column or columns that make up the primary (unique) key for this table.  For a multicolumn primary key, pass a list of columns as a comma-delimited string.
        /// </summary>
        public override string PrimaryKeyColumnNames
        {
            get
            {
                return "RecordNumber";
            }
        }

        #endregion Properties

        #region Public Database Accessors


        /// <summary>
        /// This method creates a new DHO of the type associated with this DLO.
        /// Use this only when creating a new DHO.
        /// To create a DHO from existing data use the GetObject method.
        /// </summary>
        /// <returns>A new DHO of the derived DHO type</returns>
        override public EntityDHO CreateDHO()
        {
            return new BankAcntIDMapDHO();
        }


		/// <summary>
		/// Determine the key for the given database record.
		/// </summary>
		/// <param name="reader">The IDataReader pointing at a record in the database.  The record is assumed to
		/// be in the proper column order as per the original query as defined by the DLO's SelectFields method.</param>
		/// <returns>The appropriate Key (a KeyInfo appropriate for this DLO.</returns>
		public override KeyInfoBase GetKeyFromReader(IDataRecord reader)
		{
			// Column 0 is the key because SelectFieldsForGroup emits RecordNumber first;
			// reordering that list would change which value becomes the key here.
			int recordNumber = GetInt32(reader, 0);
			return new KeyInfo<int>(recordNumber);
		}

		/// <summary>
		/// Returns the database table column name the enum value refers to.
		/// </summary>
		/// <param name="value">The entity-specific enumeration that identifies the property or column desired.</param>
		/// <returns>The database column name or null if the name could not be not found.</returns>
		public override string ColumnNameFromEnum(Enum value)
		{
			string s = null;
			switch ((BankAcntIDMapProperty)value)
			{
				case BankAcntIDMapProperty.RecordNumber:
					s = "RecordNumber";
					break;
				case BankAcntIDMapProperty.BkAcctID:
					// The property enum is named BkAcctID but the column is spelled BKAcctID; the
					// column name must match the quoted identifiers in SelectFieldsForGroup and
					// GetUpdateColumnsForGroup.
					s = "BKAcctID";
					break;
				case BankAcntIDMapProperty.S50AcctID:
					s = "S50AcctID";
					break;
			}
			return s;
		}

		/// <summary>
		/// Returns the database table column name the propertyName specifies.
		/// </summary>
		/// <param name="propertyName">The property's name.</param>
		/// <returns>The database column name or null if the name could not be not found.</returns>
		public override string ColumnNameFromProperty(string propertyName)
		{
			string s = null;
			switch (propertyName)
			{
				case "RecordNumber":
					s = "RecordNumber";
					break;
				// The property-name lookup uses the column spelling BKAcctID, so the enum name
				// BkAcctID passed as a string is not matched and yields null.
				case "BKAcctID":
					s = "BKAcctID";
					break;
				case "S50AcctID":
					s = "S50AcctID";
					break;
			}
			return s;
		}

		#endregion Public Database Accessors

		#region Protected/Private Methods for Database Accessors

		/// <summary>
		/// Appends an IDbDataParameter with the correct value to the command for the given sort/filter item.
		/// </summary>
		/// <param name="command">The command to add the parameter to.</param>
		/// <param name="parameterName">The name of the parameter in the query to create.</param>
		/// <param name="sortOrder">The PropertySortOrder object used to create a sort, filter, and/or where clause for a query.</param>
		/// <param name="dho">The DHO that is using this command (used to fill in parameters that come from the DHO)</param>
		/// <returns>The IDbDataParameter that was added to the command.</returns>
		override protected IDbDataParameter AppendValueParameter(IDbCommand command, string parameterName, PropertySortOrder sortOrder, EntityDHO dho)
		{
			BankAcntIDMapDHO aDHO = (BankAcntIDMapDHO)dho;						// Our DHO, we know it's this type

			IDbDataParameter parameter = command.CreateParameter();

			switch ((BankAcntIDMapProperty)sortOrder.Property)
			{
				case BankAcntIDMapProperty.RecordNumber:
					parameter.Value = aDHO.RecordNumber;
					parameter.DbType = DbType.Int32;
					break;
				case BankAcntIDMapProperty.BkAcctID:
					parameter.Value = aDHO.BKAcctID.ToByteArray();
					parameter.DbType = DbType.Binary;
					parameter.Size = 16;
					break;
				case BankAcntIDMapProperty.S50AcctID:
					parameter.Value = aDHO.S50AcctID.ToByteArray();
					parameter.DbType = DbType.Binary;
					parameter.Size = 16;
					break;
				default:
					// Any property outside the three mapped columns cannot be bound as a
					// parameter, so callers must only sort or filter on these properties.
					throw new InvalidCastException("Unknown property given.");
			}

			parameter.ParameterName = parameterName;
			command.Parameters.Add(parameter);

			return parameter;
		}

		#region LookupKeyColumnNames Implementation

		/// <summary>
		/// Returns the column name of the given Key.
		/// </summary>
		/// <param name="key">The given Key</param>
		/// <returns>Column name of the given Key.</returns>
		protected override string[] LookupKeyColumnNames(KeyInfoBase key)
		{
			string[] keyStrings = null;
			if (key is KeyInfo<int>)
			{
				// An int key always means a RecordNumber lookup, matching what GetKeyFromReader
				// builds.
				keyStrings = new string[] { "RecordNumber" };
			}
            else if (key is KeyInfo<Guid>)
            {
                // A Guid key is looked up by S50AcctID, not BKAcctID, so a Guid lookup finds rows
                // by the second account column only.
                keyStrings = new string[] { "S50AcctID" };
            }
			else
			{
				// Keys of any other type are logged before the throw so the bad lookup is
				// traceable in the framework log.
				Log.Error(LogFile.LogCategory.Framework, "Bad key type given for BankAcntIDMap");
				throw new ArgumentException("Unknown key type", "key");
			}
			return keyStrings;
		}
		#endregion

		/// <summary>
		/// Should be overridden by derived classes to add additional Post-Execution command behavior.
		/// </summary>
		/// <param name="operation">The operation that was just performed.</param>
		/// <param name="dho">The dho that was just operated on.</param>
		/// <param name="groupNumber">The group number that was just executed/examined.</param>
		/// <param name="dbOperation">The operation context.</param>
		/// <param name="command">The command that was prepared/executed.</param>
		protected override void PostExecuteCommand(
			EntityDLO.DbOperationType operation,
			EntityDHO dho,
			int groupNumber,
			DbOperationContext dbOperation,
			IDbCommand command)
		{
			base.PostExecuteCommand(operation, dho, groupNumber, dbOperation, command);
			if (operation == EntityDLO.DbOperationType.Insert)
			{
				// Pull back the new record number
				BankAcntIDMapDHO aDHO = (BankAcntIDMapDHO)dho;
				// Only the group 0 insert returns the new number, and only for a DHO still flagged
				// as added.
				if (groupNumber == 0 && aDHO.IsAdded)
				{
					// This relies on AddInsertCommandParametersForDHO adding the :RecordNumber
					// output parameter first; if the base class adds parameters ahead of it, index
					// 0 would point elsewhere.
					IDbDataParameter recordNumberParm = command.Parameters[0] as IDbDataParameter;
					if (recordNumberParm != null)
					{
						aDHO.RecordNumber = Convert.ToInt32(recordNumberParm.Value);	// re-sync it
					}
				}
			}
		}

		/// <summary>
		/// Positions the given reader at the location reprsenented by the currentColumn value.
		/// Fills in the information in the given DHO.
		/// </summary>
		/// <param name="groupNumber">The column group number that determines what the columns in the record represent.</param>
		/// <param name="record">The reader object (currently) pointing at the record in the database to examine.</param>
		/// <param name="baseDHO">The DHO to fill in.</param>
		/// <param name="currentColumn">The starting column number to begin reading the given record.
		/// This value gives the position of the first column to read for the given group number (which
		/// may not be column 1 if prior column groups were read).  It should be pre-incremented before
		/// reading each column of the given group.
		/// </param>
		protected override void FillDHOFromReader(int groupNumber, IDataRecord record, EntityDHO baseDHO, ref int currentColumn)
		{
			// The base call may consume leading columns and advance currentColumn, so this group's
			// columns are read from wherever it stops.
			base.FillDHOFromReader(groupNumber, record, baseDHO, ref currentColumn);

			BankAcntIDMapDHO aDHO = (BankAcntIDMapDHO)baseDHO;
			if (groupNumber == 0)
			{
				// These reads must follow the column order emitted by SelectFieldsForGroup:
				// RecordNumber, BKAcctID, S50AcctID.
				aDHO.RecordNumber = GetInt32(record, currentColumn++);
				aDHO.BKAcctID = GetGuid(record, currentColumn++);
				aDHO.S50AcctID = GetGuid(record, currentColumn++);
				// Marking the object unchanged after loading keeps freshly read rows from being
				// treated as pending edits.
				aDHO.IsUnchanged = true;
			}
			else
			{
				throw new ApplicationException(string.Format("Group {0} is not supported by {1}.", groupNumber.ToString(), GetType().Name));
			}
		}

		/// <summary>
		/// Generates a comma-separated list of fields appropriate for use within the SELECT portion of a query
		/// for the given column group.
		/// </summary>
		/// <param name="groupNumber">Group Number</param>
		/// <returns>A comma-separated collection of column names to query (or "").</returns>
		protected override string SelectFieldsForGroup(int groupNumber)
		{
			string s = base.SelectFieldsForGroup(groupNumber);
			// Any columns supplied by the base class come first, joined by a comma, which is why
			// FillDHOFromReader lets the base read before it.
			if (s != null && s.Length > 0)
				s += ", ";
			if (groupNumber == 0)
			{
				s += "\"RecordNumber\", \"BKAcctID\", \"S50AcctID\"";
			}
			else
			{
				throw new ApplicationException(string.Format("Group {0} is not supported by {1}.", groupNumber.ToString(), GetType().Name));
			}
			return s;
		}

		/// <summary>
		/// Appends all the command parameters from the DHO needed for performing an insert.
		/// </summary>
		/// <param name="baseDHO">The DHO to read from (inside it's Additions column array).</param>
		/// <param name="command">The command to append the parameters to.</param>
		/// <param name="dbOperation">The operation that this parameter addition is a part of.</param>
		protected override void AddInsertCommandParametersForDHO(EntityDHO baseDHO, IDbCommand command, DbOperationContext dbOperation, bool isReusingCmd)
		{
			base.AddInsertCommandParametersForDHO(baseDHO, command, dbOperation, isReusingCmd);

			IDbDataParameter parm;
			BankAcntIDMapDHO aDHO = (BankAcntIDMapDHO)baseDHO;
			
			// RecordNumber is an output parameter with a placeholder value of 0;
			// PostExecuteCommand reads the database-assigned number back from it after the insert.
			parm = EntityDLO.AddParameter(command, isReusingCmd, ":RecordNumber", DbType.UInt32, 0);
			parm.Direction = ParameterDirection.Output;

			parm = EntityDLO.AddGuidParameter(command, isReusingCmd, ":BKAcctID", aDHO.BKAcctID);
			parm = EntityDLO.AddGuidParameter(command, isReusingCmd, ":S50AcctID", aDHO.S50AcctID);
		}

		/// <summary>
		/// Appends all the command parameters from the DHO needed for performing an update.
		/// </summary>
		/// <param name="groupNumber">The Group Number.</param>
		/// <param name="baseDHO">The DHO to read from (inside it's Additions column array).</param>
		/// <param name="command">The command to append the parameters to.</param>
		/// <param name="dbOperation">The operation that this parameter addition is a part of.</param>
		protected override void AddUpdateCommandParametersForDHO(int groupNumber, EntityDHO baseDHO, IDbCommand command, DbOperationContext dbOperation, bool isReusingCmd)
		{
			base.AddUpdateCommandParametersForDHO(groupNumber, baseDHO, command, dbOperation, isReusingCmd);

			IDbDataParameter parm;
			BankAcntIDMapDHO aDHO = (BankAcntIDMapDHO)baseDHO;
			
			if (groupNumber == 0)
			{
				// Parameter order must match the positional ? markers in GetUpdateColumnsForGroup:
				// BKAcctID first, then S50AcctID.
				parm = EntityDLO.AddGuidParameter(command, isReusingCmd, ":BKAcctID", aDHO.BKAcctID);
				parm = EntityDLO.AddGuidParameter(command, isReusingCmd, ":S50AcctID", aDHO.S50AcctID);
			}
			else
			{
				throw new ApplicationException(string.Format("Group {0} is not supported by {1}.", groupNumber.ToString(), GetType().Name));
			}
		}

		/// <summary>
		/// Appends all the command parameters from the DHO needed for performing a where clause in an update.
		/// </summary>
		/// <param name="groupNumber">The Group Number.</param>
		/// <param name="baseDHO">The DHO to read from (inside it's Additions column array).</param>
		/// <param name="command">The command to append the parameters to.</param>
		/// <param name="dbOperation">The operation that this parameter addition is a part of.</param>
		protected override void AddUpdateWhereParametersForDHO(int groupNumber, EntityDHO baseDHO, IDbCommand command, DbOperationContext dbOperation, bool isReusingCmd)
		{
			base.AddUpdateWhereParametersForDHO(groupNumber, baseDHO, command, dbOperation, isReusingCmd);

			IDbDataParameter parm;
			BankAcntIDMapDHO aDHO = (BankAcntIDMapDHO)baseDHO;

			// Where parameters are added after the SET parameters, so this binds to the ? in
			// GetWhereClause that follows the SET markers.
			parm = EntityDLO.AddParameter(command, isReusingCmd,
				":WhRecordNumber",
				DbType.Int32, aDHO.RecordNumber);
		}

		/// <summary>
		/// Builds a comma-separated list of fields and selection criteria appropriate for use within an UPDATE
		/// SET clause for the given group.
		/// </summary>
		/// <param name="groupNumber">The column group number.</param>
		/// <returns>A comma-separated collecton of "field = value" pairs to update (or "").</returns>
		protected override string GetUpdateColumnsForGroup(int groupNumber)
		{
			string s = base.GetUpdateColumnsForGroup(groupNumber);
			if (s != null && s.Length > 0)
				s += ", ";
			if (groupNumber == 0)
			{
				// RecordNumber is left out of the SET list because it is the key and is used only
				// in the WHERE clause.
				s += "\"BKAcctID\" = ?, \"S50AcctID\" = ?";
			}
			else
			{
				throw new ApplicationException(string.Format("Group {0} is not supported by {1}.", groupNumber.ToString(), GetType().Name));
			}
			return s;
		}

		/// <summary>
		/// This method returns the WHERE clause for use when searching by RecordNumber.
		/// </summary>
		protected override string GetWhereClause()
		{
			string partial = base.GetWhereClause();
			string where = "\"RecordNumber\" = ?";

			// When the base class supplies its own condition, both are wrapped in parentheses and
			// joined with AND, for example "(x) AND (\"RecordNumber\" = ?)".
			if (partial == null || partial.Length == 0)
				partial = where;
			else
				partial = string.Format("({0}) AND ({1})", partial, where);

			return partial;
		}

		#endregion Protected/Private Methods for Database Accessors

		#region Public Static Members

		/// <summary>
		/// Lock object for the singleton.
		/// </summary>
		static private object s_syncRoot = new object();

		/// <summary>
		/// Returns a static DLO of this type.  This is useful for periods of time when caching is invalid.
		/// </summary>
		static public BankAcntIDMapDLO Instance
		{
			get
			{
				// Double-checked locking: the first check skips the lock once created, and the
				// second stops two threads that both saw null from each creating an instance.
				if (sm_DLO == null)
				{
					lock (s_syncRoot)
					{
						if (sm_DLO == null)
						{
							sm_DLO = new BankAcntIDMapDLO();
						}
					}
				}
				return sm_DLO;
			}
		}

		#endregion Public Static Members

		#region Private Members

		/// <summary> 
		/// The staticly allocated DLO.
		/// </summary>
		private static volatile BankAcntIDMapDLO sm_DLO = null;

		#endregion Private Members
	}
    #endregion
}
