using System;
using System.Data;
using Sage.Zenvato.DataTypes;
using Sage.Zenvato.DataTypes.PropertyEnums;
using Sage.DALRONO.RALNONO.Framework.Common;
using Sage.DALRONO.RALNONO.Framework.DataAccess;
using Sage.DALRONO.RALNONO.Framework.DataTypes;

namespace Sage.Zenvato.DataAccess
{
	/// <summary>
	/// Data layer object for the Alerts table.
	/// </summary>
	public class AlertsDLO : ZenvatoDLO
	{
		#region Constructors and Singleton Instance

		/// <summary>
		///  Constructor implemented as protected to allow inheritance by derived classes
		/// </summary>
		protected AlertsDLO()
		{
		}
		
        
		/// <summary>
		/// Instance - Return the One and Only AlertsDLO Instance
		/// </summary>
		public static AlertsDLO  Instance
		{
            get
            {
                // The first null check skips the lock once the instance exists; s_DLO is volatile
                // so a thread that sees it non-null also sees a fully constructed object.
                if(s_DLO == null)
                {
                    lock (s_syncRoot)
                    {
                        // Checked again inside the lock because another thread may have created
                        // the instance while this one waited for s_syncRoot.
                        if(s_DLO == null)
                        {
                            // NOTE: If a DLO constructor ever contains any custom (non-default)
                            //	     activity, the DLO should either force this call to use reflection
                            //		 ('Activator.CreateInstance') or provide its own separate creation
                            //		 method directly.
                            s_DLO = new AlertsDLO();
                        }
                    }
                }
                return s_DLO;
            }
		}
		#endregion		

		#region ZenvatoDLO Overridden Abstract Methods		

		/// <summary>
		/// Table Name
		/// </summary>
		public override string TableName
		{
			get
			{
				return "Alerts";
			}
		}

		/// <summary>
		/// Revision Column Name(s)
		/// </summary>
		public override string RevisionColumnNames
		{
			get
			{
				// Must match the revision column used in the WHERE clause and the update
				// assignments, or the optimistic revision check compares the wrong column.
				return "LastUpdateCounter";
			}		
		}
		
		/// <summary>
		/// Create a New DHO
		/// </summary>
		/// <returns>An Instance of a DHO</returns>
		public override EntityDHO CreateDHO()
		{
			return new AlertsDHO();
		}

		/// <summary>
		///  Gets the DLO Column Name from a Given Enumeration Value
		/// </summary>
		/// <param name="value">The Enumeration Value</param>
		/// <returns>The corresponding Database Column Name</returns>
		public override string ColumnNameFromEnum(Enum value)
		{
			
			string column = null;

			// The cast assumes the caller passes an AlertsProperty; any value with no case below
			// leaves column null, so callers must handle a null result.
			switch ((AlertsProperty)value)
			{
				case AlertsProperty.AlertNum:
					column = "AlertNum";
					break;
				case AlertsProperty.AlertType:
					column = "AlertType";
					break;
				case AlertsProperty.Amount:
					column = "Amount";
					break;
				case AlertsProperty.ApplyType:
					column = "ApplyType";
					break;
				case AlertsProperty.Bcc:
					column = "Bcc";
					break;
				case AlertsProperty.BudgetGuid:
					column = "BudgetGuid";
					break;
				case AlertsProperty.Cc:
					column = "Cc";
					break;
				case AlertsProperty.ConditionType:
					column = "ConditionType";
					break;
				case AlertsProperty.FromAccount:
					column = "FromAccount";
					break;
				// The property is Guid but the stored column is upper-case GUID; the same applies
				// in every SQL string in this class.
				case AlertsProperty.Guid:
					column = "GUID";
					break;
				case AlertsProperty.IncludeNote:
					column = "IncludeNote";
					break;
				case AlertsProperty.IncludeStandardMsg:
					column = "IncludeStandardMsg";
					break;
				case AlertsProperty.Note:
					column = "Note";
					break;
				// Revision has no column of its own; it is kept in LastUpdateCounter.
				case AlertsProperty.Revision:
					column = "LastUpdateCounter";
					break;
				case AlertsProperty.SendEmail:
					column = "SendEmail";
					break;
				case AlertsProperty.Subject:
					column = "Subject";
					break;
				// The column carries a trailing underscore, presumably so it does not clash with a
				// reserved word; keep this spelling in every SQL string and parameter name.
				case AlertsProperty.To:
					column = "To_";
					break;
				case AlertsProperty.ToAccount:
					column = "ToAccount";
					break;
			}

			return column;
		}

