using System;
using System.Data;
using System.Collections;

using Pervasive.Data.SqlClient;

using Sage.DALRONO.RALNONO.Framework.DataAccess;
using Sage.DALRONO.RALNONO.Framework.DataTypes;
using Sage.DALRONO.RALNONO.Framework.Common;
using Sage.Zenvato.Common;
using Sage.Zenvato.DataTypes;
using Sage.Zenvato.DataTypes.PropertyEnums;

namespace Sage.Zenvato.DataAccess
{
	/// <summary>
	/// This contains the DLO class for the NotificationAdditionalMessageDLO class.
	/// </summary>
	public class NotificationAdditionalMessageDLO : ZenvatoDLO
	{
		// The table's only property group, which NotificationAdditionalMessageDHO.GetGroupNumber returns.
		public const int MINIVALUES = 0;
		#region Protected Methods

		/// <summary>
		/// This inializes the database object.
		/// </summary>
		protected NotificationAdditionalMessageDLO() {}
		#endregion Protected Methods
		#region Protected Properties
		/// <summary>
		/// This is the name of the table in the database that the object represents.
		/// </summary>
		public override string TableName
		{
			get
			{
				// Holds the optional extra text attached to a business alert notification.
				return "NotificationAddMsg";
			}
		}

		/// <summary>
		/// This is a string describing the primary key (or keys) of the table column.
		/// E.G - If the Primary Key is a GUID called record it would be "Record" or if it is two columns containing
		/// The category and the typeid it will be "Category, TypeId"
		/// </summary>
		public override string PrimaryKeyColumnNames
		{
			get
			{
				return "RecordNumber";
			}
		}
		#endregion Protected Properties

		#region Public Methods

		/// <summary>
		/// This will create the DHO that will hold the fields for each record that is fetched.
		/// </summary>
		/// <returns>The DHO object</returns>
		public override EntityDHO CreateDHO()
		{
			return new NotificationAdditionalMessageDHO();
		}

		/// <summary>
		/// This function returns the appropriate command and command type.
		/// </summary>
		/// <param name="sqlCommand">The sql command string which is assigned the results</param>
		/// <param name="commandType">The sql command type which is assigned the results</param>
		protected override void GetInsertCommandForGroup(out string sqlCommand, out CommandType commandType)
		{
			// Inserts go through a stored procedure so the database can assign RecordNumber and
			// return it as an output parameter.
			sqlCommand = "NtfctonAdditionalMessageInsert";
			commandType = CommandType.StoredProcedure;
		}

		/// <summary>
		/// This function returns a key composed of fields from the records reader
		/// </summary>
		/// <param name="reader">The reader containing the record which the key is to be created from</param>
		/// <returns>The key</returns>
		public override KeyInfoBase GetKeyFromReader(IDataRecord reader) 
		{
			// The enum value is used directly as the column ordinal, so the reader must return
			// RecordNumber at that position.
			int recordNumber = EntityDLO.GetInt32(reader,  (int)NotificationAdditionalMessageProperty.RecordNumber);
			return new KeyInfo<int>(recordNumber);
		}

		/// <summary>
		/// The this converts Zenvato global table enumerations to table column names
		/// </summary>
		/// <param name="value">The enumeration to convert, do not specify the enumeration type</param>
		/// <returns>The column name</returns>
		public override string ColumnNameFromEnum(Enum value)
		{
			string columnName = null;
			switch((NotificationAdditionalMessageProperty)value)
			{
				case NotificationAdditionalMessageProperty.RecordNumber:
					columnName = "RecordNumber";
					break;
				case NotificationAdditionalMessageProperty.AdditionalMessage:
					columnName = "AdditionalMessage";
					break;
			}
			// Unknown values yield null, not an exception.
			return columnName;
		}

		/// <summary>
		/// The Conversion from DHO to database Column names
		/// </summary>
		/// <param name="propertyName">The name of the property to convert, NOTES: case is significant</param>
		/// <returns>The table column name or NULL if none exists</returns>
		public override string ColumnNameFromProperty(string propertyName)
		{
			string columnName = null;
			switch(propertyName)
			{
				case "RecordNumber":
					columnName = "RecordNumber";
					break;
				case "AdditionalMessage":
					columnName = "AdditionalMessage";
					break;
			}
			return columnName;
		}

