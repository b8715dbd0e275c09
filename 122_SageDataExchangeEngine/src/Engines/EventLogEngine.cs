using System;
using Sage.Data.Exchange.Model;

namespace Sage.Data.Exchange.Engine.Engines
{
    /// <summary>Reads the engine's run log.</summary>
    public class EventLogEngine
    {
        private readonly DbLogWriter _log;

        public EventLogEngine(DbLogWriter log)
        {
            _log = log;
        }

        /// <summary>The log entries (newest first, as JSON) at least as severe as given, between the dates.</summary>
        [EngineJob(JobType.Query, NoLogSuccess = true, WriteResultToStandardOutput = true)]
        public string Retrieve(int? count = null, DateTime? dateFrom = null, DateTime? dateTo = null, LogSeverity? severity = null)
        {
            return JsonSerializerHelper.Serialize(_log.ReadEntries(count, dateFrom, dateTo, severity));
        }
    }
}
