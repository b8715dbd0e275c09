namespace Sage.Zenvato.DataTypes
{
    public enum TaxContributorType
    {
        /// <summary>
        /// NotApplicable is 0 here but -1 in PlanContributorType.
        /// </summary>
        NotApplicable = 0,
        EmployeeOnly= 1,
        CompanyOnly = 2,
        Both = 3,
        // Members the callers in 093 use; their values follow the highest above.
        Company = 4,
        CompanyAndEmployee = 5,
        Employee = 6,
        None = 7,
        Undefined = 8,
    }
}
