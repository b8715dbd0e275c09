using System;
using System.Linq;
using System.Net;
using Newtonsoft.Json.Linq;
using Sage.Zenvato.BelviVan.BusinessLogic;
using Sage.Zenvato.BelviVan.Sync;
using Sage.Zenvato.BelviVan.UI;
using Xunit;

[Collection("LinkedCompany")]
public class BelviVanTests
{
    private readonly LinkedCompany company;

    public BelviVanTests(LinkedCompany company)
    {
        this.company = company;
    }

    // The sign-in service is an outside identity service: its stand-in refuses, so a signed-in
    // user's access token is given as the sign-in would have left it.
    private static BelviVanOAuth SignedIn()
    {
        return new BelviVanOAuth { AccessToken = "access-token-of-a-signed-in-user" };
    }

    [Fact]
    public void SetupWizardLoadsTheServiceBusinessAndARefreshIsRefused()
    {
        var controller = new SetupBelviVanController(SignedIn());
        controller.LoadCompanyList();
        Assert.Equal("Bellwether Garden Supply", controller.Companies.Single().Name);
        Assert.NotEqual(Guid.Empty, controller.Companies.Single().GUID);

        var expired = new BelviVanOAuth { RefreshToken = "refresh-token-from-an-earlier-sign-in" };
        Assert.False(expired.IsAuthorized());
    }

    [Fact]
    public void AccountMappingPairsByNumberCreatesTheMissingAndHidesServiceOnlyAccounts()
    {
        company.Service.Add("ledger_accounts", new JObject { ["name"] = "Sales", ["nominal_code"] = 40000, ["ledger_account_type_id"] = "SALES", ["included_in_chart"] = true });
        company.Service.Add("ledger_accounts", new JObject { ["name"] = "Petty Cash", ["nominal_code"] = 1000, ["ledger_account_type_id"] = "BANK", ["included_in_chart"] = true });

        new SetupBelviVanController(SignedIn()).MapAccounts();

        var accounts = company.Service.All("ledger_accounts");
        JObject checking = accounts.Single(a => (int)a["nominal_code"] == 10200);
        Assert.Equal("BANK", (string)checking["ledger_account_type_id"]);
        Assert.Equal("Regular Checking Account", (string)checking["name"]);
        Assert.False((bool)accounts.Single(a => (int)a["nominal_code"] == 1000)["included_in_chart"]);
        Assert.Equal(2L, Convert.ToInt64(company.Scalar("SELECT count(*) FROM belvivanacntidmap")));
    }

    [Fact]
    public void RequestsPastTheRateLimitAndWithoutAValidTokenFail()
    {
        var oauth = SignedIn();
        company.Service.RequestsPerMinute = 1;
        try
        {
            new BelviVanRequest(oauth, "GET", "business", true).Send();
            Assert.Throws<BelviVanRateLimitException>(() => new BelviVanRequest(oauth, "GET", "business", true).Send());
        }
        finally
        {
            company.Service.RequestsPerMinute = 0;
        }

        // An empty token is refused; the renewal is refused too, so the one retry fails and the
        // service's answer comes back with its status.
        var unauthorized = Assert.Throws<WebException>(() => new BelviVanRequest(new BelviVanOAuth { AccessToken = "" }, "GET", "ledger_accounts").Send());
        Assert.Equal("401", unauthorized.HelpLink);
        Assert.Contains("access token", unauthorized.Message);
    }

    [Fact]
    public void DownloadBringsAServiceCustomerIntoTheCompany()
    {
        JObject contact = company.Service.Add("contacts", new JObject
        {
            ["name"] = "Aldred Builders",
            ["reference"] = "ALDRED",
            ["contact_type_ids"] = new JArray("CUSTOMER"),
            ["main_contact_person"] = new JObject { ["name"] = "Al Aldred", ["telephone"] = "(770) 555-0101", ["email"] = "al@aldred.example" },
            ["main_address"] = new JObject { ["address_line_1"] = "1 Main St", ["city"] = "Norcross", ["region"] = "GA", ["postal_code"] = "30071" }
        });

        Assert.True(new SyncCustomer(SignedIn()).DownloadAndProcessNonUploaded());

        Assert.Equal("ALDRED", company.Scalar("SELECT accountnumber FROM customers WHERE customer_bill_name = 'Aldred Builders'"));
    }
}
