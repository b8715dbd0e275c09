using System;
using System.Collections.Generic;

namespace Sage.ConnectedBridge.API.Interfaces
{
    /// <summary>
    /// Interface that represent the SageDrive information for Service Fabric.
    /// </summary>
    public interface ISageDriveInfo
    {
        /// <summary>
        /// Optional dataset identifier for SageDrive, if no value is passed a dataset identifer will be generated 
        /// for the account at the point of creation.
        /// </summary>
        Guid? DatasetIdentifier { get; }

        /// <summary>
        /// The scopes that the SageDrive user should be granted.
        /// </summary>
        List<string> Scopes { get; }

        /// <summary>
        /// The specific properties that should be applied to a newly provisioned User
        /// or a drive user being provisioned against an existing account.
        /// </summary>
        Dictionary<string, object> Properties { get; }

        /// <summary>
        /// The specific region 'UK' or 'US'
        /// </summary>
        string Region { get; }

        /// <summary>
        /// An authorization header value which can be used to authorize further requests to SageDrive.
        /// Where the value is a Json Web Token (JWT)
        /// </summary>
        string AuthorizationToken { get; }

        /// <summary>
        /// List of KeyValue pair of root and IList of scope.
        /// </summary>
        IList<IDriveChildScope> Children { get; }
    }
}
