using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Newtonsoft.Json.Linq;
using Sage.QUATATRA.Notifications.Client;
using Sage.QUATATRA.Notifications.Client.WinForms;
using Xunit;

public class NotificationTests : IDisposable
{
    private readonly NotificationServer.Server _server;

    public NotificationTests()
    {
        Client.Configuration = new Sage.QUATATRA.Notifications.Client.Configuration.ClientConfiguration { CrmId = "CRM-1", Locale = "en-US" };
        _server = new NotificationServer.Server(new Uri(Client.Configuration.ServerUrl).Port);
        _server.Messages["CRM-1"] = new List<JObject>
        {
            Message("Support Alerts", "Service outage", "Payroll tax tables are late.", "https://example.com/alert?id=1"),
            Message("Promotions", "Save 20%", "Upgrade this month.", null),
        };
        _server.Preferences["CRM-1"] = JObject.FromObject(new
        {
            ClientId = "client-1",
            PreferencesGroups = new[] { new { Id = 7, Preferences = new[] {
                new { Id = 1, Category = "Support Alerts", Checked = true, ViewOnly = true },
                new { Id = 2, Category = "Promotions", Checked = true, ViewOnly = false } } } },
        });
        _server.Start();
    }

    private static JObject Message(string category, string subject, string text, string url)
    {
        return JObject.FromObject(new
        {
            MessageId = Guid.NewGuid(), ClientId = "client-1", Category = category, Url = url, SentDate = DateTimeOffset.Now,
            Subject = new[] { new { key = "en-US", value = subject } },
            Text = new[] { new { key = "en-US", value = text } },
        });
    }

    public void Dispose()
    {
        Client.Disconnect();
        _server.Dispose();
    }

    [Fact]
    public void PopupsShowTheTwoMessagesFromTheServer()
    {
        using (var form = new Form { Width = 600, Height = 500 })
        {
            var container = new NotificationPopupContainer { Width = 560 };
            form.Controls.Add(container);
            form.Show();
            // The container starts hidden, so no window handle is made for it; Mono's InvokeRequired
            // is false for a control without one (.NET asks its parent), and the server's messages
            // would be laid out on the socket's thread. The handle is made here, on the UI thread.
            Assert.NotEqual(IntPtr.Zero, container.Handle);
            Client.Connect();

            var panel = container.Controls.Cast<Control>().Single();
            for (int i = 0; i < 100 && panel.Controls.Count < 2; i++)
            {
                Application.DoEvents();
                System.Threading.Thread.Sleep(50);
            }
            var popups = panel.Controls.Cast<NotificationPopup>().ToList();
            Assert.Equal(new[] { "Save 20%", "Service outage" }, popups.Select(p => p.Subject).OrderBy(s => s));
            Assert.True(container.Visible);
            // The tracking setting adds the customer to links that carry a query.
            Assert.Equal("https://example.com/alert?id=1&CustID=CRM-1", popups.Single(p => p.Category == "Support Alerts").Url);

            // Once seen, the pop-ups go.
            Client.Instance.MarkAllMessagesAsSeen();
            Application.DoEvents();
            Assert.Empty(panel.Controls);
            Assert.False(container.Visible);
        }
    }

    [Fact]
    public void TheCentresPageGetsTheMessagesAndPreferencesThroughItsCallback()
    {
        Client.Connect();
        for (int i = 0; i < 100 && Client.Instance.AllMessages.Count() < 2; i++)
            System.Threading.Thread.Sleep(50);
        var callback = new NotificationsCallback();

        var messages = JArray.Parse(callback.GetMessages(false));
        Assert.Equal(2, messages.Count);
        var alert = messages.Single(m => (string)m["messageSubject"] == "Service outage");
        Assert.Equal("warning", (string)alert["messageType"]);
        Assert.Equal("client-1", (string)alert["clientId"]);

        // Read once: the second call changes nothing; the unread list then holds only the other.
        Assert.NotNull(callback.MarkMessageAsRead((string)alert["messageId"]));
        Assert.Null(callback.MarkMessageAsRead((string)alert["messageId"]));
        Assert.Equal("Save 20%", (string)JArray.Parse(callback.GetMessages(true)).Single()["messageSubject"]);

        var group = JObject.Parse(callback.GetPreferences())["preferenceGroups"].Single();
        Assert.Equal(7, (int)group["preferenceGroupId"]);
        Assert.Equal(2, group["preferences"].Count());
        // Unchecking the promotions: only a change is applied.
        Assert.NotNull(callback.SetPreference(2, false));
        Assert.Null(callback.SetPreference(2, false));
        Assert.False(Client.Instance.Preferences.PreferencesGroups[0].Preferences[1].Checked);
    }
}
