/*
 * Reads event log entries through the engine base class. GetLogEntries stores the requested count
 * and date range in fields that the overridden properties return. It then runs a Retrieve
 * operation, which passes them to the launcher, and parses the JSON output into OverDriveLog
 * objects.
 */
using Newtonsoft.Json;
using Sage.Data.Exchange.Engine;
using Sage.Data.Exchange.Model;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Sage.OverDrive.Engine
{
    public class OverDriveEventLog : OverDriveEngine
    {
        /// <summary>
        /// These fields start as null and stay that way until GetLogEntries sets them. They keep
        /// their last values between calls.
        /// </summary>
        private int? _Count = null;
        private DateTime? _DateFrom = null;
        private DateTime? _DateTo = null;

        public OverDriveEventLog(string companyGuid, string companyPath) : base (companyGuid, companyPath)
        {
            
        }

        protected override EngineType SelectedEngineType => EngineType.EventLog;
        protected override int? Count => _Count;
        protected override DateTime? DateFrom => _DateFrom;
        protected override DateTime? DateTo => _DateTo;
        /// <summary>
        /// Info is always sent as the severity, whatever the caller asks for.
        /// </summary>
        protected override LogSeverity? Severity => LogSeverity.Info;

        public async Task<List<OverDriveLog>> GetLogEntries(int maxEntries, DateTime startDate, DateTime endDate)
        {
            _Count = maxEntries;
            _DateFrom = startDate;
            _DateTo = endDate;

            if (await RunEngineAsync(EngineOperation.Retrieve, string.Empty))
            {
                return JsonConvert.DeserializeObject<List<OverDriveLog>>(LastStandardOutput);
            }

            // An empty list is returned when the engine fails, so callers cannot tell a failure
            // from a range with no entries.
            return new List<OverDriveLog>();
        }
    }
}
