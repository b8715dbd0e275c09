using System;
using System.Data;

using Sage.DALRONO.RALNONO.Framework.Common;
using Sage.DALRONO.RALNONO.Framework.DataAccess;
using Sage.DALRONO.RALNONO.Framework.DataTypes;

using Sage.Zenvato.DataTypes.PropertyEnums;


namespace Sage.Zenvato.DataAccess
{
	/// <summary>
	/// PhaseDLO provides Data Acess Layer operations for collections of Zenvato Phase entities DHOs.
	/// </summary>
	public class PhaseDLO : MaintenanceDLO
	{
		/// <summary>
	  /// The maximum size in bytes of the PhaseID column.
	  /// </summary>
		private const UInt32 LENGTH_PHASE_ID = 20; // UTF-8
		

    /// <summary>
    /// Protected constructor to avoid multiple instances.
    /// </summary>
    protected PhaseDLO()
    {
      // We do nothing here.
    }


    /// <summary>
    /// The name of the table or view that contains data for the entity.
    /// </summary>
    /// <returns>The table or view name.</returns>
    public override string TableName
    {
      get { return "Phase"; }
    }
    
    
    /// <summary>
    /// The column name of the revision column.
    /// </summary>
    /// <returns>The revision column name.</returns>
    public override string RevisionColumnNames
    {
      get { return "LastUpdateCounter"; }
    }


    /// <summary>
    /// The name of the column that indicates whether a record is at inactive or not.
    /// </summary>
    protected override string InactiveColumnName
    {
      get { return "PhaseIsInactive"; }
    }

    /// <summary>
    /// Creates a new data handling object of the same type that this
    /// data layer object uses.
    /// </summary>
    public override EntityDHO CreateDHO()
    {
      return ( new PhaseDHO() );
    }


    /// <summary>
    /// Converts the property enumeration value to the name of the appropriate database column.
    /// </summary>
    /// <param name="value">The property's enumeration value.</param>
    /// <returns>The name of the corresponding database column, or null if the given
    /// value is not valid.</returns>
    public override string ColumnNameFromEnum( Enum value )
    {
      string        name = null;

      // Values not listed here return null, and a value that is not a PhaseProperty throws an
      // InvalidCastException on this cast.
      switch ( ( PhaseProperty ) value )
      {
        case PhaseProperty.CostType:
          name = "CostType";
          break;

        case PhaseProperty.Description:
          name = "PhaseDescription";
          break;

        case PhaseProperty.Guid:
          name = "GUID";
          break;

        case PhaseProperty.HasCostCodes:
          name = "HasCostCodes";
          break;

        case PhaseProperty.ID:
          name = "PhaseID";
          break;

        case PhaseProperty.IsInactive:
          name = "PhaseIsInactive";
          break;

        case PhaseProperty.RecordNumber:
          name = "PhaseRecordNumber";
          break;

        case PhaseProperty.Revision:
          name = "LastUpdateCounter";
          break;

      }   // End 'switch'

      return ( name );
    }


    /// <summary>
    /// Converts the property name of an DHO property to the name of the appropriate database column
    /// <param name="propertyName">The name of the property in the DHO.</name>
    /// <returns>The name of the corresponding database column, or null if the given
    /// name is not valid.</returns>
    /// </summary>
    public override string ColumnNameFromProperty( string propertyName )
    {
      string        name = null;

      // Property names are matched exactly and case-sensitively, and an unknown name returns null.
      switch ( propertyName )
      {
        case "CostType":
          name = "CostType";
          break;

        case "Description":
          name = "PhaseDescription";
          break;

        case "Guid":
          name = "GUID";
          break;

        case "HasCostCodes":
          name = "HasCostCodes";
          break;

        case "ID":
          name = "PhaseID";
          break;

        case "IsInactive":
          name = "PhaseIsInactive";
          break;

        case "RecordNumber":
          name = "PhaseRecordNumber";
          break;

        case "Revision":
          name = "LastUpdateCounter";
          break;
      }   // End 'switch'

      return ( name );
    }


