using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Sage.BusinessMonitor.Shared;
using Sage.Zenvato.BusinessLogic;
using Sage.Zenvato.UI.AccountantsBusinessMonitor;
using Sage.Zenvato.UI.AccountantsBusinessMonitor.BizmonPairing;
using Xunit;

namespace BizmonPairing.Tests
{
    public sealed class ServerFixture : IDisposable
    {
        public readonly BusinessMonitorServer.Server Server = new BusinessMonitorServer.Server("http://127.0.0.1:38030/business_monitor_api/");
        public void Dispose() { Server.Dispose(); }
    }

    [Collection("TestCompany")]
    public class PairingDialogTests : IClassFixture<ServerFixture>
    {
        readonly BusinessMonitorServer.Server server;
        readonly IBusinessMonitorPairing host;

        public PairingDialogTests(ServerFixture fixture)
        {
            server = fixture.Server;
            // The program's pairing export (018's controller over the open company), found through the settings by MEF.
            TestCompany.Open();
            CompanyContext.Instance.SetCompanyDataPath(Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "bizmon-" + Guid.NewGuid().ToString("N"))).FullName);
            host = BizmonPairingController.Instance.BusinessMonitorPairing;
            host.DeleteToken(null);
            host.SaveUniquenessData(string.Empty);
            LogIn("Admin", true);
        }

        /// <summary>Logs the user in to the open company, adding the user the first time.</summary>
        static void LogIn(string name, bool admin)
        {
            if (CompanyContext.Instance.LoginUser(name, "Garden42"))
                return;
            var user = new User { Name = name };
            user.SetHashAndSalt("Garden42");
            user.SetFullAccess();
            user.IsAdmin = admin;
            user.Save();
            Assert.True(CompanyContext.Instance.LoginUser(name, "Garden42"));
        }

        /// <summary>Opens the dialog as the host does (018's menu command) and returns the page it chose on opening.</summary>
        string Open(Action<BizmonPairingView> whileOpen = null)
        {
            string page = null;
            Exception failed = null;
            EventHandler idle = null;
            idle = (s, e) =>
            {
                var view = Application.OpenForms.OfType<BizmonPairingView>().FirstOrDefault(f => f.Visible);
                if (view == null)
                    return;
                Application.Idle -= idle;
                try
                {
                    Assert.NotNull(view.Icon);
                    whileOpen?.Invoke(view);
                    page = (string)typeof(BizmonPairingView).GetField("pageToLoad", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(view);
                }
                catch (Exception ex) { failed = ex; }
                view.Close();
            };
            Application.Idle += idle;
            AccountantsBusinessMonitorController.Instance.LaunchServiceScreen();
            if (failed != null)
                System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(failed).Throw();
            return page;
        }

        static void Call(BizmonPairingView view, string method, params object[] args)
        {
            typeof(BizmonPairingView).GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(view, args);
        }

        [Fact]
        public void DialogOpensOnThePageForTheUserAndPairingState()
        {
            Assert.EndsWith("Sage-Pairing-EnterCode.html", Open());

            LogIn("Clerk", false);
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
                Assert.NotEmpty(host.GetUniquenessData());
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

            CompanyContext.Instance.SetCompanyDataPath(Path.Combine(host.GetCompanyDataPath(), "copy"));
            Assert.EndsWith("Sage-Pairing-EnterCode.html", Open());
            Assert.False(host.IsPaired);
        }
    }
}
