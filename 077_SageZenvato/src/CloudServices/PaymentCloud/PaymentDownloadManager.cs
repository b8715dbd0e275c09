using System;
using System.ComponentModel;
using System.Threading;
using System.Timers;
using Sage.Zenvato.Common;
using Sage.Zenvato.BusinessLogic;
using Sage.Zenvato.BusinessLogic.CreditCard;
using Sage.DALRONO.RALNONO.Framework.Common;
using Sage.Zenvato.InterOp.Managed;
using Sage.Zenvato.ConnectedBridge;

namespace Sage.Zenvato.CloudServices.PaymentCloud
{
    /// <summary>
    /// Runs payment downloads on one BackgroundWorker driven by a timer. It starts after a delay of
    /// InitialInterval, then repeats every DownloadInterval.
    /// </summary>
    public static class PaymentDownloadManager
    {
        #region Properties

        // The worker thread to process the interfaces
        private static BackgroundWorker WorkerThread { get; set; }
        private static PaymentConfig m_config;
        private static System.Timers.Timer ThreadTimer { get; set; }
        
        private static PaymentConfig Config
        {
            get
            {
                if (m_config == null)
                {
                    m_config = new PaymentConfig();
                }
                return m_config;
            }
        }

        private static bool InitialDownload { get; set; }

        #endregion

        #region Public Methods

        public static void Initialize()
        {
            // Hooks company lifecycle events. Exclusive access pauses the timer and waits for any
            // running download to finish.
            CompanyContext.Instance.SageDriveReady += StartPaymentsDownload;
            CompanyContext.Instance.CompanyClosed  += StopPaymentsDownload;
            CompanyContext.Instance.StartedExclusiveAccess += PausePaymentsDownload;
            CompanyContext.Instance.FinishedExclusiveAccess += ResumePaymentsDownload;
            
            //Activate if we have a company open (as the SageDriveReady is often sent before the subscribe code runs)
            if (CompanyContext.Instance.CompanyIsOpen)
            {
                // The ready event may already have fired before this subscription, so start
                // directly if a company is open.
                PaymentDownloadManager.StartPaymentsDownload(null, null);
            }
        }

