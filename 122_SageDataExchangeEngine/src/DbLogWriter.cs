using System;
using System.Collections.Generic;
using Microsoft.Data.Sqlite;
using System.Globalization;
using Sage.Data.Exchange.Model;

namespace Sage.Data.Exchange.Engine
{
    /// <summary>
    /// Keeps log entries in the engine's store; each entry also goes to the next writer, if one
    /// is given. ReadEntries gives them back newest first, filtered.
    /// </summary>
    public class DbLogWriter : ILogWriter
    {
        private readonly ILogWriter _next;
        private readonly SQLiteStorage _storage;

        public DbLogWriter(ILogWriter next, SQLiteStorage storage)
        {
            _next = next;
            _storage = storage;
        }

        public void Write(ILogEntry entry)
        {
            using (var connection = _storage.Open())
            using (var command = new SqliteCommand("INSERT OR REPLACE INTO Log (Id, Timestamp, Message, Severity, AppAdapter, ConnectivityAdapter, Dataset, EngineType, Operation, StackTrace, ApplicationCode, Duration) " +
                "VALUES (@id, @timestamp, @message, @severity, @appAdapter, @connectivityAdapter, @dataset, @engineType, @operation, @stackTrace, @applicationCode, @duration)", connection))
            {
                command.Parameters.AddWithValue("@id", (object)(entry.Id ?? Guid.NewGuid().ToString()) ?? DBNull.Value);
                command.Parameters.AddWithValue("@timestamp", (object)(entry.Timestamp.ToUniversalTime().ToString("o", CultureInfo.InvariantCulture)) ?? DBNull.Value);
                command.Parameters.AddWithValue("@message", (object)(entry.Message) ?? DBNull.Value);
                command.Parameters.AddWithValue("@severity", (object)((int)entry.Severity) ?? DBNull.Value);
                command.Parameters.AddWithValue("@appAdapter", (object)(entry.AppAdapter) ?? DBNull.Value);
                command.Parameters.AddWithValue("@connectivityAdapter", (object)(entry.ConnectivityAdapter) ?? DBNull.Value);
                command.Parameters.AddWithValue("@dataset", (object)(entry.Dataset) ?? DBNull.Value);
                command.Parameters.AddWithValue("@engineType", (object)(entry.EngineType) ?? DBNull.Value);
                command.Parameters.AddWithValue("@operation", (object)(entry.Operation) ?? DBNull.Value);
                command.Parameters.AddWithValue("@stackTrace", (object)(entry.StackTrace) ?? DBNull.Value);
                command.Parameters.AddWithValue("@applicationCode", (object)(entry.ApplicationCode) ?? DBNull.Value);
                command.Parameters.AddWithValue("@duration", (object)(entry.Duration.Ticks) ?? DBNull.Value);
                command.ExecuteNonQuery();
            }
            if (_next != null)
                _next.Write(entry);
        }

        /// <summary>Entries at least as severe as given, between the dates (UTC, inclusive), newest first.</summary>
        public List<LogEntry> ReadEntries(int? count, DateTime? dateFrom, DateTime? dateTo, LogSeverity? severity)
        {
            var result = new List<LogEntry>();
            using (var connection = _storage.Open())
            using (var command = new SqliteCommand("SELECT Id, Timestamp, Message, Severity, AppAdapter, ConnectivityAdapter, Dataset, EngineType, Operation, StackTrace, ApplicationCode, Duration FROM Log " +
                "WHERE Severity >= @severity AND Timestamp >= @from AND Timestamp <= @to ORDER BY Timestamp DESC LIMIT @count", connection))
            {
                command.Parameters.AddWithValue("@severity", (object)((int)(severity ?? LogSeverity.Verbose)) ?? DBNull.Value);
                command.Parameters.AddWithValue("@from", (object)((dateFrom ?? DateTime.MinValue).ToUniversalTime().ToString("o", CultureInfo.InvariantCulture)) ?? DBNull.Value);
                command.Parameters.AddWithValue("@to", (object)((dateTo ?? DateTime.MaxValue).ToUniversalTime().ToString("o", CultureInfo.InvariantCulture)) ?? DBNull.Value);
                command.Parameters.AddWithValue("@count", (object)(count ?? -1) ?? DBNull.Value);
                using (var reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        result.Add(new LogEntry
                        {
                            Id = reader.GetString(0),
                            Timestamp = DateTime.Parse(reader.GetString(1), CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind),
                            Message = reader[2] as string,
                            Severity = (LogSeverity)reader.GetInt32(3),
                            AppAdapter = reader[4] as string,
                            ConnectivityAdapter = reader[5] as string,
                            Dataset = reader[6] as string,
                            EngineType = reader[7] as string,
                            Operation = reader[8] as string,
                            StackTrace = reader[9] as string,
                            ApplicationCode = reader[10] as string,
                            Duration = TimeSpan.FromTicks(reader.GetInt64(11)),
                        });
                    }
                }
            }
            return result;
        }
    }
}
