using System;
using System.Threading;
using System.Threading.Tasks;
using MelmeNex.Shared.Logging;

namespace MelmeNex.Shared
{
    /// <summary>
    /// What a queued work item is given: the state object its caller passed.
    /// </summary>
    public class Payload
    {
        public Payload(object callersStateObj)
        {
            CallersStateObj = callersStateObj;
        }

        public object CallersStateObj { get; private set; }
    }

    /// <summary>
    /// Per-thread store of the work item running on the current pool thread; gives the work its
    /// cancellation token.
    /// </summary>
    public class TLSStore
    {
        internal TLSStore(CancellationToken token)
        {
            CancelToken = token;
        }

        public CancellationToken CancelToken { get; private set; }
    }

    /// <summary>
    /// Keeps work items that must run one after another in the order they were queued.
    /// </summary>
    public class OrderedConcurrencyMgr
    {
        private readonly object m_lock = new object();
        private Task m_last = Task.FromResult(0);

        internal void Enqueue(Action action)
        {
            lock (m_lock)
            {
                m_last = m_last.ContinueWith(t => action(), CancellationToken.None, TaskContinuationOptions.None, TaskScheduler.Default);
            }
        }
    }

    /// <summary>
    /// Runs the advisor's event work on pool threads, either freely (DoWork) or one item after
    /// another through an OrderedConcurrencyMgr (DoSingleOrderedWork). CancelAllRunningWork
    /// signals the cancellation token of all work this manager has started so far.
    /// </summary>
    public class ApplicationEventThreadMgr
    {
        [ThreadStatic]
        private static TLSStore t_store;

        private readonly object m_lock = new object();
        private CancellationTokenSource m_cancel = new CancellationTokenSource();

        /// <summary>
        /// A new manager of ordered work: items queued with it run one at a time, in order.
        /// </summary>
        public static OrderedConcurrencyMgr GetSingleOrderedConcurrencyManagementObject()
        {
            return new OrderedConcurrencyMgr();
        }

        /// <summary>
        /// The store of the work item running on this thread, or null outside such work.
        /// </summary>
        public static TLSStore GetTLSStore()
        {
            return t_store;
        }

        public void DoWork(Action<Payload> work, object state)
        {
            CancellationToken token = CurrentToken();
            Task.Factory.StartNew(() => Run(work, state, token), CancellationToken.None, TaskCreationOptions.None, TaskScheduler.Default);
        }

        public void DoSingleOrderedWork(Action<Payload> work, OrderedConcurrencyMgr concurrencyMgr, object state)
        {
            CancellationToken token = CurrentToken();
            concurrencyMgr.Enqueue(() => Run(work, state, token));
        }

        /// <summary>
        /// Asks all work started so far to stop (work checks its TLSStore token); work queued
        /// afterwards runs normally.
        /// </summary>
        public void CancelAllRunningWork()
        {
            lock (m_lock)
            {
                m_cancel.Cancel();
                m_cancel = new CancellationTokenSource();
            }
        }

        private CancellationToken CurrentToken()
        {
            lock (m_lock)
            {
                return m_cancel.Token;
            }
        }

        private static void Run(Action<Payload> work, object state, CancellationToken token)
        {
            TLSStore previous = t_store;
            t_store = new TLSStore(token);
            try
            {
                if (!token.IsCancellationRequested)
                    work(new Payload(state));
            }
            catch (OperationCanceledException)
            {
                AdvisorTraceSource.Instance.TraceDebug("ApplicationEventThreadMgr: work item cancelled.");
            }
            catch (Exception ex)
            {
                AdvisorTraceSource.Instance.TraceError("ApplicationEventThreadMgr: work item failed: " + ex);
            }
            finally
            {
                t_store = previous;
            }
        }
    }
}
