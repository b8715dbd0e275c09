using PropertyEnums = Sage.Zenvato.DataTypes.PropertyEnums;
using System;
using System.Data;
using Sage.DALRONO.RALNONO.Framework.Common;
using Sage.DALRONO.RALNONO.Framework.DataAccess;
using Sage.DALRONO.RALNONO.Framework.DataTypes;
using Sage.Zenvato.DataTypes;

namespace Sage.Zenvato.DataAccess
{
	/// <summary>
	/// Summary description for APIApplicationAccessDLO.
	/// </summary>
	public class APIApplicationAccessDLO : ZenvatoDLO
	{
		#region Constructors
		/// <summary>
		/// The constructor is protected so that callers go through Instance and share one object.
		/// </summary>
		protected APIApplicationAccessDLO()
		{
		}
		#endregion

		/// <summary>
		/// This limit matches the parameter size of 60 given to ChecksumKey in
		/// AppendValueParameter.
		/// </summary>
		private const uint LENGTH_CHECKSUM_KEY = 60;

		#region Standard properties
		public override string TableName
		{
			get 
			{
				return "APIApplicationAccess";
			}
		}
		public override string PrimaryKeyColumnNames
		{
			get 
			{
				return "RecordNumber";
			}
		}
		public override string RevisionColumnNames
		{
			get 
			{
				return "LastUpdateCounter";
			}
		}


		/// <summary>
		/// Instance to use
		/// </summary>
		public static APIApplicationAccessDLO Instance
		{
			get 
			{
				// This is double-checked locking. The first test avoids taking the lock once the
				// instance exists, and the second test, made inside the lock, stops two threads
				// that both saw null from each creating an instance.
				if( null == s_DLO)
				{
					// Locking code to prevent double instanciation
					lock(s_syncRoot)
					{
						if( null == s_DLO)
						{
							s_DLO = new APIApplicationAccessDLO();
						}
					}
				}
				return s_DLO;
			}
		}

		/// <summary>
		/// The field is volatile so that a thread skipping the lock sees a fully constructed
		/// instance.
		/// </summary>
		private static volatile APIApplicationAccessDLO s_DLO = null;
		private static object s_syncRoot = new Object();

		#endregion

		#region methods

		/// <summary>
		/// Update only the access level and validation check of the given application record.
		/// </summary>
		/// <param name="baseDHO"></param>
		/// <returns>the number of rows updated</returns>
		public int UpdateAccessLevel(EntityDHO baseDHO)
		{
			int rowsUpdated = 0;
			APIApplicationAccessDHO dho = (APIApplicationAccessDHO)baseDHO;
			using (DbOperationContext dbOperation = GetDbOperationContext(true))
			{
				IDbCommand command = dbOperation.CreateCommand();
				command.CommandType = CommandType.Text;
				// The three parameters bind by position to the three ? marks, so they must stay in
				// the order Access, ValidationCheck, RecordNumber. This statement neither compares
				// nor advances LastUpdateCounter, so it goes through whatever revision the row
				// holds. A record number that matches no row leaves rowsUpdated at 0 rather than
				// throwing.
				command.CommandText = String.Format("UPDATE {0} SET " + ColumnNameFromEnum(PropertyEnums.APIApplicationAccessProperty.Access) + " = ?, " + ColumnNameFromEnum(PropertyEnums.APIApplicationAccessProperty.ValidationCheck) + " = ? WHERE " + ColumnNameFromEnum(PropertyEnums.APIApplicationAccessProperty.RecordNumber) + " = ?", TableName);
				IDbDataParameter dbParam = AddParameter(command, ":Access", DbType.UInt16, dho.Access);
				dbParam = AddParameter(command, ":ValidationCheck", DbType.String, dho.ValidationCheck);
				dbParam = AddParameter(command, ":RecordNumber", DbType.Int32, dho.RecordNumber);
				rowsUpdated = command.ExecuteNonQuery();
			}
			return rowsUpdated;
		}

