using System;
using System.Linq;
using Newtonsoft.Json.Linq;
using Sage.Zenvato.BelviVan.BusinessLogic;
using Sage.Zenvato.BelviVan.UI;
using Sage.Zenvato.Domain;
using Xunit;

// The upload (the download dialog's model run for record sync, as the upload window starts it):
// the company's most recently invoiced customers go up to the service, with their bill-to address.
[Collection("LinkedCompany")]
public class UploadTests
{
    private readonly LinkedCompany company;

    public UploadTests(LinkedCompany company)
    {
        this.company = company;
    }

    [Fact]
    public void UploadSendsALocalCustomerToTheService()
    {
        var local = new CompanyContextInternal(new GlobalContextInternal()).Factories.CustomerFactory.Create();
        local.ID = "HOLLIS";
        local.Name = "Hollis Lumber";
        local.PhoneNumber1 = "770-555-0123";
        local.BillToContact.Name = "Hal Hollis";
        local.BillToContact.Address.Address1 = "12 Mill Rd";
        local.BillToContact.Address.Zip = "30071";
        local.Save();
        var oauth = new BelviVanOAuth { AccessToken = "access-token-of-a-signed-in-user" };
        // The other customers of the shared company may lack an address: they are reported as
        // missing information and the run reports failure, so only this customer is checked.
        new DownloadSummaryModel(true) { SyncCustomers = true }.DownloadTransactions(this, oauth);

        JObject uploaded = company.Service.All("contacts").Single(c => (string)c["name"] == "Hollis Lumber");
        Assert.Equal(local.Guid, Guid.Parse((string)uploaded["source_guid"]));
        Assert.Equal("12 Mill Rd", (string)uploaded["main_address"]["address_line_1"]);
    }
}
