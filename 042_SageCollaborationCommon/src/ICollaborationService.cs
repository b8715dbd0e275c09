/*
 * Declares the collaboration web service client, which registers clients, manages datasets and
 * their users, takes, refreshes and releases locks, and moves rebase and payload files. All of
 * these are keyed by string scope. Lock ids and sync states are read and written per scope through
 * paired getters and setters. Calls return web contract types or bools, and a ReturnValue comes
 * from RequestLock, from RemoveDatasetUser and through some out parameters.
 */
using System.Collections.Generic;

using Sage.Collaboration.Common.WebContracts;

namespace Sage.Collaboration.Common
{
    public interface ICollaborationService
    {
        string ServiceRootURL { get; set; }
        string RegistrationURL { get; set; }
        string ClientId { get; }
        Client Client { get; set; }
        string DatasetId { get; }
        Dataset Dataset { get; set; }
        int HeartBeatInterval { get; set; }
        int RetryWaitTime { get; set; }

        string GetLockId(string scope);
        void SetLockId(string scope, string lockId);
        string GetSyncState(string scope);
        void SetSyncState(string scope, string syncState);
        string ApplicationName { get; set; }
        string AccessToken { get; set; }
        Client CreateClient(string title, int priorityLevel, Dictionary<string, string> properties);
        ClientCollection GetClients();
        Client GetClient(string clientId);
        Client UpdateClient(string clientId, string title, int priorityLevel, Dictionary<string, string> properties);
        bool DeleteClient(string clientId);

        Dataset CreateDataset(List<string> scopes, string title, string version, Dictionary<string, object> properties);
        DatasetCollection GetDatasets();
        Dataset GetDataset(string datasetId);
        /// <summary>
        /// This overload also reports a ReturnValue through retVal alongside the Dataset.
        /// </summary>
        Dataset GetDataset(string datasetId, out ReturnValue retVal);
        Dataset UpdateDataset(List<string> scopes, string title, string version, string datasetId, Dictionary<string, object> properties);
        bool DeleteDataset(string datasetId);
        DatasetCapability GetDatasetCapability(string datasetId);
        List<DatasetUser> GetDatasetUserList(string datasetId);
        ReturnValue RemoveDatasetUser(DatasetUser user, string datasetId);


        /// <summary>
        /// Unlike RefreshLock and ReleaseLock, which return a bool, RequestLock returns a
        /// ReturnValue. ignoreExpired defaults to true when left out.
        /// </summary>
        ReturnValue RequestLock(string scopre, bool ignoreExpired = true);
        bool RefreshLock(string scope);
        bool ReleaseLock(string scope);

        RebaseStatus GetRebaseStatus(string scope);
        bool UploadRebase(string fullFileName, string scope, Dictionary<string, object> properties);
        /// <summary>
        /// DownloadRebaseFile takes the RebaseDownloadInfo that this method returns, plus a full
        /// file name.
        /// </summary>
        RebaseDownloadInfo DownloadRebaseInfo(string scope);
        bool DownloadRebaseFile(RebaseDownloadInfo downloadInfo, string fullFileName);

        PayloadStatus GetPayloadStatus(string scope);
        /// <summary>
        /// This overload also reports through forbidden, separately from the returned
        /// PayloadStatus.
        /// </summary>
        PayloadStatus GetPayloadStatus(string scope, out bool forbidden);
        /// <summary>
        /// The bool result is paired with an out ReturnValue named errorCode.
        /// </summary>
        bool UploadPayload(string fullFileName, string scope, Dictionary<string, object> properties, out ReturnValue errorCode);
        /// <summary>
        /// Takes numberOfPayloads alongside the scope and returns a list of PayloadDownloadInfo.
        /// Each item in that list can be passed to the DownloadPayloadFiles overload below.
        /// </summary>
        List<PayloadDownloadInfo> DownloadPayloadInfo(string scope, int numberOfPayloads);
        bool DownloadPayloadFiles(PayloadDownloadInfo payloadDownloadInfo, string fullFileName);
        /// <summary>
        /// A second overload that downloads from an Instruction, the element type of
        /// RebaseUploadInfo.Instructions, instead of from a PayloadDownloadInfo.
        /// </summary>
        bool DownloadPayloadFiles(Instruction instruction, string fullFileName);

        bool PerformLinkToCloudID();
        bool DeleteUser(string datasetUserID);
        bool IsClientOwnerOfDataset(Client client, Dataset dataset);
        bool IsServiceUnavailable(string datasetId);
    }
}
