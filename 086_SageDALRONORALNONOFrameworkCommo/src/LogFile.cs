using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;


namespace Sage.DALRONO.RALNONO.Framework.Common
{
    /// <summary>
    /// Base for the file loggers. Level and category checks run before any write, and each record
    /// is appended to the file and the file closed again.
    /// </summary>
    public abstract class LogFile
    {
        #region consts

        /// <summary>
        /// appSettings keys read by RollingLogFile.Initialize.
        /// </summary>
        public const string Log_State = "Logging_State";
        public const string Log_Level = "Debug_LogLevel";
        public const string Log_DisplayCategories = "Display_Categories";
        public const string Log_DoNotDisplayCategories = "DoNotDisplay_Categories";
        #endregion

        /// <summary>
        /// Enumeration defining the levels of logging that we can have
        /// </summary>
        public enum LoggingLevel
        {
            /// <summary>
            /// Debug_LogLevel is parsed as an integer and cast to this enum, so these numbers are
            /// the configured values. A number outside 0 to 2 reaches the default branch of
            /// ShouldLogThisEvent, which logs everything.
            /// </summary>
            None = 0,
            High = 1,
            Low = 2
        }

        /// <summary>
        /// The Log Categories
        /// </summary>
        public enum LogCategory
        {
            /// <summary>
            /// The numeric value indexes CategoryFlags, and the name is what the category settings
            /// must spell (case and spaces are ignored). Renaming a member changes which configured
            /// names match.
            /// </summary>
            Database = 0, 
            Cache = 1,       
            UI = 2,            
            EntityMethod = 3,        
            EntityProperty = 4,       
            DLOMethod = 5,        
            Collections = 6,       
            Events = 7,        
            Dashboard = 8,        
            ListViews = 9,        
            Misc = 10,        
            Licensing = 11,       
            QuickBooksConversion = 12,       
            SageId = 13,       
            SageDrive = 14,       
            InProductMessaging = 15,        
            BelviVanIntegration = 16,
            OverDrive = 17,
            BankingIntegration = 18,  
            PaymentIntegration = 19,
            CompanyTiering = 20, 
            CloudId = 21, 
            PriteBex = 22, 
            SageNetwork = 23,
            Payroll  = 24,
            AIDocCapture = 25,
            // Categories the data and business layers log under. Names that differ from another only in
            // case share its value, since the settings match names without regard to case.
            API = 26,
            App = 27,
            Application = 28,
            ApplicationData = 29,
            ApplicationError = 30,
            BusinessLayer = 31,
            BusinessLogic = 32,
            ClassError = 33,
            DAL = 34,
            DBIO = 35,
            DLO = 36,
            DLOAccess = 37,
            Data = 38,
            DataAccess = 39,
            DataAccessError = 40,
            DataDictionary = 41,
            DataIn = 42,
            DataLayer = 43,
            DataLayerObject = 44,
            DataList = 45,
            DataLoader = 46,
            DataObjects = 47,
            DataSql = 48,
            DataUpgradeImport = 49,
            DataValidation = 50,
            Data_Access_Layer = 51,
            DatabaseDetail = 52,
            DbAccess = 53,
            DbParameters = 54,
            Debug = 55,
            Default = 56,
            Development = 57,
            Diagnostic = 58,
            Entity = 59,
            EntityList = 60,
            Error = 61,
            Exception = 62,
            Execution = 63,
            Fatal = 64,
            Framework = 65,
            FrameworkDatabase = 66,
            General = 67,
            Infrastructure = 68,
            Internal = 69,
            Logic = 70,
            Method = 71,
            Model = 72,
            None = 73,
            Normal = 74,
            OTHER = 75,
            Object = 76,
            Operation = 77,
            PTDAL = 78,
            PaymentCloud = 79,
            PerfTiming = 80,
            Performance = 81,
            Persist = 82,
            Persistance = 83,
            Persistence = 84,
            Program = 85,
            ProgrammingError = 86,
            QualityMonitor = 87,
            Query = 88,
            QueryData = 89,
            Resources = 90,
            SQLTrace = 91,
            Sql = 92,
            SqlCommand = 93,
            SqlCommands = 94,
            SqlDump = 95,
            SqlOperation = 96,
            System = 97,
            SystemProgramming = 98,
            TRANSACTION = 99,
            Text = 100,
            Trace = 101,
            Usage = 102,
            User = 103,
            UserDebug = 104,
            UtilityMessages = 105,
            Validation = 106,
            Verbose = 107,
            Zenvato = 108,
            ApiWebService = 109,
            AppHost = 110,
            ApplicationInfo = 111,
            Banking = 112,
            BankingCloud = 113,
            BelviVan = 114,
            BL = 115,
            BUSINESS = 116,
            CategoryFatal = 117,
            CloudComms = 118,
            CloudConnector = 119,
            CloudServices = 120,
            Collaboration = 121,
            CollaborationLogSwitch = 122,
            ConnectedBridge = 123,
            Conversion = 124,
            ConvertFromQuickBooks = 130,
            Core = 126,
            CSBL = 127,
            DATA_FLOW = 128,
            Debugging = 129,
            Design = 125, // 069 checks None|Application|BusinessLogic|Design: 73|28|32|125 is 125, this flag
            eServiceCall = 131,
            ExceptionDl = 132,
            FatalError = 133,
            FileIO = 134,
            Footer = 135,
            ImportData = 136,
            Import = 137,
            ImportError = 138,
            Info = 139,
            LEGACYINTEROP = 140,
            LOG_ADMIN = 141,
            Macpac_SBSActivation = 142,
            MeteredEdition = 143,
            MultiEntity = 144,
            Navigation = 145,
            OrgServiceAPI = 146,
            PTFramework = 147,
            PTWCollaboration = 148,
            PTWFiscalPeriod = 149,
            QuickBooksImport = 150,
            RegistryCache = 151,
            SageNetworkLink = 152,
            Security = 153,
            Session = 154,
            SetupData = 155,
            SMTPEmail = 156,
            ThreadPool = 157,
            TraceBusinessLogic = 158,
            Update = 159,
            Upgrade = 160,
            UserInterface = 161,
            UserLog = 162,
            ZenvatoInventory = 163,
            // Members the callers in 078 (the conversion's vendor payments) use; their values follow the highest above.
            VENDORPAYMENT = 164,
            DATABASE = Database,
            ERROR = Error,
            SQL = Sql,
            Business = BUSINESS,
            COMPANYTIERING = CompanyTiering,
            Transaction = TRANSACTION,
        };