        /// <summary>
        /// Gets the DLO column name from a given property name.
        /// </summary>
        /// <param name="propertyName">The property name.</param>
        /// <returns>The DLO column.</returns>
        /// <remarks>
        /// We do this as a second source instead of reflection based on the DLO's enums because it
        /// is significantly faster. Reflection on basic objects can actually be quicker to do, but
        /// we see so much potential variation in how our customers use the customization API that
        /// we decided to expedite it with a direct map.
        /// </remarks>
        public override string ColumnNameFromProperty(string propertyName)
        {
            // This switch must stay in step with ColumnNameFromEnum; an unknown or differently
            // cased name returns null rather than throwing.
            switch (propertyName)
            {
                case "AlertNum":
                    return "AlertNum";

                case "AlertType":
                    return "AlertType";

                case "Amount":
                    return "Amount";

                case "ApplyType":
                    return "ApplyType";

                case "Bcc":
                    return "Bcc";

                case "BudgetGuid":
                    return "BudgetGuid";

                case "Cc":
                    return "Cc";

                case "ConditionType":
                    return "ConditionType";

                case "FromAccount":
                    return "FromAccount";

                case "Guid":
                    return "GUID";

                case "IncludeNote":
                    return "IncludeNote";

                case "IncludeStandardMsg":
                    return "IncludeStandardMsg";

                case "Note":
                    return "Note";

                case "Revision":
                    return "LastUpdateCounter";

                case "SendEmail":
                    return "SendEmail";

                case "Subject":
                    return "Subject";

                case "To":
                    return "To_";

                case "ToAccount":
                    return "ToAccount";

            }

            return null;
        }
		#endregion

		#region ADO.NET Methods
		/// <summary>
		/// Appends a Parameter Value by Converting the Value to the Correct Type and
		///	Add that to the command.
		/// </summary>
		/// <param name="command">The Command To Add the Parameter to</param>
		/// <param name="parameterName">System Defined Parameter Name</param>
		/// <param name="sortOrder">Sort Order to Get Property Value From CDO</param>
		/// <param name="dho">DHO To Get Property Value From</param>
		/// <returns>A New Parameter</returns>
		/// <exception cref="InvalidCastException">Thrown when a given Property Type cannot be converted to a System Type</exception>
		protected override IDbDataParameter AppendValueParameter(IDbCommand command, string parameterName, PropertySortOrder sortOrder, EntityDHO dho)
		{
			
			AlertsDHO entity = ((AlertsDHO) dho);
			
			IDbDataParameter parameter = command.CreateParameter();
			
			// Unlike the column-name lookups, an unlisted property throws here instead of
			// returning null.
			switch ((AlertsProperty)sortOrder.Property)
			{

				case AlertsProperty.AlertNum:
					parameter.Value = entity.AlertNum;
					parameter.DbType = System.Data.DbType.UInt16;
					break;
				case AlertsProperty.AlertType:
					parameter.Value = entity.AlertType;
					parameter.DbType = System.Data.DbType.UInt16;
					break;
				case AlertsProperty.Amount:
					parameter.Value = entity.Amount;
					parameter.DbType = System.Data.DbType.Decimal;
					// Precision 39 and scale 19 leave 20 digits before the decimal point; the
					// insert and update parameter lists set the same values and must be kept in
					// step.
					parameter.Precision = 39;
					parameter.Scale = 19;
					break;
				case AlertsProperty.ApplyType:
					parameter.Value = entity.ApplyType;
					parameter.DbType = System.Data.DbType.UInt16;
					break;
				case AlertsProperty.Bcc:
					parameter.Value = entity.Bcc;
					parameter.DbType = System.Data.DbType.String;
					// These sizes limit the parameter length and should match the column widths:
					// 2000 for recipient lists and notes, 500 for the subject, 20 for account
					// numbers.
					parameter.Size = 2000;
					break;
				case AlertsProperty.BudgetGuid:
					parameter.Value = entity.BudgetGuid.ToByteArray();
					parameter.DbType = System.Data.DbType.Binary;
					parameter.Size = 16;
					break;
				case AlertsProperty.Cc:
					parameter.Value = entity.Cc;
					parameter.DbType = System.Data.DbType.String;
					parameter.Size = 2000;
					break;
				case AlertsProperty.ConditionType:
					parameter.Value = entity.ConditionType;
					parameter.DbType = System.Data.DbType.UInt16;
					break;
				case AlertsProperty.FromAccount:
					parameter.Value = entity.FromAccount;
					parameter.DbType = System.Data.DbType.String;
					parameter.Size = 20;
					break;
				case AlertsProperty.Guid:
					parameter.Value = entity.Guid.ToByteArray();
					parameter.DbType = System.Data.DbType.Binary;
					parameter.Size = 16;
					break;
				case AlertsProperty.IncludeNote:
					parameter.Value = entity.IncludeNote;
					parameter.DbType = System.Data.DbType.Byte;
					break;
				case AlertsProperty.IncludeStandardMsg:
					parameter.Value = entity.IncludeStandardMsg;
					parameter.DbType = System.Data.DbType.Byte;
					break;
				case AlertsProperty.Note:
					parameter.Value = entity.Note;
					parameter.DbType = System.Data.DbType.String;
					parameter.Size = 2000;
					break;
				case AlertsProperty.Revision:
					parameter.Value = entity.Revision;
					parameter.DbType = System.Data.DbType.UInt32;
					break;
				case AlertsProperty.SendEmail:
					parameter.Value = entity.SendEmail;
					parameter.DbType = System.Data.DbType.Byte;
					break;
				case AlertsProperty.Subject:
					parameter.Value = entity.Subject;
					parameter.DbType = System.Data.DbType.String;
					parameter.Size = 500;
					break;
				case AlertsProperty.To:
					parameter.Value = entity.To;
					parameter.DbType = System.Data.DbType.String;
					parameter.Size = 2000;
					break;
				case AlertsProperty.ToAccount:
					parameter.Value = entity.ToAccount;
					parameter.DbType = System.Data.DbType.String;
					parameter.Size = 20;
					break;
				default:
					throw new InvalidCastException("Unknown property given.");
			}
				
			parameter.ParameterName = parameterName;
			command.Parameters.Add(parameter);

			return parameter;
		}
		#endregion


