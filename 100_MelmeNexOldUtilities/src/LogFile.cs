/*
 * Filters log records by level and category, formats them with caller information and a timestamp,
 * and appends them to a file whose path a subclass supplies. The category helpers check
 * IsCategoryEnabled. WriteEvent and WriteEventFormat then check the level through
 * ShouldLogThisEvent and capture the stack and calling assembly. WriteEventRecord builds the line,
 * and WriteRecord opens, appends and closes the file. Initialize must run before any logging,
 * because it allocates the flag array that IsCategoryEnabled and SetCategoryFlags index and loads
 * the level and category lists from app settings.
 */
using System;
using System.IO;

namespace MelmeNex.Old.Utilities
{
    public abstract class LogFile
    {
        public enum LogCategory
        {
            General,
            Engine
        }

        public enum LoggingLevel
        {
            /// <summary>
            /// Values 0 to 6 are ordered so ShouldLogThisEvent can compare with &gt;=. A configured
            /// 3 means Warning, which passes Warning, Error and Exception records but not Info.
            /// </summary>
            None,
            Exception,
            Error,
            Warning,
            Info,
            Debug,
            All,
            // Flags above All, so a level made with them logs every record type; LogEvaluationResult
            // of MelmeNex.Old looks for Date | Detail or Date | Verbose to log each evaluation.
            Date = 0x10,
            Detail = 0x20,
            Verbose = 0x40
        }

        public enum RecordType
        {
            /// <summary>
            /// The aliases below share these six values, so switch statements on the base cases
            /// cover them. For example, Critical_Error is handled as Error and
            /// Framework_Software_Detail as Debug.
            /// </summary>
            Exception,
            Error,
            Warning,
            Info,
            Debug,
            // Window-message and automation traces, written only at LoggingLevel.All.
            Trace,
            // The names the callers use for the types above.
            ERROR = Error,
            Critical_Error = Error,
            WARNING = Warning,
            Warn = Warning,
            Information = Info,
            Informational = Info,
            InformationLog = Info,
            RuleInformation = Info,
            MessageLog = Info,
            Product = Info,
            Event = Info,
            Details = Debug,
            Verbose = Debug,
            Framework_Software_Detail = Debug,
            UIATrace = Trace,
            WndProcLevel1 = Trace,
            WndProcLevel2 = Trace,
            WndProcLevel3 = Trace
        }

        public const string Log_State = "Advisor_Logging_State";
        /// <summary>
        /// Initialize reads this key and the two category keys below from app settings.
        /// </summary>
        public const string Log_Level = "Advisor_LogLevel";
        public const string Log_DisplayCategories = "Advisor_Display_Categories";
        public const string Log_DoNotDisplayCategories = "Advisor_DoNotDisplay_Categories";

        public abstract string NewLogFileHeaderLine { get; }

        public abstract bool IsLoggingEnabled { get; }

        /// <summary>
        /// Set by WriteRecord after the file opens and just before GetTimeStamp formats it.
        /// </summary>
        protected DateTime CurrentRecordTime { get; set; }
        public LoggingLevel CurrentLoggingLevel { get; set; }

        /// <summary>
        /// Indexed by the LogCategory value and null until Initialize allocates it, with every flag
        /// false by default.
        /// </summary>
        protected bool[] m_CategoryFlags = null;
        public bool[] CategoryFlags
        {
            get { return m_CategoryFlags; }
        }
        /// <summary>
        /// Sizes the flag array as 2 entries. A LogCategory added past Engine needs this raised, or
        /// IsCategoryEnabled will index past the end.
        /// </summary>
        protected int m_HighestCategory = (int)LogCategory.Engine;

        public abstract string LogFilePathName { get; }

        private string m_DisplayCategories = null;
        public string DisplayCategories
        {
            get { return m_DisplayCategories; }
            set
            {
                // Both setters reapply both lists in this order, so a category named in both is
                // disabled. Flags are never cleared first, so a category enabled by an earlier
                // value stays enabled.
                m_DisplayCategories = value;
                SetCategoryFlags(DisplayCategories, true);
                SetCategoryFlags(DoNotDisplayCategories, false);
            }
        }

