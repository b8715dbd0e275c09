/*
 * Runs queued callbacks on dedicated threads, with tasks kept in a PriorityGroupQueue keyed by an
 * enum group id. Add enqueues a ThreadTask under m_objSync, then starts a new thread, wakes a
 * sleeping one through a shared AutoResetEvent, or leaves the task queued when both limits are
 * reached. Each worker loop dequeues a task, records it in m_ThreadTaskMap while it runs, and
 * parks on its signal when the queue is empty. The group-idle event fires once a group has nothing
 * queued or running. Every collection is touched only inside a LockState block on m_objSync.
 */
using System;
using System.Collections;
using System.Threading;
using Sage.DALRONO.RALNONO.Framework.Common;

namespace Sage.Zenvato.Common
{
	public class ThreadPool : IDisposable
	{
		#region Member Vars

		// the data holders we will need for threading
		protected class ThreadTask
		{
			/// <summary>
			/// The work callback is required: if it is null, Invoke throws inside Run and the task
			/// is reported through the failed callback. The other three callbacks are optional and
			/// skipped when null.
			/// </summary>
			WaitCallback m_fCallBack;
            WaitCallback m_fAbortCallBack;
            WaitCallback m_fSuccessCallback;
			WaitCallback m_fFailedCallback;
			object m_objPayload;
            Enum m_GroupId;

			public ThreadTask( Enum GroupId, WaitCallback fCallBack, WaitCallback fAbortCallBack, object objPayload, WaitCallback fSuccessCallback, WaitCallback fFailedCallback )
			{
				m_GroupId = GroupId;
				m_fCallBack = fCallBack;
				m_objPayload = objPayload;
				m_fSuccessCallback = fSuccessCallback;
				m_fFailedCallback = fFailedCallback;
			    m_fAbortCallBack = fAbortCallBack;
            }
            
            /// <summary>
            /// Only notifies: it hands the payload to the abort callback but does not interrupt a
            /// running callback or remove the task from the pool's maps.
            /// </summary>
            public void AbortTask()
            {
                if(m_fAbortCallBack != null)
                    m_fAbortCallBack.Invoke(m_objPayload);
            }


			/// <summary>
			/// An exception from the work callback or from the success callback lands in the catch,
			/// so a throwing success callback also triggers the failed callback. An exception from
			/// the failed callback itself escapes Run and ends the worker through
			/// ThreadQueueProcessor's catch.
			/// </summary>
			public void Run()
			{
				try
				{
					m_fCallBack.Invoke(m_objPayload);
					OnSuccess();
				}
				catch(Exception error)
				{
					OnFail(error);
				}
			}

			/// <summary>
			/// The error is null when ClearPendingRequests drops a queued task, so failed callbacks
			/// receive null in that case.
			/// </summary>
			public void OnFail(Exception error)
			{
				if(m_fFailedCallback != null)
					m_fFailedCallback.Invoke(error);
			}

			public void OnSuccess()
			{
				if(m_fSuccessCallback != null)
					m_fSuccessCallback.Invoke(m_objPayload);
			}

			public Enum GroupId
			{
				get
				{
					return m_GroupId;
				}
			}
		}

        public class ThreadPoolGroupIdleEventArgs : EventArgs
        {
            public Enum m_GroupId;

            
            public ThreadPoolGroupIdleEventArgs(Enum GroupId)
            {
                m_GroupId = GroupId;
                
            }
        }

		// post processing info
		// AutoResetEvent instead of ManualResetEvent
		// due to multi-thread processing issues
		private string m_ThreadPoolId;
		/// <summary>
		/// Holds queued tasks only; once a worker dequeues a task it lives in m_ThreadTaskMap until
		/// Run returns, so every "queued or running" check looks in both places.
		/// </summary>
		protected PriorityGroupQueue m_qTasks = new PriorityGroupQueue();
		/// <summary>
		/// The constructor always replaces this initial value with nMaxThreads. It caps only
		/// m_WorkingThreads; overflow threads are limited per group instead.
		/// </summary>
		private int m_MaxThreadCount = 5; // 5 workers seems to be the sweet point for performance
		private System.Threading.ThreadPriority m_ThreadPriority;
		private bool m_ForegroundThreads;

