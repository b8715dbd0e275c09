using System;
using Sage.DALRONO.RALNONO.Framework.BusinessLogic;
using Sage.DALRONO.RALNONO.Framework.Common;
using Sage.DALRONO.RALNONO.Framework.DataAccess;
using Sage.Zenvato.DataAccess;
using Sage.Zenvato.InterOp.Managed;

namespace Sage.Zenvato.BusinessLogic
{
    public delegate void CompanyOpenedEventHandler(object sender, CompanyOpenedEventArgs e);

    public delegate void CompanyClosedEventHandler(object sender, EventArgs e);

    /// <summary>
    /// Tells the listeners which company was opened.
    /// </summary>
    public class CompanyOpenedEventArgs : EventArgs
    {
        public CompanyOpenedEventArgs(string companyDataPath)
        {
            CompanyDataPath = companyDataPath;
        }

        public string CompanyDataPath { get; private set; }
    }

    /// <summary>
    /// The business layer's one company context: the database server and company database the
    /// program works on, the open company, and the user logged in to it.
    /// </summary>
    public partial class CompanyContext : ContextBase
    {
        private const string DEFAULT_PARAMETER_SET = "DEFAULT";

        private static CompanyContext s_instance;
        private static readonly object s_lock = new object();
        private static string s_dbServer;
        private static string s_dbUser;
        private static string s_dbPassword;
        private static DateTime s_lastConnectionClosed = DateTime.MinValue;

        private string m_companyDataPath = string.Empty;
        private User m_currentUser;
        private SafeDelegate m_companyOpened;
        private SafeDelegate m_companyClosed;
        private CompanyServices m_services;

        private const string SMART_POSTING_PARAMETER_SET = "SMARTPOSTING";

        private readonly LicenseSessionTimer m_sessionTimer = new LicenseSessionTimer();

        protected CompanyContext()
        {
            FactoriesBase = new CompanyFactoryGroup(this);
        }

        /// <summary>The entity factories of the company.</summary>
        public CompanyFactoryGroup Factories
        {
            get { return (CompanyFactoryGroup)FactoriesBase; }
        }

        /// <summary>The timer that keeps this workstation's licensed seat alive while a company is open.</summary>
        public LicenseSessionTimer SessionTimer
        {
            get { return m_sessionTimer; }
        }

        /// <summary>The context; created by Initialize, or on first use.</summary>
        public static CompanyContext Instance
        {
            get
            {
                if (s_instance == null)
                {
                    Initialize();
                }
                return s_instance;
            }
        }

        /// <summary>Creates the context (once) with the program's database manager.</summary>
        public static void Initialize()
        {
            lock (s_lock)
            {
                if (s_instance == null)
                {
                    PervasiveDbManager.SetSingletonInstance();
                    s_instance = new CompanyContext();
                }
            }
        }

        /// <summary>The database server the company databases are on.</summary>
        public static void ConnectToDBServer(string dbServer)
        {
            s_dbServer = dbServer;
        }

        /// <summary>Forgets the company database (the company is no longer reached).</summary>
        public static void ClearDefaultDatabase()
        {
            DbManager.Instance.ClearDefaultDatabase();
            s_lastConnectionClosed = DateTime.Now;
        }

        /// <summary>Drops the pooled connections, so that the database files are let go.</summary>
        public static void ClearCachedConnections()
        {
            Pervasive.Data.SqlClient.PsqlConnection.ClearAllPools();
            s_lastConnectionClosed = DateTime.Now;
        }

        /// <summary>True once no company database is set and the pooled connections are gone.</summary>
        public static bool ConnectionsAreReleased
        {
            get { return DbManager.Instance.DefaultDatabase == null && s_lastConnectionClosed != DateTime.MinValue; }
        }

        public static int SecondsSinceClosedADatabaseConnection
        {
            get { return (int)(DateTime.Now - s_lastConnectionClosed).TotalSeconds; }
        }

        public event CompanyOpenedEventHandler CompanyOpened
        {
            add { m_companyOpened = SafeDelegate.CombineUnique(m_companyOpened, value); }
            remove { m_companyOpened = SafeDelegate.Remove(m_companyOpened, value); }
        }

        public event CompanyClosedEventHandler CompanyClosed
        {
            add { m_companyClosed = SafeDelegate.CombineUnique(m_companyClosed, value); }
            remove { m_companyClosed = SafeDelegate.Remove(m_companyClosed, value); }
        }

        public event EventHandler SageDriveReady;

        /// <summary>The folder of the open company.</summary>
        public string CompanyDataPath
        {
            get { return m_companyDataPath; }
        }

        public void SetCompanyDataPath(string companyDataPath)
        {
            m_companyDataPath = companyDataPath ?? string.Empty;
        }

        public bool CompanyIsOpen
        {
            get { return !IsClosed; }
        }

        /// <summary>True when the company was opened by another program than the accounting program.</summary>
        public bool ExternalOpen { get; private set; }

        /// <summary>The database manager the business objects get their connections from.</summary>
        public DbManager DbOperationContextFactory
        {
            get { return DbManager.Instance; }
        }

