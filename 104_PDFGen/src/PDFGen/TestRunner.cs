/*
 * Parses command-line options into static fields, then runs one of two PDF generation modes on top
 * of the shell message pump. DoSingle sends one journal GUID, with a template and an output file,
 * to the PDF worker. DoMulti asks UnitTestHelpers to pick successive journals of a company and
 * sends them one by one. Both modes hook handlers onto LegacyStartup's events, start the PDF
 * worker and then the shell on the calling thread with one cancellation token, and feed work from
 * a background task that waits for the shell's pump flag. A shared ManualResetEvent paces that
 * task: it is Reset before each job and Set by the Finished or Failed handler.
 */
using Sage.Zenvato.NativeAccess;
using Sage.Zenvato.NativeAccessInit;
using System;
using System.Runtime.InteropServices;
using System.Threading;
using System.Threading.Tasks;
using System.Diagnostics;
using Sage.Zenvato.Domain;
using System.Diagnostics.Eventing.Reader;

namespace PDFGen
{
    class TestRunner
    {
        /// <summary>
        /// Passed to AttachConsole so console output goes to the console of the process that
        /// launched this one.
        /// </summary>
        private const int ATTACH_PARENT_PROCESS = -1;

        #region GetCurrentThreadId
        /// <summary>
        /// The native thread id appears only in log lines, to show which thread a loop pass ran on.
        /// </summary>
        [DllImport("kernel32.dll")]
        public static extern uint GetCurrentThreadId();
        #endregion



        #region AttachConsole
        [DllImport("kernel32.dll")]
        private static extern bool AttachConsole(int dwProcessId);
        #endregion


/// <summary>
/// Starts signalled. Each job Resets it before sending work, and the Finished or Failed handler
/// Sets it, so a waiting loop resumes only after the current PDF job reports back. Both modes share
/// it.
/// </summary>
public static System.Threading.ManualResetEvent manualResetEventWaitForTestFinish
    = new System.Threading.ManualResetEvent(initialState: true);


#region handle command line args
/// <summary>
/// Prints the argument that triggered it, followed by the option list. Only the help option returns
/// after this. An unknown option is reported and parsing continues with the next argument.
/// </summary>
private static void show_usage(string arg)
        {
            Console.WriteLine($"Entered: {arg}  \n\n" +
                $"Options:\n" +
                $"\t-h, \t--help\t Show this help message\n" +
                $"\t-p, \t--path\t Path\n" +
                $"\t-t, \t--template\t Form Template\n" +
                $"\t-f, \t--filename\t Output filename\n" +
                $"\t-s, \t--server\t Server\n" +
                $"\t-d, \t--dbname\t DB Name\n" +
                $"\t-g, \t--guid\t GUID\n" +
                $"\t-n, \t--name\t Company Name\n" +
                $"\t-c, \t--code\t Flavor Code ex: PPTX = 11 PPA=3\n" +
                $"\t-m, \t--max\t Max Number to Process\n" +
                $"\t-j, \t--jrnlEx\t Journal EX Type\n" +
                $"\n");

        }


