using Sage.Collaboration;
using Sage.Collaboration.Common;
using Sage.Zenvato.Common;
using Sage.Zenvato.InterOp.Managed;
using Sage.DALRONO.RALNONO.Framework.Common;
using System;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;

namespace Sage.Zenvato.Collaboration
{
    /// <summary>
    /// This object calls the CloudService to manage the lock and transfers the instructions through the Singleton wrapper - CollaborationUtil
    /// </summary>
    public class CollaborationLockManager
    {
        /// <summary>
        /// Total attempts for cloud-unavailable failures, counting the first one: with 3, the
        /// request is retried at most twice.
        /// </summary>
        const int RETRY_COUNT = 3;

        //Inner Lock refers to inneractions with the Core Business Object
        private int InnerLockCounter { get; set; }
        //Outer Lock refers to user facing interactions like Saves and Posts
        private bool OuterLockActive { get; set; }

        /// <summary>
        /// Whether the manager has any kind of lock
        /// </summary>
        public bool HasLock
        {
            get
            {
                return OuterLockActive || InnerLockCounter > 0;
            }
        }


        //Worker that refreshes the lock
        private LockRefreshWorker m_lockRefreshWorker;
        //Token source that stops a worker when cancelled
        private CancellationTokenSource m_refreshTokenSource;

        //A quick way to disable all lock operations
        public bool Enable { get; set; }

        //Number of milliseconds to wait before attempting a retry on a failed lock acquisition
        private const int LOCK_RETRY_SLEEP_MS = 1000;

        protected ICollaborationService CloudService { get; set; }

        //Task that refreshes the lock
        private Task m_RefreshTask;

        public CollaborationLockManager()
        {
            InnerLockCounter = 0;
            OuterLockActive = false;
            m_lockRefreshWorker = new LockRefreshWorker();
            Enable = true;
            // Static event: every manager constructed adds another handler. With several handlers
            // attached, raising the event returns only the last handler's result.
            LockRefreshWorker.AttemptRecoveryEvent += StartRefreshThreadLostLockRecovery;
        }

        /// <summary>
        /// Passes the cloud service to the lock and to the lock refresh workers
        /// </summary>
        /// <param name="cloudService"></param>
        public void InitializeCloudService(ICollaborationService cloudService)
        {
            CloudService = cloudService;
            m_lockRefreshWorker.CloudService = cloudService;
        }

        /// <summary>
        /// Wrapper method for the cloud service request_lock method.
        /// </summary>
        /// <param name="layer">Call from the outer layer (user facing)?</param>
        /// <returns>Result of lock request</returns>
        public RequestLockReturn RequestLock(string scope, CollaborationLockLayer layer)
        {
            // Read-only companies need no lock, and they report success so that callers go ahead.
            if (!Enable || GeneralInterop.IsSageDriveCompanyReadOnly())
                return RequestLockReturn.Succeed_NotRequired;

            int retryCounter = 0;
            RequestLockReturn returnValue = RequestLockReturn.Fail_Generic;

            try
            {
                //We already have a lock
                if (HasLock)
                {
                    returnValue = RequestLockReturn.Succeed_ExistingLock;
                }
                else //No lock, do the normal proceedure to ask for a lock
                {
                    bool retryRequest = true;
                    while (retryRequest)
                    {
                        retryRequest = false;
                        // The result is discarded, so this call is only for its side effect.
                        CollaborationUtil.Instance.IsUserLoggedIn(false);

                        switch (CloudService.RequestLock(scope, true))
                        {
                            case Sage.Collaboration.Common.ReturnValue.Success:
                                returnValue = RequestLockReturn.Succeed_NewLock;
                                // The refresh task starts before the layer count is updated, so
                                // the lock is kept alive from the moment it is granted.
                                StartLockRefreshTask(scope);
                                break;
                            case Sage.Collaboration.Common.ReturnValue.Retry:
                                // For example, with RETRY_COUNT 3 the attempt sequence is 1, then
                                // retry, 2, then retry, 3, then give up with Fail_Generic.
                                if ((++retryCounter) < RETRY_COUNT)
                                {
                                    retryRequest = true;
                                    Thread.Sleep(CloudService.RetryWaitTime);
                                }
                                break;
                            case Sage.Collaboration.Common.ReturnValue.InvalidLock:
                                // A refresh task is present, so this client probably still holds a
                                // stale lock: it releases it and asks again. This path has no
                                // retry limit.
                                if (m_RefreshTask != null && m_refreshTokenSource != null)
                                {
                                    // ReleaseLock also lowers this layer's count, and the count is
                                    // raised again only after a later success.
                                    ReleaseLock(scope, layer);
                                    Thread.Sleep(LOCK_RETRY_SLEEP_MS);
                                    retryRequest = true;
                                }
                                else
                                {
                                    // This is peculiar case that seems to have been happening during testing. As soon as a lock refresh thread can
                                    // successful create an initial refresh worker the lock will self-heal.
                                    returnValue = RequestLockReturn.Fail_Generic;
                                }
                                break;
                            // Out of date means the local copy is behind the cloud; retrying will
                            // not help.
                            case Sage.Collaboration.Common.ReturnValue.NotUpToDate:
                                returnValue = RequestLockReturn.Fail_OutOfDate;
                                break;
                        }
                    }


                }

                // The count is raised on every success, including an existing lock or a lock that
                // was not required, so every successful request must be paired with one
                // ReleaseLock.
                if (IsRequestLockSuccessful(returnValue))
                {
                    UpdateLockCount(layer, true);
                }
            }
            catch (Exception ex)
            {
                ZenvatoLogFile.Instance.InfoFormat(LogFile.LogCategory.CollaborationLogSwitch, "{0} - Exception:{1}", MethodBase.GetCurrentMethod().Name, ex.Message);
                throw;
            }
            return returnValue;
        }

