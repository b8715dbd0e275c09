using System;
using System.Collections.Generic;
using System.Text;
using Sage.Zenvato.BusinessLogic;
using Sage.Zenvato.Common;
using Sage.Zenvato.DataAccess;
using Sage.Zenvato.DataTypes;
using Sage.Zenvato.Domain.DataTypes;
using Sage.Zenvato.Domain.Entities;
using Sage.Zenvato.Domain.Events;
using Sage.Zenvato.Domain.Exceptions;
using Sage.DALRONO.RALNONO.Framework.BusinessLogic;
using Sage.DALRONO.RALNONO.Framework.DataAccess;
using Sage.DALRONO.RALNONO.Framework.Common;
using RecordNotFoundException = Sage.DALRONO.RALNONO.Framework.DataTypes.RecordNotFoundException;
using ConcurrencyException = Sage.DALRONO.RALNONO.Framework.DataTypes.ConcurrencyException;
using DatabaseException = Sage.DALRONO.RALNONO.Framework.DataTypes.DatabaseException;
using System.Reflection;
using Sage.Collaboration;
using Sage.Collaboration.Common;
using Sage.Zenvato.CompanyTiering.BusinessLogic;
using AuthorizationException = Sage.Zenvato.Domain.Exceptions.AuthorizationException;
using APIApplicationAccess = Sage.Zenvato.Domain.Entities.APIApplicationAccess;

namespace Sage.Zenvato.Domain
{
    /// <summary>
    /// Company context opened by an outside application; it adds application identification, a
    /// dedicated API user, a licence seat, audit and usage entries and remote data access handling
    /// on top of the external company context.
    /// </summary>
    public class APICompanyContext : CompanyContextExternal, IDisposable
    {
        public const string AUTHENTICATION_CREDENTIALS_SUPPLEMENTAL_DESCRIPTION = "SupplementalDescription";
        public const string AUTHENTICATION_CREDENTIALS_SUPPLEMENTAL_OBJECT = "SupplementalObject";
        private const string DIRECT_DATA_ACCESS = "DirectDataAccess";
        private const string DISABLE_AUTO_ACCESS = "DisableAutoAccess";
        private AuthorizationResult m_authorizationResult;
        private string m_applicationName;
        private Entities.LogonSession m_logonSession;
        private ApplicationCredentials m_applicationCredentials;
        private string m_applicationIdentifier;
        private IDictionary<string, object> m_authenticationCredentials;
        private const string REFERENCE_CLOSE_TXT = "External Company Close...";
        private const string REFERENCE_OPEN_TXT = "External Company Open...";
        private const string AUDIT_FORMAT_CLOSE = "{0} closed company from {1}\\{2}";
        private const string AUDIT_FORMAT_OPEN = "{0} opened company from {1}\\{2}";
        private Entities.NameAndAddress m_address;

        /// <summary>
        /// The licence object is created here and not on open, so Close and the session timer
        /// always have one to use, even when open fails part way.
        /// </summary>
        public APICompanyContext(ApplicationIdentifierData appIdData, GlobalContext domainGlobalContext, CompanyIdentifier companyId)
            : base(domainGlobalContext, companyId)
        {
            m_applicationIdentifier = appIdData.ApplicationIdentifier;
            m_applicationCredentials = ApplicationCredentials.Collect(appIdData);
            m_productCompanyLicense = new CompanyLicense();
        }

        public AuthorizationResult AuthorizationResult
        {
            get { return m_authorizationResult; }
            set { m_authorizationResult = value; }
        }

