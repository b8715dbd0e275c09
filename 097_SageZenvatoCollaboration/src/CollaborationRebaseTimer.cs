/*
 * Runs one shared countdown that asks the unmanaged window to rebase when it ends, with the
 * interval read once from a machine-wide preference. Callers Start it, Reset it to push the rebase
 * back, or Stop it. InhibitRebase and UninhibitRebase keep a counter that makes an expiry restart
 * the countdown instead of rebasing. On company close the counter is zeroed and any pending
 * countdown is run at once.
 */
using System;
using System.Windows.Forms;
using System.Threading;
using System.Timers;
using Sage.Zenvato.Common;
using Sage.Zenvato.InterOp.Managed;

namespace Sage.Zenvato.Collaboration
{
    public class CollaborationRebaseTimer
    {
        private bool TIMER_STOPPED = true;
        private int InhibitRebaseCounter;

        
        private readonly TimeSpan DEFAULT_REBASE_TIME = new TimeSpan(0, 0, 60);
        private TimeSpan REBASE_INTERVAL;

        private System.Timers.Timer timer = new System.Timers.Timer();

        private static CollaborationRebaseTimer instance;

        private CollaborationRebaseTimer()
        {
            using (MachineUserPreferences machineUserPreferences = new MachineUserPreferences())
            {
                machineUserPreferences.SetCurrentKey(
                    RegistryRootEnum.LocalMachine,
                    PreferenceGroup.SageDrive,
                    RegistryOpenMode.Read);
                // The preference is in seconds and falls back to 60, so a stored 120 gives a
                // 120000 ms interval below.
                REBASE_INTERVAL = new TimeSpan(0, 0, machineUserPreferences.GetValue(Preference.Sage_Drive_Rebase_Timer, (int)DEFAULT_REBASE_TIME.TotalSeconds));
            }
            timer.Elapsed += new ElapsedEventHandler(OnElapsed);
            timer.Interval = REBASE_INTERVAL.TotalMilliseconds;
            // One-shot: each countdown fires once, and OnElapsed decides whether to restart it.
            timer.AutoReset = false;
        }

        public TimeSpan Rebase_Time { get { return REBASE_INTERVAL; } }

        public static CollaborationRebaseTimer Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new CollaborationRebaseTimer();
                }
                return instance;
            }
        }

        public void Start()
        {
            // Calling Start on a running timer does nothing, so it does not push the rebase back;
            // Reset does that.
            if (TIMER_STOPPED)
            {
                timer.Start();
                TIMER_STOPPED = false;
            }
        }

        public void Reset()
        {
            if (!TIMER_STOPPED)
            {
                timer.Stop();
                timer.Start();
            }
        }

        public void Stop()
        {
            TIMER_STOPPED = true;
            timer.Stop();
        }

        public bool IsRebaseTimerRunningDuringClose()
        {
            CollaborationBackOffice.AssertAndLog(InhibitRebaseCounter == 0, "The inhibit rebase counter was " + InhibitRebaseCounter.ToString() + "on close.");
            // The counter is zeroed before OnElapsed runs, so a leftover inhibit cannot turn the
            // forced rebase into another restart.
            InhibitRebaseCounter = 0;
            if (!TIMER_STOPPED)
            {
                MessageBox.Show(ResourceManager.Instance.GetString("SageDrive.RebaseTimerCompanyCloseMessage"), ResourceManager.Instance.GetString("SageDrive.LockTimeOutCaption"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                OnElapsed(null, null);

            }
            return !TIMER_STOPPED;
        }

        public void InhibitRebase()
        {
            // The counter is only changed through Interlocked, so overlapping calls are not lost.
            Interlocked.Increment(ref InhibitRebaseCounter);
        }

        public void UninhibitRebase()
        {
            int count = Interlocked.Decrement(ref InhibitRebaseCounter);
            CollaborationBackOffice.AssertAndLog(count > -1, "Inhibit Rebase Counter is negative. There must be an imbalance between inhibit and uninhibit calls.");
            // Example: an unmatched call takes 0 to -1, which is logged and set back to 0, unless
            // another call changed the counter meanwhile.
            if (count < 0) Interlocked.CompareExchange(ref InhibitRebaseCounter, 0, count);
        }

        protected void OnElapsed(System.Object source, ElapsedEventArgs e)
        {
            if (TIMER_STOPPED)
            {
                return;
            }
            // While inhibited, the expiry restarts the full interval instead of rebasing, so the
            // rebase waits until no inhibit is held.
            if (this.InhibitRebaseCounter > 0)
            {
                this.Reset();
                return;
            }
            // The timer is stopped before sending. A send failure is only written to the console,
            // and the timer stays stopped until started again.
            Stop();
            try
            {
                LaunchUnmanagedWindow.SendSageDriveRebase();
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
            }
        }
    }
}
