using System.Collections.Generic;
using System.IO;
using System.Linq;
using Sage.Collaboration;
using Sage.Collaboration.Common;
using Sage.Collaboration.StandIn;
using Sage.Zenvato.Collaboration;
using Xunit;

namespace Collaboration
{
    // The back office of a shared company as the API host drives it once the user is signed in:
    // a saved change is captured, encrypted and pushed under the company lock; another
    // workstation's change is pulled and applied to the company database.
    [Collection("SharedCompany")]
    public class SyncTests
    {
        private readonly SharedCompany m_company;

        public SyncTests(SharedCompany company)
        {
            m_company = company;
        }

        // The engine's record write (as the native side hands it on) is captured outside a
        // transaction, encrypted with the company's key and pushed at once under the session's lock.
        // The open took the company's lock for the session (single user); closing gives it back,
        // so another workstation can take it.
        [Fact]
        public void SessionLockIsGivenBackWhenTheCompanyCloses()
        {
            CollaborationService other = m_company.Owner(m_company.DatasetId);
            Assert.Equal(ReturnValue.Success, m_company.Opened);
            Assert.True(m_company.BackOffice.HasLock());
            Assert.Equal(ReturnValue.Retry, other.RequestLock("/"));

            Assert.True(m_company.BackOffice.ReleaseLock(CollaborationScope.Root, CollaborationLockLayer.InnerLayerLock, true));
            Assert.False(m_company.BackOffice.HasLock());
            Assert.Equal(ReturnValue.Success, other.RequestLock("/"));
            Assert.True(other.ReleaseLock("/"));
        }

        [Fact(Skip = "The upload worker pushes only for a signed-in user (CollaborationUtil.UploadPayload), and the sign-in stand-in refuses every sign-in")]
        public void RecordWriteIsPushedUnderTheSessionLock()
        {
            CollaborationBackOffice backOffice = m_company.BackOffice;
            Assert.Equal(ReturnValue.Success, m_company.Opened);
            Assert.False(backOffice.IsLockExpired(CollaborationScope.Root));
            // The host joins the back office, the service and the sign-in to the program, then
            // opens the payload queue for the session's changes (107's API company open).
            CollaborationUtil.Instance.InitializeInstances(backOffice, m_company.Service, Sage.Zenvato.BusinessLogic.CloudID.CloudIdAuthClient.Instance.AuthModel);
            CollaborationUtil.Instance.StartPayloadCollection();

            byte[] record = System.Text.Encoding.ASCII.GetBytes("ALDRED    Aldred Builders");
            Assert.True(backOffice.AddCapturedBtrieveOperation(record, (int)BtrieveOperation.Insert, "CUSTOMER.DAT", 4096, 0, false));

            CollaborationStandInServer.StoredPayload pushed = m_company.Cloud.PayloadsOf(m_company.DatasetId).Last();
            Assert.Equal("2", pushed.Properties["PayloadType"]);
            Assert.Equal(pushed.SyncState, backOffice.GetSyncState());
            string file = Path.GetTempFileName();
            File.WriteAllBytes(file, pushed.Content);
            CollaborationBtrievePayload payload = ChangesetExtensions.ReadSecureChangesetFile<CollaborationBtrievePayload>(file, pushed.Properties).Content.Single();
            Assert.Equal(new object[] { BtrieveOperation.Insert, "CUSTOMER.DAT", 4096L, (short)0, System.Convert.ToBase64String(record) },
                new object[] { payload.Operation, payload.TableName, payload.Position, payload.Key, payload.Record });
            Assert.Empty(Directory.GetFiles(CollaborationConstants.SageDrivePayloadFolderPath));
        }

        [Fact]
        public void AnotherWorkstationsChangeIsPulledIntoTheCompany()
        {
            // This session closes (its lock is given back); the other workstation pushes an
            // encrypted SQL payload under its lock.
            Assert.True(m_company.BackOffice.ReleaseLock(CollaborationScope.Root, CollaborationLockLayer.InnerLayerLock, true));
            CollaborationService other = m_company.Owner(m_company.DatasetId);
            var changeset = new Changeset<CollaborationSqlPayload>();
            using (var command = new Pervasive.Data.SqlClient.PsqlCommand("INSERT INTO customers (customerid, customer_bill_name) VALUES ('BROWN', 'Brown Homes')"))
                changeset.Add(new CollaborationSqlPayload(command));
            string file = Path.GetTempFileName();
            var properties = new Dictionary<string, object> { { "PayloadType", "1" } };
            changeset.GenerateSecureChangesetFile(file, properties);
            Assert.Equal(ReturnValue.Success, other.RequestLock("/"));
            Assert.True(other.UploadPayload(file, "/", properties, out _));
            Assert.True(other.ReleaseLock("/"));

            Assert.Equal(ReturnValue.Success, m_company.BackOffice.ConsumeLatestChangesets());
            Assert.Equal("Brown Homes", SharedCompany.Scalar("SELECT customer_bill_name FROM customers WHERE customerid = 'BROWN'"));
            Assert.Equal(m_company.Cloud.PayloadsOf(m_company.DatasetId).Last().SyncState, m_company.BackOffice.GetSyncState());
            // The session takes its lock again, as the open left it, with the pulled sync state handed on to
            // the service as the host's CollaborationUtil hands it on (this fixture joins no CollaborationUtil).
            m_company.Service.SetSyncState("/", m_company.BackOffice.GetSyncState());
            Assert.True(m_company.BackOffice.RequestLock(CollaborationScope.Root, CollaborationLockLayer.InnerLayerLock));
        }

