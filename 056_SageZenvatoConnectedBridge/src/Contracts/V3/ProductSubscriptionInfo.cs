using System.Linq;
using System.Text;
using Sage.ConnectedBridge.API.Interfaces;
using Sage.Zenvato.BusinessLogic.ApplicationLogic;
using Sage.Zenvato.BusinessLogic;
using Sage.Zenvato.Common;

namespace Sage.Zenvato.ConnectedBridge.Contracts.V3
{
    /// <summary>
    /// Implements IProductSubscriptionInfo to provide subscription info to FS when the user has signed in to Sage 50 and hooked to Connected Portal.
    /// </summary>
    class ProductSubscriptionInfo : IProductSubscriptionInfo
    {
        /// <summary>
        /// This is the subscriptionId. It's used to correlate license data with product subscription data.
        /// </summary>
        public virtual string ManagingAccountId { get { return this.BillingIdentifierForCustomer; } }

        /// <summary>
        /// This is the same as ManagingAccountId (There are two names in the API so that places that specifically need what we call subscriptionId, will have what they want, and by name.)
        /// </summary>
        public virtual string SubscriptionId { get { return this.ManagingAccountId; } }

        /// <summary>
        /// Indicates where this Sage 50 instance was purchased (or installed from). Examples: "internet" (set in the product on a build-by-build basis), "partner" (set on a CD-by-CD basis by partner address)
        /// Examples: "internet", "partner"
        /// </summary>
        public string Origin { get { return "internet"; } }

        /// <summary>
        /// This is the ID that (for accounting purposes) this product installation will be associated with in the back-end financial records.
        /// This is where the (utilization) revenue will be allocated. Could be a Sage or partner or customer (internal or external) accounting system ID.
        /// </summary>
        public virtual string BackOfficeId { get { return this.ManagingAccountId; } }

        /// <summary>
        /// Indicates the system to which we're sending the BackOfficeID.  For this project, this will tell us if the bill-for customer is a specific company name, or the customer's serial number.
        /// For internal use, the values need to be contants so we can depend on their being the same from build to build.
        /// </summary>
        public string BackOfficeSource { get { return ResourceManager.Instance.GetString("ConnectedBridgeBackOfficeSourceForV3"); } }

        /// <summary>
        /// This customerID, the shell company with which everything is associated (at Sage). It's the unaltered Sage serial number (filled out through the Registration form).
        /// Continues to be used internally for billing to Sage, but will eventually be translated from the variable-length serial number to a fixed-length unique identifier within the FS ecosystem.
        /// </summary>
        protected string BillingIdentifierForCustomer { get { return SerialNumberManager.Instance.CustomerID; } }

    }
}
