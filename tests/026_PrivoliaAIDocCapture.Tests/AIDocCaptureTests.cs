using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using ExtractionServer;
using Privolia.AIDocCapture;
using Privolia.AIDocCapture.Interfaces;
using Privolia.AIDocCapture.Model;
using Privolia.UI.Controls;
using Privolia.UI.Controls.GridView;
using Sage.Extraction.Api;
using Sage.Extraction.Client;
using Sage.Extraction.Model;
using Xunit;

public class AIDocCaptureTests : IDisposable
{
    private const string BasePath = "http://127.0.0.1:18090/external/";
    private readonly Server _server = new Server(BasePath);

    private const string Invoice =
        "Northwind Paper Co.\n" +
        "INVOICE\n" +
        "Invoice Number: NW-4471\n" +
        "Invoice Date: 2026-11-28\n" +
        "Copy paper, case      3   42.50   127.50\n" +
        "Subtotal: $127.50\n" +
        "Tax: $16.58\n" +
        "Total: $144.08\n";

    public AIDocCaptureTests()
    {
        _server.Start();
        var customer = new ClientManagementApi(new Configuration { BasePath = BasePath, AccessToken = "token-026" })
            .CreateCompanyEndpointV2CompanyCreatePost(new CompanyCreateRequest(new CompanyEvent("Bellwood Bakery", Guid.NewGuid().ToString())))
            .CustomerUniqueId as string;
        Host.AIDocCustomerUniqueID = customer;
        Host.PaymentCloudToken = "token-026";
        Host.TotalCredits = 5;
        Host.EmailForAIDocCapture = null;
    }

    public void Dispose() => _server.Dispose();

    /// <summary>The product functions 026 runs with when no host replaces them.</summary>
    private static ProductFunctions Host => (ProductFunctions)ProductFunctions.Instance;

    private static Control _ui;
    private static readonly List<string> Dismissed = new List<string>();

    /// <summary>
    /// Runs the window code on the one UI thread of the tests (an STA thread with a message loop);
    /// failed processing dialogs and message boxes met on the way are noted and dismissed.
    /// </summary>
    private static List<string> OnUiThread(Action action)
    {
        if (_ui == null)
        {
            var ready = new ManualResetEvent(false);
            var thread = new Thread(() =>
            {
                _ui = new Control();
                _ui.CreateControl();
                var timer = new System.Windows.Forms.Timer { Interval = 200 };
                timer.Tick += (s, e) =>
                {
                    foreach (var box in Application.OpenForms.Cast<Form>().Where(f => f.GetType().Name == "MessageBoxForm").ToList())
                    {
                        Dismissed.Add("message box");
                        box.Close();
                    }
                    foreach (var dialog in Application.OpenForms.OfType<ProcessingForm>().ToList())
                    {
                        var ok = AllControls(dialog).OfType<Button>().FirstOrDefault(b => b.Visible);
                        if (ok == null) continue;
                        Dismissed.Add(string.Join("|", AllControls(dialog).OfType<Label>().Select(l => l.Text).Where(t => !string.IsNullOrEmpty(t))));
                        dialog.Close();
                    }
                };
                timer.Start();
                ready.Set();
                Application.Run();
            }) { IsBackground = true };
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            ready.WaitOne();
        }
        Dismissed.Clear();
        Exception error = null;
        var done = _ui.BeginInvoke((MethodInvoker)(() =>
        {
            try { action(); }
            catch (Exception e) { error = e; }
        }));
        Assert.True(done.AsyncWaitHandle.WaitOne(60000), "the window code hung");
        if (error != null) throw new Exception("on the UI thread", error);
        return Dismissed.ToList();
    }

    private static IEnumerable<Control> AllControls(Control parent) =>
        parent.Controls.Cast<Control>().SelectMany(c => new[] { c }.Concat(AllControls(c)));

