using System;

namespace Sage.ConnectedBridge.API.Interfaces
{
    /// <summary>
    /// Represents the information of ProductLicense.
    /// </summary>
    public interface IProductLicenseInfo
    {
        /// <summary>
        /// The product identifier.
        /// </summary>
        Guid? ProductId { get; }

        /// <summary>
        /// The product code of the relevant product.
        /// </summary>
        /// <example>SBCBM</example>
        string Product { get; }

        /// <summary>
        /// The product license type.
        /// </summary>
        /// <example>prem</example>
        string ProductLicenseType { get; }

        /// <summary>
        /// License expiration.
        /// </summary>
        /// <example>2019-09-01T14:25:30.2027916+00:00</example>
        DateTime Expires { get; }
    }
}
