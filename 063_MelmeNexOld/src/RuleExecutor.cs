/*
 * Runs queued actions one at a time. Callers add entries with AddToQueue, then DoExecution runs a
 * loop on the calling thread. The loop walks the list by a stored index, calls each entry's
 * service, and raises an event after each entry and again when the list is used up. The lock
 * guards the running flag and the read of each entry, but it is released while an action runs. A
 * second DoExecution during a run therefore returns at once. Entries stay in the list after
 * running, and only ClearQueue removes them.
 */
using MelmeNex.Old.Interfaces;

namespace MelmeNex.Old
{
    using MelmeNex.Old.Utilities;
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// Action execution sub class, works well with RulesManager.
    /// Can expand, do't affect main class.
    /// Thread safe.
    /// </summary>
    internal class RuleExecutor
    {
        /// <summary>
        /// Creates an empty executor.
        /// </summary>
        public RuleExecutor()
        {
        }

        /// <summary>
        /// record one entry
        /// </summary>
        internal struct RuleExecutorPack
        {
            /// <summary>
            /// Holds the short date text of the time the entry was queued.
            /// </summary>
            public string Id;
            public IActionService Service;
            public Rule NotifyRule;
            public ActionDataContainer Action;

            static public RuleExecutorPack Empty
            {
                get
                {
                    RuleExecutorPack entry;
                    entry.Id = string.Empty;
                    entry.Service = null;
                    entry.NotifyRule = null;
                    entry.Action = null;
                    return entry;
                }
            }
        }

        #region events

        /// <summary>
        /// this event fired after execute finished(queue clear)
        /// </summary>
        internal delegate void ExecutionCompletedHandler(RuleExecutor sender);

        internal event ExecutionCompletedHandler ExecutionCompletedEvent;

        /// <summary>
        /// this event fired when one entry execute finished
        /// </summary>
        internal delegate void EntryExecutionCompletedHandler(RuleExecutor sender, ActionDataContainer action);

        internal event EntryExecutionCompletedHandler OneEntryExecutionCompletedEvent;

        #endregion

        #region class fields

        private List<RuleExecutorPack> _executionCollect = new List<RuleExecutorPack>(3);
        private int _currentIdx;
        private int _loopIdx;
        private object _lock = new object();
        private volatile bool _doingExec;

        #endregion

        #region public interfaces

        /// <summary>
        /// TryEnter with no timeout returns false at once if another thread holds the lock;
        /// ReleaseLock may only follow a true result.
        /// </summary>
        public bool GetLock()
        {
            return System.Threading.Monitor.TryEnter(_lock);
        }

        public void ReleaseLock()
        {
            System.Threading.Monitor.Exit(_lock);
        }

        public void AddToQueue(IActionService service, Rule notiyThisRule, ActionDataContainer action)
        {
            RuleExecutorPack pack;
            pack.Service = service;
            pack.NotifyRule = notiyThisRule;
            pack.Action = action;
            // Entries queued on the same day get the same Id.
            pack.Id = DateTime.Now.ToShortDateString();
            _executionCollect.Add(pack);
        }

        public void ClearQueue()
        {
            // The loop index is reset with the list, so entries queued after a clear run from the start.
            _executionCollect.Clear();
            _loopIdx = 0;
        }

        /// <summary>
        /// If the lock is busy, or a run is already under way, the call returns without executing
        /// anything.
        /// </summary>
        public void DoExecution()
        {
            if (GetLock())
            {
                try
                {
                    if (!_doingExec)
                    {
                        _doingExec = true;
                    }
                    else
                    {
                        // Returning here still passes through finally, so the lock is released.
                        return;
                    }
                }
                catch (Exception)
                {
                }
                finally
                {
                    ReleaseLock();
                }
                // The loop runs outside the lock, so other threads can queue entries while it
                // runs.
                ExecutionLoop();
            }
        }

        #endregion

        #region protected interfaces

        /// <summary>
        /// do actual rule execution.
        /// </summary>
        protected void ExecutionLoop()
        {
            int count = 0;
            bool loop = true;
            while (loop)
            {
                RuleExecutorPack pack = RuleExecutorPack.Empty;
                // When another thread holds the lock, this pass does nothing and the while loop
                // tries again without moving the index.
                if (GetLock())
                {
                    try
                    {
                        count = _executionCollect.Count;
                        // _loopIdx persists across runs, so only entries added since the last run
                        // execute. For example, after 3 entries have run, _loopIdx is 3; queuing 2
                        // more and calling DoExecution runs indices 3 and 4.
                        if (_loopIdx < count)
                        {
                            _currentIdx = _loopIdx;
                            pack = _executionCollect[_currentIdx];
                        }
                        else
                        {
                            loop = false;
                            // The flag is cleared under the lock before the completion event, so a
                            // handler can start a new run with DoExecution.
                            _doingExec = false;
                        }
                    }
                    finally
                    {
                        ReleaseLock();
                    }

                    if (!loop)
                    {
                        OnExecutionCompleted();
                        break;
                    }

                    // An entry with a null service is skipped but still moves the index on.
                    if (pack.Service != null)
                    {
                        if (pack.Action != null)
                        {
                            IPALogger.Instance.WriteEvent(LogFile.RecordType.Debug, string.Format("RuleExecutorPack executing: {0}", pack.Action.Header.ToString()));
                        }

                        // An exception here moves the index past the entry and clears the running
                        // flag before it is passed on, so later DoExecution calls still run.
                        try
                        {
                            pack.Service.ExecuteAction(pack.NotifyRule, pack.Action);
                        }
                        catch
                        {
                            _loopIdx++;
                            _doingExec = false;
                            throw;
                        }
                        OnEntryExecutionCompleted(pack.Action);
                    }
                    // The index moves on only after the entry's event has been raised.
                    _loopIdx++;
                }
            }
        }

        /// <summary>
        /// Raises the execution completed event.
        /// </summary>
        protected void OnExecutionCompleted()
        {
            // The event is raised on the thread that ran the loop.
            if (ExecutionCompletedEvent != null)
            {
                ExecutionCompletedEvent(this);
            }
        }

        /// <summary>
        /// Raises the entry execution completed event.
        /// </summary>
        /// <param name="action"></param>
        protected void OnEntryExecutionCompleted(ActionDataContainer action)
        {
            if (OneEntryExecutionCompletedEvent != null)
            {
                OneEntryExecutionCompletedEvent(this, action);
            }
        }
        #endregion
    }
}