		/// <summary>
		/// This will append the command parameters to the SQL string.
		/// </summary>
		/// <param name="command">The command to add the parameters to</param>
		/// <param name="parameterName">Name of parameter to create.</param>
		/// <param name="sortOrder">The order of the parameters added</param>
		/// <param name="dho">The DHO to create the parameters from</param>
		/// <returns>A reference to the parameter which was added to the command</returns>
		protected override IDbDataParameter AppendValueParameter(IDbCommand command, string parameterName,
			PropertySortOrder sortOrder, EntityDHO dho)
		{
            var notificationAdditionalMessage = (NotificationAdditionalMessageDHO)dho;
            var param = command.CreateParameter();
			switch((NotificationAdditionalMessageProperty)sortOrder.Property)
			{
				case NotificationAdditionalMessageProperty.RecordNumber: 
					param.Value = notificationAdditionalMessage.RecordNumber; 
					param.DbType = DbType.Int32; 
					break;
				case NotificationAdditionalMessageProperty.AdditionalMessage:
					param.Value = notificationAdditionalMessage.AdditionalMessage;
					param.DbType = DbType.String;
					// Size 500 is the width the message is written with; longer text is cut or
					// rejected by the provider.
					param.Size = 500;
					break;
				default:
					throw new InvalidCastException("Unknown property given.");
			}

			param.ParameterName = parameterName;
			command.Parameters.Add(param);

			return param;
		}

		/// <summary>
		/// Function will look at key and determine what key column names the it refers to.
		/// </summary>
		/// <param name="key">The key to base the key column names on</param>
		/// <returns>The array of key column names</returns>
		protected override string[] LookupKeyColumnNames(KeyInfoBase key)
		{
			string[] keyFields = null;
			if (key is KeyInfo<int>)
			{
				keyFields = new string[] {"RecordNumber"};
			}
			else
			{
				Log.Error(LogFile.LogCategory.Application, "Bad key type given for NotificationAdditionalMessage");
				throw new ArgumentException("Unknown key type", "key");
			}
			return keyFields;
		}

		/// <summary>
		/// Updates DHO with new values after a post change.
		/// </summary>
		/// <param name="groupNumber">The group which needs to be updated.</param>
		/// <param name="dho">the DHO dirty it self with old values.</param>
		/// <param name="command">The command just executed.</param>
		/// <param name="operation">The operation that produced the DHO to be dirty.</param>
		/// <param name="dbOperation">The database operation context containing state bits.</param>
		protected override void PostExecuteCommand(DbOperationType operation, EntityDHO dho, int groupNumber,
			DbOperationContext dbOperation, IDbCommand command)
		{
			base.PostExecuteCommand(operation, dho, groupNumber, dbOperation, command);
			// Only inserts need work here; the new RecordNumber exists only after the stored
			// procedure has run.
			if (operation == DbOperationType.Insert) 
			{
				NotificationAdditionalMessageDHO notificationAdditionalMessage = (NotificationAdditionalMessageDHO) dho;
				switch (groupNumber) 
				{
					case NotificationAdditionalMessageDLO.MINIVALUES:
						if (notificationAdditionalMessage.IsAdded) 
						{
							// The output RecordNumber is the first parameter because
							// AddInsertCommandParametersForDHO adds it first; the base call must
							// add none before it.
							IDbDataParameter parm = ((IList)command.Parameters)[0] as IDbDataParameter;
							if (parm != null) 
							{
                                // Without this copy the DHO keeps record number 0 and its Key
                                // would not find the new row.
                                notificationAdditionalMessage.RecordNumber = Convert.ToInt32(parm.Value);
							}
						}
						break;
				}
			}				
		}

