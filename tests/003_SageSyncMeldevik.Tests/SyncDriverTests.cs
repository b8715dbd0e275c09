using System;
using System.Configuration;
using System.Linq;
using System.Net;
using DataSyncServer;
using Sage.Sync.Meldevik;
using Sage.Sync.Meldevik.Interfaces;
using Xunit;

public class SyncDriverTests : IDisposable
{
    private static readonly string Url = ConfigurationManager.AppSettings["DataSyncURL"];
    private readonly Server _server = new Server(new Uri(Url).Port);

    public SyncDriverTests()
    {
        // The stand-in's certificate is self-signed: trust exactly that one.
        ServicePointManager.ServerCertificateValidationCallback = (s, cert, chain, errors) => cert.GetCertHashString() == _server.Certificate.GetCertHashString();
        _server.Accounts["owner@example.com"] = "pw";
        _server.Drivers.Add(new DriverStep { Type = "3", ProgId = "Zenvato.SyncAdapter", Action = "1", Version = "1", Description = "Customers" });
        _server.Start();
    }

    public void Dispose() => _server.Dispose();

    [Fact]
    public void SyncOpensASessionForTheCompanyAtTheServiceInTheSettings()
    {
        ISyncDriver driver = SyncDriverFactory.Create();
        driver.URL = Url;
        bool synced = driver.Sync("owner@example.com", "pw", "Bellwether", "PTW", "C:\\Data\\Bellwether", "");

        var session = _server.Sessions.Single();
        Assert.Equal("owner@example.com", session.Email);
        Assert.Equal("Bellwether", session.CoId);
        Assert.Equal("PTW", session.DesktopProductId);
        Assert.Equal("C:\\Data\\Bellwether", session.ExternalCoId);
        // The driver calls the service's Task-based operations, whose replies Mono's WCF cannot
        // read (it takes "InitializeSyncAsync" for an operation of its own); on .NET the run goes
        // on to the host's COM data adapters. Here it ends as a failed sync.
        Assert.False(synced);
    }
}

public class PayloadCompressionTests
{
    // A payload comes back as it went in, in a multi-byte payload encoding too, and when its zlib
    // checksum ends in a zero byte (as this customer's does).
    [Theory]
    [InlineData("utf-8", "<Customer Name=\"M\u00fcller & S\u00f6hne\" City=\"K\u00f6ln\"/>")]
    [InlineData("iso-8859-1", "<Customer Id=\"112\" Name=\"\"/>")]
    public void APayloadDecompressesToWhatWasCompressed(string encoding, string payload)
    {
        Type helper = typeof(SyncDriverFactory).Assembly.GetType("Sage.Sync.Meldevik.Helpers.CompressionHelper");
        object compression = Activator.CreateInstance(helper, System.Text.Encoding.GetEncoding(encoding));
        string wire = (string)helper.GetMethod("Compress").Invoke(compression, new object[] { payload });
        Assert.Equal(payload, helper.GetMethod("Decompress").Invoke(compression, new object[] { wire }));
    }
}
