using Sage.Collaboration.Common;

namespace Sage.Collaboration
{
    /// <summary>
    /// Static collaboration class that is called from dtssbd.  This is the wrapper that translates any interop
    /// types to a C# type before forwarding it to the real collaboration code.
    /// </summary>
    public static class CollaborationLegacyWrapper
    {
        #region Lock Operations

        /// <summary>
        /// Wrapper function to allow a legacy application using a bool and int to call the CollaborationUtil.RequestLock with the correct strongly typed parameters.
        /// </summary>
        /// <param name="scope">A Collaboration Lock system scope</param>
        /// <param name="layer">A Collaboration Lock system layer</param>
        /// <returns>True if the lock was successfully reserved.</returns>
        public static bool RequestLock(int scope, int layer)
        {
            // The int layer is cast without a range check, so an undefined value reaches
            // RequestLock as an out-of-range enum; the scope passes through as a plain int and the
            // last argument is always false here.
            return CollaborationUtil.Instance.RequestLock(scope, (CollaborationLockLayer)layer, false);
        }

        /// <summary>
        /// Wrapper function to allow a legacy application using a bool and int to call the CollaborationUtil.ReleaseLock with the correct strongly typed parameters.
        /// </summary>
        /// <param name="scope">A Collaboration Lock system scope</param>
        /// <param name="layer">A Collaboration Lock system layer</param>
        /// <returns>True if the lock was successfully released.</returns>
        public static bool ReleaseLock(int scope, int layer)
        {
            // Same unchecked cast of layer as in RequestLock.
            return CollaborationUtil.Instance.ReleaseLock(scope, (CollaborationLockLayer)layer);
        }

        /// <summary>
        /// Wrapper function to allow a legacy application using a bool and int to call the CollaborationUtil.ReleaseAllLocks with the correct strongly typed parameters.
        /// </summary>
        /// <param name="scope">A Collaboration Lock system scope</param>
        /// <param name="layer">A Collaboration Lock system layer</param>
        /// <returns>True if all locks are successfully released.</returns>
        public static bool ReleaseAllLocks(int scope, int layer)
        {
            // Same unchecked cast of layer as in RequestLock.
            return CollaborationUtil.Instance.ReleaseAllLocks(scope, (CollaborationLockLayer)layer);
        }

        /// <summary>
        /// Wrapper function to allow a legacy application to call the CollaborationUtil.HasLock.
        /// </summary>
        /// <returns>True if the lock was successfully reserved.</returns>
        public static bool HasLock()
        {
            return CollaborationUtil.Instance.HasLock();
        }

        #endregion

        /// <summary>
        /// Call into CollaborationUtil Instance to check local validity of calling Btrieve capture. This is a test we can run
        /// before preparing for the capture with serialization.
        /// </summary>
        /// <param name="tableName">The name of the table being operated on.</param>
        /// <returns>True if local conditions allow capture to proceed.</returns>
        public static bool CheckBtrieveOperationCaptureValid(string tableName)
        {
            // Only the table name is available from the legacy side, so the second argument is
            // always null here.
            return CollaborationUtil.Instance.CheckOperationCaptureValid(tableName, null);
        }

        /// <summary>
        /// Call into CollaborationUtil Instance to add the operation payload captured in Btrieve.
        /// </summary>
        /// <param name="data">The serialized payload.</param>
        /// <param name="operationType">The type of operation the Btrieve function was called with.</param>
        /// <param name="tableName">The table name being operated on with Btrieve.</param>
        /// <param name="position">The logical position in the table the operation acted on.</param>
        /// <param name="key">The key used in the operation.</param>
        public static bool AddCapturedBtrieveOperation(byte[] data, int operationType, string tableName, long position, short key, bool inTransaction)
        {
            // The raw captured bytes and the int operation type are passed through unchanged; any
            // conversion happens inside CollaborationUtil.
            return CollaborationUtil.Instance.AddCapturedBtrieveOperation(data, operationType, tableName, position, key, inTransaction);
        }

        /// <summary>
        /// Setup properties and prepare background workers for Cloud based collaboration.
        /// </summary>
        /// <param name="forceSingleUserMode">Indicates if we're currently running in single user exclusive mode</param>
        /// <returns>True if successful.</returns>
        public static ReturnValue SetupCloudCompanyProperties(bool forceSingleUserMode, bool startBackgroundConsume)
        {
            // Returns a ReturnValue rather than a bool, so the legacy caller gets the detailed
            // result of the setup.
            return CollaborationUtil.Instance.SetupCloudCompanyProperties(forceSingleUserMode, startBackgroundConsume);
        }

