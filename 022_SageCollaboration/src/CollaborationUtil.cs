using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;

using Sage.Collaboration.Common;
using Sage.Collaboration.Common.WebContracts;
using Sage.DALRONO.RALNONO.Framework.Common;

namespace Sage.Collaboration
{
    /// <summary>
    /// Process-wide entry point for collaboration calls; nearly every method first checks that
    /// InitializeInstances has supplied all three services and otherwise returns a fixed default
    /// without calling out.
    /// </summary>
    public class CollaborationUtil
    {
        private static CollaborationUtil m_instance;
        

        #region Class Composition

        /// <summary>
        /// Class constructor
        /// </summary>
        private CollaborationUtil()
        {
        }

        /// <summary>
        /// A Singleton instance
        /// </summary>
        public static CollaborationUtil Instance
        {
            // The lazy check has no lock, so two threads reaching it at the same moment can each
            // build an instance; the last one assigned is the one kept.
            get
            {
                if (m_instance == null)
                    m_instance = new CollaborationUtil();
                return m_instance;
            }
        }

        #endregion

        #region Properties (public)

        /// <summary>
        /// The last user login email
        /// </summary>
        public string LastUserLogin
        {
            get
            {
                // LoginService is not null-checked here, so reading this before
                // InitializeInstances throws.
                return LoginService.GetLastUserLogin();
            }
        }

        #endregion

        #region Properties (protected)

        /// <summary>
        /// Interface providing access to backoffice specific code
        /// </summary>
        protected IBackOffice BackOffice { get; set; }

        /// <summary>
        /// Interface providing access to collaboration service (web service API) functions
        /// </summary>
        protected ICollaborationService CollaborationService { get; set; }

        /// <summary>
        /// Interface providing access to authentication specific code
        /// </summary>
        protected ILoginService LoginService { get; set; }

        #endregion

        #region General

        /// <summary>
        /// Checks if the company is in collab mode.
        /// </summary>
        /// <returns></returns>
        public bool IsCompanyInCollaboration()
        {
            // Gives false rather than throwing while the services are unset.
            return InstancesInitialized() && BackOffice.IsCompanyInCollaboration();
        }

        /// <summary>
        /// Records that a user is exiting the company.  If this collab company is not Sage Drive, then 
        /// this updates a flag that does the same thing as HasWriteAccess; it just blocks writes.  UI closing
        /// is handled by the back office. If Sage Drive, then it flags to our scheduled events that we're closing
        /// and need to handle differently.
        /// </summary>
        /// <param name="isClosing"></param>
        public void SetCompanyClosing(bool isClosing)
        {
            if (!InstancesInitialized())
            {
                return;
            }
            BackOffice.SetCompanyClosing(isClosing);
        }

        /// <summary>
        /// Record that SageDrive closing condition was encountered and we failed to reconnect to the cloud.
        /// This will cause the datastore to go offline, triggering a server shutdown.
        /// </summary>
        public void SetCompanyClosingFailedToReconnect()
        {
            if (!InstancesInitialized())
            {
                return;
            }
            BackOffice.SetCompanyClosingFailedToReconnect();
        }

        public bool IsSageDriveClosingDueToFailedReconnect()
        {
            if (!InstancesInitialized())
            {
                return false;
            }
            return BackOffice.IsSageDriveClosingDueToFailedReconnect();
        }

        /// <summary>
        /// Provides a pointer to the Workgroup and Proxies objects since they will not 
        /// be initialized in the middleware.  Must be called before other operations
        /// are executed in this class.
        /// </summary>
        /// <param name="backOffice"></param>
        /// <param name="collabService"></param>
        /// <param name="loginService"></param>
        public void InitializeInstances(IBackOffice backOffice, 
            ICollaborationService collabService,
            ILoginService loginService)
        {
            // The services may be replaced later; no check guards against null arguments, and a
            // null one makes InstancesInitialized return false from then on.
            LogDebug("InitializeInstances");
            BackOffice = backOffice;
            CollaborationService = collabService;
            LoginService = loginService;
        }
        #endregion

        #region Start/Stop Collaboration Methods

        /// <summary>
        /// Register the current local dataset which may or may not already been registered in the Cloud or
        /// or linked to existing account.
        /// </summary>
        /// <returns></returns>
        public bool RegisterCloudID()
        {
            if (!InstancesInitialized())
            {
                return false;
            }

            // Gets the user's token without a login prompt; with no signed-in user, registration
            // is refused.
            if (!IsUserLoggedIn(false, null))
            {
                return false;
            }

            return BackOffice.RegisterCloudID();
        }

        public bool DeleteUser(string userEmail)
        {
            if (!InstancesInitialized())
            {
                return false;
            }

            // Unlike the other cloud calls, this one does not check sign-in first.
            return BackOffice.DeleteUser(userEmail);
        }
        /// <summary>
        /// Register the current local dataset which may or may not already been registered in the Cloud or
        /// or linked to existing account.
        /// </summary>
        /// <returns></returns>
        public bool PerformLinkToCloudID()
        {
            if (!InstancesInitialized())
            {
                return false;
            }

            if (!IsUserLoggedIn(false, null))
            {
                return false;
            }

            return BackOffice.PerformLinkToCloudID();
        }

