namespace Sage.Zenvato.Domain
{
    using System;
    using System.IO;
    using Sage.Zenvato.Domain.Exceptions;
    using coredata = Sage.Zenvato.DataTypes;
    using framework = Sage.DALRONO.RALNONO.Framework;
    using collectionsCommon = Sage.Zenvato.Common;
    using FrameworkCommon = Sage.DALRONO.RALNONO.Framework.Common;
    using Sage.Zenvato.BusinessLogic;
    using Sage.Zenvato.DataAccess;
    using Sage.Zenvato.DataTypes;
    using Sage.Zenvato.InterOp.Managed;
    using Sage.Zenvato.Common;

    /// <summary>
    /// Class GlobalContextExternal.
    /// </summary>
    public abstract class GlobalContextExternal : GlobalContext
    {
        /// <summary>
        /// The pervasive locator filename.
        /// </summary>
        private const string PERVASIVE_LOCATOR_FILENAME = "~PVSW~.LOC";

        #region Private Fields
        /// <summary>
        /// Enum for environment usage.
        /// </summary>
        private coredata.LicenseUseType m_environmentUseType;

        /// <summary>
        /// Username for license control.
        /// </summary>
        private string m_userName;

        /// <summary>
        /// Data Path of the company to be opened.
        /// </summary>
        private string m_dataPath;

        /// <summary>
        /// Server Name of the company to be opened.
        /// </summary>
        private string m_serverName;

        /// <summary>
        /// Database name of the company.
        /// </summary>
        private string m_dbName;
        #endregion

        #region Properties
        /// <summary>
        /// Gets or sets the product license.
        /// </summary>
        /// <value>
        /// The product license.
        /// </value>
        public ProductLicense ProductLicense { get; set; }

        /// <summary>
        /// Gets or sets the environment use type.
        /// </summary>
        /// <value>
        /// The environment use type.
        /// </value>
        public LicenseUseType EnvironmentUseType
        {
            get
            {
                return this.m_environmentUseType;
            }

            set
            {
                this.m_environmentUseType = value;
            }
        }

        /// <summary>
        /// Gets or sets the name of the user.
        /// </summary>
        /// <value>
        /// The name of the user.
        /// </value>
        public string UserName
        {
            get
            {
                return this.m_userName;
            }

            set
            {
                this.m_userName = value;
            }
        }

        /// <summary>
        /// Gets or sets the data path.
        /// </summary>
        /// <value>
        /// The data path.
        /// </value>
        public string DataPath
        {
            get
            {
                return this.m_dataPath;
            }

            set
            {
                this.m_dataPath = value;
            }
        }

        /// <summary>
        /// Gets or sets the name of the server.
        /// </summary>
        /// <value>
        /// The name of the server.
        /// </value>
        public string ServerName
        {
            get
            {
                return this.m_serverName;
            }

            set
            {
                this.m_serverName = value;
            }
        }

        /// <summary>
        /// Gets the name of the db.
        /// </summary>
        /// <value>
        /// The name of the db.
        /// </value>
        public string DBName
        {
            get
            {
                return this.m_dbName;
            }
        }

        /// <summary>
        /// Gets the database user.
        /// </summary>
        /// <value>
        /// The database user.
        /// </value>
        internal static string DbUser
        {
            get
            {
                // The global database is always opened with these fixed credentials, whatever the
                // licensed user is.
                return "Master";
            }
        }

        /// <summary>
        /// Gets the database password.
        /// </summary>
        /// <value>
        /// The database password.
        /// </value>
        internal static string DbPassword
        {
            get
            {
                return "<database-password>";
            }
        }
        #endregion

        #region Constructors
        /// <summary>
        /// Initializes a new instance of the <see cref="GlobalContextExternal" /> class.
        /// </summary>
        /// <param name="useType">The environment use type.</param>
        public GlobalContextExternal(LicenseUseType useType)
            : base()
        {
            // The use type is stored before opening; AcquireLicense reads it to count available
            // sessions.
            this.EnvironmentUseType = useType;
        }
        #endregion

        #region Static Methods
        /// <summary>
        /// Makes UNC path.
        /// </summary>
        /// <param name="pathFilename">The path filename.</param>
        /// <returns>UNC path string.</returns>
        public static string MakeUNCPath(string pathFilename) 
        {
            // A path that is already UNC is returned unchanged; otherwise it is mapped through the
            // share list.
            if (!collectionsCommon.Win32.Win32UNC.IsUNCPath(pathFilename))
            {
                pathFilename = collectionsCommon.Win32.Win32UNC.GetUNCPath(pathFilename);
            }

            return pathFilename;
        }
        #endregion

