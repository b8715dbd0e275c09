/*
 * Tracks concurrent sessions in three database tables (environment, company and logon) through a
 * heartbeat timestamp on each row, which counts as live while it is at most 65 seconds behind the
 * server clock. The acquire methods first count the live sessions held from other workstations
 * against a maximum the caller supplies. They then either take over a stale existing row or insert
 * a new one, and the release methods overwrite the heartbeat with a fixed stop value instead of
 * deleting the row. UpdateSessionTimestamp keeps heartbeats fresh, while DeleteDeadSessions and
 * DeleteInvalidTimestampsSessionEnv purge stale rows. Environment and logon tables are reached
 * through the "GLOBAL" operation context and company sessions through "DEFAULT", with SQL built by
 * formatting the constants below and caller values bound as parameters.
 */
using System;
using System.Data;
using System.Text;
using Sage.Zenvato.Common;
using Sage.DALRONO.RALNONO.Framework.Common;
using Sage.DALRONO.RALNONO.Framework.DataAccess;

namespace Sage.Zenvato.DataAccess
{
  /// <summary>
  /// Each public query method opens its own operation context and the private helpers run inside
  /// the context their caller passes in, so nothing carries over from one call to the next.
  /// </summary>
  public class SessionManagerTimestamp
  {
    /// <summary>
    /// The values are distinct bits so they can be OR-ed together, and methods test a member with
    /// (type &amp; X) == X; All is 7 and selects every table.
    /// </summary>
    [Flags( )]
    public enum SessionType : short
    {
      None                = 0,

      ENVIRONMENT_SESSION = 1,

      COMPANY_SESSION     = 2,

      LOGON_SESSION       = 4,

      All                 = ENVIRONMENT_SESSION | COMPANY_SESSION | LOGON_SESSION
    }

    #region Table and Column Name constants

    /// <summary>
    /// The names are wrapped in double quotes so they reach the SQL as quoted identifiers when
    /// spliced in with string.Format.
    /// </summary>
    internal const string ENVSESS_TABLE_NAME = "\"EnvironmentSession\"";
    internal const string COSESS_TABLE_NAME = "\"CompanySession\"";
    internal const string LGNSESSN_TABLE_NAME = "\"LogonSession\"";

    // EnvironmentSession table columns
    private const string ENVSESS_HEARTBEAT_COL = "\"Timestamp\"";
    private const string ENVSESS_USERNAME_COL = "\"Username\"";
    private const string ENVSESS_PRODUCTTYPECODE_COL = "\"ProductTypeCode\"";
    private const string ENVSESS_WORKSTATION_COL = "\"Workstation\"";
    private const string ENVSESS_USETYPE_COL = "\"UseType\"";

    // CompanySession table columns
    private const string COSESS_HEARTBEAT_COL = "\"Timestamp\"";
    private const string COSESS_SERIALNUMBER_COL = "\"SerialNumber\"";
    private const string COSESS_EXTENSION_COL = "\"Extension\"";
    private const string COSESS_WORKSTATION_COL = "\"Workstation\"";

    // LogonSession table columns
    private const string LGNSESSN_HEARTBEAT_COL = "\"Heartbeat\"";

    /// <summary>
    /// {0} takes a table name and the text ends in "WHERE " with a trailing space, so a condition
    /// can follow directly. The workstation variant counts distinct workstations, so several
    /// sessions from one machine count as one.
    /// </summary>
    private const string GET_SESSION_COUNT            = "SELECT COUNT(*) " +
                                                        "FROM {0} WHERE ";
    private const string GET_SESSION_WORKSTATION_COUNT = "SELECT COUNT(DISTINCT WORKSTATION) " +
                                                        "FROM {0} WHERE ";
    private const string CHECK_SESSION_VALID = "SELECT MIN(RECORDNUMBER) " +
                                               "FROM {0} WHERE ";

    /// <summary>
    /// {0} takes either TOP 1 or nothing, {1} the column and {2} the table; WHERE has no trailing
    /// space, so whatever is appended must begin with one.
    /// </summary>
    private const string GET_SESSION_EXTENSIONS   = "SELECT {0} {1} " +
                                                    "FROM {2} WHERE";

    /// <summary>
    /// Sets the heartbeat column {1} to the server's NOW() and records the workstation through the
    /// only ? before the WHERE, so that parameter must be added first. The logon variant writes
    /// HOSTNAME instead of WORKSTATION.
    /// </summary>
    private const string BEAT_HEARTBEAT           = "UPDATE {0} SET {1} = NOW(), WORKSTATION=? WHERE";
    private const string BEAT_HEARTBEAT_LGN       = "UPDATE {0} SET {1} = NOW(), HOSTNAME=? WHERE";
    
    /// <summary>
    /// Release value: the heartbeat is overwritten with DbDefaults.ZERO_TIMESTAMP and the row is
    /// kept, so a later acquire finds it and updates it instead of inserting a new one.
    /// </summary>
    private static string STOP_HEARTBEAT          = "UPDATE {0} SET {1} = " + DbDefaults.ZERO_TIMESTAMP + " WHERE";
    
    /// <summary>
    /// The column names fill {1} onward in the order the VALUES list expects. Company rows bind
    /// serial, extension and workstation. Environment rows bind username, product type code and
    /// workstation and write UseType 0, which FOR_PRODUCT_USETYPE later matches; both stamp the
    /// heartbeat with NOW().
    /// </summary>
    private const string MAKE_HEARTBEAT_CO        = "INSERT INTO {0} " +
                                                    "({1}, {2}, {3}, {4}) " +
                                                    "VALUES(?, ?, NOW(), ?)";
    private const string MAKE_HEARTBEAT_ENV       = "INSERT INTO {0} " +
                                                    "({1}, {2}, {3}, {4}, {5}) " +
                                                    "VALUES(?, NOW(), ?, ?, 0)";
    /// <summary>
    /// Stale test, true when the heartbeat {0} is more than 65 seconds behind the server clock or
    /// is NULL. Example: a heartbeat 70 s old gives TIMESTAMPDIFF 70 &gt; 65, so the row is dead;
    /// one 30 s old is not.
    /// </summary>
    private const string INACTIVE_HEARTBEAT       = " ((TIMESTAMPDIFF( SQL_TSI_SECOND, {0}, NOW() ) > 65) " +
                                                          "OR ({0} IS NULL)) ";