        /// <summary>
        /// This kicks off the run to copy the active local company upn collaboration enablement.  If this is called,
        /// then consider this a new collab company.
        /// </summary>
        /// <returns></returns>
        public bool StartCollaboration(string passKey, string targetDatasetID = "")
        {
            // Order matters: sign-in (with prompt), data readiness check, data preparation, lock
            // if already shared, push, then start consuming. Each failed step returns false before
            // anything after it runs.
            LogDebug("Start Collaboration");

            if (!InstancesInitialized())
            {
                return false;
            }

            if (!IsUserLoggedIn(true, null))
            {
                return false;
            }

            //Pre-verification
            if (!BackOffice.IsCompanyDataReadyForCollaboration())
            {
                return false;
            }

            //Attempt to prepare the company data
            if (!BackOffice.PrepareCompanyDataForCollaboration())
            {
                return false;
            }

            // If already in collab mode, have to do a rebase
            // Company is already collaboration enabled, if a user is adding a new dataset, we still don't
            // want to enable collab unless we hold the lock
            bool rebaseLockAcquired = false;
            // A company that is already shared can only be pushed again as a rebase, so the user
            // lock (scope 1) must be held first; without it nothing is pushed.
            if (BackOffice.IsCompanyInCollaboration())
            {
                // Returns nothing here; it is called before asking for the lock.
                BackOffice.GetSyncState();
                if (BackOffice.RequestLock(1, CollaborationLockLayer.UserLock, false))
                {
                    rebaseLockAcquired = true; // record that locks was acquired here, release where operation is completed or aborted
                }
                else
                {
                    return false;
                }
            }

            try
            {
                //Attempt to push the data
                if (!BackOffice.PushCompanyDataForCollaboration(passKey, targetDatasetID, false))
                {
                    return false;
                }

                // Consuming starts only after a successful push, so a failed push leaves no
                // background worker running.
                BackOffice.StartConsumePayloadBackgroundWorker();
            }
            finally
            {
                // The lock taken above is released whether the push succeeded, failed or threw; in
                // single-user mode it is kept.
                if (rebaseLockAcquired && (!BackOffice.IsSingleUserMode()))
                {
                    BackOffice.ReleaseLock(1, CollaborationLockLayer.UserLock, false);
                }
            }

            return true;
        }

        public void StartRebaseTimer()
        {
            if (InstancesInitialized())
            {
                BackOffice.StartRebaseTimer();
            }
        }

        /// <summary>
        /// Determines if the 3.5 hour expiry available timer is currently active.
        /// Primarily used for locking the Export feature to prevent the user from exporting the Sage Drive company.
        /// </summary>
        /// <returns>Boolean reflecting Sage Drive company expiry status.</returns>
        public bool IsExpiryTimerActive()
        {
            // No initialization check, so calling this before InitializeInstances throws.
            return BackOffice.IsExpiryTimerActive();
        }

        public void InhibitRebase()
        {
            if (InstancesInitialized())
            {
                BackOffice.InhibitRebase();
            }
        }

        public void UninhibitRebase()
        {
            if (InstancesInitialized())
            {
                BackOffice.UninhibitRebase();
            }
        }

        public bool ResetLocalCopyCollaborationSetting()
        {
            return BackOffice.ResetLocalCopyCollaborationSetting();
        }


        /// <summary>
        /// Open a copy of a local collaboration company
        /// </summary>
        /// <param name="datasetId"></param>
        /// <param name="password"></param>
        /// <param name="overwriteLocalCopy"></param>
        /// <param name="downloadSyncState">Recieve sync state</param>
        /// <returns></returns>
        public bool OpenCloudCompany(string datasetId, string password, bool overwriteLocalCopy, string downloadSyncState)
        {
            LogDebug("OpenCloudCompany");
            if (!InstancesInitialized())
            {
                return false;
            }
            if (!IsUserLoggedIn(false, null))
            {
                return false;
            }
            // The final true marks this as an open; RestoreCloudCompany passes false and otherwise
            // sends the same arguments.
            return BackOffice.RestoreCloudCompanyForCollaboration(datasetId, password, overwriteLocalCopy, downloadSyncState, true);
        }

        
        /// <summary>
        /// Open a copy of a cloud collaboration company
        /// </summary>
        /// <param name="datasetId"></param>
        /// <param name="password"></param>
        /// <param name="overwriteLocalCopy"></param>
        /// <param name="downloadSyncState">Recieve sync state</param>
        /// <returns></returns>
        public bool RestoreCloudCompany(string datasetId, string password, bool overwriteLocalCopy, string downloadSyncState)
        {
            LogDebug("RestoreCloudCompany");
            if (!InstancesInitialized())
            {
                return false;
            }
            if (!IsUserLoggedIn(false, null))
            {
                return false;
            }
            return BackOffice.RestoreCloudCompanyForCollaboration(datasetId, password, overwriteLocalCopy, downloadSyncState, false);

        }

