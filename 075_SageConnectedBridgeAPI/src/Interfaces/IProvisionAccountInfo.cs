using System.Collections.Generic;
using Sage.ConnectedBridge.API.Interfaces;

namespace Sage.ConnectedBridge.API.Interfaces
{
    /// <summary>
    /// Full request for provisioning an account, covering the platform, storage, user, account,
    /// subscription, licences, business and product instance parts. Any member may be null, so each
    /// part must be checked before it is read.
    /// </summary>
    public interface IProvisionAccountInfo
    {
        /// <summary>
        /// Interface for serviceFabric.
        /// </summary>
        IServiceFabricInfo ServiceFabric { get; }

        /// <summary>
        /// Interface for sageDrive.
        /// </summary>
        ISageDriveInfo SageDrive { get; }

        /// <summary>
        /// Interface for User or Admin information.
        /// </summary>
        IUserInfo User { get; }

        /// <summary>
        /// Interface for account information.
        /// </summary>
        IAccountInfo Account { get; }

        /// <summary>
        ///  Interface for product subscription information.
        /// </summary>
        IProductSubscriptionInfo ProductSubscription { get; }

        /// <summary>
        /// List of IProductLicenseInfo
        /// </summary>
        IList<IProductLicenseInfo> ProductLicenses { get; }

        /// <summary>
        /// Interface for business information.
        /// </summary>
        IBusinessInfo Business { get; }

        /// <summary>
        /// Interface for product instance information.
        /// </summary>
        IProductInstanceInfo ProductInstance { get; }
    }
}
