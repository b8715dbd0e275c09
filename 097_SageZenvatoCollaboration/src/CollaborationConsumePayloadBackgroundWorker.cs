using Sage.Collaboration;
using Sage.Collaboration.Common;
using Sage.Zenvato.BusinessLogic;
using Sage.Zenvato.Common;
using Sage.Zenvato.InterOp.Managed;
using System;
using System.Configuration;
using System.Threading;

namespace Sage.Zenvato.Collaboration
{
    /// <summary>
    /// Runs a thread that regularly pulls other users' changes while the company is in
    /// collaboration.
    /// </summary>
    public class CollaborationConsumePayloadBackgroundWorker
    {
        private static readonly TimeSpan CONSUME_PAYLOAD_INTERVAL_DEFAULT = new TimeSpan(0, 1, 30);
        private static readonly TimeSpan CONSUME_PAYLOAD_TERMINATE_TIMEOUT = new TimeSpan(0, 0, 60);

        private const string CONSUME_PAYLOAD_INTERVAL_KEY = "SageDriveConsumePayloadInterval";
        private const string CONSUME_BACKGROUND_THREAD_NAME = "SageDrive_ConsumePayloadThread";

        /// <summary>
        /// Static, so every instance shares one thread; a second instance's StartConsume does
        /// nothing while one runs.
        /// </summary>
        public static Thread WorkerThread { get; private set; }
        public CancellationTokenSource CancelTokenSource { get; set; }

        private static CancellationTokenSource workerCancelSource;


        public CollaborationConsumePayloadBackgroundWorker()
        {
            if (WorkerThread != null && !WorkerThread.IsAlive)
            {
                WorkerThread = null;
            }
        }

        ~CollaborationConsumePayloadBackgroundWorker()
        {
            // The running thread's token source is kept for StopConsume on another instance.
            if (this.CancelTokenSource != null && this.CancelTokenSource != workerCancelSource)
            {
                this.CancelTokenSource.Dispose();
                this.CancelTokenSource = null;
            }

            if (WorkerThread != null && !WorkerThread.IsAlive)
            {
                WorkerThread = null;
            }
        }

        public void StartConsume()
        {
            if (WorkerThread == null)
            {

                WorkerThread = new Thread(ConsumePayloads);
                WorkerThread.Name = CONSUME_BACKGROUND_THREAD_NAME;
                this.CancelTokenSource = new CancellationTokenSource();
                workerCancelSource = this.CancelTokenSource;
                WorkerThread.Start(this.CancelTokenSource.Token);
            }
        }

        public void StopConsume(Boolean waitOnThread = true)
        {
            if (WorkerThread != null)
            {
                workerCancelSource.Cancel();

                // Never joins from the worker itself, which would wait on itself until the
                // timeout.
                if (waitOnThread && Thread.CurrentThread != WorkerThread)
                {
                    if (!WorkerThread.Join(CONSUME_PAYLOAD_TERMINATE_TIMEOUT))
                    {
                        CollaborationBackOffice.WriteLogError("Payload Upload Thread - Failed StopUploads() wait for stop");
                    }

                }
                
                WorkerThread = null;
            }

            if (this.CancelTokenSource != null)
            {
                this.CancelTokenSource.Dispose();
                this.CancelTokenSource = null;
            }
        }

        /// <summary>
        /// Read from app settings on every check, so a change takes effect without restart; a
        /// missing or unparsable value gives the 1:30 default.
        /// </summary>
        private TimeSpan ConsumePayloadInterval
        {
            get
            {
                string payloadInterval = ConfigurationManager.AppSettings[CONSUME_PAYLOAD_INTERVAL_KEY];
                TimeSpan interval;

                if (payloadInterval != null && TimeSpan.TryParse(payloadInterval, out interval))
                {
                    return interval;
                }

                return CONSUME_PAYLOAD_INTERVAL_DEFAULT;
            }
        }

