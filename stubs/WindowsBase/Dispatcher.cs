// Stands in for the part of WPF's dispatcher (WindowsBase: System.Windows.Threading.Dispatcher and
// DispatcherPriority) that 036's cloud sign-in (CloudIDAuthModel.PerformAuth) runs its sign-in on:
// Mono's WindowsBase has no InvokeAsync of a function and does not implement BeginInvokeShutdown, so
// the sign-in thread ends the program there. Compiled into 036, only the members it calls: a thread's
// dispatcher is a queue of work that Run carries out on that thread (the awaits of the work come back
// to it) until BeginInvokeShutdown; work queued after that is dropped, as WPF drops it.
using System.Collections.Concurrent;
using System.Threading;

namespace System.Windows.Threading
{
    internal enum DispatcherPriority
    {
        Normal = 9
    }

    internal sealed class Dispatcher
    {
        [ThreadStatic]
        private static Dispatcher s_current;

        private readonly BlockingCollection<Action> m_queue = new BlockingCollection<Action>();

        public static Dispatcher CurrentDispatcher
        {
            get { return s_current ?? (s_current = new Dispatcher()); }
        }

        public void InvokeAsync<TResult>(Func<TResult> callback)
        {
            Queue(() => callback());
        }

        public void BeginInvokeShutdown(DispatcherPriority priority)
        {
            m_queue.CompleteAdding();
        }

        public static void Run()
        {
            Dispatcher dispatcher = CurrentDispatcher;
            SynchronizationContext.SetSynchronizationContext(new DispatcherContext(dispatcher));
            foreach (Action work in dispatcher.m_queue.GetConsumingEnumerable())
            {
                work();
            }
        }

        private void Queue(Action work)
        {
            try
            {
                m_queue.Add(work);
            }
            catch (InvalidOperationException)
            {
            }
        }

        private sealed class DispatcherContext : SynchronizationContext
        {
            private readonly Dispatcher m_dispatcher;

            public DispatcherContext(Dispatcher dispatcher)
            {
                m_dispatcher = dispatcher;
            }

            public override void Post(SendOrPostCallback d, object state)
            {
                m_dispatcher.Queue(() => d(state));
            }
        }
    }
}
