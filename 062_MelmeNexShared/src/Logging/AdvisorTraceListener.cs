using System;
using System.Diagnostics;
using System.IO;

namespace MelmeNex.Shared.Logging
{
    /// <summary>
    /// Writes trace events to a log file, one line each: time, level, source and message. The
    /// folder is created when missing; the file is appended to.
    /// </summary>
    public class AdvisorTraceListener : TextWriterTraceListener
    {
        public AdvisorTraceListener(string filePath, string name)
            : base(OpenWriter(filePath), name)
        {
        }

        private static TextWriter OpenWriter(string filePath)
        {
            string dir = Path.GetDirectoryName(filePath);
            if (!string.IsNullOrEmpty(dir))
                Directory.CreateDirectory(dir);
            return new StreamWriter(new FileStream(filePath, FileMode.Append, FileAccess.Write, FileShare.ReadWrite)) { AutoFlush = true };
        }

        public override void TraceEvent(TraceEventCache eventCache, string source, TraceEventType eventType, int id, string message)
        {
            if (Filter != null && !Filter.ShouldTrace(eventCache, source, eventType, id, message, null, null, null))
                return;
            WriteLine(string.Format("{0:yyyy-MM-dd HH:mm:ss.fff} [{1}] {2}: {3}", DateTime.Now, eventType, source, message));
        }

        public override void TraceEvent(TraceEventCache eventCache, string source, TraceEventType eventType, int id, string format, params object[] args)
        {
            TraceEvent(eventCache, source, eventType, id, args == null ? format : string.Format(format, args));
        }
    }
}
