/*
 * Assembles the payload for provisioning an account: one UserInfo built at construction plus
 * service fabric, Sage Drive, account, business, subscription, license and instance sections, each
 * created fresh whenever its property is read. Only the subscription, license and instance
 * properties are virtual, and the HR, payroll and network subclasses override just those three.
 * Because sections are rebuilt per read, they reflect company and preference state at the moment
 * the caller reads them.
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
    internal class ProvisionAccountInfo : Sage.ConnectedBridge.API.Interfaces.IProvisionAccountInfo
    {
        /// <summary>
        /// Set by either constructor and never replaced, so User returns the same object on every
        /// read.
        /// </summary>
        UserInfo userInfo;

        // Server mode provision account for workgroup
        public ProvisionAccountInfo(User user)
        {
            userInfo = new UserInfo(user);
        }

        // Anywhere mode provision account for workgroup
        public ProvisionAccountInfo(string email, string username)
        {
            userInfo = new UserInfo(email, username);
        }

        public IServiceFabricInfo ServiceFabric
        {
            get { return new ServiceFabricInfo(); }
        }

        public ISageDriveInfo SageDrive
        {
            get { return new SageDriveInfo(); }
        }

        public IUserInfo User
        {
            get { return userInfo; }
        }

        public IAccountInfo Account
        {
            get { return new AccountInfo(); }
        }

        public virtual IProductSubscriptionInfo ProductSubscription
        {
            get { return new ProductSubscriptionInfo(); }
        }

        public virtual IList<IProductLicenseInfo> ProductLicenses
        {
            get { return new List<IProductLicenseInfo> { new ProductLicenseInfo() }; }
        }

        public IBusinessInfo Business
        {
            get { return new BusinessInfo(); }
        }

        public virtual IProductInstanceInfo ProductInstance
        {
            get 
            { 
                return new ProductInstanceInfo();}
        }
    }

}
