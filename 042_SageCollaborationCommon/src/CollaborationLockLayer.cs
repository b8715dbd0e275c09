namespace Sage.Collaboration.Common
{
    /// <summary>
    /// Passed with a scope to RequestLock, ReleaseLock and RecoverLostLock.
    /// </summary>
    public enum CollaborationLockLayer
    {
        Normal = 0,
        InnerLayerLock = 1,
        OuterLayerLock = 2,
        // Names the callers use: data writes take the counted inner layer, user actions the outer.
        REPO_DATA_ACCESS = InnerLayerLock,
        Database = InnerLayerLock,
        SageDrivePresenceFile = InnerLayerLock,
        UserLock = OuterLayerLock
    }
}
