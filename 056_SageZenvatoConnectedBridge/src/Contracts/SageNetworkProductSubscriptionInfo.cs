using Sage.Zenvato.BusinessLogic;
using Sage.Zenvato.BusinessLogic.ApplicationLogic;
using Sage.Zenvato.Collaboration;
using Sage.Zenvato.Common;

namespace Sage.Zenvato.ConnectedBridge.Contracts
{
    /// <summary>
    /// Reference implementation of the IProductSubscriptionInfo interface 
    /// as defined in the Sage Common Model (SCM)
    /// </summary>
    internal class SageNetworkProductSubscriptionInfo : ProductSubscriptionInfo
    {
        /// <summary>
        /// The unique identifier for the end customer within the product's domain
        /// </summary>
        public override string ManagingAccountId
        {
            // These overrides only forward to the base values, so this subscription reports the
            // same account, subscription and back-office ids as the general product.
            get { return base.ManagingAccountId; }
        }

        /// <summary>
        /// A unique identifier for the product subscription within the product's domain.
        /// </summary>
        public override string SubscriptionId
        {
            // The base SubscriptionId equals ManagingAccountId, so the network subscription id is
            // the customer billing identifier.
            get { return base.SubscriptionId; }
        }

        /// <summary>
        /// For downstream billing the customer in the BO requires to be clearly identifiable
        /// the backOfficeId is what we will send to commerce to ID this customer later in the process.
        /// </summary>
        public override string BackOfficeId
        {
            // The base BackOfficeId is also ManagingAccountId, so all three ids are equal here.
            get { return base.BackOfficeId; }
        }

    }

}
