/*
 * Wizard page that offers to run the payroll setup wizard and shows a review note only once that
 * wizard has been launched from here. A private flag records the launch. The button handler sets
 * the flag and reveals the note, and the public method reports the flag.
 */
using System;
using System.Windows.Forms;
using Sage.Zenvato.InterOp.Managed;

namespace Sage.Zenvato.Import.QuickBooks.UI
{
    [System.ComponentModel.DesignTimeVisible(false)]
    public partial class SetupEmployeesAndPayrollPageControl : BasePageControl
    {
        //****************************************************************
        //                         Constructor
        //****************************************************************
        public SetupEmployeesAndPayrollPageControl()
        {
            InitializeComponent();
            // Field initializers run before this body, so the flag is always false here and the
            // note always starts hidden.
            if (!PayrollSetupWizardLaunched())
            {
                pboReviewEmployeeNote.Visible = false;
                lblReviewEmployeeNote.Visible = false;
            }
        }

        //****************************************************************
        //                         Event Handling
        //****************************************************************
        private void btnSetupEmpsPayroll_Click(object sender, EventArgs e)   
        {
            // The flag stays true for the page's lifetime because nothing in this class resets it,
            // so later clicks launch the wizard again without changing it.
            m_payrollSetupLaunched = true;
            LaunchUnmanagedWindow.LaunchPayrollSetupWizard(new string[] { String.Empty }, true);
            pboReviewEmployeeNote.Visible = true;
            lblReviewEmployeeNote.Visible = true;
        }

        //****************************************************************
        //                         Public Property Procedures
        //****************************************************************
        public bool PayrollSetupWizardLaunched()
        {
            return m_payrollSetupLaunched;
        }

        //****************************************************************
        //                         Private Members
        //****************************************************************        
        private bool m_payrollSetupLaunched = false;
    }
}