        /// <summary>
        /// Created lazily on first use, so the session entity exists only once the logon is
        /// recorded.
        /// </summary>
        private Entities.LogonSession LogonSession
        {
            get
            {
                if (m_logonSession == null)
                {
                    m_logonSession = Factories.LogonSessionFactory.Create();
                }

                return m_logonSession;
            }
        }
        /// <summary>
        /// Address is captured on Close and used after close to retrieve
        /// contact information.
        /// </summary>
        public Entities.NameAndAddress Address
        {
            get
            {
                // The address is built only while the company is open and kept in the field, so a
                // value read before close stays readable after it; CloseInternal captures it.
                if (m_address == null && !IsClosed)
                {
                    m_address = Factories.NameAndAddressFactory.Create(new Sage.Zenvato.BusinessLogic.NameAndAddress(null,
                        "Name", new Sage.Zenvato.DataAccess.NameAndAddressData(
                        Company.Instance.Name.Name,
                        Company.Instance.Name.Address1,
                        Company.Instance.Name.Address2,
                        Company.Instance.Name.City,
                        Company.Instance.Name.State,
                        Company.Instance.Name.Zip,
                        Company.Instance.Name.Country)));
                }
                return m_address;
            }
        }

        public AccountingMethodType AccountingMethod
        {
            get
            {
                // Reading the accounting method needs the open company record, so a closed context
                // throws instead of returning a default.
                if (!IsClosed)
                {
                    return Company.Instance.IsCashBasis ? AccountingMethodType.CashBasis : AccountingMethodType.Accrual;
                }
                throw new CompanyClosedException();                
            }
        }

        public void Open()
        {
            Open(null);
        }

        // Overloaded Open method to support storing secondary arbitrary Identification, Authentication and Authorization credentials. 
        // Add authentication credential storage
        // By default OpenTemplateMethod store the authentication in private field so it can be access in OpenInteral method
        public void Open(IDictionary<string, object> authenticationCredentials, bool sageDriveHoldLock = false)
        {
            // Checked before storing, so bad supplemental data never reaches the open steps.
            AssertAuthenticationCredentialsValid(authenticationCredentials);
            // OpenInternal reads the credentials from this field, because the template method
            // passes only the lock flag.
            m_authenticationCredentials = authenticationCredentials;
            try
            {
                // Replace supplemental creds with patner creds                       
                m_applicationCredentials.ApplySupplementalCredentials(authenticationCredentials);
                OpenTemplateMethod(sageDriveHoldLock);
            }
            finally
            {
                // Cleared in finally so the credentials, which may now hold a direct access login,
                // are not kept once the open call returns or fails.
                m_authenticationCredentials = null;
            }
        }

        public void Close()
        {
            using (new InteropWrapper<IInteropCaller>("PAWPosting.dll",
                                                      "PAWPosting.InteropCaller",
                                                      BusinessLogic.CompanyContext.Instance.CompanyDataPath))//Close
            {
                // The posting interop wrapper is held open for the whole close, so close work that
                // posts through it has the company data path set.
                CloseTemplateMethod();
            }
        }

        private void OpenForInternalUse()
        {
            // With no access mode the database password cannot be looked up, and the default
            // database is left as it is.
            if (CompanyAccessMode != null)
            {
                string accessID = "COMPANY_DB_PASSWORD";
                string password = string.Empty;
                using (
                    DbOperationContext ctx =
                        DbManager.Instance.GetOperationContext(true,
                                                               new ConnectionParameters(CompanyId.ServerName,
                                                                                        CompanyId.DbName,
                                                                                        "Sage",
                                                                                        accessID)))
                {
                    // The company user password is read through a short-lived connection and then
                    // used to set the default database for everything that follows.
                    password = User.GetCompanyUserPassword(ctx);
                }

                DbManager.Instance.SetDefaultDatabase(new ConnectionParameters(CompanyId.ServerName,
                                                                               CompanyId.DbName,
                                                                               "Master",
                                                                               password));
            }
            PostOpen();
        }

        private void CloseForInternalUse()
        {
            PostClose();
        }