        #region Overridden Methods

        /// <summary>
        /// Called  before anything in Open is executed record exclusions.
        /// </summary>
        protected override void PreOpen()
        {
            // GetDBNServer also sets DataPath, which the next line needs, so the order must stay.
            this.ServerName = this.GetDBNServer();
            this.m_dbName = DatabaseInfoDLO.GetZenvatoGlobalDbName(this.ServerName, this.DataPath);

            // The Pervasive manager has to be the singleton before the connection parameters are
            // cached on DbManager.Instance.
            PervasiveDbManager.SetSingletonInstance();

            // Cached under "GLOBAL" so later global data access finds this connection by name.
            framework.DataAccess.DbManager.Instance.CacheConnectionParameterSet(
                "GLOBAL",
                new framework.DataAccess.ConnectionParameters(this.ServerName, this.m_dbName, DbUser, DbPassword));
        }

        /// <summary>
        /// Releases unmanaged and - optionally - managed resources unique to this derived class.
        /// </summary>
        protected override void CloseInternal()
        {
            // The licence session is released before the base close, and the reference is cleared
            // so a second close does not release it again.
            if (this.ProductLicense != null)
            {
                this.ProductLicense.ReleaseSession();
                this.ProductLicense = null;
            }

            base.CloseInternal();
        }

        /// <summary>
        /// Gets the DBN server.
        /// </summary>
        /// <returns>The DBN server name</returns>
        /// <exception cref="IniFileNotFoundException">no ini file found</exception>
        public string GetDBNServer()
        {
            string iniFileName = collectionsCommon.FlavorManager.GetIniFileName();

            IniFile objIniFile = null;

            // Without the INI file no data path can be found, so opening stops here.
            if (File.Exists(iniFileName))
            {
                objIniFile = new IniFile(iniFileName);
            }
            else
            {
                throw new IniFileNotFoundException("no ini file found");
            }

            // An empty DATAPATH value makes GetFullPath throw, and a relative one is resolved
            // against the current directory.
            this.DataPath = System.IO.Path.GetFullPath(objIniFile.ReadValue("Lib", "DATAPATH", string.Empty));

            // Get Server Name from Data Path
            string sharePath = collectionsCommon.Win32.Win32UNC.GetUNCPath(this.DataPath);
            if (collectionsCommon.Win32.Win32UNC.IsUNCPath(sharePath))
            {
                // Example: "\\srv\data\co" drops the leading two slashes to give "srv\data\co",
                // and the text before the next backslash, "srv", is the server.
                string removeSlashes = sharePath.Substring(2, sharePath.Length - 2);
                // IndexOf returns -1 when no backslash follows the server name, and Substring then
                // throws.
                this.ServerName = removeSlashes.Substring(0, removeSlashes.IndexOf('\\'));
            }
            else
            {
                // Get the Server name from Locator File
                this.ServerName = this.GetDBNServerFromLocatorFile(this.DataPath);
                // A local path with no locator file, or an empty first line, falls back to this
                // machine's name.
                if (string.IsNullOrEmpty(this.ServerName))
                {
                    // will get local computer name.
                    this.ServerName = System.Windows.Forms.SystemInformation.ComputerName;
                }
            }

            return this.ServerName;
        }

        /// <summary>
        /// Gets the DBN server from locator file.
        /// </summary>
        /// <param name="companyPath">The company path.</param>
        /// <returns>Server Name from Locator File.</returns>
        private string GetDBNServerFromLocatorFile(string companyPath)
        {
            string serverName = string.Empty;

            // Plain concatenation, so companyPath must already end with a directory separator or
            // the wrong file is looked for.
            string locatorFilePath = companyPath + PERVASIVE_LOCATOR_FILENAME;

            if (File.Exists(locatorFilePath))
            {
                using (TextReader tr = File.OpenText(locatorFilePath))
                {
                    // Only the first line is used; an empty file gives null, which the caller
                    // treats like empty.
                    serverName = tr.ReadLine();
                    tr.Close();
                }
            }

            return serverName;
        }

        /// <summary>
        /// Releases unmanaged and - optionally - managed resources.
        /// </summary>
        /// <param name="disposing">Called by dispose (true) or be destructor (false).</param>
        protected override void Dispose(bool disposing)
        {
            if (!this.IsDisposed)
            {
                base.Dispose(disposing);
            }
        }
        #endregion
    }
}
