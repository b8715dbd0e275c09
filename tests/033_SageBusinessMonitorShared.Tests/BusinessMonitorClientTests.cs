using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using Npgsql;
using Sage.Zenvato.BusinessLogic;
using Sage.BusinessMonitor.Shared;
using Xunit;

namespace Sage.BusinessMonitor.Shared.Tests
{
    public sealed class ServerFixture : IDisposable
    {
        public readonly BusinessMonitorServer.Server Server = new BusinessMonitorServer.Server("http://127.0.0.1:38030/business_monitor_api/");
        public void Dispose() { Server.Dispose(); }
    }

    [Collection("TestCompany")]
    public class BusinessMonitorClientTests : IClassFixture<ServerFixture>
    {
        readonly BusinessMonitorServer.Server server;
        readonly IBusinessMonitorPairing host;

        public BusinessMonitorClientTests(ServerFixture fixture)
        {
            server = fixture.Server;
            // The program's pairing export (018's controller over the open company), found through the settings by MEF.
            TestCompany.Open();
            host = BizmonPairingController.Instance.BusinessMonitorPairing;
        }

        static HttpStatusCode StatusOf(Action call)
        {
            var ex = Assert.Throws<WebException>(call);
            return ((HttpWebResponse)ex.Response).StatusCode;
        }

        [Fact]
        public void InviteCodePairsAndTheTokenCanBeReadDisabledAndUnpaired()
        {
            server.AddInvite("INV-PAIR");
            Token token = BizMonAPI.RequestTokenForInviteCode("INV-PAIR");
            Assert.Equal(32, token.Key.Length);
            Assert.Equal(token.PairingToken, BizMonAPI.getAuthData(token).PairingToken);

            Token disabled = BizMonAPI.setClientEnabled(token, false);
            Assert.False(disabled.Enabled);
            Assert.False(server.GetPairing(token.PairingToken).client_enabled);

            BizMonAPI.unpair(token);
            Assert.Null(server.GetPairing(token.PairingToken));
            Assert.Equal(HttpStatusCode.Forbidden, StatusOf(() => BizMonAPI.getAuthData(token)));
            // An invite code is good once.
            Assert.Equal(HttpStatusCode.Forbidden, StatusOf(() => BizMonAPI.RequestTokenForInviteCode("INV-PAIR")));
        }

        [Fact]
        public void SavedTokenIsDecryptedWithTheCompanyKeyOnly()
        {
            server.AddInvite("INV-SAVE");
            Token token = BizMonAPI.RequestTokenForInviteCode("INV-SAVE");
            Assert.True(host.SaveToken(token));
            Assert.NotEqual(token.PairingToken, host.GetToken());

            DecryptToken stored = TokenHelper.GetToken(host);
            Assert.Equal(token.PairingToken, stored.Token);
            Assert.Equal(token.Key, stored.Key);

            // Another company (another GUID on the company's record) cannot read it: both parts come back empty.
            using (var c = new NpgsqlConnection(string.Format("Host={0};Database={1};Username={2};Password={3}", TestCompany.Server, TestCompany.Database, TestCompany.DbUser, TestCompany.DbPassword)))
            using (var cmd = new NpgsqlCommand("UPDATE company SET guid = @guid", c))
            {
                c.Open();
                cmd.Parameters.AddWithValue("guid", Guid.NewGuid().ToByteArray());
                cmd.ExecuteNonQuery();
            }
            CompanyContext.Instance.CloseCompany();
            TestCompany.Open();
            stored = TokenHelper.GetToken(host);
            Assert.Equal(string.Empty, stored.Token);
            Assert.Equal(string.Empty, stored.Key);
        }

        [Fact]
        public void DateQueryAndEncryptedUploadReachTheServer()
        {
            server.AddInvite("INV-UP");
            Token token = BizMonAPI.RequestTokenForInviteCode("INV-UP");
            string url = server.Prefix + "upload";

            DateQueryResult ranges = BizMonAPI.dateQuery("03/31/2026", MachineSettings.GetMachineID(), url, token);
            Assert.Equal(new DateTime(2026, 1, 1), ranges.start_date);
            Assert.Equal(new DateTime(2026, 3, 31), ranges.end_date);

            var payload = new EncryptPayload();
            payload.Encrypt(Convert.ToBase64String(Gzip("{\"DataSource\":\"PYMSTR\"}")), token.Key);
            BizMonAPI.UploadData("03/31/2026", MachineSettings.GetMachineID(), url, token, payload.Payload, payload.IV);
            Assert.Equal("{\"DataSource\":\"PYMSTR\"}", server.GetPairing(token.PairingToken).Uploads[0].Json);

            // What was uploaded is not asked for again.
            Assert.Equal(new DateTime(2026, 4, 1), BizMonAPI.dateQuery("04/30/2026", MachineSettings.GetMachineID(), url, token).start_date);
        }

        [Fact]
        public void CompanyMovedSincePairingIsDetected()
        {
            host.SaveUniquenessData(new CompanyUniquenessValidator(host).getUniquenessSerialization());
            Assert.True(new CompanyUniquenessValidator(host).validateCompanyUniqueness());

            CompanyContext.Instance.SetCompanyDataPath(Path.Combine(host.GetCompanyDataPath(), "copy"));
            Assert.False(new CompanyUniquenessValidator(host).validateCompanyUniqueness());
        }

        static byte[] Gzip(string text)
        {
            using (var ms = new MemoryStream())
            {
                using (var gz = new System.IO.Compression.GZipStream(ms, System.IO.Compression.CompressionMode.Compress))
                {
                    byte[] bytes = System.Text.Encoding.UTF8.GetBytes(text);
                    gz.Write(bytes, 0, bytes.Length);
                }
                return ms.ToArray();
            }
        }
    }
}
