using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;
using Sage.Collaboration;
using Sage.Collaboration.Common;
using Sage.Zenvato.Common;
using Sage.Zenvato.BusinessLogic;
using Sage.Zenvato.BusinessLogic.CloudID;
using Sage.Zenvato.BusinessLogic.SageDrive;
using Sage.Zenvato.DataTypes;
using Sage.Zenvato.InterOp.Managed;
using Sage.DALRONO.RALNONO.Framework.BusinessLogic;
using Sage.DALRONO.RALNONO.Framework.Common;
using Sage.DALRONO.RALNONO.Framework.DataAccess;
using Sage.DALRONO.RALNONO.Framework.DataTypes;
using Sage.Collaboration.Common.WebContracts;

namespace Sage.Zenvato.Collaboration
{
    public class CollaborationBackOffice : IBackOffice
    {
        private static readonly string PervasiveVersionName = "Actian Zen v15 Workgroup";

        private static readonly string m_serverKey = "SageDriveURL";
        private static readonly string m_registrationKey = "SageDriveCloudIDURL";
        private static readonly string m_serverManagementCenterKey = "SageDriveManagementCenterURL";
        /// <summary>
        /// The UI assembly is bound by reflection through its simple name (the build neither
        /// versions nor signs it), so this type, ApplicationSessionType and
        /// SageDriveMissedPayloadMessageType resolve when Sage.Zenvato.UI.dll is in the program's
        /// folder. Without it Type.GetType returns null, and the first member lookup on it throws.
        /// </summary>
        private static Type SageDriveErrorHandler = Type.GetType(string.Format(
                "Sage.Zenvato.UI.SageDrive.ErrorMessageHandlerDialog, Sage.Zenvato.UI",
                "2026.2.00.0234"));

        private static Type ApplicationSessionType = Type.GetType(string.Format(
                "Sage.Zenvato.UI.ApplicationSession, Sage.Zenvato.UI",
                "2026.2.00.0234"));

        private static Type SageDriveMissedPayloadMessageType = Type.GetType(string.Format(
                "Sage.Zenvato.UI.SageDrive.SageDriveMissedPayload, Sage.Zenvato.UI",
                "2026.2.00.0234"));

        /// <summary>
        /// This is resolved in the static initializer. If ApplicationSessionType failed to load,
        /// the class's type initializer throws, and every use of this class then fails with
        /// TypeInitializationException.
        /// </summary>
        private static readonly MethodInfo RefreshDashboard = ApplicationSessionType.GetMethod("RefreshDashboard");
        /// <summary>
        /// The three reflected members of the error dialog are looked up on first use and cached in
        /// these static fields. Later calls skip the reflection lookup.
        /// </summary>
        private static MethodInfo m_ConfigureSageDriveErrorHandlerMethod = null;
        private static PropertyInfo m_ErrorSageDriveMessageFormInstanceProperty = null;
        private static PropertyInfo m_closeCompanyDueToErrorProperty;
        private static readonly string LAST_SYNC_REG_STRING = "SOFTWARE\\Sage\\Sage Drive\\{0}";
        private static readonly string LAST_SYNC_KEY = "LastSync";
        private const string CB_ID_KEY = "CBIDVal";
        /// <summary>
        /// Retry counts and base waits for the lock paths. RetryWaitHelper doubles the base wait on
        /// each retry. For example, 3 tries at 500 ms wait 500, 1000 and 2000 ms.
        /// </summary>
        public const int NUMBER_RETRY_GETLOCK = 3;
        public const int SLEEP_TIME_RETRY_GETLOCK = 500; //ms
        public const int USER_STARTED_NUMBER_RETRY_GETLOCK = 5;
        public const int USER_STARTED_SLEEP_TIME_RETRY_GETLOCK = 1000; //ms
        public const int API_NUMBER_RETRY_GETLOCK = 5;
        public const int API_SLEEP_TIME_RETRY_GETLOCK = 2000; //ms
        public const int NUMBER_RETRY_SLA_GETLOCK = 4;
        public const int SLEEP_TIME_RETRY_SLA = 500; //ms
        /// <summary>
        /// Six rebase upload attempts at a 1000 ms base. The waits are 1, 2, 4, 8, 16 and 32
        /// seconds, about 63 seconds in all, and the last wait runs even after the final failure.
        /// </summary>
        public const int NUMBER_RETRY_UPLOAD_REBASE_GETLOCK = 6;
        public const int SLEEP_TIME_RETRY_UPLOAD_REBASE = 1000; //ms
        /// <summary>
        /// Five sync state polls at a 500 ms base wait 0.5, 1, 2, 4 and 8 seconds, so the whole
        /// poll can take 15.5 seconds before giving up with an empty state.
        /// </summary>
        public const int NUMBER_RETRY_PAYLOAD_STATUS_GETLOCK = 5;
        public const int SLEEP_TIME_RETRY_PAYLOAD_STATUS = 500; //ms

        /// <summary>
        /// Set by SetApiError when the lock refresh worker reports a lost lock. It is read only for
        /// API callers, which turn it into an exception through ShowSageDriveErrorMessageHandler.
        /// </summary>
        private ReturnValue APIErrorReturn;
        private SLAConsumeHelper _ConsumeHelper;

        //Changesets
        private Changeset<CollaborationBundlePayload> _BundleChangeset;
        /// <summary>
        /// Holds Btrieve operations recorded inside an open Btrieve transaction. BtrieveEndTrx
        /// queues it or folds it into the bundle, and BtrieveAbortTrx discards it. It must be null
        /// whenever no transaction is open.
        /// </summary>
        private Changeset<CollaborationBtrievePayload> BtrieveTransactionChangeset { get; set; }
        /// <summary>
        /// Created on first access. FinishPayloadBundling and ClearPayloadBundle reset the backing
        /// field to null or empty it, so the next bundle starts empty.
        /// </summary>
        private Changeset<CollaborationBundlePayload> BundleChangeset
        {
            get
            {
                if (_BundleChangeset == null)
                {
                    _BundleChangeset = new Changeset<CollaborationBundlePayload>();
                }
                return _BundleChangeset;
            }
        }

        //Bundling
        private bool IsBundling { get { return BundlingCounter > 0; } }
        /// <summary>
        /// Nesting depth of StartPayloadBundling and FinishPayloadBundling calls. The lock is
        /// requested only at depth 0, and the bundle is written and the lock released only when the
        /// depth returns to 0.
        /// </summary>
        private int BundlingCounter { get; set; }

        //Flags
        private bool IsAPIAccessor { get; set; }

        /// <summary>
        /// Created lazily with the IsAPIAccessor value current at first use. Set IsAPIAccessor
        /// before anything touches the SLA, because later changes do not reach an existing helper.
        /// </summary>
        private SLAConsumeHelper ConsumeSLA
        {
            get
            {
                if (_ConsumeHelper == null)
                {
                    _ConsumeHelper = new SLAConsumeHelper(IsAPIAccessor);
                }
                return _ConsumeHelper;
            }
        }

        private static MethodInfo ConfigureSageDriveErrorHandlerMethod
        {
            get
            {
                if (null == m_ConfigureSageDriveErrorHandlerMethod)
                {
                    m_ConfigureSageDriveErrorHandlerMethod = SageDriveErrorHandler.GetMethod("Configure",
                        BindingFlags.Static | BindingFlags.Public | BindingFlags.FlattenHierarchy);
                }
                return m_ConfigureSageDriveErrorHandlerMethod;
            }
        }

        private static PropertyInfo ErrorSageDriveMessageFormInstanceProperty
        {
            get
            {
                if (null == m_ErrorSageDriveMessageFormInstanceProperty)
                {
                    m_ErrorSageDriveMessageFormInstanceProperty = SageDriveErrorHandler.GetProperty("Instance",
                        BindingFlags.Static | BindingFlags.Public | BindingFlags.FlattenHierarchy);
                }
                return m_ErrorSageDriveMessageFormInstanceProperty;
            }
        }

        private static PropertyInfo CloseCompanyDueToErrorProperty
        {
            get
            {
                if (null == m_closeCompanyDueToErrorProperty)
                {
                    m_closeCompanyDueToErrorProperty = SageDriveErrorHandler.GetProperty("CloseCompanyDueToError",
                        BindingFlags.Static | BindingFlags.Public | BindingFlags.FlattenHierarchy);
                }
                return m_closeCompanyDueToErrorProperty;
            }
        }

        protected ICollaborationDomain DomainInstance { get; set; }
        protected ICollaborationService CloudService { get; set; }
        protected CollaborationLockManager LockManager { get; set; }
        protected CollaborationBackgroundWorker PayloadUploadWorker { get; set; }
        protected CollaborationConsumePayloadBackgroundWorker PayloadConsumeWorker { get; set; }

        /// <summary>
        /// The changeset recorder is set up before the lock manager exists. InitializeCloudService
        /// must still be called before any cloud method, or CloudService is null.
        /// </summary>
        public CollaborationBackOffice()
        {
            var domain = new CollaborationDomain();
            DomainInstance = domain;
            domain.InitializeChangesetRecorder();
            LockManager = new CollaborationLockManager();
        }

        private bool ConsumingPayloads { get; set; }
        /// <summary>
        /// The drive URLs read Privolia.exe.Config from the program folder on every access, and fall
        /// back to the built in URL when the file, the section or the key is missing or empty.
        /// </summary>
        private string SageDriveWebServiceUrl
        {
            get
            {
                var config = GetAppConfiguration();
                if (config != null)
                {
                    var section = config.AppSettings;
                    if (section != null)
                    {
                        KeyValueConfigurationElement element = section.Settings[m_serverKey];
                        if (element != null && !string.IsNullOrEmpty(element.Value))
                        {
                            return element.Value.ToString();
                        }
                    }
                }
                return "https://drive.example/api/collaboration";
            }
        }

        private string SageDriveCloudIDRegistrationUrl
        {
            get
            {
                var config = GetAppConfiguration();
                if (config != null)
                {
                    var section = config.AppSettings;
                    if (section != null)
                    {
                        KeyValueConfigurationElement element = section.Settings[m_registrationKey];
                        if (element != null && !string.IsNullOrEmpty(element.Value))
                        {
                            return element.Value.ToString();
                        }
                    }
                }
                return "https://drive.example/mcapi/api/managementCentre/";
            }
        }

        public static string SageDriveManagementCenterUrl
        {
            get
            {
                var config = GetAppConfiguration();
                if (config != null)
                {
                    var section = config.AppSettings;
                    if (section != null)
                    {
                        KeyValueConfigurationElement element = section.Settings[m_serverManagementCenterKey];
                        if (element != null && !string.IsNullOrEmpty(element.Value))
                        {
                            return element.Value.ToString();
                        }
                    }
                }
                return "https://drive.example/mc?opco=us";
            }
        }


        /// <summary>
        /// Once set, it stays set until RebaseSuccessful clears it. It is set when the server
        /// reports a required push rebase after an upload, or when a bundling flag is left from an
        /// earlier run.
        /// </summary>
        private bool MandatoryPushForceRebase { get; set; } // set on push and pull rebase
        private bool PreviousPausedState { get; set; }
        private bool PreviousInCollaborationState { get; set; }
        /// <summary>
        /// While the company is closing, error dialogs and the apply rebase message box are
        /// suppressed, so a closing company does not stack more dialogs.
        /// </summary>
        private bool CompanyClosing { get; set; } // maintained to limit toast messages
        private bool ClosingDueToFailedReconnect { get; set; }

        public string FilePath { get; set; }

        public bool SingleUserMode { get; private set; }

        #region Interface Methods

        // Initialize for cloud work
        public void InitializeCloudService(ICollaborationService cloudService, bool isAPIAccessor = false)
        {
            CloudService = cloudService;
            CloudService.ServiceRootURL = SageDriveWebServiceUrl;
            CloudService.RegistrationURL = SageDriveCloudIDRegistrationUrl;
            CloudService.ApplicationName = GetApplicationName();
            IsAPIAccessor = isAPIAccessor;
            PayloadUploadWorker = new CollaborationBackgroundWorker();
            PayloadConsumeWorker = new CollaborationConsumePayloadBackgroundWorker();

            LockManager.InitializeCloudService(cloudService);

            // Only API callers subscribe to lost lock events. Desktop sessions get lock loss
            // reported through their own UI paths.
            if (IsAPIAccessor)
            {
                LockRefreshWorker.LostLockEvent += SetApiError;
            }
        }

        public DatasetCollection GetDatasets()
        {
            EnsureClientExists();
            return CloudService.GetDatasets();
        }

        public int GetSageDriveStatus(Dataset ds)
        {
            // With no dataset passed in, the status comes from the company's stored dataset ID.
            // When the dataset or its SageDriveStatus property is missing, the method returns -1.
            // A non numeric property value makes int.Parse throw.
            if (ds == null)
            {
                // Assume status below
                ds = CloudService.GetDataset(Company.Instance.SageDriveDataSetID);
            }
            if (ds != null)
            {
                string status = CommonUtil.GetProperty(ds.Properties, "SageDriveStatus");
                if (!string.IsNullOrEmpty(status))
                {
                    return int.Parse(status);
                }
            }
            return -1;
        }

        public bool IsCompanyInCollaboration()
        {
            // The shared flag is true only when the company is marked collaborative and not paused
            // locally. A paused company is reported as not in collaboration, so operations stop
            // being captured.
            bool inCollaboration = DomainInstance.IsCompanyInCollaboration();
            // Check local (on machine record) for dashboard refresh only for API calls
            if (!IsAPIAccessor && PreviousInCollaborationState != inCollaboration)
            {
                RefreshDashboard.Invoke(null, null);                    // shows and refreshes tree view
                PreviousInCollaborationState = inCollaboration;
            }
            return inCollaboration && !CheckSageDriveCompanyPaused();
        }

        public bool IsSageDriveCompanyReadOnly()
        {
            return GeneralInterop.IsSageDriveCompanyReadOnly();
        }

        public void SetSageDriveCompanyReadOnly(bool readOnly)
        {
            GeneralInterop.SetSageDriveCompanyToReadOnly(readOnly);
        }

        public bool GetIsAPIAccessor()
        {
            return IsAPIAccessor;
        }
        public bool IsCompanyDataReadyForCollaboration()
        {
            return true;
        }

        public bool PrepareCompanyDataForCollaboration()
        {
            // Currently we don't manipulate the company data to get it ready for SageDrive
            // just return true
            return true;
        }

        public void SetCompanyClosing(bool isClosing)
        {
            CompanyClosing = isClosing;
            if (!isClosing)
            {
                ClosingDueToFailedReconnect = false;
            }
        }

        public void SetCompanyClosingFailedToReconnect()
        {
            SetCompanyClosing(true);
            ClosingDueToFailedReconnect = true;
        }

        public bool IsSageDriveClosingDueToFailedReconnect()
        {
            return ClosingDueToFailedReconnect;
        }

