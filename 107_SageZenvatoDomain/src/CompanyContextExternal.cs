namespace Sage.Zenvato.Domain
{
    using System;
    using Sage.Zenvato.Domain.Exceptions;
    using Sage.Zenvato.DataTypes;
    using framework = Sage.DALRONO.RALNONO.Framework;
    using Sage.Zenvato.BusinessLogic;
    using FrameworkCommon = Sage.DALRONO.RALNONO.Framework.Common;
    using Sage.Zenvato.DataAccess;

    /// <summary>
    /// CompanyContextExternal
    /// </summary>
    public abstract class CompanyContextExternal : CompanyContext
    {
        #region Protected Fields

        /// <summary>
        /// Product license object
        /// </summary>
        protected CompanyLicense m_productCompanyLicense;

        /// <summary>
        /// Safe delegate for the CloseNowEvent.
        /// </summary>
        protected FrameworkCommon.SafeDelegate m_logoutNowEventHandlers = null;

        /// <summary>
        /// Safe delegate for the CloseRequestedEvent.
        /// </summary>
        protected FrameworkCommon.SafeDelegate m_logoutPendingEventHandlers = null;

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="CompanyContextExternal"/> class.
        /// </summary>
        /// <param name="domainGlobalContext">The domain global context.</param>
        /// <param name="companyId">The company identifier.</param>
        public CompanyContextExternal(GlobalContext domainGlobalContext, CompanyIdentifier companyId)
            : base(domainGlobalContext)
        {
            // Runs before CompanyId is set, so the service is ready before any open step that may
            // need it.
            BusinessLogic.PTKmsServices.Initialize();

            // The setter is protected, so only this constructor or a subclass can change which
            // company this context stands for.
            this.CompanyId = companyId;
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// Gets the company id for this CompanyContext.
        /// </summary>
        public CompanyIdentifier CompanyId { get; protected set; }

        #endregion

        #region Protected Properties

        /// <summary>
        /// Gets a value indicating whether [is compatible schema version].
        /// </summary>
        protected bool IsCompatibleSchemaVersion
        {
            get
            {
                // Stays false when the version cannot be read, so an unreadable company is treated
                // as needing conversion.
                bool isSupportedVersion = false;

                // The version is read from disk only when the identifier does not already carry
                // one, and the result is stored back on CompanyId so later checks skip the read.
                if (string.IsNullOrEmpty(CompanyId.SchemaVersion))
                {
                    string companyInfoVersion = string.Empty;
                    CompanyId.SchemaVersion = BusinessLogic.CompanyContext.ReadSchemaVersion(CompanyId.Path, ref companyInfoVersion);
                }

                if (!string.IsNullOrEmpty(CompanyId.SchemaVersion))
                {
                    // A prefix match, so any schema version that begins with the configured
                    // version string counts as compatible.
                    isSupportedVersion = CompanyId.SchemaVersion.StartsWith(ZenvatoConfiguration.SCHEMA_VERSION_STRING);
                }

                return isSupportedVersion;
            }
        }

        /// <summary>
        /// Gets the company path.
        /// </summary>
        /// <value>
        /// The company path.
        /// </value>
        protected override string CompanyPath
        {
            get
            {
                return this.CompanyId.Path;
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Pres open.
        /// </summary>
        /// <exception cref="CompanySharedAccessException"></exception>
        protected override void PreOpen()
        {
            // Only one company can be open in the shared business layer at a time; reopening the
            // company that is already open is allowed.
            if (!BusinessLogic.CompanyContext.Instance.IsClosed && BusinessLogic.Company.Instance.CompanyName != this.CompanyId.CompanyName)
            {
                throw new CompanySharedAccessException(string.Format("Cannot open the company '{0}', while '{1}' is open", this.CompanyId.CompanyName, BusinessLogic.Company.Instance.CompanyName));
            }

            // The base pre-open runs only after the shared-access check, so it is never reached
            // while another company is open.
            base.PreOpen();

            // Checked before the business context is initialized, so an incompatible company never
            // touches the shared business layer.
            if (!this.IsCompatibleSchemaVersion)
            {
                throw new Exceptions.IncompatibleCompanyVersionException("Company requires conversion.");
            }

            BusinessLogic.CompanyContext.Initialize();

            // The data path must be set on the wrapped context before the in-use flag, since the
            // flag is raised for that path.
            this.WrappedContext = BusinessLogic.CompanyContext.Instance;
            this.WrappedContext.SetCompanyDataPath(this.CompanyId.Path);
            // A null access mode means the company could not be flagged in use, and the open is
            // refused.
            this.CompanyAccessMode = this.WrappedContext.FlagCompanyInUse(false);

            if (this.CompanyAccessMode == null)
            {
                throw new CompanySharedAccessException("Company can not be opened for shared access.");
            }
        }

        /// <summary>
        /// Opens the internal.
        /// </summary>
        /// <param name="sageDriveHoldLock">if set to <c>true</c> [SageDrive holds the lock].</param>
        protected override void OpenInternal(bool sageDriveHoldLock = false)
        {
            // The base open runs first, so Company.Instance holds this company's posting type when
            // it is checked below.
            base.OpenInternal(sageDriveHoldLock);
            try
            {
                // Only smart-posting companies need the extra database connection; other posting
                // types skip it.
                if ((PostingType)BusinessLogic.Company.Instance.PostingType == PostingType.SmartPosting)
                {
                    this.WrappedContext.InitializeSmartPostingDatabaseConnection();
                }
            }
            catch (Sage.Zenvato.DataTypes.SmartPostingConfigurationException ex)
            {
                // The configuration failure is kept as the inner exception so its detail survives
                // the translation.
                throw new ConfigurationException(ConfigurationException.ErrorCode.InvalidSmartPostingConfiguration, string.Empty, ex);
            }
        }

        /// <summary>
        /// Posts the close.
        /// </summary>
        protected override void PostClose()
        {
            // A context that never got past PreOpen has no wrapped context, so only the base close
            // runs.
            if (this.WrappedContext != null)
            {
                // The default database is cleared before the company is closed so no later call
                // uses this company's connection.
                framework.DataAccess.DbManager.Instance.ClearDefaultDatabase();
                this.WrappedContext.CloseCompany();
                // Cleared so a second close skips this block.
                this.WrappedContext = null;
            }

            base.PostClose();
        }

        /// <summary>
        /// Releases unmanaged and - optionally - managed resources.
        /// </summary>
        /// <param name="disposing">Called by dispose (true) or be destructor (false).</param>
        protected override void Dispose(bool disposing)
        {
            // The IsDisposed check keeps a second Dispose from reaching the base again.
            if (!this.IsDisposed)
            {
                base.Dispose(disposing);
            }
        }
        #endregion

        #region Static Methods and variables
        /// <summary>
        /// This method told when required to return User Security.
        /// </summary>
        /// <returns>boolean true or false.</returns>
        public static bool IsUserSecurityEnabled()
        {
            return BusinessLogic.User.IsUserSecurityEnabled();
        }

        #endregion
        #region Public Events

        /// <summary>
        /// Occurs when [logout now event].
        /// </summary>
        public event LogoutEventHandler LogoutNowEvent
        {
            add
            {
                // CombineUnique keeps a handler that is added twice from being called twice.
                this.m_logoutNowEventHandlers = FrameworkCommon.SafeDelegate.CombineUnique(this.m_logoutNowEventHandlers, value);
            }

            remove
            {
                this.m_logoutNowEventHandlers = FrameworkCommon.SafeDelegate.Remove(this.m_logoutNowEventHandlers, value);
            }
        }

        /// <summary>
        /// Occurs when [logout pending event].
        /// </summary>
        public event LogoutEventHandler LogoutPendingEvent
        {
            add
            {
                this.m_logoutPendingEventHandlers = FrameworkCommon.SafeDelegate.CombineUnique(this.m_logoutPendingEventHandlers, value);
            }

            remove
            {
                this.m_logoutPendingEventHandlers = FrameworkCommon.SafeDelegate.Remove(this.m_logoutPendingEventHandlers, value);
            }
        }
        #endregion

        #region Protected Methods

        /// <summary>
        /// Called when [logout now event].
        /// </summary>
        /// <param name="e">The event args.</param>
        protected void OnLogoutNowEvent(LogoutEventArgs e)
        {
            // The field is copied to a local first, so a handler removed during the call cannot
            // null it between the check and the invoke.
            var handlers = this.m_logoutNowEventHandlers;
            if (handlers != null)
            {
                // Throw away any exceptions thrown by 3rd party code
                handlers.InvokeSafe(this, e);
            }
        }

        /// <summary>
        /// Called when [logout pending event].
        /// </summary>
        /// <param name="e">The event args.</param>
        protected void OnLogoutPendingEvent(LogoutEventArgs e)
        {
            var handlers = this.m_logoutPendingEventHandlers;
            if (handlers != null)
            {
                // Throw away any exceptions thrown by 3rd party code
                handlers.InvokeSafe(this, e);
            }
        }

        /// <summary>
        /// Checks the server for a logout request.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        protected void CheckForLogoutRequest(object sender, EventArgs e)
        {
            // Assumes an open context: WrappedContext and its current user must not be null here.
            UserLogoutInfo logoutInfo = this.WrappedContext.CurrentUser.GetUserLogoutInfo();
            // Any other logout action raises no event.
            switch (logoutInfo.LogoutAction)
            {
                case UserLogoutAction.DisplayLogoutMessage:
                    this.OnLogoutPendingEvent(new LogoutEventArgs(logoutInfo));

                    break;

                case UserLogoutAction.Logout:
                    this.OnLogoutNowEvent(new LogoutEventArgs(logoutInfo));
                    break;
            }
        }
        #endregion
    }
}
