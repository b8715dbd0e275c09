/*
 * Uploads queued payload files on a dedicated worker thread and keeps unsent payloads on disk
 * between sessions. Callers add (file name, properties) pairs to a blocking queue, and
 * DoPayloadUploads takes them one at a time. For each payload it runs a small state machine that
 * uploads, waits for or requests the collaboration lock, or flags a rebase. The worker ends itself
 * once the queue is empty by cancelling its own token through StopUploads. On shutdown the
 * in-flight payload and the rest of the queue can be written to an XML file.
 * ReadPayloadQueueFromFile reloads that file into the queue ahead of the next added payload,
 * unless a Rebase marker turns it into a rebase launch instead.
 */
using Sage.Collaboration;
using Sage.Collaboration.Common;
using Sage.Zenvato.BusinessLogic;
using Sage.Zenvato.Common;
using Sage.Zenvato.InterOp.Managed;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using System.Xml;
using System.Xml.Linq;

namespace Sage.Zenvato.Collaboration
{
    public class CollaborationBackgroundWorker : IDisposable
    {
        /// <summary>
        /// Pause between upload attempts in PayloadUploadHelper; it is also taken after the last
        /// failed attempt, so six soft failures in a row cost about 30 seconds.
        /// </summary>
        private static readonly TimeSpan PAYLOAD_UPLOAD_RETRY_INTERVAL = new TimeSpan(0, 0, 5);
        /// <summary>
        /// Rest taken after a run of successful uploads, once restCount passes
        /// PAYLOAD_UPLOAD_REST_COUNT.
        /// </summary>
        private static readonly TimeSpan PAYLOAD_UPLOAD_REST_INTERVAL = new TimeSpan(0, 0, 6);
        /// <summary>
        /// Poll period of the WaitingForLock and WaitingForLockRebase states while the lock is
        /// still expired.
        /// </summary>
        private static readonly TimeSpan PAYLOAD_UPLOAD_LOCK_WAIT_INTERVAL = new TimeSpan(0, 0, 2);
        /// <summary>
        /// Join limit used by StopUploads when asked to wait; on timeout the thread is only logged
        /// and its reference dropped.
        /// </summary>
        private static readonly TimeSpan PAYLOAD_UPLOAD_TERMINATE_TIMEOUT = new TimeSpan(0, 0, 60);
        /// <summary>
        /// Join limit in CompleteUploads, long because the worker may still have to upload
        /// everything left in the queue.
        /// </summary>
        private static readonly TimeSpan PAYLOAD_UPLOAD_COMPLETE_TIMEOUT = new TimeSpan(0, 30, 0);

        /// <summary>
        /// Retries after the first attempt: PayloadUploadHelper starts its counter at this plus
        /// one, giving six attempts in all.
        /// </summary>
        private const Int32 PAYLOAD_UPLOAD_RETRY_COUNT = 5;
        /// <summary>
        /// restCount must exceed this value, so the rest comes on the 51st success and the counter
        /// then restarts from zero.
        /// </summary>
        private const Int32 PAYLOAD_UPLOAD_REST_COUNT = 50;
        /// <summary>
        /// TryTake timeout; a take that times out leaves the state at NeedsPayload and the loop
        /// simply comes round again.
        /// </summary>
        private const Int32 PAYLOAD_TAKE_WAIT_INTERVAL = 1000;  // ms

        // This member variable doesn't need to be thread-safe. BackgroundWorker thread writes are ordered before its exit.
        // Read after reap of BackgroundWorker thread.
        private volatile Boolean m_activeQueue = false;

        // XML structures
        private const String XML_PAYLOAD_QUEUE_ROOT_TITLE = "Payloads";
        /// <summary>
        /// Saved file layout: a Payloads root holding Payload elements, each with a PayloadFileName
        /// child followed by one child per property key, plus any Rebase markers appended by
        /// FlagForRebase.
        /// </summary>
        private const String XML_PAYLOAD_NODE_TITLE = "Payload";
        private const String XML_REBASE_NODE_TITLE = "Rebase";
        /// <summary>
        /// DeletePayloadQueueFileAndPayloadFiles reads each Payload's first child as the file name,
        /// so writers must add this element before the properties.
        /// </summary>
        private const String XML_PAYLOAD_FILE_NAME_ELEMENT_TITLE = "PayloadFileName";

