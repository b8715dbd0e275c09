using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Linq;
using Sage.Zenvato.BelviVan.BusinessLogic;
using Sage.Zenvato.BelviVan.UI;
using Sage.Zenvato.BusinessLogic;
using Sage.Zenvato.Domain;
using CompanyContextInternal = Sage.Zenvato.Domain.CompanyContextInternal;
using Xunit;

// The upload (the download dialog's model run for record sync, as the upload window starts it):
// the company's most recently invoiced customers go up to the service.
[Collection("LinkedCompany")]
public class UploadTests
{
    private readonly LinkedCompany company;

    public UploadTests(LinkedCompany company)
    {
        this.company = company;
    }

    [Fact]
    public void UploadSendsTheInvoicedCustomerToTheService()
    {
        var local = new CompanyContextInternal(new GlobalContextInternal()).Factories.CustomerFactory.Create();
        local.ID = "HOLLIS";
        local.Name = "Hollis Lumber";
        local.PhoneNumber1 = "770-555-0123";
        local.BillToContact.Name = "Hal Hollis";
        local.BillToContact.Address.Address1 = "12 Mill Rd";
        local.BillToContact.Address.Zip = "30071";
        local.Save();
        var customer = new Customer();
        customer.Load("HOLLIS");
        var invoice = new SalesInvoice();
        invoice.LedgerKey.RecordNumber = customer.RecordNumber;
        invoice.LedgerKey.Date = new DateTime(2026, 12, 3);
        invoice.Reference = "10400";
        invoice.MainAmount = 80m;
        invoice.SalesInvoiceDetails.Add(new SalesInvoiceDetail { RowDescription = "Fence posts", Amount = -80m });
        invoice.Save();

        var oauth = new BelviVanOAuth { AccessToken = "access-token-of-a-signed-in-user" };
        var messages = new List<string>();
        EventHandler<DownloadStatusEventArgs> collect = (s, e) => messages.Add(e.StatusType + ": " + e.Message + " " + e.ExceptionArg);
        DownloadSummaryModel.PostDownloadStatusEvent += collect;
        try
        {
            Assert.True(new DownloadSummaryModel(true) { SyncCustomers = true }.DownloadTransactions(this, oauth), string.Join("\n", messages));
        }
        finally
        {
            DownloadSummaryModel.PostDownloadStatusEvent -= collect;
        }

        JObject uploaded = company.Service.All("contacts").Single(c => (string)c["name"] == "Hollis Lumber");
        Assert.Equal(customer.Guid, Guid.Parse((string)uploaded["source_guid"]));
    }
}
