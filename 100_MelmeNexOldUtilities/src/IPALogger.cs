/*
 * Provides the one process-wide logger, which writes a dated daily file and keeps only a limited
 * number of old files. The private constructor first runs the inherited Initialize, which loads
 * the level and categories from app settings and clears the last checked path. It then builds the
 * log folder under the user's application-data folder, using the AdvisorLogFilePath setting or a
 * default subfolder, and creates it. Any failure there switches logging off. The path values live
 * in static fields that the base class's rolling and cleanup code reads and writes through the
 * overridden properties.
 */
using System;
using System.Configuration;
using System.IO;

namespace MelmeNex.Old.Utilities
{
    public sealed class IPALogger : RollingLogFile
    {
        #region Class public variables

        public static IPALogger Instance
        {
            get
            {
                return s_instance;
            }
        }

        protected override string LogFilePath
        {
            get { return s_logFilePath; }
            set { s_logFilePath = value; }
        }

        protected override string LastCheckedLogFilePathName
        {
            get { return s_lastCheckedLogFilePathName; }
            set { s_lastCheckedLogFilePathName = value; }
        }

        public override string LogFileName
        {
            get { return "MelmeNex.log"; }
        }

        public override bool IsLoggingEnabled
        {
            get
            {
                return (CurrentLoggingLevel != LoggingLevel.None);
            }
        }

        /// <summary>
        /// Caches the retention count after its first read, so later reads never consult app
        /// settings again.
        /// </summary>
        static int? s_daysToKeep = null;
        public override int DaysToKeep
        {
            get
            {
                if (s_daysToKeep == null)
                {
                    string daysToKeep = ConfigurationManager.AppSettings[Num_Log_Files];
                    int daysToKeepValue;
                    // A missing setting gives null, which TryParse rejects, so the default is
                    // used. A value of "10" keeps 10 files. A parsed 0 or negative number is
                    // accepted here, and the rolling code then treats it as 30.
                    if (Int32.TryParse(daysToKeep, out daysToKeepValue))
                    {
                        s_daysToKeep = daysToKeepValue;
                    }
                    else
                    {
                        // Default to keeping six (6) days of logging.
                        s_daysToKeep = DEFAULT_NUM_LOGS;
                    }
                }
                return s_daysToKeep.Value;
            }
        }

        #endregion Class public variables


        #region Class private variables

        private const string Log_Path = "AdvisorLogFilePath";
        private const string Num_Log_Files = "NumberOfOldAdvisorLogFilesToKeep";
        private const int DEFAULT_NUM_LOGS = 6;

        private static string s_lastCheckedLogFilePathName;
        private static string s_logFilePath;

        /// <summary>
        /// Created during type initialization, so the constructor, and its folder creation, runs
        /// before the first use of Instance.
        /// </summary>
        private static readonly IPALogger s_instance = new IPALogger();

        #endregion Class private variables


        #region Constructor(s)

        private IPALogger()
        {
            // Must run first: it allocates the category flags and sets the level, which the catch
            // below may then override to None.
            Initialize();
            try
            {
                LogFilePath = System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData);
                // A relative setting is appended under application data. Path.Combine returns the
                // setting alone if it is rooted.
                string path = ConfigurationManager.AppSettings[Log_Path];
                if (!String.IsNullOrEmpty(path))
                {
                    LogFilePath = Path.Combine(LogFilePath, path);
                }
                else
                {
                    LogFilePath = Path.Combine(LogFilePath, @"Sage\Advisor\");
                }
                Directory.CreateDirectory(LogFilePath); // Make sure it exists. Will do nothing if already there.
            }
            catch (Exception)
            {
                // None makes IsLoggingEnabled false and makes ShouldLogThisEvent reject every
                // record type.
                CurrentLoggingLevel = LoggingLevel.None;
            }
        }

        #endregion Constructor(s)
    }
}
