using System;
using System.Diagnostics;
using System.Linq;

namespace MelmeNex.Shared.Logging
{
    /// <summary>
    /// Lets an event through when its level is within the configured level (a SourceLevels name
    /// such as "Error", "Warning", "Information", "Verbose", "All"; empty means All) and, when a
    /// source list is given (names separated by ',' or ';'), its source is one of them.
    /// </summary>
    public class MultiSourceFilter : TraceFilter
    {
        private readonly string[] m_sources;
        private readonly SourceLevels m_level = SourceLevels.All;

        public MultiSourceFilter(string sources, string level)
        {
            m_sources = string.IsNullOrEmpty(sources)
                ? new string[0]
                : sources.Split(new[] { ',', ';' }, StringSplitOptions.RemoveEmptyEntries).Select(s => s.Trim()).ToArray();
            SourceLevels parsed;
            if (!string.IsNullOrEmpty(level) && Enum.TryParse(level, true, out parsed))
                m_level = parsed;
        }

        public override bool ShouldTrace(TraceEventCache cache, string source, TraceEventType eventType, int id, string formatOrMessage, object[] args, object data1, object[] data)
        {
            if (((int)m_level & (int)eventType) == 0)
                return false;
            return m_sources.Length == 0 || m_sources.Contains(source, StringComparer.OrdinalIgnoreCase);
        }
    }
}
