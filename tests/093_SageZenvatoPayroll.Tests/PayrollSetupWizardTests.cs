using System.Windows.Forms;
using Sage.Zenvato.Payroll.BusinessLogic;
using Sage.Zenvato.Payroll.UI;
using Xunit;

[Collection("TestCompany")]
public class PayrollSetupWizardTests
{
    // The payroll setup wizard opened on the company: it starts at Home, Next walks it page by page
    // through the side navigation's order, and Finish there saves the page reached with the payroll
    // defaults, where the next wizard finds it.
    [Fact]
    public void TheSetupWizardWalksOnAndSavesThePageReached()
    {
        using (var view = new PayrollSetupWizardView())
        {
            view.Show();
            Application.DoEvents();
            Assert.Equal((int)PayrollWizardPageIDs.Home, view.Wizard.Index);

            view.Wizard.Button3.PerformClick();
            Application.DoEvents();
            Assert.Equal((int)PayrollWizardPageIDs.ChoosePayrollOptions, view.Wizard.Index);
            view.Wizard.Button3.PerformClick();
            Application.DoEvents();
            Assert.Equal((int)PayrollWizardPageIDs.EnterCompanyInformation, view.Wizard.Index);

            view.Wizard.Button4.PerformClick();
            Application.DoEvents();
        }
        Assert.Equal((int)PayrollWizardPageIDs.EnterCompanyInformation, TestCompany.Scalar("SELECT prwizbookmark FROM general_pr"));
    }

    // The wizard's tax-table features need a current payroll subscription: the licence stand-in has
    // none, so the wizard finds none.
    [Fact]
    public void WithoutAPayrollSubscriptionTheWizardFindsNone()
    {
        using (var view = new PayrollSetupWizardView())
            Assert.False(view.HasCurrentPayrollSubscription());
    }
}
