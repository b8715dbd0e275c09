using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using Sage.Collaboration.Common;
using Sage.Collaboration.Common.WebContracts;
using System.Threading;
#if !ECLIENT
using Sage.DALRONO.RALNONO.Framework.Common;
#endif
namespace Sage.Collaboration
{
    public class CollaborationService : ICollaborationService
	{
        String m_serviceRootURL = "";
        String m_registrationURL = "";
        Dictionary<string, string> m_lockId = new Dictionary<string, string>();
        Dictionary<string, string> m_syncState = new Dictionary<string, string>();

		public CollaborationService()
		{
            CollaborationServiceAPI.InitializeSerializer(new JsonDotNetSerializer());
		}
        #region private methods      

        T GetCollaborationObject<T>(CollaborationWebResult result) where T: class
        {
            if (result == null || result.CollaborationObject == null) return null;
            if (!(result.CollaborationObject is T)) LogError(String.Format("Invalid cast of Collaboration Object as expected type:{0}",typeof(T).ToString()));

            return result.CollaborationObject as T;
        }

        Dictionary<String, String> GetHeader()
		{
            if (String.IsNullOrEmpty(AccessToken) || String.IsNullOrEmpty(ApplicationName))
            {
                LogError("Invalid Header. AccessToken/Applicationname is blank or null");
            }

            var header = new Dictionary<String, String>
            {
                {"Authorization", "Bearer " + AccessToken},
                {"Accept", "application/json"},
                {"Content-Type", "application/json"},
                {"Dynamo-ClientId", ClientId},
                {"Dynamo-Application", ApplicationName}
            };

            return header;
		}

        bool IsValidFile(FileInfo fileInfo)
        {
            if (String.IsNullOrWhiteSpace(fileInfo.FullName))
            {
                LogErrorFormat("{0} - Invalid filename, filename cannot be blank or null.", MethodBase.GetCurrentMethod().Name);
                return false;
            }

            if (!fileInfo.Exists)
            {
                LogErrorFormat("{0} - File does not exist.", MethodBase.GetCurrentMethod().Name);
                return false;
            }

            return true;
        }

        Dictionary<String, String> PrepareUploadFileHeader(String contentType, Dictionary<String, Object> properties)
        {
            Dictionary<String, String> header = new Dictionary<string, string>();
            header.Add("Content-Type", contentType);
            // if there are custom key/values add them prepended with "x-amz-meta-"
            if (properties != null)
            {
                foreach (var item in properties)
                {
                    String key = String.Format("x-amz-meta-{0}", item.Key);
                    header.Add(key, item.Value.ToString());
                }
            }
            return header;
        }
        #endregion

        #region private methods (Logging)

        void LogDebugFormat(String msgFormat, params Object[] args)
        {
#if !ECLIENT
            ZenvatoLogFile.Instance.DebugFormat(LogFile.LogCategory.AppHost, msgFormat, args);
#endif
        }

        void LogError(String message)
        {
#if !ECLIENT
            ZenvatoLogFile.Instance.Error(LogFile.LogCategory.AppHost, message);
#endif
        }

        void LogErrorFormat(String msgFormat, params Object[] args)
        {
#if !ECLIENT
            ZenvatoLogFile.Instance.ErrorFormat(LogFile.LogCategory.AppHost, msgFormat, args);
#endif
        }

        void LogInfoFormat(String msgFormat, params Object[] args)
        {
#if !ECLIENT
            ZenvatoLogFile.Instance.InfoFormat(LogFile.LogCategory.AppHost, msgFormat, args);
#endif
        }

        #endregion

        #region public methods

        /// <summary>
        /// The root URL of the services, ie:  https://hostname[:port]/api/v1
        /// </summary>
        public String ServiceRootURL
        {
            get { return m_serviceRootURL; }
            set { m_serviceRootURL = CollaborationServiceAPI.TrimEndSlash(value); }
        }

        /// <summary>
        /// The URL of the registration service.
        /// </summary>
        public String RegistrationURL
        {
            get { return m_registrationURL; }
            set { m_registrationURL = CollaborationServiceAPI.TrimEndSlash(value); }
        }

        /// <summary>
        /// The client UUID after a successful call to the CreateClient() method.
        /// </summary>
        public String ClientId
        {
            get { if (this.Client != null) return this.Client.UUID; else return null; }
        }

        /// <summary>
        /// The Client object is received in response from a successful call to the CreateClient() method.
        /// </summary>
        public Client Client { get; set; }

