using System;

namespace Sage.ConnectedBridge.API.Interfaces
{
    /// <summary>
    /// Result of provisioning a user. Both ids are nullable and may be unset when BridgeResult is
    /// not Success.
    /// </summary>
    public class ProvisionUserResult : Result
    {
        /// <summary>
        /// The user's Guid identifier.
        /// </summary>
        public Guid? UserId { get; set; }
        /// <summary>
        /// The DriveUserId in SageDrive.
        /// </summary>
        public Guid? DriveUserId { get; set; }
    }
}