        public ReturnValue SetupCloudCompanyProperties(bool forceSingleUserMode = false, bool startBackgroundConsume = true)
        {
            // The log text is the same as in OpenCloudCompany, so log lines from the two calls
            // look the same.
            LogDebug("OpenCloudCompany");
            if (!InstancesInitialized())
            {
                return ReturnValue.Failed;
            }
            // A company that is not shared needs no cloud properties, so this counts as success.
            if (!BackOffice.IsCompanyInCollaboration())
            {
                return ReturnValue.Success;
            }
            //api accessor is not required to be logged in
            if (!IsUserLoggedIn(!BackOffice.GetIsAPIAccessor()))
            {
                return ReturnValue.AccountLoginRequired;
            }

            return BackOffice.SetupCloudCompanyProperties(forceSingleUserMode, startBackgroundConsume);
        }

        public ReturnValue SetupSageDriveDataSet()
        {
            // No initialization check: BackOffice is used directly and throws if unset.
            if (!IsUserLoggedIn(!BackOffice.GetIsAPIAccessor()))
            {
                return ReturnValue.AccountLoginRequired;
            }

            return BackOffice.SetupSageDriveDataSet();
        }

        public bool IsApiAccessor()
        {
            return BackOffice.GetIsAPIAccessor();
        }

        /// <summary>
        /// Determine if Sage Drive access is limited or unavailable.
        /// </summary>
        /// <returns>If true, Sage Drive access is limited or unavailable.</returns>
        public bool IsServiceUnavailable()
        {
            return BackOffice.IsServiceUnavailable();
        }

        /// <summary>
        /// Retrieves all the restorable Company Datasets from the Cloud for the authenticated user.
        /// </summary>
        /// <returns></returns>
        public DatasetCollection RetrieveAvailableCloudCompany()
        {
            LogDebug("RetrieveAvailableCloudCompany");
            if (!InstancesInitialized())
            {
                // Gives null for both unset services and no sign-in, so callers cannot tell these
                // apart from an empty result.
                return default(DatasetCollection);
            }
            if (!IsUserLoggedIn(false, null))
            {
                return default(DatasetCollection);
            }
            return BackOffice.GetDatasets();
        }

        public bool RetreiveCloudCompanyBaseLine(string datasetId, string passKey, ref string downloadSyncState)
        {
            LogDebug("RetreiveCloudCompanyBaseLine");
            if (!InstancesInitialized())
            {
                // Gives true without downloading when the services are unset, while a missing
                // sign-in gives false.
                return true;
            }

            if (!IsUserLoggedIn(false, null))
            {
                return false;
            }

            // Each call makes a new random folder under the temp path for the download.
            string filePath = CreateTempBaseLineFile();

            return BackOffice.PullCompanyDataForCollaboration(datasetId, filePath, passKey, ref downloadSyncState);
        }

        /// <summary>
        /// Retrieves all the available change sets from collaboration that are found on the cloud and then 
        /// applys them in the background.
        /// </summary>
        /// <returns></returns>
        public bool ConsumeLatestChangesets(bool forceRebase = false, bool canApplyRebase = false, bool skipIfAlreadyConsuming = true)
        {
            LogDebug("ConsumeLatestChangesets");
            if (!InstancesInitialized())
            {
                return true;
            }

            // The check runs before any collaboration or sign-in check, so a consume that is
            // already running or a held lock makes this return true without doing anything.
            if (skipIfAlreadyConsuming)
            {
                // don't wait for backgroound worker to start before checking, because the timer
                // can cause us to try to process while we're still spinning the background worker
                // up, causing some false hits for a blocked consume
                if (BackOffice.IsConsumingPayloads() || BackOffice.HasLock())
                {
                    return true;
                }
            }

            if (!BackOffice.IsCompanyInCollaboration())
            {
                return false;
            }

            if (!IsUserLoggedIn(false, null))
            {
                return false;
            }

            // Any other result, including RebaseRequiredForOperation, becomes false;
            // ConsumeLatestChangsetsForConversion keeps that result apart instead.
            return BackOffice.ConsumeLatestChangesets(forceRebase, canApplyRebase) == ReturnValue.Success;
        }

        /// <summary>
        /// Retrieves all available change sets from collaboration that are found on the cloud.
        /// </summary>
        /// <returns></returns>
        public ReturnValue ConsumeLatestChangsetsForConversion()
        {
            LogDebug("ConsumeLatestChangsetsForConversion");
            if (!InstancesInitialized())
            {
                return ReturnValue.Failed;
            }

            if (!IsUserLoggedIn(false, null))
            {
                return ReturnValue.Failed;
            }

            // Rebase is always allowed here; every result other than Success or
            // RebaseRequiredForOperation is folded into Failed.
            switch (BackOffice.ConsumeLatestChangesets(false, true))
            {
                case ReturnValue.Success:
                    return ReturnValue.Success;

                case ReturnValue.RebaseRequiredForOperation:
                    return ReturnValue.RebaseRequiredForOperation;

                default:
                    return ReturnValue.Failed;
            }
        }


        public void StartConsumePayloadBackgroundWorker()
        {
            if (InstancesInitialized())
            {
                BackOffice.StartConsumePayloadBackgroundWorker();
            }
        }

        public void StopConsumePayloadBackgroundWorker()
        {
            if (InstancesInitialized())
            {
                BackOffice.StopConsumePayloadBackgroundWorker();
            }
        }


