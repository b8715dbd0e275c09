using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;
using MelmeNex.Core;
using MelmeNex.Data;
using MelmeNex.Services.ActionServices;
using Xunit;

namespace MelmeNex.Services.Tests
{
    public class StandardServicesTests : IDisposable
    {
        readonly string m_dir = Path.Combine(Path.GetTempPath(), "advisor-services-" + Guid.NewGuid().ToString("N"));

        public StandardServicesTests()
        {
            Directory.CreateDirectory(m_dir);
            File.WriteAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "AdvisorSettings.xml"),
                "<AdvisorSettings><Category Name=\"System\">" +
                "<Setting Name=\"ProductIdentification\" Value=\"ZenvatoTest\" />" +
                $"<Setting Name=\"CommonFilesPath\" Value=\"{m_dir}\" />" +
                $"<Setting Name=\"DefaultLogPath\" Value=\"{m_dir}\" />" +
                "<Setting Name=\"DefaultLogName\" Value=\"advisor.log\" />" +
                "<Setting Name=\"PulseRate\" Value=\"3600000\" />" +
                "<AssemblyList Name=\"ServiceFilePathList\"><Assembly AssemblyName=\"MelmeNex.Services.dll\" />" +
                "<Assembly AssemblyName=\"MelmeNex.Data.dll\" /><Assembly AssemblyName=\"MelmeNex.MessageProviders.dll\" /></AssemblyList>" +
                "</Category></AdvisorSettings>");
            AdvisorSystem.ResetAdvisorInstance();
            AdvisorSystem.Instance.SetPublicKeyToken(typeof(OnDemandService).Assembly.GetName().GetPublicKeyToken());
            AdvisorSystem.Instance.Initialize();
            AdvisorSystem.Instance.SetContext("Bellwether Garden Supply", "Manager");
        }

        public void Dispose()
        {
            AdvisorSystem.Instance.Shutdown();
            AdvisorSystem.ResetAdvisorInstance();
        }

        [Fact]
        public void OnDemandActionStoresTheRuleVariableWithItsContext()
        {
            var action = new ActionDataContainer { ActionData = new OnDemandAction { VariableName = "Balance", ColumnName = "CashBalance", Destination = OnDemandDestinationType.AppData } };
            action.Header.Classification = "OnDemand";
            action.Header.Id = Guid.NewGuid();
            action.ExpressionVariables = new MelmeNex.Shared.SerializableDictionary<string, RuleVariable> { { "Balance", new RuleVariable { Value = 1250.5 } } };

            ((IActionService)AdvisorSystem.Instance.RequestService("OnDemand")).ExecuteAction(null, action);

            Assert.Equal(ActionResult.ResultOk, action.Result);
            using (var reader = (IDataReader)DefaultDataProvider.DataAdapter.Execute(
                "SELECT ColumnName, VariableContents, ContextID, UserID, RuleActionIdentifier FROM OnDemandData;", null, SqlExecutionType.ExecuteReader))
            {
                Assert.True(reader.Read());
                Assert.Equal(new[] { "CashBalance", 1250.5.ToString(), "Bellwether Garden Supply", "Manager", action.Header.Id.ToString() },
                    new[] { reader.GetString(0), reader.GetString(1), reader.GetString(2), reader.GetString(3), reader.GetString(4) });
            }
        }

        [Fact]
        public void TheHistoryWindowListsTheUsersShownMessages()
        {
            var shown = new ActionDataContainer { ActionData = new BubbleActionData { Name = "Invoices past due", MessageID = Guid.NewGuid(), WndID = new WindowIdentifier("Sales Invoicing", "") } };
            shown.Header.Classification = "BubbleAction";
            new SqliteMessageHistoryPersistence { DatabaseAdapter = DefaultDataProvider.DataAdapter }.Write(new MessageHistoryRecord(shown));

            var notifier = (IMessageNotifier)AdvisorSystem.Instance.RequestService("BubbleAction");
            notifier.DisplayMessageHistory();
            Assert.True(notifier.IsMessageHistoryOpen());
            var view = System.Windows.Forms.Application.OpenForms.OfType<AdvisorHistoryView>().Single();
            Assert.Equal(1, view.MessageCount);
            notifier.CloseMessageHistory();
            Assert.False(notifier.IsMessageHistoryOpen());
        }

        [Fact]
        public void UnbookmarkingAMessageLeavesOtherUsersBookmarks()
        {
            var shown = new ActionDataContainer { ActionData = new BubbleActionData { Name = "Invoices past due", MessageID = Guid.NewGuid() } };
            shown.Header.Classification = "BubbleAction";
            var store = new SqliteMessageHistoryPersistence { DatabaseAdapter = DefaultDataProvider.DataAdapter };
            store.Write(new MessageHistoryRecord(shown) { IsBookmarked = true, UserId = "Clerk" });
            store.Write(new MessageHistoryRecord(shown) { IsBookmarked = true });

            var service = AdvisorSystem.Instance.RequestService("BubbleAction");
            var handler = (MessageHistoryHandler)service.GetType().GetProperty("MessageHistoryHandler", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(service);
            handler.UnBookmarkMessages(((BubbleActionData)shown.ActionData).MessageID);
            var watch = System.Diagnostics.Stopwatch.StartNew();
            while (store.LoadAll(typeof(MessageHistoryRecord)).Any(r => r.UserId == "Manager" && r.IsBookmarked) && watch.Elapsed.TotalSeconds < 30)
                System.Threading.Thread.Sleep(50);

            Assert.Equal(new[] { "Clerk" }, store.LoadAll(typeof(MessageHistoryRecord)).Where(r => r.IsBookmarked).Select(r => r.UserId));
        }

        [Fact]
        public void WebDataFormattingPostsTheCompressedTableAndReadsTheAnswer()
        {
            var table = new DataTable();
            table.Columns.Add("Account");
            table.Columns.Add("Balance", typeof(double));
            table.Rows.Add("Checking", 1250.5);
            string posted;
            var results = PostThroughEcho(table, true, out posted);

            Assert.StartsWith("Ruledata=", posted);
            Assert.DoesNotContain("Checking", posted);   // sent compressed
            var answer = (DataTable)results["ResponseData"];
            Assert.Equal("Checking", answer.Rows[0]["Account"]);
            Assert.Equal(1250.5, Convert.ToDouble(answer.Rows[0]["Balance"]));
        }

        [Fact]
        public void WebDataFormattingPostsAnAccentedNameUncompressed()
        {
            var table = new DataTable();
            table.Columns.Add("Customer");
            table.Rows.Add("Caf\u00e9 Mont\u00e9e");
            string posted;
            var results = PostThroughEcho(table, false, out posted);

            Assert.Equal("Caf\u00e9 Mont\u00e9e", ((DataTable)results["ResponseData"]).Rows[0]["Customer"]);
        }

        // Runs the rule step that posts the table to a stand-in for a rule's endpoint on this
        // machine, which answers with what was posted; returns the step's results.
        private static Dictionary<string, object> PostThroughEcho(DataTable table, bool compress, out string posted)
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            var server = new HttpListener();
            server.Prefixes.Add($"http://127.0.0.1:{port}/");
            server.Start();
            string received = null;
            Task serving = Task.Run(() =>
            {
                HttpListenerContext context = server.GetContext();
                received = new StreamReader(context.Request.InputStream).ReadToEnd();
                using (var writer = new StreamWriter(context.Response.OutputStream))
                    writer.Write(received);
            });

            var stepArgs = new Dictionary<string, object>
            {
                { "UriEndPoint", $"http://127.0.0.1:{port}/advisor" },
                { "WebRequestType", "POST" },
                { "DataSource", table }
            };
            if (compress)
            {
                stepArgs.Add("WebDataFormattingAction.Compress", "true");
                stepArgs.Add("WebDataFormattingAction.Decompress", "true");
            }
            var results = new Dictionary<string, object>();
            var service = (IAdvisorChainedService)AdvisorSystem.Instance.RequestService("MelmeNex.WebDataFormattingAction");
            ChainedSrvcResult result = service.Execute(null, stepArgs, results);
            serving.Wait(10000);
            server.Stop();

            Assert.Equal(ChainedSrvcRC.Ok, result.RC);
            posted = received;
            return results;
        }
    }
}
