using System;
using System.Windows.Forms;
using Sage.Zenvato.BusinessLogic;
using Sage.Zenvato.DataTypes;
using Sage.Zenvato.UI;

namespace Sage.Zenvato.Payroll.UI
{
  public class ReclassifyPayrollFactory
  {
    /// <summary>
    /// Launches the Reclassify Utility if there are still old (PTW 1.0 .. 3.0) payroll fields 
    /// that needs to be upgraded to 1099, W2,... fields.
    /// 
    /// ACS v11.204: Also launches the Reclassify Payroll Fields Utility if there are any unassigned 
    /// payrollfields.
    /// </summary>
    /// <param name="owner">The parent form.</param>
    /// <returns>True to continue launching the Setup Utility; false to abort the process.</returns>
    public static bool StartWindow(IWin32Window owner)
    {
      bool continueLaunch = true;

      if (owner == null) 
      {
        throw new ArgumentNullException("owner", "Value is null");
      }

      if (DialogResult.OK == ReclassifyUnassignedPayrollFields(owner))
      {
        continueLaunch = RunReclassification(owner);
      }
      else
      {
        continueLaunch = false;
      }

      // Unlocked on every path that returns from here, whatever either utility returned. An
      // exception thrown by either utility skips this line.
      Company.Instance.Unlock();

      return continueLaunch;
    }

    public static bool RunReclassification(IWin32Window owner)
    {
        ReclassifyPayrollController payrollController = new ReclassifyPayrollController();
        if (!payrollController.GetSUAAccess())
        {
            // A false return here or below makes StartWindow report that setup should not
            // continue.
            return false;
        }

        // launch the Reclassify Utility for old PTW payroll fields

        // Launch the setup dialog.
        ReclassifyPayrollDialogControl uiControl = new ReclassifyPayrollDialogControl(payrollController);

        PayrollSetupDialogView setupDialogView =
          payrollController.Initialize(uiControl);

        if (setupDialogView == null)
        {
            return false;
        }
        setupDialogView.IsModal = true;
        setupDialogView.ShowInTaskbar = false;

        // What happens after the payroll is setup?
        DialogResult result = setupDialogView.ShowDialog(owner);
        // Access ends once the modal dialog closes, whatever the result, before any save is done.
        payrollController.EndSUAAccess();
        // end setup user access

        if (result == DialogResult.OK || result == DialogResult.Cancel)
        {
          // Was setup completed?

            if (payrollController.NeedToSaveToDB)
            {
                // if answer is OK then go ahead and save payroll setup data to database
                payrollController.Save();
            }

            // Read before Dispose, because the close choice is taken from the view.
            ReclassifyPayrollDialogControl.CloseAndShowWindows windowShowOnClose = ReclassifyPayrollController.WindowShowOnClose(setupDialogView);
            setupDialogView.Dispose();
            payrollController.Dispose();

            if (windowShowOnClose == ReclassifyPayrollDialogControl.CloseAndShowWindows.PayrollWizard)
            {
                // Both the Payroll Register and Paychecks access levels must be above 3 before the
                // upgrade wizard opens. If either is 3 or lower, the wizard is skipped without any
                // message.
                if ((int)CompanyContext.Instance.CurrentUser.GetAccessLevel(PermissionType.PayrollRegister) > 3 &&
                    (int)CompanyContext.Instance.CurrentUser.GetAccessLevel(PermissionType.Paychecks) > 3)
                {
                    ZenvatoWindowManager.LaunchWindowModal(DialogID.PayrollWizard, PayrollModuleOptions.PayrollUpgrade);
                }
            }
        }
        else
        {
          setupDialogView.Dispose();
          payrollController.Dispose();
        }
        // Any other dialog result still returns true; it only skips the save and the wizard.
        return true;
    }

    /// <summary>
    /// ACS v11.501
    /// </summary>
    public static DialogResult ReclassifyUnassignedPayrollFields(IWin32Window owner)
    {
      DialogResult dialogResult = DialogResult.OK;
      // With no unassigned fields, no dialog is shown and OK is returned.
      if (ReclassifyPayrollController.UnassignedPayrollFieldCount > 0)
      {
        ReclassifyPayrollController payrollController = new ReclassifyPayrollController();
        // Failing to get setup user access is reported as Cancel, which makes StartWindow skip the
        // second utility and return false.
        if (!payrollController.GetSUAAccess())
        {
          dialogResult = DialogResult.Cancel;
          return dialogResult;
        }

        // Launch the setup dialog.
        ReclassifyOnePayrollDialogControl uiControl =
          new ReclassifyOnePayrollDialogControl(payrollController);

        PayrollSetupDialogView setupDialogView = payrollController.Initialize(uiControl);

        if (setupDialogView == null)
        {
          // Returns OK when the dialog cannot be built, so StartWindow still goes on to the
          // old-field reclassification in that case.
          return dialogResult;
        }

        setupDialogView.IsModal = true;
        setupDialogView.ShowInTaskbar = false;

        // What happens after the payroll is setup?
        dialogResult = setupDialogView.ShowDialog(owner);
        payrollController.EndSUAAccess();
        setupDialogView.Dispose();
        payrollController.Dispose();
      }
      return dialogResult;
    }
  }
}
