/*
 * Trace listener that writes timing lines to one static StreamWriter shared by every instance. The
 * instance built with a file name opens the file if none is open and becomes its owner, so only
 * its Close or Dispose writes the footer and closes it. Other instances write into whatever file
 * is open. Open starts a timed block, SubMarker logs seconds since the previous marker, and Close
 * logs the total. Whether the file is created and timing lines are written depends on a machine
 * preference that GetLoggingState reads on every check.
 */
using System;
using System.IO;
using System.Diagnostics;


namespace Sage.Zenvato.Common.Tools
{
	public class PerformanceLogger : System.Diagnostics.TraceListener
	{
		static private StreamWriter s_file;
		private bool m_bFileOwner;
		private string m_sTraceBlockName;
		private DateTime m_StartTime=System.DateTime.Now;
		private DateTime m_LastStop=System.DateTime.Now;

		public PerformanceLogger()
		{
			m_bFileOwner = false;
			m_sTraceBlockName = "";
			m_StartTime = System.DateTime.Now;
			m_LastStop = System.DateTime.Now;
		}

		public PerformanceLogger(string sFileName, string sLogDesc)
		{
			if (!isFileOpen)
			{
				if (OpenFile(sFileName))
					m_bFileOwner = true;
			}

			Open(sLogDesc);

		}
		
		public PerformanceLogger(string sTraceDesc)
		{
			Open(sTraceDesc);
		}

		public void Open(string sTraceDesc)
		{
			if (isFileOpen)			
			{
				m_StartTime = System.DateTime.Now;
				m_sTraceBlockName = sTraceDesc;
				m_LastStop = m_StartTime;
                WriteString("--->Begin");
			}
		}

		public void SubMarker(string sDesc)
		{
			if (isFileOpen)			
			{
				// Elapsed time counts from the previous marker, or from Open for the first one,
				// and is printed as total seconds, e.g. 1.5 for 1500 ms.
				WriteString(string.Format("{0}-->SUBMARKER={1}",sDesc,ConvertDateTime(System.DateTime.Now-m_LastStop)));
			
				m_LastStop = System.DateTime.Now;
			}
		}
		
		public override void Close()
		{
			if (isFileOpen)
			{
				WriteString(string.Format("--->Total Run={0}",ConvertDateTime(System.DateTime.Now-m_StartTime)));

				if (m_bFileOwner)
				{
					CloseFile();
					m_bFileOwner = false;
				}
			}
		}
				
		/// <summary>
		/// Timing lines take the form "long time | block.info" and are written only while the
		/// performance flag is set, unlike the Write and WriteLine overrides.
		/// </summary>
		public void WriteString(string sInfo)
		{			
			if (isFileOpen && PerfDataEnabled)
			{
				FileWriteLn(string.Format("{2} | {0}.{1}",m_sTraceBlockName,sInfo , System.DateTime.Now.ToLongTimeString()));
			}
		}

		
#region utility
		
		private string ConvertDateTime(System.TimeSpan span)
		{			
			return(span.TotalSeconds.ToString());			
		}

		/// <summary>
		/// Creates the file only when either logging flag is on, truncating or appending as the
		/// preference says, and writes a header; returns whether a file is now open.
		/// </summary>
		static private bool OpenFile(string sFileName)
		{
			bool fAppend = false;

			if (!isFileOpen)
			{
                bool fPerfData, fTraceAndDebug;
                GetLoggingState(out fPerfData, out fTraceAndDebug, out fAppend);
				if (fPerfData || fTraceAndDebug)
				{
				s_file = new StreamWriter(sFileName, fAppend);
				if (isFileOpen)
				{
					s_file.WriteLine("********************************************************************************");
					s_file.WriteLine(FlavorManager.GetProductName());
					s_file.WriteLine(string.Format("File Profiling Begin={0}", System.DateTime.Now));
					s_file.WriteLine("********************************************************************************");
					s_file.Flush();
				}}
			}
			return (s_file != null);
		}
        private static bool PerfDataEnabled
        {
            get
            {
                bool enabled;
                bool trace;
                bool append;
                GetLoggingState(out enabled, out trace, out append);
                return enabled;
            }
        }
        /// <summary>
        /// A preference of 10 or more means append and is divided by 10 with integer division; then
        /// 1 enables performance data, 2 enables trace and debug, and 3 enables both. For example,
        /// 13 gives append with performance data only, 25 gives append with trace only, and 100
        /// becomes 10 and enables neither.
        /// </summary>
        public static void GetLoggingState(out bool PerfData, out bool TraceAndDebug, out bool append)
        {
            int preference = MachineUserPreferences.GetValue(PreferenceGroup.Options, Preference.Option_DebugLogging_int, 0);
            append = preference >= 10;
            if (append)
            {
                preference = preference / 10;
            }
            PerfData = (preference == 1) || (preference == 3);
            TraceAndDebug = (preference == 2) || (preference == 3);
        }


		static private void CloseFile()
		{
			if (isFileOpen)
			{
				s_file.WriteLine("********************************************************************************");	
				s_file.WriteLine(string.Format("File Profiling End={0}", System.DateTime.Now));	
				s_file.WriteLine("********************************************************************************");	
				s_file.Flush();
				s_file.Close();
				s_file = null;
			}
		}

		static private void FileWriteLn(string sLine)
		{
			if (isFileOpen && PerfDataEnabled)
			{
				s_file.WriteLine(sLine);
				s_file.Flush();
			}
		}

		static private bool isFileOpen
		{
			get
			{
				return (s_file != null);
			}
		}


		#endregion utility

		#region TraceListener_Overrides

		/// <summary>
		/// Close clears m_bFileOwner, so disposing after Close does not close the shared file a
		/// second time.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && m_bFileOwner)
			{
				CloseFile();
			}
			base.Dispose (disposing);
		}
		
		public override void Write(string message)
		{
			if (isFileOpen)
			{
				s_file.Write(message);
				s_file.Flush();
			}
		}

		public override void WriteLine(string message)
		{
			if (isFileOpen)
			{
				s_file.WriteLine(message);
				s_file.Flush();
			}
		}


		#endregion
	}
}
