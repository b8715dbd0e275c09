namespace Sage.Zenvato.Advisor.Hook.HookThreading
{
    using System;
    using System.Threading;
    using MelmeNex.Old.Utilities;

    ///Internal class wrapping the Thread object.  This class will have an indirect refered to 
    ///an object of type ThreadManger.  The reason for the indirect referal is that the 
    ///trheadmanager actually has a collection of thread objects.
    ///
    ///This wrapper thread object will be used by the outside world to act on a thread.  
    internal class ThreadObj
    {
        /// <summary>
        /// Event handler type 
        /// </summary>
        /// <param name="threadObj"></param>
        internal delegate void ThreadEndHandler(ThreadObj threadObj);
        
        /// <summary>
        /// Set to stop the thread execution
        /// </summary>
        private volatile bool _stop = false;

        /// <summary>
        /// Transitions: RunPending, then Running or Waiting in a loop, then Stopped on exit.
        /// </summary>
        internal enum States
        {
            ///<summary>
            ///Thread constructed but not yet running
            ///</summary>
            RunPending,

            ///<summary>
            ///executing thread code
            ///</summary>
            Running,

            ///<summary>
            ///thread stopped but blocked waiting for opportunity to grab a ThreadTask
            ///</summary>
            Stopped,

            ///<summary>
            ///thread waiting to be signaled to do ThreadTask or Stop
            ///</summary>
            Waiting
        };

        /// <summary>
        /// Time Stamp when this thread was created
        ///
        /// Informational and tool use only.  Not used in algorythms in the threadpool.
        /// </summary>
        public DateTime CreatedTime { get; private set; }
        
        /// <summary>
        /// This must be assigned before StartThread. ThreadProc dereferences it without a null
        /// check.
        /// </summary>
        internal ThreadManager Mgr { get; set; } 

        internal Thread InternalThread { get; private set; }

        internal bool Stop
        {
            get
            {
                return _stop;
            }
            set
            {
                _stop = value;
            }
        }
        private volatile States _stateOfThread;

        internal States StateOfThread
        {
            get
            {
                return _stateOfThread;
            }
            set
            {
                _stateOfThread = value;
            }
        }

        internal ThreadJob CurrentJob { get; private set; }

        internal event ThreadEndHandler ThreadEndEvent;

        internal ThreadObj()
        {
            //Initial state is pending
            StateOfThread = States.RunPending;
            //Time stamp this thread object construction. 
            CreatedTime = DateTime.Now;
        }
        
        /// <summary>
        /// Creates the thread object and its thread without starting it.
        /// </summary>
        /// <param name="STA"></param>
        /// <returns></returns>
        internal static ThreadObj Create(bool STA)
        {
            ThreadObj to = new ThreadObj();
            // The thread runs this object's ThreadProc and is not started here.
            Thread th = new Thread(to.ThreadProc);
            to.SetThread(th);

            if( STA )
            {
                // The apartment state can only be set before the thread starts, which is why it is
                // set before StartThread.
                th.SetApartmentState(ApartmentState.STA);
            }

            to.SetThread(th);
            return to;
        }

        private void SetThread(Thread thread)
        {
            InternalThread = thread;
        }

        internal void StartThread()
        {
            InternalThread.Start(); 
        }

        internal string GetSequenceCategoryFromJob()
        {
            // Returns an empty string when no job is running. A running job with no category
            // returns null.
            string sequenceCategory = string.Empty;

            ThreadJob job = CurrentJob;
            if (job != null)
            {
                sequenceCategory = job.SequenceCategory;
            }

            return sequenceCategory;
        }
        //This is the thread activity
        //It will loop forever getting Work from the thread manager.
        //If GetNextExecJob returns null, sit in WaitAny() ...

        internal void ThreadProc()
        {
            try
            {
                while (true)
                {
                    // Stop is volatile and checked once per loop, so a thread that is blocked in
                    // WaitAny does not see it until it is woken.
                    if (this.Stop)
                    {
                        break;
                    }
                        
                    // get the next job
                    ThreadJob job = Mgr.GetNextExecJob(InternalThread.GetApartmentState());
                    if (job != null)
                    {
                        // we have a job.
                        StateOfThread = States.Running;
                        CurrentJob = job;
                        Execute(job);
                        CurrentJob = null;
                    }
                    else
                    {
                        // wait for work.  This call will give up the thread control 
                        // till we are woken up again
                        StateOfThread = States.Waiting;

                        WaitHandle[] wh;
                        if(InternalThread.GetApartmentState() != ApartmentState.STA)
                        {
                            // MTA threads wake only on the shared event. STA threads also wake on
                            // the STA event, since only they can run STA jobs.
                            wh = new WaitHandle[] { Mgr.ThreadEvent };
                        }
                        else
                        {
                            wh = new WaitHandle[] { Mgr.ThreadEvent, Mgr.STAThreadEvent };
                        }

                        // There is no timeout. The thread sleeps until the manager signals one of
                        // the events.
                        WaitHandle.WaitAny(wh);
                    }
                }
            }
            catch (ThreadAbortException)
            {
            }
            catch (ThreadInterruptedException)
            {
            }
            catch (ThreadStartException)
            {
            }
            catch (Exception)
            {
            }
            finally
            {
                // The state is set before the end event, so handlers see Stopped.
                StateOfThread = States.Stopped;                
                OnThreadEnd();
            }

        } //ThreadProc
        
        internal void Execute(ThreadJob job)
        {
            if(job != null)
            {
                job.Execute();
            }
        }
        
        protected void OnThreadEnd()
        {
            ThreadEndHandler threadEndDelegate = ThreadEndEvent;

            if (threadEndDelegate != null)
            {
                threadEndDelegate(this);
            }
        }

    } //ThreadObj
}