        public static void StartPaymentsDownload(object sender, EventArgs e)
        {
            try
            {
                //in case it isn't there yet
                new BusinessLogic.CreditCard.PaymentModel().InitializeProviderPreference();
                PaymentCloudManager.InitializeCompany();
                bool canDownloadPayments = PaymentCloudManager.CanDownloadPayments();
                if (canDownloadPayments)
                {
                    PaymentCloudManager.ValidateToken(); // see if we need to refresh the api token
                    // If thread is null, start new and initial download thread
                    if (WorkerThread == null)
                    {
                        WorkerThread = new BackgroundWorker() { WorkerSupportsCancellation = true };
                        WorkerThread.DoWork += DoPaymentDownload;
                        double interval = Config.PaymentInitialInterval;
                        if (interval < 0)//-1 means disable the thread
                        {
                            // Disabled mode: everything is cleared so a later start re-reads the
                            // config.
                            m_config = null;
                            ThreadTimer = null;
                            WorkerThread = null;
                        }
                        else
                        {
                            // Minutes to milliseconds, for example 5 minutes becomes 300000. A
                            // value of 0 makes Timer throw, and that exception is caught and
                            // logged below.
                            ThreadTimer = new System.Timers.Timer(interval * 60 * 1000); // conversion required as interval is in minutes
                            ThreadTimer.Elapsed += initialTimer_Elapsed;
                            ThreadTimer.Start();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                ZenvatoErrorLog.Write(0, "Could not start payment cloud download!\n" +
                                        ex.ToString());
            }
        }

        public static void StopPaymentsDownload(object sender, EventArgs e)
        {
            if (WorkerThread != null)
            {
                // The timer stops before cancelling, so no new run can begin while waiting.
                ThreadTimer.Stop();
                CancelThreadAndWait();
                ThreadTimer.Dispose();
                m_config = null;
                ThreadTimer = null;
                WorkerThread = null;
            }
        }

        public static void PausePaymentsDownload(object sender, EventArgs e)
        {
            if (WorkerThread != null)
            {
                ThreadTimer.Enabled = false;
                CancelThreadAndWait();
            }
        }

        public static void ResumePaymentsDownload(object sender, EventArgs e)
        {
            if (WorkerThread != null)
            {
                ThreadTimer.Enabled = true;
            }
        }
        #endregion

        #region private Methods

        /// <summary>
        /// Blocks the calling thread in one-second polls until the worker ends. DoPaymentDownload
        /// checks cancellation only once, before the sync starts.
        /// </summary>
        private static void CancelThreadAndWait()
        {
            WorkerThread.CancelAsync();
            //Make sure the worker thread has completed before continuing.
            while (WorkerThread.IsBusy)
            {
                Thread.Sleep(1000);
                // pause for awhile to allow the thread to finish
            }
        }

        //Handle the first (initial) run then start a thread set for the regular download timer
        private static void initialTimer_Elapsed(object sender, ElapsedEventArgs e)
        {
            // First tick: the handler and interval are swapped so every later tick uses the
            // regular download interval.
            ThreadTimer.Stop();
            ThreadTimer.Elapsed -= initialTimer_Elapsed;
            ThreadTimer.Elapsed += timer_Elapsed;
            ThreadTimer.Interval = Config.PaymentDownloadInterval * 60 * 1000; // conversion required as interval is in minutes
            ThreadTimer.Start();
            // Set before the run so the worker does the startup-only subscription update.
            InitialDownload = true; //flag on the next call on the worker
            //start the download
            if (!WorkerThread.IsBusy)
            {
                WorkerThread.RunWorkerAsync();
            }
        }

        //run a background thread to deal with updates
        private static void timer_Elapsed(object sender, ElapsedEventArgs e)
        {
            // InitialDownload is static and shared, so a regular tick clears it even if the
            // initial run has not read it yet.
            InitialDownload = false;
            // Kick off Background Thread   
            if (!WorkerThread.IsBusy)
            {
                WorkerThread.RunWorkerAsync();
            }
        }

        //executes on the worker thread and runs the payment background download
        private static void DoPaymentDownload(Object sender, DoWorkEventArgs e)
        {
            BackgroundWorker worker = (BackgroundWorker)sender;

            //infinite loops can happen if the background process keeps getting called(by the download timer)
            ThreadTimer.Enabled = false;
            try
            {
                bool InternetConnectionExists = Win32.IsInternetConnected();
                if (InternetConnectionExists)
                {
                    //run the special update for the startup only, so Dashboard info is ready straight away
                    if (InitialDownload && Zenvato.BusinessLogic.SageNetwork.SageNetworkModel.ShouldUpdateExpiry)
                    {                       
                        ConnectedBridgeUtil.UpdateSNSubscriptions(false);
                    }

                    SingleUserAccess singleUserAccess = new SingleUserAccess(SingleUserAccess.Area.PaymentDownloadArea);
                    // The download goes ahead only if this area's single-user lock can be taken.
                    // Otherwise this tick is skipped.
                    bool singleUserAccessStarted = singleUserAccess.Start();
                    if (singleUserAccessStarted)
                    {
                        try
                        {
                            if (!worker.CancellationPending)
                            {
                                DateTime currentServerDateTime = CompanyContext.Instance.ServerLocalDateTimeExtrapolated;
                                //Last Download Attempt was several minutes ago so need to download payments
                                var lastDownload = new PaymentSystemPreferences();
                                DateTime lastDownloadCompleted = lastDownload.LastDownloadCompleted.HasValue ? lastDownload.LastDownloadCompleted.Value : DateTime.MinValue;
                                DateTime latestPaymentDate = lastDownload.LastPaymentDate.HasValue ? lastDownload.LastPaymentDate.Value : DateTime.MinValue;

                                // time period set in config file
                                if (lastDownloadCompleted.AddMinutes(Config.PaymentDownloadInterval) <= currentServerDateTime)
                                {
                                    bool validToken = false;
                                    string downloadErrorText = string.Empty;

                                    // latestPaymentDate is both the start point and an out value.
                                    // A negative count means failure, and then neither timestamp
                                    // is saved, so the next run retries from the same date.
                                    int numReceipts = PaymentCloudManager.SyncReceiptTransactionsSince(latestPaymentDate, worker, out validToken, out downloadErrorText, out latestPaymentDate);
                                    if (numReceipts >= 0)
                                    {
                                        lastDownload.LastDownloadCompleted = currentServerDateTime;
                                        lastDownload.LastPaymentDate = latestPaymentDate;
                                        lastDownload.Save();
                                        ZenvatoLogFile.Instance.ErrorFormat(LogFile.LogCategory.CloudServices, $"Payment Cloud Thread - Successfully downloaded {numReceipts} receipts");
                                    }
                                    else
                                    {
                                        ZenvatoLogFile.Instance.ErrorFormat(LogFile.LogCategory.CloudServices, $"Payment Cloud Thread - Download failed: {downloadErrorText}");
                                    }
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            ZenvatoLogFile.Instance.ErrorFormat(LogFile.LogCategory.CloudServices, $"Payment Cloud Thread - Exception on background thread: {ex}");
                        }
                        finally
                        {
                            singleUserAccess.End();
                        }
                    }
                }
            }
            finally
            {
			    //in case something makes this fall out early restart the timer
			    if (ThreadTimer != null && !worker.CancellationPending)
			    {
				    ThreadTimer.Enabled = true;
			    }
            }
        }

        #endregion
    }
}
