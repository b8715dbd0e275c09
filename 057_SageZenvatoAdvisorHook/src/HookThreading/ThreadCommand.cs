namespace Sage.Zenvato.Advisor.Hook.HookThreading
{
    using System.Collections.Generic;
    using System.Threading;
    using MelmeNex.Old.Utilities;

    /// <summary>
    /// Command object. 
    /// </summary>
    public class ThreadCommand
    {
        /// <summary>
        /// Defaults: empty CommandLine, CanAbortForTimeout true, MTA, no category, and a
        /// TimeOutInterval of 0 so the job default applies.
        /// </summary>
        public ThreadCommand()
        {
            Init();
        }

        public ThreadCommand(bool isSTAThread)
        {
            Init();
            RunAsSTA = isSTAThread;
        }

        public ThreadCommand(ThreadCommandLine commandLine)
        {
            Init();
            this.CommandLine.Add(commandLine);
        }

        public ThreadCommand(ThreadCommandLine commandLine, bool isSTAThread)
        {
            Init();
            this.RunAsSTA = isSTAThread;
            this.CommandLine.Add(commandLine);
        }

        public ThreadCommand(ThreadCommandLine commandLine, string sequenceCategory)
        {
            Init();
            this.CommandLine.Add(commandLine);
            this.SequenceCategory = sequenceCategory;
        }


        public ThreadCommand(ThreadCommandLine commandLine, string sequenceCategory, bool isSTAThread)
        {
            Init();
            this.CommandLine.Add(commandLine);
            this.SequenceCategory = sequenceCategory;
            this.RunAsSTA = isSTAThread;
        }
        
        /// <summary>
        /// This is the list of ThreadCommandLines that client of Threading need managed.  The requesting thread will block until the executed command complete.
        /// </summary>
        public List<ThreadCommandLine> CommandLine
        {
            get;
            set;
        }

        /// <summary>
        /// When a ThreadCommand is scheduled a thread timeout is associated with it. If the CanAbortForTimeout == true then in the 
        /// event of a thread process over running  the timeout, Thread Manager will abort the thread completly.  
        /// 
        /// If this value is set to false than Threadjob that the thread was processing will be drop.
        /// </summary>
        public bool CanAbortForTimeout 
        {
            get;
            set;
        }

        /// <summary>
        /// STA threads may be needed for example for threads that need access to Clipboard  
        /// </summary>
        internal bool RunAsSTA
        {
            get;
            // RunAsSTA is fixed by the constructor and decides which threads may take the job.
            private set;
        }
        /// <summary>
        /// This override the time out interval associated with the Thread Command Object.  See ThreadSetting Object for Default.
        /// </summary>
        internal int TimeOutInterval
        {
            // Values of zero or less fall back to ThreadJob's default of 50000.
            get;
            set;
        }

        /// <summary>
        /// SequenceCategory is the attribute that places restriction on how the parent to this class will be Schedule between 
        /// threads.  By Associating a SequenceCategory with one or more ThreadCommands the client of Threading is saying the 
        /// only 1 Job that is associated with the same SequenceCategory can be Scheduled.  All other Jobs that shares the 
        /// same SequenceCategory will be put in the SleepQue until the one in the ExeuctionQue is done.  
        /// 
        /// This ability to Place limits of Threading in execution can be very usefull when a external component is used that cannot 
        /// handle simulatenous calls. 
        /// </summary>
        public string SequenceCategory
        {
            // Null means no sequencing. Any non-null string, even an empty one, becomes a
            // category.
            get;
            set;
        }
       
        /// <summary>
        /// Debugging: Current method in Execution
        /// </summary>
        internal string CurrentMethodExecName
        {
            get;
            set;
        }

        private void Init()
        {
            this.CommandLine = new List<ThreadCommandLine>();
            this.CurrentMethodExecName = string.Empty;
            this.CanAbortForTimeout = true;            
        }
        /// <summary>
        /// This method is executed on the thread managed by ThreadObj.
        /// </summary>
        internal void Execute()
        {
            // Lines run in list order on one thread. An exception in one line skips the rest and
            // propagates.
            for (int runIndex = 0; runIndex < CommandLine.Count; runIndex++)
            {
                // Records the current line so a hung or timed-out job shows which delegate it was
                // in.
                CurrentMethodExecName = this.CommandLine[runIndex].MethodToExecName;
                IPALogger.Instance.WriteEvent(LogFile.RecordType.UIATrace, string.Format("ThreadCommand> Executing: {0} on ThreadId: {1}.", CurrentMethodExecName, Thread.CurrentThread.ManagedThreadId));
                CommandLine[runIndex].Func(CommandLine[runIndex].Payload);
                IPALogger.Instance.WriteEvent(LogFile.RecordType.UIATrace, string.Format("ThreadCommand> Execution Complete: {0} on ThreadId: {1}.", CurrentMethodExecName, Thread.CurrentThread.ManagedThreadId));
            }
        }
    }
}