        /// <summary>
        /// The dataset UUID after a successful call to the CreateDataset() method.
        /// </summary>
        public String DatasetId
        {
            get { if (this.Dataset != null) return this.Dataset.UUID; else return null; }
        }

        /// <summary>
        /// The Dataset object is received in response from a successful call to the CreateDataset() method.
        /// </summary>
        public Dataset Dataset { get; set; }

        /// <summary>
        /// The heart beat interval in milliseconds
        /// </summary>
        public int HeartBeatInterval { get; set; }

        /// <summary>
        /// The retry wait time in milliseconds
        /// </summary>
        public int RetryWaitTime { get; set; }

        /// <summary>
        /// Application Name for each client
        /// </summary>
        public String ApplicationName { get; set; }

        /// <summary>
        /// The access token.
        /// </summary>
        public String AccessToken { get; set; }

        /// <summary>
        /// The full filename of the payload to upload to SBD-CS.
        /// </summary>
        public String PayloadFullFileName { get; set; }

        /// <summary>
        /// Create a new registered client. Check the ClientId property to see if successfully created.
        /// </summary>
        /// <param name="title"></param>
        /// <param name="priorityLevel">0=low, 1=high</param>
        /// <param name="properties">Attachs properties to the object, commonly "name"</param>
        /// <returns>The client UUID or null on failure.</returns>
        public Client CreateClient(String title, int priorityLevel, Dictionary<String,String> properties)
		{
			ClientRequest request = new ClientRequest(title, priorityLevel, properties);
            CollaborationWebResult result = CollaborationServiceAPI.CreateClient(this.ServiceRootURL, GetHeader(), request);
            if (result.ReturnValue == ReturnValue.ResultOK)
			{
                this.Client = GetCollaborationObject<Client>(result);
				return this.Client;
			}
			return null;
		}

        /// <summary>
        /// Return a collection of Client objects.
        /// </summary>
        /// <returns></returns>
        public ClientCollection GetClients()
		{
            CollaborationWebResult result = CollaborationServiceAPI.GetClients(this.ServiceRootURL, GetHeader());
            if (result.ReturnValue == ReturnValue.ResultOK)
            {
                return GetCollaborationObject<ClientCollection>(result);
            }
            return null;
		}

        /// <summary>
        /// Obtain information about a single client by UUID.
        /// </summary>
        /// <param name="clientId">The UUID of the client</param>
        /// <returns></returns>
		public Client GetClient(String clientId)
		{
            CollaborationWebResult result = CollaborationServiceAPI.GetClient(this.ServiceRootURL, GetHeader(), clientId);
            if (result.ReturnValue == ReturnValue.ResultOK)
            {
                return GetCollaborationObject<Client>(result);
            }
            return null;
		}

        /// <summary>
        /// Update the client. 
        /// </summary>
        /// <param name="clientId">The client UUID to update</param>
        /// <param name="title">The new title of the client.</param>
        /// <param name="priorityLevel">The new priority of the client. 0=low, 1=high</param>
        /// <param name="properties">The updated properties</param>
        /// <returns></returns>
        public Client UpdateClient(String clientId, String title, int priorityLevel, Dictionary<String, String> properties)
        {
            ClientRequest request = new ClientRequest(title, priorityLevel, properties);
            CollaborationWebResult result = CollaborationServiceAPI.UpdateClient(this.ServiceRootURL, GetHeader(), clientId, request);
            if (result.ReturnValue == ReturnValue.ResultOK)
            {
                return GetCollaborationObject<Client>(result);
            }
            return null;
        }

        /// <summary>
        /// Deletes a given client UUID.
        /// </summary>
        /// <param name="clientId"></param>
        /// <returns>True on success else false</returns>
        public bool DeleteClient(String clientId)
        {
            CollaborationWebResult result = CollaborationServiceAPI.DeleteClient(this.ServiceRootURL, GetHeader(), clientId);
            return (result.ReturnValue == ReturnValue.ResultOK);
        }