		#region ZenvatoDLO Overridden Methods
		/// <summary>
		/// Table Key Column Name(s) for the Given Key Type
		/// </summary>
		/// <param name="key">Key Info of Object Type to Get Columns For</param>
		/// <returns>Array of Key Column Names in Primary Key Index Order</returns>
		protected override string[] LookupKeyColumnNames(KeyInfoBase key)
		{
			// The inner null checks always succeed because columns is only assigned inside them.
			string[] columns = null;

			// A UInt16 key looks up by AlertNum and a Guid key by GUID; any other key type is
			// logged as fatal and rejected.
			if (key is KeyInfo<UInt16>)
			{
				if (null == columns)
					columns = new string[] {"AlertNum"};
			}
			else if (key is KeyInfo<Guid>)
			{
				if (null == columns)
					columns = new string[] {"GUID"};
			}
			else
			{
				Log.Error(LogFile.LogCategory.Fatal, "Bad key type given for Alerts");
				throw new ArgumentException("Unknown key type", "key");
			}

			return columns;
		}

		/// <summary>
		/// Intialize DHO Properties from the given DataReader Column Values
		/// </summary>
		/// <param name="groupNumber">group number to initialize. 0 is ALWAYS the base/main group.</param>
		/// <param name="record">DataReader Column Values</param>
		/// <param name="baseDHO">DHO to Populate</param>
		/// <param name="currentColumn">Index of the next column to read</param>
		protected override void FillDHOFromReader(int groupNumber, IDataRecord record, EntityDHO baseDHO, ref int currentColumn)
		{
			// The base class reads its own columns first and advances currentColumn, so the reads
			// below start after them.
			base.FillDHOFromReader(groupNumber, record, baseDHO, ref currentColumn);

			AlertsDHO dho = (AlertsDHO) baseDHO;

			if (0 == groupNumber)
			{
				// These reads follow the column order in SelectFieldsForGroup exactly; adding,
				// removing or reordering a column in one place without the other shifts every
				// later value.
				dho.AlertNum = GetUInt16(record, currentColumn++);
				dho.AlertType = GetUInt16(record, currentColumn++);
				dho.Amount = GetDecimal(record, currentColumn++);
				dho.ApplyType = GetUInt16(record, currentColumn++);
				dho.Bcc = GetString(record, currentColumn++);
				dho.BudgetGuid = GetGuid(record, currentColumn++);
				dho.Cc = GetString(record, currentColumn++);
				dho.ConditionType = GetUInt16(record, currentColumn++);
				dho.FromAccount = GetString(record, currentColumn++);
				dho.Guid = GetGuid(record, currentColumn++);
				dho.IncludeNote = GetBooleanByte(record, currentColumn++);
				dho.IncludeStandardMsg = GetBooleanByte(record, currentColumn++);
				dho.Note = GetString(record, currentColumn++);
				// The stored counter goes into MyRevision so a later update can compare it against
				// the row.
				dho.MyRevision.RevisionNumber = GetUInt32( record, currentColumn++ );
				dho.SendEmail = GetBooleanByte(record, currentColumn++);
				dho.Subject = GetString(record, currentColumn++);
				dho.To = GetString(record, currentColumn++);
				dho.ToAccount = GetString(record, currentColumn++);
				// Set last so that the assignments above do not leave a freshly loaded object
				// marked as changed.
				dho.IsUnchanged = true;
			}
            else
            {
                throw new ApplicationException(string.Format("Group {0} is not supported by {1}.", groupNumber.ToString(),
                    this.GetType().Name));
            }

		}

