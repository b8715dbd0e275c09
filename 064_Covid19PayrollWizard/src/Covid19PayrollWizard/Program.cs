using System;
using System.Windows.Forms;
using Covid19PayrollWizard.Wizard;

namespace Covid19PayrollWizard
{
    /// <summary>
    /// The wizard's start (missing from the first commit): the wizard form over the product adapter, run on its
    /// own (not embedded in the product: the adapter lists the companies from the product's open history).
    /// </summary>
    static class Program
    {
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.Run(new Covid19PayrollWizardForm(new Sage50Adapter.Sage50Adapter()));
        }
    }
}
