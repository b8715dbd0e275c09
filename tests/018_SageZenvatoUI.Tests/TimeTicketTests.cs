using System;
using System.Linq;
using System.Windows.Forms;
using Npgsql;
using Sage.DALRONO.RALNONO.Framework.DataTypes;
using Sage.Zenvato.BusinessLogic;
using Sage.Zenvato.DataTypes;
using Sage.Zenvato.UI;
using Sage.Zenvato.UI.Controls;
using Sage.Zenvato.UI.Tasks.Tickets;
using Xunit;

[Collection("TestCompany")]
public class TimeTicketTests
{
    static object Scalar(string sql)
    {
        string cs = string.Format("Host={0};Database={1};Username={2};Password={3}", TestCompany.Server, TestCompany.Database, TestCompany.DbUser, TestCompany.DbPassword);
        using (var c = new NpgsqlConnection(cs))
        {
            c.Open();
            using (var cmd = new NpgsqlCommand(sql, c))
                return cmd.ExecuteScalar();
        }
    }

    // The job: Time Ticket entry, opened through the window manager, takes an employee's time on a
    // customer for an activity and saves it as ticket 1; the window then starts a new ticket.
    [Fact]
    public void TimeTicketEntrySavesTheEnteredTicket()
    {
        TestCompany.Open();
        Scalar("DELETE FROM ticket; DELETE FROM employee; DELETE FROM lineitem; DELETE FROM customers; DELETE FROM contacts; " +
               "INSERT INTO employee (emprecordnumber, employeeid, employeename) VALUES (7, 'ADAMS', 'Adams, Sam'); " +
               "INSERT INTO lineitem (itemrecordnumber, itemid, itemdescription, itemclass) VALUES (12, 'CONSULT', 'Consulting', " + (int)InventoryItemType.Activity + "); " +
               "INSERT INTO customers (customerrecordnumber, customerid, customer_bill_name, guid) VALUES (3, 'ALDRED', 'Aldred Builders', decode(md5('ALDRED'), 'hex')); " +
               "INSERT INTO contacts (customerrecord, isprimarycontact, companyname) VALUES (3, 1, 'Aldred Builders')");
        using (var main = new Form())
        {
            ApplicationSession.SetMainWindowHandle((int)main.Handle);
            var view = (TimeTicketView)ZenvatoWindowManager.LaunchWindow(DialogID.TimeTicket);
            try
            {
                Application.DoEvents();
                Ui.Find<EmployeeSDEControl>(view, "m_sdeemployeeWTId").Text = "ADAMS";
                Ui.Find<CustomerSDEControl>(view, "m_sdecustomerWRId").Text = "ALDRED";
                Ui.Find<InventoryClassItemSDEControl>(view, "m_sdeinventoryTDActivityItem").Text = "CONSULT";
                Ui.Find<ZenvatoDateTimePicker>(view, "m_datetpTmDTicketDate").NullableValue = new DateTime(2026, 3, 2);
                Ui.Find<ZenvatoTimeSpanEdit>(view, "m_timespanTmDETDuration").NullableValue = new TimeSpan(1, 30, 0);
                Ui.Find<TextBox>(view, "m_textboxTDTicketDescriptionInvoice").Text = "Site visit";
                Assert.True(view.Save(false));
                Assert.Equal("", Ui.Find<EmployeeSDEControl>(view, "m_sdeemployeeWTId").Text);
            }
            finally
            {
                view.Dispose();
            }
        }
        Assert.Equal("1|7|12|3|2026-03-02|1|30|Site visit", Scalar(
            "SELECT concat_ws('|', trim(ticketnumber), empvendrecordnumber, actlineitemident, customerrecordnumber, ticketdate, duration_hours, duration_minutes, internalmemo) FROM ticket"));
    }

    // The rules a ticket's save rests on: a calculated duration is the end less the start less the
    // break, billed in hours at the rate; a ticket without its employee is refused.
    [Fact]
    public void ACalculatedTicketBillsItsHoursAndNeedsItsEmployee()
    {
        TestCompany.Open();
        var ticket = new TimeTicket { TimedDuration = false, BillRateUnitPrice = 40m };
        ticket.StartTime = DateTime.Today.AddHours(9);
        ticket.EndTime = DateTime.Today.AddHours(12.5);
        ticket.BreakTime = TimeSpan.FromMinutes(30);
        Assert.Equal(TimeSpan.FromHours(3), ticket.DurationTime);
        Assert.Equal(120m, ticket.BillAmount);

        var problems = new ValidationProblemList();
        Assert.False(ticket.Validate(problems));
        Assert.Contains(problems.Cast<ValidationProblem>(), p => p.PropertyName == "EmployeeID");
    }
}
