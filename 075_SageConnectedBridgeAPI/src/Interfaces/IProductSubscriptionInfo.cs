using System.Linq;

namespace Sage.ConnectedBridge.API.Interfaces
{
    /// <summary>
    /// Represents the information of IProductSubscription
    /// </summary>
    public interface IProductSubscriptionInfo
    {
        /// <summary>
        /// The account id you are adding a product subscription to.
        /// Account not found error will be returned if the account does not exist.
        /// </summary>
        string ManagingAccountId { get; }

        /// <summary>
        /// Unique identifier for Product Subscription.
        /// if the ProductSubscriptionId does not already exist, 4.0 will return a descriptive 
        /// error as no such product subscription exists.
        /// </summary>
        string SubscriptionId { get; }

        /// <summary>
        /// Origin only valid values for this are SBAC (SAGE_BUSINESS_ACCOUNTS) 
        /// and SAGEDRIVE (SageDrive).
        /// </summary>
        string Origin { get; }

        /// <summary>
        /// Unique identifier of the product subscription in the origin system.
        /// </summary>
        string BackOfficeId { get; }

        /// <summary>
        /// The origin system from which the product subscription was created. 
        /// This should be a published value.
        /// </summary>
        string BackOfficeSource { get; }
    }
}
