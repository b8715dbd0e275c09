using System.Collections.Generic;
using System.Windows.Forms;
using Sage.Zenvato.UI;
using Sage.Zenvato.Payroll.BusinessLogic;
using Sage.Zenvato.Payroll.Properties;

namespace Sage.Zenvato.Payroll.UI
{
  /// <summary>
  /// W-2 Settings controller
  /// </summary>
  public class W2TaxFieldAssignmentController : AssignTaxFieldsController
  {
    private W2TaxFieldAssignementControl m_dialogControl;

    /// <summary>
    /// Default constructor
    /// </summary>
    /// <param name="owningform">The parent form</param>
    /// <param name="payrollSetupWizardController">The PayrollSetupWizardModel</param>
    public W2TaxFieldAssignmentController(Form owningform, PayrollSetupWizardController payrollSetupWizardController)
    {
      // The wizard controller argument is not stored or used; only the owning form reaches
      // Initialize.
      Initialize(owningform);
    }

    /// <summary>
    /// FIT Withheld assignment
    /// </summary>
    public int FederalIncomeTaxWithheldIndex
    {
      // Each index property reads and writes straight through to the model, so changes made here
      // are persisted only when Save is called.
      get { return ((W2TaxFieldAssignmentData)m_model).FederalIncomeTaxWithheldIndex; }
      set { ((W2TaxFieldAssignmentData)m_model).FederalIncomeTaxWithheldIndex = value; }
    }

    /// <summary>
    /// Social Security Tax Withheld assignment
    /// </summary>
    public int SocialSecurityTaxWithheldIndex
    {
      get { return ((W2TaxFieldAssignmentData)m_model).SocialSecurityTaxWithheldIndex; }
      set { ((W2TaxFieldAssignmentData)m_model).SocialSecurityTaxWithheldIndex = value; }
    }

    /// <summary>
    /// Medicare Tax Withheld Assignment
    /// </summary>
    public int MedicareTaxWithheldIndex
    {
      get { return ((W2TaxFieldAssignmentData)m_model).MedicareTaxWithheldIndex; }
      set { ((W2TaxFieldAssignmentData)m_model).MedicareTaxWithheldIndex = value; }
    }

    /// <summary>
    /// Social Security Tips Assignment 
    /// </summary>
    public int SocialSecurityTipsIndex
    {
      get { return ((W2TaxFieldAssignmentData)m_model).SocialSecurityTipsIndex; }
      set { ((W2TaxFieldAssignmentData)m_model).SocialSecurityTipsIndex = value; }
    }

    /// <summary>
    /// Allocated Tips Assignment
    /// </summary>
    public int AllocatedTipsIndex
    {
      get { return ((W2TaxFieldAssignmentData)m_model).AllocatedTipsIndex; }
      set { ((W2TaxFieldAssignmentData)m_model).AllocatedTipsIndex = value; }
    }

    /// <summary>
    /// Advanced EIC Assignment
    /// </summary>
    public int AdvanceEICPaymentsIndex
    {
      get { return ((W2TaxFieldAssignmentData)m_model).AdvanceEICPaymentsIndex; }
      set { ((W2TaxFieldAssignmentData)m_model).AdvanceEICPaymentsIndex = value; }
    }

    /// <summary>
    /// Dependent Care Benefits Assignment
    /// </summary>
    public int DependentCareBenefitsIndex
    {
      get { return ((W2TaxFieldAssignmentData)m_model).DependentCareBenefitsIndex; }
      set { ((W2TaxFieldAssignmentData)m_model).DependentCareBenefitsIndex = value; }
    }

    /// <summary>
    /// Nonqualified Plans Assignment
    /// </summary>
    public int NonqualifiedPlansIndex
    {
      get { return ((W2TaxFieldAssignmentData)m_model).NonqualifiedPlansIndex; }
      set { ((W2TaxFieldAssignmentData)m_model).NonqualifiedPlansIndex = value; }
    }

    /// <summary>
    /// State Income Tax Assignment
    /// </summary>
    public int StateIncomeTaxIndex
    {
      get { return ((W2TaxFieldAssignmentData)m_model).StateIncomeTaxIndex; }
      set { ((W2TaxFieldAssignmentData)m_model).StateIncomeTaxIndex = value; }
    }

