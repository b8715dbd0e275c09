/*
 * Queue that raises Changed after each enqueue and offers try-style peek and dequeue, which return
 * false with a default item when the queue is empty.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;

namespace Sage.Core.Pendo
{
    public class OPQueue<T> : Queue<T>
    {
        public bool IsEmpty { get { return Count == 0; } }

        /// <summary>
        /// Hides the base method, so only calls made through an OPQueue reference raise Changed; an
        /// enqueue through a Queue&lt;T&gt; reference does not.
        /// </summary>
        public new void Enqueue(T item)
        {
            base.Enqueue(item);
            OnChanged();
        }

        public bool TryPeek(out T item)
        {
            if (Count != 0)
            {
                item = Peek();
                return true;
            }
            item = default(T);
            return false;
        }

        public bool TryDequeue(out T item)
        {
            if (Count != 0)
            {
                item = Dequeue();
                return true;
            }
            item = default(T);
            return false;
        }

        public event EventHandler Changed;
        internal void OnChanged()
        {
            try
            {
                // Handler exceptions are traced, so the enqueue itself still succeeds.
                if (Changed != null) Changed(this, EventArgs.Empty);
            }
            catch (Exception ex)
            {
                Trace.TraceError(ex.ToString());
            }
        }
    }

}
