/*
 * Writes the program's trace output to a date-stamped flat file that rolls daily. The constructor
 * creates the log folder if it is missing and sets automatic flushing when the writer is a
 * StreamWriter. Each event line gets a timestamp and a padded event-type prefix.
 */
using System;
using System.Diagnostics;
using System.IO;

using Microsoft.Practices.EnterpriseLibrary.Logging.TraceListeners;

namespace Sage.BusinessMonitor.Shared.Logging
{
    public class BusinessMonitorTraceListener : RollingFlatFileTraceListener
    {
        /// <summary>
        /// The base receives a daily roll interval, a yyyy-MM-dd stamp, overwrite when the rolled
        /// name exists, and a limit of 30 marked as days.
        /// </summary>
        public BusinessMonitorTraceListener(string fileName, string name)
            : base(fileName, name, 0, "yyyy-MM-dd", RollFileExistsBehavior.Overwrite, RollInterval.Day, 30 /* days */)
        {
            var parentDir = Path.GetDirectoryName(fileName);
            if (!String.IsNullOrEmpty(parentDir))
                if (!Directory.Exists(parentDir))
                {
                    Directory.CreateDirectory(parentDir);
                }    
            var stream = Writer as StreamWriter;
            if (null != stream)
            {
                // Flushes each entry to disk as soon as it is written.
                stream.AutoFlush = true;
            }
        }

        public override void TraceEvent(TraceEventCache eventCache, string source, TraceEventType eventType, int id, string message)
        {
            // The event type plus colon is padded to 14 characters. For example, "Error:" (6
            // characters) gets 8 spaces and "Information:" (12 characters) gets 2.
            TraceEventOverrideFormatting(eventCache, source, eventType, id, String.Format("[{0}] {1,-14}{2}", DateTime.Now, String.Format("{0}:", eventType), message));
        }
    }
}
