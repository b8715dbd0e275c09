using System.Collections.Generic;
using System.Diagnostics;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Sage.Data.Exchange.Model;

namespace Sage.Data.Exchange
{
    /// <summary>Where the engine's trace output goes.</summary>
    public static class LogManager
    {
        /// <summary>Each path given becomes a log file the trace output is written to.</summary>
        public static void SetupLogging(IEnumerable<string> logs)
        {
            if (logs == null)
                return;
            foreach (string path in logs)
                Trace.Listeners.Add(new TextWriterTraceListener(path) { TraceOutputOptions = TraceOptions.DateTime });
            Trace.AutoFlush = true;
        }

        public static void SetupLogging(TraceListener listener)
        {
            Trace.Listeners.Add(listener);
        }
    }

    /// <summary>Turns trace events (TraceInformation, TraceWarning, TraceError) into log entries.</summary>
    public class LogTraceListener : TraceListener
    {
        private readonly ILogWriter _writer;

        public LogTraceListener(ILogWriter writer)
        {
            _writer = writer;
        }

        public override void TraceEvent(TraceEventCache eventCache, string source, TraceEventType eventType, int id, string format, params object[] args)
        {
            Write(args == null || args.Length == 0 ? format : string.Format(format, args), eventType);
        }

        public override void TraceEvent(TraceEventCache eventCache, string source, TraceEventType eventType, int id, string message)
        {
            Write(message, eventType);
        }

        private void Write(string message, TraceEventType eventType)
        {
            LogSeverity severity = eventType <= TraceEventType.Error ? LogSeverity.Error
                : eventType == TraceEventType.Warning ? LogSeverity.Warning
                : eventType == TraceEventType.Information ? LogSeverity.Information : LogSeverity.Verbose;
            _writer.Write(new LogEntry { Message = message, Severity = severity });
        }

        /// <summary>Plain Write/WriteLine output is verbose detail and is not kept.</summary>
        public override void Write(string message)
        {
        }

        public override void WriteLine(string message)
        {
        }
    }

    public static class JsonSerializerHelper
    {
        /// <summary>Indented JSON, enums by name.</summary>
        public static string Serialize(object value)
        {
            return JsonConvert.SerializeObject(value, Formatting.Indented, new StringEnumConverter());
        }
    }
}
