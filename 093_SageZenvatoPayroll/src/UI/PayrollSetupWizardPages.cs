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
        public static string GetDisplayTextFromPlanName(string planName)
        {
            return planName;
        }

        public void DeleteFSAPlan(string planName)
        {
        }
    }

    /// <summary>Base of the insurance plan pages.</summary>
    [DesignTimeVisible(false)]
    public class BaseInsuranceTypePageControl : PayrollSetupWizardBasePageControl
    {
        public static string GetDisplayTextFromPlan(string planName, Sage.Zenvato.DataTypes.PayrollBenefitType benefitType)
        {
            return planName;
        }
    }
}
