/*
 * One event log entry as it appears in the engine's JSON output. Severity, EngineType and
 * Operation are kept as plain strings rather than enums, so any value in the JSON is accepted.
 */
using System;

namespace Sage.OverDrive.Engine
{
    public class OverDriveLog
    {
        public string Id { get; set; }
        public DateTime Timestamp { get; set; }
        public string Message { get; set; }
        public string Severity { get; set; }
        public string AppAdapter { get; set; }
        public string ConnectivityAdapter { get; set; }
        public string Dataset { get; set; }
        public string EngineType { get; set; }
        public string Operation { get; set; }
        public string StackTrace { get; set; }
        public string ApplicationCode { get; set; }
        public TimeSpan Duration { get; set; }
    }
}
