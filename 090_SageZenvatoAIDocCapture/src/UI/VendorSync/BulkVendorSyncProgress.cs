/*
 * Runs a progress dialog that uploads out-of-sync vendors to the remote vendor service in batches
 * on a BackgroundWorker thread, then closes itself. OnShown attaches the worker handlers and
 * starts the worker. SyncVendors blocks that worker thread on SyncAllVendorsAsync, which splits
 * the queried record numbers into batches of 100 and keeps at most five batches running under a
 * SemaphoreSlim. Each batch loads its vendors, sends the valid ones and records the returned
 * statuses through VendorSyncHelper under a shared lock. While m_processingSync is set, the user
 * cannot close the dialog; after success the completion text stays up briefly, and after a failure
 * the dialog closes at once.
 */
using Sage.DALRONO.RALNONO.Framework.Common;
using Sage.DALRONO.RALNONO.Framework.UI.Controls;
using Sage.Zenvato.AIDocCapture.VendorSync;
using Sage.Zenvato.DataTypes;
using Sage.Zenvato.UI;
using Sage.Zenvato.Common;
using Sage.Zenvato.Common.Filter;
using Sage.Zenvato.Common.Query;
using Sage.Zenvato.DataAccess.Query;
using Privolia.AIDocCapture;
using Privolia.AIDocCapture.Interfaces;
using Privolia.AIDocCapture.Model;
using Sage.Zenvato.BusinessLogic;
using Sage.Zenvato.BusinessLogic.Collections;
using Privolia.UI.Controls;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using QueryEnums = Sage.Zenvato.DataTypes.QueryEnums;

namespace Sage.Zenvato.AIDocCapture.UI.VendorSync
{
    [DialogAttribute(DialogID.BulkVendorSyncProgress)]
    public class BulkVendorSyncProgress : ZenvatoDialog
    {
        /// <summary>
        /// Maximum number of vendor record numbers in one batch and one service call; the last
        /// batch holds whatever remains.
        /// </summary>
        private const int SYNC_VENDORS_BATCH_SIZE = 100;
        /// <summary>
        /// How long, in milliseconds, the completion message stays visible before the dialog closes
        /// itself.
        /// </summary>
        private const int CLOSE_DELAY_MS = 1500;
        /// <summary>
        /// Initial count of the throttle semaphore, so no more than this many batches are in flight
        /// at once.
        /// </summary>
        private const int MAX_CONCURRENT_SYNC_BATCHES = 5;
        /// <summary>
        /// Shared by all concurrent batches so that their writes to the local sync-status records
        /// happen one batch at a time.
        /// </summary>
        private readonly object m_syncResultsLock = new object();
        /// <summary>
        /// Set just before the worker starts and cleared when it completes; the FormClosing handler
        /// reads it to refuse user closes mid-sync.
        /// </summary>
        private bool m_processingSync = false;
        /// <summary>
        /// Created lazily on first successful completion and disposed by its own tick handler, so
        /// it is null whenever no close is pending.
        /// </summary>
        private System.Windows.Forms.Timer m_closeTimer;
        /// <summary>
        /// Keeps a repeated OnShown from subscribing the worker handlers twice, which would run
        /// SyncVendors twice per start.
        /// </summary>
        private bool m_backgroundWorkerHandlersAttached;

        public BulkVendorSyncProgress()
        {
            InitializeComponent();
        }

        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            Text = ResourceManager.Instance.GetString("AIDocCapture.SyncVendors.Caption");
            m_label.Text = ResourceManager.Instance.GetString("AIDocCapture.SyncVendors.StatusMessage");

            if (!m_backgroundWorkerHandlersAttached)
            {
                m_backgroundWorker.DoWork += new System.ComponentModel.DoWorkEventHandler(SyncVendors);
                m_backgroundWorker.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(BackgroundWorker_RunWorkerCompleted);
                m_backgroundWorkerHandlersAttached = true;
            }

            // IsBusy guards against a second RunWorkerAsync while a sync is still running, which
            // BackgroundWorker would reject with an exception.
            if (!m_backgroundWorker.IsBusy)
            {
                m_processingSync = true;
                m_backgroundWorker.RunWorkerAsync();
            }
        }

        private void BackgroundWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Cleared before any Close call below or in the timer, otherwise the FormClosing
            // handler would cancel that close and show its message.
            m_processingSync = false;

