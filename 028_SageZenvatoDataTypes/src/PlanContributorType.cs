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
        // Members the callers in 093 use; their values follow the highest above.
        BothCompanyAndEmployee = 3,
        Company = 4,
        Company_And_Employee = 5,
        Company_Only = CompanyOnly,
        Dual = 6,
        EE = 7,
        ER = 8,
        ER_EE = 9,
        Employee = 10,
        EmployeeAndCompany = 11,
        Employee_Only = EmployeeOnly,
        EmployerOnly = 12,
        Invalid = 13,
        NONE = 14,
        Neither = 15,
        None = NONE,
        OnlyCompany = 16,
        OnlyEmployee = 17,
        PayrollProfilePlanEmployee = 18,
        PayrollProfilePlanEmployeeAndEmployer = 19,
        PayrollProfilePlanEmployer = 20,
        PayrollProfilePlanIncludesAllQualified = 21,
        Plan = 22,
        Undefined = 23,
    }
}