		/// <summary>
		///  Gets the Field Names from the Database for a Given Group
		/// </summary>
		/// <param name="groupNumber">Group Number</param>
		/// <returns>Column Names</returns>
		protected override string SelectFieldsForGroup(int groupNumber)
		{
			string columns = base.SelectFieldsForGroup(groupNumber);
			if ( ! string.IsNullOrEmpty( columns ) )
			{
				columns += ", ";
			}

			if (0 == groupNumber)
			{
				// Kept in alphabetical order, with LastUpdateCounter where Revision would sort, to
				// match the reads in FillDHOFromReader.
				columns += "\"AlertNum\", \"AlertType\", \"Amount\", \"ApplyType\", \"Bcc\", \"BudgetGuid\", \"Cc\", \"ConditionType\", \"FromAccount\", \"GUID\", \"IncludeNote\", \"IncludeStandardMsg\", \"Note\", \"LastUpdateCounter\", \"SendEmail\", \"Subject\", \"To_\", \"ToAccount\"";
			}
            else
            {
                throw new ApplicationException(string.Format("Group {0} is not supported by {1}.", groupNumber.ToString(),
                    this.GetType().Name));
            }

			return columns;
		}


		/// <summary>
		/// AddInsertCommandParametersForDHO
		/// </summary>
		/// <param name="baseDHO">EntityDHO</param>
		/// <param name="command">IDbCommand</param>
		/// <param name="dbOperation">DbOperationContext</param>
		/// <param name="isReusingCmd">bool</param>
		protected override void AddInsertCommandParametersForDHO(EntityDHO baseDHO, IDbCommand command, DbOperationContext dbOperation, bool isReusingCmd)
		{
			base.AddInsertCommandParametersForDHO(baseDHO, command, dbOperation, isReusingCmd);

			IDbDataParameter parameter = null;
			AlertsDHO entity = (AlertsDHO) baseDHO;

			// The "parameter =" assignments are only used for Amount's precision and scale; the
			// binding order still matters for positional "?" markers.
			parameter = EntityDLO.AddParameter(command, isReusingCmd, ":AlertNum", System.Data.DbType.UInt16, entity.AlertNum);
			parameter = EntityDLO.AddParameter(command, isReusingCmd, ":ApplyType", System.Data.DbType.UInt16, entity.ApplyType);
			parameter = EntityDLO.AddParameter(command, isReusingCmd, ":FromAccount", System.Data.DbType.String, entity.FromAccount);
			parameter = EntityDLO.AddParameter(command, isReusingCmd, ":ToAccount", System.Data.DbType.String, entity.ToAccount);
			parameter = EntityDLO.AddParameter(command, isReusingCmd, ":AlertType", System.Data.DbType.UInt16, entity.AlertType);
			parameter = EntityDLO.AddGuidParameter(command, isReusingCmd, ":GUID", entity.Guid);
			parameter = EntityDLO.AddParameter(command, isReusingCmd, ":ConditionType", System.Data.DbType.UInt16, entity.ConditionType);
			parameter = EntityDLO.AddParameter(command, isReusingCmd, ":Amount", System.Data.DbType.Decimal, entity.Amount);
			parameter.Precision = 39;
			parameter.Scale = 19;
			parameter = EntityDLO.AddParameter(command, isReusingCmd, ":SendEmail", System.Data.DbType.Byte, entity.SendEmail);
			parameter = EntityDLO.AddParameter(command, isReusingCmd, ":IncludeStandardMsg", System.Data.DbType.Byte, entity.IncludeStandardMsg);
			parameter = EntityDLO.AddParameter(command, isReusingCmd, ":IncludeNote", System.Data.DbType.Byte, entity.IncludeNote);
			parameter = EntityDLO.AddParameter(command, isReusingCmd, ":Subject", System.Data.DbType.String, entity.Subject);
			parameter = EntityDLO.AddParameter(command, isReusingCmd, ":To_", System.Data.DbType.String, entity.To);
			parameter = EntityDLO.AddParameter(command, isReusingCmd, ":Cc", System.Data.DbType.String, entity.Cc);
			parameter = EntityDLO.AddParameter(command, isReusingCmd, ":Bcc", System.Data.DbType.String, entity.Bcc);
			parameter = EntityDLO.AddParameter(command, isReusingCmd, ":Note", System.Data.DbType.String, entity.Note);
			// A new row is stored with the in-memory revision plus one, e.g. 0 becomes 1.
			parameter = EntityDLO.AddParameter(command, isReusingCmd, ":LastUpdateCounter", System.Data.DbType.UInt32, entity.MyRevision.RevisionNumber + 1);
			parameter = EntityDLO.AddGuidParameter(command, isReusingCmd, ":BudgetGuid", entity.BudgetGuid);
		}

