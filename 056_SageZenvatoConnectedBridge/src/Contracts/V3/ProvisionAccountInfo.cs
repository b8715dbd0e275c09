/*
 * Assembles account-provisioning data from section objects. The user section is built once in a
 * constructor and kept, while every other section is created anew on each property read, so
 * changes made to a returned section are not seen by later reads.
 */
using System.Collections.Generic;
using Sage.ConnectedBridge.API.Interfaces;
using Sage.Zenvato.BusinessLogic;

namespace Sage.Zenvato.ConnectedBridge.Contracts.V3
{
    class ProvisionAccountInfo : IProvisionAccountInfo
    {
        public ProvisionAccountInfo(User user)
        {
            userInfo = new UserInfo(user);
        }

        public ProvisionAccountInfo(string email, string username)
        {
            userInfo = new UserInfo(email, username);
        }

        public IServiceFabricInfo ServiceFabric
        {
            get
            {
                return new ServiceFabricInfo();
            }
        }

        public ISageDriveInfo SageDrive
        {
            get
            {
                return new SageDriveInfo();
            }
        }

        public IUserInfo User
        {
            get
            {
                return userInfo;
            }
        }

        public IAccountInfo Account
        {
            get
            {
                return new AccountInfo();
            }
        }

        public virtual IProductSubscriptionInfo ProductSubscription
        {
            get
            {
                return new ProductSubscriptionInfo();
            }
        }

        /// <summary>
        /// Each read yields a new list holding exactly one license entry, so adding to the returned
        /// list has no effect on later reads.
        /// </summary>
        public virtual IList<IProductLicenseInfo> ProductLicenses
        {
            get
            {
                return new List<IProductLicenseInfo> { new ProductLicenseInfo() };
            }
        }

        public IBusinessInfo Business
        {
            get
            {
                return new BusinessInfo();
            }
        }
 
        public virtual IProductInstanceInfo ProductInstance
        {
            get
            {
                return new ProductInstanceInfo();
            }
        }

        /// <summary>
        /// Set only by the constructors and returned as is by User, so every read shares this one
        /// instance.
        /// </summary>
        UserInfo userInfo;
    }
}