		/// <summary>
		/// Maps each worker Thread to the ThreadTask it is running; an entry exists only between
		/// the dequeue and the end of Run.
		/// </summary>
		private Hashtable m_ThreadTaskMap = new Hashtable();
		/// <summary>
		/// MoveThread shifts the current thread between m_WorkingThreads and the sleeping list that
		/// matches its signal; m_WorkingThreads.Count is what Add compares with m_MaxThreadCount.
		/// </summary>
		private ArrayList m_WorkingThreads = new ArrayList();
        private ArrayList m_SleepingThreads = new ArrayList();
        private ArrayList m_SleepingOverflowThreads = new ArrayList();
		protected object m_objSync = new object();
		private bool m_bActive = true;

        /// <summary>
        /// Standard threads all wait on m_StandardSignal and overflow threads on m_OverflowSignal;
        /// an AutoResetEvent releases one waiter per Set, so each Add wakes at most one thread of
        /// the chosen kind.
        /// </summary>
        private AutoResetEvent m_StandardSignal = new AutoResetEvent(false);
        private AutoResetEvent m_OverflowSignal = new AutoResetEvent(false);
        /// <summary>
        /// MoveThread uses the identity of the stored signal to tell a standard thread from an
        /// overflow one.
        /// </summary>
        private Hashtable m_ThreadSignalMap = new Hashtable();
        #endregion

        #region Event Handlers

        public delegate void ThreadPoolGroupIdleEventHandler(object sender, ThreadPoolGroupIdleEventArgs e);
        /// <summary>
        /// The handler runs on the worker thread that finished the group's last task.
        /// </summary>
        private SafeDelegate m_ThreadGroupIdle;
        /// <summary>
        /// Raised when a thread group has no more queued or running tasks
        /// </summary>
        public event ThreadPoolGroupIdleEventHandler ThreadPoolGroupIdle
        {
            add { m_ThreadGroupIdle = SafeDelegate.CombineUnique(m_ThreadGroupIdle, value ); }
            remove { m_ThreadGroupIdle = SafeDelegate.Remove(m_ThreadGroupIdle, value); }
        }

        #endregion

                
        #region Constructor

        /// <summary>
        /// ThreadPoolId is used only in thread names. ForegroundThreads false makes every worker a
        /// background thread, which does not keep the process alive.
        /// </summary>
        public ThreadPool( string ThreadPoolId, int nMaxThreads, ThreadPriority priority, bool ForegroundThreads )
		{
			m_MaxThreadCount = nMaxThreads;
			m_ThreadPoolId = ThreadPoolId;
			m_ThreadPriority = priority;
			m_ForegroundThreads = ForegroundThreads;
		}

		#endregion Constructor

		#region Destructor

		/// <summary>
		/// Dispose(false) does nothing because all cleanup in Dispose is guarded by disposing.
		/// </summary>
		~ThreadPool()
		{
			Dispose(false);
		}

		#endregion Destructor

		#region Methods

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		/// <summary>
		/// Runs once: m_bActive is cleared inside the same lock, so a second call skips the block.
		/// Pending work is failed or aborted first, then sleeping workers are signalled so they
		/// leave WaitOne, see m_bActive false and end their loop; busy workers end after their
		/// current task.
		/// </summary>
		protected virtual void Dispose(bool disposing)
		{
			if(disposing && m_bActive)
			using(new ThreadPool.LockState(m_objSync))
			{
				ClearPendingRequests();
				m_bActive = false;
                
                for (int i = 0, Count = m_SleepingThreads.Count; i < Count; i++ )
                    m_StandardSignal.Set();
                for (int i = 0, Count = m_SleepingOverflowThreads.Count; i < Count; i++)
                    m_OverflowSignal.Set();

				m_SleepingThreads.Clear();
                m_SleepingOverflowThreads.Clear();
                m_WorkingThreads.Clear();
				m_ThreadTaskMap.Clear();
			}
		}

        /// <summary>
        /// True if the queue reports the group or a running task's GroupId equals it; Enum.Equals
        /// matches only the same enum type and value.
        /// </summary>
        public bool IsProcessingTasks(Enum GroupId)
        {
            bool bReturn = false;
            using (new ThreadPool.LockState(m_objSync))
            {
                bReturn = m_qTasks.Contains(GroupId);
                if (bReturn == false)
                {
                    foreach( Object o in m_ThreadTaskMap.Values )
                    {
                        ThreadPool.ThreadTask t = o as ThreadPool.ThreadTask;
                        if( t != null )
                        {
                            if (t.GroupId.Equals(GroupId))
                            {
                                bReturn = true;
                                break;
                            }

                        }
                    }
                }
            }
            return bReturn;
        }