        /// <summary>
        /// The various possible LogLevel entry types
        /// </summary>
        public enum RecordType
        {
			/// <summary>
			/// Exception is 0 and the rest follow in declaration order. WriteEventRecord maps each
			/// one to a short severity code.
			/// </summary>
			Exception=0,
            Error,
            Warning,
			Debug,
            Information
		};

        #region Init
        #endregion

        #region Public & protected
       
        /// <summary>
        /// Non-null only for instances built for a type. ZenvatoLogFile.IsLoggingEnabled uses it
        /// to tell those apart from the singleton.
        /// </summary>
        protected Type m_myType;


        protected LogFile() {}

        /// <summary>
        /// Property determining whether logging is on or off
        /// When on, logging details regarding the operation of the Core is saved to a file.
        /// </summary>
        public bool LoggingState
        {
            get { return m_LoggingState;}
            set
            {
                    m_LoggingState = value;
            }
        }

        /// <summary>
        /// Property to specify the current logging level.
        /// </summary>
        public LogFile.LoggingLevel CurrentLoggingLevel
        {
            get;
            set;
        }

        /// <summary>
        /// Specify whether the current logging state.
        /// </summary>
        public abstract bool IsLoggingEnabled
        { get; }

        /// <summary>
        /// Returns the Full Path to the current log file 
        /// </summary>
        public abstract string LogFilePathName { get; }

        /// <summary>
        /// Returns the header line written at the top of a new log file
        /// </summary>
        public abstract string NewLogFileHeaderLine { get; }

        /// <summary>
        /// The time of the record currently being written
        /// </summary>
        protected DateTime CurrentRecordTime { get; set; }

        /// <summary>
        /// This is the number of names (aliases included), not the highest value. Initialize allocates one
        /// more slot than this, so a new enum member gets a flag without any other change.
        /// </summary>
        protected int m_HighestCategory = Enum.GetNames(typeof(LogCategory)).Length;

        /// <summary>
        /// Returns the array of flags
        /// </summary>
        public bool[] CategoryFlags
        {
            get { return m_CategoryFlags; }
        }

        /// <summary>
        /// Debug only needs logging to be enabled, not any particular level. Info needs High, and
        /// the remaining checks accept Low or High.
        /// </summary>
        public bool IsDebugEnabled
        {
            get { return IsLoggingEnabled; }
        }
        