        private string m_DoNotDisplayCategories = null;
        public string DoNotDisplayCategories
        {
            get { return m_DoNotDisplayCategories; }
            set
            {
                m_DoNotDisplayCategories = value;
                SetCategoryFlags(DisplayCategories, true);
                SetCategoryFlags(DoNotDisplayCategories, false);
            }
        }

        protected virtual string GetTimeStamp()
        {
            // Pads the year to 4 digits, the other fields to 2, and milliseconds to 3. For
            // example, 9 hours 5 minutes 3 seconds 7 ms gives "09:05:03.007", in 24-hour time.
            var date = string.Format("{0:000#}.{1:0#}.{2:0#}", CurrentRecordTime.Year, CurrentRecordTime.Month, CurrentRecordTime.Day);
            var time = string.Format("{0:0#}:{1:0#}:{2:0#}.{3:00#}", CurrentRecordTime.Hour, CurrentRecordTime.Minute, CurrentRecordTime.Second, CurrentRecordTime.Millisecond);
            return string.Format("{0} - {1}", date, time);
        }

        public bool IsCategoryEnabled(LogCategory category)
        {
            // Returns before touching the flag array when logging is off. With no
            // display-categories setting every flag stays false, so the category helpers write
            // nothing, while direct WriteEvent calls can still log.
            if (CurrentLoggingLevel == LoggingLevel.None) return false;
            return CategoryFlags[(int)category];
        }

        public bool WriteEvent(RecordType eventType, string description)
        {
            // Returns true for a filtered record, so true means "not failed" rather than
            // "written".
            if (!ShouldLogThisEvent(eventType)) return true;

            // Frame 0 of this trace is this method and frame 1 is its direct caller. When the call
            // comes through a category helper below, frame 1 is that helper in this file.
            var callingStack = new System.Diagnostics.StackTrace(true);
            var callingAssemblyName = System.Reflection.Assembly.GetCallingAssembly().ManifestModule.Name;

            return WriteEventRecord(callingStack, callingAssemblyName, eventType, description);
        }

        public bool WriteEventFormat(RecordType eventLogType, string descriptionFormat, params object[] parameterList)
        {
            if (!ShouldLogThisEvent(eventLogType)) return true;

            string description;
            var callingStack = new System.Diagnostics.StackTrace(true);
            var callingAssemblyName = System.Reflection.Assembly.GetCallingAssembly().ManifestModule.Name;
            // Skips string.Format when there are no arguments, so a plain message containing
            // braces does not throw FormatException.
            if (parameterList == null || parameterList.Length == 0)
            {
                description = descriptionFormat;
            }
            else
            {
                description = string.Format(descriptionFormat, parameterList);
            }
            return WriteEventRecord(callingStack, callingAssemblyName, eventLogType, description);
        }

        /// <summary>
        /// Each helper checks the category here and leaves the level check to WriteEvent. The write
        /// result is discarded.
        /// </summary>
        public void Debug(LogCategory category, string msg)
        {
            if (!IsCategoryEnabled(category)) return;
            WriteEvent(RecordType.Debug, msg);
        }

        public void DebugFormat(LogCategory category, string msgFormat, params object[] args)
        {
            if (!IsCategoryEnabled(category)) return;
            WriteEventFormat(RecordType.Debug, msgFormat, args);
        }

        public void Info(LogCategory category, string msg)
        {
            if (!IsCategoryEnabled(category)) return;
            WriteEvent(RecordType.Info, msg);
        }

        public void InfoFormat(LogCategory category, string msgFormat, params object[] args)
        {
            if (!IsCategoryEnabled(category)) return;
            WriteEventFormat(RecordType.Info, msgFormat, args);
        }