    /// <summary>
    /// Live test: at most 65 seconds old. A NULL heartbeat makes the comparison unknown under SQL
    /// rules, so such rows are never counted as live.
    /// </summary>
    internal const string ACTIVE_HEARTBEAT        = " TIMESTAMPDIFF( SQL_TSI_SECOND, {0}, NOW() ) <= 65";

    /// <summary>
    /// The stored Username is trimmed on both sides before it is compared with the bound value.
    /// </summary>
    private const string FOR_SPECIFIC_USER           = " LTRIM(RTRIM(Username)) = ?";             // leading space is intentional
    private const string FOR_SPECIFIC_EXTENSION      = " Extension = ?";                          // leading space is intentional
    private const string FOR_SPECIFIC_SERIAL         = " SerialNumber = ?";                       // leading space is intentional
    private const string FOR_SPECIFIC_SESSIONID      = " SessionId = ?";                          // leading space is intentional
    private const string FOR_SPECIFIC_PRODUCTTYPECODE= " ProductTypeCode = ?";                    // leading space is intentional
    private const string FOR_PRODUCT_USETYPE         = " UseType = 0";                            // leading space is intentional
    private const string FOR_SPECIFIC_WORKSTATION    = " Workstation = ?";                        // leading space is intentional
    /// <summary>
    /// Unlike its neighbours it has no leading space, and each use puts " AND " in front of it. Its
    /// single ? excludes one workstation, the current one.
    /// </summary>
    private const string NOT_IN_SPECIFIC_WORKSTATION = "Workstation NOT IN (?)";
    /// <summary>
    /// Same text as FOR_SPECIFIC_SERIAL; the code uses the two interchangeably.
    /// </summary>
    private const string FOR_SPECIFIC_SERIALNUMBER   = " SerialNumber = ?";                       // leading space is intentional
    /// <summary>
    /// {0} is the extension column and the ? is the upper bound, so the accepted range is [0,
    /// bound] inclusive.
    /// </summary>
    private const string FOR_EXTENSIONS_IN_RANGE     = " (({0} >= 0) AND ({0} <= ?))";            // leading space is intentional
    private const string ORDER_BY_EXTENSION          = " ORDER BY {0}";                            // leading space is intentional
    /// <summary>
    /// Fills the {0} slot of GET_SESSION_EXTENSIONS, right after SELECT, so only the lowest
    /// matching extension comes back.
    /// </summary>
    private const string LIMIT_TO_FIRST_RESULT       = " TOP 1";
    private const string NOT_LIMITED_TO_FIRST_RESULT = "";
    /// <summary>
    /// Ends in WHERE with no trailing space; the conditions appended to it, INACTIVE_HEARTBEAT and
    /// FOR_INVALID_TIMESTAMP, each start with a space.
    /// </summary>
    private const string DELETE_DEAD_SESSIONS        = "DELETE FROM {0} WHERE";

    // Delete all the sessions that have invalid timestamps on the server clock
    private const string FOR_INVALID_TIMESTAMP       = " TIMESTAMPDIFF( SQL_TSI_SECOND, \r\n" +
                                                       "                                                    COALESCE(Timestamp, TIMESTAMPADD(SQL_TSI_SECOND, -66, NOW())), \r\n" +
                                                       "\t\t\t\t                                    NOW() ) > 65 OR\r\n" +
                                                       "                                                TIMESTAMPDIFF( SQL_TSI_SECOND, \r\n" +
                                                       "                                                    COALESCE(Timestamp, TIMESTAMPADD(SQL_TSI_SECOND, 131, NOW())), \r\n" +
                                                       "\t\t\t\t                                    NOW() ) < -130";
    #endregion

    /// <summary>
    /// Only derived classes can construct the class; all of its behaviour is static.
    /// </summary>
    protected SessionManagerTimestamp() { }

    /// <summary>
    /// Creates a parameter through DbManager and attaches it to the command, returning it so the
    /// caller can adjust it. The SQL uses unnamed ? markers, so the order of AddParameter calls
    /// must follow the order of the markers in the text.
    /// </summary>
    public static IDbDataParameter AddParameter( IDbCommand cmd, string parameterName, DbType type, object value )
    {
      IDbDataParameter param = DbManager.Instance.CreateParameter( parameterName, value, type );
      cmd.Parameters.Add( param );
      return param;
    }