        /// <summary>
        /// Any group with queued work (GroupCount above zero) or any entry in m_ThreadTaskMap
        /// counts as busy; the running scan stops at the first entry.
        /// </summary>
        public bool IsProcessingTasks()
        {
            bool bReturn = false;
            using (new ThreadPool.LockState(m_objSync))
            {
                bReturn = m_qTasks.GroupCount>0;
                if (bReturn == false)
                {
                    foreach (Object o in m_ThreadTaskMap.Values)
                    {
                        ThreadPool.ThreadTask t = o as ThreadPool.ThreadTask;
                        if (t != null)
                        {
                            bReturn = true;
                            break;
                        }
                    }
                }
            }
            return bReturn;
        }

		/// <summary>
		/// Queued tasks of the group are removed and told they failed with a null error. Running
		/// tasks of the group are not interrupted by the pool; they only get their abort callback.
		/// </summary>
		public void ClearPendingRequests( Enum GroupId )
		{
			using(new ThreadPool.LockState(m_objSync))
			{
				// clear queued tasks
				while(m_qTasks.Count(GroupId) > 0)
				{
					ThreadPool.ThreadTask task = m_qTasks.Dequeue(GroupId) as ThreadPool.ThreadTask;
					if( task != null )
						task.OnFail(null);
				}

                // clear running tasks
                foreach (Object o in m_ThreadTaskMap.Values)
                {
                    ThreadPool.ThreadTask task = o as ThreadPool.ThreadTask;
                    if (task != null)
                        if( task.GroupId.Equals( GroupId) )
                            task.AbortTask();
                }


			}
		}
		/// <summary>
		/// Same as the group overload but across all groups; queued tasks leave through
		/// OnFail(null), not through the abort callback.
		/// </summary>
		public void ClearPendingRequests()
		{
			using(new ThreadPool.LockState(m_objSync))
			{
				// clear queued tasks
				while(m_qTasks.Count() > 0)
				{
					ThreadPool.ThreadTask task = m_qTasks.Dequeue() as ThreadPool.ThreadTask;
					if( task != null )
						task.OnFail(null);
				}

                // clear running tasks
                foreach (Object o in m_ThreadTaskMap.Values)
                {
                    ThreadPool.ThreadTask task = o as ThreadPool.ThreadTask;
                    if (task != null)
                       task.AbortTask();
                }



            }
		}

        /// <summary>
        /// Only clears the PENDING tasks of the group, aborting each of them.
        /// Does not stop any running task.
        /// </summary>
        public void ClearOnlyPendingRequests(Enum groupId)
        {
            // Unlike ClearPendingRequests, dropped queued tasks get the abort callback here and
            // their failed callback is not called.
            using (new ThreadPool.LockState(m_objSync))
            {
                // clear queued tasks
                while (m_qTasks.Count(groupId) > 0)
                {
                    ThreadPool.ThreadTask task = m_qTasks.Dequeue(groupId) as ThreadPool.ThreadTask;
                    if (task != null)
                        task.AbortTask();
                }
            }
        }

        /// <summary>
        /// Queued plus running for one group, e.g. 3 still queued and 2 in m_ThreadTaskMap gives 5.
        /// </summary>
        public int ProcessingTaskCount( Enum GroupId )
        {
            int nCount = 0;

            using (new ThreadPool.LockState(m_objSync))
            {
                nCount += m_qTasks.Count(GroupId);

                // count running tasks
                foreach (Object o in m_ThreadTaskMap.Values)
                {
                    ThreadPool.ThreadTask task = o as ThreadPool.ThreadTask;
                    if (task != null)
                        if (task.GroupId.Equals(GroupId))
                            nCount++;

                }
            }

            return nCount;
        }

        /// <summary>
        /// Is there a ThreadTask present that cannot be aborted? 
        /// </summary>
        public bool HasNonCancelableThreadTasks
        {
            get {
                using (new ThreadPool.LockState(m_objSync))
                {
                    // Queued work is judged by the override's list, running work by
                    // IsThreadTaskCancelable. With the base implementations the list is empty and
                    // every group is cancelable, so the result stays false. Returning inside the
                    // using still releases the lock.
                    Enum[] cancelableGroupIds = GetNonCancelableGroupIds();                    
                    foreach (Enum VARIABLE in cancelableGroupIds)
                    {
                        if (m_qTasks.Count(VARIABLE) > 0)
                            return true;
                    }

                    // check running tasks
                    foreach (Object o in m_ThreadTaskMap.Values)
                    {
                        ThreadPool.ThreadTask task = o as ThreadPool.ThreadTask;
                        if (task != null)
                            if (IsThreadTaskCancelable(task.GroupId) == false)
                                return true;                        
                    }
                }

                return false;
            }
        }