        public bool IsInfoEnabled
        {
            get { return IsLoggingEnabled && (CurrentLoggingLevel == LogFile.LoggingLevel.High); }
        }
        
        public bool IsWarnEnabled
        {
            get { return IsLoggingEnabled && ((CurrentLoggingLevel == LogFile.LoggingLevel.Low) || (CurrentLoggingLevel == LogFile.LoggingLevel.High)); }
        }
        
        public bool IsExceptionEnabled
        {
            get { return IsLoggingEnabled && ((CurrentLoggingLevel == LogFile.LoggingLevel.Low) || (CurrentLoggingLevel == LogFile.LoggingLevel.High)); }
        }

        public bool IsErrorEnabled
        {
            get { return IsLoggingEnabled && ((CurrentLoggingLevel == LogFile.LoggingLevel.Low) || (CurrentLoggingLevel == LogFile.LoggingLevel.High)); }
        }

        public bool IsFatalEnabled
        {
            get { return IsLoggingEnabled && ((CurrentLoggingLevel == LogFile.LoggingLevel.Low) || (CurrentLoggingLevel == LogFile.LoggingLevel.High)); }
        }
    
        /// <summary>
        /// Returns false when the file cannot be opened, true once the record is written.
        /// </summary>
        public bool WriteRecord(string recordData)
        {

            StreamWriter fileWriter = null;
            // Checked before opening because AppendText creates the file, after which a new file
            // can no longer be recognised for its header.
            bool fileIsNew = !File.Exists(LogFilePathName);
            // If we cannot get a StreamWriter object within thirty seconds, there is a serious problem
            // with the file (e.g. it is in the process of being deleted).
            // In such, circumstances we just don't log the event
            bool fileRetryConnection = true;
            // An IOException, such as the file being locked by another process, retries the open
            // until 30 seconds have passed. Missing directories and invalid paths give up at once.
            DateTime d = DateTime.Now.AddSeconds(30);
            while (fileRetryConnection && DateTime.Now < d)
            {
                fileRetryConnection = false;
                try
                {
                    fileWriter = File.AppendText(LogFilePathName);
                }
                catch (DirectoryNotFoundException)
                {
                    // The directory (that the file is supposed to be contained in)
                    // does not exist
                    return false;
                }
                catch (IOException )
                {
                    // If we get an IOException we can expect that the
                    // exception has the following text:
                    // "The process cannot access the file "XXX" because it is being used by another process."
                    // This means that the file is being used by another process somewhere,
                    // so we just proceed with the normal error handling for a file that
                    // cannot be accessed... just loop around and try again...
                    fileRetryConnection = true;
                }
                catch (ArgumentException)
                {
                    // The validity of the file path is unverifiable.
                    return false;
                }
            }

            // Reached when every attempt in the 30 seconds hit an IOException.
            if (fileWriter == null)
            {
                // Try and try, but at this point we have to be pragmatic...
                // we just are unable to log
                return false;
            }

            // Stamped after the file is opened, so a record that waited on a locked file carries
            // the time it was written.
            CurrentRecordTime = DateTime.Now;

            // The header goes only into a file this call created, so it is the first line of each
            // daily file.
            if (fileIsNew)
            {
                fileWriter.WriteLine(NewLogFileHeaderLine);
            }
            string recordInfo;
            string Timestamp = GetTimeStamp();

            // An override of GetTimeStamp that returns empty gets the bare record with no " - "
            // prefix.
            if (!String.IsNullOrEmpty(Timestamp))
            {
                recordInfo = String.Format("{0} - {1}", Timestamp, recordData);
            }
            else
            {
                recordInfo = recordData;
            }
            fileWriter.WriteLine(recordInfo);
            // Closing after every record releases the file so other writers and the pruning in
            // RollingLogFile can get at it.
            fileWriter.Close();
            return true;
        }

        // With a normal logging format that is like 
        // 1. [Date & Time] - [EVENTTYPE] - [Msg]
        // With rolling log files where we get a log file per day
        // just calling GetTimeStamp will make life easier

