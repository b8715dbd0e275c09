/*
 * Events a sync driver raises to report status text and step progress.
 */
using Sage.Sync.Meldevik.DataTypes;

namespace Sage.Sync.Meldevik.Interfaces
{
    public interface _ISyncDriverEvents
    {
        event UpdateStatusHandler UpdateStatus;
        event SyncStepsHandler SyncSteps; 
    }
}
