using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Linq;
using Sage.Zenvato.BelviVan.BusinessLogic;
using Sage.Zenvato.BelviVan.DataTypes;
using Sage.Zenvato.BelviVan.Sync;
using Sage.Zenvato.BelviVan.UI;
using Sage.Zenvato.Domain;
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
        // The line is taxed at a service rate mapped to the company's tax code GA (one 4% authority).
        JObject rate = company.Service.Add("tax_rates", new JObject { ["name"] = "GA 4%", ["percentage"] = 4.0, ["is_visible"] = true });
        Guid code = Guid.NewGuid();
        company.Scalar("INSERT INTO tax_code (id, guid, taxauthority1) VALUES ('GA', " + LinkedCompany.Bytes(code) + ", 'GAST'); " +
            "INSERT INTO tax_authority (id, description, rate1, glacntnumber) SELECT 'GAST', 'Georgia State', 4, glacntnumber FROM chart WHERE accountid = '20000'");
        Sage.Zenvato.BusinessLogic.BelviVanTaxIDMap.UpdateTaxRateMap(Guid.Parse((string)rate["id"]), code);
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
            ["total_amount"] = 104.0,
            ["tax_amount"] = 4.0,
            ["shipping_net_amount"] = 0.0,
            ["invoice_lines"] = new JArray(new JObject
            {
                ["description"] = "Garden hose",
                ["quantity"] = 2.0,
                ["unit_price"] = 50.0,
                ["net_amount"] = 100.0,
                ["ledger_account_id"] = sales,
                ["tax_rate_id"] = (string)rate["id"],
                ["tax_breakdown"] = new JArray(new JObject { ["percentage"] = 4.0 })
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
            company.Service.Resources["tax_rates"].Remove((string)rate["id"]);   // leaves the tax dialog's list as it was
        }

        // The service's invoice numbers come in with the "Mobile" prefix; the invoice is posted
        // with the line's tax code: receivables debited, sales credited with the line.
        Assert.Equal(104m, Convert.ToDecimal(company.Scalar("SELECT mainamount FROM jrnlhdr WHERE reference = 'MobileSI-1001' AND trxisposted = 1")));
        Assert.Equal("GA", company.Scalar("SELECT salestaxcode FROM jrnlhdr WHERE reference = 'MobileSI-1001'"));
        Assert.Equal(-100m, Convert.ToDecimal(company.Scalar("SELECT r.amount FROM jrnlrow r JOIN jrnlhdr h ON h.postorder = r.postorder " +
            "JOIN chart c ON c.glacntnumber = r.glacntnumber WHERE h.reference = 'MobileSI-1001' AND c.accountid = '40000' AND r.rowdescription = 'Garden hose'")));
        Assert.Equal("Tidewater Landscaping", company.Scalar("SELECT customer_bill_name FROM customers WHERE accountnumber = 'TIDEWATER'"));
    }

    // An invoice changed on the service comes in again over the company's one: row 0 its main
    // (receivables) row, the lines after it. Voided there, it is voided here by a voiding invoice
    // (made through the domain layer, 107) that takes the customer and reverses the rows.
    [Fact]
    public void AChangedAndThenVoidedServiceInvoiceComesInWithItsMainRowAndLines()
    {
        var oauth = new BelviVanOAuth { AccessToken = "access-token-of-a-signed-in-user" };
        new SetupBelviVanController(oauth).MapAccounts();
        string sales = (string)company.Service.All("ledger_accounts").Single(a => (int)a["nominal_code"] == 40000)["id"];
        JObject contact = company.Service.Add("contacts", new JObject
        {
            ["name"] = "Mosswood Gardens", ["reference"] = "MOSSWOOD", ["contact_type_ids"] = new JArray("CUSTOMER"),
            ["main_contact_person"] = new JObject { ["name"] = "Mo Wood", ["telephone"] = "770-555-0188" }
        });
        Func<string, decimal, JObject> line = (text, amount) => new JObject
        {
            ["description"] = text, ["quantity"] = 1.0, ["unit_price"] = amount, ["net_amount"] = amount,
            ["ledger_account"] = new JObject { ["id"] = sales, ["$path"] = "/ledger_accounts/" + sales }
        };
        JObject invoice = company.Service.Add("sales_invoices", new JObject
        {
            ["invoice_number"] = "SI-1002", ["contact_id"] = (string)contact["id"], ["date"] = "2026-12-02", ["due_date"] = "2026-12-31",
            ["status_id"] = "UNPAID", ["total_amount"] = 100.0, ["tax_amount"] = 0.0, ["shipping_net_amount"] = 0.0,
            ["invoice_lines"] = new JArray(line("Mulch", 100m))
        });
        Download(oauth);

        JObject stored = company.Service.Resources["sales_invoices"][(string)invoice["id"]];
        stored["total_amount"] = 150.0;
        stored["invoice_lines"] = new JArray(line("Mulch", 100m), line("Edging", 50m));
        stored["updated_at"] = DateTime.UtcNow.AddMinutes(1).ToString("o");
        Download(oauth);
        Assert.Equal("150 0:11000:150 1:40000:-100 2:40000:-50", Rows("MobileSI-1002"));

        stored["status"] = new JObject { ["id"] = "VOID" };
        stored["updated_at"] = DateTime.UtcNow.AddMinutes(2).ToString("o");
        Download(oauth);
        Assert.Equal("-150 0:11000:-150 1:40000:100 2:40000:50", Rows("MobileSI-1002V"));
    }

    private void Download(BelviVanOAuth oauth)
    {
        var messages = new List<string>();
        EventHandler<DownloadStatusEventArgs> collect = (s, e) => messages.Add(e.StatusType + ": " + e.Message + " " + e.ExceptionArg);
        DownloadSummaryModel.PostDownloadStatusEvent += collect;
        try
        {
            Assert.True(new DownloadSummaryModel().DownloadTransactions(this, oauth), string.Join("\n", messages));
        }
        finally
        {
            DownloadSummaryModel.PostDownloadStatusEvent -= collect;
        }
    }

    /// <summary>The main amount and the rows (number:account:amount) of the invoice with the reference.</summary>
    private string Rows(string reference)
    {
        return (string)company.Scalar("SELECT round(h.mainamount) || ' ' || string_agg(r.rownumber || ':' || c.accountid || ':' || round(r.amount), ' ' ORDER BY r.rownumber) " +
            "FROM jrnlhdr h JOIN jrnlrow r ON r.postorder = h.postorder JOIN chart c ON c.glacntnumber = r.glacntnumber WHERE h.reference = '" + reference + "' GROUP BY h.mainamount");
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

    // Three company customers share a service customer's name, one of them its phone: that one is the
    // match, and it is linked to the service customer (sent up with its key); no customer is added.
    [Fact]
    public void AServiceCustomerIsLinkedToTheCompanyCustomerOfItsNameAndPhone()
    {
        var factory = new CompanyContextInternal(new GlobalContextInternal()).Factories.CustomerFactory;
        Guid matching = Guid.Empty;
        foreach (string id in new[] { "FERN1", "FERN2", "FERN3" })
        {
            var local = factory.Create();
            local.ID = id;
            local.Name = "Fernbrook Nursery";
            local.PhoneNumber1 = "770-555-010" + id.Substring(4);
            local.BillToContact.Name = "Fern Brook";
            local.BillToContact.Address.Address1 = "1 Fern Way";
            local.BillToContact.Address.Zip = "30071";
            local.Save();
            matching = local.Guid;
        }
        JObject contact = company.Service.Add("contacts", new JObject
        {
            ["name"] = "Fernbrook Nursery", ["contact_type_ids"] = new JArray("CUSTOMER"),
            ["main_contact_person"] = new JObject { ["name"] = "Fern Brook", ["telephone"] = "(770) 555-0103" }
        });

        new SyncCustomer(new BelviVanOAuth { AccessToken = "access-token-of-a-signed-in-user" }).DownloadAndProcessNonUploaded();

        // The link goes up in the background: the service customer takes the company customer's key.
        Func<JToken> link = () => company.Service.Resources["contacts"][(string)contact["id"]]["source_guid"];
        for (int i = 0; i < 100 && link() == null; i++)
            System.Threading.Thread.Sleep(100);
        Assert.Equal(matching.ToString("N"), ((string)link() ?? "").Replace("-", ""));
        Assert.Equal(3L, Convert.ToInt64(company.Scalar("SELECT count(*) FROM customers WHERE customer_bill_name = 'Fernbrook Nursery'")));
    }
}