		/// <summary>
		/// Appends a parameter onto the given command for the specified value (sortOrder)
		/// and returns the parameter.
		/// </summary>
		/// <param name="command">The command instance to append the parameter to.</param>
		/// <param name="parameterName">The name to use for the parameter.</param>
		/// <param name="sortOrder">Specifies the column/value for which to create
		/// a parameter.</param>
		/// <param name="dho">DHO that holds value.</param>
		/// <returns>The parameter that was added.</returns>
		protected override IDbDataParameter AppendValueParameter( IDbCommand command, string parameterName,
		    PropertySortOrder sortOrder, EntityDHO dho )
		{
			IDbDataParameter         param;
      PhaseDHO           myDHO = ( PhaseDHO ) dho;

    
			param = command.CreateParameter();

      switch ( ( PhaseProperty ) sortOrder.Property )
      {
        case PhaseProperty.CostType:
          param.Value = myDHO.CostType;
          param.DbType = DbType.String;
          // CostType uses the same 20-size limit as PhaseID.
          param.Size = ( int ) LENGTH_PHASE_ID;
          break;

        case PhaseProperty.Description:
          param.Value = myDHO.Description;
          param.DbType = DbType.String;
          param.Size = 30;
          break;

        case PhaseProperty.Guid:
          param.Value = myDHO.Guid.ToByteArray();
          param.DbType = DbType.Binary;
          param.Size = 16;
          break;

        case PhaseProperty.HasCostCodes:
          param.Value = myDHO.HasCostCodes;
          param.DbType = DbType.Byte;
          break;

        case PhaseProperty.ID:
          param.Value = myDHO.ID;
          param.DbType = DbType.String;
          param.Size = ( int ) LENGTH_PHASE_ID;
          break;

        case PhaseProperty.IsInactive:
          param.Value = myDHO.IsInactive;
          param.DbType = DbType.Byte;
          break;

        case PhaseProperty.RecordNumber:
          param.Value = myDHO.RecordNumber;
          param.DbType = DbType.Int32;
          break;

        case PhaseProperty.Revision:
          param.Value = myDHO.Revision;
          param.DbType = DbType.UInt32;
          break;

        default:
          // Properties not listed here, including any added later to PhaseProperty, throw rather
          // than adding an untyped parameter.
          throw ( new InvalidCastException( "Unknown property given." ) );
      }   // End 'switch'

      param.ParameterName = parameterName;

			command.Parameters.Add( param );

			return ( param );
		}

		/// <summary>
    /// Finds out which columns make up the key for the given key.
    /// </summary>
    /// <param name="key">The key to use.</param>
    /// <returns>An array of the column name(s) that make up the key.</returns>
    protected override string[] LookupKeyColumnNames( KeyInfoBase key )
    {
      string[]         colNames = null;


      if ( key is KeyInfo<bool,string> )
      {
        // The column order must match the order of the key's values, because ValidateKeyLengths
        // and GetKeyFromReader pair columns and values by index.
        colNames = new string[]
        {
          "PhaseIsInactive",
          "PhaseID"
        };
      
      }
      else if ( key is KeyInfo<int> )
      {
        colNames = new string[]
        {
          "PhaseRecordNumber"
        };
      
      }
      else if ( key is KeyInfo<Guid> )
      {
        colNames = new string[]
        {
          "GUID"
        };
      
      }
      else if ( key is KeyInfo<string> )
      {
        colNames = new string[]
        {
          "PhaseID"
        };
      
      }
      else
      {
        // An unsupported key type is logged before the exception is thrown, so the failure also
        // appears in the data-access log.
        Log.Error( LogFile.LogCategory.DataAccess, "Bad key type given for Phase" );
        throw ( new ArgumentException( "Unknown key type", "key" ) );
      }

      return ( colNames );
    }


    /// <summary>
    /// Validates the given key's values' lengths to ensure they are valid
    /// for queries.
    /// </summary>
    /// <param name="key">The key holding the values.</param>
    /// <returns>True if its valid, false if its not.</returns>
    protected override bool ValidateKeyLengths( KeyInfoBase key )
    {
      bool         isValid = true;
      string[]     cols = LookupKeyColumnNames( key );

      for ( int index = 0, len = cols.Length; index < len; index++ )
      {
        string     colName = cols[ index ];

        // Only PhaseID has a length limit, and only for 20 characters or fewer. Other key columns
        // are always accepted.
        if ( colName == "PhaseID" )
        {
          // This compares the character count against a byte limit, so a multi-byte UTF-8 ID can
          // pass this check while still being longer than 20 bytes. A null PhaseID value throws
          // here.
          isValid = ( ( key.KeyValue( index ) as string ).Length <=
              LENGTH_PHASE_ID );
        }

        // The loop stops at the first column that is too long, so later columns are not checked
        // once the key has failed.
        if ( !isValid )
        {
          break;
        }
      }   // End 'for'

      return ( isValid );
    }

