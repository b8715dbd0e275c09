/*
 * Supplies CollaborationExpiryBase with an idle expiry interval read from machine-wide Sage Drive
 * preferences, through a single lazily created instance.
 */
using Sage.Zenvato.Common;
using System;

namespace Sage.Zenvato.Collaboration
{
    public class CollaborationExpiry : CollaborationExpiryBase
    {
        private static CollaborationExpiry m_instance;

        private readonly TimeSpan DEFAULT_TIMEOUT = new TimeSpan(0, 1, 0);

        private CollaborationExpiry() { }

        /// <summary>
        /// Read on every access from the local-machine registry group; the stored value counts
        /// whole minutes, with DEFAULT_TIMEOUT's 1 minute passed as the fallback, so a stored 5
        /// gives 0:05:00.
        /// </summary>
        protected override TimeSpan ExpiryInterval
        {
            get
            {
                TimeSpan expiryInterval;

                using (MachineUserPreferences machineUserPreferences = new MachineUserPreferences())
                {
                    machineUserPreferences.SetCurrentKey(RegistryRootEnum.LocalMachine,
                        PreferenceGroup.SageDrive, RegistryOpenMode.Read);

                    expiryInterval = new TimeSpan(0,
                        machineUserPreferences.GetValue(Preference.Sage_Drive_Idle_Timer,
                        (int)DEFAULT_TIMEOUT.TotalMinutes), 0);
                }

                return expiryInterval;
            }
        }

        /// <summary>
        /// Created on first access and reused afterwards; the private constructor makes this the
        /// only way to obtain an instance.
        /// </summary>
        public static CollaborationExpiry Instance
        {
            get
            {
                if (m_instance == null)
                {
                    m_instance = new CollaborationExpiry();
                }
                return m_instance;
            }
        }
    }
}