        /// <summary>
        /// Open order: internal open, remote data setup, identification check, user sign-in and
        /// licence seat, direct access user, base open, audit, usage tracking. Any failure undoes
        /// the internal open and rethrows.
        /// </summary>
        protected override void OpenInternal(bool sageDriveHoldLock = false)
        {
            if (CompanyAccessMode != null)
            {
                OpenForInternalUse();

                try
                {
                    using (new InteropWrapper<IInteropCaller>("PAWPosting.dll",
                                                            "PAWPosting.InteropCaller",
                                                            BusinessLogic.CompanyContext.Instance.CompanyDataPath))//Open
                    {
                        // if not new company, call Collab Api SettingUp CloudCompanyProperties flow
                        // This flow handles sage drive holding lock, updating headers, backup logic and also emitting Import within backup so everyone is aware of the open
                        if (!Company.Instance.IsSageDriveInUse ||
                            SageDriveReturnValueExceptionsHelper(CollaborationUtil.Instance.SetupCloudCompanyProperties(sageDriveHoldLock, true)))
                        {
                            // Payload collection can only start after SetupCloudCompanyProperties,
                            // which is what creates the backup folder the consumer watches.
                            if (Company.Instance.IsSageDriveInUse)
                            {
                                // Start a payload consumption (background worker that is triggered by prt files changes)
                                // If there is a SageDrive company, we need to listen for payloads being deposited into the inbound folder - even before user performs a create or upload
                                // Before this point, the backup folder does not exist so the consumer wouldn't know where to start watching
                                CollaborationUtil.Instance.StartPayloadCollection();
                            }

                            AuthenticationResult result = AuthenticationResult.Successful;
                            // 1. Accept null or empty string for application identifier.
                            // 2. Check sample company at the same time to only allow sample company without app id to be opened
                            if (string.IsNullOrEmpty(m_applicationIdentifier) && !FlavorManager.IsSampleCompany(CompanyId.Path, CompanyId.CompanyName))
                            {
                                result = AuthenticationResult.Failed;
                                throw new InvalidApplicationIdentifierException("When application identifier is not supplied, only sample companies can be opened.");
                            }

                            // Always true here, since the failed case above throws; the check
                            // keeps the sign-in step gated on the result.
                            if (result == AuthenticationResult.Successful)
                            {
                                result = InitializeUserContext(m_applicationCredentials);
                            }

                            if (result == AuthenticationResult.Successful)
                            {
                                // The session timer is reset with this session and seat, then
                                // stopped at once, so an API session is not timed out like an
                                // interactive one.
                                WrappedContext.SessionTimer.ResetTimer(m_logonSession.SessionId,
                                                                      WrappedContext.CurrentUser.UserID,
                                                                      m_productCompanyLicense.SerialNumber,
                                                                      m_productCompanyLicense.Extension, 0, false);
                                WrappedContext.SessionTimer.StopTimer();
                                // Runs while m_authenticationCredentials is still set by Open, so
                                // a direct access login can be written back into the caller's
                                // dictionary.
                                ManageDirectAccessDBUserForOpen();
                            }
                            else
                            {
                                throw new AuthorizationException(AuthorizationResult, "Authentication failed.");
                            }

                            // The base open runs only once the user is signed in, so audit entries
                            // and later events have a current user.
                            base.OpenInternal();
                            m_applicationName = m_applicationCredentials.ApplicationName;
                            string auditMessage = string.Format(AUDIT_FORMAT_OPEN, m_applicationName,
                                                                Environment.MachineName, Environment.UserName);
                            AuditRecorder.RecordEntry(REFERENCE_OPEN_TXT, WrappedContext.CurrentUser.UserID,
                                                      AuditTrailActionType.Misc, AuditTrailType.AUDTR_OTHER,
                                                      auditMessage);

                            // Usage tracking runs last and swallows its own errors, so it never
                            // fails an otherwise good open.
                            TrackSdkAppIdInPEP();
                        }
                        else
                        {                            
                            ZenvatoLogFile.Instance.ErrorFormat(LogFile.LogCategory.ApiWebService, "{0}: Remote Data Access company could not be opened.", System.Reflection.MethodBase.GetCurrentMethod().Name);
                            throw new SageDriveAccessException("Remote Data Access company could not be opened.");
                        }

                        CompanyTieringService.CompanyOpenedExternal();
                        WrappedContext.CompanyOpenedExternal();
                    }
                }
                catch
                {
                    // Any failure, including ones thrown after the user was signed in, undoes the
                    // internal open before the exception goes back to the caller.
                    CloseForInternalUse();
                    throw;
                }
            }
            else
            {
                // Without an access mode nothing was opened, so there is nothing to undo before
                // throwing.
                AuthorizationResult = AuthorizationResult.CompanyLocked;
                throw new AuthorizationException(AuthorizationResult, "Company access not available at this time.");
            }
        }

