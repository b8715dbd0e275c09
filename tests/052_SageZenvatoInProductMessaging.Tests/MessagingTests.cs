using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Xml.Linq;
using Sage.Zenvato.Common;
using Sage.Zenvato.InProductMessaging;
using Sage.Zenvato.InProductMessaging.StandIn;
using Xunit;

// An installation of its own: the product's INI (read by the native host's stand-in) names the data and
// program folders; the program's settings point the messaging service at its stand-in on 127.0.0.1.
public sealed class Installation : IDisposable
{
    public readonly string Folder = Path.Combine(Path.GetTempPath(), "zv_052");
    public readonly MessagingServer Service;

    public Installation()
    {
        var listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        int port = ((IPEndPoint)listener.LocalEndpoint).Port;
        listener.Stop();
        Service = new MessagingServer(port, 3,
            "[{\"Id\":7,\"Subject\":\"Payroll tax update\",\"Text\":\"Install it\",\"URL\":\"\"," +
            "\"StartDate\":\"2026-01-01T00:00:00\",\"EndDate\":\"2099-01-01T00:00:00\",\"Severity\":2,\"Category\":\"Tax\"}]");

        Directory.CreateDirectory(Folder);
        File.WriteAllText(Path.Combine(Folder, "ZENVATO260.ini"), "[Lib]\nDATAPATH=" + Folder + "\n[Install]\nProgramPath=" + Folder + "\n");
        File.WriteAllText(Path.Combine(Folder, "Welvivio.exe.config"),
            "<configuration><appSettings><add key=\"InProductMessageServerUrl\" value=\"" + Service.BaseUrl + "\" /></appSettings></configuration>");
        Environment.SetEnvironmentVariable("ZENVATO_PROGRAM_DATA", Folder);
    }

    public void Dispose()
    {
        Service.Dispose();
    }
}

public class MessagingTests : IClassFixture<Installation>
{
    private readonly Installation installation;

    public MessagingTests(Installation installation)
    {
        this.installation = installation;
        File.Delete(InProductMessageManager.path);
    }

    // Not yet checked today, and the stored list is older than the service's.
    private static void Due()
    {
        using (var pref = new MachineUserPreferences())
        {
            pref.SetCurrentKey(RegistryRootEnum.CurrentUser, PreferenceGroup.InProductMessaging, RegistryOpenMode.Write);
            pref.SetValue(Preference.In_Product_Messaging_Last_Check_Date, DateTime.MinValue.ToString("d"));
            pref.SetValue(Preference.In_Product_Messaging_Last_Database_Version, 0);
        }
    }

    // The service has a newer message list, signed by its publisher: one changed after signing fails the check
    // against the publisher's certificate and is not stored; the list as signed is stored and shown.
    [Fact]
    public void ASignedListIsKeptAndAChangedOneRefused()
    {
        string signed = installation.Service.SignedMessages;
        installation.Service.SignedMessages = signed.Replace("Install it", "Install this");
        Due();
        InProductMessageManager.Instance.WriteMessagesToFile();

        Assert.Contains("/api/CurrentDatabaseVersion", installation.Service.Requests);
        Assert.Contains(installation.Service.Requests, r => r.StartsWith("/api/GetMessages?") && r.EndsWith("&cloudEntitled=false"));
        Assert.False(File.Exists(InProductMessageManager.path));

        installation.Service.SignedMessages = signed;
        Due();
        InProductMessageManager.Instance.WriteMessagesToFile();

        InProductMessage message = Assert.Single(InProductMessageManager.Instance.ReadMessages());
        Assert.Equal("Install it", message.Text);
    }

    // The stored list shows current messages only; a message marked read stays read, an expired one is
    // dropped from the file, a deleted one is no longer shown.
    [Fact]
    public void StoredListShowsCurrentMessagesAndKeepsTheirState()
    {
        File.WriteAllText(InProductMessageManager.path,
            "<ArrayOfInProductMessage>" +
            Message(1, "2026-01-01", "2099-01-01", false) +
            Message(2, "2020-01-01", "2021-01-01", false) +
            Message(3, "2026-01-01", "2099-01-01", true) +
            "</ArrayOfInProductMessage>");

        InProductMessageManager manager = InProductMessageManager.Instance;
        Assert.Equal(new[] { 1 }, manager.ReadMessages().Select(m => m.Id));
        manager.MarkAsRead(1);

        var stored = XDocument.Load(InProductMessageManager.path).Root.Elements("InProductMessage").ToList();
        Assert.Equal(new[] { "1", "3" }, stored.Select(m => m.Element("Id").Value));
        Assert.True(manager.ReadMessages().Single().Read);
    }

    private static string Message(int id, string start, string end, bool deleted)
    {
        return "<InProductMessage><Id>" + id + "</Id><Subject>S" + id + "</Subject><Text>T</Text><URL /><StartDate>" + start +
            "T00:00:00</StartDate><EndDate>" + end + "T00:00:00</EndDate><Severity>1</Severity><Category>C</Category>" +
            "<Read>false</Read><Dismissed>false</Dismissed><Deleted>" + (deleted ? "true" : "false") + "</Deleted></InProductMessage>";
    }
}