    /// <summary>
    /// <para>
    /// A session can become invalid (or 'dead') from either careless handling or abnormal program termination.  The quantity of
    /// dead sessions will accumulate and can cause problems in certain circumstances.  This routine runs thru the requested
    /// session tables wiping away any record whose heartbeat is missing or has not been updated within the timeout.
    /// </para>
    /// <para>
    /// Each table is cleaned with a single <c>DELETE</c> statement, relying upon the database server to select and remove the
    /// dead sessions.
    /// </para>
    /// </summary>
    /// <param name="type">Delete session records of the specified type(s).</param>
    public static void DeleteDeadSessions( SessionType type )
    {
      // One builder serves every DELETE, and each block clears it with Length = 0 before
      // formatting its own statement.
      StringBuilder query = new StringBuilder( 255 );

      try
      {
        // don't go looking for environment session table entries if we're not checking for license or user sessions
        if ( (type & SessionType.ENVIRONMENT_SESSION) == SessionType.ENVIRONMENT_SESSION ||
             (type & SessionType.LOGON_SESSION) == SessionType.LOGON_SESSION )
        {
          using ( DbOperationContext dbOperation = DbManager.Instance.GetOperationContext( true, "GLOBAL" ) )
          {
            // remove dead environment session records
            if ( (type & SessionType.ENVIRONMENT_SESSION) == SessionType.ENVIRONMENT_SESSION )
            {
              query.Length = 0;

              query.AppendFormat( DELETE_DEAD_SESSIONS, ENVSESS_TABLE_NAME );
              query.AppendFormat( INACTIVE_HEARTBEAT, ENVSESS_HEARTBEAT_COL );

              using ( IDbCommand cmd = dbOperation.CreateCommand() )
              {
                cmd.CommandType = CommandType.Text;

                // Each DELETE has its own try, so a failure on one table is only written to debug
                // output and the next table is still cleaned.
                try // most times this'll respond via normal exit, so exec ordering is correct
                {
                  cmd.CommandText = query.ToString();
                  cmd.ExecuteNonQuery();
                }
                catch (Exception ex)
                {
                  System.Diagnostics.Debug.WriteLine("DeleteDeadSessions :: EnvironmentSession ==" + ex.Message);
                }
              }
            }

            // remove dead logon session records
            if ( (type & SessionType.LOGON_SESSION) == SessionType.LOGON_SESSION )
            {
              query.Length = 0;
              query.AppendFormat(DELETE_DEAD_SESSIONS, LGNSESSN_TABLE_NAME);
              query.AppendFormat(INACTIVE_HEARTBEAT, LGNSESSN_HEARTBEAT_COL );

              using ( IDbCommand cmd = dbOperation.CreateCommand() )
              {
                cmd.CommandType = CommandType.Text;

                try // most times this'll respond via normal exit, so exec ordering is correct
                {
                  cmd.CommandText = query.ToString();
                  cmd.ExecuteNonQuery();
                }
                catch (Exception ex)
                {
                  System.Diagnostics.Debug.WriteLine("DeleteDeadSessions :: LogonSession ==" + ex.Message);
                }
              }
            }
          }
        }

        // remove dead company session records
        if ( ( type & SessionType.COMPANY_SESSION ) == SessionType.COMPANY_SESSION )
        {
          // Company sessions are reached through a separate DEFAULT context.
          using ( DbOperationContext dbOperation = DbManager.Instance.GetOperationContext( true, "DEFAULT" ) )
          {
            query.Length = 0;

            query.AppendFormat( DELETE_DEAD_SESSIONS, COSESS_TABLE_NAME );
            query.AppendFormat( INACTIVE_HEARTBEAT, COSESS_HEARTBEAT_COL );

            using ( IDbCommand cmd = dbOperation.CreateCommand() )
            {
              cmd.CommandType = CommandType.Text;

              try // most times this'll respond via normal exit, so exec ordering is correct
              {
                cmd.CommandText = query.ToString();
                cmd.ExecuteNonQuery();
              }
              catch ( Exception ex )
              {
                System.Diagnostics.Debug.WriteLine( "DeleteDeadSessions :: CompanySession ==" + ex.Message );
              }
            }
          }
        }
      }
      catch ( Exception ex )
      {
        // Failures outside the inner blocks, such as opening a context, go to
        // TranslateDatabaseException and nothing here rethrows, so cleanup problems never reach
        // the caller.
        Exception e = DbManager.Instance.TranslateDatabaseException( ex );
      }
    }

    /// <summary>
    /// Opens a GLOBAL context and returns the number of live environment sessions for the running
    /// product.
    /// </summary>
    public static uint GetSessionCountEnv()
    {
      uint nTotal = uint.MaxValue;

      using ( DbOperationContext dbOperation = DbManager.Instance.GetOperationContext( true, "GLOBAL" ) )
      {
        nTotal = GetSessionCountEnv( dbOperation );
      }

      return nTotal;
    }

    /// <summary>
    /// Two-stage check. Live sessions for the product must number fewer than nMaxSessions, and then
    /// the distinct other workstations holding live sessions must too. Example with max 3: a live
    /// count of 2 passes and two other workstations gives true, while a live count of 3 gives false
    /// at once. Without a GLOBAL parameter set the result is false.
    /// </summary>
    public static bool IsAnySessionAvailableEnv( uint nMaxSessions )
    {
      bool bAvailable = false;

      if ( !DbManager.Instance.HasParameterSet( "GLOBAL" ) )
      {
        return bAvailable;
      }

      using ( DbOperationContext dbOperation = DbManager.Instance.GetOperationContext( true, "GLOBAL" ) )
      {
        uint nCount = 0;

        nCount = GetSessionCountEnv( dbOperation );

        if ( nCount < nMaxSessions )
        {
          nCount = GetOtherWorkstationCountEnv( dbOperation );

          bAvailable = (nCount < nMaxSessions);
        }
      }

      return bAvailable;
    }

    /// <summary>
    /// Counts rows with a live heartbeat, the running product's type code and UseType 0; the scalar
    /// COUNT is converted with Convert.ToUInt32.
    /// </summary>
    private static uint GetSessionCountEnv( DbOperationContext dbOperation )
    {
      uint nTotal = uint.MaxValue;
      StringBuilder query = new StringBuilder( 255 );

      query.AppendFormat( GET_SESSION_COUNT, ENVSESS_TABLE_NAME );
      query.AppendFormat( ACTIVE_HEARTBEAT, ENVSESS_HEARTBEAT_COL );
      query.Append( " AND " + FOR_SPECIFIC_PRODUCTTYPECODE );
      query.Append( " AND " + FOR_PRODUCT_USETYPE );

      using ( IDbCommand cmd = dbOperation.CreateCommand() )
      {
        cmd.CommandType = CommandType.Text;
        cmd.CommandText = query.ToString();

        // The product type is cast to int and then to ushort to match the UInt16 parameter type.
        AddParameter(cmd, ":ProductTypeCode", DbType.UInt16, (ushort)(int)FlavorManager.GetProductType());

        nTotal = Convert.ToUInt32( cmd.ExecuteScalar() );
      }

      return nTotal;
    }

    /// <summary>
    /// Counts distinct workstations other than this one that hold live sessions for the product;
    /// ProductTypeCode is added before Workstation because its marker comes first.
    /// </summary>
    private static uint GetOtherWorkstationCountEnv( DbOperationContext dbOperation )
    {
      uint nTotal = uint.MaxValue;
      StringBuilder query = new StringBuilder( 255 );

      query.AppendFormat( GET_SESSION_WORKSTATION_COUNT, ENVSESS_TABLE_NAME );
      query.AppendFormat( ACTIVE_HEARTBEAT, ENVSESS_HEARTBEAT_COL );
      query.Append( " AND " + FOR_SPECIFIC_PRODUCTTYPECODE );
      query.Append( " AND " + NOT_IN_SPECIFIC_WORKSTATION ); // leading and trailing spaces intentional
      query.Append( " AND " + FOR_PRODUCT_USETYPE );

      using ( IDbCommand cmd = dbOperation.CreateCommand() )
      {
        cmd.CommandType = CommandType.Text;
        cmd.CommandText = query.ToString();

        AddParameter(cmd, ":ProductTypeCode", DbType.UInt16, (ushort)(int)FlavorManager.GetProductType());
        AddParameter(cmd, ":Workstation", DbType.String, Win32.SessionWorkstationName);

        nTotal = Convert.ToUInt32( cmd.ExecuteScalar() );
      }

      return nTotal;
    }