        private void TrackSdkAppIdInPEP()
        {
            // Every tracking failure is ignored, so usage reporting never blocks opening a
            // company.
            try
            {
                PEPUsage pepUsage = new PEPUsage();
                pepUsage.LoadDefaults();
                pepUsage.UserId = Environment.UserName;
                pepUsage.UsageDate = DateTime.Now;
                pepUsage.MachineId = Environment.MachineName;
                pepUsage.TrackingType = 19;
                pepUsage.PTUserGuid = Guid.Empty;
                // Create TrackingId as: <ProductName> (<ApplicationName>) - <PublisherName>
                string productName = m_applicationCredentials.ProductName ?? string.Empty;
                string appName = m_applicationName ?? string.Empty;
                string publisherName = m_applicationCredentials.PublisherName ?? string.Empty;
                // Tracking id shape: "Product (App) - Publisher"; the parts in brackets and after
                // the dash are left out when empty, so "Payroll", "Sync" and "Acme" give "Payroll
                // (Sync) - Acme".
                StringBuilder tid = new StringBuilder(productName);
                if (!string.IsNullOrEmpty(appName))
                {
                    tid.Append(" (").Append(appName).Append(")");
                }
                if (!string.IsNullOrEmpty(publisherName))
                {
                    tid.Append(" - ").Append(publisherName);
                }
                string fullTid = tid.ToString();
                // Cut to at most 99 characters; shorter ids are kept whole.
                pepUsage.TrackingId = fullTid.Substring(0, Math.Min(fullTid.Length, 99));
                pepUsage.ActivationCount = 1;
                pepUsage.MatchAndSave();
            }
            catch (Exception)
            {
                // Ignore tracking errors
            }
        }

        protected override void CloseInternal()
        {
            // Both timer handlers are removed first so no heartbeat or logout check runs against a
            // context being torn down; removing a handler that was never added has no effect.
            EventTimer.Instance.EventTimerEvent -= CheckForLogoutRequest;
            EventTimer.Instance.EventTimerEvent -= UpdateLogonSessionHeartbeat;
            // The message is formatted before the application name is cleared further down.
            string auditMessage = string.Format(AUDIT_FORMAT_CLOSE, m_applicationName, Environment.MachineName, Environment.UserName);
            m_address = Address;
            // WrappedContext is null when the company never fully opened; then only the fields are
            // reset and the base close runs.
            if (WrappedContext != null)
            {
                // force end data collection session to avoid blocking company backup process during close
                CollectDataInteropHelper.EndSanCollectDataSession();

                // Only SageDriveException, given directly or as the inner exception, is swallowed
                // here; anything else stops the close.
                try
                {
                    AuditRecorder.RecordEntry(REFERENCE_CLOSE_TXT, WrappedContext.CurrentUser.UserID,
                                          AuditTrailActionType.Misc,
                                          AuditTrailType.AUDTR_OTHER, auditMessage);
                }
                catch (Exception ex)
                {
                    // Swallow SageDriveException, a background send Collab file could cause lock conflict and should not prevent company close from proceeding
                    if (!(ex is SageDriveException) && (ex.InnerException == null || !(ex.InnerException is SageDriveException)))
                    {
                        throw;
                    }
                }

                // Pending uploads finish before the locks are released, and the payload consumer
                // stops last so it does not process payloads once the company is closed for
                // external use.
                if (Company.Instance.IsSageDriveInUse)
                {
                    // Complete any upload of payloads that occurred during the previous API/Import operations
                    CollaborationUtil.Instance.CompletePayloadUploads();

                    // Release Collab Locks on Logout
                    CollaborationUtil.Instance.ReleaseAllLocks(1, CollaborationLockLayer.InnerLayerLock);

                    // To prevent the consumer processing a COD payload when COD should not be running (because of concurrency check)
                    // Stop the consume payload background worker because we are finished with the Collab DB for a while 
                    // (until we reopen the company for external use, which starts another background worker).
                    CollaborationUtil.Instance.StopConsumePayloadBackgroundWorker();
                }

                // Drops the read-only direct access user before the licence seat that its user id
                // comes from is released.
                ManageDirectAccessDBUserForClose();

                // PMET-50009 - logon session end
                m_logonSession.MyEntity.EndSession();

                // PMET-46215
                m_productCompanyLicense.ReleaseSession();

                // close session timer
                WrappedContext.CloseCompany();
            }

            // Cleared after the session and licence are ended, because those steps still read the
            // company and user.
            CompanyId = null;
            m_globalContext = null;
            m_applicationName = string.Empty;
            base.CloseInternal();
        }

