using System;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Privolia.AIDocCapture;
using Sage.Zenvato.AIDocCapture.UI.MainWindow;
using Sage.Zenvato.AIDocCapture.UI.RepairConnection;
using Sage.Zenvato.Common;
using Sage.Zenvato.DataTypes;
using Sage.Zenvato.UI;
using Xunit;

namespace Sage.Zenvato.AIDocCapture.Tests
{
    // The one STA thread with a message loop that every window of the tests runs on (Mono's WinForms
    // synchronization context posts to the first UI thread it was made on).
    public static class UiThread
    {
        private static Control s_ui;

        public static void Run(Action action)
        {
            if (s_ui == null)
            {
                var ready = new ManualResetEvent(false);
                var thread = new Thread(() => { s_ui = new Control(); s_ui.CreateControl(); ready.Set(); Application.Run(); }) { IsBackground = true };
                thread.SetApartmentState(ApartmentState.STA);
                thread.Start();
                ready.WaitOne();
            }
            Exception error = null;
            IAsyncResult done = s_ui.BeginInvoke((MethodInvoker)(() => { try { action(); } catch (Exception e) { error = e; } }));
            Assert.True(done.AsyncWaitHandle.WaitOne(60000), "the window code hung");
            Assert.Null(error);
        }
    }

    // The capture window (opened through the window manager by the dialog id it is registered under, hosting
    // 026's capture form) and the repair-connection dialog open under Xvfb with their texts. The program's own
    // path to them stops earlier at the plan check (EntitlementTests).
    [Collection("AIDocCompany")]
    public class WindowTests : IDisposable
    {
        private const string BasePath = "http://127.0.0.1:18190/external/";
        private readonly ExtractionServer.Server _server = new ExtractionServer.Server(BasePath);

        public WindowTests()
        {
            _server.Start();
            var host = new Privolia.AIDocCapture.Interfaces.ProductFunctions();
            Privolia.AIDocCapture.Interfaces.ProductFunctions.SetProductFunctions(host);
            host.PaymentCloudToken = "token-090";
            host.AIDocCustomerUniqueID = new Sage.Extraction.Api.ClientManagementApi(new Sage.Extraction.Client.Configuration { BasePath = BasePath, AccessToken = "token-090" })
                .CreateCompanyEndpointV2CompanyCreatePost(new Sage.Extraction.Model.CompanyCreateRequest(new Sage.Extraction.Model.CompanyEvent("Bellwether Garden Supply", Guid.NewGuid().ToString())))
                .CustomerUniqueId as string;
            host.TotalCredits = 5;
        }

        public void Dispose() => _server.Dispose();

        private static System.Collections.Generic.IEnumerable<Control> All(Control parent) =>
            parent.Controls.Cast<Control>().SelectMany(c => new[] { c }.Concat(All(c)));

        // Runs on the tests' one UI thread; a dialog met on the way (a failed call's message) fails the test and is closed.
        private static void OnSta(Action action)
        {
            var met = new System.Collections.Generic.List<string>();
            UiThread.Run(() =>
            {
                var timer = new System.Windows.Forms.Timer { Interval = 500 };
                timer.Tick += (s, e) =>
                {
                    foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f.Modal && !(f is CloudDisconnectedDialog)).ToList())
                    {
                        if (f is Privolia.UI.Controls.ProcessingForm && !All(f).OfType<Button>().Any(b => b.Visible))
                            continue; // still working
                        met.Add(f.GetType().Name + ": " + string.Join("|", All(f).OfType<Label>().Select(c => c.Text)));
                        f.Close();
                    }
                };
                timer.Start();
                try { action(); } finally { timer.Stop(); }
            });
            Assert.Empty(met);
        }

        [Fact]
        public void TheCaptureWindowAndTheRepairDialogOpen()
        {
            OnSta(() =>
            {
                Form window = ZenvatoWindowManager.LaunchWindow(DialogID.AIDOCCAPTUREWINDOW);
                Application.DoEvents();
                Assert.IsType<AIDocCaptureWindowAdapter>(window);
                Assert.True(window.Visible);
                Assert.Equal(ResourceManager.Instance.GetString("NavAids.Vendor.Flow.AIDocCapture.Normal"), window.Text);
                Assert.Same(window, AIDocCaptureForm.Instance.TopLevelControl);
                window.Close();

                string title = null;
                var timer = new System.Windows.Forms.Timer { Interval = 200 };
                using (var dialog = new CloudDisconnectedDialog())
                {
                    timer.Tick += (s, e) => { title = dialog.Text; dialog.Close(); };
                    timer.Start();
                    Assert.Equal(DialogResult.Cancel, dialog.ShowDialog());
                    timer.Stop();
                }
                Assert.Equal(ResourceManager.Instance.GetString("AIDocCapture.CloudDisconnected.WindowTitle"), title);
            });
        }
    }
}
