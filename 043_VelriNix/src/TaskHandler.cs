/*
 * Builds tasks that are not yet started and that report failures. If the action throws, a
 * continuation shows the exception in a message box and logs it as a forced error. Callers must
 * start the returned task themselves.
 */
using System;
using System.Windows;
using System.Threading.Tasks;

namespace VelriNix
{
    public static class TaskHandler
    {
        public static Task CreateTask(Action action)
        {
            var runTask = new Task(action);
            runTask.ContinueWith(t => {
                                        MessageBox.Show(t.Exception.ToString());
                                        Logger.Error("Thread exception", t.Exception, true);
                                    }, TaskContinuationOptions.OnlyOnFaulted); 
            return runTask;
        }
    }
}
