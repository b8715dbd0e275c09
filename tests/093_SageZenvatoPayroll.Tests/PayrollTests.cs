using Sage.Zenvato.DataTypes;
using Sage.Zenvato.Payroll.BusinessLogic;
using Xunit;

[Collection("TestCompany")]
public class PayrollTests
{
    // The payroll field name check the native setup calls (071 ValidPayrollFieldName /
    // CheckForReservedPayrollFieldName): a letter, then 1-10 letters, digits or '_'; names the
    // payroll keeps for its own benefits are refused for any other kind of field.
    [Fact]
    public void PayrollFieldNamesAreChecked()
    {
        Assert.True(PayrollField.ValidPayrollFieldName("Bonus_2"));
        Assert.False(PayrollField.ValidPayrollFieldName("2Bonus"));
        Assert.False(PayrollField.ValidPayrollFieldName("B"));
        Assert.False(PayrollField.ValidPayrollFieldName("Bonus-Pay"));
        Assert.False(PayrollField.ValidPayrollFieldName("BonusPayment1"));
        Assert.True(PayrollField.CheckForReservedName("ADOPT", PayrollBenefitType.Unassigned, PayrollFieldCategory.UserDefined));
        Assert.False(PayrollField.CheckForReservedName("Bonus_2", PayrollBenefitType.Unassigned, PayrollFieldCategory.UserDefined));
    }

    // A name another payroll field of the company already has (in any letter case) is a duplicate;
    // the field's own name is not.
    [Fact]
    public void APayrollFieldNameInUseIsADuplicate()
    {
        Assert.NotNull(PayrollField.IsFieldNameUsed("GROSS", 5));
        Assert.Null(PayrollField.IsFieldNameUsed("Gross", 1));
        Assert.Null(PayrollField.IsFieldNameUsed("Bonus_2", 5));
    }

    // The employee's state unemployment tax: its payroll field is found by category and tax type,
    // its formula (**SUI_EE for Georgia) is the company's tax table GASUI_EE of the current payroll
    // year 2026, and the employee's rate is read from it.
    [Fact]
    public void TheEmployeeTaxTableOfThePayrollYearGivesTheRate()
    {
        var tax = new EmployeePayrollTax(PayrollFieldCategory.StateAssignedTax, PayrollTaxType.SecondarySUI, "SUI_EE");
        Assert.Equal(5, tax.Index);
        string formula = tax.LoadFormula("**SUI_EE", "GA");
        Assert.Equal("LIMIT = 9500; PERCENT = ( 0.06 ); ANSWER = -PERCENT * LIMIT;", formula);
        Assert.Equal(0.06m, tax.DecodeValue(formula, "GA"));
    }

    // E-filing the payroll forms needs a payroll subscription: without entitlements (the licence
    // stand-in has none) the setup finds the company not registered, and keeps that answer.
    [Fact]
    public void WithoutAPayrollSubscriptionEFilingIsRefused()
    {
        Assert.False(PayrollSetupWizardUtils.EFileRegisterdState);
        Assert.Equal(0, PayrollSetupWizardStateData.Instance.GetIntegerValue("CompanyPolicy", "TaxRegisteredWithEFile", -1));
    }

    // The employee settings: custom field labels in use must be filled and differ; a faulty set is
    // refused before anything reaches the payroll defaults.
    [Fact]
    public void EmployeeSettingsRefuseDuplicateCustomLabels()
    {
        var settings = new EmployeeSettingsModel();
        settings.Load();
        settings.CustomFields[0].Enabled = settings.CustomFields[1].Enabled = true;
        settings.CustomFields[0].Label = "Shirt size";
        settings.CustomFields[1].Label = "SHIRT SIZE";
        var error = Assert.Throws<EmployeeSettingsModel.ValidationException>(() => settings.Save());
        Assert.Equal(EmployeeSettingsModel.ErrorCodes.DuplicateCustomField, error.errorCode);
        Assert.Equal(1, error.whichCustomField);
        Assert.False(Sage.Zenvato.BusinessLogic.PRDefaults.Instance.CustomFields[0].Enabled);
    }
}
