using System;

namespace Sage.Data.Exchange.Model
{
    /// <summary>How serious a log entry is (filters take it as the least severity wanted).</summary>
    public enum LogSeverity
    {
        Verbose = 0,
        Information = 1,
        Info = Information,
        Warning = 2,
        Error = 3,
    }

    /// <summary>One record of an engine run: what ran, for which adapters and dataset, how it ended.</summary>
    public interface ILogEntry
    {
        string Id { get; set; }
        DateTime Timestamp { get; set; }
        string Message { get; set; }
        LogSeverity Severity { get; set; }
        string AppAdapter { get; set; }
        string ConnectivityAdapter { get; set; }
        string Dataset { get; set; }
        string EngineType { get; set; }
        string Operation { get; set; }
        string StackTrace { get; set; }
        string ApplicationCode { get; set; }
        TimeSpan Duration { get; set; }
    }

    public class LogEntry : ILogEntry
    {
        public LogEntry()
        {
            Id = Guid.NewGuid().ToString();
            Timestamp = DateTime.UtcNow;
        }

        public string Id { get; set; }
        public DateTime Timestamp { get; set; }
        public string Message { get; set; }
        public LogSeverity Severity { get; set; }
        public string AppAdapter { get; set; }
        public string ConnectivityAdapter { get; set; }
        public string Dataset { get; set; }
        public string EngineType { get; set; }
        public string Operation { get; set; }
        public string StackTrace { get; set; }
        public string ApplicationCode { get; set; }
        public TimeSpan Duration { get; set; }
    }

    /// <summary>Where engine runs are recorded.</summary>
    public interface ILogWriter
    {
        void Write(ILogEntry entry);
    }

    /// <summary>A failure that carries a code the application can act on (null when there is none).</summary>
    [Serializable]
    public class ApplicationCodeException : Exception
    {
        public ApplicationCodeException(string message, string applicationCode, Exception innerException = null)
            : base(message, innerException)
        {
            ApplicationCode = applicationCode;
        }

        protected ApplicationCodeException(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
            : base(info, context)
        {
            ApplicationCode = info.GetString("ApplicationCode");
        }

        public string ApplicationCode { get; private set; }

        public override void GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
        {
            base.GetObjectData(info, context);
            info.AddValue("ApplicationCode", ApplicationCode);
        }
    }
}