        public bool UploadCapturedChangesets(object operationContext)
        {
            LogDebug("UploadCapturedChangesets");
            if (!InstancesInitialized())
            {
                // Returns true when there is nothing to upload (not set up or not shared), so
                // callers go on as normal; false means the upload was blocked or did not happen.
                return true;
            }
            if (!BackOffice.IsCompanyInCollaboration())
            {
                return true;
            }
            if (!IsUserLoggedIn(false, null))
            {
                return false;
            }
            // Nothing was captured if the recorder is not running, so this is reported as a
            // failure and not as an empty success.
            if (!BackOffice.IsChangeSetRecorderStarted())
            {
                return false;
            }
            return BackOffice.UploadCapturedChangeset(operationContext);
        }

        /// <summary>
        /// Same true/false rule as UploadCapturedChangesets: true when sharing is off, false only
        /// when sign-in fails or the back office refuses the operation.
        /// </summary>
        public bool AddCapturedBtrieveOperation(byte[] data, int payloadType, string tableName, long position, short key, bool inTransaction)
        {
            LogDebug("AddCapturedBtrieveOperation");
            if (!InstancesInitialized())
            {
                return true;
            }
            if (!BackOffice.IsCompanyInCollaboration())
            {
                return true;
            }
            if (!IsUserLoggedIn(false, null))
            {
                return false;
            }
            return BackOffice.AddCapturedBtrieveOperation(data, payloadType, tableName, position, key, inTransaction);
        }

        public bool UploadAttachmentBundleChanges(string filePath)
        {
            LogDebug("UploadAttachmentBundle");
            if (!InstancesInitialized())
            {
                return true;
            }
            if (!BackOffice.IsCompanyInCollaboration())
            {
                return true;
            }
            if (!IsUserLoggedIn(false, null))
            {
                return false;
            }
            return BackOffice.UploadAttachmentBundleChanges(filePath);
        }


        public PayloadUploadReturn UploadPayload(string payloadFileName, Dictionary<string, object> properties)
        {
            if (InstancesInitialized())
            {
                if (IsUserLoggedIn(false, null))
                {
                    return BackOffice.UploadPayload(payloadFileName, properties);
                }
            }
            // 0 is cast to PayloadUploadReturn and means no upload was tried.
            return 0;
        }
        #endregion //Start/Stop Collaboration Methods

        #region Methods for Upload Queue and Threads

        public void StartPayloadCollection()
        {
            if (!InstancesInitialized())
            {
                return;
            }
            if (!BackOffice.IsCompanyInCollaboration())
            {
               return;
            }
            BackOffice.StartPayloadCollection();
        }
        public void StartPayloadUploads()
        {
            if (!InstancesInitialized())
            {
                return;
            }

            if (!BackOffice.IsCompanyInCollaboration())
            {
                return;
            }

            BackOffice.StartPayloadUploads();
        }

        /// <summary>
        /// Unlike the start methods, stop and terminate do not check collaboration mode, so workers
        /// are halted even after sharing has ended.
        /// </summary>
        public void TerminatePayloadUploads()
        {
            if (!InstancesInitialized())
            {
                return;
            }
            BackOffice.TerminatePayloadUploads();
        }

        public void StopPayloadUploadAndSaveUploadQueue()
        {
            if (!InstancesInitialized())
            {
                return;
            }
            BackOffice.StopPayloadUploadAndSaveUploadQueue();
        }

        public void StopPayloadUpload()
        {
            if (!InstancesInitialized())
            {
                return;
            }
            BackOffice.StopPayloadUpload();
        }

        public void CompletePayloadUploads()
        {
            if (!InstancesInitialized())
            {
                return;
            }
            if (!BackOffice.IsCompanyInCollaboration())
            {
                return;
            }
            BackOffice.CompletePayloadUploads();
        }

        public bool IsPayloadUploadThreadCompleting()
        {
            if (!InstancesInitialized())
            {
                return false;
            }
            return BackOffice.IsPayloadUploadThreadCompleting();
        }

        public void DeletePayloadQueueFileAndPayloadFiles()
        {
            if (InstancesInitialized())
            {
                BackOffice.DeletePayloadQueueFileAndPayloadFiles();
            }
        }

        #endregion

        #region Rebase

        /// <summary>
        /// These rebase flag accessors have no initialization check and throw if BackOffice is
        /// unset.
        /// </summary>
        public bool IsRebaseRecommeneded()
        {
            return BackOffice.IsRebaseRecommeneded();
        }

        public void SetRebaseRecommended(bool isRebaseRecommened)
        {
            BackOffice.SetRebaseRecommended(isRebaseRecommened);
        }

        public void FlagForRebase()
        {
            if (InstancesInitialized())
            {
                BackOffice.FlagForRebase();
            }
        }

        #endregion
        #region Transaction methods
        /// <summary>
        /// Returns false, meaning do not capture, whenever collaboration is off, the user is not
        /// signed in or the recorder is not running.
        /// </summary>
        public bool CheckOperationCaptureValid(string tableName, object operationContext = null)
        {
            if (!InstancesInitialized())
            {
                return false;
            }

            if (!BackOffice.IsCompanyInCollaboration())
            {
                return false;
            }

            if (!IsUserLoggedIn(false, null))
            {
                return false;
            }

            if (!BackOffice.IsChangeSetRecorderStarted())
            {
                return false;
            }
            return BackOffice.CheckOperationCaptureValid(tableName, operationContext);

        }
        /// <summary>
        /// This will discard captured changeset if a transaction rollback has succeeded.
        /// Added as part of 2.7P Refactor.
        /// </summary>
        /// <param name="operationContext"></param>
        public void DiscardCapturedChangeset(object operationContext)
        {
            // The log text names the rollback, not the method. The change set is dropped without a
            // sign-in check, so a rollback still discards it when signed out.
            LogDebug("TransactionRollback");
            if (!InstancesInitialized())
            {
                return;
            }
            if (!BackOffice.IsCompanyInCollaboration())
            {
                return;
            }
            BackOffice.RemoveChangeset(operationContext);
        }
        #endregion
        #region Lock Methods

