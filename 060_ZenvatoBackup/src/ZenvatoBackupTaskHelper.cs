using System;
using System.Security.Principal;
using System.Windows.Forms;
using Sage.Zenvato.Common.Scheduler;

using ScheduleTask = Sage.Zenvato.Common.Scheduler.ScheduledTask;

namespace ZenvatoBackup
{
    /// <summary>
    /// Builds the default scheduled-backup task: a daily run at the current time of day, as the
    /// current user.
    /// </summary>
    public static class ZenvatoBackupTaskHelper
    {
        /// <summary>
        /// Default ScheduleTask values
        /// </summary>
        /// <param name="Backuptask"></param>
        public static void SetDefaults(ScheduleTask Backuptask)
        {
            
            // the application to execute
            Backuptask.ApplicationName = Application.ExecutablePath;

            // the execution working directory
            Backuptask.WorkingDirectory = Application.StartupPath;

            // set the default trigger
            TriggerDaily triggerDaily = new TriggerDaily((short)DateTime.Now.Hour, 
                (short)DateTime.Now.Minute, 1);
            Backuptask.TriggerList.Add(triggerDaily);

            // clear the task flags
            Backuptask.Flags = TaskFlags.None;

            // Don't start on battery power, and stop the task when the
            // machine switches to batteries.
            Backuptask.Flags = TaskFlags.DontStartIfOnBatteries | TaskFlags.KillIfGoingOnBatteries;

            // Have OS kill the task 
            // maximum time our task will run for, after which it'll 
            // be killed. Set it to one hour.
            Backuptask.MaxRunTime = TimeSpan.FromHours(1);

            // task is owned by current user
            WindowsIdentity currentUser = WindowsIdentity.GetCurrent();
            // Sets the account with an empty password. The existing note says the task does not
            // verify without an account.
            Backuptask.SetAccountInformation(currentUser.Name, string.Empty); // note: this must be set or task object doesn't verify.
        }
    }
}