        /// <summary>
        /// The connection to a company database, as the native program hands it on: the
        /// parameter set named "DEFAULT" becomes the company database.
        /// </summary>
        public void SetupConnectionStringInfo(string dbServer, string dbn, string dbUser, string password, string parameterSetName)
        {
            ConnectionParameters parameters = new ConnectionParameters(dbServer, dbn, dbUser, password);
            if (string.IsNullOrEmpty(parameterSetName) || parameterSetName == DEFAULT_PARAMETER_SET)
            {
                DbManager.Instance.SetDefaultDatabase(parameters);
                s_dbServer = dbServer;
                s_dbUser = dbUser;
                s_dbPassword = password;
            }
            else
            {
                DbManager.Instance.CacheConnectionParameterSet(parameterSetName, parameters);
            }
        }

        /// <summary>
        /// Flags the company folder in use, shared or exclusive; null when the flag is refused.
        /// </summary>
        public SingleUserAccess FlagCompanyInUse(bool exclusive)
        {
            SingleUserAccess access = new SingleUserAccess(SingleUserAccess.Area.CompanyData);
            SingleUserAccess.LockMode mode = exclusive ? SingleUserAccess.LockMode.ExclusiveAccess : SingleUserAccess.LockMode.Normal;
            if (access.StartSilent(mode, m_companyDataPath))
            {
                return access;
            }
            access.Dispose();
            return null;
        }

        /// <summary>Opens the company whose database is set up; listeners hear CompanyOpened.</summary>
        public void OpenCompany()
        {
            if (DbManager.Instance.DefaultDatabase == null)
            {
                throw new InvalidOperationException("No company database is set up.");
            }
            OpenTemplateMethod(false);
        }

        protected override void PostOpen()
        {
            base.PostOpen();
            Company.ClearInstance();
            PTKmsServices.Initialize();
            SafeDelegate opened = m_companyOpened;
            if (opened != null)
            {
                opened.InvokeSafe(this, new CompanyOpenedEventArgs(m_companyDataPath));
            }
        }

        /// <summary>Closes the open company; listeners hear CompanyClosed.</summary>
        public void CloseCompany()
        {
            if (!IsClosed)
            {
                CloseTemplateMethod();
            }
        }

