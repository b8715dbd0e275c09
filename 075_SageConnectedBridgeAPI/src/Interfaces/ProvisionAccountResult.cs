using System;
using System.Collections.Generic;

namespace Sage.ConnectedBridge.API.Interfaces
{
    /// <summary>
    /// Result of provisioning an account, carrying every identifier it created or reused. All ids
    /// are nullable, so a caller must not assume any is set, especially when BridgeResult is not
    /// Success. ProductInstances and Auth are also left null unless filled in.
    /// </summary>
    public class ProvisionAccountResult : Result
    {
        /// <summary>
        /// The user's Guid identifier.
        /// </summary>
        public Guid? UserId { get; set; }

        /// <summary>
        /// The account's Guid identifier.
        /// </summary>
        public Guid? AccountId { get; set; }

        /// <summary>
        /// The business's Guid identifier.
        /// </summary>
        public Guid? BusinessId { get; set; }

        /// <summary>
        /// Represents the given product instance
        /// has an array of different product licenses.
        /// </summary>
        public List<V4ProductInstanceInfo> ProductInstances { get; set; }

        /// <summary>
        /// The Service Fabric Tenant Id.
        /// </summary>
        public Guid? TenantId { get; set; }

        /// <summary>
        /// The Service Fabric Product Instance Id.
        /// </summary>
        public Guid? ProductinstanceId { get; set; }

        /// <summary>
        /// Represents Auth codes.
        /// </summary>
        public AuthIds Auth { get; set; }

        /// <summary>
        /// The SageDrive dataset identifier.
        /// </summary>
        public Guid? DatasetIdentifier { get; set; }

        /// <summary>
        /// Unique identifier for Product Subscription. 
        /// If the ProductSubscriptionId does not already exist, 4.0 will return a descriptive 
        /// error as no such product subscription exists
        /// </summary>
        public Guid? ProductSubscriptionId { get; set; }
    }
}
