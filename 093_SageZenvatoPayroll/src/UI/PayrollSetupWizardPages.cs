using System;
using System.ComponentModel;
using Sage.Zenvato.Payroll.BusinessLogic;

// The payroll setup wizard's pages that PayrollSetupWizardView.GetPageControlInternal creates and its
// files name; their layouts (designer code and resources) are not in the repo, so each page holds only
// what its callers use and walks through the base page's behaviour (bound to the wizard's controller,
// validated on Next, its place in the side navigation).
namespace Sage.Zenvato.Payroll.UI
{
    /// <summary>Which benefit error a page reports (PayrollSetupWizardView.OnBenefitException).</summary>
    public enum ExceptionType
    {
    }

    public delegate void BenefitHandler(object sender, BenefitArgs args);

    /// <summary>A window that reports its use under a category name (setup and edit apart).</summary>
    public interface IPepTracking
    {
        string CategoryName { get; }
    }

    [DesignTimeVisible(false)]
    public class HomePageControl : PayrollSetupWizardBasePageControl { }

    [DesignTimeVisible(false)]
    public class NextStepsPageControl : PayrollSetupWizardBasePageControl { }

    [DesignTimeVisible(false)]
    public class FieldOrderPageControl : PayrollSetupWizardBasePageControl { }

    [DesignTimeVisible(false)]
    public class GLAccountEmployeePageControl : PayrollSetupWizardBasePageControl { }

    [DesignTimeVisible(false)]
    public class ChoosePayrollOptionsCompanyInformationPageControl : PayrollSetupWizardBasePageControl { }

    [DesignTimeVisible(false)]
    public class ChooseOtherPayrollOptionsPageControl : PayrollSetupWizardBasePageControl { }

    [DesignTimeVisible(false)]
    public class InsuranceIntroPageControl : PayrollSetupWizardBasePageControl { }

    [DesignTimeVisible(false)]
    public class EditInsuranceIntroPageControl : PayrollSetupWizardBasePageControl { }

    [DesignTimeVisible(false)]
    public class InsuranceTypePageControl : BaseInsuranceTypePageControl { }

    [DesignTimeVisible(false)]
    public class EditInsuranceTypePageControl : BaseInsuranceTypePageControl { }

    [DesignTimeVisible(false)]
    public class FlexibleSpendingAccountPage1Control : BaseFSAPlanPageControl { }

    [DesignTimeVisible(false)]
    public class EditFSAPlanIntroPageControl : BaseFSAPlanPageControl { }

    [DesignTimeVisible(false)]
    public class FlexibleSpendingAccountPage2Control : PayrollSetupWizardBasePageControl { }

    [DesignTimeVisible(false)]
    public class SetupPayrollTaxesControl : PayrollSetupWizardBasePageControl { }

    [DesignTimeVisible(false)]
    public class SetupPayrollTaxesControlPg2 : PayrollSetupWizardBasePageControl { }

    [DesignTimeVisible(false)]
    public class SetupPayrollTaxesEditModeControl : PayrollSetupWizardBasePageControl { }

    [DesignTimeVisible(false)]
    public class PayTypesPageControl : PayrollSetupWizardBasePageControl { }

    [DesignTimeVisible(false)]
    public class AssignTaxFieldsMainPageConttrol : PayrollSetupWizardBasePageControl
    {
        public AssignTaxFieldsMainPageConttrol(PayrollSetupWizardController controller)
        {
            SetController(controller);
        }
    }

    /// <summary>The vacation and the sick-time accrual pages (one control, two kinds).</summary>
    [DesignTimeVisible(false)]
    public class VacationSickPageControl : PayrollSetupWizardBasePageControl
    {
        public enum PageType
        {
            Vacation,
            Sick,
        }

        private readonly PageType m_pageType;

        public VacationSickPageControl(PageType pageType)
        {
            m_pageType = pageType;
        }
    }

    /// <summary>
    /// The benefits page: the benefits the user picks there add their pages to the wizard, and the pages
    /// that depend on a benefit listen to BenefitsSelectedAlterNavBar to show their navigation node.
    /// </summary>
    [DesignTimeVisible(false)]
    public class SetupBenefitsPageControl : PayrollSetupWizardBasePageControl
    {
        [Flags]
        public enum BenefitSelectedFlags
        {
            None = 0,
            Retirement = 1,
            BenefitSummary = 2,
        }

        public delegate void BenefitsSelectedAlterNavBarHandler(BenefitSelectedFlags benefitSelections);

        public event BenefitsSelectedAlterNavBarHandler BenefitsSelectedAlterNavBar;

        /// <summary>Adds the chosen benefits (the "add another benefit" choice of the summary page).</summary>
        public void AddNewBenefitChoices(BenefitSelectedFlags benefitSelections)
        {
            if (BenefitsSelectedAlterNavBar != null)
                BenefitsSelectedAlterNavBar(benefitSelections | BenefitSelectedFlags.BenefitSummary);
        }
    }

    /// <summary>Base of the FSA/HSA plan pages.</summary>
    [DesignTimeVisible(false)]
    public class BaseFSAPlanPageControl : PayrollSetupWizardBasePageControl
    {
        /// <summary>The text a plan shows in the wizard's lists: its payroll field name.</summary>
        public static string GetDisplayTextFromPlanName(string planName)
        {
            return planName;
        }

        /// <summary>
        /// The page's own part of deleting a plan from the benefits summary (which then deletes the plan):
        /// these pages add no page or navigation node per plan, so they have nothing of their own to drop.
        /// </summary>
        public void DeleteFSAPlan(string planName)
        {
        }
    }