    /// <summary>
    /// Takes over the user's row only if its heartbeat is stale or NULL, because INACTIVE_HEARTBEAT
    /// is part of the WHERE. A row that is still live is left alone, zero rows change and the
    /// result is false. True needs exactly one updated row, so two stale rows for the same user and
    /// product also give false.
    /// </summary>
    private static bool UpdateExistingUserRecord( DbOperationContext dbOperation, string sUsername )
    {
      string query = string.Format( BEAT_HEARTBEAT, ENVSESS_TABLE_NAME, ENVSESS_HEARTBEAT_COL );
      query +=  string.Format( INACTIVE_HEARTBEAT, ENVSESS_HEARTBEAT_COL );

      query += " AND " + FOR_SPECIFIC_USER;
      query += " AND " + FOR_SPECIFIC_PRODUCTTYPECODE;
      query += " AND " + FOR_PRODUCT_USETYPE;

      bool bStatus = false;

      using ( IDbCommand cmd = dbOperation.CreateCommand() )
      {
        cmd.CommandType = CommandType.Text;
        cmd.CommandText = query;

        // Workstation is added first because the ? in the SET clause comes before those in the
        // WHERE clause.
        AddParameter(cmd, ":Workstation", DbType.String, Win32.SessionWorkstationName);
        AddParameter(cmd, ":Username", DbType.String, sUsername);
        AddParameter(cmd, ":ProductTypeCode", DbType.UInt16, (ushort)(int)FlavorManager.GetProductType());

        bStatus = ( cmd.ExecuteNonQuery() == 1 );
      }
      return bStatus;
    }

    /// <summary>
    /// Inserts a fresh row stamped with NOW(); success means exactly one row was inserted.
    /// </summary>
    private static bool InsertNewUserRecord( DbOperationContext dbOperation, string sUsername )
    {
      string query = string.Format( MAKE_HEARTBEAT_ENV, ENVSESS_TABLE_NAME, ENVSESS_USERNAME_COL, ENVSESS_HEARTBEAT_COL, ENVSESS_PRODUCTTYPECODE_COL, ENVSESS_WORKSTATION_COL, ENVSESS_USETYPE_COL );
      bool bStatus = false;

      using ( IDbCommand cmd = dbOperation.CreateCommand() )
      {
        cmd.CommandType = CommandType.Text;
        cmd.CommandText = query;

        AddParameter(cmd, ":Username", DbType.String, sUsername);
        AddParameter(cmd, ":ProductTypeCode", DbType.UInt16, (ushort)(int)FlavorManager.GetProductType());
        AddParameter(cmd, ":Workstation", DbType.String, Win32.SessionWorkstationName);

        bStatus = ( cmd.ExecuteNonQuery() == 1 );
      }
      return bStatus;
    }

    /// <summary>
    /// Counts every row for this user and product with UseType 0, live or stale, and
    /// AcquireSessionEnv uses the answer to choose between updating and inserting.
    /// </summary>
    private static bool UserRecordAlreadyExists( DbOperationContext dbOperation, string sUsername )
    {
      string query = string.Format( GET_SESSION_COUNT, ENVSESS_TABLE_NAME );

      // GET_SESSION_COUNT already ends in "WHERE ", so the first condition follows without an AND.
      query += FOR_SPECIFIC_USER;
      query += " AND " + FOR_SPECIFIC_PRODUCTTYPECODE;
      query += " AND " + FOR_PRODUCT_USETYPE;

      uint nRecCount = 0;

      using ( IDbCommand cmd = dbOperation.CreateCommand() )
      {
        cmd.CommandType = CommandType.Text;
        cmd.CommandText = query;

        AddParameter(cmd, ":Username", DbType.String, sUsername);
        AddParameter(cmd, ":ProductTypeCode", DbType.UInt16, (ushort)(int)FlavorManager.GetProductType());

        nRecCount = Convert.ToUInt32( cmd.ExecuteScalar() );
      }
      return (nRecCount != 0);
    }

    /// <summary>
    /// Purges dead logon and environment rows first, then returns true only when no live row exists
    /// for this user and product.
    /// </summary>
    public static bool IsSessionAvailableEnv( string sUsername )
    {
      bool bUserSessionExists = false;
      
      // clean up any old sessions
      DeleteDeadSessions(SessionType.LOGON_SESSION|SessionType.ENVIRONMENT_SESSION);

      // test for a valid user-name/product-type pairing
      string query = string.Empty;
      query += string.Format( GET_SESSION_COUNT, ENVSESS_TABLE_NAME );
      query += string.Format( ACTIVE_HEARTBEAT, ENVSESS_HEARTBEAT_COL );
      query += " AND " + FOR_SPECIFIC_USER;
      query += " AND " + FOR_SPECIFIC_PRODUCTTYPECODE;
      query += " AND " + FOR_PRODUCT_USETYPE;

      using ( DbOperationContext dbOperation = DbManager.Instance.GetOperationContext( true, "GLOBAL" ) )
      using ( IDbCommand cmd = dbOperation.CreateCommand() )
      {
        cmd.CommandType = CommandType.Text;
        cmd.CommandText = query;

        AddParameter(cmd, ":Username", DbType.String, sUsername);
        AddParameter(cmd, ":ProductTypeCode", DbType.UInt16, (ushort)(int)FlavorManager.GetProductType());

        // A COUNT of 0 yields true; any live row yields false.
        bUserSessionExists = (Convert.ToInt32( cmd.ExecuteScalar() ) == 0);
      }

      return bUserSessionExists;
    }

    /// <summary>
    /// Admits the user when fewer than maxSessions other workstations hold live sessions, then
    /// updates the user's existing row or inserts a new one; there is no total-count check here.
    /// Any exception turns into false. Example: with maxSessions 2 and one other workstation live,
    /// 1 &lt; 2 lets it proceed, but if the user's row exists and is still live the update touches
    /// 0 rows and the result is false.
    /// </summary>
    public static bool AcquireSessionEnv( string sUsername, uint maxSessions )
    {
      bool bAcquiredSession = false;
      System.Diagnostics.Debug.WriteLine(DateTime.Now.ToString() + ":SessionManagerTimestamp::AcquireSessionEnv('" + sUsername + "'D)");

      try
      {
        using ( DbOperationContext dbOperation = DbManager.Instance.GetOperationContext( true, "GLOBAL" ) )
        {
          uint nCount = GetOtherWorkstationCountEnv( dbOperation );

          if ( nCount < maxSessions )
          {
            if ( UserRecordAlreadyExists( dbOperation, sUsername ) ) // lookup in db by user and product
            {
              bAcquiredSession = UpdateExistingUserRecord( dbOperation, sUsername ); // update existing row workstation=me, timestamp=now
            }
            else
            {
              bAcquiredSession = InsertNewUserRecord( dbOperation, sUsername ); // insert new row workstation // my user // now() // product
            }
          }
        }
      }
      catch ( Exception e )
      {
        bAcquiredSession = false;
      }
      return bAcquiredSession;
    }

