using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using Sage.ConnectedBridge.API;
using ProvisionAccountResult = Sage.ConnectedBridge.API.Interfaces.ProvisionAccountResult;
using Sage.ConnectedBridge.API.Tests;
using Sage.OrgService.API;
using Sage.OrgService.API.Interfaces;
using Sage.OrgService.Model;
using Xunit;

namespace Sage.OrgService.API.Tests
{
    public class SageOrgServiceAPITests : IClassFixture<StandInFixture>
    {
        readonly StandInFixture m_fixture;
        public SageOrgServiceAPITests(StandInFixture fixture) { m_fixture = fixture; }

        SageOrgServiceAPI Api(string token = "token") { return new SageOrgServiceAPI(token, m_fixture.Server.OrganisationUrl); }

        ProvisionAccountResult Provision(string email)
        {
            return new ConnectedBridgeAPI("token", m_fixture.Server.BridgeUrl).ProvisionAccount(new ProvisionRequest { Email = email }).Result;
        }

        [Fact]
        public void Business_ReadByIdAndInformation_WithOwnerAndProductInstance()
        {
            ProvisionAccountResult account = Provision("info@example.test");
            SageOrgServiceAPI api = Api();

            GetBusinessResult business = api.GetBusinessById(account.BusinessId.Value).Result;
            Assert.Equal(OrgServiceResult.Success, business.OrgResult);
            Assert.Equal("Bellwether Supplies", business.Response.Name);
            Assert.Equal(account.AccountId, business.Response.AccountId);
            Assert.NotNull(business.CorrelationId);

            GetBusinessInformationResult info = api.GetBusinessInformation(account.BusinessId.Value).Result;
            Assert.Equal("info@example.test", info.Response.Owner.Email);
            Assert.Equal("62701", info.Response.Business.Addresses.Single().Postcode);
            Assert.Equal("ACCT", info.Response.ProductInstances.Single().ProductCode);
            Assert.Empty(info.Response.Business.RelatedAccountants); // null in the payload becomes an empty list
        }

        [Fact]
        public void BusinessInvitation_CreatedListedByTypeOverPagesReadAndCancelled()
        {
            ProvisionAccountResult account = Provision("inviter@example.test");
            SageOrgServiceAPI api = Api();
            List<V1businessesBusinessIdinvitationsuserRoles> roles = new List<V1businessesBusinessIdinvitationsuserRoles> { new V1businessesBusinessIdinvitationsuserRoles(RoleName: "Clerk", ProductCode: "ACCT") };

            CreateUserBusinessInvitationResult created = api.CreateUserBusinessInvitation(account.BusinessId.Value,
                new CreateUserBusinessInvitationInfo(account.UserId.ToString(), "guest0@example.test", null, false, roles)).Result;
            Assert.Equal(OrgServiceResult.Success, created.OrgResult);
            Guid token = new Guid(created.Response.Token.ToString());
            for (int i = 1; i < 27; i++)
            {
                api.CreateUserBusinessInvitation(account.BusinessId.Value, new CreateUserBusinessInvitationInfo(null, "guest" + i + "@example.test")).Wait();
            }

            GetAccountInvitationsSentFromBusinessResult sent = api.GetAccountInvitationsSentFromBusiness(account.BusinessId.Value, "user").Result;
            Assert.Equal(27, sent.Response.Count); // 25 on the first page, 2 on the second
            Assert.Empty(api.GetAccountInvitationsSentFromBusiness(account.BusinessId.Value, "employee").Result.Response ?? new List<GetAccountInvitationsSentFromBusinessResultInfo>());

            GetAccountInvitationByTokenResult invitation = api.GetAccountInvitationByToken(token).Result;
            Assert.Equal("guest0@example.test", invitation.Response.Email);
            Assert.Null(invitation.Response.CancelledAt);

            Assert.Equal(OrgServiceResult.Success, api.CancelAccountInvitation(token).Result.OrgResult);
            Assert.NotNull(api.GetAccountInvitationByToken(token).Result.Response.CancelledAt);
            Assert.Equal(26, api.GetAccountInvitationsSentFromBusiness(account.BusinessId.Value).Result.Response.Count);
        }

        // A server that lists 27 sent invitations in pages of 25 with only the given pagination headers, in that order.
        static int SentInvitationsOverPages(params string[] headers)
        {
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            string url = "http://127.0.0.1:" + ((IPEndPoint)probe.LocalEndpoint).Port + "/";
            probe.Stop();
            using (HttpListener listener = new HttpListener())
            {
                listener.Prefixes.Add(url);
                listener.Start();
                Task.Run(() =>
                {
                    for (HttpListenerContext c; (c = listener.GetContext()) != null; c.Response.Close())
                    {
                        int count = Math.Max(0, Math.Min(25, 27 - (int.Parse(c.Request.QueryString["page"]) - 1) * 25));
                        for (int i = 0; i < headers.Length; i += 2) c.Response.AddHeader(headers[i], headers[i + 1]);
                        c.Response.ContentType = "application/json";
                        byte[] body = Encoding.UTF8.GetBytes("[" + string.Join(",", Enumerable.Repeat("{\"inviteType\":\"user\"}", count)) + "]");
                        c.Response.OutputStream.Write(body, 0, body.Length);
                    }
                });
                return new SageOrgServiceAPI("token", url).GetAccountInvitationsSentFromBusiness(Guid.NewGuid()).Result.Response.Count;
            }
        }