		public override EntityDHO CreateDHO()
		{
			return new APIApplicationAccessDHO();
		}

		
		/// <summary>
		/// Return the key from the passed record based on the set of keys supported.
		/// </summary>
		/// <param name="reader"></param>
		/// <returns></returns>
		public override KeyInfoBase GetKeyFromReader(IDataRecord reader)
		{
			// Column 0 is taken as RecordNumber, and the key is always an int key, never a
			// ChecksumKey.
			int key = GetInt32( reader, 0);
			return new KeyInfo<int>(key);

		}


		#region column handling
		/// <summary>
		/// Get the column name from the given Enum value
		/// </summary>
		/// <param name="value"></param>
		/// <returns></returns>
		public override string ColumnNameFromEnum(Enum value)
		{
			string result = null;
			PropertyEnums.APIApplicationAccessProperty prop = ( PropertyEnums.APIApplicationAccessProperty) value;
			switch(prop)
            {
            	case PropertyEnums.APIApplicationAccessProperty.RecordNumber:
	        		result = "RecordNumber";
                    break;
	    		case PropertyEnums.APIApplicationAccessProperty.ChecksumKey:
	        		result = "ChecksumKey";
                    break;
		    	case PropertyEnums.APIApplicationAccessProperty.Name:
	        		result = "Name";
                    break;
		    	case PropertyEnums.APIApplicationAccessProperty.ProductName:
	        		result = "ProductName";
                    break;
		    	case PropertyEnums.APIApplicationAccessProperty.Version:
	        		result = "Version";
                    break;
		    	case PropertyEnums.APIApplicationAccessProperty.Publisher:
	        		result = "Publisher";
                    break;
		    	case PropertyEnums.APIApplicationAccessProperty.SigningAuthority:
	        		result = "SigningAuthority";
                    break;
		    	case PropertyEnums.APIApplicationAccessProperty.CertificateHash:
	        		result = "CertificateHash";
                    break;
		    	case PropertyEnums.APIApplicationAccessProperty.ApplicationChecksum:
	        		result = "ApplicationChecksum";
                    break;
		    	case PropertyEnums.APIApplicationAccessProperty.SupplementalDescription:
	        		// The SupplementalDescription property maps to the shorter column name
	        		// SupplementalDesc.
	        		result = "SupplementalDesc";
                    break;
		    	case PropertyEnums.APIApplicationAccessProperty.SupplementalChecksum:
	        		result = "SupplementalChecksum";
                    break;
		    	case PropertyEnums.APIApplicationAccessProperty.Access:
	        		result = "Access";
                    break;
		    	case PropertyEnums.APIApplicationAccessProperty.DEKId:
	        		result = "DEKId";
                    break;
		    	case PropertyEnums.APIApplicationAccessProperty.Revision:
	        		// Revision has no column of its own. It maps to the LastUpdateCounter column
	        		// named in RevisionColumnNames.
	        		result = "LastUpdateCounter";
                    break;
		    	case PropertyEnums.APIApplicationAccessProperty.ValidationCheck:
	        		result = "ValidationCheck";
                    break;
		    	case PropertyEnums.APIApplicationAccessProperty.UserName:
	        		result = "UserName";
                    break;
			default:
				break;
			}
			// An unlisted property yields null rather than an exception.
			return result;
		}

