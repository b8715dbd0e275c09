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
    internal class HRProductSubscriptionInfo : ProductSubscriptionInfo
    {
        /// <summary>
        /// The unique identifier for the end customer within the product's domain
        /// </summary>
        public override string ManagingAccountId
        {
            get { return base.ManagingAccountId; }
        }

        /// <summary>
        /// A unique identifier for the product subscription within the product's domain.
        /// </summary>
        public override string SubscriptionId
        {
            get 
            {
                return base.SubscriptionId;
            }
        }

        /// <summary>
        /// For downstream billing the customer in the BO requires to be clearly identifiable
        /// the backOfficeId is what we will send to commerce to ID this customer later in the process.
        /// </summary>
        public override string BackOfficeId
        {
            get { return base.BackOfficeId; }
        }

    }
}
