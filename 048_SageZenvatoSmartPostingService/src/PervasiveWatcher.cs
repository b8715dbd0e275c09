/*
 * Checks whether the database engine process is running and, when it is not, runs a watcher thread
 * that polls for it. The watcher checks every 3 s and kills the current process as soon as the
 * engine appears. The engine's process name comes from the PervasiveEXEName app setting, or a
 * default, and is cached on first use.
 */
using System;
using System.Configuration;
using System.Diagnostics;
using System.Threading;

namespace Sage.Zenvato.SmartPostingService
{
    internal class PervasiveWatcher
    {
        #region public members

        /// <summary>
        /// Returns true if the Pervasive server is running.
        /// </summary>
        internal static bool IsPervasiveRunning
        {
            get
            {
                bool bPervasiveIsRunning = false;

                try
                {
                    // The name is read from configuration once and cached in the static field; an
                    // empty setting falls back to the default name.
                    if (string.IsNullOrEmpty(s_pervasiveEXEName))
                    {
                        s_pervasiveEXEName = ConfigurationManager.AppSettings[PERVASIVE_EXE_NAME];
                        if (String.IsNullOrEmpty(s_pervasiveEXEName))
                        {
                            s_pervasiveEXEName = PERVASIVE_DFAULT_EXE_NAME;
                        }
                    }
                    Process[] pervasiveProcesses = System.Diagnostics.Process.GetProcessesByName(s_pervasiveEXEName);
                    if (pervasiveProcesses.Length >= 1)
                    {
                        bPervasiveIsRunning = true;
                    }
                }
                catch (Exception e)
                {
                    Program.LogError("Unhandled exception in checking Pervasive status: {0}.", e.ToString());
                    // A failed process lookup counts as running, so an error here makes the
                    // watcher kill the process instead of waiting.
                    bPervasiveIsRunning = true;
                }

                return bPervasiveIsRunning;
            }
        }

        /// <summary>
        /// Starts a the Pervasive Watcher thread
        /// that will look for the Pervasive engineProcess
        /// running, and if found, will signal
        /// the startPostingEvent, notifying
        /// the worker thread that work should
        /// start.
        /// </summary>
        internal static void StartThread()
        {
            Program.LogError("Pervasive is not running. Starting Pervasive Watcher thread.");

            s_pervasiveWatcherThread = new Thread(new ThreadStart(ThreadProc));
            s_pervasiveWatcherThread.Name = "Pervasive Watcher Thread";
            s_pervasiveWatcherThread.Start();
        }


        internal static Thread ThreadInstance
        {
            get { return s_pervasiveWatcherThread; }
        }

        /// <summary>
        /// True once StartThread has created the thread; it is never reset to null.
        /// </summary>
        internal static bool Exists
        {
            get 
            {
                return s_pervasiveWatcherThread != null;
            }
        }

        internal static void StopThread()
        {
            // The flag is read after each 3 s sleep, so Join can wait up to about one sleep plus
            // one process check.
            s_stopFlag = true;
            s_pervasiveWatcherThread.Join();
        }

        #endregion





        #region private members

        private const string PERVASIVE_EXE_NAME = "PervasiveEXEName";
        private const string PERVASIVE_DFAULT_EXE_NAME = "zenengnsvc32";
        /// <summary>
        /// WAIT_CYCLE counts polls between "waiting" log lines; SLEEP_TIME is the poll delay in
        /// milliseconds.
        /// </summary>
        private const int WAIT_CYCLE = 200;
        private const int SLEEP_TIME = 3000;

        private static string s_pervasiveEXEName;
        private static Thread s_pervasiveWatcherThread;
        private static bool s_stopFlag = false;

        private static void ThreadProc()
        {
            int loopCount = 0;
            while (!s_stopFlag)
            {
                ++loopCount;
                // The message is logged on every 201st poll, about every 603 s (201 × 3 s).
                if (loopCount > WAIT_CYCLE)
                {
                    loopCount = 0;
                    Program.Log("SmartPosting Service is waiting for Pervasive to start.");
                }
                Thread.Sleep(SLEEP_TIME);
                if (IsPervasiveRunning)
                {
                    Program.Log("Pervasive is running again.");
                    // if dispatcher thread isn't running at this point, just terminate ungracefully through kill
                    Program.Log("SmartPosting service is stopping...");
                    // The process is ended with Kill rather than a normal service stop.
                    Process.GetCurrentProcess().Kill();
                }
            }
        }

        #endregion
    }
}