        /// <summary>
        /// Create a new dataset
        /// </summary>
        /// <param name="scopes">List of scopes for the dataset.</param>
        /// <param name="title">Title of the dataset.</param>
        /// <param name="version">Version to create</param>
        /// <param name="properties">Key/value attachements to the dataset</param>
        /// <returns></returns>
        public Dataset CreateDataset(List<String> scopes, String title, String version, Dictionary<String, Object> properties)
        {
            // should have at least the default scope
            if (scopes.Count <= 0 && !scopes.Contains("/"))
            {
                scopes.Add("/");
            }

            DatasetRequest request = new DatasetRequest(this.ApplicationName, scopes, title, version, properties);
            CollaborationWebResult result = CollaborationServiceAPI.CreateDataset(this.ServiceRootURL, GetHeader(), request);
            if (result.ReturnValue == ReturnValue.ResultOK)
            {
                this.Dataset = GetCollaborationObject<Dataset>(result);
                return this.Dataset;
            }
            return null;
        }

        /// <summary>
        /// Updates a dataset.  This operation doesn't allow updating scopes on the dataset.
        /// </summary>
        /// <param name="scopes">Ignored: Scopes cannot be modified on the server side.</param>
        /// <param name="title">Title of the dataset.</param>
        /// <param name="version">Version to create</param>
        /// <param name="datasetId">Dataset ID to update.</param>
        /// <param name="properties">Key/value attachements to the dataset</param>
        /// <returns></returns>
        public Dataset UpdateDataset(List<String> scopes, String title, String version, String datasetId, Dictionary<String, Object> properties)
        {
            //scopes cannot be updated and should empty.  Server side will return unsupported field "scopes" if not empty
            DatasetRequest request = new DatasetRequest(this.ApplicationName, new List<string>(), title, version, properties);
            CollaborationWebResult result = CollaborationServiceAPI.UpdateDataset(this.ServiceRootURL, GetHeader(), datasetId, request);
            if (result.ReturnValue == ReturnValue.ResultOK)
            {
                return GetCollaborationObject<Dataset>(result);
            }
            return null;
        }

        /// <summary>
        /// Returns a collection of Dataset objects.
        /// </summary>
        /// <returns></returns>
        public DatasetCollection GetDatasets()
        {
            CollaborationWebResult result = CollaborationServiceAPI.GetDatasets(this.ServiceRootURL, GetHeader());
            if (result.ReturnValue == ReturnValue.ResultOK)
            {
                return GetCollaborationObject<DatasetCollection>(result);
            }
            return null;
        }

        /// <summary>
        /// Return a single dataset by UUID.
        /// </summary>
        /// <param name="datasetId">Dataset UUID</param>
        /// <param name="error">If failed, sets the error code.</param>
        /// <returns></returns>
        public Dataset GetDataset(String datasetId, out ReturnValue error)
        {
            CollaborationWebResult result = CollaborationServiceAPI.GetDataset(this.ServiceRootURL, GetHeader(), datasetId);
            if (result.ReturnValue == ReturnValue.ResultOK)
            {
                error = ReturnValue.ResultOK;
                this.Dataset = GetCollaborationObject<Dataset>(result);
                return this.Dataset;
            }
            else
            {
                if (result.ReturnValue == ReturnValue.DatasetSoftDeleted)
                {
                    error = ReturnValue.DatasetSoftDeleted;
                }
                else
                {
                    error = ReturnValue.DatasetNotFound;
                }
                return null;
            }
        }

        /// <summary>
        /// Return a single dataset by UUID.  Ignores the error codes.
        /// </summary>
        /// <param name="datasetId">Dataset UUID</param>
        /// <returns></returns>
        public Dataset GetDataset(String datasetId)
        {
            ReturnValue error = ReturnValue.DatasetNotFound;
            return GetDataset(datasetId, out error);
        }

        /// <summary>
        /// Deletes a given dataset UUID.
        /// </summary>
        /// <param name="datasetId">Dataset UUID</param>
        /// <returns>True on success else false</returns>
        public bool DeleteDataset(String datasetId)
        {
            CollaborationWebResult result = CollaborationServiceAPI.DeleteDataset(this.ServiceRootURL, GetHeader(), datasetId);
            return (result.ReturnValue == ReturnValue.ResultOK);
        }

        /// <summary>
        /// Obtain the current capabilities of the dataset as a known user in the given domain.
        /// </summary>
        /// <param name="datasetId"></param>
        /// <returns></returns>
        public DatasetCapability GetDatasetCapability(String datasetId)
        {
            CollaborationWebResult result = CollaborationServiceAPI.GetDatasetCapability(this.ServiceRootURL, GetHeader(), datasetId);
            if (result.ReturnValue == ReturnValue.ResultOK)
            {
                return GetCollaborationObject<DatasetCapability>(result);
            }
            return null;
        }