    /// <summary>
    /// Writes the stop value into the heartbeat of every row for this user and product, with no
    /// UseType filter, and keeps the rows for a later acquire to update.
    /// </summary>
    public static void ReleaseSessionEnv( string sUsername )
    {
      string query = string.Empty;

      System.Diagnostics.Debug.WriteLine(DateTime.Now.ToString() + ":SessionManagerTimestamp::ReleaseSessionEnv('" + sUsername + "'D)");

      query += string.Format( STOP_HEARTBEAT, ENVSESS_TABLE_NAME, ENVSESS_HEARTBEAT_COL );
      // STOP_HEARTBEAT ends in WHERE, and FOR_SPECIFIC_USER supplies the leading space.
      query += FOR_SPECIFIC_USER;
      query += " AND " + FOR_SPECIFIC_PRODUCTTYPECODE;

      using ( DbOperationContext dbOperation = DbManager.Instance.GetOperationContext( true, "GLOBAL" ) )
      using ( IDbCommand cmd = dbOperation.CreateCommand() )
      {
        cmd.CommandType = CommandType.Text;
        cmd.CommandText = query;

        AddParameter(cmd, ":Username", DbType.String, sUsername);
        AddParameter(cmd, ":ProductTypeCode", DbType.UInt16, (ushort)(int)FlavorManager.GetProductType());

        cmd.ExecuteNonQuery();
      }
    }

    /// <summary>
    /// Deletes any session records that contain bad timestamps
    /// </summary>
    public static void DeleteInvalidTimestampsSessionEnv()
    {
      string query = string.Empty;

      query += string.Format( DELETE_DEAD_SESSIONS, ENVSESS_TABLE_NAME );
      // Deletes rows whose heartbeat is more than 65 s in the past or more than 130 s ahead of the
      // server clock. In the first test a NULL heartbeat becomes NOW() minus 66 s, giving 66 > 65,
      // so NULL rows are removed too. A row stamped 200 s in the future gives -200 < -130 and is
      // also removed.
      query += FOR_INVALID_TIMESTAMP;

      using ( DbOperationContext dbOperation = DbManager.Instance.GetOperationContext( true, "GLOBAL" ) )
      using ( IDbCommand cmd = dbOperation.CreateCommand() )
      {
        cmd.CommandType = CommandType.Text;
        cmd.CommandText = query;
        cmd.ExecuteNonQuery();
      }
    }

    /// <summary>
    /// Returns uint.MaxValue when no DEFAULT parameter set exists, which any "count &lt; max"
    /// comparison treats as full.
    /// </summary>
    public static uint GetSessionCountCo( string sSerialNumber )
    {
      uint nTotal = uint.MaxValue;

      if ( !DbManager.Instance.HasParameterSet( "DEFAULT" ) )
      {
        return nTotal;
      }

      using ( DbOperationContext dbOperation = DbManager.Instance.GetOperationContext( true, "DEFAULT" ) )
      {
        nTotal = GetSessionCountCo( dbOperation, sSerialNumber );
      }

      return nTotal;
    }

    /// <summary>
    /// The same two-stage check as IsAnySessionAvailableEnv, applied to one serial number in the
    /// company table and giving false without a DEFAULT parameter set.
    /// </summary>
    public static bool IsAnySessionAvailableCo( string sSerialNumber, uint nMaxSessions )
    {
      bool bAvailable = false;

      if ( !DbManager.Instance.HasParameterSet( "DEFAULT" ) )
      {
        return bAvailable;
      }

      using ( DbOperationContext dbOperation = DbManager.Instance.GetOperationContext( true, "DEFAULT" ) )
      {
        uint nCount = 0;

        nCount = GetSessionCountCo( dbOperation, sSerialNumber );

        if ( nCount < nMaxSessions )
        {
          nCount = GetOtherWorkstationCountCo( dbOperation, sSerialNumber );

          bAvailable = ( nCount < nMaxSessions );
        }
      }

      return bAvailable;
    }

