namespace Sage.Zenvato.Domain
{
    using System;
    using System.IO;
    using System.Runtime.InteropServices;
    using System.Text;
    using Sage.Zenvato.Common;
    using Sage.Zenvato.Domain.Exceptions;
    using Sage.Zenvato.InterOp.Managed;

    /// <summary>
    /// Provides access to Zenvato configuration settings
    /// </summary>
    public class ZenvatoConfiguration
    {
        #region Private Fields
        private const string KERNEL32_DLL = "kernel32.dll";
        private const string ZENVATO_PATH_KEY = "ZenvatoPath";
        private static ZenvatoConfiguration s_instance = null;
        #endregion Private Fields

        /// <summary>
        /// Read once when the class first loads; IsCompatibleSchemaVersion compares schema versions
        /// against it as a prefix.
        /// </summary>
        internal static string SCHEMA_VERSION_STRING = FlavorManager.DatabaseSchemaVersion;

        #region Constructors
        /// <summary>
        /// Reads INI values through the Win32 API; ANSI marshalling means non-ANSI characters in
        /// the file are not kept.
        /// </summary>
        [DllImport(KERNEL32_DLL, CharSet = CharSet.Ansi)]
        private static extern int GetPrivateProfileString(
            string lpApplicationName,
            string lpKeyName,
            string lpDefault,
            StringBuilder lpReturnedString,
            int nSize,
            string lpFileName);

        /// <summary>
        /// Prevents a default instance of the <see cref="ZenvatoConfiguration"/> class from being created.  Use the Instance property instead.
        /// </summary>
        private ZenvatoConfiguration()
        {
        }
        #endregion Constructors

        #region Public Properties
        /// <summary>
        /// Gets the instance.
        /// </summary>
        /// <value>The instance.</value>
        public static ZenvatoConfiguration Instance
        {
            get
            {
                // Lazy creation without locking; the instance holds no state, so a duplicate from
                // a race does no harm.
                if (s_instance == null)
                {
                    s_instance = new ZenvatoConfiguration();
                }

                return s_instance;
            }
        }
        #endregion Public Properties

        #region Private Methods
        /// <summary>
        /// Gets the program path from the application settings, or else from the INI file.
        /// </summary>
        /// <returns>The program path.</returns>
        private string GetProgramPath()
        {
            string progPath = System.Configuration.ConfigurationManager.AppSettings[ZENVATO_PATH_KEY];
            // An app setting wins over the INI file; only a missing or empty setting falls back to
            // the INI.
            if (string.IsNullOrEmpty(progPath))
            {
                progPath = this.GetProgramPathFromINI();
            }

            return progPath;
        }

        /// <summary>
        /// Gets the program path from INI.
        /// </summary>
        /// <returns>The program path from the zenvato ini file</returns>
        private string GetProgramPathFromINI()
        {
            string fileName = INIFileName;

            if (!File.Exists(fileName))
            {
                Exception innerEx = new FileNotFoundException(fileName + " does not exist.");
                throw new ConfigurationException(ConfigurationException.ErrorCode.ZenvatoININotFound, "The file " + fileName + " was not found.", innerEx);
            }

            StringBuilder sb = new StringBuilder(1024);
            // A return of 0 means the key is missing or empty, and both are treated as "not
            // specified".
            int size = GetPrivateProfileString("INSTALL", "PROGRAMPATH", string.Empty, sb, 1024, fileName);

            if (size == 0)
            {
                throw new ConfigurationException(ConfigurationException.ErrorCode.ZenvatoProgramPathNotSpecifiedInINI, "The Sage 50 program path was not specified in " + fileName + ".");
            }

            string progPath = sb.ToString();

            // The path must exist as a directory, not merely be present in the INI.
            if (!Directory.Exists(progPath))
            {
                Exception innerEx = new DirectoryNotFoundException("The directory " + progPath + " does not exist.");
                throw new ConfigurationException(ConfigurationException.ErrorCode.ZenvatoProgramPathDoesNotExist, "The Sage 50 program path " + progPath + " defined in " + fileName + " does not exist.", innerEx);
            }

            return progPath;
        }

        /// <summary>
        /// Gets the INI file name.
        /// </summary>
        /// <value>The name of the INI file.</value>
        private string INIFileName
        {
            get
            {
                return ZenvatoPaths.ZenvatoIniFile;
            }
        }

        /// <summary>
        /// Gets the serial number from INI.
        /// </summary>
        /// <returns>serial number</returns>
        private string GetSerialNumberFromINI()
        {
           string fileName = INIFileName;

            if (!File.Exists(fileName))
            {
                Exception innerEx = new FileNotFoundException(fileName + " does not exist.");
                throw new ConfigurationException(ConfigurationException.ErrorCode.ZenvatoININotFound, "The file " + fileName + " was not found.", innerEx);
            }

            // The buffer is sized to the longest decorated serial number, so longer values come
            // back cut short.
            int maxLength = SerialNumberManager.GetMaximumDecoratedSerialNumberLength();
            StringBuilder sb = new StringBuilder(maxLength);
            int size = GetPrivateProfileString("Install", "SerialNo", string.Empty, sb, maxLength, fileName);

            // A missing serial number is reported with the program-path error code and message.
            if (size == 0)
            {
                throw new ConfigurationException(ConfigurationException.ErrorCode.ZenvatoProgramPathNotSpecifiedInINI, "The Sage 50 program path was not specified in " + fileName + ".");
            }

            return sb.ToString();
        }

        /// <summary>
        /// Gets the Data path from INI.
        /// </summary>
        /// <returns>The data path from the zenvato ini file.</returns>
        private string GetDataPathFromINI()
        {
            string fileName = INIFileName;

            if (!File.Exists(fileName))
            {
                Exception innerEx = new FileNotFoundException(fileName + " does not exist.");
                throw new ConfigurationException(ConfigurationException.ErrorCode.ZenvatoININotFound, "The file " + fileName + " was not found.", innerEx);
            }

            StringBuilder sb = new StringBuilder(1024);
            int size = GetPrivateProfileString("Lib", "DATAPATH", string.Empty, sb, 1024, fileName);

            if (size == 0)
            {
                throw new ConfigurationException(ConfigurationException.ErrorCode.ZenvatoProgramPathNotSpecifiedInINI, "The Sage 50 data path was not specified in " + fileName + ".");
            }

            return sb.ToString();
        }
        #endregion Private Methods

        /// <summary>
        /// Gets the Serial Number from INI file.
        /// </summary>
        /// <value>Serial Number.</value>
        public string SerialNumber
        {
            get
            {
                // Reads the INI file on every access, with nothing cached.
                return this.GetSerialNumberFromINI();
            }
        }

        /// <summary>
        /// Gets the Data path from INI file.
        /// </summary>
        /// <value>The data path.</value>
        public string DataPath
        {
            get
            {
                // Reads the INI on every access and returns the raw value, unlike
                // GlobalContextExternal, which turns it into a full path.
                return this.GetDataPathFromINI();
            }
        }
    }
}