        /// <summary>
        /// Shares the company, or with sendEmptyData replaces the cloud copy with a 1 byte file. It
        /// uploads the encrypted base under the company lock, records the new sync state and
        /// deletes the local file. If a first share fails after the dataset was created, an empty
        /// rebase is pushed to withdraw it.
        /// </summary>
        public bool PushCompanyDataForCollaboration(string passKey, string targetDatasetID, bool sendEmptyData)
        {
            bool success = true;
            bool inSageDrive = Company.Instance.IsSageDriveInUse;
            // Ensure client is ready for call
            EnsureClientExists();

            //Get the dataset id 
            string datasetID = null;
            // check if cpmpany already in collaboration
            SyncStateModel.Instance.Init();
            string checkSum = string.Empty;
            int padding = 0;

            try
            {
                // The dataset ID must be stored before GetCloudDatasetId runs, because that method
                // reads it back from the company record.
                if (!string.IsNullOrEmpty(targetDatasetID))
                {
                    //We need to set the DatasetId before the call of GenerateCloudCompanyBaselineOnClient else the dataset id will be reset to null.
                    Company.Instance.SageDriveDataSetID = targetDatasetID;
                }
                datasetID = GetCloudDatasetId();
                if (string.IsNullOrEmpty(datasetID))
                {                    
                    ZenvatoLogFile.Instance.InfoFormat(LogFile.LogCategory.Collaboration, "{0} - Fail to create/retrieve dataset", System.Reflection.MethodBase.GetCurrentMethod().Name);                    
                    success = false;
                }

                // With no pass key supplied, the dataset ID becomes the encryption key. Later
                // pulls use the same fallback, so both sides derive the same key.
                if (success && string.IsNullOrEmpty(passKey))
                {
                    passKey = datasetID;
                }
                // The 1 byte file stands in for an emptied company.
                // SendEmptyRebaseAndStopSharingSingleUserSafe uses it to clear the shared data
                // before the share is turned off.
                string emptyRebaseFilePath = CompanyContext.Instance.CompanyDataPath + "EmptyRebase.txt";
                if (sendEmptyData) //Create an file with size 1 bytes
                {
                    using (FileStream stream = new FileStream(emptyRebaseFilePath, FileMode.Create, FileAccess.Write, FileShare.None))
                    {
                        stream.SetLength(1);
                    }
                    FilePath = emptyRebaseFilePath;
                }

                if (success && !sendEmptyData)
                {
                    // The base file is encrypted in place. The checksum and pad byte count it
                    // returns travel as upload properties, and ProcessCompanyBaseDownload needs
                    // them to decrypt.
                    success = ProcessCompanyBaseUpload(FilePath, datasetID, passKey, out checkSum, out padding);
                }

                bool lockRetrieved = false;
                if (success)
                {
                    // An existing lock is reused. lockRetrieved records whether this call took the
                    // lock, so only a lock taken here is released later.
                    if (LockManager.HasLock || (lockRetrieved = RequestLock(CollaborationScope.Root, CollaborationLockLayer.InnerLayerLock)))
                    {
                        // create properties for Company Base
                        Dictionary<string, object> properties = new Dictionary<string, object>();
                        properties.Add("Checksum", checkSum);
                        properties.Add("PBytes", padding.ToString());
                        properties.Add("Compress", false.ToString());
                        int numRetries = 0; 
                        // RetryWaitHelper runs after every failure, including the last one. The
                        // loop exits only once the retry count reaches
                        // NUMBER_RETRY_UPLOAD_REBASE_GETLOCK.
                        do
                        {
                            success = CloudService.UploadRebase(FilePath, GetScope(CollaborationScope.Root), properties);
                            if (!success)
                            {
                                RetryWaitHelper(SLEEP_TIME_RETRY_UPLOAD_REBASE, numRetries);
                            }
                        } while (!success && ++numRetries < NUMBER_RETRY_UPLOAD_REBASE_GETLOCK);
                        if (success)
                        {
                            if (!sendEmptyData)
                            {
                                //Change current company database to belvivan mode.						
                                ChangeCompanyStatusToSageDrive(Company.DriveStatus.Connected, datasetID, passKey);
                                UpdateDataset(datasetID);
                            }
            
                            // For a first share, the recorder starts only after the base is
                            // uploaded and the status is set. Starting it earlier would capture
                            // changes the rebase already contains.
                            if (!inSageDrive && !sendEmptyData)
                            {
                                AssertAndLog(GeneralInterop.IsCompanyInExclusiveAccess());
                                //Startup the async change set upload.
                                DomainInstance.ChangesetRecorder.StartupChangesetRecorder();
                            }
                            else
                            {
                                // On a re-push or an empty push, the company record must already
                                // hold this dataset and key. These checks only log when that is
                                // not so.
                                AssertAndLog(Company.Instance.SageDriveKey == passKey);
                                AssertAndLog(Company.Instance.IsSageDriveInUse);
                                AssertAndLog(Company.Instance.SageDriveDataSetID == datasetID);
                            }

                            string syncState = CloudService.GetSyncState(GetScope(CollaborationScope.Data));

                            numRetries = 0;
                            // Right after an upload the server can return an empty sync state. The
                            // loop polls the payload status instead and keeps the first non empty
                            // value. After five polls it accepts whatever it has, which can be
                            // empty.
                            while (string.IsNullOrEmpty(syncState) &&
                                    numRetries < NUMBER_RETRY_PAYLOAD_STATUS_GETLOCK)
                            {
                                ZenvatoLogFile.Instance.InfoFormat(LogFile.LogCategory.Collaboration, "Server Sync State had blank value after share. Waited and tried again.");
                                RetryWaitHelper(SLEEP_TIME_RETRY_PAYLOAD_STATUS, numRetries);
                                //Sometimes Document Store is not synced up with Index(Both in Cloud Server). GetSyncState will try get syncState from document store and cause failure.
                                //We try to use GetPayloadStatus which use Index to get SyncState.
                                syncState = CloudService.GetPayloadStatus(CollaborationScope.GetScopeString(CollaborationScope.Data)).LatestSyncState;
                                numRetries++;
                            }

                            SyncStateModel.Instance.SyncState = syncState;
                            File.Delete(FilePath);
                        }

                        // Single user mode keeps the company lock held after sharing. Only a multi
                        // user share gives back a lock it took itself.
                        SingleUserMode = !MultiUserEnabled();
                        if (lockRetrieved && !SingleUserMode)
                        {
                            // release the lock
                            ReleaseLock(CollaborationScope.Root, CollaborationLockLayer.InnerLayerLock);
                        }
                    }
                    else
                    {
                        success = false;
                        ZenvatoLogFile.Instance.InfoFormat(LogFile.LogCategory.Collaboration, "{0} - Failed to Lock", System.Reflection.MethodBase.GetCurrentMethod().Name);                            
                    }
                }
            }
            catch (Exception exception)
            {
                // On an exception, every lock this session still holds is released, so a failed
                // share leaves no lock behind on the server.
                if (LockManager.HasLockAfterRelease(CollaborationLockLayer.InnerLayerLock))
                {
                    ReleaseLock(CollaborationScope.Root, CollaborationLockLayer.InnerLayerLock, ReleaseAllLocks: true);
                }
                success = false;
                ZenvatoLogFile.Instance.InfoFormat(LogFile.LogCategory.Collaboration, "{0} -Exception:{1}", System.Reflection.MethodBase.GetCurrentMethod(), exception.Message);                
            }
            finally
            {
                // The rollback runs only for a first share that failed after the dataset ID was
                // resolved. Empty pushes are excluded, so the cleanup push cannot start another
                // cleanup through this same block.
                if (!inSageDrive && // original push to SageDrive
                    !success &&     // failed share
                    !sendEmptyData &&   // only if currently normal data
                    !string.IsNullOrEmpty(datasetID))   // only if dataset was created
                {
                    // this should remove the dataset off the cloud if we didn't originate as cloud
                    SendEmptyRebaseAndStopSharingSingleUserSafe();
                }
            }

            return success;
        }


        /// <summary>
        /// The link call runs up to three times and stops at the first failure. It returns true
        /// only when all three calls succeed.
        /// </summary>
        public bool RegisterCloudID()
        {
            // Register Cloud ID first time
            bool registered = CloudService.PerformLinkToCloudID();
            // Second time seems to be needed sometimes for connection, though unclear why this happens.
            if (registered)
            {
                registered = CloudService.PerformLinkToCloudID();
            }

            if (registered)
            {
                registered = CloudService.PerformLinkToCloudID();
            }
            return registered;
        }

        public bool DeleteUser(string userEmail)
        {
            // Delete user 
            return CloudService.DeleteUser(userEmail);
        }

        public bool PerformLinkToCloudID()
        {
            return CloudService.PerformLinkToCloudID();
        }

        public void StartRebaseTimer()
        {
            CollaborationRebaseTimer.Instance.Start();
        }

        public bool IsExpiryTimerActive()
        {
            return !CollaborationExpiry.Instance.TimerStopped;
        }

        public void InhibitRebase()
        {
            CollaborationRebaseTimer.Instance.InhibitRebase();
        }

        public void UninhibitRebase()
        {
            CollaborationRebaseTimer.Instance.UninhibitRebase();
        }

        public bool IsServiceUnavailable()
        {
            //check if the service we need is running            
            EnsureClientExists();
            return CloudService.IsServiceUnavailable(GetDatasetId());
        }

        /// <summary>
        /// Downloads the company base when no sync state is supplied or the local file is missing,
        /// then decrypts the file in place. An existing file with a known sync state is used as
        /// is.
        /// </summary>
        public bool PullCompanyDataForCollaboration(string identifier,
                                                    string fileName,
                                                    string passKey,
                                                    ref string downloadSyncState)
        {
            bool success = true;
            FilePath = fileName;
            RebaseDownloadInfo rebaseDownloadInfo = null;
            // Ensure client is ready for call
            EnsureClientExists();
            // Get dataset information
            Dataset ds = CloudService.GetDataset(identifier);
            // The service keeps this dataset as its current dataset, and the rebase scope calls
            // below resolve against it.
            CloudService.Dataset = ds;

            // If downloadSyncState is null then download file from server
            // Otherwise we just use the file as is
            if (string.IsNullOrEmpty(downloadSyncState) || !File.Exists(fileName))
            {
                // Get information about the rebase file
                if (success)
                {
                    rebaseDownloadInfo = CloudService.DownloadRebaseInfo(GetScope(CollaborationScope.Data));
                    success = (rebaseDownloadInfo != null);
                }

                // Download the file which is immediately read into memory and deleted
                if (success)
                {
                    success = CloudService.DownloadRebaseFile(rebaseDownloadInfo, fileName);
                }                

                if (success)
                {
                    downloadSyncState = rebaseDownloadInfo.SyncState;
                }
            }

            // passKey will be null if called from GetCloudDatasetList
            if (success && string.IsNullOrEmpty(passKey))
            {
                passKey = ds.UUID;
            }

            // Process the company base by decompressing and decrypting; a file used as is was
            // processed by the pull that downloaded it
            if (success && rebaseDownloadInfo != null)
            {
                success = ProcessCompanyBaseDownload(fileName, passKey, rebaseDownloadInfo.Properties);
            }

            return success;
        }

        public bool ResetLocalCopyCollaborationSetting()
        {
            return DomainInstance.MarkDataAsCollaboration(false);
        }

        public static bool ChangeCompanyStatusToNonSageDrive()
        {
            ChangeCompanyStatusToSageDrive(Company.DriveStatus.None);
            return true;
        }

        /// <summary>
        /// Writes the status, dataset ID and key to the company record, then sends the live status
        /// to the unmanaged side, so both agree on the sharing state. The dashboard refresh is
        /// skipped for API callers, which have no UI.
        /// </summary>
        public static void ChangeCompanyStatusToSageDrive(uint status, string dataSetID, string dataSetKey)
        {
            Company.Instance.SageDriveDataSetID = dataSetID;
            Company.Instance.SageDriveStatus = status;
            Company.Instance.SageDriveKey = dataSetKey;

            GeneralInterop.SendUpdateSageDriveActiveMessage(Company.Instance.LiveSageDriveStatus, Company.Instance.SageDriveDataSetID, Company.Instance.SageDriveKey);
            if (!CollaborationUtil.Instance.IsApiAccessor())
            {
                RefreshDashboard.Invoke(null, null);                    // shows and refreshes tree view
            }
        }

        public static void ChangeCompanyStatusToSageDrive(Company.DriveStatus status, string dataSetID, string dataSetKey)
        {
            ChangeCompanyStatusToSageDrive((uint)status, dataSetID, dataSetKey);
        }

        public static void ChangeCompanyStatusToSageDrive(uint status)
        {
            ChangeCompanyStatusToSageDrive(status, Company.Instance.SageDriveDataSetID, Company.Instance.SageDriveKey);
        }

        public static void ChangeCompanyStatusToSageDrive(Company.DriveStatus status)
        {
            ChangeCompanyStatusToSageDrive((uint)status);
        }

        // this function is used to restore (make sure no close and open company after downloading cloud copy to local) 
        public bool RestoreCloudCompanyForCollaboration(string identifier, string password, bool overwriteLocalCopy, string downloadSyncState, bool openAfterRestore)
        {
            bool success = false;
            try
            {
                // Ensure client is ready for call
                EnsureClientExists();

                Dataset ds = CloudService.GetDataset(identifier);

                // Password will be null if called from GetCloudDatasetList
                if (string.IsNullOrEmpty(password))
                {
                    password = ds.UUID;
                }

                if (openAfterRestore)
                {
                    success = OpenCompanyBase(ds.Title, FilePath, downloadSyncState, ds.UUID, password, overwriteLocalCopy);
                }
                else
                {
                    // Restore Company Base
                    string newCompanyLocation = string.Empty;
                    success = RestoreCloudRebase(ref newCompanyLocation, FilePath, ds.Title, overwriteLocalCopy);
                    if (success)
                    {
                        SyncStateModel.Instance.Init();
                        SyncStateModel.Instance.SyncState = downloadSyncState;
                        GeneralInterop.SendUpdateSageDriveActiveMessage((uint)Company.DriveStatus.Connected, ds.UUID, password);
                    }
                }

                // Need Dataset field client access in UI
                if (success)
                {
                    CloudService.Dataset = ds;
                }

                // delete temporary rebase file
                if (File.Exists(FilePath))
                {
                    File.Delete(FilePath);
                    // Deleting the folder assumes FilePath sits alone in its own temporary
                    // directory. Directory.Delete throws if other files remain there, and the
                    // catch below then logs it and keeps the current result.
                    Directory.Delete(Path.GetDirectoryName(FilePath));
                    FilePath = string.Empty;
                }
            }
            catch (Exception ex)
            {
                WriteToLogFile(ex.Message);
            }
            return success;
        }

        /// <summary>
        /// Loads the shared dataset and makes it the service's current dataset. If another user has
        /// set the cloud status to None, this pulls the remaining payloads, records the rebase sync
        /// state, clears the local collaboration mark and returns ShareRemovedByOtherUser.
        /// </summary>
        public ReturnValue SetupSageDriveDataSet()
        {
            EnsureClientExists();
            ReturnValue retVal = ReturnValue.Success;

            // Get dataset information
            Dataset ds = CloudService.GetDataset(Company.Instance.SageDriveDataSetID, out retVal);
            if (ds != null)
            {
                // Make sure we are dealing with a collaboration company
                CloudService.Dataset = ds;

                if (GetSageDriveStatus(ds) == (int)Company.DriveStatus.None)
                {
                    // IMPORTANT NOTE - we get the old dataset sync state to work with when we consume.
                    // If we do not consume, it is successive attempts to sync will start with the previous
                    // state forever missing the rebase at the top. We set sync state later in this
                    // function once we have setup succesfully.

                    // Consume any payloads called by API
                    // relies on using SyncStateModel to get last sync info. Don't set sync state, since we want this to happen only once. 
                    ConsumeLatestChangesets();

                    // Get sync state to save
                    SyncStateModel.Instance.SyncState = CloudService.DownloadRebaseInfo(GetScope(CollaborationScope.Data)).SyncState;

                    // Alert user that share has been removed
                    retVal = ReturnValue.SharingEnded;
                }
            }
            // It is okay if ds is null, that is used to indicate new Company status            

            // Set up sync state
            SyncStateModel.Instance.Init();

            if (retVal == ReturnValue.SharingEnded)  // Company has already been converted from SageDrive
            {
                // We need to remove state
                DomainInstance.MarkDataAsCollaboration(false);
            }

            return retVal;
        }