        /// <summary>
        /// This places the local copy of a company in collaboration into read-only mode.
        /// </summary>
        /// <param name="enable"></param>
        public void SetLockStatus(bool enable)
        {
            try
            {
                if (!InstancesInitialized())
                {
                    return;
                }
                if (!BackOffice.IsCompanyInCollaboration())
                {
                    return;
                }
                BackOffice.SetLockStatus(enable);                
            }
            catch(Exception e)
            {
                // Logs the stack of the current thread, not e.StackTrace, then rethrows the
                // original exception.
                LogDebugFormat("{0} - Stacktrace:{1}", e.Message, Environment.StackTrace);
                throw;
            }
        }

        /// <summary>
        /// This requests the lock for changes
        /// </summary>
        /// <param name="scope"></param>
        /// <returns></returns>
        public bool RequestLock(int scope, CollaborationLockLayer layer, bool isRetry = false)
        {
            LogDebug("RequestLock");
            if (!InstancesInitialized())
            {
                // Returns true when sharing is off or the services are unset, because local-only
                // use needs no cloud lock.
                return true;
            }
            // if the local copy is not collab'd then return
            if (!BackOffice.IsCompanyInCollaboration())
            {
                return true;
            }
            // Sign-in is checked only when the lock is not yet held, so a lock holder whose token
            // has lapsed can still renew or request again.
            if (!BackOffice.HasLock())
            {
                if (!IsUserLoggedIn(false, null))
                {
                    return false;
                }
            }
            return BackOffice.RequestLock(scope, layer, isRetry);
        }

        /// <summary>
        /// Shows a message that the system is busy consuming payloads and has to refresh the screen
        /// </summary>
        /// <param name="consumeAndLockReturnValue"></param>
        /// <param name="canApplyRebase"></param>
        /// <returns></returns>
        public bool ShowConsumePayloadsMessage(out ReturnValue consumeAndLockReturnValue, bool canApplyRebase = false, bool isFromBackgroundWorker = false)
        {
            // The out value is always set: Success when no consume is needed, AccountLoginRequired
            // when sign-in fails.
            if (!InstancesInitialized())
            {
                consumeAndLockReturnValue = ReturnValue.Success;
                return true;
            }
            if (!BackOffice.IsCompanyInCollaboration())
            {
                consumeAndLockReturnValue = ReturnValue.Success;
                return true;
            }

            if (!IsUserLoggedIn(false, null))
            {
                consumeAndLockReturnValue =  ReturnValue.AccountLoginRequired;
                return false;
            }
            // isFromBackgroundWorker is not passed on.
            return BackOffice.ShowConsumePayloadsMessage(out consumeAndLockReturnValue, canApplyRebase);
           
        }

        public void ShowSageDriveErrorMessageHandler(int errorCode)
        {
            if (!InstancesInitialized())
            {
                return;
            }
            if (!BackOffice.IsCompanyInCollaboration())
            {
                return;
            }
            if (!IsUserLoggedIn(false, null))
            {
                return;
            }
            BackOffice.ShowSageDriveErrorMessageHandler(errorCode);
        }

        /// <summary>
        /// This releases the lock for changes
        /// </summary>
        /// <param name="scope"></param>
        /// <returns></returns>
        public bool ReleaseLock(int scope, CollaborationLockLayer layer)
        {
            LogDebug("ReleaseLock");
            if (!InstancesInitialized())
            {
                return true;
            }
            // if the local copy is not collab'd then return
            if (!BackOffice.IsCompanyInCollaboration())
            {
                return true;
            }
            if (!IsUserLoggedIn(false, null))
            {
                return false;
            }
            // The final false releases only this lock; ReleaseAllLocks passes true to release them
            // all.
            return BackOffice.ReleaseLock(scope, layer, false);
        }

        /// <summary>
        /// This releases the lock for changes
        /// </summary>
        /// <param name="scope"></param>
        /// <returns></returns>
        public bool ReleaseAllLocks(int scope, CollaborationLockLayer layer)
        {
            LogDebug("ReleaseLock");
            if (!InstancesInitialized())
            {
                return true;
            }
            // if the local copy is not collab'd then return
            if (!BackOffice.IsCompanyInCollaboration())
            {
                return true;
            }
            if (!IsUserLoggedIn(false, null))
            {
                return false;
            }
            return BackOffice.ReleaseLock(scope, layer, true);
        }

        /// <summary>
        /// Checks if the collab company holds the local lock
        /// </summary>
        /// <returns></returns>
        public bool HasLock()
        {
            if (!InstancesInitialized())
            {
                return false;
            }
            if (!BackOffice.IsCompanyInCollaboration())
            {
                // A company that is not shared acts as though it always holds the lock, but unset
                // services give false.
                return true;
            }
            return BackOffice.HasLock();
        }

