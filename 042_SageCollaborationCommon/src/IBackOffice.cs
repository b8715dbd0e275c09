/*
 * Declares what the back office offers collaboration: preparing, pushing, pulling and restoring
 * company data, capturing Btrieve operations into changesets and uploading them as payloads,
 * consuming changesets, and taking locks per scope and layer. Lock calls pair an int scope with a
 * CollaborationLockLayer, and GetScope returns a string for that int, which is the form
 * ICollaborationService uses for its lock ids and sync states. Calls return a bool, a ReturnValue
 * or a PayloadUploadReturn, so each result has to be read in its own type.
 */
using System.Collections.Generic;

using Sage.Collaboration.Common.WebContracts;

namespace Sage.Collaboration.Common
{
    public interface IBackOffice
    {
        bool IsCompanyInCollaboration();

        bool IsCompanyDataReadyForCollaboration();

        bool PrepareCompanyDataForCollaboration();
        bool PushCompanyDataForCollaboration(string passKey, string targetDatasetID, bool sendEmptyData);
        void StartRebaseTimer();
        bool IsExpiryTimerActive();
        void InhibitRebase();
        void UninhibitRebase();
        /// <summary>
        /// downloadSyncState is passed by ref, so the call can replace the caller's value.
        /// RestoreCloudCompanyForCollaboration also takes a downloadSyncState string.
        /// </summary>
        bool PullCompanyDataForCollaboration(string identifier, string fileName, string passKey, ref string downloadSyncState);
        bool RestoreCloudCompanyForCollaboration(string identifier,
            string password,
            bool overwriteLocalCopy,
            string downloadSyncState,
            bool openAfterRestore);
        ReturnValue SetupCloudCompanyProperties(bool forceSingleUserMode, bool startBackgroundConsume);
        void StartConsumePayloadBackgroundWorker();
        void StopConsumePayloadBackgroundWorker();
        bool ResetLocalCopyCollaborationSetting();
        bool CheckOperationCaptureValid(string tableName, object operationContext);
        ReturnValue ConsumeLatestChangesets(bool forceRebase, bool canApplyRebase);
        bool IsConsumingPayloads();
        bool UploadCapturedChangeset(object operationContext);
        /// <summary>
        /// Returns a PayloadUploadReturn rather than a bool. Its members go beyond fail and
        /// succeed, for example Succeed_Require_Rebase and Lock_Failure.
        /// </summary>
        PayloadUploadReturn UploadPayload(string payloadPath, Dictionary<string, object> properties);
        /// <summary>
        /// One captured Btrieve operation arrives as raw bytes together with its table name,
        /// position and key number. The operation type is a plain int, not an enum.
        /// </summary>
        bool AddCapturedBtrieveOperation(byte[] data, int operationType, string tableName, long position, short key, bool inTransaction);
        bool UploadAttachmentBundleChanges(string filePath);
        void RemoveChangeset(object operationContext);
        bool SendEmptyRebaseAndStopSharing();
        bool SendEmptyRebaseAndStopSharingSingleUserSafe();
        void StartPayloadCollection();
        void StartPayloadUploads();
        void TerminatePayloadUploads();
        void StopPayloadUploadAndSaveUploadQueue();
        void StopPayloadUpload();
        void CompletePayloadUploads();
        bool IsPayloadUploadThreadCompleting();
        void BtrieveAbortTrx();
        void BtrieveEndTrx();
        /// <summary>
        /// RequestLock, ReleaseLock and RecoverLostLock take the same int scope and
        /// CollaborationLockLayer pair. Several layer names share one value: Database and
        /// REPO_DATA_ACCESS are both the inner layer.
        /// </summary>
        bool RequestLock(int scope, CollaborationLockLayer layer, bool isRetry);
        bool HasLock();
        bool MultiUserEnabled();
        /// <summary>
        /// releaseAllLocks defaults to false, and StopConsumeSLA has the same optional flag.
        /// </summary>
        bool ReleaseLock(int scope, CollaborationLockLayer layer, bool releaseAllLocks = false);
        bool IsLockExpired(int scope);
        void SetLockStatus(bool enable);
        string GetDatasetId();
        string GetSyncState();
        void ResetCloudServiceClientID();
        void DeleteSyncState();
        string GetFilteredSageDriveCompanyName(string companyName);
        void DeletePayloadQueueFileAndPayloadFiles();
        void FlagForRebase();
        bool PauseSharing();
        ReturnValue PauseSharingForConversion();
        ReturnValue ResumeSharing();
        bool IsDatasetPaused();
        /// <summary>
        /// This overload checks the Dataset it is given instead of taking no argument.
        /// </summary>
        bool IsDatasetPaused(Dataset ds);
        string GetPausedByCloudID();
        bool CheckSageDriveCompanyPaused();
        bool IsClientOwnerOfDataset();
        string GetOwner();
        string GetDatasetSage50Version();
        /// <summary>
        /// driveStatus is a nullable uint that defaults to null, so callers can leave it out.
        /// </summary>
        bool UpdateDataset(string datasetId, uint? driveStatus = null);
        /// <summary>
        /// Besides the bool, the detailed outcome comes back through consumeAndLockReturnValue.
        /// </summary>
        bool ShowConsumePayloadsMessage(out ReturnValue consumeAndLockReturnValue, bool canApplyRebase);
        /// <summary>
        /// Receives the ICollaborationService to use and an isAPIAccessor flag. GetIsAPIAccessor
        /// returns a flag of the same name.
        /// </summary>
        void InitializeCloudService(ICollaborationService cloudService, bool isAPIAccessor);
        void SetTransactionManager(object transactiomMgr);
        bool GetIsAPIAccessor();
        bool ShowSageDriveErrorMessageHandler(int errorCode);
        bool IsChangeSetRecorderStarted();
        bool IsSageDriveCompanyReadOnly();
        void SetSageDriveCompanyReadOnly(bool readOnly);
        bool IsRebaseRecommeneded();
        void SetRebaseRecommended(bool isRebaseRecommened);
        bool StartConsumeSLA();
        void StopConsumeSLA(bool releaseAllLocks = false);
        ReturnValue CheckDataSetStatusNoUI();
        bool IsSingleUserMode();
        void LogoutAllUsersExceptCurrentUser();
        bool HasSLA();
        ReturnValue SetupSageDriveDataSet();
        bool IsSyncStateOutOfDate();
        void SetCompanyClosing(bool isClosing);
        void SetCompanyClosingFailedToReconnect();
        bool IsSageDriveClosingDueToFailedReconnect();
        bool StartPayloadBundling();
        void FinishPayloadBundling();
        void ClearPayloadBundle();
        /// <summary>
        /// isUnrecoverable is an out value separate from the bool result. AbandonLostLockRecovery
        /// is its own call with no arguments.
        /// </summary>
        bool RecoverLostLock(int scope, CollaborationLockLayer layer, out bool isUnrecoverable);
        bool IsCurrentlyUploadingPayloadsOrBundling();
        void AbandonLostLockRecovery();
        bool RegisterCloudID();
        bool DeleteUser(string userEmail);
        bool PerformLinkToCloudID();
        DatasetCollection GetDatasets();
        int GetSageDriveStatus(Dataset ds);
        List<DatasetUser> GetUsers();
        ReturnValue RemoveUser(string email);
        bool DoesCurrentCloudIdHaveAccessToCurrentDataset();
        bool IsMandatoryPushRebase();
        void RebaseSuccessful();
        string GetScope(int scope);
        bool IsServiceUnavailable();
        void ForceUpdateToLatestSyncState();
        /// <summary>
        /// Returns nothing directly; the outcome comes back only through retVal.
        /// </summary>
        void RestoreDataset(string datasetID, out ReturnValue retVal);
    }
}
