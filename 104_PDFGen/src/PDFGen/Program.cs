/*
 * Runs either the test command line or, for PrintPdfs Company User WorkingPath, a batch that turns
 * downloaded invoice and credit-memo attachments into PDFs. Main opens the global context, logs
 * into the company, creates the shared cancellation source cts and calls ExtractNetworkPDFs. That
 * method queues a task on a pool thread, then starts the PDF worker and the shell app on the
 * calling thread. The task waits for the shell app's message pump, then sends one job at a time to
 * the worker. After each job it blocks on manualResetEventWaitForFinish until the Finished handler
 * sets it, the idle deadline passes or cts is cancelled. Failures, timeouts and the end of the
 * list all cancel cts, and all except a bad output folder also stop the shell process.
 */
using System;
using System.IO;
using System.Threading.Tasks;
using System.Threading;
using System.Runtime.InteropServices;
using Sage.Zenvato.Network.DataCollector.Helpers;
using Sage.Zenvato.Network.DataCollector.BusinessLogic;
using Sage.Zenvato.Network.DataCollector.DataTypes;
using Sage.Zenvato.Domain;
using Sage.Zenvato.BusinessLogic;
using Sage.Zenvato.Network.DataCollector.Extensions;
using Sage.Zenvato.Common;
using Sage.Zenvato.NativeAccess;
using Sage.Zenvato.NativeAccessInit;
using Sage.Zenvato.NativeAccess.ExceptionHandling;
using System.Linq;
using Sage.DALRONO.RALNONO.Framework.DataTypes;

namespace PDFGen
{
    internal class Program
    {
        public static SynchronizationContext uiScheduler;
        static private APIGlobalContext m_currentContext;
        private const int ATTACH_PARENT_PROCESS = -1;
        /// <summary>
        /// Both locks are taken only inside the queued task, company lock first and PDF lock
        /// second. This keeps a second batch from overlapping a running one.
        /// </summary>
        static private readonly object _objectAppPDF = new object();
        static private readonly object _objectMyAppCompany = new object();
        /// <summary>
        /// Created signalled. The task resets it before each job and cs_FinishProcessingReached
        /// sets it, releasing the wait for that job.
        /// </summary>
        public static ManualResetEvent manualResetEventWaitForFinish = new ManualResetEvent(true);
        /// <summary>
        /// One source per run, created inside the company login and disposed in Main's finally. Its
        /// token goes to the worker thread and the shell app, and the task and the Failed handler
        /// cancel it to stop the whole run.
        /// </summary>
        public static DbCancellationTokenSource cts = null;
        /// <summary>
        /// Used only to tag the task's end-of-run log line with the native thread ID.
        /// </summary>
        [DllImport("kernel32.dll", EntryPoint = "GetCurrentThreadId", ExactSpelling = true)]
        public static extern UInt32  /*DWORD*/ GetCurrentThreadId();

        // P/Invoke declaration. 
        [DllImport("kernel32.dll")]
        private static extern bool AttachConsole(int dwProcessId);
        [DllImportAttribute("Kernel32.dll", EntryPoint = "SetDllDirectory", CharSet = CharSet.Unicode, SetLastError = false, CallingConvention = CallingConvention.StdCall)]
        [return: MarshalAsAttribute(UnmanagedType.Bool)]
        public static extern bool SetDllDirectory([InAttribute()] [MarshalAs(UnmanagedType.LPWStr)] System.String lpPathName);

        [STAThread]
        public static int Main(string[] args)
        {
            Program.SetDllDirectory(string.Empty); // Remove the current directory from the DLL search path

            if( args.Length >= 1 )
            {
                // Any first argument other than PrintPdfs goes to TestRunner. PrintPdfs with fewer
                // than four arguments, or no arguments at all, falls through and returns 0 without
                // doing anything.
                if (String.Equals(args[0], "PrintPdfs", StringComparison.InvariantCultureIgnoreCase) == false)
                {
                    TestRunner.HandleCommandLineParseRun(args);
                    return 0;
                }
                else if (args.Length >= 4) // Printer Mode: PrintPdfs Company User WorkingPath
                {
                    try
                    {
                        m_currentContext = new APIGlobalContext();
                        m_currentContext.Open();

                        // The company login stays open for the whole of ExtractNetworkPDFs and is
                        // disposed when it returns, on success or on -1.
                        using (new CompanyLogin(args[1], args[2]))
                        {
                            cts = new DbCancellationTokenSource();
                            // ExtractNetworkPDFs returns -1 only when starting the task, worker or
                            // shell app throws.
                            if (ExtractNetworkPDFs(args[3]) == -1)
                                return -1;
                        }

                        return 0;
                    }
                    catch (ShellAppThreadNotInitializedException ex)
                    {
                        SageNetworkLogFile.Instance.Exception(ex.ToString());
                        return -1;
                    }
                    finally
                    {
                        // Runs on every exit path, including the early return -1. Exceptions other
                        // than ShellAppThreadNotInitializedException still propagate after this
                        // cleanup.
                        m_currentContext?.Dispose();
                        m_currentContext = null;
                        if (cts != null)
                        {
                            cts.Dispose();
                            cts = null;
                        }
                    }
                }
            }
            return 0;
        }

