namespace Sage.Zenvato.DataTypes
{
    /// <summary>
    /// ContactName is 0 and CompanyName is 1, by position.
    /// </summary>
    public enum NameToUseOnFormsType
    {
        ContactName,
        CompanyName,
        // Members the callers in 107 use; their values follow the highest above.
        Company = 2,
        PersonName = 3,
    }
}
