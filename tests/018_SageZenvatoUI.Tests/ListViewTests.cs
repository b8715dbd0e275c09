using System;
using System.Data;
using System.Linq;
using System.Threading;
using Npgsql;
using Sage.Zenvato.DataTypes;
using Sage.Zenvato.UI.ListView;
using Xunit;

[Collection("TestCompany")]
public class ListViewTests
{
    // The job 045 rests on: the automation service asks for the list of a dialog id and gets its
    // controller, which reads the list's rows (here the customers, each with its primary contact).
    [Fact]
    public void CustomerListControllerReadsTheCustomers()
    {
        TestCompany.Open();
        string cs = string.Format("Host={0};Database={1};Username={2};Password={3}", TestCompany.Server, TestCompany.Database, TestCompany.DbUser, TestCompany.DbPassword);
        using (var c = new NpgsqlConnection(cs))
        {
            c.Open();
            using (var cmd = new NpgsqlCommand("DELETE FROM customers; DELETE FROM contacts; " +
                "INSERT INTO customers (customerrecordnumber, customerid, customer_bill_name, guid) VALUES (5, 'CHAPMAN', 'Chapman Landscaping', decode(md5('CHAPMAN'), 'hex')); " +
                "INSERT INTO contacts (customerrecord, isprimarycontact, companyname) VALUES (5, 1, 'Chapman Landscaping')", c))
                cmd.ExecuteNonQuery();
        }

        ListViewControllerBase controller = ListViewControllerBase.CreateListViewController(DialogID.dlgCustomer);
        Assert.IsType<ListViewCustomerController>(controller);
        Assert.Null(ListViewControllerBase.CreateListViewController(DialogID.TimeTicket));

        var loaded = new ManualResetEventSlim();
        controller.DataLoaded += (s, e) => loaded.Set();
        controller.LoadData();
        Assert.True(loaded.Wait(TimeSpan.FromSeconds(30)));
        Assert.Equal(new[] { "CHAPMAN" }, controller.Data.Rows.Cast<DataRow>().Select(r => Convert.ToString(r["CustomerID"]).Trim()));
    }

    // The vendor list (VendorListView's controller) lists each vendor with its terms, which the
    // list's SQL builds by joining strings with +.
    [Fact]
    public void VendorListControllerListsTheVendorsWithTheirTerms()
    {
        TestCompany.Open();
        string cs = string.Format("Host={0};Database={1};Username={2};Password={3}", TestCompany.Server, TestCompany.Database, TestCompany.DbUser, TestCompany.DbPassword);
        using (var c = new NpgsqlConnection(cs))
        {
            c.Open();
            using (var cmd = new NpgsqlCommand("DELETE FROM vendors; INSERT INTO vendors (vendorid, name, duedays, discountdays, discountpercent, termsdaysisactual) " +
                "VALUES ('ACT2', 'Second Day Tools', 22, 1, 1.5, 1)", c))
                cmd.ExecuteNonQuery();
        }

        ListViewControllerBase controller = ListViewControllerBase.CreateListViewController(DialogID.VendorListDialog);
        var loaded = new ManualResetEventSlim();
        controller.DataLoaded += (s, e) => loaded.Set();
        controller.LoadData();
        Assert.True(loaded.Wait(TimeSpan.FromSeconds(30)));
        DataRow vendor = Assert.Single(controller.Data.Rows.Cast<DataRow>());
        Assert.Equal("ACT2", Convert.ToString(vendor["VendorID"]).Trim());
        Assert.Equal("1.50% 1 Day, Net 22nd Next Month", vendor["CreditTerms"]);
    }
}
