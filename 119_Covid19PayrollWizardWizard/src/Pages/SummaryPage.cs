using System.Drawing;

namespace Covid19PayrollWizard.Wizard
{
    /// <summary>Summary page (missing from the first commit): the adapter's review of the choices made.</summary>
    public class SummaryPage : Covid19PayrollWizardPage
    {
        private HTMLLabel HTMLLabel1;

        public SummaryPage(Covid19PayrollWizardForm frmParent) : base(frmParent, true)
        {
            HTMLLabel1 = new HTMLLabel { Location = new Point(0, 0), Size = Size };
            Controls.Add(HTMLLabel1);
        }

        public override void OnShowNext()
        {
            HTMLLabel1.Text = AppAdapter.GetSummaryHTML();
        }
    }
}
