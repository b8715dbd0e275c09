using System.Collections.Generic;
using Sage.ConnectedBridge.API.Interfaces;
using Sage.Zenvato.BusinessLogic;
using Sage.Zenvato.Common;

namespace Sage.Zenvato.ConnectedBridge.Contracts
{
    /// <summary>
    /// Reference implementation of the IUpdateBusinessUserInfo interface 
    /// as defined in the Sage Common Model (SCM)
    /// </summary>
    internal class UpdateBusinessUserInfo : IUpdateBusinessUserInfo
    {
        /// <summary>
        /// Defaults to the current user when the constructor receives null.
        /// </summary>
        private User _targetUser = CompanyContext.Instance.CurrentUser;

        public UpdateBusinessUserInfo(User user)
        {
            if (user != null) _targetUser = user;
        }

        public List<string> Roles
        {
            get 
            {
                // Returns the user's own list with no copy made.
                return _targetUser.CurrentUsersConnectedBridgeRoles;
            }
        }
    }

}
