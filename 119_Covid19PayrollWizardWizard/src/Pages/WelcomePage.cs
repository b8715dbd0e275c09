using System.Drawing;

namespace Covid19PayrollWizard.Wizard
{
    /// <summary>First page: what the wizard does (missing from the first commit).</summary>
    public class WelcomePage : Covid19PayrollWizardPage
    {
        private HTMLLabel HTMLLabel1;

        public WelcomePage(Covid19PayrollWizardForm frmParent) : base(frmParent, false)
        {
            HTMLLabel1 = new HTMLLabel();
            HTMLLabel1.Location = new Point(0, 0);
            HTMLLabel1.Size = Size;
            Controls.Add(HTMLLabel1);
            HTMLLabel1.Text = "Welcome to the Covid-19 Payroll Wizard" +
                "<div style=\"margin: 20px 40px\">This wizard totals the qualified <b>Sick Leave</b> and <b>Family Leave</b> wages paid by a " +
                AppAdapter.GetProductName() + " company in a date range, for the credits of the Families First Coronavirus Response Act (FFCRA).</div>" +
                "<div style=\"margin: 20px 40px\">Click <b>Next</b> to continue.</div>";
        }
    }
}
