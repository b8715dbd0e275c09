using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Security;
using System.Text;
using System.Threading;
using PervasiveData = Pervasive.Data.SqlClient;
using Pervasive.Data.SqlClient;
using Sage.Zenvato.Common;
using Sage.Zenvato.DataAccess;
using Sage.Zenvato.DataTypes;
using Sage.DALRONO.RALNONO.Framework.Common;
using Sage.DALRONO.RALNONO.Framework.DataAccess;
using Sage.DALRONO.RALNONO.Framework.DataTypes;

namespace Sage.Zenvato.DataAccess
{
    /// <summary>
    /// This singleton class is the Pervasive specific implementation of the DbManager framework class.
    /// The methods from the base class which this class overrides allow the generic DLO knowledge in 
    /// the framework namespace to be specific to the Pervasive database. 
    /// </summary>
    [Serializable]
    [SuppressUnmanagedCodeSecurity]
    public sealed class PervasiveDbManager : DbManager
    {
        /// <summary>
        /// key into our table which holds our default connection parameters.
        /// </summary>
        public const string DEFAULT_GLOBAL = "DEFAULT_GLOBAL";


        /// <summary>
        /// key into our table which holds our default connection parameters.
        /// </summary>
        public const string DEFAULT_SYSTEM = "DEFAULT_SYSTEM";

        /// <summary>
        /// min major version for pervasive that we support.
        /// </summary>
        public const int MIN_PERVASIVE_VERSION_MAJOR = 3;

        /// <summary>
        /// min minor version for pervasive that we support.
        /// </summary>
        public const int MIN_PERVASIVE_VERSION_MINOR = 5;

        /// <summary>
        /// min release version for pervasive that we support.
        /// </summary>
        public const int MIN_PERVASIVE_VERSION_RELEASE = 0;

        /// <summary>
        /// min build version for pervasive that we support.
        /// </summary>
        public const int MIN_PERVASIVE_VERSION_BUILD = 1818;

        /// <summary>
        /// constant that enumerates the database errors.
        /// </summary>
        public enum DatabaseErrorCodes
        {
            /// <summary>
            /// no error
            /// </summary>
            Success = 0
        }


        /// <summary>
        /// Name of the temporary database needed for optimum performance
        /// </summary>
        public const string TEMP_DATABASE = "TEMPDB";

        /// <summary>
        /// Field that represents Direct Access Database cursor for our user group.
        /// </summary>
        public static readonly string DBUSER_PREFIX_DIRECT_ACESSS = "DA";

        /// <summary>
        /// Field that represents the name of read only database cursor 
        /// or user group that must be either precreated or create on a Company (Database) creation.
        /// </summary>
        public static readonly string DB_GROUP_READONLY = "ReadonlyGroup";

        /// <summary>
        /// Key to the db user
        /// </summary>
        private string m_defaultInternalDBUserID = "InternalCrystalUser";

        /// <summary>
        /// Key to the db user
        /// </summary>
        private string m_defaultExternalDBUserID = "Zenvato";


        /// <summary>
        /// max allowable connections to create for the connection pool
        /// </summary>
        private const int NUMBER_OF_CONNECTIONS_FOR_PERFORMANCE_POOL = 10;

        /// <summary>
        /// The max size of Pervasive External User Password
        /// </summary>
        public const int MAX_EXTERNAL_USER_PASSWORD_LENGTH = 8;

        /// <summary>
        /// Don't try to pull in more than 3400 statement parameters.
        /// Actually there should never be an operation which accesses nearly that many, so this is just
        /// to make it throw an exception close to the source.
        /// </summary>
        private static readonly uint s_MaxStatementParameters = 3400;

        /// <summary>
        /// Shared by every instance and thread. Unknown makes the next Open probe IPv4 and IPv6 in
        /// parallel. Any other value is tried first, with the other family as the fallback.
        /// </summary>
        private static AddressFamily m_PreferredNetworkType = AddressFamily.Unknown;

        /// <summary>
        /// path of the company data
        /// </summary>
        private string m_companyDataPath;

        /// <summary>
        /// static constructor
        /// </summary>
        static PervasiveDbManager()
        {
            // Runs once per type load, so DebugDbCommand rejects any statement with more than 3400
            // parameters before it reaches the provider.
            DebugDbCommand.MaxParameters = s_MaxStatementParameters;
        }


        /// <summary>
        /// constructor
        /// </summary>
        private PervasiveDbManager()
        {
            // Construction fails outright when the provider assembly is below the minimum version,
            // so no instance is ever built against an unsupported client.
            if (!ValidatePervasiveSqlClientVersion())
            {
                throw new DatabaseVersionException(ResourceManager.Instance.GetString("Pervasive.SqlClient.Version.Error"));
            }
        }

        /// <summary>
        /// Attempts to validate the version of the Pervasive SQL Client
        /// </summary>
        /// <returns></returns>
        private bool ValidatePervasiveSqlClientVersion()
        {
            bool success = false;

            // the PsqlTrace is in the Pervasive.Data.SqlClient assembly, so we want to get the file version
            // of that assembly in order to determine if it's a valid version
            Assembly assembly = Assembly.GetAssembly(typeof(PsqlTrace));

            // get the custom assembly attribute, for the file version
            object[] attributes = assembly.GetCustomAttributes(typeof(AssemblyFileVersionAttribute), false);

            // An assembly without a file version attribute is treated as unsupported.
            if (attributes.Length > 0)
            {
                string strVersion = (attributes[0] as AssemblyFileVersionAttribute).Version;
                return MeetsMinimumVersion(strVersion);
            }

            return success;
        }