        /// <summary>
        /// Makes a single cloud request: no retry and no change to the layer counters.
        /// </summary>
        private ReturnValue RequestLockDirect(string scope, CollaborationLockLayer layer, bool startRefreshThread)
        {
            ReturnValue result = CloudService.RequestLock(scope, true);

            if (result == ReturnValue.Success)
            {
                if (startRefreshThread)
                    StartLockRefreshTask(scope);
            }

            return result;
        }

        private bool ReleaseLockDirect(string scope, bool releaseRefreshThread)
        {
            if (CloudService.ReleaseLock(scope))
            {
                if (releaseRefreshThread)
                    StopRefreshThread();

                return true;
            }

            return false;
        }

        /// <summary>
        /// Wrapper method fot the Cloud's ReleaseLock method
        /// </summary>
        /// <param name="ReleaseAllLocks">Forces the release of the lock independent of the counter</param>
        /// <returns></returns>
        public bool ReleaseLock(string scope, CollaborationLockLayer layer, bool ReleaseAllLocks = false)
        {
            if (!Enable)
                return true;

            //Either force a lock release, or change decrement the lock according to the calling layer
            if (!ReleaseAllLocks)
                UpdateLockCount(layer, false);
            else
                SetLockCountToZero(layer);

            bool result = true;

            //Stop Checking for lock and release it only if no more locks were found for any layer
            if (!HasLock)
            {
                StopRefreshThread();

                result = CloudService.ReleaseLock(scope);
            }
            return result;
        }

        private void StopRefreshThread()
        {
            if (m_refreshTokenSource != null && m_RefreshTask != null)
            {
                m_refreshTokenSource.Cancel();
                // Waits at most two seconds. The task can still be running afterwards; Dispose
                // throws on a task that has not completed.
                m_RefreshTask.Wait(2000);

                if (m_RefreshTask != null && m_RefreshTask.IsCompleted)
                {
                    m_RefreshTask.Dispose();
                }

                m_RefreshTask = null;
            }
        }

        /// <summary>
        /// Hypothetical method that tells you wether all locks will have been released after this layer announces their release
        /// </summary>
        /// <param name="layer"></param>
        /// <returns></returns>
        public bool HasLockAfterRelease(CollaborationLockLayer layer)
        {
            if (layer == CollaborationLockLayer.InnerLayerLock) 
            {
                // Predicts the state after one inner release without changing any counters. For
                // example, an inner count of 2 with no outer lock gives true.
                return OuterLockActive || InnerLockCounter - 1 > 0;
            }
            else
            {
                // Releasing an outer layer clears only its flag, so what remains is whatever inner
                // count there is.
                return InnerLockCounter > 0;
            }
        }

        public bool HasInnerLockAfterRelease(int scope, CollaborationLockLayer layer)
        {
            if (layer == CollaborationLockLayer.InnerLayerLock)
            {
                return InnerLockCounter - 1 > 0;
            }
            else
            {
                return InnerLockCounter > 0;
            }
        }

        public static bool IsRequestLockSuccessful(RequestLockReturn value)
        {
            return value == RequestLockReturn.Succeed_ExistingLock ||
                   value == RequestLockReturn.Succeed_NewLock ||
                   value == RequestLockReturn.Succeed_NotRequired;
        }

        /// <summary>
        /// This is a relay method for the underlying worker
        /// </summary>
        /// <param name="scope"></param>
        /// <returns></returns>
        public bool IsLockExpired(string scope)
        {
            // The scope argument is ignored; there is only one refresh worker.
            return !m_lockRefreshWorker.HasLock;
        }