    /// <summary>
    /// Returns the next available extension for the specified serial number.  The range of extensions is [0, lastExtension] inclusive.
    /// </summary>
    /// <param name="nLastExtension">Extents of the extension search [0, lastExtension]</param>
    /// <returns><code>int.MaxValue</code> if none available, else value in the range [0,lastExtension].</returns>
    public static int GetNextAvailableExtension(string sSerialNumber, uint nLastExtension)
    {
      int nExtension = int.MaxValue;

      if ( !DbManager.Instance.HasParameterSet( "DEFAULT" ) )
      {
        return nExtension;
      }

      StringBuilder query = new StringBuilder( 255 );

      // First pass: the lowest extension in [0, nLastExtension] for this serial whose row is stale
      // or has a NULL heartbeat, meaning a slot that can be reused.
      query.AppendFormat( GET_SESSION_EXTENSIONS, LIMIT_TO_FIRST_RESULT, COSESS_EXTENSION_COL, COSESS_TABLE_NAME );
      query.AppendFormat( INACTIVE_HEARTBEAT, COSESS_HEARTBEAT_COL );
      query.Append( " AND " + FOR_SPECIFIC_SERIALNUMBER );
      query.AppendFormat( " AND " + FOR_EXTENSIONS_IN_RANGE, COSESS_EXTENSION_COL );
      query.Append( " AND " + FOR_PRODUCT_USETYPE );
      query.AppendFormat( ORDER_BY_EXTENSION, COSESS_EXTENSION_COL );

      using ( DbOperationContext dbOperation = DbManager.Instance.GetOperationContext( true, "DEFAULT" ) )
      {
        // get lowest extension with timestamp out of range
        using ( IDbCommand cmd = dbOperation.CreateCommand() )
        {
          cmd.CommandType = CommandType.Text;
          cmd.CommandText = query.ToString();

          AddParameter(cmd, ":SerialNumber", DbType.String, sSerialNumber);
          AddParameter(cmd, ":LastExtension", DbType.UInt32, nLastExtension);

          // ExecuteScalar returns null when no row matches, which leaves nExtension at
          // int.MaxValue.
          object result = cmd.ExecuteScalar();
          if ( result != null )
          {
            nExtension = Convert.ToInt32( result );
          }
        }

        // The second pass runs only when the first found no reusable slot.
        if ( ( nExtension == int.MaxValue ) || ( nExtension > nLastExtension ) )
        {
          // no extension has a timestamp out of range
          // look for possible gaps in the usage
          nExtension = int.MaxValue;
          int nLastInUse = int.MaxValue;
          int nPrevExt = -1;

          query.Length = 0;

          // Lists every row in range for this serial in ascending extension order, with no
          // heartbeat filter. The first pass found no stale row, so each listed extension is
          // treated as in use. FOR_SPECIFIC_SERIALNUMBER brings its own leading space after WHERE.
          query.AppendFormat( GET_SESSION_EXTENSIONS, NOT_LIMITED_TO_FIRST_RESULT, COSESS_EXTENSION_COL, COSESS_TABLE_NAME );
          query.Append( FOR_SPECIFIC_SERIALNUMBER );
          query.AppendFormat( " AND " + FOR_EXTENSIONS_IN_RANGE, COSESS_EXTENSION_COL );
          query.Append( " AND " + FOR_PRODUCT_USETYPE );
          query.AppendFormat( ORDER_BY_EXTENSION, COSESS_EXTENSION_COL );

          using ( IDbCommand cmd = dbOperation.CreateCommand() )
          {
            cmd.CommandType = CommandType.Text;
            cmd.CommandText = query.ToString();

            AddParameter(cmd, ":SerialNumber", DbType.String, sSerialNumber);
            AddParameter(cmd, ":LastExtension", DbType.UInt32, nLastExtension);

            // Walks the sorted extensions looking for the first gap. With last extension 5 and
            // rows 0, 1, 3, the values 0 and 1 each differ by one from the previous value (which
            // starts at -1), then 3 - 1 = 2 gives extension 2. With rows 1, 2 the first read gives
            // 1 - (-1) = 2 while nPrevExt is still -1, so extension 0 is free.
            using ( IDataReader dr = cmd.ExecuteReader() )
            {
              while ( dr.Read() )
              {
                // The cast unboxes the column value, so the provider must return it as an Int32.
                nLastInUse = (int)dr.GetValue( 0 );

                if ( ( nLastInUse - nPrevExt ) > 1 )
                {
                  //  there's a gap in the sequence
                  if ( nPrevExt > -1 )
                  {
                    //  from nPrevExt to nLastInUse
                    nExtension = ( nPrevExt + 1);
                    break;
                  }
                  else if ( nPrevExt >= 0 )
                  {
                    break;
                  }
                  else
                  {
                    //  it's 0
                    nExtension = 0;
                    break;
                  }
                }
                nPrevExt = nLastInUse;
              }
            }

            // no extension has timestamp out of range & no consecutive sequence
            if ( ( nExtension == int.MaxValue ) || ( nExtension > nLastExtension ) )
            {
              if ( nLastInUse != int.MaxValue && nLastInUse < nLastExtension )
              {
                // First time through or after the last one was taken
                nExtension = nLastInUse + 1;
              }
              else if ( nLastInUse == int.MaxValue )
              {
                // No users logged in with this serial number
                nExtension = 0;
              }
              else if ( nLastInUse >= nLastExtension )
              {
                // All extensions are in use
                nExtension = int.MaxValue;
              }
            }
          }
        }
      }
      return nExtension;
    }

    /// <summary>
    /// Returns a flag indicating if the specified serial number, extension pair is available for use.
    /// </summary>
    public static bool IsSessionAvailableCo( string sSerialNumber, int nExtension )
    {
      System.Diagnostics.Debug.WriteLine(DateTime.Now.ToString() + ":SessionManagerTimestamp::IsSessionAvailableCo('" + sSerialNumber + "'D, " + nExtension.ToString() + ")");
      bool bAvailable = false;

      // Without a DEFAULT parameter set the pair is reported as unavailable.
      if ( !DbManager.Instance.HasParameterSet( "DEFAULT" ) )
      {
        return bAvailable;
      }

      // test for a valid serial number/extension pairing
      string query = string.Format( GET_SESSION_COUNT, COSESS_TABLE_NAME );
      // Counts only live rows for the serial and extension pair, with ACTIVE_HEARTBEAT supplying
      // the space after WHERE.
      query += string.Format( ACTIVE_HEARTBEAT, COSESS_HEARTBEAT_COL );
      query += " AND " + FOR_SPECIFIC_SERIAL;
      query += " AND " + FOR_SPECIFIC_EXTENSION;

      using ( DbOperationContext dbOperation = DbManager.Instance.GetOperationContext( true, "DEFAULT" ) )
      using ( IDbCommand cmd = dbOperation.CreateCommand() )
      {
        cmd.CommandType = CommandType.Text;
        cmd.CommandText = query;

        AddParameter(cmd, ":SerialNumber", DbType.String, sSerialNumber);
        AddParameter(cmd, ":Extension", DbType.Int32, nExtension);

        // Zero live rows means the pair is free; stale or released rows do not block it.
        bAvailable = (Convert.ToInt32( cmd.ExecuteScalar() ) == 0);
      }

      return bAvailable;
    }

    // Checks whether the serial/extension pair already has a record in the session table
    private static bool SerialExtensionAlreadyExists( DbOperationContext dbOperation, string sSerialNumber, int nExtension )
    {
      // Counts all rows for the pair whatever their heartbeat, so a stale or released row still
      // counts and makes AcquireSessionCo update it instead of inserting.
      int nExtant = 0; // number found in query

      string query = string.Format( GET_SESSION_COUNT, COSESS_TABLE_NAME );

      query += FOR_SPECIFIC_SERIALNUMBER;
      query += " AND " + FOR_SPECIFIC_EXTENSION;

      // get number of queried records (should only be 0 or 1, but there may be errors, or duplicates allowed in the future).
      using ( IDbCommand cmd = dbOperation.CreateCommand() )
      {
        cmd.CommandType = CommandType.Text;
        cmd.CommandText = query;

        AddParameter(cmd, ":SerialNumber", DbType.String, sSerialNumber);
        AddParameter(cmd, ":Extension", DbType.Int32, nExtension);

        nExtant = Convert.ToInt32( cmd.ExecuteScalar() );
      }

      return ( nExtant > 0 );
    }

