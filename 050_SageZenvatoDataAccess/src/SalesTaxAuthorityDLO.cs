using System;
using System.Text;
using System.Data;
using System.Data.Odbc;

using Sage.DALRONO.RALNONO.Framework;
using Sage.DALRONO.RALNONO.Framework.Common;
using Sage.DALRONO.RALNONO.Framework.DataAccess;
using Sage.DALRONO.RALNONO.Framework.DataTypes;

using PropertyEnums	= Sage.Zenvato.DataTypes.PropertyEnums;
using Sage.Zenvato.DataTypes;

using ACSDataTypes = Sage.DALRONO.RALNONO.Framework.DataTypes;

namespace Sage.Zenvato.DataAccess
{
	/// <summary>
	/// Data Layer Object class for the Sales Tax Authority Entity objects.
	/// </summary>
	public  class SalesTaxAuthorityDLO : MaintenanceDLO
	{
		#region Constructors
		protected SalesTaxAuthorityDLO ()
		{
		}
		#endregion

		#region Table/Column Info
		public  override string TableName
		{
			// The revision column below is the counter used to detect concurrent edits in updates.
			get {	return "Tax_Authority";	}
		}

		public  override string RevisionColumnNames
		{
			get {	return "LastUpdateCounter";	}
		}
		#endregion

		#region Abstract Method Implementation
		/// <summary>
		/// Create new DHO
		/// </summary>
		/// <returns></returns>
		public  override Sage.DALRONO.RALNONO.Framework.DataAccess.EntityDHO CreateDHO()
		{
			// get the DHO.  Cast. return.
			return( new SalesTaxAuthorityDHO() as SalesTaxAuthorityDHO );
		}

		/// <summary>
		/// Returns a column name from a property enumeration.
		/// </summary>
		/// <remarks><para>We use this with setting up the sort order within the
		/// SELECT statement, because we need to aware of what the corresponding
		/// column name is for the sort column.</para></remarks>
		public  override string ColumnNameFromEnum(System.Enum value)
		{
			// Returns null for any property without a column here.
			string	columnName = null;
			PropertyEnums.SalesTaxAuthorityProperty	enumValue = ( PropertyEnums.SalesTaxAuthorityProperty ) value;

			// switch on properties
			switch (enumValue)
			{
				case PropertyEnums.SalesTaxAuthorityProperty.Description :
					columnName = "Description";
					break;
				case PropertyEnums.SalesTaxAuthorityProperty.GLAcntNumber :
					columnName = "GLAcntNumber";
					break;
				case PropertyEnums.SalesTaxAuthorityProperty.Guid :
					columnName = "GUID";
					break;
				case PropertyEnums.SalesTaxAuthorityProperty.ID :
					columnName = "ID";
					break;
				case PropertyEnums.SalesTaxAuthorityProperty.Rate1 :
					columnName = "Rate1";
					break;
				case PropertyEnums.SalesTaxAuthorityProperty.Rate2 :
					columnName = "Rate2";
					break;
				case PropertyEnums.SalesTaxAuthorityProperty.RateChangeAt :
					columnName = "RateChangeAt";
					break;
				case PropertyEnums.SalesTaxAuthorityProperty.TaxBasis :
					columnName = "TaxBasis";
					break;
				case PropertyEnums.SalesTaxAuthorityProperty.UsesFormula :
					columnName = "UsesFormula";
					break;
				case PropertyEnums.SalesTaxAuthorityProperty.Revision :
					columnName = "LastUpdateCounter";
					break;
				case PropertyEnums.SalesTaxAuthorityProperty.VendorRecordNumber:
	                columnName = "VendorRecordNumber";
    	            break;  	            
                case PropertyEnums.SalesTaxAuthorityProperty.LastModified:
	                columnName = "LastModified";
    	            break; 
 				default : 
					break;
			}

			return ( columnName );
		}