        /// <summary>
        /// Payload taken from the queue whose upload has not yet succeeded; set on take, cleared on
        /// success, and written first by SavePayloadQueue so that a stop during an upload keeps it.
        /// </summary>
        private KeyValuePair<String, Dictionary<String, Object>>? m_currentPayloadUpload = null;

        /// <summary>
        /// States of the loop in DoPayloadUploads; each pass of the loop handles exactly one state
        /// and sets the next.
        /// </summary>
        private enum State
        {
            NeedsPayload,
            UploadPayload,
            WaitingForLock,
            WaitingForLockRebase,
            LaunchRebase,
            GrabLock
        }

        public delegate void PayloadQueueCompleted();

        /// <summary>
        /// Raised on the worker thread when it finds the queue empty, just before it stops itself.
        /// </summary>
        public static event PayloadQueueCompleted PayloadQueueCompletedEvent;

        public delegate void OutOfSync();

        /// <summary>
        /// Raised after the worker has stopped and purged its queue because an upload reported
        /// unknown lock layers.
        /// </summary>
        public static event OutOfSync OutOfSyncEvent;

        private Thread WorkerThread { get; set; }
        /// <summary>
        /// Created by StartCollection; PurgePayloadQueue, CompleteUploads and Dispose dispose it
        /// and set it back to null.
        /// </summary>
        private BlockingCollection<KeyValuePair<String, Dictionary<String, Object>>> PayloadQueue { get; set; }
        /// <summary>
        /// Created with the worker thread, which receives its token; StopUploads cancels and then
        /// disposes it.
        /// </summary>
        public CancellationTokenSource CancelTokenSource { get; set; }

        public CollaborationBackgroundWorker()
        {
            this.WorkerThread = null;
            this.PayloadQueue = null;
        }

        /// <summary>
        /// Dispose purges the queue, deleting its payload files, and disposes the token source; it
        /// does not cancel or join the worker thread.
        /// </summary>
        ~CollaborationBackgroundWorker()
        {
            this.Dispose();
        }

        /// <summary>
        /// Set by the worker in its LaunchRebase state; nothing in this class clears it.
        /// </summary>
        public bool RebaseUploadRecommended { get; set; }

        //Initializes the upload Queue without starting the upload thread; can be used if startup time is critical
        public void StartCollection()
        {
            // An existing queue is kept, so payloads already collected survive a second call.
            if (this.PayloadQueue == null)
            { 
                this.PayloadQueue = new BlockingCollection<KeyValuePair<String, Dictionary<String, Object>>>();
            }

            m_activeQueue = true;
        }

        //Initializes the upload queue and upload thread
        public void StartUploads()
        {

            // The queue must exist before the thread starts, since the first state reads
            // PayloadQueue.Count.
            this.StartCollection();

            // Launch Payload upload worker thread
            if (this.WorkerThread == null)
            {

                // Only one worker is created while WorkerThread is set; because the worker clears
                // it through StopUploads when the queue empties, a later call starts a fresh
                // thread.
                this.WorkerThread = new Thread(DoPayloadUploads);
                this.WorkerThread.Name = "SageDrive_UploadPayloadThread";
                this.CancelTokenSource = new CancellationTokenSource();
                this.WorkerThread.Start(this.CancelTokenSource.Token);
            }
        }

        //Awaits the completion of the current upload before terminating the upload thread
        public void StopUploads(Boolean waitOnThread = false)
        {
            if (this.WorkerThread != null)
            {
                // Cancelling first makes the worker's waits and TryTake return early so that Join
                // can finish.
                this.CancelTokenSource.Cancel();

                // The worker calls StopUploads(false) from its own thread, so that path never
                // joins the calling thread.
                if (waitOnThread && !this.WorkerThread.Join(PAYLOAD_UPLOAD_TERMINATE_TIMEOUT))
                {
                    CollaborationBackOffice.WriteLogError("Payload Upload Thread - Failed StopUploads() wait for stop");
                }

                this.WorkerThread = null;
            }

            if (this.CancelTokenSource != null)
            {
                this.CancelTokenSource.Dispose();
                this.CancelTokenSource = null;
            }
        }