    /// <summary>Base of the insurance plan pages.</summary>
    [DesignTimeVisible(false)]
    public class BaseInsuranceTypePageControl : PayrollSetupWizardBasePageControl
    {
        /// <summary>The text a plan shows in the wizard's lists: its payroll field name.</summary>
        public static string GetDisplayTextFromPlan(string planName, Sage.Zenvato.DataTypes.PayrollBenefitType benefitType)
        {
            return planName;
        }
    }
}

namespace Sage.Zenvato.Payroll.UI
{
    /// <summary>The second page of a retirement plan (setup and edit forms), as its first page sets it up.</summary>
    public interface IRetirementPageControlPg2
    {
        RetirementPageControlPg1 ParentRetirementPg1 { get; set; }
        string PlanName { get; set; }
    }

    /// <summary>
    /// The retirement plan page's choice of who contributes (employee, company or both) and the company's
    /// contribution amount; the company's part can be switched off.
    /// </summary>
    [DesignTimeVisible(false)]
    public class ContributorSelection : System.Windows.Forms.UserControl
    {
        public Sage.Zenvato.DataTypes.PlanContributorType ContributorType { get; set; }

        public decimal CompanyContributionAmount { get; set; }

        public bool EnableCompanyContribution { get; set; }
    }
}

namespace Sage.Zenvato.Payroll.UI
{
    /// <summary>The page of what a benefit's contributions take off the adjusted gross (a retirement plan's next page).</summary>
    [DesignTimeVisible(false)]
    public class AdjustedGrossPageControl : PayrollSetupWizardBasePageControl
    {
        private readonly Sage.Zenvato.DataTypes.PayrollBenefitType m_benefitType;
        private readonly string m_planName;

        public AdjustedGrossPageControl(Sage.Zenvato.DataTypes.PayrollBenefitType benefitType, Sage.Zenvato.DataTypes.PlanContributorType contributorType, string planName)
        {
            m_benefitType = benefitType;
            m_planName = planName;
            ContributorType = contributorType;
            UniquePageName = planName + "AdjGross";
        }

        public Sage.Zenvato.DataTypes.PlanContributorType ContributorType { get; set; }
    }

    /// <summary>
    /// The summary page's "add another benefit" dialog: the benefits ticked on OK are the selection.
    /// </summary>
    public class AddBenefitView : System.Windows.Forms.Form
    {
        private readonly System.Windows.Forms.CheckBox m_retirement = new System.Windows.Forms.CheckBox();

        public AddBenefitView(PayrollSetupWizardController controller)
        {
            Text = "Add Benefit";
            FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            MinimizeBox = MaximizeBox = ShowInTaskbar = false;
            ClientSize = new System.Drawing.Size(260, 90);
            m_retirement.Text = "Retirement plan";
            m_retirement.Location = new System.Drawing.Point(12, 12);
            m_retirement.AutoSize = true;
            System.Windows.Forms.Button ok = new System.Windows.Forms.Button { Text = "OK", DialogResult = System.Windows.Forms.DialogResult.OK, Location = new System.Drawing.Point(92, 56) };
            System.Windows.Forms.Button cancel = new System.Windows.Forms.Button { Text = "Cancel", DialogResult = System.Windows.Forms.DialogResult.Cancel, Location = new System.Drawing.Point(173, 56) };
            AcceptButton = ok;
            CancelButton = cancel;
            Controls.AddRange(new System.Windows.Forms.Control[] { m_retirement, ok, cancel });
        }

        public SetupBenefitsPageControl.BenefitSelectedFlags BenefitSelection
        {
            get { return m_retirement.Checked ? SetupBenefitsPageControl.BenefitSelectedFlags.Retirement : SetupBenefitsPageControl.BenefitSelectedFlags.None; }
        }
    }

    /// <summary>The user's payroll tax tables and formulas window (opened to create a formula); its layout is not in the repo.</summary>
    public class UserTaxTableView : System.Windows.Forms.Form
    {
        private Sage.Zenvato.DataTypes.FormulaClassification m_defaultFormulaType;

        /// <summary>The kind of formula the window offers first when it opens.</summary>
        public void SetOnShownDefaultFormulaType(Sage.Zenvato.DataTypes.FormulaClassification formulaType)
        {
            m_defaultFormulaType = formulaType;
        }
    }

    /// <summary>Shows the formulas a retirement plan's company and employee fields use.</summary>
    public class CurrentFormulaView : System.Windows.Forms.Form
    {
        public enum ViewType
        {
            Standard,
        }

        public CurrentFormulaView(ViewType viewType, bool editable, string companyFormula, string employeeFormula)
        {
            FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            MinimizeBox = MaximizeBox = ShowInTaskbar = false;
            ClientSize = new System.Drawing.Size(300, 90);
            System.Windows.Forms.Label company = new System.Windows.Forms.Label { Text = companyFormula, Location = new System.Drawing.Point(12, 12), AutoSize = true };
            System.Windows.Forms.Label employee = new System.Windows.Forms.Label { Text = employeeFormula, Location = new System.Drawing.Point(12, 34), AutoSize = true };
            System.Windows.Forms.Button ok = new System.Windows.Forms.Button { Text = "OK", DialogResult = System.Windows.Forms.DialogResult.OK, Location = new System.Drawing.Point(213, 58) };
            AcceptButton = ok;
            Controls.AddRange(new System.Windows.Forms.Control[] { company, employee, ok });
        }
    }
}
