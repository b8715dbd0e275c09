using System;

namespace Sage.ConnectedBridge.API.Interfaces
{
    /// <summary>
    /// Represents the information of a ProductLicense.
    /// </summary>
    public class ProductLicenseInfo : IProductLicenseInfo
    {
        /// <summary>
        /// The product identifier.
        /// </summary>
        public Guid? ProductId { get; set; }

        /// <summary>
        /// The product license type.
        /// </summary>
        public string ProductLicenseType { get; set; }

        /// <summary>
        /// License expiration.
        /// </summary>
        public DateTime Expires { get; set; }

        /// <summary>
        /// The product code of the relevant product.
        /// </summary>
        public string Product { get; set; }
    }
}