    /// <summary>
    /// Gets the entity key (if present) from the current record in the given
    /// data reader.
    /// </summary>
    /// <param name="reader">The reader to get the key from.</param>
    /// <param name="keyInfoType">The derived KeyInfoBase type to create
    /// and fill using the values from the current record self.</param>
    /// <returns>The entity data key if fully present in the record, or null
    /// if one or more columns is missing.</returns>
    protected override KeyInfoBase GetKeyFromReader( IDataRecord reader,
        KeyInfoBase keyInfoType )
    {
      KeyInfoBase       key = null;


      if ( keyInfoType is KeyInfo<bool,string> )
      {
		    // For the inactive-plus-ID key, the reader's columns 0 and 1 are expected to hold
		    // PhaseIsInactive and PhaseID, in the order that LookupKeyColumnNames gives.
		    bool         isInactive = GetBooleanByte( reader, 0 );
        string       id = GetString( reader, 1 );

        key = new KeyInfo<bool,string>( isInactive, id );

      }
      else
      {
        key = base.GetKeyFromReader( reader, keyInfoType );
      }

      return ( key );
    }                                                           

    /// <summary>
    /// Called after a command is executed to check for special return parameters and save them in
    /// the DHO.
    /// </summary>
    /// <param name="operation">The operation being performed.</param>
    /// <param name="dho">The DHO holding the values for the execute.</param>
    /// <param name="groupNumber">The group number being queried.</param>
    /// <param name="dbOperation">The current database operation context.</param>
    /// <param name="command">The command that was just executed.</param>
    protected override void PostExecuteCommand( DbOperationType operation,
        EntityDHO dho, int groupNumber, DbOperationContext dbOperation,
        IDbCommand command )
    {
      base.PostExecuteCommand( operation, dho, groupNumber, dbOperation, command );

      if ( operation == DbOperationType.Insert )
      {
        PhaseDHO       myDHO = ( PhaseDHO ) dho;

        // The record number is copied back only for group 0, and only when the DHO is new. Later
        // groups and updates leave the number the row already has.
        if ( ( groupNumber == 0 ) && myDHO.IsAdded )
        {
          // This reads the first parameter of the command. It relies on the insert parameter order
          // that AddInsertCommandParametersForDHO sets up, where the PhaseRecordNumber output
          // comes first.
          IDbDataParameter    param = command.Parameters[ 0 ] as IDbDataParameter;

          if ( param != null )
          {
            // Convert.ToInt32 throws when the output value is DBNull or out of range, so an insert
            // that returns no number fails at this point.
            myDHO.RecordNumber = Convert.ToInt32( param.Value );
          }
        }
      }   // End 'if' it's an insert operation
    }

