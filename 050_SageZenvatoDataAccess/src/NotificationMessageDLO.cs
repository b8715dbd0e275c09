/*
 * Maps notification message entities to and from the NotificationMsg table. A record number is its
 * identity, and each entity carries one text message. The shared base class drives each operation,
 * and this class supplies the table-specific pieces in an order that must agree with each other.
 * SelectFieldsForGroup lists columns in the exact order FillDHOFromReader reads them. The update
 * SET text pairs with its value parameters, and GetWhereClause pairs with the where parameter,
 * because placeholders are positional "?" marks. After an insert, PostExecuteCommand copies the
 * database-generated record number back into the entity. A single shared instance is reached
 * through Instance.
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
	/// Implements the DataLayerObject for the NotificationMessage entity. 
	/// This object knows how to create a NotificationMessageDHO, look up its key in the database, and create new NotificationMessageDHOs
	/// from data retrieved from the database. 
	///  </p>
	///  <p>
	/// A NotificationMessage provides methods use to access the nonstandard functions:
	/// Select, Insert, Update and Delete to the database table underlying the 
	/// NotificationMessage entity.
	///  </p>
	/// </summary>
    	
	
	public class  NotificationMessageDLO : ZenvatoDLO 
	{
		/// <summary>
		/// Maximum message length in characters. It sizes the Message parameter and bounds the
		/// length of string lookup keys in ValidateKeyLengths.
		/// </summary>
		private const uint LENGTH_MESSAGE = 100;

        /// <summary>
        /// Protected constructor so it can only be constructed by derived classes..
        /// </summary>
        protected NotificationMessageDLO()
        {
        }

		/// <summary>
		/// Physical table name; the base class builds the generated SQL from it.
		/// </summary>
		public override string TableName
		{
            get { return "NotificationMsg"; }
		}

        public override string PrimaryKeyColumnNames
        {
            get { return  "RecordNumber"; }
        }


        public override EntityDHO CreateDHO()
        {
            return new NotificationMessageDHO();
        }


        /// <summary>
        /// Builds an integer key from column 0 only, so any reader passed here must have the record
        /// number as its first column.
        /// </summary>
        public override KeyInfoBase GetKeyFromReader(IDataRecord reader)
        {
			int dataValue = EntityDLO.GetInt32(reader, 0);
			return new KeyInfo<int>(dataValue);
       	}

		/// <summary>
		/// Maps a property enum value to its column name; a value with no case returns null rather
		/// than throwing.
		/// </summary>
		public override string ColumnNameFromEnum(Enum value)
		{
			string columnName = null;
			switch((NotificationMessageProperty)value)
			{
				case NotificationMessageProperty.RecordNumber:
                    columnName = "RecordNumber";
					break;
				case NotificationMessageProperty.Message:
                    columnName = "Message";
					break;
			}
			return columnName;
		}
		
		/// <summary>
		/// Same mapping keyed by property name text; an unmatched name, including a wrong-case one,
		/// returns null.
		/// </summary>
		public override string ColumnNameFromProperty(string propertyName)
		{
			string columnName = null;
			switch(propertyName)
			{
				case "RecordNumber":
                    columnName = "RecordNumber";
					break;
				case "Message":
                    columnName = "Message";
					break;
			}
			return columnName;
		}
			
		/// <summary>
		/// Builds one typed parameter holding the entity's current value of the sorted property and
		/// adds it to the command. The parameter is returned so the caller can use it when paging
		/// or comparing against that value.
		/// </summary>
		protected override IDbDataParameter AppendValueParameter(
			IDbCommand command, 
			string parameterName, 
			PropertySortOrder sortOrder, 
			EntityDHO dho)
		{
			NotificationMessageDHO zenvatoDHO = (NotificationMessageDHO)dho;
			IDbDataParameter parameter = command.CreateParameter();
			
			switch((NotificationMessageProperty)sortOrder.Property)
			{
				case NotificationMessageProperty.RecordNumber:
					parameter.Value = zenvatoDHO.RecordNumber;
					parameter.DbType = DbType.Int32;
					break;
				case NotificationMessageProperty.Message:
					parameter.Value = zenvatoDHO.Message;
					parameter.DbType = DbType.String;
					// Sizing the string parameter to 100 keeps it consistent with the key length
					// limit below.
					parameter.Size = (int)LENGTH_MESSAGE;
					break;
				default:
					// Any property other than the two mapped ones is rejected here instead of
					// producing an untyped parameter.
					throw new System.InvalidCastException("Unknown property given.");
			}
			
			parameter.ParameterName = parameterName;
			command.Parameters.Add(parameter);
			
			return parameter;
		}
		
        /// <summary>
        /// The key's generic type picks the lookup column: an int key searches RecordNumber, and a
        /// string key searches Message. Any other key type is logged and then rejected.
        /// </summary>
        protected override string[] LookupKeyColumnNames(KeyInfoBase key)
        {
            string[] names = null;
            // Do we have proper key type and number?
            if (key is KeyInfo<int>)
            {
                names = new string[] { "RecordNumber" };
            }
            else if (key is KeyInfo<string>)
            {
                names = new string[] { "Message" };
            }
			else
			{
                Log.Error(LogFile.LogCategory.System, "Bad key type given for NotificationMessage");
                throw new System.ArgumentException("Unknown key type", "key");
			}
            return names;
        }

		/// <summary>
		/// Rejects string keys longer than LENGTH_MESSAGE before they reach the database. For
		/// example, a 101-character Message key yields false, while an int key has no Message
		/// column and stays valid.
		/// </summary>
		protected override bool ValidateKeyLengths(KeyInfoBase key)
		{
			bool isValid = true;
			string[] columns = LookupKeyColumnNames(key);


			for (int columnIndex = 0; columnIndex < columns.Length; columnIndex++)
			{
				string column = columns[columnIndex];

				if (column == "Message")
				{
					string columnValue;

					columnValue = key.KeyValue(columnIndex) as string;
					// Compares against the uint constant, so the int length is widened before the
					// comparison.
					isValid = columnValue.Length <= NotificationMessageDLO.LENGTH_MESSAGE;
				}

				if (!isValid)
					break;
			}

			return isValid;
		}
		
		/// <summary>
		/// Runs after the base handling of each executed command, and only acts on a group 0 insert
		/// of a newly added entity.
		/// </summary>
		protected override void PostExecuteCommand(DbOperationType operation, EntityDHO dho, int groupNumber, DbOperationContext dbOperation, IDbCommand command)
		{
			base.PostExecuteCommand(operation, dho, groupNumber, dbOperation, command);
			if(operation == DbOperationType.Insert)
			{
				NotificationMessageDHO zenvatoDHO = (NotificationMessageDHO)dho;
				if(groupNumber == 0)
				{
					if(zenvatoDHO.IsAdded)
					{
						// Reads the value at index 0 of the parameter collection. In
						// AddInsertCommandParametersForDHO the output :RecordNumber is the first
						// parameter this class adds, so the index matches it only while the base
						// call adds nothing ahead of it.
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
		/// Reads this entity's columns starting where the base class stopped, advancing
		/// currentColumn once per column. The read order must match SelectFieldsForGroup. Any group
		/// other than 0 throws.
		/// </summary>
		protected override void FillDHOFromReader(int groupNumber, IDataRecord record, EntityDHO baseDHO, ref int currentColumn)
		{
			base.FillDHOFromReader(groupNumber, record, baseDHO, ref currentColumn);
			NotificationMessageDHO zenvatoDHO = (NotificationMessageDHO)baseDHO;
			
			if(groupNumber == 0)
			{
				zenvatoDHO.RecordNumber = EntityDLO.GetInt32(record, currentColumn++);
				zenvatoDHO.Message = EntityDLO.GetString(record, currentColumn++);

				// Marks the freshly loaded entity unchanged so that values just read are not
				// treated as pending edits.
				zenvatoDHO.IsUnchanged = true;
			}
			else
			{
				throw new ApplicationException(String.Format("Group {0} is not supported by {1}.", 
					groupNumber.ToString(), this.GetType().Name));
			}
		}
		
		/// <summary>
		/// Appends this entity's columns to any base columns, adding a comma separator only when
		/// the base returned text. For example, an empty base gives "RecordNumber", "Message".
		/// </summary>
		protected override string SelectFieldsForGroup(int groupNumber)
		{
			string fields = base.SelectFieldsForGroup(groupNumber);
			if(fields != null && fields.Length > 0) 
				fields += ", ";
			
			if(groupNumber == 0) 			
			{
				fields += "\"RecordNumber\", \"Message\"";
			}
			else
			{
				throw new ApplicationException(String.Format("Group {0} is not supported by {1}.", 
					groupNumber.ToString(), this.GetType().Name));
			}
			
			return fields;
		}
		
		/// <summary>
		/// Insert parameters: an output slot for the generated record number, followed by the
		/// message value.
		/// </summary>
		protected override void AddInsertCommandParametersForDHO(EntityDHO baseDHO, IDbCommand command, DbOperationContext dbOperation, bool isReusingCmd)
		{
			base.AddInsertCommandParametersForDHO(baseDHO, command, dbOperation, isReusingCmd);
			IDbDataParameter parm;
			NotificationMessageDHO dho = (NotificationMessageDHO)baseDHO;
			// The value 0 is only a placeholder; with an Output direction, the real number is read
			// back in PostExecuteCommand.
			parm = EntityDLO.AddParameter(command, isReusingCmd, ":RecordNumber", DbType.UInt32, 0);
			parm.Direction = ParameterDirection.Output;
			parm = EntityDLO.AddParameter(command, isReusingCmd, ":Message", DbType.String, dho.Message);
		}
		

		
		/// <summary>
		/// Only Message is updatable in group 0; the record number identifies the row instead of
		/// being set.
		/// </summary>
		protected override void AddUpdateCommandParametersForDHO(int groupNumber, EntityDHO baseDHO, IDbCommand command, DbOperationContext dbOperation, bool isReusingCmd)
		{
			base.AddUpdateCommandParametersForDHO(groupNumber, baseDHO, command, dbOperation, isReusingCmd);
			IDbDataParameter parm;
			NotificationMessageDHO dho = (NotificationMessageDHO)baseDHO;
			if(groupNumber == 0)
			{
				parm = EntityDLO.AddParameter(command, isReusingCmd, ":Message", DbType.String, dho.Message);
			}
			else
			{
				throw new ApplicationException(String.Format("Group {0} is not supported by {1}.", 
					groupNumber.ToString(), this.GetType().Name));
			}
		}
		
		/// <summary>
		/// Binds the record number for the "RecordNumber" = ? condition in GetWhereClause.
		/// </summary>
		protected override void AddUpdateWhereParametersForDHO(int groupNumber, EntityDHO baseDHO, IDbCommand command, DbOperationContext dbOperation, bool isReusingCmd)
		{
			base.AddUpdateWhereParametersForDHO(groupNumber, baseDHO, command, dbOperation, isReusingCmd);
			IDbDataParameter parm;
			NotificationMessageDHO dho = (NotificationMessageDHO)baseDHO;
			parm = EntityDLO.AddParameter(command, isReusingCmd, ":WhRecordNumber", DbType.Int32, dho.RecordNumber);

		}
		
		/// <summary>
		/// Produces the SET list; each "?" is filled positionally by the parameter added in
		/// AddUpdateCommandParametersForDHO.
		/// </summary>
		protected override string GetUpdateColumnsForGroup(int groupNumber) 
		{
			string columns = base.GetUpdateColumnsForGroup(groupNumber);
			if (columns != null && columns.Length > 0) 
				columns += ", ";
			
			if(groupNumber == 0) 			
			{
				columns += "\"Message\" = ?";
			}
			else
			{
				throw new ApplicationException(String.Format("Group {0} is not supported by {1}.", 
					groupNumber.ToString(), this.GetType().Name));
			}
			return columns; 
		}
		

		/// <summary>
		/// Combines with any base condition. For example, a base condition X becomes (X) AND
		/// ("RecordNumber" = ?); an empty or null base condition leaves only the record number
		/// test.
		/// </summary>
		protected override string GetWhereClause() 
		{
			string whereClause = base.GetWhereClause();
			string newWhere = "\"RecordNumber\" = ?";
			if (whereClause == null || whereClause.Length == 0) 
				whereClause = newWhere;
			else
				whereClause = String.Format("({0}) AND ({1})", whereClause, newWhere);
			return whereClause;
        }

		
		
        
        
        #region Public Methods regarding instances of this DLO
        /// <summary>
        /// Static singleton property that provides access to this object. 
        /// Because this class is merely an interface to the database, we can simply use a single instance of this object.
        /// This is not the case with DHO's, which hold/cache data and thus require a instance per object returned.
        /// </summary>
        public static NotificationMessageDLO Instance
        {
            // Lazily creates the single instance with double-checked locking. The field is
            // volatile, so the unlocked first check sees a fully built object.
            get
            {
                // Convention is to lock on a separate static field rather than the object instance.
                if (s_DLO == null)
                {
                    // The second null check inside the lock stops two threads that both passed the
                    // first check from each creating an instance.
                    lock (s_syncRoot)
                    {
                        if (s_DLO == null)
                            s_DLO = new NotificationMessageDLO();
                    }
                }
                return s_DLO;
            }
        }

        #endregion

        #region Members
        /// <summary>
        /// Single instance of this DLO object, because there's no reason to have more.
        /// </summary>
        static private volatile NotificationMessageDLO s_DLO = null; 

        /// <summary>
        /// Used to synchronize thread access while creating DLO's or DHO's.
        /// </summary>
        private static object s_syncRoot = new object();
        #endregion
	}
}
