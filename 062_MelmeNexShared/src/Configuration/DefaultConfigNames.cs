namespace MelmeNex.Shared.Configuration
{
    /// <summary>
    /// Contains names of configuration commands used throughout Advisor
    /// </summary>
    public class DefaultConfigNames
    {

        /********************************************************/
        /************CATEGORIES**********************************/
        /********************************************************/
        /// <summary>
        /// The default configuration category
        /// </summary>
        public const string BASE_CATEGORY = "System";

        /// <summary>
        /// Settings related to alert frequency
        /// </summary>
        public const string FREQUENCY_SETTINGS_CATEGORY = "FrequencySettings";


        /********************************************************/
        /************PRODUCT IDENTIFICATION**********************/
        /********************************************************/
        /// <summary>
        /// Product identifier
        /// </summary>
        public const string PRODUCT_IDENTIFICATION = "ProductIdentification";

        /// <summary>
        /// Key name for tracking Machine ID configurations
        /// </summary>
        public const string TRACK_MACHINE_ID = "TrackMachineId";

        /// <summary>
        /// Window Monitor Configurations
        /// </summary>
        public const string WINDOW_MONITOR_LIST = "WindowMonitorFilePathList";

        /// <summary>
        /// Service Resource Provider list
        /// </summary>
        public const string SERVICE_LIST = "ServiceFilePathList";

        /// <summary>
        /// Resource Provider file paths
        /// </summary>
        public const string RESOURCE_PROVIDER_LIST = "ResourceProviderFilePathList";

        /// <summary>
        /// Path to the common files
        /// </summary>
        public const string COMMON_FILES_PATH = "CommonFilesPath";

        /// <summary>
        /// Name of the Xml rulestore file
        /// </summary>
        public const string XML_RULESTORE_FILE = "XmlRuleStoreFileName";

        /// <summary>
        /// Path to xml store
        /// </summary>
        public const string XML_RULESTORE_FILE_PATH = "XmlRuleStoreFilePath";

        /// <summary>
        /// The application's message provider
        /// </summary>
        public const string MESSAGE_PROVIDER = "MessageProviderFilePath";

        /// <summary>
        /// The application's data provider
        /// </summary>
        public const string DATA_PROVIDER_PATH = "DataProviderFilePath";

        /// <summary>
        /// The global content path used by all advisor components
        /// </summary>
        public const string CONTENT_LOCATION = "ContentLocation";

        /// <summary>
        /// Similar to <see cref="CONTENT_LOCATION"/> in that its also used to store an external messages in a specific location
        /// </summary>
        public const string MESSAGES_LOCATION = "MessagesLocation";

        /// <summary>
        /// The icons located at the messages history summary window
        /// </summary>
        public const string MESSAGES_HISTORY_ICON_LOCATION = "MessagesHitoryIconLocation";

        /// <summary>
        /// The global content locale used by all advisor components
        /// </summary>
        public const string CONTENT_LOCALE = "ContentLocale";

        /// <summary>
        /// The default folder used to save log files to if the user forgets/doesnt
        /// Set the path
        /// </summary>
        public const string DEFAULT_LOG_PATH = "DefaultLogPath";

        /// <summary>
        /// The default name of the log file to persist to the disk 
        /// </summary>
        public const string DEFAULT_LOG_FILE_NAME = "DefaultLogName";

        /// <summary>
        /// The database adapter dll
        /// </summary>
        public const string DB_ADAPTER = "DatabaseAdapter";

        /// <summary>
        /// The adapter to use to interact with Tracking tables 
        /// </summary>
        public const string TRACKING_PERSISTENCE_ADAPTER = "PEPTrackingPersistence";

        /// <summary>
        /// The adapter to use to persist do-not-show-again choices
        /// </summary>
        public const string DONOTSHOWAGAIN_PERSISTENCE_ADAPTER = "DoNotShowAgainPersistence";

        /// <summary>
        /// The adapter to use to persist rule modifications
        /// </summary>
        public const string RULEMODIFICATION_PERSISTENCE_ADAPTER = "RuleModificationPersistence";

        /// <summary>
        /// The adapter to use to interact with Messagehistory tables 
        /// </summary>
        public const string MESSAGEHISTORY_PERSISTENCE_ADAPTER = "MessageHistoryPersistence";

        /// <summary>
        /// Persistence adapter for message frequency records.
        /// </summary>
        public const string MESSAGEFREQUENCY_PERSISTENCE_ADAPTER = "MessageFrequencyPersistence";

        /// <summary>
        /// The key text differs from the constant name; use the constant rather than retyping the
        /// string.
        /// </summary>
        public const string ONDEMAND_PERISISTENCE_ADAPTER = "OnDemandPersistenceAdapter";

        public const string WINDOWTRACKING_PERSISTENCE_ADAPTER = "WindowTrackingPersistence";

        /// <summary>
        /// PEP Settings
        /// </summary>
        public const string PEP_APPLICATION_ID = "ApplicationID";

        /// <summary>
        /// Address that tracking data is uploaded to.
        /// </summary>
        public const string PEP_UPLOAD_URL = "UploadURL";

        public const string PEP_DIRECTORY = "Directory";

        /// <summary>
        /// Level name read by the file logger.
        /// </summary>
        public const string FILE_LOGGER_LOG_LEVEL = "FileLoggingLevel";

        public const string FILE_LOGGER_LOG_FILTER = "FileLoggingFilter";

        /// <summary>
        /// List of paths read by data import.
        /// </summary>
        public const string DATA_IMPORT_SOURCE_PATHS = "DataImportSourcePaths";

        public const string DATA_IMPORT_ERROR_MESSAGE = "DataImportErrorMessage";

        /// <summary>
        /// Pulse rate
        /// </summary>
        public const string PULSE_RATE = "PulseRate";
    }
}
