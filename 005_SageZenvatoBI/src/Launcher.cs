namespace Sage.Zenvato.BI
{
	using System;
	using System.Collections.Generic;
	using System.IO;
	using System.Diagnostics;
	using System.Windows.Forms;
	using System.Threading;
	using Microsoft.Win32;

	using Sage.Zenvato;
	using Sage.Zenvato.BI.UI;
	using Sage.Zenvato.BI.Properties;
	using Sage.Zenvato.Common;
    using static Sage.Zenvato.Common.ThreadPool;
    using Sage.Zenvato.BusinessLogic;
	using Sage.Zenvato.UI;
	using Sage.Zenvato.UI.Advisor;
	using Sage.DALRONO.RALNONO.Framework.BusinessLogic;
	using Sage.DALRONO.RALNONO.Framework.Common;
	
	public static class Launcher
	{
			#region Constants

			/// <summary>
			/// With these values CloseProcess waits up to 1000 ms for the process to go idle, then
			/// up to 10 × 1000 = 10000 ms for it to exit after the close request.
			/// </summary>
			private static readonly int s_MaxCloseRetry = 10;
			private static readonly int s_WaitMilliseconds = 1000;

			//Window messages sent by the BI processes
			private const uint WM_BICHART = 5044;
			private const uint WM_GETPROCESS = 5045;

			//Exce add in registry settings
			private const string s_HKCU_BIGenAddonRegKey = @"Software\Microsoft\Office\Excel\Addins\BIGenerator";
			private const string s_AddonLoadBehaviorValueName = "LoadBehavior";
			/// <summary>
			/// This flag sits under the product's Options key, so the add-in is switched on at most
			/// once per product install, not on every launch.
			/// </summary>
			private const string s_AddonLoadBehaviorChangedValueName = "ExcelAddonsEnabled";
			/// <summary>
			/// This list is sorted and then walked from the end, so "14.0" is checked before
			/// "12.0".
			/// </summary>
			private static readonly List<string> s_OfficeVersions = new List<string> { "14.0", "12.0" };
			private static readonly string s_BIGen_HKCU_Init_SubKey = @"Software\Microsoft\Office\{0}\User Settings\BIGenerator";
			
			private enum ExcelAddInLoadBehavior
			{
				/// <summary>
				/// Only an explicit Off value is rewritten to On; any other value is left as it is.
				/// </summary>
				Off = 0x00000002,
				
				On = 0x00000003
			};
			
			#endregion constants

			/// <summary>
			/// The kinds of BI processes that can be launched
			/// </summary>
			public enum ProcessTypes
			{
				ReportManager = 0,
				AdminitratorTool = 1,
				SecurityManager = 2,
				LicenseManager = 3,
				None = 4
			}
			
            static Launcher()
            {
				// The static constructor runs before the first use of Launcher, so every tool and
				// report it starts is force-closed when the company closes.
				ApplicationSession.CompanyContext.Closing += new EventHandler(CompanyContext_Closing);
            }

			/// <summary>
			/// This passes true, so processes that ignore the close request are killed rather than
			/// kept.
			/// </summary>
			private static void CompanyContext_Closing(object sender, EventArgs e)
			{
				Launcher.CloseAllWindows(true);
			}

			private static Dictionary<ProcessTypes, Process> s_Processes = new Dictionary<ProcessTypes, Process>();
			private static List<Process> s_Reports = new List<Process>();
			private static object s_LockObj = new object();

            #region Revised methods

			/// <summary>
			/// Stops tracking a process once it has exited.
			/// </summary>
			/// <param name="sender"></param>
			/// <param name="e"></param>
			private static void process_Exited(object sender, EventArgs e)
			{
            // This runs on the thread that raised the Exited event, so it takes the same lock as
            // the launch and close paths.
            using(new LockState(s_LockObj))
            {
				bool removed = false;
				Process process;

				// look through the known processes
				foreach(ProcessTypes key in s_Processes.Keys)
				{
					process = s_Processes[key];
					process.Refresh();
					if ((object)process == sender)
					{
						// The handler is detached before Close so the released Process object
						// raises no further events.
						Launcher.AttachListenerToProcess(process, false);
						process.Close();
						s_Processes.Remove(key);
						removed = true;
						// The break is required because the dictionary was just changed and must
						// not be enumerated further.
						break;
					}
				}

				// look through the report windows
				if (!removed)
				{
					foreach(Process proc in s_Reports)
					{
						proc.Refresh();
						if ((object)proc == sender)
						{
							Launcher.AttachListenerToProcess(proc, false);
							proc.Close();
							s_Reports.Remove(proc);
							removed = true;
							// The break is required because the list was just changed and must not
							// be enumerated further.
							break;
						}
					}
				}
            }
			}
			
			/// <summary>
			/// Interrupt handler for the Evdavia process to process event
			/// messages.
			/// <param name="msg"></param>
			/// <param name="WParam"></param>
			/// <param name="LParam"></param>
            /// </summary>
            /// <returns></returns>
			public static int ProcessEvdaviaMessage(UInt32 msg, Int32 WParam, Int32 LParam)
			{
				Int32 returnCode = -1;
				
				// tracking of running applications
				if (msg == WM_BICHART)
				{
					// LParam is ProcessID.
					int processId = LParam;
					// WParam carries the process type and LParam the process id; an id of -1 means
					// nothing was started and the result stays -1.
					ProcessTypes procType = (ProcessTypes)WParam;
					
					using(new LockState(s_LockObj))
					{
					if (processId != -1)
					{
						Process proc = Process.GetProcessById(processId);
						//Monitor process for events
						Launcher.AttachListenerToProcess(proc, true);
						//Track the process
						if(!s_Processes.ContainsKey(procType))
						{
							s_Processes[procType] = proc;
							s_Processes[procType].Refresh();
							Launcher.ActivateProcess(proc);
						}
						else
						{
							s_Reports.Add(proc);
						}
						
						returnCode = 0;
					}
					}
				}
				else if (msg == WM_GETPROCESS)
				{
					// Returns the tracked process id while it is still running; otherwise -1,
					// including when no process of that type is tracked.
					ProcessTypes procType = (ProcessTypes)WParam;
					if(s_Processes.ContainsKey(procType))
					{
						Process proc = s_Processes[procType];
						proc.Refresh();
																						
						if(!proc.HasExited)
						{
							returnCode = proc.Id;
						}						
					}
				}
				
				return returnCode;
			}
			
			/// <summary>
			/// Close all open managed windows
			/// </summary>
			/// <param name="forceClose"></param>
			/// <returns></returns>
			public static bool CloseAllWindows(bool ForceClose)
			{
            using(new LockState(s_LockObj))
            {
				// Closed entries are collected here and removed after the loops, because removing
				// inside a foreach would break the enumeration.
				List<ProcessTypes> closedProcs = new List<ProcessTypes>();
				Process process;

				// close known processes
				foreach(ProcessTypes key in s_Processes.Keys)
				{
					try
					{
						process = s_Processes[key];
						// The license manager is always force-closed, whatever ForceClose says.
						if(CloseProcess(process, (ForceClose || (key == ProcessTypes.LicenseManager))))
						{
							closedProcs.Add(key);
						}
					}
					catch(Exception)
					{
						//Swallow for now.
					}
				}

				// close report windows
				List<Process> reportsClosed = new List<Process>();
				foreach(Process proc in s_Reports)
				{
					try
					{
						if(CloseProcess(proc, ForceClose))
						{
							reportsClosed.Add(proc);
						}
					}
					catch(Exception)
					{
						//Swallow for now.
					}
				}
				
				//remove the closed processes.
				foreach(ProcessTypes proctype in closedProcs)
				{
					s_Processes[proctype].Close();
					s_Processes.Remove(proctype);
				}

				// remove closed report processes.
				foreach(Process proc in reportsClosed)
				{
					proc.Close();
					s_Reports.Remove(proc);
				}
            }
				// return true if nothing is left open.
				return ((s_Processes.Count + s_Reports.Count) == 0);
			}

			/// <summary>
			/// Activates the process if it is already running. The activate method works against the
			/// s_Processes collection.
			/// </summary>
			/// <param name="processType"></param>
			/// <returns></returns>
			private static bool ActivateProcessByType(ProcessTypes processType)
			{
				bool IsActivated = false;

            using(new LockState(s_LockObj))
            {
				try
				{
					if (s_Processes.ContainsKey(processType))
					{
						Process process = s_Processes[processType];
						//If it is not disposed and already launched, just activate the process
						process.Refresh();
						if(!process.HasExited)
						{
							ActivateProcess(process);
							
							IsActivated = true;
						}
					}
				}
				catch(Exception)
				{
					IsActivated =  false;
				}
            }
            
				return IsActivated;
			}
			
			/// <summary>
			/// Attach and detach process listeners in a common spot
			/// </summary>
			/// <param name="process"></param>
			/// <param name="attach"></param>
			private static void AttachListenerToProcess(Process process, bool attach)
			{
				if (process != null)
				{
					if(attach)
					{
						// Exited is raised only when EnableRaisingEvents is true, so it is set
						// before the handler is added.
						process.EnableRaisingEvents = true;
						process.Exited += new EventHandler(process_Exited);
					}
					else
					{
						process.EnableRaisingEvents = false;
						// Removal works with a new delegate because delegates are equal when they
						// have the same method and target.
						process.Exited -= new EventHandler(process_Exited);
					}
				}
			}

			/// <summary>
			/// Maps a process type to the feature it belongs to
			/// </summary>
			/// <param name="processType"></param>
			/// <returns></returns>
			public static EvdaviaFeatures ProcessTypeToFeature(ProcessTypes processType)
			{
				// ReportManager and LicenseManager have no feature of their own and map to None.
				switch (processType)
				{
					case ProcessTypes.AdminitratorTool:
						return EvdaviaFeatures.AdminTool;
					case ProcessTypes.SecurityManager:
						return EvdaviaFeatures.SecurityManager;
					default:
						return EvdaviaFeatures.None;
				}
			}

			private static void LaunchProcessByType(ProcessTypes processType)
			{
				try
				{
                    using(new LockState(s_LockObj))
                    {
					// The lock is held from this check to the registration below, so two
					// concurrent launches of one type start only one process.
					if(Launcher.ActivateProcessByType(processType))
					{
						//Already launched; just activated -so return
						return;
					}

					#region  Process launch
					
					Integrator evdaviaIntegrator = IntegratorHelper.CreateIntegrator();
											
					//Override the launcher title to tell the correct company
					evdaviaIntegrator.Launcher.OverrideSecurityManagerTitle = 
						string.Format(Resources.Security_Manager_Title, Company.Instance.CompanyName);
											
					Int32 retVal = -1;
					switch (processType)
					{
						case ProcessTypes.AdminitratorTool:
							// The Excel add-in check runs only before the administrator tool and
							// the report manager.
							Launcher.ValidateAddonSettings();
							retVal = evdaviaIntegrator.Launcher.LaunchAdministratorTool();
							break;
						case ProcessTypes.ReportManager:
							Launcher.ValidateAddonSettings();
							retVal = evdaviaIntegrator.Launcher.LaunchReportManager();
							if(retVal != -1 )
							{
								//If the process is launched, generates a BI-PBI Lauch event 
								//that will bind actions to the process like turning on/off info-buttons 
								Launcher.GeneratePBILaunchEvent();
							}
							break;
						case ProcessTypes.SecurityManager:
							retVal = evdaviaIntegrator.Launcher.LaunchSecurityManager(true);
							break;
						case ProcessTypes.LicenseManager:
							retVal = evdaviaIntegrator.Launcher.LaunchLicenseManager();
							break;
					}
					
					// A return of -1 means the integrator started nothing, so nothing is tracked.
					if(retVal != -1)
					{
						Process proc = Process.GetProcessById(retVal);
						//Monitor process for events
						Launcher.AttachListenerToProcess(proc, true);
						//Track the process
						s_Processes[processType] = proc;
						s_Processes[processType].Refresh();
						Launcher.ActivateProcess(proc);
					}
					
					evdaviaIntegrator = null;
					#endregion

				}
				}
				catch (InvalidDataException)
				{
					ZenvatoMessageBox.Show(IntegratorHelper.GetActiveWindow(), -1, Resources.LicenseFile_Missing_or_Corrupt, MessageBoxIcon.Information);
				}
				catch (FileNotFoundException)
				{
					ZenvatoMessageBox.Show(IntegratorHelper.GetActiveWindow(), -1, Resources.LicenseFile_Missing_or_Corrupt, MessageBoxIcon.Information);
				}
				catch (Exception)
				{
					ZenvatoMessageBox.Show(IntegratorHelper.GetActiveWindow(), -1, Resources.General_Failure, MessageBoxIcon.Information);
				}
			}
			
			/// <summary>
			/// Closes a generic process
			/// </summary>
			/// <param name="process"></param>
			/// <returns></returns>
			private static bool CloseProcess(Process process, bool forceClose)
			{
				// Test to see if the process already closed.
				process.Refresh();
				// A process that has already exited counts as closed, and nothing is sent to it.
				bool IsClosed = process.HasExited;
				
				if (!IsClosed)
				{
					// The listener is detached first so the exit caused here does not run
					// process_Exited while the caller still iterates the collections.
					Launcher.AttachListenerToProcess(process, false);
					// The window is brought forward so any prompt it shows on close is visible to
					// the user.
					Launcher.ActivateProcess(process);

					//Wait for process to respond for request
					process.WaitForInputIdle(Launcher.s_WaitMilliseconds);

					//Request to close the Main Window
					process.CloseMainWindow();

					//Wait for process to close till defined retry time
					process.WaitForExit(Launcher.s_WaitMilliseconds * Launcher.s_MaxCloseRetry);
					process.Refresh();
					
					//If the process not exited still, may be there is a blocking process
					//For e.g. Multiple dialog boxes
					if (!process.HasExited)
					{
						if (forceClose)
						{
							process.Kill();
							IsClosed = true;
						}
						else
						{
							// When the process is left running, the listener is reattached so its
							// later exit is still tracked.
							Launcher.AttachListenerToProcess(process, true);
							IsClosed = false;
						}
					}
					else
					{
						IsClosed = true;
					}
				}

				return IsClosed;
			}
			
			/// <summary>
			/// Activate the window matching the proecess passed in.
			/// </summary>
			/// <param name="proc"></param>
			internal static void ActivateProcess(Process proc)
			{
				proc.Refresh();
				Win32.SetForegroundWindow(proc.MainWindowHandle);
			}
		 
			/// <summary>
			/// Find a Key in either the on redirected registry (Wow6432Node) or a standard registry
			/// </summary>
			/// <param name="parentKey"></param>
			/// <param name="KeyName"></param>
			/// <returns></returns>
			private static RegistryKey FindRegistryKey(RegistryHive parentKey, string KeyName)
			{
				RegistryKey key = null;
				
				// Every RegistryView is tried in order and the first view holding the key wins.
				// The caller owns and must dispose the returned key.
				foreach(RegistryView view in Enum.GetValues(typeof(RegistryView)))
				{
					using(RegistryKey baseKey = RegistryKey.OpenBaseKey(parentKey,view))
					{
						// The key is opened writable because UpdateExcelAddonEnablingSetting may
						// rewrite LoadBehavior.
						key = baseKey.OpenSubKey(KeyName, true);
							
						if ( key != null )
						{
							break;
						}
					}
				}
				
				return key;
			}
			
			/// <summary>
			/// Update registry key enabling Excel Addin
			/// </summary>
			/// <param name="parentKey"></param>
			/// <param name="KeyName"></param>
			/// <returns></returns>
			private static bool UpdateExcelAddonEnablingSetting(RegistryHive parentKey, string KeyName)
			{
				bool found = false;

				using(RegistryKey evdaviaKey = FindRegistryKey(parentKey, KeyName))
				{
					found = (evdaviaKey != null);
					// A missing LoadBehavior value is treated as On, so only an existing Off value
					// is changed.
					if ( evdaviaKey != null && ((int)ExcelAddInLoadBehavior.Off == (int)evdaviaKey.GetValue(s_AddonLoadBehaviorValueName, (int)ExcelAddInLoadBehavior.On)))
					{
						evdaviaKey.SetValue(s_AddonLoadBehaviorValueName, (int)ExcelAddInLoadBehavior.On, RegistryValueKind.DWord);
					}
				}

				// Returns true whenever the key exists, even if no change was needed, so the
				// caller still records that the switch was done.
				return found;
			}
			
			/// <summary>
			/// Validate Excel setting for AddikeyName = @"Software\Microsoft\Office\Excel\Addins\BIGenerator";
			/// </summary>
			private static void ValidateAddonSettings()
			{
				try
				{
					//Get the addin load status;
					using (RegistryKey flavour = Registry.CurrentUser.OpenSubKey(FlavorManager.GetProductRegKey()+"Options", true))
					{
						// A missing flag reads as 0, meaning the add-in has not yet been switched
						// on.
						bool Isaddonchangesdoneonce =  ((int)flavour.GetValue(Launcher.s_AddonLoadBehaviorChangedValueName, 0)!=0);
						
						if (!Isaddonchangesdoneonce)
						{
							// Nothing is changed until Office has created the add-in's user
							// settings key for one of the listed versions.
							if (Launcher.IsBIGeneratorAddonInitialized)
							{
								if (Launcher.UpdateExcelAddonEnablingSetting(RegistryHive.CurrentUser, s_HKCU_BIGenAddonRegKey))
								{
									// Turns off the registry key that turns on the setting
									flavour.SetValue(s_AddonLoadBehaviorChangedValueName, true, RegistryValueKind.DWord);
								}                                
							}
						}
					}
				}
				catch (Exception)
				{
				}
			}
			
			/// <summary>
			/// Checks to see if the addon has been init'd
			/// </summary>
			private static bool IsBIGeneratorAddonInitialized
			{
				get 
				{ 
					bool found = false;
					string pathtocheck = string.Empty;
					// Check the version that's installed.
					s_OfficeVersions.Sort();
					int versioncount = s_OfficeVersions.Count;
					
					// Start with the higher number versions
					for( int i = versioncount - 1; i >= 0; i-- )
					{
							pathtocheck = String.Format(s_BIGen_HKCU_Init_SubKey, s_OfficeVersions[i]);
							using(RegistryKey baseKey = FindRegistryKey(RegistryHive.CurrentUser, pathtocheck))
							{
								found = (baseKey != null);
							}
					    
						if(found)
							break;
					}
					
				    return found;
				}
			}  
			
			#endregion launch methods
			
			#region New accessors
			
			/// <summary>
			/// Launch a process by specified type
			/// </summary>
			/// <param name="processType"></param>
			public static void LaunchProcessByProcessType(ProcessTypes processType)
			{
				switch (processType)
				{
					case ProcessTypes.AdminitratorTool:
						Launcher.LaunchAdministratorTool();
						break;
					case ProcessTypes.LicenseManager:
						Launcher.LaunchLicenseManager();
						break;
					case ProcessTypes.ReportManager:
						Launcher.LaunchReportManager();
						break;
					case ProcessTypes.SecurityManager:
						Launcher.LaunchSecurityManager();
						break;
				}
			}

			/// <summary>
			/// Launch report manager
			/// </summary>
			public static void LaunchReportManager()
			{
				// A false result from the registration or trial check stops the launch.
				if ( RegistrationManager.CheckForNagAndRegistration( ProcessTypes.ReportManager, false, null, 0 ) == false )
				{
					return;
				}
				LaunchProcessByTypeDelegate launchProc = new LaunchProcessByTypeDelegate(LaunchProcessByType);
				// The launch runs on a thread-pool thread so the caller's UI thread is not blocked
				// while the process starts.
				launchProc.BeginInvoke(ProcessTypes.ReportManager, null, null);
			}

			/// <summary>
			/// Launch the administrator's tool
			/// </summary>
			public static void LaunchAdministratorTool()
			{
				if ( RegistrationManager.CheckForNagAndRegistration( ProcessTypes.AdminitratorTool, false, null, 0 ) == false )
				{
					return;
				}
				LaunchProcessByTypeDelegate launchProc = new LaunchProcessByTypeDelegate(LaunchProcessByType);
				launchProc.BeginInvoke(ProcessTypes.AdminitratorTool, null, null);
			}

			/// <summary>
			/// Launch the administrator's security manager.
			/// </summary>
			public static void LaunchSecurityManager()
			{
				if ( RegistrationManager.CheckForNagAndRegistration( ProcessTypes.SecurityManager, false, null, 0 ) == false )
				{
					return;
				}
				LaunchProcessByTypeDelegate launchProc = new LaunchProcessByTypeDelegate(LaunchProcessByType);
				launchProc.BeginInvoke(ProcessTypes.SecurityManager, null, null);
			}

			/// <summary>
			/// Launches an Evdavia report
			/// </summary>
			/// <param name="reportID">The identifier of the report to execute.</param>
			internal static void LaunchReport(long reportID)
			{
				// The add-in check runs before the lock is taken, so registry access does not
				// block other launches.
				Launcher.ValidateAddonSettings();
				
				using(new LockState(s_LockObj))
				{
				Integrator evdaviaIntegrator = IntegratorHelper.CreateIntegrator();
				int processId = evdaviaIntegrator.Launcher.LaunchReport(reportID);

				if(processId != -1)
				{
					Process proc = Process.GetProcessById(processId);
					//Attach an event listener for calling program
					Launcher.AttachListenerToProcess(proc, true);
					//Add process to internal list
					s_Reports.Add(proc);
					// Reports are only tracked here and not brought to the front.
					proc.Refresh();
					
					//If the process is launched, generates a BI-PBI Lauch event 
					//that will bind actions to the process like turning on/off info-buttons
					Launcher.GeneratePBILaunchEvent();
				}
				}
			}

			/// <summary>
			/// Launch the license manager
			/// </summary>
			public static void LaunchLicenseManager()
			{
				if ( RegistrationManager.CheckForNagAndRegistration( ProcessTypes.LicenseManager, false, null, 0 ) == false )
				{
					return;
				}
				LaunchProcessByTypeDelegate launchProc = new LaunchProcessByTypeDelegate(LaunchProcessByType);
				launchProc.BeginInvoke(ProcessTypes.LicenseManager, null, null);
			}

			#endregion launch commands
			
			#region NAG stuff

			//Generate an Launch event
			private static void GeneratePBILaunchEvent()
			{
				string windowId = InProductAdvisor.ZenvatoMainWindowId;
				InProductAdvisor.SendHostWindowEventsToAdvisor(windowId, IntPtr.Zero, "PBI_Launch", null);
			}

			private delegate void LaunchProcessByTypeDelegate(ProcessTypes processType);
			
			#region LaunchCheckForNagProcess

			public static void LaunchCheckForNagProcess( int commandID )
			{
				LaunchCheckForNagProcess( false, null, commandID );
			}

			public static void LaunchRegistrationDialog()
			{
				LaunchCheckForNagProcess( true, null, 0 );
			}

			private static void LaunchCheckForNagProcess( bool forceDialog, string reportID = null, int commandID  = 0 )
			{
				try
				{
					RegistrationManager.CheckForNagAndRegistration( ProcessTypes.None, forceDialog, reportID, commandID );
				}
				catch (InvalidDataException)
				{
					ZenvatoMessageBox.Show(IntegratorHelper.GetActiveWindow(), -1, Resources.LicenseFile_Missing_or_Corrupt, MessageBoxIcon.Information);
				}
				catch (FileNotFoundException)
				{
					ZenvatoMessageBox.Show(IntegratorHelper.GetActiveWindow(), -1, Resources.LicenseFile_Missing_or_Corrupt, MessageBoxIcon.Information);
				}
				catch (Exception)
				{
					ZenvatoMessageBox.Show(IntegratorHelper.GetActiveWindow(), -1, Resources.General_Failure, MessageBoxIcon.Information);
				}
			}

			#endregion LaunchCheckForNagProcess

			public static void LaunchWhatIsBIDialog()
			{
				RegistrationManager manager =  new RegistrationManager();
				
				// Before the trial has started, the registration dialog is forced instead of the
				// splash screen.
				if ( manager.IsTrialInitialized == false )
				{
					//change the trial process behavior to show nag dialog when the user is in trial mode and not registered at all
					//(as well as on demand and reminder ) 
					Launcher.LaunchRegistrationDialog();
				}
				else
				{
					TrialSplashScreen.LaunchDialog( manager.IsTrialInitialized, manager.IsRegistered );
				}
			}
			
			#endregion  NAG stuff

		}
}