		/// <summary>
		/// Return the column name for the given property name.  Derived classes should include the base class
		/// static method call into their own implementation.
		/// </summary>
		/// <param name="propertyName"></param>
		/// <returns></returns>
		public override string ColumnNameFromProperty( string propertyName)
		{
			string colName = null;
			switch( propertyName)
			{
	        	case "RecordNumber":
	        		colName = "RecordNumber";
                    break;
	    		case "ChecksumKey":
	        		colName = "ChecksumKey";
                    break;
		    	case "Name":
	        		colName = "Name";
                    break;
		    	case "ProductName":
	        		colName = "ProductName";
                    break;
		    	case "Version":
	        		colName = "Version";
                    break;
		    	case "Publisher":
	        		colName = "Publisher";
                    break;
		    	case "SigningAuthority":
	        		colName = "SigningAuthority";
                    break;
		    	case "CertificateHash":
	        		colName = "CertificateHash";
                    break;
		    	case "ApplicationChecksum":
	        		colName = "ApplicationChecksum";
                    break;
		    	case "SupplementalDescription":
	        		// This is the same mapping as in ColumnNameFromEnum but keyed by property
	        		// name. The two switches must be kept in step.
	        		colName = "SupplementalDesc";
                    break;
		    	case "SupplementalChecksum":
	        		colName = "SupplementalChecksum";
                    break;
		    	case "Access":
	        		colName = "Access";
                    break;
		    	case "DEKId":
	        		colName = "DEKId";
                    break;
		    	case "Revision":
	        		colName = "LastUpdateCounter";
                    break;
		    	case "ValidationCheck":
	        		colName = "ValidationCheck";
                    break;
		    	case "UserName":
	        		colName = "UserName";
                    break;
				
				default:
					break;
			};
			// An unknown property name returns null.
			return colName;
		}

		#endregion

			
		#region shared select SQL methods

		/// <summary>
		/// Append the first sort key value onto the command.  This should be overridden by sub-classes
		/// to append the value for their particular property.  Derived classes that add the new
		/// columns should not simply override this method, but should call it from the base derived class
		/// in order to handle the core properties.
		/// </summary>
		/// <param name="command"></param>
		/// <param name="parameterName"></param>
		/// <param name="sortOrder"></param>
		/// <param name="dho"></param>
		protected override IDbDataParameter AppendValueParameter( IDbCommand command, string parameterName, PropertySortOrder sortOrder, EntityDHO dho)
		{
			APIApplicationAccessDHO baseDHO = ( APIApplicationAccessDHO) dho;
			IDbDataParameter dbParam = command.CreateParameter();
			// Each string parameter's Size mirrors its column width, for example 16 for Version
			// and UserName and 1024 for SupplementalDescription. Access, DEKId and Revision carry
			// no size.
			switch( (PropertyEnums.APIApplicationAccessProperty)sortOrder.Property )
			{
				case PropertyEnums.APIApplicationAccessProperty.RecordNumber:
					dbParam.Value = baseDHO.RecordNumber;
					dbParam.DbType = DbType.Int32;
					break;
				case PropertyEnums.APIApplicationAccessProperty.ChecksumKey:
					dbParam.Value = baseDHO.ChecksumKey;
					dbParam.DbType = DbType.String;
					dbParam.Size = 60;
					break;
				case PropertyEnums.APIApplicationAccessProperty.Name:
					dbParam.Value = baseDHO.Name;
					dbParam.DbType = DbType.String;
					dbParam.Size = 60;
					break;
				case PropertyEnums.APIApplicationAccessProperty.ProductName:
					dbParam.Value = baseDHO.ProductName;
					dbParam.DbType = DbType.String;
					dbParam.Size = 60;
					break;
				case PropertyEnums.APIApplicationAccessProperty.Version:
					dbParam.Value = baseDHO.Version;
					dbParam.DbType = DbType.String;
					dbParam.Size = 16;
					break;
				case PropertyEnums.APIApplicationAccessProperty.Publisher:
					dbParam.Value = baseDHO.Publisher;
					dbParam.DbType = DbType.String;
					dbParam.Size = 60;
					break;
				case PropertyEnums.APIApplicationAccessProperty.SigningAuthority:
					dbParam.Value = baseDHO.SigningAuthority;
					dbParam.DbType = DbType.String;
					dbParam.Size = 256;
					break;
				case PropertyEnums.APIApplicationAccessProperty.CertificateHash:
					dbParam.Value = baseDHO.CertificateHash;
					dbParam.DbType = DbType.String;
					dbParam.Size = 60;
					break;
				case PropertyEnums.APIApplicationAccessProperty.ApplicationChecksum:
					dbParam.Value = baseDHO.ApplicationChecksum;
					dbParam.DbType = DbType.String;
					dbParam.Size = 60;
					break;
				case PropertyEnums.APIApplicationAccessProperty.SupplementalDescription:
					dbParam.Value = baseDHO.SupplementalDescription;
					dbParam.DbType = DbType.String;
					dbParam.Size = 1024;
					break;
				case PropertyEnums.APIApplicationAccessProperty.SupplementalChecksum:
					dbParam.Value = baseDHO.SupplementalChecksum;
					dbParam.DbType = DbType.String;
					dbParam.Size = 60;
					break;
				case PropertyEnums.APIApplicationAccessProperty.Access:
					dbParam.Value = baseDHO.Access;
					dbParam.DbType = DbType.UInt16;
					break;
				case PropertyEnums.APIApplicationAccessProperty.DEKId:
					dbParam.Value = baseDHO.DEKId;
					dbParam.DbType = DbType.Int32;
					break;
				case PropertyEnums.APIApplicationAccessProperty.Revision:
					dbParam.Value = baseDHO.Revision;
					dbParam.DbType = DbType.UInt32;
					break;
				case PropertyEnums.APIApplicationAccessProperty.ValidationCheck:
					dbParam.Value = baseDHO.ValidationCheck;
					dbParam.DbType = DbType.String;
					dbParam.Size = 60;
					break;
				case PropertyEnums.APIApplicationAccessProperty.UserName:
					dbParam.Value = baseDHO.UserName;
					dbParam.DbType = DbType.String;
					dbParam.Size = 16;
					break;
				default:
					// An unknown property throws here, while ColumnNameFromEnum returns null for
					// one, so callers see different failures for the same bad input.
					throw new InvalidCastException( "Unknown property given.");
			}
			dbParam.ParameterName = parameterName;
			command.Parameters.Add( dbParam);
			return dbParam;
		}		

