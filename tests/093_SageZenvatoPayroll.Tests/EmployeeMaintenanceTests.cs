using System;
using System.Linq;
using System.Windows.Forms;
using Sage.Zenvato.DataTypes;
using Sage.Zenvato.Payroll.UI.Maintenance.Employee;
using Sage.Zenvato.UI;
using Xunit;

[Collection("TestCompany")]
public class EmployeeMaintenanceTests
{
    // The employee window as the program opens it (DialogID.maintEmployee with the employee's ID):
    // the Pay Info tab's grid lists the hourly employee's pay rates; a rate typed there and Save puts
    // it in the company's employee pay rows.
    [Fact]
    public void APayRateEditedOnThePayInfoTabIsSaved()
    {
        Employee("E093A");
        using (var view = (EmployeeMaintenanceView)ZenvatoWindowManager.LaunchWindow(DialogID.maintEmployee, "E093A"))
        {
            Application.DoEvents();
            Assert.Equal("E093A", view.SDE.Text);
            var grid = (DataGridView)view.Controls.Find("m_gridPayInfo", true)[0];
            Assert.Equal(new object[] { "Regular", "Overtime" }, new[] { grid.Rows[0].Cells["PayType"].Value, grid.Rows[1].Cells["PayType"].Value });

            grid.Rows[1].Cells["PayRate"].Value = 27.5m;
            view.SaveButton.PerformClick();
            Application.DoEvents();
        }
        Assert.Equal(27.5m, TestCompany.Scalar("SELECT p.payrate FROM employeepayinfo p JOIN employee e ON e.emprecordnumber = p.employeerecordnumber WHERE e.employeeid = 'E093A' AND p.ratenumber = 1"));
    }

    // A custom pay rate's account typed before the account exists is kept as typed (pending); once
    // the account is made, the row links to it and Save stores the account's record number.
    [Fact]
    public void AnAccountTypedBeforeItExistsIsLinkedOnceMade()
    {
        Employee("E093B");
        using (var view = (EmployeeMaintenanceView)ZenvatoWindowManager.LaunchWindow(DialogID.maintEmployee, "E093B"))
        {
            Application.DoEvents();
            var grid = (DataGridView)view.Controls.Find("m_gridPayInfo", true)[0];
            grid.Rows[0].Cells["UseStandard"].Value = false;
            grid.Rows[0].Cells["GLAccount"].Value = "6093";
            Assert.Equal("6093", grid.Rows[0].Cells["GLAccount"].Value);

            TestCompany.Scalar("INSERT INTO chart (accountid, accountdescription, guid) VALUES ('6093', 'Wages', '\\x93930000000000000000000000006093')");
            Assert.Equal("6093", grid.Rows[0].Cells["GLAccount"].Value);
            view.SaveButton.PerformClick();
            Application.DoEvents();
        }
        Assert.Equal(TestCompany.Scalar("SELECT glacntnumber FROM chart WHERE accountid = '6093'"),
            TestCompany.Scalar("SELECT p.accountrecordnumber FROM employeepayinfo p JOIN employee e ON e.emprecordnumber = p.employeerecordnumber WHERE e.employeeid = 'E093B' AND p.ratenumber = 0"));
    }

    // Save on the window opened with no employee ID (a new employee) is refused by the ID rule,
    // told to the user, and writes no employee row.
    [Fact]
    public void SaveWithNoEmployeeIDIsRefused()
    {
        bool told = false;
        EventHandler answer = (s, e) =>
        {
            Form box = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.GetType().Name == "MessageBoxForm");
            if (box != null) { told = true; box.Close(); }
        };
        using (var view = (EmployeeMaintenanceView)ZenvatoWindowManager.LaunchWindow(DialogID.maintEmployee))
        {
            Application.DoEvents();
            Application.Idle += answer;
            view.SaveButton.PerformClick();
            Application.Idle -= answer;
        }
        Assert.True(told);
        Assert.Equal(0L, TestCompany.Scalar("SELECT count(*) FROM employee WHERE trim(employeeid) = ''"));
    }

    private static void Employee(string id)
    {
        TestCompany.Scalar("DELETE FROM employee WHERE employeeid = '" + id + "'");
        TestCompany.Scalar("INSERT INTO employee (employeeid, employeeguid, employeename, isemployee, paystatus) VALUES ('" + id + "', decode(md5('" + id + "'), 'hex'), 'Pat " + id + "', 1, 1)");
        if ((long)TestCompany.Scalar("SELECT count(*) FROM paytypes") == 0)
            TestCompany.Scalar("INSERT INTO paytypes (name, wagetype, ratenumber) VALUES ('Regular', 1, 0), ('Overtime', 1, 1), ('Salary', 0, 0)");
    }
}
