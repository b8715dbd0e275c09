using Microsoft.Win32;
using Sage.Collaboration;
using Sage.Zenvato.Common;
using Sage.DALRONO.RALNONO.Framework.Common;
using System;
using System.Reflection;
using System.Timers;

namespace Sage.Zenvato.Collaboration
{
    /// <summary>
    /// Class that encompasses all necessary timout code when Premium Remote Access credentials expire
    /// The Expiry is based on a Timer and usage of SystemEvents class for when the system has been suspended/resumed
    /// </summary>
    public abstract class CollaborationExpiryBase
    {
        /// <summary>
        /// Read from the base constructor, before any derived constructor body has run, so an
        /// override must not depend on derived instance fields being set.
        /// </summary>
        protected abstract TimeSpan ExpiryInterval { get; }

        public bool TimerStopped { get; private set; }
        private Timer timer = new Timer();

        public CollaborationExpiryBase()
        {
            TimerStopped = true;
            timer.Elapsed += OnElapsed;
            // The interval is fixed at construction; later changes to the expiry setting have no
            // effect on an existing instance.
            timer.Interval = ExpiryInterval.TotalMilliseconds;
            // One-shot timer: after it fires once it stays idle until Start or Reset is called
            // again.
            timer.AutoReset = false;

            try
            {
                // Timer time does not advance while the machine sleeps, so a resume event is the
                // only way to notice that the lock ran out during suspend.
                SystemEvents.PowerModeChanged += OnPowerChange;
            }
            catch (Exception ex)
            {
                ZenvatoLogFile.Instance.Info(LogFile.LogCategory.CollaborationLogSwitch, string.Format("Unable to sign up for PowerModeChanged Event: {0}", ex.Message));
            }
        } 

        public delegate void CollaborationExpiryEventHandler(int totalMinutes);
        /// <summary>
        /// Static event shared by every expiry instance; it throws if raised while no handler is
        /// attached.
        /// </summary>
        public static event CollaborationExpiryEventHandler CollaborationExpiryHasBeenTriggered;
        public void Start()
        {
            // Start runs the timer even if it is already running, but it does not restart the
            // countdown; use Reset for that.
            timer.Start();
            TimerStopped = false;
        }

        public void Reset()
        {
            // Reset never starts a stopped timer, so a Reset before Start does nothing.
            if (!TimerStopped)
            {
                // Stop then Start restarts the countdown from the full interval.
                timer.Stop();
                timer.Start();
            }
        }

        public void Stop()
        {
            if (!TimerStopped)
            {
                // The flag is set before the timer is stopped so that an Elapsed already queued on
                // another thread sees it and returns.
                TimerStopped = true;
                timer.Stop();
            }
        }

        private const string m_VersionNumberFive = "2026.2.00.0234";
        public static void CloseCompany(bool reopenCompanyAfterClose = true)
        {
            ZenvatoLogFile.Instance.Info(LogFile.LogCategory.CollaborationLogSwitch, string.Format("Entered {0} (Expiry)", MethodBase.GetCurrentMethod().Name));

            // The UI assembly is bound by its simple name (the build neither versions nor signs it);
            // without Sage.Zenvato.UI.dll beside the program GetType returns null and the lines
            // below throw.
            Type appsession = Type.GetType(string.Format("Sage.Zenvato.UI.ApplicationSession, Sage.Zenvato.UI", m_VersionNumberFive));
            MethodInfo FlashWindow = appsession.GetMethod("FlashWindow");
            MethodInfo CloseAndReopenCompany = appsession.GetMethod("CloseAndReopenCompany");
            MethodInfo ForceCloseOfSageDriveSingleUser = appsession.GetMethod("ForceCloseOfSageDriveSingleUser");
            FlashWindow.Invoke(null, null);
            if (reopenCompanyAfterClose)
            {
                // The extra argument is Type.Missing so that the parameter's default value is
                // used.
                CloseAndReopenCompany.Invoke(null, new object[] { (int)0, Type.Missing });
            }
            else
            {
                ForceCloseOfSageDriveSingleUser.Invoke(null, null);
            }
        }

        /// <summary>
        /// Internal Elapsed event handler. Triggers DoShutdown, which closes the company.
        /// </summary>
        /// <param name="source"></param>
        /// <param name="e"></param>
        private void OnElapsed(System.Object source, ElapsedEventArgs e)
        {
            // A timer tick can still arrive after Stop, because Elapsed is raised on a thread-pool
            // thread.
            if (TimerStopped)
            {
                return;
            }

            // Stop runs before DoShutdown so that a power-resume check racing with this handler
            // does not close the company twice.
            Stop();

            DoShutdown();
        }

        protected virtual void DoShutdown() 
        {
            CloseCompany();
        }

        private void HandleShutDownMessage()
        {
            CollaborationExpiryHasBeenTriggered((int)ExpiryInterval.TotalMinutes);
        }
        /// <summary>
        /// This is the bulk of the purpose for this classes existence. 
        /// The system hibernates or sleeps while the log is running, thus the timer gets "suspended", and the log has "expired".
        /// Upon Resume, the timer resums operation, and the company is closed.
        /// NOTE: There is a delay in the resume operation, so there may be a window of time where operations can still be continued, but they will end up timing out at the network level.
        /// Granted, the wait is not long. 
        /// </summary> 
        private void OnPowerChange(object s, PowerModeChangedEventArgs e) 
        {
            // Shuts down only when the timer was running, the machine is resuming, and the lock is
            // confirmed expired, so a short sleep does not close an active company.
            if (!TimerStopped && e.Mode == PowerModes.Resume && CollaborationUtil.Instance.IsLockExpired(1))
            {
                Stop();

                DoShutdown();
            }
        }
    }

}