        /// <summary>
        /// Returns -1 for no arguments or for help, 0 when the options complete neither mode, and
        /// otherwise the chosen mode's result after a key press. An option given as the last
        /// argument, with no value after it, is ignored and its default is kept.
        /// </summary>
        public static int HandleCommandLineParseRun(string[] args)
        {
            int result = -1;


            // The result is not checked, so the method goes on whether or not a parent console was
            // attached.
            AttachConsole(ATTACH_PARENT_PROCESS);

            // number drives only the echo of the arguments and the final check for whether any
            // were given.
            int number = ((args == null) ? 0 : args.Length);
            Console.WriteLine("You specified {0} arguments:", number);

            for (int i = 0; i < number; i++)
            {
                Console.WriteLine("  {0}", args[i]);
            }


            // Each option that takes a value moves i past that value with ++i, so a value is never
            // parsed as an option. Example: "-t A.FRM -f out.pdf" sets the template and the file
            // name in two passes.
            for (int i = 0; i < args.Length; i++)
            {
                if ((args[i] == "-h") || (args[i] == "--help"))
                {
                    show_usage(args[i]);
                    return -1;
                }
                else if ((args[i] == "-p") || (args[i] == "--path"))
                {
                    if (i + 1 < args.Length)
                    {
                        sCompanyPath = args[++i];
                        Console.WriteLine("Using path  : " + sCompanyPath);
                    }
                }
                else if ((args[i] == "-t") || (args[i] == "--template"))
                {
                    if (i + 1 < args.Length)
                    {
                        sFormTemplate = args[++i];
                        Console.WriteLine("Using template  : " + sFormTemplate);
                    }
                }
                else if ((args[i] == "-f") || (args[i] == "--filename"))
                {
                    if (i + 1 < args.Length)
                    {
                        sFormFileName = args[++i];
                        Console.WriteLine("Using PDF Filename  : " + sFormFileName);
                    }
                }
                else if ((args[i] == "-s") || (args[i] == "--server"))
                {
                    if (i + 1 < args.Length)
                    {
                        sServer = args[++i];
                        Console.WriteLine("Using Server  : " + sServer);
                    }
                }
                else if ((args[i] == "-d") || (args[i] == "--dbname"))
                {
                    if (i + 1 < args.Length)
                    {
                        sDB_Name = args[++i];
                        Console.WriteLine("Using DB Name  : " + sDB_Name);
                    }
                }
                else if ((args[i] == "-g") || (args[i] == "--guid"))
                {
                    if (i + 1 < args.Length)
                    {
                        sInvGUID = args[++i];
                        Console.WriteLine("Using GUID  : " + sInvGUID);
                    }
                }
                else if ((args[i] == "-n") || (args[i] == "--name"))
                {
                    if (i + 1 < args.Length)
                    {
                        sCompanyName = args[++i];
                        Console.WriteLine("Using Company Name  : " + sCompanyName);
                    }
                }
                else if ((args[i] == "-c") || (args[i] == "--code"))
                {
                    if (i + 1 < args.Length)
                    {
                        // Kept as text. In multi mode, UnitTestHelpers uses it to pick the company
                        // database whose flavor code matches.
                        s_Flavor = args[++i];
                        Console.WriteLine("Using Flavor Code  : " + s_Flavor);
                    }
                }
                else if ((args[i] == "-m") || (args[i] == "--max"))
                {
                    if (i + 1 < args.Length)
                    {
                        // Parsed as a number only in DoMulti, where -1 means no limit on the job
                        // count.
                        s_matching_FilterNextInvoice = args[++i];
                        Console.WriteLine("Using Max Count  : " + s_matching_FilterNextInvoice);
                    }
                }
                else if ((args[i] == "-j") || (args[i] == "--jrnlEx"))
                {
                    if (i + 1 < args.Length)
                    {
                        s_JrnlExType = args[++i];
                        Console.WriteLine("Using JournalExType  : " + s_JrnlExType);
                    }
                }
                else
                {
                    show_usage(args[i]);
                }
            }

            // The single-job set is checked first, so DoSingle wins when both sets are complete.
            // The flavor and journal type defaults are non-empty, so giving only -n is enough to
            // reach DoMulti.
            if (number != 0)
            {
                if ((sInvGUID != string.Empty) && sCompanyPath != string.Empty && sFormTemplate != string.Empty && sFormFileName != string.Empty)
                {
                    Console.WriteLine("Using arguments GUID  : \n" + sInvGUID);
                    Console.WriteLine("Using path  : \n" + sCompanyPath);
                    Console.WriteLine("Using template  : \n" + sFormTemplate);
                    Console.WriteLine("Using PDF Filename  : \n" + sFormFileName);


                    result = DoSingle();

                    Console.WriteLine("Press any key to exit...");
                    // Waits for a key before returning, so the output stays on screen.
                    Console.ReadKey();
                    return result;

                }
                if ((sCompanyName != string.Empty) && s_Flavor != string.Empty && s_JrnlExType != string.Empty)
                {
                    Console.WriteLine("Using Company Name  : " + sCompanyName);
                    Console.WriteLine("Using Flavor Code  : " + s_Flavor);
                    result = DoMulti();
                    Console.WriteLine("Press any key to exit...");
                    Console.ReadKey();
                    return result;

                }
                else
                {
                    // Returns 0 here, which tells this case apart from the -1 of help or no
                    // arguments.
                    Console.WriteLine("Minimum arguments required: (GUID, Path, Template and Filename) or (Company Name and Flavor) \n");
                    return 0;
                }
            }
            else
            {
                return result;
            }
        }
        #endregion
        /// <summary>
        /// Runs one PDF job from the command-line GUID, path, template and file name. The shell
        /// runs on the calling thread and blocks it, and the job is fed from a background task once
        /// the shell's pump is running. Returns the shell's exit result.
        /// </summary>
        static private int DoSingle()
        {
            int     _result = -1;
            CancellationTokenSource _cts    = new CancellationTokenSource();

            // The local handlers log every event and Set the job event on Finished or Failed. The
            // Program handlers are added alongside them.
            LegacyStartup.ExitEvent         +=  cs_EndProcessingTestReached;
            LegacyStartup.StartedEvent      +=  cs_StartProcessingTestReached;
            LegacyStartup.PausedEvent       +=  cs_PausedProcessingTestReached;
            LegacyStartup.FinishedEvent     +=  cs_FinishProcessingTestReached;
            LegacyStartup.FailedEvent       +=  cs_FalsedProcessingTestReached;


            LegacyStartup.ExitEvent         +=  Program.cs_EndProcessingReached;
            LegacyStartup.StartedEvent      +=  Program.cs_StartProcessingReached;
            LegacyStartup.PausedEvent       +=  Program.cs_PausedProcessingReached;
            LegacyStartup.FinishedEvent     +=  Program.cs_FinishProcessingReached;
            LegacyStartup.FailedEvent       +=  Program.cs_FailedProcessingReached;


            // Polls the pump flag with no delay between passes and logs each pass. Once the pump
            // is up and the arguments are complete, it runs exactly one job and leaves.
            Task.Run(() =>
            {
                while (true)
                {
                    Console.WriteLine("A thread of ID {0} was run at {1}. \n", GetCurrentThreadId(), DateTime.Now);
                    // DoMulti's job block takes the same lock, so the two modes never build and
                    // send a job at the same time.
                    lock (_objectTestAppPDF)
                    {
                        if (LegacyStartup.ShellAppMessagePumpRunning == true)
                        {
                            if ((sInvGUID != string.Empty) && sCompanyPath != string.Empty && sFormTemplate != string.Empty && sFormFileName != string.Empty)
                            {
                                Console.WriteLine("ManualResetEvent Reset - Block");
                                manualResetEventWaitForTestFinish.Reset();
                                Console.WriteLine("A thread of ID {0} was run at {1}. \n", GetCurrentThreadId(), DateTime.Now);
                                Managed_PDF_Info new_item_info = new Managed_PDF_Info();
                                new_item_info.s_JrnlHDR_GUID = sInvGUID;
                                new_item_info.s_CompanyPath = sCompanyPath;
                                new_item_info.s_FormTemplateFileName = sFormTemplate;
                                new_item_info.s_Output_PDF_FileName = sFormFileName;
                                int theValue;
                                // A non-numeric journal type leaves JournalExType unset on the
                                // item. Only 8 and 9 are copied. 9 also swaps the default template
                                // name: "-j 9" with the default INV01031.FRM sends CCM01031.FRM.
                                bool conversionWorked = Int32.TryParse(s_JrnlExType, out theValue);

                                if (conversionWorked)
                                {
                                    if (theValue == 8) 
                                    { 
                                        new_item_info.JournalExType = 8;
                                    }
                                    else
                                    {
                                        if (theValue == 9)
                                        {
                                            if (sFormTemplate == "INV01031.FRM")
                                            {
                                                sFormTemplate = "CCM01031.FRM";
                                            }
                                            new_item_info.JournalExType = 9;
                                    }

                                    }

                                }
                                // Assigned again because the type 9 branch may have changed
                                // sFormTemplate after the first assignment.
                                new_item_info.s_FormTemplateFileName = sFormTemplate;
                                Console.WriteLine("Using Form Template: {0} - For JournalTypeEx: {1} - Time Found:  {2}. \n", sFormTemplate, s_JrnlExType, DateTime.Now);
                                // The GUID, output name and template checks must all pass before
                                // the item reaches the worker. Any failure cancels the token
                                // instead.
                                if (PDFGenValidate.IsGuidValid(new_item_info.s_JrnlHDR_GUID) && PDFGenValidate.ValidatePDFFileNameField(new_item_info) && PDFGenValidate.ValidateFormTemplateFileNameField(new_item_info))
                                {
                                    // send to PDF Worker thread for processing
                                    PDF_Forms_Connector.ProvideWorkToPDFWorker(new_item_info);
                                }
                                else
                                {
                                    Console.WriteLine("Validation failed - Cannot process the PDF for GUID {0} Started on {1}. \n", new_item_info.s_JrnlHDR_GUID, DateTime.Now);
                                    // The token is cancelled before leaving, so the shell stops
                                    // after a validation failure.
                                    _cts.Cancel();
                                    break;
                                }

                                // The event was Reset above, so this blocks until the Finished
                                // or Failed handler sets it.
                                manualResetEventWaitForTestFinish.WaitOne();

                                // Once the job has reported back, the token given to the worker
                                // and the shell is cancelled. The task then sleeps five seconds
                                // while still holding the lock before it exits.
                                _cts.Cancel();
                                Thread.Sleep(5000);
                                break;
                            }

                        }

                    }

                }
            });

            // The worker is started with the token before the shell. StartMFCShellApp runs on this
            // thread, and its return value becomes DoSingle's result.
            PDF_Forms_Connector.StartPDFWorkerThread(_cts.Token);
            _result = ShellApp.StartMFCShellApp(_cts.Token);

            return _result;



        }

