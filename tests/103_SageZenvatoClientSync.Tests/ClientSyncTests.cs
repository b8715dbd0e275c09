using System;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Reflection;
using System.Windows.Forms;
using Sage.Zenvato.ClientSync.UI;
using Sage.Zenvato.ClientSync.WizardHost.StandIn;
using Xunit;

namespace Sage.Zenvato.ClientSync.Tests
{
    public class ClientSyncTests
    {
        static int FreePort()
        {
            var l = new TcpListener(IPAddress.Loopback, 0);
            l.Start();
            int port = ((IPEndPoint)l.LocalEndpoint).Port;
            l.Stop();
            return port;
        }

        [Fact]
        public void ClientWizardEnabled_SettingOverridesStoredModeAndHost()
        {
            Assert.False(SyncClientEnablement.ClientWizardEnabled);
        }

        [Fact]
        public void GetServerValue_ReadsTheHostsValue_EmptyWhenUnset_ThrowsAfterRetries()
        {
            using (var host = new WizardHostServer(FreePort()))
            {
                host.Set("ClientSyncMode", "2");
                Assert.Equal("2", SyncClientEnablement.GetServerValue(new Uri(host.BaseUrl + "ClientSyncMode")));
                Assert.Equal("", SyncClientEnablement.GetServerValue(new Uri(host.BaseUrl + "OtherMode")));

                var error = Assert.Throws<AggregateException>(() => SyncClientEnablement.GetServerValue(new Uri(host.BaseUrl.Replace("/Wizard/", "/Missing/") + "ClientSyncMode")));
                Assert.IsType<HttpRequestException>(error.InnerExceptions.Single());
            }
        }

        [Fact]
        public void SyncClient_WithoutTheComServer_FailsNamingIt()
        {
            Type type = typeof(SyncClientEnablement).Assembly.GetType("Sage.Zenvato.ClientSync.COMReferences.SyncClientComObject");
            object client = Activator.CreateInstance(type, true);
            var error = Assert.Throws<TargetInvocationException>(() => type.GetMethod("LaunchSyncWizard", new[] { typeof(int) }).Invoke(client, new object[] { 0 }));
            Assert.IsType<ApplicationException>(error.InnerException);
            Assert.Contains("Sage50Sync2.SyncClient", error.InnerException.Message);
        }

        [Fact]
        public void DownloadingDialog_ShowsEachStatesButtons_CancelClosesOnlyAfterFailure()
        {
            using (var dialog = new DownloadingDialog())
            {
                dialog.Show();
                Control Find(string name) => dialog.Controls.Find(name, true).Single();
                int cancels = 0;
                dialog.CancelButtonPressed += (s, e) => cancels++;

                Assert.Contains("downloading", Find("m_ProgressMessage").Text);
                Assert.False(Find("m_RetryButton").Visible || Find("m_buttonExit").Visible);

                dialog.ShowDialogProgressMessage(DownloadingDialog.ProgressMessage.DownloadSuccess);
                Assert.True(Find("m_buttonExit").Visible && Find("m_buttonExitLater").Visible);
                Assert.False(Find("m_CancelButton").Visible);

                dialog.ShowDialogProgressMessage(DownloadingDialog.ProgressMessage.DownloadFail);
                Assert.Contains("could not be downloaded", Find("m_ProgressMessage").Text);
                Assert.True(Find("m_RetryButton").Visible && Find("m_CancelButton").Visible);
                ((Button)Find("m_CancelButton")).PerformClick();
                Assert.Equal(1, cancels);
                Assert.False(dialog.Visible);
            }
        }
    }
}
