using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using ExtractionServer;
using Newtonsoft.Json.Linq;
using Sage.Extraction.Api;
using Sage.Extraction.Client;
using Sage.Extraction.Model;
using Xunit;

public class ExtractionApiTests : IDisposable
{
    private const string BasePath = "http://127.0.0.1:18089/external";
    private readonly Server _server = new Server(BasePath);
    private readonly Configuration _configuration = new Configuration { BasePath = BasePath, AccessToken = "token-089" };

    public const string Invoice =
        "Northwind Paper Co.\n" +
        "INVOICE\n" +
        "Invoice Number: NW-4471\n" +
        "Invoice Date: 2026-11-28\n" +
        "Due Date: 2026-12-28\n" +
        "Bill To: Bellwood Bakery\n" +
        "Copy paper, case      3   42.50   127.50\n" +
        "Toner cartridge       1   89.99    89.99\n" +
        "Subtotal: $217.49\n" +
        "Tax (13%): $28.27\n" +
        "Total: $245.76\n";

    public ExtractionApiTests() => _server.Start();

    public void Dispose() => _server.Dispose();

    private string NewCustomer() => new ClientManagementApi(_configuration)
        .CreateCompanyEndpointV2CompanyCreatePost(new CompanyCreateRequest(new CompanyEvent("Bellwood Bakery", Guid.NewGuid().ToString())))
        .CustomerUniqueId as string;

    [Fact]
    public void UploadedInvoiceComesBackAsItsFields()
    {
        var customer = NewCustomer();
        var api = new WorkflowAccountsPayableApi(_configuration);
        var run = api.AccountsPayableRunHandlerV2WorkflowAccountsPayableRunPostAsync(new AccountsPayableRunRequestAccountsPayableWorkflowParameters_(
            Convert.ToBase64String(Encoding.UTF8.GetBytes(Invoice)), null, new JObject { ["file_name"] = "nw-4471.txt" }, customer)).Result;
        string id = (string)run.OrchestrationId;

        var feed = api.AccountsPayableFeedHandlerV2WorkflowAccountsPayableFeedPost(new FeedRequest(customer, DateTime.UtcNow.AddHours(-1), DateTime.UtcNow.AddHours(1), 10, 0));
        Assert.Equal(new[] { id }, JArray.Parse(feed.ToString()).Select(t => (string)t));
        var status = JArray.Parse(api.AccountsPayableStatusHandlerV2WorkflowAccountsPayableStatusPost(new StatusRequest(customer, new[] { id })).ToString());
        Assert.Equal("completed", (string)status[0]["status"]);

        var result = JArray.Parse(api.AccountsPayableResultsHandlerV2WorkflowAccountsPayableResultsPost(new ResultsRequest(customer, new[] { id })).Results.ToString()).Single();
        Assert.Equal("nw-4471.txt", (string)result["metadata"]["file_name"]);
        var extraction = result["extraction"];
        Assert.Equal(new[] { "NW-4471", "2026-11-28", "2026-12-28", "217.49", "28.27", "245.76", "invoice" },
            new[] { "document_id", "issue_date", "due_date", "total_without_tax", "tax_amount", "total_amount", "document_type" }
                .Select(k => (string)extraction["header"][k]["value"]));
        Assert.Equal("Northwind Paper Co.", (string)extraction["vendor"]["name"]["value"]);
        Assert.Equal("Bellwood Bakery", (string)extraction["recipient"]["name"]["value"]);
        Assert.Equal(new[] { "Copy paper, case|3|42.50|127.50", "Toner cartridge|1|89.99|89.99" }, extraction["line_items"]
            .Select(l => string.Join("|", new[] { "description", "quantity", "unit_price", "total_without_tax" }.Select(k => (string)l[k]["value"]))));

        var download = api.AccountsPayableDownloadHandlerV2WorkflowAccountsPayableDownloadPost(new DownloadRequest(customer, id));
        Assert.Equal(Invoice, new System.Net.WebClient().DownloadString(download.DownloadUrl));
    }

    [Fact]
    public void FailedCallsAndUnreadableDocuments()
    {
        var customer = NewCustomer();
        var api = new WorkflowAccountsPayableApi(_configuration);
        // A document that isn't a plain-text invoice is taken but ends in error, with no results.
        string id = (string)api.AccountsPayableRunHandlerV2WorkflowAccountsPayableRunPost(new AccountsPayableRunRequestAccountsPayableWorkflowParameters_(
            Convert.ToBase64String(new byte[] { 0x25, 0x50, 0x44, 0x46, 0, 1, 2 }), null, null, customer)).OrchestrationId;
        Assert.Equal("error", (string)JArray.Parse(api.AccountsPayableStatusHandlerV2WorkflowAccountsPayableStatusPost(new StatusRequest(customer, new[] { id })).ToString())[0]["status"]);
        Assert.Empty((JArray)api.AccountsPayableResultsHandlerV2WorkflowAccountsPayableResultsPost(new ResultsRequest(customer, new[] { id })).Results);

        api.AccountsPayableDeleteExtractionHandlerV2WorkflowAccountsPayableDeletePost(new MercuryServiceServersEntitiesBaseDeleteExtractionRequest(id, customer));
        Assert.Equal(404, Assert.Throws<ApiException>(() => api.AccountsPayableDownloadHandlerV2WorkflowAccountsPayableDownloadPost(new DownloadRequest(customer, id))).ErrorCode);
        var anonymous = new WorkflowAccountsPayableApi(new Configuration { BasePath = BasePath });
        Assert.Equal(401, Assert.Throws<ApiException>(() => anonymous.AccountsPayableFetchEmailSettingsHandlerV2WorkflowAccountsPayableFetchEmailSettingsPost(new FetchEmailSettingsRequest(customer))).ErrorCode);
        var offline = new WorkflowAccountsPayableApi(new Configuration { BasePath = "http://127.0.0.1:1/", AccessToken = "t" });
        Assert.Equal(0, Assert.ThrowsAsync<ApiException>(() => offline.AccountsPayableFeedHandlerV2WorkflowAccountsPayableFeedPostAsyncWithHttpInfo(new FeedRequest(customer))).Result.ErrorCode);
    }
}