		/// <summary>
		/// AddUpdateCommandParametersForDHO
		/// </summary>
		/// <param name="groupNumber">int</param>
		/// <param name="baseDHO">EntityDHO</param>
		/// <param name="command">IDbCommand</param>
		/// <param name="dbOperation">DbOperationContext</param>
		/// <param name="isReusingCmd">bool</param>
		protected override void AddUpdateCommandParametersForDHO(int groupNumber, EntityDHO baseDHO, IDbCommand command, DbOperationContext dbOperation, bool isReusingCmd)
		{
			base.AddUpdateCommandParametersForDHO(groupNumber, baseDHO, command, dbOperation, isReusingCmd);

			IDbDataParameter parameter = null;
			AlertsDHO entity = (AlertsDHO) baseDHO;

			// The order must match the "?" markers in GetUpdateColumnsForGroup, because positional
			// parameters are bound by order and not by name.
			if (0 == groupNumber)
			{
				parameter = EntityDLO.AddParameter(command, isReusingCmd, ":AlertNum", System.Data.DbType.UInt16, entity.AlertNum);
				parameter = EntityDLO.AddParameter(command, isReusingCmd, ":ApplyType", System.Data.DbType.UInt16, entity.ApplyType);
				parameter = EntityDLO.AddParameter(command, isReusingCmd, ":FromAccount", System.Data.DbType.String, entity.FromAccount);
				parameter = EntityDLO.AddParameter(command, isReusingCmd, ":ToAccount", System.Data.DbType.String, entity.ToAccount);
				parameter = EntityDLO.AddParameter(command, isReusingCmd, ":AlertType", System.Data.DbType.UInt16, entity.AlertType);
				parameter = EntityDLO.AddGuidParameter(command, isReusingCmd, ":GUID", entity.Guid);
				parameter = EntityDLO.AddParameter(command, isReusingCmd, ":ConditionType", System.Data.DbType.UInt16, entity.ConditionType);
				parameter = EntityDLO.AddParameter(command, isReusingCmd, ":Amount", System.Data.DbType.Decimal, entity.Amount);
				parameter.Precision = 39;
				parameter.Scale = 19;
				parameter = EntityDLO.AddParameter(command, isReusingCmd, ":SendEmail", System.Data.DbType.Byte, entity.SendEmail);
				parameter = EntityDLO.AddParameter(command, isReusingCmd, ":IncludeStandardMsg", System.Data.DbType.Byte, entity.IncludeStandardMsg);
				parameter = EntityDLO.AddParameter(command, isReusingCmd, ":IncludeNote", System.Data.DbType.Byte, entity.IncludeNote);
				parameter = EntityDLO.AddParameter(command, isReusingCmd, ":Subject", System.Data.DbType.String, entity.Subject);
				parameter = EntityDLO.AddParameter(command, isReusingCmd, ":To_", System.Data.DbType.String, entity.To);
				parameter = EntityDLO.AddParameter(command, isReusingCmd, ":Cc", System.Data.DbType.String, entity.Cc);
				parameter = EntityDLO.AddParameter(command, isReusingCmd, ":Bcc", System.Data.DbType.String, entity.Bcc);
				parameter = EntityDLO.AddParameter(command, isReusingCmd, ":Note", System.Data.DbType.String, entity.Note);
				// The current revision is passed unchanged; the SQL "?+1" makes the stored value
				// one higher, e.g. 5 is written as 6.
				parameter = EntityDLO.AddParameter(command, isReusingCmd, ":LastUpdateCounter", System.Data.DbType.UInt32, entity.MyRevision.RevisionNumber);
				parameter = EntityDLO.AddGuidParameter(command, isReusingCmd, ":BudgetGuid", entity.BudgetGuid);
			}
            else
            {
                throw new ApplicationException(string.Format("Group {0} is not supported by {1}.", groupNumber.ToString(),
                    this.GetType().Name));
            }

		}