		/// <summary>
		/// Lookup the key column names.
		/// </summary>
		/// <param name="key"></param>
		/// <returns></returns>
		protected override string[ ] LookupKeyColumnNames(KeyInfoBase key)
		{
			string[ ] keys = null;
			// An int key looks up by RecordNumber and a string key by ChecksumKey. Any other key
			// type is logged and rejected with ArgumentException.
			if ( key is KeyInfo<int> )
			{
				keys = new string[ ] { "RecordNumber" };
			}
			else if ( key is KeyInfo<string> )
			{
				keys = new string[ ] { "ChecksumKey" };
			}
			else
			{
				Log.Error( LogFile.LogCategory.Internal, "Bad key type given for APIApplicationAccess");
				throw new ArgumentException( "Unknown key type", "key");
			}
			return keys;
		}

		/// <summary>
		/// Validate the lengths of the key values to be queried
		/// </summary>
		/// <param name="key"></param>
		protected override bool ValidateKeyLengths(KeyInfoBase key)
		{
			bool ret = true;
			string[ ] columnNames = this.LookupKeyColumnNames( key);
			for( int index = 0; index < columnNames.Length; index++)
			{
				string columnName = columnNames[ index];
				if ( "ChecksumKey" == columnName)
				{
					// A ChecksumKey longer than LENGTH_CHECKSUM_KEY fails validation. For example,
					// 60 characters pass and 61 fail. Other key columns are not length-checked and
					// leave ret true.
					ret = (key.KeyValue( index) as string).Length <= LENGTH_CHECKSUM_KEY;
				}
				if ( !ret )
				{
					break;
				}
			}
			return ret;
		}
		#endregion 