        /// <summary>
        /// Returns a timestamp.. should be overridden by derived classes where needed
        /// </summary>
        /// <returns></returns>
        protected virtual string GetTimeStamp()
        {
            // Gives yyyy.MM.dd - HH:mm:ss.fff with zero padding. For example, 9 h 5 min 3 s 7 ms
            // gives 09:05:03.007.
            string dateOfRecord = String.Format("{0:000#}.{1:0#}.{2:0#}", CurrentRecordTime.Year, CurrentRecordTime.Month, CurrentRecordTime.Day);
            string timeOfRecord = String.Format("{0:0#}:{1:0#}:{2:0#}.{3:00#}",CurrentRecordTime.Hour,
                CurrentRecordTime.Minute,CurrentRecordTime.Second,CurrentRecordTime.Millisecond); 
            return String.Format("{0} - {1}", dateOfRecord, timeOfRecord);
        }

        /// <summary>
        /// Activate this log file
        /// </summary>
        public void Activate()
        {
            m_IsActivated = true;
        }

        /// <summary>
        /// Proxy method for turning off the logging thru this log file
        /// </summary>
        public void Deactivate()
        {
            m_IsActivated = false;
        }

        /// <summary>
        /// False whenever LoggingState is off, whatever the flags say. CategoryFlags must already
        /// be allocated, which Initialize does.
        /// </summary>
        public bool IsCategoryEnabled(LogCategory category)
        {
            if (!m_LoggingState)
                return false;

            return this.CategoryFlags[(int)category];
        }

        /// <summary>
        /// Events the level filter rejects are skipped and reported as written only while
        /// LoggingState is on.
        /// </summary>
        public bool WriteEvent(RecordType eventType, string description)
        {
            // If current logging level is high, just log away
            if (this.ShouldLogThisEvent(eventType) == false)
            {
                if (this.LoggingState == true)
                {
                    return true;
                }
            }

            // The trace is taken here so that frame 1 in WriteEventRecord is the caller of this
            // method. GetCallingAssembly names the assembly that made the call.
            StackTrace stackTrace = new StackTrace(true);
            string callingAssemblyName = Assembly.GetCallingAssembly().ManifestModule.Name;

            return WriteEventRecord(stackTrace, callingAssemblyName, eventType, description);
        }

       

        public bool WriteEventFormat(RecordType eventLogType, string descriptionFormat, params object[] parameterList)
        {
            string description;

            // If current logging level is high, just log away
            if (this.ShouldLogThisEvent(eventLogType) == false)
            {
                if (this.LoggingState == true)
                {
                    return true;
                }
            }

            StackTrace stackTrace = new StackTrace(true);
            string callingAssemblyName = Assembly.GetCallingAssembly().ManifestModule.Name;

            // With no arguments the text is used as-is, so braces in a plain message do not make
            // String.Format throw.
            if (null == parameterList || parameterList.Length == 0)
            {
                description = descriptionFormat;
            }
            else
            {
                description = String.Format(descriptionFormat, parameterList);
            }

            return WriteEventRecord(stackTrace, callingAssemblyName, eventLogType, description);        
        
        }

        /// <summary>
        /// msg must not be null because ToString is called on it.
        /// </summary>
        public void Debug(LogFile.LogCategory category, object msg)
        {
            if (this.IsDebugEnabled && IsCategoryEnabled(category))
                WriteEvent(LogFile.RecordType.Debug, msg.ToString());
        }


        public void DebugFormat(LogFile.LogCategory category, string msgFormat, params object[] args)
        {
            if (this.IsDebugEnabled && IsCategoryEnabled(category))
                WriteEventFormat(LogFile.RecordType.Debug, msgFormat, args);
        }

        public bool WillLogDebug(LogFile.LogCategory category)
        {
            return (this.IsDebugEnabled && IsCategoryEnabled(category));
        }

        public bool WillLogInfo(LogFile.LogCategory category)
        {
            return (this.IsInfoEnabled && IsCategoryEnabled(category));
        }

        public bool WillLogError(LogFile.LogCategory category)
        {
            return (this.IsErrorEnabled && IsCategoryEnabled(category));
        }
        
        public void Info(LogFile.LogCategory category, object msg)
        {
            if (this.IsInfoEnabled && IsCategoryEnabled(category))
                WriteEvent(LogFile.RecordType.Information, msg.ToString());
        }
        
        public void InfoFormat(LogFile.LogCategory category, string msgFormat, params object[] args)
        {
            if (this.IsInfoEnabled && IsCategoryEnabled(category))
                WriteEventFormat(LogFile.RecordType.Information, msgFormat, args);
        }

        public void Warn(LogFile.LogCategory category, object msg)
        {
            if (this.IsWarnEnabled && IsCategoryEnabled(category))
                WriteEvent(LogFile.RecordType.Warning, msg.ToString());
        }
        