        /// <summary>
        /// Checks the dataset status, then pulls and applies pending payloads. It returns false
        /// when this session already holds the lock, when the status check fails, or when
        /// consumption fails. consumeReturnValue carries the reason.
        /// </summary>
        public bool ShowConsumePayloadsMessage(out ReturnValue consumeReturnValue, bool canApplyRebase = false)
        {
            var success = true;
            consumeReturnValue = ReturnValue.Success;
            MethodInfo stopProgressHelper = null;
            MethodInfo startProgressHelper = null;

            // Method info and type avoid dependency. Careful the type must match the assembly we are calling.
            var progressType = Type.GetType(string.Format(
                    "Sage.Zenvato.UI.SageDrive.SageDriveProgress, Sage.Zenvato.UI",
                    "2026.2.00.0234"));

            if (!IsAPIAccessor)
            {
                startProgressHelper = progressType.GetMethod(
                    "StartDownloadProgress", BindingFlags.Static | BindingFlags.Public);
                stopProgressHelper = progressType.GetMethod(
                    "StopDownloadProgress", BindingFlags.Static | BindingFlags.Public);
            }

            // check the data set status, showing an error if not API accessor
            consumeReturnValue = CheckDataSetStatus(canApplyRebase);

            // Consumption is skipped while this session holds the lock. Holding the lock means the
            // local copy is the one being edited and uploaded.
            if (!HasLock() && consumeReturnValue == 0)
            {
                // only show download progress if this is really going to download something. and we don't have SLA.
                if (startProgressHelper != null)
                {
                    // The progress window opens only when the server holds newer payloads. If the
                    // server forbids reading the scope, the method returns at once with
                    // RefreshScopeForbidden.
                    bool shouldCheckAndUpdate = IsSyncStateOutOfDate(out var forbidden);
                    if (forbidden)
                    {
                        consumeReturnValue = ReturnValue.Forbidden;
                        return false;
                    }
                    if (shouldCheckAndUpdate)
                    {
                        startProgressHelper.Invoke(null, null);             // starts download
                    }
                    else
                    {
                        // Stop is called only after a matching Start, so the progress window is
                        // never closed when it was never opened.
                        stopProgressHelper = null;                          // prevents calling stop since we didn't call start
                    }
                }

                //Consume Changeset
                switch (ConsumeLatestChangesets(false, canApplyRebase))
                {
                    case ReturnValue.ReturnValue_CurrentUserConflictSerializedLocks:
                        // I know this failed we don't need to test here.
                        success = false;
                        consumeReturnValue = ReturnValue.ReturnValue_CurrentUserConflictSerializedLocks;
                        break;
                    case ReturnValue.ReturnValue_CurrentUserConflictCompanyInUse:
                        // I know this failed we don't need to test here.
                        success = false;
                        consumeReturnValue = ReturnValue.ReturnValue_CurrentUserConflictCompanyInUse;
                        break;
                    case ReturnValue.ReturnValue_UnableToConsumePayloads:
                        // I know this failed we don't need to test here.
                        success = false;
                        consumeReturnValue = ReturnValue.ReturnValue_UnableToConsumePayloads;
                        break;
                    case ReturnValue.ReturnValue_CompanyNeedsToBeOpenedInS50:
                        // I know this failed we don't need to test here.
                        success = false;
                        consumeReturnValue = ReturnValue.ReturnValue_CompanyNeedsToBeOpenedInS50;
                        break;
                    case ReturnValue.ReturnValue_HaveCloudRebase:
                        // I know this failed we don't need to test here.
                        success = false;
                        consumeReturnValue = ReturnValue.ReturnValue_HaveCloudRebase;
                        break;
                    case ReturnValue.Success:
                        // need this here so we don't set to unknown error case
                        break;
                    // Any code not listed above collapses to UnknownError, so callers see only the
                    // named failures.
                    default:
                        // Check Local/ Singleuser and competing drive status plus see if another user changed the dataset status.
                        success = false;
                        consumeReturnValue = ReturnValue.ReturnValue_UnknownError;
                        break;
                }

                if (stopProgressHelper != null)
                {
                    stopProgressHelper.Invoke(null, null);                  // stops download
                }
            }
            else
            {
                success = false;
            }

            return success;
        }




        /// <summary>
        /// Desktop sessions show the error dialog. It returns true only when the user picks Retry,
        /// and a close due to the error makes the company read only and starts the close timer. API
        /// callers get a typed exception for the code instead. Nothing happens when the company is
        /// already read only or closing.
        /// </summary>
        public bool ShowSageDriveErrorMessageHandler(int errorCode)
        {
            // Did not get a lock and the company is not readonly.
            bool retVal = false;

            // check drive status of datasetID, make sure no frequent display of message
            if (!IsSageDriveCompanyReadOnly() && !CompanyClosing)
            {
                if (!IsAPIAccessor)
                {
                    // ensure we don't prompt for a lock on Company Creation
                    if (Company.Instance.ConversionMode)
                    {
                        return false;
                    }

                    Form errFrm = null;
                    object[] errObj = { errorCode };
                    // Configure must run before the instance and the close flag are read, because
                    // it sets both for this error code.
                    ConfigureSageDriveErrorHandlerMethod.Invoke(null, errObj);
                    try
                    {
                        bool closeCompanyForError = (bool)CloseCompanyDueToErrorProperty.GetValue(null);
                        if (closeCompanyForError)
                        {
                            CollaborationExpiry.Instance.Start();                   // start close company timer
                            GeneralInterop.SetSageDriveCompanyToReadOnly(true);     // notify other unmanaged components we are read only          
                        }

                        var mainWindow = Control.FromHandle(Win32.GetActiveWindow());
                        errFrm = (Form)ErrorSageDriveMessageFormInstanceProperty.GetValue(null);
                        // The dialog is owned by the active window, so it stays modal over the
                        // window the user is working in.
                        var diagRes = errFrm.ShowDialog(mainWindow);

                        if (diagRes == DialogResult.Abort && closeCompanyForError)
                        {
                            // ensure we close the company
                            CollaborationExpiry.Instance.Stop();
                            CollaborationExpiryBase.CloseCompany(true);
                        }
                        else if (diagRes == DialogResult.Retry)
                        {
                            retVal = true;
                        }
                    }
                    finally
                    {
                        // errFrm is assigned inside the try. If reading the close property or the
                        // instance throws first, errFrm is still null here and Dispose throws
                        // NullReferenceException.
                        errFrm.Dispose();
                    }
                }
                else // Cannot display Message Box for API, raise exception
                {
                    // Each code maps to one exception type the API layer can tell apart. Lock
                    // conflicts and pauses become ConcurrencyException, and a missing grant
                    // becomes AuthorizationException.
                    switch (errorCode)
                    {
                        case (int)ReturnValue.ReturnValue_UnableToConsumePayloads:
                            throw new SageDriveException("Payloads failed to consume.");

                        case (int)ReturnValue.SharingEnded:
                            throw new SageDriveException("Company is no longer shared.");

                        case (int)ReturnValue.ReturnValue_UserNotPartOfCollaboration:
                            throw new AuthorizationException("You do not have Remote Data Access access to this company.");

                        case (int)ReturnValue.ReturnValue_CurrentUserConflictCompanyInUse:
                            throw new ConcurrencyException(
                                "Unable to save your changes at this time due to Remote Data Access lock conflict. Please try again later.",
                                new SageDriveException("Unable to save your changes at this time due to Remote Data Access lock conflict." +
                                "Please try again later."));

                        case (int)ReturnValue.ReturnValue_CurrentUserConflictSerializedLocks:
                            throw new ConcurrencyException(
                                "Unable to save your changes at this time due to SLA lock conflict. Please try again later.",
                                new SageDriveException("Unable to save your changes at this time due to SLA lock conflict. Please try again later."));

                        case (int)ReturnValue.PausedByOther:
                            throw new ConcurrencyException("Company has been paused and changes cannot be made.",
                                new SageDriveException("Company has been paused and changes cannot be made."));

                        case (int)ReturnValue.NewVersionRequired:
                            throw new IncompatibleCompanyVersionException("Company needs to be converted to new version.");

                        case (int)ReturnValue.ReturnValue_CompanyNeedsToBeOpenedInS50:
                            throw new SageDriveException("Company needs to be opened with Sage 50 to sync.");

                        default:
                            throw new SageDriveException(string.Format("Unknown error has occurred. {0}", errorCode));
                    }
                }
            }
            
            return retVal;
        }

        /// <summary>
        /// Opens a shared company. It checks the dataset, compares versions, repairs a bundle left
        /// unfinished, consumes pending payloads, then takes the lock in single user mode or starts
        /// background consumption. A zero result means ready. An older dataset opened by an admin
        /// is reported only after everything else succeeds.
        /// </summary>
        public ReturnValue SetupCloudCompanyProperties(bool forceSingleUserMode = false, bool startBackgroundConsume = true)
        {
            bool upgradeSkipped = false;
            ReturnValue lockMsg = ReturnValue.Success;
            APIErrorReturn = ReturnValue.Success;

            try
            {
                EnsureClientExists();  // after recent code change to consume would not return until connected to cloud

                lockMsg = SetupSageDriveDataSet();
                if (lockMsg != ReturnValue.Success)
                {
                    return lockMsg; // return right away on errors
                }
                if (CloudService.Dataset == null)
                {
                    return lockMsg; // return right away on failure to load dataset
                }

                // test if the share is a future version including beta dev version again latest build
                object version; 
                var props = CloudService.Dataset.Properties;
                props.TryGetValue("Version", out version);
                // A dataset with no Version property leaves version null, and ToString throws
                // here. The catch then returns UnknownError for desktop callers and rethrows for
                // API callers.
                string ownerVersion = version.ToString(); 
                string currentVersion = FlavorManager.GetMarketingFullVersion();
                // The versions are compared as text with culture sensitive string rules. Both
                // values must come from GetMarketingFullVersion in the same format for the
                // ordering to be meaningful.
                if (String.Compare(ownerVersion, currentVersion) > 0)
                {
                    // Someone else shared the company with a newer build version.
                    lockMsg = ReturnValue.NewVersionRequired;        
                    return lockMsg; // return now we have no clue what version we are opening.                    
                }
               
                // This is below, the CloudCompanyPropertyDataWindow is responsible for displaying a message if this
                // method returns DatasetVersionUpdateRequired from passing it up
                // We need to consume the payload before we check the version to avoid losing data before the upgrade.
                if (!IsSageDriveCompanyReadOnly() &&
                    (String.Compare(ownerVersion, currentVersion) < 0))
                {                    
                    // we have an older version of the company lets see it we can upgrade.
                    if (!Sage.Zenvato.BusinessLogic.CloudID.CloudIdAuthClient.Instance.IsLoggedInUserAdmin())
                    {
                        lockMsg = ReturnValue.DatasetVersionUpdateRequired;        
                        return lockMsg;
                    }
                    
                    // ok we are an Admin now we want to make sure we consume any payloads before attempting transfer with UPDATE.
                    upgradeSkipped = true;
                }
                SyncStateModel.Instance.Init();                                                       // reset sync state, only if we are opening this company.

                SingleUserMode = forceSingleUserMode || !MultiUserEnabled();

                // Bundle has been broken by some action in the past. Force a rebase to correct company.
                if (BundlingFlagExists())
                {
                    // Check if the missed payload has been uploaded to the server.
                    if (!IsSyncStateOutOfDate())
                    {
                        WriteLogError("Detected missed payload. Push up a rebase to correct the issue.");
                        MandatoryPushForceRebase = true;

                        // Lock must be requested to perform a push rebase
                        LaunchUnmanagedWindow.SendSageDriveRebase();
                        // Don't show message because we have already shown a message for requesting a push
                    }
                    else
                    {
                        WriteLogError("Detected missed payload. Pull down a rebase to correct the issue.");
                        // An empty sync state makes the server treat this machine as having
                        // nothing, so the following consume applies a rebase instead of payloads.
                        SyncStateModel.Instance.SyncState = string.Empty;
                        IWin32Window mainWindow = (IWin32Window)ApplicationSessionType.GetProperty("MainWindow",
                                            BindingFlags.Static | BindingFlags.Public).GetValue(null, null);
                        MethodInfo messageBoxHelper = SageDriveMissedPayloadMessageType.GetMethod(
                            "ShowSageDriveMissedPayload", BindingFlags.Static | BindingFlags.Public);
                        object[] parameters = new object[] { mainWindow };
                        messageBoxHelper.Invoke(null, parameters);
                    }

                    // Clear no matter what the flow
                    DeletePayloadBundlingFlag();
                }

                // Call cloud to see if payloads are waiting for download and consume
                if (!ShowConsumePayloadsMessage(out lockMsg, true))
                {
                    return lockMsg;
                }

                if (SingleUserMode)
                {
                    // Single user mode keeps the company lock for the whole session. A failed lock
                    // is reported, but the open continues.
                    if (!RequestLock(CollaborationScope.Root, CollaborationLockLayer.InnerLayerLock))
                    {
                        lockMsg = ReturnValue.ReturnValue_CurrentUserConflictCompanyInUse;     // Rebase might be required
                        // Continue Single User Mode
                    }
                }
                if (startBackgroundConsume &&
                    !SingleUserMode)
                {
                    StartConsumePayloadBackgroundWorker();
                }

                //Startup change set recorder after the company openning
                DomainInstance.ChangesetRecorder.StartupChangesetRecorder();
            }
            catch (Exception ex)
            {
                WriteToLogFile(ex.Message);
                if (!IsAPIAccessor)
                {
                    lockMsg = ReturnValue.ReturnValue_UnknownError;
                    return lockMsg;
                }

                throw;
            }

            // The company data is ready for collaboration
            if (lockMsg == ReturnValue.Success)
            {
                if (upgradeSkipped)
                {
                    lockMsg = ReturnValue.DatasetVersionUpdateRequired;
                }
            }

            return lockMsg;            
        }

        public string GetSyncState()
        {
            SyncStateModel.Instance.RefreshSyncState();
            return SyncStateModel.Instance.SyncState;
        }


        public bool IsSyncStateOutOfDate()
        {
            return IsSyncStateOutOfDate(out var _);
        }
        /// <summary>
        /// The local state is out of date when the server's latest sync state differs from the
        /// stored one. A null status counts as up to date. forbidden comes straight from the server
        /// call.
        /// </summary>
        public bool IsSyncStateOutOfDate(out bool forbidden)
        {
            bool outOfDate = false;

            EnsureClientExists();
            PayloadStatus status = CloudService.GetPayloadStatus(
                CollaborationScope.GetScopeString(CollaborationScope.Data), out forbidden);
            if (status != null)
            {
                outOfDate = (status.LatestSyncState != GetSyncState());
            }

            return outOfDate;
        }

        public bool DoesCurrentCloudIdHaveAccessToCurrentDataset()
        {
            bool ret = false;
            DatasetCollection datasets = GetDatasets();

            if (datasets != null)
            {
                ret = datasets.Datasets.Any(x => x.UUID == Company.Instance.SageDriveDataSetID);
            }
            return ret;
        }

        public bool IsChangeSetRecorderStarted()
        {
            return DomainInstance.ChangesetRecorder.IsChangeSetRecorderStarted();
        }

        public string GetDatasetSage50Version()
        {
            EnsureClientExists();
            return CommonUtil.GetProperty(CloudService.Dataset.Properties, "Version");
        }
        public bool IsLockEnabled()
        {
            return LockManager.Enable;
        }

        /// <summary>
        /// Checks connectivity, dataset access and pause state without showing UI. An unreachable
        /// dataset returns FailedToConnectToCloud. A removed share also stops background
        /// consumption. A cloud pause that this machine has not applied yet returns DatasetPaused.
        /// </summary>
        public ReturnValue CheckDataSetStatusNoUI()
        {
            ReturnValue openResult = ReturnValue.Success;
            if (!Win32.IsInternetConnected())
            {
                openResult = ReturnValue.CannotConnect;
            }
            else
            {
                EnsureClientExists();
                // Get information about this dataset
                Dataset ds = CloudService.GetDataset(Company.Instance.SageDriveDataSetID, out openResult);
                if (ds == null)
                {
                    // ds is null here, so GetSageDriveStatus fetches the dataset again by ID, and
                    // returns -1 when that also fails.
                    if (GetSageDriveStatus(ds) == (int)Company.DriveStatus.None)
                    {
                        openResult = ReturnValue.SharingEnded;
                    }
                    if (openResult == ReturnValue.Failed)
                    {
                        openResult = ReturnValue.CannotConnect;
                    }
                    else if (openResult == ReturnValue.SharingEnded)
                    {
                        // Company has already been converted from SageDrive
                        StopConsumePayloadBackgroundWorker();
                    }
                }
                else if (!CheckSageDriveCompanyPaused() && IsDatasetPaused(ds))
                {
                    openResult = ReturnValue.PausedByOther;
                }
            }
            return openResult;
        }

        private ReturnValue CheckDataSetStatus(bool canApplyRebase = false)
        {
            ReturnValue openResult = CheckDataSetStatusNoUI();

            if (openResult != ReturnValue.Success &&
                !canApplyRebase)
            {
                ShowSageDriveErrorMessageHandler((int)openResult);
            }

            return openResult;
        }