		/// <summary>
		/// Returns the Column Name of a property
		/// </summary>
		/// <param name="propertyName"></param>
		/// <returns></returns>
		public override string ColumnNameFromProperty ( string propertyName )
		{
			string	columnName = null;
			// switch on properties
			switch (propertyName)
			{
				case "Description" :
					columnName = "Description";
					break;
				case "GLAcntNumber" :
					columnName = "GLAcntNumber";
					break;
				case "Guid" :
					columnName = "GUID";
					break;
				case "ID" :
					columnName = "ID";
					break;
				case "Rate_Rate1" :
					columnName = "Rate1";
					break;
				case "Rate_Rate2" :
					columnName = "Rate2";
					break;
				case "Rate_RateChangeAt" :
					columnName = "RateChangeAt";
					break;
				case "Rate_TaxBasis" :
					columnName = "TaxBasis";
					break;
				case "Rate_UsesFormula" :
					columnName = "UsesFormula";
					break;
				case "Revision" :
					columnName = "LastUpdateCounter";
					break;
                case "VendorRecordNumber" :
	                columnName = "VendorRecordNumber";
    	            break;    	            
                case "LastModified":
	                columnName = "LastModified";
    	            break;            
				default :
					break;
			}

			return ( columnName );
		}


		/// <summary>
		/// Sets the parameter that is passed to the property identified by the enum value.
		/// </summary>
		protected override IDbDataParameter AppendValueParameter (IDbCommand command, string parameterName, PropertySortOrder sortOrder, EntityDHO dho)
		{
			var data = dho as SalesTaxAuthorityDHO;
			IDbDataParameter param = command.CreateParameter ();
			// Used for sort-order values, so each type and size follows the column: ID at most 8
			// characters, Description 30, and decimals with precision 39 and scale 19.
			PropertyEnums.SalesTaxAuthorityProperty	value = (PropertyEnums.SalesTaxAuthorityProperty)sortOrder.Property;

			// switch on value
			switch (value)
			{
				case PropertyEnums.SalesTaxAuthorityProperty.Description:
					param.Value = data.Description;
					param.DbType = DbType.String;
					param.Size = 30;
					break;
				case PropertyEnums.SalesTaxAuthorityProperty.GLAcntNumber:
					param.Value = data.GLAcntNumber;
					param.DbType = DbType.Int32;
					break;
				case PropertyEnums.SalesTaxAuthorityProperty.Guid:
					param.Value = data.Guid.ToByteArray();
					param.DbType = DbType.Binary;
					param.Size = 16;
					break;
				case PropertyEnums.SalesTaxAuthorityProperty.ID:
					param.Value = data.ID;
					param.DbType = DbType.String;
					param.Size = 8;
					break;
				case PropertyEnums.SalesTaxAuthorityProperty.Rate1:
					param.Value = data.Rate.Rate1;
					param.DbType = DbType.Decimal;
					param.Precision = 39;
					param.Scale = 19;
					break;
				case PropertyEnums.SalesTaxAuthorityProperty.Rate2:
					param.Value = data.Rate.Rate2;
					param.DbType = DbType.Decimal;
					param.Precision = 39;
					param.Scale = 19;
					break;
				case PropertyEnums.SalesTaxAuthorityProperty.RateChangeAt:
					param.Value = data.Rate.RateChangeAt;
					param.DbType = DbType.Decimal;
					param.Precision = 39;
					param.Scale = 19;
					break;
				case PropertyEnums.SalesTaxAuthorityProperty.TaxBasis:
					param.Value = data.Rate.TaxBasis;
					param.DbType = DbType.UInt32;
					break;
				case PropertyEnums.SalesTaxAuthorityProperty.UsesFormula:
					param.Value = data.Rate.UsesFormula;
					param.DbType = DbType.Byte;
					break;
				case PropertyEnums.SalesTaxAuthorityProperty.Revision:
					param.Value = data.Revision;
					param.DbType = DbType.UInt32;
					break;
				case PropertyEnums.SalesTaxAuthorityProperty.VendorRecordNumber:
					param.Value = data.VendorRecordNumber;
					param.DbType = DbType.Int32;
	                break;	                 
                case PropertyEnums.SalesTaxAuthorityProperty.LastModified:
					param.Value = data.LastModified;
					param.DbType = DbType.DateTime;
	                break;	                            
				default:
					// Properties with no column here fail at once instead of adding an untyped
					// parameter.
					throw ( new InvalidCastException( "Unknown property given." ) );
			}

			// set name
			param.ParameterName = parameterName;

			// add and return
			command.Parameters.Add (param);
			return( param );
		}