        public void WarnFormat(LogFile.LogCategory category, string msgFormat, params object[] args)
        {
            if (this.IsWarnEnabled && IsCategoryEnabled(category))
                WriteEventFormat(LogFile.RecordType.Warning, msgFormat, args);
        }

        public void Error(LogFile.LogCategory category, object msg)
        {
            if (this.IsErrorEnabled && IsCategoryEnabled(category)) 
                WriteEvent(LogFile.RecordType.Error, msg.ToString());
        }

        public void Exception(LogFile.LogCategory category, string msg)
        {
            if (this.IsExceptionEnabled && IsCategoryEnabled(category))
                WriteEvent(LogFile.RecordType.Exception, msg);
        }

        public void ExceptionFormat(LogFile.LogCategory category, string msgFormat, params object[] args)
        {
            if (this.IsExceptionEnabled && IsCategoryEnabled(category))
                WriteEventFormat(LogFile.RecordType.Error, msgFormat, args);
        }

        public void Error(LogFile.LogCategory category, string msg)
        {
            if (this.IsErrorEnabled && IsCategoryEnabled(category))
                WriteEvent(LogFile.RecordType.Error, msg);
        }

        public void ErrorFormat(LogFile.LogCategory category, string msgFormat, params object[] args)
        {
            if (this.IsErrorEnabled && IsCategoryEnabled(category))
                WriteEventFormat(LogFile.RecordType.Error, msgFormat, args);
        }

        /// <summary>
        /// Fatal has no record type of its own and is written as Exception.
        /// </summary>
        public void Fatal(LogFile.LogCategory category, object msg)
        {
            if (this.IsFatalEnabled && IsCategoryEnabled(category)) 
                WriteEvent(LogFile.RecordType.Exception, msg.ToString());
        }
        
        public void FatalFormat(LogFile.LogCategory category, string msgFormat, params object[] args)
        {
            if (this.IsFatalEnabled && IsCategoryEnabled(category))
                WriteEventFormat(LogFile.RecordType.Exception, msgFormat, args);
        }


        /// <summary>
        /// Property holding a string containing categories (separated by commas) that
        /// should be diplayed.
        /// </summary>
        /// <remarks>
        /// NOTE:  SETTING THIS PROPERTY CLEARS THE DoNotDisplayCategories property.
        /// </remarks>
        public string DisplayCategories
        {
            // NOTE:  SETTING THIS PROPERTY CLEARS THE DoNotDisplayCategories property.
            get
            {
                return this.m_DisplayCategories;
            }

            // Both lists are reapplied in this order, so a category named in
            // DoNotDisplayCategories stays off even if DisplayCategories lists it or says All.
            // Flags not named in either list keep their previous value.
            set
            {
                this.m_DisplayCategories = value;
                SetCategoryFlags(this.DisplayCategories, true);
                SetCategoryFlags(this.DoNotDisplayCategories, false);
            }
        }

        /// <summary>
        /// Property holding a strong containing categories (separated by commas) that
        /// can be used for filtering out specific categories from being displayed.
        /// </summary>
        /// <remarks>
        ///NOTE: This propery works in conjuction with the DisplayCategories property.  If any categories
        /// are found in DisplayCategories property, only those categories, along with categories
        /// specified in this propery.  Otherwise, all categories except
        /// categories specified in this propery will be shown.
        /// </remarks>
        public string DoNotDisplayCategories
        {
            get
            {
                return this.m_DoNotDisplayCategories;
            }

            set
            {
                this.m_DoNotDisplayCategories = value;
                SetCategoryFlags(this.DisplayCategories, true);
                SetCategoryFlags(this.DoNotDisplayCategories, false);
            }
        }
        #endregion

        #region Private & protected

        /// <summary>
        /// All flags start false, so a category is logged only after a setting turns it on.
        /// </summary>
        protected bool[] m_CategoryFlags;
        private bool m_LoggingState;       
        protected bool m_IsActivated;
        private string m_DisplayCategories;
        private string m_DoNotDisplayCategories;

