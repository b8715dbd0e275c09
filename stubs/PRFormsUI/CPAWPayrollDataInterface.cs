// Stands in for PRForms.CPAWPayrollDataInterface, the payroll data interface object of the native
// host program's payroll tax-forms module (C++/CLI, not in the repository). The real object opens
// the purchase page for the full payroll solutions and the host's help system; this one keeps
// each request, in order, so the program runs and what the dialog asked for can be seen.
using System.Collections.Generic;

namespace PRForms
{
    public class CPAWPayrollDataInterface
    {
        public List<string> Requests { get; } = new List<string>();

        public void PRFormsOpenFullPRSolutions()
        {
            Requests.Add("OpenFullPRSolutions");
        }

        public void PRFormsHelp(int hwnd, int helpId)
        {
            Requests.Add("Help " + helpId);
        }
    }
}