		/// <summary>
		/// Looks up the name of the key column.
		/// </summary>
		protected  override string[] LookupKeyColumnNames (Sage.DALRONO.RALNONO.Framework.DataTypes.KeyInfoBase key)
		{
			// A string key is looked up by ID and a Guid key by GUID; any other key type is logged
			// and rejected.
			string[] columnNames = null;

			// switch on key type
			if ( key is Sage.DALRONO.RALNONO.Framework.DataTypes.KeyInfo<string> )
			{
				columnNames = new string[] { "ID" };
			}
			else if ( key is Sage.DALRONO.RALNONO.Framework.DataTypes.KeyInfo<System.Guid> )
			{
				columnNames = new string[] { "GUID" };
			}
			else
			{
				// log
				Log.Error(LogFile.LogCategory.DataAccess, "Bad key type given for SalesTaxAuthority");
				throw new System.ArgumentException ("Unknown key type", "key");
			}

			// return
			return (columnNames);
		}

		/// <summary>
		/// Validates the sizes of the key parts.
		/// </summary>
		protected  override bool ValidateKeyLengths (
			Sage.DALRONO.RALNONO.Framework.DataTypes.KeyInfoBase key
			)
		{
			bool lengthOK = true;
			string[] columnNames = LookupKeyColumnNames(key);

			// loop thru and validate
			for (int index = 0; index < columnNames.Length; index ++)
			{
				string columnName = columnNames[index];
				// Only the ID part has a length limit, so a Guid key always passes. For example,
				// an ID of 9 characters fails and one of 8 passes.
				if ( columnName == "ID" )
				{
					lengthOK = (((string) key.KeyValue (index)).Length <= 8);
				}

				if (!lengthOK)
				{
					break;
				}
			}

			return lengthOK;
		}
		#endregion

		#region Data Reading Methods
		/// <summary>
		/// This method fills in the groupNumber group of data members in the
		/// DHO given the data in the DataReader.
		/// </summary>
		/// <param name="record">Reader that sits on the current record for the
		/// LO DHO.</param>
		/// <param name="groupNumber">Integer group number of data members to fill.</param>
		/// <param name="baseDHO">Base DHO subclass to fill.</param>
		/// <param name="currentColumn">Next column in the result-set record to read.</param>
		/// <remarks>
		/// Overriden to call BASE and provide direct-fill for the TaxAuthority DHO
		/// as directed by the TaxAuthorityDMR (Data Mapping Rules).
		/// </remarks>
		protected override  void FillDHOFromReader(int groupNumber, IDataRecord record, EntityDHO baseDHO, ref int currentColumn)
		{
			// The base class reads its columns first and moves currentColumn past them, so the
			// reads below start where the base select list ends.
			base.FillDHOFromReader( groupNumber, record, baseDHO, ref currentColumn );

			var	dho = baseDHO as SalesTaxAuthorityDHO;

			
			// fill in DHO with data from row - only if data exists...
			if ( groupNumber == 0 )
			{
				// The read order must match the column order in SelectFieldsForGroup exactly,
				// since columns are read by position. UsesFormula comes before RateChangeAt in
				// both.
				dho.Description = EntityDLO.GetString( record, currentColumn ++ );
				dho.GLAcntNumber = EntityDLO.GetInt32( record, currentColumn ++ );
				dho.Guid = EntityDLO.GetGuid( record, currentColumn ++ );
				dho.ID = EntityDLO.GetString( record, currentColumn ++ );
				dho.Rate.Rate1 = EntityDLO.GetDecimal( record, currentColumn ++ );
				dho.Rate.Rate2 = EntityDLO.GetDecimal( record, currentColumn ++ );
				dho.Rate.UsesFormula = EntityDLO.GetBooleanByte( record, currentColumn ++ );
				dho.Rate.RateChangeAt = EntityDLO.GetDecimal( record, currentColumn ++ );
				// TaxBasis is stored unsigned and goes through Int32 to reach the enum.
				dho.Rate.TaxBasis = ( SalesTaxBasisType )( Int32 )EntityDLO.GetUInt32( record, currentColumn ++ );
				// The stored counter becomes the revision that the update's WHERE clause compares
				// against.
				dho.MyRevision.RevisionNumber = EntityDLO.GetUInt32( record, currentColumn ++ );
                dho.VendorRecordNumber = EntityDLO.GetInt32(record, currentColumn++);
                dho.LastModified = EntityDLO.GetDateTime(record, currentColumn++);
				// Set last, after every setter has run, so loading the row does not leave the
				// record marked as changed.
				dho.IsUnchanged = true;
			}
			else
			{
				// throw exception
				throw ( new ApplicationException( string.Format( "Group {0} is not supported by {1}.", groupNumber.ToString(), GetType().Name ) ) );
			}
		}