        /// <summary>
        /// Enumerate, deserialize, and possibly apply changesets locally.
        /// </summary>
        /// <param name="canApplyRebase"> Boolean indicating if the application allows for a rebase. </param>
        /// <returns></returns>
        public static bool ConsumeLatestChangesets(bool canApplyRebase)
        {
            // The first argument is fixed to false and the third to true for every legacy call;
            // only the rebase permission comes from the caller.
            return CollaborationUtil.Instance.ConsumeLatestChangesets(false, canApplyRebase, true);
        }

        /// <summary>
        /// Wrapper function to call the CollaborationUtil's ConsumeLatestChangsetsForConversion with the correct strongly typed parameters.
        /// </summary>
        /// <returns>ReturnValue of the consume run.</returns>
        public static ReturnValue ConsumeLatestChangsetsForConversion()
        {
            // The misspelled name is matched exactly to the CollaborationUtil member and to what
            // legacy callers bind to.
            return CollaborationUtil.Instance.ConsumeLatestChangsetsForConversion();
        }

        /// <summary>
        /// Start up the background worker Thread that consumes pre-fetched changesets from the database
        /// at a timed interval.
        /// </summary>
        public static void StartConsumePayloadBackgroundWorker()
        {
            CollaborationUtil.Instance.StartConsumePayloadBackgroundWorker();
        }

        /// <summary>
        /// Stop the timed background worker Thread.
        /// </summary>
        public static void StopConsumePayloadBackgroundWorker()
        {
            CollaborationUtil.Instance.StopConsumePayloadBackgroundWorker();
        }

        /// <summary>
        /// Complete the upload of local changesets to the cloud.
        /// </summary>
        public static void CompletePayloadUploads()
        {
            CollaborationUtil.Instance.CompletePayloadUploads();
        }

        /// <summary>
        /// Start capturing local changes for packaging and upload to the cloud.
        /// </summary>
        public static void StartPayloadCollection()
        {
            CollaborationUtil.Instance.StartPayloadCollection();
        }

        /// <summary>
        /// Update the collaboration colabtask with a new datasetid.
        /// </summary>
        public static void UpdateDataset(string datasetId)
        {
            CollaborationUtil.Instance.UpdateDataset(datasetId);
        }

        /// <summary>
        /// Start uploading the local changes to the cloud.
        /// </summary>
        public static void StartPayloadUploads()
        {
            CollaborationUtil.Instance.StartPayloadUploads();
        }

        /// <summary>
        /// Turn off the rebase logic entirely.
        /// </summary>
        public static void InhibitRebase()
        {
            CollaborationUtil.Instance.InhibitRebase();
        }

        /// <summary>
        /// Enable the rebase logic.
        /// </summary>
        public static void UninhibitRebase()
        {
            CollaborationUtil.Instance.UninhibitRebase();
        }

        /// <summary>
        /// Sets the current active SageDrive company as expired.
        /// </summary>
        public static void SetSageDriveCompanyAsExpired()
        {
            // The legacy-facing name differs from the CollaborationUtil method it forwards to.
            CollaborationUtil.Instance.SetCompanyAsExpired();
        }

        /// <summary>
        /// Abort a transaction in Btrieve to flush recent changes in applied Dataset.
        /// </summary>
        public static void BtrieveAbortTrx()
        {
            CollaborationUtil.Instance.BtrieveAbortTrx();
        }

        /// <summary>
        /// EndTrans in Btrieve to flush recent changes in applied Dataset.
        /// </summary>
        public static void BtrieveEndTrx()
        {
            CollaborationUtil.Instance.BtrieveEndTrx();
        }

        /// <summary>
        /// Flag for a rebase on the next consume changesets run.
        /// </summary>
        public static void FlagForRebase()
        {
            CollaborationUtil.Instance.FlagForRebase();
        }