        public List<DatasetUser> GetDatasetUserList(String datasetId)
        {
            CollaborationWebResult result = CollaborationServiceAPI.GetDatasetUsers(this.RegistrationURL, GetHeader(), datasetId);
            if (result.ReturnValue == ReturnValue.ResultOK)
            {
                return GetCollaborationObject<List<DatasetUser>>(result);
            }
            return null;
        }

        public ReturnValue RemoveDatasetUser(DatasetUser user, String datasetId)
        {
            CollaborationWebResult result = CollaborationServiceAPI.RemoveDatasetUser(this.RegistrationURL, GetHeader(), datasetId, user);
            return result.ReturnValue;
        }

        /// <summary>
        /// Get the lock id for the specified scope.  Locks behave like reader-writer locks.
        /// Call this method inside a lock().  Failure to do so can result in concurrency problems.
        /// </summary>
        /// <param name="scope"></param>
        public String GetLockId(String scope)
        {
            if (String.IsNullOrEmpty(scope)) return String.Empty;
            String lockId = String.Empty;
            m_lockId.TryGetValue(scope, out lockId);
            return lockId;
        }

        public void SetLockId(String scope, String lockId)
        {
            if (null != scope && scope.Length > 0) m_lockId[scope] = lockId;
        }

        public String GetSyncState(String scope)
        {
            if (String.IsNullOrEmpty(scope)) return String.Empty;
            String syncState = String.Empty;
            m_syncState.TryGetValue(scope, out syncState);
            return syncState;
        }

        public void SetSyncState(String scope, String syncState)
        {
            if (null != scope && scope.Length > 0) m_syncState[scope] = syncState;
        }

        /// <summary>
        /// Locks the specified set of payloads for reading or writing.  
        /// </summary>
        /// <param name="scope"></param>
        /// <returns>Returns false if the scope is already locked and if the ignoreExpired is false, and the lock has not yet expired.  
        /// Otherwise, returns true and there are now locks on all payloads within the specified scope.</returns>
        public ReturnValue RequestLock(String scope, Boolean ignoreExpired = true)
        {
            LockRequest request = new LockRequest(scope, ignoreExpired, GetSyncState(scope));

            CollaborationWebResult result = CollaborationServiceAPI.RequestLock(this.ServiceRootURL, GetHeader(), this.DatasetId, request);
            switch (result.ReturnValue)
            {
                case ReturnValue.ResultOK:
                    {
                        Lock theLock = GetCollaborationObject<Lock>(result);
                        if (null != theLock)
                        {
                            this.HeartBeatInterval = theLock.HeartBeatInterval;
                            this.SetLockId(scope, theLock.UUID);
                            this.SetSyncState(scope, theLock.SyncState);
                            return ReturnValue.ResultOK;
                        }
                    }
                    break;

                case ReturnValue.RebaseRequired:
                    {
                        LockRetry lockRetry = GetCollaborationObject<LockRetry>(result);
                        this.RetryWaitTime = lockRetry.RetryInterval;
                    }
                    break;

                // Other errors are already logged by the API
                default:
                    LogErrorFormat("{0} - {1} - Stacktrace: {2}", 
                        MethodBase.GetCurrentMethod().Name,
                        result.ErrorMessage,
                        System.Environment.StackTrace.ToString());
                    break;
            }


            return result.ReturnValue;
        }

        /// <summary>
        /// Refreshes the heartbeat on the lock for the specified scope.  
        /// For valid operations:  the lock must already have been requested.  
        /// For active operations: the lock must also not be stale.
        /// The current heartbeat interval can be retrieved from HeartbeatInteval once RequestLock has been issued.
        /// For reading: if a client wishes to request the lock again in the future prior to the heartbeat interval ending they may do so.  
        ///              active operations can occur in the case of a reader as well.
        /// For writing: the lock must be active before writing.
        /// </summary>
        /// <param name="scope"></param>
        /// <returns></returns>
        public Boolean RefreshLock(String scope)
        {
            CollaborationWebResult result = CollaborationServiceAPI.RefreshLock(this.ServiceRootURL, GetHeader(), this.DatasetId, GetLockId(scope));
            if (result.ReturnValue == ReturnValue.ResultOK)
            {
                var @lock = GetCollaborationObject<Lock>(result);
                if (null != @lock)
                {
                    this.HeartBeatInterval = @lock.HeartBeatInterval;
                }
            }
            else
            {
                LogDebugFormat("RefreshLock failed. {0}", result.CollaborationObject == null ? "null" : result.CollaborationObject.ToString());
            }
            return (result.ReturnValue == ReturnValue.ResultOK);
        }