		/// <summary>
		/// Fills DataHiding Object(DHO) with values from the 
		/// </summary>
		/// <param name="record">The record which has all the column values</param>
		/// <param name="groupNumber">The group which needs to be updated.</param>
		/// <param name="baseDHO">The DHO to update</param>
		/// <param name="currentColumn">The last column index the group is on</param>
		protected override void FillDHOFromReader(int groupNumber, IDataRecord record, EntityDHO baseDHO,
			ref int currentColumn)
		{
			base.FillDHOFromReader(groupNumber, record, baseDHO, ref currentColumn);
			NotificationAdditionalMessageDHO dho = (NotificationAdditionalMessageDHO) baseDHO;

			switch (groupNumber) 
			{
				case MINIVALUES:
					// The read order must match the column order in SelectFieldsForGroup.
					dho.RecordNumber        = EntityDLO.GetInt32(record, currentColumn++);
					dho.AdditionalMessage   = EntityDLO.GetString(record, currentColumn++);
					// this is not dirty because we just fetched it from database.
					dho.IsUnchanged   = true; 
					break;
				default:
					throw new System.ApplicationException(string.Format("Group {0} is not supported by {1}.", 
						groupNumber.ToString(), GetType().Name));
			}
		}

		/// <summary>
		/// Allows DLOs to easily customize their implementation of a SELECT SQL command by simply returning the complete fields clause for a group.
		/// For example, if groupNumber is ADDRESS_GROUP then this function might return the following:
		/// <code>"CuAdAds0, CuAdAds1, CuAdAdc0", CuAdAdc1, CuAdAdn0, CuAdAdn1", CuAdZip, CuAdCry, CuAdSta"</code>
		/// </summary>
		/// <param name="groupNumber">The group number identifying which columns to fetch.</param>
		/// <returns>A sql string to select the fields from the database</returns>
		protected override string SelectFieldsForGroup(int groupNumber)
		{
			string selectFields = base.SelectFieldsForGroup(groupNumber);
			if (selectFields != null && selectFields.Length > 0) 
			{
				selectFields += ", ";
			}

			switch (groupNumber) 
			{
				case MINIVALUES:
                    // This order is the read order used by FillDHOFromReader.
                    selectFields += "\"RecordNumber\", \"AdditionalMessage\"";
					break;
				default:
					throw new System.ApplicationException(string.Format("Group {0} is not supported by {1}.",
						groupNumber.ToString(), GetType().Name));
			}

			return selectFields;
		}

		/// <summary>
		/// Some tables need to add default parameters to the database command, before the parameters are added for the DHO
		/// </summary>
		/// <param name="baseDHO">The DHO where we will get the required parameters for the insert from.</param>
		/// <param name="command">The IDbCommand class that will be used to call the sencond stored proc.</param>
		/// <param name="dbOperation">The data base operation context which is used to transport application state/
		/// permissions across lot</param>
		/// <param name="isReusingCmd">Tells you if we are reusing the same command object with it's existing parameters already
		/// populated. If you need a new instance of a parameter then check for this flag.</param>
		protected override void AddInsertCommandParametersForDHO(EntityDHO baseDHO, IDbCommand command,
			DbOperationContext dbOperation, bool isReusingCmd)
		{
			base.AddInsertCommandParametersForDHO(baseDHO, command, dbOperation, isReusingCmd);
			IDbDataParameter param;
			NotificationAdditionalMessageDHO dho = (NotificationAdditionalMessageDHO) baseDHO;

            // Added before the message so it stays at index 0, where PostExecuteCommand looks for
            // the assigned number.
            param = EntityDLO.AddParameter(command, isReusingCmd, ":RecordNumber", DbType.Int32, 0);
            param.Direction = ParameterDirection.Output;

            param = EntityDLO.AddParameter(command, isReusingCmd, ":AdditionalMessage", DbType.String, dho.AdditionalMessage);
        }

