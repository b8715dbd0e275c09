namespace Sage.Zenvato.DataAccess
{
    using System;
    using System.Data;
    using Sage.Zenvato.DataTypes;
    using Sage.Zenvato.DataTypes.PropertyEnums;
    using Sage.DALRONO.RALNONO.Framework.Common;
    using Sage.DALRONO.RALNONO.Framework.DataAccess;
    using Sage.DALRONO.RALNONO.Framework.DataTypes;

    /// <summary>A DLO class for Alarms.</summary>
    public class AlarmsDLO : ZenvatoDLO
    {
        #region Construction

        /// <summary>Constructor.</summary>
        /// <remarks/>
        protected AlarmsDLO()
        {
        }

        #endregion

        #region Instance

        /// <summary>Public static instance of this single instance class.</summary>
        /// <value>The instance.</value>
        public static AlarmsDLO Instance
        {
            // Lazily creates the single instance on first read, using double-checked locking so
            // that callers after the first never take the lock.
            get
            {
                // This first check skips the lock once the instance exists, which is the common
                // case.
                if ( s_DLO == null )
                {
                    // Only the lock makes sure that threads racing past the first check end up
                    // sharing one instance.
                    lock ( s_syncRoot )
                    {
                        // This second check is needed because another thread may have created the
                        // instance while this one waited for the lock.
                        if ( s_DLO == null )
                        {
                            s_DLO = new AlarmsDLO();
                        }
                    }
                }

                // Every caller gets the same object, so this class must keep no per-call state in
                // fields.
                return s_DLO;
            }
        }

        #endregion

        #region Data Members

        /// <summary>
        /// Volatile so that the unlocked read in Instance sees the reference written under the lock
        /// by another thread.
        /// </summary>
        private static volatile AlarmsDLO s_DLO;

        // This facilitates thread safety when locking
        private static object s_syncRoot = new object();

        #endregion

        #region Properties

        /// <summary>Gets the name of the table this DLO accesses.</summary>
        /// <value>The name of the table.</value>
        public override string TableName
        {
            // The table name used when the queries for this DLO are built.
            get { return "Alarms"; }
        }

        /// <summary>A comma-delim list of the revision columns' names this DLO needs to worry about.</summary>
        /// <value>The revision column names.</value>
        public override string RevisionColumnNames
        {
            // This name must match the revision column used in GetWhereClause,
            // GetUpdateColumnsForGroup and ColumnNameFromEnum.
            get { return "LastUpdateCounter"; }
        }

        #endregion

        #region Methods

        /// <summary>Creates a new dho and returns a reference to it.</summary>
        /// <returns>The new data handling object.</returns>
        public override EntityDHO CreateDHO()
        {
            return new AlarmsDHO();
        }

        /// <summary>Utility method to get a column name from a given value.</summary>
        /// <param name="value">The value.</param>
        /// <returns>The column name or null if not found.</returns>
        public override string ColumnNameFromEnum( Enum value )
        {
            // Maps AlarmsProperty values to column names. Any value not listed gives null, so a
            // caller must handle null for an unmapped property.
            switch ( ( AlarmsProperty )value )
            {
                case AlarmsProperty.AlertNum : return "AlertNum";

                case AlarmsProperty.ApplyNumber : return "ApplyNumber";

                case AlarmsProperty.ApplyType : return "ApplyType";

                case AlarmsProperty.BeginDate : return "BeginDate";

                case AlarmsProperty.EmailDate : return "EmailDate";

                case AlarmsProperty.EndDate : return "EndDate";

                // The column is named GUID in upper case, while the property is named Guid.
                case AlarmsProperty.Guid : return "GUID";

                case AlarmsProperty.PostOrder : return "PostOrder";

                case AlarmsProperty.RecordNumber : return "RecordNumber";

                // The Revision property is stored in the LastUpdateCounter column, which is also
                // the column used for the optimistic revision checks.
                case AlarmsProperty.Revision : return "LastUpdateCounter";

                default : return null;
            }
        }

        /// <summary>Utility method to get a column name from a given Alarms property name.</summary>
        /// <param name="propertyName">The property name.</param>
        /// <returns>The column name or null if not found.</returns>
        public override string ColumnNameFromProperty( string propertyName )
        {
            // This is the string form of ColumnNameFromEnum. Both switches must list the same
            // properties and map them to the same columns.
            switch ( propertyName )
            {
                case "AlertNum" : return "AlertNum";

                case "ApplyNumber" : return "ApplyNumber";

                case "ApplyType" : return "ApplyType";

                case "BeginDate" : return "BeginDate";

                case "EmailDate" : return "EmailDate";

                case "EndDate" : return "EndDate";

                case "Guid" : return "GUID";

                case "PostOrder" : return "PostOrder";

                case "RecordNumber" : return "RecordNumber";

                case "Revision" : return "LastUpdateCounter";

                default : return null;
            }
        }

        /// <summary>
        /// Appends a command parameter for the value of the sort order's property in the dho.
        /// </summary>
        /// <param name="command">The command to which to add the parameter.</param>
        /// <param name="parameterName">The name of the parameter.</param>
        /// <param name="sortOrder">The sort order.</param>
        /// <param name="dho">The dho.</param>
        /// <returns>
        /// The added value parameter.
        /// </returns>
        protected override IDbDataParameter AppendValueParameter( IDbCommand command, string parameterName, PropertySortOrder sortOrder, EntityDHO dho )
        {
            // Throws InvalidCastException if the DHO passed in is not an AlarmsDHO.
            AlarmsDHO dho2 = ( AlarmsDHO )dho;
            // create new sql parameter
            IDbDataParameter valueParam = command.CreateParameter();

            // Each case sets both the value and the DbType for its column. A property not listed
            // here throws rather than adding an untyped parameter.
            switch ( ( AlarmsProperty )sortOrder.Property )
            {
                case AlarmsProperty.AlertNum :
                    valueParam.Value = dho2.AlertNum;
                    valueParam.DbType = DbType.UInt16;
                    break;

                case AlarmsProperty.ApplyNumber :
                    valueParam.Value = dho2.ApplyNumber;
                    valueParam.DbType = DbType.UInt32;
                    break;

                case AlarmsProperty.ApplyType :
                    valueParam.Value = dho2.ApplyType;
                    valueParam.DbType = DbType.UInt16;
                    break;

                case AlarmsProperty.BeginDate :
                    valueParam.Value = dho2.BeginDate;
                    valueParam.DbType = DbType.Date;
                    break;

                case AlarmsProperty.EmailDate :
                    valueParam.Value = dho2.EmailDate;
                    valueParam.DbType = DbType.Date;
                    break;

                case AlarmsProperty.EndDate :
                    valueParam.Value = dho2.EndDate;
                    valueParam.DbType = DbType.Date;
                    break;

                case AlarmsProperty.Guid :
                    valueParam.Value = dho2.Guid.ToByteArray();
                    valueParam.DbType = DbType.Binary;
                    valueParam.Size = 16;
                    break;

                case AlarmsProperty.PostOrder :
                    valueParam.Value = dho2.PostOrder;
                    valueParam.DbType = DbType.UInt32;
                    break;

                case AlarmsProperty.RecordNumber :
                    valueParam.Value = dho2.RecordNumber;
                    // RecordNumber is the only value here sent as signed Int32, which matches
                    // GetInt32 in FillDHOFromReader.
                    valueParam.DbType = DbType.Int32;
                    break;

                case AlarmsProperty.Revision :
                    valueParam.Value = dho2.Revision;
                    valueParam.DbType = DbType.UInt32;
                    break;

                default : throw new InvalidCastException( "Unknown property given." );
            }

            // set parameter name
            valueParam.ParameterName = parameterName;

            // Make sure to add parameter to command before returning it
            command.Parameters.Add( valueParam );

            return valueParam;
        }

        /// <summary>Gets the key column names for the given key type.</summary>
        /// <param name="key">The key.</param>
        /// <returns>The column names matching the key type.</returns>
        protected override string[] LookupKeyColumnNames( KeyInfoBase key )
        {
            string[] columnNames = null;

            // An int key looks up by RecordNumber and a Guid key looks up by GUID. No other key
            // type is accepted.
            if ( key is KeyInfo<int> )
            {
                columnNames = new string[] {
                    "RecordNumber"
                };
            }
            else
            if ( key is KeyInfo<Guid> )
            {
                columnNames = new string[] {
                    "GUID"
                };
            }
            else
            {
                // The error is logged before throwing, so a bad key type is recorded even if the
                // exception is caught further up.
                Log.Error( LogFile.LogCategory.Error, "Bad key type given for Alarms" );
                throw new ArgumentException( "Unknown key type", "key" );
            }

            return columnNames;
        }

        /// <summary>
        /// Called for each command that got executed.
        /// After an insert, the new record number is read back from the first parameter.
        /// </summary>
        /// <param name="operation">The current operation.</param>
        /// <param name="dho">data handling object.</param>
        /// <param name="groupNumber">The group number.</param>
        /// <param name="dbOperation">The database operation.</param>
        /// <param name="command">The command.</param>
        protected override void PostExecuteCommand( DbOperationType operation, EntityDHO dho, int groupNumber, DbOperationContext dbOperation, IDbCommand command )
        {
            // The base class handles its own work first. Only an Add needs to read back a value
            // that the database generated.
            base.PostExecuteCommand( operation, dho, groupNumber, dbOperation, command );
            if ( operation == DbOperationType.Insert )
            {
                AlarmsDHO me = ( AlarmsDHO )dho;
                // Always use the first command for inserts
                if ( groupNumber == 0 && me.IsAdded )
                {
                    // The RecordNumber output parameter is added before any other in
                    // AddInsertCommandParametersForDHO, so it sits at index 0. Putting another
                    // parameter first would read the wrong value here.
                    IDbDataParameter p = command.Parameters[0] as IDbDataParameter;
                    if ( p != null )
                    {
                        // Convert.ToInt32 accepts the boxed unsigned value from the output
                        // parameter. A DBNull value would throw InvalidCastException.
                        me.RecordNumber = Convert.ToInt32( p.Value );
                    }
                }
            }
        }

        /// <summary> Performs a translation from a dataReader to a dho object.
        /// Steps needed:
        ///  -Call base class method. Very important.
        ///  -Cast baseDHO to the Alarms dho type. Makes coding easier.
        ///  -For each of the columns returned in SelectFieldsForGroup(), read the value and set it in the dho.
        ///  -Set IsUnchanged to true.
        /// </summary>
        /// <param name="groupNumber">The group number.</param>
        /// <param name="record">The record.</param>
        /// <param name="baseDHO">The base DHO with override properties.</param>
        /// <param name="currentColumn">The current column.</param>
        protected override void FillDHOFromReader( int groupNumber, IDataRecord record, EntityDHO baseDHO, ref int currentColumn )
        {
            // The base class reads its own columns first and moves currentColumn past them, so the
            // reads below start right after those columns.
            base.FillDHOFromReader( groupNumber, record, baseDHO, ref currentColumn );

            AlarmsDHO dho = ( AlarmsDHO )baseDHO;

            // Only group 0 exists for this table. Any other group throws, the same way as in
            // SelectFieldsForGroup and the update methods.
            if ( groupNumber == 0 )
            {
                // These reads must follow the exact column order in SelectFieldsForGroup, and each
                // one moves currentColumn forward by one. For example, if the base class used 2
                // columns, AlertNum is at index 2 and LastUpdateCounter is at index 11.
                dho.AlertNum = GetUInt16( record, currentColumn++ );
                dho.ApplyNumber = ( int )GetUInt32( record, currentColumn++ );
                dho.ApplyType = GetUInt16( record, currentColumn++ );
                dho.BeginDate = GetDateTime( record, currentColumn++ );
                dho.EmailDate = GetDateTime( record, currentColumn++ );
                dho.EndDate = GetDateTime( record, currentColumn++ );
                dho.Guid = GetGuid( record, currentColumn++ );
                dho.PostOrder = GetUInt32( record, currentColumn++ );
                dho.RecordNumber = GetInt32( record, currentColumn++ );
                // The revision loaded here is the value that a later update puts in its WHERE
                // clause to check that the row has not changed.
                dho.MyRevision.RevisionNumber = GetUInt32( record, currentColumn++ );

                // This is set last because the setters above could otherwise leave the freshly
                // loaded DHO marked as changed.
                dho.IsUnchanged = true;
            }
            else
            {
                throw new ApplicationException( string.Format( "Group {0} is not supported by {1}.", groupNumber.ToString(), GetType().Name ) );
            }
        }

        /// <summary>Gets the select fields for the group.</summary>
        /// <param name="groupNumber">The group number.</param>
        /// <returns>The string of columns to insert into the SELECT clause.</returns>
        protected override string SelectFieldsForGroup( int groupNumber )
        {
            // The base class fields come first. A separating comma is added only if the base class
            // returned any fields.
            string fields = base.SelectFieldsForGroup( groupNumber );

            if ( !String.IsNullOrEmpty( fields ) )
            {
                fields += ", ";
            }

            // Groups are used for subsets of similar properties and are different depending upon overrides,
            if ( groupNumber == 0 )
            {
                // The order of this list must match the order of the reads in FillDHOFromReader.
                fields += "\"AlertNum\", \"ApplyNumber\", \"ApplyType\", \"BeginDate\", \"EmailDate\", \"EndDate\", \"GUID\", \"PostOrder\", \"RecordNumber\", \"LastUpdateCounter\"";
            }
            else
            {
                throw new ApplicationException( string.Format( "Group {0} is not supported by {1}.", groupNumber.ToString(), GetType().Name ) );
            }

            return fields;
        }

        /// <summary>Performs a translation from a data handling object property to a database column.</summary>
        /// <param name="baseDHO">The base dho with override properties.</param>
        /// <param name="command">The command.</param>
        /// <param name="dbOperation">The database operation object.</param>
        /// <param name="isReusingCmd">Whether or not this reusing the same command object as a previous pass.</param>
        protected override void AddInsertCommandParametersForDHO( EntityDHO baseDHO, IDbCommand command, DbOperationContext dbOperation, bool isReusingCmd )
        {
            base.AddInsertCommandParametersForDHO( baseDHO, command, dbOperation, isReusingCmd );
            AlarmsDHO dho = ( AlarmsDHO )baseDHO;
            IDbDataParameter p;

            // RecordNumber is an output parameter whose value the database fills in. The 0 is only
            // a starting value. It must stay the first parameter so that PostExecuteCommand can
            // find it.
            p = AddParameter( command, isReusingCmd, ":RecordNumber", DbType.UInt32, 0 );
            p.Direction = ParameterDirection.Output;
            p = AddParameter( command, isReusingCmd, ":ApplyNumber", DbType.UInt32, ( uint )dho.ApplyNumber );
            p = AddParameter( command, isReusingCmd, ":ApplyType", DbType.UInt16, ( ushort )dho.ApplyType );
            p = AddParameter( command, isReusingCmd, ":AlertNum", DbType.UInt16, dho.AlertNum );
            p = AddParameter( command, isReusingCmd, ":PostOrder", DbType.UInt32, dho.PostOrder );
            p = AddParameter( command, isReusingCmd, ":BeginDate", DbType.Date, dho.BeginDate );
            p = AddParameter( command, isReusingCmd, ":EndDate", DbType.Date, dho.EndDate );
            p = AddGuidParameter( command, isReusingCmd, ":GUID", dho.Guid );
            p = AddParameter( command, isReusingCmd, ":EmailDate", DbType.Date, dho.EmailDate );
            // A new row starts with the revision set to one more than the DHO's revision, for
            // example 0 becomes 1.
            p = AddParameter( command, isReusingCmd, ":LastUpdateCounter", DbType.UInt32, dho.MyRevision.RevisionNumber + 1 );
        }

        /// <summary>Performs a translation from a data handling object property to a database column.</summary>
        /// <param name="groupNumber">The group number.</param>
        /// <param name="baseDHO">The base dho with override properties.</param>
        /// <param name="command">The command.</param>
        /// <param name="dbOperation">The database operation object.</param>
        /// <param name="isReusingCmd">Whether or not this reusing the same command object as a previous pass.</param>
        protected override void AddUpdateCommandParametersForDHO( int groupNumber, EntityDHO baseDHO, IDbCommand command, DbOperationContext dbOperation, bool isReusingCmd )
        {
            base.AddUpdateCommandParametersForDHO( groupNumber, baseDHO, command, dbOperation, isReusingCmd );
            AlarmsDHO dho = ( AlarmsDHO )baseDHO;
            IDbDataParameter p;

            // Only group 0 is supported, which matches GetUpdateColumnsForGroup.
            if ( groupNumber == 0 )
            {
                // The placeholders in GetUpdateColumnsForGroup are positional "?" marks, so these
                // parameters must be added in the same order: ApplyNumber, ApplyType, AlertNum,
                // PostOrder, BeginDate, EndDate, GUID, EmailDate, LastUpdateCounter.
                p = AddParameter( command, isReusingCmd, ":ApplyNumber", DbType.UInt32, ( uint )dho.ApplyNumber );
                p = AddParameter( command, isReusingCmd, ":ApplyType", DbType.UInt16, ( ushort )dho.ApplyType );
                p = AddParameter( command, isReusingCmd, ":AlertNum", DbType.UInt16, dho.AlertNum );
                p = AddParameter( command, isReusingCmd, ":PostOrder", DbType.UInt32, dho.PostOrder );
                p = AddParameter( command, isReusingCmd, ":BeginDate", DbType.Date, dho.BeginDate );
                p = AddParameter( command, isReusingCmd, ":EndDate", DbType.Date, dho.EndDate );
                p = AddGuidParameter( command, isReusingCmd, ":GUID", dho.Guid );
                p = AddParameter( command, isReusingCmd, ":EmailDate", DbType.Date, dho.EmailDate );
                // This sends the current revision. The SET clause adds one in SQL ("?+1"), so a
                // row at revision 5 is written with revision 6.
                p = AddParameter( command, isReusingCmd, ":LastUpdateCounter", DbType.UInt32, dho.MyRevision.RevisionNumber );
            }
            else
            {
                throw new ApplicationException( string.Format( "Group {0} is not supported by {1}.", groupNumber.ToString(), GetType().Name ) );
            }
        }

        /// <summary>Adds the where clause parameters for an update.</summary>
        /// <remarks>For groups above zero the revision is expected to be one higher.</remarks>
        /// <param name="groupNumber">The group number.</param>
        /// <param name="baseDHO">The base dho with override properties.</param>
        /// <param name="command">The command.</param>
        /// <param name="dbOperation">The database operation object.</param>
        /// <param name="isReusingCmd">Whether or not this reusing the same command object as a previous pass.</param>
        protected override void AddUpdateWhereParametersForDHO( int groupNumber, EntityDHO baseDHO, IDbCommand command, DbOperationContext dbOperation, bool isReusingCmd )
        {
            // The WHERE parameters are added after the SET parameters because positional
            // placeholders are bound in the order they appear in the statement.
            base.AddUpdateWhereParametersForDHO( groupNumber, baseDHO, command, dbOperation, isReusingCmd );
            AlarmsDHO dho = ( AlarmsDHO )baseDHO;
            IDbDataParameter p;

            // The order here, GUID first and then the revision, matches the order of the
            // placeholders in GetWhereClause.
            p = AddGuidParameter( command, isReusingCmd, ":WhGUID", dho.Guid );
            uint revNum = dho.MyRevision.RevisionNumber;
            // A group after group 0 runs after group 0 has already raised the row's counter, so it
            // must expect one more than the loaded value. For example, loaded revision 5 means
            // group 0 matches on 5 and a later group matches on 6.
            if ( 0 < groupNumber )
            {
                revNum++;
            }
            AddParameter( command, isReusingCmd, ":WhLastUpdateCounter", DbType.UInt32, revNum );
        }

        /// <summary>Returns the columns (without the where clause) for the located groups. </summary>
        /// <summary>There must be one update clause for each located group.</summary>
        /// <param name="groupNumber">The group number.</param>
        /// <returns>The columns.</returns>
        protected override string GetUpdateColumnsForGroup( int groupNumber )
        {
            string cols = base.GetUpdateColumnsForGroup( groupNumber );

            if ( !String.IsNullOrEmpty( cols ) )
            {
                cols += ", ";
            }

            // This must match what is eventually set in the sql parameter in AddUpdateCommandParametersForDHO, so use the same groups.
            if ( groupNumber == 0 )
            {
                // The order of the SET columns decides the order in which
                // AddUpdateCommandParametersForDHO must add its parameters. The counter is raised
                // in SQL, not in the parameter value.
                cols += "\"ApplyNumber\" = ?, \"ApplyType\" = ?, \"AlertNum\" = ?, \"PostOrder\" = ?, \"BeginDate\" = ?, \"EndDate\" = ?, \"GUID\" = ?, \"EmailDate\" = ?, \"LastUpdateCounter\" = ?+1";
            }
            else
            {
                throw new ApplicationException( string.Format( "Group {0} is not supported by {1}.", groupNumber.ToString(), GetType().Name ) );
            }

            return cols;
        }

        /// <summary>Returns a where clause based on table keys.</summary>
        /// <returns>A Where Clause.</returns>
        protected override string GetWhereClause()
        {
            string whereClause = base.GetWhereClause();

            // This gives the optimistic check: if another writer has changed the counter since the
            // row was loaded, no row matches and the update changes nothing.
            string whereRevisionClause = "\"GUID\" = ? AND \"LastUpdateCounter\" = ?";
            if ( String.IsNullOrEmpty( whereClause ) )
            {
                whereClause = whereRevisionClause;
            }
            else
            {
                // Each part is wrapped in parentheses so that an OR in the base clause cannot
                // combine wrongly with the revision check.
                whereClause = String.Format( "({0}) AND ({1})", whereClause, whereRevisionClause );
            }

            return whereClause;
        }

        #endregion
    }
}