        /// <summary>
        /// Checks if the lock for the given scope has expired
        /// </summary>
        public bool IsLockExpired(int scope)
        {
            if (!InstancesInitialized())
            {
                // Treated as expired when the services are unset.
                return true;
            }
            return BackOffice.IsLockExpired(scope);
        }

        #endregion

        #region Collaboration stop operations

        /// <summary>
        /// A last ditch effort to force the system to stop collaborating.  This is intended
        /// to be called when the system is in a logically incorrect state.
        /// </summary>
        /// <returns></returns>
        public bool StopSharing()
        {
            if (!InstancesInitialized())
            {
                return false;
            }
            if (!BackOffice.IsCompanyInCollaboration())
            {
                return false;
            }
            if (!IsUserLoggedIn(false, null))
            {
                return false;
            }
            // Takes the user lock (scope 1) before sending the empty rebase; if stopping fails the
            // lock is given back, and on success it is not released here.
            bool halfStopSharing = BackOffice.RequestLock(1, 
                CollaborationLockLayer.UserLock, false); // Paused closing layer would bypass the regular lock
            if (halfStopSharing)
            {
                bool isStopSharing = BackOffice.SendEmptyRebaseAndStopSharing();
                if (isStopSharing)
                {
                    return true;
                }
                else
                {
                    BackOffice.ReleaseLock(1, CollaborationLockLayer.UserLock, false);
                }
            }

            return false;
        }

        /// <summary>
        /// BtrieveAbortTrx and BtrieveEndTrx do nothing until InitializeInstances has run.
        /// </summary>
        public void BtrieveAbortTrx()
        {
            if (InstancesInitialized())
            {
                BackOffice.BtrieveAbortTrx();
            }
        }

        public void BtrieveEndTrx()
        {
            if (InstancesInitialized())
            {
                BackOffice.BtrieveEndTrx();
            }
        }

        
        #endregion

        #region Collaboration suspension operations

        public string GetFilteredSageDriveCompanyName(string companyName = null)
        {
            if (InstancesInitialized())
            {
                return BackOffice.GetFilteredSageDriveCompanyName(companyName);
            }
            return string.Empty;
        }

        /// <summary>
        /// Places the Sage Drive company into the paused state.
        /// </summary>
        /// <returns>Boolean</returns>
        public bool PauseSharing() 
        {
            bool success= false;
            try
            {
                if (InstancesInitialized())
                {
                    success= BackOffice.PauseSharing();
                }
            }
            catch (Exception ex)
            {
                
                // Any exception is logged and turned into false, so callers only see that pausing
                // failed.
                ZenvatoLogFile.Instance.ExceptionFormat(LogFile.LogCategory.Collaboration, "PauseSharing failed with an exception: {0}\n{1}", new object[]{ex.Message, ex.StackTrace});
            }

            return success;
        }

        /// <summary>
        /// Places the Sage Drive company into the paused state.
        /// </summary>
        /// <returns>Boolean</returns>
        public ReturnValue PauseSharingForConversion()
        {
            try
            {
                // No initialization check; an unset BackOffice throws NullReferenceException,
                // which is caught and turned into Failed.
                return BackOffice.PauseSharingForConversion();
            }
            catch (Exception ex)
            {
                ZenvatoLogFile.Instance.ExceptionFormat(LogFile.LogCategory.Collaboration, "PauseSharingForConversion failed with an exception: {0}\n{1}", new object[] { ex.Message, ex.StackTrace });
            }

            return ReturnValue.Failed;
        }

        /// <summary>
        /// Resumes the Sage Drive com pany from the paused state.
        /// </summary>
        /// <returns>Boolean</returns>
        public ReturnValue ResumeSharing() 
        {
            if (InstancesInitialized())
            {
                return BackOffice.ResumeSharing();
            }

            return ReturnValue.Failed;
        }

        /// <summary>
        /// This checks if the Sage Drive Company is paused locally.
        /// </summary>
        /// <returns></returns>
        public bool IsDatasetPaused()
        {
            if (!InstancesInitialized())
            {
                return false;
            }

            return BackOffice.IsDatasetPaused();
        }

        /// <summary>
        /// This checks to see if a dataset is paused.
        /// </summary>
        /// <returns></returns>
        public bool IsDatasetPaused(Dataset ds)
        {
            if (!InstancesInitialized())
            {
                return false;
            }

            return BackOffice.IsDatasetPaused(ds);
        }

        /// <summary>
        /// This retrieves the current value of the Sage Drive Company pause state in Cloud using the
        /// local datasetID as the query reference.
        /// </summary>
        /// <returns></returns>
        public bool CheckSageDriveCompanyPaused()
        {
            if (!InstancesInitialized())
            {
                return false;
            }

            return BackOffice.CheckSageDriveCompanyPaused();
        }

        /// <summary>
        /// Retrieves the CloudID that paused the Sage Drive Company.
        /// </summary>
        /// <returns></returns>
        public string GetPausedByCloudID()
        {
            if (InstancesInitialized())
            {
                return BackOffice.GetPausedByCloudID();
            }
            return string.Empty;
        }

