/*
 * Specializes the provisioning payload for payroll by replacing the subscription, license and
 * instance sections of ProvisionAccountInfo with payroll versions, while every other section comes
 * unchanged from the base class. The User, or the email and name pair, passed to either
 * constructor is handed straight to the base, which wraps it in a UserInfo.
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
    internal class PayrollProvisionAccountInfo : ProvisionAccountInfo
    {

        public PayrollProvisionAccountInfo(User user) : base(user) { }
        public PayrollProvisionAccountInfo(string email, string username) : base(email, username) { }

        public override IProductSubscriptionInfo ProductSubscription
        {
            get { return new PayrollProductSubscriptionInfo(); }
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
