using Sage.Zenvato.UI.Controls;

namespace Sage.Zenvato.Payroll.UI
{
    // The wizard's pages pull their bound values through the controller's binding agent (BasePageControl.PullDataFromBoundObjects).
    public partial class PayrollSetupWizardController : IBindingWizardController
    {
    }
}
