namespace Sage.Zenvato.DataTypes
{
    /// <summary>
    /// NotApplicable is -1, unlike TaxContributorType where it is 0, so the two enums cannot be
    /// cast into each other directly.
    /// </summary>
    public enum PlanContributorType
    {
        NotApplicable = -1,
        EmployeeOnly = 0,
        CompanyOnly = 1,
        Both = 2,
        // Members the callers in 093 use: other names of the three above (aliases), and values of their own
        // following the highest above.
        BothCompanyAndEmployee = Both,
        Company = CompanyOnly,
        Company_And_Employee = Both,
        Company_Only = CompanyOnly,
        Dual = Both,
        EE = EmployeeOnly,
        ER = CompanyOnly,
        ER_EE = Both,
        Employee = EmployeeOnly,
        EmployeeAndCompany = Both,
        Employee_Only = EmployeeOnly,
        EmployerOnly = CompanyOnly,
        Invalid = 13,
        NONE = 14,
        Neither = 15,
        None = NONE,
        OnlyCompany = CompanyOnly,
        OnlyEmployee = EmployeeOnly,
        PayrollProfilePlanEmployee = EmployeeOnly,
        PayrollProfilePlanEmployeeAndEmployer = Both,
        PayrollProfilePlanEmployer = CompanyOnly,
        PayrollProfilePlanIncludesAllQualified = 21,
        Plan = 22,
        Undefined = 23,
    }
}
