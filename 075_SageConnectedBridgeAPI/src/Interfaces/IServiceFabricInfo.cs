using System;

namespace Sage.ConnectedBridge.API.Interfaces
{
    /// <summary>
    /// Interface for serverFabric information used for Service Fabric provision credentials.
    /// </summary>
    public interface IServiceFabricInfo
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
        /// Organization entity identifier for the service fabric instance configured 
        /// at the application level of the API.
        /// </summary>
        Guid? AuthOrganizationId { get; }

        /// <summary>
        /// Company entity identifier for the service fabric instance configured at the 
        /// application level of the API.
        /// </summary>
        Guid? AuthCompanyId { get; }

        /// <summary>
        /// The Country for the authorization specified.
        /// </summary>
        string AuthCountryCode { get; }
    }
}
