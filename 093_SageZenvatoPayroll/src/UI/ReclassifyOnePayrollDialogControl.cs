using System.ComponentModel;

namespace Sage.Zenvato.Payroll.UI
{
    /// <summary>
    /// The reclassify utility as opened for payroll fields still unassigned (ReclassifyPayrollFactory's
    /// first step): the same grids, under its own title.
    /// </summary>
    [DesignTimeVisible(false)]
    public class ReclassifyOnePayrollDialogControl : ReclassifyPayrollDialogControl
    {
        public ReclassifyOnePayrollDialogControl(ReclassifyPayrollController controller)
            : base(controller)
        {
        }

        public override string DialogText
        {
            get { return "Reclassify Unassigned Payroll Fields"; }
            set { }
        }
    }
}