		/// <summary>
		/// Called after the query is executed but before the reader is closed
		/// to extract the DHO's field values from the query result set.
		/// </summary>
		/// <param name="groupNumber">It is a zero-based number passed to the SQL
		/// BatchServers.  It indicates the which groups of columns the DLO retreives
		/// and tells the server to operate on.  Many DLO directly inherit from
		/// EntityDLO which only has group '0' to support the base Unique ID and
		/// Updated Properties values.  Since some of the Zenvato entities
		/// contain lengthy text note fields that can easily exceed the 8192
		/// byte SQLAPI PASS messages, we split the entity's select query columns
		/// into groups that are collectively under the 8192 byte limit.  Those DLO
		/// will have groups '0' .. 'n' to support the Updated Properties, and
		/// all other groups.
		/// </param>
		/// <param name="record">The current record of the query result set.</param>
		/// <param name="baseDHO">The DHO to fill with the record's values.</param>
		/// <param name="currentColumn">The refernce to the starting column to pull
		/// data from the reader. See firstCol doc for more info on how this is
		/// used.  Note that its not really the first column, but the current column
		/// being pulled.  This gets updated by each call to
		/// FillDHOFromReader( .. ) and only begin the starting column on the first
		/// call.  This let's the base class fill in its number of columns, then
		/// each derived class then increments it with its column count when
		/// it then be able to fill its columns.</param>
		protected override void FillDHOFromReader( int groupNumber,
				IDataRecord record, EntityDHO baseDHO, ref int currentColumn )
		{
      // Fill in columns from our base first.
			base.FillDHOFromReader( groupNumber, record, baseDHO, ref currentColumn );
    
			PhaseDHO    myDHO = ( PhaseDHO ) baseDHO;
      if ( groupNumber == 0 )
      {
 			  // The reads must follow the exact column order of SelectFieldsForGroup for group 0.
 			  // Each call advances currentColumn by one, so the eight values take eight columns
 			  // after the base's columns.
 			  myDHO.CostType = GetString( record, currentColumn++ );
	 		  myDHO.Description = GetString( record, currentColumn++ );
		  	myDHO.Guid = GetGuid( record, currentColumn++ );
			  myDHO.HasCostCodes = GetBooleanByte( record, currentColumn++ );
			  myDHO.ID = GetString( record, currentColumn++ );
			  myDHO.IsInactive = GetBooleanByte( record, currentColumn++ );
	 		  myDHO.RecordNumber = GetInt32( record, currentColumn++ );
        // The revision read here is the one that the update WHERE clause and the SET "?+1" later
        // depend on.
        myDHO.MyRevision.RevisionNumber = GetUInt32( record, currentColumn++ );
        // The DHO is marked unchanged after loading, so a freshly read row does not count as
        // edited.
        myDHO.IsUnchanged = true;
      }
      else
      {
        // Phase supports only column group 0. Any other group fails here, in SelectFieldsForGroup,
        // in GetUpdateColumnsForGroup and in AddUpdateCommandParametersForDHO.
        string     msg = string.Format( "Group {0} is not supported by {1}.",
            groupNumber.ToString(), GetType().Name );

        throw ( new ApplicationException( msg ) );
      }
    }


		/// <summary>
		/// Returns the fields to select for given group number.  This allows inheriting classes
		/// to have multiple selects to pick up different columns and allow queries for more
		/// columns.  It allows a number of columns larger than the number PASS messages can 
		/// send over the pipe.
		/// </summary>
		/// <param name="groupNumber">Group of columns to return.</param>
		protected override string SelectFieldsForGroup( int groupNumber )
		{
      string        fields = base.SelectFieldsForGroup( groupNumber );

      // A separator is added only when the base returned columns, so the result never begins with
      // a stray comma.
      if ( !string.IsNullOrEmpty( fields ) )
      {
        fields += ", ";
      }

      if ( groupNumber == 0 )
      {
 		    // The order of these columns is the contract for FillDHOFromReader, so reordering one
 		    // list without the other puts values into the wrong properties.
 		    fields += "\"CostType\", "
          + "\"PhaseDescription\", "
          + "\"GUID\", "
          + "\"HasCostCodes\", "
          + "\"PhaseID\", "
          + "\"PhaseIsInactive\", "
          + "\"PhaseRecordNumber\", "
          + "\"LastUpdateCounter\"";
      }
      else
      {
        string     msg = string.Format( "Group {0} is not supported by {1}.",
            groupNumber.ToString(), GetType().Name );

        throw ( new ApplicationException( msg ) );
      }

      return ( fields );
		}

    /// <summary>
		/// This adds all parameters necessary for the Insert command for the
    /// type of DHO supported by this DLO.
		/// </summary>
		/// <param name="baseDHO">The DHO to use when adding the insert command parameters.</param>
		/// <param name="command"></param>
		/// <param name="dbOperation">Database opertaion context being performed.</param>
		/// <param name="isReusingCmd">IndicatesTrue that the parameters from the last query are 
		/// being used.  The command has been reset and we are resetting the parameters back to the
		/// given set.  When true derive classes that add new parameters, should re-add from 
		/// their list.</param>
    protected override void AddInsertCommandParametersForDHO( EntityDHO baseDHO,
        IDbCommand command, DbOperationContext dbOperation, bool isReusingCmd )
    {
      base.AddInsertCommandParametersForDHO( baseDHO, command, dbOperation,
          isReusingCmd );

      IDbDataParameter       param;
      PhaseDHO         myDHO = ( PhaseDHO ) baseDHO;

      // This output parameter must stay first among this class's insert parameters only if the
      // base adds none. PostExecuteCommand reads Parameters[0] as the new record number, so any
      // parameter placed ahead of it would be read in its place.
      param = AddParameter( command, isReusingCmd, ":PhaseRecordNumber",
          DbType.UInt32, 0 );
      param.Direction = ParameterDirection.Output;

      param = AddParameter( command, isReusingCmd, ":PhaseID", DbType.String,
          myDHO.ID );
      param = AddParameter( command, isReusingCmd, ":PhaseDescription", DbType.String,
          myDHO.Description );
      param = AddParameter( command, isReusingCmd, ":CostType", DbType.String,
          myDHO.CostType );
      param = AddParameter( command, isReusingCmd, ":HasCostCodes", DbType.Byte,
          myDHO.HasCostCodes );
      param = AddParameter( command, isReusingCmd, ":PhaseIsInactive", DbType.Byte,
          myDHO.IsInactive );
      param = AddGuidParameter( command, isReusingCmd, ":GUID", myDHO.Guid );
      // A new row is inserted at the DHO's revision plus one. A DHO still holding revision 0 is
      // stored with counter 1, the same step that an update takes with "?+1".
      param = AddParameter( command, isReusingCmd, ":LastUpdateCounter", DbType.UInt32,
          myDHO.MyRevision.RevisionNumber + 1 );
    }

