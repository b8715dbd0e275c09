using System;
using System.Collections.Generic;
using MelmeNex.Core;
using MelmeNex.Data;
using MelmeNex.Shared.Logging;

namespace MelmeNex.Services
{
    /// <summary>
    /// One host window's use: how often it was opened or shown, and for how many seconds it was
    /// active, for the current context, user and machine.
    /// </summary>
    public class PEPWindowTrackingRecord : IPEPWindowTrackingData
    {
        public string ContextID { get; set; }
        public string WindowName { get; set; }
        public string MachineId { get; set; }
        public string UserId { get; set; }
        public DateTime DateCaptured { get; set; }
        public int ActivationCount { get; set; }
        public int ActivationTime { get; set; }

        /// <summary>
        /// When the running active span began.
        /// </summary>
        public DateTime LastActivation { get; set; }

        /// <summary>
        /// Whether the window is active now.
        /// </summary>
        public bool IsActive { get; set; }
    }

    /// <summary>
    /// Saves window tracking records into the WindowTrackingData table of the advisor database.
    /// </summary>
    public class WindowTrackingService : AdvisorComponentBase
    {
        private const string INSERT_SQL =
            "INSERT INTO WindowTrackingData (ContextID, UserId, MachineId, WindowName, DateCaptured, ActivationCount, ActivationTime) " +
            "VALUES (@ContextID, @UserId, @MachineId, @WindowName, @DateCaptured, @ActivationCount, @ActivationTime);";

        private readonly ISQLDataAccess m_dataAccess;

        public WindowTrackingService(ISQLDataAccess dataAccess)
        {
            m_dataAccess = dataAccess;
        }

        public void SaveWindowTrackingData(IEnumerable<IPEPWindowTrackingData> records)
        {
            foreach (IPEPWindowTrackingData record in records)
                SaveWindowTrackingData(record);
        }

        public void SaveWindowTrackingData(IPEPWindowTrackingData record)
        {
            var parameters = new List<Parameter>
            {
                new Parameter { Name = "@ContextID", Value = record.ContextID },
                new Parameter { Name = "@UserId", Value = record.UserId },
                new Parameter { Name = "@MachineId", Value = record.MachineId },
                new Parameter { Name = "@WindowName", Value = record.WindowName },
                new Parameter { Name = "@DateCaptured", Value = record.DateCaptured },
                new Parameter { Name = "@ActivationCount", Value = record.ActivationCount },
                new Parameter { Name = "@ActivationTime", Value = record.ActivationTime }
            };
            m_dataAccess.Execute(INSERT_SQL, parameters, SqlExecutionType.ExecuteNonQuery);
            AdvisorTraceSource.Instance.TraceDebug("WindowTrackingService: saved tracking of " + record.WindowName);
        }
    }
}