        /// <summary>
        /// A static wrapper around IsClientOwnerOfDataset for the legacy layer.
        /// </summary>
        /// <returns>True if the last checked datasetLock was owned by this client.</returns>
        public static bool IsClientOwnerOfDataset()
        {
            // The answer reflects the last dataset lock that was checked, not a fresh query.
            return CollaborationUtil.Instance.IsClientOwnerOfDataset();
        }

        /// <summary>
        /// A static wrapper around GetOwner for the legacy layer.
        /// </summary>
        /// <returns>The ownerID of the last received dataset lock.</returns>
        public static string GetOwner()
        {
            return CollaborationUtil.Instance.GetOwner();
        }

        /// <summary>
        /// A static wrapper for the PauseSharing method for the legacy layer.
        /// </summary>
        /// <returns>True if the pause operation completed successfully.</returns>
        public static bool PauseSharing()
        {
            return CollaborationUtil.Instance.PauseSharing();
        }

        /// <summary>
        /// A static wrapper for the PauseSharingForConversion method for the legacy layer.
        /// </summary>
        /// <returns>ReturnValue of the Pause run.</returns>
        public static ReturnValue PauseSharingForConversion()
        {
            return CollaborationUtil.Instance.PauseSharingForConversion();
        }

        /// <summary>
        /// Forwards without conversion; the result comes straight from CollaborationUtil.
        /// </summary>
        public static string GetDatasetVersion()
        {
            return CollaborationUtil.Instance.GetDatasetVersion();
        }

        public static bool IsExpiryTimerActive()
        {
            return CollaborationUtil.Instance.IsExpiryTimerActive();
        }

        /// <summary>
        /// The error code is passed through as a plain int.
        /// </summary>
        public static void ShowSageDriveErrorMessageHandler(int error)
        {
            CollaborationUtil.Instance.ShowSageDriveErrorMessageHandler(error);
        }

        public static ReturnValue SetupSageDriveDataSet()
        {
            return CollaborationUtil.Instance.SetupSageDriveDataSet();
        }

        /// <summary>
        /// Set the internal flag for the company closing to match the passed flag.
        /// </summary>
        /// <param name="isClosing">Value to set the company closing flag.</param>
        public static void SetCompanyClosing(bool isClosing)
        {
            // Overwrites the closing flag with the given value, so it also clears it when false is
            // passed.
            CollaborationUtil.Instance.SetCompanyClosing(isClosing);
        }

        /// <summary>
        /// Check if the close started because the reconnect loop failed.
        /// </summary>
        /// <returns>True if the reconnect to the cloud failed.</returns>
        public static bool IsSageDriveClosingDueToFailedReconnect()
        {
            return CollaborationUtil.Instance.IsSageDriveClosingDueToFailedReconnect();
        }

        public static bool CheckSageDriveCompanyPaused()
        {
            return CollaborationUtil.Instance.CheckSageDriveCompanyPaused();
        }

        /// <summary>
        /// Interface for starting the Zenvato Bundling.
        /// </summary>
        /// <returns>Returns true if workers were successfully synchronized. Otherwise, returns false.</returns>
        public static bool StartPayloadBundling()
        {
            // A false result means the workers could not be synchronized, so bundling did not
            // start.
            return CollaborationUtil.Instance.StartPayloadBundling();
        }

        /// <summary>
        /// Interface for finishing the Zenvato Bundling.
        /// </summary>
        public static void FinishPayloadBundling()
        {
            CollaborationUtil.Instance.FinishPayloadBundling();
        }

        /// <summary>
        /// Interface for the Dataset paused state.
        /// </summary>
        /// <returns>Returns true if 'isDatasetPaused' field in the dataset file is true. Otherwise, returns false.</returns>
        public static bool IsDatasetPaused()
        {
            // Reports the isDatasetPaused field of the dataset file, not a live cloud query.
            return CollaborationUtil.Instance.IsDatasetPaused();
        }

        /// <summary>
        /// Remove the ClientID and lock from the current cloud dataset so we can start fresh.
        /// </summary>
        public static void ResetCloudServiceClientID()
        {
            CollaborationUtil.Instance.ResetCloudServiceClientID();
        }

        /// <summary>
        /// Get the service unavailable state. 
        /// </summary>
        /// <returns>This indicates whether we currently have data from the dataset to determine is cloud services are working or not.</returns>
        public static bool IsServiceUnavailable()
        {
            return CollaborationUtil.Instance.IsServiceUnavailable();
        }
    }
}