    /// <summary>
    /// Counts live rows for the serial with UseType 0, across all extensions and workstations.
    /// </summary>
    private static uint GetSessionCountCo( DbOperationContext dbOperation, string sSerialNumber )
    {
      uint nTotal = uint.MaxValue;
      StringBuilder query = new StringBuilder( 255 );

      query.AppendFormat( GET_SESSION_COUNT, COSESS_TABLE_NAME );
      query.AppendFormat( ACTIVE_HEARTBEAT, COSESS_HEARTBEAT_COL );
      query.Append( " AND " + FOR_SPECIFIC_SERIAL );
      query.Append( " AND " + FOR_PRODUCT_USETYPE );

      using ( IDbCommand cmd = dbOperation.CreateCommand() )
      {
        cmd.CommandType = CommandType.Text;
        cmd.CommandText = query.ToString();

        AddParameter(cmd, ":SerialNumber", DbType.String, sSerialNumber);

        nTotal = Convert.ToUInt32( cmd.ExecuteScalar() );
      }

      return nTotal;
    }

    /// <summary>
    /// Counts distinct workstations other than this one with live rows for the serial; unlike the
    /// environment variant, it has no UseType filter.
    /// </summary>
    private static uint GetOtherWorkstationCountCo( DbOperationContext dbOperation, string sSerialNumber )
    {
      uint nTotal = uint.MaxValue;
      StringBuilder query = new StringBuilder( 255 );

      query.AppendFormat( GET_SESSION_WORKSTATION_COUNT, COSESS_TABLE_NAME );
      query.AppendFormat( ACTIVE_HEARTBEAT, COSESS_HEARTBEAT_COL );
      query.Append( " AND " + NOT_IN_SPECIFIC_WORKSTATION ); // leading and trailing spaces intentional
      query.Append( " AND " + FOR_SPECIFIC_SERIAL );

      using ( IDbCommand cmd = dbOperation.CreateCommand() )
      {
        cmd.CommandType = CommandType.Text;
        cmd.CommandText = query.ToString();

        AddParameter(cmd, ":Workstation", DbType.String, Win32.SessionWorkstationName);
        AddParameter(cmd, ":SerialNumber", DbType.String, sSerialNumber);

        nTotal = Convert.ToUInt32( cmd.ExecuteScalar() );
      }

      return nTotal;
    }

    // Updates workstation and timestamp for a currently existing serial/extension row
    private static bool UpdateExistingSerialRecord( DbOperationContext dbOperation, string sSerialNumber, int nExtension )
    {
      // Takes over the pair's row only while its heartbeat is stale or NULL. A live row, whichever
      // workstation holds it, is left untouched and the result is false.
      string query = string.Format( BEAT_HEARTBEAT, COSESS_TABLE_NAME, COSESS_HEARTBEAT_COL );

      query += string.Format( INACTIVE_HEARTBEAT, COSESS_HEARTBEAT_COL );

      query += " AND " + FOR_SPECIFIC_SERIAL;
      query += " AND " + FOR_SPECIFIC_EXTENSION;

      bool bStatus = false;

      using ( IDbCommand cmd = dbOperation.CreateCommand() )
      {
        cmd.CommandType = CommandType.Text;
        cmd.CommandText = query;

        AddParameter(cmd, ":Workstation", DbType.String, Win32.SessionWorkstationName);
        AddParameter(cmd, ":SerialNumber", DbType.String, sSerialNumber);
        AddParameter(cmd, ":Extension", DbType.Int32, nExtension);

        bStatus = ( cmd.ExecuteNonQuery() == 1 );
      }
      return bStatus;
    }

    /// <summary>
    /// Inserts the serial, the extension, a NOW() heartbeat and this workstation; true only if
    /// exactly one row was inserted.
    /// </summary>
    private static bool InsertNewSerialRecord( DbOperationContext dbOperation, string sSerialNumber, int nExtension )
    {
      string query = string.Format( MAKE_HEARTBEAT_CO, COSESS_TABLE_NAME, COSESS_SERIALNUMBER_COL, COSESS_EXTENSION_COL, COSESS_HEARTBEAT_COL, COSESS_WORKSTATION_COL );
      bool bStatus = false;

      using ( IDbCommand cmd = dbOperation.CreateCommand() )
      {
        cmd.CommandType = CommandType.Text;
        cmd.CommandText = query;

        AddParameter(cmd, ":SerialNumber", DbType.String, sSerialNumber);
        AddParameter(cmd, ":Extension", DbType.Int32, nExtension);
        AddParameter(cmd, ":Workstation", DbType.String, Win32.SessionWorkstationName);

        bStatus = ( cmd.ExecuteNonQuery() == 1 );
      }
      return bStatus;
    }

    /// <summary>
    /// A serial shorter than 8 characters or a missing DEFAULT parameter set gives false, and a
    /// null serial throws because Length is read first. Next, distinct other workstations and then
    /// total live sessions for the serial must each be below maxSessions before the pair is updated
    /// or inserted. Example with maxSessions 3: one other workstation and 2 live sessions passes,
    /// while 3 live sessions gives false.
    /// </summary>
    public static bool AcquireSessionCo( string sSerialNumber, int nExtension, uint maxSessions )
    {
      bool bAcquiredSession = false;
      if (sSerialNumber.Length < 8 ||
        !DbManager.Instance.HasParameterSet("DEFAULT"))
      {
        return bAcquiredSession;
      }

      System.Diagnostics.Debug.WriteLine(DateTime.Now.ToString() + ":SessionManagerTimestamp::AcquireSessionCo('" + sSerialNumber + "'D, " + nExtension.ToString() + ")");

      try
      {

        using (DbOperationContext dbOperation = DbManager.Instance.GetOperationContext(true, "DEFAULT"))
        {
          uint nCount = GetOtherWorkstationCountCo(dbOperation, sSerialNumber);

          if (nCount < maxSessions)
          {
            nCount = GetSessionCountCo(dbOperation, sSerialNumber);

            if (nCount < maxSessions)
            {
              if (SerialExtensionAlreadyExists(dbOperation, sSerialNumber, nExtension)) // lookup in db by serial+ext pair
              {
                bAcquiredSession = UpdateExistingSerialRecord(dbOperation, sSerialNumber, nExtension); // Update db row w/ workstation=me, timestamp=now
              }
              else
              {
                bAcquiredSession = InsertNewSerialRecord(dbOperation, sSerialNumber, nExtension); // Create db row w/ serial,ext,now,workstation=me
              }
            }
          }
        }
      }
      catch (Exception e)
      {
        // force a FALSE result on any SQL exceptions caught trying to insert dups...
        bAcquiredSession = false;
      }
      return bAcquiredSession;
    }

