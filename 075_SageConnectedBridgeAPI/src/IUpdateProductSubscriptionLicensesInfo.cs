using System;
using Sage.ConnectedBridge.API.Interfaces;

namespace Sage.ConnectedBridge.API
{
    /// <summary>
    /// Interface for updating the product subscriptions (API V4.0).
    /// </summary>
    public interface IUpdateProductSubscriptionLicensesInfo
    {
        /// <summary>
        /// The productsubscription Id.
        /// </summary>
        /// <example>a9590684-594b-443b-bbbd-c26510bebbcd</example>
        Guid? ProductSubscriptionId { get; }

        /// <summary>
        /// The license Id.
        /// </summary>
        Guid? ProductLicenseId { get; }

        /// <summary>
        /// The product code.
        /// </summary>   
        /// <example>PROD</example>
        string ProductCode { get; }

        /// <summary>
        /// The product license type.
        /// </summary>
        /// <example>PROD</example>
        string ProductLicenseType { get; }

        /// <summary>
        /// License expiration.
        /// </summary>
        /// <example>2021-03-12T11:25:30.2027916+00:00</example>
        DateTime Expires { get; }
    }
}
