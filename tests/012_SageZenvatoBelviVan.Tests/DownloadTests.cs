using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Linq;
using Sage.Zenvato.BelviVan.BusinessLogic;
using Sage.Zenvato.BelviVan.DataTypes;
using Sage.Zenvato.BelviVan.Sync;
using Sage.Zenvato.BelviVan.UI;
using Xunit;

// The download of transactions (the download dialog's model): the service's customers and invoices
// come into the company, each step reporting to the download summary.
[Collection("LinkedCompany")]
public class DownloadTests
{
    private readonly LinkedCompany company;

    public DownloadTests(LinkedCompany company)
    {
        this.company = company;
    }

    [Fact]
    public void DownloadPostsTheServiceInvoiceOfANewCustomer()
    {
        var oauth = new BelviVanOAuth { AccessToken = "access-token-of-a-signed-in-user" };
        new SetupBelviVanController(oauth).MapAccounts();
        string sales = (string)company.Service.All("ledger_accounts").Single(a => (int)a["nominal_code"] == 40000)["id"];
        JObject contact = company.Service.Add("contacts", new JObject
        {
            ["name"] = "Tidewater Landscaping",
            ["reference"] = "TIDEWATER",
            ["contact_type_ids"] = new JArray("CUSTOMER"),
            ["main_contact_person"] = new JObject { ["name"] = "Tia Water", ["telephone"] = "770-555-0144" }
        });
        company.Service.Add("sales_invoices", new JObject
        {
            ["invoice_number"] = "SI-1001",
            ["contact_id"] = (string)contact["id"],
            ["date"] = "2026-12-01",
            ["due_date"] = "2026-12-31",
            ["status_id"] = "UNPAID",
            ["total_amount"] = 100.0,
            ["tax_amount"] = 0.0,
            ["shipping_net_amount"] = 0.0,
            ["invoice_lines"] = new JArray(new JObject
            {
                ["description"] = "Garden hose",
                ["quantity"] = 2.0,
                ["unit_price"] = 50.0,
                ["net_amount"] = 100.0,
                ["ledger_account_id"] = sales
            })
        });

        var messages = new List<string>();
        EventHandler<DownloadStatusEventArgs> collect = (s, e) => messages.Add(e.StatusType + ": " + e.Message);
        DownloadSummaryModel.PostDownloadStatusEvent += collect;
        try
        {
            Assert.True(new DownloadSummaryModel().DownloadTransactions(this, oauth), string.Join("\n", messages));
        }
        finally
        {
            DownloadSummaryModel.PostDownloadStatusEvent -= collect;
        }

        // The service's invoice numbers come in with the "Mobile" prefix; the invoice is posted:
        // receivables debited, sales credited with the line.
        Assert.Equal(100m, Convert.ToDecimal(company.Scalar("SELECT mainamount FROM jrnlhdr WHERE reference = 'MobileSI-1001' AND trxisposted = 1")));
        Assert.Equal(-100m, Convert.ToDecimal(company.Scalar("SELECT r.amount FROM jrnlrow r JOIN jrnlhdr h ON h.postorder = r.postorder " +
            "JOIN chart c ON c.glacntnumber = r.glacntnumber WHERE h.reference = 'MobileSI-1001' AND c.accountid = '40000' AND r.rowdescription = 'Garden hose'")));
        Assert.Equal("Tidewater Landscaping", company.Scalar("SELECT customer_bill_name FROM customers WHERE accountnumber = 'TIDEWATER'"));
    }

    // A service customer with no phone can't be matched to a company customer: it is reported as
    // missing information and nothing is saved; the rest of the download goes on.
    [Fact]
    public void ACustomerWithoutPhoneIsReportedAndNotSaved()
    {
        JObject contact = company.Service.Add("contacts", new JObject { ["name"] = "Nophone Nursery", ["contact_type_ids"] = new JArray("CUSTOMER") });

        var errors = new List<BelviVanDownloadErrorType>();
        EventHandler<DownloadStatusEventArgs> collect = (s, e) => errors.Add(e.ErrorType);
        DownloadSummaryModel.PostDownloadStatusEvent += collect;
        try
        {
            Assert.False(new SyncCustomer(new BelviVanOAuth { AccessToken = "access-token-of-a-signed-in-user" }).DownloadAndProcessNonUploaded());
        }
        finally
        {
            DownloadSummaryModel.PostDownloadStatusEvent -= collect;
            company.Service.Resources["contacts"].Remove((string)contact["id"]);   // leaves the other downloads clean
        }

        Assert.Contains(BelviVanDownloadErrorType.CustomerMissingInfoError, errors);
        Assert.Equal(0L, Convert.ToInt64(company.Scalar("SELECT count(*) FROM customers WHERE customer_bill_name = 'Nophone Nursery'")));
    }
}