    [Fact]
    public void CaptureWindowShowsTheUploadedInvoice()
    {
        var metadata = new AIDoc_FileMetadata { FileName = "nw-4471.pdf", FileExtension = "pdf", FileUploadTime = DateTime.UtcNow };
        string id = new PurchaseAutomationService().PostExtractionRun(metadata, Convert.ToBase64String(Encoding.UTF8.GetBytes(Invoice))).Result;

        var failures = OnUiThread(() =>
        {
            var form = AIDocCaptureForm.Instance;
            form.Show();
            Application.DoEvents();
            Assert.True(AIDocCaptureForm.IsWindowOpen());
            var line = ((AIDocCaptureModel)form.Model).AIDocReviewLines.Single();
            Assert.Equal(new Guid(id), line.OrchestrationId);
            Assert.Equal(new[] { "nw-4471.pdf", "Invoice", "Upload" }, new[] { line.FileName, line.Type, line.Source });
            Assert.Equal("144.08", line.AIDocTransaction.Extraction.Header.TotalAmount.Value);
            Assert.Equal("Northwind Paper Co.", line.AIDocTransaction.Extraction.Vendor.Name.Value);
            var grid = AllControls(form).OfType<SimplyGridView>().Single();
            Assert.Equal(1, grid.Rows.Count);
            Assert.Equal("nw-4471.pdf", grid.Rows[0].Cells.Cast<DataGridViewCell>().Select(c => c.FormattedValue as string).First(v => v == "nw-4471.pdf"));
            Assert.Equal("5 of 5 credits left", ((AIDocCaptureModel)form.Model).CreditInformation);
            form.Close();
        });
        Assert.Empty(failures);
    }

    // The service reports a document completed but holds no extraction for it: the window still
    // lists it (to review) beside the other documents.
    [Fact]
    public void CompletedDocumentWithoutExtractionIsListed()
    {
        var service = new PurchaseAutomationService();
        string invoice = service.PostExtractionRun(new AIDoc_FileMetadata { FileName = "nw-4471.pdf", FileExtension = "pdf", FileUploadTime = DateTime.UtcNow },
            Convert.ToBase64String(Encoding.UTF8.GetBytes(Invoice))).Result;
        string scan = service.PostExtractionRun(new AIDoc_FileMetadata { FileName = "scan.pdf", FileExtension = "pdf", FileUploadTime = DateTime.UtcNow },
            Convert.ToBase64String(new byte[] { 0x25, 0x50, 0x44, 0x46, 0x00, 0x01 })).Result;
        _server.Documents[scan].Status = "completed";

        var failures = OnUiThread(() =>
        {
            var form = AIDocCaptureForm.Instance;
            form.Show();
            Application.DoEvents();
            var lines = ((AIDocCaptureModel)form.Model).AIDocReviewLines.OrderBy(l => l.FileName).ToList();
            Assert.Equal(new[] { "nw-4471.pdf", "scan.pdf" }, lines.Select(l => l.FileName));
            Assert.Equal(AIDocReviewLine.TransStatus.NEEDREVIEW, lines[1].StatusOfTrans);
            form.Close();
        });
        Assert.Empty(failures);
    }

    [Fact]
    public void WithoutSignInOrCreditsNothingOpens()
    {
        Host.PaymentCloudToken = null;
        var failures = OnUiThread(() =>
        {
            var form = AIDocCaptureForm.Instance;
            Assert.IsNotType<AIDocCaptureModel>(form.Model);
            form.Show();
            Application.DoEvents();
            Assert.False(AIDocCaptureForm.IsWindowOpen());
            Assert.True(form.IsDisposed || !form.Visible);

            // Signed in, but the month's credits are used up: no more documents go in.
            Host.PaymentCloudToken = "token-026";
            Host.TotalCredits = 0;
            Assert.True(ProductFunctions.Instance.ReachMonthlyCreditLimit());
            Assert.Equal(0, ProductFunctions.Instance.CreditsUsed);
        });
        Assert.Equal(2, failures.Count);
        Assert.Contains(ProductFunctions.Instance.GetString("NET_AIDocCapture", "APICALL_AUTHENTICATION_FAILURE"), failures[0]);
        Assert.Equal("message box", failures[1]);
        Assert.Empty(_server.Documents);
    }
}