		/// <summary>
		/// AddUpdateWhereParametersForDHO
		/// </summary>
		/// <param name="groupNumber">The Group for which parameters should be added</param>
		/// <param name="baseDHO">EntityDHO</param>
		/// <param name="command">IDbCommand</param>
		/// <param name="dbOperation">DbOperationContext</param>
		/// <param name="isReusingCmd">bool</param>
		protected override void AddUpdateWhereParametersForDHO(int groupNumber, EntityDHO baseDHO, IDbCommand command, DbOperationContext dbOperation, bool isReusingCmd)
		{
			base.AddUpdateWhereParametersForDHO(groupNumber, baseDHO, command, dbOperation, isReusingCmd);

			IDbDataParameter parameter = null;
			AlertsDHO entity = (AlertsDHO) baseDHO;
			uint lastRevision = entity.MyRevision.RevisionNumber;

			// The WHERE parameters follow the update parameters and must match the
			// GUID-then-counter order in GetWhereClause.
			parameter = EntityDLO.AddGuidParameter(command, isReusingCmd, ":WhGUID", entity.Guid);

			// isUpdated counts as group 1 and other groups will increment the revision counter
			if (0 < groupNumber)
				lastRevision += 1;

			// The update only matches if the row still has the revision this object read, so a
			// concurrent edit leaves no row updated. For example, with stored revision 5, group 0
			// compares against 5, and a later group compares against 6 because the group 0 update
			// has already raised it.
			parameter = EntityDLO.AddParameter(command, isReusingCmd, ":WhLastUpdateCounter", System.Data.DbType.UInt32, lastRevision);
		}

		/// <summary>
		/// GetUpdateColumnsForGroup
		/// </summary>
		/// <param name="groupNumber">Group Number</param>
		/// <returns>Update column assignments</returns>
		protected override string GetUpdateColumnsForGroup(int groupNumber)
		{
			string columns = base.GetUpdateColumnsForGroup(groupNumber);
			if ( ! string.IsNullOrEmpty( columns ) )
			{
				columns += ", ";
			}

			if (0 == groupNumber)
			{
				// "?+1" raises the stored counter by one during the update itself; this order must
				// match AddUpdateCommandParametersForDHO.
				columns += "\"AlertNum\" = ?, \"ApplyType\" = ?, \"FromAccount\" = ?, \"ToAccount\" = ?, \"AlertType\" = ?, \"GUID\" = ?, \"ConditionType\" = ?, \"Amount\" = ?, \"SendEmail\" = ?, \"IncludeStandardMsg\" = ?, \"IncludeNote\" = ?, \"Subject\" = ?, \"To_\" = ?, \"Cc\" = ?, \"Bcc\" = ?, \"Note\" = ?, \"LastUpdateCounter\" = ?+1, \"BudgetGuid\" = ?";
			}
			else
			{
				throw new ApplicationException(string.Format("Group {0} is not supported by {1}.", groupNumber.ToString(),
					this.GetType().Name));
			}

			return columns;
		}

		/// <summary>
		/// GetWhereClause
		/// </summary>
		/// <returns>Where clause</returns>
		protected override string GetWhereClause()
		{
			string whereClauseKeys = base.GetWhereClause();
			string revision = "\"GUID\" = ? AND \"LastUpdateCounter\" = ?";
			// An empty base clause leaves only the revision condition; otherwise both are wrapped
			// in parentheses so AND binds correctly.
			if ( string.IsNullOrEmpty( whereClauseKeys ) )
			{
				whereClauseKeys = revision;
			}
			else
			{
				whereClauseKeys = string.Format("({0}) AND ({1})", whereClauseKeys, revision);			
			}

			return whereClauseKeys;
		}


		#endregion

		#region Instance Variables
		private static volatile AlertsDLO s_DLO;
		private static object s_syncRoot = new object();
		#endregion

					
	}
}
