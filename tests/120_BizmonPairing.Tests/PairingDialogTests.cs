using System;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using BusinessMonitorPairingHost;
using Sage.BusinessMonitor.Shared;
using Sage.Zenvato.UI.AccountantsBusinessMonitor.BizmonPairing;
using Xunit;

namespace BizmonPairing.Tests
{
    public sealed class ServerFixture : IDisposable
    {
        public readonly BusinessMonitorServer.Server Server = new BusinessMonitorServer.Server("http://127.0.0.1:38030/business_monitor_api/");
        public void Dispose() { Server.Dispose(); }
    }

    public class PairingDialogTests : IClassFixture<ServerFixture>
    {
        readonly BusinessMonitorServer.Server server;
        readonly PairingHost host;

        public PairingDialogTests(ServerFixture fixture)
        {
            server = fixture.Server;
            host = (PairingHost)BizmonPairingController.Instance.BusinessMonitorPairing;
            host.CompanyGuid = Guid.NewGuid().ToString();
            host.CompanyDataPath = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "bizmon-" + Guid.NewGuid().ToString("N"))).FullName;
            host.StoredToken = host.StoredUniquenessData = string.Empty;
            host.UserIsAdmin = true;
        }

        /// <summary>Opens the dialog as the host does and returns the page it chose on opening.</summary>
        string Open(Action<BizmonPairingView> whileOpen = null)
        {
            using (var view = new BizmonPairingView { PairingController = host })
            {
                view.Show();
                Application.DoEvents();
                Assert.True(view.Visible);
                Assert.NotNull(view.Icon);
                whileOpen?.Invoke(view);
                return (string)typeof(BizmonPairingView).GetField("pageToLoad", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(view);
            }
        }

        static void Call(BizmonPairingView view, string method, params object[] args)
        {
            typeof(BizmonPairingView).GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(view, args);
        }

        [Fact]
        public void DialogOpensOnThePageForTheUserAndPairingState()
        {
            Assert.EndsWith("Sage-Pairing-EnterCode.html", Open());

            host.UserIsAdmin = false;
            Assert.EndsWith("Sage-Pairing-Error-Non-Admin.html", Open());
        }

        [Fact]
        public void SubmittedInviteCodePairsTheCompanyAndDisconnectUnpairsIt()
        {
            server.AddInvite("INV-DLG");
            Open(view =>
            {
                Call(view, "AsynchronousInviteCodeHandling", "WRONG");
                Assert.False(host.IsPaired);

                Call(view, "AsynchronousInviteCodeHandling", "INV-DLG");
                Assert.True(host.IsPaired);
                Assert.NotEmpty(host.StoredUniquenessData);
            });
            string token = TokenHelper.GetToken(host).Token;
            Assert.NotNull(server.GetPairing(token));

            // Paired: the dialog opens on the disconnect page.
            Assert.EndsWith("Sage-Pairing-Disconnect.html", Open(view => Call(view, "AsynchronousServerDisconnectHandling")));
            Assert.False(host.IsPaired);
            Assert.Null(server.GetPairing(token));
        }

        [Fact]
        public void CompanyCopiedSincePairingLosesItsTokenWhenTheDialogOpens()
        {
            server.AddInvite("INV-COPY");
            Open(view => Call(view, "AsynchronousInviteCodeHandling", "INV-COPY"));
            Assert.True(host.IsPaired);

            host.CompanyDataPath = Path.Combine(host.CompanyDataPath, "copy");
            Assert.EndsWith("Sage-Pairing-EnterCode.html", Open());
            Assert.False(host.IsPaired);
        }
    }
}