        //Terminates the current upload thread and destroys the upload queue
        public void TerminateUploads()
        {
            // Cleared first so AddPayloadToQueue stops adding while the worker is stopped and the
            // queued files are deleted.
            m_activeQueue = false;
            this.StopUploads(true);
            this.PurgePayloadQueue();
        }

        //Awaits the completion of the upload thread, Saves the remaining Queue and destroys the Upload Queue
        public void StopPayloadUploadAndSaveUploadQueue()
        {
            // Stopping and joining first keeps the worker from taking payloads or changing
            // m_currentPayloadUpload while they are being saved.
            this.StopUploads(true);
            this.SavePayloadQueue();
        }

        //Indicates there are no more uploads in the queue now, but the Upload thread is still running or exiting
        public Boolean IsWorkerThreadCompleting()
        {
            // True from the CompleteAdding call in CompleteUploads until the queue is disposed and
            // set to null.
            return ((this.PayloadQueue != null) && (this.PayloadQueue.IsAddingCompleted));
        }

        //Awaits the completion of the current upload queue and upload thread
        public void CompleteUploads()
        {
            m_activeQueue = false;
            // Copied to a local because the worker clears WorkerThread itself through StopUploads
            // when it finds the queue empty.
            Thread workerThread = this.WorkerThread;
            if (workerThread != null)
            {
                // Wait for Background worker to finish queue
                this.PayloadQueue.CompleteAdding();

                // The notice stays on screen for the whole Join, which can last up to 30 minutes
                // while the remaining payloads upload.
                using (var waitingDialog = new ProcessingPayloadsNotice())
                {
                    waitingDialog.Show();
                    waitingDialog.Refresh();

                    if (!workerThread.Join(PAYLOAD_UPLOAD_COMPLETE_TIMEOUT))
                    {
                        CollaborationBackOffice.WriteLogError("Payload Upload Thread - Failed CompleteUploads() wait for stop");
                    }

                    waitingDialog.Close();
                }

                // Stop upload freelancing
                this.WorkerThread = null;
            }

            //This throw should never actually happen, since the wait on the thread would have waited to de-queue the rest if not completed
            if ((this.PayloadQueue != null) && (this.PayloadQueue.Count > 0))
            {
                // Example: three payloads still queued give the message "3 Payloads lost while
                // closing company."; the queue is disposed first so a later StartCollection builds
                // a new one.
                int payloadsLost = this.PayloadQueue.Count;
                this.PayloadQueue.Dispose();
                this.PayloadQueue = null;
                throw new InvalidOperationException(String.Format("{0} Payloads lost while closing company.", payloadsLost));
            }

            if (this.PayloadQueue != null)
            {
                this.PayloadQueue.Dispose();
                this.PayloadQueue = null;
            }

            if (this.CancelTokenSource != null)
            {
                this.CancelTokenSource.Dispose();
                this.CancelTokenSource = null;
            }
        }

        /// <summary>
        /// Asserts the two required properties, then loads any payloads saved in the XML file so
        /// they are queued ahead of this one; when m_activeQueue is false this method neither
        /// queues nor saves the payload.
        /// </summary>
        public void AddPayloadToQueue(String payloadFileName, Dictionary<String, Object> properties)
        {
            // Sanity check this has all the required properties for a "complete" payload
            CollaborationBackOffice.AssertAndLog(
                properties.ContainsKey(CollaborationConstants.Property_PayloadType) && properties.ContainsKey(CollaborationConstants.Property_Checksum));

            // If closing the company, only queue payloads. Do not upload.
            if (m_activeQueue)
            {
                // Check if there are more payloads to process!
                ReadPayloadQueueFromFile();
                PayloadQueue.Add(new KeyValuePair<String, Dictionary<String, Object>>(payloadFileName, properties));
            }
        }

