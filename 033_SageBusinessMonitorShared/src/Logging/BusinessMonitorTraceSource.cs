using System;
using System.Diagnostics;
using System.IO;

namespace Sage.BusinessMonitor.Shared.Logging
{
    /// <summary>
    /// Default logging - should be initialized outside out pairing.dll for multiple app's to log to same file
    /// </summary>
    public class BusinessMonitorTraceSource : TraceSource
    {
        #region instance
        /// <summary>
        /// Private instance of the TraceSource
        /// </summary>
        private static readonly BusinessMonitorTraceSource s_instance = new BusinessMonitorTraceSource("BusinessMonitorTraceSource");

        /// <summary>
        /// Is default logging started
        /// </summary>
        private static bool isDefaultLogging = false;

        /// <summary>
        /// Private constructor
        /// </summary>
        /// <param name="name">Name of the TraceSource</param>
        private BusinessMonitorTraceSource(string name)
            : base(name)
        {
            // The source passes every level, so what reaches the file is decided only by the
            // listener's EventTypeFilter set when logging starts.
            this.Switch.Level = SourceLevels.All;
        }
        #endregion

        #region Initialize And Stop
        /// <summary>
        /// Start default logging in %ApplicationData%\Sage\BusinessMonitor with a default name of BusinessMonitorLog.txt.
        /// The log level is read from the settings and falls back to Error.
        /// </summary>
        private static void StartDefaultLogging()
        {
            string fullPath = "";
            try
            {
                string logName = "BusinessMonitorLog.txt";
                string basePath = System.IO.Path.Combine(
                    System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData),
                    "Sage", "BusinessMonitor");
                fullPath = System.IO.Path.Combine(basePath, logName);
                var listener = new BusinessMonitorTraceListener(fullPath, "BusinessMonitorDefaultLogger");
                s_instance.Listeners.Add(listener);
                string sourceLevel = Settings.Default.BizMonDefaultLogLevel;
                SourceLevels sourceLevelEnum;
                // The setting must match a SourceLevels name with the same casing, such as
                // "Information" or "Verbose". Anything else, such as "information", falls back to
                // Error.
                if (Enum.TryParse(sourceLevel, out sourceLevelEnum))
                {
                    listener.Filter = new EventTypeFilter(sourceLevelEnum);
                }
                else
                {
                    listener.Filter = new EventTypeFilter(SourceLevels.Error);
                }
            }
            catch (Exception)
            {
                // We don't want the connector to block if it can't open the log.  This is very important
                // for users/support to have the log and understand more, but not at the risk of the connector
                // not functioning.
                isDefaultLogging = false;
                return;
            }
            // The flag is set only after the listener is attached. After a failure it stays false,
            // so the next Instance access tries to start logging again.
            isDefaultLogging = true;
        }

        private static void StopLogging()
        {
            Instance.Flush();
            Instance.Close();
            Instance.Listeners.Clear();
        }
        #endregion

        #region Instance
        /// <summary>
        /// Returns the default Instance of the BusinessMonitorTraceSource to log to the default log level.
        /// </summary>
        public static BusinessMonitorTraceSource Instance
        {
            get
            {
                // Every access retries start-up until it succeeds once, so callers never need to
                // initialize logging themselves.
                if (!isDefaultLogging)
                {
                    StartDefaultLogging();
                }
                return s_instance;
            }
        }
        #endregion

        #region wrapper methods for TraceWarn, TraceInformation and TraceError
        /// <summary>
        /// Log a debug level message.
        /// </summary>
        /// <param name="message"></param>
        public void TraceDebug(string message)
        {
            // Debug maps to Verbose. It is written only when the configured level includes
            // Verbose, for example "Verbose" or "All".
            TraceEvent(TraceEventType.Verbose, 0, message);
        }

        /// <summary>
        /// Log a warning message.
        /// </summary>
        /// <param name="message"></param>
        public void TraceWarning(string message)
        {
            TraceEvent(TraceEventType.Warning, 0, message);
        }

        /// <summary>
        /// Log an informational message.
        /// </summary>
        /// <param name="message"></param>
        public void TraceInfo(string message)
        {
            TraceEvent(TraceEventType.Information, 0, message);
        }

        /// <summary>
        /// Log an exception without a caught Exception - message will be logged.
        /// </summary>
        /// <param name="message">The message to log.</param>
        public void TraceException(string message)
        {
            TraceEvent(TraceEventType.Error, 0, message);
        }

        /// <summary>
        /// Log an Exception with an additional message about the exception.
        /// </summary>
        /// <param name="message">Message to log.</param>
        /// <param name="ex">The exception.</param>
        public void TraceException(string message, Exception ex)
        {
            // A null inner exception formats as empty. For example, ("Compose", ex) gives
            // "Compose: <ex.Message> - ".
            TraceEvent(TraceEventType.Error, 0, string.Format("{0}: {1} - {2}", message, ex.Message, ex.InnerException));
        }

        /// <summary>
        /// Log an error.
        /// </summary>
        /// <param name="message"></param>
        public void TraceError(string message)
        {
            TraceEvent(TraceEventType.Error, 0, message);
        }
        #endregion
    }
}