        /// <summary>
        /// Releases the lock for the specified scope.  If a client has made updates to the data, they may call MergeDownload before
        /// releasing the lock so that other clients may receive the updates.
        /// </summary>
        /// <param name="scope"></param>
        /// <returns></returns>
        public Boolean ReleaseLock(String scope)
        {
            CollaborationWebResult result = CollaborationServiceAPI.ReleaseLock(this.ServiceRootURL, GetHeader(), this.DatasetId, GetLockId(scope));
            if (result.ReturnValue == ReturnValue.ResultOK)
            {
                SetLockId(scope, String.Empty);
            }
            return (result.ReturnValue == ReturnValue.ResultOK);
        }

        /// <summary>
        /// Gets the rebase status on a set of payloads given a scope.  If the payloads have the same sync state (aka rebased)
        /// then the in sync flag is set.  Otherwise, a rebase is recommended.
        /// </summary>
        /// <param name="scope"></param>
        /// <returns>returns a RebaseStatus object or null if the status could not be retrieved</returns>
        public RebaseStatus GetRebaseStatus(String scope)
        {
            RebaseStatusRequest request = new RebaseStatusRequest(scope);

            CollaborationWebResult result = CollaborationServiceAPI.GetRebaseStatus(this.ServiceRootURL, GetHeader(), DatasetId, request);
            if (result.ReturnValue == ReturnValue.ResultOK)
            {
                return GetCollaborationObject<RebaseStatus>(result);
            }
            return null;
        }

        /// <summary>
        /// Merges a rebase upload file into the given scope.
        /// </summary>
        /// <param name="fullFileName"></param>
        /// <param name="scope"></param>
        /// <param name="properties">Optional properties to add to the payload.  Properties will not be updated with each rebase.</param>
        /// <returns></returns>
        public Boolean UploadRebase(String fullFileName, String scope, Dictionary<String, Object> properties)
        {
            FileInfo fileInfo = new FileInfo(fullFileName);
            String uploadLocation = "";
            String completionUrl = "";
            String cancellationUrl = "";
            Boolean uploaded = false;

            if (!IsValidFile(fileInfo))
            {
                return false;
            }

            RebaseUploadRequest rebaseUploadRequest = new RebaseUploadRequest(scope, GetSyncState(scope), GetLockId(scope), fileInfo.Length);
            rebaseUploadRequest.Properties = properties;

            CollaborationWebResult result = CollaborationServiceAPI.UploadRebase(this.ServiceRootURL, GetHeader(), DatasetId, rebaseUploadRequest);
            if (result.ReturnValue == ReturnValue.ResultOK)
            {
                RebaseUploadInfo uploadInfo = GetCollaborationObject<RebaseUploadInfo>(result);
                if (null == uploadInfo
                    || null == uploadInfo.Instructions)
                {
                    return false;
                }

                uploadLocation = uploadInfo.Instructions[0].Content;
                completionUrl = uploadInfo.CompletionUrl;
                cancellationUrl = uploadInfo.CancellationUrl;

                uploaded = CollaborationServiceAPI.UploadFile(fileInfo.FullName, 
                    uploadLocation, 
                    this.PrepareUploadFileHeader("application/json", properties));
            }

            if(uploaded) // file uploaded to presigned URL, notify SCD of completion and return result
            {
                CollaborationWebResult uploadCompleteResult = CollaborationServiceAPI.UploadCompletion(completionUrl, this.GetHeader(), typeof(RebaseUploadCompletion));
                if (uploadCompleteResult.ReturnValue == ReturnValue.ResultOK)
                {
                    RebaseUploadCompletion uploadCompletion = GetCollaborationObject<RebaseUploadCompletion>(uploadCompleteResult);
                    if (null == uploadCompletion)
                    {
                        return false;
                    }

                    LogInfoFormat("UploadRebase completed with sync state:{0} scope:{1}", uploadCompletion.SyncState, scope);

                    this.SetSyncState(scope, uploadCompletion.SyncState);
                    return true;
                }
            }
            else // upload failed. Cancel the SCD request
            {
                CollaborationServiceAPI.UploadCancellation(cancellationUrl, this.GetHeader());
            }

            return false;
        }