        public void Warn(LogCategory category, string msg)
        {
            if (!IsCategoryEnabled(category)) return;
            WriteEvent(RecordType.Warning, msg);
        }

        public void WarnFormat(LogCategory category, string msgFormat, params object[] args)
        {
            if (!IsCategoryEnabled(category)) return;
            WriteEventFormat(RecordType.Warning, msgFormat, args);
        }

        public void Error(LogCategory category, string msg)
        {
            if (!IsCategoryEnabled(category)) return;
            WriteEvent(RecordType.Error, msg);
        }

        public void ErrorFormat(LogCategory category, string msgFormat, params object[] args)
        {
            if (!IsCategoryEnabled(category)) return;
            WriteEventFormat(RecordType.Error, msgFormat, args);
        }

        public void Exception(LogCategory category, string msg)
        {
            if (!IsCategoryEnabled(category)) return;
            WriteEvent(RecordType.Exception, msg);
        }

        public void ExceptionFormat(LogCategory category, string msgFormat, params object[] args)
        {
            if (!IsCategoryEnabled(category)) return;
            WriteEventFormat(RecordType.Exception, msgFormat, args);
        }

        private bool WriteRecord(string recordData)
        {
            StreamWriter streamWriter = null;
            // Checked before AppendText, because AppendText creates the file; this flag decides
            // whether the header line is written. Each read of LogFilePathName may run the
            // subclass's path logic.
            bool isNewFile = !File.Exists(LogFilePathName);
            bool retry = true;
            DateTime retryStopTime = DateTime.Now.AddSeconds(30);
            // Only IOException retries, immediately and without a pause, until 30 seconds after
            // the first attempt. Exception types not caught here propagate to the caller.
            while (retry && DateTime.Now < retryStopTime)
            {
                retry = false;
                try
                {
                    streamWriter = File.AppendText(LogFilePathName);
                }
                catch (DirectoryNotFoundException)
                {
                    return false;
                }
                catch (IOException)
                {
                    // Log file is used by another process. Wait and retry.
                    retry = true;
                }
                catch (ArgumentException)
                {
                    return false;
                }
            }

            // Still null only when every retry failed before the deadline.
            if (streamWriter == null)
            {
                return false;
            }

            CurrentRecordTime = DateTime.Now;

            if (isNewFile)
            {
                streamWriter.WriteLine(NewLogFileHeaderLine);
            }


            string descriptionWithTimestamp;
            var timeStamp = GetTimeStamp();
            if (!String.IsNullOrEmpty(timeStamp))
            {
                // Example line: "<date> - 09:05:03.007 - D -> "X.dll" - "Foo.cs:42" - "message"".
                descriptionWithTimestamp = string.Format("{0} - {1}", timeStamp, recordData);
            }
            else
            {
                // An override of GetTimeStamp that returns empty drops the timestamp prefix
                // entirely.
                descriptionWithTimestamp = recordData;
            }
            streamWriter.WriteLine(descriptionWithTimestamp);
            streamWriter.Close();
            return true;
        }

        protected virtual bool WriteEventRecord(System.Diagnostics.StackTrace stackTrace, string callingAssemblyName, RecordType eventLogType, string description)
        {
            string recordData;
            string sourceFileName;

            // Stays "I" for any value outside the six cases below.
            var logType = "I";
            switch (eventLogType)
            {
                case RecordType.Exception:
                    logType = "Ex";
                    break;
                case RecordType.Error:
                    logType = "Er";
                    break;
                case RecordType.Warning:
                    logType = "W";
                    break;
                case RecordType.Info:
                    logType = "I";
                    break;
                case RecordType.Debug:
                    logType = "D";
                    break;
                case RecordType.Trace:
                    logType = "T";
                    break;
            }

            var callingFrame = stackTrace.GetFrame(1);

            // GetFileName returns null when no symbols are available. The name then becomes empty
            // and GetFileLineNumber yields 0, giving ":0".
            sourceFileName = callingFrame.GetFileName();
            if (!string.IsNullOrEmpty(sourceFileName))
            {
                if (sourceFileName.Contains("\\"))
                {
                    var nameParts = callingFrame.GetFileName().Split('\\');
                    sourceFileName = nameParts[nameParts.Length - 1];
                }
            }
            else
            {
                sourceFileName = string.Empty;
            }

            sourceFileName = string.Format("{0}:{1}", sourceFileName, callingFrame.GetFileLineNumber());
            recordData = string.Format("{0} -> \"{1}\" - \"{2}\" - \"{3}\"", logType, callingAssemblyName, sourceFileName, description);
            return WriteRecord(recordData);
        }

