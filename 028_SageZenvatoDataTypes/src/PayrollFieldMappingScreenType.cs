namespace Sage.Zenvato.DataTypes
{
    /// <summary>
    /// Values are explicit, from NotApplicable = 0 to W2Screen = 3.
    /// </summary>
    public enum PayrollFieldMappingScreenType
    {
        NotApplicable = 0,
        EmployeeScreen = 1,
        CompanyScreen = 2,
        W2Screen = 3,
        // Members the callers in 093 use; their values follow the highest above.
        CompanyTaxes = 4,
        EmployeeStateTaxes = 5,
    }
}
