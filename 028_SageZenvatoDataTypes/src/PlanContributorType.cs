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
        Both = 2
    }
}