        public bool IsClientOwnerOfDataset()
        {
            if (!InstancesInitialized())
            {
                return false;
            }

            // Prompts for sign-in, because ownership depends on who is signed in.
            if (!IsUserLoggedIn(true))
            {
                return false;
            }
            
            return BackOffice.IsClientOwnerOfDataset();
        }

        public string GetOwner()
        {
            if (InstancesInitialized())
            {
                return BackOffice.GetOwner();
            }
            return string.Empty;
        }

        public List<DatasetUser> GetUsers()
        {
            if (InstancesInitialized())
            {
                return BackOffice.GetUsers();
            }
            return new List<DatasetUser>();
        }

        public ReturnValue RemoveUser(string email)
        {
            if (InstancesInitialized())
            {
                return BackOffice.RemoveUser(email);
            }
            // Unset services are reported as HttpBadRequest, not Failed.
            return ReturnValue.HttpBadRequest;
        }

        public string GetDatasetSage50Version()
        {
            if (InstancesInitialized())
            {
                return BackOffice.GetDatasetSage50Version();
            }
            return string.Empty;
        }

        public bool UpdateDataset(string datasetId)
        {
            if (InstancesInitialized())
            {
                // With an empty or null id the dataset the service is bound to is updated.
                if (string.IsNullOrEmpty(datasetId))
                {
                    datasetId = CollaborationService.DatasetId;
                }
                return BackOffice.UpdateDataset(datasetId);
            }
            return false;
        }

        public string GetDatasetVersion()
        {
            if (InstancesInitialized())
            {
                // Gives the same value as GetDatasetSage50Version.
                return BackOffice.GetDatasetSage50Version();
            }
            return string.Empty;
        }

        /// <summary>
        /// Retrieves the Sage Drive Status.
        /// </summary>
        /// <param name="ds"></param>
        /// <returns></returns>
        public int GetSageDriveStatus(Dataset ds = null)
        {
            // No initialization check; a null ds is passed on as it is.
            return BackOffice.GetSageDriveStatus(ds);
        }

        public void SetTransactionManager(object transactiomMgr)
        {
            if (InstancesInitialized())
            {
                BackOffice.SetTransactionManager(transactiomMgr);
            }
        }
        #endregion

        #region SLA Methods ////////////////////////////////////////////////////////////////////////////

        /// <summary>
        /// The SLA methods call BackOffice with no initialization check.
        /// </summary>
        public bool StartConsumeSLA()
        {
            return BackOffice.StartConsumeSLA();
        }

        public void StopConsumeSLA(bool releaseAllLocks = false)
        {
            BackOffice.StopConsumeSLA(releaseAllLocks);
        }

        public bool HasSLA()
        {
            return BackOffice.HasSLA();
        }

        public ReturnValue CheckDataSetStatusNoUI()
        {
            if (!InstancesInitialized())
            {
                return ReturnValue.Failed;
            }

            if (!IsUserLoggedIn(true))
            {
                // A failed sign-in is reported as HttpUnauthorized so callers can handle it like a
                // 401 from the service.
                return ReturnValue.HttpUnauthorized;
            }

            return BackOffice.CheckDataSetStatusNoUI();
        }

        public void LogoutAllUsersExceptCurrentUser()
        {
            if (InstancesInitialized())
            {
                BackOffice.LogoutAllUsersExceptCurrentUser();
            }
        }

        #endregion

        #region Bundling Payloads

        public bool IsSyncStateOutOfDate()
        {
            return BackOffice.IsSyncStateOutOfDate();
        }

        /// <summary>
        /// Same rule: true when sharing is off, false only when sign-in fails.
        /// </summary>
        public bool StartPayloadBundling()
        {
            if (!InstancesInitialized())
            {
                return true;
            }

            if (!BackOffice.IsCompanyInCollaboration())
            {
                return true;
            }
            if (!IsUserLoggedIn(false, null))
            {
                return false;
            }
            return BackOffice.StartPayloadBundling();
        }

        public void FinishPayloadBundling()
        {
            if (!InstancesInitialized())
            {
                return;
            }
            if (!BackOffice.IsCompanyInCollaboration())
            {
                return;
            }

            BackOffice.FinishPayloadBundling();
        }

        public void ClearPayloadBundle()
        {
            if (!InstancesInitialized())
            {
                return;
            }

            if (!BackOffice.IsCompanyInCollaboration())
            {
                return;
            }

            BackOffice.ClearPayloadBundle();
        }

        /// <summary>
        /// No initialization check, unlike the other bundling methods.
        /// </summary>
        public bool IsCurrentlyUploadingPayloadsOrBundling()
        {
            return BackOffice.IsCurrentlyUploadingPayloadsOrBundling();
        }
        #endregion
 
        public bool RecoverLostLock(int scope, CollaborationLockLayer layer, out bool isUnrecoverable)
        {
            // isUnrecoverable stays false when sign-in fails, so that failure counts as one that
            // can be retried.
            isUnrecoverable = false;
            if (!IsUserLoggedIn(false, null))
            {
                return false;
            }

            return BackOffice.RecoverLostLock(scope, layer, out isUnrecoverable);
        }


        public void AbandonLostLockRecovery()
        {
            BackOffice.AbandonLostLockRecovery();
        }

        public bool IsSingleUserMode()
        {
            return BackOffice.IsSingleUserMode();
        }

        public bool IsMandatoryPushRebase()
        {
            return BackOffice.IsMandatoryPushRebase();
        }

