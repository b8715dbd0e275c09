/*
 * Specializes the provisioning payload for the network product by replacing the subscription,
 * license and instance sections of ProvisionAccountInfo with network versions. All other sections
 * and the user data come unchanged from the base class, and each override builds a new object on
 * every read.
 */
using System.Collections.Generic;
using Sage.ConnectedBridge.API.Interfaces;
using Sage.Zenvato.BusinessLogic;
using Sage.Zenvato.Collaboration;
using Sage.Zenvato.Common;
using System.Dynamic;
using System.Collections;
using System.Net.Http;
using Newtonsoft.Json;
using Sage.Zenvato.Licensing;

namespace Sage.Zenvato.ConnectedBridge.Contracts
{
    internal class SageNetworkProvisionAccountInfo : ProvisionAccountInfo
    {

        public SageNetworkProvisionAccountInfo(User user) : base(user) { }
        public SageNetworkProvisionAccountInfo(string email, string username) : base(email, username) { }

        public override IProductSubscriptionInfo ProductSubscription
        {
            get { return new SageNetworkProductSubscriptionInfo(); }
        }

        public override IList<IProductLicenseInfo> ProductLicenses
        {
            get { return new List<IProductLicenseInfo> { new SageNetworkProductLicenseInfo() }; }
        }

        public override IProductInstanceInfo ProductInstance
        {
            // The instance code matches the product code reported by the license in
            // ProductLicenses.
            get { return new SageNetworkProductInstanceInfo();  }
        }

    }

}
