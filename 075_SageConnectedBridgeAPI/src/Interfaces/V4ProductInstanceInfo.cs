using System;
using System.Collections.Generic;

namespace Sage.ConnectedBridge.API.Interfaces
{
    /// <summary>
    /// Settable form of IProductInstanceInfo returned in ProvisionAccountResult.ProductInstances.
    /// ProductLicenses holds the interface type, so its items can be any IProductLicenseInfo, such
    /// as ProductLicenseInfo.
    /// </summary>
    public class V4ProductInstanceInfo : IProductInstanceInfo
    {
        /// <summary>
        /// The Service Fabric/device product inforce identifier.
        /// The property is unique to each service fabric device product.
        /// </summary>
        public Guid? ProductId { get; set; }

        /// <summary>
        /// The Service Fabric/device tenant identifier.
        /// </summary>
        public Guid? TenantId { get; set; }

        /// <summary>
        /// Id of the product. For online products this is the Product Instance Id but for on premise 
        /// products this is the License Id. For example, on premise products would be: 
        /// SAAS_5_BUS i.e. Sage Accounting.
        /// </summary>
        public string ProductCode { get; set; }

        /// <summary>
        /// The Service Fabric/device product name matching the product inforce list.
        /// This must match the product inforce/device name exactly to function correctly.
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// List of IProductLicenseInfo
        /// </summary>
        public IList<IProductLicenseInfo> ProductLicenses { get; set; }
        /// <summary>
        /// Explicit implementation, so PrimaryProductCode is reachable only through an
        /// IProductInstanceInfo reference and has no setter on this class.
        /// </summary>
        string IProductInstanceInfo.PrimaryProductCode { get; }
    }
}