    /// <summary>
    /// Does nothing without a DEFAULT parameter set. Otherwise it writes the stop value into the
    /// heartbeat of the pair's rows and keeps them for reuse.
    /// </summary>
    public static void ReleaseSessionCo(string sSerialNumber, int nExtension)
    {
      string query = string.Empty;

      if (!DbManager.Instance.HasParameterSet("DEFAULT"))
      {
        return;
      }

      query += string.Format( STOP_HEARTBEAT, COSESS_TABLE_NAME, COSESS_HEARTBEAT_COL );

      query += FOR_SPECIFIC_SERIAL;
      query += " AND " + FOR_SPECIFIC_EXTENSION;

      using ( DbOperationContext dbOperation = DbManager.Instance.GetOperationContext( true, "DEFAULT" ) )
      using ( IDbCommand cmd = dbOperation.CreateCommand() )
      {
        cmd.CommandType = CommandType.Text;
        cmd.CommandText = query;

        AddParameter(cmd, ":SerialNumber", DbType.String, sSerialNumber);
        AddParameter(cmd, ":Extension", DbType.Int32, nExtension);

        cmd.ExecuteNonQuery();
      }

    }

    /// <summary>
    /// Heartbeat tick: sender must be a SessionManagerTimestampEventArgs or the cast throws
    /// InvalidCastException. Company rows are matched by serial and extension, environment rows by
    /// user and product, and logon rows by session id. None of these WHERE clauses tests the
    /// heartbeat, so a row is refreshed whether it is live or stale, and each statement swallows
    /// its own failure so the others still run.
    /// </summary>
    public static void UpdateSessionTimestamp( object sender )
    {
      SessionManagerTimestampEventArgs args = (SessionManagerTimestampEventArgs)sender;

      // One builder serves all three updates; the later blocks clear it with Length = 0 before
      // reuse.
      StringBuilder query = new StringBuilder( 255 );

      // CompanySession
      if ( args.UpdateCompanySession && DbManager.Instance.HasParameterSet( "DEFAULT" ) )
      {
        using ( DbOperationContext dbOperation = DbManager.Instance.GetOperationContext( true, "DEFAULT" ) )
        {
          string serverTime = DatabaseContextDLO.GetServerLocalDateTime( dbOperation ).ToString();

          // BEAT_HEARTBEAT ends in WHERE, and FOR_SPECIFIC_SERIAL supplies the leading space.
          query.AppendFormat( BEAT_HEARTBEAT, COSESS_TABLE_NAME, COSESS_HEARTBEAT_COL, serverTime );
          query.Append( FOR_SPECIFIC_SERIAL );
          query.Append( " AND " ); // leading and trailing spaces intentional
          query.Append( FOR_SPECIFIC_EXTENSION );

          using ( IDbCommand cmd = dbOperation.CreateCommand() )
          {
            cmd.CommandType = CommandType.Text;
            cmd.CommandText = query.ToString();

            AddParameter(cmd, ":Workstation", DbType.String, Win32.SessionWorkstationName);
            AddParameter(cmd, ":SerialNumber", DbType.String, args.SerialNumber);
            AddParameter(cmd, ":Extension", DbType.Int32, args.Extension );

            try
            {
              cmd.ExecuteNonQuery();
            }
            catch
            {
            }
          }
        }
      }

      // EnvironmentSession
      if ( args.UpdateEnvironmentSession || args.UpdateLogonSession )
      {
        // The GLOBAL context opens if either refresh is requested; the environment refresh is
        // skipped when LoginUser is null or empty.
        using ( DbOperationContext dbOperation = DbManager.Instance.GetOperationContext( true, "GLOBAL" ) )
        {
          string serverTime = DatabaseContextDLO.GetServerLocalDateTime( dbOperation ).ToString();

          if ( args.UpdateEnvironmentSession && !(string.IsNullOrEmpty(args.LoginUser)) )
          {
            query.Length = 0;

            query.AppendFormat( BEAT_HEARTBEAT, ENVSESS_TABLE_NAME, ENVSESS_HEARTBEAT_COL, serverTime );
            query.Append( FOR_SPECIFIC_USER );
            query.Append( " AND " ); // leading and trailing spaces intentional
            query.Append( FOR_SPECIFIC_PRODUCTTYPECODE );

            using ( IDbCommand cmd = dbOperation.CreateCommand() )
            {
              cmd.CommandType = CommandType.Text;
              cmd.CommandText = query.ToString();

              AddParameter(cmd, ":Workstation", DbType.String, Win32.SessionWorkstationName);
              AddParameter(cmd, ":Username", DbType.String, args.LoginUser);
              AddParameter(cmd, ":ProductTypeCode", DbType.UInt16, (ushort)(int)FlavorManager.GetProductType());

              try
              {
                cmd.ExecuteNonQuery();
              }
              catch
              {
              }
            }
          }

          if ( args.UpdateLogonSession )
          {
            query.Length = 0;

            query.AppendFormat( BEAT_HEARTBEAT_LGN, LGNSESSN_TABLE_NAME, LGNSESSN_HEARTBEAT_COL, serverTime );
            query.Append( FOR_SPECIFIC_SESSIONID );

            using ( IDbCommand cmd = dbOperation.CreateCommand() )
            {
              cmd.CommandType = CommandType.Text;
              cmd.CommandText = query.ToString();

              // Hostname fills the HOSTNAME=? marker, so it is added before the session id.
              AddParameter(cmd, ":Hostname", DbType.String, Win32.SessionWorkstationName);
              EntityDLO.AddGuidParameter(cmd, ":SessionId", args.LogonSessionId );

              try
              {
                cmd.ExecuteNonQuery();
              }
              catch
              {
              }
            }
          }
        }
      }
    }
  }
}
