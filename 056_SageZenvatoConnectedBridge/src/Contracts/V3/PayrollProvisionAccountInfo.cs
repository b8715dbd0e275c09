/*
 * Specializes the provisioning payload for payroll under the V3 contracts, replacing the
 * subscription, license and instance sections of ProvisionAccountInfo. The user data and every
 * other section come from the base class unchanged, and each override builds a new object on each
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
    internal class PayrollProvisionAccountInfo : ProvisionAccountInfo
    {

        public PayrollProvisionAccountInfo(User user) : base(user) { }
        public PayrollProvisionAccountInfo(string email, string username) : base(email, username) { }

        public override IProductSubscriptionInfo ProductSubscription
        {
            // Shares the V3 HRProductSubscriptionInfo type with the V3 HR variant, so
            // SubscriptionId carries the company ID and the PriteBex suffix.
            get { return new HRProductSubscriptionInfo(); }
        }

        public override IList<IProductLicenseInfo> ProductLicenses
        {
            get { return new List<IProductLicenseInfo> { new PayrollProductLicenseInfo() }; }
        }

        public override IProductInstanceInfo ProductInstance
        {
            get { return new PayrollProductInstanceInfo(); }
        }
    }

}
