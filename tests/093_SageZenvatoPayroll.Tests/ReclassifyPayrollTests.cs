using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Sage.Zenvato.BusinessLogic;
using Sage.Zenvato.Payroll.UI;
using Xunit;

[Collection("TestCompany")]
public class ReclassifyPayrollTests
{
    // Reclassify payroll as 010's menu starts it: the old field Medical (employee field 6, no category)
    // is given the category Medical Insurance in the benefits grid, Save writes it to the company's
    // payroll defaults, Close asks whether to review the payroll settings (No).
    [Fact]
    public void AReclassifiedPayrollFieldIsSavedInTheCompany()
    {
        var boxes = new List<string>();
        Assert.Equal("True 721 545", Reclassify("Medical", "Medical Insurance", boxes));
        Assert.Equal(new[] { "No" }, boxes);
    }

    // A field put in a vacation category whose accrual (its calculation) is not set up: Save is refused
    // with a message and nothing is written; on Close the unsaved change is offered again (No).
    [Fact]
    public void AVacationFieldWithoutAnAccrualIsNotSaved()
    {
        var boxes = new List<string>();
        Assert.Equal("True 0 0", Reclassify("Medical", "Vacation Time", boxes));
        Assert.Equal(new[] { "OK", "No", "No" }, boxes);
    }

    // Opens the utility on the company with employee field 6 named, sets the field's category in the
    // benefits grid, clicks Save then Close, and answers each message box (recording the button). Gives
    // what the utility returned and the field's category and subcategory in the company then.
    private static string Reclassify(string field, string category, List<string> boxes)
    {
        TestCompany.Scalar("UPDATE defaultpayrollfield SET description = '" + field + "', category = 0, subcategory = 0 WHERE fieldnumber = 6");
        PRDefaults.Instance.Load();
        bool edited = false;
        var timer = new System.Windows.Forms.Timer { Interval = 200 };
        timer.Tick += delegate
        {
            foreach (Form form in Application.OpenForms.Cast<Form>().ToList())
            {
                var view = form as PayrollSetupDialogView;
                if (view == null)
                {
                    var answer = form.Controls.Cast<Control>().OfType<Button>().FirstOrDefault(b => b.Text.Replace("&", "") == "No")
                        ?? form.Controls.Cast<Control>().OfType<Button>().FirstOrDefault(b => b.Text.Replace("&", "") == "OK");
                    if (answer != null)
                    {
                        boxes.Add(answer.Text.Replace("&", ""));
                        answer.PerformClick();
                    }
                }
                else if (!edited && view.Visible)
                {
                    edited = true;
                    // Clicked after this tick returns, as a user's clicks come from the dialog's loop.
                    view.BeginInvoke((MethodInvoker)delegate
                    {
                        var model = ((ReclassifyPayrollDialogControl)view.DialogControl).Controller.UIModel;
                        var grid = (DataGridView)view.Controls.Find("m_dataGridViewBenefits", true)[0];
                        var row = grid.Rows.Cast<DataGridViewRow>().Single(r => (string)r.Cells["PRBenefitFieldNameColumn"].Value == field);
                        var choice = model.BenefitTypeList.GetStandardView().Cast<DataRowView>().Single(v => (string)v["Name"] == category);
                        ((DataRowView)row.DataBoundItem)["BenefitType"] = choice["UniqueValue"];
                        ((DataRowView)row.DataBoundItem).EndEdit();
                        view.OKButton.PerformClick();
                        view.BeginInvoke((MethodInvoker)delegate { view.CANCELButton.PerformClick(); });
                    });
                }
            }
        };
        timer.Start();
        try
        {
            bool result = ReclassifyPayrollFactory.RunReclassification(null);
            return result + " " + TestCompany.Scalar("SELECT category FROM defaultpayrollfield WHERE fieldnumber = 6")
                + " " + TestCompany.Scalar("SELECT subcategory FROM defaultpayrollfield WHERE fieldnumber = 6");
        }
        finally
        {
            timer.Dispose();
            TestCompany.Scalar("UPDATE defaultpayrollfield SET description = '', category = 0, subcategory = 0 WHERE fieldnumber = 6");
            PRDefaults.Instance.Load();
        }
    }
}
