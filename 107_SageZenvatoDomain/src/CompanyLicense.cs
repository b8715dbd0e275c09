/*
 * Holds an API licence session for one company. AcquireSession checks seat availability inside a
 * single-user access scope on the company path, then creates and saves a session record with the
 * serial number, workstation name and a random extension. While the session is held, each
 * EventTimer event calls Heartbeat to update it, and ReleaseSession ends it and stops the
 * heartbeat. SerialNumber, Extension, ReleaseSession and DirectAccessDbUserId need a successful
 * AcquireSession first, because the session field stays null until then.
 */
using System;
using bll = Sage.Zenvato.BusinessLogic;
using common = Sage.Zenvato.Common;
using System.Data.SqlClient;
using Sage.Zenvato.InterOp.Managed;
using Sage.Zenvato.Domain.Events;
using Sage.DALRONO.RALNONO.Framework.Common;
using Sage.Zenvato.DataTypes;

namespace Sage.Zenvato.Domain
{
    /// <summary>
    /// For internal use with the desktop products.
    /// </summary>
    public class CompanyLicense
    {
        public CompanyLicense()
        {
        }

        /// <summary>
        /// Null until AcquireSession succeeds, and every other instance member reads it.
        /// </summary>
        private bll.CompanySession m_companySession;

        public string SerialNumber
        {
            get
            {
                return m_companySession.SerialNumber;
            }
        }

        public int Extension
        {
            get
            {
                return m_companySession.Extension;
            }
        }

        public bool AcquireSession(CompanyIdentifier companyId)
        {
            bool result = false;
            using (SingleUserAccess suAccess = new SingleUserAccess(SingleUserAccess.Area.APISession))
            {
                SingleUserAccess.LockMode mode = SingleUserAccess.LockMode.none;
                // If this returns false, result stays false, so no session is saved and no
                // heartbeat is subscribed.
                if (suAccess.StartSilent(mode, companyId.Path))
                {
                    result = IsAPISessionAvailableCo(LicenseUseType.APIUser);

                    if (result)
                    {
                        // create and save session
                        m_companySession = new bll.CompanySession();
                        m_companySession.Workstation = Win32.SessionWorkstationName;
                        m_companySession.SerialNumber = GetSerialNumber();
                        
                        // create an extension outside the range 0 to 100
                        m_companySession.Extension = Guid.NewGuid().GetHashCode();
                        // Redraws while the hash is in 0 to 100 inclusive, so 42 or 100 is redrawn
                        // while -5 or 101 is kept.
                        while (m_companySession.Extension >= 0  && m_companySession.Extension <= 100)
                        {
                            m_companySession.Extension = Guid.NewGuid().GetHashCode();
                        }

                        m_companySession.UseType = LicenseUseType.APIUser;
                        m_companySession.Save();
                    }
                }
            }

            if (result)
            {
                // Subscribed only after a session has been saved, and ReleaseSession removes this
                // handler.
                EventTimer.Instance.EventTimerEvent += Heartbeat;
            }

            return result;
        }

        public static bool IsAPISessionAvailableCo(Sage.Zenvato.DataTypes.LicenseUseType useType)
        {
            // Availability combines the configured serial number with the user count allowed for
            // that serial.
            string serialNumber = GetSerialNumber();

            int userCount = common.FlavorManager.GetAllowedUserCount(serialNumber);

            return bll.CompanySession.IsAPISessionAvailableCo(serialNumber, userCount, useType);
        }

        private static string GetSerialNumber()
        {
            return ZenvatoConfiguration.Instance.SerialNumber;
        }

        /// <summary>
        /// For internal use with the desktop products.
        /// </summary>
        public void ReleaseSession()
        {
            m_companySession.EndSession();
            EventTimer.Instance.EventTimerEvent -= Heartbeat;
        }

        internal string DirectAccessDbUserId()
        {
            return m_companySession.DirectAccessDbUserId();
        }

        private void Heartbeat(object sender, EventArgs e)
        {
            // Runs on each EventTimer event while subscribed and calls UpdateSession on the
            // current session.
            m_companySession.UpdateSession();
        }
    }

}