		#region INSERT specific code
		/// <summary>
		/// Perform post-execution activity of the statement.  Used in INSERT, UPDATE, and DELETE
		/// operations
		/// </summary>
		/// <param name="operation"></param>
		/// <param name="dho"></param>
		/// <param name="dbOperation"></param>
		/// <param name="command"></param>
		protected override void PostExecuteCommand(DbOperationType operation, EntityDHO dho, int groupNumber, DbOperationContext dbOperation, IDbCommand command)
		{
			base.PostExecuteCommand(operation, dho, groupNumber, dbOperation, command);
			if ( DbOperationType.Insert == operation)
			{
				APIApplicationAccessDHO applicationDHO = (APIApplicationAccessDHO)dho;
				// On insert, the new auto-generated primary key value is returned as a parameter.  Scope
				// it to the main group only since this is not applicable to the other groups.
				if ( 0 == groupNumber && applicationDHO.IsAdded)
				{
					// This takes the first parameter on the command to be the output RecordNumber
					// added in AddInsertCommandParametersForDHO. Adding a parameter ahead of it
					// would read the wrong value back.
					IDbDataParameter key = command.Parameters[ 0] as IDbDataParameter;
					if( null != key)
					{
						applicationDHO.RecordNumber = Convert.ToInt32( key.Value);
					}
				}
			}
		}
		#endregion


		#region methods to support SELECT statements

		/// <summary>
		/// Fill the APIApplicationAccessDHO from the given record
		/// </summary>
		/// <param name="record"></param>
		/// <param name="baseDHO"></param>
		protected override void FillDHOFromReader(int groupNumber, IDataRecord record, EntityDHO baseDHO, ref int currentColumn)
		{
			base.FillDHOFromReader(groupNumber, record, baseDHO, ref currentColumn);
			APIApplicationAccessDHO dho = (APIApplicationAccessDHO)baseDHO;
            if (0 == groupNumber)
            {
	            // These reads take columns in the order of the group 0 list in
	            // SelectFieldsForGroup, starting wherever the base columns end. Adding, removing
	            // or reordering a column in one place shifts every later field unless the other
	            // changes to match.
	            dho.RecordNumber = GetInt32(record, currentColumn++);
	            dho.ChecksumKey = GetString(record, currentColumn++);
	            dho.Name = GetString(record, currentColumn++);
	            dho.ProductName = GetString(record, currentColumn++);
	            dho.Version = GetString(record, currentColumn++);
	            dho.Publisher = GetString(record, currentColumn++);
	            dho.SigningAuthority = GetString(record, currentColumn++);
	            dho.CertificateHash = GetString(record, currentColumn++);
	            dho.ApplicationChecksum = GetString(record, currentColumn++);
	            dho.SupplementalDescription = GetString(record, currentColumn++);
	            dho.SupplementalChecksum = GetString(record, currentColumn++);
	            // The stored UInt16 is cast to AuthorizationResult. The insert and update paths
	            // cast it back to ushort before binding.
	            dho.Access = (AuthorizationResult)GetUInt16(record, currentColumn++);
	            dho.DEKId = GetInt32(record, currentColumn++);
	            dho.MyRevision.RevisionNumber = GetUInt32(record, currentColumn++);
	            dho.ValidationCheck = GetString(record, currentColumn++);
	            dho.UserName = GetString(record, currentColumn++);

				// This marks the freshly loaded object as matching the database, so it is not
				// treated as modified straight after the read.
				dho.IsUnchanged = true;
            }
            else
            {
				// Only group 0 exists for this table, and any other group number is rejected here,
				// in the select list and in the update columns.
				throw new ApplicationException( String.Format( "Group {0} is not supported by {1}.", groupNumber.ToString(), this.GetType( ).Name));
            }
        }

		/// <summary>
		/// Return the list of fields to select from the database for SELECT operations
		/// </summary>
		/// <returns></returns>
		protected override string SelectFieldsForGroup(int groupNumber)
		{
			string fields = base.SelectFieldsForGroup(groupNumber);

			// A separator is added only when the base class contributed columns. An empty or null
			// base result therefore does not produce a leading comma.
			if (null != fields && fields.Length > 0)
				fields += @", ";

			if (0 == groupNumber)
			{
				// Column names are double-quoted for the database. SupplementalDescription is
				// stored as SupplementalDesc and Revision as LastUpdateCounter.
				fields += @"""RecordNumber"", ""ChecksumKey"", ""Name"", ""ProductName"", ""Version"", ""Publisher"", ""SigningAuthority"", ""CertificateHash"", ""ApplicationChecksum"", ""SupplementalDesc"", ""SupplementalChecksum"", ""Access"", ""DEKId"", ""LastUpdateCounter"", ""ValidationCheck"", ""UserName""";
            }
            else
            {
				throw new ApplicationException( String.Format( "Group {0} is not supported by {1}.", groupNumber.ToString(), this.GetType( ).Name));
            }
            return fields;
		}
		#endregion