        // Method to not create direct access db user on server whenever API is open internally
        // instead do it when API is open by external API caller.
        private static bool IsSDataCallingUs()
        {
            bool isWeb = false;
            Assembly entry = Assembly.GetEntryAssembly();
            if (entry != null)
            {
                isWeb = string.Compare(entry.GetName(false).Name, "Sage.SData.Service", true) == 0;
            }
            return isWeb;
        }

        private void ManageDirectAccessDBUserForOpen()
        {
            using (DbOperationContext context = DbManager.Instance.GetOperationContext(true, "DEFAULT"))
            {
                // A direct access login is made only for the web data service, and only when the
                // caller asked for it with the DirectDataAccess key.
                if (IsSDataCallingUs() && m_authenticationCredentials != null && m_authenticationCredentials.ContainsKey(DIRECT_DATA_ACCESS))
                {
                    string userid = m_productCompanyLicense.DirectAccessDbUserId();
                    // The password is 8 hex characters taken from the middle of a new GUID written
                    // without dashes.
                    string password = Guid.NewGuid().ToString("N").Substring(16, 8);
                    PervasiveDbManager.ReplaceDbUser(context, userid, password, PervasiveDbManager.DB_GROUP_READONLY);
                    // The login is handed back by overwriting the caller's DirectDataAccess entry
                    // with the connection details.
                    m_authenticationCredentials[DIRECT_DATA_ACCESS] =  new DBConnectionInfo(DbManager.Instance.DefaultServer, DbManager.Instance.DefaultDatabase, userid, password); 
                }
                // Runs on every open, whether or not a user was just made.
                PervasiveDbManager.CleanupDirectAccessDbUsers(context);
            }
        }

        private void ManageDirectAccessDBUserForClose()
        {
            try
            {
                // Only the web data service ever creates this user, so others skip the drop.
                if (IsSDataCallingUs())
                {
                    using (DbOperationContext context = DbManager.Instance.GetOperationContext(true, "DEFAULT"))
                    {
                        string userid = m_productCompanyLicense.DirectAccessDbUserId();
                        PervasiveDbManager.DropDbUser(context, userid);
                    }
                }
            }
            catch (DatabaseException)
            {
                // Not found possible if license session expired
            }
        }

        /// <summary>
        /// Checks and, where allowed, records the application's access rights without keeping the
        /// company open; the result is also kept in AuthorizationResult.
        /// </summary>
        public AuthorizationResult VerifyAccess(bool requestAccess)
        {
            return VerifyAccess(requestAccess, null);
        }