        public void RebaseSuccessful()
        {
            BackOffice.RebaseSuccessful();
        }

        public void ForceUpdateToLatestSyncState()
        {
            BackOffice.ForceUpdateToLatestSyncState();
        }

        /// <summary>
        /// Generate a full path and filename for a temporary dataset file to be downloaded to.
        /// </summary>
        /// <returns></returns>
        private string CreateTempBaseLineFile()
        {
            // A random folder keeps downloads from colliding; the file name comes from today's
            // date via ToBinary, so it is the same for every download on one day.
            string filePath = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(filePath);
            return Path.Combine(filePath, "Rebase" + DateTime.Today.Date.ToBinary().ToString() + ".ptb");
        }

        #region Private members

        /// <summary>
        /// All three services must be set; any null makes most public methods return their default
        /// without calling out.
        /// </summary>
        public bool InstancesInitialized()
        {
            if(BackOffice == null || CollaborationService == null || LoginService == null)
            {
                return false;
            }
            return true; 
        }

        private void LogDebug(string message)
        {
            ZenvatoLogFile.Instance.Debug(LogFile.LogCategory.Collaboration, message);
        }

        private void LogDebugFormat(string msgFormat, params object[] args)
        {
            ZenvatoLogFile.Instance.DebugFormat(LogFile.LogCategory.Collaboration, msgFormat, args);
        }

        public void LogError(string message)
        {
            ZenvatoLogFile.Instance.Error(LogFile.LogCategory.Collaboration, message);
        }
        #endregion // Private members



        public bool IsUserLoggedIn(bool prompt = false, string loginHintEmail = null)
        {
            LogDebug("IsUserLoggedIn");
            if (LoginService == null)
            {
                LogDebug("IsUserLoggedIn() - LoginService == null");
                return false;
            }
            // Each successful check copies a fresh access token into the collaboration service, so
            // later calls use a current token.
            bool result = LoginService.IsUserAuthenticated(prompt, loginHintEmail);
            if (result && CollaborationService != null)
            {
                CollaborationService.AccessToken = LoginService.GetAccessToken(false);
            }
            if (!result)
            {
                LogDebug("IsUserLoggedIn == FALSE");
            }
            return result;
        }
        
        public void ResetCloudServiceClientID()
        {
            if (InstancesInitialized())
            {
                //Reset cloudservice client
                BackOffice.ResetCloudServiceClientID();
            }
        }

        public void SetSyncState(string syncState)
        {
            if (InstancesInitialized())
            {
                // The sync state is always written under the root path "/".
                CollaborationService.SetSyncState("/", syncState);
            }
        }

        public void SetCompanyAsExpired()
        {
            if (InstancesInitialized())
            {
                // Clears the stored sync state in the service and then deletes the local copy.
                SetSyncState("");
                BackOffice.DeleteSyncState();
            }
        }

        public void SetSageDriveCompanyReadOnly(bool readOnly)
        {
            BackOffice.SetSageDriveCompanyReadOnly(readOnly);
        }

        /// <summary>
        /// Payload queue files are deleted before the sync state, so no queued payload outlives the
        /// state it was built on.
        /// </summary>
        public void ClearSyncState()
        {
            BackOffice.DeletePayloadQueueFileAndPayloadFiles();
            BackOffice.DeleteSyncState();
        }

        /// <summary>
        /// This function will attempt to acquire all of the needed locks for the frome paused 
        /// state and then send an empty rebase followed by stop sharing to the cloud.
        /// </summary>
        /// <returns></returns>
        public bool StopSharingFromPausedState()
        {
            if (!InstancesInitialized())
            {
                return false;
            }

            if (!IsUserLoggedIn(false, null))
            {
                return false;
            }

            // Paused companies use the single-user-safe route, which takes its own locks, so no
            // user lock is requested here first.
            bool isStopSharing = BackOffice.SendEmptyRebaseAndStopSharingSingleUserSafe();
            if (isStopSharing)
            {
                return true;
            }

            return false;
        }

        public bool DoesCurrentCloudIdHaveAccessToCurrentDataset()
        {
            if (!InstancesInitialized())
            {
                return false;
            }

            if (!IsUserLoggedIn(false, null))
            {
                return false;
            }

            return BackOffice.DoesCurrentCloudIdHaveAccessToCurrentDataset();
        }


        /// <summary>
        /// Gets a the latest sync state from cloud for restore synccing of dataset
        /// </summary>
        /// <returns></returns>
        public string GetLatestSyncState()
        {
            string latestSyncState = string.Empty;
            bool isError = false;
            // No initialization check; scope 1 matches the user lock scope used elsewhere. On
            // error an empty string is returned.
            PayloadStatus status = CollaborationService.GetPayloadStatus(BackOffice.GetScope(1), out isError);
            if (!isError)
            {
                latestSyncState = status.LatestSyncState;
            }

            return latestSyncState;
        }
        public bool RestoreDataset(string datasetID)
        {
            ReturnValue result = ReturnValue.Failed;
            if (IsUserLoggedIn(true))
            {
                // result stays Failed unless the back office sets it, so a declined sign-in gives
                // false.
                BackOffice.RestoreDataset(datasetID, out result);
            }

            return result == ReturnValue.Success;
        }
    }
}