        //Working Path is the location of the printed PDFs
        static private int ExtractNetworkPDFs(string workingPath)
        {
            // These static handlers are how the native side reports back. Finished releases the
            // wait on the current job, and Failed can cancel the whole run.
            LegacyStartup.ExitEvent += new EventHandler<LegacyStartupNotificationEventArgs>(cs_EndProcessingReached);
            LegacyStartup.StartedEvent += new EventHandler<LegacyStartupNotificationEventArgs>(cs_StartProcessingReached);
            LegacyStartup.PausedEvent += new EventHandler<LegacyStartupNotificationEventArgs>(cs_PausedProcessingReached);
            LegacyStartup.FinishedEvent += new EventHandler<LegacyStartupNotificationEventArgs>(cs_FinishProcessingReached);
            LegacyStartup.FailedEvent += new EventHandler<LegacyStartupNotificationEventArgs>(cs_FailedProcessingReached);

            try
            {
                // The task is neither awaited nor stored, so this method goes straight on to start
                // the worker and the shell app while the task waits for the message pump.
                Task.Run(() =>
                {
                    lock (_objectMyAppCompany)
                    {
                        //wait until the shell app message pump is running.
                        while (LegacyStartup.ShellAppMessagePumpRunning == false) ;

                        lock (_objectAppPDF)
                        {
                          try
                          {
                            bool timedOut = false;
                            // Built from the static attachment definition list, so the loop sees
                            // whatever the data collector has already downloaded.
                            UnprintedPDFList lstAttaches = new UnprintedPDFList(ConnectorDataSource.s_AttachmentDefinitionList);

                            FileHelper.CreateDirectory(workingPath);
                            ConnectorDataSource sageConnectorDataSource = new ConnectorDataSource(cts.Token);

                            //Loop through every Attachment that the DataCollector has downloaded.
                            foreach ( PDFKey pXe in lstAttaches.Keys)
                            {
                                // Items whose type and key fall outside the allowed transaction
                                // range are skipped without a log entry.
                                if (ConnectorDataSource.AreTransactionValuesInRange(pXe.Key.EntityDataType, pXe.Key2) == true)
                                {
                                    // Resetting before the job is handed on means a Finished event
                                    // left over from the previous job cannot release this one's
                                    // wait.
                                    manualResetEventWaitForFinish.Reset();

                                    Sage.Zenvato.NativeAccessInit.Managed_PDF_Info xMessage = null;
                                    // Only AR invoices (8) and credit memos (9) get a job, and
                                    // these values select the INV and CCM branches of the template
                                    // check. Any other type leaves xMessage null and is skipped.
                                    switch (pXe.Key.EntityDataType)
                                    {
                                        case NetworkDataTypes.AR_Invoice:
                                            {
                                                SageNetworkLogFile.Instance.Debug("Starting to print Invoice");
                                                xMessage = new Managed_PDF_Info();
                                                xMessage.JournalExType = 8;
                                            }
                                            break;
                                        case NetworkDataTypes.AR_Credit_Memo:
                                            {
                                                SageNetworkLogFile.Instance.Debug("Starting to print Credit Memo");
                                                xMessage = new Managed_PDF_Info();
                                                xMessage.JournalExType = 9;
                                            }
                                            break;
                                    }

                                    if (xMessage != null)
                                    {
                                        xMessage.s_JrnlHDR_GUID = pXe.Key2.ToString();
                                        xMessage.s_CompanyPath = Company.Instance.GetDataPath();
                                        xMessage.s_FormTemplateFileName = pXe.Key.FormTemplate;
                                        xMessage.s_Output_PDF_FileName = Path.Combine(workingPath, pXe.Key2.GetFileName());

                                        // A bad template only skips this item, since the validator
                                        // has already logged it. A bad output folder cancels the
                                        // whole run, and because the folder check rethrows, a
                                        // missing or unwritable folder usually lands in the catch
                                        // below instead.
                                        if (PDFGenValidate.ValidateFormTemplateFileNameField(xMessage))
                                        {
                                            if (PDFGenValidate.ValidatePDFFileNameField(xMessage))
                                            {
                                                PDF_Forms_Connector.ProvideWorkToPDFWorker(xMessage);

                                                // The deadline is measured from the moment the job
                                                // is handed on. For example, with PDFIdleMinutes 10,
                                                // a job started at 10:00 counts as timed out once
                                                // the clock passes 10:10.
                                                DateTime futureTime = DateTime.Now.AddMinutes(ConfigHelper.PDFIdleMinutes);

                                                // The predicate passed with 5000 to this WaitOne
                                                // form records in timedOut whether the deadline has
                                                // passed and reports true on timeout or
                                                // cancellation.
                                                manualResetEventWaitForFinish.WaitOne(() =>
                                                {
                                                    timedOut = futureTime < DateTime.Now;
                                                    return timedOut || cts.IsCancellationRequested;
                                                }, 5000);
                                            }
                                            else
                                            {
                                                SageNetworkSyncLogFile.LogSyncError(string.Format("Validation failed for GUID {0} can not process the PDF Started on {1}.", xMessage.s_JrnlHDR_GUID, DateTime.Now));
                                                cts.Cancel();
                                            }
                                        }

                                        // A plain cancellation, from the Failed handler or a
                                        // folder failure, just ends the loop. A timeout also
                                        // cancels cts itself and writes a sync error so the rest
                                        // of the run stops.
                                        if (timedOut == true || cts.IsCancellationRequested)
                                        {
                                            if (timedOut == false)
                                                break;
                                            else
                                            {
                                                cts.Cancel();
                                                SageNetworkSyncLogFile.LogSyncError("PDFGen processing pump timed out.");
                                                break;
                                            }
                                        }
                                    }
                                }
                            }

                            SageNetworkLogFile.Instance.Debug( string.Format("A thread of ID {0} Ended at {1}.", GetCurrentThreadId(), DateTime.Now ) );

                            // Cancelling after a normal end tells the worker thread and the shell
                            // app, which hold the same token, that no more jobs are coming.
                            cts.Cancel();

                            //To close the MFC Shell Application
                            new FormLink().StopPDFShellProcess();
                          }
                          catch (Exception ex)
                          {
                            // Any exception in the loop, including a rethrown folder error from
                            // the output-file check, ends the run the same way: log it, cancel the
                            // token and close the shell process.
                            SageNetworkLogFile.Instance.Exception(ex.ToString());
                            cts.Cancel();
                            new FormLink().StopPDFShellProcess();
                          }
                        }
                    }
                });

                // The worker and the shell app start only after the task is queued. The task's own
                // spin on ShellAppMessagePumpRunning makes it wait for them.
                PDF_Forms_Connector.StartPDFWorkerThread(cts.Token);

                ShellApp.StartMFCShellApp(cts.Token);

                // Main treats -1 as a failed run.
                return 1;
            }
            catch (Exception ex)
            {
                SageNetworkLogFile.Instance.Exception(ex.ToString());
                return -1;
            }
        }
        /// <summary>
        /// Logs how the shell app exited, as a debug entry for a clean shutdown and a warning
        /// otherwise. Both paths then block the raising thread for five seconds.
        /// </summary>
        static public void cs_EndProcessingReached(object sender, LegacyStartupNotificationEventArgs e)
        {
            if (e.ProcessStatus == NativeProcessorStatusState.CLEAN_UP)
            {
                SageNetworkLogFile.Instance.Debug(string.Format("An Event Type of Exit {0} was fired at {1} with state: {2}",
                                                   e.EventType,
                                                   e.TimeStamp,
                                                   NativeProcessorStatusState.CLEAN_UP));

                // For CLEAN_UP, ParseFailureType returns the shell-unloaded message.
                SageNetworkLogFile.Instance.Debug(ParseFailureType(e));

                //wait for the driver to respond before killing the thread.
                Thread.Sleep(5000);
            }
            else
            {
                SageNetworkLogFile.Instance.Warning(ParseFailureType(e));
                Thread.Sleep(5000);
            }
        }
        static public void cs_StartProcessingReached(object sender, LegacyStartupNotificationEventArgs e)
        {
            SageNetworkLogFile.Instance.Debug(string.Format("An Event Type of Start {0} was fired at {1} with state:  {2}",
                                             e.EventType,
                                             e.TimeStamp,
                                             e.ProcessStatus));

        }
        static public void cs_PausedProcessingReached(object sender, LegacyStartupNotificationEventArgs e)
        {
            SageNetworkLogFile.Instance.Debug(string.Format("An Event Type of Paused {0} was fired at {1}.",
                                              e.EventType,
                                              e.TimeStamp));
        }
        /// <summary>
        /// Setting the event is what lets the task's loop move on to the next attachment.
        /// </summary>
        static public void cs_FinishProcessingReached(object sender, LegacyStartupNotificationEventArgs e)
        {
            SageNetworkLogFile.Instance.Debug(string.Format("An Event Type of Finished {0} was fired at {1}with condition:  {2}.",
                                              e.EventType,
                                            e.TimeStamp,
                                            e.ProcessStatus));
            SageNetworkLogFile.Instance.Debug("ManualResetEvent Set - Run");

            manualResetEventWaitForFinish.Set();

            SageNetworkLogFile.Instance.Debug(ParseFailureType(e));
        }
        /// <summary>
        /// Every failure is written to the sync log. Only the five listed statuses cancel the run,
        /// wait five seconds, close the shell process and log the reason. Other statuses do not set
        /// manualResetEventWaitForFinish, so the loop keeps waiting for Finished, the deadline or a
        /// cancellation.
        /// </summary>
        static public void cs_FailedProcessingReached(object sender, LegacyStartupNotificationEventArgs e)
        {
            SageNetworkSyncLogFile.LogSyncError(string.Format("An Event Type of Failed {0} was fired at {1} for error:  {2}",
                                              e.EventType,
                                              e.TimeStamp,
                                              e.ProcessStatus));


            if( e.ProcessStatus == NativeProcessorStatusState.FILE_STORAGE_OR_SECURITY_EXCEPTION || e.ProcessStatus == NativeProcessorStatusState.CAN_NOT_OPEN_TEMPLATE_FAIL 
                        || e.ProcessStatus == NativeProcessorStatusState.CAN_NOT_FIND_TEMPLATE_ON_DISK || e.ProcessStatus == NativeProcessorStatusState.PDF_ENGINE_MISSING
                        || e.ProcessStatus == NativeProcessorStatusState.OUT_OF_MEMORY )
            {
                cts.Cancel();
                Thread.Sleep(5000);

                //To close the MFC Shell Application
                new FormLink().StopPDFShellProcess();
                
                SageNetworkSyncLogFile.LogSyncError(ParseFailureType(e));
            }

            return;
        }
        /// <summary>
        /// The checks are independent ifs, but ProcessStatus holds a single value, so at most one
        /// message is chosen. Any status not listed yields an empty string, which callers log as
        /// is.
        /// </summary>
        static private string ParseFailureType(LegacyStartupNotificationEventArgs e)
        {
            string res = string.Empty;
            if (e.ProcessStatus == NativeProcessorStatusState.FILE_STORAGE_OR_SECURITY_EXCEPTION)
            {
                res = "Disk file access or security error";
            }
            if (e.ProcessStatus == NativeProcessorStatusState.CAN_NOT_OPEN_TEMPLATE_FAIL)
            {
                res = "Form Template is being used by another user or is locked";
            }
            if (e.ProcessStatus == NativeProcessorStatusState.CAN_NOT_FIND_TEMPLATE_ON_DISK)
            {
                res = "Form Template requested can not be found";
            }
            if (e.ProcessStatus == NativeProcessorStatusState.OUT_OF_MEMORY)
            {
                res = "PDF Driver does not have enough system memory to render the number of pages requested";
            }
            if (e.ProcessStatus == NativeProcessorStatusState.PDF_ENGINE_MISSING)
            {
                res = "PDF Driver can not be initialized";
            }
            if (e.ProcessStatus == NativeProcessorStatusState.CLEAN_UP)
            {
                res = "Shell App unloaded Ok";
            }
            if (e.ProcessStatus == NativeProcessorStatusState.COMPLETED)
            {
                res = "PDF Print Job Completed";
            }

            return res;
        }

    }
}
