/*
 * Warms up the application's files by loading them ahead of time while the machine is idle. Launch
 * first calls SleepWell, which polls CPUUsage until the average falls to the threshold, and gives
 * up if a welvivio process appears or the timeout passes. It then walks the TASKS enum in declared
 * order, handing each group of file names to Managed or Unmanaged, and finishes by forcing a
 * garbage collection. An exception in one task is logged, and the next task still runs.
 */
using System;
using System.Diagnostics;
using System.Threading;

namespace Sage.Zenvato.ObnoNia
{

    /// <summary>
    /// Signature used to call the native export in PAWLegacy.DLL: no arguments and an int result.
    /// </summary>
    delegate int WarnStartPAWLegacy();

    class WarmStart
    {
        /// <summary>
        /// Declaration order is run order. StartingPoint is never run because the phase is
        /// incremented before the switch, and NoMoreTasks runs Cleanup and then ends the loop. A
        /// new task goes before NoMoreTasks, with a matching case.
        /// </summary>
        enum TASKS
        {
            StartingPoint,
            ManagedAssemblies1a,
            ManagedAssemblies1b,
            ManagedAssemblies2,
            ManagedAssemblies3,
            UnmangedAsseblies1,
            UnmangedAsseblies2,
            ManagedPervasive,
            ManagedWinform,
            ManagedFarpoint,
            NoMoreTasks
        }


        /// <summary>
        /// Process name without the .exe extension, as Process.GetProcessesByName expects.
        /// </summary>
        const  string     ZENVATO_EXE_NAME    = "welvivio";
        /// <summary>
        /// A configured threshold of 99 or more skips CPU sampling and starts the tasks at once.
        /// </summary>
        const  int        MAX_THRESHOLD         = 99;
        /// <summary>
        /// Milliseconds to pause after a CPU reading fails, before the tasks start anyway.
        /// </summary>
        const  int        NO_CPU_INFO_WAIT      = 500;
 
        internal static void Launch(Configuration config)
        {
            TASKS ePhase = TASKS.StartingPoint;
            
            Logger.LogWriteLine("Waiting for CPU activity to fall below threshold");
            // A false result means the application is already running or the time ran out, so
            // nothing is loaded.
            if(! SleepWell(config))
            {
                Logger.LogWriteLine("Failed to reach CPU threshold in time allowed to wait");
                return ;
            }
            Logger.LogWriteLine("CPU threshold reached, beginning tasks");
            
            while(ePhase != TASKS.NoMoreTasks)
            {
                try
                {
                    // Because the increment is inside the try and before the task, an exception in
                    // a task cannot stop the phase from moving on.
                    ePhase    = ePhase + 1;
                    Logger.LogWriteLine(@"Task - " + ePhase.ToString());
			        switch(ePhase)
			        {
				        case TASKS.ManagedAssemblies1a:
        					Managed.LoadAssemblies(new string[] 
                                {
                                    @"Sage.Zenvato.BusinessLogic.dll",
                                    @"Sage.Zenvato.Common.dll",
                                    @"Sage.Zenvato.DataAccess.dll",
                                    @"Sage.Zenvato.DataTypes.dll",
                                    @"Sage.Zenvato.UI.Controls.dll",
                                    @"Sage.Zenvato.UI.dll",
                                    @"Sage.Zenvato.Payroll.dll",
                                    @"Interop.WelvivioServer.dll",
                                    @"Sage.Zenvato.UI.ProcessFlow.dll",
									@"MFCNet.DLL"
                                }
                            );
                            break;
                        case TASKS.ManagedAssemblies1b:
        					Managed.LoadAssemblies(new string[] 
                                {
                                    @"Sage.Collaboration.dll",
                                    @"Sage.Collaboration.Common.dll",
                                    @"Sage.Zenvato.Collaboration.dll",
                                    @"Sage.OverDrive.Engine.dll",
                                    @"Sage.OverDrive.CloudBackup.exe",
                                    @"Sage.Zenvato.Banking.dll",
                                    @"Sage.Zenvato.CompanyTiering.dll",
                                    @"Sage.Zenvato.BelviVan.dll",
                                    @"Sage.Zenvato.PriteBex.dll"
                                }
                            );
                            break;
                        case TASKS.ManagedAssemblies2:
                            Managed.LoadAssemblies(new string[] 
                                {
                                    @"Sage.SBD.ACS.Framework.BusinessLogic.dll",
                                    @"Sage.SBD.ACS.Framework.Common.dll",
                                    @"Sage.SBD.ACS.Framework.DataAccess.dll",
                                    @"Sage.SBD.ACS.Framework.DataTypes.dll",
                                    @"Sage.SBD.ACS.Framework.UI.Controls.dll",
                                    @"Sage.SBD.ACS.Framework.UI.dll"
                                }
                            );
                            break;
                        case TASKS.ManagedAssemblies3:
                            Managed.LoadAssemblies(new string[] 
                                       {
                                            @"FarPoint.CalcEngine.dll",
                                            @"FarPoint.Excel.dll",
                                            @"FarPoint.PluginCalendar.WinForms.dll",
                                            @"FarPoint.Win.dll",
                                            @"FarPoint.Win.Spread.dll",
                                            @"Pervasive.Data.SqlClient.dll",
                                            @"RalteVex.dll",
                                            @"RalteVex.API.dll",
                                            @"Sage.PDS.dll",
                                            @"Sage.PDS.API.dll",
                                            @"Sage.OrgService.dll",
                                            @"Sage.OrgService.API.dll",
                                        }
                                   );
				            break;
				        case TASKS.UnmangedAsseblies1:
					        Unmanaged.LoadFiles(new string[] 
                                        {
						                    @"PAWLegacy.DLL",
                                        }
                                    );
					        break;
				        case TASKS.UnmangedAsseblies2:
					        Unmanaged.LoadFiles(new string[] 
                                        {
						                    @"OutlookSyncConfig.V1_1.dll",
                                            @"w3upi301.dll",
                                            @"w3nsl251.dll",
                                            @"wsock32.dll",
                                            @"hnetcfg.dll",
                                            @"wshtcpip.dll",
                                            @"w3csm100.dll",
                                            @"msvcp60.dll",
                                            @"w3csp100.dll"
                                        }
                                    );
					        break;
				        case TASKS.ManagedPervasive:
					        // The first call into Managed has already run its static constructor,
					        // so the GenericAdvisor fallback is in place for these constructions.
					        Managed.Pervasive();
					        break;
				        case TASKS.ManagedWinform:
					        Managed.WinForm();
					        break;
				        case TASKS.ManagedFarpoint:
					        Managed.Farpoint();
					        break;
				        // Reached once, as the last phase; after Cleanup the while condition ends
				        // the loop.
				        case TASKS.NoMoreTasks:
					        Cleanup();
					        break;
			        }
                }
                catch(Exception e)
                {
                    Logger.LogWriteLine(e.ToString());
                }
            }
        }