        /// <summary>
        /// Obtains a rebase download url or size hint if the payload is too large.  The download
        /// Specifies the scope of the rebase request and an optionally the sync state to rebase from. If no sync state
        /// is specified, the data is rebased from scratch or syncState={NoSyncState}.
        /// </summary>
        /// <param name="scope"></param>
        /// <returns></returns>
        public RebaseDownloadInfo DownloadRebaseInfo(String scope)
        {
            RebaseDownloadRequest rebaseDownloadRequest = new RebaseDownloadRequest(scope, this.GetSyncState(scope));

            try
            {
                CollaborationWebResult result = CollaborationServiceAPI.DownloadRebase(this.ServiceRootURL, GetHeader(), DatasetId, rebaseDownloadRequest);
                if (result.ReturnValue == ReturnValue.ResultOK)
                {
                    return GetCollaborationObject<RebaseDownloadInfo>(result);
                }
            }
            catch(Exception e)
            {
                LogErrorFormat("{0} - Exception:{1}", MethodBase.GetCurrentMethod().Name, e);
            }

            return null;
        }

        /// <summary>
        /// Connects to the instructions contained in downloadInfo and downloads the diff file.
        /// Usage note:  This method should typically be called in a while loop to grab all differential information.  However the last diff has the new sync state.
        /// </summary>
        /// <param name="downloadInfo">Instructions on where to obtain the rebase diff</param>
        /// <param name="fullFileName">Where to place the rebase diff.</param>
        /// <returns></returns>
        public Boolean DownloadRebaseFile(RebaseDownloadInfo downloadInfo, String fullFileName)
        {
            return downloadInfo != null
                && downloadInfo.Instructions != null
                && downloadInfo.Instructions.Count > 0
                && CollaborationServiceAPI.DownloadFile(downloadInfo.Instructions[0].Content, fullFileName);
        }

        /// <summary>
        /// Gets the payload sync state.  This method does not support an SCD with multiple providers of different sync types. (unverified)
        /// </summary>
        /// <param name="scope"></param>
        /// <returns></returns>
        public PayloadStatus GetPayloadStatus(String scope)
        {
            Boolean forbidden;
            return GetPayloadStatus(scope, out forbidden);
        }

        /// <summary>
        /// Gets the payload sync state.  This method does not support an SCD with multiple providers of different sync types. (unverified)
        /// </summary>
        /// <param name="scope"></param>
        /// <param name="forbidden"></param>
        /// <returns></returns>
        public PayloadStatus GetPayloadStatus(String scope, out Boolean forbidden)
        {
            PayloadStatusRequest request = new PayloadStatusRequest(scope, this.GetSyncState(scope));

            CollaborationWebResult result = CollaborationServiceAPI.GetPayloadStatus(this.ServiceRootURL, GetHeader(), DatasetId, request);

            forbidden = false;

            switch (result.ReturnValue)
            {
                case ReturnValue.ResultOK:
                    return GetCollaborationObject<PayloadStatus>(result);

                case ReturnValue.ScopedLockInUse:
                    forbidden = true;
                    break;
            }
            return null;
        }

        /// <summary>
        /// Uploads a full payload to SBD-CS.
        /// </summary>
        /// <param name="fullFileName">Full filename of the payload to upload</param>
        /// <param name="scope">Scope to upload the payload to</param>
        /// <param name="properties">Key/value attachements to the object</param>
        /// <param name="errorCode">If the method returns false then a return value is returned in this parameter</param>
        /// <returns></returns>
        public Boolean UploadPayload(String fullFileName, String scope, Dictionary<String, Object> properties, out ReturnValue errorCode)
        {
            FileInfo fileInfo = new FileInfo(fullFileName);

            if (!IsValidFile(fileInfo))
            {
                errorCode = ReturnValue.ResultNotFound;
                return false;
            }

            List<Instruction> requestInstructions = new List<Instruction>();
            Instruction instruction = new Instruction("indirect", "application/json", null, null);
            requestInstructions.Add(instruction);

            PayloadUploadRequest request = new PayloadUploadRequest(scope, GetSyncState(scope), GetLockId(scope), fileInfo.Length, requestInstructions);
            request.Properties = properties;

            CollaborationWebResult result = CollaborationServiceAPI.UploadPayload(this.ServiceRootURL, GetHeader(), DatasetId, request);
            errorCode = result.ReturnValue;

            if (result.ReturnValue == ReturnValue.ResultOK)
            {
                PayloadUploadInfo uploadInfo = GetCollaborationObject<PayloadUploadInfo>(result);
                if (null == uploadInfo || null == uploadInfo.Instructions)
                {
                    return false;
                }

                if(CollaborationServiceAPI.UploadFile(fileInfo.FullName, uploadInfo.Instructions[0].Content, PrepareUploadFileHeader("application/json", properties), out errorCode))
                {
                    CollaborationWebResult completionResult = CollaborationServiceAPI.UploadCompletion(uploadInfo.CompletionUrl, this.GetHeader(), typeof(PayloadUploadCompletion));
                    if (completionResult.ReturnValue == ReturnValue.ResultOK)
                    {
                        PayloadUploadCompletion uploadCompletion = GetCollaborationObject<PayloadUploadCompletion>(completionResult);
                        if (null == uploadCompletion)
                        {
                            return false;
                        }

                        this.SetSyncState(scope, uploadCompletion.SyncState);
                        return true;
                    }
                }
                else
                {
                    CollaborationServiceAPI.UploadCancellation(uploadInfo.CancellationUrl, this.GetHeader());
                }
            }
            
            return false;
        }

