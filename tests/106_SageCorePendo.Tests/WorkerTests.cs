using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Microsoft.Win32;
using Xunit;

namespace Sage.Core.Pendo.Tests
{
    public class WorkerTests : IDisposable
    {
        const string Local = "http://127.0.0.1:18106";
        readonly List<string> trace = new List<string>();
        readonly TraceListener listener;

        class Collect : TraceListener
        {
            readonly List<string> lines;
            public Collect(List<string> lines) { this.lines = lines; }
            public override void Write(string message) { lock (lines) lines.Add(message); }
            public override void WriteLine(string message) { lock (lines) lines.Add(message); }
        }

        public WorkerTests()
        {
            // The guide service's address comes from the worker's registry setting HKCU\SOFTWARE\Sage\PENDO\Local.
            using (var key = Registry.CurrentUser.CreateSubKey(@"SOFTWARE\Sage\PENDO")) key.SetValue("Local", Local);
            listener = new Collect(trace);
            Trace.Listeners.Add(listener);
        }

        public void Dispose()
        {
            Trace.Listeners.Remove(listener);
            Registry.CurrentUser.DeleteSubKeyTree(@"SOFTWARE\Sage\PENDO", false);
        }

        static void PumpUntil(Func<bool> done)
        {
            var clock = Stopwatch.StartNew();
            while (!done() && clock.ElapsedMilliseconds < 15000) { Application.DoEvents(); Thread.Sleep(20); }
        }

        [Fact]
        public void WorkerQueuesAGuideRequestToTheServiceAndNavigatesInteractions()
        {
            var account = new OPAccount("KEY-1", "acct-9", "Ledger", "desktop", 28, "US", "pro", 20271231);
            OPWorker worker = OPFactory.RunWorker(account, new OPUser("user-7", false, true), new OPSettings(false, false));
            OPGuideEventArgs shown = null;
            worker.ShowGuide += (s, e) => shown = e;

            worker.QueueGuide("guide-1", "sales", "invoice");
            worker.QueueFeatureInteraction("payroll", "checks");
            PumpUntil(() => shown != null && Navigations().Count() >= 2);
            worker.Dispose();

            Assert.NotNull(shown);
            var url = new Uri(shown.Url);
            Assert.Equal(Local + "/v1/page/", url.GetLeftPart(UriPartial.Path));
            Assert.Contains("pendo=guide-1", url.Query);
            Assert.Contains("acct-9", url.Query);
            Assert.Contains("user-7", url.Query);
            Assert.DoesNotContain("KEY-1", shown.Url);       // the key goes only in a header outside debug mode
            Assert.Equal("#sales/invoice/", url.Fragment);
            // The hidden browser first loads the start-up module, then the interaction; the key is masked in the trace.
            var navigations = Navigations().ToList();
            Assert.Contains(navigations, n => n.EndsWith("[x-app-mirror-apikey: ***] #appmirror//"));
            Assert.Contains(navigations, n => n.EndsWith("[x-app-mirror-apikey: ***] #payroll/checks/"));
        }

        IEnumerable<string> Navigations()
        {
            lock (trace) return trace.Where(l => l.Contains("\tBrowserForm\tNavigateTo\t")).Select(l => l.Substring(0, l.LastIndexOf('\t'))).ToList();
        }
    }
}
