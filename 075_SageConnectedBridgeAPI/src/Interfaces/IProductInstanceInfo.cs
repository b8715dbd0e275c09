using System;
using System.Collections.Generic;

namespace Sage.ConnectedBridge.API.Interfaces
{
    /// <summary>
    /// Product instance details shared by account and user provisioning. ProductCode holds the
    /// instance id for online products and the licence id for on-premise ones. Name must match the
    /// platform's product name exactly. ProductLicenses may be null.
    /// </summary>
    public interface IProductInstanceInfo
    {
        /// <summary>
        /// The Service Fabric/device product inforce name matching the product inforce list.
        /// This must match the product inforce/device name exactly to function correctly.
        /// The product Nmae is the title of the product.
        /// </summary>
        string Name { get; }

        /// <summary>
        /// The Service Fabric/device product inforce identifier.
        /// The property is unique to each service fabric device product.
        /// </summary>
        Guid? ProductId { get; }

        /// <summary>
        /// The Service Fabric/device tenant identifier.
        /// </summary>
        Guid? TenantId { get; }

        /// <summary>
        /// Id of the product. For online products this is the Product Instance Id but for on premise 
        /// products this is the License Id. For example, on premise products would be: 
        /// SAAS_5_BUS i.e. Sage Accounting.
        /// </summary>
        string ProductCode { get; }

        /// <summary>
        /// The product primary code of the instanced product.
        /// </summary>
        string PrimaryProductCode { get; }

        /// <summary>
        /// List of IProductLicenseInfo
        /// </summary>
        IList<IProductLicenseInfo> ProductLicenses { get; }
    }
}
