using System;
using System.Collections.Generic;
using System.ComponentModel.Composition.Hosting;
using System.IO;
using System.Linq;
using MelmeNex.Core;
using Sage.BusinessMonitor.AdvisorServices;
using Sage.BusinessMonitor.Shared;
using Xunit;

namespace Sage.BusinessMonitor.AdvisorServices.Tests
{
    public sealed class ServerFixture : IDisposable
    {
        public readonly BusinessMonitorServer.Server Server = new BusinessMonitorServer.Server("http://127.0.0.1:38030/business_monitor_api/");
        public void Dispose() { Server.Dispose(); }
    }

    [Collection("TestCompany")]
    public class AdvisorServicesTests : IClassFixture<ServerFixture>
    {
        readonly BusinessMonitorServer.Server server;
        readonly IBusinessMonitorPairing host;
        readonly List<IAdvisorService> services;

        public AdvisorServicesTests(ServerFixture fixture)
        {
            server = fixture.Server;
            // The program's pairing export (018's controller over the open company), found through the settings by MEF.
            TestCompany.Open();
            host = BizmonPairingController.Instance.BusinessMonitorPairing;
            host.DeleteToken(null);
            // The advisor plug-ins as the advisor system composes them: IAdvisorService exports.
            var catalog = new AssemblyCatalog(typeof(BizmonPairingService).Assembly);
            services = new CompositionContainer(catalog).GetExportedValues<IAdvisorService>().ToList();
        }

        ChainedSrvcResult Step(string classification, Dictionary<string, object> stepArgs, Dictionary<string, object> returnValues)
        {
            var service = (IAdvisorChainedService)services.Single(s => ((IAdvisorChainedService)s).HandlesThisClassification(classification));
            return service.Execute(null, stepArgs, returnValues);
        }

        Token Pair(string invite)
        {
            server.AddInvite(invite);
            Token token = BizMonAPI.RequestTokenForInviteCode(invite);
            host.SaveUniquenessData(new CompanyUniquenessValidator(host).getUniquenessSerialization());
            host.SaveToken(token);
            return token;
        }

        [Fact]
        public void PairedCompanyGetsItsDateRangesAndUploadsItsDataEncrypted()
        {
            Token token = Pair("INV-RULE");
            var returns = new Dictionary<string, object>();
            Assert.Equal(Outcomes.CanTransfer, Step("Sage.BusinessMonitor.BizmonPairingService", new Dictionary<string, object>(), returns).Result);
            Assert.True((bool)returns["IsPaired"]);

            string url = server.Prefix + "data";
            var args = new Dictionary<string, object> { { "UriEndPoint", url }, { "AsOf", "06/30/2026" }, { "CompanyGuid", host.GetCompanyGUID() } };
            returns = new Dictionary<string, object>();
            Assert.Equal(Outcomes.CanTransfer, Step("Sage.BusinessMonitor.DateRangeService", args, returns).Result);
            var range = ((List<KeyValuePair<string, DateTime>[]>)returns["DateRanges"]).Single();
            Assert.Equal(new DateTime(2026, 1, 1), range[0].Value);
            Assert.Equal(new DateTime(2026, 6, 30), range[1].Value);

            args["DataSource"] = "PYMSTR";
            Assert.Equal(Outcomes.CanTransfer, Step("Sage.BusinessMonitor.AdvisorUploadService", args, new Dictionary<string, object>()).Result);
            var upload = server.GetPairing(token.PairingToken).Uploads.Single();
            Assert.Contains("\"DataSource\":\"PYMSTR\"", upload.Json);
            Assert.Equal("06/30/2026", upload.AsOf);
        }

        [Fact]
        public void UnpairedCompanyCancelsTheStep()
        {
            var returns = new Dictionary<string, object>();
            Assert.Equal(Outcomes.CancelStep, Step("Sage.BusinessMonitor.BizmonPairingService", new Dictionary<string, object>(), returns).Result);
            Assert.False((bool)returns["IsPaired"]);
        }

        [Fact]
        public void UploadStopsForAnotherCompanyAndFailsWhenTheServerRefuses()
        {
            Token token = Pair("INV-FAIL");
            var args = new Dictionary<string, object> { { "UriEndPoint", server.Prefix + "data" }, { "DataSource", "PYMSTR" }, { "CompanyGuid", Guid.NewGuid().ToString() } };
            Assert.Contains("company context changed", Assert.ThrowsAny<Exception>(() => Step("Sage.BusinessMonitor.AdvisorUploadService", args, new Dictionary<string, object>())).Message);
            Assert.Empty(server.GetPairing(token.PairingToken).Uploads);

            // The server no longer knows the pairing: both tries fail.
            BizMonAPI.unpair(token);
            args["CompanyGuid"] = host.GetCompanyGUID();
            var ex = Assert.Throws<RuleExecutionException>(() => Step("Sage.BusinessMonitor.AdvisorUploadService", args, new Dictionary<string, object>()));
            Assert.Equal(RuleExecutionState.Failure, ex.RC);
        }
    }
}
