using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Data;
using MelmeNex.Core;

namespace MelmeNex.Data
{
    /// <summary>
    /// Keeps the message history (messages shown, bookmarked) per context and user.
    /// </summary>
    public interface IMessageHistoryPersistenceAdapter
    {
        ISQLDataAccess DatabaseAdapter { get; set; }

        /// <summary>
        /// The stored record of the same context, user and message, filled into a copy of the
        /// given record, or null when none is stored.
        /// </summary>
        IMessageHistoryRecord Load(IMessageHistoryRecord record);

        /// <summary>
        /// Stores the record, replacing the stored one of the same context, user and message.
        /// </summary>
        void Write(IMessageHistoryRecord record);
    }

    /// <summary>
    /// Keeps usage tracking (PEP) records.
    /// </summary>
    public interface IPEPTrackingPersistenceAdapter
    {
        ISQLDataAccess DatabaseAdapter { get; set; }

        void Write(IPEPData record);
    }

    /// <summary>
    /// Keeps the values collected on demand by rules.
    /// </summary>
    public interface IOnDemandPersistenceAdapter
    {
        ISQLDataAccess DatabaseAdapter { get; set; }

        void Write(IOnDemandData record);
    }

    /// <summary>
    /// Message history in the MessageHistory table of the advisor database.
    /// </summary>
    [Export(typeof(IMessageHistoryPersistenceAdapter))]
    public class SqliteMessageHistoryPersistence : IMessageHistoryPersistenceAdapter
    {
        private const string COLUMNS = "RecordNumber, ContextID, UserId, WindowsTitleHash, MessageGuid, MessageTitle, Timestamp, DisplayActionPayload, IsBookmarked, Revision, RuleEvaluationDisplayCount";

        public ISQLDataAccess DatabaseAdapter { get; set; }

        /// <summary>
        /// Every stored record, each made as an instance of recordType (an IMessageHistoryRecord
        /// with a parameterless constructor).
        /// </summary>
        public List<IMessageHistoryRecord> LoadAll(Type recordType)
        {
            return Read("SELECT " + COLUMNS + " FROM MessageHistory;", new List<Parameter>(), () => (IMessageHistoryRecord)Activator.CreateInstance(recordType, true));
        }

        public IMessageHistoryRecord Load(IMessageHistoryRecord record)
        {
            List<IMessageHistoryRecord> found = Read("SELECT " + COLUMNS + " FROM MessageHistory WHERE ContextID = @ContextID AND UserId = @UserId AND MessageGuid = @MessageGuid;",
                KeyParameters(record), () => (IMessageHistoryRecord)record.Clone());
            return found.Count > 0 ? found[0] : null;
        }

        public void Write(IMessageHistoryRecord record)
        {
            List<Parameter> parameters = KeyParameters(record);
            DatabaseAdapter.Execute("DELETE FROM MessageHistory WHERE ContextID = @ContextID AND UserId = @UserId AND MessageGuid = @MessageGuid;", parameters, SqlExecutionType.ExecuteNonQuery);
            parameters.Add(new Parameter { Name = "@WindowsTitleHash", Value = record.WindowsTitleHash });
            parameters.Add(new Parameter { Name = "@MessageTitle", Value = record.MessageTitle });
            parameters.Add(new Parameter { Name = "@Timestamp", Value = record.Timestamp });
            parameters.Add(new Parameter { Name = "@DisplayActionPayload", Value = record.DisplayActionPayload });
            parameters.Add(new Parameter { Name = "@IsBookmarked", Value = record.IsBookmarked });
            parameters.Add(new Parameter { Name = "@Revision", Value = record.Revision + 1 });
            parameters.Add(new Parameter { Name = "@RuleEvaluationDisplayCount", Value = record.RuleEvaluationDisplayCount });
            DatabaseAdapter.Execute("INSERT INTO MessageHistory (ContextID, UserId, WindowsTitleHash, MessageGuid, MessageTitle, Timestamp, DisplayActionPayload, IsBookmarked, Revision, RuleEvaluationDisplayCount) " +
                "VALUES (@ContextID, @UserId, @WindowsTitleHash, @MessageGuid, @MessageTitle, @Timestamp, @DisplayActionPayload, @IsBookmarked, @Revision, @RuleEvaluationDisplayCount);",
                parameters, SqlExecutionType.ExecuteNonQuery);
            record.Revision += 1;
            record.EntityState = EntityPersistState.Unchanged;
        }

        private static List<Parameter> KeyParameters(IMessageHistoryRecord record)
        {
            return new List<Parameter>
            {
                new Parameter { Name = "@ContextID", Value = record.ContextID },
                new Parameter { Name = "@UserId", Value = record.UserId },
                new Parameter { Name = "@MessageGuid", Value = record.MessageGuid }
            };
        }

