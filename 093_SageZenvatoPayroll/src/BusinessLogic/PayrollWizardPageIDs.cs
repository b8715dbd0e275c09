namespace Sage.Zenvato.Payroll.BusinessLogic
{
    /// <summary>
    /// The payroll setup wizard's pages. A page's id is its index in the wizard's Pages (the order of
    /// PayrollSetupWizardView.InitializeComponent's AddRange), so the numbers follow that list: 27
    /// designer pages, 0 to 26 (a highest-page bookmark of 27 marks a finished setup).
    /// </summary>
    public enum PayrollWizardPageIDs
    {
        Home = 0,
        ChoosePayrollOptions = 1,
        ChooseOtherPayrollOptions = 2,
        EnterCompanyInformation = 3,
        PayTypes = 4,
        Test = 5,
        SetupBenefits = 6,
        Vacation = 7,
        Sick = 8,
        InsurancePlansIntro = 9,
        InsurancePlansType = 10,
        InsureancePlanDetail = 11,
        RetirementPlans = 12,
        RetirementPlansPg1 = 13,
        RetirementPlansPg2 = 14,
        FlexibleSpendingAccount1 = 15,
        FlexibleSpendingAccount2 = 16,
        GLAcctEmployee = 17,
        GLAcctCompany = 18,
        GLAcctSummary = 19,
        SetupTaxesSetupModePg1 = 20,
        SetupTaxesSetupModePg2 = 21,
        SetupTaxesEditMode = 22,
        FieldOrder = 23,
        NextSteps = 24,
        AssignTaxFieldMain = 25,
        Finished = 26,
    }

    /// <summary>
    /// Node values of the setup wizard's side navigation (PayrollSetupWizardNavigationListDefinition
    /// casts them to int): each is the id of the page the node opens.
    /// </summary>
    public enum PayrollSetupPath
    {
        CompanyHomePage = PayrollWizardPageIDs.Home,
        PayrollOptionsSetup = PayrollWizardPageIDs.ChoosePayrollOptions,
        CompanyInfoHomePage = PayrollWizardPageIDs.EnterCompanyInformation,
        PayTypes = PayrollWizardPageIDs.PayTypes,
        EmployeeBenefitsHomePage = PayrollWizardPageIDs.SetupBenefits,
        Vacation = PayrollWizardPageIDs.Vacation,
        SickTime = PayrollWizardPageIDs.Sick,
        Insurance = PayrollWizardPageIDs.InsurancePlansIntro,
        Retirement = PayrollWizardPageIDs.RetirementPlans,
        FSA = PayrollWizardPageIDs.FlexibleSpendingAccount1,
        GLAccounts = PayrollWizardPageIDs.GLAcctEmployee,
        CompanyGLAccounts = PayrollWizardPageIDs.GLAcctCompany,
        SummaryOfBenefits = PayrollWizardPageIDs.GLAcctSummary,
        SetupTaxes = PayrollWizardPageIDs.SetupTaxesSetupModePg1,
        SetupLocalTaxes = PayrollWizardPageIDs.SetupTaxesSetupModePg2,
        Summary = PayrollWizardPageIDs.NextSteps,
    }

    /// <summary>
    /// Node values of the edit-mode navigation (PayrollSetupEditNavigationListDefinition assigns
    /// them to NodeDefinition.Value, an int): the ids of the pages the nodes open.
    /// </summary>
    public static class PSW_NavigationListEnum
    {
        public const int Home = (int)PayrollWizardPageIDs.Home;
        public const int PayrollOptions = (int)PayrollWizardPageIDs.ChoosePayrollOptions;
        public const int CompanyInformation = (int)PayrollWizardPageIDs.EnterCompanyInformation;
        public const int PayTypes = (int)PayrollWizardPageIDs.PayTypes;
        public const int Benefits = (int)PayrollWizardPageIDs.SetupBenefits;
        public const int Vacation = (int)PayrollWizardPageIDs.Vacation;
        public const int SickTime = (int)PayrollWizardPageIDs.Sick;
        public const int InsurancePlans = (int)PayrollWizardPageIDs.InsurancePlansIntro;
        public const int RetirementPlans = (int)PayrollWizardPageIDs.RetirementPlans;
        public const int FlexibleSpendingAccounts = (int)PayrollWizardPageIDs.FlexibleSpendingAccount1;
        public const int GLAccountsEmployee = (int)PayrollWizardPageIDs.GLAcctEmployee;
        public const int GLAccountsCompany = (int)PayrollWizardPageIDs.GLAcctCompany;
        public const int SummaryOfBenefits = (int)PayrollWizardPageIDs.GLAcctSummary;
        public const int Taxes = (int)PayrollWizardPageIDs.SetupTaxesEditMode;
        public const int FieldOrder = (int)PayrollWizardPageIDs.FieldOrder;
        public const int SetupComplete = (int)PayrollWizardPageIDs.NextSteps;
        public const int AssignTaxFields = (int)PayrollWizardPageIDs.AssignTaxFieldMain;
    }

    /// <summary>Which of the setup model's lists a wizard page is bound to (PayrollSetupWizardModel.SetModelType).</summary>
    public enum PayrollWizardDataSource
    {
        CompanyPolicy,
        HourlyPayTypes,
        SalaryPayTypes,
        Vacation,
        SickTime,
        Insurance,
        Retirements,
        FSAPlans,
        GLAccountEmployee,
        GLAccountCompany,
        BenefitSummary,
        TaxSetup,
    }

    /// <summary>Whether a benefit page creates a new benefit or edits an existing one.</summary>
    public enum PayrollBenefitMode
    {
        Create,
        Edit,
    }

    /// <summary>The basis of an accrual's hours (VacationSickUtils).</summary>
    public enum HoursBasisType
    {
        PerPayPeriod,
        PerYear,
    }

    /// <summary>What is wrong with a W-2 box 12 field assignment (W2Box12FieldModel, W2TaxFieldAssignmentController).</summary>
    public enum W2FieldProblemType
    {
        Box12FieldMissingCode,
        BlankBox12FieldHasCode,
        DuplicateBox12FieldsSet,
    }

    /// <summary>
    /// What every part of the setup wizard's model does: created, loaded from the company, saved for
    /// later (the wizard left midway), finished, deleted.
    /// </summary>
    public interface IPayrollSetupWizard
    {
        bool Create();
        bool Load();
        bool SaveForLater(bool singletonsSavedByParent);
        bool Finish(bool singletonsSavedByParent);
        void Delete(bool singletonsUpdatedByParent);
        void PrepareForSaveForLater(Sage.Zenvato.BusinessLogic.TaxInfoDefaults taxinfo, ref bool stopSave);
    }

    /// <summary>A list of the wizard's model whose current item a page is bound to.</summary>
    public interface IPayrollSetupWizardCollection
    {
        bool PayrollFieldExists(string payrollFieldName);
        void SetCurrentDataSource(PayrollWizardDataSource payrollDataSource, string payrollFieldName);
        Sage.DALRONO.RALNONO.Framework.BusinessLogic.ValidatingComponent Current { get; }
    }
}

namespace Sage.Zenvato.Payroll.BusinessLogic
{
    /// <summary>How the company runs payroll (CompanyPolicy.PayrollOption).</summary>
    public enum PayrollOptionType
    {
    }

    /// <summary>The in-house option (CompanyPolicy.PayrollInHouseOption; a new policy takes the tax update service).</summary>
    public enum PayrollInHouseOptionType
    {
        InHouseWithTaxUpdateService,
    }
}