		#region INSERT specific methods
        /// <summary>
        /// Add the columns, values to the insert command.
        /// </summary>
        /// <param name="command">the command to add the parameters to</param>
        /// <param name="dbOperation">the object managing the operation</param>
        /// <param name="isReusingCmd">true if command being reused, false otherwise</param>
        protected override void AddInsertCommandParametersForDHO(EntityDHO baseDHO, IDbCommand command, DbOperationContext dbOperation, bool isReusingCmd)
		{
			IDbDataParameter dbParam;
	    
            // The base insert parameters precede this class's parameters, so the insert column
            // order must list the base columns first.
            base.AddInsertCommandParametersForDHO(baseDHO, command, dbOperation, isReusingCmd);

            APIApplicationAccessDHO dho = (APIApplicationAccessDHO)baseDHO;
											// The value 0 is only a placeholder for the output
											// direction. The database supplies the real key after
											// execution, and it is converted to Int32 in
											// PostExecuteCommand.
											dbParam = AddParameter(command, isReusingCmd, ":RecordNumber", DbType.UInt32, 0);
            dbParam.Direction = ParameterDirection.Output;

											dbParam = AddParameter(command, isReusingCmd, ":ChecksumKey", DbType.String, dho.ChecksumKey);
											dbParam = AddParameter(command, isReusingCmd, ":Name", DbType.String, dho.Name);
											dbParam = AddParameter(command, isReusingCmd, ":ProductName", DbType.String, dho.ProductName);
											dbParam = AddParameter(command, isReusingCmd, ":Version", DbType.String, dho.Version);
											dbParam = AddParameter(command, isReusingCmd, ":Publisher", DbType.String, dho.Publisher);
											dbParam = AddParameter(command, isReusingCmd, ":SigningAuthority", DbType.String, dho.SigningAuthority);
											dbParam = AddParameter(command, isReusingCmd, ":CertificateHash", DbType.String, dho.CertificateHash);
											dbParam = AddParameter(command, isReusingCmd, ":ApplicationChecksum", DbType.String, dho.ApplicationChecksum);
											dbParam = AddParameter(command, isReusingCmd, ":SupplementalDesc", DbType.String, dho.SupplementalDescription);
											dbParam = AddParameter(command, isReusingCmd, ":SupplementalChecksum", DbType.String, dho.SupplementalChecksum);
											dbParam = AddParameter(command, isReusingCmd, ":Access", DbType.UInt16, (ushort)dho.Access);
											dbParam = AddParameter(command, isReusingCmd, ":ValidationCheck", DbType.String, dho.ValidationCheck);
											dbParam = AddParameter(command, isReusingCmd, ":UserName", DbType.String, dho.UserName);
											dbParam = AddParameter(command, isReusingCmd, ":DEKId", DbType.Int32, dho.DEKId);
											// Insert has no "?+1" in its SQL, so the incremented
											// value is passed directly. A new object with revision
											// 0 is stored with counter 1.
											dbParam = AddParameter(command, isReusingCmd, ":LastUpdateCounter", DbType.UInt32, dho.MyRevision.RevisionNumber + 1);
		}
		#endregion