        private List<IMessageHistoryRecord> Read(string sql, List<Parameter> parameters, Func<IMessageHistoryRecord> create)
        {
            var records = new List<IMessageHistoryRecord>();
            using (IDataReader reader = (IDataReader)DatabaseAdapter.Execute(sql, parameters, SqlExecutionType.ExecuteReader))
            {
                while (reader.Read())
                {
                    IMessageHistoryRecord r = create();
                    r.RecordNumber = Convert.ToInt32(reader["RecordNumber"]);
                    r.ContextID = reader["ContextID"] as string;
                    r.UserId = reader["UserId"] as string;
                    r.WindowsTitleHash = reader["WindowsTitleHash"] as string;
                    r.MessageGuid = Guid.Parse((string)reader["MessageGuid"]);
                    r.MessageTitle = reader["MessageTitle"] as string;
                    r.Timestamp = reader.GetDateTime(reader.GetOrdinal("Timestamp"));
                    r.DisplayActionPayload = reader["DisplayActionPayload"] as string;
                    r.IsBookmarked = Convert.ToInt64(reader["IsBookmarked"]) != 0;
                    r.Revision = Convert.ToInt32(reader["Revision"]);
                    r.RuleEvaluationDisplayCount = Convert.ToInt32(reader["RuleEvaluationDisplayCount"]);
                    r.EntityState = EntityPersistState.Unchanged;
                    records.Add(r);
                }
            }
            return records;
        }
    }

    /// <summary>
    /// Usage tracking records in the PEPTracking table of the advisor database.
    /// </summary>
    [Export(typeof(IPEPTrackingPersistenceAdapter))]
    public class SqlitePEPTrackingPersistence : IPEPTrackingPersistenceAdapter
    {
        public ISQLDataAccess DatabaseAdapter { get; set; }

        public void Write(IPEPData record)
        {
            DatabaseAdapter.Execute(
                "INSERT INTO PEPTracking (Timestamp, ContextID, UserID, MachineID, ActionId, RelatedActionId, PEPSourceType, PEPActionType, Count) " +
                "VALUES (@Timestamp, @ContextID, @UserID, @MachineID, @ActionId, @RelatedActionId, @PEPSourceType, @PEPActionType, @Count);",
                new List<Parameter>
                {
                    new Parameter { Name = "@Timestamp", Value = record.Timestamp },
                    new Parameter { Name = "@ContextID", Value = record.ContextID },
                    new Parameter { Name = "@UserID", Value = record.UserID },
                    new Parameter { Name = "@MachineID", Value = record.MachineID },
                    new Parameter { Name = "@ActionId", Value = record.ActionId },
                    new Parameter { Name = "@RelatedActionId", Value = record.RelatedActionId },
                    new Parameter { Name = "@PEPSourceType", Value = record.PEPSourceType },
                    new Parameter { Name = "@PEPActionType", Value = record.PEPActionType },
                    new Parameter { Name = "@Count", Value = record.Count }
                }, SqlExecutionType.ExecuteNonQuery);
        }
    }

    /// <summary>
    /// On-demand values in the OnDemandData table of the advisor database.
    /// </summary>
    [Export(typeof(IOnDemandPersistenceAdapter))]
    public class SqliteOnDemandPersistence : IOnDemandPersistenceAdapter
    {
        public ISQLDataAccess DatabaseAdapter { get; set; }

        public void Write(IOnDemandData record)
        {
            DatabaseAdapter.Execute(
                "INSERT INTO OnDemandData (GuidIdentifier, OnDemandDestinationType, ContextID, UserID, MachineID, ColumnName, VariableContents, RuleActionIdentifier, TimeStamp) " +
                "VALUES (@GuidIdentifier, @OnDemandDestinationType, @ContextID, @UserID, @MachineID, @ColumnName, @VariableContents, @RuleActionIdentifier, @TimeStamp);",
                new List<Parameter>
                {
                    new Parameter { Name = "@GuidIdentifier", Value = record.GuidIdentifier },
                    new Parameter { Name = "@OnDemandDestinationType", Value = record.OnDemandDestinationType },
                    new Parameter { Name = "@ContextID", Value = record.ContextID },
                    new Parameter { Name = "@UserID", Value = record.UserID },
                    new Parameter { Name = "@MachineID", Value = record.MachineID },
                    new Parameter { Name = "@ColumnName", Value = record.ColumnName },
                    new Parameter { Name = "@VariableContents", Value = record.VariableContents },
                    new Parameter { Name = "@RuleActionIdentifier", Value = record.RuleActionIdentifier },
                    new Parameter { Name = "@TimeStamp", Value = record.TimeStamp }
                }, SqlExecutionType.ExecuteNonQuery);
        }
    }
}