        public virtual Enum[] GetNonCancelableGroupIds()
        {
            return new Enum[0];                       
        }

        public virtual bool IsThreadTaskCancelable(Enum GroupId)
        {
            return true;
        }

        /// <summary>
        /// With m_MaxThreadCount 4 and 3 working threads, a standard thread is woken or created.
        /// With 4 working, an overflow thread is used only if fewer than 4 tasks of this group are
        /// running; otherwise the task waits until a busy thread loops back to Dequeue.
        /// </summary>
        protected void Add(ThreadTask task)
		{
            bool bCreatedThread = false;
			using(new ThreadPool.LockState(m_objSync))
			{
				m_qTasks.Enqueue( task.GroupId, task );
				// if the pool can take more working threads
				if(m_WorkingThreads.Count < m_MaxThreadCount)
				{
                    // A new thread stays listed as sleeping until its own MoveThread(true) runs,
                    // so an Add in that gap sets the signal instead of creating another thread;
                    // the event stays set until a standard thread waits on it.
                    if (m_SleepingThreads.Count == 0)
                    {
                        Thread thread = new Thread(new ThreadStart(ThreadQueueProcessor));
                        thread.Priority = m_ThreadPriority;
                        thread.IsBackground = !m_ForegroundThreads;
                        // The suffix counts the threads currently listed, e.g. 2 working plus 1
                        // sleeping overflow thread gives suffix 3.
                        thread.Name = string.Format("ThreadPool-{0}-{1}", m_ThreadPoolId, m_WorkingThreads.Count + m_SleepingOverflowThreads.Count + m_SleepingThreads.Count);
                        m_SleepingThreads.Add(thread);
                        m_ThreadSignalMap.Add(thread, m_StandardSignal);
                        thread.Start();
                    }
                    else
                        m_StandardSignal.Set();
                    bCreatedThread = true;
                }
                else if (RunningTaskCount(task.GroupId) < m_MaxThreadCount)
                {
                    // Overflow threads let a group below its own limit run while all standard
                    // slots are busy, so the total thread count can exceed m_MaxThreadCount.
                    if (m_SleepingOverflowThreads.Count == 0)
                    {
                        Thread thread = new Thread(new ThreadStart(ThreadQueueProcessor));
                        thread.Priority = m_ThreadPriority;
                        thread.IsBackground = !m_ForegroundThreads;
                        thread.Name = string.Format("ThreadPool-{0}-{1}-Overflow", m_ThreadPoolId, m_WorkingThreads.Count + m_SleepingOverflowThreads.Count + m_SleepingThreads.Count);
                        m_SleepingOverflowThreads.Add(thread);
                        m_ThreadSignalMap.Add(thread, m_OverflowSignal);
                        thread.Start();
                    }
                    else
                        m_OverflowSignal.Set();
                    bCreatedThread = true;
                }
			}
            // The pause comes after this method's lock block has ended and is skipped when the
            // task was only queued.
            if (bCreatedThread == true)
                Thread.Sleep(100);
		}

        /// <summary>
        /// Monitor locks are reentrant, so Add can call this while already holding m_objSync. The
        /// direct cast relies on the map holding only ThreadTask values.
        /// </summary>
        protected int RunningTaskCount(Enum groupID)
        {
            int nCount = 0;
            using (new ThreadPool.LockState(m_objSync))
            {
                foreach (ThreadTask task in m_ThreadTaskMap.Values)
                {
                    if (task.GroupId.Equals(groupID))
                        nCount++;
                }
            }
            return nCount;
        }

