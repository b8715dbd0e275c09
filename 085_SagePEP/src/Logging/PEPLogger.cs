/*
 * Static helpers that write messages through log4net, each prefixed with "[appID] ".
 */
using System.Reflection;
using System.Runtime.InteropServices;
using System.Diagnostics;
using log4net;

namespace Sage.PEP.Logging
{
    [ComVisible(false)]
    public class PEPLogger
    {
        #region Methods
        public static void LogFatal(string appID, string msg)
        {
            // Checking the level first skips string formatting when the level is off.
            if (Log.IsFatalEnabled == true)
            {
                Log.Fatal(string.Format("[{0}] {1}", appID, msg));
            }
        }

        public static void LogError(string appID, string msg)
        {
            if(Log.IsErrorEnabled == true)
            {
                Log.Error(string.Format("[{0}] {1}", appID, msg));
            }
        }

        public static void LogWarning(string appID, string msg)
        {
            if(Log.IsWarnEnabled == true)
            {
                Log.Warn(string.Format("[{0}] {1}", appID, msg));
            }
        }

        public static void LogInfo(string appID, string msg)
        {
            if(Log.IsInfoEnabled == true)
            {
                Log.Info(string.Format("[{0}] {1}", appID, msg));
            }
        }

        /// <summary>
        /// Calls to this method are dropped from callers compiled without the DEBUG symbol.
        /// </summary>
        [Conditional("DEBUG")]
        public static void LogDebug(string appID, string msg)
        {
            if (Log.IsDebugEnabled == true)
            {
                Log.Debug(string.Format("[{0}] {1}", appID, msg));
            }
        }
        #endregion

        #region Properties
        private static ILog Log
        {
            get
            {
                // The logger is looked up on each call and is named after PEPLogger, the getter's
                // declaring type, so every message goes to that one logger.
                return LogManager.GetLogger(MethodInfo.GetCurrentMethod().DeclaringType);
            }
        }
        #endregion
    }
}