    /// <summary>
    /// Local Income Tax Assignment
    /// </summary>
    public int LocalIncomeTaxIndex
    {
      get { return ((W2TaxFieldAssignmentData)m_model).LocalIncomeTaxIndex; }
      set { ((W2TaxFieldAssignmentData)m_model).LocalIncomeTaxIndex = value; }
    }

    /// <summary>
    /// Array to hold all of the assignable Box12 fields and their assigned tax field
    /// </summary>
    public List<W2Box12FieldModel> Box12Fields
    {
      // Returns the model's own list, so callers that add or edit entries change the model
      // directly.
      get { return ((W2TaxFieldAssignmentData)m_model).Box12Fields; }
    }

    /// <summary>
    /// Array to hold all of the assignable Box14 fields and their assigned tax field
    /// </summary>
    public List<W2Box14FieldModel> Box14Fields
    {
      get { return ((W2TaxFieldAssignmentData)m_model).Box14Fields; }
    }

    /// <summary>
    /// Shows the W-2 Settings dialog
    /// </summary>
    /// <param name="owningWindow">The parent window</param>
    public new void ShowDialog(IWin32Window owningWindow)
    {
      // A new control is built for each call and kept in the field so Validate can parent its
      // warning to the open dialog.
      m_dialogControl = new W2TaxFieldAssignementControl(this);

      using (PayrollSetupDialogView dlg = new PayrollSetupDialogView(m_dialogControl))
      {
        if (DialogResult.OK == dlg.ShowDialog(owningWindow))
        {
          // Values are copied back from the control only when the dialog closes with OK; Cancel
          // leaves the model and stored settings as they were.
          this.PullDataFromDialogControl(m_dialogControl);

          // Save runs after the pull so the stored settings reflect the user's edits rather than
          // the state before the dialog opened.
          this.Save();
        }
      }
    }

    /// <summary>
    /// This function will initialze the model associated with this controller and set the 
    /// datacontext of the form
    /// </summary>
    /// <param name="form">this form</param>
    protected override void Initialize(Form form)
    {
      base.Initialize(form);
      // Replaces whatever model the base class set up; every typed property casts m_model to
      // W2TaxFieldAssignmentData, so this assignment must stay after base.Initialize.
      m_model = new W2TaxFieldAssignmentData();
    }

    /// <summary>
    /// Saves the W-2 Settings for this client
    /// </summary>
    public virtual new void Save()
    {
      m_model.Save();
    }

    /// <summary>
    /// Validates the W-2 Field assignments.
    /// </summary>
    /// <returns>true if the assignments are valid, false otherwise</returns>
    public bool Validate()
    {
      List<W2FieldProblem> problems = new List<W2FieldProblem>();

      // IsValid may fill problems with several entries, but the message below uses only
      // problems[0]; the returned flag alone decides the result, so a false result with an empty
      // list returns false without any warning.
      bool result = ((W2TaxFieldAssignmentData)m_model).IsValid(ref problems);
      
      if (!result && problems.Count > 0)
      {
        // While multiple warnings are in fact returned, I only want to show one at a time
        // because a user may try to 'FIX' all of the problems at the same time and inadvertently
        // break something. Therefore, we just show the first error (in the case below)
        string msg = string.Empty;
        // Only the first problem is reported, so its order in the list decides which warning the
        // user sees; the others surface one by one on later validations.
        switch (problems[0].Type)
        {
          case W2FieldProblemType.BlankBox12FieldHasCode:
            msg = string.Format(Resources.AssignW2TaxFields_Error_EmptyFieldWithCode, problems[0].FieldDescription);
            break;
          case W2FieldProblemType.Box12FieldMissingCode:
            msg = string.Format(Resources.AssignW2TaxFields_Error_BlankCodeWithField, problems[0].FieldDescription);
            break;
          case W2FieldProblemType.DuplicateBox12FieldsSet:
            msg = string.Format(Resources.AssignW2TaxFields_Error_DuplicateBox12Code, problems[0].FieldDescription);
            break;
          // A problem type not listed here still returns false, but the user sees this fixed text
          // instead of a resource string.
          default:
            msg = "Unhandled error code specified.";
            break;
        }
        // m_dialogControl is set only in ShowDialog, so before the first dialog is shown the
        // warning gets a null owner.
        ZenvatoMessageBox.Show(m_dialogControl, 0x0, msg, MessageBoxIcon.Warning);
      }
      return result;
    }
  }
}