        public void StartLockRefreshTask(string scope)
        {
            // Replaces any earlier token source and task without cancelling them, so a second
            // start leaves the first worker running.
            m_refreshTokenSource = new CancellationTokenSource();
            m_RefreshTask = Task.Run(() => m_lockRefreshWorker.DoWork(scope, m_refreshTokenSource.Token));
        }

        public bool StartRefreshThreadLostLockRecovery(string scope)
        {
            if (CollaborationUtil.Instance.IsApiAccessor())
            {
                // NOTE: In the case of an Api application making the recovery attempt it gets a little dicey about
                //       when this is really done. It may be possible that some Business object function has been moving things around.
                //       A general means for knowing that is not available so it will have to be loaded with the callers for now.

                // This method is set up as the AttemptRecoveryEvent handler.
                // This covers the recovery path for the Business Object and will not lose the context of 
                // the current action because the app will not be locking the user out vigorously.
                bool isUnrecoverable;
                // Called on the refresh worker's thread, which waits on the result.
                if (RecoverLostLock(scope, CollaborationLockLayer.InnerLayerLock, out isUnrecoverable))
                    return true;

                // This should only be called when the recover fails
                AbandonLostLockRecovery();
            }
            else
            {
                // In the case that the LockRefreshWorker loses its lock it will attempt to tell the GUI aspect of the
                // SLA so that the appropriate recovery actions can be taken by that manager.
                // Note that this does not just trigger when an operation exceeds the configured propagation delay.
                // It will trigger when the file has changed on the cloud as well.
                // Therefore it is important that any activity to force a rebase etc.. is only taken after an attempt
                // to recover the lock. This is why we are in this method.
                LaunchUnmanagedWindow.PostSageDriveRefreshLockFailure();
                // The recovery will be handled outside of the request lock call because we don't know what the Application is doing.
                // If we attempt to recover while the GUI is loading a form, or creating new AR/AP schemas and then something blows out
                // it could be a disaster. This is also why we send the message and do not start recovery from the lock refresh thread.
            }

            return false;
        }

        public bool RecoverLostLock(string scope, CollaborationLockLayer layer, out bool isUnrecoverable)
        {
            // NOTE WELL: Never start the lock refresh thread in this method. This method is for one shot recoveries only.

            int WAIT_TIME_BETWEEN_ATTEMPTS_MS = 500; // .5 seconds
            int maxRecoveryAttempts = 3;
            int retry = 0;
            bool isApiAccessor = CollaborationUtil.Instance.IsApiAccessor();

            isUnrecoverable = false;

            do
            {
                // API callers do not start a refresh task from here; GUI callers do.
                switch (RequestLockDirect(scope, layer, !isApiAccessor))
                {
                    case ReturnValue.Success:
                        return true;
                    case ReturnValue.InvalidLock:
                        // Just in case we didn't completely release our lock previously.
                        if (ReleaseLockDirect(scope, !isApiAccessor))
                        {
                            // The lock is requested again on the next pass of the loop, within the
                            // same retry count.
                            break;
                        }
                        break;

                    case ReturnValue.NotUpToDate:
                        // A cloud copy that is newer cannot be recovered by retrying.
                        isUnrecoverable = true;
                        return false;

                    default:
                        // nothing - catch and retry the whole thing below
                        break;
                }
                //We need to exponentially increase the timeout with each retry
                Thread.Sleep((int)(WAIT_TIME_BETWEEN_ATTEMPTS_MS * Math.Pow(2, retry)));
                retry++;
            } while (retry <= maxRecoveryAttempts);

            return false;
        }

        public void AbandonLostLockRecovery()
        {
            // Note this must always be in this order. Even adding new expiry types must come after this.
            // If this ever got called on the Lock Refresh Thread then massive deadlock would occur.

            // Make sure we stop uploading Payloads
            if (CollaborationUtil.Instance.IsCurrentlyUploadingPayloadsOrBundling())
            {
                // The sync state is cleared before the bundle, so that a partial upload is not
                // recorded as the latest state.
                CollaborationUtil.Instance.ClearSyncState();
                CollaborationUtil.Instance.ClearPayloadBundle();
            }

            // We need to kill the other archviers so they don't keep making copies that will be sent to the cloud without a lock.
            CollaborationUtil.Instance.TerminatePayloadUploads();

            // Second stop the rebase timer so that no rebasing can occur after we have lost our lock
            CollaborationRebaseTimer.Instance.Stop();

            // Next let any other gui or application that is listening for the event know
            LockRefreshWorker.TriggerLockLostEvent();

            // Release the lock so at least everything else can continue rather than deadlocking
            CollaborationUtil.Instance.ReleaseAllLocks(1, CollaborationLockLayer.InnerLayerLock);
        }