            // e.Error carries the exception rethrown from SyncAllVendorsAsync, meaning at least
            // one batch faulted; the per-batch details were logged already.
            if (e.Error != null)
            {
                ZenvatoLogFile.Instance.Error(LogFile.LogCategory.ThreadPool, "Background vendor sync worker failed due to one or more batch errors.");
            }

            if (!e.Cancelled && e.Error == null)
            {
                m_label.Text = ResourceManager.Instance.GetString("AIDocCapture.SyncVendors.CompletedMessage");

                // Forces an immediate repaint so the completion text is visible for the whole
                // delay.
                m_label.Refresh();
                
                // Create and start timer to close dialog after delay
                if (m_closeTimer == null)
                {
                    m_closeTimer = new System.Windows.Forms.Timer();
                    m_closeTimer.Interval = CLOSE_DELAY_MS;
                    m_closeTimer.Tick += CloseTimer_Tick;
                }
                
                // With a 1500 ms interval, the first tick arrives about 1.5 seconds after
                // completion and closes the dialog.
                m_closeTimer.Start();
            }
            else
            {
                // On error or cancellation the dialog closes without the delay; m_processingSync
                // is already false, so the close is allowed.
                Close();
            }
        }

        private void CloseTimer_Tick(object sender, EventArgs e)
        {
            // The timer is stopped and disposed on its first tick so it fires only once.
            if (m_closeTimer != null)
            {
                m_closeTimer.Stop();
                m_closeTimer.Dispose();
                m_closeTimer = null;
            }

            // The form may already be gone by the time the tick arrives, and calling Close on a
            // disposed form would throw.
            if (!IsDisposed && IsHandleCreated)
            {
                Close();
            }
        }

        private void SyncVendors(object sender, DoWorkEventArgs e)
        {
            // Blocks the worker thread until every batch finishes, so RunWorkerCompleted fires
            // only after all uploads; any rethrown batch exception becomes e.Error.
            SyncAllVendorsAsync().GetAwaiter().GetResult();
        }

        private void VendorSyncStatus_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (m_processingSync)
            {
                // Only user and unspecified close reasons are cancelled during a sync; other
                // reasons, such as an application or system shutdown, pass through.
                if (e.CloseReason == CloseReason.UserClosing || e.CloseReason == CloseReason.None)
                {
                    // Show pop up msg that the dialog will be complete soon
                    ZenvatoMessageBox.Show(this, 0, ResourceManager.Instance.GetString("AIDocCapture.SyncVendors.OnClosingWhileSyncing"),
                        MessageBoxIcon.Asterisk, MessageBoxExButtons.OK);
                    e.Cancel = true;
                }
            }

            if (!e.Cancel)
            {
                // Handlers are removed only when the close actually goes ahead; a cancelled close
                // leaves the worker fully wired.
                m_backgroundWorker.RunWorkerCompleted -= new System.ComponentModel.RunWorkerCompletedEventHandler(BackgroundWorker_RunWorkerCompleted);
                m_backgroundWorker.DoWork -= new System.ComponentModel.DoWorkEventHandler(SyncVendors);
            }
        }

        private async Task SyncAllVendorsAsync()
        {
            List<int> vendorsToSyncRecordNumbers = GetOutOfSyncVendorRecordNumbers();
            if (vendorsToSyncRecordNumbers.Count > 0)
            {
                // The using disposes the semaphore only after WhenAll has finished, so every
                // RunThrottledBatchAsync has already released its slot.
                using (var throttle = new SemaphoreSlim(MAX_CONCURRENT_SYNC_BATCHES))
                {
                    List<Task> syncBatchTasks = await CreateBatchSyncTasksAsync(vendorsToSyncRecordNumbers, throttle);
                    try
                    {
                        // WhenAll waits for all batches even when some fail, then rethrows the
                        // first failure so that the worker reports an error.
                        await Task.WhenAll(syncBatchTasks);
                    }
                    finally
                    {
                        // Runs on success and on failure; for example, 3 batches with 1 faulted
                        // log a count of 1 before the exception continues upward.
                        var failedTasksCount = syncBatchTasks.Count(t => t.IsFaulted);
                        if (failedTasksCount > 0)
                        {
                            ZenvatoLogFile.Instance.ErrorFormat(LogFile.LogCategory.ThreadPool, "Vendor synchronization completed with {0} failed batch(es).", failedTasksCount);
                        }
                    }
                }
            }
            else
            {
                ZenvatoLogFile.Instance.Debug(LogFile.LogCategory.ThreadPool, "No vendors found for synchronization; all vendors have already been synced.");
            }
        }

        private List<int> GetOutOfSyncVendorRecordNumbers()
        {
            // Requests only the record-number column; the first column of the first result table
            // is read below.
            var querySpecification = new QuerySpecification(new List<Enum> { QueryEnums.VendorQueryProperty.RECORDNUMBER });
            querySpecification.Distinct = false;

            var dataSet = VendorOutOfSyncQLO.Instance.Execute(querySpecification);

            var vendorsToSyncRecordNumbers = new List<int>();
            // A null result or one without tables yields an empty list, which the caller treats as
            // nothing to sync.
            if (dataSet != null && dataSet.Tables.Count > 0)
            {
                foreach (DataRow row in dataSet.Tables[0].Rows)
                {
                    vendorsToSyncRecordNumbers.Add(Convert.ToInt32(row[0]));
                }
            }
            return vendorsToSyncRecordNumbers;
        }

        private async Task<List<Task>> CreateBatchSyncTasksAsync(List<int> vendorRecordNums, SemaphoreSlim throttle)
        {
            var tasks = new List<Task>();
            int batchNumber = 1;
            var batchStartIdx = 0;
            while (batchStartIdx < vendorRecordNums.Count)
            {
                // With 250 record numbers the loop produces batches of 100, 100 and 50, numbered
                // 1, 2 and 3.
                var batchSize = Math.Min(SYNC_VENDORS_BATCH_SIZE, vendorRecordNums.Count - batchStartIdx);
                var batchRecordNums = vendorRecordNums.GetRange(batchStartIdx, batchSize);

                // A slot is taken before the batch starts, so this loop itself pauses while five
                // batches are running, and resumes when one releases.
                await throttle.WaitAsync();
                tasks.Add(RunThrottledBatchAsync(throttle, batchRecordNums, batchNumber));

                batchNumber++;
                // The start index advances by the full batch size; after the short last batch it
                // passes Count, which ends the loop.
                batchStartIdx += SYNC_VENDORS_BATCH_SIZE;
            }
            return tasks;
        }

        private async Task RunThrottledBatchAsync(SemaphoreSlim throttle, List<int> vendorRecordNums, int batchNumber)
        {
            try
            {
                await SyncVendorBatchAsync(vendorRecordNums, batchNumber);
            }
            finally
            {
                // The slot is released even when the batch throws, so one failing batch does not
                // stall the remaining ones.
                throttle.Release();
            }
        }

        private async Task SyncVendorBatchAsync(List<int> vendorRecordNums, int batchNumber)
        {
            try
            {
                var aidocCustomerUniqueId = ProductFunctions.Instance.AIDocCustomerUniqueID;

                var vendors = new List<AIDoc_VendorSync>();

                var vendorsList = new VendorList();
                // Loads only the vendors whose record numbers belong to this batch, using an In
                // filter over the batch list.
                vendorsList.Filter = new PropertyFilter(Zenvato.DataTypes.PropertyEnums.VendorProperty.RECORDNUMBER, PropertyFilter.ComparisonOperator.In, vendorRecordNums);
                foreach (Vendor vendor in vendorsList)
                {
                    // Vendors without a description, a non-empty Guid or a VendorSince date are
                    // logged and left out, but the rest of the batch still uploads.
                    if (vendor.ValidateForUpload())
                    {
                        vendors.Add(VendorSyncHelper.MapToAIDCVendorSync(vendor));
                    }
                    else
                    {
                        ZenvatoLogFile.Instance.ErrorFormat(LogFile.LogCategory.ThreadPool,
                           "Vendor sync batch #{0}: vendor with record number {1} is missing required data for sync and will be skipped.",
                           batchNumber, vendor.RecordNumber);
                    }
                }

                // Make the network call
                if (vendors.Count > 0)
                {
                    var syncResults = await new PurchaseAutomationService().SyncVendors(aidocCustomerUniqueId, vendors);
                    var vendorSyncResults = VendorSyncHelper.ExtractVendorSyncResults(syncResults);

                    // Existing sync records are fetched by the vendor Guids the service returned,
                    // so the update below can choose between updating and creating.
                    var aidocVendorSyncsByGuids = VendorSyncHelper.GetAIDocVendorSyncsByGuids(vendorSyncResults.Select(r => r.VendorId).ToList());

                    lock (m_syncResultsLock)
                    {
                        // The lock keeps concurrent batches from saving status records at the same
                        // time.
                        VendorSyncHelper.UpdateVendorSyncStatuses(vendorSyncResults, aidocVendorSyncsByGuids);
                    }
                }
            }
            catch (Exception ex)
            {
                var vendorRecordNumsStr = String.Join(",", vendorRecordNums);
                // Only a ProcessingException that is thrown directly gets its FailingMessage
                // logged; a wrapped one falls to the generic message.
                if (ex is Privolia.UI.Controls.ProcessingException aidocException)
                {
                    ZenvatoLogFile.Instance.ErrorFormat(LogFile.LogCategory.ThreadPool,
                        "Vendor sync batch #{0} failed.\nReason: {1}.\nVendor record numbers: [{2}].\nException: {3}",
                        batchNumber, aidocException.FailingMessage, vendorRecordNumsStr, aidocException);
                }
                else
                {
                    ZenvatoLogFile.Instance.ErrorFormat(LogFile.LogCategory.ThreadPool,
                        "Vendor sync batch #{0} failed.\nVendor record numbers: [{1}].\nException: {2}",
                        batchNumber, vendorRecordNumsStr, ex);
                }
                // Rethrow so that the surrounding WhenAll surfaces the failure
                throw;
            }
        }

        #region Windows Form Designer generated code

        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the layout: a panel filling the form holds a marquee progress bar, which needs no
        /// progress values, and the status label. It also wires VendorSync_FormClosing.
        /// </summary>
        private void InitializeComponent()
        {
            Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo hotSpotInfo1 = new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo();
            this.m_panelSyncStatus = new System.Windows.Forms.Panel();
            this.m_progressBar = new System.Windows.Forms.ProgressBar();
            this.m_backgroundWorker = new System.ComponentModel.BackgroundWorker();
            this.m_label = new Sage.DALRONO.RALNONO.Framework.UI.Controls.SageLabel();
            this.m_panelSyncStatus.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_advisorNotificationIcon
            // 
            this.m_advisorNotificationIcon.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.m_advisorNotificationIcon.Location = new System.Drawing.Point(391, 31);
            // 
            // m_panelSyncStatus
            // 
            this.m_panelSyncStatus.Controls.Add(this.m_progressBar);
            this.m_panelSyncStatus.Controls.Add(this.m_label);
            this.m_panelSyncStatus.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_panelSyncStatus.Location = new System.Drawing.Point(0, 0);
            this.m_panelSyncStatus.Name = "m_panelSyncStatus";
            this.m_panelSyncStatus.Size = new System.Drawing.Size(609, 186);
            this.m_panelSyncStatus.TabIndex = 3;
            // 
            // m_progressBar
            // 
            this.m_progressBar.Location = new System.Drawing.Point(70, 66);
            this.m_progressBar.Name = "m_progressBar";
            this.m_progressBar.Size = new System.Drawing.Size(469, 20);
            this.m_progressBar.Style = System.Windows.Forms.ProgressBarStyle.Marquee;
            this.m_progressBar.TabIndex = 45;
            // 
            // m_label
            // 
            this.m_label.BackColor = System.Drawing.Color.Transparent;
            hotSpotInfo1.Color = null;
            hotSpotInfo1.HelpId = null;
            hotSpotInfo1.HoverColor = null;
            hotSpotInfo1.ID = null;
            hotSpotInfo1.Type = Sage.DALRONO.RALNONO.Framework.UI.Controls.Enum_HotSpotType.ADDRESS_LINE;
            hotSpotInfo1.Value = "Some Text";
            this.m_label.HotSpots = new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo[] {
        hotSpotInfo1};
            this.m_label.Location = new System.Drawing.Point(70, 97);
            this.m_label.Name = "m_label";
            this.m_label.Size = new System.Drawing.Size(469, 23);
            this.m_label.StatusString = null;
            this.m_label.TabIndex = 44;
            this.m_label.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // VendorSyncStatus
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(9F, 23F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(609, 186);
            this.Controls.Add(this.m_panelSyncStatus);
            this.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.MinimizeBox = true;
            this.Name = "VendorSyncStatus";
            this.ShowInTaskbar = true;
            this.Text = "Caption";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.VendorSyncStatus_FormClosing);
            this.Controls.SetChildIndex(this.m_panelSyncStatus, 0);
            this.Controls.SetChildIndex(this.m_advisorNotificationIcon, 0);
            this.m_panelSyncStatus.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private Panel m_panelSyncStatus;
        private SageLabel m_label;
        private System.ComponentModel.BackgroundWorker m_backgroundWorker;
        private System.Windows.Forms.ProgressBar m_progressBar;
    }

}
