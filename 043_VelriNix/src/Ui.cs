/*
 * Runs actions on the scheduler stored in UiScheduler, which must be set before Run or RunNow is
 * used. Every action goes through TaskHandler.CreateTask, so an exception from it is shown and
 * logged instead of being raised to the caller.
 */
using System;
using System.Timers;
using System.Windows;
using System.Threading;
using System.Threading.Tasks;

namespace VelriNix
{
    public static class Ui
    {
        static Ui()
        {
        }

        public static TaskScheduler UiScheduler { get; set; }

        public static void Run(Action action)
        {
            TaskHandler.CreateTask(() =>
                                   {
                                       action();
                                   }).Start(UiScheduler);
        }

        /// <summary>
        /// Starts a background task that sets up a one-shot timer. When the timer fires, it
        /// disables itself and passes the action to Run, so the action still runs on UiScheduler.
        /// </summary>
        public static void RunLater(Action action, TimeSpan timeSpan)
        {
            TaskHandler.CreateTask(() =>
                                   {
                                       var timer = new System.Timers.Timer {Interval = timeSpan.TotalMilliseconds, Enabled = false, };
                                       timer.Elapsed += (s, e) =>
                                                        {
                                                            timer.Enabled = false;
                                                            Run(action);
                                                        };
                                       timer.Start();
                                   }).Start();
        }

        /// <summary>
        /// RunSynchronously runs the task inline when it can. Otherwise it blocks until UiScheduler
        /// has run the task.
        /// </summary>
        public static void RunNow(Action action)
        {
            TaskHandler.CreateTask(() =>
                                       {
                                           action();
                                       }).RunSynchronously(UiScheduler);
        }
    }
}