        /// <summary>
        /// Obtains payload download information from SBD-CS.
        /// Usage note: Must be called to clear the queue each time perform a download
        /// </summary>
        /// <param name="scope">Scope to download</param>
        /// <param name="numberOfPayloads">Number of payloads to dequeue from the server side queue. Set zero if want to dequeue all</param>
        /// <returns></returns>
        public List<PayloadDownloadInfo> DownloadPayloadInfo(String scope, int numberOfPayloads)
        {
            Boolean retry = false;
            int retryCount = 0;
            PayloadDownloadRequest request = new PayloadDownloadRequest(scope, GetSyncState(scope));
            try
            {
                do
                {
                    retry = false;
                    CollaborationWebResult result = CollaborationServiceAPI.DownloadPayload(this.ServiceRootURL, GetHeader(), this.DatasetId, request, 0, numberOfPayloads);
                    switch (result.ReturnValue)
                    {
                        case ReturnValue.ResultOK:
                            {
                                PayloadDownloadInfoCollection res = GetCollaborationObject<PayloadDownloadInfoCollection>(result);
                                return res.Payloads;
                            }
                        case ReturnValue.RebaseRequired:
                            {
                                //Data is not yet ready, wait for specified retry interval and try again. 

                                /*To be safe make sure we are waiting at least half a second and at most 10 seconds
                                 * Technically we could wait forever if we were have a bogus value in retry interval. 
                                 * retry few times and see if payloads are ready*/
                                Thread.Sleep(Math.Max(Math.Min(GetCollaborationObject<PayloadDownloadRetry>(result).RetryInterval, 10000), 500));
                                retryCount++;
                                if (retryCount < 3) retry = true;
                                break;
                            }
                        case ReturnValue.ConfigurationError:
                            {
                                List<PayloadDownloadInfo> returnPayload = new List<PayloadDownloadInfo>();
                                PayloadDownloadInfo downloadInfo = new PayloadDownloadInfo();
                                downloadInfo.Type = 3;
                                returnPayload.Add(downloadInfo);
                                return returnPayload;
                            }
                    }
                } while (retry == true);
                
            }
            catch (Exception e)
            {
                LogErrorFormat("{0} - Exception:{1}", MethodBase.GetCurrentMethod().Name, e);
            }

            return null;
        }

        /// <summary>
        /// Download payload files from the instruction provided.
        /// Usage note: In the Instruction set there can be multiple instructions in which case all the instructions needs to executed
        /// Return true only when all of them are successful. 
        /// </summary>
        /// <param name="instruction">Instruction</param>
        /// <param name="fullFileName">Full filename to save under</param>
        /// <returns></returns>
        public bool DownloadPayloadFiles(Instruction instruction, String fullFileName)
        {
            bool success = false;
            try
            {
                success = CollaborationServiceAPI.DownloadFile(instruction.Content, fullFileName);
            }
            catch(Exception e)
            {
                LogErrorFormat("{0} - Exception:{1}", MethodBase.GetCurrentMethod().Name, e);
            }
            return success;
        }

