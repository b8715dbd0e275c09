using System;
using System.Configuration;
using System.IO;

namespace Sage.DALRONO.RALNONO.Framework.Common
{
    /// <summary>
    /// <seealso cref="LogFile"/>
    /// RollingLogFile -  A rolling log file is a log file that 
    /// changes on a regular basis. E.g. Daily, weekly of based on size
    /// There will be a new log file each time and the old one is rolled over
    /// this variation of the LogFile class supports the WriteToFile
    /// method for singleton variants of an implemented class
    /// </summary>
    public abstract class RollingLogFile : LogFile
    {
        #region Init
        #endregion

        #region Public & Private & protected
        public override string LogFilePathName
        {
            // The name is recomputed on every access, so the file rolls over at midnight. Pruning
            // runs only when the name differs from the last one checked, which means on first use
            // and when the day changes.
            get
            {
                // generate a file with yyymmdd and the log file provided 
                // from the implementation e.g. XYZ.log
                string fileName = String.Format("{0} {1}", DateTime.Now.ToString("yyyyMMdd"),
                                                LogFileName);

                // now form the full path name from that
                string filePathName = Path.Combine(LogFilePath,
                                          fileName);

                // now check where we are... if we dont have an existing file path name
                // just add this new one
                if( filePathName != LastCheckedLogFilePathName )
                {
                    // We must delete files older than MaxDays
                    bool confirmed = true;
                    // Deletes one file per pass until few enough remain or a delete fails.
                    while (confirmed)
                    {
                        //search only for "* activityLog"
                        string[] existingLogFilePathNames = Directory.GetFiles(LogFilePath, String.Format("* {0}", LogFileName));

                        int daysToKeep = this.DaysToKeep;
                        // Zero or a negative DaysToKeep falls back to 30.
                        daysToKeep = (daysToKeep <= 0) ? (int)30 : daysToKeep;
                        // Stops at DaysToKeep - 1 files to leave room for today's file. With 30,
                        // finding 31 files deletes two. Today's file counts too if it already
                        // exists.
                        if (existingLogFilePathNames.Length > (daysToKeep - 1))
                        {
                            // time to kill off the oldest file in the directory 
                            // that matches our template
                            string fileNameToDelete = existingLogFilePathNames[0];

                            // Every match sits in the same folder with the same suffix, so the
                            // smallest name carries the earliest yyyyMMdd prefix.
                            foreach (string existingFilePathName in existingLogFilePathNames)
                            {
                                if (existingFilePathName.CompareTo(fileNameToDelete) < 0)
                                {
                                    fileNameToDelete = existingFilePathName;
                                }
                            }

                            try
                            {
                                File.Delete(fileNameToDelete);
                                confirmed = true;
                            }
                            catch (Exception)
                            {
                                // A failed delete ends the loop. Otherwise the same file would be
                                // picked again forever.
                                confirmed = false;
                            }
                        }
                        else
                        {
                            // nothing to kill off
                            confirmed = false;
                        }

                    }
                    // store it at this point
                    LastCheckedLogFilePathName = filePathName;
                }

                return (filePathName);
            }
        }

        /// <summary>
        /// Written once at the top of each new daily file.
        /// </summary>
        public override string NewLogFileHeaderLine
        {
            get 
            {
                return @"Date,Time,Type,Assembly,Source,Description";
            }
        }

        protected abstract  String LogFilePath { get; set; }
        protected abstract  String LastCheckedLogFilePathName { get; set; }

        /// <summary>
        /// Returns the log file name
        /// </summary>
        public abstract String LogFileName { get; }

        /// <summary>
        /// Returns the number of past days to keep the rolling log file for
        /// </summary>
        public virtual int DaysToKeep
        {
            get 
            {
                return 30;
            }
        }

        /// <summary>
        /// This method creates the rolling log file
        /// </summary>
        protected void Initialize()
        {
            // Allocated only once, so calling Initialize again keeps the flags already set.
            if (m_CategoryFlags == null)
                m_CategoryFlags = new bool[m_HighestCategory + 1];

            try
            {
                // A missing or empty Logging_State leaves logging off.
                if (String.IsNullOrEmpty(ConfigurationManager.AppSettings[LogFile.Log_State]))
                {
                    this.LoggingState = false;
                }
                else
                {
                    // Only the exact, case-sensitive text "On" turns logging on.
                    this.LoggingState = ((String)ConfigurationManager.AppSettings[LogFile.Log_State] == "On") ? true : false;
                }
                // A missing or empty level defaults to Low.
                if (String.IsNullOrEmpty(ConfigurationManager.AppSettings[LogFile.Log_Level]))
                {
                    this.CurrentLoggingLevel = LogFile.LoggingLevel.Low;
                    
                }
                else
                {
                    // A non-numeric value throws. The catch below then turns logging off, and the
                    // categories and activation that follow are skipped.
                    this.CurrentLoggingLevel = (LogFile.LoggingLevel)Convert.ToInt32(ConfigurationManager.AppSettings[LogFile.Log_Level]);
                }


                // DisplayCategories is assigned first, but each setter reapplies both lists, so
                // the exclusions win either way.
                DisplayCategories = ConfigurationManager.AppSettings[LogFile.Log_DisplayCategories];
                DoNotDisplayCategories = ConfigurationManager.AppSettings[LogFile.Log_DoNotDisplayCategories];
                // Reached only when every setting was read without an exception.
                this.Activate();
            }
            catch (Exception)
            { 
                //this might throw exception if ZenvatoLogFile does not exist in the provided app.config 
                this.LoggingState = false;
            }
            // Resetting the name forces a pruning pass on the first write.
            this.LastCheckedLogFilePathName = string.Empty;
        }
        #endregion

    }
}
