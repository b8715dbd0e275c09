using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Net;
using System.Net.Sockets;
using Sage.Collaboration.Common;
using Sage.Collaboration.StandIn;
using Xunit;

namespace Sage.Collaboration.Tests
{
    public sealed class StandInFixture : IDisposable
    {
        public readonly CollaborationStandInServer Server;

        public StandInFixture()
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            Server = new CollaborationStandInServer(port);
            Server.Start();
        }

        public void Dispose() { Server.Dispose(); }
    }

    public class CollaborationServiceTests : IClassFixture<StandInFixture>
    {
        readonly CollaborationStandInServer m_server;

        public CollaborationServiceTests(StandInFixture fixture) { m_server = fixture.Server; }

        CollaborationService NewClient(string datasetId = null)
        {
            var service = new CollaborationService
            {
                ServiceRootURL = m_server.Url + "/",
                ApplicationName = "Zenvato",
                AccessToken = "token"
            };
            if (datasetId != null)
                Assert.NotNull(service.GetDataset(datasetId));
            return service;
        }

        string NewDataset()
        {
            var owner = NewClient();
            Assert.NotNull(owner.CreateDataset(new List<string> { "/" }, "Bell Garden Supply", "2024.0", new Dictionary<string, object>()));
            return owner.DatasetId;
        }

        [Fact]
        public void CompanyLockIsTakenHeldAgainstOthersAndReleased()
        {
            string datasetId = NewDataset();
            CollaborationService first = NewClient(datasetId), second = NewClient(datasetId);

            Assert.Equal(ReturnValue.ResultOK, first.RequestLock("/"));
            Assert.False(string.IsNullOrEmpty(first.GetLockId("/")));
            Assert.Equal(30000, first.HeartBeatInterval);

            Assert.Equal(ReturnValue.RebaseRequired, second.RequestLock("/"));
            Assert.Equal(1000, second.RetryWaitTime);

            Assert.True(first.ReleaseLock("/"));
            Assert.Equal(string.Empty, first.GetLockId("/"));
            Assert.False(first.ReleaseLock("/"));
            Assert.Equal(ReturnValue.ResultOK, second.RequestLock("/"));
            Assert.True(second.ReleaseLock("/"));
        }

        [Fact]
        public void UnknownDatasetIsReportedAsNotFound()
        {
            ReturnValue error;
            Assert.Null(NewClient().GetDataset(Guid.NewGuid().ToString(), out error));
            Assert.Equal(ReturnValue.DatasetNotFound, error);
        }

        [Fact]
        public void SavedRowChangesetIsRecordedAndUploadedUnderTheLock()
        {
            string datasetId = NewDataset();
            CollaborationService client = NewClient(datasetId), other = NewClient(datasetId);
            Assert.Equal(ReturnValue.ResultOK, other.RequestLock("/"));   // other now knows sync state 0
            Assert.True(other.ReleaseLock("/"));

            // A save's command is recorded into a changeset file.
            var save = new SqlCommand("UPDATE [Customer] SET [Name] = @p1, [Logo] = @p2 WHERE [CustomerGuid] = @p3");
            save.Parameters.Add(new SqlParameter("@p1", SqlDbType.NVarChar) { Value = "Bell Garden" });
            save.Parameters.Add(new SqlParameter("@p2", SqlDbType.VarBinary) { Value = new byte[] { 1, 2, 250 } });
            save.Parameters.Add(new SqlParameter("@p3", SqlDbType.NVarChar) { Value = "A1" });
            var changeset = new Changeset<CollaborationSqlPayload>();
            changeset.Add(new CollaborationSqlPayload(save));
            string file = Path.GetTempFileName();
            changeset.GenerateChangesetFile(file);

            ReturnValue error;
            Assert.False(client.UploadPayload(file, "/", null, out error));   // not locked yet
            Assert.Equal(ReturnValue.InvalidLock, error);

            Assert.Equal(ReturnValue.ResultOK, client.RequestLock("/"));
            Assert.True(client.UploadPayload(file, "/", new Dictionary<string, object> { { "table", "Customer" } }, out error));
            Assert.Equal("1", client.GetSyncState("/"));
            Assert.True(client.ReleaseLock("/"));

            // Another client still at the old sync state must catch up before it may lock.
            Assert.Equal(ReturnValue.NotUpToDate, other.RequestLock("/"));

            var stored = m_server.PayloadsOf(datasetId);
            Assert.Single(stored);
            Assert.Equal("1", stored[0].SyncState);
            var replayed = new Changeset<CollaborationSqlPayload>(System.Text.Encoding.UTF8.GetString(stored[0].Content));
            var apply = new SqlCommand();
            replayed.Content[0].ApplyToIDbCommand(apply);
            Assert.Equal(save.CommandText, apply.CommandText);
            Assert.Equal(new object[] { "Bell Garden", new byte[] { 1, 2, 250 }, "A1" },
                new[] { apply.Parameters[0].Value, apply.Parameters[1].Value, apply.Parameters[2].Value });
            Assert.Equal(DbType.Binary, apply.Parameters[1].DbType);
        }

        // A save that clears a binary column (a database null) is recorded and replays with the
        // column still null.
        [Fact]
        public void SavedRowWithANullBinaryValueIsRecordedAndReplayed()
        {
            var save = new SqlCommand("UPDATE [Customer] SET [Logo] = @p1 WHERE [CustomerGuid] = @p2");
            save.Parameters.Add(new SqlParameter("@p1", SqlDbType.VarBinary) { Value = DBNull.Value });
            save.Parameters.Add(new SqlParameter("@p2", SqlDbType.NVarChar) { Value = "A1" });
            var changeset = new Changeset<CollaborationSqlPayload>();
            changeset.Add(new CollaborationSqlPayload(save));

            var apply = new SqlCommand();
            new Changeset<CollaborationSqlPayload>(changeset.ContentAsJsonString()).Content[0].ApplyToIDbCommand(apply);
            Assert.True(apply.Parameters[0].Value == null || apply.Parameters[0].Value == DBNull.Value);
            Assert.Equal(DbType.Binary, apply.Parameters[0].DbType);
            Assert.Equal("A1", apply.Parameters[1].Value);
        }
    }
}
