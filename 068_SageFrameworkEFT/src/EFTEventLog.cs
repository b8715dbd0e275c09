using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Security;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using Sage.Framework.EFT.Interfaces;
using System.ComponentModel;

namespace Sage.Framework.EFT
{
    /// <summary>
    /// Writes events to one log file per day under the roaming application data folder, and removes
    /// the oldest files beyond the configured count.
    /// </summary>
    public class EFTEventLog : EFTLogFile
    {
        private static EFTEventLog m_instance;

        #region Singleton Pattern Stuff

        /// <summary>
        /// Lazy creation without a lock; two threads arriving first could each build an instance.
        /// </summary>
        public static EFTEventLog Instance
        {
            get
            {
                if (m_instance == null)
                {
                    m_instance = new EFTEventLog();
                }
                return m_instance;
            }
        }

        #endregion
        public EFTEventLog()
        {
            LastCheckedLogFilePathName = string.Empty;
            // The constructor creates the folder, so WriteRecord's DirectoryNotFoundException only
            // occurs if the folder is removed later.
            LogFilePath = System.Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);

            // Make sure we have our last directory separator there.
            if (!LogFilePath.EndsWith(@"\"))
            {
                LogFilePath += @"\";
            }

            // Append our known relative path for our log files.
            LogFilePath += @"Sage\EFT\";

            // Make sure we have our log path created before we do anything with log files. 
            System.IO.Directory.CreateDirectory(LogFilePath);
        }

        private string LogFilePath { get; set; }
        private string LastCheckedLogFilePathName { get; set; }

        public override string LogFilePathName
        {
            // This is our log file naming convention.
            // All log files begin with the date, a space, then "EFT.log".
            // Example for July 10, 2013: 20130710 EFT.log
            // When created, each log file's first line will be a set of headers.
            // After the first line, each record will use commas to separate columns.
            get
            {
                string logFilePathName = string.Format("{0}{1} EFT.log", LogFilePath, DateTime.Now.ToString("yyyyMMdd"));

                // Old files are pruned only when the date in the name changes, so this runs once
                // per day per instance and not on every write.
                if (logFilePathName != LastCheckedLogFilePathName)
                {
                    bool keepTrying = true;

                    while (keepTrying)
                    {
                        // Get the list of files in our log directory ending with " EFT.log"
                        string[] logFileNames = System.IO.Directory.GetFiles(LogFilePath, "* EFT.log");
                        var configuration = new ComponentConfiguration();
                        int logFilesToKeep = 0;

                        // A missing or non-numeric setting leaves the value 0, which becomes 45
                        // below.
                        int.TryParse(configuration.GetValue("EFTEventLogDaysToKeep"), out logFilesToKeep);

                        // if the day count is 0 or missing we will use the default value.
                        logFilesToKeep = logFilesToKeep <= 0 ? 45 : logFilesToKeep;

                        // Check if we need to delete at least our oldest file (including the one
                        // we are going to write to).
                        if (logFileNames.Length > (logFilesToKeep - 1))
                        {
                            // Determine which is the oldest log file and delete it.
                            string oldestLogFileName = logFileNames[0];

                            foreach (string logFileName in logFileNames)
                            {
                                // Names begin with yyyyMMdd, so the ordinal-style string order is
                                // date order and the smallest name is the oldest day.
                                if (logFileName.CompareTo(oldestLogFileName) < 0)
                                {
                                    oldestLogFileName = logFileName;
                                }
                            }

                            try
                            {
                                // Delete the oldest log file.
                                File.Delete(oldestLogFileName);

                                // Go back and see if we need to do this again.
                                keepTrying = true;
                            }
                            catch (Exception )
                            {
                                // We'll just stop for now.
                                keepTrying = false;
                            }
                        }
                        else
                        {
                            // We have checked already so don't bother again.
                            keepTrying = false;
                        }
                    }

                    LastCheckedLogFilePathName = logFilePathName;
                }

                return logFilePathName;
            }
        }
   
        public override string NewLogFileHeaderLine 
        {
            // This is the header line written to each new log file.
            get { return "Date,Time,Type,Assembly,Source,Description"; }
        }

        public bool WriteEvent(RecordType eventType, string description)
        {
            // Captured here so that frame 1 in WriteEventRecord is the caller of WriteEvent, which
            // becomes the Source column.
            StackTrace eventStackTrace = new StackTrace(true);

            // GetCallingAssembly depends on the caller's frame, so it would give the wrong
            // assembly if this method were inlined into its caller.
            string callingAssemblyName = System.Reflection.Assembly.GetCallingAssembly().ManifestModule.Name;

            return WriteEventRecord(eventStackTrace, callingAssemblyName, eventType, description);
        }

        public bool WriteEvent(RecordType eventType, string descriptionFormat, params object[] parameterList)
        {
            string description;

            StackTrace eventStackTrace = new StackTrace(true);
            string callingAssemblyName = System.Reflection.Assembly.GetCallingAssembly().ManifestModule.Name;
            
            // Throws FormatException if the braces in the format do not match the parameters, and
            // in that case nothing is logged.
            description = string.Format(descriptionFormat, parameterList);

            return WriteEventRecord(eventStackTrace, callingAssemblyName, eventType, description);
        }

        private bool WriteEventRecord(StackTrace stackTrace, string callingAssemblyName, RecordType eventLogType, string description)
        {
            DateTime eventDateTime = DateTime.Now;

            // Unknown record types are logged as plain I.
            string eventType = "I";
            switch (eventLogType)
            {
                case RecordType.Exception:
                    eventType = "E";
                    break;
                case RecordType.Warning:
                    eventType = "W";
                    break;
                case RecordType.RequestResponse:
                    eventType = "RR";
                    break;
                case RecordType.Info1:
                    eventType = "I1";
                    break;
                case RecordType.Info2:
                    eventType = "I2";
                    break;
                case RecordType.Info3:
                    eventType = "I3";
                    break;
                default:
                    break;
            }

            string eventSource;
            // Frame 0 is WriteEvent and frame 1 its caller. Without pdb files the file name is
            // null and the line is 0, giving ":0".
            StackFrame eventStackFrame = stackTrace.GetFrame(1);
            string sourceFileName = eventStackFrame.GetFileName();

            if (!string.IsNullOrEmpty(sourceFileName))
            {
                if (sourceFileName.Contains(@"\"))
                {
                    string[] sourceFileNameParts = eventStackFrame.GetFileName().Split(new[] { '\\' });
                    sourceFileName = (sourceFileNameParts[sourceFileNameParts.Length -1]);
                }
            }
            else
            {
                sourceFileName = string.Empty;
            }

            eventSource = string.Format("{0}:{1}", sourceFileName, eventStackFrame.GetFileLineNumber());

            // Add our description before passing to our base WriteRecord method.
            string recordData = string.Format("{0},\"{1}\",\"{2}\",\"{3}\"", eventType, callingAssemblyName, eventSource, description);

            return WriteRecord(recordData);
        }
    }
}