        /// <summary>
        /// Download payload files from the instruction provided.
        /// Usage note: In the Instruction set there can be multiple instructions in which case all the instructions needs to executed
        /// Return true only when all of them are successful. 
        /// </summary>
        /// <param name="payloadDownloadInfo">Instruction</param>
        /// <param name="fullFileName">Full filename to save under</param>
        /// <returns></returns>
        public bool DownloadPayloadFiles(PayloadDownloadInfo payloadDownloadInfo, String fullFileName)
        {
            bool success = false;
            for (int i = 0; i < payloadDownloadInfo.Instructions.Count; i++)
            {
                Instruction instruction = payloadDownloadInfo.Instructions[i];
                String currentFullFileName = string.Format("{0}-{1}", fullFileName, i);
                success = DownloadPayloadFiles(instruction, currentFullFileName);
                if (false == success) break;
            }
            return success;
        }

        /// <summary>
        /// This function will remove Dataset User from Registration Service.
        /// </summary>
        /// <param name="email">Primary mail of the User who needs to be deleted</param>
        /// <returns></returns>
        public bool DeleteUser(string email)
        {
            bool success = false;
            CollaborationWebResult result = CollaborationServiceAPI.GetUsers(this.RegistrationURL, GetHeader(), this.DatasetId);
            if (result.ReturnValue == ReturnValue.ResultOK)
            {
                DatasetUserCollection userCollection = GetCollaborationObject<DatasetUserCollection>(result);

                DatasetUser user = userCollection.users.Find(x => x.Email == email);
                if (user != null)
                {
                    CollaborationWebResult resultDeleteUser = CollaborationServiceAPI.DeleteUser(this.RegistrationURL, GetHeader(), this.DatasetId, user.UUID);
                    if (resultDeleteUser.ReturnValue == ReturnValue.ResultOK)
                    {
                        success = true;
                    }
                }
                else
                {
                    success = true;
                }
            }
            return success;
        }

        /// <summary>
        /// API to verify whether provided Client is owner of given Dataset.
        /// This method also doesn't check whether the client is in Eclient mode or not. 
        /// </summary>
        /// <param name="client">Client to verify</param>
        /// <param name="dataset">Dataset to verify</param>
        /// <returns></returns>
        public bool IsClientOwnerOfDataset(Client client, Dataset dataset)
        {
            if (dataset == null || client == null)
            {
                return false;
            }

            if (0 != string.Compare(dataset.Owner, client.Owner, true))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// This function gets the Device Client
        /// </summary>
        public void GetDeviceClient()
        {
            Client deviceClient = null;
            if(null == Client)
            {
                var machineName = System.Environment.MachineName;
                var clientCollection = GetClients();
                if (null != clientCollection)
                {
                    foreach (var client in clientCollection.Clients)
                    {
                        if (0 == String.Compare(machineName, client.Title, true))
                        {
                            deviceClient = client;
                            break;
                        }
                    }
                }

                if (null == deviceClient)
                {
                    deviceClient = CreateClient(machineName, 0, null);
                }

                Client = deviceClient;
            }
        }

        /// <summary>
        /// This function will Cloud Identity to a dataset
        /// </summary>
        public bool PerformLinkToCloudID()
        {
            bool success = false;
            CollaborationWebResult result = CollaborationServiceAPI.BeginLinkCloudIdentity(this.RegistrationURL, GetHeader(), this.DatasetId);

            if (result.ReturnValue == ReturnValue.ResultOK)
            {
                var beginRegisterResult = GetCollaborationObject<BeginRegisterIdentity>(result);

                var retryCount = 0;

                do
                {
                    // sleep with increase overtime, about 42 seconds total
                    if (retryCount > 0)
                    {
                        Thread.Sleep((int)(333 * Math.Pow(2, retryCount)));
                    }

                    CollaborationWebResult cloudIdResult = CollaborationServiceAPI.CheckLinkedCloudIdentity(this.RegistrationURL, GetHeader(), beginRegisterResult.TrackingID);
                    if (cloudIdResult.ReturnValue != ReturnValue.ResultOK)
                    {
                        break; 
                    }

                    var trackingResult = GetCollaborationObject<RegisterIdentityTracking>(cloudIdResult);
                    success = trackingResult.Status == 1; // linked == 1
                    if (trackingResult.Status != 0) //not pending
                    {
                        break;
                    }
                    retryCount++;
                } while (retryCount < 7);
            }

            return success;
        }

        /// <summary>
        /// This function verify whether service is available or not.
        /// </summary>
        /// <param name="datasetId"></param>
        /// <returns></returns>
        public bool IsServiceUnavailable(string datasetId)
        {
            return CollaborationServiceAPI.IsServiceUnavailable(this.ServiceRootURL, GetHeader(), datasetId);
        }
        #endregion
    }
}