		/// <summary>
		/// Must run on the worker itself: it moves Thread.CurrentThread and looks up the signal
		/// that Add stored before starting the thread.
		/// </summary>
		private void MoveThread(bool bToWorking)
		{
			using(new ThreadPool.LockState(m_objSync))
			{
                AutoResetEvent signal = m_ThreadSignalMap[Thread.CurrentThread] as AutoResetEvent;
                if( bToWorking )
                {
                    if (signal.Equals(m_OverflowSignal))
                        m_SleepingOverflowThreads.Remove(Thread.CurrentThread);
                    else
                        m_SleepingThreads.Remove(Thread.CurrentThread);
                    m_WorkingThreads.Add(Thread.CurrentThread);
                }
                else
                {
                    if (signal.Equals(m_OverflowSignal))
                        m_SleepingOverflowThreads.Add(Thread.CurrentThread);
                    else
                        m_SleepingThreads.Add(Thread.CurrentThread);
                    m_WorkingThreads.Remove(Thread.CurrentThread);
                }
			}
		}

		private void ThreadQueueProcessor()
		{
			try
			{
                AutoResetEvent signal = m_ThreadSignalMap[Thread.CurrentThread] as AutoResetEvent;

				MoveThread(true);				// start out in the working mode
				do
				{
					ThreadPool.ThreadTask task=null;

					using(new ThreadPool.LockState(m_objSync))
					{
						// No group is named here, so which group's task comes next is the queue's
						// choice, not necessarily the group whose Add woke this thread.
						task = m_qTasks.Dequeue() as ThreadPool.ThreadTask;
						if( task != null )
							m_ThreadTaskMap.Add( Thread.CurrentThread, task );
					}

					if( task != null )
					{
						// Run executes outside the lock so other threads can add and dequeue
						// meanwhile.
						task.Run();
						using(new ThreadPool.LockState(m_objSync))
						{
							m_ThreadTaskMap.Remove( Thread.CurrentThread );
						}
                        
                        // Checked after this thread's own map entry is gone, so the event fires
                        // when nothing of the group is queued or running anywhere.
                        if( IsProcessingTasks(task.GroupId) == false )
                            OnThreadGroupIdle(task.GroupId);

                    }
					else if(m_bActive)
					{
						// m_bActive is tested again after moving to the sleeping list, so a worker
						// that sees Dispose's change skips the wait and the loop condition ends
						// it.
						MoveThread(false);
                        if (m_bActive)
                            signal.WaitOne();
						MoveThread(true);
					}
				}while(m_bActive);
				// pass the wake-up on so every other sleeping thread of this kind also leaves
				signal.Set();
			}
			catch(Exception)
			{
				// remove the thread from the running list ... this one got ABORTED
				using(new ThreadPool.LockState(m_objSync))
				{
				// Reached when a failed callback throws or the thread is aborted; the thread is
				// dropped from every collection and its loop ends, leaving later tasks to the
				// other workers.
				m_ThreadTaskMap.Remove( Thread.CurrentThread );
				m_WorkingThreads.Remove( Thread.CurrentThread );
				m_SleepingOverflowThreads.Remove( Thread.CurrentThread );
                m_SleepingThreads.Remove( Thread.CurrentThread );
                m_ThreadSignalMap.Remove( Thread.CurrentThread );
				}
			}
		}

        public virtual void OnThreadGroupIdle( Enum GroupId )
        {
            try
            {
                // Copied to a local so an unsubscribe on another thread between the null check and
                // the call cannot leave a null reference; handler exceptions are swallowed so they
                // cannot end the worker.
                SafeDelegate threadGroupIdle = m_ThreadGroupIdle;
                if( threadGroupIdle != null )
                {
                    threadGroupIdle.InvokeSafe(new object[] { this, new ThreadPoolGroupIdleEventArgs(GroupId) });
                }
            }
            catch ( Exception )
            {
                // no worries.. just eat this error
            }
        }

		#region Thread Safe Lock Helper Class
		/// <summary>
		/// Scoped Monitor lock: the constructor enters and Dispose exits once, so it belongs in a
		/// using block on the thread that created it.
		/// </summary>
		public class LockState : IDisposable
		{
            private object m_LockObj;
			public LockState( object lockobj )
			{
                m_LockObj = lockobj;
                System.Threading.Monitor.Enter(m_LockObj);
			}

			/// <summary>
			/// Finalization passes false and so never calls Monitor.Exit, which is valid only on
			/// the thread holding the lock.
			/// </summary>
			~LockState()
			{
				Dispose(false);
			}

			public void Dispose()
			{
				Dispose(true);
				GC.SuppressFinalize(this);
			}

			protected virtual void Dispose(bool disposing)
			{
                if (disposing && m_LockObj != null)
				{
                    System.Threading.Monitor.Exit(m_LockObj);
                    m_LockObj=null;
				}
			}
		}
		#endregion // class LockState
		#endregion Methods
	}
}
