using System;
using System.Collections.Generic;
using Sage.ConnectedBridge.API.Interfaces;

namespace Sage.ConnectedBridge.API
{
    /// <summary>
    /// Interface for updating the product subscriptions (API V4.0).
    /// </summary>
    public interface IV2UpdateProductSubscriptionLicensesInfo
    {
        /// <summary>
        /// The application name for use by Service Fabric.
        /// </summary>
        string Application { get; }

        /// <summary>
        /// The service fabric inforce version this is configured to provision.
        /// </summary>
        string Version { get; }

        /// <summary>
        /// The auth provider being used, OAUTH is NOT supported for service fabric.
        /// Service Fabric requires 'IAPPLICATION'.
        /// </summary>
        string Provider { get; }

        /// <summary>
        /// The user data for use by Service Fabric.
        /// </summary>
        string LicenseData { get; }

        /// <summary>
        /// List of IUpdateProductSubscriptionLicensesInfo
        /// </summary>
        IList<IUpdateProductSubscriptionLicensesInfo> ProductLicences { get; }
    }
}
