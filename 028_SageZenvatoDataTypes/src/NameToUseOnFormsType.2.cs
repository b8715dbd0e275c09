namespace Sage.Zenvato.DataTypes
{
    /// <summary>
    /// ContactName is 0 and CompanyName is 1, by position.
    /// </summary>
    public enum NameToUseOnFormsType
    {
        ContactName,
        CompanyName,
    }
}
