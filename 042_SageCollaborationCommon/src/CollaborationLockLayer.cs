namespace Sage.Collaboration.Common
{
    /// <summary>
    /// Passed with a scope to RequestLock, ReleaseLock and RecoverLostLock.
    /// </summary>
    public enum CollaborationLockLayer
    {
        Normal = 0,
        InnerLayerLock = 1,
        OuterLayerLock = 2
    }
}