	#endregion

		#region Data Writing Methods

		/// <summary>
		/// This method creates a column string to be used in a Select statement
		/// to get the data from the database for a specific group of members.
		/// </summary>
		/// <param name="groupNumber">Group number to get the columns for.</param>
		/// <returns>String with the data member values that are in the group,
		/// seperated by a comma.</returns>
		/// <remarks>Overriden to call BASE and provide database column names
		/// for the value objects.
		/// </remarks>
		protected override string SelectFieldsForGroup( int groupNumber )
		{
			// retrieve
			string 	fields 	= base.SelectFieldsForGroup( groupNumber );

			// chk
			if ( (fields != null) && (fields.Length != 0) )
			{
				// cat
				fields 	+= ", ";
			}

			// switch on group

			// for TaxAuthority
			if ( groupNumber == 0 )
			{
				// Column order here is the order FillDHOFromReader reads in; change both together.
				fields += "\"Description\", \"GLAcntNumber\", \"GUID\", \"ID\", \"Rate1\", \"Rate2\", \"UsesFormula\", "
							+ "\"RateChangeAt\", \"TaxBasis\", \"LastUpdateCounter\", \"VendorRecordNumber\", \"LastModified\"";
			}

			else
			{
				// Only group 0 exists for this entity.
				throw ( new ApplicationException( string.Format( "Group {0} is not supported by {1}.",	groupNumber.ToString(), GetType().Name ) ) );
			}

			return ( fields );
		}
		#endregion

		#region Commands

			#region insert

