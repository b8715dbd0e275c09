using System.Drawing;
using System.Windows.Forms;

namespace Covid19PayrollWizard.Wizard
{
    /// <summary>
    /// Last page (missing from the first commit): the qualified sick-leave and family-leave wage totals
    /// of the period; a period in which no qualified wages were paid is said so. Finish ends the wizard.
    /// </summary>
    public class ResultsPage : Covid19PayrollWizardPage
    {
        private HTMLLabel HTMLLabel1;
        private Label SickLeaveLabel;
        private Label SickLeaveTotalLabel;
        private Label FMLALabel;
        private Label FMLATotalLabel;

        public ResultsPage(Covid19PayrollWizardForm frmParent) : base(frmParent, false)
        {
            HTMLLabel1 = new HTMLLabel { Location = new Point(0, 0), Size = new Size(Width, 95) };
            SickLeaveLabel = new Label { Text = "Qualified Sick Leave Wages:", Location = new Point(45, 110), AutoSize = true };
            SickLeaveTotalLabel = new Label { Name = "SickLeaveTotalLabel", Location = new Point(400, 110), AutoSize = true };
            FMLALabel = new Label { Text = "Qualified Family Leave Wages:", Location = new Point(45, 150), AutoSize = true };
            FMLATotalLabel = new Label { Name = "FMLATotalLabel", Location = new Point(400, 150), AutoSize = true };
            Controls.Add(HTMLLabel1);
            Controls.Add(SickLeaveLabel);
            Controls.Add(SickLeaveTotalLabel);
            Controls.Add(FMLALabel);
            Controls.Add(FMLATotalLabel);
        }

        public override void OnShowNext()
        {
            decimal dSickLeaveTotal = AppAdapter.GetSickLeaveTotal();
            decimal dFMLATotal = AppAdapter.GetFMLATotal();
            SickLeaveTotalLabel.Text = dSickLeaveTotal.ToString("C");
            FMLATotalLabel.Text = dFMLATotal.ToString("C");
            if (dSickLeaveTotal == 0 && dFMLATotal == 0)
            {
                HTMLLabel1.Text = "Results<div style=\"margin: 20px 40px\">No qualified Sick Leave or Family Leave wages were paid in the selected period.</div>";
            }
            else
            {
                HTMLLabel1.Text = "Results<div style=\"margin: 20px 40px\">Report these amounts as qualified wages on Form 941 for the period. Click <b>Finish</b> to close the wizard.</div>";
            }
        }
    }
}