        /// <summary>
        /// Picks the retry budget by caller: 5 tries at a 2000 ms base for API callers, 5 at 1000
        /// ms for a user retry, otherwise 3 at 500 ms.
        /// </summary>
        public bool RequestLock(int scope, CollaborationLockLayer layer, bool isRetry = false)
        {
            ReturnValue retVal;

            if (IsAPIAccessor)
            {
                return RequestLock(scope, layer, API_NUMBER_RETRY_GETLOCK, API_SLEEP_TIME_RETRY_GETLOCK, out retVal);
            }
            else if (isRetry)
            {
                return RequestLock(scope, layer, USER_STARTED_NUMBER_RETRY_GETLOCK, USER_STARTED_SLEEP_TIME_RETRY_GETLOCK, out retVal, isRetry);
            }
            else
			{
                return RequestLock(scope, layer, NUMBER_RETRY_GETLOCK, SLEEP_TIME_RETRY_GETLOCK, out retVal);
            }
        }

        private bool RequestLock(int scope, CollaborationLockLayer layer, int retryCount, int baseWaitTime, out ReturnValue lockResult, bool isRetry = false)
        {
            bool retVal = false;
            lockResult = DoRequestLock(scope, layer, retryCount, baseWaitTime);
            switch (lockResult)
            {
                case ReturnValue.Success:
                    retVal = true;
                    break;
                case ReturnValue.ReturnValue_CurrentUserConflictCompanyInUse:
                case ReturnValue.ReturnValue_CurrentUserConflictSerializedLocks:
                    // dont display error when already trying to show an error
                    if (!isRetry)
                    {
                        retVal = ShowSageDriveErrorMessageHandler((int)lockResult);
                    }
                    break;
            }
            return retVal;
        }

        /// <summary>
        /// Takes the server lock for the scope. A local consume SLA is taken first so no payload
        /// lands while the lock is offered. Retries use exponential waits. On success, background
        /// consumption stops. On failure, the SLA taken here is released.
        /// </summary>
        public ReturnValue DoRequestLock(int scope, CollaborationLockLayer layer, int retryCount = NUMBER_RETRY_GETLOCK, int baseWaitTime = SLEEP_TIME_RETRY_GETLOCK)
        {
            // Both close timers restart on every lock attempt, so an attempted edit pushes back
            // the automatic close.
            CollaborationExpiry.Instance.Reset();           // ResetTimer
            CollaborationExpirySingleUser.Instance.Reset();        // ResetTimer

            // With locking disabled, every request succeeds and no SLA is taken.
            if (!LockManager.Enable)
            {
                return ReturnValue.Success;
            }

            // If still connected, report a failure on the connection when a payload upload
            // is attempted and fails. This happens when AutoSave or LockRefreshBackgroundThread
            // tries to Upload
            if (IsAPIAccessor && APIErrorReturn != ReturnValue.Success)
            {
                ShowSageDriveErrorMessageHandler((int)APIErrorReturn);                
            }

            int currentRetry = 0;
            int slaRetry = 0;
            RequestLockReturn lockResponse = RequestLockReturn.Fail_Generic;
            bool localSLATaken = false;

            try
            {
                // We have to start a local SLA before offering up an SLA
                if (!LockManager.HasLock)
                {
                    // Up to 4 waits of 500, 1000, 2000 and 4000 ms, then a fifth failure returns
                    // SerializedLocks. The worst case is about 7.5 seconds.
                    while (!(localSLATaken = StartConsumeSLA()))
                    {
                        if (slaRetry >= NUMBER_RETRY_SLA_GETLOCK)
                        {
                            return ReturnValue.ReturnValue_CurrentUserConflictSerializedLocks;
                        }
                        RetryWaitHelper(SLEEP_TIME_RETRY_SLA, slaRetry);
                        slaRetry++;
                    }
                }

                do
                {
                    ReturnValue reason = ReturnValue.Success;
                    lockResponse = LockManager.RequestLock(GetScope(scope), layer);
                    switch (lockResponse)
                    {
                        case RequestLockReturn.Fail_Generic:
                            // Perhaps we could not get the lock due to some no Sage Drive reason.
                            // Need to check if we are still in Sage Drive
                            if (SingleUserMode) // If a collaboration company and single user we don't need to request a lock
                            {
                                return ReturnValue.Failed;
                            }
                            else // Check the company share status
                            {
                                // Before retrying, the share status is checked again. A removed,
                                // paused or unreachable share ends the attempt at once, and the
                                // error dialog shows for desktop callers.
                                reason = CheckDataSetStatus();
                                if (reason != ReturnValue.Success)
                                {
                                    return ReturnValue.Failed;
                                }

                                RetryWaitHelper(baseWaitTime, currentRetry);
                                currentRetry++;
                            }
                            break;

                        // Out of date means the server has payloads this machine lacks. They are
                        // consumed and the lock is asked for again. currentRetry does not advance
                        // on this path, so the loop repeats as long as consumption succeeds and
                        // the server keeps reporting out of date.
                        case RequestLockReturn.Fail_OutOfDate:
                            // try and consume the whole block if you get out of date from server
                            // as was case on slower machines and too often for comfort
                            if (!ShowConsumePayloadsMessage(
                                out reason,
                                !IsAPIAccessor && Company.Instance.ConversionMode))
                            {
                                if (reason == ReturnValue.ReturnValue_HaveCloudRebase)
                                {
                                    return reason;
                                }
                                else
                                {
                                    ShowSageDriveErrorMessageHandler((int)reason);
                             
                                    return ReturnValue.Failed;
                                }
                            }
                            break;

                        // Succeed_NotRequired Should Return ReturnValue_Success
                        case RequestLockReturn.Succeed_NewLock:
                        case RequestLockReturn.Succeed_ExistingLock:
                        case RequestLockReturn.Succeed_NotRequired:
                            CollaborationExpiry.Instance.Stop();            // stop counter if should be executing
                            return ReturnValue.Success;

                        default:
                            return ReturnValue.Failed;
                    }
                }
                while (currentRetry < retryCount);
            }
            finally
            {
                if (lockResponse == RequestLockReturn.Succeed_NewLock ||
                    lockResponse == RequestLockReturn.Succeed_ExistingLock ||
                    lockResponse == RequestLockReturn.Succeed_NotRequired)             // stop upload thread if we are succesful to prevent clash
                {
                    StopConsumePayloadBackgroundWorker();
                }
                else
                {
                    // If we have been failures we need to stop the SLA if we have temporarily taken it
                    if (localSLATaken)
                    {
                        StopConsumeSLA();
                    }
                }
            }

            // Reached only after retryCount generic failures, each followed by a successful share
            // check.
            return ReturnValue.ReturnValue_CurrentUserConflictCompanyInUse;
        }

        /// <summary>
        /// Wait equals baseWaitTime × 2^retryCounter. For example, 1000 ms at retries 0 to 3 gives
        /// 1, 2, 4 and 8 seconds.
        /// </summary>
        private void RetryWaitHelper(int baseWaitTime, int retryCounter)
        {
            // wait for a certain time until we retry again
            Thread.Sleep((int)(baseWaitTime * Math.Pow(2, retryCounter)));
        }

        public bool ReleaseLock(int scope, CollaborationLockLayer layer, bool ReleaseAllLocks = false)
        {
            // Releasing everything also stops both close timers, because no edit is pending
            // afterwards.
            if (ReleaseAllLocks)
            {
                CollaborationExpiry.Instance.Stop();
                CollaborationExpirySingleUser.Instance.Stop();
            }

            if (!LockManager.Enable || !LockManager.HasLock)
            {
                return true;
            }

            bool retVal = LockManager.ReleaseLock(GetScope(scope), layer, ReleaseAllLocks);
            // Reset timestamp for 30 minutes from when user actually finished edits.
            if (!LockManager.HasLock)
            {
                LastSyncDateTime = DateTime.Now;

                StopConsumeSLA(ReleaseAllLocks);

                // Start asynchonous payload consumption
                StartConsumePayloadBackgroundWorker();
            }
            return retVal;
        }

        public bool HasLock()
        {
            return LockManager.HasLock;
        }

        public bool MultiUserEnabled()
        {
            return SageDriveService.MultiUserEnabled;
        }

        public bool IsSingleUserMode()
        {
            return SingleUserMode;
        }

        public void SetLockStatus(bool enable)
        {
            LockManager.Enable = enable;
        }

        public bool IsLockExpired(int scope)
        {
            return LockManager.IsLockExpired(GetScope(scope));
        }

        /// <summary>
        /// Raised from the lock refresh worker. Losing the lock during an upload or a bundle means
        /// local changes may be missing from the cloud, so the API caller is told to open the
        /// company in the desktop application. Otherwise it is a plain lock conflict.
        /// </summary>
        private void SetApiError()
        {
            if (IsCurrentlyUploadingPayloadsOrBundling())
            {
                APIErrorReturn = ReturnValue.ReturnValue_CompanyNeedsToBeOpenedInS50;
            }
            else
            {
                APIErrorReturn = ReturnValue.ReturnValue_CurrentUserConflictCompanyInUse;
            }
        }

        public bool RecoverLostLock(int scope, CollaborationLockLayer layer, out bool isUnrecoverable)
        {
            return LockManager.RecoverLostLock(GetScope(scope), layer, out isUnrecoverable);
        }

        public void AbandonLostLockRecovery()
        {
            LockManager.AbandonLostLockRecovery();
        }

        public string GetDatasetId()
        {
            return Company.Instance.SageDriveDataSetID;
        }

        // pushes empty rebase
        // then uninhbits the payload uploader, terminations uploads, then locks to send the stop informaion
        // then stops the share of the company
        // used by Turn Off EDW Sharing and by Stop Sharing
        public bool SendEmptyRebaseAndStopSharingSingleUserSafe()
        {
            bool success  = PushCompanyDataForCollaboration(GetDatasetId(), GetDatasetId(), true);
            if (success)
            {
                //Stop Upload PayLoad background process
                TerminatePayloadUploads();

                //Until now, we have no more payload. Stop downloading payloads
                StopConsumePayloadBackgroundWorker();
                // we end still local company is "converted", cloud data cleared out.  no call to server to change status on cloud.
                // this function will allow the backup copy to remove the share off the drive
                ChangeCompanyStatusToNonSageDrive();
                UpdateDataset(GetDatasetId());
                ReleaseLock(CollaborationScope.Root, CollaborationLockLayer.InnerLayerLock, ReleaseAllLocks: true);
                CollaborationRebaseTimer.Instance.Stop();  // Stop Save Reminder
            }
            return success;
        }

        public bool SendEmptyRebaseAndStopSharing()
        {
            if (CheckDataSetStatus() == ReturnValue.Success)
            {
                // need to check if admin cloudId
                if (CloudIdAuthClient.Instance.IsLoggedInUserAdmin() && SendEmptyRebaseAndStopSharingSingleUserSafe())
                {
                    Company.Instance.Save();
                    return true;
                }
                ShowSageDriveErrorMessageHandler((int)ReturnValue.UnAuthorized);
            }
            return false;
        }

        public void ResetCloudServiceClientID()
        {
            if (CloudService.Client != null)
            {
                CloudService.Client.UUID = string.Empty;
            }
        }

