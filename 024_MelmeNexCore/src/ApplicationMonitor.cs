using System;
using System.Management;

using MelmeNex.Core.MsgMonitorTypes;

namespace MelmeNex.Core
{
    /// <summary>
    /// Class for monitoring events
    /// </summary>
    public class ApplicationMonitor
    {
        /// <summary>
        /// Null until assigned; Shutdown skips clearing state when it was never set.
        /// </summary>
        public AppWindowMessageMonitor MsgMonitor = null;

        public delegate void OnDemandSignalEventHandler(MsgEvent msgevent);

        public event OnDemandSignalEventHandler CollectPEPOnDemand;

        public void CollectPEPOnDemandNow()
        {
            // Copying the event to a local first means a handler unsubscribing on another thread
            // cannot null it between the check and the invoke.
            OnDemandSignalEventHandler copy = CollectPEPOnDemand;
            if (copy != null)
            {
                GeneralEventArgs generalargs = new GeneralEventArgs(1);
                generalargs["WindowSignalType"] = "OnDemandTriggerSignal";  // no need for enum as signals and params are by their nature strings

                MsgEventType_GeneralContent msgParams = new MsgEventType_GeneralContent(generalargs);

                // The bottom id has no parent, so the pair forms a two-level id whose top is the
                // same "OnDemandTrigger" key.
                WindowIdKeyDescription wndIdBottom = new WindowIdKeyDescription(String.Empty, "OnDemandTrigger", null);
                WindowIdKeyDescription wndId = new WindowIdKeyDescription(String.Empty, "OnDemandTrigger", wndIdBottom);

                // The third argument names the key in the general arguments that holds the signal
                // type.
                MsgEvent msgEvent = new MsgEvent(DateTime.Now, wndId, "WindowSignalType", msgParams);

                copy.Invoke(msgEvent);
            }
        }

        /// <summary>
        /// Shutdown routine ensures that all callbacks, done from within 
        /// internal thread processing loops, are terminated gracefully. 
        /// </summary>
        public virtual void Shutdown()
        {
            if (MsgMonitor != null)
            {
                MsgMonitor.ClearCurrentState_Lock();
            }
        }
    }
}
