/*
 * Writes two logs. SageNetworkSyncLogFile appends quoted, comma-separated error lines to a .tmp
 * file beside the sync log path, optionally echoing each one to the general log, and UpdateLogFile
 * later swaps that .tmp in as the sync log. SageNetworkLogFile is a lazily created singleton built
 * on RollingLogFile. Each write runs a chain of filters (category, member name, logging level,
 * logging state) and, if all of them pass, formats a record of type code, assembly, source file
 * and line, method and description, then hands it to the base WriteRecord. Any failure while the
 * constructor reads the filters or sets up the log folder switches logging off.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using Sage.DALRONO.RALNONO.Framework.Common;
using Sage.Zenvato.Common;

namespace Sage.Zenvato.Network.DataCollector.Helpers
{
    public static class SageNetworkSyncLogFile
    {
        private static string FilePath { get { return Sage.Zenvato.BusinessLogic.SageNetwork.SageNetworkModel.SyncLogFilePath; } }
        private static string FilePathTmp { get { return Sage.Zenvato.BusinessLogic.SageNetwork.SageNetworkModel.SyncLogFilePath + ".tmp"; } }

        public static void LogSyncError(string logText, bool isNormalLogIncluded = false, [CallerMemberName] string memberName = "", [CallerFilePath] string sourceFileName = "", [CallerLineNumber] int sourceLineNumber = 0)
        {
            if (isNormalLogIncluded)
                SageNetworkLogFile.Instance.Error(logText, AppDomain.CurrentDomain.FriendlyName, memberName, sourceFileName, sourceLineNumber);

            string callingAssemblyName = AppDomain.CurrentDomain.FriendlyName;
            string source = string.Concat(Path.GetFileName(sourceFileName), ":", sourceLineNumber);
            string syncLogEvent = string.Format("{0:yyyy.MM.dd - HH:mm:ss.fff} - Er, \"{1}\", \"{2}\", \"{3}\", \"{4}\"", DateTime.Now, callingAssemblyName, source, memberName, logText);
            // Appends to the .tmp file only; nothing reaches the sync log path until UpdateLogFile
            // runs.
            File.AppendAllText(FilePathTmp, syncLogEvent + Environment.NewLine);
        }

        /// <summary>
        /// Deletes the current sync log first, then copies the .tmp over it and removes the .tmp,
        /// so each call replaces the previous round's errors. If no .tmp exists, the sync log is
        /// left deleted.
        /// </summary>
        public static void UpdateLogFile()
        {
            if (File.Exists(FilePath))
                File.Delete(FilePath);

            if (File.Exists(FilePathTmp))
            {
                File.Copy(FilePathTmp, FilePath, true);
                File.Delete(FilePathTmp);
            }
        }
    }

    /// <summary>
    /// Create a rolling log file for the most recent period.
    /// <para>Keep the log alive for x number of days, after which delete.</para>
    /// </summary>
    public class SageNetworkLogFile : RollingLogFile
    {
        private static SageNetworkLogFile s_instance;
        /// <summary>
        /// Maps lowercased member names to show or hide; a key of "all" sets the default for any
        /// name that is not listed.
        /// </summary>
        private Dictionary<string, bool> m_memberNamesFilter = new Dictionary<string, bool>();
        /// <summary>
        /// Initialize runs before the try, so only the filter, path and directory setup is guarded.
        /// SetMemberNamesFilter uses Dictionary.Add, so a name that appears twice, or in both
        /// settings, throws and lands in the catch, as does a null setting. The logger then stays
        /// deactivated with LoggingState off.
        /// </summary>
        private SageNetworkLogFile()
        {
            Initialize();
            try
            {
                SetMemberNamesFilter(ConfigHelper.Display_Member_Names, true);
                SetMemberNamesFilter(ConfigHelper.DoNotDisplay_Member_Names, false);
                LogFilePath = Paths.LogFilePath;
                if (!Directory.Exists(this.LogFilePath))
                    Directory.CreateDirectory(this.LogFilePath);
            }
            catch (Exception)
            {
                // Failed to create Logs directory or setup lof file name so cant write to log so just skip everything.
                Deactivate();
                LoggingState = false; // Switch logging off to avoid a crash that can cause Sage Desktop to crash.
            }
        }             
        /// <summary>
        /// Builds the logger on the first read and returns the same object afterwards; there is no
        /// locking around the null check.
        /// </summary>
        public static SageNetworkLogFile Instance
        {
            get
            {
                if (s_instance == null)
                    s_instance = new SageNetworkLogFile();
                return s_instance;
            }
        }
        protected override string LogFilePath { get; set; }
        protected override string LastCheckedLogFilePathName { get; set; }
        public override string LogFileName { get { return "SageNetworkLogFile.log"; } }
        /// <summary>
        /// Requires both that the singleton exists and that the base activation flag is set.
        /// </summary>
        public override bool IsLoggingEnabled { get { return s_instance != null && m_IsActivated; } }
        public override string NewLogFileHeaderLine
        {
            get { return "Date - Time - Type, Assembly, Source, Method, Description"; }
        }

        /// <summary>
        /// Each level method fixes the record type and passes down through WriteEvent the caller's
        /// member, file and line, which the compiler fills in at the call site.
        /// </summary>
        public bool Debug(string description, string callingAssemblyName = "", [CallerMemberName] string memberName = "", [CallerFilePath] string sourceFileName = "", [CallerLineNumber] int sourceLineNumber = 0)
        {
            return WriteEvent(RecordType.Debug, description, GetCallingAssemblyName(callingAssemblyName), memberName, sourceFileName, sourceLineNumber);
        }
        public bool Error(string description, string callingAssemblyName = "", [CallerMemberName] string memberName = "", [CallerFilePath] string sourceFileName = "", [CallerLineNumber] int sourceLineNumber = 0)
        {
            return WriteEvent(RecordType.Error, description, GetCallingAssemblyName(callingAssemblyName), memberName, sourceFileName, sourceLineNumber);
        }
        public bool Exception(string description, string callingAssemblyName = "", [CallerMemberName] string memberName = "", [CallerFilePath] string sourceFileName = "", [CallerLineNumber] int sourceLineNumber = 0)
        {
            return WriteEvent(RecordType.Exception, description, GetCallingAssemblyName(callingAssemblyName), memberName, sourceFileName, sourceLineNumber);
        }
        public bool Info(string description, string callingAssemblyName = "", [CallerMemberName] string memberName = "", [CallerFilePath] string sourceFileName = "", [CallerLineNumber] int sourceLineNumber = 0)
        {
            return WriteEvent(RecordType.Information, description, GetCallingAssemblyName(callingAssemblyName), memberName, sourceFileName, sourceLineNumber);
        }
        public bool Warning(string description, string callingAssemblyName = "", [CallerMemberName] string memberName = "", [CallerFilePath] string sourceFileName = "", [CallerLineNumber] int sourceLineNumber = 0)
        {
            return WriteEvent(RecordType.Warning, description, GetCallingAssemblyName(callingAssemblyName), memberName, sourceFileName, sourceLineNumber);
        }

        /// <summary>
        /// Without a category, the event is filed under the combined None, Application,
        /// BusinessLogic and Design flags before the full filter chain runs.
        /// </summary>
        public bool WriteEvent(RecordType eventType,
                            string description,
                            string callingAssemblyName = "",
                            [CallerMemberName] string memberName = "",
                            [CallerFilePath] string sourceFileName = "",
                            [CallerLineNumber] int sourceLineNumber = 0)
        {
            return WriteEvent(LogCategory.None | LogCategory.Application | LogCategory.BusinessLogic | LogCategory.Design,
                            eventType, description, GetCallingAssemblyName(callingAssemblyName), memberName, sourceFileName, sourceLineNumber);
        }
        /// <summary>
        /// Filters run in order: category, member name, logging level, then LoggingState. A
        /// rejection at any step returns true, so true means nothing failed, not that a line was
        /// written; only WriteEventRecord can return false. Because the member filter defaults to
        /// false, a method that is not listed, with no "all" entry, is never logged.
        /// </summary>
        public bool WriteEvent(LogCategory category,
                            RecordType eventType,
                            string description,
                            string callingAssemblyName = "",
                            [CallerMemberName] string memberName = "",
                            [CallerFilePath] string sourceFileName = "",
                            [CallerLineNumber] int sourceLineNumber = 0)
        {
            if (!IsCategoryEnabled(category))
                return true;
            if (!ShouldShowMember(memberName))
                return true;
            if (!ShouldLogThisEvent(eventType))
                return true;
            if (!LoggingState)
                return true;
            return WriteEventRecord(eventType, description, GetCallingAssemblyName(callingAssemblyName), memberName, sourceFileName, sourceLineNumber);
        }
        protected bool ShouldLogThisEvent(RecordType eventType)
        {
            // High logs everything, Low drops only Debug, None logs nothing, and an unknown
            // level logs everything.
            switch (CurrentLoggingLevel)
            {
                case LoggingLevel.High:
                    return true;
                case LoggingLevel.Low:
                    switch (eventType)
                    {
                        case RecordType.Exception:
                        case RecordType.Warning:
                        case RecordType.Error:
                        case RecordType.Information:
                            return true;
                        default:
                            break;
                    }
                    return false;
                case LoggingLevel.None:
                    return false;
                default:
                    break;
            }
            return true;
        }
        /// <summary>
        /// A non-empty name passes straight through, so once a level method resolves it, the later
        /// calls in the chain keep it. The fallback asks for the assembly of the method that called
        /// GetCallingAssemblyName, which in every call here is a method of this class.
        /// </summary>
        private static string GetCallingAssemblyName(string callingAssemblyName)
        {
            if (!string.IsNullOrEmpty(callingAssemblyName))
                return callingAssemblyName;
            return Assembly.GetCallingAssembly().ManifestModule.Name;
        }
        protected bool WriteEventRecord(RecordType eventType,
                                string description,
                                string callingAssemblyName = "",
                                [CallerMemberName] string memberName = "",
                                [CallerFilePath] string sourceFileName = "",
                                [CallerLineNumber] int sourceLineNumber = 0)
        {
            string eventTypeAbreviation = "I";
            switch (eventType)
            {
                case RecordType.Exception:
                    eventTypeAbreviation = "Ex";
                    break;
                case RecordType.Error:
                    eventTypeAbreviation = "Er";
                    break;
                case RecordType.Warning:
                    eventTypeAbreviation = "W";
                    break;
                case RecordType.Information:
                    eventTypeAbreviation = "I";
                    break;
                case RecordType.Debug:
                    eventTypeAbreviation = "D";
                    break;
                default:
                    break;
            }
            string sourceFilePathName = sourceFileName;
            if (string.IsNullOrEmpty(sourceFilePathName))
                sourceFilePathName = string.Empty;
            else
            {
                if (sourceFilePathName.Contains("\\"))
                {
                    string[] sourceFilePath = sourceFileName.Split('\\');
                    sourceFilePathName = sourceFilePath[sourceFilePath.Count() - 1];
                }
            }
            string source = string.Format("{0}:{1}", sourceFilePathName, sourceLineNumber);
            var logEvent = string.Format("{0}, \"{1}\", \"{2}\", \"{3}\", \"{4}\"", eventTypeAbreviation, GetCallingAssemblyName(callingAssemblyName), source, memberName, description);
            return WriteRecord(logEvent);
        }
        /// <summary>
        /// Lowercases the whole list, splits it on commas and trims each name, so " Upload, Sync"
        /// yields "upload" and "sync". An empty setting adds a single empty-string key.
        /// </summary>
        private void SetMemberNamesFilter(string names, bool show)
        {
            names = names.ToLower();
            foreach (string memberName in names.Split(','))
                 m_memberNamesFilter.Add(memberName.Trim(), show);
        }
        /// <summary>
        /// Matching ignores case because both sides are lowercased. An exact entry wins; otherwise
        /// the "all" entry decides; otherwise the member is hidden. With Display set to all and
        /// DoNotDisplay set to UploadSyncFile, every member logs except UploadSyncFile.
        /// </summary>
        private bool ShouldShowMember(string memberName)
        {
            memberName = memberName.ToLower();
            if (m_memberNamesFilter.ContainsKey(memberName))
                return m_memberNamesFilter[memberName];
            if (m_memberNamesFilter.ContainsKey("all"))
                return m_memberNamesFilter["all"];
            return false;
        }
    }
}
