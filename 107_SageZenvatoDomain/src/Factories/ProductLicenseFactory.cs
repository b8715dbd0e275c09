using Sage.DALRONO.RALNONO.Framework.BusinessLogic;
using Sage.DALRONO.RALNONO.Framework.Common;

namespace Sage.Zenvato.Domain.Factories;

/// <summary>
/// ProductLicenseFactory Class Get Product License that used for API
/// </summary>
public class ProductLicenseFactory : FactoryBase
{
    internal ProductLicenseFactory(CompanyContext owningContext)
        : base(owningContext)
    {
    }
    /// <summary>
    /// Create Cpl context as API license-type for other API usage
    /// </summary>
    /// <param name="globalContext">Global context</param>
    /// <returns>Product license with Api license type</returns>
    public static ProductLicense CreateAPILicense(GlobalContextExternal globalContext)
    {
        // set host application to SBD, since API does not have acces to [IsZenvaToGlobal]  
        // HostApplication.IsZenvato is used in factory to know which ProductLicence type to load, API (false) or Zenvato(true) 
        // This means when using any Domain or API factories IsZenvato need to be set with False;
        HostApplication.IsZenvato = false;
        var apiProductLicense = ProductLicense.AcquireLicense(globalContext);
        return apiProductLicense;
    }
}
