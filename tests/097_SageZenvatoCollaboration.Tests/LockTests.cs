using System;
using System.Collections.Generic;
using Sage.Collaboration;
using Sage.Collaboration.Common;
using Sage.Collaboration.StandIn;
using Sage.Zenvato.Collaboration;
using Xunit;

namespace Collaboration
{
    // The back office's cloud lock (CollaborationLockManager) against the collaboration service
    // stand-in on 127.0.0.1: the data layer's inner locks are counted, the user action's outer lock is
    // a flag, and the cloud lock is given back only once no layer holds it.
    public class LockTests : IDisposable
    {
        private const int Port = 18097;
        private readonly CollaborationStandInServer m_server = new CollaborationStandInServer(Port);

        public LockTests()
        {
            m_server.Start();
        }

        public void Dispose()
        {
            m_server.Dispose();
        }

        private CollaborationService Client(string datasetId)
        {
            var service = new CollaborationService { ServiceRootURL = m_server.Url + "/", ApplicationName = "Zenvato", AccessToken = "token" };
            if (datasetId == null)
                Assert.NotNull(service.CreateDataset(new List<string> { "/" }, "Bellwether Garden Supply", "2026.2", new Dictionary<string, object>()));
            else
                Assert.NotNull(service.GetDataset(datasetId));
            return service;
        }

        [Fact]
        public void LockIsHeldUntilEveryLayerReleasesIt()
        {
            CollaborationService service = Client(null);
            CollaborationService other = Client(service.DatasetId);
            var manager = new CollaborationLockManager();
            manager.InitializeCloudService(service);

            Assert.Equal(RequestLockReturn.Succeed_NewLock, manager.RequestLock("/", CollaborationLockLayer.InnerLayerLock));
            Assert.Equal(RequestLockReturn.Succeed_ExistingLock, manager.RequestLock("/", CollaborationLockLayer.InnerLayerLock));
            Assert.Equal(RequestLockReturn.Succeed_ExistingLock, manager.RequestLock("/", CollaborationLockLayer.OuterLayerLock));
            Assert.Equal(ReturnValue.Retry, other.RequestLock("/"));

            // Two inner releases leave the outer flag: still held in the cloud.
            Assert.True(manager.HasLockAfterRelease(CollaborationLockLayer.InnerLayerLock));
            manager.ReleaseLock("/", CollaborationLockLayer.InnerLayerLock);
            manager.ReleaseLock("/", CollaborationLockLayer.InnerLayerLock);
            Assert.True(manager.HasLock);
            Assert.Equal(ReturnValue.Retry, other.RequestLock("/"));

            Assert.False(manager.HasLockAfterRelease(CollaborationLockLayer.OuterLayerLock));
            Assert.True(manager.ReleaseLock("/", CollaborationLockLayer.OuterLayerLock));
            Assert.False(manager.HasLock);
            Assert.Equal(ReturnValue.Success, other.RequestLock("/"));
        }

        // While the lock is held, the refresh worker refreshes it in the cloud on the service's
        // heartbeat (at least every 10 seconds).
        [Fact]
        public void HeldLockIsRefreshed()
        {
            m_server.HeartBeatInterval = 1000;
            CollaborationService service = Client(null);
            var manager = new CollaborationLockManager();
            manager.InitializeCloudService(service);

            Assert.Equal(RequestLockReturn.Succeed_NewLock, manager.RequestLock("/", CollaborationLockLayer.OuterLayerLock));
            string lockId = service.GetLockId("/");
            DateTime until = DateTime.Now.AddSeconds(20);
            while (m_server.RefreshesOf(lockId) == 0 && DateTime.Now < until)
                System.Threading.Thread.Sleep(200);

            Assert.Equal(1, m_server.RefreshesOf(lockId));
            Assert.False(manager.IsLockExpired("/"));
            Assert.True(manager.ReleaseLock("/", CollaborationLockLayer.OuterLayerLock));
        }
    }
}
