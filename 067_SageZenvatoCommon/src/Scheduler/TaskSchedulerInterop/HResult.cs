using System.Diagnostics.CodeAnalysis;

namespace Sage.Zenvato.Common.Scheduler.TaskSchedulerInterop
{
    /// <summary>
    /// Constants only, for comparison with the HRESULTs returned through the task scheduler
    /// interop.
    /// </summary>
    [SuppressMessage("Microsoft.Design", "CA1053:StaticHolderTypesShouldNotHaveConstructors", Justification = "Microsoft API has this type as a class")]
    public class HResult
    {
        /// <summary>
        /// S_OK and the SCHED_S_ codes are success codes with the high bit clear, so they are
        /// non-negative and a sign test treats all of them as success.
        /// </summary>
        public const int S_OK = 0x00000;

        /// <summary>
        /// Task was added to the scheduler queue and ready to run.
        /// </summary>
        public const int SCHED_S_TASK_READY = 0x41300;

        /// <summary>
        /// Task is currently running.
        /// </summary>
        public const int SCHED_S_TASK_RUNNING = 0x41301;

        /// <summary>
        /// Task is disabled and cannot be run.
        /// </summary>
        public const int SCHED_S_TASK_DISABLED = 0x41302;
        public const int SCHED_S_TASK_HAS_NOT_RUN = 0x41303;

        /// <summary>
        /// There are no more runs scheduled for this task.
        /// </summary>
        public const int SCHED_S_TASK_NO_MORE_RUNS = 0x41304;
        
        /// <summary>
        /// Task cannot run.
        /// </summary>
        public const int SCHED_S_TASK_NOT_SCHEDULED = 0x41305;
        public const int SCHED_S_TASK_TERMINATED = 0x41306;
        public const int SCHED_S_TASK_NO_VALID_TRIGGERS = 0x41307;
        public const int SCHED_S_EVENT_TRIGGER = 0x41308;
        
        /// <summary>
        /// Failure codes have the high bit set and exceed int.MaxValue, hence unchecked: 0x80041309
        /// is stored as -2147216631.
        /// </summary>
        public const int SCHED_E_TRIGGER_NOT_FOUND = unchecked((int)0x80041309);
        public const int SCHED_E_TASK_NOT_READY = unchecked((int)0x8004130A);
        public const int SCHED_E_TASK_NOT_RUNNING = unchecked((int)0x8004130B);
        /// <summary>
        /// Service is not installed.
        /// </summary>
        public const int SCHED_E_SERVICE_NOT_INSTALLED = unchecked((int)0x8004130C);
        

        /// <summary>
        /// File name wasn't found.
        /// </summary>
        public const int SCHED_E_CANNOT_OPEN_TASK = unchecked((int)0x8004130D);
        public const int SCHED_E_INVALID_TASK = unchecked((int)0x8004130E);
        public const int SCHED_E_ACCOUNT_INFORMATION_NOT_SET = unchecked((int)0x8004130F);
        /// <summary>
        /// These two use facility 7, which holds Win32 error codes wrapped as HRESULTs, so they
        /// fall outside the 0x8004130x run around them.
        /// </summary>
        public const int SCHED_E_ACCOUNT_RESTRICTION = unchecked((int)0x8007052F);
        public const int SCHED_E_ACCOUNT_PASSWORD_INCORRECT = unchecked((int)0x8007052E);
        public const int SCHED_E_ACCOUNT_NAME_NOT_FOUND = unchecked((int)0x80041310);
        public const int SCHED_E_ACCOUNT_DBASE_CORRUPT = unchecked((int)0x80041311);
        public const int SCHED_E_NO_SECURITY_SERVICES = unchecked((int)0x80041312);
        public const int SCHED_E_UNKNOWN_OBJECT_VERSION = unchecked((int)0x80041313);
        public const int SCHED_E_UNSUPPORTED_ACCOUNT_OPTION = unchecked((int)0x80041314);
        public const int SCHED_E_SERVICE_NOT_RUNNING = unchecked((int)0x80041315);

        /// <summary>
        /// The Task Scheduler service must be configured to run in the System account to function properly.  Individual tasks may be configured to run in other accounts.
        /// </summary>
        public const int SCHED_E_SERVICE_NOT_LOCALSYSTEM = unchecked((int)0x80041316);

        /// <summary>
        /// User does not have access to the Task Scheduler.
        /// </summary>
        public const int E_ACCESSDENIED = unchecked((int)0x80070005);
    }
}
