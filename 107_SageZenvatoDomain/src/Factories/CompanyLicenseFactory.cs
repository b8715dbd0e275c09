namespace Sage.Zenvato.Domain.Factories
{
    /// <summary>
    /// Represents a factory class for <see cref="Sage.Zenvato.Domain.Entities.CompanyLicense"/> objects.
    /// </summary>
    public class CompanyLicenseFactory
    {
    }
}
