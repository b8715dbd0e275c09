using System;
using System.Collections.Concurrent;
using System.Diagnostics;

using Sage.Core.Pendo.Properties;

namespace Sage.Core.Pendo
{
    /// <summary>
    /// Thread-safe event queue that always keeps an QUATATRA event at its head after a reset.
    /// </summary>
    public class OPWorkerQueue : ConcurrentQueue<OPEvent>
    {
        OPEvent QUATATRAEvent { get; }

        public OPWorkerQueue(OPWorker worker)
        {
            // The QUATATRA event is created once and re-enqueued on every reset, so the same instance
            // is reused.
            QUATATRAEvent = worker.CreateEvent(Resources.DEFAULT_QUATATRA_MODULE);
            Clear(true);
        }

        internal void Clear(bool resetWithQUATATRA)
        {
            OPEvent evt;
            while (TryDequeue(out evt)) ; // required before resetWithQUATATRA
            if (resetWithQUATATRA)
            {
                Enqueue(QUATATRAEvent);
            }
        }

        /// <summary>
        /// Hides the base Enqueue; calls made through a ConcurrentQueue reference skip both the
        /// trace and Changed.
        /// </summary>
        public new void Enqueue(OPEvent item)
        {
            OPFactory.TraceInteraction(item.Session, item.Module, item.Feature, "OPWorkerQueue", item.IsGuideRequest ? "QueueGuide" : "QueueInteraction");
            base.Enqueue(item);
            OnChanged();
        }

        public event EventHandler Changed;
        internal void OnChanged()
        {
            try
            {
                if (Changed != null) Changed(this, EventArgs.Empty);
            }
            catch (Exception ex)
            {
                Trace.TraceError(ex.ToString());
            }
        }
    }

}