        public AuthorizationResult VerifyAccess(bool requestAccess, IDictionary<string, object> authenticationCredentials)
        {
            AssertAuthenticationCredentialsValid(authenticationCredentials);
            
            // Replace all supplemental creds with partner creds 
            m_applicationCredentials.ApplySupplementalCredentials(authenticationCredentials);

            // Starts as Authorized, so a company with no access mode, where the checks below are
            // skipped, reports Authorized.
            m_authorizationResult = AuthorizationResult.Granted;
            PreOpen();
            OpenForInternalUse();
            try
            {
                using (new InteropWrapper<IInteropCaller>("PAWPosting.dll",
                                                           "PAWPosting.InteropCaller",
                                                            BusinessLogic.CompanyContext.Instance.CompanyDataPath))
                {
                    // if not new company, call Collab Api SettingUp CloudCompanyProperties flow
                    if (!Company.Instance.IsSageDriveInUse || 
                        SageDriveReturnValueExceptionsHelper(CollaborationUtil.Instance.SetupCloudCompanyProperties(false, false)))
                    {
                        if (Company.Instance.IsSageDriveInUse)
                        {
                            // Start a payload consumption (background worker that is triggered by prt files changes)
                            // If there is a SageDrive company, we need to listen for payloads being deposited into the inbound folder - even before user performs a create or upload
                            // Before this point, the backup folder does not exist so the consumer wouldn't know where to start watching
                            CollaborationUtil.Instance.StartPayloadCollection();
                        }

                        if (CompanyAccessMode != null)
                        {
                            // 1. Accept null or empty string for application identifier.
                            // 2. Check sample company at the same time to only allow sample company without app id to be opened
                            if (string.IsNullOrEmpty(m_applicationIdentifier) && !FlavorManager.IsSampleCompany(CompanyId.Path, CompanyId.CompanyName))
                            {
                                m_authorizationResult = AuthorizationResult.NoCredentials;
                                throw new InvalidApplicationIdentifierException("When application identifier is not supplied, only sample companies can be opened.");
                            }

                            // Access records are looked at or created only while an API licence
                            // seat is free; otherwise this throws.
                            if (CompanyLicense.IsAPISessionAvailableCo(LicenseUseType.APIUser))
                            {
                                m_authorizationResult = AuthorizationResult.None;
                                // First contact: an application owned by the publisher gets Granted
                                // access and its own third-party user, and any other gets a
                                // Pending record only when requestAccess is true. With neither,
                                // the result stays Unknown.
                                if (!APIApplicationAccess.DoesAnyAPIApplicationAccessExist(m_applicationCredentials))
                                {
                                    if (m_applicationCredentials.IsSageOwned)
                                    {
                                        var apiAppAccess = Factories.APIApplicationAccessFactory.Create();
                                        apiAppAccess.ChecksumKey = APIApplicationAccess.ComputeChecksumKey(m_applicationCredentials, apiAppAccess);
                                        apiAppAccess.Access = AuthorizationResult.Granted;
                                        apiAppAccess.UserName = User.CreateThirdPartyUser(apiAppAccess.Name);
                                        apiAppAccess.Save();
                                        m_authorizationResult = apiAppAccess.Access;
                                    }
                                    else if (requestAccess) //option to prompt for license access
                                    {
                                        var apiAppAccess = Factories.APIApplicationAccessFactory.Create();
                                        apiAppAccess.ChecksumKey = APIApplicationAccess.ComputeChecksumKey(m_applicationCredentials, apiAppAccess);
                                        apiAppAccess.Access = AuthorizationResult.Pending;
                                        apiAppAccess.Save();
                                        m_authorizationResult = apiAppAccess.Access;
                                    }
                                }
                                else
                                {
                                    APIApplicationAccess apiAppAccess =
                                        APIApplicationAccess.GetAPIApplicationAccess(this, m_applicationCredentials);
                                    m_authorizationResult = apiAppAccess.Access;

                                    // A denied record is deleted so the application can ask again,
                                    // while this call still returns Denied.
                                    if (apiAppAccess.Access == AuthorizationResult.Denied)
                                    {
                                        try
                                        {
                                            apiAppAccess.Delete();
                                        }                                            
                                        catch (Exception)
                                        {
                                            // Need to ignore Delete exception because it should never stop App Identification and  Authentication
                                            // will take care of denied access.
                                        }
                                    }
                                }
                            }
                            else
                            {
                                throw new Exceptions.LicenseNotAvailableException(
                                    "License is currently unavailable. You have reached the maximum number of connections, please try again later");
                            }
                        }
                    }
                    else
                    {
                        ZenvatoLogFile.Instance.ErrorFormat(LogFile.LogCategory.ApiWebService, "{0}: Remote Data Access company could not be opened.", System.Reflection.MethodBase.GetCurrentMethod().Name);
                        throw new SageDriveAccessException("Remote Data Access company could not be opened.");
                    }
                }
            }
            finally
            {
                // Locks are released and the internal open undone in every case, since this check
                // leaves the company closed.
                CollaborationUtil.Instance.ReleaseAllLocks(1, CollaborationLockLayer.InnerLayerLock);
                CloseForInternalUse();
            }
            return m_authorizationResult;
        }
        
