using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using Sage.Collaboration;
using Sage.Collaboration.Common;
using Sage.Collaboration.StandIn;
using Sage.DALRONO.RALNONO.Framework.BusinessLogic;
using Sage.DALRONO.RALNONO.Framework.DataAccess;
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

        [Fact]
        public void SavedChangeIsPushedUnderTheLock()
        {
            CollaborationBackOffice backOffice = m_company.BackOffice;
            Assert.Equal(ReturnValue.Success, backOffice.SetupCloudCompanyProperties());
            Assert.True(backOffice.HasLock());

            // The data layer's save, as EntityDLO records it.
            TransactionManager transaction = TransactionManagerFactory.TransactionManager;
            transaction.BeginTransaction(true);
            DbOperationContext operation = transaction.CurrentDBOperation(null);
            Assert.True(backOffice.CheckOperationCaptureValid("Customers", operation));
            using (IDbCommand command = operation.CreateCommand())
            {
                command.CommandText = "INSERT INTO customers (customerid, customer_bill_name) VALUES ('ALDRED', 'Aldred Builders')";
                Assert.Equal(1, command.ExecuteNonQuery());
                DbInstances.ChangesetRecorder.CaptureChangeset(command, "Customers", operation);
            }
            Assert.True(backOffice.UploadCapturedChangeset(operation));
            transaction.Commit(false);
            transaction.AcceptChanges();
            Assert.True(backOffice.ReleaseLock(CollaborationScope.Root, CollaborationLockLayer.Normal));

            CollaborationStandInServer.StoredPayload pushed = m_company.Cloud.PayloadsOf(m_company.DatasetId).Last();
            Assert.Equal(pushed.SyncState, backOffice.GetSyncState());
            string file = Path.GetTempFileName();
            File.WriteAllBytes(file, pushed.Content);
            Changeset<CollaborationSqlPayload> changeset = ChangesetExtensions.ReadSecureChangesetFile<CollaborationSqlPayload>(file, pushed.Properties);
            Assert.Equal("INSERT INTO customers (customerid, customer_bill_name) VALUES ('ALDRED', 'Aldred Builders')", changeset.Content.Single().CommandText);
            Assert.Empty(Directory.GetFiles(CollaborationConstants.SageDrivePayloadFolderPath));
        }

        [Fact]
        public void AnotherWorkstationsChangeIsPulledIntoTheCompany()
        {
            // The other workstation pushes an encrypted SQL payload under its lock.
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

            // Opening the company pulls it before taking the session's lock.
            Assert.Equal(ReturnValue.Success, m_company.BackOffice.SetupCloudCompanyProperties());
            Assert.True(m_company.BackOffice.ReleaseLock(CollaborationScope.Root, CollaborationLockLayer.Normal));
            Assert.Equal("Brown Homes", SharedCompany.Scalar("SELECT customer_bill_name FROM customers WHERE customerid = 'BROWN'"));
            Assert.Equal(m_company.Cloud.PayloadsOf(m_company.DatasetId).Last().SyncState, m_company.BackOffice.GetSyncState());
        }
    }
}