        /// <summary>
        /// Deletes the files of any still-queued payloads through PurgePayloadQueue, then releases
        /// the token source and cancels finalization.
        /// </summary>
        public void Dispose()
        {
            this.PurgePayloadQueue();

            if (this.CancelTokenSource != null)
            {
                this.CancelTokenSource.Dispose();
                this.CancelTokenSource = null;
            }

            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// True from StartUploads until StopUploads or CompleteUploads clears the thread reference.
        /// </summary>
        public Boolean IsPayloadBackgroundWorkerActive()
        {
            return (this.WorkerThread != null);
        }

        #region Thread Functions

        // Trigger thread on Load()
        private void DoPayloadUploads(Object obj)
        {
            CancellationToken token = (CancellationToken)obj;
            bool liveLock = false;  // All by itself, this variable does not need to be volatile or interlocked because no other thread changes its value.
            // Counts lock requests that have failed since the last successful one.
            int lockSpinCount = 0;

            try
            {
                CollaborationBackOffice.WriteLogInfo("Payload Upload thread - thread start");

                int restCount = 0;
                var state = State.NeedsPayload;

                while (!token.IsCancellationRequested)
                {
                    switch (state)
                    {
                        case State.NeedsPayload:

                            // Is queue empty?
                            if (PayloadQueue.Count == 0)
                            {
                                // An empty queue fires the completed event and ends the thread, so
                                // later adds wait in the queue until StartUploads starts a new
                                // worker.
                                if (PayloadQueueCompletedEvent != null)
                                {
                                    PayloadQueueCompletedEvent();
                                }

                                // If this exit is for process close or stop, regardless of PayloadQueue add complete, stop the worker. Wake up any waiting threads.
                                StopUploads(false);
                                return;
                            }

                            if (PayloadQueue.IsCompleted)
                            {
                                // Only happens when we're exiting a company and we purged the queue. Don't accept last minute adds.
                                return;
                            }

                            KeyValuePair<String, Dictionary<String, Object>> payload;
                            // TryTake waits up to one second and throws OperationCanceledException
                            // if the token is cancelled during the wait; the outer catch ends the
                            // thread quietly.
                            if (PayloadQueue.TryTake(out payload, PAYLOAD_TAKE_WAIT_INTERVAL, token))
                            {
                                m_currentPayloadUpload = payload;
                                state = State.UploadPayload;
                            }
                            break;

                        case State.UploadPayload:

                            // The lock is checked before every attempt; on expiry
                            // m_currentPayloadUpload stays set and the same payload is retried
                            // after the wait.
                            if (CollaborationUtil.Instance.IsLockExpired(1))
                            {
                                state = State.WaitingForLock;
                                CollaborationBackOffice.WriteLogWarn("Payload Upload thread - entering wait for lock");
                                break;  // Let state switch catch new state
                            }

                            // Soft failures are retried inside the helper, so any result other
                            // than SoftFail arrives here after the first attempt that gives one.
                            var payload_ret = PayloadUploadHelper(m_currentPayloadUpload.Value.Key, m_currentPayloadUpload.Value.Value, token);
                            if (payload_ret == PayloadUploadReturn.Succeed)
                            {

                                restCount++;

                                m_currentPayloadUpload = null;

                                // Example: restCount reaches 51 on the 51st success, the thread
                                // waits 6 seconds or until cancelled, and counting starts again
                                // from zero.
                                if (restCount > PAYLOAD_UPLOAD_REST_COUNT)
                                {
                                    restCount = 0;

                                    // Resting upload payload thread to ensure we're not too aggressively uploading...
                                    token.WaitHandle.WaitOne(PAYLOAD_UPLOAD_REST_INTERVAL);
                                }

                                state = State.NeedsPayload;
                            }
                            else if (payload_ret == PayloadUploadReturn.SoftFail_MasterRebaseOngoing) // Why did the Payload upload fail?  Invalid lock type?
                            {
                                state = State.WaitingForLock;
                                CollaborationBackOffice.WriteLogWarn("Entering wait for lock.");
                                break;

                            }
                            else if (payload_ret == PayloadUploadReturn.UnknownLockLayers)
                            {
                                // Ends the thread: TriggerOutOfSync stops uploads, deletes the
                                // queued payload files and raises OutOfSyncEvent.
                                TriggerOutOfSync();
                                return;
                            }
                            else
                            {
                                // Hard fail and soft failed with lock expired

                                // Is lock still valid?
                                if (CollaborationUtil.Instance.IsLockExpired(1))
                                {
                                    // Are we waiting for rebase?
                                    state = (payload_ret == PayloadUploadReturn.HardFail ? State.WaitingForLockRebase : State.WaitingForLock);
                                    CollaborationBackOffice.WriteLogWarn("Payload Upload thread - entering wait for lock");
                                }
                                else
                                {
                                    // An expired lock sends HardFail to WaitingForLockRebase and
                                    // SoftFail to WaitingForLock; with the lock still valid,
                                    // either result goes to LaunchRebase, which flags a rebase and
                                    // returns to NeedsPayload.
                                    state = State.LaunchRebase;
                                    CollaborationBackOffice.WriteLogWarn("Payload Upload thread - launching rebase");
                                }

                            }

                            break;

                        case State.WaitingForLock:
                        case State.WaitingForLockRebase:

                            // Holding no lock at all, as opposed to holding an expired one, sends
                            // the thread to GrabLock.
                            if (!CollaborationUtil.Instance.HasLock())
                            {
                                state = State.GrabLock;
                                break;
                            }

                            // Returns early when the token is cancelled, which the next check
                            // turns into a thread exit.
                            token.WaitHandle.WaitOne(PAYLOAD_UPLOAD_LOCK_WAIT_INTERVAL);

                            if (token.IsCancellationRequested)
                            {
                                // Exit thread
                                return;
                            }
                            else
                            {
                                // Still waiting for master or rebase

                                if (CollaborationUtil.Instance.IsLockExpired(1))
                                {
                                    // Both wait states share this code: the rebase state is kept
                                    // through each 2-second poll while the lock stays expired;
                                    // once it is valid, WaitingForLockRebase goes to LaunchRebase
                                    // and WaitingForLock goes back to UploadPayload.
                                    state = (state == State.WaitingForLockRebase ? State.WaitingForLockRebase : State.WaitingForLock);
                                }
                                else
                                {
                                    state = (state == State.WaitingForLockRebase ? State.LaunchRebase : State.UploadPayload);
                                }
                            }

                            break;

                        case State.GrabLock:

                            // If this assert shows up in practice, its due to database mismatch between backoffice and front end.
                            CollaborationBackOffice.AssertAndLog(false, "Lock released before payloads were finished uploading. This indicates a lock imbalance that should be investigated.");

                            // Grab lock
                            if (CollaborationUtil.Instance.RequestLock(1, CollaborationLockLayer.InnerLayerLock, false))
                            {
                                state = State.UploadPayload;
                                liveLock = true;
                                lockSpinCount = 0;
                            }
                            else
                            {
                                // If we can't grab the lock, just rest and come back around
                                // Note that cancellation doesn't require lock releasing by the canceling thread.
                                token.WaitHandle.WaitOne(5 * 1000 /* ms */);
                                // Each failure waits 5 seconds; lockSpinCount is reset only by a
                                // successful request, so the third and every later failure in a
                                // row raises the lock-lost event.
                                lockSpinCount++;

                                const int LOCK_SPIN_COUNT_LIMIT = 3; // Based on an estimate of 15 seconds and our pattern of 5 second attempts
                                if (lockSpinCount >= LOCK_SPIN_COUNT_LIMIT)
                                {
                                    LockRefreshWorker.TriggerLockLostEvent();
                                }
                            }

                            break;

                        case State.LaunchRebase:

                            // Only a flag is set here; the thread itself runs no rebase and goes
                            // on to the next payload.
                            RebaseUploadRecommended = true;
                            state = State.NeedsPayload;

                            break;
                    }
                }

                // Reached when the loop sees the token cancelled at the top of a pass.
                return;
            }
            catch (OperationCanceledException)
            {
                // Note that operation cancelled event doesn't guarantee the thread has exited.
                return;
            }
            catch (Exception ex)
            {
                // Only the exception message is logged, and the thread ends.
                CollaborationBackOffice.WriteLogException(String.Format("Payload Upload thread failed with exception {0}", ex.Message));
                return;
            }
            finally
            {
                // liveLock is set only when this thread took the lock in GrabLock, so a lock
                // obtained elsewhere is not released here.
                if (liveLock)
                {
                    // Release m_gateLock if we hold it while exiting the thread
                    CollaborationUtil.Instance.ReleaseLock(1, CollaborationLockLayer.InnerLayerLock);
                }
                CollaborationBackOffice.WriteLogInfo(String.Format("Payload Upload thread - thread exit with token cancel = {0}", token.IsCancellationRequested));
            }
        }
        #endregion

        /// <summary>
        /// Called from the worker thread when an upload reports unknown lock layers; the queue is
        /// purged before subscribers are notified.
        /// </summary>
        private void TriggerOutOfSync()
        {
            TerminateUploads();
            OutOfSyncEvent?.Invoke();
        }
        /// <summary>
        /// Uploads one payload with retries: any result other than SoftFail is returned at once,
        /// and SoftFail is tried again every 5 seconds for up to six attempts or until
        /// cancellation.
        /// </summary>
        private PayloadUploadReturn PayloadUploadHelper(String payloadFileName, Dictionary<String, Object> properties, CancellationToken token)
        {
            int retryCount = PAYLOAD_UPLOAD_RETRY_COUNT + 1;

            do
            {
                PayloadUploadReturn ret = CollaborationUtil.Instance.UploadPayload(payloadFileName, properties);

                if (ret != PayloadUploadReturn.SoftFail)
                {
                    return ret;
                }

                // Logs the remaining retries, 5 after the first failure down to 1; the final
                // failed attempt logs nothing here.
                if (retryCount > 1)
                {
                    CollaborationBackOffice.WriteLogInfo(string.Format("Payload Upload thread - failed upload, will retry {0} times", retryCount - 1));
                }

                // The wait also follows the last attempt and returns early on cancellation, after
                // which the loop condition ends the retries.
                token.WaitHandle.WaitOne(PAYLOAD_UPLOAD_RETRY_INTERVAL);

            } while (--retryCount > 0 && !token.IsCancellationRequested);

            CollaborationBackOffice.WriteLogWarn("Payload Upload thread - failed upload after all retries");
            // Returned both after all attempts fail and when cancellation cut the retries short.
            return PayloadUploadReturn.SoftFail;
        }

        //Pops all Spooled Payloads From the PayloadQueue, removing the Payload Files
        public void PurgePayloadQueue()
        {
            // Drains with Take until Count is zero, deleting each payload's file if it still
            // exists, then disposes the queue and sets it to null; with no queue nothing happens.
            if (this.PayloadQueue != null)
            {
                while (this.PayloadQueue.Count > 0)
                {
                    var payload = this.PayloadQueue.Take();
                    var payloadFileName = payload.Key;
                    if (File.Exists(payloadFileName))
                    {
                        File.Delete(payloadFileName);
                    }
                }

                this.PayloadQueue.Dispose();
                this.PayloadQueue = null;
            }
        }

        //Saves the existing Queue so the Queue can be restored on next Get Latest
        private void SavePayloadQueue()
        {
            // Write currently uploading payload first
            if (m_currentPayloadUpload != null)
            {
                // The in-flight payload is written before the queue so it stays first when the
                // file is read back.
                CreatePayloadsFile();
                WriteCurrentUploadingPaylodToFile();
                m_currentPayloadUpload = null;
            }

            if ((this.PayloadQueue != null) && (this.PayloadQueue.Count > 0))
            {
                // CreatePayloadsFile writes an empty root only when the file is missing, so
                // existing entries such as a Rebase marker are kept and the new Payload elements
                // are appended after them.
                CreatePayloadsFile();
                WritePayloadQueueToFile();
            }
        }

        /// <summary>
        /// Appends a Rebase marker to the saved queue file, creating the file if needed; the next
        /// ReadPayloadQueueFromFile then deletes the saved payloads and launches a rebase instead
        /// of queuing them.
        /// </summary>
        public void FlagForRebase()
        {
            CreatePayloadsFile();
            XDocument payloadDocument = XDocument.Load(CollaborationConstants.PayloadQueueFilePath);
            XElement rebaseElement = new XElement(XML_REBASE_NODE_TITLE);
            payloadDocument.Element(XML_PAYLOAD_QUEUE_ROOT_TITLE).Add(rebaseElement);
            payloadDocument.Save(CollaborationConstants.PayloadQueueFilePath);
        }

        #region Queue XML Disk Interaction

        private void CreatePayloadsFile()
        {
           // An existing file is left untouched so its entries are preserved.
           if (!File.Exists(CollaborationConstants.PayloadQueueFilePath))
            {
                XmlWriter insertWriter = CreateWriter();

                // Start the document...
                insertWriter.WriteStartDocument();
                // Writes an empty Payloads root, which later XDocument loads look up by name.
                insertWriter.WriteStartElement(XML_PAYLOAD_QUEUE_ROOT_TITLE);
                insertWriter.WriteEndElement();
                insertWriter.WriteEndDocument();
                insertWriter.Flush();
                insertWriter.Close();
            }
        }

        /// <summary>
        /// Opens a writer on the queue file with tab indentation and no XML declaration.
        /// </summary>
        private XmlWriter CreateWriter()
        {
            XmlWriterSettings XmlSettings = new XmlWriterSettings();
            XmlSettings.Indent = true;
            XmlSettings.IndentChars = "\t";
            XmlSettings.OmitXmlDeclaration = true;

            return XmlWriter.Create(CollaborationConstants.PayloadQueueFilePath, XmlSettings);
        }

        private void WritePayloadQueueToFile()
        {
            XDocument payloadDocument = XDocument.Load(CollaborationConstants.PayloadQueueFilePath);

            while (this.PayloadQueue.Count > 0)
            {
                // Take removes each payload from the queue as it is written, so the queue is empty
                // afterwards.
                KeyValuePair<String, Dictionary<String, Object>>? payload = this.PayloadQueue.Take();

                XElement payloadElement = new XElement(XML_PAYLOAD_NODE_TITLE);
                payloadElement.Add(new XElement(XML_PAYLOAD_FILE_NAME_ELEMENT_TITLE, payload.Value.Key));
                foreach (KeyValuePair<String, Object> value in payload.Value.Value)
                {
                    // Each property becomes a child element named by its key and holding its
                    // ToString text, so keys must be valid XML names and values come back as
                    // strings on reload.
                    payloadElement.Add(new XElement(value.Key, value.Value.ToString()));
                }
                payloadDocument.Element(XML_PAYLOAD_QUEUE_ROOT_TITLE).Add(payloadElement);
            }

            payloadDocument.Save(CollaborationConstants.PayloadQueueFilePath);
        }

        private void WriteCurrentUploadingPaylodToFile()
        {
            XDocument payloadDocument = XDocument.Load(CollaborationConstants.PayloadQueueFilePath);
            XElement payloadElement = new XElement(XML_PAYLOAD_NODE_TITLE);
            payloadElement.Add(new XElement(XML_PAYLOAD_FILE_NAME_ELEMENT_TITLE, m_currentPayloadUpload.Value.Key));
            foreach (KeyValuePair<String, Object> value in m_currentPayloadUpload.Value.Value)
            {
                payloadElement.Add(new XElement(value.Key, value.Value.ToString()));
            }
            payloadDocument.Element(XML_PAYLOAD_QUEUE_ROOT_TITLE).Add(payloadElement);

            payloadDocument.Save(CollaborationConstants.PayloadQueueFilePath);
        }

        /// <summary>
        /// Returns true when the file is missing, holds a Rebase marker, or is reloaded in full; on
        /// any exception it logs, deletes the saved files and returns false.
        /// </summary>
        public Boolean ReadPayloadQueueFromFile()
        {
            Boolean ret = false;

            try
            {
                // First does the payload queue exist?
                if (File.Exists(CollaborationConstants.PayloadQueueFilePath))
                {

                    XmlDocument payloadDocument = new XmlDocument();
                    payloadDocument.Load(CollaborationConstants.PayloadQueueFilePath);

                    XmlElement root = payloadDocument.DocumentElement;

                    // Are we normal start or rebase start?
                    if (root.SelectNodes(XML_REBASE_NODE_TITLE).Count > 0)
                    {
                        // Delete old files
                        DeletePayloadQueueFileAndPayloadFiles();

                        // Launch rebase
                        LaunchUnmanagedWindow.SendSageDriveRebase();
                    }
                    else
                    {

                        // Only PayloadType, Checksum, PBytes and Compress are restored, so other
                        // saved properties are dropped; if any of the four is missing,
                        // KeyNotFoundException sends control to the catch below.
                        foreach (XmlNode payloadNode in root.SelectNodes(XML_PAYLOAD_NODE_TITLE))
                        {
                            XmlNodeList payloadNodeAttributes = payloadNode.ChildNodes;
                            Dictionary<String, String> nodeValues = new Dictionary<String, String>();
                            foreach (XmlNode propertyNode in payloadNodeAttributes)
                            {
                                // An element with no text has no FirstChild and throws here, and a
                                // repeated element name makes Add throw; both end in the catch.
                                nodeValues.Add(propertyNode.Name, propertyNode.FirstChild.Value);
                            }

                            // Create dictionary for persisting payloads
                            Dictionary<String, Object> properties = new Dictionary<String, Object>();
                            properties.Add(CollaborationConstants.Property_PayloadType, nodeValues[CollaborationConstants.Property_PayloadType]);
                            properties.Add(CollaborationConstants.Property_Checksum, nodeValues[CollaborationConstants.Property_Checksum]);
                            properties.Add(CollaborationConstants.Property_PBytes, nodeValues[CollaborationConstants.Property_PBytes]);
                            properties.Add(CollaborationConstants.Property_Compressed, nodeValues[CollaborationConstants.Property_Compressed]);

                            KeyValuePair<String, Dictionary<String, Object>> payload = new KeyValuePair<String, Dictionary<String, Object>>(nodeValues[XML_PAYLOAD_FILE_NAME_ELEMENT_TITLE], properties);
                            // Payloads are queued in file order, so the saved in-flight payload is
                            // uploaded first.
                            PayloadQueue.Add(payload);
                        }

                        // The file is removed after loading so the same payloads are not queued
                        // again on the next call.
                        DeletePayloadQueueFile();
                    }
                }

                ret = true;
            }
            catch (Exception ex)
            {
                CollaborationBackOffice.WriteLogException(String.Format("Reading PayloadQueue.xml failed with exception {0}", ex.Message));
                try
                {
                    // If the file cannot even be parsed for cleanup, only the queue file itself is
                    // deleted.
                    DeletePayloadQueueFileAndPayloadFiles();
                }
                catch (Exception)
                {
                    DeletePayloadQueueFile();
                }
            }

            return ret;
        }

        public void DeletePayloadQueueFileAndPayloadFiles()
        {
            // Deletes each listed payload file that still exists and then the queue file; Rebase
            // markers are ignored by the Payload selection.
            if (File.Exists(CollaborationConstants.PayloadQueueFilePath))
            {
                XmlDocument payloadDocument = new XmlDocument();
                payloadDocument.Load(CollaborationConstants.PayloadQueueFilePath);

                foreach (XmlNode payloadNode in payloadDocument.DocumentElement.SelectNodes(XML_PAYLOAD_NODE_TITLE))
                {
                    XmlNodeList payloadNodeAttributes = payloadNode.ChildNodes;
                    // Relies on PayloadFileName being written as the first child of every Payload
                    // element.
                    if (File.Exists(payloadNodeAttributes[0].FirstChild.Value))
                    {
                        File.Delete(payloadNodeAttributes[0].FirstChild.Value);
                    }
                }

                File.Delete(CollaborationConstants.PayloadQueueFilePath);
            }
        }

        private void DeletePayloadQueueFile()
        {
            // Removes only the queue file, leaving payload files on disk.
            if (File.Exists(CollaborationConstants.PayloadQueueFilePath))
            {
                File.Delete(CollaborationConstants.PayloadQueueFilePath);
            }
        }

        #endregion
    }
}