        /// <summary>
        /// Generates PDFs for successive journals of one company until the max count is reached or
        /// a job fails validation. It then cancels the token and stops the shell process. Returns 1
        /// whether the shell returns normally or throws.
        /// </summary>
        static int DoMulti()
        {
            CancellationTokenSource cts = new CancellationTokenSource();

            LegacyStartup.ExitEvent     +=  cs_EndProcessingTestReached;
            LegacyStartup.StartedEvent  +=  cs_StartProcessingTestReached;
            LegacyStartup.PausedEvent   +=  cs_PausedProcessingTestReached;
            LegacyStartup.FinishedEvent +=  cs_FinishProcessingTestReached;
            LegacyStartup.FailedEvent   +=  cs_FalsedProcessingTestReached;
            

            LegacyStartup.ExitEvent     +=  Program.cs_EndProcessingReached;
            LegacyStartup.StartedEvent  +=  Program.cs_StartProcessingReached;
            LegacyStartup.PausedEvent   +=  Program.cs_PausedProcessingReached;
            LegacyStartup.FinishedEvent +=  Program.cs_FinishProcessingReached;
            LegacyStartup.FailedEvent   +=  Program.cs_FailedProcessingReached;

            try
            {
  
                Task.Run(() =>
                {
                    // Held for the whole job loop, so a second DoMulti task would wait here until
                    // the first one finishes.
                    lock (_objectMyTestAppCompany)
                    {
                        // Text that is not a number leaves at once, which cancels the token and
                        // stops the shell once its pump is up.
                        int re_loop;
                        // The max count comes from -m. Its default text is "1", so one PDF is
                        // generated unless more are asked for.
                        bool leave = !Int32.TryParse(s_matching_FilterNextInvoice, out re_loop);
                        if (leave)
                        {
                            Console.WriteLine("Max count is not a number: {0} \n", s_matching_FilterNextInvoice);
                        }
                        // counter is the 1-based position of the next journal to pick. It advances
                        // only after a job has been handed to the worker.
                        int counter = 1;
                        while (true)
                        {
                            // Until the pump runs, the loop spins without waiting. An early leave
                            // is honoured only after the pump is up.
                            if (LegacyStartup.ShellAppMessagePumpRunning == true)
                            {
                                if (leave)
                                {
                                    break;
                                }
                                lock (_objectTestAppPDF)
                                {
                                    manualResetEventWaitForTestFinish.Reset();
                                    // The options are copied into UnitTestHelpers before each job
                                    // because that helper reads only its own static fields.
                                    UnitTestHelpers.sCompanyName = sCompanyName;
                                    UnitTestHelpers.s_Flavor = s_Flavor;
                                    UnitTestHelpers.s_JrnlExType = s_JrnlExType;
                                    UnitTestHelpers.sFormTemplate = sFormTemplate;
                                    Console.WriteLine("A thread of ID {0} Started on {1}. \n", GetCurrentThreadId(), DateTime.Now);
                                    Managed_PDF_Info new_item_info =
                                        UnitTestHelpers.UnitTest_SimulateSageNetworkService(counter);
                                    if (PDFGenValidate.IsGuidValid(new_item_info.s_JrnlHDR_GUID) && PDFGenValidate.ValidatePDFFileNameField(new_item_info) && PDFGenValidate.ValidateFormTemplateFileNameField(new_item_info))
                                    {
                                        // send to PDF Worker thread for processing
                                        PDF_Forms_Connector.ProvideWorkToPDFWorker(new_item_info);
                                        counter++;

                                        Console.WriteLine("Print Job Finished \n");
                                        // Example: with "-m 3", jobs run for positions 1, 2 and 3,
                                        // and after the third the counter is 4 > 3, so the loop
                                        // stops. With "-m 0", one job runs, since 2 > 0. With "-m
                                        // -1", the count never stops the loop.
                                        if (counter > re_loop && re_loop != -1)
                                        {
                                            leave = true;
                                        }
                                    }
                                    else
                                    {
                                        Console.WriteLine("Validation failed - Cannot process the PDF for GUID {0} Started on {1}. \n", new_item_info.s_JrnlHDR_GUID, DateTime.Now);
                                        cts.Cancel(); //Cancel the pump thread
                                        leave = true;
                                    }
                                }
                                Console.WriteLine("ManualResetEvent Reset - Block");
                                // Unlike DoSingle's plain WaitOne, this wait goes through the
                                // extension and also receives the token's cancellation state and
                                // 1000.
                                ManualResetEventExtensions.WaitOne(manualResetEventWaitForTestFinish, () => cts.IsCancellationRequested, 1000);
                            }

                        }
                    }

                    Console.WriteLine("A thread of ID {0} Ended at {1}. \n", GetCurrentThreadId(), DateTime.Now);
                    // Cancels again even when a validation failure already did.
                    // StopPDFShellProcess is then called on a new FormLink.
                    cts.Cancel();
                    FormLink formLink = new FormLink();
                    formLink.StopPDFShellProcess(); // Closes the Pump Thread
                });


                // StartMFCShellApp blocks this thread. Its return value is ignored, and 1 is
                // returned once it comes back.
                PDF_Forms_Connector.StartPDFWorkerThread(cts.Token);
                ShellApp.StartMFCShellApp(cts.Token);

                return 1;
            }
            catch (Exception ex)
            {
                Console.Error.WriteLine(ex);
                return 1;
            }

        }


