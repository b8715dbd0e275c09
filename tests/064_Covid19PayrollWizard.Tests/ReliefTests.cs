using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Covid19PayrollWizard.Sage50Adapter;
using Xunit;

// The wizard's pages can't be built under Mono (their HTMLLabel is a WebBrowser, see WizardStartTests), so these
// take the adapter through the calls the pages make, in the pages' order: company, login, special pay, dates,
// the sick-leave and family-leave pay field pages, summary, finish, results.
[Collection("PayrollCompany")]
public class ReliefTests
{
    private readonly PayrollCompany m_company;

    public ReliefTests(PayrollCompany company)
    {
        m_company = company;
    }

    private Sage50Adapter Walk(DateTime start, DateTime end, string[] sickPay, string[] familyPay)
    {
        var adapter = new Sage50Adapter();
        adapter.SetSelectedCompany(m_company.Open());
        Assert.True(adapter.SelectedCompanyHasSecurity());
        Assert.True(adapter.Login(PayrollCompany.User, PayrollCompany.Password));
        adapter.SetFFCRAPageSpecialPay(true);
        adapter.SetDateRange(start, end);
        adapter.SetSelectedFields(0, Select(adapter.GetFieldList(0), sickPay));
        adapter.SetSelectedFields(1, Select(adapter.GetFieldList(1), familyPay));
        adapter.UserFinishedWizard();
        return adapter;
    }

    // The pay field page's grid over the adapter's list, with the named pay types selected.
    private static DataGridViewSelectedRowCollection Select(DataTable fields, string[] names)
    {
        var grid = new DataGridView { BindingContext = new BindingContext(), DataSource = fields, MultiSelect = true, SelectionMode = DataGridViewSelectionMode.FullRowSelect };
        grid.CreateControl();
        grid.ClearSelection();
        foreach (DataGridViewRow row in grid.Rows)
            row.Selected = names.Contains((string)row.Cells["Pay Type"].Value);
        return grid.SelectedRows;
    }

    // The company's pay types in order (the unused one left out); the second quarter of 2020 totals the
    // employees' payroll rows of the selected pay types: hourly sick 400 and salaried sick 250, family 600.
    [Fact]
    public void ReliefAmountsOfAQuarterFromTheEmployeesPayroll()
    {
        Sage50Adapter adapter = Walk(new DateTime(2020, 4, 1), new DateTime(2020, 6, 30), new[] { "Sick FFCRA", "Salary Sick" }, new[] { "FMLA FFCRA" });
        Assert.Equal(new[] { "Regular", "Sick FFCRA", "FMLA FFCRA", "Salary Sick" }, adapter.GetFieldList(0).Rows.Cast<DataRow>().Select(r => (string)r["Pay Type"]));
        Assert.Equal(650m, adapter.GetSickLeaveTotal());
        Assert.Equal(600m, adapter.GetFMLATotal());
        Assert.Equal(new object[] { 2 }, adapter.GetSelectedHourlySickFields().ToArray());
        Assert.Equal(new object[] { 1 }, adapter.GetSelectedSalarySickFields().ToArray());
        Assert.Contains("Bellwether Garden Supply", adapter.GetSummaryHTML());
    }

    // A period over the year end (April 2020 to March 2021) totals the rows of both years inside it: sick
    // 400 + 50 + 250 (not the 100 of March 2020), family 600.
    [Fact]
    public void APeriodOverTheYearEndTotalsTheRowsOfBothYears()
    {
        Sage50Adapter adapter = Walk(new DateTime(2020, 4, 1), new DateTime(2021, 3, 31), new[] { "Sick FFCRA", "Salary Sick" }, new[] { "FMLA FFCRA" });
        Assert.Equal(700m, adapter.GetSickLeaveTotal());
        Assert.Equal(600m, adapter.GetFMLATotal());
    }

    // A period in which no payroll was paid totals nothing; with no pay field selected the summary says nobody
    // was paid that leave.
    [Fact]
    public void APeriodWithNoPayrollTotalsNothing()
    {
        Sage50Adapter adapter = Walk(new DateTime(2021, 7, 1), new DateTime(2021, 9, 30), new[] { "Sick FFCRA" }, new string[0]);
        Assert.Equal(0m, adapter.GetSickLeaveTotal());
        Assert.Equal(0m, adapter.GetFMLATotal());
        Assert.Contains("No employees were paid any Qualified <b>Expanded Family and Medical Leave</b>", adapter.GetSummaryHTML());
    }
}
