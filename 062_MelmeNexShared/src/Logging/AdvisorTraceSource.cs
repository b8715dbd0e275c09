using System;
using System.Diagnostics;

namespace MelmeNex.Shared.Logging
{
    /// <summary>
    /// The advisor's trace source. <see cref="Instance"/> is the main source that every component
    /// writes to; named sources can be made for single components.
    /// </summary>
    public class AdvisorTraceSource : TraceSource
    {
        public const string DEFAULT_SOURCE_NAME = "MelmeNex";

        private static readonly object s_lock = new object();
        private static AdvisorTraceSource s_instance;

        public AdvisorTraceSource(string name)
            : base(name, SourceLevels.All)
        {
        }

        /// <summary>
        /// The main trace source.
        /// </summary>
        public static AdvisorTraceSource Instance
        {
            get
            {
                if (s_instance == null)
                {
                    lock (s_lock)
                    {
                        if (s_instance == null)
                            s_instance = new AdvisorTraceSource(DEFAULT_SOURCE_NAME);
                    }
                }
                return s_instance;
            }
        }

        public void TraceDebug(string message)
        {
            TraceEvent(TraceEventType.Verbose, 0, message);
        }

        public void TraceInfo(string message)
        {
            TraceEvent(TraceEventType.Information, 0, message);
        }

        public void TraceWarning(string message)
        {
            TraceEvent(TraceEventType.Warning, 0, message);
        }

        public void TraceError(string message)
        {
            TraceEvent(TraceEventType.Error, 0, message);
        }

        /// <summary>
        /// Traces a caught exception's message; it is logged at the Error level.
        /// </summary>
        public void TraceException(string message)
        {
            TraceEvent(TraceEventType.Error, 1, message);
        }
    }
}
