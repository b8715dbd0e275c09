/*
 * Extends the cancellation token source so that cancellation is mirrored through a flag that
 * SageNetworkGlobalModel keeps under this instance's Guid. A background task started in the
 * constructor reads that flag every 5 seconds and cancels the token when it reads true. Calling
 * Cancel writes true and wakes the task, and Dispose wakes it and writes false back. The shared
 * AutoResetEvent ends the polling loop: once it is set, the next wait returns true and the task
 * exits.
 */
using Sage.Zenvato.BusinessLogic.SageNetwork;
using System;
using System.Threading;
using System.Threading.Tasks;

namespace Sage.Zenvato.Network.DataCollector.BusinessLogic
{
    public class DbCancellationTokenSource : CancellationTokenSource
    {
        private SageNetworkGlobalModel m_model = new SageNetworkGlobalModel();
        private Guid m_instanceId;
        private AutoResetEvent autoResetEvent = new AutoResetEvent(false);
        private bool disposedValue;

        public DbCancellationTokenSource()
        {
            m_instanceId = Guid.NewGuid();
            Task.Run(() =>
            {
                while (!autoResetEvent.WaitOne(5000)) // timeout every 5 seconds
                {
                    if (!IsCancellationRequested)
                        if (m_model.GetDbCancel(m_instanceId))
                        {
                            Cancel();
                            autoResetEvent.Set();
                        }
                }
            });
        }

        protected override void Dispose(bool disposing)
        {

            if (!disposedValue)
            {
                if (disposing)
                {
                    autoResetEvent.Set();
                    autoResetEvent.Dispose();
                    autoResetEvent = null;
                    m_model.SetDbCancel(m_instanceId, false);
                    m_model = null;
                }

                disposedValue = true;
            }
        }

        /// <summary>
        /// Hides the base method rather than overriding it, so only calls made through a
        /// DbCancellationTokenSource reference write the shared flag and set the event. Setting the
        /// event lets the poller's wait return and end its loop.
        /// </summary>
        public void Cancel()
        {
            autoResetEvent.Set();
            m_model.SetDbCancel(m_instanceId, true);
            base.Cancel();
        }
    }
}
