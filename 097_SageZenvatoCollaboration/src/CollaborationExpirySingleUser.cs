using Microsoft.Win32;
using Sage.Collaboration;
using Sage.Zenvato.BusinessLogic;
using Sage.Zenvato.Common;
using Sage.Zenvato.DataAccess;
using System;
using System.Timers;

namespace Sage.Zenvato.Collaboration
{
    /// <summary>
    /// Implementation of CollaborationExpiryBase that performs an automatic shutdown in single user mode instead of closing just the company
    /// </summary>
    public class CollaborationExpirySingleUser : CollaborationExpiryBase
    {
        //Default timeout if the setting is not found
        private readonly TimeSpan DEFAULT_TIMEOUT = new TimeSpan(0, 60, 0);

        //Singleton instance
        private static CollaborationExpirySingleUser m_instance;

        //The preference setting
        protected override TimeSpan ExpiryInterval
        {
            get
            {
                using (MachineUserPreferences machineUserPreferences = new MachineUserPreferences())
                {
                    machineUserPreferences.SetCurrentKey(RegistryRootEnum.LocalMachine, PreferenceGroup.SageDrive, RegistryOpenMode.Read);
                    // The setting is stored in whole minutes, and the default is 60. A stored
                    // value of 0 gives a zero interval, which System.Timers.Timer rejects.
                    return new TimeSpan(0, machineUserPreferences.GetValue(Preference.Sage_Drive_Idle_Timer_Single_User, (int)DEFAULT_TIMEOUT.TotalMinutes), 0);
                }
            }
        }

        /// <summary>
        /// Singleton instance
        /// </summary>
        public static CollaborationExpirySingleUser Instance
        {
            get
            {
                if (m_instance == null)
                {
                    // Lazy creation without a lock; the first access must happen from a single
                    // thread, or two instances can be built.
                    m_instance = new CollaborationExpirySingleUser();
                }

                return m_instance;
            }
        }

        private CollaborationExpirySingleUser()
        {

        }

        /// <summary>
        /// close the databases and put the app in single user mode.
        /// </summary>
        protected override void DoShutdown()
        {
            // false means the company is force-closed into single-user mode instead of being
            // closed and reopened.
            CloseCompany(false);
        }     

        public void StartSageDriveSingleUserTimeout()
        {
            // The timeout applies only when multi-user access is not enabled by entitlement.
            if (!CompanyContext.Instance.Services.Entitlement.GetSageDriveMultiUserEnabled())
            {
                Start();
            }
        }
    }
}
