using System;
using System.Collections.Generic;
using Sage.ConnectedBridge.API.Interfaces;

namespace Sage.ConnectedBridge.API.Interfaces
{
    /// <summary>
    /// Request for provisioning a user into an existing business. BusinessId is a non-nullable
    /// Guid, so if it is never set it holds Guid.Empty rather than null.
    /// </summary>
    public interface IProvisionUserInfo
    {
        /// <summary>
        /// Interface for using user's information.
        /// </summary>
        IUserInfo User { get; }

        /// <summary>
        /// An array of role(s) the user should be granted. 
        /// To remove all roles from this user in the specified business null should be passed.
        /// Currently supported roles are admin and user if no roles supplied then, "user" 
        /// role is replaced these must be specified within the context of a business.
        /// </summary>
        List<string> Roles { get; }

        /// <summary>
        /// The Id of the business for the user to provisioned to.
        /// </summary>
        Guid BusinessId { get; }

        /// <summary>
        /// Interface for use of product instance information.
        /// </summary>
        IProductInstanceInfo ProductInstance { get; }
    }
}