        protected override void PostClose()
        {
            LogoutCurrentUser();
            Company.ClearInstance();
            ExternalOpen = false;
            base.PostClose();
            SafeDelegate closed = m_companyClosed;
            if (closed != null)
            {
                closed.InvokeSafe(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// The user logged in; in the accounting program, the user the native program logged in.
        /// </summary>
        public User CurrentUser
        {
            get
            {
                if (m_currentUser == null)
                {
                    User user = new User();
                    user.LoadCurrent();
                    m_currentUser = user;
                }
                return m_currentUser;
            }
            set { m_currentUser = value; }
        }

        /// <summary>The user logged in, or null.</summary>
        public User CurrentUserIfLoggedIn
        {
            get { return m_currentUser; }
        }

        /// <summary>
        /// Logs a user in to the open company: true when the user exists and the password is right.
        /// </summary>
        public bool LoginUser(string userID, string password)
        {
            User user = new User();
            if (user.LoadUserBasedOnCredentials(userID, password))
            {
                m_currentUser = user;
                return true;
            }
            return false;
        }

        /// <summary>
        /// Asks every other user of the company to log out in delay minutes, showing message
        /// (the users' logout time and message, which each session polls).
        /// </summary>
        public void LogoutAllUsersExceptCurrentUser(int reason, string message, int delay)
        {
            LogoutUsers(message, delay, CurrentUserIfLoggedIn);
        }

        /// <summary>Asks every user of the company to log out now, showing message.</summary>
        public void LogoutAllUsers(int reason, string message)
        {
            LogoutUsers(message, 0, null);
        }

        private void LogoutUsers(string message, int delay, User except)
        {
            DateTime logoutTime = ServerLocalDateTimeExtrapolated.AddMinutes(delay);
            foreach (User user in new Collections.UserList())
            {
                if (except == null || user.Guid != except.Guid)
                {
                    user.LogoutDateTimeUTC = logoutTime;
                    user.LogoutMessage = message;
                    user.Save();
                }
            }
        }

        /// <summary>The major version of a company's data: the first two characters of its VERSION.TXT ("26" of "26.201").</summary>
        public static string ParseVersionTxt(string companyPath)
        {
            return System.IO.File.ReadAllLines(System.IO.Path.Combine(companyPath, "VERSION.TXT"))[0].Substring(0, 2);
        }

        public void LogoutCurrentUser()
        {
            m_currentUser = null;
        }

        /// <summary>
        /// Another program (backup, import) opens the company on the given database and logs the
        /// user in; the database login is the one set up for the server.
        /// </summary>
        public bool LoginExternalUser(string dbServer, string dbn, string userID, string password, string companyPath)
        {
            if (s_dbUser == null)
            {
                return false;
            }
            SetupConnectionStringInfo(dbServer, dbn, s_dbUser, s_dbPassword, DEFAULT_PARAMETER_SET);
            SetCompanyDataPath(companyPath);
            if (IsClosed)
            {
                OpenCompany();
                ExternalOpen = true;
            }
            if (!LoginUser(userID, password))
            {
                LogoutExternalUser();
                return false;
            }
            return true;
        }

        public void LogoutExternalUser()
        {
            if (ExternalOpen)
            {
                CloseCompany();
            }
            LogoutCurrentUser();
        }

        /// <summary>The services of the open company (entitlements, prices, reference numbers).</summary>
        public CompanyServices Services
        {
            get
            {
                if (m_services == null)
                {
                    m_services = new CompanyServices();
                }
                return m_services;
            }
        }

        /// <summary>The Guid of the open company's record.</summary>
        public Guid CompanyGuid
        {
            get { return Company.Instance.Guid; }
        }

        /// <summary>The server's local time now.</summary>
        public DateTime ServerLocalDateTimeExtrapolated
        {
            get { return DatabaseContextDLO.GlobalServerLocalDateTimeExtrapolated; }
        }

        /// <summary>The server's UTC time now.</summary>
        public DateTime ServerUTCDateTimeExtrapolated
        {
            get { return ServerLocalDateTimeExtrapolated.ToUniversalTime(); }
        }

        /// <summary>Marks the open company as opened by another program than the accounting program.</summary>
        public void CompanyOpenedExternal()
        {
            ExternalOpen = true;
        }

        /// <summary>
        /// A smart-posting company posts through the company database: its connection is kept under
        /// the smart-posting parameter set.
        /// </summary>
        public void InitializeSmartPostingDatabaseConnection()
        {
            if (DbManager.Instance.DefaultDatabase == null)
            {
                throw new Sage.Zenvato.DataTypes.SmartPostingConfigurationException("No company database is set up for smart posting.");
            }
            DbManager.Instance.CacheConnectionParameterSet(SMART_POSTING_PARAMETER_SET,
                new ConnectionParameters(s_dbServer, DbManager.Instance.DefaultDatabase, s_dbUser, s_dbPassword));
        }

        /// <summary>True while a user's earliest log-in time (when set) is still to come.</summary>
        public bool IsLoginRestricted(DateTime? earliestLoginTime)
        {
            return earliestLoginTime.HasValue && ServerLocalDateTimeExtrapolated < earliestLoginTime.Value;
        }

        /// <summary>
        /// The version of a company's data, from the first line of its VERSION.TXT (also given in
        /// version); empty when the company folder holds none.
        /// </summary>
        public static string ReadSchemaVersion(string companyPath, ref string version)
        {
            string file = System.IO.Path.Combine(companyPath ?? string.Empty, "VERSION.TXT");
            if (!System.IO.File.Exists(file))
            {
                return string.Empty;
            }
            string[] lines = System.IO.File.ReadAllLines(file);
            version = lines.Length > 0 ? lines[0].Trim() : string.Empty;
            return version;
        }

        /// <summary>
        /// Tells the licensing side whether the product is activated; the list of this product's
        /// installations is read again on its next use.
        /// </summary>
        public static void InitializeInstallationService(bool isProductActivated)
        {
            Sage.Zenvato.Licensing.Sage50ActivationService.Installations.Reset(isProductActivated);
        }

        /// <summary>
        /// Secures a company database: the owner password becomes newPassword (connecting with
        /// oldPassword while no company database is set up) and the report (Crystal) user is set up.
        /// </summary>
        public bool GrantADOWriteAccess(string server, string dbn, string newPassword, string crystalUserId, string crystalPassword, string oldPassword)
        {
            CompanyDatabaseAccess.GrandADOWriteAccess(server, dbn, s_dbUser ?? "Master", newPassword, crystalUserId, crystalPassword, oldPassword);
            return true;
        }

        /// <summary>
        /// 0 when the database holds the key testGUID names in keyTableName (the company expected);
        /// 1 when it holds another.
        /// </summary>
        public int ValidateDBN(string testGUID, string server, string dbn, string password, string keyTableName)
        {
            Guid key = CompanyDatabaseAccess.GetDBNKey(server, dbn, password, keyTableName);
            return key == new Guid(testGUID) ? 0 : 1;
        }

        internal void RaiseSageDriveReady()
        {
            EventHandler handler = SageDriveReady;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }
    }

    /// <summary>The services a company context offers its users.</summary>
    public class CompanyServices
    {
        private EntitlementService m_entitlement;
        private PricingService m_pricing;
        private ReferenceNumberService m_referenceNumber;

        internal CompanyServices()
        {
        }

        public EntitlementService Entitlement
        {
            get
            {
                if (m_entitlement == null)
                {
                    m_entitlement = new EntitlementService();
                }
                return m_entitlement;
            }
        }

        public PricingService Pricing
        {
            get
            {
                if (m_pricing == null)
                {
                    m_pricing = new PricingService();
                }
                return m_pricing;
            }
        }

        public ReferenceNumberService ReferenceNumber
        {
            get
            {
                if (m_referenceNumber == null)
                {
                    m_referenceNumber = new ReferenceNumberService();
                }
                return m_referenceNumber;
            }
        }
    }
}