        /// <summary>
        /// Need to poll other users' commits at regular intervals since we aren't receiving constant pings.
        /// Also, MUST ALWAYS grab the SLA before we get the lock.
        /// </summary>
        /// <param name="obj"></param>
        private void ConsumePayloads(object obj)
        {
            CancellationToken token = (CancellationToken)obj;

            try
            {
                CollaborationBackOffice.WriteLogInfo("Consume Payload thread - thread start");

                while (!token.IsCancellationRequested)
                {
                    // Wait the configured interval while allowing the thread to cancel
                    bool startedSLA = false;
                    DateTime waitStartTime = DateTime.Now;
                    // Recheck the wait handle at intervals until the cancelation token is
                    // set or enough time has passed. We want to react quickly to any cancellation requests while ignoring 
                    // arbitrary timeout signals to avoid repeatedly entering this processing block.
                    while (!token.WaitHandle.WaitOne(new TimeSpan(0, 0, 15)))
                    {
                        if (DateTime.Now - waitStartTime > this.ConsumePayloadInterval
                            || token.IsCancellationRequested
                            || !CollaborationUtil.Instance.IsCompanyInCollaboration())
                        {
                            break;
                        }
                    }

                    // Exit thread
                    if (token.IsCancellationRequested || !CollaborationUtil.Instance.IsCompanyInCollaboration())
                    {
                        break;
                    }

                    // Can't pull changeset if user isn't logged in
                    if (CollaborationUtil.Instance.IsUserLoggedIn(false, null))
                    {
                        // The finally block guarantees we release the SLA before exiting
                        // the thread even if a cancellation is received when waiting on it.
                        try
                        {
                            // Nothing to consume if the sync state is current.
                            if (!CollaborationUtil.Instance.IsSyncStateOutOfDate())
                            {
                                // Continue still runs the finally below, but with startedSLA false
                                // nothing is released.
                                continue;
                            }
                            
                            startedSLA = CollaborationUtil.Instance.StartConsumeSLA();
                            if (startedSLA)
                            {
                                ReturnValue dsStatus = CollaborationUtil.Instance.CheckDataSetStatusNoUI();
                                if (dsStatus != ReturnValue.Success)
                                {
                                    // API accessor should send errors through CallStatus
                                    if (CollaborationUtil.Instance.IsApiAccessor())
                                    {
                                        switch (dsStatus)
                                        {
                                            case ReturnValue.OpenCompanyWithLocalPurchasePricing:
                                            case ReturnValue.OpenCompanyWithClosedCollaboration:
                                            case ReturnValue.BadCompanySchemaVersion:
                                            case ReturnValue.CompanyRequiresS2SColab:
                                                // no error response reported in background
                                                break;
                                            case ReturnValue.DeviceCollaborationBackgroundTasksStopped:
                                                // fatal error need to stop collaboration background worker
                                                return;
                                        }
                                    }
                                    else
                                    {
                                        LaunchUnmanagedWindow.PostSageDriveErrorMessageHandler((int)dsStatus);
                                    }
                                }
                                else
                                {
                                    using (new InteropWrapper<IInteropCaller>("PAWPosting.dll", "PAWPosting.InteropCaller", CompanyContext.Instance.CompanyDataPath))
                                    {
                                        // Do not increment version during background work, as there's nothing to save.
                                        CollaborationUtil.Instance.ConsumeLatestChangesets(false, false, true);
                                    }
                                }
                            }
                        }
                        finally
                        {
                            // Release lock if we took it
                            if (startedSLA)
                            {
                                // Released with false here, while the outer finally uses true for
                                // one still held at exit.
                                CollaborationUtil.Instance.StopConsumeSLA(false);
                            }
                        }
                    }
                }

                return;
            }
            catch (Exception ex)
            {
                CollaborationBackOffice.WriteLogException(String.Format("Consume Payload thread failed with exception {0}", ex.Message));
                return;
            }
            finally
            {
                // An exit to the method, while holding SLA, indicates the deconstruction of this object before the SLA could be released.
                // Because we release the exit, this can only happen on forced quit/close.
                CollaborationBackOffice.WriteLogInfo(String.Format("Consume Payload thread - thread exit with token cancel = {0}", token.IsCancellationRequested));
                // Any SLA still held when the thread exits is released here, with the assert
                // logged.
                if (CollaborationUtil.Instance.HasSLA())
                {
                    CollaborationBackOffice.AssertAndLog(CollaborationUtil.Instance.HasSLA(), "Still holding SLA lock at end of Background Consume. Lock imbalance detected.");
                    CollaborationUtil.Instance.StopConsumeSLA(true);
                }
            }
        }
    }
}