        /// <summary>
        /// Initialize the user context as API is opened. The user is the one
        /// associated with the application's APIApplicationAccess record.
        /// </summary>
        /// <param name="applicationCredentials">
        /// Credentials of the calling application used to look up its APIApplicationAccess record.
        /// </param>
        private AuthenticationResult InitializeUserContext(ApplicationCredentials applicationCredentials)
        {
            // Returns Failed when there is no access record, when login is restricted, when the
            // user does not pass the checks or when access is not Granted; the reason is left in
            // AuthorizationResult.
            AuthenticationResult result = AuthenticationResult.Failed;
            try
            {
                using (DbOperationContext context = DbManager.Instance.GetOperationContext(true, "DEFAULT"))
                {
                    try
                    {
                        APIApplicationAccess apiAppAccess = APIApplicationAccess.GetAPIApplicationAccess(this, applicationCredentials);
                        if (apiAppAccess == null)
                        {
                            return result;
                        }

                        AuthorizationResult = apiAppAccess.Access;

                        User apiUser = new User();
                        // Check corresponding User associated with API App Access
                        apiUser.Load(apiAppAccess.UserName);

                        // Check if login restriction has passed
                        if (!WrappedContext.IsLoginRestricted(apiUser.EarliestLoginTime))
                        {
                            // Check user's permission and convert authorization result to authentication result
                            if (apiUser.IsActive == true && apiUser.IsNonInteractiveUser == true && !apiUser.IsDeleted && !apiUser.IsCompanyRecord && !apiUser.Inactive && apiUser.IsUserRecord)
                            {
                                AuthorizationResult = apiAppAccess.Access;
                                // Once (a first OEM open) is turned into Pending in the stored record but lets
                                // this open go ahead as Granted.
                                if (AuthorizationResult == AuthorizationResult.Once)
                                {
                                    apiAppAccess.Access = AuthorizationResult.Pending;
                                    apiAppAccess.Save();
                                    AuthorizationResult = AuthorizationResult.Granted;
                                }

                                if (AuthorizationResult == AuthorizationResult.Granted)
                                {
                                    // The licence seat is taken only once the user and access have
                                    // passed, and before the user is set, so a full licence leaves
                                    // no signed-in user.
                                    if (!m_productCompanyLicense.AcquireSession(CompanyId))
                                    {
                                        throw new Exceptions.LicenseNotAvailableException("License is currently unavailable. You have reached the maximum number of connections, please try again later");
                                    }

                                    WrappedContext.CurrentUser = apiUser;
                                    // The logout check is added only on success; CloseInternal
                                    // removes it together with the heartbeat handler.
                                    EventTimer.Instance.EventTimerEvent += CheckForLogoutRequest;
                                    RecordLogonSession();
                                    result = AuthenticationResult.Successful;
                                }
                            }
                        }
                        else
                        {
                            WrappedContext.CurrentUser = null;
                            AuthorizationResult = AuthorizationResult.LoginPrevented;
                        }
                    }
                    catch (RecordNotFoundException)
                    {
                        AuthorizationResult = AuthorizationResult.None;
                    }
                }
            }
            catch
            {
                // Any exception clears the current user so a failed open leaves nobody signed in.
                WrappedContext.CurrentUser = null;
                throw;
            }
            return result;
        }

        private void RecordLogonSession()
        {
            LogonSession.MyEntity.Username = WrappedContext.CurrentUser.UserID;
            LogonSession.MyEntity.Companyname = CompanyId.CompanyName;
            LogonSession.MyEntity.OSUsername = Environment.UserName;
            LogonSession.MyEntity.Companypath = CompanyId.Path;
            LogonSession.MyEntity.HostName = Win32.GetWorkstationName();
            LogonSession.Save();

            // Added after the first save so heartbeats only update a session that already exists.
            EventTimer.Instance.EventTimerEvent += UpdateLogonSessionHeartbeat;
        }

