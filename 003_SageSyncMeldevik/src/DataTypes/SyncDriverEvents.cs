/*
 * Delegate signatures for the driver's status-text and step-progress events.
 */
namespace Sage.Sync.Meldevik.DataTypes
{
    public delegate void UpdateStatusHandler(int lngCurStep, int lngSyncType, string strStatus);
    public delegate void SyncStepsHandler(int lngCurStep);
}