		/// <summary>
		/// Adds the parameters specific to the insert or update of DHO to the given command.
		/// </summary>
		/// <param name="groupNumber">Group of columns to add parameters for.</param>
		/// <param name="baseDHO">The DHO to add the parameters for.</param>
		/// <param name="command"></param>
		/// <param name="dbOperation">Database opertaion context being performed.</param>
		/// <param name="isReusingCmd">IndicatesTrue that the parameters from the last query are 
		/// being used.  The command has been reset and we are resetting the parameters back to the
		/// given set.  When true derive classes that add new parameters, should re-add from 
		/// their list.</param>
		protected override void AddUpdateCommandParametersForDHO( int groupNumber,
		    EntityDHO baseDHO, IDbCommand command, DbOperationContext dbOperation,
				bool isReusingCmd )
		{
			base.AddUpdateCommandParametersForDHO( groupNumber, baseDHO, command,
          dbOperation, isReusingCmd );

      IDbDataParameter       param;
      PhaseDHO         myDHO = ( PhaseDHO ) baseDHO;
      
      if ( groupNumber == 0 )
      {
        // These parameters fill the "?" placeholders in the order set by GetUpdateColumnsForGroup:
        // PhaseID, description, cost type, HasCostCodes, inactive flag, GUID, then the counter.
        // The order in both places has to match.
        param = AddParameter( command, isReusingCmd, ":PhaseID", DbType.String,
            myDHO.ID );
        param = AddParameter( command, isReusingCmd, ":PhaseDescription", DbType.String,
            myDHO.Description );
        param = AddParameter( command, isReusingCmd, ":CostType", DbType.String,
            myDHO.CostType );
        param = AddParameter( command, isReusingCmd, ":HasCostCodes", DbType.Byte,
            myDHO.HasCostCodes );
        param = AddParameter( command, isReusingCmd, ":PhaseIsInactive", DbType.Byte,
            myDHO.IsInactive );
        param = AddGuidParameter( command, isReusingCmd, ":GUID", myDHO.Guid );
        // This is the revision as it was read, not plus one, because the SQL adds one itself.
        param = AddParameter( command, isReusingCmd, ":LastUpdateCounter", DbType.UInt32,
            myDHO.MyRevision.RevisionNumber );
      }
      else
      {
        string     msg = string.Format( "Group {0} is not supported by {1}.",
            groupNumber.ToString(), GetType().Name );

        throw ( new ApplicationException( msg ) );
      }
		}