		/// <summary>
		/// This method sets up the command object with the parameters
		/// to perform an Insert of the data members.
		/// </summary>
		/// <param name="dbOperation">Context classed used to determine
		/// what operation we are doing (recurr or no recurr).</param>
		/// <param name="command">Previously allocated IDbCommand object to
		/// use for the insert statement.</param>
		/// <param name="baseDHO">EntityDHO (DHO) of the actual type of the
		/// DLO to update data from.</param>
		/// <param name="isReusingCmd">Flag specifying if the command was
		/// passed in and is being reused, or a new command objects.
		/// </param>
		/// <remarks>
		/// Overriden to call BASE and provide DB fields for the TaxAuthority object
		/// as directed by the TaxAuthorityDMR (Data Mapping Rules).
		/// </remarks>
		protected override void AddInsertCommandParametersForDHO( EntityDHO baseDHO, IDbCommand command, DbOperationContext dbOperation, bool isReusingCmd )
		{
			// The base parameters come first, so their placeholders must come before these in the
			// statement.
			base.AddInsertCommandParametersForDHO( baseDHO, command, dbOperation, isReusingCmd );

			IDbDataParameter	param;

			var dho = baseDHO as SalesTaxAuthorityDHO;

			// add in properties for TaxAuthority

			// TaxAuthority.ID
			param = EntityDLO.AddParameter( command, isReusingCmd, ":ID", DbType.String, dho.ID );

			// TaxAuthority.Description
			param = EntityDLO.AddParameter( command, isReusingCmd, ":Description", DbType.String, dho.Description );

			// TaxAuthority.Rate.Rate1
			param = EntityDLO.AddParameter( command, isReusingCmd, ":Rate1", DbType.Decimal, dho.Rate.Rate1 );
			// Precision 39 and scale 19 match the decimal columns, so rates keep their fraction
			// digits.
			param.Precision = 39;
			param.Scale = 19;

			// TaxAuthority.Rate.Rate2
			param = EntityDLO.AddParameter( command, isReusingCmd, ":Rate2", DbType.Decimal, dho.Rate.Rate2 );
			param.Precision = 39;
			param.Scale = 19;

			// TaxAuthority.Rate.UsesFormula
			param = EntityDLO.AddParameter( command, isReusingCmd, ":UsesFormula", DbType.Byte, dho.Rate.UsesFormula );

			// TaxAuthority.Rate.RateChangeAt
			param = EntityDLO.AddParameter( command, isReusingCmd, ":RateChangeAt", DbType.Decimal, dho.Rate.RateChangeAt );
			param.Precision = 39;
			param.Scale = 19;

			// TaxAuthority.Rate.TaxBasis
			param = EntityDLO.AddParameter( command, isReusingCmd, ":TaxBasis", DbType.UInt32, ( uint ) ( int ) dho.Rate.TaxBasis );

			// TaxAuthority.GLAcntNumber
			param = EntityDLO.AddParameter( command, isReusingCmd, ":GLAcntNumber", DbType.Int32, dho.GLAcntNumber );

			// TaxAuthority.VendorRecordNumber
			param = EntityDLO.AddParameter( command, isReusingCmd, ":VendorRecordNumber", DbType.Int32, dho.VendorRecordNumber );
            
			// TaxAuthority.Guid
			param = EntityDLO.AddGuidParameter( command, isReusingCmd, ":GUID", dho.Guid );

			// TaxAuthority.RevisionNumber
			param = EntityDLO.AddParameter( command, isReusingCmd, ":LastUpdateCounter", DbType.UInt32, ( dho.MyRevision.RevisionNumber + 1 ) );
		}

			#endregion

			#region update