        /// <summary>
        /// Called after an API or UI operation. It writes the captured SQL changes into the open
        /// bundle, or into an encrypted payload file queued for upload. It returns false when the
        /// file cannot be made, or when it is queued without a lock to upload it.
        /// </summary>
        public bool UploadCapturedChangeset(object operationContext)
        {
            // Callback after API make changes
            if (GeneralInterop.IsSageDriveCompanyReadOnly())
            {
                return true;
            }

            FinishChangesetCapture(operationContext);

            Changeset<CollaborationSqlPayload> changeSet = DomainInstance.ProduceChangeset();
            if (changeSet == null)
            {
                return true;
            }

            if (IsBundling)
            {
                BundleChangeset.Add(new CollaborationBundlePayload(changeSet.ContentAsJsonString(), (int)CollaborationConstants.PayloadType.PayloadType_SQL));
                // The committed changeset is cleared only after its content is copied or written
                // out. Clearing it earlier would drop the changes.
                DomainInstance.ClearCommittedChangeset();
            }
            else
            {
                // Save changset into payload file
                string payloadPath = GeneratePayloadFilePath();

                Dictionary<string, object> properties = new Dictionary<string, object>();
                properties.Add("PayloadType", ((int)CollaborationConstants.PayloadType.PayloadType_SQL).ToString("d"));

                if (changeSet.TryGenerateSecureChangesetFile(payloadPath, properties))
                {
                    // Clear out changeset					
                    DomainInstance.ClearCommittedChangeset();

                    if (payloadPath != null)
                    {
                        // Create properties dictionary
                        PayloadUploadWorker.AddPayloadToQueue(payloadPath, properties);
                        // The payload stays queued when there is no lock. The false result tells
                        // the caller it has not been uploaded yet.
                        if (!LockManager.HasLock)
                        {
                            // If we do not have lock, return false
                            return false;
                        }
                        InitiateUploads();
                    }
                    else
                    {
                        return false;
                    }
                }
                else // Could not create an encrypted file
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Records one Btrieve write. Inside a transaction it is held until BtrieveEndTrx. Outside
        /// one it is bundled or queued and uploaded at once. A payload that fails to build is
        /// dropped, and true is still returned.
        /// </summary>
        public bool AddCapturedBtrieveOperation(byte[] data, int payloadType, string tableName, long position, short key, bool inTransaction)
        {
            if (GeneralInterop.IsSageDriveCompanyReadOnly())
            {
                return true;
            }

            // A write outside a transaction while a transaction changeset exists means a
            // transaction was never closed. This only logs.
            if (!inTransaction)
            {
                AssertAndLog(BtrieveTransactionChangeset == null, "Orphaned Btrieve transaction changeset!");
            }

            CollaborationBtrievePayload payload = GenerateBtrievePayload(data, (BtrieveOperation)payloadType, tableName, position, key);

            if (payload != null)
            {
                if (inTransaction)
                {
                    if (BtrieveTransactionChangeset == null)
                    {
                        BtrieveTransactionChangeset = new Changeset<CollaborationBtrievePayload>();
                    }
                    BtrieveTransactionChangeset.Add(payload);
                }
                else
                {
                    // first create a changeset then the generation of payload later
                    // can be sure of the content
                    Changeset<CollaborationBtrievePayload> changeset = new Changeset<CollaborationBtrievePayload>();
                    changeset.Add(payload);
                    if (IsBundling)
                    {
                        BundleChangeset.Add(new CollaborationBundlePayload(changeset.ContentAsJsonString(), (int)CollaborationConstants.PayloadType.PayloadType_Btrieve));
                    }
                    else
                    {
                        if (!QueueBtrieveChangeset(changeset))
                        {
                            return false;
                        }
                        InitiateUploads();
                    }
                }
            }

            return true;
        }

        private CollaborationBtrievePayload GenerateBtrievePayload(byte[] data, Sage.Collaboration.BtrieveOperation operation, string tableName, long position, short key)
        {
            try
            {
                return new CollaborationBtrievePayload(Convert.ToBase64String(data), operation, tableName, position, key);
            }
            catch (Exception ex)
            {
                WriteToLogFile(ex.Message);
            }

            return null;
        }

        /// <summary>
        /// Uploads an empty marker payload. The server records it as a push made under the lock.
        /// StartCollection runs before queuing so the worker accepts the entry.
        /// </summary>
        private void UploadDummyPayload()
        {
            // create file if not exists
            string path = CollaborationConstants.DummyFilePath;
            if (!File.Exists(path))
            {
                File.Create(path).Dispose();
            }

            // put the path into the uploaded queue
            Dictionary<string, object> properties = new Dictionary<string, object>();
            properties.Add("PayloadType", ((int)CollaborationConstants.PayloadType.PayloadType_Dummy).ToString("d"));
            // The marker is compressed and encrypted like any other payload, and this adds the
            // checksum properties the consumer expects.
            ProcessFilePayloadForUpload(path, properties);
            PayloadUploadWorker.StartCollection();
            PayloadUploadWorker.AddPayloadToQueue(CollaborationConstants.DummyFilePath, properties);
            InitiateUploads();
        }

        /// <summary>
        /// Copies the attachment into the payload folder. A missing source becomes an empty file
        /// typed as a delete. Either way the file is compressed, encrypted and queued under the
        /// attachment's file name.
        /// </summary>
        public bool UploadAttachmentBundleChanges(string filePath)
        {
            if (GeneralInterop.IsSageDriveCompanyReadOnly())
            {
                return true;
            }

            string fileName = Path.GetFileName(filePath);
            string payloadPath = Path.Combine(CollaborationConstants.SageDrivePayloadFolderPath, fileName);

            Dictionary<string, object> properties = new Dictionary<string, object>();
            if (File.Exists(filePath))
            {
                // copying the file for bundling/payloading
                File.Copy(filePath, payloadPath, true);
                properties.Add("PayloadType", ((int)CollaborationConstants.PayloadType.PayloadType_AttachmentBundle).ToString("d"));
            }
            else
            {
                // creating the file if file is deleted.
                // empty files indicate a delete
                File.Create(payloadPath).Dispose();
                properties.Add("PayloadType", ((int)CollaborationConstants.PayloadType.PayloadType_DeleteAttachmentBundle).ToString("d"));
            }

            properties.Add("AttachmentFileName", fileName);
            if (!ProcessFilePayloadForUpload(payloadPath, properties))
            {
                return false;
            }

            // queue for uploading
            PayloadUploadWorker.AddPayloadToQueue(payloadPath, properties);
            InitiateUploads();
            return true;
        }

        /// <summary>
        /// Returns true only for tables the recorder tracks while the company is shared. Each call
        /// also restarts the rebase reminder countdown.
        /// </summary>
        public bool CheckOperationCaptureValid(string tableName, object operationContext)
        {
            // Check if needs to capture
            if (IsCompanyInCollaboration())
            {
                // Reset the countdown for rebase
                CollaborationRebaseTimer.Instance.Reset();

                // check table name
                if (DomainInstance.ChangesetRecorder.IsTableIncluded(tableName))
                {
                    if (operationContext != null)
                    {
                        StartChangesetCapture(operationContext);
                    }
                    return true;
                }
            }
            return false;
        }

        // Logoff all logged in users and leave the current user untouched
        public void LogoutAllUsersExceptCurrentUser()
        {
            //Send Company status change message
            bool bCloudCompany = false;
            if (IsCompanyInCollaboration())
            {
                bCloudCompany = true;
                ChangeCompanyStatusToSageDrive(Company.DriveStatus.Conflicted);
            }
            //Send logoff message
            CompanyContext.Instance.LogoutAllUsersExceptCurrentUser(
                                        (int)CompanyLogOutReason.CompanyOut_Admin,
                                        ResourceManager.Instance.GetString("SageDriveRebaseUploadLogoutAllUsersMessage"),
                                        2);

            if (bCloudCompany)
            {
                ChangeCompanyStatusToSageDrive(Company.DriveStatus.Connected);
            }
        }

        /// <summary>
        /// Replaces the local company with the cloud rebase. It stops consumption, logs other users
        /// off when exclusive access fails, and waits the machine's logout time so they can leave.
        /// Then it downloads and opens or restores the rebase.
        /// </summary>
        public bool TakeRebaseHelper(bool openAfter)
        {
            string newCompanyLocation = string.Empty;
            StopConsumePayloadBackgroundWorker();

            // A successful exclusive open is closed at once. It only proves that no one else has
            // the company open.
            if (!GeneralInterop.StartExclusiveAccess(false))
            {
                LogoutAllUsersExceptCurrentUser();
                LaunchUnmanagedWindow.SendSageDriveLogoutOtherUsersWarning();
            }
            else
            {
                //close file immediately if it's exclusive
                GeneralInterop.EndExclusiveAccess();
            }

            using (var prefs = new MachineUserPreferences())
            {
                prefs.SetCurrentKey(RegistryRootEnum.LocalMachine, PreferenceGroup.SageDrive, RegistryOpenMode.Read);

                // Machine Preference Logout time (in Seconds)
                int timeWait = prefs.GetValue(Preference.Sage_Drive_Rebase_Wait_Time, 0);

                // It is originally in seconds and we have to pass it in milliseconds to Thread.Sleep()
                timeWait = timeWait * 1000;

                // let the timeout for user to work out that he has been logged out
                Thread.Sleep(timeWait);
            }

            // Download company base from server takes file name and returns the sync state
            if (CollaborationUtil.Instance.RetreiveCloudCompanyBaseLine(Company.Instance.SageDriveDataSetID, Company.Instance.SageDriveKey, ref newCompanyLocation))
            {
                // this will end the current process when it is completed.
                if (openAfter)
                {
                    return CollaborationUtil.Instance.OpenCloudCompany(Company.Instance.SageDriveDataSetID, Company.Instance.SageDriveKey, true, newCompanyLocation);
                }
                else
                {
                    return CollaborationUtil.Instance.RestoreCloudCompany(Company.Instance.SageDriveDataSetID, Company.Instance.SageDriveKey, true, newCompanyLocation);
                }
            }
            return false;
        }

        public bool IsConsumingPayloads()
        {
            return ConsumingPayloads;
        }

        /// <summary>
        /// Downloads each instruction's payload to a temporary file, joins several into one file in
        /// order, applies it, and then moves the sync state forward. A decryption failure returns
        /// UnableToConsumePayloads. Other failures are rethrown to API callers, or offered for
        /// rebase recovery on the desktop.
        /// </summary>
        private ReturnValue ApplyPayloadsHelper(PayloadDownloadInfo payloadInfo, bool canApplyRebase)
        {
            string fileName = null;
            var finalPayloads = new List<string>();
            if (payloadInfo.Instructions == null)
            {
                ConsumingPayloads = false;
                return ReturnValue.Success;
            }

            // Ensure client is ready for call
            EnsureClientExists();

            // Create a single file on local system that is some sum of the instuctions                
            foreach (Instruction ins in payloadInfo.Instructions)
            {
                // Download the payload file
                fileName = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
                if (CloudService.DownloadPayloadFiles(ins, fileName))
                {
                    finalPayloads.Add(fileName);
                }
                else
                {
                    // Some problem with payload here, this is a bug, bail.
                    ConsumingPayloads = false;
                    throw new CollaborationException("DownloadPayloadFiles failed.");
                }
            }

            // Merge all the instuctions into 1 final instructions
            if (finalPayloads.Count > 1)
            {
                fileName = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());

                using (Stream mergeFile = File.Create(fileName))
                {
                    foreach (var file in finalPayloads)
                    {
                        using (var source = File.OpenRead(file))
                        {
                            source.CopyTo(mergeFile);
                        }
                    }
                }
            }

            // fileName does now contain payload instructions sum of what was returned back next call
            try
            {
                //Process the payload file
                ApplyPayloadFile(fileName, payloadInfo);

                // Update last sync time with post download of instructions
                SyncStateModel.Instance.SyncState = payloadInfo.SyncState;
            }
            catch (SecurePayloadException)
            {
                ConsumingPayloads = false;
                return ReturnValue.ReturnValue_UnableToConsumePayloads;
            }
            catch
            {                
                // If we are an API accessor we don't have a GUI try to consume business as usual.
                if (IsAPIAccessor)
                {
                    throw;
                }

                // Allow the option to take a rebase here.
                bool success = AttemptPayloadRecovery(canApplyRebase);

                return success == true ? ReturnValue.Success :
                                         ReturnValue.ReturnValue_UnableToConsumePayloads;
            }

            return ReturnValue.Success;
        }

        /// <summary>
        /// Handles a rebase marker among payloads. It returns false to skip it, or true with
        /// returnVal when the rebase was taken, refused or left for later. API callers act only on
        /// a mandatory rebase and are told to open the company in the desktop application.
        /// </summary>
        private bool TakeRebaseOverPayloadsHelper(bool canApplyRebase,
            bool manditoryRebase, out ReturnValue returnVal)
        {
            returnVal = ReturnValue.ReturnValue_UnableToConsumePayloads;
            // Once we hit a rebase we need to
            // 1. double check the drive status on this company which may have been turned off .
            // 2. retreive a new OpenBaseline and overlay
            // We assume there is only 1 rebase per output.
            if (GetSageDriveStatus(CloudService.Dataset) == (int)Company.DriveStatus.None)
            {
                return false;
            }

            // In case of MandatoryRebase, the client who has been user to push change to generate the mandatory rebase must takeover the rebase. 
            // The reason behind this is the client need to download the rebase, which is generated on top of his local changes, before it will be able to take any further action.  

            if (IsAPIAccessor)
            {
                if (!manditoryRebase)
                {
                    return false;
                }
                returnVal = ReturnValue.ReturnValue_CompanyNeedsToBeOpenedInS50;
            }
            else
            {
                // Conversion Assistant may be running in background, so it is handled separately.

                if (Company.Instance.ConversionMode)
                {
                    returnVal = TakeRebaseHelper(false) ? ReturnValue.ReturnValue_HaveCloudRebase :
                                                                 ReturnValue.ReturnValue_UnableToConsumePayloads;
                }
                else if (canApplyRebase)
                {
                    returnVal = TakeRebaseHelper(true) ? ReturnValue.Success :
                                                               ReturnValue.ReturnValue_UnableToConsumePayloads;
                }
                else
                {
                    StopConsumePayloadBackgroundWorker();
                    CollaborationExpiry.Instance.Start();                   // start close company timer
                    GeneralInterop.SetSageDriveCompanyToReadOnly(true);     // notify other unmanaged components we are read only
                    if (!CompanyClosing)
                    {
                        MessageBox.Show((IWin32Window)ApplicationSessionType.GetProperty("MainWindow",
                                            BindingFlags.Static | BindingFlags.Public).GetValue(null, null), ResourceManager.Instance.GetString("SageDrive.CloseCompanyForApplyRebase.Message"), ResourceManager.Instance.GetString("SageDrive.CloseCompanyForApplyRebase.Caption"), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    }
                    ConsumingPayloads = false;
                }
            }
            return true;
        }

        /// <summary>
        /// On the desktop with rebase allowed, the user may accept a rebase after a failed apply.
        /// The sync state is cleared first, so the rebase replaces everything local.
        /// </summary>
        private bool AttemptPayloadRecovery(bool canApplyRebase)
        {
            // Allow user to close company and lose local changes after rebase
            // or exit Privolia, make a copy and manually restore the rebase later
            if (canApplyRebase)
            {
                var progressType = System.Type.GetType(string.Format(
                            "Sage.Zenvato.UI.SageDrive.SageDriveController, Sage.Zenvato.UI",
                "2026.2.00.0234"));

                // Bypass dependency for SageDriveController
                if ((DialogResult)progressType.GetMethod(
                    "ShowConsumePayloadFailureMessage", BindingFlags.NonPublic |
                    BindingFlags.Static).Invoke(null, null) == DialogResult.OK)
                {
                    // Clear sync state forcing download of a rebase file.
                    CollaborationUtil.Instance.ClearSyncState();

                    return TakeRebaseHelper(true);
                }
                else
                {
                    return false;
                }
            }
            else
            {
                LaunchUnmanagedWindow.MessageFailureToConsumePayloads();
                return false;
            }
        }

        /// <summary>
        /// Pulls and applies payloads in blocks of 50 under the consume SLA until a short block
        /// arrives. A rebase can take priority, both before the loop and between payloads. The SLA
        /// is released only when this call took it, and a full run updates the last sync time.
        /// </summary>
        public ReturnValue ConsumeLatestChangesets(bool forceRebase = false, bool canApplyRebase = false)
        {
            bool success = true;
            bool more = true;
            ConsumingPayloads = true;
            bool localSLATaken = false;
            int retry = 3;
            PayloadStatus ps; // used to detect push rebases and take precendence over payloads

            try
            {
                // Must call this function for all payload consumption unless it is called by SageApp like functions that take their own slas.
                // Consumation is done by Payload uploader, FetchData from cloud from Login, SageDriveView Download Changes.
                EnsureClientExists();

                if (!ConsumeSLA.HasSLA)
                {
                    // Three tries with a fixed 500 ms wait. The third failure returns
                    // SerializedLocks after about 1.5 seconds.
                    while (!(localSLATaken = StartConsumeSLA()))
                    {
                        System.Threading.Thread.Sleep(SLEEP_TIME_RETRY_SLA);
                        retry--;
                        if (0 == retry)
                        {
                            return ReturnValue.ReturnValue_CurrentUserConflictSerializedLocks;
                        }
                    }
                }

                // A forced rebase drops the pending uploads and clears the sync state, so the
                // server sends everything from the last rebase.
                if (forceRebase)
                {
                    if (File.Exists(CollaborationConstants.PayloadQueueFilePath))
                    {
                        DeletePayloadQueueFileAndPayloadFiles();
                    }
                    SyncStateModel.Instance.SyncState = string.Empty;
                }
                else if (File.Exists(CollaborationConstants.PayloadQueueFilePath) &&
                    IsSyncStateOutOfDate())
                {
                    // Sync State is out of date. Someone else made a change on a different machine.
                    // We can not upload local changes.
                    // PayloadsToUpload need to be cleared.
                    SyncStateModel.Instance.SyncState = string.Empty;
                    PayloadUploadWorker.DeletePayloadQueueFileAndPayloadFiles();
                    WriteLogError(ResourceManager.Instance.GetString("SageDrive.LoadPayloadQueueFailure.Message"));
                }

                SyncStateModel.Instance.RefreshSyncState();

                // Get the rebase status
                ps = CloudService.GetPayloadStatus(GetScope(CollaborationScope.Root));

                // Mandatory or suggestions for rebase
                if ((ps != null && (ps.MandatoryPullRebase || ps.ShouldPullRebase)) &&
                     canApplyRebase && TakeRebaseOverPayloadsHelper(canApplyRebase, ps.MandatoryPullRebase, out var rebaseReturnVal))
                {
                    // NOTE: when I return or break here based on the above call that forces a rebase
                    // finally block will take care of releasing the SLA
                    return rebaseReturnVal;
                }

                do
                {
                    try
                    {
                        // Ask for the first 50 payloads that haven't been processed
                        List<PayloadDownloadInfo> payloadList = CloudService.DownloadPayloadInfo(GetScope(CollaborationScope.Data), 50);
                        if (payloadList == null)
                        {
                            return ReturnValue.ReturnValue_UnableToConsumePayloads;
                        }

                        // A block shorter than 50 means the server has nothing further. A block of
                        // exactly 50 triggers one more request, even when that request then comes
                        // back empty.
                        if (payloadList.Count < 50)
                        {
                            more = false;
                        }

                        if (payloadList != null)
                        {
                            foreach (PayloadDownloadInfo payloadInfo in payloadList)
                            {
                                // For most payloads the multi consume process applies to back to back appendable payloads
                                // However certain payloads have special processing
                                switch (payloadInfo.Type)
                                {
                                    // Push or Pull Rebase
                                    case 3:
                                    case 4:
                                        {
                                            // Mandatory or suggestions for rebase
                                            if (TakeRebaseOverPayloadsHelper(canApplyRebase,
                                                payloadInfo.Type == 3, out var overPayloadRet))
                                            {
                                                return overPayloadRet;
                                            }
                                            // Move to next payload if available
                                            continue;
                                        }
                                    // Mainline processing
                                    default:
                                        {
                                            ReturnValue rret = ApplyPayloadsHelper(payloadInfo, canApplyRebase);
                                            if (rret != ReturnValue.Success)
                                            {
                                                return rret;
                                            }
                                            break;
                                        }
                                }

                            }
                        }
                    }
                    catch (CollaborationException ex)
                    {
                        WriteToLogFile("Failure applying payloads. " + ex.ToString());
                        if (ex.InnerException != null)
                        {
                            WriteToLogFile("Inner exception: " + ex.InnerException.ToString());
                        }
                        success = false;
                    }
                    catch (Exception ex)
                    {
                        WriteToLogFile("Failure applying payloads." + ex.ToString());
                        success = false;
                    }
                }
                while (more && success);
            }
            // release the local lock on the SLA consume; every return, early ones included, ends the consume
            finally
            {
                if (localSLATaken)
                {
                    StopConsumeSLA();
                }
                ConsumingPayloads = false;
            }

            if (success)
            {
                LastSyncDateTime = DateTime.Now;
                return ReturnValue.Success;
            }
            else
            {
                return ReturnValue.ReturnValue_UnableToConsumePayloads;
            }
        }

        public void StartConsumePayloadBackgroundWorker()
        {
			//Single user doesn't subcribe this one and just consume whenever a Save operation is done.
            if (SingleUserMode)
            {
                return;
            }

            PayloadConsumeWorker.StartConsume();
        }

        public void StopConsumePayloadBackgroundWorker()
        {
            PayloadConsumeWorker.StopConsume(true);
        }

        /// <summary>
        /// Dispatches on the PayloadType property inside a posting interop scope for the company's
        /// data path. A missing or unknown type throws CollaborationException, which stops the
        /// consume run.
        /// </summary>
        public void ApplyPayloadFile(string fileName, PayloadDownloadInfo payloadInfo)
        {
            string strPayloadType;
            // The interop wrapper provides the SDK caller for the current company while the payload is applied
            using (var zenvatoDBInteropWrapper = new InteropWrapper<ISDKInteropCaller>(
                "PAWPosting.dll",
                "PAWPosting.SDKInteropCaller",
                new object[] { CompanyContext.Instance.CompanyDataPath })) //Constructor Param
            {
                if (payloadInfo.Properties.TryGetValue("PayloadType", out strPayloadType))
                {
                    switch ((CollaborationConstants.PayloadType)Convert.ToInt32(strPayloadType))
                    {
                        case CollaborationConstants.PayloadType.PayloadType_Dummy:
                            // Dummy files don't need to be processed                        
                            break;
                        case CollaborationConstants.PayloadType.PayloadType_SQL_Btrieve_Bundle:
                            ProcessBundledPayload(fileName, payloadInfo);
                            break;
                        case CollaborationConstants.PayloadType.PayloadType_SQL:
                            ProcessSqlPayload(fileName, payloadInfo);
                            break;
                        case CollaborationConstants.PayloadType.PayloadType_Btrieve:
                            ProcessBtrievePayload(fileName, payloadInfo);
                            break;
                        case CollaborationConstants.PayloadType.PayloadType_AttachmentBundle:
                            ProcessAttachmentBundlePayload(fileName, payloadInfo);
                            break;
                        case CollaborationConstants.PayloadType.PayloadType_DeleteAttachmentBundle:
                            ProcessDeleteAttachmentBundlePayload(payloadInfo);
                            break;
                        default:
                            throw new CollaborationException("Unrecognized payload type in payload file.");
                    }
                }
                else
                {
                    throw new CollaborationException("Could not get the property Property_PayloadType");
                }
            }
        }

        public void SetTransactionManager(object transactiomMgr)
        {
            try
            {
                TransactionMgr = (TransactionManager)transactiomMgr;
            }
            catch (Exception ex)
            {
                WriteLogError(ex.Message);
            }
        }
        private TransactionManager TransactionMgr { get; set; }

        /// <summary>
        /// The file is read as a secure changeset, which checks and decrypts it with the payload's
        /// properties. A null result means the file could not be read.
        /// </summary>
        public void ProcessSqlPayload(string fileName, PayloadDownloadInfo payloadInfo)
        {
            var changeSet = ChangesetExtensions.ReadSecureChangesetFile<CollaborationSqlPayload>(
                 fileName, payloadInfo.Properties);

            if (changeSet != null)
            {
                ProcessSqlPayloadHelper(changeSet);
            }
            else
            {
                throw new CollaborationException("Error reading the downloaded payload file: " + fileName);
            }
        }

        public void ProcessSqlPayloadHelper(Changeset<CollaborationSqlPayload> changeset)
        {
            bool success = true;
            bool needCommit = false;
            try
            {
                // Without a transaction manager from the UI, the factory one is used, and changes
                // are accepted here after the commit. A manager supplied by the UI is committed
                // but left for its owner to accept.
                if (null == TransactionMgr)
                {
                    // Different behavior between API and DV, somehow API doesn't commit after ApplyPayloadFile, but CompanyInCollaboration is false after it.
                    needCommit = true;
                    TransactionMgr = TransactionManagerFactory.TransactionManager;
                }
                TransactionMgr.BeginTransaction(true);
                success = SqlPayloadSave(changeset, TransactionMgr.CurrentDBOperation(null));
                if (success)
                {
                    TransactionMgr.Commit(false);
                }
            }
            catch (Exception ex)
            {
                success = false;
                // Exception here means we have integrity issues that need to be fixed.
                // Must stop the consume process at this point Payloads must be consumed
                // in the proper block.
                throw new CollaborationException("Error saving SQL payload.", ex);
            }
            finally
            {
                // Rollback runs in finally, so an exception inside the apply also rolls back
                // before the wrapped exception reaches the caller.
                if (!success)
                {
                    TransactionMgr.Rollback();
                    TransactionMgr.RejectChanges();
                }
            }

            if (success && needCommit)
            {
                TransactionMgr.AcceptChanges();
            }
        }

        /// <summary>
        /// All commands are built first and then run in payload order inside the caller's
        /// transaction. A command that matches no row is only logged. Any exception carries the
        /// failing SQL text.
        /// </summary>
        public bool SqlPayloadSave(Changeset<CollaborationSqlPayload> changeset, DbOperationContext dbOperationContext)
        {
            string query = string.Empty;
            try
            {
                // Create list of commands to execute
                List<IDbCommand> commands = new List<IDbCommand>();
                foreach (var payload in changeset.Content)
                {
                    IDbCommand command = dbOperationContext.CreateCommand();
                    payload.ApplyToIDbCommand(command);
                    commands.Add(command);
                }
                // Execute all commands
                foreach (var command in commands)
                {
                    query = command.CommandText;
                    int recordsAffected = command.ExecuteNonQuery();
                    if (recordsAffected == 0)
                    {
                        WriteToLogFile("Query affected 0 rows. " + command.CommandText);
                    }
                }
            }
            catch (Exception ex)
            {
                // Transaction being rolled back
                // Throw exception
                string formattedQuery = "\r\n" + query + "\r\n";
                WriteToLogFile("Error executing sql payload statements. \r\n" + formattedQuery + ex.ToString());
                throw new CollaborationException("Error executing sql payload statements." + formattedQuery, ex);
            }
            return true;
        }

        private void ProcessBtrievePayload(string fileName, PayloadDownloadInfo payloadInfo)
        {
            //Note: DOWNLOAD part
            var changeSet = ChangesetExtensions.ReadSecureChangesetFile<CollaborationBtrievePayload>(
                                    fileName, payloadInfo.Properties);

            if (changeSet != null)
            {
                ProcessBtrievePayloadHelper(changeSet, fileName);
            }
            else
            {
                throw new CollaborationException("Error reading the downloaded payload file: " + fileName);
            }
        }

        /// <summary>
        /// Applies every record inside one Btrieve transaction. A failed call aborts the whole
        /// transaction and throws, so a payload applies completely or not at all. A key of -1 means
        /// an insert without a key.
        /// </summary>
        private void ProcessBtrievePayloadHelper(Changeset<CollaborationBtrievePayload> changeset,
                                                    string fileName)
        {
            bool success = false;
            try
            {
                BFileInterop.CallInteropBeginTrx();
                foreach (CollaborationBtrievePayload payload in changeset.Content)
                {
                    byte[] data = Convert.FromBase64String(payload.Record);
                    switch (payload.Operation)
                    {
                        case BtrieveOperation.Insert:
                            if (payload.Key != -1)
                            {
                                success = BFileInterop.CallInteropInsertRecordByKey(payload.TableName, data, payload.Key);
                            }
                            else
                            {
                                success = BFileInterop.CallInteropInsertRecord(payload.TableName, data);
                            }
                            break;
                        case BtrieveOperation.Update:
                            success = BFileInterop.CallInteropUpdateFile(payload.TableName, data, (int)payload.Position, payload.Key);
                            break;
                        case BtrieveOperation.Delete:
                            success = BFileInterop.CallInteropDeleteRecord(payload.TableName, (int)payload.Position);
                            break;
                        case BtrieveOperation.InsertEx:
                            success = BFileInterop.CallInteropInsertEx(payload.TableName, data, payload.Key);
                            break;
                        default:
                            throw new CollaborationException("Invalid payload type processing btrieve payload: " + fileName);
                    }
                    if (success == false)
                    {
                        AssertAndLog(success, "Btrieve payload application failed!");
                        throw new CollaborationException("Failed to apply payload.");
                    }
                }
            }
            catch (Exception ex)
            {
                success = false;
                BFileInterop.CallInteropAbortTrx();

                // Rollback and throw exception
                throw new CollaborationException("Error saving Btrieve payload.", ex);
            }
            finally
            {
                AssertAndLog(success, "Btrieve payload application failed!");
            }

            // The transaction ends only after every record succeeds. The catch rethrows, so this
            // line is never reached after an abort.
            BFileInterop.CallInteropEndTrx();
        }

        /// <summary>
        /// Decrypts and decompresses in place, then copies the file into ATTACHMENTS under the name
        /// from the payload. A name that resolves outside that folder is refused before any write.
        /// </summary>
        private void ProcessAttachmentBundlePayload(string filePath, PayloadDownloadInfo payloadInfo)
        {
            ProcessDownloadedFilePayload(filePath, payloadInfo.Properties);

            string fileName = CommonUtil.GetProperty(payloadInfo.Properties, "AttachmentFileName");
            string destinationDirectory = Path.Combine(CompanyContext.Instance.CompanyDataPath, "ATTACHMENTS");
            string destinationFilePath = Path.Combine(destinationDirectory, fileName);
            if (!IsPathInsideFolder(destinationDirectory, destinationFilePath))
            {
                throw new CollaborationException("Invalid attachment file name in payload.");
            }

            //create the attachment folder if necessary
            if (!Directory.Exists(destinationDirectory))
            {
                Directory.CreateDirectory(destinationDirectory);
            }

            File.Copy(filePath, destinationFilePath, true);
        }

        private void ProcessDeleteAttachmentBundlePayload(PayloadDownloadInfo payloadInfo)
        {
            string fileName = CommonUtil.GetProperty(payloadInfo.Properties, "AttachmentFileName");
            string filePath = Path.Combine(CompanyContext.Instance.CompanyDataPath, Path.Combine("ATTACHMENTS"), fileName);
            if (!IsPathInsideFolder(Path.Combine(CompanyContext.Instance.CompanyDataPath, "ATTACHMENTS"), filePath))
            {
                throw new CollaborationException("Invalid attachment file name in payload.");
            }
            if (File.Exists(filePath))
            {
                File.Delete(filePath);
            }
        }

        /// <summary>
        /// A separator is appended to the folder, so a sibling such as ATTACHMENTS2 does not count
        /// as inside ATTACHMENTS. Paths are made absolute first, so .. segments are resolved before
        /// the test. The test ignores case, as Windows paths do.
        /// </summary>
        private static bool IsPathInsideFolder(string folder, string path)
        {
            string fullFolder = Path.GetFullPath(folder).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
            string fullPath = Path.GetFullPath(path);
            return fullPath.StartsWith(fullFolder, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Reloads any queue saved at shutdown or after a failure, so payloads from an earlier run
        /// still upload.
        /// </summary>
        public void StartPayloadCollection()
        {
            if (PayloadUploadWorker != null)
            {
                PayloadUploadWorker.StartCollection();
                // Handle aborted uploads from shutdown or code failures
                if (!PayloadUploadWorker.ReadPayloadQueueFromFile())
                {
                    WriteLogError(ResourceManager.Instance.GetString("SageDrive.LoadPayloadQueueFailure.Message"));
                }                
            }
        }

        public void StartPayloadUploads()
        {
            if (PayloadUploadWorker != null)
            {
                StartPayloadCollection();
                // actually starts the payload upload thread, sets flag for it to have a payload ready for it, done in pair with start collection above.
                PayloadUploadWorker.StartUploads();
            }
        }

        public void TerminatePayloadUploads()
        {
            if (PayloadUploadWorker != null)
            {
                PayloadUploadWorker.TerminateUploads();
            }
        }

        public void StopPayloadUploadAndSaveUploadQueue()
        {
            if (PayloadUploadWorker != null)
            {
                PayloadUploadWorker.StopPayloadUploadAndSaveUploadQueue();
            }
        }

        public void StopPayloadUpload()
        {
            if (PayloadUploadWorker != null)
            {
                PayloadUploadWorker.StopUploads(false);
            }
        }

        public void CompletePayloadUploads()
        {
            CollaborationExpiry.Instance.Stop();  // stop close timer if we are closing around shut down
            if (PayloadUploadWorker != null)
            {
                PayloadUploadWorker.CompleteUploads();
            }
        }

        public bool IsPayloadUploadThreadCompleting()
        {
            return PayloadUploadWorker != null && PayloadUploadWorker.IsWorkerThreadCompleting();
        }

        public bool IsRebaseRecommeneded()
        {
            return PayloadUploadWorker.RebaseUploadRecommended;
        }

        public void SetRebaseRecommended(bool isRebaseRecommened)
        {
            PayloadUploadWorker.RebaseUploadRecommended = isRebaseRecommened;
        }

        /// <summary>
        /// Pausing needs the lock. The marker payload and the cloud status change must be written
        /// while it is held, and the lock is then released completely.
        /// </summary>
        public bool PauseSharing()
        {
            // Request Lock
            if (RequestLock(CollaborationScope.Root, CollaborationLockLayer.InnerLayerLock))
            {
                PauseSharingHelper();
                return true;
            }
            return false;
        }

        // Helper function that does the actual pausing after a lock is acquired
        private void PauseSharingHelper()
        {
            // Inject Dummy File for Dynamo to update last push lock time
            UploadDummyPayload();

            // Dynamo Pause
            SetPauseResume(true);

            // Pause background threads
            TerminatePayloadUploads();
            StopConsumePayloadBackgroundWorker();

            // Release Lock
            ReleaseLock(CollaborationScope.Root, CollaborationLockLayer.InnerLayerLock, ReleaseAllLocks: true);
        }

		// For conversion assistant we need to add a rebase attempt
        public ReturnValue PauseSharingForConversion()
        {
            // Request Lock
            ReturnValue retVal;
            // This is a user retry path: 3 tries at a 500 ms base, with no extra error dialog.
            if (RequestLock(CollaborationScope.Root, CollaborationLockLayer.InnerLayerLock, NUMBER_RETRY_GETLOCK, SLEEP_TIME_RETRY_GETLOCK, out retVal, true)) // bu default 3 tries over 1.5 sec.
            {
                PauseSharingHelper();
                return ReturnValue.Success;
            }
            else
            {
                return retVal == ReturnValue.ReturnValue_HaveCloudRebase ? retVal : ReturnValue.Failed;
            }

        }


        /// <summary>
        /// Fetches the dataset, resets the sync state, then marks the cloud as Connected. Capture
        /// and payload collection restart only after the cloud accepts the resume. If it refuses,
        /// all locks are released.
        /// </summary>
        public ReturnValue ResumeSharing()
        {
            ReturnValue retVal = ReturnValue.Success;

            // Get current dataset before chagning status or updating progress indicator
            EnsureClientExists();
            if (retVal == ReturnValue.Success)
            {
                CloudService.Dataset = CloudService.GetDataset(Company.Instance.SageDriveDataSetID);
                if (CloudService.Dataset == null)
                {
                    retVal = ReturnValue.Failed;
                }
                else
                {
                    // Set new sync state
                    SyncStateModel.Instance.Init();
                }
            }
            // Mark as resumed in cloud
            if (retVal == ReturnValue.Success)
            {
                if (!SetPauseResume(false))
                {
                    ReleaseLock(CollaborationScope.Root, CollaborationLockLayer.InnerLayerLock, ReleaseAllLocks: true);
                    retVal = ReturnValue.Failed;
                }
            }

            if (retVal == ReturnValue.Success)
            {
                // Start changeset recorder, payload collection and background thread
                DomainInstance.ChangesetRecorder.StartupChangesetRecorder();
                CollaborationUtil.Instance.StartPayloadCollection();
            }

            return retVal;
        }

        public bool IsDatasetPaused()
        {
            EnsureClientExists();
            ReturnValue retVal = ReturnValue.Success;

            Dataset ds = CloudService.GetDataset(Company.Instance.SageDriveDataSetID, out retVal);
            return ds != null && IsDatasetPaused(ds);
        }

        /// <summary>
        /// Newer datasets hold a PausedIndicator property, and any non empty value means paused.
        /// Without that property, a Conflicted drive status counts as paused. ds must not be null.
        /// </summary>
        public bool IsDatasetPaused(Dataset ds)
        {
            bool paused = false;
            if (ds.Properties.ContainsKey("PausedIndicator"))
            {
                string strPausedIndicator = CommonUtil.GetProperty(ds.Properties, "PausedIndicator");
                return !string.IsNullOrEmpty(strPausedIndicator);
            }
            else // API does not have property backwards compatiblity, use drive status
            {
                paused = ((int)Company.DriveStatus.Conflicted ==
                             GetSageDriveStatus(ds));
            }

            return paused;
        }

        public string GetPausedByCloudID()
        {
            ReturnValue retVal = ReturnValue.Success;
            Dataset pausedDataset = CloudService.GetDataset(Company.Instance.SageDriveDataSetID, out retVal);
            return pausedDataset == null ? string.Empty : CommonUtil.GetProperty(pausedDataset.Properties, "PausedByCloudId");
        }

        /// <summary>
        /// Reads the local pause flag, and refreshes the dashboard only when it changes.
        /// </summary>
        public bool CheckSageDriveCompanyPaused()
        {
            bool paused = Company.Instance.IsSageDrivePaused;
            if (!IsAPIAccessor &&
                PreviousPausedState != paused)
            {
                RefreshDashboard.Invoke(null, null);                    // shows and refreshes tree view
                PreviousPausedState = paused;
            }
            return paused;
        }

        /// <summary>
        /// Pause maps to Conflicted and resume to Connected. The local status is changed only after
        /// the cloud update succeeds, so the two cannot diverge on failure.
        /// </summary>
        private bool SetPauseResume(bool pauseFlag)
        {
            bool success = false;
            Company.DriveStatus driveStatus = pauseFlag ? Company.DriveStatus.Conflicted : Company.DriveStatus.Connected;

            // Ensure client is ready for call
            EnsureClientExists();
            success = UpdateDataset(CloudService.DatasetId, (uint)driveStatus);
            if (success)
            {
                ChangeCompanyStatusToSageDrive(driveStatus);
            }
            return success;
        }

        public bool IsClientOwnerOfDataset()
        {
            EnsureClientExists();
            GetCloudDatasetId(); // updates dataset value
            return CloudService.IsClientOwnerOfDataset(CloudService.Client, CloudService.Dataset);
        }

        // Get the e-mail associated with the current data set
        public string GetOwner()
        {
            EnsureClientExists();
            GetCloudDatasetId(); // updates dataset value
            if (CloudService.Dataset != null)
            {
                return CloudService.Dataset.Owner;
            }
            return string.Empty;
        }

        /// <summary>
        /// The steps run in reverse of the upload: decrypt with the company key, then decompress
        /// when the Compress property is true. Any failure surfaces as SecurePayloadException,
        /// which the consumer reports as UnableToConsumePayloads.
        /// </summary>
        private void ProcessDownloadedFilePayload(string fileName, Dictionary<string, string> properties)
        {
            try
            {
                string checkSum = string.Empty;
                int padding = 0;
                CheckSumAndPaddingHelper(properties, out checkSum, out padding);

                if (!FileProcessing.DecryptFile(fileName, Company.Instance.SageDriveKey, checkSum, padding))
                {
                    throw new SecurePayloadException("Unable to decrypt");
                }
                // Payloads without a Compress property are treated as uncompressed.
                if (properties.TryGetValue("Compress", out var strCompress) &&
                    bool.TryParse(strCompress, out var compressed) && compressed)
                {
                    if (!FileProcessing.DecompressFile(fileName))
                    {
                        throw new SecurePayloadException("Unable to decompress");
                    }
                }
            }
            catch (SecurePayloadException ex)
            {
                ZenvatoLogFile.Instance.WriteEvent(LogFile.RecordType.Warning, ex.Message);
                throw;
            }
            catch (Exception ex)
            {
                ZenvatoLogFile.Instance.WriteEvent(LogFile.RecordType.Warning, ex.Message);
                throw new SecurePayloadException("Unexpected Exception", ex);
            }
        }

        /// <summary>
        /// The file is compressed and then encrypted in place. The checksum, pad byte count and
        /// compression flag go into properties so the receiver can undo both steps.
        /// </summary>
        private bool ProcessFilePayloadForUpload(string payloadFileName, Dictionary<string, object> properties)
        {
            string checkSum = string.Empty;
            int padding = 0;
            bool compressed;

            if (!string.IsNullOrEmpty(payloadFileName) &&
                FileProcessing.CompressFile(payloadFileName, out compressed) &&
                FileProcessing.EncryptFile(payloadFileName, Company.Instance.SageDriveKey, out checkSum, out padding)
                )
            {
                properties.Add("Checksum", checkSum);
                properties.Add("PBytes", padding.ToString());
                properties.Add("Compress", compressed.ToString());
                return true;
            }
            return false;
        }

        internal static void CheckSumAndPaddingHelper(Dictionary<string, string> properties, out string checkSum, out int padding)
        {
            checkSum = CommonUtil.GetProperty(properties, "Checksum");
            int.TryParse(CommonUtil.GetProperty(properties, "PBytes"), out padding);
        }

        private bool ProcessCompanyBaseUpload(string fullFileName,
            string datasetId,
            string password,
            out string checkSum,
            out int padding)
        {
            // Here we assume Company Base has already been created, prepared and company is locked
            // Encrypt the Company Base
            bool success = FileProcessing.EncryptFile(fullFileName, password, out checkSum, out padding);            

            return success;
        }

        /// <summary>
        /// A pad byte count missing from the download properties falls back to the dataset
        /// property. If both are missing or not numeric, padding stays 0.
        /// </summary>
        private bool ProcessCompanyBaseDownload(string fileName, String passKey, Dictionary<string, object> properties)
        {
            // Ensure client is ready for call
            EnsureClientExists();

            // Process the downloaded file
            string checkSum = CommonUtil.GetProperty(properties, "Checksum");
            string strPadding = CommonUtil.GetProperty(properties, "PBytes");            

            // Get the padding value from dataset if not available
            int padding = 0;
            if (string.IsNullOrEmpty(strPadding))
            {
                strPadding = CommonUtil.GetProperty(CloudService.Dataset.Properties, "PBytes");
            }
            int.TryParse(strPadding, out padding);

            // Decrypt
            bool success = FileProcessing.DecryptFile(fileName, passKey, checkSum, padding);            

            return success;
        }

        private bool OpenCompanyBase(string companyName, string fileName, string downloadSyncState, string datasetID, string password, bool overwriteLocalCopy)
        {
            bool success = false;
            // Restore Company Base
            string newCompanyLocation = string.Empty;
            if (RestoreCloudRebase(ref newCompanyLocation, fileName, companyName, overwriteLocalCopy))
            {
                SyncStateModel.Instance.Init();
                SyncStateModel.Instance.SyncState = downloadSyncState;

                //Delete payloads in the payload queue since we will be applying a rebase
                PayloadUploadWorker.DeletePayloadQueueFileAndPayloadFiles();
                ConsumingPayloads = false;

                // Launch open after restore company if needed
                success = GeneralInterop.LaunchCompanyOpenAfterRestoreRebase(newCompanyLocation, datasetID, password, overwriteLocalCopy);
            }
            return success;
        }

        // Restores the new dataset rebase to temporary location
        public bool RestoreCloudRebase(
            ref string restoreLocation,
            string fileName,
            string companyName,
            bool overwriteLocalCopy)
        {
            // If we are overwriting the current company we want to use the same
            // company name to pass to the InterOp calls which will use that name
            // to determine the correct path.
            if (overwriteLocalCopy)
            {
                companyName = CompanyContext.Instance.CompanyDataPath;
            }

            // Returns restore location as new company location
            return GeneralInterop.LaunchRestoreRebase(ref restoreLocation, fileName, companyName, overwriteLocalCopy);
        }

        public string GetFilteredSageDriveCompanyName()
        {
            return GetFilteredSageDriveCompanyName(null);
        }

        public string GetFilteredSageDriveCompanyName(string companyName)
        {
            // Default if null
            string newCompany = companyName ?? Company.Instance.CompanyName;

            // Remove characters not consumable by DEL
            Regex regEx = new Regex("[^a-zA-Z0-9 -]");
            newCompany = regEx.Replace(newCompany, string.Empty);
            return newCompany;
        }

        private string GetApplicationName()
        {
            return "Sage 50 Accounting";
        }

        private string GetApplicationVersion()
        {
            return FlavorManager.GetVersionID().ToString();
        }

        private string GetDatabaseVersion()
        {
            return PervasiveVersionName;
        }

        private KeyValuePair<string, string> GetClientIdentifiers()
        {
            return new KeyValuePair<string, string>("MachineKey", MachineIdentity.MachineKey);
        }

        private Dictionary<string, string> GetClientProperties()
        {
            return new Dictionary<string, string>{ { "MachineKey", MachineIdentity.MachineKey },
                          { "DotNetVersion", Environment.Version.ToString() },
                          { "OSVersion", Environment.OSVersion.ToString() } };
        }

        private string GetClientTitle()
        {
            //Note:
            // Something interesting about .NET machine name API:
            // MachineName which is from os (http://support.microsoft.com/kb/871179), 
            // the max length we can see is 15. However, the length of OS NetBIOS computer name is 16 based on this kb.
            // I don't know whether there is a API, like GetComputerName from Win API can give back "01234567890123456789012345678901234567890123456789012345"
            // This "01234567890123456789012345678901234567890123456789012345" is the max, 63 + 63 + 1
            // Based on this msdn page (http://technet.microsoft.com/en-us/library/cc736149%28v=ws.10%29.aspx)
            return Environment.MachineName;
        }

        private int GetClientPriority()
        {
            return 0;
        }

        public string GetScope(int scope)
        {
            return CollaborationScope.GetScopeString(scope);
        }

        /// <summary>
        /// Returns the dataset's UUID only when the stored ID still resolves on the server,
        /// otherwise null. An empty stored ID also gives null.
        /// </summary>
        private string GetCloudDatasetId()
        {
            EnsureClientExists();
            string datasetId = null;
            string dataSetUUID = GetDatasetId();
            if (!string.IsNullOrEmpty(dataSetUUID))
            {
                Dataset ds = CloudService.GetDataset(dataSetUUID);
                if (ds != null)
                {
                    datasetId = ds.UUID;
                }
            }
            return datasetId;
        }

        public bool UpdateDataset(string datasetId, uint? driveStatus = null)
        {
            EnsureClientExists();
            // Without an explicit status, the live status from the company record is sent.
            uint drivingStatus = driveStatus ?? Company.Instance.LiveSageDriveStatus;
            return CloudService.UpdateDataset(new List<string> { GetScope(CollaborationScope.Data) }, GetFilteredSageDriveCompanyName(), GetApplicationVersion(), datasetId, SetDatasetProperties(drivingStatus)) != null;
        }

        private Dictionary<string, object> SetDatasetProperties(uint driveStatus)
        {
            // Register the current datasetId with the cloud
            string pausedCloudId = driveStatus == (uint)Company.DriveStatus.Conflicted ? GetClientTitle() : string.Empty;
            string pausedBy = driveStatus == (uint)Company.DriveStatus.Conflicted ? CloudIdAuthClient.Instance.AuthModel.GetLastUserLogin() : string.Empty;
            Dictionary<string, object> properties = new Dictionary<string, object> {
                {"DbVersion", GetDatabaseVersion()},
                {"Version", FlavorManager.GetMarketingFullVersion()},
                {"Flavor", FlavorManager.GetFlavorShortName()},
                {"ProductName", FlavorManager.GetProductName()},
                {"PausedIndicator", pausedCloudId},
                {"PausedByCloudId", pausedBy},
                {"SageDriveStatus", driveStatus.ToString()},
                {"dynamoConfig", GetDynamoConfig()}
            };
            return properties;
        }

        public static Dictionary<string, object> GetDynamoConfig()
        {
            Dictionary<string, object> dynamoConfig = new Dictionary<string, object> {
                {"rebaseAfterNPayloads", GetPushPullRebaseThreshold()},
                {"pullRebaseAfterNPayloadsBehind", GetPushPullRebaseThreshold()}                
            };
            return dynamoConfig;
        }

        /// <summary>
        /// The same machine preference sets both the push and the pull rebase thresholds,
        /// defaulting to 600 payloads.
        /// </summary>
        private static int GetPushPullRebaseThreshold()
        {
            int rebaseThreshold = 600;
            using (var prefs = new MachineUserPreferences())
            {
                prefs.SetCurrentKey(RegistryRootEnum.LocalMachine, PreferenceGroup.SageDrive, RegistryOpenMode.Read);
                rebaseThreshold = prefs.GetValue(Preference.Sage_Drive_Payload_Limit, 600);
            }
            return rebaseThreshold;
        }

        public void StartChangesetCapture(object operationContext)
        {
            // Start capturing
            if (LockManager.Enable)
            {                
                DomainInstance.ChangesetRecorder.StartCapture(operationContext);
            }
        }

        private void FinishChangesetCapture(object operationContext)
        {
            // Finish capturing
            if (LockManager.Enable)
            {
                DomainInstance.ChangesetRecorder.FinishCapture(operationContext);
            }
        }

        public void RemoveChangeset(object operationContext)
        {
            DomainInstance.RemoveChangeset(operationContext);
        }

        /// <summary>
        /// Errors are logged and false is returned, so a Btrieve change that fails to queue is
        /// reported to the caller.
        /// </summary>
        private bool QueueBtrieveChangeset(Changeset<CollaborationBtrievePayload> changeset)
        {
            try
            {
                // Generate payload
                string payloadPath = GeneratePayloadFilePath();

                Dictionary<string, object> properties = new Dictionary<string, object>();
                properties.Add("PayloadType", ((int)CollaborationConstants.PayloadType.PayloadType_Btrieve).ToString("d"));
                changeset.GenerateSecureChangesetFile(payloadPath, properties);

                // Create properties
                PayloadUploadWorker.AddPayloadToQueue(payloadPath, properties);
            }
            catch (Exception ex)
            {
                WriteToLogFile(ex.Message);
                return false;
            }
            return true;
        }

        private string GeneratePayloadFilePath()
        {
            if (!Directory.Exists(CollaborationConstants.SageDrivePayloadFolderPath))
            {
                Directory.CreateDirectory(CollaborationConstants.SageDrivePayloadFolderPath);
            }
            // A random file name keeps queued payloads from colliding in the shared folder.
            return Path.Combine(CollaborationConstants.SageDrivePayloadFolderPath, Path.GetRandomFileName());
        }

        /// <summary>
        /// The flag file lives on disk so a bundle left open by a crash is found at the next open,
        /// in SetupCloudCompanyProperties.
        /// </summary>
        private void GeneratePayloadBundlingFlag()
        {
            if (!Directory.Exists(CollaborationConstants.SageDrivePayloadFolderPath))
            {
                Directory.CreateDirectory(CollaborationConstants.SageDrivePayloadFolderPath);
            }
            if (!File.Exists(CollaborationConstants.SageDrivePayloadBundlingFlagPath))
            {
                File.Create(CollaborationConstants.SageDrivePayloadBundlingFlagPath).Dispose();
            }
        }

        private void DeletePayloadBundlingFlag()
        {
            if (File.Exists(CollaborationConstants.SageDrivePayloadBundlingFlagPath))
            {
                File.Delete(CollaborationConstants.SageDrivePayloadBundlingFlagPath);
            }
            else
            {
                WriteLogWarn("Attempting to delete Bundling file, but it doesn't exist.");
            }
        }

        private bool BundlingFlagExists()
        {
            return File.Exists(CollaborationConstants.SageDrivePayloadBundlingFlagPath);
        }

        // The app.config for the desktop application is here C:\Program Files (x86)\Sage\Zenvato\Privolia.exe.Config
        private static Configuration GetAppConfiguration()
        {
            Configuration config = null;
            ExeConfigurationFileMap configFileMap = new ExeConfigurationFileMap();

            try
            {
                configFileMap.ExeConfigFilename = Path.Combine(ZenvatoPaths.ProgramPath, ZenvatoPaths.ZenvatoAppConfig);
                config = ConfigurationManager.OpenMappedExeConfiguration(configFileMap, ConfigurationUserLevel.None);
            }
            catch (FileNotFoundException) { }
            return config;
        }

        public void FlagForRebase()
        {
            if (PayloadUploadWorker != null)
            {
                PayloadUploadWorker.FlagForRebase();
            }
        }

        // It is assumed we have a lock here
        private void InitiateUploads()
        {
            if (!IsAPIAccessor)
            {
                // need to communicate through the UnmanagedWindow because of thread context problem
                LaunchUnmanagedWindow.SendSageDrivePayloadProgress();
            }
            else
            {
                StartPayloadUploads();
                while (PayloadUploadWorker.IsPayloadBackgroundWorkerActive())
                {
                    Thread.Sleep(333);
                }

                // If still connected, report a failure on the connection when a payload upload
                // is attempted and fails. This happens when AutoSave or LockRefreshBackgroundThread
                // tries to Upload
                if (APIErrorReturn != ReturnValue.Success)
                {
                    ShowSageDriveErrorMessageHandler((int)APIErrorReturn);
                }
            }
        }

        /// <summary>
        /// A failed upload maps to WriteFailure for a consume failure, Timeout for a lock conflict,
        /// and a reusable failure otherwise. On success, the new sync state is stored and the file
        /// deleted. A required push rebase is then reported and flagged.
        /// </summary>
        public PayloadUploadReturn UploadPayload(string payloadPath, Dictionary<string, object> properties)
        {
            PayloadUploadReturn retVal = PayloadUploadReturn.ResusableFailure;

            // Ensure client is ready for call
            EnsureClientExists();

            ReturnValue lastReturnVal = ReturnValue.Success;

            // Upload physical file
            if (!CloudService.UploadPayload(payloadPath, GetScope(CollaborationScope.Data), properties, out lastReturnVal))
            {
                retVal = lastReturnVal == ReturnValue.ReturnValue_UnableToConsumePayloads ? PayloadUploadReturn.WriteFailure :
                         (lastReturnVal == ReturnValue.ReturnValue_CurrentUserConflictCompanyInUse) ? PayloadUploadReturn.Timeout : PayloadUploadReturn.ResusableFailure;
                return retVal;
            }

            // Sync state is different depending on what method is called to upload
            // but we always need to save the state.
            DomainInstance.SaveSyncState(GetScope(CollaborationScope.Data), CloudService.GetSyncState(GetScope(CollaborationScope.Data)));

            // Delete the payload now that it has been uploaded
            File.Delete(payloadPath);
            retVal = PayloadUploadReturn.Succeed;

            // Check for a Push Rebase getting generated.
            RebaseStatus rs = CloudService.GetRebaseStatus(GetScope(CollaborationScope.Data));
            if (rs != null)
            {
                if (rs.RequiresPushRebase)
                {
                    retVal = PayloadUploadReturn.Succeed_Require_Rebase;  // In case we need to show rebase alert.
                    MandatoryPushForceRebase = true;
                }
            }

            return retVal;
        }

        public void DeletePayloadQueueFileAndPayloadFiles()
        {
            PayloadUploadWorker.DeletePayloadQueueFileAndPayloadFiles();
        }

        /// <summary>
        /// Only the outermost start requests the lock. The depth and the flag file are updated only
        /// when the lock was obtained, so a failed start leaves nothing to finish.
        /// </summary>
        public bool StartPayloadBundling()
        {
            bool success = true;
            if (BundlingCounter == 0)
            {
                Cursor tempOldCursor = Cursor.Current;
                Cursor.Current = Cursors.WaitCursor;
                success = CollaborationUtil.Instance.RequestLock(CollaborationScope.Root,
                                                    CollaborationLockLayer.InnerLayerLock, false);

                Cursor.Current = tempOldCursor;
            }
            if (success)
            {
                BundlingCounter++;
                GeneratePayloadBundlingFlag();
            }
            return success;
        }

        /// <summary>
        /// At the outermost finish, the collected bundle is written as one encrypted payload and
        /// uploaded, or dropped when empty. Then the flag is removed and the lock released, even
        /// after an error. API callers get the error rethrown after the release.
        /// </summary>
        public void FinishPayloadBundling()
        {
            AssertAndLog(IsBundling, "Payload bundling has not started, but finish has been called.");
            if (IsBundling)
            {
                BundlingCounter--;

                // Really really needs to be > 0
                AssertAndLog(BundlingCounter >= 0, "Negative bundling counter there must be a bundling imbalance.");

                if (BundlingCounter == 0)
                {
                    try
                    {
                        //Only If there is at least one payload created, generate the payload and upload it
                        if (BundleChangeset.Content.Count > 0)
                        {
                            // Save payload into file
                            string payloadPath = GeneratePayloadFilePath();
                            Dictionary<string, object> properties = new Dictionary<string, object>();
                            properties.Add("PayloadType"
                                , ((int)CollaborationConstants.PayloadType.PayloadType_SQL_Btrieve_Bundle).ToString("d"));
                            BundleChangeset.GenerateSecureChangesetFile(payloadPath, properties);

                            // Reset the BundleChangeset
                            _BundleChangeset = null;
                            // Create properties dictionary
                            PayloadUploadWorker.AddPayloadToQueue(payloadPath, properties);
                            InitiateUploads();
                        }
                        else
                        {
                            // Reset the BundleChangeset
                            _BundleChangeset = null;
                        }

                        // Bundling finished
                        DeletePayloadBundlingFlag();
                    }
                    catch (Exception ex)
                    {
                        WriteLogError("Exception while finishing payload bundling: " + ex.Message);
                        if (IsAPIAccessor)  // for Dynamo error must be passed up.
                        {
                            throw;
                        }
                    }
                    finally  // release regardless of content or exceptions.
                    {
                        ReleaseLock(CollaborationScope.Root,
                                        CollaborationLockLayer.InnerLayerLock);
                    }
                }
            }
        }

        public void ClearPayloadBundle()
        {
            if (IsBundling)
            {
                BundleChangeset.Content.Clear();
                DeletePayloadBundlingFlag();
            }
        }

        /// <summary>
        /// Bundled entries run in their stored order, each in its own transaction. A failure stops
        /// the rest, but entries already applied stay applied. Entry types other than SQL and
        /// Btrieve are skipped.
        /// </summary>
        private void ProcessBundledPayload(string fileName, PayloadDownloadInfo payloadInfo)
        {
            var changeset = ChangesetExtensions.ReadSecureChangesetFile<CollaborationBundlePayload>(
                                    fileName, payloadInfo.Properties);

            if (changeset != null)
            {
                try
                {
                    int executionIndex = 0;
                    // Go through the bundle of payloads and execute each in order.
                    foreach (CollaborationBundlePayload payload in changeset.Content)
                    {
                        executionIndex++; // for logging purposes.
                        switch ((CollaborationConstants.PayloadType)payload.PayloadType)
                        {
                            case CollaborationConstants.PayloadType.PayloadType_SQL:
                                ProcessSqlPayloadHelper(new Changeset<CollaborationSqlPayload>(payload.Changeset));  // we need the special payload type here
                                break;

                            case CollaborationConstants.PayloadType.PayloadType_Btrieve:
                                ProcessBtrievePayloadHelper(new Changeset<CollaborationBtrievePayload>(payload.Changeset),
                                                            string.Format("Payload # {0} in {1}", executionIndex, fileName));  // we need the special payload type here
                                break;
                        }
                    }
                }
                catch (Exception ex)
                {
                    ZenvatoLogFile.Instance.Error(LogFile.LogCategory.Collaboration,
                            "Bundled payload failure: " + ex.ToString());
                    throw ex;
                }
            }
        }

        public void DeleteSyncState()
        {
            SyncStateModel.Instance.DeleteSyncState();
        }

        // Collaboration functions are for Btrieve Data operations
        public void BtrieveAbortTrx()
        {
            if (IsCompanyInCollaboration())
            {
                BtrieveTransactionChangeset = null;
            }
        }

        public void BtrieveEndTrx()
        {
            if (IsCompanyInCollaboration() &&
                BtrieveTransactionChangeset != null)
            {
                if (IsBundling)
                {
                    BundleChangeset.Add(new CollaborationBundlePayload(BtrieveTransactionChangeset.ContentAsJsonString(), (int)CollaborationConstants.PayloadType.PayloadType_Btrieve));
                    BtrieveTransactionChangeset = null;
                }
                else
                {
                    QueueBtrieveChangeset(BtrieveTransactionChangeset);
                    BtrieveTransactionChangeset = null;
                    InitiateUploads();
                }
            }
        }

        public bool IsCurrentlyUploadingPayloadsOrBundling()
        {
            return (PayloadUploadWorker.IsPayloadBackgroundWorkerActive() || IsBundling);
        }

        public List<DatasetUser> GetUsers()
        {
            EnsureClientExists();
            List<DatasetUser> users = CloudService.GetDatasetUserList(GetDatasetId());
            if (users != null)
            {
                return users;
            }
            return new List<DatasetUser>();
        }

        // Remove a user from a the current dataset
        public ReturnValue RemoveUser(string email)
        {
            EnsureClientExists();
            DatasetUser user = CloudService.GetDatasetUserList(GetDatasetId())?.FirstOrDefault(x => x.Email == email);
            if (user != null)
            {
                return (CloudService.RemoveDatasetUser(user, GetDatasetId()));
            }
            else // No user
            {
                return ReturnValue.NotFound;
            }
        }

        public bool IsMandatoryPushRebase()
        {
            return MandatoryPushForceRebase;
        }

        public void RebaseSuccessful()
        {
            MandatoryPushForceRebase = false;
        }

        public void ForceUpdateToLatestSyncState()
        {
            string latestSyncState = CollaborationUtil.Instance.GetLatestSyncState();
            if (!string.IsNullOrEmpty(latestSyncState))
            {
                SyncStateModel.Instance.SyncState = latestSyncState;
            }
        }

        //Restores the Dataset to some known good state in cloud. Used by API
        public void RestoreDataset(string datasetID, out ReturnValue retVal)
        {
            EnsureClientExists();
            retVal = ReturnValue.Success;
            CloudService.GetDataset(datasetID, out retVal);
        }

        #endregion Interface Methods   

        /// <summary>
        /// Stored in the registry per company ID. It reads DateTime.MinValue when no sync has been
        /// recorded yet.
        /// </summary>
        public static DateTime LastSyncDateTime
        {
            get
            {
                return RegistryUtility.GetDateTimeValue(string.Format(LAST_SYNC_REG_STRING, CompanyID), LAST_SYNC_KEY, DateTime.MinValue);
            }

            private set
            {
                RegistryUtility.SetDateTimeValue(string.Format(LAST_SYNC_REG_STRING, CompanyID), LAST_SYNC_KEY, value);
            }
        }

        /// <summary>
        /// The base ID is the company GUID. A CBIDVal value from 1 to 999 is appended after the
        /// hyphens are removed. For example, GUID 1a2b-... with value 7 gives 1a2b..._7. Errors
        /// keep the plain GUID, so the registry key always has a value.
        /// </summary>
        public static string CompanyID
        {
            get
            {
                // Default since this is called now in tests and will fail with exception if we don't have this.
                string companyid = Sage.Zenvato.BusinessLogic.Company.Instance.Guid.ToString();

                try
                {
                    // Used a changing value which we ID by contactid since it does not change
                    if (SystemPreference.DoesSystemPreferenceExist(CB_ID_KEY))
                    {
                        SystemPreference cb_id = new SystemPreference(CB_ID_KEY, SystemPreferenceCategoryType.RemoteUpdate);
                        cb_id.Load(CB_ID_KEY);
                        // Hack to get values back into I9 range when needed if 0 then we assume company original company unmodified AND cb_id is there and too large
                        if (cb_id.Number > 0 && cb_id.Number < 1000)
                        {
                            companyid = companyid.Replace("-", String.Empty) + "_" + cb_id.Number.ToString();
                            ZenvatoLogFile.Instance.Info(LogFile.LogCategory.Security, "Owner/email changed for " + Company.Instance.CompanyName + ". New CompanyID: " + companyid);
                        }
                    }
                }
                catch (Exception e)
                {
                    // We should have instantiated so write to logfile
                    ZenvatoLogFile.Instance.Error(LogFile.LogCategory.Security, "Exception getting CompanyID: " + e.Message);
                }

                return companyid;
            }
        }

        // File logging, static for use in static functions too
        public static void WriteToLogFile(string text)
        {
            ZenvatoLogFile.Instance.WriteEvent(LogFile.RecordType.Warning, text);
        }

        // wrapper to hide log category
        public static void WriteLogInfo(string text)
        {
            ZenvatoLogFile.Instance.Info(LogFile.LogCategory.Collaboration, text);
        }

        public static void WriteLogDebug(string text)
        {
            ZenvatoLogFile.Instance.Debug(LogFile.LogCategory.Collaboration, text);
        }

        public static void WriteLogWarn(string text)
        {
            ZenvatoLogFile.Instance.Warn(LogFile.LogCategory.Collaboration, text);
        }

        public static void WriteLogError(string text)
        {
            ZenvatoLogFile.Instance.Error(LogFile.LogCategory.Collaboration, text);
        }

        public static void WriteLogException(string text)
        {
            ZenvatoLogFile.Instance.Exception(LogFile.LogCategory.Collaboration, text);
        }

        public static void AssertAndLog(bool condition)
        {
             AssertAndLog(condition, string.Empty);
        }

        public static void AssertAndLog(bool condition, string message)
        {
            string msg = string.IsNullOrWhiteSpace(message) ? "Unexpected error" : message;
            if (!condition)
            {
                ZenvatoLogFile.Instance.Error(LogFile.LogCategory.Collaboration, msg);
            }
        }

        public bool StartConsumeSLA()
        {
            bool success = true;
            // Start and Stop lock the same helper instance, so the worker threads and the UI
            // thread cannot interleave SLA changes.
            lock (ConsumeSLA)
            {
                // While taking a local SLA we are ready to accept and consume events.
                // A race condition exists if we haven't exited/cancelled the SLA
                // and it has not been taken by the cloud That sequence of events could
                // let a dirty payload into the system. Therefore any time we hit an event
                // and take an SLA we must clear it and fail.
                success = ConsumeSLA.Start();
            }
            return success;
        }

        public void StopConsumeSLA(bool releaseAllLocks = false)
        {
            lock (ConsumeSLA)
            {
                ConsumeSLA.Stop(releaseAllLocks);
            }
        }

        public bool HasSLA()
        {
            return ConsumeSLA.HasSLA;
        }
        /// <summary>
        /// A client ID is resolved once per service. Later calls reuse it until
        /// ResetCloudServiceClientID clears it.
        /// </summary>
        private void EnsureClientExists()
        {
            // Ensure client is ready for call
            if (string.IsNullOrEmpty(CloudService.ClientId))
            {
                RetrieveMatchingClient();
            }
        }

        // Looks for a client based on the Client Identifiers (usually machine key) and creates as needed
        // We always match the current title as well, if the system name changes a new client is created
        private bool RetrieveMatchingClient()
        {
            Client foundClient = null;

            // Get existing clients
            ClientCollection clients = CloudService.GetClients();
            if (clients != null && clients.Clients != null)
            {
                KeyValuePair<string, string> clientId = GetClientIdentifiers();
                foreach (Client c in clients.Clients)
                {
                    // A client matches only on both machine key and machine name. A renamed
                    // machine therefore gets a new client, not the old one.
                    if (string.Equals(CommonUtil.GetProperty(c.Properties, clientId.Key), clientId.Value) &&
                        string.Equals(c.Title, GetClientTitle()))
                    {
                        foundClient = c;
                        break;
                    }
                }
            }

            if (foundClient == null)
            {
                foundClient = CloudService.CreateClient(GetClientTitle(), GetClientPriority(), GetClientProperties());
                CloudService.Client = foundClient;
            }
            else
            {
                // Set the client
                CloudService.Client = foundClient;

                // Update the client if anything has changed
                if ((!string.Equals(foundClient.Title, GetClientTitle())) ||
                     foundClient.PriorityLevel != GetClientPriority() ||
                     !CommonUtil.EqualProperties(foundClient.Properties, GetClientProperties()))
                {
                    foundClient = CloudService.UpdateClient(foundClient.UUID, GetClientTitle(), GetClientPriority(), GetClientProperties());
                }
            }
            // also sets the clientId on the service
            ZenvatoLogFile.Instance.InfoFormat(
                            LogFile.LogCategory.Collaboration,
                            "{0} - ClientID:{1}",System.Reflection.MethodBase.GetCurrentMethod().Name, CloudService.ClientId);

            return !string.IsNullOrEmpty(CloudService.ClientId);
        }
    }
}