        /// <summary>
        /// Determines if the version info meets our minimum version requirements.
        /// We use a major.minor.release.build to determine our minimum.
        /// </summary>
        /// <param name="fileVersionData"></param>
        /// <returns></returns>
        private bool MeetsMinimumVersion(string fileVersionData)
        {
            bool success = false;
            int iMajor = 0; int iMinor = 0; int iRelease = 0; int iBuild = 0;

            // the version info is of the form major.minor.release.build
            string[] versionData = fileVersionData.Split(new char[] { '.' });
            if ((versionData.Length >= 4) &&
                 Int32.TryParse(versionData[0], out iMajor) &&
                 Int32.TryParse(versionData[1], out iMinor) &&
                 Int32.TryParse(versionData[2], out iRelease) &&
                 Int32.TryParse(versionData[3], out iBuild))
            {
                // valid version info, so compare it
                if (iMajor > MIN_PERVASIVE_VERSION_MAJOR)
                {
                    // a future major version is always accepted
                    success = true;
                }
                else if (iMajor == MIN_PERVASIVE_VERSION_MAJOR)
                {
                    if (iMinor > MIN_PERVASIVE_VERSION_MINOR)
                    {
                        success = true;
                    }
                    else if (iMinor == MIN_PERVASIVE_VERSION_MINOR)
                    {
                        // With major 3 and minor 5, a higher release passes whatever the build.
                        // Only release 0 compares the build against 1818.
                        if (iRelease > MIN_PERVASIVE_VERSION_RELEASE)
                        {
                            success = true;
                        }
                        else if ((iRelease == MIN_PERVASIVE_VERSION_RELEASE) && (iBuild >= MIN_PERVASIVE_VERSION_BUILD))
                        {
                            success = true;
                        }
                    }
                }
            }

            return success;
        }

        /// <summary>
        /// overridden method from baseclass to clear all pools for a connection.
        /// </summary>
        protected override void ClearAllPoolsInternal()
        {
            // Provider pools are cleared first, and then the base class runs its own clearing.
            PervasiveData.PsqlConnection.ClearAllPools();
            base.ClearAllPoolsInternal();
        }

        /// <summary>
        /// method to clear a connection pool
        /// </summary>
        /// <param name="connection"></param>
        protected override void ClearPoolInternal(IDbConnection connection)
        {
            PervasiveData.PsqlConnection psqlConnection = connection as PervasiveData.PsqlConnection;
            // Connections of another type skip provider pool clearing but still reach the base
            // class.
            if (psqlConnection != null)
            {
                PervasiveData.PsqlConnection.ClearPool(psqlConnection);
            }
            base.ClearPoolInternal(connection);
        }

        /// <summary>
        /// Opens the connection against the given IP address.
        /// </summary>
        /// <param name="connection"></param>
        /// <param name="parameters"></param>
        /// <param name="ip"></param>
        /// <returns></returns>
        private bool Open(PervasiveData.PsqlConnection connection, ConnectionParameters parameters, IPAddress ip)
        {
            // Any failure to open returns false so the caller can move on to the next address.
            // This includes an unreachable address and a rejected login.
            try
            {
                // The parameters keep this IP and the connection string built from it, even when
                // the open fails. A later caller sees the values from the last attempt.
                parameters.ServerIPAddress = ip.ToString();
                BuildConnectionString(parameters);
                connection.ConnectionString = parameters.ConnectionString;
                connection.Open();
                return true;
            }
            catch (Exception)
            {
            }

            return false;
        }