        /// <summary>
        /// Gets the sourcefile and the line# from the stack trace, combines them into a record
        /// together with the severity, the calling assembly and the description, and writes it.
        /// Since the stack trace has to be obtained from outside of this class, it is passed in
        /// together with the name of the calling assembly.
        /// </summary>
        /// <param name="stackTrace">The stack trace that affords access to the calling frame</param>
        /// <param name="callingAssemblyName">The name of the calling assembly</param>
        /// <param name="eventLogType">The type of the record</param>
        /// <param name="description">The description to log</param>
        /// <returns>True if the record was written</returns>
        protected virtual bool WriteEventRecord(StackTrace stackTrace,  string callingAssemblyName, RecordType eventLogType, string description)
        {
            string eventType;
            string source;
            string recordData;

            // do some mapping to the DE severity levels
            string severity = "I";
            switch(eventLogType) 
            {
                case LogFile.RecordType.Exception:
                    severity = "Ex";
                    break;
                case LogFile.RecordType.Error:
                    severity = "Er";
                    break;
                case LogFile.RecordType.Warning:
                    severity ="W";
                    break;
                case LogFile.RecordType.Information: 
                    severity="I";
                    break;
                case LogFile.RecordType.Debug:
                    severity="D";
                    break;
            }

            // Frame 0 is the method that built the trace, and frame 1 is its caller.
            StackFrame stackFrame = stackTrace.GetFrame(1);

            string fileName = stackFrame.GetFileName();
    
            // Certain things such as class invocations made from the DLL
            // might not yield a sourcefile. There may be other such cases too.
            // Such cases need to be dealt with.
            if (!String.IsNullOrEmpty(fileName))
            {
                // Keeps the part after the last backslash. For example, a frame in a file at
                // ...\Common\Foo.cs line 42 gives "Foo.cs:42".
                if (fileName.Contains(@"\"))
                {
                    string[] Tokens = stackFrame.GetFileName().Split(new char[] { '\\' });
                    fileName = Tokens[Tokens.Length - 1];
                }
            }
            else
            {
                fileName = String.Empty; 
            }

            // Without symbol information the file name is empty and the line number is 0, giving
            // ":0".
            eventType = String.Format("{0}:{1}", fileName, stackFrame.GetFileLineNumber());
            source = callingAssemblyName;

            // For example: D -> "App.dll" - "Foo.cs:42" - "text".
            recordData = String.Format("{0} -> \"{1}\" - \"{2}\" - \"{3}\"",
                severity, source, eventType, description);

            return WriteRecord(recordData);
        
        }


        /// <summary>
        /// Called by DisplayCategories and DoNotDisplayCategories property setters to
        /// enable/disable categories in the category flags array.  If the "All" keyword
        /// is used, then all flags are enabled or disabled (depending on isEnabled).
        /// </summary>
        private void SetCategoryFlags(string category, bool isEnabled)
        {
            // Null or empty leaves every flag unchanged.
            if (string.IsNullOrEmpty(category))
                return;

            // "All" is matched case-insensitively and sets every slot, including the spare one.
            if (0 == string.Compare(category, "All", true))
            {
                for (int i = 0; i < m_CategoryFlags.Length; i++)
                    m_CategoryFlags[i] = isEnabled;
                return;
            }

            // Entries are comma-separated, and spaces inside an entry are removed, so "Entity
            // Method" matches EntityMethod.
            string[] categoryList = category.Split(new char[] { ',' });
            foreach (string tempCategory in categoryList)
            {
                try
                {
                    // Unknown names throw and are ignored by the empty catch. Numeric entries also
                    // parse, and one beyond the array bounds throws and is ignored the same way.
                    LogCategory cat =
                        (LogCategory)Enum.Parse(
                            typeof(LogFile.LogCategory),
                            tempCategory.Replace(" ", ""), true);
                    this.m_CategoryFlags[(int)cat] = isEnabled;
                }
                catch { }
            }
        }

        /// <summary>
        /// High logs every record type, Low logs Exception, Warning and Error, and None logs
        /// nothing.
        /// </summary>
        protected bool ShouldLogThisEvent(RecordType eventType)
        {
            switch (this.CurrentLoggingLevel)
            {
                case LoggingLevel.High:
                    //OK, we said high, log it
                    return true;

                case LoggingLevel.Low:
                    //OK we said low, so only log if we re getting something like an error or above
                    switch (eventType)
                    {
                        case RecordType.Exception:
                        case RecordType.Warning:
                        case RecordType.Error:
                            return true;
                        default:
                            return false;

                    }
                case LoggingLevel.None:
                    return false;

                // Any level number not declared in LoggingLevel logs everything.
                default:
                    return true;
            }

        }


        #endregion
    }
}
