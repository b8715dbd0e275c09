/*
 * Specializes the provisioning payload for HR under the V3 contracts by replacing the
 * subscription, license and instance sections of ProvisionAccountInfo. All other sections and the
 * user data come unchanged from the base class, and each override builds a new object on every
 * read.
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

namespace Sage.Zenvato.ConnectedBridge.Contracts.V3
{
    internal class HRProvisionAccountInfo : ProvisionAccountInfo
    {
        public HRProvisionAccountInfo(User user) : base(user) { }
        public HRProvisionAccountInfo(string email, string username) : base(email, username) { }

        public override IProductSubscriptionInfo ProductSubscription
        {
            // Resolves to the V3 HRProductSubscriptionInfo, whose SubscriptionId appends the
            // company ID and a resource suffix.
            get { return new HRProductSubscriptionInfo(); }
        }

        public override IList<IProductLicenseInfo> ProductLicenses
        {
            get { return new List<IProductLicenseInfo> { new HRProductLicenseInfo() }; }
        }

        public override IProductInstanceInfo ProductInstance
        {
            get { return new HRProductInstanceInfo();  }
        }

    }

}
