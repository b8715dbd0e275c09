using System;
using System.Collections.Generic;
using System.Linq;
using Sage.ConnectedBridge.API.Interfaces;
using Xunit;

namespace Sage.ConnectedBridge.API.Tests
{
    public class ConnectedBridgeAPITests : IClassFixture<StandInFixture>
    {
        readonly StandInFixture m_fixture;
        public ConnectedBridgeAPITests(StandInFixture fixture) { m_fixture = fixture; }

        ConnectedBridgeAPI Api(string token = "token") { return new ConnectedBridgeAPI(token, m_fixture.Server.BridgeUrl); }

        sealed class UserRoles : IProvisionUserInfo, IUpdateBusinessUserInfo
        {
            public IUserInfo User { get; set; }
            public List<string> Roles { get; set; }
            public Guid BusinessId { get; set; }
            public IProductInstanceInfo ProductInstance { get; set; }
        }

        [Fact]
        public void ProvisionAccount_LinksCompanyToNewCloudAccountAndOwnerIsFoundByEmailAndBackOffice()
        {
            ProvisionRequest request = new ProvisionRequest { Email = "v4@example.test" };
            ConnectedBridgeAPI api = Api();

            ProvisionAccountResult result = api.ProvisionAccount(request).Result;

            Assert.Equal(BridgeResult.Success, result.BridgeResult);
            Assert.NotNull(result.AccountId);
            Assert.NotNull(result.BusinessId);
            Assert.NotNull(result.Auth.CompanyId);
            Assert.NotNull(result.CorrelationId);
            V4ProductInstanceInfo instance = Assert.Single(result.ProductInstances);
            Assert.Equal("ACCT", instance.ProductCode);
            Assert.NotNull(instance.TenantId);
            Assert.Empty(instance.ProductLicenses); // licences asked for are not granted by the stand-in

            UserResult user = api.GetUser("v4@example.test").Result;
            Assert.Equal(result.UserId, user.Id);
            Assert.Equal("Olive", user.FirstName);
            UserResult owner = api.GetAccountOwnerByBackOffice("BackOffice", request.BackOfficeId).Result;
            Assert.Equal("v4@example.test", owner.Email);
        }

        [Fact]
        public void V3ProvisionAccount_ReturnsTenantAndProductInstance()
        {
            ProvisionRequest request = new ProvisionRequest { Email = "v3@example.test", WithDrive = true };
            ProvisionAccountResult result = Api().V3ProvisionAccount(request).Result;

            Assert.Equal(BridgeResult.Success, result.BridgeResult);
            Assert.NotNull(result.TenantId);
            Assert.NotNull(result.ProductinstanceId);
            Assert.Equal(request.DatasetIdentifier, result.DatasetIdentifier);
        }

        [Fact]
        public void ProvisionUser_AddsUserToBusiness_RolesUpdated_UnlinkTwiceIsNotFound()
        {
            ConnectedBridgeAPI api = Api();
            ProvisionAccountResult account = api.ProvisionAccount(new ProvisionRequest { Email = "boss@example.test" }).Result;
            ProvisionRequest clerk = new ProvisionRequest { Email = "clerk@example.test" };

            ProvisionUserResult user = api.ProvisionUser(new UserRoles { User = clerk, Roles = new List<string> { "Clerk" }, BusinessId = account.BusinessId.Value, ProductInstance = clerk }).Result;
            Assert.Equal(BridgeResult.Success, user.BridgeResult);
            Assert.NotNull(user.DriveUserId);

            Result roles = api.UpdateBusinessUser(account.BusinessId.Value, user.UserId.Value, new UserRoles { Roles = new List<string> { "Admin" } }).Result;
            Assert.Equal(BridgeResult.Success, roles.BridgeResult);

            Assert.Equal(BridgeResult.Success, api.UnlinkBusinessUser(account.BusinessId.Value, user.UserId.Value).Result.BridgeResult);
            Result again = api.UnlinkBusinessUser(account.BusinessId.Value, user.UserId.Value).Result;
            Assert.Equal(BridgeResult.NotFound, again.BridgeResult);
            Assert.Equal("UserNotFound", again.ErrorCode);
            Assert.Equal("userId", again.ErrorDetails.Single().Field);
            Assert.NotNull(again.CorrelationId); // read from the headers the exception factory kept
            Assert.Equal(BridgeResult.NotFound, api.LastBridgeResult);
        }

        sealed class Licence : IUpdateProductSubscriptionLicensesInfo
        {
            public Guid? ProductSubscriptionId { get; set; }
            public Guid? ProductLicenseId { get; set; }
            public string ProductCode { get; set; }
            public string ProductLicenseType { get; set; }
            public DateTime Expires { get; set; }
        }

        [Fact]
        public void UpdateProductSubscriptionLicenses_IsRefused()
        {
            ConnectedBridgeAPI api = Api();
            ProvisionAccountResult account = api.ProvisionAccount(new ProvisionRequest { Email = "lic@example.test" }).Result;

            Result result = api.UpdateProductSubscriptionLicenses(account.AccountId.Value, account.ProductSubscriptionId.Value,
                new List<IUpdateProductSubscriptionLicensesInfo> { new Licence { ProductSubscriptionId = account.ProductSubscriptionId, ProductCode = "ACCT", ProductLicenseType = "Subscription", Expires = DateTime.UtcNow.AddYears(5) } }).Result;

            Assert.Equal(BridgeResult.Forbidden, result.BridgeResult);
            Assert.Equal("LicenceRefused", result.ErrorCode);
        }

        [Fact]
        public void Calls_WithoutToken_AreUnauthorized_AndWithoutServer_TimeOut()
        {
            Assert.Equal(BridgeResult.Unauthorized, Api("").GetUser("x@example.test").Result.BridgeResult);
            Assert.Equal(BridgeResult.Timeout, new ConnectedBridgeAPI("token", "http://127.0.0.1:1/").GetUser("x@example.test").Result.BridgeResult);
        }
    }
}
