using Sage.Zenvato.DataTypes;

namespace Sage.Zenvato.Payroll.BusinessLogic
{
    /// <summary>
    /// The W-2 boxes of the amounts withheld and paid out (the "AP" boxes of the W-2 tax field
    /// assignment), as indexes into W2Defaults.W2Box.
    /// </summary>
    public static class AccountPayable
    {
        public enum AccountPayableW2BoxIndex
        {
            AllocatedTips = W2BoxIndex.W2_AllocatedTips,
            AdvanceEICPayment = W2BoxIndex.W2_AdvanceEIC,
            FederalIncomeTaxWithheld = W2BoxIndex.W2_FIT_Withheld,
            SocialSecurityTaxWithheld = W2BoxIndex.W2_FICA_Withheld,
            SocialSecurityTips = W2BoxIndex.W2_FICA_Tips,
            MedicareTaxWithheld = W2BoxIndex.W2_Medicare,
            NonqualifiedPlans = W2BoxIndex.W2_Nonqualified,
            DependentCareBenefits = W2BoxIndex.W2_Dependent_Care,
            StateIncomeTax = W2BoxIndex.W2_SIT_Withheld,
            LocalIncomeTax = W2BoxIndex.W2_LIT_Withheld,
        }
    }

    /// <summary>The contributor types of an FSA plan that leave no payroll field short.</summary>
    public static class UnavailablePayContributionTypes
    {
        /// <summary>No side of the plan is short of a free payroll field.</summary>
        public const PlanContributorType OFFHCA = PlanContributorType.Neither;
    }
}