		#region UPDATE-specific methods
        /// <summary>
        /// Add the columns/values to the update command.
        /// </summary>
        /// <param name="command">the command to add the parameters to</param>
        /// <param name="isReusingCmd">true if command being reused, false otherwise</param>
        /// <param name="dbOperation">the object managing the operation</param>
        protected override void AddUpdateCommandParametersForDHO(int groupNumber, EntityDHO baseDHO, IDbCommand command, DbOperationContext dbOperation, bool isReusingCmd)
		{
	        IDbDataParameter dbParam;
	    
            // The base parameters come first, followed by the group 0 values, matching the column
            // list in GetUpdateColumnsForGroup.
            base.AddUpdateCommandParametersForDHO(groupNumber, baseDHO, command, dbOperation, isReusingCmd);
            APIApplicationAccessDHO dho = (APIApplicationAccessDHO)baseDHO;
            if (0 == groupNumber)
            {
												dbParam = AddParameter(command, isReusingCmd, ":ChecksumKey", DbType.String, dho.ChecksumKey);
												dbParam = AddParameter(command, isReusingCmd, ":Name", DbType.String, dho.Name);
												dbParam = AddParameter(command, isReusingCmd, ":ProductName", DbType.String, dho.ProductName);
												dbParam = AddParameter(command, isReusingCmd, ":Version", DbType.String, dho.Version);
												dbParam = AddParameter(command, isReusingCmd, ":Publisher", DbType.String, dho.Publisher);
												dbParam = AddParameter(command, isReusingCmd, ":SigningAuthority", DbType.String, dho.SigningAuthority);
												dbParam = AddParameter(command, isReusingCmd, ":CertificateHash", DbType.String, dho.CertificateHash);
												dbParam = AddParameter(command, isReusingCmd, ":ApplicationChecksum", DbType.String, dho.ApplicationChecksum);
												dbParam = AddParameter(command, isReusingCmd, ":SupplementalDesc", DbType.String, dho.SupplementalDescription);
												dbParam = AddParameter(command, isReusingCmd, ":SupplementalChecksum", DbType.String, dho.SupplementalChecksum);
												dbParam = AddParameter(command, isReusingCmd, ":Access", DbType.UInt16, (ushort)dho.Access);
												dbParam = AddParameter(command, isReusingCmd, ":ValidationCheck", DbType.String, dho.ValidationCheck);
												dbParam = AddParameter(command, isReusingCmd, ":UserName", DbType.String, dho.UserName);
												dbParam = AddParameter(command, isReusingCmd, ":DEKId", DbType.Int32, dho.DEKId);
												// The revision passed here is the one last read. The
												// "?+1" in GetUpdateColumnsForGroup advances the
												// stored counter, so adding one here as well would
												// skip a value.
												dbParam = AddParameter(command, isReusingCmd, ":LastUpdateCounter", DbType.UInt32, dho.MyRevision.RevisionNumber);
            }
            else
            {
				throw new ApplicationException( String.Format( "Group {0} is not supported by {1}.", groupNumber.ToString(), this.GetType( ).Name));
            }
		}

        /// <summary>
        /// Add the where clause columns/values to the update command. This is only
        /// specified once for the first (or main) group. Subsequent groups (if any)
        /// are assumed to use the same where clause.
        /// </summary>
        /// <param name="baseDHO">the DHO to provide the data for the parameters</param>
        /// <param name="command">the command to add the parameters to</param>
        /// <param name="isReusingCmd">true if command being reused, false otherwise</param>
        /// <param name="dbOperation">The state and activity of a currently executing data transaction</param>
        protected override void AddUpdateWhereParametersForDHO(int groupNumber, EntityDHO baseDHO, IDbCommand command, DbOperationContext dbOperation, bool isReusingCmd)
		{
	        IDbDataParameter dbParam;
	    
            base.AddUpdateWhereParametersForDHO(groupNumber, baseDHO, command, dbOperation, isReusingCmd);
            APIApplicationAccessDHO dho = (APIApplicationAccessDHO)baseDHO;
								// The where parameters follow the SET parameters and bind to the
								// two ? marks in GetWhereClause.
								dbParam = AddParameter(command, isReusingCmd, ":WhRecordNumber", DbType.Int32, dho.RecordNumber);
			uint newRevision = dho.MyRevision.RevisionNumber;
            if (0 < groupNumber)
                newRevision++;
								// For group 0 this is the revision last read, so the update
								// matches only while the row's counter is unchanged. If another
								// writer has advanced it, zero rows match. Later groups compare
								// against revision plus one, because the group 0 update has
								// already advanced the counter.
								dbParam = AddParameter(command, isReusingCmd, ":WhLastUpdateCounter", DbType.UInt32, newRevision);
		}
		#endregion