    /// <summary>
		/// This adds the parameters specific to the insert or update of DHO for WHERE clause.
    /// This exists to allow base classes to add columns that need to be updated' their
    /// WHERE clause parameters.  Strictly WHERE clause, see AddUpdateCommandParametersForDHO
    /// to add parameters for the SET part of an update.
		/// </summary>
		/// <param name="groupNumber">Group of columns to add parameters for.</param>
		/// <param name="baseDHO">The DHO to add the parameters for.</param>
		/// <param name="command"></param>
		/// <param name="dbOperation">Database opertaion context being performed.</param>
		/// <param name="isReusingCmd">IndicatesTrue that the parameters from the last query are 
		/// being used.  The command has been reset and we are resetting the parameters back to the
		/// given set.  When true derive classes that add new parameters, should re-add from 
		/// their list.</param>
    protected override void AddUpdateWhereParametersForDHO( int groupNumber,
        EntityDHO baseDHO, IDbCommand command, DbOperationContext dbOperation,
        bool isReusingCmd )
    {
		  base.AddUpdateWhereParametersForDHO( groupNumber, baseDHO, command,
          dbOperation, isReusingCmd );

      IDbDataParameter       param;
      PhaseDHO         myDHO = ( PhaseDHO ) baseDHO;
      
      // WHERE parameters come after the SET parameters and bind to GetWhereClause in the same
      // order, GUID first and then the counter.
      param = AddGuidParameter( command, isReusingCmd, ":WhGUID", myDHO.Guid );

      uint        revision = myDHO.MyRevision.RevisionNumber;

      if ( 0 < groupNumber )
      {
        revision++;
      }
      // Update groups above zero use the revision plus one, because group 0 has already raised
      // LastUpdateCounter by one in this same save. For example, a stored revision of 7 becomes 8
      // after group 0, so later groups must match 8.
      param = AddParameter( command, isReusingCmd, ":WhLastUpdateCounter",
          DbType.UInt32, revision );
    }


		/// <summary>
		/// Returns the specific column names to update for given group number.
    /// This ties in with SelectFieldsForGroup( .. ).
		/// </summary>
		/// <param name="groupNumber">Group to return list of columns to update.</param>
		/// <returns>Comma separated list of Sql columns and ? placement holders to use.</returns>
    protected override string GetUpdateColumnsForGroup( int groupNumber )
    {
      string        fields = base.GetUpdateColumnsForGroup( groupNumber );

      // A separator is added only when the base returned update columns, so the result never
      // begins with a stray comma.
      if ( !string.IsNullOrEmpty( fields ) )
      {
        fields += ", ";
      }

      if ( groupNumber == 0 )
      {
        // "LastUpdateCounter" = ?+1 makes the database raise the counter itself. The bound value
        // is the revision that was read, so a row read at revision 7 is written back as 8.
        fields += "\"PhaseID\" = ?, "
        + "\"PhaseDescription\" = ?, "
        + "\"CostType\" = ?, "
        + "\"HasCostCodes\" = ?, "
        + "\"PhaseIsInactive\" = ?, "
        + "\"GUID\" = ?, "
        + "\"LastUpdateCounter\" = ?+1";
      }
      else
      {
        string     msg = string.Format( "Group {0} is not supported by {1}.",
            groupNumber.ToString(), GetType().Name );

        throw ( new ApplicationException( msg ) );
      }

      return ( fields );
    }

		/// <summary>
		/// Returns the filter clause generated from the base classes GetWhereClause, appended 
		/// with a revision filter on the the given columns.  Derived classes that add onto the
		/// default SelectComand() query, can append their where clauses onto these return
		/// WHERE clauses.
		/// </summary>
		protected override string GetWhereClause()
		{
				string   baseFilter = base.GetWhereClause();
				// The revision filter is an optimistic concurrency check. If another writer has
				// raised LastUpdateCounter since this row was read, no row matches the GUID and
				// counter pair, so the stale update changes nothing.
				string   newWhereClause = "\"GUID\" = ? AND "
				    + "\"LastUpdateCounter\" = ?";

				if ( !string.IsNullOrEmpty( baseFilter ) )
				{
						// Both filters are wrapped in parentheses, so that an OR in the base
						// filter cannot weaken the revision check.
						newWhereClause = string.Format( "({0}) AND ({1})", baseFilter,
						    newWhereClause );
				}

				return ( newWhereClause );
		}			
		
		/// <summary>
    /// Lock object guarding creation of the singleton instance.
    /// </summary>
    private static object       s_syncRoot = new Object();

		/// <summary>
    /// My singleton instance.
    /// </summary>
    private static volatile PhaseDLO      s_DLO = null;

    /// <summary>
    /// Holds the double-checked singleton.
    /// </summary>
    public static PhaseDLO Instance
    {
      get
      {
        // This is double-checked locking. The volatile field makes sure that a thread skipping the
        // lock sees a fully built instance, and the second check inside the lock stops two threads
        // that raced past the first check from creating two instances.
        if ( s_DLO == null )
        {
          lock ( s_syncRoot )
          {
            if ( s_DLO == null )
            {
              s_DLO = new PhaseDLO();
            }
          }
        }

        return ( s_DLO );
      }
    }
	}
}