		/// <summary>
		/// This method figures out which database columns are part of the
		/// data member group passed in, and sets up the command object
		/// with parameters to perform an Update of those columns.
		/// </summary>
		/// <param name="dbOperation">Context classed used to determine
		/// what operation we are doing (recurr or no recurr).</param>
		/// <param name="command">Previously allocated IDbCommand object to
		/// use for the update statement.</param>
		/// <param name="groupNumber">Group number of data members to use.</param>
		/// <param name="baseDHO">EntityDHO (DHO) of the actual type of the
		/// DLO to update data from.</param>
		/// <param name="isReusingCmd">Flag specifying if the command was
		/// passed in and is being reused, or a new command objects.
		/// </param>
		/// <remarks>
		/// Overriden to call BASE and provide DB fields for the TaxAuthority object
		/// as directed by the TaxAuthorityDMR (Data Mapping Rules).
		/// </remarks>
		protected override void AddUpdateCommandParametersForDHO( int groupNumber,  EntityDHO baseDHO, IDbCommand command, DbOperationContext dbOperation, bool isReusingCmd )
		{
			// The '?' placeholders are positional, so the parameters must be added in the same
			// order as the SET columns in GetUpdateColumnsForGroup: ID, Description, Rate1, Rate2,
			// UsesFormula, RateChangeAt, TaxBasis, GLAcntNumber, VendorRecordNumber, GUID,
			// LastUpdateCounter.
			base.AddUpdateCommandParametersForDHO( groupNumber, baseDHO, command, dbOperation, isReusingCmd );

			IDbDataParameter	param;

			var dho = baseDHO as SalesTaxAuthorityDHO;

			// add in properties for TaxAuthority group 0
			if ( groupNumber == 0 )
			{
				// TaxAuthority.ID
				param = EntityDLO.AddParameter( command, isReusingCmd, ":ID", DbType.String, dho.ID );

				// TaxAuthority.Description
				param = EntityDLO.AddParameter( command, isReusingCmd, ":Description", DbType.String, dho.Description );

				// TaxAuthority.Rate.Rate1
				param = EntityDLO.AddParameter( command, isReusingCmd, ":Rate1", DbType.Decimal, dho.Rate.Rate1 );
				param.Precision = 39;
				param.Scale = 19;

				// TaxAuthority.Rate.Rate2
				param = EntityDLO.AddParameter( command, isReusingCmd, ":Rate2", DbType.Decimal, dho.Rate.Rate2 );
				param.Precision = 39;
				param.Scale = 19;

				// TaxAuthority.Rate.UsesFormula
				param = EntityDLO.AddParameter( command, isReusingCmd, ":UsesFormula", DbType.Byte, dho.Rate.UsesFormula );

				// TaxAuthority.Rate.RateChangeAt
				param = EntityDLO.AddParameter( command, isReusingCmd, ":RateChangeAt", DbType.Decimal, dho.Rate.RateChangeAt );
				param.Precision = 39;
				param.Scale = 19;

				// TaxAuthority.Rate.TaxBasis
				param = EntityDLO.AddParameter( command, isReusingCmd, ":TaxBasis", DbType.UInt32, ( uint ) ( int ) dho.Rate.TaxBasis );

				// TaxAuthority.GLAcntNumber
				param = EntityDLO.AddParameter( command, isReusingCmd, ":GLAcntNumber", DbType.Int32, dho.GLAcntNumber );

                // TaxAuthority.VendorRecordNumber
                param = EntityDLO.AddParameter( command, isReusingCmd, ":VendorRecordNumber", DbType.Int32, dho.VendorRecordNumber );
                
				// TaxAuthority.Guid
				param = EntityDLO.AddGuidParameter( command, isReusingCmd, ":GUID", dho.Guid );


				// TaxAuthority.RevisionNumber
				param = EntityDLO.AddParameter( command, isReusingCmd, ":LastUpdateCounter", DbType.UInt32, dho.MyRevision.RevisionNumber );
			}
			else
			{
				throw ( new ApplicationException( string.Format( "Group {0} is not supported by {1}.",	groupNumber.ToString(), GetType().Name ) ) );
			}
		}

		/// <summary>
		/// This method figures out which database columns are part of the
		/// data member group passed in, and sets up the command object
		/// with text and parameters to perform the Where clause of an Update of those columns.
		/// </summary>
		/// <param name="groupNumber">Group number of data members to use.</param>
		/// <param name="baseDHO">EntityDHO (DHO) of the actual type of the
		/// DLO to update data from.</param>
		/// <param name="command">Previously allocated IDbCommand object to
		/// use for the update statement.</param>
		/// <param name="dbOperation">Context classed used to determine
		/// what operation we are doing (recurr or no recurr).</param>
		/// <param name="isReusingCmd">Flag specifying if the command was
		/// passed in and is being reused, or a new command objects.</param>
		protected override void AddUpdateWhereParametersForDHO( int groupNumber, EntityDHO baseDHO, IDbCommand command, DbOperationContext dbOperation, bool isReusingCmd )
		{
			// add extra where parameters for TaxAuthority
			base.AddUpdateWhereParametersForDHO( groupNumber, baseDHO, command, dbOperation, isReusingCmd );

			IDbDataParameter	param;

			// These follow the SET parameters, in the order of GetWhereClause: GUID first, then
			// the counter.
			var dho = baseDHO as SalesTaxAuthorityDHO;

			// TaxAuthority.Guid
			param = EntityDLO.AddGuidParameter( command, isReusingCmd, ":WhGUID", dho.Guid );

			// TaxAuthority.RevisionNumber
			uint revisionToAdd = dho.MyRevision.RevisionNumber;
			// For group 0 the WHERE clause matches the revision that was read. For example,
			// revision 5 matches the stored 5 and the SET writes 6; if another edit already wrote
			// 6, no row matches. Higher groups expect the counter to be one higher.
			if (0 < groupNumber)
			{
				revisionToAdd++;
			}
			param = EntityDLO.AddParameter (command, isReusingCmd, ":WhLastUpdateCounter", DbType.UInt32, (revisionToAdd));
		}