		#region UPDATE-specific methods
        /// <summary>
        /// Get the columns to update into the database. The columns will be composed into
        /// a comma separated list in the order returned. The order is important since 
        /// parameter placeholder values, such as '?' and named parameters such as 
        /// ':RecordNumber' do not provide a specific position, and ODBC drivers only 
        /// support positional parameters. Also note that the order is also important 
        /// as the group number is incremented downward and only the first group 
        /// gets the where clause parameter appended to the parameter list. This is due
        /// to a general multi-table update practice of specifying the where clause
        /// parameters only for the main table. Obviously this is conditional when
        /// updating multiple tables. It assumes the client understands and prevents
        /// concurrency flaws.
        /// </summary>
        /// <param name="groupNumber">the group of columns to update; only group zero is supported.</param>
        /// <returns>comma separated list of columns to update</returns>
        /// <exception cref="System.ApplicationException">
        /// thrown when the group number exceeds its supported range</exception>
        protected override string GetUpdateColumnsForGroup(int groupNumber)
        {
            string columns = base.GetUpdateColumnsForGroup(groupNumber);
            if (null != columns && columns.Length > 0)
                columns += ", ";

            if (0 == groupNumber)
            {
				// The column order here must match the order of the parameters added in
				// AddUpdateCommandParametersForDHO, because the provider binds ? marks by
				// position. DEKId comes after UserName here, unlike in the select list.
				// LastUpdateCounter is written as the bound value plus one, so passing the current
				// revision 7 stores 8.
				columns += @"""ChecksumKey"" = ?, ""Name"" = ?, ""ProductName"" = ?, ""Version"" = ?, ""Publisher"" = ?, ""SigningAuthority"" = ?, ""CertificateHash"" = ?, ""ApplicationChecksum"" = ?, ""SupplementalDesc"" = ?, ""SupplementalChecksum"" = ?, ""Access"" = ?, ""ValidationCheck"" = ?, ""UserName"" = ?, ""DEKId"" = ?, ""LastUpdateCounter"" = ?+1";
            }
            else
            {
				throw new ApplicationException( String.Format( "Group {0} is not supported by {1}.", groupNumber.ToString(), this.GetType( ).Name));
            }

            return columns;
        }
		#endregion

		#region methods for INSERT, UPDATE, and DELETE operations

        /// <summary>
        /// Get the columns to search on for INSERT, UPDATE, and DELETE operations. The columns 
        /// will be composed into a comma separated list in the order returned. The order is 
        /// important since parameter placeholder values, such as '?' and named parameters such 
        /// as ':RecordNumber' do not provide a specific position, and ODBC drivers only 
        /// support positional parameters.
        /// </summary>
        /// <returns>comma separated where clause</returns>
		protected override string GetWhereClause()
		{
            string whereClause = base.GetWhereClause();
			// RecordNumber selects the row, and LastUpdateCounter acts as an optimistic
			// concurrency check. The two ? marks take the WhRecordNumber and WhLastUpdateCounter
			// parameters in that order.
			string localWhereClause = "\"RecordNumber\" = ? AND \"LastUpdateCounter\" = ?";
            if ( null == whereClause || 0 == whereClause.Length )
            {
				whereClause = localWhereClause;
            }
            else
            {
				// Each clause is wrapped in parentheses so that any OR inside the base clause
				// cannot bind across the AND.
				whereClause = String.Format( "({0}) AND ({1})", whereClause, localWhereClause);
            }
            return whereClause;
		}
		#endregion

		#endregion
	}
}
