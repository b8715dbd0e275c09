using System.Linq;
using System.Net;
using System.Net.Sockets;
using Sage.PEP.Client;
using Sage.PEP.UploadService.StandIn;
using Xunit;

namespace Sage.PEP.Client.Tests
{
    public class PEPClientTests
    {
        internal static int FreePort()
        {
            var l = new TcpListener(IPAddress.Loopback, 0);
            l.Start();
            int port = ((IPEndPoint)l.LocalEndpoint).Port;
            l.Stop();
            return port;
        }

        [Fact]
        public void Upload_SendsTheApplicationDataToTheService()
        {
            using (var server = new PEPUploadServer(FreePort(), "APP1"))
            {
                var client = new PEPClient();
                client.SetApplicationID("APP1");
                client.SetURL(server.Url);
                client.SetTag1("4711");
                client.AddApplicationDataField("UsageData1", "<rows/>");
                client.AddCustomEnvironmentField("BuildNumber", "28.0.1");

                Assert.True(client.TestConnectivity());
                Assert.Equal(UploadResponse.UPLOAD_OK, client.Upload());

                var doc = server.Uploads.Single().Root;
                Assert.Equal("4711", (string)doc.Element("Tag1"));
                var field = doc.Element("ApplicationData").Element("ApplicationDataField");
                Assert.Equal("UsageData1", (string)field.Element("Name"));
                Assert.Equal("<rows/>", (string)field.Element("Value"));
                Assert.Equal("28.0.1", (string)doc.Element("CustomEnvironmentFields").Element("EnvironmentField").Element("Value"));
            }
        }

        // The machine's environment fields come from the provider beside the client, which the client
        // loads only once its strong name verifies with the client's own key.
        [Fact]
        public void Preview_ListsTheSystemEnvironmentFields()
        {
            var client = new PEPClient();
            client.SetApplicationID("APP1");
            Assert.Contains("&lt;Name&gt;ProcessorCount&lt;/Name&gt;&lt;Value&gt;" + System.Environment.ProcessorCount + "&lt;/Value&gt;",
                client.PreviewUpload());
        }

        [Fact]
        public void Upload_ServiceRepliesAndMissingSettingsAreReported()
        {
            using (var server = new PEPUploadServer(FreePort(), "APP1"))
            {
                var client = new PEPClient();
                client.SetApplicationID("OTHER");
                Assert.Throws<InvalidDataException>(() => client.Upload());   // no URL
                client.SetURL(server.Url);
                Assert.Equal(UploadResponse.UPLOAD_INVALID_APP, client.Upload());
                Assert.Empty(server.Uploads);

                Assert.False(new PEPClient().TestConnectivity());           // no URL: false, no throw
            }
        }

        [Fact]
        public void Data_LockedOnceBuilt_AndSizeLimitEnforced()
        {
            var client = new PEPClient();
            Assert.Equal(string.Empty, client.PreviewUpload());                // no application id
            client.SetApplicationID("APP1");
            client.AddApplicationDataField("k", "v");
            Assert.Contains("<Name>k</Name>", client.PreviewUpload());
            Assert.Throws<DataLockedException>(() => client.AddApplicationDataField("k2", "v2"));
            client.Reset();

            client.SetDefaults(1, 0, 1000);                                   // 1 KB
            client.AddApplicationDataField("big", new string('x', 600));
            Assert.Equal(string.Empty, client.PreviewUpload());
        }
    }
}
