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
        Both = 3
    }
}