        // A pull handed a sync state and the file an earlier pull left uses that file as it is.
        [Fact]
        public void PullWithAKnownSyncStateUsesTheFileAlreadyThere()
        {
            string file = Path.GetTempFileName();
            File.WriteAllText(file, "company base");
            string syncState = "1";
            Assert.True(m_company.BackOffice.PullCompanyDataForCollaboration(m_company.DatasetId, file, null, ref syncState));
            Assert.Equal("company base", File.ReadAllText(file));
        }

        // A pull that the service refuses leaves no consume marked as running, so later pulls still run.
        [Fact]
        public void RefusedPullIsNoLongerConsuming()
        {
            var own = m_company.Service.Dataset;
            m_company.Service.Dataset = new Sage.Collaboration.Common.WebContracts.Dataset { UUID = "unknown" };
            try
            {
                Assert.Equal(ReturnValue.ReturnValue_UnableToConsumePayloads, m_company.BackOffice.ConsumeLatestChangesets());
            }
            finally
            {
                m_company.Service.Dataset = own;
            }
            Assert.False(m_company.BackOffice.IsConsumingPayloads());
        }

        // A dataset that the service no longer has reads as not paused, by no one.
        [Fact]
        public void DatasetTheServiceCannotFindIsNotPaused()
        {
            string own = Sage.Zenvato.BusinessLogic.Company.Instance.SageDriveDataSetID;
            Sage.Zenvato.BusinessLogic.Company.Instance.SageDriveDataSetID = "unknown";
            try
            {
                Assert.False(m_company.BackOffice.IsDatasetPaused());
                Assert.Equal(string.Empty, m_company.BackOffice.GetPausedByCloudID());
            }
            finally
            {
                Sage.Zenvato.BusinessLogic.Company.Instance.SageDriveDataSetID = own;
            }
        }

        // A record write whose payload file cannot be written (the payload folder's place is taken)
        // is reported as not captured.
        [Fact]
        public void RecordWriteThatCannotBeQueuedIsNotReportedAsCaptured()
        {
            string folder = CollaborationConstants.SageDrivePayloadFolderPath;
            bool had = Directory.Exists(folder);
            if (had) Directory.Move(folder, folder + ".kept");
            File.WriteAllText(folder, "");
            try
            {
                Assert.False(m_company.BackOffice.AddCapturedBtrieveOperation(System.Text.Encoding.ASCII.GetBytes("ALDRED    Aldred Builders"),
                    (int)BtrieveOperation.Insert, "CUSTOMER.DAT", 4096, 0, false));
            }
            finally
            {
                File.Delete(folder);
                if (had) Directory.Move(folder + ".kept", folder);
            }
        }

        // Opening stops before pulling anything when the company was shared from a newer version.
        [Fact]
        public void CompanySharedFromANewerVersionIsNotOpened()
        {
            string newer = m_company.Owner().CreateDataset(new List<string> { "/" }, "Bellwether Garden Supply", "2099.1.0",
                new Dictionary<string, object> { { "Version", "2099.1.0" }, { "SageDriveStatus", "1" } }).UUID;
            string own = Sage.Zenvato.BusinessLogic.Company.Instance.SageDriveDataSetID;
            Sage.Zenvato.BusinessLogic.Company.Instance.SageDriveDataSetID = newer;
            try
            {
                Assert.Equal(ReturnValue.NewVersionRequired, m_company.BackOffice.SetupCloudCompanyProperties());
            }
            finally
            {
                Sage.Zenvato.BusinessLogic.Company.Instance.SageDriveDataSetID = own;
                Assert.Equal(ReturnValue.Success, m_company.BackOffice.SetupSageDriveDataSet());
            }
        }
    }
}