        private void SetCategoryFlags(string category, bool isEnabled)
        {
            // Requires the flag array to be allocated. A null or empty list changes nothing.
            if (string.IsNullOrEmpty(category)) return;
            // "All", in any letter case, sets every flag to isEnabled.
            if (string.Compare(category, "All", true) == 0)
            {
                for (int i = 0; i < m_CategoryFlags.Length; i++)
                {
                    m_CategoryFlags[i] = isEnabled;
                }
            }
            else
            {
                string[] cats = category.Split(',');
                LogCategory logCat;
                foreach (string cat in cats)
                {
                    try
                    {
                        // Spaces are removed and case is ignored, so " general , Engine" sets both
                        // flags. A number parses too: "1" means Engine, while an out-of-range
                        // number fails at the index. Both that failure and unknown names are
                        // swallowed by the catch.
                        logCat = (LogCategory)Enum.Parse(typeof(LogCategory), cat.Replace(" ", ""), true);
                        m_CategoryFlags[(int)logCat] = isEnabled;
                    }
                    catch
                    {
                        //bad cat name - ignore
                    }
                }
            }
        }

        protected bool ShouldLogThisEvent(RecordType eventType)
        {
            // The level must be at least the matching rank. Flag-only levels such as Date (16) are
            // above All, so they pass every record type.
            switch (eventType)
            {
                case RecordType.Trace: return (CurrentLoggingLevel >= LoggingLevel.All);
                case RecordType.Debug: return (CurrentLoggingLevel >= LoggingLevel.Debug);
                case RecordType.Info: return (CurrentLoggingLevel >= LoggingLevel.Info);
                case RecordType.Warning: return (CurrentLoggingLevel >= LoggingLevel.Warning);
                case RecordType.Error: return (CurrentLoggingLevel >= LoggingLevel.Error);
                case RecordType.Exception: return (CurrentLoggingLevel >= LoggingLevel.Exception);
            }

            // Reached only for values matching no case, such as an integer cast to RecordType.
            return false;
        }

        protected virtual void Initialize()
        {
            // Allocated only when absent, so a repeat call keeps the existing flags.
            if (m_CategoryFlags == null)
            {
                m_CategoryFlags = new bool[m_HighestCategory + 1];
            }

            try
            {
                if (string.IsNullOrEmpty(System.Configuration.ConfigurationManager.AppSettings[Log_Level]))
                {
                    // A missing level setting defaults to Error, which logs Error and Exception
                    // records.
                    CurrentLoggingLevel = LoggingLevel.Error;
                }
                else
                {
                    // The integer is cast without a range check. "4" gives Info, and "48" gives
                    // Date | Detail. A non-numeric value throws here, so the catch turns logging
                    // off and the category lists are not loaded.
                    CurrentLoggingLevel = (LoggingLevel)Convert.ToInt32(System.Configuration.ConfigurationManager.AppSettings[Log_Level]);
                }
                DisplayCategories = System.Configuration.ConfigurationManager.AppSettings[Log_DisplayCategories];
                DoNotDisplayCategories = System.Configuration.ConfigurationManager.AppSettings[Log_DoNotDisplayCategories];
            }
            catch (Exception)
            {
                CurrentLoggingLevel = LoggingLevel.None;
            }
        }
    }
}