		/// <summary>
		/// Method to substitute the queried update parameters by values.
		/// </summary>
		/// <param name="baseDHO">The DHO where we will write the field data to.</param>
		/// <param name="groupNumber">The group number identifying which columns to fetch.</param>
		/// <param name="command">The IDbCommand class that we will add the fetch parameter to.</param>
		/// <param name="dbOperation">The data base operation context which is used to transport application state/
		/// permissions across lot</param>
		/// <param name="isReusingCmd">Whether the command has been used once before.</param>
		protected override void AddUpdateCommandParametersForDHO(int groupNumber, EntityDHO baseDHO,
			IDbCommand command, DbOperationContext dbOperation, bool isReusingCmd)
		{
			base.AddUpdateCommandParametersForDHO(groupNumber, baseDHO, command, dbOperation, isReusingCmd);
			IDbDataParameter param;
			NotificationAdditionalMessageDHO dho = (NotificationAdditionalMessageDHO) baseDHO;
			switch (groupNumber)
			{
				case MINIVALUES:
                    // RecordNumber is the key and is never updated, so only the message is set.
                    param = EntityDLO.AddParameter(command, isReusingCmd, ":AdditionalMessage", DbType.String, dho.AdditionalMessage);
					break;
				default:
					throw new System.ApplicationException(string.Format("Group {0} is not supported by {1}.",
						groupNumber.ToString(), GetType().Name));
			}
		}

		/// <summary>
		/// Method to substitute the queried update('WHERE') parameters by values.
		/// </summary>
		/// <param name="groupNumber">The group number identifying which columns to fetch.</param>
		/// <param name="baseDHO">The DHO where we will write the field data to.</param>
		/// <param name="command">The IDbCommand class that we will add the fetch parameter to.</param>
		/// <param name="dbOperation">The data base operation context which is used to transport application state/
		/// permissions across lot</param>
		/// <param name="isReusingCmd">Whether the command has been used once before.</param>
		protected override void AddUpdateWhereParametersForDHO(int groupNumber, EntityDHO baseDHO, IDbCommand command,
			DbOperationContext dbOperation, bool isReusingCmd)
		{
			base.AddUpdateWhereParametersForDHO(groupNumber, baseDHO, command, dbOperation, isReusingCmd);
			IDbDataParameter param;
            var notificationAdditionalMessage = (NotificationAdditionalMessageDHO)baseDHO;
            // This fills the single placeholder in GetWhereClause, so it must be added after the
            // SET parameters.
            param = EntityDLO.AddParameter(command, isReusingCmd, ":WhRecordNumber", DbType.Int32, notificationAdditionalMessage.RecordNumber);
		}

		/// <summary>
		/// This generate a comma delimited string of column names and sql parameter place holders.
		/// </summary>
		/// <param name="groupNumber">The group number identifying which columns to fetch.</param>
		/// <returns>The string of column names and place holders.</returns>
		protected override string GetUpdateColumnsForGroup(int groupNumber)
		{
			string selectFields = base.GetUpdateColumnsForGroup(groupNumber);
			if (selectFields != null && selectFields.Length > 0) 
			{
				selectFields += ", ";
			}

			switch (groupNumber)
			{
				case MINIVALUES:
					// One placeholder, filled by the parameter added in
					// AddUpdateCommandParametersForDHO.
					selectFields += "\"AdditionalMessage\" = ?";
					break;
				default:
					throw new System.ApplicationException(string.Format("Group {0} is not supported by {1}.",
						groupNumber.ToString(), GetType().Name));
			}

			return selectFields;
		}

		/// <summary>
		/// This will determine the where clause to append to a specific command string.
		/// </summary>
		/// <returns>The where clause</returns>
		protected override string GetWhereClause()
		{
			string where = base.GetWhereClause();
			string myWhere = "\"RecordNumber\" = ?";

			if (where == null || where.Length == 0)
			{
				where = myWhere;
			}
			else
			{
				where = string.Format("({0}) AND ({1})", where, myWhere);
			}

			return where;
		}
		#endregion Public Methods
		#region Singleton Implementation
		/// <summary>
		/// The DLO instance
		/// </summary>
		public static NotificationAdditionalMessageDLO Instance
		{
			get
			{
				// Double-Checked Locking for thread-safe lazy initialization of DLO singleton
				if (s_DLO == null)
				{
					lock(s_syncRoot)
					{
						// s_DLO might have been created while getting lock
						if (s_DLO == null)
						{
							s_DLO = new NotificationAdditionalMessageDLO();
						}
					}
				}

				return s_DLO;
			}
		}
		private static volatile NotificationAdditionalMessageDLO s_DLO = null;
		// object used for mutex lock
		private static object s_syncRoot = new object();
		#endregion Singleton Implementation
	}
}
