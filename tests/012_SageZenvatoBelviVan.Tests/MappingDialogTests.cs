using System;
using System.Linq;
using System.Windows.Forms;
using Newtonsoft.Json.Linq;
using Sage.Zenvato.BelviVan.BusinessLogic;
using Sage.Zenvato.BelviVan.DataTypes;
using Sage.Zenvato.BelviVan.UI;
using Sage.Zenvato.BusinessLogic;
using Xunit;

// The mapping dialogs, shown (under Xvfb) and used as the user does: pick the counterpart, press Map.
[Collection("LinkedCompany")]
public class MappingDialogTests
{
    private readonly LinkedCompany company;

    public MappingDialogTests(LinkedCompany company)
    {
        this.company = company;
    }

    private static T Find<T>(Form form, string name) where T : Control
    {
        return (T)form.Controls.Find(name, true).Single();
    }

    [Fact]
    public void AccountDialogMapsAServiceAccountToTheLocalAccountTyped()
    {
        JObject payables = company.Service.Add("ledger_accounts", new JObject { ["name"] = "Trade Payables", ["nominal_code"] = 2100, ["ledger_account_type_id"] = "CURRENT_LIABILITY" });
        var s1Account = new BelviVanAccount { AccountGuid = Guid.Parse((string)payables["id"]), AccountNumber = 2100, AccountDescription = "Trade Payables" };

        using (var dialog = new AccountMappingDialog(s1Account))
        {
            dialog.Show();
            Application.DoEvents();
            Find<Control>(dialog, "m_accountSDEControl").Text = "20000";
            Find<Button>(dialog, "m_MapButton").PerformClick();
            Assert.False(dialog.Visible);
        }

        var account = new Account();
        account.Load("20000");
        Assert.Equal(1L, Convert.ToInt64(company.Scalar("SELECT count(*) FROM belvivanacntidmap WHERE belvivanacntid = " +
            LinkedCompany.Bytes(s1Account.AccountGuid) + " AND accountid = " + LinkedCompany.Bytes(account.Guid))));
    }

    [Fact]
    public void TaxDialogListsTheServiceRatesAndMapsTheChosenOne()
    {
        JObject rate = company.Service.Add("tax_rates", new JObject { ["name"] = "GA State 4%", ["percentage"] = 4.0, ["is_visible"] = true });
        company.Service.Add("tax_rates", new JObject { ["name"] = "Hidden", ["percentage"] = 1.0, ["is_visible"] = false });
        var code = new MiniSalesTaxCode { ID = "GA", Guid = Guid.NewGuid() };

        var oauth = new BelviVanOAuth { AccessToken = "access-token-of-a-signed-in-user" };
        using (var dialog = new S50ToS1TaxMappingDialog(code, oauth))
        {
            dialog.Show();
            Application.DoEvents();
            var rates = Find<ComboBox>(dialog, "m_comboTaxRates");
            Assert.Equal(new[] { "GA State 4%" }, rates.Items.Cast<BelviVanTaxRate>().Select(r => r.Name));
            Find<Button>(dialog, "m_MapButton").PerformClick();
            Assert.False(dialog.Visible);
        }

        Assert.Equal(1L, Convert.ToInt64(company.Scalar("SELECT count(*) FROM belvivantaxidmap WHERE belvivantaxid = " +
            LinkedCompany.Bytes(Guid.Parse((string)rate["id"])) + " AND salestaxid = " + LinkedCompany.Bytes(code.Guid))));
    }
}