        private void UpdateLockCount(CollaborationLockLayer layer, bool increment)
        {
            switch (layer)
            {
                case CollaborationLockLayer.InnerLayerLock:
                    if (increment)
                        InnerLockCounter++;
                    else
                    {
                        InnerLockCounter--;

                        if (InnerLockCounter < 0)
                            ZenvatoLogFile.Instance.InfoFormat(LogFile.LogCategory.CollaborationLogSwitch, "{0} - InnerLockCounter < 0!", MethodBase.GetCurrentMethod());
                        // The count is floored at zero, so an extra release cannot make HasLock
                        // true later.
                        InnerLockCounter = Math.Max(0, InnerLockCounter);
                    }
                    break;
                case CollaborationLockLayer.OuterLayerLock:
                    // The outer layer is a flag, not a count: a second outer request followed by
                    // one release clears it.
                    this.OuterLockActive = increment;
                    break;
                default:
                    break;
            }
        }

        private void SetLockCountToZero(CollaborationLockLayer layer)
        {
            switch (layer)
            {
                case CollaborationLockLayer.InnerLayerLock:
                    InnerLockCounter = 0;
                    break;
                case CollaborationLockLayer.OuterLayerLock:
                    this.OuterLockActive = false;
                    break;
                default:
                    break;
            }
        }
    }

    public class LockRefreshWorker
    {
        public ICollaborationService CloudService { get; set; }

        public delegate void LostLock();
        public delegate bool AttemptRecovery(string scope);

        // This is called whenever the lock refresh thread determines that is has lost a lock.
        public static event LostLock LostLockEvent;
        // This is called to try to recover the business object lock when it is lost.
        public static event AttemptRecovery AttemptRecoveryEvent;

        public static void TriggerLockLostEvent()
        {
            // So far it only seems logical to have one GUI or API listening for this event at a time. 
            // It is not clear that more than one will need to track this, so the event only has ben asserted.
            if (LostLockEvent != null)
                LostLockEvent();
        }

        public bool HasLock { get; private set; }

        /// <summary>
        /// A heartbeat shorter than 10 seconds is raised to 10 seconds.
        /// </summary>
        private const int MIN_REFRESH_SLEEP = 10000;
        public const int RETRY_REFRESH_SLEEP = 5000;
        public const int RETRY_COUNT = 3;
        private String Scope = string.Empty;

        private CancellationToken CancelToken;

        private bool RetryRequest()
        {
            // HasLock reads false while retrying, so IsLockExpired reports expired during the
            // retries.
            HasLock = false;
            int retryCount = RETRY_COUNT;

            bool success = false;

            // Waiting on the token's handle lets cancellation end the pause early.
            CancelToken.WaitHandle.WaitOne(RETRY_REFRESH_SLEEP);
            if (CancelToken.IsCancellationRequested)
                return false;

            if (!CollaborationUtil.Instance.IsUserLoggedIn(false)) 
                return false; 

            success = CloudService.RefreshLock(Scope); 

            while (!CancelToken.IsCancellationRequested && !success && retryCount > 0)
            {
                // Up to three re-requests, each followed by a 5-second wait even after success, so
                // about 20 seconds at most including the first wait.
                switch (CloudService.RequestLock(Scope, true))
                {
                    case ReturnValue.Success:
                        success = true;
                        break;
                    case ReturnValue.InvalidLock:
                        // A denial is probably this client's own stale lock; releasing it lets the
                        // next request succeed.
                        CloudService.ReleaseLock(Scope);
                        break;
                }

                retryCount--;
                CancelToken.WaitHandle.WaitOne(RETRY_REFRESH_SLEEP);
            }

            HasLock = success;

            return success;
        }

        public void DoWork(string scope, CancellationToken cancelToken)
        {
            Scope = scope;
            // The worker starts out assuming the lock is held, because it is launched only after a
            // successful request.
            HasLock = true;
            CancelToken = cancelToken;

            try
            {
                while (!CancelToken.IsCancellationRequested)
                {
                    int refreshSleepInterval = Math.Max(CloudService.HeartBeatInterval, MIN_REFRESH_SLEEP);

                    //Sleep until the next refresh
                    CancelToken.WaitHandle.WaitOne(refreshSleepInterval);
                    if (CancelToken.IsCancellationRequested)
                        break;

                    if (!CloudService.RefreshLock(Scope))
                    {
                        // The event is raised only after the retries fail and no cancellation was
                        // requested. With no handler attached, raising it throws.
                        if (!RetryRequest() && 
                            !CancelToken.IsCancellationRequested &&
                            !AttemptRecoveryEvent(Scope))
                            break;
                    }
                }
            }
            finally
            {
                // Any exit, including a thrown exception, marks the lock as lost.
                HasLock = false;
            }
        }
    }
}
