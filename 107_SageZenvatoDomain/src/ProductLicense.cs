namespace Sage.Zenvato.Domain
{
    using System;
    using Sage.Zenvato.BusinessLogic;
    using Sage.Zenvato.Common;
    using Sage.Zenvato.DataTypes;
    using Sage.Zenvato.Domain.Events;
    using Sage.Zenvato.InterOp.Managed;
    using FrameworkCommon = Sage.DALRONO.RALNONO.Framework.Common;

    /// <summary>
    /// Provides product license registration
    /// </summary>
    public class ProductLicense
    {
        /// <summary>
        /// Environment Session for license tracking.
        /// </summary>
        private EnvironmentSession m_environmentSession = null;

        /// <summary>
        /// Initializes a new instance of the <see cref="ProductLicense"/> class.
        /// </summary>
        /// <param name="globalContext">The global context.</param>
        /// <param name="enivronmentSession">The enivronment session.</param>
        private ProductLicense(GlobalContext globalContext, EnvironmentSession enivronmentSession)
        {
            this.GlobalContext = globalContext;
            this.m_environmentSession = enivronmentSession;
        }

        /// <summary>
        /// Gets or sets the global context.
        /// </summary>
        /// <value>
        /// The global context.
        /// </value>
        protected GlobalContext GlobalContext { get; private set; }

        /// <summary>
        /// Acquires the license.
        /// </summary>
        /// <param name="globalContext">The global context.</param>
        /// <returns>The product license.</returns>
        /// <exception cref="LicenseNotAvailableException">License is currently unavailable. You have reached the maximum number of connections, please try again later.</exception>
        public static ProductLicense AcquireLicense(GlobalContextExternal globalContext)
        {
            ProductLicense productLicense = null;
            // The user limit comes from the serial number, so a missing serial number throws
            // before any lock is taken.
            int maxUsers = Sage.Zenvato.Common.FlavorManager.GetAllowedUserCount(ZenvatoConfiguration.Instance.SerialNumber);

            // Single user access version locks a file and also locks for multi user access
            using (SingleUserAccess objSua = new SingleUserAccess(SingleUserAccess.Area.Sessions))
            {
                SingleUserAccess.LockMode mode = SingleUserAccess.LockMode.IncludeDataAccess;
                // When the lock cannot be taken, no exception is raised and null is returned;
                // callers must check for null.
                if (objSua.StartSilent(mode, ZenvatoConfiguration.Instance.DataPath))
                {
                    if (ProductLicense.IsAPISessionAvailableEnv(maxUsers, globalContext.EnvironmentUseType))
                    {
                        EnvironmentSession environmentSession = EnvironmentSession.GetEnvironmentSession(
                            FrameworkCommon.Win32.SessionWorkstationName,
                            globalContext.UserName,
                            globalContext.EnvironmentUseType);

                        // A null session also gives a null licence without an exception.
                        if (environmentSession != null)
                        {
                            environmentSession.UpdateSession();
                            productLicense = new ProductLicense(globalContext, environmentSession);
                            // The heartbeat starts only after the session has been updated once,
                            // so the session is current before the timer first fires.
                            productLicense.StartSession();
                        }
                    }
                    else
                    {
                        throw new Exceptions.LicenseNotAvailableException("License is currently unavailable. You have reached the maximum number of connections, please try again later");
                    }
                }
            }

            return productLicense;
        }

        /// <summary>
        /// Determines whether [is API session available env] [the specified allowed users].
        /// </summary>
        /// <param name="allowedUsers">The allowed users.</param>
        /// <param name="useType">Type of the use.</param>
        /// <returns>
        ///   <c>true</c> if [is API session available env] [the specified allowed users]; otherwise, <c>false</c>.
        /// </returns>
        public static bool IsAPISessionAvailableEnv(int allowedUsers, LicenseUseType useType)
        {
            return EnvironmentSession.IsAPISessionAvailableEnv(allowedUsers, useType);
        }

        /// <summary>
        /// Releases the session.
        /// </summary>
        public void ReleaseSession()
        {
            if (this.m_environmentSession != null)
            {
                // The heartbeat is unhooked before the release so no timer tick updates a released
                // session.
                EventTimer.Instance.EventTimerEvent -= new EventTimer.EventTimerEventHandler(this.Heartbeat);
                this.m_environmentSession.Release();
            }
        }

        /// <summary>
        /// Starts the session.
        /// </summary>
        private void StartSession()
        {
            // The handler is added on every call, so calling this twice would update the session
            // twice per tick.
            EventTimer.Instance.EventTimerEvent += new EventTimer.EventTimerEventHandler(this.Heartbeat);
        }

        /// <summary>
        /// Heartbeats the specified sender.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void Heartbeat(object sender, EventArgs e)
        {
            if (this.m_environmentSession != null)
            {
                this.m_environmentSession.UpdateSession();
            }
        }
    }
}
