using System;
using System.IO;


namespace Sage.DALRONO.RALNONO.Framework.Common
{
    /// <summary>
    /// <seealso cref="RollingLogFile"/>
    /// <seealso cref="LogFile"/>
    /// ZenvatoLogFile -  A rolling single instance log file used by zenvato
    /// </summary>
    public class ZenvatoLogFile : RollingLogFile
    {
        #region Init

        #endregion

        #region Public & Private & protected
        /// <summary>
        /// All these statics are shared by the singleton and by every instance built for a type, so
        /// they all write to the same file and prune it together.
        /// </summary>
        private static ZenvatoLogFile s_instance;

        private static string s_lastCheckedLogFilePathName;

        private static string s_logFilePath;

        /// <summary>
        /// Initialize reads the settings before the path is set. If the folder cannot be created,
        /// this instance stays off.
        /// </summary>
        private ZenvatoLogFile()
            : base()
        {
            Initialize();

            try
            {
                // The logs go in a fixed subfolder of the roaming application data folder.
                // CreateDirectory does nothing if the folder already exists.
                this.LogFilePath = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
                this.LogFilePath = Path.Combine(this.LogFilePath, @"Sage\Zenvato\");
                Directory.CreateDirectory(this.LogFilePath);
            }
            catch (Exception)
            {
                Deactivate();
                LoggingState = false;
            }
        }

        public ZenvatoLogFile(Type type) : this()
        {
            this.m_myType = type;
        }

        /// <summary>
        /// Created on first access.
        /// </summary>
        public static ZenvatoLogFile Instance
        {
            get
            {
                if (s_instance == null)
                {
                    s_instance = new ZenvatoLogFile();
                }
                return s_instance;
            }
        }

        /// <summary>
        /// An instance built for a type answers from its own activation. An instance made by the
        /// private constructor reports enabled only once the singleton exists.
        /// </summary>
        public override bool IsLoggingEnabled
        {
            get 
            {
                //If m_myType is not null, it means that the
                //current instance has been initialized as per
                //LogManager Category and not as a singleton, so
                //we test m_IsActivated directly
                if (this.m_myType != null)
                    return m_IsActivated;

                if (s_instance != null)
                {
                    return m_IsActivated;
                }
                return false;
            }
        }

        /// <summary>
        /// Returns the log file name
        /// </summary>
        public override string LogFileName
        {
            // RollingLogFile prefixes this with the date, and pruning matches files by this
            // suffix.
            get { return "ZenvatoLogFile.log"; }
        }

        /// <summary>
        /// Returns the folder path where the log file is
        /// </summary>
        protected override string LogFilePath
        {
            get { return ZenvatoLogFile.s_logFilePath ; }
            set { ZenvatoLogFile.s_logFilePath = value; }
        }

        /// <summary>
        /// Returns the name of the last log file referenced
        /// </summary>
        /// 
        protected override string LastCheckedLogFilePathName
        {
            get { return ZenvatoLogFile.s_lastCheckedLogFilePathName; }
            set { ZenvatoLogFile.s_lastCheckedLogFilePathName = value; }
        }

        #endregion
    }
}