        static bool SleepWell(Configuration config)
        {
            // Only the running-process check and the timeout check clear this flag. Leaving on the
            // threshold, on a threshold of 99 or more, or after a CPU read failure all return
            // true.
            bool notTimedout        = true;
            while(true)
            {
                if(IsZenvatoRunning)
                {
                    notTimedout = false;
                    Logger.LogWriteLine("Found Sage 50, quiting...");
                    break;
                }
                // Measured in seconds from Configuration.StartTime, so the wait includes time
                // spent before Launch. With the defaults, each pass costs about 3 s of sampling
                // plus a 1 s sleep, and the first pass also about 2 s of counter priming, so a 60
                // s timeout allows about 15 passes.
                if((DateTime.Now - config.StartTime).TotalSeconds >= config.ProgramTimeOut)
                {
                    notTimedout = false;
                    Logger.LogWriteLine("Running longer than " + config.ProgramTimeOut.ToString() + " ms,  quiting...");
                    break;
                }
                if(config.CPUThreshold >= MAX_THRESHOLD)
                {
                    break;
                }
                try
                {
                    Logger.LogWriteLine("Getting current CPU usage");
                    float averageCPU = CPUUsage.CurrentAverage;
                    // A zero average does not count as idle and keeps the loop waiting. Example:
                    // with threshold 30, an average of 12.5 ends the wait, while 45 sleeps for
                    // CheckInterval and samples again.
                    if(averageCPU <= config.CPUThreshold && averageCPU > 0)
                    {   
                        Logger.LogWriteLine(string.Format("CPU {0}, threshold reached",averageCPU.ToString("F")));
                        break;
                    }
                    Logger.LogWriteLine(string.Format("CPU {0}, sleeping {1} ms",averageCPU.ToString("F"),config.CheckInterval.ToString()));
                    Thread.Sleep(config.CheckInterval);
                    Logger.LogWriteLine("Resuming");
                    continue;
                }
                catch(Exception e)
                {
                    Logger.LogWriteLine(e.ToString());
                    Thread.Sleep(NO_CPU_INFO_WAIT);
                    // If CPU usage cannot be read, the wait ends with a true result, so the tasks
                    // start without the threshold being met.
                    break;
                }
            }
            return notTimedout;
        }
        static bool IsZenvatoRunning
        {
            get 
            { 
                Process [] processesWelvivio = Process.GetProcessesByName(ZENVATO_EXE_NAME);
                // Any one process with that name counts as the application running.
                return processesWelvivio.Length >= 1;
            }
        }


        static void Cleanup()
        {
            // Collects first, then waits for the finalizers queued by that collection, so objects
            // dropped by the tasks are finalized before Launch returns.
            GC.Collect();
            GC.WaitForPendingFinalizers();
        }
    }
}