        /// <summary>
        /// Opens the connection against the first address of the given type that accepts it.
        /// </summary>
        /// <param name="connection"></param>
        /// <param name="parameters"></param>
        /// <param name="address_type"></param>
        /// <param name="ipAddresses"></param>
        /// <returns></returns>
        private bool Open(PervasiveData.PsqlConnection connection, ConnectionParameters parameters, AddressFamily address_type, IPAddress[] ipAddresses)
        {
            // Addresses are tried in the order DNS returned them, and only those of the requested
            // family. An empty array or no matching family returns false.
            foreach (IPAddress ip in ipAddresses)
            {
                if (ip.AddressFamily == address_type)
                {
                    if (Open(connection, parameters, ip))
                        return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Probes both IPV4 and IPV6 networks in parallel and uses whichever network type returns first.
        /// </summary>
        /// <param name="connection"></param>
        /// <param name="parameters"></param>
        /// <param name="ipAddresses"></param>
        /// <returns></returns>
        private bool ProbePreferredNetwork(PervasiveData.PsqlConnection connection, ConnectionParameters parameters, IPAddress[] ipAddresses)
        {
            // One event per family. Each probe thread signals its own event when it finishes,
            // whether or not it connected.
            AutoResetEvent[] events = new AutoResetEvent[2] { new AutoResetEvent(false), new AutoResetEvent(false) };
            OpenConnectionThread ip4Thread = new OpenConnectionThread();
            OpenConnectionThread ip6Thread = new OpenConnectionThread();
            ip4Thread.ProbeConnection(this, parameters, AddressFamily.InterNetwork, ipAddresses, events[0]);
            ip6Thread.ProbeConnection(this, parameters, AddressFamily.InterNetworkV6, ipAddresses, events[1]);

            WaitHandle[] handles = events;

            // WaitAny returns the index of the first event signalled, so 0 means the IPv4 probe
            // finished first. Finishing first does not mean it connected. On failure, the code
            // waits for the other probe and tries that one. Neither wait has a timeout, so in the
            // worst case this blocks until both probe threads finish.
            if (WaitHandle.WaitAny(handles) == 0)
            {
                // TryConnect opens the caller's connection at the address the probe reached. On
                // success it records that family as preferred.
                if (ip4Thread.TryConnect(connection, parameters))
                {
                    return true;
                }
                else
                {
                    events[1].WaitOne();
                    if (ip6Thread.TryConnect(connection, parameters))
                    {
                        return true;
                    }
                }
            }
            else
            {
                if (ip6Thread.TryConnect(connection, parameters))
                {
                    return true;
                }
                else
                {
                    events[0].WaitOne();
                    if (ip4Thread.TryConnect(connection, parameters))
                    {
                        return true;
                    }
                }
            }
            // Both probes failed, or both re-opens failed. The caller then falls through to its
            // final open.
            return false;
        }

        /// <summary>
        /// Opens a connection using the provided network type first, and if that fails opens using the opposite network type
        /// Additionally, if this is the very first open operation, it will probe both IPV4 and IPV6 networks in parallel 
        /// and set the "preferred" network type and use that going forward. 
        /// </summary>
        /// <param name="connection"></param>
        /// <param name="parameters"></param>
        private void Open(PervasiveData.PsqlConnection connection, ConnectionParameters parameters)
        {
            // Vpn to server could resolve more than one IP address.
            IPAddress[] ipAddresses = Dns.GetHostAddresses(parameters.Server);

            //"auto" is selected try to probe for them network choice
            if (m_PreferredNetworkType == AddressFamily.Unknown)
            {
                //event driven connection mechanism between Ip4 & Ip6 networks. We want the response from quicker of the 2 
                //asynchronous threads.
                if (ProbePreferredNetwork(connection, parameters, ipAddresses))
                {
                    // The preferred family was already recorded by TryConnect.
                    return;
                }
            }
            else if (m_PreferredNetworkType == AddressFamily.InterNetwork)
            {
                //Ipv4
                if (Open(connection, parameters, AddressFamily.InterNetwork, ipAddresses))
                {
                    return;
                }
                if (Open(connection, parameters, AddressFamily.InterNetworkV6, ipAddresses))
                {
                    // The fallback family worked, so later opens try it first.
                    m_PreferredNetworkType = AddressFamily.InterNetworkV6;
                    return;
                }
            }
            else if (m_PreferredNetworkType == AddressFamily.InterNetworkV6)
            {
                //Ipv6
                if (Open(connection, parameters, AddressFamily.InterNetworkV6, ipAddresses))
                {
                    return;
                }
                if (Open(connection, parameters, AddressFamily.InterNetwork, ipAddresses))
                {
                    // The fallback family worked, so later opens try it first.
                    m_PreferredNetworkType = AddressFamily.InterNetwork;
                    return;
                }
            }

            // If we got here, we failed to connect on either IP type, so reset the PreferredNetwork to force a probe on the next
            // connection attempt.
            m_PreferredNetworkType = AddressFamily.Unknown;

            // This should produce the same exception as we would have gotten with the original version of this method
            connection.Open();
        }


        /// <summary>
        /// overridden method from base class to obtain a connection and return it
        /// </summary>
        /// <param name="openConnection"></param>
        /// <returns></returns>
        public override DbOperationContext GetOperationContext(bool openConnection)
        {
            // Built from the default connection string. Opening it goes through the
            // family-selecting path, which replaces the string with one built on an IP address.
            PervasiveData.PsqlConnection connection = new PervasiveData.PsqlConnection(DefaultConnectionString);
            if (openConnection)
            {
                Open(connection, DefaultConnectionParameters);
            }

            return new DbOperationContext(connection);
        }

        /// <summary>
        /// overloaded method from base class to obtain a connection and return it
        /// </summary>
        /// <param name="openConnection"></param>
        /// <param name="parameters"></param>
        /// <returns></returns>
        public override DbOperationContext GetOperationContext(bool openConnection, ConnectionParameters parameters)
        {
            // Database, user and password must be non-null. The connection string is built only
            // when it is empty, so a string already cached on the parameters is used as is.
            Helpers.CheckForNullReference(parameters.Database, "parameters.Database");
            Helpers.CheckForNullReference(parameters.User, "parameters.User");
            Helpers.CheckForNullReference(parameters.Password, "parameters.Password");
            if (string.IsNullOrEmpty(parameters.ConnectionString))
            {
                BuildConnectionString(parameters);
            }

            PervasiveData.PsqlConnection connection = new PervasiveData.PsqlConnection(parameters.ConnectionString);
            if (openConnection)
            {
                try
                {
                    Open(connection, parameters);
                }
                catch (Exception)
                {
                    string errorInfo = String.Format("A DB connection could not be established. The connection string is:\n{0}"
                                                                 , parameters.ConnectionString);
                    // Rethrows the original exception with its stack unchanged.
                    throw;
                }
            }

            return new DbOperationContext(connection);
        }

        /// <summary>
        /// overridden method from base class that allow us to build a connection string specific to our database.
        /// </summary>
        /// <param name="parameters"></param>
        protected override void BuildConnectionString(ConnectionParameters parameters)
        {
            // The match against the machine name ignores case. The local machine always becomes
            // LOCALHOST, even when an IP address is set. Example: Server "mypc" on machine MYPC
            // gives "Server=LOCALHOST;...". Any other server uses ServerIPAddress when one is set,
            // or the upper-cased name otherwise.
            string serverName = parameters.Server.ToUpper();
            if (String.Compare(serverName, Environment.MachineName, true) == 0)
            {
                serverName = "LOCALHOST";
            }
            else if (parameters.ServerIPAddress != null)
            {
                // if we have an ip address, then all we have to do is use it for our ConnectionString
                serverName = parameters.ServerIPAddress;
            }

            // format string
            parameters.ConnectionString = String.Format("Server={0};DBQ={1};UID={2};PWD={3};Connection Lifetime={4}",
                          new object[] { serverName, parameters.Database, parameters.User, parameters.Password,
                              parameters.LifeTime});
        }

        /// <summary>
        /// overridden method from baseclass to reset our datapath for the default database
        /// </summary>
        public override void ClearDefaultDatabase()
        {
            base.ClearDefaultDatabase();
            // The cached company path is reset together with the base default database.
            m_companyDataPath = null;
        }

        /// <summary>
        /// overridden method to create a IDataAdapter based on our type
        /// </summary>
        /// <param name="selectCmd"></param>
        /// <returns></returns>
        public override IDbDataAdapter CreateDataAdapter(IDbCommand selectCmd)
        {
            // Throws InvalidCastException for a command that is not a PsqlCommand.
            PervasiveData.PsqlCommand cmd = (PervasiveData.PsqlCommand)selectCmd;
            return new PervasiveData.PsqlDataAdapter(cmd);
        }

        /// <summary>
        /// overridden method for filling an adapater
        /// </summary>
        /// <param name="theAdatper"></param>
        /// <param name="theDataSet"></param>
        public override void FillDataAdapter(IDbDataAdapter theAdatper, DataSet theDataSet)
        {
            try
            {
                // A null SelectCommand throws inside the try, so it is translated like any other
                // fill error.
                PervasiveDbManager.MyLogger.Debug(LogFile.LogCategory.DATABASE, "Filling DataAdatper:" + theAdatper.SelectCommand.CommandText.ToString());
                theAdatper.Fill(theDataSet);
            }
            catch (Exception exFromFill)
            {
                // The check avoids building the messages when debug logging is off.
                if (ZenvatoLogFile.Instance.WillLogDebug(LogFile.LogCategory.DATABASE))
                {
                    PervasiveDbManager.MyLogger.Debug(LogFile.LogCategory.DATABASE, "Error filling DataAdatper(Msg) :" + exFromFill.Message);
                    PervasiveDbManager.MyLogger.Debug(LogFile.LogCategory.DATABASE, "Error filling DataAdatper(Trace) :" + exFromFill.StackTrace);
                }
                // Provider errors are replaced by their typed equivalents. Other exceptions come
                // back unchanged from TranslateDatabaseException.
                throw TranslateDatabaseException(exFromFill);
            }
        }

        /// <summary>
        /// Translate a btrieve error code into an acceptible exception. This is for btrieve
        /// errors that aren't thrown as exceptions.
        /// </summary>
        /// <param name="dbErrorCode"></param>
        /// <returns></returns>
        public static DatabaseException TranslateDatabaseErrorCode(int dbErrorCode)
        {
            DatabaseException dbException = null;
            // Zero returns null. Every non-zero code gets a generic DatabaseException that carries
            // the code.
            if (dbErrorCode != 0)
            {
                switch (dbErrorCode)
                {
                    default:
                        dbException = new DatabaseException(string.Format("Database(BTrieve) error {0}", dbErrorCode));
                        break;
                }
            }

            return dbException;
        }

        /// <summary>
        /// overriden method to translate database exceptions into a more "generic" format and, if possible,
        /// an exception that we inherit from ourselves.
        /// </summary>
        /// <param name="e"></param>
        /// <returns></returns>
        public override Exception TranslateDatabaseException(Exception e)
        {
            // Classification is by message text, and the first match wins, so the order of the
            // checks matters. Each Btrieve pattern includes the closing parenthesis, so "Error 5)"
            // never matches Error 54 or Error 55. Exceptions that are not PsqlException are
            // returned unchanged.
            PsqlException psqlException = e as PsqlException;
            if (psqlException != null)
            {
                string msg = psqlException.Message;
                if (-1 != msg.IndexOf("(Btrieve Error 5)"))
                {
                    e = new DuplicateValueException(psqlException);
                }
                else if (-1 != msg.IndexOf("(Btrieve Error 10)"))
                {
                    e = new ModifiedImmutableKeyException(psqlException);
                }
                else if (-1 != msg.IndexOf("No connection could be made because the target machine actively refused it"))
                {
                    e = new ConnectionRefusedException(psqlException);
                }
                else if (-1 != msg.IndexOf("No such table or object"))
                {
                    e = new TableNotFoundException(psqlException);
                }
                else if (-1 != msg.IndexOf("Invalid user authorization specification"))
                {
                    e = new InvalidConnectionPasswordException(psqlException);
                }
                else if (-1 != msg.IndexOf("(Btrieve Error 84)"))
                {
                    e = new RecordInUseException(psqlException);
                }
                else if (-1 != msg.IndexOf("(Btrieve Error 85)"))
                {
                    // Btrieve 85, Btrieve 88 and "Unable to open table" all map to
                    // TableLockedException.
                    e = new TableLockedException(psqlException);
                }
                else if (-1 != msg.IndexOf("(Btrieve Error 88)"))
                {
                    e = new TableLockedException(psqlException);
                }
                else if (-1 != msg.IndexOf("Unable to open table"))
                {
                    e = new TableLockedException(psqlException);
                }
                else if (-1 != msg.IndexOf("(Btrieve Error 161)"))
                {
                    e = new ConnectionLicenseException(psqlException);
                }
                else if (-1 != msg.IndexOf("(Btrieve Error 11)"))
                {
                    e = new InvalidDNSException(psqlException);
                }
                else
                {
                    e = new DatabaseException(psqlException);
                }
            }
            return e;
        }

        /// <summary>
        /// overridden method to create a parameter
        /// </summary>
        /// <returns></returns>
        public override IDbDataParameter CreateParameter()
        {
            PervasiveData.PsqlParameter parm = new PervasiveData.PsqlParameter();
            return parm;
        }

        /// <summary>
        /// overriden method to create a parameter based on our parameters.
        /// </summary>
        /// <param name="parameterName"></param>
        /// <param name="value"></param>
        /// <param name="type"></param>
        /// <param name="direction"></param>
        /// <returns></returns>
        public override IDbDataParameter CreateParameter(string parameterName, object value, DbType type, ParameterDirection direction)
        {
            PervasiveData.PsqlParameter parm = new PervasiveData.PsqlParameter();
            parm.ParameterName = parameterName;
            parm.DbType = type;
            // Null becomes DBNull so that the provider sends SQL NULL.
            parm.Value = (value == null) ? DBNull.Value : value;
            parm.Direction = direction;

            return parm;
        }

        /// <summary>
        /// overriden method to create a parameter based on our parameters.
        /// </summary>
        /// <param name="parameterName"></param>
        /// <param name="value"></param>
        /// <param name="type"></param>
        /// <param name="direction"></param>
        /// <param name="size"></param>
        /// <returns></returns>
        public override IDbDataParameter CreateParameter(string parameterName, object value, DbType type, ParameterDirection direction, int size)
        {
            PervasiveData.PsqlParameter parm = new PervasiveData.PsqlParameter();
            parm.ParameterName = parameterName;
            parm.DbType = type;
            // For binary values, PsqlDbType is set after DbType, so Memo is the last provider type
            // written.
            if (type == DbType.Binary)
            {
                parm.PsqlDbType = PervasiveData.PsqlDbType.Memo;
            }
            parm.Size = size;
            parm.Value = (value == null) ? DBNull.Value : value;
            parm.Direction = direction;

            return parm;
        }


        /// <summary>
        /// method to obtain cached connection information using a key.
        /// </summary>
        public ConnectionParameters GetCachedConnectionParameters(string dbToken)
        {

            // An unknown token returns null rather than throwing.
            if (this.ConnectionData.ContainsKey(dbToken))
            {
                return (ConnectionParameters)this.ConnectionData[dbToken];

            }
            return null;
        }


        /// <summary>
        /// Accessor for the company data path
        /// </summary>
        public string CompanyDataPath
        {
            get { return m_companyDataPath; }
            set { m_companyDataPath = value; }
        }

        /// <summary>
        /// Accsessor for the DB Username/id
        /// </summary>
        public string DefaultInternalDBUserID
        {
            get { return m_defaultInternalDBUserID; }
        }

        /// <summary>
        /// Accessor for External user Username/id
        /// </summary>
        public string DefaultExternalDBUserID
        {
            get { return m_defaultExternalDBUserID; }
        }


        /// <summary>
        /// Database performance comes at a cost of creating the TEMPDB; Pervasive does create one even if a.) not configured
        /// or b.) doesn't exist. However, the PSQLWarm.exe can be configured to force this creation to avoid the performance hit. This
        /// method, while it has a valid connection, forces the TEMPDB creation using the current ConnectionParameters
        /// </summary>
        /// <param name="parameters"></param>
        public static void ForceTempDBCreation(ConnectionParameters parameters)
        {
            string serverName = parameters.Server.ToUpper();
            if (String.Compare(serverName, Environment.MachineName, true) == 0)
            {
                string appData = System.Environment.GetFolderPath(System.Environment.SpecialFolder.CommonApplicationData);
                // An empty folder path skips TEMPDB creation entirely. Only a local server gets
                // here, because the folder is created on this machine.
                if (appData != String.Empty)
                {
                    appData += @"\Pervasive Software\PSQL\";
                    string tempPath = string.Format("{0}{1}", appData, PervasiveDbManager.TEMP_DATABASE);
                    if (!Directory.Exists(tempPath))
                    {
                        Directory.CreateDirectory(tempPath);
                    }
                    // Opens through DbManager.Instance, so the singleton must already be set
                    // before this runs.
                    using (DbOperationContext context = DbManager.Instance.GetOperationContext(true, parameters))
                    {
                        //Create the TempDb
                        ExecuteNonQuery(context, SQL.CreateTEMPDB(tempPath));
                    }
                }
            }
        }

        /// <summary>
        /// create our singlton instance if it doesn't exist
        /// </summary>
        public static void SetSingletonInstance()
        {
            // Only the first call creates the instance. Later calls keep the one that exists.
            if (Instance == null)
            {
                // add this line for direct query path. 
                EntityDLO.DatabaseProvider = EntityDLO.SupportedDatabases.Pervasive;
                PervasiveDbManager.SetSingleton(new PervasiveDbManager());
            }
        }

        /// <summary>
        /// utility method to obtain our singleton instance.
        /// </summary>
        public static PervasiveDbManager Instance
        {
            // Returns null when the base singleton is a manager of another type.
            [System.Diagnostics.DebuggerStepThrough()]
            get { return DbManager.Instance as PervasiveDbManager; }
        }

        /// <summary>
        /// Executes a statement that returns no rows.
        /// </summary>
        /// <param name="dbContext"></param>
        /// <param name="sql"></param>
        private static void ExecuteNonQuery(DbOperationContext dbContext, string sql)
        {
            IDbCommand dbCmd = dbContext.CreateCommand(sql);
            dbCmd.ExecuteNonQuery();
        }

        /// <summary>
        /// launch our warm start
        /// </summary>
        public static void LaunchWarmStart()
        {
            try
            {
                // Constructing one connection object loads the provider ahead of first use. The
                // object is discarded and any error is ignored.
                PervasiveData.PsqlConnection Process = new PervasiveData.PsqlConnection();
                Process = null;
            }
            catch (Exception)
            {

            }
        }

        /// <summary>
        /// An asynchronous operation that kicks off a thread that calls a database open connection.
        /// It also attempts to pre-allocate other connections that will be available in the connection 
        /// pool.  It's a performance optimization to allow the connection pool to be populated 
        /// with sufficient connections ready to be used.
        /// </summary>
        /// <param name="data"></param>
        private void StartConnectionThread(object data)
        {
            // All ten connections are opened before any is closed. This forces the pool to create
            // ten separate connections instead of reusing one.
            try
            {
                // get our server information...
                ConnectionParameters parameters = data as ConnectionParameters;

                // create our connections within a list.
                List<PervasiveData.PsqlConnection> connectionList = new List<PervasiveData.PsqlConnection>();

                // create our connection
                for (int i = 0; i < NUMBER_OF_CONNECTIONS_FOR_PERFORMANCE_POOL; i++)
                {
                    // create our connection
                    PervasiveData.PsqlConnection connection = new PervasiveData.PsqlConnection(parameters.ConnectionString);
                    // open our connection
                    Open(connection, parameters);
                    // add to our connection collection
                    connectionList.Add(connection);
                }

                // close our connections
                foreach (PervasiveData.PsqlConnection connection in connectionList)
                {
                    //Only the PervasiveManager Instance needs to close the connections
                    //All other manager (ie. businessrules cloned managers) will operate on
                    //a connection object which points to a right connection string.
                    connection.Close();
                }
            }
            catch (Exception ex)
            {
                string size = "Exception: " + ex.Message;

            }

        }

        /// <summary>
        /// This method opens and closes a number of Db connections in order to populate the connection pool.
        /// Execution of this method is asynchronous so that it doesn't interfere with the start-up performance 
        /// of the application.
        /// </summary>
        /// <param name="parameters"></param>
        private void CreateConnectionPool(ConnectionParameters parameters)
        {
            try
            {
                // Runs on its own thread so startup does not wait for it. The thread is a
                // foreground thread, so process exit waits for the warm-up to finish.
                Thread t = new Thread(new ParameterizedThreadStart(StartConnectionThread));
                t.Start(parameters);
            }
            catch (Exception ex)
            {
                string errorMsg = "Exception: " + ex.Message;
            }
        }

        /// <summary>
        /// This method sets the pooled connection lifetime and stores the parameter set for use when opening a connection.
        /// </summary>
        /// <param name="parameterSetName"></param>
        /// <param name="parameters"></param>
        public override void CacheConnectionParameterSet(string parameterSetName, ConnectionParameters parameters)
        {
            // The lifetime is set and the string rebuilt before caching, so both the cached set
            // and the pool warm-up use the pooled lifetime.
            parameters.LifeTime = DbDefaults.POOLED_CONNECTION_LIFETIME;
            BuildConnectionString(parameters);

            // Warm-up happens only the first time "DEFAULT" is cached. This check must come before
            // the base call, because after that call HasParameterSet returns true.
            if (!base.HasParameterSet(parameterSetName) && parameterSetName == "DEFAULT")
            {
                //initialize our connection pool in a asynchronous thread which opens and closes
                //a connection. This sets up the connection pool to pregenerate a certain amount of
                //connection objects, which gives us performance. The performance is only noticable if
                //the server is not actively using the connection pool. By starting this in the 
                //CacheConnectionParameterSet method, we know where our default connections get set.
                CreateConnectionPool(parameters);
            }
            base.CacheConnectionParameterSet(parameterSetName, parameters);

            // Runs on every call, after caching. Unlike the warm-up, it runs synchronously.
            ForceTempDBCreation(parameters);
        }

        /// <summary>
        /// Checks to see if the db user exists using a provides user id.
        /// </summary>
        /// <param name="userId"></param>
        /// <returns></returns>
        public static bool DoesDbUserExist(string userId)
        {
            try
            {
                // Opens its own connection, which is disposed when the check returns.
                using (DbOperationContext dbContext = Instance.GetOperationContext(true))
                {
                    return DoesDbUserExist(dbContext, userId);
                }
            }
            catch (Exception ex)
            {
                throw DbManager.Instance.TranslateDatabaseException(ex);
            }
        }

        /// <summary>
        /// overloaded Checks to see if the db user exists using a provides user id.
        /// </summary>
        /// <param name="dbOperation"></param>
        /// <param name="userId"></param>
        public static bool DoesDbUserExist(DbOperationContext dbOperation, string userId)
        {
            // Users with flag 64 set are never counted. The id is escaped for a quoted literal,
            // and any non-zero count means the user exists.
            try
            {
                //We exclude users like DBA from this list. Inclusion in such a query will cause SQL pooling to become unreliable.
                //Anything to do with SQL code generators must be excluded.
                string sql =
                    String.Format("SELECT COUNT(*) FROM X$User WHERE " +
                    "(Xu$Flags & 64 = 0) AND " +
                    "(Xu$Name = '{0}')", EscapeSqlLiteral(userId));
                using (IDbCommand dbCmd = dbOperation.CreateCommand(sql))
                {
                    int id = Convert.ToInt32(dbCmd.ExecuteScalar());
                    return (id != 0);
                }
            }
            catch (Exception ex)
            {
                throw DbManager.Instance.TranslateDatabaseException(ex);
            }
        }

        /// <summary>
        /// overloaded method to drop database user given a user id.
        /// </summary>
        /// <param name="dbOperation"></param>
        /// <param name="userId"></param>
        public static void DropDbUser(DbOperationContext dbOperation, string userId)
        {
            try
            {
                // The existence check runs first, so dropping a missing user does nothing.
                if (DoesDbUserExist(dbOperation, userId))
                {
                    string sql = string.Format("DROP USER \"{0}\"", EscapeSqlIdentifier(userId));
                    using (IDbCommand dbCmd = dbOperation.CreateCommand(sql))
                    {
                        dbCmd.ExecuteNonQuery();
                    }
                }
            }
            catch (Exception ex)
            {
                throw DbManager.Instance.TranslateDatabaseException(ex);
            }
        }

        /// <summary>
        /// overloaded method that replaces a database user to our database
        /// </summary>
        /// <param name="dbOperation"></param>
        /// <param name="userId"></param>
        /// <param name="password"></param>
        /// <param name="groupName"></param>
        public static void ReplaceDbUser(DbOperationContext dbOperation, string userId, string password, string groupName)
        {
            // Drop and create are separate statements. If the create fails, the user stays
            // dropped.
            DropDbUser(dbOperation, userId);
            CreateDbUser(dbOperation, userId, password, groupName);
        }


        /// <summary>
        ///  overloaded method that adds a database user to our database
        /// </summary>
        /// <param name="dbOperation"></param>
        /// <param name="userId"></param>
        /// <param name="password"></param>
        /// <param name="groupName"></param>
        public static void CreateDbUser(DbOperationContext dbOperation, string userId, string password, string groupName)
        {
            try
            {
                string groupCondition = string.Empty;
                // A null or empty group name leaves out the IN GROUP clause.
                if (!string.IsNullOrEmpty(groupName))
                {
                    groupCondition = string.Format("IN GROUP \"{0}\"", EscapeSqlIdentifier(groupName));
                }

                // The password goes inside double quotes with the same doubling as identifiers.
                string sql = string.Format("CREATE USER \"{0}\" WITH PASSWORD \"{1}\" {2}",
                                                 EscapeSqlIdentifier(userId), EscapeSqlIdentifier(password), groupCondition);
                using (IDbCommand dbCmd = dbOperation.CreateCommand(sql))
                {
                    dbCmd.ExecuteNonQuery();
                }
            }
            catch (Exception ex)
            {
                throw DbManager.Instance.TranslateDatabaseException(ex);
            }
        }


        /// <summary>
        /// overloaded method to generate a db user id based on a session number
        /// </summary>
        /// <param name="prefix">A three characters user id</param>
        /// <param name="sessionNumber">An the record number that Pervasive assigned to the database session</param>
        /// <returns></returns>
        public static string GenerateDbUserId(string prefix, int sessionNumber)
        {
            // pervasive x$user limits the user id to 10 chars so use 5 digits max
            int newSessionNumber = sessionNumber % 100000;
            // Example: prefix "DA" and session 1234567 give 1234567 % 100000 = 34567, so the id is
            // "DA_34567". Sessions that differ by a multiple of 100000 map to the same id. A
            // negative session keeps its sign, so -5 gives "DA_-00005".
            string result = string.Format("{0}_{1:D5}", prefix, newSessionNumber);
            return result;
        }

        /// <summary>
        /// method to obtain the list of direct access users for exluding them from a query.
        /// </summary>
        /// <param name="dbOperation"></param>
        /// <param name="idPrefix"></param>
        /// <returns></returns>
        private static string GetSessionDbUserListCondition(DbOperationContext dbOperation, string idPrefix)
        {
            // Collects the ids of live sessions so that cleanup skips their users.
            StringBuilder sb = new StringBuilder();
            // The query reads the record numbers of the sessions in the session table. A db user whose
            // session is not in that table is already logged off.
            //
            // The time stamp is used to detect stale sessions: any session whose time stamp is more than
            // 65 seconds old is not treated as active.
            string whereCondition = string.Format(" TIMESTAMPDIFF( SQL_TSI_SECOND, {0}, NOW() ) <= 65", "\"TimeStamp\"");

            // Only sessions whose TimeStamp is at most 65 seconds old count as live.
            string sql = String.Format("SELECT RecordNumber FROM CompanySession WHERE " + whereCondition);
            using (IDbCommand dbCmd = dbOperation.CreateCommand(sql))
            {
                using (IDataReader reader = dbCmd.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        int sessionCounter = reader.GetInt32(0);
                        { // this has 0 decimal places...so safe to do
                            if (sb.Length > 0)
                            {
                                sb.Append(", ");
                            }
                            // The ids always use the DA prefix, whatever idPrefix was passed.
                            sb.AppendFormat("'{0}'", GenerateDbUserId(DBUSER_PREFIX_DIRECT_ACESSS, sessionCounter));
                        }
                    }
                }
            }
            // With no live sessions, the condition is empty and every user matching the prefix
            // becomes a cleanup candidate.
            if (sb.Length > 0)
            {
                return string.Format("AND (Xu$Name NOT IN ({0}))", sb.ToString());
            }
            return string.Empty;
        }

        /// <summary>
        /// method to cleanup an abnormally terminated db session for users starting with the provided prefix
        /// </summary>
        /// <param name="dbOperation"></param>
        /// <param name="idPrefix"></param>
        public static void CleanupDbUsers(DbOperationContext dbOperation, string idPrefix)
        {
            try
            {
                // All names are read before any drop, so the reader is closed before DROP runs on
                // the same connection.
                ArrayList userList = new ArrayList();
                string excludingCondition = GetSessionDbUserListCondition(dbOperation, idPrefix);
                // In LIKE, an underscore in the prefix matches any single character, and a percent
                // sign matches any run of characters.
                string sql = string.Format("SELECT Xu$Name FROM X$User WHERE " +
                    " (Xu$Flags & 64 = 0) AND (Xu$Name LIKE '{0}%') {1}",
                    EscapeSqlLiteral(idPrefix), excludingCondition);
                using (IDbCommand dbCmd = dbOperation.CreateCommand(sql))
                {
                    using (IDataReader reader = dbCmd.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            // Trimmed before being passed to the existence check and the DROP
                            // statement.
                            string userName = reader.GetString(0).Trim();
                            if (userName.StartsWith(idPrefix + "_", StringComparison.OrdinalIgnoreCase))
                            {
                                userList.Add(userName);
                            }
                        }
                    }
                }
                foreach (string user in userList)
                {
                    DropDbUser(dbOperation, user);
                }
            }
            catch (Exception ex)
            {
                throw DbManager.Instance.TranslateDatabaseException(ex);
            }
        }

        /// <summary>
        /// method to cleanup an abnormally terminated db session for direct access users
        /// </summary>
        /// <param name="dbOperation"></param>
        public static void CleanupDirectAccessDbUsers(DbOperationContext dbOperation)
        {
            CleanupDbUsers(dbOperation, DBUSER_PREFIX_DIRECT_ACESSS);
        }

        /// <summary>
        /// Provide OLE DB connection string for Pervasive PSQL engine
        /// </summary>
        /// <param name="server"></param>
        /// <param name="dbName"></param>
        /// <param name="userId"></param>
        /// <param name="password"></param>
        /// <returns></returns>
        public static string OLEDBConnectionString(string server, string dbName, string userId, string password)
        {
            string strCon = string.Format(@"Provider=PervasiveOLEDB;Data Source={0};Location={1};USER ID={2};PASSWORD={3}",
                                           new object[]{server, dbName, userId, password});
            return strCon;
        }

        /// <summary>
        /// Doubles single quotes so that a value can be placed inside a SQL string literal.
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        private static string EscapeSqlLiteral(string value)
        {
            // A null stays null, and String.Format then renders it as empty text.
            return (value == null) ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// Doubles double quotes so that a value can be placed inside a double quoted SQL token.
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        private static string EscapeSqlIdentifier(string value)
        {
            return (value == null) ? null : value.Replace("\"", "\"\"");
        }


        /// <summary>
        /// class to open a PsqlConnection in a thread
        /// </summary>
        public class OpenConnectionThread
        {
            /// <summary>
            /// m_bConnected and m_ip are written by the probe thread. TryConnect reads them only
            /// after the caller has waited on this probe's event.
            /// </summary>
            private AddressFamily m_address_type;
            private PervasiveDbManager m_pervasiveDbManager;
            private AutoResetEvent m_eventHandle;
            private Thread m_thread;
            private bool m_bConnected;
            private IPAddress m_ip;
            private IPAddress[] m_ipAddresses;
            private ConnectionParameters m_parameters;
            /// <summary>
            /// function to probe for a connection in a thread
            /// </summary>
            /// <param name="pervasiveDbManager"></param>
            /// <param name="parameters"></param>
            /// <param name="address_type"></param>
            /// <param name="ipAddresses"></param>
            /// <param name="eventHandle"></param>
            public void ProbeConnection(PervasiveDbManager pervasiveDbManager, ConnectionParameters parameters,
                                        AddressFamily address_type, IPAddress[] ipAddresses,
                                        AutoResetEvent eventHandle)
            {
                m_pervasiveDbManager = pervasiveDbManager;
                m_parameters = parameters;
                m_address_type = address_type;
                m_ipAddresses = ipAddresses;
                m_eventHandle = eventHandle;
                m_thread = new Thread(new ThreadStart(ThreadProc));
                m_thread.Start();
            }

            /// <summary>
            /// Attempt to connect through the connection returned from our probing if it exists
            /// </summary>
            /// <param name="connection"></param>
            /// <param name="parameters"></param>
            /// <returns></returns>
            public bool TryConnect(PsqlConnection connection, ConnectionParameters parameters)
            {
                // Returns false when the probe did not connect. On success, it opens the caller's
                // connection rather than handing over the probe's.
                if (m_bConnected && m_pervasiveDbManager.Open(connection, parameters, m_ip))
                {
                    PervasiveDbManager.m_PreferredNetworkType = m_address_type;
                    return true;
                }
                return false;
            }

            /// <summary>
            /// collect thread
            /// </summary>
            private void ThreadProc()
            {
                // The probe uses its own connection, separate from the caller's, and this method
                // does not close it.
                PervasiveData.PsqlConnection connection = new PervasiveData.PsqlConnection();
                foreach (IPAddress ip in m_ipAddresses)
                {
                    if (ip.AddressFamily == m_address_type)
                    {
                        if (m_pervasiveDbManager.Open(connection, m_parameters, ip))
                        {
                            m_bConnected = true;
                            m_ip = ip;
                            break;
                        }
                    }
                }
                // Signalled on success and on failure alike, so the waiter is released once every
                // address has been tried.
                m_eventHandle.Set();
            }
        }
    }
}