        [Fact]
        public void BusinessInvitationsSent_WithoutTotalHeader_AllPagesRead()
        {
            Assert.Equal(27, SentInvitationsOverPages());
        }

        [Fact]
        public void BusinessInvitationsSent_LimitFlagBeforeTotalHeader_AllPagesRead()
        {
            Assert.Equal(27, SentInvitationsOverPages("X-Pagination-TotalItems-LimitExceeded", "false", "X-Pagination-TotalItems", "27"));
        }

        [Fact]
        public void BusinessInvitation_WithoutEmail_CarriesErrorDetails()
        {
            ProvisionAccountResult account = Provision("noemail@example.test");

            CreateUserBusinessInvitationResult result = Api().CreateUserBusinessInvitation(account.BusinessId.Value, new CreateUserBusinessInvitationInfo()).Result;

            Assert.Equal(OrgServiceResult.NotProcessable, result.OrgResult);
            Assert.Null(result.Response);
            Assert.Equal("Required", result.ErrorCode);
            Assert.Equal("email", result.ErrorDetails.Single().Field);
            Assert.NotNull(result.CorrelationId);
        }

        [Fact]
        public void ProductInstances_OfUser_ThenUserUnlinked()
        {
            ProvisionAccountResult account = Provision("pi@example.test");
            SageOrgServiceAPI api = Api();

            GetUserProductInstancesResult instances = api.GetUserProductInstances(account.UserId.Value).Result;
            GetUserProductInstancesResultInfo instance = Assert.Single(instances.Response);
            Assert.Equal(account.ProductInstances.Single().TenantId, instance.TenantId);

            Assert.Equal(OrgServiceResult.Success, api.UnlinkUserFromProductInstance(account.AccountId.Value, instance.Id.Value, account.UserId.Value).Result.OrgResult);
            Assert.Empty(api.GetUserProductInstances(account.UserId.Value).Result.Response);
        }

        [Fact]
        public void ProductInstanceLicencesAndSubscriptions_AreRefused()
        {
            ProvisionAccountResult account = Provision("lic@example.test");
            SageOrgServiceAPI api = Api();

            GetProductInstanceLicensesResult licences = api.GetProductInstanceLicenses(account.AccountId.Value, account.ProductInstances.Single().ProductId.Value).Result;
            Assert.Equal(OrgServiceResult.Forbidden, licences.OrgResult);
            Assert.Null(licences.Response);
            Assert.Equal("LicenceRefused", licences.ErrorCode);
            Assert.Equal(OrgServiceResult.Forbidden, api.GetProductSubscriptions(account.AccountId.Value).Result.OrgResult);
        }

        [Fact]
        public void BusinessUsers_ListedThenUnlinked_AndUnknownBusinessNotFound()
        {
            ProvisionAccountResult account = Provision("users@example.test");
            SageOrgServiceAPI api = Api();

            GetBusinessUsersResult users = api.GetBusinessUsers(account.BusinessId.Value).Result;
            Assert.Equal("users@example.test", Assert.Single(users.Response).Email);

            Assert.Equal(OrgServiceResult.Success, api.UnlinkUserFromBusiness(account.BusinessId.Value, account.UserId.Value).Result.OrgResult);
            Assert.Equal(OrgServiceResult.NotFound, api.UnlinkUserFromBusiness(account.BusinessId.Value, account.UserId.Value).Result.OrgResult);

            GetBusinessUsersResult missing = api.GetBusinessUsers(Guid.NewGuid()).Result;
            Assert.Equal(OrgServiceResult.NotFound, missing.OrgResult);
            Assert.Null(missing.Response); // a failed read never returns a partial list
        }

        [Fact]
        public void Calls_WithoutToken_Unauthorized_WithoutServer_Timeout_EmptyProductCodeThrows()
        {
            Assert.Equal(OrgServiceResult.Unauthorized, Api("").GetBusinessById(Guid.NewGuid()).Result.OrgResult);
            Assert.Equal(OrgServiceResult.Timeout, new SageOrgServiceAPI("token", "http://127.0.0.1:1/").GetBusinessById(Guid.NewGuid()).Result.OrgResult);
            AggregateException ex = Assert.Throws<AggregateException>(() => Api().RecordUserLogin(Guid.NewGuid(), "").Wait());
            Assert.IsType<ArgumentException>(ex.InnerException);
        }
    }
}
