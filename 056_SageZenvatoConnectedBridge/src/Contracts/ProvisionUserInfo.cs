/*
 * Describes one user to provision: the user's details, the user's roles, the default product
 * instance and the company's cloud business ID.
 */
using System;
using System.Collections.Generic;

using Sage.Zenvato.BusinessLogic;
using Sage.Zenvato.Collaboration;
using Sage.Zenvato.Common;
using Sage.Zenvato.BusinessLogic.CreditCard;
using Sage.Zenvato.Banking.BusinessLogic;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Sage.ConnectedBridge.API.Interfaces;

namespace Sage.Zenvato.ConnectedBridge.Contracts
{
    /// <summary>
    /// Reference implementation of the IProvisionUserInfo interface 
    /// as defined in the Sage Common Model (SCM)
    /// </summary>
    internal class ProvisionUserInfo : IProvisionUserInfo
    {
        /// <summary>
        /// The field initializer runs before the constructor body, so the current company user is
        /// read first and kept whenever the argument is null.
        /// </summary>
        private User _targetUser = CompanyContext.Instance.CurrentUser;

        public ProvisionUserInfo(User user)
        {
            if (user != null) _targetUser = user;
        }

        public IUserInfo User
        {
            get { return new UserInfo(_targetUser); }
        }

        public List<string> Roles
        {
            // Roles are taken straight from the target user, so a null argument yields the current
            // user's roles.
            get { return _targetUser.CurrentUsersConnectedBridgeRoles; }
        }

        public IProductInstanceInfo ProductInstance
        {
            get { return new ProductInstanceInfo(); }
        }

        public Guid BusinessId
        {
            // The business ID is read from the company on each access, not captured at
            // construction.
            get { return Company.Instance.CloudBusinessId;  }
        }
    }
}