        private static void cs_EndProcessingTestReached(object sender, LegacyStartupNotificationEventArgs e)
        {
            Console.WriteLine("An Event Type of Exit {0} was fired at {1}.", e.EventType, e.TimeStamp);

        }

        private static void cs_StartProcessingTestReached(object sender, LegacyStartupNotificationEventArgs e)
        {
            Console.WriteLine("An Event Type of Start {0} was fired at {1}.", e.EventType, e.TimeStamp);

        }
        private static void cs_PausedProcessingTestReached(object sender, LegacyStartupNotificationEventArgs e)
        {
            Console.WriteLine("An Event Type of Paused {0} was fired at {1}.", e.EventType, e.TimeStamp);

        }
        private static void cs_FinishProcessingTestReached(object sender, LegacyStartupNotificationEventArgs e)
        {
            Console.WriteLine("An Event Type of Finished {0} was fired at {1}.", e.EventType, e.TimeStamp);
            Console.WriteLine("ManualResetEvent Set - Run");
            // Releases whichever job loop is waiting. Failed does this too.
            manualResetEventWaitForTestFinish.Set();

        }
        /// <summary>
        /// Failed also Sets the event. In DoMulti, whose counter has already advanced, the loop
        /// then moves on to the next position rather than stopping.
        /// </summary>
        private static void cs_FalsedProcessingTestReached(object sender, LegacyStartupNotificationEventArgs e)
        {
            Console.WriteLine("An Event Type of Failed {0} was fired at {1}.", e.EventType, e.TimeStamp);
            manualResetEventWaitForTestFinish.Set();

        }
        private static readonly object _objectTestAppPDF            = new object();
        private static readonly object _objectMyTestAppCompany      = new object();
        /// <summary>
        /// Defaults used when an option is not given: template INV01031.FRM, flavor 11, max count 1
        /// and journal type 8. An empty string marks a value that must be supplied, and the mode
        /// checks compare against it.
        /// </summary>
        private static string sFormTemplate                         = "INV01031.FRM";
        private static string sFormFileName                         = string.Empty;

        private static string sServer                               = string.Empty;
        private static string sDB_Name                              = string.Empty;
        private static string sCompanyPath                          = string.Empty;
        private static string sInvGUID                              = string.Empty;
        private static string sCompanyName                          = string.Empty;
        private static string s_Flavor                              = "11";
        private static string s_matching_FilterNextInvoice          = "1";
        private static string s_JrnlExType                          = "8";


    }
}