		/// <summary>
		/// This method creates a column string that will be used in the
		/// SET part of an Update statement to update the database with the
		/// proper group of data members.
		/// </summary>
		/// <param name="groupNumber">Group number of data members to use.</param>
		/// <returns>String of update columns to be set in the Update statement.</returns>
		/// <remarks><para>Overriden to call BASE and provide the DB columns
		/// for the TaxAuthority.</para></remarks>

		protected override string GetUpdateColumnsForGroup( int groupNumber )
		{
			// retrieve
			string	cols 	= base.GetUpdateColumnsForGroup( groupNumber );

			// prepare
			if ( (cols != null) && (cols.Length != 0) )
			{
				// cat
				cols 	+= ", ";
			}

			// for TaxAuthority
			if ( groupNumber == 0 )
			{
				// cat and return
				cols += "\"ID\" = ?, \"Description\" = ?, \"Rate1\" = ?, \"Rate2\" = ?, \"UsesFormula\" = ?, \"RateChangeAt\" = ?, \"TaxBasis\" = ?, \"GLAcntNumber\" = ?,"
							+ " \"VendorRecordNumber\" = ?, \"GUID\" = ?, \"LastUpdateCounter\" = ?+1";
			}
			else
			{
				throw ( new ApplicationException( string.Format( "Group {0} is not supported by {1}.",	groupNumber.ToString(), GetType().Name ) ) );
			}

			return ( cols );
		}

		/// <summary>
		/// This method creates the Where clause that is to sit after
		/// the set clause.
		/// </summary>
		/// <returns>String of the where clause.</returns>
		/// <remarks>Overriden to call BASE and provide the DB columns
		/// for the TaxAuthority.
		/// </remarks>
		protected override string GetWhereClause()
		{
			// retrieve
			string	where 	= base.GetWhereClause();

			// chk and set
			string	extraText = "\"GUID\" = ? AND \"LastUpdateCounter\" = ?";
			// The base conditions are kept in parentheses, ANDed with the GUID and revision check,
			// so an update only hits the row with the expected revision.
			if ( (where == null) || (where.Length == 0) )
			{
				where 	= extraText;
			}
			else
			{
				where 	= string.Format( "({0}) AND ({1})", where, extraText );
			}

			return ( where );
		}
		#endregion

		#endregion

		#region Properties
		public static new SalesTaxAuthorityDLO Instance
		{
			// Double-checked locking: the volatile field and the second null check inside the lock
			// mean only one instance is ever created, even with parallel first calls.
			get
			{
				// double-checked locking
				if (s_DLO == null)
				{
					// lock an object for synchronization
					lock (s_syncRoot)
					{
						// lock has been acquired
						if (s_DLO == null)
						{
							// instantiate singleton
							s_DLO = new SalesTaxAuthorityDLO();
						}
					}
				}

				// return
				return s_DLO;
			}
		}
		#endregion

		#region Virtual Property Overrides
		protected override string InactiveColumnName
		{
			get
			{
				// No inactive column, so records of this table are never filtered as inactive.
				return null;
			}
		}
		#endregion

		#region Data Members
		private static object		s_syncRoot = new Object ();
		private const uint	LENGTH_ID = 8;
		private static volatile SalesTaxAuthorityDLO s_DLO = null;
		#endregion
	}
}