        private void UpdateLogonSessionHeartbeat(object sender, EventArgs e)
        {
            LogonSession.MyEntity.UpdateSession();
        }

        /// <summary>
        /// With a SupplementalObject entry the value must be non-null and of a serializable type,
        /// and a non-empty SupplementalDescription must also be given; a null dictionary passes.
        /// </summary>
        private void AssertAuthenticationCredentialsValid(IDictionary<string, object> authenticationCredentials)
        {
            if (authenticationCredentials != null)
            {
                string description = string.Empty;
                object supplementalObject = null;
                if (authenticationCredentials.ContainsKey(AUTHENTICATION_CREDENTIALS_SUPPLEMENTAL_OBJECT))
                {
                    supplementalObject = authenticationCredentials[AUTHENTICATION_CREDENTIALS_SUPPLEMENTAL_OBJECT];
                    if (supplementalObject != null)
                    {
                        if (!supplementalObject.GetType().IsSerializable)
                        {
                            throw new ArgumentException();
                        }
                    }
                    else
                    {
                        // A present key with a null value is refused, not treated as absent.
                        throw new NullReferenceException("SupplementalObject cannot be null.");
                    }
                }

                if (authenticationCredentials.ContainsKey(AUTHENTICATION_CREDENTIALS_SUPPLEMENTAL_DESCRIPTION))
                {
                    // A null description value would throw here from ToString.
                    description = authenticationCredentials[AUTHENTICATION_CREDENTIALS_SUPPLEMENTAL_DESCRIPTION].ToString();
                }

                if (supplementalObject != null && string.IsNullOrEmpty(description))
                {
                    throw new ArgumentException("SupplementalDescription cannot be empty when SupplementalObject is supplied.");
                }
            }
        }

        protected override void OnOpened()
        {
            base.OnOpened();

            // Start a data collection session if data collection feature is enabled and available
            CollectDataInteropHelper.StartSanCollectDataSession();
        }

        private string GetAPIRegistryKey()
        {
            return "SOFTWARE\\Zenvato\\Version\\" + FlavorManager.GetVersionID().ToString() + "\\API";
        }

        /// <summary>
        /// Helper method for processing Sage Drive related return codes from the cod hub assembly
        /// </summary>
        /// <param name="returnValue">Sage Drive related return codes from the cod hub assembly</param>
        /// <returns>true if no actionable result, should only be called after an exception has been checked out and isn't from the CollabAPI call</returns>
        private bool SageDriveReturnValueExceptionsHelper(ReturnValue returnValue)
        {
            // Only Success returns; every other code throws, so callers' false branch is never
            // reached through this helper.
            switch (returnValue)
            {
                case ReturnValue.Success:
                    return true;
                case ReturnValue.SyncStateOutOfDate:
                    throw new SageDriveAccessException("This company needs to be opened with Sage 50 in order to apply the latest Remote Data Access data.");
                case ReturnValue.DatasetVersionUpdateRequired:
                    throw new Exceptions.IncompatibleCompanyVersionException("Company needs to be converted to new version. Open in Sage 50 to start conversion.");
                case ReturnValue.NewVersionRequired:
                    throw new Exceptions.IncompatibleCompanyVersionException("Sage 50 needs to be upgraded to newer version.");
                case ReturnValue.LockFailure:
                    throw new ConcurrencyException("Unable to open company at this time due to Remote Data Access lock conflict. Please try again later.");
                default:
                    throw new ConcurrencyException(string.Format("Unexpected Remote Data Access return value: {0}", returnValue));
            }
        }

        /// <summary>
        /// Disposing closes the company first so the session, licence seat and locks are ended
        /// before the base dispose; it runs once, since IsDisposed is checked.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (!IsDisposed)
            {
                if (disposing)
                {
                    Close();
                }

                base.Dispose(disposing);
            }
        }

    }
}
