using Sage.Zenvato.DataTypes;
using Sage.Zenvato.Payroll.BusinessLogic;
using Xunit;

[Collection("TestCompany")]
public class PayrollSetupModelTests
{
    // A new retirement plan (no payroll fields yet) whose contribution is by formula, with no formula
    // name given, is checked before saving: for an employee plan and for a company only plan the check
    // answers instead of failing.
    [Fact]
    public void ANewFormulaRetirementPlanIsCheckedBeforeSaving()
    {
        var plan = new RetirementPlan(new PayrollSetupWizardModel(), "401K", PayrollBenefitType.RetirementPlan401K);
        plan.Create();
        plan.PlanContributorType = PlanContributorType.Employee;
        plan.BaseForEmployeeContributionType = BaseForEmployeeContributionType.EnterFormula;
        string field = null;
        Assert.Equal(RetirementPlan.ValidationError.Ok, plan.IsOkToSave(ref field));

        plan.PlanContributorType = PlanContributorType.Company;
        plan.BaseForCompanyContributionType = BaseForCompanyContributionType.EnterFormula;
        Assert.Equal(RetirementPlan.ValidationError.Ok, plan.IsOkToSave(ref field));
    }

    // The payroll tax being set up (the employee's state unemployment tax) is marked complete when
    // the wizard completes or saves it.
    [Fact]
    public void ThePayrollTaxBeingSetUpIsMarkedComplete()
    {
        var model = new PayrollSetupWizardModel();
        var taxes = new PayrollTaxList(model);
        taxes.Add(new PayrollTax(model, PayrollFieldCategory.StateAssignedTax, PayrollTaxType.SecondarySUI, TaxContributorType.EmployeeOnly, "SUI_EE", "SUI_ER"));
        taxes.CurrentPayrollTax.TaxContributorType = TaxContributorType.EmployeeOnly;
        taxes.MarkPayrollTaxComplete();
        Assert.True(taxes.CurrentPayrollTax.IsCompleted);
    }

    // The insurance plan being edited stays the current one when a plan listed before it is deleted,
    // and when incomplete plans listed before it are removed.
    [Fact]
    public void TheInsurancePlanBeingEditedStaysCurrentWhenAnEarlierPlanGoes()
    {
        var model = new PayrollSetupWizardModel();
        var plans = new InsurancePlanList(model);
        foreach (string name in new[] { "Dental", "Vision", "Life", "Medical" })
            plans.List.Add(new InsurancePlan(model, name));
        plans.List[3].IsCompleted = true;
        plans.SetCurrentInsurancePlanTo("Medical");

        plans.DeletePlan("Dental");
        Assert.Equal("Medical", plans.CurrentInsurancePlan.Name);

        plans.RemoveIncompleteInsurancePlans(false);
        Assert.Equal("Medical", plans.CurrentInsurancePlan.Name);
    }

    // The federal income tax field shown in the W-2's federal income tax withheld box: saving the
    // tax found by its category keeps the field in that box.
    [Fact]
    public void SavingATaxKeepsItsFieldOnTheW2()
    {
        var w2 = Sage.Zenvato.BusinessLogic.W2Defaults.Instance;
        w2.W2Box[(int)W2BoxIndex.W2_FIT_Withheld] = 2;
        try
        {
            var tax = new EmployeePayrollTax(PayrollFieldCategory.TaxFederal, PayrollTaxType.FederalIncome, "Fed_Income");
            Assert.Equal(2, tax.Index);
            tax.SaveForLater(true);
            Assert.Equal((int)W2BoxIndex.W2_FIT_Withheld, w2.GetW2ForPayrollFieldIndex(2));
        }
        finally
        {
            w2.Load();
        }
    }
}
