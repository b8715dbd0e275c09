/*
 * Checks whether a database engine process is running by looking it up by executable name, and can
 * run a watcher thread that ends the whole service process once that engine shows up again.
 * IsPervasiveRunning is the check; StartThread launches ThreadProc, which polls that check every 3
 * seconds. StopThread ends the loop through a shared static flag and waits for the thread to
 * finish.
 */
using System;
using System.Diagnostics;
using System.Threading;
using System.Configuration;

namespace Sage.Zenvato.SmartPostingService
{
	/// <summary>
	/// Monitor pervasive ...
	/// </summary>
	class PervasiveWatcher
	{
		internal static bool IsPervasiveRunning
		{
			get
			{
				bool pervasiveRunning = false;
				try
				{
					// The name is read from configuration once and kept in a static field. A
					// missing or empty setting falls back to the built-in default, so later calls
					// skip the lookup.
					if ( s_pervasiveEXEName == null || s_pervasiveEXEName.Length == 0 )
					{
						s_pervasiveEXEName = ConfigurationManager.AppSettings["PervasiveEXEName"];
						if ( s_pervasiveEXEName == null || s_pervasiveEXEName.Length == 0 )
						{
							s_pervasiveEXEName = "w3dbsmgr";
						}
					}

					Process[] processes = Process.GetProcessesByName( s_pervasiveEXEName );
					// Any number of matching processes from one upward counts as running.
					pervasiveRunning = processes.Length >= 1;
				}
				catch ( Exception oe )
				{
					Program.LogError( "Unhandled exception in checking Pervasive status: {0}.", oe.ToString() );
					// Returning true to avoid killing service and putting in loop of re-starts
					pervasiveRunning = true;
				}
				return pervasiveRunning;
			}
		}
		
		internal static void StartThread()
		{
			Program.LogError( "Pervasive is not running. Starting Pervasive Watcher thread.");
			s_pervasiveWatcherThread = new Thread( new ThreadStart( ThreadProc ) );
			s_pervasiveWatcherThread.Name = "Pervasive Watcher Thread";
			s_pervasiveWatcherThread.Start();
		}

		private static void ThreadProc()
		{
			int loopCountFor15Mins = 0;
			while ( !s_stopFlag )
			{
				// Monitor Pervasive and stop smartpost service when Pervasive is re-started.
				loopCountFor15Mins ++;
				// The counter goes up before this check, so a reminder is logged about every 201
				// passes of roughly 3 seconds, a little over 10 minutes.
				if ( loopCountFor15Mins > 200 )
				{
					loopCountFor15Mins = 0;
					Program.Log("SmartPosting Service is waiting for Pervasive to start.");
				}

				System.Threading.Thread.Sleep( 3000 );
				if ( IsPervasiveRunning )
				{
					Program.Log("Pervasive is running again.");
					Program.Log("SmartPosting service is stopping...");
					// Once the engine is found, the loop ends by killing the process rather than
					// returning.
					Process.GetCurrentProcess().Kill();
				}
			}
		}

		//------------ properties
		internal static Thread ThreadInstance { get { return s_pervasiveWatcherThread; } }
		internal static bool Exists { get { return s_pervasiveWatcherThread != null; } }

		//------------ Functions
		internal static void StopThread()
		{
			s_stopFlag = true;
			// The thread field stays null until StartThread runs; Exists tells callers whether
			// there is a thread to stop.
			s_pervasiveWatcherThread.Join();
		}

		//------------ attributes
		private static string s_pervasiveEXEName = null;
		private static Thread s_pervasiveWatcherThread = null;
		private static bool s_stopFlag = false;
	}
}
