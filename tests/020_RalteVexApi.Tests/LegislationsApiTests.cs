using System;
using System.Collections.Generic;
using System.Linq;
using RalteVex.Api;
using RalteVex.Client;
using RalteVexServer;
using Xunit;

public class LegislationsApiTests : IDisposable
{
    private readonly Server _server;
    private static readonly Guid Tenant = Guid.NewGuid();

    public LegislationsApiTests()
    {
        var data = new Data();
        data.legislations.Add(new Item { id = "uk", name = "United Kingdom" });
        data.legislations.Add(new Item { id = "ie", name = "Ireland" });
        data.legislations.Add(new Item { id = "es", name = "Spain" });
        data.subTypes["uk"] = new List<Item> { new Item { id = "ltd", name = "Limited company" }, new Item { id = "st", name = "Sole trader" } };
        _server = new Server(Configuration.Default.BasePath, data);
        _server.Start();
    }

    public void Dispose() => _server.Dispose();

    [Fact]
    public void ReadsTheLegislationListsFromTheServerInTheSettings()
    {
        var api = new LegislationsApi();
        Assert.Equal("http://127.0.0.1:18720/", api.GetBasePath());

        var legislations = api.V1LegislationsGet(Tenant, orderby: "name");
        Assert.Equal(new[] { "Ireland", "Spain", "United Kingdom" }, legislations.Select(l => l.Name));

        var subTypes = api.V1LegislationsSubTypesGetAsync(Tenant, "uk").Result;
        Assert.Equal(new[] { "ltd", "st" }, subTypes.Select(s => s.Id));
        Assert.All(_server.Tenants, t => Assert.Equal(Tenant.ToString(), t));
    }

    [Fact]
    public void FilterAndPagingGoToTheServer()
    {
        var api = new LegislationsApi();
        Assert.Equal("Ireland", api.V1LegislationsGet(Tenant, "name eq 'Ireland'").Single().Name);
        var second = api.V1LegislationsGetWithHttpInfo(Tenant, null, 2, 2, "id");
        Assert.Equal(200, second.StatusCode);
        Assert.Equal("uk", second.Data.Single().Id);
    }

    [Fact]
    public void ErrorsBecomeApiExceptions()
    {
        var api = new LegislationsApi();
        Assert.Equal(404, Assert.Throws<ApiException>(() => api.V1LegislationsSubTypesGet(Tenant, "fr")).ErrorCode);
        // The tenant is required: no request goes out without it.
        Assert.Equal(400, Assert.Throws<ApiException>(() => api.V1LegislationsGet(null)).ErrorCode);
        Assert.Equal(0, Assert.Throws<ApiException>(() => new LegislationsApi("http://127.0.0.1:1/").V1LegislationsGet(Tenant)).ErrorCode);
    }
}
