using System;
using System.Diagnostics;
using System.Linq;
using System.Windows.Forms;
using Npgsql;
using Sage.Zenvato.UI;
using Sage.Zenvato.UI.Dashboard;
using Sage.Zenvato.UI.Dashboard.Forms;
using Sage.Zenvato.UI.Dashboard.UserControls;
using Xunit;

// The dashboard as the native dashboard window holds it (010's CDashboardWnd): made hidden in the
// host window, shown, refreshed, its panels unloaded when the company closes.
[Collection("TestCompany")]
public class DashboardTests
{
    // A customer as the program keeps one: its row and its primary contact.
    static void AddCustomer(int record, string id, string name)
    {
        Sql(string.Format("INSERT INTO customers (customerrecordnumber, customerid, customer_bill_name, guid) VALUES ({0}, '{1}', '{2}', decode(md5('{1}'), 'hex')); " +
            "INSERT INTO contacts (customerrecord, isprimarycontact, companyname) VALUES ({0}, 1, '{2}')", record, id, name));
    }

    static void Sql(string sql)
    {
        string cs = string.Format("Host={0};Database={1};Username={2};Password={3}", TestCompany.Server, TestCompany.Database, TestCompany.DbUser, TestCompany.DbPassword);
        using (var c = new NpgsqlConnection(cs))
        {
            c.Open();
            using (var cmd = new NpgsqlCommand(sql, c))
                cmd.ExecuteNonQuery();
        }
    }

    static void WaitFor(Func<bool> done)
    {
        var clock = Stopwatch.StartNew();
        while (!done() && clock.Elapsed < TimeSpan.FromSeconds(30))
            Application.DoEvents();
        Assert.True(done());
    }

    static T Module<T>(NavMgr nav, string name) where T : LayoutModule
    {
        return ((SimpleNavContentPanel)nav.CurrentPanel).Modules.OfType<T>().Single(m => m.Name == name);
    }

    // The job: the dashboard builds its pages for the open company, loads the page it shows (its
    // list modules read their rows), and a forced refresh reads them again; closing unloads it.
    [Fact]
    public void NavMgrLoadsItsPanelsAndRefreshes()
    {
        TestCompany.Open();
        Sql("DELETE FROM customers; DELETE FROM contacts");
        AddCustomer(1, "ALDRED", "Aldred Builders");
        using (var host = new Form { Width = 1100, Height = 800 })
        {
            ApplicationSession.SetMainWindowHandle((int)host.Handle);
            var nav = new NavMgr { Dock = DockStyle.Fill, Visible = false };
            host.Controls.Add(nav);
            host.Show();
            nav.Show();
            Assert.True(nav.IsLoaded);
            Assert.Same(nav, NavMgr.Instance);
            Assert.Equal(NavMgr.PanelIds.BusinessStatus, nav.CurrentPanel.PanelId);
            Assert.Contains(((SimpleNavContentPanel)nav.CurrentPanel).Modules, m => m is VendorsToPayModule);
            var owing = Module<CustomersWhoOweModule>(nav, "CustomersWhoOwe");
            WaitFor(() => owing.DataTimeStamp != DateTime.MinValue);

            nav.SelectPanel(NavMgr.PanelIds.CustomersAndSales);
            var customers = Module<ListViewDashboardModule>(nav, "CustomerList");
            Assert.Equal("CustomerList", customers.ModuleTitle);
            WaitFor(() => customers.Data != null);
            Assert.Equal(new[] { "ALDRED" }, customers.Data.Rows.Cast<System.Data.DataRow>().Select(r => Convert.ToString(r["CustomerID"]).Trim()));

            AddCustomer(2, "ARCHER", "Archer Scapes");
            DateTime before = customers.DataTimeStamp;
            nav.RefreshData(true);
            WaitFor(() => customers.DataTimeStamp > before);
            Assert.Equal(2, customers.Data.Rows.Count);

            nav.UnloadPanels();
            nav.Hide();
            Assert.False(nav.IsLoaded);
            Assert.Empty(nav.Panels);
        }
    }

    // The job: Customize on the company page opens Customize Dashboard on the page's sections, and
    // OK rebuilds the page from the sections left checked.
    [Fact]
    public void CustomizeRebuildsTheCompanyPageFromTheChosenSections()
    {
        TestCompany.Open();
        using (var host = new Form { Width = 1100, Height = 800 })
        {
            ApplicationSession.SetMainWindowHandle((int)host.Handle);
            var nav = new NavMgr { Dock = DockStyle.Fill, Visible = false };
            host.Controls.Add(nav);
            host.Show();
            nav.Show();
            nav.SelectPanel(NavMgr.PanelIds.Company);
            Assert.Contains(((SimpleNavContentPanel)nav.CurrentPanel).Modules, m => m is CompanyInformationModule);

            Ui.WhenOpened<CustomizeCompanyDashboard>(dialog =>
            {
                Ui.Find<CheckBox>(dialog, "m_checkBoxCompanyInformation").Checked = false;
                Ui.Find<Button>(dialog, "m_btnOK").PerformClick();
            });
            nav.CurrentPanel.Customize();

            var modules = ((SimpleNavContentPanel)nav.CurrentPanel).Modules.ToList();
            Assert.DoesNotContain(modules, m => m is CompanyInformationModule);
            Assert.Contains(modules, m => m is BackupAndRestoreModule);
            Assert.True(nav.CurrentPanel.Loaded);
            nav.Dispose();
        }
    }
    // The job: the Services page of the dashboard's bar shows the services web page in its module (the
    // program's web view), loaded when the page shows; it has nothing to print. The payment center is left
    // off while the card feature is refused.
    [Fact]
    public void TheServicesPageShowsTheServicesWebPage()
    {
        TestCompany.Open();
        using (var host = new Form { Width = 1100, Height = 800 })
        {
            ApplicationSession.SetMainWindowHandle((int)host.Handle);
            var nav = new NavMgr { Dock = DockStyle.Fill, Visible = false };
            host.Controls.Add(nav);
            host.Show();
            nav.Show();
            Ui.Find<Button>(nav, "m_navServicesCenter").PerformClick();

            Assert.IsType<ServicesCenterContentPanel>(nav.CurrentPanel);
            HtmlModule page = ((SimpleNavContentPanel)nav.CurrentPanel).Modules.OfType<HtmlModule>().Single();
            Assert.True(page.IsLoaded);
            Assert.Same(page.Browser.BrowserControl, Ui.Find<Control>(page, "browser"));
            Assert.False(nav.CanCurrentPanelPrint());
            // The Payment Center page is not on the bar: the edition has no credit card feature.
            Assert.DoesNotContain(nav.Panels, p => p.PanelId == NavMgr.PanelIds.PaymentCenter);
            nav.Dispose();
        }
    }
}
