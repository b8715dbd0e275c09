using System;
using System.Configuration;
using System.ServiceProcess;

namespace Sage.Zenvato.SmartPostingService
{
    /// <summary>
    /// The service's start (run by the service control manager, or mono-service) and its log: one line per
    /// message on standard error, which the service host keeps.
    /// </summary>
    internal static class Program
    {
        private static readonly object s_logLock = new object();

        static void Main()
        {
            ServiceBase.Run(new SmartPostingService());
        }

        internal static void Log(string format, params object[] args)
        {
            Write("INFO", format, args);
        }

        internal static void LogError(string format, params object[] args)
        {
            Write("ERROR", format, args);
        }

        internal static void LogDebug(string format, params object[] args)
        {
            Write("DEBUG", format, args);
        }

        /// <summary>The app setting as a number, or the default when it is missing or not a number.</summary>
        internal static int GetAppSettingInt(string key, int defaultValue)
        {
            int value;
            return int.TryParse(ConfigurationManager.AppSettings[key], out value) ? value : defaultValue;
        }

        private static void Write(string level, string format, object[] args)
        {
            string message = args == null || args.Length == 0 ? format : string.Format(format, args);
            lock (s_logLock)
            {
                Console.Error.WriteLine("{0:yyyy-MM-dd HH:mm:ss.fff} {1} [{2}] {3}", DateTime.Now, level,
                    System.Threading.Thread.CurrentThread.Name, message);
            }
        }
    }
}
